/*
 * Runs the main form of the step-file editor and sets up everything the hosted step-style control
 * needs. On Load it reads command-line arguments and the ini configuration, then builds the shared
 * variable table in m_AddConstomVarS in a fixed order: system variables, auxiliary channel
 * variables, CycNo, CapStep, then the default float/int variables. It then creates
 * ucDefaultStepStyleWindow and opens the window-message link to a host client. Incoming commands
 * from that host are handled in WndProc. The Settings save methods write changes back to
 * m_initConf and reload the language pack. The Open, Save and Start buttons check mode, permission
 * and parameters before passing the work to dftStyleWindow, which is valid only after Load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;
using System.Linq;

namespace PridaLix
{
    public partial class mainWindow : Form
    {
        /// <summary>
        /// Win32 imports used to talk to other windows; being static externs, they can be called
        /// without a form instance.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetScrollPos")]
        public static extern int GetScrollPos(IntPtr hwnd, int nBar);
        //GetScrollPos的nBar
        public const int SB_HORZ = 0;
        public const int SB_VERT = 1;

        [DllImport("user32.dll", EntryPoint = "SetCursorPos")]
        public static extern bool SetCursorPos(int X, int Y);

        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos(ref Point lpPoint);

        /// <summary>
        /// RegisterWindowMessage returns the same message number for the same string in every
        /// process of the session. That is how this editor and the host window agree on message ids
        /// without a shared constant.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern uint RegisterWindowMessage(string lpProcName);
        [DllImport("User32.dll")]
        public extern static IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// PostMessage only queues the message and returns at once; the receiver handles it later
        /// on its own thread.
        /// </summary>
        [DllImport("User32.dll")]
        public extern static int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// SendMessage blocks until the target window procedure has handled the message, so
        /// anything sent this way is processed before the next line runs.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// Opens an existing named file mapping created by another process; it returns IntPtr.Zero
        /// when no mapping of that name exists.
        /// </summary>
        [DllImport("Kernel32.dll")]//OpenFileMapping         
        public static extern IntPtr OpenFileMapping(uint dwDesiredAccess, int bInheritHandle, string lpName);
        [DllImport("Kernel32.dll")]
        public static extern int CloseHandle(IntPtr hObject);

        //小于2G的文件映射
        [Flags]
        public enum FileMapAccess : uint
        {
            FileMapCopy = 0x0001,
            FileMapWrite = 0x0002,
            FileMapRead = 0x0004,
            FileMapAllAccess = 0x001f,
            fileMapExecute = 0x0020,
        }
        /// <summary>
        /// SetLastError is true, so after a zero return Marshal.GetLastWin32Error gives the reason
        /// for the failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, FileMapAccess dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

        /// <summary>
        /// Field initializers run during construction, before Load, so both ids are known before
        /// any message can arrive. WndProc compares m.Msg against them; the values fall in the
        /// registered-message range and fit in an int for the casts below.
        /// </summary>
        public UInt32 WM_COMMUNICATION = RegisterWindowMessage("Communication");
        /// <summary>
        /// Second message family, used only for the permission exchange: GetBTSCWnd sends on it and
        /// WndProc receives msgBTSC_SendPopedom on it.
        /// </summary>
        public UInt32 WM_BTSCBTCMT = RegisterWindowMessage("BTSBulidCmt");

        /// <summary>
        /// Codes posted to the host on WM_COMMUNICATION when the steps are handed over: the
        /// request for the launch mode (start for modes 1, 4, 5 and 6, jump for mode 2, channel
        /// info for mode 3, the codes the host answers with Msg_TCP_ReStart, ReJump and ReChlInfo),
        /// then SET_LPARM, after which the editor exits.
        /// </summary>
        public class ComWParam
        {
            public readonly int SET_WPARAM = (int)EnumMsgType.msgStart;
            public readonly int JUMPTO_WPARAM = (int)EnumMsgType.msgJump;
            public readonly int SET_AND_STARTWORK = (int)EnumMsgType.msgChlInfo;
        }
        public class ComLParam
        {
            public readonly int SET_LPARM = (int)EnumMsgType.msgexit;
        }
        public ComWParam COM_WPARAM = new ComWParam();
        public ComLParam COM_LPARAM = new ComLParam();

        /// <summary>
        /// This form's own handle, found by window title in Load and passed as lParam so the host
        /// can reply. It stays IntPtr.Zero if the lookup fails, and InitBTSCCommunication then
        /// reports an error.
        /// </summary>
        private IntPtr mainHandle = IntPtr.Zero;
        
        /// BT 给出的主窗口的HANDLE
        public IntPtr m_StartHwnd = new IntPtr(1);
        /// <summary>
        /// Filled from command-line position 4 when eleven or more arguments are given; it stays
        /// empty otherwise.
        /// </summary>
        public string m_mapName = "";   //BT 创建的文件共享的名字
        /// <summary>
        /// Starts as standalone editing. buildTestInit may overwrite it from argument 6 or from the
        /// six-argument launch, and WndProc switches it to eShowMode_Client on Msg_WinConnect.
        /// </summary>
        public EnumShowMode m_eShowMode = EnumShowMode.eShowMode_BuildTest;
        /// <summary>
        /// Loaded in buildTestInit. The Settings save methods below change its fields and call its
        /// Save* methods to write them back.
        /// </summary>
        public nbtInitConf m_initConf = new nbtInitConf();   //配置文件

        //获取全局可用名字ID起始数
        public uint m_dwGlbalIDNoMem;
        //全局ID
        public uint m_dwGlbalID;
        /// <summary>
        /// Variable-id bookkeeping. Of these, Load sets only the global-id start values;
        /// SetInterMediateVarID advances a counter passed in by reference.
        /// </summary>
        public uint m_dwSpecialID;
        public uint m_dwCustomValueID;          //自定义变量ID
        public uint m_dwCustomVarInitID;        //自定义变量的初始化的FLAG
        public uint m_dwCustomVarInitEndID;     //自定义变量的初始化的FLAG
        public uint m_dwDBCVarCntID;            //自定义DBC变量个数
        public uint m_dwCustomVarCntID;         //自定义变量个数
        public uint m_dwInterMediateVarCntID;   //自定义中间变量个数
        public uint m_dwRunStackCntID;          //自定义运行栈变量个数
        public uint m_dwDBCVarBeginID;          //DBC变量开始ID
        public uint m_dwCustomVarBeginID;       //用户变量开始ID
        public uint m_dwInterMediateVarBeginID; //中间变量开始ID
        public uint m_dwRunStackBeginID;        //运行栈开始ID
        public uint m_dwClearBeginID;           //需要清变量开始位置
        public uint m_dwClearEndID = 0;         //需要清变量结束位置
        /// <summary>
        /// Set only by a launch with exactly one argument, the path of a file opened from the file
        /// manager.
        /// </summary>
        public string strClickedFile = "";      //double click the file manager opened file
        /// <summary>
        /// Copied field by field from the ini values in buildTestInit, and replaced again when the
        /// Settings save methods run.
        /// </summary>
        public ChlParamUnitVal m_ParamUnit = new ChlParamUnitVal(0);

        /// <summary>
        /// These three names are set only by the six-entry command line in buildTestInit.
        /// </summary>
        private string m_strStepName;
        private string m_strDeviceName;
        private string m_strBTS7Mode;

        //启动参数
        public int m_mode;       //启动模式
        public int m_type;       //启动模式
        /// <summary>
        /// Language passed by the host on argument 10. It is used only when the form is not running
        /// standalone.
        /// </summary>
        private multLangMng.EnumLangType m_eLang;
        private multLangMng.EnumLangType m_eLangPro;
        /// <summary>
        /// Set only when the ini device type is 128 or 129; any other type leaves the default
        /// value.
        /// </summary>
        public eMIDDLETYPE m_nDevType;      //设备型号
        /// <summary>
        /// Filled from lParam of Msg_ResetStepCurr. ResetStepStart passes it to SetNewStartID to
        /// work out where to continue.
        /// </summary>
        public int m_nResetStepCurrID;   //手动重启时当前的id
        /// <summary>
        /// Read from argument 14. The value 7 changes the title suffix and stops Msg_WinConnect
        /// from switching to client mode.
        /// </summary>
        public int m_nServerType;   //设备型号
        /// <summary>
        /// Derived from m_mode by resetMode. It decides the Start button text, whether Settings is
        /// shown, and whether Start runs the step-parameter check.
        /// </summary>
        public bool m_bReadOnly;
        /// <summary>
        /// Cleared at the end of Load and set in ResetStepStart.
        /// </summary>
        public bool m_bCurrTips;    //接触上位机提醒
        //电池控制柜相关
        public bool m_bThreadFlag;
        /// <summary>
        /// Set in buildTestInit when the single command-line file ends in .njob or .dbc, with the
        /// extension compared in lower case.
        /// </summary>
        public bool bClickFileOpen = false;  //判断是否是双击文件打开
        /// <summary>
        /// Taken from the ini only when its value is non-zero, and updated by the Settings save
        /// methods.
        /// </summary>
        public float fChlRangeMaxVolt;      //通道的电压范围
        public float fChlRangeMaxCurr;      //通道的电流范围
        /// <summary>
        /// Read from the ini style field in buildTestInit and written back by SaveMainStyleCfg in
        /// btnSettings_Save.
        /// </summary>
        public byte m_btStepStyle;      //2023 style

        //启动参数需要向下面的控件传
        public uint m_dwPrtParamState = 0x1d;   //设置保护约束状态 0x19等等7或6或5或者4或者3
        //变量相关
        public CertainAssistData m_CertainAssist = new CertainAssistData();     //已经显示的确定系统变量个数
        /// <summary>
        /// Chosen from the device type: 129 gives 1, 128 gives 2, and any other type keeps 0. Both
        /// the startup code and the two Settings save methods apply this mapping.
        /// </summary>
        public byte m_btVarDBCMode = 0;               //变量配置所选类型，0普通模式，1BTS8，2BTS7
        public DBCFilePros m_StDBCPros = new DBCFilePros();  //DBC通讯协议
        public TagBusType m_btDBCTransMode;   //DBC变量传输模式

        /// <summary>
        /// Containers kept on the form so the hosted step window and its dialogs share one copy of
        /// each table.
        /// </summary>
        public MsgSubPackTS m_BusSubPackTS = new MsgSubPackTS();    //结构体 循环体MsgSubPackT分割成MsgSubPackTS的小结构体
        public MsgSubPackTAddS m_MsgSubPackTAddS = new MsgSubPackTAddS();       //二级分包结构体
        //NG以及设置SMB变量表
        public NGParameterStS m_NGParameters = new NGParameterStS();        //NG跳转内部参数结构体
        public SetSMBStS m_SetSMBsts = new SetSMBStS();                     //设置SMB值结构体
        public ConstomVarS m_AddConstomVarS = new ConstomVarS();            //自定义变量 
        //指针变量表
        public PtrVarS m_PtrVarS = new PtrVarS();
        //定义表
        public DConstVarS m_DConstVarS = new DConstVarS();                //双精度变量表
        public FConstVarS m_FConstVarS = new FConstVarS();                //单精度变量表
        public U32ConstVarS m_U32ConstVarS = new U32ConstVarS();          //32位无符号整型变量表
        public IntConstVarS m_IntConstVarS = new IntConstVarS();          //32位符号整型变量表
        public U64ConstVarS m_U64ConstVarS = new U64ConstVarS();          //64位变量表
        public U32U32ConstVarS m_U32U32ConstVarS = new U32U32ConstVarS(); //64位变量表
        /// <summary>
        /// List of system variables kept for mirrored data transfer; the code shown here does not
        /// fill it.
        /// </summary>
        public List<SysVar> m_vcSysVar = new List<SysVar>();              //镜像数据通讯系统变量
        /// <summary>
        /// Cleared at the start of Load so nothing from an earlier task remains in the
        /// print-parameter list.
        /// </summary>
        public List<ParamName> m_vcParamNameS = new List<ParamName>();    //打印自定义参数选框中变量的ID和Name的列表

        /// <summary>
        /// SetInterMediateVarID writes m_vcInterMediateVars[0] to [63] by index. The array inside
        /// must therefore already hold at least 64 slots.
        /// </summary>
        public InterMediateVarS m_InterMediateVarS = new InterMediateVarS();    //中间变量列表
        public VirtualDBCSwitchVarS m_vcDBCVirSwitch = new VirtualDBCSwitchVarS();   //传输模式切换量
        /// <summary>
        /// Only builds the controls; all setup that depends on arguments, the ini file or the
        /// window handle waits for Load.
        /// </summary>
        public mainWindow()
        {
            InitializeComponent();
        }
        private void mainWindow_Load(object sender, EventArgs e)
        {
            // Looks up this window by its designer title. This must run before mainWindowCtrlsInit
            // renames the form, or the title would no longer match.
            mainHandle = FindWindow(null, "BuildTestTool"); //get the main handle

            // Must come before mainWindowCtrlsInit. It sets m_mode, m_nServerType and m_bReadOnly
            // (via resetMode), and the title and buttons are built from those.
            buildTestInit();

            mainWindowCtrlsInit();

            // Stores each button's distance from the form's right edge. Example: with Width 1850
            // and btnOpenStepFile.Left 666, X becomes 1184. The moving methods later subtract this
            // from the current width to keep the same gap.
            formMainSize = this.Size;
            btnOpenPoint.X = this.Width - btnOpenStepFile.Left;
            btnOpenPoint.Y = btnOpenStepFile.Location.Y;

            btnSetPoint.X = this.Width - btnSettings.Left;
            btnSetPoint.Y = btnSettings.Location.Y;

            btnStartPoint.X = this.Width - btnStartWork.Left;
            btnStartPoint.Y = btnStartWork.Location.Y;

            btnSavePoint.X = this.Width - btnSaveFile.Left;
            btnSavePoint.Y = btnSaveFile.Location.Y;

            // Both lists are emptied before the variable table is built, so a reload does not add
            // duplicates to them.
            m_vcParamNameS.Clear();            
            //清空其他任务的残留数据，包括，SetParam，PtrVar，自定义变量中记录的打印参数井，指针偏移值,特征量指定
            m_PtrVarS.m_vcPtrVar.Clear();

            //初始化系统变量（计算工步和打印参数等会使用相关变量）
            this.InitSysCertainVar();
            //初始化辅助变量
            this.CreateAuxChlVar();
            //初始化CycNo和CapStep变量
            this.CreatDefaultCycNo();
            // CycNo and CapStep come after all system and auxiliary entries, followed by the
            // default float1/int1 entries.
            this.CreatDefaultCapStep();
            //初始化默认自定义变量
            this.CreateDefaultAutoParam();

            //初始化可用变量起始位置
            m_dwGlbalIDNoMem = 16384;                           
            //初始化变量起始位置
            m_dwGlbalID = 0;
            //初始化传输方式为无效
            this.m_StDBCPros.m_StDBCPros.m_btTrafMode = TagBusType.eModeInvalid;
            // Both transfer mode and pull resistor start as invalid until a file or dialog sets
            // them.
            this.m_StDBCPros.m_StDBCPros.m_btPullRes = (byte)TagBusResPullType.ePullInvalid;

            // The step-style control receives this form so it can read the shared tables. It
            // replaces anything already in the group box and must exist before
            // InitBTSCCommunication, which may call into it.
            dftStyleWindow = new ucDefaultStepStyleWindow(this);
            this.gpbStepStyle.Controls.Clear();
            this.gpbStepStyle.Controls.Add(dftStyleWindow);
            dftStyleWindow.Show();
            // 当前显示的窗口，BuildTest：0，Clinet_BT9 ：1，caculate :2
            curSubWindowIndex = 0;
         
            
            // Runs last because it can use dftStyleWindow and mainHandle, both of which are ready
            // only at this point.
            InitBTSCCommunication();

            m_bCurrTips = false;
        }
        //开放内部gpbStepStyle的size参数
        public System.Drawing.Size GetGbdSize()
        {
            return this.gpbStepStyle.Size;
        }
        /// <summary>
        /// Lets the child control resize the group box that holds it.
        /// </summary>
        public void SetgpbStepStyleSize(Size wSize)
        {
            this.gpbStepStyle.Size = wSize;
        }

        /// <summary>
        /// 创建辅助的相关变量（电压，温度，要求定义为FLOAT变量以及新的单位类型）
        /// </summary>
        public void CreateAuxChlVar()
        {
            string strSetText = "";
            // The shown-variable count starts from the entries already present, normally the 63
            // added by InitSysCertainVar.
            this.m_CertainAssist.m_nShowCertainVarCount = this.m_AddConstomVarS.m_vcConstomVar.Count;
            int i;
            // Indexes 0 to 255 are the per-channel voltage entries; 256 and 257 are two extra
            // entries with their own ids.
            for (i = 0; i < 258; i++)
            {
                ConstomVar pVar = new ConstomVar();

                pVar.m_btVarSrc = EnumConstomType.eConstomType_Certain;
                pVar.m_btValueType = TagValueType.eValue_float;
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_NotSet;
                // The numeric unit and its text must agree, so the text is looked up from the same
                // enum value that is stored.
                pVar.m_dwUnit = 1;
                strSetText = Misc.EnumUnitTypeToUnitStr((EnumUnitType)pVar.m_dwUnit);
                // Unit text is capped at 8 characters, and the same cap is applied wherever a unit
                // is set. Example: a 10-character unit string keeps only its first 8 characters.
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, (int)8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();

                if (i < 256)
                {
                    // Ids step by 3 from a fixed base: i=0 gives 0x1700048, i=1 gives 0x170004B,
                    // and i=255 gives 0x1700048 + 765 = 0x1700345. The temperature block below
                    // uses the same base plus 1, so the two blocks never collide.
                    pVar.m_dwVarID = (uint)(0x1700048 + i * 3);
                    // For per-channel entries the comment is the same text as the name; only the
                    // two extra entries take a separate comment from CertainVarCommentToEStr.
                    pVar.m_vcchName = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                    pVar.m_vcchComment = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                    pVar.m_vcchNameCN = Misc.AuxVarNameToStrCN(pVar.m_dwVarID).ToArray();
                }
                else if (i == 256)
                {
                    pVar.m_dwVarID = (uint)TagID_Certain.eID_Certain_fBMSCellVoltMax;
                    pVar.m_vcchName = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                    pVar.m_vcchComment = Misc.CertainVarCommentToEStr((TagID_Certain)pVar.m_dwVarID).ToArray();
                    pVar.m_vcchNameCN = Misc.AuxVarNameToStrCN(pVar.m_dwVarID).ToArray();
                }
                else if (i == 257)
                {
                    pVar.m_dwVarID = (uint)TagID_Certain.eID_Certain_fBMSCellVoltMin;
                    pVar.m_vcchName = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                    pVar.m_vcchComment = Misc.CertainVarCommentToEStr((TagID_Certain)pVar.m_dwVarID).ToArray();
                    pVar.m_vcchNameCN = Misc.AuxVarNameToStrCN(pVar.m_dwVarID).ToArray();
                }
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
            // Only three is added to the shown count for this block of 258 entries. The full
            // length is recorded separately in m_nCertainVarCount at the end.
            this.m_CertainAssist.m_nShowCertainVarCount++;
            this.m_CertainAssist.m_nShowCertainVarCount += 2;
            // Two u32 entries with unit 255, using the two fixed ids named in the branches below.
            for (i = 0; i < 2; i++)
            {
                ConstomVar pVar = new ConstomVar();

                pVar.m_btVarSrc = EnumConstomType.eConstomType_Certain;
                pVar.m_btValueType = TagValueType.eValue_u32;
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_NotSet;
                pVar.m_dwUnit = 255;
                strSetText = Misc.EnumUnitTypeToUnitStr((EnumUnitType)pVar.m_dwUnit);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, (int)8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();
                if (i == 0)
                {
                    pVar.m_dwVarID = (uint)TagID_Certain.eID_Certain_nIdleLocChl;
                }
                else
                {
                    pVar.m_dwVarID = (uint)TagID_Certain.eID_Certain_nIdleManualResumeEn;
                }
                pVar.m_vcchComment = Misc.CertainVarCommentToEStr((TagID_Certain)pVar.m_dwVarID).ToArray();
                pVar.m_vcchName = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                pVar.m_vcchNameCN = Misc.AuxVarNameToStrCN(pVar.m_dwVarID).ToArray();
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
            this.m_CertainAssist.m_nShowCertainVarCount += 2;
            //temperature
            for (i = 0; i < 258; i++)
            {
                ConstomVar pVar = new ConstomVar();

                pVar.m_btVarSrc = EnumConstomType.eConstomType_Certain;
                pVar.m_btValueType = TagValueType.eValue_float;
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_NotSet;
                // The stored unit is 4, but the text comes straight from eUnit_Tempture rather
                // than from this number. Keep the two in step when changing either.
                pVar.m_dwUnit = 4;
                strSetText = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, (int)8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();

                if (i < 256)
                {
                    // Example: i=0 gives 0x1700049 and i=255 gives 0x1700346, each one above the
                    // matching voltage id.
                    pVar.m_dwVarID = (uint)(0x1700049 + i * 3);
                    pVar.m_vcchName = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                    pVar.m_vcchComment = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                    pVar.m_vcchNameCN = Misc.AuxVarNameToStrCN(pVar.m_dwVarID).ToArray();
                }
                else if (i == 256)
                {
                    // The two extra temperature ids are written as literals and cast to
                    // TagID_Certain only to look up their comment.
                    pVar.m_dwVarID = 0x170034D;
                    pVar.m_vcchName = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                    pVar.m_vcchComment = Misc.CertainVarCommentToEStr((TagID_Certain)pVar.m_dwVarID).ToArray();
                    pVar.m_vcchNameCN = Misc.AuxVarNameToStrCN(pVar.m_dwVarID).ToArray();
                }
                else if (i == 257)
                {
                    pVar.m_dwVarID = 0x170034E;
                    pVar.m_vcchName = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                    pVar.m_vcchComment = Misc.CertainVarCommentToEStr((TagID_Certain)pVar.m_dwVarID).ToArray();
                    pVar.m_vcchNameCN = Misc.AuxVarNameToStrCN(pVar.m_dwVarID).ToArray();
                }
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
            this.m_CertainAssist.m_nShowCertainVarCount++;
            this.m_CertainAssist.m_nShowCertainVarCount += 2;
            for (i = 0; i < 2; i++)
            {
                ConstomVar pVar = new ConstomVar();

                pVar.m_btVarSrc = EnumConstomType.eConstomType_Certain;
                pVar.m_btValueType = TagValueType.eValue_u32;
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_NotSet;
                pVar.m_dwUnit = 255;
                strSetText = Misc.EnumUnitTypeToUnitStr((EnumUnitType)pVar.m_dwUnit);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, (int)8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();
                if (i == 0)
                {
                    // The ids of this second u32 pair are also literals; their names and comments
                    // come from the same lookups as the enum-based entries.
                    pVar.m_dwVarID = 0x1400349;
                }
                else
                {
                    pVar.m_dwVarID = 0x140034A;
                }
                pVar.m_vcchComment = Misc.CertainVarCommentToEStr((TagID_Certain)pVar.m_dwVarID).ToArray();
                pVar.m_vcchName = Misc.AuxVarNameToStr(pVar.m_dwVarID).ToArray();
                pVar.m_vcchNameCN = Misc.AuxVarNameToStrCN(pVar.m_dwVarID).ToArray();
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
            this.m_CertainAssist.m_nShowCertainVarCount += 2;
            //最后部分变量需要特判单位
            List<TagID_Certain> vcCertSpecialShowNeedUnit = new List<TagID_Certain>();
            vcCertSpecialShowNeedUnit.Add(TagID_Certain.eID_Certain_fASoc);
            vcCertSpecialShowNeedUnit.Add(TagID_Certain.eID_Certain_fRSoc);
            vcCertSpecialShowNeedUnit.Add(TagID_Certain.eID_Certain_fARate);
            vcCertSpecialShowNeedUnit.Add(TagID_Certain.eID_Certain_fRRate);
            vcCertSpecialShowNeedUnit.Add(TagID_Certain.eID_Certain_fFading);

            for (i = 0; i < vcCertSpecialShowNeedUnit.Count; i++)
            {
                ConstomVar pVar = new ConstomVar();
                EnumUnitType enumUnit = Misc.CertainVarGetUnit(vcCertSpecialShowNeedUnit[i]);
                pVar.m_dwUnit = (uint)enumUnit;
                strSetText = Misc.EnumUnitTypeToUnitStr(enumUnit);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, (int)8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();
                pVar.m_vcchName = Misc.CertainVarNameToEStr(vcCertSpecialShowNeedUnit[i]).ToArray();
                pVar.m_vcchComment = Misc.CertainVarCommentToEStr(vcCertSpecialShowNeedUnit[i]).ToArray();
                pVar.m_vcchNameCN = Misc.CertainVarNameToCNStr(vcCertSpecialShowNeedUnit[i]).ToArray();
                pVar.m_btVarSrc = EnumConstomType.eConstomType_Certain;
                pVar.m_dwVarID = (uint)vcCertSpecialShowNeedUnit[i];
                pVar.m_btValueType = Misc.CertainVarGetValueType(vcCertSpecialShowNeedUnit[i]);
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_NotSet;
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
            this.m_CertainAssist.m_nShowCertainVarCount += vcCertSpecialShowNeedUnit.Count;

            // The two timers get unit None. They are appended but not added to
            // m_nShowCertainVarCount.
            List<TagID_Certain> vcCertSpecialShowHhmmss = new List<TagID_Certain>();
            vcCertSpecialShowHhmmss.Clear();
            vcCertSpecialShowHhmmss.Add(TagID_Certain.eID_Certain_fRunTimer);
            vcCertSpecialShowHhmmss.Add(TagID_Certain.eID_Certain_fFlowTimer);
            for (i = 0; i < vcCertSpecialShowHhmmss.Count; i++)
            {
                ConstomVar pVar = new ConstomVar();
                EnumUnitType enumUnit = EnumUnitType.eUnit_None;    //单位变成NONE
                pVar.m_dwUnit = (uint)enumUnit;
                strSetText = Misc.EnumUnitTypeToUnitStr(enumUnit);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, (int)8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();
                pVar.m_vcchName = Misc.CertainVarNameToEStr(vcCertSpecialShowHhmmss[i]).ToArray();
                pVar.m_vcchComment = Misc.CertainVarCommentToEStr(vcCertSpecialShowHhmmss[i]).ToArray();
                pVar.m_vcchNameCN = Misc.CertainVarNameToCNStr(vcCertSpecialShowHhmmss[i]).ToArray();
                pVar.m_btVarSrc = EnumConstomType.eConstomType_Certain;
                pVar.m_dwVarID = (uint)vcCertSpecialShowHhmmss[i];
                pVar.m_btValueType = Misc.CertainVarGetValueType(vcCertSpecialShowHhmmss[i]);
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_NotSet;
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
            // The chamber entries use the lookups for both unit and value type, as the existing
            // comments note.
            List<TagID_Certain> vcCertSpecialDefault = new List<TagID_Certain>();
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_nPauseWait);            //变量默认单位0的变量
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_nChamberCtrlParaEn);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberCtrlTemperatureCtrl);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberCtrlTemperatureUpper);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberCtrlTemperatureLower);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberCtrlHumidityCtrl);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberCtrlHumidityUpper);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberCtrlHumidityLower);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_nChamberCtrlSettingTime);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_nChamberCtrlWaitTimeOut);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_nChamberSampParaEn);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_nChamberSampSettingTime);   //采样控制
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampTemperature1);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampTemperature2);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampTemperature3);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampTemperature4);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampHumidity1);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampHumidity2);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampReserved1);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampReserved2);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampReserved3);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_fChamberSampReserved4);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_unChamberSampReserved1);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_unChamberSampReserved2);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_unChamberSampReserved3);
            vcCertSpecialDefault.Add(TagID_Certain.eID_Certain_unChamberSampReserved4);
            for (i = 0; i < vcCertSpecialDefault.Count; i++)
            {
                ConstomVar pVar = new ConstomVar();
                EnumUnitType enumUnit = Misc.CertainVarGetUnit(vcCertSpecialDefault[i]);    //ChamberUnit的时候为255
                pVar.m_dwUnit = (uint)enumUnit;
                strSetText = Misc.EnumUnitTypeToUnitStr(enumUnit);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, (int)8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();
                pVar.m_vcchName = Misc.CertainVarNameToEStr(vcCertSpecialDefault[i]).ToArray();
                pVar.m_vcchComment = Misc.CertainVarCommentToEStr(vcCertSpecialDefault[i]).ToArray();
                pVar.m_vcchNameCN = Misc.CertainVarNameToCNStr(vcCertSpecialDefault[i]).ToArray(); 
                pVar.m_btVarSrc = EnumConstomType.eConstomType_Certain;
                pVar.m_dwVarID = (uint)vcCertSpecialDefault[i];
                pVar.m_btValueType = Misc.CertainVarGetValueType(vcCertSpecialDefault[i]);  //ChamberUnit的时候为TagValueType.eValue_float
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_NotSet;
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
            this.m_CertainAssist.m_nShowCertainVarCount += vcCertSpecialDefault.Count;

            // Records the full table length at this point, counting every system and auxiliary
            // entry, visible or not.
            this.m_CertainAssist.m_nCertainVarCount = this.m_AddConstomVarS.m_vcConstomVar.Count;
        }

        /// <summary>
        /// 初始化系统确定变量的ID
        /// </summary>
        public void InitSysCertainVar()
        {
            List<TagID_Certain> vcCertSpecialShowData = new List<TagID_Certain>();
            //int型
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nAlias);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nUnitID);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nChlID);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nType);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nSlaveCnt);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nStepCnt);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nStepID);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nStepType);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nWorkStatus);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nTestID);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nDataSerial);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nProtectCode);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nWarningCode);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nPulseCnt);
            //int型 
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_sBreakPoint);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_sRunTimer);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_sFlowTimer);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_sRtcTimer);
            //float型
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fVoltRange1);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fVoltRange2);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fVoltRange3);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fVoltRange4);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCurrRange1);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCurrRange2);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCurrRange3);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCurrRange4);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCondCurr);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCondVolt);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCondPower);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCondRes);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCondTemp);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCurrent);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fVoltage);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fPower);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fDCIR);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fACIR);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fTemperature);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fVoltTotal);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCapSpec);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCapSpecCC);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCapSpecDC);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCapLastCC);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCapLastDC);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCapacitance);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCapCC);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fCapDC);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fEnergy);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fEnergyCC);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fEnergyDC);
            
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nCycleCnt);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_nCycleGrade);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_anCycleStack);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_anCycleStack2);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_anCycleStack3);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_anCycleStack4);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_asPlatTime);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_asPlatTime2);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_asPlatTime3);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_asPlatTime4);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fPlatCapacity);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fPlatCapacity2);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fPlatCapacity3);
            vcCertSpecialShowData.Add(TagID_Certain.eID_Certain_fPlatCapacity4);
            string strSetText = "";
            // Each entry is built only from the enum value, so adding a variable takes just one
            // more Add line above.
            for (int i = 0; i < vcCertSpecialShowData.Count; i++)
            {
                ConstomVar pVar = new ConstomVar();
                EnumUnitType enumUnit = Misc.CertainVarGetUnit(vcCertSpecialShowData[i]);
                pVar.m_dwUnit = (uint)enumUnit;
                strSetText = Misc.EnumUnitTypeToUnitStr(enumUnit);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, (int)8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();
                pVar.m_vcchName = Misc.CertainVarNameToEStr(vcCertSpecialShowData[i]).ToArray();
                pVar.m_vcchNameCN = Misc.CertainVarNameToCNStr(vcCertSpecialShowData[i]).ToArray();
                pVar.m_vcchComment = Misc.CertainVarCommentToEStr(vcCertSpecialShowData[i]).ToArray();
                pVar.m_btVarSrc = EnumConstomType.eConstomType_Certain;
                pVar.m_dwVarID = (uint)vcCertSpecialShowData[i];
                pVar.m_btValueType = Misc.CertainVarGetValueType(vcCertSpecialShowData[i]);
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_NotSet;
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
        }
        /// <summary>
        /// Appends one function-type entry. It has a fixed name pair and an expression that sets
        /// CapCC to 0 and adds it to Capacitance. It is marked already defined, with id 0 and value
        /// type u8.
        /// </summary>
        public void InitFunctionVar()
        {
            string strSetText = "";
            //人为添加的两个变量FunName和FunCom
            ConstomVar pVar = new ConstomVar();
            pVar.m_dwUnit = (uint)EnumUnitType.eUnit_None;
            strSetText = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
            if (strSetText.Length > 8)
            {
                strSetText = strSetText.Substring(0, 8);
            }
            pVar.m_vcchUnit = strSetText.ToArray();

            pVar.m_vcchName = "FunName".ToArray();    //中间变量名
            pVar.m_vcchComment = "FunComName".ToArray();  //中间变量公式
            strSetText = "CapCC = 0;Capacitance = Capacitance+CapCC;";
            pVar.m_vcchExpStr = strSetText.ToArray();

            pVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerFun;
            pVar.m_dwVarID = 0;
            pVar.m_btValueType = TagValueType.eValue_u8;
            pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
            this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
        }
        /// <summary>
        /// Appends the default user variable CycNo with expression "CycNo+1". Its update time is
        /// Call, so each evaluation raises it by one, unlike the Auto update used by CapStep.
        /// </summary>
        public void CreatDefaultCycNo()
        {
            string strSetText = "";
            //人为添加的CycNo变量
            ConstomVar pVar = new ConstomVar();
            pVar.m_dwUnit = (uint)EnumUnitType.eUnit_None;
            strSetText = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
            if (strSetText.Length > 8)
            {
                strSetText = strSetText.Substring(0, 8);
            }
            pVar.m_vcchUnit = strSetText.ToArray();

            pVar.m_vcchName = "CycNo".ToArray();    //中间变量名
            pVar.m_vcchComment = "CycNo".ToArray();  //中间变量公式
            strSetText = "CycNo+1";
            pVar.m_vcchExpStr = strSetText.ToArray();

            pVar.m_dwVarID = 0;
            pVar.m_btValueType = TagValueType.eValue_u32;
            pVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar;
            pVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Call;
            pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
            this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
        }
        /// <summary>
        /// Appends CapStep, a float in mAh evaluated automatically as Capacitance/3600.0. Example:
        /// a Capacitance of 7200 gives 2.0.
        /// </summary>
        public void CreatDefaultCapStep()
        {
            string strSetText = "";
            //人为添加的CapStep变量
            ConstomVar pVar = new ConstomVar();
            pVar.m_dwUnit = (uint)EnumUnitType.eUnit_Cap_mAh;

            strSetText = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Cap_mAh);

            if (strSetText.Length > 8)
            {
                strSetText = strSetText.Substring(0, 8);
            }
            pVar.m_vcchUnit = strSetText.ToArray();

            pVar.m_vcchName = "CapStep".ToArray();    //中间变量名
            pVar.m_vcchComment = "CapStep".ToArray();  //中间变量公式
            strSetText = "Capacitance/3600.0";
            pVar.m_vcchExpStr = strSetText.ToArray();

            pVar.m_dwVarID = 0;
            pVar.m_btValueType = TagValueType.eValue_float;
            pVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar;
            pVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Auto;
            pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
            this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
        }
        /// <summary>
        /// Each loop runs once and appends "float1" and then "int1". Raising either bound to n
        /// would append float1..floatn or int1..intn. No comment or expression is set on these
        /// entries.
        /// </summary>
        public void CreateDefaultAutoParam()
        {
            string strSetText = "";
            for (int i = 0; i < 1; i++)
            {
                ConstomVar pVar = new ConstomVar();
                pVar.m_dwUnit = (uint)EnumUnitType.eUnit_None;
                strSetText = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, 8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();
                strSetText = "float" + (i + 1).ToString();
                pVar.m_vcchName = strSetText.ToArray();
                pVar.m_dwVarID = 0;
                pVar.m_btValueType = TagValueType.eValue_float;
                pVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar;
                pVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Auto;
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
            for (int i = 0; i < 1; i++)
            {
                ConstomVar pVar = new ConstomVar();
                pVar.m_dwUnit = (uint)EnumUnitType.eUnit_None;
                strSetText = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
                if (strSetText.Length > 8)
                {
                    strSetText = strSetText.Substring(0, 8);
                }
                pVar.m_vcchUnit = strSetText.ToArray();
                strSetText = "int" + (i + 1).ToString();
                pVar.m_vcchName = strSetText.ToArray();
                pVar.m_dwVarID = 0;
                pVar.m_btValueType = TagValueType.eValue_s32;
                pVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar;
                pVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Auto;
                pVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;
                this.m_AddConstomVarS.m_vcConstomVar.Add(pVar);
            }
        }

        /// <summary>
        /// 中间变量ID
        /// </summary>
        /// <param name="dwGlbalIDNoMemIn"></param>
        public void SetInterMediateVarID(ref uint dwGlbalIDNoMemIn)
        {
            List<EnumeInterMediateVarType> vcInterMediateVarTypes = new List<EnumeInterMediateVarType>();
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_00);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_01);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_02);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_03);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_04);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_05);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_06);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_07);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_08);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_09);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_10);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_11);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_12);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_13);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_14);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_15);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_16);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_17);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_18);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_19);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_20);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_21);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_22);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_23);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_24);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_25);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_26);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_27);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_28);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_29);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_30);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_31);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_32);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_33);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_34);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_35);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_36);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_37);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_38);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_39);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_40);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_41);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_42);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_43);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_44);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_45);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_46);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_47);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_48);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_49);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_50);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_51);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_52);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_53);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_54);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_55);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_56);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_57);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_58);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_59);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_60);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_61);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_62);
            vcInterMediateVarTypes.Add(EnumeInterMediateVarType.INTERMEDIATEVAR_TYPE_BASE_63);
            for (int i = 0; i < vcInterMediateVarTypes.Count; i++)
            {
                // Each entry is a float with unit 2 and status 0. Name and comment are the same
                // text taken from the type enum.
                Var var = new Var();
                var.m_dwVarID = 0x5700000 | dwGlbalIDNoMemIn;
                dwGlbalIDNoMemIn++;
                var.m_btVarType = TagValueType.eValue_float;        //全中间变量转float
                var.m_dwUnit = 2;
                var.m_vcchName = Misc.EnumInterMediateVarTypeToEStr(vcInterMediateVarTypes[i]).ToArray();
                var.m_vcchComment = Misc.EnumInterMediateVarTypeToEStr(vcInterMediateVarTypes[i]).ToArray();
                //初始化
                var.m_btStatus = 0;
                m_InterMediateVarS.m_vcInterMediateVars[i] = var;
            }
        }
        /// <summary>
        /// Connects to the host window according to show mode. A missing own handle is only
        /// reported, and the method carries on.
        /// </summary>
        public void InitBTSCCommunication()
        {
            if (IntPtr.Zero == mainHandle)
            {
                MessageBox.Show("FindWindow _BuildTest_ For Communication Error!");
            }
            //连BTSC程序
            if (IntPtr.Zero != m_StartHwnd && EnumShowMode.eShowMode_BuildTest == m_eShowMode)
            {
                // SendMessage blocks until the host has recorded this window's handle from lParam.
                // Only then is the follow-up request posted, so the host always knows where to
                // reply.
                SendMessage(m_StartHwnd, (int)WM_COMMUNICATION, (int)EnumMsgType.Msg_WinConnect, (int)mainHandle);
                PostMessage(m_StartHwnd, (int)WM_COMMUNICATION, (int)EnumMsgType.Msg_TCP_BuildTest, 0);
            }
            //BTS9连BTSDA程序
            else if (IntPtr.Zero != m_StartHwnd && EnumShowMode.eShowMode_BTSDA == m_eShowMode)
            {
                // In the data-analysis mode no message is sent; the step window reads the host's
                // shared memory instead.
                if (0 == curSubWindowIndex && dftStyleWindow != null)
                {
                    dftStyleWindow.getShareMemoryFromDA();
                }
            }
            if (EnumShowMode.eShowMode_BuildTest == m_eShowMode)
            {
                // The permission handshake is started only when running standalone.
                GetBTSCWnd();
            }
        }
        /// <summary>
        /// 最初变量初始化，准备工作
        /// </summary>
        public void InitSysVarID()
        {
            List<EnumConstomFun> vccFun = new List<EnumConstomFun>();
            List<EnumOperatorID> vccSysOP = new List<EnumOperatorID>();
            vccFun.Add(EnumConstomFun.eFun_Max);
            vccFun.Add(EnumConstomFun.eFun_Min);
            vccFun.Add(EnumConstomFun.eFun_Avg);
            vccFun.Add(EnumConstomFun.eFun_Abs);
            vccFun.Add(EnumConstomFun.eFun_Ptr);
            vccFun.Add(EnumConstomFun.eFun_Ceil);
            vccFun.Add(EnumConstomFun.eFun_Cos);
            vccFun.Add(EnumConstomFun.eFun_Cotan);
            vccFun.Add(EnumConstomFun.eFun_Exp);
            vccFun.Add(EnumConstomFun.eFun_Floor);
            vccFun.Add(EnumConstomFun.eFun_Frac);
            vccFun.Add(EnumConstomFun.eFun_Ln);
            vccFun.Add(EnumConstomFun.eFun_Log);
            vccFun.Add(EnumConstomFun.eFun_Notbw);
            vccFun.Add(EnumConstomFun.eFun_Random);
            vccFun.Add(EnumConstomFun.eFun_Rnd);
            vccFun.Add(EnumConstomFun.eFun_Sin);
            vccFun.Add(EnumConstomFun.eFun_Sinh);
            vccFun.Add(EnumConstomFun.eFun_Sqr);
            vccFun.Add(EnumConstomFun.eFun_Sqrt);
            vccFun.Add(EnumConstomFun.eFun_Tan);
            vccFun.Add(EnumConstomFun.eFun_Trunc);
            vccFun.Add(EnumConstomFun.eFun_Andbw);
            vccFun.Add(EnumConstomFun.eFun_Intpow);
            vccFun.Add(EnumConstomFun.eFun_Logn);
            vccFun.Add(EnumConstomFun.eFun_Mod);
            vccFun.Add(EnumConstomFun.eFun_Orbw);
            vccFun.Add(EnumConstomFun.eFun_Pow);

            vccSysOP.Add(EnumOperatorID.eOPID_Add);
            vccSysOP.Add(EnumOperatorID.eOPID_Sub);
            vccSysOP.Add(EnumOperatorID.eOPID_Ride);
            vccSysOP.Add(EnumOperatorID.eOPID_Divi);
            vccSysOP.Add(EnumOperatorID.eOPID_Eq);
            vccSysOP.Add(EnumOperatorID.eOPID_Gre);
            vccSysOP.Add(EnumOperatorID.eOPID_Less);
            vccSysOP.Add(EnumOperatorID.eOPID_EqEq);
            vccSysOP.Add(EnumOperatorID.eOPID_Gre_Eq);
            vccSysOP.Add(EnumOperatorID.eOPID_Less_Eq);
            vccSysOP.Add(EnumOperatorID.eOPID_Neq);
            vccSysOP.Add(EnumOperatorID.eOPID_AndBw);
            vccSysOP.Add(EnumOperatorID.eOPID_OrBw);
            vccSysOP.Add(EnumOperatorID.eOPID_NotBw);
            vccSysOP.Add(EnumOperatorID.eOPID_XORBw);
        }

        /// <summary>
        /// Size of the form as first loaded.
        /// </summary>
        private Size formMainSize;

        /// <summary>
        /// Distances of each button from the form's right edge, taken in Load and used by the
        /// moving methods.
        /// </summary>
        private Point btnSavePoint;
        private Point btnOpenPoint;
        private Point btnSetPoint;
        private Point btnStartPoint;
        /// <summary>
        /// In standalone mode it first lets the step window switch tabs and offer to save. If the
        /// user turns that down, it returns before the host close notice is posted.
        /// </summary>
        private void mainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (EnumShowMode.eShowMode_BuildTest == m_eShowMode)
            {
                this.dftStyleWindow.ChangeMainTab();
                if (this.dftStyleWindow.m_bStepFileEdit)
                {
                    if (!this.dftStyleWindow.CheckEditSave())
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // The close notice goes to the host only from the default window and only when a
            // launch mode greater than 0 was given.
            if (0 == curSubWindowIndex)
            {
                //非默认启动模式时，发送窗口关闭消息给BTSC
                if (0 < m_mode)
                {
                    PostMessage(m_StartHwnd, (int)WM_COMMUNICATION, (int)EnumMsgType.Msg_WindowClose, 0);
                }
            }
        }
        /// <summary>
        /// Appends a line to a fixed text file. OpenOrCreate plus the seek to the end keeps earlier
        /// content. Each call writes the message followed by an extra blank line, because the
        /// format adds "\n" before WriteLine's own line end.
        /// </summary>
        public void WriteMsg(string msg)
        {
            using (FileStream fs = new FileStream("d:\\TipMsg1.txt", FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.WriteLine("{0}\n", msg, DateTime.Now);
                    sw.Flush();
                }
            }
        }

        /// <summary>
        /// Finds the host client window by its title and starts the permission exchange with it.
        /// The answer comes back asynchronously in WndProc as msgBTSC_SendPopedom.
        /// </summary>
        private void GetBTSCWnd()
        {
            IntPtr handle = new IntPtr(0);
            handle = FindWindow(null,"Bramedor BTS9 Client");


            if (IntPtr.Zero != handle)
            {
                // The identification is sent synchronously with this window's handle, so the host
                // can address its reply before the request is posted.
                SendMessage(handle, (int)WM_BTSCBTCMT, (int)EnumBTSBCMsg.msgBT_IdenPopedom, (int)mainHandle);
                PostMessage(handle, (int)WM_BTSCBTCMT, (int)EnumBTSBCMsg.msgBT_GetPopedom, 0);
            }
            else
            {
                // Without a host window the flag stays false. In standalone mode
                // btnSaveStepFile_Click then skips the permission check entirely.
                dftStyleWindow.m_bGetBTSCPopedomCode = false;
            }
        }
        /// <summary>
        /// 启动参数初始化
        /// </summary>
        private void buildTestInit()
        {
            //启动参数初始化
            String[] commands = System.Environment.GetCommandLineArgs();
            // GetCommandLineArgs includes the executable path at index 0, so a count of 2 means
            // one user argument.
            int cnt = commands.Count();
            string s = "";
            // With 11 or more entries, values are read from positions 2, 4, 6, 8 and 10, skipping
            // the positions between them. Convert.ToInt32 throws FormatException if any of these
            // values is not a number.
            if (11 <= cnt)
            {
                s = commands[2];    //BTC的Handle
                m_StartHwnd = (IntPtr)Convert.ToInt32(s);
                s = commands[4];    //mapName
                m_mapName = s;
                s = commands[6];    //showMode if is CLIENT show 
                m_eShowMode = (EnumShowMode)Convert.ToInt32(s);
                s = commands[8];    //mode
                m_mode = Convert.ToInt32(s);
                s = commands[10];   //语言类型
                m_eLang = (multLangMng.EnumLangType)Convert.ToInt32(s);
                if (13 <= cnt)
                {
                    s = commands[12];    //权限码
                    Convert.ToInt32(s);
                }
                // The server type is read only when at least 15 entries are present; otherwise it
                // stays 0.
                if (15 <= cnt)
                {
                    s = commands[14];    //服务端类型
                    m_nServerType = Convert.ToInt32(s);
                }
            }

            // The ini file is read after the arguments and supplies style, print-parameter state,
            // ranges, units, device type and the standalone language.
            m_initConf.loadInitCfg(m_initConf.iniFilePath);
            m_btStepStyle = (byte)m_initConf.TypeCnt.m_uStyle;
            m_dwPrtParamState = (uint)m_initConf.TypeCnt.m_dwPrtParamState;

            // A zero range in the ini keeps the field's current value, so an unset ini range does
            // not overwrite it.
            if (0 != m_initConf.valChlRange.VolValue)
            {
                fChlRangeMaxVolt = m_initConf.valChlRange.VolValue;
            }
            if (0 != m_initConf.valChlRange.CurValue)
            {
                fChlRangeMaxCurr = m_initConf.valChlRange.CurValue;
            }
            m_ParamUnit.VolUnit = m_initConf.valParamUnit.VolUnit;
            m_ParamUnit.CurUnit = m_initConf.valParamUnit.CurUnit;
            m_ParamUnit.PowerUnit = m_initConf.valParamUnit.PowerUnit;
            m_ParamUnit.CapUnit = m_initConf.valParamUnit.CapUnit;
            m_ParamUnit.IRUnit = m_initConf.valParamUnit.IRUnit;
            m_ParamUnit.EngUnit = m_initConf.valParamUnit.EngUnit;
            // Example: an ini device type of 128 gives mode 2. Any type other than 128 or 129
            // leaves both m_nDevType and m_btVarDBCMode unchanged.
            if (129 == m_initConf.TypeCnt.m_devType)
            {
                m_nDevType = eMIDDLETYPE.eDevTypeBts9;
                //BTS9.0三种选择
                m_btVarDBCMode = 1; //0通用版本，1流程8，2流程7，BTS9默认流程8
            }
            else if (128 == m_initConf.TypeCnt.m_devType)
            {
                m_btVarDBCMode = 2; //0通用版本，1流程8，2流程7，BTS9默认流程8
                m_nDevType = eMIDDLETYPE.eDevTypeBts9;
            }

            // Standalone runs use the ini language and hosted runs use the host's argument. A pack
            // file is loaded only for English.
            multLangMng.multLangMngInit();
            multLangMng.EnumLangType currentLang = multLangMng.EnumLangType.eLang_Invld;
            //如果是独立运行，我们使用自己的语言包文件
            if (EnumShowMode.eShowMode_BuildTest == m_eShowMode)
            {
                currentLang = m_initConf.valLangType;
            }
            else    //如果是BTS上位机运行，我们要使用BTS上位机的语言设定
            {
                currentLang = m_eLang;
            }
            if (multLangMng.EnumLangType.eLang_En == currentLang)
            {
                string strLoadLangPath = System.Windows.Forms.Application.StartupPath + "\\" + btsDefines.eCnst_strBTSLangFileName;
                string strErr = "";
                multLangMng.LoadLangPack(currentLang, strLoadLangPath, ref strErr);
            }
            // Recomputes m_bReadOnly from m_mode before mainWindowCtrlsInit uses it. Start is then
            // enabled only when hosted.
            resetMode();
            if (EnumShowMode.eShowMode_BuildTest == this.m_eShowMode)
            {
                this.btnStartWork.Enabled = false;
            }
            else
            {
                this.btnStartWork.Enabled = true;
            }


            // This six-entry launch is checked after the language and Start button were chosen, so
            // the Client_BTS75 mode it sets affects only later logic.
            if (6 == cnt)
            {
                m_strStepName = commands[2];
                m_strDeviceName = commands[4];    
                m_strBTS7Mode = commands[5];
                m_eShowMode = EnumShowMode.eShowMode_Client_BTS75;
            }
            //准备读输入文件
            if (2 == cnt)
            {
                // A launch with one argument carries the path of a file opened from the file
                // manager. Path.GetExtension includes the dot, and the lowercase compare also
                // accepts ".NJOB" or ".DBC".
                strClickedFile = commands[1].Trim();
                if ("" != strClickedFile)
                {
                    string strExTend = Path.GetExtension(strClickedFile);
                    strExTend = strExTend.ToLower();
                    if (0 == strExTend.CompareTo(".njob"))
                    {
                        this.bClickFileOpen = true;
                    }
                    else if (0 == strExTend.CompareTo(".dbc"))
                    {
                        this.bClickFileOpen = true;
                    }
                }
            }
        }

        /// <summary>
        /// 重写消息响应函数, 实现消息处理
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (WM_COMMUNICATION == m.Msg)
            {
                // Msg_TCP_StartRes is matched but needs no action.
                switch ((int)(IntPtr)m.WParam)
                { 
                    //自身消息，忽略
                    //资源监控模式响应，已进入该模式，不做响应
                case (int)EnumMsgType.Msg_TCP_StartRes: { }; break;
                    //BTSC更改界面模式为跳转模式，按钮发生变化
                case (int)EnumMsgType.Msg_TCP_ReStart:
                    {
                        MessageBox.Show("msgReStart!");
                        // Each restart command sets m_mode (1, 2 or 3) and recomputes m_bReadOnly,
                        // then acknowledges with Msg_TCP_ReSetOver. The title and button texts
                        // from mainWindowCtrlsInit are not rebuilt here.
                        m_mode = 1;
                        resetMode();
                        //告诉BTSC启动模式BT状态已经转换好了
                        PostMessage(m_StartHwnd, (int)WM_COMMUNICATION, (int)EnumMsgType.Msg_TCP_ReSetOver, 0);
                    }; break;
                case (int)EnumMsgType.Msg_TCP_ReJump:
                    {
                        MessageBox.Show("msgReJump!");
                        m_mode = 2;   //Jump mode
                        resetMode();
                        //告诉BTSC启动模式BT状态已经转换好了
                        PostMessage(m_StartHwnd, (int)WM_COMMUNICATION, (int)EnumMsgType.Msg_TCP_ReSetOver, 0);
                    }; break;
                case (int)EnumMsgType.Msg_TCP_ReChlInfo:
                    {
                        MessageBox.Show("msgReChlInfo!");
                        m_mode = 3;
                        resetMode();
                        //告诉BTSC启动模式BT状态已经转换好了
                        PostMessage(m_StartHwnd, (int)WM_COMMUNICATION, (int)EnumMsgType.Msg_TCP_ReSetOver, 0);
                    }; break; 
                //联机过来的消息
                case (int)EnumMsgType.Msg_WinConnect:
                    {
                        //在编辑界面我只有联机消息非法，直接修改模式就可以了，而在非编辑情况下要向BTSC窗口传送当前状态，然后进入客户端模式
                        if (7 != m_nServerType && 0 == curSubWindowIndex && dftStyleWindow != null)
                        {
                            // Only when the server type is not 7 does the connect message switch
                            // to client mode, hide Settings and copy values from shared memory.
                            m_eShowMode = EnumShowMode.eShowMode_Client;
                            this.btnSettings.Visible = false;
                            //键值与值传递值同步
                            dftStyleWindow.getShareMemory();
                        }
                        //电池控制柜做特殊处理
                        if (3 == m_mode)
                        {
                            // In mode 3 the host also gets Msg_RetCode, whatever the server type.
                            PostMessage(m_StartHwnd, (int)WM_COMMUNICATION, (int)EnumMsgType.Msg_RetCode, 0);
                        }
                    }; break;
                case (int)EnumMsgType.Msg_ResetStepCurr:
                    {
                        // The lParam carries the current step id that ResetStepStart later passes
                        // to SetNewStartID.
                        m_nResetStepCurrID = (int)m.LParam;
                    }; break;
                case (int)EnumMsgType.Msg_TCP_ReadRTData:
                    {
                        MessageBox.Show("RT Data, no code to deal!!!");
                    }; break;
                case (int)EnumMsgType.Msg_WindowClose:
                    {
                        MessageBox.Show("BTSC want to close,no code to deal!!!");
                    }; break;
                default: break;
                }
            }
            else if (WM_BTSCBTCMT == m.Msg)
            {
                if ((int)EnumBTSBCMsg.msgBTSC_SendPopedom == (int)(IntPtr)m.WParam)
                {
                    // The permission code is placed in the upper 32 bits, so the low 32 are always
                    // zero. Example: lParam 5 gives 0x0000000500000000. A negative code still
                    // leaves its own 32 bits on top.
                    int nPopedomCode = (int)m.LParam;
                    if (dftStyleWindow != null)
                    {
                        dftStyleWindow.uPopedomCode = ((ulong)nPopedomCode << 32);
                        dftStyleWindow.m_bGetBTSCPopedomCode = true;
                    }
                }
            }

            // 调用回基类函数
            base.WndProc(ref m);
        }
        //设置模式相关
        public void resetMode()
        {
            string s = m_mode.ToString();
            if (1 == m_mode)
            {
                this.m_bReadOnly = false;
            }
            else if (2 == m_mode)
            {
                this.m_bReadOnly = true;
            }
            else if (3 == m_mode)      //电池控制柜模式
            {
                this.m_bReadOnly = true;
            }
            else if (4 == m_mode)
            {
                this.m_bReadOnly = false;
            }
            else if (5 == m_mode)
            {
                this.m_bReadOnly = false;
            }
            else if (6 == m_mode)   //BTS9独立模式，需要下位机参数
            {
                this.m_bReadOnly = true;
            }
        }
        /// <summary>
        /// Builds the window title as localized editor name, build version, then mode text and
        /// server suffix in parentheses, and sets the buttons to match. Example: mode 2 with server
        /// type other than 7 gives "... ( &lt;jump text&gt; - BTS9 )". Mode 0 adds no parentheses.
        /// </summary>
        private void mainWindowCtrlsInit()
        {
            //窗体名
            string s = multLangMng.GetLangStr(EnumLangID.SysCnfg_DlgStepEdr) + " " + autoVersion.Build_Version_BT;
            string s3 = "";
            if(7 == m_nServerType)
            {
                s3 = " - BTS7";
            }
            else
            {
                s3 = " - BTS9";
            }
            if (1 == m_mode)
            {
                s = s + "( " + multLangMng.GetLangStr(EnumLangID.BuildTest_Mode_Strat) + s3 + " )";
            }
            else if (2 == m_mode)
            {
                s = s + "( " + multLangMng.GetLangStr(EnumLangID.BuildTest_Mode_Jump) + s3 + " )";
            }
            else if (3 == m_mode)      //电池控制柜模式
            {
                s = s + "( " + multLangMng.GetLangStr(EnumLangID.BuildTest_Mode_ChlInfo) + s3 + " )";
            }
            else if (4 == m_mode)
            {
                s = s + "( " + multLangMng.GetLangStr(EnumLangID.BuildTest_Mode_ResetStep) + s3 + " )";
            }
            else if (5 == m_mode)
            {
                s = s + "( " + multLangMng.GetLangStr(EnumLangID.BuildTest_Mode_InsertStep) + s3 + " )";
            }
            else if (6 == m_mode)   //BTS9独立模式，需要下位机参数
            {
                //这个模式系统用于创建小工步，但是右下角的按钮选项和开始模式一样，
                s = s + "( " + multLangMng.GetLangStr(EnumLangID.BuildTest_Mode_Strat) + s3 + " )";
            }
            this.Text = s;

            // Read-only modes hide Settings and label Start as OK. Mode 6 is read-only but still
            // shows Settings and the Start label.
            if (this.m_bReadOnly && (6 != m_mode))   //电池柜模式的时候不可改变
            {
                this.btnSettings.Visible = false;
                string str = multLangMng.GetLangStr(EnumLangID.BuildTest_OK);
                this.btnStartWork.Text = str;
            }
            else
            {
                this.btnSettings.Visible = true;
                this.btnSettings.Enabled = true;
                string str = multLangMng.GetLangStr(EnumLangID.BuildTest_Start);
                this.btnStartWork.Text = str;
            }
        }

        /// <summary>
        /// 自适主窗口应左移按钮
        /// </summary>
        public void btnMovingOnMainWindow()
        {
            int x = this.Right - this.Location.X - btnSetPoint.X;
            btnSettings.Top = btnSetPoint.Y;
            btnSettings.Left = x;
            btnStartWork.Top = btnStartPoint.Y;
            btnStartWork.Left = this.Right - this.Location.X - btnStartPoint.X + 300;
        }
        /// <summary>
        /// Same placement as btnMovingOnMainWindow, but without the extra 300-pixel shift for
        /// Start.
        /// </summary>
        public void btnChlInfoMovingOnMainWindow()
        {
            int x = this.Right - this.Location.X - btnSetPoint.X;
            btnSettings.Top = btnSetPoint.Y;
            btnSettings.Left = x;
            btnStartWork.Top = btnStartPoint.Y;
            btnStartWork.Left = this.Right - this.Location.X - btnStartPoint.X;
        }
        /// <summary>
        /// Takes the open button's place with the save button: open is hidden, and save appears 15
        /// pixels right of x at open's original height.
        /// </summary>
        public void SetMovingOnMainWindow(int x)
        {
            this.btnOpenStepFile.Visible = false;

            this.btnSaveFile.Left = x + 15;
            this.btnSaveFile.Top = btnOpenPoint.Y;
            this.btnSaveFile.Visible = true;
        }
        /// <summary>
        /// Tooltip text is fetched on each hover, so a language change shows up without rebuilding
        /// the tooltips.
        /// </summary>
        private void btnOpenStepFile_MouseEnter(object sender, EventArgs e)
        {
            this.ttpBtnInfo.SetToolTip(this.btnOpenStepFile, multLangMng.GetLangStr(EnumLangID.Popedom_LoadStepFile));
        }
        private void btnSaveFile_MouseEnter(object sender, EventArgs e)
        {
            this.ttpBtnInfo.SetToolTip(this.btnSaveFile, multLangMng.GetLangStr(EnumLangID.BuildTest_SaveAsStepFile));
        }
        private void btnSettings_MouseEnter(object sender, EventArgs e)
        {
            this.ttpBtnInfo.SetToolTip(this.btnSettings, multLangMng.GetLangStr(EnumLangID.BuildTest_Set));
        }

        /// <summary>
        /// The dialog opens only in hosted client modes; standalone and data-analysis modes return
        /// at once. It is seeded from the current ini values and shown modally.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (EnumShowMode.eShowMode_BuildTest == m_eShowMode || EnumShowMode.eShowMode_BTSDA == m_eShowMode)
            {
                return;
            }
            winSettings winStel = new winSettings(this);
            winStel.setEquipType(m_initConf.TypeCnt.m_devType);
            winStel.setRanges(m_initConf.valChlRange.VolValue, m_initConf.valChlRange.CurValue);
            winStel.setLanguage(m_initConf.valLangType);
            winStel.setParam(m_initConf.TypeCnt.m_uStyle, m_initConf.TypeCnt.m_dwPrtParamState);
            winStel.ShowDialog();
        }

        /// <summary>
        /// 设置界面点击OK的处理函数，完成数据的收集工作
        /// </summary>
        /// <param name="type"></param>
        /// <param name="vot"></param>
        /// <param name="cur"></param>
        /// <param name="lang"></param>
        /// <param name="prtParamState"></param>
        public void btnSettings_Save(int type, int vot, int cur, multLangMng.EnumLangType lang, int nPrtParamState)
        {
            if (128 == type)
            {
                m_btVarDBCMode = 2;
            }
            else if (129 == type)
            {
                m_btVarDBCMode = 1;
            }
            
            if (type != this.m_initConf.TypeCnt.m_devType)
            {
                m_initConf.TypeCnt.m_devType = type;
                m_initConf.SaveDevType(type);
            }

            if (vot != m_initConf.valChlRange.VolValue || cur != m_initConf.valChlRange.CurValue)
            {
                m_initConf.valChlRange.VolValue = vot;
                m_initConf.valChlRange.CurValue = cur;
                fChlRangeMaxVolt = m_initConf.valChlRange.VolValue;
                fChlRangeMaxCurr = m_initConf.valChlRange.CurValue;
                m_initConf.SaveChlRangeCfg(2, this.m_initConf.valChlRange);
            }

            //变更主界面各参数的显示单位
            m_ParamUnit = m_initConf.valParamUnit;

            m_initConf.SaveChlParamUnitCfg(6, this.m_initConf.valParamUnit);

            //保存2023样式修改
            this.m_initConf.SaveMainStyleCfg(this.m_btStepStyle);

            if ((int)this.m_dwPrtParamState != nPrtParamState)
            {
                this.m_initConf.SavePrtParamStateCfg(nPrtParamState);
                this.m_initConf.TypeCnt.m_dwPrtParamState = nPrtParamState;
                this.m_dwPrtParamState=(uint)nPrtParamState;
                if (this.dftStyleWindow != null)
                {
                    this.dftStyleWindow.dftStyleWindowPrtParamSwitch();
                }                
            }

            if (lang != m_initConf.valLangType)
            {
                m_initConf.valLangType = lang;
                m_initConf.SaveLangTypeCfg();
                multLangMng.EnumLangType eLangType = multLangMng.EnumLangType.eLang_Invld;
                //前面已经保存好语言包状态到初始化文件，我们现在需要重新监测确认一次
                string startupPath = Application.StartupPath + "\\" + btsDefines.eCnst_strBTSCnfgFileName;
                string strBTSLangPath = Application.StartupPath + "\\" + btsDefines.eCnst_strBTSLangFileName;
                string strErr = "";
                //&&&&&更改语言时候，重新读取一次语言文件
                m_initConf.loadInitCfg(m_initConf.iniFilePath);
                // Standalone reads the new language through the ini mapping. Hosted runs re-read
                // it from the host's configuration file, so the host's setting wins there.
                if (m_eShowMode == EnumShowMode.eShowMode_BuildTest)
                {
                    eLangType = (multLangMng.EnumLangType)this.m_initConf.langTypeChange(m_initConf.valLangType);
                }
                else
                {
                    eLangType = multLangMng.GetLangTypeFromFile(startupPath, ref strErr);
                }
                // A pack is loaded only for a valid language type; either way the active language
                // is then set to Chinese or English from the ini value.
                if (eLangType != multLangMng.EnumLangType.eLang_Invld)
                {
                    multLangMng.LoadLangPack(eLangType, strBTSLangPath, ref strErr);
                }
                if (m_initConf.valLangType == multLangMng.EnumLangType.eLang_Ch)
                {
                    multLangMng.SetLangType(multLangMng.EnumLangType.eLang_Ch);
                }
                else
                {
                    multLangMng.SetLangType(multLangMng.EnumLangType.eLang_En);
                }
                mainWindowCtrlsInit();              //BuildTesttool的相关的菜单控件控件
                if (this.dftStyleWindow != null)
                {
                    this.dftStyleWindow.dftStyleWindowLangSwitch();     //DefaultStep 界面隔离
                }
            }
        }
        ////////////////////////////////////////////////////    2023
        public void btn_SaveStyleConf(int nStyle)
        {
            if (nStyle != this.m_initConf.TypeCnt.m_uStyle)
            {
                this.m_initConf.TypeCnt.m_uStyle = nStyle;
                this.m_initConf.SaveMainStyleCfg(nStyle);
            }
        }
        /// <summary>
        /// Copies the current print-parameter state into the ini data and saves it, with no change
        /// check.
        /// </summary>
        public void btn_SavePrtParamState()
        {
            this.m_initConf.TypeCnt.m_dwPrtParamState=(int)this.m_dwPrtParamState;
            this.m_initConf.SavePrtParamStateCfg((int)this.m_dwPrtParamState);
        }

        /// <summary>
        /// Same flow as btnSettings_Save, but the six display units are compared field by field and
        /// saved only if any differs. Style and print state are not touched.
        /// </summary>
        public void btn_SaveinitConf(int type, int vot, int cur, multLangMng.EnumLangType lang, ChlParamUnitVal unitVal)
        {
            if (128 == type)
            {
                m_btVarDBCMode = 2;
            }
            else if (129 == type)
            {
                m_btVarDBCMode = 1;
            }
            if (type != this.m_initConf.TypeCnt.m_devType)
            {
                m_initConf.TypeCnt.m_devType = type;
                m_initConf.SaveDevType(type);
            }

            if (vot != m_initConf.valChlRange.VolValue || cur != m_initConf.valChlRange.CurValue)
            {
                m_initConf.valChlRange.VolValue = vot;
                m_initConf.valChlRange.CurValue = cur;
                fChlRangeMaxVolt = m_initConf.valChlRange.VolValue;
                fChlRangeMaxCurr = m_initConf.valChlRange.CurValue;
                m_initConf.SaveChlRangeCfg(2, this.m_initConf.valChlRange);
            }

            if ((m_initConf.valParamUnit.VolUnit != unitVal.VolUnit) || (m_initConf.valParamUnit.CurUnit != unitVal.CurUnit)
               || (m_initConf.valParamUnit.PowerUnit != unitVal.PowerUnit) || (m_initConf.valParamUnit.CapUnit != unitVal.CapUnit)
                || (m_initConf.valParamUnit.IRUnit != unitVal.IRUnit) || (m_initConf.valParamUnit.EngUnit != unitVal.EngUnit))
            {
                m_initConf.valParamUnit.VolUnit = unitVal.VolUnit;
                m_initConf.valParamUnit.CurUnit = unitVal.CurUnit;
                m_initConf.valParamUnit.PowerUnit = unitVal.PowerUnit;
                m_initConf.valParamUnit.CapUnit = unitVal.CapUnit;
                m_initConf.valParamUnit.IRUnit = unitVal.IRUnit;
                m_initConf.valParamUnit.EngUnit = unitVal.EngUnit;
                m_ParamUnit = unitVal;

                m_initConf.SaveChlParamUnitCfg(6, this.m_initConf.valParamUnit);
            }

            if (lang != m_initConf.valLangType)
            {
                m_initConf.valLangType = lang;
                m_initConf.SaveLangTypeCfg();
                multLangMng.EnumLangType eLangType = multLangMng.EnumLangType.eLang_Invld;
                //前面已经保存好语言包状态到初始化文件，我们现在需要重新监测确认一次
                string startupPath = Application.StartupPath + "\\" + btsDefines.eCnst_strBTSCnfgFileName;
                
                string strBTSLangPath = Application.StartupPath + "\\" + btsDefines.eCnst_strBTSLangFileName;
                string strErr = "";
                //&&&&&更改语言时候，重新读取一次语言文件
                m_initConf.loadInitCfg(m_initConf.iniFilePath);
                if (m_eShowMode == EnumShowMode.eShowMode_BuildTest)
                {
                    eLangType = (multLangMng.EnumLangType)this.m_initConf.langTypeChange(m_initConf.valLangType);
                }
                else
                {
                    eLangType = multLangMng.GetLangTypeFromFile(startupPath, ref strErr);
                }
                if (eLangType != multLangMng.EnumLangType.eLang_Invld)
                {
                    multLangMng.LoadLangPack(eLangType, strBTSLangPath, ref strErr);
                }
                if (m_initConf.valLangType == multLangMng.EnumLangType.eLang_Ch)
                {
                    multLangMng.SetLangType(multLangMng.EnumLangType.eLang_Ch);
                }
                else
                {
                    multLangMng.SetLangType(multLangMng.EnumLangType.eLang_En);
                }
                mainWindowCtrlsInit();              //BuildTesttool的相关的菜单控件控件
                if (this.dftStyleWindow != null)
                {
                    this.dftStyleWindow.dftStyleWindowLangSwitch();     //DefaultStep 界面隔离
                }
            }
        }
        /// <summary>
        /// Loading a file is refused in mode 4. Unsaved edits must be confirmed or saved first, or
        /// the load is abandoned.
        /// </summary>
        private void btnOpenStepFile_Click(object sender, EventArgs e)
        {
            if (4 == m_mode)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ResetStepNotAllowChange));
                return;
            }
            //打开工步文件的时候,我们应该检测数据是否已经保存,做相应的处理

            if (dftStyleWindow.m_bStepFileEdit)
            {
                if (!this.dftStyleWindow.CheckEditSave())
                {
                    return;
                }
            }
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Multiselect = true;              //将该值设置为true则可以选中多个文件
            fileDialog.Title = "请选择要打开的工步文件";   //描述
            string s = multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
            s += " BTS9系列(*.njob)|*.njob";
            fileDialog.Filter = @s;

            if (DialogResult.OK != fileDialog.ShowDialog())
            {
                return;
            }
            //获取选择文件的路径
            string file = fileDialog.FileName;          //单个文件
            // Only the first selected name is used, although multiple selection is on. The suffix
            // check is case-sensitive, so a name ending ".NJOB" returns without a message.
            if (file.EndsWith(".njob") == false)     //文件类型后缀检测
            {
                return;
            }

            if (0 == curSubWindowIndex)    //默认工步窗口，BTS9类型
            {
                dftStyleWindow.loadStepFile(file);
                return;
            }
        }
        /// <summary>
        /// In any hosted mode, or standalone after the host granted a code, a failed permission
        /// check stops the save; the data-analysis mode is exempt. The file and step checks both
        /// run before anything is written.
        /// </summary>
        public void btnSaveStepFile_Click(object sender, EventArgs e)
        {
            //编辑状态下，电池控制柜可以编辑
            if (EnumShowMode.eShowMode_BuildTest != m_eShowMode || dftStyleWindow.m_bGetBTSCPopedomCode)    //独立模式需要判0断权限
            {
                //电池控制柜6.1.090201版本的时候不做权限检查
                //BTS9上位机联机状态下，没有权限的情况下也可以存盘，只要不增改加-》上位机也没有保存权限了
                if (EnumShowMode.eShowMode_BTSDA != m_eShowMode)
                {
                    if (!dftStyleWindow.bSaveStepFilePopedom())
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));
                        return;
                    }
                }
            }
            //检测起始工步
            bool bStepParam = false;
            bool bFileParam = dftStyleWindow.bCheckFileParam();
            bStepParam = dftStyleWindow.stepsParamsCheck(false, false, true, false);

            if (bStepParam && bFileParam)
            {
                string fileName = "";
                //判断是否已经保存过，是的话，我们就保存到原来的文件路径下，否则我们进去保存窗口，让用户选择
                if (!dftStyleWindow.bHasSaveName)
                {
                    SaveFileDialog saveFile = new SaveFileDialog();
                    saveFile.Title = multLangMng.GetLangStr(EnumLangID.BuildTest_SaveFile);  //标题
                    saveFile.FileName = "StepFile1";
                    string filterS = multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
                    filterS += " BTS9系列(*.njob)|*.njob|";
                    filterS += multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
                    filterS += " arbin格式(*.sdu)|*.sdu|";
                    filterS += multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
                    filterS += " maccor格式(*.000)|*.000||";
                    // The dialog offers three formats, but the check below accepts only .njob, so
                    // the other two end in the format error.
                    saveFile.Filter = @filterS;  //过滤器
                    if (DialogResult.OK != saveFile.ShowDialog())
                    {
                        return;
                    }
                    fileName = saveFile.FileName; //获得文件路径
                }
                else
                {
                    fileName = dftStyleWindow.m_currStepFile;
                }

                if (!fileName.EndsWith(".njob"))
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileFormatError), multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The folder is taken as everything before the last backslash or slash. An empty or
                // missing folder stops the save with the path shown.
                int indexLastSla = fileName.LastIndexOfAny(new[] { '\\', '/' });
                string strPath = fileName.Substring(0, indexLastSla);
                if ("" == strPath || !Directory.Exists(strPath))
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.Include_CNFGDF_SetPath) + strPath, multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (0 == curSubWindowIndex)    //默认工步窗口
                {
                    dftStyleWindow.saveStepFile(fileName, true);
                    dftStyleWindow.bHasSaveName = false;                    //每次点击save的时候重置为false,以便选择保存路径
                    MessageBox.Show("Save OK!");
                }
            }

        }

        /// <summary>
        /// File parameters are always checked. Step parameters are checked only when the form is
        /// writable or in mode 6, so read-only modes start without them.
        /// </summary>
        private void btnStartWork_Click(object sender, EventArgs e)
        {
            //检查文件参数
            if (!dftStyleWindow.bCheckFileParam())
            {
                return;
            }
            if (!m_bReadOnly || 6 == m_mode)
            {
                bool bStepParam = false;
                bStepParam = dftStyleWindow.stepsParamsCheck(true, true, true, false);
                if (!bStepParam)
                {
                    return;
                }
            }
            if (0 == curSubWindowIndex)    //默认工步窗口
            {
                dftStyleWindow.btnStartWorkClick();
            }
        }
        /// <summary>
        /// 重启实现简单流程I，开机，结束实现流程II 
        /// </summary>
        private void ResetStepStart()
        {
            int newStepID = 1;
            newStepID = this.dftStyleWindow.SetNewStartID(m_nResetStepCurrID);//重设的函数
            this.m_bCurrTips = true;
            if (4 == m_mode)
            {
                if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_ConfmStart) + "ContinueStepID : " + newStepID.ToString() + " ?", multLangMng.GetLangStr(EnumLangID.Include_Log_HIT), MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    return;
                }
            }
            if (0 == curSubWindowIndex)    //默认工步窗口
            {
                //预清非挥发性变量-向测试台发常规启动测试命令，DA软件收到后直接读取测试台非挥发变量专有缓冲
                dftStyleWindow.btnStartWorkClick();
            }
        }
    }
}
