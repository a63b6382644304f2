/*
 * Checks a step list before use. It walks every step once and adds an error record to the caller's
 * list for each rule broken, with the row set to the 1-based step index and the column set by the
 * kind of problem. Cycle steps get their start ID and their end count checked. Enabled jump stop
 * conditions on any step get their target checked. Step types outside the exempt set must have at
 * least one enabled stop condition. Errors build up across all steps rather than ending the check
 * early.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// vcstrError is only appended to, so any entries the caller already put in it stay there.
        /// </summary>
        private bool CheckJumpCycleIsValid(StepInfoTS stepInfos, ref List<st_ErrorRcr> vcstrError)
        {
            bool bHasStopCond = false;
            bool bUsefull = true;
            // Jump targets must fall within 1 to nStepCount.
            int nStepCount = stepInfos.m_vcStep.Count;
            for (int i = 0; i < stepInfos.m_vcStep.Count; i++)
            {
                StepInfoT stepInfo = stepInfos.m_vcStep[i];
                if (stepInfo.btStepType == EnumStepType.stCycle)
                {
                    // When boCtlParamValType is false, dCtlParamValue is read as the start ID and
                    // must be above zero and below this step's own ID. For example, a cycle step
                    // with ID 5 accepts a start of 1 to 4 but rejects 0 or 5.
                    if (!stepInfo.boCtlParamValType)
                    {
                        if (stepInfo.dCtlParamValue >= (double)stepInfo.dwStepID || stepInfo.dCtlParamValue <= 0.0)
                        {
                            st_ErrorRcr err = default(st_ErrorRcr);
                            err.strErrType = 1;
                            err.strStepRow = (byte)(i + 1);
                            err.strStepCol = 4;
                            err.strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_InvldStartID);
                            bUsefull = false;
                            vcstrError.Add(err);
                        }
                    }
                    // The end-count check runs only when the cycle-end bit is enabled and the
                    // voltage value type flag is false; a value of zero or less then fails.
                    if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CYCLE_END) && !stepInfo.boCtlVoltValType && stepInfo.dCtlVoltValue <= 0.0)
                    {
                        st_ErrorRcr err = default(st_ErrorRcr);
                        err.strErrType = 1;
                        err.strStepRow = (byte)(i + 1);
                        err.strStepCol = 4;
                        err.strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_CycleCountZero);
                        bUsefull = false;
                        vcstrError.Add(err);
                    }
                }
                // Only enabled conditions whose action is a jump are checked here; other enabled
                // actions pass without a check.
                for (int j = 0; j < stepInfo.m_vcStopParamS.m_vcStopCondParam.Length; j++)
                {
                    if (stepInfo.IsEnableStopCondPrmBit(j) && stepInfo.m_vcStopParamS.m_vcStopCondParam[j].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                    {
                        // A jump target fails if it is zero or less, above the step count, or
                        // equal to this step's own ID. For example, with 6 steps, ID 3 may jump to
                        // 1, 2, 4, 5 or 6.
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo <= 0 || stepInfo.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo > nStepCount || (long)stepInfo.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo == stepInfo.dwStepID)
                        {
                            st_ErrorRcr err = default(st_ErrorRcr);
                            err.strErrType = 1;
                            err.strStepRow = (byte)(i + 1);
                            err.strStepCol = 9;
                            err.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + " " + (i + 1) + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr(EnumLangID.BuildTest_JumpStepNoErr);
                            bUsefull = false;
                            vcstrError.Add(err);
                        }
                    }
                }
                // Reset for each step so that one step's result cannot carry over to the next.
                bHasStopCond = false;
                // Cycle, stop, pause, pulse, sim, cyclic voltage and resistance-measure steps are
                // exempt from needing an enabled stop condition.
                if (stepInfo.btStepType != EnumStepType.stCycle && stepInfo.btStepType != EnumStepType.stStop && stepInfo.btStepType != EnumStepType.stPause && stepInfo.btStepType != EnumStepType.stPulse && stepInfo.btStepType != EnumStepType.stSim && stepInfo.btStepType != EnumStepType.stCycVolt && stepInfo.btStepType != EnumStepType.stMeasureRes)
                {
                    for (int k = 0; k < stepInfo.m_vcStopParamS.m_vcStopCondParam.Length; k++)
                    {
                        if (stepInfo.IsEnableStopCondPrmBit(k))
                        {
                            bHasStopCond = true;
                            break;
                        }
                    }
                    if (!bHasStopCond)
                    {
                        st_ErrorRcr err = default(st_ErrorRcr);
                        err.strErrType = 1;
                        err.strStepRow = (byte)(i + 1);
                        err.strStepCol = 5;
                        err.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + " " + (i + 1) + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CutConLess);
                        bUsefull = false;
                        vcstrError.Add(err);
                    }
                }
            }
            // True only when this call added no error record.
            return bUsefull;
        }
    }
}
