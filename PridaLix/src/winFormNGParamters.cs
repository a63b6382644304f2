/*
 * Keeps a list of NG criteria in a ListView, one row per entry of
 * m_ngParameters.m_vcNGParameterStS, with a trailing placeholder entry (m_bSpaceRow) shown as "*".
 * MouseDown records each press, and a one-shot timer later decides between a single and a double
 * click. The chosen handler maps the press point to a row and column, then opens a shared inline
 * editor or a picker dialog over that cell. Leaving an editor writes the value into the model
 * entry bound in m_btCtrlBindRow. Copy, paste, delete and row moves edit the same list, and most
 * paths end in updateDataList, which rebuilds every row from the model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using OfficeOpenXml;

namespace PridaLix
{
    public partial class winFormNGParamters : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set from the constructor; when true the click and double-click handlers return at once,
        /// so no cell editor and no context menu can open.
        /// </summary>
        public bool m_bReadOnly;
        /// <summary>
        /// Raised by every path that changes the model: editors, pickers, paste and delete. Nothing
        /// in this form clears it, so the owner can read it after the dialog closes to learn
        /// whether anything changed.
        /// </summary>
        public bool m_bEdited;
        /// <summary>
        /// These numbers are both column indexes and ListViewItem.SubItems indexes. Sub-item 0 sits
        /// in a zero-width column, so the visible columns start at 1.
        /// </summary>
        const int NEW_COL_INDEX = 1;
        const int NEW_COL_ENABLE = 2;
        const int NEW_COL_NGVAR = 3;
        const int NEW_COL_VALMIN = 4;
        const int NEW_COL_VALMAX = 5;
        const int NEW_COL_NGCODE = 6;

        /// <summary>
        /// Model row that the visible inline editor writes back to. It is set when an editor opens
        /// and reset to -1 by hideDynamicCtrls, so a Leave or CheckedChanged that arrives after the
        /// editor is hidden finds -1 and changes nothing. Being static, it is shared by every
        /// instance of this form.
        /// </summary>
        private static int m_btCtrlBindRow = -1;     // 控件偏移行
        /// <summary>
        /// Row of the last resolved click, or one past the last item when the click landed just
        /// below the rows. Copy and delete reset it to -1, and KeyDown then ignores every key but
        /// Ctrl until a row is clicked again.
        /// </summary>
        private int m_currRow = -1;         // 鼠标当前行
        private int m_currClm = -1;         // 鼠标当前列
        /// <summary>
        /// Row that currently carries the highlight colour, so that the next selection knows which
        /// row to repaint with m_defRowBackColor.
        /// </summary>
        private int m_lastRow = -1;         // 鼠标上一次的当前行
        /// <summary>
        /// Value stored in fValueMax to mean "no maximum"; the list shows it as a blank cell.
        /// Comparisons cast fValueMax to int first, which is exact because 999999 fits in the
        /// 24-bit mantissa of a float.
        /// </summary>
        private int nEmptyVal = -999999;
        private byte m_btsmbusdbcMode=0;
        /// <summary>
        /// Set while strCtrl_Leave is holding back a duplicate-name message. Click and double-click
        /// do nothing until a name that is not a duplicate is accepted there.
        /// </summary>
        public bool bTipsMode = false;

        /// <summary>
        /// Only stores the arguments. Headers, inline editors, the click timer and the rows are all
        /// set up in the Load handler, and btSmbusdbcMode is passed unchanged to every picker
        /// dialog.
        /// </summary>
        public winFormNGParamters(ref NGParameterStS ngParameters,MsgSubPackTAddS msgPackAddS,ConstomVarS addconstomVarS,byte btSmbusdbcMode,bool bReadOnly=false)
        {
            InitializeComponent();
            m_bReadOnly = bReadOnly;
            m_MsgPackAddS = msgPackAddS;
            m_btsmbusdbcMode=btSmbusdbcMode;
            maddConstomVarS = addconstomVarS;
            m_ngParameters = ngParameters;
        }
        /// <summary>
        /// Shared text box for the variable-name column; its MaxLength of 32 caps the length of a
        /// typed name.
        /// </summary>
        private TextBox txtStrParamName = new TextBox();       // 参数名称列输入框，大部分列均共用之，可节省对象个数
        /// <summary>
        /// Background of the highlighted row. m_defRowBackColor, read from the list in
        /// initDynamicCtrls, restores the normal background.
        /// </summary>
        private Color m_clkRowBackColor = Color.FromArgb(0xcc, 0xe8, 0xcf);
        private Color m_clkCbxBackColor = Color.FromArgb(0x98, 0xfb, 0x98);
        private Color m_clkTxtBackColor = Color.FromArgb(0x90, 0xee, 0x90);
        private Color m_clkTxtBackExpColor = Color.FromArgb(0x7F, 0x7F, 0x7F);
        private Color m_defRowBackColor;
        private CheckBox checkEnable = new CheckBox();
        private TextBox txtValMin = new TextBox();
        private TextBox txtValMax = new TextBox();
        private TextBox txtNGCode = new TextBox();

        /// <summary>
        /// Scratch list used only by paste. It holds the rows from the insertion point to the end
        /// while the clipboard rows are appended.
        /// </summary>
        private List<NGParameterSt> m_vcNGParametersTrans = new List<NGParameterSt>();
        /// <summary>
        /// Clipboard that paste reads. Copy refills it with the CopyClone results of the selected
        /// rows, replacing any earlier content.
        /// </summary>
        private List<NGParameterSt> m_vcNGParametersCopy = new List<NGParameterSt>();
        /// <summary>
        /// Rows picked by clicking the index column, toggled while Ctrl is held. Membership is
        /// tested with == against model entries, and copy and delete act on these entries rather
        /// than on m_currRow.
        /// </summary>
        private List<NGParameterSt> m_vcNGParametersCtrl = new List<NGParameterSt>();

        private ConstomVarS maddConstomVarS;   // 自定义变量集合
        private MsgSubPackTAddS m_MsgPackAddS; // 报文解析处理数据
        private NGParameterStS m_ngParameters; // NG参数集合
        /// <summary>
        /// 1 while a single press is pending, 2 once a second press arrives, and 0 after the timer
        /// takes it for dispatch. Only Timer_Out reads it.
        /// </summary>
        private int m_nClick;
        System.Timers.Timer m_Timer2;
        /// <summary>
        /// Press position in the list's client coordinates, captured in MouseDown. The click
        /// handlers run later from the timer, so they use this point and not the current cursor
        /// position.
        /// </summary>
        private Point m_PointMouse;
        private MouseButtons m_MouseButton;
        /// <summary>
        /// Tracks the Ctrl key between KeyDown and KeyUp; copy, paste and delete also clear it.
        /// While it is true, a left click skips the rebuild and adds to the index-column selection
        /// instead of replacing it.
        /// </summary>
        private bool m_bCtrl = false;
        public bool m_bShift = false;
        private int m_nMouseDownRow = -1;
        /// <summary>
        /// True after a copy that cloned at least one real row. It decides whether the right-click
        /// menu shows Paste, and paste clears it again.
        /// </summary>
        private bool bHasCopy;

        #region 窗体事件与相应函数
        /// <summary>
        /// Sets the localized header and menu texts, creates the inline editors and the click
        /// timer, then draws the rows. updateDataList also appends the placeholder, so an empty
        /// model shows a single "*" row.
        /// </summary>
        private void winFormNGParamters_Load(object sender, EventArgs e)
        {
            listView_NGParameter.Columns[0].Text = "";
            listView_NGParameter.Columns[1].Text = "#";
            listView_NGParameter.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_NGEnable);
            listView_NGParameter.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_NGVar); 
            listView_NGParameter.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_NGValMin);
            listView_NGParameter.Columns[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_NGValMax); 
            listView_NGParameter.Columns[6].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_NGCode); 
            menuItemCopy.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Copy);
            menuItemPaste.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Paste);
            menuItemDel.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_DeleteData);
            initDynamicCtrls();
            updateDataList();
        }

        // 初始化List动态添加的控件
        private void initDynamicCtrls()
        {            
            #region 复选框(与特殊下拉列表共用)
            // The locations and sizes worked out here are only starting values. Each edit…Item
            // method moves its control onto the clicked cell's Bounds before showing it. Every
            // control is added to the list's own Controls, so its coordinates are relative to the
            // list.
            ColumnHeader colWork = listView_NGParameter.Columns[NEW_COL_ENABLE];

            // 实际宽度
            int nLeft = colWork.Width;

            // 适当长一些
            int nWidth = listView_NGParameter.Columns[NEW_COL_ENABLE].Width;
            // Uses the height of imgListHight (21 pixels in the designer) plus 2. The list uses
            // that image list as SmallImageList, which sets the row height in details view.
            int nTop = imgListHight.ImageSize.Height + 2;
            int nHeight = imgListHight.ImageSize.Height + 2;
            checkEnable.Checked = false;
            checkEnable.BringToFront();
            checkEnable.BackColor = m_clkCbxBackColor;
            // editEnableItem sets Checked, and that raises this handler only when the value
            // actually changes.
            checkEnable.CheckedChanged += new EventHandler(CheckBoxCheckedChanged);
            nLeft += colWork.Width;

            colWork = listView_NGParameter.Columns[NEW_COL_ENABLE];
            nWidth = colWork.Width;
            checkEnable.Location = new Point(nLeft, nTop);
            checkEnable.Size = new Size(nWidth, nHeight);
            listView_NGParameter.Controls.Add(checkEnable);
            checkEnable.Visible = false;
            #endregion
            #region 文本框_变量名(与动态文本框共用)
            txtStrParamName.Text = "";
            nLeft += colWork.Width;

            colWork = listView_NGParameter.Columns[NEW_COL_ENABLE];
            nWidth = colWork.Width;
            // All four text boxes send Leave to strCtrl_Leave, which uses m_currClm to decide
            // which model field the text belongs to.
            txtStrParamName.Leave += new EventHandler(strCtrl_Leave);
            txtStrParamName.Multiline = false;
            txtStrParamName.MaxLength = 32;
            txtStrParamName.BorderStyle = BorderStyle.None;
            txtStrParamName.BringToFront();
            txtStrParamName.BackColor = m_clkTxtBackColor;
            txtStrParamName.TextAlign = HorizontalAlignment.Center;
            txtStrParamName.Location = new Point(nLeft, nTop);
            txtStrParamName.Size = new Size(nWidth, nHeight);

            listView_NGParameter.Controls.Add(txtStrParamName);
            txtStrParamName.Visible = false;
            #endregion
            #region 文本框_整数
            txtValMin.Text = "";
            nLeft += colWork.Width;

            colWork = listView_NGParameter.Columns[NEW_COL_NGVAR];
            nWidth = colWork.Width;
            // The handler accepts letters, digits, '_', '.', '-' and backspace. Both hex values
            // and variable names therefore get through, and strCtrl_Leave has to tell numbers, hex
            // and names apart.
            txtValMin.KeyPress +=     // 仅限输入数字
                new KeyPressEventHandler(itxtstringControl_KeyPress);
            txtValMin.Leave += new EventHandler(strCtrl_Leave);
            txtValMin.Multiline = false;
            txtValMin.BackColor = m_clkTxtBackColor;
            txtValMin.MaxLength = 15;   //避免长度接收过长的值时，数据溢出会报错
            txtValMin.BorderStyle = BorderStyle.None;
            txtValMin.BringToFront();
            txtValMin.TextAlign = HorizontalAlignment.Center;
            txtValMin.Location = new Point(nLeft, nTop);
            txtValMin.Size = new Size(nWidth, nHeight);

            listView_NGParameter.Controls.Add(txtValMin);
            txtValMin.Visible = false;
            #endregion
            #region 文本框_整数
            txtValMax.Text = "";
            nLeft += colWork.Width;

            colWork = listView_NGParameter.Columns[NEW_COL_VALMIN];
            nWidth = colWork.Width;
            txtValMax.KeyPress +=     // 仅限输入数字
                new KeyPressEventHandler(itxtstringControl_KeyPress);
            txtValMax.Leave += new EventHandler(strCtrl_Leave);
            txtValMax.Multiline = false;
            txtValMax.BackColor = m_clkTxtBackColor;
            txtValMax.MaxLength = 15;
            txtValMax.BorderStyle = BorderStyle.None;
            txtValMax.BringToFront();
            txtValMax.TextAlign = HorizontalAlignment.Center;
            txtValMax.Location = new Point(nLeft, nTop);
            txtValMax.Size = new Size(nWidth, nHeight);

            listView_NGParameter.Controls.Add(txtValMax);
            txtValMax.Visible = false;
            #endregion
            #region 文本框_整数
            txtNGCode.Text = "";
            nLeft += colWork.Width;

            colWork = listView_NGParameter.Columns[NEW_COL_VALMAX];
            nWidth = colWork.Width;
            txtNGCode.KeyPress +=     // 仅限输入数字
                new KeyPressEventHandler(itxtstringControl_KeyPress);
            txtNGCode.Leave += new EventHandler(strCtrl_Leave);
            txtNGCode.Multiline = false;
            txtNGCode.BackColor = m_clkTxtBackColor;
            // MaxLength limits only typing. Text loaded from the cell in editNGCodeItem can be
            // longer, which is why the NG-code branch of strCtrl_Leave trims to 32 itself.
            txtNGCode.MaxLength = 15;   //避免长度接收过长的值时，数据溢出会报错
            txtNGCode.BorderStyle = BorderStyle.None;
            txtNGCode.BringToFront();
            txtNGCode.TextAlign = HorizontalAlignment.Center;
            txtNGCode.Location = new Point(nLeft, nTop);
            txtNGCode.Size = new Size(nWidth, nHeight);

            listView_NGParameter.Controls.Add(txtNGCode);
            txtNGCode.Visible = false;
            #endregion

            // Captured only after the editors are added, and used wherever a row's highlight is
            // removed.
            m_defRowBackColor = listView_NGParameter.BackColor;
            #region
            int dbClickIntervalTime = 0;
            // GetDoubleClickTime returns the system double-click interval in milliseconds. Values
            // outside 200–950 are replaced by 450: a 500 ms setting is used as it is, while 1000
            // ms becomes 450.
            dbClickIntervalTime = GetDoubleClickTime();
            if (dbClickIntervalTime > 950 || dbClickIntervalTime < 200)
            {
                dbClickIntervalTime = 450;
            }
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so Timer_Out has to
            // marshal to the UI thread with Invoke. With AutoReset false, each Start produces
            // exactly one Elapsed. Enabling the timer here fires it once at startup while m_nClick
            // is still 0, which dispatches nothing.
            m_Timer2 = new System.Timers.Timer(dbClickIntervalTime);
            m_Timer2.Elapsed += new ElapsedEventHandler(Timer_Out);
            //到达时间的时候执行事件；
            m_Timer2.AutoReset = false;
            //设置是执行一次（false）还是一直执行(true)；
            m_Timer2.Enabled = true;
            //是否执行System.Timers.Timer.Elapsed事件；
            #endregion
        }
        /// <summary>
        /// Parameterless delegate used to Invoke the click handlers from the timer thread.
        /// </summary>
        public delegate void list_DoubleClickInvoke();


        /// <summary>
        /// 隐藏动态添加的控件
        /// </summary>
        private bool hideDynamicCtrls()
        {
            // Hides whichever inline editor is showing and unbinds m_btCtrlBindRow, so a Leave or
            // CheckedChanged that arrives later cannot write into a row. The editors call it
            // before their text reaches the cell, and the double-click handler calls it before
            // opening a new editor.
            bool bRet = true;
            if (txtStrParamName.Visible)
            {
                txtStrParamName.Visible = false;
                m_btCtrlBindRow = -1;
            }
            if (checkEnable.Visible == true)
            {
                checkEnable.Visible = false;
                m_btCtrlBindRow = -1;
            }
            if (txtValMin.Visible)
            {
                txtValMin.Visible = false;
                m_btCtrlBindRow = -1;
            }
            if (txtValMax.Visible)
            {
                txtValMax.Visible = false;
                m_btCtrlBindRow = -1;
            }
            if (txtNGCode.Visible)
            {
                txtNGCode.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Runs once per timer period after the latest single press. If a second press arrived in
        /// the meantime (m_nClick 2), only the double-click handler runs; otherwise the
        /// single-click handler runs, so a double click never also opens the single-click editor.
        /// Taking it and resetting it to 0 before the dispatch keeps a stray elapse from
        /// dispatching again, and a press during the handler starts a fresh count.
        /// </summary>
        public void Timer_Out(object source, ElapsedEventArgs e)
        {
            int nClick = Interlocked.Exchange(ref m_nClick, 0);
            if (nClick == 2)
            {
                this.Invoke(new list_DoubleClickInvoke(listView_NGParameter_DoubleClick));
            }
            else if (nClick == 1)
            {
                this.Invoke(new list_DoubleClickInvoke(listView_NGParameter_Click));
            }
        }
        #endregion

        #region 键入控制
        /// <summary>
        /// Lets through only digits, '.' and backspace (char 8); any other key is dropped by
        /// marking the event handled.
        /// </summary>
        private void itxtDigitalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //只能输入数字
            if ((e.KeyChar != ((char)8)) && ("1234567890.".IndexOf(e.KeyChar) == -1))
            {
                e.Handled = true;
            }
        }

        // 文本键入控制
        private void itxtstringControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 48–57, 65–90 and 97–122 are the ASCII ranges of the digits and of the upper- and
            // lower-case letters. An accepted key returns without setting Handled, while any other
            // key falls through and is dropped.
            if (((e.KeyChar >= 48) && (e.KeyChar <= 57)) ||     // 数字
                ((e.KeyChar >= 65) && (e.KeyChar <= 90)) ||     // 大写字符
                ((e.KeyChar >= 97) && (e.KeyChar <= 122)) ||    // 小写字符
                (e.KeyChar == '_') || (e.KeyChar == ((char)8)) || (e.KeyChar == '.') || (e.KeyChar == '-'))
            {
                return;
            }

            e.Handled = true;
        }
        #endregion

        #region 右键菜单处理
        // 删除多个步骤
        private void menuItemDel_Click(object sender, EventArgs e)
        {
            // For each selected entry, removes the first model entry that compares equal with ==;
            // entries already gone are skipped. For example, the model [A,B,C,placeholder] with
            // selection {A,C} becomes [B,placeholder], renumbered 1–2 by the rebuild. An empty
            // selection removes nothing but still rebuilds the list.
            for (int i = 0; i < m_vcNGParametersCtrl.Count(); i++)
            {
                NGParameterSt pmWork = m_vcNGParametersCtrl[i];
                for (int j = 0; j < m_ngParameters.m_vcNGParameterStS.Count(); j++)
                {
                    if (pmWork == m_ngParameters.m_vcNGParameterStS[j])
                    {
                        m_ngParameters.m_vcNGParameterStS.RemoveAt(j);
                        m_bEdited = true;
                        break;
                    }
                }
            }
            m_bCtrl = false;
            m_vcNGParametersCtrl.Clear();
            updateDataList();
            // With no current row, KeyDown ignores the keyboard commands until the next click
            // picks a row.
            m_currRow = -1;
        }

        // 粘贴步骤
        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            // Inserts the clipboard before the row at m_currRow. It moves that row and every row
            // after it into the scratch list, appends the clipboard, then appends the scratch rows
            // back. For example, [A,B,C,placeholder] with m_currRow 1 and clipboard [X] becomes
            // [A,X,B,C,placeholder]. When m_currRow is one past the last entry, nothing is
            // inserted, but bHasCopy is still cleared.
            int nCurrRow = m_currRow;
            m_vcNGParametersTrans.Clear();
            if (nCurrRow+ 1 <= m_ngParameters.m_vcNGParameterStS.Count())
            {
                // i never advances: RemoveAt(i) shifts the next row into slot i, so the loop
                // drains the tail until Count equals i.
                for (int i = m_currRow; i < m_ngParameters.m_vcNGParameterStS.Count();)
                {
                    m_vcNGParametersTrans.Add(m_ngParameters.m_vcNGParameterStS[i]);
                    m_ngParameters.m_vcNGParameterStS.RemoveAt(i);
                }
                for (int i = 0; i < m_vcNGParametersCopy.Count(); i++)
                {
                    m_ngParameters.m_vcNGParameterStS.Add(m_vcNGParametersCopy[i]);
                }
                for (int i = 0; i < m_vcNGParametersTrans.Count(); i++)
                {
                    m_ngParameters.m_vcNGParameterStS.Add(m_vcNGParametersTrans[i]);
                }
                m_bEdited = true;
            }
            
            bHasCopy = false;
            m_bCtrl = false;
            updateDataList();
        }

        // 拷贝步骤
        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            // Fills the clipboard with clones of the selected real rows in the order they were
            // clicked; placeholder rows are skipped. The selection and m_currRow are cleared, so a
            // paste needs a new click to choose its insertion point.
            int nCurrRow = m_currRow;
            m_vcNGParametersCopy.Clear();
            for (int i = 0; i < m_vcNGParametersCtrl.Count(); i++)
            {
                if (!m_vcNGParametersCtrl[i].m_bSpaceRow)
                {
                    bHasCopy = true;
                    NGParameterSt ngt = m_vcNGParametersCtrl[i].CopyClone(); 
                    m_vcNGParametersCopy.Add(ngt);
                }
            }
            m_bCtrl = false;
            m_vcNGParametersCtrl.Clear();
            m_currRow = -1;
        }

        #endregion

        #region 上下移动
        // 步骤上移
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Does nothing for a row out of range or for the placeholder row.
            if (m_currRow < 0 ||
                m_currRow >= m_ngParameters.m_vcNGParameterStS.Count)
            {
                return;
            }
            if (m_ngParameters.m_vcNGParameterStS[m_currRow].m_bSpaceRow)
            {
                return;
            }
            // The swap copies the rows field by field. The current row's values go into a new
            // object, the current object takes the previous row's values, and the new object
            // replaces the previous slot. Any field that is not listed here stays with its slot
            // instead of moving with the row.
            NGParameterSt ngs = new NGParameterSt();
            ngs.m_btEnable = m_ngParameters.m_vcNGParameterStS[m_currRow].m_btEnable;
            ngs.dwVarID = m_ngParameters.m_vcNGParameterStS[m_currRow].dwVarID;
            ngs.btDataSrc = m_ngParameters.m_vcNGParameterStS[m_currRow].btDataSrc;
            ngs.bValMinVar = m_ngParameters.m_vcNGParameterStS[m_currRow].bValMinVar;
            ngs.fValueMin = m_ngParameters.m_vcNGParameterStS[m_currRow].fValueMin;
            ngs.btMinSrc = m_ngParameters.m_vcNGParameterStS[m_currRow].btMinSrc;
            ngs.dwValueMinID = m_ngParameters.m_vcNGParameterStS[m_currRow].dwValueMinID;
            ngs.bValMaxVar = m_ngParameters.m_vcNGParameterStS[m_currRow].bValMaxVar;
            ngs.fValueMax = m_ngParameters.m_vcNGParameterStS[m_currRow].fValueMax;
            ngs.btMaxSrc = m_ngParameters.m_vcNGParameterStS[m_currRow].btMaxSrc;
            ngs.dwValueMaxID = m_ngParameters.m_vcNGParameterStS[m_currRow].dwValueMaxID;
            ngs.dwResult = m_ngParameters.m_vcNGParameterStS[m_currRow].dwResult;
            ngs.m_vcchName = m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchName;
            ngs.m_vcchMinName = m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchMinName;
            ngs.m_vcchMaxName = m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchMaxName;
            ngs.m_vcNGCode = m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcNGCode;

            // On row 0 there is no previous row, so nothing is swapped, but the list is still
            // rebuilt below.
            if (m_currRow - 1 >= 0)
            {
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_btEnable = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].m_btEnable;
                m_ngParameters.m_vcNGParameterStS[m_currRow].dwVarID = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].dwVarID;
                m_ngParameters.m_vcNGParameterStS[m_currRow].btDataSrc = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].btDataSrc;
                m_ngParameters.m_vcNGParameterStS[m_currRow].bValMinVar = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].bValMinVar;
                m_ngParameters.m_vcNGParameterStS[m_currRow].fValueMin = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].fValueMin;
                m_ngParameters.m_vcNGParameterStS[m_currRow].btMinSrc = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].btMinSrc;
                m_ngParameters.m_vcNGParameterStS[m_currRow].dwValueMinID = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].dwValueMinID;
                m_ngParameters.m_vcNGParameterStS[m_currRow].bValMaxVar = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].bValMaxVar;
                m_ngParameters.m_vcNGParameterStS[m_currRow].fValueMax = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].fValueMax;
                m_ngParameters.m_vcNGParameterStS[m_currRow].btMaxSrc = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].btMaxSrc;
                m_ngParameters.m_vcNGParameterStS[m_currRow].dwValueMaxID = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].dwValueMaxID;
                m_ngParameters.m_vcNGParameterStS[m_currRow].dwResult = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].dwResult;
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchName = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].m_vcchName;
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchMinName = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].m_vcchMinName;
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchMaxName = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].m_vcchMaxName;
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcNGCode = m_ngParameters.m_vcNGParameterStS[m_currRow - 1].m_vcNGCode;

                m_ngParameters.m_vcNGParameterStS[m_currRow - 1] = ngs;
            }
            
            // updateDataList recreates every item, so the highlight has to be painted again on the
            // new index. Moving up from row 3, for example, clears row 3, paints row 2 and scrolls
            // it into view. m_lastRow follows so the next selection knows which row to clear.
            updateDataList();
            if (m_currRow - 1 >= 0)
            {
                for (int i = 0; i < listView_NGParameter.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_NGParameter.Items[m_currRow].SubItems[i].BackColor = m_defRowBackColor;
                }
                m_currRow--;
                m_lastRow = m_currRow;
                for (int i = 0; i < listView_NGParameter.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_NGParameter.Items[m_currRow].SubItems[i].BackColor = m_clkRowBackColor;
                }
                listView_NGParameter.Items[m_currRow].EnsureVisible();     // 滚动条移到当前行
            }
        }

        // 步骤下移
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            // Same guards as moving up: the row must be in range and must not be the placeholder.
            if (m_currRow < 0 ||
                m_currRow >= m_ngParameters.m_vcNGParameterStS.Count)
            {
                return;
            }
            if (m_ngParameters.m_vcNGParameterStS[m_currRow].m_bSpaceRow)
            {
                return;
            }
            // Field-by-field swap with the next row, using the same field list as btnMoveUp_Click.
            NGParameterSt ngs = new NGParameterSt();
            ngs.m_btEnable = m_ngParameters.m_vcNGParameterStS[m_currRow].m_btEnable;
            ngs.dwVarID =    m_ngParameters.m_vcNGParameterStS[m_currRow].dwVarID;
            ngs.btDataSrc =  m_ngParameters.m_vcNGParameterStS[m_currRow].btDataSrc;
            ngs.bValMinVar = m_ngParameters.m_vcNGParameterStS[m_currRow].bValMinVar;
            ngs.fValueMin =  m_ngParameters.m_vcNGParameterStS[m_currRow].fValueMin;
            ngs.btMinSrc =   m_ngParameters.m_vcNGParameterStS[m_currRow].btMinSrc;
            ngs.dwValueMinID = m_ngParameters.m_vcNGParameterStS[m_currRow].dwValueMinID;
            ngs.bValMaxVar = m_ngParameters.m_vcNGParameterStS[m_currRow].bValMaxVar;
            ngs.fValueMax = m_ngParameters.m_vcNGParameterStS[m_currRow].fValueMax;
            ngs.btMaxSrc = m_ngParameters.m_vcNGParameterStS[m_currRow].btMaxSrc;
            ngs.dwValueMaxID = m_ngParameters.m_vcNGParameterStS[m_currRow].dwValueMaxID;
            ngs.dwResult = m_ngParameters.m_vcNGParameterStS[m_currRow].dwResult;
            ngs.m_vcchName = m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchName;
            ngs.m_vcchMinName = m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchMinName;
            ngs.m_vcchMaxName = m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchMaxName;
            ngs.m_vcNGCode = m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcNGCode;

            if (m_currRow + 1 < m_ngParameters.m_vcNGParameterStS.Count)
            {
                // Refuses to swap with the placeholder, so real rows never move below the trailing
                // "*" row. The last entry has no next row and is not swapped either.
                if (m_ngParameters.m_vcNGParameterStS[m_currRow +1].m_bSpaceRow)
                {
                    return;
                }
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_btEnable = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].m_btEnable;
                m_ngParameters.m_vcNGParameterStS[m_currRow].dwVarID =    m_ngParameters.m_vcNGParameterStS[m_currRow + 1].dwVarID;
                m_ngParameters.m_vcNGParameterStS[m_currRow].btDataSrc =  m_ngParameters.m_vcNGParameterStS[m_currRow + 1].btDataSrc;
                m_ngParameters.m_vcNGParameterStS[m_currRow].bValMinVar = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].bValMinVar;
                m_ngParameters.m_vcNGParameterStS[m_currRow].fValueMin =  m_ngParameters.m_vcNGParameterStS[m_currRow + 1].fValueMin;
                m_ngParameters.m_vcNGParameterStS[m_currRow].btMinSrc =   m_ngParameters.m_vcNGParameterStS[m_currRow + 1].btMinSrc;
                m_ngParameters.m_vcNGParameterStS[m_currRow].dwValueMinID = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].dwValueMinID;
                m_ngParameters.m_vcNGParameterStS[m_currRow].bValMaxVar = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].bValMaxVar;
                m_ngParameters.m_vcNGParameterStS[m_currRow].fValueMax = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].fValueMax;
                m_ngParameters.m_vcNGParameterStS[m_currRow].btMaxSrc = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].btMaxSrc;
                m_ngParameters.m_vcNGParameterStS[m_currRow].dwValueMaxID = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].dwValueMaxID;
                m_ngParameters.m_vcNGParameterStS[m_currRow].dwResult = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].dwResult;
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchName = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].m_vcchName;
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchMinName = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].m_vcchMinName;
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcchMaxName = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].m_vcchMaxName;
                m_ngParameters.m_vcNGParameterStS[m_currRow].m_vcNGCode = m_ngParameters.m_vcNGParameterStS[m_currRow + 1].m_vcNGCode;

                m_ngParameters.m_vcNGParameterStS[m_currRow + 1] = ngs;
            }

            updateDataList();
            // Repaints after the rebuild: moving down from row 2, for example, clears row 2 and
            // highlights row 3, which becomes m_currRow and m_lastRow.
            if (m_currRow + 1 < m_ngParameters.m_vcNGParameterStS.Count)
            {
                for (int i = 0; i < listView_NGParameter.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_NGParameter.Items[m_currRow].SubItems[i].BackColor = m_defRowBackColor;
                }
                m_currRow++;
                m_lastRow = m_currRow;
                for (int i = 0; i < listView_NGParameter.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_NGParameter.Items[m_currRow].SubItems[i].BackColor = m_clkRowBackColor;
                }
                listView_NGParameter.Items[m_currRow].EnsureVisible();     // 滚动条移到当前行
            }
        }
        #endregion

        #region List上的鼠标事件
        /// <summary>
        /// Ctrl is tracked through its own KeyDown and KeyUp events rather than e.Control. Every
        /// other key is ignored while no row is current. Ctrl+D and Delete delete the selected
        /// rows, Ctrl+C copies them and Ctrl+V pastes before m_currRow.
        /// </summary>
        private void listView_NGParameter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = true;
            }
            if (m_currRow < 0)
            {
                return;
            }

            if (e.KeyCode == Keys.D)
            {
                if (m_bCtrl)
                {
                    menuItemDel_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.C)
            {
                if (m_bCtrl)
                {
                    menuItemCopy_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.V)
            {
                if (m_bCtrl && bHasCopy)
                {
                    menuItemPaste_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                menuItemDel_Click(null, null);
            }
            // Up or Down with Ctrl (or m_bShift) moves the row itself through btnMoveUp_Click or
            // btnMoveDown_Click. Without a modifier only the highlight moves, and on row 0 Up just
            // paints row 0 again.
            if (e.KeyCode == Keys.Up)
            {
                if (m_bCtrl)        // 则上移
                {
                    btnMoveUp_Click(null, null);
                    return;
                }
                if (m_bShift)       // 上移
                {
                    btnMoveUp_Click(null, null);
                    return;
                }
                if (m_currRow > 0)
                {
                    for (int i = 0; i < listView_NGParameter.Items[m_currRow - 1].SubItems.Count; i++)
                    {
                        listView_NGParameter.Items[m_currRow - 1].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                    m_currRow--;
                }
                else if (listView_NGParameter.Items.Count > 0)
                {
                    for (int i = 0; i < listView_NGParameter.Items[0].SubItems.Count; i++)
                    {
                        listView_NGParameter.Items[0].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                    m_currRow = 0;
                }

                // 将原变蓝行，再拷贝回白色
                if (m_lastRow >= 0 && m_lastRow != m_currRow &&
                    m_lastRow < listView_NGParameter.Items.Count)
                {
                    for (int i = 0; i < listView_NGParameter.Items[m_lastRow].SubItems.Count; i++)
                    {
                        listView_NGParameter.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                    }
                }
                // Keeps m_lastRow equal to the painted row, so the next move clears only that row.
                m_lastRow = m_currRow;
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (m_bCtrl)        // 则下移
                {
                    btnMoveDown_Click(null, null);
                    return;
                }
                if (m_bShift)       // 下移
                {
                    btnMoveDown_Click(null, null);
                    return;
                }
                // Stops at the last list item, which is the placeholder row.
                if (m_currRow >= 0 && m_currRow + 1 < listView_NGParameter.Items.Count)
                {
                    for (int i = 0; i < listView_NGParameter.Items[m_currRow + 1].SubItems.Count; i++)
                    {
                        listView_NGParameter.Items[m_currRow + 1].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                    m_currRow++;
                }

                // 将原变蓝行，再拷贝回白色
                if (m_lastRow >= 0 && m_lastRow != m_currRow &&
                    m_lastRow < listView_NGParameter.Items.Count)
                {
                    for (int i = 0; i < listView_NGParameter.Items[m_lastRow].SubItems.Count; i++)
                    {
                        listView_NGParameter.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                    }
                }
                m_lastRow = m_currRow;
            }
        }

        /// <summary>
        /// Releasing Ctrl ends multi-select and row-move mode; releasing Shift clears m_bShift.
        /// </summary>
        private void listView_NGParameter_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = false;
                return;
            }
            else if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShift = false;
            }
        }

        /// <summary>
        /// Called by Timer_Out on the UI thread with the point saved at the press. It resolves the
        /// row, then the column. The right button shows the menu. The left button on an existing
        /// row opens that column's editor, and on the index column it toggles the row in the
        /// copy/delete selection.
        /// </summary>
        private void listView_NGParameter_Click()
        {
            if (m_bReadOnly)
            {
                return;
            }
            if (bTipsMode) { return; }

            Point p = new Point(m_PointMouse.X,m_PointMouse.Y);

            // 鼠标所在行
            ListViewItem lvItem = listView_NGParameter.HitTest(p).Item;
            // HitTest finds no item when the press falls below the rows. With no items the row
            // becomes 0. Otherwise a press within (Count + 2) row heights of the top counts as one
            // past the last row. With 3 items and 21-pixel rows that limit is 105, so Y = 90
            // selects index 3 and Y = 120 is ignored.
            if (lvItem != null)
            {
                m_currRow = listView_NGParameter.Items.IndexOf(lvItem);     // 当前所在行
            }
            else  // 无数据的情况
            {
                int nItemHeight = listView_NGParameter.Columns[0].ImageList.ImageSize.Height + listView_NGParameter.Margin.Top;
                if (listView_NGParameter.Items.Count == 0)
                {
                    m_currRow = 0;
                }
                else
                {
                    ListView lv = listView_NGParameter;
                    // listView行数
                    int nRow = listView_NGParameter.Items.Count + 2;
                    int nLvHeight = nRow * lv.Columns[0].ImageList.ImageSize.Height;
                    if (p.Y < nLvHeight)
                    {
                        m_currRow = listView_NGParameter.Items.Count;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            // 计算得到列
            int nColTotalWidth = 0;
            // The column is found by adding widths from the left until the total passes X. With
            // the designer widths 0, 100, 100, 280, …, X = 250 gives running totals 0, 100, 200
            // and 480, so column 3, the variable column. A press beyond every column returns.
            int nIndex = 0;
            for (; nIndex < listView_NGParameter.Columns.Count; nIndex++)
            {
                nColTotalWidth += listView_NGParameter.Columns[nIndex].Width;
                if (nColTotalWidth > p.X)
                {
                    break;
                }
            }
            if (nIndex >= listView_NGParameter.Columns.Count)
            {
                return;
            }
            m_currClm = nIndex;     // 当前所在列
            // With no items, a press only creates the placeholder row and stops; no editor opens.
            if (listView_NGParameter.Items.Count <= 0)
            {
                ListViewItem newItem = listView_NGParameter.Items.Add("");
                AddDataItem(newItem);
                return;
            }
            if (m_currRow < listView_NGParameter.Items.Count)
            {
                // Paste appears only after a copy that actually cloned a row, while Copy and
                // Delete are always offered.
                if (m_MouseButton == MouseButtons.Right)
                {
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
                    menuOnList.Show(listView_NGParameter, p.X, p.Y);
                }
                else
                {
                    // Without Ctrl the list is rebuilt first, which drops earlier highlights, and
                    // the sub-item is then read from the new items. With Ctrl held, the existing
                    // highlights stay, so several rows can look selected.
                    if (!m_bCtrl)
                    {
                        updateDataList();
                    }
                    ListViewItem.ListViewSubItem subItem = listView_NGParameter.Items[m_currRow].SubItems[m_currClm];
                    // Binding the row here lets strCtrl_Leave and CheckBoxCheckedChanged write to
                    // the right model entry even if m_currRow changes before the editor loses
                    // focus.
                    m_btCtrlBindRow = m_currRow;
                  
                    // Enable column: the cell's current "√" decides the starting state of the
                    // check box, and the cell text is cleared so the box is shown alone.
                    if (m_currClm == NEW_COL_ENABLE)
                    {
                        string text = subItem.Text;
                        string str = "√";
                        bool btemp = false;
                        if (text.Equals(str))
                        {
                            btemp = true;
                        }
                        subItem.Text = "";
                        editEnableItem(subItem, btemp);
                    }
                    else if (m_currClm == NEW_COL_NGVAR)
                    {
                        editNGNameItem(subItem);
                    }
                    else if (m_currClm == NEW_COL_VALMIN)
                    {
                        editValMinItem(subItem);
                    }
                    else if (m_currClm == NEW_COL_VALMAX)
                    {
                        editValMaxItem(subItem);
                    }
                    else if (m_currClm == NEW_COL_NGCODE)
                    {
                        editNGCodeItem(subItem);
                    }
                    // A click on the index column only changes the selection; it opens no editor.
                    if (m_currClm == NEW_COL_INDEX)
                    {
                        bCopyCtrlList(m_currRow);
                    }
                }
                for (int i = 0; i < listView_NGParameter.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_NGParameter.Items[m_currRow].SubItems[i].BackColor = m_clkRowBackColor;
                }
            }
            else if (m_currClm >= NEW_COL_NGVAR)
            {
                int nItemCount = listView_NGParameter.Items.Count;
                if (listView_NGParameter.Items[nItemCount - 1].SubItems[NEW_COL_NGVAR].Text.Equals("*"))
                {
                    System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataInsertFullRow));
                    return;
                }
            }
            // The previously highlighted row is cleared unless Ctrl is held, so that multi-select
            // keeps all highlights.
            if ((m_lastRow >= 0) && (m_lastRow != m_currRow) && (m_lastRow < listView_NGParameter.Items.Count) && !m_bCtrl)
            {
                for (int i = 0; i < listView_NGParameter.Items[m_lastRow].SubItems.Count; i++)
                {
                    listView_NGParameter.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                }
            }
            m_lastRow = m_currRow;

        }

        /// <summary>
        /// Uses the same row and column resolution as the single click. Here, though, the editors
        /// are hidden first, the list is not rebuilt, and limit cells open the variable picker. The
        /// index column has no action on a double-click.
        /// </summary>
        private void listView_NGParameter_DoubleClick()
        {
            if (m_bReadOnly)
            {
                return;
            }
            if (bTipsMode) { return; }

            Point p = new Point(m_PointMouse.X, m_PointMouse.Y);

            // 鼠标所在行
            hideDynamicCtrls();
            ListViewItem lvItem = listView_NGParameter.HitTest(p).Item;
            if (lvItem != null)
            {
                m_currRow = listView_NGParameter.Items.IndexOf(lvItem);     // 当前所在行
            }
            else  // 无数据的情况
            {
                int nItemHeight = listView_NGParameter.Columns[0].ImageList.ImageSize.Height + listView_NGParameter.Margin.Top;
                if (listView_NGParameter.Items.Count == 0)
                {
                    m_currRow = 0;
                }
                else
                {
                    ListView lv = listView_NGParameter;
                    // listView行数
                    int nRow = listView_NGParameter.Items.Count + 2;
                    int nLvHeight = nRow * lv.Columns[0].ImageList.ImageSize.Height;
                    if (p.Y < nLvHeight)
                    {
                        m_currRow = listView_NGParameter.Items.Count;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            // 计算得到列
            int nColTotalWidth = 0;
            int nIndex = 0;
            for (; nIndex < listView_NGParameter.Columns.Count; nIndex++)
            {
                nColTotalWidth += listView_NGParameter.Columns[nIndex].Width;
                if (nColTotalWidth > p.X)
                {
                    break;
                }
            }
            if (nIndex >= listView_NGParameter.Columns.Count)
            {
                return;
            }
            m_currClm = nIndex;     // 当前所在列
            if (listView_NGParameter.Items.Count <= 0)
            {
                ListViewItem newItem = listView_NGParameter.Items.Add("");
                AddDataItem(newItem);
                return;
            }
            if (m_currRow < listView_NGParameter.Items.Count)
            {
                // The row is bound before any editor opens, for the same reason as in the
                // single-click handler.
                ListViewItem.ListViewSubItem subItem = listView_NGParameter.Items[m_currRow].SubItems[m_currClm];
                m_btCtrlBindRow = m_currRow;

                if (m_currClm == NEW_COL_ENABLE)
                {
                    string text = subItem.Text;
                    string str = "√";
                    bool btemp = false;
                    if (text.Equals(str))
                    {
                        btemp = true;
                    }
                    subItem.Text = "";
                    editEnableItem(subItem, btemp);
                }
                else if (m_currClm == NEW_COL_NGVAR)
                {
                    editNGNameItem(subItem);
                }
                else if (m_currClm == NEW_COL_VALMIN || m_currClm == NEW_COL_VALMAX)
                {
                    editStrVarNameID(subItem);
                }
                else if (m_currClm == NEW_COL_NGCODE)
                {
                    editNGCodeItem(subItem);
                }
                for (int i = 0; i < listView_NGParameter.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_NGParameter.Items[m_currRow].SubItems[i].BackColor
                        = m_clkRowBackColor;
                }
            }
            else if (m_currClm >= NEW_COL_NGVAR)  // 填充的新行
            {
                // A press past the last row on a data column: if the last item still shows the "*"
                // placeholder, the BuildTest_RTDataInsertFullRow message is shown and nothing is
                // added. Otherwise a new placeholder is appended to both list and model.
                int nItemCount = listView_NGParameter.Items.Count;
                if (listView_NGParameter.Items[nItemCount - 1].SubItems[NEW_COL_NGVAR].Text.Equals("*"))
                {
                    System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataInsertFullRow));
                    return;
                }

                ListViewItem newItem = listView_NGParameter.Items.Add("");
                AddDataItem(newItem);
            }
            if ((m_lastRow >= 0) && (m_lastRow != m_currRow) && (m_lastRow < listView_NGParameter.Items.Count) && !m_bCtrl)
            {
                for (int i = 0; i < listView_NGParameter.Items[m_lastRow].SubItems.Count; i++)
                {
                    listView_NGParameter.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                }
            }
            m_lastRow = m_currRow;
        }
        #endregion

        #region 下拉列表部分(NG参数范围)
        // 显示使能复选框
        private void editEnableItem(ListViewItem.ListViewSubItem subItem, bool bChecked)
        {
            // Places the shared check box over the cell, 20 pixels in from the left, and ties it
            // to the cell through Tag. Setting Checked to the cell's old state raises
            // CheckedChanged only if the box held a different value. In that case the model is
            // written and the list rebuilt at once; otherwise the box stays until the user clicks
            // it. m_bEdited is set in both cases.
            if (subItem != null)
            {
                Rectangle r = subItem.Bounds;
                checkEnable.Bounds = new Rectangle(r.Left + 20, r.Top - 1, r.Width - 20, r.Height);
                checkEnable.Text = "";
                checkEnable.Visible = true;
                Misc.BringToFrontOfList(checkEnable);
                checkEnable.Tag = subItem;
                checkEnable.Select();
                checkEnable.Focus();
            }
            if (bChecked == true)
            {
                checkEnable.Checked = true;
                m_bEdited = true;
            }
            else
            {
                checkEnable.Checked = false;
                m_bEdited = true;
            }
        }
        #endregion

        #region 文本列表部分(NGName列表)
        // 选择NG变量
        private void editNGNameItem(ListViewItem.ListViewSubItem subItem)
        {
            // Opens the picker; nothing changes unless it returns OK with m_bSelSta set. A picked
            // variable (mode 1) or message field (mode 2) is refused when another row already uses
            // that name. Otherwise it fills the row's source, name and ID and resets its limits
            // and NG code. An auxiliary pick only fills the cell and opens the name text box,
            // whose Leave resolves the name.
            winFromSelConstom fm=new winFromSelConstom(m_MsgPackAddS, maddConstomVarS,m_btsmbusdbcMode, 1);
            fm.StartPosition = FormStartPosition.CenterParent;
            if (fm.ShowDialog() == DialogResult.OK && fm.m_bSelSta)
            {
                if (fm.m_bAuxVar == false)
                {
                    UInt32 uiVarID = 0;
                    string strName = "";
                    NGParameterSt pWork = m_ngParameters.m_vcNGParameterStS[m_currRow];
                    string strError = "";
                    if (fm.m_btMode == (byte)1) // 变量
                    {
                        strName = new string(fm.m_ConstomSel.m_vcchName);
                        if (VarIsInList(strName, m_currRow, ref strError))
                        {
                            MessageBox.Show(strError);
                            return;
                        }

                        // gGetVarID maps the name to the ID kept in dwVarID. Message fields keep
                        // ID 0 and are told apart by btDataSrc 2 and their name.
                        uiVarID = maddConstomVarS.gGetVarID(new string(fm.m_ConstomSel.m_vcchName));
                        pWork.dwVarID = uiVarID;
                        pWork.btDataSrc = (byte)1;
                        pWork.m_vcchName = new string(fm.m_ConstomSel.m_vcchName).ToArray();
                        // The limits are reset to a minimum of 0 and an empty maximum (nEmptyVal);
                        // the cells show "0" and a blank to match.
                        pWork.bValMinVar =false;
                        pWork.fValueMin = 0;
                        pWork.bValMaxVar = false;
                        pWork.fValueMax = nEmptyVal;
                        m_bEdited = true;
                        // Default NG code taken from the 1-based row: index 4 gives "L005". d3
                        // pads to at least three digits, so row 1234 gives "L1234".
                        String strTmp = String.Format("L{0:d3}", m_currRow + 1);
                        pWork.m_vcNGCode = strTmp.ToArray();               // NG码赋值，默认为Num

                        if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_VALMIN)
                        {
                            listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_VALMIN].Text = "0";
                        }
                        if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_VALMAX)
                        {
                            listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_VALMAX].Text = "";
                        }
                        if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_NGCODE)
                        {
                            listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_NGCODE].Text = strTmp;
                        }
                    }
                    else if (fm.m_btMode == (byte)2)    // 报文
                    {
                        strName = new string(fm.m_MsgSubPack.m_vcchName);
                        string strError1 = "";
                        if (VarIsInList(strName, m_currRow, ref strError1))
                        {
                            MessageBox.Show(strError1);
                            return;
                        }
                        pWork.dwVarID = 0;
                        pWork.btDataSrc = (byte)2;
                        pWork.m_vcchName = new string(fm.m_MsgSubPack.m_vcchName).ToArray();
                        pWork.bValMinVar = false;
                        pWork.fValueMin = 0;
                        pWork.bValMaxVar = false;
                        pWork.fValueMax = nEmptyVal;
                        m_bEdited = true;

                        string strTmp = String.Format("L{0:d3}", m_currRow + 1);
                        pWork.m_vcNGCode = strTmp.ToArray();               // NG码赋值
                        if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_VALMIN)
                        {
                            listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_VALMIN].Text = "0";
                        }
                        if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_VALMAX)
                        {
                            listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_VALMAX].Text = "";
                        }
                        if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_NGCODE)
                        {
                            listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_NGCODE].Text = strTmp;
                        }
                    }

                    // m_currClm is the variable column here, so the picked name lands in that
                    // cell.
                    listView_NGParameter.Items[m_currRow].SubItems[m_currClm].Text = strName;

                    // Filling the last entry, which is the placeholder, turns it into a real row,
                    // and a new placeholder is appended so the list again ends with a "*" row.
                    if (m_currRow == m_ngParameters.m_vcNGParameterStS.Count - 1)
                    {
                        pWork.m_bSpaceRow = false;
                        AddSpaceDataItem();
                        return;
                    }
                }
                else
                {

                    // The auxiliary name is only shown in the cell; the model changes when the
                    // text box is left and the name is found as a custom variable.
                    subItem.Text = fm.strAuxName;
                    editStrParamNameItem(subItem);
                }
            }
        }
        // 显示参数名称
        private void editStrParamNameItem(ListViewItem.ListViewSubItem subItem)
        {
            // Text box set slightly inside the cell and preloaded with the cell's text. Focusing
            // it means the next change of focus runs strCtrl_Leave.
            if (subItem != null)
            {
                Rectangle r = subItem.Bounds;
                txtStrParamName.Bounds = new Rectangle(r.Left + 2, r.Top + 5, r.Width - 3, r.Height - 3);
                txtStrParamName.BorderStyle = BorderStyle.None;
                txtStrParamName.Text = subItem.Text;
                txtStrParamName.Visible = true;
                Misc.BringToFrontOfList(txtStrParamName);
                txtStrParamName.Tag = subItem;
                txtStrParamName.Select();
                txtStrParamName.Focus();
            }
        }
        // 显示通用运算变量的变量名（非是报文指定唯一的）
        private void editStrVarNameID(ListViewItem.ListViewSubItem subItem)
        {
            // Double-click on a limit cell: a picked variable makes that limit a reference with
            // source 1 and its ID, and a message field makes it one with source 2 and ID 0. In
            // both cases bVal…Var is set and the numeric limit is 0. An auxiliary pick fills the
            // cell and opens the matching min or max text box for typed entry.
            winFromSelConstom fm = new winFromSelConstom(m_MsgPackAddS, maddConstomVarS,m_btsmbusdbcMode, 1);
            fm.StartPosition = FormStartPosition.CenterParent;
            if (fm.ShowDialog() == DialogResult.OK && fm.m_bSelSta)
            {
                if (fm.m_bAuxVar == false)
                {
                    string varName = "";
                    UInt32 uiVarID = 0;
                    NGParameterSt pWork = m_ngParameters.m_vcNGParameterStS[m_currRow];
                    if (fm.m_btMode == (byte)1) // 变量
                    {
                        varName = new string(fm.m_ConstomSel.m_vcchName);

                        uiVarID = maddConstomVarS.gGetVarID(new string(fm.m_ConstomSel.m_vcchName));

                        if (m_currClm == NEW_COL_VALMIN)
                        {
                            pWork.bValMinVar = true;
                            pWork.fValueMin = 0;
                            pWork.dwValueMinID = uiVarID;
                            pWork.btMinSrc = (byte)1;
                            pWork.m_vcchMinName = new string(fm.m_ConstomSel.m_vcchName).ToArray();
                            m_bEdited = true;
                        }
                        else if (m_currClm == NEW_COL_VALMAX)
                        {
                            pWork.bValMaxVar = true;
                            pWork.fValueMax = 0;
                            pWork.dwValueMaxID = uiVarID;
                            pWork.btMaxSrc = (byte)1;
                            pWork.m_vcchMaxName = new string(fm.m_ConstomSel.m_vcchName).ToArray();
                            m_bEdited = true;
                        }
                    }
                    else if (fm.m_btMode == (byte)2)    // 报文
                    {
                        string msgName = new string(fm.m_MsgSubPack.m_vcchName);

                        if (m_currClm == NEW_COL_VALMIN)
                        {
                            pWork.bValMinVar = true;
                            pWork.fValueMin = 0;
                            pWork.dwValueMinID = 0;
                            pWork.btMinSrc = (byte)2;
                            pWork.m_vcchMinName = new string(fm.m_MsgSubPack.m_vcchName).ToArray();
                            m_bEdited = true;
                        }
                        else if (m_currClm == NEW_COL_VALMAX)
                        {
                            pWork.bValMaxVar = true;
                            pWork.fValueMax = 0;
                            pWork.dwValueMaxID = 0;
                            pWork.btMaxSrc = (byte)2;
                            pWork.m_vcchMaxName = new string(fm.m_MsgSubPack.m_vcchName).ToArray();
                            m_bEdited = true;
                        }
                    }
                }
                else
                {
                    subItem.Text = fm.strAuxName;
                    if (m_currClm == NEW_COL_VALMIN)
                    {
                        editValMinItem(subItem);
                    }
                    else if (m_currClm == NEW_COL_VALMAX)
                    {
                        editValMaxItem(subItem);
                    }
                }
            }
        }

        // 显示最大值输入
        private void editValMaxItem(ListViewItem.ListViewSubItem subItem)
        {
            // Text box over the max cell, preloaded with the shown value; strCtrl_Leave parses it
            // when focus moves on.
            if (subItem != null)
            {
                Rectangle r = subItem.Bounds;
                txtValMax.Bounds = new Rectangle(r.Left + 2, r.Top + 5, r.Width - 3, r.Height - 3);
                txtValMax.BorderStyle = BorderStyle.None;
                txtValMax.Text = subItem.Text;
                txtValMax.Visible = true;
                Misc.BringToFrontOfList(txtValMax);
                txtValMax.Tag = subItem;
                txtValMax.Select();
                txtValMax.Focus();
            }
        }

        // 显示NGCode
        private void editNGCodeItem(ListViewItem.ListViewSubItem subItem)
        {
            // Text box over the NG-code cell; the value is stored on Leave, truncated to 32
            // characters.
            if (subItem != null)
            {
                Rectangle r = subItem.Bounds;
                txtNGCode.Bounds = new Rectangle(r.Left + 2, r.Top + 5, r.Width - 3, r.Height - 3);
                txtNGCode.BorderStyle = BorderStyle.None;
                txtNGCode.Text = subItem.Text;
                txtNGCode.Visible = true;
                Misc.BringToFrontOfList(txtNGCode);
                txtNGCode.Tag = subItem;
                txtNGCode.Select();
                txtNGCode.Focus();
            }
        }

        // 显示最小值输入
        private void editValMinItem(ListViewItem.ListViewSubItem subItem)
        {
            // Text box over the min cell; strCtrl_Leave parses it as a number, as hex or as a
            // variable name.
            if (subItem != null)
            {
                Rectangle r = subItem.Bounds;
                txtValMin.Bounds = new Rectangle(r.Left + 2, r.Top + 5, r.Width - 3, r.Height - 3);
                txtValMin.BorderStyle = BorderStyle.None;
                txtValMin.Text = subItem.Text;
                txtValMin.Visible = true;
                Misc.BringToFrontOfList(txtValMin);
                txtValMin.Tag = subItem;
                txtValMin.Select();
                txtValMin.Focus();
            }
        }

        // 参数名称文本框处理
        private void strCtrl_Leave(object sender, EventArgs e)
        {
            // Shared Leave handler for all four text boxes. It acts only while the box is tied to
            // a cell and a row is still bound, and m_currClm chooses how the trimmed text is
            // parsed. Accepted input updates the bound model entry, hides the editor and unbinds
            // the row, then writes the text into the cell. Rejected input shows a message and
            // leaves the editor in place.
            TextBox txt = sender as TextBox;
            if (txt.Tag is ListViewItem.ListViewSubItem && m_btCtrlBindRow >= 0 &&
                m_btCtrlBindRow < listView_NGParameter.Items.Count)
            {
                int nRow = m_btCtrlBindRow;
                String strText = txt.Text;
                strText = strText.Trim();
                listView_NGParameter.Items[nRow].BackColor = m_clkRowBackColor;
                NGParameterSt pWork = m_ngParameters.m_vcNGParameterStS[nRow];
                ConstomVar cvWork = new ConstomVar();
                // Empty text changes nothing. A name found by gGetConstomVarByName is checked
                // against the other rows. A duplicate sends focus back to the box and shows its
                // message only once; bTipsMode keeps the message from repeating each time Leave
                // fires again.
                if (m_currClm == NEW_COL_NGVAR)
                {
                    if (!strText.Equals(""))
                    {
                        cvWork = maddConstomVarS.gGetConstomVarByName(strText);
                        if (cvWork != null)
                        {
                            string strError = "";
                            if (VarIsInList(new string(cvWork.m_vcchName), nRow, ref strError))
                            {
                                txtStrParamName.Focus();
                                if (!bTipsMode)
                                {
                                    MessageBox.Show(strError);
                                }
                                bTipsMode = true;
                                return;
                            }
                            bTipsMode = false;

                            UInt32 uiVarID = 0;
                            uiVarID = maddConstomVarS.gGetVarID(new string(cvWork.m_vcchName));
                            pWork.dwVarID = uiVarID;
                            pWork.btDataSrc = (byte)1;
                            pWork.m_vcchName = new string(cvWork.m_vcchName).ToArray();
                            pWork.bValMinVar = false;
                            pWork.fValueMin = 0;
                            pWork.bValMaxVar = false;
                            // Unlike the picker path, both limits are reset to 0 here, so the max
                            // cell shows "0" rather than a blank.
                            pWork.fValueMax = 0;
                            m_bEdited = true;
                            // The model entry comes from the bound row, while the NG code and the
                            // cells use m_currRow; the default code follows the same "L" plus
                            // three-digit pattern as in the picker.
                            String strTmp = String.Format("L{0:d3}", m_currRow + 1);
                            pWork.m_vcNGCode = strTmp.ToArray();               // NG码赋值，默认为Num
                            if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_VALMIN)
                            {
                                listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_VALMIN].Text = "0";
                            }
                            if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_VALMAX)
                            {
                                listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_VALMAX].Text = "0";
                            }
                            if (listView_NGParameter.Items[m_currRow].SubItems.Count > NEW_COL_NGCODE)
                            {
                                listView_NGParameter.Items[m_currRow].SubItems[NEW_COL_NGCODE].Text = strTmp;
                            }
                            // Same rule as in the picker: naming the last entry turns the
                            // placeholder into a real row and appends a new placeholder.
                            if (m_currRow == m_ngParameters.m_vcNGParameterStS.Count - 1)
                            {
                                pWork.m_bSpaceRow = false;
                                AddSpaceDataItem();
                            }
                            hideDynamicCtrls();
                            (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                        }
                        else
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                        }
                    }
                }
                else if (m_currClm == NEW_COL_VALMIN)
                {
                    // A decimal minimum is refused when the maximum is a fixed number other than 0
                    // or nEmptyVal and is smaller. A maximum of 10 refuses 12 and accepts 5, while
                    // a maximum of 0 or a blank one accepts any minimum. No check is made when the
                    // maximum is a variable.
                    if (Misc.IsNumber(strText))
                    {
                        Single fValueMinNum = Convert.ToSingle(strText);
                        if (!pWork.bValMaxVar)
                        {
                            if (pWork.fValueMax != 0 && nEmptyVal != (int)pWork.fValueMax)
                            {
                                if (pWork.fValueMax < fValueMinNum)
                                {
                                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_NGValMax) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_NGValMin));
                                    (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                                    return;
                                }
                            }
                        }
                        pWork.bValMinVar = false;
                        pWork.fValueMin = fValueMinNum;
                        m_bEdited = true;
                        hideDynamicCtrls();
                        (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                    }
                    else
                    {
                        // Convert.ToUInt32 with base 16 reads the text as hex, so "1A" is stored
                        // as 26. It is not compared with the maximum on this path.
                        if (Misc.IsHexNumNonLen(strText))
                        {
                            UInt32 uiValue = 0;
                            try
                            {
                                uiValue = Convert.ToUInt32(strText, 16);
                            }
                            catch (OverflowException)
                            {
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                                return;
                            }
                            pWork.bValMinVar = false;
                            pWork.fValueMin = uiValue;
                            m_bEdited = true;
                            hideDynamicCtrls();
                            (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                        }
                        else
                        {
                            // Any other text is taken as a custom-variable name. A name that is
                            // found sets source 1, its ID and its name; a name that is not found
                            // shows the retry message and keeps the editor.
                            if (!strText.Equals(""))
                            {
                                cvWork = maddConstomVarS.gGetConstomVarByName(strText);
                                if (cvWork != null)
                                {
                                    pWork.bValMinVar = true;
                                    pWork.fValueMin = 0;
                                    UInt32 uiVarID = 0;
                                    uiVarID = maddConstomVarS.gGetVarID(new string(cvWork.m_vcchName));
                                    pWork.dwValueMinID = uiVarID;
                                    pWork.btMinSrc = (byte)1;
                                    pWork.m_vcchMinName = new string(cvWork.m_vcchName).ToArray();
                                    m_bEdited = true;
                                    hideDynamicCtrls();
                                    (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                                }
                                else
                                {
                                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                                }
                            }
                        }
                    }
                }
                else if (m_currClm == NEW_COL_VALMAX)
                {
                    // A decimal maximum is refused when a fixed minimum is larger: a minimum of 5
                    // refuses 3. Unlike the minimum check, 0 gets no exception, so a minimum of 0
                    // refuses -1.
                    if (Misc.IsNumber(strText))
                    {
                        Single fValueMaxNum = Convert.ToSingle(strText);
                        if (!pWork.bValMinVar)
                        {
                            if (pWork.fValueMin > fValueMaxNum)
                            {
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_NGValMax) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_NGValMin));
                                (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                                return;
                            }
                        }
                        pWork.bValMaxVar = false;
                        pWork.fValueMax = fValueMaxNum;
                        m_bEdited = true;
                        hideDynamicCtrls();
                        (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                    }
                    else
                        if (Misc.IsHexNumNonLen(strText))
                    {
                        UInt32 uiValue = 0;
                        try
                        {
                            uiValue = Convert.ToUInt32(strText, 16);
                        }
                        catch (OverflowException)
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                            return;
                        }
                        pWork.bValMaxVar = false;
                        pWork.fValueMax = uiValue;
                        m_bEdited = true;
                        hideDynamicCtrls();
                        (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                    }
                    else
                        if (strText.Equals(""))
                    {
                        // Empty text clears the maximum by storing nEmptyVal, which updateDataList
                        // shows as a blank.
                        pWork.bValMaxVar = false;
                        pWork.fValueMax = nEmptyVal;
                        m_bEdited = true;
                        hideDynamicCtrls();
                        (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                    }
                    else
                    {
                        // Any other text is taken as a custom-variable name for the maximum,
                        // resolved the same way as for the minimum.
                        if (!strText.Equals(""))
                        {
                            cvWork = maddConstomVarS.gGetConstomVarByName(strText);
                            if (cvWork != null)
                            {
                                pWork.bValMaxVar = true;
                                pWork.fValueMax = 0;
                                UInt32 uiVarID = 0;
                                uiVarID = maddConstomVarS.gGetVarID(new string(cvWork.m_vcchName));
                                pWork.dwValueMaxID = uiVarID;
                                pWork.btMaxSrc = (byte)1;
                                pWork.m_vcchMaxName = new string(cvWork.m_vcchName).ToArray();
                                m_bEdited = true;
                                hideDynamicCtrls();
                                (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                            }
                            else
                            {
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                            }
                        }
                    }
                }
                else if (m_currClm == NEW_COL_NGCODE)
                {
                    // The NG code is cut to 32 characters and stored as a char array with no other
                    // validation.
                    if (strText.Length > 32)
                    {
                        strText = strText.Substring(0, 32);
                    }
                    pWork.m_vcNGCode = strText.ToArray();
                    m_bEdited = true;
                    hideDynamicCtrls();
                    (txt.Tag as ListViewItem.ListViewSubItem).Text = strText;
                }
            }
        }
        #endregion
        /// <summary>
        /// Scans the model in order, building each entry's name from its char array and comparing
        /// it with strName. Row nRealRow is skipped so that a row can keep its own name. On the
        /// first match, strError gets the 1-based row: a name at index 2 while row 5 is edited
        /// gives the BuildTest_Sec text followed by "3 : " and the name. Returns false and leaves
        /// strError untouched when no other row matches.
        /// </summary>
        public bool VarIsInList(string strName, int nRealRow, ref string strError)
        {
            bool bRet = false;
            // 列表，需要判断是否写入变量
            for (int i = 0; i < m_ngParameters.m_vcNGParameterStS.Count(); i++)
            {
                NGParameterSt wAllMacPoint = m_ngParameters.m_vcNGParameterStS[i];
                string tempName = new string(wAllMacPoint.m_vcchName);
                if (strName.Equals(tempName) && nRealRow != i)
                {
                    bRet = true;
                    strError = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (i+1).ToString() + " : " + tempName + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataShowRepeat);
                    return bRet;        // 已添加，退出
                }
            }

            return bRet;
        }
        /// <summary>
        /// Without Ctrl the selection is emptied first, so a plain click selects just this row;
        /// with Ctrl the row is toggled. An entry already present (by ==) is removed and its colour
        /// reset; otherwise it is added. Returns false when the index is past the model's end, as
        /// for a click below the last row.
        /// </summary>
        private bool bCopyCtrlList(int nCurrRow)
        {
            if (!m_bCtrl)
            {
                m_vcNGParametersCtrl.Clear();
            }

            if (nCurrRow < m_ngParameters.m_vcNGParameterStS.Count)
            {
                bool bAdd = false;
                NGParameterSt ngSWork = m_ngParameters.m_vcNGParameterStS.ElementAt(nCurrRow);
                for (int i = 0; i < m_vcNGParametersCtrl.Count; i++)
                {
                    if (ngSWork == m_vcNGParametersCtrl[i])
                    {
                        bAdd = true;
                        m_vcNGParametersCtrl.RemoveAt(i);

                        for (int j = 0; j < listView_NGParameter.Items[nCurrRow].SubItems.Count; j++)
                        {
                            listView_NGParameter.Items[nCurrRow].SubItems[j].BackColor = m_defRowBackColor;
                        }
                    }
                }
                if (!bAdd)
                {
                    m_vcNGParametersCtrl.Add(ngSWork);
                }            
            }
            else
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Appends a placeholder to both the list and the model; see AddDataItem.
        /// </summary>
        private void AddSpaceDataItem()
        {
            ListViewItem dataItem = listView_NGParameter.Items.Add("");
            AddDataItem(dataItem);
        }
        /// <summary>
        /// Creates a placeholder entry, flagged m_bSpaceRow with nEmptyVal as its maximum, and
        /// appends it to the model after the item is filled. The shown number is Count + 1 taken
        /// before the append: with 3 entries the new row reads "4" and the model then holds 4.
        /// Sub-items 1–6 are the number, a blank enable cell, "*" in the variable column and three
        /// blanks, matching NEW_COL_*.
        /// </summary>
        private void AddDataItem(ListViewItem dataItem)
        {
            NGParameterSt ngs = new NGParameterSt();
            ngs.m_bSpaceRow = true;
            ngs.fValueMax = nEmptyVal;
            int i = m_ngParameters.m_vcNGParameterStS.Count + 1;
            String strBuf = "";
            strBuf = i.ToString();
            dataItem.SubItems.Add(strBuf);
            strBuf = "";
            dataItem.SubItems.Add(strBuf);
            strBuf = "*";
            dataItem.SubItems.Add(strBuf);
            strBuf = "";
            dataItem.SubItems.Add(strBuf);
            dataItem.SubItems.Add(strBuf);
            dataItem.SubItems.Add(strBuf);

            m_ngParameters.m_vcNGParameterStS.Add(ngs);
        }
        /// <summary>
        /// user32 GetDoubleClickTime returns the system double-click interval in milliseconds; it
        /// is used only to set the period of m_Timer2.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetDoubleClickTime();
        // 鼠标按下就响应
        private void listView_NGParameter_MouseDown(object sender, MouseEventArgs e)
        {
            // The first press sets 1 and restarts the timer. A press with Clicks > 1 raises the
            // count to 2, restarting the timer only if it elapsed, so one elapse decides. The button
            // and the position, read again from Control.MousePosition, are stored for the handlers
            // that run later.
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
                m_Timer2.Stop();
                m_Timer2.Start();
            }
            m_MouseButton = e.Button;
            m_PointMouse = listView_NGParameter.PointToClient(Control.MousePosition);

            ListViewItem item = listView_NGParameter.GetItemAt(m_PointMouse.X,m_PointMouse.Y);
            if (item == null)
            {
                m_nMouseDownRow = -1;
                return ;
            }
            m_nMouseDownRow = item.Index;
        }
        /// <summary>
        /// Writes enable flag 1 or 0 to the bound row unless that row is the placeholder, whose
        /// cell stays blank. Editors are then hidden and the list rebuilt in every case, so the
        /// check box disappears after one change. When called with null event args it also hides
        /// the box and returns focus to the list.
        /// </summary>
        private void CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox checkBox = (CheckBox)sender;
                if (checkBox.Tag is ListViewItem.ListViewSubItem &&
                    m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_NGParameter.Items.Count)
                {
                    int nRow = m_btCtrlBindRow;
                    String strText = "";
                    NGParameterSt pWork = m_ngParameters.m_vcNGParameterStS[nRow];
                    if (!pWork.m_bSpaceRow)
                    {
                        if (checkBox.Checked == true)
                        {
                            strText = "√";
                            pWork.m_btEnable = 1;
                            m_bEdited = true;
                        }
                        else
                        {
                            strText = "";
                            pWork.m_btEnable = 0;
                            m_bEdited = true;
                        }
                    }
                    (checkBox.Tag as ListViewItem.ListViewSubItem).Text = strText;
                    if (e == null)
                    {
                        checkBox.Visible = false;
                        listView_NGParameter.Focus();
                    }
                }
            }
            hideDynamicCtrls();
            updateDataList();
        }
        #region 更新列表
        // 更新NG参数列表
        private void updateDataList()
        {
            // Rebuilds every item from the model between BeginUpdate and EndUpdate. Each real
            // entry becomes one item numbered by its model index plus 1. A placeholder entry is
            // drawn by UpdateSpaceDataItem without touching the model; if none is met,
            // AddSpaceDataItem appends one to both. An empty model therefore gains a placeholder
            // as its only entry.
            listView_NGParameter.BeginUpdate();
            listView_NGParameter.Items.Clear();
            if (m_ngParameters.m_vcNGParameterStS.Count <= 0)
            {
                AddSpaceDataItem();
                listView_NGParameter.EndUpdate();
                return;
            }
            String strVarNameTemp = "";
            bool ifAddItem = true;
            for (int i = 0; i < m_ngParameters.m_vcNGParameterStS.Count; i++)
            {
                NGParameterSt ngws = m_ngParameters.m_vcNGParameterStS[i];
                if (!ngws.m_bSpaceRow)
                {

                    ListViewItem dataItem = listView_NGParameter.Items.Add("");
                    String strWork = "";
                    strWork = (i + 1).ToString();
                    dataItem.SubItems.Add(strWork);
                    strWork = "";
                    if (ngws.m_btEnable > 0)
                    {
                        strWork = "√";
                    }
                    dataItem.SubItems.Add(strWork);
                    strWork = new string(ngws.m_vcchName);
                    strVarNameTemp = strWork;
                    dataItem.SubItems.Add(strWork);

                    // The min cell shows the referenced name when the minimum is a variable, and
                    // the number otherwise.
                    if (ngws.bValMinVar)
                    {
                        strWork = new string(ngws.m_vcchMinName);
                        dataItem.SubItems.Add(strWork);
                    }
                    else
                    {
                        // Entries named "UpdateStatus" or "UpdateStus" show their limits in hex,
                        // padded to two digits: 10 shows as "0a" and 255 as "ff". The UInt32 cast
                        // drops any fraction first.
                        if (strVarNameTemp.Equals("UpdateStatus")|| strVarNameTemp.Equals("UpdateStus"))
                        {
                            strWork = "";
                            strWork = Convert.ToString((UInt32)ngws.fValueMin, 16).PadLeft(2, '0');
                        }
                        else
                        {
                            strWork = Convert.ToString(ngws.fValueMin);
                        }
                        dataItem.SubItems.Add(strWork);
                    }

                    if (ngws.bValMaxVar)
                    {
                        strWork = new string(ngws.m_vcchMaxName);
                        dataItem.SubItems.Add(strWork);
                    }
                    else
                    {
                        if (strVarNameTemp.Equals("UpdateStatus") || strVarNameTemp.Equals("UpdateStus"))
                        {
                            strWork = "";
                            strWork = Convert.ToString((UInt32)ngws.fValueMax, 16).PadLeft(2, '0');
                        }
                        else
                        if (nEmptyVal == (int)ngws.fValueMax)
                        {
                            strWork = "";
                        }
                        else
                        {
                            strWork = Convert.ToString(ngws.fValueMax);
                        }
                        dataItem.SubItems.Add(strWork);
                    }
                    strWork = new string(ngws.m_vcNGCode);
                    dataItem.SubItems.Add(strWork);
                }
                else
                {
                    // The placeholder is drawn without adding a model entry, and ifAddItem then
                    // stops a second placeholder from being appended.
                    UpdateSpaceDataItem();
                    ifAddItem = false;
                }
                
            }
            if (ifAddItem)
            {
                AddSpaceDataItem();
            }
            listView_NGParameter.EndUpdate();
        }
        // 更新空行显示内容
        private void UpdateSpaceDataItem()
        {
            // Same layout as AddDataItem, but the model is left as it is. The number is the
            // model's Count, which equals the placeholder's 1-based position when it is last: a
            // model of 4 with the placeholder last shows "4".
            ListViewItem dataItem = listView_NGParameter.Items.Add("");
            String strBuf = "";
            int i = m_ngParameters.m_vcNGParameterStS.Count();
            strBuf = i.ToString();
            dataItem.SubItems.Add(strBuf);
            strBuf = "";
            dataItem.SubItems.Add(strBuf);
            strBuf = "*";
            dataItem.SubItems.Add(strBuf);
            strBuf = "";
            dataItem.SubItems.Add(strBuf);
            dataItem.SubItems.Add(strBuf);
            dataItem.SubItems.Add(strBuf);
        }
        #endregion
    }
}
