/*
 * Comparison codes: 0 invalid, then 1–6 implicit; SMALL names reuse the LESS values.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum EnumCndStep_Operator : uint
	{
		CMP_Invld = 0u,
		CMP_EQUEL,
		CMP_NOT_EQUEL,
		CMP_LARGE,
		CMP_LARGE_EQUEL,
		CMP_LESS,
		CMP_LESS_EQUEL,
		CMP_SMALL = CMP_LESS,
		CMP_SMALL_EQUEL = CMP_LESS_EQUEL
	}
}
