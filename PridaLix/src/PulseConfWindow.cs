/*
 * Edits one pulse step held in m_stPulse and keeps three views of it in step: the 16-row
 * pulseList, the parallel m_VecWaveMsg list that the preview is drawn from, and the cycle-count
 * and total-time boxes. Clicks on the list are held back by a one-shot timer so that single and
 * double clicks can be told apart. A single click opens the floating txtInputParam editor over a
 * cell. A double click opens the variable picker. pulseCtrl_Leave commits an edit through
 * itemEditEnd, which parses the whole row back into the profile and its WaveMsg and then triggers
 * a recount and a repaint. Named variables are stored as indices into the caller's m_vcParamNameS
 * list, which grows as names are resolved. OK validates the step and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Timers;

namespace PridaLix
{
    /// <summary>
    /// The caller passes the step in through the constructor and reads m_stPulse back after the
    /// dialog returns OK. Edits are written into m_stPulse as they are made, so Cancel does not
    /// undo them inside this object.
    /// </summary>
    public class PulseConfWindow : Form
    {        
        /// <summary>
        /// Holds one preview segment. NumSwgK is the segment value parsed from the displayed cell
        /// text, and range mirrors it. time is the pulse width in microseconds (dwS * 1000000 +
        /// dwNS / 1000). bValid marks the entry as drawable. Because this is a struct,
        /// m_VecWaveMsg[i] returns a copy, so any change has to be written back with the indexer.
        /// </summary>
        struct WaveMsg
        {
 	        /// <summary>
 	        /// A C# 4 struct cannot declare a parameterless constructor, so this one takes an
 	        /// ignored int. Every field is set to zero or false, and callers always construct with
 	        /// new WaveMsg(0).
 	        /// </summary>
 	        public WaveMsg(int param = 0) 
	        {
                style = 0;
                seq = 0;
                NumSwgK = 0;
                VolFrqB = 0;
                time = 0;
                range = 0;
                btRecordType = 0;
                dRecordValue = 0;
                rangeSel = 0;
                sinLastTime = 0;
                bValid = false;
                btBitmap = 0;
	        }
            private Int32 style;
            public Int32 seq;
            public double NumSwgK;
            public double VolFrqB;
            public UInt64 time;
            public double range;
            private Byte btRecordType;
            private double dRecordValue;
            private Byte rangeSel;
            public long sinLastTime;
            public bool bValid;
            public Byte btBitmap;
        }
        /// <summary>
        /// Bit flags that are ORed into WaveMsg.btBitmap to record that the value and the time of a
        /// segment have been filled in.
        /// </summary>
        enum modePos : Byte
        {
            pos_NumSwgK = 0x01,
            pos_time = 0x04,
        }
        /// <summary>
        /// The working step: dwPrmType is the control mode, dwPulseCount is how many of the 16
        /// pulseProfile entries are in use, and dwCycle and dwCylePerRcrd hold the loop settings.
        /// Rows at or after dwPulseCount are shown empty.
        /// </summary>
        public st_PulsePrm m_stPulse;
        /// <summary>
        /// When true, Load disables every input control, and OK closes without validating or
        /// writing anything.
        /// </summary>
        private bool m_bReadOnly;
        /// <summary>
        /// When true, itemEditEnd accepts rows with empty cells and skips reparsing the value and
        /// width columns.
        /// </summary>
        private bool m_bDelete;
        private double fUnitCapQuality;//小电池兼容
        private double fStdCap;//小电池兼容
        private string strDesc = "";
        private string strBattModel = "";
        private string strBatch = "";

        /// <summary>
        /// Column indices of pulseList. Each item's own text is column 0, so a subitem index equals
        /// the column index.
        /// </summary>
        private const Int32
            NEW_COL_PULSE_NO = 0,
            NEW_COL_FVALUE = 1,
            NEW_COL_TIME = 2,
            NEW_COL_PRT_VOLT_UPPER = 3,
            NEW_COL_PRT_VOLT_LOWER = 4,
            NEW_COL_PRT_CURR_UPPER = 5,
            NEW_COL_PRT_CURR_LOWER = 6,
            NEW_COL_CND_VOLT = 7;

        /// <summary>
        /// One editor control reused for every cell. editInputParamItem places it over a subitem
        /// and stores that subitem in Tag. pulseCtrl_Leave writes the text back through Tag.
        /// </summary>
        private TextBox txtInputParam = new TextBox();

        /// <summary>
        /// m_currRow and m_currClm hold the cell under the last click. m_bindRow and m_bindClm hold
        /// the cell the editor is bound to, where -1 means no cell. m_nCopyRow is the number of
        /// rows held in m_strCopyData.
        /// </summary>
        private Int32 m_currRow = -1;
        private Int32 m_currClm = -1;
        private Int32 m_bindRow = -1;
        private Int32 m_bindClm = -1;
        private Int32 m_nCopyRow = -1;

        /// <summary>
        /// 充放方式
        /// </summary>
        private EnumUnitType m_ctrlMode = EnumUnitType.eUnit_Curr;
        /// <summary>
        /// Kept index-aligned with comboxPulseMode.Items. Both are filled in the same order in
        /// Load, so the combo's SelectedIndex maps straight to a unit type here.
        /// </summary>
        private List<EnumUnitType> listCtrlMode = new List<EnumUnitType>(0);

        /// <summary>
        /// 波形
        /// </summary>
        private List<WaveMsg> m_VecWaveMsg = new List<WaveMsg>(0);
        /// <summary>
        /// Axis state computed by paintPulse and read by DrawBkWebLine and DrawPulse. Times are in
        /// microseconds times the preview count, H refers to the time axis, and V refers to the
        /// value axis.
        /// </summary>
        private UInt64 m_nTotalTime;
        private UInt64 m_nBaseTime;
        private UInt64 m_nHNumInc;
        private Int32 m_nHLineNum;
        private bool m_bMinus;        
        private double m_nVNumInc;
        private Int32 m_nVLineNum;
        //编辑波形
        private Int32 m_nRate;
        /// <summary>
        /// m_BasePoint is the pixel origin of the grid. m_LastPoint is where the previous segment
        /// ended. DrawBkWebLine sets m_bFirstDraw so that the first segment starts at the origin
        /// instead of joining the previous trace.
        /// </summary>
        private Point m_BasePoint = new Point(0, 0);
        private Point m_LastPoint = new Point(0, 0);
        private bool m_bFirstDraw;
        private bool m_bDrawHLine;
        private bool m_bDrawVLine;

        /// <summary>
        /// 列表复制
        /// </summary>
        private string m_strCopyData = "";
        /// <summary>
        /// The row under the last MouseDown, or -1 when the pointer was not over an item.
        /// </summary>
        private Int32 m_nMouseDownRow = -1;
        

        /// <summary>
        /// 双击处理
        /// </summary>
        private System.Timers.Timer m_Timer1;
        public delegate void list_DoubleClickInvoke();
        private int m_nClick;

        /// <summary>
        /// 带载变更DBC参数
        /// </summary>
        private byte btVarDBCMode;


        //用户变量
        private ConstomVarS m_AddConstomVarS;
        private MsgSubPackTAddS m_MsgPackAddS;
        private List<ParamName> m_vcParamNameS;

        /// <summary>
        /// 设备档位参数单位
        /// </summary>
        private ChlParamUnitVal mParamUnit;
        private int m_nMinYPix;

        /// <summary>
        /// Returns the system double-click interval in milliseconds. Load uses it to size m_Timer1.
        /// </summary>
        [DllImportAttribute("user32.dll", EntryPoint = "GetDoubleClickTime")]
        public static extern int GetDoubleClickTime();

        /// <summary>
        /// The mouse position in pulseList client coordinates and the button, both captured on
        /// MouseDown. The click handlers run later from the timer and read these instead of live
        /// mouse state.
        /// </summary>
        private Point m_PointMouse;
        private MouseButtons m_MouseButton;


        /// <summary>
        /// 时间定时器
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void Timer_Out(Object source, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread here, because no
            // SynchronizingObject is set. Invoke is therefore needed to run the list handlers on
            // the UI thread.
            this.Invoke(new list_DoubleClickInvoke(DispatchClick));
        }
        /// <summary>
        /// DispatchClick
        /// </summary>
        private void DispatchClick()
        {
            if (m_nClick == 2)
            {
                listPulse_DoubleClick();
            }
            else if (m_nClick == 1)
            {
                listPulse_Click();
            }
            // Cleared after dispatch, on the UI thread, so that the next MouseDown starts a fresh
            // single-or-double decision.
            m_nClick = 0;
        }
        /// <summary>
        /// PulseConfWindow
        /// </summary>
        /// <param name="pulsePrm"></param>
        /// <param name="msgPackAddS"></param>
        /// <param name="addconstomVarS"></param>
        /// <param name="vcParamNameS"></param>
        /// <param name="btVarMode"></param>
        /// <param name="unitVal"></param>
        /// <param name="readOnly"></param>
        public PulseConfWindow(st_PulsePrm pulsePrm, MsgSubPackTAddS msgPackAddS, ref ConstomVarS addconstomVarS, ref List<ParamName> vcParamNameS, byte btVarMode, ChlParamUnitVal unitVal, bool readOnly)
        {
            // Only stores the arguments. Nothing is shown until Load, which builds the list from
            // m_stPulse.
            this.InitializeComponent();
            this.btVarDBCMode = btVarMode;            
            m_MsgPackAddS = msgPackAddS; 
            m_vcParamNameS = vcParamNameS;
            m_AddConstomVarS = addconstomVarS;
            m_stPulse = pulsePrm;
            this.mParamUnit = unitVal;
            m_bReadOnly = readOnly;
        }
        /// <summary>
        /// PulseConfWindow_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PulseConfWindow_Load(object sender, System.EventArgs e)
        {
            // Fills every caption from the language table, builds the rows and wave data, selects
            // the mode, restores the loop settings and sets up the inline editor and the click
            // timer. The order matters: m_ctrlMode has to match the mode before SelectedIndex is
            // set.
            string str = "";
            this.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PulseStepSet);//"脉冲工步设置";
            string strUnitV = "(V)";
            string strUnitI = "(mA)";
            // A unit code of 0 keeps the default "(V)" and "(mA)" tags on the column headers.
            if (mParamUnit.VolUnit > 0)
                strUnitV = Misc.UnitStrWithTag((EnumUnitType)mParamUnit.VolUnit);
            if (mParamUnit.CurUnit > 0)
                strUnitI = Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CurUnit);
            pulseList.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse);//"脉冲";
            pulseList.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Value);//"数值";
            pulseList.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PulLen) + "(mS.μS)";//"脉宽(mS.μS)";
            pulseList.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + strUnitV;//"电压上限(V)";
            pulseList.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + strUnitV;//"电压下限(V)";
            pulseList.Columns[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrUpper) + strUnitI;//"电流上限(mA)";
            pulseList.Columns[6].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrLower) + strUnitI;//"电流下限(mA)";
            pulseList.Columns[7].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltCut) + strUnitV;//"截止电压(V)";

            menuOnList.Items[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Copy);//"复制";
            menuOnList.Items[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Paste);//"插入";
            menuOnList.Items[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DelSelLine);//"删除选择行";
            menuOnList.Items[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DelAllLine);//"删除所有行";

            // Builds all 16 rows and rebuilds m_VecWaveMsg before the mode combo is filled. The
            // rows are formatted from m_stPulse.dwPrmType, not from the combo.
            pulseListShow(true);
        
            pulseMode.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PulseMode); //"脉冲模式";
            listCtrlMode.Clear();
            listCtrlMode.Add(EnumUnitType.eUnit_Curr);
            listCtrlMode.Add(EnumUnitType.eUnit_RateStatic);
            listCtrlMode.Add(EnumUnitType.eUnit_RateDynamic);
            listCtrlMode.Add(EnumUnitType.eUnit_Power);
            str = multLangMng.GetLangStr(EnumLangID.Include_Unit_Curr); //电流
            comboxPulseMode.Items.Add(str);
            str = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RateStatic);//"静态倍率"
            comboxPulseMode.Items.Add(str);
            str = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RateDynamic);//"动态倍率"
            comboxPulseMode.Items.Add(str);
            str = multLangMng.GetLangStr(EnumLangID.Include_Unit_Power);//"功率"  
            comboxPulseMode.Items.Add(str);

            // Setting SelectedIndex raises comboxPulseMode_SelectedIndexChanged. m_ctrlMode is
            // assigned first, so the handler finds the same mode and only syncs dwPrmType, with no
            // confirmation prompt. The index-0 fallback also matches, because m_ctrlMode starts as
            // eUnit_Curr, which is listCtrlMode[0].
            if (m_stPulse.dwPrmType > 0)
            {
                bool bSetSel = false;
                for (int i = 0; i < listCtrlMode.Count; i++)
                {
                    if ((UInt32)listCtrlMode[i] == (UInt32)m_stPulse.dwPrmType)
                    {
                        m_ctrlMode = (EnumUnitType)m_stPulse.dwPrmType;
                        comboxPulseMode.SelectedIndex = i;
                        bSetSel = true;
                    }
                }
                if (!bSetSel)
                {
                    comboxPulseMode.SelectedIndex = 0;
                }
            }
            else
            {
                comboxPulseMode.SelectedIndex = 0;
            }
            // Column 1 is relabeled for the chosen mode: rate modes use their own unit tag, power
            // uses the device power unit or "(mW)", and current uses the current tag worked out
            // above.
            if (listCtrlMode[comboxPulseMode.SelectedIndex] == EnumUnitType.eUnit_RateStatic ||
                listCtrlMode[comboxPulseMode.SelectedIndex] == EnumUnitType.eUnit_RateDynamic)
            {
                pulseList.Columns[1].Text = Misc.EnumUnitTypeToStr(listCtrlMode[comboxPulseMode.SelectedIndex])
                    + Misc.UnitStrWithTag(listCtrlMode[comboxPulseMode.SelectedIndex]);
            }
            else if (listCtrlMode[comboxPulseMode.SelectedIndex] == EnumUnitType.eUnit_Power)
            {
                string strP = "(mW)";
                if (mParamUnit.PowerUnit > 0)
                {
                    strP = Misc.UnitStrWithTag((EnumUnitType)mParamUnit.PowerUnit);
                }
                pulseList.Columns[1].Text = Misc.EnumUnitTypeToStr(listCtrlMode[comboxPulseMode.SelectedIndex])
                    + strP;//"功(mW)
            }
            else if (listCtrlMode[comboxPulseMode.SelectedIndex] == EnumUnitType.eUnit_Curr)
            {
                pulseList.Columns[1].Text = Misc.EnumUnitTypeToStr(listCtrlMode[comboxPulseMode.SelectedIndex])
                    + strUnitI;
            }
            rBtnCycleCount.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CycleNum); //"周期个数";
            rBtnCycleCount.Checked = true;
            tBoxCycleCount.Text = "1";
            tBoxCycleCount.Enabled = true;
            // A stored cycle count of 0 or 1 both show as "1".
            if (m_stPulse.dwCycle > 1)
            {
                tBoxCycleCount.Text = m_stPulse.dwCycle.ToString();
            }
            rBtnPulseTime.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PulseTime); //"脉冲时间";
            rBtnPulseTime.Checked = false;
            tBoxPulseTime.Text = "00:00:00.000";
            tBoxPulseTime.Enabled = false;
            // Fills the total-time box from the stored cycle count. This runs after the count box
            // is set, but InitCycleAndTime reads dwCycle directly.
            InitCycleAndTime();
            pulseCycleRecGaps.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CyceRec); //"周期记录间隔";
            tBoxPulseCycleRecGaps.Text = "1";
            // A stored record interval of 0 or 1 both show as "1". OK rejects 0 later.
            if (m_stPulse.dwCylePerRcrd > 1)
            {
                tBoxPulseCycleRecGaps.Text = m_stPulse.dwCylePerRcrd.ToString();
            }
            gBoxPulsePreview.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Preview); //"预览";
            pulsePreviewCount.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PreviewNum); //"预览条数";
            numPulsePreviewCount.Value = 1;
            pulseNoteMsg.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PulseNotice); //"注: 仅<脉段1>当前值符号可更改(\"+\"脉冲充电,\"-\"脉冲放电)";
            btnPulseConfOK.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_Curr_Cofm);
            btnPulseConfCancel.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_Curr_Cancle);

            // In read-only mode the list is disabled as a whole, so no click, editor or context
            // menu can change m_stPulse.
            if (m_bReadOnly)
            {
                this.pulseList.Enabled = false;
                this.comboxPulseMode.Enabled = false;
                this.tBoxCycleCount.Enabled = false;
                this.tBoxPulseTime.Enabled = false;
                this.tBoxPulseCycleRecGaps.Enabled = false;
            }
            else
            {
                // Given the inside control parameter
                txtInputParam.Text = "";
                // The inline editor only accepts digits, '-', '.', and the control keys let
                // through by itxtDigitalControl_KeyPress. Losing focus commits the edit.
                txtInputParam.KeyPress += new KeyPressEventHandler(itxtDigitalControl_KeyPress);
                txtInputParam.Leave += new EventHandler(pulseCtrl_Leave);
                txtInputParam.Multiline = false;
                txtInputParam.BackColor = Color.FromArgb(144, 238, 144);
                txtInputParam.MaxLength = 15;
                txtInputParam.BorderStyle = BorderStyle.None;
                txtInputParam.BringToFront();
                txtInputParam.TextAlign = HorizontalAlignment.Center;
                txtInputParam.Location = new System.Drawing.Point(0, 0);
                txtInputParam.Size = new System.Drawing.Size(10, 10);
                // The editor is a child of pulseList, so the subitem Bounds used by
                // editInputParamItem are already in the right coordinates.
                this.pulseList.Controls.Add(txtInputParam);
                txtInputParam.Visible = false;
            }
            int nDoubleClickInterval = 0;
            nDoubleClickInterval = GetDoubleClickTime();
            // Intervals outside 200 to 950 ms are replaced by 450 ms. This keeps the click delay
            // neither too short to catch a double click nor too long for a single click.
            if (nDoubleClickInterval > 950 || nDoubleClickInterval < 200)
            {
                nDoubleClickInterval = 450;
            }
            m_Timer1 = new System.Timers.Timer(nDoubleClickInterval);
            m_Timer1.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Out);  //到达时间的时候执行事件； 
            // AutoReset false makes each Start fire once. Enabling it here causes one early fire
            // with m_nClick at 0, which does nothing.
            m_Timer1.AutoReset = false;
            m_Timer1.Enabled = true;     //是否执行System.Timers.Timer.Elapsed事件；


        }
        
        /// <summary>
        /// setTestInfo
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="battmodel"></param>
        /// <param name="batch"></param>
        /// <param name="capQuality"></param>
        /// <param name="stdCap"></param>
        public void setTestInfo(string desc, string battmodel, string batch, double capQuality, double stdCap)
        {
            // Stores the test description and capacity values in fields. Nothing else in this
            // class reads them.
            strDesc = desc;
            strBattModel = battmodel;
            strBatch = batch;
            fUnitCapQuality = capQuality;
            fStdCap = stdCap;
        }

        /// <summary>
        /// pulseList_ColumnWidthChanging
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pulseList_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Column widths are locked because the click handlers find a column by adding up
            // widths from the left edge.
            e.Cancel = true;
            e.NewWidth = this.pulseList.Columns[e.ColumnIndex].Width;
        }

        /// <summary>
        /// getParamNameByID
        /// </summary>
        /// <param name="dwVarID"></param>
        /// <returns></returns>
        public string getParamNameByID(UInt32 dwVarID)
        {
            // Resolves a variable ID to its display name, returning "" when it cannot. IDs below
            // 65536 index m_vcParamNameS directly, and an index out of range gives "". Larger IDs
            // use their top byte to pick a collection: 0x01 or 0x04 selects m_AddConstomVarS and
            // 0x02 or 0x03 selects m_MsgPackAddS. For example, 0x01000010 & 0xFF000000 =
            // 0x01000000 selects the custom variables. Any other top byte gives "".
            string str = "";
            List<ParamName> mParamNameList = m_vcParamNameS;
            if (dwVarID < 65536)
            {
                if (dwVarID < mParamNameList.Count)
                {
                    str = mParamNameList.ElementAt((Int32)dwVarID).strName;
                }
            }
            else
            {
                UInt32 dwMagic = dwVarID;
                dwMagic &= 0xFF000000;
                if (0x01000000 == dwMagic || 0x04000000 == dwMagic)
                {
                    ConstomVar mCustomV = new ConstomVar();
                    mCustomV = m_AddConstomVarS.gGetConstomVarByID(dwVarID);
                    if (null != mCustomV)
                    {
                        // The whole character array becomes the string, so any trailing characters
                        // stored in m_vcchName stay in the name.
                        str = new string(mCustomV.m_vcchName);
                    }
                }
                else if (0x03000000 == dwMagic || 0x02000000 == dwMagic)
                {
                    MsgSubPackT mMsgPack = new MsgSubPackT();
                    mMsgPack = m_MsgPackAddS.gGetMsgSubPackTByID(dwVarID);
                    if (null != mMsgPack)
                    {
                        str = new string(mMsgPack.m_vcchName);
                    }
                }
            }
            return str;
        }


        /// <summary>
        /// pulseListShow
        /// </summary>
        /// <param name="bInitWave"></param>
        private void pulseListShow(bool bInitWave = false)
        {
            // Rebuilds exactly 16 rows from m_stPulse inside BeginUpdate and EndUpdate. With
            // bInitWave set, it also rebuilds m_VecWaveMsg with one entry per used row, in row
            // order.
            pulseList.BeginUpdate();
            pulseList.Items.Clear();
            if (bInitWave)
            {
                m_VecWaveMsg.Clear();
            }
            for (Int32 i = 0; i < 16; i++)
            {
                ListViewItem item = pulseList.Items.Add((i + 1).ToString());            
                string strTemp = "";
                // Rows at or after dwPulseCount get seven empty subitems. The click handlers read
                // an empty value or width cell as an unfilled row.
                if (i < (Int32)m_stPulse.dwPulseCount)
                {
                    if (m_stPulse.pulseProfile[i].bfValueType)//参数变量
                    {
                        strTemp = "";
                        strTemp = getParamNameByID(m_stPulse.pulseProfile[i].dwfValueID);    
                         //解析变量名
                        if (!strTemp.Equals("") && m_stPulse.pulseProfile[i].dwfValueID > 65536)
                        {
                            m_stPulse.pulseProfile[i].dwfValueID = gGetParamNameIDByReloadID(m_stPulse.pulseProfile[i].dwfValueID, strTemp);
                        }
                    }
                    else if ((UInt32)EnumUnitType.eUnit_Curr == m_stPulse.dwPrmType)
                    {
                        if (mParamUnit.CurUnit > 0)
                        {
                            strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fValue, (EnumUnitType)mParamUnit.CurUnit);
                        }
                        else
                        {
                            strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fValue, (EnumUnitType)m_stPulse.dwPrmType);
                        }
                    }
                    else if ((UInt32)EnumUnitType.eUnit_Power == m_stPulse.dwPrmType)
                    {
                        if (mParamUnit.PowerUnit > 0)
                        {
                            strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fValue, (EnumUnitType)mParamUnit.PowerUnit);
                        }
                        else
                        {
                            strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fValue, (EnumUnitType)m_stPulse.dwPrmType);
                        }
                    }
                    else
                    {
                        strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fValue, (EnumUnitType)m_stPulse.dwPrmType);
                    }          
                    item.SubItems.Add(strTemp);                    
                    // The width is shown in milliseconds with three decimals and one thousands
                    // comma. For example, dwS = 12 and dwNS = 345000000 gives 12000 + 345 =
                    // "12345.000". The '.' is at index 5, so a comma goes in at index 2, giving
                    // "12,345.000".
                    strTemp = String.Format("{0:0.000}", ((m_stPulse.pulseProfile[i].tmTime.dwS * 1000) + (m_stPulse.pulseProfile[i].tmTime.dwNS / 1000000.0)));
                    int pos = strTemp.IndexOf('.');
                    if (pos > 3)
                    {
                        strTemp = strTemp.Insert(pos - 3, ",");
                    }
                    item.SubItems.Add(strTemp);
                    // Each protection limit is shown only when its bit in dwPrtPrmMask is set:
                    // 0x01 voltage upper, 0x02 voltage lower, 0x04 current upper, 0x08 current
                    // lower. A cleared bit shows an empty cell.
                    if ((UInt64)0x01 == (m_stPulse.pulseProfile[i].dwPrtPrmMask & (UInt64)0x01))
                    {
                        if (m_stPulse.pulseProfile[i].bfPrtVoltUpperType)//参数变量
                        {
                            strTemp = "";
                            strTemp = getParamNameByID(m_stPulse.pulseProfile[i].dwfPrtVoltUpperID);
                            //解析变量名
                            if (!strTemp.Equals("") && m_stPulse.pulseProfile[i].dwfPrtVoltUpperID > 65536)
                            {
                                m_stPulse.pulseProfile[i].dwfPrtVoltUpperID = gGetParamNameIDByReloadID(m_stPulse.pulseProfile[i].dwfPrtVoltUpperID, strTemp);
                            }
                        }
                        else
                        {
                            if (mParamUnit.VolUnit > 0)
                                strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fPrtVoltUpper, (EnumUnitType)mParamUnit.VolUnit);
                            else
                                strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fPrtVoltUpper, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else
                    {
                        strTemp = "";
                    }
                    item.SubItems.Add(strTemp);
                    if ((UInt64)0x02 == (m_stPulse.pulseProfile[i].dwPrtPrmMask & (UInt64)0x02))
                    {
                        if (m_stPulse.pulseProfile[i].bfPrtVoltLowerType)//参数变量
                        {
                            strTemp = "";
                            strTemp = getParamNameByID(m_stPulse.pulseProfile[i].dwfPrtVoltLowerID);
                            //解析变量名
                            if (!strTemp.Equals("") && m_stPulse.pulseProfile[i].dwfPrtVoltLowerID > 65536)
                            {
                                m_stPulse.pulseProfile[i].dwfPrtVoltLowerID = gGetParamNameIDByReloadID(m_stPulse.pulseProfile[i].dwfPrtVoltLowerID, strTemp);
                            }
                        }
                        else
                        {
                            if (mParamUnit.VolUnit > 0)
                                strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fPrtVoltLower, (EnumUnitType)mParamUnit.VolUnit);
                            else
                                strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fPrtVoltLower, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else
                    {
                        strTemp = "";
                    }
                    item.SubItems.Add(strTemp);     
                    if ((UInt64)0x04 == (m_stPulse.pulseProfile[i].dwPrtPrmMask & (UInt64)0x04))
                    {
                        if (m_stPulse.pulseProfile[i].bfPrtCurrUpperType)//参数变量
                        {
                            strTemp = "";
                            strTemp = getParamNameByID(m_stPulse.pulseProfile[i].dwfPrtCurrUpperID);
                            //解析变量名
                            if (!strTemp.Equals("") && m_stPulse.pulseProfile[i].dwfPrtCurrUpperID > 65536)
                            {
                                m_stPulse.pulseProfile[i].dwfPrtCurrUpperID = gGetParamNameIDByReloadID(m_stPulse.pulseProfile[i].dwfPrtCurrUpperID, strTemp);
                            }
                        }
                        else
                        {
                            if (mParamUnit.CurUnit > 0)
                                strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fPrtCurrUpper, (EnumUnitType)mParamUnit.CurUnit);
                            else
                                strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fPrtCurrUpper, EnumUnitType.eUnit_Curr);
                        }
                    }
                    else
                    {
                        strTemp = "";
                    }
                    item.SubItems.Add(strTemp);
                    if ((UInt64)0x08 == (m_stPulse.pulseProfile[i].dwPrtPrmMask & (UInt64)0x08))
                    {
                        if (m_stPulse.pulseProfile[i].bfPrtCurrLowerType)//参数变量
                        {
                            strTemp = "";
                            strTemp = getParamNameByID(m_stPulse.pulseProfile[i].dwfPrtCurrLowerID);
                            //解析变量名
                            if (!strTemp.Equals("") && m_stPulse.pulseProfile[i].dwfPrtCurrLowerID > 65536)
                            {
                                m_stPulse.pulseProfile[i].dwfPrtCurrLowerID = gGetParamNameIDByReloadID(m_stPulse.pulseProfile[i].dwfPrtCurrLowerID, strTemp);
                            }
                        }
                        else
                        {
                            if (mParamUnit.CurUnit > 0)
                                strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fPrtCurrLower, (EnumUnitType)mParamUnit.CurUnit);
                            else
                                strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fPrtCurrLower, EnumUnitType.eUnit_Curr);
                        }                        
                    }
                    else
                    {
                        strTemp = "";
                    }
                    item.SubItems.Add(strTemp);
                    strTemp = "";
                    // The cut-off column is not gated by its mask bit here. It shows a variable
                    // name, or a value only when that value is greater than 0, so a stored 0
                    // displays as empty.
                    if (m_stPulse.pulseProfile[i].bfCndVoltType)
                    {
                        strTemp = "";
                        strTemp = getParamNameByID(m_stPulse.pulseProfile[i].dwfCndVoltID);
                        //解析变量名
                        if (!strTemp.Equals("") && m_stPulse.pulseProfile[i].dwfCndVoltID > 65536)
                        {
                            m_stPulse.pulseProfile[i].dwfCndVoltID = gGetParamNameIDByReloadID(m_stPulse.pulseProfile[i].dwfCndVoltID, strTemp);
                        }
                    }
                    else if (m_stPulse.pulseProfile[i].fCndVolt > 0)
                    {
                        if (mParamUnit.VolUnit > 0)
                            strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fCndVolt, (EnumUnitType)mParamUnit.VolUnit);
                        else
                            strTemp = Misc.ChangeToString(m_stPulse.pulseProfile[i].fCndVolt, EnumUnitType.eUnit_Volt);
                    }
                    item.SubItems.Add(strTemp);       
                    
                    if (bInitWave)
                    {
                        WaveMsg wv = new WaveMsg(0);
                        wv.seq = i;
                        strTemp = pulseList.Items[i].SubItems[1].Text;
                        if (m_stPulse.pulseProfile[i].bfValueType)
                        {
                            wv.NumSwgK = 0;
                        }
                        else
                        {
                            wv.NumSwgK = Convert.ToDouble(strTemp);
                        }
    
                        wv.btBitmap |= (Byte)modePos.pos_NumSwgK;
                        wv.range = wv.NumSwgK;
                        wv.time = (UInt32)(m_stPulse.pulseProfile[i].tmTime.dwS * 1000000 + m_stPulse.pulseProfile[i].tmTime.dwNS / 1000);
                        wv.btBitmap |= (Byte)modePos.pos_time;
                        wv.bValid = true;
                        this.m_VecWaveMsg.Add(wv);
                    }                
                }
                else
                {
                    strTemp = "";
                    item.SubItems.Add(strTemp);
                    item.SubItems.Add(strTemp);
                    item.SubItems.Add(strTemp);
                    item.SubItems.Add(strTemp);
                    item.SubItems.Add(strTemp);
                    item.SubItems.Add(strTemp);
                    item.SubItems.Add(strTemp);
                }
            }
            pulseList.EndUpdate();
        }

        /// <summary>
        /// gGetParamNameIDByReloadID
        /// </summary>
        /// <param name="dwInVarID"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        private UInt32 gGetParamNameIDByReloadID(UInt32 dwInVarID, string str)
        {
            // Gives a reloaded ID a new slot in m_vcParamNameS and returns that index. nType is 1
            // for IDs with a custom-variable top byte and 2 for message sub-pack IDs. The list is
            // not searched, so each call appends an entry. IDs below 65536, or with any other top
            // byte, return 0 and append nothing.
            UInt32 uid = 0;
            List<ParamName> mParamNameList = m_vcParamNameS;
            if (dwInVarID < 65536)
            {
                return 0;
            }
            else
            {
                UInt32 dwMagic = dwInVarID;
                dwMagic &= 0xFF000000;
                if (0x01000000 == dwMagic || 0x04000000 == dwMagic)
                {
                    uid = (UInt32)mParamNameList.Count();
                    ParamName xpar = new ParamName();
                    xpar.strName = str;
                    xpar.nType = 1;
                    mParamNameList.Add(xpar);
                }
                else if (0x03000000 == dwMagic || 0x02000000 == dwMagic)
                {
                    uid = (UInt32)mParamNameList.Count();
                    ParamName xpar = new ParamName();
                    xpar.strName = str;
                    xpar.nType = 2;
                    mParamNameList.Add(xpar);
                }
            }
            return uid;
        }
        /// <summary>
        /// 判断是否为辅助变量
        /// </summary>
        /// <param name="strVarName"></param>
        /// <param name="nType"></param>
        /// <returns></returns>
        private bool CheckIsVar(string strVarName, ref Int32 nType)
        {
            // Reports whether a typed name matches a known variable by exact string comparison.
            // Custom variables are checked first and give nType 1. Then every message sub-pack of
            // every group is checked, giving nType 2. The first match wins, and nType is left
            // unchanged when nothing matches.
            bool bNew = false;
            string strTemp;
            for (int i = 0; i < m_AddConstomVarS.m_vcConstomVar.Count; i++)
            {
                strTemp = new string(m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                if (strVarName == strTemp)
                {
                    nType = 1;
                    bNew = true;
                    break;
                }
            }
            if (!bNew)
            {
                for (int i = 0; i < m_MsgPackAddS.m_vcMsgSubPackTAdds.Count; i++)
                {
                    for (int j = 0; j < m_MsgPackAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; j++)
                    {
                        strTemp = new string(m_MsgPackAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j].m_vcchName);
                        if (strTemp == strVarName)
                        {
                            nType = 2;
                            bNew = true;
                            break;
                        }
                    }
                    if (bNew)
                    {
                        break;
                    }
                }
            }
            return bNew;
        }

        private UInt32 gGetVarIDByVarNameType(string strName, Int32 nType)
        {
            // Appends the name with its type and returns its new index. It does not check for an
            // existing entry. An nType other than 1 or 2 returns 0 and appends nothing.
            UInt32 uid = 0;
            List<ParamName> mParamNameList = m_vcParamNameS;

            if (nType == 1)
            {
                uid = (UInt32)mParamNameList.Count();
                ParamName xpar = new ParamName();
                xpar.strName = strName;
                xpar.nType = 1;
                mParamNameList.Add(xpar);
            }
            else if (nType == 2)
            {
                uid = (UInt32)mParamNameList.Count();
                ParamName xpar = new ParamName();
                xpar.strName = strName;
                xpar.nType = 2;
                mParamNameList.Add(xpar);
            }

            return uid;
        }
        
        /// <summary>
        /// pulseCtrl_Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pulseCtrl_Leave(object sender, EventArgs e)
        {
            // Commits the inline editor. Text that Misc.IsMinusNumber rejects is treated as a
            // variable name and must be found by CheckIsVar. The cell text is then written back,
            // the row is reparsed, the cycle and time boxes are refreshed and the preview is
            // redrawn.
            TextBox txtSender = (TextBox)sender;
            String strText = "";
            // No bound cell, or the row-number column, means there is nothing to commit.
            if (m_bindRow < 0 || m_bindClm <= 0)
            {
                return;
            }
            strText = txtSender.Text;
            if (!strText.Equals(""))
            {
                if (!Misc.IsMinusNumber(strText))
                {
                    string strTemp = strText;
                    Int32 nType = 0;
                    if (CheckIsVar(strTemp, ref nType))
                    {
                        UInt32 dwVarID = gGetVarIDByVarNameType(strTemp, nType);
                        // A known name becomes a new m_vcParamNameS index, and the cell's profile
                        // field is switched to a variable reference before itemEditEnd runs.
                        // itemEditEnd then leaves the name text alone because the field is flagged
                        // as a variable.
                        InputStPulse(m_currRow, m_currClm, dwVarID);
                        if (txtInputParam.Visible == true)
                        {
                            txtInputParam.Text = "";
                            txtInputParam.Visible = false; ;
                        }
                    }
                    else
                    {
                        // An unknown name is shown in a message, kept in the cell and reopened in
                        // a red editor. The return skips itemEditEnd, so the profile keeps its
                        // previous value.
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError) + " " + strTemp);//非法变量:
                        pulseList.Items[m_currRow].SubItems[m_currClm].Text = strText;
                        ListViewItem.ListViewSubItem edit = pulseList.Items[m_currRow].SubItems[m_currClm];
                        editInputParamItem(edit, Color.Red);
                        return;
                    }
                }
            }
            ((ListViewItem.ListViewSubItem)txtSender.Tag).Text = strText;
            itemEditEnd(m_bindRow);
            FreshPulseCycleAndTime();
            this.paintPulse();
            if (txtInputParam.Visible == true)
            {
                txtInputParam.Text = "";
                txtInputParam.Visible = false;
            }
        }

        /// <summary>
        /// itemEditEnd
        /// </summary>
        /// <param name="row"></param>
        private void itemEditEnd(int row)
        {
            // Parses one row's cell texts into m_stPulse.pulseProfile[row] and rewrites each cell
            // in normalized form. It then grows dwPulseCount when the row extends the step, and
            // refreshes the row's WaveMsg. The insert path calls it for every row from the
            // insertion point down, and rows with empty cells return early.
            string str;
            double d;
            WaveMsg wv;
            //非空检查
            for (int i = 0; i < 3; i++)
            {
                str = pulseList.Items[row].SubItems[i].Text;
                if (str == "" &&
                    !m_bDelete)
                {
                    return;
                }
            }


            str = "";
            d = 0;

            //数据处理
            for (Int32 i = 0; i < pulseList.Columns.Count; i++)
            {


                ListViewItem.ListViewSubItem subitem = pulseList.Items[row].SubItems[i];
                str = subitem.Text;
                if (i != NEW_COL_PULSE_NO)
                {
                    if (NEW_COL_FVALUE == i)
                    {
                        // Row 0 keeps the sign that was typed. Every other row takes the magnitude
                        // of its input and the sign of row 0. For example, with row 0 at -500,
                        // typing 200 in row 2 stores -200. A row 0 value of exactly 0 also makes
                        // the other rows negative.
                        if (!m_bDelete)
                        {
                            if (str == "")
                            {
                                m_stPulse.pulseProfile[row].fValue = 0;
                            }
                            else if (!m_stPulse.pulseProfile[row].bfValueType || Misc.IsMinusNumber(str))
                            {
                                m_stPulse.pulseProfile[row].bfValueType = false;
                                m_stPulse.pulseProfile[row].dwfValueID = 0;
                                if (row == 0)
                                {
                                    if ((UInt32)EnumUnitType.eUnit_Curr == m_stPulse.dwPrmType)
                                    {
                                        if (mParamUnit.CurUnit > 0)
                                        {
                                            m_stPulse.pulseProfile[row].fValue = (float)Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.CurUnit);
                                        }
                                        else
                                        {
                                            m_stPulse.pulseProfile[row].fValue = (float)Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType);
                                        }
                                    }
                                    else if ((UInt32)EnumUnitType.eUnit_Power == m_stPulse.dwPrmType)
                                    {
                                        if (mParamUnit.PowerUnit > 0)
                                        {
                                            m_stPulse.pulseProfile[row].fValue = (float)Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.PowerUnit);
                                        }
                                        else
                                        {
                                            m_stPulse.pulseProfile[row].fValue = (float)Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType);
                                        }
                                    }
                                    else
                                    {
                                        m_stPulse.pulseProfile[row].fValue = (float)Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType);
                                    }
                                }
                                else
                                {
                                    float fz = 0;
                                    if ((UInt32)EnumUnitType.eUnit_Curr == m_stPulse.dwPrmType)
                                    {
                                        if (mParamUnit.CurUnit > 0)
                                        {
                                            fz = (float)Math.Abs(Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.CurUnit));
                                        }
                                        else
                                        {
                                            fz = (float)Math.Abs(Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType));
                                        }
                                    }
                                    else if ((UInt32)EnumUnitType.eUnit_Power == m_stPulse.dwPrmType)
                                    {
                                        if (mParamUnit.PowerUnit > 0)
                                        {
                                            fz = (float)Math.Abs(Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.PowerUnit));
                                        }
                                        else
                                        {
                                            fz = (float)Math.Abs(Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType));
                                        }
                                    }
                                    else
                                    {
                                        fz = (float)Math.Abs(Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType));
                                    }
                                    m_stPulse.pulseProfile[row].fValue = m_stPulse.pulseProfile[0].fValue > 0 ? fz : (-1 * fz);
                                }
                                if ((UInt32)EnumUnitType.eUnit_Curr == m_stPulse.dwPrmType)
                                {
                                    if (mParamUnit.CurUnit > 0)
                                    {
                                        str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fValue, (EnumUnitType)mParamUnit.CurUnit);
                                    }
                                    else
                                    {
                                        str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fValue, (EnumUnitType)m_stPulse.dwPrmType);
                                    }
                                }
                                else if ((UInt32)EnumUnitType.eUnit_Power == m_stPulse.dwPrmType)
                                {
                                    if (mParamUnit.PowerUnit > 0)
                                    {
                                        str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fValue, (EnumUnitType)mParamUnit.PowerUnit);
                                    }
                                    else
                                    {
                                        str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fValue, (EnumUnitType)m_stPulse.dwPrmType);
                                    }
                                }
                                else
                                {
                                    str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fValue, (EnumUnitType)m_stPulse.dwPrmType);
                                }
                            }
                        }
                    }
                    else if (NEW_COL_TIME == i)
                    {
                        // The width is typed in milliseconds and clamped to 0.4–300000. For
                        // example, d = 1234.5 gives dwS = 1 and dwNS = 1234500000 % 1000000000 =
                        // 234500000, which displays as "1,234.500". The comma-grouped text is
                        // parsed back here when the cell is edited again.
                        if (!m_bDelete)
                        {
                            d = Convert.ToDouble(str);
                            if (d > 300000)
                            {
                                d = 300000;
                            }
                            else if (d < 0.4)
                            {
                                d = 0.4;
                            }
                            m_stPulse.pulseProfile[row].tmTime.dwS = (UInt32)(d / 1000);
                            m_stPulse.pulseProfile[row].tmTime.dwNS = (UInt32)((d * 1000000) % 1000000000);

                        }
                        str = String.Format("{0:0.000}", ((m_stPulse.pulseProfile[row].tmTime.dwS * 1000) + (m_stPulse.pulseProfile[row].tmTime.dwNS / 1000000.0)));
                        int pos = str.IndexOf('.');
                        if (pos > 3)
                        {
                            str = str.Insert(pos - 3, ",");
                        }
                    }
                    else if (NEW_COL_PRT_VOLT_UPPER == i)
                    {
                        // Emptying a limit clears its mask bit and zeroes its value. A numeric
                        // entry sets the bit and reformats the value in the device voltage unit or
                        // in volts. A cell flagged as a variable keeps its name text as it is.
                        if (str == "")
                        {
                            m_stPulse.pulseProfile[row].dwPrtPrmMask &= ~(UInt64)0x01;
                            m_stPulse.pulseProfile[row].fPrtVoltUpper = 0;
                        }
                        else if (!m_stPulse.pulseProfile[row].bfPrtVoltUpperType || Misc.IsMinusNumber(str))
                        {
                            m_stPulse.pulseProfile[row].bfPrtVoltUpperType = false;
                            m_stPulse.pulseProfile[row].dwfPrtVoltUpperID = 0;
                            m_stPulse.pulseProfile[row].dwPrtPrmMask |= 0x01;
                            if (mParamUnit.VolUnit > 0)
                            {
                                m_stPulse.pulseProfile[row].fPrtVoltUpper = (float)Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.VolUnit);
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fPrtVoltUpper, (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                m_stPulse.pulseProfile[row].fPrtVoltUpper = (float)Misc.ChangeToValue(str, EnumUnitType.eUnit_Volt);
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fPrtVoltUpper, EnumUnitType.eUnit_Volt);
                            }                           
                        }
                    }
                    else if (NEW_COL_PRT_VOLT_LOWER == i)
                    {
                        if (str == "")
                        {
                            m_stPulse.pulseProfile[row].dwPrtPrmMask &= ~(UInt64)0x02;
                            m_stPulse.pulseProfile[row].fPrtVoltLower = 0;
                        }
                        else if (!m_stPulse.pulseProfile[row].bfPrtVoltLowerType || Misc.IsMinusNumber(str))
                        {
                            m_stPulse.pulseProfile[row].bfPrtVoltLowerType = false;
                            m_stPulse.pulseProfile[row].dwfPrtVoltLowerID = 0;
                            m_stPulse.pulseProfile[row].dwPrtPrmMask |= 0x02;
                            if (mParamUnit.VolUnit > 0)
                            {
                                m_stPulse.pulseProfile[row].fPrtVoltLower = (float)Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.VolUnit);
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fPrtVoltLower, (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                m_stPulse.pulseProfile[row].fPrtVoltLower = (float)Misc.ChangeToValue(str, EnumUnitType.eUnit_Volt);
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fPrtVoltLower, EnumUnitType.eUnit_Volt);
                            }
                        }
                    }
                    else if (NEW_COL_PRT_CURR_UPPER == i)
                    {
                        if (str == "")
                        {
                            m_stPulse.pulseProfile[row].dwPrtPrmMask &= ~(UInt64)0x04;
                            m_stPulse.pulseProfile[row].fPrtCurrUpper = 0;
                        }
                        else if (!m_stPulse.pulseProfile[row].bfPrtCurrUpperType || Misc.IsMinusNumber(str))
                        {
                            m_stPulse.pulseProfile[row].bfPrtCurrUpperType = false;
                            m_stPulse.pulseProfile[row].dwfPrtCurrUpperID = 0;
                            // Current limits are stored as a magnitude with the sign of row 0's
                            // value, the same rule that applies to pulse values. So on a discharge
                            // step, a typed 100 is stored as -100.
                            m_stPulse.pulseProfile[row].dwPrtPrmMask |= 0x04;
                            double dz = (float)Math.Abs(Misc.ChangeToValue(str, EnumUnitType.eUnit_Curr));
                            if (mParamUnit.CurUnit > 0)
                            {
                                dz = (float)Math.Abs(Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.CurUnit));
                            }
                            m_stPulse.pulseProfile[row].fPrtCurrUpper = (float)(m_stPulse.pulseProfile[0].fValue > 0 ? dz : (-1 * dz));
                            if (mParamUnit.CurUnit > 0)
                            {
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fPrtCurrUpper, (EnumUnitType)mParamUnit.CurUnit);
                            }
                            else
                            {
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fPrtCurrUpper, EnumUnitType.eUnit_Curr);
                            }
                            
                        }
                    }
                    else if (NEW_COL_PRT_CURR_LOWER == i)
                    {
                        if (str == "")
                        {
                            m_stPulse.pulseProfile[row].dwPrtPrmMask &= ~(UInt64)0x08;
                            m_stPulse.pulseProfile[row].fPrtCurrLower = 0;
                        }
                        else if (!m_stPulse.pulseProfile[row].bfPrtCurrLowerType || Misc.IsMinusNumber(str))
                        {
                            m_stPulse.pulseProfile[row].bfPrtCurrLowerType = false;
                            m_stPulse.pulseProfile[row].dwfPrtCurrLowerID = 0;
                            m_stPulse.pulseProfile[row].dwPrtPrmMask |= 0x08;
                            double dz = (float)Math.Abs(Misc.ChangeToValue(str, EnumUnitType.eUnit_Curr));
                            if (mParamUnit.CurUnit > 0)
                            {
                                dz = (float)Math.Abs(Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.CurUnit));
                            }
                            m_stPulse.pulseProfile[row].fPrtCurrLower = (float)(m_stPulse.pulseProfile[0].fValue > 0 ? dz : (-1 * dz));
                            if (mParamUnit.CurUnit > 0)
                            {
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fPrtCurrLower, (EnumUnitType)mParamUnit.CurUnit);
                            }
                            else
                            {
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fPrtCurrLower, EnumUnitType.eUnit_Curr);
                            }
                        }
                    }
                    else if (NEW_COL_CND_VOLT == i)//截止电压独立出来
                    {
                        // The cut-off voltage uses mask bit 0x40. InputStPulse sets the same bit
                        // for a variable cut-off, and OK zeroes fCndVolt when the bit is clear.
                        if ("" == str)
                        {
                            m_stPulse.pulseProfile[row].dwPrtPrmMask &= ~(UInt64)0x40;
                            m_stPulse.pulseProfile[row].fCndVolt = 0;
                        }
                        else if (!m_stPulse.pulseProfile[row].bfCndVoltType || Misc.IsMinusNumber(str))
                        {
                            m_stPulse.pulseProfile[row].bfCndVoltType = false;
                            m_stPulse.pulseProfile[row].dwfCndVoltID = 0;
                            m_stPulse.pulseProfile[row].dwPrtPrmMask |= 0x40;
                            if (mParamUnit.VolUnit > 0)
                            {
                                m_stPulse.pulseProfile[row].fCndVolt = (float)Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.VolUnit);
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fCndVolt, (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                m_stPulse.pulseProfile[row].fCndVolt = (float)Misc.ChangeToValue(str, EnumUnitType.eUnit_Volt);
                                str = Misc.ChangeToString(m_stPulse.pulseProfile[row].fCndVolt, EnumUnitType.eUnit_Volt);
                            }
                        }
                    }


                    subitem.Text = str;
                }
            }
            // The count grows only when the edited row is the one straight after the last used
            // row. The click handlers block editing a row whose previous row lacks a value or
            // width, so rows are filled in order.
            if (m_stPulse.dwPulseCount == (UInt32)row)
            {
                m_stPulse.dwPulseCount = (UInt32)(row + 1);
            }
            // The wave value is reparsed from the normalized cell text. Variable-valued rows draw
            // at 0.
            str = pulseList.Items[row].SubItems[1].Text;
            if (m_stPulse.pulseProfile[row].bfValueType)
            {
                d = 0;
            }
            else if ((UInt32)EnumUnitType.eUnit_Curr == m_stPulse.dwPrmType)
            {
                if (mParamUnit.CurUnit > 0)
                {
                    d = Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.CurUnit);
                }
                else
                {
                    d = Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType);
                }
                
            }
            else if ((UInt32)EnumUnitType.eUnit_Power == m_stPulse.dwPrmType)
            {
                if (mParamUnit.PowerUnit > 0)
                {
                    d = Misc.ChangeToValue(str, (EnumUnitType)mParamUnit.PowerUnit);
                }
                else
                {
                    d = Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType);
                }
            }
            else
            {
                d = Misc.ChangeToValue(str, (EnumUnitType)m_stPulse.dwPrmType);
            }
            // A wave entry is appended only when row equals the list length. Otherwise the
            // existing entry at that index is copied, updated and stored back.
            if (m_VecWaveMsg.Count == row)
            {
                wv = new WaveMsg(0);
                m_VecWaveMsg.Add(wv);
            }
            else
            {
                wv = m_VecWaveMsg[row];
            }                
            wv.seq = row;
            wv.NumSwgK = d;
            wv.btBitmap |= (Byte)modePos.pos_NumSwgK;
            wv.range = wv.NumSwgK;
            wv.time = (UInt32)(m_stPulse.pulseProfile[row].tmTime.dwS * 1000000 + m_stPulse.pulseProfile[row].tmTime.dwNS / 1000);
            wv.btBitmap |= (Byte)modePos.pos_time;
            wv.bValid = true;
            this.m_VecWaveMsg[row] = wv;
        }

        /// <summary>
        /// 初始化周期和时间
        /// </summary>
        private void InitCycleAndTime()
        {
            // Adds up the used segment widths in microseconds. When the step has cycles and
            // widths, the total-time box is set to the sum times dwCycle. For example, widths of 1
            // ms and 2 ms with dwCycle 10 give 3000 × 10 = 30000 microseconds. An empty or
            // zero-width step leaves the box unchanged.
            double nCycle = 0;
            double nTime = 0;
            for (UInt64 i = 0; i < m_stPulse.dwPulseCount; i++)
            {
                nTime += (m_stPulse.pulseProfile[i].tmTime.dwS * 1000000.0) + m_stPulse.pulseProfile[i].tmTime.dwNS / 1000.0;
            }
            if (nTime <= 0)
            {
                return;
            }
            string strTime = "";
            if (m_stPulse.dwCycle > 1)
            {
                nCycle = nTime * m_stPulse.dwCycle;
                strTime = Misc.UnitValueToShow(EnumUnitType.eUnit_Time_HMSMillS, nCycle);
                tBoxPulseTime.Text = strTime;
            }
        }

        /// <summary>
        /// 计算周期和时间
        /// </summary>
        private void CalculatePulseCycleAndTime()
        {
            UInt64 nCont = 0;
            double nCycle = 0;
            double nTime = 0;
            for (UInt64 i = 0; i < m_stPulse.dwPulseCount; i++)
            {
                nTime += (m_stPulse.pulseProfile[i].tmTime.dwS * 1000000.0) + m_stPulse.pulseProfile[i].tmTime.dwNS / 1000.0;
            }
            if (nTime <= 0)
            {
                return;
            }
            string strCycle = "";
            string strTime = "";
            if (rBtnCycleCount.Checked)
            {
                strCycle = tBoxCycleCount.Text;
                double nTemp = 0;
                double.TryParse(strCycle, out nTemp);
                // A count above eCnst_MaxLoopCountInStepPulse or below 1 is replaced by 1000.
                if (nTemp > btsDefines.eCnst_MaxLoopCountInStepPulse || nTemp < 1)
                {
                    nTemp = 1000;
                }
                nCont = (UInt64)nTemp;
                nCycle = nTime * nCont;
            }
            else
            {
                strTime = tBoxPulseTime.Text;
                strCycle = tBoxCycleCount.Text;
                double dCycle = 0;
                double.TryParse(strCycle, out dCycle);
                nCont = (UInt64)dCycle;
                nCycle = nTime * nCont;
                string strNewTime = Misc.UnitValueToShow(EnumUnitType.eUnit_Time_HMSMillS, nCycle);
                // If the time box already shows count × sum, the user has not changed it, and both
                // boxes are left alone.
                if (strTime == strNewTime)
                {
                    return;
                }
                Misc.ShowValueToUnit(EnumUnitType.eUnit_Time_HMSMillS, strTime, ref nCycle);
                // At least one full cycle is kept. For example, with a 3000 µs cycle and a typed
                // time worth 10000 µs, the count is 10000 / 3000 = 3 and the time becomes 9000 µs.
                if (nCycle < nTime)
                {
                    nCycle = nTime;
                }
                nCont = (UInt64)((nTime == 0) ? 1000 : (nCycle / nTime));
                nCycle = nTime * nCont;
            }
            strCycle = nCont.ToString();
            strTime = Misc.UnitValueToShow(EnumUnitType.eUnit_Time_HMSMillS, nCycle);
            tBoxCycleCount.Text = strCycle;
            tBoxPulseTime.Text = strTime;
        }


        /// <summary>
        /// 刷新脉冲周期和时间简介
        /// </summary>
        private void FreshPulseCycleAndTime()
        {
            // Runs the same count/time reconciliation as CalculatePulseCycleAndTime. It is called
            // after each committed cell edit and after a mode change, so the boxes follow changes
            // in width.
            UInt64 nCont = 0;
            double nCycle = 0;
            double nTime = 0;
            for (UInt64 i = 0; i < m_stPulse.dwPulseCount; i++)
            {
                nTime += (m_stPulse.pulseProfile[i].tmTime.dwS * 1000000.0) + m_stPulse.pulseProfile[i].tmTime.dwNS / 1000.0;
            }

            if (nTime <= 0)
            {
                return;
            }
            string strCycle = "";
            string strTime = "";
            if (rBtnCycleCount.Checked)
            {
                strCycle = tBoxCycleCount.Text;
                double nTemp = 0;
                double.TryParse(strCycle, out nTemp);
                if (nTemp > btsDefines.eCnst_MaxLoopCountInStepPulse || nTemp < 1)
                {
                    nTemp = 1000;
                }
                nCont = (UInt64)nTemp;
                nCycle = nTime * nCont;
            }
            else
            {
                strTime = tBoxPulseTime.Text;
                strCycle = tBoxCycleCount.Text;
                double dCycle = 0;
                double.TryParse(strCycle, out dCycle);
                nCont = (UInt64)dCycle;
                nCycle = nTime * nCont;
                string strNewTime = Misc.UnitValueToShow(EnumUnitType.eUnit_Time_HMSMillS, nCycle);
                if (strTime == strNewTime)
                {
                    return;
                }
                Misc.ShowValueToUnit(EnumUnitType.eUnit_Time_HMSMillS, strTime, ref nCycle);
                if (nCycle < nTime)
                {
                    nCycle = nTime;
                }
                nCont = (UInt64)((nTime == 0) ? 1000 : (nCycle / nTime));
                nCycle = nTime * nCont;
            }
            strCycle = nCont.ToString();
            strTime = Misc.UnitValueToShow(EnumUnitType.eUnit_Time_HMSMillS, nCycle);
            tBoxCycleCount.Text = strCycle;
            tBoxPulseTime.Text = strTime;
        }

        /// <summary>
        /// PulseConfWindow_Activated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PulseConfWindow_Activated(object sender, EventArgs e)
        {
            // The preview is drawn through CreateGraphics instead of a Paint handler and is not
            // kept. It is redrawn whenever the form is activated.
            this.paintPulse();
        }
        /// <summary>
        /// itxtIntegerControl_KeyPress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Lets digits through, plus Backspace (8) and the Ctrl+A, Ctrl+C, Ctrl+V and Ctrl+X
            // control characters. Every other key is swallowed. Pasted text is not filtered by
            // this handler.
            if ((e.KeyChar != (char)8) && (e.KeyChar != (char)1) && (e.KeyChar != (char)3)
                && (e.KeyChar != (char)22) && (e.KeyChar != (char)24) && ("1234567890".IndexOf(e.KeyChar) == -1))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// itxtDigitalControl_KeyPress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itxtDigitalControl_KeyPress(object sender, KeyPressEventArgs e)
        {

            // The same filter as the integer one, with '-' and '.' added for signed decimal cell
            // values.
            if ((e.KeyChar != (char)8) && (e.KeyChar != (char)1) && (e.KeyChar != (char)3)
                && (e.KeyChar != (char)22) && (e.KeyChar != (char)24) && ("-1234567890.".IndexOf(e.KeyChar) == -1))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// itxtTimeControl_KeyPress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itxtTimeControl_KeyPress(object sender, KeyPressEventArgs e)
        {

            // The same filter as the integer one, with ':' and '.' added for the hh:mm:ss.fff
            // total-time text.
            if ((e.KeyChar != (char)8) && (e.KeyChar != (char)1) && (e.KeyChar != (char)3) 
                && (e.KeyChar != (char)22) && (e.KeyChar != (char)24)  && ("1234567890:.".IndexOf(e.KeyChar) == -1))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// btnPulseConfOK_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPulseConfOK_Click(object sender, EventArgs e)
        {
            // In read-only mode the dialog closes with OK without validating and without touching
            // m_stPulse.
            if (!m_bReadOnly)
            {
                string str = "";
                // The boxes are reconciled first, so in time mode the count box already holds the
                // count derived from the typed time.
                CalculatePulseCycleAndTime();

                //检查数据
                //==============检查周期===================
                str = tBoxCycleCount.Text;
                double dCont = 0;
                double.TryParse(str, out dCont);
                // A count outside 1 to eCnst_MaxLoopCountInStepPulse shows a message, sets dwCycle
                // to 0 and keeps the dialog open.
                if (dCont > btsDefines.eCnst_MaxLoopCountInStepPulse)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CycleNumLess) + " " + btsDefines.eCnst_MaxLoopCountInStepPulse.ToString());
                    m_stPulse.dwCycle = 0;
                    return;
                }
                else if ((long)dCont <= 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CycleNumGre));
                    m_stPulse.dwCycle = 0;
                    return;
                }

                m_stPulse.dwCycle = (UInt64)dCont;
                Int32 index = comboxPulseMode.SelectedIndex;

                // The mode is committed from the combo's current index, not from the last
                // confirmed change.
                m_ctrlMode = listCtrlMode[index];
                m_stPulse.dwPrmType = (UInt32)m_ctrlMode;
                //最初始延时
                m_stPulse.tmBgnDelay.dwS = 0;
                m_stPulse.tmBgnDelay.dwNS = 0;

                //检查周期记录间隔
                str = tBoxPulseCycleRecGaps.Text;
                // Empty or non-integer text counts as 0, and a value of 0 is refused.
                // An interval larger than the cycle count is refused only when the step has at
                // least one segment.
                UInt64.TryParse(str, out m_stPulse.dwCylePerRcrd);
                if (0 == m_stPulse.dwCylePerRcrd)
                {
                    //"请重新设置周期记录间隔，不能为0！"
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ReSetRecInt));
                    return;
                }
                else if (m_stPulse.dwCylePerRcrd > m_stPulse.dwCycle)
                {
                    if (m_stPulse.dwPulseCount != 0)
                    {
                        //"当前脉冲有数据，周期记录间隔应小于或等于循环次数"
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RecIntLessCyc));
                        return;
    
                    }
                }
                m_stPulse.tmRcrIntervalPerPulse.dwS = 0;
                //脉冲首末段检查
                for (UInt64 i = 0; i < m_stPulse.dwPulseCount; i++)
                {
                    if ((m_stPulse.pulseProfile[i].dwPrtPrmMask & 0x01) == 0)
                    {
                        m_stPulse.pulseProfile[i].fPrtVoltUpper = 0;
                    }
                    if ((m_stPulse.pulseProfile[i].dwPrtPrmMask & 0x02) == 0)
                    {
                        m_stPulse.pulseProfile[i].fPrtVoltLower = 0;
                    }
                    if ((m_stPulse.pulseProfile[i].dwPrtPrmMask & 0x04) == 0)
                    {
                        m_stPulse.pulseProfile[i].fPrtCurrUpper = 0;
                    }
                    if ((m_stPulse.pulseProfile[i].dwPrtPrmMask & 0x08) == 0)
                    {
                        m_stPulse.pulseProfile[i].fPrtCurrLower = 0;
                    }
                    if ((m_stPulse.pulseProfile[i].dwPrtPrmMask & 0x10) == 0)
                    {
                        m_stPulse.pulseProfile[i].fPrtDeltaVolt = 0;
                    }
                    if ((m_stPulse.pulseProfile[i].dwPrtPrmMask & 0x20) == 0)
                    {
                        m_stPulse.pulseProfile[i].fPrtDeltaCurr = 0;
                    }
                    if ((m_stPulse.pulseProfile[i].dwPrtPrmMask & 0x40) == 0)
                    {
                        m_stPulse.pulseProfile[i].fCndVolt = 0;
                    }
                    // Only the last used segment is checked for zero width. Returning here leaves
                    // the dialog open, but the earlier fields have already been written into
                    // m_stPulse.
                    if (i == (m_stPulse.dwPulseCount - 1) && m_stPulse.pulseProfile[i].tmTime.dwNS == 0 && m_stPulse.pulseProfile[i].tmTime.dwS == 0)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_TimeSetErr));
                        return;
                    }
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;

        }

        /// <summary>
        /// btnPulseConfCancel_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPulseConfCancel_Click(object sender, EventArgs e)
        {

            // Edits already made stay in m_stPulse. Only the dialog result tells the caller to
            // discard them.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// comboxPulseMode_SelectedIndexChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboxPulseMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing the mode that is already active only syncs dwPrmType, which is the path
            // Load takes. Choosing a different mode asks for confirmation, then clears all 16
            // profiles and the wave list, rebuilds the rows and relabels the value and
            // current-limit headers. On Cancel, m_stPulse is left unchanged.
            if (comboxPulseMode.SelectedIndex == -1)
            {
                return;
            }
            Int32 index = comboxPulseMode.SelectedIndex;
            if (m_ctrlMode == listCtrlMode[index])
            {
                m_stPulse.dwPrmType = (UInt32)m_ctrlMode;
                return;
            }
            DialogResult result = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DelData), multLangMng.GetLangStr(EnumLangID.Setup_Mode_Warn), MessageBoxButtons.OKCancel);
            if (DialogResult.OK != result)
            {
                comboxPulseMode.SelectedIndex = listCtrlMode.IndexOf(m_ctrlMode);
                return;
            }
            // The wave list is cleared here, and pulseListShow is called without bInitWave, so the
            // preview stays empty until rows are entered again.
            m_VecWaveMsg.Clear();
            m_ctrlMode = listCtrlMode[index];
            m_stPulse.dwPrmType = (UInt32)m_ctrlMode;
            m_stPulse.dwPulseCount = 0;
            Int32 i;
            for (i = 0; i < 16; i++)
            {
                m_stPulse.pulseProfile[i].bfValueType = false;
                m_stPulse.pulseProfile[i].dwfValueID = 0;
                m_stPulse.pulseProfile[i].fValue = 0;
                m_stPulse.pulseProfile[i].tmTime.dwS = 0;
                m_stPulse.pulseProfile[i].tmTime.dwNS = 0;
                m_stPulse.pulseProfile[i].dwPrtPrmMask = 0;

                m_stPulse.pulseProfile[i].bfPrtVoltUpperType = false;
                m_stPulse.pulseProfile[i].dwfPrtVoltUpperID = 0;
                m_stPulse.pulseProfile[i].fPrtVoltUpper = 0;
                m_stPulse.pulseProfile[i].bfPrtVoltLowerType = false;
                m_stPulse.pulseProfile[i].dwfPrtVoltLowerID = 0;
                m_stPulse.pulseProfile[i].fPrtVoltLower = 0;
                m_stPulse.pulseProfile[i].bfPrtCurrUpperType = false;
                m_stPulse.pulseProfile[i].dwfPrtCurrUpperID = 0;
                m_stPulse.pulseProfile[i].fPrtCurrUpper = 0;
                m_stPulse.pulseProfile[i].bfPrtCurrLowerType = false;
                m_stPulse.pulseProfile[i].dwfPrtCurrLowerID = 0;
                m_stPulse.pulseProfile[i].fPrtCurrLower = 0;

                m_stPulse.pulseProfile[i].bfPrtDeltaVoltType = false;
                m_stPulse.pulseProfile[i].dwfPrtDeltaVoltID = 0;
                m_stPulse.pulseProfile[i].fPrtDeltaVolt = 0;
                m_stPulse.pulseProfile[i].bfPrtDeltaCurrType = false;
                m_stPulse.pulseProfile[i].dwfPrtDeltaCurrID = 0;
                m_stPulse.pulseProfile[i].fPrtDeltaCurr = 0;
                m_stPulse.pulseProfile[i].bfCndVoltType = false;

                m_stPulse.pulseProfile[i].dwfCndVoltID = 0;
                m_stPulse.pulseProfile[i].fCndVolt = 0;
                m_stPulse.pulseProfile[i].dwReserve[0] = 0;
                m_stPulse.pulseProfile[i].dwReserve[1] = 0;
                m_stPulse.pulseProfile[i].dwReserve[2] = 0;

            }
            pulseListShow();
            string str;
            if (m_ctrlMode == EnumUnitType.eUnit_RateStatic ||
                m_ctrlMode == EnumUnitType.eUnit_RateDynamic)
            {
                str = Misc.EnumUnitTypeToStr(m_ctrlMode) +
                            Misc.UnitStrWithTag(m_ctrlMode);//"倍率";
            }
            else if (listCtrlMode[comboxPulseMode.SelectedIndex] == EnumUnitType.eUnit_Power)
            {
                string strP = "(mW)";
                if (mParamUnit.PowerUnit > 0)
                {
                    strP = Misc.UnitStrWithTag((EnumUnitType)mParamUnit.PowerUnit);
                }
                str = Misc.EnumUnitTypeToStr(listCtrlMode[comboxPulseMode.SelectedIndex])
                    + strP; //"功率" (mW)
            }
            else if (listCtrlMode[comboxPulseMode.SelectedIndex] == EnumUnitType.eUnit_Curr)
            {
                string strC = "(mA)";
                if (mParamUnit.CurUnit > 0)
                {
                    strC = Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CurUnit);
                }
                str = Misc.EnumUnitTypeToStr(listCtrlMode[comboxPulseMode.SelectedIndex])
                    + strC; //"电流" (mA)
            }
            else
            {
                str = Misc.EnumUnitTypeToStr(m_ctrlMode);
            }
            pulseList.Columns[NEW_COL_FVALUE].Text = str;

            string strUnitI = "(mA)";
            if (mParamUnit.CurUnit > 0)
                strUnitI = Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CurUnit);
            str = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrUpper) + strUnitI;//"电流上限(mA)";
            pulseList.Columns[NEW_COL_PRT_CURR_UPPER].Text = str;
            str = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrLower) + strUnitI;//"电流下限(mA)";
            pulseList.Columns[NEW_COL_PRT_CURR_LOWER].Text = str;

            FreshPulseCycleAndTime();           
            this.paintPulse();
        }

        /// <summary>
        /// GetCurrModeUper
        /// </summary>
        /// <param name="eUnitType"></param>
        /// <returns></returns>
        private string getCurrModeUper(EnumUnitType eUnitType)
        {
            // Returns the mode name followed by its unit tag, both taken from m_ctrlMode.
            return Misc.EnumUnitTypeToStr(m_ctrlMode) + Misc.UnitStrWithTag(m_ctrlMode);
        }

        /// <summary>
        /// rBtnCycleCount_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rBtnCycleCount_Click(object sender, EventArgs e)
        {
            // Makes the count box the editable input and disables the time box. In read-only mode
            // both stay disabled.
            rBtnCycleCount.Checked = true;
            if (!m_bReadOnly)
            {
                tBoxCycleCount.Enabled = true;
            }
            else
            {
                tBoxCycleCount.Enabled = false;
            }
            rBtnPulseTime.Checked = false;
            tBoxPulseTime.Enabled = false;
        }

        /// <summary>
        /// rBtnPulseTime_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rBtnPulseTime_Click(object sender, EventArgs e)
        {
            // Makes the time box the editable input and disables the count box. In read-only mode
            // both stay disabled.
            rBtnCycleCount.Checked = false;
            tBoxCycleCount.Enabled = false;
            rBtnPulseTime.Checked = true;
            if (!m_bReadOnly)
            {
                tBoxPulseTime.Enabled = true;
            }
            else
            {
                tBoxPulseTime.Enabled = false;
            }
        }
        /// <summary>
        /// numPulsePreviewCount_KeyUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numPulsePreviewCount_KeyUp(object sender, KeyEventArgs e)
        {
            // Repairs typed text. Empty text becomes the Minimum, which is 1, and a value above
            // Maximum (left at the NumericUpDown default of 100) loses its last typed digit with
            // the caret moved to the end. Setting Value then fires ValueChanged, which redraws the
            // preview.
            if (numPulsePreviewCount.Text.Trim() == "")
            {
                numPulsePreviewCount.Text = numPulsePreviewCount.Minimum.ToString();
            }
            if ((decimal)Convert.ToInt32(numPulsePreviewCount.Text) > numPulsePreviewCount.Maximum)
            {
                numPulsePreviewCount.Text = numPulsePreviewCount.Text.Substring(0, numPulsePreviewCount.Text.Length - 1);
                numPulsePreviewCount.Select(numPulsePreviewCount.Text.Length, 0);
            }
            numPulsePreviewCount.Value = (decimal)Convert.ToInt32(numPulsePreviewCount.Text);
        }
        /// <summary>
        /// numPulsePreviewCount_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numPulsePreviewCount_ValueChanged(object sender, EventArgs e)
        {
            // Each change to the preview count repeats the segment list that many times in the
            // preview.
            paintPulse();
        }
        /// <summary>
        /// listPulse_DoubleClick
        /// </summary>
        private void listPulse_DoubleClick()
        {
            // Uses the position captured on MouseDown, because the timer calls this after the
            // event. Below the rows, a click is accepted only when the table is empty and the
            // click lands within two row heights of the top. It is then treated as row 0. The row
            // height comes from the 17-pixel image list.
            Point dbPoint = new Point(m_PointMouse.X, m_PointMouse.Y);
            ListViewItem item = this.pulseList.HitTest(dbPoint).Item;
            if (item != null)
            {
                //选择行
                m_currRow = this.pulseList.Items.IndexOf(item);
            }
            else
            {
                if (m_stPulse.dwPulseCount > 0)
                {
                    return;
                }
                else
                {
                    ListView mListV = this.pulseList;
                    Int32 nWidth = mListV.Columns[0].ImageList.ImageSize.Height;
                    nWidth += mListV.Margin.Top;
                    nWidth *= 2;
                    if (dbPoint.Y > nWidth)
                        return;
                    //添加行
                    m_currRow = 0;
                }
            }

            //选择列
            int weight = 0;
            // The column is found by adding widths until they pass X. For example, with column 0
            // at 60 px and the others at 90, X = 100 lands in column 1 (60 < 100 < 150). A click
            // past the last column is ignored.
            int i = 0;
            for (; i < this.pulseList.Columns.Count; i++)
            {
                weight += this.pulseList.Columns[i].Width;
                if (weight > dbPoint.X)
                {
                    break;
                }
            }
            if (i >= this.pulseList.Columns.Count)
            {
                return;
            }


            this.m_currClm = i;

            // A left double click on any column except the width opens the variable picker. The
            // width column always takes a number.
            if (MouseButtons.Left == m_MouseButton && this.m_currClm != NEW_COL_TIME)
            {
                winFromSelConstom pwinFromSelConstom = new winFromSelConstom(m_MsgPackAddS, m_AddConstomVarS, btVarDBCMode, 1);
                pwinFromSelConstom.StartPosition = FormStartPosition.CenterParent;
                if (pwinFromSelConstom.ShowDialog() == DialogResult.OK)
                {
                    if (pwinFromSelConstom.m_bSelSta)
                    {
                        // A non-auxiliary pick is added to m_vcParamNameS and written to the cell.
                        // A rejected pick writes "0" to the cell. An auxiliary pick is put into a
                        // green editor for the user to confirm, and it is committed through
                        // pulseCtrl_Leave and CheckIsVar.
                        if (!pwinFromSelConstom.m_bAuxVar)
                        {
                            string str = "";
                            UInt32 uID = 0;
                            if (gGetParamNameIDBywinSel(ref pwinFromSelConstom, ref str, ref uID))
                            {
                                pulseList.Items[m_currRow].SubItems[m_currClm].Text = str;
                                InputStPulse(m_currRow, m_currClm, uID);
                            }
                            else
                            {
                                pulseList.Items[m_currRow].SubItems[m_currClm].Text = "0";
                            }
                        }
                        else
                        {
                            m_bindRow = m_currRow;
                            m_bindClm = m_currClm;
                            pulseList.Items[m_currRow].SubItems[m_currClm].Text = pwinFromSelConstom.strAuxName;
                            ListViewItem.ListViewSubItem edit = pulseList.Items[m_currRow].SubItems[m_currClm];
                            editInputParamItem(edit, Color.FromArgb(144, 238, 144));
                        }
                    }
                }

            }

            if (m_nCopyRow > 1)
            {
                return;
            }
            if (0 < m_currRow)
            {
                string str = "";
                str = pulseList.Items[m_currRow - 1].SubItems[1].Text;
                if ("" == str)
                {
                    return;
                }
                str = pulseList.Items[m_currRow - 1].SubItems[2].Text;
                if ("" == str)
                {
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// gGetParamNameIDBywinSel
        /// </summary>
        /// <param name="pwinFromSelConstom"></param>
        /// <param name="str"></param>
        /// <param name="uID"></param>
        /// <returns></returns>
        private bool gGetParamNameIDBywinSel(ref winFromSelConstom pwinFromSelConstom, ref string str, ref UInt32 uID)
        {
            // Turns the picker's choice into a display name and an m_vcParamNameS index. Mode 1 is
            // a custom variable and must be float, or it is refused with a message and false. Mode
            // 2 is a message sub-pack. Both append a new entry. An auxiliary pick returns index 0
            // with the auxiliary name, and other modes return true with index 0.
            uID = 0;
            ConstomVar mCVar;
            MsgSubPackT mSubP;
            List<ParamName> mParamNameList = m_vcParamNameS;
            if (!pwinFromSelConstom.m_bAuxVar)
            {
                if (1 == pwinFromSelConstom.m_btMode)
                {
                    mCVar = pwinFromSelConstom.m_ConstomSel;                   
                    str = new string(mCVar.m_vcchName);
                    if (mCVar.m_btValueType != TagValueType.eValue_float)
                    {
                        //"需要浮点变量!"
                        MessageBox.Show("Need Float Var!");
                        return false;
                    }
                    uID = (UInt32)mParamNameList.Count();
                    ParamName xpar = new ParamName();
                    xpar.strName = str;
                    xpar.nType = 1;
                    mParamNameList.Add(xpar);
                }
                else if (2 == pwinFromSelConstom.m_btMode)
                {
                    mSubP = pwinFromSelConstom.m_MsgSubPack;
                    str = new string(mSubP.m_vcchName);
                    uID = (UInt32)mParamNameList.Count();
                    ParamName xpar = new ParamName();
                    xpar.strName = str;
                    xpar.nType = 2;
                    mParamNameList.Add(xpar);
                }
            }
            else
            {
                uID = 0;//辅助变量
                str = pwinFromSelConstom.strAuxName;
            }
            return true;
        }

        /// <summary>
        /// listPulse_Click
        /// </summary>
        private void listPulse_Click()
        {
            // Uses the same hit test and column search as the double-click handler. A right click
            // opens the context menu. A left click opens the inline editor, subject to the
            // row-order rule below.
            Point dbPoint = new Point(m_PointMouse.X, m_PointMouse.Y);
            ListViewItem item = this.pulseList.HitTest(dbPoint).Item;
            if (item != null)
            {
                //选择行
                m_currRow = this.pulseList.Items.IndexOf(item);
            }
            else
            {
                if (m_stPulse.dwPulseCount > 0)
                {
                    return;
                }
                else
                {
                    ListView mListV = this.pulseList;
                    Int32 nWidth = mListV.Columns[0].ImageList.ImageSize.Height;
                    nWidth += mListV.Margin.Top;
                    nWidth *= 2;
                    if (dbPoint.Y > nWidth)
                        return;
                    //添加行
                    m_currRow = 0;
                }
            }

            //选择列
            int weight = 0;
            int i = 0;
            for (; i < this.pulseList.Columns.Count; i++)
            {
                weight += this.pulseList.Columns[i].Width;
                if (weight > dbPoint.X)
                {
                    break;
                }
            }
            if (i >= this.pulseList.Columns.Count)
            {
                return;
            }
            this.m_currClm = i;

            // The menu opens only on used rows or on the first empty row after them. When the
            // selection holds serializable rows, all items follow read-only. With no selection,
            // all four items are enabled.
            if (MouseButtons.Right == m_MouseButton)
            {
                //右键菜单
                if ((Int32)m_stPulse.dwPulseCount >= m_currRow)
                {
                    if (pulseList.SelectedItems.Count > 0)
                    {
                        //判断是否可用
                        string strTemp = "";
                        //已选择列
                        bool brtMenu = true;
                        Int32 nRow = GetSelectListRowData(false, false, false, ref strTemp);
                        if (nRow > 0)
                        {
                            brtMenu = !m_bReadOnly;
                        }
                        //菜单使能
                        menuOnList.Items[0].Enabled = brtMenu;
                        menuOnList.Items[1].Enabled = brtMenu;
                        menuOnList.Items[2].Enabled = brtMenu;
                        menuOnList.Items[3].Enabled = brtMenu;


                        // Insert is enabled only when there is a copy buffer and exactly one row
                        // was serialized. For a single selected row after row 0, insert also needs
                        // the previous row's number, value and width all filled.
                        if ("" != m_strCopyData && nRow == 1)//单行才能复制插入
                        {
                            brtMenu = !m_bReadOnly;
                        }
                        else
                        {
                            brtMenu = false;
                        }
                        if (1 == pulseList.SelectedItems.Count)
                        {
                            if ("" != m_strCopyData)
                            {
                                if (m_currRow > 0)
                                { //粘贴,前段工步数据需要完整
                                    brtMenu = true;
                                    for (int k = 0; k < 3; k++)
                                    {
                                        //判断是否为空
                                        strTemp = pulseList.Items[m_currRow - 1].SubItems[k].Text;
                                        if ("" == strTemp)
                                        {
                                            brtMenu = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        menuOnList.Items[1].Enabled = brtMenu;
                    }
                    else
                    {
                        menuOnList.Items[0].Enabled = true;
                        menuOnList.Items[1].Enabled = true;
                        menuOnList.Items[2].Enabled = true;
                        menuOnList.Items[3].Enabled = true;
                    }
                    this.menuOnList.Show(this.pulseList, dbPoint.X, dbPoint.Y);
                }


                return;
            }

            // Editing is blocked while the copy buffer holds more than one row. It is also blocked
            // when the previous row lacks a value or width. This keeps rows filled top-down, which
            // itemEditEnd's count and wave logic depends on.
            if (m_nCopyRow > 1)
            {
                return;
            }
            if (0 < m_currRow)
            {
                string str = "";
                str = pulseList.Items[m_currRow - 1].SubItems[1].Text;
                if ("" == str)
                {
                    return;
                }
                str = pulseList.Items[m_currRow - 1].SubItems[2].Text;
                if ("" == str)
                {
                    return;
                }
            }
            m_bindRow = m_currRow;
            m_bindClm = m_currClm;
            // Column 0 is the fixed row number and never gets an editor.
            if (m_currClm > 0)
            {
                ListViewItem.ListViewSubItem edit = pulseList.Items[m_currRow].SubItems[m_currClm];
                editInputParamItem(edit, Color.FromArgb(144, 238, 144));
            }
            return;
        }

        /// <summary>
        /// editInputParamItem
        /// </summary>
        /// <param name="subItem"></param>
        /// <param name="ckColor"></param>
        private void editInputParamItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            // Places the shared editor over the subitem with a 1-pixel left inset and gives it the
            // cell text and a color (green for normal editing, red after a rejected name). Tag
            // records the target. Focus is set so that moving focus away later raises Leave and
            // commits the edit.
            if (subItem != null)
            {
                Rectangle bounds = subItem.Bounds;
                txtInputParam.Bounds = new Rectangle(bounds.Left + 1, bounds.Top, bounds.Width - 1, bounds.Height);
                txtInputParam.Visible = true;
                Misc.BringToFrontOfList(txtInputParam);
                txtInputParam.BackColor = ckColor;
                txtInputParam.Text = subItem.Text;
                txtInputParam.Tag = subItem;
                txtInputParam.Focus();
            }
        }


        /// <summary>
        /// InputStPulse
        /// </summary>
        /// <param name="nRow"></param>
        /// <param name="nInCol"></param>
        /// <param name="dwVarID"></param>
        private void InputStPulse(Int32 nRow, Int32 nInCol, UInt32 dwVarID)
        {
            // Marks one cell of a profile as a variable reference: it sets the type flag, stores
            // the ID and zeroes the numeric value. Limit and cut-off columns also set their mask
            // bit, so the limit counts as enabled. The width column and column 0 have no case and
            // are left unchanged.
            Int32 nCol = 0;
            nCol = nInCol;            
            switch (nCol)
            {
                case NEW_COL_FVALUE:
                    m_stPulse.pulseProfile[nRow].bfValueType = true;
                    m_stPulse.pulseProfile[nRow].dwfValueID = dwVarID;
                    m_stPulse.pulseProfile[nRow].fValue = 0;
                    break;
                case NEW_COL_PRT_VOLT_UPPER:
                    m_stPulse.pulseProfile[nRow].dwPrtPrmMask |= 0x01;
                    m_stPulse.pulseProfile[nRow].bfPrtVoltUpperType = true;
                    m_stPulse.pulseProfile[nRow].dwfPrtVoltUpperID = dwVarID;
                    m_stPulse.pulseProfile[nRow].fPrtVoltUpper = 0;
                    break;
                case NEW_COL_PRT_VOLT_LOWER:
                    m_stPulse.pulseProfile[nRow].dwPrtPrmMask |= 0x02;
                    m_stPulse.pulseProfile[nRow].bfPrtVoltLowerType = true;
                    m_stPulse.pulseProfile[nRow].dwfPrtVoltLowerID = dwVarID;
                    m_stPulse.pulseProfile[nRow].fPrtVoltLower = 0;
                    break;
                case NEW_COL_PRT_CURR_UPPER:
                    m_stPulse.pulseProfile[nRow].dwPrtPrmMask |= 0x04;
                    m_stPulse.pulseProfile[nRow].bfPrtCurrUpperType = true;
                    m_stPulse.pulseProfile[nRow].dwfPrtCurrUpperID = dwVarID;
                    m_stPulse.pulseProfile[nRow].fPrtCurrUpper = 0;
                    break;
                case NEW_COL_PRT_CURR_LOWER:
                    m_stPulse.pulseProfile[nRow].dwPrtPrmMask |= 0x08;
                    m_stPulse.pulseProfile[nRow].bfPrtCurrLowerType = true;
                    m_stPulse.pulseProfile[nRow].dwfPrtCurrLowerID = dwVarID;
                    m_stPulse.pulseProfile[nRow].fPrtCurrLower = 0;
                    break;
                case NEW_COL_CND_VOLT://截止电压独立出来
                    m_stPulse.pulseProfile[nRow].dwPrtPrmMask |= 0x40;
                    m_stPulse.pulseProfile[nRow].bfCndVoltType = true;
                    m_stPulse.pulseProfile[nRow].dwfCndVoltID = dwVarID;
                    m_stPulse.pulseProfile[nRow].fCndVolt = 0;
                    break;
            }
        }

        /// <summary>
        /// pulseList_MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pulseList_MouseDown(object sender, MouseEventArgs e)
        {

            // A second press within the interval sets m_nClick to 2 without restarting a running
            // timer (an elapsed one is started again). One timer run then dispatches a double
            // click. A single press restarts the timer.
            if(e.Clicks > 1)
            {
                m_nClick = 2;
                //双击
                if (!m_Timer1.Enabled)
                {
                    m_Timer1.Start();
                }
            }
            else
            {
                m_nClick = 1;
                //单击
                m_Timer1.Stop();
                m_Timer1.Start();
            }
            m_MouseButton = e.Button;
            m_PointMouse = pulseList.PointToClient(Control.MousePosition);
            ListViewItem item = this.pulseList.GetItemAt(m_PointMouse.X, m_PointMouse.Y);
            if (null == item)
            {
                m_nMouseDownRow = -1;
            }
            else
            {
                m_nMouseDownRow = item.Index;
            }
        }
        /// <summary>
        /// GetSelectListRowData
        /// </summary>
        /// <param name="bIsInsert"></param>
        /// <param name="bIsDelRow"></param>
        /// <param name="bIsCheck"></param>
        /// <param name="cstrData"></param>
        /// <returns></returns>
        private Int32 GetSelectListRowData(bool bIsInsert, bool bIsDelRow, bool bIsCheck, ref string cstrData)
        {
            // Serializes rows as cell texts, each followed by ':', onto cstrData and returns how
            // many rows were taken. bIsInsert extends the range from the last selected row to the
            // end of the table. bIsCheck takes every row. Collection stops at the first row beyond
            // dwPulseCount whose value or width is empty. For example, with count 3 and row 1
            // selected for insert, the indices run 1 to 15, rows 1 and 2 are serialized, and row 3
            // stops the walk, returning 2.
            int selectRow = 0;
            int rows = pulseList.Items.Count;
            int clms = pulseList.Columns.Count;
            int[] iSelIndex = new int[rows];
            int iSelItemsCount = 0;
            string strTemp;
            if (pulseList.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in pulseList.SelectedItems)
                {
                    if (!bIsDelRow)
                    {
                        iSelIndex[selectRow] = item.Index;
                    }
                    selectRow++;
                    if (selectRow >= rows)
                    {
                        break;
                    }
                }
                if (bIsDelRow && selectRow < rows)//删除插入
                {
                    selectRow = 0;
                    Int32 iNewRow = 0;
                    while (iSelItemsCount < rows)
                    {
                        iSelIndex[iNewRow] = (++iSelItemsCount);
                        selectRow++;
                        iNewRow++;
                    }

                }
                if (bIsInsert && iSelIndex[selectRow-1] + 1 < rows)
                {
                    Int32 iNewRow = 0;
                    while (selectRow < rows)
                    {
                        iSelIndex[selectRow] = iSelIndex[selectRow - 1]+1;
                        selectRow++;
                        iNewRow++;
                    }
                }
            }
            if (bIsCheck)
            {
                selectRow = rows;
            }
            if (0 == selectRow)
            {
                return 0;
            }
            strTemp = "";
            for (int i = 0; i < selectRow; i++)
            {
                Int32 nr = i;
                if (!bIsCheck)
                {
                    nr = iSelIndex[i];
                }
                if (nr >= pulseList.Items.Count)//超出
                {
                    break;
                }
                // An empty row inside the used range is still serialized. Only empty rows at or
                // after dwPulseCount end the walk.
                if ("" == pulseList.Items[nr].SubItems[1].Text || "" == pulseList.Items[nr].SubItems[2].Text)//脉冲条件
                {
                    if (iSelIndex[i] >= (Int32)m_stPulse.dwPulseCount)//超出
                    {
                        return i;
                    }
                }       
                for (Int32 j = 1; j < clms; j++)
                {
                    strTemp = pulseList.Items[nr].SubItems[j].Text;
                    cstrData += strTemp + ":";
                }
            }
            // Returns 0 when nothing was serialized, so callers can read 0 as "nothing usable
            // selected".
            if ("" != cstrData)
            {
                return selectRow;
            }
            return 0;
        }

        /// <summary>
        /// menuItemCopy_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            // Copying a selection with no serializable rows clears the buffer and sets the copy
            // count to 0.
            string strTemp = "";
            Int32 ncopy = GetSelectListRowData(false, false, false, ref strTemp);
            if (ncopy > 0)
            {
                m_nCopyRow = ncopy;
                m_strCopyData = strTemp;
            }
            else
            {
                m_nCopyRow = 0;
                m_strCopyData = "";
            }
        }
        /// <summary>
        /// menuItemInsert_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemInsert_Click(object sender, EventArgs e)
        {
            // Builds the text to write as the copy buffer followed by the rows from the insertion
            // point down. For example, with count 3, a copied row 0, and row 1 selected, rows 1
            // and 2 are taken (1 + 2 + 1 = 4 ≤ 16). Row 0's text then lands in row 1 and the old
            // rows 1 and 2 move to 2 and 3.
            string strTemp = "";
            Int32 ncheck = pulseList.Items.Count;
            if (pulseList.SelectedItems.Count == 0)
            {
                return;
            }
            Int32 nstart = pulseList.Items.IndexOf(pulseList.SelectedItems[0]);
            //只复制使用过的步骤数量
            Int32 ncopy = GetSelectListRowData(true, false, false, ref strTemp);
            // If the result would run past the 16 rows, a warning is shown and the insert is
            // dropped, whichever button is pressed.
            if (nstart + ncopy + m_nCopyRow > ncheck)//总工步数超出，询问是否继续
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InserMaxNum) + ncheck.ToString()
                    + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_DelDataInsert), multLangMng.GetLangStr(EnumLangID.Setup_Mode_Warn), MessageBoxButtons.OKCancel);
                return;
            }
            else
            {
                strTemp = m_strCopyData + strTemp;
            }
            //执行插入
            if (InsertListRowData(nstart, strTemp, false))
            {
                // Every row from the insertion point to the end is reparsed, so the shifted rows
                // reach the profile and the wave list. Empty rows return early in itemEditEnd.
                Int32 nr = ncheck;
                for (Int32 i = nstart; i < nr; i++)
                {
                    itemEditEnd(i);
                }
            }
            paintPulse();
        }
        /// <summary>
        /// InsertListRowData
        /// </summary>
        /// <param name="nRow"></param>
        /// <param name="strData"></param>
        /// <param name="bIsDel"></param>
        /// <returns></returns>
        private bool InsertListRowData(Int32 nRow, string strData, bool bIsDel)
        {
            // Writes ':'-terminated tokens into columns 1 to 7 starting at row nRow. After seven
            // tokens it wraps to the next row and stops at the end of the table. For example,
            // "500:1.000:4.2:::::" fills one row with value 500, width 1.000 and voltage upper
            // 4.2, and leaves the rest empty. Tokens that read as variable names go through
            // InputStPulse.
            if (!bIsDel)
            {
                if ("" == strData)
                {
                    //不处理
                    return false;
                }
            }
            string strTemp = "";
            Int32 nr = pulseList.Items.Count;
            Int32 nInsertID = strData.IndexOf(':');
            Int32 nstart = 0;
            Int32 j = 1;
            Int32 ni = nRow;
            bool bAuxUsed = false;
            UInt32 nID = 0;
            while (nInsertID >= 0)
            {
                if (ni >= nr)
                {
                    break;
                }
                strTemp = strData.Substring(nstart, Math.Abs(nInsertID - nstart));
                if (j == pulseList.Columns.Count)
                {
                    j = 1;
                    ni++;
                }                
                pulseList.Items[ni].SubItems[j].Text = strTemp;
                bAuxUsed = false;
                nID = 0;
                if (bGetVarTypeAndID(strTemp, ref bAuxUsed, ref nID))
                {
                    if (bAuxUsed)
                    {
                        InputStPulse(ni, j, nID);
                    }
                }
                j++;
                nstart = nInsertID + 1;
                nInsertID = strData.IndexOf(":", nInsertID + 1);
            }

            // In delete mode every cell from nRow to the end is emptied. With empty text no tokens
            // are read, so clearing starts at nRow.
            if (bIsDel)
            {
                Int32 nSatrD = nRow;
                if (ni != nRow && 0 == strData.Length)
                {
                    nSatrD = ni + 1;
                }
                for (int i = nSatrD; i < nr; i++)
                {
                    for (Int32 j1 = 1; j1 < pulseList.Columns.Count; j1++)
                    {
                        pulseList.Items[i].SubItems[j1].Text = "";
                    }
                }


            }

            return true;
        }
        /// <summary>
        /// bGetVarTypeAndID
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="bIsVar"></param>
        /// <param name="nID"></param>
        /// <returns></returns>
        private bool bGetVarTypeAndID(string strData, ref bool bIsVar, ref UInt32 nID)
        {
            // Classifies a cell text. Text starting with a digit, or with '-' (0x2d) followed by a
            // digit, is a number and gives true with bIsVar false. Anything else is a variable: a
            // custom-variable name gives its ID, a sub-pack name gives a new m_vcParamNameS index,
            // and an unknown name
            // returns false. Empty text is a non-variable.
            UInt32 uResult = 0;
            bool bValue = false;
            string cmpStr = strData;
            if (cmpStr.Length > 0)
            {
                char cmpValue = cmpStr[0];
                if ((cmpValue >= '0' && cmpValue <= '9') ||
                    cmpValue == 0x2d && (cmpStr[1] >= '0' && cmpStr[1] <= '9'))
                {
                    bValue = true;
                }
                else
                {
                    bValue = false;
                }
                if (bValue)
                {
                    bIsVar = false;
                }
                else
                {
                    bIsVar = true;
                    uResult = m_AddConstomVarS.gGetVarID(strData);
                    if (uResult == 0)
                    {
                        if (null != m_MsgPackAddS.gGetMsgSubPackTByName(strData))
                        {
                            uResult = gGetVarIDByVarNameType(strData, 2);
                        }
                        else
                        {
                            return false;
                        }                        
                    }
                    nID = uResult;
                }

            }

            else
            {
                bIsVar = false;
            }
            return true;
        }
        /// <summary>
        /// menuItemDelLine_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemDelLine_Click(object sender, EventArgs e)
        {
            // Compacts the profile array in place. From the first selected index, each unselected
            // profile after it is copied down one slot at a time, and the count is reduced by the
            // number selected. The list and wave data are then rebuilt from m_stPulse. For
            // example, with count 5 and row 1 selected, profiles 2, 3 and 4 move to 1, 2 and 3 and
            // the count becomes 4.
            if (pulseList.SelectedItems.Count == 0)
            {
                return;
            }
            List<Int32> nFocsList = new List<int>(0);
            foreach (ListViewItem item in pulseList.SelectedItems)
            {
                if (item.Index < (Int32)m_stPulse.dwPulseCount)
                {
                    nFocsList.Add(pulseList.Items.IndexOf(item));
                }
            }
            if (nFocsList.Count == 0)
            {
                return;
            }

            Int32 nis = nFocsList[0];
            for (Int32 i = (nis + 1); i < (Int32)m_stPulse.dwPulseCount; i++)
            {
                if (-1 == nFocsList.IndexOf(i))
                {
                    m_stPulse.pulseProfile[nis] = m_stPulse.pulseProfile[i];
                    nis++;
                }
                if ((nis + nFocsList.Count - 1) == (Int32)m_stPulse.dwPulseCount)
                {
                    st_PulsePrm.st_PulseProfile nullPf;
                    nullPf = new st_PulsePrm.st_PulseProfile();
                    m_stPulse.pulseProfile[nis++] = nullPf;
                }
            }
            m_stPulse.dwPulseCount -= (UInt64)nFocsList.Count;
            pulseListShow(true);
            paintPulse();            
        }
        /// <summary>
        /// menuItemDelAllLine_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemDelAllLine_Click(object sender, EventArgs e)
        {
            // InsertListRowData with empty text in delete mode always returns true, so the cells,
            // wave list and items are cleared. The profile entries keep their contents, but with
            // the count at 0 none of them is shown or reaches the OK checks.
            Int32 nr = 0;
            if(InsertListRowData(nr,"",true))
            {
                m_VecWaveMsg.Clear();
                pulseList.Items.Clear();                
            }
            m_stPulse.dwPulseCount = 0;  
            pulseListShow(true);
            paintPulse();            
        }
        /// <summary>
        /// paintPulse
        /// </summary>
        private void paintPulse()
        {
            // The plot area is inset inside the group box, leaving room on the left for value
            // labels. It adds up valid segment times and takes the largest absolute value. The
            // grid steps are chosen, the background is drawn, and the segments are traced m_nRate
            // times in a row.
            Rectangle rc = new Rectangle(30, 15, gBoxPulsePreview.Width - 40, gBoxPulsePreview.Height - 20);
            Int32 nSeq = m_VecWaveMsg.Count;
            Int32 nAvilable = 0;
            double nMaxVaule = 0;
            double nRange = 0;
            m_nTotalTime = 0;
            m_bMinus = false;
            for (int i = 0; i < nSeq; i++)
            {
                if (m_VecWaveMsg[i].bValid)
                {
                    nAvilable++;
                    m_nTotalTime += m_VecWaveMsg[i].time;
                    nRange = Math.Abs(m_VecWaveMsg[i].range);
                    // Negative mode depends only on the first segment. If its value is 0 or below,
                    // the axis is labeled from a negative bottom.
                    if (m_VecWaveMsg[0].NumSwgK <= 0)
                    {
                        m_bMinus = true;
                    }
                    // A zero-valued segment does not raise the maximum. If every segment is zero
                    // and the last one is zero, the scale falls back to 10.
                    if (m_VecWaveMsg[i].NumSwgK > -0.000001 && m_VecWaveMsg[i].NumSwgK < 0.000001)
                    {
                        nRange = 10;
                    }
                    else if (nRange > nMaxVaule)
                    {
                        nMaxVaule = nRange;
                    }
                }
            }
            if (0 == nMaxVaule)
            {
                nMaxVaule = nRange;
            }
            if (m_bMinus)
            {
                m_nMinYPix = (Int32)nMaxVaule;
            }
            if (0 != nAvilable)
            {
                //画刻蚀
                m_nRate = (Int32)numPulsePreviewCount.Value;
                m_nTotalTime *= (UInt64)m_nRate;

                //时间 nLen表示显示总时间, m_nhLineNum表示水平线数量
                if (m_nRate > 0)
                {
                    // Tries time scales 10, 50, 100, 500, 1000, 5000 and so on, until one covers
                    // the total. For example, a total of 3000 µs picks 5000, which gives increment
                    // 500 and 6 lines. Fewer than 10 lines with 500/10 ≥ 5 switches to 5000/25 =
                    // 200 and 15 lines, and 3000 % 200 = 0, so no extra line is added.
                    for (int j = 2; ; j++)
                    {
                        if (j % 2 != 0)
                        {
                            m_nBaseTime = (UInt64)(5 * Math.Pow(10, (j - 1) / 2));
                        }
                        else
                        {
                            m_nBaseTime = (UInt64)Math.Pow(10, j / 2);
                        }
                        if (m_nTotalTime <= m_nBaseTime)
                        {
                            m_nHNumInc = m_nBaseTime / 10;
                            m_nHLineNum = (Int32)(m_nTotalTime / m_nHNumInc);
                            if (m_nHLineNum < 10 && (m_nHNumInc / 10) >= 5)
                            {
                                m_nHNumInc = m_nBaseTime / 25;
                                m_nHLineNum = (Int32)(m_nTotalTime / m_nHNumInc);
                            }
                            if (0 != m_nTotalTime % m_nHNumInc)
                            {
                                m_nHLineNum++;
                            }
                            break;
                        }
                    }

                    //电流 nLen表示显示总电流, m_nvLineNum表示垂直线数量
                    for (Int32 i = (-4); ; i++)
                    {
                        double xNumInc = 0;
                        if (i % 2 != 0)
                        {
                            xNumInc = ((Int64)(5 * Math.Pow(10, (i - 1) / 2)));
                        }
                        else
                        {
                            xNumInc = ((Int64)Math.Pow(10, i / 2));
                        }
                        Int32 nSum = 10;
                        if (m_bMinus)
                        {
                            nSum = 10;
                        }
                        if (nMaxVaule <= xNumInc)
                        {
                            m_nVNumInc = xNumInc / nSum;
                            m_nVLineNum = (Int32)(nMaxVaule / m_nVNumInc);
                            if (m_nVLineNum > nSum && (m_nVNumInc / nSum) >= 5)
                            {
                                m_nVNumInc = xNumInc / 25;
                                m_nVLineNum = (Int32)(nMaxVaule / m_nVNumInc);
                            }
                            if ((nMaxVaule / m_nVNumInc) > (Int32)(nMaxVaule / m_nVNumInc))
                            {
                                m_nVLineNum++;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    m_nVNumInc = 0;
                    m_nVLineNum = 1;
                    m_nHLineNum = 0;
                    m_nHNumInc = 1;
                }

                // Adds one line so that the top grid line sits above the largest value.
                if (0 != m_nVLineNum)
                {
                    m_nVLineNum++;
                }

                DrawBkWebLine(rc, m_nHLineNum, m_nVLineNum, m_nHNumInc, m_nVNumInc, nMaxVaule, m_bMinus);

                // The same segment list is traced m_nRate times. DrawPulse carries on from
                // m_LastPoint, so the repeats follow each other along the time axis.
                for (Int32 k = 0; k < m_nRate; k++)
                {
                    for (int i = 0; i < nSeq; i++)
                    {
                        if (m_VecWaveMsg[i].bValid)
                        {
                            if ((m_VecWaveMsg[i].NumSwgK * m_VecWaveMsg[0].NumSwgK) >= 0)
                            {
                                m_bDrawHLine = true;
                            }
                            else
                            {
                                m_bDrawHLine = false;
                                m_bDrawVLine = false;
                            }
                        DrawPulse(m_VecWaveMsg[i], rc, m_nVNumInc * m_nVLineNum, m_bMinus);
                        }
                    }
                }
            }
            else
            {
                // With no valid segment, a bare centered crosshair is drawn instead of a grid.
                m_nVNumInc = 0;
                m_nVLineNum = 1;
                m_nHLineNum = 0;
                m_nHNumInc = 1;
                DrawBkWebLine(rc, m_nHLineNum, m_nVLineNum, m_nHNumInc, m_nVNumInc, nMaxVaule, false);
            }
        }

        /// <summary>
        /// tBoxCycleCount_Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tBoxCycleCount_Leave(object sender, EventArgs e)
        {
            // In count mode it clamps the typed count, using 1000 when the count is out of range,
            // and rewrites both boxes with the count and count × width sum. A step with no widths
            // leaves the boxes unchanged.
            UInt64 nCont = 0;
            double nCycle = 0;
            double nTime = 0;
            for (UInt64 i = 0; i < m_stPulse.dwPulseCount; i++)
            {
                nTime += (m_stPulse.pulseProfile[i].tmTime.dwS * 1000000.0) + m_stPulse.pulseProfile[i].tmTime.dwNS / 1000.0;
            }
            if (nTime <= 0)
            {
                return;
            }
            string strCycle = "";
            string strTime = "";
            if (rBtnCycleCount.Checked)
            {
                strCycle = tBoxCycleCount.Text;
                double nTemp = 0;
                double.TryParse(strCycle, out nTemp);
                if (nTemp > btsDefines.eCnst_MaxLoopCountInStepPulse || nTemp < 1)
                {
                    nTemp = 1000;
                }
                nCont = (UInt64)nTemp;
                nCycle = nTime * nCont;
            }
            strCycle = nCont.ToString();
            strTime = Misc.UnitValueToShow(EnumUnitType.eUnit_Time_HMSMillS, nCycle);
            tBoxCycleCount.Text = strCycle;
            tBoxPulseTime.Text = strTime;
        }
        /// <summary>
        /// tBoxPulseTime_Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tBoxPulseTime_Leave(object sender, EventArgs e)
        {
            // In time mode it turns the typed time into whole cycles, with a minimum of one, and
            // rewrites both boxes. For example, with a 3000 µs cycle, a typed time worth 10000 µs
            // becomes count 3 and 9000 µs.
            UInt64 nCont = 0;
            double nCycle = 0;
            double nTime = 0;
            for (UInt64 i = 0; i < m_stPulse.dwPulseCount; i++)
            {
                nTime += (m_stPulse.pulseProfile[i].tmTime.dwS * 1000000.0) + m_stPulse.pulseProfile[i].tmTime.dwNS / 1000.0;
            }
            if (nTime <= 0)
            {
                return;
            }
            string strCycle = "";
            string strTime = "";
            if (rBtnPulseTime.Checked)
            {
                strTime = tBoxPulseTime.Text;
                Misc.ShowValueToUnit(EnumUnitType.eUnit_Time_HMSMillS, strTime, ref nCycle);
                if (nCycle < nTime)
                {
                    nCycle = nTime;
                }
                nCont = (UInt64)((nTime == 0) ? 1000 : (nCycle / nTime));
                nCycle = nTime * nCont;
            }
            strCycle = nCont.ToString();
            strTime = Misc.UnitValueToShow(EnumUnitType.eUnit_Time_HMSMillS, nCycle);
            tBoxCycleCount.Text = strCycle;
            tBoxPulseTime.Text = strTime;
        }
        /// <summary>
        /// 画高级参数编辑窗口的坐标轴(纵坐标为电流参数)
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="nHLineNum"></param>
        /// <param name="nVLineNum"></param>
        /// <param name="nHNumInc"></param>
        /// <param name="nVNumInc"></param>
        /// <param name="dwMaxRange"></param>
        /// <param name="bMins"></param>
        private void DrawBkWebLine(Rectangle rc, Int32 nHLineNum, Int32 nVLineNum, UInt64 nHNumInc, double nVNumInc, double dwMaxRange, bool bMins)
        {
            // Clears the group box and draws the dashed grid. It also resets the trace state that
            // DrawPulse uses: the base point is the bottom grid line and m_bFirstDraw is set. The
            // bottom 10 pixels hold the time labels.
            Int32 Width = rc.Width;
            Int32 Height = rc.Height - 10;
            m_bFirstDraw = true;
            m_BasePoint.X = rc.Left;
            m_BasePoint.Y = rc.Bottom - 10;
            m_LastPoint.X = rc.Right;
            m_LastPoint.Y = rc.Top;

            string strTemp = "";
            UInt64 meanH = 0;
            double meanV = 0;
            if (bMins)
            {
                meanV = 0 - nVLineNum * nVNumInc;
            }           
            int xTemp = 0;
            gBoxPulsePreview.Refresh();
            Font font = new Font("Verdana", 8);
            SolidBrush brush = new SolidBrush(Color.FromArgb(80, 80, 80));
            Pen pen = new Pen(Color.FromArgb(111, 111, 111), 1);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            pen.DashPattern = new float[] { 5, 5 };

            Graphics g = gBoxPulsePreview.CreateGraphics();

            // With no time lines, a crosshair labeled with the value start is drawn through the
            // middle, and the method returns.
            if (0 == nHLineNum)
            {
                g.DrawLine(pen, (rc.Right - rc.Left) / 2 + rc.Left, rc.Top, (rc.Right - rc.Left) / 2 + rc.Left, rc.Bottom - 10);
                strTemp = String.Format("{0}", meanV);
                g.DrawString(strTemp, font, brush, (rc.Right - rc.Left) / 2 + rc.Left - 2, rc.Bottom - 10);

                g.DrawLine(pen, rc.Left, (rc.Bottom - rc.Top) / 2 + rc.Top, rc.Right, (rc.Bottom - rc.Top) / 2 + rc.Top);
                g.DrawString(strTemp, font, brush, rc.Left - 7, (rc.Bottom - rc.Top) / 2 + rc.Top - 4);
                g.Dispose();
                pen.Dispose();
                brush.Dispose();
                font.Dispose();
                return;
            }
            //刻度线宽度
            Int32 sx = Width / nHLineNum;
            //刻度线起始Pos
            Int32 xPos = rc.Left;
            Int32 nCount = 0;
            while (xPos <= rc.Right)
            {
                g.DrawLine(pen, xPos, rc.Top, xPos, rc.Bottom - 10);
                if (0 != meanH)
                {
                    xTemp = getNumSize(meanH);
                    // When there are more than 8 time lines, every other label is blanked so the
                    // numbers do not overlap. Labels are shifted left 3 pixels per digit to sit
                    // roughly centered.
                    if (nHLineNum > 8 && nCount % 2 != 0)
                    {
                        strTemp = "";
                    }
                    else
                    {
                        strTemp = String.Format("{0}", meanH);
                    }
                    g.DrawString(strTemp, font, brush, xPos - 3 * xTemp, rc.Bottom - 10);
                }
                else
                {
                    strTemp = String.Format("{0}", meanH);
                    g.DrawString(strTemp, font, brush, xPos - 1, rc.Bottom - 10);
                }
                meanH += m_nHNumInc;
                xPos += sx;
                nCount++;
            }
            //刻度线高度
            Int32 sh = Height / nVLineNum;
            // Horizontal lines are drawn from the bottom up, with labels starting at 0, or at
            // -(lines × increment) in negative mode, and stepping by m_nVNumInc. For example, an
            // increment of 50 with 7 lines in negative mode labels -350 up to 0. Values within
            // 0.000001 of zero are printed as 0.
            Int32 hPos = rc.Bottom - 10;
            bool bFst = false;
            while (hPos >= rc.Top)
            {
                if (!bFst)
                {
                    m_BasePoint.Y = hPos;
                    bFst = true;
                }
                g.DrawLine(pen, rc.Left, hPos, rc.Right, hPos);
                xTemp = getNumSize((UInt64)Math.Abs(meanV)) + 1;
                if (meanV < 0)
                {
                    xTemp++;
                }
                strTemp = String.Format("{0}", meanV);
                if (strTemp.IndexOf('.') >= 0)
                {
                    xTemp++;
                    xTemp++;
                }
                g.DrawString(strTemp, font, brush, rc.Left - 5 - 4 * xTemp, hPos - 4);
                meanV += m_nVNumInc;
                if (Math.Abs(meanV) <= 0.000001)
                {
                    meanV = 0;
                }
                hPos -= sh;
            }
            g.Dispose();
            pen.Dispose();
            brush.Dispose();
            font.Dispose();
        }
        /// <summary>
        /// DrawPulse
        /// </summary>
        /// <param name="waveMsg"></param>
        /// <param name="rc"></param>
        /// <param name="range"></param>
        /// <param name="m_bMinus"></param>
        private void DrawPulse(WaveMsg waveMsg, Rectangle rc, double range, bool m_bMinus)
        {
            // Draws one segment as a vertical step from the previous level and a horizontal run
            // whose length is its time share of the grid width. It returns early when the grid has
            // no lines, no time step or no value range.
            if (!waveMsg.bValid)
            {
                return;
            }
            if (m_nVLineNum == 0 || m_nHLineNum == 0)
            {
                return;
            }
            if (m_nHNumInc == 0)
            {
                return;
            }
            if (range == 0)
            {
                return;
            }
            Pen pen = new Pen(Color.Red, 1);
            Graphics g = gBoxPulsePreview.CreateGraphics();
            Int32 marginy = 1;
            double iValue = waveMsg.NumSwgK;
            UInt64 jtime = waveMsg.time;
            Int32 nWidth = rc.Right - rc.Left;
            Int32 nHeight = rc.Bottom - rc.Top - 10;
            Int32 xbottom = m_LastPoint.X;
            Int32 yTop = 0;
            // A non-negative value is measured up from the base line. A negative value is placed
            // at nHeight minus its scaled magnitude above the base line. For example, with nHeight
            // 217, 7 lines (217 / 7 × 7 = 217) and range 350, a value of 200 sits 200 × 217 / 350
            // = 124 pixels above the base.
            if (m_bMinus)
            {
                if (iValue > 0)//电池充电
                {
                    yTop = (Int32)(m_BasePoint.Y - iValue * (nHeight / m_nVLineNum * m_nVLineNum) / ((marginy) * range));
                }
                else//电池放电
                {
                    yTop = (Int32)(m_BasePoint.Y - (nHeight - (0 - iValue) * (nHeight / m_nVLineNum * m_nVLineNum) / ((marginy) * range)));
                }
            }
            else if(iValue >= 0)//电池充电
            {
                yTop = (Int32)(m_BasePoint.Y - iValue * (nHeight / m_nVLineNum * m_nVLineNum) / ((marginy) * range));                    
            }
            else//电池放电
            {
                yTop = (Int32)(m_BasePoint.Y - (nHeight - (0 - iValue) * (nHeight / m_nVLineNum * m_nVLineNum) / ((marginy) * range)));
            }
            // After the first segment, a vertical line joins the previous end point to this
            // segment's level at the same x.
            if (!m_bFirstDraw)
            {
                g.DrawLine(pen, m_LastPoint.X, m_LastPoint.Y, xbottom, yTop);
            }

            m_LastPoint.X = (Int32)(((double)jtime / (double)(UInt64)((Int64)m_nHNumInc * m_nHLineNum) * ((double)nWidth / m_nHLineNum * m_nHLineNum)));
            m_LastPoint.Y = yTop;
            if (m_bFirstDraw)
            {
                m_bFirstDraw = false;
                xbottom = m_BasePoint.X;
            }
            // The run length is time / (increment × lines) × width. For example, 1000 µs on a 200
            // × 15 = 3000 µs axis that is 658 pixels wide spans about 219 pixels. The first
            // segment starts at the base point's x.
            m_LastPoint.X = (Int32)((xbottom + (double)jtime / (double)(UInt64)((Int64)m_nHNumInc * m_nHLineNum) * ((double)nWidth / m_nHLineNum * m_nHLineNum)));
            g.DrawLine(pen, xbottom, yTop, m_LastPoint.X, m_LastPoint.Y);
            g.Dispose();
            pen.Dispose();
        }
        /// <summary>
        /// 获取本数值的长度
        /// </summary>
        /// <param name="nNum"></param>
        /// <returns></returns>
        private Int32 getNumSize(UInt64 nNum)
        {
            // Counts decimal digits to size axis labels. For example, 1234 gives 4, and 0 gives 1.
            Int32 nCount = 0;
            if (0 == nNum)
            {
                return 1;
            }
            while (0 != nNum)
            {
                nCount++;
                nNum /= 10;
            }
            return nCount;
        }

        //Component overrides

        protected override void Dispose(bool disposing)
        {
            // Releases the container that owns the image list and context menu created in
            // InitializeComponent.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PulseConfWindow));
            this.pulseList = new System.Windows.Forms.ListView();
            this.pulseIndex = new System.Windows.Forms.ColumnHeader();
            this.pulseCurr = new System.Windows.Forms.ColumnHeader();
            this.pulseWidth = new System.Windows.Forms.ColumnHeader();
            this.pulseVolteUpLimit = new System.Windows.Forms.ColumnHeader();
            this.pulseVolteLowLimit = new System.Windows.Forms.ColumnHeader();
            this.pulseCurrUpLimit = new System.Windows.Forms.ColumnHeader();
            this.pulseCurrLowLimit = new System.Windows.Forms.ColumnHeader();
            this.pulseStopVolte = new System.Windows.Forms.ColumnHeader();
            this.imgLstHight = new System.Windows.Forms.ImageList(this.components);
            this.pulseMode = new System.Windows.Forms.Label();
            this.comboxPulseMode = new System.Windows.Forms.ComboBox();
            this.pulseCycleRecGaps = new System.Windows.Forms.Label();
            this.tBoxPulseCycleRecGaps = new System.Windows.Forms.TextBox();
            this.tBoxPulseTime = new System.Windows.Forms.TextBox();
            this.tBoxCycleCount = new System.Windows.Forms.TextBox();
            this.rBtnCycleCount = new System.Windows.Forms.RadioButton();
            this.rBtnPulseTime = new System.Windows.Forms.RadioButton();
            this.gBoxSplitLine = new System.Windows.Forms.GroupBox();
            this.gBoxPulsePreview = new System.Windows.Forms.GroupBox();
            this.pulseNoteMsg = new System.Windows.Forms.Label();
            this.numPulsePreviewCount = new System.Windows.Forms.NumericUpDown();
            this.pulsePreviewCount = new System.Windows.Forms.Label();
            this.btnPulseConfOK = new System.Windows.Forms.Button();
            this.btnPulseConfCancel = new System.Windows.Forms.Button();
            this.menuOnList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelLine = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelAllLine = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.numPulsePreviewCount)).BeginInit();
            this.menuOnList.SuspendLayout();
            this.SuspendLayout();
            // 
            // pulseList
            // 
            this.pulseList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.pulseIndex,
            this.pulseCurr,
            this.pulseWidth,
            this.pulseVolteUpLimit,
            this.pulseVolteLowLimit,
            this.pulseCurrUpLimit,
            this.pulseCurrLowLimit,
            this.pulseStopVolte});
            this.pulseList.FullRowSelect = true;
            this.pulseList.GridLines = true;
            this.pulseList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.pulseList.HideSelection = false;
            this.pulseList.Location = new System.Drawing.Point(10, 13);
            this.pulseList.Name = "pulseList";
            this.pulseList.Size = new System.Drawing.Size(698, 317);
            this.pulseList.SmallImageList = this.imgLstHight;
            this.pulseList.TabIndex = 0;
            this.pulseList.UseCompatibleStateImageBehavior = false;
            this.pulseList.View = System.Windows.Forms.View.Details;
            this.pulseList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.pulseList_ColumnWidthChanging);
            this.pulseList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pulseList_MouseDown);
            // 
            // pulseIndex
            // 
            this.pulseIndex.Text = "脉冲";
            // 
            // pulseCurr
            // 
            this.pulseCurr.Text = "电流(mA)";
            this.pulseCurr.Width = 90;
            // 
            // pulseWidth
            // 
            this.pulseWidth.Text = "脉宽(mS.μS)";
            this.pulseWidth.Width = 90;
            // 
            // pulseVolteUpLimit
            // 
            this.pulseVolteUpLimit.Text = "电压上限(V)";
            this.pulseVolteUpLimit.Width = 90;
            // 
            // pulseVolteLowLimit
            // 
            this.pulseVolteLowLimit.Text = "电压下限(V)";
            this.pulseVolteLowLimit.Width = 90;
            // 
            // pulseCurrUpLimit
            // 
            this.pulseCurrUpLimit.Text = "电流上限(mA)";
            this.pulseCurrUpLimit.Width = 90;
            // 
            // pulseCurrLowLimit
            // 
            this.pulseCurrLowLimit.Text = "电流下限(mA)";
            this.pulseCurrLowLimit.Width = 90;
            // 
            // pulseStopVolte
            // 
            this.pulseStopVolte.Text = "截止电压(V)";
            this.pulseStopVolte.Width = 90;
            // 
            // imgLstHight
            // 
            this.imgLstHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgLstHight.ImageSize = new System.Drawing.Size(1, 17);
            this.imgLstHight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pulseMode
            // 
            this.pulseMode.AutoSize = true;
            this.pulseMode.Location = new System.Drawing.Point(718, 44);
            this.pulseMode.Name = "pulseMode";
            this.pulseMode.Size = new System.Drawing.Size(53, 12);
            this.pulseMode.TabIndex = 1;
            this.pulseMode.Text = "脉冲模式";
            // 
            // comboxPulseMode
            // 
            this.comboxPulseMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboxPulseMode.FormattingEnabled = true;
            this.comboxPulseMode.Location = new System.Drawing.Point(799, 40);
            this.comboxPulseMode.Name = "comboxPulseMode";
            this.comboxPulseMode.Size = new System.Drawing.Size(86, 20);
            this.comboxPulseMode.TabIndex = 2;
            this.comboxPulseMode.SelectedIndexChanged += new System.EventHandler(this.comboxPulseMode_SelectedIndexChanged);
            // 
            // pulseCycleRecGaps
            // 
            this.pulseCycleRecGaps.AutoSize = true;
            this.pulseCycleRecGaps.Location = new System.Drawing.Point(718, 157);
            this.pulseCycleRecGaps.Name = "pulseCycleRecGaps";
            this.pulseCycleRecGaps.Size = new System.Drawing.Size(77, 12);
            this.pulseCycleRecGaps.TabIndex = 3;
            this.pulseCycleRecGaps.Text = "周期记录间隔";
            // 
            // tBoxPulseCycleRecGaps
            // 
            this.tBoxPulseCycleRecGaps.Location = new System.Drawing.Point(799, 154);
            this.tBoxPulseCycleRecGaps.MaxLength = 9;
            this.tBoxPulseCycleRecGaps.Name = "tBoxPulseCycleRecGaps";
            this.tBoxPulseCycleRecGaps.Size = new System.Drawing.Size(86, 21);
            this.tBoxPulseCycleRecGaps.TabIndex = 4;
            this.tBoxPulseCycleRecGaps.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tBoxPulseCycleRecGaps.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            // 
            // tBoxPulseTime
            // 
            this.tBoxPulseTime.Location = new System.Drawing.Point(799, 107);
            this.tBoxPulseTime.MaxLength = 12;
            this.tBoxPulseTime.Name = "tBoxPulseTime";
            this.tBoxPulseTime.Size = new System.Drawing.Size(86, 21);
            this.tBoxPulseTime.TabIndex = 4;
            this.tBoxPulseTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tBoxPulseTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtTimeControl_KeyPress);
            this.tBoxPulseTime.Leave += new System.EventHandler(this.tBoxPulseTime_Leave);
            // 
            // tBoxCycleCount
            // 
            this.tBoxCycleCount.Location = new System.Drawing.Point(799, 73);
            this.tBoxCycleCount.MaxLength = 9;
            this.tBoxCycleCount.Name = "tBoxCycleCount";
            this.tBoxCycleCount.Size = new System.Drawing.Size(86, 21);
            this.tBoxCycleCount.TabIndex = 4;
            this.tBoxCycleCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tBoxCycleCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            this.tBoxCycleCount.Leave += new System.EventHandler(this.tBoxCycleCount_Leave);
            // 
            // rBtnCycleCount
            // 
            this.rBtnCycleCount.AutoSize = true;
            this.rBtnCycleCount.Location = new System.Drawing.Point(720, 75);
            this.rBtnCycleCount.Name = "rBtnCycleCount";
            this.rBtnCycleCount.Size = new System.Drawing.Size(71, 16);
            this.rBtnCycleCount.TabIndex = 5;
            this.rBtnCycleCount.TabStop = true;
            this.rBtnCycleCount.Text = "周期个数";
            this.rBtnCycleCount.UseVisualStyleBackColor = true;
            this.rBtnCycleCount.Click += new System.EventHandler(this.rBtnCycleCount_Click);
            // 
            // rBtnPulseTime
            // 
            this.rBtnPulseTime.AutoSize = true;
            this.rBtnPulseTime.Location = new System.Drawing.Point(720, 111);
            this.rBtnPulseTime.Name = "rBtnPulseTime";
            this.rBtnPulseTime.Size = new System.Drawing.Size(71, 16);
            this.rBtnPulseTime.TabIndex = 6;
            this.rBtnPulseTime.TabStop = true;
            this.rBtnPulseTime.Text = "脉冲时间";
            this.rBtnPulseTime.UseVisualStyleBackColor = true;
            this.rBtnPulseTime.Click += new System.EventHandler(this.rBtnPulseTime_Click);
            // 
            // gBoxSplitLine
            // 
            this.gBoxSplitLine.Location = new System.Drawing.Point(1, 338);
            this.gBoxSplitLine.Name = "gBoxSplitLine";
            this.gBoxSplitLine.Size = new System.Drawing.Size(915, 2);
            this.gBoxSplitLine.TabIndex = 7;
            this.gBoxSplitLine.TabStop = false;
            // 
            // gBoxPulsePreview
            // 
            this.gBoxPulsePreview.Location = new System.Drawing.Point(10, 346);
            this.gBoxPulsePreview.Name = "gBoxPulsePreview";
            this.gBoxPulsePreview.Size = new System.Drawing.Size(698, 247);
            this.gBoxPulsePreview.TabIndex = 8;
            this.gBoxPulsePreview.TabStop = false;
            this.gBoxPulsePreview.Text = "预览";
            // 
            // pulseNoteMsg
            // 
            this.pulseNoteMsg.AutoSize = true;
            this.pulseNoteMsg.Location = new System.Drawing.Point(16, 600);
            this.pulseNoteMsg.Name = "pulseNoteMsg";
            this.pulseNoteMsg.Size = new System.Drawing.Size(329, 12);
            this.pulseNoteMsg.TabIndex = 9;
            this.pulseNoteMsg.Text = "注: 仅<脉段1>电流值符号可更改(\"+\"脉冲充电,\"-\"脉冲放电)";
            // 
            // numPulsePreviewCount
            // 
            this.numPulsePreviewCount.Location = new System.Drawing.Point(809, 396);
            this.numPulsePreviewCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPulsePreviewCount.Name = "numPulsePreviewCount";
            this.numPulsePreviewCount.Size = new System.Drawing.Size(76, 21);
            this.numPulsePreviewCount.TabIndex = 10;
            this.numPulsePreviewCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPulsePreviewCount.ValueChanged += new System.EventHandler(this.numPulsePreviewCount_ValueChanged);
            this.numPulsePreviewCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            this.numPulsePreviewCount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numPulsePreviewCount_KeyUp);
            // 
            // pulsePreviewCount
            // 
            this.pulsePreviewCount.AutoSize = true;
            this.pulsePreviewCount.Location = new System.Drawing.Point(718, 400);
            this.pulsePreviewCount.Name = "pulsePreviewCount";
            this.pulsePreviewCount.Size = new System.Drawing.Size(53, 12);
            this.pulsePreviewCount.TabIndex = 11;
            this.pulsePreviewCount.Text = "预览条数";
            // 
            // btnPulseConfOK
            // 
            this.btnPulseConfOK.Location = new System.Drawing.Point(714, 592);
            this.btnPulseConfOK.Name = "btnPulseConfOK";
            this.btnPulseConfOK.Size = new System.Drawing.Size(75, 23);
            this.btnPulseConfOK.TabIndex = 12;
            this.btnPulseConfOK.Text = "确定";
            this.btnPulseConfOK.UseVisualStyleBackColor = true;
            this.btnPulseConfOK.Click += new System.EventHandler(this.btnPulseConfOK_Click);
            // 
            // btnPulseConfCancel
            // 
            this.btnPulseConfCancel.Location = new System.Drawing.Point(809, 592);
            this.btnPulseConfCancel.Name = "btnPulseConfCancel";
            this.btnPulseConfCancel.Size = new System.Drawing.Size(75, 23);
            this.btnPulseConfCancel.TabIndex = 13;
            this.btnPulseConfCancel.Text = "取消";
            this.btnPulseConfCancel.UseVisualStyleBackColor = true;
            this.btnPulseConfCancel.Click += new System.EventHandler(this.btnPulseConfCancel_Click);
            // 
            // menuOnList
            // 
            this.menuOnList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCopy,
            this.menuItemInsert,
            this.menuItemDelLine,
            this.menuItemDelAllLine});
            this.menuOnList.Name = "menuOnList";
            this.menuOnList.Size = new System.Drawing.Size(137, 92);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Name = "menuItemCopy";
            this.menuItemCopy.Size = new System.Drawing.Size(136, 22);
            this.menuItemCopy.Text = "复制";
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemInsert
            // 
            this.menuItemInsert.Name = "menuItemInsert";
            this.menuItemInsert.Size = new System.Drawing.Size(136, 22);
            this.menuItemInsert.Text = "插入";
            this.menuItemInsert.Click += new System.EventHandler(this.menuItemInsert_Click);
            // 
            // menuItemDelLine
            // 
            this.menuItemDelLine.Name = "menuItemDelLine";
            this.menuItemDelLine.Size = new System.Drawing.Size(136, 22);
            this.menuItemDelLine.Text = "删除选择行";
            this.menuItemDelLine.Click += new System.EventHandler(this.menuItemDelLine_Click);
            // 
            // menuItemDelAllLine
            // 
            this.menuItemDelAllLine.Name = "menuItemDelAllLine";
            this.menuItemDelAllLine.Size = new System.Drawing.Size(136, 22);
            this.menuItemDelAllLine.Text = "删除所有行";
            this.menuItemDelAllLine.Click += new System.EventHandler(this.menuItemDelAllLine_Click);
            // 
            // PulseConfWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(902, 621);
            this.Controls.Add(this.tBoxCycleCount);
            this.Controls.Add(this.tBoxPulseCycleRecGaps);
            this.Controls.Add(this.tBoxPulseTime);
            this.Controls.Add(this.numPulsePreviewCount);
            this.Controls.Add(this.btnPulseConfCancel);
            this.Controls.Add(this.btnPulseConfOK);
            this.Controls.Add(this.pulsePreviewCount);
            this.Controls.Add(this.pulseNoteMsg);
            this.Controls.Add(this.gBoxPulsePreview);
            this.Controls.Add(this.gBoxSplitLine);
            this.Controls.Add(this.rBtnPulseTime);
            this.Controls.Add(this.rBtnCycleCount);
            this.Controls.Add(this.pulseCycleRecGaps);
            this.Controls.Add(this.comboxPulseMode);
            this.Controls.Add(this.pulseMode);
            this.Controls.Add(this.pulseList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PulseConfWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "脉冲工步设置";
            this.Activated += new System.EventHandler(this.PulseConfWindow_Activated);
            this.Load += new System.EventHandler(this.PulseConfWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPulsePreviewCount)).EndInit();
            this.menuOnList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Always holds exactly 16 items. Column widths are locked, and row height comes from the
        /// 1×17 imgLstHight image list, which the click handlers read through Columns[0].ImageList.
        /// </summary>
        private ListView pulseList;
        private ColumnHeader pulseIndex;
        private ColumnHeader pulseCurr;
        private ColumnHeader pulseWidth;
        private ColumnHeader pulseVolteUpLimit;
        private ColumnHeader pulseVolteLowLimit;
        private ColumnHeader pulseCurrUpLimit;
        private ColumnHeader pulseCurrLowLimit;
        private Label pulseMode;
        private ComboBox comboxPulseMode;
        private Label pulseCycleRecGaps;
        private TextBox tBoxPulseCycleRecGaps;
        private TextBox tBoxPulseTime;
        private TextBox tBoxCycleCount;
        private RadioButton rBtnCycleCount;
        private RadioButton rBtnPulseTime;
        private ColumnHeader pulseStopVolte;
        private ImageList imgLstHight;
        private GroupBox gBoxSplitLine;
        private GroupBox gBoxPulsePreview;
        private Label pulseNoteMsg;
        private NumericUpDown numPulsePreviewCount;
        private Label pulsePreviewCount;
        private Button btnPulseConfOK;
        private Button btnPulseConfCancel;
        private ContextMenuStrip menuOnList;
        private ToolStripMenuItem menuItemCopy;
        private ToolStripMenuItem menuItemInsert;
        private ToolStripMenuItem menuItemDelLine;
        private ToolStripMenuItem menuItemDelAllLine;
    }
}
