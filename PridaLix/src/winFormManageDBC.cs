/*
 * Edits a list of bus signals (address, command ID, bit layout, scaling, multiplexing and write
 * message) together with the bus settings, then saves them as a DBC file or binds them to a step.
 * Two sets of state run side by side. The plain fields hold what the caller passed in and what is
 * bound to the step. The Tmp fields and m_vcMsgSubPack hold what the dialog shows and edits.
 * Signals enter the list from the step through TransDataToDlgVector, or from a file through
 * LoadDBCFile and TransMsgPackSToVector, and in-cell dropdowns and strCtrl_Leave change them. They
 * leave through BindToStepSession (working to bound) or SaveDBCFile (working to file through
 * TransVectorToDBCLines), and FresshDBCVarSession copies bound data back over the working data.
 * Grid rows and m_vcMsgSubPack entries match by index, and an entry flagged m_bSpaceRow stands for
 * the blank input row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Globalization;
namespace PridaLix
{
    public partial class winFormManageDBC : Form
    {
        #region 变量、私有变量
        #region gpbDBCPros中控件列定义
        /// <summary>
        /// These indexes are used directly with dataGridView.Columns[...], so they must match the
        /// order in which the designer creates the columns (Index, Address, CmdID ... Move).
        /// Inserting or reordering a designer column shifts every later index.
        /// </summary>
        private const int NEW_COL_INDEX = 0; //序号列
        /// <summary>
        /// The headers of these columns come from multLangMng in Load. NEW_COL_INDEX and
        /// NEW_COL_Move are not given language text there, so they keep their designer headers.
        /// </summary>
        private const int NEW_COL_ADDRESS = 1; //地址列
        private const int NEW_COL_CMDID = 2;
        private const int NEW_COL_MSG_NAME = 3; //报文名称
        private const int NEW_COL_SIG_NAME = 4; //信号名称
        private const int NEW_COL_MSG_BYTE = 5; //报文字节
        private const int NEW_COL_WATCH = 6; //监控
        private const int NEW_COL_MULTI_SWITCH = 7;  //标量开关
        private const int NEW_COL_SWITCH_VAL = 8; //开关值
        private const int NEW_COL_UPDATE_RATE = 9; //更新率
        private const int NEW_COL_ENDIAN = 10; //端序
        private const int NEW_COL_DATA_TYPE = 11; //数据类型
        private const int NEW_COL_SHOW_TYPE = 12; //显示类型
        private const int NEW_COL_START_BIT = 13; //起始位
        private const int NEW_COL_VALID_BIT = 14; //有效位
        private const int NEW_COL_UNIT = 15; //单位
        private const int NEW_COL_FACTOR = 16; //因子
        private const int NEW_COL_OFFSET = 17; //偏移
        private const int NEW_COL_WRITE = 18; //写
        private const int NEW_COL_WRITE_MSG = 19; //写报文
        private const int NEW_COL_Move = 20; //移动

        #endregion 
        #region 服务方法/成员      
        /// <summary>
        /// A value of -1 means no cell has been clicked yet.
        /// </summary>
        public int m_nRow = -1;//单词点击行
        public int m_nCol = -1;//单词点击值

        /// <summary>
        /// True while signals are bound to the step. BindToStepFile reads it to choose between
        /// binding and unbinding and flips it after a successful bind or an unbind. The constructor
        /// sets it from bHasLoadDBCFile.
        /// </summary>
        public bool m_bBindMode = true;

        /// <summary>
        /// bHasLoadDBCFile, strDBCPath and strDBCFullPath describe what is bound to the step. Only
        /// the constructor, BindToStepSession and the unbind branch of BindToStepFile assign them.
        /// </summary>
        public bool bHasLoadDBCFile; //是否已经加载标量文件

        public string strDBCPath; //标量文件路径
        public string strDBCFullPath;//标量文件全路径

        /// <summary>
        /// The Tmp counterparts describe the file or list currently shown. LoadDBCFile, SaveDBCFile
        /// and ClearCurrDBCList change only these, and FresshDBCVarSession resets them from the
        /// bound values.
        /// </summary>
        public bool bHasLoadDBCFileTmp; //是否已经加载标量文件

        public string strDBCPathTmp; //标量文件路径
        public string strDBCFullPathTmp;//标量文件全路径

        /// <summary>
        /// Source used by TransMsgPackSToVector.
        /// </summary>
        public MsgPackS m_MsgPackSTmp = new MsgPackS();
        /// <summary>
        /// Bus settings bound to the step. The constructor stores the object passed in. Later
        /// assignments to this field, as in BindToStepSession, do not reach the caller's variable,
        /// even though it was passed by ref.
        /// </summary>
        public DBCFilePros m_StDBCPros = new DBCFilePros(); // 标量文件属性

        /// <summary>
        /// Bus settings shown and edited. After the constructor or FresshDBCVarSession this is the
        /// same object as m_StDBCPros. LoadDBCFile, GetDBCProsFromCtrls and ClearCurrDBCList put a
        /// different object here.
        /// </summary>
        public DBCFilePros m_StDBCProsTmp = new DBCFilePros(); // 标量文件属性
        /// <summary>
        /// The last settings object written into the property controls. UpdateToShowDBCPros
        /// compares by reference, so a newly assigned object repaints the controls and the same
        /// object passed again does nothing. It starts null, so the first call paints once the
        /// dropdown items exist.
        /// </summary>
        private DBCFilePros m_StDBCProsShown = null; // 界面上显示的那一份

        /// <summary>
        /// The bus mode bound to the step. m_btsmbusdbcModeTmp is the mode shown, and
        /// TransDataToDlgVector, UpdateToShowDBCPros, GetDBCProsFromCtrls and the BusType line of a
        /// saved file read it.
        /// </summary>
        public TagBusType m_btsmbusdbcMode = TagBusType.eModeI2C; // 显示模式：I2C或SMBus

        public TagBusType m_btsmbusdbcModeTmp;

        /// <summary>
        /// strCtrl_Leave clears this at its start whenever a typed cell finishes, even when the row
        /// index is out of range.
        /// </summary>
        public bool m_bEditStatus; //编辑状态开关 True=开启；false=关闭

        public bool m_bReadOnly;

        public bool bHasCopy; //是否存在复制项，即“剪切板是否有项目”

        public bool m_bCtrl; //CTRL被按下
        public bool m_bShift; //shift被按下

        public bool m_bResetStepMode;//

        /// <summary>
        /// Set by cell edits in strCtrl_Leave and by the switch dropdown. Cleared after LoadDBCFile
        /// and after a successful SaveDBCFile, so it marks changes not yet written to a file.
        /// </summary>
        public bool m_bDBCFileEdit;
        public bool m_bGetBTSCPopedomCode;
        public EnumShowMode m_eShowMode;
        public ConstomVarS m_AddConstomVarS;
        public VirtualDBCSwitchVarS mvcDBCVirSwitchS;
        private MouseButtons m_MouseButton;

        //对话框类成员变量-----------------------
        //对话框类成员变量MsgSubPackTAdd
        public MsgSubPackTAddS m_MsgPackAddS; //数据包add数据
        /// <summary>
        /// Deep copy of the caller's data, filled in the constructor and edited in place of
        /// m_MsgPackAddS.
        /// </summary>
        public MsgSubPackTAddS m_MsgPackAddSTmp = new MsgSubPackTAddS(); //数据包add数据
        //对话框类成员变量MsgSubPackTAdd结束----------

        private int indexOfItemUnderMouseToDrag = -1;
        private int indexOfItemUnderMouseToDrop = -1;
        private int indexOfItemUnderMouseOver = -1;
        private Rectangle dragBoxFromMouseDown = Rectangle.Empty;
        /// <summary>
        /// -1 until a cell becomes current; m_lastRow keeps the previously current row.
        /// </summary>
        private int m_currRow = -1;
        /// <summary>
        /// LoadDBCFile, FresshDBCVarSession and ClearCurrDBCList set m_currRow back to -1, because
        /// after a rebuild the old index may name another signal or lie past the end.
        /// </summary>
        private int m_currClm = -1;
        private int m_lastRow = -1;

        /// <summary>
        /// Row indexes for multi-row selection, used with m_bCtrl and m_bShift.
        /// </summary>
        private List<int> m_vcRowCtrl = new List<int>();
        /// <summary>
        /// The names offered after the two fixed entries of the switch dropdown: dropdown index k
        /// of 2 or more maps to entry k - 2. editCombxSwitchItem fills it and
        /// ComboxSwitch_SelectedIndexChanged reads it, so it must not change while that dropdown is
        /// open.
        /// </summary>
        private List<string> m_vccomboxSwitchName = new List<string>();
        /// <summary>
        /// The grid's working list of signals, rebuilt by TransDataToDlgVector or
        /// TransMsgPackSToVector.
        /// </summary>
        public List<MsgSubPack> m_vcMsgSubPack = new List<MsgSubPack>();
        public List<MsgSubPack> m_vcMsgSubPackCtrl = new List<MsgSubPack>();
        public List<MsgSubPack> m_vcMsgSubPackTrans = new List<MsgSubPack>();
        /// <summary>
        /// Rows held for paste; bHasCopy tells whether it holds anything.
        /// </summary>
        public List<MsgSubPack> m_vcMsgSubPackCopy = new List<MsgSubPack>();

        /// <summary>
        /// Display strings offered for the data type column. The position of each entry is its
        /// place in the dropdown list.
        /// </summary>
        private string[] strDataTypeList = new string[] { "unsigned", "signed", "float", "double", "fixpoint", "string", "binary" }; //数据类型
        /// <summary>
        /// Display strings offered for the show type column, in dropdown order.
        /// </summary>
        private string[] strShowTypeList = new string[] { "normal", "hex", "binary" }; //显示类型

        #region 定义动态控件件对象
        /// <summary>
        /// One dropdown per editable column for the whole dialog. Each is moved over whichever cell
        /// is being edited, and showCmboxOnCell refills its items every time.
        /// </summary>
        private ComboBox combxSwitch = new ComboBox();
        private ComboBox cbxFreshRate = new ComboBox();
        private ComboBox cbxEndian = new ComboBox();
        private ComboBox cbxDataType = new ComboBox();        
        private ComboBox cbxShowType = new ComboBox();

        #endregion

        #region 界面颜色
        //背景色
        private Color m_clkCbxBackColor = Color.FromArgb(152, 251, 152); //设置动态下拉框的背景色：绿色
        private Color m_clkAlternatingRowsBackColor = Color.FromArgb(239, 239, 239); //交替行颜色： 浅灰色
        #endregion
        #endregion

        #region 界面控件
        private IContainer components;
        private DoubleBufferListView dataGridView;
        private ToolStripMenuItem menuItemCopy;
        private ToolStripMenuItem menuItemDel;
        private ToolStripMenuItem menuItemPaste;
        private ToolStripMenuItem menuItemSel;
        private ToolStripMenuItem menuItemUnSel;
        private ToolStripMenuItem menuItemSelAll;
        private ToolStripMenuItem menuItemUnSelAll;
        private ToolStripMenuItem menuItemInsert;
        private ContextMenuStrip menuOnList;
        private GroupBox gpbDBCPros;
        private Label stxtPort;
        private Label stxtBusType;
        private TextBox textBoxPort;
        private Label stxtNominalRate;
        private TextBox textBoxNominalRate;
        private ComboBox CombCRCSel;
        private Label stxtCRCFlag;
        private ComboBox CombTrafMode;
        private TextBox textBoxFlexibleRate;
        private Label stxtFlexibleRate;
        private Label stxtDBCFilePath;
        private Label label2;
        private TextBox textBoxInterval;
        private Label stxtInterval;
        private TextBox textDBCPath;
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn Address;
        private DataGridViewTextBoxColumn CmdID;
        private DataGridViewTextBoxColumn MsgName;
        private DataGridViewTextBoxColumn SignalName;
        private DataGridViewTextBoxColumn MsgSize;
        private DataGridViewCheckBoxColumn Watch;
        private DataGridViewTextBoxColumn Switch;
        private DataGridViewTextBoxColumn MultiVal;
        private DataGridViewTextBoxColumn FreshRate;
        private DataGridViewTextBoxColumn EnDian;
        private DataGridViewTextBoxColumn DataType;
        private DataGridViewTextBoxColumn ShowType;
        private DataGridViewTextBoxColumn StartBit;
        private DataGridViewTextBoxColumn ValidBit;
        private DataGridViewTextBoxColumn Unit;
        private DataGridViewTextBoxColumn Factor;
        private DataGridViewTextBoxColumn Offset;
        private DataGridViewCheckBoxColumn WriteFlag;
        private DataGridViewTextBoxColumn WriteMsg;
        private DataGridViewImageColumn Move;
        private ComboBox cBxPullRes;
        private Label labelPullRes;
        private ComboBox cBxPortVolt;
        private Label labelPortVolt;
        #endregion
        #endregion

        #region Windows:初始化
        /// <summary>
        /// Parameters passed by ref are stored in fields. The dialog keeps the caller's references,
        /// except for msgSubPackTAddS, whose contents are copied into m_MsgPackAddSTmp.
        /// </summary>
        public winFormManageDBC(ConstomVarS addConstomVarS, ref MsgSubPackTAddS msgSubPackTAddS, ref DBCFilePros mStDBCPros,
            EnumShowMode eShowMode, bool bGetBTSCPopedomCode, string strDBCFilePath, string strDBCFullPathIn, bool bHasLoadDBCFileIn, bool bRestStepMode, ref TagBusType btSmbusDBCMode,
            ref VirtualDBCSwitchVarS vcDBCVirSwitchS, bool bReadOnly = false)
        {
            // InitializeComponent must run first, because dataGridView and the other controls used
            // below are created there.
            InitializeComponent();

            m_bReadOnly = bReadOnly;

            //清除数据
            m_vcRowCtrl.Clear();
            // The lists are emptied so each dialog instance starts without rows left from earlier
            // use.
            m_vcMsgSubPack.Clear();
            m_vcMsgSubPackTrans.Clear();
            m_vcMsgSubPackCopy.Clear();
            m_vcMsgSubPackCtrl.Clear();

            // Stored before the checks below, which read it to decide whether to lock the grid.
            m_bResetStepMode = bRestStepMode;

            // Read-only mode locks grid editing here; the property fields are disabled later, in
            // Load.
            if (m_bReadOnly) // 设为只读
            {
                dataGridView.ReadOnly = true;
            }

            // Reset-step mode forces read-only even when bReadOnly was passed as false.
            if (m_bResetStepMode)
            {
                m_bReadOnly = true;
                dataGridView.ReadOnly = true;
            }
            m_eShowMode = eShowMode;
            m_bGetBTSCPopedomCode = bGetBTSCPopedomCode;

            // These are stored before the Tmp snapshot just below copies them. Swapping the two
            // blocks would copy the fields' default values instead.
            strDBCPath = strDBCFilePath;
            strDBCFullPath = strDBCFullPathIn;
            bHasLoadDBCFile = bHasLoadDBCFileIn;

            m_btsmbusdbcMode = btSmbusDBCMode;

            // Snapshot of the path, load flag and bus mode. The working copies can change while
            // the originals keep the values passed in.
            strDBCPathTmp = strDBCPath;
            strDBCFullPathTmp = strDBCFullPath;
            bHasLoadDBCFileTmp = bHasLoadDBCFile;
            m_btsmbusdbcModeTmp = m_btsmbusdbcMode;

            m_AddConstomVarS = addConstomVarS;  //放于 init后，因为InitializeComponent（）里对combxBusType.SelectedIndex赋值，促发相关操作
            m_MsgPackAddS = msgSubPackTAddS;  //放于 init后，因为InitializeComponent（）里对combxBusType.SelectedIndex赋值，促发相关操作
            // All editing works on this deep copy. m_MsgPackAddS keeps the caller's contents while
            // the dialog changes m_MsgPackAddSTmp.
            m_MsgPackAddS.CopyDeep(ref m_MsgPackAddSTmp);

            mvcDBCVirSwitchS = vcDBCVirSwitchS;

            // Both fields now refer to the same DBCFilePros object. They part only when a
            // different object is assigned to m_StDBCProsTmp.
            m_StDBCPros = mStDBCPros;
            m_StDBCProsTmp = m_StDBCPros;

            // Bind mode simply follows whether a signal file was already loaded.
            if (bHasLoadDBCFile)
            {
                m_bBindMode = true;
            }
            else
            {
                m_bBindMode = false;
            }
            //将对话框类成员变量MsgSubPackT转存到对话框类成员变量m_vcMsgSubPack
            TransDataToDlgVector();
        }
        #endregion

        //临时读取更改前数据
        private bool TransDataToDlgVector() //for m_MsgPackAddS
        {
            // The list is emptied first, so rows from before, the blank input row included, are
            // dropped. The grid itself is not touched here, so a refresh has to follow.
            m_vcMsgSubPack.Clear();
            // Rebuilds m_vcMsgSubPack from the deep copy m_MsgPackAddSTmp, not from the caller's
            // object. Signals repeated across sub-packs are kept only once, with the first
            // occurrence winning. Duplicate checking compares against every signal kept so far, so
            // cost grows with the square of the signal count.
            for (int i = 0; i < (from p in m_MsgPackAddSTmp.m_vcMsgSubPackTAdds select p).Count(); i++)
            {
                for (int j = 0; j < (from p in m_MsgPackAddSTmp.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT select p).Count(); j++)
                {
                    MsgSubPack tmpMsgSubPackVar = new MsgSubPack();
                    // The conversion depends on the bus mode, so m_btsmbusdbcModeTmp must already
                    // be set before this runs. The constructor assigns it before calling here.
                    tmpMsgSubPackVar.ResverSubPackTToPack(m_MsgPackAddSTmp.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j], m_btsmbusdbcModeTmp);
                    // The switch name is a fixed char buffer padded with '\0'. It only counts as a
                    // real switch once the padding is trimmed; a buffer of nothing but '\0' leaves
                    // m_bHasSwitch unchanged.
                    string strT = new string(tmpMsgSubPackVar.m_vcSwitchName);
                    if ((strT.Trim('\0')) != "")
                    {
                        tmpMsgSubPackVar.m_bHasSwitch = true;
                    }

                    // Every loaded signal starts out watched, whatever the stored state was.
                    tmpMsgSubPackVar.m_bWatch = true;

                    bool bSameFlag = false;
                    for (int k = 0; k < (from p in m_vcMsgSubPack select p).Count(); k++)
                    {
                        if (tmpMsgSubPackVar.bIsSame(m_vcMsgSubPack[k]))
                        {
                            bSameFlag = true;
                            break;
                        }
                    }
                    if (bSameFlag == false)
                    {
                        m_vcMsgSubPack.Add(tmpMsgSubPackVar);
                    }
                }
            }
            // Always returns true, even when the source holds no sub-packs.
            return true;
        }

        /// <summary>
        /// Rebuilds m_vcMsgSubPack from m_MsgPackSTmp. Each signal is added once, using bIsSame for
        /// duplicate checks. A signal with m_btToWrite == 1 also pulls in the multiplexed signals
        /// it switches, so a writable switch always arrives with its dependants.
        /// </summary>
        private bool TransMsgPackSToVector() //for m_MsgPackS
        {
            m_vcMsgSubPack.Clear();
            // The pack count is read once. Each inner count is evaluated again on every pass of
            // its loop.
            int nPackCount = (from p in m_MsgPackSTmp.m_vcMsgPack select p).Count();
            for (int i = 0; i < nPackCount; i++)
            {
                for (int j = 0; j < (from p in m_MsgPackSTmp.m_vcMsgPack[i].m_vcMsgSubPack select p).Count(); j++)
                {
                    MsgSubPack curSubPack = m_MsgPackSTmp.m_vcMsgPack[i].m_vcMsgSubPack[j];

                    bool bSameFlag = false;
                    for (int k = 0; k < (from p in m_vcMsgSubPack select p).Count(); k++)
                    {
                        if (curSubPack.bIsSame(m_vcMsgSubPack[k]))
                        {
                            bSameFlag = true;
                            break;
                        }
                    }
                    if (bSameFlag == false)
                    {
                        // The signal is copied into a new object, so edits in the grid change the
                        // dialog's list and not the objects held in m_MsgPackSTmp.
                        MsgSubPack newSubPack = new MsgSubPack();
                        newSubPack.Copy(curSubPack);
                        m_vcMsgSubPack.Add(newSubPack);
                    }

                    // Only the multiplexed-signal gathering is skipped here. The current signal
                    // itself has already been added above, so non-writable signals still appear in
                    // the list.
                    if (curSubPack.m_btToWrite != 1)
                    {
                        continue;
                    }

                    //可写信号：将以其为开关的复用信号一并加入
                    string strSwitchName = new string(curSubPack.m_vcchName);

                    //同一报文中后续的复用信号
                    for (int n = j; n < (from p in m_MsgPackSTmp.m_vcMsgPack[i].m_vcMsgSubPack select p).Count(); n++)
                    {
                        // strSwitchName comes from the raw name buffer, padding included, and is
                        // compared with the raw switch-name buffer, so '\0' padding counts in the
                        // match. The outer loops add every signal anyway, so these scans change
                        // only the order: matching dependants are placed right after their
                        // writable signal. Example: pack 0 holds A (writable, value 2) then X, and
                        // pack 1 holds B (switch A, value 2). The list becomes A, B, X rather than
                        // A, X, B.
                        MsgSubPack muxSubPack = m_MsgPackSTmp.m_vcMsgPack[i].m_vcMsgSubPack[n];
                        // A multiplex value of 0 marks a signal with no switch, so it is never
                        // gathered. A signal is gathered only when its switch name equals this
                        // signal's name and its multiplex value equals this signal's own. For
                        // example, if the switch has value 2, only dependants with value 2 are
                        // taken, and those with 1 or 3 are left out.
                        if (muxSubPack.m_dwMultiPlexValue > 0
                            && new string(muxSubPack.m_vcSwitchName).Equals(strSwitchName)
                            && curSubPack.m_dwMultiPlexValue == muxSubPack.m_dwMultiPlexValue)
                        {
                            bool bMuxSame = false;
                            for (int k = 0; k < (from p in m_vcMsgSubPack select p).Count(); k++)
                            {
                                if (muxSubPack.bIsSame(m_vcMsgSubPack[k]))
                                {
                                    bMuxSame = true;
                                    break;
                                }
                            }
                            if (bMuxSame == false)
                            {
                                MsgSubPack newSubPack = new MsgSubPack();
                                newSubPack.Copy(muxSubPack);
                                m_vcMsgSubPack.Add(newSubPack);
                            }
                        }
                    }

                    //当前及后续报文中的复用信号
                    for (int r = i; r < nPackCount; r++)
                    {
                        // This scan covers pack i again from its first signal, plus every later
                        // pack, so it overlaps the scan above. The bIsSame check keeps each
                        // dependant once. Packs before i are not searched here, but their signals
                        // were already added by the outer loop.
                        for (int s = 0; s < (from p in m_MsgPackSTmp.m_vcMsgPack[r].m_vcMsgSubPack select p).Count(); s++)
                        {
                            MsgSubPack muxSubPack = m_MsgPackSTmp.m_vcMsgPack[r].m_vcMsgSubPack[s];
                            if (muxSubPack.m_dwMultiPlexValue > 0
                                && new string(muxSubPack.m_vcSwitchName).Equals(strSwitchName)
                                && curSubPack.m_dwMultiPlexValue == muxSubPack.m_dwMultiPlexValue)
                            {
                                bool bMuxSame = false;
                                for (int k = 0; k < (from p in m_vcMsgSubPack select p).Count(); k++)
                                {
                                    if (muxSubPack.bIsSame(m_vcMsgSubPack[k]))
                                    {
                                        bMuxSame = true;
                                        break;
                                    }
                                }
                                if (bMuxSame == false)
                                {
                                    MsgSubPack newSubPack = new MsgSubPack();
                                    newSubPack.Copy(muxSubPack);
                                    m_vcMsgSubPack.Add(newSubPack);
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        #region 显示对话框
        private void winFormMangeDBC_Load(object sender, EventArgs e)
        {
            // Runs first, so the dropdowns already sit in dataGridView.Controls before anything
            // below shows or hides them.
            initDynamicCtrls();//初始化一些动态的列表

            #region 界面显示
            // In reset-step mode only the transfer mode box is disabled. Because of the else, the
            // other property fields stay enabled even though m_bReadOnly was set true in the
            // constructor.
            if (m_bResetStepMode == true)
            {
                CombTrafMode.Enabled = false;
            }
            else if (m_bReadOnly)
            {
                // A read-only view disables every property field, so no value on the form can be
                // changed.
                textDBCPath.Enabled = false;
                CombCRCSel.Enabled = false;
                CombTrafMode.Enabled = false;
                cBxPortVolt.Enabled = false;
                cBxPullRes.Enabled = false;
                textBoxPort.Enabled = false;
                textBoxNominalRate.Enabled = false;
                textBoxFlexibleRate.Enabled = false;
                textBoxInterval.Enabled = false;
            }

            // Each list is cleared before being filled, so a repeated Load does not duplicate
            // entries. The empty first item lets the box show no selection.
            CombCRCSel.Items.Clear();
            CombCRCSel.Items.Add("");
            // CRC8 sits at position 1, the value GetDBCProsFromCtrls saves as m_btCRCType.
            // Position 0 is the empty entry.
            CombCRCSel.Items.Add("CRC8");

            CombTrafMode.Items.Clear();
            CombTrafMode.Items.Add("");
            // Positions matter here. UpdateToShowDBCPros selects 1 for SMBus and 2 for I2C, and it
            // returns early while fewer than three items exist, so it paints nothing until these
            // lines have run.
            CombTrafMode.Items.Add("SMBus");
            CombTrafMode.Items.Add("I2C");

            cBxPortVolt.Items.Clear();
            // GetDBCProsFromCtrls stores the selected position, not the text, as m_btPortVolt:
            // 1.8V is 0 and 3.3V is 3.
            cBxPortVolt.Items.Add("1.8V");
            cBxPortVolt.Items.Add("2.5V");
            cBxPortVolt.Items.Add("2.8V");
            cBxPortVolt.Items.Add("3.3V");

            cBxPullRes.Items.Clear();
            // Stored by position as m_btPullRes, so Open is 3. With nothing selected, ePullInvalid
            // is stored instead.
            cBxPullRes.Items.Add("1.5k");
            cBxPullRes.Items.Add("2.2k");
            cBxPullRes.Items.Add("3.0k");
            cBxPullRes.Items.Add("Open");
            #endregion

            #region 多语言
            //--------------------GroupBox:标量文件------
            stxtBusType.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCProsBusType);
            stxtInterval.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCProsInterval);
            stxtPort.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCProsPort);
            stxtNominalRate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCProsNominalRate);
            stxtFlexibleRate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCProsFlexibleRate);
            labelPortVolt.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCProsPortVolt);
            labelPullRes.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCProsPullRes);
            stxtCRCFlag.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCProsCRCFlag);
            stxtDBCFilePath.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCFilePath);

            //--------右键菜单
            menuItemCopy.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Copy);
            menuItemPaste.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Paste);
            menuItemDel.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_DeleteData);//右键菜单："删除"
            menuItemInsert.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Insert);
            menuItemSel.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Sel);
            menuItemUnSel.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_UnSel);
            menuItemSelAll.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_SelAll);
            menuItemUnSelAll.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_UnSelAll);

            //--------列名
            //新增列
            dataGridView.Columns[NEW_COL_ADDRESS].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CmdAddress);
            dataGridView.Columns[NEW_COL_ADDRESS].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_CMDID].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_CmdID);
            dataGridView.Columns[NEW_COL_CMDID].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView.Columns[NEW_COL_MSG_NAME].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_Message);
            dataGridView.Columns[NEW_COL_MSG_NAME].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView.Columns[NEW_COL_SIG_NAME].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCName);
            dataGridView.Columns[NEW_COL_SIG_NAME].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView.Columns[NEW_COL_MSG_BYTE].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_ByteSize);
            dataGridView.Columns[NEW_COL_MSG_BYTE].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView.Columns[NEW_COL_MULTI_SWITCH].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_MultiPlex);
            dataGridView.Columns[NEW_COL_MULTI_SWITCH].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_SWITCH_VAL].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_MultiPlexValue);
            dataGridView.Columns[NEW_COL_SWITCH_VAL].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_UPDATE_RATE].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_FreshRate);
            dataGridView.Columns[NEW_COL_UPDATE_RATE].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_ENDIAN].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_EnDian);
            dataGridView.Columns[NEW_COL_ENDIAN].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_DATA_TYPE].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCDataType);
            dataGridView.Columns[NEW_COL_DATA_TYPE].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_START_BIT].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_StartBit);
            dataGridView.Columns[NEW_COL_START_BIT].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_VALID_BIT].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_ValidBit);
            dataGridView.Columns[NEW_COL_VALID_BIT].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_UNIT].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_Unit);
            dataGridView.Columns[NEW_COL_UNIT].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_FACTOR].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_Factor);
            dataGridView.Columns[NEW_COL_FACTOR].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_OFFSET].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_Offset);
            dataGridView.Columns[NEW_COL_OFFSET].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_WRITE].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_Write);
            dataGridView.Columns[NEW_COL_WRITE].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns[NEW_COL_WRITE_MSG].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_WriteMsg);
            dataGridView.Columns[NEW_COL_WRITE_MSG].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            ////原有列
            dataGridView.Columns[NEW_COL_WATCH].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_Watch);
            dataGridView.Columns[NEW_COL_WATCH].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView.Columns[NEW_COL_SHOW_TYPE].HeaderText = multLangMng.GetLangStr(EnumLangID.BuildTest_ShowType);
            dataGridView.Columns[NEW_COL_SHOW_TYPE].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // The alignment is set at three levels so both headers and cells are centred whatever
            // a column sets on its own.
            dataGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // Header BackColor only takes effect while visual styles are off for headers.
            dataGridView.EnableHeadersVisualStyles = false;
            dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;

            #endregion
            // The dropdowns are hidden before the grid is filled, so none is left over a cell from
            // an earlier display.
            hideDynamicCtrls();
            // The message name column starts hidden. ShowNoMsgNameColumns runs after this and
            // decides, from the data before the change, whether it is shown. Swapping these two
            // lines would make it always hidden.
            dataGridView.Columns[NEW_COL_MSG_NAME].Visible = false;
            //调用显示 前面检查更改前数据 是否存在  不存在添加此列
            ShowNoMsgNameColumns();
            // The grid is filled last, after headers, styles and dropdowns are ready.
            FreshFormMangeDBCList();
        }

        /// <summary>
        /// Sets up the five in-cell dropdowns. Each one is hosted in dataGridView.Controls, so it
        /// is positioned in grid coordinates, and it stays hidden until a cell of its column needs
        /// editing. Each call adds the event handlers again, so this is run once, from Load.
        /// </summary>
        private void initDynamicCtrls()
        {
            #region combxSwitch(标量开关)

            // The items start empty, because showCmboxOnCell fills them each time the box opens.
            combxSwitch.Items.Clear();  //清空下拉列表
            combxSwitch.Text = "";
            combxSwitch.BringToFront();//最前显示
            combxSwitch.BackColor = m_clkCbxBackColor; //设置动态下拉框的背景色
            combxSwitch.DropDownStyle = ComboBoxStyle.DropDownList; //采用“只读”，将无法直接输入，只能从下拉列表中选择
            // With OwnerDrawFixed the items are painted only by the DrawItem handler attached
            // below. Without that handler the list would show no text.
            combxSwitch.DrawMode = DrawMode.OwnerDrawFixed;
            // Leave is shared by all five dropdowns, and so is KeyDown; only SelectedIndexChanged
            // and DrawItem are per column.
            combxSwitch.Leave += new EventHandler(ComboxCtrl_Leave);
            combxSwitch.SelectedIndexChanged += new EventHandler(ComboxSwitch_SelectedIndexChanged);            
            combxSwitch.KeyDown += new KeyEventHandler(this.cmbBox_KeyDown);
            combxSwitch.DrawItem += new DrawItemEventHandler(this.cmboxSwitch_DrawItem);

            // As a child of the grid, the box takes Bounds in the grid's client coordinates, the
            // same coordinates GetCellDisplayRectangle returns.
            dataGridView.Controls.Add(combxSwitch);
            combxSwitch.Visible = false;
            #endregion


            #region cbxFreshRate(刷新率)/
            // Same setup as combxSwitch; only its change and draw handlers are its own.
            cbxFreshRate.Items.Clear();  //清空下拉列表
            cbxFreshRate.Text = "";
            cbxFreshRate.BringToFront();//最前显示

            cbxFreshRate.BackColor = m_clkCbxBackColor; //设置动态下拉框的背景色
            cbxFreshRate.DropDownStyle = ComboBoxStyle.DropDownList; //采用“只读”，将无法直接输入，只能从下拉列表中选择

            cbxFreshRate.DrawMode = DrawMode.OwnerDrawFixed;
            cbxFreshRate.Leave += new EventHandler(ComboxCtrl_Leave);
            cbxFreshRate.SelectedIndexChanged += new EventHandler(ComboxFreshRate_SelectedIndexChanged);            
            cbxFreshRate.KeyDown += new KeyEventHandler(this.cmbBox_KeyDown);
            cbxFreshRate.DrawItem += new DrawItemEventHandler(this.cmboxFreshRate_DrawItem);

            dataGridView.Controls.Add(cbxFreshRate);
            cbxFreshRate.Visible = false;
            #endregion

            #region cbxEndian

            // Holds the two endian strings from getCmboxStrList. Its position lines up with
            // m_btDataMode, because editCbxEndianItem passes that value as the selection.
            cbxEndian.Items.Clear();  //清空下拉列表
            cbxEndian.Text = "";
            cbxEndian.BringToFront();//最前显示
            cbxEndian.BackColor = m_clkCbxBackColor; //设置动态下拉框的背景色
            cbxEndian.DropDownStyle = ComboBoxStyle.DropDownList; //采用“只读”，将无法直接输入，只能从下拉列表中选择
            cbxEndian.DrawMode = DrawMode.OwnerDrawFixed;

            cbxEndian.Leave += new EventHandler(ComboxCtrl_Leave);
            cbxEndian.SelectedIndexChanged += new EventHandler(ComboxEndian_SelectedIndexChanged);            
            cbxEndian.KeyDown += new KeyEventHandler(this.cmbBox_KeyDown);
            cbxEndian.DrawItem += new DrawItemEventHandler(this.cmboxEndian_DrawItem);

            dataGridView.Controls.Add(cbxEndian);
            cbxEndian.Visible = false;
            #endregion

            #region cbxDatType
            // Its positions line up with the numeric value of m_btDataType, because
            // editCbxDataTypeItem passes (int)m_btDataType as the selection index into
            // strDataTypeList.
            cbxDataType.Items.Clear();  //清空下拉列表
            cbxDataType.Text = "";
            cbxDataType.BringToFront();//最前显示

            cbxDataType.BackColor = m_clkCbxBackColor; //设置动态下拉框的背景色
            cbxDataType.DropDownStyle = ComboBoxStyle.DropDownList; //采用“只读”，将无法直接输入，只能从下拉列表中选择

            cbxDataType.DrawMode = DrawMode.OwnerDrawFixed;

            cbxDataType.Leave += new EventHandler(ComboxCtrl_Leave);
            cbxDataType.SelectedIndexChanged += new EventHandler(ComboxDataType_SelectedIndexChanged);            
            cbxDataType.KeyDown += new KeyEventHandler(this.cmbBox_KeyDown);
            cbxDataType.DrawItem += new DrawItemEventHandler(this.cmboxDataType_DrawItem);

            dataGridView.Controls.Add(cbxDataType);
            cbxDataType.Visible = false;
            #endregion

            #region cbxShowType
            // Its positions line up with m_btShowType: 0 normal, 1 hex, 2 binary.
            cbxShowType.Items.Clear();  //清空下拉列表
            cbxShowType.Text = "";
            cbxShowType.BringToFront();//最前显示
            cbxShowType.BackColor = m_clkCbxBackColor; //设置动态下拉框的背景色
            cbxShowType.DropDownStyle = ComboBoxStyle.DropDownList; //采用“只读”，将无法直接输入，只能从下拉列表中选择
            cbxShowType.DrawMode = DrawMode.OwnerDrawFixed;

            cbxShowType.Leave += new EventHandler(ComboxCtrl_Leave);
            cbxShowType.SelectedIndexChanged += new EventHandler(ComboxShowType_SelectedIndexChanged);            
            cbxShowType.KeyDown += new KeyEventHandler(this.cmbBox_KeyDown);
            cbxShowType.DrawItem += new DrawItemEventHandler(this.cmboxShowType_DrawItem);
            dataGridView.Controls.Add(cbxShowType);
            cbxShowType.Visible = false;

            #endregion
        }

        #endregion
    
        #region 标量文件的加载、保存与绑定
        /// <summary>
        /// Reads a DBC file into the dialog's working list, with its bus settings, and shows it.
        /// </summary>
        public bool LoadDBCFile(string strFile)
        {
            // Any open dropdown is hidden first, because the rows it covers are about to be
            // replaced.
            hideDynamicCtrls();
            MsgPackS msgPackS = new MsgPackS();
            // On failure nothing in the dialog changes. strFile is passed by ref, so the path
            // stored below is whatever LoadFromDBCFile leaves in it.
            if (!msgPackS.LoadFromDBCFile(ref strFile))
            {
                return false;
            }
            // Only the working fields change. The bound list, mode, settings and paths stay as
            // they were until BindToStepSession runs.
            m_MsgPackSTmp = msgPackS;
            m_StDBCProsTmp = msgPackS.m_StDBCFilePros;
            m_StDBCProsTmp.chDBCFilePath = strFile.ToArray();
            m_btsmbusdbcModeTmp = msgPackS.m_btTrafMode;
            strDBCPathTmp = strFile;
            strDBCFullPathTmp = strFile;
            bHasLoadDBCFileTmp = true;
            TransMsgPackSToVector();
            // The row selections are cleared because the old indexes no longer point at the same
            // signals.
            m_vcRowCtrl.Clear();
            m_currRow = -1;
            m_bDBCFileEdit = false;
            FreshFormMangeDBCList();
            return true;
        }

        /// <summary>
        /// Writes the working list and the bus settings as a DBC file that LoadDBCFile reads back.
        /// With eMenuCmd_SaveDbcAs, or without a .dbc path, the file is chosen in a dialog opened
        /// at strRootPath. Returns false when the check fails, the dialog is cancelled or the file
        /// cannot be written.
        /// </summary>
        public bool SaveDBCFile(byte btAction, bool bCheckParam, string strFilePath, string strRootPath, ref string strFullPathOut)
        {
            hideDynamicCtrls();
            // With bCheckParam false the list is written without running CheckParam.
            if (bCheckParam && !CheckParam())
            {
                return false;
            }
            string strPath = strFilePath;
            // EndsWith is case-sensitive here, so a path ending in .DBC also goes through the
            // dialog, as does any path without that suffix.
            if (btAction == (byte)EnumMenuCmd.eMenuCmd_SaveDbcAs || !strPath.EndsWith(".dbc"))
            {
                SaveFileDialog saveDlg = new SaveFileDialog();
                saveDlg.Filter = "DBC(*.dbc)|*.dbc";
                saveDlg.InitialDirectory = strRootPath;
                // The dialog opens in strRootPath with the current file name filled in, and the
                // path the user chooses replaces strPath.
                saveDlg.FileName = System.IO.Path.GetFileName(strPath);
                if (saveDlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                strPath = saveDlg.FileName;
            }
            // The controls are read into a new m_StDBCProsTmp before the lines are built, so the
            // saved bus attributes are the ones on screen.
            GetDBCProsFromCtrls();
            try
            {
                // WriteAllLines creates or overwrites the file. Any exception is shown to the
                // user, and none of the fields below change.
                System.IO.File.WriteAllLines(strPath, TransVectorToDBCLines());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            // After a successful write the saved file becomes the working file. The Tmp path
            // fields, the path text box and the edit flag follow it, while the bound fields stay
            // as they were.
            strDBCPathTmp = strPath;
            strDBCFullPathTmp = strPath;
            bHasLoadDBCFileTmp = true;
            m_StDBCProsTmp.chDBCFilePath = strPath.ToArray();
            textDBCPath.Text = strPath;
            m_bDBCFileEdit = false;
            strFullPathOut = strPath;
            return true;
        }

        /// <summary>
        /// Binds the watched signals to the step file, or unbinds them when they are bound.
        /// </summary>
        public void BindToStepFile()
        {
            hideDynamicCtrls();
            if (!m_bBindMode)
            {
                // If binding fails, m_bBindMode stays false and nothing bound changes.
                if (BindToStepSession())
                {
                    m_bBindMode = true;
                }
            }
            else
            {
                // Unbinding empties the bound signal list and the virtual switches and clears the
                // bound path and flag. The list shown and the Tmp fields are untouched, so the
                // same signals can be bound again.
                m_MsgPackAddS.m_vcMsgSubPackTAdds.Clear();
                mvcDBCVirSwitchS.m_vcVirtualDBCSwitchS.Clear();
                bHasLoadDBCFile = false;
                strDBCPath = "";
                strDBCFullPath = "";
                m_bBindMode = false;
            }
        }

        /// <summary>
        /// Puts the watched signals, the bus mode and settings and the file path into the step's
        /// (the caller's) objects. Returns false, changing nothing, when a watched row has no name.
        /// </summary>
        public bool BindToStepSession()
        {
            hideDynamicCtrls();
            // The controls are read first, so the bound settings include what is currently on
            // screen.
            GetDBCProsFromCtrls();
            if (!TransMsgToMsgPackAdd())
            {
                return false;
            }
            // A deep copy from working to bound, the reverse of the constructor's copy. Later
            // edits do not reach the bound data until this runs again.
            m_MsgPackAddSTmp.CopyDeep(ref m_MsgPackAddS);
            m_btsmbusdbcMode = m_btsmbusdbcModeTmp;
            // After this, m_StDBCPros and m_StDBCProsTmp refer to the same object again.
            m_StDBCPros = m_StDBCProsTmp;
            strDBCPath = strDBCPathTmp;
            strDBCFullPath = strDBCFullPathTmp;
            // An empty conversion result leaves the step marked as having no file loaded.
            bHasLoadDBCFile = m_MsgPackAddS.m_vcMsgSubPackTAdds.Count > 0;
            return true;
        }

        /// <summary>
        /// Shows again what is bound to the step: its signals, bus mode, settings and path.
        /// </summary>
        public void FresshDBCVarSession()
        {
            hideDynamicCtrls();
            // Bound data overwrites the working copy, so any edits not yet bound are dropped.
            m_MsgPackAddS.CopyDeep(ref m_MsgPackAddSTmp);
            m_btsmbusdbcModeTmp = m_btsmbusdbcMode;
            m_StDBCProsTmp = m_StDBCPros;
            strDBCPathTmp = strDBCPath;
            strDBCFullPathTmp = strDBCFullPath;
            bHasLoadDBCFileTmp = bHasLoadDBCFile;
            // TransDataToDlgVector converts with m_btsmbusdbcModeTmp, which is why the mode is
            // restored a few lines above, before this call.
            TransDataToDlgVector();
            m_vcRowCtrl.Clear();
            m_currRow = -1;
            FreshFormMangeDBCList();
        }

        /// <summary>
        /// Empties the list and forgets the file shown; what is bound to the step stays.
        /// </summary>
        public void ClearCurrDBCList()
        {
            hideDynamicCtrls();
            m_vcMsgSubPack.Clear();
            m_vcRowCtrl.Clear();
            m_currRow = -1;
            m_MsgPackSTmp = new MsgPackS();
            m_StDBCProsTmp = new DBCFilePros();
            // With eModeInvalid, UpdateToShowDBCPros selects no transfer mode, and a later save
            // writes an empty BusType.
            m_btsmbusdbcModeTmp = TagBusType.eModeInvalid;
            strDBCPathTmp = "";
            strDBCFullPathTmp = "";
            bHasLoadDBCFileTmp = false;
            FreshFormMangeDBCList();
        }

        /// <summary>
        /// The number of watched signal rows.
        /// </summary>
        public int GetWatchCount()
        {
            // Rows flagged m_bSpaceRow are left out whatever their m_bWatch value.
            return m_vcMsgSubPack.Count(p => !p.m_bSpaceRow && p.m_bWatch);
        }

        // 界面上的总线参数存入新的 m_StDBCProsTmp (不改动已绑定到工步的那一份)
        private void GetDBCProsFromCtrls()
        {
            // Starts from the current working values, so a field whose text does not parse, or a
            // box with nothing selected, keeps its previous value.
            DBCFilePros stDBCPros = new DBCFilePros();
            stDBCPros.m_StDBCPros = m_StDBCProsTmp.m_StDBCPros;
            stDBCPros.chDBCFilePath = m_StDBCProsTmp.chDBCFilePath;
            // The transfer mode comes from m_btsmbusdbcModeTmp, not from the selection in
            // CombTrafMode.
            stDBCPros.m_StDBCPros.m_btTrafMode = m_btsmbusdbcModeTmp;
            uint u32 = 0;
            if (uint.TryParse(textBoxPort.Text.Trim(), out u32))
            {
                // In the default unchecked context the cast keeps only the low 8 bits, so a port
                // typed as 300 is stored as 44. The interval is cast the same way.
                stDBCPros.m_StDBCPros.m_btPortNo = (byte)u32;
            }
            if (uint.TryParse(textBoxNominalRate.Text.Trim(), out u32))
            {
                stDBCPros.m_StDBCPros.dwNominalRate = u32;
            }
            if (uint.TryParse(textBoxFlexibleRate.Text.Trim(), out u32))
            {
                stDBCPros.m_StDBCPros.dwFlexibleRate = u32;
            }
            if (uint.TryParse(textBoxInterval.Text.Trim(), out u32))
            {
                stDBCPros.m_StDBCPros.m_btInterval = (byte)u32;
            }
            if (cBxPortVolt.SelectedIndex >= 0)
            {
                stDBCPros.m_StDBCPros.m_btPortVolt = (byte)cBxPortVolt.SelectedIndex;
            }
            // Unlike the port voltage and CRC boxes, no pull-resistor selection stores
            // ePullInvalid instead of keeping the old value.
            stDBCPros.m_StDBCPros.m_btPullRes = (cBxPullRes.SelectedIndex >= 0) ? (byte)cBxPullRes.SelectedIndex : (byte)TagBusResPullType.ePullInvalid;
            if (CombCRCSel.SelectedIndex >= 0)
            {
                stDBCPros.m_StDBCPros.m_btCRCType = (byte)CombCRCSel.SelectedIndex;
            }
            m_StDBCProsTmp = stDBCPros;
        }

        // 总线参数显示到界面: 只在换了一份参数时写入，界面上正在改的值不被刷新掉
        private void UpdateToShowDBCPros(bool bHasLoad, DBCFilePros stDBCPros)
        {
            // 下拉项在 Load 里才填入
            if (ReferenceEquals(stDBCPros, m_StDBCProsShown) || CombTrafMode.Items.Count < 3)
            {
                return;
            }
            // The object is recorded before the controls are written, so a repeat call with the
            // same object leaves the fields the user is editing alone.
            m_StDBCProsShown = stDBCPros;
            DBCPros stPros = stDBCPros.m_StDBCPros;
            // 下拉框只有 SMBus 和 I2C, 其他总线不选, 以免改掉总线类型
            if (m_btsmbusdbcModeTmp == TagBusType.eModeSMBus)
            {
                CombTrafMode.SelectedIndex = 1;
            }
            else if (m_btsmbusdbcModeTmp == TagBusType.eModeI2C)
            {
                CombTrafMode.SelectedIndex = 2;
            }
            else
            {
                CombTrafMode.SelectedIndex = -1;
            }
            // Numbers are written in decimal, the form GetDBCProsFromCtrls parses back.
            textBoxPort.Text = stPros.m_btPortNo.ToString();
            textBoxNominalRate.Text = stPros.dwNominalRate.ToString();
            textBoxFlexibleRate.Text = stPros.dwFlexibleRate.ToString();
            textBoxInterval.Text = stPros.m_btInterval.ToString();
            // A stored position beyond the list selects nothing: an m_btPortVolt of 7 with four
            // items gives -1.
            cBxPortVolt.SelectedIndex = (stPros.m_btPortVolt < cBxPortVolt.Items.Count) ? stPros.m_btPortVolt : -1;
            cBxPullRes.SelectedIndex = (stPros.m_btPullRes < cBxPullRes.Items.Count) ? stPros.m_btPullRes : -1;
            CombCRCSel.SelectedIndex = (stPros.m_btCRCType < CombCRCSel.Items.Count) ? stPros.m_btCRCType : -1;
        }

        // 列表转为 DBC 文件的各行: 报文和信号, 总线属性, 信号的扩展属性
        private List<string> TransVectorToDBCLines()
        {
            List<string> vcLines = new List<string>();
            List<string> vcBA = new List<string>();
            List<string> vcValType = new List<string>();
            List<string> vcCM = new List<string>();
            // Fixed header sections come first. Then follow one BO_ block per message group, the
            // comments, the attribute definitions, the bus attribute values, the per-signal
            // attributes and the value types, in that order.
            vcLines.Add("VERSION \"\"");
            vcLines.Add("");
            vcLines.Add("NS_ :");
            vcLines.Add("");
            vcLines.Add("BS_:");
            vcLines.Add("");
            vcLines.Add("BU_:");

            // 同一报文ID、名称和字节数的信号写在同一个 BO_ 下
            List<MsgSubPack> vcData = m_vcMsgSubPack.Where(p => !p.m_bSpaceRow).ToList();
            // Marks the signals already written, so each signal lands in exactly one BO_ block.
            List<bool> vcDone = vcData.Select(p => false).ToList();
            for (int i = 0; i < vcData.Count; i++)
            {
                if (vcDone[i])
                {
                    continue;
                }
                MsgSubPack msgHead = vcData[i];
                string strMsgName = new string(msgHead.m_vcchMsgName).Trim('\0');
                vcLines.Add("");
                // Example: message ID 256 named Batt with 8 bytes gives BO_ 256 Batt: 8
                // Vector__XXX. Signals with the same ID but a different name or byte count get a
                // second BO_ line with that ID.
                vcLines.Add("BO_ " + msgHead.m_dwMsgID + " " + strMsgName + ": " + msgHead.m_btMsgByteCount + " Vector__XXX");
                // Starting at i includes the head signal itself. Later matches are pulled into
                // this block wherever they sit in the list.
                for (int j = i; j < vcData.Count; j++)
                {
                    MsgSubPack msg = vcData[j];
                    if (vcDone[j] || msg.m_dwMsgID != msgHead.m_dwMsgID || msg.m_btMsgByteCount != msgHead.m_btMsgByteCount
                        || !new string(msg.m_vcchMsgName).Trim('\0').Equals(strMsgName))
                    {
                        continue;
                    }
                    vcDone[j] = true;
                    // 唯一名称为 "行号_名称"，读回时去掉数字前缀得到名称
                    string strSigID = msg.m_dwMsgID + " " + (j + 1) + "_" + new string(msg.m_vcchName).Trim('\0');
                    // strSigID, for example 256 3_Volt for the third written row named Volt, is
                    // the key the CM_, BA_ and SIG_VALTYPE_ lines use to point at this signal.
                    string strMux = "";
                    // A switch is marked M, and a dependant is marked m plus its multiplex value,
                    // for example m2, with its switch name kept in a RefSwitch attribute. A signal
                    // flagged as both is written only as a switch.
                    if (msg.m_bIsSwitch)
                    {
                        strMux = "M ";
                    }
                    else if (msg.m_bHasSwitch)
                    {
                        strMux = "m" + msg.m_dwMultiPlexValue + " ";
                        vcBA.Add("BA_ \"RefSwitch\" SG_ " + strSigID + " \"" + new string(msg.m_vcSwitchName).Trim('\0') + "\";");
                    }
                    // Worked line: start bit 0, 16 bits, m_btDataMode 1 (big-endian in the endian
                    // dropdown), unsigned, factor 0.1, offset 0 and unit V give SG_ 3_Volt :
                    // 0|16@0+ (0.1,0) [min|max] "V" Vector__XXX. InvariantCulture keeps '.' as the
                    // decimal separator whatever the system locale.
                    vcLines.Add(" SG_ " + (j + 1) + "_" + new string(msg.m_vcchName).Trim('\0') + " " + strMux + ": "
                        + msg.m_dwStartBit + "|" + msg.m_dwBisCount + "@" + ((msg.m_btDataMode == 1) ? "0" : "1")
                        + ((msg.m_btDataType == DBCValueType.eDBCValType_Signed) ? "-" : "+")
                        + string.Format(CultureInfo.InvariantCulture, " ({0},{1}) [{2}|{3}] \"", msg.m_dFactor, msg.m_dOffset, msg.m_dMin, msg.m_dMax)
                        + new string(msg.m_vcchUnitName).Trim('\0') + "\" Vector__XXX");

                    // Float and double go into SIG_VALTYPE_ as 1 and 2, the DBC value-type codes.
                    // Types from position 4 on (fixpoint, string and binary in strDataTypeList)
                    // are kept in ExtendType. Unsigned and signed need nothing more, since the
                    // sign is already in the SG_ line.
                    if (msg.m_btDataType == DBCValueType.eDBCValType_Float || msg.m_btDataType == DBCValueType.eDBCValType_Double)
                    {
                        vcValType.Add("SIG_VALTYPE_ " + strSigID + " : " + ((msg.m_btDataType == DBCValueType.eDBCValType_Float) ? "1" : "2") + ";");
                    }
                    else if ((byte)msg.m_btDataType >= 4)
                    {
                        vcBA.Add("BA_ \"ExtendType\" SG_ " + strSigID + " " + (byte)msg.m_btDataType + ";");
                    }
                    // Every signal gets these five attributes, even when they hold their default
                    // values.
                    vcBA.Add("BA_ \"Address\" SG_ " + strSigID + " " + msg.m_btAddress + ";");
                    vcBA.Add("BA_ \"UpdateRate\" SG_ " + strSigID + " " + msg.m_btUpdateRate + ";");
                    vcBA.Add("BA_ \"FixPoint\" SG_ " + strSigID + " " + msg.m_btFixPoint + ";");
                    vcBA.Add("BA_ \"ShowType\" SG_ " + strSigID + " " + msg.m_btShowType + ";");
                    vcBA.Add("BA_ \"ToWrite\" SG_ " + strSigID + " " + msg.m_btToWrite + ";");
                    if (msg.m_btToWrite == 1)
                    {
                        string strWrite = "";
                        // At most m_btMsgByteCount bytes are written, and never more than the
                        // buffer holds. For example, the two bytes 0x01 and 0xAB give 01_AB.
                        for (int k = 0; k < msg.m_btMsgByteCount && k < msg.m_vcbtFullMsgWrite.Length; k++)
                        {
                            strWrite += ((k > 0) ? "_" : "") + msg.m_vcbtFullMsgWrite[k].ToString("X2");
                        }
                        vcBA.Add("BA_ \"WriteMsg\" SG_ " + strSigID + " \"" + strWrite + "\";");
                    }
                    // A comment line is written only when the text is not empty once its '\0'
                    // padding is removed.
                    string strComment = new string(msg.m_vcchComment).Trim('\0');
                    if (strComment != "")
                    {
                        vcCM.Add("CM_ SG_ " + strSigID + " \"" + strComment + "\";");
                    }
                }
            }

            // The comments follow the message blocks, and then come the attribute definitions that
            // the BA_ lines further down refer to.
            vcLines.Add("");
            vcLines.AddRange(vcCM);
            vcLines.Add("BA_DEF_  \"BusType\" STRING ;");
            // Bus attributes are declared as INT from 0 to 2147483647 and signal attributes as INT
            // from 0 to 255.
            foreach (string strName in new string[] { "NominalRate", "FlexibleRate", "PortNo", "PortVolt", "PullRes", "InterVal", "CRCFlag" })
            {
                vcLines.Add("BA_DEF_  \"" + strName + "\" INT 0 2147483647;");
            }
            foreach (string strName in new string[] { "ExtendType", "Address", "UpdateRate", "FixPoint", "ShowType", "ToWrite" })
            {
                vcLines.Add("BA_DEF_ SG_  \"" + strName + "\" INT 0 255;");
            }
            vcLines.Add("BA_DEF_ SG_  \"WriteMsg\" STRING ;");
            vcLines.Add("BA_DEF_ SG_  \"RefSwitch\" STRING ;");

            DBCPros stPros = m_StDBCProsTmp.m_StDBCPros;
            string strBusType = "";
            // Modes not listed here, such as eModeInvalid, give an empty BusType string.
            switch (m_btsmbusdbcModeTmp)
            {
                case TagBusType.eModeCanBus: strBusType = "CAN"; break;
                case TagBusType.eModeSMBus: strBusType = "SMBUS"; break;
                case TagBusType.eModeI2C: strBusType = "I2C"; break;
                case TagBusType.eModeHDQ: strBusType = "HDQ"; break;
                case TagBusType.eModeRS485: strBusType = "RS485"; break;
                case TagBusType.eModeEthernet: strBusType = "Ethernet"; break;
            }
            vcLines.Add("BA_ \"BusType\" \"" + strBusType + "\";");
            vcLines.Add("BA_ \"NominalRate\" " + stPros.dwNominalRate + ";");
            vcLines.Add("BA_ \"FlexibleRate\" " + stPros.dwFlexibleRate + ";");
            vcLines.Add("BA_ \"PortNo\" " + stPros.m_btPortNo + ";");
            vcLines.Add("BA_ \"PortVolt\" " + stPros.m_btPortVolt + ";");
            vcLines.Add("BA_ \"PullRes\" " + stPros.m_btPullRes + ";");
            vcLines.Add("BA_ \"InterVal\" " + stPros.m_btInterval + ";");
            vcLines.Add("BA_ \"CRCFlag\" " + stPros.m_btCRCType + ";");
            vcLines.AddRange(vcBA);
            vcLines.AddRange(vcValType);
            return vcLines;
        }
        #endregion
    
        #region 表格的动态下拉框与单元格编辑
        // 各下拉列的显示字符串，下标即存储值
        private string[] getCmboxStrList(int nCol)
        {
            switch (nCol)
            {
                case NEW_COL_UPDATE_RATE:
                    // Update rate positions are 0 once, 1 low and 2 high. editCbxFreshRateItem
                    // uses m_btUpdateRate directly as the position.
                    return new string[] { multLangMng.GetLangStr(EnumLangID.BuildTest_FreshOnce), multLangMng.GetLangStr(EnumLangID.BuildTest_FreshLow), multLangMng.GetLangStr(EnumLangID.BuildTest_FreshHigh) };
                case NEW_COL_ENDIAN:
                    return new string[] { multLangMng.GetLangStr(EnumLangID.BuildTest_LittleEnDian), multLangMng.GetLangStr(EnumLangID.BuildTest_BigEnDian) };
                case NEW_COL_DATA_TYPE:
                    return strDataTypeList;
                case NEW_COL_SHOW_TYPE:
                    return strShowTypeList;
            }
            // Columns without a dropdown get an empty array. The data type and show type cases
            // return the fields themselves, not copies.
            return new string[0];
        }

        private string getCmboxStrByIndex(int nIndex, int nCol)
        {
            string[] vcStr = getCmboxStrList(nCol);
            // An out-of-range position, such as a stored update rate of 5, gives an empty string
            // instead of an exception.
            return (nIndex >= 0 && nIndex < vcStr.Length) ? vcStr[nIndex] : "";
        }

        // 下拉框盖在单元格上显示当前值；设定当前值时不触发选择事件
        private void showCmboxOnCell(ComboBox cbx, DataGridViewCell tc, string[] vcItems, int nSel, EventHandler selChanged)
        {
            // Blank input rows and rows past the end of the list get no dropdown, so only real
            // signals are edited this way.
            if (tc.RowIndex >= m_vcMsgSubPack.Count || m_vcMsgSubPack[tc.RowIndex].m_bSpaceRow)
            {
                return;
            }
            // The handler is detached while the current value is selected, so opening the box
            // never writes back to the signal. It is attached again before the user can choose.
            cbx.SelectedIndexChanged -= selChanged;
            cbx.Items.Clear();
            cbx.Items.AddRange(vcItems);
            // A stored value outside the items shows as no selection.
            cbx.SelectedIndex = (nSel >= 0 && nSel < vcItems.Length) ? nSel : -1;
            cbx.SelectedIndexChanged += selChanged;
            // The bounds are the visible part of the cell, in grid coordinates, because the box is
            // a child of the grid.
            cbx.Bounds = dataGridView.GetCellDisplayRectangle(tc.ColumnIndex, tc.RowIndex, false);
            cbx.Visible = true;
            cbx.BringToFront();
            // Focus lets ComboxCtrl_Leave hide the box once the user clicks elsewhere.
            cbx.Focus();
        }

        // 标量开关列: 空 = 无开关, √ = 本信号是开关, 其余为作为开关的信号名
        private void editCombxSwitchItem(int nRow, DataGridViewCell tc)
        {
            if (nRow < 0 || nRow >= m_vcMsgSubPack.Count)
            {
                return;
            }
            MsgSubPack msg = m_vcMsgSubPack[nRow];
            m_vccomboxSwitchName.Clear();
            // The candidates are the other non-blank rows flagged as switches, each name taken
            // once. The row itself is skipped, so a signal cannot choose itself as its switch.
            for (int i = 0; i < m_vcMsgSubPack.Count; i++)
            {
                string strName = new string(m_vcMsgSubPack[i].m_vcchName).Trim('\0');
                if (i != nRow && m_vcMsgSubPack[i].m_bIsSwitch && !m_vcMsgSubPack[i].m_bSpaceRow && !m_vccomboxSwitchName.Contains(strName))
                {
                    m_vccomboxSwitchName.Add(strName);
                }
            }
            // Position 0 means no switch, position 1 means this signal is a switch, and positions
            // 2 onward are the names collected above.
            List<string> vcItems = new List<string> { "", "√" };
            vcItems.AddRange(m_vccomboxSwitchName);
            int nSel = 0;
            if (msg.m_bIsSwitch)
            {
                nSel = 1;
            }
            else if (msg.m_bHasSwitch)
            {
                // Example: with Mode and Page collected, a signal switched by Page gets IndexOf 1
                // + 2 = 3.
                nSel = m_vccomboxSwitchName.IndexOf(new string(msg.m_vcSwitchName).Trim('\0')) + 2;
            }
            showCmboxOnCell(combxSwitch, tc, vcItems.ToArray(), nSel, ComboxSwitch_SelectedIndexChanged);
        }

        private void editCbxFreshRateItem(DataGridViewCell tc)
        {
            // A row at or past the end of the list gives -1, and showCmboxOnCell returns early for
            // such rows anyway.
            int nSel = (tc.RowIndex < m_vcMsgSubPack.Count) ? m_vcMsgSubPack[tc.RowIndex].m_btUpdateRate : -1;
            showCmboxOnCell(cbxFreshRate, tc, getCmboxStrList(NEW_COL_UPDATE_RATE), nSel, ComboxFreshRate_SelectedIndexChanged);
        }

        private void editCbxEndianItem(DataGridViewCell tc)
        {
            int nSel = (tc.RowIndex < m_vcMsgSubPack.Count) ? m_vcMsgSubPack[tc.RowIndex].m_btDataMode : -1;
            showCmboxOnCell(cbxEndian, tc, getCmboxStrList(NEW_COL_ENDIAN), nSel, ComboxEndian_SelectedIndexChanged);
        }

        private void editCbxDataTypeItem(DataGridViewCell tc)
        {
            int nSel = (tc.RowIndex < m_vcMsgSubPack.Count) ? (int)m_vcMsgSubPack[tc.RowIndex].m_btDataType : -1;
            showCmboxOnCell(cbxDataType, tc, getCmboxStrList(NEW_COL_DATA_TYPE), nSel, ComboxDataType_SelectedIndexChanged);
        }

        private void editCbxShowTypeItem(DataGridViewCell tc)
        {
            int nSel = (tc.RowIndex < m_vcMsgSubPack.Count) ? m_vcMsgSubPack[tc.RowIndex].m_btShowType : -1;
            showCmboxOnCell(cbxShowType, tc, getCmboxStrList(NEW_COL_SHOW_TYPE), nSel, ComboxShowType_SelectedIndexChanged);
        }

        private void ComboxSwitch_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            // The change is stored only when m_btCtrlBindRow indexes m_vcMsgSubPack and an item is
            // selected. In every case the dropdowns are still hidden afterwards.
            if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < m_vcMsgSubPack.Count && cmb.SelectedIndex >= 0)
            {
                MsgSubPack msg = m_vcMsgSubPack[m_btCtrlBindRow];
                // Index 0 clears both flags and the switch name, index 1 makes the row a switch,
                // and index 2 or more makes it depend on the named switch.
                bool bIsSwitch = (cmb.SelectedIndex == 1);
                bool bHasSwitch = (cmb.SelectedIndex >= 2);
                string strSwitchName = bHasSwitch ? m_vccomboxSwitchName[cmb.SelectedIndex - 2] : "";
                // The edit flag is set only when a flag or the trimmed switch name differs from
                // what the signal held before.
                if (msg.m_bIsSwitch != bIsSwitch || msg.m_bHasSwitch != bHasSwitch || !new string(msg.m_vcSwitchName).Trim('\0').Equals(strSwitchName))
                {
                    m_bDBCFileEdit = true;
                }
                msg.m_bIsSwitch = bIsSwitch;
                msg.m_bHasSwitch = bHasSwitch;
                msg.m_vcSwitchName = strSwitchName.ToArray();
                // Only this one cell is updated, instead of refreshing the whole list.
                dataGridView.Rows[m_btCtrlBindRow].Cells[NEW_COL_MULTI_SWITCH].Value = bIsSwitch ? "√" : strSwitchName;
            }
            // Hiding the box and giving focus back to the grid ends the edit after a single
            // choice.
            hideDynamicCtrls();
            dataGridView.Focus();
        }

        /// <summary>
        /// Shared by all five dropdowns. It only hides the sender, and the signal keeps whatever
        /// the last SelectedIndexChanged stored.
        /// </summary>
        private void ComboxCtrl_Leave(object sender, EventArgs e)
        {
            ((ComboBox)sender).Visible = false;
        }

        private void drawCmboxItem(ComboBox cbx, DrawItemEventArgs e)
        {
            // e.Index is -1 when the box draws with nothing selected, so only the white background
            // is painted then.
            e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            if (e.Index >= 0 && e.Index < cbx.Items.Count)
            {
                e.Graphics.DrawString(cbx.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds);
            }
        }

        private void cmboxSwitch_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Each DrawItem handler passes its own box rather than the sender, so every handler
            // must stay attached to the box it names.
            drawCmboxItem(combxSwitch, e);
        }

        private void cmboxFreshRate_DrawItem(object sender, DrawItemEventArgs e)
        {
            drawCmboxItem(cbxFreshRate, e);
        }

        private void cmboxEndian_DrawItem(object sender, DrawItemEventArgs e)
        {
            drawCmboxItem(cbxEndian, e);
        }

        private void cmboxDataType_DrawItem(object sender, DrawItemEventArgs e)
        {
            drawCmboxItem(cbxDataType, e);
        }

        private void cmboxShowType_DrawItem(object sender, DrawItemEventArgs e)
        {
            drawCmboxItem(cbxShowType, e);
        }

        // 空白行: 记录表里的一条空白项和表格中的一行，供输入新信号
        private void AddSpaceDataItem()
        {
            // One list entry and one grid row are added together, so grid row n keeps matching
            // list entry n.
            MsgSubPack spaceMsg = new MsgSubPack();
            spaceMsg.m_bSpaceRow = true;
            m_vcMsgSubPack.Add(spaceMsg);
            UpdateSpaceDataItem();
        }

        private void UpdateSpaceDataItem()
        {
            // The Watch and Write checkboxes start unchecked, and the write message cell is
            // read-only.
            int nRow = dataGridView.Rows.Add();
            dataGridView.Rows[nRow].Cells[NEW_COL_WATCH].Value = false;
            dataGridView.Rows[nRow].Cells[NEW_COL_WRITE].Value = false;
            dataGridView.Rows[nRow].Cells[NEW_COL_WRITE_MSG].ReadOnly = true;
        }

        /// <summary>
        /// Stores the text typed into a cell in the row's signal. Text that does not parse leaves
        /// the signal as it was and the list is shown again. Typing into the blank row makes it a
        /// signal (factor 1) and a new blank row follows.
        /// </summary>
        private void strCtrl_Leave(int nCol, int nRow, string str)
        {
            m_bEditStatus = false;
            if (nRow < 0 || nRow >= m_vcMsgSubPack.Count)
            {
                return;
            }
            MsgSubPack msg = m_vcMsgSubPack[nRow];
            str = str.Trim();
            bool bNewRow = msg.m_bSpaceRow;
            // Leaving the blank row empty keeps it blank and skips any refresh.
            if (bNewRow && str == "")
            {
                return;
            }
            // Address, command ID, multiplex value and write bytes are read as hexadecimal; byte
            // count, start bit and bit count as decimal.
            System.Globalization.NumberStyles hex = System.Globalization.NumberStyles.HexNumber;
            uint u32 = 0;
            double dValue = 0;
            bool bOk = true;
            string strOld = "";
            switch (nCol)
            {
                case NEW_COL_ADDRESS:
                    // Example: 1A gives address 26. 100 is 256, which is over 0xFF, so it is
                    // rejected.
                    bOk = uint.TryParse(str, hex, null, out u32) && u32 <= 0xFF;
                    strOld = msg.m_btAddress.ToString();
                    if (bOk) msg.m_btAddress = (byte)u32;
                    break;
                case NEW_COL_CMDID:
                    bOk = uint.TryParse(str, hex, null, out u32);
                    strOld = msg.m_dwMsgID.ToString();
                    if (bOk) msg.m_dwMsgID = u32;
                    break;
                case NEW_COL_MSG_NAME:
                    strOld = new string(msg.m_vcchMsgName).Trim('\0');
                    msg.m_vcchMsgName = str.ToArray();
                    break;
                case NEW_COL_SIG_NAME:
                    strOld = new string(msg.m_vcchName).Trim('\0');
                    msg.m_vcchName = str.ToArray();
                    break;
                case NEW_COL_MSG_BYTE:
                    // Up to 64 bytes. For a writable signal the bit count follows the byte count,
                    // so 8 bytes give 64 bits.
                    bOk = uint.TryParse(str, out u32) && u32 <= 64;
                    strOld = msg.m_btMsgByteCount.ToString();
                    if (bOk)
                    {
                        msg.m_btMsgByteCount = (byte)u32;
                        if (msg.m_btToWrite == 1)
                        {
                            msg.m_dwBisCount = u32 * 8;
                        }
                    }
                    break;
                case NEW_COL_SWITCH_VAL:
                    bOk = uint.TryParse(str, hex, null, out u32);
                    strOld = msg.m_dwMultiPlexValue.ToString();
                    if (bOk) msg.m_dwMultiPlexValue = u32;
                    break;
                case NEW_COL_START_BIT:
                    // The start bit and the bit count must each be below 512, that is, inside a
                    // 64-byte message.
                    bOk = uint.TryParse(str, out u32) && u32 < 512;
                    strOld = msg.m_dwStartBit.ToString();
                    if (bOk) msg.m_dwStartBit = u32;
                    break;
                case NEW_COL_VALID_BIT:
                    bOk = uint.TryParse(str, out u32) && u32 < 512;
                    strOld = msg.m_dwBisCount.ToString();
                    if (bOk) msg.m_dwBisCount = u32;
                    break;
                case NEW_COL_UNIT:
                    strOld = new string(msg.m_vcchUnitName).Trim('\0');
                    msg.m_vcchUnitName = str.ToArray();
                    break;
                case NEW_COL_FACTOR:
                    // double.TryParse uses the current culture, so the decimal separator typed
                    // must match the system locale.
                    bOk = double.TryParse(str, out dValue);
                    strOld = msg.m_dFactor.ToString();
                    if (bOk) msg.m_dFactor = dValue;
                    break;
                case NEW_COL_OFFSET:
                    bOk = double.TryParse(str, out dValue);
                    strOld = msg.m_dOffset.ToString();
                    if (bOk) msg.m_dOffset = dValue;
                    break;
                case NEW_COL_WRITE_MSG:
                    // 以空格分开的十六进制字节，最多为报文字节数
                    string[] vcItem = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Bytes not typed stay 0 in this full-length buffer.
                    byte[] vcbtWrite = new byte[msg.m_vcbtFullMsgWrite.Length];
                    // More entries than the message has bytes fail the whole edit. Example: with a
                    // byte count of 2, 01 FF gives 0x01 and 0xFF, with zeros after them.
                    bOk = vcItem.Length <= msg.m_btMsgByteCount;
                    for (int i = 0; bOk && i < vcItem.Length; i++)
                    {
                        // Each entry must be one or two hex digits. The loop stops at the first
                        // bad entry, and then nothing is stored.
                        bOk = vcItem[i].Length <= 2 && uint.TryParse(vcItem[i], hex, null, out u32);
                        vcbtWrite[i] = (byte)u32;
                    }
                    strOld = BitConverter.ToString(msg.m_vcbtFullMsgWrite);
                    if (bOk)
                    {
                        msg.m_vcbtFullMsgWrite = vcbtWrite;
                        // m_vcbtWriteMsg receives as many leading bytes as it has room for.
                        Array.Copy(vcbtWrite, msg.m_vcbtWriteMsg, Math.Min(vcbtWrite.Length, msg.m_vcbtWriteMsg.Length));
                    }
                    break;
                // Other columns are not edited as text here. The method returns with no change and
                // no refresh.
                default:
                    return;
            }
            // A successful entry in the blank row makes it a signal with factor 1, unless the
            // factor itself is what was typed.
            if (bOk && bNewRow)
            {
                msg.m_bSpaceRow = false;
                if (nCol != NEW_COL_FACTOR)
                {
                    msg.m_dFactor = 1.0;
                }
            }
            // Any successful entry in the blank row counts as an edit. In other rows only text
            // that differs from the old value does.
            if (bOk && (bNewRow || !strOld.Equals(str)))
            {
                m_bDBCFileEdit = true;
            }
            // A refresh follows a rejected entry or a new signal. An accepted change to an
            // existing row keeps the typed text in its cell.
            if (!bOk || bNewRow)
            {
                // 表格在结束编辑的事件中不能重建，稍后刷新
                if (IsHandleCreated)
                {
                    // BeginInvoke needs the window handle, so before the handle exists the list is
                    // refreshed directly.
                    BeginInvoke(new MethodInvoker(FreshFormMangeDBCList));
                }
                else
                {
                    FreshFormMangeDBCList();
                }
            }
        }
        #endregion
    }
}
