/*
 * Holds client, BIS and service settings that LoadCnfg reads from the three configuration sources
 * of a CCnfgMng. Each setting is looked up by a backslash path key through GetCnfgItem and
 * converted with GetValue, ToValueNum, ToValueColor or ToSelMult. On/off settings are derived by
 * comparing strings, using two conventions: some keys treat only "0" as off, others treat only "1"
 * as on. The selected step types are folded into the bitmap BuildTest_dwProModeFlage, which
 * IsEnableStepType later tests. GetLang and IsEnableStepType return field defaults (0) until
 * LoadCnfg has run.
 */
using System;
using System.Collections.Generic;

namespace PridaLix
{
    /// <summary>
    /// Every field except BTS_vcUnit belongs to one instance; BTS_vcUnit is static, so all
    /// instances share it and every LoadCnfg call overwrites it.
    /// </summary>
    class SysSet
    {
        /// <summary>
        /// 0:中文, 1:英文
        /// </summary>
        public UInt32 m_dwLangue;

        /// <summary>
        /// 0:国际单位制
        /// </summary>
        public static List<EnumUnitType> BTS_vcUnit;
        /// <summary>
        /// String forms of the BTS_vcUnit entries, in the same index order; LoadCnfg assigns a
        /// newly built list rather than editing the old one.
        /// </summary>
        public List<String> BTS_vcstrUnit;
        /// <summary> 服务端IP列表 </summary>
        public System.Collections.Generic.Dictionary<int, String> BTS_mpstrSvrIP = new Dictionary<int, String>();

        /// <summary> 不同工序的颜色 </summary>
        public UInt32 BuildTest_nColorChg;
        /// <summary>
        /// The BuildTest colour fields are each read from a matching "BuildTest\\Color..." key
        /// through ToValueColor and cast to UInt32.
        /// </summary>
        public UInt32 BuildTest_nColorDChg;
        public UInt32 BuildTest_nColorCycle;
        public UInt32 BuildTest_nColorRest;
        public UInt32 BuildTest_nColorPulse;
        public UInt32 BuildTest_nColorSim;
        public UInt32 BuildTest_nColorPause;
        /// <summary>
        /// Short step-type strings from the multi-select key "BuildTest\\StepType"; LoadCnfg builds
        /// BuildTest_dwProModeFlage from them.
        /// </summary>
        private List<String> BuildTest_vcStepType;
        /// <summary> 是否启用某项功能 </summary>
        public UInt32 BuildTest_dwProModeFlage;

        /// <summary> NetDownLoad参数：是否显示通信日志 </summary>
        private Byte NetDownLoad_btShowChlInfo;
        /// <summary> 是否显示下载路径 </summary>
        private Byte NetDownLoad_btShowPath;
        /// <summary> 数据备份保存天数 </summary>
        private Int32 NetDownLoad_nSaveDaysNDA;
        /// <summary> 缺省的导出文件保存路径 </summary>
        private String NetDownLoad_strDirNDAExport;

        /// <summary> Barcode参数：行高 </summary>
        private Int32 Barcode_nRowHeight;
        /// <summary> Barcode参数：指定大小 </summary>
        private Int32 Barcode_nSize;
        /// <summary> 二维码窗口中增加的字符串 </summary>
        private List<String> Barcode_vcSymbol;
        // 以Symbol为准，包括基础类型
        /// <summary> 二维码显示类型 </summary>
        private Byte Barcode_btShowType;

        /// <summary> Cali参数：本地校准PDF报告存储路径 </summary>
        private String Cali_strDirReport;
        /// <summary> 本地校准PDF报告命名 </summary>
        private String Cali_strDefaultReportName;
        /// <summary> 导出报告类型 </summary>
        private String Cali_strFormatReport;
        /// <summary> 电流通道校准点上限百分比 </summary>
        private Int32 Cali_nMaxPercentPoint;
        /// <summary> 电流通道校准点下限百分比 </summary>
        private Int32 Cali_nMinPercentPoint;
        /// <summary> PDF左上角logo文件地址 </summary>
        private String Cali_strPathPDFLTopLogo;
        /// <summary> PDF右底角logo文件地址 </summary>
        private String Cali_strPathPDFRBottomLogo;
        /// <summary> 校准报告通用右上角（设置） </summary>
        private String Cali_strPDFRTop;
        /// <summary> 校准报告通用右上角（期间） </summary>
        private String Cali_strCheckPDFRTop;
        /// <summary> 校准报告通用左下角 </summary>
        private String Cali_strPDFLBottom;
        /// <summary> 校准报告通用右下角 </summary>
        private String Cali_strPDFRBottom;
        /// <summary> 校准报告保存天数 </summary>
        private Int32 Cali_nSaveDaysReport;
        /// <summary> 校准报告文件名称后缀 </summary>
        private String Cali_strFileNameSuffixReport;
        /// <summary> 当前校准的时间（缓存）</summary>
        private String Cali_strCurrTime;
        /// <summary> 校准时前台传入的工作计量器证书编号</summary>
        private String Cali_strMeterCerNum;
        /// <summary> 校准时前台传入的工作分流器证书编号</summary>
        private String Cali_strShuntCerNum;
        /// <summary> 校准环境温度 </summary>
        private Single Cali_fEnvirTemp;
        /// <summary> 校准环境湿度 </summary>
        private Single Cali_fEnvirHumid;
        /// <summary> 校准Debug开关 </summary>
        private Byte Cali_btDebug;

        /// <summary> 日志文件参数：写实时日志 </summary>
        private Byte Log_btWriteRT;
        /// <summary> 日志文件参数：写数据流 </summary>
        private Byte Log_btWriteDF;
        /// <summary>
        /// Set to 1 only when "LogFile\\WriteTrace" is exactly "1", and 0 otherwise.
        /// </summary>
        private Byte Log_btWriteTrace;
        /// <summary> 日志文件参数：写日志 </summary>
        private Byte Log_btWriteHit;
        /// <summary> 日志文件参数：写报警 </summary>
        private Byte Log_btWriteAlarm;
        /// <summary> 日志文件参数：写错误 </summary>
        private Byte Log_btWriteError;
        /// <summary> 日志文件参数：写系统错误 </summary>
        private Byte Log_btWriteSeriError;
        /// <summary> 日志文件参数：重新读取配置间隔 </summary>
        private Int32 Log_nTimeLoadCnfg;

        /// <summary> Buffer参数：内网计量器IP </summary>
        private String Buffer_strInsertMeterIP;

        /// <summary> BIS参数：是否接数据库 </summary>
        private Byte BIS_btHasBIS;
        /// <summary> BIS参数：BIS地址 </summary>
        private String BIS_strBISIP;

        #region SrvcCnfg
        /// <summary> 服务端Debug开关 </summary>
        private Byte Srvc_btIsDebug;

        /// <summary> 服务端日志文件参数：写实时日志 </summary>
        private Byte SrvcLog_btWriteRT;
        /// <summary> 服务端日志文件参数：写数据流 </summary>
        private Byte SrvcLog_btWriteDF;
        /// <summary>
        /// Set to 1 only when "SrvcLogFile\\WriteTrace" in the service configuration is exactly
        /// "1", and 0 otherwise.
        /// </summary>
        private Byte SrvcLog_btWriteTrace;
        /// <summary> 服务端日志文件参数：写日志 </summary>
        private Byte SrvcLog_btWriteHit;
        /// <summary> 服务端日志文件参数：写报警 </summary>
        private Byte SrvcLog_btWriteAlarm;
        /// <summary> 服务端日志文件参数：写错误 </summary>
        private Byte SrvcLog_btWriteError;
        /// <summary> 日志文件参数：写系统错误 </summary>
        private Byte SrvcLog_btWriteSeriError;
        /// <summary> 服务端日志文件参数：重新读取配置间隔 </summary>
        private Int32 SrvcLog_nTimeLoadCnfg;

        //Cali
        /// <summary> 校准采样后数据检查时最大重新采样的次数（包含采5次样当5次样没达到条件后再采次数；当采样方式为信任第一次采样的时候，此配置无效）</summary>
        private Int32 SrvcCali_nMaxReSampleCount;
        /// <summary> 校准时电流通道为小电流时预设置CV电流值（A）</summary>
        private Int32 SrvcCali_nSmallCurrChlCVCurrValue;
        /// <summary> 校准时电流通道为大电流时预设置CV电流值（A）比如1000mA档为1(A),与计算CV电流值无关</summary>
        private Int32 SrvcCali_nLargeCurrChlCVBaseCurrValue;
        /// <summary> 校准时电流通道为大电流时预设置CC电压值（V）</summary>
        private Int32 SrvcCali_nLargeCurrChlCCVoltValue;
        /// <summary> 校准时电流小电流档时，电池校准条件下，点结束后延时，通道状态由工作6秒转成非工作的延时</summary>
        private Int32 SrvcCali_nSmallCurrChlWaitMilliSecond;
        /// <summary> 校准时电流小电流档时进入CV模式后，延时检测电流相对上次检查点的差值，差值小于最小差值，则采用本次电流数值；差值大于最大差值，则采用本次电流与上次电流的取平均值；大于最小差值，却小于最大差值，则采用上次电流数值</summary>
        private Int32 SrvcCali_nCVMoreWaitMilliSecond;
        /// <summary> 校准时电流通道为大电流时，电池校准条件下，点结束后延时，通道状态由工作6秒转成非工作的延时</summary>
        private Int32 SrvcCali_nLargeCurrChlWaitMilliSecond;
        /// <summary> mv电压下放电然后充电回来后的延时等待时间（A）</summary>
        private Int32 SrvcCali_nChlChgDChgStartDelay;
        /// <summary> 校准时进入AUX校准模式后，延时再接收该校准点的数据，避免还没稳定数据就开始校准</summary>
        private Int32 SrvcCali_nAuxChlWaitMilliSecond;
        /// <summary> 1：	正式版, 0： 调试版</summary>
        private Int32 SrvcCali_nSampleDataStrictCheck;
        /// <summary> 校准采样数据而进行便利等待时，每次循环中固定的等待间隔时间，单位为100毫秒，比如配置为1时，则每个循环多等待100ms。这个也可用于临时调试。</summary>
        private Int32 SrvcCali_nSampleWhileWait;
        /// <summary> 0：Release版本，1：Debug，当是debug时，log信息比较多一些 </summary>
        private Int32 SrvcCali_nDebug;
        /// <summary> 是否启用直接采样，当为0时，间接采第一次样与5次样对比，否则只采1次样 </summary>
        private Int32 SrvcCali_nFailSampleAndContinue;
        /// <summary> 转发前台的采样采样命令后，客户端接受不到服务端的错误返回，如果超过此时间间隔，客户端中转程序则认为服务端通讯异常 </summary>
        private Int32 SrvcCali_nMiddReConnect;
        /// <summary>
        /// Read as a number from "SrvcCali\\SampleDiffPercent" in the service configuration.
        /// </summary>
        private Int32 SrvcCali_nSampleDiffPercent;
        //Network
        /// <summary> 程序最大TCP连接数目(包含了前台+中转给校准+中转给内网计量器) </summary>
        private Int32 SrvcNetwork_nMaxTCPCnnctCount;
        /// <summary> 专门进行协议解析处理的工作线程数目 </summary>
        private Int32 SrvcNetwork_nWorkThreadCount;
        /// <summary> 1024 * 1024 * 1024 * 2 == 2G </summary>
        private Int32 SrvcNetwork_nBufCount;
        //DB
        /// <summary> 数据库缓存最大时间配置，单位秒，当天的数据先存储源文件中的缓存文件中，当达到30秒后，立刻转存到数据库中 </summary>
        private Int32 SrvcDB_nBufFileSeconds;

        #endregion
        /// <summary>
        /// Reads the client source first, then the BIS source, then the service source, and assigns
        /// each result straight to its field, so a reload replaces earlier values. One HaveErr
        /// variable is passed by reference to every lookup in all three sources.
        /// </summary>
        private void LoadCnfg(ref CCnfgMng cnfgMng, bool bLogin)
        {
            // Client-side settings: language, server IPs, units, step colours and types, download,
            // barcode, calibration, logging and buffer items.
            CnfgS CnfgClnt = cnfgMng.m_CnfgBTSClnt;
            // Starts false and is shared by every GetCnfgItem call below, across all three
            // configuration sources.
            Boolean HaveErr = false;

            //ConfigClnt
            m_dwLangue = (UInt32)((CnfgClnt.GetCnfgItem("BTS\\Language", ref HaveErr).GetValue() == "0") ? 0 : 1);

            // Reads keys "BTS\\SvrIP1" to "BTS\\SvrIP10" into dictionary keys 1 to 10. Assigning
            // through the indexer overwrites existing entries, so a reload does not throw on
            // duplicate keys.
            for (int i = 1; i <= 10; i++)
            {
                String strBTSIPN = "BTS\\SvrIP" + i.ToString();
                BTS_mpstrSvrIP[i] = CnfgClnt.GetCnfgItem(strBTSIPN, ref HaveErr).GetValue();
            }

            // List indexer assignment needs BTS_vcUnit to exist and to already hold an element at
            // each index used here; otherwise it throws instead of growing the list.
            BTS_vcUnit[(int)EnumUnitItemType.item_volt] = Misc.UnitStrToEnumUnitType(CnfgClnt.GetCnfgItem("Unit\\Volt", ref HaveErr).GetValue());
            // The second voltage unit reads the same "Unit\\Volt" key as the first, so both always
            // hold the same unit.
            BTS_vcUnit[(int)EnumUnitItemType.item_volt2] = Misc.UnitStrToEnumUnitType(CnfgClnt.GetCnfgItem("Unit\\Volt", ref HaveErr).GetValue());
            BTS_vcUnit[(int)EnumUnitItemType.item_curr] = Misc.UnitStrToEnumUnitType(CnfgClnt.GetCnfgItem("Unit\\Curr", ref HaveErr).GetValue());
            BTS_vcUnit[(int)EnumUnitItemType.item_temp] = Misc.UnitStrToEnumUnitType(CnfgClnt.GetCnfgItem("Unit\\Tempture", ref HaveErr).GetValue());
            BTS_vcUnit[(int)EnumUnitItemType.item_cap] = Misc.UnitStrToEnumUnitType(CnfgClnt.GetCnfgItem("Unit\\Cap", ref HaveErr).GetValue());
            BTS_vcUnit[(int)EnumUnitItemType.item_spec] = Misc.UnitStrToEnumUnitType(CnfgClnt.GetCnfgItem("Unit\\Eng", ref HaveErr).GetValue());
            BTS_vcUnit[(int)EnumUnitItemType.item_ir] = Misc.UnitStrToEnumUnitType(CnfgClnt.GetCnfgItem("Unit\\IR", ref HaveErr).GetValue());
            BTS_vcUnit[(int)EnumUnitItemType.item_watt] = Misc.UnitStrToEnumUnitType(CnfgClnt.GetCnfgItem("Unit\\Power", ref HaveErr).GetValue());

            // Converts every BTS_vcUnit entry in index order, including any entries these lines do
            // not set, so BTS_vcstrUnit[i] always matches BTS_vcUnit[i].
            List<String> aUnitList = new List<String>();
            for (int i = 0; i < BTS_vcUnit.Count; i++)
            {
                aUnitList.Add(Misc.EnumUnitTypeToUnitStr(BTS_vcUnit[i]));
            }
            BTS_vcstrUnit = aUnitList;
            // Each step colour comes from its own key, converted by ToValueColor and then cast to
            // UInt32.
            BuildTest_nColorChg = (UInt32)CnfgClnt.GetCnfgItem("BuildTest\\ColorChg", ref HaveErr).ToValueColor();
            BuildTest_nColorDChg = (UInt32)CnfgClnt.GetCnfgItem("BuildTest\\ColorDChg", ref HaveErr).ToValueColor();
            BuildTest_nColorCycle = (UInt32)CnfgClnt.GetCnfgItem("BuildTest\\ColorCycle", ref HaveErr).ToValueColor();
            BuildTest_nColorRest = (UInt32)CnfgClnt.GetCnfgItem("BuildTest\\ColorRest", ref HaveErr).ToValueColor();
            BuildTest_nColorPulse = (UInt32)CnfgClnt.GetCnfgItem("BuildTest\\ColorPulse", ref HaveErr).ToValueColor();
            BuildTest_nColorSim = (UInt32)CnfgClnt.GetCnfgItem("BuildTest\\ColorSim", ref HaveErr).ToValueColor();
            BuildTest_nColorPause = (UInt32)CnfgClnt.GetCnfgItem("BuildTest\\ColorPause", ref HaveErr).ToValueColor();

            // ToSelMult turns the multi-select value into a list of short step-type strings, one
            // per selected type.
            BuildTest_vcStepType = CnfgClnt.GetCnfgItem("BuildTest\\StepType", ref HaveErr).ToSelMult();
            // Clearing the bitmap first makes sure step types dropped from the configuration lose
            // their bit on a reload.
            BuildTest_dwProModeFlage = 0;
            for (int i = 0; i < BuildTest_vcStepType.Count; i++)
            {
                EnumStepType eType = Misc.ShortStrStepTypeToEnum(BuildTest_vcStepType[i]);
                // A result of 0 has no bit position, so it is skipped.
                if ((Byte)eType == 0) continue;
                // Values above 32 would shift past the 32-bit bitmap, so they raise a failed
                // assertion and are skipped without setting a bit.
                if ((Byte)eType > 32) {
                    System.Diagnostics.Trace.Assert(false, "位图将溢出");
                    continue;
                }
                // Subtraction binds tighter than shift, so type n sets bit n-1: type 1 gives 0x1,
                // type 5 gives 1<<4 = 0x10, and type 32 gives 0x80000000.
                BuildTest_dwProModeFlage = BuildTest_dwProModeFlage | (UInt32)(1 << (byte)eType - 1);
            }

            // Download flags follow the "only '0' means off" rule, so a missing or empty value
            // turns them on.
            NetDownLoad_btShowChlInfo = (Byte)((CnfgClnt.GetCnfgItem("NetDownload\\ShowChlInfo", ref HaveErr).GetValue() == "0") ? 0 : 1);
            NetDownLoad_btShowPath = (Byte)((CnfgClnt.GetCnfgItem("NetDownload\\ShowNDAFilePath", ref HaveErr).GetValue() == "0") ? 0 : 1);
            // Numeric settings go through ToValueNum and are then cast to Int32.
            NetDownLoad_nSaveDaysNDA = (Int32)CnfgClnt.GetCnfgItem("NetDownload\\NDASaveDays", ref HaveErr).ToValueNum();
            NetDownLoad_strDirNDAExport = CnfgClnt.GetCnfgItem("NetDownload\\NDAExportDirPath", ref HaveErr).GetValue();

            Barcode_nRowHeight = (Int32)CnfgClnt.GetCnfgItem("Barcode\\RowHeight", ref HaveErr).ToValueNum();
            Barcode_nSize = (Int32)CnfgClnt.GetCnfgItem("Barcode\\BarcodeSize", ref HaveErr).ToValueNum();
            // The list of extra barcode strings comes from a multi-select value, the same way as
            // the step types.
            Barcode_vcSymbol = CnfgClnt.GetCnfgItem("Barcode\\Symbol", ref HaveErr).ToSelMult();
            // Only "0" gives show type 0; any other value gives 1.
            Barcode_btShowType = (Byte)((CnfgClnt.GetCnfgItem("Barcode\\ShowType", ref HaveErr).GetValue() == "0") ? 0 : 1);

            // Report path, name and format are kept as raw strings, with no parsing or checks.
            Cali_strDirReport = CnfgClnt.GetCnfgItem("Cali\\FilePath", ref HaveErr).GetValue();
            Cali_strDefaultReportName = CnfgClnt.GetCnfgItem("Cali\\DefaultReportName", ref HaveErr).GetValue();
            Cali_strFormatReport = CnfgClnt.GetCnfgItem("Cali\\FileFormat", ref HaveErr).GetValue();
            // The upper and lower percentages are read independently; nothing here checks that the
            // maximum is at least the minimum.
            Cali_nMaxPercentPoint = (Int32)CnfgClnt.GetCnfgItem("Cali\\CaliPointPercentageMax", ref HaveErr).ToValueNum();
            Cali_nMinPercentPoint = (Int32)CnfgClnt.GetCnfgItem("Cali\\CaliPointPercentageMin", ref HaveErr).ToValueNum();

            Cali_strPathPDFLTopLogo = CnfgClnt.GetCnfgItem("Cali\\PDFLeftTopLogoPath", ref HaveErr).GetValue();
            Cali_strPathPDFRBottomLogo = CnfgClnt.GetCnfgItem("Cali\\PDFRightBottomLogoPath", ref HaveErr).GetValue();
            Cali_strPDFRTop = CnfgClnt.GetCnfgItem("Cali\\CaliPDFRightTopString", ref HaveErr).GetValue();
            Cali_strCheckPDFRTop = CnfgClnt.GetCnfgItem("Cali\\CheckPDFRightTopString", ref HaveErr).GetValue();
            Cali_strPDFLBottom = CnfgClnt.GetCnfgItem("Cali\\PDFLeftBottomString", ref HaveErr).GetValue();
            Cali_strPDFRBottom = CnfgClnt.GetCnfgItem("Cali\\PDFRightBottomString", ref HaveErr).GetValue();
            Cali_nSaveDaysReport = (Int32)CnfgClnt.GetCnfgItem("Cali\\ReportSaveDays", ref HaveErr).ToValueNum();
            Cali_strFileNameSuffixReport = CnfgClnt.GetCnfgItem("Cali\\FilenameSuffix", ref HaveErr).GetValue();

            // The cached calibration time comes from the "ClntBuffer" section, not the "Cali"
            // section.
            Cali_strCurrTime = CnfgClnt.GetCnfgItem("ClntBuffer\\CurrCaliDate", ref HaveErr).GetValue();

            Cali_strMeterCerNum = CnfgClnt.GetCnfgItem("Cali\\MeterCerNum", ref HaveErr).GetValue();
            Cali_strShuntCerNum = CnfgClnt.GetCnfgItem("Cali\\ShuntCerNum", ref HaveErr).GetValue();
            // Ambient temperature and humidity are numeric values cast to Single.
            Cali_fEnvirTemp = (Single)CnfgClnt.GetCnfgItem("Cali\\EnvirTemp", ref HaveErr).ToValueNum();
            Cali_fEnvirHumid = (Single)CnfgClnt.GetCnfgItem("Cali\\EnvirHumid", ref HaveErr).ToValueNum();
            // The calibration debug flag uses the opposite rule: only "1" enables it, so a missing
            // or empty value leaves it off.
            Cali_btDebug = (Byte)((CnfgClnt.GetCnfgItem("Cali\\IsDebug", ref HaveErr).GetValue() == "1") ? 1 : 0);

            // Log flags use the "only '1' means on" rule, so a missing or empty value leaves each
            // one off.
            Log_btWriteRT = (Byte)((CnfgClnt.GetCnfgItem("LogFile\\WriteRT", ref HaveErr).GetValue() == "1") ? 1 : 0);
            Log_btWriteDF = (Byte)((CnfgClnt.GetCnfgItem("LogFile\\WriteDF", ref HaveErr).GetValue() == "1") ? 1 : 0);
            Log_btWriteTrace = (Byte)((CnfgClnt.GetCnfgItem("LogFile\\WriteTrace", ref HaveErr).GetValue() == "1") ? 1 : 0);
            Log_btWriteHit = (Byte)((CnfgClnt.GetCnfgItem("LogFile\\WriteHit", ref HaveErr).GetValue() == "1") ? 1 : 0);
            // The alarm flag is read from the "WriteWarn" key.
            Log_btWriteAlarm = (Byte)((CnfgClnt.GetCnfgItem("LogFile\\WriteWarn", ref HaveErr).GetValue() == "1") ? 1 : 0);
            Log_btWriteError = (Byte)((CnfgClnt.GetCnfgItem("LogFile\\WriteError", ref HaveErr).GetValue() == "1") ? 1 : 0);
            Log_btWriteSeriError = (Byte)((CnfgClnt.GetCnfgItem("LogFile\\WriteSeriError", ref HaveErr).GetValue() == "1") ? 1 : 0);
            // Reload interval for the log configuration, taken as a number.
            Log_nTimeLoadCnfg = (Int32)CnfgClnt.GetCnfgItem("LogFile\\Time", ref HaveErr).ToValueNum();

            // The meter IP is read from the "ClntBuffer" section.
            Buffer_strInsertMeterIP = CnfgClnt.GetCnfgItem("ClntBuffer\\InsertMeterIP", ref HaveErr).GetValue();

            // BIS settings come from their own configuration source in cnfgMng.
            CnfgS CnfgBIS = cnfgMng.m_CnfgBIS;
            // BIS access is on only when "BIS\\HasBIS" is exactly "1".
            BIS_btHasBIS = (Byte)((CnfgBIS.GetCnfgItem("BIS\\HasBIS", ref HaveErr).GetValue() == "1") ? 1 : 0);
            BIS_strBISIP = CnfgBIS.GetCnfgItem("BIS\\IP", ref HaveErr).GetValue();

            //CnfgBTSSrc
            CnfgS CnfgSrvc = cnfgMng.m_CnfgBTSSrvc;

            // Service flags below also use the "only '1' means on" rule.
            Srvc_btIsDebug = (Byte)((CnfgSrvc.GetCnfgItem("Srvc\\IsDebug", ref HaveErr).GetValue() == "1") ? 1 : 0);
            SrvcLog_btWriteRT = (Byte)((CnfgSrvc.GetCnfgItem("SrvcLogFile\\WriteRT", ref HaveErr).GetValue() == "1") ? 1 : 0);
            SrvcLog_btWriteDF = (Byte)((CnfgSrvc.GetCnfgItem("SrvcLogFile\\WriteDF", ref HaveErr).GetValue() == "1") ? 1 : 0);
            SrvcLog_btWriteTrace = (Byte)((CnfgSrvc.GetCnfgItem("SrvcLogFile\\WriteTrace", ref HaveErr).GetValue() == "1") ? 1 : 0);
            SrvcLog_btWriteHit = (Byte)((CnfgSrvc.GetCnfgItem("SrvcLogFile\\WriteHit", ref HaveErr).GetValue() == "1") ? 1 : 0);
            // As on the client side, the service alarm flag reads the "WriteWarn" key.
            SrvcLog_btWriteAlarm = (Byte)((CnfgSrvc.GetCnfgItem("SrvcLogFile\\WriteWarn", ref HaveErr).GetValue() == "1") ? 1 : 0);
            SrvcLog_btWriteError = (Byte)((CnfgSrvc.GetCnfgItem("SrvcLogFile\\WriteError", ref HaveErr).GetValue() == "1") ? 1 : 0);
            SrvcLog_btWriteSeriError = (Byte)((CnfgSrvc.GetCnfgItem("SrvcLogFile\\WriteSeriError", ref HaveErr).GetValue() == "1") ? 1 : 0);
            SrvcLog_nTimeLoadCnfg = (Int32)CnfgSrvc.GetCnfgItem("SrvcLogFile\\Time", ref HaveErr).ToValueNum();

            // Calibration timing, current and voltage presets are read as numbers and cast to
            // Int32, with no range checks.
            SrvcCali_nMaxReSampleCount = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\MaxReSampleCount", ref HaveErr).ToValueNum();
            SrvcCali_nSmallCurrChlCVCurrValue = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\SmallCurrChlCVCurrValue", ref HaveErr).ToValueNum();
            SrvcCali_nLargeCurrChlCVBaseCurrValue = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\LargeCurrChlCVBaseCurrValue", ref HaveErr).ToValueNum();
            SrvcCali_nLargeCurrChlCCVoltValue = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\LargeCurrChlCCVoltValue", ref HaveErr).ToValueNum();
            SrvcCali_nSmallCurrChlWaitMilliSecond = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\SmallCurrChlWaitMilliSecond", ref HaveErr).ToValueNum();
            SrvcCali_nCVMoreWaitMilliSecond = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\CVMoreWaitMilliSecond", ref HaveErr).ToValueNum();
            SrvcCali_nLargeCurrChlWaitMilliSecond = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\LargeCurrChlWaitMilliSecond", ref HaveErr).ToValueNum();
            SrvcCali_nChlChgDChgStartDelay = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\ChlChgDChgStartDelay", ref HaveErr).ToValueNum();
            SrvcCali_nAuxChlWaitMilliSecond = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\AuxChlWaitMilliSecond", ref HaveErr).ToValueNum();
            // This setting and the two switches below are stored as 0 or 1 by comparing against
            // "1", not parsed with ToValueNum.
            SrvcCali_nSampleDataStrictCheck = (CnfgSrvc.GetCnfgItem("SrvcCali\\SampleDataStrictCheck", ref HaveErr).GetValue() == "1") ? 1 : 0;
            SrvcCali_nSampleWhileWait = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\SampleWhileWait", ref HaveErr).ToValueNum();
            SrvcCali_nDebug = (CnfgSrvc.GetCnfgItem("SrvcCali\\Debug", ref HaveErr).GetValue() == "1") ? 1 : 0;
            SrvcCali_nFailSampleAndContinue = (CnfgSrvc.GetCnfgItem("SrvcCali\\FailSampleAndContinue", ref HaveErr).GetValue() == "1") ? 1 : 0;
            SrvcCali_nMiddReConnect = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\MiddReConnect", ref HaveErr).ToValueNum();
            SrvcCali_nSampleDiffPercent = (Int32)CnfgSrvc.GetCnfgItem("SrvcCali\\SampleDiffPercent", ref HaveErr).ToValueNum();

            // Network limits and the buffer count are numeric service settings cast to Int32.
            SrvcNetwork_nMaxTCPCnnctCount = (Int32)CnfgSrvc.GetCnfgItem("SrvcNetwork\\MaxTCPCnnctCount", ref HaveErr).ToValueNum();
            SrvcNetwork_nWorkThreadCount = (Int32)CnfgSrvc.GetCnfgItem("SrvcNetwork\\WorkThreadCount", ref HaveErr).ToValueNum();
            SrvcNetwork_nBufCount = (Int32)CnfgSrvc.GetCnfgItem("SrvcNetwork\\BufCount", ref HaveErr).ToValueNum();
            // Database buffer time, in seconds, read from the service configuration.
            SrvcDB_nBufFileSeconds = (Int32)CnfgSrvc.GetCnfgItem("SrvcDB\\BufFileSeconds", ref HaveErr).ToValueNum();
        }

        private void DumpCnfg(ref CCnfgMng cnfgMng)
        {
        }
        /// <summary>
        /// 判断某功能是否开启
        /// </summary>
        public Boolean IsEnableStepType(EnumStepType eStepType)
        {
            // Tests the same bit that LoadCnfg sets for this step type: type 3 uses mask 1<<2 =
            // 0x4, which gives true only if "BuildTest\\StepType" listed it at the last load.
            return (BuildTest_dwProModeFlage & (UInt32)1 << (Byte)eStepType - 1) != 0;
        }
        /// <summary>
        /// 0:中文, 1:英文
        /// </summary>
        public UInt32 GetLang()
        {
            // Returns the value cached by the last LoadCnfg, or 0 if it has not run yet.
            return m_dwLangue;
        }
    }
}
