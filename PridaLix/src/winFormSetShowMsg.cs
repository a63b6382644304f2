/*
 * Shows one row per message gathered from every group in the add-set and marks the current barcode
 * message with "√". A mouse-up on the "set as barcode" cell puts the one shared CheckBox over that
 * cell. When the CheckBox loses focus, the choice is copied into the barcode object the caller
 * passed and the list is rebuilt. The row index is the only link between a ListView row and its
 * message in m_vcMsgSubPackTs, so both must be filled in the same order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace PridaLix
{
    public partial class winFormSetShowMsg : Form
    {
        // 构造：收集所有消息，并记录当前条码消息
        public winFormSetShowMsg(ref MsgSubPackT mMsgBarcodeSubPackT, MsgSubPackTAddS mMsgSubPackTAddS, bool bReadOnly = false)
        {
            // InitializeComponent must run first, because updateDataList below fills
            // listViewCheckMsg.
            InitializeComponent();
            m_bReadOnly = bReadOnly;
            m_MsgSubPackTAddS = mMsgSubPackTAddS;
            m_vcMsgSubPackTs.Clear();
            // Flattens the nested groups into one list in group order; for example, groups holding
            // 2 and 3 messages give rows 0–4.
            for (int i = 0; i < m_MsgSubPackTAddS.m_vcMsgSubPackTAdds.Count(); ++i)
            {
                for (int j = 0; j < m_MsgSubPackTAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; ++j)
                {
                    MsgSubPackT mSubPackT = m_MsgSubPackTAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j];
                    m_vcMsgSubPackTs.Add(mSubPackT);
                }
            }
            // Keeps the caller's object itself, not a copy, so the edit in CheckBoxCtrl_Leave
            // changes the object the caller holds.
            m_MsgBarcodeSubPackT = mMsgBarcodeSubPackT;
            updateDataList();
        }

        // 加载状态下初始化动态控件
        private void winFormSetShowMsg_Load(object sender, EventArgs e)
        {
            // Runs at Load rather than in the constructor, after the list already holds its rows.
            initDynamicCtrls();

            if (m_bReadOnly)
            {
                this.btnSel_Ok.Enabled = false;
            }
            
            stxtBarcodeSet.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetBarcodeMsg);
            this.btnSel_Ok.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtnOk);
            
            this.listViewCheckMsg.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetBarcodeSetAsBarcode);
            this.listViewCheckMsg.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SetBarcodeMsgName);
        }

        // 初始化动态控件
        private void initDynamicCtrls()
        {
            // Column 1 is the "set as barcode" column; column 0 has width 0 and is never visible.
            ColumnHeader chd = listViewCheckMsg.Columns[1];     // 取出 取值 列
            int iItemWidth = chd.Width;
            int iowidth = listViewCheckMsg.Columns[1].Width;
            // The row height comes from the 1×21 ImageList, so rows are 21 px and this gives 23.
            int iItemHigh = imgListHight.ImageSize.Height + 2;
            int ioHigh = imgListHight.ImageSize.Height + 2;

            cbxSwitch.Checked = false;
            cbxSwitch.BringToFront();
            cbxSwitch.BackColor = m_clkCbxBackColor;
            cbxSwitch.Leave += new EventHandler(CheckBoxCtrl_Leave);    // 加载失焦离开 事件

            // With the 120 px column this gives x = 240, so the first placement is (240, 23) with
            // size 120×23; editCbxSwitchItem replaces these bounds before the box is ever shown.
            iowidth += chd.Width;

            chd = listViewCheckMsg.Columns[1];       // 取出 取值 列
            iItemWidth = chd.Width;
            cbxSwitch.Location = new Point(iowidth, iItemHigh);
            cbxSwitch.Size = new Size(iItemWidth, ioHigh);
            // The CheckBox is a child of the ListView, so the sub-item bounds used later are
            // already in its coordinates.
            this.listViewCheckMsg.Controls.Add(cbxSwitch);          // 将CheckBox添加到ListView的控件集合中 
            cbxSwitch.Visible = false;      // 先隐藏

            // Saved so a highlighted row can be restored to the list's own background.
            m_defRowBackColor = listViewCheckMsg.BackColor;
        }

        // 更新数据显示
        private void updateDataList()
        {
            listViewCheckMsg.BeginUpdate();         // 清空列表 前 使用BeginUpdate()方法允许列表暂缓绘制，在ListView对象中添加项完成后再进行绘制，从而提高性能
            // Rebuilding from scratch drops any cell text that the CheckBox editing left cleared.
            listViewCheckMsg.Items.Clear();

            // 加载消息
            for (int i = 0; i < m_vcMsgSubPackTs.Count(); ++i)
            {
                MsgSubPackT mSubPackT = m_vcMsgSubPackTs[i];
                ListViewItem item = listViewCheckMsg.Items.Add("");
                // 设置为条码
                string strValue = "";
                if (this.m_MsgBarcodeSubPackT != null)
                {
                    // A message matches the barcode only if all three fields are equal, so every
                    // row sharing that triple gets the mark.
                    if (this.m_MsgBarcodeSubPackT.m_dwMsgID == mSubPackT.m_dwMsgID
                        && this.m_MsgBarcodeSubPackT.m_dwBisData == mSubPackT.m_dwBisData
                        && this.m_MsgBarcodeSubPackT.m_dwMultiPlexValue == mSubPackT.m_dwMultiPlexValue)
                    {
                        strValue = "√";
                    }
                }
                item.SubItems.Add(strValue);
                // 消息名
                string strMsgName = "";
                // The name is built from the whole char array, so any trailing characters stay in
                // the text.
                strMsgName = new string(mSubPackT.m_vcchName);
                item.SubItems.Add(strMsgName);
            }
            listViewCheckMsg.EndUpdate();
        }

        // 隐藏动态控件
        private bool hideDynamicCtrls()
        {
            bool bFlagCtrlVisable = true;
            // Returns whether the box was showing; hiding it also clears the bound row so a later
            // Leave writes nothing.
            if (cbxSwitch.Visible)
            {
                cbxSwitch.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else
            {
                bFlagCtrlVisable = false;
            }
            return bFlagCtrlVisable;
        }

        // 退出窗口时返回OK
        private void winFormSetShowMsg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close reports OK, whatever way the window is closed.
            this.DialogResult = DialogResult.OK;
        }

        // 修改当前行 及对应 所在列 的编辑框，
        // 并给出该控件的绑定标记，以便控件失焦时更新条码消息。
        // （CheckBox 控件是Vislble=false【藏起来了】的，要通过点击事件使之回现。
        private void listViewCheckMsg_MouseUp(object sender, MouseEventArgs e)
        {
            // Any earlier editor is hidden first; in read-only mode this is all a click does.
            hideDynamicCtrls();
            if (m_bReadOnly) return;
            Point clkPnt = new Point(e.X, e.Y);
            m_MouseButton = e.Button;

            ListViewItem clkItem = listViewCheckMsg.HitTest(clkPnt).Item;      // 这下级的HitTest，要是为1 就是第二行
            if (clkItem != null)
            {// 这一行确实有 第0列 表格（item）
                m_currRow = this.listViewCheckMsg.Items.IndexOf(clkItem);      // 获取指定列表项的位置 从0开始的
            }
            else
            {
                ListView olv = (ListView)sender;
                // Columns[0].ImageList is the list's SmallImageList, so this height is the 21 px
                // row height.
                int ilistHeadHigh = olv.Columns[0].ImageList.ImageSize.Height + olv.Margin.Top;       // 标题行高
                if (listViewCheckMsg.Items.Count == 0)
                {// 全空的情况，那么点击在第0行
                    m_currRow = 0;
                }
                else
                {// 这一行没 有 第0列 表格（item）
                    // Example: with 5 rows, (5+2)*21 = 147, so a click at Y 140 below the last row
                    // gives m_currRow 5, which matches no item and edits nothing.
                    int iAbsShowHigh = (listViewCheckMsg.Items.Count + 2) * olv.Columns[0].ImageList.ImageSize.Height;       // 绝对高
                    if (e.Y < iAbsShowHigh)
                    {// 有 ，低于 当前最后项，小于 绝对高，差在了 一 行
                        m_currRow = listViewCheckMsg.Items.Count;
                    }
                    else
                    {// 为空
                        return;
                    }
                }
            }

            int iListHeadWidth = 0;         // 标题列宽
            int i = 0;
            // Sums column widths until they pass the click X; with widths 0, 120 and 300, X 50
            // gives column 1 and X 500 runs past all three columns and returns.
            for (; i < listViewCheckMsg.Columns.Count; ++i)
            {
                iListHeadWidth += listViewCheckMsg.Columns[i].Width;
                if (iListHeadWidth > e.X) break;
            }
            if (i >= listViewCheckMsg.Columns.Count)
            {
                return;
            }
            m_currClm = i;

            if (listViewCheckMsg.Items.Count > 0)
            {
                if (m_currRow < listViewCheckMsg.Items.Count && m_currRow < m_vcMsgSubPackTs.Count)
                {
                    ListViewItem.ListViewSubItem selListSubItem = listViewCheckMsg.Items[m_currRow].SubItems[m_currClm];
                    // The bound row is what CheckBoxCtrl_Leave uses to find the message to copy.
                    m_btCtrlBindRow = m_currRow;                                       // 绑定行列

                    // 为CBX列
                    if (m_currClm == 1)
                    {
                        string sSetBarcodeValue = selListSubItem.Text;
                        string sCheckmark = "√";
                        bool bValue = false;
                        if (sSetBarcodeValue.Equals(sCheckmark))
                        {
                            bValue = true;
                        }
                        // Clears the mark under the box; the Leave handler writes it back or
                        // rebuilds the list.
                        selListSubItem.Text = "";
                        editCbxSwitchItem(selListSubItem, bValue);                       // 修改条码 列
                    }
                    this.listViewCheckMsg.Items[m_currRow].BackColor = m_clkRowBackColor;
                }

                // Only a different earlier row is repainted, so clicking the same row twice does
                // not flash.
                if (m_lastRow >= 0)
                {
                    if (m_lastRow != m_currRow) // 为了不闪烁
                    {
                        if (m_lastRow < listViewCheckMsg.Items.Count)
                        {
                            this.listViewCheckMsg.Items[m_lastRow].BackColor = m_defRowBackColor;
                        }
                    }
                }
                m_lastRow = m_currRow;
            }
            else
            {
                // With no rows, a click only adds one empty item.
                listViewCheckMsg.Items.Add("");
            }
        }

        // 点击CbxSwitch列，显示CheckBox动态编辑框
        private void editCbxSwitchItem(ListViewItem.ListViewSubItem subItem, bool bChecked)
        {
            if (subItem != null)
            {
                Rectangle br = subItem.Bounds;
                // Leaves a 20 px margin on the left of the cell; for a 120 px cell the box is 100
                // px wide, one pixel higher and as tall as the row.
                cbxSwitch.Bounds = new Rectangle(br.Left + 20, br.Top - 1, br.Width - 20, br.Height);
                cbxSwitch.Text = "";
                cbxSwitch.Visible = true;
                // The Tag holds the sub-item so the Leave handler can write the mark back into
                // that cell.
                cbxSwitch.Tag= subItem;
                cbxSwitch.Select();
                cbxSwitch.Focus();
            }

            if (bChecked)
            {
                cbxSwitch.Checked = true;
            }
            else 
            {
                cbxSwitch.Checked = false;
            }
        }

        // 动态编辑框失去焦点 时的响应函数，用以写入对应变量值
        private void CheckBoxCtrl_Leave(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.CheckBox)
            {
                System.Windows.Forms.CheckBox check = (System.Windows.Forms.CheckBox)sender;
                if (check.Tag is System.Windows.Forms.ListViewItem.ListViewSubItem)
                {
                    if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listViewCheckMsg.Items.Count)
                    {
                        int index = m_btCtrlBindRow;
                        string strText = "";
                        MsgSubPackT msgT = this.m_vcMsgSubPackTs[index];
                        if (check.Checked)
                        {
                            // Checking overwrites the caller's barcode object with this message;
                            // unchecking leaves that object as it is, so the rebuild below marks
                            // rows from whatever it still holds.
                            if (m_MsgBarcodeSubPackT != null)
                            {
                                m_MsgBarcodeSubPackT.Copy(msgT);
                            }
                            strText = "√";
                        }
                        else
                        {
                            strText = "";
                        }
                        ((ListViewItem.ListViewSubItem)check.Tag).Text = strText;

                        // 修改绑定: 
                        if (e == null)
                        {
                            check.Visible = false;
                            listViewCheckMsg.Focus();   // 只猜测为CheckBox先于 ListView 获取的焦点 ！
                        }
                    }
                }
            }

            // The box is hidden and the list is rebuilt from the barcode object whatever the
            // branch above did.
            hideDynamicCtrls();
            updateDataList();
        }

        /// <summary>
        /// A null barcode only shows a message box; the dialog still ends with OK.
        /// </summary>
        private void btnSel_Ok_Click(object sender, EventArgs e)
        {
            if(this.m_MsgBarcodeSubPackT == null)
            {
                MessageBox.Show("UnKnow VarID!!!");
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
