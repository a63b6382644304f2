using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Drawing2D;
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

        public bool m_bBindMode = true;

        public bool bHasLoadDBCFile; //是否已经加载标量文件

        public string strDBCPath; //标量文件路径
        public string strDBCFullPath;//标量文件全路径

        public bool bHasLoadDBCFileTmp; //是否已经加载标量文件

        public string strDBCPathTmp; //标量文件路径
        public string strDBCFullPathTmp;//标量文件全路径

        /// <summary>
        /// Source used by TransMsgPackSToVector.
        /// </summary>
        public MsgPackS m_MsgPackSTmp = new MsgPackS();
        public DBCFilePros m_StDBCPros = new DBCFilePros(); // 标量文件属性

        public DBCFilePros m_StDBCProsTmp = new DBCFilePros(); // 标量文件属性

        public TagBusType m_btsmbusdbcMode = TagBusType.eModeI2C; // 显示模式：I2C或SMBus

        public TagBusType m_btsmbusdbcModeTmp;

        public bool m_bEditStatus; //编辑状态开关 True=开启；false=关闭

        public bool m_bReadOnly;

        public bool bHasCopy; //是否存在复制项，即“剪切板是否有项目”

        public bool m_bCtrl; //CTRL被按下
        public bool m_bShift; //shift被按下

        public bool m_bResetStepMode;//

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
        private int m_currClm = -1;
        private int m_lastRow = -1;

        /// <summary>
        /// Row indexes for multi-row selection, used with m_bCtrl and m_bShift.
        /// </summary>
        private List<int> m_vcRowCtrl = new List<int>();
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
            CombCRCSel.Items.Add("CRC8");

            CombTrafMode.Items.Clear();
            CombTrafMode.Items.Add("");
            CombTrafMode.Items.Add("SMBus");
            CombTrafMode.Items.Add("I2C");

            cBxPortVolt.Items.Clear();
            cBxPortVolt.Items.Add("1.8V");
            cBxPortVolt.Items.Add("2.5V");
            cBxPortVolt.Items.Add("2.8V");
            cBxPortVolt.Items.Add("3.3V");

            cBxPullRes.Items.Clear();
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

            dataGridView.Controls.Add(combxSwitch);
            combxSwitch.Visible = false;
            #endregion


            #region cbxFreshRate(刷新率)/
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
    }
}
