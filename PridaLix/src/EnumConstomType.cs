/*
 * Byte codes 0–5 classifying a custom item; zero marks an invalid one.
 */
namespace PridaLix
{
	public enum EnumConstomType : byte
	{
		eConstomType_Invilad = 0,
		eConstomType_Certain = 1,
		eConstomType_ConstomerVar = 2,
		eConstomType_ConstomerFun = 3,
		eConstomType_ConstomerTransVir = 4,
		eConstomType_ConstomerResetDel = 5
	}
}
