/*
 * Byte codes for kinds of data records; values are sparse, with gaps such as 105 and 173.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum EnumDFDataType : byte
	{
		eDFDataType_Invld = 0,
		eDFDataType_DF = 85,
		eDFDataType_PlatCap = 86,
		eDFDataType_StepEndVolt = 87,
		eDFDataType_StepEnd = 88,
		eDFDataType_OpenVolt = 89,
		/// <summary>
		/// Codes 98–104 cover every non-empty combination of temperature, voltage and current, with
		/// 97 as plain Aux.
		/// </summary>
		eDFDataType_Aux = 97,
		eDFDataType_AuxWithTempture = 98,
		eDFDataType_AuxWithVolt = 99,
		eDFDataType_AuxWithCurr = 100,
		eDFDataType_AuxWithTemptureVolt = 101,
		eDFDataType_AuxWithTemptureCurr = 102,
		eDFDataType_AuxWithVoltCurr = 103,
		eDFDataType_AuxWithVoltCurrTempture = 104,
		eDFDataType_TestFinished = 106,
		eDFDataType_InfraredScanTempture = 107,
		eDFDataType_Status = 108,
		eDFDataType_DCIR = 109,
		eDataType_CHARACTER = 110,
		/// <summary>
		/// DCR is 187, out of ascending order among its neighbours, so declaration order does not
		/// match value order.
		/// </summary>
		eDFDataType_DCR = 187,
		eDFDataType_Log = 170,
		eDFDataType_ClientLog = 171,
		eDFDataType_SvrcLog = 172,
		eDFDataType_AllLog = 174,
		eDFDataType_Broken = 204
	}
}
