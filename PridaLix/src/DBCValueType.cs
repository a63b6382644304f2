/*
 * Byte codes 0–6 for a value's type; UnSigned and Unsigned share code 0.
 */
namespace PridaLix
{
	public enum DBCValueType : byte
	{
		eDBCValType_UnSigned = 0,
		eDBCValType_Unsigned = eDBCValType_UnSigned,
		eDBCValType_Signed = 1,
		eDBCValType_Float = 2,
		eDBCValType_Double = 3,
		eDBCValType_FixPoint = 4,
		eDBCValType_String = 5,
		eDBCValType_Binary = 6
	}
}
