/*
 * Builds the multi-line tooltip text for one row of the simplified step grid and returns it
 * through the ref string. The row's entry in m_dataAdvSimple decides the content. Pause steps get
 * at most the chamber timeout line. The listed charge, discharge, rest, cycle and similar types
 * get one line for each end condition that passes a filter, each rendered by GetToopTipStr against
 * its own row of m_stepTCfg. For non-pause types other than cycle, stop and the two condition
 * types, protection limits and chamber settings from the step's first m_stepTCfg row follow, with
 * units from mainForm.m_ParamUnit and labels from multLangMng.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Every line this method writes has the same shape: a translated label, a unit in
        /// parentheses, a few spaces, the formatted value, then CRLF. strToopTip is set to empty
        /// before anything is appended, both on the early return and on the normal path, so
        /// whatever text the caller passed in is discarded rather than extended.
        /// </summary>
        private void GetOtherParamToopTipStr(int nrow, int ncol, ref string strToopTip)
        {
            // A row index at or past the end of m_dataAdvSimple produces an empty tooltip instead
            // of reading past the list.
            if (nrow >= m_dataAdvSimple.Count)
            {
                strToopTip = "";
                return;
            }
            int swindex = nrow;
            if (swindex % 2 != 0)
                swindex--;
            strToopTip = "";
            string tmpStrToopTip = "";
            int boAndStep = 0;
            // item is the same list entry that is also read through m_dataAdvSimple[nrow] below;
            // the sub-condition loop reads its m_ListSINGLEStep through this reference.
            ITEM_VALUE_SIMPLE_STEP item = m_dataAdvSimple[nrow];
            // The unit settings are read once here. Further down, a CurUnit, VolUnit, CapUnit or
            // EngUnit above zero is cast straight to EnumUnitType, and zero or below falls back to
            // the base unit for that quantity.
            ChlParamUnitVal CD = mainForm.m_ParamUnit;
            // Subtracting one turns the row number from GetStepTRowInSimple into an index into
            // m_stepTCfg. This first row holds the step's protection and chamber settings. The
            // end-condition loop below also starts here and moves forward one row per
            // sub-condition.
            int tableIndex = GetStepTRowInSimple(m_dataAdvSimple[nrow].dwLineID) - 1;
            // Bit set recording which basic end-condition kinds have already been met once under a
            // plain next-step jump: 0x01 for current (shared with both rate kinds), 0x02 voltage,
            // 0x04 time, 0x08 capacity. It lives across the whole sub-condition loop, so the first
            // such occurrence of a kind is hidden and only later ones are listed.
            int personCond = 0;
            // Pause steps are handled apart from everything else. They show no end-condition or
            // protection lines, and of the chamber settings only the timeout line controlled by
            // enable bit 7.
            if (m_dataAdvSimple[nrow].dwStepType == EnumStepType.stPause)
            {
                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(7))
                {
                    // The BuildTest_Inc text is placed in front of every chamber label in this
                    // method. Here it precedes the timeout label, and the unit is the literal S.
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_TimeOut);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += "S";
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    // The label is written whether or not a timeout is set. Only a positive
                    // nTimeOut adds a number after it, so zero or negative leaves the label
                    // followed by spaces only.
                    if (m_stepTCfg[tableIndex].mChamberParam.nTimeOut > 0)
                    {
                        // Plain counts such as this timeout, the humidity values and the settling
                        // time are all formatted with eUnit_CycleID rather than a time or percent
                        // unit type, then passed through TrimFloatStr.
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.nTimeOut, EnumUnitType.eUnit_CycleID);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    // The line break is added even when no value follows, so an enabled timeout
                    // always takes a line of its own.
                    strToopTip += "\r\n";
                }
            }
            else
            {
                // All step types in the first case group share one routine. It walks the
                // sub-conditions in m_ListSINGLEStep and lets GetToopTipStr append a line for each
                // one that passes the display filter.
                switch (m_dataAdvSimple[nrow].dwStepType)
                {
                    case EnumStepType.stChgCurr:
                    case EnumStepType.stDChgCurr:
                    case EnumStepType.stChgVolt:
                    case EnumStepType.stChgPower:
                    case EnumStepType.stDChgPower:
                    case EnumStepType.stRest:
                    case EnumStepType.stCycle:
                    case EnumStepType.stChgCurrVolt:
                    case EnumStepType.stDChgRes:
                    case EnumStepType.stChgRes:
                    case EnumStepType.stMeasureRes:
                    case EnumStepType.stCycVolt:
                    case EnumStepType.stPulse:
                    case EnumStepType.stPCCCV:
                    case EnumStepType.stDChgVolt:
                    case EnumStepType.stDChgCurrVolt:
                    case EnumStepType.stChgPowerVolt:
                    case EnumStepType.stDChgPowerVolt:
                        boAndStep = 0;
                        // tableIndex advances exactly once per sub-condition, whether the
                        // sub-condition is shown, hidden or empty. Sub-condition i is therefore
                        // rendered against m_stepTCfg row (first row + i). Every path through the
                        // body, including the continue, must keep that single increment or later
                        // sub-conditions would read the wrong config row.
                        for (int index = 0; index < item.m_ListSINGLEStep.Count; index++)
                        {
                            // Unused slots marked eUnit_None write nothing and add no line break,
                            // but they still consume their config row through the increment before
                            // continue.
                            if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_None)
                            {
                                tableIndex++;
                                continue;
                            }
                            bool boAddLine = false;
                            // The first sub-condition has no predecessor to be linked to. It is
                            // filtered only on its own end-condition kind, its variable flag, its
                            // jump type and the personCond state.
                            if (index == 0)
                            {
                                // End conditions other than current, voltage, time, capacity and
                                // the two rate kinds are listed without further checks. Only these
                                // six basic kinds go through the variable, jump-type and
                                // personCond tests.
                                if (item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_Curr &&
                                item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_Volt &&
                                item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_Time &&
                                item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_Cap &&
                                    item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_RateDynamic &&
                                    item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_RateStatic
                                    )
                                {
                                    boAndStep++;
                                    boAddLine = true;
                                    ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                    // GetToopTipStr appends this sub-condition's text, using the
                                    // config row at tableIndex. The line break after it is added
                                    // once at the end of the loop body, driven by boAddLine.
                                    GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                }
                                else
                                {
                                    // A basic condition whose end value is set by a variable is
                                    // listed regardless of its jump type or of what personCond has
                                    // recorded.
                                    if (item.m_ListSINGLEStep[index].m_bEndCondValueSetVar)
                                    {
                                        boAndStep++;
                                        boAddLine = true;
                                        ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                        GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                    }
                                    else
                                    {
                                        // Only a basic condition that jumps to the next step is
                                        // subject to the personCond check. Any other jump type
                                        // lists it directly in the else branch.
                                        if (item.m_ListSINGLEStep[index].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
                                        {
                                            // Example: sub-conditions Time→next, then Time→next.
                                            // The first finds bit 0x04 clear, sets it and is not
                                            // listed. The second finds the bit set, falls into the
                                            // else branch and is listed. Current, RateStatic and
                                            // RateDynamic all test bit 0x01, so Curr→next followed
                                            // by RateStatic→next lists only the RateStatic line.
                                            if ((item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Curr && (personCond & 0x01) == 0) ||
                                                (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Volt && (personCond & 0x02) == 0) ||
                                                (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Time && (personCond & 0x04) == 0) ||
                                                (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Cap && (personCond & 0x08) == 0) ||
                                                (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_RateStatic && (personCond & 0x01) == 0) ||
                                                (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_RateDynamic && (personCond & 0x01) == 0))
                                            {
                                                // This marks the kind as seen and appends nothing.
                                                // boAddLine stays false, so no line break is written
                                                // for this sub-condition, but tableIndex still
                                                // advances at the end of the loop body.
                                                if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Curr ||
                                                    item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_RateStatic ||
                                                    item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_RateDynamic)
                                                    personCond |= 0x01;
                                                else
                                                    if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Volt)
                                                        personCond |= 0x02;
                                                    else
                                                        if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Time)
                                                            personCond |= 0x04;
                                                        else
                                                            if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Cap)
                                                                personCond |= 0x08;
                                            }
                                            else
                                            {
                                                // A second or later occurrence of the same kind
                                                // under a next-step jump is listed.
                                                boAndStep++;
                                                boAddLine = true;
                                                ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                                GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                            }
                                        }
                                        else
                                        {
                                            // Jump types other than next-step skip the personCond
                                            // test entirely and do not set any bit, so they never
                                            // hide a later condition of the same kind.
                                            boAndStep++;
                                            boAddLine = true;
                                            ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                            GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // A sub-condition that follows an AND-linked predecessor is listed
                                // whatever its own kind, variable flag, jump type or the
                                // personCond state. This check comes before every other test for
                                // positions after the first.
                                if (item.m_ListSINGLEStep[index - 1].dwJumpType == TagCondActType.ENUM_COND_ACT_AND)
                                {
                                    boAndStep++;
                                    boAddLine = true;
                                    ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                    GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                }
                                else
                                {
                                    // For positions after the first, the filter matches the
                                    // first-position one except for one difference. The
                                    // sub-condition's own AND jump also forces it into the list,
                                    // and that test is combined with the variable flag in the next
                                    // branch.
                                    if (item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_Curr &&
                                    item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_Volt &&
                                    item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_Time &&
                                    item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_Cap &&
                                        item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_RateStatic &&
                                        item.m_ListSINGLEStep[index].endCond != EnumUnitType.eUnit_RateDynamic)
                                    {
                                        boAndStep++;
                                        boAddLine = true;
                                        ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                        GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                    }
                                    else
                                    {
                                        // Listing a sub-condition whose own jump is AND means the
                                        // first half of an AND pair is never hidden by personCond.
                                        // The half that follows it is covered by the predecessor
                                        // check above.
                                        if (item.m_ListSINGLEStep[index].m_bEndCondValueSetVar || item.m_ListSINGLEStep[index].dwJumpType == TagCondActType.ENUM_COND_ACT_AND)
                                        {
                                            boAndStep++;
                                            boAddLine = true;
                                            ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                            GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                        }
                                        else
                                        {
                                            // The same personCond variable is shared with the
                                            // first-position branch. Hiding therefore counts kinds
                                            // across the whole sub-condition list, not per
                                            // position.
                                            if (item.m_ListSINGLEStep[index].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
                                            {
                                                // Example: Volt→next at position 0, then Curr→next
                                                // at position 1. The voltage line is hidden and sets
                                                // 0x02. The current line is hidden too, because bit
                                                // 0x01 was still clear, and no line break is written
                                                // for either.
                                                if ((item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Curr && (personCond & 0x01) == 0) ||
                                                    (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Volt && (personCond & 0x02) == 0) ||
                                                    (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Time && (personCond & 0x04) == 0) ||
                                                    (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Cap && (personCond & 0x08) == 0) ||
                                                    (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_RateStatic && (personCond & 0x01) == 0) ||
                                                    (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_RateDynamic && (personCond & 0x01) == 0)
                                                    )
                                                {
                                                    if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Curr ||
                                                        item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_RateStatic ||
                                                        item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_RateDynamic)
                                                        personCond |= 0x01;
                                                    else
                                                        if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Volt)
                                                            personCond |= 0x02;
                                                        else
                                                            if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Time)
                                                                personCond |= 0x04;
                                                            else
                                                                if (item.m_ListSINGLEStep[index].endCond == EnumUnitType.eUnit_Cap)
                                                                    personCond |= 0x08;
                                                }
                                                else
                                                {
                                                    // The same kind has already been seen under a
                                                    // next-step jump, so this occurrence is listed.
                                                    boAndStep++;
                                                    boAddLine = true;
                                                    ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                                    GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                                }
                                            }
                                            else
                                            {
                                                // Any jump type other than next-step and AND reaches
                                                // here and is listed without touching personCond.
                                                boAndStep++;
                                                boAddLine = true;
                                                ITEM_VALUE_SINGLE itemSingle = item.m_ListSINGLEStep[index];
                                                GetToopTipStr(ref strToopTip, itemSingle, tableIndex);
                                            }
                                        }
                                    }
                                }

                            }
                            // Line breaks follow listed sub-conditions only, so hidden and empty
                            // slots leave no blank lines in the tooltip.
                            if (boAddLine)
                            {
                                strToopTip += "\r\n";
                            }
                            // The single per-sub-condition advance. Because of it, tableIndex no
                            // longer points at the step's first row after the loop, which is why
                            // it is recomputed below.
                            tableIndex++;
                        }
                        break;
                    // These types add no end-condition lines and clear the tooltip. All of them
                    // except stPause also return before the protection section.
                    case EnumStepType.stPause:
                    case EnumStepType.stCondition:
                        strToopTip = "";
                        break;
                    case EnumStepType.stStop:
                    case EnumStepType.stConditionAdd:
                        strToopTip = "";
                        break;
                    // LCCCCV and simulation steps add no end-condition lines. Unlike the cleared
                    // types above, they continue on to the protection and chamber lines.
                    case EnumStepType.stLCCCCV:
                        break;
                    case EnumStepType.stSim:
                        break;
                }

                // Cycle steps keep the end-condition lines built above but get no protection or
                // chamber lines. Stop and the two condition types return here with the empty text
                // set in the switch.
                if (m_dataAdvSimple[nrow].dwStepType == EnumStepType.stCycle ||
                        m_dataAdvSimple[nrow].dwStepType == EnumStepType.stStop ||
                        m_dataAdvSimple[nrow].dwStepType == EnumStepType.stConditionAdd ||
                        m_dataAdvSimple[nrow].dwStepType == EnumStepType.stCondition)
                    return;
                // Reset to the step's first config row, because the loop moved tableIndex forward
                // by one per sub-condition. Every protection and chamber line below reads this
                // same row.
                tableIndex = GetStepTRowInSimple(m_dataAdvSimple[nrow].dwLineID) - 1;
                // Each protection block follows one pattern. It is skipped when its
                // dictPrtParamOnShow entry is true, when the row's matching bo...Type flag is
                // true, or when the value still equals fDefaultValue. The dictionary indexer
                // throws KeyNotFoundException for an absent key, so every key used below must be
                // present.
                if (!dictPrtParamOnShow[NEW_COL_SET_VALUE])
                {
                    if (!m_stepTCfg[tableIndex].boPrtCurrUpperType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtCurrUpperValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);
                            tmpStrToopTip += "(";
                            // A positive CurUnit is used for both the label's unit text and the
                            // value passed to ChangeToString. Zero or below uses eUnit_Curr for
                            // both, so the unit shown always matches the one the value was
                            // formatted in.
                            if (CD.CurUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.CurUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            // Only this line uses two spaces between label and value; the other
                            // lines use four.
                            strToopTip += "  ";
                            if (CD.CurUnit > 0)
                            {
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtCurrUpperValue, (EnumUnitType)CD.CurUnit);
                            }
                            else
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // Current lower limit, gated by the NEW_COL_INIT_STEP entry. It uses the same
                // CurUnit fallback as the upper limit.
                if (!dictPrtParamOnShow[NEW_COL_INIT_STEP])
                {
                    if (!m_stepTCfg[tableIndex].boPrtCurrLowerType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtCurrLowerValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);
                            tmpStrToopTip += "(";
                            if (CD.CurUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.CurUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            if (CD.CurUnit > 0)
                            {
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtCurrLowerValue, (EnumUnitType)CD.CurUnit);
                            }
                            else
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }
                // Voltage upper limit, gated by the NEW_COL_OPTION entry. Label and value share
                // the VolUnit unit, or eUnit_Volt when VolUnit is not positive.
                if (!dictPrtParamOnShow[NEW_COL_OPTION])
                {
                    if (!m_stepTCfg[tableIndex].boPrtVoltUpperType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtVoltUpperValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);
                            tmpStrToopTip += "(";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtVoltUpperValue, (EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // Voltage lower limit, gated by the NEW_COL_REC_PARAM entry, with the same VolUnit
                // fallback.
                if (!dictPrtParamOnShow[NEW_COL_REC_PARAM])
                {
                    if (!m_stepTCfg[tableIndex].boPrtVoltLowerType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtVoltLowerValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);
                            tmpStrToopTip += "(";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtVoltLowerValue, (EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // The capacity upper limit is not passed through ChangeToString. Its value is
                // converted and given decimal places by hand, and CapUnit selects only the label's
                // unit text and the conversion below.
                if (!dictPrtParamOnShow[NEW_COL_PRT_CAPUP])
                {
                    if (!m_stepTCfg[tableIndex].boPrtCapUpperType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtCapUpperValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);
                            tmpStrToopTip += "(";
                            if (CD.CapUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.CapUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Cap);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            // The stored value is first divided by 3600. Unit code 1282 then
                            // divides by a further 1000, and 1280 multiplies the 3600 back in,
                            // giving the stored value. Any other positive code, and any
                            // non-positive one, keeps the result of dividing by 3600. Example:
                            // stored 36000 gives 10; with 1282 it becomes 0.01, with 1280 it is
                            // 36000 again.
                            float f = (float)m_stepTCfg[tableIndex].dPrtCapUpperValue * 1.0f / 3600.0f;
                            if (CD.CapUnit > 0)
                            {
                                if (1282 == CD.CapUnit)
                                    f /= 1000;
                                else
                                    if (1280 == CD.CapUnit)
                                    f *= 3600;
                            }
                            // The number of decimal places falls as the value grows: three below
                            // 10, two below 999, otherwise one. Negative values fall in the
                            // three-place band. Example: 10 is not below 10, so "0.00" applies and
                            // gives "10.00" before TrimFloatStr; 0.01 gives "0.010"; 1500 gives
                            // "1500.0".
                            string s = "0.000";
                            if (f < 10.0f)
                                s = "0.000";
                            else
                                if (f < 999.0f)
                                s = "0.00";
                            else
                                s = "0.0";
                            // The inner Format turns the chosen pattern into a format item such as
                            // "{0:0.00}", since doubled braces escape to single ones. The outer
                            // Format then applies that item to f using the current culture's
                            // decimal separator.
                            tmpStrToopTip = string.Format(string.Format("{{0:{0}}}", s), f);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // The energy upper limit repeats the capacity handling with its own unit codes.
                // After dividing by 3600, 1538 divides by a further 1000 and 1536 restores the
                // stored value. The label falls back to eUnit_Eng, and the same three
                // decimal-place bands apply.
                if (!dictPrtParamOnShow[NEW_COL_PRT_ENGUP])
                {
                    if (!m_stepTCfg[tableIndex].boPrtEngUpperType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtEngUpperValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);
                            tmpStrToopTip += "(";
                            if (CD.EngUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.EngUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Eng);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            float f = (float)m_stepTCfg[tableIndex].dPrtEngUpperValue * 1.0f / 3600.0f;
                            if (CD.EngUnit > 0)
                            {
                                if (1538 == CD.EngUnit)
                                    f /= 1000;
                                else
                                    if (1536 == CD.EngUnit)
                                    f *= 3600;
                            }
                            string s = "0.000";
                            if (f < 10.0f)
                                s = "0.000";
                            else
                                if (f < 999.0f)
                                s = "0.00";
                            else
                                s = "0.0";
                            tmpStrToopTip = string.Format(string.Format("{{0:{0}}}", s), f);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // Voltage inspection line, gated by the dictionary entry under the literal key 16.
                // It uses the VolUnit fallback like the other voltage lines.
                if (!dictPrtParamOnShow[16])
                {
                    if (!m_stepTCfg[tableIndex].boPrtVoltInspectType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtVoltInspectValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltInspect);
                            tmpStrToopTip += "(";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtVoltInspectValue, (EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtVoltInspectValue, EnumUnitType.eUnit_Volt);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // The single-voltage upper and lower limits reuse the VolUnit/eUnit_Volt choice of
                // the other voltage lines. Each is gated by its own auxiliary-voltage column key.
                if (!dictPrtParamOnShow[NEW_COL_PRT_AUXVOLTUP])
                {
                    if (!m_stepTCfg[tableIndex].boPrtSingleVoltUpperType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtSingleVoltUpperValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltUpper);
                            tmpStrToopTip += "(";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtSingleVoltUpperValue, (EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtSingleVoltUpperValue, EnumUnitType.eUnit_Volt);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                if (!dictPrtParamOnShow[NEW_COL_PRT_AUXVOLTLW])
                {
                    if (!m_stepTCfg[tableIndex].boPrtSingleVoltLowerType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtSingleVoltLowerValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltLower);
                            tmpStrToopTip += "(";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr((EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            if (CD.VolUnit > 0)
                            {
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtSingleVoltLowerValue, (EnumUnitType)CD.VolUnit);
                            }
                            else
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtSingleVoltLowerValue, EnumUnitType.eUnit_Volt);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // Temperature limits take their unit text from a fixed ℃ string and are formatted
                // as eUnit_Tempture. No mainForm unit setting is consulted for them.
                if (!dictPrtParamOnShow[NEW_COL_PRT_AUXTEMPUP])
                {
                    if (!m_stepTCfg[tableIndex].boPrtTemptureUpperType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtTemptureUpperValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
                            tmpStrToopTip += "(℃";
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtTemptureUpperValue, EnumUnitType.eUnit_Tempture);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // Temperature lower limit, the same as the upper one but gated by
                // NEW_COL_PRT_AUXTEMPLW and reading the lower fields.
                if (!dictPrtParamOnShow[NEW_COL_PRT_AUXTEMPLW])
                {
                    if (!m_stepTCfg[tableIndex].boPrtTemptureLowerType)
                    {
                        if (m_stepTCfg[tableIndex].dPrtTemptureLowerValue != fDefaultValue)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
                            tmpStrToopTip += "(℃";
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";
                            tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].dPrtTemptureLowerValue, EnumUnitType.eUnit_Tempture);
                            tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                            strToopTip += tmpStrToopTip;
                            strToopTip += "\r\n";
                        }
                    }
                }

                // Unlike the limits above, this block needs its enable flag to be true rather than
                // a type flag to be false. It is shown when the absolute or the percentage value
                // is positive, and a part that is zero or negative is simply left out of the line.
                if (!dictPrtParamOnShow[NEW_COL_PRT_VOLTDIFF])
                {
                    if (m_stepTCfg[tableIndex].mProfPrtParam.bTelletia_PrtVolProtect)
                    {
                        if (m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_PrtVolAbs > 0 || m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_PrtVolPerCentage > 0)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltDiff);
                            tmpStrToopTip += "(";
                            tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";

                            // The absolute difference is written in voltage units right after the
                            // label's four spaces.
                            if (m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_PrtVolAbs > 0)
                            {

                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_PrtVolAbs, EnumUnitType.eUnit_Volt);
                                tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                                strToopTip += tmpStrToopTip;
                            }

                            // When both parts are set, three spaces join them. The line reads:
                            // label(unit), four spaces, absolute value, three spaces, percentage,
                            // (%). The percentage is formatted with the voltage unit type and
                            // marked only by the literal (%).
                            if (m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_PrtVolPerCentage > 0)
                            {
                                if (m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_PrtVolAbs > 0)
                                {
                                    strToopTip += "   ";
                                }
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_PrtVolPerCentage, EnumUnitType.eUnit_Volt);
                                tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                                strToopTip += tmpStrToopTip;
                                strToopTip += "(%)";
                            }
                            strToopTip += "\r\n";
                        }
                    }
                }

                // The current difference line mirrors the voltage difference block. It is gated by
                // the dictionary entry under the literal key 22 and uses current units for both
                // the absolute and the percentage part.
                if (!dictPrtParamOnShow[22])
                {
                    if (m_stepTCfg[tableIndex].mProfPrtParam.bTelletia_CCPrtCurProtect)
                    {
                        if (m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_CCPrtCurAbs > 0 || m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_CCPrtCurPerCentage > 0)
                        {
                            tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrDiff);
                            tmpStrToopTip += "(";
                            tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
                            tmpStrToopTip += ")";
                            strToopTip += tmpStrToopTip;
                            strToopTip += "    ";

                            if (m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_CCPrtCurAbs > 0)
                            {

                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_CCPrtCurAbs, EnumUnitType.eUnit_Curr);
                                tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                                strToopTip += tmpStrToopTip;
                            }

                            if (m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_CCPrtCurPerCentage > 0)
                            {
                                if (m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_CCPrtCurAbs > 0)
                                {
                                    strToopTip += "   ";
                                }
                                tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mProfPrtParam.dTelletia_CCPrtCurPerCentage, EnumUnitType.eUnit_Curr);
                                tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                                strToopTip += tmpStrToopTip;
                                strToopTip += "(%)";
                            }
                            strToopTip += "\r\n";
                        }
                    }
                }

                // Chamber lines depend only on enable bits 0 to 7 of the row's mChamberParam, not
                // on dictPrtParamOnShow or any type flag. Each enabled bit adds one line prefixed
                // by the BuildTest_Inc text, in bit order. The label is written even for a zero
                // setpoint.
                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(0))
                {
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_WorkTempture);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture);
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    // A zero working temperature leaves the value blank instead of printing 0; any
                    // other value, negative included, is written.
                    if (m_stepTCfg[tableIndex].mChamberParam.fTempture != 0)
                    {
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.fTempture, EnumUnitType.eUnit_Tempture);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    strToopTip += "\r\n";
                }

                // Chamber temperature upper limit. It reuses the protection label
                // BuildTest_PrtTemptureUpper behind the chamber prefix, and here the unit text
                // comes from eUnit_Tempture rather than the literal ℃.
                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(1))
                {
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture);
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    if (m_stepTCfg[tableIndex].mChamberParam.fTemptureUpper != 0)
                    {
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.fTemptureUpper, EnumUnitType.eUnit_Tempture);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    strToopTip += "\r\n";
                }

                // Chamber temperature lower limit, bit 2, with the same blank-on-zero rule.
                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(2))
                {
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture);
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    if (m_stepTCfg[tableIndex].mChamberParam.fTemptureLower != 0)
                    {
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.fTemptureLower, EnumUnitType.eUnit_Tempture);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    strToopTip += "\r\n";
                }

                // The humidity lines (bits 3 to 5) use a literal % as their unit. Their values are
                // formatted with eUnit_CycleID, the same as the timeout and settling time.
                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(3))
                {
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_WorkHumidity);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += "%";
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    if (m_stepTCfg[tableIndex].mChamberParam.fHumidity != 0)
                    {
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.fHumidity, EnumUnitType.eUnit_CycleID);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    strToopTip += "\r\n";
                }

                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(4))
                {
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityUp);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += "%";
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    if (m_stepTCfg[tableIndex].mChamberParam.fHumidityUpper != 0)
                    {
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.fHumidityUpper, EnumUnitType.eUnit_CycleID);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    strToopTip += "\r\n";
                }

                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(5))
                {
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityDown);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += "%";
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    if (m_stepTCfg[tableIndex].mChamberParam.fHumidityLower != 0)
                    {
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.fHumidityLower, EnumUnitType.eUnit_CycleID);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    strToopTip += "\r\n";
                }
                // Settling time, bit 6, shown in literal S units. It is written whenever it is
                // nonzero, so negative values are printed too.
                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(6))
                {
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_Settlingtime);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += "S";
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    if (m_stepTCfg[tableIndex].mChamberParam.nSettlingtime != 0)
                    {
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.nSettlingtime, EnumUnitType.eUnit_CycleID);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    strToopTip += "\r\n";
                }

                // The bit 7 timeout line is the same one the pause branch builds. Only a positive
                // timeout adds a number after the label.
                if (m_stepTCfg[tableIndex].mChamberParam.IsPosEnableBit(7))
                {
                    tmpStrToopTip = multLangMng.GetLangStr(EnumLangID.BuildTest_Inc);
                    tmpStrToopTip += multLangMng.GetLangStr(EnumLangID.BuildTest_TimeOut);
                    tmpStrToopTip += "(";
                    tmpStrToopTip += "S";
                    tmpStrToopTip += ")";
                    strToopTip += tmpStrToopTip;
                    strToopTip += "    ";
                    if (m_stepTCfg[tableIndex].mChamberParam.nTimeOut > 0)
                    {
                        tmpStrToopTip = Misc.ChangeToString(m_stepTCfg[tableIndex].mChamberParam.nTimeOut, EnumUnitType.eUnit_CycleID);
                        tmpStrToopTip = Misc.TrimFloatStr(ref tmpStrToopTip);
                        strToopTip += tmpStrToopTip;
                    }
                    strToopTip += "\r\n";
                }
            }
        }
    }
}
