/*
 * Encodes the special parameter blocks of a test step into binStreamA3 and builds
 * variable-initialisation instruction words. Each block writer notes the stream position, encodes
 * one block, asserts that the bytes written equal the block's getEncodeSize, pads to a multiple of
 * 4 bytes and returns a TESTSTEPCP command ORed with the current mainForm.m_dwSpecialID. It then
 * advances that shared counter by the padded length in 4-byte words, so each command depends on
 * every block written before it. Several writers first replace parameter-name indices or constant
 * values with variable IDs and write those back into stepT. The WriteVarInit methods append
 * fixed-pattern words to a list instead.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using OfficeOpenXml;


namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Resolves variable IDs in the first 16 pulse profiles, converts stepT.stPulsePrm into an
        /// st_PulsePrmExCode sized for 16 profiles, encodes it to binStreamA3 and returns
        /// enmTestStepCommand_TestPulse ORed with m_dwSpecialID as it stood before this block. The
        /// resolved IDs are stored back into stepT.stPulsePrm, so afterwards the caller's step
        /// holds variable IDs where it held parameter-name indices.
        /// </summary>
        private UInt32 WriteStepPulse(
            ref StepInfoExcute stepInfoExcuteTmp,
            ref StepInfoT stepT,
            ref BinaryWriter binStreamA3,
            ref string strError
            )
        {
            UInt32 dwVarID = 0;
            // A stored ID below vcParamName's count is used as an index into this shared list and
            // replaced by that name's variable ID; an ID at or above the count is kept unchanged.
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
            // The start position lets the length check and the padding below measure only this
            // block's bytes.
            long dwOldPos = binStreamA3.BaseStream.Position;
            st_PulsePrmExCode pulsePrmExCodeTmp = new st_PulsePrmExCode(16);


            // dwPulseCount is compared as ulong; only indices 0 to 15 are resolved, and any
            // profile past the sixteenth is left as it is here.
            for (int nIndex = 0; (ulong)nIndex < stepT.stPulsePrm.dwPulseCount; ++nIndex)
            {
                if (nIndex < 16)
                {
                    // A set bf...Type flag means the matching dwf...ID field holds an index to
                    // resolve; a clear flag leaves the field untouched. Example: with 5 names,
                    // dwfValueID 3 becomes gGetVarIDByParamName(vcParamName[3]), while dwfValueID
                    // 7 stays 7.
                    if (stepT.stPulsePrm.pulseProfile[nIndex].bfValueType)
                    {
                        int nValResult = (int)stepT.stPulsePrm.pulseProfile[nIndex].dwfValueID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.stPulsePrm.pulseProfile[nIndex].dwfValueID;
                        }

                        stepT.stPulsePrm.pulseProfile[nIndex].dwfValueID = dwVarID;
                    }

                    // The upper voltage protection ID follows the same rule; each flag is tested
                    // on its own, so any mix of set and clear flags is handled.
                    if (stepT.stPulsePrm.pulseProfile[nIndex].bfPrtVoltUpperType)
                    {
                        int nValResult = (int)stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtVoltUpperID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtVoltUpperID;
                        }

                        stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtVoltUpperID = dwVarID;
                    }

                    // Lower voltage protection ID, resolved by the same index-or-keep rule.
                    if (stepT.stPulsePrm.pulseProfile[nIndex].bfPrtVoltLowerType)
                    {
                        int nValResult = (int)stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtVoltLowerID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtVoltLowerID;
                        }

                        stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtVoltLowerID = dwVarID;
                    }

                    // Upper and lower current protection IDs follow the same rule.
                    if (stepT.stPulsePrm.pulseProfile[nIndex].bfPrtCurrUpperType)
                    {
                        int nValResult = (int)stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtCurrUpperID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtCurrUpperID;
                        }

                        stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtCurrUpperID = dwVarID;

                    }

                    if (stepT.stPulsePrm.pulseProfile[nIndex].bfPrtCurrLowerType)
                    {
                        int nValResult = (int)stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtCurrLowerID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtCurrLowerID;
                        }

                        stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtCurrLowerID = dwVarID;

                    }

                    // The delta voltage and delta current IDs are resolved the same way.
                    if (stepT.stPulsePrm.pulseProfile[nIndex].bfPrtDeltaVoltType)
                    {
                        int nValResult = (int)stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtDeltaVoltID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtDeltaVoltID;
                        }

                        stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtDeltaVoltID = dwVarID;
                    }

                    if (stepT.stPulsePrm.pulseProfile[nIndex].bfPrtDeltaCurrType)
                    {
                        int nValResult = (int)stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtDeltaCurrID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtDeltaCurrID;
                        }

                        stepT.stPulsePrm.pulseProfile[nIndex].dwfPrtDeltaCurrID = dwVarID;

                    }

                    // The condition voltage ID is the last field resolved for each profile.
                    if (stepT.stPulsePrm.pulseProfile[nIndex].bfCndVoltType)
                    {
                        int nValResult = (int)stepT.stPulsePrm.pulseProfile[nIndex].dwfCndVoltID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.stPulsePrm.pulseProfile[nIndex].dwfCndVoltID;
                        }

                        stepT.stPulsePrm.pulseProfile[nIndex].dwfCndVoltID = dwVarID;

                    }

                    stepT.stPulsePrm.pulseProfile[nIndex].dwReserve = 
                        stepT.stPulsePrm.pulseProfile[nIndex].dwReserve;


                }
            }


            // The conversion reads the whole stPulsePrm after the in-place ID rewrite and takes
            // the shared m_FConstVarS table by ref, so the loop above must finish first.
            pulsePrmExCodeTmp.PulseToExCode(stepT.stPulsePrm, ref mainForm.m_FConstVarS);

            pulsePrmExCodeTmp.Encode(binStreamA3);

            // Bytes actually written are compared with the size the encoder reports; a mismatch is
            // reported through Trace.Assert.
            UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);
            if (dwOldSize != pulsePrmExCodeTmp.getEncodeSize())
            {
                Trace.Assert(false, "Pulse缓冲区长度不一致 ");
            }

            // The command word is formed before m_dwSpecialID is advanced, so it carries the
            // counter value at the start of this block.
            UInt32 dwExcution = (UInt32)TESTSTEPCP.enmTestStepCommand_TestPulse | mainForm.m_dwSpecialID;
            // Example: a 10-byte block gives align4 = 2 with remainder 2, so align4 becomes 3, 12
            // − 10 = 2 zero bytes are written and m_dwSpecialID grows by 3. A length already
            // divisible by 4 gets no padding.
            UInt32 align4 = dwOldSize / 4;
            if (dwOldSize % 4 != 0)
            {
                align4++;
                UInt32 tmp = (align4 * 4 - dwOldSize);
                for (int nIndex = 0; nIndex < tmp; nIndex++)
                {
                    binStreamA3.Write((Byte)0);
                }
            }
            // m_dwSpecialID is shared by every writer in this class; the next block's command word
            // starts from the value left here.
            mainForm.m_dwSpecialID += align4;
            return dwExcution;
        }


        /// <summary>
        /// Builds a WavyS_Excode for the voltage rise-error profile from up to three bias settings,
        /// encodes it to binStreamA3 and returns enmTestStepCommand_LoadProfileVoltRiseErrorParam
        /// ORed with m_dwSpecialID. When bTelletia_CCVolBiasSetting is clear, all three slots keep
        /// the values the WavyS_Excode constructor gave them, yet nValidCnt is still copied and the
        /// block is still written and padded.
        /// </summary>
        private UInt32 WriteVoltageWavyProfParam(
            ref StepInfoT stepT,
            ref BinaryWriter binStreamA3,
            ref string strError)
        {


            long dwOldPos = binStreamA3.BaseStream.Position;
            // A fresh object is built on each call, so a slot that is not filled below keeps its
            // constructor values rather than anything from an earlier step.
            WavyS_Excode wavyStTmp = new WavyS_Excode();
            bool isAllValidParam = false;

            if (stepT.mProfPrtParam.bTelletia_CCVolBiasSetting)
            {
                if (stepT.mProfPrtParam.bCCVBiasSetting1)
                {
                    // isAllValidParam is set to true before each slot check, so one slot's result
                    // never carries into the next.
                    isAllValidParam = true;

                    // A slot is filled only when all three of its values are strictly positive:
                    // for {0.5, 2.0, 0} the third value fails, the loop breaks and mWavy[0] keeps
                    // its default. Values map as index 0 to fCapLower, 1 to fCapUpper, 2 to
                    // fBiasValue.
                    for (int nIndex = 0; nIndex < 3; ++nIndex)
                    {
                        if (stepT.mProfPrtParam.dTelletia_CCVolBiasSetting1[nIndex] <= 0)
                        {
                            isAllValidParam = false;
                            break;
                        }
                    }

                    if (isAllValidParam)
                    {
                        // The double settings are narrowed to float when stored.
                        wavyStTmp.mWavy[0].fCapLower = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting1[0];
                        wavyStTmp.mWavy[0].fCapUpper = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting1[1];
                        wavyStTmp.mWavy[0].fBiasValue = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting1[2];
                    }
                }

                // Setting 2 fills mWavy[1] and setting 3 fills mWavy[2]; each enable flag is
                // tested independently of the others.
                if (stepT.mProfPrtParam.bCCVBiasSetting2)
                {
                    isAllValidParam = true;

                    for (int nIndex = 0; nIndex < 3; ++nIndex)
                    {
                        if (stepT.mProfPrtParam.dTelletia_CCVolBiasSetting2[nIndex] <= 0)
                        {
                            isAllValidParam = false;
                            break;
                        }
                    }

                    if (isAllValidParam)
                    {
                        wavyStTmp.mWavy[1].fCapLower = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting2[0];
                        wavyStTmp.mWavy[1].fCapUpper = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting2[1];
                        wavyStTmp.mWavy[1].fBiasValue = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting2[2];
                    }
                }

                if (stepT.mProfPrtParam.bCCVBiasSetting3)
                {
                    isAllValidParam = true;

                    for (int nIndex = 0; nIndex < 3; ++nIndex)
                    {
                        if (stepT.mProfPrtParam.dTelletia_CCVolBiasSetting3[nIndex] <= 0)
                        {
                            isAllValidParam = false;
                            break;
                        }
                    }

                    if (isAllValidParam)
                    {
                        wavyStTmp.mWavy[2].fCapLower = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting3[0];
                        wavyStTmp.mWavy[2].fCapUpper = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting3[1];
                        wavyStTmp.mWavy[2].fBiasValue = (float)stepT.mProfPrtParam.dTelletia_CCVolBiasSetting3[2];
                    }
                }

            }


            // nValidCnt is assigned outside the master-flag check, so
            // dwTelletia_VoltRiseErrorCount is encoded even when no slot was filled.
            wavyStTmp.nValidCnt = stepT.mProfPrtParam.dwTelletia_VoltRiseErrorCount;


            wavyStTmp.Encode(binStreamA3, ref strError);

            UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);
            if (dwOldSize != wavyStTmp.getEncodeSize())
            {
                Trace.Assert(false, "VoltWavy缓冲区长度不一致 ");
            }

            // Formed before the counter is advanced, like every other command word here.
            UInt32 dwExcution = (UInt32)TESTSTEPCP.enmTestStepCommand_LoadProfileVoltRiseErrorParam | mainForm.m_dwSpecialID;

            UInt32 align4 = dwOldSize / 4;
            if (dwOldSize % 4 != 0)
            {
                align4++;
                UInt32 tmp = (align4 * 4 - dwOldSize);
                for (int nIndex = 0; nIndex < tmp; nIndex++)
                {
                    binStreamA3.Write((Byte)0);
                }
            }
            mainForm.m_dwSpecialID += align4;
            return dwExcution;
        }



        /// <summary>
        /// Builds the current rise-error profile block with the same slot rules as
        /// WriteVoltageWavyProfParam: bTelletia_CurBiasSetting gates all three slots, each of
        /// bCurBiasSetting1 to 3 gates one slot, and a slot is filled only when all three of its
        /// dTelletia_PrtCurrBias values are above zero. Returns
        /// enmTestStepCommand_LoadProfileCurrRiseErrorParam ORed with m_dwSpecialID and advances
        /// the counter by the padded word count.
        /// </summary>
        private UInt32 WriteCurrentWavyProfParam(
            ref StepInfoT stepT,
            ref BinaryWriter binStreamA3,
            ref string strError)
        {


            long dwOldPos = binStreamA3.BaseStream.Position;
            WavyS_Excode wavyStTmp = new WavyS_Excode();


            bool isAllValidParam = false;

            if (stepT.mProfPrtParam.bTelletia_CurBiasSetting)
            {
                if (stepT.mProfPrtParam.bCurBiasSetting1)
                {
                    isAllValidParam = true;

                    // Example: {1.0, 3.0, 0.2} passes all three checks and fills mWavy[0]; {1.0,
                    // -3.0, 0.2} breaks at index 1 and leaves it at its default.
                    for (int nIndex = 0; nIndex < 3; ++nIndex)
                    {
                        if (stepT.mProfPrtParam.dTelletia_PrtCurrBias1[nIndex] <= 0)
                        {
                            isAllValidParam = false;
                            break;
                        }
                    }

                    if (isAllValidParam)
                    {
                        wavyStTmp.mWavy[0].fCapLower = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias1[0];
                        wavyStTmp.mWavy[0].fCapUpper = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias1[1];
                        wavyStTmp.mWavy[0].fBiasValue = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias1[2];

                    }
                }

                if (stepT.mProfPrtParam.bCurBiasSetting2)
                {
                    isAllValidParam = true;

                    for (int nIndex = 0; nIndex < 3; ++nIndex)
                    {
                        if (stepT.mProfPrtParam.dTelletia_PrtCurrBias2[nIndex] <= 0)
                        {
                            isAllValidParam = false;
                            break;
                        }
                    }

                    if (isAllValidParam)
                    {
                        wavyStTmp.mWavy[1].fCapLower = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias2[0];
                        wavyStTmp.mWavy[1].fCapUpper = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias2[1];
                        wavyStTmp.mWavy[1].fBiasValue = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias2[2];

                    }
                }

                if (stepT.mProfPrtParam.bCurBiasSetting3)
                {
                    isAllValidParam = true;

                    for (int nIndex = 0; nIndex < 3; ++nIndex)
                    {
                        if (stepT.mProfPrtParam.dTelletia_PrtCurrBias3[nIndex] <= 0)
                        {
                            isAllValidParam = false;
                            break;
                        }
                    }

                    if (isAllValidParam)
                    {
                        wavyStTmp.mWavy[2].fCapLower = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias3[0];
                        wavyStTmp.mWavy[2].fCapUpper = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias3[1];
                        wavyStTmp.mWavy[2].fBiasValue = (float)stepT.mProfPrtParam.dTelletia_PrtCurrBias3[2];

                    }
                }
            }

            // dwTelletia_CurrRiseErrorCount is copied whether or not any slot was filled.
            wavyStTmp.nValidCnt = stepT.mProfPrtParam.dwTelletia_CurrRiseErrorCount;


            wavyStTmp.Encode(binStreamA3, ref strError);

            UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);
            if (dwOldSize != wavyStTmp.getEncodeSize())
            {
                Trace.Assert(false, "CurrentWavy缓冲区长度不一致 ");
            }

            UInt32 dwExcution = (UInt32)TESTSTEPCP.enmTestStepCommand_LoadProfileCurrRiseErrorParam | mainForm.m_dwSpecialID;

            UInt32 align4 = dwOldSize / 4;
            if (dwOldSize % 4 != 0)
            {
                align4++;
                UInt32 tmp = (align4 * 4 - dwOldSize);
                for (int nIndex = 0; nIndex < tmp; nIndex++)
                {
                    binStreamA3.Write((Byte)0);
                }
            }
            mainForm.m_dwSpecialID += align4;
            return dwExcution;
        }

        /// <summary>
        /// Writes the DCR measurement block: copies the two pulse times and the rest time, resolves
        /// the two currents into IDs, encodes with 129 as the first argument and returns
        /// enmTestStepCommand_McuControl_DCR ORed with m_dwSpecialID.
        /// </summary>
        private UInt32 WriteStepMeasureRes(
            ref StepInfoT stepT,
            ref BinaryWriter binStreamA3,
            ref string strError)
        {

            long dwOldPos = binStreamA3.BaseStream.Position;
            UInt32 dwVarID = 0;
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
            // Fields not assigned below keep the values set by this constructor.
            st_DCRPrm_ExCode dCRPrm_ExCodeTmp = new st_DCRPrm_ExCode(0);

            dCRPrm_ExCodeTmp.tmDCRPulse1 = stepT.stDCRPrm.tmDCRPulse1;
            dCRPrm_ExCodeTmp.tmDCRPulse2 = stepT.stDCRPrm.tmDCRPulse2;
            dCRPrm_ExCodeTmp.tmRest = stepT.stDCRPrm.tmRest;

            // With bDCRCurr1Type set, dwDCRCurr1ID is an index into vcParamName; in range, the
            // resolved ID goes both into the encoded block and back into stepT. Out of range,
            // neither is assigned, so the block keeps its constructor value for dwDCRCurr1ID and
            // fDCRCurr1 is not copied.
            if (stepT.stDCRPrm.bDCRCurr1Type)
            {
                int nValResult = (int)stepT.stDCRPrm.dwDCRCurr1ID;
                if (stepT.stDCRPrm.dwDCRCurr1ID < vcParamName.Count())
                {

                    dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                    dCRPrm_ExCodeTmp.dwDCRCurr1ID = dwVarID;
                    stepT.stDCRPrm.dwDCRCurr1ID = dwVarID;

                }
            }
            else
            {
                // With the flag clear, the constant current is looked up in m_FConstVarS for its
                // ID and the value itself is copied too, so the block carries both the ID and the
                // number.
                dCRPrm_ExCodeTmp.dwDCRCurr1ID = mainForm.m_FConstVarS.gGetIDByValue(stepT.stDCRPrm.fDCRCurr1);
                dCRPrm_ExCodeTmp.fDCRCurr1 = stepT.stDCRPrm.fDCRCurr1;
            }

            // The second current uses the same two paths as the first.
            if (stepT.stDCRPrm.bDCRCurr2Type)
            {
                int nValResult = (int)stepT.stDCRPrm.dwDCRCurr2ID;
                if (stepT.stDCRPrm.dwDCRCurr2ID < vcParamName.Count())
                {

                    dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                    dCRPrm_ExCodeTmp.dwDCRCurr2ID = dwVarID;
                    stepT.stDCRPrm.dwDCRCurr2ID = dwVarID;

                }
            }
            else
            {
                dCRPrm_ExCodeTmp.dwDCRCurr2ID = mainForm.m_FConstVarS.gGetIDByValue(stepT.stDCRPrm.fDCRCurr2);
                dCRPrm_ExCodeTmp.fDCRCurr2 = stepT.stDCRPrm.fDCRCurr2;
            }


            // The length check below compares against getEncodeSize, so any size depending on the
            // 129 argument must be reflected there.
            dCRPrm_ExCodeTmp.Encode(129, binStreamA3, ref strError);
            UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);
            if (dwOldSize != dCRPrm_ExCodeTmp.getEncodeSize())
            {
                Trace.Assert(false, "DCR缓冲区长度不一致 ");
            }

            UInt32 dwExcution = (UInt32)TESTSTEPCP.enmTestStepCommand_McuControl_DCR | mainForm.m_dwSpecialID;
            UInt32 align4 = dwOldSize / 4;
            if (dwOldSize % 4 != 0)
            {
                align4++;
                UInt32 tmp = (align4 * 4 - dwOldSize);
                for (int nIndex = 0; nIndex < tmp; nIndex++)
                {
                    binStreamA3.Write((Byte)0);
                }
            }
            mainForm.m_dwSpecialID += align4;
            return dwExcution;

        }

        /// <summary>
        /// Writes the KBCV block straight from stepT.stCVPrm with no ID resolution, checks its
        /// length, pads it to 4 bytes and returns enmTestStepCommand_KBCV ORed with m_dwSpecialID.
        /// </summary>
        private UInt32 WriteStepCycVolt(
            ref StepInfoT stepT,
            ref BinaryWriter binStreamA3,
            ref string strError)
        {

            long dwOldPos = binStreamA3.BaseStream.Position;

            stepT.stCVPrm.Encode(binStreamA3, ref strError);
            UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);
            if (dwOldSize != stepT.stCVPrm.getEncodeSize())
            {
                Trace.Assert(false, "KBCV缓冲区长度不一致 ");
            }

            UInt32 dwExcution = (UInt32)TESTSTEPCP.enmTestStepCommand_KBCV | mainForm.m_dwSpecialID;
            UInt32 align4 = dwOldSize / 4;
            if (dwOldSize % 4 != 0)
            {
                align4++;
                UInt32 tmp = (align4 * 4 - dwOldSize);
                for (int nIndex = 0; nIndex < tmp; nIndex++)
                {
                    binStreamA3.Write((Byte)0);
                }
            }
            mainForm.m_dwSpecialID += align4;
            return dwExcution;

        }


        /// <summary>
        /// Writes stepT.mChamberParam as the temperature and humidity block, checks its length,
        /// pads it and returns enmTestStepCommand_SimIncTH ORed with m_dwSpecialID.
        /// </summary>
        private UInt32 WriteTemptureRH(
            ref StepInfoT stepT,
            ref BinaryWriter binStreamA3,
            ref string strError)
        {
            long dwOldPos = binStreamA3.BaseStream.Position;
            stepT.mChamberParam.Encode(binStreamA3, ref strError);
            UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);
            if (dwOldSize != stepT.mChamberParam.getEncodeSize())
            {
                Trace.Assert(false, "IncTHPara缓冲区长度不一致 ");
            }

            UInt32 dwExcution = (UInt32)TESTSTEPCP.enmTestStepCommand_SimIncTH | mainForm.m_dwSpecialID;
            UInt32 align4 = dwOldSize / 4;
            if (dwOldSize % 4 != 0)
            {
                align4++;
                UInt32 tmp = (align4 * 4 - dwOldSize);

                for (int nIndex = 0; nIndex < tmp; nIndex++)
                {
                    binStreamA3.Write((Byte)0);
                }
            }
            mainForm.m_dwSpecialID += align4;
            return dwExcution;

        }

        /// <summary>
        /// Writes stepT.stSIMFile and returns enmTestStepCommand_VirtualBattery ORed with
        /// m_dwSpecialID; padding and the counter step are based purely on the bytes Encode wrote.
        /// </summary>
        private UInt32 WriteStepSIMFile(
            ref StepInfoT stepT,
            ref BinaryWriter binStreamA3,
            ref string strError)
        {
            long dwOldPos = binStreamA3.BaseStream.Position;

            stepT.stSIMFile.Encode(binStreamA3, ref strError);
            UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);

            UInt32 dwExcution = (UInt32)TESTSTEPCP.enmTestStepCommand_VirtualBattery | mainForm.m_dwSpecialID;
            UInt32 align4 = dwOldSize / 4;
            if (dwOldSize % 4 != 0)
            {
                align4++;
                UInt32 tmp = (align4 * 4 - dwOldSize);
                for (int nIndex = 0; nIndex < tmp; nIndex++)
                {
                    binStreamA3.Write((Byte)0);
                }
            }
            mainForm.m_dwSpecialID += align4;
            return dwExcution;
        }

        /// <summary>
        /// Writes stop condition nIndex to binStreamA3 and returns enmTestStepCondJudge ORed with
        /// m_dwSpecialID. When the demo entry exists and the step enables that bit, nActPrm is
        /// chosen first: a call writes its codes to binStreamA1 and stores a packed address, an SMB
        /// setting is written to binStreamA3 as an instruction, and a bus setting stores its ID.
        /// The delay is then copied and the condition encoded.
        /// </summary>
        private UInt32 WriteStepCndExpr(
            ref StepInfoExcute stepInfoExcuteTmp,
            StepInfoT stepT,
            int nIndex,
            ref BinaryWriter binStreamA1,
            ref BinaryWriter binStreamA3,
            ref string strError)
        {
            UInt32 dwTotalSize = 0;
            // An index outside 0 to 32 returns 0 with nothing written and m_dwSpecialID unchanged.
            if (nIndex < 0 || nIndex > 32)
            {
                return 0;
            }


            long dwOldPos = binStreamA3.BaseStream.Position;

            if (stepInfoExcuteTmp.m_hStopCondParamsDemo.m_vcStopCondParamDemo[nIndex] != null)
            {
                if (stepT.IsEnableStopCondPrmBit(nIndex))
                {
                    StopCondParamDemo stopCondParamDemoTmp = stepInfoExcuteTmp.m_hStopCondParamsDemo.m_vcStopCondParamDemo[nIndex];
                    // Only an nActPrm of 1 leads to an action; it is cleared first, so if no
                    // action flag is set, the code list is empty or the SMB index is out of range,
                    // 0 is what gets encoded.
                    if (stopCondParamDemoTmp.nActPrm == 1)
                    {
                        stopCondParamDemoTmp.nActPrm = 0;

                        // m_bCallPrm is checked before m_bSetSMB, and m_bSetSMB before
                        // m_bSetBusEx; only the first flag that is set is acted on.
                        if (stepT.m_vcStopParamS.m_vcStopCondParam[nIndex].m_bCallPrm)
                        {
                            if (stepInfoExcuteTmp.m_hExcuteCodesStopCondDemo.m_vcExcuteCodeSDemo[nIndex] != null)
                            {
                                ExcuteCodeS excuteCodeSTmp = stepInfoExcuteTmp.m_hExcuteCodesStopCondDemo.m_vcExcuteCodeSDemo[nIndex];
                                int nCount = excuteCodeSTmp.m_vcExcuteCodes.Count;
                                UInt32 dwAddressTmp = 0;
                                // An empty code list leaves nActPrm at 0 and writes nothing to
                                // binStreamA1.
                                if (nCount > 0)
                                {
                                    // The codes go to binStreamA1, not binStreamA3, and the
                                    // address returned for them is what the condition refers to.
                                    dwAddressTmp = WriteExcutionsToInsts(excuteCodeSTmp, ref binStreamA1, false, stepT.dwStepID);
                                    // An address at or above 0xFFF00000 shows a message box and is
                                    // replaced by 0 before packing.
                                    if (dwAddressTmp >= 0xFFF00000)
                                    {
                                        System.Windows.Forms.MessageBox.Show("执行代码地址超过ID的低20位表示范围，请检查！！！");

                                        dwAddressTmp = 0;
                                    }

                                    // Only the low 20 bits survive and 0x0C000000 is ORed above
                                    // them: 0x12345 becomes 0x0C012345, while 0x123456 loses its
                                    // top digit and becomes 0x0C023456.
                                    dwAddressTmp = dwAddressTmp & 0xfffff;

                                    dwAddressTmp = 0x0C000000 | dwAddressTmp;

                                    stopCondParamDemoTmp.nActPrm = dwAddressTmp;
                                }
                            }
                        }
                        else if (stepT.m_vcStopParamS.m_vcStopCondParam[nIndex].m_bSetSMB)
                        {
                            SetSMBStS smbStsTmp = mainForm.m_SetSMBsts;
                            // The SMB index must be below the number of entries in
                            // mainForm.m_SetSMBsts; otherwise nActPrm stays 0.
                            if (stepT.m_vcStopParamS.m_vcStopCondParam[nIndex].dwSetSMBID >= 0
                                && stepT.m_vcStopParamS.m_vcStopCondParam[nIndex].dwSetSMBID < smbStsTmp.m_vcSetSMBStS.Count())
                            {
                                UInt32 dwTmp = 0;
                                SetSMBSt setSMBStTmp = smbStsTmp.m_vcSetSMBStS[(int)stepT.m_vcStopParamS.m_vcStopCondParam[nIndex].dwSetSMBID];
                                // The SMB instruction is written to binStreamA3 ahead of the
                                // condition block, and its return value becomes the condition's
                                // nActPrm.
                                dwTmp = WriteSetSMBAsInst(ref setSMBStTmp, ref binStreamA3);
                                stopCondParamDemoTmp.nActPrm = dwTmp;
                            }

                        }
                        else if (stepT.m_vcStopParamS.m_vcStopCondParam[nIndex].m_bSetBusEx)
                        {
                            stopCondParamDemoTmp.nActPrm = stepT.m_vcStopParamS.m_vcStopCondParam[nIndex].dwSetBusExID;
                        }
                    }
                    else
                    {
                        // Any nActPrm other than 1 is encoded as 0.
                        stopCondParamDemoTmp.nActPrm = 0;
                    }



                    // The start is read again here so the size check covers only the condition
                    // block, not an SMB instruction written just before it.
                    dwOldPos = binStreamA3.BaseStream.Position;
                    stopCondParamDemoTmp.nDelayTime = stepT.m_vcStopParamS.m_vcStopCondParam[nIndex].nDelayTime;
                    stopCondParamDemoTmp.Encode(binStreamA3, ref strError);
                    // dwTotalSize holds the expected length, which stays 0 when the entry is null
                    // or its bit is not enabled.
                    dwTotalSize += stopCondParamDemoTmp.getEncodeSize();

                }
            }


            // On the null or disabled path both sizes are 0, nothing is padded and align4 is 0,
            // yet a command word with the unchanged counter is still returned.
            UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);
            if (dwOldSize != dwTotalSize)
            {
                Trace.Assert(false, "条件表达式与缓冲区长度不一致 ");
            }

            UInt32 dwExcution = (UInt32)TESTSTEPCP.enmTestStepCondJudge | mainForm.m_dwSpecialID;
            UInt32 align4 = dwOldSize / 4;
            if (dwOldSize % 4 != 0)
            {
                align4++;
                UInt32 tmp = (align4 * 4 - dwOldSize);
                for (int nIndex1 = 0; nIndex1 < tmp; nIndex1++)
                {
                    binStreamA3.Write((Byte)0);
                }
            }
            mainForm.m_dwSpecialID += align4;
            return dwExcution;
        }


        /// <summary>
        /// Converts each non-null detailed-record setting into a RecordDetailStSave with resolved
        /// IDs, writes them all to binStreamA3 and returns
        /// enmTestStepCommand_SetDataFrequentSampling ORed with m_dwSpecialID. Every resolved ID is
        /// also written back into stepT. With no non-null entry, nothing is written and 0 is
        /// returned.
        /// </summary>
        private UInt32 WriteStepRecordDetail(
            ref StepInfoT stepT,
            ref BinaryWriter binStreamA3,
            ref string strError
            )
        {

            // vbSetData turns true at the first non-null entry and alone decides whether the block
            // is written.
            bool vbSetData = false;

            UInt32 dwVarID = 0;
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
            RecordDetailSetStSaveS recordDetailSetStSaveS = new RecordDetailSetStSaveS();


            for (int nIndex = 0; nIndex < stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS.Count(); ++nIndex)
            {
                if (stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex] != null)
                {
                    vbSetData = true;
                    RecordDetailStSave recordDetailStSaveTmp = new RecordDetailStSave();

                    recordDetailStSaveTmp.btDFDataType = stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].btDFDataType;


                    //DFSampingValue
                    dwVarID = 0;
                    // The sampling-zone variable ID has no type flag: an index below the name
                    // count is always resolved, anything else is kept.
                    int nValResult = (int)stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneVarID;
                    if (nValResult < vcParamName.Count())
                    {
                        dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                    }
                    else
                    {
                        dwVarID = stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneVarID;
                    }
                    recordDetailStSaveTmp.dwSpeZoneVarID = dwVarID;
                    stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneVarID = dwVarID;


                    //dwSpeZoneUpperVarID
                    dwVarID = 0;
                    // With bValTypeSpeZoneUpper set the upper bound is resolved as a name index;
                    // with it clear, fSpeZoneUpperValue is looked up in m_FConstVarS, so the field
                    // ends up holding a constant's ID either way.
                    if (stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].bValTypeSpeZoneUpper)
                    {
                        nValResult = (int)stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneUpperVarID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneUpperVarID;
                        }
                    }
                    else
                    {
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue(stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].fSpeZoneUpperValue);
                    }

                    recordDetailStSaveTmp.dwSpeZoneUpperVarID = dwVarID;
                    stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneUpperVarID = dwVarID;

                    //dwSpeZoneLowerVarID
                    dwVarID = 0;
                    // The lower bound follows the same flag rule as the upper bound.
                    if (stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].bValTypeSpeZoneLower)
                    {
                        nValResult = (int)stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneLowerVarID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneLowerVarID;
                        }
                    }
                    else
                    {
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue(stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].fSpeZoneLowerValue);
                    }

                    recordDetailStSaveTmp.dwSpeZoneLowerVarID = dwVarID;
                    stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwSpeZoneLowerVarID = dwVarID;


                    //dwFrequentVarID
                    dwVarID = 0;
                    // The frequency variable ID, like the sampling-zone ID, is resolved without a
                    // type flag.
                    nValResult = (int)stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwFrequentVarID;
                    if (nValResult < vcParamName.Count())
                    {
                        dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                    }
                    else
                    {
                        dwVarID = stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwFrequentVarID;
                    }
                    recordDetailStSaveTmp.dwFrequentVarID = dwVarID;
                    stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwFrequentVarID = dwVarID;

                    //dwFrequentValueID
                    dwVarID = 0;
                    // Like a bound, a constant frequency is replaced by its ID in m_FConstVarS.
                    if (stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].bValTypeFrequent)
                    {
                        nValResult = (int)stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwFrequentValueID;
                        if (nValResult < vcParamName.Count())
                        {
                            dwVarID = gGetVarIDByParamName(vcParamName[nValResult]);
                        }
                        else
                        {
                            dwVarID = stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwFrequentValueID;
                        }
                    }
                    else
                    {
                        dwVarID = mainForm.m_FConstVarS.gGetIDByValue(stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].fFrequentValue);
                    }
                    recordDetailStSaveTmp.dwFrequentValueID = dwVarID;
                    stepT.setRecordDetailSetStS.m_vcRecordDetailSetStS[nIndex].dwFrequentValueID = dwVarID;



                    // Null entries are skipped, so positions shift: settings [A, null, B] are
                    // saved as [A, B] with a count of 2.
                    recordDetailSetStSaveS.m_vcRecordDetailSetStSaves.Add(recordDetailStSaveTmp);



                }
            }

            // Stays 0, and m_dwSpecialID stays unchanged, when no entry was set.
            UInt32 dwExcution = 0;
            if (vbSetData)
            {
                int nRecordDetailSetStSCount = 0;
                UInt32 nTotalSize = 0;
                long dwOldPos = binStreamA3.BaseStream.Position;

                nRecordDetailSetStSCount = recordDetailSetStSaveS.m_vcRecordDetailSetStSaves.Count();
                // The block layout is a 4-byte entry count followed by each encoded entry, which
                // is why nTotalSize starts at 4.
                binStreamA3.Write((UInt32)nRecordDetailSetStSCount);

                nTotalSize += 4;
                for (int nIndex = 0; nIndex < nRecordDetailSetStSCount; ++nIndex)
                {
                    recordDetailSetStSaveS.m_vcRecordDetailSetStSaves[nIndex].Encode(binStreamA3, ref strError);
                    nTotalSize += recordDetailSetStSaveS.m_vcRecordDetailSetStSaves[nIndex].getEncodeSize();
                }


                UInt32 dwOldSize = (UInt32)(binStreamA3.BaseStream.Position - dwOldPos);
                if (dwOldSize != nTotalSize)
                {
                    Trace.Assert(false, "记录详细设置缓冲区长度不一致 ");
                }

                // Formed before the counter advances, as in the other writers.
                dwExcution = (UInt32)TESTSTEPCP.enmTestStepCommand_SetDataFrequentSampling | mainForm.m_dwSpecialID;
                UInt32 align4 = dwOldSize / 4;
                if (dwOldSize % 4 != 0)
                {
                    align4++;
                    UInt32 tmp = (align4 * 4 - dwOldSize);
                    for (int nIndex = 0; nIndex < tmp; nIndex++)
                    {
                        binStreamA3.Write((Byte)0);
                    }
                }
                mainForm.m_dwSpecialID += align4;
            }
            return dwExcution;
        }


        /// <summary>
        /// Appends nine 32-bit instruction words to mvcExcution in a fixed order. Each word ORs a
        /// fixed high pattern with an operand; only the third and fourth words depend on the
        /// arguments, and the sixth depends on NEW_COL_PRT_CAPUP.
        /// </summary>
        private void WriteVarInit(UInt32 dwBegID, UInt32 dwEndID, ref List<UInt32> mvcExcution)
        {
            UInt32 dwTmp = 0;
            UInt32 dwExcution = 0;

            // dwEndID must not be below dwBegID, since the subtraction is unsigned. The span is
            // rounded up to the next multiple of NEW_COL_PRT_CAPUP and always grows by at least
            // one step: with a step of 4 and dwBegID 100, dwEndID 105 becomes 108 and dwEndID 108
            // becomes 112.
            dwEndID = (((dwEndID - dwBegID) / NEW_COL_PRT_CAPUP + 1) * NEW_COL_PRT_CAPUP + dwBegID);

            //01：getid(R4)
            dwExcution = 0;
            dwExcution = 0xc4000000;
            dwTmp = 56;
            dwExcution |= dwTmp;
            mvcExcution.Add(dwExcution);


            //02：D_Set(时间,R4,R3)
            dwExcution = 0;
            dwExcution = 0xa0000000;
            dwExcution |= 0x02000000;
            dwExcution |= 0x001c0000;
            dwExcution |= 0x0001b000;
            dwExcution |= 0x00000400;
            mvcExcution.Add(dwExcution);

            //03：setid(R14+8)
            dwExcution = 0;
            // The rounded end ID is multiplied by 4 and ORed into the low bits; an end of 112
            // contributes 448 (0x1C0).
            dwExcution = 0xc4000000;
            dwTmp = dwEndID * 4;
            dwExcution |= dwTmp;
            mvcExcution.Add(dwExcution);

            //04：getid(R14)
            dwTmp = 0;
            dwExcution = 0;
            dwExcution = 0xc0000000;
            // The start ID is scaled by 4 the same way before being ORed in.
            dwTmp = dwBegID * 4;
            dwExcution |= dwTmp;
            mvcExcution.Add(dwExcution);

            //05：D_Set（循环判断标示ID，R14,R3）
            dwExcution = 0;
            dwExcution = 0xa0000000;
            dwExcution |= 0x02000000;
            dwExcution |= 0x001e0000;
            dwExcution |= 0x0001A000;
            dwExcution |= 0x00000400;
            mvcExcution.Add(dwExcution);

            UInt32 dwPrtCapUpperBitInit = 0;
            // Builds a mask with the low NEW_COL_PRT_CAPUP bits set, which goes into the low bits
            // of the next word; a value of 4 gives 0xF.
            for (int nIndex = 0; nIndex < NEW_COL_PRT_CAPUP; ++nIndex)
            {
                dwPrtCapUpperBitInit |= 1u << nIndex;
            }
            dwExcution = 0;
            dwExcution = 0xdc000000;
            dwExcution |= 0x001e0000;
            dwExcution |= dwPrtCapUpperBitInit;
            mvcExcution.Add(dwExcution);


            //D_Set（循环判断标示ID，R31,R3）
            dwExcution = 0;
            dwExcution = 0x00000000;
            dwExcution |= 0x02000000;
            dwExcution |= 0x00340000;
            dwExcution |= 0x0000E000;
            dwExcution |= 0x00000400;
            mvcExcution.Add(dwExcution);

            //D_Set（测表格横纵坐标ID，1，R31,R3）
            dwExcution = 0;
            dwExcution = 0x10000000;
            dwExcution |= 0x02000000;
            dwExcution |= 0x00360000;
            dwExcution |= 0x0001A000;
            dwExcution |= 0x00000400;
            mvcExcution.Add(dwExcution);

            //D_Set（253，-20）
            dwExcution = 0;
            // The magnitude 20 is passed through ResverdByBit with a width of 25, cut to its low
            // 25 bits, bit 25 (0x02000000) is set and one is added before the result is ORed into
            // the word.
            dwExcution = 0xf4000000;
            dwTmp = (UInt32)Math.Abs(-20);
            dwTmp = ResverdByBit(dwTmp, 25);
            dwTmp = dwTmp & 0x01FFFFFF;
            dwTmp |= 0x02000000;
            dwTmp++;
            dwExcution |= dwTmp;
            mvcExcution.Add(dwExcution);


        }

        /// <summary>
        /// Appends seven instruction words: three pairs, each a load word with an operand followed
        /// by a fixed-pattern word, then one closing word. The operands are dwBegID * 4, (dwEndID −
        /// dwBegID) * 4 and 0; unlike WriteVarInit, dwEndID is used without rounding.
        /// </summary>
        private void WriteVarInitWithClear(UInt32 dwBegID, UInt32 dwEndID, ref List<UInt32> mvcExcution)
        {
            UInt32 dwTmp = 0;
            UInt32 dwExcution = 0;



            //05：D_Set（变量起始ID地址，0，R14,R3）
            dwTmp = 0;
            dwExcution = 0;
            dwExcution = 0xC0000000;
            dwTmp = dwBegID * 4;
            dwExcution |= dwTmp;
            mvcExcution.Add(dwExcution);

            dwExcution = 0;
            dwExcution = 0xa0000000;
            dwExcution |= 0x02000000;
            dwExcution |= 0x00;
            dwExcution |= 0x0001A000;
            dwExcution |= 0x00000400;
            mvcExcution.Add(dwExcution);

            //05：D_Set（变量数量，R14,R3）
            dwTmp = ((dwEndID - dwBegID) * 4);
            dwExcution = 0;
            dwExcution = 0xc0000000;
            dwExcution |= dwTmp;
            mvcExcution.Add(dwExcution);

            dwExcution = 0;
            dwExcution = 0xa0000000;
            dwExcution |= 0x02000000;
            dwExcution |= 0x00020000;
            dwExcution |= 0x0001A000;
            dwExcution |= 0x00000400;
            mvcExcution.Add(dwExcution);

            //05：D_Set（清零值，R14,R3）
            dwExcution = 0;
            // This third load carries an operand of 0.
            dwExcution = 0xc0000000;
            dwExcution |= 0x00;
            mvcExcution.Add(dwExcution);

            dwExcution = 0;
            dwExcution = 0xa0000000;
            dwExcution |= 0x02000000;
            dwExcution |= 0x00040000;
            dwExcution |= 0x0001A000;
            dwExcution |= 0x00000400;
            mvcExcution.Add(dwExcution);

            //D_Set（44，2，R31,R3）
            dwExcution = 0;
            // The closing word carries 2 in its low bits and has no operand from the arguments.
            dwExcution = 0xac000000;
            dwExcution |= 0x2;
            mvcExcution.Add(dwExcution);

        }


    }
}
