/*
 * Byte codes 0–7 for a configuration entry's kind; zero marks an invalid entry.
 */
using System.Windows.Forms;

namespace PridaLix
{
	internal enum EnumCnfgType : byte
	{
		eCnfgType_Invalid = 0,
		eCnfgType_Num = 1,
		eCnfgType_Str = 2,
		eCnfgType_SingleSel = 3,
		eCnfgType_MultSel = 4,
		eCnfgType_Color = 5,
		eCnfgType_FilePath = 6,
		eCnfgType_DirPath = 7
	}
}
