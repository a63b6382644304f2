/*
 * Handles in-place editing of a step configuration form's grids: the end-condition list, the
 * mode-argument list and the print/record list. The edit* methods place a shared combo box or text
 * box over the clicked list-view cell and keep that cell in the control's Tag, so
 * TextBox_MouseWheel can write the trimmed text back into it. saveTextTCfgData then sends a
 * committed cell to a strSave* helper chosen by the selected tab and the column; each helper
 * parses the text into an ITEM_VALUE_SINGLE entry only when that field's bit is set in the entry's
 * bitMap. State shared by all paths: m_curritemSimple.m_ListSINGLEStep holds the entries,
 * m_listboEndCondRow maps end-condition rows to entry indices, and m_stepTCfg holds per-line
 * StepInfoT records offset by the first entry's dwLineID - 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;


namespace PridaLix
{
    public partial class winFormStepOtherParam : Form
    {
        #region 双击添加超级终止条件
        void data_AddCondition(int nIndex)
        {
            ITEM_VALUE_SINGLE itemValueSingle = new ITEM_VALUE_SINGLE(0);

            // The new entry takes the next line number but keeps its source's step ID, so it
            // belongs to the same step rather than starting a new one.
            itemValueSingle.dwLineID = m_curritemSimple.m_ListSINGLEStep[nIndex - m_nItemSimpleRow - 1].dwLineID + 1;
            itemValueSingle.dwStepID = m_curritemSimple.m_ListSINGLEStep[nIndex - m_nItemSimpleRow - 1].dwStepID;
            // Defaults for a new condition: a time condition compared with >= against 60 *
            // 1000000, then continue to the next step; the bitMap cast marks which fields count as
            // filled in.
            itemValueSingle.dwStepType = EnumStepType.stCondition;
            itemValueSingle.endCond = EnumUnitType.eUnit_Time;
            itemValueSingle.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
            itemValueSingle.endCondValue = 60 * 1000000;
            itemValueSingle.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
            itemValueSingle.bitMap = (bts_single_new)486;


            // The entry is appended at the end of the list, not beside its source;
            // Adv_SortStepIDAndLineID below puts it in order.
            m_curritemSimple.m_ListSINGLEStep.Add(itemValueSingle);

            StepInfoT info = new StepInfoT();
            GetStepInfoTFromListItem(ref info, itemValueSingle);
            // The matching StepInfoT goes straight into its display position, so m_stepTCfg and
            // the list view stay row-aligned even before sorting.
            m_stepTCfg.Insert(nIndex, info);

            m_listboEndCondRow.Add(itemValueSingle.dwLineID - 1 - m_nItemSimpleRow);

            // Renumbering runs only after both collections hold the new entry; the default-value
            // pass and the redraw follow it.
            Adv_SortStepIDAndLineID();
            setSelectTSubItemDftValue();
            listView_EndCond_DrawAllItems();

        }
        #endregion

        #region 终止条件Operate
        /// <summary>
        /// Fills listStopOpr and cbxStopOpr with the operators allowed for the current row's
        /// condition type, then selects the stored operator or repairs it when it is not in that
        /// set.
        /// </summary>
        void getStopCondOpr()
        {
            listStopOpr.Clear();
            // m_currRow is a list-view row; m_listboEndCondRow turns it into an index into
            // m_ListSINGLEStep.
            ITEM_VALUE_SINGLE tItem = m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[m_currRow]];
            
            // Time and VoltC conditions offer only > and >=; every other type, including OtherVar
            // and CycleID, gets the same five operators.
            if (tItem.endCond == EnumUnitType.eUnit_Time)
            {
                listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE_EQUEL);
            }
            else if (tItem.endCond == EnumUnitType.eUnit_VoltC)
            {
                listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE_EQUEL);
            }
            else if (tItem.endCond == EnumUnitType.eUnit_OtherVar || tItem.endCond == EnumUnitType.eUnit_CycleID)
            {
                listStopOpr.Add(EnumCndStep_Operator.CMP_EQUEL);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LESS);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE_EQUEL);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LESS_EQUEL);
            }
            else
            {
                listStopOpr.Add(EnumCndStep_Operator.CMP_EQUEL);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LESS);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE_EQUEL);
                listStopOpr.Add(EnumCndStep_Operator.CMP_LESS_EQUEL);
            }


            // Becomes true only when the stored operator is found among the allowed ones and
            // selected.
            bool bopDefault = false;
            cbxStopOpr.Items.Clear();
            for (int i = 0; i < listStopOpr.Count; ++i)
            {
                cbxStopOpr.Items.Add(Misc.EnumCndStepOpToStr(listStopOpr[i]));
                
                 // The stored operator counts only if its pos_endCondOp bit is set. listStopOpr
                 // holds no duplicates, so at most one index matches.
                 if ((tItem.bitMap & bts_single_new.pos_endCondOp) != 0 && tItem.endCondOp == listStopOpr[i])
                {
                    this.cbxStopOpr.SelectedIndex = i;
                    bopDefault = true;
                }
            }

            // Fallback when nothing matched: with a condition present the first allowed operator
            // becomes the stored one; without one the operator is marked invalid and its bit
            // cleared.
            if (!bopDefault)
            {
               if ((tItem.bitMap & bts_single_new.pos_endCond) != 0)
               {
                   this.cbxStopOpr.SelectedIndex = 0;
                   tItem.endCondOp = listStopOpr[0];
               }
               else
               {
                   tItem.endCondOp = EnumCndStep_Operator.CMP_Invld;
                   tItem.bitMap &= ~ bts_single_new.pos_endCondOp;
               }

                // Only the fallback changes tItem, so only it writes the entry back into the list.
                m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[m_currRow]] = tItem;
            }
         }

        /// <summary>
        /// Overlays cbxStopOpr on the given cell: one pixel narrower, moved one pixel right and one
        /// up, and the same height as the cell. The cell goes in Tag for the commit step. A null
        /// cell leaves the combo hidden.
        /// </summary>
        void editStopCondOprItem(System.Windows.Forms.ListViewItem.ListViewSubItem subItem)
        {
            if (subItem != null)
            {
                #region itemString 赋值
                Rectangle subItemRect = subItem.Bounds;

                int nwitdth;
                int nheight;
                int noffsetX;
                int noffsetY;

                nwitdth = subItemRect.Width - 1;
                noffsetX = subItemRect.Left + 1;

                nheight = subItemRect.Height;
                noffsetY = subItemRect.Top - 1;

                cbxStopOpr.Bounds = new Rectangle(noffsetX, noffsetY, nwitdth, nheight);
                #endregion

                this.cbxStopOpr.Text = subItem.Text;
                cbxStopOpr.Visible = true;
                Misc.BringToFrontOfList(cbxStopOpr);
                cbxStopOpr.Tag = subItem;
                cbxStopOpr.Select();
                cbxStopOpr.Focus();
            }
        }

        /// <summary>
        /// Owner-draw handler that paints each drop-down item as black text on white. It draws
        /// nothing while the combo has no items.
        /// </summary>
        private void cbxStopOpr_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxStopOpr.Items.Count > 0)
            {
                Color crBack = Color.White;
                Color crFore = Color.Black;
                using (SolidBrush backBrush = new SolidBrush(crBack))
                {
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                }
                // An index of -1 means there is no item to draw, so only the background is filled.
                if (e.Index >= 0)
                {
                    using (SolidBrush foreBrush = new SolidBrush(crFore))
                    {
                        e.Graphics.DrawString(cbxStopOpr.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
                    }
                }
            }
        }

        /// <summary>
        /// Overlays txtStopOpr on a value cell with the given back colour, inset two pixels on the
        /// left and five from the top and three pixels smaller each way, then focuses it.
        /// </summary>
        void editStopCondValueItem(System.Windows.Forms.ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            if (subItem != null)
            {
                #region itemString 赋值
                Rectangle subItemRect = subItem.Bounds;

                int nwitdth;
                int nheight;
                int noffsetX;
                int noffsetY;

                nwitdth = subItemRect.Width - 3;
                noffsetX = subItemRect.Left + 2;

                nheight = subItemRect.Height - 3;
                noffsetY = subItemRect.Top + 5;

                txtStopOpr.Bounds = new Rectangle(noffsetX, noffsetY, nwitdth, nheight);
                #endregion

                this.txtStopOpr.Text = subItem.Text;
                txtStopOpr.BackColor = ckColor;
                txtStopOpr.Visible = true;
                Misc.BringToFrontOfList(txtStopOpr);
                txtStopOpr.Tag = subItem;
                txtStopOpr.Select();
                txtStopOpr.Focus();
                // Stamps when the editor opened; itxtStopOpr_Click acts only on a click that comes
                // within uTimerOut of this stamp.
                u64TimeStepParam = GetCurrentTimeUnix();
            }
        }

        /// <summary>
        /// On a click soon after the value editor opens, shows the variable/constant picker and
        /// writes the choice into the current cell and, for the value column, into the entry and
        /// its StepInfoT.
        /// </summary>
        private void itxtStopOpr_Click(object sender, EventArgs e)
        {
            string strVarName = "";

            // The difference is taken in whatever units GetCurrentTimeUnix returns, so uTimerOut
            // must use the same units.
            if ( (GetCurrentTimeUnix() - u64TimeStepParam) <= uTimerOut)
            {
                // Clearing the stamp makes the next click measure against zero, so it falls
                // outside the window until the editor is reopened.
                u64TimeStepParam = 0;

                ConstomVar constomSel;
                MsgSubPackT msgSubSel;
                // Same row-to-config mapping as saveTextTCfgData: if the first entry's dwLineID is
                // 4 and the row maps to entry 2, the record is m_stepTCfg[3 + 2] = m_stepTCfg[5].
                StepInfoT info = m_stepTCfg[this.m_curritemSimple.m_ListSINGLEStep[0].dwLineID  - 1 + this.m_listboEndCondRow[m_currRow]];

                byte btDBCMode = 0;
                parentForm.GetVarDBCMode(ref btDBCMode);

                winFromSelConstom winFromConst = new winFromSelConstom(msgPackAddS, addConstomVarS, btDBCMode, 1);
                winFromConst.StartPosition = FormStartPosition.CenterParent;
                DialogResult resultConstom = winFromConst.ShowDialog();
                // A cancelled dialog or a read-only form leaves every cell and entry unchanged.
                if (resultConstom == DialogResult.OK && m_bReadOnly == false)
                {
                    if (winFromConst.m_bSelSta)
                    {
                        // An auxiliary variable only replaces the cell text; in column 3 the value
                        // editor is reopened over the cell so it can be edited further.
                        if (winFromConst.m_bAuxVar)
                        {
                            listView_EndCond.Items[this.m_currRow].SubItems[this.m_currClm].Text = winFromConst.strAuxName;

                            System.Windows.Forms.ListViewItem.ListViewSubItem subItem = listView_EndCond.Items[this.m_currRow].SubItems[this.m_currClm];
                            if (3 == m_currClm) //值
                            {
                                editStopCondValueItem(subItem, m_clkTxtBackColor);
                            }   
                        }
                        else
                        {
                            // Mode 1 returns a constant and mode 2 a message sub-pack; both show
                            // their character-array name in the cell.
                            if (winFromConst.m_btMode == 1)
                            {
                                constomSel = winFromConst.m_ConstomSel;

                                if (m_bReadOnly == false)
                                {
                                    if (this.listView_EndCond.Items[this.m_currRow].SubItems.Count > m_currClm)
                                    {
                                        this.listView_EndCond.Items[this.m_currRow].SubItems[this.m_currClm].Text = new string(constomSel.m_vcchName);
                                    }
                                    else
                                    {
                                        // When the row has fewer sub-items than m_currClm, the
                                        // name is added as a new last sub-item instead.
                                        this.listView_EndCond.Items[this.m_currRow].SubItems.Add(new string(constomSel.m_vcchName));
                                    }
                                    // Red text marks the cell as holding a named item rather than
                                    // a literal number.
                                    this.listView_EndCond.Items[this.m_currRow].SubItems[this.m_currClm].ForeColor = Color.FromArgb(0xFF, 0x00, 0x00);
                                }
                            }
                            else if (winFromConst.m_btMode == 2)
                            {
                                msgSubSel = winFromConst.m_MsgSubPack;
                                if (m_bReadOnly == false)
                                {
                                    if (this.listView_EndCond.Items[this.m_currRow].SubItems.Count > m_currClm)
                                    {
                                        this.listView_EndCond.Items[this.m_currRow].SubItems[this.m_currClm].Text = new string(msgSubSel.m_vcchName);
                                    }
                                    else
                                    {
                                        this.listView_EndCond.Items[this.m_currRow].SubItems.Add(new string(msgSubSel.m_vcchName));
                                    }
                                    this.listView_EndCond.Items[this.m_currRow].SubItems[this.m_currClm].ForeColor = Color.FromArgb(0xFF, 0x00, 0x00);
                                }
                            }


                            if (m_bReadOnly == false)
                            {
                                ITEM_VALUE_SINGLE clickedItem = m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[this.m_currRow]];
                                System.Windows.Forms.ListViewItem.ListViewSubItem subItem = listView_EndCond.Items[this.m_currRow].SubItems[this.m_currClm];
                                // Column 3 is the value column; it is switched to variable mode
                                // only when the entry has an end condition.
                                if (3 == m_currClm && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0) //值
                                {
                                    clickedItem.endCondValue = 0;
                                    clickedItem.m_bEndCondValueSetVar = true;
                                    // Both the entry's variable ID and its write-back into
                                    // m_ListSINGLEStep happen only when the first stop-condition
                                    // parameter exists. The entry takes that parameter's ID before
                                    // the parameter gets the new one.
                                    if (info.m_vcStopParamS.m_vcStopCondParam[0] != null)
                                    {
                                        clickedItem.endCondValVarID = info.m_vcStopParamS.m_vcStopCondParam[0].endCondValID;
                                        m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[this.m_currRow]] = clickedItem;

                                        info.m_vcStopParamS.m_vcStopCondParam[0].endCondValue = 0;
                                        info.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType = true;
                                        // The new ID is resolved from the dialog's selection;
                                        // strVarName is passed by ref to the lookup.
                                        info.m_vcStopParamS.m_vcStopCondParam[0].endCondValID = parentForm.gGetParamNameIDBywinSel(ref winFromConst, ref strVarName);
                                    }

                                    this.editStopCondValueItem(subItem, m_clkTxtBackColor);
                                }
                            }
                        }
                    }
                }
                // A form shown with ShowDialog is not disposed on close, so it is disposed here.
                winFromConst.Dispose();
            }
        }
        #endregion

        #region 下拉滚轮值改变
        /// <summary>
        /// Commits the text of a dynamic editor into the list-view cell held in its Tag, then hides
        /// all dynamic controls and refocuses the list. The Tag must hold a ListViewSubItem, as the
        /// edit* methods set it.
        /// </summary>
        void TextBox_MouseWheel(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                System.Windows.Forms.TextBox txtBox = (System.Windows.Forms.TextBox)(sender);
                // A null event argument hides the text box and refocuses the list before the text
                // is committed.
                if (e == null)
                {
                    txtBox.Visible = false;
                    this.listView_EndCond.Focus();
                }

                // Whitespace is trimmed before the text reaches the cell, so the cell never keeps
                // leading or trailing blanks.
                string strText = txtBox.Text;
                strText = strText.Trim();

                (txtBox.Tag as System.Windows.Forms.ListViewItem.ListViewSubItem).Text = strText;
            }

            // hideDynamicCtrls runs whatever the sender is, so the call also closes editors when
            // the sender is not a TextBox.
            hideDynamicCtrls();
            this.listView_EndCond.Focus();
        }
        #endregion

        #region saveTextTCfgData
        /// <summary>
        /// Parses a committed cell into its entry. Tab 0 is the end-condition list, tab 1 the
        /// mode-argument list and tab 2 the print/record list. Columns: 2 mode argument, 3
        /// end-condition value, 4 end time, 5 jump step. Each column is saved only when the
        /// matching bitMap bit is set.
        /// </summary>
        void saveTextTCfgData(int line, int column, ref string value)
        {
            int selectIndex = this.tabControl1.SelectedIndex;
            ITEM_VALUE_SINGLE clickedItem;
            StepInfoT info;
            
            switch (selectIndex)
            {
                case 0:
                    {
                        // In the end-condition tab the row goes through m_listboEndCondRow, both
                        // for the entry and for the config index (first dwLineID - 1 + entry
                        // index).
                        clickedItem = m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[line]];
                        info = m_stepTCfg[m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + m_listboEndCondRow[line]];
                        #region baseparam                       
                        // A column past the row's sub-items returns at once, so neither the entry
                        // nor the config record is rewritten.
                        if (column >= this.listView_EndCond.Items[line].SubItems.Count)
                            return;

                        System.Windows.Forms.ListViewItem.ListViewSubItem subItem = listView_EndCond.Items[line].SubItems[column];

                        switch (clickedItem.dwStepType)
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
                            case EnumStepType.stCycVolt:
                            case EnumStepType.stPulse:
                            case EnumStepType.stSim:
                            case EnumStepType.stDChgCurrVolt:
                            case EnumStepType.stChgPowerVolt:
                            case EnumStepType.stDChgPowerVolt:
                            case EnumStepType.stConstom:
                                {
                                    // Trimmed here for these step types; stCycle below hands the
                                    // text to the helpers untrimmed.
                                    value = value.Trim();
                                    // Column 2 is not handled in this tab; columns 3 to 5 go to
                                    // their helpers only when the bit is set.
                                    if (column == 3 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                                    {
                                        strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                                    }
                                    else if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                                    {
                                        strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                                    }
                                    else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                                    {
                                        strSaveGO_TO(line, column, ref clickedItem, ref value);
                                    }
                                    break;
                                }
                            case EnumStepType.stCycle:
                                {
                                    if (column == 3 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0) //终止类型
                                    {
                                        strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                                    }
                                    else if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                                    {
                                        strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                                    }
                                    else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                                    {
                                        strSaveGO_TO(line, column, ref clickedItem, ref value);
                                    }
                                    break;
                                }
                            case EnumStepType.stCondition:
                                {
                                    value = value.Trim();
                                    if (column == 3 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0) //终止类型
                                    {
                                        strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                                    }
                                    else if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                                    {
                                        strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                                    }
                                    else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                                    {
                                        strSaveGO_TO(line, column, ref clickedItem, ref value);
                                    }
                                    break;
                                }
                            // These step types change nothing, but the entry is still copied into
                            // info and written back below.
                            case EnumStepType.stStop:
                                break;
                            case EnumStepType.stPause:
                                break;
                            case EnumStepType.stLCCCCV:
                                break;
                            case EnumStepType.stPCCCV:
                                break;
                            case EnumStepType.stDChgVolt:
                                break;
                            default:
                                break;
                        }
                        #endregion

                        // The config record is refreshed from the edited entry before the entry
                        // goes back into the list; both use the same clickedItem.
                        GetStepInfoTFromListItem(ref info, clickedItem);
                        m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[line]] = clickedItem;
                        break;
                    }
                case 1:
                    {
                        {
                            // In the mode-argument tab each row is the entry index itself, without
                            // the end-condition row map.
                            clickedItem = m_curritemSimple.m_ListSINGLEStep[line];
                            info = m_stepTCfg[m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + line];
                            #region modearg
                            if (column >= this.listView_ModeArg.Items[line].SubItems.Count)
                                return;

                            System.Windows.Forms.ListViewItem.ListViewSubItem subItem = listView_ModeArg.Items[line].SubItems[column];
                            switch (clickedItem.dwStepType)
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
                                case EnumStepType.stCycVolt:
                                case EnumStepType.stPulse:
                                case EnumStepType.stSim:
                                case EnumStepType.stDChgCurrVolt:
                                case EnumStepType.stChgPowerVolt:
                                case EnumStepType.stDChgPowerVolt:
                                case EnumStepType.stConstom:
                                    {
                                        value = value.Trim();
                                        if (column == 2 && (clickedItem.bitMap & bts_single_new.pos_modePara) != 0)
                                        {
                                            strSaveARG_VALUE(line, column, ref clickedItem, ref value);
                                        }
                                        else if (column == 3 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                                        {
                                            strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                                        }
                                        else if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                                        {
                                            strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                                        }
                                        else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                                        {
                                            strSaveGO_TO(line, column, ref clickedItem, ref value);
                                        }
                                        break;
                                    }
                                case EnumStepType.stCycle:
                                    {
                                        // A cycle step's column 2 is saved here instead of by
                                        // strSaveARG_VALUE, and without the pos_modePara check.
                                        if (column == 2)
                                        {
                                            // Hides the parameter editor and clears the row
                                            // binding so it is not left over the cell.
                                            if (txtStepParam.Visible)
                                            {
                                                txtStepParam.Visible = false;
                                                m_btCtrlBindRow = -1;
                                            }

                                            if (value.Length > 0)
                                            {
                                                // Convert.ToSingle parses with the current culture
                                                // and throws FormatException on non-numeric text;
                                                // this text is not trimmed first.
                                                clickedItem.modeArgValue = Convert.ToSingle(value);
                                                clickedItem.bitMap |= bts_single_new.pos_modeParaValue;
                                            }
                                            else
                                            {
                                                // Empty text clears the mode-argument value bit but
                                                // leaves modeArgValue as it was.
                                                clickedItem.bitMap &= ~bts_single_new.pos_modeParaValue;
                                            }
                                        }
                                        else if (column == 3 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                                        {
                                            strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                                        }
                                        else if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                                        {
                                            strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                                        }
                                        else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                                        {
                                            strSaveGO_TO(line, column, ref clickedItem, ref value);
                                        }
                                        break;
                                    }
                                case EnumStepType.stCondition:
                                    {
                                        value = value.Trim();
                                        if (column == 2 && (clickedItem.bitMap & bts_single_new.pos_modePara) != 0)
                                        {
                                            strSaveARG_VALUE(line, column, ref clickedItem, ref value);
                                        }
                                        else if (column == 3 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                                        {
                                            strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                                        }
                                        else if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                                        {
                                            strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                                        }
                                        else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                                        {
                                            strSaveGO_TO(line, column, ref clickedItem, ref value);
                                        }
                                        break;
                                    }
                                case EnumStepType.stStop:
                                    break;
                                case EnumStepType.stPause:
                                    break;
                                case EnumStepType.stLCCCCV:
                                    break;
                                case EnumStepType.stPCCCV:
                                    break;
                                case EnumStepType.stDChgVolt:
                                    break;
                                default:
                                    break;
                            }
                            #endregion

                            
                            GetStepInfoTFromListItem(ref info, clickedItem);
                            m_curritemSimple.m_ListSINGLEStep[line] = clickedItem;
                            break;
                        }
                    }
                case 2:
                    {
                        {
                            // The print/record tab always works on the first entry's config
                            // record, whatever line is being edited.
                            info = m_stepTCfg[m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1];
                            #region printparam
                            if (column >= this.listView_PrtRecParam.Items[line].SubItems.Count)
                                return;

                            System.Windows.Forms.ListViewItem.ListViewSubItem subItem = listView_PrtRecParam.Items[line].SubItems[column];
                            // The step type is read from the config record here, not from an
                            // entry; stPause is included and stCondition falls to the default.
                            switch (info.btStepType)
                            {
                                case EnumStepType.stChgCurr:
                                case EnumStepType.stDChgCurr:
                                case EnumStepType.stChgVolt:
                                case EnumStepType.stRest:
                                case EnumStepType.stCycle:

                                case EnumStepType.stChgCurrVolt:
                                case EnumStepType.stDChgPower:
                                case EnumStepType.stChgPower:
                                case EnumStepType.stDChgRes:
                                case EnumStepType.stChgRes:

                                case EnumStepType.stMeasureRes:

                                case EnumStepType.stPause:

                                case EnumStepType.stCycVolt:
                                case EnumStepType.stPulse:

                                case EnumStepType.stSim:

                                case EnumStepType.stDChgCurrVolt:
                                case EnumStepType.stChgPowerVolt:
                                case EnumStepType.stDChgPowerVolt:

                                case EnumStepType.stConstom:
                                    {
                                        value = value.Trim();
                                        // Only column 2 is saved; other columns in this tab are
                                        // ignored.
                                        if (column == 2)
                                        {
                                            strSavePrtRec_VALUE(line, column, ref value);
                                        }
                                        break;
                                    }
                                default:
                                    break;
                            }
                            #endregion
                            break;
                        }
                    }
            }
        
        }
        #endregion

        #region 储存cell栏目中指令
        /// <summary>
        /// Saves the end-condition value column. Time text is normalised to an H:M:S.ms form. Text
        /// accepted by Misc.IsMinusNumber is converted as a number in the chosen unit. Any other
        /// text is stored as a variable reference. The value bit is then set or cleared to match.
        /// </summary>
        void strSaveOP_VALUE(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value)
        {
            List<ParamName> listParamName = new List<ParamName>();
            // The parameter name list is only used to resolve OtherVar IDs further down.
            parentForm.GetvcParamNameS(ref listParamName);
                       
            if (column == 3 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
            {
                // Closing the value editor and clearing m_btCtrlBindRow keeps a later edit from
                // binding to this row.
                if (txtStopOpr.Visible)
                {
                    txtStopOpr.Visible = false;
                    m_btCtrlBindRow = -1;
                }

                //time
                if (clickedItem.endCond == EnumUnitType.eUnit_Time)
                {
                    clickedItem.m_bEndCondValueSetVar = false;
                    // CheckTimeStyle may rewrite value in place before conversion; the text is
                    // then rebuilt from the stored number so the cell shows the canonical form.
                    Misc.CheckTimeStyle(ref value);
                    clickedItem.endCondValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_HMSMillS);
                    value = Misc.ChangeToString(clickedItem.endCondValue, EnumUnitType.eUnit_Time_HMSMillS);
                }
                else if (Misc.IsMinusNumber(value))  //判断是否是负数
                {
                    // A literal number drops any earlier variable binding.
                    clickedItem.endCondValVarID = 0;
                    clickedItem.m_bEndCondValueSetVar = false;
                    // Current, capacity and energy values are stored positive. A negative result
                    // is replaced by its absolute value and the text rebuilt, so "-2.5" ends up
                    // stored and shown as 2.5 in the same unit.
                    if (EnumUnitType.eUnit_Curr == clickedItem.endCond)
                    {
                        // A unit above zero in mParamUnit overrides the condition's own unit for
                        // conversion and redisplay; zero or less falls back to endCond.
                        if (mParamUnit.CurUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)(uint)mParamUnit.CurUnit);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = System.Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                            }
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = System.Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                    }
                    else if (EnumUnitType.eUnit_Volt == clickedItem.endCond)
                    {
                        // Voltage, power and IR use the same unit choice, but negative values are
                        // kept as entered.
                        if (mParamUnit.VolUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)(uint)mParamUnit.VolUnit);
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                        }
                    }
                    else if (EnumUnitType.eUnit_Cap == clickedItem.endCond)
                    {
                        if (mParamUnit.CapUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)(uint)mParamUnit.CapUnit);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = System.Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)(uint)mParamUnit.CapUnit);
                            }
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = System.Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                    }
                    else if (EnumUnitType.eUnit_Power == clickedItem.endCond)
                    {
                        if (mParamUnit.PowerUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)(uint)mParamUnit.PowerUnit);
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                        }
                    }
                    else if (EnumUnitType.eUnit_IR == clickedItem.endCond)
                    {
                        if (mParamUnit.IRUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)(uint)mParamUnit.IRUnit);
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                        }
                    }
                    else if (EnumUnitType.eUnit_Eng == clickedItem.endCond)
                    {
                        if (mParamUnit.EngUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)(uint)mParamUnit.EngUnit);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = System.Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)(uint)mParamUnit.EngUnit);
                            }
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = System.Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                    }
                    else if (EnumUnitType.eUnit_OtherVar == clickedItem.endCond)
                    {
                        // endCondID is tried as an index into the parameter name list; when it is
                        // out of range it is taken as the variable ID itself.
                        uint varNameId = 0;
                        int nParamNameIndex = (int)clickedItem.endCondID;
                        if (nParamNameIndex < listParamName.Count())
                        {
                            varNameId = parentForm.gGetVarIDByParamName(listParamName[nParamNameIndex]);
                        }
                        else
                        {
                            varNameId = clickedItem.endCondID;
                        }

                        // Only the IDs IsCapOrEngVar accepts are forced positive; both branches
                        // convert with the OtherVar unit.
                        if (IsCapOrEngVar(varNameId))
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = System.Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                        }

                    }
                    else
                    {
                        // All remaining condition types convert with their own unit, keeping any
                        // sign.
                        clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                    }

                }
                else
                {
                    // The variable path works on whichever list view the current tab shows: mode
                    // arguments on tab 1, end conditions otherwise.
                    System.Windows.Forms.ListView lvEdit = (this.tabControl1.SelectedIndex == 1) ? listView_ModeArg : listView_EndCond;
                    // WinForms ignores sub-item colours unless this is false, so it must be set
                    // before the ForeColor changes below.
                    lvEdit.Items[line].UseItemStyleForSubItems = false;  //设定该项的子项拥有自己的风格
                    int nVarType = 0;
                    // A name CheckIsVar recognises is shown black with the type it reports; an
                    // unknown name is shown red, written into the cell and looked up as type 1.
                    if(parentForm.CheckIsVar(value, ref nVarType))
                    {
                        lvEdit.Items[line].SubItems[column].ForeColor = Color.Black;
                    }
                    else
                    {
                        lvEdit.Items[line].SubItems[column].ForeColor = Color.Red;
                        lvEdit.Items[line].SubItems[column].Text = value;
                        nVarType = 1;
                    }
                   
                    // In variable mode the numeric value is zeroed and only endCondValVarID
                    // identifies the operand.
                    clickedItem.endCondValue = 0;
                    clickedItem.m_bEndCondValueSetVar = true;
                   clickedItem.endCondValVarID = parentForm.gGetVarIDByVarNameType(value, nVarType);
                }

                // The value bit follows the final text, so for time values the check sees the
                // rebuilt string.
                if (value.Length > 0)
                {
                    clickedItem.bitMap |= bts_single_new.pos_endCondValue;
                }
                else
                {
                    clickedItem.bitMap &= ~bts_single_new.pos_endCondValue;
                }
            }
        }

        /// <summary>
        /// Saves the delay column as an unsigned integer. Text that does not parse keeps the
        /// previous delay.
        /// </summary>
        void strSaveEndTime_VALUE(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value) //结束时间
        {
            if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
            {
                if (txtEndTime.Visible)
                {
                    txtEndTime.Visible = false;
                    m_btCtrlBindRow = -1;
                }

                uint uVal;
                // Non-empty text sets pos_endTime even when parsing fails. Empty text clears it,
                // and saveTextTCfgData stops sending column 4 here until the bit is set again.
                if (value.Length > 0)
                {
                    if (uint.TryParse(value, out uVal))
                    {
                        clickedItem.nDelayTime = uVal;
                    }
                    clickedItem.bitMap |= bts_single_new.pos_endTime;
                }
                else
                {
                    clickedItem.bitMap &= ~bts_single_new.pos_endTime;
                }
            }
        }

        /// <summary>
        /// Saves the jump-target column for next-step and jump actions. Targets beyond the last
        /// step or pointing at the entry's own step are replaced by the next step after the current
        /// one.
        /// </summary>
        void strSaveGO_TO(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value) //转向
        {
            if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
            {
                if (clickedItem.dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP || clickedItem.dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                {
                    // Convert.ToUInt32 throws on empty, negative or non-numeric text, so only
                    // digits should reach this point.
                    UInt32 nVal = Convert.ToUInt32(value);
                    // The last config record's step ID is taken as the highest allowed target.
                    if (nVal > m_stepTCfg[m_stepTCfg.Count - 1].dwStepID || nVal == clickedItem.dwStepID)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_JumpStepNoErr));
                        // Scans forward from the current row's config index for the first record
                        // whose step ID exceeds the current one. With IDs [1,2,2,3] and the row at
                        // index 1, entering 9 gives 3. If none is larger, dwJumpNo and value stay
                        // as they were.
                        for (int n = m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + (this.tabControl1.SelectedIndex == 1 ? line : m_listboEndCondRow[line]);
                            n < m_stepTCfg.Count; ++n)
                        {
                            if (m_stepTCfg[m_curritemSimple.m_ListSINGLEStep[0].dwLineID - 1 + (this.tabControl1.SelectedIndex == 1 ? line : m_listboEndCondRow[line])].dwStepID < m_stepTCfg[n].dwStepID)
                            {
                                value = Convert.ToString(m_stepTCfg[n].dwStepID);
                                clickedItem.dwJumpNo = (uint)m_stepTCfg[n].dwStepID;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Any other number is stored as is, including 0.
                        clickedItem.dwJumpNo = nVal;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for exactly eleven consecutive variable IDs, 24117290 through 24117300; the
        /// OtherVar path in strSaveOP_VALUE uses this to decide whether to force a value positive.
        /// </summary>
        bool IsCapOrEngVar(uint uVarID)
        {
            if (uVarID == 24117290 ||  //电容方式的变量
                uVarID == 24117291 ||
                uVarID == 24117292 ||
                uVarID == 24117293 ||
                uVarID == 24117294 ||
                uVarID == 24117295 ||
                uVarID == 24117296 ||
                uVarID == 24117297 ||
                uVarID == 24117298 ||
                uVarID == 24117299 ||
                uVarID == 24117300)
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Allows digits, Backspace and the control characters for Ctrl+V, Ctrl+A, Ctrl+C and
        /// Ctrl+X; every other character is swallowed.
        /// </summary>
        private void itxtIntegerControlHotKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9'))
            {
                // Keys.V - 'A' + 1 turns a letter key into its Ctrl character: 'V' is 86, so 86 -
                // 65 + 1 = 22, the code Ctrl+V produces.
                if (e.KeyChar != (char)Keys.V - 'A' + 1
                    && e.KeyChar != (char)Keys.Back
                    && e.KeyChar != (char)Keys.A - 'A' + 1
                    && e.KeyChar != (char)Keys.C - 'A' + 1
                    && e.KeyChar != (char)Keys.X - 'A' + 1)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Stricter than the hot-key variant: only digits and Backspace get through, so Ctrl
        /// character codes are swallowed too.
        /// </summary>
        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strDigits = "1234567890";
            if (e.KeyChar != (char)Keys.Back && strDigits.IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same owner-draw painting as cbxStopOpr_DrawItem, for the jump-target combo.
        /// </summary>
        private void cmboxJumpTo_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxJumpTo.Items.Count > 0)
            {
                Color crBack = Color.White;
                Color crFore = Color.Black;
                using (SolidBrush backBrush = new SolidBrush(crBack))
                {
                    e.Graphics.FillRectangle(backBrush, e.Bounds);
                }
                if (e.Index >= 0)
                {
                    using (SolidBrush foreBrush = new SolidBrush(crFore))
                    {
                        e.Graphics.DrawString(cbxJumpTo.Items[e.Index].ToString(), e.Font, foreBrush, e.Bounds);
                    }
                }
            }
        }

        /// <summary>
        /// Overlays txtEndTime on the end-time cell with the same insets as the value editor, but
        /// records no open-time stamp, so the picker's click window does not apply to it.
        /// </summary>
        void editEndTimeValueItem(System.Windows.Forms.ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            if (subItem != null)
            {
                #region itemString 赋值
                Rectangle subItemRect = subItem.Bounds;

                int nwitdth;
                int nheight;
                int noffsetX;
                int noffsetY;

                nwitdth = subItemRect.Width - 3;
                noffsetX = subItemRect.Left + 2;

                nheight = subItemRect.Height - 3;
                noffsetY = subItemRect.Top + 5;

                txtEndTime.Bounds = new Rectangle(noffsetX, noffsetY, nwitdth, nheight);
                #endregion

                this.txtEndTime.Text = subItem.Text;
                txtEndTime.BackColor = ckColor;
                txtEndTime.Visible = true;
                Misc.BringToFrontOfList(txtEndTime);
                txtEndTime.Tag = subItem;
                txtEndTime.Select();
                txtEndTime.Focus();
            }
        }
    }
}
