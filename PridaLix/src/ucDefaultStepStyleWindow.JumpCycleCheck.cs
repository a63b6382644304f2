using System.Collections.Generic;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Validates cycle, jump and cut-off rules for every step and appends one error record per
        /// problem found; the plan is valid only if no record was added, and existing entries in
        /// vcstrError are kept.
        /// </summary>
        private bool CheckJumpCycleIsValid(StepInfoTS stepInfos, ref List<st_ErrorRcr> vcstrError)
        {
            bool flag = false;
            bool flag2 = true;
            int num = stepInfos.m_vcStep.Count;
            for (int i = 0; i < stepInfos.m_vcStep.Count; i++)
            {
                StepInfoT stepInfoT = stepInfos.m_vcStep[i];
                if (stepInfoT.btStepType == EnumStepType.stCycle)
                {
                    if (!stepInfoT.boCtlParamValType)
                    {
                        // A fixed start step must lie strictly before this cycle step: for step ID
                        // 5, only values 1 to 4 pass, so 0 or 5 are rejected.
                        if (stepInfoT.dCtlParamValue >= (double)stepInfoT.dwStepID || stepInfoT.dCtlParamValue <= 0.0)
                        {
                            st_ErrorRcr item = default(st_ErrorRcr);
                            item.strErrType = 1;
                            // The row is stored as a byte, so plans beyond 255 steps wrap to a
                            // wrong row number.
                            item.strStepRow = (byte)(i + 1);
                            item.strStepCol = 4;
                            item.strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_InvldStartID);
                            flag2 = false;
                            vcstrError.Add(item);
                        }
                    }
                    // The count is checked only when control bit 2 is enabled and the value is
                    // fixed; a count of zero or below is rejected.
                    if (stepInfoT.IsEnableCtrlPrmBit(2) && !stepInfoT.boCtlVoltValType && stepInfoT.dCtlVoltValue <= 0.0)
                    {
                        st_ErrorRcr item2 = default(st_ErrorRcr);
                        item2.strErrType = 1;
                        item2.strStepRow = (byte)(i + 1);
                        item2.strStepCol = 4;
                        item2.strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_CycleCountZero);
                        flag2 = false;
                        vcstrError.Add(item2);
                    }
                }
                for (int j = 0; j < stepInfoT.m_vcStopParamS.m_vcStopCondParam.Length; j++)
                {
                    if (stepInfoT.IsEnableStopCondPrmBit(j) && stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                    {
                        // A jump target must be a step number from 1 to the plan length and must
                        // not be the step's own ID, so a jump cannot loop on itself.
                        if (stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo <= 0 || stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo > num || (long)stepInfoT.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo == stepInfoT.dwStepID)
                        {
                            st_ErrorRcr item3 = default(st_ErrorRcr);
                            item3.strErrType = 1;
                            item3.strStepRow = (byte)(i + 1);
                            item3.strStepCol = 9;
                            item3.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + " " + (i + 1) + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr(EnumLangID.BuildTest_JumpStepNoErr);
                            flag2 = false;
                            vcstrError.Add(item3);
                        }
                    }
                }
                // Reset per step so a cut-off found on an earlier step cannot hide a missing one
                // here.
                flag = false;
                // These step types may run without any stop condition; every other type needs at
                // least one enabled cut-off or it would never end.
                if (stepInfoT.btStepType != EnumStepType.stCycle && stepInfoT.btStepType != EnumStepType.stStop && stepInfoT.btStepType != EnumStepType.stPause && stepInfoT.btStepType != EnumStepType.stPulse && stepInfoT.btStepType != EnumStepType.stSim && stepInfoT.btStepType != EnumStepType.stCycVolt && stepInfoT.btStepType != EnumStepType.stMeasureRes)
                {
                    for (int k = 0; k < stepInfoT.m_vcStopParamS.m_vcStopCondParam.Length; k++)
                    {
                        if (stepInfoT.IsEnableStopCondPrmBit(k))
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        st_ErrorRcr item4 = default(st_ErrorRcr);
                        item4.strErrType = 1;
                        item4.strStepRow = (byte)(i + 1);
                        item4.strStepCol = 5;
                        item4.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + " " + (i + 1) + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_NoStep) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CutConLess);
                        flag2 = false;
                        vcstrError.Add(item4);
                    }
                }
            }
            return flag2;
        }
    }
}
