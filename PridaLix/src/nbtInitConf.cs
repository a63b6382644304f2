/*
 * Keeps the editor's ini settings in memory and moves them to and from a Windows profile file
 * through the kernel32 private-profile functions. The path in iniFilePath is shared state:
 * loadInitCfg replaces it with the path it is given, and every Save* call after that writes to the
 * same path. Each read goes through ReadInt, which falls back to a default for that key. Each save
 * writes one value per key as decimal text, so a value saved by one method reads back as the same
 * integer in loadInitCfg.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace PridaLix
{
    /// <summary>
    /// The editor's ini configuration, defTypeConf.ini beside the exe (the file
    /// ucDefaultStepStyleWindow keeps its project and history entries in too): device type, step
    /// list style, print-parameter state, channel ranges, display units and language.
    /// loadInitCfg reads it all; each Save* method writes its own part back.
    /// </summary>
    public class nbtInitConf
    {
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Starts at the exe folder; loadInitCfg overwrites it, so saves made before the first load
        /// go to this default path.
        /// </summary>
        public string iniFilePath = Application.StartupPath + "\\defTypeConf.ini";

        public TypeCount TypeCnt = new TypeCount();
        public ChlRangeKey keyChlRange = new ChlRangeKey(0);
        public ChlRangeValue valChlRange = new ChlRangeValue(0);
        public ChlParamUnitKey keyParamUnit = new ChlParamUnitKey(0);
        public ChlParamUnitVal valParamUnit = new ChlParamUnitVal(0);
        public multLangMng.EnumLangType valLangType = multLangMng.EnumLangType.eLang_Ch;

        /// <summary>
        /// A missing file or key reads as its default: device type 129 (BTS9), style 0, print
        /// state 0x001D, ranges and units 0 (not set), Chinese.
        /// </summary>
        public void loadInitCfg(string strPath)
        {
            iniFilePath = strPath;
            TypeCnt.m_devType = ReadInt("devType", "value", 129);
            TypeCnt.m_uStyle = ReadInt("mainStyle", "value", 0);
            TypeCnt.m_dwPrtParamState = ReadInt("prtParamState", "value", 0x001D);

            TypeCnt.m_chlRangeCnt = ReadInt("chlRangeCount", "value", 0);
            // Each range and unit value sits under its own key in one shared section, and the key
            // objects' fields name those keys.
            valChlRange.VolValue = ReadInt("chlRangeList", keyChlRange.Vol, 0);
            valChlRange.CurValue = ReadInt("chlRangeList", keyChlRange.Cur, 0);

            TypeCnt.m_unitCnt = ReadInt("paramUnitCount", "value", 0);
            valParamUnit.VolUnit = ReadInt("paramUnitList", keyParamUnit.Vol, 0);
            valParamUnit.CurUnit = ReadInt("paramUnitList", keyParamUnit.Cur, 0);
            valParamUnit.PowerUnit = ReadInt("paramUnitList", keyParamUnit.Power, 0);
            valParamUnit.CapUnit = ReadInt("paramUnitList", keyParamUnit.Cap, 0);
            valParamUnit.IRUnit = ReadInt("paramUnitList", keyParamUnit.IR, 0);
            valParamUnit.EngUnit = ReadInt("paramUnitList", keyParamUnit.Eng, 0);

            // The stored integer is cast straight back to the enum, so a saved 1 reads as
            // eLang_En, and a number outside the enum still comes through as that number.
            valLangType = (multLangMng.EnumLangType)ReadInt("langType", "value", (int)multLangMng.EnumLangType.eLang_Ch);
        }

        /// <summary>
        /// The pack language for the ini language: Chinese and English are the two the settings
        /// offer, anything else is invalid.
        /// </summary>
        public int langTypeChange(multLangMng.EnumLangType eLang)
        {
            // Example: eLang_Jp (3) matches neither case and yields 255, the value of eLang_Invld.
            if (multLangMng.EnumLangType.eLang_Ch == eLang || multLangMng.EnumLangType.eLang_En == eLang)
            {
                return (int)eLang;
            }
            return (int)multLangMng.EnumLangType.eLang_Invld;
        }

        public void SaveDevType(int nType)
        {
            WritePrivateProfileString("devType", "value", nType.ToString(), iniFilePath);
        }

        public void SaveMainStyleCfg(int nStyle)
        {
            WritePrivateProfileString("mainStyle", "value", nStyle.ToString(), iniFilePath);
        }

        public void SavePrtParamStateCfg(int nPrtParamState)
        {
            WritePrivateProfileString("prtParamState", "value", nPrtParamState.ToString(), iniFilePath);
        }

        public void SaveChlRangeCfg(int nCnt, ChlRangeValue val)
        {
            // The in-memory count is updated along with the file, but valChlRange itself is not
            // touched, so it keeps its loaded values until the next loadInitCfg.
            TypeCnt.m_chlRangeCnt = nCnt;
            WritePrivateProfileString("chlRangeCount", "value", nCnt.ToString(), iniFilePath);
            WritePrivateProfileString("chlRangeList", keyChlRange.Vol, val.VolValue.ToString(), iniFilePath);
            WritePrivateProfileString("chlRangeList", keyChlRange.Cur, val.CurValue.ToString(), iniFilePath);
        }

        public void SaveChlParamUnitCfg(int nCnt, ChlParamUnitVal val)
        {
            // As with the ranges, only the count is mirrored in TypeCnt; valParamUnit keeps its
            // loaded units.
            TypeCnt.m_unitCnt = nCnt;
            WritePrivateProfileString("paramUnitCount", "value", nCnt.ToString(), iniFilePath);
            WritePrivateProfileString("paramUnitList", keyParamUnit.Vol, val.VolUnit.ToString(), iniFilePath);
            WritePrivateProfileString("paramUnitList", keyParamUnit.Cur, val.CurUnit.ToString(), iniFilePath);
            WritePrivateProfileString("paramUnitList", keyParamUnit.Power, val.PowerUnit.ToString(), iniFilePath);
            WritePrivateProfileString("paramUnitList", keyParamUnit.Cap, val.CapUnit.ToString(), iniFilePath);
            WritePrivateProfileString("paramUnitList", keyParamUnit.IR, val.IRUnit.ToString(), iniFilePath);
            WritePrivateProfileString("paramUnitList", keyParamUnit.Eng, val.EngUnit.ToString(), iniFilePath);
        }

        public void SaveLangTypeCfg()
        {
            // Writes whatever valLangType holds, so callers set that field first; eLang_En is
            // stored as the text 1.
            WritePrivateProfileString("langType", "value", ((int)valLangType).ToString(), iniFilePath);
        }

        private int ReadInt(string section, string key, int nDefault)
        {
            StringBuilder strBuilder = new StringBuilder(64);
            // With an empty default, a missing section or key comes back as an empty string, which
            // TryParse rejects, so the caller's default is used; the buffer takes 64 characters
            // including the terminator.
            GetPrivateProfileString(section, key, "", strBuilder, strBuilder.Capacity, iniFilePath);
            int nValue;
            // Surrounding spaces are ignored, but any other non-numeric text, such as 12a, also
            // falls back to the default.
            if (!int.TryParse(strBuilder.ToString().Trim(), out nValue))
            {
                nValue = nDefault;
            }
            return nValue;
        }
    }
}
