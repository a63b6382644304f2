/*
 * Checks an edited charge/discharge step program against protection limits, channel ranges,
 * stop-condition rules and climate-chamber settings, and collects localized messages that point at
 * the step at fault. A single private method of the partial user control walks the steps in order.
 * For each step it runs independent blocks keyed on the step type, then the step's stop
 * conditions, then its recording interval, limit pairs and chamber settings. It only reads shared
 * state: the channel's maximum current and voltage and the parameter-name list on mainForm, plus
 * this control's fDefaultValue, fChgMaxVolt and multLangMng. A flag set inside the loop defers one
 * test-level capacity check until every step has been examined.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using OfficeOpenXml;

namespace PridaLix
{
    #region ucDefaultStepStyleWindow
    public partial class ucDefaultStepStyleWindow : UserControl
    {

        /// <summary>
        /// Validates every step of the program and appends one st_ErrorRcr per failed check to
        /// vcstrError, which is only added to and never cleared here. The result is false when any
        /// check sets bRet to false. Checks that set bRet to true still add their message, so they
        /// warn without making the program invalid. An empty step list adds nothing and returns
        /// true.
        /// </summary>
        private bool CheckStepParamValWithPrtVal(StepInfoTS stepInfoTs, TestInfo testInfo, ref List<st_ErrorRcr> vcstrError)
        {
            // Starts true. Every later assignment either clears it or ANDs it with true, so once a
            // hard check clears it nothing in the method can set it back before the return.
            Boolean bRet = true;
            // The loop bound is captured before the loop, so steps are visited by index from 0 to
            // iStepCnt - 1 and each index is read exactly once.
            int iStepCnt = 0;
            // Count() is the LINQ extension over m_vcStep, while the loop body reads m_vcStep[i],
            // so the collection is used both as an enumerable and as an indexable list.
            iStepCnt = stepInfoTs.m_vcStep.Count();
            // Set inside the loop only by power-limit current steps and by device stop conditions,
            // and never reset. It is read only after the loop, so a missing test capacity produces
            // a single message however many steps need it.
            Boolean boReport = false;
            // Read once from mainForm. Only the pulse-count stop-condition check uses it, to turn
            // an endCondOtherID that falls inside the list into a variable ID through
            // gGetVarIDByParamName.
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
            // Index i is zero-based, but every message and every strStepRow show i + 1, so the
            // third entry of m_vcStep is reported as step 3.
            for (int i = 0; i < iStepCnt; i++)
            {
                // Every check in this iteration reads this one step, and no block below assigns to
                // its fields. The blocks are separate if statements rather than an else-if chain,
                // so a step whose type matches several of them is checked by each in turn and can
                // add several messages.
                StepInfoT stepInfo = stepInfoTs.m_vcStep[i];

                // Only simulation steps reach this check. The CRC, the file name and the mode are
                // tested in one condition, so the step adds at most one message whichever of them
                // fails.
                if (stepInfo.btStepType == EnumStepType.stSim)
                {
                    // The simulation file name is a fixed-size byte buffer decoded with the system
                    // default code page. The trailing NUL padding is trimmed so that an
                    // all-padding name counts as empty.
                    string sFileName = System.Text.Encoding.Default.GetString(stepInfo.vcSimFileName);
                    // Trim removes NUL characters from both ends of the decoded text, so padding
                    // before the name is dropped too. A NUL in the middle of the name stays and
                    // keeps the string non-empty.
                    sFileName = sFileName.Trim(("\0").ToCharArray());
                    // btSimMode is compared with < 0. If it is a byte, as its prefix suggests,
                    // this part never fires, so only the CRC and the file name can flag the step.
                    if (stepInfo.dwSIMCRC <= 0
                       || sFileName.Equals("")
                       || stepInfo.btSimMode < 0)
                    {
                        // Each failure in this method builds a new st_ErrorRcr the same way: type
                        // 1, the 1-based step number in strStepRow, a column code in strStepCol,
                        // and a message joined from localized strings. The record is then appended
                        // to the caller's list.
                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                        // strErrType is 1 for every record this method creates, for hard failures
                        // and warnings alike, so the type does not mark which records cleared
                        // bRet.
                        st_Err.strErrType = (byte)1;
                        // The step number is cast to a byte for strStepRow. The test-level message
                        // after the loop uses row 0 instead.
                        st_Err.strStepRow = (byte)(i + 1);
                        // Column 4 is used by every control-parameter check and by every
                        // protection-limit range check in the step-type blocks.
                        st_Err.strStepCol = (byte)4;
                        // GetLangStr is called once per fragment. Apart from the spaces around the
                        // step number, the fragments are joined with no separator, so any spacing
                        // between the trailing texts comes from the localized strings themselves.
                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                          + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepPrmt_PrmtNotNull);
                        // Clearing bRet makes this a hard failure: the method returns false even
                        // if every other step passes.
                        bRet = false;
                        // Records are appended in the order the checks run. Within one step the
                        // list follows the order of the blocks in this loop, and steps appear in
                        // ascending order.
                        vcstrError.Add(st_Err);
                    }
                }

                // Pulse steps need both a pulse count and a cycle. These are the only pulse fields
                // examined here, and pulse steps are excluded from the recording-interval,
                // limit-pair and chamber checks at the end of the loop.
                if (stepInfo.btStepType == EnumStepType.stPulse)
                {
                    // Either field at zero or below is enough: a count of 10 with a cycle of 0
                    // fails, as does a count of 0 with a cycle of 100. Both cases produce the same
                    // single message.
                    if (stepInfo.stPulsePrm.dwPulseCount <= 0 || stepInfo.stPulsePrm.dwCycle <= 0)
                    {
                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                        st_Err.strErrType = (byte)1;
                        st_Err.strStepRow = (byte)(i + 1);
                        st_Err.strStepCol = (byte)4;
                        // The message reuses the not-null parameter text of the simulation check,
                        // so the two failures read alike and differ only in the step number.
                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                          + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepPrmt_PrmtNotNull);
                        bRet = false;
                        vcstrError.Add(st_Err);

                    }
                }
                // Resistance-measure steps are checked here only for a non-zero first pulse width.
                // No other DCR field is examined for them anywhere in this method.
                if (stepInfo.btStepType == EnumStepType.stMeasureRes)
                {
                    // The first DCR pulse width is rejected only when both its seconds and
                    // nanoseconds parts are zero.
                    if (stepInfo.stDCRPrm.tmDCRPulse1.dwS <= 0u && stepInfo.stDCRPrm.tmDCRPulse1.dwNS <= 0u)
                    {
                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                        st_Err.strErrType = (byte)1;
                        st_Err.strStepRow = (byte)(i + 1);
                        st_Err.strStepCol = (byte)4;
                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                         + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepPrmt_PrmtNotNull);
                        // A zero first pulse width is a hard failure, the same as a missing
                        // simulation file.
                        bRet = false;
                        vcstrError.Add(st_Err);

                    }
                }
                // Cyclic-scan steps are checked twice in this iteration: here for the scan-speed
                // count, and again further down for the scan voltages in charge mode. One step can
                // therefore add two messages.
                if (stepInfo.btStepType == EnumStepType.stCycVolt)
                {
                    // Only the number of scan speeds is tested here, not the speeds themselves. A
                    // count of zero triggers the message, and any positive count passes.
                    if (stepInfo.stCVPrm.uScanSpeedCnt <= 0u)
                    {
                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                        st_Err.strErrType = (byte)1;
                        st_Err.strStepRow = (byte)(i + 1);
                        st_Err.strStepCol = (byte)4;
                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                         + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepPrmt_PrmtNotNull);
                        bRet = false;
                        vcstrError.Add(st_Err);
                    }
                }
                // 恒流充放
                if (stepInfo.btStepType == EnumStepType.stChgCurr || stepInfo.btStepType == EnumStepType.stDChgCurr
                    || stepInfo.btStepType == EnumStepType.stChgCurrVolt || stepInfo.btStepType == EnumStepType.stDChgCurrVolt)
                {
                    // When the control value is a percentage (true), none of the checks in this
                    // block run, including the positivity check.
                    if (stepInfo.boCtlParamValType == false) //当控制参数为实际值时与控制参数进行比较
                    {
                        // A value of zero or below is reported, but the block does not stop there.
                        // The protection-limit comparisons below still run, so a value of 0 with a
                        // lower current limit of -2 adds a second message, because 0 is not
                        // greater than 2.
                        if (stepInfo.dCtlParamValue <= 0)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            // This positivity check, and the others on control and voltage values,
                            // use the ConPrmtZero text. The simulation, pulse, DCR and scan-speed
                            // checks above use PrmtNotNull instead.
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ConPrmtZero);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                        // Without a power-limit bit the control value is a current and is compared
                        // directly. With either bit set it is first converted through the
                        // specified capacity.
                        if (stepInfo.IsEnableCtrlPrmBit((int)Type_CtrlPrmbit.CTRL_LIMIT_PWR1) == false
                             && stepInfo.IsEnableCtrlPrmBit((int)Type_CtrlPrmbit.CTRL_LIMIT_PWR2) == false)
                        {
                            // fDefaultValue marks a limit that has not been set, and a limit given
                            // as a percentage (type true) is skipped. This pattern gates every
                            // protection-limit comparison below. The control value must stay
                            // strictly below the upper current limit.
                            if (stepInfo.boPrtCurrUpperType == false && stepInfo.dPrtCurrUpperValue != fDefaultValue)
                            {
                                // Equality fails as well: a control current of 5 with an upper
                                // current limit of 5 is rejected, while 4.9 passes.
                                if (stepInfo.dCtlParamValue >= stepInfo.dPrtCurrUpperValue)
                                {
                                    st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                    st_Err.strErrType = (byte)1;
                                    st_Err.strStepRow = (byte)(i + 1);
                                    st_Err.strStepCol = (byte)4;
                                    st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtCurrUper) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre)
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_StepPrmt);
                                    // Reaching the upper current limit is a hard failure.
                                    bRet = false;
                                    vcstrError.Add(st_Err);
                                }
                            }
                            // This is gated like the upper comparison but independently of it. It
                            // runs for an absolute lower limit that has been set, whether or not
                            // the upper limit is set.
                            if (stepInfo.boPrtCurrLowerType == false && stepInfo.dPrtCurrLowerValue != fDefaultValue)
                            {
                                // The lower limit is compared by magnitude, so a negative lower
                                // current limit of -2 requires a control value greater than 2.
                                if (stepInfo.dCtlParamValue <= Math.Abs(stepInfo.dPrtCurrLowerValue))
                                {
                                    st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                    st_Err.strErrType = (byte)1;
                                    st_Err.strStepRow = (byte)(i + 1);
                                    st_Err.strStepCol = (byte)4;
                                    st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtCurrLower) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldLess)
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_StepPrmt);
                                    bRet = false;
                                    vcstrError.Add(st_Err);
                                }
                            }
                        }
                        else
                        {
                            // Reached only when at least one power-limit bit is set. The control
                            // value is then converted through the test capacity before it is
                            // compared, instead of being used as a current.
                            if (stepInfo.IsEnableCtrlPrmBit((int)Type_CtrlPrmbit.CTRL_LIMIT_PWR1)
                                || stepInfo.IsEnableCtrlPrmBit((int)Type_CtrlPrmbit.CTRL_LIMIT_PWR2))
                            {
                                // In power-limit mode the control value is scaled by the specified
                                // capacity, divided by 3600, so it can be compared against the
                                // current limits. For example, fSpecCap 7200 and dCtlParamValue
                                // 0.5 give 7200 / 3600 × 0.5 = 1.0. boReport is set so that a
                                // missing capacity is reported once, after the loop.
                                float curr = (Single)(testInfo.fSpecCap / 3600.0 * stepInfo.dCtlParamValue);
                                // The flag is raised for every power-limit step, whether or not
                                // any current limit is set, so such a step always requires a
                                // positive fSpecCap after the loop.
                                boReport = true;

                                // Same gate as the direct-current branch: only an absolute upper
                                // current limit that has been set is compared.
                                if (stepInfo.boPrtCurrUpperType == false && stepInfo.dPrtCurrUpperValue != fDefaultValue)
                                {
                                    // The scaled current is compared, not dCtlParamValue. With
                                    // fSpecCap 3600 and a control value of 2, the current is 2.0,
                                    // so an upper limit of 2 rejects it and an upper limit of 2.5
                                    // accepts it.
                                    if (curr >= stepInfo.dPrtCurrUpperValue)
                                    {
                                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                        st_Err.strErrType = (byte)1;
                                        st_Err.strStepRow = (byte)(i + 1);
                                        st_Err.strStepCol = (byte)4;
                                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtCurrUper) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre)
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_StepPrmt);
                                        bRet = false;
                                        vcstrError.Add(st_Err);
                                    }
                                }
                                if (stepInfo.boPrtCurrLowerType == false && stepInfo.dPrtCurrLowerValue != fDefaultValue)
                                {
                                    // The lower limit is again compared by magnitude. With
                                    // fSpecCap 3600, a control value of 1 and a lower limit of -1,
                                    // the scaled current 1.0 is not above 1, so the step is
                                    // rejected.
                                    if (curr <= Math.Abs(stepInfo.dPrtCurrLowerValue))
                                    {
                                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                        st_Err.strErrType = (byte)1;
                                        // The scaled-current failures are reported in column 4,
                                        // the same column as the unscaled checks on the control
                                        // value.
                                        st_Err.strStepRow = (byte)(i + 1);
                                        st_Err.strStepCol = (byte)4;
                                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                         + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                                         + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtCurrLower) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldLess)
                                                         + multLangMng.GetLangStr((int)EnumLangID.BuildTest_StepPrmt);
                                        bRet = false;
                                        vcstrError.Add(st_Err);
                                    }
                                }
                            }
                        }
                    }
                }
                // R
                if (stepInfo.btStepType == EnumStepType.stDChgRes || stepInfo.btStepType == EnumStepType.stChgRes)
                {
                    // Resistance charge and discharge steps get only the positivity check on an
                    // absolute control value. When the value is a percentage the whole condition
                    // is false and nothing is reported.
                    if (stepInfo.boCtlParamValType == false && stepInfo.dCtlParamValue <= 0)
                    {
                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                        st_Err.strErrType = (byte)1;
                        st_Err.strStepRow = (byte)(i + 1);
                        st_Err.strStepCol = (byte)4;
                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                        + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ConPrmtZero);
                        bRet = false;
                        vcstrError.Add(st_Err);
                    }
                }
                // 恒功率充放
                if (stepInfo.btStepType == EnumStepType.stChgPower || stepInfo.btStepType == EnumStepType.stDChgPower
                    || stepInfo.btStepType == EnumStepType.stChgPowerVolt || stepInfo.btStepType == EnumStepType.stDChgPowerVolt)
                {
                    // Power-type steps, including the power-then-voltage variants, run this block.
                    // When the control value is a percentage (true), none of it runs.
                    if (stepInfo.boCtlParamValType == false) // 控制参数为百分比时，无须检查
                    {
                        // Zero or below is reported. The range test below cannot also fire for
                        // such a value, because an absolute value is never below zero or below a
                        // negative number.
                        if (stepInfo.dCtlParamValue <= 0)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ConPrmtZero);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                        // 恒功功率量程
                        if (Math.Abs(mainForm.fChlRangeMaxCurr * mainForm.fChlRangeMaxVolt) < stepInfo.dCtlParamValue)
                        {
                            // The power ceiling is the channel's maximum current times its maximum
                            // voltage. With 10 A and 5 V the ceiling is 50, so 50 passes and 50.1
                            // is rejected.
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                            + multLangMng.GetLangStr((int)EnumLangID.Include_StepPrmt_CndPower) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                            // Exceeding the channel's power range is a hard failure, reported with
                            // the power condition text and the greater-than-range text.
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                }
                // Steps that end at a voltage after a current or power phase also carry a separate
                // voltage value, dCtlVoltValue, with its own type flag boCtlVoltValType. This
                // block checks that value, in addition to the current or power block above.
                if (stepInfo.btStepType == EnumStepType.stChgCurrVolt || stepInfo.btStepType == EnumStepType.stDChgCurrVolt
                    || stepInfo.btStepType == EnumStepType.stChgPowerVolt || stepInfo.btStepType == EnumStepType.stDChgPowerVolt)
                {
                    // The voltage limit of current-then-voltage and power-then-voltage steps is
                    // checked against the voltage protection limits and the charge voltage range.
                    if (stepInfo.boCtlVoltValType == false)// 控制参数为百分比时，无须检查
                    {
                        // The voltage value must be positive. As in the other blocks, a failure
                        // here does not skip the limit and range checks that follow.
                        if (stepInfo.dCtlVoltValue <= 0)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ConPrmtZero);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                        // 保护值检查
                        if (stepInfo.boPrtVoltUpperType == false && stepInfo.dPrtVoltUpperValue != fDefaultValue)
                        {
                            // Reaching the upper voltage limit exactly is rejected: a voltage
                            // value of 4.2 with an upper limit of 4.2 fails, while 4.19 passes.
                            if (stepInfo.dCtlVoltValue >= stepInfo.dPrtVoltUpperValue)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)4;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltUper)
                                                + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_StepPrmt);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                        // Checked independently of the upper limit, so either limit or both can
                        // fail for the same step.
                        if (stepInfo.boPrtVoltLowerType == false && stepInfo.dPrtVoltLowerValue != fDefaultValue)
                        {
                            // Unlike the current lower limit, the voltage lower limit keeps its
                            // sign. A voltage value of 2.5 with a lower limit of 2.5 fails, and
                            // any positive value passes a negative lower limit.
                            if (stepInfo.dCtlVoltValue <= stepInfo.dPrtVoltLowerValue)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)4;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                 + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltLower)
                                                 + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldLess) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_StepPrmt);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                        // 充电电压量程
                        if (fChgMaxVolt > 0 && fChgMaxVolt < stepInfo.dCtlVoltValue)
                        {
                            // fChgMaxVolt is a field of this control, not of mainForm. A value of
                            // zero or below turns this range check off. Otherwise only a voltage
                            // strictly above it fails, so 4.2 against 4.2 passes.
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                            + multLangMng.GetLangStr((int)EnumLangID.Include_StepPrmt_CndVolt) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                }

                // 恒压充放
                if (stepInfo.btStepType == EnumStepType.stChgVolt || stepInfo.btStepType == EnumStepType.stDChgVolt)
                {
                    // Constant-voltage steps keep their target voltage in dCtlParamValue rather
                    // than dCtlVoltValue. They run the same positivity, protection-limit and range
                    // checks as the block above against it, and a percentage value skips them all.
                    if (stepInfo.boCtlParamValType == false) // 控制参数为百分比时，无须检查
                    {
                        if (stepInfo.dCtlParamValue <= 0)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ConPrmtZero);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                        // 保护值检查
                        if (stepInfo.boPrtVoltUpperType == false && stepInfo.dPrtVoltUpperValue != fDefaultValue)
                        {
                            // Same strict rule as before: the target voltage must stay below the
                            // upper voltage limit, so equality fails.
                            if (stepInfo.dCtlParamValue >= stepInfo.dPrtVoltUpperValue)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)4;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltUper)
                                                + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_StepPrmt);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                        if (stepInfo.boPrtVoltLowerType == false && stepInfo.dPrtVoltLowerValue != fDefaultValue)
                        {
                            // A target voltage equal to the lower voltage limit fails, for example
                            // 3.0 against 3.0. A lower target fails as well.
                            if (stepInfo.dCtlParamValue <= stepInfo.dPrtVoltLowerValue)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)4;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                 + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltLower)
                                                 + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldLess) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_StepPrmt);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                        // 充电电压量程
                        if (fChgMaxVolt > 0 && fChgMaxVolt < stepInfo.dCtlParamValue)
                        {
                            // The range check against fChgMaxVolt applies to discharge
                            // constant-voltage steps too, because this block covers both step
                            // types.
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                            + multLangMng.GetLangStr((int)EnumLangID.Include_StepPrmt_CndVolt) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                }
                // 循环扫描充放
                if (stepInfo.btStepType == EnumStepType.stCycVolt)
                {
                    // Only the charge mode of a cyclic voltammetry scan checks its limits. The
                    // upper scan voltage must be positive and strictly above the lower.
                    if (stepInfo.IsEnableCtrlPrmBit((int)Type_CtrlPrmbit.CTRL_LIMIT_CURR2)) // 充电模式
                    {
                        // Both voltages come from stCVPrm. An upper voltage of 4 with a lower
                        // voltage of 4 fails, and so does an upper voltage of 0 whatever the lower
                        // value is.
                        if (stepInfo.stCVPrm.fVoltUpper <= 0 ||
                            stepInfo.stCVPrm.fVoltUpper <= stepInfo.stCVPrm.fVoltLower)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                           + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CVParamError);
                            // A bad pair of scan voltages is a hard failure, with its own CV
                            // parameter message.
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                }
                // 除了Stop以外的电压 电流上下限值的检查
                if (stepInfo.btStepType != EnumStepType.stStop && stepInfo.btStepType != EnumStepType.stPause)
                {
                    // This range block excludes stop and pause steps, while the block at the end
                    // of the loop excludes pulse and cycle steps instead. Pulse and cycle steps
                    // are therefore still checked here, and stop and pause steps are still checked
                    // there.
                    if (stepInfo.boPrtCurrUpperType == false && stepInfo.dPrtCurrUpperValue != fDefaultValue)
                    {
                        // The upper current limit must stay below 110% of the channel's maximum
                        // current. For example, a 10 A channel rejects 11 A or more.
                        if (mainForm.fChlRangeMaxCurr * 1.1 <= stepInfo.dPrtCurrUpperValue)
                        {
                            // Only the upper current limit is bounded by the channel range. The
                            // lower current limit gets no range check in this block.
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtCurrUper) + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                    // The two branches below differ only in the factor applied to the channel's
                    // voltage range. The message is the same either way.
                    if (stepInfo.boPrtVoltUpperType == false && stepInfo.dPrtVoltUpperValue != fDefaultValue)
                    {
                        // Channels below 10 V accept upper voltage limits up to 110% of their
                        // range. Channels of 10 V or more accept up to 150%, so a 10 V channel
                        // rejects 15 V or more.
                        if (mainForm.fChlRangeMaxVolt < 10)
                        {
                            // Example for this branch: a 5 V channel gives a bound of 5.5, so an
                            // upper voltage limit of 5.4 passes and 5.5 fails.
                            if (mainForm.fChlRangeMaxVolt * 1.1f <= stepInfo.dPrtVoltUpperValue)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)4;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                           + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltUper) + " "
                                           + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                        else
                        {
                            // Example for this branch: a 20 V channel gives a bound of 30, so an
                            // upper voltage limit of 29.9 passes and 30 fails. A channel of
                            // exactly 10 V already uses this branch.
                            if (mainForm.fChlRangeMaxVolt * 1.5f <= stepInfo.dPrtVoltUpperValue)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)4;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                          + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltUper) + " "
                                          + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                    }
                    // Only negative lower voltage limits are bounded here. A positive lower limit
                    // gets no range check in this block.
                    if (stepInfo.boPrtVoltLowerType == false && stepInfo.dPrtVoltLowerValue != fDefaultValue)
                    {
                        // A negative lower voltage limit is accepted down to -5; a value of -5.1
                        // is rejected.
                        if (stepInfo.dPrtVoltLowerValue < 0 && Math.Abs(stepInfo.dPrtVoltLowerValue)>5)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)4;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltLower) + " "
                                                + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                            // An out-of-range negative lower voltage limit is a hard failure. It
                            // is reported with the same greater-than-range text as the upper
                            // limits.
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                    
                }



                // 截止条件上下限值检查
                if (stepInfo.btStepType != EnumStepType.stStop && stepInfo.btStepType != EnumStepType.stPause)
                {
                    // Each stop-condition slot is visited by index. j is both the array index and
                    // the bit position passed to IsEnableStopCondPrmBit, so slot j is enabled by
                    // bit j.
                    for (int j = 0; j < stepInfo.m_vcStopParamS.m_vcStopCondParam.Length; j++)
                    {
                        // A null slot is skipped before its enable bit is read, so empty slots
                        // never add messages even when their bit is set.
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j] == null) continue;

                        // Null entries and stop conditions whose enable bit is clear are skipped,
                        // as is every condition of a conditional-add step.
                        if (stepInfo.IsEnableStopCondPrmBit(j) == false) continue;

                        // A conditional-add step therefore adds no stop-condition messages. It
                        // also never sets boReport through a device condition.
                        if (stepInfo.btStepType == EnumStepType.stConditionAdd) continue;

                        // Each stop condition matches at most one endCond value, so only the
                        // blocks for that value run. The current value is the exception, with two
                        // blocks: one for the operator and one for the value.
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CND_TIME) // 时间
                        {
                            // A time limit must be positive, and a time of zero is a hard failure.
                            // No upper bound on time is checked.
                            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue <= 0)
                            {
                                // Column 7 marks the stop-condition value checks. The operator
                                // checks further down use column 6.
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)7;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Arb_Header_StepLimit) + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_TimeZero);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                        //上限电压
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CND_VOLT)
                        {
                            // Only an absolute voltage stop value is bounded. A percentage value
                            // (true) skips both branches, and negative stop voltages get no lower
                            // bound here.
                            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false)
                            {
                                // Voltage stop values use the same 110% and 150% bounds as the
                                // upper voltage protection limit.
                                if (mainForm.fChlRangeMaxVolt < 10)  //量程<10V 电压可拨范围+-10V
                                {
                                    // Example: a 5 V channel gives a bound of 5.5, so a stop
                                    // voltage of 5.5 fails and 5.49 passes.
                                    if (mainForm.fChlRangeMaxVolt * 1.1f <= stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue)
                                    {
                                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                        st_Err.strErrType = (byte)1;
                                        st_Err.strStepRow = (byte)(i + 1);
                                        st_Err.strStepCol = (byte)7;
                                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon) + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                                        bRet = false;
                                        vcstrError.Add(st_Err);
                                    }
                                }
                                else  //量程>=10V 电压可拨范围+-15V
                                {
                                    // Example: a 20 V channel gives a bound of 30, so a stop
                                    // voltage of 30 fails and 29.9 passes.
                                    if (mainForm.fChlRangeMaxVolt * 1.5f <= stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue)
                                    {
                                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                        st_Err.strErrType = (byte)1;
                                        st_Err.strStepRow = (byte)(i + 1);
                                        st_Err.strStepCol = (byte)7;
                                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon) + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                                        bRet = false;
                                        vcstrError.Add(st_Err);
                                    }
                                }
                            }
                        }
                        //结束条件后跳的逻辑
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CND_CURR)
                        {
                            // A current stop on these discharge steps must use less-than or
                            // less-or-equal, because the step ends when the current falls. A
                            // discharge-power step instead needs greater-than.
                            if (stepInfo.btStepType == EnumStepType.stDChgVolt 
                                || stepInfo.btStepType == EnumStepType.stDChgCurrVolt
                                || stepInfo.btStepType == EnumStepType.stDChgPowerVolt 
                                || stepInfo.btStepType == EnumStepType.stDChgRes)
                            {
                                // This operator test does not look at m_bEndCondValueType, so it
                                // applies to absolute and percentage current values alike. Equal,
                                // greater and any other operator are the ones reported.
                                if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LESS
                                    && stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LESS_EQUEL)
                                {
                                    st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                    st_Err.strErrType = (byte)1;
                                    st_Err.strStepRow = (byte)(i + 1);
                                    st_Err.strStepCol = (byte)6;
                                    // Operator messages use column 6, which sets them apart from
                                    // the value messages in column 7.
                                    st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + " "
                                                    + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Curr) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_CutOPLogical);
                                    // This operator check leaves bRet unchanged, so a wrong
                                    // comparison on a current stop condition is reported but does
                                    // not fail validation.
                                    bRet &= true;
                                    vcstrError.Add(st_Err);
                                }
                            }
                            else if (stepInfo.btStepType == EnumStepType.stDChgPower)
                            {
                                // Current stop conditions on step types outside these two
                                // branches, such as charge steps, get no operator check at all.
                                if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LARGE
                                   && stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LARGE_EQUEL)
                                    {
                                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                        st_Err.strErrType = (byte)1;
                                        st_Err.strStepRow = (byte)(i + 1);
                                        st_Err.strStepCol = (byte)6;
                                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + " "
                                                        + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Curr) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_CutOPLogical);
                                        // This one only warns as well, the same as the discharge
                                        // branch above, and it uses the same current-operator
                                        // message.
                                        bRet &= true;
                                        vcstrError.Add(st_Err);
                                    }
                            }
                        }
                        //上限电流
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CND_CURR)
                        {
                            // The value checks run for every step type that reaches this loop,
                            // independently of the operator checks above, and only for absolute
                            // values.
                            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false) // 控制参数为百分比时，无须检查
                            {
                                // The range check compares magnitudes, but the next check also
                                // rejects any negative current value.
                                if (mainForm.fChlRangeMaxCurr < Math.Abs(stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue))
                                {
                                    // Example: on a 10 A channel a stop current of 10 passes and
                                    // 10.1 fails. A value of -12 fails here and again in the next
                                    // check, so it adds two messages.
                                    st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                    st_Err.strErrType = (byte)1;
                                    st_Err.strStepRow = (byte)(i + 1);
                                    st_Err.strStepCol = (byte)7;
                                    st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon) + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Value_Greater_Than_Rang);
                                    bRet = false;
                                    vcstrError.Add(st_Err);
                                }

                                // Zero passes this test. Only a value below zero is reported, and
                                // it is a hard failure.
                                if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue < 0)
                                {
                                    st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                    st_Err.strErrType = (byte)1;
                                    st_Err.strStepRow = (byte)(i + 1);
                                    st_Err.strStepCol = (byte)7;
                                    st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon) + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Curr) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotLessEqualZero);
                                    bRet = false;
                                    vcstrError.Add(st_Err);
                                }
                            }
                        }
                        // 上限容量
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CND_CAP)
                        {
                            // A capacity stop condition must use greater-than or greater-or-equal.
                            // This test and the next split on that operator in a complementary
                            // way, so exactly one of them runs for each capacity condition.
                            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LARGE
                                && stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LARGE_EQUEL)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)6;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + " "
                                                + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Cap) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_CutOPLogical);
                                // A capacity stop condition with a non-greater operator is
                                // reported with bRet left unchanged, so it stays a warning.
                                bRet &= true;
                                vcstrError.Add(st_Err);
                            }
                            // The value checks run only when the operator is already greater or
                            // greater-or-equal. With any other operator, only the operator message
                            // is added and the value is never examined.
                            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE
                                || stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE_EQUEL)
                            {
                                // A percentage capacity (true) skips both value checks.
                                if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false)
                                {
                                    // Zero counts as invalid here, unlike the current value check
                                    // above, where only a negative value is reported.
                                    if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue <= 0)
                                    {
                                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                        st_Err.strErrType = (byte)1;
                                        st_Err.strStepRow = (byte)(i + 1);
                                        st_Err.strStepCol = (byte)7;
                                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon) + " "
                                                     + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Cap) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotLessEqualZero);
                                        // Zero or negative capacity, and a capacity at or above
                                        // the protection limit below, also only warn; bRet keeps
                                        // its value.
                                        bRet &= true;
                                        vcstrError.Add(st_Err);
                                    }

                                    // The values are compared by magnitude: a stop capacity of 10
                                    // against an upper capacity limit of 10 is reported, while 9.9
                                    // is not. A percentage or unset limit skips the comparison.
                                    if (stepInfo.boPrtCapUpperType == false && stepInfo.dPrtCapUpperValue != fDefaultValue) // 控制参数为百分比时，无须检查
                                    {
                                        if (Math.Abs(stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue) >= Math.Abs(stepInfo.dPrtCapUpperValue))
                                        {
                                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                            st_Err.strErrType = (byte)1;
                                            st_Err.strStepRow = (byte)(i + 1);
                                            st_Err.strStepCol = (byte)7;
                                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                              + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtCapUper)
                                                              + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon) + " "
                                                              + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Cap);
                                            bRet &= true;
                                            vcstrError.Add(st_Err);
                                        }
                                    }
                                }
                            }

                            else continue;

                        }
                        // 上限能量
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CND_ENG)
                        {
                            // This operator test and the one that follows are complementary, so an
                            // energy condition gets either the operator message or the value
                            // checks, never both.
                            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LARGE
                                && stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LARGE_EQUEL)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)6;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + " "
                                                + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Eng) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_CutOPLogical);
                                // Energy follows the capacity rules: operator, non-positive value
                                // and protection-limit problems add messages but leave bRet
                                // unchanged.
                                bRet &= true;
                                vcstrError.Add(st_Err);
                            }

                            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE
                                || stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE_EQUEL)
                            {
                                // Percentage energy values skip both value checks.
                                if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false)
                                {
                                    // Zero counts as invalid here as well: a stop energy of 0 with
                                    // a greater-than operator adds this message.
                                    if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue <= 0)
                                    {
                                        st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                        st_Err.strErrType = (byte)1;
                                        st_Err.strStepRow = (byte)(i + 1);
                                        st_Err.strStepCol = (byte)7;
                                        st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                        + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon) + " "
                                                        + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Eng) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotLessEqualZero);
                                        bRet &= true;
                                        vcstrError.Add(st_Err);
                                    }

                                    // The energy limit is gated by its own type flag and set
                                    // value. It is compared by magnitude, so a stop energy of -20
                                    // against a limit of 20 is reported.
                                    if (stepInfo.boPrtEngUpperType == false && stepInfo.dPrtEngUpperValue != fDefaultValue)
                                    {
                                        if (Math.Abs(stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue) >= Math.Abs(stepInfo.dPrtEngUpperValue))
                                        {
                                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                            st_Err.strErrType = (byte)1;
                                            st_Err.strStepRow = (byte)(i + 1);
                                            st_Err.strStepCol = (byte)7;
                                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                              + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtEngUper)
                                                               + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon) + " "
                                                               + multLangMng.GetLangStr((int)EnumLangID.Include_Unit_Eng);
                                            bRet &= true;
                                            vcstrError.Add(st_Err);
                                        }
                                    }
                                }
                            }

                            else continue;

                        }
                        // PULSE条件,脉冲个数
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CND_PulseCnt)
                        {
                            // id ends up holding the variable ID that decides whether the
                            // pulse-count checks apply to this condition.
                            UInt32 id = 0;
                            // endCondOtherID is used as an index into the parameter-name list when
                            // it is in range. Otherwise it is taken as the variable ID itself.
                            // Only the four IDs tested below get the operator and value checks.
                            int iPrmtAttCnt = (int)stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID;
                            if (iPrmtAttCnt < vcParamName.Count())
                            {
                                // gGetVarIDByParamName turns the ParamName at that position into a
                                // variable ID, which is then compared with the four constants
                                // below.
                                id = gGetVarIDByParamName(vcParamName[iPrmtAttCnt]);
                            }
                            else
                            {
                                id = stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID;
                            }
                            // Any other id ends the checks for this stop condition with the
                            // continue at the end of the block, so it adds no pulse-count message.
                            if (0x01700031 == id || 0x0170002F == id
                                || 0x01700034 == id || 0x01700032 == id)
                            {
                                // This operator test and the value test below are complementary. A
                                // matching pulse-count condition gets either an operator message
                                // or, for an absolute value, the positivity check.
                                if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LARGE
                                    && stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp != EnumCndStep_Operator.CMP_LARGE_EQUEL)
                                {
                                    st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                    st_Err.strErrType = (byte)1;
                                    st_Err.strStepRow = (byte)(i + 1);
                                    st_Err.strStepCol = (byte)6;
                                    st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                                    + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_CutOPLogical);
                                    // Pulse-count operator and value problems are warnings; bRet
                                    // is not changed.
                                    bRet &= true;
                                    vcstrError.Add(st_Err);
                                }
                                if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE
                                    || stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE_EQUEL)
                                {
                                    if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false)
                                    {
                                        // Zero counts as invalid: a greater-than operator with a
                                        // count of 0 adds the message, and percentage values skip
                                        // it.
                                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValue <= 0)
                                        {
                                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                            st_Err.strErrType = (byte)1;
                                            st_Err.strStepRow = (byte)(i + 1);
                                            st_Err.strStepCol = (byte)7;
                                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_CutCon)
                                                            + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotLessEqualZero);
                                            bRet &= true;
                                            vcstrError.Add(st_Err);
                                        }
                                    }
                                }
                            }
                            else continue;
                        }
                        // This is the only stop-condition block that adds no message itself. Its
                        // effect shows only in the capacity check after the loop.
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CndDevice1 
                            || stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CndDevice2
                            || stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CndDevice3
                            || stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond == (Byte)EnumCndStep_EndCond.CndDevice4)
                        {
                            // A device stop condition needs the test's nominal capacity, so the
                            // fSpecCap check after the loop is switched on here.
                            boReport = true;
                        }
                    }
                }


                // Pulse and cycle steps skip the recording-interval check, the upper/lower checks
                // and all climate-chamber checks.
                if (stepInfo.btStepType != EnumStepType.stPulse && stepInfo.btStepType != EnumStepType.stCycle)
                {

                    // Only an absolute recording interval that has been set is checked. A
                    // percentage type, or a value equal to fDefaultValue, skips it.
                    if (stepInfo.boRcrTimeType == false && stepInfo.dRcrTimeValue != fDefaultValue)
                    {
                        // dRcrTimeValue is scaled by 1e-6 to seconds before it is compared. For
                        // example, 300 000 000 becomes 300 s, the largest value accepted.
                        if (((Double)(stepInfo.dRcrTimeValue * 0.000001)) > (5 * 60))
                        {
                            // Example: 300 000 001 scales to just over 300 and fails. Zero and
                            // negative intervals are never reported by this check.
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)7;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr((int)EnumLangID.Include_StepPrmt_RcrTimeInterval) + "< 5 * 60 S";
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    // 上限电流小于下限电流
                    if (stepInfo.boPrtCurrUpperType == false && stepInfo.dPrtCurrUpperValue != fDefaultValue)
                    {
                        // The current limits are compared as a pair only when both are absolute
                        // and set. If either is missing or given as a percentage, the pair is not
                        // compared.
                        if (stepInfo.boPrtCurrLowerType == false && stepInfo.dPrtCurrLowerValue != fDefaultValue)
                        {
                            // Current limits are compared by magnitude, so upper 5 with lower -5
                            // is rejected.
                            if (Math.Abs(stepInfo.dPrtCurrLowerValue) >= Math.Abs(stepInfo.dPrtCurrUpperValue))
                            {
                                // Example: upper 5 with lower -4 passes, since 4 is below 5.
                                // Column 1 marks this and all the following limit-pair and chamber
                                // messages.
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)1;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                 + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                                 + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtCurrUper) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre)
                                                 + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtCurrLower);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                    }

                    // 上限电压小于下限电压
                    if (stepInfo.boPrtVoltUpperType == false && stepInfo.dPrtVoltUpperValue != fDefaultValue)
                    {
                        // The voltage pair keeps its signs, unlike the current pair: upper 4 with
                        // lower -5 passes, because -5 is below 4.
                        if (stepInfo.boPrtVoltLowerType == false && stepInfo.dPrtVoltLowerValue != fDefaultValue)
                        {
                            // Equal limits fail: an upper of 4.2 with a lower of 4.2 is reported.
                            if (stepInfo.dPrtVoltLowerValue >= stepInfo.dPrtVoltUpperValue)
                            {
                                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                                st_Err.strErrType = (byte)1;
                                st_Err.strStepRow = (byte)(i + 1);
                                st_Err.strStepCol = (byte)1;
                                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                                 + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltUper) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre)
                                     + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtVoltLower);
                                bRet = false;
                                vcstrError.Add(st_Err);
                            }
                        }
                    }

                    // 温度范围检查
                    if (stepInfo.mChamberParam.IsPosEnableBit(1)
                        || stepInfo.mChamberParam.IsPosEnableBit(2))
                    {
                        // The pairings below show that bit 0 enables the working temperature, bit
                        // 1 the upper temperature and bit 2 the lower temperature. Enabling either
                        // bound without the working temperature is a hard failure.
                        if (stepInfo.mChamberParam.IsPosEnableBit(0) == false)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_WorkTempture) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_MustSet);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    if (stepInfo.mChamberParam.IsPosEnableBit(1)
                        && stepInfo.mChamberParam.IsPosEnableBit(0))
                    {
                        // Temperature order must be strictly lower < working < upper. Each pair is
                        // checked only when both of its bits are enabled.
                        if (stepInfo.mChamberParam.fTemptureUpper <= stepInfo.mChamberParam.fTempture)
                        {
                            // Example: a working temperature of 25 with an upper temperature of 25
                            // fails, while an upper of 26 passes.
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtTemptureUpper)
                                             + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_WorkTempture);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    if (stepInfo.mChamberParam.IsPosEnableBit(2)
                        && stepInfo.mChamberParam.IsPosEnableBit(0))
                    {
                        // The lower temperature must be strictly below the working temperature: a
                        // lower of 25 with a working value of 25 fails, and a lower of 24 passes.
                        if (stepInfo.mChamberParam.fTemptureLower >= stepInfo.mChamberParam.fTempture)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_WorkTempture) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre)
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtTemptureLower);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    // The upper and lower temperatures are compared with each other even when the
                    // working temperature is disabled. That case has already been reported by the
                    // must-set check above.
                    if (stepInfo.mChamberParam.IsPosEnableBit(1) && stepInfo.mChamberParam.IsPosEnableBit(2))
                    {
                        // A lower temperature of 30 with an upper of 30 fails. No absolute range
                        // is checked for any temperature in this method, only their order.
                        if (stepInfo.mChamberParam.fTemptureLower >= stepInfo.mChamberParam.fTemptureUpper)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtTemptureUpper)
                                             + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_PrtTemptureLower);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    // Humidity follows the temperature scheme: bit 3 for the working humidity, bit
                    // 4 for the upper bound and bit 5 for the lower bound. Either bound without
                    // bit 3 is a hard failure.
                    if (stepInfo.mChamberParam.IsPosEnableBit(4) || stepInfo.mChamberParam.IsPosEnableBit(5))
                    {
                        if (stepInfo.mChamberParam.IsPosEnableBit(3) == false)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                           + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_WorkHumidity) + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_MustSet);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    if (stepInfo.mChamberParam.IsPosEnableBit(4)
                        && stepInfo.mChamberParam.IsPosEnableBit(3))
                    {
                        // Example: a working humidity of 60 with an upper of 60 fails, while an
                        // upper of 61 passes.
                        if (stepInfo.mChamberParam.fHumidityUpper <= stepInfo.mChamberParam.fHumidity)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                           + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                           + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_HumidityUp)
                                           + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_WorkHumidity);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    if (stepInfo.mChamberParam.IsPosEnableBit(5)
                        && stepInfo.mChamberParam.IsPosEnableBit(3))
                    {
                        // The lower humidity must be strictly below the working value: 40 against
                        // 40 fails.
                        if (stepInfo.mChamberParam.fHumidityLower >= stepInfo.mChamberParam.fHumidity)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                           + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                           + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_WorkHumidity)
                                           + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_HumidityDown);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    if (stepInfo.mChamberParam.IsPosEnableBit(4)
                        && stepInfo.mChamberParam.IsPosEnableBit(5))
                    {
                        // The upper and lower humidity are compared with each other even when bit
                        // 3 is clear.
                        if (stepInfo.mChamberParam.fHumidityLower >= stepInfo.mChamberParam.fHumidityUpper)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                           + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                           + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_HumidityUp)
                                           + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_HumidityDown);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                    // Each enabled humidity value must lie within 0 to 100 inclusive.
                    if (stepInfo.mChamberParam.IsPosEnableBit(3))
                    {
                        // Example: a working humidity of 100 passes and 100.5 fails. The message
                        // appends a literal 100% after the localized text.
                        if (stepInfo.mChamberParam.fHumidity > 100)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_WorkHumidity)
                                            + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotGre) + "100%";
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                        // Negative values fail and 0 passes. A single value can trigger at most
                        // one of these two range messages.
                        if (stepInfo.mChamberParam.fHumidity < 0)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_WorkHumidity)
                                             + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotLessthan) + "0%";
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                    // The upper humidity bound gets the same 0 to 100 check, whether or not the
                    // working humidity is enabled.
                    if (stepInfo.mChamberParam.IsPosEnableBit(4))
                    {

                        if (stepInfo.mChamberParam.fHumidityUpper > 100)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_HumidityUp)
                                             + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotGre) + "100%";
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                        if (stepInfo.mChamberParam.fHumidityUpper < 0)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_HumidityUp)
                                            + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotLessthan) + "0%";
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    // The lower humidity bound is checked the same way. Range messages are added
                    // on top of any ordering messages above, so one bad bound can be reported more
                    // than once.
                    if (stepInfo.mChamberParam.IsPosEnableBit(5))
                    {
                        if (stepInfo.mChamberParam.fHumidityLower > 100)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                             + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                             + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_HumidityDown)
                                             + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotGre) + "100%";
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                        if (stepInfo.mChamberParam.fHumidityLower < 0)
                        {
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_HumidityDown)
                                             + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_NotLessthan) + "0%";
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }

                    // Time Out 检查
                    if (stepInfo.mChamberParam.IsPosEnableBit(6)
                        && stepInfo.mChamberParam.IsPosEnableBit(7))
                    {
                        // The settling time must be strictly shorter than the timeout when both
                        // are enabled.
                        if (stepInfo.mChamberParam.nSettlingtime >= stepInfo.mChamberParam.nTimeOut)
                        {
                            // Example: a settling time of 60 with a timeout of 60 fails, while 59
                            // passes. The two values are compared directly, with no conversion.
                            st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                            st_Err.strErrType = (byte)1;
                            st_Err.strStepRow = (byte)(i + 1);
                            st_Err.strStepCol = (byte)1;
                            st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_Sec) + " " + (i + 1).ToString() + " "
                                            + multLangMng.GetLangStr((int)EnumLangID.BuildTest_NoStep)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_gpbTempSet)
                                            + " " + multLangMng.GetLangStr((int)EnumLangID.BuildTest_TimeOut)
                                            + multLangMng.GetLangStr((int)EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr((int)EnumLangID.BuildTest_Settlingtime);
                            bRet = false;
                            vcstrError.Add(st_Err);
                        }
                    }
                }


            }

            // This check runs after the loop, only once, and uses row and column 0 because it
            // belongs to the test as a whole rather than to one step. A zero capacity would make
            // every scaled current above equal 0.
            if (boReport == true && testInfo.fSpecCap <= 0)
            {
                // This record carries no step number in its message, unlike every per-step record
                // above.
                st_ErrorRcr st_Err = new st_ErrorRcr(); ;
                st_Err.strErrType = (byte)1;
                st_Err.strStepRow = (byte)0;
                st_Err.strStepCol = (byte)0;
                st_Err.strError = multLangMng.GetLangStr((int)EnumLangID.BuildTest_StdCapError);
                // A missing nominal capacity is a hard failure whenever at least one step needed
                // it.
                bRet = false;
                vcstrError.Add(st_Err);
            }
            // The list passed by ref keeps every record appended here whatever the returned value
            // is, so a caller can show warnings even when this returns true.
            return bRet;
         }


    }
    #endregion

}
