/*
 * Lists thirteen byte-sized channel state codes, numbered without gaps from 0 to 12, with no
 * shared values.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum EnumChlState : byte
	{
		eChlStat_Free = 0,
		eChlStat_Complete = 1,
		eChlStat_Inprocess = 2,
		eChlStat_UserStop = 3,
		eChlStat_Proct = 4,
		eChlStat_Suspend = 5,
		eChlStat_Pause = 6,
		eChlStat_Forbit = 7,
		eChlStat_Test = 8,
		eChlStat_Continue = 9,
		eChlStat_Skip = 10,
		eChlStat_Removal = 11,
		eChlStat_Start = 12
	}
}
