using System.Windows.Forms;

namespace PridaLix
{
	public enum EnumChlType
	{
		eChlType_Invld = 0,
		eChlType_Main = 1,
		eChlType_Aux_TemptureVolt = 2
	}
}
