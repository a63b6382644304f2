/*
 * Lets the user edit which live values a test screen shows. The form works on its own copy of the
 * caller's RTDataStS and writes it back when the form closes. The constructor copies the entries
 * into m_RTDataSt, and updateDataList rebuilds the ListView from that list, always ending with one
 * blank '*' row for adding. Every edit, move, delete or purge changes m_RTDataSt first, then
 * rebuilds or patches the rows. A one-shot timer delays each mouse press, so a single click
 * (inline editing, selection) can be told from a double click (variable picker). Overlaid
 * TextBoxes and a ComboBox act as cell editors; they share the bound row in m_btCtrlBindRow and
 * the clicked column in m_currClm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;

namespace PridaLix
{
    /// <summary>
    /// A borderless form whose designer content is the ListView and two hidden move buttons. Column
    /// 0 has width zero, so SubItems[n] lines up with column n and with the NEW_COL_* constants.
    /// </summary>
    public class winFormRTDataManager : Form
    {
        /// <summary>
        /// Windows API call that returns the system double-click interval in milliseconds;
        /// initDynamicCtrls uses it as the delay before a pending click is acted on.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetDoubleClickTime();
        /// <summary>
        /// Takes the caller's list, the message and custom-variable sets used for lookups and the
        /// picker dialog, and the channel voltage and current ranges that choose decimal places. It
        /// also takes a mode byte passed on to the picker and a read-only flag that makes every
        /// mouse click do nothing.
        /// </summary>
        public winFormRTDataManager(ref RTDataStS rtViewDataStM, MsgSubPackTAddS msgPackAddS, ConstomVarS addconstomVarS, float fChlRangeMaxVolt, float fChlRangeMaxCurr, byte btSmbusdbcMode, bool bReadOnly = false)
        {
            this.InitializeComponent();
            // Read by Click and DoubleClick, which return at once when it is set, and by Load to
            // disable the move buttons.
            m_bReadOnly = bReadOnly;
            m_MsgPackAddS = msgPackAddS;
            m_btVarDBCMode = btSmbusdbcMode;
            m_addConstomVarS = addconstomVarS;
            // The multi-row selection starts empty; only clicks fill it.
            m_CtrlRTDataSt.m_vcRTDataSt.Clear();
            // Kept so FormClosing can clear this same object and refill it with the edited rows.
            inRTDataStM = rtViewDataStM;

            // Range values read by VoltDataFormateString and CurrDataFormateString to choose how
            // many decimals a new entry gets.
            fChlRangeVolt = fChlRangeMaxVolt;
            fChlRangeCurr = fChlRangeMaxCurr;

            // With nothing to edit, five default entries are built into the caller's list itself,
            // so the loop below copies them like any other entry.
            if (inRTDataStM.m_vcRTDataSt.Count() <= 0)
            {
                CreateDefautRTData();
            }

            //复制一份操作数据
            for (int i = 0; i < inRTDataStM.m_vcRTDataSt.Count(); i++)
            {
                // Field-by-field copy into a new RTDataSt. From here on, edits change m_RTDataSt;
                // the caller's list is cleared and refilled from it only in FormClosing.
                RTDataSt dataSt = new RTDataSt();
                dataSt.dwVarID = inRTDataStM.m_vcRTDataSt[i].dwVarID;
                dataSt.btDataSrc = inRTDataStM.m_vcRTDataSt[i].btDataSrc;
                dataSt.m_vcchName = inRTDataStM.m_vcRTDataSt[i].m_vcchName;
                dataSt.dwTransUnit = inRTDataStM.m_vcRTDataSt[i].dwTransUnit;
                dataSt.m_vcchUnitName = inRTDataStM.m_vcRTDataSt[i].m_vcchUnitName;
                dataSt.m_vcchShortName = inRTDataStM.m_vcRTDataSt[i].m_vcchShortName;
                dataSt.btFixPoint = inRTDataStM.m_vcRTDataSt[i].btFixPoint;
                m_RTDataSt.m_vcRTDataSt.Add(dataSt);
            }

            for (int i = 0; i < inRTDataStM.m_vcRTDataSt.Count(); i++)
            {
                // A second copy with the same fields goes into m_CurrRTDataSt, kept apart from the
                // working list.
                RTDataSt dataSt = new RTDataSt();
                dataSt.dwVarID = inRTDataStM.m_vcRTDataSt[i].dwVarID;
                dataSt.btDataSrc = inRTDataStM.m_vcRTDataSt[i].btDataSrc;
                dataSt.m_vcchName = inRTDataStM.m_vcRTDataSt[i].m_vcchName;
                dataSt.dwTransUnit = inRTDataStM.m_vcRTDataSt[i].dwTransUnit;
                dataSt.m_vcchUnitName = inRTDataStM.m_vcRTDataSt[i].m_vcchUnitName;
                dataSt.m_vcchShortName = inRTDataStM.m_vcRTDataSt[i].m_vcchShortName;
                dataSt.btFixPoint = inRTDataStM.m_vcRTDataSt[i].btFixPoint;
                m_CurrRTDataSt.m_vcRTDataSt.Add(dataSt);
            }
            // Builds the rows now, before Load, so the trailing blank '*' row already exists for
            // the first click.
            updateDataList();
        }
        /// <summary>
        /// Set while a duplicate-name warning from strCtrl_Leave is pending. While it is true,
        /// Click and DoubleClick do nothing, so the name editor keeps focus until strCtrl_Leave
        /// commits a name that is not a duplicate.
        /// </summary>
        public bool bTipsMode = false;

        //共用UI参数控制 注：每一个传入参数可能需要改变不同行多个Control
        static int m_btCtrlBindRow = -1;
        /// <summary>
        /// Modifier state kept by KeyDown and KeyUp on the list. Ctrl makes left clicks toggle rows
        /// in the selection, Shift adds the range from m_lastRow, and either one turns Up and Down
        /// into row moves.
        /// </summary>
        public bool m_bCtrl = false;
        public bool m_bShift = false;
        /// <summary>
        /// Set to true by every change to m_RTDataSt and never cleared here, so it tells whether
        /// anything was edited while the form was open.
        /// </summary>
        public bool m_bEdited = false;

        /// <summary>
        /// Row and column of the last hit. m_currRow can equal the row count when the click fell
        /// just below the last row. It is -1 after a delete or purge, which makes the move buttons
        /// and key actions do nothing until the next click.
        /// </summary>
        private int m_currRow = -1;
        private int m_currClm = -1;
        /// <summary>
        /// Row last highlighted, so its background can be reset when another row is clicked or
        /// reached with the arrow keys; it is also where a Shift range starts.
        /// </summary>
        private int m_lastRow = -1;
        /// <summary>
        /// Pending click count: MouseDown sets 1 or 2, and Timer_Out sets it back to 0 as it takes
        /// it.
        /// </summary>
        public int m_nClick = 0;
        /// <summary>
        /// One-shot timer created in initDynamicCtrls; its expiry decides between the single-click
        /// and double-click paths.
        /// </summary>
        private System.Timers.Timer m_Timer1;

        /// <summary>
        /// Column indexes into the ListView and into each item's SubItems. Column 0 is the
        /// zero-width item text, so index 1 is the row number.
        /// </summary>
        private const int NEW_COL_INDEX = 1;
        private const int NEW_COL_VAR_NAME = 2;
        private const int NEW_COL_VAR_SHORT_NAME = 3;
        private const int NEW_COL_VAR_UNIT = 4;
        private const int NEW_COL_VAR_UNIT_TRAIN = 5;
        private const int NEW_COL_VAL_FORMATE = 6;
        private const int NEW_COL_VAR_COMMENT = 7;

        public bool m_bReadOnly = false;

        /// <summary>
        /// Normal row colour, read from the list in initDynamicCtrls and used to un-highlight rows.
        /// </summary>
        Color m_defRowBackColor;
        /// <summary>
        /// Highlight colour for clicked or selected rows; the next two colours fill the overlaid
        /// text boxes and the combo.
        /// </summary>
        Color m_clkRowBackColor = Color.FromArgb(204, 232, 207);
        Color m_clkTxtBackColor = Color.FromArgb(144, 238, 144);
        Color m_clkCbxBackColor = Color.FromArgb(152, 251, 152);

        /// <summary>
        /// Channel ranges that decide decimal places in the two format helpers.
        /// </summary>
        public float fChlRangeVolt;
        public float fChlRangeCurr;
        //RTDataStS
        RTDataStS inRTDataStM = new RTDataStS();
        /// <summary>
        /// Working list that every edit changes. Its order matches the ListView rows one to one,
        /// including the blank row at the end, so a row index is also an entry index.
        /// </summary>
        RTDataStS m_RTDataSt = new RTDataStS();
        /// <summary>
        /// Entries picked by click, Ctrl-click, Shift-click or right-click; menuItemDel_Click
        /// deletes these from m_RTDataSt.
        /// </summary>
        RTDataStS m_CtrlRTDataSt = new RTDataStS();
        RTDataStS m_CurrRTDataSt = new RTDataStS();

        /// <summary>
        /// Passed unchanged to the variable picker dialog.
        /// </summary>
        byte m_btVarDBCMode=0;
        /// <summary>
        /// Message set handed to the variable picker dialog.
        /// </summary>
        MsgSubPackTAddS m_MsgPackAddS;
        /// <summary>
        /// Variable set used to look up names, IDs, units and comments, and to decide which entries
        /// are purged.
        /// </summary>
        ConstomVarS m_addConstomVarS;

        //控件编辑框  用txt?  cbx？ check? 都重叠在list上方，需要重叠编辑时分别控制
        TextBox txtStrParamName = new TextBox(); //data name  
        /// <summary>
        /// Cell editors, created once. initDynamicCtrls adds them as child controls of the
        /// ListView, and they stay hidden until a click places one over the cell it edits and
        /// stores that SubItem in its Tag.
        /// </summary>
        TextBox txtShortStrName = new TextBox(); //short name 
        TextBox txtStrUnitName = new TextBox();  //unit name
        ComboBox cbxTrans = new ComboBox();      //unit trans
        TextBox txtStrDataFormate = new TextBox(); //data format

        /// <summary>
        /// Labels for the unit conversion choices. The position of a label is the value kept in
        /// dwTransUnit, so reordering this array changes what saved entries show. Example:
        /// dwTransUnit 3 shows '* 1000'.
        /// </summary>
        string[] strUnitList = { "* 1",
                                 "* 10",
                                 "* 100",
                                 "* 1000",
                                 "* 1000 000",
                                 "/ 10",
                                 "/ 100",
                                 "/ 1000",
                                 "/ 1000 000" };

        /// <summary>
        /// Mouse position at press time, in list coordinates. Click and DoubleClick run later from
        /// the timer and read this instead of the current cursor, which may have moved.
        /// </summary>
        Point m_MuseDownList = new Point();
        /// <summary>
        /// Delegate type used to run the click handlers on the form's thread through Invoke.
        /// </summary>
        public delegate void list_DoubleClickInvoke();
        /// <summary>
        /// Button of the last press: a right click opens the context menu, and a right double click
        /// only records row and column.
        /// </summary>
        System.Windows.Forms.MouseButtons m_MouseButton;
        private ListView listView_RTDataList;
        private System.ComponentModel.IContainer components;
        private ImageList imgListHight;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ToolStripMenuItem menuItemDel;
        private ToolStripMenuItem menuItemClearValidVar;
        private ContextMenuStrip menuOnList;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private ColumnHeader columnHeader4;
        private System.Windows.Forms.GroupBox gpbRTData;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        /// <summary>
        /// Hides the first visible editor, checked in the order name, short name, combo, unit,
        /// format, and unbinds the row by setting m_btCtrlBindRow to -1. Only that first one is
        /// hidden per call. Returns true when an editor was visible, false when none was.
        /// </summary>
        private bool hideDynamicCtrls()
        {
            bool bStatus = true;
            // The order of these checks decides which editor is hidden when more than one is
            // showing.
            if (txtStrParamName.Visible)
            {
                txtStrParamName.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtShortStrName.Visible)
            {
                txtShortStrName.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (cbxTrans.Visible)
            {
                cbxTrans.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtStrUnitName.Visible)
            {
                txtStrUnitName.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtStrDataFormate.Visible)
            {
                txtStrDataFormate.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else
            {
                // No editor was visible, so nothing changed and m_btCtrlBindRow keeps its value.
                bStatus = false;
            }
            return bStatus;
        }
        /// <summary>
        /// Called once, from Load. It wires the editors' Leave and KeyPress handlers, sets their
        /// look and length limits, makes them children of the ListView and creates the click timer.
        /// A second call would attach every handler again, so each Leave would commit twice.
        /// </summary>
        private void initDynamicCtrls()
        {
            //txt/cbx ctrls bind to list
            ColumnHeader col = (ColumnHeader)listView_RTDataList.Columns[NEW_COL_VAR_NAME];
            // Starting positions are summed column widths. The name editor sits at x = 168 + 240 =
            // 408 and the short name editor at 648. The unit editor, the combo and the format
            // editor all sit at 816, because columns 4 and 5 have width 0. The edit methods
            // overwrite Bounds from the clicked cell, so these positions only hold until first
            // use.
            int iColX = col.Width;
            int iColW = listView_RTDataList.Columns[NEW_COL_VAR_SHORT_NAME].Width;
            // Top and height are the row height plus 2; the row height comes from the small image
            // list (21 px).
            int iCtrlTop = imgListHight.ImageSize.Height + 2;
            int iCtrlHeight = imgListHight.ImageSize.Height + 2;
            //init strName
            txtStrParamName.Text = "";
            iColW += (int)(col.Width);
            //
            col = (ColumnHeader)listView_RTDataList.Columns[NEW_COL_VAR_NAME];
            iColX = col.Width;
            txtStrParamName.Leave += new System.EventHandler(this.strCtrl_Leave);
            txtStrParamName.Multiline = false;
            // The name box allows 32 characters; the short name and unit boxes allow 7 and the
            // format box 12.
            txtStrParamName.MaxLength = 32;
            txtStrParamName.BorderStyle = BorderStyle.None;
            txtStrParamName.BringToFront();
            txtStrParamName.BackColor = m_clkTxtBackColor;
            txtStrParamName.TextAlign = HorizontalAlignment.Center;
            txtStrParamName.Location = new Point(iColW, iCtrlTop);
            txtStrParamName.Size = new Size(iColX, iCtrlHeight);
            this.listView_RTDataList.Controls.Add(txtStrParamName);
            txtStrParamName.Visible = false;

            //init strShortName
            txtShortStrName.Text = "";
            iColW += (int)(col.Width);
            col = (ColumnHeader)listView_RTDataList.Columns[NEW_COL_VAR_SHORT_NAME];
            iColX = col.Width;
            txtShortStrName.Leave += new System.EventHandler(this.strCtrl_Leave);
            // Short names accept only letters, digits, underscore and backspace, as filtered by
            // itxtstringControl_KeyPress.
            txtShortStrName.KeyPress += new KeyPressEventHandler(this.itxtstringControl_KeyPress);
            txtShortStrName.Multiline = false;
            txtShortStrName.MaxLength = 7;
            txtShortStrName.BorderStyle = BorderStyle.None;
            txtShortStrName.BringToFront();
            txtShortStrName.BackColor = m_clkTxtBackColor;
            txtShortStrName.TextAlign = HorizontalAlignment.Center;
            txtShortStrName.Location = new Point(iColW, iCtrlTop);
            txtShortStrName.Size = new Size(iColX, iCtrlHeight);
            this.listView_RTDataList.Controls.Add(txtShortStrName);
            txtShortStrName.Visible = false;

            //init strUnitName
            txtStrUnitName.Text = "";
            iColW += (int)(col.Width);
            col = (ColumnHeader)listView_RTDataList.Columns[NEW_COL_VAR_UNIT];
            iColX = col.Width;
            txtStrUnitName.Leave += new System.EventHandler(this.strCtrl_Leave);
            txtStrUnitName.Multiline = false;
            txtStrUnitName.MaxLength = 7;
            txtStrUnitName.BorderStyle = BorderStyle.None;
            txtStrUnitName.BringToFront();
            txtStrUnitName.BackColor = m_clkTxtBackColor;
            txtStrUnitName.TextAlign = HorizontalAlignment.Center;
            txtStrUnitName.Location = new Point(iColW, iCtrlTop);
            txtStrUnitName.Size = new Size(iColX, iCtrlHeight);
            this.listView_RTDataList.Controls.Add(txtStrUnitName);
            txtStrUnitName.Visible = false;

            //init Unit Trans
            cbxTrans.Items.Clear();
            cbxTrans.Text = "";
            cbxTrans.BringToFront();
            cbxTrans.BackColor = m_clkCbxBackColor;
            // DropDownList stops free typing, so SelectedIndex is always -1 or a position in
            // strUnitList.
            cbxTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            // Owner draw: cmboxUnitTrans_DrawItem paints each entry in black on white.
            cbxTrans.DrawMode = DrawMode.OwnerDrawFixed;
            cbxTrans.Leave += new System.EventHandler(this.ComboxCtrl_Leave);
            cbxTrans.DrawItem += new DrawItemEventHandler(this.cmboxUnitTrans_DrawItem);
            iColW += (int)(col.Width);
            col = (ColumnHeader)listView_RTDataList.Columns[NEW_COL_VAR_UNIT_TRAIN];
            iColX = col.Width;
            cbxTrans.Location = new Point(iColW, iCtrlTop);
            cbxTrans.Size = new Size(iColX, iCtrlHeight);
            this.listView_RTDataList.Controls.Add(cbxTrans);
            cbxTrans.Visible = false;

            //init Format
            txtStrDataFormate.Text = "";
            iColW += (int)(col.Width);
            col = (ColumnHeader)listView_RTDataList.Columns[NEW_COL_VAL_FORMATE];
            iColX = col.Width;
            txtStrDataFormate.Leave += new System.EventHandler(this.strCtrl_Leave);
            // The format box accepts only '.', '#', '0' and backspace.
            txtStrDataFormate.KeyPress += new KeyPressEventHandler(this.itxtDataFormateControl_KeyPress);
            txtStrDataFormate.Multiline = false;
            txtStrDataFormate.MaxLength = 12;
            txtStrDataFormate.BorderStyle = BorderStyle.None;
            txtStrDataFormate.BringToFront();
            txtStrDataFormate.BackColor = m_clkTxtBackColor;
            txtStrDataFormate.TextAlign = HorizontalAlignment.Center;
            txtStrDataFormate.Location = new Point(iColW, iCtrlTop);
            txtStrDataFormate.Size = new Size(iColX, iCtrlHeight);
            this.listView_RTDataList.Controls.Add(txtStrDataFormate);
            txtStrDataFormate.Visible = false;

            // Read after the list exists, so this is the list's real background.
            m_defRowBackColor = listView_RTDataList.BackColor;

            int nTimer = 0;
            // System double-click interval in ms, used as the wait before a single click is acted
            // on.
            nTimer =  GetDoubleClickTime();
            //
            if (nTimer > 950 || nTimer < 200)
            {
                // Intervals outside 200–950 ms fall back to 450 ms; for example, a system value of
                // 1000 gives 450.
                nTimer = 450;
            }
            
            // One-shot timer. MouseDown restarts it on every first press, and Timer_Out decides
            // after the interval whether a second press came.
            m_Timer1 = new System.Timers.Timer(nTimer);
            m_Timer1.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Out);
            m_Timer1.AutoReset = false; //设置是执行一次（false）还是一直执行(true)；
            // Starting it here makes one Elapsed happen after Load with m_nClick still 0, which
            // does nothing.
            m_Timer1.Enabled = true; //是否执行System.Timers.Timer.Elapsed事件；
        }
        /// <summary>
        /// Lets digits, ASCII letters, underscore and backspace (char 8) through. Every other key
        /// is marked handled, so it never reaches the TextBox.
        /// </summary>
        private void itxtstringControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') ||
                (e.KeyChar >= 'A' && e.KeyChar <= 'Z') ||
                (e.KeyChar >= 'a' && e.KeyChar <= 'z') ||
                e.KeyChar == '_' || e.KeyChar == 8)
            {
                return;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Lets only '.', '#', '0' and backspace through to the format box; everything else is
        /// marked handled.
        /// </summary>
        private void itxtDataFormateControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.' || e.KeyChar == '#' || e.KeyChar == '0' || e.KeyChar == 8)
            {
                return;
            }
            e.Handled = true;  //这里是为了处理用户输入非数字
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the click handlers are
        /// run on the form's thread with Invoke. A count of 2 runs the double-click path and 1 the
        /// single-click path. The count is taken and cleared before the dispatch, so an old value
        /// cannot fire on a later expiry and a click during the handler starts a fresh count.
        /// </summary>
        public void Timer_Out(Object source, System.Timers.ElapsedEventArgs e)
        {
            int nClick = System.Threading.Interlocked.Exchange(ref m_nClick, 0);
            if (nClick == 2)
            {
                this.Invoke(new list_DoubleClickInvoke(listView_RTDataList_DoubleClick));
            }
            else if (nClick == 1)
            {
                this.Invoke(new list_DoubleClickInvoke(listView_RTDataList_Click));
            }
        }
        /// <summary>
        /// A first press sets the count to 1 and restarts the timer. A second press within the
        /// system interval reports Clicks &gt; 1 and raises the count to 2, without restarting a
        /// running timer, so one timer expiry handles the pair as a double click.
        /// </summary>
        private void listView_RTDataList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks > 1)
            {
                m_nClick = 2;
                if (!m_Timer1.Enabled)
                {
                    m_Timer1.Start();
                }
            }
            else
            {
                m_nClick = 1;
                m_Timer1.Stop();
                m_Timer1.Start();
            }
            m_MouseButton = e.Button;
            // The screen cursor position is converted to list coordinates and saved for the
            // delayed handlers.
            m_MuseDownList = this.listView_RTDataList.PointToClient(Control.MousePosition);
        }
        /// <summary>
        /// Creates the editors and the timer, applies read-only, and replaces the designer's column
        /// and menu texts with strings in the current language.
        /// </summary>
        private void winRTDataListManager_Load(object sender, System.EventArgs e)
        {
            initDynamicCtrls();
            if (m_bReadOnly)
            {
                btnMoveUp.Enabled = false;
                btnMoveDown.Enabled = false;
            }
            // Column 0 keeps no caption; columns 1 to 7 follow the NEW_COL_* order.
            this.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataShowSet);
            this.listView_RTDataList.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataIndex);
            this.listView_RTDataList.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataName);
            this.listView_RTDataList.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataShortName);
            this.listView_RTDataList.Columns[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataUnit);
            this.listView_RTDataList.Columns[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataUnitTrans);
            this.listView_RTDataList.Columns[6].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataPrecisionFormate);
            this.listView_RTDataList.Columns[7].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomComment); 
            menuOnList.Items[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_DeleteData);
            menuOnList.Items[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_ClearInvalid);
        }
        /// <summary>
        /// Delayed double-click handler. It finds the row and column under the saved press point
        /// and, for a left double click on an existing row's name cell, opens the variable picker.
        /// It also moves the row highlight.
        /// </summary>
        private void listView_RTDataList_DoubleClick()
        {
            if (m_bReadOnly)
            {
                return;
            }
            //
            if (bTipsMode)
            {
                return;
            }
            //每次操作前重置动态控件
            bool bHideCtrl = false;
            // Any open editor is closed before the new hit is handled; the return value is not
            // used further.
            bHideCtrl = hideDynamicCtrls();

            Point dClickPot = m_MuseDownList; //鼠标相对列表控件坐标
            // HitTest returns no item over the blank space below the rows.
            ListViewItem selectedItem = this.listView_RTDataList.HitTest(dClickPot).Item;
            if (selectedItem != null)
            {
                m_currRow = this.listView_RTDataList.Items.IndexOf(selectedItem);
            }
            else
            {
                //对于空白区域， 得到第一个可能存在的空白空间item--如果空白空间高度大于行高，按行高计算
                ListView curView = this.listView_RTDataList;
                int startMarginY = curView.Margin.Top + (curView.Columns[0].ImageList.ImageSize.Height);
                if (this.listView_RTDataList.Items.Count == 0)
                {
                    // Empty list: treat the hit as row 0 so the blank row is created below.
                    m_currRow = 0;
                }
                else
                {
                    // Rough bottom of the blank area: (count + 2) rows of 21 px, plus 12. Example:
                    // with 3 items the limit is 5 × 21 + 12 = 117. A click at Y 100 maps to row 3,
                    // one past the last row, which the later branches leave alone; a click at Y
                    // 130 returns.
                    int lvItemMax = (this.listView_RTDataList.Items.Count + 2) * curView.Columns[0].ImageList.ImageSize.Height + 4 + 5 + 3;
                    if (dClickPot.Y < lvItemMax)
                    {
                        m_currRow = this.listView_RTDataList.Items.Count;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // Finds the column by adding widths from the left until they pass the X position.
            // Example: for X 300 the sums are 0, 80, then 80 + 240 = 320 > 300, which gives column
            // 2, the name column. Zero-width columns are never chosen.
            int tempW = 0;
            int clkClm = 0;
            for (clkClm = 0; clkClm < listView_RTDataList.Columns.Count; clkClm++)
            {
                tempW += listView_RTDataList.Columns[clkClm].Width;
                if (tempW > dClickPot.X)
                {
                    break;
                }
            }
            // The X position is right of every column.
            if (clkClm >= listView_RTDataList.Columns.Count)
            {
                return;
            }

            m_currClm = clkClm;

            // A right double click only records row and column.
            if (m_MouseButton == MouseButtons.Right)
            {
                return;
            }

            //数据集点击，没数据时生成所有list item
            if (this.listView_RTDataList.Items.Count <= 0)
            {
                // No rows at all: create the blank '*' row instead of editing.
                ListViewItem dataItem = this.listView_RTDataList.Items.Add("");
                AddDataItem(dataItem);
            }
            else
            {
                //超出数据时
                if (m_currRow < listView_RTDataList.Items.Count)
                {
                    // Only existing rows are handled. m_btCtrlBindRow records which row the picker
                    // result belongs to.
                    ListViewItem.ListViewSubItem clkItemSub = listView_RTDataList.Items[m_currRow].SubItems[m_currClm];
                    m_btCtrlBindRow = m_currRow;
                    if (m_currClm == NEW_COL_VAR_NAME)
                    {
                        // Only the name column opens the picker; other columns are just
                        // highlighted.
                        selectStrParamNameItem(clkItemSub);
                    }

                    for (int i = 0; i < listView_RTDataList.Items[m_currRow].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[m_currRow].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                } //超出数据时
            }
            // Un-highlight the row highlighted before, when the hit moved to another existing row.
            if (m_lastRow >= 0 && m_lastRow != m_currRow
                && m_lastRow < listView_RTDataList.Items.Count)
            {
                //其它变颜色行需要返回
                for (int i = 0; i < listView_RTDataList.Items[m_lastRow].SubItems.Count; i++)
                {
                    listView_RTDataList.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                }
            }
            m_lastRow = m_currRow;
        }
        /// <summary>
        /// Delayed single-click handler. It finds row and column the same way as DoubleClick. A
        /// right click opens the context menu; a left click opens the inline editor for the clicked
        /// cell. Both then highlight the row and update the selection set.
        /// </summary>
        private void listView_RTDataList_Click()
        {
            if (m_bReadOnly)
            {
                return;
            }
            if (bTipsMode)
            {
                return;
            }

            Point clickPot = m_MuseDownList; //鼠标相对列表控件坐标
            // Same hit logic as DoubleClick, including the mapping of the blank area just below
            // the rows to one past the last row.
            ListViewItem selectedItem = this.listView_RTDataList.HitTest(m_MuseDownList).Item;
            if (selectedItem != null)
            {
                m_currRow = this.listView_RTDataList.Items.IndexOf(selectedItem);
            }
            else
            {
                //对于空白区域， 得到第一个可能存在的空白空间item--如果空白空间高度大于行高，按行高计算
                ListView curView = this.listView_RTDataList;
                int startMarginY = curView.Margin.Top + (curView.Columns[0].ImageList.ImageSize.Height);
                if (this.listView_RTDataList.Items.Count == 0)
                {
                    m_currRow = 0;
                }
                else
                {
                    int lvItemMax = (this.listView_RTDataList.Items.Count + 2) * curView.Columns[0].ImageList.ImageSize.Height + 4 + 5 + 3;
                    if (clickPot.Y < lvItemMax)
                    {
                        m_currRow = this.listView_RTDataList.Items.Count;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            int tempW = 0;
            int clkClm = 0;
            for (clkClm = 0; clkClm < listView_RTDataList.Columns.Count; clkClm++)
            {
                tempW += listView_RTDataList.Columns[clkClm].Width;
                if (tempW > clickPot.X)
                {
                    break;
                }
            }
            if (clkClm >= listView_RTDataList.Columns.Count)
            {
                return;
            }

            m_currClm = clkClm;

            //数据集点击，没数据时生成所有list item
            if (this.listView_RTDataList.Items.Count <= 0)
            {
                ListViewItem dataItem = this.listView_RTDataList.Items.Add("");
                AddDataItem(dataItem);
            }
            else
            {
                if (m_currRow < listView_RTDataList.Items.Count)
                {
                    if (m_MouseButton == MouseButtons.Right)
                    {
                        // Right click on a row: show both menu items at the press point, highlight
                        // the row and add it to the selection without toggling it.
                        menuOnList.Items[0].Visible = true;
                        menuOnList.Items[1].Visible = true;
                        menuOnList.Show(this.listView_RTDataList, clickPot.X, clickPot.Y);
                        for (int i = 0; i < listView_RTDataList.Items[m_currRow].SubItems.Count; i++)
                        {
                            listView_RTDataList.Items[m_currRow].SubItems[i].BackColor = m_clkRowBackColor;
                        }
                        //right记录的copy仅记录，前面没有copy操作更新测试，要放在前部

                        bRightCopyCtrlRecordDataSts(m_currRow);
                    }
                    else //左右检验
                    {
                        // Without Ctrl the rows are rebuilt, which drops every other highlight so
                        // only this row ends up marked; with Ctrl, earlier highlights stay.
                        if (!m_bCtrl)
                        {
                            updateDataList();
                        }

                        //
                        ListViewItem.ListViewSubItem clkItemSub = listView_RTDataList.Items[m_currRow].SubItems[m_currClm];
                        // Binds the editor that opens below to this row, so its Leave handler
                        // writes into the right entry.
                        m_btCtrlBindRow = m_currRow;
                        if (m_currClm == NEW_COL_VAR_NAME)
                        {
                            // The name cell can be typed in only for names that begin 'AuxVolt_',
                            // 'AuxTemp_' or 'AuxPressure_'; other names change only through the
                            // picker on double click. Example: 'AuxTemp_3' has 9 characters and
                            // its first 8 match 'AuxTemp_', so the editor opens. 'AuxPress1'
                            // matches 8 characters but is shorter than 12, so it does not.
                            bool bIsEditAuxVar = false;
                            string strPreSixChar = "";
                            string strDataName = clkItemSub.Text;
                            if (strDataName.Length >= 8)
                            {
                                strPreSixChar = strDataName.Substring(0, 8);
                                if (strPreSixChar.Equals("AuxVolt_"))
                                {
                                    bIsEditAuxVar = true;
                                }
                                else if (strPreSixChar.Equals("AuxTemp_"))
                                {
                                    bIsEditAuxVar = true;
                                }
                                else if (strPreSixChar.Equals("AuxPress") && strDataName.Length >= 12 && strDataName.Substring(0, 12).Equals("AuxPressure_"))
                                {
                                    bIsEditAuxVar = true;
                                }
                            }
                            if (bIsEditAuxVar)
                            {
                                editStrParamNameItem(clkItemSub);
                            }
                        }
                        else if (m_currClm > NEW_COL_VAR_NAME)
                        {
                            // The blank row's name is '*'. Its other cells cannot be edited until
                            // a variable is picked for it.
                            if (listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAR_NAME].Text.Equals("*"))
                            {
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataInsertFullRow));
                                return;
                            }
                            if (m_currClm == NEW_COL_VAR_SHORT_NAME)
                            {
                                editStrParamShortNameItem(clkItemSub);
                            }
                            else if (m_currClm == NEW_COL_VAR_UNIT)
                            {
                                editStrParamUnitNameItem(clkItemSub);
                            }
                            else if (m_currClm == NEW_COL_VAR_UNIT_TRAIN)
                            {
                                editStrTransUnitItem(clkItemSub);
                            }
                            else if (m_currClm == NEW_COL_VAL_FORMATE)
                            {
                                editStrDataFormateItem(clkItemSub);
                            }
                        }

                        // The row is highlighted before the selection update because a Ctrl toggle
                        // may set this row back to the default colour.
                        for (int i = 0; i < listView_RTDataList.Items[m_currRow].SubItems.Count; i++)
                        {
                            listView_RTDataList.Items[m_currRow].SubItems[i].BackColor = m_clkRowBackColor;
                        }
                        //copy的记录要放在后面，前面copy操作更新测试
                        bCopyCtrlRecordDataSts(m_currRow);
                    }
                }
            }

            // The old row's colour is reset only on a plain click; with Shift or Ctrl, earlier
            // rows stay highlighted as part of the selection.
            if (m_lastRow >= 0 && !m_bShift && m_lastRow != m_currRow
                            && m_lastRow < listView_RTDataList.Items.Count)
            {
                if (!m_bCtrl)
                {
                    //其它变颜色行需要返回
                    for (int i = 0; i < listView_RTDataList.Items[m_lastRow].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                    }
                }
            }
            // This row becomes the start of the next Shift range.
            m_lastRow = m_currRow;
        }
        /// <summary>
        /// Appends a blank '*' row to both the ListView and m_RTDataSt.
        /// </summary>
        private void AddSpaceDataItem()
        {
            ListViewItem dataItem = this.listView_RTDataList.Items.Add("");
            AddDataItem(dataItem);
        }
        /// <summary>
        /// Fills a new item as the blank row, with number Count + 1, name '*', and the other cells
        /// empty, 8 cells in all. It then appends a matching RTDataSt with m_bSpaceRow set. The
        /// number is taken before the add, so with 4 entries the row shows 5.
        /// </summary>
        private void AddDataItem(ListViewItem dataItem)
        {
            RTDataSt dataSt = new RTDataSt();
            string strItemText = "";
            dataSt.m_bSpaceRow = true;

            //序号
            strItemText = (m_RTDataSt.m_vcRTDataSt.Count + 1).ToString();
            dataItem.SubItems.Add(strItemText);
            //名称 '*
            strItemText = "*";
            dataSt.m_vcchName = strItemText.ToArray();
            dataItem.SubItems.Add(strItemText);
            //简称
            strItemText = "";
            dataItem.SubItems.Add(strItemText);
            //单位
            strItemText = "";
            dataItem.SubItems.Add(strItemText);
            //转换
            strItemText = "";
            dataItem.SubItems.Add(strItemText);
            //格式
            strItemText = "";
            dataItem.SubItems.Add(strItemText);
            //描述
            strItemText = "";
            dataItem.SubItems.Add(strItemText);
            //新加入项
            m_RTDataSt.m_vcRTDataSt.Add(dataSt);
        }
        /// <summary>
        /// Paints each drop-down entry as black text on white. e.Index is -1 when there is no item
        /// to draw, and that call paints nothing.
        /// </summary>
        private void cmboxUnitTrans_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxTrans.Items.Count > 0)
            {
                Color bkColor = Color.White;
                Color fColor = Color.Black;
                if (e.Index < 0)
                {
                    return;
                }
                using (SolidBrush bkBrush = new SolidBrush(bkColor), fBrush = new SolidBrush(fColor))
                {
                    e.Graphics.FillRectangle(bkBrush, e.Bounds);
                    e.Graphics.DrawString(cbxTrans.Items[e.Index].ToString(), e.Font, fBrush, e.Bounds);
                }
            }
        }
        /// <summary>
        /// Stores the chosen conversion in the bound row: the index goes to dwTransUnit and its
        /// label to the cell held in Tag. Nothing is stored while no item is selected or no row is
        /// bound. The combo is cleared and hidden, and focus returns to the list, only when e is
        /// null.
        /// </summary>
        private void ComboxCtrl_Leave(object sender, System.EventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox curCtrl = (ComboBox)sender;
                if (curCtrl.Tag is ListViewItem.ListViewSubItem && (m_btCtrlBindRow >= 0
                            && m_btCtrlBindRow < this.listView_RTDataList.Items.Count))
                {
                    int nCurSel = m_btCtrlBindRow;
                    if (curCtrl.SelectedIndex >= 0)
                    {
                        string strIndexShow = "";
                        int nIndex = cbxTrans.SelectedIndex;
                        // dwTransUnit is the position in strUnitList, which getStrUnitByIndex and
                        // updateDataList turn back into a label.
                        m_RTDataSt.m_vcRTDataSt[nCurSel].dwTransUnit = (uint)curCtrl.SelectedIndex;
                        strIndexShow = getStrUnitByIndex(curCtrl.SelectedIndex);
                        (curCtrl.Tag as ListViewItem.ListViewSubItem).Text = strIndexShow;
                    }
                    if (e == null)
                    {
                        curCtrl.Items.Clear();
                        curCtrl.Visible = false;
                        listView_RTDataList.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Maps a dwTransUnit index to its label; anything above 8 gives an empty string. Example:
        /// 5 gives '/ 10'.
        /// </summary>
        private string getStrUnitByIndex(int nIndex)
        {
            string strIndex = "";
            if (nIndex > 8)
            {
                return strIndex;
            }
            strIndex = strUnitList[nIndex];
            return strIndex;
        }
        /// <summary>
        /// Commits the trimmed text of whichever TextBox lost focus to the bound row. It branches
        /// on m_currClm, the last clicked column, so the column must not change while an editor is
        /// open. The name branch looks the variable up and fills short name, unit, format and
        /// comment. The short name and unit branches cut the text to 8 characters, and the format
        /// branch derives the decimal count. Except after a duplicate name, the trimmed text ends
        /// up in the cell held in Tag.
        /// </summary>
        private void strCtrl_Leave(object sender, System.EventArgs e)
        {
            TextBox curCtrl = (TextBox)sender;
            if (curCtrl.Tag is ListViewItem.ListViewSubItem && (m_btCtrlBindRow >= 0
                            && m_btCtrlBindRow < this.listView_RTDataList.Items.Count))
            {
                int nCurrSel = m_btCtrlBindRow;
                string strRealValue = curCtrl.Text;
                strRealValue = strRealValue.Trim();
                // Keep the row highlighted while its value is committed.
                for (int i = 0; i < listView_RTDataList.Items[nCurrSel].SubItems.Count; i++)
                {
                    listView_RTDataList.Items[nCurrSel].SubItems[i].BackColor = m_clkRowBackColor;
                }

                // The entry at the same index as the list row.
                RTDataSt selDataSt = m_RTDataSt.m_vcRTDataSt[nCurrSel];

                if (m_currClm == NEW_COL_VAR_NAME)
                {
                    string strSName = "";
                    string strUnitName = "";

                    // An empty name changes nothing in the entry; only the cell is cleared at the
                    // end.
                    if (!strRealValue.Equals(""))
                    {
                        ConstomVar selConstomVar = new ConstomVar();
                        selConstomVar = m_addConstomVarS.gGetConstomVarByName(strRealValue);
                        if (selConstomVar != null)
                        {
                            string strInListErr = "";
                            // Duplicate name in another row: focus goes back to the name box and
                            // the message shows only once. bTipsMode stays true, blocking clicks,
                            // until a name that is not a duplicate commits.
                            if (VarIsInList((new string(selConstomVar.m_vcchName)), nCurrSel, ref strInListErr))
                            {
                                txtStrParamName.Focus();
                                if (!bTipsMode)
                                {
                                    MessageBox.Show(strInListErr);
                                }
                                bTipsMode = true;
                                return;
                            }
                            bTipsMode = false;

                            uint dwCurrVID = 0;
                            dwCurrVID = m_addConstomVarS.gGetVarID(new string(selConstomVar.m_vcchName));
                            selDataSt.dwVarID = dwCurrVID;
                            // Source 1 is the kind of entry that ClearValidVar checks against
                            // m_addConstomVarS.
                            selDataSt.btDataSrc = 1;
                            selDataSt.m_vcchName = (new string(selConstomVar.m_vcchName)).ToArray();
                            m_bEdited = true;

                            strSName = new string(selConstomVar.m_vcchName);
                            // The default short name is the first 7 characters of the variable
                            // name; for example, 'Temperature' gives 'Tempera'.
                            if (strSName.Length > 7)
                            {
                                strSName = strSName.Substring(0, 7);
                            }
                            selDataSt.m_vcchShortName = strSName.ToArray();

                            strUnitName = new string(selConstomVar.m_vcchUnit);
                            // A unit of 'None' is shown as empty.
                            if (strUnitName.Equals("None")) //synergy
                            {
                                strUnitName = "";
                            }
                            // Filling the last row, which is the blank row, turns it into a real
                            // entry and appends a new blank row, so one is always available.
                            if (m_currRow == m_RTDataSt.m_vcRTDataSt.Count - 1)
                            {
                                selDataSt.m_bSpaceRow = false;
                                AddSpaceDataItem();
                            }

                            selDataSt.m_vcchUnitName = strUnitName.ToArray();

                            selDataSt.m_vcchName = strRealValue.ToArray();

                            listView_RTDataList.Items[m_currRow].SubItems[m_currClm].Text = strRealValue;
                            // Each cell is written only if the item has that many subitems.
                            if (listView_RTDataList.Items[m_currRow].SubItems.Count > 3)
                            {
                                listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAR_SHORT_NAME].Text = strSName;
                            }
                            if (listView_RTDataList.Items[m_currRow].SubItems.Count > 4)
                            {
                                listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAR_UNIT].Text = strUnitName;
                            }

                            // Default decimals: the two range-based IDs get them from the channel
                            // range helpers, and other float and double values get 5. Three IDs
                            // get time formats, and everything else gets '###' and no decimals.
                            string strFormat = "###";
                            selDataSt.btFixPoint = 0;
                            if (selConstomVar.m_btValueType == TagValueType.eValue_float
             || selConstomVar.m_btValueType == TagValueType.eValue_double)
                            {
                                if (selConstomVar.m_dwVarID == 24117283u)
                                {
                                    strFormat = CurrDataFormateString(ref selDataSt.btFixPoint);
                                }
                                else if (selConstomVar.m_dwVarID == 24117284u)
                                {
                                    strFormat = VoltDataFormateString(ref selDataSt.btFixPoint);
                                }
                                else
                                {
                                    selDataSt.btFixPoint = 5; //默认保存5位
                                    strFormat = "###.00000";
                                }
                            }
                            else if (selConstomVar.m_dwVarID == 22020112u
             || selConstomVar.m_dwVarID == 22020114u)
                            {
                                strFormat = "hh:mm:ss";
                            }
                            else if (selConstomVar.m_dwVarID == 22020116u)
                            {
                                strFormat = "yyyy-mm-dd hh:mm:ss";
                            }

                            if (listView_RTDataList.Items[m_currRow].SubItems.Count > 6)
                            {
                                listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAL_FORMATE].Text = strFormat;
                            }
                            if (listView_RTDataList.Items[m_currRow].SubItems.Count > 7)
                            {
                                // The comment cell shows the entered name.
                                listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAR_COMMENT].Text = strRealValue;
                            }
                            hideDynamicCtrls();
                        }
                        else
                        {
                            // Unknown name: a message is shown and the typed text is still written
                            // to the cell below, while the entry keeps its earlier name.
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                        }
                    }
                }
                else if (m_currClm == NEW_COL_VAR_SHORT_NAME)
                {
                    // Short names are cut to 8 characters; the box itself allows only 7.
                    if (strRealValue.Length > 8)
                    {
                        strRealValue = strRealValue.Substring(0, 8);
                    }
                    selDataSt.m_vcchShortName = strRealValue.ToArray();
                    m_bEdited = true;
                    curCtrl.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else if (m_currClm == NEW_COL_VAR_UNIT)
                {
                    if (strRealValue.Length > 8)
                    {
                        strRealValue = strRealValue.Substring(0, 8);
                    }
                    selDataSt.m_vcchUnitName = strRealValue.ToArray();
                    m_bEdited = true;
                    curCtrl.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else if (m_currClm == NEW_COL_VAL_FORMATE)
                {
                    // A format with more than one '.' sets the decimals to 0 and shows an error,
                    // but the text still goes to the cell.
                    if (!bFixPointValid(strRealValue))
                    {
                        selDataSt.btFixPoint = 0;
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataFixPointFormatError));
                    }
                    else
                    {
                        // Example: '###.000' gives 3.
                        selDataSt.btFixPoint = (byte)PosFixPoint(strRealValue);
                    }
                    m_bEdited = true;
                    curCtrl.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                (curCtrl.Tag as ListViewItem.ListViewSubItem).Text = strRealValue;
            }
        }
        /// <summary>
        /// True when the text has no '.' or exactly one, because IndexOf and LastIndexOf then
        /// agree: both -1, or both the same position. Example: '##.0.0' gives 2 and 4, so false.
        /// </summary>
        private bool bFixPointValid(string strFixPoint)
        {
            bool bFixSta = false;
            int nLastPos = 0;

            int nPos = strFixPoint.IndexOf(".");
            nLastPos = strFixPoint.LastIndexOf(".");

            if (nPos == nLastPos)
            {
                bFixSta = true;
            }

            return bFixSta;
        }
        /// <summary>
        /// Counts the characters after the first '.'. Example: '###.00' has '.' at 3 and length 6,
        /// which gives 2. A leading '.' (position 0) or no '.' gives 0.
        /// </summary>
        private int PosFixPoint(string strFixPoint)
        {
            int nFixPoint = 0;
            int nPos = strFixPoint.IndexOf(".");
            if (nPos > 0)
            {
                nFixPoint = strFixPoint.Length - nPos - 1;
            }
            else
            {
                nFixPoint = 0;
            }
            return nFixPoint;
        }
        /// <summary>
        /// Places the name TextBox over the clicked cell, 2 px in from the left and 5 px down. It
        /// binds the cell through Tag and takes focus, so its Leave will commit.
        /// </summary>
        private void editStrParamNameItem(ListViewItem.ListViewSubItem subItem)
        {
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                txtStrParamName.Bounds = new Rectangle(subItemRect.Left + 2, subItemRect.Top + 5,
                                            subItemRect.Width - 3, subItemRect.Height - 3);
                txtStrParamName.BorderStyle = BorderStyle.None;
                txtStrParamName.Text = subItem.Text;
                txtStrParamName.Visible = true;
                Misc.BringToFrontOfList(txtStrParamName);
                txtStrParamName.Tag = subItem;
                txtStrParamName.Select();
                txtStrParamName.Focus();
            }
        }
        /// <summary>
        /// Opens the variable picker for the clicked row and fills the row from the choice. A plain
        /// choice (mode 1) is rejected if another row already has that name. Otherwise the cells
        /// are set when the row has all 8, the entry gets ID, source 1, name, a 7-character short
        /// name and the unit, and a blank row is appended if this was the last row. Mode 2 only
        /// shows a message. An auxiliary choice puts its name in the cell and opens the inline name
        /// editor, so it commits through strCtrl_Leave.
        /// </summary>
        private void selectStrParamNameItem(ListViewItem.ListViewSubItem subItem)
        {
            ConstomVar by = new ConstomVar();
            String strName = ""; String strInMsg = "";
            RTDataSt rSt = m_RTDataSt.m_vcRTDataSt[m_currRow];

            winFromSelConstom frConstomSel = new winFromSelConstom(m_MsgPackAddS, m_addConstomVarS,m_btVarDBCMode,3);
            frConstomSel.StartPosition = FormStartPosition.CenterParent;
            if (frConstomSel.ShowDialog() == DialogResult.OK && frConstomSel.m_bSelSta)
            {
                if (!frConstomSel.m_bAuxVar)
                {
                    if (frConstomSel.m_btMode == 1)
                    {
                        String strUnit = "";
                        String strComment = "";

                        by = frConstomSel.m_ConstomSel; //一定能选到

                        if (VarIsInList((new String(by.m_vcchName)), m_currRow, ref strInMsg))
                        {
                            MessageBox.Show(strInMsg);
                            return;
                        }

                        // Rows built by AddDataItem or updateDataList have 8 cells, so this is the
                        // usual branch; with fewer cells the name is only appended as a new cell.
                        if (listView_RTDataList.Items[m_currRow].SubItems.Count > 7)
                        {
                            listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAR_NAME].Text = new string(by.m_vcchName);
                            strName = new String(by.m_vcchName);
                            if (strName.Length > 7)
                            {
                                strName = strName.Substring(0, 7);
                            }
                            listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAR_SHORT_NAME].Text = strName;
                            strUnit = new String(by.m_vcchUnit);
                            if (strUnit.Equals("None")) //synergy
                            {
                                strUnit = "";
                            }
                            listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAR_UNIT].Text = strUnit;

                            string strFormat = "###";
                            rSt.btFixPoint = 0;
                            if (by.m_btValueType == TagValueType.eValue_float
             || by.m_btValueType == TagValueType.eValue_double)
                            {
                                if (by.m_dwVarID == 24117283u)
                                {
                                    // The format helpers also set the entry's decimal count
                                    // through ref.
                                    strFormat = CurrDataFormateString(ref rSt.btFixPoint);
                                }
                                else if (by.m_dwVarID == 24117284u)
                                {
                                    strFormat = VoltDataFormateString(ref rSt.btFixPoint);
                                }
                                else
                                {
                                    rSt.btFixPoint = 5; //默认保存5位
                                    strFormat = "###.00000";
                                }
                            }
                            else if (by.m_dwVarID == 22020112u
             || by.m_dwVarID == 22020114u)
                            {
                                strFormat = "hh:mm:ss";
                            }
                            else if (by.m_dwVarID == 22020116u)
                            {
                                strFormat = "yyyy-mm-dd hh:mm:ss";
                            }

                            // Format cell text for the chosen variable; the same rules as in
                            // strCtrl_Leave decide it.
                            listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAL_FORMATE].Text = strFormat;

                            strComment = new String(by.m_vcchComment);
                            // Unlike inline entry, the picker fills the comment cell with the
                            // variable's own comment.
                            listView_RTDataList.Items[m_currRow].SubItems[NEW_COL_VAR_COMMENT].Text = strComment;
                        }
                        else
                        {
                            listView_RTDataList.Items[m_currRow].SubItems.Add((new String(by.m_vcchName)));
                        }

                        uint dwCurrVID = 0;
                        dwCurrVID = m_addConstomVarS.gGetVarID(new string(by.m_vcchName));
                        rSt.dwVarID = dwCurrVID;
                        rSt.btDataSrc = 1;
                        rSt.m_vcchName = (new string(by.m_vcchName)).ToArray();
                        m_bEdited = true;

                        //不加说明，默认用name
                        strName = new String(by.m_vcchName);
                        if (strName.Length > 7)
                        {
                            strName = strName.Substring(0, 7);
                        }
                        rSt.m_vcchShortName = strName.ToArray();    //strName

                        strUnit = new String(by.m_vcchUnit);
                        if (strUnit.Equals("None")) //synergy
                        {
                            strUnit = "";
                        }
                        // Same rule as in strCtrl_Leave: picking into the blank last row turns it
                        // into an entry and appends a new blank row.
                        if (m_currRow == m_RTDataSt.m_vcRTDataSt.Count - 1)
                        {
                            rSt.m_bSpaceRow = false;
                            AddSpaceDataItem();
                        }

                        rSt.m_vcchUnitName = strUnit.ToArray();
                    }
                    else if (frConstomSel.m_btMode == 2)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataNotIncludeDBCFile));
                    }
                }
                else
                {
                    // The auxiliary name is shown first and then completed in the inline editor.
                    subItem.Text = frConstomSel.strAuxName;
                    editStrParamNameItem(subItem);
                }
            }
        }
        /// <summary>
        /// Same placement as editStrParamNameItem, for the short name box.
        /// </summary>
        private void editStrParamShortNameItem(ListViewItem.ListViewSubItem subItem)
        {
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                txtShortStrName.Bounds = new Rectangle(subItemRect.Left + 2, subItemRect.Top + 5,
                                          subItemRect.Width - 3, subItemRect.Height - 3);
                txtShortStrName.BorderStyle = BorderStyle.None;
                txtShortStrName.Text = subItem.Text;
                txtShortStrName.Visible = true;
                Misc.BringToFrontOfList(txtShortStrName);
                txtShortStrName.Tag = subItem;
                txtShortStrName.Select();
                txtShortStrName.Focus();
            }
        }
        /// <summary>
        /// Same placement, for the unit box.
        /// </summary>
        private void editStrParamUnitNameItem(ListViewItem.ListViewSubItem subItem)
        {
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                txtStrUnitName.Bounds = new Rectangle(subItemRect.Left + 2, subItemRect.Top + 5,
                                          subItemRect.Width - 3, subItemRect.Height - 3);
                txtStrUnitName.BorderStyle = BorderStyle.None;
                txtStrUnitName.Text = subItem.Text;
                txtStrUnitName.Visible = true;
                Misc.BringToFrontOfList(txtStrUnitName);
                txtStrUnitName.Tag = subItem;
                txtStrUnitName.Select();
                txtStrUnitName.Focus();
            }
        }
        /// <summary>
        /// Same placement, for the format box.
        /// </summary>
        private void editStrDataFormateItem(ListViewItem.ListViewSubItem subItem)
        {
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                txtStrDataFormate.Bounds = new Rectangle(subItemRect.Left + 2, subItemRect.Top + 5,
                                          subItemRect.Width - 3, subItemRect.Height - 3);

                txtStrDataFormate.BorderStyle = BorderStyle.None;
                txtStrDataFormate.Text = subItem.Text;
                txtStrDataFormate.Visible = true;
                Misc.BringToFrontOfList(txtStrDataFormate);
                txtStrDataFormate.Tag = subItem;
                txtStrDataFormate.Select();
                txtStrDataFormate.Focus();
            }
        }
        /// <summary>
        /// Refills the combo with every label on each call, then places it over the cell 1 px left
        /// and up and binds the cell through Tag. ComboxCtrl_Leave stores a selection.
        /// </summary>
        private void editStrTransUnitItem(ListViewItem.ListViewSubItem subItem)
        {
            cbxTrans.Items.Clear();
            for (int i = 0; i < this.strUnitList.Length; i++)
            {
                cbxTrans.Items.Add(strUnitList[i]);
            }
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                cbxTrans.Bounds = new Rectangle(subItemRect.Left + 1, subItemRect.Top - 1,
                                          subItemRect.Width - 1, subItemRect.Height);
                cbxTrans.Text = subItem.Text;
                cbxTrans.Visible = true;
                Misc.BringToFrontOfList(cbxTrans);
                cbxTrans.Tag = subItem;
                cbxTrans.Select();
                cbxTrans.Focus();
            }
        }
        /// <summary>
        /// Updates the selection set after a left click. A plain click clears it first. With Shift,
        /// every entry from m_lastRow up to this row is highlighted and added. Otherwise the row is
        /// toggled by name: an entry already selected under the same name is removed and
        /// un-highlighted, and a new one is added. Returns false when the row index is beyond the
        /// entry count.
        /// </summary>
        private bool bCopyCtrlRecordDataSts(int nCurrRow)
        {
            if (!m_bCtrl)
            {
                //重置单选记录
                m_CtrlRTDataSt.m_vcRTDataSt.Clear();
            }

            // The Shift range runs from m_lastRow upward; when m_lastRow comes after this row, the
            // loop adds nothing.
            if (m_bShift)
            {
                //shift不刷新重置单选记录
                for (int Ci = (m_lastRow < 0 ? nCurrRow : m_lastRow); Ci <= nCurrRow; Ci++)
                {
                    RTDataSt selDataSt = m_RTDataSt.m_vcRTDataSt.ElementAt(Ci);
                    for (int i = 0; i < listView_RTDataList.Items[Ci].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[Ci].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                    m_CtrlRTDataSt.AddRTDataSt(selDataSt);
                }
            }
            else
            {
                bool bExistCopySt = false;

                if (nCurrRow <= m_RTDataSt.m_vcRTDataSt.Count) //n+1
                {
                    RTDataSt selDataSt = m_RTDataSt.m_vcRTDataSt.ElementAt(nCurrRow);
                    string strCurrName = new String(selDataSt.m_vcchName);
                    // Entries are matched by their name text, not by object.
                    for (int i = 0; i < m_CtrlRTDataSt.m_vcRTDataSt.Count; i++)
                    {
                        String strChkName = new String(m_CtrlRTDataSt.m_vcRTDataSt[i].m_vcchName);
                        if (strChkName.Equals(strCurrName))
                        {
                            bExistCopySt = true;
                            m_CtrlRTDataSt.DelRTDataSt(selDataSt);
                            for (int j = 0; j < listView_RTDataList.Items[nCurrRow].SubItems.Count; j++)
                            {
                                listView_RTDataList.Items[nCurrRow].SubItems[j].BackColor = m_defRowBackColor;
                            }
                        }
                    }
                    //添加selected按钮
                    if (!bExistCopySt)
                    {
                        // Not selected yet: add it, keeping the highlight set by the caller.
                        m_CtrlRTDataSt.AddRTDataSt(selDataSt);
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Right-click variant: it never clears the set and never removes an entry. A row already
        /// selected under the same name stays, so the menu acts on everything selected so far plus
        /// this row.
        /// </summary>
        private bool bRightCopyCtrlRecordDataSts(int nCurrRow)
        {
            if (m_bShift)
            {
                //shift不刷新重置单选记录
                for (int Ci = (m_lastRow < 0 ? nCurrRow : m_lastRow); Ci <= nCurrRow; Ci++)
                {
                    RTDataSt selDataSt = m_RTDataSt.m_vcRTDataSt.ElementAt(Ci);
                    for (int i = 0; i < listView_RTDataList.Items[Ci].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[Ci].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                    m_CtrlRTDataSt.AddRTDataSt(selDataSt);
                }
            }
            else
            {
                bool bExistCopySt = false;

                if (nCurrRow <= m_RTDataSt.m_vcRTDataSt.Count) //n+1
                {
                    RTDataSt selDataSt = m_RTDataSt.m_vcRTDataSt.ElementAt(nCurrRow);
                    string strCurrName = new String(selDataSt.m_vcchName);
                    for (int i = 0; i < m_CtrlRTDataSt.m_vcRTDataSt.Count; i++)
                    {
                        String strChkName = new String(m_CtrlRTDataSt.m_vcRTDataSt[i].m_vcchName);
                        if (strChkName.Equals(strCurrName))
                        {
                            bExistCopySt = true;
                            //不在选择中添加相同项，但不移除当前对象
                        }
                    }
                    //添加selected按钮
                    if (!bExistCopySt)
                    {
                        m_CtrlRTDataSt.AddRTDataSt(selDataSt);
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Purges entries whose custom variable no longer exists, then rebuilds the rows. Row -1
        /// and Ctrl off make the next click start fresh.
        /// </summary>
        private void menuItemClearValid_Click(object sender, EventArgs e)
        {
            ClearValidVar();
            updateDataList();
            m_currRow = -1;
            m_bCtrl = false;
        }
        /// <summary>
        /// Walks m_RTDataSt and removes entries of source 1 whose name the variable set no longer
        /// knows. The index advances only when an entry stays, so after a removal the entry that
        /// slid into place i is checked next. Example: for A, gone, B, the entry at i 1 is removed
        /// and B, now at 1, is checked. Always returns true.
        /// </summary>
        private bool ClearValidVar()
        {
            bool bStatus = true;

            for (int i = 0; i < m_RTDataSt.m_vcRTDataSt.Count();)
            {
                string strName = new string(m_RTDataSt.m_vcRTDataSt[i].m_vcchName);
                if (m_RTDataSt.m_vcRTDataSt[i].btDataSrc == 1)
                {
                    if (m_addConstomVarS.gGetConstomVarByName(strName) == null)
                    {
                        m_RTDataSt.m_vcRTDataSt.RemoveAt(i);
                        m_bEdited = true;
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }
            return bStatus;
        }
        /// <summary>
        /// Removes each selected entry from the working list through DelRTDataSt, empties the
        /// selection and rebuilds the rows. Row -1 disables the move and key actions until the next
        /// click.
        /// </summary>
        private void menuItemDel_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < m_CtrlRTDataSt.m_vcRTDataSt.Count; i++)
            {
                RTDataSt selDataSt = m_CtrlRTDataSt.m_vcRTDataSt[i];
                m_RTDataSt.DelRTDataSt(selDataSt);
                m_bEdited = true;
            }
            m_CtrlRTDataSt.m_vcRTDataSt.Clear();

            updateDataList();
            m_bCtrl = false;
            m_currRow = -1;
        }
        /// <summary>
        /// Rebuilds every ListView row from m_RTDataSt between BeginUpdate and EndUpdate, so the
        /// list repaints once. Each row has 8 cells: empty item text, 1-based number, name, short
        /// name, unit, conversion label, format and comment. A blank row shows only its '*' name.
        /// If no entry is blank, one is appended, so the list always ends with a row to fill in.
        /// </summary>
        private void updateDataList()
        {
            listView_RTDataList.BeginUpdate();
            listView_RTDataList.Items.Clear();
            // No entries: the list holds just the blank row, and the return skips the loop.
            if (m_RTDataSt.m_vcRTDataSt.Count() <= 0) //插入空行
            {
                AddSpaceDataItem();
                //
                listView_RTDataList.EndUpdate();
                return;
            }

            String strComment = "";
            bool bExistSpaceRow = false;
            for (int i = 0; i < m_RTDataSt.m_vcRTDataSt.Count; i++)
            {
                ListViewItem itm = listView_RTDataList.Items.Add("");
                // Lets each cell keep its own BackColor; the row highlighting relies on this.
                listView_RTDataList.Items[i].UseItemStyleForSubItems = false;
                RTDataSt dataSt = m_RTDataSt.m_vcRTDataSt[i];

                string strIndex = "";
                strIndex = (i + 1).ToString();
                itm.SubItems.Add(strIndex);
                string strShowName = "";
                strShowName = new string(dataSt.m_vcchName);
                itm.SubItems.Add(strShowName);
                if (dataSt.m_bSpaceRow)
                {
                    bExistSpaceRow = true;
                    strShowName = "";
                    itm.SubItems.Add(strShowName);
                    itm.SubItems.Add(strShowName);
                    itm.SubItems.Add(strShowName);
                    itm.SubItems.Add(strShowName);
                    itm.SubItems.Add(strShowName);
                }
                else
                {

                    string strSName = "";
                    strSName = new string(dataSt.m_vcchShortName);
                    itm.SubItems.Add(strSName);
                    string strUnitName = "";
                    strUnitName = new string(dataSt.m_vcchUnitName);
                    itm.SubItems.Add(strUnitName);
                    // Labels for stored indexes above 8 show as empty.
                    string strUnit = getStrUnitByIndex((int)dataSt.dwTransUnit);
                    itm.SubItems.Add(strUnit);
                    string strFormat = "";
                    // For the two range-based IDs, 1–5 stored decimals give '###.' plus that many
                    // zeros. 0 asks the range helper for its default and stores it, and anything
                    // above 5 falls back to '###.0000'. Example: btFixPoint 3 gives '###.000'.
                    if (dataSt.dwVarID == 24117283u || dataSt.dwVarID == 24117284u)
                    {
                        if (dataSt.btFixPoint > 0 && dataSt.btFixPoint <= 5)
                        {
                            strFormat = "###.";
                            for (int f = 0; f < dataSt.btFixPoint; f++)
                            {
                                strFormat += "0";
                            }
                        }
                        else if (dataSt.btFixPoint == 0)
                        {
                            if (dataSt.dwVarID == 24117283u)
                            {
                                strFormat = CurrDataFormateString(ref dataSt.btFixPoint);
                            }
                            else if (dataSt.dwVarID == 24117284u)
                            {
                                strFormat = VoltDataFormateString(ref dataSt.btFixPoint);
                            }
                        }
                        else
                        {
                            strFormat = "###.0000";
                        }
                    }
                    else if (dataSt.dwVarID == 22020112u || dataSt.dwVarID == 22020114u)
                    {
                        strFormat = "hh:mm:ss";
                    }
                    else if (dataSt.dwVarID == 22020116u)
                    {
                        strFormat = "yyyy-mm-dd hh:mm:ss";
                    }
                    else if(dataSt.btFixPoint>0)
                    {
                        // Other entries with decimals; for example, btFixPoint 2 gives '###.00'.
                        strFormat = "###";
                        strFormat += ".";
                        for (int f = 0; f < dataSt.btFixPoint; f++)
                        {
                            strFormat += "0";
                        }
                    }
                    else
                    {
                        strFormat = "###";
                    }
                    itm.SubItems.Add(strFormat);
                    ConstomVar selStdConstomVar  = new ConstomVar();
                    // Comment cell: the variable's comment looked up by name, then by ID, or else
                    // the name itself.
                    selStdConstomVar = m_addConstomVarS.gGetConstomVarByName(strShowName);
                    if (selStdConstomVar != null )
                    {
                        strComment = new string(selStdConstomVar.m_vcchComment);
                    }
                    else
                    {
                        selStdConstomVar = m_addConstomVarS.gGetConstomVarByID(dataSt.dwVarID);
                        if (selStdConstomVar != null)
                        {
                            strComment = new string(selStdConstomVar.m_vcchComment);
                        }
                        else
                        {
                            strComment = strShowName;
                        }
                    }

                    itm.SubItems.Add(strComment);
                }
            }
            // Keeps a blank row at the end for adding entries.
            if (!bExistSpaceRow) //确保存在便捷插入空白行
            {
                AddSpaceDataItem();
            }
            listView_RTDataList.EndUpdate();
        }
        /// <summary>
        /// Picks the decimals for fChlRangeVolt and returns the matching format. Below 10 gives 5,
        /// 10 up to 100 gives 4, and 100 to 1000 inclusive gives 3. Negative values or values above
        /// 1000 keep the default of 4. Example: 60 gives '###.0000' and btFixPoint 4.
        /// </summary>
        private string VoltDataFormateString(ref byte btFixPoint)
        {
            string strFormatVal = "###.0000";
            btFixPoint = 4;
            if (fChlRangeVolt >= 0 && fChlRangeVolt < 10)
            {
                strFormatVal = "###.00000";
                btFixPoint = 5;
            }
            else if (fChlRangeVolt >= 10 && fChlRangeVolt < 100)
            {
                strFormatVal = "###.0000";
                btFixPoint = 4;
            }
            else if (fChlRangeVolt >= 100 && fChlRangeVolt <= 1000)
            {
                strFormatVal = "###.000";
                btFixPoint = 3;
            }

            return strFormatVal;
        }
        /// <summary>
        /// Same idea for fChlRangeCurr, one decimal fewer per decade. 1 up to 10 gives 5, then 4, 3
        /// and 2, and 10000 or more gives 1. Values below 1 keep the default of 4. Example: 500
        /// gives '###.000' and 3.
        /// </summary>
        private string CurrDataFormateString(ref byte btFixPoint)
        {
            string strFormatVal = "###.0000";
            btFixPoint = 4;

            if (fChlRangeCurr >= 1 && fChlRangeCurr < 10)
            {
                strFormatVal = "###.00000";
                btFixPoint = 5;
            }
            else if (fChlRangeCurr >= 10 && fChlRangeCurr < 100)
            {
                strFormatVal = "###.0000";
                btFixPoint = 4;
            }
            else if (fChlRangeCurr >= 100 && fChlRangeCurr < 1000)
            {
                strFormatVal = "###.000";
                btFixPoint = 3;
            }
            else if (fChlRangeCurr >= 1000 && fChlRangeCurr < 10000)
            {
                strFormatVal = "###.00";
                btFixPoint = 2;
            }
            else if (fChlRangeCurr >= 10000)
            {
                strFormatVal = "###.0";
                btFixPoint = 1;
            }

            return strFormatVal;
        }
        /// <summary>
        /// Builds five default entries into the caller's list when it arrives empty. Each ID is
        /// looked up in the variable set for its name and unit, and the short name is the first 7
        /// characters. The two range-based IDs get decimals from the range helpers, and the format
        /// strings those helpers return are not kept.
        /// </summary>
        private void CreateDefautRTData()
        {
            List<uint> lsVarID = new List<uint>();
            lsVarID.Clear();
            lsVarID.Add(20971526u);
            lsVarID.Add(24117284u);
            lsVarID.Add(24117283u);
            lsVarID.Add(22020114u);
            lsVarID.Add(22020112u);

            for (int i = 0; i < lsVarID.Count; i++)
            {
                RTDataSt dataSt = new RTDataSt();
                dataSt.dwVarID = lsVarID[i];
                dataSt.btDataSrc = (byte)(1); //0:指定地址类标准量  1:自定义类量 2:dbc类量
                ConstomVar selStdCst = new ConstomVar();
                // Name and unit come from the variable with this ID in m_addConstomVarS.
                selStdCst = m_addConstomVarS.gGetConstomVarByID(lsVarID[i]);
                dataSt.m_vcchName = selStdCst.m_vcchName;
                if (dataSt.dwVarID == 24117283u)
                {
                    CurrDataFormateString(ref dataSt.btFixPoint);
                }
                else if (dataSt.dwVarID == 24117284u)
                {
                    VoltDataFormateString(ref dataSt.btFixPoint);
                }

                string strSName = new string(selStdCst.m_vcchName);
                if (strSName.Length > 7)
                {
                    strSName = strSName.Substring(0, 7);
                }
                dataSt.m_vcchShortName = strSName.ToArray();
                string strUnitName = new string(selStdCst.m_vcchUnit);
                if (strUnitName.Equals("None")) //synergy
                {
                    strUnitName = "";
                }
                dataSt.m_vcchUnitName = strUnitName.ToArray();

                inRTDataStM.m_vcRTDataSt.Add(dataSt);
            }
        }
        /// <summary>
        /// Shows one message when it finds the first entry of source 2, then stops looking; always
        /// returns true.
        /// </summary>
        private bool UpdateMsgSubPack()
        {
            //外部数据变化
            for (int i = 0; i < m_RTDataSt.m_vcRTDataSt.Count(); i++)
            {
                string strName = new string(m_RTDataSt.m_vcRTDataSt[i].m_vcchName);
                if (m_RTDataSt.m_vcRTDataSt[i].btDataSrc == 2)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataNotIncludeDBCFile));
                    break;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns true if a row other than nRealRow already has this exact name, and puts a
        /// message with that row's 1-based number and name into strError. Skipping nRealRow lets a
        /// row keep its own name. Example: checking row 2 against a match at index 0 reports row 1.
        /// </summary>
        public bool VarIsInList(string strName, int nRealRow, ref string strError)
        {
            bool bError = false;
            for (int i = 0; i < m_RTDataSt.m_vcRTDataSt.Count(); i++)
            {
                string strVarsName = new string(m_RTDataSt.m_vcRTDataSt[i].m_vcchName);
                if (strName.Equals(strVarsName) && nRealRow != i)
                {
                    bError = true;
                    strError = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (i + 1).ToString() + " : " + strVarsName + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataShowRepeat);
                    return bError;
                }
            }
            return bError;
        }
        /// <summary>
        /// Writes the result back: the caller's list is cleared and refilled, in the current order,
        /// with every entry except blank rows. The result is always OK, whether or not anything
        /// changed.
        /// </summary>
        private void winFormRTDataManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            inRTDataStM.m_vcRTDataSt.Clear();
            for (int i = 0; i < m_RTDataSt.m_vcRTDataSt.Count(); i++)
            {
                if(!m_RTDataSt.m_vcRTDataSt[i].m_bSpaceRow)
                inRTDataStM.m_vcRTDataSt.Add(m_RTDataSt.m_vcRTDataSt[i]);
            }

            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Moves the current entry up one place by exchanging it with the entry above. The current
        /// values go into a new RTDataSt, the upper entry's values are copied down, and the saved
        /// one takes the upper slot. The blank row never moves. After the rebuild, the highlight
        /// and m_currRow follow the moved entry. On row 0 nothing is exchanged and only the list is
        /// rebuilt.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0 || m_currRow >= m_RTDataSt.m_vcRTDataSt.Count)
            {
                return;
            }

            if (m_RTDataSt.m_vcRTDataSt[m_currRow].m_bSpaceRow)
            {
                return;
            }
            RTDataSt dataSt = new RTDataSt();
            dataSt.dwVarID = m_RTDataSt.m_vcRTDataSt[m_currRow].dwVarID;
            dataSt.btDataSrc = m_RTDataSt.m_vcRTDataSt[m_currRow].btDataSrc;
            dataSt.m_vcchName = m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchName;
            dataSt.m_vcchUnitName = m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchUnitName;
            dataSt.m_vcchShortName = m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchShortName;
            dataSt.btFixPoint = m_RTDataSt.m_vcRTDataSt[m_currRow].btFixPoint;
            dataSt.dwTransUnit = m_RTDataSt.m_vcRTDataSt[m_currRow].dwTransUnit;
            if (m_currRow - 1 >= 0)
            {
                m_RTDataSt.m_vcRTDataSt[m_currRow].dwVarID = m_RTDataSt.m_vcRTDataSt[m_currRow - 1].dwVarID;
                m_RTDataSt.m_vcRTDataSt[m_currRow].btDataSrc = m_RTDataSt.m_vcRTDataSt[m_currRow - 1].btDataSrc;
                m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchName = m_RTDataSt.m_vcRTDataSt[m_currRow - 1].m_vcchName;
                m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchUnitName = m_RTDataSt.m_vcRTDataSt[m_currRow - 1].m_vcchUnitName;
                m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchShortName = m_RTDataSt.m_vcRTDataSt[m_currRow - 1].m_vcchShortName;
                m_RTDataSt.m_vcRTDataSt[m_currRow].btFixPoint = m_RTDataSt.m_vcRTDataSt[m_currRow - 1].btFixPoint;
                m_RTDataSt.m_vcRTDataSt[m_currRow].dwTransUnit = m_RTDataSt.m_vcRTDataSt[m_currRow - 1].dwTransUnit;
                m_RTDataSt.m_vcRTDataSt[m_currRow - 1] = dataSt;
            }
            updateDataList();
            // The rebuild reset every colour, so only the moved entry is highlighted again and
            // scrolled into view.
            if (m_currRow - 1 >= 0)
            {
                for (int i = 0; i < listView_RTDataList.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_RTDataList.Items[m_currRow].SubItems[i].BackColor = m_defRowBackColor;
                }
                m_currRow--;
                m_lastRow = m_currRow;
                for (int i = 0; i < listView_RTDataList.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_RTDataList.Items[m_currRow].SubItems[i].BackColor = m_clkRowBackColor;
                }
                listView_RTDataList.Items[m_currRow].EnsureVisible();
            }
        }
        /// <summary>
        /// Mirror of btnMoveUp_Click: exchanges the current entry with the one below, and the
        /// highlight and m_currRow follow it.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0 || m_currRow >= m_RTDataSt.m_vcRTDataSt.Count)
            {
                return;
            }

            if (m_RTDataSt.m_vcRTDataSt[m_currRow].m_bSpaceRow)
            {
                return;
            }

            RTDataSt dataSt = new RTDataSt();
            dataSt.dwVarID = m_RTDataSt.m_vcRTDataSt[m_currRow].dwVarID;
            dataSt.btDataSrc = m_RTDataSt.m_vcRTDataSt[m_currRow].btDataSrc;
            dataSt.m_vcchName = m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchName;
            dataSt.m_vcchUnitName = m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchUnitName;
            dataSt.m_vcchShortName = m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchShortName;
            dataSt.btFixPoint = m_RTDataSt.m_vcRTDataSt[m_currRow].btFixPoint;
            dataSt.dwTransUnit = m_RTDataSt.m_vcRTDataSt[m_currRow].dwTransUnit;
            if (m_currRow + 1 < m_RTDataSt.m_vcRTDataSt.Count)
            {
                // The entry below is the blank row, so the move stops and the blank row stays
                // last.
                if (m_RTDataSt.m_vcRTDataSt[m_currRow + 1].m_bSpaceRow)
                {
                    return;
                }
                m_RTDataSt.m_vcRTDataSt[m_currRow].dwVarID = m_RTDataSt.m_vcRTDataSt[m_currRow + 1].dwVarID;
                m_RTDataSt.m_vcRTDataSt[m_currRow].btDataSrc = m_RTDataSt.m_vcRTDataSt[m_currRow + 1].btDataSrc;
                m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchName = m_RTDataSt.m_vcRTDataSt[m_currRow + 1].m_vcchName;
                m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchUnitName = m_RTDataSt.m_vcRTDataSt[m_currRow + 1].m_vcchUnitName;
                m_RTDataSt.m_vcRTDataSt[m_currRow].m_vcchShortName = m_RTDataSt.m_vcRTDataSt[m_currRow + 1].m_vcchShortName;
                m_RTDataSt.m_vcRTDataSt[m_currRow].btFixPoint = m_RTDataSt.m_vcRTDataSt[m_currRow + 1].btFixPoint;
                m_RTDataSt.m_vcRTDataSt[m_currRow].dwTransUnit = m_RTDataSt.m_vcRTDataSt[m_currRow + 1].dwTransUnit;
                m_RTDataSt.m_vcRTDataSt[m_currRow + 1] = dataSt;
            }
            updateDataList();
            if (m_currRow + 1 < m_RTDataSt.m_vcRTDataSt.Count)
            {
                for (int i = 0; i < listView_RTDataList.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_RTDataList.Items[m_currRow].SubItems[i].BackColor = m_defRowBackColor;
                }
                m_currRow++;
                m_lastRow = m_currRow;
                for (int i = 0; i < listView_RTDataList.Items[m_currRow].SubItems.Count; i++)
                {
                    listView_RTDataList.Items[m_currRow].SubItems[i].BackColor = m_clkRowBackColor;
                }
                listView_RTDataList.Items[m_currRow].EnsureVisible();
            }
        }
        /// <summary>
        /// Tracks Ctrl and Shift, then acts only while a row is current. Ctrl+D and Delete remove
        /// the selection, and Ctrl+C purges missing variables. Ctrl or Shift with Up or Down moves
        /// the entry. Plain Up or Down moves the highlight one row, never past the first or last
        /// row.
        /// </summary>
        private void listView_RTDataList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = true;
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShift = true;
            }

            // No current row, after a delete, purge or before any click: only the modifier flags
            // are updated.
            if (m_currRow < 0)
            {
                return;
            }
            else if (e.KeyCode == Keys.D)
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
                    menuItemClearValid_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                menuItemDel_Click(null, null);
            }
            if (e.KeyCode == Keys.Up)
            {
                if (m_bCtrl)
                {
                    btnMoveUp_Click(null, null);
                    return;
                }

                if (m_bShift)
                {
                    btnMoveUp_Click(null, null);
                    return;
                }

                // Plain Up highlights the row above; at row 0 the highlight stays on row 0.
                if (m_currRow > 0)
                {
                    for (int i = 0; i < listView_RTDataList.Items[m_currRow - 1].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[m_currRow - 1].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                    m_currRow--;

                }
                else if (listView_RTDataList.Items.Count > 0)
                {
                    for (int i = 0; i < listView_RTDataList.Items[0].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[0].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                    m_currRow = 0;
                }
                // Un-highlight the row left behind.
                if (m_lastRow >= 0 && m_lastRow != m_currRow
                       && m_lastRow < listView_RTDataList.Items.Count)
                {
                    for (int i = 0; i < listView_RTDataList.Items[m_lastRow].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                    }
                }
                m_lastRow = m_currRow;
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (m_bCtrl)
                {
                    btnMoveDown_Click(null, null);
                    return;
                }

                if (m_bShift)
                {
                    btnMoveDown_Click(null, null);
                    return;
                }

                // Plain Down stops at the last row, which is the blank row.
                if (m_currRow >= 0 && m_currRow + 1 < listView_RTDataList.Items.Count)
                {
                    for (int i = 0; i < listView_RTDataList.Items[m_currRow + 1].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[m_currRow + 1].SubItems[i].BackColor = m_clkRowBackColor;
                    }
                    m_currRow++;
                }
                if (m_lastRow >= 0 && m_lastRow != m_currRow
                       && m_lastRow < listView_RTDataList.Items.Count)
                {
                    for (int i = 0; i < listView_RTDataList.Items[m_lastRow].SubItems.Count; i++)
                    {
                        listView_RTDataList.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                    }
                }
                m_lastRow = m_currRow;
            }
        }
        /// <summary>
        /// Clears the modifier flags when the key comes up while the list has focus.
        /// </summary>
        private void listView_RTDataList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = false;
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShift = false;
            }
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components; the editors are children of the ListView.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView_RTDataList = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imgListHight = new System.Windows.Forms.ImageList(this.components);
            this.menuOnList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClearValidVar = new System.Windows.Forms.ToolStripMenuItem();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.gpbRTData = new System.Windows.Forms.GroupBox();
            this.menuOnList.SuspendLayout();
            this.gpbRTData.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView_RTDataList
            // 
            this.listView_RTDataList.AllowDrop = true;
            this.listView_RTDataList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader4,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.listView_RTDataList.GridLines = true;
            this.listView_RTDataList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_RTDataList.HideSelection = false;
            this.listView_RTDataList.Location = new System.Drawing.Point(6, 13);
            this.listView_RTDataList.Name = "listView_RTDataList";
            this.listView_RTDataList.Size = new System.Drawing.Size(1262, 666);
            this.listView_RTDataList.SmallImageList = this.imgListHight;
            this.listView_RTDataList.TabIndex = 1;
            this.listView_RTDataList.UseCompatibleStateImageBehavior = false;
            this.listView_RTDataList.View = System.Windows.Forms.View.Details;
            this.listView_RTDataList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_RTDataList_KeyDown);
            this.listView_RTDataList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listView_RTDataList_KeyUp);
            this.listView_RTDataList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_RTDataList_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 0;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "序号";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader4.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "数据名称";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 240;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "显示名称";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 168;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "显示单位";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader5.Width = 0;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "单位换算关系";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader6.Width = 0;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "精度格式";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader7.Width = 180;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "数据描述";
            this.columnHeader8.Width = 572;
            // 
            // imgListHight
            // 
            this.imgListHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListHight.ImageSize = new System.Drawing.Size(1, 21);
            this.imgListHight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // menuOnList
            // 
            this.menuOnList.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuOnList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDel,
            this.menuItemClearValidVar});
            this.menuOnList.Name = "menuOnList";
            this.menuOnList.Size = new System.Drawing.Size(210, 48);
            // 
            // menuItemDel
            // 
            this.menuItemDel.Name = "menuItemDel";
            this.menuItemDel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.menuItemDel.Size = new System.Drawing.Size(209, 22);
            this.menuItemDel.Text = "删除(D)";
            this.menuItemDel.Click += new System.EventHandler(this.menuItemDel_Click);
            // 
            // menuItemClearValidVar
            // 
            this.menuItemClearValidVar.Name = "menuItemClearValidVar";
            this.menuItemClearValidVar.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuItemClearValidVar.Size = new System.Drawing.Size(209, 22);
            this.menuItemClearValidVar.Text = "清除无效变量(C)";
            this.menuItemClearValidVar.Click += new System.EventHandler(this.menuItemClearValid_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMoveDown.Location = new System.Drawing.Point(1259, -7);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(10, 10);
            this.btnMoveDown.TabIndex = 3;
            this.btnMoveDown.Text = "↓";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Visible = false;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMoveUp.Location = new System.Drawing.Point(1241, -6);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(10, 10);
            this.btnMoveUp.TabIndex = 2;
            this.btnMoveUp.Text = "↑";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Visible = false;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // gpbRTData
            // 
            this.gpbRTData.Controls.Add(this.btnMoveDown);
            this.gpbRTData.Controls.Add(this.btnMoveUp);
            this.gpbRTData.Controls.Add(this.listView_RTDataList);
            this.gpbRTData.Location = new System.Drawing.Point(6, 8);
            this.gpbRTData.Name = "gpbRTData";
            this.gpbRTData.Size = new System.Drawing.Size(1276, 685);
            this.gpbRTData.TabIndex = 11;
            this.gpbRTData.TabStop = false;
            // 
            // winFormRTDataManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1303, 705);
            this.Controls.Add(this.gpbRTData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "winFormRTDataManager";
            this.Text = "显示数据设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winFormRTDataManager_FormClosing);
            this.Load += new System.EventHandler(this.winRTDataListManager_Load);
            this.menuOnList.ResumeLayout(false);
            this.gpbRTData.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
