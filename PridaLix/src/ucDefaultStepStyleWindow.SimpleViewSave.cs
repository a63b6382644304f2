/*
 * Writes in-place edits from the simple step view (listDftStyleStepCfg) back into the detailed
 * step data. That data is held in two parallel lists, m_dataAdv of row records and m_stepTCfg of
 * StepInfoT entries, both indexed by a 0-based detailed row. stepInfoCtrl_LeaveInSimple handles
 * focus leaving the floating ComboBox or TextBox whose Tag is the edited ListViewSubItem. It maps
 * the simple row to a detailed row and passes combo edits to saveTComboxCfgDataInSimple and text
 * edits to saveTextTCfgDataInSimple. Afterwards it refreshes the detailed view with
 * setTSubItemDftValue and listDftStyleStepTCfg_DrawAllItems, then rewrites the simple-view cell.
 * The handler reads the row and column from m_btCtrlBindRow and m_currClm, so these fields must
 * describe the cell the editor was opened on.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Commits the value of the editor that is losing focus. sender decides the path: a
        /// ComboBox saves a selection, and a TextBox saves typed text. Any other sender, or an
        /// editor whose Tag is not a ListViewSubItem, does nothing.
        /// </summary>
        private void stepInfoCtrl_LeaveInSimple(object sender, EventArgs e) {
            if (sender is ComboBox) {
                ComboBox theBox = (ComboBox)sender;
                if (theBox.Tag is ListViewItem.ListViewSubItem) {
                    // The bound row must be a valid index in the simple list. If it is out of
                    // range, nothing is saved and the combo box stays visible even when e is null.
                    if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listDftStyleStepCfg.Items.Count) {
                        // 更新行中选中项目
                        int rowIndex = m_btCtrlBindRow;
                        string spencilValue = theBox.Text;
                        spencilValue = spencilValue.Trim();

                        // The edited flag is raised before any save, so it stays set even if a
                        // later step changes nothing.
                        m_bStepFileEdit = true;
                        // The record-parameter column (9) is saved whether or not the combo has a
                        // selection. It never removes empty rows or re-sorts, unlike the other
                        // columns below.
                        if (m_currClm == 9) {
                            // The cast keeps the low 8 bits of dwStepID, so the search is made
                            // with a value from 0 to 255.
                            byte btStepType = (byte)m_dataAdvSimple[rowIndex].dwStepID;
                            // Finds the step's line, then converts it to a 1-based detailed row.
                            // That is why every later index into the detailed lists uses m_nRow -
                            // 1.
                            int line = (SearchStepLineNoInSimple(btStepType));
                            int m_nRow = GetStepTRowInSimple(line);
                            saveTComboxCfgDataInSimple(m_nRow - 1, m_currClm, ref spencilValue);
                            /* 简要视图界面和详细界面联动，所以在这里需要设定相关的数值  */
                            setTSubItemDftValue();
                            // The detailed list is redrawn before the simple cell text is
                            // replaced, so both views show the saved state once this returns.
                            listDftStyleStepTCfg_DrawAllItems();
                            (theBox.Tag as ListViewItem.ListViewSubItem).Text = spencilValue;
                            // Colours the edited cell by its column group. Columns 3–4 get the
                            // control colour, 5–8 the end-condition colour, 9 the record colour,
                            // 10–22 the protection colour, and 23 the other colour. Any other
                            // column gets the default row colour; for example, column 6 becomes
                            // end-condition coloured and column 2 default.
                            for (int i = 0; i < listDftStyleStepCfg.Items[rowIndex].SubItems.Count; i++) {
                                if (m_currClm == 3 || m_currClm == 4) {
                                    listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkCtrlBackColorInSimple;
                                } else if (m_currClm == 5 || m_currClm == 6 || m_currClm == 7 || m_currClm == 8) {
                                    listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkEndBackColorInSimple;
                                } else if (m_currClm == 9) {
                                    listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkRecBackColorInSimple;
                                } else if (m_currClm == 10 || m_currClm == 11 || m_currClm == 12 || m_currClm == 13
                                    || m_currClm == 14 || m_currClm == 15 || m_currClm == 16 || m_currClm == 17
                                    || m_currClm == 18 || m_currClm == 19 || m_currClm == 20 || m_currClm == 21
                                    || m_currClm == 22) {
                                    listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkPrtBackColorInSimple;
                                } else if (m_currClm == 23) {
                                    listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkOtherBackColorInSimple;
                                } else {
                                    listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_defRowBackColor;
                                }
                            }


                        } else {
                            /* 行被编辑之后进行处理，比如先添加空白行，排序，最后重绘*/
                            if (theBox.SelectedIndex >= 0) {
                                // Only reached when the combo has a selection. Text that matches
                                // no item (SelectedIndex -1) saves nothing and leaves the cell
                                // text unchanged.
                                byte btStepType = (byte)m_dataAdvSimple[rowIndex].dwStepID;
                                int line = (SearchStepLineNoInSimple(btStepType));

                                // 更改简要视图界面和详细界面联动存储
                                int m_nRow = GetStepTRowInSimple(line);
                                // Passes the 0-based detailed index, so saveTComboxCfgDataInSimple
                                // indexes m_dataAdv and m_stepTCfg directly with it.
                                saveTComboxCfgDataInSimple(m_nRow - 1, m_currClm, ref spencilValue);

                                /* 简要视图界面和详细界面联动，所以在这里需要设定相关的数值  */
                                setTSubItemDftValue();

                                // Blank-row cleanup runs only when m_nRow < m_dataAdv.Count, that
                                // is, when the row at index m_nRow - 1 has at least one row after
                                // it. The sort then puts added or removed lines back in
                                // StepID/LineID order before the redraw.
                                if (9 != m_currClm) {
                                    if (m_nRow < m_dataAdv.Count)
                                        delEmptyRow(m_nRow - 1);

                                    // 简要视图界面编辑之后
                                    // 需要对实际存储结果按StepID和LineID进行排序，主要针对增加空白行符合条件之后
                                    Adv_SortStepIDAndLineID();
                                }
                                // Redraws after the sort, so the detailed list shows the final row
                                // order.
                                listDftStyleStepTCfg_DrawAllItems();
                                (theBox.Tag as ListViewItem.ListViewSubItem).Text = spencilValue;
                                for (int i = 0; i < listDftStyleStepCfg.Items[rowIndex].SubItems.Count; i++) {
                                    if (m_currClm == 3 || m_currClm == 4) {
                                        listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkCtrlBackColorInSimple;
                                    } else if (m_currClm == 5 || m_currClm == 6 || m_currClm == 7 || m_currClm == 8) {
                                        listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkEndBackColorInSimple;
                                    } else if (m_currClm == 9) {
                                        listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkRecBackColorInSimple;
                                    } else if (m_currClm == 10 || m_currClm == 11 || m_currClm == 12 || m_currClm == 13
                                        || m_currClm == 14 || m_currClm == 15 || m_currClm == 16 || m_currClm == 17
                                        || m_currClm == 18 || m_currClm == 19 || m_currClm == 20 || m_currClm == 21
                                        || m_currClm == 22) {
                                        listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkPrtBackColorInSimple;
                                    } else if (m_currClm == 23) {
                                        listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_clkOtherBackColorInSimple;
                                    } else {
                                        listDftStyleStepCfg.Items[rowIndex].SubItems[m_currClm].BackColor = m_defRowBackColor;
                                    }
                                }
                            }
                        }

                        // A null EventArgs means a direct call rather than the Leave event. In
                        // that case the combo is emptied, hidden and focus goes back to the list.
                        // A call raised by the event leaves the box as it is.
                        if (e == null) {
                            theBox.Items.Clear();
                            theBox.Visible = false;
                            listDftStyleStepCfg.Focus();
                        }
                    }
                }
            } else if (sender is TextBox) {
                // Text path. Unlike the combo path, it passes the simple-view row index to
                // saveTextTCfgDataInSimple, which does its own mapping to the detailed row.
                TextBox theBox = (TextBox)sender;
                if (theBox.Tag is ListViewItem.ListViewSubItem) {
                    if (m_btCtrlBindRow < 0) {
                        // With no bound row, the currently selected simple row is used instead.
                        m_btCtrlBindRow = m_currRow;
                    }
                    if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listDftStyleStepCfg.Items.Count) {
                        // 更新行中选中项目
                        int rowIndex = m_btCtrlBindRow;
                        string spencilValue = theBox.Text;
                        spencilValue = spencilValue.Trim();

                        m_bStepFileEdit = true;
                        // 判断编辑区域类型
                        if (m_currClm == 9) {
                            // The record column is edited through three boxes of CpnRecordParam.
                            // If focus has only moved between them, the edit is not finished, so
                            // the method returns without saving.
                            if (CpnRecordParam.textBox1.Focused == true
                                || CpnRecordParam.textBox2.Focused == true
                                || CpnRecordParam.textBox3.Focused == true) {
                                return;
                            }
                        }
                        // 判断编辑区域类型
                        if (m_currClm == 21 || m_currClm == 22) {
                            // The same rule applies to the two difference-limit boxes of
                            // CpnDiffParam for columns 21 and 22.
                            if (CpnDiffParam.textBox1.Focused == true
                                || CpnDiffParam.textBox2.Focused == true) {
                                return;
                            }
                        }
                        // Saving happens before the redraw and before the cell text is rebuilt,
                        // because the displayed text below is read back from the saved step data.
                        saveTextTCfgDataInSimple(rowIndex, m_currClm, ref spencilValue);

                        /* 修改最大容量类型框的时候并不需要判断*/
                        if (Misc.IsMinusNumber(spencilValue) == false
                            && m_currClm != 7) {
                            // When Misc.IsMinusNumber returns false and the column is not 7, only
                            // the detailed list is redrawn. The simple cell keeps its old text,
                            // and the linked default values are not refreshed.
                            listDftStyleStepTCfg_DrawAllItems();
                            return;
                        }

                        /* 简要视图界面和详细界面联动，所以在这里需要设定相关的数值 */
                        setTSubItemDftValue();
                        /* 先获取详细界面的行数*/
                        int m_nRow = GetStepTRowInSimple(m_dataAdvSimple[rowIndex].dwLineID);

                        // The record cell and the difference cells (21/22) are rebuilt from the
                        // stored StepInfoT rather than from the typed text. This is because their
                        // values come from several boxes.
                        if (m_currClm == 9) {
                            spencilValue = GetStepRecordParam(m_stepTCfg[m_nRow - 1]);
                        } else if (m_currClm == 21 || m_currClm == 22) {
                            spencilValue = GetStepPrtDiffParam(m_currClm, m_stepTCfg[m_nRow - 1]);
                        } else {
                            // Empty text gets no unit. Otherwise the unit in m_strEditUnit is
                            // appended, except for a cycle step's columns 3 and 4, where it is
                            // prefixed. For example, "10" with unit "x" shows "10x", or "x10" in a
                            // cycle's column 3.
                            if (spencilValue != "") {
                                if (m_dataAdvSimple[rowIndex].dwStepType == EnumStepType.stCycle) {
                                    if (m_currClm == 4 || m_currClm == 3) {
                                        spencilValue = m_strEditUnit + spencilValue;
                                    } else {
                                        spencilValue += m_strEditUnit;
                                    }
                                } else {
                                    spencilValue += m_strEditUnit;
                                }
                            }
                        }

                        (theBox.Tag as ListViewItem.ListViewSubItem).Text = spencilValue;
                        // The unit is cleared after use, so the next text edit adds no unit unless
                        // one is set again.
                        m_strEditUnit = "";
                    }
                }
            }
        }

        // 在简要视图修改数据类型框时，修改详细视图相应数据
        private void saveTComboxCfgDataInSimple(int line, int column, ref string strValue) {
            // line is a 0-based detailed row index. Only column 2 (step type) changes the data
            // here. For other columns the method just writes the row record back and syncs the
            // StepInfoT from it.
            ITEM_VALUE_SINGLE i_dataAdv = m_dataAdv[line];
            StepInfoT stepInfoT = m_stepTCfg[line];

            // Records whether the step type changed. A change means rows were added or removed, so
            // the detailed view has to be repositioned at the end.
            bool bTstepEdit = false;
            /* 更改步骤类型 */
            if (column == 2) {
                // cbxStepName's selected index picks the new type from listStepName. Selecting the
                // same type as before changes nothing.
                int nSelStepNameIndex = cbxStepName.SelectedIndex;
                /* 原步骤与新步骤不一样*/
                if (i_dataAdv.dwStepType != listStepName[nSelStepNameIndex]) {
                    /* 如果是最后一行， 那么在编辑完最后一行之后会在最后面增加两行*/
                    if (line + 1 == m_dataAdv.Count) {
                        // Editing the type of the last row first appends two rows, increasing
                        // m_nRowCnt once for each. This keeps rows after the step being rebuilt.
                        m_nRowCnt++;
                        data_AddItem(m_nRowCnt, true);
                        m_nRowCnt++;
                        data_AddItem(m_nRowCnt, false);
                    }

                    bTstepEdit = true;
                    // Counts the step's lines other than its main line. For example, a step
                    // spanning 3 lines gives 2, and the 2 rows after line are removed.
                    int theStepLineCount = Adv_GetStepLineCountByIndex(i_dataAdv.dwLineID - 1) - 1;
                    for (int i = 0; i < theStepLineCount; i++) {
                        // Rows are removed from both lists together, so m_dataAdv and m_stepTCfg
                        // keep the same indexes.
                        m_dataAdv.RemoveAt(line + 1);
                        m_stepTCfg.RemoveAt(line + 1);
                    }

                    /* 刷新步骤显示参数 */
                    i_dataAdv.modeArg = EnumUnitType.eUnit_Invld;
                    // Mode, end condition, jump and bitmap are reset, so no setting of the old
                    // step type carries over into the new one.
                    i_dataAdv.modeArgValue = 0;
                    i_dataAdv.m_bModeArgValueSetVar = false;

                    i_dataAdv.endCond = EnumUnitType.eUnit_Invld;
                    i_dataAdv.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    i_dataAdv.endCondValue = 0;
                    i_dataAdv.m_bEndCondValueSetVar = false;

                    /* 跳转部分设置下一步,附加参数清除 */
                    i_dataAdv.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                    i_dataAdv.dwCallPrm = 0;
                    i_dataAdv.m_bCallPrm = false;

                    i_dataAdv.bitMap = 0;
                    // The new type is assigned after the reset. For a rest step, the preset end
                    // condition, jump and bitmap values then replace the cleared ones.
                    i_dataAdv.dwStepType = listStepName[nSelStepNameIndex];
                    if (i_dataAdv.dwStepType == EnumStepType.stRest) {
                        i_dataAdv.endCond = EnumUnitType.eUnit_Time;
                        i_dataAdv.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                        i_dataAdv.endCondValue = 60000000;
                        i_dataAdv.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                        i_dataAdv.bitMap = (bts_single_new)0x01E6;
                    }

                    /* 删除子条目*/
                    m_nRowCnt -= theStepLineCount;
                    // m_nRowCnt has just been reduced by the removed line count. The switch now
                    // clears the StepInfoT fields the new type uses. It has no default, so types
                    // not listed (such as rest) keep only the resets above.
                    switch (listStepName[nSelStepNameIndex])
                    {
                        // Current-controlled charge and discharge clear the control parameter and
                        // voltage limit, and add no extra line.
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                            stepInfoT.dwCtlParam = 0;
                            stepInfoT.dCtlParamValue = 0;
                            stepInfoT.boCtlParamValType = false;

                            stepInfoT.dwCtlVolt = 0;
                            stepInfoT.dCtlVoltValue = 0;
                            stepInfoT.boCtlVoltValType = false;

                            break;
                        case EnumStepType.stChgVolt:
                            stepInfoT.dwCtlParam = 0;
                            stepInfoT.dCtlParamValue = 0;
                            stepInfoT.boCtlParamValType = false;

                            stepInfoT.dwCtlVolt = 0;
                            stepInfoT.dCtlVoltValue = 0;
                            stepInfoT.boCtlVoltValType = false;
                            break;
                        // Current-with-voltage types also need a condition line. It is inserted
                        // into m_stepTCfg right after the main line, with control-parameter bit 1
                        // set.
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgCurrVolt:
                            stepInfoT.dwCtlParam = 0;
                            stepInfoT.dCtlParamValue = 0;
                            stepInfoT.boCtlParamValType = false;

                            stepInfoT.dwCtlVolt = 0;
                            stepInfoT.dCtlVoltValue = 0;
                            stepInfoT.boCtlVoltValType = false;

                            StepInfoT newSt = new StepInfoT();
                            // The condition line takes the main line's step ID. Its wStepLineID is
                            // overwritten by the renumbering loop below.
                            newSt.wStepLineID = i_dataAdv.dwLineID + 1;
                            newSt.dwStepID = i_dataAdv.dwStepID;
                            newSt.btStepType = EnumStepType.stCondition;

                            newSt.dwCtlVolt = 0;
                            newSt.dCtlVoltValue = 0;
                            newSt.boCtlVoltValType = false;

                            newSt.ClearCtrlPrmBit();
                            newSt.SetCtrlPrmBit(1, true);
                            m_stepTCfg.Insert(line + 1, newSt);

                            // Renumbers every StepInfoT after line so line IDs stay consecutive.
                            // For example, if the main line's ID is 4, the inserted line gets 5
                            // and the following entries get 6, 7 and so on.
                            int stepLineID = m_stepTCfg[line].wStepLineID + 1;
                            for (int i = (line + 1); i < m_stepTCfg.Count; i++) {
                                m_stepTCfg[i].wStepLineID = stepLineID++;
                            }
                            break;
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                            stepInfoT.dwCtlParam = 0;
                            stepInfoT.dCtlParamValue = 0;
                            stepInfoT.boCtlParamValType = false;

                            stepInfoT.dwCtlVolt = 0;
                            stepInfoT.dCtlVoltValue = 0;
                            stepInfoT.boCtlVoltValType = false;

                            // Power-with-voltage types follow the same pattern: the control fields
                            // are cleared, and a condition line with bit 1 is inserted and
                            // renumbered.
                            StepInfoT stTempPower = new StepInfoT();
                            stTempPower.wStepLineID = i_dataAdv.dwLineID + 1;
                            stTempPower.dwStepID = i_dataAdv.dwStepID;
                            stTempPower.btStepType = EnumStepType.stCondition;

                            stTempPower.dwCtlVolt = 0;
                            stTempPower.dCtlVoltValue = 0;
                            stTempPower.boCtlVoltValType = false;

                            stTempPower.ClearCtrlPrmBit();
                            stTempPower.SetCtrlPrmBit(1, true);
                            m_stepTCfg.Insert(line + 1, stTempPower);

                            int stepLine = m_stepTCfg[line].wStepLineID + 1;
                            for (int i = (line + 1); i < m_stepTCfg.Count; i++) {
                                m_stepTCfg[i].wStepLineID = stepLine++;
                            }
                            break;
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                            // Power and resistance types only clear the control parameter and
                            // voltage, like the current types.
                            stepInfoT.dwCtlParam = 0;
                            stepInfoT.dCtlParamValue = 0;
                            stepInfoT.boCtlParamValType = false;

                            stepInfoT.dwCtlVolt = 0;
                            stepInfoT.dCtlVoltValue = 0;
                            stepInfoT.boCtlVoltValType = false;
                            break;
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                            stepInfoT.dwCtlParam = 0;
                            stepInfoT.dCtlParamValue = 0;
                            stepInfoT.boCtlParamValType = false;

                            stepInfoT.dwCtlVolt = 0;
                            stepInfoT.dCtlVoltValue = 0;
                            stepInfoT.boCtlVoltValType = false;
                            break;
                        // A cycle clears its control fields and inserts a condition line with
                        // control-parameter bit 2 instead of bit 1.
                        case EnumStepType.stCycle:
                            stepInfoT.dwCtlParam = 0;
                            stepInfoT.dCtlParamValue = 0;
                            stepInfoT.boCtlParamValType = false;

                            stepInfoT.dwCtlVolt = 0;
                            stepInfoT.dCtlVoltValue = 0;
                            stepInfoT.boCtlVoltValType = false;

                            StepInfoT stCycle = new StepInfoT();
                            stCycle.wStepLineID = i_dataAdv.dwLineID + 1;
                            stCycle.dwStepID = i_dataAdv.dwStepID;
                            stCycle.btStepType = EnumStepType.stCondition;
                            stCycle.dwCtlVolt = 0;
                            stCycle.dCtlVoltValue = 0;
                            stCycle.boCtlVoltValType = false;

                            stCycle.ClearCtrlPrmBit();
                            stCycle.SetCtrlPrmBit(2, true);
                            m_stepTCfg.Insert(line + 1, stCycle);

                            // Record parameters are reset, with the voltage and current values set
                            // to fDefaultValue rather than 0. Their text boxes are emptied so the
                            // detail panel matches.
                            stepInfoT.boRcrTimeType = false;
                            stepInfoT.dRcrTimeValue = 0;
                            stepInfoT.dwRcrTime = 0;
                            stepInfoT.boRcrVoltType = false;
                            stepInfoT.dRcrVoltValue = fDefaultValue;
                            stepInfoT.dwRcrVolt = 0;
                            stepInfoT.boRcrCurrType = false;
                            stepInfoT.dRcrCurrValue = fDefaultValue;
                            stepInfoT.dwRcrCurr = 0;
                            itxtBoxRcrTime.Text = "";
                            itxtBoxRcrVolt.Text = "";
                            itxtBoxRcrCurr.Text = "";

                            // Temperature and chamber settings are zeroed and their boxes cleared
                            // before refreshAllPosParam updates the panel for the cycle type.
                            stepInfoT.dWorkTempture = 0;
                            stepInfoT.dwWorkTemp = 0;
                            stepInfoT.dTemptureKeep = 0;
                            stepInfoT.dwTempKeep = 0;
                            stepInfoT.dTemptureBias = 0;
                            stepInfoT.dwTempBias = 0;
                            stepInfoT.mChamberParam.nBitMap = 0;
                            stepInfoT.mChamberParam.fTempture = 0;
                            stepInfoT.mChamberParam.fTemptureUpper = 0;
                            stepInfoT.mChamberParam.fTemptureLower = 0;
                            stepInfoT.mChamberParam.fHumidity = 0;
                            stepInfoT.mChamberParam.fHumidityUpper = 0;
                            stepInfoT.mChamberParam.fHumidityLower = 0;
                            stepInfoT.mChamberParam.nSettlingtime = 0;
                            stepInfoT.mChamberParam.nTimeOut = 0;
                            itxtBoxWorkTemp.Text = "";
                            itxtBoxTempUpper.Text = "";
                            itxtBoxTempLower.Text = "";
                            itxtBoxRH.Text = "";
                            itxtBoxRHUpper.Text = "";
                            itxtBoxRHLower.Text = "";
                            itxtBoxSettlingtime.Text = "";
                            itxtBoxTimeOut.Text = "";
                            refreshAllPosParam(EnumStepType.stCycle);

                            // The renumbering runs after the panel refresh and covers every
                            // StepInfoT after line, including the inserted condition line.
                            int stepLineCycle = m_stepTCfg[line].wStepLineID + 1;
                            for (int i = (line + 1); i < m_stepTCfg.Count; i++) {
                                m_stepTCfg[i].wStepLineID = stepLineCycle++;
                            }
                            break;

                        // Stop clears the same record and chamber settings as a cycle, but inserts
                        // no condition line and leaves the control fields untouched.
                        case EnumStepType.stStop:
                            stepInfoT.boRcrTimeType = false;
                            stepInfoT.dRcrTimeValue = 0;
                            stepInfoT.dwRcrTime = 0;
                            stepInfoT.boRcrVoltType = false;
                            stepInfoT.dRcrVoltValue = fDefaultValue;
                            stepInfoT.dwRcrVolt = 0;
                            stepInfoT.boRcrCurrType = false;
                            stepInfoT.dRcrCurrValue = fDefaultValue;
                            stepInfoT.dwRcrCurr = 0;
                            itxtBoxRcrTime.Text = "";
                            itxtBoxRcrVolt.Text = "";
                            itxtBoxRcrCurr.Text = "";
                            stepInfoT.dWorkTempture = 0;
                            stepInfoT.dwWorkTemp = 0;
                            stepInfoT.dTemptureKeep = 0;
                            stepInfoT.dwTempKeep = 0;
                            stepInfoT.dTemptureBias = 0;
                            stepInfoT.dwTempBias = 0;
                            stepInfoT.mChamberParam.nBitMap = 0;
                            stepInfoT.mChamberParam.fTempture = 0;
                            stepInfoT.mChamberParam.fTemptureUpper = 0;
                            stepInfoT.mChamberParam.fTemptureLower = 0;
                            stepInfoT.mChamberParam.fHumidity = 0;
                            stepInfoT.mChamberParam.fHumidityUpper = 0;
                            stepInfoT.mChamberParam.fHumidityLower = 0;
                            stepInfoT.mChamberParam.nSettlingtime = 0;
                            stepInfoT.mChamberParam.nTimeOut = 0;
                            itxtBoxWorkTemp.Text = "";
                            itxtBoxTempUpper.Text = "";
                            itxtBoxTempLower.Text = "";
                            itxtBoxRH.Text = "";
                            itxtBoxRHUpper.Text = "";
                            itxtBoxRHLower.Text = "";
                            itxtBoxSettlingtime.Text = "";
                            itxtBoxTimeOut.Text = "";
                            refreshAllPosParam(EnumStepType.stStop);
                            break;
                        // Pause has the same reset as stop, then refreshes the panel for the pause
                        // type.
                        case EnumStepType.stPause:
                            stepInfoT.boRcrTimeType = false;
                            stepInfoT.dRcrTimeValue = 0;
                            stepInfoT.dwRcrTime = 0;
                            stepInfoT.boRcrVoltType = false;
                            stepInfoT.dRcrVoltValue = fDefaultValue;
                            stepInfoT.dwRcrVolt = 0;
                            stepInfoT.boRcrCurrType = false;
                            stepInfoT.dRcrCurrValue = fDefaultValue;
                            stepInfoT.dwRcrCurr = 0;
                            itxtBoxRcrTime.Text = "";
                            itxtBoxRcrVolt.Text = "";
                            itxtBoxRcrCurr.Text = "";
                            stepInfoT.dWorkTempture = 0;
                            stepInfoT.dwWorkTemp = 0;
                            stepInfoT.dTemptureKeep = 0;
                            stepInfoT.dwTempKeep = 0;
                            stepInfoT.dTemptureBias = 0;
                            stepInfoT.dwTempBias = 0;
                            stepInfoT.mChamberParam.nBitMap = 0;
                            stepInfoT.mChamberParam.fTempture = 0;
                            stepInfoT.mChamberParam.fTemptureUpper = 0;
                            stepInfoT.mChamberParam.fTemptureLower = 0;
                            stepInfoT.mChamberParam.fHumidity = 0;
                            stepInfoT.mChamberParam.fHumidityUpper = 0;
                            stepInfoT.mChamberParam.fHumidityLower = 0;
                            stepInfoT.mChamberParam.nSettlingtime = 0;
                            stepInfoT.mChamberParam.nTimeOut = 0;
                            itxtBoxWorkTemp.Text = "";
                            itxtBoxTempUpper.Text = "";
                            itxtBoxTempLower.Text = "";
                            itxtBoxRH.Text = "";
                            itxtBoxRHUpper.Text = "";
                            itxtBoxRHLower.Text = "";
                            itxtBoxSettlingtime.Text = "";
                            itxtBoxTimeOut.Text = "";
                            refreshAllPosParam(EnumStepType.stPause);
                            break;
                        // Pulse clears record and chamber settings and also disables the
                        // record-parameter group box. It does not call refreshAllPosParam.
                        case EnumStepType.stPulse:
                            stepInfoT.boRcrTimeType = false;
                            stepInfoT.dRcrTimeValue = 0;
                            stepInfoT.dwRcrTime = 0;
                            stepInfoT.boRcrVoltType = false;
                            stepInfoT.dRcrVoltValue = fDefaultValue;
                            stepInfoT.dwRcrVolt = 0;
                            stepInfoT.boRcrCurrType = false;
                            stepInfoT.dRcrCurrValue = fDefaultValue;
                            stepInfoT.dwRcrCurr = 0;
                            itxtBoxRcrTime.Text = "";
                            itxtBoxRcrVolt.Text = "";
                            itxtBoxRcrCurr.Text = "";
                            gpbRecordPrm.Enabled = false;
                            stepInfoT.dWorkTempture = 0;
                            stepInfoT.dwWorkTemp = 0;
                            stepInfoT.dTemptureKeep = 0;
                            stepInfoT.dwTempKeep = 0;
                            stepInfoT.dTemptureBias = 0;
                            stepInfoT.dwTempBias = 0;
                            stepInfoT.mChamberParam.nBitMap = 0;
                            stepInfoT.mChamberParam.fTempture = 0;
                            stepInfoT.mChamberParam.fTemptureUpper = 0;
                            stepInfoT.mChamberParam.fTemptureLower = 0;
                            stepInfoT.mChamberParam.fHumidity = 0;
                            stepInfoT.mChamberParam.fHumidityUpper = 0;
                            stepInfoT.mChamberParam.fHumidityLower = 0;
                            stepInfoT.mChamberParam.nSettlingtime = 0;
                            stepInfoT.mChamberParam.nTimeOut = 0;
                            itxtBoxWorkTemp.Text = "";
                            itxtBoxTempUpper.Text = "";
                            itxtBoxTempLower.Text = "";
                            itxtBoxRH.Text = "";
                            itxtBoxRHUpper.Text = "";
                            itxtBoxRHLower.Text = "";
                            itxtBoxSettlingtime.Text = "";
                            itxtBoxTimeOut.Text = "";
                            break;
                        // These two types also use a second control parameter, so CtlParam1 is
                        // cleared along with the other control fields.
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stConstom:
                            stepInfoT.dwCtlParam = 0;
                            stepInfoT.dCtlParamValue = 0;
                            stepInfoT.boCtlParamValType = false;

                            stepInfoT.dwCtlVolt = 0;
                            stepInfoT.dCtlVoltValue = 0;
                            stepInfoT.boCtlVoltValType = false;

                            stepInfoT.dwCtlParam1 = 0;
                            stepInfoT.dCtlParam1Value = 0;
                            stepInfoT.boCtlParam1ValType = false;
                            break;
                    }
                }
            }

            // The edited row record is written back first. GetStepInfoTFromListItem then updates
            // stepInfoT by ref from it, which runs for every column, including ones that changed
            // nothing.
            m_dataAdv[line] = i_dataAdv;
            GetStepInfoTFromListItem(ref stepInfoT, i_dataAdv);
            // After a type change the step's main line is looked up again by step ID, because rows
            // were added or removed. The detailed view is then moved to it.
            if (bTstepEdit) {
                int stepID = -1;
                int lineID = -1;
                stepID = m_dataAdv[line].dwStepID;
                lineID = SearchStepLineNo(stepID);
                m_currMainRow = lineID;
                setStepTPos(m_currMainRow);
            }
        }

        // 更改简要视图界面和详细界面联动存储
        private void saveTextTCfgDataInSimple(int line, int column, ref string value) {
            // line is a simple-view row here, so it is checked against m_dataAdvSimple before use.
            // Out-of-range rows are ignored.
            if (line >= m_dataAdvSimple.Count) {
                return;
            }

            ITEM_VALUE_SIMPLE_STEP item_dataSimple = m_dataAdvSimple[line];


            // Maps the simple row to its 1-based detailed row. Both the row record and the
            // StepInfoT are read at m_nRow - 1.
            int m_nRow = GetStepTRowInSimple(item_dataSimple.dwLineID);
            ITEM_VALUE_SINGLE i_dataAdv = m_dataAdv[m_nRow - 1];
            StepInfoT stepInfoT = m_stepTCfg[m_nRow - 1];

            // A column that the simple row's sub-items do not cover returns before any helper
            // runs, so no data is changed.
            if (column >= listDftStyleStepCfg.Items[line].SubItems.Count) {
                return;
            }

            /* 修改结束条件类型*/
            if (column == 5 || column == 6 || column == 7 || column == 8) {
                value = value.Trim();
                // The end-condition helper takes m_nRow by ref and may move it to another row.
                // That is why stepInfoT is read again at the possibly new m_nRow - 1 before
                // syncing.
                strSaveEndCondValue(ref m_nRow, column, ref i_dataAdv, item_dataSimple, ref value);
                stepInfoT = m_stepTCfg[m_nRow - 1];
                // Here the helper edited i_dataAdv, so stepInfoT is refreshed from it, and both
                // are stored at the same index.
                GetStepInfoTFromListItem(ref stepInfoT, i_dataAdv);
                m_dataAdv[m_nRow - 1] = i_dataAdv;
                m_stepTCfg[m_nRow - 1] = stepInfoT;

                // Clearing an end-condition value leaves an empty condition line. If the row has a
                // row after it, that line is deleted and the lists are re-sorted by StepID and
                // LineID.
                if (value == "" && i_dataAdv.endCond == 0 && m_nRow < m_dataAdv.Count) {
                    delEmptyRow(m_nRow - 1);

                    // 简要视图界面编辑之后
                    // 需要对实际存储结果按StepID和LineID进行排序，主要针对增加空白行符合条件之后
                    Adv_SortStepIDAndLineID();
                }
            } else if (column == NEW_COL_REC_PARAM || column == NEW_COL_SET_VALUE || column == NEW_COL_INIT_STEP
                || column == NEW_COL_PRT_CAPUP || column == NEW_COL_PRT_ENGUP || column == 16
                || column == NEW_COL_OPTION || column == NEW_COL_PRT_AUXVOLTUP || column == NEW_COL_PRT_AUXVOLTLW
                || column == NEW_COL_PRT_AUXTEMPLW || column == NEW_COL_PRT_AUXTEMPUP) {

                // The branches are tested in order. If a named column constant equals 3, 4, 9, 21
                // or 22, this branch handles that column and the later branch for it is never
                // reached.
                value = value.Trim();
                // Here the helper edits stepInfoT, so the sync runs the other way: the row record
                // is updated from it with SetStepInfoTToListItem.
                strSaveUsualPrtValue(m_nRow, column, ref stepInfoT, ref value);

                SetStepInfoTToListItem(ref i_dataAdv, stepInfoT);
                m_stepTCfg[m_nRow - 1] = stepInfoT;
                m_dataAdv[m_nRow - 1] = i_dataAdv;
            } else if (column == 3 || column == 4) {
                /* 设定控制参数*/
                value = value.Trim();
                // Control-parameter columns, like end conditions, may move m_nRow, so stepInfoT is
                // read again before being refreshed from the edited row record.
                strSaveCtrlParamValue(ref m_nRow, column, ref i_dataAdv, item_dataSimple, ref value);
                stepInfoT = m_stepTCfg[m_nRow - 1];
                GetStepInfoTFromListItem(ref stepInfoT, i_dataAdv);
                m_dataAdv[m_nRow - 1] = i_dataAdv;
                m_stepTCfg[m_nRow - 1] = stepInfoT;
            } else if (column == 9) {
                // The record column ignores value and reads the three CpnRecordParam boxes,
                // trimmed, as time, voltage and current.
                string time = CpnRecordParam.textBox1.Text;
                string volt = CpnRecordParam.textBox2.Text;
                string curr = CpnRecordParam.textBox3.Text;

                time = time.Trim();
                volt = volt.Trim();
                curr = curr.Trim();
                strSaveRecordParamValue(m_nRow, column, ref stepInfoT, ref time, ref volt, ref curr);
                SetStepInfoTToListItem(ref i_dataAdv, stepInfoT);
                m_dataAdv[m_nRow - 1] = i_dataAdv;
                m_stepTCfg[m_nRow - 1] = stepInfoT;
            } else if (column == 21 || column == 22) {
                // The difference columns likewise ignore value and read the upper and lower limits
                // from the two CpnDiffParam boxes.
                string prtDiffUpLimit = CpnDiffParam.textBox1.Text;
                string prtDiffLwLimit = CpnDiffParam.textBox2.Text;

                prtDiffUpLimit = prtDiffUpLimit.Trim();
                prtDiffLwLimit = prtDiffLwLimit.Trim();
                strSaveDiffParamValue(m_nRow, column, ref stepInfoT, ref prtDiffUpLimit, ref prtDiffLwLimit);
                SetStepInfoTToListItem(ref i_dataAdv, stepInfoT);
                m_dataAdv[m_nRow - 1] = i_dataAdv;
                m_stepTCfg[m_nRow - 1] = stepInfoT;
            }
        }
    }
}
