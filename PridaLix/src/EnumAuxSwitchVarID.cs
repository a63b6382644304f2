/*
 * Two switch IDs; On is implicitly 0x20800001, one above Off.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum EnumAuxSwitchVarID : uint
	{
		eAuxSwitchOff = 0x20800000u,
		eAuxSwitchOn
	}
}
