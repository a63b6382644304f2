/*
 * Generates 32-bit instruction words for a register machine from execute codes and appends them to
 * a List<uint>, and can also print such words as text through WriteMessage. Registers 0-27 share
 * two pieces of state: dwRegStatus, a bitmask of occupied registers, and iRegAddr, the byte
 * address each register is known to hold, or -1 when none is known. Registers 26 and 27 serve as
 * address registers; LoadAddrToRReg and LoadAddressToRReg load them and also set dwRegx or dwRegy.
 * Loads and stores first scan iRegAddr for a base register within 511 bytes and address the
 * variable as an offset from it. Only when no base is found do they load R26 or R27, so any step
 * that changes a register's contents must also update or reset its cache entry. Register shortages
 * are handled by SetFreeReg and a single retry, and a final failure dumps the emitted list and
 * shows a message box.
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
        /// Scans the execute codes from nIndex to the end and reports whether any operand lies
        /// within 511 bytes of dwAddr, using GetIDAddr. The operands checked are those of binary,
        /// plain and one-operand assignments, and the destination and parameters of function calls.
        /// The loop does not stop at the first hit, and bReturn only ever goes from false to true.
        /// Other code types are ignored.
        /// </summary>
        public bool bAddrUseLater(ExcuteCodeS mExcuteCodeS, int nIndex, uint dwAddr)
        {          
            int nCount = mExcuteCodeS.m_vcExcuteCodes.Count();
            bool bReturn = false;
            // An index outside the list returns false, so a loop index past the end counts as "not
            // used later".
            if (nIndex >= nCount || nIndex < 0)
            {
                return false;
            }
            int n, m;
            n = 0;
            m = 0;

            for(int nTemp= nIndex; nTemp < nCount; nTemp ++)
            {
                if (EnumExcuteCodeType.eExcu_BinaryAssign == mExcuteCodeS.m_vcExcuteCodes[nTemp].btExcuteCodeType)
                {
                    // The difference is taken in uint and then cast to int, so an address below
                    // dwAddr becomes negative. Example: GetIDAddr 0x100 against dwAddr 0x200 gives
                    // 0xFFFFFF00, which is -256 as int, and |-256| = 256 ≤ 511 counts as near.
                    n = (int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hAssignDemo.dwDstVarID)-dwAddr);
                    m = (int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hAssignDemo.dwSrcVar1ID)-dwAddr);
                    int l = (int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hAssignDemo.dwSrcVar2ID)-dwAddr);
                    // The bound is inclusive here (≤ 511), while the register scans in the load
                    // and store methods below use a strict < 511.
                    if (511 >= Math.Abs(n) || 511 >= Math.Abs(m) || 511 >= Math.Abs(l))
                    {
                        bReturn = true;
                    }
                          
                }
                else if(EnumExcuteCodeType.eExcu_Assign == mExcuteCodeS.m_vcExcuteCodes[nTemp].btExcuteCodeType)
                {
                    n = (int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hAssignDemo.dwDstVarID)-dwAddr);
                    m = (int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hAssignDemo.dwSrcVar1ID)-dwAddr);
                    if (511 >= Math.Abs(n) || 511 >= Math.Abs(m))
                    {
                        bReturn = true;
                    }
                    
                }
                else if(EnumExcuteCodeType.eExcu_OneAssign == mExcuteCodeS.m_vcExcuteCodes[nTemp].btExcuteCodeType)
                {
                    n = (int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hAssignDemo.dwDstVarID)-dwAddr);
                    m = (int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hAssignDemo.dwSrcVar1ID)-dwAddr);
                    if (511 >= Math.Abs(n) || 511 >= Math.Abs(m))
                    {
                        bReturn = true;
                    }
                   
                }
                else if (EnumExcuteCodeType.eExcu_Function == mExcuteCodeS.m_vcExcuteCodes[nTemp].btExcuteCodeType)
                {
                    if (511 >= Math.Abs((int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hFunDemo.dwDstVarID) - dwAddr)))
                    {
                        bReturn = true;
                    }
                    // Only the first dwParamCounts entries of m_vcFuncParam are checked.
                    for (int nCountFunc = 0; nCountFunc < mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hFunDemo.dwParamCounts; nCountFunc++)
                    {
                        if (511 >= Math.Abs((int)(GetIDAddr(mExcuteCodeS.m_vcExcuteCodes[nTemp].m_hFunDemo.mFunParam.m_vcFuncParam[nCountFunc]) - dwAddr)))
                        {
                            bReturn = true;
                        }
                    }
                }
            }
            return bReturn;
        }
        
        /// <summary>
        /// Writes a text listing of the instruction words through WriteMessage. A header is chosen
        /// by nType: 1 for read, 0 for write, and an empty header for any other value. Each word
        /// then gets its hex form and a decoded line, and an end line follows the last word. Each
        /// decoded line starts with getInstType(m) and adds fields according to the top three bits.
        /// </summary>
        public void DecodeInstructions(List<uint> mvcInstruction, int nType)
        {
            string strWarning = "";
            if (1 == nType)
            {
                strWarning = "Read - Start- Decode";
            }
            else if (0 == nType)
            {
                strWarning = "Write - Start- Decode";
            }

            WriteMessage(strWarning);

            uint n1 = 0;
            uint n2 = 0;
            uint w = 0;
            uint i = 0;
            uint wo = 0;
            uint rkk = 0;
            uint typ = 0;
            uint m = 0;
            uint w251 = 0;
            uint w26 = 0;
            uint sr = 0;
            uint o = 0;
            DecodeInstructions instrustion = new DecodeInstructions();

            for (int nIndex = 0; nIndex < mvcInstruction.Count(); nIndex++)
            {
                string tmp = "";
                // Each working variable below is a fresh copy of m cut down by its own mask, so
                // the fields are extracted independently.
                m = mvcInstruction[nIndex];
                WriteMessage(m.ToString("x8"));
                n1 = m;
                n2 = m;
                w = m;
                i = m;
                wo = m;
                rkk = m;
                typ = m;
                w251 = m;
                w26 = m;
                o = m;
                sr = m;

                // i is the low 9-bit value and o is bit 9, its sign flag. wo and w251 keep the low
                // 26 bits, and w26 keeps the low 25 bits.
                i &= 0x1ff;
                wo &= 0x3ffffff;
                w251 &= 0x3ffffff;
                o &= 0x200;
                w26 &= 0x1ffffff;

                // The register fields and the rkk selector are shifted down by class constants, so
                // their positions follow those constants. w is bits 24-25, typ is bits 29-31 and
                // sr is bits 26-28. Example: 0xa2000400 gives typ 5 and w 2.
                n1 = (n1 & 0x3e0000) >> NEW_COL_PRT_AUXVOLTUP;
                n2 = (n2 & 0x1f000) >> NEW_COL_OPTION;
                w = (w & 0x3000000) >> 24;
                typ = (typ & 0xe0000000) >> 29;
                rkk = (rkk &0xc00) >> NEW_COL_SET_VALUE;
                sr = (sr &0x1c000000) >>26;

                tmp = instrustion.getInstType(m);

                // typ 0 to 5 share the register form. It prints a size letter from w (0 b, 1 w, 2
                // i, 3 d), then the first register, then the second operand chosen by rkk.
                if (typ <= 5)
                {
                    if (w == 0x0)
                    {
                        tmp += "b";
                    }
                    else if (w == 0x1)
                    {
                        tmp += "w";
                    }
                    else if (w == 0x2)
                    {
                        tmp += "i";
                    }
                    else if (w == 0x3)
                    {
                        tmp += "d";
                    }

                    tmp += " ";
                    tmp += instrustion.getReg(n1);
                    tmp += " ";

                    // rkk 2 or 3 prints a bracketed register with a 9-bit offset. When bit 9 is
                    // set, the offset is shown as a minus sign followed by ResverdByBit(i, 9) plus
                    // one.
                    if (0x2 == rkk || 3 == rkk)
                    {
                        tmp += "[";
                        tmp += instrustion.getReg(n2);
                        tmp += "]";
                        tmp += "  offset  ";
                        if (o > 0x0)
                        {
                            tmp += "-";
                            i = ResverdByBit(i, 9);
                            i += 1;
                        }
                        tmp += i.ToString();
                    }
                    else if (1 == rkk)
                    {
                        tmp += instrustion.getReg(n2);
                        tmp += " shift ";
                        tmp += i.ToString();
                    }
                    else if (0 == rkk)
                    {
                        tmp += instrustion.getReg(n2);
                        tmp += " immed ";
                        tmp += i.ToString();
                    }
                }
                else if (6 == typ)
                {
                    tmp += " ";
                    if (0x0 == sr)
                    {
                        tmp += " IAx ";
                        tmp += w251.ToString();
                    }
                    else if (0x1 == sr)
                    {
                        tmp += " IAy ";
                        tmp += w251.ToString();
                    }
                    else if (0x2 == sr)
                    {
                        tmp += " IAx [";
                        tmp += w251.ToString();
                        tmp += "]";
                    }
                    else if (0x3 == sr)
                    {
                        tmp += " IAy [";
                        tmp += w251.ToString();
                        tmp += "]";
                    }
                    else if (0x4 == sr)
                    {
                        tmp += " [";
                        tmp += w251.ToString();
                        tmp += "]";
                        tmp += " IAx ";
                    }
                    else if (0x5 == sr)
                    {
                        tmp += " [";
                        tmp += w251.ToString();
                        tmp += "]";
                        tmp += " IAy "; ;
                    }
                    else if (0x6 == sr)
                    {
                        // sr 6 and 7 both hand the 26-bit field to ParseSTMLLDML.
                        tmp += instrustion.ParseSTMLLDML(w251);
                    }
                    else if (0x7 == sr)
                    {
                        tmp += instrustion.ParseSTMLLDML(w251);
                    }
                }
                else if (7 == typ)
                {
                    // typ 7 covers the words 0xec000000 through 0xf8000000 emitted by AddCmpBR and
                    // TranIFToInst. For sr 0 or 1 the 26-bit field is printed unsigned. Otherwise
                    // bit 25 acts as a sign, because w251 and w26 differ only when bit 25 is set.
                    tmp += " ";
                    if (0x0 == sr || 0x1 == sr)
                    {
                        tmp += w251.ToString();
                    }
                    else
                    {
                        // Example: 0xec00000c, from a three-word block, has bit 25 clear and
                        // prints 12.
                        if (w251 != w26)
                        {
                            tmp += "-";
                            i = ResverdByBit(w26, 25);
                            i += 1;
                            tmp += i.ToString();
                        }
                        else
                        {
                            tmp += w26.ToString();
                        }
                    }

                }
                WriteMessage(tmp);
            }

            strWarning = "End- Decode";
            WriteMessage(strWarning);
        }

        /// <summary>
        /// Marks register nIndex free in dwRegStatus and forgets its cached address; no instruction
        /// word is emitted. Example: nIndex 3 ANDs dwRegStatus with ~(1 &lt;&lt; 3) = 0xFFFFFFF7,
        /// which clears only bit 3. Indexes outside 0 to 27 are ignored.
        /// </summary>
        public void ClearReg(int nIndex)
        {
            if (nIndex >= 0 && nIndex < 28)
            {
                uint dwStatus = 0;
                dwStatus = 0x1;
                dwStatus = dwStatus << nIndex;
                dwStatus = ~dwStatus;
                dwRegStatus &= dwStatus;
                // -1 is the "no known address" value that every register scan in this file skips.
                iRegAddr[nIndex] = -1;
            }
        }

        public void SetSwiCode(ref List<uint> mvcExcution)
        {
            // Appends the fixed word 0xac000000, which DecodeInstructions reads as typ 5, with no
            // selector bits set.
            uint dwInstruction = 0x0;
            dwInstruction = 0xac000000;
            mvcExcution.Add(dwInstruction);
        }

        public void SetFunSwi(uint dwFunID, ref List<uint> mvcExcution)
        {
            // Appends the same 0xac000000 word with its low bits set from the function ID. IDs
            // 0x0a000002 and 0x0a000003 set 1, 0x0a00001b sets 4, and any other ID leaves the low
            // bits clear.
            uint dwInstruction = 0x0;
            dwInstruction = 0xac000000;
            if ((dwFunID == 0x0a000002) ||(dwFunID == 0x0a000003))
            {
                dwInstruction |= 0x1;
            }
            else if (dwFunID == 0x0a00001b)//延时等待
            {
                dwInstruction |= 0x4;
            }
            mvcExcution.Add(dwInstruction);
        }

        public bool GetReg(bool bDouble, ref int nDstReg, ref List<uint> mvcExcution)
        {
            //不够用后，清空寄存器
            if (bDouble)
            {
                // Allocates a single or double register into nDstReg.
                nDstReg = GetFreeRegIndex(true);    
            }
            else
            {
                nDstReg = GetFreeRegIndex(false);     
            }

            // When none is free, SetFreeReg is asked to release registers (2 for double, 1 for
            // single) and allocation is retried once. SetFreeReg receives the list, so the release
            // may append its own words before the retry.
            if (nDstReg < 0)
            {
                if (bDouble)
                {
                    SetFreeReg(2, ref mvcExcution);
                    nDstReg = GetFreeRegIndex(true);    
                }
                else
                {
                    SetFreeReg(1, ref mvcExcution);
                    nDstReg = GetFreeRegIndex(false);    
                }

                // On the second failure, the list emitted so far is dumped through
                // DecodeInstructions in write mode and a localized message box is shown. The
                // method then returns false with nDstReg still negative.
                if (nDstReg < 0)
                {
                    DecodeInstructions(mvcExcution, 0);
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstrutionRegSetFailed));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Emits code that brings the value of variable dwID into a register and returns that
        /// register in nDstReg. It prefers reaching the value through a register that already holds
        /// a nearby address. Otherwise it loads the address into R26 or R27, chosen by
        /// getVarTypeByID, and LoadRegToReg then reads from it. The only false return is an
        /// allocation failure in the 0x05 branch.
        /// </summary>
        public bool LoadIDToReg(ExcuteCodeS mExcuteCodeS, int nLoopIndex, uint dwID, bool bDouble, ref int nDstReg, ref List<uint> mvcExcution)
        {
            
            uint dwExcutioncode;
            uint dwTemp = dwID;

            // A caller asking for double width stays double. A single-width request is widened
            // when the type field (mask 0xf00000, shifted by NEW_COL_PRT_AUXTEMPLW) is above 4 and
            // not 7.
            if (false == bDouble)
            {
                dwTemp = dwID;
                dwTemp = (dwTemp & 0xf00000) >> NEW_COL_PRT_AUXTEMPLW;
                bDouble = false;
                if (dwTemp <= 0x4 || dwTemp == 0x7)
                {
                    bDouble = false;
                }
                else
                {
                    bDouble = true;
                }
            }


            // The byte address is the low 20 bits times 4: ID low bits 0x00012 give 0x48. The
            // largest value, 0xfffff * 4, still fits in 32 bits.
            dwTemp = dwID;
            dwTemp &= 0xfffff;
            dwTemp = dwTemp * 4;
            int nType = getVarTypeByID(dwID);

            int nShift = 0;
            int nRflag = -1;

            uint maskType = dwID;
            maskType &= 0xff000000;
            // IDs whose top byte is 0x05 only get a register allocated, with the same spill and
            // retry as GetReg. No load is emitted and the address caches are left untouched.
            if (0x5000000 == maskType )
            {
                if (bDouble)
                {
                    nDstReg = GetFreeRegIndex(true);
                }
                else
                {
                    nDstReg = GetFreeRegIndex(false);
                }

                if (nDstReg < 0)
                {
                    if (bDouble)
                    {
                        SetFreeReg(2, ref mvcExcution);
                        nDstReg = GetFreeRegIndex(true);    
                    }
                    else
                    {
                        SetFreeReg(1, ref mvcExcution);
                        nDstReg = GetFreeRegIndex(false);    
                    }

                    if (nDstReg < 0)
                    {
                        DecodeInstructions(mvcExcution, 0);
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstrutionRegSetFailed));
                        return false;
                    }
                }
                return true;
            }

            //check addr value is useful
            for (int nIndex = 0; nIndex < 28; nIndex++)
            {
                if (-1 >= iRegAddr[nIndex])
                {
                    continue;
                }
                if (511 > Math.Abs(dwTemp - iRegAddr[nIndex]))
                {
                    nRflag = nIndex;
                    break;
                }
            }

            if (nRflag >= 0)
            {
                nShift = (int)dwTemp -(int)iRegAddr[nRflag];
                LoadRegToReg(dwID, nShift, bDouble, nRflag, ref nDstReg, ref mvcExcution);
            }

            else if (nType == 0)
            {
                // LoadAddrToRReg has already set dwRegx and iRegAddr[26] to the new address, so
                // the look-ahead below tests and preserves that address. If later codes use it,
                // R26 is copied into a free single register whose cache entry is set to that
                // address. The address then stays findable by later scans after R26 is
                // overwritten.
                dwExcutioncode = LoadAddrToRReg(dwID);
                mvcExcution.Add(dwExcutioncode);

                if ((-1 < iRegAddr[26]) && bAddrUseLater(mExcuteCodeS, nLoopIndex, dwRegx))
                {
                    int nDstR = -1;
                    MoveRegToReg(26, ref nDstR, false, ref mvcExcution);
                    if (-1 < nDstR)
                    {
                        iRegAddr[nDstR] = (int)dwRegx;
                    }


                }

                // Reads the value at offset 0 from R26 into nDstReg.
                LoadRegToReg(dwID, 0, bDouble, 26, ref nDstReg, ref mvcExcution);
            }
            else if (nType == 1)
            {
                // Same as the type 0 path, using R27 and dwRegy.
                dwExcutioncode = LoadAddrToRReg(dwID);
                mvcExcution.Add(dwExcutioncode);

                if ((-1 < iRegAddr[27]) && bAddrUseLater(mExcuteCodeS, nLoopIndex, dwRegy))
                {
                    int nDstR = -1;
                    MoveRegToReg(27, ref nDstR, false, ref mvcExcution);

                    if (-1 < nDstR)
                    {
                        iRegAddr[nDstR] = (int)dwRegy;
                    }
                }
                LoadRegToReg(dwID, 0, bDouble, 27, ref nDstReg, ref mvcExcution);
            }


            // For nType values other than 0 or 1 with no nearby base, nothing is emitted and
            // nDstReg keeps its incoming value.
            return true;
        }
        
        public bool LoadIDToRegIndex(uint dwID, bool bDouble, int nDstReg, ref List<uint> mvcExcution)
        {
            // Works like LoadIDToReg, but the caller supplies the destination register. There is
            // therefore no allocation, no 0x05 case and no look-ahead copy of R26 or R27, and the
            // method always returns true.
            uint dwExcutioncode;
            uint dwTemp = dwID;
            dwTemp &= 0xfffff;
            dwTemp = dwTemp * 4;
            int nType = getVarTypeByID(dwID);

            int nShift = 0;
            int nRflag = -1;

            //check addr value is useful
            for (int nIndex = 0; nIndex < 28; nIndex++)
            {
                if (-1 >= iRegAddr[nIndex])
                {
                    continue;
                }
                if (511 > Math.Abs(dwTemp - iRegAddr[nIndex]))
                {
                    nRflag = nIndex;
                    break;
                }

            }

            if (nRflag >= 0)
            {
                nShift = (int)dwTemp - (int)iRegAddr[nRflag];
                LoadRegToRegIndex(dwID, nShift, nRflag, nDstReg, ref mvcExcution);
            }

            else if (nType == 0)
            {
                dwExcutioncode = LoadAddrToRReg(dwID);
                mvcExcution.Add(dwExcutioncode);
                LoadRegToRegIndex(dwID, 0, 26, nDstReg, ref mvcExcution);
            }
            else if (nType == 1)
            {
                dwExcutioncode = LoadAddrToRReg(dwID);
                mvcExcution.Add(dwExcutioncode);
                LoadRegToRegIndex(dwID, 0, 27, nDstReg, ref mvcExcution);
            }


            return true;
        }

        public bool MoveRegTo2Reg(int nSrcReg, int nDstReg, ref List<uint> mvcExcution)
        {
            // Negative register indexes return false without emitting anything.
            if (nSrcReg < 0)
            {
                return false;
            }
            if (nDstReg < 0)
            {
                return false;
            }

            // The word is 0xa0000000 (typ 5) with width field 2, which DecodeInstructions prints
            // as "i". The destination goes in the NEW_COL_PRT_AUXVOLTUP field and the source in
            // the NEW_COL_OPTION field. Bit 0x400 lies in the field DecodeInstructions masks with
            // 0xc00.
            uint dwInstructions = 0x0;
            dwInstructions = 0xa0000000;
            dwInstructions |= 0x2000000;  //A3 = 1
            dwInstructions |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
            dwInstructions |= (uint)(nSrcReg << NEW_COL_OPTION);
            dwInstructions |= 0x00000400;
            mvcExcution.Add(dwInstructions);
            return true;
        }

        /// <summary>
        /// Allocates a destination register and emits the move, spilling first when no register is
        /// free.
        /// </summary>
        public bool MoveRegToReg(int nSrcReg, ref int nDstReg, bool bDouble, ref List<uint> mvcExcution)
        {
            // A negative source returns false before any register is allocated. Any incoming
            // nDstReg value is overwritten by the allocation below.
            if (nSrcReg < 0)
            {
                return false;
            }
            if (bDouble)
            {
                nDstReg = GetFreeRegIndex(true);    
            }
            else
            {
                nDstReg = GetFreeRegIndex(false);    
            }

            // Follows the same spill-and-retry rule as GetReg, including the dump and message box
            // on the second failure.
            if (nDstReg < 0)//进行强行释放
            {
                if (bDouble)
                {
                    SetFreeReg(2, ref mvcExcution);
                    nDstReg = GetFreeRegIndex(true);
                }
                else
                {
                    SetFreeReg(1, ref mvcExcution);
                    nDstReg = GetFreeRegIndex(false);
                }

                if (nDstReg < 0)
                {
                    DecodeInstructions(mvcExcution, 0);
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstrutionRegSetFailed));
                    return false;
                }
            }
            if (nDstReg >= 0)
            {
                uint dwInstructions = 0x0;
                dwInstructions = 0xa0000000;
                // Width field 3 for a double move and 2 for a single one, matching the "d" and "i"
                // letters in DecodeInstructions.
                if (bDouble)
                {
                    dwInstructions |= 0x3000000;
                }
                else
                {
                    dwInstructions |= 0x2000000;
                }

                dwInstructions |= (uint)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
                dwInstructions |= (uint)(nSrcReg << NEW_COL_OPTION);
                dwInstructions |= 0x00000400;
                mvcExcution.Add(dwInstructions);
            }
            return true;

        }
        /// <summary>
        /// Emits code that stores register nSrcReg1 into variable dwID through the address
        /// registers, then frees nSrcReg1. The path depends on the type field (mask 0xf00000,
        /// shifted by NEW_COL_PRT_AUXTEMPLW): values 0-4 and 7 take the first path, and any other
        /// value takes the second.
        /// </summary>
        public void StmReg(uint dwID, int nSrcReg1, ref List<uint> mvcExcution)
        {
            uint dwExcutioncode = 0x0;
            uint dwTemp = dwID;
            int nType = getVarTypeByID(dwID);

            uint dwVarType = dwID;
            dwVarType = (dwVarType & 0xf00000) >> NEW_COL_PRT_AUXTEMPLW;
            dwTemp &= 0xfffff;
            dwTemp = dwTemp * 4;

            if (dwVarType == 0 || 
                dwVarType == 1 || 
                dwVarType == 2 || 
                dwVarType == 3 || 
                dwVarType == 4 ||
                dwVarType == 0x7)
            {
                // The first word is a width-2 move, 0xa2000400. For nType 0 it also carries
                // 0x340000 and the source register in the NEW_COL_OPTION field; for other nType
                // only the base, width and 0x400 bits are set.
                dwExcutioncode = 0xa0000000;
                if (dwVarType == 0 ||
                    dwVarType == 2 ||
                    dwVarType == 1 ||
                    dwVarType == 4 ||
                    dwVarType == 3 ||
                    dwVarType == 7)
                {
                    dwExcutioncode |= 0x2000000;

                    if (0x0 == nType)//const dealwith
                    {
                        dwExcutioncode |= 0x340000;
                        dwExcutioncode |= (uint)(nSrcReg1 <<NEW_COL_OPTION); 
                    }
                    
                }
                dwExcutioncode |= 0x0000400;
                mvcExcution.Add(dwExcutioncode);
                // The source is freed right after the move is emitted, so later allocations can
                // take it.
                ClearReg(nSrcReg1);

                dwExcutioncode = 0x0;
                if (dwVarType == 0 ||
                    dwVarType == 2 ||
                    dwVarType == 1 ||
                    dwVarType == 4 ||
                    dwVarType == 3 || 
                    dwVarType == 7)
                {
                    // The second word stores to the byte address: 0xd0000000 (decoded "[addr]
                    // IAx") for nType 0 and 0xd4000000 ("[addr] IAy") for nType 1. The matching
                    // cache entry and dwRegx or dwRegy are reset, so later scans will not pick
                    // that register as a base. For other nType the word is the bare address.
                    if (0x0 == nType)//register memory
                    {
                        dwExcutioncode = 0xd0000000;
                        iRegAddr[26] = -1;
                        dwRegx = 0x0;
                    }
                    else if (0x1 == nType)//register memory
                    {
                        dwExcutioncode = 0xd4000000;
                        iRegAddr[27] = -1;
                        dwRegy = 0x0;
                    }
                }
                dwExcutioncode |= dwTemp;
                mvcExcution.Add(dwExcutioncode);
            }
            else
            {
                // For other types, the source is freed and the address is loaded with 0xc0000000
                // (decoded "IAx addr"). A double-width 0xa8000000 word follows, with the source in
                // the NEW_COL_PRT_AUXVOLTUP field, 0x1a000 in the field DecodeInstructions reads
                // as its second register, and bit 0x800.
                ClearReg(nSrcReg1);
             
                dwExcutioncode = 0x0;
                dwExcutioncode = 0xc0000000;
                dwExcutioncode |= dwTemp;
                mvcExcution.Add(dwExcutioncode);

                dwExcutioncode  = 0x0;
                dwExcutioncode = 0xa8000000;
                dwExcutioncode |= 0x3000000;
                dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
                dwExcutioncode |= 0x1a000;
                dwExcutioncode |= 0x800;
                mvcExcution.Add(dwExcutioncode);
            }
        }

        /// <summary>
        /// Emits the same words as StmReg, but nSrcReg1 stays allocated, so the register and its
        /// value remain usable after the store. In the first path the move's width follows the type
        /// field: type 0 gives width 0, types 1 and 2 give width 1, and types 3, 4 and 7 give width
        /// 2.
        /// </summary>
        public void StmRegNoFree(uint dwID, int nSrcReg1, ref List<uint> mvcExcution)
        {
            uint dwExcutioncode = 0x0;
            uint dwTemp = dwID;
            int nType = getVarTypeByID(dwID);

            uint dwVarType = dwID;
            dwVarType = (dwVarType & 0xf00000) >> NEW_COL_PRT_AUXTEMPLW;
            dwTemp &= 0xfffff;
            dwTemp = dwTemp * 4;

            if (dwVarType == 0 || dwVarType == 1 || dwVarType == 2 || 
                dwVarType == 3 || dwVarType == 4 || 0x7 == dwVarType)
            {
                dwExcutioncode = 0xa0000000;
                if (dwVarType == 0x0)
                {
                    dwExcutioncode |= 0x0000000;

                    if (0x0 == nType) //const dealwith
                    {
                        dwExcutioncode |= 0x340000;
                        dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_OPTION);
                    }
                }
                else if (dwVarType == 0x2 || dwVarType == 0x1)
                {
                    dwExcutioncode |= 0x1000000;
                 

                    if (0x0 == nType) //const dealwith
                    {
                        dwExcutioncode |= 0x340000;
                        dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_OPTION);
                    }
                
                }
                 else if (dwVarType == 0x4 || dwVarType == 0x3 || dwVarType == 0x7)
                {

                    dwExcutioncode |= 0x2000000;
                  

                    if (0x0 == nType) //const dealwith
                    {
                        dwExcutioncode |= 0x340000;
                        dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_OPTION);
                    }
               
                }

                dwExcutioncode |= 0x0000400;
                mvcExcution.Add(dwExcutioncode);

                dwExcutioncode = 0x0;
                if (dwVarType == 0x0 || dwVarType == 0x2 || dwVarType == 0x1 ||
                    dwVarType == 0x4 || 0x3 == dwVarType || 0x7 == dwVarType)
                {
                    if (0x0 == nType)//register memory
                    {
                        dwExcutioncode = 0xd0000000;
                        iRegAddr[26] = -1;
                        dwRegx = 0x0;
                    }
                    else if (0x1 == nType)//register memory
                    {
                        dwExcutioncode = 0xd4000000;
                        iRegAddr[27] = -1;
                        dwRegy = 0x0;
                    }
                }
                dwExcutioncode |= dwTemp;
                mvcExcution.Add(dwExcutioncode);
            }
            else
            {
                // Matches StmReg's second path, minus the ClearReg call.
                dwExcutioncode = 0x0;
                dwExcutioncode = 0xc0000000;
                dwExcutioncode |= dwTemp;
                mvcExcution.Add(dwExcutioncode);

                dwExcutioncode  = 0x0;
                dwExcutioncode = 0xa8000000;
                dwExcutioncode |= 0x3000000;
                dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
                dwExcutioncode |= 0x1a000;
                dwExcutioncode |= 0x800;
                mvcExcution.Add(dwExcutioncode);
            }
        }

        public void StmRegToVar(bool bLookFarword, ExcuteCodeS mExcuteCodeS, int nLoopIndex, uint dwID, int nSrcReg1, ref List<uint> mvcExcution)
        {

            // Stores nSrcReg1 into dwID. When a register holds a cached address within 511 bytes,
            // a single 0xa8000000 word stores through it using the signed distance. Otherwise the
            // method falls back to StmReg, first preserving R26's address when bLookFarword is set
            // and bAddrUseLater finds that address used from nLoopIndex on. nSrcReg1 is freed on
            // both paths.
            uint dwExcutioncode = 0x0;

            uint dwTemp = dwID;
            int nType = getVarTypeByID(dwID);

            uint dwVarType = dwID;
            dwVarType = (dwVarType & 0xf00000) >> NEW_COL_PRT_AUXTEMPLW;

            dwTemp &= 0xfffff;
            dwTemp = dwTemp * 4;
            int nRflag = -1;
            
            //check addr value is useful
            for (int nIndex = 0; nIndex < 28; nIndex++)
            {
                if (-1 >= iRegAddr[nIndex])
                {
                    continue;
                }
                if (511 > Math.Abs(iRegAddr[nIndex] - dwTemp))
                {
                    nRflag = nIndex;
                    break;
                }
            }
            if (nRflag >= 0)
            {
                // The base register goes in the NEW_COL_OPTION field and the source in the
                // NEW_COL_PRT_AUXVOLTUP field, but only for nType 0. The width is 0 for type 0, 1
                // for types 1-2, 2 for types 3, 4 and 7, and 3 for types 6 and 8.
                dwExcutioncode = 0xa8000000;
                if (0x0 == nType)
                {
                    dwExcutioncode |= 0x0000000 | ((uint)(nRflag << NEW_COL_OPTION));
                    dwExcutioncode |= (uint)(nSrcReg1 <<NEW_COL_PRT_AUXVOLTUP);
                }
                if (dwVarType == 0x0)
                {
                    dwExcutioncode |= 0x0000000;
                }
                else if (dwVarType == 0x2 || dwVarType == 0x1)
                {
                    dwExcutioncode |= 0x1000000;
                }
                 else if (dwVarType == 0x4 || dwVarType == 0x3 || dwVarType == 0x7)
                {
                    dwExcutioncode |= 0x2000000;
                }
                 else if (dwVarType == 0x6 || dwVarType == 0x8)
                {
                    dwExcutioncode |= 0x3000000;
                }
                int shiftTemp = 0;
           

                dwExcutioncode |= 0x00000800;
                // The distance from base to target passes through getComplement before being ORed
                // into the low bits alongside flag 0x800. Example: target 0x140 against base 0x180
                // gives -64.
                shiftTemp = (int)((int)dwTemp - iRegAddr[nRflag]);
                uint compShiftTemp = getComplement(shiftTemp);
                dwExcutioncode |= compShiftTemp;
                mvcExcution.Add(dwExcutioncode);
                ClearReg(nSrcReg1);

            }
            else
            {


                // StmReg emits the 0xd0000000 store and resets iRegAddr[26]. Copying R26 first
                // into a free register tagged with dwRegx keeps that address available as a base.
                // If MoveRegToReg cannot allocate, no tag is recorded and the store still
                // proceeds.
                if ((-1 < iRegAddr[26]) && bLookFarword && bAddrUseLater(mExcuteCodeS, nLoopIndex, dwRegx))
                {
                    int nDstR = -1;
                    MoveRegToReg(26, ref nDstR, false, ref mvcExcution);
                    if (-1 < nDstR)
                    {
                        iRegAddr[nDstR] = (int)dwRegx;
                    }

                }

                StmReg(dwID, nSrcReg1, ref mvcExcution);

            }

        }

        public void StmRegToVarWithNoFreeReg(bool bLookFarword, ExcuteCodeS mExcuteCodeS, int nLoopIndex, uint dwID, int nSrcReg1, ref List<uint> mvcExcution)
        {

            // Matches StmRegToVar except that nSrcReg1 is never freed. The near path emits the
            // same word without ClearReg, and the fallback uses StmRegNoFree.
            uint dwExcutioncode = 0x0;

            uint dwTemp = dwID;
            int nType = getVarTypeByID(dwID);

            uint dwVarType = dwID;
            dwVarType = (dwVarType & 0xf00000) >> NEW_COL_PRT_AUXTEMPLW;
            dwTemp &= 0xfffff;
            dwTemp = dwTemp * 4;

            int nRflag = -1;

            //check addr value is useful
            for (int nIndex = 0; nIndex < 28; nIndex++)
            {
                if (-1 >= iRegAddr[nIndex])
                {
                    continue;
                }
                if (511 > Math.Abs(iRegAddr[nIndex] - dwTemp))
                {
                    nRflag = nIndex;
                    break;
                }

            }
            if (nRflag >= 0)
            {
                dwExcutioncode = 0xa8000000;
                if (0x0 == nType)
                {
                    dwExcutioncode |= 0x0000000 | ((uint)(nRflag << NEW_COL_OPTION));
                    dwExcutioncode |= (uint)(nSrcReg1 <<NEW_COL_PRT_AUXVOLTUP);
                }
                if (dwVarType == 0x0)
                {
                    dwExcutioncode |= 0x0000000;
                }
                else if (dwVarType == 0x2 || dwVarType == 0x1)
                {
                    dwExcutioncode |= 0x1000000;
                }
                else if (dwVarType == 0x4 || dwVarType == 0x3 || dwVarType == 0x7)
                {
                    dwExcutioncode |= 0x2000000;
                }
                else if (dwVarType == 0x6 || dwVarType == 0x8)
                {
                    dwExcutioncode |= 0x3000000;
                }
                int shiftTemp = 0;


                dwExcutioncode |= 0x00000800;
                shiftTemp = (int)((int)dwTemp - iRegAddr[nRflag]);
                uint compShiftTemp = getComplement(shiftTemp);
                dwExcutioncode |= compShiftTemp;
                mvcExcution.Add(dwExcutioncode);

            }
            else
            {


                if ((-1 < iRegAddr[26]) && bLookFarword && bAddrUseLater(mExcuteCodeS, nLoopIndex, dwRegx))
                {
                    int nDstR = -1;
                    MoveRegToReg(26, ref nDstR, false, ref mvcExcution);
                    if (-1 < nDstR)
                    {
                        iRegAddr[nDstR] = (int)dwRegx;
                    }

                }

                StmRegNoFree(dwID, nSrcReg1, ref mvcExcution);

            }

        }

        public bool GetOptCodeByID(uint dwID, uint dwSrc, int nSrcReg1, int nSrcReg2, ref List<uint> mvcExcution)
        {
            //R0 = dst ;R1 = Src1,//Muilt R2= Src2;
            bool bCondi = false;
            // Builds the word for operator dwID applied to registers nSrcReg1 and nSrcReg2; the
            // operand type comes from dwSrc's type field. Only IDs whose top byte is 0x07 pick an
            // opcode, and any other ID leaves just bit 0x400. The method returns true only when a
            // compare ID (0x07000006 to 0x0700000b) was emitted together with its AddCmpBR
            // sequence.
            uint dwExcutioncode = 0x0;

            uint useType = dwID;
            uint typeMask = useType & 0xff000000;
            uint tmep = dwSrc;
            tmep = (tmep & 0xf00000) >> NEW_COL_PRT_AUXTEMPLW;
            // The type field groups the operands. Types 0, 2, 4 and 6 select bases 0x00000000 to
            // 0x10000000, types 1 and 3 select bases 0x20000000 to 0x30000000, and types 7 and 8
            // select bases 0x80000000 to 0x90000000. IDs 0x0700000c to 0x0700000f map to
            // 0x40000000 or 0x44000000 only in the first two groups; an unmatched ID keeps 0
            // before the width bits are added.
            if (typeMask == 0x7000000)
            {
                if (tmep == 0x6 || 
                    tmep == 0x4 || 
                    tmep == 0x2 ||
                    tmep == 0x0)
                {
                    if (dwID == 0x07000001)
                    {
                        dwExcutioncode = 0x0000000;
                    }
                    else if (dwID == 0x07000002)
                    {
                        dwExcutioncode = 0x4000000;
                    }
                    else if (dwID == 0x07000003)
                    {
                        dwExcutioncode = 0x8000000;
                    }
                    else if (dwID == 0x07000004)
                    {
                        dwExcutioncode = 0xc000000;
                    }
                    else if (dwID == 0x07000006 || 
                        dwID == 0x07000007 || 
                        dwID == 0x07000008 || 
                        dwID == 0x0700000b ||
                        dwID == 0x0700000a ||
                        dwID == 0x07000009 )
                    {
                        dwExcutioncode = 0x10000000;//method 1
                    }
                    else if (dwID == 0x0700000e)
                    {
                        dwExcutioncode = 0x40000000; //小于
                    }
                    else if (dwID == 0x0700000f)
                    {
                        dwExcutioncode = 0x44000000;  //小于等于                           
                    }
                    else if (dwID == 0x0700000c)
                    {
                        dwExcutioncode = 0x40000000; //大于
                    }
                    else if (dwID == 0x0700000d)
                    {
                        dwExcutioncode = 0x44000000;  //大于等于
                    }

                    // In this group, every path ends with width field 2, whatever the ID.
                    if (tmep == 0x6)
                    {
                        if (dwID == 0x07000006 || 
                            dwID == 0x07000007 || 
                            dwID == 0x07000008 || 
                            dwID == 0x0700000b ||
                            dwID == 0x0700000a ||
                             dwID == 0x07000009)
                        {
                            dwExcutioncode |= 0x02000000;
                        }
                        else
                        {
                            dwExcutioncode |= 0x02000000;
                        }
                    }
                    else
                    {
                        dwExcutioncode |= 0x02000000;  //方式2
                    }
                }
                else if (tmep == 0x3 || tmep == 0x1)
                {
                    if (dwID == 0x07000001)
                    {
                        dwExcutioncode = 0x20000000;
                    }
                    else if (dwID == 0x07000002)
                    {
                        dwExcutioncode = 0x24000000;
                    }
                    else if (dwID == 0x07000003)
                    {
                        dwExcutioncode = 0x28000000;
                    }
                    else if (dwID == 0x07000004)
                    {
                        dwExcutioncode = 0x2c000000;
                    }
                    else if (dwID == 0x07000006 || 
                        dwID == 0x07000007 || 
                        dwID == 0x07000008 ||
                        dwID == 0x0700000b ||
                        dwID == 0x0700000a ||
                        dwID == 0x07000009)
                    {
                        dwExcutioncode = 0x30000000;//method 1
                    }
                    else if (dwID == 0x0700000e)
                    {
                        dwExcutioncode = 0x40000000; //小于
                    }
                    else if (dwID == 0x0700000f)
                    {
                        dwExcutioncode = 0x44000000;  //小于等于                           
                    }
                    else if (dwID == 0x0700000c)
                    {
                        dwExcutioncode = 0x40000000; //大于
                    }
                    else if (dwID == 0x0700000d)
                    {
                        dwExcutioncode = 0x44000000;  //大于等于
                    }
                    // Example: dwID 0x07000001 with type field 3 gives 0x20000000 | 0x02000000 |
                    // 0x400 = 0x22000400 before the registers are added.
                    dwExcutioncode |= 0x02000000;  //方式2
                    //R0 = Src1, R1 Src2
                }
                else if (tmep == 0x7 || tmep == 0x8)
                {
                    if (dwID == 0x07000001)
                    {
                        dwExcutioncode = 0x80000000;
                    }
                    else if (dwID == 0x07000002)
                    {
                        dwExcutioncode = 0x84000000;
                    }
                    else if (dwID == 0x07000003)
                    {
                        dwExcutioncode = 0x88000000;
                    }
                    else if (dwID == 0x07000004)
                    {
                        dwExcutioncode = 0x8c000000;
                    }
                    else if (dwID == 0x07000006 || 
                        dwID == 0x07000007 || 
                        dwID == 0x07000008 || 
                        dwID == 0x0700000b ||
                        dwID == 0x0700000a ||
                        dwID == 0x07000009)
                    {
                        dwExcutioncode = 0x90000000;//method 1
                    }

                    // Type 7 gets width field 2 and type 8 gets width field 3.
                    if (tmep == 0x7)
                    {
                        if (dwID == 0x07000006 || 
                            dwID == 0x07000007 || 
                            dwID == 0x07000008 || 
                            dwID == 0x0700000b ||
                            dwID == 0x0700000a ||
                            dwID == 0x07000009)
                        {
                            dwExcutioncode |= 0x02000000;
                        }
                        else
                        {
                            dwExcutioncode |= 0x02000000;
                        }
                    }
                    else if (tmep == 0x8)
                    {
                        dwExcutioncode |= 0x03000000;  //方式2
                    }

                }
            }

            dwExcutioncode |= 0x0000400;

            // Nothing is appended unless both register indexes are valid. For 0x07000006 and
            // 0x0700000a, src2 goes in the NEW_COL_PRT_AUXVOLTUP field and src1 in the
            // NEW_COL_OPTION field; every other ID uses the reverse order.
            if (-1 < nSrcReg1 && -1 < nSrcReg2)
            {
                if (dwID == 0x07000006)//相等
                {
                    dwExcutioncode |= (uint)(nSrcReg2 << NEW_COL_PRT_AUXVOLTUP);
                    dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_OPTION);
                    mvcExcution.Add(dwExcutioncode);
                    bCondi = true;
                    AddCmpBR(0x07000006, dwSrc, nSrcReg1, ref mvcExcution);

                }
                else if (dwID == 0x0700000a)//相等
                {
                    dwExcutioncode |= (uint)(nSrcReg2 << NEW_COL_PRT_AUXVOLTUP);
                    dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_OPTION);
                    mvcExcution.Add(dwExcutioncode);
                    bCondi = true;
                    AddCmpBR(0x0700000a, dwSrc, nSrcReg1, ref mvcExcution);

                }
                else if (dwID == 0x07000009)//不相等
                {
                    dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
                    dwExcutioncode |= (uint)(nSrcReg2 << NEW_COL_OPTION);
                    mvcExcution.Add(dwExcutioncode);
                    bCondi = true;
                    AddCmpBR(0x07000009, dwSrc, nSrcReg1, ref mvcExcution);

                }
                else if (dwID == 0x07000007)//大于
                {
                    dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
                    dwExcutioncode |= (uint)(nSrcReg2 << NEW_COL_OPTION);
                    mvcExcution.Add(dwExcutioncode);
                    bCondi = true;
                    AddCmpBR(0x07000007, dwSrc, nSrcReg1, ref mvcExcution);
                }
                else if (dwID == 0x0700000b)//大于
                {
                    dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
                    dwExcutioncode |= (uint)(nSrcReg2 << NEW_COL_OPTION);
                    mvcExcution.Add(dwExcutioncode);
                    bCondi = true;
                    AddCmpBR(0x0700000b, dwSrc, nSrcReg1, ref mvcExcution);
                }
                else if (dwID == 0x07000008)
                {
                    dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
                    dwExcutioncode |= (uint)(nSrcReg2 << NEW_COL_OPTION);
                    mvcExcution.Add(dwExcutioncode);
                    bCondi = true;
                    AddCmpBR(0x07000008, dwSrc, nSrcReg1, ref mvcExcution);
                }
                else
                {
                    // IDs without a branch sequence, including 0x07000001 to 0x07000004 and
                    // 0x0700000c to 0x0700000f, emit only the operation word and leave the result
                    // false.
                    dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
                    dwExcutioncode |= (uint)(nSrcReg2 << NEW_COL_OPTION);
                    mvcExcution.Add(dwExcutioncode);
                }
            }

           return bCondi;

        }

        public void AddCmpBR(uint dwID, uint dwSrc1ID, int nSrcReg1, ref List<uint> mvcExcution)
        {
            // Follows a compare with three words. The first is a width-2 0xa0000000 word on
            // nSrcReg1 with no 0xc00 bits, so DecodeInstructions shows it as "immed 0". The second
            // is a typ-7 word chosen by dwID with offset 4. The third is a second 0xa0000000 word
            // on nSrcReg1 with immediate 1. Before any of these, dwSrc1ID's value type is set to
            // eValue_s32.
            uint dwExcutioncode;
            varIDRefRegs.SetIDRefValueTypeByID(dwSrc1ID, TagValueType.eValue_s32);
            dwExcutioncode = 0xa0000000;
            dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
            dwExcutioncode |= 0x2000000;
            mvcExcution.Add(dwExcutioncode);

            // 0x07000006 and 0x07000007 share 0xf4000000, and 0x07000009 and 0x0700000a share
            // 0xf8000000. DecodeInstructions reads these as sr 5 and 6 and prints their low bits
            // as signed offsets.
            if(dwID == 0x07000006 || dwID == 0x07000007)
            {
                dwExcutioncode = 0xf4000000;
            }
            else if (dwID == 0x07000009 || dwID == 0x0700000a)
            {
                dwExcutioncode = 0xf8000000;
            }
            else if (dwID == 0x07000008)
            {
                dwExcutioncode = 0xf0000000;
            }
            else if (dwID == 0x0700000b)
            {
                dwExcutioncode = 0xec000000;
            }

            // The value 4 equals one word in the byte units TranIFToInst uses for its block length
            // (word count times 4).
            dwExcutioncode |= 0x4;
            mvcExcution.Add(dwExcutioncode);

            dwExcutioncode = 0x0;
            dwExcutioncode = 0xa0000000;
            dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
            dwExcutioncode |= 0x1;
            dwExcutioncode |= 0x2000000;
            mvcExcution.Add(dwExcutioncode);
        }
        public bool TranIFToInst(int nSrcReg1, int nSrcReg2, ref List<uint> mvcExcution, List<uint> mvcTempExcution)
        {

            // Emits a compare of the two registers (0x32000400 plus the register fields), then a
            // 0xec000000 word carrying the byte length of mvcTempExcution, then appends that
            // block. The block is copied and mvcTempExcution is left as it was. The method always
            // returns false.
            uint dwExcutioncode = 0x0;
            ///比较指令放置在if分支句指令之前
            dwExcutioncode = 0x30000000;
            dwExcutioncode |= 0x2000000;
            dwExcutioncode |= 0x0000400;
            dwExcutioncode |= (uint)(nSrcReg1 << NEW_COL_PRT_AUXVOLTUP);
            dwExcutioncode |= (uint)(nSrcReg2 << NEW_COL_OPTION);
            mvcExcution.Add(dwExcutioncode);

            // Example: a 3-word block gives 12 and the word 0xec00000c. The length is ORed in
            // unmasked, so it must stay below bit 26; a larger value would change the sr and typ
            // fields.
            int llPcPlus = mvcTempExcution.Count() *4;

            dwExcutioncode = 0x0;
            dwExcutioncode = 0xec000000;
            dwExcutioncode |= (uint)(llPcPlus);
            mvcExcution.Add(dwExcutioncode);

            for (int nCount = 0; nCount < mvcTempExcution.Count(); nCount++)
            {
                mvcExcution.Add(mvcTempExcution[nCount]);
            }

            return false;

        }
  
        public uint LoadAddressToRReg(int nDstReg, uint dwAddress)
        {
            // Returns the word that loads dwAddress into R26 (0xc0000000) or R27 (0xc4000000)
            // without appending it, and records the address as that register's cache entry and in
            // dwRegx or dwRegy. Any other nDstReg returns the bare address and changes no state.
            // The address is ORed in unmasked.
            uint dwInstrucstion = 0x0;
            if (26 == nDstReg)
            {
                dwInstrucstion = 0xc0000000;
                dwRegx = dwAddress;
                iRegAddr[26] = (int)dwAddress;
            }
            else if (27 == nDstReg)
            {
                dwInstrucstion = 0xc4000000;
                dwRegy = dwAddress;
                iRegAddr[27] = (int)dwAddress;
            }
            dwInstrucstion |= dwAddress;

            return dwInstrucstion;

        }

        public uint LoadAddrToRReg(uint dwVarID)
        {
            //R27 R26
            uint dwReturnCode = 0x0;
            int nType = getVarTypeByID(dwVarID);
            uint dwTemp = dwVarID;
            dwTemp &= 0xfffff;
            dwTemp *= 4;
            if (0 == nType)
            {
                dwReturnCode = 0xc0000000;
                dwRegx = dwTemp;
                iRegAddr[26] = (int)dwTemp;
            }
            else if (1 == nType)
            {
                dwReturnCode = 0xc4000000;
                dwRegy = dwTemp;
                iRegAddr[27] = (int)dwTemp;
            }
            dwReturnCode |= dwTemp;

            return dwReturnCode;
        }

        public void LoadNumberToReg(uint dwNumber, int nReg, ref List<uint> mvcExcution)
        {
            // Puts a constant into nReg through R26. The low 24 bits go into a 0xc0000000 word:
            // 0x12345678 becomes 0xc0345678. A width-2 move with 0x1a000 in the second-register
            // field then writes nReg.
            uint dwData = 0x0;

            uint dwNumberTemp = dwNumber;

            dwNumberTemp &= 0xffffff;
            dwData = 0xc0000000;
            dwData |= dwNumberTemp;
            mvcExcution.Add(dwData);
            // R26 now holds a number rather than an address, so its cache is reset and scans will
            // not use it as a base.
            iRegAddr[26] = -1;
            dwRegx = 0x0;

            dwData = 0x0;
            dwData = 0xa0000000;
            dwData |= (uint)(nReg << NEW_COL_PRT_AUXVOLTUP);
            dwData |= 0x1a000;
            dwData |= 0x2000000;
            dwData |= 0x0000400;
            mvcExcution.Add(dwData);
        }

    }

}
