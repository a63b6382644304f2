/*
 * Holds one fixed ID, exactly one below the first AuxTempID.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum AuxVoltID : uint
	{
		eID_Certain_asAuxVolt1 = 24117320u
	}
}
