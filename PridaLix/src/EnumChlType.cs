/*
 * Channel type codes; the last two names are aliases, so only three values exist.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum EnumChlType
	{
		eChlType_Invld = 0,
		eChlType_Main = 1,
		eChlType_Aux_TemptureVolt = 2,
		// 充放通道 1 ，辅助通道 2
		eChlType_RegularChl = eChlType_Main,
		eChlType_AuxTempChl = eChlType_Aux_TemptureVolt
	}
}
