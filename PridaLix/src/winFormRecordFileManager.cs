/*
 * Edits which values are written to test data files, working on copies of the caller's entries and
 * writing the non-placeholder ones back when the form closes. Built-in values, resolved by fixed
 * ID, always fill the top rows, so every editable view row sits that many rows past its
 * working-list index. Mouse presses arm a one-shot timer set to the system double-click interval.
 * When it fires, a single press selects or inline-edits a row and a double press opens a picker
 * that fills the row. Each structural change rebuilds the whole view from the working list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PridaLix;

/// <summary>
/// Borderless dialog. The caller passes its record list by ref and reads the result back from that
/// same object once the form has closed.
/// </summary>
public class winFormRecordFileManager : Form
{
    /// <summary>
    /// Parameterless signature for the click handlers. Timer_Out uses it with Invoke to run them on
    /// the UI thread, because the timer raises Elapsed on a thread-pool thread.
    /// </summary>
    public delegate void list_DoubleClickInvoke();

    /// <summary>
    /// Builds the working state in a fixed order. It copies the entries, resolves the built-in
    /// names, strips built-in duplicates, adds the default record and finally fills the view. When
    /// bRestStepMode is true, read-only is forced whatever bReadOnly says.
    /// </summary>
    public winFormRecordFileManager(ref RecordDataStS recordDataSts, MsgSubPackTAddS msgPackAddS, ConstomVarS addconstomVarS, bool bRestStepMode, byte btSmbusdbcMode, bool bReadOnly = false)
            {
                InitializeComponent();
                m_bReadOnly = bReadOnly;
                m_MsgPackAddS = msgPackAddS;
                m_btVarDBCMode = btSmbusdbcMode;
                m_addConstomVarS = addconstomVarS;
                m_bResetStepMode = bRestStepMode;
                if (m_bResetStepMode)
                {
                    m_bReadOnly = true;
                }
                // The delete selection always starts empty when the form opens.
                m_CtrlRecordDataSt.m_vcRecordDataSt.Clear();
                // The field keeps the caller's object. FormClosing clears and refills this same
                // object, and that is how the edited list reaches the caller.
                inRecordDataSts = recordDataSts;
                // Each entry is rebuilt field by field, so the working list holds its own entry
                // objects and moves or edits don't touch the caller's entries before closing.
                // m_bSpaceRow is not among the copied fields.
                for (var i = 0; i < inRecordDataSts.m_vcRecordDataSt.Count(); i++)
                {
                    var recordDataSt = new RecordDataSt();
                    recordDataSt.dwVarID = inRecordDataSts.m_vcRecordDataSt[i].dwVarID;
                    recordDataSt.btDataSrc = inRecordDataSts.m_vcRecordDataSt[i].btDataSrc;
                    recordDataSt.btToExport = inRecordDataSts.m_vcRecordDataSt[i].btToExport;
                    recordDataSt.m_vcchName = inRecordDataSts.m_vcRecordDataSt[i].m_vcchName;
                    m_RecordDataSt.m_vcRecordDataSt.Add(recordDataSt);
                }
                // A second, independent copy of the entries as they were passed in. It is kept
                // apart from the working list m_RecordDataSt.
                for (var j = 0; j < inRecordDataSts.m_vcRecordDataSt.Count(); j++)
                {
                    var currRecordDataSt = new RecordDataSt();
                    currRecordDataSt.dwVarID = inRecordDataSts.m_vcRecordDataSt[j].dwVarID;
                    currRecordDataSt.btDataSrc = inRecordDataSts.m_vcRecordDataSt[j].btDataSrc;
                    currRecordDataSt.btToExport = inRecordDataSts.m_vcRecordDataSt[j].btToExport;
                    currRecordDataSt.m_vcchName = inRecordDataSts.m_vcRecordDataSt[j].m_vcchName;
                    m_CurrRecordDataSt.m_vcRecordDataSt.Add(currRecordDataSt);
                }
                // The order matters. The built-in names must exist before
                // RemoveInnerVarInRecordData can match them, and the default record is added after
                // the strip so it is never removed.
                InitInnerVar();
                RemoveInnerVarInRecordData();
                AddDefaultRecord();
                updateDataList();
                return;
            }

            /// <summary>
            /// When the form is not read-only, ensures the custom variable with ID 22020116 is in
            /// the working list. It matches by name and ignores placeholder rows. If the name is
            /// missing, it appends a source-1 entry at the end, so opening in read-only mode never
            /// adds it.
            /// </summary>
            private void AddDefaultRecord()
            {
                if (!m_bReadOnly)
                {
                    bool bFound = false;
                    // The name is looked up through the custom-variable list each time, so the
                    // comparison uses whatever name that ID currently carries.
                    string strDefaultName = new string(m_addConstomVarS.gGetConstomVarByID(22020116u).m_vcchName);
                    for (int i = 0; i < m_RecordDataSt.m_vcRecordDataSt.Count; i++)
                    {
                        RecordDataSt recordDataSt = m_RecordDataSt.m_vcRecordDataSt[i];
                        if (!recordDataSt.m_bSpaceRow && new string(recordDataSt.m_vcchName).Equals(strDefaultName))
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        RecordDataSt defaultRecordDataSt = new RecordDataSt();
                        defaultRecordDataSt.dwVarID = 22020116u;
                        defaultRecordDataSt.btDataSrc = 1;
                        defaultRecordDataSt.m_vcchName = m_addConstomVarS.gGetConstomVarByID(22020116u).m_vcchName;
                        m_RecordDataSt.m_vcRecordDataSt.Add(defaultRecordDataSt);
                    }
                }
            }

            /// <summary>
            /// Removes every working entry whose name equals a built-in name. Built-ins are always
            /// drawn as fixed top rows, so a matching entry would otherwise appear twice. This also
            /// runs in read-only mode, so those entries are not written back on close.
            /// </summary>
            private void RemoveInnerVarInRecordData()
            {
                for (int i = 0; i < mvcDFInnerVarName.Count; i++)
                {
                    for (int j = 0; j < m_RecordDataSt.m_vcRecordDataSt.Count; j++)
                    {
                        RecordDataSt recordDataSt = m_RecordDataSt.m_vcRecordDataSt[j];
                        if (!recordDataSt.m_bSpaceRow && new string(recordDataSt.m_vcchName).Equals(mvcDFInnerVarName[i]))
                        {
                            m_RecordDataSt.m_vcRecordDataSt.RemoveAt(j);
                            // Steps back after RemoveAt so the entry that shifted into slot j is
                            // also tested. Example: for entries [X, B, B], where B is built-in,
                            // both B entries are removed instead of only the first.
                            j--;
                        }
                    }
                }
            }

            /// <summary>
            /// Sets up the inline name editor and the one-shot click timer. It is called once from
            /// the Load handler, before any press can reach Timer_Out.
            /// </summary>
            private void initDynamicCtrls()
            {
                var columnHeader = this.listView_RecordFileList.Columns[NEW_COL_VAR_NAME];
                var nWidth = columnHeader.Width;
                var nDoubleClickTime = 0;
                var nOffsetX = this.listView_RecordFileList.Columns[NEW_COL_VAR_NAME].Width;
                // The editor height is the 21-pixel row height from the image list plus 2, which
                // gives 23.
                var nOffsetY = imgListHight.ImageSize.Height + 2;
                var nHeight = imgListHight.ImageSize.Height + 2;
                txtStrParamName.Text = "";
                // The starting X is twice the width of column 2. editStrParamNameItem later moves
                // the editor over the clicked cell, so this position only holds until the first
                // edit.
                nOffsetX += columnHeader.Width;
                columnHeader = this.listView_RecordFileList.Columns[NEW_COL_VAR_NAME];
                nWidth = columnHeader.Width;
                // Leaving the editor is what commits the typed name. There is no Enter handling,
                // so a commit happens only when focus moves away.
                txtStrParamName.Leave += strCtrl_Leave;
                txtStrParamName.Multiline = false;
                // Names typed inline are limited to 32 characters.
                txtStrParamName.MaxLength = 32;
                txtStrParamName.BorderStyle = BorderStyle.None;
                txtStrParamName.BringToFront();
                txtStrParamName.BackColor = m_clkTxtBackColor;
                txtStrParamName.TextAlign = HorizontalAlignment.Center;
                txtStrParamName.Location = new Point(nOffsetX, nOffsetY);
                txtStrParamName.Size = new Size(nWidth, nHeight);
                // The editor is a child of the list view, so its bounds are in list client
                // coordinates, the same space as ListViewSubItem.Bounds.
                this.listView_RecordFileList.Controls.Add(txtStrParamName);
                txtStrParamName.Visible = false;
                // The system double-click time, in milliseconds, becomes the wait before a press
                // is resolved. Values outside 200 to 950 are replaced by 450. For example, 500 is
                // kept, while 100 and 1000 both become 450.
                nDoubleClickTime = GetDoubleClickTime();
                if (nDoubleClickTime > 950 || nDoubleClickTime < 200)
                {
                    nDoubleClickTime = 450;
                }
                // AutoReset is false, so each Start gives exactly one Elapsed. Enabling it here
                // starts one run at load, which finds m_nClick at 0 and so does nothing.
                m_Timer1 = new System.Timers.Timer(nDoubleClickTime);
                m_Timer1.Elapsed += Timer_Out;
                m_Timer1.AutoReset = false;
                m_Timer1.Enabled = true;
                // This colour is stored so that highlighted rows can be painted back to the list's
                // normal background.
                m_defRowBackColor = this.listView_RecordFileList.BackColor;
            }

            /// <summary>
            /// Hides the inline editor if it is showing and resets the shared bound row to -1,
            /// which strCtrl_Leave's range check rejects. Returns true only when the editor was
            /// visible.
            /// </summary>
            private bool hideDynamicCtrls()
            {
                var bWasVisible = true;
                if (txtStrParamName.Visible)
                {
                    txtStrParamName.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                else
                {
                    bWasVisible = false;
                }
                return bWasVisible;
            }

            /// <summary>
            /// Finishes setup once the handle exists. It builds the editor and timer, disables the
            /// move buttons in read-only mode and replaces the designer captions with localized
            /// text. Column 0 keeps no title because its width is 0.
            /// </summary>
            private void winRecordFileManager_Load(object sender, EventArgs e)
            {
                Console.WriteLine("RRLoad_Init: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff:ffffff"));
                initDynamicCtrls();
                if (m_bReadOnly)
                {
                    btnMoveUp.Enabled = false;
                    btnMoveDown.Enabled = false;
                }
                // Menu item 0 is delete and item 1 is clear invalid. Timer_Out's context-menu code
                // and the key shortcuts rely on this order.
                Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataShowSet);
                listView_RecordFileList.Columns[NEW_COL_INDEX].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataIndex);
                listView_RecordFileList.Columns[NEW_COL_VAR_NAME].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataName);
                listView_RecordFileList.Columns[NEW_COL_VAR_COMMENT].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomComment);
                menuOnList.Items[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_DeleteData);
                menuOnList.Items[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_ClearInvalid);
                Console.WriteLine("RRLoad_End: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff:ffffff"));
            }

    /// <summary>
    /// Disposes the designer container, which owns the image list and the context menu, and then
    /// the form itself.
    /// </summary>
    protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    /// <summary>
    /// Designer layout. Column 0 has width 0, so the visible columns are 1 (index), 2 (name) and 3
    /// (comment), matching NEW_COL_* and the fixed offsets used in the hit tests. The 1×21 small
    /// image list sets every row to 21 pixels, which the fallback row walk depends on. The move
    /// buttons start hidden and tiny, and double-click shows them. The Chinese captions are
    /// overwritten at load.
    /// </summary>
    private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            listView_RecordFileList = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            imgListHight = new ImageList(components);
            menuOnList = new ContextMenuStrip(components);
            menuItemDel = new ToolStripMenuItem();
            menuItemClearValidVar = new ToolStripMenuItem();
            gpbRecordData = new GroupBox();
            btnMoveDown = new Button();
            btnMoveUp = new Button();
            menuOnList.SuspendLayout();
            gpbRecordData.SuspendLayout();
            SuspendLayout();
            listView_RecordFileList.AllowDrop = true;
            listView_RecordFileList.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader4 });
            listView_RecordFileList.GridLines = true;
            listView_RecordFileList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView_RecordFileList.HideSelection = false;
            listView_RecordFileList.Location = new Point(6, 13);
            listView_RecordFileList.MultiSelect = false;
            listView_RecordFileList.Name = "listView_RecordFileList";
            listView_RecordFileList.Size = new Size(1262, 666);
            listView_RecordFileList.SmallImageList = imgListHight;
            listView_RecordFileList.TabIndex = 1;
            listView_RecordFileList.UseCompatibleStateImageBehavior = false;
            listView_RecordFileList.View = View.Details;
            listView_RecordFileList.KeyDown += listView_RecordFileList_KeyDown;
            listView_RecordFileList.KeyUp += listView_RecordFileList_KeyUp;
            listView_RecordFileList.MouseDown += listView_RecordFileList_MouseDown;
            columnHeader1.Width = 0;
            columnHeader2.Text = "序号";
            columnHeader2.TextAlign = HorizontalAlignment.Center;
            columnHeader2.Width = 80;
            columnHeader3.Text = "数据名称";
            columnHeader3.TextAlign = HorizontalAlignment.Center;
            columnHeader3.Width = 240;
            columnHeader4.Text = "数据描述";
            columnHeader4.Width = 920;
            imgListHight.ColorDepth = ColorDepth.Depth8Bit;
            imgListHight.ImageSize = new Size(1, 21);
            imgListHight.TransparentColor = Color.Transparent;
            menuOnList.ImageScalingSize = new Size(20, 20);
            menuOnList.Items.AddRange(new ToolStripItem[] { menuItemDel, menuItemClearValidVar });
            menuOnList.Name = "menuOnList";
            menuOnList.Size = new Size(210, 48);
            menuItemDel.Name = "menuItemDel";
            menuItemDel.ShortcutKeys = Keys.D | Keys.Control;
            menuItemDel.Size = new Size(209, 22);
            menuItemDel.Text = "删除(D)";
            menuItemDel.Click += menuItemDel_Click;
            menuItemClearValidVar.Name = "menuItemClearValidVar";
            menuItemClearValidVar.ShortcutKeys = Keys.C | Keys.Control;
            menuItemClearValidVar.Size = new Size(209, 22);
            menuItemClearValidVar.Text = "清除无效变量(C)";
            menuItemClearValidVar.Click += menuItemClearValid_Click;
            gpbRecordData.Controls.Add(btnMoveDown);
            gpbRecordData.Controls.Add(btnMoveUp);
            gpbRecordData.Controls.Add(listView_RecordFileList);
            gpbRecordData.Location = new Point(6, 8);
            gpbRecordData.Name = "gpbRecordData";
            gpbRecordData.Size = new Size(1276, 685);
            gpbRecordData.TabIndex = 11;
            gpbRecordData.TabStop = false;
            btnMoveDown.Location = new Point(1250, -6);
            btnMoveDown.Name = "btnMoveDown";
            btnMoveDown.Size = new Size(10, 10);
            btnMoveDown.TabIndex = 3;
            btnMoveDown.Text = "↓";
            btnMoveDown.UseVisualStyleBackColor = true;
            btnMoveDown.Visible = false;
            btnMoveDown.Click += btnMoveDown_Click;
            btnMoveUp.Location = new Point(1222, -8);
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.Size = new Size(10, 10);
            btnMoveUp.TabIndex = 2;
            btnMoveUp.Text = "↑";
            btnMoveUp.UseVisualStyleBackColor = true;
            btnMoveUp.Visible = false;
            btnMoveUp.Click += btnMoveUp_Click;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1303, 705);
            Controls.Add(gpbRecordData);
            FormBorderStyle = FormBorderStyle.None;
            Name = "winFormRecordFileManager";
            Text = "记录数据设置";
            FormClosing += winFormRecordFileManager_FormClosing;
            Load += winRecordFileManager_Load;
            menuOnList.ResumeLayout(false);
            gpbRecordData.ResumeLayout(false);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shows built-in rows first, then working entries, then the trailing "*" placeholder. Its
        /// row indexes are the view rows stored in m_currRow and m_lastRow.
        /// </summary>
        private ListView listView_RecordFileList;

        /// <summary>
        /// Assigned only to set the row height. The hit tests read its ImageSize.Height as both
        /// header height and row height.
        /// </summary>
        private ImageList imgListHight;

        private ColumnHeader columnHeader1;

        private ColumnHeader columnHeader2;

        private ColumnHeader columnHeader3;

        private ToolStripMenuItem menuItemDel;

        private ToolStripMenuItem menuItemClearValidVar;

        /// <summary>
        /// Context menu opened by a right press on an editable row. Its actions work on
        /// m_CtrlRecordDataSt.
        /// </summary>
        private ContextMenuStrip menuOnList;

        private GroupBox gpbRecordData;

        /// <summary>
        /// Hidden until a double-click on an editable row makes both move buttons visible. The Load
        /// handler disables them in read-only mode.
        /// </summary>
        private Button btnMoveUp;

        private Button btnMoveDown;

        private ColumnHeader columnHeader4;

        /// <summary>
        /// The view row the inline editor belongs to, or -1 when none. It is static, so every open
        /// instance of this form shares one value.
        /// </summary>
        private static int m_btCtrlBindRow = -1;

            /// <summary>
            /// The view row found by the last hit test or arrow key, or -1 after a delete or purge.
            /// It includes the built-in rows.
            /// </summary>
            private int m_currRow = -1;

            /// <summary>
            /// The column found by the last hit test. Column 2 is the name cell, and strCtrl_Leave
            /// forces this value back to 2.
            /// </summary>
            private int m_currClm = -1;

            /// <summary>
            /// The working-list index of the row being edited, equal to the view row minus the
            /// built-in count. strCtrl_Leave relies on the click or picker that opened the editor
            /// having set it.
            /// </summary>
            private int m_nRealRow = -1;

            /// <summary>
            /// The view row highlighted before the current one, so the next selection can paint it
            /// back. Shift selection uses it as the start of the range.
            /// </summary>
            private int m_lastRow = -1;

            /// <summary>
            /// Tracks whether Shift is held, from KeyDown and KeyUp. While true, clicks extend a
            /// range and arrow keys move the entry.
            /// </summary>
            public bool m_bShift;

            /// <summary>
            /// Tracks whether Ctrl is held. While true, clicks add to or toggle the selection, and
            /// Ctrl with D, C or an arrow key runs delete, purge or move.
            /// </summary>
            public bool m_bCtrl;

            /// <summary>
            /// Pending press count for the timer: 0 means none, 1 a single press, 2 a double press.
            /// Timer_Out consumes it and resets it to 0.
            /// </summary>
            public int m_nClick;

            /// <summary>
            /// One-shot timer started on each single press. Its expiry decides between a click and
            /// a double-click.
            /// </summary>
            private System.Timers.Timer m_Timer1;

            /// <summary>
            /// Set after a duplicate name is rejected in strCtrl_Leave and cleared only when a
            /// valid name is committed there. While set, both click handlers return at once.
            /// </summary>
            public bool bTipsMode = false;

            /// <summary>
            /// Set to true whenever an entry is assigned, deleted or purged. It is never reset
            /// inside this form.
            /// </summary>
            public bool m_bEdited = false;

            /// <summary>
            /// When true, both click handlers return immediately, the default record is not added
            /// and the move buttons are disabled. Keyboard actions are not blocked by it.
            /// </summary>
            public bool m_bReadOnly = false;

            public bool m_bResetStepMode = false;

            private Color m_defRowBackColor;

            /// <summary>
            /// Passed unchanged to the selection dialog.
            /// </summary>
            private byte m_btVarDBCMode;

            /// <summary>
            /// Fixed IDs of the built-in values. The position of each ID matches the name at the
            /// same position in mvcDFInnerVarName.
            /// </summary>
            private List<uint> mvcDFInnerVarID = new List<uint>();

            /// <summary>
            /// Built-in names in display order. Its Count is the offset between view rows and
            /// working-list indexes everywhere in this form.
            /// </summary>
            private List<string> mvcDFInnerVarName = new List<string>();

            /// <summary>
            /// Single inline editor reused for every row. Its Tag holds the subitem being edited.
            /// </summary>
            private System.Windows.Forms.TextBox txtStrParamName = new System.Windows.Forms.TextBox();

            private ConstomVarS m_addConstomVarS;

            private MsgSubPackTAddS m_MsgPackAddS;

            /// <summary>
            /// Colour for highlighted or selected rows.
            /// </summary>
            private Color m_clkRowBackColor = Color.FromArgb(204, 232, 207);

            /// <summary>
            /// Grey shown on built-in rows. Repaint loops leave rows below the built-in count
            /// alone, so this colour survives.
            /// </summary>
            private Color m_clkInnerVarBackColor = Color.FromArgb(192, 192, 192);

            private Color m_clkTxtBackColor = Color.FromArgb(144, 238, 144);

            /// <summary>
            /// The caller's list object, rewritten on close.
            /// </summary>
            private RecordDataStS inRecordDataSts = new RecordDataStS();
            /// <summary>
            /// Working list shown below the built-ins. It may contain placeholder entries with
            /// m_bSpaceRow set and the name "*".
            /// </summary>
            private RecordDataStS m_RecordDataSt = new RecordDataStS();
            /// <summary>
            /// Entries currently selected for deletion, kept separately from the row highlight
            /// colours.
            /// </summary>
            private RecordDataStS m_CtrlRecordDataSt = new RecordDataStS();
            private RecordDataStS m_CurrRecordDataSt = new RecordDataStS();
            private const int NEW_COL_INDEX = 1;
            private const int NEW_COL_VAR_NAME = 2;
            private const int NEW_COL_VAR_COMMENT = 3;
            /// <summary>
            /// Press position in list client coordinates, taken when the mouse goes down and used
            /// later by the timer-driven handlers.
            /// </summary>
            private System.Drawing.Point m_MuseDownList;
            private System.Windows.Forms.MouseButtons m_MouseButton;

            /// <summary>
            /// Runs on the timer thread when the double-click interval has passed since the last
            /// single press. Depending on the recorded count, it invokes the double-click or
            /// single-click handler synchronously on the UI thread.
            /// </summary>
            public void Timer_Out(object source, System.Timers.ElapsedEventArgs e)
            {
                // Taking the count and resetting it before the handlers run lets the next press
                // start fresh, and it makes the extra run at load a no-op.
                int nClick = System.Threading.Interlocked.Exchange(ref this.m_nClick, 0);
                if (nClick == 2)
                {
                    this.Invoke(new list_DoubleClickInvoke(this.listView_RecordFileList_DoubleClick), null);
                }
                else if (nClick == 1)
                {
                    this.Invoke(new list_DoubleClickInvoke(this.listView_RecordFileList_Click), null);
                }
                return;
            }

            /// <summary>
            /// Handles a resolved double press. It locates the row and column under the stored
            /// press point, then, for an editable row, opens the picker that fills the row,
            /// highlights the row and shows the move buttons. Right-button double presses and an
            /// empty list end after the hit test.
            /// </summary>
            private void listView_RecordFileList_DoubleClick()
            {
                if (m_bReadOnly)
                {
                    return;
                }
                if (bTipsMode)
                {
                    return;
                }
                // Bar 0 is the horizontal scroll position and bar 1 is the vertical one. The
                // horizontal offset is added to the press X before hit testing.
                int xScrollPos = mainWindow.GetScrollPos(this.listView_RecordFileList.Handle, 0);
                int yScrollPos = mainWindow.GetScrollPos(this.listView_RecordFileList.Handle, 1);
                int x = this.m_MuseDownList.X + xScrollPos;
                int y = this.m_MuseDownList.Y;
                Point pt = new Point(x, y);
                int xClmScrollPos = GetScrollPos(this.listView_RecordFileList.Handle, 0);
                ListViewItem hitItem = this.listView_RecordFileList.HitTest(pt).Item;
                if (hitItem != null)
                {
                    this.m_currRow = this.listView_RecordFileList.Items.IndexOf(hitItem);
                }
                else
                {
                    // If no item was hit, for example to the right of the last column, it retries
                    // at X = 5. That point falls in column 1, because column 0 is 0 pixels wide.
                    Point ptRetry = new Point(5, this.m_MuseDownList.Y);
                    ListViewItem retryHitItem = this.listView_RecordFileList.HitTest(ptRetry).Item;
                    if (retryHitItem != null)
                    {
                        this.m_currRow = this.listView_RecordFileList.Items.IndexOf(retryHitItem);
                    }
                    else
                    {
                        // Last resort: walk the rows, counting the 21-pixel header and then 21
                        // pixels per row, until the running total passes the adjusted Y. Example:
                        // Y = 100 with no vertical scroll gives totals 42, 63, 84 and 105, so row
                        // 3 is chosen. A press below the last row returns with nothing done.
                        y = this.m_MuseDownList.Y + yScrollPos * 10;
                        int headHeight = this.listView_RecordFileList.Columns[0].ImageList.ImageSize.Height;
                        if (this.listView_RecordFileList.Items.Count == 0)
                        {
                            this.m_currRow = 0;
                        }
                        else
                        {
                            int i = 0;
                            int sumRowHeight = headHeight;
                            while (i < this.listView_RecordFileList.Items.Count)
                            {
                                sumRowHeight += this.listView_RecordFileList.Items[i].ImageList.ImageSize.Height;
                                if (sumRowHeight > y)
                                {
                                    break;
                                }
                                i++;
                            }
                            if (i >= this.listView_RecordFileList.Items.Count)
                            {
                                return;
                            }
                            this.m_currRow = i;
                        }
                    }
                }
                // Sums column widths left to right until the total passes the adjusted X. With
                // widths 0, 80, 240 and 920, an X of 150 stops at column 2, the name cell. An X
                // past 1240 returns without doing anything.
                int sumClmWidth = 0;
                int j;
                for (j = 0; j < this.listView_RecordFileList.Columns.Count; j++)
                {
                    sumClmWidth += this.listView_RecordFileList.Columns[j].Width;
                    if (sumClmWidth > pt.X + xClmScrollPos)
                    {
                        break;
                    }
                }
                if (j >= this.listView_RecordFileList.Columns.Count)
                {
                    return;
                }
                this.m_currClm = j;
                if (this.m_MouseButton == MouseButtons.Right)
                {
                    return;
                }
                if (this.listView_RecordFileList.Items.Count <= 0)
                {
                    return;
                }
                // Binds the editor row even if the checks below reject the row.
                m_btCtrlBindRow = this.m_currRow;
                // Only rows below the built-ins and inside the view reach the picker, so built-in
                // rows can never be changed by double-click.
                if (this.m_currRow < this.listView_RecordFileList.Items.Count && this.m_currRow >= this.mvcDFInnerVarName.Count)
                {
                    // A placeholder row only has subitems 0 to 2, so an empty subitem is added
                    // when the press landed in a column the row doesn't have yet.
                    if (this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count <= this.m_currClm)
                    {
                        this.listView_RecordFileList.Items[this.m_currRow].SubItems.Add("");
                    }
                    // The picker runs modally here. The highlight and move buttons below are
                    // applied after it closes, whatever the user chose.
                    selectStrParamNameItem();
                    for (int k = 0; k < this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count; k++)
                    {
                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[k].BackColor = this.m_clkRowBackColor;
                    }
                    this.btnMoveUp.Visible = true;
                    this.btnMoveDown.Visible = true;
                    // Paints the previously highlighted row back to the normal colour. This only
                    // happens when the previous row is still inside the rebuilt view.
                    if (this.m_lastRow >= 0 && this.m_lastRow != this.m_currRow)
                    {
                        if (this.m_lastRow < this.listView_RecordFileList.Items.Count)
                        {
                            for (int l = 0; l < this.listView_RecordFileList.Items[this.m_lastRow].SubItems.Count; l++)
                            {
                                this.listView_RecordFileList.Items[this.m_lastRow].SubItems[l].BackColor = this.m_defRowBackColor;
                            }
                        }
                    }
                    this.m_lastRow = this.m_currRow;
                }
            }

            /// <summary>
            /// Handles a resolved single press with the same row and column hit test as the
            /// double-click handler. Then it either adds a placeholder, opens the context menu,
            /// toggles selection and maybe inline editing, or appends a new placeholder below the
            /// last row.
            /// </summary>
            private void listView_RecordFileList_Click()
            {
                if (m_bReadOnly)
                {
                    return;
                }
                if (bTipsMode)
                {
                    return;
                }
                int xScrollPos = mainWindow.GetScrollPos(this.listView_RecordFileList.Handle, 0);
                int yScrollPos = mainWindow.GetScrollPos(this.listView_RecordFileList.Handle, 1);
                int x = this.m_MuseDownList.X + xScrollPos;
                int y = this.m_MuseDownList.Y;
                Point pt = new Point(x, y);
                int xClmScrollPos = GetScrollPos(this.listView_RecordFileList.Handle, 0);
                ListViewItem hitItem = this.listView_RecordFileList.HitTest(pt).Item;
                if (hitItem != null)
                {
                    this.m_currRow = this.listView_RecordFileList.Items.IndexOf(hitItem);
                }
                else
                {
                    Point ptRetry = new Point(5, this.m_MuseDownList.Y);
                    ListViewItem retryHitItem = this.listView_RecordFileList.HitTest(ptRetry).Item;
                    if (retryHitItem != null)
                    {
                        this.m_currRow = this.listView_RecordFileList.Items.IndexOf(retryHitItem);
                    }
                    else
                    {
                        y = this.m_MuseDownList.Y + yScrollPos * 10;
                        int headHeight = this.listView_RecordFileList.Columns[0].ImageList.ImageSize.Height;
                        if (this.listView_RecordFileList.Items.Count == 0)
                        {
                            this.m_currRow = 0;
                        }
                        else
                        {
                            int i = 0;
                            int sumRowHeight = headHeight;
                            while (i < this.listView_RecordFileList.Items.Count)
                            {
                                sumRowHeight += this.listView_RecordFileList.Items[i].ImageList.ImageSize.Height;
                                if (sumRowHeight > y)
                                {
                                    break;
                                }
                                i++;
                            }
                            if (i >= this.listView_RecordFileList.Items.Count)
                            {
                                return;
                            }
                            this.m_currRow = i;
                        }
                    }
                }
                int sumClmWidth = 0;
                int j;
                for (j = 0; j < this.listView_RecordFileList.Columns.Count; j++)
                {
                    sumClmWidth += this.listView_RecordFileList.Columns[j].Width;
                    // The column test here adds the horizontal scroll position to the raw press X,
                    // while the row test above used X already shifted once.
                    if (sumClmWidth > this.m_MuseDownList.X + xClmScrollPos)
                    {
                        break;
                    }
                }
                if (j >= this.listView_RecordFileList.Columns.Count)
                {
                    return;
                }
                this.m_currClm = j;
                // With an empty view, any press creates the placeholder row.
                if (this.listView_RecordFileList.Items.Count <= 0)
                {
                    var newItem = this.listView_RecordFileList.Items.Add("");
                    this.AddDataItem(newItem);
                }
                else if (this.m_currRow < this.listView_RecordFileList.Items.Count && this.m_currRow >= this.mvcDFInnerVarName.Count)
                {
                    // A right press shows the delete and purge menu at the press point, highlights
                    // the row and adds it to the selection without toggling. That way a right
                    // press on an already selected row keeps the whole selection for deletion.
                    if (this.m_MouseButton == MouseButtons.Right)
                    {
                        this.menuOnList.Items[0].Visible = true;
                        this.menuOnList.Items[1].Visible = true;
                        this.menuOnList.Show(this.listView_RecordFileList, pt.X, pt.Y);
                        for (int k = 0; k < this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count; k++)
                        {
                            this.listView_RecordFileList.Items[this.m_currRow].SubItems[k].BackColor = this.m_clkRowBackColor;
                        }
                        bRightCopyCtrlRecordDataSts(this.m_currRow);
                    }
                    else
                    {
                        // On the name cell, only names starting with "AuxVolt_", "AuxTemp_" or
                        // "AuxPressure_" open the inline editor. Example: "AuxPressure_3"
                        // qualifies, while "AuxPress1" matches the first 8 characters but is
                        // shorter than 12, so it does not.
                        if (this.m_currClm == NEW_COL_VAR_NAME)
                        {
                            ListViewItem.ListViewSubItem subCurrItem = this.listView_RecordFileList.Items[this.m_currRow].SubItems[this.m_currClm];
                            bool bAuxName = false;
                            string strPrefix = "";
                            string strName = subCurrItem.Text;
                            if (strName.Length >= 8)
                            {
                                strPrefix = strName.Substring(0, 8);
                                if (strPrefix.Equals("AuxVolt_"))
                                {
                                    bAuxName = true;
                                }
                                else if (strPrefix.Equals("AuxTemp_"))
                                {
                                    bAuxName = true;
                                }
                                else if (strPrefix.Equals("AuxPress") && strName.Length >= 12 && strName.Substring(0, 12).Equals("AuxPressure_"))
                                {
                                    bAuxName = true;
                                }
                            }
                            if (bAuxName)
                            {
                                m_btCtrlBindRow = this.m_currRow;
                                // Stores the working-list index the inline commit will write to. With
                                // 8 built-ins, view row 10 becomes entry 2.
                                this.m_nRealRow = this.m_currRow - this.mvcDFInnerVarName.Count();
                                editStrParamNameItem(subCurrItem);
                            }
                        }
                        this.listView_RecordFileList.Items[this.m_currRow].EnsureVisible();
                        for (int k = 0; k < this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count; k++)
                        {
                            this.listView_RecordFileList.Items[this.m_currRow].SubItems[k].BackColor = this.m_clkRowBackColor;
                        }
                        // Left presses update the delete selection. Without Ctrl the selection is
                        // replaced by this row, and with Ctrl the row is toggled in or out.
                        bCopyCtrlRecordDataSts(this.m_currRow);
                    }
                }
                else if (this.m_currRow >= this.listView_RecordFileList.Items.Count)
                {
                    // The view cannot be empty here, because that case was handled above. If the
                    // last row is already a placeholder, the user is told and nothing is added, so
                    // at most one placeholder sits at the end.
                    int count = this.listView_RecordFileList.Items.Count;
                    if (this.listView_RecordFileList.Items[count - 1].SubItems[NEW_COL_VAR_NAME].Text.Equals("*"))
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataInsertFullRow));
                        return;
                    }
                    var newItem = this.listView_RecordFileList.Items.Add("");
                    this.AddDataItem(newItem);
                }
                // Restores the previous row's colour unless Shift or Ctrl is extending the
                // selection, the row is the same one, or it lies outside the editable range.
                // Skipping built-in rows keeps them grey.
                if (this.m_lastRow >= 0 && !this.m_bShift && this.m_lastRow != this.m_currRow && this.m_lastRow < this.listView_RecordFileList.Items.Count && this.m_lastRow >= this.mvcDFInnerVarName.Count && !this.m_bCtrl)
                {
                    for (int k = 0; k < this.listView_RecordFileList.Items[this.m_lastRow].SubItems.Count; k++)
                    {
                        this.listView_RecordFileList.Items[this.m_lastRow].SubItems[k].BackColor = this.m_defRowBackColor;
                    }
                }
                this.m_lastRow = this.m_currRow;
            }

            /// <summary>
            /// Records each press for the timer. A second press within the double-click time sets
            /// the count to 2 without restarting a running timer (an elapsed one is started again),
            /// so one timer run resolves the whole gesture as one double-click.
            /// </summary>
            private void listView_RecordFileList_MouseDown(object sender, MouseEventArgs e)
            {
                if (e.Clicks > 1)
                {
                    this.m_nClick = 2;
                    if (!this.m_Timer1.Enabled)
                    {
                        this.m_Timer1.Start();
                    }
                }
                else
                {
                    this.m_nClick = 1;
                    this.m_Timer1.Stop();
                    this.m_Timer1.Start();
                }
                this.m_MouseButton = e.Button;
                // The position is read from the current cursor and converted to list client
                // coordinates, not taken from the event arguments.
                this.m_MuseDownList = this.listView_RecordFileList.PointToClient(Control.MousePosition);
            }

            private void AddSpaceDataItem()
            {
                var listViewItem = this.listView_RecordFileList.Items.Add("");
                this.AddDataItem(listViewItem);
            }

            /// <summary>
            /// Appends a placeholder entry to the working list and fills the given view item with
            /// its number and the name "*". No comment cell is added, so the item has three
            /// subitems. The number is computed before the entry is added: with 8 built-ins and 3
            /// entries it is 3 + 1 + 8 = 12.
            /// </summary>
            private void AddDataItem(ListViewItem dataItem)
            {
                RecordDataSt recordDataSt = new RecordDataSt();
                string strCellText = "";
                recordDataSt.m_bSpaceRow = true;
                strCellText = (this.m_RecordDataSt.m_vcRecordDataSt.Count() + 1 + this.mvcDFInnerVarName.Count()).ToString();
                dataItem.SubItems.Add(strCellText);
                strCellText = "*";
                recordDataSt.m_vcchName = strCellText.ToArray();
                dataItem.SubItems.Add(strCellText);
                this.m_RecordDataSt.m_vcRecordDataSt.Add(recordDataSt);
            }

            /// <summary>
            /// Opens the selection dialog and writes its choice into the current row and the
            /// matching working entry. Chosen names are rejected when they duplicate a built-in or
            /// another entry. Bus signals are also rejected when they are not in the watched
            /// message list. Filling the last row turns it into a real entry and appends a new
            /// placeholder.
            /// </summary>
            private void selectStrParamNameItem()
            {
                string strError = "";
                using winFromSelConstom winFromSelConstom = new winFromSelConstom(this.m_MsgPackAddS, this.m_addConstomVarS, this.m_btVarDBCMode, 2);
                winFromSelConstom.StartPosition = FormStartPosition.CenterParent;
                if (winFromSelConstom.ShowDialog() == DialogResult.OK)
                {
                    // Bulk mode assigns every returned name, one row after another, starting at
                    // the current row. Rejected names don't consume a row, and their error texts
                    // are collected into one message shown after the loop.
                    if (winFromSelConstom.m_bAllDBC)
                    {
                        bool bHasError = false;
                        for (int i = 0; i < winFromSelConstom.m_vcStringMsgName.Count(); i++)
                        {
                            ListViewItem.ListViewSubItem subItem = this.listView_RecordFileList.Items[this.m_currRow].SubItems[NEW_COL_VAR_NAME];
                            // Recomputed on every pass because m_currRow moves forward after each
                            // accepted name.
                            this.m_nRealRow = this.m_currRow - this.mvcDFInnerVarName.Count();
                            RecordDataSt recordDataSt = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow];
                            string strNameError = "";
                            string strMsgName = winFromSelConstom.m_vcStringMsgName[i];
                            if (VarIsInList(strMsgName, this.m_nRealRow, ref strNameError))
                            {
                                strError = strError + " " + strNameError;
                                bHasError = true;
                            }
                            else if (!CheckMsgSubPackVarIsWatched(strMsgName, ref strNameError))
                            {
                                strError = strError + " " + strNameError;
                                bHasError = true;
                            }
                            else
                            {
                                if (this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count > NEW_COL_VAR_NAME)
                                {
                                    this.listView_RecordFileList.Items[this.m_currRow].SubItems[NEW_COL_VAR_NAME].Text = strMsgName;
                                }
                                else
                                {
                                    this.listView_RecordFileList.Items[this.m_currRow].SubItems.Add(strMsgName);
                                }
                                string langStr = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataImportComment);
                                if (this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count > NEW_COL_VAR_COMMENT)
                                {
                                    this.listView_RecordFileList.Items[this.m_currRow].SubItems[NEW_COL_VAR_COMMENT].Text = langStr;
                                }
                                else
                                {
                                    this.listView_RecordFileList.Items[this.m_currRow].SubItems.Add(langStr);
                                }
                                // Bulk names are recorded as source 2 with ID 0, the same as a
                                // single bus signal chosen in mode 2.
                                recordDataSt.dwVarID = 0u;
                                recordDataSt.btDataSrc = 2;
                                recordDataSt.btToExport = 0;
                                recordDataSt.m_vcchName = strMsgName.ToArray();
                                this.m_bEdited = true;
                                // When the filled row was the last entry, normally the
                                // placeholder, it becomes real and a new placeholder is appended,
                                // so the next name has a row to go into.
                                if (this.m_nRealRow == this.m_RecordDataSt.m_vcRecordDataSt.Count - 1)
                                {
                                    recordDataSt.m_bSpaceRow = false;
                                    AddSpaceDataItem();
                                }
                                // Moves on so the next accepted name lands in the following row.
                                m_currRow++;
                            }
                        }
                        if (bHasError)
                        {
                            MessageBox.Show(strError);
                            return;
                        }
                        return;
                    }
                    else
                    {
                        ListViewItem.ListViewSubItem subItem = this.listView_RecordFileList.Items[this.m_currRow].SubItems[NEW_COL_VAR_NAME];
                        this.m_nRealRow = this.m_currRow - this.mvcDFInnerVarName.Count();
                        ConstomVar constomVar;
                        MsgSubPackT msgSubPackT;
                        RecordDataSt recordDataSt = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow];
                        // If the dialog reports no selection, nothing changes.
                        if (winFromSelConstom.m_bSelSta)
                        {
                            if (!winFromSelConstom.m_bAuxVar)
                            {
                                uint varID;
                                // Mode 1 is a custom variable, which gets the variable's own
                                // comment. Mode 2 is a bus signal, which also needs the watched
                                // check and gets the import comment. Either one is rejected with a
                                // message before any cell changes if it is a duplicate.
                                if (winFromSelConstom.m_btMode == 1)
                                {
                                    constomVar = winFromSelConstom.m_ConstomSel;
                                    if (VarIsInList(new string(constomVar.m_vcchName), this.m_nRealRow, ref strError))
                                    {
                                        MessageBox.Show(strError);
                                        return;
                                    }
                                    if (this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count > NEW_COL_VAR_NAME)
                                    {
                                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[NEW_COL_VAR_NAME].Text = new string(constomVar.m_vcchName);
                                    }
                                    else
                                    {
                                        this.listView_RecordFileList.Items[this.m_currRow].SubItems.Add(new string(constomVar.m_vcchName));
                                    }
                                    if (this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count > NEW_COL_VAR_COMMENT)
                                    {
                                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[NEW_COL_VAR_COMMENT].Text = new string(constomVar.m_vcchComment);
                                    }
                                    else
                                    {
                                        this.listView_RecordFileList.Items[this.m_currRow].SubItems.Add(new string(constomVar.m_vcchComment));
                                    }
                                }
                                else if (winFromSelConstom.m_btMode == 2)
                                {
                                    msgSubPackT = winFromSelConstom.m_MsgSubPack;
                                    if (VarIsInList(new string(msgSubPackT.m_vcchName), this.m_nRealRow, ref strError))
                                    {
                                        MessageBox.Show(strError);
                                        return;
                                    }
                                    if (!CheckMsgSubPackVarIsWatched(new string(msgSubPackT.m_vcchName), ref strError))
                                    {
                                        MessageBox.Show(strError);
                                        return;
                                    }
                                    if (this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count > NEW_COL_VAR_NAME)
                                    {
                                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[NEW_COL_VAR_NAME].Text = new string(msgSubPackT.m_vcchName);
                                    }
                                    else
                                    {
                                        this.listView_RecordFileList.Items[this.m_currRow].SubItems.Add(new string(msgSubPackT.m_vcchName));
                                    }
                                    string langStr = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataImportComment);
                                    if (this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count > NEW_COL_VAR_COMMENT)
                                    {
                                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[NEW_COL_VAR_COMMENT].Text = langStr;
                                    }
                                    else
                                    {
                                        this.listView_RecordFileList.Items[this.m_currRow].SubItems.Add(langStr);
                                    }
                                }
                                // The cells were updated above, and this second pass writes the
                                // record. Source 1 entries take their ID by name lookup, while
                                // source 2 entries keep ID 0. Any other mode leaves the record
                                // unchanged.
                                varID = 0u;
                                this.m_nRealRow = this.m_currRow - this.mvcDFInnerVarName.Count();
                                if (winFromSelConstom.m_btMode == 1)
                                {
                                    varID = this.m_addConstomVarS.gGetVarID(new string(winFromSelConstom.m_ConstomSel.m_vcchName));
                                    recordDataSt.dwVarID = varID;
                                    recordDataSt.btDataSrc = 1;
                                    recordDataSt.btToExport = 0;
                                    recordDataSt.m_vcchName = new string(winFromSelConstom.m_ConstomSel.m_vcchName).ToArray();
                                    this.m_bEdited = true;
                                    if (this.m_nRealRow == this.m_RecordDataSt.m_vcRecordDataSt.Count - 1)
                                    {
                                        recordDataSt.m_bSpaceRow = false;
                                        AddSpaceDataItem();
                                        return;
                                    }
                                }
                                else if (winFromSelConstom.m_btMode == 2)
                                {
                                    recordDataSt.dwVarID = 0u;
                                    recordDataSt.btDataSrc = 2;
                                    recordDataSt.btToExport = 0;
                                    recordDataSt.m_vcchName = new string(winFromSelConstom.m_MsgSubPack.m_vcchName).ToArray();
                                    this.m_bEdited = true;
                                    if (this.m_nRealRow == this.m_RecordDataSt.m_vcRecordDataSt.Count - 1)
                                    {
                                        recordDataSt.m_bSpaceRow = false;
                                        AddSpaceDataItem();
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Auxiliary names are only put into the cell, and the inline
                                // editor opens for the user to finish them. The record is written
                                // when the editor loses focus, and only if the text then names a
                                // custom variable.
                                subItem.Text = winFromSelConstom.strAuxName;
                                editStrParamNameItem(subItem);
                                return;
                            }
                        }
                        return;
                    }
                }
                return;
            }

            /// <summary>
            /// Places the inline editor over the cell, slightly inset, fills it with the cell text
            /// and focuses it. Example: a cell at (100, 50) with size 240×21 gives an editor at
            /// (102, 55) with size 237×18. The subitem goes into Tag, which strCtrl_Leave checks.
            /// </summary>
            private void editStrParamNameItem(ListViewItem.ListViewSubItem subItem)
            {
                if (subItem != null)
                {
                    Rectangle bounds = subItem.Bounds;
                    this.txtStrParamName.Bounds = new Rectangle(bounds.Left + 2, bounds.Top + 5, bounds.Width - 3, bounds.Height - 3);
                    this.txtStrParamName.BorderStyle = BorderStyle.None;
                    this.txtStrParamName.Text = subItem.Text;
                    this.txtStrParamName.Visible = true;
                    Misc.BringToFrontOfList(this.txtStrParamName);
                    this.txtStrParamName.Tag = subItem;
                    this.txtStrParamName.Select();
                    this.txtStrParamName.Focus();
                }
                return;
            }

            /// <summary>
            /// Commits the inline editor when it loses focus. The trimmed text must name a custom
            /// variable that is neither a built-in nor used by another entry. On success the record
            /// and cells are updated and the editor is hidden.
            /// </summary>
            private void strCtrl_Leave(object sender, EventArgs e)
            {
                var textBox = (TextBox)sender;
                // Only runs when the editor was opened on a subitem and the shared bound row is
                // still inside the view.
                if (textBox.Tag is ListViewItem.ListViewSubItem && m_btCtrlBindRow >= 0 && m_btCtrlBindRow < this.listView_RecordFileList.Items.Count)
                {
                    int btCtrlBindRow = m_btCtrlBindRow;
                    string strName = textBox.Text;
                    strName = strName.Trim();
                    for (int i = 0; i < this.listView_RecordFileList.Items[btCtrlBindRow].SubItems.Count; i++)
                    {
                        this.listView_RecordFileList.Items[btCtrlBindRow].SubItems[i].BackColor = this.m_clkRowBackColor;
                    }
                    // The record comes from m_nRealRow, which was set by the click or picker that
                    // opened the editor. It is not derived from the bound row.
                    var recordDataSt = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow];
                    this.m_currClm = NEW_COL_VAR_NAME;
                    // Empty text changes nothing, and the editor stays visible and bound.
                    if (this.m_currClm == NEW_COL_VAR_NAME && !strName.Equals(""))
                    {
                        ConstomVar constomVar = new ConstomVar();
                        constomVar = this.m_addConstomVarS.gGetConstomVarByName(strName);
                        if (constomVar != null)
                        {
                            string strError = "";
                            if (VarIsInList(new string(constomVar.m_vcchName), this.m_nRealRow, ref strError))
                            {
                                // On a duplicate, focus is pulled back into the editor and the
                                // message is shown only once. bTipsMode stays set, which blocks
                                // both click handlers until a valid name is committed.
                                this.txtStrParamName.Focus();
                                if (!this.bTipsMode)
                                {
                                    MessageBox.Show(strError);
                                }
                                this.bTipsMode = true;
                                return;
                            }
                            this.bTipsMode = false;
                            uint varID = 0u;
                            // Accepted inline names are always recorded as source 1 custom
                            // variables, with the ID looked up by name.
                            varID = this.m_addConstomVarS.gGetVarID(new string(constomVar.m_vcchName));
                            recordDataSt.dwVarID = varID;
                            recordDataSt.btDataSrc = 1;
                            recordDataSt.btToExport = 0;
                            recordDataSt.m_vcchName = new string(constomVar.m_vcchName).ToArray();
                            this.m_bEdited = true;
                            this.listView_RecordFileList.Items[m_btCtrlBindRow].SubItems[this.m_currClm].Text = new string(constomVar.m_vcchName);
                            if (this.listView_RecordFileList.Items[m_btCtrlBindRow].SubItems.Count > this.m_currClm + 1)
                            {
                                this.listView_RecordFileList.Items[m_btCtrlBindRow].SubItems[this.m_currClm + 1].Text = new string(constomVar.m_vcchComment);
                            }
                            else
                            {
                                this.listView_RecordFileList.Items[m_btCtrlBindRow].SubItems.Add(new string(constomVar.m_vcchComment));
                            }
                            // Committing into the last entry turns the placeholder into a real
                            // entry and appends a new one.
                            if (this.m_nRealRow == this.m_RecordDataSt.m_vcRecordDataSt.Count - 1)
                            {
                                recordDataSt.m_bSpaceRow = false;
                                AddSpaceDataItem();
                            }
                            hideDynamicCtrls();
                            return;
                        }
                        // An unknown name only shows a retry message. The editor keeps its text
                        // and stays bound.
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ConstomVarNameErrorRetryInput));
                    }
                }
                return;
            }

            /// <summary>
            /// Updates the delete selection for a left press on view row nCurrRow. Without Ctrl the
            /// selection is cleared first. With Shift, the range from the previous row to this one
            /// is added and highlighted. Otherwise the row is toggled, matching by name. Returns
            /// false for built-in rows or when the Shift range starts in the built-ins.
            /// </summary>
            private bool bCopyCtrlRecordDataSts(int nCurrRow)
            {
                if (!this.m_bCtrl)
                {
                    this.m_CtrlRecordDataSt.m_vcRecordDataSt.Clear();
                }
                int nRealRow = -1;
                if (nCurrRow >= this.mvcDFInnerVarName.Count())
                {
                    // The working index comes from m_currRow, not from the parameter. Callers pass
                    // m_currRow, so the two are the same.
                    nRealRow = this.m_currRow - this.mvcDFInnerVarName.Count();
                }
                else
                {
                    return false;
                }
                // Shift range example: with 8 built-ins, a previous row of 10 and a current row of
                // 13, entries 2 through 5 are added. If the previous row is below the current one,
                // the loop adds nothing.
                if (this.m_bShift)
                {
                    int lastRow = this.m_lastRow;
                    if (lastRow >= this.mvcDFInnerVarName.Count())
                    {
                        lastRow -= this.mvcDFInnerVarName.Count();
                        for (int i = lastRow; i <= nRealRow; i++)
                        {
                            RecordDataSt recordDataSt = this.m_RecordDataSt.m_vcRecordDataSt.ElementAt(i);
                            for (int j = 0; j < this.listView_RecordFileList.Items[i + this.mvcDFInnerVarName.Count()].SubItems.Count; j++)
                            {
                                this.listView_RecordFileList.Items[i + this.mvcDFInnerVarName.Count()].SubItems[j].BackColor = this.m_clkRowBackColor;
                            }
                            this.m_CtrlRecordDataSt.AddRecordDataSt(recordDataSt);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    bool bSelected = false;
                    if (nRealRow <= this.m_RecordDataSt.m_vcRecordDataSt.Count)
                    {
                        var recordDataSt = this.m_RecordDataSt.m_vcRecordDataSt.ElementAt(nRealRow);
                        string strName = new string(recordDataSt.m_vcchName);
                        for (int k = 0; k < this.m_CtrlRecordDataSt.m_vcRecordDataSt.Count; k++)
                        {
                            string strSelName = new string(this.m_CtrlRecordDataSt.m_vcRecordDataSt[k].m_vcchName);
                            // A row already in the selection is removed and painted back to the
                            // normal colour. This is how Ctrl+click deselects. Without Ctrl the
                            // selection was just cleared, so every row is added.
                            if (strSelName.Equals(strName))
                            {
                                bSelected = true;
                                this.m_CtrlRecordDataSt.DelRecordDataSt(recordDataSt);
                                for (int l = 0; l < this.listView_RecordFileList.Items[nCurrRow].SubItems.Count; l++)
                                {
                                    this.listView_RecordFileList.Items[nCurrRow].SubItems[l].BackColor = this.m_defRowBackColor;
                                }
                            }
                        }
                        if (!bSelected)
                        {
                            this.m_CtrlRecordDataSt.AddRecordDataSt(recordDataSt);
                            return true;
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
            /// The right-press version of bCopyCtrlRecordDataSts. It never clears the selection and
            /// never removes entries: an unselected row is added and a selected one stays. Shift
            /// still adds the range from the previous row.
            /// </summary>
            private bool bRightCopyCtrlRecordDataSts(int nCurrRow)
            {
                int nRealRow = -1;
                if (nCurrRow >= this.mvcDFInnerVarName.Count())
                {
                    nRealRow = this.m_currRow - this.mvcDFInnerVarName.Count();
                }
                else
                {
                    return false;
                }
                if (this.m_bShift)
                {
                    int lastRow = this.m_lastRow;
                    if (lastRow >= this.mvcDFInnerVarName.Count())
                    {
                        lastRow -= this.mvcDFInnerVarName.Count();
                        for (int i = lastRow; i <= nRealRow; i++)
                        {
                            RecordDataSt recordDataSt = this.m_RecordDataSt.m_vcRecordDataSt.ElementAt(i);
                            for (int j = 0; j < this.listView_RecordFileList.Items[i + this.mvcDFInnerVarName.Count()].SubItems.Count; j++)
                            {
                                this.listView_RecordFileList.Items[i + this.mvcDFInnerVarName.Count()].SubItems[j].BackColor = this.m_clkRowBackColor;
                            }
                            this.m_CtrlRecordDataSt.AddRecordDataSt(recordDataSt);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    bool bSelected = false;
                    if (nRealRow <= this.m_RecordDataSt.m_vcRecordDataSt.Count)
                    {
                        var recordDataSt = this.m_RecordDataSt.m_vcRecordDataSt.ElementAt(nRealRow);
                        string strName = new string(recordDataSt.m_vcchName);
                        for (int k = 0; k < this.m_CtrlRecordDataSt.m_vcRecordDataSt.Count; k++)
                        {
                            string strSelName = new string(this.m_CtrlRecordDataSt.m_vcRecordDataSt[k].m_vcchName);
                            if (strSelName.Equals(strName))
                            {
                                bSelected = true;
                            }
                        }
                        if (!bSelected)
                        {
                            this.m_CtrlRecordDataSt.AddRecordDataSt(recordDataSt);
                            return true;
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
            /// Purges entries whose names no longer resolve in their source list. Source 2 entries
            /// are checked against the message list and source 1 entries against the
            /// custom-variable list. Entries with any other source are kept. The index only
            /// advances when an entry stays, so removals don't skip the next one. Always returns
            /// true.
            /// </summary>
            private bool ClearValidVar()
            {
                var bRet = true;
                var i = 0;
                while (i < this.m_RecordDataSt.m_vcRecordDataSt.Count())
                {
                    var strName = new string(this.m_RecordDataSt.m_vcRecordDataSt[i].m_vcchName);
                    if (this.m_RecordDataSt.m_vcRecordDataSt[i].btDataSrc == 2)
                    {
                        if (this.m_MsgPackAddS.gGetMsgSubPackTByName(strName) == null)
                        {
                            this.m_RecordDataSt.m_vcRecordDataSt.RemoveAt(i);
                            this.m_bEdited = true;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    else if (this.m_RecordDataSt.m_vcRecordDataSt[i].btDataSrc == 1)
                    {
                        if (this.m_addConstomVarS.gGetConstomVarByName(strName) == null)
                        {
                            this.m_RecordDataSt.m_vcRecordDataSt.RemoveAt(i);
                            this.m_bEdited = true;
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
                return bRet;
            }

            /// <summary>
            /// Purges the working list, rebuilds the view and forgets the current row and Ctrl
            /// state. Keyboard actions then need a new click. The delete selection is left as it
            /// is.
            /// </summary>
            private void menuItemClearValid_Click(object sender, EventArgs e)
            {
                this.ClearValidVar();
                this.updateDataList();
                this.m_currRow = -1;
                this.m_bCtrl = false;
            }

            /// <summary>
            /// Deletes every selected entry from the working list and empties the selection. It
            /// always marks the list edited, even when nothing was selected. The rebuild drops all
            /// highlights, and the current row is reset.
            /// </summary>
            private void menuItemDel_Click(object sender, EventArgs e)
            {
                for (int i = 0; i < this.m_CtrlRecordDataSt.m_vcRecordDataSt.Count; i++)
                {
                    var recordDataSt = this.m_CtrlRecordDataSt.m_vcRecordDataSt[i];
                    this.m_RecordDataSt.DelRecordDataSt(recordDataSt);
                }
                this.m_bEdited = true;
                this.m_CtrlRecordDataSt.m_vcRecordDataSt.Clear();
                this.updateDataList();
                this.m_currRow = -1;
                this.m_bCtrl = false;
            }

            /// <summary>
            /// Fills the fixed built-in list. The order of the IDs sets the order and numbering of
            /// the top rows. Each name is fetched from the custom-variable list by ID, so the two
            /// lists always line up by position.
            /// </summary>
            private void InitInnerVar()
            {
                this.mvcDFInnerVarID.Clear();
                this.mvcDFInnerVarID.Add(20971526u);
                this.mvcDFInnerVarID.Add(20971527u);
                this.mvcDFInnerVarID.Add(20971530u);
                this.mvcDFInnerVarID.Add(22020114u);
                this.mvcDFInnerVarID.Add(24117283u);
                this.mvcDFInnerVarID.Add(24117284u);
                this.mvcDFInnerVarID.Add(24117295u);
                this.mvcDFInnerVarID.Add(24117298u);
                this.mvcDFInnerVarName.Clear();
                for (int i = 0; i < this.mvcDFInnerVarID.Count; i++)
                {
                    this.mvcDFInnerVarName.Add(new string(this.m_addConstomVarS.gGetConstomVarByID(this.mvcDFInnerVarID[i]).m_vcchName));
                }
            }

            /// <summary>
            /// Rebuilds the whole view from the built-ins and the working list, inside
            /// BeginUpdate/EndUpdate so it repaints once. All highlight colours are lost, so
            /// callers repaint the current row afterwards. The view always ends up with a
            /// placeholder row.
            /// </summary>
            private void updateDataList()
            {
                this.listView_RecordFileList.BeginUpdate();
                this.listView_RecordFileList.Items.Clear();
                string strIndex = "";
                for (int i = 0; i < this.mvcDFInnerVarName.Count; i++)
                {
                    ListViewItem listViewItem = this.listView_RecordFileList.Items.Add("");
                    // Per-cell BackColor only takes effect when the item doesn't apply its own
                    // style to its subitems.
                    this.listView_RecordFileList.Items[i].UseItemStyleForSubItems = false;
                    strIndex = "";
                    strIndex = (i + 1).ToString();
                    listViewItem.SubItems.Add(strIndex);
                    listViewItem.SubItems.Add(this.mvcDFInnerVarName[i]);
                    // Built-in comments come from the ID cast to TagID_Certain, not from the
                    // custom-variable list.
                    listViewItem.SubItems.Add(Misc.CertainVarCommentToEStr((TagID_Certain)this.mvcDFInnerVarID[i]));
                    this.listView_RecordFileList.Items[i].SubItems[0].BackColor = this.m_clkInnerVarBackColor;
                    this.listView_RecordFileList.Items[i].SubItems[1].BackColor = this.m_clkInnerVarBackColor;
                    this.listView_RecordFileList.Items[i].SubItems[2].BackColor = this.m_clkInnerVarBackColor;
                    this.listView_RecordFileList.Items[i].SubItems[3].BackColor = this.m_clkInnerVarBackColor;
                }
                // An empty working list shows only the built-ins plus a new placeholder. The early
                // return still ends the update.
                if (this.m_RecordDataSt.m_vcRecordDataSt.Count <= 0)
                {
                    AddSpaceDataItem();
                    this.listView_RecordFileList.EndUpdate();
                    return;
                }
                bool bHasSpaceRow = false;
                for (int i = 0; i < this.m_RecordDataSt.m_vcRecordDataSt.Count; i++)
                {
                    ListViewItem listViewItem = this.listView_RecordFileList.Items.Add("");
                    this.listView_RecordFileList.Items[i + this.mvcDFInnerVarName.Count].UseItemStyleForSubItems = false;
                    var recordDataSt = this.m_RecordDataSt.m_vcRecordDataSt[i];
                    if (recordDataSt.m_bSpaceRow)
                    {
                        bHasSpaceRow = true;
                    }
                    strIndex = "";
                    // Entry i is numbered after the built-ins. With 8 built-ins, entry 0 shows as
                    // 9.
                    strIndex = (i + this.mvcDFInnerVarName.Count + 1).ToString();
                    listViewItem.SubItems.Add(strIndex);
                    string strName = "";
                    strName = new string(recordDataSt.m_vcchName);
                    listViewItem.SubItems.Add(strName);
                    string strComment = "";
                    // A source 1 comment is looked up by name, then by stored ID, and otherwise
                    // falls back to the name itself. Source 2 gets the import comment, and any
                    // other source, placeholders included, gets an empty comment.
                    if (recordDataSt.btDataSrc == 1)
                    {
                        ConstomVar constomVar = new ConstomVar();
                        constomVar = this.m_addConstomVarS.gGetConstomVarByName(strName);
                        if (constomVar != null)
                        {
                            strComment = new string(constomVar.m_vcchComment);
                        }
                        else
                        {
                            constomVar = this.m_addConstomVarS.gGetConstomVarByID(recordDataSt.dwVarID);
                            if (constomVar != null)
                            {
                                strComment = new string(constomVar.m_vcchComment);
                            }
                            else
                            {
                                strComment = strName;
                            }
                        }
                    }
                    else if (recordDataSt.btDataSrc == 2)
                    {
                        strComment = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataImportComment);
                    }
                    listViewItem.SubItems.Add(strComment);
                }
                // A placeholder is appended only when no entry is marked as one. An existing
                // placeholder keeps its place in the list.
                if (!bHasSpaceRow)
                {
                    AddSpaceDataItem();
                }
                this.listView_RecordFileList.EndUpdate();
                return;
            }

            /// <summary>
            /// Returns true when the name exists in the message sub-pack list. Otherwise it fills
            /// strError with a localized "must be watched" message that ends with the name, and
            /// returns false.
            /// </summary>
            private bool CheckMsgSubPackVarIsWatched(string strMsgName, ref string strError)
            {
                if (this.m_MsgPackAddS.gGetMsgSubPackTByName(strMsgName) == null)
                {
                    strError = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataShowSet) + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_RecordSetWatchDBCVar) + " " + strMsgName;
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Writes the result back on every close. The caller's list is cleared and refilled
            /// with the working entries, skipping placeholders, and DialogResult is set to OK even
            /// in read-only mode.
            /// </summary>
            private void winFormRecordFileManager_FormClosing(object sender, FormClosingEventArgs e)
            {
                this.inRecordDataSts.m_vcRecordDataSt.Clear();
                for (int i = 0; i < this.m_RecordDataSt.m_vcRecordDataSt.Count(); i++)
                {
                    if (!(this.m_RecordDataSt.m_vcRecordDataSt[i].m_bSpaceRow))
                    {
                        // The working entry objects themselves go into the caller's list.
                        this.inRecordDataSts.m_vcRecordDataSt.Add(this.m_RecordDataSt.m_vcRecordDataSt[i]);
                    }
                }
                base.DialogResult = DialogResult.OK;
                return;
            }

            /// <summary>
            /// Returns true with a localized message when strName matches a built-in name, or a
            /// working entry other than entry nRealRow. Excluding nRealRow lets a row keep its own
            /// name. The message gives the 1-based view number: with 8 built-ins, a clash with
            /// entry 3 is reported as row 12.
            /// </summary>
            public bool VarIsInList(string strName, int nRealRow, ref string strError)
            {
                bool bInList = false;
                for (int i = 0; i < this.mvcDFInnerVarName.Count(); i++)
                {
                    string innerName = this.mvcDFInnerVarName[i];
                    if (strName.Equals(innerName))
                    {
                        bInList = true;
                        strError = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (i + 1).ToString() + " : " + innerName + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataShowRepeat);
                        return bInList;
                    }
                }
                for (int j = 0; j < this.m_RecordDataSt.m_vcRecordDataSt.Count(); j++)
                {
                    string strEntryName = new string(this.m_RecordDataSt.m_vcRecordDataSt[j].m_vcchName);
                    if (strName.Equals(strEntryName) && nRealRow != j)
                    {
                        bInList = true;
                        strError = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (j + 1 + this.mvcDFInnerVarName.Count()).ToString() + " : " + strEntryName + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataShowRepeat);
                        return bInList;
                    }
                }
                return bInList;
            }

            /// <summary>
            /// Swaps the current entry with the one above by copying fields, rebuilds, and moves
            /// the highlight and m_currRow up one row. Built-in rows and placeholders don't move.
            /// The first entry doesn't swap, but the view is still rebuilt.
            /// </summary>
            private void btnMoveUp_Click(object sender, EventArgs e)
            {
                if (this.m_currRow >= this.mvcDFInnerVarName.Count())
                {
                    this.m_nRealRow = this.m_currRow - this.mvcDFInnerVarName.Count();
                }
                else
                {
                    return;
                }
                if (this.m_nRealRow < 0 || this.m_nRealRow > this.m_RecordDataSt.m_vcRecordDataSt.Count)
                {
                    return;
                }
                if (this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].m_bSpaceRow)
                {
                    return;
                }
                // Swapping copies ID, source, export flag and name only. The lower slot gets a
                // fresh object and the upper object is overwritten in place, so m_bSpaceRow is not
                // carried across.
                RecordDataSt recordDataSt = new RecordDataSt();
                recordDataSt.dwVarID = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].dwVarID;
                recordDataSt.btDataSrc = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].btDataSrc;
                recordDataSt.btToExport = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].btToExport;
                recordDataSt.m_vcchName = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].m_vcchName;
                if (this.m_nRealRow - 1 >= 0)
                {
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].dwVarID = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow - 1].dwVarID;
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].btDataSrc = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow - 1].btDataSrc;
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].btToExport = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow - 1].btToExport;
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].m_vcchName = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow - 1].m_vcchName;
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow - 1] = recordDataSt;
                }
                this.updateDataList();
                // Example: with 8 built-ins and view row 11 (entry 3), entries 2 and 3 swap and
                // the highlight moves to row 10, following the moved entry.
                if (this.m_nRealRow - 1 >= 0 && this.m_currRow - 1 >= 0 && this.m_currRow < this.listView_RecordFileList.Items.Count)
                {
                    for (int i = 0; i < this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count; i++)
                    {
                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[i].BackColor = this.m_defRowBackColor;
                    }
                    this.m_currRow--;
                    this.m_lastRow = this.m_currRow;
                    for (int i = 0; i < this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count; i++)
                    {
                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[i].BackColor = this.m_clkRowBackColor;
                    }
                    this.listView_RecordFileList.Items[this.m_currRow].EnsureVisible();
                }
                return;
            }

            /// <summary>
            /// The downward version of btnMoveUp_Click. It refuses to swap with a placeholder
            /// below, returning before any rebuild, and the last entry only triggers a rebuild.
            /// </summary>
            private void btnMoveDown_Click(object sender, EventArgs e)
            {
                if (this.m_currRow >= this.mvcDFInnerVarName.Count())
                {
                    this.m_nRealRow = this.m_currRow - this.mvcDFInnerVarName.Count();
                }
                else
                {
                    return;
                }
                if (this.m_nRealRow < 0 || this.m_nRealRow > this.m_RecordDataSt.m_vcRecordDataSt.Count)
                {
                    return;
                }
                if (this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].m_bSpaceRow)
                {
                    return;
                }
                RecordDataSt recordDataSt = new RecordDataSt();
                recordDataSt.dwVarID = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].dwVarID;
                recordDataSt.btDataSrc = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].btDataSrc;
                recordDataSt.btToExport = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].btToExport;
                recordDataSt.m_vcchName = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].m_vcchName;
                if (this.m_nRealRow + 1 < this.m_RecordDataSt.m_vcRecordDataSt.Count)
                {
                    // A placeholder always stays after the real entries, so nothing can be moved
                    // past it.
                    if (this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow + 1].m_bSpaceRow)
                    {
                        return;
                    }
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].dwVarID = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow + 1].dwVarID;
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].btDataSrc = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow + 1].btDataSrc;
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].btToExport = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow + 1].btToExport;
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow].m_vcchName = this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow + 1].m_vcchName;
                    this.m_RecordDataSt.m_vcRecordDataSt[this.m_nRealRow + 1] = recordDataSt;
                }
                this.updateDataList();
                if (this.m_nRealRow + 1 < this.m_RecordDataSt.m_vcRecordDataSt.Count && this.m_currRow + 1 < this.listView_RecordFileList.Items.Count)
                {
                    for (int i = 0; i < this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count; i++)
                    {
                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[i].BackColor = this.m_defRowBackColor;
                    }
                    this.m_currRow++;
                    this.m_lastRow = this.m_currRow;
                    for (int i = 0; i < this.listView_RecordFileList.Items[this.m_currRow].SubItems.Count; i++)
                    {
                        this.listView_RecordFileList.Items[this.m_currRow].SubItems[i].BackColor = this.m_clkRowBackColor;
                    }
                    this.listView_RecordFileList.Items[this.m_currRow].EnsureVisible();
                }
                return;
            }

            /// <summary>
            /// Tracks Ctrl and Shift and maps keys to actions. Ctrl+D or Delete deletes, and Ctrl+C
            /// purges. Ctrl or Shift with Up/Down moves the entry, and a plain Up/Down moves the
            /// highlight. Apart from the modifier tracking, nothing happens until a row is current.
            /// </summary>
            private void listView_RecordFileList_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.ControlKey)
                {
                    this.m_bCtrl = true;
                }
                if (e.KeyCode == Keys.ShiftKey)
                {
                    this.m_bShift = true;
                }
                if (this.m_currRow < 0)
                {
                    return;
                }
                if (e.KeyCode == Keys.D)
                {
                    if (this.m_bCtrl)
                    {
                        menuItemDel_Click(null, null);
                    }
                }
                else if (e.KeyCode == Keys.C)
                {
                    if (this.m_bCtrl)
                    {
                        menuItemClearValid_Click(null, null);
                    }
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    // Delete needs no modifier and acts on the selection set, not on the
                    // highlighted row.
                    menuItemDel_Click(null, null);
                }
                if (e.KeyCode == Keys.Up)
                {
                    if (this.m_bCtrl)
                    {
                        btnMoveUp_Click(null, null);
                        return;
                    }
                    if (this.m_bShift)
                    {
                        btnMoveUp_Click(null, null);
                        return;
                    }
                    // A plain Up stops at the first editable row, because it only steps while the
                    // current row is past the built-ins. Only the highlight and m_currRow change,
                    // and the delete selection is not touched.
                    if (this.m_currRow > this.mvcDFInnerVarName.Count())
                    {
                        for (int i = 0; i < this.listView_RecordFileList.Items[this.m_currRow - 1].SubItems.Count; i++)
                        {
                            this.listView_RecordFileList.Items[this.m_currRow - 1].SubItems[i].BackColor = this.m_clkRowBackColor;
                        }
                        this.m_currRow--;
                    }
                    if (this.m_lastRow >= 0 && this.m_lastRow != this.m_currRow)
                    {
                        if (this.m_lastRow < this.listView_RecordFileList.Items.Count)
                        {
                            for (int i = 0; i < this.listView_RecordFileList.Items[this.m_lastRow].SubItems.Count; i++)
                            {
                                this.listView_RecordFileList.Items[this.m_lastRow].SubItems[i].BackColor = this.m_defRowBackColor;
                            }
                        }
                    }
                    this.m_lastRow = this.m_currRow;
                    return;
                }
                if (e.KeyCode == Keys.Down)
                {
                    if (this.m_bCtrl)
                    {
                        btnMoveDown_Click(null, null);
                        return;
                    }
                    if (this.m_bShift)
                    {
                        btnMoveDown_Click(null, null);
                        return;
                    }
                    // A plain Down steps while a next row exists, which can include moving onto
                    // the placeholder.
                    if (this.m_currRow >= this.mvcDFInnerVarName.Count() && this.m_currRow + 1 < this.listView_RecordFileList.Items.Count)
                    {
                        for (int i = 0; i < this.listView_RecordFileList.Items[this.m_currRow + 1].SubItems.Count; i++)
                        {
                            this.listView_RecordFileList.Items[this.m_currRow + 1].SubItems[i].BackColor = this.m_clkRowBackColor;
                        }
                        this.m_currRow++;
                    }
                    if (this.m_lastRow >= 0 && this.m_lastRow != this.m_currRow && this.m_lastRow < this.listView_RecordFileList.Items.Count)
                    {
                        for (int i = 0; i < this.listView_RecordFileList.Items[this.m_lastRow].SubItems.Count; i++)
                        {
                            this.listView_RecordFileList.Items[this.m_lastRow].SubItems[i].BackColor = this.m_defRowBackColor;
                        }
                    }
                    this.m_lastRow = this.m_currRow;
                    return;
                }
                return;
            }

            /// <summary>
            /// Clears the modifier flags when Ctrl or Shift is released while the list has focus.
            /// </summary>
            private void listView_RecordFileList_KeyUp(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.ControlKey)
                {
                    this.m_bCtrl = false;
                }
                if (e.KeyCode == Keys.ShiftKey)
                {
                    this.m_bShift = false;
                }
                return;
            }

        /// <summary>
        /// Returns the system double-click interval in milliseconds. It is used as the timer
        /// interval that separates single and double presses.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetDoubleClickTime();

        /// <summary>
        /// Returns the scroll thumb position of the window's bar. nBar 0 is horizontal and nBar 1
        /// is vertical.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetScrollPos(nint hwnd, int nBar);
    }
