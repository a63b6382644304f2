/*
 * Declares one auxiliary parameter count, a uint equal to 3.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum AuxParamNum : uint
	{
		eAuxParamNum = 3u
	}
}
