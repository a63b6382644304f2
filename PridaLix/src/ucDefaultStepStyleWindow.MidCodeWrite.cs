/*
 * Serialises the step program into a caller-supplied byte buffer as a binary image made of
 * sections. A header and a table of section index entries are written first. Each section is then
 * appended at the current position and its index entry is patched with its type, start and size.
 * The header finally gets the total length, the position of the custom step variable section and a
 * CRC32. Variable IDs come from shared mainForm counters, so the ID steps must run in the order
 * shown before code that uses them. Helpers write a simpler unsectioned encoding, find the barcode
 * variable, create converted shadow variables and map stop units to system IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using System.Diagnostics;
using System.Text;


namespace PridaLix
{
	public partial class ucDefaultStepStyleWindow : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Builds the full image in pData and returns its length in bytes, or 0 when a step fails.
        /// A failed run can leave pData and the mainForm ID counters partly updated.
        /// </summary>
        private int WriteMidCodeData(ref byte[] pData, ref StepInfoTS m_StepInfos, TestInfo m_TestInfo, ref string strError)
        {
            int nDataLen, nLen;
            // A MemoryStream over an existing array cannot grow, so writing past pData.Length
            // throws NotSupportedException; pData must hold the whole image.
            Stream wm = new MemoryStream(pData);
            BinaryWriter writer = new BinaryWriter(wm, Encoding.UTF8);
            // Three scratch buffers of m_nExeStepLen bytes each are filled together by
            // WriteStepTDemo. They are copied into their own sections later, so each section can
            // start at the main writer's position at that time.
            byte[] btProsCode = new byte[m_nExeStepLen];


            BinaryWriter writer1 = new BinaryWriter(new MemoryStream(btProsCode));

            byte[] btPersonalData = new byte[m_nExeStepLen];
            BinaryWriter writerPersonal = new BinaryWriter(new MemoryStream(btPersonalData));

            byte[] btConstomData = new byte[m_nExeStepLen];
            BinaryWriter writerConstom = new BinaryWriter(new MemoryStream(btConstomData));


            byte[] reserved = new byte[3];            //保留位置

            this.ClearDecodeInstructionsMsg();
            m_StepInfos.m_DBTestInfoExpand.fChgMaxValue = this.fChgMaxVolt;


            // Non-memory variable IDs are counted from 16384; SetNoMemoryVarID takes the counter
            // by ref and moves it on.
            mainForm.m_dwGlbalIDNoMem = 16384;   //定义  对应的ID的值
            if (!this.TransStepVarToList(m_StepInfos))
            {
                return 0;
            }


            UInt32 dwNoneMemVar = 0;
            //保存所有非内存实体变量ID到m_mapLocalVarAddr
            this.SetNoMemoryVarID(ref mFileProsAndIndex, ref mainForm.m_dwGlbalIDNoMem,ref dwNoneMemVar);

            this.AddNGParamsConstValueToList();


            m_StepInfos.m_dwBarcodeID = UpdateBarcodeDBCID();


            // The stream is new, so this is 0, and every offset stored in the image is absolute
            // from the start of pData.
            UInt64 nStepBeginInx = (UInt64)writer.BaseStream.Position;

            // The header is encoded with a zero CRC and is overwritten at the end, once the length
            // and checksum are known.
            mFileProsAndIndex.dwSectionCnt = (byte)11;
            mFileProsAndIndex.dwCRC32 = (UInt32)0;
            mFileProsAndIndex.dwVersion = (UInt32)19;
            mFileProsAndIndex.Encode(writer,ref strError);

            //裁断索引


            long[] nPosition = new long[NEW_COL_INIT_STEP];
            // One index entry is reserved per section, and its position is kept so it can be
            // patched after the section's start and size are known.
            for (int i = 0; i < NEW_COL_INIT_STEP; i++)
            {
                mFileProsAndIndex.sectionIndex[i].btSectionType = (byte)(i + 1);
                nPosition[i] = writer.BaseStream.Position;
                mFileProsAndIndex.sectionIndex[i].Encode(writer, ref strError);

            }

            //裁断1写入
            mStepComAssistData.fSpecCap = m_TestInfo.fSpecCap;
            mStepComAssistData.fMaterialQuality = m_TestInfo.fMaterialQuality;
            // The timestamp is local time; the year is cast to short and each other field to char.
            DateTime  curtime = new DateTime();
            curtime = DateTime.Now;
            mStepComAssistData.i64Time.year = (short)curtime.Year;
            mStepComAssistData.i64Time.month = (char)curtime.Month;
            mStepComAssistData.i64Time.day = (char)curtime.Day;
            mStepComAssistData.i64Time.hour = (char)curtime.Hour;
            mStepComAssistData.i64Time.minute = (char)curtime.Minute;
            mStepComAssistData.i64Time.second = (char)curtime.Second;
            mStepComAssistData.szBatch = m_TestInfo.szBatch;
            mStepComAssistData.szTestName = m_TestInfo.szStepName;
            mStepComAssistData.szBatteryModel = m_TestInfo.szBatteryModel;
            UInt64 nSectionEnd = 0;
            UInt64 nSectionBegin = (UInt64)writer.BaseStream.Position;
            UInt32 nSectionSize;
            mStepComAssistData.Encode(writer,ref strError);
            nSectionEnd = (UInt64)writer.BaseStream.Position;
            nSectionSize = (UInt32)(nSectionEnd - nSectionBegin);
            // The size is measured again after nAddSpaceTo16, so the index entry includes whatever
            // padding it appended.
            this.nAddSpaceTo16(writer, nSectionSize);
            nSectionEnd = (UInt64)writer.BaseStream.Position;
            nSectionSize = (UInt32)(nSectionEnd - nSectionBegin);

            // Index patch pattern used for every section: type byte, three zero reserved bytes,
            // UInt32 start, UInt32 size. The writer then seeks back to the section end so the next
            // section appends there.
            writer.Seek((int)nPosition[0], SeekOrigin.Begin);
            writer.Write((byte)1);
            writer.Write(reserved, 0, reserved.Length);
            writer.Write((UInt32)nSectionBegin);
            writer.Write((UInt32)nSectionSize);
            writer.Seek((int)nSectionEnd, SeekOrigin.Begin);

            //transferToExcute
            mainForm.m_vcSysVar.Clear();
            StepInfoExcuteS vcStep = new StepInfoExcuteS();

            UInt64 nDeltaPos = (UInt64)writer.BaseStream.Position - nStepBeginInx;
            // Global IDs carry on from the non-memory range plus the 4-byte word offset of this
            // point. For example, with m_dwGlbalIDNoMem at 16384 and section 2 starting 400 bytes
            // in, IDs start at 16384 + 100 = 16484.
            mainForm.m_dwGlbalID = (UInt32)((UInt32)mainForm.m_dwGlbalIDNoMem + (nDeltaPos / 4));
            // SetConstValue must get this base before TransStepTToExcute and the section 2
            // writers, which go on advancing the same counter.
            SetConstValue(ref mainForm.m_dwGlbalID, ref mainForm.m_vcSysVar);

            // Fills vcStep; its step count later sizes the offset table patched into the personal
            // data section.
            TransStepTToExcute(ref m_StepInfos, ref vcStep, true);       //重画图需要
            //裁断2写入
            nSectionEnd = 0;
            nSectionBegin = (UInt64)writer.BaseStream.Position;

            WriteConstVarID(ref mainForm.m_vcSysVar, ref writer,ref strError);
            // m_dwCustomVarInitID and m_dwCustomVarInitEndID bracket the IDs used by the custom
            // variable initial values written in between.
            mainForm.m_dwCustomVarInitID = mainForm.m_dwGlbalID;

            mainForm.m_AddConstomVarS.WriteCustomVarInitValue(ref mainForm.m_dwGlbalID, ref writer, m_bResetStep,ref strError);


            mainForm.m_dwCustomVarInitEndID = mainForm.m_dwGlbalID;
            WriteByteList(ref mainForm.m_dwGlbalID, ref writer,ref strError);
            nSectionEnd = (UInt64)writer.BaseStream.Position;
            // Unlike sections 1 and 3, section 2 gets no padding, so its size is the raw byte
            // count.
            nSectionSize = (UInt32)(nSectionEnd - nSectionBegin);

            this.UpdateNGParametersID();
            this.UpdateSetSMBVarID();
            // A true result from Trans2SIMFile ends the build with 0.
            if (Trans2SIMFile(ref m_StepInfos))
            {
                return 0;
            }

            this.WriteVarIDToText();
            // 裁断2写入索引表
            writer.Seek((int)nPosition[1], SeekOrigin.Begin);
            writer.Write((byte)2);
            writer.Write(reserved, 0, reserved.Length);
            writer.Write((UInt32)nSectionBegin);
            writer.Write((UInt32)nSectionSize);
            writer.Seek((int)nSectionEnd, SeekOrigin.Begin);



            //裁断3
            nLen = 0;
            int nExcuteCodeLen = 0;
            nSectionEnd = 0;
            nSectionBegin = (UInt64)writer.BaseStream.Position;
            UInt32 nInstrActiveSerial = 0;


            int nCSExecCnt = vcStep.m_vcStep.Count();
            long[] nCSExecProsAddrOffset = new long[nCSExecCnt];
            // Program code goes through writer1 (length returned in nLen), personal data through
            // writerPersonal (length is the return value), and custom data through writerConstom
            // (length in nExcuteCodeLen). It also fills per-step offsets and the instruction entry
            // serial.
            int nPersonalLen = WriteStepTDemo(ref m_StepInfos, ref nCSExecProsAddrOffset, ref nInstrActiveSerial, vcStep,
                mFileProsAndIndex.nRunStackOffset, ref writer1,ref writerPersonal, ref writerConstom, ref nLen, ref nExcuteCodeLen,
                ref strError);

            // Only the nLen bytes actually produced are copied, not the whole m_nExeStepLen
            // scratch buffer.
            writer.Write(btProsCode,0,nLen);


            nSectionSize = (UInt32)((UInt64)writer.BaseStream.Position - nSectionBegin);
            this.nAddSpaceTo16(writer, nSectionSize);
            nSectionSize = (UInt32)((UInt64)writer.BaseStream.Position - nSectionBegin);
            nSectionEnd = (UInt64)writer.BaseStream.Position;

            writer.Seek((int)nPosition[2], SeekOrigin.Begin);
            writer.Write((byte)3);
            writer.Write(reserved, 0, reserved.Length);
            writer.Write((UInt32)nSectionBegin);
            writer.Write((UInt32)nSectionSize);
            writer.Seek((int)nSectionEnd, SeekOrigin.Begin);
            // The entry address reported by WriteStepTDemo must equal the section 3 start plus
            // nImageOffset. On a mismatch a localized message is shown and 0 is returned, after
            // the index entry is already patched.
            if (((UInt64)nSectionBegin + mFileProsAndIndex.nImageOffset) != nInstrActiveSerial)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstEntryNotMatchIndex));
                return 0;
            }


            // These writers take nPosition and patch their own index entries. A record file
            // failure aborts with 0; the result of WriteRTFileData is not checked.
            if (!WriteRecordFileData(ref nPosition, writer, ref strError))
            {
                return 0;
            }

            WriteRTFileData(ref nPosition, writer,ref strError);

            nSectionBegin = (UInt64)writer.BaseStream.Position;
            // Personal data section; it goes into index slot 5 with type 6.
            writer.Write(btPersonalData, 0, nPersonalLen);
            nDataLen = (int)((UInt64)writer.BaseStream.Position - nSectionBegin);
            nAddSpaceTo16(writer, (UInt32)nDataLen);
            nSectionEnd = (UInt64)writer.BaseStream.Position;

            nDataLen = (int)((UInt64)writer.BaseStream.Position - nSectionBegin);

            writer.Seek((int)nPosition[5], SeekOrigin.Begin);
            writer.Write((byte)6);
            writer.Write(reserved, 0, reserved.Length);
            writer.Write((UInt32)nSectionBegin);
            writer.Write((UInt32)nDataLen);
            writer.Seek((int)nSectionEnd, SeekOrigin.Begin);
            ///////////////////////////////////////////////////////

            for (int i = 0; i < nCSExecCnt; i++)
            {
                // Offsets from WriteStepTDemo are relative to the personal section, so its start
                // is added. Each is stored at byte 4 of a 32-byte record that follows a 16-byte
                // block. For example, i = 2 with the section at 1024 writes at 1024 + 16 + 4 + 64
                // = 1108, over bytes already copied.
                nCSExecProsAddrOffset[i] = nCSExecProsAddrOffset[i] + (Int64)nSectionBegin;
                writer.Seek((int)nSectionBegin + 16 + 4 + 32 * i, SeekOrigin.Begin);
                writer.Write((UInt32)nCSExecProsAddrOffset[i]);
            }

            // Returns to the end of the padded personal section so the next section appends after
            // it.
            writer.Seek((int)nSectionEnd, SeekOrigin.Begin);
            ///////////////////////////////////////////////////////

            //////////////////////////
            nSectionBegin = (UInt64)writer.BaseStream.Position;
            // Custom data section, nExcuteCodeLen bytes padded, registered in slot 6 as type 7.
            writer.Write(btConstomData, 0, nExcuteCodeLen);
            nSectionSize = (UInt32)((UInt64)writer.BaseStream.Position - nSectionBegin);
            nAddSpaceTo16(writer, nSectionSize);
            nSectionSize = (UInt32)((UInt64)writer.BaseStream.Position - nSectionBegin);
            nSectionEnd = (UInt64)writer.BaseStream.Position;

            writer.Seek((int)nPosition[6], SeekOrigin.Begin);
            writer.Write((byte)7);
            writer.Write(reserved, 0, reserved.Length);
            writer.Write((UInt32)nSectionBegin);
            writer.Write((UInt32)nSectionSize);
            writer.Seek((int)nSectionEnd, SeekOrigin.Begin);
            //////////////////////////

            /////////DBC 文件存储
            WriteDBCFileData(ref nPosition, writer,  ref strError, false);

            ////////

            WriteNGParamData(ref nPosition, writer,  ref strError);


            //////////////////////////////////////////
            //自定义全局变量存储
            ConstomVarS srcVarS = mainForm.m_AddConstomVarS;

            // Global custom variables are appended to the step info list. User variables and
            // functions always go in; reset-delete ones go in only when m_bResetStep is set; null
            // entries are skipped.
            for (int i = 0; i < srcVarS.m_vcConstomVar.Count; i++)
            {
                if (srcVarS.m_vcConstomVar[i] != null)
                {
                    //CustomVarSave
                    if ( srcVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar
                         || srcVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun
                         || (srcVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel && m_bResetStep))
                    {
                        m_StepInfos.m_ConstomVarS.m_vcConstomVar.Add(srcVarS.m_vcConstomVar[i]);

                    }
                }

            }

            MsgSubPackTS msgpack = mainForm.m_BusSubPackTS;

            m_StepInfos.m_MsgPackTS = msgpack;



            m_StepInfos.m_StDBCFilePros = mainForm.m_StDBCPros;


            m_StepInfos.m_RecordDataStS.m_vcRecordDataSt = this.mvcRecordField;


            m_StepInfos.m_RTDataStS.m_vcRTDataSt = this.mvcRTField;


            m_StepInfos.m_DBTestInfoExpand.fMaterialQuality = m_TestInfo.fMaterialQuality;


            m_StepInfos.m_DBTestInfoExpand.fSpecCap = m_TestInfo.fSpecCap;


            //保存DBC文件的全路径
            m_StepInfos.chDBCFileFullPath = strDBCFileFullPath.ToArray<char>();


            // The update flag is 1 only in mode 5, and 0 in every other mode.
            if (5 == mainForm.m_mode)
            {
                m_StepInfos.m_DBTestInfoExpand.btStepInfoUpdate = 1;

            }
            else
            {
                m_StepInfos.m_DBTestInfoExpand.btStepInfoUpdate = 0;
            }



            this.CalacDFCRC(ref m_StepInfos);
            nSectionBegin = (UInt64)writer.BaseStream.Position;
            // Kept so the header can point at this section: it is written at offset 36 once all
            // sections are done.
            UInt64 nConstomStepVarSectionPos = nSectionBegin;


            this.UpdateConstomStepVarID(ref m_StepInfos);



            // When the check fails nothing is encoded, but the index entry is still patched, with
            // size 0.
            if (CheckLoadStepIDDataIsValid(m_StepInfos))//这个函数出来的链表，在最终的文件中的位置写在nConstomStepVarSectionPos处
            {
                int nRetCode = m_StepInfos.Encode(writer, m_bResetStep,ref strError);
                if (nRetCode == 0)
                {
                    return 0;
                }
            }


            nSectionSize = (UInt32)((UInt64)writer.BaseStream.Position - nSectionBegin);
            nSectionEnd = (UInt64)writer.BaseStream.Position;

            // Slot 9 gets type NEW_COL_SET_VALUE; the next section uses slot NEW_COL_SET_VALUE
            // with type NEW_COL_INIT_STEP.
            writer.Seek((int)nPosition[9], SeekOrigin.Begin);
            writer.Write((byte)NEW_COL_SET_VALUE);
            writer.Write(reserved, 0, reserved.Length);
            writer.Write((UInt32)nSectionBegin);
            writer.Write((UInt32)nSectionSize);
            writer.Seek((int)nSectionEnd, SeekOrigin.Begin);
            //////////////////////////

            /////////测试模拟数据写入
            nSectionBegin = (UInt64)writer.BaseStream.Position;
            // m_nSimRealLen bytes of m_btSIMFile, unpadded, form the last section.
            writer.Write(m_btSIMFile, 0, m_nSimRealLen);
            nSectionSize = (UInt32)((UInt64)writer.BaseStream.Position - nSectionBegin);
            nSectionEnd = (UInt64)writer.BaseStream.Position;


            writer.Seek((int)nPosition[NEW_COL_SET_VALUE], SeekOrigin.Begin);
            writer.Write((byte)NEW_COL_INIT_STEP);
            writer.Write(reserved, 0, reserved.Length);
            writer.Write((UInt32)nSectionBegin);
            writer.Write((UInt32)nSectionSize);
            writer.Seek((int)nSectionEnd, SeekOrigin.Begin);


            //全部写入
            nLen = (int)((UInt64)writer.BaseStream.Position - nStepBeginInx); //整个缓冲区的大小

            // Rewrites the start of the header with the version, the real length and the section
            // count, followed by a zero UInt32.
            writer.Seek(0, SeekOrigin.Begin);
            writer.Write(mFileProsAndIndex.dwVersion);
            writer.Write((UInt32)nLen);
            writer.Write(mFileProsAndIndex.dwSectionCnt);
            writer.Write((UInt32)0);
            writer.Seek(36, SeekOrigin.Begin);
            writer.Write((UInt32)nConstomStepVarSectionPos);

            writer1.Flush();
            writerPersonal.Flush();
            writerConstom.Flush();
            writer.Flush();


            // nStepBeginInx is 0 here, so the checksum covers exactly the nLen image bytes.
            int nPBackupLen = nLen + (int)nStepBeginInx;

            CRC32Cls mCrcObj = new CRC32Cls();
            // The CRC is computed before being stored at offset 12, so it covers that field's
            // earlier content rather than its own value.
            UInt32 nCrc32Data = (UInt32)(mCrcObj.GetCRC32Str(pData, nPBackupLen));



            mFileProsAndIndex.dwCRC32 = nCrc32Data;
            // dwFileLen is updated only in the in-memory object; the length in the image was
            // already written at offset 4.
            mFileProsAndIndex.dwFileLen = (UInt32)nLen;
            writer.Seek(12, SeekOrigin.Begin);
            writer.Write((UInt32)mFileProsAndIndex.dwCRC32);
            writer1.Close();
            writer1.Close();
            writerPersonal.Close();
            writerPersonal.Close();
            writerConstom.Close();
            writerConstom.Close();
            writer.Flush();
            // Closing the writer also closes wm; the bytes remain in pData for the caller.
            writer.Close();
            wm.Close();

            return nLen;
        }

        #region 生成正式时间计算用的数据
        /// <summary>
        /// Writes only the encoded UnStepInfoTS form of the step info into pData: no header,
        /// section table or CRC. Returns the byte count, or 0 if encoding fails.
        /// </summary>
        private int WriteTempMidCodeData(ref byte[] pData, ref StepInfoTS m_StepInfos, TestInfo m_TestInfo, ref string strError)
        {
            int nLen;
            Stream wm = new MemoryStream(pData);
            BinaryWriter writer = new BinaryWriter(wm, Encoding.UTF8);
            byte[] reserved = new byte[3];            //保留位置



            // Non-memory IDs are assigned from 16384 exactly as in the full writer, so variable
            // IDs line up with it.
            mainForm.m_dwGlbalIDNoMem = 16384;   //定义  对应的ID的值

            UInt32 dwNoneMemVar = 0;
            //保存所有非内存实体变量ID到m_mapLocalVarAddr
            this.SetNoMemoryVarID(ref mFileProsAndIndex, ref mainForm.m_dwGlbalIDNoMem,ref dwNoneMemVar);


            m_StepInfos.m_dwBarcodeID = UpdateBarcodeDBCID();

            ConstomVarS srcVarS = mainForm.m_AddConstomVarS;


            // Unlike the full writer, reset-delete variables are never merged here.
            for (int i = 0; i < srcVarS.m_vcConstomVar.Count; i++)
            {
                if (srcVarS.m_vcConstomVar[i] != null)
                {
                    //CustomVarSave
                    if (srcVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar
                         || srcVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                    {
                        m_StepInfos.m_ConstomVarS.m_vcConstomVar.Add(srcVarS.m_vcConstomVar[i]);

                    }
                }

            }

            MsgSubPackTS msgpack = mainForm.m_BusSubPackTS;

            m_StepInfos.m_MsgPackTS = msgpack;



            m_StepInfos.m_StDBCFilePros = mainForm.m_StDBCPros;


            m_StepInfos.m_RecordDataStS.m_vcRecordDataSt = this.mvcRecordField;


            m_StepInfos.m_RTDataStS.m_vcRTDataSt = this.mvcRTField;


            m_StepInfos.m_DBTestInfoExpand.fMaterialQuality = m_TestInfo.fMaterialQuality;


            m_StepInfos.m_DBTestInfoExpand.fSpecCap = m_TestInfo.fSpecCap;
            m_StepInfos.m_DBTestInfoExpand.fChgMaxValue = this.fChgMaxVolt;


            //保存DBC文件的全路径
            m_StepInfos.chDBCFileFullPath = strDBCFileFullPath.ToArray<char>();



            // Start position, 0 for the new stream, used to measure the encoded length.
            UInt64 nTmpRootInx = (UInt64)writer.BaseStream.Position;

            UnStepInfoTS mUnStepInfoTS = new UnStepInfoTS(0);
            mUnStepInfoTS.TransToUnStepInfoTS(m_StepInfos);
            // The converted copy's parameter name list is replaced by mainForm's current list
            // before encoding.
            mUnStepInfoTS.m_ParamNameIDS.Clear();
            for (int i = 0; i < mainForm.m_vcParamNameS.Count; i++)
            {
                mUnStepInfoTS.m_ParamNameIDS.Add(mainForm.m_vcParamNameS[i]);
            }
            int nRetCode = mUnStepInfoTS.Encode(writer,ref strError);
            if(nRetCode == 0)
            {
                return 0;
            }

            nLen = (int)((UInt64)writer.BaseStream.Position - nTmpRootInx); //整个缓冲区的大小

            writer.Flush();
            writer.Close();
            wm.Close();

            return nLen;
        }
        #endregion

        #region BarCode - dbc ID 变量更新
        /// <summary>
        /// Returns the variable ID of the first message sub-pack whose name contains "barcode", or
        /// 0 when none does. For example, "Cell_BARCODE_1" matches after ToLower.
        /// </summary>
        private UInt32 UpdateBarcodeDBCID()
        {
            MsgSubPackTS mMsgSubPackTS = mainForm.m_BusSubPackTS;


            UInt32 dwid = 0;
            string strBarcode = @"barcode";

            for (int i = 0; i < mMsgSubPackTS.m_vcMsgSubPackT.Count(); i++)
            {
                string str1 = new string(mMsgSubPackTS.m_vcMsgSubPackT[i].m_vcchName);

                if (str1.ToLower().IndexOf(strBarcode) >= 0)
                {
                    dwid = mMsgSubPackTS.m_vcMsgSubPackT[i].m_dwVarID;
                    break;
                }

            }
            return dwid;
        }
        #endregion


        #region 识别变量并创建转换变量
        /// <summary>
        /// For each step parameter flagged as a variable reference, the value is treated as an
        /// index into mainForm.m_vcParamNameS. A converted shadow variable is created when the
        /// parameter's type differs from the type the step needs. The method returns true in every
        /// case.
        /// </summary>
        private bool SetVarTransType(StepInfoTS stepInfoTs)
        {
            int nLen = 0;
            nLen = stepInfoTs.m_vcStep.Count();
            List<ParamName> hvcParams = mainForm.m_vcParamNameS;
            ExcuteCodeSList m_ExecInstructionsMsg = new ExcuteCodeSList();

            for (int i = 0; i < nLen; i++)
            {
                TagValueType btValType = TagValueType.eValue_u8;
                StepInfoT hStep = stepInfoTs.m_vcStep[i];
                if (hStep.boCtlParamValType)
                {
                    int ndx = (int)hStep.dwCtlParam;
                    // Both sides are widened to long, so a large UInt32 never becomes a negative
                    // index; hvcParams is read only inside this check.
                    if (((long)hStep.dwCtlParam) < ((long)hvcParams.Count()))
                    {
                        btValType = this.gGetVarDataTypeByParamName(hvcParams[ndx]);
                        if (TagValueType.eValue_float != btValType)
                        {
                            this.CreatTransDataTypeVar(hvcParams[ndx], TagValueType.eValue_float);
                        }



                    }
                    else
                    {
                        UInt32 handle = hStep.dwCtlParam;
                        Trace.Assert(false, "出现变量ID");
                        // The assert reports a failure each time this branch runs, but execution
                        // continues; the type is taken from bits 20 to 23 of the handle.
                        btValType = (TagValueType)(byte)((handle & 0x00F00000) >> (NEW_COL_PRT_AUXTEMPLW));
                    }

                }
                if (hStep.boCtlVoltValType)
                {
                    int ndx = (int)hStep.dwCtlVolt;
                    btValType = TagValueType.eValue_u8;
                    if (((long)hStep.dwCtlVolt) < ((long)hvcParams.Count()))
                    {
                        btValType = this.gGetVarDataTypeByParamName(hvcParams[ndx]);
                        // Cycle steps need the voltage field as u32, and all other steps need it
                        // as float.
                        if (EnumStepType.stCycle != hStep.btStepType)
                        {
                            if (TagValueType.eValue_float != btValType)
                            {
                                this.CreatTransDataTypeVar(hvcParams[ndx], TagValueType.eValue_float);
                            }

                        }
                        else
                        {
                            if (TagValueType.eValue_u32 != btValType)
                            {
                                this.CreatTransDataTypeVar(hvcParams[ndx], TagValueType.eValue_u32);
                            }
                        }

                    }
                    else
                    {
                        UInt32 handle = hStep.dwCtlVolt;
                        Trace.Assert(false, "出现变量ID");
                        btValType = (TagValueType)(byte)((handle & 0x00F00000) >> (NEW_COL_PRT_AUXTEMPLW));
                    }

                }
                if (hStep.boCtlParam1ValType)
                {
                    int ndx = (int)hStep.dwCtlParam1;
                    if (((long)hStep.dwCtlParam1) < ((long)hvcParams.Count()))
                    {
                        btValType = this.gGetVarDataTypeByParamName(hvcParams[ndx]);
                        if (TagValueType.eValue_float != btValType)
                        {
                            this.CreatTransDataTypeVar(hvcParams[ndx], TagValueType.eValue_float);
                        }

                    }
                    else
                    {
                        UInt32 handle = hStep.dwCtlParam1;
                        Trace.Assert(false, "出现变量ID");
                        btValType = (TagValueType)(byte)((handle & 0x00F00000) >> (NEW_COL_PRT_AUXTEMPLW));
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the shadow variable by the same suffix convention CreatTransDataTypeVar uses:
        /// ".STf" for float and ".STu" for u32. For example, "Temp1" as float looks up "Temp1.STf";
        /// any other type looks up an empty name.
        /// </summary>
        private UInt32 gGetVirTransVarIDByParamName(ParamName hParamName, TagValueType btValType)
        {
            String name = "";
            if (TagValueType.eValue_float == btValType)
            {
                name = hParamName.strName + ".STf";
            }
            else if (TagValueType.eValue_u32 == btValType)
            {
                name = hParamName.strName + ".STu";
            }
            return mainForm.m_AddConstomVarS.gGetVarID(name);
        }

        /// <summary>
        /// Returns false when any added message sub-pack has exactly this name, using an ordinal,
        /// case-sensitive comparison.
        /// </summary>
        private bool CheckVarMsgNameUnique(string strName)
        {
            MsgSubPackTAddS tAdd = mainForm.m_MsgSubPackTAddS;
            for (int i = 0; i < tAdd.m_vcMsgSubPackTAdds.Count; i++)
            {
                for (int j = 0; j < tAdd.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count; j++)
                {
                    String szName = new string(tAdd.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j].m_vcchName);
                    if (szName == strName)
                    {
                        return false;
                    }
                }
            }
            return true; 
        }
        /// <summary>
        /// Adds a custom variable of source eConstomType_ConstomerTransVir whose expression is the
        /// parameter name and whose name is the name plus the type suffix. An existing variable
        /// with that name stops the add, so repeated calls for the same parameter and type leave a
        /// single variable.
        /// </summary>
        private void CreatTransDataTypeVar(ParamName hParamName, TagValueType btDstValueType)
        {
            ConstomVar mConstomVar = new ConstomVar();
            mConstomVar.m_dwVarID = 0;
            mConstomVar.m_dValue = 0;
            mConstomVar.m_btValueType = btDstValueType;
            mConstomVar.m_dwUnit = 255;
            mConstomVar.m_btUpdateTime = EnumVarUpdateTime.eVarUpdateTime_Auto;

            mConstomVar.m_btVarSrc = EnumConstomType.eConstomType_ConstomerTransVir;

            mConstomVar.m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine;

            String szUnit = Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_None);
            mConstomVar.m_vcchUnit = szUnit.ToArray<char>();

            if (TagValueType.eValue_float == btDstValueType)
            {
                mConstomVar.m_vcchExpStr = hParamName.strName.ToArray<char>();
                String szName = hParamName.strName + ".STf";
                mConstomVar.m_vcchName = szName.ToArray<char>();
                // A clash with a message name only shows a message; creation still goes on.
                if (!CheckVarMsgNameUnique(szName))
                {
                    MessageBox.Show("VarName Error: " + szName);
                }

                // An existing shadow variable of the same name returns silently. A name held by
                // any other kind of variable shows an error and adds nothing.
                ConstomVar mConstomVarTmp = mainForm.m_AddConstomVarS.gGetConstomVarByName(szName);
                if (mConstomVarTmp != null)
                {
                    if (mConstomVarTmp.m_btVarSrc != EnumConstomType.eConstomType_ConstomerTransVir)
                    {
                        MessageBox.Show("VarName Error: " + szName);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }

            }
            else if (TagValueType.eValue_u32 == btDstValueType)
            {
                mConstomVar.m_vcchExpStr = hParamName.strName.ToArray<char>();
                String szName = hParamName.strName + ".STu";
                mConstomVar.m_vcchName = szName.ToArray<char>();
                if (!CheckVarMsgNameUnique(szName))
                {
                    MessageBox.Show("VarName Error: " + szName);
                }

                ConstomVar mConstomVarTmp = mainForm.m_AddConstomVarS.gGetConstomVarByName(szName);
                if (mConstomVarTmp != null)
                {
                    if (mConstomVarTmp.m_btVarSrc != EnumConstomType.eConstomType_ConstomerTransVir)
                    {
                        MessageBox.Show("VarName Error: " + szName);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }

            }
            // Reached only when no variable of that name exists yet.
            mainForm.m_AddConstomVarS.m_vcConstomVar.Add(mConstomVar);
        }

        #endregion
        /// <summary>
        /// Maps a stop-condition unit to a fixed system variable ID. Unlisted units give 0, and
        /// eUnit_VoltC shows an error message and also gives 0.
        /// </summary>
        public UInt32 gGetStepStopArgSysID(EnumUnitType eUnitStopCondType, EnumCndStep_Operator eCndStepOper)
        {
            UInt32 dwVarSys = 0;
            switch(eUnitStopCondType)
            {
                case EnumUnitType.eUnit_Volt:
                    {
                        dwVarSys = 0x01700024;
                        break;
                    }
                case EnumUnitType.eUnit_Curr:
                    {
                        dwVarSys = 0x01700023;
                        break;
                    }
                case EnumUnitType.eUnit_Time:
                    {
                        dwVarSys = 0x01500010;
                        break;
                    }
                case EnumUnitType.eUnit_Cap:
                    {
                        dwVarSys = 0x0170002F;
                        break;
                    }
                case EnumUnitType.eUnit_Eng:
                    {
                        dwVarSys = 0x01700032;
                        break;
                    }
                case EnumUnitType.eUnit_IR:
                    {
                        dwVarSys = 0x01700026;
                        break;
                    }
                case EnumUnitType.eUnit_Power:
                    {
                        dwVarSys = 0x01700025;
                        break;
                    }
                case EnumUnitType.eUnit_VoltC:
                    {
                        dwVarSys = (UInt32)(0);
                        MessageBox.Show(" VoltC Error!");
                        break;
                    }
                case EnumUnitType.eUnit_RSOC:
                    {
                        dwVarSys = 0x01700350;
                        break;
                    }
                case EnumUnitType.eUnit_ASOC:
                    {
                        dwVarSys = 0x0170034F;
                        break;
                    }
                case EnumUnitType.eUnit_Fading:
                    {
                        dwVarSys = 0x01700353;
                        break;
                    }
                case EnumUnitType.eUnit_Tempture:
                    {
                        dwVarSys = 0x0170034D;
                        break;
                    }
                case EnumUnitType.eUnit_RateStatic:
                    {
                        dwVarSys = 0x01700351;
                        break;
                    }
                case EnumUnitType.eUnit_RateDynamic:
                    {
                        dwVarSys = 0x01700352;
                        break;
                    }
                // Cell voltage maps to the same ID as eUnit_Volt.
                case EnumUnitType.eUnit_CellVolt:
                    {
                        dwVarSys = 0x01700024;
                        break;
                    }
                default:
                    dwVarSys = (UInt32)(0);
                    break;
            }
            return dwVarSys;
        }
	}





}
