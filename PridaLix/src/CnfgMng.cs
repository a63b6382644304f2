/*
 * Holds settings items that have a type, a default, a current value and type-specific limits, and
 * checks each one against those limits, building localized error text from multLangMng. CnfgItem
 * converts its string value to a number, a colour or a list, and IsValidCnfg adds messages to a
 * caller-supplied error string. CnfgS keeps valid items in a two-level map, first by group string
 * and then by path. Its insert step runs IsValidCnfg before storing or overwriting an item, and
 * its lookup scans every group. CCnfgMng holds five separate CnfgS containers with no state shared
 * between them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PridaLix
{
    //------------------------------
    class CnfgItem
    {
        /// <summary>
        /// Cast to EnumCnfgType in IsValidCnfg. This chooses which type-specific checks run, and an
        /// unknown byte reaches the default branch and is reported as an error.
        /// </summary>
        public Byte m_btCnfgType;			/* 配置类型 */
        /// <summary>
        /// Used as the outer dictionary key in CnfgS, so items with equal group strings share one
        /// inner map.
        /// </summary>
        public String m_strGroupStr; /* 所属配置分组 (多级分组用"\"分割)*/
        public String m_strGroupName;//播放组
        /// <summary>
        /// Must contain a backslash to pass IsValidCnfg and to be found by GetCnfgItem. An empty
        /// path makes the value accessors return 0, "" or an empty list.
        /// </summary>
        public String m_strPath;				/* 配置路径 */

        public String m_strName;				/* 配置名称 */
        public String m_strDes;					/* 配置描述 */
        public String m_strDefaultValue;		/* 配置默认值 */
        public String m_strValue;				/* 配置值 */
        public String m_strRegex;				/* 正则表达式 */

        public String m_strFileSuffix;//文件后缀名

        /// <summary>
        /// Only chooses how m_dMax and m_dMin are formatted in range error text. It does not round
        /// or limit the stored value.
        /// </summary>
        public int m_nDecimal;					/* 小数点 */

        /// <summary>
        /// m_dMin and m_dMax are inclusive bounds, checked only for numeric items.
        /// </summary>
        public Double m_dMax;					/* 最大值 */
        public Double m_dMin;					/* 最小值 */
        /// <summary>
        /// Option values paired by index with m_vcstrRngForUI. For selection types the two lists
        /// must have equal counts and at least two entries.
        /// </summary>
        public List<String> m_vcstrRng;
        public List<String> m_vcstrRngForUI;

        public byte m_btShowInUI;				/* 是否显示到UI */
        public uint m_dwSeqNum;					/* 排序位置 */

        //------------------------
        public CnfgItem()
        {
            // Only these four fields are set here, and the other string fields start as null. The
            // methods below test for "" and not null, so a null value is not treated as empty.
            m_strGroupStr=null;
            m_strGroupName=null;
            m_strPath=null;
            m_dwSeqNum=0;
        }
        public String ToStr()
        {
            return "";
        }

        //将配置路径的值 转换为 数值类型
        public Double ToValueNum()
        {
            if (m_strPath == "")
                return 0;

            Double dCfgValue = 0;

            if (m_strValue == "")
            {
                if (m_strDefaultValue == "")
                    return 0;

                dCfgValue = Convert.ToDouble(m_strDefaultValue);
            }
            else
                dCfgValue = Convert.ToDouble(m_strValue);

            return dCfgValue;
        }

        /// <summary>
        /// Skips the first two characters as a prefix ("0x") and parses the rest as hex digits,
        /// up to a full 32-bit colour value.
        /// </summary>
        public UInt64 ToValueColor()
        {
            if ((m_strPath == "") || (m_strValue == ""))
                return 0;

            // For example, "0xFF00FF00" becomes "FF00FF00", which parses to 4278255360. More than
            // eight hex digits throws OverflowException.
            return Convert.ToUInt32(m_strValue.Substring(2), 16);
        }

        /// <summary>
        /// Splits the value on ';'. Empty pieces between separators are kept, but a trailing empty
        /// piece is dropped, so "a;;b;" gives ["a", "", "b"].
        /// </summary>
        public List<String> ToSelMult()
        {
            List<string> vcValue=new List<string>();
            if (m_strPath == "")
                return vcValue;

            // 设置默认值
            string strValue = m_strValue;
            string temp = "";
            // Each pass cuts off the text before the next ';' and continues with the rest. For
            // example, "a;b" adds "a", leaves "b", and the tail check below adds "b".
            int nIndex = strValue.IndexOf(';');
            while (nIndex != -1)
            {
                temp = strValue.Substring(0, nIndex);
                vcValue.Add(temp);
                strValue = strValue.Substring(nIndex +1);
                nIndex = strValue.IndexOf(';');
            }
            if (strValue.Length > 0)
                vcValue.Add(strValue);

            return vcValue;
        }

        //---合法性
        public Boolean IsValidCnfg(ref string strError)
        {
            Boolean bOK = true;

            // A path with no backslash fails at once, and none of the regex or type checks run.
            if (m_strPath.IndexOf(@"\") == -1)//无分隔符
            {
                strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + @", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_InvldPath) + @", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_Path) + m_strPath;
                bOK = false;
                return bOK;
            }

            // A null regex is not equal to the empty string, so null is not skipped here. The
            // Regex constructor then throws on it.
            if (m_strRegex != "") //有检验表达式
            {
                // Regex.Match finds a match anywhere in the text. A pattern therefore rejects a
                // value only if it has anchors such as ^ and $, or if no substring matches. Both
                // the default and the current value are tested, and both failures are reported.
                Regex regex = new Regex(m_strRegex);
                Match match = regex.Match(m_strDefaultValue);
                if (!match.Success)
                {
                    strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_DefErr) + m_strDefaultValue + "\n";
                    bOK = false;
                }

                Regex regex2 = new Regex(m_strRegex);
                Match match2 = regex2.Match(m_strValue);
                if (!match2.Success)
                {
                    strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_SetValErr) + m_strValue + "\n";
                    bOK = false;
                }
            }

            // When a regex is set and fails, the type checks are skipped, so only the regex
            // messages are reported.
            if (!bOK)
                return false;
            //---如果有检验表达式并且不通过这个下面就不用检验了
            EnumCnfgType eCnfgType = (EnumCnfgType)m_btCnfgType;
            switch (eCnfgType)
            {
                case EnumCnfgType.eCnfgType_Num:
                    //
                    string strMax = "";
                    string strMin = "";
                    // Example: with m_dMax 255.5, a zero m_nDecimal shows "255". Any other value
                    // uses "000.00" and shows "255.50", and 3.14159 would show "003.14".
                    if (m_nDecimal == 0)//没有小数点默认生成7位的
                    {
                        strMax = string.Format("{0}", (int)m_dMax);
                        strMin = string.Format("{0}", (int)m_dMin);
                    }
                    else
                    {
                        //存在小数点  整数3位  小数点X位，看起来舒服一点
                        strMax = string.Format("{0:000.00}", m_dMax);
                        strMin = string.Format("{0:000.00}", m_dMin);
                    }

                    if (m_strDefaultValue != "")//有默认值
                    {
                        // A default that is not numeric throws here instead of being reported in
                        // strError.
                        Double dDefValue = Convert.ToDouble(m_strDefaultValue);
                        if ((dDefValue < m_dMin) || (dDefValue > m_dMax))
                        {
                            strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_DefInfo) + m_strDefaultValue + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_ValMax) + strMax + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_ValMin) + strMin + "\n";
                            bOK = false;
                        }
                    }

                    if (m_strValue != "")//有配置值
                    {
                        Double dValue = Convert.ToDouble(m_strValue);
                        if ((dValue < m_dMin) || (dValue > m_dMax))
                        {
                            strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_SetInfo) + m_strValue + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_ValMax) + strMax + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_ValMin) + strMin + "\n";
                            bOK = false;
                        }
                    }
                    break;
                case EnumCnfgType.eCnfgType_SingleSel: 
                    // A single selection needs both a default and a current value. A multiple
                    // selection below needs only a default.
                    if (m_strDefaultValue == "")
                    {
                        strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_DefValNull);
                        bOK = false;
                    }
                    if (m_strValue == "")
                    {
                        strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_SetValErr) + m_strValue;
                        bOK = false;
                    } 
                    // A selection item needs at least two options, and its value list must match
                    // the UI label list in length.
                    if (m_vcstrRng.Count < 2)
                    {
                        strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_OptLess);
                        bOK = false;
                    }

                    if (m_vcstrRng.Count != m_vcstrRngForUI.Count)
                    {
                        strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_ConNo);
                        bOK = false;
                    }
                    break;
                case EnumCnfgType.eCnfgType_MultSel:
                    if (m_strDefaultValue == "")
                    {
                        strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_DefValNull);
                        bOK = false;
                    }
                    if (m_vcstrRng.Count < 2)
                    {
                        strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_OptLess);
                        bOK = false;
                    }

                    if (m_vcstrRng.Count != m_vcstrRngForUI.Count)
                    {
                        strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_ConNo);
                        bOK = false;
                    }
                    break;
                case EnumCnfgType.eCnfgType_FilePath:
                case EnumCnfgType.eCnfgType_DirPath:
                    // File and directory items are checked against the local file system when this
                    // runs. An empty default or value is accepted.
                    bool bIsDir = (eCnfgType == EnumCnfgType.eCnfgType_DirPath);
                    if (m_strDefaultValue != "")
                    {
                        if ((bIsDir ? Directory.Exists(m_strDefaultValue) : File.Exists(m_strDefaultValue)) == false)
                        {
                            strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_DefPath) + m_strDefaultValue;
                            bOK = false;
                        }
                    }

                    if (m_strValue != "")
                    {
                        if ((bIsDir ? Directory.Exists(m_strValue) : File.Exists(m_strValue)) == false)
                        {
                            strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_SetPath) + m_strValue;
                            bOK = false;
                        }
                    }
                    break;
                // Colour and string items have no type-specific checks, so only the path rule and
                // any regex apply to them. The explicit Invalid type and any unknown type code are
                // errors.
                case EnumCnfgType.eCnfgType_Invalid:
                    strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_InvldCnfgType);
                    bOK = false;
                    break;
                case EnumCnfgType.eCnfgType_Str: //字符串类型配置
                    break;
                case EnumCnfgType.eCnfgType_Color: //颜色类型配置
                    break;
                default:
                    strError = strError + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_CnfgItem) + m_strName + ", " + multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_UndefCnfg);
                    bOK = false;
                    break;
            }

            return bOK;
        }

        //返回string类型的值
        public String GetValue()
        {
            // When a path is set, m_strValue is returned as stored, so a value that was never set
            // comes back as null.
            if (m_strPath == "")
                return "";

            return m_strValue;
        }
    }

    //------------------------------
    class CnfgS
    {
        /// <summary>
        /// Outer key is CnfgItem.m_strGroupStr, and inner key is the path passed to InsertCnfgItem.
        /// </summary>
        private Dictionary<string, Dictionary<string, CnfgItem>> m_mpAllCnfg; //    <配置组,<配置路径,配置item>>

        /// <summary>
        /// Rejects invalid items and groups them by m_strGroupStr. An item whose path already
        /// exists in its group has its fields overwritten in place. The existing object keeps its
        /// group, path, sequence number and ordering, and it then shares the incoming item's range
        /// lists.
        /// </summary>
        private bool InsertCnfgItem(string strPath, ref CnfgItem Item, ref string strError)
        {
            if (!Item.IsValidCnfg(ref strError))
            {
                // Replaces strError with a prefixed message that holds the text IsValidCnfg added,
                // including any text that was already in strError.
                strError = "配置项无效: " + Item.ToStr() + ", 错误: " + strError;
                return false;
            }

            // The new inner map is used only when the item's group is not yet present. Otherwise
            // it is discarded.
            Dictionary<string, CnfgItem> mpTmpCnfg = new Dictionary<string, CnfgItem>();

            // An empty map and a missing group are handled the same way: a new group is created
            // with this item as its only entry.
            if (m_mpAllCnfg.Count == 0)
            {
                mpTmpCnfg.Add(strPath, Item);
                m_mpAllCnfg[Item.m_strGroupStr] = mpTmpCnfg;
                return true;
            }

            //--------------
            if (!m_mpAllCnfg.ContainsKey(Item.m_strGroupStr))
            {
                mpTmpCnfg.Add(strPath, Item);
                m_mpAllCnfg[Item.m_strGroupStr] = mpTmpCnfg;
                return true;
            }

            // The lookup uses Item.m_strPath but insertion uses strPath. The two must be equal for
            // the existing-item check to match.
            if (!m_mpAllCnfg[Item.m_strGroupStr].ContainsKey(Item.m_strPath))
            {
                // New path in an existing group, so the item object itself is stored and not
                // copied.
                m_mpAllCnfg[Item.m_strGroupStr][strPath] = Item;
                return true;
            }

            //------------------
            CnfgItem cnfgItem = m_mpAllCnfg[Item.m_strGroupStr][Item.m_strPath];
            cnfgItem.m_btCnfgType = Item.m_btCnfgType;
            cnfgItem.m_strName = Item.m_strName;
            cnfgItem.m_strDes = Item.m_strDes;
            cnfgItem.m_strDefaultValue = Item.m_strDefaultValue;
            cnfgItem.m_strValue = Item.m_strValue;
            //
            cnfgItem.m_strRegex = Item.m_strRegex;
            cnfgItem.m_strFileSuffix = Item.m_strFileSuffix;
            //
            cnfgItem.m_nDecimal = Item.m_nDecimal;
            //
            cnfgItem.m_dMax = Item.m_dMax;
            //
            cnfgItem.m_dMin = Item.m_dMin;
            //
            cnfgItem.m_vcstrRng = Item.m_vcstrRng;
            cnfgItem.m_vcstrRngForUI = Item.m_vcstrRngForUI;
            //
            cnfgItem.m_btShowInUI = Item.m_btShowInUI;

            return true;
        }

        /// <summary>
        /// Searches every group for the first item with this exact path. If none is found, bOK is
        /// false and a new empty item is returned rather than null.
        /// </summary>
        public CnfgItem GetCnfgItem(string strPath, ref bool bOK)
        {
            CnfgItem cnfgItem = new CnfgItem();
            bOK = false;
            // Paths without a backslash are rejected before the scan, which matches the rule in
            // IsValidCnfg.
            if (strPath.IndexOf('\\') == -1)//无分隔符
            {
                return cnfgItem;
            }
            // Linear scan over every group that compares each item's m_strPath field, not the
            // dictionary key. If two groups hold the same path, the one returned depends on
            // dictionary enumeration order.
            foreach (KeyValuePair<string, Dictionary<string, CnfgItem>> group in m_mpAllCnfg)
            {
                foreach (KeyValuePair<string, CnfgItem> item in group.Value)
                {
                    if (item.Value.m_strPath == strPath)
                    {
                        // Returns the stored object itself, so changes made by the caller change
                        // the container's item.
                        cnfgItem = item.Value;
                        bOK = true;
                        return cnfgItem;
                    }
                }
            }

            //--------------
            return cnfgItem;
        }
    }

    //------------------------------
    class CCnfgMng
    {
        /// <summary>
        /// Each field is a separate container with its own groups. A path stored in one is not
        /// visible through the others.
        /// </summary>
        public CnfgS m_CnfgBTSClnt;
        public CnfgS m_CnfgBTSClntGuest;
        public CnfgS m_CnfgBIS;
        public CnfgS m_CnfgBTSSrvc;
        public CnfgS m_BakFolder;
    }
}
