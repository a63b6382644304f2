/*
 * Lets the user edit one step of the step list in a default step-style control, in two ways. The
 * two click handlers open a variable picker, write the picked name into the list cell at m_currRow
 * and m_currClm, and for one column each also store the picked ID in m_dataAdv and in the step
 * config. The Leave handlers read the protection-limit text boxes (voltage upper and lower,
 * current upper and lower, capacity upper) into the step found for the selected row. Each Leave
 * handler either parses the typed value in the channel's display unit or falls back to a default
 * chosen by step type, and sets m_bStepFileEdit when the stored data changes. The remaining
 * handlers keep the static and dynamic rate boxes from staying checked together and record
 * mouse-down details for use elsewhere.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Binds the selected cell to a variable chosen in winFromSelConstom; only column 4 also
        /// stores the chosen parameter ID, as the step's control parameter.
        /// </summary>
        private void itxtStepParam_Click(object sender, EventArgs e)
        {
            // Receives the name output of gGetParamNameIDBywinSel by ref; nothing in this method
            // reads it afterwards.
            string vcchCtlPrmName="";
            // The click is acted on only within uTimerOut of the stamp in u64TimeStepParam, which
            // is set elsewhere; e.g. with uTimerOut 2 and a stamp of 100, a call at 101 gives 1
            // and proceeds, while a call at 103 gives 3 and returns.
            if (GetCurrentTimeUnix() - u64TimeStepParam > uTimerOut) return;
            // Zeroing the stamp makes the next difference equal the whole current time, so a
            // repeat click without a fresh stamp returns at the check above unless uTimerOut is
            // that large.
            u64TimeStepParam = 0;

            // Holders for the two kinds of selection the dialog can return; which one is filled
            // depends on m_btMode.
            ConstomVar constomSel;
            MsgSubPackT msgSubPackSel;
            
            // The step config is taken by row index here, while the Leave handlers below find the
            // step through SearchStepLineNo instead.
            StepInfoT currStepCfg = m_stepTCfg[m_currRow];
            // Local references to the main form's shared variable and message collections, which
            // the picker lists from.
            MsgSubPackTAddS m_MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
            ConstomVarS m_AddConstomVarS = mainForm.m_AddConstomVarS;
            // The picker gets both collections plus the main form's m_btVarDBCMode; the final
            // argument 1 is passed as given.
            winFromSelConstom ConstomWin = new winFromSelConstom(m_MsgSubPackTAddS, m_AddConstomVarS,
                mainForm.m_btVarDBCMode, 1);
            ConstomWin.StartPosition = FormStartPosition.CenterParent;
            // Nothing changes unless the dialog ends with OK, the control is not read-only, and
            // the dialog reports a selection in m_bSelSta.
            if (ConstomWin.ShowDialog() == DialogResult.OK)
            {
                if (!m_bReadOnly && ConstomWin.m_bSelSta)
                {
                    // A non-auxiliary selection comes back in one of two shapes: m_btMode 1 yields
                    // a constant variable, 2 yields a message sub-pack, and in both cases the name
                    // is a char array turned into the cell text.
                    if (!ConstomWin.m_bAuxVar)
                    {

                        if (ConstomWin.m_btMode == 1)
                        {
                            constomSel = ConstomWin.m_ConstomSel;
                            if (!m_bReadOnly)
                            {
                                // An existing sub-item at m_currClm has its text replaced;
                                // otherwise a new sub-item is appended, which lands at m_currClm
                                // only when the row holds exactly m_currClm sub-items.
                                if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
                                    listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new String(constomSel.m_vcchName);
                                else
                                    listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new String(constomSel.m_vcchName));
                                // The cell's text turns red once a variable name has been written
                                // into it.
                                listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.FromArgb(255, 0, 0);
                            }

                        }
                        else if (ConstomWin.m_btMode == 2)
                        {
                            // Same cell update as the constant branch, using the sub-pack's name.
                            msgSubPackSel = ConstomWin.m_MsgSubPack;
                            if (!m_bReadOnly)
                            {
                                if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
                                    listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new String(msgSubPackSel.m_vcchName);
                                else
                                    listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new String(msgSubPackSel.m_vcchName));
                                listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.FromArgb(255, 0, 0);
                            }
                        }

                        // This block runs even when m_btMode is neither 1 nor 2, in which case the
                        // cell text was left unchanged above.
                        if (!m_bReadOnly)
                        {
                            //列表列表中对应的参数赋值为搜索结果
                            ITEM_VALUE_SINGLE DataAdv = m_dataAdv[m_currRow];

                            // Fetched after the text update, so the edit helper receives the cell
                            // with the new name.
                            ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];

                            int currColumn = m_currClm;
                            // Only column 4 stores an ID; for any other column the handler ends
                            // with the cell text alone.
                            if (currColumn == 4) //电流温控值
                            {

                                // The literal argument is zeroed and m_bModeArgValueSetVar marks
                                // it as variable-bound, then the local is written back into
                                // m_dataAdv at the same row.
                                DataAdv.modeArgValue = 0;
                                DataAdv.m_bModeArgValueSetVar = true;
                                m_dataAdv[m_currRow] = DataAdv;

                                // dwCtlParam is cleared, flagged as a variable reference through
                                // boCtlParamValType, then replaced by the ID that
                                // gGetParamNameIDBywinSel derives from the dialog's selection.
                                currStepCfg.dwCtlParam = 0;
                                currStepCfg.boCtlParamValType = true;
                                currStepCfg.dwCtlParam = gGetParamNameIDBywinSel(ref ConstomWin, ref vcchCtlPrmName);

                                // Hands the cell and the click background colour to
                                // editStepParamValueItem; the return skips the rest of the
                                // handler.
                                editStepParamValueItem(subItem, m_clkTxtBackColor);
                                return;
                            }


                        }

                    }
                    else
                    {
                        // An auxiliary selection writes strAuxName directly into sub-item
                        // m_currClm, without the sub-item count check or the red colouring, and
                        // stores no ID in m_dataAdv or the step config.
                        listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = ConstomWin.strAuxName;
                        ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
                        int currColumn = m_currClm;


                        // Column 4 still goes to editStepParamValueItem, so the cell editor opens
                        // in the auxiliary case too.
                        if (currColumn == 4)
                        {
                            editStepParamValueItem(subItem, m_clkTxtBackColor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same picker flow as itxtStepParam_Click, but aimed at the stop-condition value: for
        /// column 7 the chosen ID is stored both in m_dataAdv and in the step config's first stop
        /// slot.
        /// </summary>
        private void itxtStopOpr_Click(object sender, EventArgs e)
        {
            // Receives the name output of gGetParamNameIDBywinSel; nothing reads it afterwards.
            string vcchEndCondValIDName = "";
            // Same timing gate as the step-parameter click, with its own stamp u64TimeStopOpr, so
            // one gate does not consume the other's stamp.
            if (GetCurrentTimeUnix() - u64TimeStopOpr > uTimerOut) return;
            u64TimeStopOpr = 0;
            ConstomVar constomSel;
            MsgSubPackT msgSubPackSel;
            // Taken by row index, like the step-parameter click.
            StepInfoT currStepCfg = m_stepTCfg[m_currRow];
            MsgSubPackTAddS m_MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
            ConstomVarS m_AddConstomVarS = mainForm.m_AddConstomVarS;
            // The picker is built the same way as for the step-parameter click.
            winFromSelConstom ConstomWin = new winFromSelConstom(m_MsgSubPackTAddS, m_AddConstomVarS, mainForm.m_btVarDBCMode, 1);
            ConstomWin.StartPosition = FormStartPosition.CenterParent;
            // Requires OK, a writable control and a selection, as in the step-parameter click.
            if (ConstomWin.ShowDialog() == DialogResult.OK)
            {
                if (!m_bReadOnly && ConstomWin.m_bSelSta)
                {
                    // m_btMode again chooses between the constant name (1) and the sub-pack name
                    // (2) for the cell text.
                    if (!ConstomWin.m_bAuxVar)
                    {

                        if (ConstomWin.m_btMode == 1)
                        {
                            constomSel = ConstomWin.m_ConstomSel;
                            if (!m_bReadOnly)
                            {
                                // Replaces the text at m_currClm, or appends when the row is
                                // short, exactly as in the step-parameter click.
                                if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
                                    listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new String(constomSel.m_vcchName);
                                else
                                    listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new String(constomSel.m_vcchName));
                                // Red text marks the cell as holding a variable name.
                                listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.FromArgb(255, 0, 0);
                            }
                        }
                        else if (ConstomWin.m_btMode == 2)
                        {
                            msgSubPackSel = ConstomWin.m_MsgSubPack;
                            if (!m_bReadOnly)
                            {
                                // Same cell update using the sub-pack's name.
                                if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
                                    listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new String(msgSubPackSel.m_vcchName);
                                else
                                    listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new String(msgSubPackSel.m_vcchName));
                                // Red text for the sub-pack name as well.
                                listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].ForeColor = Color.FromArgb(255, 0, 0);
                            }
                        }

                        // Runs whatever m_btMode was, like the matching block in the
                        // step-parameter click.
                        if (!m_bReadOnly)
                        {
                            //列表列表中对应的参数赋值为搜索结果
                            ITEM_VALUE_SINGLE DataAdv = m_dataAdv[m_currRow];

                            // Fetched after the text update so the edit helper receives the new
                            // name.
                            ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
                            int currColumn = m_currClm;
                            // Column 7 alone is not enough: the row's bitMap must also have the
                            // pos_endCond bit set; with that bit clear only the cell text changes
                            // and no ID is stored.
                            if (currColumn == 7 && ((DataAdv.bitMap & bts_single_new.pos_endCond) != 0))
                            {
                                //电压截止值
                                DataAdv.endCondValue = 0;
                                // m_bEndCondValueSetVar marks the end-condition value as
                                // variable-bound, and endCondValVarID gets the ID derived from the
                                // dialog selection.
                                DataAdv.m_bEndCondValueSetVar = true;

                                DataAdv.endCondValVarID = gGetParamNameIDBywinSel(ref ConstomWin, ref vcchEndCondValIDName);
                                // The changed local is written back into m_dataAdv before the step
                                // config copies its ID.
                                m_dataAdv[m_currRow] = DataAdv;

                                // Stop slot 0 gets the same treatment: the value is zeroed, the
                                // type is marked as a variable, and the ID is the one the row took
                                // from the picker.
                                currStepCfg.m_vcStopParamS.m_vcStopCondParam[0].endCondValue = 0;
                                currStepCfg.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType = true;
                                currStepCfg.m_vcStopParamS.m_vcStopCondParam[0].endCondValID = DataAdv.endCondValVarID;
                                // Passes the cell and the click background colour to
                                // editStopCondValueItem; the return ends the handler.
                                editStopCondValueItem(subItem, m_clkTxtBackColor);

                                return;
                            }
                        }
                    }
                    else
                    {
                        // Auxiliary selection: only the name is written, with no count check,
                        // colouring or stored ID.
                        listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = ConstomWin.strAuxName;
                        ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
                        int currColumn = m_currClm;
                        // Unlike the non-auxiliary path, column 7 here opens the stop-condition
                        // editor without testing the pos_endCond bit.
                        if (currColumn == 7) //电压截止值
                        {
                            editStopCondValueItem(subItem, m_clkTxtBackColor);
                        }
                    }
                }
            }

        }



        /// <summary>
        /// Records the pressed button and the cursor position for use by other handlers.
        /// </summary>
        private void listDftStyleStepCfg_MouseDown(object sender, MouseEventArgs e)
        {
            m_MouseButton = e.Button;
            // The position comes from Control.MousePosition converted into the list's client
            // coordinates, not from e.Location.
            m_PointMouse = listDftStyleStepCfg.PointToClient(Control.MousePosition);
        }


        /// <summary>
        /// Unchecks CBoxRateDynamic whenever cBoxRateStatic is checked; unchecking cBoxRateStatic
        /// does nothing here, so both boxes can end up clear.
        /// </summary>
        private void cBoxRateCurr_CheckedChanged(object sender, EventArgs e)
        {
            if (cBoxRateStatic.Checked)
            {
                CBoxRateDynamic.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of cBoxRateCurr_CheckedChanged: checking CBoxRateDynamic unchecks cBoxRateStatic,
        /// so at most one of the two stays checked.
        /// </summary>
        private void CBoxAutoCurr_CheckedChanged(object sender, EventArgs e)
        {
            if (CBoxRateDynamic.Checked)
            {
                cBoxRateStatic.Checked = false;
            }
        }

        /// <summary>
        /// Stores the upper-voltage protection box into the selected step when focus leaves it; an
        /// empty or rejected entry is replaced by a default that depends on step type.
        /// </summary>
        private void itxtBoxPrtVoltUpper_Leave(object sender, EventArgs e)
        {
            // Leave events before m_bInitStep is set are ignored, so focus changes during setup do
            // not write into the step data.
            if (!m_bInitStep) return;

            if (m_currRow < 0)
                return;

            int currStepID = -1;
            int currStepLine = -1;
            // The row must index into both m_dataAdv and m_stepTCfg; if not, the handler does
            // nothing.
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                currStepID = m_dataAdv[m_currRow].dwStepID;
                currStepLine = SearchStepLineNo(currStepID);
                if (currStepLine - 1 >= 0)
                {
                    // The channel's unit settings choose the unit in which the box text is read
                    // and written.
                    ChlParamUnitVal currParamUnit = mainForm.m_ParamUnit;
                    StepInfoT stepCfg = m_stepTCfg[currStepLine - 1];
                    // Trimming makes a whitespace-only entry count as empty, which takes the
                    // default path.
                    string mString = itxtBoxPrtVoltUpper.Text.Trim();
                    bool bIsDefault = false;
                    if ("" != mString)
                    {
                        bool inputState = Misc.IsMinusNumber(mString);
                        // Any non-empty entry sets m_bStepFileEdit, even one that fails the number
                        // check and is then replaced by a default.
                        m_bStepFileEdit = true;
                        if (inputState)
                        {
                            // A typed number overrides any variable binding: the ID is cleared and
                            // a false type flag marks the limit as a literal value.
                            stepCfg.dwPrtVoltUpper = 0;
                            stepCfg.boPrtVoltUpperType = false;
                            // A positive VolUnit is the unit the typed text is read in; a value of
                            // 0 or below falls back to volts.
                            if (currParamUnit.VolUnit > 0)
                            {
                                stepCfg.dPrtVoltUpperValue = Misc.ChangeToValue(mString, (EnumUnitType)currParamUnit.VolUnit);
                            }
                            else
                            {
                                stepCfg.dPrtVoltUpperValue = Misc.ChangeToValue(mString, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            bIsDefault = true;
                        }
                    }
                    else
                    {
                        bIsDefault = true;
                    }

                    // Default path: the variable binding is cleared as well, then the value comes
                    // from the procedure defaults for this step type or from fDefaultValue.
                    if (bIsDefault)
                    {
                        stepCfg.dwPrtVoltUpper = 0;
                        stepCfg.boPrtVoltUpperType = false;
                        double currentValue = 0;
                        // The step-type tests run in order: charge steps use m_sCCPrmPrt,
                        // discharge steps m_sDCPrmPrt, rest steps m_sRestPrmPrt, and every other
                        // type gets fDefaultValue.
                        if (Misc.IsChgStep(stepCfg.btStepType))
                        {

                            //判断是否使用工序的默认值
                            if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal)
                            {
                                // A procedure default counts only if its magnitude exceeds
                                // fDefPrmVal; e.g. were fDefPrmVal 0.001, a default of 4.2 would
                                // be used while 0 would fall through to fDefaultValue.
                                currentValue = m_defPrmPrt.m_sCCPrmPrt.dVoltUpper;
                                // Applying a default raises m_bStepFileEdit only when it differs
                                // from the value already stored.
                                if (currentValue != stepCfg.dPrtVoltUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtVoltUpperValue = currentValue;

                                if (currParamUnit.VolUnit > 0)
                                {
                                    // The default is formatted with the same unit rule used for
                                    // parsing, so the box shows the value actually stored.
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltUpperValue, (EnumUnitType)currParamUnit.VolUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                }

                                itxtBoxPrtVoltUpper.Text = mString;
                            }
                            else
                            {
                                // Without a usable procedure default the limit becomes
                                // fDefaultValue and the box keeps whatever text the user left in
                                // it.
                                if (stepCfg.dPrtVoltUpperValue!=fDefaultValue)
                                {
                                    m_bStepFileEdit = true; 
                                }
                                
                                stepCfg.dPrtVoltUpperValue = fDefaultValue;

                            }


                        }
                        else if (Misc.IsDChgStep(stepCfg.btStepType))
                        {
                            // Discharge steps take their upper-voltage default from m_sDCPrmPrt,
                            // under the same fDefPrmVal threshold.
                            if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sDCPrmPrt.dVoltUpper;
                                if (currentValue != stepCfg.dPrtVoltUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtVoltUpperValue = currentValue;

                                if (currParamUnit.VolUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltUpperValue, (EnumUnitType)currParamUnit.VolUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                }

                                // The box shows the applied discharge default in the channel's
                                // voltage unit.
                                itxtBoxPrtVoltUpper.Text = mString;
                            }
                            else
                            {
                                // No usable discharge default: the limit falls back to
                                // fDefaultValue and the box text is not rewritten.
                                if (stepCfg.dPrtVoltUpperValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtVoltUpperValue = fDefaultValue;
                            }
                        }
                        else if (stepCfg.btStepType == EnumStepType.stRest)
                        {
                            // Rest steps take their upper-voltage default from m_sRestPrmPrt,
                            // under the same threshold.
                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sRestPrmPrt.dVoltUpper;
                                if (currentValue != stepCfg.dPrtVoltUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtVoltUpperValue = currentValue;

                                if (currParamUnit.VolUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltUpperValue, (EnumUnitType)currParamUnit.VolUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                }

                                // The box shows the applied rest default.
                                itxtBoxPrtVoltUpper.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtVoltUpperValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtVoltUpperValue = fDefaultValue;
                            }
                        }
                        else
                        {
                            // Any other step type always gets fDefaultValue, with the flag raised
                            // only on change.
                            if (stepCfg.dPrtVoltUpperValue != fDefaultValue)
                            {
                                m_bStepFileEdit = true;
                            }
                            stepCfg.dPrtVoltUpperValue = fDefaultValue;
                        }
                    }


                }
            }
        }

        /// <summary>
        /// 测试参数设置  终止电压文本框修改时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopCondParam_PrtVoltLower_Leave(object sender, EventArgs e)
        {
            // Same flow as itxtBoxPrtVoltUpper_Leave for the lower voltage limit, plus a password
            // check on typed values below m_fPrtVoltLowerPWD; this first line ignores Leave events
            // until m_bInitStep is set.
            if (!m_bInitStep) return;

            if (m_currRow < 0)
                return;

            int currStepID = -1;
            int currStepLine = -1;
            // Both lists must cover the current row before it is used.
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                currStepID = m_dataAdv[m_currRow].dwStepID;
                // One-based step line from the row's step ID; a result below 1 leaves everything
                // unchanged.
                currStepLine = SearchStepLineNo(currStepID);
                if (currStepLine - 1 >= 0)
                {
                    ChlParamUnitVal currParamUnit = mainForm.m_ParamUnit;
                    StepInfoT stepCfg = m_stepTCfg[currStepLine - 1];
                    // Trimmed so that whitespace-only input takes the default path.
                    string mString = itxtBoxPrtVoltLower.Text.Trim();
                    bool bIsDefault = false;
                    if ("" != mString)
                    {
                        bool inputState = Misc.IsMinusNumber(mString);
                        // Raised for any non-empty entry, valid or not.
                        m_bStepFileEdit = true;
                        if (inputState)
                        {
                            // A typed value replaces any variable binding with a literal.
                            stepCfg.dwPrtVoltLower = 0;
                            stepCfg.boPrtVoltLowerType = false;
                            // The channel voltage unit is used when positive, otherwise volts.
                            if (currParamUnit.VolUnit > 0)
                            {
                                stepCfg.dPrtVoltLowerValue = Misc.ChangeToValue(mString, (EnumUnitType)currParamUnit.VolUnit);
                            }
                            else
                            {
                                stepCfg.dPrtVoltLowerValue = Misc.ChangeToValue(mString, EnumUnitType.eUnit_Volt);
                            }
                            //添加测试参数条件限制,当修改测试参数（1,3,5）
                            if (stepCfg.dPrtVoltLowerValue < m_fPrtVoltLowerPWD && m_bPrtParamCheckPWD)
                            {
                                // A typed limit below m_fPrtVoltLowerPWD needs the password dialog
                                // built on strPrtParamPWD, but only while m_bPrtParamCheckPWD is
                                // on; defaults applied further down never reach this check.
                                winFormPWDCheck frmPWDCheck = new winFormPWDCheck(strPrtParamPWD);
                                frmPWDCheck.StartPosition = FormStartPosition.CenterParent;
                                // Cancelling, or any answer while m_bReadOnly is set, resets the
                                // stored value to 0; an accepted password keeps the typed value.
                                if (frmPWDCheck.ShowDialog() != DialogResult.OK || m_bReadOnly)
                                {
                                    stepCfg.dPrtVoltLowerValue = 0;
                                    // The reset text is the fixed string "0.0", not formatted
                                    // through the channel's voltage unit.
                                    itxtBoxPrtVoltLower.Text = "0.0";
                                }
                            }
                        }
                        else
                        {
                            bIsDefault = true;
                        }
                    }
                    else
                    {
                        bIsDefault = true;
                    }

                    // Default path for the lower voltage limit, choosing its source by step type
                    // as for the upper limit.
                    if (bIsDefault)
                    {
                        stepCfg.dwPrtVoltLower = 0;
                        stepCfg.boPrtVoltLowerType = false;
                        double currentValue = 0;
                        // Charge steps first, then discharge, then rest; other types end on
                        // fDefaultValue.
                        if (Misc.IsChgStep(stepCfg.btStepType))
                        {

                            //判断是否使用工序的默认值
                            if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal)
                            {
                                // The charge default applies only above the fDefPrmVal threshold,
                                // and the flag is raised only when it changes the stored value.
                                currentValue = m_defPrmPrt.m_sCCPrmPrt.dVoltLower;
                                if (currentValue != stepCfg.dPrtVoltLowerValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtVoltLowerValue = currentValue;

                                if (currParamUnit.VolUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltLowerValue, (EnumUnitType)currParamUnit.VolUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                }

                                // Shows the applied charge default in the channel's voltage unit.
                                itxtBoxPrtVoltLower.Text = mString;
                            }
                            else
                            {
                                // Below the threshold the limit becomes fDefaultValue and the box
                                // keeps its text.
                                if (stepCfg.dPrtVoltLowerValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtVoltLowerValue = fDefaultValue;
                            }


                        }
                        else if (Misc.IsDChgStep(stepCfg.btStepType))
                        {
                            // Discharge steps use m_sDCPrmPrt.dVoltLower under the same threshold.
                            if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sDCPrmPrt.dVoltLower;
                                if (currentValue != stepCfg.dPrtVoltLowerValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtVoltLowerValue = currentValue;

                                if (currParamUnit.VolUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltLowerValue, (EnumUnitType)currParamUnit.VolUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                }

                                // Shows the applied discharge default.
                                itxtBoxPrtVoltLower.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtVoltLowerValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtVoltLowerValue = fDefaultValue;
                            }
                        }
                        else if (stepCfg.btStepType == EnumStepType.stRest)
                        {
                            // Rest steps use m_sRestPrmPrt.dVoltLower under the same threshold.
                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sRestPrmPrt.dVoltLower;
                                if (currentValue != stepCfg.dPrtVoltLowerValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtVoltLowerValue = currentValue;

                                if (currParamUnit.VolUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltLowerValue, (EnumUnitType)currParamUnit.VolUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                }

                                // Shows the applied rest default.
                                itxtBoxPrtVoltLower.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtVoltLowerValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtVoltLowerValue = fDefaultValue;
                            }
                        }
                        else
                        {
                            // Remaining step types always get fDefaultValue.
                            if (stepCfg.dPrtVoltLowerValue != fDefaultValue)
                            {
                                m_bStepFileEdit = true;
                            }
                            stepCfg.dPrtVoltLowerValue = fDefaultValue;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Same flow as the voltage handlers for the upper current limit, reading and writing in
        /// the channel's current unit; there is no password check here.
        /// </summary>
        private void StopCondParam_PrtCurrUpper_Leave(object sender, EventArgs e)
        {
            // Ignored until m_bInitStep is set.
            if (!m_bInitStep) return;

            if (m_currRow < 0)
                return;

            int currStepID = -1;
            int currStepLine = -1;
            // The row must be valid in both lists.
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                currStepID = m_dataAdv[m_currRow].dwStepID;
                // One-based step line; a result below 1 skips the update.
                currStepLine = SearchStepLineNo(currStepID);
                if (currStepLine - 1 >= 0)
                {
                    ChlParamUnitVal currParamUnit = mainForm.m_ParamUnit;
                    StepInfoT stepCfg = m_stepTCfg[currStepLine - 1];
                    // Trimmed, so whitespace-only input takes the default path.
                    string mString = itxtBoxPrtCurrUpper.Text.Trim();
                    bool bIsDefault = false;
                    if ("" != mString)
                    {
                        bool inputState = Misc.IsMinusNumber(mString);
                        // Raised for any non-empty entry, even one that is then replaced by a
                        // default.
                        m_bStepFileEdit = true;
                        if (inputState)
                        {
                            // A typed number clears the variable ID and marks the limit as
                            // literal.
                            stepCfg.dwPrtCurrUpper = 0;
                            stepCfg.boPrtCurrUpperType = false;

                            // A positive CurUnit is the unit of the typed text; otherwise the base
                            // current unit is used.
                            if (currParamUnit.CurUnit > 0)
                            {
                                stepCfg.dPrtCurrUpperValue = Misc.ChangeToValue(mString, (EnumUnitType)currParamUnit.CurUnit);
                            }
                            else
                            {
                                stepCfg.dPrtCurrUpperValue = Misc.ChangeToValue(mString, EnumUnitType.eUnit_Curr);
                            }
                        }
                        else
                        {
                            bIsDefault = true;
                        }
                    }
                    else
                    {
                        bIsDefault = true;
                    }

                    // Default path: the binding is cleared and the value taken from the step
                    // type's procedure defaults or from fDefaultValue.
                    if (bIsDefault)
                    {
                        stepCfg.dwPrtCurrUpper = 0;
                        stepCfg.boPrtCurrUpperType = false;
                        double currentValue = 0;
                        // The charge default applies above fDefPrmVal and is shown back in the
                        // box; below it the limit becomes fDefaultValue.
                        if (Misc.IsChgStep(stepCfg.btStepType))
                        {

                            //判断是否使用工序的默认值
                            if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sCCPrmPrt.dCurrUpper;
                                if (currentValue != stepCfg.dPrtCurrUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCurrUpperValue = currentValue;

                                if (currParamUnit.CurUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrUpperValue, (EnumUnitType)currParamUnit.CurUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                }

                                // Shows the applied charge default in the channel's current unit.
                                itxtBoxPrtCurrUpper.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCurrUpperValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCurrUpperValue = fDefaultValue;
                            }


                        }
                        else if (Misc.IsDChgStep(stepCfg.btStepType))
                        {
                            // Discharge steps use m_sDCPrmPrt.dCurrUpper by the same rule.
                            if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sDCPrmPrt.dCurrUpper;
                                if (currentValue != stepCfg.dPrtCurrUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCurrUpperValue = currentValue;

                                if (currParamUnit.CurUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrUpperValue, (EnumUnitType)currParamUnit.CurUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                }

                                // Shows the applied discharge default.
                                itxtBoxPrtCurrUpper.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCurrUpperValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCurrUpperValue = fDefaultValue;
                            }
                        }
                        else if (stepCfg.btStepType == EnumStepType.stRest)
                        {
                            // Rest steps use m_sRestPrmPrt.dCurrUpper by the same rule.
                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sRestPrmPrt.dCurrUpper;
                                if (currentValue != stepCfg.dPrtCurrUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCurrUpperValue = currentValue;

                                if (currParamUnit.CurUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrUpperValue, (EnumUnitType)currParamUnit.CurUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                }

                                // Shows the applied rest default.
                                itxtBoxPrtCurrUpper.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCurrUpperValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCurrUpperValue = fDefaultValue;
                            }
                        }
                        else
                        {
                            // Other step types always get fDefaultValue, with the flag raised only
                            // on change.
                            if (stepCfg.dPrtCurrUpperValue != fDefaultValue)
                            {
                                m_bStepFileEdit = true;
                            }
                            stepCfg.dPrtCurrUpperValue = fDefaultValue;
                        }
                    }


                }
            }
        }


        /// <summary>
        /// Lower current limit counterpart of StopCondParam_PrtCurrUpper_Leave, using the
        /// dCurrLower defaults and the same unit rule.
        /// </summary>
        private void StopCondParam_PrtCurrLower_Leave(object sender, EventArgs e)
        {

            // Ignored until m_bInitStep is set.
            if (!m_bInitStep) return;

            if (m_currRow < 0)
                return;

            int currStepID = -1;
            int currStepLine = -1;
            // The row must be valid in both lists.
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                currStepID = m_dataAdv[m_currRow].dwStepID;
                // One-based step line; a result below 1 leaves everything as it was.
                currStepLine = SearchStepLineNo(currStepID);
                if (currStepLine - 1 >= 0)
                {
                    ChlParamUnitVal currParamUnit = mainForm.m_ParamUnit;
                    StepInfoT stepCfg = m_stepTCfg[currStepLine - 1];
                    // Trimmed before the empty and number checks.
                    string mString = itxtBoxPrtCurrLower.Text.Trim();
                    bool bIsDefault = false;
                    if ("" != mString)
                    {
                        bool inputState = Misc.IsMinusNumber(mString);
                        // Raised for any non-empty entry.
                        m_bStepFileEdit = true;
                        if (inputState)
                        {
                            // A typed number replaces any variable binding with a literal.
                            stepCfg.dwPrtCurrLower = 0;
                            stepCfg.boPrtCurrLowerType = false;
                            // The channel current unit is used when positive, otherwise the base
                            // current unit.
                            if (currParamUnit.CurUnit > 0)
                            {
                                stepCfg.dPrtCurrLowerValue = Misc.ChangeToValue(mString, (EnumUnitType)currParamUnit.CurUnit);
                            }
                            else
                            {
                                stepCfg.dPrtCurrLowerValue = Misc.ChangeToValue(mString, EnumUnitType.eUnit_Curr);
                            }


                        }
                        else
                        {
                            bIsDefault = true;
                        }
                    }
                    else
                    {
                        bIsDefault = true;
                    }

                    // Default path for the lower current limit, chosen by step type.
                    if (bIsDefault)
                    {
                        stepCfg.dwPrtCurrLower = 0;
                        stepCfg.boPrtCurrLowerType = false;
                        double currentValue = 0;
                        // The charge default applies above fDefPrmVal and is echoed to the box;
                        // otherwise the limit becomes fDefaultValue.
                        if (Misc.IsChgStep(stepCfg.btStepType))
                        {

                            //判断是否使用工序的默认值
                            if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;
                                if (currentValue != stepCfg.dPrtCurrLowerValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCurrLowerValue = currentValue;

                                if (currParamUnit.CurUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrLowerValue, (EnumUnitType)currParamUnit.CurUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                }

                                // Shows the applied charge default.
                                itxtBoxPrtCurrLower.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCurrLowerValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCurrLowerValue = fDefaultValue;
                            }


                        }
                        else if (Misc.IsDChgStep(stepCfg.btStepType))
                        {
                            // Discharge steps use m_sDCPrmPrt.dCurrLower by the same rule.
                            if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;
                                if (currentValue != stepCfg.dPrtCurrLowerValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCurrLowerValue = currentValue;

                                if (currParamUnit.CurUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrLowerValue, (EnumUnitType)currParamUnit.CurUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                }

                                // Shows the applied discharge default.
                                itxtBoxPrtCurrLower.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCurrLowerValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCurrLowerValue = fDefaultValue;
                            }
                        }
                        else if (stepCfg.btStepType == EnumStepType.stRest)
                        {
                            // Rest steps use m_sRestPrmPrt.dCurrLower by the same rule.
                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;
                                if (currentValue != stepCfg.dPrtCurrLowerValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCurrLowerValue = currentValue;

                                if (currParamUnit.CurUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrLowerValue, (EnumUnitType)currParamUnit.CurUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                }

                                // Shows the applied rest default.
                                itxtBoxPrtCurrLower.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCurrLowerValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCurrLowerValue = fDefaultValue;
                            }
                        }
                        else
                        {
                            // Other step types always get fDefaultValue.
                            if (stepCfg.dPrtCurrLowerValue != fDefaultValue)
                            {
                                m_bStepFileEdit = true;
                            }
                            stepCfg.dPrtCurrLowerValue = fDefaultValue;
                        }
                    }


                }

            }

        }

        /// <summary>
        /// Upper capacity limit counterpart of the handlers above, reading and writing in the
        /// channel's capacity unit.
        /// </summary>
        private void StopCondParam_PrtCapUpper_Leave(object sender, EventArgs e)
        {

            // Ignored until m_bInitStep is set.
            if (!m_bInitStep) return;

            if (m_currRow < 0)
                return;

            int currStepID = -1;
            int currStepLine = -1;
            // The row must be valid in both m_dataAdv and m_stepTCfg.
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                currStepID = m_dataAdv[m_currRow].dwStepID;
                // One-based step line; a result below 1 skips the update.
                currStepLine = SearchStepLineNo(currStepID);
                if (currStepLine - 1 >= 0)
                {
                    ChlParamUnitVal currParamUnit = mainForm.m_ParamUnit;
                    StepInfoT stepCfg = m_stepTCfg[currStepLine - 1];
                    // Trimmed before checking, so whitespace-only input takes the default path.
                    string mString = itxtBoxPrtCapUpper.Text.Trim();
                    bool bIsDefault = false;
                    if ("" != mString)
                    {
                        // Input is checked with Misc.IsNumber, whereas the voltage and current
                        // handlers use Misc.IsMinusNumber.
                        bool inputState = Misc.IsNumber(mString);
                        // Raised for any non-empty entry, even one that fails the check.
                        m_bStepFileEdit = true;
                        if (inputState)
                        {
                            // A typed number clears the variable ID and marks the limit as a
                            // literal.
                            stepCfg.dwPrtCapUpper = 0;
                            stepCfg.boPrtCapUpperType = false;
                            // A positive CapUnit is the unit of the typed text; otherwise the base
                            // capacity unit is used.
                            if (currParamUnit.CapUnit > 0)
                            {
                                stepCfg.dPrtCapUpperValue = Misc.ChangeToValue(mString, (EnumUnitType)currParamUnit.CapUnit);
                            }
                            else
                            {
                                stepCfg.dPrtCapUpperValue = Misc.ChangeToValue(mString, EnumUnitType.eUnit_Cap);
                            }
                        }
                        else
                        {
                            bIsDefault = true;
                        }
                    }
                    else
                    {
                        bIsDefault = true;
                    }

                    // Default path for the capacity limit, chosen by step type as in the other
                    // handlers.
                    if (bIsDefault)
                    {
                        stepCfg.dwPrtCapUpper = 0;
                        stepCfg.boPrtCapUpperType = false;
                        double currentValue = 0;
                        // The charge default m_sCCPrmPrt.dCapUpper applies above fDefPrmVal and is
                        // echoed to the box; otherwise the limit becomes fDefaultValue.
                        if (Misc.IsChgStep(stepCfg.btStepType))
                        {

                            //判断是否使用工序的默认值
                            if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sCCPrmPrt.dCapUpper;
                                if (currentValue != stepCfg.dPrtCapUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCapUpperValue = currentValue;

                                if (currParamUnit.CapUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCapUpperValue, (EnumUnitType)currParamUnit.CapUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCapUpperValue, EnumUnitType.eUnit_Cap);
                                }

                                // Shows the applied charge default in the channel's capacity unit.
                                itxtBoxPrtCapUpper.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCapUpperValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCapUpperValue = fDefaultValue;
                            }


                        }
                        else if (Misc.IsDChgStep(stepCfg.btStepType))
                        {
                            // Discharge steps use m_sDCPrmPrt.dCapUpper by the same rule.
                            if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sDCPrmPrt.dCapUpper;
                                if (currentValue != stepCfg.dPrtCapUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCapUpperValue = currentValue;

                                if (currParamUnit.CapUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCapUpperValue, (EnumUnitType)currParamUnit.CapUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCapUpperValue, EnumUnitType.eUnit_Cap);
                                }

                                // Shows the applied discharge default.
                                itxtBoxPrtCapUpper.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCapUpperValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCapUpperValue = fDefaultValue;
                            }
                        }
                        else if (stepCfg.btStepType == EnumStepType.stRest)
                        {
                            // Rest steps use m_sRestPrmPrt.dCapUpper by the same rule.
                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal)
                            {
                                currentValue = m_defPrmPrt.m_sRestPrmPrt.dCapUpper;
                                if (currentValue != stepCfg.dPrtCapUpperValue)
                                {
                                    m_bStepFileEdit = true;
                                }
                                stepCfg.dPrtCapUpperValue = currentValue;

                                if (currParamUnit.CapUnit > 0)
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCapUpperValue, (EnumUnitType)currParamUnit.CapUnit);
                                }
                                else
                                {
                                    mString = Misc.ChangeToString(stepCfg.dPrtCapUpperValue, EnumUnitType.eUnit_Cap);
                                }

                                // Shows the applied rest default.
                                itxtBoxPrtCapUpper.Text = mString;
                            }
                            else
                            {
                                if (stepCfg.dPrtCapUpperValue != fDefaultValue)
                                {
                                    m_bStepFileEdit = true;
                                }

                                stepCfg.dPrtCapUpperValue = fDefaultValue;
                            }
                        }
                        else
                        {
                            // Other step types always get fDefaultValue, with m_bStepFileEdit
                            // raised only when the stored value changes.
                            if (stepCfg.dPrtCapUpperValue != fDefaultValue)
                            {
                                m_bStepFileEdit = true;
                            }
                            stepCfg.dPrtCapUpperValue = fDefaultValue;
                        }
                    }


                }
            }
        }
    }
}
