/*
 * Numeric IDs 0–22 with no gaps; zero is invalid, 1–4 name argument, stop, op and set values, the
 * rest are Prt and Rcr entries.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum EnumControlID : uint
	{
		eCtrlID_Invalid = 0u,
		eCtrlID_ArgValue = 1u,
		eCtrlID_StopCond = 2u,
		eCtrlID_OpValue = 3u,
		eCtrlID_SetValue = 4u,
		/// <summary>
		/// Prt entries mostly pair upper and lower limits, while capacity and energy have only an
		/// upper one.
		/// </summary>
		eCtrlID_PrtVoltUpper = 5u,
		eCtrlID_PrtVoltLower = 6u,
		eCtrlID_PrtCurrUpper = 7u,
		eCtrlID_PrtCurrLower = 8u,
		eCtrlID_PrtCapUpper = 9u,
		eCtrlID_PrtEngUpper = 10u,
		eCtrlID_PrtTempUpper = 11u,
		eCtrlID_PrtTempLower = 12u,
		eCtrlID_PrtVoltDiff = 13u,
		eCtrlID_PrtCurrDiff = 14u,
		eCtrlID_RcrTime = 15u,
		eCtrlID_RcrVolt = 16u,
		eCtrlID_RcrCurr = 17u,
		eCtrlID_PrtSingleVoltUpper = 18u,
		eCtrlID_PrtSingleVoltLower = 19u,
		eCtrlID_PrtOpenVoltUpper = 20u,
		eCtrlID_PrtOpenVoltLower = 21u,
		eCtrlID_PrtVoltInspect = 22u
	}
}
