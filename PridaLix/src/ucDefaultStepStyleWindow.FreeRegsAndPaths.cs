/*
 * Turns variable loads into packed 32-bit instruction words for a machine with 26 allocatable
 * registers, tracked as busy bits in dwRegStatus, and lays out the ID ranges used by variable
 * groups; it also holds debug text dumps, keypress filters and the root/project folder browsing
 * for this control. LoadRegToReg takes a register, or an even-aligned pair, from GetFreeRegIndex.
 * When none is free, SetFreeReg writes dirty registers back through StmReg and releases them, and
 * the allocation is retried once; the offset is packed by getComplement. Every successful
 * GetFreeRegIndex call marks bits busy, and only ClearReg, called directly or through SetRegStatus
 * or SetFreeReg, releases them. The path methods rebuild the project combo box and file lists from
 * disk and call autoSaveProjectInfo on every exit that gets past their unchanged check.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;
using Forms = System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Packs a signed offset into a 10-bit two's-complement field. Values from 0 to 510 pass
        /// through unchanged. Negatives from -1 to -510 become 1024 minus their magnitude: for -5,
        /// the nine bits of 5 invert to 0x1FA, setting bit 9 gives 0x3FA, and the increment gives
        /// 0x3FB, i.e. 1019. The result never exceeds 0x3FF, so it stays below bit 11, which the
        /// callers set.
        /// </summary>
        public uint getComplement(int nValue)
        {
            // Magnitudes of 511 and above yield 0, so such an offset becomes a zero offset instead
            // of failing. int.MinValue makes Math.Abs throw OverflowException here.
            if (Math.Abs(nValue) >= 0x1ff)
                return 0;

            uint dwVal = 0;

            if (nValue >= 0)
            {
                dwVal = (uint)nValue;
            }
            else
                {
                dwVal = (uint)Math.Abs(nValue);
                // Inverting the low nine bits and adding one after setting bit 9 forms the ten-bit
                // two's complement of the magnitude; the 0x3FF mask leaves the nine-bit result
                // unchanged.
                dwVal = ResverdByBit(dwVal, 9);
                dwVal = dwVal & 0x3FF;
                dwVal = dwVal | 0x200;
                dwVal++;
            }
            return dwVal;
        }

        /// <summary>
        /// Returns the bitwise inverse of the low nBitNum bits of dwValue; bits at or above nBitNum
        /// are dropped. For dwValue 5 and nBitNum 9, bits 0 and 2 are set, so every other bit from
        /// 0 to 8 is emitted, giving 0x1FA.
        /// </summary>
        public uint ResverdByBit(uint dwValue,int nBitNum)
        {
            uint dwResult = 0;
            uint nIndex = 0;
            for (int i = 0; i < nBitNum; i++)
            {
                nIndex = 0;
                // nIndex is reset to zero on each pass, so a set input bit adds nothing and only
                // clear bits produce an output bit.
                if((dwValue & (1 << i)) > 0)
                {
                    nIndex &= ~((uint)(1 << i));
                }
                else
                {
                    nIndex = (uint)(1 << i);
                }
                dwResult |= nIndex;
            }
            return dwResult;
        }

        /// <summary>
        /// Classifies an ID by its top byte (bits 24–31). The seven system categories listed map to
        /// eSysVarType_SysInt, eVarType_SVFloat and eVarType_FLPara map to eSysVarType_SysFloat,
        /// and any other category returns -1.
        /// </summary>
        private int getVarTypeByID(uint dwVarID)
        {
            uint dwType = dwVarID;
            int nVarType = -1;
            dwType = (dwType & 0xff000000) >> 24;
            if (dwType == (int)EnumVarType.eVarType_SysGlobal
                || dwType == (int)EnumVarType.eVarType_SysVar32
                || dwType == (int)EnumVarType.eVarType_SysClear
                || dwType == (int)EnumVarType.eVarType_SysParaLimit
                || dwType == (int)EnumVarType.eVarType_System
                || dwType == (int)EnumVarType.eVarType_SysConst
                || dwType == (int)EnumVarType.eVarType_IRSYSVAR)
            {
                nVarType = (int)System_VarType.eSysVarType_SysInt;
            }
            else if(dwType == (int)EnumVarType.eVarType_SVFloat || dwType == (int)EnumVarType.eVarType_FLPara)
            {
                nVarType = (int)System_VarType.eSysVarType_SysFloat;
            }

            return nVarType;
        }

        /// <summary>
        /// Emits one load instruction that reads from register nSrcRegIndex plus nOffset into a
        /// newly allocated register, returned through nDstRegIndex. The word combines base
        /// 0xA4000000, the source register at bit 12, flag bit 11, the destination register shifted
        /// by NEW_COL_PRT_AUXVOLTUP, a two-bit size field at bits 24–25 and the packed offset in
        /// bits 0–9. The new register stays busy until a later ClearReg. On failure it returns
        /// false, appends no load word and leaves nDstRegIndex as it was.
        /// </summary>
        public bool LoadRegToReg(uint dwVarID, int nOffset, bool bDouble, int nSrcRegIndex, 
            ref int nDstRegIndex, 
            ref List<uint> mvcExcution)
        {
            int nRegIndex = -1;
            uint dwTemp = 0;
            uint dwVarTypeID = dwVarID;
            // The type code comes from bits 20–23 of the ID, shifted by NEW_COL_PRT_AUXTEMPLW; the
            // branches below choose the register width and the size field from it.
            dwVarTypeID = (dwVarTypeID & 0xf00000) >> NEW_COL_PRT_AUXTEMPLW;
            dwTemp = 0xA4000000;
            dwTemp |= (uint)(nSrcRegIndex << 12);
            dwTemp |= 0x800;
            // Codes 6 and 8 always take an even-aligned register pair and size field 3, whatever
            // bDouble says.
            if (dwVarTypeID == 6 || dwVarTypeID == 8)
            {
                nRegIndex = GetFreeRegIndex(true);
                if(nRegIndex >= 0)
                {
                    nDstRegIndex = nRegIndex;
                    dwTemp |= (uint)(nRegIndex << NEW_COL_PRT_AUXVOLTUP);
                }
                else
                {
                    // With no pair free, SetFreeReg writes back up to two dirty registers into
                    // mvcExcution and releases them, and then the allocation is tried once more.
                    // Those store words stay in mvcExcution even if the retry fails.
                    SetFreeReg(2, ref mvcExcution);
                    nRegIndex = GetFreeRegIndex(true);
                    if (nRegIndex >= 0)
                    {
                        nDstRegIndex = nRegIndex;
                        dwTemp |= (uint)(nRegIndex << NEW_COL_PRT_AUXVOLTUP);
                    }
                    else
                    {
                        // Both attempts failed, so the instructions gathered so far are decoded
                        // before the localized register-allocation error is shown.
                        DecodeInstructions(mvcExcution, 0);
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstrutionRegSetFailed));
                        return false;
                    }
                }
                // 3<<24 sets bits 24 and 25, which are zero in the 0xA4000000 base, so the size
                // field is ORed in without disturbing the high opcode bits.
                dwTemp |= 0x3 << 24;
            }
            else
            {
                // Size field by type code: 0 gives 0, 1 and 2 give 1, and 3, 4 and 7 give 2. Any
                // other code (5, or 9 to 15) leaves the field at 0. In this branch bDouble alone
                // decides between a single register and a pair.
                if(dwVarTypeID == 0)
                {
                    dwTemp |= 0x0;
                }
                else if(dwVarTypeID == 2 || dwVarTypeID == 1)
                {
                    dwTemp |= 0x1 << 24;
                }
                else if(dwVarTypeID == 4 || dwVarTypeID == 3 || dwVarTypeID == 7)
                {
                    dwTemp |= 0x2 << 24;
                }
                if(bDouble)
                {
                    nRegIndex = GetFreeRegIndex(true);
                }
                else
                {
                    nRegIndex = GetFreeRegIndex(false);
                }
                if(nRegIndex >= 0)
                {
                    nDstRegIndex = nRegIndex;
                    dwTemp |= (uint)(nRegIndex << NEW_COL_PRT_AUXVOLTUP);
                }
                else
                {
                    // The spill count matches the width needed: two registers for a pair, one for
                    // a single. Only records flagged for saving are freed, so the retry can still
                    // fail.
                    if(bDouble)
                    {
                        SetFreeReg(2, ref mvcExcution);
                    }
                    else
                    {
                        SetFreeReg(1, ref mvcExcution);
                    }
                    if (bDouble)
                    {
                        nRegIndex = GetFreeRegIndex(true);
                    }
                    else
                    {
                        nRegIndex = GetFreeRegIndex(false);
                    }
                    if (nRegIndex >= 0)
                    {
                        nDstRegIndex = nRegIndex;
                        dwTemp |= (uint)(nRegIndex << NEW_COL_PRT_AUXVOLTUP);
                    }
                    else
                    {
                        DecodeInstructions(mvcExcution, 0);
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstrutionRegSetFailed));
                        return false;
                    }
                }
            }
            // Offsets outside -510..510 become 0 here; for nOffset -1 the field is 0x3FF.
            uint dwOffset = getComplement(nOffset);
            dwTemp |= dwOffset;
            mvcExcution.Add(dwTemp);
            return true;
        }

        /// <summary>
        /// Uses the same encoding as LoadRegToReg, but the caller supplies the destination register
        /// and the size field is fixed at 2. No register is allocated or marked busy here, and
        /// nDstRegIndex is not checked against dwRegStatus, so the caller owns that register's
        /// state.
        /// </summary>
        public void LoadRegToRegIndex(uint dwVarID, int nOffset, int nSrcRegIndex, int nDstRegIndex,
            ref List<uint> mvcExcution)
        {
            uint dwTemp = 0;
            dwTemp = 0xA4000000;
            dwTemp |= (uint)(nSrcRegIndex << 12);
            dwTemp |= 0x800;
            dwTemp |= (uint)(nDstRegIndex << NEW_COL_PRT_AUXVOLTUP);
            dwTemp |= 0x2 << 24;
            uint dwOffset = getComplement(nOffset);
            dwTemp |= dwOffset;
            mvcExcution.Add(dwTemp);
        }

        /// <summary>
        /// Frees registers by walking the variable-to-register records in order. Each record
        /// flagged bNeedStm gets a StmReg store appended to mvcExcution; its record is then removed
        /// and its register bit cleared. Records without the flag are logged but kept, so fewer
        /// than nFreeCount registers may be freed. The walk stops once nFreeCount stores have been
        /// emitted. With nFreeCount 0 that check never matches, and every flagged record is stored
        /// and freed.
        /// </summary>
        public void SetFreeReg(int nFreeCount, ref List<uint> mvcExcution)
        {
            const int MAX_KEEP_REG = 4;
            int nStmRegCount = 0;
            int nRecordCount = varIDRefRegs.m_vcIDRefReg.Count();
            // A request for 22 or more registers trips a Trace assertion; MAX_KEEP_REG is used
            // only in this check.
            if((MAX_KEEP_REG + nFreeCount)>= 26)
            {
                Trace.Assert(false, "一次释放寄存器数量过多！！！");
            }
            for (int i = 0; i < nRecordCount; i++)
            {
                // Every record visited is logged through WriteIDRefRegMsg before its flag is
                // checked.
                string strText = "ID: " + varIDRefRegs.m_vcIDRefReg[i].dwVarID.ToString();
                strText += " Reg: " + varIDRefRegs.m_vcIDRefReg[i].dwRegID.ToString();
                strText += " NeedSave: " + varIDRefRegs.m_vcIDRefReg[i].bNeedStm.ToString();
                WriteIDRefRegMsg(strText);
                if(varIDRefRegs.m_vcIDRefReg[i].bNeedStm)
                {
                    StmReg(varIDRefRegs.m_vcIDRefReg[i].dwVarID, varIDRefRegs.m_vcIDRefReg[i].dwRegID, ref mvcExcution);
                    nStmRegCount++;
                    // The register ID is read before RemoveAtIDRef, because after the removal
                    // index i points at a different record.
                    var dwRegID = varIDRefRegs.m_vcIDRefReg[i].dwRegID;
                    varIDRefRegs.RemoveAtIDRef(varIDRefRegs.m_vcIDRefReg[i].dwVarID);
                    // Clearing the busy bit is what lets the caller's retry of GetFreeRegIndex
                    // take this register.
                    ClearReg(dwRegID);
                    // Removing a record shifts the next one into slot i, so i steps back and the
                    // bound is refreshed; otherwise that record would be skipped.
                    if (varIDRefRegs.m_vcIDRefReg.Count() < nRecordCount)
                    {
                        nRecordCount = varIDRefRegs.m_vcIDRefReg.Count();
                        i--;
                    }
                    if (nStmRegCount == nFreeCount)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Marks register nRegIndex busy for nStatus 1, or releases it through ClearReg for nStatus
        /// 0; any other status does nothing. Indices outside 0..30 are ignored, a wider range than
        /// the 0..25 the allocators hand out.
        /// </summary>
        public void SetRegStatus(int nRegIndex, int nStatus)
        {
            if (nRegIndex < 0 || nRegIndex >= 31)
                return;
            if (nStatus == 1)
            {
                dwRegStatus = dwRegStatus | (uint)(1 << nRegIndex);
            }
            else if (nStatus == 0)
            {
                ClearReg(nRegIndex);
            }
        }

        /// <summary>
        /// Allocates and marks busy the lowest free register or pair among registers 0–25 in
        /// dwRegStatus, or returns -1 if none is free. A pair must start at an even index whose odd
        /// partner is also free. With registers 0 and 2 busy, a single request returns 1, while a
        /// pair request skips 0 and 2 and returns 4, marking 4 and 5. Because the bits are set
        /// here, each successful call allocates rather than queries.
        /// </summary>
        public int GetFreeRegIndex(bool bRegDoubleType)
        {
            uint dwTemp = dwRegStatus;
            int nRegIndex = -1;
            for (int i = 0; i < 26; i++)
            {
                dwTemp = dwRegStatus;
                dwTemp = dwTemp & (uint)(1 << i);
                if (bRegDoubleType == false)
                {
                    if (dwTemp == 0)
                    {
                        nRegIndex = i;
                        dwRegStatus |= (uint)(1 << i);
                        break;
                    }
                }
                else
                {
                    if ((i % 2) == 0 && dwTemp == 0)
                    {
                        dwTemp = dwRegStatus;
                        // The i <= 24 bound keeps the partner register within 0–25.
                        if(i <= 24)
                        {
                            dwTemp = dwTemp & (uint)(1 << (i + 1));
                            if(dwTemp == 0)
                            {
                                nRegIndex = i;
                                dwRegStatus |= (uint)(1 << i);
                                dwRegStatus |= (uint)(1 << (i + 1));
                                break;
                            }
                        }
                    }
                }
            }
            return nRegIndex;
        }
        /// <summary>
        /// Same allocation as GetFreeRegIndex, but the scan starts at nStartReg. For a pair, an odd
        /// start moves to the next even index; a start of 26 or more always returns -1.
        /// </summary>
        public int GetFreeRegIndexWithStartReg(bool bRegDoubleType, int nStartReg)
        {
            uint dwTemp = dwRegStatus;
            int nRegIndex = -1;
            for (int i = 0; i < 26; i++)
            {
                if (i < nStartReg)
                    continue;
                dwTemp = dwRegStatus;
                dwTemp = dwTemp & (uint)(1 << i);
                if (bRegDoubleType == false)
                {
                    if (dwTemp == 0)
                    {
                        nRegIndex = i;
                        dwRegStatus |= (uint)(1 << i);
                        break;
                    }
                }
                else
                {
                    if ((i % 2) == 0 && dwTemp == 0)
                    {
                        dwTemp = dwRegStatus;
                        if (i <= 24)
                        {
                            dwTemp = dwTemp & (uint)(1 << (i + 1));
                            if (dwTemp == 0)
                            {
                                nRegIndex = i;
                                dwRegStatus |= (uint)(1 << i);
                                dwRegStatus |= (uint)(1 << (i + 1));
                                break;
                            }
                        }
                    }
                }
            }
            return nRegIndex;
        }

        /// <summary>
        /// Lays out the ID ranges for variables with no memory of their own. It stores each range's
        /// start and end in mainForm and each group's byte offset (ID times 4) in
        /// mFileProsAndIndex. DBC variables start at the incoming dwGlbalIDNoMemIn and advance as
        /// they are numbered; later groups start at fixed IDs wherever the previous group ended.
        /// The span from the incoming ID to 19896 is recorded as the clear range, and the image
        /// offset starts at 19896 * 4 = 79584.
        /// </summary>
        private void SetNoMemoryVarID(ref FileProsAndIndex mFileProsAndIndex,ref uint dwGlbalIDNoMemIn, ref uint dwDBCEndID)
        {
            MsgSubPackTS BusSubPackTS = mainForm.m_BusSubPackTS;
            ConstomVarS AddConstomVarS = mainForm.m_AddConstomVarS;
            MsgSubPackTAddS MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
            VirtualDBCSwitchVarS m_vcDBCVirSwitch = mainForm.m_vcDBCVirSwitch;

            mFileProsAndIndex.nDBCValueOffset = dwGlbalIDNoMemIn*4;
            mainForm.m_dwDBCVarBeginID = dwGlbalIDNoMemIn;
            mainForm.m_dwClearBeginID = dwGlbalIDNoMemIn;

            //DBC变量，自定义变量和虚拟切换变量是根据Msg和MultiP划分的
            MsgSubPackTAddS.TransSubMsgToSubPackTSNew(ref BusSubPackTS, m_vcDBCVirSwitch, ref dwGlbalIDNoMemIn, mainForm.m_btDBCTransMode);
            // dwGlbalIDNoMemIn has advanced past the last DBC variable, so it serves as both the
            // DBC end ID and the DBC count ID.
            dwDBCEndID = dwGlbalIDNoMemIn;
            mainForm.m_dwDBCVarCntID = dwGlbalIDNoMemIn;

            //DBC变量内核内部索引ID
            dwGlbalIDNoMemIn = 17384;
            // Intermediate variables start at 17384, with 512 IDs before the next fixed base;
            // their byte offset is 17384 * 4 = 69536.
            mFileProsAndIndex.nInMediateOffset = dwGlbalIDNoMemIn*4;
            mainForm.m_dwInterMediateVarBeginID = dwGlbalIDNoMemIn;
            mainForm.SetInterMediateVarID(ref dwGlbalIDNoMemIn);
            mainForm.m_dwInterMediateVarCntID = dwGlbalIDNoMemIn;

            //运算内部栈，防止运算过程中出现运算栈溢出情况
            dwGlbalIDNoMemIn = 17896;
            mainForm.m_dwRunStackBeginID = dwGlbalIDNoMemIn;
            mFileProsAndIndex.nRunStackOffset = dwGlbalIDNoMemIn*4;
            // The run stack is recorded as 128 IDs from 17896, though the next group starts 1000
            // IDs later at 18896.
            mainForm.m_dwRunStackCntID = mainForm.m_dwRunStackBeginID + 128;

            //自定义变量ID
            dwGlbalIDNoMemIn = 18896;
            mFileProsAndIndex.nCustomOffset = dwGlbalIDNoMemIn*4;
            mainForm.m_dwCustomValueID = dwGlbalIDNoMemIn;
            mainForm.m_dwCustomVarBeginID = dwGlbalIDNoMemIn;

            // SetVarID receives the counter by reference along with m_bResetStep. The value it
            // leaves is recorded as the custom count ID before the counter jumps to 19896.
            AddConstomVarS.SetVarID(ref dwGlbalIDNoMemIn, m_bResetStep);

            mainForm.m_dwCustomVarCntID = dwGlbalIDNoMemIn;
            dwGlbalIDNoMemIn = 19896;
            mainForm.m_dwClearEndID = dwGlbalIDNoMemIn;

            mFileProsAndIndex.nImageOffset = dwGlbalIDNoMemIn*4;
            //图像变量ID
        }

        /// <summary>
        /// Clears the previous DBC dump, then writes one text line per sub-message record of
        /// mainForm.m_BusSubPackTS. Records whose MsgID has bit 31 set also print the first four
        /// bytes of m_vcbtFullMsgWrite as a UInt32 in machine byte order, so that array must hold
        /// at least four bytes. Only the switch name is trimmed of NUL padding; the other
        /// char-array names print at full length.
        /// </summary>
        private void WriteDBCStructToTxt()
        {
            ClearDBCMsg();
            MsgSubPackTS BusSubPackTS = mainForm.m_BusSubPackTS;
            
            string strText = "";
            string strSwitchName = "";
            bool bIsWriteMsg = false;

            for (int i = 0; i < BusSubPackTS.m_vcMsgSubPackT.Count; i++)
            {
                bIsWriteMsg = false;
                uint dwType = BusSubPackTS.m_vcMsgSubPackT[i].m_dwVarID;
                if((BusSubPackTS.m_vcMsgSubPackT[i].m_dwMsgID&0x80000000) > 0)
                {
                    bIsWriteMsg = true;
                }
                // The index is printed 1-based.
                strText = "Index: " + (i + 1).ToString() + " VarID: " + BusSubPackTS.m_vcMsgSubPackT[i].m_dwVarID.ToString();
                strText += " MsgID: " + BusSubPackTS.m_vcMsgSubPackT[i].m_dwMsgID.ToString();
                strText += " VarName: " + new string(BusSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
                strSwitchName = new string(BusSubPackTS.m_vcMsgSubPackT[i].m_vcSwitchName);
                strSwitchName = strSwitchName.Trim("\0".ToCharArray());
                strText += " SwitchName: " + strSwitchName;
                strText += " MultiPlexID: " + BusSubPackTS.m_vcMsgSubPackT[i].m_dwMultiPlexID.ToString();
                strText += " MultiPlexValue: " + BusSubPackTS.m_vcMsgSubPackT[i].m_dwMultiPlexValue.ToString();
                if (bIsWriteMsg)
                {
                    uint dwValue = 0;
                    dwValue = BitConverter.ToUInt32(BusSubPackTS.m_vcMsgSubPackT[i].m_vcbtFullMsgWrite, 0);
                    strText += " WriteMsg: " + dwValue.ToString();
                }
                strText += " UniqueName: " + new string(BusSubPackTS.m_vcMsgSubPackT[i].m_vcchUniqueName);
                WriteDBCMsg(strText);
            }
        }

        /// <summary>
        /// Writes a line per DBC, intermediate, custom and constant variable, giving its full ID
        /// and its low 20 bits as the memory ID. For an ID of 0x05004F2A the memory ID is 0x04F2A,
        /// i.e. 20266. The upper bits are the ones read as categories by getVarTypeByID (bits
        /// 24–31) and LoadRegToReg (bits 20–23).
        /// </summary>
        private void WriteVarIDToText()
        {
            ClearVarText();
            MsgSubPackTS BusSubPackTS = mainForm.m_BusSubPackTS;
            ConstomVarS AddConstomVarS = mainForm.m_AddConstomVarS;
            MsgSubPackTAddS MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
            VirtualDBCSwitchVarS m_vcDBCVirSwitch = mainForm.m_vcDBCVirSwitch;
            List<SysVar> vcSysVar = mainForm.m_vcSysVar;

            uint dwVarID = 0;
            string strText = "";
            
            //生成DBC消息参数ID
            for (int i = 0; i < BusSubPackTS.m_vcMsgSubPackT.Count; i++)
            {
                dwVarID = BusSubPackTS.m_vcMsgSubPackT[i].m_dwVarID;
                //这个索引区保存的是清0索引
                dwVarID &= 0xfffff;
                strText = " DBCVar: " + new string(BusSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
                strText += " ID: " + BusSubPackTS.m_vcMsgSubPackT[i].m_dwVarID.ToString();
                strText += " MemoryID: " + dwVarID.ToString();
                WriteVarText(strText);
            }

            InterMediateVarS InterMediateVarS = mainForm.m_InterMediateVarS;
            for (int i = 0; i < InterMediateVarS.m_vcInterMediateVars.Length; i++)
            {
                dwVarID = InterMediateVarS.m_vcInterMediateVars[i].m_dwVarID;
                //这个索引区保存的是清0索引
                dwVarID &= 0xfffff;
                strText = " InterMediateVar: " + new string(InterMediateVarS.m_vcInterMediateVars[i].m_vcchName);
                strText += " ID: " + InterMediateVarS.m_vcInterMediateVars[i].m_dwVarID.ToString();
                strText += " MemoryID: " + dwVarID.ToString();
                WriteVarText(strText);
            }
            // Only the four custom sources tested below are written; entries with any other
            // m_btVarSrc produce no line.
            for (int i = 0; i < AddConstomVarS.m_vcConstomVar.Count; i++)
            {
                if(AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                {
                    dwVarID = AddConstomVarS.m_vcConstomVar[i].m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstomerVar: " + new string(AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                    strText += " ID: " + AddConstomVarS.m_vcConstomVar[i].m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
                else if (AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                {
                    dwVarID = AddConstomVarS.m_vcConstomVar[i].m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstomerFun: " + new string(AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                    strText += " ID: " + AddConstomVarS.m_vcConstomVar[i].m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
                else if (AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel)
                {
                    dwVarID = AddConstomVarS.m_vcConstomVar[i].m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstomerResetDel: " + new string(AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                    strText += " ID: " + AddConstomVarS.m_vcConstomVar[i].m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
                else if (AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir)
                {
                    dwVarID = AddConstomVarS.m_vcConstomVar[i].m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstomerTransVar: " + new string(AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                    strText += " ID: " + AddConstomVarS.m_vcConstomVar[i].m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
            }
            // Constants are written for six value types; a SysVar of any other type produces no
            // line. A u32u32 constant prints its two parts joined by "-".
            int nCount = vcSysVar.Count();
            for (int i = 0; i < nCount; i++)
            {
                SysVar svc = vcSysVar[i];
                if (svc.mVarType == TagValueType.eValue_u32)
                {
                    dwVarID = svc.m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstVarU32: " + svc.m_uValue.ToString();
                    strText += " ID: " + svc.m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
                else if (svc.mVarType == TagValueType.eValue_s32)
                {
                    dwVarID = svc.m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstVarS32: " + svc.m_nValue.ToString();
                    strText += " ID: " + svc.m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
                else if (svc.mVarType == TagValueType.eValue_float)
                {
                    dwVarID = svc.m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstVarFloat: " + svc.m_fValue.ToString();
                    strText += " ID: " + svc.m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
                else if (svc.mVarType == TagValueType.eValue_u32u32)
                {
                    dwVarID = svc.m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstVarU32U32: " + svc.m_U32U32S + "-" + svc.m_U32U32NS;
                    strText += " ID: " + svc.m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
                else if (svc.mVarType == TagValueType.eValue_u64)
                {
                    dwVarID = svc.m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstVarU64: " + svc.m_u64Value.ToString();
                    strText += " ID: " + svc.m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
                else if (svc.mVarType == TagValueType.eValue_double)
                {
                    dwVarID = svc.m_dwVarID;
                    //这个索引区保存的是清0索引
                    dwVarID &= 0xfffff;
                    strText = " ConstVarDouble: " + svc.m_dValue.ToString();
                    strText += " ID: " + svc.m_dwVarID.ToString();
                    strText += " MemoryID: " + dwVarID.ToString();
                    WriteVarText(strText);
                }
            }
        }

        /// <summary>
        /// Gives IDs to the constant groups by passing one counter and one SysVar list by reference
        /// through each group in turn: int, u32, float, double, u64, then u32u32. The order of
        /// these calls sets the order in which the groups see the shared counter and list.
        /// </summary>
        private void SetConstValue(ref uint dwGlIDIn, ref List<SysVar> vcSysVar)
        {
            DConstVarS DConstVarS = mainForm.m_DConstVarS;
            FConstVarS FConstVarS = mainForm.m_FConstVarS;
            U64ConstVarS U64ConstVarS = mainForm.m_U64ConstVarS;
            U32ConstVarS U32ConstVarS = mainForm.m_U32ConstVarS;
            IntConstVarS IntConstVarS = mainForm.m_IntConstVarS;
            U32U32ConstVarS U32U32ConstVarS = mainForm.m_U32U32ConstVarS;

            IntConstVarS.SetIntConstVarID(ref dwGlIDIn, ref vcSysVar);
            U32ConstVarS.SetU32ConstVarID(ref dwGlIDIn, ref vcSysVar);

            FConstVarS.SetFloatConstVarID(ref dwGlIDIn, ref vcSysVar);
            DConstVarS.SetDConstVarID(ref dwGlIDIn, ref vcSysVar);
            U64ConstVarS.SetU64ConstVarID(ref dwGlIDIn, ref vcSysVar);

            U32U32ConstVarS.SetU32U32ConstVarID(ref dwGlIDIn, ref vcSysVar);
        }

        #region 防止输入非法字符

        /// <summary>
        /// Accepts only the digits 0–9 and character code 8; every other key is swallowed by
        /// setting Handled.
        /// </summary>
        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)8)
            {
                return;
            }
            if (("1234567890").IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Blocks the listed ASCII and full-width punctuation marks; any other character, letters
        /// and digits included, passes.
        /// </summary>
        private void itxtHanZiControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ',' || e.KeyChar == '/' || e.KeyChar == '\\' || e.KeyChar == '@' ||
                e.KeyChar == '、' || e.KeyChar == '#' || e.KeyChar == '。' || e.KeyChar == '，' ||
                e.KeyChar == ';' || e.KeyChar == '?' || e.KeyChar == '？' || e.KeyChar == '(' ||
                e.KeyChar == ')' || e.KeyChar == '%' || e.KeyChar == '：' || e.KeyChar == ':')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Non-digit keys are swallowed unless they are character code 22, 8, 1, 3 or 24.
        /// </summary>
        private void itxtIntegerControlHotKey_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if (e.KeyChar != 22 && e.KeyChar != 8 && e.KeyChar != 1 && e.KeyChar != 3 
                    && e.KeyChar != 24)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Accepts ASCII letters, digits, '_' and '-', plus character codes 8, 1, 3, 22 and 24;
        /// anything else, spaces and non-ASCII letters included, is swallowed.
        /// </summary>
        private void itxtstringControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                return;
            }
            if (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
            {
                return;
            }
            if (e.KeyChar >= 'a' && e.KeyChar <= 'z')
            {
                return;
            }
            if (e.KeyChar == '_' || e.KeyChar == '-' || e.KeyChar == (char)8 || e.KeyChar == 1 ||
                e.KeyChar == 3 || e.KeyChar == 22 || e.KeyChar == 24)
                return;
            e.Handled = true;
        }

        /// <summary>
        /// Accepts digits, '.' and character codes 8, 1, 3, 22 and 24, and allows only one '.' in
        /// the box.
        /// </summary>
        private void itxtDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {

            if (e.KeyChar != (char)8 && e.KeyChar != 1 && e.KeyChar != 3 && e.KeyChar != 22 &&
                 e.KeyChar != 24 && ("1234567890.").IndexOf(e.KeyChar)==-1)
            {
                e.Handled = true;
            }
            // The dot count covers the whole current text, including any selected text the key
            // would replace, so typing '.' over a selected '.' is also refused.
            var r = Regex.Matches(((TextBox)sender).Text, "\\.");
            if (r.Count>0 && '.' == e.KeyChar)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Works like itxtDecimalControl_KeyPress but also allows '-', at most once. The position
        /// of '-' is not checked, so "5-" can be typed.
        /// </summary>
        private void itxtIntDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {

            if (e.KeyChar != (char)8 && e.KeyChar != 1 && e.KeyChar != 3 && e.KeyChar != 22 &&
                 e.KeyChar != 24 && ("-1234567890.").IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
            string strText = ((TextBox)sender).Text;

            var r = Regex.Matches(strText, "\\.");
            if (r.Count > 0 && '.' == e.KeyChar)
            {
                e.Handled = true;
            }
            var ri = Regex.Matches(strText, "\\-");
            if (ri.Count > 0 && '-' == e.KeyChar)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts only digits, '.', ':' and character code 8, with at most one '.' and at most two
        /// ':' in the text, e.g. "12:30:45.5". Unlike the handlers above, codes 1, 3, 22 and 24 are
        /// refused.
        /// </summary>
        private void stepInfoCtrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)8 && ("1234567890.:").IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
                return;
            }
            string strText = ((TextBox)sender).Text;
            var r = Regex.Matches(strText, "\\.");
            if (r.Count > 0 && '.' == e.KeyChar)
            {
                e.Handled = true;
                return;
            }

            var rem = Regex.Matches(strText, ":");
            if (rem.Count >= 2 && ':' == e.KeyChar)
            {
                e.Handled = true;
            }
        }
        #endregion
        #region
        /// <summary>
        /// Handles an edit of the root-path box. It does nothing if the normalized path is
        /// unchanged and bFresh is false. Otherwise it rebuilds the project list from the root's
        /// subfolders and, depending on m_bStepFileListMode, fills the step-file list (*.njob) or
        /// the DBC-file list (*.dbc) for the selected project. The project name typed before the
        /// call is kept if a subfolder with that name exists. An empty or missing root clears
        /// m_strRootPath and the box.
        /// </summary>
        private void txtRootPathInputEdit(bool bFresh = false)
        {
            string strRootPath = txtRootPathInput.Text.Trim();
            // The trailing backslash is added first, so the comparison with m_strRootPath and the
            // later join with the project name use one form.
            if (!strRootPath.EndsWith("\\"))
            {
                strRootPath += @"\";
            }
            if (m_strRootPath == strRootPath && bFresh == false)
            {   
                return;
            }

            // The typed project name is captured before the box is cleared below, so it can be
            // re-selected from the new list.
            string strProjectName = itxtProjectNameInput.Text.Trim();

            m_strProjectName = "";
            m_listHistoryProject.Clear();
            itxtProjectNameInput.Text = "";
            itxtProjectNameInput.Items.Clear();
            m_listStepFileInProject.Clear();
            listStepFileList.Items.Clear();
            m_listDBCFileInProject.Clear();
            listView_DBCFileList.Items.Clear();

            // The emptiness check reads the raw box text, because strRootPath already carries the
            // appended backslash and is never empty.
            if ("" == txtRootPathInput.Text.Trim() || !Directory.Exists(strRootPath))
            {
                m_strRootPath = "";
                txtRootPathInput.Text = "";
                autoSaveProjectInfo();
                return;
            }

            // 用户输入的ROOT路径合法

            m_strRootPath = strRootPath;
            // Index 0 of both lists is always an empty entry, so the lists are never empty after
            // this point.
            m_listHistoryProject.Add(@"");
            itxtProjectNameInput.Items.Add(@"");

            DirectoryInfo objDir = new DirectoryInfo(strRootPath);
            foreach (DirectoryInfo dirNext in objDir.GetDirectories())
            {
                string strName = new DirectoryInfo(dirNext.FullName).Name;
                m_listHistoryProject.Add(strName);
                itxtProjectNameInput.Items.Add(strName);
            }

            if (!strProjectName.Equals(""))
            {
                bool bFlag = false;
                for (int i = 0; i < m_listHistoryProject.Count; i++)
                {
                    if (m_listHistoryProject[i].Equals(strProjectName))
                    {
                        bFlag = true;
                        m_strProjectName = strProjectName;
                        itxtProjectNameInput.SelectedIndex = i;
                        break;
                    }
                    
                }
                // An unknown name selects the empty entry at index 0, as does an empty name in the
                // else branch. The Count check always holds because of that entry, so
                // m_strProjectName ends up empty, and the file scan below then runs on the root
                // folder itself.
                if (!bFlag)
                {
                    if (m_listHistoryProject.Count > 0)
                    {
                        m_strProjectName = m_listHistoryProject[0];
                        itxtProjectNameInput.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                if (m_listHistoryProject.Count > 0)
                {
                    m_strProjectName = m_listHistoryProject[0];
                    itxtProjectNameInput.SelectedIndex = 0;
                }
            }

            //用户输入的ROOT路径合法并且projectname也合法时，后续导入就可以按工程模式直接导入了
            autoSaveProjectInfo();

            // The Windows recycle-bin folder can appear as a subfolder of a drive root; it can be
            // selected but is never scanned for files.
            if (m_strProjectName.Equals("$RECYCLE.BIN"))
            {
                return;
            }
            // strRootPath got its trailing backslash at the top, so only the second branch runs
            // and the project folder is the root plus the name.
            if (!strRootPath.EndsWith("\\"))
            {
                strRootPath = m_strRootPath + @"\" + m_strProjectName;
            }
            else
            {
                strRootPath = m_strRootPath + m_strProjectName;
            }

            if (m_bStepFileListMode)
            {

                // 添加该目录下的所有文件
                listStepFileList.BeginUpdate();
                // Each file is stored with its full path in m_listStepFileInProject, shown by file
                // name in the second column, and given an image index equal to its position.
                string[] strFileInProject = Directory.GetFiles(strRootPath, "*.njob");
                int i = 0;
                foreach (var file in strFileInProject)
                {
                    m_listStepFileInProject.Add(file);
                    string strFileName = new DirectoryInfo(file).Name;
                    ListViewItem listViewItem = listStepFileList.Items.Add(@"");
                    listViewItem.SubItems.Add(strFileName);
                    listViewItem.ImageIndex = i++;
                }
                listStepFileList.EndUpdate();

            }
            else
            {

                // 添加该目录下的所有文件
                listView_DBCFileList.BeginUpdate();
                string[] strFileInProject = Directory.GetFiles(strRootPath, "*.dbc");
                int i = 0;
                // Only the DBC branch resets the remembered last row.
                m_nDBCFileListLastRow = -1;
                foreach (var file in strFileInProject)
                {
                    m_listDBCFileInProject.Add(file);
                    string strFileName = new DirectoryInfo(file).Name;
                    ListViewItem listViewItem = listView_DBCFileList.Items.Add(@"");
                    listViewItem.SubItems.Add(strFileName);
                    listViewItem.ImageIndex = i++;
                }
                listView_DBCFileList.EndUpdate();

            }
        }

        /// <summary>
        /// Joins root and project name without a separator. A root set through txtRootPathInputEdit
        /// already ends with a backslash; an empty root returns just the project name.
        /// </summary>
        private string getRootProjectPath()
        {
            string strTestProject = "";
            string strRoot = m_strRootPath;
            strTestProject = m_strProjectName;
            return strRoot + strTestProject;
        }

        /// <summary>
        /// Handles an edit of the project-name box by listing that project's *.njob files; an
        /// unchanged name without bFreshFlag only rewrites the trimmed text. The root comes from
        /// the root-path box text, not from m_strRootPath. If the project folder is missing the
        /// user may create it, but the method returns right after, leaving the project and step
        /// lists cleared until the next call. The DBC list is left untouched.
        /// </summary>
        private void txtProjectNameInputEdit(bool bFreshFlag = false)
        {
            
            string strProjectName = itxtProjectNameInput.Text.Trim();
            if (m_strProjectName == strProjectName && bFreshFlag == false)
            {
                itxtProjectNameInput.Text = strProjectName;
                return;
            }
            string strRootPath = txtRootPathInput.Text.Trim();
            // With no root, a non-empty project name only triggers a hint, and m_strProjectName is
            // not changed.
            if ("" == strRootPath)
            {
                if ("" != strProjectName)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Root),
                                                                multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                }
                autoSaveProjectInfo();
                return;
            }
            // ROOT路径合法

            m_strProjectName = strProjectName;

            m_listHistoryProject.Clear();
            itxtProjectNameInput.Items.Clear();
            m_listStepFileInProject.Clear();
            listStepFileList.Items.Clear();

            string strPath = strRootPath;
            if (!strRootPath.EndsWith("\\"))
            {
                strPath += @"\";
            }
            strPath += strProjectName;

            // An empty project name makes strPath the root itself; if that root is missing, the
            // method returns without a prompt.
            if (!Directory.Exists(strPath))
            {
                if ("" != strProjectName)
                {
                    
                    if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CreateProjectTip),
                                                                    multLangMng.GetLangStr(EnumLangID.BuildTest_ProjectName), MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        Directory.CreateDirectory(strPath);
                    }
                    else
                    {
                        // Declining creation clears both the stored and the displayed name.
                        m_strProjectName = "";
                        itxtProjectNameInput.Text = "";
                    }
                }
                autoSaveProjectInfo();
                return;
            }

            // 若ROOT路径下不存在工程文件夹，则创建新的文件夹

            autoSaveProjectInfo();

            //若不存在，则表明是一个合法的工程目录，且工程目录存在

            m_listHistoryProject.Add(@"");
            itxtProjectNameInput.Items.Add(@"");
            // The combo box is rebuilt with the empty entry first and one entry per root
            // subfolder, and the typed name is put back as text.
            DirectoryInfo objDir = new DirectoryInfo(strRootPath);
            foreach (DirectoryInfo dirNext in objDir.GetDirectories())
            {
                string strName = new DirectoryInfo(dirNext.FullName).Name;
                m_listHistoryProject.Add(strName);
                itxtProjectNameInput.Items.Add(strName);
            }
            itxtProjectNameInput.Text = strProjectName;

            listStepFileList.BeginUpdate();
            string[] strFileInProject = Directory.GetFiles(strPath, "*.njob");
            int i = 0;
            foreach (var file in strFileInProject)
            {
                m_listStepFileInProject.Add(file);
                string strFileName = new DirectoryInfo(file).Name;
                ListViewItem listViewItem = listStepFileList.Items.Add(@"");
                listViewItem.SubItems.Add(strFileName);
                listViewItem.ImageIndex = i++;
            }
            listStepFileList.EndUpdate();

        }

        /// <summary>
        /// Follows the same flow as txtProjectNameInputEdit but fills the DBC list with the
        /// project's *.dbc files. With bAddSession, an extra row for strSessionPath inside the
        /// project folder is appended whether or not that file exists. Afterwards the remembered
        /// last row is reset, and the final row is tinted with m_clkFileListRowBackColor; that is
        /// the session row when one was added.
        /// </summary>
        private void UpdateDBCFileList(bool bFreshFlag, bool bAddSession)
        {
            string strProjectName = itxtProjectNameInput.Text.Trim();
            if (m_strProjectName == strProjectName && bFreshFlag == false)
            {
                itxtProjectNameInput.Text = strProjectName;
                return;
            }
            string strRootPath = txtRootPathInput.Text.Trim();
            if ("" == strRootPath)
            {
                if ("" != strProjectName)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Root),
                                                                multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                }
                autoSaveProjectInfo();
                return;
            }
            // ROOT路径合法

            m_strProjectName = strProjectName;

            m_listHistoryProject.Clear();
            itxtProjectNameInput.Items.Clear();
            m_listDBCFileInProject.Clear();
            listView_DBCFileList.Items.Clear();

            string strPath = strRootPath;
            if (!strRootPath.EndsWith("\\"))
            {
                strPath += @"\";
            }
            strPath += strProjectName;

            if (!Directory.Exists(strPath))
            {
                if ("" != strProjectName)
                {

                    if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CreateProjectTip),
                                                                    multLangMng.GetLangStr(EnumLangID.BuildTest_ProjectName), MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        Directory.CreateDirectory(strPath);
                    }
                    else
                    {
                        m_strProjectName = "";
                        itxtProjectNameInput.Text = "";
                    }
                }
                autoSaveProjectInfo();
                return;
            }

            // 若ROOT路径下不存在工程文件夹，则创建新的文件夹

            autoSaveProjectInfo();

            //若不存在，则表明是一个合法的工程目录，且工程目录存在

            m_listHistoryProject.Add(@"");
            itxtProjectNameInput.Items.Add(@"");
            DirectoryInfo objDir = new DirectoryInfo(strRootPath);
            foreach (DirectoryInfo dirNext in objDir.GetDirectories())
            {
                string strName = new DirectoryInfo(dirNext.FullName).Name;
                m_listHistoryProject.Add(strName);
                itxtProjectNameInput.Items.Add(strName);
            }
            itxtProjectNameInput.Text = strProjectName;

            listView_DBCFileList.BeginUpdate();
            string[] strFileInProject = Directory.GetFiles(strPath, "*.dbc");
            int i = 0;
            foreach (var file in strFileInProject)
            {
                m_listDBCFileInProject.Add(file);
                string strFileName = new DirectoryInfo(file).Name;
                ListViewItem listViewItem = listView_DBCFileList.Items.Add(@"");
                listViewItem.SubItems.Add(strFileName);
                listViewItem.ImageIndex = i++;
            }
            if (bAddSession)
            {
                // The session entry goes into the same lists, so its image index continues after
                // the real files.
                string strNewFile = strPath + "\\" + strSessionPath;
                m_listDBCFileInProject.Add(strNewFile);
                ListViewItem listViewItem = listView_DBCFileList.Items.Add(@"");
                listViewItem.SubItems.Add(strSessionPath);
                listViewItem.ImageIndex = i++;
            }
            listView_DBCFileList.EndUpdate();
            m_nDBCFileListLastRow = -1;

            // This check covers the empty case: with no files and no session row there is no row
            // to tint.
            if (listView_DBCFileList.Items.Count > 0)
            {
                listView_DBCFileList.Items[listView_DBCFileList.Items.Count - 1].BackColor = m_clkFileListRowBackColor;
            }
        }

        /// <summary>
        /// Cancels every column resize and restores the column's current width, so the user cannot
        /// drag the step-config columns.
        /// </summary>
        private void listDftStyleStepCfg_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = listDftStyleStepCfg.Columns[e.ColumnIndex].Width;
        }
    }
    #endregion
}
