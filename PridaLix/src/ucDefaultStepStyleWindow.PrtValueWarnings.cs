/*
 * Checks each step's enabled stop conditions against the step's type, its protection limits and
 * its control value, collecting warnings for the step-style window. For every step other than stop
 * and pause, each active condition is matched by its code, with separate rules for time, voltage,
 * SOC, power, rate and current covering the comparison operator and fixed values. Each finding is
 * appended to the caller's list with a 1-based step row, a column and a message built through
 * GetLang. The method then reports whether any finding was added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Returns multLangMng's string for the id; every message below is assembled from these
        /// pieces.
        /// </summary>
        private static string GetLang(EnumLangID langId)
        {
            return multLangMng.GetLangStr(langId);
        }

        /// <summary>
        /// 检查工步截止条件与保护值、工步参数的关系，返回是否存在警告
        /// </summary>
        private bool CheckStepParamValWithPrtValForWarning(StepInfoTS stepInfoTs, TestInfo testInfo, ref List<st_ErrorRcr> vcstrError)
        {
            bool boWarning = false;
            int nStepCount = stepInfoTs.m_vcStep.Count();
            for (int i = 0; i < nStepCount; i++)
            {
                StepInfoT step = stepInfoTs.m_vcStep[i];
                var stepType = step.btStepType;
                // Stop and pause steps are skipped entirely, so none of their conditions are
                // checked.
                if (stepType == EnumStepType.stStop || stepType == EnumStepType.stPause)
                {
                    continue;
                }

                // Six discharge and six charge types; all other types leave both flags false, so
                // rules keyed on these flags do not fire for them.
                bool boDChg = stepType == EnumStepType.stDChgCurr || stepType == EnumStepType.stDChgPower || stepType == EnumStepType.stDChgVolt
                    || stepType == EnumStepType.stDChgRes || stepType == EnumStepType.stDChgCurrVolt || stepType == EnumStepType.stDChgPowerVolt;
                bool boChg = stepType == EnumStepType.stChgCurr || stepType == EnumStepType.stChgPower || stepType == EnumStepType.stChgVolt
                    || stepType == EnumStepType.stChgRes || stepType == EnumStepType.stChgCurrVolt || stepType == EnumStepType.stChgPowerVolt;
                // Rows are numbered from 1. In the default unchecked context the byte cast wraps
                // past 255, so step index 255 is reported as row 0.
                byte btRow = (byte)(i + 1);
                string strHead = GetLang(EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " " + GetLang(EnumLangID.BuildTest_NoStep);

                for (int l = 0; l < step.m_vcStopParamS.m_vcStopCondParam.Length; l++)
                {
                    var cond = step.m_vcStopParamS.m_vcStopCondParam[l];
                    // A condition is checked only when it is present and its enable bit is set;
                    // stConditionAdd steps are skipped here.
                    if (cond == null || !step.IsEnableStopCondPrmBit(l) || stepType == EnumStepType.stStop || stepType == EnumStepType.stConditionAdd)
                    {
                        continue;
                    }

                    var endCond = cond.endCond;
                    var dValue = cond.endCondValue;
                    // m_bEndCondValueType false means a fixed number; the value comparisons below
                    // are skipped otherwise.
                    bool boFixedVal = !cond.m_bEndCondValueType;
                    // Operators outside the less and greater families, such as equality, leave
                    // both flags false. Most operator checks then warn, and value checks that need
                    // a direction are skipped.
                    bool boLess = cond.endCondOp == EnumCndStep_Operator.CMP_LESS || cond.endCondOp == EnumCndStep_Operator.CMP_LESS_EQUEL;
                    bool boLarge = cond.endCondOp == EnumCndStep_Operator.CMP_LARGE || cond.endCondOp == EnumCndStep_Operator.CMP_LARGE_EQUEL;

                    //时间
                    if (endCond == 3u && !boLarge)
                    {
                        // A time cutoff must use greater. Operator problems are reported at column
                        // 6 with type 2, and value problems at column 7.
                        vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 6,
                            strError = strHead + " " + GetLang(EnumLangID.Include_Unit_Time) + GetLang(EnumLangID.Include_StepDF_CutOPLogical) });
                        boWarning = true;
                    }

                    //电压
                    if (endCond == 1u)
                    {
                        // Discharge steps need a less operator on voltage and charge steps a
                        // greater one.
                        if ((boDChg && !boLess) || (boChg && !boLarge))
                        {
                            vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 6,
                                strError = strHead + " " + GetLang(EnumLangID.Include_Unit_Volt) + GetLang(EnumLangID.Include_StepDF_CutOPLogical) });
                            boWarning = true;
                        }
                        // With the right operator and a fixed value, the cutoff must lie strictly
                        // inside the voltage protection band. Each limit is used only when its
                        // type flag is false and it differs from fDefaultValue. Example: a charge
                        // step stopping at 4.25 with an upper limit of 4.2 gives 4.25 >= 4.2 and
                        // warns.
                        if (((boDChg && boLess) || (boChg && boLarge)) && boFixedVal)
                        {
                            if (!step.boPrtVoltUpperType && step.dPrtVoltUpperValue != fDefaultValue && dValue >= step.dPrtVoltUpperValue)
                            {
                                vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 7,
                                    strError = strHead + GetLang(EnumLangID.BuildTest_PrtVoltUper) + GetLang(EnumLangID.Include_StepDF_ShoudldGre) + GetLang(EnumLangID.Include_StepPrmt_CndStopVolt) });
                                boWarning = true;
                            }
                            if (!step.boPrtVoltLowerType && step.dPrtVoltLowerValue != fDefaultValue && dValue <= step.dPrtVoltLowerValue)
                            {
                                vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 7,
                                    strError = strHead + GetLang(EnumLangID.BuildTest_PrtVoltLower) + GetLang(EnumLangID.Include_StepDF_ShoudldLess) + GetLang(EnumLangID.Include_StepPrmt_CndStopVolt) });
                                boWarning = true;
                            }
                        }
                    }

                    //SOC
                    if ((endCond == 14u || endCond == 15u) && boFixedVal && dValue < 0d)
                    {
                        // Codes 14 and 15 are both treated as SOC; a fixed negative value warns,
                        // while zero passes.
                        vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 7,
                            strError = strHead + GetLang(EnumLangID.BuildTest_CutCon) + " SOC" + GetLang(EnumLangID.Include_StepDF_NotLessthan) + "0" });
                        boWarning = true;
                    }

                    //功率
                    if (endCond == 8u)
                    {
                        // Power sign follows direction: a fixed discharge cutoff must be below 0
                        // and a charge cutoff above 0. For example -50 passes on discharge, while
                        // 0 warns on both.
                        if (boDChg && boFixedVal && dValue >= 0d)
                        {
                            vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 7,
                                strError = strHead + GetLang(EnumLangID.BuildTest_CutCon) + " " + GetLang(EnumLangID.Include_Unit_Power) + GetLang(EnumLangID.Include_StepDF_NotGreEuql) + "0" });
                            boWarning = true;
                        }
                        if (boChg && boFixedVal && dValue <= 0d)
                        {
                            vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 7,
                                strError = strHead + GetLang(EnumLangID.BuildTest_CutCon) + " " + GetLang(EnumLangID.Include_Unit_Power) + GetLang(EnumLangID.Include_StepDF_NotLessEqualZero) });
                            boWarning = true;
                        }

                        // The operator rule depends on the step type. The first group needs
                        // greater, the charge voltage-limited group needs less, and the remaining
                        // types, such as stChgPower and stDChgPower, get no operator check.
                        bool boWrongOp = false;
                        if (stepType == EnumStepType.stChgCurr || stepType == EnumStepType.stDChgCurr || stepType == EnumStepType.stDChgVolt
                            || stepType == EnumStepType.stDChgRes || stepType == EnumStepType.stDChgCurrVolt || stepType == EnumStepType.stDChgPowerVolt)
                        {
                            boWrongOp = !boLarge;
                        }
                        else if (stepType == EnumStepType.stChgVolt || stepType == EnumStepType.stChgCurrVolt || stepType == EnumStepType.stChgPowerVolt)
                        {
                            boWrongOp = !boLess;
                        }
                        if (boWrongOp)
                        {
                            vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 6,
                                strError = strHead + " " + GetLang(EnumLangID.Include_Unit_Power) + GetLang(EnumLangID.Include_StepDF_CutOPLogical) });
                            boWarning = true;
                        }

                        // When a ChgPowerVolt step uses less or a DChgPowerVolt step uses greater,
                        // a fixed control power must exceed the cutoff's magnitude. Example:
                        // control 100 and cutoff -120 give 100 <= 120, which records a type 1
                        // entry at column 4.
                        bool boPowerLimit = (stepType == EnumStepType.stChgPowerVolt && boLess) || (stepType == EnumStepType.stDChgPowerVolt && boLarge);
                        if (boPowerLimit && !step.boCtlParamValType && boFixedVal && step.dCtlParamValue <= Math.Abs(dValue))
                        {
                            vcstrError.Add(new st_ErrorRcr { strErrType = 1, strStepRow = btRow, strStepCol = 4,
                                strError = strHead + GetLang(EnumLangID.BuildTest_StepPrmt) + GetLang(EnumLangID.Include_Unit_Power) + GetLang(EnumLangID.Include_StepDF_ShoudldGre) + GetLang(EnumLangID.Arb_Header_StepLimit) });
                            boWarning = true;
                        }
                    }

                    //静态/动态速率
                    if (endCond == 12u || endCond == 11u)
                    {
                        // Rate codes 11 (static) and 12 (dynamic) share these rules. Most charge
                        // and discharge types need less, stDChgPower needs greater, and stChgCurr
                        // and stDChgCurr get no operator check.
                        bool boRateOpErr = false;
                        if (stepType == EnumStepType.stChgVolt || stepType == EnumStepType.stChgCurrVolt || stepType == EnumStepType.stChgPower
                            || stepType == EnumStepType.stChgPowerVolt || stepType == EnumStepType.stDChgVolt || stepType == EnumStepType.stDChgCurrVolt
                            || stepType == EnumStepType.stDChgPowerVolt || stepType == EnumStepType.stDChgRes || stepType == EnumStepType.stChgRes)
                        {
                            boRateOpErr = !boLess;
                        }
                        else if (stepType == EnumStepType.stDChgPower)
                        {
                            boRateOpErr = !boLarge;
                        }
                        if (boRateOpErr)
                        {
                            string strRate = endCond == 11u ? GetLang(EnumLangID.Include_eUnit_RateStatic) : GetLang(EnumLangID.Include_eUnit_RateDynamic);
                            vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 6,
                                strError = strHead + " " + strRate + GetLang(EnumLangID.Include_StepDF_CutOPLogical) });
                            boWarning = true;
                        }
                        // A fixed rate must be above zero whatever the step type; the message
                        // names both rate kinds.
                        if (boFixedVal && dValue <= 0d)
                        {
                            vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 7,
                                strError = strHead + GetLang(EnumLangID.BuildTest_CutCon) + " " + GetLang(EnumLangID.Include_eUnit_RateStatic) + GetLang(EnumLangID.Include_eUnit_RateDynamic) + GetLang(EnumLangID.Include_StepDF_NotLessEqualZero) });
                            boWarning = true;
                        }
                    }

                    //电流
                    if (endCond == 2u)
                    {
                        // boChgSub covers every charge type except stChgCurr; boCurrGroup adds the
                        // voltage, current-voltage, power-voltage and resistance discharge types.
                        bool boChgSub = stepType == EnumStepType.stChgVolt || stepType == EnumStepType.stChgCurrVolt || stepType == EnumStepType.stChgPower
                            || stepType == EnumStepType.stChgPowerVolt || stepType == EnumStepType.stChgRes;
                        bool boCurrGroup = boChgSub || stepType == EnumStepType.stDChgVolt || stepType == EnumStepType.stDChgCurrVolt
                            || stepType == EnumStepType.stDChgPowerVolt || stepType == EnumStepType.stDChgRes;

                        // These charge types must stop on current with a less operator.
                        if (boChgSub && !boLess)
                        {
                            vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 6,
                                strError = strHead + " " + GetLang(EnumLangID.Include_Unit_Curr) + GetLang(EnumLangID.Include_StepDF_CutOPLogical) });
                            boWarning = true;
                        }

                        // The protection-band check runs for the group with a fixed less cutoff,
                        // or for stDChgPower with a fixed greater cutoff; other types skip it.
                        bool boCheckPrtCurr = boCurrGroup ? (boLess && boFixedVal) : (stepType == EnumStepType.stDChgPower && boFixedVal && boLarge);
                        if (boCheckPrtCurr)
                        {
                            // Magnitudes are compared so that signed charge and discharge values
                            // share one rule. Example: a cutoff of -5 against an upper limit of 4
                            // gives 5 >= 4 and warns.
                            if (!step.boPrtCurrUpperType && step.dPrtCurrUpperValue != fDefaultValue && Math.Abs(dValue) >= Math.Abs(step.dPrtCurrUpperValue))
                            {
                                vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 7,
                                    strError = strHead + GetLang(EnumLangID.BuildTest_PrtCurrUper) + GetLang(EnumLangID.Include_StepDF_ShoudldGre) + GetLang(EnumLangID.Include_StepPrmt_CndStopCurr) });
                                boWarning = true;
                            }
                            if (!step.boPrtCurrLowerType && step.dPrtCurrLowerValue != fDefaultValue && Math.Abs(dValue) <= Math.Abs(step.dPrtCurrLowerValue))
                            {
                                vcstrError.Add(new st_ErrorRcr { strErrType = 2, strStepRow = btRow, strStepCol = 7,
                                    strError = strHead + GetLang(EnumLangID.BuildTest_PrtCurrLower) + GetLang(EnumLangID.Include_StepDF_ShoudldLess) + GetLang(EnumLangID.Include_StepPrmt_CndStopCurr) });
                                boWarning = true;
                            }
                        }

                        // Applies to current-with-voltage steps with a fixed control value and
                        // neither control bit 5 nor bit 6 enabled. For these, the control current
                        // must exceed the magnitude of a fixed less cutoff, and a failure is a
                        // type 1 entry at column 4.
                        if ((stepType == EnumStepType.stChgCurrVolt || stepType == EnumStepType.stDChgCurrVolt)
                            && !step.boCtlParamValType && !step.IsEnableCtrlPrmBit(5) && !step.IsEnableCtrlPrmBit(6)
                            && boFixedVal && boLess && step.dCtlParamValue <= Math.Abs(dValue))
                        {
                            vcstrError.Add(new st_ErrorRcr { strErrType = 1, strStepRow = btRow, strStepCol = 4,
                                strError = strHead + GetLang(EnumLangID.BuildTest_StepPrmt) + GetLang(EnumLangID.Include_Unit_Curr) + GetLang(EnumLangID.Include_StepDF_ShoudldGre) + GetLang(EnumLangID.Include_StepPrmt_CndStopCurr) });
                            boWarning = true;
                        }
                    }
                }
            }
            // True when at least one entry was appended. Entries already in vcstrError are kept,
            // and the list is never cleared here.
            return boWarning;
        }
    }
}
