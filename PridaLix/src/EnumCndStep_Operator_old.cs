/*
 * Three operator codes; here 1 and 2 differ from EnumCndStep_Operator's numbering.
 */
using System.Windows.Forms;

namespace PridaLix
{
	internal enum EnumCndStep_Operator_old
	{
		CMP_Invld_1 = 0,
		CMP_LARGE_EQUEL_1 = 1,
		CMP_LESS_EQUEL_1 = 2
	}
}
