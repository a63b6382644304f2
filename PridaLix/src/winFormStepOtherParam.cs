/*
 * Works over the step rows in m_stepTCfg, starting at the row index held in m_nItemSimpleRow,
 * which must be a valid index before any method here runs. GetEndCondParamNum walks the rows from
 * that index up to the next condition-add row and counts their end conditions; it stores each
 * counted row's offset in m_listboEndCondRow and absorbs the first plain "next step" condition of
 * each kind into a bitmask instead of counting it. GetPrtAndRecParamNum reads the selected row's
 * record, protection and chamber settings and turns each active one into a PrtAndRecParam entry
 * through AddPrtOrRecParam. It returns how many entries it appended to m_prtAndRecParams.
 * setSelectTSubItemDftValue copies the same row range into m_curritemSimple, so offsets in
 * m_listboEndCondRow line up with indexes in its m_ListSINGLEStep list.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Net.Sockets;

namespace PridaLix
{
    public partial class winFormStepOtherParam : Form
    {
        /// <summary>
        /// 读取steptableCfg配置文件表格的结束条件参数设置情况
        /// </summary>
        /// <returns></returns>
        public int GetEndCondParamNum()
        {
            // nTemp is the running count returned to the caller; it goes up only next to an Add on
            // m_listboEndCondRow, so the returned value always equals that list's Count.
            int nTemp = 0;
            // The list is rebuilt on every call. Each entry is an offset from m_nItemSimpleRow,
            // not an absolute row, so 0 means the selected row itself.
            m_listboEndCondRow.Clear();
            // Bitmask of end-condition kinds already absorbed. Bit 0 is shared by endCond 2, 11
            // and 12, bit 1 is endCond 1, bit 2 is endCond 3 and bit 3 is endCond 5. Once a bit is
            // set, later rows of that kind are counted instead of absorbed.
            UInt32 dwTempEndCond = 0;
            // These step types carry no end conditions to count, so the method returns 0 and
            // leaves m_listboEndCondRow empty.
            if (m_stepTCfg[m_nItemSimpleRow].btStepType == EnumStepType.stConditionAdd ||
                m_stepTCfg[m_nItemSimpleRow].btStepType == EnumStepType.stCondition ||
                m_stepTCfg[m_nItemSimpleRow].btStepType == EnumStepType.stPause ||
                m_stepTCfg[m_nItemSimpleRow].btStepType == EnumStepType.stStop)
            {
                return nTemp;
            }

            // 第一步runstep也是在这里判断
            for (int row = m_nItemSimpleRow;
                 row < m_stepTCfg.Count;
                 row++)
            {
                // A condition-add row marks the end of the block that belongs to the selected
                // step. The same stop rule is used in setSelectTSubItemDftValue, which keeps both
                // row ranges identical.
                if (m_stepTCfg[row].btStepType == EnumStepType.stConditionAdd)
                {
                    break;
                }
                // A row with no first stop condition is neither counted nor absorbed. It still
                // affects the next row, because the previous-row check further down treats a null
                // condition like a non-AND one.
                if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0] == null)
                {
                    continue;
                }
                //计算当前步次的跳转方式
                if (row == m_nItemSimpleRow) // 只需要比较参数的类型，值留在下一级做判断
                {
                    // For the first row the mask is still zero, so every bit test passes. That row
                    // is absorbed only when its jump type is NEXT_STEP, endCond is 1, 2, 3, 5, 11
                    // or 12, and m_bEndCondValueType is false. For example, endCond 11 sets bit 0
                    // and is not counted.
                    if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP &&
                        ((m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 2 && (dwTempEndCond & (1 << 0)) == 0) ||
                        (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 1 && (dwTempEndCond & (1 << 1)) == 0) ||
                        (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 3 && (dwTempEndCond & (1 << 2)) == 0) ||
                        (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 5 && (dwTempEndCond & (1 << 3)) == 0) ||
                        (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 11 && (dwTempEndCond & (1 << 0)) == 0) ||
                        (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 12 && (dwTempEndCond & (1 << 0)) == 0)))
                    {
                        // When m_bEndCondValueType is true, the row is not absorbed even though
                        // its kind matches. It drops through to the Add below and is counted at
                        // offset 0.
                        if (!m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType)
                        {
                            if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 2 || m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 11 || m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 12)
                            {
                                dwTempEndCond |= 1 << 0;
                            }
                            else if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 1)
                            {
                                dwTempEndCond |= 1 << 1;
                            }
                            else if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 3)
                            {
                                dwTempEndCond |= 1 << 2;
                            }
                            else if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 5)
                            {
                                dwTempEndCond |= 1 << 3;
                            }
                            // Skips the count, so an absorbed first row never appears in
                            // m_listboEndCondRow.
                            continue;
                        }
                    }
                    // Any first row that is not absorbed is recorded at offset 0. The continue
                    // after it keeps the first row out of the previous-row logic below, which
                    // reads index row - 1.
                    m_listboEndCondRow.Add(row - m_nItemSimpleRow);
                    nTemp++;
                    continue;
                }
                // Later rows use the same kind and bit test as the first row. Because the mask may
                // already hold bits by now, a second condition of an absorbed kind fails here and
                // gets counted.
                if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP &&
                    ((m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 2 && (dwTempEndCond & (1 << 0)) == 0) ||
                    (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 1 && (dwTempEndCond & (1 << 1)) == 0) ||
                    (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 3 && (dwTempEndCond & (1 << 2)) == 0) ||
                    (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 5 && (dwTempEndCond & (1 << 3)) == 0) ||
                    (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 11 && (dwTempEndCond & (1 << 0)) == 0) ||
                    (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 12 && (dwTempEndCond & (1 << 0)) == 0)))
                {
                    if (!m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType)
                    {
                        // A row whose predecessor ends with an AND jump is never absorbed, even
                        // when its bit is still clear; it falls through and is counted. For
                        // example: row 0 has endCond 1 with an AND jump and is counted at offset
                        // 0. Row 1 has endCond 2 with NEXT_STEP and follows an AND row, so it is
                        // counted at offset 1. The result is 2.
                        if (m_stepTCfg[row - 1].m_vcStopParamS.m_vcStopCondParam[0] == null ||
                            m_stepTCfg[row - 1].m_vcStopParamS.m_vcStopCondParam[0].dwJumpType != TagCondActType.ENUM_COND_ACT_AND)
                        {
                            if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 2 || m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 11 || m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 12)
                            {
                                dwTempEndCond |= 1 << 0;
                            }
                            else if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 1)
                            {
                                dwTempEndCond |= 1 << 1;
                            }
                            else if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 3)
                            {
                                dwTempEndCond |= 1 << 2;
                            }
                            else if (m_stepTCfg[row].m_vcStopParamS.m_vcStopCondParam[0].endCond == 5)
                            {
                                dwTempEndCond |= 1 << 3;
                            }
                            // Only absorbed rows reach this continue. A row with
                            // m_bEndCondValueType true, or one that follows an AND row, skips it
                            // and is counted below.
                            continue;
                        }
                    }
                }
                // Worked trace: offset 0 has endCond 2 with NEXT_STEP and sets bit 0. Offset 1 has
                // endCond 12 with NEXT_STEP, but bit 0 is already set, so it is counted. Offset 2
                // has endCond 5 with NEXT_STEP after a non-AND row and sets bit 3. The list ends
                // as {1} and the method returns 1.
                m_listboEndCondRow.Add(row - m_nItemSimpleRow);
                nTemp++;
            }
            return nTemp;
        }

        /// <summary>
        /// Appends entries for the selected row to m_prtAndRecParams and to the nChamberParamIndex
        /// bitmask, and returns how many entries it appended. Neither of those is cleared here, so
        /// line IDs continue from whatever is already in the list.
        /// </summary>
        public int GetPrtAndRecParamNum()
        {
            int nTemp = 0;
            StepInfoT	stepTItem = m_stepTCfg[m_nItemSimpleRow];
            // A pause step contributes only its chamber timeout, and only when the timeout control
            // bit is enabled and nTimeOut is positive. Every other parameter is skipped by the
            // early return.
            if (stepTItem.btStepType == EnumStepType.stPause)
            {
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_TIMEOUT) &&
                    stepTItem.mChamberParam.nTimeOut > 0)
                {
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.nTimeOut;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TIMEOUT);
                }
                return nTemp;
            }
            // Record parameters apply to ordinary steps only. Pulse steps are excluded here but
            // still reach the protection and chamber blocks.
            if (stepTItem.btStepType != EnumStepType.stCondition &&
                stepTItem.btStepType != EnumStepType.stConditionAdd && 
                stepTItem.btStepType != EnumStepType.stPulse &&
                stepTItem.btStepType != EnumStepType.stPause &&
                stepTItem.btStepType != EnumStepType.stCycle &&
                stepTItem.btStepType != EnumStepType.stStop)
            {
                // 记录参数辅助记录
                if (!stepTItem.boRcrTimeType && stepTItem.dRcrTimeValue != fDefaultValue)
                {
                    // The type flag is false and a real value is set, so the value itself is
                    // stored.
                    nTemp++;
                    // The stored time is the raw value divided by 1,000,000, so 3000000 is stored
                    // as 3.
                    double dValueTemp = (double)(stepTItem.dRcrTimeValue / 1000000);
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_RcrTime, dValueTemp);
                }
                else if (stepTItem.boRcrTimeType || stepTItem.dRcrTimeValue != fDefaultValue)
                {
                    // The first test has already failed here, so a false flag implies the value
                    // equals fDefaultValue, which makes this test false as well. In effect, a true
                    // flag stores fDefaultValue, a false flag with a set value stores the value,
                    // and a false flag with the default value adds nothing.
                    nTemp++;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_RcrTime, fDefaultValue);
                }

                if (!stepTItem.boRcrVoltType && stepTItem.dRcrVoltValue != fDefaultValue)
                {
                    // Same three-way rule as the time row, but the voltage value is stored without
                    // scaling.
                    nTemp++;
                    double dValueTemp = stepTItem.dRcrVoltValue;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_RcrVolt, dValueTemp);
                }
                else if (stepTItem.boRcrVoltType || stepTItem.dRcrVoltValue != fDefaultValue)
                {
                    nTemp++;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_RcrVolt, fDefaultValue);
                }

                if (!stepTItem.boRcrCurrType && stepTItem.dRcrCurrValue != fDefaultValue)
                {
                    // Same three-way rule again for current, also without scaling.
                    nTemp++;
                    double dValueTemp = stepTItem.dRcrCurrValue;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_RcrCurr, dValueTemp);
                }
                else if (stepTItem.boRcrCurrType || stepTItem.dRcrCurrValue != fDefaultValue)
                {
                    nTemp++;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_RcrCurr, fDefaultValue);
                }
            }
            // Protection parameters include pulse steps, unlike the record block above.
            if (stepTItem.btStepType != EnumStepType.stCondition &&
                stepTItem.btStepType != EnumStepType.stConditionAdd &&
                stepTItem.btStepType != EnumStepType.stPause &&
                stepTItem.btStepType != EnumStepType.stCycle&&
                stepTItem.btStepType != EnumStepType.stStop)
            {
                // 记录参数辅助记录
                if (!m_dictPrtParam[10])
                {
                    // Keys 10 through 22 of m_dictPrtParam each gate one protection row. A true
                    // entry suppresses that row completely. Each row otherwise follows the same
                    // flag-and-value rule as the record parameters.
                    if (!stepTItem.boPrtCurrUpperType && stepTItem.dPrtCurrUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtCurrUpperValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtCurrUpper, dValueTemp);
                    }
                    else if (stepTItem.boPrtCurrUpperType || stepTItem.dPrtCurrUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtCurrUpper, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[11])
                {
                    if (!stepTItem.boPrtCurrLowerType && stepTItem.dPrtCurrLowerValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtCurrLowerValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtCurrLower, dValueTemp);
                    }
                    else if (stepTItem.boPrtCurrLowerType || stepTItem.dPrtCurrLowerValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtCurrLower, fDefaultValue);
                    }
                }

                if (!m_dictPrtParam[12])
                {
                    if (!stepTItem.boPrtVoltUpperType && stepTItem.dPrtVoltUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtVoltUpperValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtVoltUpper, dValueTemp);
                    }
                    else if (stepTItem.boPrtVoltUpperType || stepTItem.dPrtVoltUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtVoltUpper, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[13])
                {
                    if (!stepTItem.boPrtVoltLowerType && stepTItem.dPrtVoltLowerValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtVoltLowerValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtVoltLower, dValueTemp);
                    }
                    else if (stepTItem.boPrtVoltLowerType || stepTItem.dPrtVoltLowerValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtVoltLower, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[14])
                {
                    if (!stepTItem.boPrtCapUpperType && stepTItem.dPrtCapUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtCapUpperValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtCapUpper, dValueTemp);
                    }
                    else if (stepTItem.boPrtCapUpperType || stepTItem.dPrtCapUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtCapUpper, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[15])
                {
                    if (!stepTItem.boPrtEngUpperType && stepTItem.dPrtEngUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtEngUpperValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtEngUpper, dValueTemp);
                    }
                    else if (stepTItem.boPrtEngUpperType || stepTItem.dPrtEngUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtEngUpper, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[16])
                {
                    if (!stepTItem.boPrtVoltInspectType && stepTItem.dPrtVoltInspectValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtVoltInspectValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtVoltInspect, dValueTemp);
                    }
                    else if (stepTItem.boPrtVoltInspectType || stepTItem.dPrtVoltInspectValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtVoltInspect, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[17])
                {
                    if (!stepTItem.boPrtSingleVoltUpperType && stepTItem.dPrtSingleVoltUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtSingleVoltUpperValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtSingleVoltUpper, dValueTemp);
                    }
                    else if (stepTItem.boPrtSingleVoltUpperType || stepTItem.dPrtSingleVoltUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtSingleVoltUpper, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[18])
                {
                    if (!stepTItem.boPrtSingleVoltLowerType && stepTItem.dPrtSingleVoltLowerValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtSingleVoltLowerValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtSingleVoltLower, dValueTemp);
                    }
                    else if (stepTItem.boPrtSingleVoltLowerType || stepTItem.dPrtSingleVoltLowerValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtSingleVoltLower, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[19])
                {
                    if (!stepTItem.boPrtTemptureUpperType && stepTItem.dPrtTemptureUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtTemptureUpperValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtTemptureUpper, dValueTemp);
                    }
                    else if (stepTItem.boPrtTemptureUpperType || stepTItem.dPrtTemptureUpperValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtTemptureUpper, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[20])
                {
                    if (!stepTItem.boPrtTemptureLowerType && stepTItem.dPrtTemptureLowerValue != fDefaultValue)
                    {
                        nTemp++;
                        double dValueTemp = stepTItem.dPrtTemptureLowerValue;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtTemptureLower, dValueTemp);
                    }
                    else if (stepTItem.boPrtTemptureLowerType || stepTItem.dPrtTemptureLowerValue != fDefaultValue)
                    {
                        nTemp++;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtTemptureLower, fDefaultValue);
                    }
                }
                if (!m_dictPrtParam[21])
                {
                    if (stepTItem.mProfPrtParam.bTelletia_PrtVolProtect == true &&
                        (stepTItem.mProfPrtParam.dTelletia_PrtVolAbs > 0 || stepTItem.mProfPrtParam.dTelletia_PrtVolPerCentage > 0))
                    {
                        // Counted when the voltage-difference protection is on and either the
                        // absolute or the percentage value is positive. Only the absolute field is
                        // stored, so when only the percentage is positive the entry holds the
                        // absolute field as it stands.
                        nTemp++;
                        double dValueTemp = stepTItem.mProfPrtParam.dTelletia_PrtVolAbs;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtVoltDiff, dValueTemp);
                    }
                }

                if (!m_dictPrtParam[22])
                {
                    if (stepTItem.mProfPrtParam.bTelletia_CCPrtCurProtect == true &&
                        (stepTItem.mProfPrtParam.dTelletia_CCPrtCurAbs > 0 || stepTItem.mProfPrtParam.dTelletia_CCPrtCurPerCentage > 0))
                    {
                        // Same rule for the current-difference protection: it needs the flag plus
                        // a positive absolute or percentage value, and only the absolute value is
                        // stored.
                        nTemp++;
                        double dValueTemp = stepTItem.mProfPrtParam.dTelletia_CCPrtCurAbs;
                        AddPrtOrRecParam(EnumStepTPrmPos.ePos_PrtCurrDiff, dValueTemp);
                    }
                }
            }
            // Chamber parameters also apply to pulse steps. Pause steps never get this far because
            // of the early return at the top.
            if (stepTItem.btStepType != EnumStepType.stCondition &&
                stepTItem.btStepType != EnumStepType.stConditionAdd &&
                stepTItem.btStepType != EnumStepType.stCycle &&
                stepTItem.btStepType != EnumStepType.stStop)
            {
                // 记录参数辅助记录
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURE)
                    && stepTItem.mChamberParam.fTempture != 0)
                {
                    // Each chamber item needs both its enable bit and a non-zero value; settling
                    // time and timeout need a value above zero. The third argument is a single-bit
                    // mask that tells AddPrtOrRecParam which chamber field the entry describes.
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.fTempture;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURE);
                }
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTUREUP)
                    && stepTItem.mChamberParam.fTemptureUpper != 0)
                {
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.fTemptureUpper;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTUREUP);
                }
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURELOW)
                    && stepTItem.mChamberParam.fTemptureLower != 0)
                {
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.fTemptureLower;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURELOW);
                }
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITY)
                    && stepTItem.mChamberParam.fHumidity != 0)
                {
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.fHumidity;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITY);
                }
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYUP)
                    && stepTItem.mChamberParam.fHumidityUpper != 0)
                {
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.fHumidityUpper;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYUP);
                }
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYLOW)
                    && stepTItem.mChamberParam.fHumidityLower != 0)
                {
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.fHumidityLower;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYLOW);
                }
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_SETTLEDTIME)
                    && stepTItem.mChamberParam.nSettlingtime > 0)
                {
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.nSettlingtime;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_SETTLEDTIME);
                }
                // This timeout row duplicates the one in the pause branch, so a step of any type
                // that reaches here adds at most one timeout entry.
                if (stepTItem.mChamberParam.IsPosEnableBit((byte)ChamberParamExtInfo.ENUM_CONTROL_MASK_TIMEOUT)
                    && stepTItem.mChamberParam.nTimeOut > 0)
                {
                    nTemp++;
                    double dValueTemp = stepTItem.mChamberParam.nTimeOut;
                    AddPrtOrRecParam(EnumStepTPrmPos.ePos_ChamberParam, dValueTemp, 1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TIMEOUT);
                }
            }
            // Equals the number of AddPrtOrRecParam calls made in this call, not the total length
            // of m_prtAndRecParams.
            return nTemp;
        }
        /// <summary>
        /// 添加新的条目
        /// </summary>
        public void AddPrtOrRecParam(EnumStepTPrmPos dwParamType, double dValue, int nIndex = 0)
        {
            PrtAndRecParam prtAndRecParam = new PrtAndRecParam(0);
            // Line IDs are 1-based and follow append order. On an empty list the first entry gets
            // 1, and the next gets 2.
            prtAndRecParam.dwLineID = m_prtAndRecParams.Count + 1;
            prtAndRecParam.dwParamType = dwParamType;
            prtAndRecParam.dParamValue = dValue;
            // bDefaultType follows a different rule for each category: record parameters, chamber
            // parameters, and everything else (the protection parameters).
            if (dwParamType == EnumStepTPrmPos.ePos_RcrTime || dwParamType == EnumStepTPrmPos.ePos_RcrCurr
                || dwParamType == EnumStepTPrmPos.ePos_RcrVolt)
            {
                // For record parameters a positive value sets bDefaultType to true. Zero or
                // negative values, which can include fDefaultValue itself, set it to false.
                if (dValue > 0)
                {
                    prtAndRecParam.bDefaultType = true;
                }
                else
                {
                    prtAndRecParam.bDefaultType = false;
                }
            }
            else if (dwParamType == EnumStepTPrmPos.ePos_ChamberParam)
            {
                // Chamber parameters use the opposite sign rule. A positive value gives false, and
                // zero or a negative value gives true; for example, a temperature of -10 is
                // flagged true.
                if (dValue > 0)
                {
                    prtAndRecParam.bDefaultType = false;
                }
                else
                {
                    prtAndRecParam.bDefaultType = true;
                }
                // Bits are tested in a fixed order and only the first match is used, so
                // nChamberParam holds exactly one bit. nChamberParamIndex keeps the union of every
                // chamber bit added so far. With nIndex 0, neither field is changed.
                if ((nIndex & (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURE)) == (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURE))
                {
                    prtAndRecParam.nChamberParam = (int)(1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURE);
                    nChamberParamIndex |= (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURE);
                }
                else if ((nIndex & (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTUREUP)) == (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTUREUP))
                {
                    prtAndRecParam.nChamberParam = (int)(1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTUREUP);
                    nChamberParamIndex |= (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTUREUP);
                }
                else if ((nIndex & (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURELOW)) == (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURELOW))
                {
                    prtAndRecParam.nChamberParam = (int)(1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURELOW);
                    nChamberParamIndex |= (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TEMPTURELOW);
                }
                else if ((nIndex & (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITY)) == (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITY))
                {
                    prtAndRecParam.nChamberParam = (int)(1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITY);
                    nChamberParamIndex |= (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITY);
                }
                else if ((nIndex & (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYUP)) == (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYUP))
                {
                    prtAndRecParam.nChamberParam = (int)(1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYUP);
                    nChamberParamIndex |= (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYUP);
                }
                else if ((nIndex & (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYLOW)) == (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYLOW))
                {
                    prtAndRecParam.nChamberParam = (int)(1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYLOW);
                    nChamberParamIndex |= (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_HUMIDITYLOW);
                }
                else if ((nIndex & (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_SETTLEDTIME)) == (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_SETTLEDTIME))
                {
                    prtAndRecParam.nChamberParam = (int)(1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_SETTLEDTIME);
                    nChamberParamIndex |= (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_SETTLEDTIME);
                }
                else if ((nIndex & (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TIMEOUT)) == (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TIMEOUT))
                {
                    prtAndRecParam.nChamberParam = (int)(1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TIMEOUT);
                    nChamberParamIndex |= (1 << (int)ChamberParamExtInfo.ENUM_CONTROL_MASK_TIMEOUT);
                }
            }
            else
            {
                // For protection parameters, only an exact match with fDefaultValue counts as
                // default. That value is what GetPrtAndRecParamNum passes when a type flag is set.
                if (dValue != fDefaultValue)
                {
                    prtAndRecParam.bDefaultType = false;
                }
                else
                {
                    prtAndRecParam.bDefaultType = true;
                }
            }
            // Appending happens after every field is set, so the line ID taken from Count above is
            // unique for each append.
            m_prtAndRecParams.Add(prtAndRecParam);
        }

        public void setSelectTSubItemDftValue()
        {
            // The sub-item list is rebuilt from scratch, so entries from a previously selected
            // step do not remain.
            m_curritemSimple.m_ListSINGLEStep.Clear();
            // The header fields come from the selected row only. The rows after it contribute only
            // their converted entries in the list.
            m_curritemSimple.dwStepID = m_stepTCfg[m_nItemSimpleRow].dwStepID;
            m_curritemSimple.dwLineID = m_stepTCfg[m_nItemSimpleRow].wStepLineID;
            m_curritemSimple.dwStepType = m_stepTCfg[m_nItemSimpleRow].btStepType;
            for (int nRow = m_nItemSimpleRow;
                 nRow < m_stepTCfg.Count;
                 nRow++)
            {
                // Uses the same stop rule as GetEndCondParamNum, so list index i matches
                // end-condition offset i. If the selected row is itself a condition-add row, the
                // list stays empty.
                if (m_stepTCfg[nRow].btStepType == EnumStepType.stConditionAdd)
                {
                    break;
                }
                // Every row in range is added, including rows that GetEndCondParamNum skipped for
                // having no stop condition. This keeps the index-to-offset mapping exact.
                ITEM_VALUE_SINGLE listItem = new ITEM_VALUE_SINGLE(0);
                // SetStepInfoTToListItem fills the fresh item through the ref parameter before it
                // is appended.
                SetStepInfoTToListItem(ref listItem, m_stepTCfg[nRow]);
                m_curritemSimple.m_ListSINGLEStep.Add(listItem);
            }
        }
    }
}
