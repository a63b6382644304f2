using System.Collections.Generic;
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

		/// <summary>
		/// Maps each EnumLangID name to its ID, the names a language pack's entries carry.
		/// </summary>
		private static void InitStrToEnumMap()
		{
			foreach (EnumLangID eLangID in System.Enum.GetValues(typeof(EnumLangID)))
			{
				multLangMng.m_StrToEnumLang[eLangID.ToString()] = eLangID;
			}
		}

		/// <summary>
		/// The built-in Chinese table, the fallback of every lookup: each ID stands as its own
		/// name, having no text of its own here.
		/// </summary>
		private static void LoadLangDefault()
		{
			multLangMng.MapLangInfo mapLangInfo = new multLangMng.MapLangInfo(true);
			mapLangInfo.m_LangTypeStr = multLangMng.EnumLangTypeToShowStr(multLangMng.EnumLangType.eLang_Ch);
			foreach (KeyValuePair<string, EnumLangID> item in multLangMng.m_StrToEnumLang)
			{
				mapLangInfo.m_mapLang[item.Value] = item.Key;
			}
			multLangMng.m_mapLang[multLangMng.EnumLangType.eLang_Ch] = mapLangInfo;
		}
	}
}
