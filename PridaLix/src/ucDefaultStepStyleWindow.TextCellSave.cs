/*
 * Writes the text typed into one cell of the step list view back into that row's step data.
 * saveTextTCfgData chooses a saver from the row's step type, the column and the row's bitMap
 * flags. Each saver hides the edit box bound to that column, clears m_btCtrlBindRow, and turns the
 * text into a number or a variable reference. It also updates the matching bitMap bit and may
 * recolour or rewrite the cell. The edited item is then stored back into m_dataAdv[line].
 * CheckIsVar decides whether a name is a known variable and what kind it is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Returns true only when the first four bytes of both arrays match. Any bytes after index
        /// 3 are ignored, and an array shorter than four bytes throws IndexOutOfRangeException. For
        /// example, {1,2,3,4,9} and {1,2,3,4,0} compare equal.
        /// </summary>
        private bool CompareCycleID(byte[] btSrcCycleID, byte[] btDstCycleID)
        {
            bool bResult = true;
            for (int i = 0; i < 4; i++)
            {
                if (btSrcCycleID[i] != btDstCycleID[i])
                {
                    bResult = false;
                    break;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Looks the name up first among the custom variables (nType 1), then among every message
        /// sub-pack entry (nType 2), and stops at the first match. nType is reset to 0 up front, so
        /// it stays 0 when nothing matches and false is returned.
        /// </summary>
        public bool CheckIsVar(string strVarName,ref int nType)
        {
            bool bVarFound = false;
            nType = 0;
            string strVarValue; 

            for (int i = 0; i < mainForm.m_AddConstomVarS.m_vcConstomVar.Count; i++)
            {
                // The string is built from the whole char array, so the match is exact and
                // includes any trailing characters stored in the array.
                strVarValue = new string(mainForm.m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                if (strVarName == strVarValue)
                {
                    nType = 1;
                    bVarFound = true;
                    break;
                }
            }

            if (!bVarFound)
            {
                // The sub-pack search runs only when no custom variable matched, so a name found
                // in both lists is reported as type 1.
                for (int j = 0; j < mainForm.m_MsgSubPackTAddS.m_vcMsgSubPackTAdds.Count; j++)
                {
                    for (int k = 0; k < mainForm.m_MsgSubPackTAddS.m_vcMsgSubPackTAdds[j].m_vcMsgSubPackT.Count; k++)
                    {
                        strVarValue = new string(mainForm.m_MsgSubPackTAddS.m_vcMsgSubPackTAdds[j].m_vcMsgSubPackT[k].m_vcchName);
                        if (strVarValue == strVarName)
                        {
                            nType = 2;
                            bVarFound = true;
                            break;
                        }
                    }
                    // The inner break leaves only the k loop, so this second check is needed to
                    // stop the outer j loop as well.
                    if (bVarFound) break;
                }
            }
            return bVarFound;
        }

        /// <summary>
        /// Entry point for saving an edited cell. value is passed by ref because the savers may
        /// rewrite it into normalised text, such as a reformatted number or time. Whatever the
        /// branch, the item is passed through GetStepInfoTFromListItem and stored back into
        /// m_dataAdv[line] at the end.
        /// </summary>
        private void saveTextTCfgData(int line, int column, ref string value)
        {
            ITEM_VALUE_SINGLE clickedItem = m_dataAdv[line];
            StepInfoT stepCfg = m_stepTCfg[line];

            // A column past the row's last sub-item ends the call before any data is touched, so
            // nothing is written back.
            if (column >= listDftStyleStepCfg.Items[line].SubItems.Count) return;
            ListViewItem.ListViewSubItem clickedSubItem = listDftStyleStepCfg.Items[line].SubItems[column];

            // Each column is saved only while its bitMap bit is set. Columns 5 and 7 share
            // pos_endCond, and column 6 is never handled here. Each saver re-checks the same
            // column and bit, so calling one out of place does nothing.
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
                        // For ordinary step types: column 4 is the step parameter, 5 the end
                        // condition, 7 the end-condition value, 8 the delay and 9 the jump target.
                        value = value.Trim();
                        // 工步参数
                        if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_modePara) != 0)
                        {
                            strSaveARG_VALUE(line, column, ref clickedItem, ref value);
                        }

                        // 截止条件
                        else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                        {
                            strSaveSTOP_COND(line, column, ref clickedItem, ref value);
                        }

                        // 截止操作
                        else if (column == 7 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                        {
                            strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                        }
                        // 延迟时间
                        else if (column == 8 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                        {
                            strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                        }

                        // 跳转步数
                        else if (column == 9 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                        {
                            strSaveGO_TO(line, column, ref clickedItem, ref value);
                        }
                        // A cycle row uses column 4 as its loop count and is not gated by
                        // pos_modePara. Its text is not trimmed, unlike the other branches.
                        break;

                //循环
                case EnumStepType.stCycle:
                    // 循环次数
                    if (column == 4)
                    {
                        // Hides the parameter edit box the same way strSaveARG_VALUE does, since
                        // that saver is not called for a cycle row.
                        if (txtStepParam.Visible)
                        {
                            txtStepParam.Visible = false;
                            m_btCtrlBindRow = -1;
                        }
                        // Text that does not parse as a number keeps the previous value. The loop
                        // count is stored as a float widened into modeArgValue.
                        float fLoopCount;
                        if (float.TryParse(value, out fLoopCount))
                            clickedItem.modeArgValue = fLoopCount;
                        // The flag tracks whether the cell holds text, not whether it parsed.
                        // Unparseable text still sets pos_modeParaValue while the old count is
                        // kept, and whitespace-only text counts as non-empty here.
                        if (value.Length > 0)
                            clickedItem.bitMap |= bts_single_new.pos_modeParaValue;
                        else
                            clickedItem.bitMap &= ~bts_single_new.pos_modeParaValue;
                    }
                    // 跳转条件
                    else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                    {
                        // The remaining cycle columns reuse the shared savers with the same column
                        // numbers and bits as ordinary steps.
                        strSaveSTOP_COND(line, column, ref clickedItem, ref value);
                    }

                    // 跳转操作
                    else if (column == 7 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                    {
                        strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                    }

                    // 跳转时间
                    else if (column == 8 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                    {
                        strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                    }

                    // 循环开始步数
                    else if (column == 9 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                    {
                        strSaveGO_TO(line, column, ref clickedItem, ref value);
                    }

                    break;

                //条件跳转步
                case EnumStepType.stCondition:
                    // A condition-jump step is saved exactly like the ordinary step types,
                    // trimming included.
                    value = value.Trim();
                    // 指令
                    if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_modePara) != 0)
                    {
                        strSaveARG_VALUE(line, column, ref clickedItem, ref value);
                    }

                    // 截止条件
                    else if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                    {
                        strSaveSTOP_COND(line, column, ref clickedItem, ref value);
                    }

                    // 截止操作
                    else if (column == 7 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
                    {
                        strSaveOP_VALUE(line, column, ref clickedItem, ref value);
                    }

                    // 延迟时间
                    else if (column == 8 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
                    {
                        strSaveEndTime_VALUE(line, column, ref clickedItem, ref value);
                    }

                    // 跳转步数
                    else if (column == 9 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                    {
                        strSaveGO_TO(line, column, ref clickedItem, ref value);
                    }
                    break;

                // These step types have no editable text cells, but the item is still written back
                // below.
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
            }
            // Runs for every step type, including the no-op ones, so each edit rebuilds stepCfg
            // from the current item before the item is stored.
            GetStepInfoTFromListItem(ref stepCfg, clickedItem);
            m_dataAdv[line] = clickedItem;
        }

        /// <summary>
        /// Saves column 4, the step parameter. Text accepted by Misc.IsMinusNumber is stored as a
        /// number in the unit chosen below. Any other text is taken as a variable name and stored
        /// as a variable ID in m_stepTCfg[line].
        /// </summary>
        private void strSaveARG_VALUE(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value)
        {
            // Holds the program-wide display units. A unit value above 0 overrides the item's own
            // modeArg unit when parsing and formatting.
            ChlParamUnitVal tmpParam = mainForm.m_ParamUnit;

            if (column == 4 && (clickedItem.bitMap & bts_single_new.pos_modePara) != 0)
            {
                // Hides the edit box and clears the bound row so the editor is no longer tied to
                // this row.
                if (txtStepParam.Visible)
                {
                    txtStepParam.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                // Numeric path. The parsed number is formatted back into value, so the cell shows
                // the normalised text in the chosen unit.
                if (Misc.IsMinusNumber(value))
                {
                    double dValue = 0.0;
                    if (EnumUnitType.eUnit_Curr == clickedItem.modeArg)
                    {
                        // When CurUnit is 0 or less, no global current unit is set, so the item's
                        // own modeArg is used instead. The volt, capacity, power and IR branches
                        // below follow the same rule with their own unit fields.
                        if (tmpParam.CurUnit > 0)
                        {
                            dValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.CurUnit);
                            value = Misc.ChangeToString(dValue, (EnumUnitType)tmpParam.CurUnit);
                        }
                        else
                        {
                            dValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                            value = Misc.ChangeToString(dValue, clickedItem.modeArg);
                        }
                    }
                    else if (EnumUnitType.eUnit_Volt == clickedItem.modeArg)
                    {
                        if (tmpParam.VolUnit > 0)
                        {
                            dValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.VolUnit);
                            value = Misc.ChangeToString(dValue, (EnumUnitType)tmpParam.VolUnit);
                        }
                        else
                        {
                            dValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                            value = Misc.ChangeToString(dValue, clickedItem.modeArg);
                        }
                    }
                    else if (EnumUnitType.eUnit_Cap == clickedItem.modeArg)
                    {
                        if (tmpParam.CapUnit > 0)
                        {
                            dValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.CapUnit);
                            value = Misc.ChangeToString(dValue, (EnumUnitType)tmpParam.CapUnit);
                        }
                        else
                        {
                            dValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                            value = Misc.ChangeToString(dValue, clickedItem.modeArg);
                        }
                    }
                    else if (EnumUnitType.eUnit_Power == clickedItem.modeArg)
                    {
                        if (tmpParam.PowerUnit > 0)
                        {
                            dValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.PowerUnit);
                            value = Misc.ChangeToString(dValue, (EnumUnitType)tmpParam.PowerUnit);
                        }
                        else
                        {
                            dValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                            value = Misc.ChangeToString(dValue, clickedItem.modeArg);
                        }
                    }
                    else if (EnumUnitType.eUnit_IR == clickedItem.modeArg)
                    {
                        if (tmpParam.IRUnit > 0)
                        {
                            dValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.IRUnit);
                            value = Misc.ChangeToString(dValue, (EnumUnitType)tmpParam.IRUnit);
                        }
                        else
                        {

                            dValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                            value = Misc.ChangeToString(dValue, clickedItem.modeArg);
                        }
                    }
                    else
                    {
                        // Any other unit kind always uses the item's modeArg, with no global
                        // override.
                        dValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                        value = Misc.ChangeToString(dValue, clickedItem.modeArg);
                    }

                    // Marks the parameter as a plain number and clears the control-parameter
                    // variable ID, so no earlier variable binding stays in effect.
                    clickedItem.m_bModeArgValueSetVar = false;
                    clickedItem.modeArgValue = dValue;
                    m_stepTCfg[line].boCtlParamValType = false;
                    m_stepTCfg[line].dwCtlParam = 0;
                }
                else
                {
                    // Sub-item ForeColor only shows when the item's style is not applied to all
                    // sub-items, so this must come before the colouring below.
                    listDftStyleStepCfg.Items[line].UseItemStyleForSubItems = false;
                    int nVarType = 0;
                    // A known variable shows black. An unknown name shows red and keeps the typed
                    // text, and nVarType is forced to 1 so it is looked up as a custom variable.
                    if (CheckIsVar(value, ref nVarType))
                    {
                        listDftStyleStepCfg.Items[line].SubItems[column].ForeColor = Color.Black;
                    }
                    else
                    {
                        listDftStyleStepCfg.Items[line].SubItems[column].ForeColor = Color.Red;
                        listDftStyleStepCfg.Items[line].SubItems[column].Text = value;
                        nVarType = 1;
                    }

                    // Variable path: the numeric value is zeroed and the variable flag is set, in
                    // both the item and m_stepTCfg[line].
                    clickedItem.modeArgValue = 0.0;
                    clickedItem.m_bModeArgValueSetVar = true;
                    m_stepTCfg[line].dCtlParamValue = 0.0;
                    m_stepTCfg[line].boCtlParamValType = true;
                    m_stepTCfg[line].dwCtlParam = gGetVarIDByVarNameType(value, nVarType);
                    // Flags that a variable name was accepted through editing.
                    bEditVarNameOk = true;
                }

                // The bit reflects whether value is non-empty after any reformatting above.
                if (value.Length > 0)
                    clickedItem.bitMap |= bts_single_new.pos_modeParaValue;
                else
                    clickedItem.bitMap &= ~bts_single_new.pos_modeParaValue;
            }
        }
        /// <summary>
        /// Saves column 5, the end condition. The text is always treated as a variable name, so
        /// endCond becomes eUnit_OtherVar and endCondID holds the ID from gGetVarIDByVarNameType.
        /// An unknown name is coloured red and resolved as type 1.
        /// </summary>
        private void strSaveSTOP_COND(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value)
        {
            // 截止条件
            if (column == 5 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
            {
                if (txtStopCond.Visible)
                {
                    txtStopCond.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                // Must be cleared before ForeColor is set, or the per-cell colour would not show.
                listDftStyleStepCfg.Items[line].UseItemStyleForSubItems = false;
                int nVarType = 0;
                if (CheckIsVar(value, ref nVarType))
                {
                    listDftStyleStepCfg.Items[line].SubItems[column].ForeColor = Color.Black;
                }
                else
                {
                    listDftStyleStepCfg.Items[line].SubItems[column].ForeColor = Color.Red;
                    listDftStyleStepCfg.Items[line].SubItems[column].Text = value;
                    nVarType = 1;
                }

                clickedItem.endCond = EnumUnitType.eUnit_OtherVar;
                clickedItem.endCondID = gGetVarIDByVarNameType(value, nVarType);
                // Writes the text into the cell whether or not the name was found.
                listDftStyleStepCfg.Items[line].SubItems[column].Text = value;
                bEditVarNameOk = true;

                // pos_endCond is also the gate that columns 5 and 7 check. Clearing it on empty
                // text means later edits of those two cells on this row are skipped until the bit
                // is set again.
                if (value.Length > 0)
                    clickedItem.bitMap |= bts_single_new.pos_endCond;
                else
                    clickedItem.bitMap &= ~bts_single_new.pos_endCond;
            }
        }

        /// <summary>
        /// Saves column 7, the end-condition value. It is parsed according to endCond: a time, a
        /// number with a unit, or a variable name. Afterwards pos_endCondValue records whether the
        /// cell text is non-empty.
        /// </summary>
        private void strSaveOP_VALUE(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value)
        {
            ChlParamUnitVal tmpParam = mainForm.m_ParamUnit;
            List<ParamName> vcParam = mainForm.m_vcParamNameS;
            // 截止操作
            if (column == 7 && (clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
            {
                if (txtStopOpr.Visible)
                {
                    txtStopOpr.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                // Time conditions are normalised by Misc.CheckTimeStyle first, then parsed and
                // reformatted in the hours-minutes-seconds-milliseconds unit. Reformatting makes
                // the cell show canonical time text.
                if (clickedItem.endCond == EnumUnitType.eUnit_Time)
                {
                    clickedItem.m_bEndCondValueSetVar = false;
                    Misc.CheckTimeStyle(ref value);
                    clickedItem.endCondValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_HMSMillS);

                    value = Misc.ChangeToString(clickedItem.endCondValue, EnumUnitType.eUnit_Time_HMSMillS);
                }
                else if (Misc.IsMinusNumber(value))
                {
                    // Numeric path: any variable ID is cleared and the value is marked as a
                    // number.
                    clickedItem.endCondValVarID = 0;
                    clickedItem.m_bEndCondValueSetVar = false;
                    // For current, capacity and energy a negative entry is stored as its absolute
                    // value and the text is reformatted. For example, typing "-2" with a current
                    // condition stores 2 and shows the positive text. Voltage, power and IR keep
                    // their sign.
                    if (EnumUnitType.eUnit_Curr == clickedItem.endCond)
                    {
                        if (tmpParam.CurUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.CurUnit);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)tmpParam.CurUnit);
                            }
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                    }
                    else if (EnumUnitType.eUnit_Volt == clickedItem.endCond)
                    {
                        // Voltage values keep their sign, and the text is left as typed.
                        if (tmpParam.VolUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.VolUnit);
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                        }
                    }
                    else if (EnumUnitType.eUnit_Cap == clickedItem.endCond)
                    {
                        if (tmpParam.CapUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.CapUnit);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)tmpParam.CapUnit);
                            }
                        }
                        else
                        {

                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                    }
                    else if (EnumUnitType.eUnit_Power == clickedItem.endCond)
                    {
                        if (tmpParam.PowerUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.PowerUnit);

                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                        }
                    }
                    else if (EnumUnitType.eUnit_IR == clickedItem.endCond)
                    {
                        if (tmpParam.IRUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.IRUnit);

                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                        }
                    }
                    else if (EnumUnitType.eUnit_Eng == clickedItem.endCond)
                    {
                        if (tmpParam.EngUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)tmpParam.EngUnit);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)tmpParam.EngUnit);
                            }
                        }
                        else
                        {

                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                    }
                    else if (EnumUnitType.eUnit_OtherVar == clickedItem.endCond)
                    {
                        // For a variable condition, endCondID is read as an index into
                        // m_vcParamNameS when it is below the list's count. Otherwise it is used
                        // directly as a variable ID. The ID then decides whether the value must be
                        // non-negative.
                        uint nVarID = 0;
                        Int32 nIndex = (Int32)clickedItem.endCondID;
                        if (nIndex < vcParam.Count())
                        {
                            nVarID = gGetVarIDByParamName(vcParam[nIndex]);
                        }
                        else
                        {
                            nVarID = clickedItem.endCondID;
                        }

                        // Capacity and energy variables get the same absolute-value rule as the
                        // capacity and energy units above. Both branches parse with endCond, which
                        // is eUnit_OtherVar here.
                        if (IsCapOrEngVar(nVarID))
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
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
                        // Any other condition unit is parsed with endCond directly and keeps its
                        // sign.
                        clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                    }

                }
                else
                {
                    // Variable path, as in strSaveARG_VALUE: black for a known name, red and type
                    // 1 for an unknown one. The ID goes into endCondValVarID and the numeric value
                    // is zeroed.
                    listDftStyleStepCfg.Items[line].UseItemStyleForSubItems = false;
                    int nVarType = 0;
                    if (CheckIsVar(value, ref nVarType))
                    {
                        listDftStyleStepCfg.Items[line].SubItems[column].ForeColor = Color.Black;
                    }
                    else
                    {
                        listDftStyleStepCfg.Items[line].SubItems[column].ForeColor = Color.Red;
                        listDftStyleStepCfg.Items[line].SubItems[column].Text = value;
                        nVarType = 1;
                    }

                    clickedItem.endCondValue = 0.0;
                    clickedItem.m_bEndCondValueSetVar = true;
                    clickedItem.endCondValVarID = gGetVarIDByVarNameType(value, nVarType);
                    bEditVarNameOk = true;
                }

                // The bit reflects whether the final, possibly reformatted text is non-empty.
                if (value.Length > 0)
                    clickedItem.bitMap |= bts_single_new.pos_endCondValue;
                else
                    clickedItem.bitMap &= ~bts_single_new.pos_endCondValue;
            }
        }

        /// <summary>
        /// Saves column 8, the delay time, as an unsigned integer. The cell text is not rewritten.
        /// </summary>
        private void strSaveEndTime_VALUE(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value)
        {
            // 延迟时间
            if (column == 8 && (clickedItem.bitMap & bts_single_new.pos_endTime) != 0)
            {
                if (txtEndTime.Visible)
                {
                    txtEndTime.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                // Text that does not parse as an unsigned integer keeps the previous delay.
                uint nDelayTime;
                if (uint.TryParse(value, out nDelayTime))
                    clickedItem.nDelayTime = nDelayTime;
                // pos_endTime is the same bit that gates column 8. Saving empty text clears it,
                // and later edits of this cell are skipped until it is set again.
                if (value.Length > 0)
                    clickedItem.bitMap |= bts_single_new.pos_endTime;
                else
                    clickedItem.bitMap &= ~bts_single_new.pos_endTime;
            }
        }

        /// <summary>
        /// Saves column 9, the jump target step ID. It acts only for the "next step" and "jump"
        /// action types; other types leave dwJumpNo unchanged. The edit box is not hidden and no
        /// bitMap bit is changed here.
        /// </summary>
        private void strSaveGO_TO(int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ref string value)
        {
            //跳转步数
            if (column == 9 && (clickedItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
            {
                if (clickedItem.dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP || clickedItem.dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                {
                    // Convert.ToUInt32 throws on non-numeric or negative text, and nothing here
                    // catches it.
                    uint nCy = Convert.ToUInt32(value);
                    // 最大步ID不能超过 最后一步的步ID
                    if (nCy > m_dataAdv[m_dataAdv.Count - 1].dwStepID || nCy == clickedItem.dwStepID)
                    {
                        // The last row's step ID is treated as the highest valid target. After the
                        // warning, the target falls back to the first later row whose step ID is
                        // higher than this row's. For example, with IDs 1, 2, 3, editing the row
                        // with ID 2 and typing 5 or 2 sets the target to 3.
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_JumpStepNoErr));
                        // On the last row no later row exists, so both value and dwJumpNo keep
                        // their previous contents.
                        for (int i = line + 1; i < m_dataAdv.Count; i++)
                        {
                            if (m_dataAdv[line].dwStepID < m_dataAdv[i].dwStepID)
                            {
                                value = Convert.ToString(m_dataAdv[i].dwStepID);
                                clickedItem.dwJumpNo = (uint)m_dataAdv[i].dwStepID;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A valid target is stored as typed. The cell text keeps the typed string.
                        clickedItem.dwJumpNo = nCy;
                    }
                    
                }
            }
        }
    }
}
