namespace PridaLix {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;


    public partial class ucDefaultStepStyleWindow : System.Windows.Forms.UserControl {

        private bool TransStepVarToList(StepInfoTS stepInfoTs)
        {
            int i = 0;
            bool bOtherDefineVar = false;
            i = stepInfoTs.m_vcStep.Count();
            List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
            fStepChgMaxVolt = 0;
            bool bChgMaxEnable = false;
            if (stepInfoTs.m_DBTestInfoExpand.fChgMaxValue <= 0)
            {
                bChgMaxEnable = true;
            }
            for (var j = 0; j < i; j++)
            {
                StepInfoT rStepInfo = null;
                rStepInfo = stepInfoTs.m_vcStep[j];

                if (rStepInfo.btStepType == EnumStepType.stCycle)
                {
                    //计数器值 是 不可修改的变量Value->U32ReadOnly
                    if (rStepInfo.dCtlParamValue != 0)
                    {
                        mainForm.m_U32ConstVarS.AddU32ConstVarID((uint)rStepInfo.dCtlParamValue);
                    }
                    if (rStepInfo.boCtlVoltValType == false)
                    {
                        mainForm.m_U32ConstVarS.AddU32ConstVarID((uint)rStepInfo.dCtlVoltValue);
                    }
                }
                else
                {
                    //计数器值 是 可以修改的变量Value->U32Var
                    if (rStepInfo.dCtlParamValue != 0)
                    {
                        //进行float解析
                        mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dCtlParamValue);
                        if (bChgMaxEnable && rStepInfo.btStepType == EnumStepType.stChgVolt)
                        {
                            if (rStepInfo.dCtlParamValue > fStepChgMaxVolt)
                            {
                                fStepChgMaxVolt = (float)rStepInfo.dCtlParamValue;
                            }
                        }
                    }
                    if (rStepInfo.boCtlVoltValType == false)
                    {
                        //进行float解析
                        mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dCtlVoltValue);
                        if (bChgMaxEnable)
                        {
                            if (rStepInfo.btStepType == EnumStepType.stChgCurrVolt
                               || rStepInfo.btStepType == EnumStepType.stChgPowerVolt
                               )
                            {
                                if (rStepInfo.dCtlVoltValue > fStepChgMaxVolt)
                                {
                                    fStepChgMaxVolt = (float)rStepInfo.dCtlVoltValue;
                                }
                            }
                        }
                    }
                }
                mainForm.m_U32ConstVarS.AddU32ConstVarID(rStepInfo.dwStepCurrMode);
                if (rStepInfo.boCtlParam1ValType == false)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dCtlParam1Value);
                }
                if (rStepInfo.boPrtVoltUpperType == false
                  && rStepInfo.dPrtVoltUpperValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtVoltUpperValue);
                    if (bChgMaxEnable)
                    {
                        if (rStepInfo.dPrtVoltUpperValue > fStepChgMaxVolt)
                        {
                            fStepChgMaxVolt = (float)rStepInfo.dPrtVoltUpperValue;
                        }
                    }
                }
                if ( rStepInfo.dPrtVoltLowerValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtVoltLowerValue);
                }
                if (rStepInfo.dPrtCurrUpperValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtCurrUpperValue);
                }
                if (rStepInfo.boPrtCurrLowerType == false
                 && rStepInfo.dPrtCurrLowerValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtCurrLowerValue);
                }
                if (rStepInfo.boPrtCapUpperType == false
                 && rStepInfo.dPrtCapUpperValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtCapUpperValue);
                }
                if (rStepInfo.boPrtEngUpperType == false
                 && rStepInfo.dPrtEngUpperValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtEngUpperValue);
                }
                if (rStepInfo.boPrtVoltInspectType == false
                 && rStepInfo.dPrtVoltInspectValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtVoltInspectValue);
                }
                if (rStepInfo.boPrtTemptureUpperType == false
                 && rStepInfo.dPrtTemptureUpperValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtTemptureUpperValue);
                }
                if (rStepInfo.boPrtTemptureLowerType == false
                 && rStepInfo.dPrtTemptureLowerValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtTemptureLowerValue);
                }
                if (rStepInfo.boPrtSingleVoltUpperType == false
                 && rStepInfo.dPrtSingleVoltUpperValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtSingleVoltUpperValue);
                }
                if (rStepInfo.boPrtSingleVoltLowerType == false
                 && rStepInfo.dPrtSingleVoltLowerValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtSingleVoltLowerValue);
                }
                if (rStepInfo.boPrtOpenVoltUpperType == false
                 && rStepInfo.dPrtOpenVoltUpperValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtOpenVoltUpperValue);
                }
                if (rStepInfo.boPrtOpenVoltLowerType == false
                 && rStepInfo.dPrtOpenVoltLowerValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtOpenVoltLowerValue);
                }
                if (rStepInfo.boPrtVoltDiffType == false
                 && rStepInfo.dPrtVoltDiffValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtVoltDiffValue);
                }
                if (rStepInfo.boPrtCurrDiffType == false
                   && rStepInfo.dPrtCurrDiffValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dPrtCurrDiffValue);
                }
                if (rStepInfo.boRcrTimeType == false
                 && rStepInfo.dRcrTimeValue != fDefaultValue)
                {
                    uint dwRcrTimeValuschan1 = 0;
                    uint dwRcrTimeValuschan2 = 0;
                    if (rStepInfo.dRcrTimeValue == 0)
                    {
                        rStepInfo.dRcrTimeValue = 10000000;
                    }
                    dwRcrTimeValuschan1 = (uint)(rStepInfo.dRcrTimeValue / 1000000);
                    dwRcrTimeValuschan2 = (uint)((rStepInfo.dRcrTimeValue % 1000000) * 1000);
                    mainForm.m_U32U32ConstVarS.AddU32U32ConstVarID(dwRcrTimeValuschan1, dwRcrTimeValuschan2);
                }
                if (rStepInfo.boRcrVoltType == false
                 &&  rStepInfo.dRcrVoltValue != fDefaultValue )
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)(rStepInfo.dRcrVoltValue));
                }
                if (rStepInfo.boRcrCurrType == false
                  && rStepInfo.dRcrCurrValue != fDefaultValue)
                {
                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.dRcrCurrValue);
                }
                mainForm.m_U32ConstVarS.AddU32ConstVarID(rStepInfo.dwCndLoopLayer);
                uint dwLoopStepRecoder = 0;
                dwLoopStepRecoder = ConvertByteCycle(rStepInfo.btCycleStackID);
                mainForm.m_U32ConstVarS.AddU32ConstVarID(dwLoopStepRecoder);
                if (rStepInfo.btStepType == EnumStepType.stPulse)
                {
                    st_PulsePrmExCode mPulsePrm = new st_PulsePrmExCode(0x10);
                    mPulsePrm.PulseToExCode(rStepInfo.stPulsePrm, ref mainForm.m_FConstVarS);
                }
                if (rStepInfo.btStepType == EnumStepType.stMeasureRes)
                {
                    st_DCRPrm_ExCode mstDCRPrm = new st_DCRPrm_ExCode(0x00);
                    mstDCRPrm.tmRest = rStepInfo.stDCRPrm.tmRest;
                    mstDCRPrm.tmDCRPulse1 = rStepInfo.stDCRPrm.tmDCRPulse1;
                    mstDCRPrm.tmDCRPulse2 = rStepInfo.stDCRPrm.tmDCRPulse2;
                    if (rStepInfo.stDCRPrm.bDCRCurr1Type == false)
                    {
                        mstDCRPrm.dwDCRCurr1ID = mainForm.m_FConstVarS.AddFConstVarID(rStepInfo.stDCRPrm.fDCRCurr1);
                    }
                    if (rStepInfo.stDCRPrm.bDCRCurr2Type == false)
                    {
                        mstDCRPrm.dwDCRCurr2ID = mainForm.m_FConstVarS.AddFConstVarID(rStepInfo.stDCRPrm.fDCRCurr2);
                    }
                }
                for (var n = 0; n < rStepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS.Count(); n++)
                {
                    if (rStepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[n] != null)
                    {
                        if (rStepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[n].bValTypeSpeZoneUpper == false)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID(rStepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[n].fSpeZoneUpperValue);
                        }
                        if (rStepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[n].bValTypeSpeZoneLower == false)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID(rStepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[n].fSpeZoneLowerValue);
                        }
                        if (rStepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[n].bValTypeFrequent == false)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID(rStepInfo.setRecordDetailSetStS.m_vcRecordDetailSetStS[n].fFrequentValue);
                        }
                    }
                }
                if (rStepInfo.btStepType != EnumStepType.stStop
                    && rStepInfo.btStepType != EnumStepType.stPause
                    && bOtherDefineVar == false)
                {
                    for (var nConstomVarIdx = 0; nConstomVarIdx < mainForm.m_AddConstomVarS.m_vcConstomVar.Count; nConstomVarIdx++)
                    {
                        if (mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar
                            || mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir)
                        {
                            if (mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_btDefineStatus == EnumVarDefineType.eVarDefineStatus_HasDefine)
                            {
                                PtrVarS ptrVarList = mainForm.m_PtrVarS;
                                FConstVarS fConstVarList = mainForm.m_FConstVarS;
                                IntConstVarS intConstVarList = mainForm.m_IntConstVarS;
                                U32ConstVarS u32ConstVarList = mainForm.m_U32ConstVarS;
                                ConstomVarS constomVarList = mainForm.m_AddConstomVarS;
                                MsgSubPackTAddS msgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
                                InterMediateVarS cInterMediateVarS = mainForm.m_InterMediateVarS;
                                ReversePolish myReverPolishDispose = new ReversePolish();
                                string strConstomVarName = new string(mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_vcchName);
                                string strConstomVarExp = new string(mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_vcchExpStr);
                                strConstomVarExp = strConstomVarExp.Trim("\0".ToCharArray());
                                strConstomVarName = strConstomVarName.Trim("\0".ToCharArray());
                                if (strConstomVarExp.Length == 0)
                                {
                                    continue;
                                }
                                strConstomVarExp = strConstomVarName + "=" + strConstomVarExp;
                                string strErrMsg = "";
                                Boolean boResult = myReverPolishDispose.ExplainVarToList(ref strConstomVarExp, ref constomVarList, ref ptrVarList, 
                                                    ref cInterMediateVarS,ref fConstVarList, ref intConstVarList, ref u32ConstVarList,
                                                    ref msgSubPackTAddS,  ref strErrMsg);

                                if (!boResult)
                                {
                                    MessageBox.Show(strErrMsg);
                                    return false;
                                }
                            }
                        }
                        else if(mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun )
                        {
                            if (mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_btDefineStatus == EnumVarDefineType.eVarDefineStatus_HasDefine)
                            {
                                PtrVarS ptrVarList = mainForm.m_PtrVarS;
                                FConstVarS fConstVarList = mainForm.m_FConstVarS;
                                IntConstVarS intConstVarList = mainForm.m_IntConstVarS;
                                U32ConstVarS u32ConstVarList = mainForm.m_U32ConstVarS;
                                ConstomVarS constomVarList = mainForm.m_AddConstomVarS;
                                MsgSubPackTAddS msgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
                                InterMediateVarS cInterMediateVarS = mainForm.m_InterMediateVarS;
                                ReversePolish myReverPolishDispose = new ReversePolish();
                                string strConstomVarName = new string(mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_vcchName);
                                string strConstomVarExp = new string(mainForm.m_AddConstomVarS.m_vcConstomVar[nConstomVarIdx].m_vcchExpStr);
                                //赋值表达式开始
                                string[] lines = strConstomVarExp.Split(new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                for (int lineIdx = 0; lineIdx < lines.Count(); lineIdx++)
                                {
                                    strConstomVarExp = lines[lineIdx];
                                    strConstomVarExp = strConstomVarExp.Trim("\0".ToCharArray());
                                    if (strConstomVarExp.Length == 0)
                                    {
                                        continue;
                                    }
                                    string strErrMsg = "";
                                    Boolean boResult = myReverPolishDispose.ExplainVarToList(ref strConstomVarExp,  ref constomVarList, ref ptrVarList, 
                                                                                             ref cInterMediateVarS, ref fConstVarList, ref intConstVarList, ref u32ConstVarList,
                                                                                             ref msgSubPackTAddS,  ref strErrMsg);

                                    if (!boResult)
                                    {
                                        MessageBox.Show(strErrMsg);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    bOtherDefineVar = true;
                }
                for (int i_StopCondParam = 0; i_StopCondParam < rStepInfo.m_vcStopParamS.m_vcStopCondParam.Length; i_StopCondParam++)
                {
                    if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam] == null)
                        continue;

                    if (rStepInfo.IsEnableStopCondPrmBit(i_StopCondParam) == false)
                        continue;
                    //stop,cont step don't save condition params which isn't USED !!! 
                    if ((rStepInfo.btStepType == EnumStepType.stStop) ||
                        (rStepInfo.btStepType == EnumStepType.stConditionAdd))
                        continue;
                    //将条件中时间完全和电压类条件的变量放到常量表
                    bool bModifyUint64Param2 = false;
                    if (48 == rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCond)
                    {
                        uint nStopVarID = 0;
                        int iChosenOtherId = (int)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondOtherID;
                        if (iChosenOtherId < vcParamNameS.Count())
                        {
                            nStopVarID = gGetVarIDByParamName(vcParamNameS[iChosenOtherId]);
                        }
                        else
                        {
                            nStopVarID = rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondOtherID;
                        }
                        if (24117297u == nStopVarID
                            || 24117300u == nStopVarID)
                        {
                            if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > 0)
                            {//变量，同时值>0
                                float fValue = (-(float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                mainForm.m_FConstVarS.AddFConstVarID(fValue);
                            }
                            else
                            {//立即值，或者值<=0正数
                                mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                            }
                        }
                        else
                            if (24117295u == nStopVarID
                                || 24117298u == nStopVarID)
                        {
                            if ((rStepInfo.btStepType == EnumStepType.stDChgCurr)
                                || (rStepInfo.btStepType == EnumStepType.stDChgPower)
                                || (rStepInfo.btStepType == EnumStepType.stDChgVolt)
                                || (rStepInfo.btStepType == EnumStepType.stDChgRes)
                                || (rStepInfo.btStepType == EnumStepType.stDChgCurrVolt)
                                || (rStepInfo.btStepType == EnumStepType.stDChgPowerVolt)
                                )
                            {
                                if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                    && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > 0)
                                {//变量，同时值>0
                                    float fValue = (-(float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                    mainForm.m_FConstVarS.AddFConstVarID(fValue);
                                }
                                else
                                {//立即值，或者值<=0正数
                                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                }
                            }
                            else if (rStepInfo.btStepType == EnumStepType.stPulse)
                            {
                                if (bPulseIsDisChg(rStepInfo))
                                {
                                    if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                        && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > 0)
                                    {//变量，同时值>0
                                        float fValue = (-(float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                        mainForm.m_FConstVarS.AddFConstVarID(fValue);
                                    }
                                    else
                                    {//立即值，或者值<=0正数
                                        mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                    }
                                }
                                else
                                {
                                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                }
                            }
                            else
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);

                            }

                        }
                    }
                    else
                    {
                        if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCond == 3)
                        {
                            bModifyUint64Param2 = true;
                        }
                        if (bChgMaxEnable && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCond == 1)
                        {
                            if ((rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                                || (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP))
                            {
                                if ((rStepInfo.btStepType == EnumStepType.stChgCurr)
                                  || (rStepInfo.btStepType == EnumStepType.stChgVolt)
                                  || (rStepInfo.btStepType == EnumStepType.stChgCurrVolt)
                                  || (rStepInfo.btStepType == EnumStepType.stChgPower)
                                  || (rStepInfo.btStepType == EnumStepType.stChgPowerVolt)
                                  || (rStepInfo.btStepType == EnumStepType.stChgRes)
                                  )
                                {
                                    if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                        && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > fStepChgMaxVolt)
                                    {
                                        fStepChgMaxVolt = (float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue;
                                    }
                                }
                            }
                        }
                    }
                    if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false)
                    {//变量
                        if (bModifyUint64Param2)
                        {
                            mainForm.m_U32U32ConstVarS.AddU32U32ConstVarID((uint)((ulong)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue / 1000000)
                              , (uint)(((ulong)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue % 1000000) * 1000));
                        }
                        else if ((5 == rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCond)
                        || (6 == rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCond))
                        {
                            if ((rStepInfo.btStepType == EnumStepType.stDChgCurr)
                               || (rStepInfo.btStepType == EnumStepType.stDChgPower)
                               || (rStepInfo.btStepType == EnumStepType.stDChgVolt)
                               || (rStepInfo.btStepType == EnumStepType.stDChgRes)
                               || (rStepInfo.btStepType == EnumStepType.stDChgCurrVolt)
                               || (rStepInfo.btStepType == EnumStepType.stDChgPowerVolt)
                               )
                            {
                                if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                    && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > 0)
                                {//变量，同时值>0
                                    float fValue = (-(float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                    mainForm.m_FConstVarS.AddFConstVarID(fValue);
                                }
                                else
                                {//立即值，或者值<=0正数
                                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                }
                            }
                            else if (rStepInfo.btStepType == EnumStepType.stPulse)
                            {
                                if (bPulseIsDisChg(rStepInfo))
                                {
                                    if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                        && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > 0)
                                    {//变量，同时值>0
                                        float fValue = (-(float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                        mainForm.m_FConstVarS.AddFConstVarID(fValue);
                                    }
                                    else
                                    {//立即值，或者值<=0正数
                                        mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                    }
                                }
                                else
                                {
                                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                }
                            }
                            else
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);


                            }
                        }
                        else if (2 == rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCond)
                        {
                            if ((rStepInfo.btStepType == EnumStepType.stDChgVolt)
                               || (rStepInfo.btStepType == EnumStepType.stDChgCurrVolt)
                               || (rStepInfo.btStepType == EnumStepType.stDChgPowerVolt)
                               || (rStepInfo.btStepType == EnumStepType.stDChgRes)
                               )
                            {
                                if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                    && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > 0)
                                {//变量，同时值>0
                                    float fValue = (-(float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                    mainForm.m_FConstVarS.AddFConstVarID(fValue);
                                }
                                else
                                {//立即值，或者值<=0正数
                                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                }

                            }
                            else if (rStepInfo.btStepType == EnumStepType.stDChgPower)
                            {
                                if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                    && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > 0)
                                {//变量，同时值>0
                                    float fValue = (-(float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                    mainForm.m_FConstVarS.AddFConstVarID(fValue);
                                }
                                else
                                {//立即值，或者值<=0正数
                                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                }
                            }
                            else if (
                                    rStepInfo.btStepType == EnumStepType.stPulse
                                )
                            {
                                if (bPulseIsDisChg(rStepInfo))
                                {
                                    if (8u == (uint)rStepInfo.stPulsePrm.dwPrmType)
                                    {
                                        if (rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].m_bEndCondValueType == false
                                            && rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue > 0)
                                        {//变量，同时值>0
                                            float fValue = (-(float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                            mainForm.m_FConstVarS.AddFConstVarID(fValue);
                                        }
                                        else
                                        {//立即值，或者值<=0正数
                                            mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                        }
                                    }
                                    else
                                    {
                                        mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                    }
                                }
                                else
                                {
                                    mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                                }
                            }
                            else
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                            }
                        }
                        else
                        {
                            mainForm.m_FConstVarS.AddFConstVarID((float)rStepInfo.m_vcStopParamS.m_vcStopCondParam[i_StopCondParam].endCondValue);
                        }
                    }
                }
            }
            if (stepInfoTs.m_DBTestInfoExpand.fChgMaxValue > 0)
            {
                mainForm.m_FConstVarS.AddFConstVarID(stepInfoTs.m_DBTestInfoExpand.fChgMaxValue);
            }
            if (fStepChgMaxVolt > 0)
            {
                mainForm.m_FConstVarS.AddFConstVarID(fStepChgMaxVolt);
            }
            return true;
        }

        public bool AddProfPrtParamToConstVar(ProfessialProtectParam mProfProtectParam)
        {
            ProfessialProtectParam m_ProfProtectParam = mProfProtectParam;
            if (mProfProtectParam.btProPrtEnable > 0)
            {
                if (m_ProfProtectParam.bTelletia_CVSpeedSetting == true)
                {
                    if (m_ProfProtectParam.bTelletia_CVSpeedCapOrVolt == true)
                    {
                        if (m_ProfProtectParam.bCVVSpeedSetting1 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CVVoltSpeedSetting1[i]);
                            }
                        }
                        if (m_ProfProtectParam.bCVVSpeedSetting2 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CVVoltSpeedSetting2[i]);
                            }
                        }
                        if (m_ProfProtectParam.bCVVSpeedSetting3 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CVVoltSpeedSetting3[i]);
                            }
                        }
                    }
                    else
                    {
                        if (m_ProfProtectParam.bCVCapSpeedSetting1 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CVCapSpeedSetting1[i]);
                            }
                        }
                        if (m_ProfProtectParam.bCVCapSpeedSetting2 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CVCapSpeedSetting2[i]);
                            }
                        }
                        if (m_ProfProtectParam.bCVCapSpeedSetting3 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CVCapSpeedSetting3[i]);
                            }
                        }
                    }
                }

                if (m_ProfProtectParam.bTelletia_CCPrtCurProtect == true)
                {
                    if (m_ProfProtectParam.dTelletia_CCPrtCurAbs > 0)
                    {
                        mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CCPrtCurAbs);
                    }
                    if (m_ProfProtectParam.dTelletia_CCPrtCurPerCentage > 0)
                    {
                        mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CCPrtCurPerCentage);
                    }
                }
                if (m_ProfProtectParam.bTelletia_CCVolBiasSetting == true)
                {
                    if (m_ProfProtectParam.bCCVBiasSetting1 == true)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CCVolBiasSetting1[i]);
                        }
                    }
                    if (m_ProfProtectParam.bCCVBiasSetting2 == true)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CCVolBiasSetting2[i]);
                        }
                    }
                    if (m_ProfProtectParam.bCCVBiasSetting3 == true)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_CCVolBiasSetting3[i]);
                        }
                    }
                }
                if (m_ProfProtectParam.bTelletia_VoltDescendErrorCount == true)
                {
                    mainForm.m_U32ConstVarS.AddU32ConstVarID(m_ProfProtectParam.dwTelletia_VoltDescendErrorCount);
                }
                if (m_ProfProtectParam.bTelletia_PrtVolProtect == true)
                {
                    if (m_ProfProtectParam.dTelletia_PrtVolAbs > 0)
                    {
                        mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_PrtVolAbs);
                    }
                    if (m_ProfProtectParam.dTelletia_PrtVolPerCentage > 0)
                    {
                        mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_PrtVolPerCentage);
                    }
                }
                if (m_ProfProtectParam.bTelletia_CurBiasSetting == true)
                {
                    if (m_ProfProtectParam.bCurBiasSetting1 == true)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_PrtCurrBias1[i]);
                        }
                    }
                    if (m_ProfProtectParam.bCurBiasSetting2 == true)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_PrtCurrBias2[i]);
                        }
                    }
                    if (m_ProfProtectParam.bCurBiasSetting3 == true)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_PrtCurrBias3[i]);
                        }
                    }
                }
                if (m_ProfProtectParam.bTelletia_CurrRiseErrorCount == true)
                {
                    mainForm.m_U32ConstVarS.AddU32ConstVarID((uint)m_ProfProtectParam.dwTelletia_CurrRiseErrorCount);
                }
                if (m_ProfProtectParam.bTelletia_VoltRiseErrorCount == true)
                {
                    mainForm.m_U32ConstVarS.AddU32ConstVarID((uint)m_ProfProtectParam.dwTelletia_VoltRiseErrorCount);
                }
                if (m_ProfProtectParam.bTelletia_DCVDescendSetting == true)
                {
                    if (m_ProfProtectParam.bTelletia_DCVDescendCapOrVolt == true)
                    {
                        if (m_ProfProtectParam.bDCVVDescendSetting1 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_DCVVoltDescendSetting1[i]);
                            }
                        }
                        if (m_ProfProtectParam.bDCVVDescendSetting2 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_DCVVoltDescendSetting2[i]);
                            }
                        }
                        if (m_ProfProtectParam.bDCVVDescendSetting3 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_DCVVoltDescendSetting3[i]);
                            }
                        }
                    }
                    else
                    {
                        if (m_ProfProtectParam.bDCVCapDescendSetting1 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_DCVCapDescendSetting1[i]);
                            }
                        }
                        if (m_ProfProtectParam.bDCVCapDescendSetting2 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_DCVCapDescendSetting2[i]);
                            }
                        }
                        if (m_ProfProtectParam.bDCVCapDescendSetting3 == true)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                mainForm.m_FConstVarS.AddFConstVarID((float)m_ProfProtectParam.dTelletia_DCVCapDescendSetting3[i]);
                            }
                        }
                    }
                }
            }
            return true;
        }


        public UInt32 ConvertByteCycle(byte[] btCycleStackID)
        {
            return (UInt32)(btCycleStackID[0] | (btCycleStackID[1] << 8) | (btCycleStackID[2] << 16) | (btCycleStackID[3] << 24));
        }

    }
}
