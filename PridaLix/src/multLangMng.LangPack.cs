/*
 * Loads multi-language text packs from XML into a static map from language to a per-language table
 * of EnumLangID to text, and serves lookups for the current language in m_eLang. LoadLangPack
 * fills the map from a pack file and, when the requested language is present, makes it current.
 * GetLangStr reads from the map, re-running multLangMngInit when the map is empty and falling back
 * to eLang_Ch when the current language has no table. LangIDStrToEnum translates entry names
 * through m_StrToEnumLang, so that dictionary must be filled before a pack is loaded or every
 * entry is dropped. GetLangTypeFromFile separately reads a language choice from a configuration
 * file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace PridaLix
{
    public partial class multLangMng
    {
        /// <summary>
        /// Byte-sized, with eLang_Invld at 255, outside the 0 to 5 range of real languages.
        /// EnumLangTypeToShowStr and ShowStrToEnumLangType map each member to and from the LangType
        /// attribute text used in pack files.
        /// </summary>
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

        /// <summary>
        /// One loaded language: the IsEnable flag, the LangTypeStr display text and its ID-to-text
        /// table. The constructor always creates a new table, so each loaded language gets its own.
        /// </summary>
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

        /// <summary>
        /// Keyed by language. LoadLangPack replaces an entry whenever a pack file contains that
        /// language again, and Lang elements with unrecognised LangType strings all share the
        /// eLang_Invld key.
        /// </summary>
        private static Dictionary<multLangMng.EnumLangType, multLangMng.MapLangInfo> m_mapLang = new Dictionary<multLangMng.EnumLangType, multLangMng.MapLangInfo>();

        /// <summary>
        /// Name-to-ID lookup used by LangIDStrToEnum. Pack entries whose names are missing here are
        /// discarded.
        /// </summary>
        public static Dictionary<string, EnumLangID> m_StrToEnumLang = new Dictionary<string, EnumLangID>();
        /// <summary>
        /// Runs the same three steps as multLangMngInit, acting only on static members.
        /// </summary>
        public multLangMng(int param = 0)
        {
            multLangMng.InitStrToEnumMap();
            multLangMng.LoadLangDefault();
            // The path is assigned after LoadLangDefault returns, so it replaces any value
            // m_strLangPath had.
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

        /// <summary>
        /// Any value outside the six languages, including eLang_Invld, gives "Invld".
        /// </summary>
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

        /// <summary>
        /// Matching is exact and case-sensitive, so "en" maps to eLang_Invld.
        /// </summary>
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

        /// <summary>
        /// Returns SysCnfg_Undefine for unknown names, which LoadLangPack treats as the signal to
        /// skip the entry.
        /// </summary>
        private static EnumLangID LangIDStrToEnum(string strLangID)
        {
            if (multLangMng.m_StrToEnumLang.ContainsKey(strLangID))
            {
                return multLangMng.m_StrToEnumLang[strLangID];
            }
            return EnumLangID.SysCnfg_Undefine;
        }

        /// <summary>
        /// Every Lang element with a usable ItemsCount and LangType is loaded into m_mapLang, not
        /// only the requested one; eLang only decides success. On failure it returns false with
        /// strError set, leaves m_eLang and m_strLangPath unchanged, and keeps whatever tables were
        /// loaded. Example: a file with only LangType "En", loaded for eLang_Ch, stores the En
        /// table and still returns false.
        /// </summary>
        public static bool LoadLangPack(multLangMng.EnumLangType eLang, string strPath, ref string strError)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // A null XmlResolver means external entities and DTDs are not fetched while loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(strPath);
            // The root must have a MultiLang child, since the result is used without a null check.
            // Each of its children must be an element, since each is cast to XmlElement; otherwise
            // an exception is thrown.
            XmlNodeList childNodes = xmlDocument.DocumentElement.SelectSingleNode("MultiLang").ChildNodes;
            bool bFoundLang = false;
            foreach (XmlNode xmlNode in childNodes)
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                if (!(xmlElement.Name != "Lang"))
                {
                    // An ItemsCount of exactly "0" skips the Lang. A missing attribute reads as
                    // "", passes this test, and then fails the later empty check.
                    if (!(xmlElement.GetAttribute("ItemsCount") == "0"))
                    {
                        string strLangType = xmlElement.GetAttribute("LangType");
                        if (!("" == strLangType))
                        {
                            // bFoundLang is set before ItemsCount is parsed, so a matching Lang
                            // with a negative count still counts as found even though no table is
                            // stored for it.
                            if (strLangType == multLangMng.EnumLangTypeToShowStr(eLang))
                            {
                                bFoundLang = true;
                            }
                            multLangMng.EnumLangType eLangType = multLangMng.ShowStrToEnumLangType(strLangType);
                            // Any IsEnable other than "0", including a missing attribute, marks
                            // the language enabled.
                            multLangMng.MapLangInfo mapLangInfo = new multLangMng.MapLangInfo("0" != xmlElement.GetAttribute("IsEnable"));
                            mapLangInfo.m_LangTypeStr = xmlElement.GetAttribute("LangTypeStr");
                            string strItemsCount = xmlElement.GetAttribute("ItemsCount");
                            if (!("" == strItemsCount))
                            {
                                // ItemsCount must be numeric or Convert.ToInt32 throws. It only
                                // gates loading and is never compared with the number of entries
                                // actually read.
                                if (Convert.ToInt32(strItemsCount) > 0)
                                {
                                    long nEntryCount = 0L;
                                    long nLoadedCount = 0L;
                                    XmlNodeList entryNodes = xmlNode.ChildNodes;
                                    for (int i = 0; i < entryNodes.Count; i++)
                                    {
                                        // Non-element children such as comments and text are
                                        // skipped. Each entry carries its ID as the name of its
                                        // first attribute and the text as that attribute's value;
                                        // an element with no attributes would throw on
                                        // attributes[0].
                                        if (XmlNodeType.Element == entryNodes[i].NodeType)
                                        {
                                            XmlElement xmlEntry = entryNodes[i] as XmlElement;
                                            nEntryCount += 1L;
                                            XmlAttributeCollection attributes = xmlEntry.Attributes;
                                            string strLangID = attributes[0].Name;
                                            string strText = attributes[0].Value;
                                            if ("" != strLangID && "" != strText)
                                            {
                                                EnumLangID enumLangID = multLangMng.LangIDStrToEnum(strLangID);
                                                if (enumLangID != EnumLangID.SysCnfg_Undefine)
                                                {
                                                    // Add throws ArgumentException if the same ID
                                                    // appears twice within one Lang, which aborts the
                                                    // load.
                                                    mapLangInfo.m_mapLang.Add(enumLangID, strText);
                                                    nLoadedCount += 1L;
                                                }
                                            }
                                        }
                                    }
                                    // Assigning by key replaces any table already stored for this
                                    // language instead of merging into it.
                                    multLangMng.m_mapLang[eLangType] = mapLangInfo;
                                }
                            }
                        }
                    }
                }
            }
            if (!bFoundLang)
            {
                strError = "未到找此类型的语言: " + multLangMng.EnumLangTypeToShowStr(eLang) + ", 文件: " + strPath;
                return false;
            }
            // Only a successful load updates the remembered path and the current language.
            multLangMng.m_strLangPath = strPath;
            multLangMng.m_eLang = eLang;
            return true;
        }

        /// <summary>
        /// Returns "" rather than null when no table or no entry exists. Example: with m_eLang at
        /// eLang_Fr and tables only for eLang_Ch and eLang_En, a warning is logged, m_eLang
        /// switches to eLang_Ch for this and later calls, and the eLang_Ch text is returned.
        /// </summary>
        public static string GetLangStr(EnumLangID eLangID)
        {
            string strLangText = "";

            if (multLangMng.m_mapLang.Count == 0)
            {
                // An empty map triggers a full reinitialisation, which also resets m_strLangPath
                // to the default file path.
                multLangMng.multLangMngInit();
            }
            if (!multLangMng.m_mapLang.ContainsKey(multLangMng.m_eLang))
            {
                if (!multLangMng.m_mapLang.ContainsKey(multLangMng.EnumLangType.eLang_Ch))
                {
                    return strLangText;
                }
                Log.WarnRecord(string.Format("未找到对应的语言类型{0}", multLangMng.m_eLang));
                multLangMng.m_eLang = multLangMng.EnumLangType.eLang_Ch;
            }
            if (multLangMng.m_mapLang[multLangMng.m_eLang].m_mapLang.ContainsKey(eLangID))
            {
                strLangText = multLangMng.m_mapLang[multLangMng.m_eLang].m_mapLang[eLangID];
            }

            return strLangText;
        }

        /// <summary>
        /// The int is cast to EnumLangID without a range check; an unknown number finds no entry
        /// and yields "".
        /// </summary>
        public static string GetLangStr(int nLangID)
        {
            return GetLangStr((EnumLangID)nLangID);
        }

        /// <summary>
        /// Reads the language from a configuration file rather than a pack. It takes the first
        /// CnfgGroup under CnfgBTSClnt/CnfgS below the root and scans at most CnfgItemCount of its
        /// children. The first child with a non-empty Value decides: "1" gives eLang_En, "0" gives
        /// eLang_Ch, and anything else gives eLang_Invld. If no child has a Value, the result is
        /// also eLang_Invld. Example: Values "", "", "1" return eLang_En.
        /// </summary>
        public static multLangMng.EnumLangType GetLangTypeFromFile(string strPath, ref string strError)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(strPath);
            XmlElement documentElement = xmlDocument.DocumentElement;
            string strNodePath = "CnfgBTSClnt/CnfgS";
            XmlElement xmlElement = (XmlElement)documentElement.SelectSingleNode(strNodePath);
            if (xmlElement == null)
            {
                strError = "不存在" + strNodePath + "节点";
                return multLangMng.EnumLangType.eLang_Invld;
            }
            // At least one CnfgGroup must exist, since the indexer result is used directly.
            // CnfgItemCount must parse as an unsigned number or Convert.ToUInt64 throws.
            XmlElement xmlGroup = (XmlElement)xmlElement.SelectNodes("CnfgGroup")[0];
            ulong nItemCount = Convert.ToUInt64(xmlGroup.GetAttribute("CnfgItemCount"));
            if (nItemCount < 0uL)
            {
                strError = "CnfgGroup 节点 CnfgItemCount 个数不正确";
                return multLangMng.EnumLangType.eLang_Invld;
            }
            // A positive count with no children is reported through strError. A zero count skips
            // the loop and returns eLang_Invld without an error message.
            if (0uL < nItemCount && !xmlGroup.HasChildNodes)
            {
                strError = "CnfgGroup 节点无子节点";
                return multLangMng.EnumLangType.eLang_Invld;
            }
            XmlNodeList childNodes = xmlGroup.ChildNodes;
            // The bound is the smaller of the declared count and the actual child count, so a
            // declared count larger than the real number of children is tolerated. Every child
            // visited must be an element because of the cast.
            for (int i = 0; i < (int)nItemCount && i < childNodes.Count; i++)
            {
                string strValue = ((XmlElement)childNodes[i]).GetAttribute("Value");
                if ("1" == strValue)
                {
                    return multLangMng.EnumLangType.eLang_En;
                }
                if ("0" == strValue)
                {
                    return multLangMng.EnumLangType.eLang_Ch;
                }
                if ("" != strValue)
                {
                    return multLangMng.EnumLangType.eLang_Invld;
                }
            }
            return multLangMng.EnumLangType.eLang_Invld;
        }
        
    }
}
