/*
 * Edits the data-recording rules of each step of a test procedure in a borderless dialog. On load,
 * every step in the caller's step list becomes a display record in m_dataAdv, and the left list is
 * drawn from those records. Clicking or arrowing to a step loads that step's rules into the
 * working list m_vcRecordDetailSetData. The right list mirrors the working list row for row and
 * always ends with an editable placeholder row. Cell edits go through overlay editors or the
 * variable picker. The OK, import, copy-to-same-type and copy-to-all actions write clones back
 * into the caller's step objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace PridaLix
{
    public partial class winFormRecordDetailSet : Form
    {
        /// <summary>
        /// Row of the last click in the record list, -1 when none. The editors and the context-menu
        /// actions use it to index both the list view and m_vcRecordDetailSetData.
        /// </summary>
        private int m_currRow = -1;
        /// <summary>
        /// Column found by summing column widths up to the click X. strCtrl_Leave uses it, not the
        /// editor, to decide which record field a text box writes.
        /// </summary>
        private int m_currClm = -1;
        /// <summary>
        /// Row that was last painted with the highlight colour. The next click restores its default
        /// colour unless Ctrl is held for multi-select.
        /// </summary>
        private int m_lastRow = -1;
        /// <summary>
        /// Number of blank padding rows added to the step list before the step rows.
        /// InitializeComponent also reuses it as a menu item height and as a label's Y position.
        /// </summary>
        private const int m_nInttRow = 22;
        /// <summary>
        /// When set, Load disables the action buttons and both record-list click handlers return at
        /// once. The rules can then be browsed but not edited.
        /// </summary>
        public bool m_bReadOnly;
        #region
        /// <summary>
        /// Overlay editors, created once and parented to the record list view in initDynamicCtrls.
        /// Each edit moves one of them over a cell's bounds and stores the cell in Tag.
        /// hideDynamicCtrls hides it again.
        /// </summary>
        private TextBox txtRecordZone = new TextBox();
        private TextBox txtRecordZoneVarUpper = new TextBox();
        private TextBox txtRecordZoneVarLower = new TextBox();
        private TextBox txtRecordFrequentVar = new TextBox();
        private TextBox txtRecordFrequentValue = new TextBox();
        private ComboBox cbxSrcType = new ComboBox();
        /// <summary>
        /// The first colour highlights selected rows. The others are the backgrounds of the combo
        /// box and the text editors.
        /// </summary>
        private Color m_clkRowBackColor = Color.FromArgb(0xCC, 0xE8, 0xCF);
        private Color m_clkCbxBackColor = Color.FromArgb(0x98, 0xFB, 0x98);
        private Color m_clkTxtBackColor = Color.FromArgb(0x90, 0xEE, 0x90);
        private Color m_clkTxtBackExpColor = Color.FromArgb(127, 127, 127);
        /// <summary>
        /// Captured from the list view after the editors are added. It is used to undo a row
        /// highlight.
        /// </summary>
        private Color m_defRowBackColor;
        private int m_nRowCnt;
        private int m_nColCnt;
        #endregion
        #region
        // for    NEW_COL_STEP_NO 1 //工步号
        private const int NEW_COL_STEP_NO = 1;
        // for    NEW_COL_STEP_NAME 2 //工步名称
        private const int NEW_COL_STEP_NAME = 2;
        // for    NEW_COL_STEP_ARG 3 //工步参数
        private const int NEW_COL_STEP_ARG = 3;
        // for    NEW_COL_ARG_VALUE 4 //工步参数值
        private const int NEW_COL_ARG_VALUE = 4;
        // for    NEW_COL_STOP_COND 5 //工步截止条件
        private const int NEW_COL_STOP_COND = 5;
        // for    NEW_COL_OPERATION 6 //工步运算符
        private const int NEW_COL_OPERATION = 6;
        // for    NEW_COL_OP_VALUE 7 //工步截止条件值
        private const int NEW_COL_OP_VALUE = 7;
        // for    NEW_COL_GOTO 8 //工步转向号
        private const int NEW_COL_GOTO = 8;
        // for    NEW_COL_SET_VALUE 9 //工步附加动作
        private const int NEW_COL_SET_VALUE = 9;
        // for    NEW_COL_INIT_STEP 10 //工步初始化
        private const int NEW_COL_INIT_STEP = 10; ///>  new add 20240529
        #endregion

        #region    for    NEW_COL_XXXXX 
        /// <summary>
        /// Record-list column indices. Column 0 of both lists has zero width in
        /// InitializeComponent, so the visible columns start at 1. These numbers must follow the
        /// order in which updateDataList, AddDataItem and UpdateSpaceDataItem append sub-items.
        /// </summary>
        private const int NEW_COL_INDEX = 1;
        ///>  序号   
        private const int NEW_COL_ZONE_VAR = 2;
        ///>  区间变量名称  
        private const int NEW_COL_ZONE_UPPER = 3;
        ///>  区间上限  
        private const int NEW_COL_ZONE_LOWER = 4;
        ///>  区间下限  
        private const int NEW_COL_FREQUENT_VAR = 5;
        ///>  密度条件  
        private const int NEW_COL_FREQUENT_VAL = 6;
        ///>  密度值  
        private const int NEW_COL_DF_DATA_TYPE = 7;
        ///>  记录类型  
        #endregion

        #region   62
        private StepInfoT mstepInfo;
        /// <summary>
        /// The caller's step list. Every step is read from it, and steps' record lists are replaced
        /// in place when rules are committed, imported into other steps or copied.
        /// </summary>
        private List<StepInfoT> m_stepTCfg;
        /// <summary>
        /// Shared name table. Variable IDs below 0x10000 are indexes into it. Picking or resolving
        /// a variable appends a new entry, and the new entry's index becomes the stored ID.
        /// </summary>
        private List<ParamName> m_vcParamNameS;
        /// <summary>
        /// Sources of variable names: message sub-packs (type 2) here, and custom variables (type
        /// 1) in maddConstomVarS. CheckIsVar and getParamNameByID search both.
        /// </summary>
        private MsgSubPackTAddS m_MsgPackAddS;
        private ConstomVarS maddConstomVarS;
        /// <summary>
        /// One display record per step, in the order of m_stepTCfg. Index i matches both
        /// m_stepTCfg[i] and row i of the step list.
        /// </summary>
        private List<ITEM_VALUE_SINGLE> m_dataAdv = new List<ITEM_VALUE_SINGLE>(0);
        #endregion
        #region   63  
        /// <summary>
        /// Click position relative to the record list, saved at mouse-down. It is read later, when
        /// the timer has decided between single and double click.
        /// </summary>
        private Point m_PointMouse;//>  当前鼠标在listview上的X-Y坐标
        private MouseButtons m_MouseButton;
        /// <summary>
        /// One-shot timer that each first mouse-down re-arms. When it expires, Timer_Out runs the
        /// single-click or double-click handler according to m_nClick.
        /// </summary>
        private System.Timers.Timer m_Timer2;//>  定时器 用于判断单击双击
        /// <summary>
        /// 0 means idle, 1 a single click is pending, 2 a double click was seen. It is reset to 0
        /// after every timer expiry.
        /// </summary>
        private int m_nClick = 0; //>  判断鼠标为单击还是双击
        /// <summary>
        /// Current row of the step list. It moves on mouse-up and on the Up and Down keys.
        /// </summary>
        private int m_nStepListCurrRow = -1;
        //>  获取当前选中的第几行（选中行得索引值是Items.index）
        private int m_nStepListLastRow = -1;
        //>  获取上次选中的第几行（选中行得索引值是Items.index）
        private int nCurrStepRow = -1;
        //>  当前工步
        private RecordDataStS m_RecordDataSts = new RecordDataStS();
        //>  工步上级参数
        private List<RecordDetailSt> m_vcRecordDetailSetData = new List<RecordDetailSt>();
        /// >  工步列表详细记录
        private List<RecordDetailSt> m_vcRecordDetailTrans = new List<RecordDetailSt>();
        /// > 右键列表剪切粘贴选中的中间数据信息
        private List<RecordDetailSt> m_vcRecordDetailCopy = new List<RecordDetailSt>();
        /// > 右键列表复制的数据信息集合
        private List<RecordDetailSt> m_vcRecordDetailCtrl = new List<RecordDetailSt>();
        /// > 右键列表复制时选中的数据信息集合        
        private int m_nMouseDownRow = -1;
        /// <summary>
        /// Set on Ctrl key-down and cleared on key-up in the record list. While it is set, row
        /// selection accumulates and the previous highlight is kept.
        /// </summary>
        private bool m_bCtrl = false; //>  ctrl是否点击
        /// <summary>
        /// True after a copy that cloned at least one real row. It controls whether the context
        /// menu shows Paste, and a paste clears it.
        /// </summary>
        private bool bHasCopy;
        /// <summary>
        /// Row that an open overlay editor belongs to, -1 when none. The Leave handlers write back
        /// only while it is a valid row. It is static, so all instances of this dialog share it.
        /// </summary>
        private static int m_btCtrlBindRow = -1;
        #endregion

        #region
        /// <summary>
        /// Passed unchanged to the variable-selection dialog.
        /// </summary>
        private byte m_btsmbusdbcMode = 0;
        /// <summary>
        /// Signature of the click handlers that Timer_Out marshals onto the UI thread.
        /// </summary>
        public delegate void list_DoubleClickInvoke();

        /// <summary>
        /// Win32 call that returns the system double-click interval in milliseconds. The interval
        /// sets how long the timer waits before telling a single click from a double click.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetDoubleClickTime")]
        public static extern int GetDoubleClickTime();
        #endregion

        #region winRecordDetailSet
        /// <summary>
        /// Keeps references to the caller's lists and objects, not copies, so changes made through
        /// them are seen by the caller. The ref parameters are only read, never reassigned.
        /// </summary>
        public winFormRecordDetailSet(RecordDataStS recordDataSts, ref List<StepInfoT> mstepTCfg, MsgSubPackTAddS msgPackAddS, ConstomVarS addconstomVarS, ref List<ParamName> vcParamNameS, byte btSmbusdbcMode, bool bReadOnly = false)
        {
            InitializeComponent();
            m_bReadOnly = bReadOnly;
            m_stepTCfg = mstepTCfg;
            m_MsgPackAddS = msgPackAddS;
            m_vcParamNameS = vcParamNameS;
            m_RecordDataSts = recordDataSts;
            m_btsmbusdbcMode = btSmbusdbcMode;
            maddConstomVarS = addconstomVarS;
            // The paste buffers start empty, so Paste has nothing to insert until a copy is made.
            m_vcRecordDetailTrans.Clear();
            m_vcRecordDetailCopy.Clear();
        }

        /// <summary>
        /// Fills the working list from a step's stored rules, skipping null entries. The entries
        /// are added as clones. Commits later replace the step's list with clones.
        /// </summary>
        private void setRecordDetailSet(StepInfoT stepInfo)
        {

            m_vcRecordDetailSetData.Clear();
            int nCount = 0;
            nCount = stepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS.Count();
            //>  Count
            for (int l = 0; l < nCount; l++)
            {
                if (stepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[l] != null)
                {
                    RecordDetailSt rcSt;
                    rcSt = stepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[l].CopyClone();
                    m_vcRecordDetailSetData.Add(rcSt);
                }
            }

        }
        /// <summary>
        /// Reverse of setRecordDetailSet. It writes clones of every non-placeholder working row
        /// into the step, then empties the working list, so it must be the last use of the current
        /// rows.
        /// </summary>
        private void getRecordDetailSet(ref StepInfoT stepInfo)
        {
            stepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS.Clear();
            int nCount = 0;
            nCount = m_vcRecordDetailSetData.Count();
            //>  Count
            for (int l = 0; l < nCount; l++)
            {
                if (!m_vcRecordDetailSetData[l].m_bSpaceRow)
                {
                    RecordDetailSt rcSt;
                    rcSt = m_vcRecordDetailSetData[l].CopyClone();
                    stepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS.Add(rcSt);
                }
            }
            m_vcRecordDetailSetData.Clear();

        }
        /// <summary>
        /// Order matters. The editors and timer are built first, and setTSubItemDftValue must fill
        /// m_dataAdv before the step list is drawn from it. updateDataList on the still-empty
        /// working list leaves a single placeholder row.
        /// </summary>
        private void winRecordDetailSet_Load(object sender, EventArgs e)
        {
            initDynamicCtrls();
            //>  这部分代码 现在用于读取模式的判断。只读则不能各种操作
            { //>  设置只读模式
                // Read-only mode only disables the action buttons here; the lists stay browsable.
                // The record-list click handlers check the flag themselves.
                if (m_bReadOnly)
                {
                    btnCreateDefault.Enabled = false;
                    comBoxSel.Enabled = false;
                    BtnSelOk.Enabled = false;
                    btnCopyToSameStep.Enabled = false;
                    btnCopyToAll.Enabled = false;
                    btn_SelRecordDetailOk.Enabled = false;
                }

            }

            // Captions come from the language table and override the texts set in
            // InitializeComponent.
            btnCreateDefault.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataCreateDefault);
            stxtImportNo.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataImportStepNo);
            BtnSelOk.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtnOk);
            btnCopyToSameStep.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyParamToStepType);
            btnCopyToAll.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyPrtParamToAll);
            btn_SelRecordDetailOk.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtnOk);
            // Column 0 is the zero-width spacer, so it gets no caption.
            listDftStyleStepCfg.Columns[0].Text = "";
            listDftStyleStepCfg.Columns[1].Text = "#";
            listDftStyleStepCfg.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepName);
            listDftStyleStepCfg.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepPrmt);
            listDftStyleStepCfg.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);
            listDftStyleStepCfg.Columns[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CutCon);
            listDftStyleStepCfg.Columns[6].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_OpeSym);
            listDftStyleStepCfg.Columns[7].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);
            listDftStyleStepCfg.Columns[8].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Jump);
            listDftStyleStepCfg.Columns[9].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_EndStep);
            listDftStyleStepCfg.Columns[NEW_COL_INIT_STEP].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_InitStep);
            //>  new add 20240529


            listView_RecordDetailSet.Columns[0].Text = "";
            listView_RecordDetailSet.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataIndex);
            listView_RecordDetailSet.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataAreaName);
            listView_RecordDetailSet.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataAreaUpper);
            listView_RecordDetailSet.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataAreaLower);
            listView_RecordDetailSet.Columns[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataFrquentVar);
            listView_RecordDetailSet.Columns[6].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataFrquentVal);
            listView_RecordDetailSet.Columns[7].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataRecordType);

            setTSubItemDftValue();
            /// > 一级界面
            listDftStyleStepTCfg_DrawAllItems();
            /// > 二级界面
            FreshUpDataComb();
            updateDataList();
            // No step is selected yet, so nCurrStepRow is -1 and the copy-to-same-type button gets
            // an empty caption.
            UpdateBtnCopyToSame();
        }
        /// <summary>
        /// Sets the group-box title to the current step number followed by its step-type name. A
        /// null step, as before any step is picked, leaves the title unchanged.
        /// </summary>
        private void setgpbPosParamName(StepInfoT stepInfo)
        {
            if (stepInfo == null)
            {
                return;
            }
            /// > no   参数      充电电流             
            String strdat = "";
            strdat = multLangMng.GetLangStr(EnumLangID.BuildTest_gpbCurrStep) + ": " + stepInfo.dwStepID.ToString() + " ";
            /// >  no  充电电流      
            strdat += Misc.EnumStepTypeToStr(stepInfo.btStepType);
            gpbDetailStepParam.Text = strdat;
        }
        /// <summary>
        /// Builds the overlay editors once and starts the click timer. The positions computed here
        /// are only starting values. Every edit call sets Bounds from the target cell, which works
        /// because the editors are children of the list view and share its coordinates.
        /// </summary>
        private void initDynamicCtrls()
        {
            ColumnHeader colHead = listView_RecordDetailSet.Columns[NEW_COL_INDEX];
            int nWidth = colHead.Width;
            int nLeftPos = listView_RecordDetailSet.Columns[NEW_COL_INDEX].Width;
            int nTopPos = imgListHight.ImageSize.Height + 2;
            int nControlHight = imgListHight.ImageSize.Height + 2;

            nLeftPos += colHead.Width;
            colHead = listView_RecordDetailSet.Columns[NEW_COL_INDEX];
            nWidth = colHead.Width;


            #region   cbxSrcType
            // A drop-down list, so the record type can only be one of the entries that
            // editStrParamTypeItem adds. Owner drawing paints each entry through
            // cmboxDFType_DrawItem.
            cbxSrcType.Items.Clear();
            cbxSrcType.Text = "";
            cbxSrcType.BringToFront();
            cbxSrcType.BackColor = m_clkCbxBackColor;
            cbxSrcType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxSrcType.DrawMode = DrawMode.OwnerDrawFixed;
            // Leave writes the chosen type back into the bound record.
            cbxSrcType.Leave += new EventHandler(ComboxCtrl_Leave);
            cbxSrcType.DrawItem += new DrawItemEventHandler(this.cmboxDFType_DrawItem);
            #endregion

            nLeftPos += colHead.Width;
            colHead = listView_RecordDetailSet.Columns[NEW_COL_FREQUENT_VAL]; //>  密度值
            nWidth = colHead.Width;
            cbxSrcType.Location = new Point(nLeftPos, nTopPos);
            cbxSrcType.Size = new Size(nWidth, nControlHight);
            listView_RecordDetailSet.Controls.Add(cbxSrcType);  //>  将文本栏放在listview上
            cbxSrcType.Visible = false;

            #region   txtRecordZone
            txtRecordZone.Text = "";
            nLeftPos += colHead.Width;
            colHead = listView_RecordDetailSet.Columns[NEW_COL_INDEX];
            nWidth = colHead.Width;
            // All text editors write back through strCtrl_Leave, which picks the record field from
            // m_currClm.
            txtRecordZone.Leave += new EventHandler(strCtrl_Leave);
            txtRecordZone.Multiline = false;
            txtRecordZone.BackColor = m_clkTxtBackColor;
            txtRecordZone.MaxLength = 32;
            txtRecordZone.BorderStyle = System.Windows.Forms.BorderStyle.None;

            txtRecordZone.BringToFront();
            txtRecordZone.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            txtRecordZone.Location = new Point(nLeftPos, nTopPos);

            txtRecordZone.Size = new Size(nWidth, nControlHight);
            listView_RecordDetailSet.Controls.Add(txtRecordZone);  //>  将文本栏放在listview上
            txtRecordZone.Visible = false;
            #endregion

            #region   txtRecordZoneVarUpper
            txtRecordZoneVarUpper.Text = "";
            nLeftPos += colHead.Width;
            colHead = listView_RecordDetailSet.Columns[NEW_COL_ZONE_VAR];
            nWidth = colHead.Width;
            // Only the numeric editors filter keys. The zone-name and frequency-variable boxes
            // accept any text.
            txtRecordZoneVarUpper.KeyPress += new KeyPressEventHandler(itxtDigitalControl_KeyPress);
            txtRecordZoneVarUpper.Leave += new EventHandler(strCtrl_Leave);
            txtRecordZoneVarUpper.Multiline = false;
            txtRecordZoneVarUpper.BackColor = m_clkTxtBackColor;
            txtRecordZoneVarUpper.MaxLength = 32;
            txtRecordZoneVarUpper.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtRecordZoneVarUpper.BringToFront();
            txtRecordZoneVarUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            txtRecordZoneVarUpper.Location = new Point(nLeftPos, nTopPos);

            txtRecordZoneVarUpper.Size = new Size(nWidth, nControlHight);
            listView_RecordDetailSet.Controls.Add(txtRecordZoneVarUpper);  //>  将文本栏放在listview上
            txtRecordZoneVarUpper.Visible = false;
            #endregion

            #region   txtRecordZoneVarLower
            txtRecordZoneVarLower.Text = "";
            nLeftPos += colHead.Width;
            colHead = listView_RecordDetailSet.Columns[NEW_COL_ZONE_UPPER];
            nWidth = colHead.Width;
            txtRecordZoneVarLower.KeyPress += new KeyPressEventHandler(itxtDigitalControl_KeyPress);
            txtRecordZoneVarLower.Leave += new EventHandler(strCtrl_Leave);
            txtRecordZoneVarLower.Multiline = false;
            txtRecordZoneVarLower.BackColor = m_clkTxtBackColor;
            // The lower-limit, frequency-variable and frequency-value boxes accept at most 15
            // characters; the zone and upper-limit boxes accept 32.
            txtRecordZoneVarLower.MaxLength = 15;
            txtRecordZoneVarLower.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtRecordZoneVarLower.BringToFront();
            txtRecordZoneVarLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            txtRecordZoneVarLower.Location = new Point(nLeftPos, nTopPos);

            txtRecordZoneVarLower.Size = new Size(nWidth, nControlHight);
            listView_RecordDetailSet.Controls.Add(txtRecordZoneVarLower);  //>  将文本栏放在listview上
            txtRecordZoneVarLower.Visible = false;
            #endregion

            #region   txtRecordFrequentVar
            txtRecordFrequentVar.Text = "";
            nLeftPos += colHead.Width;
            colHead = listView_RecordDetailSet.Columns[NEW_COL_ZONE_LOWER];
            nWidth = colHead.Width;
            txtRecordFrequentVar.Leave += new EventHandler(strCtrl_Leave);
            txtRecordFrequentVar.Multiline = false;
            txtRecordFrequentVar.BackColor = m_clkTxtBackColor;
            txtRecordFrequentVar.MaxLength = 15;
            txtRecordFrequentVar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtRecordFrequentVar.BringToFront();
            txtRecordFrequentVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            txtRecordFrequentVar.Location = new Point(nLeftPos, nTopPos);
            txtRecordFrequentVar.Size = new Size(nWidth, nControlHight);
            listView_RecordDetailSet.Controls.Add(txtRecordFrequentVar);  //>  将文本栏放在listview上
            txtRecordFrequentVar.Visible = false;
            #endregion

            #region   txtRecordFrequentValue
            txtRecordFrequentValue.Text = "";
            nLeftPos += colHead.Width;
            colHead = listView_RecordDetailSet.Columns[5];
            nWidth = colHead.Width;
            txtRecordFrequentValue.KeyPress += new KeyPressEventHandler(itxtDigitalControl_KeyPress);
            txtRecordFrequentValue.Leave += new EventHandler(strCtrl_Leave);
            txtRecordFrequentValue.Multiline = false;
            txtRecordFrequentValue.BackColor = m_clkTxtBackColor;
            txtRecordFrequentValue.MaxLength = 15;
            txtRecordFrequentValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtRecordFrequentValue.BringToFront();
            txtRecordFrequentValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            txtRecordFrequentValue.Location = new Point(nLeftPos, nTopPos);

            txtRecordFrequentValue.Size = new Size(nWidth, nControlHight);
            listView_RecordDetailSet.Controls.Add(txtRecordFrequentValue);  //>  将文本栏放在listview上
            txtRecordFrequentValue.Visible = false;
            #endregion

            // Taken after the editors are added and before any row is highlighted, so it is the
            // list's own background.
            m_defRowBackColor = listView_RecordDetailSet.BackColor;

            // Uses the system double-click time, but falls back to 450 ms when it lies outside 200
            // to 950 ms. For example, 500 is kept and 1200 becomes 450. This is also how long a
            // single click waits before it is handled.
            int dbTime = 0;
            dbTime = GetDoubleClickTime();
            if (dbTime > 950 || dbTime < 200)
            {
                dbTime = 450;
            }
            m_Timer2 = new System.Timers.Timer(dbTime);  //>  双击时间
            m_Timer2.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Out);
            // AutoReset false makes each Start fire only once. Enabling the timer here fires once
            // with m_nClick still 0, which Timer_Out ignores.
            m_Timer2.AutoReset = false;
            m_Timer2.Enabled = true;
        }
        /// <summary>
        /// Hides only the first visible editor, in this order, and returns true if one was hidden.
        /// The bound row is cleared after hiding, so a Leave raised by the hiding still sees it.
        /// From then on the Leave handlers skip the editor, because they require m_btCtrlBindRow
        /// &gt;= 0.
        /// </summary>
        private bool hideDynamicCtrls()
        {
            bool bDisSelCtrl = true;
            if (cbxSrcType.Visible)
            {
                cbxSrcType.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtRecordZone.Visible)
            {
                txtRecordZone.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtRecordZoneVarUpper.Visible)
            {
                txtRecordZoneVarUpper.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtRecordZoneVarLower.Visible)
            {
                txtRecordZoneVarLower.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtRecordFrequentVar.Visible)
            {
                txtRecordFrequentVar.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtRecordFrequentValue.Visible)
            {
                txtRecordFrequentValue.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else
            {
                bDisSelCtrl = false;
            }
            return bDisSelCtrl;
        }
        /// <summary>
        /// winList_DoubleClickInvoke 复用的  鼠标左键方法
        /// </summary>
        ///  new add 20240529
        public void Timer_Out(object source, System.Timers.ElapsedEventArgs e)
        {
            // A System.Timers.Timer raises Elapsed on a thread-pool thread, so the handler is
            // marshalled to the UI thread with Invoke. A second mouse-down before expiry turns 1
            // into 2, so a double click runs only the double-click handler, never the single-click
            // one. The count is taken and reset in one step before dispatch, so a mouse-down during
            // the handler starts a new click sequence.
            int nClick = System.Threading.Interlocked.Exchange(ref m_nClick, 0);
            if (2 == nClick)
            {
                this.Invoke(new list_DoubleClickInvoke(RecordDStlist_DoubleClick));
            }
            else if (1 == nClick)
            {
                this.Invoke(new list_DoubleClickInvoke(RecordDStlist_Click));
            }
        }
        /// <summary>
        /// Lists as import sources every step that already has recording rules and is not a
        /// condition or condition-add row. BtnSelOk_Click maps a combo index back to a step by
        /// repeating this exact filter, so both must change together.
        /// </summary>
        private void FreshUpDataComb()
        {
            comBoxSel.Items.Clear();
            string strStepTypeName = "";

            int nCountC = m_stepTCfg.Count();
            for (int l = 0; l < nCountC; l++)
            {
                int RecordCondCount = m_stepTCfg[l].setRecordDetailSetStS.m_vcRecordDetailSetStS.Count();
                if (RecordCondCount > 0 && m_stepTCfg[l].btStepType != EnumStepType.stConditionAdd && m_stepTCfg[l].btStepType != EnumStepType.stCondition)
                {
                    strStepTypeName = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + m_stepTCfg[l].dwStepID.ToString() + multLangMng.GetLangStr(EnumLangID.BuildTest_NoStep);
                    strStepTypeName += Misc.EnumStepTypeToStr(m_stepTCfg[l].btStepType);
                    comBoxSel.Items.Add(strStepTypeName);
                }
            }
        }
        /// <summary>
        /// The caption names the current step's type. With no valid current step it becomes empty.
        /// </summary>
        private void UpdateBtnCopyToSame()
        {
            string sSmb = "";
            if (nCurrStepRow >= 0 && m_stepTCfg.Count > nCurrStepRow)
            {
                sSmb = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyParamToStepType) + " ";
                sSmb += Misc.EnumStepTypeToStr(m_stepTCfg[nCurrStepRow].btStepType);
                sSmb += multLangMng.GetLangStr(EnumLangID.BuildTest_Steps);
            }
            btnCopyToSameStep.Text = sSmb;
        }
        /// <summary>
        /// Replaces the working rows with three fixed default rules. One new, unnamed entry is
        /// appended to the shared name table, and its index is used for both limits. Each limit is
        /// therefore variable-typed but shows an empty name, while the frequency uses the fixed
        /// value 1.0. Every click appends another table entry.
        /// </summary>
        private void BtnCreateDefault_Click(object sender, EventArgs e)
        {
            uint dwParamID;

            // Alias of the same shared list, so the Add below grows m_vcParamNameS.
            List<ParamName> vcParamNameS = m_vcParamNameS;
            string connected = "";
            // The index the next Add will receive. For a table of 7 names, the new entry gets
            // index 7.
            dwParamID = (uint)m_vcParamNameS.Count();
            ParamName recodeName = new ParamName();
            recodeName.strName = connected;
            recodeName.nType = 1;
            vcParamNameS.Add(recodeName);
            // Earlier working rows, the placeholder included, are discarded. updateDataList adds a
            // fresh placeholder.
            m_vcRecordDetailSetData.Clear();
            RecordDetailSt rdspDt = new RecordDetailSt();
            //>  24 NEXT_POINT 
            rdspDt.bValTypeSpeZoneUpper = true;
            rdspDt.bValTypeSpeZoneLower = true;
            rdspDt.bValTypeFrequent = false;
            rdspDt.fFrequentValue = 1.0f;
            rdspDt.dwSpeZoneVarID = 24117284; //>  0x0170 0024
            rdspDt.dwSpeZoneUpperVarID = dwParamID;
            rdspDt.dwSpeZoneLowerVarID = dwParamID;
            rdspDt.dwFrequentVarID = 24117284; //>  0x0170 0024
            rdspDt.btDFDataType = (byte)EnumDFDataType.eDFDataType_DF;

            m_vcRecordDetailSetData.Add(rdspDt);
            RecordDetailSt rdftDt = new RecordDetailSt();
            //>  23 CYCLE_NO 
            rdftDt.bValTypeSpeZoneUpper = true;
            rdftDt.bValTypeSpeZoneLower = true;
            rdftDt.bValTypeFrequent = false;
            rdftDt.fFrequentValue = 1.0f;
            rdftDt.dwSpeZoneVarID = 24117283; //>  0x0170 0023
            rdftDt.dwSpeZoneUpperVarID = dwParamID;
            rdftDt.dwSpeZoneLowerVarID = dwParamID;
            rdftDt.dwFrequentVarID = 24117283; //>  0x0170 0023
            rdftDt.btDFDataType = (byte)EnumDFDataType.eDFDataType_DF;
            m_vcRecordDetailSetData.Add(rdftDt);


            RecordDetailSt rdcycDt = new RecordDetailSt();
            //>  17 STEP_TIME_s 

            rdcycDt.bValTypeSpeZoneUpper = true;
            rdcycDt.bValTypeSpeZoneLower = true;
            rdcycDt.bValTypeFrequent = false;
            rdcycDt.fFrequentValue = 1.0f;
            rdcycDt.dwSpeZoneVarID = 22020114; //>  0x0150 0012
            rdcycDt.dwSpeZoneUpperVarID = dwParamID;
            rdcycDt.dwSpeZoneLowerVarID = dwParamID;
            rdcycDt.dwFrequentVarID = 22020114; //>  0x0150 0012
            rdcycDt.btDFDataType = (byte)EnumDFDataType.eDFDataType_DF;
            m_vcRecordDetailSetData.Add(rdcycDt);
            updateDataList();

        }
        /// <summary>
        /// Imports another step's rules after confirmation. The combo index counts only steps that
        /// pass FreshUpDataComb's filter, so the loop walks all steps counting matches. Example:
        /// step 0 has no rules, step 1 has rules, step 2 is a condition, step 3 has rules; index 1
        /// then selects step 3. If nothing matches, nSel stays 0.
        /// </summary>
        private void BtnSelOk_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataTipsImport), "Yes, No", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            int al = 0;
            al = comBoxSel.SelectedIndex;
            // A negative index means nothing is selected. The upper bound is only a coarse check,
            // because the combo lists no more entries than there are steps.
            if (al < 0 || al >= m_stepTCfg.Count())
            {
                return;
            }
            int t1 = 0;
            int len = 0;
            len = m_stepTCfg.Count();
            int ns = 0;
            int nSel = 0;
            for (ns = 0; ns < len; ns++)
            {
                if (m_stepTCfg[ns].setRecordDetailSetStS.m_vcRecordDetailSetStS.Count() > 0 && m_stepTCfg[ns].btStepType != EnumStepType.stConditionAdd && m_stepTCfg[ns].btStepType != EnumStepType.stCondition)
                {
                    if (t1 == al)
                    {
                        nSel = ns;
                        break;
                    }
                    ++t1;
                }
            }
            // Clones are taken so the working rows never share objects with the source step.
            m_vcRecordDetailSetData.Clear();
            StepInfoT stepinfo = m_stepTCfg[nSel];
            int s1 = stepinfo.setRecordDetailSetStS.m_vcRecordDetailSetStS.Count();
            int i;
            for (i = 0; i < s1; i++)
            {
                RecordDetailSt recordDetab = stepinfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[i].CopyClone();
                m_vcRecordDetailSetData.Add(recordDetab);
            }
            updateDataList();
        }
        /// <summary>
        /// After confirmation, gives every other step of the current step's type clones of the
        /// working rows, placeholders excluded. The working rows are not committed to the current
        /// step itself; that still needs the OK button.
        /// </summary>
        private void BtnCopyToSame_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataTipsCopySameType), "Yes, No", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            // Needs a current step, which exists only after one is picked in the step list.
            if (nCurrStepRow < 0 || nCurrStepRow >= m_stepTCfg.Count)
            {
                return;
            }

            int nEndSame = m_stepTCfg.Count();
            for (int i = 0; i < nEndSame; i++)
            {
                //>  not this no
                if (i != nCurrStepRow && m_stepTCfg[i].btStepType == m_stepTCfg[nCurrStepRow].btStepType)
                {
                    RecordDetailSetStS recordSetSts = m_stepTCfg[i].setRecordDetailSetStS;
                    // The target's old rules are dropped before the copy, not merged with it.
                    recordSetSts.m_vcRecordDetailSetStS.Clear();
                    int nCpyCnt = m_vcRecordDetailSetData.Count();
                    for (int l = 0; l < nCpyCnt; l++)
                    {
                        if (!m_vcRecordDetailSetData[l].m_bSpaceRow)
                        {
                            RecordDetailSt rdcy = m_vcRecordDetailSetData[l].CopyClone();
                            recordSetSts.m_vcRecordDetailSetStS.Add(rdcy);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Like BtnCopyToSame_Click, but targets every step except condition-add and stop steps,
        /// the current step included. Condition steps are included here even though the import list
        /// leaves them out.
        /// </summary>
        private void BtnCopyToAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataTipsCopyToAll), "Yes, No", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            int nEndSame = m_stepTCfg.Count();
            for (int a1 = 0; a1 < nEndSame; a1++)
            {
                if (m_stepTCfg[a1].btStepType != EnumStepType.stConditionAdd && m_stepTCfg[a1].btStepType != EnumStepType.stStop)
                {
                    RecordDetailSetStS recordSetSts = m_stepTCfg[a1].setRecordDetailSetStS;
                    recordSetSts.m_vcRecordDetailSetStS.Clear();
                    int nCpyCnt = m_vcRecordDetailSetData.Count();
                    for (int i = 0; i < nCpyCnt; i++)
                    {
                        if (!m_vcRecordDetailSetData[i].m_bSpaceRow)
                        {
                            RecordDetailSt rdcy = m_vcRecordDetailSetData[i].CopyClone();
                            recordSetSts.m_vcRecordDetailSetStS.Add(rdcy);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps a record type to the name shown in the cell. The names match the combo entries in
        /// editStrParamTypeItem, and any other value shows as UnAdd.
        /// </summary>
        private string getRecordDataModeNameByModeType(EnumDFDataType btDataMode)
        {
            String strName = "";
            switch (btDataMode)
            {
                case EnumDFDataType.eDFDataType_DF:
                    //> 24	DF	CAP
                    strName = "DF";
                    break;
                case EnumDFDataType.eDFDataType_OpenVolt:
                    //> 25	OpenVolt	VOLTAGE
                    strName = "OpenVolt";
                    break;
                case EnumDFDataType.eDFDataType_StepEnd:
                    //> 23	StepEnd	Cycle Number
                    strName = "StepEnd";
                    break;
                case EnumDFDataType.eDFDataType_StepEndVolt:
                    //> 24	StepEndVolt	VOLTAGE
                    strName = "StepEndVolt";
                    break;
                case EnumDFDataType.eDFDataType_PlatCap:
                    //> 22	PlatCap	CAP
                    strName = "PlatCap";
                    break;
                case EnumDFDataType.eDFDataType_Status:
                    //> 104	CycleStatus	12->Heat 13->Rech
                    strName = "CycleStatus";
                    break;
                default:
                    strName = "UnAdd";
                    break;

            }
            return strName;
        }

        /// <summary>
        /// Turns a raw variable ID into an index of the shared name table by appending a new entry
        /// named str. The top byte picks the entry type: 0x01 or 0x04 gives type 1, 0x02 or 0x03
        /// gives type 2. Example: with 12 names, 0x04000123 masks to 0x04000000, adds a type 1
        /// entry and returns 12. IDs below 0x10000 and other tags return 0 and add nothing.
        /// </summary>
        private uint gGetParamNameIDByReloadID(uint dwInVarID, String str)
        {
            uint dwParamNameID = 0;
            if (dwInVarID < 0x10000u)
            {
                return 0;
            }
            uint dwTypeTag;
            dwTypeTag = dwInVarID;
            dwTypeTag &= 0xFF000000;
            if (0x01000000u == dwTypeTag || 0x04000000u == dwTypeTag)
            {
                //> 公有变量ID
                dwParamNameID = (uint)m_vcParamNameS.Count();
                ParamName recodeName = new ParamName();
                recodeName.strName = str;
                recodeName.nType = 1;
                //>  1	 公有变量
                m_vcParamNameS.Add(recodeName);
            }
            else if (0x03000000u == dwTypeTag || 0x02000000u == dwTypeTag)
            {
                //> DLL变量ID
                dwParamNameID = (uint)m_vcParamNameS.Count();
                ParamName recodeName = new ParamName();
                recodeName.strName = str;
                recodeName.nType = 2;
                //>  2	 定制变量
                m_vcParamNameS.Add(recodeName);
            }
            return dwParamNameID;
        }
        /// <summary>
        /// Looks the name up among custom variables first, then in every message sub-pack. Returns
        /// true on the first exact, case-sensitive match and reports type 1 or 2 in nType. nType is
        /// left unchanged when nothing matches.
        /// </summary>
        private bool CheckIsVar(String strVarName, ref int nType)
        {
            bool bIsVar = false;
            String vcchName;
            int nCount = maddConstomVarS.m_vcConstomVar.Count;

            for (int j = 0; j < nCount; j++)
            {
                // The stored name is a char array, and the whole array becomes the string that is
                // compared.
                vcchName = new String(maddConstomVarS.m_vcConstomVar[j].m_vcchName);
                if (strVarName == vcchName)
                {
                    nType = 1; //>  1
                    bIsVar = true;
                    break;
                }
            }
            if (!bIsVar)
            {
                for (int j = 0; j < m_MsgPackAddS.m_vcMsgSubPackTAdds.Count; j++)
                {
                    for (int k = 0; k < m_MsgPackAddS.m_vcMsgSubPackTAdds[j].m_vcMsgSubPackT.Count; k++)
                    {
                        vcchName = new String(m_MsgPackAddS.m_vcMsgSubPackTAdds[j].m_vcMsgSubPackT[k].m_vcchName);
                        if (vcchName == strVarName)
                        {
                            nType = 2; //>  2
                            bIsVar = true;
                            break;
                        }
                    }
                    if (bIsVar)
                    {
                        break;
                    }
                }
            }
            return bIsVar;

        }
        /// <summary>
        /// IDs of 0x10000 and above count as variables without any lookup. A smaller ID must be a
        /// valid name-table index whose name CheckIsVar finds. An index past the end gives false,
        /// which callers show in red.
        /// </summary>
        private bool bCheckParamNameIsVarByID(uint dwVarID)
        {
            bool bIsVar = false;

            String strVarName = "";
            if (dwVarID < 0x10000u)
            {
                if (dwVarID < m_vcParamNameS.Count)
                {
                    strVarName = m_vcParamNameS.ElementAt((int)dwVarID).strName;
                    int nType = 0;
                    if (CheckIsVar(strVarName, ref nType))
                    {
                        bIsVar = true;
                    }
                }
            }
            else
            {
                bIsVar = true;
            }
            return bIsVar;
        }
        /// <summary>
        /// Fills the value, stop-condition, operator, condition-value, action, extra-action and
        /// init columns of one step row. Variable-typed fields are shown by name. A raw ID above
        /// 0x10000 is swapped for a new name-table index and written back into m_stepTCfg, so later
        /// redraws see a small ID and add no more entries. Names that are not known variables are
        /// painted red. nStepIndex must be the step's index in m_stepTCfg.
        /// </summary>
        private void RefreshStepTText_ADV(ref ITEM_VALUE_SINGLE dataItem, ref ListViewItem listItem, int nStepIndex = -1)
        {
            String str = "";
            // Reset to false after each column, so a red mark never carries over to the next
            // column.
            bool bUnknowVarToBeSet = false;

            ///>  20201127 new add 
            if ((dataItem.bitMap & bts_single_new.pos_modePara) != 0 && (dataItem.bitMap & bts_single_new.pos_modeParaValue) != 0)
            {
                // Fixed values are formatted for the argument's unit and then trimmed by the
                // helpers.
                if (!dataItem.m_bModeArgValueSetVar)
                {
                    str = Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);  ///>  dwCurent->>data->dModeArgValue   工步参数值	充电电流值
                    str = Misc.TrimFloatStr(ref str);
                }
                else
                {
                    // Variable values are read from the step itself, not from the display record.
                    if (m_stepTCfg.Count > nStepIndex)
                    {
                        if (m_stepTCfg[nStepIndex].boCtlParamValType)
                        {
                            str = "";
                            str = getParamNameByID(m_stepTCfg[nStepIndex].dwCtlParam);
                            if (!str.Equals("") && m_stepTCfg[nStepIndex].dwCtlParam > 0x10000u)
                            {
                                // After this write-back the ID is a table index below 0x10000, so
                                // bCheckParamNameIsVarByID checks the name instead of accepting
                                // the ID outright.
                                m_stepTCfg[nStepIndex].dwCtlParam = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].dwCtlParam, str);
                                //>  变量转换对应
                            }
                            bUnknowVarToBeSet = false;
                            if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].dwCtlParam)) //>  为变量  然后设置红色
                            {
                                bUnknowVarToBeSet = true;
                            }
                            else
                            {
                                bUnknowVarToBeSet = false;
                            }
                        }
                        else
                        {
                            str = "";
                        }
                    }
                    else
                    {
                        str = "";
                    }
                }
            }

            listItem.SubItems[NEW_COL_ARG_VALUE].Text = str;
            if (bUnknowVarToBeSet)
            {
                listItem.SubItems[NEW_COL_ARG_VALUE].ForeColor = Color.Red;
            }
            else
            {
                listItem.SubItems[NEW_COL_ARG_VALUE].ForeColor = Color.Black;
            }
            bUnknowVarToBeSet = false;

            // A current condition shows its unit tag and a time condition shows no unit. An
            // other-variable condition shows the variable's name from the first stop condition
            // instead of a unit.
            if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0)
            {
                //>  工步截止条件
                if (dataItem.endCond == EnumUnitType.eUnit_Curr)
                {
                    //>  eUnit_Curr
                    str = Misc.EnumUnitTypeToStr(dataItem.endCond) + Misc.UnitStrWithTag(dataItem.endCond); //>  工步截止条件
                }
                else
                {
                    str = Misc.EnumUnitTypeToStr(dataItem.endCond);
                    if (EnumUnitType.eUnit_Time != dataItem.endCond)
                    {
                        if (EnumUnitType.eUnit_Time != dataItem.endCond && EnumUnitType.eUnit_OtherVar != dataItem.endCond)
                        {
                            str += Misc.UnitStrWithTag(dataItem.endCond);//  工步截止条件
                        }
                        else if (EnumUnitType.eUnit_OtherVar == dataItem.endCond) //>  另外的变量
                        {
                            if (m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0] != null)
                            {
                                str = "";
                                str = getParamNameByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID);   //> getParamNameByID  取值
                                if (!str.Equals("") && m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID > 0x10000u)
                                {
                                    m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID, str);
                                    //> 变量转换对应
                                }

                                if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID))
                                {
                                    bUnknowVarToBeSet = true;
                                }
                                else
                                {
                                    bUnknowVarToBeSet = false;
                                }

                            }
                            else
                            {
                                //>  工步截止条件
                                str = "";
                            }
                        }
                    }
                }
            }
            else
            {
                str = "";
            }
            listItem.SubItems[NEW_COL_STOP_COND].Text = str;

            if (bUnknowVarToBeSet)
            {
                listItem.SubItems[NEW_COL_STOP_COND].ForeColor = Color.Red;
            }
            else
            {
                listItem.SubItems[NEW_COL_STOP_COND].ForeColor = Color.Black;
            }
            bUnknowVarToBeSet = false;


            // A time condition always shows the CMP_LARGE_EQUEL operator, whatever endCondOp
            // holds. Other conditions show their operator only when both the condition bit and the
            // operator bit are set.
            if (EnumUnitType.eUnit_Time != dataItem.endCond)
            {
                ///>  暂时检测时间不要运算符
                if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0 && (dataItem.bitMap & bts_single_new.pos_endCondOp) != 0)
                {
                    //>  工步运算符
                    str = Misc.EnumCndStepOpToStr(dataItem.endCondOp);
                }
                else
                {
                    str = "";
                }
            }
            else
            {
                str = Misc.EnumCndStepOpToStr(EnumCndStep_Operator.CMP_LARGE_EQUEL);
            }

            listItem.SubItems[NEW_COL_OPERATION].Text = str;
            listItem.SubItems[NEW_COL_OPERATION].ForeColor = Color.Black;

            if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0 && (dataItem.bitMap & bts_single_new.pos_endCondValue) != 0)
            {
                //>  工步截止条件值
                if (!dataItem.m_bEndCondValueSetVar)
                {
                    // Time values use hours-minutes-seconds-milliseconds formatting; other units
                    // are trimmed like the argument value.
                    if (dataItem.endCond == EnumUnitType.eUnit_Time)
                    {
                        str = Misc.ChangeToString(dataItem.endCondValue, EnumUnitType.eUnit_Time_HMSMillS); //>  工步截止条件值
                    }
                    else
                    {
                        //>  工步截止条件值
                        str = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                        str = Misc.TrimFloatStr(ref str);
                    }
                }
                else
                {
                    if (m_stepTCfg.Count > nStepIndex)
                    {
                        if (m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType)
                        {
                            str = getParamNameByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID);   //> getParamNameByID  取值
                            if (!str.Equals("") && m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID > 0x10000u)
                            {
                                m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID, str);
                                //> 变量转换对应
                            }
                            if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID))
                            {
                                bUnknowVarToBeSet = true;
                            }
                            else
                            {
                                bUnknowVarToBeSet = false;
                            }
                        }
                        else
                        {
                            str = "";
                        }
                    }
                    else
                    {
                        str = "";
                    }
                }
            }
            else
            {
                str = "";
            }
            listItem.SubItems[NEW_COL_OP_VALUE].Text = str;

            if (bUnknowVarToBeSet)
            {
                listItem.SubItems[NEW_COL_OP_VALUE].ForeColor = Color.Red;
            }
            else
            {
                listItem.SubItems[NEW_COL_OP_VALUE].ForeColor = Color.Black;
            }
            bUnknowVarToBeSet = false;

            // Named actions show their action text and a jump shows the target step number. Any
            // other type falls back to the next-step text.
            if ((dataItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
            { //>  工步转向号
                if (dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_PROTECT || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_STOP
                    || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_SUSPEND || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_COMPLETE || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_GET_CAP || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_AND)
                {
                    //>	工步转向号  LIST_NO_GOTO
                    str = Misc.EnumCndStepJumpTypeToStr(dataItem.dwJumpType);
                }
                else if (dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                {
                    str = string.Format("{0}", dataItem.dwJumpNo);
                }
                else
                {
                    str = Misc.EnumCndStepJumpTypeToStr(TagCondActType.ENUM_COND_ACT_NEXT_STEP);
                }
            }
            else
            {
                str = "";
            }
            listItem.SubItems[NEW_COL_GOTO].Text = str;
            listItem.SubItems[NEW_COL_GOTO].ForeColor = Color.Black;

            //>  工步附加动作
            str = "";
            // Extra action. A dwCallPrm below the name-table size is an index, and its name is
            // looked up among custom variables. A custom variable shows as name = expression; a
            // custom function shows its name only.
            if (m_stepTCfg.Count > nStepIndex)
            {
                if (dataItem.m_bCallPrm)
                {
                    int dwParamID;
                    ConstomVar constomRes;
                    int ncount;
                    dwParamID = (int)dataItem.dwCallPrm;
                    ncount = m_vcParamNameS.Count();


                    if (dwParamID < ncount) //>  vcParamNameS[dwParamID] 目前vcParamNameS.Count = 0 所以取值错误
                    {
                        //>  公有变量

                        constomRes = maddConstomVarS.gGetConstomVarByName(m_vcParamNameS[dwParamID].strName);
                        if (constomRes == null)
                        {
                            str = "";
                        }
                        else
                        {
                            str = new String(constomRes.m_vcchName);
                            String simpEndFormat = new String(constomRes.m_vcchExpStr);
                            if (constomRes.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                            {
                                //>  COSTOM_VAR
                                str = str + " = " + simpEndFormat; //>  处理偏差格式
                            }
                            else if (constomRes.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                            {

                            }
                        }
                    }
                    else
                    {
                        // An ID at or past the table size is resolved only when its top byte is
                        // 0x04. It is first converted to an index and stored back into the first
                        // stop condition; any other tag leaves the cell empty.
                        uint dwTypeTag;
                        dwTypeTag = dataItem.dwCallPrm;
                        dwTypeTag &= 0xFF000000;
                        if (0x04000000u == dwTypeTag)
                        {
                            //>		自定义变量
                            str = getParamNameByID(dataItem.dwCallPrm);
                            if (!str.Equals("") && dataItem.dwCallPrm > 0x10000u)
                            {
                                dataItem.dwCallPrm = gGetParamNameIDByReloadID(dataItem.dwCallPrm, str);
                                m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].dwCallPrm = dataItem.dwCallPrm;
                                //> 变量转换对应
                                constomRes = maddConstomVarS.gGetConstomVarByName(m_vcParamNameS[(int)dataItem.dwCallPrm].strName);
                                if (constomRes == null)
                                {
                                    str = "";
                                }
                                else
                                {
                                    //>  COSTOM_VAR
                                    str = new String(constomRes.m_vcchName);
                                    String simpEndFormat = new String(constomRes.m_vcchExpStr);
                                    if (constomRes.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                                    {
                                        //>  EXP
                                        str = str + " = " + simpEndFormat; //>  处理偏差格式
                                    }
                                    else if (constomRes.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                                    {

                                    }
                                }
                            }
                        }
                        else
                        {
                            str = "";
                        }
                    }

                }
                else
                {
                    str = "";
                }
            }
            listItem.SubItems[NEW_COL_SET_VALUE].Text = str;
            listItem.SubItems[NEW_COL_SET_VALUE].ForeColor = Color.Black;


            //>  工步初始化
            if ((dataItem.bitMap & bts_single_new.pos_initStep) != 0)
            { //>  工步
                if (m_stepTCfg.Count > nStepIndex)
                {
                    if (dataItem.m_bInitStep)
                    {
                        int dwParamID;
                        ConstomVar constomRes;
                        int ncount;
                        dwParamID = (int)dataItem.dwInitStep;
                        ncount = m_vcParamNameS.Count();

                        if (dwParamID < ncount) //>  vcParamNameS[dwParamID] 目前vcParamNameS.Count = 0 所以取值错误
                        {
                            //>  公有变量
                            constomRes = maddConstomVarS.gGetConstomVarByName(m_vcParamNameS[dwParamID].strName);
                            if (constomRes == null)
                            {
                                str = "";
                            }
                            else
                            {
                                str = new String(constomRes.m_vcchName);
                                String simpEndFormat = new String(constomRes.m_vcchExpStr);
                                if (constomRes.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                                {
                                    //>  COSTOM_VAR
                                    str = str + " = " + simpEndFormat; //>  处理偏差格式
                                }
                                else if (constomRes.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                                {

                                }
                            }
                        }
                        else
                        {
                            uint dwTypeTag;
                            dwTypeTag = dataItem.dwInitStep;
                            dwTypeTag &= 0xFF000000;
                            if (0x04000000u == dwTypeTag)
                            {
                                //>		自定义变量
                                str = getParamNameByID(dataItem.dwInitStep);
                                if (!str.Equals("") && dataItem.dwInitStep > 0x10000u)
                                {
                                    dataItem.dwInitStep = gGetParamNameIDByReloadID(dataItem.dwInitStep, str);
                                    m_stepTCfg[nStepIndex].dwInitStepID = dataItem.dwInitStep;
                                    //> 变量转换对应
                                    constomRes = maddConstomVarS.gGetConstomVarByName(m_vcParamNameS[(int)dataItem.dwInitStep].strName);
                                    if (constomRes == null)
                                    {
                                        str = "";
                                    }
                                    else
                                    {
                                        //>  COSTOM_VAR
                                        str = new String(constomRes.m_vcchName);
                                        String simpEndFormat = new String(constomRes.m_vcchExpStr);
                                        if (constomRes.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                                        {
                                            //>  EXP
                                            str = str + " = " + simpEndFormat; //>  处理偏差格式
                                        }
                                        else if (constomRes.m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                                        {

                                        }
                                    }
                                }
                            }
                            else
                            {
                                str = "";
                            }
                        }

                    }
                    else
                    {
                        str = "";
                    }
                }
            }
            else
            {
                str = "";
            }
            listItem.SubItems[NEW_COL_INIT_STEP].Text = str;
            listItem.SubItems[NEW_COL_INIT_STEP].ForeColor = Color.Black;

        }
        /// <summary>
        /// Copies only the first stop condition into the display record, and only when its enable
        /// bit 0 is set. All stop-related bitmap flags are set together, so a row shows either the
        /// full condition or none of it.
        /// </summary>
        private void setStopCondParamToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[0] != null)
            {
                if (stepInfo.IsEnableStopCondPrmBit(0))
                {
                    itemInfo.bitMap |= bts_single_new.pos_endCond;
                    itemInfo.endCond = (EnumUnitType)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCond;
                    itemInfo.endCondID = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID;
                    itemInfo.bitMap |= bts_single_new.pos_endCondOp;
                    itemInfo.endCondOp = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondOp;
                    itemInfo.bitMap |= bts_single_new.pos_endCondValue;
                    itemInfo.endCondValue = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondValue;
                    itemInfo.endCondValVarID = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondValID;
                    itemInfo.m_bEndCondValueSetVar = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType;
                    itemInfo.bitMap |= bts_single_new.pos_jumpStepNo;
                    itemInfo.dwJumpNo = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo;
                    itemInfo.dwJumpType = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwJumpType;
                    itemInfo.m_bCallPrm = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bCallPrm;
                    itemInfo.dwCallPrm = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwCallPrm;
                }
            }
        }
        /// <summary>
        /// Sets the init and ending flags and their IDs. When a flag is off, its ID is zeroed.
        /// </summary>
        private void setInitEndingStepToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            if (stepInfo.boInitStep)
            {
                itemInfo.m_bInitStep = true;
                itemInfo.bitMap |= bts_single_new.pos_initStep;
                itemInfo.dwInitStep = stepInfo.dwInitStepID;
            }
            else
            {
                itemInfo.m_bInitStep = false;
                itemInfo.dwInitStep = 0;
            }

            if (stepInfo.boEndingStep)
            {
                itemInfo.m_bEndingStep = true;
                itemInfo.bitMap |= bts_single_new.pos_endingStep;
                itemInfo.dwEndingStepID = stepInfo.dwEndingStepID;
            }
            else
            {
                itemInfo.m_bEndingStep = false;
                itemInfo.dwEndingStepID = 0;
            }

        }
        /// <summary>
        /// Translates one step into a display record, with the step type deciding the argument
        /// unit. For current-type steps the control bits pick static rate, dynamic rate or plain
        /// current, in that priority. Condition-add rows clear the bitmap so they show nothing,
        /// condition rows take no init or ending data, and pause rows take only that. Stop,
        /// cycle-voltage and the remaining listed types add nothing.
        /// </summary>
        private void SetStepInfoTToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            itemInfo.dwLineID = stepInfo.wStepLineID;
            itemInfo.dwStepID = stepInfo.dwStepID;    //>  该数据项为应该依赖于工步参数  STEP_NUMB 工步号
            itemInfo.dwStepType = stepInfo.btStepType;  //>  工步类型

            switch (stepInfo.btStepType)
            {
                case EnumStepType.stChgCurr:    //>  满充   //>  正常充电
                case EnumStepType.stDChgCurr:   //>  满放   //>  正常放电

                    itemInfo.bitMap |= bts_single_new.pos_modePara;
                    if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_STATIC))  //>  5
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic; //>  CRATE_FIXED  
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_DYNATIC)) //>  6
                    {
                        ///>  暂时没那么多选项所以固定数据为cc
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;  //>  CRATE_VARIABLE
                    }
                    else
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;   //>  CURRENT
                    }

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stChgVolt:
                case EnumStepType.stDChgVolt:

                    itemInfo.bitMap |= bts_single_new.pos_modePara;
                    itemInfo.modeArg = EnumUnitType.eUnit_Volt;   //>  VOLTAGE
                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                    itemInfo.bitMap |= bts_single_new.pos_modePara;
                    itemInfo.modeArg = EnumUnitType.eUnit_Power;   //>  Power_CHARGE
                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stChgCurrVolt: //>	恒流限压充电
                case EnumStepType.stDChgCurrVolt:
                    itemInfo.bitMap |= bts_single_new.pos_modePara;
                    //>  暂时没那么多选项所以固定数据为cc
                    if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_STATIC))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic; //>  CRATE_FIXED  
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_DYNATIC))
                    {
                        ///>  暂时没那么多选项所以固定数据为cc
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;  //>  CRATE_VARIABLE
                    }
                    else
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;   //>  CURRENT
                    }

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    itemInfo.bitMap |= bts_single_new.pos_modePara;
                    //>  暂时没那么多选项所以固定数据为cc
                    if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_STATIC))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic; //>  CRATE_FIXED  
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_DYNATIC))
                    {
                        ///>  暂时没那么多选项所以固定数据为cc
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;  //>  CRATE_VARIABLE
                    }
                    else
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;   //>  CURRENT
                    }

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                    itemInfo.bitMap |= bts_single_new.pos_modePara;
                    itemInfo.modeArg = EnumUnitType.eUnit_IR;   //>  DCIR
                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stConditionAdd: //>  new 未编辑前的说明新加行，需要其他操作，有强制转门含义因此直接赋空
                    itemInfo.bitMap = 0;
                    break;
                case EnumStepType.stRest:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stPulse:

                    // Rest, resistance-measure and pulse steps never set pos_modePara, so only
                    // their stop condition and init data appear.
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量

                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stCycle:
                    itemInfo.bitMap |= bts_single_new.pos_modePara;
                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                // Custom steps check voltage first. The voltage branch reads dCtlVoltValue, the
                // power branch dCtlParam1Value, and the others dCtlParamValue.
                case EnumStepType.stConstom:
                    itemInfo.bitMap |= bts_single_new.pos_modePara;
                    //>  暂时没那么多选项所以固定数据为cc
                    if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_VOLT))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Volt;
                        itemInfo.modeArgValue = stepInfo.dCtlVoltValue;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_STATIC))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic; //>  CRATE_FIXED  23
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_DYNATIC))
                    {
                        ///>  暂时没那么多选项所以固定数据为cc
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;  //>  CRATE_VARIABLE   24
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CP))
                    {
                        ///>  暂时没那么多选项所以固定数据为cc
                        itemInfo.modeArg = EnumUnitType.eUnit_Power;  //>  Power_CHARGE     eUnit_Power
                        itemInfo.modeArgValue = stepInfo.dCtlParam1Value;
                    }
                    else
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;   //>  CURRENT
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }

                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                // The first enabled control bit in this order wins. If none is set, no argument
                // flags are added and the argument columns stay empty.
                case EnumStepType.stCondition:
                    if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_VOLT))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara; //>  EnumCtrlParam_EnableBit.CTRL_PARA_VOLT
                        itemInfo.modeArg = EnumUnitType.eUnit_Volt;   //>  VOLTAGE
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CYCLE_END))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;//>  CTRL_PARA_CYCLE_END 
                        itemInfo.modeArg = EnumUnitType.eUnit_CycleEnd;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_STATIC))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara; //> CTRL_PARA_CC_STATIC 
                        //>  暂时没那么多选项所以固定数据为cc
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic; //>  CRATE_FIXED  
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_DYNATIC))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;  //>  CRATE_VARIABLE
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CP))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        itemInfo.modeArg = EnumUnitType.eUnit_Power;  //>  Power_CHARGE     eUnit_Power
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_CUR))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;   //>  CURRENT
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                    }

                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType; //>  设置的值是否是变量

                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stPause:
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;
                case EnumStepType.stStop:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stSim:
                case EnumStepType.stPCCCV:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Rebuilds m_dataAdv from the step list, one entry per step in the same order, and records
        /// the step count. It must run before listDftStyleStepTCfg_DrawAllItems and
        /// SearchStepLineNo, which read only m_dataAdv.
        /// </summary>
        public void setTSubItemDftValue()
        {
            int nRowCnt = m_nInttRow;
            m_dataAdv.Clear();
            int nStepCUpLim = m_stepTCfg.Count();
            for (int i = 0; i < nStepCUpLim; i++)
            {
                ITEM_VALUE_SINGLE data = new ITEM_VALUE_SINGLE(0);
                SetStepInfoTToListItem(ref data, m_stepTCfg[i]);
                m_dataAdv.Add(data);
            }
            nRowCnt = m_stepTCfg.Count();
            m_nRowCnt = nRowCnt;

        }
        /// <summary>
        /// Redraws the whole step list and keeps its scroll position. It adds m_nInttRow blank
        /// rows, then one more per step, and fills rows from the top. With 5 steps the list has 27
        /// rows: rows 0 to 4 show steps and the rest stay blank. Records changed by
        /// RefreshStepTText_ADV are stored back into m_dataAdv.
        /// </summary>
        private void listDftStyleStepTCfg_DrawAllItems()
        {
            int listProtion = 0;
            ListViewItem tpoItem;
            // Remembered so the top visible row can be restored after the rows are rebuilt.
            tpoItem = listDftStyleStepCfg.TopItem; //>  获取当前滚动条最上面item项
            int nCount = listDftStyleStepCfg.Items.Count;
            for (int k = 0; k < nCount; k++)
            {
                if (tpoItem.Equals(listDftStyleStepCfg.Items[k]))
                {
                    listProtion = k;
                    break;
                }
            }

            // BeginUpdate suspends painting while the rows are rebuilt; the matching EndUpdate
            // follows the loop.
            listDftStyleStepCfg.BeginUpdate();
            ///>  注意  一定要配合EndUpdate()使用
            listDftStyleStepCfg.Items.Clear();

            for (int j = 0; j < m_nInttRow; j++)
            {
                listDftStyleStepCfg.Items.Add("");
            }
            int nDataList;
            nDataList = m_dataAdv.Count;
            for (int i = 0; i < nDataList; i++)
            {
                ITEM_VALUE_SINGLE data = m_dataAdv[i];
                // The added row only extends the list. The row actually filled is Items[i], so
                // step i always lands on row i.
                ListViewItem newItem = listDftStyleStepCfg.Items.Add("");
                newItem = listDftStyleStepCfg.Items[i];
                //>  储存冲放
                for (int j = 0; j <= NEW_COL_INIT_STEP; j++) //> 10
                {
                    // j runs from 0 through NEW_COL_INIT_STEP, adding 11 sub-items after the
                    // item's own text, so sub-item indexes 1 to 10 exist.
                    newItem.SubItems.Add("");
                }
                string displayStr;
                displayStr = ""; //>  工步号[0~998]  只有工步的时候
                // Condition and condition-add rows carry no step number, so their number cell
                // stays empty.
                if (data.dwStepType != EnumStepType.stCondition && data.dwStepType != EnumStepType.stConditionAdd)
                {
                    displayStr = string.Format("{0}", data.dwStepID); //>  这两个工步类型都没有工步号
                }
                newItem.SubItems[NEW_COL_STEP_NO].Text = displayStr; //>   工步号
                //>  对应列表的工步号
                switch (data.dwStepType)
                {
                    // Charge-type numbers are blue and discharge-type numbers are red; other types
                    // keep the default colour.
                    case EnumStepType.stChgCurr:
                    case EnumStepType.stChgVolt:
                    case EnumStepType.stChgCurrVolt:
                    case EnumStepType.stChgPower:
                    case EnumStepType.stChgRes:
                    case EnumStepType.stChgPowerVolt:
                        newItem.SubItems[NEW_COL_STEP_NO].ForeColor = Color.RoyalBlue;
                        break;
                    case EnumStepType.stDChgCurr:
                    case EnumStepType.stDChgPower:

                    case EnumStepType.stDChgRes:
                    case EnumStepType.stDChgCurrVolt:
                    case EnumStepType.stDChgPowerVolt:
                        newItem.SubItems[NEW_COL_STEP_NO].ForeColor = Color.Red;
                        break;
                    case EnumStepType.stRest:
                    case EnumStepType.stCycle:
                    case EnumStepType.stStop:
                        //> 以下相当于不走颜色了
                        break;
                    default:
                        break;
                }

                switch (data.dwStepType)
                {
                    case EnumStepType.stChgCurr:
                    case EnumStepType.stDChgCurr:
                    case EnumStepType.stChgVolt:
                    case EnumStepType.stRest:
                    case EnumStepType.stChgCurrVolt:

                    case EnumStepType.stDChgPower:
                    case EnumStepType.stChgPower:

                    case EnumStepType.stDChgRes:
                    case EnumStepType.stChgRes:
                    case EnumStepType.stMeasureRes:
                    case EnumStepType.stPulse:
                    case EnumStepType.stDChgCurrVolt:
                    case EnumStepType.stChgPowerVolt:
                    case EnumStepType.stDChgPowerVolt:
                    case EnumStepType.stConstom:
                        //> 0	STEP_CHARGE	CHARGE
                        //> 	//>  stDChgVolt 特殊一点 ,
                        //> 5	STEP_DISCHARGE	STATIC
                        //> 2	STEP_STANDBY	REST
                        //> 14	STEP_PULS	PULSE
                        //> 23	STEP_Constom Step的定制状态
                        displayStr = Misc.EnumStepTypeToStr(data.dwStepType);
                        newItem.SubItems[NEW_COL_STEP_NAME].Text = displayStr; //>   工步名称

                        switch (data.dwStepType)
                        {
                            case EnumStepType.stChgCurr:
                            case EnumStepType.stChgVolt:
                            case EnumStepType.stChgCurrVolt:

                            case EnumStepType.stChgPower:

                            case EnumStepType.stChgRes:
                            case EnumStepType.stChgPowerVolt:
                                newItem.SubItems[NEW_COL_STEP_NAME].ForeColor = Color.RoyalBlue;
                                break;
                            case EnumStepType.stDChgCurr:

                            case EnumStepType.stDChgPower:

                            case EnumStepType.stDChgRes:
                            case EnumStepType.stDChgCurrVolt:
                            case EnumStepType.stDChgPowerVolt:
                                newItem.SubItems[NEW_COL_STEP_NAME].ForeColor = Color.Red;
                                break;
                            default:
                                //>  表示都按黑色走
                                newItem.SubItems[NEW_COL_STEP_NAME].ForeColor = Color.Black;
                                break;
                        }


                        // The current unit always gets its tag, time never does, and every other
                        // unit gets its tag.
                        if ((data.bitMap & bts_single_new.pos_modePara) != 0) //"工步参数"
                        {
                            if (data.modeArg == EnumUnitType.eUnit_Curr)
                            {
                                displayStr = Misc.EnumUnitTypeToStr(data.modeArg) + Misc.UnitStrWithTag(data.modeArg);
                            }
                            else
                            {
                                displayStr = Misc.EnumUnitTypeToStr(data.modeArg);
                                if (EnumUnitType.eUnit_Time != data.modeArg)
                                {
                                    displayStr += Misc.UnitStrWithTag(data.modeArg);
                                }
                            }
                        }
                        else
                        {
                            displayStr = "";
                        }

                        newItem.SubItems[NEW_COL_STEP_ARG].Text = displayStr; //>   工步参数

                        // Storing the record back keeps any IDs that RefreshStepTText_ADV
                        // converted in m_dataAdv.
                        RefreshStepTText_ADV(ref data, ref newItem, i);
                        m_dataAdv[i] = data;


                        //data.modeArgValue, data.modeArg:参数值,参数类型,nStepIndex = i（步骤类型）
                        break;
                    case EnumStepType.stCycle:
                        displayStr = Misc.EnumStepTypeToStr(data.dwStepType);
                        newItem.SubItems[NEW_COL_STEP_NAME].Text = displayStr; //>   工步名称
                        displayStr = multLangMng.GetLangStr(EnumLangID.BuildTest_StepStart);
                        newItem.SubItems[NEW_COL_STEP_ARG].Text = displayStr;  //>   工步参数

                        RefreshStepTText_ADV(ref data, ref newItem, i);
                        m_dataAdv[i] = data;
                        //>  20201207 new add
                        break;
                    case EnumStepType.stSim:
                        displayStr = Misc.EnumStepTypeToStr(data.dwStepType);
                        newItem.SubItems[NEW_COL_STEP_NAME].Text = displayStr; //>   工步名称
                        displayStr = System.Text.Encoding.Default.GetString(m_stepTCfg[i].vcSimFileName).Trim('\0');
                        newItem.SubItems[NEW_COL_STEP_ARG].Text = displayStr;  //>   工步参数
                        break;
                    // Discharge-voltage rows show only their name, in red; their argument and
                    // condition columns stay blank.
                    case EnumStepType.stDChgVolt:
                        displayStr = Misc.EnumStepTypeToStr(data.dwStepType);
                        newItem.SubItems[NEW_COL_STEP_NAME].Text = displayStr; //>   工步名称
                        newItem.SubItems[NEW_COL_STEP_NAME].ForeColor = Color.Red;
                        //>  20201207 new add
                        break;
                    case EnumStepType.stPause:
                        displayStr = Misc.EnumStepTypeToStr(data.dwStepType);
                        newItem.SubItems[NEW_COL_STEP_NAME].Text = displayStr; //>   工步名称
                        //>  20201207 new add
                        break;
                    case EnumStepType.stPCCCV:
                        displayStr = Misc.EnumStepTypeToStr(data.dwStepType);
                        newItem.SubItems[NEW_COL_STEP_NAME].Text = displayStr; //>   工步名称
                                                                               //>  20201207 new add
                        break;

                    case EnumStepType.stStop:
                        displayStr = Misc.EnumStepTypeToStr(data.dwStepType);
                        newItem.SubItems[NEW_COL_STEP_NAME].Text = displayStr; //>   工步名称
                        break;
                    case EnumStepType.stConditionAdd:
                        ///> 本质是添加新的工步 所有取消
                        displayStr = "";
                        break;
                    case EnumStepType.stCondition:
                        //> 工步类型
                        displayStr = "";
                        newItem.SubItems[NEW_COL_STEP_NAME].Text = displayStr; //>   工步名称

                        if ((data.bitMap & bts_single_new.pos_modePara) != 0) //"工步参数"
                        {
                            displayStr = Misc.EnumUnitTypeToStr(data.modeArg);
                            if (EnumUnitType.eUnit_Time != data.modeArg && EnumUnitType.eUnit_CycleEnd != data.modeArg)
                            {
                                displayStr += Misc.UnitStrWithTag(data.modeArg);
                            }
                        }
                        else
                        {
                            displayStr = "";
                        }

                        newItem.SubItems[NEW_COL_STEP_ARG].Text = displayStr; //>   工步参数

                        RefreshStepTText_ADV(ref data, ref newItem, i);
                        m_dataAdv[i] = data;
                        //>  20201207 new add
                        break;
                    // Unsupported types show an error box, once for every such step in the list.
                    case EnumStepType.stCycVolt:
                    case EnumStepType.stLCCCCV:
                    default:
                        string msg = multLangMng.GetLangStr(EnumLangID.BuildTest_UnknowStepMode);
                        string headLine = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit);
                        MessageBox.Show(msg, headLine);
                        break;


                } //>  end switch
            }
            listDftStyleStepCfg.EndUpdate();

            // The scroll restore is skipped when the old top row was row 0, which is where a
            // rebuilt list already starts.
            if (listProtion > 0)
            {
                if (listProtion <= listDftStyleStepCfg.Items.Count)
                {
                    listDftStyleStepCfg.TopItem = listDftStyleStepCfg.Items[listProtion]; //>  恢复鼠标滚动条位置
                }
            }

            //>  所实现功能为   当前显示codeList滚动条位置恢复原来位置
        }
        /// <summary>
        /// Rebuilds the record list from the working list, one list row per entry, so list row i
        /// always matches m_vcRecordDetailSetData[i]. Real rows are numbered l + 1 and placeholder
        /// entries are drawn by UpdateSpaceDataItem. If no placeholder exists, AddDataItem appends
        /// one, so the list always ends with an editable row.
        /// </summary>
        private void updateDataList()
        {
            /// >  Items.Clear() 清空所有行
            listView_RecordDetailSet.BeginUpdate();
            listView_RecordDetailSet.Items.Clear();

            // An empty working list gets a placeholder both on screen and in the data, and nothing
            // else is drawn.
            if (m_vcRecordDetailSetData.Count <= 0)
            {
                AddSpaceDataItem();
                listView_RecordDetailSet.EndUpdate();
                return;
            }


            // Stays true until a placeholder entry is met; after that no extra placeholder is
            // appended.
            bool bLeastSpace = true;
            int nCount = 0;
            //> Count
            nCount = m_vcRecordDetailSetData.Count();

            for (int l = 0; l < nCount; l++)
            {
                RecordDetailSt rcSt = m_vcRecordDetailSetData[l];
                if (!rcSt.m_bSpaceRow)//>  SpaceRow
                {
                    ListViewItem Item = listView_RecordDetailSet.Items.Add("");

                    string str = "";
                    /// >  new add 20240529
                    str = (l + 1).ToString();
                    Item.SubItems.Add(str); //>  序号
                    string strCK = "";
                    strCK = getParamNameByID(rcSt.dwSpeZoneVarID);
                    Item.SubItems.Add(strCK); //>  区间变量名称
                    // Each limit and the frequency value shows either a variable name or the fixed
                    // number, as chosen by its bValType flag.
                    if (rcSt.bValTypeSpeZoneUpper)
                    {
                        strCK = getParamNameByID(rcSt.dwSpeZoneUpperVarID);
                        Item.SubItems.Add(strCK); //>  区间上限
                    }
                    else
                    {
                        strCK = Convert.ToString(rcSt.fSpeZoneUpperValue);
                        Item.SubItems.Add(strCK); //>  区间上限
                    }
                    if (rcSt.bValTypeSpeZoneLower)
                    {
                        strCK = getParamNameByID(rcSt.dwSpeZoneLowerVarID);
                        Item.SubItems.Add(strCK);  //>  区间下限
                    }
                    else
                    {
                        strCK = Convert.ToString(rcSt.fSpeZoneLowerValue);
                        Item.SubItems.Add(strCK);  //>  区间下限
                    }
                    strCK = getParamNameByID(rcSt.dwFrequentVarID);
                    Item.SubItems.Add(strCK);  //>	密度条件
                    if (rcSt.bValTypeFrequent)
                    {
                        strCK = getParamNameByID(rcSt.dwFrequentValueID);
                        Item.SubItems.Add(strCK);  //>  密度值
                    }
                    else
                    {
                        strCK = Convert.ToString(rcSt.fFrequentValue);
                        Item.SubItems.Add(strCK);  //>  密度值
                    }
                    strCK = getRecordDataModeNameByModeType((EnumDFDataType)rcSt.btDFDataType);
                    Item.SubItems.Add(strCK); //>   记录类型
                } //>  else new space row to add 
                else
                {
                    UpdateSpaceDataItem();
                    bLeastSpace = false;
                }
            }
            if (bLeastSpace)
            {
                AddSpaceDataItem();
            }

            ///>  end for
            listView_RecordDetailSet.EndUpdate();

            // mstepInfo stays null until a step is picked, and until then the title is left as it
            // is.
            setgpbPosParamName(mstepInfo);
        }


        /// <summary>
        /// Lets only backspace (8), the digits 0 to 9 (48 to 57) and the decimal point (46)
        /// through. A minus sign is rejected, so negative numbers cannot be typed in these boxes.
        /// </summary>
        private void itxtDigitalControl_KeyPress(object sender, KeyPressEventArgs e)
        {

            //>  这是允许输入退格键
            if ((e.KeyChar != (char)8))
            {
                //>  这是允许输入0-9数字
                if ((e.KeyChar < (char)48) || (e.KeyChar > (char)57))
                {
                    //>  这是允许输入小数点
                    if (e.KeyChar != (char)46)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Single-click handler, run by Timer_Out after the double-click delay. It finds the
        /// clicked row and column. A right click shows the context menu, and a left click opens the
        /// editor for that column or toggles multi-selection on the index column. A click below the
        /// rows appends a placeholder.
        /// </summary>
        private void RecordDStlist_Click()
        {
            // Closing an open editor first lets its Leave handler finish before a new cell is
            // bound.
            hideDynamicCtrls();
            //>  20201207 add	if(m_bReadOnly)
            if (m_bReadOnly)
            {
                return;
            }
            // Uses the position saved at mouse-down, because the mouse may have moved during the
            // delay.
            Point cmd_mousept = new Point(m_PointMouse.X, m_PointMouse.Y);  //>  鼠标坐标
            int nWidth = 0;
            int n;
            ListViewItem rightSelectPoint = listView_RecordDetailSet.HitTest(cmd_mousept).Item; //>  获取右键选中的那一行

            if (rightSelectPoint != null)
            {
                m_currRow = listView_RecordDetailSet.Items.IndexOf(rightSelectPoint);
                //>  当前单击行数值Items.index
            }
            else
            {
                var dspList = listView_RecordDetailSet;
                // The small image list height, 21 pixels in InitializeComponent, serves as the row
                // height here.
                int width = dspList.Columns[0].ImageList.ImageSize.Height;
                //>  每个工步表格高度？
                if (listView_RecordDetailSet.Items.Count == 0)
                {
                    m_currRow = 0;
                }
                else
                {
                    // A click below the last row counts as a new-row click if it falls within
                    // Count + 2 row heights from the top. With 3 rows of 21 pixels, a y below 105
                    // gives row 3; lower clicks are ignored.
                    int nPosMar = (listView_RecordDetailSet.Items.Count + 2) * width;
                    if (cmd_mousept.Y < nPosMar)
                    {
                        //>  for   new   space  row 
                        m_currRow = listView_RecordDetailSet.Items.Count;
                    }
                    else
                    {
                        return;
                    }
                }


            }

            // Finds the column by summing widths until they pass X. With widths 0, 50 and 140, an
            // X of 120 stops at column 2, the zone variable. A click to the right of the last
            // column is ignored.
            nWidth = 0;
            for (n = 0; n < listView_RecordDetailSet.Columns.Count; n++)
            {
                nWidth += listView_RecordDetailSet.Columns[n].Width;
                if (nWidth > cmd_mousept.X)
                {
                    break;
                }
            }
            if (n >= listView_RecordDetailSet.Columns.Count)
            {
                return;
            }
            m_currClm = n;

            // A list with no rows at all gets a placeholder, and the click ends there.
            if (listView_RecordDetailSet.Items.Count <= 0)
            {
                ListViewItem targeger = listView_RecordDetailSet.Items.Add("");
                //>  赋值到指定对象
                AddDataItem(targeger);
                return;
            }
            if (m_currRow < listView_RecordDetailSet.Items.Count)
            {
                if (m_MouseButton == MouseButtons.Right)
                {
                    // Paste is offered only after a successful copy; Copy and Delete are always
                    // shown.
                    if (bHasCopy)
                    {
                        menuOnList.Items[1].Visible = true;
                    }
                    else
                    {
                        menuOnList.Items[1].Visible = false;
                    }

                    menuOnList.Items[0].Visible = true;
                    menuOnList.Items[2].Visible = true;
                    menuOnList.Show(listView_RecordDetailSet, cmd_mousept.X, cmd_mousept.Y);
                }
                else
                {
                    // Binding the row lets the editor's Leave handler write back even after
                    // m_currRow has moved on.
                    ListViewItem.ListViewSubItem targitem = listView_RecordDetailSet.Items[m_currRow].SubItems[m_currClm];
                    m_btCtrlBindRow = m_currRow;
                    if (m_currClm == NEW_COL_ZONE_VAR)
                    {
                        //>  区间变量名称
                        editStrZoneNameItem(targitem);
                    }
                    else if (m_currClm == NEW_COL_ZONE_UPPER)
                    {
                        // A single click on a limit opens the numeric text box, so a fixed number
                        // is typed. A double click opens the variable picker instead.
                        editStrZoneUpperItem(targitem);
                        //>  区间上限

                    }
                    else if (m_currClm == NEW_COL_ZONE_LOWER)
                    {
                        editStrZoneLowerItem(targitem);
                        //>  区间下限

                    }
                    else if (m_currClm == NEW_COL_FREQUENT_VAR)
                    {
                        editStrFrequentVarNameItem(targitem);
                        //>  密度条件
                    }
                    else if (m_currClm == NEW_COL_FREQUENT_VAL)
                    {
                        //>  密度值
                        editStrFrequentValueItem(targitem);
                    }
                    else if (m_currClm == NEW_COL_DF_DATA_TYPE)
                    {
                        editStrParamTypeItem(targitem);
                        //>  记录类型
                    }
                    // The index column has no editor; clicking it toggles the row in the
                    // multi-selection used by copy and delete.
                    if (m_currClm == NEW_COL_INDEX) //>  第1列为序号列可设置单独选择
                    {
                        bCopyCtrlList(m_currRow);
                    }

                }
                // Every cell of the clicked row is highlighted, for right and left clicks alike.
                for (int index = 0; index < listView_RecordDetailSet.Items[m_currRow].SubItems.Count; index++)
                {
                    //>  完全选中当前行颜色设置
                    listView_RecordDetailSet.Items[m_currRow].SubItems[index].BackColor = m_clkRowBackColor;
                }
            }
            else
            {
                // A click at or past the end adds a placeholder row to both the list and the data.
                ListViewItem targeger = listView_RecordDetailSet.Items.Add("");
                /// >为了传递指针对象一定要通过变量赋值传递选定对象
                AddDataItem(targeger);
            }
            // While Ctrl is held the previous highlight stays, so several rows appear selected.
            if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < listView_RecordDetailSet.Items.Count)
            {
                if (!m_bCtrl)
                {
                    for (int index = 0; index < listView_RecordDetailSet.Items[m_lastRow].SubItems.Count; index++)
                    {
                        //>  完全选中当前行颜色设置
                        listView_RecordDetailSet.Items[m_lastRow].SubItems[index].BackColor = m_defRowBackColor;
                    }
                }
            }
            m_lastRow = m_currRow;
        }
        /// <summary>
        /// Double-click handler with the same row and column search as the single click. The
        /// editors differ: both limits and the frequency value open the variable picker. There is
        /// no context menu and no index-column selection.
        /// </summary>
        private void RecordDStlist_DoubleClick()
        {
            hideDynamicCtrls();
            //>  20201207 add	if(m_bReadOnly)
            if (m_bReadOnly)
            {
                return;
            }
            Point cmd_mousept = new Point(m_PointMouse.X, m_PointMouse.Y);  //>  鼠标坐标
            int nWidth = 0;
            int n;
            ListViewItem rightSelectPoint = listView_RecordDetailSet.HitTest(cmd_mousept).Item; //>  获取右键选中的那一行

            if (rightSelectPoint != null)
            {
                m_currRow = listView_RecordDetailSet.Items.IndexOf(rightSelectPoint);
                //>  当前单击行数值Items.index
            }
            else
            {
                var dspList = listView_RecordDetailSet;
                int width = dspList.Columns[0].ImageList.ImageSize.Height;
                //>  每个工步表格高度？
                if (listView_RecordDetailSet.Items.Count == 0)
                {
                    m_currRow = 0;
                }
                else
                {
                    int nPosMar = (listView_RecordDetailSet.Items.Count + 2) * width;
                    if (cmd_mousept.Y < nPosMar)
                    {
                        //>  for   new   space  row 
                        m_currRow = listView_RecordDetailSet.Items.Count;
                    }
                    else
                    {
                        return;
                    }
                }


            }

            nWidth = 0;
            for (n = 0; n < listView_RecordDetailSet.Columns.Count; n++)
            {
                nWidth += listView_RecordDetailSet.Columns[n].Width;
                if (nWidth > cmd_mousept.X)
                {
                    break;
                }
            }
            if (n >= listView_RecordDetailSet.Columns.Count)
            {
                return;
            }
            m_currClm = n;

            if (listView_RecordDetailSet.Items.Count <= 0)
            {
                ListViewItem targeger = listView_RecordDetailSet.Items.Add("");
                //>  赋值到指定对象
                AddDataItem(targeger);
                return;
            }
            if (m_currRow < listView_RecordDetailSet.Items.Count)
            {
                ListViewItem.ListViewSubItem targitem = listView_RecordDetailSet.Items[m_currRow].SubItems[m_currClm];
                m_btCtrlBindRow = m_currRow;
                if (m_currClm == NEW_COL_ZONE_VAR)
                {
                    //>  区间变量名称
                    editStrZoneNameItem(targitem);
                }
                else if (m_currClm == NEW_COL_ZONE_UPPER || m_currClm == NEW_COL_ZONE_LOWER || m_currClm == NEW_COL_FREQUENT_VAL)
                {
                    //>  区间上限 区间下限 密度值
                    editStrVarNameID(targitem);

                }
                else if (m_currClm == NEW_COL_FREQUENT_VAR)
                {
                    editStrFrequentVarNameItem(targitem);
                    //>  密度条件
                }
                else if (m_currClm == NEW_COL_DF_DATA_TYPE)
                {
                    editStrParamTypeItem(targitem);
                    //>  记录类型
                }

                for (int index = 0; index < listView_RecordDetailSet.Items[m_currRow].SubItems.Count; index++)
                {
                    //>  完全选中当前行颜色设置
                    listView_RecordDetailSet.Items[m_currRow].SubItems[index].BackColor = m_clkRowBackColor;
                }
            }
            else
            {
                ListViewItem targeger = listView_RecordDetailSet.Items.Add("");
                /// >为了传递指针对象一定要通过变量赋值传递选定对象
                AddDataItem(targeger);
            }
            if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < listView_RecordDetailSet.Items.Count)
            {
                if (!m_bCtrl)
                {
                    for (int index = 0; index < listView_RecordDetailSet.Items[m_lastRow].SubItems.Count; index++)
                    {
                        //>  完全选中当前行颜色设置
                        listView_RecordDetailSet.Items[m_lastRow].SubItems[index].BackColor = m_defRowBackColor;
                    }
                }
            }
            m_lastRow = m_currRow;
        }
        /// <summary>
        /// Every mouse-down saves the button, position and row. A first click restarts the timer. A
        /// second click within the system interval has Clicks &gt; 1 and raises m_nClick to 2
        /// without restarting a running timer (an elapsed one is started again), so one expiry
        /// runs the double-click handler.
        /// </summary>
        private void listRecordDST_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks > 1)
            {
                m_nClick = 2;
                if (!m_Timer2.Enabled)
                {
                    m_Timer2.Start();
                }
            }
            else
            {
                m_nClick = 1;
                m_Timer2.Stop();  //>  中断定时器函数
                m_Timer2.Start(); //>  启动定时器函数
            }

            m_MouseButton = e.Button;
            // Cursor position converted to list-view coordinates, the same space as the hit tests
            // and cell bounds.
            m_PointMouse = listView_RecordDetailSet.PointToClient(Control.MousePosition); //>  相对于listview的坐标
            ListViewItem lvi = listView_RecordDetailSet.GetItemAt(m_PointMouse.X, m_PointMouse.Y);
            if (lvi == null)
            {
                m_nMouseDownRow = -1;
            }
            else
            {
                m_nMouseDownRow = lvi.Index;
            }
        }







        private void AddSpaceDataItem()
        {
            ListViewItem targeger = listView_RecordDetailSet.Items.Add("");
            //>  赋值到指定对象
            AddDataItem(targeger);
        }

        /// <summary>
        /// Fills a new list row as a placeholder and appends a matching space-row record, keeping
        /// list rows and data entries aligned. The number shown is Count + 1, taken before the
        /// append: with 3 entries the placeholder is numbered 4.
        /// </summary>
        private void AddDataItem(ListViewItem dataItem)
        {
            RecordDetailSt rcSt = new RecordDetailSt();
            rcSt.m_bSpaceRow = true;
            int nCont = m_vcRecordDetailSetData.Count + 1;
            string str = "";
            {
              /// >  new add 20240529
                str = nCont.ToString();
                dataItem.SubItems.Add(str); //>  序号
                str = "*";
                dataItem.SubItems.Add(str); //>  区间变量名称
                str = "";
                dataItem.SubItems.Add(str); //>  区间上限
                dataItem.SubItems.Add(str); //>  区间下限
                dataItem.SubItems.Add(str); //>  密度条件
                dataItem.SubItems.Add(str); //>  密度值
                dataItem.SubItems.Add(str); //>  记录类型
            }
            m_vcRecordDetailSetData.Add(rcSt);
        }


        /// <summary>
        /// Draws an existing placeholder entry without adding data. Its number is the working-list
        /// count, which already includes this entry: 3 real rows followed by the placeholder show
        /// 4.
        /// </summary>
        private void UpdateSpaceDataItem()
        {
            ListViewItem dataItem = listView_RecordDetailSet.Items.Add("");
            int nCont = m_vcRecordDetailSetData.Count();
            string str = "";
            {
              /// >  new add 20240529
                str = nCont.ToString();
                dataItem.SubItems.Add(str); //>  序号
                str = "*";
                dataItem.SubItems.Add(str); //>  区间变量名称
                str = "";
                dataItem.SubItems.Add(str); //>  区间上限
                dataItem.SubItems.Add(str); //>  区间下限
                dataItem.SubItems.Add(str); //>  密度条件
                dataItem.SubItems.Add(str); //>  密度值
                dataItem.SubItems.Add(str); //>  记录类型
            }
        }
        /// <summary>
        /// The entry order here must match the index mapping in ComboxCtrl_Leave. Note that
        /// StepEndVolt comes before StepEnd.
        /// </summary>
        private void editStrParamTypeItem(ListViewItem.ListViewSubItem subItem)
        {
            cbxSrcType.Items.Clear();

            cbxSrcType.Items.Add("DF");
            cbxSrcType.Items.Add("OpenVolt");
            cbxSrcType.Items.Add("StepEndVolt");
            cbxSrcType.Items.Add("StepEnd");
            cbxSrcType.Items.Add("PlatCap");
            cbxSrcType.Items.Add("CycleStatus");
            if (subItem != null)
            {
                // The box covers the cell, slightly inset. Setting Text on a drop-down list
                // selects the matching entry, if there is one. Tag keeps the cell for the Leave
                // handler.
                Rectangle rect = subItem.Bounds;
                cbxSrcType.Bounds = new Rectangle(rect.Left + 1, rect.Top - 1, rect.Width - 1, rect.Height);
                cbxSrcType.Text = subItem.Text;
                cbxSrcType.Visible = true;
                Misc.BringToFrontOfList(cbxSrcType);
                cbxSrcType.Tag = subItem;
                cbxSrcType.Select();
                cbxSrcType.Focus();
            }
        }
        /// <summary>
        /// Opens the variable picker and, on OK with a selection, names the zone variable. The same
        /// variable also becomes the frequency variable, the record type resets to DF, and the row
        /// stops being a placeholder. Only the clicked cell's text changes on screen until the list
        /// is redrawn.
        /// </summary>
        private void editStrZoneNameItem(ListViewItem.ListViewSubItem subItem)
        {
            winFromSelConstom winSelConstom = new winFromSelConstom(m_MsgPackAddS, maddConstomVarS, m_btsmbusdbcMode, 1);
            winSelConstom.StartPosition = FormStartPosition.CenterParent;
            if (winSelConstom.ShowDialog() == DialogResult.OK)
            {
                if (winSelConstom.m_bSelSta)
                {
                    uint dwParamNameID = 0;
                    string str = "";
                    // The record is changed in place and is not written back to the list.
                    RecordDetailSt rdtrd = m_vcRecordDetailSetData[m_currRow];

                    // Every pick adds a name-table entry and stores that entry's index.
                    dwParamNameID = gGetParamNameIDBywinSel(ref winSelConstom, ref str);
                    listView_RecordDetailSet.Items[m_currRow].SubItems[m_currClm].Text = str;
                    if (m_currClm == NEW_COL_ZONE_VAR)
                    {
                        //>  处理区间变量名称
                        rdtrd.m_bSpaceRow = false;
                        rdtrd.dwSpeZoneVarID = dwParamNameID;
                        //>  对应赋值
                        rdtrd.dwFrequentVarID = dwParamNameID;
                        //>  对应赋值
                        rdtrd.btDFDataType = (byte)EnumDFDataType.eDFDataType_DF;  //>  默认赋值
                    }
                }
            }
        }
        /// <summary>
        /// Same as the zone-name pick, but it changes only the frequency variable and leaves the
        /// placeholder flag as it is.
        /// </summary>
        private void editStrFrequentVarNameItem(ListViewItem.ListViewSubItem subItem)
        {
            winFromSelConstom winSelConstom = new winFromSelConstom(m_MsgPackAddS, maddConstomVarS, m_btsmbusdbcMode, 1);
            winSelConstom.StartPosition = FormStartPosition.CenterParent;
            if (winSelConstom.ShowDialog() == DialogResult.OK)
            {
                if (winSelConstom.m_bSelSta)
                {
                    uint dwParamNameID = 0;
                    string str = "";
                    RecordDetailSt rdtrd = m_vcRecordDetailSetData[m_currRow];

                    dwParamNameID = gGetParamNameIDBywinSel(ref winSelConstom, ref str);
                    listView_RecordDetailSet.Items[m_currRow].SubItems[m_currClm].Text = str;
                    if (m_currClm == NEW_COL_FREQUENT_VAR)
                    {
                        //>  处理密度条件
                        rdtrd.dwFrequentVarID = dwParamNameID;
                        //>  对应赋值

                    }
                }
            }
        }
        /// <summary>
        /// Opens the numeric box over the upper-limit cell; strCtrl_Leave stores the value.
        /// </summary>
        private void editStrZoneUpperItem(ListViewItem.ListViewSubItem subItem)
        {

            if (subItem != null)
            {
                Rectangle rect = subItem.Bounds;
                txtRecordZoneVarUpper.Bounds = new Rectangle(rect.Left + 2, rect.Top + 5, rect.Width - 3, rect.Height - 3);
                txtRecordZoneVarUpper.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtRecordZoneVarUpper.Text = subItem.Text;
                txtRecordZoneVarUpper.Visible = true;
                Misc.BringToFrontOfList(txtRecordZoneVarUpper);
                txtRecordZoneVarUpper.Tag = subItem;
                txtRecordZoneVarUpper.Select();
                txtRecordZoneVarUpper.Focus();
            }
        }
        private void editStrZoneLowerItem(ListViewItem.ListViewSubItem subItem)
        {

            if (subItem != null)
            {
                Rectangle rect = subItem.Bounds;
                txtRecordZoneVarLower.Bounds = new Rectangle(rect.Left + 2, rect.Top + 5, rect.Width - 3, rect.Height - 3);
                txtRecordZoneVarLower.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtRecordZoneVarLower.Text = subItem.Text;
                txtRecordZoneVarLower.Visible = true;
                Misc.BringToFrontOfList(txtRecordZoneVarLower);
                txtRecordZoneVarLower.Tag = subItem;
                txtRecordZoneVarLower.Select();
                txtRecordZoneVarLower.Focus();
            }

        }
        /// <summary>
        /// Stores a picked variable as the upper limit, lower limit or frequency value, depending
        /// on m_currClm. That field switches to variable type and its fixed number is zeroed.
        /// </summary>
        private void editStrVarNameID(ListViewItem.ListViewSubItem subItem)
        {
            winFromSelConstom winSelConstom = new winFromSelConstom(m_MsgPackAddS, maddConstomVarS, m_btsmbusdbcMode, 1);
            winSelConstom.StartPosition = FormStartPosition.CenterParent;
            if (winSelConstom.ShowDialog() == DialogResult.OK)
            {
                if (winSelConstom.m_bSelSta)
                {
                    uint dwParamNameID = 0;
                    string str = "";
                    RecordDetailSt rdtrd = m_vcRecordDetailSetData[m_currRow];
                    dwParamNameID = gGetParamNameIDBywinSel(ref winSelConstom, ref str);
                    listView_RecordDetailSet.Items[m_currRow].SubItems[m_currClm].Text = str;
                    if (m_currClm == NEW_COL_ZONE_UPPER)
                    {
                        //>  区间上限	region_limit_high;
                        rdtrd.bValTypeSpeZoneUpper = true;
                        rdtrd.fSpeZoneUpperValue = 0.0f;
                        rdtrd.dwSpeZoneUpperVarID = dwParamNameID;
                    }
                    else if (m_currClm == NEW_COL_ZONE_LOWER)
                    {
                        //>  区间下限	region_limit_low;
                        rdtrd.bValTypeSpeZoneLower = true;
                        rdtrd.fSpeZoneLowerValue = 0.0f;
                        rdtrd.dwSpeZoneLowerVarID = dwParamNameID;
                    }
                    else if (m_currClm == NEW_COL_FREQUENT_VAL)
                    {
                        //>  密度值	frequent_value;	
                        rdtrd.bValTypeFrequent = true;
                        rdtrd.fFrequentValue = 0.0f;
                        rdtrd.dwFrequentValueID = dwParamNameID;
                    }
                }
            }
        }
        /// <summary>
        /// Adds the picked item to the shared name table and returns its index, with the picked
        /// name in str. Mode 1 is a custom variable (type 1) and mode 2 a message sub-pack item
        /// (type 2). Any other mode returns 0 and leaves str unchanged.
        /// </summary>
        private uint gGetParamNameIDBywinSel(ref winFromSelConstom pwinFromSelConstom, ref string str)
        {
            uint dwParamNameID = 0;
            if (pwinFromSelConstom.m_btMode == 1) //>  1
            {
                ConstomVar ptr;
                ptr = pwinFromSelConstom.m_ConstomSel;
                str = new String(ptr.m_vcchName);

                dwParamNameID = (uint)m_vcParamNameS.Count();
                ParamName recodeName = new ParamName();
                recodeName.strName = str;
                recodeName.nType = 1;
                //>  1	 公有变量
                m_vcParamNameS.Add(recodeName);

            }
            else if (pwinFromSelConstom.m_btMode == 2) //>  2
            {
                MsgSubPackT ptr;
                ptr = pwinFromSelConstom.m_MsgSubPack;
                str = new String(ptr.m_vcchName);

                dwParamNameID = (uint)m_vcParamNameS.Count();
                ParamName recodeName = new ParamName();
                recodeName.strName = str;
                recodeName.nType = 2;
                //>  2	 定制变量
                m_vcParamNameS.Add(recodeName);
            }
            return dwParamNameID;
        }
        /// <summary>
        /// Returns the display name for an ID. Below 0x10000 the ID is a name-table index. Above
        /// it, the top byte chooses the source: 0x01 or 0x04 look up custom variables, 0x02 or 0x03
        /// message sub-packs. Unknown IDs and tags, and out-of-range indexes, give an empty string.
        /// </summary>
        public string getParamNameByID(uint dwVarID)
        {
            string strVarName = "";
            if (dwVarID < 0x10000u)
            {
                ///>  参数相关用以后整理
                var vtParamArray = m_vcParamNameS;
                if (dwVarID < vtParamArray.Count)
                {
                    strVarName = vtParamArray.ElementAt((int)dwVarID).strName;
                }
            }
            else
            {
                uint dwTypeTag;
                dwTypeTag = dwVarID;
                dwTypeTag &= 0xFF000000;
                if (0x01000000u == dwTypeTag || 0x04000000u == dwTypeTag)
                {
                    //>  公有变量ID
                    ConstomVar res = new ConstomVar();
                    res = maddConstomVarS.gGetConstomVarByID(dwVarID);
                    if (res != null)
                    {
                        strVarName = new String(res.m_vcchName);
                    }
                }
                else if (0x03000000u == dwTypeTag || 0x02000000u == dwTypeTag)
                {
                    //>  DLL变量ID
                    MsgSubPackT res = new MsgSubPackT();
                    res = m_MsgPackAddS.gGetMsgSubPackTByID(dwVarID);
                    if (res != null)
                    {
                        strVarName = new String(res.m_vcchName);
                    }
                }
            }
            return strVarName;
        }
        /// <summary>
        /// Opens the numeric box over the frequency-value cell.
        /// </summary>
        private void editStrFrequentValueItem(ListViewItem.ListViewSubItem subItem)
        {
            if (subItem != null)
            {
                Rectangle rect = subItem.Bounds;
                txtRecordFrequentValue.Bounds = new Rectangle(rect.Left + 2, rect.Top + 5, rect.Width - 3, rect.Height - 3);
                txtRecordFrequentValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtRecordFrequentValue.Text = subItem.Text;
                txtRecordFrequentValue.Visible = true;
                Misc.BringToFrontOfList(txtRecordFrequentValue);
                txtRecordFrequentValue.Tag = subItem;
                txtRecordFrequentValue.Select();
                txtRecordFrequentValue.Focus();
            }
        }
        /// <summary>
        /// Writes the chosen record type into the bound record and shows its canonical name in the
        /// cell. The row comes from m_btCtrlBindRow, so a cleared binding makes this handler do
        /// nothing.
        /// </summary>
        private void ComboxCtrl_Leave(object sender, EventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox cboGridCtrl = (ComboBox)sender;
                if (cboGridCtrl.Tag is ListViewItem.ListViewSubItem && m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_RecordDetailSet.Items.Count)
                {
                    var iRow = m_btCtrlBindRow;

                    if (cboGridCtrl.SelectedIndex >= 0)
                    {
                        //>  已选中
                        RecordDetailSt rcd;
                        rcd = m_vcRecordDetailSetData[iRow];
                        string ccp = "";
                        // Indexes follow the entry order in editStrParamTypeItem.
                        if (cboGridCtrl.SelectedIndex == 0)
                        {
                            rcd.btDFDataType = (byte)EnumDFDataType.eDFDataType_DF;
                        }
                        else if (cboGridCtrl.SelectedIndex == 1)
                        {
                            rcd.btDFDataType = (byte)EnumDFDataType.eDFDataType_OpenVolt;

                        }
                        else if (cboGridCtrl.SelectedIndex == 2)
                        {
                            rcd.btDFDataType = (byte)EnumDFDataType.eDFDataType_StepEndVolt;

                        }
                        else if (cboGridCtrl.SelectedIndex == 3)
                        {
                            rcd.btDFDataType = (byte)EnumDFDataType.eDFDataType_StepEnd;

                        }
                        else if (cboGridCtrl.SelectedIndex == 4)
                        {
                            rcd.btDFDataType = (byte)EnumDFDataType.eDFDataType_PlatCap;

                        }
                        else if (cboGridCtrl.SelectedIndex == 5)
                        {
                            rcd.btDFDataType = (byte)EnumDFDataType.eDFDataType_Status;

                        }
                        ccp = getRecordDataModeNameByModeType((EnumDFDataType)rcd.btDFDataType);
                        (cboGridCtrl.Tag as ListViewItem.ListViewSubItem).Text = ccp;
                    }
                    // Leave passes a non-null EventArgs, so this branch runs only for a direct
                    // call with null. Otherwise the box stays visible until hideDynamicCtrls hides
                    // it.
                    if (e == null)
                    {
                        cboGridCtrl.Items.Clear();
                        cboGridCtrl.Visible = false;
                        listView_RecordDetailSet.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Paints each entry with a white background and black text; selection and focus do not
        /// change the colours. Index -1, which has no item, is skipped.
        /// </summary>
        private void cmboxDFType_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxSrcType.Items.Count > 0)
            {
                Color bakColor;
                Color foreColor;
                bakColor = Color.White;
                foreColor = Color.Black;

                if (e.Index < 0)
                {
                    return;
                }

                using (SolidBrush bakBrush = new SolidBrush(bakColor))
                using (SolidBrush foreBrush = new SolidBrush(foreColor))
                {
                    e.Graphics.FillRectangle(bakBrush, e.Bounds);
                    e.Graphics.DrawString(cbxSrcType.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);//>  plus
                }
            }
        }
        /// <summary>
        /// Writes edited text back, with the field chosen by m_currClm. A number becomes a fixed
        /// value and clears the variable flag. Any other text sets the variable flag and zeroes the
        /// value, while the stored variable ID stays as it was. The zone-name and
        /// frequency-variable columns only update the cell text.
        /// </summary>
        private void strCtrl_Leave(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            // Needs a cell in Tag and a valid bound row; otherwise nothing is written.
            if (textBox.Tag is ListViewItem.ListViewSubItem && m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_RecordDetailSet.Items.Count)
            {
                var iRow = m_btCtrlBindRow;
                string val = textBox.Text;
                val = val.Trim();
                // After an edit the whole row is marked with the highlight colour.
                listView_RecordDetailSet.Items[iRow].BackColor = m_clkRowBackColor;
                RecordDetailSt rcd;
                rcd = m_vcRecordDetailSetData[iRow];
                if (m_currClm == NEW_COL_ZONE_UPPER)
                {
                    if (Misc.IsNumber(val))
                    {
                        float numberVal;
                        numberVal = Convert.ToSingle(val);
                        rcd.bValTypeSpeZoneUpper = false;    ///>  非变量
                        rcd.fSpeZoneUpperValue = numberVal;    ///>  回写更新

                    }
                    else
                    {
                        rcd.bValTypeSpeZoneUpper = true;
                        rcd.fSpeZoneUpperValue = 0.0f;

                    }
                }
                else if (m_currClm == NEW_COL_ZONE_LOWER)
                {
                    if (Misc.IsNumber(val))
                    {
                        float numberVal;
                        numberVal = Convert.ToSingle(val);
                        rcd.bValTypeSpeZoneLower = false;    ///>  非变量
                        rcd.fSpeZoneLowerValue = numberVal;    ///>  回写更新

                    }
                    else
                    {
                        rcd.bValTypeSpeZoneLower = true;
                        rcd.fSpeZoneLowerValue = 0.0f;

                    }
                }
                else if (m_currClm == NEW_COL_FREQUENT_VAL)
                {
                    if (Misc.IsNumber(val))
                    {
                        float numberVal;
                        numberVal = Convert.ToSingle(val);
                        rcd.bValTypeFrequent = false;    ///>  非变量
                        rcd.fFrequentValue = numberVal;    ///>  回写更新

                    }
                    else
                    {
                        rcd.bValTypeFrequent = true;
                        rcd.fFrequentValue = 0.0f;

                    }
                }

                (textBox.Tag as ListViewItem.ListViewSubItem).Text = val;
            }

        }


        /// <summary>
        /// Toggles a row's record in the multi-selection. Without Ctrl the selection is emptied
        /// first, so a plain click selects just this row. Records are matched by reference, and a
        /// row already selected is removed and unhighlighted. Returns false when the row has no
        /// record.
        /// </summary>
        private bool bCopyCtrlList(int nCurrRow)
        {
            if (!m_bCtrl)
            {
                m_vcRecordDetailCtrl.Clear();
            }
            if (nCurrRow < m_vcRecordDetailSetData.Count)
            {
                bool hasSel = false;
                RecordDetailSt ptrd = m_vcRecordDetailSetData.ElementAt(nCurrRow);
                int nCtrlCount = m_vcRecordDetailCtrl.Count;
                for (int i = 0; i < m_vcRecordDetailCtrl.Count; i++)
                {
                    if (ptrd == m_vcRecordDetailCtrl[i])
                    {
                        hasSel = true;
                        m_vcRecordDetailCtrl.RemoveAt(i);
                        for (int index = 0; index < listView_RecordDetailSet.Items[nCurrRow].SubItems.Count; index++)
                        {
                            //>  完全选中当前行颜色设置
                            listView_RecordDetailSet.Items[nCurrRow].SubItems[index].BackColor = m_defRowBackColor;
                        }
                    }
                }
                if (!hasSel)
                {
                    m_vcRecordDetailCtrl.Add(ptrd);
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes every selected record from the working list by reference, then clears the
        /// selection and redraws. If the placeholder was removed, updateDataList adds a new one.
        /// m_currRow becomes -1, so keyboard actions wait for a new click.
        /// </summary>
        private void menuItemDel_Click(object sender, EventArgs e)
        {
            int nCCount;
            nCCount = m_vcRecordDetailCtrl.Count();
            for (int j = 0; j < nCCount; j++)
            {
                RecordDetailSt ptrd = m_vcRecordDetailCtrl[j];
                int nCount = m_vcRecordDetailSetData.Count();
                for (int i = 0; i < nCount; i++)
                {
                    // Only the first match is removed, then the scan moves on to the next selected
                    // record.
                    if (ptrd == m_vcRecordDetailSetData[i])
                    {
                        m_vcRecordDetailSetData.RemoveAt(i);
                        break;
                    }
                }
            }

            m_bCtrl = false;
            m_vcRecordDetailCtrl.Clear();
            updateDataList();
            m_currRow = -1;
        }
        /// <summary>
        /// Inserts the copied records at the clicked row. The tail from m_currRow on is moved
        /// aside, the copies are appended, and the tail is put back. Example: with rows A, B, C and
        /// the placeholder, pasting X at row 1 gives A, X, B, C and the placeholder.
        /// </summary>
        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            int currPos = m_currRow;
            m_vcRecordDetailTrans.Clear(); //>  先清空粘贴板再操作
            int nCount;
            nCount = m_vcRecordDetailSetData.Count();
            // Runs only when the clicked row lies within the working list.
            if (currPos + 1 <= nCount)
            {
                ///>  先复制
                for (int i = m_currRow; i < m_vcRecordDetailSetData.Count;)
                {
                    // i stays at m_currRow because RemoveAt shifts the next entry into that index.
                    // The loop ends once the list is cut down to m_currRow entries.
                    m_vcRecordDetailTrans.Add(m_vcRecordDetailSetData[i]);
                    m_vcRecordDetailSetData.RemoveAt(i);
                }
                ///>  后粘贴
                int nCpy;
                nCpy = m_vcRecordDetailCopy.Count();
                for (int i = 0; i < nCpy; i++)
                {
                    m_vcRecordDetailSetData.Add(m_vcRecordDetailCopy[i].CopyClone());
                }
                int TranCount;
                TranCount = m_vcRecordDetailTrans.Count();
                for (int i = 0; i < TranCount; i++)
                {

                    m_vcRecordDetailSetData.Add(m_vcRecordDetailTrans[i]);
                }
            }
            // The paste hides the menu's Paste entry until the next copy.
            bHasCopy = false;
            m_bCtrl = false;
            updateDataList();
        }
        /// <summary>
        /// Clones the selected non-placeholder records into the copy buffer, so later edits to the
        /// originals do not change what is pasted. The selection is then cleared and m_currRow
        /// reset.
        /// </summary>
        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            m_vcRecordDetailCopy.Clear();
            int nCCount;
            nCCount = m_vcRecordDetailCtrl.Count();
            for (int i = 0; i < nCCount; i++)
            {
                if (!m_vcRecordDetailCtrl[i].m_bSpaceRow)
                {
                    bHasCopy = true;
                    RecordDetailSt rcd = m_vcRecordDetailCtrl[i].CopyClone();
                    m_vcRecordDetailCopy.Add(rcd);
                }
            }
            m_bCtrl = false;
            m_vcRecordDetailCtrl.Clear();
            m_currRow = -1;
        }
        /// <summary>
        /// Checks only rows whose limits are both fixed numbers, and fails if any upper limit is
        /// below its lower limit; equal limits pass. For example, upper 3.0 with lower 4.2 fails. A
        /// row with a variable limit is never checked.
        /// </summary>
        public bool CkeckParam()
        {
            int nCount = m_vcRecordDetailSetData.Count;
            for (int i = 0; i < nCount; i++)
            {
                if (!m_vcRecordDetailSetData[i].bValTypeSpeZoneUpper && !m_vcRecordDetailSetData[i].bValTypeSpeZoneLower)
                {
                    if (m_vcRecordDetailSetData[i].fSpeZoneUpperValue < m_vcRecordDetailSetData[i].fSpeZoneLowerValue)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Commits only after validation, then refreshes the import list so the current step
        /// appears there once it has rules.
        /// </summary>
        private void btn_SelRecordDetailOk_Click(object sender, EventArgs e)
        {
            if (!CkeckParam())
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDeDataTipsUpperGreateLower));
                return;
            }
            UseRecordDetailSet();
            FreshUpDataComb();
        }
        /// <summary>
        /// Replaces the current step's rules with clones of the working rows, placeholders left
        /// out. Without a current step nothing is written.
        /// </summary>
        private void UseRecordDetailSet()
        {
            if (nCurrStepRow < 0 || nCurrStepRow >= m_stepTCfg.Count)
            {
                return;
            }
            m_stepTCfg[nCurrStepRow].setRecordDetailSetStS.m_vcRecordDetailSetStS.Clear();
            for (int l = 0; l < m_vcRecordDetailSetData.Count; l++)
            {
                if (!m_vcRecordDetailSetData[l].m_bSpaceRow) //>  not space to modify
                {
                    RecordDetailSt rdDt = m_vcRecordDetailSetData[l].CopyClone();
                    m_stepTCfg[nCurrStepRow].setRecordDetailSetStS.m_vcRecordDetailSetStS.Add(rdDt);
                }
            }
        }

        /// <summary>
        /// Any close reports OK to the caller, so the dialog result does not tell whether rules
        /// were committed; only the buttons commit.
        /// </summary>
        private void winFormRecordDetailSet_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.DialogResult = DialogResult.OK;

        }
        /// <summary>
        /// m_bCtrl is set only by ControlKey key-down and cleared by key-up. Ctrl+D, Ctrl+C and
        /// Ctrl+P run delete, copy and paste, and Delete deletes without Ctrl. All of them need a
        /// clicked row (m_currRow &gt;= 0).
        /// </summary>
        private void listView_RecordDetailSet_KeyDown(object sender, KeyEventArgs e)
        {
            //>  ctrl键判断
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = true; //>  ctrl是否点击
            }

            if (m_currRow >= 0)
            {
                if (e.KeyCode == Keys.D)//>  删除
                {
                    if (m_bCtrl)//>ctrl
                        menuItemDel_Click(null, null); //>  删除
                }
                else if (e.KeyCode == Keys.C)//>  复制
                {
                    if (m_bCtrl)//>ctrl
                        menuItemCopy_Click(null, null); //>  复制
                }
                else if (e.KeyCode == Keys.P)//>  粘贴
                {
                    if (m_bCtrl)//>ctrl
                        menuItemPaste_Click(null, null); //>  粘贴
                }
                else if (e.KeyCode == Keys.Delete)//>  删除
                {
                    menuItemDel_Click(null, null); //>  删除
                }


            }
        }
        private void listView_RecordDetailSet_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = false; //>  ctrl是否点击
            }
        }
        private int SearchStepLineNo(int nStepNo)
        {
            int nGetLineNo = -1;
            int nCount;
            nCount = m_dataAdv.Count();
            for (int i = 0; i < nCount; i++)
            {
                if (m_dataAdv[i].dwStepID == nStepNo)
                {
                    nGetLineNo = m_dataAdv[i].dwLineID;
                    break;
                }
            }
            return nGetLineNo;
        }
        /// <summary>
        /// Selects a step in the step list and loads its rules. The row is found first by a hit
        /// test with X shifted by a scroll value, then by a hit test at x = 5, and finally by
        /// adding up row heights. The chosen row is highlighted and the previous one restored. The
        /// step's rules, the import list and the copy button caption are then reloaded.
        /// </summary>
        private void listDftStyleStepCfg_MouseUp(object sender, MouseEventArgs e)
        {
            int nFirst;
            //>  scollbar select row 
            int nScrollY;
            // Scroll values read for bars 0 and 1. The first shifts X; the second, multiplied by
            // 10, shifts Y in the last fallback.
            nFirst = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 0);
            nScrollY = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 1);
            int posX = e.X + nFirst;

            int posY = e.Y;

            Point cmd_mousept = new Point(posX, posY);  //>  鼠标坐标

            m_MouseButton = e.Button;

            ListViewItem rightSelectPoint = listDftStyleStepCfg.HitTest(cmd_mousept).Item; //>  获取右键选中的那一行
            int nHitRow;
            if (rightSelectPoint != null)
            {
                nHitRow = listDftStyleStepCfg.Items.IndexOf(rightSelectPoint);
                m_nStepListCurrRow = nHitRow;
                //>  当前单击行数值Items.index
            }
            else
            {
                // x = 5 lies inside column 1, so a click to the right of all columns still finds
                // its row.
                Point cmd_mouseptPos = new Point(5, posY);  //>  鼠标坐标
                ListViewItem rightSelectPoint_5 = listDftStyleStepCfg.HitTest(cmd_mouseptPos).Item; //>  获取右键选中的那一行
                if (rightSelectPoint_5 != null)
                {
                    nHitRow = listDftStyleStepCfg.Items.IndexOf(rightSelectPoint_5);
                    m_nStepListCurrRow = nHitRow;
                    //>  当前单击行数值Items.index
                }
                else
                {
                    posY = e.Y + nScrollY * 10;  //10是增加倍数
                    ListView dspList;
                    dspList = (ListView)sender;
                    int width = dspList.Columns[0].ImageList.ImageSize.Height;

                    if (listDftStyleStepCfg.Items.Count == 0)
                    {
                        m_nStepListCurrRow = 0;
                    }
                    else
                    {
                        int i;
                        int nWidth = width;
                        int nCount;
                        nCount = listDftStyleStepCfg.Items.Count;
                        for (i = 0; i < nCount; i++)
                        {
                            // Rows are taken to share the image list height. With 21 pixels and a
                            // 21-pixel start, y = 50 stops at row 1.
                            nWidth += listDftStyleStepCfg.Items[i].ImageList.ImageSize.Height;
                            if (nWidth > posY)
                            {
                                break;
                            }
                        }
                        if (i >= listDftStyleStepCfg.Items.Count)
                        {
                            return;
                        }
                        m_nStepListCurrRow = i;
                    }
                }

            }

            // Any row of the list view qualifies, so padding rows can be highlighted too.
            if (m_nStepListCurrRow >= 0 && m_nStepListCurrRow < listDftStyleStepCfg.Items.Count)
            {
                for (int index = 0; index < listDftStyleStepCfg.Items[m_nStepListCurrRow].SubItems.Count; index++)
                {
                    //>  完全选中当前行颜色设置
                    listDftStyleStepCfg.Items[m_nStepListCurrRow].SubItems[index].BackColor = m_clkRowBackColor;
                }
            }

            int nStepLineNo = -1;
            int nStepNo = -1;

            // Only rows backed by a step load anything; padding rows below the steps are only
            // highlighted.
            if (m_nStepListCurrRow >= 0 && m_nStepListCurrRow < m_dataAdv.Count)
            {
                nStepNo = (int)m_dataAdv[m_nStepListCurrRow].dwStepID;
                nStepLineNo = SearchStepLineNo(nStepNo);
                // The line ID from SearchStepLineNo is one-based, hence the -1.
                mstepInfo = m_stepTCfg[nStepLineNo - 1];
                // setRecordDetailSet replaces the working rows, so row additions and deletions not
                // committed with OK are dropped here.
                setRecordDetailSet(mstepInfo);
                nCurrStepRow = nStepLineNo - 1;
                FreshUpDataComb();
                updateDataList();
                UpdateBtnCopyToSame();
            }
            if (m_nStepListLastRow >= 0 && m_nStepListLastRow != m_nStepListCurrRow && m_nStepListLastRow < listDftStyleStepCfg.Items.Count)
            {
                for (int index = 0; index < listDftStyleStepCfg.Items[m_nStepListLastRow].SubItems.Count; index++)
                {
                    //>  恢复上次选中行颜色
                    listDftStyleStepCfg.Items[m_nStepListLastRow].SubItems[index].BackColor = m_defRowBackColor;
                }
            }
            m_nStepListLastRow = m_nStepListCurrRow;
        }
        /// <summary>
        /// Up and Down move the selection by one step row and load that step the same way a mouse
        /// click does. Up stops at row 0 and Down at the last step row, so padding rows are never
        /// reached. EnsureVisible scrolls the new row into view.
        /// </summary>
        private void listDftStyleStepCfg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                if (m_nStepListCurrRow > 0 && m_nStepListCurrRow <= m_dataAdv.Count - 1)
                {
                    if (m_nStepListCurrRow - 1 < listDftStyleStepCfg.Items.Count)
                    {
                        for (int index = 0; index < listDftStyleStepCfg.Items[m_nStepListCurrRow - 1].SubItems.Count; index++)
                        {
                            //>  完全选中当前行颜色设置
                            listDftStyleStepCfg.Items[m_nStepListCurrRow - 1].SubItems[index].BackColor = m_clkRowBackColor;
                        }
                    }
                    m_nStepListCurrRow--;
                    listDftStyleStepCfg.Items[m_nStepListCurrRow].EnsureVisible(); //>  保证选中行可视
                }

                // Runs even when the move was blocked at an edge, so the current step is reloaded.
                if (m_nStepListCurrRow >= 0 && m_nStepListCurrRow <= m_dataAdv.Count - 1)
                {
                    int nStepLineNo = -1;
                    int nStepNo = -1;

                    nStepNo = (int)m_dataAdv[m_nStepListCurrRow].dwStepID;
                    nStepLineNo = SearchStepLineNo(nStepNo);
                    mstepInfo = m_stepTCfg[nStepLineNo - 1];
                    setRecordDetailSet(mstepInfo);
                    nCurrStepRow = nStepLineNo - 1;
                    FreshUpDataComb();
                    updateDataList();
                    UpdateBtnCopyToSame();
                }
                if (m_nStepListLastRow >= 0 && m_nStepListLastRow != m_nStepListCurrRow && m_nStepListLastRow < listDftStyleStepCfg.Items.Count)
                {
                    for (int index = 0; index < listDftStyleStepCfg.Items[m_nStepListLastRow].SubItems.Count; index++)
                    {
                        //>  恢复上次选中行颜色
                        listDftStyleStepCfg.Items[m_nStepListLastRow].SubItems[index].BackColor = m_defRowBackColor;
                    }
                }
                m_nStepListLastRow = m_nStepListCurrRow;
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (m_nStepListCurrRow >= 0 && m_nStepListCurrRow + 1 <= m_dataAdv.Count - 1)
                {
                    if (m_nStepListCurrRow + 1 < listDftStyleStepCfg.Items.Count)
                    {
                        for (int index = 0; index < listDftStyleStepCfg.Items[m_nStepListCurrRow + 1].SubItems.Count; index++)
                        {
                            //>  完全选中当前行颜色设置
                            listDftStyleStepCfg.Items[m_nStepListCurrRow + 1].SubItems[index].BackColor = m_clkRowBackColor;
                        }
                    }
                    m_nStepListCurrRow++;
                    listDftStyleStepCfg.Items[m_nStepListCurrRow].EnsureVisible(); //>  保证选中行可视
                }

                if (m_nStepListCurrRow >= 0 && m_nStepListCurrRow <= m_dataAdv.Count - 1)
                {
                    int nStepLineNo = -1;
                    int nStepNo = -1;

                    nStepNo = (int)m_dataAdv[m_nStepListCurrRow].dwStepID;
                    nStepLineNo = SearchStepLineNo(nStepNo);
                    mstepInfo = m_stepTCfg[nStepLineNo - 1];
                    setRecordDetailSet(mstepInfo);
                    nCurrStepRow = nStepLineNo - 1;
                    FreshUpDataComb();
                    updateDataList();
                    UpdateBtnCopyToSame();
                }
                if (m_nStepListLastRow >= 0 && m_nStepListLastRow != m_nStepListCurrRow && m_nStepListLastRow < listDftStyleStepCfg.Items.Count)
                {
                    for (int index = 0; index < listDftStyleStepCfg.Items[m_nStepListLastRow].SubItems.Count; index++)
                    {
                        //>  恢复上次选中行颜色
                        listDftStyleStepCfg.Items[m_nStepListLastRow].SubItems[index].BackColor = m_defRowBackColor;
                    }
                }
                m_nStepListLastRow = m_nStepListCurrRow;
            }
        }
        #endregion
    }
}
