/*
 * Generates 32-bit instruction words that copy an initial-value table of custom variables into
 * their storage area, and lowers a Ptr function and a three-parameter IF function into register
 * instructions. The three WriteCustomVarInitToInsts variants each build a List<UInt32> and append
 * it to the shared BinaryWriter. They then print it through WriteMessage and DecodeInstructions,
 * advance mainForm.m_dwGlbalID by the number of words written, and return the byte offset where
 * the routine starts. AddFunCall, PtrFuction and IFFuction instead append to a caller-owned
 * execution list. They keep the varIDRefRegs table of variable-to-register bindings and its
 * store-back flags in step with the words they emit, so their output depends on what earlier calls
 * left in that table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO; //文件操作头文件
using System.Xml; //文件操作头文件


namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {

        #region
        /// <summary>
        /// Emits a routine that copies the words from m_dwCustomVarInitID up to
        /// m_dwCustomVarInitEndID into the area at m_dwCustomValueID in blocks of 14 words. Each
        /// block is sent through a source address in register 27 and a destination address in
        /// register 26, with a register bit mask. The routine is framed by fixed prologue and
        /// epilogue words. Returns the start of the routine as a byte offset.
        /// </summary>
        private uint WriteCustomVarInitToInsts(uint dwStackPointer, ref System.IO.BinaryWriter binStreamA1)
        {
            List<UInt32> vcInsts = new List<UInt32>();
            UInt32 dwCustomValueBeginPos = mainForm.m_dwCustomValueID;
            UInt32 dwVarInitID = mainForm.m_dwCustomVarInitID;
            // Byte length of the init table. The end ID must not be below the start ID, or the
            // unsigned subtraction wraps to a huge count.
            UInt32 dwCopySize = (mainForm.m_dwCustomVarInitEndID - mainForm.m_dwCustomVarInitID) * 4;
            UInt32 dwID = 0;
            UInt32 dwSrcValueAddr = 0;
            UInt32 dwDstValueAddr = 0;
            UInt32 dwData = 0;
            UInt32 dwCopyCnt = dwCopySize / 4;
            // Splits the word count into full 14-word blocks and a remainder. For IDs 100 to 131
            // the count is 31, giving 2 blocks and 3 leftover words, so the remainder starts at
            // word 100 + 28 = 128.
            UInt32 dwBlockCnt = dwCopyCnt / 14;
            UInt32 dwRemainCnt = dwCopyCnt % 14;

            dwData = 0;
            dwData = 0xC0000000;//CheckRun(3)
            vcInsts.Add(dwData);  

            // Emits 14 words that differ only in the field at bit 17, which takes i from 0 to 13.
            // The same pattern with 29 in that field is emitted again after the stack pointer is
            // loaded.
            for (int i = 0; i < 14; i++)
            {
                dwData = 0;
                dwData = 0xA0000000;
                dwData |= 1 << 25;
                dwData |= (UInt32)(i << 17);
                dwData |= 13 << 13;
                dwData |= 1024;
                vcInsts.Add(dwData);		
            }

            // Each WriteVarInit call appends its own words for one range, given by a begin ID and
            // a count ID. The four ranges are emitted in this order, all before the table copy.
            WriteVarInit(mainForm.m_dwDBCVarBeginID, mainForm.m_dwDBCVarCntID, ref vcInsts);

            WriteVarInit(mainForm.m_dwInterMediateVarBeginID, mainForm.m_dwInterMediateVarCntID, ref vcInsts);
            WriteVarInit(mainForm.m_dwRunStackBeginID, mainForm.m_dwRunStackCntID, ref vcInsts);
            WriteVarInit(mainForm.m_dwCustomVarBeginID, mainForm.m_dwCustomVarCntID, ref vcInsts);

            dwID = 0;
            dwData = 0;
            dwDstValueAddr = dwStackPointer;
            // Register 26 first receives dwStackPointer. It is reloaded with each destination
            // address inside the block loop.
            dwData = LoadAddressToRReg(26, dwDstValueAddr);
            vcInsts.Add(dwData);  

            dwData = 0;
            dwData = 0xA0000000;
            dwData |= 1 << 25;
            dwData |= 29 << 17;
            dwData |= 13 << 13;
            dwData |= 1024;
            vcInsts.Add(dwData); 

            // Exactly one 0xDC000000 word with 5 at bit 22 and 29 at bit 17 is emitted by these
            // three branches. Its low mask has NEW_COL_PRT_CAPUP bits when there is at least one
            // full block, dwRemainCnt bits when only a remainder exists, and no bits when the
            // table is empty. For example, a remainder of 3 with no blocks gives mask 0b111.
            if (dwBlockCnt > 0)
            {
                for (int i = 0; i < NEW_COL_PRT_CAPUP; i++)
                {
                    dwID |= (UInt32)(1 << i);
                }

                dwData = 0;
                dwID |= 5 << 22;
                dwData = 0xDC000000;
                dwData |= 29 << 17;
                dwData |= dwID;
                vcInsts.Add(dwData);   
            }
            else if (dwRemainCnt > 0)
            {
                for (int i = 0; i < dwRemainCnt; i++)
                {
                    dwID |= (UInt32)(1 << i);
                }

                dwData = 0;
                dwID |= 5 << 22;
                dwData = 0xDC000000;
                dwData |= 29 << 17;
                dwData |= dwID;
                vcInsts.Add(dwData); 
            }
            // Reached only when the table is empty, so the mask loop adds nothing and the word
            // carries just the 5 << 22 and 29 << 17 fields.
            if ((dwBlockCnt == 0) && (dwRemainCnt == 0))
            {
                for (int i = 0; i < dwRemainCnt; i++)
                {
                    dwID |= (UInt32)(1 << i);
                }

                dwData = 0;
                dwID |= 5 << 22;
                dwData = 0xDC000000;
                dwData |= 29 << 17;
                dwData |= dwID;
                vcInsts.Add(dwData); 
            }


            // Each block emits four words: the source address into register 27, a 0xD8000000 word
            // with 0x36 at bit 16 plus the mask, the destination address into register 26, and a
            // 0xDC000000 word with 26 at bit 17 plus the same mask.
            for (UInt32 i = 0; i < dwBlockCnt; i++)
            {
                // Source address in bytes for block i is (dwVarInitID + i * 14) * 4; with
                // dwVarInitID 100 and i 0 that is 400, the table start.
                dwSrcValueAddr = (dwVarInitID + i * 14) * 4;
                dwData = LoadAddressToRReg(27, dwSrcValueAddr);
                vcInsts.Add(dwData); 


                // dwID must be reset because the frame word before the loop left the 5 << 22 field
                // in it. The mask rebuilt here is reused unchanged by the 0xDC000000 word at the
                // end of the block.
                dwID = 0;
                dwData = 0;
                dwData = 0xD8000000;
                dwData |= 0x36 << 16;
                for (int j = 0; j < NEW_COL_PRT_CAPUP; j++)
                {
                    dwID |= (UInt32)(1 << j);
                }
                dwData |= dwID;
                vcInsts.Add(dwData); 



                // The destination advances in step with the source: block i goes to
                // (m_dwCustomValueID + i * 14) * 4. For example, ID 200 and i 1 give (200 + 14) *
                // 4 = 856.
                dwDstValueAddr = (dwCustomValueBeginPos + i * 14) * 4;
                dwData = LoadAddressToRReg(26, dwDstValueAddr);
                vcInsts.Add(dwData); 

                dwData = 0;
                dwData = 0xDC000000;
                dwData |= 26 << 17;
                dwData |= dwID;
                vcInsts.Add(dwData);
            }

            // dwRemainCnt comes from % 14, so it is at most 13. This branch therefore runs
            // whenever a remainder exists, and its mask has exactly dwRemainCnt bits.
            if ((dwRemainCnt <= 14) && (dwRemainCnt > 0))
            {
                // The remainder's source address starts right at the end of the
                // full blocks.
                dwSrcValueAddr = (dwVarInitID + dwBlockCnt * 14) * 4;
                dwData = LoadAddressToRReg(27, dwSrcValueAddr);
                vcInsts.Add(dwData); 

                dwID = 0;
                dwData = 0;
                dwData = 0xD8000000;
                dwData |= 0x36 << 16;
                for (int j = 0; j < dwRemainCnt; j++)
                {
                    dwID |= (UInt32)(1 << j);
                }
                dwData |= dwID;
                vcInsts.Add(dwData); 

                dwDstValueAddr = (dwCustomValueBeginPos + dwBlockCnt * 14) * 4;
                dwData = LoadAddressToRReg(26, dwDstValueAddr);
                vcInsts.Add(dwData); 

                dwData = 0;
                dwData = 0xDC000000;
                dwData |= 26 << 17;
                dwData |= dwID;
                vcInsts.Add(dwData);
            }


            // The closing frame word is a 0xD8000000 word with 9 at bit 22 and 29 at bit 17. It
            // uses the same three-way mask choice as the 0xDC000000 word before the copy, so again
            // exactly one is emitted.
            if (dwBlockCnt > 0)
            {
                dwID = 0;
                for (int i = 0; i < NEW_COL_PRT_CAPUP; i++)
                {
                    dwID |= (UInt32)(1 << i);
                }
                dwData = 0;
                dwID |= 9 << 22;
                dwData = 0xD8000000;
                dwData |= 29 << 17;
                dwData |= dwID;
                vcInsts.Add(dwData);
            }
            else if (dwRemainCnt > 0)
            {
                dwID = 0;
                for (int i = 0; i < dwRemainCnt; i++)
                {
                    dwID |= (UInt32)(1 << i);
                }
                dwData = 0;
                dwID |= 9 << 22;
                dwData = 0xD8000000;
                dwData |= 29 << 17;
                dwData |= dwID;
                vcInsts.Add(dwData);
            }    
            if ((dwBlockCnt == 0) && (dwRemainCnt == 0))
            {
                dwID = 0;
                for (int i = 0; i < dwRemainCnt; i++)
                {
                    dwID |= (UInt32)(1 << i);
                }
                dwData = 0;
                dwID |= 9 << 22;
                dwData = 0xD8000000;
                dwData |= 29 << 17;
                dwData |= dwID;
                vcInsts.Add(dwData);
            }

            // Execute
            dwRegx = dwRegy = 0;
            // dwRegx and dwRegy are shared fields reset once the routine is built. nCopySize
            // counts the expected bytes, four per word, to compare with how far the stream
            // position moved.
            int nCopySize = 0;
            int nCount = vcInsts.Count;
            long lStrmBegPos = binStreamA1.BaseStream.Position;
            for (int i = 0; i < nCount; i++)
            {
                binStreamA1.Write(vcInsts[i]);

                nCopySize += sizeof(UInt32);
            }
            // BinaryWriter.Write(UInt32) writes four little-endian bytes, so the position delta
            // should equal nCopySize. A mismatch only raises a Trace assertion; the method carries
            // on.
            UInt32 nWritePos = (UInt32)(binStreamA1.BaseStream.Position - lStrmBegPos);
          
            if (nWritePos != nCopySize)
            {
                Trace.Assert(false, "执行代码缓冲区长度不一致 ");
            }

            //PC File!
            string strInst = "";
            strInst = "CustomVarInit: ";
            WriteMessage(strInst);
            // The printed listing is built from vcInsts, not read back from the stream.
            DecodeInstructions(vcInsts, 0);
            //PC File!

            UInt32 dwInstStartPos = mainForm.m_dwGlbalID * 4;
            // The length is rounded up to whole words, and any gap is padded with zero bytes. For
            // example, 10 bytes would give 3 words and 2 padding bytes.
            UInt32 dwInstLen = (UInt32)(nWritePos/4);

            if (nWritePos % 4 != 0)
            {
                dwInstLen ++;
                UInt32 nRightCnt = dwInstLen * 4 - nWritePos;
                for (int i = 0; i < nRightCnt; i++)
                {
                    binStreamA1.Write((byte)0);
                }
            }
            // m_dwGlbalID counts words, so the next routine is placed right after this one. The
            // returned byte offset was taken before this increment.
            mainForm.m_dwGlbalID += dwInstLen;
            return dwInstStartPos;
        }

        /// <summary>
        /// Variant with a fixed frame: 26 indexed words before and after the body instead of 14,
        /// four WriteVarInitWithClear calls over hard-coded ranges, and a single 0xAC000000 | 3
        /// word in place of the block loop. In these ranges each end equals the next start. Unlike
        /// the guarded variant below, it emits the copy sequence even when dwCopySize is zero.
        /// </summary>
        private uint WriteCustomVarInitToInstsWithMemset1111(uint dwStackPointer, ref System.IO.BinaryWriter binStreamA1)
        {
            List<UInt32> vcInsts = new List<UInt32>();
            UInt32 dwCustomValueBeginPos = mainForm.m_dwCustomValueID;
            UInt32 dwVarInitID = mainForm.m_dwCustomVarInitID;
            UInt32 dwCopySize = (mainForm.m_dwCustomVarInitEndID - mainForm.m_dwCustomVarInitID) * 4;
            UInt32 dwID = 0;
            UInt32 dwSrcValueAddr = 0;
            UInt32 dwDstValueAddr = 0;
            UInt32 dwData = 0;

            dwData = 0;
            dwData = 0xC0000000;//CheckRun(3)
            vcInsts.Add(dwData);

            for (int i = 0; i < 26; i++)
            {
                dwData = 0;
                dwData = 0xA0000000;
                dwData |= 1 << 25;
                dwData |= (UInt32)(i << 17);
                dwData |= 13 << 13;
                dwData |= 1024;
                vcInsts.Add(dwData);
            }

            dwID = 0;
            dwData = 0;
            dwDstValueAddr = dwStackPointer;
            // The stack pointer goes into register 29 through LoadNumberToReg, which appends its
            // own words to vcInsts, rather than through a single LoadAddressToRReg word.
            LoadNumberToReg(dwDstValueAddr, 29, ref vcInsts);

            // This 0xDC000000 word has no register mask; it carries only 5 at bit 22 and 29 at bit
            // 17. The clearing calls follow it.
            dwData = 0;
            dwID |= 5 << 22;
            dwData = 0xDC000000;
            dwData |= 29 << 17;
            dwData |= dwID;
            vcInsts.Add(dwData);

            WriteVarInitWithClear(0x4000, 0x43E8, ref vcInsts);
            WriteVarInitWithClear(0x43E8, 0x45E8, ref vcInsts);
            WriteVarInitWithClear(0x45E8, 0x49D0, ref vcInsts);
            WriteVarInitWithClear(0x49D0, 0x4DB8, ref vcInsts);

            // Addresses are word IDs times 4. The source table goes to register 1, the destination
            // area to register 0 and the length in bytes to register 2, all appended before the
            // 0xAC000000 word.
            dwSrcValueAddr = dwVarInitID * 4;
            LoadNumberToReg(dwSrcValueAddr, 1, ref vcInsts);
            dwDstValueAddr = dwCustomValueBeginPos * 4;
            LoadNumberToReg(dwDstValueAddr, 0, ref vcInsts);

            LoadNumberToReg(dwCopySize, 2, ref vcInsts);
            dwData = 0;
            dwData = 0xAC000000;
            dwData |= 3;//memset
            vcInsts.Add(dwData);

            dwData = 0;
            dwData = 0xC4000000;//JumpR
            vcInsts.Add(dwData);

            // After the JumpR word, the tail repeats the opening pattern: a 0xC0000000 word and 26
            // indexed words. It then closes with a 0xD8000000 word carrying 9 at bit 22, 29 at bit
            // 17 and no mask.
            dwData = 0;
            dwData = 0xC0000000;//CheckRun(0)
            vcInsts.Add(dwData);

            for (int i = 0; i < 26; i++)
            {
                dwData = 0;
                dwData = 0xA0000000;
                dwData |= 1 << 25;
                dwData |= (UInt32)(i << 17);
                dwData |= 13 << 13;
                dwData |= 1024;
                vcInsts.Add(dwData);
            }
            //end
            dwData = 0;
            dwID = 0;
            dwID |= 9 << 22;
            dwData = 0xD8000000;
            dwData |= 29 << 17;
            dwData |= dwID;
            vcInsts.Add(dwData);

            // CleariRegAddr runs after the word list is complete, and before the shared dwRegx and
            // dwRegy are reset.
            CleariRegAddr();
            // Execute
            dwRegx = dwRegy = 0;
            // Writing, the length check, the listing and word rounding follow the same steps as
            // the block variant.
            int nCopySize = 0;
            int nCount = vcInsts.Count;
            long lStrmBegPos = binStreamA1.BaseStream.Position;
            for (int i = 0; i < nCount; i++)
            {
                binStreamA1.Write(vcInsts[i]);

                nCopySize += sizeof(UInt32);
            }
            UInt32 nWritePos = (UInt32)(binStreamA1.BaseStream.Position - lStrmBegPos);

            if (nWritePos != nCopySize)
            {
                Trace.Assert(false, "执行代码缓冲区长度不一致 ");
            }

            //PC File!
            string strInst = "";
            strInst = "CustomVarInit: ";
            WriteMessage(strInst);
            DecodeInstructions(vcInsts, 0);
            //PC File!

            UInt32 dwInstStartPos = mainForm.m_dwGlbalID * 4;
            UInt32 dwInstLen = (UInt32)(nWritePos / 4);

            if (nWritePos % 4 != 0)
            {
                dwInstLen++;
                UInt32 nRightCnt = dwInstLen * 4 - nWritePos;
                for (int i = 0; i < nRightCnt; i++)
                {
                    binStreamA1.Write((byte)0);
                }
            }

            mainForm.m_dwGlbalID += dwInstLen;
            return dwInstStartPos;
        }

        /// <summary>
        /// Variant in which the cleared range comes from mainForm.m_dwClearBeginID to
        /// m_dwClearEndID instead of fixed constants. The copy sequence is emitted only for a
        /// non-empty table. The JumpR word, the second 0xC0000000 word, the 26 indexed words and
        /// the closing word are emitted in every case.
        /// </summary>
        private uint WriteCustomVarInitToInstsWithMemset(uint dwStackPointer, ref System.IO.BinaryWriter binStreamA1)
        {
            List<UInt32> vcInsts = new List<UInt32>();
            UInt32 dwCustomValueBeginPos = mainForm.m_dwCustomValueID;
            UInt32 dwVarInitID = mainForm.m_dwCustomVarInitID;
            UInt32 dwCopySize = (mainForm.m_dwCustomVarInitEndID - mainForm.m_dwCustomVarInitID) * 4;
            UInt32 dwID = 0;
            UInt32 dwSrcValueAddr = 0;
            UInt32 dwDstValueAddr = 0;
            UInt32 dwData = 0;

            dwData = 0;
            dwData = 0xC0000000;//CheckRun(3)
            vcInsts.Add(dwData);

            for (int i = 0; i < 26; i++)
            {
                dwData = 0;
                dwData = 0xA0000000;
                dwData |= 1 << 25;
                dwData |= (UInt32)(i << 17);
                dwData |= 13 << 13;
                dwData |= 1024;
                vcInsts.Add(dwData);
            }

            // Here clearing is emitted before the stack pointer load and the 0xDC000000 frame
            // word; the hard-coded variant clears after them.
            WriteVarInitWithClear(mainForm.m_dwClearBeginID, mainForm.m_dwClearEndID, ref vcInsts);

            dwID = 0;
            dwData = 0;
            dwDstValueAddr = dwStackPointer;
            LoadNumberToReg(dwDstValueAddr, 29, ref vcInsts);

            dwData = 0;
            dwID |= 5 << 22;
            dwData = 0xDC000000;
            dwData |= 29 << 17;
            dwData |= dwID;
            vcInsts.Add(dwData);

            // With an empty table, where the end ID equals the start ID, no register loads and no
            // 0xAC000000 word are emitted, so the routine is made of frame words alone.
            if (dwCopySize > 0)
            {
                dwSrcValueAddr = dwVarInitID * 4;
                LoadNumberToReg(dwSrcValueAddr, 1, ref vcInsts);
                dwDstValueAddr = dwCustomValueBeginPos * 4;
                LoadNumberToReg(dwDstValueAddr, 0, ref vcInsts);

                LoadNumberToReg(dwCopySize, 2, ref vcInsts);
                dwData = 0;
                dwData = 0xAC000000;
                dwData |= 3;//memset
                vcInsts.Add(dwData);
            }

            dwData = 0;
            dwData = 0xC4000000;//JumpR
            vcInsts.Add(dwData);

            dwData = 0;
            dwData = 0xC0000000;//CheckRun(0)
            vcInsts.Add(dwData);

            for (int i = 0; i < 26; i++)
            {
                dwData = 0;
                dwData = 0xA0000000;
                dwData |= 1 << 25;
                dwData |= (UInt32)(i << 17);
                dwData |= 13 << 13;
                dwData |= 1024;
                vcInsts.Add(dwData);
            }

            // dwRegx and dwRegy are reset before the closing word is added. That word is built
            // only from constants, so the reset does not change it. This variant does not call
            // CleariRegAddr.
            dwRegx = dwRegy = 0;
            dwData = 0;
            dwID = 0;
            dwID |= 9 << 22;
            dwData = 0xD8000000;
            dwData |= 29 << 17;
            dwData |= dwID;
            vcInsts.Add(dwData);


            // Execute
            int nCopySize = 0;
            // The same write, assert, listing and rounding steps as the other variants.
            // m_dwGlbalID then advances by the word count.
            int nCount = vcInsts.Count;
            long lStrmBegPos = binStreamA1.BaseStream.Position;
            for (int i = 0; i < nCount; i++)
            {
                binStreamA1.Write(vcInsts[i]);

                nCopySize += sizeof(UInt32);
            }
            UInt32 nWritePos = (UInt32)(binStreamA1.BaseStream.Position - lStrmBegPos);

            if (nWritePos != nCopySize)
            {
                Trace.Assert(false, "执行代码缓冲区长度不一致 ");
            }

            //PC File!
            string strInst = "";
            strInst = "CustomVarInit: ";
            WriteMessage(strInst);
            DecodeInstructions(vcInsts, 0);
            //PC File!

            UInt32 dwInstStartPos = mainForm.m_dwGlbalID * 4;
            UInt32 dwInstLen = (UInt32)(nWritePos / 4);

            if (nWritePos % 4 != 0)
            {
                dwInstLen++;
                UInt32 nRightCnt = dwInstLen * 4 - nWritePos;
                for (int i = 0; i < nRightCnt; i++)
                {
                    binStreamA1.Write((byte)0);
                }
            }

            mainForm.m_dwGlbalID += dwInstLen;
            return dwInstStartPos;
        }

        /// <summary>
        /// Emits a function call into mvcExcution in three parts. First it saves registers 0 and 1
        /// and sets two parameters. Second comes a body that stores the result, restores the
        /// registers and writes back dirty bindings, placed right after a JumpR built from that
        /// body's byte length. Third come the words from CallFun. The body is built in vcInss first
        /// because JumpR needs its length before it can be emitted.
        /// </summary>
        private void AddFunCall(ExcuteCodeS m_excuteCodeS, ref List<UInt32> mvcExcution)
        {
            uint dwData = 0;
            List<UInt32> vcInss = new List<UInt32>();
            List<UInt32> vcFunInss = new List<UInt32>();
            int nCurAccEndPos = m_excuteCodeS.m_vcExcuteCodes.Count();
            uint dwAssignID = 0;
            // If the last execute code so far is an assignment, its destination variable receives
            // the call's result; otherwise dwAssignID stays 0. The count check keeps an empty list
            // from being indexed.
            if (nCurAccEndPos > 0 && m_excuteCodeS.m_vcExcuteCodes[nCurAccEndPos - 1].btExcuteCodeType == EnumExcuteCodeType.eExcu_Assign)
            {
                dwAssignID = m_excuteCodeS.m_vcExcuteCodes[nCurAccEndPos - 1].m_hAssignDemo.dwDstVarID;
            }

            {
                // Registers 0 and 1 are pushed and their iRegAddr entries set to -1. The matching
                // PopOne calls in the body restore them in reverse order, 1 then 0.
                PushOneStack(0, ref mvcExcution);
                iRegAddr[0] = -1;
                PushOneStack(1, ref mvcExcution);
                iRegAddr[1] = -1;

                UInt32[] arrRegID = new UInt32[2];
                // arrRegID is freshly allocated, so both entries passed to SetFunParam are 0.
                SetFunParam(arrRegID, 2, ref mvcExcution);

            }
            {
                vcInss.Clear();
                // Register 0 is stored into the assigned variable first. The loop then clears
                // bNeedStm on that variable's bindings, so the write-back pass below does not
                // store it a second time.
                StmRegToVar(false, m_excuteCodeS, 0, dwAssignID, 0, ref vcInss);
                // save Last Result

                for (int i = 0; i < varIDRefRegs.m_vcIDRefReg.Count; i++)
                {
                    if (varIDRefRegs.m_vcIDRefReg[i].dwVarID == dwAssignID)
                    {
                        varIDRefRegs.m_vcIDRefReg[i].bNeedStm = false;
                    }
                }

                // The pops come after the result store, so register 0 is stored before it is
                // restored from the stack.
                PopOne(1, ref vcInss);
                PopOne(0, ref vcInss);

                // Every remaining binding still marked bNeedStm is stored from its register and
                // unmarked, so no binding is left flagged after this pass.
                for (int i = 0; i < varIDRefRegs.m_vcIDRefReg.Count; i++)
                {
                    if (varIDRefRegs.m_vcIDRefReg[i].bNeedStm == false)
                    {
                        continue;
                    }
                    else
                    {
                        StmRegToVar(false, m_excuteCodeS, 0, varIDRefRegs.m_vcIDRefReg[i].dwVarID, varIDRefRegs.m_vcIDRefReg[i].dwRegID, ref vcInss);
                        varIDRefRegs.m_vcIDRefReg[i].bNeedStm = false;
                    }
                }
                SetSwiCode(ref vcInss);
                // Byte length of the body, including the words SetSwiCode just added, at four
                // bytes per word. For example, 6 words give 24, which is what JumpR receives.
                int nFunLen = vcInss.Count() * 4;

                dwData = JumpR(nFunLen);
                mvcExcution.Add(dwData);

                for (int i = 0; i < vcInss.Count(); i++)
                {
                    mvcExcution.Add(vcInss[i]);
                }
            }
            {
                // CallFun
                vcFunInss.Clear();
                // CallFun's words are appended after the body, so mvcExcution ends with the call
                // sequence.
                CallFun(ref vcFunInss);
                for (int i = 0; i < vcFunInss.Count(); i++)
                {
                    mvcExcution.Add(vcFunInss[i]);
                }
            }
        }

        //Ptr
        public UInt32 PtrFuction(ExcuteCodeS mExcuteCodeS, int nLoopIndex, FunctionDemo m_hFunDemo, ref List<UInt32> mvcExcution)
        {
            // Lowers the Ptr function. With ID 0xA000006 and one parameter, it emits one
            // 0xA4000000 word from the source's register into the destination's register. It then
            // rebinds the destination and drops that binding if nothing later reads it. Returns 0
            // after a message box on a wrong parameter count, and 1 otherwise, including for any
            // other function ID, which emits nothing.
            int dstIDIndex = -1;
            int SourceIDIndex = -1;
            uint dwData = 0;
            uint dwCarCode = 0;

            if (m_hFunDemo.dwFunNameID == 0xA000006)
            {
                if (m_hFunDemo.dwParamCounts != 1)
                {
                    MessageBox.Show("Ptr-Param-Number Error!!!");
                    return 0;
                }

                UInt32 dwDstID = m_hFunDemo.dwDstVarID;
                UInt32 dwSourceID = m_hFunDemo.mFunParam.m_vcFuncParam[0];

                dwCarCode = dwDstID;
                // Bits 20 to 23 of the destination ID give its type code; for ID 0x01600005 this
                // is 6.
                dwCarCode = (dwCarCode & 0x00F00000) >> 20;
                SourceIDIndex = varIDRefRegs.GetIDRefRegIndex(dwSourceID);

                // The source is loaded only when it has no binding. LoadIDToReg returns the chosen
                // register through SourceIDIndex.
                if (SourceIDIndex < 0)
                {
                    LoadIDToReg(mExcuteCodeS, nLoopIndex, dwSourceID, false, ref SourceIDIndex, ref mvcExcution);
                }

                dstIDIndex = varIDRefRegs.GetIDRefRegIndex(dwDstID);
                if (dstIDIndex < 0)
                {
                    // Types 6 and 8 request a free register with the flag true. Elsewhere in this
                    // file these two types release a register together with the next one.
                    if (dwCarCode == 6 || dwCarCode == 8)
                        dstIDIndex = GetFreeRegIndex(true);
                    else
                        dstIDIndex = GetFreeRegIndex(false);
                }

                //更新生成指令
                dwData = 0;
                // Worked encoding: destination register 4, source register 2 and type 0 give
                // 0xA4000000 | 0x80000 | 0x2000 | 0x800 | 0x2000000 = 0xA6082800. For types 6 and
                // 8, 3 << 24 sets bit 24 as well as bit 25.
                dwData = 0xA4000000;
                dwData |= (uint)(dstIDIndex << 17);
                dwData |= (uint)(SourceIDIndex << 12);
                dwData |= 1 << 11;
                if (dwCarCode == 6 || dwCarCode == 8)
                    dwData |= 3 << 24;
                else
                    dwData |= 1 << 25;


                //更新执行指令
                mvcExcution.Add(dwData);

                // An existing binding is retargeted to the new register and type; otherwise a new
                // binding is added. In both paths the store flag is decided by the same top-byte
                // test.
                VarIDRegID dstPoint = varIDRefRegs.GetVarIDRegIDByID(dwDstID);
                if (dstPoint == null)
                {
                    VarIDRegID newVarIDRegID = new VarIDRegID(0);
                    newVarIDRegID.dwVarID = dwDstID;

                    newVarIDRegID.dwRegID = dstIDIndex;
                    newVarIDRegID.btvalType = (TagValueType)(byte)dwCarCode;
                    newVarIDRegID.bNeedStm = false;

                    // Only the top byte is kept, and IDs with prefix 0x02, 0x03, 0x05 or 0x0B are
                    // never flagged for a store back to memory. dwDstID stays masked afterwards,
                    // so the later bNeedUseLater and ReMove calls take the original ID from m_hFunDemo.
                    dwDstID = dwDstID & 0xFF000000;
                    if (dwDstID != 0x05000000 && dwDstID != 0x0B000000 && dwDstID != 0x03000000 && dwDstID != 0x02000000)
                    {
                        newVarIDRegID.bNeedStm = true;
                    }
                    varIDRefRegs.AddIDRefReg(newVarIDRegID);
                }
                else
                {
                    dstPoint.dwRegID = dstIDIndex;
                    dstPoint.btvalType = (TagValueType)(byte)dwCarCode;
                    dstPoint.bNeedStm = false;

                    dwDstID = dwDstID & 0xFF000000;
                    if (dwDstID != 0x05000000 && dwDstID != 0x0B000000 && dwDstID != 0x03000000 && dwDstID != 0x02000000)
                    {
                        dstPoint.bNeedStm = true;
                    }
                }

                //SourceIDIndex位置变量的使用情况判断；
                if (bNeedUseLater(mExcuteCodeS, nLoopIndex, m_hFunDemo.dwDstVarID))
                {
                    //Nothing;
                }
                else
                {
                    // When no later execute code reads the destination, its binding is dropped
                    // right after being set. The source register is not released by this method.
                    ReMoveIDRefRegsByID(m_hFunDemo.dwDstVarID, mExcuteCodeS, nLoopIndex, ref mvcExcution);
                }
            }
            return 1;
        }

        //if
        public UInt32 IFFuction(ExcuteCodeS mExcuteCodeS, int nLoopIndex, FunctionDemo m_hFunDemo, ref List<UInt32> mvcExcution)
        {
            // Lowers IF with ID 0xA000001 and three parameters. The move of parameter 2 into the
            // destination register goes straight into mvcExcution, while the move of parameter 1
            // is built in vcInsDst. vcInsDst is then handed to TranIFToInst along with the
            // parameter-0 register and register 26. Afterwards the bindings are updated or
            // released. Returns 0 with a message on a wrong parameter count, otherwise 1.
            int SourceIDIndex = -1;
            int SourceIDIndex1 = -1;
            int nConstIndex = -1;

            uint dwData = 0;
            uint dwCarCode = 0;
            uint dwCarCodeOld = 0;
            uint dwCarCode1 = 0;

            bool bAutoFree = false;
            bool bAutoFree1 = false;

            if (m_hFunDemo.dwFunNameID == 0xA000001)
            {
                if (m_hFunDemo.dwParamCounts != 3)
                {
                    MessageBox.Show("IF-Param-Number Error!!!");
                    return 0;
                }

                UInt32 dwConstID = m_hFunDemo.mFunParam.m_vcFuncParam[0];
                UInt32 dwSourceID = m_hFunDemo.mFunParam.m_vcFuncParam[1];
                UInt32 dwSourceID1 = m_hFunDemo.mFunParam.m_vcFuncParam[2];
                UInt32 dwDstID = m_hFunDemo.dwDstVarID;

                dwCarCode = dwDstID;
                dwCarCodeOld = dwSourceID1;
                dwCarCode1 = dwSourceID;

                // Type codes come from bits 20 to 23 of each ID. For a source that already has a
                // register, the type recorded in its binding replaces the code taken from the ID
                // bits.
                dwCarCode = (dwCarCode & 0x00F00000) >> 20;
                dwCarCodeOld = (dwCarCodeOld & 0x00F00000) >> 20;
                dwCarCode1 = (dwCarCode1 & 0x00F00000) >> 20;

                SourceIDIndex1 = varIDRefRegs.GetIDRefRegIndex(dwSourceID1);
                if (SourceIDIndex1 < 0)
                {
                    LoadIDToReg(mExcuteCodeS, nLoopIndex, dwSourceID1, false, ref SourceIDIndex1, ref mvcExcution);
                }
                else
                {
                    dwCarCodeOld = (byte)(varIDRefRegs.GetIDRefValueTypeByID(dwSourceID1));
                }

                // When parameter 2's type differs from the destination's, CastWitdth converts it
                // before the move is encoded and may place it in another register, updating
                // SourceIDIndex1.
                if (dwCarCode != dwCarCodeOld)
                {
                    CastWitdth(ref SourceIDIndex1, dwCarCode, dwCarCodeOld, ref mvcExcution);
                    bAutoFree1 = true;
                }

                int dwDstIndex = -1;
                dwDstIndex = varIDRefRegs.GetIDRefRegIndex(dwDstID);
                // The destination is loaded into a register if it has none, so dwDstIndex is valid
                // for both move words.
                if (dwDstIndex < 0)
                {
                    LoadIDToReg(mExcuteCodeS, nLoopIndex, dwDstID, false, ref dwDstIndex, ref mvcExcution);
                }
                //Set Class
                dwData = 0xA0000000;
                // Codes 0, 1, 2, 3, 4 and 7 set bit 25; codes 6 and 8 set bits 24 and 25; any
                // other code sets neither. Bit 10 marks these moves, where PtrFuction uses bit 11.
                // For example, destination 3, source 5 and type 2 give 0xA0000000 | 0x2000000 |
                // 0x60000 | 0x5000 | 0x400 = 0xA2065400.
                if (dwCarCode == 0x0 || dwCarCode == 0x2 || dwCarCode == 0x1 || dwCarCode == 0x4 || dwCarCode == 0x3 || dwCarCode == 0x7)
                {
                    dwData |= 1 << 25;
                }
                else if (dwCarCode == 6 || dwCarCode == 8)
                {
                    dwData |= 3 << 24;
                }

                dwData |= (uint)(dwDstIndex << 17);
                dwData |= (uint)(SourceIDIndex1 << 12);
                dwData |= 1 << 10;

                //保存指令
                mvcExcution.Add(dwData);

                // Parameter 1's load, cast and move are collected in vcInsDst instead of
                // mvcExcution, so TranIFToInst decides where they are placed in the output.
                List<UInt32> vcInsDst = new List<UInt32>();
                SourceIDIndex = varIDRefRegs.GetIDRefRegIndex(dwSourceID);
                if (SourceIDIndex < 0)
                {
                    LoadIDToReg(mExcuteCodeS, nLoopIndex, dwSourceID, false, ref SourceIDIndex, ref vcInsDst);
                }
                else
                {
                    dwCarCode1 = (byte)(varIDRefRegs.GetIDRefValueTypeByID(dwSourceID));
                }

                if (dwCarCode != dwCarCode1)
                {
                    CastWitdth(ref SourceIDIndex, dwCarCode, dwCarCode1, ref vcInsDst);
                    bAutoFree = true;
                }

                //Set Class
                dwData = 0xA0000000;
                if (dwCarCode == 0x0 || dwCarCode == 0x2 || dwCarCode == 0x1 || dwCarCode == 0x4 || dwCarCode == 0x3 || dwCarCode == 0x7)
                {
                    dwData |= 1 << 25;
                }
                else if (dwCarCode == 6 || dwCarCode == 8)
                {
                    dwData |= 3 << 24;
                }
                dwData |= (uint)(dwDstIndex << 17);
                dwData |= (uint)(SourceIDIndex << 12);
                dwData |= 1 << 10;
                //保存指令
                vcInsDst.Add(dwData);

                nConstIndex = varIDRefRegs.GetIDRefRegIndex(dwConstID);
                // Parameter 0 is loaded into the main list before register 26 is set to 0, so both
                // registers are in place ahead of the words TranIFToInst appends.
                if (nConstIndex < 0)
                {
                    LoadIDToReg(mExcuteCodeS, nLoopIndex, dwConstID, false, ref nConstIndex, ref mvcExcution);
                }

                //Need Zero;
                dwData = LoadAddressToRReg(26, 0);
                mvcExcution.Add(dwData);


                // TranIFToInst receives the parameter-0 register, register 26 (set to 0 just
                // above), the main list to append to and the deferred vcInsDst words.
                TranIFToInst(nConstIndex, 26, ref mvcExcution, vcInsDst);

                // The destination binding follows the same rule as in PtrFuction. dwDstID is
                // masked afterwards, so the later calls read the full ID from m_hFunDemo.
                VarIDRegID dwDstPoint = varIDRefRegs.GetVarIDRegIDByID(dwDstID);
                if (dwDstPoint == null)
                {
                    VarIDRegID newVarIDRegID = new VarIDRegID(0);
                    newVarIDRegID.dwVarID = dwDstID;
                    newVarIDRegID.dwRegID = dwDstIndex;
                    newVarIDRegID.btvalType = (TagValueType)(byte)dwCarCode;
                    newVarIDRegID.bNeedStm = false;

                    dwDstID = dwDstID & 0xFF000000;
                    if (dwDstID != 0x05000000 && dwDstID != 0x0B000000 && dwDstID != 0x03000000 && dwDstID != 0x02000000)
                    {
                        newVarIDRegID.bNeedStm = true;
                    }
                    varIDRefRegs.AddIDRefReg(newVarIDRegID);
                }
                else
                {
                    dwDstPoint.dwRegID = dwDstIndex;
                    dwDstPoint.btvalType = (TagValueType)(byte)dwCarCode;
                    dwDstPoint.bNeedStm = false;

                    dwDstID = dwDstID & 0xFF000000;
                    if (dwDstID != 0x05000000 && dwDstID != 0x0B000000 && dwDstID != 0x03000000 && dwDstID != 0x02000000)
                    {
                        dwDstPoint.bNeedStm = true;
                    }
                }

                //SourceIDIndex
                if (bNeedUseLater(mExcuteCodeS, nLoopIndex, m_hFunDemo.dwDstVarID))
                {
                    //Nothing;
                }
                else
                {
                    // The destination binding is dropped at once when no later execute code reads
                    // it.
                    ReMoveIDRefRegsByID(m_hFunDemo.dwDstVarID, mExcuteCodeS, nLoopIndex, ref mvcExcution);
                }

                // Parameter 2 is unbound and its register cleared whether or not it was cast.
                // Types 8 and 6 also clear the following register; that choice uses dwCarCodeOld,
                // the type before any cast.
                if (bAutoFree1)
                {
                    ReMoveIDRefRegsByID(dwSourceID1, mExcuteCodeS, nLoopIndex, ref mvcExcution);
                    if (dwCarCodeOld == 8 || dwCarCodeOld == 6)
                    {
                        ClearReg(SourceIDIndex1);
                        ClearReg(SourceIDIndex1 + 1);
                    }
                    else
                    {
                        ClearReg(SourceIDIndex1);
                    }
                }
                else
                {
                    ReMoveIDRefRegsByID(dwSourceID1, mExcuteCodeS, nLoopIndex, ref mvcExcution);
                    if (dwCarCodeOld == 8 || dwCarCodeOld == 6)
                    {
                        ClearReg(SourceIDIndex1);
                        ClearReg(SourceIDIndex1 + 1);
                    }
                    else
                    {
                        ClearReg(SourceIDIndex1);
                    }
                }


                // Parameter 1 is released the same way, with the pair choice made by its own
                // pre-cast type, dwCarCode1.
                if (bAutoFree)
                {
                    ReMoveIDRefRegsByID(dwSourceID, mExcuteCodeS, nLoopIndex, ref mvcExcution);
                    if (dwCarCode1 == 8 || dwCarCode1 == 6)
                    {
                        ClearReg(SourceIDIndex);
                        ClearReg(SourceIDIndex + 1);
                    }
                    else
                    {
                        ClearReg(SourceIDIndex);
                    }
                }
                else
                {
                    ReMoveIDRefRegsByID(dwSourceID, mExcuteCodeS, nLoopIndex, ref mvcExcution);

                    if (dwCarCode1 == 8 || dwCarCode1 == 6)
                    {
                        ClearReg(SourceIDIndex);
                        ClearReg(SourceIDIndex + 1);
                    }
                    else
                    {
                        ClearReg(SourceIDIndex);
                    }
                }

                // Parameter 0 keeps its register only if a later execute code reads it. Its
                // binding then records the destination's type code rather than its own, with the
                // store flag set by the top-byte test. Otherwise its binding is removed and the
                // single register nConstIndex is cleared.
                if (bNeedUseLater(mExcuteCodeS, nLoopIndex, dwConstID))
                {
                    VarIDRegID dwDstPoint1 = varIDRefRegs.GetVarIDRegIDByID(dwConstID);
                    if (dwDstPoint1 == null)
                    {
                        VarIDRegID newVarIDRegID = new VarIDRegID(0);
                        newVarIDRegID.dwVarID = dwConstID;
                        newVarIDRegID.dwRegID = nConstIndex;
                        newVarIDRegID.btvalType = (TagValueType)(byte)dwCarCode;
                        newVarIDRegID.bNeedStm = false;

                        dwConstID = dwConstID & 0xFF000000;
                        if (dwConstID != 0x05000000 && dwConstID != 0x0B000000 && dwConstID != 0x03000000 && dwConstID != 0x02000000)
                        {
                            newVarIDRegID.bNeedStm = true;
                        }
                        varIDRefRegs.AddIDRefReg(newVarIDRegID);
                    }
                    else
                    {
                        dwDstPoint1.dwRegID = nConstIndex;
                        dwDstPoint1.btvalType = (TagValueType)(byte)dwCarCode;
                        dwDstPoint1.bNeedStm = false;

                        dwConstID = dwConstID & 0xFF000000;
                        if (dwConstID != 0x05000000 && dwConstID != 0x0B000000 && dwConstID != 0x03000000 && dwConstID != 0x02000000)
                        {
                            dwDstPoint1.bNeedStm = true;
                        }
                    }
                }
                else
                {
                    ReMoveIDRefRegsByID(dwConstID, mExcuteCodeS, nLoopIndex, ref mvcExcution);
                    ClearReg(nConstIndex);
                }
            }
            return 1;
        }
        #endregion

    }
}
