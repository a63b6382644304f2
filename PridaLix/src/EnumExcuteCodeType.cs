/*
 * Codes 0–4 for kinds of execution step; zero marks an invalid one.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum EnumExcuteCodeType : uint
	{
		eExcu_Invalid = 0u,
		eExcu_BinaryAssign = 1u,
		eExcu_Assign = 2u,
		eExcu_Function = 3u,
		eExcu_OneAssign = 4u
	}
}
