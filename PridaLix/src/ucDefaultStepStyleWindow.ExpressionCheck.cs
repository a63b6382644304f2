/*
 * Builds the binary step image in memory: a file header, a table of section index entries, then a
 * series of sections. Each index entry is written first as a placeholder and later patched with
 * its section's type, start offset and length once that section has been written. CheckExpression
 * writes only the header and assist-data stage into a buffer it then closes, converts the steps
 * and checks whether the record fields fit. PreSpecialCodeData goes on to write the constants and
 * variables, the instructions, the record fields and the dynamic parameters. Both methods share
 * mainForm's ID counters, its constant tables and this control's mFileProsAndIndex,
 * mStepComAssistData and mRecordDataStSM, so the order of calls inside each method decides which
 * ID every variable receives. TransStepTPrtParam, AddNGParamsConstValueToList and the two
 * ExprWithID log helpers feed or record that same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// 将参数同ID对应起来，这样系统就可以识别这些变量的类型是什么了
        /// </summary>
        /// <param name="str">已经替换过ID的字符串</param>
        void WriteExprWithID(string str)
        {
            // The path points into the "log" folder under the application's startup folder, and
            // that folder must already exist, because the FileStream constructor throws
            // DirectoryNotFoundException for a missing directory.
            string datafile = Application.StartupPath + "\\log" + "\\ExprWithID.txt";
            // OpenOrCreate keeps the existing content, and the seek to the end below makes every
            // call append rather than overwrite what earlier calls wrote; ClearExprWithID is the
            // way to start the file over.
            using (FileStream fsResult = new FileStream(datafile, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter swResult = new StreamWriter(fsResult))
                {
                    swResult.BaseStream.Seek(0, SeekOrigin.End);
                    // The "\n" in the format plus the line break from WriteLine leave a blank line
                    // after each entry.
                    swResult.WriteLine("{0}\n", str, DateTime.Now);
                    swResult.Flush();
                }
            }
        }

        /// <summary>
        /// Empties the file that WriteExprWithID appends to: FileMode.Create truncates an existing
        /// file to zero length or creates a new one, and disposing the stream at once leaves it
        /// empty.
        /// </summary>
        void ClearExprWithID()
        {
            string datafile = Application.StartupPath + "\\log" + "\\ExprWithID.txt";
            using (FileStream fsResult = new FileStream(datafile, FileMode.Create, FileAccess.Write))
            {
            }
        }

        /// <summary>
        /// 转换所有的参数到Excute结构中,这样转换是避免在发过去时再临时转换参数
        /// </summary>
        /// <param name="stepInfoT"></param>
        /// <param name="stepInfoExcuteTmp"></param>
        void TransStepTPrtParam(ref StepInfoT stepInfoT, ref StepInfoExcute stepInfoExcuteTmp)
        {
            // nID is reused by every block below, and each block overwrites it with the
            // constant-table ID of its own value before reading it.
            UInt32 nID = 0;
            List<ParamName> paramS = mainForm.m_vcParamNameS;

            //先转换保护参数
            if (stepInfoT.dPrtVoltUpperValue != fDefaultValue)
            {
                // Every protection block follows one pattern: a value still equal to fDefaultValue
                // counts as not set and adds nothing; otherwise the value is narrowed to float and
                // looked up in the float constant table, and the returned ID is paired with the
                // block's fixed parameter code and appended to the step's ID reference list. The
                // list order therefore follows the order of these blocks, not the order of the
                // fields in StepInfoT.
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtVoltUpperValue);
                IDRefValueID paramId = new IDRefValueID();
                // dwValID carries the fixed parameter code of this field, while dwValueID points
                // into the constant table, so the receiver reads the value through an ID instead
                // of inline.
                paramId.dwValID = 0x06000031;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtVoltLowerValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtVoltLowerValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x06000030;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtCurrUpperValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtCurrUpperValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600002F;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtCurrLowerValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtCurrLowerValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600002E;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtCapUpperValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtCapUpperValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x06000040;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtEngUpperValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtEngUpperValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x06000041;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtVoltInspectValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtVoltInspectValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600003C;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtTemptureUpperValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtTemptureUpperValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x06000037;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtTemptureLowerValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtTemptureLowerValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x06000036;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtSingleVoltUpperValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtSingleVoltUpperValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600003E;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtSingleVoltLowerValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtSingleVoltLowerValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600003E;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtOpenVoltUpperValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtOpenVoltUpperValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600003E;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtOpenVoltLowerValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtOpenVoltLowerValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600003E;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtVoltDiffValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtVoltDiffValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600003E;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            if (stepInfoT.dPrtCurrDiffValue != fDefaultValue)
            {
                nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dPrtCurrDiffValue);
                IDRefValueID paramId = new IDRefValueID();
                paramId.dwValID = 0x0600003D;
                paramId.dwValueID = nID;
                stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
            }

            //再转换记录参数
            if (stepInfoT.btStepType != EnumStepType.stPulse && stepInfoT.btStepType != EnumStepType.stCycle)//脉冲和结束不要记录记数据
            {
                // Record settings are converted only for step types other than stPulse and
                // stCycle, so those two types never get record entries; any other type can add up
                // to three.
                if (stepInfoT.dRcrTimeValue != fDefaultValue)
                {
                    uint dwSec = 0, dwNsec = 0;
                    // An interval of 0 is replaced by 10000000 before the split, and because
                    // stepInfoT is passed by ref, the caller's step keeps that new value after
                    // this call.
                    if (stepInfoT.dRcrTimeValue == 0)
                    {
                        stepInfoT.dRcrTimeValue = 10000000;//就是10s
                    }
                    // The interval is split into seconds and nanoseconds for the two-part time
                    // table. For 2500000, the seconds are 2500000 / 1000000 = 2, and the remainder
                    // 500000 times 1000 gives 500000000 ns. The default 10000000 gives 10 s and 0
                    // ns.
                    dwSec = (UInt32)(stepInfoT.dRcrTimeValue / 1000000);
                    dwNsec = (UInt32)(stepInfoT.dRcrTimeValue % 1000000) * 1000;

                    // Time values are looked up in m_U32U32ConstVarS, keyed on both parts, rather
                    // than in the float table the other settings use.
                    nID = mainForm.m_U32U32ConstVarS.gGetIDByValue(dwSec, dwNsec);
                    IDRefValueID paramId = new IDRefValueID();
                    paramId.dwValID = 0x06000013;
                    paramId.dwValueID = nID;
                    stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
                }

                if (stepInfoT.dRcrVoltValue != fDefaultValue)
                {
                    // Voltage and current record values go through the float constant table just
                    // like the protection values above.
                    nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dRcrVoltValue);
                    IDRefValueID paramId = new IDRefValueID();
                    paramId.dwValueID = nID;
                    paramId.dwValID = 0x06000015;
                    stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
                }

                if (stepInfoT.dRcrCurrValue != fDefaultValue)
                {
                    nID = mainForm.m_FConstVarS.gGetIDByValue((float)stepInfoT.dRcrCurrValue);
                    IDRefValueID paramId = new IDRefValueID();
                    paramId.dwValID = 0x06000014;
                    paramId.dwValueID = nID;
                    stepInfoExcuteTmp.m_hIDRefValueIDs.m_vcIDRefValueID.Add(paramId);
                }
            }
        }

        /// <summary>
        /// 检查系统表达式是否正确
        /// </summary>
        bool CheckExpression(ref StepInfoTS m_StepInfos, TestInfo m_TestInfo, ref string strError)
        {
            // The image buffer has a fixed size of m_nExeStepLen bytes. A MemoryStream built over
            // an existing array cannot grow, so writing past that size throws
            // NotSupportedException.
            Byte[] byIns = new Byte[m_nExeStepLen];
            Stream iStreamStep = new MemoryStream(byIns);
            BinaryWriter binStepWriter = new BinaryWriter(iStreamStep);

            Byte[] byVar = new Byte[3];//保留变量

            //替换全局变量
            m_StepInfos.m_DBTestInfoExpand.fChgMaxValue = fChgMaxVolt;

            // The variable numbering restarts at 0x4000 on every build. SetNoMemoryVarID and the
            // global ID calculation below both start from this value, so this assignment must come
            // first.
            mainForm.m_dwGlbalIDNoMem = 0x4000;
            UInt32 nMemVarCnt = 0;
            // When the step variables can't be converted the method returns false, and strError is
            // not set on this path.
            if (!TransStepVarToList(m_StepInfos))//保存
            {
                return false;
            }
            SetNoMemoryVarID(ref mFileProsAndIndex, ref mainForm.m_dwGlbalIDNoMem, ref nMemVarCnt);

            Int64 nStartPos = binStepWriter.BaseStream.Position;

            // The header is encoded before the index table, so the first index entry starts right
            // after the header's encoded bytes.
            mFileProsAndIndex.dwSectionCnt = 11;
            mFileProsAndIndex.dwCRC32 = 0;
            mFileProsAndIndex.dwVersion = 1;
            mFileProsAndIndex.Encode(binStepWriter, ref strError);
            // nSectionStartPos keeps the position of each placeholder entry so that the code can
            // seek back to it later. btSectionType is n + 1, so entry 0 carries type 1, entry 1
            // type 2 and so on, matching the type bytes written when the entries are patched.
            long[] nSectionStartPos = new long[NEW_COL_INIT_STEP];
            for (int n = 0; n < NEW_COL_INIT_STEP; n++)
            {
                mFileProsAndIndex.sectionIndex[n].btSectionType = (byte)(n + 1);//这样做是为了可以以後新增类型
                nSectionStartPos[n] = binStepWriter.BaseStream.Position;
                mFileProsAndIndex.sectionIndex[n].Encode(binStepWriter, ref strError);
            }

            mStepComAssistData.fSpecCap = m_TestInfo.fSpecCap;
            mStepComAssistData.fMaterialQuality = m_TestInfo.fMaterialQuality;

            // The current local time is stored field by field, with month, day, hour, minute and
            // second narrowed to Char.
            DateTime dtTmp = new DateTime();
            dtTmp = DateTime.Now;
            mStepComAssistData.i64Time.year = (short)dtTmp.Year;
            mStepComAssistData.i64Time.month = (Char)dtTmp.Month;
            mStepComAssistData.i64Time.day = (Char)dtTmp.Day;
            mStepComAssistData.i64Time.hour = (Char)dtTmp.Hour;
            mStepComAssistData.i64Time.minute = (Char)dtTmp.Minute;
            mStepComAssistData.i64Time.second = (Char)dtTmp.Second;

            mStepComAssistData.szBatch = m_TestInfo.szBatch;
            mStepComAssistData.szBatteryModel = m_TestInfo.szBatteryModel;
            mStepComAssistData.szTestName = m_TestInfo.szStepName;

            // nCurrentPos marks where the assist data starts, and the position after encoding
            // minus this value gives its length.
            long nAssistStartPos = 0;
            long nCurrentPos = binStepWriter.BaseStream.Position;
            UInt32 nAssistLen = 0;
            mStepComAssistData.Encode(binStepWriter, ref strError);

            //记录段的值
            nAssistStartPos = binStepWriter.BaseStream.Position;
            nAssistLen = (UInt32)(nAssistStartPos - nCurrentPos);
            // The length is measured again after the padding, so the length stored in the index
            // includes the padding bytes.
            nAddSpaceTo16(binStepWriter, nAssistLen);//16对齐

            nAssistStartPos = binStepWriter.BaseStream.Position;
            nAssistLen = (UInt32)(nAssistStartPos - nCurrentPos);

            // Patches index entry 0 with type byte 1, three reserved zero bytes, the section start
            // as UInt32 and its padded length as UInt32, 12 bytes in all. The writer then seeks
            // back to the end of the data so that the next section follows directly.
            binStepWriter.Seek((int)nSectionStartPos[0], System.IO.SeekOrigin.Begin);
            binStepWriter.Write((Byte)1);
            binStepWriter.Write(byVar, 0, byVar.Length);
            binStepWriter.Write((UInt32)(nCurrentPos));
            binStepWriter.Write(nAssistLen);
            binStepWriter.Seek((int)nAssistStartPos, System.IO.SeekOrigin.Begin);

            //全局变量开始位置
            Int64 nGlobalIDPos = binStepWriter.BaseStream.Position - nStartPos;//这里是减去独立步骤文件在整个文件中的开始位置
            // Global IDs continue from m_dwGlbalIDNoMem, one ID per 4 bytes already written since
            // nStartPos. For example, after 0x200 bytes the next global ID is 0x4000 + 0x80 =
            // 0x4080.
            mainForm.m_dwGlbalID = mainForm.m_dwGlbalIDNoMem + (UInt32)(nGlobalIDPos / 4);

            //添加系统参数变量
            mainForm.m_vcSysVar.Clear();
            // m_vcSysVar is emptied first so that a repeated build doesn't list the system
            // constants twice. SetConstValue receives m_dwGlbalID by ref as its numbering start.
            SetConstValue(ref mainForm.m_dwGlbalID, ref mainForm.m_vcSysVar);

            //再转换为代执行的指令格式,主要区分了OCV的一些流程
            StepInfoExcuteS stepInfoExcuteS = new StepInfoExcuteS();
            // The steps are converted only after the system constants are set up. A failed
            // conversion returns false.
            if (!TransStepTToExcute(ref m_StepInfos, ref stepInfoExcuteS, false))
            {
                return false;
            }

            //写入到临时文件中
            binStepWriter.Close();
            iStreamStep.Close();

            //将记录数据段的变量替换一下
            UpdateRecordFileID();

            //作一下检查，记录的数据长度是不是足够
            int nRecordField = 0;
            TagValueType type = TagValueType.eValue_u8;
            for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
            {
                // The value type is taken from the bits under mask 0x00F00000, shifted down by
                // NEW_COL_PRT_AUXTEMPLW. Misc.gGetVarSizeByValueType turns that type into a byte
                // size, and the sizes are summed over all record fields.
                type = (TagValueType)(byte)((mRecordDataStSM.m_vcRecordDataSt[i].dwVarID & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW);
                nRecordField += Misc.gGetVarSizeByValueType(type);
            }

            // This check keeps 3 * 2 + 2 = 8 bytes free. With nMaxRecordDFData at 100, a total of
            // 92 bytes or more fails and strError gets the localized "record too much" text.
            // WriteRecordFileData checks only against nMaxRecordDFData itself.
            if (nRecordField >= nMaxRecordDFData - (3 * 2 + 2))
            {
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordTooMuch);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes, in place, every entry of mainForm.m_AddConstomVarS whose source is
        /// eConstomType_ConstomerTransVir.
        /// </summary>
        void CleanVirTransVar()
        {
            ConstomVarS constomVarS = mainForm.m_AddConstomVarS;
            //删除所有虚拟变量
            for (int i = 0; i < constomVarS.m_vcConstomVar.Count(); i++)
            {
                if (constomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir)
                {
                    constomVarS.m_vcConstomVar.RemoveAt(i);
                    // Stepping i back after RemoveAt makes the loop look next at the element that
                    // moved into slot i, so two matches next to each other are both removed.
                    i--;
                }
            }
        }

        //为了加速而直译缓存的方法
        /// <summary>
        /// 保存流程到直译缓存中
        /// </summary>
        /// <param name="m_StepInfos"></param>
        /// <param name="m_TestInfo"></param>
        /// <returns></returns>
        bool PreSpecialCodeData(ref StepInfoTS m_StepInfos, TestInfo m_TestInfo, ref string strError)
        {
            // Four fixed buffers of m_nExeStepLen bytes are set up: the image itself, the
            // instruction data (byIns), the dynamic parameters (byRt) and one more that goes to
            // WriteStepTDemo. None of them can grow beyond that size.
            Stream iStreamStep = new MemoryStream(new Byte[m_nExeStepLen]);
            BinaryWriter binStepWriter = new BinaryWriter(iStreamStep);
            Byte[] byIns = new Byte[m_nExeStepLen];
            BinaryWriter binInsWriter = new BinaryWriter(new MemoryStream(byIns));
            Byte[] byRt = new Byte[m_nExeStepLen];
            BinaryWriter binRtWriter = new BinaryWriter(new MemoryStream(byRt));
            BinaryWriter binBtWriter = new BinaryWriter(new MemoryStream(new Byte[m_nExeStepLen]));
            Byte[] byVar = new Byte[3];//保留变量

            //替换全局变量
            m_StepInfos.m_DBTestInfoExpand.fChgMaxValue = fChgMaxVolt;

            // The preparation is the same as in CheckExpression, with more steps. Virtual transfer
            // variables are removed before SetVarTransType assigns variable IDs to the step
            // parameters. The NG limits are added to the constant tables before any constant is
            // written out.
            mainForm.m_dwGlbalIDNoMem = 0x4000;
            UInt32 nMemVarCnt = 0;
            if (!TransStepVarToList(m_StepInfos))//保存
            {
                return false;
            }

            CleanVirTransVar();//删除自定义的虚拟变量
            SetVarTransType(m_StepInfos);//设置步骤中参数的变量ID
            SetNoMemoryVarID(ref mFileProsAndIndex, ref mainForm.m_dwGlbalIDNoMem, ref nMemVarCnt);
            AddNGParamsConstValueToList();

            // The barcode ID from UpdateBarcodeDBCID is stored on m_StepInfos before the steps are
            // converted.
            UInt32 dwBarcodeID = UpdateBarcodeDBCID();
            m_StepInfos.m_dwBarcodeID = dwBarcodeID;

            Int64 nStartPos = binStepWriter.BaseStream.Position;

            mFileProsAndIndex.dwSectionCnt = 11;
            mFileProsAndIndex.dwCRC32 = 0;
            // The header and the assist section are laid out as in CheckExpression, except for
            // header version 19.
            mFileProsAndIndex.dwVersion = 19;
            mFileProsAndIndex.Encode(binStepWriter, ref strError);
            long[] nSectionStartPos = new long[NEW_COL_INIT_STEP];
            for (int n = 0; n < NEW_COL_INIT_STEP; n++)
            {
                mFileProsAndIndex.sectionIndex[n].btSectionType = (byte)(n + 1);//这样做是为了可以以後新增类型
                nSectionStartPos[n] = binStepWriter.BaseStream.Position;
                mFileProsAndIndex.sectionIndex[n].Encode(binStepWriter, ref strError);
            }

            mStepComAssistData.fSpecCap = m_TestInfo.fSpecCap;
            mStepComAssistData.fMaterialQuality = m_TestInfo.fMaterialQuality;

            DateTime dtTmp = new DateTime();
            dtTmp = DateTime.Now;
            mStepComAssistData.i64Time.year = (short)dtTmp.Year;
            mStepComAssistData.i64Time.month = (Char)dtTmp.Month;
            mStepComAssistData.i64Time.day = (Char)dtTmp.Day;
            mStepComAssistData.i64Time.hour = (Char)dtTmp.Hour;
            mStepComAssistData.i64Time.minute = (Char)dtTmp.Minute;
            mStepComAssistData.i64Time.second = (Char)dtTmp.Second;

            mStepComAssistData.szBatch = m_TestInfo.szBatch;
            mStepComAssistData.szBatteryModel = m_TestInfo.szBatteryModel;
            mStepComAssistData.szTestName = m_TestInfo.szStepName;

            // In this method nAssistStartPos marks the section start and nCurrentPos its end, the
            // reverse of the naming in CheckExpression; the values written to index entry 0 are
            // the same.
            long nAssistStartPos = binStepWriter.BaseStream.Position;
            long nCurrentPos = 0;
            UInt32 nAssistLen = 0;
            mStepComAssistData.Encode(binStepWriter, ref strError);

            //记录段的值
            nCurrentPos = binStepWriter.BaseStream.Position;
            nAssistLen = (UInt32)(nCurrentPos - nAssistStartPos);
            nAddSpaceTo16(binStepWriter, nAssistLen);//16对齐

            nCurrentPos = binStepWriter.BaseStream.Position;
            nAssistLen = (UInt32)(nCurrentPos - nAssistStartPos);

            binStepWriter.Seek((int)nSectionStartPos[0], System.IO.SeekOrigin.Begin);
            binStepWriter.Write((Byte)1);
            binStepWriter.Write(byVar, 0, byVar.Length);
            binStepWriter.Write((UInt32)(nAssistStartPos));
            binStepWriter.Write(nAssistLen);
            binStepWriter.Seek((int)nCurrentPos, System.IO.SeekOrigin.Begin);

            //全局变量开始位置
            Int64 nGlobalIDPos = binStepWriter.BaseStream.Position - nStartPos;//这里是减去独立步骤文件在整个文件中的开始位置
            // The global ID base is derived as in CheckExpression: m_dwGlbalIDNoMem plus one ID
            // per 4 bytes written so far.
            mainForm.m_dwGlbalID = mainForm.m_dwGlbalIDNoMem + (UInt32)(nGlobalIDPos / 4);

            //添加系统参数变量
            mainForm.m_vcSysVar.Clear();
            SetConstValue(ref mainForm.m_dwGlbalID, ref mainForm.m_vcSysVar);

            //再转换为代执行的指令格式,主要区分了OCV的一些流程
            StepInfoExcuteS stepInfoExcuteS = new StepInfoExcuteS();
            if (!TransStepTToExcute(ref m_StepInfos, ref stepInfoExcuteS, false))
            {
                return false;
            }

            // Section type 2 starts here. It holds the system constants, then the byte list, then
            // the initial values of the custom variables, and each writer takes m_dwGlbalID by
            // ref.
            nAssistStartPos = binStepWriter.BaseStream.Position;

            WriteConstVarID(ref mainForm.m_vcSysVar, ref binStepWriter, ref strError);
            WriteByteList(ref mainForm.m_dwGlbalID, ref binStepWriter, ref strError);

            //初始化一下自定义变量传递值
            mainForm.m_dwCustomVarInitID = mainForm.m_dwGlbalID;
            // m_dwCustomVarInitID and m_dwCustomVarInitEndID are read just before and just after
            // the custom-variable initial values are written, bracketing the IDs used by that
            // call.
            mainForm.m_AddConstomVarS.WriteCustomVarInitValue(ref mainForm.m_dwGlbalID, ref binStepWriter, m_bResetStep, ref strError);
            mainForm.m_dwCustomVarInitEndID = mainForm.m_dwGlbalID;

            // NG parameter and SMB variable IDs are updated only after the custom variable initial
            // values have been written.
            UpdateNGParametersID();//更新不合格参数ID
            UpdateSetSMBVarID();

            if (Trans2SIMFile(ref m_StepInfos))
            {
                return false;
            }

            nCurrentPos = binStepWriter.BaseStream.Position;
            nAssistLen = (UInt32)(nCurrentPos - nAssistStartPos);

            // Index entry 1 gets type 2 and the byte count written since nAssistStartPos. This
            // section gets no padding call before it is measured.
            binStepWriter.Seek((int)nSectionStartPos[1], System.IO.SeekOrigin.Begin);
            binStepWriter.Write((Byte)2);//先写入类型
            binStepWriter.Write(byVar, 0, byVar.Length);//保留变量
            binStepWriter.Write((UInt32)nAssistStartPos);//写入段落开始地址
            binStepWriter.Write(nAssistLen);//写入段落长度
            binStepWriter.Seek((int)nCurrentPos, System.IO.SeekOrigin.Begin);

            int nDFLen = 0;
            int nSpecialLen = 0;
            UInt32 nDFInitVarID = 0;
            nAssistStartPos = binStepWriter.BaseStream.Position;

            // nIndex has one slot per converted step. WriteStepTDemo fills it with offsets that
            // are made absolute further down by adding the dynamic-parameter section's start.
            int nInstNumCount = stepInfoExcuteS.m_vcStep.Count();
            long[] nIndex = new Int64[nInstNumCount];

            // WriteStepTDemo writes into byIns and byRt through their own writers. It returns
            // nIns, the number of bytes of byRt that are copied later, and sets nDFLen, the number
            // of bytes of byIns copied right below.
            int nIns = WriteStepTDemo(ref m_StepInfos, ref nIndex, ref nDFInitVarID,
                stepInfoExcuteS, mFileProsAndIndex.nRunStackOffset, ref binInsWriter, ref binRtWriter, ref binBtWriter, ref nDFLen, ref nSpecialLen, ref strError);
            binStepWriter.Write(byIns, 0, nDFLen);//写入参数缓存

            nAssistLen = (UInt32)(binStepWriter.BaseStream.Position - nAssistStartPos);
            nAddSpaceTo16(binStepWriter, nAssistLen);//16对齐

            nAssistLen = (UInt32)(binStepWriter.BaseStream.Position - nAssistStartPos);
            nCurrentPos = binStepWriter.BaseStream.Position;
            binStepWriter.Seek((int)nSectionStartPos[2], System.IO.SeekOrigin.Begin);
            binStepWriter.Write((Byte)3);
            binStepWriter.Write(byVar, 0, byVar.Length);
            binStepWriter.Write((UInt32)(nAssistStartPos));
            binStepWriter.Write(nAssistLen);
            binStepWriter.Seek((int)nCurrentPos, System.IO.SeekOrigin.Begin);
            // The instruction section's start plus the header's nImageOffset must equal the
            // nDFInitVarID value that WriteStepTDemo reported. On a mismatch the method shows a
            // message box and returns false without setting strError.
            if (nAssistStartPos + mFileProsAndIndex.nImageOffset != nDFInitVarID)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InstEntryNotMatchIndex));
                return false;
            }

            //写入记录字段地址和变量
            if (!WriteRecordFileData(ref nSectionStartPos, binStepWriter, ref strError))
            {
                return false;
            }

            //不同类型写入记录参数
            WriteRTFileData(ref nSectionStartPos, binStepWriter, ref strError);

            #region                 //写入特殊处理部分
            // WriteRecordFileData and WriteRTFileData have written their sections just before this
            // point. Section type 6 starts here with the first nIns bytes of byRt.
            nAssistStartPos = binStepWriter.BaseStream.Position;
            binStepWriter.Write(byRt, 0, nIns);//写入动态参数

            nAssistLen = (UInt32)(binStepWriter.BaseStream.Position - nAssistStartPos);
            nAddSpaceTo16(binStepWriter, nAssistLen);//16对齐

            nCurrentPos = binStepWriter.BaseStream.Position;
            nAssistLen = (UInt32)(binStepWriter.BaseStream.Position - nAssistStartPos);
            // Index entry 5 gets type 6, and its length includes the padding added just before.
            binStepWriter.Seek((int)nSectionStartPos[5], System.IO.SeekOrigin.Begin);
            binStepWriter.Write((Byte)6);
            binStepWriter.Write(byVar, 0, byVar.Length);
            binStepWriter.Write((UInt32)(nAssistStartPos));
            binStepWriter.Write(nAssistLen);
            binStepWriter.Seek((int)nCurrentPos, System.IO.SeekOrigin.Begin);

            //重新把要转向的步骤的地址调整好
            for (int i = 0; i < nInstNumCount; i++)
            {
                // The code writes step i's address at section start + 16 + 4 + 32 * i, one 32-byte
                // slot per step after a 16-byte lead. With the section at 0x400, step 2's address
                // goes to 0x400 + 20 + 64 = 0x454 and equals its offset plus 0x400.
                nIndex[i] += nAssistStartPos;
                binStepWriter.Seek((int)nAssistStartPos + 16 + 4 + 32 * i, System.IO.SeekOrigin.Begin);
                binStepWriter.Write((UInt32)nIndex[i]);
            }
            // The writer returns to the end of the written data after the slots are patched, so
            // position-based values below measure the whole image.
            binStepWriter.Seek((int)nCurrentPos, System.IO.SeekOrigin.Begin);
            #endregion

            //记录此处的位置是为了要检查不同的，如果这里没有检查过，说明有部分不能会改变系统保存的设置
            UInt32 nSpecialIDPos = (UInt32)(binStepWriter.BaseStream.Position - nStartPos);
            // m_dwSpecialID is derived like the global ID: m_dwGlbalIDNoMem plus one ID per 4
            // bytes written since nStartPos.
            mainForm.m_dwSpecialID = mainForm.m_dwGlbalIDNoMem + nSpecialIDPos / 4;

            // The writers are flushed and closed, and no buffer is returned, so what this method
            // leaves behind is the state it updated: ID counters, variable lists, constant tables
            // and the record list.
            binInsWriter.Flush();
            binRtWriter.Flush();
            binBtWriter.Flush();
            binStepWriter.Flush();
            binInsWriter.Close();
            binRtWriter.Close();
            binBtWriter.Close();
            binStepWriter.Close();
            iStreamStep.Close();

            return true;
        }

        /// <summary>
        /// 按照8Byte对齐方式写入记录字段(半步数据)
        /// </summary>
        bool WriteRecordFileData(ref long[] nSectionStartPos, BinaryWriter binStream, ref string strError)
        {
            // Writes section type 4: a UInt32 count followed by one UInt32 variable ID per record
            // field, then padding, and patches index entry 3. On a size mismatch it shows a
            // message box and returns false without setting strError.
            Int64 nStartPos = 0;
            Int64 nCurrentPos = 0;
            Int64 nLen = 0;
            int nInstNumCount = 0;

            Byte[] byVar = new Byte[3];//保留变量
            //先检查自定义变量中是否有ID号为22020116的变量，如果没有，加上这个,但是只有在试验模式下才添加,而且只添加还没编辑时的步骤
            nStartPos = binStream.BaseStream.Position;//这是记录段开始的地方
            if (!m_bResetStep && !mainForm.m_bReadOnly)//编辑状态改了步骤RecordData节不用进行
            {
                // && binds tighter than ||, so this check passes either for mode 1 in experiment
                // view or for any build-test view, and only when the step is not being reset and
                // the window isn't read-only.
                if (1 == mainForm.m_mode && EnumShowMode.eShowMode_Experiment == mainForm.m_eShowMode || EnumShowMode.eShowMode_BuildTest == mainForm.m_eShowMode)//生产厂家在定义实验步骤时如果记录数据段存在对实验人员而言必须加上"系统工步"
                {
                    bool bHave = false;
                    for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
                    {
                        // Presence is judged by name: the name of custom variable 22020116 is
                        // compared with the name of each record field whose source is
                        // eParamSrc_Custom, and the first match ends the search.
                        string str = new string((mainForm.m_AddConstomVarS.gGetConstomVarByID(22020116)).m_vcchName);
                        RecordDataSt recordField = mRecordDataStSM.m_vcRecordDataSt[i];
                        if (recordField.btDataSrc == (int)EnumParamSrc.eParamSrc_Custom)
                        {
                            string s = new string(recordField.m_vcchName);
                            if (str.Equals(s))
                            {
                                bHave = true;
                                break;
                            }
                        }
                    }
                    if (bHave == false)
                    {
                        // When no match is found, the field is appended at the end of the list, so
                        // it counts in the size checks below and its ID is written last.
                        RecordDataSt record = new RecordDataSt();
                        record.dwVarID = 22020116;
                        record.btDataSrc = (Byte)EnumParamSrc.eParamSrc_Custom;
                        record.m_vcchName = mainForm.m_AddConstomVarS.gGetConstomVarByID(22020116).m_vcchName;
                        mRecordDataStSM.m_vcRecordDataSt.Add(record);
                    }
                }
            }

            // vcRecordField collects the IDs to write, while the shared mvcRecordField receives
            // the record fields themselves in the same order; both are emptied first so that
            // repeated builds start fresh.
            List<UInt32> vcRecordField = new List<UInt32>();
            vcRecordField.Clear();
            mvcRecordField.Clear();

            //更新系统参数ID,这里系统参数对应的本身就是变量的ID，系统参数Id编辑时当初设置的，然后入ID里还是
            //什么值就是什么值。然后这里更新的就是系统参数对应的名称对应的变量ID？这个变量ID是怎么来的？知道了名称但是
            //不知道这个变量ID的。

            UpdateRecordFileID();//更新和系统参数对应的而且还没转换ID的参数
            int nRecordField = 0;
            TagValueType type = TagValueType.eValue_u8;

            for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
            {
                mvcRecordField.Add(mRecordDataStSM.m_vcRecordDataSt[i]);
                vcRecordField.Add(mRecordDataStSM.m_vcRecordDataSt[i].dwVarID);
                // Each field's size is summed the same way as in CheckExpression: the type is
                // taken from the masked ID bits and converted to a byte size.
                type = (TagValueType)(byte)((mRecordDataStSM.m_vcRecordDataSt[i].dwVarID & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW);
                nRecordField += Misc.gGetVarSizeByValueType(type);
            }

            //只在试验和生产模式下才检查，用于设计模式时字段的大小是会变化的
            if (5 == mainForm.m_mode || m_bResetStep)
            {
                // In mode 5 or when a step is reset, the total must exactly equal m_nOneDFLen, and
                // the message appends that expected length.
                if (m_nOneDFLen != nRecordField)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RecordLenNotMatchDFLen) + m_nOneDFLen.ToString());//"记录数据长度与单层数据长度不匹配，采用当前数据长度"
                    return false;
                }
            }
            if (nRecordField >= nMaxRecordDFData)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RecordTooMuch));//"记录数据缓存不足"
                return false;
            }

            nInstNumCount = vcRecordField.Count;
            // Three fields, for example, give 4 + 3 * 4 = 16 bytes before padding.
            binStream.Write((UInt32)nInstNumCount);
            for (int i = 0; i < vcRecordField.Count; i++)
                binStream.Write(vcRecordField[i]);

            nCurrentPos = binStream.BaseStream.Position;
            nLen = nCurrentPos - nStartPos;
            nAddSpaceTo16(binStream, (UInt32)nLen);//16对齐

            nCurrentPos = binStream.BaseStream.Position;
            nLen = nCurrentPos - nStartPos;

            // Patches index entry 3 with type 4, using the start position captured before the
            // count was written.
            binStream.Seek((int)nSectionStartPos[3], System.IO.SeekOrigin.Begin);
            binStream.Write((Byte)4);
            binStream.Write(byVar, 0, byVar.Length);
            binStream.Write((UInt32)(nStartPos));
            binStream.Write((UInt32)nLen);
            binStream.Seek((int)nCurrentPos, System.IO.SeekOrigin.Begin);

            return true;
        }

        /// <summary>
        /// 将不合格参数中需要的常数变量放到常数表中
        /// </summary>
        void AddNGParamsConstValueToList()
        {
            // Rows marked m_bSpaceRow are skipped. For every other row, dwVarID is first resolved
            // by name, and then the literal min and max limits are registered in the constant
            // table that matches the variable's value type, so they have constant IDs before the
            // constants are written.
            string strTmp = "";
            NGParameterStS NGParameters = mainForm.m_NGParameters;
            for (int i = 0; i < NGParameters.m_vcNGParameterStS.Count; i++)
            {
                if (NGParameters.m_vcNGParameterStS[i].m_bSpaceRow)
                {
                    continue;
                }
                strTmp = new string(NGParameters.m_vcNGParameterStS[i].m_vcchName);
                // Custom parameters take their ID from the custom variable table, and constants
                // take it from m_BusSubPackTS; rows from any other source keep the dwVarID they
                // already hold.
                if (NGParameters.m_vcNGParameterStS[i].btDataSrc == (Byte)EnumParamSrc.eParamSrc_Custom)
                {
                    NGParameters.m_vcNGParameterStS[i].dwVarID = mainForm.m_AddConstomVarS.gGetVarID(strTmp);
                }
                else if (NGParameters.m_vcNGParameterStS[i].btDataSrc == (Byte)EnumParamSrc.eParamSrc_Const)
                {
                    NGParameters.m_vcNGParameterStS[i].dwVarID = mainForm.m_BusSubPackTS.gGetIDByName(strTmp);
                }

                UInt32 btType = NGParameters.m_vcNGParameterStS[i].dwVarID;
                // A min limit that refers to a variable (bValMinVar) registers no constant.
                if (!NGParameters.m_vcNGParameterStS[i].bValMinVar)
                {
                    btType = ((btType & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW);
                    // Value types are routed as follows: i32 and i16 go to the int table, u8, u16
                    // and u32 to the UInt32 table, i64 to the 64-bit table through a UInt64 cast,
                    // d to the double table, uTim is split into two parts, and any other type
                    // falls back to the float table.
                    if (btType == (int)TagValueType.eValue_i32 || btType == (int)TagValueType.eValue_i16)
                    {
                        mainForm.m_IntConstVarS.AddIntConstVarID((int)NGParameters.m_vcNGParameterStS[i].fValueMin);
                    }
                    else if (btType == (int)TagValueType.eValue_u8 || btType == (int)TagValueType.eValue_u32 || btType == (int)TagValueType.eValue_u16 || btType == (int)TagValueType.eValue_u8)
                    {
                        mainForm.m_U32ConstVarS.AddU32ConstVarID((UInt32)NGParameters.m_vcNGParameterStS[i].fValueMin);
                    }
                    else if (btType == (int)TagValueType.eValue_i64)
                    {
                        mainForm.m_U64ConstVarS.AddI64ConstVarID((UInt64)NGParameters.m_vcNGParameterStS[i].fValueMin);
                    }
                    else if (btType == (int)TagValueType.eValue_d)
                    {
                        mainForm.m_DConstVarS.AddDConstVarID(NGParameters.m_vcNGParameterStS[i].fValueMin);
                    }
                    else if (btType == (int)TagValueType.eValue_uTim)//时间在参数表上只有一格，在存储的是两格，所以要添加两个参数值
                    {
                        UInt32 dwSec = 0, dwNsec = 0;
                        dwSec = (UInt32)NGParameters.m_vcNGParameterStS[i].fValueMin;

                        // The fraction becomes nanoseconds: a min of 1.5 gives dwSec 1 and dwNsec
                        // (1.5 - 1) * 1000 * 1000 * 1000 = 500000000.
                        dwNsec = (UInt32)((NGParameters.m_vcNGParameterStS[i].fValueMin - dwSec) * 1000 * 1000 * 1000);
                        mainForm.m_U32U32ConstVarS.AddU32U32ConstVarID(dwSec, dwNsec);
                    }
                    else
                    {
                        mainForm.m_FConstVarS.AddFConstVarID(NGParameters.m_vcNGParameterStS[i].fValueMin);
                    }
                }

                btType = NGParameters.m_vcNGParameterStS[i].dwVarID;
                if (!NGParameters.m_vcNGParameterStS[i].bValMaxVar)
                {
                    // The max counts as empty when its value cut to int equals nEmptyVal. In that
                    // case a large type-specific placeholder is registered instead: int.MaxValue,
                    // UInt32.MaxValue, Int64.MaxValue, 99999999 for double, UInt32.MaxValue for
                    // both time parts, or 100000000 for float.
                    if (nEmptyVal == (int)NGParameters.m_vcNGParameterStS[i].fValueMax)//如果是最大值中是空，添加一个最大值
                    {
                        btType = ((btType & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW);
                        if (btType == (int)TagValueType.eValue_i32 || btType == (int)TagValueType.eValue_i16)
                        {
                            int nVal = int.MaxValue;
                            mainForm.m_IntConstVarS.AddIntConstVarID(nVal);
                        }
                        else if (btType == (int)TagValueType.eValue_u8 || btType == (int)TagValueType.eValue_u32 || btType == (int)TagValueType.eValue_u16 || btType == (int)TagValueType.eValue_u8)
                        {
                            UInt32 dwVal = UInt32.MaxValue;
                            mainForm.m_U32ConstVarS.AddU32ConstVarID(dwVal);
                        }
                        else if (btType == (int)TagValueType.eValue_i64)
                        {
                            UInt64 ddwVal = (UInt64)Int64.MaxValue;
                            mainForm.m_U64ConstVarS.AddI64ConstVarID(ddwVal);
                        }
                        else if (btType == (int)TagValueType.eValue_d)
                        {
                            double dVal = 99999999;
                            mainForm.m_DConstVarS.AddDConstVarID(dVal);
                        }
                        else if (btType == (int)TagValueType.eValue_uTim)
                        {
                            UInt32 dwSec = UInt32.MaxValue;
                            UInt32 dwNsec = UInt32.MaxValue;
                            mainForm.m_U32U32ConstVarS.AddU32U32ConstVarID(dwSec, dwNsec);
                        }
                        else
                        {
                            float fVal = 100000000;
                            mainForm.m_FConstVarS.AddFConstVarID(fVal);
                        }

                    }
                    else
                    {
                        // A max that is set is routed exactly like the min above, including the
                        // split of time values into seconds and nanoseconds.
                        btType = ((btType & 0x00F00000) >> NEW_COL_PRT_AUXTEMPLW);
                        if (btType == (int)TagValueType.eValue_i32 || btType == (int)TagValueType.eValue_i16)
                        {
                            mainForm.m_IntConstVarS.AddIntConstVarID((int)NGParameters.m_vcNGParameterStS[i].fValueMax);
                        }
                        else if (btType == (int)TagValueType.eValue_u8 || btType == (int)TagValueType.eValue_u32 || btType == (int)TagValueType.eValue_u16 || btType == (int)TagValueType.eValue_u8)
                        {
                            mainForm.m_U32ConstVarS.AddU32ConstVarID((UInt32)NGParameters.m_vcNGParameterStS[i].fValueMax);
                        }
                        else if (btType == (int)TagValueType.eValue_i64)
                        {
                            mainForm.m_U64ConstVarS.AddI64ConstVarID((UInt64)NGParameters.m_vcNGParameterStS[i].fValueMax);
                        }
                        else if (btType == (int)TagValueType.eValue_d)
                        {
                            mainForm.m_DConstVarS.AddDConstVarID(NGParameters.m_vcNGParameterStS[i].fValueMax);
                        }
                        else if (btType == (int)TagValueType.eValue_uTim)
                        {
                            UInt32 dwSec = 0, dwNsec = 0;
                            dwSec = (UInt32)NGParameters.m_vcNGParameterStS[i].fValueMax;

                            dwNsec = (UInt32)((NGParameters.m_vcNGParameterStS[i].fValueMax - dwSec) * 1000 * 1000 * 1000);
                            mainForm.m_U32U32ConstVarS.AddU32U32ConstVarID(dwSec, dwNsec);
                        }
                        else
                        {
                            mainForm.m_FConstVarS.AddFConstVarID(NGParameters.m_vcNGParameterStS[i].fValueMax);
                        }
                    }
                }
            }

        }

    }

}
