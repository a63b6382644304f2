/*
 * Writes a grid cell's edited text back into step data, in two methods of this partial user
 * control. strSaveEndCondValue handles an end-condition cell. It picks a unit type from the column
 * and the rate check boxes. It then walks the simple step's list of single steps to find the
 * matching row, advancing the caller's line counter as it goes and possibly swapping clickedItem
 * for an entry of m_dataAdv. Finally it parses the text and updates the item's bitMap flags.
 * strSaveUsualPrtValue handles a protection-limit cell: numeric text is parsed into the chosen
 * limit, while empty or rejected text resets that limit to a per-step-type default or
 * fDefaultValue. Both methods first hide their inline editor and set m_btCtrlBindRow to -1, and
 * both return the normalised text through the ref value so the caller can show it.
 */
using System;
using System.Windows.Forms;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Saves the end-condition text of one grid cell. line is the grid row of the first single
        /// step and comes back advanced by one for each later row examined. column picks the unit
        /// family. clickedItem may be replaced by the matched m_dataAdv entry. value comes back as
        /// the text to display. Nothing happens unless clickedItem.bitMap has pos_endCond set.
        /// </summary>
        void strSaveEndCondValue(ref int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ITEM_VALUE_SIMPLE_STEP clickedItemSim, ref string value)
        {
            // A unit field of chlParam that is greater than zero is cast to EnumUnitType and used
            // for parsing in place of the base unit. At zero or below, the base end-condition unit
            // is used.
            ChlParamUnitVal chlParam = mainForm.m_ParamUnit;
            
            // The pos_endCond bit gates all of the work below. Without it, neither the item, the
            // line counter nor the text changes, and the editor is not hidden either.
            if ((clickedItem.bitMap & bts_single_new.pos_endCond) != 0)
            {
                // The editor is hidden and the bound row cleared before the lookup, so this takes
                // effect even when no matching row is found and the method returns early.
                if (txtStopOpr.Visible)
                {
                    txtStopOpr.Visible = false;
                    m_btCtrlBindRow =  - 1;
                }
                // Stays eUnit_Invld for any column other than 5 to 8. The search then matches only
                // rows whose endCond is itself eUnit_Invld.
                EnumUnitType endUnitType = EnumUnitType.eUnit_Invld;

                // Column 5 is the current family. The static-rate box wins when both boxes are
                // checked, and plain current is used when neither is checked. Columns 6, 7 and 8
                // map directly to voltage, time and capacity.
                if (column == 5)
                {
                    if (cBoxRateStatic.Checked)
                        endUnitType = EnumUnitType.eUnit_RateStatic;
                    else if (CBoxRateDynamic.Checked)
                        endUnitType = EnumUnitType.eUnit_RateDynamic;
                    else
                        endUnitType = EnumUnitType.eUnit_Curr;
                }
                else if (column == 6) /*是电压*/
                    endUnitType = EnumUnitType.eUnit_Volt;
                else if (column == 7) /*是时间*/
                    endUnitType = EnumUnitType.eUnit_Time;
                else if (column == 8) /*是容量*/
                    endUnitType = EnumUnitType.eUnit_Cap;

                // Searches for the single step this cell belongs to. A row qualifies when its jump
                // type is next-step, its end value is not taken from a variable, and its endCond
                // equals endUnitType. For column 5, any of current, static rate or dynamic rate
                // also qualifies. Rows after the first must also not follow a row whose jump type
                // is AND.
                bool bFound = false;
                for (int row = 0; row < clickedItemSim.m_ListSINGLEStep.Count; row++)
                {
                    // The first row is checked without looking at a previous row. A match here
                    // keeps clickedItem as the caller passed it.
                    if (row == 0)
                    {
                        if ((clickedItemSim.m_ListSINGLEStep[row].endCond == endUnitType) && (clickedItemSim.m_ListSINGLEStep[row].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP) && (!clickedItemSim.m_ListSINGLEStep[row].m_bEndCondValueSetVar))
                        {
                            bFound = true;
                            break;
                        }
                        else if (clickedItemSim.m_ListSINGLEStep[row].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP && !clickedItemSim.m_ListSINGLEStep[row].m_bEndCondValueSetVar)
                        {
                            // Lets a current-column edit match a first row stored in any
                            // current-like unit. For example, a row saved as eUnit_RateStatic
                            // still matches after the user clears both rate boxes. Unlike the
                            // later rows, this branch does not rewrite endCond.
                            if ((column == 5) && ((clickedItemSim.m_ListSINGLEStep[row].endCond == EnumUnitType.eUnit_Curr) || (clickedItemSim.m_ListSINGLEStep[row].endCond == EnumUnitType.eUnit_RateStatic) || (clickedItemSim.m_ListSINGLEStep[row].endCond == EnumUnitType.eUnit_RateDynamic)))
                            {
                                bFound = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // line is incremented before the test, so it always equals the grid row of
                        // the step being examined. Because line is passed by ref, the caller also
                        // sees this advance when no row matches.
                        line++;

                        // Skipping a row whose predecessor jumps with AND means that only the
                        // first condition of an AND chain can take the edit.
                        if ((clickedItemSim.m_ListSINGLEStep[row].endCond == endUnitType) && (clickedItemSim.m_ListSINGLEStep[row].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP) && (clickedItemSim.m_ListSINGLEStep[row - 1].dwJumpType != TagCondActType.ENUM_COND_ACT_AND) && (!clickedItemSim.m_ListSINGLEStep[row].m_bEndCondValueSetVar))
                        {
                            // Worked case: line enters as 10 and the match is at row 2. line
                            // becomes 12, and clickedItem becomes m_dataAdv[11]. This assumes
                            // m_dataAdv is indexed one lower than line.
                            clickedItem = m_dataAdv[line - 1];
                            bFound = true;
                            break;
                        }
                        else if ((clickedItemSim.m_ListSINGLEStep[row].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP) && (clickedItemSim.m_ListSINGLEStep[row - 1].dwJumpType != TagCondActType.ENUM_COND_ACT_AND) && (!clickedItemSim.m_ListSINGLEStep[row].m_bEndCondValueSetVar) && (column == 5))
                        {
                            // Reached only for column 5, when the row's stored unit differs from
                            // the unit chosen by the check boxes but is still in the current
                            // family.
                            if ((clickedItemSim.m_ListSINGLEStep[row].endCond == EnumUnitType.eUnit_Curr) || (clickedItemSim.m_ListSINGLEStep[row].endCond == EnumUnitType.eUnit_RateStatic) || (clickedItemSim.m_ListSINGLEStep[row].endCond == EnumUnitType.eUnit_RateDynamic))
                            {
                                clickedItem = m_dataAdv[line - 1];
                                // Aligns the stored unit with the check boxes. For example, a row
                                // stored as eUnit_Curr becomes eUnit_RateDynamic when only the
                                // dynamic box is checked.
                                clickedItem.endCond = endUnitType;
                                bFound = true;
                                break;
                            }
                        }
                    }
                }

                // No matching row means no data changes. Only the advanced line counter and the
                // hidden editor remain as effects.
                if (!bFound)
                    return;

                // Time values are parsed in the hours-minutes-seconds-milliseconds unit and are
                // not forced positive. An empty text leaves endCondValue untouched and falls
                // through to the clearing step below.
                if (clickedItem.endCond == EnumUnitType.eUnit_Time)
                {
                    clickedItem.m_bEndCondValueSetVar = false;
                    if (value != "")
                    {
                        // Misc.CheckTimeStyle may rewrite value through its ref parameter before
                        // it is parsed.
                        Misc.CheckTimeStyle(ref value);
                        clickedItem.endCondValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_HMSMillS);
                        // The parsed number is written back as text, so the cell shows the
                        // canonical time form rather than what was typed.
                        value = Misc.ChangeToString(clickedItem.endCondValue, EnumUnitType.eUnit_Time_HMSMillS);
                    }
                }
                else if (Misc.IsMinusNumber(value))
                {
                    // Clears the variable link, so the end value is a literal number from now on.
                    clickedItem.endCondValVarID = 0;
                    clickedItem.m_bEndCondValueSetVar = false;

                    // A stored current condition is re-typed from the check boxes before parsing.
                    // In every current, rate and capacity branch, a negative parse result is
                    // replaced by its absolute value and the text is re-rendered. For example, a
                    // result of -2 becomes 2, so the cell no longer shows the minus sign.
                    if (EnumUnitType.eUnit_Curr == clickedItem.endCond)
                    {
                        if (cBoxRateStatic.Checked)
                        {
                            clickedItem.endCond = EnumUnitType.eUnit_RateStatic;
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                        else if (CBoxRateDynamic.Checked)
                        {
                            clickedItem.endCond = EnumUnitType.eUnit_RateDynamic;
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                        else
                        {
                            // Plain current is parsed in the channel's display current unit when
                            // one is set, and otherwise in eUnit_Curr.
                            if (chlParam.CurUnit > 0)
                            {
                                clickedItem.endCondValue = Misc.ChangeToValue(value,(EnumUnitType)chlParam.CurUnit);
                                if (clickedItem.endCondValue < 0)
                                {
                                    clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                    value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)chlParam.CurUnit);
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
                    }
                    else if (EnumUnitType.eUnit_Volt == clickedItem.endCond)
                    {
                        if (chlParam.VolUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.VolUnit);
                        }
                        else
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                        }
                    }
                    else if (EnumUnitType.eUnit_Cap == clickedItem.endCond)
                    {
                        if (chlParam.CapUnit > 0)
                        {
                            clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.CapUnit);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)chlParam.CapUnit);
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
                    else if (EnumUnitType.eUnit_RateStatic == clickedItem.endCond)
                    {
                        if (!cBoxRateStatic.Checked && !CBoxRateDynamic.Checked)
                        {
                            // endCond is rewritten before the else branch below, so a zero or
                            // negative CurUnit makes the parse use eUnit_Curr rather than the rate
                            // unit.
                            clickedItem.endCond = EnumUnitType.eUnit_Curr;
                            if (chlParam.CurUnit > 0)
                            {
                                clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.CurUnit);
                                if (clickedItem.endCondValue < 0)
                                {
                                    clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                    value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)chlParam.CurUnit);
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
                        else
                        {
                            if (!cBoxRateStatic.Checked && CBoxRateDynamic.Checked)
                            {
                                clickedItem.endCond = EnumUnitType.eUnit_RateDynamic;
                            }
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                    }
                    else if (EnumUnitType.eUnit_RateDynamic == clickedItem.endCond)
                    {
                        if (!cBoxRateStatic.Checked && !CBoxRateDynamic.Checked)
                        {
                            clickedItem.endCond = EnumUnitType.eUnit_Curr;
                            if (chlParam.CurUnit > 0)
                            {
                                clickedItem.endCondValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.CurUnit);
                                if (clickedItem.endCondValue < 0)
                                {
                                    clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                    value = Misc.ChangeToString(clickedItem.endCondValue, (EnumUnitType)chlParam.CurUnit);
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
                        else
                        {
                            if (!cBoxRateStatic.Checked && CBoxRateDynamic.Checked)
                            {
                                clickedItem.endCond = EnumUnitType.eUnit_RateDynamic;
                            }
                            clickedItem.endCondValue = Misc.ChangeToValue(value, clickedItem.endCond);
                            if (clickedItem.endCondValue < 0)
                            {
                                clickedItem.endCondValue = Math.Abs(clickedItem.endCondValue);
                                value = Misc.ChangeToString(clickedItem.endCondValue, clickedItem.endCond);
                            }
                        }
                    }
                }
                
                // Time text (column 7) keeps its format. Every other column has its numeric text
                // trimmed by Misc.TrimFloatStr, whose result replaces value.
                if(column!=7)
                               value = Misc.TrimFloatStr(ref value);
                // Non-empty text marks the value as present. Empty text removes the whole end
                // condition: the unit becomes invalid and the condition, value and hide bits are
                // all cleared. For example, deleting a voltage cell's text removes that end
                // condition from the step.
                if (value.Length > 0)
                {
                    clickedItem.bitMap = clickedItem.bitMap | bts_single_new.pos_endCondValue;
                }
                else
                {
                    clickedItem.endCond = EnumUnitType.eUnit_Invld;
                    clickedItem.bitMap = clickedItem.bitMap & (~(bts_single_new.pos_endCond));
                    clickedItem.bitMap = clickedItem.bitMap & (~(bts_single_new.pos_endCondValue));
                    clickedItem.bitMap = clickedItem.bitMap & (~(bts_single_new.pos_endCondValueHide));
                }
            }

        }

        /// <summary>
        /// Saves a protection-limit cell into clickedStepInfo. column selects which limit is
        /// written. Each limit consists of a dw field that is zeroed, a bo type flag that is set
        /// false, and a double value. Numeric text is parsed. Empty or rejected text restores a
        /// default and may rewrite value for display. The line parameter is not read.
        /// </summary>
        void strSaveUsualPrtValue(int line, int column, ref StepInfoT clickedStepInfo, ref string value)
        {
            // Hides the end-time editor and clears the bound row before any parsing, whatever the
            // text turns out to be.
            if (txtEndTime.Visible)
            {
                txtEndTime.Visible = false;
                m_btCtrlBindRow =  - 1;
            }
            ChlParamUnitVal chlParam = mainForm.m_ParamUnit;
           

            // Trimming first makes whitespace-only input count as empty, which sends it down the
            // default-reset path.
            value = value.Trim();
            // Set when the text is empty or not accepted as a number. It routes the same column
            // into the default-value block below instead.
            bool bFiexParam = false;

            if ("" != value)
            {
                // A column not listed in either chain changes nothing, even when the text is
                // numeric.
                if (Misc.IsMinusNumber(value))
                {
                    // Each accepted column zeroes its dw field and clears its type flag, so the
                    // limit holds a literal value. The value is parsed in the channel's display
                    // unit when that unit is set, and otherwise in the base unit. Unlike end
                    // conditions, negative results are kept here and value is not re-rendered.
                    if (column == NEW_COL_SET_VALUE)
                    {
                        clickedStepInfo.dwPrtCurrUpper = 0;
                        clickedStepInfo.boPrtCurrUpperType = false;
                        if (chlParam.CurUnit > 0)
                        {
                            clickedStepInfo.dPrtCurrUpperValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.CurUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtCurrUpperValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Curr);
                        }
                    }
                    else if (column == NEW_COL_INIT_STEP)
                    {
                        clickedStepInfo.dwPrtCurrLower = 0;
                        clickedStepInfo.boPrtCurrLowerType = false;
                        if (chlParam.CurUnit > 0)
                        {
                            clickedStepInfo.dPrtCurrLowerValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.CurUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtCurrLowerValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Curr);
                        }
                    }
                    else if (column == NEW_COL_OPTION)
                    {
                        clickedStepInfo.dwPrtVoltUpper = 0;
                        clickedStepInfo.boPrtVoltUpperType = false;
                        if (chlParam.VolUnit > 0)
                        {
                            clickedStepInfo.dPrtVoltUpperValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.VolUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltUpperValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else if (column == NEW_COL_REC_PARAM)
                    {
                        clickedStepInfo.dwPrtVoltLower = 0;
                        clickedStepInfo.boPrtVoltLowerType = false;
                        if (chlParam.VolUnit > 0)
                        {
                            clickedStepInfo.dPrtVoltLowerValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.VolUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltLowerValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else if (column == NEW_COL_PRT_CAPUP)
                    {
                        clickedStepInfo.dwPrtCapUpper = 0;
                        clickedStepInfo.boPrtCapUpperType = false;
                        if (chlParam.CapUnit > 0)
                        {
                            clickedStepInfo.dPrtCapUpperValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.CapUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtCapUpperValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                        }
                    }
                    else if (column == NEW_COL_PRT_ENGUP)
                    {
                        clickedStepInfo.dwPrtEngUpper = 0;
                        clickedStepInfo.boPrtEngUpperType = false;
                        if (chlParam.EngUnit > 0)
                        {
                            clickedStepInfo.dPrtEngUpperValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.EngUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtEngUpperValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Eng);
                        }
                    }
                    else if (column == 16)
                    {
                        clickedStepInfo.dwPrtVoltInspect = 0;
                        clickedStepInfo.boPrtVoltInspectType = false;
                        if (chlParam.VolUnit > 0)
                        {
                            clickedStepInfo.dPrtVoltInspectValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.VolUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltInspectValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else if (column == NEW_COL_PRT_AUXVOLTUP)
                    {
                        clickedStepInfo.dwPrtSingleVoltUpper = 0;
                        clickedStepInfo.boPrtSingleVoltUpperType = false;
                        if (chlParam.VolUnit > 0)
                        {
                            clickedStepInfo.dPrtSingleVoltUpperValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.VolUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtSingleVoltUpperValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else if (column == NEW_COL_PRT_AUXVOLTLW)
                    {
                        clickedStepInfo.dwPrtSingleVoltLower = 0;
                        clickedStepInfo.boPrtSingleVoltLowerType = false;
                        if (chlParam.VolUnit > 0)
                        {
                            clickedStepInfo.dPrtSingleVoltLowerValue = Misc.ChangeToValue(value, (EnumUnitType)chlParam.VolUnit);
                        }
                        else
                        {
                            clickedStepInfo.dPrtSingleVoltLowerValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else if (column == NEW_COL_PRT_AUXTEMPUP)
                    {
                        // Temperature limits always use eUnit_Tempture, because the channel
                        // parameters supply no temperature unit here.
                        clickedStepInfo.dwPrtTemptureUpper = 0;
                        clickedStepInfo.boPrtTemptureUpperType = false;

                        clickedStepInfo.dPrtTemptureUpperValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
                    }
                    else if (column == NEW_COL_PRT_AUXTEMPLW)
                    {
                        clickedStepInfo.dwPrtTemptureLower = 0;
                        clickedStepInfo.boPrtTemptureLowerType = false;

                        clickedStepInfo.dPrtTemptureLowerValue = Misc.ChangeToValue(value, EnumUnitType.eUnit_Tempture);
                    }
                }
                else
                {
                    bFiexParam = true;
                }
            }
            else
            {
                bFiexParam = true;
            }

            // Restores a default for the same column. Charge steps read m_sCCPrmPrt, discharge
            // steps read m_sDCPrmPrt and rest steps read m_sRestPrmPrt. A stored default is used
            // only when its magnitude exceeds fDefPrmVal; otherwise, and for any other step type,
            // fDefaultValue is stored.
            if (bFiexParam)
            {
                if (column == NEW_COL_SET_VALUE) /*电流上限*/
                {
                    clickedStepInfo.dwPrtCurrUpper = 0;
                    clickedStepInfo.boPrtCurrUpperType = false;
                    double dVoldUpper = 0;
                    if (Misc.IsChgStep(clickedStepInfo.btStepType))
                    {
                        // For example, a stored charge default whose absolute value equals
                        // fDefPrmVal counts as unset, and fDefaultValue is written instead.
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            dVoldUpper = m_defPrmPrt.m_sCCPrmPrt.dCurrUpper;
                            clickedStepInfo.dPrtCurrUpperValue = dVoldUpper;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCurrUpperValue = fDefaultValue;
                        }
                    }
                    else if (Misc.IsDChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            dVoldUpper = m_defPrmPrt.m_sDCPrmPrt.dCurrUpper;
                            clickedStepInfo.dPrtCurrUpperValue = dVoldUpper;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCurrUpperValue = fDefaultValue;
                        }
                    }
                    else if (EnumStepType.stRest == clickedStepInfo.btStepType)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            dVoldUpper = m_defPrmPrt.m_sRestPrmPrt.dCurrUpper;
                            clickedStepInfo.dPrtCurrUpperValue = dVoldUpper;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCurrUpperValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        clickedStepInfo.dPrtCurrUpperValue = fDefaultValue;
                    }
                }
                // This plain if starts a new chain, so the columns from NEW_COL_INIT_STEP to
                // NEW_COL_PRT_AUXTEMPLW are all tested here, after the current-upper check above.
                if (column == NEW_COL_INIT_STEP) /*电流下限*/
                {
                    clickedStepInfo.dwPrtCurrLower = 0;
                    clickedStepInfo.boPrtCurrLowerType = false;
                    double dVolLower = 0;
                    // Same step-type lookup as the current upper limit, using the dCurrLower field
                    // of each default set.
                    if (Misc.IsChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            dVolLower = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;
                            clickedStepInfo.dPrtCurrLowerValue = dVolLower;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCurrLowerValue = fDefaultValue;
                        }
                    }
                    else if (Misc.IsDChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            dVolLower = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;
                            clickedStepInfo.dPrtCurrLowerValue = dVolLower;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCurrLowerValue = fDefaultValue;
                        }
                    }
                    else if (EnumStepType.stRest == clickedStepInfo.btStepType)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            dVolLower = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;
                            clickedStepInfo.dPrtCurrLowerValue = dVolLower;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCurrLowerValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        clickedStepInfo.dPrtCurrLowerValue = fDefaultValue;
                    }
                }

                else if (column == NEW_COL_OPTION) /*电压上限*/
                {
                    // Of all the columns on the default path, only the voltage upper limit writes
                    // a found default back into value. It renders it in VolUnit or eUnit_Volt, so
                    // the cell shows the restored number. When fDefaultValue is stored instead,
                    // value keeps the trimmed input.
                    clickedStepInfo.dwPrtVoltUpper = 0;
                    clickedStepInfo.boPrtVoltUpperType = false;
                    double dCurrUpper = 0;
                    if (Misc.IsChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            dCurrUpper = m_defPrmPrt.m_sCCPrmPrt.dVoltUpper;
                            clickedStepInfo.dPrtVoltUpperValue = dCurrUpper;
                            if (chlParam.VolUnit > 0)
                            {
                                value = Misc.ChangeToString(clickedStepInfo.dPrtVoltUpperValue, (EnumUnitType)chlParam.VolUnit);
                            }
                            else
                            {
                                value = Misc.ChangeToString(clickedStepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltUpperValue = fDefaultValue;
                        }
                    }
                    else if (Misc.IsDChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            dCurrUpper = m_defPrmPrt.m_sDCPrmPrt.dVoltUpper;
                            clickedStepInfo.dPrtVoltUpperValue = dCurrUpper;
                            if (chlParam.VolUnit > 0)
                            {
                                value = Misc.ChangeToString(clickedStepInfo.dPrtVoltUpperValue, (EnumUnitType)chlParam.VolUnit);
                            }
                            else
                            {
                                value = Misc.ChangeToString(clickedStepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltUpperValue = fDefaultValue;
                        }

                    }
                    else if (EnumStepType.stRest == clickedStepInfo.btStepType)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            dCurrUpper = m_defPrmPrt.m_sRestPrmPrt.dVoltUpper;
                            clickedStepInfo.dPrtVoltUpperValue = dCurrUpper;
                            if (chlParam.VolUnit > 0)
                            {
                                value = Misc.ChangeToString(clickedStepInfo.dPrtVoltUpperValue, (EnumUnitType)chlParam.VolUnit);
                            }
                            else
                            {
                                value = Misc.ChangeToString(clickedStepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltUpperValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        clickedStepInfo.dPrtVoltUpperValue = fDefaultValue;
                    }
                }
                else if (column == NEW_COL_REC_PARAM) /*电压下限*/
                {
                    // Same lookup on dVoltLower. value is left as the trimmed input, which may be
                    // empty or text that was rejected.
                    clickedStepInfo.dwPrtVoltLower = 0;
                    clickedStepInfo.boPrtVoltLowerType = false;
                    double dCurrLower = 0;
                    if (Misc.IsChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            dCurrLower = m_defPrmPrt.m_sCCPrmPrt.dVoltLower;
                            clickedStepInfo.dPrtVoltLowerValue = dCurrLower;
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltLowerValue = fDefaultValue;
                        }
                    }
                    else if (Misc.IsDChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            dCurrLower = m_defPrmPrt.m_sDCPrmPrt.dVoltLower;
                            clickedStepInfo.dPrtVoltLowerValue = dCurrLower;
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltLowerValue = fDefaultValue;
                        }

                    }
                    else if (EnumStepType.stRest == clickedStepInfo.btStepType)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            dCurrLower = m_defPrmPrt.m_sRestPrmPrt.dVoltLower;
                            clickedStepInfo.dPrtVoltLowerValue = dCurrLower;
                        }
                        else
                        {
                            clickedStepInfo.dPrtVoltLowerValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        clickedStepInfo.dPrtVoltLowerValue = fDefaultValue;
                    }
                }
                else if (column == NEW_COL_PRT_CAPUP)
                {
                    // Capacity upper limit uses the dCapUpper field of the charge, discharge or
                    // rest defaults, with the same fDefPrmVal threshold.
                    clickedStepInfo.dwPrtCapUpper = 0;
                    clickedStepInfo.boPrtCapUpperType = false;
                    double dCapUp = 0;
                    if (Misc.IsChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            dCapUp = m_defPrmPrt.m_sCCPrmPrt.dCapUpper;
                            clickedStepInfo.dPrtCapUpperValue = dCapUp;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCapUpperValue = fDefaultValue;
                        }
                    }
                    else if (Misc.IsDChgStep(clickedStepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            dCapUp = m_defPrmPrt.m_sDCPrmPrt.dCapUpper;
                            clickedStepInfo.dPrtCapUpperValue = dCapUp;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCapUpperValue = fDefaultValue;
                        }
                    }
                    else if (EnumStepType.stRest == clickedStepInfo.btStepType)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            dCapUp = m_defPrmPrt.m_sRestPrmPrt.dCapUpper;
                            clickedStepInfo.dPrtCapUpperValue = dCapUp;
                        }
                        else
                        {
                            clickedStepInfo.dPrtCapUpperValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        clickedStepInfo.dPrtCapUpperValue = fDefaultValue;
                    }
                }
                else if (column == NEW_COL_PRT_ENGUP)
                {
                    // Energy, voltage-inspect, single-voltage and temperature limits have no
                    // per-step-type defaults. They always reset to fDefaultValue, with the dw
                    // field zeroed and the type flag cleared.
                    clickedStepInfo.dwPrtEngUpper = 0;
                    clickedStepInfo.boPrtEngUpperType = false;
                    clickedStepInfo.dPrtEngUpperValue = fDefaultValue;
                }
                else if (column == 16)
                {
                    clickedStepInfo.dwPrtVoltInspect = 0;
                    clickedStepInfo.boPrtVoltInspectType = false;
                    clickedStepInfo.dPrtVoltInspectValue = fDefaultValue;
                }
                else if (column == NEW_COL_PRT_AUXVOLTUP)
                {
                    clickedStepInfo.dwPrtSingleVoltUpper = 0;
                    clickedStepInfo.boPrtSingleVoltUpperType = false;
                    clickedStepInfo.dPrtSingleVoltUpperValue = fDefaultValue;

                }
                else if (column == NEW_COL_PRT_AUXVOLTLW)
                {
                    clickedStepInfo.dwPrtSingleVoltLower = 0;
                    clickedStepInfo.boPrtSingleVoltLowerType = false;
                    clickedStepInfo.dPrtSingleVoltLowerValue = fDefaultValue;

                }
                else if (column == NEW_COL_PRT_AUXTEMPUP)
                {
                    clickedStepInfo.dwPrtTemptureUpper = 0;
                    clickedStepInfo.boPrtTemptureUpperType = false;
                    clickedStepInfo.dPrtTemptureUpperValue = fDefaultValue;
                }
                else if (column == NEW_COL_PRT_AUXTEMPLW)
                {
                    clickedStepInfo.dwPrtTemptureLower = 0;
                    clickedStepInfo.boPrtTemptureLowerType = false;
                    clickedStepInfo.dPrtTemptureLowerValue = fDefaultValue;
                }
            }
        }
    }
}
