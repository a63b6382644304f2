/*
 * Provides in-place editing for the charge voltage-rise and discharge voltage-drop tables on the
 * protection parameter form, and moves their values to and from m_ProfProtectParam. A mouse-up on
 * a list finds the clicked row and column, stores them in the m_currRow/m_currClm fields, and lays
 * a textbox or dropdown over that cell with the cell saved in the editor's Tag. When the editor
 * loses focus, the Leave handler writes the value back into the cell and re-reads the whole table
 * through a getter into m_ProfProtectParam. Radio buttons switch a table between voltage-range and
 * capacity-range mode, relabel its columns and refill its rows through a setter. The getters index
 * rows 0 to 2 and columns 1 to 5 directly, so a setter must have built the three six-cell rows
 * first.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PridaLix
{
    //专业测试保护参数界面
    public partial class winFormProtectParam : Form
    {
        ////////////////////以下是动态参数设置区域        
        //创建动态下拉显示框--充电
        private void editCbxChgSelectParam(ListViewItem.ListViewSubItem subItem)
        {
            // A null cell is skipped, so the dropdown keeps whatever visibility, position and Tag
            // it had before.
            if (subItem != null)
            {
                Rectangle currRec = subItem.Bounds;
                // The editor sits one pixel inside the cell bounds so the grid lines stay visible.
                cBoxChgSelectParam.Bounds = new Rectangle(currRec.Left + 1, currRec.Top - 1, currRec.Width - 1, currRec.Height);
                // The dropdown opens showing the cell's current operator text.
                cBoxChgSelectParam.Text = subItem.Text;
                cBoxChgSelectParam.Visible = true;
                Misc.BringToFrontOfList(cBoxChgSelectParam);
                // Tag holds the target cell so the Leave handler knows where to write the chosen
                // value.
                cBoxChgSelectParam.Tag = subItem;
                // Select and Focus together make the overlaid dropdown take keyboard input right
                // away.
                cBoxChgSelectParam.Select();
                cBoxChgSelectParam.Focus();
            }
        }

        //创建动态输入框--放电
        private void editDChgInputParamItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            // This follows the dropdown pattern but uses a textbox whose background colour comes
            // from the caller. Its top edge lines up with the cell instead of sitting one pixel
            // higher, so a cell at (40, 20, 80, 17) gets a textbox at (41, 20, 79, 17).
            if (subItem != null)
            {
                Rectangle currRec = subItem.Bounds;
                txtDChgInputParam.Bounds = new Rectangle(currRec.Left + 1, currRec.Top, currRec.Width - 1, currRec.Height);
                txtDChgInputParam.Visible = true;                
                // Brought to front so the textbox draws over the list cell it covers.
                Misc.BringToFrontOfList(txtDChgInputParam);
                // The colour is applied on every call, so each caller decides the look of the
                // shared textbox.
                txtDChgInputParam.BackColor = ckColor;
                txtDChgInputParam.Text = subItem.Text;
                // The cell reference in Tag is what voltageDChgDrop_Leave checks before it writes
                // the typed text back.
                txtDChgInputParam.Tag = subItem;
                // Only Focus is called here; the dropdown editors also call Select first.
                txtDChgInputParam.Focus();
            }
        }

        //创建动态输入框--充电电压波动
        private void editVoltFlucInputParamItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            // This uses the same overlay steps as editDChgInputParamItem, but with the dedicated
            // voltage-fluctuation textbox, and stores the target cell in its Tag.
            if (subItem != null)
            {
                Rectangle currRec = subItem.Bounds;
                txtVoltFlucInputParam.Bounds = new Rectangle(currRec.Left + 1, currRec.Top, currRec.Width - 1, currRec.Height);
                txtVoltFlucInputParam.Visible = true;
                Misc.BringToFrontOfList(txtVoltFlucInputParam);
                txtVoltFlucInputParam.BackColor = ckColor;
                txtVoltFlucInputParam.Text = subItem.Text;
                txtVoltFlucInputParam.Tag = subItem;
                txtVoltFlucInputParam.Focus();
            }
        }

        //创建动态输入框--充电电流波动
        private void editCurrFlucInputParamItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            // This uses the same overlay steps with the dedicated current-fluctuation textbox;
            // only the target control differs from the voltage-fluctuation editor.
            if (subItem != null)
            {
                Rectangle currRec = subItem.Bounds;
                txtCurrFlucInputParam.Bounds = new Rectangle(currRec.Left + 1, currRec.Top, currRec.Width - 1, currRec.Height);
                txtCurrFlucInputParam.Visible = true;
                Misc.BringToFrontOfList(txtCurrFlucInputParam);
                txtCurrFlucInputParam.BackColor = ckColor;
                txtCurrFlucInputParam.Text = subItem.Text;
                txtCurrFlucInputParam.Tag = subItem;
                txtCurrFlucInputParam.Focus();
            }
        }

        //创建动态下拉显示框--放电
        private void editDCbxChgSelectParam(ListViewItem.ListViewSubItem subItem)
        {
            // The discharge dropdown mirrors editCbxChgSelectParam. Its Tag is read by the
            // ComboBox branch of voltageDChgDrop_Leave, which writes back only when the stored
            // column is 4.
            if (subItem != null)
            {
                Rectangle currRec = subItem.Bounds;
                cBoxDChgSelectParam.Bounds = new Rectangle(currRec.Left + 1, currRec.Top - 1, currRec.Width - 1, currRec.Height);
                cBoxDChgSelectParam.Text = subItem.Text;
                cBoxDChgSelectParam.Visible = true;
                Misc.BringToFrontOfList(cBoxDChgSelectParam);
                cBoxDChgSelectParam.Tag = subItem;
                cBoxDChgSelectParam.Select();
                cBoxDChgSelectParam.Focus();
            }
        }

        //charge voltage change rate
        private void radioBtnCapCut_CheckedChanged(object sender, EventArgs e)
        {
            // The mode is read from the voltage radio's Checked state, not from sender, so the
            // result is the same whichever radio button raised the event.
            string strText;
            if(this.radioBtnVoltCutChgUp.Checked)
            {
                // Column headers switch between voltage and capacity labels with their units, then
                // the rows are refilled from the matching stored set.
                strText = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                // Columns 1 and 2 hold the lower and upper bounds of the range; the getters read
                // the same two cells as dBgn and dEnd.
                this.listVoltChgUp.Columns[1].Text = strText;
                strText = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltChgUp.Columns[2].Text = strText;
                // The rows shown are replaced with the voltage-range set stored in
                // m_ProfProtectParam.
                SetCVRiseSpeedVoltData();
            }
            else
            {
                // In capacity mode the header shows the mAh unit tag, while the getter parses
                // these cells with eUnit_Cap.
                strText = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltChgUp.Columns[1].Text = strText;
                strText = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltChgUp.Columns[2].Text = strText;
                SetCVRiseSpeedCapData();
            }
        }

        //discharge voltage change rate
        private void radioBtnCapCutDChgDrop_CheckedChanged(object sender, EventArgs e)
        {
            string strText;
            // This mirrors the charge handler for the discharge drop table, using the discharge
            // voltage radio and the discharge voltage and capacity setters.
            if (this.radioBtnVoltCutDChgDrop.Checked)
            {
                strText = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltDChgDrop.Columns[1].Text = strText;
                strText = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltDChgDrop.Columns[2].Text = strText;
                SetDCVDescendSpeedVoltData();
            }
            else
            {
                strText = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltDChgDrop.Columns[1].Text = strText;
                strText = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltDChgDrop.Columns[2].Text = strText;
                SetDCVDescendSpeedCapData();
            }
        }

        //checked voltage state
        private void checkVoltDChgDropRate_CheckedChanged(object sender, EventArgs e)
        {
            // The mode radios and the table are all enabled or disabled together by the one
            // checkbox state.
            bool bChecked = this.checkVoltDChgDropRate.Checked;
            this.radioBtnVoltCutDChgDrop.Enabled = bChecked;
            this.radioBtnCapCutDChgDrop.Enabled = bChecked;
            this.listVoltDChgDrop.Enabled = bChecked;
            // Unchecking only disables the controls; the table rows and the per-row flags in
            // m_ProfProtectParam are left as they were.
            if (bChecked)
            {
                // Enabling the option resets the mode to voltage range.
                this.radioBtnVoltCutDChgDrop.Checked = true;
                this.radioBtnCapCutDChgDrop.Checked = false; 
            }
            // The enable flag is stored at once, independent of whether any row holds values.
            m_ProfProtectParam.bTelletia_DCVDescendSetting = bChecked;
        }

        //选择列表--充电电压速度
        private void listVoltageChgUp_MouseUp(object sender, MouseEventArgs e)
        {
            // Any open editor is hidden first, which fires its Leave handler and commits its value
            // before the new cell is chosen.
            hideDynamicCtrls();
            Point ptMouse = new Point();
            // The mouse position is read from Control.MousePosition and mapped into list
            // coordinates rather than taken from the event arguments.
            ptMouse = listVoltChgUp.PointToClient(Control.MousePosition);
            Point pt = new Point(ptMouse.X, ptMouse.Y);
            // HitTest gives a null Item when the click lands on no row; that case is handled by
            // the fallback below.
            ListViewItem currItem = listVoltChgUp.HitTest(pt).Item;
            if (currItem != null)
            {
                // The row index is kept in a field so the Leave handler can check it after the
                // editor loses focus.
                m_currRowlistVoltageChgUp = listVoltChgUp.Items.IndexOf(currItem);
            }
            else
            {
                // When the click hits no item, it is accepted only if it lies within twice the
                // image height plus top margin, which is treated as the first row; lower clicks on
                // empty space are ignored. Columns[0] must have an ImageList or this throws.
                ListView tempListView = listVoltChgUp;
                // With a 16-pixel image and a top margin of 3, the limit is (16 + 3) × 2 = 38. A
                // click at Y = 30 edits row 0 and a click at Y = 50 is ignored.
                int nImageHeight = tempListView.Columns[0].ImageList.ImageSize.Height;
                nImageHeight += tempListView.Margin.Top;
                nImageHeight *= 2;
                if (pt.Y > nImageHeight)
                {
                    return;
                }
                m_currRowlistVoltageChgUp = 0;
            }
            // The column is found from accumulated widths rather than from the hit-test result.
            int nAddWidth = 0;
            int nClm = 0;
            // Walks column widths left to right until the running total passes the click X; for
            // widths 40, 80, 80, a click at X = 100 stops at column 1.
            for (; nClm < listVoltChgUp.Columns.Count; nClm++)
            {
                nAddWidth += listVoltChgUp.Columns[nClm].Width;
                // The comparison is strict, so a click exactly on a boundary belongs to the next
                // column. With widths 40 and 80, X = 120 gives a total of 120 after column 1,
                // which is not greater, so column 2 is chosen.
                if (nAddWidth > pt.X)
                {
                    break;
                }
            }
            // A click past the last column edits nothing.
            if (nClm >= listVoltChgUp.Columns.Count)
            {
                return;
            }
            else
            {
                // Like the row, the column is stored for the Leave handler, which uses it to
                // decide whether a write is allowed.
                m_currClmlistVoltageChgUp = nClm;
            }
            // Each row built by the setters has six cells (the index plus five values), so any
            // column from 0 to 5 is a valid subitem index.
            ListViewItem.ListViewSubItem subItem = listVoltChgUp.Items[m_currRowlistVoltageChgUp].SubItems[m_currClmlistVoltageChgUp];
            // Columns 1, 2, 3 and 5 are free text; column 4 is the operator dropdown; column 0,
            // the row number, is not editable.
            if (m_currClmlistVoltageChgUp == 1 || m_currClmlistVoltageChgUp == 2 || m_currClmlistVoltageChgUp == 3 || m_currClmlistVoltageChgUp == 5)
            {
                // Free-text columns get a textbox editor with a fixed green background.
                editChgInputParamItem(subItem, Color.FromArgb(144, 238, 144));
            }
            else if (m_currClmlistVoltageChgUp == 4)
            {
                // The operator column opens the dropdown; the value it writes comes from m_vcOpt
                // on Leave.
                editCbxChgSelectParam(subItem);
            }
        }

        //choose voltage listview --drop
        private void listVoltDChgDrop_MouseUp(object sender, MouseEventArgs e)
        {
            // This mirrors the charge handler but keeps its own row and column fields, so a
            // selection in one table does not move the other.
            hideDynamicCtrls();
            Point ptMouse = new Point();
            ptMouse = listVoltDChgDrop.PointToClient(Control.MousePosition);
            Point pt = new Point(ptMouse.X, ptMouse.Y);
            ListViewItem currItem = listVoltDChgDrop.HitTest(pt).Item;
            if (currItem != null)
            {
                m_currRowlistVoltageDrop = listVoltDChgDrop.Items.IndexOf(currItem);
            }
            else
            {
                ListView tempListView = listVoltDChgDrop;
                // The same first-row fallback as the charge list applies. Columns[0] of this list
                // also needs an ImageList.
                int nImageHeight = tempListView.Columns[0].ImageList.ImageSize.Height;
                nImageHeight += tempListView.Margin.Top;
                nImageHeight *= 2;
                if (pt.Y > nImageHeight)
                {
                    return;
                }
                m_currRowlistVoltageDrop = 0;
            }
            int nAddWidth = 0;
            int nClm = 0;
            // This uses the same left-to-right width accumulation with a strict comparison as the
            // charge list.
            for (; nClm < listVoltDChgDrop.Columns.Count; nClm++)
            {
                nAddWidth += listVoltDChgDrop.Columns[nClm].Width;
                if (nAddWidth > pt.X)
                {
                    break;
                }
            }
            if (nClm >= listVoltDChgDrop.Columns.Count)
            {
                return;
            }
            else
            {
                m_currClmlistVoltageDrop = nClm;
            }
            ListViewItem.ListViewSubItem subItem = listVoltDChgDrop.Items[m_currRowlistVoltageDrop].SubItems[m_currClmlistVoltageDrop];
            // The editable columns match the charge list, but the discharge textbox and dropdown
            // are used.
            if (m_currClmlistVoltageDrop == 1 || m_currClmlistVoltageDrop == 2 || m_currClmlistVoltageDrop == 3 || m_currClmlistVoltageDrop == 5)
            {
                editDChgInputParamItem(subItem, Color.FromArgb(144, 238, 144));
            }
            else if (m_currClmlistVoltageDrop == 4)
            {
                editDCbxChgSelectParam(subItem);
            }
        }

        /////////////////////////////
        //--listVoltageChgUp--//
        private void voltageChgUp_Leave(object sender, EventArgs e)
        {
            // The sender's type selects the branch; a sender that is neither a TextBox nor a
            // ComboBox is ignored.
            if (sender is TextBox)
            {
                TextBox txtBox = (TextBox)sender;
                // Nothing is written unless the editor was placed over a cell and holds it in Tag.
                if (txtBox.Tag is ListViewItem.ListViewSubItem)
                {
                    // The column must be above 0 so the row-number cell is never overwritten.
                    if (m_currRowlistVoltageChgUp >= 0 && m_currClmlistVoltageChgUp > 0)
                    {
                        // The text goes into the cell unparsed, so the numbers stored in
                        // m_ProfProtectParam come only from the getter that follows.
                        string strValue = txtBox.Text;
                        (txtBox.Tag as ListViewItem.ListViewSubItem).Text = strValue;
                        // After any single cell change the whole table is read back, so all three
                        // rows are resynchronised. The radio state at the moment of leaving
                        // decides whether the voltage or capacity set receives them.
                        if (radioBtnVoltCutChgUp.Checked)
                        {
                            GetCVRiseSpeedVoltData();
                        }
                        else
                        {
                            GetCVRiseSpeedCapData();
                        }
                    }
                }
            }
            else if (sender is ComboBox)
            {
                ComboBox cboBox = (ComboBox)sender;
                // The chosen entry is mapped through m_vcOpt by position, so the dropdown's items
                // must be in the same order as m_vcOpt.
                if (cboBox.Tag is ListViewItem.ListViewSubItem)
                {
                    // Only column 4 takes a dropdown value, and a negative SelectedIndex means
                    // nothing was chosen, so the cell is left unchanged.
                    if (m_currRowlistVoltageChgUp >= 0 && m_currClmlistVoltageChgUp == 4 && cboBox.SelectedIndex >= 0)
                    {
                        (cboBox.Tag as ListViewItem.ListViewSubItem).Text = bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[cboBox.SelectedIndex]);
                        // As with the textbox branch, the full table is re-read into the set
                        // matching the current mode.
                        if (radioBtnVoltCutChgUp.Checked)
                        {
                            GetCVRiseSpeedVoltData();
                        }
                        else
                        {
                            GetCVRiseSpeedCapData();
                        }
                    }
                }
            }
        }

        //--listVoltDChgDrop--//
        private void voltageDChgDrop_Leave(object sender, EventArgs e)
        {
            // This mirrors voltageChgUp_Leave for the discharge table, using the Drop row and
            // column fields and the discharge getters.
            if (sender is TextBox)
            {
                TextBox txtBox = (TextBox)sender;
                if (txtBox.Tag is ListViewItem.ListViewSubItem)
                {
                    // A column above 0 is required, so the row-number cell stays untouched.
                    if (m_currRowlistVoltageDrop >= 0 && m_currClmlistVoltageDrop > 0)
                    {
                        string strValue = txtBox.Text;
                        (txtBox.Tag as ListViewItem.ListViewSubItem).Text = strValue;
                        if (radioBtnVoltCutDChgDrop.Checked)
                        {
                            GetDCVDescendSpeedVoltData();
                        }
                        else
                        {
                            GetDCVDescendSpeedCapData();
                        }
                    }
                }
            }
            else if (sender is ComboBox)
            {
                ComboBox cboBox = (ComboBox)sender;
                if (cboBox.Tag is ListViewItem.ListViewSubItem)
                {
                    // As for charge, only column 4 with a real selection writes an operator.
                    if (m_currRowlistVoltageDrop >= 0 && m_currClmlistVoltageDrop == 4 && cboBox.SelectedIndex >= 0)
                    {
                        (cboBox.Tag as ListViewItem.ListViewSubItem).Text = bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[cboBox.SelectedIndex]);
                        if (radioBtnVoltCutDChgDrop.Checked)
                        {
                            GetDCVDescendSpeedVoltData();
                        }
                        else
                        {
                            GetDCVDescendSpeedCapData();
                        }
                    }
                }
            }
        }

        //充电电压速度
        private void GetCVRiseSpeedVoltData()
        {
            // Each of the three rows is parsed into currParam and tested. The row is then either
            // stored into its own array with its flag set, or its flag is cleared.
            string strText = "";
            st_DeltaRate currParam = new st_DeltaRate(0);
            // Only the empty case is guarded; rows 1 and 2 are indexed directly, so the list must
            // hold all three rows built by SetCVRiseSpeedVoltData.
            if (listVoltChgUp.Items.Count <= 0)
            {
                return;
            }
            ///低电压判稳
            strText = this.listVoltChgUp.Items[0].SubItems[1].Text;
            currParam.dBgn = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            strText = this.listVoltChgUp.Items[0].SubItems[2].Text;
            currParam.dEnd = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            strText = this.listVoltChgUp.Items[0].SubItems[3].Text;
            // Time cell is parsed in microseconds per this split: whole part goes to seconds
            // (÷1,000,000), remainder to nanoseconds (×1000). Example: 2,500,000 gives dwS = 2 and
            // dwNS = 500,000,000.
            currParam.tmNS.dwS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) / 1000000;
            currParam.tmNS.dwNS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            // Defaults to the invalid operator so a cell whose text matches no entry in m_vcOpt is
            // stored as invalid instead of keeping the previous row's operator, since currParam is
            // reused across all three rows.
            currParam.dwOpt = EnumCndStep_Operator.CMP_Invld;
            strText = this.listVoltChgUp.Items[0].SubItems[4].Text;
            // The first exact match wins, and the string comparison is case-sensitive. If m_vcOpt
            // is empty, the operator stays CMP_Invld.
            for (int i = 0; i < m_vcOpt.Count; i++)
            {
                if (strText == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                {
                    currParam.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            // Records that the voltage-range table is the active one; the capacity variant sets
            // this false, so whichever table was last read decides the mode.
            m_ProfProtectParam.bTelletia_CVSpeedCapOrVolt = true;
            strText = listVoltChgUp.Items[0].SubItems[5].Text;
            currParam.dDeltaVolt = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            // A row counts as set when any of begin, end, seconds or delta is positive; an
            // all-zero or blank row clears its flag rather than storing zeros. The nanosecond part
            // alone also enables the row, so a time under one second with everything else zero
            // still sets the row.
            if (currParam.dBgn > 0 || currParam.dEnd > 0 || currParam.tmNS.dwS > 0 || currParam.tmNS.dwNS > 0 || currParam.dDeltaVolt > 0)
            {
                m_ProfProtectParam.bCVVSpeedSetting1 = true;
                // Array layout: [0] begin, [1] end, [2] time count, [3] operator value, [4] delta.
                // SetCVRiseSpeedVoltData reads back the same positions.
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[0] = currParam.dBgn;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[1] = currParam.dEnd;
                // Rebuilds the stored microsecond count from seconds and nanoseconds; with dwS = 2
                // and dwNS = 500,000,000 it stores 2,500,000 again.
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[2] = currParam.tmNS.dwS * 1000000 + currParam.tmNS.dwNS / 1000;
                // The operator is stored as its numeric enum value; the setter casts it back
                // through uint.
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[3] = (uint)currParam.dwOpt; 
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[4] = currParam.dDeltaVolt; 
            }
            else
            {
                // Only the flag is cleared; the array keeps its old numbers, but the setter shows
                // a blank row because it checks the flag first.
                m_ProfProtectParam.bCVVSpeedSetting1 = false;
            }

            ///中电压判稳
            strText = this.listVoltChgUp.Items[1].SubItems[1].Text;
            // The middle row repeats the first row's parsing into the reused currParam, so no
            // value carries over from row 0.
            currParam.dBgn = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            strText = this.listVoltChgUp.Items[1].SubItems[2].Text;
            currParam.dEnd = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            strText = this.listVoltChgUp.Items[1].SubItems[3].Text;
            currParam.tmNS.dwS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) / 1000000;
            currParam.tmNS.dwNS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            currParam.dwOpt = EnumCndStep_Operator.CMP_Invld;
            strText = this.listVoltChgUp.Items[1].SubItems[4].Text;
            for (int i = 0; i < m_vcOpt.Count; i++)
            {
                if (strText == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                {
                    currParam.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            strText = listVoltChgUp.Items[1].SubItems[5].Text;
            currParam.dDeltaVolt = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            // The operator is not part of this test, so a row whose only entry is an operator is
            // treated as empty and cleared.
            if (currParam.dBgn > 0 || currParam.dEnd > 0 || currParam.tmNS.dwS > 0 || currParam.tmNS.dwNS > 0 || currParam.dDeltaVolt > 0)
            {
                m_ProfProtectParam.bCVVSpeedSetting2 = true;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[0] = currParam.dBgn;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[1] = currParam.dEnd;
                // This applies the same seconds-and-nanoseconds rebuild as row 0; 2 s and
                // 500,000,000 ns store 2,500,000.
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[2] = currParam.tmNS.dwS * 1000000 + currParam.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[3] = (uint)currParam.dwOpt;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[4] = currParam.dDeltaVolt; 
            }
            else
            {
                m_ProfProtectParam.bCVVSpeedSetting2 = false;
            }

            ///高电压判稳
            strText = this.listVoltChgUp.Items[2].SubItems[1].Text;
            // The third row is parsed and stored with the same steps into the third array and
            // flag.
            currParam.dBgn = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            strText = this.listVoltChgUp.Items[2].SubItems[2].Text;
            currParam.dEnd = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            strText = this.listVoltChgUp.Items[2].SubItems[3].Text;
            currParam.tmNS.dwS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) / 1000000; 
            currParam.tmNS.dwNS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            currParam.dwOpt = EnumCndStep_Operator.CMP_Invld;
            strText = this.listVoltChgUp.Items[2].SubItems[4].Text;
            for (int i = 0; i < m_vcOpt.Count; i++)
            {
                if (strText == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                {
                    currParam.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            strText = listVoltChgUp.Items[2].SubItems[5].Text;
            currParam.dDeltaVolt = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            // The same rule applies: any positive bound, time part or delta marks the row as set.
            if (currParam.dBgn > 0 || currParam.dEnd > 0 || currParam.tmNS.dwS > 0 || currParam.tmNS.dwNS > 0 || currParam.dDeltaVolt > 0)
            {
                m_ProfProtectParam.bCVVSpeedSetting3 = true;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[0] = currParam.dBgn;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[1] = currParam.dEnd;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[2] = currParam.tmNS.dwS * 1000000 + currParam.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[3] = (uint)currParam.dwOpt;
                m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[4] = currParam.dDeltaVolt; 
            }
            else
            {
                // A blank third row clears bCVVSpeedSetting3 without zeroing its array.
                m_ProfProtectParam.bCVVSpeedSetting3 = false;
            }

        }
        //充电电压速度
        private void SetCVRiseSpeedVoltData()
        {
            string strText = "";
            // BeginUpdate holds off redrawing until EndUpdate, so the clear and the three adds
            // appear as one change.
            listVoltChgUp.BeginUpdate();
            // Rows are rebuilt from scratch so each row always has exactly five subitems after the
            // index column, matching columns 1 to 5 read back by the getters.
            listVoltChgUp.Items.Clear();
            ///低电压
            ListViewItem liFirst = listVoltChgUp.Items.Add("1");
            // The stored flag, not the array contents, decides whether values or blanks are shown.
            if (m_ProfProtectParam.bCVVSpeedSetting1)
            {
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[0], EnumUnitType.eUnit_Volt);
                liFirst.SubItems.Add(strText);
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[1], EnumUnitType.eUnit_Volt);
                liFirst.SubItems.Add(strText);
                // The stored time count is formatted with the same eUnit_Time_MillS unit that
                // GetCVRiseSpeedVoltData parses with, so a save and reload use one unit on both
                // sides.
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[2], EnumUnitType.eUnit_Time_MillS);
                liFirst.SubItems.Add(strText);
                // The stored operator is a double holding the enum's integer value, so it is cast
                // through uint before converting back to display text.
                strText = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)((uint)m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[3]));
                liFirst.SubItems.Add(strText);
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[4], EnumUnitType.eUnit_Volt);
                liFirst.SubItems.Add(strText);
            }
            else
            {
                // Five blank cells keep the row at six cells, so columns 1 to 5 still exist for
                // the editors and the getters.
                liFirst.SubItems.Add("");
                liFirst.SubItems.Add("");
                liFirst.SubItems.Add("");
                liFirst.SubItems.Add("");
                liFirst.SubItems.Add("");
            }

            ///中电压
            ListViewItem liSecond = listVoltChgUp.Items.Add("2");
            if (m_ProfProtectParam.bCVVSpeedSetting2)
            {
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[0], EnumUnitType.eUnit_Volt);
                liSecond.SubItems.Add(strText);
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[1], EnumUnitType.eUnit_Volt);
                liSecond.SubItems.Add(strText);
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[2], EnumUnitType.eUnit_Time_MillS);
                liSecond.SubItems.Add(strText);
                // The operator is converted back to text through the old operator enum, producing
                // the same strings the getter matches against m_vcOpt.
                strText = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)((uint)m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[3]));
                liSecond.SubItems.Add(strText);
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[4], EnumUnitType.eUnit_Volt);
                liSecond.SubItems.Add(strText);
            }
            else
            {
                liSecond.SubItems.Add("");
                liSecond.SubItems.Add("");
                liSecond.SubItems.Add("");
                liSecond.SubItems.Add("");
                liSecond.SubItems.Add("");
            }

            ///高电压
            ListViewItem liThree = listVoltChgUp.Items.Add("3");
            if (m_ProfProtectParam.bCVVSpeedSetting3)
            {
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[0], EnumUnitType.eUnit_Volt);
                liThree.SubItems.Add(strText);
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[1], EnumUnitType.eUnit_Volt);
                liThree.SubItems.Add(strText);
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[2], EnumUnitType.eUnit_Time_MillS);
                liThree.SubItems.Add(strText);
                strText = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)((uint)m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[3]));
                liThree.SubItems.Add(strText);
                strText = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[4], EnumUnitType.eUnit_Volt);
                liThree.SubItems.Add(strText);
            }
            else
            {
                liThree.SubItems.Add("");
                liThree.SubItems.Add("");
                liThree.SubItems.Add("");
                liThree.SubItems.Add("");
                liThree.SubItems.Add("");
            }
            // Redrawing resumes here, after all three rows exist.
            listVoltChgUp.EndUpdate();
        }

        //充电电压速度
        private void GetCVRiseSpeedCapData()
        {
            // Same parse, test and store shape as GetCVRiseSpeedVoltData, but it writes the
            // capacity arrays and bCVCapSpeedSetting flags. There is no row-count check here, so
            // the three rows must already exist.
            string strText = "";
            st_DeltaRate currParam = new st_DeltaRate(0);
            ///低电压判稳
            strText = this.listVoltChgUp.Items[0].SubItems[1].Text;
            // Begin and end are capacities here, but the delta in column 5 is still a voltage.
            currParam.dBgn = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Cap);
            // The upper bound is parsed with the same capacity unit as the lower one.
            strText = this.listVoltChgUp.Items[0].SubItems[2].Text;
            currParam.dEnd = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Cap);
            strText = this.listVoltChgUp.Items[0].SubItems[3].Text;
            currParam.tmNS.dwS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) / 1000000;
            currParam.tmNS.dwNS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            // The operator default is reset before matching, just as in the voltage getter.
            currParam.dwOpt = EnumCndStep_Operator.CMP_Invld;
            strText = this.listVoltChgUp.Items[0].SubItems[4].Text;
            for (int i = 0; i < m_vcOpt.Count; i++)
            {
                if (strText == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                {
                    currParam.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            // Marks the capacity-range table as active, the opposite of the voltage getter.
            m_ProfProtectParam.bTelletia_CVSpeedCapOrVolt = false;
            strText = listVoltChgUp.Items[0].SubItems[5].Text;
            // Column 5 is parsed as a voltage even in capacity mode.
            currParam.dDeltaVolt = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            // A row with nothing positive apart from an operator choice is cleared, as in the
            // voltage getter.
            if (currParam.dBgn > 0 || currParam.dEnd > 0 || currParam.tmNS.dwS > 0 || currParam.tmNS.dwNS > 0 || currParam.dDeltaVolt > 0)
            {
                m_ProfProtectParam.bCVCapSpeedSetting1 = true;
                // The capacity arrays use the same five-slot layout as the voltage arrays, with
                // capacities at positions 0 and 1.
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[0] = currParam.dBgn;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[1] = currParam.dEnd;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[2] = currParam.tmNS.dwS * 1000000 + currParam.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[3] = (uint)currParam.dwOpt;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[4] = currParam.dDeltaVolt;
            }
            else
            {
                // Clearing the flag leaves the array's previous numbers in place.
                m_ProfProtectParam.bCVCapSpeedSetting1 = false;
            }

            ///中电压判稳
            strText = this.listVoltChgUp.Items[1].SubItems[1].Text;
            // The middle row repeats the same capacity parsing into the reused currParam.
            currParam.dBgn = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Cap);
            strText = this.listVoltChgUp.Items[1].SubItems[2].Text;
            currParam.dEnd = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Cap);
            strText = this.listVoltChgUp.Items[1].SubItems[3].Text;
            currParam.tmNS.dwS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) / 1000000;
            currParam.tmNS.dwNS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            currParam.dwOpt = EnumCndStep_Operator.CMP_Invld;
            strText = this.listVoltChgUp.Items[1].SubItems[4].Text;
            for (int i = 0; i < m_vcOpt.Count; i++)
            {
                if (strText == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                {
                    currParam.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            strText = listVoltChgUp.Items[1].SubItems[5].Text;
            currParam.dDeltaVolt = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            if (currParam.dBgn > 0 || currParam.dEnd > 0 || currParam.tmNS.dwS > 0 || currParam.tmNS.dwNS > 0 || currParam.dDeltaVolt > 0)
            {
                m_ProfProtectParam.bCVCapSpeedSetting2 = true;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[0] = currParam.dBgn;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[1] = currParam.dEnd;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[2] = currParam.tmNS.dwS * 1000000 + currParam.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[3] = (uint)currParam.dwOpt;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[4] = currParam.dDeltaVolt;
            }
            else
            {
                m_ProfProtectParam.bCVCapSpeedSetting2 = false;
            }

            ///高电压判稳
            strText = this.listVoltChgUp.Items[2].SubItems[1].Text;
            // The third row is parsed with capacity units for its bounds and stored the same way.
            currParam.dBgn = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Cap);
            strText = this.listVoltChgUp.Items[2].SubItems[2].Text;
            currParam.dEnd = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Cap);
            strText = this.listVoltChgUp.Items[2].SubItems[3].Text;
            currParam.tmNS.dwS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) / 1000000;
            currParam.tmNS.dwNS = (uint)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
            currParam.dwOpt = EnumCndStep_Operator.CMP_Invld;
            strText = this.listVoltChgUp.Items[2].SubItems[4].Text;
            for (int i = 0; i < m_vcOpt.Count; i++)
            {
                if (strText == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                {
                    currParam.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                    break;
                }
            }
            strText = listVoltChgUp.Items[2].SubItems[5].Text;
            currParam.dDeltaVolt = Misc.ChangeToValue(strText, EnumUnitType.eUnit_Volt);
            if (currParam.dBgn > 0 || currParam.dEnd > 0 || currParam.tmNS.dwS > 0 || currParam.tmNS.dwNS > 0 || currParam.dDeltaVolt > 0)
            {
                // The third row's values go into the third capacity array only when its test
                // passes.
                m_ProfProtectParam.bCVCapSpeedSetting3 = true;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[0] = currParam.dBgn;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[1] = currParam.dEnd;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[2] = currParam.tmNS.dwS * 1000000 + currParam.tmNS.dwNS / 1000;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[3] = (uint)currParam.dwOpt;
                m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[4] = currParam.dDeltaVolt;
            }
            else
            {
                // A blank third row clears bCVCapSpeedSetting3; bTelletia_CVSpeedCapOrVolt stays
                // false from the first row.
                m_ProfProtectParam.bCVCapSpeedSetting3 = false;
            }
        }
    }
}
