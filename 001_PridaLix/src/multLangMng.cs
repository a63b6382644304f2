using System.Windows.Forms;
using System.Xml.XPath;

namespace PridaLix
{
	public partial class multLangMng
	{
		/// <summary>
		/// Static, so one language setting is shared by every instance.
		/// </summary>
		private static multLangMng.EnumLangType m_eLang;

		private string m_strXMLPath;

		/// <summary>
		/// Static, unlike the XML path, which each instance holds separately.
		/// </summary>
		private static string m_strLangPath;
	}
}
