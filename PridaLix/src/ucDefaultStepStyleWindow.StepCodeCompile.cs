/*
 * Compiles test steps into 32-bit instruction words and binary records spread over three output
 * streams, with all encoders appending words to a shared List<uint>. WriteStepTDemo drives the
 * work: it writes a step table to stream A2, instruction blocks to stream A1 through
 * WriteExcutionsToInsts, and per-step parameter blocks to stream A3. WriteExcutionsToInsts wraps a
 * step's code in mirrored frame words and returns the block's start offset. CallFun,
 * PushStack/PopStack and PopOne/PushOneStack emit fixed call and stack sequences. CastWitdth,
 * StmInitData and InitDataArea encode type conversions and variable initialisation.
 * Register-tracking state (ClearReg, iRegAddr, dwRegx, dwRegy) is shared across these calls, so a
 * block must reset it before the next block is compiled.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Builds one step's instruction block in memory, writes it to binStreamA1 and returns its
        /// start as mainForm.m_dwGlbalID * 4 taken before the counter moves on. It returns 0 if the
        /// written length does not match the word count.
        /// </summary>
        private uint WriteExcutionsToInsts(ExcuteCodeS m_excuteCodeS, ref System.IO.BinaryWriter binStreamA1, bool bDecode, int nStepID)
        {
            int nExeCount = 0;
            uint nExeLen = 0;
            List<uint> mExcution = new List<uint>();
            // The block length is measured from this position rather than from the start of the
            // stream, because earlier blocks already sit in it.
            long startPos = binStreamA1.BaseStream.Position;

            uint retval, dwLenBlock, temp;
            uint nTempCSPBit = 0;
            uint nTempCSPfunResult = 0;
            // Sets the low NEW_COL_PRT_CAPUP bits, starting at bit 0. PushStack and PopStack start
            // at bit 2 instead, so this frame also covers the two lowest bits.
            for (int i = 0; i < NEW_COL_PRT_CAPUP; ++i)
            {
                nTempCSPBit |= (uint)(1 << i);
            }
            nTempCSPBit |= 0x1400000;

            nTempCSPfunResult = 0xDC000000;
            nTempCSPfunResult |= 0x3A0000;
            nTempCSPfunResult |= nTempCSPBit;

            mExcution.Add(nTempCSPfunResult);

            //入栈SP
            nTempCSPBit = 0;
            // The second prologue word uses the same 0xDC high field but swaps the extra bits for
            // bit 14. The epilogue below mirrors the prologue in reverse order: this bit-14 form
            // first, then the other form.
            nTempCSPfunResult = 0;
            for (int i = 0; i < NEW_COL_PRT_CAPUP; ++i)
            {
                nTempCSPBit |= (uint)(1 << i);
            }
            nTempCSPBit |= 1 << 14;

            nTempCSPfunResult = 0xDC000000;
            nTempCSPfunResult |= 0x3A0000;
            nTempCSPfunResult |= nTempCSPBit;

            mExcution.Add(nTempCSPfunResult);

            // The step's own code goes between the prologue and the epilogue, so the two frame
            // words must stay in this order around it.
            WriteExcutionCodeSToInst(m_excuteCodeS, ref mExcution);

            nTempCSPBit = 0;
            nTempCSPfunResult = 0;
            for (int i = 0; i < NEW_COL_PRT_CAPUP; ++i)
            {
                nTempCSPBit |= (uint)(1 << i);
            }
            nTempCSPBit |= 1 << 14;

            // The 0xD8 high field matches the one PopStack emits, just as 0xDC matches PushStack.
            nTempCSPfunResult = 0xD8000000;
            nTempCSPfunResult |= 0x3A0000;
            nTempCSPfunResult |= nTempCSPBit;
            mExcution.Add(nTempCSPfunResult);


            nTempCSPBit = 0;
            nTempCSPfunResult = 0;
            for (int i = 0; i < NEW_COL_PRT_CAPUP; ++i)
            {
                nTempCSPBit |= (uint)(1 << i);
            }
            nTempCSPBit |= 0x2400000;

            nTempCSPfunResult = 0xD8000000;
            nTempCSPfunResult |= 0x3A0000;
            nTempCSPfunResult |= nTempCSPBit;
            mExcution.Add(nTempCSPfunResult);

            // Resets the tracking for all 28 register slots, so the next block does not assume any
            // register still holds a value from this block.
            for (int i = 0; i < 28; ++i)
            {
                ClearReg(i);
            }

            // Every entry is written as a 4-byte uint, so nExeLen ends up as 4 × count. For
            // example, two prologue words, three body words and two epilogue words give 28 bytes.
            nExeCount = mExcution.Count;
            for (int i = 0; i < nExeCount; ++i)
            {
                binStreamA1.Write(mExcution[i]);
                nExeLen += 4;
            }

            // This compares the bytes the stream actually advanced with the expected count. A
            // mismatch aborts the block with 0 after the message box.
            dwLenBlock = (uint)(binStreamA1.BaseStream.Position - startPos);
            if (dwLenBlock != nExeLen)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstrutionDataLenNotMatch));
                return 0;
            }

            // When decoding is on, a "Step: N StepExcution:" header is logged before the words are
            // disassembled from index 0.
            if (bDecode)
            {
                string strContent = "";
                strContent = "Step: " + nStepID.ToString();
                strContent += " StepExcution: ";
                WriteMessage(strContent);

                DecodeInstructions(mExcution, 0);
            }

            // The address is taken before m_dwGlbalID is advanced. For example, an ID of 10 with a
            // 28-byte block returns 40, and the ID becomes 17.
            retval = mainForm.m_dwGlbalID * 4;

            // Rounds up to whole words and zero-pads the stream. A 10-byte block would become 3
            // words with 2 padding bytes. Because only uints are written here, padding occurs only
            // if the length check above were bypassed.
            temp = dwLenBlock / 4;
            if (dwLenBlock % 4 != 0)
            {
                temp++;
                uint nFillLen = temp * 4 - dwLenBlock;
                for (int i = 0; i < nFillLen; ++i)
                {
                    binStreamA1.Write((byte)0);
                }
            }

            // m_dwGlbalID counts 4-byte words across all blocks in A1, so later blocks get
            // addresses past this one.
            mainForm.m_dwGlbalID += temp;

            return retval;
        }

        /// <summary>
        /// Drops the mapping for dwVarID from varIDRefRegs. If the entry is flagged bNeedStm, it
        /// first emits a store of its register back to the variable through StmRegToVar.
        /// </summary>
        private void ReMoveIDRefRegsByID(uint dwVarID, ExcuteCodeS mExcuteCodeS, int nLoopIndex, ref List<uint> mvcExcution)
        {
            for (int i = 0; i < varIDRefRegs.m_vcIDRefReg.Count; ++i)
            {
                if (varIDRefRegs.m_vcIDRefReg[i].dwVarID == dwVarID)
                {
                    if (varIDRefRegs.m_vcIDRefReg[i].bNeedStm)
                        StmRegToVar(false, mExcuteCodeS, nLoopIndex, varIDRefRegs.m_vcIDRefReg[i].dwVarID, varIDRefRegs.m_vcIDRefReg[i].dwRegID, ref mvcExcution);
                    varIDRefRegs.RemoveAtIDRef(dwVarID);
                    continue;
                }
            }
        }
        /// <summary>
        /// Same as ReMoveIDRefRegsByID, but the write-back goes through StmRegToVarWithNoFreeReg.
        /// </summary>
        private void ReMoveIDRefRegsByIDNoFreeReg(uint dwVarID, ExcuteCodeS mExcuteCodeS, int nLoopIndex, ref List<uint> mvcExcution)
        {
            for (int i = 0; i < varIDRefRegs.m_vcIDRefReg.Count; ++i)
            {
                if (varIDRefRegs.m_vcIDRefReg[i].dwVarID == dwVarID)
                {
                    if (varIDRefRegs.m_vcIDRefReg[i].bNeedStm)
                        StmRegToVarWithNoFreeReg(false, mExcuteCodeS, nLoopIndex, varIDRefRegs.m_vcIDRefReg[i].dwVarID, varIDRefRegs.m_vcIDRefReg[i].dwRegID, ref mvcExcution);
                    varIDRefRegs.RemoveAtIDRef(dwVarID);
                    continue;
                }
            }
        }
        /// <summary>
        /// Builds a word with the 0xE8 high field. A positive nLen is ORed unmasked into the low
        /// bits, so it must fit below the high field. Zero or a negative value leaves only the high
        /// field.
        /// </summary>
        private uint JumpR(int nLen)
        {
            uint factor;
            factor = 0xE8000000;
            if (nLen > 0)
            {
                factor |= (uint)nLen;
            }
            return factor;
        }
        /// <summary>
        /// Emits nothing for a negative index, so a caller passing an unallocated register (-1)
        /// gets no word.
        /// </summary>
        private void PopOne(int nRegIndex, ref List<uint> mvcExcution)
        {
            uint factor;
            if (nRegIndex < 0)
            {
                return;
            }

            factor = 0xA4000000;
            factor |= 0x2000000;

            // The register index goes into the field at NEW_COL_PRT_AUXVOLTUP. The remaining
            // fields are fixed and are identical to PushOneStack; only the high field differs
            // (0xA4 here, 0xA8 there).
            factor |= (uint)(nRegIndex << NEW_COL_PRT_AUXVOLTUP);
            factor |= 0x1D000;
            factor |= 0xC00;

            mvcExcution.Add(factor);
        }
        /// <summary>
        /// Loads parameter i into register i, so the parameters occupy registers 0..nCount-1 in
        /// order. nCount must not exceed nParam.Length.
        /// </summary>
        private void SetFunParam(uint[] nParam, int nCount, ref List<uint> mvcExcution)
        {
            for (int i = 0; i < nCount; i++)
            {
                uint dwVarID = nParam[i];
                LoadIDToRegIndex(dwVarID, false, i, ref mvcExcution);
            }
        }
        /// <summary>
        /// Mirrors PopOne with the 0xA8 high field, and likewise skips negative indices.
        /// </summary>
        private void PushOneStack(int nRegIndex, ref List<uint> mvcExcution)
        {
            uint factor;
            if (nRegIndex < 0)
            {
                return;
            }

            factor = 0xA8000000;
            factor |= 0x2000000;

            factor |= (uint)(nRegIndex << NEW_COL_PRT_AUXVOLTUP);
            factor |= 0x1D000;
            factor |= 0xC00;

            mvcExcution.Add(factor);
        }
        /// <summary>
        /// Masks bits 2 through NEW_COL_PRT_CAPUP-1 plus bit 25, so registers 0 and 1 stay out of
        /// the mask. PopStack builds the same mask with the 0xD8 high field and must be paired with
        /// this call.
        /// </summary>
        private void PushStack(ref List<uint> mvcExcution)
        {
            uint nTempCSPBit = 0;
            uint nTempCSPfunResult = 0;
            for (int i = 2; i < NEW_COL_PRT_CAPUP; ++i)
            {
                nTempCSPBit |= (uint)(1 << i);
            }
            nTempCSPBit |= 1 << 25;

            nTempCSPfunResult = 0xDC000000;
            nTempCSPfunResult |= 0x3A0000;
            nTempCSPfunResult |= nTempCSPBit;

            mvcExcution.Add(nTempCSPfunResult);
        }
        /// <summary>
        /// Builds the same mask as PushStack, so a PushStack/PopStack pair stays balanced.
        /// </summary>
        private void PopStack(ref List<uint> mvcExcution)
        {
            uint nTempCSPBit = 0;
            uint nTempCSPfunResult = 0;
            for (int i = 2; i < NEW_COL_PRT_CAPUP; ++i)
            {
                nTempCSPBit |= (uint)(1 << i);
            }
            nTempCSPBit |= 1 << 25;

            nTempCSPfunResult = 0xD8000000;
            nTempCSPfunResult |= 0x3A0000;
            nTempCSPfunResult |= nTempCSPBit;

            mvcExcution.Add(nTempCSPfunResult);
        }
        /// <summary>
        /// Emits a fixed call sequence bracketed by PushStack and PopStack. The function result is
        /// bRes, which is never changed and so is always false.
        /// </summary>
        private bool CallFun(ref List<uint> mvcExcution)
        {
            bool bRes = false;
            uint dwVarID = 0;
            uint factor = 0;
            //压栈
            PushStack(ref mvcExcution);

            // These setup words use fixed register fields before the parameter area is loaded.
            factor = 0x20000000;
            factor |= 0x2000000;
            factor |= 0x1000;
            factor |= 0x400;

            mvcExcution.Add(factor);

            dwVarID = 2;
            factor = 0;
            factor = 0xA0000000;
            factor |= 0x2000000;
            factor |= 0x20000;
            factor |= dwVarID;

            mvcExcution.Add(factor);

            factor = 0;
            factor = 0x94000000;
            factor |= 0x2000000;
            factor |= 0x400;
            mvcExcution.Add(factor);

            factor = 0;
            factor = 0x94000000;
            factor |= 0x2000000;
            factor |= 0x20000;
            factor |= 0x1000;
            factor |= 0x400;
            mvcExcution.Add(factor);

            factor = 0;
            factor = 0x8C000000;
            factor |= 0x2000000;
            factor |= 0x1000;
            factor |= 0x400;
            mvcExcution.Add(factor);

            //写参数
            for (int i = 2; i < NEW_COL_PRT_CAPUP; ++i)
            {
                // Loads the immediate i into register i for every register from 2 up to
                // NEW_COL_PRT_CAPUP-1, matching the range PushStack saved.
                factor = 0;
                dwVarID = (uint)i;
                factor = 0xA0000000;
                factor |= 0x2000000;
                factor |= (uint)(i << NEW_COL_PRT_AUXVOLTUP);
                factor |= dwVarID;
                mvcExcution.Add(factor);	//Reg(i)
            }


            // Three words share the 0xA8 high field used by PushOneStack, loading the values 100,
            // 101 and 102 in turn. They are balanced by three PopOne(1) calls: one below and two
            // after the 0x80 word.
            for (int i = 0; i < 3; ++i)
            {
                factor = 0;
                dwVarID = (uint)(100 + i);
                factor = 0xA0000000;
                factor |= 0x2000000;
                factor |= 0x20000;
                factor |= dwVarID;
                mvcExcution.Add(factor);	//R1:参数地址100、101、102

                factor = 0;
                factor = 0xA8000000;
                factor |= 0x2000000 | 0x1D000 | 0x20000;
                factor |= 0xc00;
                mvcExcution.Add(factor);
            }

            // The PopOne(1) calls must stay balanced with the three 0xA8 words above before
            // PopStack runs, or the stack would be left uneven.
            PopOne(1, ref mvcExcution);

            factor = 0;
            factor = 0x94000000;
            factor |= 0x2000000;
            factor |= (uint)(1 << NEW_COL_PRT_AUXVOLTUP);
            factor |= 0x1000;
            factor |= 0x400;

            mvcExcution.Add(factor);

            factor = 0;
            factor = 0x80000000;
            factor |= 0x2000000;
            factor |= 0x1000;
            factor |= 0x400;
            mvcExcution.Add(factor);

            //出栈
            for (int i = 0; i < 2; ++i)
            {
                PopOne(1, ref mvcExcution);
            }

            PopStack(ref mvcExcution);

            // PopStack closes the frame opened by PushStack at the top, so the register mask must
            // match it.
            return bRes;
        }

        /// <summary>
        /// Encodes a SetSMB record into binStreamA, pads it to whole words and returns 0x20600000
        /// ORed with the m_dwSpecialID value from before the call.
        /// </summary>
        private uint WriteSetSMBAsInst(ref SetSMBSt SMBst, ref System.IO.BinaryWriter binStreamA)
        {
            uint retVar = 0;
            long Pos = binStreamA.BaseStream.Position;

            SetSMB mSMB = new SetSMB();
            mSMB.TransToSMB(ref SMBst);
            string strError = "";
            mSMB.Encode(binStreamA, ref strError);

            // retVar is the byte length SetSMB.Encode produced, measured from the position before
            // encoding.
            retVar = (uint)(binStreamA.BaseStream.Position - Pos);
            // Shows a warning when the byte address reaches 0x3ffffc. The return value is rebuilt
            // from m_dwSpecialID just below.
            uint dwStepPos = mainForm.m_dwSpecialID * 4;

            if (dwStepPos >= 0x3ffffc)
            {
                MessageBox.Show("执行代码地址超过ID的低位范围，请检查！！！");
                dwStepPos = 0x0;
            }

            // For example, m_dwSpecialID = 5 returns 0x20600005.
            dwStepPos = mainForm.m_dwSpecialID;
            dwStepPos = 0x20600000 | dwStepPos;

            // Rounding up: a 10-byte record gives temp = 3 and writes 2 zero bytes, so
            // m_dwSpecialID advances from 5 to 8.
            uint temp = retVar / 4;
            if (retVar % 4 != 0)
            {
                temp++;
                uint nFillLen = temp * 4 - retVar;
                for (int i = 0; i < nFillLen; ++i)
                {
                    binStreamA.Write((byte)0);
                }
            }

            mainForm.m_dwSpecialID += temp;
            return dwStepPos;
        }

        /// <summary>
        /// Writes every step. The custom-variable init and instruction blocks go to A1, the step
        /// table and per-step ID lists to A2, and step parameter blocks to A3. It returns the bytes
        /// added to A2 and reports the bytes added to A1 and A3 through nIDDataBufLen and
        /// nSpecialDataBufLen.
        /// </summary>
        private int WriteStepTDemo(ref StepInfoTS stepInfoTs, ref long[] nStepStartPos, ref uint nCusInitEntry, StepInfoExcuteS stepInfoExcutes, uint dwStackPointer, ref System.IO.BinaryWriter binStreamA1, ref System.IO.BinaryWriter binStreamA2, ref System.IO.BinaryWriter binStreamA3, ref int nIDDataBufLen, ref int nSpecialDataBufLen, ref string strError)
        {
            long accuPposA = 0;
            int nStepCount = stepInfoExcutes.m_vcStep.Count();

            long nStartPosA1 = binStreamA1.BaseStream.Position;
            long nStartPosA2 = binStreamA2.BaseStream.Position;
            long nStartPosA3 = binStreamA3.BaseStream.Position;

            uint nCustomEntry = 0;
            // The custom-variable init block is written to A1 first, so its entry is known before
            // the A2 header is written.
            nCustomEntry = WriteCustomVarInitToInstsWithMemset(dwStackPointer, ref binStreamA1);
            nCusInitEntry = nCustomEntry;

            // The A2 header is four uints: step count, custom init entry and two zero words.
            binStreamA2.Write((uint)nStepCount);
            binStreamA2.Write((uint)nCustomEntry);
            binStreamA2.Write((uint)0);
            binStreamA2.Write((uint)0);

            // A placeholder StepLineTips is written for each step, and its offset is kept so the
            // record can be overwritten once the step's data offset, length and CRC are known.
            long[] oOffsetValues = new long[nStepCount];
            for (int i = 0; i < nStepCount; ++i)
            {
                StepLineTips mStepLine = new StepLineTips();
                mStepLine.btStepID = (byte)(i + 1);
                mStepLine.btStepType = stepInfoExcutes.m_vcStep[i].btStepType;

                mStepLine.dwReserved = 0;
                oOffsetValues[i] = binStreamA2.BaseStream.Position;
                mStepLine.Encode(binStreamA2, ref strError);
            }

            // nFirstInstID and bUseArraySetup live outside the loop. Steps before the first one
            // with a non-empty ExcuteCodeSList keep nFirstInstID = 0, and every later step gets
            // the same value.
            bool bUseArraySetup = false;
            uint nFirstInstID = 0, nForInstID = 0;
            for (int i = 0; i < nStepCount; ++i)
            {

                StepInfoT stepInfoTDemo = stepInfoTs.m_vcStep[i];
                StepInfoExcute stepInfoExcute = stepInfoExcutes.m_vcStep[i];
                // Each step's ID list is staged in a fixed buffer of m_nExeStepLen bytes. Its
                // encoded entries must fit in it, because a MemoryStream over a fixed array cannot
                // grow.
                byte[] mStepData = new byte[m_nExeStepLen];
                System.IO.BinaryWriter mSteamStep = new System.IO.BinaryWriter(new System.IO.MemoryStream(mStepData));

                accuPposA = mSteamStep.BaseStream.Position;

                //pulse
                if (stepInfoExcute.btStepType == EnumStepType.stPulse)
                {
                    IDRefValueID mIDRef = new IDRefValueID();
                    mIDRef.dwValID = WriteStepPulse(ref stepInfoExcute, ref stepInfoTDemo, ref binStreamA3, ref strError);
                    mIDRef.dwValueID = 0;
                    stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                }


                //measureRes
                if (stepInfoExcute.btStepType == EnumStepType.stMeasureRes)
                {
                    IDRefValueID mIDRef = new IDRefValueID();
                    mIDRef.dwValID = WriteStepMeasureRes(ref stepInfoTDemo, ref binStreamA3, ref strError);
                    mIDRef.dwValueID = 0;
                    stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                }

                //Sim
                if (stepInfoExcute.btStepType == EnumStepType.stSim)
                {
                    IDRefValueID mIDRef = new IDRefValueID();
                    mIDRef.dwValID = WriteStepSIMFile(ref stepInfoTDemo, ref binStreamA3, ref strError);
                    mIDRef.dwValueID = 0;
                    stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                }

                //CycVol
                if (stepInfoExcute.btStepType == EnumStepType.stCycVolt)
                {
                    IDRefValueID mIDRef = new IDRefValueID();
                    mIDRef.dwValID = WriteStepCycVolt(ref stepInfoTDemo, ref binStreamA3, ref strError);
                    mIDRef.dwValueID = 0;
                    stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                }

                //不是停止步，则处理跳转
                if (stepInfoExcute.btStepType != EnumStepType.stStop)
                {
                    // nForInstID is reset only for non-stop steps. A stop step keeps the value
                    // left by the previous step, and that value is written into its table record.
                    nForInstID = 0;

                    if (stepInfoTDemo.boInitStep == true)
                    {
                        ExcuteCodeS mExcuteCodeSInit = stepInfoExcute.m_hExcuteSInitStep;
                        nForInstID = WriteExcutionsToInsts(mExcuteCodeSInit, ref binStreamA1, false, stepInfoTDemo.dwStepID);
                    }

                    // The code list is written at most once per call, and only the first step that
                    // has a non-empty list triggers it.
                    if (!bUseArraySetup && stepInfoExcute.m_hExcuteCodesSList.m_vcExcuteCodeSList.Count>0)
                    {
                        //保证只写入一次
                        ExcuteCodeSList mExcuteCodeSsArray = stepInfoExcute.m_hExcuteCodesSList;
                        nFirstInstID = WriteExcutionsListToInsts(mExcuteCodeSsArray, ref binStreamA1);
                        bUseArraySetup = true;
                    }
                }

                //温控
                if (stepInfoTDemo.mChamberParam.nBitMap > 0)
                {
                    // The block is written whenever nBitMap has any bit set.
                    IDRefValueID mIDRef = new IDRefValueID();
                    mIDRef.dwValID = WriteTemptureRH(ref stepInfoTDemo, ref binStreamA3, ref strError);
                    mIDRef.dwValueID = 0;
                    stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                }

                if (stepInfoExcute.btStepType != EnumStepType.stStop && stepInfoExcute.btStepType != EnumStepType.stPause)
                {
                    if (stepInfoTDemo.mProfPrtParam.bTelletia_CCVolBiasSetting)
                    {
                        if (stepInfoTDemo.mProfPrtParam.bCCVBiasSetting1)
                        {
                            IDRefValueID mIDRef = new IDRefValueID();
                            mIDRef.dwValID = WriteVoltageWavyProfParam(ref stepInfoTDemo, ref binStreamA3, ref strError);
                            mIDRef.dwValueID = 0;
                            stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                        }
                    }
                    if (stepInfoTDemo.mProfPrtParam.bTelletia_CurBiasSetting)
                    {
                        if (stepInfoTDemo.mProfPrtParam.bCurBiasSetting1)
                        {
                            IDRefValueID mIDRef = new IDRefValueID();
                            mIDRef.dwValID = WriteCurrentWavyProfParam(ref stepInfoTDemo, ref binStreamA3, ref strError);
                            mIDRef.dwValueID = 0;
                            stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                        }
                    }
                }

                //记录采集点
                if (stepInfoExcute.btStepType != EnumStepType.stStop && stepInfoExcute.btStepType != EnumStepType.stPause
                    && stepInfoTDemo.setRecordDetailSetStS.m_vcRecordDetailSetStS.Count() > 0)
                {
                    IDRefValueID mIDRef = new IDRefValueID();
                    mIDRef.dwValID = WriteStepRecordDetail(ref stepInfoTDemo, ref binStreamA3, ref strError);
                    mIDRef.dwValueID = 0;
                    stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                }

                //stepcondition
                if (stepInfoExcute.btStepType != EnumStepType.stStop && stepInfoExcute.btStepType != EnumStepType.stPause)
                {
                    // Each non-null stop-condition slot whose enable bit is set in the step
                    // produces an expression written to A1 and A3, plus an ID reference.
                    for (int j = 0; j < stepInfoExcute.m_hStopCondParamsDemo.m_vcStopCondParamDemo.Length; ++j)
                    {
                        if (stepInfoExcute.m_hStopCondParamsDemo.m_vcStopCondParamDemo[j] != null &&
                            stepInfoTs.m_vcStep[i].IsEnableStopCondPrmBit(j))
                        {
                            IDRefValueID mIDRef = new IDRefValueID();
                            mIDRef.dwValID = WriteStepCndExpr(ref stepInfoExcute, stepInfoTs.m_vcStep[i], j, ref binStreamA1, ref binStreamA3, ref strError);
                            mIDRef.dwValueID = 0;
                            stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Add(mIDRef);
                        }
                    }
                }

                // All ID references collected for the step, in the order they were added above,
                // are serialized into the staging buffer.
                for (int k = 0; k < stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID.Count; ++k)
                {
                    stepInfoExcute.m_hIDRefValueIDs.m_vcIDRefValueID[k].Encode(mSteamStep);
                }

                //指针
                long accuPosB;
                long accuPposSubA;
                int accuPposA1;
                uint nSpecialCrc;

                // Only the bytes actually encoded (accuPposA1) are copied to A2 and checksummed,
                // not the whole m_nExeStepLen buffer.
                accuPosB = mSteamStep.BaseStream.Position;
                accuPposSubA = accuPosB - accuPposA;
                accuPposA1 = (int)accuPposSubA;

                // accuPposA now holds the step data's offset in A2, which is reported in
                // nStepStartPos and in the table record.
                accuPposA = binStreamA2.BaseStream.Position;
                binStreamA2.Write(mStepData, 0, accuPposA1);

                accuPosB = binStreamA2.BaseStream.Position;
                accuPposSubA = accuPosB - accuPposA;
                nSpecialCrc = 0;
                CRC32Cls crc32 = new CRC32Cls();
                // The CRC covers the same accuPposA1 bytes that were copied into A2.
                nSpecialCrc = (uint)crc32.GetCRC32Str(mStepData, accuPposA1);

                nStepStartPos[i] = accuPposA;

                // Overwrites the step's placeholder in place with 4 bytes and 7 uints (32 bytes).
                // This must fit within what StepLineTips.Encode wrote, or it would overwrite the
                // next record.
                binStreamA2.Seek((int)oOffsetValues[i], SeekOrigin.Begin);
                binStreamA2.Write((byte)(i + 1));
                binStreamA2.Write((byte)(stepInfoExcute.btStepType));
                binStreamA2.Write((byte)0);
                binStreamA2.Write((byte)0);
                binStreamA2.Write((uint)accuPposA);
                binStreamA2.Write((uint)accuPposSubA);
                binStreamA2.Write(nForInstID);
                binStreamA2.Write(nFirstInstID);
                binStreamA2.Write((uint)0);
                binStreamA2.Write((uint)0);
                binStreamA2.Write((uint)nSpecialCrc);
                // Seeking back to the end of the step data lets the next step append after it.
                binStreamA2.Seek((int)accuPosB, SeekOrigin.Begin);
            }

            // The lengths are measured from the start positions recorded on entry, so any data
            // already in the streams is excluded.
            nIDDataBufLen = (int)(binStreamA1.BaseStream.Position - nStartPosA1);
            nSpecialDataBufLen = (int)(binStreamA3.BaseStream.Position - nStartPosA3);
            return (int)(binStreamA2.BaseStream.Position - nStartPosA2);
        }

        /// <summary>
        /// Emits conversion words that change the value in nDstReg from type code dwValType1 to
        /// dwValType2, and emits nothing if the codes are equal or the register is negative. For
        /// source types 8 and 6 the result moves to a newly allocated register, so callers must use
        /// the updated nDstReg.
        /// </summary>
        public void CastWitdth(ref int nDstReg, uint dwValType1, uint dwValType2, ref List<uint> mvcExcution)
        {
            if (nDstReg < 0)
            {
                return;
            }

            int nSrcReg;
            nSrcReg = nDstReg;
            uint factor = 0;

            if (dwValType1 != dwValType2)
            {
                // A target type of 1 first gets an extra in-place word with low field 0xB. This
                // happens for every source type, before the main conversion word.
                if (dwValType2 == 1)
                {
                    factor = 0x94000000;
                    factor |= 0x1000000;
                    factor |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                    factor |= (uint)(nDstReg << NEW_COL_OPTION);
                    factor |= 0xB;
                    mvcExcution.Add(factor);
                }

                factor = 0x94000000;
                factor |= (uint)(nDstReg << NEW_COL_OPTION);

                // The main word uses the register in both fields and the 0x94 high field. The low
                // bits select the conversion: 0x2000000 for a single-width result, 0x3000000 when
                // the target is 8. For a type-8 target, the register above nSrcReg is released
                // from tracking.
                if (dwValType1 == 7)
                {
                    factor |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                    if (dwValType2 == 3 || dwValType2 == 1)
                    {
                        factor |= 0x2000000;
                        factor |= 0;
                        mvcExcution.Add(factor);
                    }
                    else if (dwValType2 == 4 || dwValType2 == 2 || dwValType2 == 0)
                    {
                        factor |= 0x2000000;
                        factor |= 1;
                        mvcExcution.Add(factor);
                    }
                    else if (dwValType2 == 8)
                    {
                        factor |= 0x3000000;
                        factor |= 8;
                        mvcExcution.Add(factor);
                        ClearReg(nSrcReg + 1);
                    }
                }
                else if (dwValType1 == 3 || dwValType1 == 1)
                {
                    factor |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                    if (dwValType2 == 7)
                    {
                        factor |= 0x2000000;
                        factor |= 2;
                        mvcExcution.Add(factor);
                    }
                    else if (dwValType2 == 8)
                    {
                        factor |= 0x3000000;
                        factor |= 9;
                        mvcExcution.Add(factor);
                        ClearReg(nSrcReg + 1);
                    }
                }
                else if (dwValType1 == 8)
                {
                    // A type-8 source is converted into a freshly allocated register and the
                    // source register is released. Converting 8 to 3 emits low field 3 into the
                    // new register.
                    nDstReg = GetFreeRegIndex(true);
                    factor |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                    ClearReg(nSrcReg);

                    if (dwValType2 == 3 || dwValType2 == 1)
                    {
                        factor |= 0x2000000;
                        factor |= 3;
                        mvcExcution.Add(factor);
                    }
                    else if (dwValType2 == 0 || dwValType2 == 2 || dwValType2 == 4)
                    {
                        factor |= 0x2000000;
                        factor |= 4;
                        mvcExcution.Add(factor);
                    }
                    else if (dwValType2 == 7)
                    {
                        factor |= 0x2000000;
                        factor |= 5;
                        mvcExcution.Add(factor);
                    }
                    else if (dwValType2 == 6)
                    {
                        factor |= 0x3000000;
                        factor |= 6;
                        mvcExcution.Add(factor);
                        ClearReg(nSrcReg + 1);
                    }
                }
                else if (dwValType1 == 4 || dwValType1 == 2 || dwValType1 == 0)
                {
                    factor |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                    if (dwValType2 == 7)
                    {
                        factor |= 0x2000000;
                        factor |= 2;
                        mvcExcution.Add(factor);
                    }
                    else if (dwValType2 == 8)
                    {
                        factor |= 0x3000000;
                        factor |= 9;
                        mvcExcution.Add(factor);
                        ClearReg(nSrcReg + 1);
                    }
                }
                else if (dwValType1 == 6)
                {
                    // A type-6 source is first converted in place when the target is 7 or 8. It is
                    // then always copied into a new register, with the upper register of the new
                    // pair set to 0.
                    if (dwValType2 == 7)
                    {
                        factor = 0x94000000;
                        factor |= (uint)(nDstReg << NEW_COL_OPTION);
                        factor |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                        factor |= 0x2000000;
                        factor |= 2;
                        mvcExcution.Add(factor);
                    }
                    else if (dwValType2 == 8)
                    {
                        factor = 0x94000000;
                        factor |= (uint)(nDstReg << NEW_COL_OPTION);
                        factor |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                        factor |= 0x3000000;
                        factor |= 9;
                        mvcExcution.Add(factor);
                        ClearReg(nSrcReg + 1);
                    }
                    // The allocation happens even when dwValType2 is neither 7 nor 8, so a type-6
                    // source always ends in a new register.
                    nDstReg = GetFreeRegIndex(true);
                    factor = 0;

                    factor = 0xA0000000;
                    factor |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                    factor |= (uint)(nSrcReg << NEW_COL_OPTION);
                    factor |= 0x2000000;
                    factor |= 0x400;

                    mvcExcution.Add(factor);

                    ClearReg(nSrcReg);

                    //Reg(nDstReg+1) = 0
                    LoadNumberToReg(0, nDstReg + 1, ref mvcExcution);
                }

            }
        }

        /// <summary>
        /// Walks the code list and emits an initialising store for each variable referenced by an
        /// assignment or function call. Each variable gets the 1-based index of its code as its
        /// value. The method always returns true.
        /// </summary>
        public bool InitDataArea(ExcuteCodeS mExcuteCodeS, ref List<uint> mvcExcution)
        {
            int nCount = mExcuteCodeS.m_vcExcuteCodes.Count();
            uint dwValueID;
            uint dwVarID1;
            uint dwVarID2;

            for (int i = 0; i < nCount; ++i)
            {
                if (mExcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_BinaryAssign)
                {
                    dwValueID = mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID;
                    dwVarID1 = mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID;
                    dwVarID2 = mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar2ID;

                    // Only the top byte decides whether an ID is initialised. IDs whose top byte
                    // is 0x05, 0x0B or 0x04 are skipped, and all others get StmInitData.
                    dwValueID &= 0xff000000;
                    dwVarID1 &= 0xff000000;
                    dwVarID2 &= 0xff000000;

                    // A variable used by several codes gets one store per use, each with that
                    // code's index. The last store emitted wins.
                    if ((0x05000000 != dwValueID && 0x0B000000 != dwValueID && 0x04000000 != dwValueID))
                    {
                        StmInitData(mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID, i + 1, ref mvcExcution);
                    }

                    if ((0x05000000 != dwVarID1 && 0x0B000000 != dwVarID1 && 0x04000000 != dwVarID1))
                    {
                        StmInitData(mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID, i + 1, ref mvcExcution);
                    }

                    if ((0x05000000 != dwVarID2 && 0x0B000000 != dwVarID2 && 0x04000000 != dwVarID2))
                    {
                        StmInitData(mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar2ID, i + 1, ref mvcExcution);
                    }


                    continue;
                }

                if (mExcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_Assign)
                {
                    dwValueID = mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID;
                    dwVarID1 = mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID;
                    dwValueID &= 0xff000000;
                    dwVarID1 &= 0xff000000;

                    if ((0x05000000 != dwValueID && 0x0B000000 != dwValueID && 0x04000000 != dwValueID))
                    {
                        StmInitData(mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID, i + 1, ref mvcExcution);
                    }

                    if ((0x05000000 != dwVarID1 && 0x0B000000 != dwVarID1 && 0x04000000 != dwVarID1))
                    {
                        StmInitData(mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID, i + 1, ref mvcExcution);
                    }
                    continue;
                }

                if (mExcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_Function)
                {
                    dwValueID = mExcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID;
                    dwValueID &= 0xff000000;
                    if ((0x05000000 != dwValueID && 0x0B000000 != dwValueID && 0x04000000 != dwValueID))
                    {
                        StmInitData(mExcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID, i + 1, ref mvcExcution);
                    }

                    for (int j = 0; j < mExcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.dwParamCounts; ++j)
                    {
                        dwVarID1 = mExcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.mFunParam.m_vcFuncParam[j];
                        dwVarID1 &= 0xff000000;
                        if ((0x05000000 != dwVarID1 && 0x0B000000 != dwVarID1 && 0x04000000 != dwVarID1))
                        {
                            StmInitData(mExcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.mFunParam.m_vcFuncParam[j], i + 1, ref mvcExcution);
                        }
                    }
                    continue;
                }

            }
            return true;
        }

        /// <summary>
        /// Emits a load of the immediate nValue followed by a store to the variable's word address.
        /// For type codes 7 and 8 a 0x94 conversion word goes between them. The tracked register
        /// state for slot 26 or 27 is reset because the store passes through it.
        /// </summary>
        public void StmInitData(uint dwID, int nValue, ref List<uint> mvcExcution)
        {
            uint factor;
            // The address is the low 20 bits times 4. For example, dwID 0x00300007 gives 0x1C.
            uint dwAddr = dwID;
            dwAddr &= 0xFFFFF;
            dwAddr *= 4;

            int nTempVarType = getVarTypeByID(dwID);

            // The type code is bits 20 to 23, so 0x00300007 gives type 3 and 0x00800002 gives type
            // 8.
            uint varType = dwID;
            varType = (varType & 0xf00000) >> 20;

            factor = 0xA0000000;

            // Types 0 to 4 and 7 load with the 0x2000000 width field, and types 6 and 8 with
            // 0x3000000. Any other type code gets a load word with only the opcode and the value.
            if (varType == 0 || varType == 2 || varType == 1 || varType == 4 || varType == 3 || varType == 7)
            {
                factor |= 0x2000000;
                if (nTempVarType == 0)
                {
                    factor |= 208 << 14;
                }
            }
            else if (varType == 6 || varType == 8)
            {
                factor |= 0x3000000;
                if (nTempVarType == 0)
                {
                    factor |= 208 << 14;
                }
            }

            factor |= (uint)nValue;
            mvcExcution.Add(factor);

            if (varType == 7)
            {
                factor = 0;
                factor = 0x94000000 | 0x2000000;
                factor |= 208 << 14;
                factor |= 26 << 12;
                factor |= 0x400;

                mvcExcution.Add(factor);
            }
            else if (varType == 8)
            {
                factor = 0;
                factor = 0x94000000 | 0x2000000;
                factor |= 208 << 14;
                factor |= 26 << 12;
                factor |= 0x400 | 3;

                mvcExcution.Add(factor);
            }

            // nTempVarType 0 stores with 0xD0 and clears dwRegx and iRegAddr[26]. A value of 1
            // uses 0xD4 and clears dwRegy and iRegAddr[27]. Types 6 and 8 always use 0xD0 and
            // clear both slots. Any other nTempVarType leaves factor as the bare address.
            factor = 0;
            if (varType == 0 || varType == 2 || varType == 1 || varType == 4 || varType == 3 || varType == 7)
            {
                if (nTempVarType == 0)
                {
                    factor = 0xD0000000;
                    dwRegx = 0;
                    iRegAddr[26] = -1;
                }
                else if (nTempVarType == 1)
                {
                    factor = 0xD4000000;
                    dwRegy = 0;
                    iRegAddr[27] = -1;
                }
            }
            else if (varType == 6 || varType == 8)
            {
                factor = 0xD0000000;

                dwRegx = 0;
                dwRegy = 0;
                iRegAddr[26] = -1;
                iRegAddr[27] = -1;
            }

            factor |= dwAddr;
            mvcExcution.Add(factor);
        }

        /// <summary>
        /// Reports whether dwVarID is read as a source by any code from nIndex to the end,
        /// inclusive. Destinations do not count.
        /// </summary>
        public bool bNeedUseLater(ExcuteCodeS mExcuteCodeS, int nIndex, uint dwVarID)
        {
            int nCount = mExcuteCodeS.m_vcExcuteCodes.Count();
            bool bRevel = false;

            // An index out of range returns false, which also covers an empty code list.
            if (nIndex >= nCount || nIndex < 0)
            {
                return false;
            }

            // The loop does not stop at the first hit; a single match anywhere from nIndex on
            // makes the result true.
            for (int i = nIndex; i < nCount; ++i)
            {
                if (mExcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_BinaryAssign)
                {
                    if (dwVarID == mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID || dwVarID == mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar2ID)
                    {
                        bRevel = true;
                    }
                    continue;
                }

                if (mExcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_Assign)
                {
                    if (dwVarID == mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID)
                    {
                        bRevel = true;
                    }
                    continue;
                }
                if (mExcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_OneAssign)
                {
                    if (dwVarID == mExcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID)
                    {
                        bRevel = true;
                    }
                    continue;
                }
                if (mExcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_Function)
                {
                    for (int j = 0; j < mExcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.dwParamCounts; ++j)
                    {
                        if (mExcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.mFunParam.m_vcFuncParam[j] == dwVarID)
                        {
                            bRevel = true;
                        }
                    }
                    continue;
                }
            }
            return bRevel;
        }

        /// <summary>
        /// Converts a variable ID to a byte address from its low 20 bits. For example, 0x05000010
        /// gives 0x40, so the high bits that select the variable category do not affect the
        /// address.
        /// </summary>
        public uint GetIDAddr(uint dwVarID)
        {
            uint dwAddr = 0;

            dwAddr = (dwVarID & 0xFFFFF) * 4;

            return dwAddr;
        }

    }
}
