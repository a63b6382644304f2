/*
 * Numeric codes for built-in functions, 1 through 29, with 0 meaning invalid.
 */
using System.Windows.Forms;

namespace PridaLix
{
	internal enum EnumConstomFun : uint
	{
		eFun_Invalid = 0u,
		eFun_IF = 1u,
		eFun_Max = 2u,
		eFun_Min = 3u,
		eFun_Avg = 4u,
		eFun_Abs = 5u,
		eFun_Ptr = 6u,
		eFun_Ceil = 7u,
		eFun_Cos = 8u,
		eFun_Cotan = 9u,
		eFun_Exp = 10u,
		eFun_Floor = 11u,
		eFun_Frac = 12u,
		eFun_Ln = 13u,
		eFun_Log = 14u,
		eFun_Notbw = 15u,
		eFun_Random = 16u,
		eFun_Rnd = 17u,
		eFun_Sin = 18u,
		eFun_Sinh = 19u,
		eFun_Sqr = 20u,
		eFun_Sqrt = 21u,
		eFun_Tan = 22u,
		eFun_Trunc = 23u,
		eFun_Andbw = 24u,
		eFun_Intpow = 25u,
		eFun_Logn = 26u,
		eFun_Mod = 27u,
		eFun_Orbw = 28u,
		eFun_Pow = 29u,
		/// <summary>
		/// Count shares Pow's value, 29, which equals the number of functions coded 1 through 29.
		/// </summary>
		eFun_Count = 29u
	}
}
