using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace PridaLix
{
    public partial class multLangMng
    {
        public enum EnumLangType : byte
        {
            eLang_Invld = 255,
            eLang_Ch = 0,
            eLang_En = 1,
            eLang_Fr = 2,
            eLang_Jp = 3,
            eLang_Korean = 4,
            eLang_Rus = 5
        }

        private struct MapLangInfo
        {
            public bool m_bIsEnable;
            public string m_LangTypeStr;
            public Dictionary<EnumLangID, string> m_mapLang;

            public MapLangInfo(bool bEnableFlg = false)
            {
                this.m_bIsEnable = bEnableFlg;
                this.m_LangTypeStr = "";
                this.m_mapLang = new Dictionary<EnumLangID, string>();
            }
        }

        private static Dictionary<multLangMng.EnumLangType, multLangMng.MapLangInfo> m_mapLang = new Dictionary<multLangMng.EnumLangType, multLangMng.MapLangInfo>();

        public static Dictionary<string, EnumLangID> m_StrToEnumLang = new Dictionary<string, EnumLangID>();
        /// <summary>
        /// The constructor and multLangMngInit do the same work, so either one prepares the ID map,
        /// default strings and pack path.
        /// </summary>
        public multLangMng(int param = 0)
        {
            multLangMng.InitStrToEnumMap();
            multLangMng.LoadLangDefault();
            multLangMng.m_strLangPath = Application.StartupPath + "\\" + btsDefines.eCnst_strBTSLangFileName;
        }

        public static void multLangMngInit()
        {
            multLangMng.InitStrToEnumMap();
            multLangMng.LoadLangDefault();
            multLangMng.m_strLangPath = Application.StartupPath + "\\" + btsDefines.eCnst_strBTSLangFileName;
        }

        public static multLangMng.EnumLangType GetLangType()
        {
            return multLangMng.m_eLang;
        }

        public static void SetLangType(multLangMng.EnumLangType eType)
        {
            multLangMng.m_eLang = eType;
        }

        public static string EnumLangTypeToShowStr(multLangMng.EnumLangType eLangType)
        {
            switch (eLangType)
            {
                case multLangMng.EnumLangType.eLang_Ch:
                    return "Ch";
                case multLangMng.EnumLangType.eLang_En:
                    return "En";
                case multLangMng.EnumLangType.eLang_Fr:
                    return "Fr";
                case multLangMng.EnumLangType.eLang_Jp:
                    return "Jp";
                case multLangMng.EnumLangType.eLang_Korean:
                    return "Korean";
                case multLangMng.EnumLangType.eLang_Rus:
                    return "Rus";
                default:
                    return "Invld";
            }
        }

        private static multLangMng.EnumLangType ShowStrToEnumLangType(string lanType)
        {
            switch (lanType)
            {
                case "Ch":
                    return multLangMng.EnumLangType.eLang_Ch;
                case "En":
                    return multLangMng.EnumLangType.eLang_En;
                case "Fr":
                    return multLangMng.EnumLangType.eLang_Fr;
                case "Jp":
                    return multLangMng.EnumLangType.eLang_Jp;
                case "Korean":
                    return multLangMng.EnumLangType.eLang_Korean;
                case "Rus":
                    return multLangMng.EnumLangType.eLang_Rus;
                default:
                    return multLangMng.EnumLangType.eLang_Invld;
            }
        }

        private static EnumLangID LangIDStrToEnum(string strLangID)
        {
            if (multLangMng.m_StrToEnumLang.ContainsKey(strLangID))
            {
                return multLangMng.m_StrToEnumLang[strLangID];
            }
            return EnumLangID.SysCnfg_Undefine;
        }

        public static bool LoadLangPack(multLangMng.EnumLangType eLang, string strPath, ref string strError)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while it
            // loads.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(strPath);
            // Only the first child of the root's MultiLang node is read; a pack without that node
            // throws here rather than returning false with strError set.
            XmlNodeList childNodes = xmlDocument.DocumentElement.SelectSingleNode("MultiLang").ChildNodes;
            bool flag = false;
            foreach (XmlNode xmlNode in childNodes)
            {
                // Every child is cast to XmlElement, so a comment or text node directly under
                // MultiLang throws an InvalidCastException.
                XmlElement xmlElement = (XmlElement)xmlNode;
                if (!(xmlElement.Name != "Lang"))
                {
                    if (!(xmlElement.GetAttribute("ItemsCount") == "0"))
                    {
                        string attribute = xmlElement.GetAttribute("LangType");
                        if (!("" == attribute))
                        {
                            // A pack may hold several languages; the call succeeds only if one of
                            // them matches the requested type, but all listed languages are still
                            // loaded.
                            if (attribute == multLangMng.EnumLangTypeToShowStr(eLang))
                            {
                                flag = true;
                            }
                            multLangMng.EnumLangType eLang2 = multLangMng.ShowStrToEnumLangType(attribute);
                            // A language counts as enabled unless IsEnable is exactly "0"; a
                            // missing attribute reads as "" and therefore enables it.
                            multLangMng.MapLangInfo mapLangInfo = new multLangMng.MapLangInfo("0" != xmlElement.GetAttribute("IsEnable"));
                            mapLangInfo.m_LangTypeStr = xmlElement.GetAttribute("LangTypeStr");
                            string attribute2 = xmlElement.GetAttribute("ItemsCount");
                            if (!("" == attribute2))
                            {
                                // ItemsCount only gates loading; the actual entry count comes from
                                // the child elements, so a count of 5 with 3 children loads 3
                                // entries.
                                if (Convert.ToInt32(attribute2) > 0)
                                {
                                    long num = 0L;
                                    long num2 = 0L;
                                    XmlNodeList childNodes2 = xmlNode.ChildNodes;
                                    for (int i = 0; i < childNodes2.Count; i++)
                                    {
                                        if (XmlNodeType.Element == childNodes2[i].NodeType)
                                        {
                                            XmlElement xmlElement2 = childNodes2[i] as XmlElement;
                                            num += 1L;
                                            XmlAttributeCollection attributes = xmlElement2.Attributes;
                                            // Only the first attribute of each entry is used: its
                                            // name is the string ID and its value is the text. An
                                            // entry with no attributes throws.
                                            string name = attributes[0].Name;
                                            string value = attributes[0].Value;
                                            if ("" != name && "" != value)
                                            {
                                                EnumLangID enumLangID = multLangMng.LangIDStrToEnum(name);
                                                // Names that are not in m_StrToEnumLang map to
                                                // SysCnfg_Undefine and are skipped instead of being
                                                // stored.
                                                if (enumLangID != EnumLangID.SysCnfg_Undefine)
                                                {
                                                    // Add throws on a duplicate ID within one language,
                                                    // which aborts the whole load.
                                                    mapLangInfo.m_mapLang.Add(enumLangID, value);
                                                    num2 += 1L;
                                                }
                                            }
                                        }
                                    }
                                    // This replaces any earlier table for the same language, and
                                    // an unknown LangType is stored under eLang_Invld.
                                    multLangMng.m_mapLang[eLang2] = mapLangInfo;
                                }
                            }
                        }
                    }
                }
            }
            if (!flag)
            {
                strError = "未到找此类型的语言: " + multLangMng.EnumLangTypeToShowStr(eLang) + ", 文件: " + strPath;
                return false;
            }
            // The path and active language change only on success, so a failed load keeps the
            // previous selection but may already have replaced tables.
            multLangMng.m_strLangPath = strPath;
            multLangMng.m_eLang = eLang;
            return true;
        }

        public static string GetLangStr(EnumLangID eLangID)
        {
            string empty = "";

            // Lazy initialisation means strings can be requested before a pack has been explicitly
            // loaded.
            if (multLangMng.m_mapLang.Count == 0)
            {
                multLangMng.multLangMngInit();
            }
            // If the active language is missing, lookups fall back to Chinese and make that the
            // active language permanently. If Chinese is also missing, every lookup returns "".
            if (!multLangMng.m_mapLang.ContainsKey(multLangMng.m_eLang))
            {
                if (!multLangMng.m_mapLang.ContainsKey(multLangMng.EnumLangType.eLang_Ch))
                {
                    return empty;
                }
                Log.WarnRecord(string.Format("未找到对应的语言类型{0}", multLangMng.m_eLang));
                multLangMng.m_eLang = multLangMng.EnumLangType.eLang_Ch;
            }
            // An ID that is missing in the active language returns "" rather than trying the
            // fallback language.
            if (multLangMng.m_mapLang[multLangMng.m_eLang].m_mapLang.ContainsKey(eLangID))
            {
                empty = multLangMng.m_mapLang[multLangMng.m_eLang].m_mapLang[eLangID];
            }

            return empty;
        }

        public static string GetLangStr(int nLangID)
        {
            return GetLangStr((EnumLangID)nLangID);
        }

        public static multLangMng.EnumLangType GetLangTypeFromFile(string strPath, ref string strError)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(strPath);
            XmlElement documentElement = xmlDocument.DocumentElement;
            string text = "CnfgBTSClnt/CnfgS";
            XmlElement xmlElement = (XmlElement)documentElement.SelectSingleNode(text);
            if (xmlElement == null)
            {
                strError = "不存在" + text + "节点";
                return multLangMng.EnumLangType.eLang_Invld;
            }
            // Only the first CnfgGroup is examined; if there is none, indexing [0] yields null and
            // the next line throws.
            XmlElement xmlElement2 = (XmlElement)xmlElement.SelectNodes("CnfgGroup")[0];
            ulong num = Convert.ToUInt64(xmlElement2.GetAttribute("CnfgItemCount"));
            if (num < 0uL)
            {
                strError = "CnfgGroup 节点 CnfgItemCount 个数不正确";
                return multLangMng.EnumLangType.eLang_Invld;
            }
            if (0uL < num && !xmlElement2.HasChildNodes)
            {
                strError = "CnfgGroup 节点无子节点";
                return multLangMng.EnumLangType.eLang_Invld;
            }
            XmlNodeList childNodes = xmlElement2.ChildNodes;
            // The first item whose Value is non-empty decides the result: "1" means English, "0"
            // means Chinese, and anything else is invalid. Items with an empty Value are skipped.
            for (int i = 0; i < (int)num && i < childNodes.Count; i++)
            {
                string attribute = ((XmlElement)childNodes[i]).GetAttribute("Value");
                if ("1" == attribute)
                {
                    return multLangMng.EnumLangType.eLang_En;
                }
                if ("0" == attribute)
                {
                    return multLangMng.EnumLangType.eLang_Ch;
                }
                if ("" != attribute)
                {
                    return multLangMng.EnumLangType.eLang_Invld;
                }
            }
            return multLangMng.EnumLangType.eLang_Invld;
        }
        
    }
}
