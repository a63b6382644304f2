/*
 * Builds the binary data sections of a step file and the numeric ID tables those sections rely on.
 * NG parameter rows and SMB settings that name variables get numeric IDs from the custom-variable
 * or bus sub-pack tables, and numeric limits get the IDs of matching constants. Simulation curves
 * are kept in dictSIMDatas by CRC: unreferenced curves are dropped, the rest are checked against
 * channel limits and packed into m_btSIMFile. The RT field list, DBC messages and enabled NG
 * parameters are each written as a section: the writer records its start, writes and pads the
 * body, fills a 12-byte entry at a preset directory slot from nSectionStartPos, then seeks back to
 * the end for the next section. WriteNGParamData copies the IDs that UpdateNGParametersID stores,
 * so the update has to run first. Small helpers truncate or append to text logs under the log
 * folder beside the executable.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Resolves the IDs of each NG parameter row's variable and of its min and max limits, and
        /// stores them back into the shared mainForm.m_NGParameters entries. A name is looked up in
        /// the custom-variable table when its source is 1, or in the bus sub-pack table when its
        /// source is 2. A limit given as a number is mapped instead to the ID of an equal constant,
        /// in the table chosen by the variable's type code.
        /// </summary>
        private void UpdateNGParametersID()
        {
            //轮询所有选项，更新ID
            String strTemp = "";
            UInt32 MinNextCRAT = 0;
            UInt32 dwValET = 0;
            NGParameterStS NGParametersT = mainForm.m_NGParameters;
            for (int i = 0; i < NGParametersT.m_vcNGParameterStS.Count; i++)
            {
                // Spacer rows are skipped entirely and keep whatever IDs they already hold.
                if (NGParametersT.m_vcNGParameterStS[i].m_bSpaceRow == false)
                {
                    //单元格名字是对应下拉框RT数据源的，转换成对应Key

                    strTemp = new string(NGParametersT.m_vcNGParameterStS[i].m_vcchName);
                    // A source other than 1 or 2 leaves the stored dwVarID unchanged.
                    if (NGParametersT.m_vcNGParameterStS[i].btDataSrc == 1)
                    {
                        NGParametersT.m_vcNGParameterStS[i].dwVarID = mainForm.m_AddConstomVarS.gGetVarID(strTemp);
                    }
                    else if (NGParametersT.m_vcNGParameterStS[i].btDataSrc == 2)
                    {
                        NGParametersT.m_vcNGParameterStS[i].dwVarID = mainForm.m_BusSubPackTS.gGetIDByName(strTemp);
                    }
                    // dwValET starts as the full variable ID, and the type code is taken from it
                    // only when a constant limit needs a table.
                    dwValET = NGParametersT.m_vcNGParameterStS[i].dwVarID;

                    //Min
                    if (NGParametersT.m_vcNGParameterStS[i].bValMinVar)
                    {
                        strTemp = new string(NGParametersT.m_vcNGParameterStS[i].m_vcchMinName);
                        if (NGParametersT.m_vcNGParameterStS[i].btMinSrc == 1)
                        {
                            MinNextCRAT = mainForm.m_AddConstomVarS.gGetVarID(strTemp);
                        }
                        else if(NGParametersT.m_vcNGParameterStS[i].btMinSrc == 2)
                        {
                            MinNextCRAT = mainForm.m_BusSubPackTS.gGetIDByName(strTemp);
                        }
                    }
                    else
                    {//获取常量ID，保存
                        // The type code is bits 20–23 of the variable ID, shifted right by
                        // NEW_COL_PRT_AUXTEMPLW. Codes 1 or 3 use the signed 32-bit table; 0, 2 or
                        // 4 the unsigned 32-bit table; 6 the 64-bit table; 8 the double table; 5
                        // the seconds-plus-nanoseconds table; any other code the float table.
                        dwValET = (dwValET & 0xF00000u) >> NEW_COL_PRT_AUXTEMPLW;
                        if ((dwValET == 1) || (dwValET == 3))
                        {
                            // The casts truncate the float toward zero, so a minimum of 3.9 is
                            // looked up as the integer 3.
                            MinNextCRAT = mainForm.m_IntConstVarS.gGetIDByValue((Int32)NGParametersT.m_vcNGParameterStS[i].fValueMin);
                        }
                        else if ((dwValET == 0) || (dwValET == 2) || (dwValET == 4))
                        {
                            MinNextCRAT = mainForm.m_U32ConstVarS.gGetIDByValue((UInt32)NGParametersT.m_vcNGParameterStS[i].fValueMin);
                        }
                        else if (dwValET == 6)
                        {
                            MinNextCRAT = mainForm.m_U64ConstVarS.gGetIDByValue((UInt64)NGParametersT.m_vcNGParameterStS[i].fValueMin);
                        }
                        else if (dwValET == 8)
                        {
                            MinNextCRAT = mainForm.m_DConstVarS.gGetIDByValue(NGParametersT.m_vcNGParameterStS[i].fValueMin);
                        }
                        else if (dwValET == 5)
                        {
                            // The value is split into whole seconds and the fraction in
                            // nanoseconds. For example, 2.5 gives nSecond 2, and 0.5 × 1000³ gives
                            // nNanoSecond 500000000.
                            UInt32 nSecond = (UInt32)NGParametersT.m_vcNGParameterStS[i].fValueMin;
                            UInt32 nNanoSecond = (UInt32)((NGParametersT.m_vcNGParameterStS[i].fValueMin - (float)nSecond) * 1000F * 1000F * 1000F);
                            MinNextCRAT = mainForm.m_U32U32ConstVarS.gGetIDByValue(nSecond, nNanoSecond);
                        }
                        else
                        {
                            MinNextCRAT = mainForm.m_FConstVarS.gGetIDByValue(NGParametersT.m_vcNGParameterStS[i].fValueMin);
                        }
                    }
                    // MinNextCRAT is reused as the holder for both the min ID and the max ID.
                    NGParametersT.m_vcNGParameterStS[i].dwValueMinID = MinNextCRAT;

                    //最大值
                    dwValET = NGParametersT.m_vcNGParameterStS[i].dwVarID;

                    if (NGParametersT.m_vcNGParameterStS[i].bValMaxVar)
                    {
                        strTemp = new string(NGParametersT.m_vcNGParameterStS[i].m_vcchMaxName);
                        if (NGParametersT.m_vcNGParameterStS[i].btMaxSrc == 1)
                        {
                            MinNextCRAT = mainForm.m_AddConstomVarS.gGetVarID(strTemp);
                        }
                        else if(NGParametersT.m_vcNGParameterStS[i].btMaxSrc == 2)
                        {
                            MinNextCRAT = mainForm.m_BusSubPackTS.gGetIDByName(strTemp);
                        }
                    }
                    else if (nEmptyVal == (Int32)NGParametersT.m_vcNGParameterStS[i].fValueMax)
                    {
                        dwValET = (dwValET & 0xF00000u) >> NEW_COL_PRT_AUXTEMPLW;
                        if ((dwValET == 1) || (dwValET == 3))
                        {
                            Int32 nI32Max = Int32.MaxValue;
                            MinNextCRAT = mainForm.m_IntConstVarS.gGetIDByValue(nI32Max);
                        }
                        else if ((dwValET == 0) || (dwValET == 2) || (dwValET == 4))
                        {
                            UInt32 nU32Max = UInt32.MaxValue;
                            MinNextCRAT = mainForm.m_U32ConstVarS.gGetIDByValue(nU32Max);
                        }
                        else if (dwValET == 6)
                        {
                            // The 64-bit ceiling is Int64.MaxValue converted to UInt64, that is
                            // 9223372036854775807.
                            UInt64 nU64Max = (UInt64)Int64.MaxValue;
                            MinNextCRAT = mainForm.m_U64ConstVarS.gGetIDByValue(nU64Max);
                        }
                        else if (dwValET == 8)
                        {
                            // The double and float ceilings are finite constants (99999999.0 and
                            // 1.0E+8), not the type maxima.
                            double nDMax = 99999999.0;
                            MinNextCRAT = mainForm.m_DConstVarS.gGetIDByValue(nDMax);
                        }
                        else if (dwValET == 5)
                        {
                            UInt32 nSecondMax = UInt32.MaxValue;
                            // For the time type, both the seconds half and the nanoseconds half
                            // are set to UInt32.MaxValue.
                            UInt32 nNanoSecondMax = UInt32.MaxValue;
                            MinNextCRAT = mainForm.m_U32U32ConstVarS.gGetIDByValue(nSecondMax, nNanoSecondMax);
                        }
                        else
                        {
                            float nDMax = 1.0E+8F;
                            MinNextCRAT = mainForm.m_FConstVarS.gGetIDByValue(nDMax);
                        }
                    }
                    else
                    {//获取常量ID，保存
                        // This is the same type-code dispatch as for the minimum, applied to
                        // fValueMax.
                        dwValET = (dwValET & 0xF00000u) >> NEW_COL_PRT_AUXTEMPLW;
                        if ((dwValET == 1) || (dwValET == 3))
                        {
                            MinNextCRAT = mainForm.m_IntConstVarS.gGetIDByValue((Int32)NGParametersT.m_vcNGParameterStS[i].fValueMax);
                        }
                        else if ((dwValET == 0) || (dwValET == 2) || (dwValET == 4))
                        {
                            MinNextCRAT = mainForm.m_U32ConstVarS.gGetIDByValue((UInt32)NGParametersT.m_vcNGParameterStS[i].fValueMax);
                        }
                        else if (dwValET == 6)
                        {
                            MinNextCRAT = mainForm.m_U64ConstVarS.gGetIDByValue((UInt64)NGParametersT.m_vcNGParameterStS[i].fValueMax);
                        }
                        else if (dwValET == 8)
                        {
                            MinNextCRAT = mainForm.m_DConstVarS.gGetIDByValue(NGParametersT.m_vcNGParameterStS[i].fValueMax);
                        }
                        else if (dwValET == 5)
                        {
                            UInt32 nSecond = (UInt32)NGParametersT.m_vcNGParameterStS[i].fValueMax;
                            UInt32 nNanoSecond = (UInt32)((NGParametersT.m_vcNGParameterStS[i].fValueMax - (float)nSecond) * 1000F * 1000F * 1000F);
                            MinNextCRAT = mainForm.m_U32U32ConstVarS.gGetIDByValue(nSecond, nNanoSecond);
                        }
                        else
                        {
                            MinNextCRAT = mainForm.m_FConstVarS.gGetIDByValue(NGParametersT.m_vcNGParameterStS[i].fValueMax);
                        }
                    }
                    // Every non-spacer row gets its max ID written, whether it came from a name, a
                    // ceiling or a constant.
                    NGParametersT.m_vcNGParameterStS[i].dwValueMaxID = MinNextCRAT;
                }
            }
        }

        /// <summary>
        /// Serializes the first nTransCnt floats as 4-byte little-endian values and returns the
        /// CRC32 of exactly those bytes. For example, 3 samples give a 12-byte CRC input. A count
        /// of zero or less returns 0. nTransCnt × 4 must fit in nMaxStepBufLen, because the
        /// MemoryStream wraps a fixed array and cannot grow.
        /// </summary>
        public UInt32 CalcSIM_CRC(ref float[] fTransData, int nTransCnt)
        {
            if (nTransCnt <= 0)
                return 0;
            //对Sim数据计算CRC
            Byte[] btTranBuf = new Byte[nMaxStepBufLen];
            BinaryWriter TranbinStream = new BinaryWriter(new MemoryStream(btTranBuf));
            int nTranBufLen = 0;
            CRC32Cls crcTemp = new CRC32Cls();
            for (int i = 0; i < nTransCnt; i++)
            {
                TranbinStream.Write((float)fTransData[i]);
                nTranBufLen += 4;
            }
            // Only the first nTranBufLen bytes are hashed, so the zeroed tail of the buffer does
            // not affect the CRC.
            return (UInt32)crcTemp.GetCRC32Str(btTranBuf, nTranBufLen);
        }

        /// <summary>
        /// Checks every stored simulation curve against the channel range, for each sim step that
        /// references it by CRC. Each offending step adds one error to vcstrError. The method
        /// returns false if any step failed, and true otherwise, including when there are no curves
        /// or no sim steps.
        /// </summary>
        private bool CheckSIMFileWarning(ref StepInfoTS stepInfoTs, ref List<st_ErrorRcr> vcstrError)
        {
            bool bOk = true;
            var eDataType = mainForm.m_ParamUnit;
            float fMaxVol = mainForm.fChlRangeMaxVolt;
            float fMaxCur = mainForm.fChlRangeMaxCurr;

            foreach (UInt32 keyCRC in dictSIMDatas.Keys)
            {
                // Curves form the outer loop and steps the inner one. A curve shared by several
                // sim steps is therefore checked once per step, with that step's own offset and
                // factor.
                for (int i = 0; i < stepInfoTs.m_vcStep.Count; i++)   //2011-9-7 过滤状态步中的Sim曲线不正确
                {
                    if (stepInfoTs.m_vcStep[i].btStepType == EnumStepType.stSim)
                    {

                        if (dictSIMDatas[keyCRC].m_nSIMCRC == stepInfoTs.m_vcStep[i].dwSIMCRC)
                        {
                            // Mode 0 compares samples against a current limit. Every other mode
                            // compares them against a power limit (current × voltage).
                            if (stepInfoTs.m_vcStep[i].stSIMFile.nMode == 0)
                            {
                                float fMaxVal = 0.0F;
                                // The range is mapped back into the file's units. For example,
                                // fMaxCur 100, fOffset 0 and fFactor 2 give a limit of 50, so a
                                // sample of -60 fails.
                                fMaxVal = (fMaxCur - stepInfoTs.m_vcStep[i].stSIMFile.fOffset) / stepInfoTs.m_vcStep[i].stSIMFile.fFactor;
                                for (int j = 0; j < dictSIMDatas[keyCRC].m_nTransCnt; j++)
                                {
                                    // Math.Abs makes negative samples count against the same limit
                                    // as positive ones.
                                    if (System.Math.Abs(dictSIMDatas[keyCRC].m_fSIMData[j]) > fMaxVal)
                                    {
                                        st_ErrorRcr strSimModeFile = new st_ErrorRcr();
                                        strSimModeFile.strErrType = 1;//error Type
                                        // The cast to byte keeps only the low 8 bits of the step
                                        // ID.
                                        strSimModeFile.strStepRow = (byte)stepInfoTs.m_vcStep[i].dwStepID;  //StepID
                                        strSimModeFile.strStepCol = 0;//Col
                                        strSimModeFile.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_CurrOverRang);
                                        vcstrError.Add(strSimModeFile);
                                        bOk = false;
                                        // The check stops at the first bad sample, so each
                                        // step–curve pair yields at most one error, while the
                                        // outer loops continue so that every failing step is
                                        // reported.
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                float fMaxVal = 0.0F;
                                fMaxVal = (fMaxCur * fMaxVol - stepInfoTs.m_vcStep[i].stSIMFile.fOffset) / stepInfoTs.m_vcStep[i].stSIMFile.fFactor;
                                for (int j = 0; j < dictSIMDatas[keyCRC].m_nTransCnt; j++)
                                {
                                    if (System.Math.Abs(dictSIMDatas[keyCRC].m_fSIMData[j]) > fMaxVal)
                                    {
                                        st_ErrorRcr strSimModeFile = new st_ErrorRcr();
                                        strSimModeFile.strErrType = 1;//error Type
                                        strSimModeFile.strStepRow = (byte)stepInfoTs.m_vcStep[i].dwStepID;  //StepID
                                        strSimModeFile.strStepCol = 0;//Col
                                        // Power-mode failures differ from current-mode ones only
                                        // in the message text.
                                        strSimModeFile.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_PowerOverRang);
                                        vcstrError.Add(strSimModeFile);
                                        bOk = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bOk;
        }

        /// <summary>
        /// Packs every curve still referenced by a sim step into m_btSIMFile, one after another,
        /// and sets m_nSimRealLen to the packed byte length. Each step is given the float offset
        /// and float count of its curve. Returns false on success.
        /// </summary>
        private bool Trans2SIMFile(ref StepInfoTS stepInfoTs)
        {
            m_nSimRealLen = 0;
            // The whole shared buffer is zeroed, so bytes from an earlier, longer build never
            // remain past the new m_nSimRealLen.
            Array.Clear(m_btSIMFile, 0, nMaxStepBufLen);
            BinaryWriter SimDataStream = new BinaryWriter(new MemoryStream(m_btSIMFile));

            byte[] btTranBuf = new byte[nMaxStepBufLen];
            BinaryWriter TranbinStream = new BinaryWriter(new MemoryStream(btTranBuf));
            int nTranBufLen = 0;

            //去除已经不使用的
            bool bTemp = false;
            bool bRemoved = false;
            // Removes one unreferenced curve per pass and then restarts the foreach, because a
            // Dictionary cannot be modified while it is being enumerated. The loop ends when a
            // full pass removes nothing.
            while (true)
            {
                bRemoved = false;
                foreach (UInt32 keyCRC in dictSIMDatas.Keys)
                {
                    bTemp = false;
                    for (int i = 0; i < stepInfoTs.m_vcStep.Count; i++)
                    {
                        if (stepInfoTs.m_vcStep[i].btStepType == EnumStepType.stSim && dictSIMDatas[keyCRC].m_nSIMCRC == stepInfoTs.m_vcStep[i].dwSIMCRC)
                        {
                            bTemp = true;
                            break;
                        }
                    }
                    if (!bTemp)
                    {
                        dictSIMDatas.Remove(keyCRC);
                        bRemoved = true;
                        break;
                    }
                }
                if (!bRemoved)
                    break;
            }

            foreach (UInt32 keyCRC in dictSIMDatas.Keys)
            {
                nTranBufLen = 0;
                // The staging buffer is reused for each curve, so it is rewound and cleared before
                // the curve's floats are written.
                TranbinStream.Seek(0, SeekOrigin.Begin);
                Array.Clear(btTranBuf, 0, nMaxStepBufLen);
                for (int j = 0; j < dictSIMDatas[keyCRC].m_nTransCnt; j++)
                {
                    TranbinStream.Write((float)dictSIMDatas[keyCRC].m_fSIMData[j]);
                    nTranBufLen += 4;
                }

                // The total packed size is capped at 7989148 bytes. Once a curve would pass it,
                // the method stops at once and returns true, which its callers take as failure.
                // Curves already written keep their indexes, but steps are not updated.
                if ((m_nSimRealLen + nTranBufLen) > 7989148)
                {
                    return true;
                }
                // Curves are appended in dictionary enumeration order.
                SimDataStream.Write(btTranBuf, 0, nTranBufLen);
                // Offsets and counts are in floats, not bytes. For example, a first curve of 10
                // samples gets begin 0 and count 10, leaving m_nSimRealLen at 40, so the next
                // curve begins at index 10.
                dictSIMDatas[keyCRC].nBeginIndex = (UInt32)(m_nSimRealLen >> 2);    //m_nSimRealLen / 4;
                m_nSimRealLen += nTranBufLen;
                dictSIMDatas[keyCRC].nRecordCount = (UInt32)(nTranBufLen >> 2);     //nTranBufLen / 4;
            }

            // Only sim steps are updated. A step whose CRC matches no remaining curve keeps the
            // indexes it had.
            for (int i = 0; i < stepInfoTs.m_vcStep.Count; i++)
            {
                if (stepInfoTs.m_vcStep[i].btStepType == EnumStepType.stSim)
                {
                    foreach (UInt32 keyCRC in dictSIMDatas.Keys)
                    {
                        if (dictSIMDatas[keyCRC].m_nSIMCRC == stepInfoTs.m_vcStep[i].dwSIMCRC)
                        {
                            stepInfoTs.m_vcStep[i].stSIMFile.nBeginIndex = dictSIMDatas[keyCRC].nBeginIndex;
                            stepInfoTs.m_vcStep[i].stSIMFile.nRecordCount = dictSIMDatas[keyCRC].nRecordCount;
                            break;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves the names of SMB write and verify variables into IDs in mainForm.m_SetSMBsts,
        /// using source 1 for custom variables and source 2 for bus sub-packs. Entries given as
        /// constant bytes are not touched here; WriteByteList assigns their IDs.
        /// </summary>
        private void UpdateSetSMBVarID()
        {
            UInt32 MinNextCRAT = 0;
            string strTemp = "";
            SetSMBStS SetSMBsts = mainForm.m_SetSMBsts;
            for (int i = 0; i < SetSMBsts.m_vcSetSMBStS.Count; i++)
            {
                //WriteVar  
                if (SetSMBsts.m_vcSetSMBStS[i].bWriteVar)
                {
                    strTemp = new string(SetSMBsts.m_vcSetSMBStS[i].m_vcWriteVarName);
                    if (SetSMBsts.m_vcSetSMBStS[i].btWriteDataSrc == 1)
                    {
                        MinNextCRAT = mainForm.m_AddConstomVarS.gGetVarID(strTemp);
                    }
                    else if (SetSMBsts.m_vcSetSMBStS[i].btWriteDataSrc == 2)
                    {
                        MinNextCRAT = mainForm.m_BusSubPackTS.gGetIDByName(strTemp);
                    }
                    SetSMBsts.m_vcSetSMBStS[i].dwWriteVarID = MinNextCRAT;
                }
                // Verify handling is independent of the write flag, so an entry can have both,
                // either or neither resolved.
                if (SetSMBsts.m_vcSetSMBStS[i].bReadVerify)
                {
                    if (SetSMBsts.m_vcSetSMBStS[i].bVerifyVar)
                    {
                        strTemp = new string(SetSMBsts.m_vcSetSMBStS[i].m_vcVerifyVarName);
                        if (SetSMBsts.m_vcSetSMBStS[i].btVerifyDataSrc == 1)
                        {
                            MinNextCRAT = mainForm.m_AddConstomVarS.gGetVarID(strTemp);
                        }
                        else if (SetSMBsts.m_vcSetSMBStS[i].btVerifyDataSrc == 2)
                        {
                            MinNextCRAT = mainForm.m_BusSubPackTS.gGetIDByName(strTemp);
                        }
                        SetSMBsts.m_vcSetSMBStS[i].dwVerifyVarID = MinNextCRAT;
                    }
                    // dwReadbackID is reset to 0 for every verifying entry, whether its verify
                    // value is a variable or a constant.
                    SetSMBsts.m_vcSetSMBStS[i].dwReadbackID = 0;
                }
            }//end for
        }

        /// <summary>
        /// Writes the RT field section. Its body is a UInt32 count followed by one UInt32 variable
        /// ID per field: RT data fields first, then the bus sub-pack variables not already listed.
        /// mvcRTField is rebuilt with the RT entries, in order, as a side effect.
        /// </summary>
        private void WriteRTFileData(ref long[] nSectionStartPos, BinaryWriter binStream, ref string strError)
        {
            long nStartPos;
            long nEndPos;
            long nLenCnt;

            nStartPos = binStream.BaseStream.Position;

            List<UInt32> vcRTFieldTemp = new List<UInt32>();
            mvcRTField.Clear();
            vcRTFieldTemp.Clear();
            // The IDs are refreshed before copying, so the section carries IDs that match the
            // current names.
            UpdateRTFileID();                       // 更新RT数据文件的ID

            //将RT数据复制到一个新的缓存
            for (int i = 0; i < mRTDataStSM.m_vcRTDataSt.Count(); i++)
            {
                mvcRTField.Add(mRTDataStSM.m_vcRTDataSt[i]);
                vcRTFieldTemp.Add(mRTDataStSM.m_vcRTDataSt[i].dwVarID);
            }

            //将表达式数据叠加进QueryFieldList
            bool filed;
            MsgSubPackTS msgClass = mainForm.m_BusSubPackTS;
            int nExprDataCnt = (int)msgClass.m_vcMsgSubPackT.Count();
            // Merges without duplicates. For example, RT IDs {A, B} and bus IDs {B, C} produce the
            // count 3 and the IDs A, B, C. A bus ID repeated in the bus list is also added only
            // once, because each added ID joins the list being searched.
            for (int i = 0; i < nExprDataCnt; i++)
            {
                filed = false;
                UInt32 nIDTemp = msgClass.m_vcMsgSubPackT[i].m_dwVarID;
                for (int j = 0; j < vcRTFieldTemp.Count; j++)
                {
                    if (nIDTemp == vcRTFieldTemp[j])
                    {
                        filed = true;
                        break;
                    }
                }
                if (!filed)
                {
                    vcRTFieldTemp.Add(nIDTemp);
                }
            }

            int fieldCnt;
            fieldCnt = vcRTFieldTemp.Count;

            //写字段数量
            binStream.Write((UInt32)fieldCnt);

            //写字段数据保存到文件
            for (int i = 0; i < vcRTFieldTemp.Count; i++)
            {
                binStream.Write((UInt32)vcRTFieldTemp[i]);
            }

            // With 3 fields the body is 4 + 12 = 16 bytes, so no padding follows. With 4 fields it
            // is 20 bytes, and 12 zero bytes pad it to 32.
            nEndPos = binStream.BaseStream.Position;
            nLenCnt = nEndPos - nStartPos;

            // The length is measured again after padding, so the recorded section length includes
            // the padding.
            nAddSpaceTo16(binStream, (UInt32)nLenCnt);

            nEndPos = binStream.BaseStream.Position;
            nLenCnt = nEndPos - nStartPos;

            //写入节
            binStream.Seek((Int32)nSectionStartPos[4], SeekOrigin.Begin);
            // Fills directory slot 4 with type byte 5, three zero bytes, then the section's start
            // and padded length as UInt32 values: 12 bytes in all. The position casts assume
            // offsets below 2 GB.
            binStream.Write((byte)5);
            byte[] btTemp = new byte[3];
            binStream.Write(btTemp, 0, btTemp.Length);
            binStream.Write((UInt32)nStartPos);
            binStream.Write((UInt32)nLenCnt);

            //回到末尾写状态
            binStream.Seek((Int32)nEndPos, SeekOrigin.Begin);
        }

        /// <summary>
        /// Writes the DBC section: the encoded DBC properties, then a UInt32 message count and each
        /// encoded message. The message list is first expanded into 16-byte rows. bForName is
        /// passed through to each message's encoder.
        /// </summary>
        private void WriteDBCFileData(ref long[] nSectionStartPos, BinaryWriter binStream, ref string strError, bool bForName)
        {
            long nStartPos;
            long nEndPos;
            long nLenCnt;
            Int32 nDBCInfoCnt;

            byte[] btTemp = new byte[3];

            MsgSubPackTS msgClass = mainForm.m_BusSubPackTS;
            nStartPos = binStream.BaseStream.Position;

            DBCFilePros DBFFile = mainForm.m_StDBCPros;
            // The DBC properties come first in the section, ahead of the message count.
            DBFFile.Encode(binStream, ref strError);

            //处理数据长度大于16个字节
            uint nMsgLen = 0;
            MsgSubPackTS TempMsgSubPackTS = new MsgSubPackTS();
            for (int i = 0; i < msgClass.m_vcMsgSubPackT.Count; i++)
            {
                // Bit 31 of m_dwMsgID is read as the remote flag and the low 8 bits as the data
                // length. Only flagged messages longer than 16 bytes are split.
                uint nIsRemote = (msgClass.m_vcMsgSubPackT[i].m_dwMsgID & 0x80000000) >> 31;
                nMsgLen = msgClass.m_vcMsgSubPackT[i].m_dwMsgID;
                nMsgLen = nMsgLen & 0xff;
                if (nIsRemote > 0 && nMsgLen > 16)
                {
                    uint nNum = 0;
                    nNum = nMsgLen / 16;     //2021-03-24 发送优先使用16，故带远程帧数据长度为16位整数倍
                    // The row count is the length divided by 16, rounded up. For example, 40 bytes
                    // gives 2 full rows plus a remainder of 8, so 3 rows covering bytes 0–15,
                    // 16–31 and 32–47.
                    if (nMsgLen % 16 > 0)
                    {
                        nNum = nMsgLen / 16 + 1;
                    }
                    for (int j = 0; j < nNum; j++)
                    {//拆成满16个字节的多个数据
                        MsgSubPackT TempMsgSubPackT = new MsgSubPackT();
                        TempMsgSubPackT.Copy(msgClass.m_vcMsgSubPackT[i]);
                        if(j > 0)
                        {//不是第一行，需要取消字节数
                            // Rows after the first get m_dwMsgID 0, so only the first row carries
                            // the flag and length.
                            TempMsgSubPackT.m_dwMsgID = 0;
                        }                        
                        for (int m = 0; m < 16; m++)
                        {
                            // Row j copies bytes j×16 to j×16+15 of the full data, so
                            // m_vcbtFullMsgWrite must hold at least rows × 16 bytes.
                            TempMsgSubPackT.m_vcbtMsgWrite[m] = msgClass.m_vcMsgSubPackT[i].m_vcbtFullMsgWrite[m + j * 16];
                        }
                        TempMsgSubPackTS.m_vcMsgSubPackT.Add(TempMsgSubPackT);
                    }

                }
                else
                {//原数据赋给临时变量
                    MsgSubPackT TempMsgSubPackT = new MsgSubPackT();
                    TempMsgSubPackT.Copy(msgClass.m_vcMsgSubPackT[i]);
                    // An unsplit message keeps only the first 16 bytes of its full data.
                    for (int m = 0; m < 16; m++)
                    {
                        TempMsgSubPackT.m_vcbtMsgWrite[m] = msgClass.m_vcMsgSubPackT[i].m_vcbtFullMsgWrite[m];
                    }
                    TempMsgSubPackTS.m_vcMsgSubPackT.Add(TempMsgSubPackT);
                }
            }

            nDBCInfoCnt = (Int32)TempMsgSubPackTS.m_vcMsgSubPackT.Count();

            //写入数量
            binStream.Write((UInt32)nDBCInfoCnt);

            if(nDBCInfoCnt > 0)
            {//如果无数据，到此结束
                for (int i = 0; i < TempMsgSubPackTS.m_vcMsgSubPackT.Count; i++)
                {
                    // Every row is encoded with the DBC transfer mode and the fixed
                    // eVerSWJ_9_1_5_7 version value.
                    TempMsgSubPackTS.m_vcMsgSubPackT[i].Encode(binStream, DBFFile.m_StDBCPros.m_btTrafMode, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, bForName);
                }
            }
            nEndPos = binStream.BaseStream.Position;
            nLenCnt = nEndPos - nStartPos;
            nAddSpaceTo16(binStream, (UInt32)nLenCnt);
            nEndPos = binStream.BaseStream.Position;
            nLenCnt = nEndPos - nStartPos;

            // Fills directory slot 7 with type byte 8, using the same 12-byte entry layout as the
            // other sections.
            binStream.Seek((Int32)nSectionStartPos[7], SeekOrigin.Begin);
            binStream.Write((byte)8);
            binStream.Write(btTemp, 0, btTemp.Length);
            binStream.Write((UInt32)nStartPos);
            binStream.Write((UInt32)nLenCnt);

            //回到末尾写状态
            binStream.Seek((Int32)nEndPos, SeekOrigin.Begin);
        }

        /// <summary>
        /// Writes the NG parameter section: a UInt32 count, then each enabled row's variable ID,
        /// max ID, min ID and dwResult, encoded by NGParam.Encode. Disabled rows are omitted from
        /// both the count and the body.
        /// </summary>
        private void WriteNGParamData(ref long[] nSectionStartPos, BinaryWriter binStream, ref string strError)
        {
            long nStartPos;
            long nEndPos;
            long nLenCnt;
            Int32 nNGParamCnt;

            byte[] btTemp = new byte[3];

            NGParameterStS NGPramsClass = mainForm.m_NGParameters;
            nStartPos = binStream.BaseStream.Position;

            NGParamS NGParamSt = new NGParamS();
            for (int i = 0; i < NGPramsClass.m_vcNGParameterStS.Count(); i++)
            {
                if (NGPramsClass.m_vcNGParameterStS[i].m_btEnable > 0)
                {
                    NGParam TempNGParam = new NGParam();
                    // These IDs are the ones UpdateNGParametersID stores, so they are stale unless
                    // that update ran after the last edit.
                    TempNGParam.dwVarID = NGPramsClass.m_vcNGParameterStS[i].dwVarID;
                    TempNGParam.dwValueMaxID = NGPramsClass.m_vcNGParameterStS[i].dwValueMaxID;
                    TempNGParam.dwValueMinID = NGPramsClass.m_vcNGParameterStS[i].dwValueMinID;
                    TempNGParam.dwResult = NGPramsClass.m_vcNGParameterStS[i].dwResult;
                    NGParamSt.m_vcNGParamS.Add(TempNGParam);
                }
            }


            nNGParamCnt = (Int32)NGParamSt.m_vcNGParamS.Count();

            //写入NG数量
            binStream.Write((UInt32)nNGParamCnt);

            if (nNGParamCnt > 0)
            {
                for (int i = 0; i < (int)NGParamSt.m_vcNGParamS.Count(); i++)
                {
                    NGParamSt.m_vcNGParamS[i].Encode(binStream, ref strError);
                }
            }

            nEndPos = binStream.BaseStream.Position;
            nLenCnt = nEndPos - nStartPos;
            nAddSpaceTo16(binStream, (UInt32)nLenCnt);
            nEndPos = binStream.BaseStream.Position;
            nLenCnt = nEndPos - nStartPos;


            // Fills directory slot 8 with type byte 9.
            binStream.Seek((Int32)nSectionStartPos[8], SeekOrigin.Begin);
            binStream.Write((byte)9);
            binStream.Write(btTemp, 0, btTemp.Length);
            binStream.Write((UInt32)nStartPos);
            binStream.Write((UInt32)nLenCnt);

            //回到末尾写状态
            binStream.Seek((Int32)nEndPos, SeekOrigin.Begin);
        }

        /// <summary>
        /// Writes zero bytes until nLen reaches the next multiple of 16. For example, nLen 20 has
        /// remainder 4, so 12 bytes are written. A multiple of 16, including 0, writes nothing.
        /// </summary>
        private void nAddSpaceTo16(BinaryWriter binstream, UInt32 nLen)
        {
            UInt32 nRemainder = nLen % 16;
            if (nRemainder > 0)
            {
                UInt32 nAddLen = 0;
                nAddLen = 16 - nRemainder;

                for (var i = 0; i < nAddLen; i++)
                {
                    binstream.Write((byte)0);
                }
            }
        }

        /// <summary>
        /// Resets all 28 register slots: each is cleared through ClearReg, and its iRegAddr entry
        /// is set to -1.
        /// </summary>
        public void CleariRegAddr()
        {
            for (int i = 0; i < 28; i++)
            {
                ClearReg(i);
                iRegAddr[i] = -1;
            }
        }

        /// <summary>
        /// Writes each system variable's value in list order, in the width given by its type, and
        /// returns the number of bytes written. u32, s32 and float take 4 bytes; u64, double and
        /// the seconds/nanoseconds pair take 8; any other type writes nothing. For example, [u32,
        /// double, u32u32] returns 4 + 8 + 8 = 20.
        /// </summary>
        private int WriteConstVarID(ref List<SysVar> vcSysVar, ref BinaryWriter binStream, ref string strError)
        {
            long nStartPos;
            long nEndPos;

            nStartPos = binStream.BaseStream.Position;

            int count = (int)vcSysVar.Count();

            for (int i = 0; i < count; i++)
            {
                SysVar tempSysVarT = (SysVar)vcSysVar[i];
                if (tempSysVarT.mVarType == TagValueType.eValue_u32)
                {
                    binStream.Write((UInt32)tempSysVarT.m_uValue);
                }
                else if (tempSysVarT.mVarType == TagValueType.eValue_s32)
                {
                    binStream.Write((Int32)tempSysVarT.m_nValue);
                }
                else if (tempSysVarT.mVarType == TagValueType.eValue_float)
                {
                    binStream.Write((float)tempSysVarT.m_fValue);
                }
                else if (tempSysVarT.mVarType == TagValueType.eValue_u32u32)
                {
                    binStream.Write((UInt32)tempSysVarT.m_U32U32S);
                    binStream.Write((UInt32)tempSysVarT.m_U32U32NS);
                }
                else if (tempSysVarT.mVarType == TagValueType.eValue_u64)
                {
                    binStream.Write((UInt64)tempSysVarT.m_u64Value);
                }
                else if (tempSysVarT.mVarType == TagValueType.eValue_double)
                {
                    binStream.Write((double)tempSysVarT.m_dValue);
                }
            }
            nEndPos = binStream.BaseStream.Position;

            return (int)(nEndPos - nStartPos);
        }

        /// <summary>
        /// Writes every constant SMB write value and verify value into a 64-byte, zero-padded slot.
        /// Each slot gets the ID 0x0BC00000 OR dwGlIDIn, stored into the entry, and dwGlIDIn then
        /// advances by 16 for the caller's next allocation.
        /// </summary>
        private void WriteByteList(ref UInt32 dwGlIDIn, ref BinaryWriter binStream, ref string strError)
        {
            UInt32 nVarID = 0;
            UInt32 nStartPos = 0;
            UInt32 nEndPos = 0;
            int nRemainderCnt = 0;

            SetSMBStS SetSMBsts = mainForm.m_SetSMBsts;
            for (int i = 0; i < SetSMBsts.m_vcSetSMBStS.Count(); i++)
            {
                // Write constants are emitted only for btReadWrite 2 or 3 and only when bWriteVar
                // is false; named write variables are resolved by UpdateSetSMBVarID instead.
                if (SetSMBsts.m_vcSetSMBStS[i].btReadWrite == 2 || SetSMBsts.m_vcSetSMBStS[i].btReadWrite == 3)
                {
                    //WriteVar
                    if (SetSMBsts.m_vcSetSMBStS[i].bWriteVar == false)
                    { //写常量     
                        nStartPos = (UInt32)binStream.BaseStream.Position;
                        binStream.Write(SetSMBsts.m_vcSetSMBStS[i].m_vcbtWriteVal, 0, SetSMBsts.m_vcSetSMBStS[i].m_vcbtWriteVal.Length);
                        nEndPos = (UInt32)binStream.BaseStream.Position;

                        // The padding fills the slot to 64 bytes. For example, a 10-byte value is
                        // followed by 54 zero bytes.
                        nRemainderCnt = 64 - (int)(nEndPos - nStartPos);
                        if (nRemainderCnt > 0)
                        {
                            byte[] btTemp = new byte[nRemainderCnt];
                            for (int n = 0; n < btTemp.Length; n++)
                            {
                                btTemp[n] = 0;
                            }
                            binStream.Write(btTemp, 0, btTemp.Length);
                        }

                        // For example, dwGlIDIn 32 gives the ID 0x0BC00020, and the next slot gets
                        // 0x0BC00030.
                        nVarID = 0x0BC00000u | dwGlIDIn;
                        SetSMBsts.m_vcSetSMBStS[i].dwWriteVarID = nVarID;
                        dwGlIDIn += 16;//+=16 
                    }
                }
                // Verify constants are written whenever bReadVerify is set, regardless of
                // btReadWrite.
                if (SetSMBsts.m_vcSetSMBStS[i].bReadVerify)
                {
                    //VerifyVar 
                    if (SetSMBsts.m_vcSetSMBStS[i].bVerifyVar == false)
                    { //写常量
                        nStartPos = (UInt32)binStream.BaseStream.Position;
                        binStream.Write(SetSMBsts.m_vcSetSMBStS[i].m_vcbtVerifyVal, 0, SetSMBsts.m_vcSetSMBStS[i].m_vcbtVerifyVal.Length);
                        nEndPos = (UInt32)binStream.BaseStream.Position;

                        nRemainderCnt = 64 - (int)(nEndPos - nStartPos);
                        if (nRemainderCnt > 0)
                        {
                            byte[] btTemp = new byte[nRemainderCnt];
                            for (int n = 0; n < btTemp.Length; n++)
                            {
                                btTemp[n] = 0;
                            }
                            binStream.Write(btTemp, 0, btTemp.Length);
                        }

                        nVarID = 0x0BC00000u | dwGlIDIn;
                        SetSMBsts.m_vcSetSMBStS[i].dwVerifyVarID = nVarID;
                        dwGlIDIn += 16;//+=16 
                    }
                }
            }//end for  
        }

        #region "写指令、变量信息、命令的log文件"
        /// <summary>
        /// FileMode.Create truncates the decode log to empty, or creates it. The log folder must
        /// already exist, or FileStream throws.
        /// </summary>
        public void ClearDecodeInstructionsMsg()
        {
            //log目录里生成指令文件
            //each line just record one instruction
            string sPath = Application.StartupPath + "\\log\\DecodeInstructions.txt";
            FileStream stmDecode = new FileStream(sPath, FileMode.Create, FileAccess.Write);
            stmDecode.Close();
        }
        /// <summary>
        /// Appends msg to the decode log. It does not truncate, so ClearDecodeInstructionsMsg is
        /// what starts a fresh log.
        /// </summary>
        public void WriteMessage(string msg)//将解码出来的指令写入log目录下文件DecodeInstructions.txt中
        {
            //log目录里生成指令文件
            //each line just record one instruction
            string sPath = Application.StartupPath + "\\log\\DecodeInstructions.txt";
            // OpenOrCreate keeps the existing content, and the seek to the end makes every write
            // an append.
            FileStream stmDecode = new FileStream(sPath, FileMode.OpenOrCreate, FileAccess.Write);
            using (StreamWriter sw = new StreamWriter(stmDecode))
            {
                sw.BaseStream.Seek(0, SeekOrigin.End);
                // The format adds "\n" and WriteLine adds a line end, so each message is followed
                // by a blank line.
                sw.WriteLine("{0}\n", msg, DateTime.Now);
                sw.Flush();
            }
        }

        /// <summary>
        /// Empties AutoAddRecordVarMsg.txt, creating it if absent.
        /// </summary>
        public void ClearAutoAddRecordText()
        {
            //need to clear file
            string sPath = Application.StartupPath + "\\log\\AutoAddRecordVarMsg.txt";
            FileStream stmNameID = new FileStream(sPath, FileMode.Create, FileAccess.Write);
            stmNameID.Close();
        }

        /// <summary>
        /// Appends msg to AutoAddRecordVarMsg.txt, with the same blank-line spacing.
        /// </summary>
        public void WriteAutoAddRecordText(string msg)
        {
            //文件未创建则需要创建
            string sPath = Application.StartupPath + "\\log\\AutoAddRecordVarMsg.txt";
            FileStream stmNameID = new FileStream(sPath, FileMode.OpenOrCreate, FileAccess.Write);
            // Disposing the StreamWriter also closes the FileStream beneath it.
            using (StreamWriter sw = new StreamWriter(stmNameID))
            {
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.WriteLine("{0}\n", msg, DateTime.Now);
                sw.Flush();
            }
        }

        /// <summary>
        /// Empties VarID.txt, creating it if absent.
        /// </summary>
        public void ClearVarText()
        {
            //need to clear file
            string sPath = Application.StartupPath + "\\log\\VarID.txt";
            FileStream stmNameID = new FileStream(sPath, FileMode.Create, FileAccess.Write);
            stmNameID.Close();
        }

        /// <summary>
        /// Appends msg to VarID.txt, with the same blank-line spacing.
        /// </summary>
        public void WriteVarText(string msg)
        {
            //文件未创建则需要创建
            string sPath = Application.StartupPath + "\\log\\VarID.txt";
            FileStream stmNameID = new FileStream(sPath, FileMode.OpenOrCreate, FileAccess.Write);
            using (StreamWriter sw = new StreamWriter(stmNameID))
            {
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.WriteLine("{0}\n", msg, DateTime.Now);
                sw.Flush();
            }

        }

        /// <summary>
        /// Empties DBCMsg.txt, creating it if absent.
        /// </summary>
        public void ClearDBCMsg()
        {
            //need to clear file
            string sPath = Application.StartupPath + "\\log\\DBCMsg.txt";
            FileStream stmNameID = new FileStream(sPath, FileMode.Create, FileAccess.Write);
            stmNameID.Close();
        }

        /// <summary>
        /// Appends msg to DBCMsg.txt, with the same blank-line spacing.
        /// </summary>
        public void WriteDBCMsg(string msg)
        {
            //文件未创建则需要创建
            string sPath = Application.StartupPath + "\\log\\DBCMsg.txt";
            FileStream stmDBC= new FileStream(sPath, FileMode.OpenOrCreate, FileAccess.Write);
            using (StreamWriter sw = new StreamWriter(stmDBC))
            {
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.WriteLine("{0}\n", msg, DateTime.Now);
                sw.Flush();
            }
        }

        /// <summary>
        /// Appends msg to IDRefRegMsg.txt, with the same blank-line spacing.
        /// </summary>
        public void WriteIDRefRegMsg(string msg)
        {
            string sPath = Application.StartupPath + "\\log\\IDRefRegMsg.txt";
            FileStream stmIDRefRegMsg = new FileStream(sPath, FileMode.OpenOrCreate, FileAccess.Write);
            using (StreamWriter sw = new StreamWriter(stmIDRefRegMsg))
            {
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.WriteLine("{0}\n", msg, DateTime.Now);
                sw.Flush();
            }
        }

        /// <summary>
        /// Returns true only for a pulse step with at least one pulse whose first profile has
        /// bfValueType false and an fValue of 0 or less. For example, -5 and 0 both return true.
        /// The count test comes first, so pulseProfile[0] is never read when dwPulseCount is 0.
        /// </summary>
        bool bPulseIsDisChg(StepInfoT stepT)
        {
            bool bRet = false;
            if (EnumStepType.stPulse == stepT.btStepType && stepT.stPulsePrm.dwPulseCount > 0 && !stepT.stPulsePrm.pulseProfile[0].bfValueType
                && stepT.stPulsePrm.pulseProfile[0].fValue <= 0)
            {
                bRet = true;
            }
            return bRet;
        }
        #endregion
    }
}
