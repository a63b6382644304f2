/*
 * Holds one fixed ID, exactly one above the first AuxVoltID.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum AuxTempID : uint
	{
		eID_Certain_asAuxTemp1 = 24117321u
	}
}
