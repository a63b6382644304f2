/*
 * Declares the state of a WinForms UserControl built around list views and in-place editor
 * controls. It holds native imports for profile-string files and window messages, and paths with
 * their history lists. It also holds selection and mouse indexes, column and group index
 * constants, large preallocated buffers, colors, editor controls and designer-declared controls.
 * The constructor is the only member with a body besides the extern declarations. It runs after
 * every field initializer, calls InitializeComponent, stores the main window it is given and
 * copies that window's read-only flag once. Fields that start at -1 begin outside any valid list
 * index, so code that reads them before a selection has been recorded must test for that value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        #region Imports
        /// <summary>
        /// With CharSet.Ansi the section, key, value and path are marshaled in the system ANSI code
        /// page, so any character that page cannot represent is replaced before it reaches the file
        /// or the path lookup.
        /// </summary>
        [DllImport("kernel32", CharSet=CharSet.Ansi)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        /// The StringBuilder passed as retVal needs a capacity of at least size. The API writes at
        /// most size-1 characters plus a terminator, so a longer stored value comes back truncated.
        /// When the key or section is absent, def is copied instead.
        /// </summary>
        [DllImport("kernel32", CharSet=CharSet.Ansi)]
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// SendMessage is synchronous and returns only after the target window procedure has
        /// handled the message. Because wParam and lParam are declared as int here, any value
        /// passed must fit in 32 bits.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// Unlike the other imports, this one is public. SetFocus returns the handle that
        /// previously had focus, or IntPtr.Zero on failure. It only moves focus among windows
        /// attached to the calling thread's message queue.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// Field initializers run before the constructor body, so this instance is held only until
        /// the constructor assigns the mainWindow passed in.
        /// </summary>
        mainWindow mainForm = new mainWindow();
        #endregion

        #region complie params

        List<string>  m_listHistoryStepFiles = new List<string>();
        string m_strFilePath = "";
        string m_strRootPath = "";
        string m_strProjectName = "";
        public string m_currStepFile = "";
        /// <summary>
        /// volatile makes each read see the most recent write from any thread, but a test followed
        /// by a set on this flag is still not atomic.
        /// </summary>
        volatile bool m_bInitStep = true;//初次进入界面时stepLinesCollection，如果为true，则只会触发一次listDftStyleStepCfg_Row_Change_VScroll
        List<string>  m_listHistoryProject = new List<string>();
        List<string> m_listStepFileInProject = new List<string>();
        List<string> m_listDBCFileInProject = new List<string>();
        /// <summary>
        /// -1 is below every ListView index, which start at 0, so this value means no anchor row
        /// has been recorded yet.
        /// </summary>
        int nShiftFirstRow = -1;

        /// <summary>
        /// This integer marker differs from fDefaultValue (-99999) by a factor of ten, so a value
        /// tested against one will not match the other.
        /// </summary>
        int nEmptyVal = -999999;
        const int m_nInttRow = 22;

        int nMaxRecordDFData = 768;

        bool m_bResetStep = false;      //判断用户是否加载config，这里不用SteFileProps，要用常量CSV_ITEM
                                        //m_bResetStep，用户加载config后，将不操作stepLinesCollection节点的listDftStyleStepCfg_Row_Change_VScroll方法
        bool bEditVarNameOk = true;
        bool m_bCtrl = false;       //判断用户是否使用crtl功能
        bool m_bShift = false;      //判断用户是否使用shift功能
        bool bStopCondCtrl = false; //判断截止条件为CV/CC单位切换，暂时无用

        /// <summary>
        /// These file-list indexes start at -1 so that "nothing selected" can be told apart from
        /// row 0. Comparing the current index with the last index only makes sense once both have
        /// been set from real rows.
        /// </summary>
        int m_nStepFileListCurrRow = -1;    //步骤step文件列表被选中的行索引
        int m_nStepFileListLastRow = -1;
        int m_nDBCFileListCurrRow = -1;     //DBC文件path被选中的行索引
        int m_nDBCFileListLastRow = -1;

        //m_btModeUI = 0，v5.2模式，只支持大数据结构步骤
        //m_btModeUI = 1，v5.1模式，兼容V5.1老数据结构
        //m_btModeUI = 2，HFM模式
        byte m_btModeUI = 0;

        /// <summary>
        /// The grid position fields all begin at -1 for the same reason as the file-list indexes.
        /// Using one directly as a ListView index before it is assigned would throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        int m_currRow = -1;
        int m_currClm = -1;
        int m_lastRow = -1;
        int m_currMouseRow = -1;
        int m_currMouseCol = -1;
        int m_currMainRow = -1;
        int m_lastMainRow = -1;

        //保护参数应用到所有步骤时，m_nJumpStepLineID记录第一个监控步骤
        int m_nJumpStepLineID = -1;

        //DBC文件列表模式，和step文件模式两种
        bool m_bStepFileListMode = true;

        //m_vptSelected，多行选择，item.Focused 为true，Item.Selected都为false解决方案
        List<Point> m_vptSelected = new List<Point>();

        /// <summary>
        /// With no initializer, these counts start at 0, not at -1 like the indexes above.
        /// </summary>
        int m_nRowCnt;
        int m_nColCnt;
        /// <summary>
        /// Both bounds start from the same constant cast to uint, so until one of them changes, the
        /// allowed range of line counts holds a single value.
        /// </summary>
        uint m_nCurMaxLine = (uint)NBTDefines.MAX_LINE_COUNTS_ADV_INIT;
        uint m_nCurMinLine = (uint)NBTDefines.MAX_LINE_COUNTS_ADV_INIT;

        /// <summary>
        /// The enum field starts at its zero value, and the two flags start false. m_bReadOnly is
        /// overwritten in the constructor from the main window.
        /// </summary>
        EnumStepType m_currStepType;
        bool m_bEditing;
        bool m_bReadOnly;
        public bool m_bGetBTSCPopedomCode;

        /// <summary>
        /// These five constants run 0 to 4 without gaps, so they can index a five-element array or
        /// be compared as a contiguous range.
        /// </summary>
        const int GPB_NORMAL = 0;
        const int GPB_NORMAL_REST = 1;
        const int GPB_PULSE = 2;
        const int GPB_MEASURE = 3;
        const int GPB_EMPTY = 4;

        /// <summary>
        /// Public and starts null; anything reading it must handle the case where no form has been
        /// stored.
        /// </summary>
        public Form winLastForm;

        /// <summary>
        /// The column constants run 1 to 23 in steps of one, and none of them names index 0.
        /// Inserting a column in the middle means renumbering every later constant, or each later
        /// one would point one column too far left.
        /// </summary>
        const int NEW_COL_STEP_NO = 1;
        const int NEW_COL_STEP_NAME = 2;
        const int NEW_COL_STEP_ARG = 3;
        const int NEW_COL_ARG_VALUE = 4;
        const int NEW_COL_STOP_COND = 5;
        const int NEW_COL_OPERATION = 6;
        const int NEW_COL_OP_VALUE = 7;
        const int NEW_COL_ENDTIME = 8;
        const int NEW_COL_GOTO = 9;
        const int NEW_COL_SET_VALUE = 10;
        const int NEW_COL_INIT_STEP = 11;
        const int NEW_COL_OPTION = 12;
        const int NEW_COL_REC_PARAM = 13;
        const int NEW_COL_PRT_CAPUP = 14;
        const int NEW_COL_PRT_ENGUP = 15;
        const int NEW_COL_PRT_VINSP = 16;
        const int NEW_COL_PRT_AUXVOLTUP = 17;
        const int NEW_COL_PRT_AUXVOLTLW = 18;
        const int NEW_COL_PRT_AUXTEMPUP = 19;
        const int NEW_COL_PRT_AUXTEMPLW = 20;
        const int NEW_COL_PRT_VOLTDIFF = 21;
        const int NEW_COL_PRT_CURRDIFF = 22;
        const int NEW_COL_OTHER_PARAM = 23;

        UNIT_INFO m_UnitInfo;
        int nMoveCnt;
        public int m_nOneDFLen;

        public int nLastTabIndex = -1;
        /// <summary>
        /// This double marker is -99999, while nEmptyVal is -999999, so the two markers are not
        /// interchangeable.
        /// </summary>
        public double fDefaultValue = -99999;
        public float fDefPrmVal = 0.00001f;     //fUnitVal相同的判定范围值，一般都小于0.00001

        public int nFocusStepID = -1;       //此值用来动态开辟存储空间

        ChlInfo m_getData = new ChlInfo(0);

        List<UNIT_INFO> m_vcUnitRng = new List<UNIT_INFO>();
        List<Chl> m_vcChl = new List<Chl>();
        ChlBarcode m_barcode = new ChlBarcode(0);
        RTDATAS m_vcRTDATA = new RTDATAS();
        List<DeviceInfo> m_vcDADevInfo=new List<DeviceInfo>();      //modbus通讯功能公共变量
        List<TestInfo> m_vcDATestInfo = new List<TestInfo>();
        List<StepInfoTS> m_vcDAStepInfoT = new List<StepInfoTS>();

        List<TestAssitData> m_vcTestAssitInfo = new List<TestAssitData>();

        List<SIMBuf> m_vcSIMDesSt = new List<SIMBuf>();
        TestInfo m_testInfo = new TestInfo();

        public float m_fPrtVoltLowerPWD = -0.0001f;
        public string strPrtParamPWD = "<PRT_PARAM_PASSWORD>";
        public string m_strEditUnit = "";



        CDefPrmPrt m_defPrmPrt = new CDefPrmPrt();

        /// <summary>
        /// Capacity 0 only means no backing array is allocated until the first Add; it puts no
        /// limit on how many items the list can hold.
        /// </summary>
        List<StepInfoT> m_stepTCfg = new List<StepInfoT>(0);
        List<ITEM_VALUE_SINGLE> m_dataAdv = new List<ITEM_VALUE_SINGLE>(0);
        List<CYCLE_LAYER_DATA> m_dataCycleLayer = new List<CYCLE_LAYER_DATA>(0);
        List<ITEM_VALUE_SIMPLE_STEP> m_dataAdvSimple = new List<ITEM_VALUE_SIMPLE_STEP>(0);

        /// <summary>
        /// Each macro is a %Name% token in a public, non-const field, so other code can reassign it
        /// despite the eCnst prefix.
        /// </summary>
        public string eCnst_strMacroUser = "%User%";
        public string eCnst_strMacroStepFileName = "%StepName%";
        public string eCnst_strMacroBatch = "%Batch%";
        public string eCnst_strMacroBarcode = "%Barcode%";
        public string eCnst_strMacroTaryBarcode = "%TaryBarcode%";
        public string eCnst_strMacroChl = "%Chl%";
        public string eCnst_strMacroDesc = "%TestName%";
        public string eCnst_strMacroModel = "%Model%";
        public string eCnst_strMacroDate = "%Date%";
        public string eCnst_strMacroTime = "%Time%";
        public string eCnst_strMacroMidNuid = "%MidNuid%";
        public string eCnst_strMacroUNitNuid = "%UnitNuid%";
        public string eCnst_strMacroTestId = "%TestId%";
        public string eCnst_strMacroDevID = "%DevId%";
        public string eCnst_strMacroUnitID = "%UnitId%";
        /// <summary>
        /// Every token ends in %, so "%UnitId%" is not a substring of "%UnitId2%": after "%UnitId"
        /// the longer token has "2", not "%". Replacing one token in a string therefore cannot cut
        /// into the other.
        /// </summary>
        public string eCnst_strMacro2UnitID = "%UnitId2%";
        ProfessialProtectParam m_ProfProtectParam = new ProfessialProtectParam();

        public string strNDAPath = "";  //Nda file path
        /// <summary>
        /// The three DBC path fields start equal to strNoDBCPath. An equality test against that
        /// field tells whether a real path has been assigned since construction.
        /// </summary>
        public string strDBCPath = "No_DBC_Path";  //Dbc file Path
        public string strNoDBCPath = "No_DBC_Path";
        public string strDBCFileFullPath = "No_DBC_Path";//当前Step对应的Dbc full path 
        public string strStepFileTempPath = "";
        public string strSessionPath = "CurrStepDBCVarSession";

        FileProsAndIndex mFileProsAndIndex = new FileProsAndIndex();
        StepComAssistData mStepComAssistData = new StepComAssistData();
        RecordDataStS mRecordDataStSM = new RecordDataStS();
        List<RecordDataSt> mvcRecordField = new List<RecordDataSt>();
        RTDataStS mRTDataStSM = new RTDataStS();               //实时数据结构体
        List<RTDataSt> mvcRTField = new List<RTDataSt>();

        List<uint> mvcStackLayerID = new List<uint>();  //用来堆栈层级ID
        #endregion
        #region data structs
        public bool bHasSaveName = false;
        public bool m_bStepFileEdit = false;

        //二进制编辑响应
        eMIDDLETYPE m_nDevType;
        public bool bHasLoadDBCFile = false;
        public bool m_bCurIsSession = false;
        public bool m_bPrtParamCheckPWD = false;
        /// <summary>
        /// The array has 28 slots, indexed 0 to 27; reading or writing index 28 or higher throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int[] iRegAddr = new int[28];
        uint dwRegx = 0;
        uint dwRegy = 0;
        uint dwRegStatus = 0;

        VarIDRefRegS varIDRefRegs = new VarIDRefRegS();

        List<int> m_vcRowCtrl = new List<int>();
        List<int> m_vcMainStepIDCtrl = new List<int>();

        /// <summary>
        /// These are separate List objects from m_stepTCfg and m_dataAdv. Adding or removing
        /// entries in a copy list never changes the count of the working list, and the reverse also
        /// holds.
        /// </summary>
        List<StepInfoT> m_stepsCopy = new List<StepInfoT>(0);
        List<ITEM_VALUE_SINGLE> m_dataAdvCopy = new List<ITEM_VALUE_SINGLE>(0);
        List<ITEM_VALUE_SINGLE> m_dataAdvRest = new List<ITEM_VALUE_SINGLE>(0);

        //Components
        private System.Windows.Forms.ComboBox cbxStepName = new System.Windows.Forms.ComboBox();
        /// <summary>
        /// Each editor combo box is declared beside a typed list. If the combo items and the list
        /// entries are matched by position, both must be filled in the same order and kept the same
        /// length.
        /// </summary>
        private List<EnumStepType> listStepName = new List<EnumStepType>(0);
        private System.Windows.Forms.ComboBox cbxStepParam = new System.Windows.Forms.ComboBox();
        private List<EnumUnitType> listStepParam = new List<EnumUnitType>(0);
        private System.Windows.Forms.TextBox txtStepParam = new System.Windows.Forms.TextBox();

        private System.Windows.Forms.ComboBox cbxStopCond = new System.Windows.Forms.ComboBox();
        private List<EnumUnitType> listStopCond = new List<EnumUnitType>(0);
        private System.Windows.Forms.TextBox txtStopCond = new System.Windows.Forms.TextBox();

        private System.Windows.Forms.ComboBox cbxStopOpr = new System.Windows.Forms.ComboBox();
        private List<EnumCndStep_Operator> listStopOpr = new List<EnumCndStep_Operator>(0);
        private System.Windows.Forms.TextBox txtStopOpr = new System.Windows.Forms.TextBox();

        private System.Windows.Forms.TextBox txtEndTime = new System.Windows.Forms.TextBox();
        /// <summary>
        /// Field initializers create these editor controls, so they exist before the constructor
        /// body runs. At that point they belong to no parent's Controls collection and are not
        /// shown.
        /// </summary>
        private CtrlParamEditor CpnCtrlParam = new CtrlParamEditor();

        private System.Windows.Forms.ComboBox cbxJumpTo = new System.Windows.Forms.ComboBox();
        private List<TagCondActType> listJumpTo = new List<TagCondActType>(0);

        private System.Windows.Forms.ComboBox cbxUpdateVar = new System.Windows.Forms.ComboBox();
        private List<uint> listUpdateVarID = new List<uint>(0);

        private RecordParamEditor CpnRecordParam = new RecordParamEditor();
        private DiffParamEditor CpnDiffParam = new DiffParamEditor();
        /// <summary>
        /// This tooltip is created by a field initializer, separately from the designer's
        /// ttpWarning and ttpBtnInfo.
        /// </summary>
        private System.Windows.Forms.ToolTip listToolTip = new ToolTip();

        /// <summary>
        /// Color.FromArgb with three arguments sets alpha to 255, so every one of these highlight
        /// colors is fully opaque.
        /// </summary>
        private Color m_clkRowBackColor = Color.FromArgb(204, 232, 207);
        private Color m_clkFileListRowBackColor = Color.FromArgb(128, 191, 255);
        /// <summary>
        /// With no initializer, this field holds Color.Empty, the default Color value, until code
        /// assigns it. Painting with it before then does not give the control's real background.
        /// </summary>
        private Color m_defRowBackColor;
        private Color m_clkCbxBackColor = Color.FromArgb(152, 251, 152);
        private Color m_clkTxtBackColor = Color.FromArgb(144, 238, 144);
        private Color m_clkTxtBackExpColor = Color.FromArgb(127, 127, 127);
        private Color m_clkTxtRedColor = Color.FromArgb(255, 0, 0);
        private Color m_clkTxtSelectColor = Color.FromArgb(0, 120, 215);
        private Color m_defDlgBackColor;

        /// <summary>
        /// The five background colors for the simple layout differ only slightly in their RGB
        /// components; for example, control is (220,220,230) and protection is (230,220,220).
        /// </summary>
        private Color m_clkCtrlBackColorInSimple = Color.FromArgb(220, 220, 230);
        private Color m_clkEndBackColorInSimple = Color.FromArgb(215, 230, 220);
        private Color m_clkRecBackColorInSimple = Color.FromArgb(215, 220, 230);
        private Color m_clkPrtBackColorInSimple = Color.FromArgb(230, 220, 220);
        private Color m_clkOtherBackColorInSimple = Color.FromArgb(225, 225, 225);

        private List<RestAction> m_vRest = new List<RestAction>();
        private uint uTimerOut = 500;
        #endregion

        #region Init UI
        /// <summary>
        /// Passing null for mainWin throws NullReferenceException when the constructor reads
        /// mainForm.m_bReadOnly.
        /// </summary>
        public ucDefaultStepStyleWindow(mainWindow mainWin)
        {
            // InitializeComponent must come first, because the designer controls declared below
            // hold null until it has run.
            InitializeComponent();
            mainForm = mainWin;
            // The read-only flag is copied once as a bool. If the main window changes its flag
            // later, this control does not see the change unless it copies the flag again.
            m_bReadOnly = mainForm.m_bReadOnly;
            m_bGetBTSCPopedomCode = false;
        }

        bool m_bClearAll = false;
        ulong u64TimeStepParam = 0;
        ulong u64TimeStopOpr = 0;

        //NDF修改	开辟8M的流缓存区
        const int nMaxStepBufLen = 8388608;
        /// <summary>
        /// Each float takes 4 bytes, so m_fSIMData below reserves 1997287 × 4 = 7,989,148 bytes for
        /// every instance of this control, whether or not it is ever used.
        /// </summary>
        const int nMaxPointCnt = 1997287;
        int m_nSimPotsCnt = 0;
        public int m_nSimRealLen = 0;
        public ulong uPopedomCode = 0;
        private float[] m_fSIMData = new float[nMaxPointCnt];
        public float fChgMaxVolt;
        public float fStepChgMaxVolt;
        /// <summary>
        /// The size is 8388608 = 8 × 1024 × 1024 bytes, which is 8 MiB. It is allocated when the
        /// control is constructed, not when a file is loaded.
        /// </summary>
        public byte[] m_btSIMFile = new byte[nMaxStepBufLen];
        /// <summary>
        /// 1024*1024 is 1048576. This field is public and not const, so other code can change it.
        /// </summary>
        public int m_nExeStepLen = 1024*1024;
        /// <summary>
        /// Looking up a missing uint key with the indexer throws KeyNotFoundException, and Add with
        /// an existing key throws ArgumentException. TryGetValue, or assignment through the
        /// indexer, avoids those exceptions.
        /// </summary>
        Dictionary<uint, SIMDesSt> dictSIMDatas = new Dictionary<uint, SIMDesSt>();
        Dictionary<int, bool> dictPrtParamOnShow = new Dictionary<int, bool>();

        /// <summary>
        /// The point starts at (0,0) and the button at MouseButtons.None until a mouse event stores
        /// real values.
        /// </summary>
        private Point m_PointMouse;
        private MouseButtons m_MouseButton;
        #endregion

        #region Designer fields
        /// <summary>
        /// The fields in this region have no initializers, so each holds null until it is assigned.
        /// That is why the constructor calls InitializeComponent before doing anything else.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label stxtRootPath;
        private System.Windows.Forms.Label stxtProjectName;
        private System.Windows.Forms.TextBox txtRootPathInput;
        private System.Windows.Forms.Button btnEditRootPath;
        private System.Windows.Forms.Button btnEditProjectName;
        private System.Windows.Forms.Button btnCreateStepFile;
        private System.Windows.Forms.Button btnDelStepFile;
        private System.Windows.Forms.Button btnCopyStepFile;
        /// <summary>
        /// This list view and the step grid below are separate controls, so selection indexes
        /// recorded for one do not apply to the other.
        /// </summary>
        private System.Windows.Forms.ListView listStepFileList;
        private System.Windows.Forms.ColumnHeader stepFileName;
        private System.Windows.Forms.ListView listDftStyleStepCfg;
        private System.Windows.Forms.ColumnHeader emptyField;
        private System.Windows.Forms.ColumnHeader stepIndex;
        private System.Windows.Forms.ColumnHeader stepName;
        private System.Windows.Forms.ColumnHeader stepParam;
        private System.Windows.Forms.ColumnHeader stepParamValue;
        private System.Windows.Forms.ColumnHeader stopCondition;
        private System.Windows.Forms.ColumnHeader stopCondOperation;
        private System.Windows.Forms.ColumnHeader stopOperationValue;
        private System.Windows.Forms.Label stxtBatteryModel;
        private System.Windows.Forms.Label stxtBatteryBatch;
        private System.Windows.Forms.Label stxtTestName;
        private System.Windows.Forms.Label stxtNominalCapacity;
        private System.Windows.Forms.Label stxtActiveMaterial;
        private System.Windows.Forms.Label stxtStartStepIdx;
        private System.Windows.Forms.TextBox itxtStartStepIdx;
        private System.Windows.Forms.TextBox itxtBatteryModel;
        private System.Windows.Forms.TextBox itxtBatteryBatch;
        private System.Windows.Forms.TextBox itxtTestName;
        private System.Windows.Forms.TextBox itxtActiveMaterial;
        private System.Windows.Forms.Label stxtNominalCapacityUnit;
        private System.Windows.Forms.Label stxtActiveMaterialUnit;
        private System.Windows.Forms.ToolTip ttpWarning;
        private System.Windows.Forms.ToolTip ttpBtnInfo;
        private System.Windows.Forms.ImageList imgListHight;
        private System.Windows.Forms.Label stxtDefStyleHistoryStepFiles;
        private System.Windows.Forms.ComboBox comboxDefStyleHistoryStepFiles;
        private System.Windows.Forms.GroupBox gpbDefStyleHeadSplitLine;
        private System.Windows.Forms.GroupBox gpbDefStyleTailSplitLine;
        /// <summary>
        /// Despite its itxt prefix, this field is a ComboBox, so it has items and a selected index
        /// as well as Text.
        /// </summary>
        private System.Windows.Forms.ComboBox itxtProjectNameInput;
        private System.Windows.Forms.ContextMenuStrip menuOnList;
        private System.Windows.Forms.ToolStripMenuItem menuItemCleanSteps;
        private System.Windows.Forms.ToolStripMenuItem menuItemCheckSteps;
        private System.Windows.Forms.ColumnHeader toNextStep;
        private System.Windows.Forms.GroupBox gBoxProjectInfo;
        private System.Windows.Forms.ListView listDftStyleChlInfo;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ToolStripMenuItem menuItemCut;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem menuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem menuItemInsertStep;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelRow;
        private System.Windows.Forms.ColumnHeader stepSetVarValue;
        private System.Windows.Forms.ListView listView_DBCFileList;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.GroupBox gpbMainChlCondCfg;
        private System.Windows.Forms.TextBox itxtBoxPrtTempLower;
        private System.Windows.Forms.TextBox itxtBoxPrtEngUpper;
        private System.Windows.Forms.TextBox itxtBoxPrtTempUpper;
        private System.Windows.Forms.Label stxtPrtTemptureLower;
        private System.Windows.Forms.Label stxtPrtTemptureUpper;
        private System.Windows.Forms.Label stxtPrtEngUper;
        private System.Windows.Forms.TextBox itxtBoxPrtCapUpper;
        private System.Windows.Forms.TextBox itxtBoxPrtCurrLower;
        private System.Windows.Forms.TextBox itxtBoxPrtCurrUpper;
        private System.Windows.Forms.TextBox itxtBoxPrtVoltUpper;
        private System.Windows.Forms.TextBox itxtBoxPrtVoltLower;
        private System.Windows.Forms.Label stxtPrtCapUper;
        private System.Windows.Forms.Label stxtPrtCurrLower;
        private System.Windows.Forms.Label stxtPrtCurrUper;
        private System.Windows.Forms.Label stxtPrtVoltLower;
        private System.Windows.Forms.Label stxtPrtVoltUper;
        private System.Windows.Forms.TextBox itxtBoxPrtCurrDiff;
        private System.Windows.Forms.TextBox itxtBoxPrtVoltDiff;
        private System.Windows.Forms.Label stxtPrtCurrDiff;
        private System.Windows.Forms.Label stxtPrtVoltDiff;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label stxtUnitVoltLow;
        private System.Windows.Forms.Label stxtUnitVolt;
        private System.Windows.Forms.Label stxtUnitCap;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label stxtUnitCurrLow;
        private System.Windows.Forms.Label stxtUnitCurrUpper;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label stxtUnitEng;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label stxtUnitVoltSingleUpper;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label stxtUnitVoltSingleLow;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox itxtBoxPrtVoltInspect;
        private System.Windows.Forms.Label stxtBoxPrtVoltInspect;
        private System.Windows.Forms.TextBox itxtBoxPrtOpenVoltLower;
        private System.Windows.Forms.Label stxtBoxPrtOpenVoltLower;
        private System.Windows.Forms.TextBox itxtBoxPrtOpenVoltUpper;
        private System.Windows.Forms.TextBox itxtBoxPrtSingleVoltLower;
        private System.Windows.Forms.Label stxtBoxPrtOpenVoltUpper;
        private System.Windows.Forms.Label stxtBoxPrtSingleVoltLower;
        private System.Windows.Forms.TextBox itxtBoxPrtSingleVoltUpper;
        private System.Windows.Forms.Label stxtBoxPrtSingleVoltUpper;
        private System.Windows.Forms.Button btnParamToStepType;
        /// <summary>
        /// The nominal capacity input is a TextBox, so its value arrives as text and must be parsed
        /// before any numeric use.
        /// </summary>
        private System.Windows.Forms.TextBox itxtNominalCapacity;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox itxtBoxRcrTime;
        private System.Windows.Forms.Label stxtRecordTime;
        private System.Windows.Forms.TextBox itxtBoxRcrVolt;
        private System.Windows.Forms.Label stxtRecordVolt;
        private System.Windows.Forms.Label stxtUnitCurrRecord;
        private System.Windows.Forms.TextBox itxtBoxRcrCurr;
        private System.Windows.Forms.Label stxtRecordCurr;
        private System.Windows.Forms.Label stxtUnitVoltRecord;
        private System.Windows.Forms.CheckBox cBoxRateStatic;
        private System.Windows.Forms.CheckBox CBoxRateDynamic;
        private System.Windows.Forms.GroupBox gpbRecordPrm;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabMainPage;
        private System.Windows.Forms.TabPage tabConstomVarPage;
        private System.Windows.Forms.TabPage tabDBCFilePage;
        private System.Windows.Forms.TabPage tabRTDataPage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnPrtParamToAll;
        private System.Windows.Forms.TextBox textBoxBarcode;
        private System.Windows.Forms.Label stxtBarcode;
        private System.Windows.Forms.TabPage tabRecordDataPage;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TabPage tabRecordDetailPage;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label stxtFileName;
        private System.Windows.Forms.TextBox itxtFileName;
        private System.Windows.Forms.TabControl tabControlFile;
        private System.Windows.Forms.TabPage tabPageFile;
        private System.Windows.Forms.TabPage tabPageDBC;
        private System.Windows.Forms.ColumnHeader InitParam;
        private System.Windows.Forms.GroupBox gpbParam;
        private System.Windows.Forms.Button btnSaveFile;
        private System.Windows.Forms.Button btnBindStepFile;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.TabPage tabPageProtect;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.TabPage tabNGParameter;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.CheckBox cBoxUpload;
        private System.Windows.Forms.TextBox itxtNDAPath;
        private System.Windows.Forms.Label stxtNDAPath;
        private System.Windows.Forms.ColumnHeader stepOption;
        private System.Windows.Forms.Button btnOpenNDAPath;
        private System.Windows.Forms.ColumnHeader stopDelayTime;
        private System.Windows.Forms.Label labelMaxChgVolt;
        private System.Windows.Forms.TextBox itxtMaxChgVolt;
        private System.Windows.Forms.Label labelMaxChgVoltUnit;
        private System.Windows.Forms.Button btnProfessPrt;
        private System.Windows.Forms.GroupBox gpbTemp;
        private System.Windows.Forms.TextBox itxtBoxTimeOut;
        private System.Windows.Forms.Label stxtTimeOut;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox itxtBoxTempUpper;
        private System.Windows.Forms.Label stxtTempUpper;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox itxtBoxWorkTemp;
        private System.Windows.Forms.Label stxtWorkTemp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnExpCSV;
        private System.Windows.Forms.ComboBox cmbMove;
        private System.Windows.Forms.ColumnHeader recordParam;
        private System.Windows.Forms.ColumnHeader prtParam;
        private System.Windows.Forms.ComboBox cmbBulidStyle;
        private System.Windows.Forms.TextBox itxtBoxRH;
        private System.Windows.Forms.Label stxtWorkRH;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox itxtBoxSettlingtime;
        private System.Windows.Forms.Label stxtDuration;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox itxtBoxRHUpper;
        private System.Windows.Forms.Label stxtRHUpper;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox itxtBoxTempLower;
        private System.Windows.Forms.Label stxtTempLower;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox itxtBoxRHLower;
        private System.Windows.Forms.Label stxtRHLower;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ColumnHeader prtAuxVolt;
        private System.Windows.Forms.ColumnHeader prtAuxTemp;
        private System.Windows.Forms.ColumnHeader prtVoltDiff;
        private System.Windows.Forms.ColumnHeader prtAuxVoltMin;
        private System.Windows.Forms.ColumnHeader prtAuxTempMin;
        private System.Windows.Forms.ColumnHeader prtCurrDiff;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        #endregion
    }
}
