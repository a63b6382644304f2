/*
 * Parses a sectioned binary step file from a byte array. The header's CRC and section index are
 * checked first, then the sections are read in a fixed order through the Read* helpers. It ends by
 * decoding the step list into StepInfoTS, which ReadStepFileData pushes into the control's DBC
 * fields and mainForm before building the editor. Each helper expects the stream to be positioned
 * at its section start already and verifies that first. Further methods rewrite legacy
 * stop-condition comparisons, reject steps whose reference IDs fall below 0x10000, and resolve
 * record and NG parameter IDs to names through mainForm lookups keyed on the ID's top byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /******************************************************************/
        //读取BuildTest步骤代码
        private bool readCodeFile(ref byte[] pData, ref StepInfoTS stepInfos)
        {
            // Reads the buffer as sections whose start offsets come from the header index. It
            // returns false on the first failure, usually after showing a message, and true once
            // the step data section has been decoded into stepInfos. The MemoryStream wraps pData
            // itself, so the zeroing below is seen by later reads and by the caller's array.
            System.IO.Stream readStatement = new System.IO.MemoryStream(pData);
            System.IO.BinaryReader binFileStream = new System.IO.BinaryReader(readStatement);
            // Starting value only; it is replaced from the header before any version-dependent
            // decode uses it.
            EnumVerSWJ nVersion = EnumVerSWJ.eVerSWJ_9_0_1;

            string strError = "";
            // Fills the shared mFileProsAndIndex field with the header: file length, CRC, version,
            // section count and image offset are all used below.
            mFileProsAndIndex.Decode(binFileStream, ref strError);
            int nCrcZero = 0;
            // The stored CRC is copied out before the four bytes at offset NEW_COL_OPTION in pData
            // are overwritten with zero. The checksum is then computed over the buffer with that
            // slot zeroed, so the check passes only if dwCRC32 was computed over the same bytes
            // with that slot zeroed.
            uint dwCRC32 = mFileProsAndIndex.dwCRC32;
            byte[] crcdata = new byte[4];
            crcdata = BitConverter.GetBytes(nCrcZero);
            crcdata.CopyTo(pData, NEW_COL_OPTION);

            // Guards the CRC call. dwFileLen is the number of bytes hashed, so a length larger
            // than the buffer is rejected with the same CRC message before any read past its end.
            if (mFileProsAndIndex.dwFileLen > pData.Length)
            {
                System.Windows.Forms.MessageBox.Show("CRC Error!");
                return false;
            }
            CRC32Cls crc = new CRC32Cls();
            // Hashes only the first dwFileLen bytes; bytes in pData beyond that length are not
            // covered by the check.
            uint crc32 = (uint)crc.GetCRC32Str(pData, (int)mFileProsAndIndex.dwFileLen);
            if (dwCRC32 != crc32)
            {
                System.Windows.Forms.MessageBox.Show("CRC Error!");
                return false;
            }
            // Headers with a version below 9_1_0 are remapped by section count: ten or more
            // sections select eVerSWJ_9_1_4_1, fewer select eVerSWJ_9_1_3_3. The resulting
            // nVersion is passed to the CV and stop-condition decoders and selects the section
            // layout at the end of the method.
            nVersion = (EnumVerSWJ)mFileProsAndIndex.dwVersion;
            if (nVersion < EnumVerSWJ.eVerSWJ_9_1_0)
            {
                if (mFileProsAndIndex.dwSectionCnt >= 10)
                {
                    nVersion = EnumVerSWJ.eVerSWJ_9_1_4_1;
                }
                else
                {
                    nVersion = EnumVerSWJ.eVerSWJ_9_1_3_3;
                }
            }

            // Start and size per section, indexed by section number. The fixed capacity
            // NEW_COL_INIT_STEP caps how many index entries can be read, so a larger dwSectionCnt
            // is refused before the loop. Entries past dwSectionCnt stay zero.
            long[] nSectionStartPos = new long[NEW_COL_INIT_STEP];
            long[] nSectionSize = new long[NEW_COL_INIT_STEP];
            if (mFileProsAndIndex.dwSectionCnt > nSectionStartPos.Length)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex));
                return false;
            }
            // Index entries follow the header and are decoded in turn. A start offset past the end
            // of the buffer fails the load; for example, a 4096-byte buffer with a section
            // starting at 5000 is rejected.
            for (int nIndex = 0; nIndex < mFileProsAndIndex.dwSectionCnt; ++nIndex) //读文件各段信息
            {
                mFileProsAndIndex.sectionIndex[nIndex].Decode(binFileStream, ref strError);
                nSectionStartPos[nIndex] = (long)mFileProsAndIndex.sectionIndex[nIndex].dwSectionStartPos;
                nSectionSize[nIndex] = (long)mFileProsAndIndex.sectionIndex[nIndex].dwSectionSize;
                if (nSectionStartPos[nIndex] > binFileStream.BaseStream.Length)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex));
                    return false;
                }
            }
            // Section 0 holds the shared assist data and is decoded first, straight into
            // mStepComAssistData.
            binFileStream.BaseStream.Seek(nSectionStartPos[0], System.IO.SeekOrigin.Begin);
            mStepComAssistData.Decode(binFileStream, ref strError);
            //record
            binFileStream.BaseStream.Seek(nSectionStartPos[3], System.IO.SeekOrigin.Begin);
            // Each helper receives the stream already seeked to its section and re-checks that
            // position, so the Seek before the call and the index entry must agree. Sections are
            // visited in the order 3, 4, optionally 10, then 5, 7, and 8 or 9.
            if (!ReadRecordFileData(nSectionStartPos, binFileStream, ref strError))
            {
                MessageBox.Show(strError);
                return false;
            }
            //rt
            binFileStream.BaseStream.Seek(nSectionStartPos[4], System.IO.SeekOrigin.Begin);
            if (!ReadRTFileData(nSectionStartPos, binFileStream, ref strError))
            {
                MessageBox.Show(strError);
                return false;
            }
            //sim
            if (mFileProsAndIndex.dwSectionCnt > 10)
            {
                // Section 10 is read only when more than ten sections are listed, since index 10
                // is the eleventh entry. With ten or fewer, m_fSIMData and m_nSimPotsCnt are not
                // touched here.
                binFileStream.BaseStream.Seek(nSectionStartPos[10], System.IO.SeekOrigin.Begin);
                if (!ReadSIMFileData(nSectionStartPos, nSectionSize, binFileStream, ref strError))
                {
                    MessageBox.Show(strError);
                    return false;
                }
            }

            //detail
            long nPos = binFileStream.BaseStream.Position;
            binFileStream.BaseStream.Seek(nSectionStartPos[5], System.IO.SeekOrigin.Begin);
            //check file pos is valid
            if (binFileStream.BaseStream.Position != nSectionStartPos[5])
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex));
                return false;
            }
            // Header of the detail section: the step count, then three 32-bit words that are read
            // past, 16 bytes in total.
            uint dwStepCnt = 0;
            dwStepCnt = binFileStream.ReadUInt32();
            binFileStream.ReadUInt32();
            binFileStream.ReadUInt32();
            binFileStream.ReadUInt32();
            // Rejects a step count larger than the number of bytes left after the header.
            if (dwStepCnt > binFileStream.BaseStream.Length - binFileStream.BaseStream.Position)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex));
                return false;
            }
            // All step tips are read first, back to back. Each tip gives a step's expected start
            // offset and size, which the loop below checks against the stream while it reads the
            // step bodies that follow the tips.
            List<StepLineTips> vcStepLineTips = new List<StepLineTips>();
            for (int j = 0; j < dwStepCnt; j++)
            {
                StepLineTips stepLineTips = new StepLineTips();
                stepLineTips.Decode(binFileStream, ref strError);
                vcStepLineTips.Add(stepLineTips);
            }
            long nCurPos = 0;
            long nDetailPos = 0;
            for (int k = 0; k < dwStepCnt; k++)
            {
                StepInfoExcute pStep = new StepInfoExcute();
                nCurPos = binFileStream.BaseStream.Position;
                // A step body must begin exactly where its tip says. Since the stream returns to
                // nDetailPos after each step, step bodies must be stored contiguously and in tip
                // order.
                if (vcStepLineTips[k].dwStepStartPos != nCurPos)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex));
                    return false;
                }

                uint dwStepEndPos = 0;
                // The cast keeps only the low 16 bits of dwStepSize. For example, a size of 24
                // means three 8-byte ID entries.
                dwStepEndPos = (ushort)vcStepLineTips[k].dwStepSize;
                // Reads 8-byte IDRefValueID entries until exactly dwStepEndPos bytes of this step
                // have been consumed. Because the test is exact equality, the size must be a
                // multiple of 8 for this test to end the loop. Any decode that does not return 8
                // aborts the load.
                while (true)
                {
                    if (dwStepEndPos == binFileStream.BaseStream.Position - nCurPos)
                    {
                        break;
                    }
                    IDRefValueID IDRefValueID0 = new IDRefValueID();
                    if (IDRefValueID0.Decode(binFileStream) != 8)
                    {
                        MessageBox.Show("Read-IDRefValueID-Error!!!");
                        return false;
                    }
                    pStep.m_hIDRefValueIDs.m_vcIDRefValueID.Add(IDRefValueID0);
                }

                // Position after this step's ID list. The dispatch below seeks elsewhere in the
                // buffer for each ID, and the Seek at the bottom returns here so the next step's
                // start check holds.
                nDetailPos = binFileStream.BaseStream.Position;
                // Next free slot in the step's stop-condition array; it advances once per
                // 0x20000000 entry across all IDs of this step.
                int nLimitCnt = 0;
                uint dwVarType = 0;
                uint dwPosIndex = 0;
                uint dwChkValue = 0;
                uint dwTmpValue = 0;
                for (int i = 0; i < pStep.m_hIDRefValueIDs.m_vcIDRefValueID.Count; i++)
                {
                    IDRefValueID pIDRefValueIDs = pStep.m_hIDRefValueIDs.m_vcIDRefValueID[i];
                    // Three views of one ID: the top 12 bits select the case, the top 8 bits are
                    // checked in the default case, and the low 20 bits count 4-byte units from the
                    // image offset. For example, 0x20300005 selects case 0x20300000 with
                    // dwPosIndex = 5 * 4 - nImageOffset = 20 - nImageOffset.
                    dwChkValue = pIDRefValueIDs.dwValID;
                    dwVarType = pIDRefValueIDs.dwValID;
                    dwTmpValue = pIDRefValueIDs.dwValID;
                    dwChkValue &= 0xFFF00000;
                    dwTmpValue &= 0xFF000000;
                    dwPosIndex = ((dwVarType & 0xFFFFF) * 4) - mFileProsAndIndex.nImageOffset;
                    // Each matched case seeks to dwPosIndex and decodes the referenced record from
                    // there. continue and break both move on to the next ID, since nothing follows
                    // the switch in the loop body.
                    switch (dwChkValue)
                    {
                        // IDs with this 12-bit prefix are passed over without reading anything.
                        case 0x0C000000: //DCR Param
                            {
                                //skip this one
                                continue;
                            }
                        case 0x20200000://StDCRPrm_ExCode
                            {
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                st_DCRPrm_ExCode stBtDCRParam = new st_DCRPrm_ExCode(0);
                                stBtDCRParam.Decode((byte)EnumStepType.stDCR,binFileStream, ref strError);
                                continue;
                            }
                        case 0x20100000://StPulsePrmExCode
                            {
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                st_PulsePrmExCode stBtPulsePrm = new st_PulsePrmExCode(16);
                                stBtPulsePrm.Decode(binFileStream);
                                continue;
                            }
                        case 0x20300000: //RecordDetailSetStSave
                            {
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                uint dwSize = 0;
                                // The referenced block is a 32-bit count followed by that many
                                // RecordDetailStSave entries, decoded one after another.
                                dwSize = binFileStream.ReadUInt32();
                                RecordDetailSetStSaveS recordDetailSetStSaveS = new RecordDetailSetStSaveS();
                                for (int j = 0; j < dwSize; j++)
                                {
                                    RecordDetailStSave recordDetailStSave = new RecordDetailStSave();
                                    recordDetailStSave.Decode(binFileStream, ref strError);
                                    recordDetailSetStSaveS.m_vcRecordDetailSetStSaves.Add(recordDetailStSave);
                                }
                                continue;
                            }
                        case 0x20400000://StMsgSubPackTSave
                            {
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                WavyS_Excode stMsgSubPackTSave = new WavyS_Excode();
                                stMsgSubPackTSave.Decode(binFileStream, ref strError);
                                continue;
                            }
                        case 0x20500000://StWavyS_Save
                            {
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                WavyS_Excode stStWavyS_Save = new WavyS_Excode();
                                stStWavyS_Save.Decode(binFileStream, ref strError);
                                continue;
                            }
                        case 0x20700000://st_SIMSetting
                            {
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                SIMFile st_SIMSetting = new SIMFile();
                                st_SIMSetting.Decode(binFileStream, ref strError);
                                break;
                            }
                        case 0x20900000://StCVpram
                            {
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                st_CVPrm stCVpram = new st_CVPrm((int)enumSizeS.SIZE256);
                                // st_CVPrm and StopCondParamDemo take nVersion, so the version
                                // remap near the top changes how these records are read.
                                stCVpram.Decode(binFileStream, nVersion, ref strError);
                                continue;
                            }
                        case 0x20A00000: //st_ChamberParam
                            {
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                stChamberParam st_ChamberParam0;
                                st_ChamberParam0 = new stChamberParam();
                                st_ChamberParam0.Decode(binFileStream, ref strError);
                                continue;
                            }
                        case 0x20000000:
                            {
                                //条件参数 - 需要直接提取
                                //此处加载条件列表
                                binFileStream.BaseStream.Seek(dwPosIndex, System.IO.SeekOrigin.Begin);
                                //由原来的读nSIZEARRAY_STK = 10,改为读1.
                                for (int j = 0; j < 1; j++)
                                {
                                    // Reads a single StopCondParamDemo at the referenced offset
                                    // and stores it in the next free slot. A step with three such
                                    // IDs fills slots 0, 1 and 2.
                                    StopCondParamDemo endParam0 = new StopCondParamDemo();
                                    endParam0.Decode(binFileStream, nVersion, ref strError);
                                    pStep.m_hStopCondParamsDemo.m_vcStopCondParamDemo[nLimitCnt++] = endParam0;
                                }
                                continue;
                            }
                        default:
                            {
                                // IDs whose top byte is 0x01 or 0x06 are accepted without any
                                // decode. Any other unmatched prefix raises a Trace.Assert
                                // failure.
                                if (0x01000000 != dwTmpValue && 0x06000000 != dwTmpValue)
                                {
                                    System.Diagnostics.Trace.Assert(false, "Error Type!! ");
                                }
                                break;
                            }
                    }
                }

                // Restores the position after this step's ID list so the next step's start-offset
                // check compares against the right place.
                binFileStream.BaseStream.Seek(nDetailPos, System.IO.SeekOrigin.Begin);
            }

            //dbc
            binFileStream.BaseStream.Seek(nSectionStartPos[7], System.IO.SeekOrigin.Begin);
            // The position for section 7 is set explicitly because the step loop leaves the stream
            // just after the last step's ID list.
            if (!ReadDBCData(nSectionStartPos, binFileStream, ref strError, false))
            {
                MessageBox.Show(strError);
                return false;
            }

            // Version-dependent layout: from 9_1_0 on, section 8 holds NG parameters and step data
            // moves to section 9. Older files keep step data in section 8 and have no NG section.
            if (nVersion >= EnumVerSWJ.eVerSWJ_9_1_0)
            {
                //ngpramdata
                binFileStream.BaseStream.Seek(nSectionStartPos[8], System.IO.SeekOrigin.Begin);
                if (!ReadNGParamData(nSectionStartPos, binFileStream, ref strError, false))
                {
                    MessageBox.Show(strError);
                    return false;
                }
                //stepdata
                binFileStream.BaseStream.Seek(nSectionStartPos[9], System.IO.SeekOrigin.Begin);
                //check file pos is valid
                if (binFileStream.BaseStream.Position != nSectionStartPos[9])
                {
                    // Returns false with only strError set; no message is shown on this path or on
                    // the matching one below.
                    strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                    return false;
                }
                // On success ReadStepFileData also fills the DBC fields and builds the editor, so
                // a true result here means the control has been refreshed from stepInfos.
                if (!ReadStepFileData(nSectionStartPos, ref stepInfos, binFileStream, ref strError))
                {
                    MessageBox.Show(strError);
                    return false;
                }
            }
            else
            {
                binFileStream.BaseStream.Seek(nSectionStartPos[8], System.IO.SeekOrigin.Begin);
                //check file pos is valid
                if (binFileStream.BaseStream.Position != nSectionStartPos[8])
                {
                    strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                    return false;
                }
                if (!ReadStepFileData(nSectionStartPos, ref stepInfos, binFileStream, ref strError))
                {
                    MessageBox.Show(strError);
                    return false;
                }
            }

            readStatement.Close();
            binFileStream.Close();

            return true;
        }

        /// <summary>
        /// Record section layout: a 32-bit count followed by that many 32-bit channel IDs. Negative
        /// counts are rejected, and the count is bounded by the remaining bytes divided by 4; for
        /// example, 40 bytes left allows at most 10 IDs.
        /// </summary>
        private bool ReadRecordFileData(long[] nSectionStartPos, System.IO.BinaryReader binStream, ref string strError)
        {
            int nCount = 0;
            long nPos = binStream.BaseStream.Position;
            //check file pos is valid
            if (binStream.BaseStream.Position != nSectionStartPos[3])
            {
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                return false;
            }
            nCount = binStream.ReadInt32();
            if (nCount < 0 || nCount > (binStream.BaseStream.Length - binStream.BaseStream.Position) / 4)
            {
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                return false;
            }
            List<uint> vcChannelMap = new List<uint>();
            for (int i = 0; i < nCount; i++)
            {
                uint dwID = binStream.ReadUInt32();
                vcChannelMap.Add(dwID);
            }
            return true;
        }
        /// <summary>
        /// Reads the simulation section as raw floats into m_fSIMData and records how many were
        /// read in m_nSimPotsCnt. The count is zeroed first, so a failed position check leaves it
        /// at zero.
        /// </summary>
        private bool ReadSIMFileData(long[] nSectionStartPos, long[] nSectionSize, System.IO.BinaryReader binStream, ref string strError)
        {
            m_nSimPotsCnt = 0;
            int nCount = 0;
            long nPos = binStream.BaseStream.Position;
            //check file pos is valid
            if (binStream.BaseStream.Position != nSectionStartPos[10])
            {
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                return false;
            }
            // The point count comes from the section size, not from a stored count: 4 bytes per
            // float, any remainder ignored, capped at nMaxPointCnt. A 4002-byte section gives 1000
            // points; if nMaxPointCnt were 512, only 512 would be read.
            nCount = (int)(nSectionSize[10] / 4L);
            // The buffer is cleared up to nMaxPointCnt before filling, so entries past the new
            // count read as zero.
            Array.Clear(m_fSIMData, 0, nMaxPointCnt);
            if (nCount > nMaxPointCnt)
            {
                nCount = nMaxPointCnt;
            }
            m_nSimPotsCnt = nCount;
            for (int i = 0; i < nCount; i++)
            {
                float fData = binStream.ReadSingle();
                m_fSIMData[i] = fData;

            }

            return true;
        }

        /// <summary>
        /// Same layout and bounds as the record section, read from section 4: a non-negative 32-bit
        /// count of at most a quarter of the remaining bytes, then that many 32-bit IDs.
        /// </summary>
        private bool ReadRTFileData(long[] nSectionStartPos, System.IO.BinaryReader binStream, ref string strError)
        {
            int nCount = 0;
            long nPos = binStream.BaseStream.Position;
            //check file pos is valid
            if (binStream.BaseStream.Position != nSectionStartPos[4])
            {
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                return false;
            }
            List<uint> vcChannelMap = new List<uint>();
            nCount = binStream.ReadInt32();
            if (nCount < 0 || nCount > (binStream.BaseStream.Length - binStream.BaseStream.Position) / 4)
            {
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                return false;
            }

            for (int i = 0; i < nCount; i++)
            {
                uint dwID = binStream.ReadUInt32();
                vcChannelMap.Add(dwID);
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the leading 32-bit tag equals NBTDefines.STEP_STRUCT_TYTE90 and
        /// testInfo.Decode reports a nonzero length. For that tag it reads a channel count, sets
        /// bStdFileType to false and skips 128 reserved bytes before decoding. For any other tag
        /// only 4 bytes are consumed and bStdFileType is left as passed in.
        /// </summary>
        private bool ReadTestInfo(ref bool bStdFileType, ref TestInfo testInfo, System.IO.BinaryReader binStream, ref string strError)
        {
            bool bCurType = true;
            bool bFlag = false;

            int dwCheckHead = binStream.ReadInt32();
            if (NBTDefines.STEP_STRUCT_TYTE90 == dwCheckHead)
            {
                uint dwChanCnt = binStream.ReadUInt32();
                bCurType = false;
                int readByte = 0;
                bStdFileType = bCurType;
                if (false == bCurType)
                {
                    int nReserved = 128;
                    binStream.ReadBytes(nReserved);
                    readByte = testInfo.Decode(binStream, ref strError);
                    if (readByte != 0)
                    {
                        bFlag = true;
                    }
                }
            }
            return bFlag;
        }

        /// <summary>
        /// Decodes the step list and accepts it only if the decode length is nonzero and every
        /// reference ID passes CheckLoadStepIDDataIsValid. On rejection nothing below runs, so this
        /// control's DBC fields and mainForm keep their previous values.
        /// </summary>
        private bool ReadStepFileData(long[] nSectionStartPos, ref StepInfoTS stepInfos, System.IO.BinaryReader binStream, ref string strError)
        {
            bool bFlag = false;
            int nDecodeLen = 0;
            nDecodeLen = stepInfos.Decode(binStream, ref strError);
            if (nDecodeLen != 0)
            {
                if (CheckLoadStepIDDataIsValid(stepInfos))
                {
                    bFlag = true;
                }
            }
            if (!bFlag)
            {
                return false;
            }

            // From here the loaded file becomes the current state. DBC paths go into this
            // control's fields, the DBC properties and transfer mode go into mainForm, and the
            // charge maximum goes into fChgMaxVolt.
            strDBCFileFullPath = new String(stepInfos.chDBCFileFullPath);

            bHasLoadDBCFile = false;
            bHasLoadDBCFile = true;
            strDBCPath = new String(stepInfos.m_StDBCFilePros.chDBCFilePath);

            mainForm.m_StDBCPros.m_StDBCPros = stepInfos.m_StDBCFilePros.m_StDBCPros;
            mainForm.m_StDBCPros.chDBCFilePath = stepInfos.m_StDBCFilePros.chDBCFilePath;
            // Read from mainForm after the assignment above, so it reflects the loaded file's
            // transfer mode.
            mainForm.m_btDBCTransMode = mainForm.m_StDBCPros.m_StDBCPros.m_btTrafMode;
            // SortDBCVarFromLoad runs before CreateBuildTestFromData, so the editor is built from
            // stepInfos after the DBC variables have been sorted.
            fChgMaxVolt = stepInfos.m_DBTestInfoExpand.fChgMaxValue;
            //==========Sort Dbc Order By Self Value.Begin
            SortDBCVarFromLoad(stepInfos);
            //==========Sort Dbc Order By Self Value.End
            CreateBuildTestFromData(stepInfos);
            return bFlag;
        }

        /// <summary>
        /// Rewrites the stop conditions of files older than NEW_COL_PRT_AUXVOLTUP in place; newer
        /// files and empty step lists are left untouched. Only enabled, non-null conditions with
        /// fixed values (m_bEndCondValueType false) on steps other than stop or pause are
        /// considered, and only when the value is zero or negative.
        /// </summary>
        private void TransStepCndData(ref StepInfoTS stepInfos)
        {
            //转换停止条件的数据
            int nStepCnt = 0;
            nStepCnt = stepInfos.m_vcStep.Count();
            if (nStepCnt <= 0)
            {
                return;
            }
            if (stepInfos.m_wVerSWJ >= NEW_COL_PRT_AUXVOLTUP)
            {
                return;
            }
            // Parameter name table, used to turn an index-style endCondOtherID into a variable ID
            // for condition 48.
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
            if (stepInfos.m_wVerSWJ < NEW_COL_PRT_AUXVOLTUP)
            {
                for (int i = 0; i < nStepCnt; i++)
                {
                    StepInfoT pStep = stepInfos.m_vcStep[i];
                    if (pStep.btStepType != EnumStepType.stStop
                        && pStep.btStepType != EnumStepType.stPause)
                    {
                        for (int j = 0; j < pStep.m_vcStopParamS.m_vcStopCondParam.Length; j++)
                        {
                            if (pStep.IsEnableStopCondPrmBit(j))
                            {
                                if (pStep.m_vcStopParamS.m_vcStopCondParam[j] != null)
                                {
                                    //此处需要对老的比较值进行纠正,将<改为 >;将<=改为>=2019-5-13
                                    if (5 == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCond || 6 == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCond)
                                    {
                                        //总容量和总能量条件
                                        if (pStep.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false)
                                        {
                                            if (pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue <= 0)
                                            {
                                                // Conditions 5 and 6: a < or <= against a value at
                                                // or below zero becomes > or >= against its absolute
                                                // value, so < -10 becomes > 10 and <= 0 becomes >=
                                                // 0. The two ifs below cannot both fire, because the
                                                // first turns CMP_LESS into CMP_LARGE, which the
                                                // second does not test.
                                                if (pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS || pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS_EQUEL)
                                                {
                                                    pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue = Math.Abs(pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue);
                                                    if (EnumCndStep_Operator.CMP_LESS == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp)
                                                    {
                                                        pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp = EnumCndStep_Operator.CMP_LARGE;
                                                    }
                                                    if (EnumCndStep_Operator.CMP_LESS_EQUEL == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp)
                                                    {
                                                        pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (48 == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCond)
                                    {
                                        UInt32 dwTmpID = 0;
                                        // For condition 48 the stored ID is taken as an index into
                                        // vcParamName when it is below the table size, and mapped
                                        // through gGetVarIDByParamName. Otherwise it is used
                                        // directly as the variable ID. For example, 3 with a
                                        // 10-entry table looks up the fourth name.
                                        Int32 nIndex = (int)pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID;
                                        if (nIndex < vcParamName.Count())
                                        {
                                            dwTmpID = gGetVarIDByParamName(vcParamName[nIndex]);
                                        }
                                        else
                                        {
                                            dwTmpID = pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID;
                                        }
                                        // The same sign and operator rewrite as for conditions 5
                                        // and 6 applies only when the resolved ID is one of these
                                        // four.
                                        if ((0x1700031 == dwTmpID//总容量 充电
                                            || 0x1700034 == dwTmpID//总能量 充电
                                            || 0x170002F == dwTmpID//总容量 放电 
                                            || 0x1700032 == dwTmpID))//总能量 放电
                                        {
                                            if (pStep.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false)
                                            {
                                                if (pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue <= 0)
                                                {
                                                    if (pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS || pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS_EQUEL)
                                                    {
                                                        pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue = Math.Abs(pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue);
                                                        if (EnumCndStep_Operator.CMP_LESS == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp)
                                                        {
                                                            pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp = EnumCndStep_Operator.CMP_LARGE;
                                                        }
                                                        if (EnumCndStep_Operator.CMP_LESS_EQUEL == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp)
                                                        {
                                                            pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (2 == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCond)//电压条件
                                    {
                                        //将所有电压条件满足条件后，不应该停止工步,2019-3-12
                                        //放电恒压，电压值一定没有零以下的情况
                                        if (pStep.btStepType == EnumStepType.stDChgVolt
                                            || pStep.btStepType == EnumStepType.stDChgRes
                                            || pStep.btStepType == EnumStepType.stDChgCurrVolt
                                            || pStep.btStepType == EnumStepType.stDChgPowerVolt)
                                        {
                                            // For these four discharge types the rewrite goes the
                                            // other way: > or >= against a value at or below zero
                                            // becomes < or <= against its absolute value, so >= -2
                                            // becomes <= 2.
                                            if (pStep.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false)
                                            {
                                                if (pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue <= 0)
                                                {
                                                    if (pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE || pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LARGE_EQUEL)
                                                    {
                                                        pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue = Math.Abs(pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue);
                                                        if (EnumCndStep_Operator.CMP_LARGE == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp)
                                                        {
                                                            pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp = EnumCndStep_Operator.CMP_LESS;
                                                        }
                                                        if (EnumCndStep_Operator.CMP_LARGE_EQUEL == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp)
                                                        {
                                                            pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp = EnumCndStep_Operator.CMP_LESS_EQUEL;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (pStep.btStepType == EnumStepType.stDChgPower) //放电恒功率还是有值零以下的情况,正常
                                        {
                                            // For constant-power discharge the operator flips from
                                            // < or <= to > or >=, as in the capacity case.
                                            if (pStep.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType == false)
                                            {
                                                if (pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue <= 0)
                                                {
                                                    if (pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS || pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp == EnumCndStep_Operator.CMP_LESS_EQUEL)
                                                    {
                                                        pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue = Math.Abs(pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValue);
                                                        if (EnumCndStep_Operator.CMP_LESS == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp)
                                                        {
                                                            pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp = EnumCndStep_Operator.CMP_LARGE;
                                                        }
                                                        if (EnumCndStep_Operator.CMP_LESS_EQUEL == pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp)
                                                        {
                                                            pStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when any field flagged as holding a reference carries an ID below 0x10000
        /// (0xFFFF fails, 0x10000 passes), and shows a message naming the field. A failure on a
        /// step's control or init-step fields stops the whole scan at once. A failure inside the
        /// stop conditions only ends that step's conditions, so later steps are still checked and
        /// may add further messages.
        /// </summary>
        private bool CheckLoadStepIDDataIsValid(StepInfoTS stepInfos)
        {
            bool bFlag = true;
            int nCount = 0;
            nCount = stepInfos.m_vcStep.Count();
            for (int i = 0; i < nCount; i++)
            {
                StepInfoT oneStep = stepInfos.m_vcStep[i];
                if (oneStep.boCtlParamValType && oneStep.dwCtlParam < 0x10000)
                {
                    bFlag = false;
                    MessageBox.Show("stepInfo.dwCtlParam" + multLangMng.GetLangStr(EnumLangID.BuildTest_IDNotMatch));
                    break;
                }
                if (oneStep.boCtlVoltValType && oneStep.dwCtlVolt < 0x10000)
                {
                    bFlag = false;
                    MessageBox.Show("stepInfo.dwCtlVolt" + multLangMng.GetLangStr(EnumLangID.BuildTest_IDNotMatch));
                    break;
                }
                if (oneStep.boInitStep && oneStep.dwInitStepID < 0x10000)
                {
                    bFlag = false;
                    MessageBox.Show("stepInfo.dwInitStepID" + multLangMng.GetLangStr(EnumLangID.BuildTest_IDNotMatch));
                    break;
                }
                // Only enabled, non-null stop conditions are checked. Condition 48 needs
                // endCondOtherID of at least 0x10000 regardless of the value-type flag.
                for (int j = 0; j < oneStep.m_vcStopParamS.m_vcStopCondParam.Length; j++)
                {
                    if (oneStep.IsEnableStopCondPrmBit(j))
                    {
                        if (oneStep.m_vcStopParamS.m_vcStopCondParam[j] != null)
                        {
                            if (oneStep.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType && oneStep.m_vcStopParamS.m_vcStopCondParam[j].endCondValID < 0x10000)
                            {
                                bFlag = false;
                                MessageBox.Show("stepInfo.endCondValID" + multLangMng.GetLangStr(EnumLangID.BuildTest_IDNotMatch));
                                break;
                            }
                            if (48 == oneStep.m_vcStopParamS.m_vcStopCondParam[j].endCond && (oneStep.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID < 0x00010000))
                            {
                                bFlag = false;
                                MessageBox.Show("stepInfo.endCondOtherID" + multLangMng.GetLangStr(EnumLangID.BuildTest_IDNotMatch));
                                break;
                            }
                            if (oneStep.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm && oneStep.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm < 0x00010000)
                            {
                                bFlag = false;
                                MessageBox.Show("stepInfo.dwCallPrm" + multLangMng.GetLangStr(EnumLangID.BuildTest_IDNotMatch));
                                break;
                            }
                        }
                    }
                }
            }

            return bFlag;
        }

        /// <summary>
        /// Rebuilds mRecordDataStSM from mvcRecordField, keeping only entries whose ID resolves. A
        /// top byte of 0x01 or 0x04 is looked up as a custom variable and tagged btDataSrc 1; 0x02
        /// or 0x03 is looked up as a message sub-pack and tagged 2. For example, 0x03000010 masks
        /// to 0x03000000 and goes through gGetMsgSubPackTByID. Unresolved IDs and other top bytes
        /// are dropped.
        /// </summary>
        private void CreateRecordModel(List<RecordDataSt> mvcRecordField)
        {
            UInt32 dwID = 0;
            UInt32 dwTmpType = 0;
            int nCount = mvcRecordField.Count();
            mRecordDataStSM.m_vcRecordDataSt.Clear();
            for (int i = 0; i < nCount; ++i)
            {
                // Copies only the ID and export flag into a new RecordDataSt; the name and source
                // are set once the lookup succeeds.
                RecordDataSt oneRecord = new RecordDataSt();
                oneRecord.dwVarID = mvcRecordField[i].dwVarID;
                oneRecord.btToExport = mvcRecordField[i].btToExport;
                dwID = oneRecord.dwVarID;
                dwTmpType = oneRecord.dwVarID;
                dwTmpType &= 0xFF000000;
                if (0x01000000 == dwTmpType || 0x4000000 == dwTmpType)
                {
                    ConstomVar constomVar = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwID);
                    if (null != constomVar)
                    {
                        oneRecord.m_vcchName = constomVar.m_vcchName;
                        oneRecord.btDataSrc = 1;
                        mRecordDataStSM.m_vcRecordDataSt.Add(oneRecord);
                    }
                }
                else if (0x3000000 == dwTmpType || 0x2000000 == dwTmpType)
                {
                    MsgSubPackT MsgSubPackT1 = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwID);
                    if (null != MsgSubPackT1)
                    {
                        oneRecord.m_vcchName = MsgSubPackT1.m_vcchName;
                        oneRecord.btDataSrc = 2;
                        mRecordDataStSM.m_vcRecordDataSt.Add(oneRecord);
                    }

                }
            }

            //Add default fields on edit mode.
            if (!m_bResetStep &&
                !mainForm.m_bReadOnly &&
                1 == mainForm.m_mode &&
                EnumShowMode.eShowMode_Normal == mainForm.m_eShowMode)
            {
                // In editable normal mode (not resetting a step, not read-only, mode 1), three
                // custom variables, 0x1400035, 0x1700026 and 0x1500014, are appended in that order
                // if missing. Presence is tested by name among source-1 entries, not by ID, so an
                // entry with a matching name under another ID counts as present. On an empty list
                // all three are added.
                bool bExist = false;
                for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
                {
                    string strTemp = new string(mainForm.m_AddConstomVarS.gGetConstomVarByID(0x1400035).m_vcchName);
                    RecordDataSt oneRecord = mRecordDataStSM.m_vcRecordDataSt[i];
                    if (oneRecord.btDataSrc == 1)
                    {
                        string strTemp1 = new string(oneRecord.m_vcchName);
                        if (strTemp.Equals(strTemp1))
                        {
                            bExist = true;
                            break;
                        }
                    }
                }
                if (!bExist)
                {
                    RecordDataSt oneRecord = new RecordDataSt();
                    oneRecord.dwVarID = 0x1400035;
                    oneRecord.btDataSrc = 1;
                    oneRecord.m_vcchName = mainForm.m_AddConstomVarS.gGetConstomVarByID(0x1400035).m_vcchName;
                    mRecordDataStSM.m_vcRecordDataSt.Add(oneRecord);
                }
                bExist = false;
                for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
                {
                    string strTemp = new string(mainForm.m_AddConstomVarS.gGetConstomVarByID(0x1700026).m_vcchName);
                    RecordDataSt oneRecord = mRecordDataStSM.m_vcRecordDataSt[i];
                    if (oneRecord.btDataSrc == 1)
                    {
                        string strTemp1 = new string(oneRecord.m_vcchName);
                        if (strTemp.Equals(strTemp1))
                        {
                            bExist = true;
                            break;
                        }
                    }
                }
                if (!bExist)
                {
                    RecordDataSt oneRecord = new RecordDataSt();
                    oneRecord.dwVarID = 0x1700026;
                    oneRecord.btDataSrc = 1;
                    oneRecord.m_vcchName = mainForm.m_AddConstomVarS.gGetConstomVarByID(0x1700026).m_vcchName;
                    mRecordDataStSM.m_vcRecordDataSt.Add(oneRecord);
                }

                bExist = false;
                for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
                {
                    string strTemp = new string(mainForm.m_AddConstomVarS.gGetConstomVarByID(0x1500014).m_vcchName);
                    RecordDataSt oneRecord = mRecordDataStSM.m_vcRecordDataSt[i];
                    if (oneRecord.btDataSrc == 1)
                    {
                        string strTemp1 = new string(oneRecord.m_vcchName);
                        if (strTemp.Equals(strTemp1))
                        {
                            bExist = true;
                            break;
                        }
                    }
                }
                if (!bExist)
                {
                    RecordDataSt oneRecord = new RecordDataSt();
                    oneRecord.dwVarID = 0x1500014;
                    oneRecord.btDataSrc = 1;
                    oneRecord.m_vcchName = mainForm.m_AddConstomVarS.gGetConstomVarByID(0x1500014).m_vcchName;
                    mRecordDataStSM.m_vcRecordDataSt.Add(oneRecord);
                }
            }
        }

        /// <summary>
        /// Fills display names and source codes in place for each row of mainForm.m_NGParameters.
        /// Three IDs are resolved per row (the variable, its minimum and its maximum) with the same
        /// top-byte rule as CreateRecordModel. Unresolved IDs and other top bytes leave that
        /// field's existing name and source unchanged.
        /// </summary>
        private void CreateNGParamS()
        {
            UInt32 dwID = 0;
            UInt32 dwTmpType = 0;
            NGParameterStS ngParameterStS = mainForm.m_NGParameters;
            for (int i = 0; i < ngParameterStS.m_vcNGParameterStS.Count; i++)
            {
                // Spacer rows are skipped entirely.
                if (ngParameterStS.m_vcNGParameterStS[i].m_bSpaceRow != true)
                {
                    dwID = ngParameterStS.m_vcNGParameterStS[i].dwVarID;
                    dwTmpType = ngParameterStS.m_vcNGParameterStS[i].dwVarID;
                    dwTmpType &= 0xFF000000;
                    if (0x01000000 == dwTmpType || 0x4000000 == dwTmpType)
                    {
                        ConstomVar constomVar = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwID);
                        if (null != constomVar)
                        {
                            ngParameterStS.m_vcNGParameterStS[i].m_vcchName = constomVar.m_vcchName;
                            ngParameterStS.m_vcNGParameterStS[i].btDataSrc = 1;
                        }
                    }
                    else if (0x3000000 == dwTmpType || 0x2000000 == dwTmpType)
                    {
                        MsgSubPackT MsgSubPackT1 = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwID);
                        if (null != MsgSubPackT1)
                        {
                            ngParameterStS.m_vcNGParameterStS[i].m_vcchName = MsgSubPackT1.m_vcchName;
                            ngParameterStS.m_vcNGParameterStS[i].btDataSrc = 2;
                        }

                    }

                    //min
                    dwID = ngParameterStS.m_vcNGParameterStS[i].dwValueMinID;
                    // Minimum and maximum IDs resolve into their own name and source fields, so
                    // one row can mix sources, for example a custom variable with a message
                    // sub-pack limit.
                    dwTmpType = ngParameterStS.m_vcNGParameterStS[i].dwValueMinID;
                    dwTmpType &= 0xFF000000;
                    if (0x01000000 == dwTmpType || 0x4000000 == dwTmpType)
                    {
                        ConstomVar constomVar = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwID);
                        if (null != constomVar)
                        {
                            ngParameterStS.m_vcNGParameterStS[i].m_vcchMinName = constomVar.m_vcchName;
                            ngParameterStS.m_vcNGParameterStS[i].btMinSrc = 1;
                        }
                    }
                    else if (0x3000000 == dwTmpType || 0x2000000 == dwTmpType)
                    {
                        MsgSubPackT MsgSubPackT1 = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwID);
                        if (null != MsgSubPackT1)
                        {
                            ngParameterStS.m_vcNGParameterStS[i].m_vcchMinName = MsgSubPackT1.m_vcchName;
                            ngParameterStS.m_vcNGParameterStS[i].btMinSrc = 2;
                        }
                    }

                    //max
                    dwID = ngParameterStS.m_vcNGParameterStS[i].dwValueMaxID;
                    dwTmpType = ngParameterStS.m_vcNGParameterStS[i].dwValueMaxID;
                    dwTmpType &= 0xFF000000;
                    if (0x01000000 == dwTmpType || 0x4000000 == dwTmpType)
                    {
                        ConstomVar constomVar = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwID);
                        if (null != constomVar)
                        {
                            ngParameterStS.m_vcNGParameterStS[i].m_vcchMaxName = constomVar.m_vcchName;
                            ngParameterStS.m_vcNGParameterStS[i].btMaxSrc = 1;
                        }
                    }
                    else if (0x3000000 == dwTmpType || 0x2000000 == dwTmpType)
                    {
                        MsgSubPackT MsgSubPackT1 = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwID);
                        if (null != MsgSubPackT1)
                        {
                            ngParameterStS.m_vcNGParameterStS[i].m_vcchMaxName = MsgSubPackT1.m_vcchName;
                            ngParameterStS.m_vcNGParameterStS[i].btMaxSrc = 2;
                        }
                    }
                }
            }
        }

    }
}
