/*
 * Shows a modal grid from which one variable or CAN message name is picked, and leaves the choice
 * in public fields. The constructor stores the message packs and the variable set, then collects
 * the distinct message names. Load starts the click timer and fills the grid through FreshVarList.
 * Each mouse-down records the point and a click count. A timer that runs for one double-click
 * interval then passes control back to the UI thread, to the single-click handler (which only
 * highlights and records) or to the double-click handler (which also sets DialogResult.OK). Both
 * handlers, and the hover tooltip, map the recorded point to a row and column in the same way.
 */
using System;
using System.Data;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Numerics;
using System.Linq;
using OfficeOpenXml;

namespace PridaLix
{
    public partial class winFromSelConstom : System.Windows.Forms.Form
    {
        /// <summary>
        /// Source of CAN message packs; both CreateMsgStringList and the DBC-column lookups read
        /// from it.
        /// </summary>
        private MsgSubPackTAddS m_MsgPackAddS;
        /// <summary>
        /// Variable set that fills columns 0 to 5; it also resolves every typed or clicked name
        /// through gGetConstomVarByName.
        /// </summary>
        private ConstomVarS m_AddConstomVarS;

        /// <summary>
        /// Message mode given by the caller; only eMsg_ComplexDBC fills columns 6 and 7 and allows
        /// a DBC pick.
        /// </summary>
        public byte btVarDBCMode = 0;
        /// <summary>
        /// Column indexes of the eight grid columns: 0 to 3 hold base and aux entries four per row,
        /// 4 holds user variables, 5 user functions, and 6 and 7 message names two per row.
        /// </summary>
        private const int NEW_COL_CERTAIN_0 = 0;
        private const int NEW_COL_CERTAIN_1 = 1;
        private const int NEW_COL_CERTAIN_2 = 2;
        private const int NEW_COL_CERTAIN_3 = 3;
        private const int NEW_COL_CONSTOM_VAR = 4;
        private const int NEW_COL_CONSTOM_FUN = 5;
        private const int NEW_COL_DBC_VAR_0 = 6;
        private const int NEW_COL_DBC_VAR_1 = 7;
        /// <summary>
        /// Pending click count set by MouseDown and read by Timer_Out: 0 none, 1 single, 2 double;
        /// Timer_Out sets it back to 0 as it takes each count for dispatch.
        /// </summary>
        public int m_nClick = 0;
        /// <summary>
        /// One-shot timer whose interval is the double-click time; a second mouse-down within that
        /// interval upgrades the pending click before it fires.
        /// </summary>
        private System.Timers.Timer m_Timer1;
        /// <summary>
        /// In-place edit box placed over a cell by editStrParamNameItem; its Tag holds the sub-item
        /// it edits.
        /// </summary>
        System.Windows.Forms.TextBox txtStrName = new System.Windows.Forms.TextBox();
        /// <summary>
        /// Caller mode: values up to 2 enable message picks, and 2 alone can show the select-all
        /// button.
        /// </summary>
        public byte m_btCallMode = 0;
        /// <summary>
        /// Cell highlighted by the last accepted selection, -1 until one exists; the next selection
        /// turns this cell white again.
        /// </summary>
        public int nLastCol = -1;
        public int nLastRow = -1;
        /// <summary>
        /// Set only by the select-all button, so the result means every message and not one cell.
        /// </summary>
        public bool m_bAllDBC = false;
        /// <summary>
        /// Kind of the result: 1 for a base, aux or user variable, or btVarDBCMode for a message
        /// pick.
        /// </summary>
        public byte m_btMode = 0;
        /// <summary>
        /// True once a cell resolves to a valid entry; Cancel clears it, so it, and not
        /// DialogResult, tells the caller whether a choice was made.
        /// </summary>
        public bool m_bSelSta = false;
        /// <summary>
        /// True when the choice is an aux placeholder; strAuxName then holds its prefix without the
        /// question mark, e.g. "AuxVolt_".
        /// </summary>
        public bool m_bAuxVar = false;
        public string strAuxName = "";
        public MsgSubPackT m_MsgSubPack = new MsgSubPackT();
        public ConstomVar m_ConstomSel = new ConstomVar();
        /// <summary>
        /// Distinct message names in first-seen order; they fill columns 6 and 7 and decide whether
        /// the select-all button shows.
        /// </summary>
        public System.Collections.Generic.List<string> m_vcStringMsgName = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Cell resolved by the latest click or double click, -1 before any click and after each
        /// FreshVarList.
        /// </summary>
        public int m_nRow = -1;
        public int m_nCol = -1;
        /// <summary>
        /// Cell whose tooltip was last shown, so that moving inside the same cell does not show it
        /// again.
        /// </summary>
        private int nshowTRow = -1;
        private int nShowTCol = -1;
        public int m_nMouseDownRow = -1;
        /// <summary>
        /// True when the caller mode allows message picks; when false, message cells are greyed and
        /// clicks on them are ignored.
        /// </summary>
        public bool m_bEnableDDBC = false;
        /// <summary>
        /// Client coordinates of the last mouse-down, read later by the click handlers when the
        /// timer fires.
        /// </summary>
        private System.Drawing.Point m_MuseDownList;  //列表的鼠标按下点

        /// <summary>
        /// Takes the message packs, the variable set, the message mode and the caller mode; the
        /// dialog's outputs start cleared.
        /// </summary>
        public winFromSelConstom(MsgSubPackTAddS msgPackAddS, ConstomVarS addconstomVarS, byte btVarMode, byte btCallMode)
        {
            InitializeComponent();

            m_MsgPackAddS = msgPackAddS;
            btVarDBCMode = btVarMode;
            m_AddConstomVarS = addconstomVarS;
            m_btCallMode = btCallMode;

            // Call modes 0, 1 and 2 enable message selection; 3 and above disable it.
            if(m_btCallMode <= 2)
            {
                m_bEnableDDBC = true;
            }
            else
            {
                m_bEnableDDBC = false;
            }

            // Runs before Load so that Load can test the name count when it decides whether to
            // show the select-all button.
            CreateMsgStringList();
            m_btMode = 0;
            m_bSelSta = false;
        }

        /// <summary>
        /// Win32 call that returns the system double-click interval in milliseconds;
        /// initDynamicCtrls uses it as the timer period.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetDoubleClickTime();

        #region 创建DLL接口
        /// <summary>
        /// Grid row bound to the edit box, -1 when none; as a static field, every instance of the
        /// dialog shares it.
        /// </summary>
        private static int m_btCtrlBindRow = -1;  //绑定的行值
        #endregion

        /// <summary>
        /// Order matters: the timer must exist before the first mouse-down, and the grid is filled
        /// before the headers and tooltip are set.
        /// </summary>
        private void winFromSelConstom_Load(object sender, EventArgs e)
        {
            initDynamicCtrls();
            FreshVarList();

            // The select-all button appears only for caller mode 2 and at least one message name.
            btnSelAllDBC.Visible = false;
            if(m_btCallMode == 2 && m_vcStringMsgName.Count() > 0)
            {
                btnSelAllDBC.Visible = true;
            }
            //set language
            this.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SelVarSet);
            // Columns 0 to 3 share one header text, as do columns 6 and 7, because they form the
            // base group and the message group.
            this.listView_MsgParmVar.Columns[NEW_COL_CERTAIN_0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
            this.listView_MsgParmVar.Columns[NEW_COL_CERTAIN_1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
            this.listView_MsgParmVar.Columns[NEW_COL_CERTAIN_2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
            this.listView_MsgParmVar.Columns[NEW_COL_CERTAIN_3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CertainVar);
            this.listView_MsgParmVar.Columns[NEW_COL_CONSTOM_VAR].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVar);
            this.listView_MsgParmVar.Columns[NEW_COL_CONSTOM_FUN].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomFun);
            this.listView_MsgParmVar.Columns[NEW_COL_DBC_VAR_0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCVar);
            this.listView_MsgParmVar.Columns[NEW_COL_DBC_VAR_1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DBCVar);

            // All three delays are in milliseconds: 5 s visible, 1 s before first show, 0.5 s
            // between cells.
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 1000;
            this.toolTip.ReshowDelay = 500;
            this.toolTip.ShowAlways = true;
        }

        //初始化动态控件
        private void initDynamicCtrls()
        {
            // Builds the click timer from the system double-click interval, so that a single click
            // is only acted on once a second click can no longer arrive.
            int nMills = 0;
            nMills = GetDoubleClickTime();
            // Intervals outside 200 to 950 ms fall back to 450; for example, 500 stays 500 and
            // 1000 becomes 450.
            if (nMills > 950 || nMills < 200)
            {
                nMills = 450;
            }

            m_Timer1 = new System.Timers.Timer(nMills);
            m_Timer1.Elapsed += new ElapsedEventHandler(Timer_Out);
            // One-shot, so each single mouse-down gives one Elapsed event; MouseDown restarts it
            // with Stop then Start.
            m_Timer1.AutoReset = false;
            // Starts at once; that first elapse finds m_nClick at 0 and dispatches nothing.
            m_Timer1.Enabled = true;
        }

        //隐藏动态控件
        private bool hideDynamicCtrls()
        {
            // Returns true only when the edit box was visible and is now hidden, and the row
            // binding is cleared; returns false when nothing was open.
            bool bRet = true;
            if (txtStrName.Visible == true)
            {
                txtStrName.Visible = false;  //已经禁止编辑
                m_btCtrlBindRow = -1;  //清除
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        //定时器的定时已到，一般发生在单击函数
        public void Timer_Out(object source, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread when the one-shot timer elapses, and dispatches the
            // pending click kind recorded by MouseDown.
            // Taken and cleared in one step before dispatch so that the next mouse-down starts a
            // fresh count.
            int nClick = Interlocked.Exchange(ref m_nClick, 0);
            if (nClick == 2)
            {
                // Invoke runs the handler on the form's UI thread, because the grid and
                // DialogResult may only be touched from there.
                this.Invoke(new list_DoubleClickInvoke(listView_MsgParmVarList_DoubleClick));
            }
            else if (nClick == 1)
            {
                this.Invoke(new list_DoubleClickInvoke(listView_MsgParmVarList_Click));
            }
        }

        /// <summary>
        /// Parameterless delegate type that Timer_Out uses to marshal both click handlers through
        /// Invoke.
        /// </summary>
        public delegate void list_DoubleClickInvoke();

        //if there are same DBC message name, ignore it. add it to a string list
        private void CreateMsgStringList()
        {
            // Walks every sub-pack of every message pack in order and keeps the first copy of each
            // name; for example, names A, B, A, C give the list A, B, C.
            int i = 0;
            int j = 0;
            int nMsgSubCnt = 0;
            string strTmp;
            bool bAdded = false;

            m_vcStringMsgName.Clear();
            for(i = 0; i < m_MsgPackAddS.m_vcMsgSubPackTAdds.Count; i++)
            {
                nMsgSubCnt = m_MsgPackAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count;
                for(j = 0; j < nMsgSubCnt; j++)
                {
                    // Names are stored as fixed char arrays padded with NUL characters, so the
                    // trim is needed for equal names to compare equal.
                    strTmp = new string(m_MsgPackAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j].m_vcchName);
                    strTmp = strTmp.Trim('\0');
                    bAdded = false;
                    // Linear scan of the names kept so far; the cost grows with the square of the
                    // name count.
                    for (int k = 0; k < m_vcStringMsgName.Count(); k++)
                    {
                        if (m_vcStringMsgName[k].Equals(strTmp))
                        {
                            bAdded = true;
                            break;
                        }
                    }
                    if (bAdded == false)
                    {
                        this.m_vcStringMsgName.Add(strTmp);
                    }
                }
            }
        }

        //是否编辑状态量电压的列表项
        private bool bIsAuxVolt(uint dwAuxVarID)
        {
            // Returns true when the ID is 24117320 plus 3 times i for i from 0 to 255; for
            // example, 24117326 (i equals 2) matches, and 24117321 does not.
            uint dwAuxVoltID = 0;
            bool bRet = false;

            for (int i = 0; i < 256; i++)
            {
                dwAuxVoltID = (uint)(24117320 + i * 3);
                if (dwAuxVarID == dwAuxVoltID)
                {
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        //是否状态量温度的列表项
        private bool bIsAuxTemp(uint dwAuxVarID)
        {
            // Same sequence as bIsAuxVolt shifted by one, starting at 24117321 in steps of 3, so
            // no ID matches both tests.
            uint dwAuxTempID = 0;
            bool bRet = false;

            for (int i = 0; i < 256; i++)
            {
                dwAuxTempID = (uint)(24117321 + i * 3);
                if (dwAuxVarID == dwAuxTempID)
                {
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        private void strCtrl_Leave(object sender, EventArgs e)  //离开不再修改时
        {
            // Checks the edit box text when focus leaves it and writes it into the bound sub-item
            // only when the name passes every check; on any failure the cell keeps its old text.
            System.Windows.Forms.TextBox ctrlTmp = (System.Windows.Forms.TextBox)sender;
            string tmp;
            string constomName;

            // Acts only when the Tag is a sub-item and the bound row is still inside the grid.
            if (ctrlTmp.Tag is System.Windows.Forms.ListViewItem.ListViewSubItem && m_btCtrlBindRow >= 0 && m_btCtrlBindRow < this.listView_MsgParmVar.Items.Count)
            {
                //chan没有起始参数
                int m_nIndex = m_btCtrlBindRow;  //m_btCtrlBindRow行号从0开始

                tmp = ctrlTmp.Text; //修改以后的内容
                tmp = tmp.Trim();
                int nLen = tmp.Length;

                // A bare prefix with no channel number is dropped without a message.
                if(tmp.Equals("AuxVolt_"))
                {
                    return;
                }
                if (tmp.Equals("AuxTemp_"))
                {
                    return;
                }

                // The text after the first 8 characters, if numeric, must lie in 1 to 256; for
                // example, "AuxVolt_300" gives 300 and is rejected, while "AuxVolt_12" passes to
                // the name lookup.
                if(nLen > 8)
                {
                    constomName = tmp.Substring(8, nLen - 8);
                    if(Misc.IsNumber(constomName))
                    {
                        int nIndex = System.Convert.ToInt32(constomName);
                        if(nIndex < 1 || nIndex > 256)
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_AuxVarNameError));
                            return;
                        }
                    }
                }

                // Every accepted name must still resolve in the variable set, even one that passed
                // the number check.
                if(this.m_AddConstomVarS.gGetConstomVarByName(tmp) == null)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_AuxVarNameError));
                    return;
                }

                //保存到List
                ((System.Windows.Forms.ListViewItem.ListViewSubItem)ctrlTmp.Tag).Text = tmp;
            }
        }

        private void FreshVarList()
        {
            // Rebuilds the grid in two passes. The first pass counts entries to size the rows, and
            // the second writes names into cells with one cursor per column group.
            int nRowIndex = 0;
            int nConstomIndex = 0;
            int nConstomFunIndex = 0;
            int i = 0;
            string strItem;
            bool bAuxVolted = false;
            bool bAuxTempted = false;
            int nColIndex = 0;

            // The old cell indexes would point into rows that are about to be cleared.
            m_nRow = -1;
            m_nCol = -1;

            nRowIndex = 0;
            nConstomIndex = 0;
            nConstomFunIndex = 0;
            bAuxVolted = false;
            bAuxTempted = false;
            listView_MsgParmVar.Items.Clear();

            // Counts base entries for columns 0 to 3, user variables and user functions.
            for (i = 0; i < this.m_AddConstomVarS.m_vcConstomVar.Count(); i++)
            {
                // All aux voltage IDs together take one cell, and all aux temperature IDs one
                // more, however many channels exist.
                if(bIsAuxVolt(m_AddConstomVarS.m_vcConstomVar[i].m_dwVarID) == true)
                {
                    if(bAuxVolted == false)
                    {
                        bAuxVolted = true;
                        nRowIndex++;
                    }
                }
                else if (bIsAuxTemp(m_AddConstomVarS.m_vcConstomVar[i].m_dwVarID) == true)
                {
                    if (bAuxTempted == false)
                    {
                        bAuxTempted = true;
                        nRowIndex++;
                    }
                }
                else if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_Certain)
                {
                    nRowIndex++;
                }
                else if(this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                {
                    nConstomIndex++;
                }
                else if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                {
                    nConstomFunIndex++;
                }
            }

            // Rounds up to whole rows of four; for example, 10 base entries plus 2 aux cells give
            // 12, which is 3 rows, and 13 would give 4.
            if(nRowIndex % 4 > 0)
            {
                nRowIndex = nRowIndex / 4 + 1;
            }
            else
            {
                nRowIndex = nRowIndex / 4;
            }

            // Columns 4 and 5 hold one entry per row, so the row count is at least the user
            // variable count and the user function count.
            if(nRowIndex < nConstomIndex)
            {
                nRowIndex = nConstomIndex;
            }
            if (nRowIndex < nConstomFunIndex)
            {
                nRowIndex = nConstomFunIndex;
            }
            // Message names fill two per row, so 5 names need 3 rows.
            if(this.btVarDBCMode == (byte)EnumMsgDBCMode.eMsg_ComplexDBC)
            {
                int nMsgNameIndex = 0;
                nMsgNameIndex = this.m_vcStringMsgName.Count();
                if (nMsgNameIndex > 0)
                {
                    if (nMsgNameIndex % 2 > 0)
                    {
                        if(nRowIndex < nMsgNameIndex / 2 + 1)
                        {
                            nRowIndex = nMsgNameIndex / 2 + 1;
                        }
                    }
                    else
                    {
                        if (nRowIndex < nMsgNameIndex / 2)
                        {
                            nRowIndex = nMsgNameIndex / 2;
                        }
                    }
                }
            }

            // Reset so that the second pass again writes each aux placeholder only once.
            bAuxVolted = false;
            bAuxTempted = false;

            // Each new item already has one sub-item for its text; eight more give nine, so
            // indexes 0 to 7 always exist for the eight columns.
            for (i = 0; i < nRowIndex; i++)
            {
                strItem = "";
                ListViewItem itemTmp = new ListViewItem(strItem);
                listView_MsgParmVar.Items.Add(itemTmp);

                for(int iCol = 0; iCol < 8; iCol++)
                {
                    listView_MsgParmVar.Items[i].SubItems.Add("");
                }
            }

            //set certain var
            int nVoltIndex = 0;
            int nTempIndex = 0;
            int nConstomVarTmp = 0;
            int nConstomFunTmp = 0;
            // nVoltIndex (row) and nCertainTmp1 (column 0 to 3) form a cursor over the base area
            // that moves to the next row after column 3.
            int nCertainTmp = 0;
            int nCertainTmp1 = NEW_COL_CERTAIN_0;
            // Uses the same branch order as the counting pass, so no cursor can pass the rows that
            // pass allocated.
            for (i = 0; i < this.m_AddConstomVarS.m_vcConstomVar.Count(); i++)
            {
                if (bIsAuxVolt(m_AddConstomVarS.m_vcConstomVar[i].m_dwVarID) == true)
                {
                    if (bAuxVolted == false)
                    {
                        bAuxVolted = true;
                        // A "?" placeholder stands for the whole channel group; the click handlers
                        // recognise it by its first 9 characters.
                        strItem = "AuxVolt_?";
                        listView_MsgParmVar.Items[nVoltIndex].SubItems[nCertainTmp1].Text = strItem;
                        // After column 3, the cursor moves to column 0 of the next row; for
                        // example, the fifth entry lands at row 1, column 0.
                        if(nCertainTmp1 < NEW_COL_CERTAIN_3)
                        {
                            nCertainTmp1 += 1;
                        }
                        else
                        {
                            nVoltIndex += 1;
                            nCertainTmp1 = NEW_COL_CERTAIN_0;
                        }
                    }
                }
                else if (bIsAuxTemp(m_AddConstomVarS.m_vcConstomVar[i].m_dwVarID) == true)
                {
                    if (bAuxTempted == false)
                    {
                        bAuxTempted = true;
                        strItem = "AuxTemp_?";
                        listView_MsgParmVar.Items[nVoltIndex].SubItems[nCertainTmp1].Text = strItem;
                        if (nCertainTmp1 < NEW_COL_CERTAIN_3)
                        {
                            nCertainTmp1 += 1;
                        }
                        else
                        {
                            nVoltIndex += 1;
                            nCertainTmp1 = NEW_COL_CERTAIN_0;
                        }
                    }
                }
                else if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_Certain)
                {
                    strItem = new string(m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                    listView_MsgParmVar.Items[nVoltIndex].SubItems[nCertainTmp1].Text = strItem;
                    if(nCertainTmp1 < NEW_COL_CERTAIN_3)
                    {
                        nCertainTmp1 += 1;
                    }
                    else
                    {
                        nVoltIndex += 1;
                        nCertainTmp1 = NEW_COL_CERTAIN_0;
                    }
                }
                else if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                {
                    strItem = new string(m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                    // User variables run down column 4, one per row, from row 0.
                    listView_MsgParmVar.Items[nConstomVarTmp++].SubItems[NEW_COL_CONSTOM_VAR].Text = strItem;
                }
                else if (this.m_AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)  //记录自定义函数
                {
                    strItem = new string(m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);

                    //函数变量设置成灰色不可编辑
                    listView_MsgParmVar.Items[nConstomFunTmp].UseItemStyleForSubItems = false;
                    // UseItemStyleForSubItems must be false for the sub-item's own BackColor to
                    // show; the grey marks functions, which the click handlers never select.
                    listView_MsgParmVar.Items[nConstomFunTmp].SubItems[NEW_COL_CONSTOM_FUN].BackColor = System.Drawing.Color.DarkGray;
                    listView_MsgParmVar.Items[nConstomFunTmp++].SubItems[NEW_COL_CONSTOM_FUN].Text = strItem;
                }
            }

            //SET DBC message.
            if (this.btVarDBCMode == (byte)EnumMsgDBCMode.eMsg_ComplexDBC)
            {
                // Message names fill columns 6 and 7 row by row; for example, names 0 to 4 land at
                // (0,6), (0,7), (1,6), (1,7) and (2,6).
                int nNameStrIndex = 0;
                int nColIndexTmp = 0;
                nRowIndex = 0;

                for (i = 0; i < this.m_vcStringMsgName.Count(); i++)
                {
                    strItem = m_vcStringMsgName[i];
                    // When message picks are disabled, each name cell is greyed to match the click
                    // handlers, which ignore those columns.
                    if (this.m_bEnableDDBC == false)
                    {
                        //应用变量设置成灰色不可编辑
                        listView_MsgParmVar.Items[nNameStrIndex].UseItemStyleForSubItems = false;
                        listView_MsgParmVar.Items[nNameStrIndex].SubItems[nColIndexTmp + NEW_COL_DBC_VAR_0].BackColor = System.Drawing.Color.DarkGray;
                    }
                    listView_MsgParmVar.Items[nNameStrIndex].SubItems[nColIndexTmp + NEW_COL_DBC_VAR_0].Text = strItem;
                    // After column 7, the cursor moves back to column 6 on the next row.
                    if(nColIndexTmp < 1)
                    {
                        nColIndexTmp += 1;
                    }
                    else
                    {
                        nNameStrIndex += 1;
                        nColIndexTmp = 0;
                    }
                }
            }
        }

        //inital editor
        private void editStrParamNameItem(System.Windows.Forms.ListViewItem.ListViewSubItem subItem)
        {

            // Covers the sub-item with the borderless edit box, copies its text, binds it through
            // Tag and gives it focus.
            if (subItem != null)
            {
                System.Drawing.Rectangle subItemRect = subItem.Bounds;

                // Inset by one pixel, so that the grid lines around the cell stay visible.
                txtStrName.Bounds = new Rectangle(subItemRect.Left + 1, subItemRect.Top + 1,
                    subItemRect.Width - 1, subItemRect.Height - 1);

                this.txtStrName.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.txtStrName.Text = subItem.Text;
                this.txtStrName.Visible = true;

                // strCtrl_Leave writes the edited text back through this Tag reference.
                txtStrName.Tag = subItem;
                txtStrName.Select();
                txtStrName.Focus();
            }
        }

        /// <summary>
        /// Resolves the recorded mouse-down point to a cell and, if the cell holds a selectable
        /// entry, highlights it, stores the result and closes the dialog with OK.
        /// </summary>
        private void listView_MsgParmVarList_DoubleClick()
        {
            hideDynamicCtrls();

            //得到过滤滚动条的坐标
            int x = mainWindow.GetScrollPos(this.listView_MsgParmVar.Handle, mainWindow.SB_HORZ);
            // Win32 scroll positions of the grid; the horizontal one shifts the column search, and
            // the vertical one is used only by the row fallback.
            int y = mainWindow.GetScrollPos(this.listView_MsgParmVar.Handle, mainWindow.SB_VERT);

            #region 有效点击区域
            //加滚动框的移位
            int xx = m_MuseDownList.X + x;
            // Only X is shifted by the scroll position; the row hit test uses the client Y as
            // recorded.
            int yy = m_MuseDownList.Y;

            Point NewDownList = new Point(xx, yy);
            // HitTest finds a row only when the point lies on an item's visible area.
            System.Windows.Forms.ListViewItem itemHit = listView_MsgParmVar.HitTest(NewDownList).Item;

            if (itemHit != null)
            {
                m_nRow = listView_MsgParmVar.Items.IndexOf(itemHit);  //找到点击项的列坐标
            }
            else
            {
                //如果鼠标点击不在某行信息,运用计算方式确定行值
                Point NewDownList0 = new Point(5, yy);  //学工点击 鼠标不动，第二次就点击不了, 防止点击上边缘外  
                // A retry at x equals 5 catches clicks whose row exists but whose X lies outside
                // the item's hit area.
                System.Windows.Forms.ListViewItem itemAtLeft = listView_MsgParmVar.HitTest(NewDownList0).Item;
                if (itemAtLeft != null)
                {
                    m_nRow = listView_MsgParmVar.Items.IndexOf(itemAtLeft);  //找到点击项的列坐标
                }
                else
                {
                    // Last resort: each row is counted with the 12-pixel height of the grid's
                    // image list, starting after a header of the same height.
                    yy = m_MuseDownList.Y + y * 10;
                    int nHight = listView_MsgParmVar.Columns[0].ImageList.ImageSize.Height;

                    //如果为第一行. nHight == 12, y == 0
                    if (listView_MsgParmVar.Items.Count == 0)
                    {
                        m_nRow = 0;
                    }
                    else
                    {
                        int i;
                        // For example, with a vertical scroll of 0 and Y equal to 30: the sum
                        // starts at 12, becomes 24 after row 0 and 36 after row 1, which exceeds
                        // 30, so row 1 is chosen.
                        int nSum = nHight;
                        for (i = 0; i < listView_MsgParmVar.Items.Count; i++)
                        {
                            nSum += listView_MsgParmVar.Items[i].ImageList.ImageSize.Height;
                            if (nSum > yy)
                            {
                                break;
                            }
                        }

                        //应该只发生在鼠标最下边缘
                        if (i >= listView_MsgParmVar.Items.Count)
                        {
                            // A point below the last row selects nothing.
                            return;
                        }

                        m_nRow = i;  //点击列坐标值
                    }
                }
            }

            int nWidthSum = 0;
            int k;
            for (k = 0; k < listView_MsgParmVar.Columns.Count; k++)
            {
                // The column is the first one whose running width sum exceeds xx; with 145-pixel
                // columns, xx equal to 300 gives sums 145, 290 and 435, so column 2.
                nWidthSum += listView_MsgParmVar.Columns[k].Width;
                if (nWidthSum > xx)  //点击的误差在左边为整列，右边为半列
                {
                    break;
                }
            }
            if (k >= listView_MsgParmVar.Columns.Count)
            {
                return;
            }

            m_nCol = k;  //点击列坐标值
            #endregion

            if (m_nRow < 0 || m_nCol < 0)
            {
                return;
            }

            // Only the eight data columns are selectable.
            if (m_nCol > NEW_COL_DBC_VAR_1)
            {
                return;
            }

            // Sub-item indexes 0 to 7 always exist, because FreshVarList adds eight to every row.
            System.Windows.Forms.ListViewItem.ListViewSubItem itemChild = listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol];
            // Needed for the sub-item BackColor changes below to show.
            listView_MsgParmVar.Items[m_nRow].UseItemStyleForSubItems = false;
            strAuxName = "";

            string strCellText;
            string strClickStr = "";

            if (m_nCol < NEW_COL_CONSTOM_VAR)          //综合变量列
            {
                strCellText = itemChild.Text;

                string strTmpAux = "";
                
                // Only the first 9 characters are compared, the length of the "AuxVolt_?" and
                // "AuxTemp_?" placeholders.
                if(strCellText.Length >= 9)
                {
                    strTmpAux = strCellText.Substring(0, 9);
                }
                else
                {
                    strTmpAux = strCellText;
                }

                // The aux group placeholder is chosen as a group: strAuxName keeps the prefix
                // without the question mark, and no variable is stored in m_ConstomSel.
                if (strTmpAux.Equals("AuxVolt_?"))
                {
                    m_btMode = 1;
                    m_bAuxVar = true;
                    m_bSelSta = true;
                    strAuxName = "AuxVolt_";

                    //first commend the last line
                    if (m_nRow != nLastRow || m_nCol != nLastCol)
                        if (nLastRow >= 0 && nLastCol >= 0)
                        {
                            // The earlier highlighted cell goes back to white before the new one
                            // turns sky blue; nLastRow and nLastCol then remember the new one.
                            listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                        }

                    //add the new coment
                    listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                    nLastRow = m_nRow;
                    nLastCol = m_nCol;
                    // Setting DialogResult closes a modal dialog; this is the only difference from
                    // the single-click path.
                    this.DialogResult = DialogResult.OK;
                    return;
                }
                else if (strTmpAux.Equals("AuxTemp_?"))
                {
                    m_btMode = 1;
                    m_bAuxVar = true;
                    m_bSelSta = true;
                    strAuxName = "AuxTemp_";

                    //first commend the last line
                    if (m_nRow != nLastRow || m_nCol != nLastCol)
                        if (nLastRow >= 0 && nLastCol >= 0)
                        {
                            listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                        }

                    //add the new coment
                    listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                    nLastRow = m_nRow;
                    nLastCol = m_nCol;
                    this.DialogResult = DialogResult.OK;
                    return;
                }
                else if(strTmpAux.Equals("AuxPress"))  //add aux air pressure variable
                {
                    if (strCellText.Substring(0, 13).Equals("AuxPressure_?"))
                    {
                        m_btMode = 1;
                        m_bAuxVar = true;
                        m_bSelSta = true;
                        strAuxName = "AuxPressure_";

                        //first commend the last line
                        if (m_nRow != nLastRow || m_nCol != nLastCol)
                            if (nLastRow >= 0 && nLastCol >= 0)
                            {
                                listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                            }

                        //add the new coment
                        listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                        nLastRow = m_nRow;
                        nLastCol = m_nCol;
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                }
                else
                {
                    // Any other base cell text must resolve to a variable by name; empty filler
                    // cells resolve to nothing, and the click is ignored.
                    m_bAuxVar = false;
                    strAuxName = "";

                    ConstomVar TmpConstomVar = new ConstomVar();
                    TmpConstomVar = m_AddConstomVarS.gGetConstomVarByName(strCellText);
                    if (TmpConstomVar != null)    //constom auxplus and auxneg variable
                    {
                        m_btMode = 1;
                        m_bSelSta = true;
                        m_ConstomSel = TmpConstomVar;

                        //first commend the last line
                        if (m_nRow != nLastRow || m_nCol != nLastCol)
                            if (nLastRow >= 0 && nLastCol >= 0)
                            {
                                listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                            }

                        //add the new coment
                        listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                        nLastRow = m_nRow;
                        nLastCol = m_nCol;
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            }
            else if (m_nCol == NEW_COL_CONSTOM_VAR)       //自定义变量
            {
                // User variable cells are picked by name lookup in the same way as base variables.
                if(itemChild == null)
                {
                    return;
                }

                m_bAuxVar = false;
                strAuxName = "";

                strCellText = itemChild.Text;
                ConstomVar TmpConstomVar = new ConstomVar();
                TmpConstomVar = m_AddConstomVarS.gGetConstomVarByName(strCellText);
                if (TmpConstomVar != null)    //constom auxplus and auxneg variable
                {
                    m_btMode = 1;
                    m_bSelSta = true;
                    m_ConstomSel = TmpConstomVar;

                    //first commend the last line
                    if (m_nRow != nLastRow || m_nCol != nLastCol)
                        if (nLastRow >= 0 && nLastCol >= 0)
                        {
                            listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                        }

                    //add the new coment
                    listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                    nLastRow = m_nRow;
                    nLastCol = m_nCol;
                    this.DialogResult = DialogResult.OK;
                    return;
                }
            }
            else if (m_nCol == NEW_COL_CONSTOM_FUN)       //自定义函数
            {
                //不可编辑自定义函数
                return;
            }
            else if (m_nCol == NEW_COL_DBC_VAR_0 || m_nCol == NEW_COL_DBC_VAR_1)           //DBC原来变量列
            {
                // Message cells are ignored unless the caller mode enables them and the message
                // mode is eMsg_ComplexDBC.
                if(this.m_bEnableDDBC == false)
                {
                    return;
                }

                if (itemChild == null)
                {
                    return;
                }

                m_bAuxVar = false;
                strAuxName = "";

                strCellText = itemChild.Text;
                if (btVarDBCMode == (byte)EnumMsgDBCMode.eMsg_ComplexDBC)  // match DBC item
                {
                    MsgSubPackT msgTmpSub = new MsgSubPackT();
                    msgTmpSub = m_MsgPackAddS.gGetMsgSubPackTByName(strCellText);
                    if (msgTmpSub != null)   // cell item
                    {
                        m_bSelSta = true;
                        // The result kind becomes the message mode itself, and the matched
                        // sub-pack is left in m_MsgSubPack.
                        m_btMode = btVarDBCMode;
                        m_MsgSubPack = msgTmpSub;

                        //first commend the last line
                        if (m_nRow != nLastRow || m_nCol != nLastCol)
                            if (nLastRow >= 0 && nLastCol >= 0)
                            {
                                listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                            }

                        //add the new coment
                        listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                        nLastRow = m_nRow;
                        nLastCol = m_nCol;
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                } 
            }
        }

        /// <summary>
        /// Same cell resolution and result fields as the double-click handler, but it only
        /// highlights the cell and keeps the dialog open.
        /// </summary>
        private void listView_MsgParmVarList_Click()
        {
            hideDynamicCtrls();

            //得到过滤滚动条的坐标
            int x = mainWindow.GetScrollPos(this.listView_MsgParmVar.Handle, mainWindow.SB_HORZ);
            int y = mainWindow.GetScrollPos(this.listView_MsgParmVar.Handle, mainWindow.SB_VERT);

            #region 有效点击区域
            //加滚动框的移位
            int xx = m_MuseDownList.X + x;
            int yy = m_MuseDownList.Y;

            Point NewDownList = new Point(xx, yy);
            System.Windows.Forms.ListViewItem itemHit = listView_MsgParmVar.HitTest(NewDownList).Item;

            if (itemHit != null)
            {
                m_nRow = listView_MsgParmVar.Items.IndexOf(itemHit);  //找到点击项的列坐标
            }
            else
            {
                //如果鼠标点击不在某行信息,运用计算方式确定行值
                Point NewDownList0 = new Point(5, yy);  //学工点击 鼠标不动，第二次就点击不了, 防止点击上边缘外  
                System.Windows.Forms.ListViewItem itemAtLeft = listView_MsgParmVar.HitTest(NewDownList0).Item;
                if (itemAtLeft != null)
                {
                    m_nRow = listView_MsgParmVar.Items.IndexOf(itemAtLeft);  //找到点击项的列坐标
                }
                else
                {
                    yy = m_MuseDownList.Y + y * 10;
                    int nHight = listView_MsgParmVar.Columns[0].ImageList.ImageSize.Height;

                    //如果为第一行. nHight == 12, y == 0
                    if (listView_MsgParmVar.Items.Count == 0)
                    {
                        m_nRow = 0;
                    }
                    else
                    {
                        int i;
                        int nSum = nHight;
                        for (i = 0; i < listView_MsgParmVar.Items.Count; i++)
                        {
                            nSum += listView_MsgParmVar.Items[i].ImageList.ImageSize.Height;
                            if (nSum > yy)
                            {
                                break;
                            }
                        }

                        //应该只发生在鼠标最下边缘
                        if (i >= listView_MsgParmVar.Items.Count)
                        {
                            return;
                        }

                        m_nRow = i;  //点击列坐标值
                    }
                }
            }

            int nWidthSum = 0;
            int k;
            for (k = 0; k < listView_MsgParmVar.Columns.Count; k++)
            {
                nWidthSum += listView_MsgParmVar.Columns[k].Width;
                if (nWidthSum > xx)  //点击的误差在左边为整列，右边为半列
                {
                    break;
                }
            }
            if (k >= listView_MsgParmVar.Columns.Count)
            {
                return;
            }

            m_nCol = k;  //点击列坐标值
            #endregion


            if (m_nRow < 0 || m_nCol < 0)
            {
                return;
            }

            if (m_nCol > NEW_COL_DBC_VAR_1)
            {
                return;
            }

            System.Windows.Forms.ListViewItem.ListViewSubItem itemChild = listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol];
            listView_MsgParmVar.Items[m_nRow].UseItemStyleForSubItems = false;
            strAuxName = "";

            string strCellText;
            string strClickStr = "";

            if (m_nCol < NEW_COL_CONSTOM_VAR)          //综合变量列
            {
                strCellText = itemChild.Text;

                string strTmpAux = "";

                if (strCellText.Length >= 9)
                {
                    strTmpAux = strCellText.Substring(0, 9);
                }
                else
                {
                    strTmpAux = strCellText;
                }

                if (strTmpAux.Equals("AuxVolt_?"))
                {
                    m_btMode = 1;
                    m_bAuxVar = true;
                    m_bSelSta = true;
                    strAuxName = "AuxVolt_";

                    //first commend the last line
                    if (m_nRow != nLastRow || m_nCol != nLastCol)
                        if (nLastRow >= 0 && nLastCol >= 0)
                        {
                            listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                        }

                    //add the new coment
                    listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                    nLastRow = m_nRow;
                    nLastCol = m_nCol;
                    // Returns without setting DialogResult, so the choice waits for OK or a double
                    // click.
                    return;
                }
                else if (strTmpAux.Equals("AuxTemp_?"))
                {
                    m_btMode = 1;
                    m_bAuxVar = true;
                    m_bSelSta = true;
                    strAuxName = "AuxTemp_";

                    //first commend the last line
                    if (m_nRow != nLastRow || m_nCol != nLastCol)
                        if (nLastRow >= 0 && nLastCol >= 0)
                        {
                            listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                        }

                    //add the new coment
                    listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                    nLastRow = m_nRow;
                    nLastCol = m_nCol;
                    return;
                }
                else if (strTmpAux.Equals("AuxPress"))  //add aux air pressure variable
                {
                    if (strCellText.Substring(0, 13).Equals("AuxPressure_?"))
                    {
                        m_btMode = 1;
                        m_bAuxVar = true;
                        m_bSelSta = true;
                        strAuxName = "AuxPressure_";

                        //first commend the last line
                        if (m_nRow != nLastRow || m_nCol != nLastCol)
                            if (nLastRow >= 0 && nLastCol >= 0)
                            {
                                listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                            }

                        //add the new coment
                        listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                        nLastRow = m_nRow;
                        nLastCol = m_nCol;
                        return;
                    }
                }
                else
                {
                    m_bAuxVar = false;
                    strAuxName = "";

                    ConstomVar TmpConstomVar = new ConstomVar();
                    TmpConstomVar = m_AddConstomVarS.gGetConstomVarByName(strCellText);
                    if (TmpConstomVar != null)    //constom auxplus and auxneg variable
                    {
                        m_btMode = 1;
                        m_bSelSta = true;
                        m_ConstomSel = TmpConstomVar;

                        //first commend the last line
                        if (m_nRow != nLastRow || m_nCol != nLastCol)
                            if (nLastRow >= 0 && nLastCol >= 0)
                            {
                                listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                            }

                        //add the new coment
                        listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                        nLastRow = m_nRow;
                        nLastCol = m_nCol;
                        return;
                    }
                }
            }
            else if (m_nCol == NEW_COL_CONSTOM_VAR)       //自定义变量
            {
                if (itemChild == null)
                {
                    return;
                }

                m_bAuxVar = false;
                strAuxName = "";

                strCellText = itemChild.Text;
                ConstomVar TmpConstomVar = new ConstomVar();
                TmpConstomVar = m_AddConstomVarS.gGetConstomVarByName(strCellText);
                if (TmpConstomVar != null)    //constom auxplus and auxneg variable
                {
                    m_btMode = 1;
                    m_bSelSta = true;
                    m_ConstomSel = TmpConstomVar;

                    //first commend the last line
                    if (m_nRow != nLastRow || m_nCol != nLastCol)
                        if (nLastRow >= 0 && nLastCol >= 0)
                        {
                            listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                        }

                    //add the new coment
                    listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                    nLastRow = m_nRow;
                    nLastCol = m_nCol;
                    return;
                }
            }
            else if (m_nCol == NEW_COL_CONSTOM_FUN)       //自定义函数
            {
                //自定义函数不可编辑
                return;
            }
            else if (m_nCol == NEW_COL_DBC_VAR_0 || m_nCol == NEW_COL_DBC_VAR_1)           //DBC原来变量列
            {
                if (this.m_bEnableDDBC == false)
                {
                    return;
                }

                if (itemChild == null)
                {
                    return;
                }

                m_bAuxVar = false;
                strAuxName = "";

                strCellText = itemChild.Text;
                if (btVarDBCMode == (byte)EnumMsgDBCMode.eMsg_ComplexDBC)  // match DBC item
                {
                    MsgSubPackT msgTmpSub = new MsgSubPackT();
                    msgTmpSub = m_MsgPackAddS.gGetMsgSubPackTByName(strCellText);
                    if (msgTmpSub != null)   // cell item
                    {
                        m_bSelSta = true;
                        m_btMode = btVarDBCMode;
                        m_MsgSubPack = msgTmpSub;

                        //first commend the last line
                        if (m_nRow != nLastRow || m_nCol != nLastCol)
                            if (nLastRow >= 0 && nLastCol >= 0)
                            {
                                listView_MsgParmVar.Items[nLastRow].SubItems[nLastCol].BackColor = System.Drawing.Color.White;
                            }

                        //add the new coment
                        listView_MsgParmVar.Items[m_nRow].SubItems[m_nCol].BackColor = Color.SkyBlue;

                        nLastRow = m_nRow;
                        nLastCol = m_nCol;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Counts clicks for the deferred dispatch: a first press arms the timer, and a second
        /// press within the interval only raises the count, so the running timer dispatches a
        /// double click.
        /// </summary>
        private void listView_MsgParmVar_MouseDown(object sender, MouseEventArgs e)  //区分鼠标点击与双击
        {
            hideDynamicCtrls();

            if (e.Clicks > 1)
            {
                m_nClick = 2;
                // The timer may already have elapsed when the system interval is longer than
                // the timer interval; start it again so the double click is dispatched.
                if (!m_Timer1.Enabled)
                {
                    m_Timer1.Start();
                }
            }
            else
            {
                m_nClick = 1;
                // Stop then Start restarts the full interval, measured from this press.
                m_Timer1.Stop();
                m_Timer1.Start();
            }

            // Stored in client coordinates, because the timer handlers run later and cannot read
            // the mouse event.
            m_MuseDownList = listView_MsgParmVar.PointToClient(Control.MousePosition);  //对于父窗口后是相对坐标
        }

        /// <summary>
        /// Closes the dialog and leaves whatever the last click stored.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Reports no selection by clearing m_bSelSta; DialogResult is still OK.
            m_bSelSta = false;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shows a tooltip for the cell under the pointer: the prefix for aux placeholders, a base
        /// variable's comment text, or a user variable's expression.
        /// </summary>
        private void listView_MsgParmVar_MouseMove(object sender, MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;
            Point NewDownList = new Point(x, y);
            System.Windows.Forms.ListViewItem itemHit = listView_MsgParmVar.HitTest(NewDownList).Item;
            int nRow = -1;
            int nCol = -1;

            if (itemHit != null)
            {
                nRow = listView_MsgParmVar.Items.IndexOf(itemHit);  //找到点击项的列坐标
            }
            else
            {
                //如果鼠标点击不在某行信息,运用计算方式确定行值
                Point NewDownList0 = new Point(5, y);  //学工点击 鼠标不动，第二次就点击不了, 防止点击上边缘外  
                System.Windows.Forms.ListViewItem itemAtLeft = listView_MsgParmVar.HitTest(NewDownList0).Item;
                if (itemAtLeft != null)
                {
                    nRow = listView_MsgParmVar.Items.IndexOf(itemAtLeft);  //找到点击项的列坐标
                }
                else
                {
                    // This fallback measures from the current pointer Y plus the vertical scroll
                    // shift, as the click handlers do.
                    y = e.Y + mainWindow.GetScrollPos(this.listView_MsgParmVar.Handle, mainWindow.SB_VERT) * 10;
                    int nHight = listView_MsgParmVar.Columns[0].ImageList.ImageSize.Height;

                    //如果为第一行. nHight == 12, y == 0
                    if (listView_MsgParmVar.Items.Count == 0)
                    {
                        nRow = 0;
                    }
                    else
                    {
                        int i;
                        int nSum = nHight;
                        for (i = 0; i < listView_MsgParmVar.Items.Count; i++)
                        {
                            nSum += listView_MsgParmVar.Items[i].ImageList.ImageSize.Height;
                            if (nSum > y)
                            {
                                break;
                            }
                        }

                        //应该只发生在鼠标最下边缘
                        if (i >= listView_MsgParmVar.Items.Count)
                        {
                            return;
                        }

                        nRow = i;  //点击列坐标值
                    }
                }
            }

            int nWidthSum = 0;
            int k;
            for (k = 0; k < listView_MsgParmVar.Columns.Count; k++)
            {
                nWidthSum += listView_MsgParmVar.Columns[k].Width;
                // Adds the horizontal scroll position to the pointer X, as the click handlers do.
                if (nWidthSum > x + mainWindow.GetScrollPos(this.listView_MsgParmVar.Handle, mainWindow.SB_HORZ))  //点击的误差在左边为整列，右边为半列
                {
                    break;
                }
            }
            if (k >= listView_MsgParmVar.Columns.Count)
            {
                return;
            }

            nCol = k;  //点击列坐标值

            if (nRow < 0 || nCol < 0)
            {
                return;
            }

            if (nCol > NEW_COL_DBC_VAR_1)
            {
                return;
            }

            System.Windows.Forms.ListViewItem.ListViewSubItem itemChild = listView_MsgParmVar.Items[nRow].SubItems[nCol];
            string strCellText;
            string strClickStr = "";

            if (nCol < NEW_COL_CONSTOM_VAR)          //综合变量列
            {
                strCellText = itemChild.Text;
                string strTmpAux = "";

                if (strCellText.Length >= 9)
                {
                    strTmpAux = strCellText.Substring(0, 9);
                }
                else
                {
                    strTmpAux = strCellText;
                }

                if (strTmpAux.Equals("AuxVolt_?"))
                {
                    strClickStr = "AuxVolt_";
                    // The tooltip is shown again only when the pointer enters a different cell.
                    if (this.nshowTRow != nRow || this.nShowTCol != nCol)
                    {
                        toolTip.Show(strClickStr, this.listView_MsgParmVar, new Point(e.X, e.Y), 5000);
                        toolTip.Active = true;
                        this.nshowTRow = nRow;
                        this.nShowTCol = nCol;
                    }
                }
                else if (strTmpAux.Equals("AuxTemp_?"))
                {
                    strClickStr = "AuxTemp_";
                    if (this.nshowTRow != nRow || this.nShowTCol != nCol)
                    {
                        toolTip.Show(strClickStr, this.listView_MsgParmVar, new Point(e.X, e.Y), 5000);
                        toolTip.Active = true;
                        this.nshowTRow = nRow;
                        this.nShowTCol = nCol;
                    }
                }
                else if (strTmpAux.Equals("AuxPress"))
                {
                    if (strCellText.Substring(0, 13).Equals("AuxPressure_?"))
                    {
                        strClickStr = "AuxPressure_";
                        if (this.nshowTRow != nRow || this.nShowTCol != nCol)
                        {
                            toolTip.Show(strClickStr, this.listView_MsgParmVar, new Point(e.X, e.Y), 5000);
                            toolTip.Active = true;
                            this.nshowTRow = nRow;
                            this.nShowTCol = nCol;
                        }
                    }
                }
                else
                {
                    ConstomVar TmpConstomVar = new ConstomVar();
                    TmpConstomVar = m_AddConstomVarS.gGetConstomVarByName(strCellText);
                    if (TmpConstomVar != null)    //constom auxplus and auxneg variable
                    {
                        // Base variables show their comment characters as the tooltip.
                        strClickStr = new string(TmpConstomVar.m_vcchComment);
                        if (this.nshowTRow != nRow || this.nShowTCol != nCol)
                        {
                            toolTip.Show(strClickStr, this.listView_MsgParmVar, new Point(e.X, e.Y), 5000);
                            toolTip.Active = true;
                            this.nshowTRow = nRow;
                            this.nShowTCol = nCol;
                        }
                    }
                }
            }
            else if (nCol == NEW_COL_CONSTOM_VAR)       //自定义变量
            {
                if (itemChild == null)
                {
                    return;
                }

                strCellText = itemChild.Text;
                ConstomVar TmpConstomVar = new ConstomVar();
                TmpConstomVar = m_AddConstomVarS.gGetConstomVarByName(strCellText);
                if (TmpConstomVar != null)    //constom auxplus and auxneg variable
                {
                    // User variables show their expression string instead; function and message
                    // cells get no tooltip.
                    strClickStr = new string(TmpConstomVar.m_vcchExpStr);
                    if (this.nshowTRow != nRow || this.nShowTCol != nCol)
                    {
                        toolTip.Show(strClickStr, this.listView_MsgParmVar, new Point(e.X, e.Y), 5000);
                        toolTip.Active = true;
                        this.nshowTRow = nRow;
                        this.nShowTCol = nCol;
                    }
                }
            }
        }

        /// <summary>
        /// Closes with OK and marks that every message is wanted, whatever cell is selected.
        /// </summary>
        private void btnSelAllDBC_Click(object sender, EventArgs e)
        {
            m_bAllDBC = true;
            this.DialogResult = DialogResult.OK;
        }
    }
}
