/*
 * Turns parsed step code into a flat list of 32-bit instruction words and writes that list to a
 * binary stream. WriteExcutionsListToInsts wraps all code sets between fixed register-mask words
 * and hands each set to WriteExcutionCodeSToInst. WriteExcutionCodeSToInst walks assignments and
 * function calls in order and tracks which variable ID sits in which register through the shared
 * varIDRefRegs map, casting operands between type codes where needed. Function calls go through
 * CallFunction, which sends the max/min IDs to MaxMinFuction; that method in turn uses
 * DoDataTypeCmpInst and CmpValueType when its parameters have mixed types. The shared register
 * allocator and varIDRefRegs map are reset at the start of each code set, and a code set flushes
 * its pending variables back when it ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
     /// <summary>
     /// Emits the words for the two function IDs 167772162 and 167772163, which is how CallFunction
     /// routes to it. Its parameter count must lie in 2..15. It loads the count, a type selector
     /// and every parameter into fixed low registers, then calls the function. Next it takes the
     /// result into a free register above the loaded ones and records that register against the
     /// destination variable ID in varIDRefRegs. Both error paths show a message box and emit
     /// nothing. Every path returns 0, and CallFunction discards the value.
     /// </summary>
     public uint MaxMinFuction(ExcuteCodeS mExcuteCodeS, int nLoopIndex, FunctionDemo m_hFunDemo,ref List<UInt32> mvcExcution)
	    {
            // The upper bound comes first, so a count of 16 or more gets the "< 16" message even
            // though the lower check would pass.
            if (m_hFunDemo.dwParamCounts >= 16)
            {
                MessageBox.Show("MaxMinFuction-Param-Number should < 16 !");
                return 0;
            }
            if (m_hFunDemo.dwParamCounts < 2)
            {
                MessageBox.Show("MaxMinFuction-Param-Number should >= 2 !");
                return 0;
            }

		    else
            {
                Int32 nminFreeReg = 0;
	            UInt32  dwRegMask = 0;
	            UInt32 dwCodes = 0; 
	            // Two registers beyond the parameters are reserved, and never fewer than five in
	            // all. For example, 2 parameters give 4, which is raised to 5 (mask 0x1F,
	            // nminFreeReg 4); 6 parameters give 8 (mask 0xFF, nminFreeReg 7).
	            int nLoadCounts = (int)(m_hFunDemo.dwParamCounts + 2);
                if (nLoadCounts < 5)
                {
                    nLoadCounts = 5;
                }

	            // Each pass sets one more low bit, so dwRegMask ends as nLoadCounts consecutive
	            // ones, and nminFreeReg ends as the highest reserved register index.
	            for(int i = 0; i < nLoadCounts; i++)
                {
                    dwRegMask |= (UInt32)(1 << i);
                    nminFreeReg = i;
                }

                // This opening word carries the same register mask that the closing 0xD8000000
                // word uses at the end of either branch below, so the two words bracket the whole
                // call sequence.
                dwCodes = 0xDC000000;
                dwCodes |= 0x3A0000;
			    dwCodes |= dwRegMask;
			    mvcExcution.Add(dwCodes);

                UInt32  dwTempDataType = 0;
                UInt32  dwOutDataType = 0;
                Boolean bDataTypeOK = true;
	            UInt32  dwRegValType=0;
                // The type codes of all parameters must agree. The first parameter sets the
                // reference type, and the loop breaks at the first one that differs, which clears
                // bDataTypeOK.
                for(int i = 0; i < m_hFunDemo.dwParamCounts; i++)
                {
                    dwTempDataType = m_hFunDemo.mFunParam.m_vcFuncParam[i];
                    // The type code is the field under mask 0x00F00000 of each parameter word,
                    // shifted down by NEW_COL_PRT_AUXTEMPLW, the same extraction used for variable
                    // IDs throughout this file.
                    dwRegValType = (UInt32)((dwTempDataType & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW);
                    switch(dwRegValType)
                    {
                    // Codes 0, 2 and 4 are folded into 4 before the comparison, so parameters of
                    // those three types count as one type and can be mixed without clearing
                    // bDataTypeOK.
                    case 0:
                    case 2:
                    case 4:
                        dwRegValType = 4;
                        break;
                    default:
                        break;
                    }
                
                    if(0 == i)
                    {
                        dwOutDataType = dwRegValType;
                    }
                    else
                    {
                        if(dwRegValType != dwOutDataType)
                        {
                            bDataTypeOK = false;
                            break;
                        }
                    }
                }

	            dwTempDataType = 0;
	            if(bDataTypeOK)
                {
                    // The agreed type becomes a small selector: 4 gives 2, 3 gives 1, 7 gives 4
                    // and 5 gives 3. Any other code gives 0, and so does a type mismatch through
                    // the else branch. A selector of 0 is what later chooses the runtime
                    // type-dispatch branch.
                    switch(dwOutDataType)
                    {
                    case 0:
                    case 2:
                    case 4:
                        dwTempDataType = 2;
                        break;
                    case 3:
                        dwTempDataType = 1;
                        break;
                    case 7:
                        dwTempDataType = 4;
                        break;
                    case 5:
                        dwTempDataType = 3;
                        break;
                        
                    default:
                        break;
                    }
                }
                else
                {
                    dwTempDataType = 0;
                }

	            // The register layout is fixed: register 1 gets the parameter count, register 0
	            // the selector, and registers 2 up to count+1 get the parameter words. Three
	            // parameters, for example, occupy registers 2, 3 and 4.
	            LoadNumberToReg(m_hFunDemo.dwParamCounts, 1, ref mvcExcution);
	            LoadNumberToReg(dwTempDataType, 0, ref mvcExcution);

                int i2=2;
	            for(i2=0; i2 < m_hFunDemo.dwParamCounts; i2++)
                {
	                LoadNumberToReg(m_hFunDemo.mFunParam.m_vcFuncParam[i2], (int)(i2+2), ref mvcExcution);
                }

	            // SetFunSwi is emitted only after every parameter register is loaded, so the call
	            // sees the full layout.
	            SetFunSwi(m_hFunDemo.dwFunNameID, ref mvcExcution);

	            UInt32 dwDstVarID = m_hFunDemo.dwDstVarID; 

	            Int32 nDstIdx = -1;
	            // The search starts one past the last reserved register (5 for up to three
	            // parameters, count+2 otherwise), so the destination never overlaps a loaded
	            // parameter.
	            nDstIdx = GetFreeRegIndexWithStartReg(true, (Int32)(nminFreeReg + 1));

	            Int32 nRegBase, nRegTemp;

                nRegBase=0;
                nRegTemp=0;

                // The two function IDs differ only in which of registers 0 and 1 acts as base and
                // which as temporary. Any other ID would leave both at 0, but CallFunction only
                // sends these two IDs here.
                if(167772162 == m_hFunDemo.dwFunNameID)
			    {
				    nRegBase=1;
				    nRegTemp=0;
			    }
                else if(167772163 == m_hFunDemo.dwFunNameID)
			    {
				    nRegBase=0;
				    nRegTemp=1;
			    }

                UInt32 wTempType = 0;

                // A non-zero selector means all parameters share a known type. The result is then
                // read with a fixed layout and narrowed through CastWitdth for selectors 2 and 1.
                // Selectors 3 and 4 are left at their loaded width.
                if(dwTempDataType != 0)
                {
                    LoadNumberToReg(1048575, nRegTemp, ref mvcExcution);
                		
				    dwCodes = 0;
				    dwCodes = 0xA0000000;
				    dwCodes |= 0x40000;
				    dwCodes |= (UInt32)(nRegBase << NEW_COL_OPTION);
				    dwCodes |= 0x2000000;
				    dwCodes |= 0x400;
				    mvcExcution.Add(dwCodes) ;

				    dwCodes = 0x40000000;
				    dwCodes |= 0x2000000;
				    dwCodes |= 0x40000;
				    dwCodes |= (UInt32)(nRegTemp << NEW_COL_OPTION);
				    dwCodes |= 0x400;
				    mvcExcution.Add(dwCodes);

				    LoadNumberToReg(4, nRegTemp, ref mvcExcution);

				    dwCodes = 0x08000000;
				    dwCodes |= 0x2000000;
				    dwCodes |= 0x40000;
				    dwCodes |= (UInt32)(nRegTemp << NEW_COL_OPTION);
				    dwCodes |= 0x400;
				    mvcExcution.Add(dwCodes) ;
				        
				    dwCodes = 0xA4000000;
				    dwCodes |= 0x2000000;
				    dwCodes |= (UInt32)(nDstIdx << NEW_COL_PRT_AUXVOLTUP);
				    dwCodes |= 0x2000;
				    dwCodes |= 0x800;
				    mvcExcution.Add(dwCodes) ;

				    // The destination's own type code is taken from its ID and later stored in the
				    // register map as the value type of nDstIdx.
				    wTempType = (dwDstVarID & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW;
				    // Selector 2 casts from width code 4 and selector 1 from width code 3. The
				    // target is the destination's type code, and nDstIdx may be replaced through
				    // the ref argument.
				    if (dwTempDataType == 2)
				    {
					    CastWitdth(ref nDstIdx, wTempType, 4, ref mvcExcution);
				    }
				    else if(dwTempDataType == 1)
				    {
					    CastWitdth(ref nDstIdx, wTempType, 3, ref mvcExcution);
				    }
				
                    UInt32  dwRegMask_Sub = 0;
                    dwCodes = 0;
				
				    // This rebuilds the same nLoadCounts-bit mask as the opening word, so the
				    // closing word matches it bit for bit.
				    for (int i = 0; i < nLoadCounts; i++)
				    {
					    dwRegMask_Sub |= (UInt32)(1 << i);
				    }

				    dwCodes = 0xD8000000;
				    dwCodes |= 0x3A0000;
				    dwCodes |= dwRegMask_Sub;
				    mvcExcution.Add(dwCodes);
                }
                else
                {
                    // This branch handles mixed or unknown parameter types. It repeats the first
                    // words of the uniform branch, then loads 0x00F00000 into the temporary
                    // register to isolate the type field. The type is then resolved at run time by
                    // the DoDataTypeCmpInst chain instead of a single cast.
                    LoadNumberToReg(1048575, nRegTemp, ref mvcExcution);
                		
				    dwCodes = 0;
				    dwCodes = 0xA0000000;
				    dwCodes |= 0x40000;
				    dwCodes |= (UInt32)(nRegBase << NEW_COL_OPTION);
				    dwCodes |= 0x2000000;
				    dwCodes |= 0x400;
				    mvcExcution.Add(dwCodes) ;

				    dwCodes = 0x40000000;
				    dwCodes |= 0x2000000;
				    dwCodes |= 0x40000;
				    dwCodes |= (UInt32)(nRegTemp << NEW_COL_OPTION);
				    dwCodes |= 0x400;
				    mvcExcution.Add(dwCodes);

				    LoadNumberToReg(4, nRegTemp, ref mvcExcution);

				    dwCodes = 0x08000000;
				    dwCodes |= 0x2000000;
				    dwCodes |= 0x40000;
				    dwCodes |= (UInt32)(nRegTemp << NEW_COL_OPTION);
				    dwCodes |= 0x400;
				    mvcExcution.Add(dwCodes) ;

				    dwCodes = 0;
				    dwCodes = 0xA0000000;
				    dwCodes |= 0x80000;
				    dwCodes |= (UInt32)(nRegBase << NEW_COL_OPTION);
				    dwCodes |= 0x2000000;
				    dwCodes |= 0x400;
				    mvcExcution.Add(dwCodes) ;

				    LoadNumberToReg(0x00F00000, nRegTemp, ref mvcExcution);

				    dwCodes = 0x40000000;
				    dwCodes |= 0x2000000;
				    dwCodes |= 0x80000;
				    dwCodes |= (UInt32)(nRegTemp << NEW_COL_OPTION);
				    dwCodes |= 0x400;
				    mvcExcution.Add(dwCodes) ;

				    wTempType = (dwDstVarID & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW;

                    // The arguments are register 0 or 1 as support, register 4 as data, register 2
                    // as address, and nDstIdx as the destination. DoDataTypeCmpInst takes nDstIdx
                    // by value, so any register change made by its internal casts does not reach
                    // this method.
                    DoDataTypeCmpInst(nRegTemp, 4, 2, nDstIdx, ref mvcExcution);

                    UInt32  dwRegMask_Sub = 0;
                    dwCodes = 0;
				
				    for (int i = 0; i < nLoadCounts; i++)
				    {
					    dwRegMask_Sub |= (UInt32)(1 << i);
				    }

				    dwCodes = 0xD8000000;
				    dwCodes |= 0x3A0000;
				    dwCodes |= dwRegMask_Sub;
				    mvcExcution.Add(dwCodes);
                }

			    // The result register is published under the destination ID, so later statements
			    // in the same code set read it from nDstIdx instead of reloading the variable. An
			    // existing entry is updated in place.
			    var mTgIDRegID = varIDRefRegs.GetVarIDRegIDByID(dwDstVarID);
			    if (null == mTgIDRegID)
			    {
				    VarIDRegID mIdRefReg = new VarIDRegID(0);
					mIdRefReg.dwVarID = dwDstVarID;
					mIdRefReg.dwRegID = nDstIdx;
					// The entry keeps the full destination ID. The local is masked only after the
					// ID has been copied, and only for the write-back test.
					mIdRefReg.btvalType = (TagValueType)(byte)wTempType; 
					mIdRefReg.bNeedStm = false;

					// Only the top byte of the ID decides write-back. IDs whose top byte is 0x05,
					// 0x0B, 0x03 or 0x02 are kept in the register only, and all others are flagged
					// for storing when the code set ends.
					dwDstVarID &= 0xFF000000;
					if(0x05000000 != dwDstVarID    
						&& 0x0B000000 != dwDstVarID
						&& 0x03000000 != dwDstVarID
						&& 0x02000000 != dwDstVarID)
					{
						mIdRefReg.bNeedStm = true;
					}

					varIDRefRegs.AddIDRefReg(mIdRefReg);
			    }
			    else
			    {
				    mTgIDRegID.dwRegID = nDstIdx;
				    mTgIDRegID.btvalType = (TagValueType)(byte)wTempType; 
				    mTgIDRegID.bNeedStm = false;


					dwDstVarID &= 0xFF000000;
					if(0x05000000 != dwDstVarID    
						&& 0x0B000000 != dwDstVarID
						&& 0x03000000 != dwDstVarID
						&& 0x02000000 != dwDstVarID)
					{
						mTgIDRegID.bNeedStm = true;
					}
			    }

			    // The unmasked ID is read from m_hFunDemo here, because the local dwDstVarID has
			    // already lost its lower 24 bits. nLoopIndex is the next statement's position, so
			    // only later statements count as uses.
			    if(!this.bNeedUseLater(mExcuteCodeS, nLoopIndex, m_hFunDemo.dwDstVarID))
			    {
				    this.ReMoveIDRefRegsByID(m_hFunDemo.dwDstVarID, mExcuteCodeS, nLoopIndex, ref mvcExcution);
			    }

                return 0;
		    }
	    }

        /// <summary>
        /// Emits a runtime switch on a value's type code. Nine compare blocks test the isolated
        /// type field against the codes 0x00000000 to 0x00800000. Each block skips a fixed number
        /// of words, and the fixed tail reads the destination from nAddressReg in several layouts,
        /// with casts and shift-like words between them. The order of the words is part of the
        /// layout: the skip counts only stay valid if the number of words in each block stays the
        /// same.
        /// </summary>
        public void DoDataTypeCmpInst(int nSupportReg, int nDataReg, int nAddressReg, int nDstReg, ref List<UInt32> mvcExcution)
	    {
            // Each call adds four words, and the counts passed (32, 31, 24, 27, 16, 12,
            // NEW_COL_PRT_VOLTDIFF twice, 10) shrink as the tail gets closer. Adding or removing
            // words below changes every count.
            CmpValueType(0x00000000, 32, nSupportReg, nDataReg, ref mvcExcution);
            CmpValueType(0x00100000, 31, nSupportReg, nDataReg, ref mvcExcution);
            CmpValueType(0x00200000, 24, nSupportReg, nDataReg, ref mvcExcution);
            CmpValueType(0x00300000, 27, nSupportReg, nDataReg, ref mvcExcution);
            CmpValueType(0x00400000, 16, nSupportReg, nDataReg, ref mvcExcution);
            CmpValueType(0x00500000, 12, nSupportReg, nDataReg, ref mvcExcution);
            CmpValueType(0x00600000, NEW_COL_PRT_VOLTDIFF, nSupportReg, nDataReg, ref mvcExcution);
            CmpValueType(0x00700000, NEW_COL_PRT_VOLTDIFF, nSupportReg, nDataReg, ref mvcExcution);
            CmpValueType(0x00800000, 10, nSupportReg, nDataReg, ref mvcExcution);

            UInt32 dwCodes = 0;

            dwCodes = 0xA4000000;
            dwCodes |= 0x2000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nAddressReg << NEW_COL_OPTION);
            dwCodes |= 0x800;
            mvcExcution.Add(dwCodes);
            // nDstReg is passed by ref, so every word after this cast encodes whatever register
            // CastWitdth leaves in nDstReg, not necessarily the caller's register.
            CastWitdth(ref nDstReg, 7, 4, ref mvcExcution);
            
            // These 0xE8000000 words carry the fixed values 60, 44, 32, 20 and 4 in their low
            // bits, one before each later block of the tail. Changing the size of any block means
            // revisiting these values.
            dwCodes = 0xE8000000;
			dwCodes |= 60;
			mvcExcution.Add(dwCodes);

            dwCodes = 0xA4000000;
            dwCodes |= 0x1000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nAddressReg << NEW_COL_OPTION);
            dwCodes |= 0x800;
            mvcExcution.Add(dwCodes);

            dwCodes = 0x94000000;
            dwCodes |= 0x1000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nDstReg << NEW_COL_OPTION);
            dwCodes |= 11;
            mvcExcution.Add(dwCodes);
            dwCodes = 0x94000000;
            dwCodes |= 0x1000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nDstReg << NEW_COL_OPTION);
            dwCodes |= 0x0;
            mvcExcution.Add(dwCodes);

            dwCodes = 0xE8000000;
			dwCodes |= 44;
			mvcExcution.Add(dwCodes);

            dwCodes = 0xA4000000;
            dwCodes |= 0x2000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nAddressReg << NEW_COL_OPTION);
            dwCodes |= 0x800;
            mvcExcution.Add(dwCodes);

            dwCodes = 0x94000000;
            dwCodes |= 0x2000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nDstReg << NEW_COL_OPTION);
            dwCodes |= 0x0;
            mvcExcution.Add(dwCodes);

            dwCodes = 0xE8000000;
			dwCodes |= 32;
			mvcExcution.Add(dwCodes);

            dwCodes = 0xA4000000;
            dwCodes |= 0x3000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nAddressReg << NEW_COL_OPTION);
            dwCodes |= 0x800;
            mvcExcution.Add(dwCodes);

            // The second cast again passes 7 as the type code, but 8 instead of 4 as the other
            // width argument, and it can again move nDstReg.
            CastWitdth(ref nDstReg, 7, 8, ref mvcExcution);

            dwCodes = 0xE8000000;
			dwCodes |= 20;
			mvcExcution.Add(dwCodes);

            dwCodes = 0xA4000000;
            dwCodes |= 0x3000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nAddressReg << NEW_COL_OPTION);
            dwCodes |= 0x800;
            mvcExcution.Add(dwCodes);

            dwCodes = 0x94000000;
            dwCodes |= 0x3000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nDstReg << NEW_COL_OPTION);
            dwCodes |= 6;
            mvcExcution.Add(dwCodes);
            dwCodes = 0x94000000;
            dwCodes |= 0x3000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nDstReg << NEW_COL_OPTION);
            dwCodes |= 8;
            mvcExcution.Add(dwCodes);

            dwCodes = 0xE8000000;
			dwCodes |= 4;
			mvcExcution.Add(dwCodes);

            dwCodes = 0xA4000000;
            dwCodes |= 0x2000000;
			dwCodes |= (UInt32)(nDstReg << NEW_COL_PRT_AUXVOLTUP);
			dwCodes |= (UInt32)(nAddressReg << NEW_COL_OPTION);
            dwCodes |= 0x800;
            mvcExcution.Add(dwCodes);
	    }

        /// <summary>
        /// Emits a four-word compare block. The first word places a 24-bit constant, the next two
        /// combine it with nDataReg, and the last word carries a scaled count. nSupportReg is
        /// accepted but never encoded.
        /// </summary>
        public void CmpValueType(UInt32 dwValue, int nJumpSize, int nSupportReg, int nDataReg, ref List<UInt32> mvcExcution)
        {
            UInt32 dwCodes = 0;

            // Masking to 24 bits keeps the constant out of the top byte, so it cannot change the
            // 0xC0000000 field it is OR'd into.
            dwValue &= 0x00FFFFFF;
            dwCodes = 0xC0000000;
            dwCodes |= dwValue;
            mvcExcution.Add(dwCodes);

            dwCodes = 0;
    		dwCodes = 0xA0000000;
    	    dwCodes |= 0x360000;
    		dwCodes |= (UInt32)(nDataReg << NEW_COL_OPTION);
    		dwCodes |= 0x2000000;
    		dwCodes |= 0x400;
    		mvcExcution.Add(dwCodes);

            dwCodes = 0x10000000;
            dwCodes |= 0x2000000;
    		dwCodes |= 0x340000;
    		dwCodes |= 0x1B000;
    		dwCodes |= 0x400;
    		mvcExcution.Add(dwCodes);

            dwCodes = 0xEC000000;
		    // The count is multiplied by 4, so nJumpSize is given in 4-byte words; for example, 32
		    // becomes 128 in the low bits. No range check is made, so a large count would spill
		    // into higher fields.
		    dwCodes |= (UInt32)(nJumpSize*4);
		    mvcExcution.Add(dwCodes);

        }

        /// <summary>
        /// Dispatches a function statement by its ID. Three ID groups have their own emitters.
        /// Every other ID uses the generic path, which sets parameters, calls the function, and
        /// writes one final word that encodes the destination register. The generic path does not
        /// add the destination to varIDRefRegs.
        /// </summary>
        private void CallFunction(ExcuteCodeS mExcuteCodeS, int nLoopIndex, FunctionDemo  m_hFunDemo, ref List<UInt32> mvcExcution)
		{
			if(m_hFunDemo.dwFunNameID == 167772161)
			{
				this.IFFuction(mExcuteCodeS, nLoopIndex, m_hFunDemo, ref mvcExcution);
				return;
			}
			else if(m_hFunDemo.dwFunNameID == 167772162 || m_hFunDemo.dwFunNameID == 167772163)
			{
				this.MaxMinFuction(mExcuteCodeS, nLoopIndex, m_hFunDemo, ref mvcExcution);
				return;
			}
			else if (m_hFunDemo.dwFunNameID == 167772166)
			{
				this.PtrFuction(mExcuteCodeS, nLoopIndex, m_hFunDemo, ref mvcExcution);
				return;
			}
			else
			{
				// In the generic path, SetFunParam must come before SetFunSwi so the parameters
				// are in place when the function word is emitted.
				this.SetFunParam(m_hFunDemo.mFunParam.m_vcFuncParam, (int)m_hFunDemo.dwParamCounts, ref mvcExcution);
				this.SetFunSwi(m_hFunDemo.dwFunNameID, ref mvcExcution);

				UInt32 dwDstVarID = m_hFunDemo.dwDstVarID; 
                		
				Int32 dstReg;
				dstReg = varIDRefRegs.GetIDRefRegIndex(dwDstVarID);

				// A negative index means the destination is not yet cached, so LoadIDToReg assigns
				// one through dstReg, using the same look-ahead index as the caller.
				if(dstReg < 0)
				{
					this.LoadIDToReg(mExcuteCodeS, nLoopIndex, dwDstVarID, false, ref dstReg, ref mvcExcution);
				}

				UInt32 dwCodes = 0;

				// The final word encodes only the destination register (shifted by
				// NEW_COL_PRT_AUXVOLTUP) on top of fixed bits.
				dwCodes = 0;
				dwCodes = 0xA0000000;
				dwCodes |= 0x2000000;
				dwCodes |= (UInt32)(dstReg << NEW_COL_PRT_AUXVOLTUP);
				dwCodes |= 0x0;
				dwCodes |= 0x400;
				mvcExcution.Add(dwCodes);
			}

		}

	    /// <summary>
	    /// Emits all statements of one code set in order. For each operand it reuses a cached
	    /// register or loads the variable, and it casts operands so both share the wider type code.
	    /// It then either keeps the result cached for later statements or stores it at once. Cached
	    /// variables flagged for write-back are stored when the set ends. The register allocator
	    /// and varIDRefRegs are shared fields, so this method clears both first and must not
	    /// overlap another call.
	    /// </summary>
	    private UInt32 WriteExcutionCodeSToInst(ExcuteCodeS m_excuteCodeS, ref List<UInt32> mvcExcution)
	    {
		    Int32 OptReg = -1;
		    Int32 Opt2Reg = -1;

		    UInt32 Opt1=0;
		    UInt32 Opt2=0;

            // Starting with empty state means no register mapping leaks from the previous code
            // set. Every variable is loaded fresh in each set.
            this.CleariRegAddr();
            varIDRefRegs.m_vcIDRefReg.Clear();
		    
		    // Helpers are passed i + 1, the index of the following statement, so bNeedUseLater and
		    // the store logic look only at statements after the current one.
		    for (int i = 0; i < m_excuteCodeS.m_vcExcuteCodes.Count(); i++)
            { 
			    if(EnumExcuteCodeType.eExcu_BinaryAssign == m_excuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType)
			    {
				    UInt32 dwSrcVarID1 = m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID;
				    UInt32 dwSrcVarID2 = m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar2ID;
				    UInt32 dwOptID = m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwOptID;
				    UInt32 dwOldOptID = dwOptID;

				    Opt1 = dwSrcVarID1;
				    Opt2 = dwSrcVarID2;

				    // The type codes are first taken from the ID field. They are replaced by the
				    // cached value type when a source is already in a register, because earlier
				    // casts may have changed it.
				    Opt1 = (Opt1 & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW;
				    Opt2 = (Opt2 & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW;

                    OptReg = varIDRefRegs.GetIDRefRegIndex(dwSrcVarID1);
				    if(OptReg < 0)
				    {
					    // For operation 0x07000003, the first source is loaded with the flag set
					    // to true unless its type code is 7. All other loads here pass false.
					    if (dwOptID == 0x07000003 && Opt1 != 7)
					    {
						    LoadIDToReg(m_excuteCodeS, (Int32)i + 1, dwSrcVarID1, true, ref OptReg, ref mvcExcution);
					    }
					    else
					    {
						    LoadIDToReg(m_excuteCodeS, (Int32)i + 1, dwSrcVarID1, false, ref OptReg, ref mvcExcution);
					    }
				    }
				    else
				    {
					    Opt1 = (byte)varIDRefRegs.GetIDRefValueTypeByID(dwSrcVarID1);
				    }

				    Opt2Reg = varIDRefRegs.GetIDRefRegIndex(dwSrcVarID2);
				    if(Opt2Reg < 0)
				    {
					    LoadIDToReg(m_excuteCodeS, (Int32)i + 1, dwSrcVarID2, false, ref Opt2Reg, ref mvcExcution);
				    }
				    else
				    {
					    Opt2 = (byte)varIDRefRegs.GetIDRefValueTypeByID(dwSrcVarID2);
				    }

				    //store check and free memory
				    this.ReMoveIDRefRegsByIDNoFreeReg(dwSrcVarID1, m_excuteCodeS, (Int32)i + 1, ref mvcExcution);

				    // bNeedJump comes from GetOptCodeByID and, when it is true, forces the stored
				    // result type to eValue_s32 whatever the operand types were.
				    bool bNeedJump = false;
    				
				    UInt32 dwRetType = 0;
				    // Operation 0x07000012 is emitted as 0x07000004 with the result left in
				    // Opt2Reg. Both source mappings are dropped first, so neither source stays
				    // cached afterwards.
				    if(dwOptID == 0x07000012)
				    {
					    this.ReMoveIDRefRegsByIDNoFreeReg(dwSrcVarID2, m_excuteCodeS, (Int32)i + 1, ref mvcExcution);
					    UInt32 dwModifyOpt = 0x07000004;
					    // The lower type code is cast up to the higher one, and the result takes
					    // the higher code. For example, Opt1 3 and Opt2 7 cast OptReg from 3 to 7,
					    // and dwRetType becomes 7. The ID passed to GetOptCodeByID is the source
					    // whose type was kept.
					    if (Opt1 != Opt2)
					    {
						    if (Opt1 < Opt2)
						    {
							    CastWitdth(ref OptReg, Opt2, Opt1, ref mvcExcution);
							    bNeedJump = GetOptCodeByID(dwModifyOpt, dwSrcVarID2, OptReg, Opt2Reg, ref mvcExcution);
                                dwRetType = Opt2;
						    }
						    else
						    {
							    CastWitdth(ref Opt2Reg, Opt1, Opt2, ref mvcExcution);
							    bNeedJump = GetOptCodeByID(dwModifyOpt, dwSrcVarID1, OptReg, Opt2Reg, ref mvcExcution);
						        dwRetType = Opt1;
						    }
					    }
					    else
					    {
                            dwRetType = Opt1;
						    bNeedJump = GetOptCodeByID(dwModifyOpt, dwSrcVarID1, OptReg, Opt2Reg, ref mvcExcution);
					    }

					    UInt32 dstVarID = m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID;
                        // If the destination is read again later in this set, its register is
                        // cached under the destination ID. Otherwise it is stored to the variable
                        // at once.
                        if (bNeedUseLater(m_excuteCodeS, (Int32)(i + 1), dstVarID))
					    {
						    VarIDRegID mTgVarIDRegID = varIDRefRegs.GetVarIDRegIDByID(dstVarID);
						    if (null == mTgVarIDRegID)
						    {
							    VarIDRegID mIdRefReg = new VarIDRegID(0);
							    mIdRefReg.dwVarID = dstVarID;
							    mIdRefReg.dwRegID = Opt2Reg;
							
							    if(bNeedJump)
							    {
								    mIdRefReg.btvalType = TagValueType.eValue_s32; //pay attention
							    }
							    else
							    {
								    mIdRefReg.btvalType = (TagValueType)(byte)dwRetType; 
							    }
										
							    mIdRefReg.bNeedStm = false;

                                // The write-back rule is the same top-byte test as in
                                // MaxMinFuction: only IDs outside 0x05, 0x0B, 0x03 and 0x02 get
                                // bNeedStm set for the flush at the end of the set.
                                dstVarID &= 0xFF000000;
                                if (0x05000000 != dstVarID
                                    && 0x0B000000 != dstVarID
                                    && 0x03000000 != dstVarID
                                    && 0x02000000 != dstVarID)
                                {
                                    mIdRefReg.bNeedStm = true;
                                }

							    varIDRefRegs.AddIDRefReg(mIdRefReg);
						    }
						    else
						    {
							    mTgVarIDRegID.dwRegID = Opt2Reg;
							
							    if(bNeedJump)
							    {
								    mTgVarIDRegID.btvalType = TagValueType.eValue_s32; //pay attention
							    }
							    else
							    {
								    mTgVarIDRegID.btvalType = (TagValueType)(byte)dwRetType; 
							    }

							    mTgVarIDRegID.bNeedStm = false;
							
							    //pay attention
                                dstVarID &= 0xFF000000;
                                if (0x05000000 != dstVarID
                                    && 0x0B000000 != dstVarID
                                    && 0x03000000 != dstVarID
                                    && 0x02000000 != dstVarID)
                                {
                                    mTgVarIDRegID.bNeedStm = true;
                                }
						    }
					    }
					    else
					    {
						    // Any earlier mapping for the destination is dropped before the direct
						    // store. Otherwise the flush at the end of the set could write an
						    // older register over this value.
						    for (int n = 0; n < varIDRefRegs.m_vcIDRefReg.Count; n++)
						    {
							    if (varIDRefRegs.m_vcIDRefReg[n].dwVarID == m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID)
						        {
							        varIDRefRegs.RemoveAtIDRef(m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID);
						        }
						    }

						    this.StmRegToVar(true, m_excuteCodeS, (Int32)(i + 1), m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID, (Int32)Opt2Reg, ref mvcExcution);
					    }

					    //store check and free memory
					    this.ReMoveIDRefRegsByID(dwSrcVarID1, m_excuteCodeS, (Int32)i + 1, ref mvcExcution);
					    // Type codes 8 and 6 occupy a register pair, so both OptReg and OptReg + 1
					    // are cleared. Every other type frees one register.
					    if (Opt1 == 8 || Opt1 == 6)
					    {
						    this.ClearReg(OptReg);
						    this.ClearReg(OptReg + 1);
					    }
					    else
					    {
						    this.ClearReg(OptReg);
					    }
				    }
				    else
				    {
					    // This is the same widening rule as above, but the result stays in OptReg
					    // for all other operations.
					    if (Opt1 != Opt2)
					    {
						    if (Opt1 < Opt2)
						    {
							    CastWitdth(ref OptReg, Opt2, Opt1, ref mvcExcution);
							    bNeedJump = GetOptCodeByID(dwOptID, dwSrcVarID2, OptReg, Opt2Reg, ref mvcExcution);
                                dwRetType = Opt2;

						    }
						    else
						    {
							    CastWitdth(ref Opt2Reg, Opt1, Opt2, ref mvcExcution);
							    bNeedJump = GetOptCodeByID(dwOptID, dwSrcVarID1, OptReg, Opt2Reg, ref mvcExcution);
                                dwRetType = Opt1;
                                
						    }
					    }
                        else if (dwOptID == 0x07000003 && Opt1 != 7 && Opt1 != 6 && Opt1 != 8)
					    {
						    // For operation 0x07000003 on same-typed operands other than 7, 6 or
						    // 8, the operation runs on a copy in a newly taken register and the
						    // original register is cleared. OptReg then refers to the copy.
						    int temReg = -1;
						    GetReg(true, ref temReg, ref mvcExcution);
						    MoveRegTo2Reg(OptReg, temReg, ref mvcExcution);
						    ClearReg(OptReg);
						    OptReg = temReg;

                            dwRetType = Opt1;
						    bNeedJump = GetOptCodeByID(dwOptID, dwSrcVarID1, OptReg, Opt2Reg, ref mvcExcution);
					    }
					    else
					    {
                            dwRetType = Opt1;
						    bNeedJump = GetOptCodeByID(dwOptID, dwSrcVarID1, OptReg, Opt2Reg, ref mvcExcution);
					    }

					    UInt32 dstVarID = m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID;

                        // The result cache and write-back rules match the 0x07000012 path, except
                        // that the register recorded is OptReg.
                        if (bNeedUseLater(m_excuteCodeS, (Int32)(i + 1), dstVarID))
					    {
						    VarIDRegID mTgVarIDRegID = varIDRefRegs.GetVarIDRegIDByID(dstVarID);
						    if (null == mTgVarIDRegID)
						    {
							    VarIDRegID mIdRefReg = new VarIDRegID(0);
							    mIdRefReg.dwVarID = dstVarID;
							    mIdRefReg.dwRegID = OptReg;
							
							    if(bNeedJump)
							    {
								    mIdRefReg.btvalType = TagValueType.eValue_s32; //pay attention
							    }
							    else
							    {
								    mIdRefReg.btvalType = (TagValueType)(byte)dwRetType; 
							    }
										
							    mIdRefReg.bNeedStm = false;

							    dstVarID &= 0xFF000000;
                                if (0x05000000 != dstVarID
                                    && 0x0B000000 != dstVarID
                                    && 0x03000000 != dstVarID
                                    && 0x02000000 != dstVarID)
                                {
                                    mIdRefReg.bNeedStm = true;
                                }

							    varIDRefRegs.AddIDRefReg(mIdRefReg);
						    }
						    else
						    {
							    mTgVarIDRegID.dwRegID = OptReg;
							
							    if(bNeedJump)
							    {
								    mTgVarIDRegID.btvalType = TagValueType.eValue_s32; //pay attention
							    }
							    else
							    {
								    mTgVarIDRegID.btvalType = (TagValueType)(byte)dwRetType; 
							    }

							    mTgVarIDRegID.bNeedStm = false;

							    //pay attention
							    dstVarID &= 0xFF000000;
                                if (0x05000000 != dstVarID
                                    && 0x0B000000 != dstVarID
                                    && 0x03000000 != dstVarID
                                    && 0x02000000 != dstVarID)
                                {
                                    mTgVarIDRegID.bNeedStm = true;
                                }
						    }
					    }
					    else
					    {
						    for (int n = 0; n < varIDRefRegs.m_vcIDRefReg.Count; n++)
						    {
							    if (varIDRefRegs.m_vcIDRefReg[n].dwVarID == m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID)
							    {
								    varIDRefRegs.RemoveAtIDRef(m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID);
							    }
						    }

						    this.StmRegToVar(true, m_excuteCodeS, (Int32)(i + 1), m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID, OptReg, ref mvcExcution);
                        }
					    
					    // After the operation, the second source is released unless both types
					    // matched and it is still needed later. Operation 0x07000004 on non-paired
					    // types always releases it.
					    if(Opt1 == Opt2)
					    {
						    if (dwOptID == 0x07000004 && Opt1 != 7 && Opt1 != 6 && Opt1 != 8)
						    {
							    this.ReMoveIDRefRegsByID(dwSrcVarID2, m_excuteCodeS, (Int32)i + 1, ref mvcExcution);
							    if (Opt2 == 8 || Opt2 == 6)
							    {
								    this.ClearReg(Opt2Reg);
								    this.ClearReg(Opt2Reg + 1);
							    }
							    else
							    {
								    this.ClearReg(Opt2Reg);
							    }
						    }
						    else
						    {
							    // A second source that is still needed stays mapped to Opt2Reg
							    // with its own type. New entries are created with bNeedStm false,
							    // so reading a source never causes it to be stored back.
							    if(bNeedUseLater(m_excuteCodeS, (Int32)(i + 1), dwSrcVarID2))
							    {
								    VarIDRegID mTgVarIDRegID = varIDRefRegs.GetVarIDRegIDByID(dwSrcVarID2);
                                    if (null == mTgVarIDRegID)
								    {
									    VarIDRegID mIdRefReg = new VarIDRegID(0);
									    mIdRefReg.dwVarID = dwSrcVarID2;
									    mIdRefReg.btvalType = (TagValueType)(byte)Opt2; 
									    mIdRefReg.dwRegID = Opt2Reg;
									    mIdRefReg.bNeedStm = false;
									    varIDRefRegs.AddIDRefReg(mIdRefReg);
								    }
								    else
								    {
									    mTgVarIDRegID.btvalType = (TagValueType)(byte)Opt2; 
									    mTgVarIDRegID.dwRegID = Opt2Reg;
								    }
							    }
							    else
							    {
								    this.ReMoveIDRefRegsByID(dwSrcVarID2, m_excuteCodeS, (Int32)i + 1, ref mvcExcution);
								    if (Opt2 == 8 || Opt2 == 6)
								    {
									    this.ClearReg(Opt2Reg);
									    this.ClearReg(Opt2Reg + 1);
								    }
								    else
								    {
									    this.ClearReg(Opt2Reg);
								    }
							    }
						    }
					    }
					    else //store check and free memory
					    {
						    // When the types differed, the second source may have been cast in
						    // place, so its register is always released rather than cached.
						    this.ReMoveIDRefRegsByID(dwSrcVarID2, m_excuteCodeS, (Int32)i + 1, ref mvcExcution);
						    if (Opt2 == 8 || Opt2 == 6)
						    {
							    this.ClearReg(Opt2Reg);
							    this.ClearReg(Opt2Reg + 1);
						    }
						    else
						    {
							    this.ClearReg(Opt2Reg);
						    }
					    }
				    }
			    }
			    else if (EnumExcuteCodeType.eExcu_Assign == m_excuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType)
			    {
				    // For a plain assignment, the source is converted to the destination's type
				    // code, then cached or stored exactly like a binary result.
				    UInt32 dwSrcVar1ID = m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID;
				    UInt32 dwDstVarID = m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID;
                    // Here Opt1 holds the destination type and Opt2 the source type, the reverse
                    // of the binary case. Only Opt2 is replaced by a cached value type.
                    Opt1 = dwDstVarID;
				    Opt2 = dwSrcVar1ID;

				    Opt1 = (Opt1 & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW;
				    Opt2 = (Opt2 & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW;

				    OptReg = varIDRefRegs.GetIDRefRegIndex(dwSrcVar1ID);
				    if(OptReg < 0)
				    {
					    LoadIDToReg(m_excuteCodeS, (Int32)i + 1, dwSrcVar1ID, false, ref OptReg, ref mvcExcution);
				    }
				    else
				    {
					    Opt2 = (byte)varIDRefRegs.GetIDRefValueTypeByID(dwSrcVar1ID);
				    }

				    //store check and free memory
				    this.ReMoveIDRefRegsByID(dwSrcVar1ID, m_excuteCodeS, (Int32)i + 1, ref mvcExcution);
				    // The cast goes from the source type to the destination type. For example, a
				    // source of type 3 assigned to a destination of type 7 calls CastWitdth(ref
				    // OptReg, 7, 3).
				    if(Opt1 != Opt2)
				    {
					    //类型转换
					    CastWitdth(ref OptReg, Opt1, Opt2, ref mvcExcution);
				    }

			       
				    if(bNeedUseLater(m_excuteCodeS, (Int32)i + 1, dwDstVarID))
				    {
					    VarIDRegID mTgVarIDRegID = varIDRefRegs.GetVarIDRegIDByID(dwDstVarID);
					    if(null == mTgVarIDRegID)
					    {
						    VarIDRegID mIdRefReg = new VarIDRegID(0);
						    mIdRefReg.dwVarID = dwDstVarID;
						    mIdRefReg.dwRegID = OptReg;
						    mIdRefReg.bNeedStm = false;
						    mIdRefReg.btvalType = (TagValueType)(byte)Opt1; 
						
						    dwDstVarID &= 0xFF000000;
                            if (0x05000000 != dwDstVarID
                                && 0x0B000000 != dwDstVarID
                                && 0x03000000 != dwDstVarID
                                && 0x02000000 != dwDstVarID)
                            {
                                mIdRefReg.bNeedStm = true;
                            }

						    varIDRefRegs.AddIDRefReg(mIdRefReg);
					    }
					    else
					    {
						    mTgVarIDRegID.dwRegID = OptReg;
						    mTgVarIDRegID.bNeedStm = false;
						    mTgVarIDRegID.btvalType = (TagValueType)(byte)Opt1;

						    //pay attention
						    dwDstVarID &= 0xFF000000;
                            if (0x05000000 != dwDstVarID
                                && 0x0B000000 != dwDstVarID
                                && 0x03000000 != dwDstVarID
                                && 0x02000000 != dwDstVarID)
                            {
                                mTgVarIDRegID.bNeedStm = true;
                            }
					    }
				    }
				    else
				    {
					    for (int n = 0; n < varIDRefRegs.m_vcIDRefReg.Count; n++)
				        {
					        if (varIDRefRegs.m_vcIDRefReg[n].dwVarID == m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID)
					        {
						        varIDRefRegs.RemoveAtIDRef(m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID);
					        }
				        }

				        this.StmRegToVar(true, m_excuteCodeS, (Int32)i + 1, m_excuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID, OptReg, ref mvcExcution);
				        // The destination's type decides how many registers to clear, because
				        // OptReg now holds a value of that type.
				        if (Opt1 == 8 || Opt1 == 6)
				        {
					        this.ClearReg(OptReg);
					        this.ClearReg(OptReg + 1);
				        }
				        else
				        {
					        this.ClearReg(OptReg);
				        }
				    }
			    }
                else if (EnumExcuteCodeType.eExcu_Function == m_excuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType)
                {
                    // Function statements get the same i + 1 look-ahead index as assignments.
                    CallFunction(m_excuteCodeS, (Int32)i + 1, m_excuteCodeS.m_vcExcuteCodes[i].m_hFunDemo, ref mvcExcution);
                }
            }

		    // Every mapping still present at the end of the set is either stored (when bNeedStm is
		    // set) or just discarded, so varIDRefRegs is empty when the method returns. The
		    // look-ahead index 0 is passed because no statements follow.
		    for (int i = varIDRefRegs.m_vcIDRefReg.Count - 1; i >= 0; i--)
			{
				if (varIDRefRegs.m_vcIDRefReg[i].bNeedStm)
				{
					//stm reg to var
					StmRegToVar(false, m_excuteCodeS, (Int32)0, varIDRefRegs.m_vcIDRefReg[i].dwVarID, (Int32)varIDRefRegs.m_vcIDRefReg[i].dwRegID, ref mvcExcution);
				}

                // Entries are visited from the end, so removing each one does not shift the
                // entries still to be visited.
                varIDRefRegs.RemoveAtIDRef(varIDRefRegs.m_vcIDRefReg[i].dwVarID);
            }
  
		    return 0;
 	    }

	    /// <summary>
	    /// Builds the full instruction stream for all code sets. Two opening mask words come first,
	    /// then each set's words, then two closing mask words. It resets registers 0 to 27, writes
	    /// every word to the stream, and checks that the written byte count matches. It returns the
	    /// starting global address (m_dwGlbalID × 4) and advances m_dwGlbalID by the number of
	    /// 4-byte words written. It returns 0 when the byte count check fails.
	    /// </summary>
	    private UInt32 WriteExcutionsListToInsts(ExcuteCodeSList m_excuteCodeSList, ref BinaryWriter binStreamA1)
	    {
		    Int32 nListSize = 0;

		    UInt32 dwIDLen=0;

		    List<UInt32> vcInstructions = new List<UInt32>();

		    UInt32 dwOne = 0;

		    UInt32 dwRegMask= 0;

		    UInt32 dwInstruction = 0;
		    
		    long l_lPosBegin = binStreamA1.BaseStream.Position;

		    // The loop gives 0x3FFF (bits 0 to 13). Adding 0x1400000 makes the first word
		    // 0xDC000000 | 0x3A0000 | 0x1403FFF = 0xDD7A3FFF.
		    for(int i = 0; i < 14; i++)
		    {
			    dwRegMask |= (UInt32)(1 << i);
		    }
    	
		    dwRegMask |= (UInt32)0x1400000;

		    dwOne = 0xDC000000 | 0x3A0000 | dwRegMask;

		    vcInstructions.Add(dwOne);

		    dwRegMask = 0;
		    dwOne = 0;

		    for (int i = 0; i < 14; i++)
		    {
			    dwRegMask |= (UInt32)(1 << i);
		    }

		    // The second opening word uses 0x3FFF | 0x4000 = 0x7FFF, which gives 0xDC3A7FFF.
		    dwRegMask |= (UInt32)0x4000;
		    dwOne = 0xDC000000 | 0x3A0000 | dwRegMask;
		    vcInstructions.Add(dwOne);

		    List<UInt32> mvcExcutionInstr = new List<UInt32>();
            // One buffer is cleared and reused for each code set. Sets are appended in list order,
            // and each starts with fresh register state inside WriteExcutionCodeSToInst.
            for (int i = 0; i < m_excuteCodeSList.m_vcExcuteCodeSList.Count(); i++)
            {
			    mvcExcutionInstr.Clear();
			    this.WriteExcutionCodeSToInst(m_excuteCodeSList.m_vcExcuteCodeSList[i], ref mvcExcutionInstr);
                for (int j = 0; j < mvcExcutionInstr.Count(); j++)
                {
				    dwInstruction = mvcExcutionInstr[j];
				    vcInstructions.Add(dwInstruction);
			    }
		    }

		    dwRegMask = 0;
		    dwOne = 0;

		    for (int i = 0; i < 14; i++)
		    {
			    dwRegMask |= (UInt32)(1 << i);
		    }
    	
		    // The closing words mirror the opening pair in reverse order: 0xD83A7FFF first, then
		    // the 0x2400000 variant.
		    dwRegMask |= (UInt32)0x4000;
		    dwOne = 0xD8000000 | 0x3A0000 | dwRegMask;
		    vcInstructions.Add(dwOne);

		    dwRegMask = 0;
		    dwOne = 0;

		    for (int i = 0; i < 14; i++)
		    {
			    dwRegMask |= (UInt32)(1 << i);
		    }
    	
		    dwRegMask |= (UInt32)0x2400000;
		    // 0x3FFF | 0x2400000 makes this word 0xD8000000 | 0x3A0000 | 0x2403FFF = 0xDA7A3FFF.
		    dwOne = 0xD8000000 | 0x3A0000 | dwRegMask;
		    vcInstructions.Add(dwOne);

		    // Registers 0 to 27 are cleared, so the next build starts with no register marked in
		    // use.
		    for (int i = 0; i < 28; i++)
		    {
			    this.ClearReg(i);
		    }       

		    nListSize = vcInstructions.Count;
		    // BinaryWriter writes each UInt32 as four little-endian bytes, so dwIDLen grows by 4
		    // per word and should equal the stream's advance.
		    for (int i = 0; i < nListSize; i++)
		    {
			    binStreamA1.Write(vcInstructions[i]);
			    dwIDLen += sizeof(UInt32);
		    }

		    UInt32 dwPosEnd = (UInt32)(binStreamA1.BaseStream.Position - l_lPosBegin);
		    // A length mismatch stops the build. The message is shown and 0 is returned in place
		    // of an address.
		    if(dwPosEnd != dwIDLen)
		    {
			    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstrutionDataLenNotMatch));
			    return 0; //一定要存储成功，否则退出编译
		    }

		    /*打印出步骤片段*/
		    String strLog = "";

		    strLog = "StepExcution: ";
		    WriteMessage(strLog);
		    // The decoded listing goes to the message log after the bytes are written, starting at
		    // index 0 of the assembled list.
		    this.DecodeInstructions(vcInstructions, 0);

		    // The address returned is computed before m_dwGlbalID is advanced, so it points at the
		    // start of this block. For example, m_dwGlbalID 100 with 12 words written returns 400
		    // and leaves m_dwGlbalID at 112.
		    UInt32 dwGlbalID = mainForm.m_dwGlbalID * 4;
		    UInt32 dwAddrOffset = dwPosEnd / 4;
		    // A length that is not a multiple of 4 is rounded up by zero padding. For example, 10
		    // bytes give an offset of 3 words and 2 padding bytes.
		    if(dwPosEnd % 4 != 0)
		    {
			    dwAddrOffset++;
			    UInt32 dwLen = dwAddrOffset * 4 - dwPosEnd;
			    for(int i = 0; i < dwLen; i++)
			    {
				    binStreamA1.Write((byte)0);
			    }
		    }

		    mainForm.m_dwGlbalID += dwAddrOffset;
		    return dwGlbalID;
    	
	    }
    }
}
