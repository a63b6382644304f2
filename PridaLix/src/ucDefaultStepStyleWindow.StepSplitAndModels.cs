/*
 * Turns a loaded step library into the models this control edits, and checks those models.
 * Variable IDs are resolved to names through the top byte of each ID, which selects either the
 * custom-variable set or the message sub-pack set. Message sub-packs and virtual multiplex
 * switches are rebuilt on mainForm. The DBC and NG sections are read from a binary stream after
 * checking each section's start offset. Each main step is split into a main row plus condition
 * rows, a default realtime column set is built when none exists, and realtime and record columns
 * are validated by name. The name lookups read mainForm.m_MsgSubPackTAddS and
 * mainForm.m_AddConstomVarS, so their results depend on SortDBCVarFromLoad having filled the
 * message set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

using OfficeOpenXml;
using OfficeOpenXml.Style;


namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        //为轮询表格动态获取新创建的SetSMB变量 


        private void CreateSetSMBS()
        {
            // Walks every entry of the shared SetSMB list and fills in display names for its write
            // and verify variables, resolving each enabled ID against the custom-variable set or
            // the message sub-pack set. An entry whose ID does not resolve, or whose top byte is
            // not one of the four handled values, keeps its previous name and source code.
            uint dwVarID = 0;
            uint LimitSign;
            SetSMBStS SetSMBsts = mainForm.m_SetSMBsts;
            for (int i = 0; i < SetSMBsts.m_vcSetSMBStS.Count; i++)
            {
                if (SetSMBsts.m_vcSetSMBStS[i].bWriteVar)
                {
                    dwVarID = SetSMBsts.m_vcSetSMBStS[i].dwWriteVarID;
                    LimitSign = SetSMBsts.m_vcSetSMBStS[i].dwWriteVarID;
                    // Only the top byte of the ID picks the lookup table. For example, 0x02000015
                    // masks to 0x02000000 and is looked up among message sub-packs, while
                    // 0x01000015 masks to 0x01000000 and goes to the custom variables.
                    LimitSign &= 0xff000000;
                    if (0x01000000 == LimitSign ||
                        0x04000000 == LimitSign)
                    {
                        // The full unmasked ID is passed to the lookup, not the masked prefix.
                        ConstomVar Temp = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwVarID);
                        if (Temp != null)
                        {
                            SetSMBsts.m_vcSetSMBStS[i].m_vcWriteVarName = Temp.m_vcchName;
                            SetSMBsts.m_vcSetSMBStS[i].btWriteDataSrc = 1;//1表示自定义变量，2表示DBC变量
                        }
                    }
                    else if (0x03000000 == LimitSign ||
                             0x02000000 == LimitSign)
                    {
                        // A null result leaves the entry unchanged, so a stale name from an
                        // earlier pass can remain.
                        MsgSubPackT TempMsg = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwVarID);
                        if (TempMsg != null)
                        {
                            SetSMBsts.m_vcSetSMBStS[i].m_vcWriteVarName = TempMsg.m_vcchName;
                            SetSMBsts.m_vcSetSMBStS[i].btWriteDataSrc = 2;
                        }
                    }
                }
                // The verify side is checked independently of the write side, so an entry can end
                // with both names filled, only one, or neither.
                if (SetSMBsts.m_vcSetSMBStS[i].bVerifyVar)
                {
                    dwVarID = SetSMBsts.m_vcSetSMBStS[i].dwVerifyVarID;
                    LimitSign = SetSMBsts.m_vcSetSMBStS[i].dwVerifyVarID;
                    LimitSign &= 0xff000000;
                    if (0x01000000 == LimitSign || 0x04000000 == LimitSign)
                    {
                        ConstomVar Temp = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwVarID);
                        if (Temp != null)
                        {
                            SetSMBsts.m_vcSetSMBStS[i].m_vcVerifyVarName = Temp.m_vcchName;
                            SetSMBsts.m_vcSetSMBStS[i].btVerifyDataSrc = 1;//1表示自定义变量，2表示DBC变量
                        }
                    }
                    else if (0x03000000 == LimitSign ||
                              0x02000000 == LimitSign)
                    {
                        MsgSubPackT TempMsg = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwVarID);
                        if (TempMsg != null)
                        {
                            SetSMBsts.m_vcSetSMBStS[i].m_vcVerifyVarName = TempMsg.m_vcchName;
                            SetSMBsts.m_vcSetSMBStS[i].btVerifyDataSrc = 2;
                        }
                    }
                }
            }
        }

        //被调用的前提是该工步已经处于编辑状态
        //涉及到上位机RTData, RecordData的ID为自定义变量ID和DBC变量ID都遍历一遍
        //然后使用名称进行判断是哪个变量
        private void CreateRTModel(List<RTDataSt> mvcRTField)
        {
            // Rebuilds mRTDataStSM from scratch. Each input field is copied into a fresh RTDataSt,
            // its name is resolved from the ID, and only entries that resolve are added. The
            // result can be shorter than mvcRTField, and the input list is read only.
            uint dwFullVarID = 0;
            uint LimitSign;
            int Count = mvcRTField.Count();
            // Clearing first means a call with an empty list leaves the realtime model empty
            // rather than keeping earlier rows.
            mRTDataStSM.m_vcRTDataSt.Clear();
            for (int i = 0; i < Count; i++)
            {
                // The unit, short name, fix point and ID come from the input row, while the name
                // and data source are set below once the ID is resolved.
                RTDataSt mRtSt = new RTDataSt();
                mRtSt.dwVarID = mvcRTField[i].dwVarID;
                mRtSt.dwTransUnit = mvcRTField[i].dwTransUnit;
                mRtSt.m_vcchUnitName = mvcRTField[i].m_vcchUnitName;
                mRtSt.m_vcchShortName = mvcRTField[i].m_vcchShortName;
                mRtSt.btFixPoint = mvcRTField[i].btFixPoint;

                dwFullVarID = mvcRTField[i].dwVarID;
                LimitSign = mvcRTField[i].dwVarID;
                LimitSign &= 0xff000000;
                // Uses the same top-byte dispatch as CreateSetSMBS: prefixes 0x01 and 0x04 resolve
                // as custom variables with source 1, and prefixes 0x02 and 0x03 resolve as message
                // sub-packs with source 2.
                if (0x01000000 == LimitSign || 0x04000000 == LimitSign)
                {
                    ConstomVar Temp = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwFullVarID);
                    if (null != Temp)
                    {
                        mRtSt.m_vcchName = Temp.m_vcchName;
                        mRtSt.btDataSrc = 1;
                        // Add happens only inside the resolved branches, so an unknown ID or an
                        // unmatched prefix silently drops the row.
                        mRTDataStSM.m_vcRTDataSt.Add(mRtSt);
                    }
                }
                else if (0x03000000 == LimitSign ||
                         0x02000000 == LimitSign)
                {
                    MsgSubPackT TempMsg = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwFullVarID);
                    if (TempMsg != null)
                    {
                        mRtSt.m_vcchName = TempMsg.m_vcchName;
                        mRtSt.btDataSrc = 2;
                        mRTDataStSM.m_vcRTDataSt.Add(mRtSt);
                    }
                }

            }
        }


        /// <summary>
        /// Rebuilds the shared message sub-pack registry and the virtual multiplex switch list from
        /// a loaded step library. Signals are copied into a staging list with unique names, and
        /// switch entries are derived for multiplexed signals. Every staged signal is then handed
        /// to m_MsgSubPackTAddS together with the library's bus mode.
        /// </summary>
        private void SortDBCVarFromLoad(StepInfoTS stepInfos)
        {
            //此处的工步库参数针对下发设备是二进制文件
            //最后的目标是把小工步里面的东西按照全局DBC工步排序, 使用多路复用数据进行分组排序
           
            MsgSubPackTS mBusSubPackTM = mainForm.m_BusSubPackTS;
            MsgSubPackTAddS mgMsgSubPackTAsm = mainForm.m_MsgSubPackTAddS;
            VirtualDBCSwitchVarS V = mainForm.m_vcDBCVirSwitch;
            // All three shared collections are emptied before loading, so anything registered
            // earlier is replaced, not merged.
            mBusSubPackTM.m_vcMsgSubPackT.Clear();
            mgMsgSubPackTAsm.m_vcMsgSubPackTAdds.Clear();
            V.m_vcVirtualDBCSwitchS.Clear();

            // The bus mode is read once and applied to every signal when it is registered at the
            // end.
            TagBusType busMode = stepInfos.m_StDBCFilePros.m_StDBCPros.m_btTrafMode;

            string TempName = "";

            int TempCount = stepInfos.m_MsgPackTS.m_vcMsgSubPackT.Count();

            for (int i = 0; i < TempCount; i++)
            {
                // Each field is set individually on a new MsgSubPackT, and the arrays used by the
                // grid are assigned directly from the source entry.
                MsgSubPackT st = new MsgSubPackT();
                st.m_dwVarID = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dwVarID;

                st.m_dwMsgID = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dwMsgID;
                st.m_dwMultiPlexID = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dwMultiPlexID;
                st.m_dwMultiPlexValue = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dwMultiPlexValue;
                st.m_dwBisData = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dwBisData;
                st.m_dwTrigerID = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dwTrigerID;
                st.m_dFactor = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dFactor;
                st.m_dOffset = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dOffset;

                st.m_bIsSwitch = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_bIsSwitch;
                st.m_dMax = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dMax;
                st.m_dMin = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_dMin;


                st.m_vcchMsgName = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_vcchMsgName;
                st.m_vcSwitchName = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_vcSwitchName;
                st.m_vcchUnitName = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_vcchUnitName;
                st.m_vcchName = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_vcchName;
                //为了表格控件显示需要进行扩展
                st.m_vcbtMsgWrite = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_vcbtMsgWrite;
                st.m_vcbtFullMsgWrite = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_vcbtFullMsgWrite;
                st.m_btShowType = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_btShowType;
                st.m_btReserved = stepInfos.m_MsgPackTS.m_vcMsgSubPackT[i].m_btReserved;

                // The unique name is the 1-based position, an underscore and the signal name. For
                // example, the third signal named Speed becomes 3_Speed, so two signals with the
                // same name at different positions get different unique names.
                TempName = new string(st.m_vcchName);
                TempName = (i + 1).ToString() + "_" + TempName;
                st.m_vcchUniqueName = TempName.ToArray();
                mBusSubPackTM.m_vcMsgSubPackT.Add(st);
            }

            // Reset for each multiplexed signal below; it becomes true only when the selector
            // signal that the signal refers to is found.
            bool bGetOutVirSwitch = false;

            //为了关联多路复用创建标识结构体
            for (int i = 0; i < mBusSubPackTM.m_vcMsgSubPackT.Count; i++)
            {
                //本信号是多路复用信号
                if (mBusSubPackTM.m_vcMsgSubPackT[i].m_dwMultiPlexID > 0)
                {
                    // A multiplex ID of 0 means the signal is not multiplexed. Otherwise the ID
                    // holds the VarID of the selector signal, and that selector's name becomes the
                    // switch set name.
                    string strMulType = "";
                    bGetOutVirSwitch = false;
                    //遍历出多路信号
                    for (int j = 0; j < mBusSubPackTM.m_vcMsgSubPackT.Count; j++)
                    {
                        // The selector must match by VarID and also be flagged as a switch; a
                        // matching ID without m_bIsSwitch is ignored and no switch entry is made.
                        // This is a linear scan for each multiplexed signal, so the pass is
                        // quadratic in the signal count.
                        if (mBusSubPackTM.m_vcMsgSubPackT[j].m_dwVarID == mBusSubPackTM.m_vcMsgSubPackT[i].m_dwMultiPlexID &&
                            mBusSubPackTM.m_vcMsgSubPackT[j].m_bIsSwitch)
                        {
                            strMulType = new string(mBusSubPackTM.m_vcMsgSubPackT[j].m_vcchName);
                            bGetOutVirSwitch = true;
                            break;
                        }
                    }
                    if (bGetOutVirSwitch)
                    {
                        bool bFind = false;
                        for (int k = 0; k < V.m_vcVirtualDBCSwitchS.Count; k++)
                        {
                            string strSetName = new string(V.m_vcVirtualDBCSwitchS[k].m_vcSetName);
                            string strButonName = new string(V.m_vcVirtualDBCSwitchS[k].m_vcchName);

                            // A switch entry counts as a duplicate only when value, set name and
                            // signal name all match, so the same multiplex value under two
                            // different signals yields two entries.
                            if (V.m_vcVirtualDBCSwitchS[k].m_uValue == mBusSubPackTM.m_vcMsgSubPackT[i].m_dwMultiPlexValue &&
                                strSetName.Equals(strMulType) &&
                                strButonName.Equals(new string(mBusSubPackTM.m_vcMsgSubPackT[i].m_vcchName)))
                            {
                                bFind = true;
                                break;
                            }
                        }

                        if (!bFind)
                        {
                            // New switch entries are always typed as 32-bit unsigned and carry the
                            // signal's multiplex value.
                            VirtualDBCSwitch SetStru = new VirtualDBCSwitch();
                            SetStru.m_uValue = mBusSubPackTM.m_vcMsgSubPackT[i].m_dwMultiPlexValue;
                            SetStru.mVarType = TagValueType.eValue_u32;
                            SetStru.m_vcSetName = strMulType.ToArray();
                            SetStru.m_vcchName = mBusSubPackTM.m_vcMsgSubPackT[i].m_vcchName;

                            V.m_vcVirtualDBCSwitchS.Add(SetStru);
                        }
                    }
                }
            }

            // Registration follows the staging list, which follows the library order; null slots
            // are skipped.
            for (int j = 0; j < mBusSubPackTM.m_vcMsgSubPackT.Count(); j++)
            {
                if (null != mBusSubPackTM.m_vcMsgSubPackT[j])
                {
                    mgMsgSubPackTAsm.AddOneSubPackT(mBusSubPackTM.m_vcMsgSubPackT[j], busMode);
                }
            }
            //一定要进行Clear操作
            mBusSubPackTM.m_vcMsgSubPackT.Clear();
        }

        /// <summary>
        /// Reads the DBC section of a binary step file. The reader must already sit at the offset
        /// stored in nSectionStartPos[7]; otherwise a localized position error is set and false is
        /// returned before anything is read. After the DBC properties, the section holds an Int32
        /// count followed by that many message records.
        /// </summary>
        private bool ReadDBCData(long[] nSectionStartPos, BinaryReader binStream, ref String strError, bool bForName)
        {
            DBCFilePros StDBCProsTemp = mainForm.m_StDBCPros;
            int nDBCMsgCount = 0;

            if (binStream.BaseStream.Position != (long)nSectionStartPos[7])
            {
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                return false;
            }

            long nCurrentPos = binStream.BaseStream.Position;

            // The traffic mode passed to each record decode is read from StDBCProsTemp after this
            // call, so this Decode must run before the records are read.
            StDBCProsTemp.Decode(binStream, ref strError);
            //2016-8-5 继续实现DBC下发参数
            nDBCMsgCount = binStream.ReadInt32();

            nCurrentPos = binStream.BaseStream.Position;


            // A zero or negative count skips the loop, and records are read one after another from
            // the current stream position.
            if (nDBCMsgCount > 0)
            {
                for (int i = 0; i < nDBCMsgCount; i++)
                {
                    MsgSubPackT tmpMsgSubPack = new MsgSubPackT();
                    // Every record is decoded with the fixed eVerSWJ_9_1_5_7 version value and the
                    // caller's bForName flag.
                    tmpMsgSubPack.Decode(binStream, StDBCProsTemp.m_StDBCPros.m_btTrafMode, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, bForName);

                }
            }

            // The result is true whenever the start position matched; a message that Decode placed
            // in strError does not change it.
            return true;
        }

        /// <summary>
        /// Reads the NG parameter section, which must start at the offset in nSectionStartPos[8].
        /// The section is an Int32 count followed by 16-byte records of four UInt32 values:
        /// variable ID, max ID, min ID and result.
        /// </summary>
        private bool ReadNGParamData(long[] nSectionStartPos, BinaryReader binStream, ref String strError, bool bForName)
        {
            int i = 0;
            int nCount;

            if (binStream.BaseStream.Position != (long)nSectionStartPos[8])
            {
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_DataPosNotMatchIndex);
                return false;
            }


            // The count is read before the position is saved, so the first record begins right
            // after the count.
            nCount = binStream.ReadInt32();

            long nCurrentPos = binStream.BaseStream.Position;

            List<NGParam> NGProtTemp = new List<NGParam>(); ;

            if (nCount > 0)
            {
                for (i = 0; i < nCount; i++)
                {
                    NGParam tmpNGParams = new NGParam();
                    // Seeking to the saved position before each record keeps reads aligned on
                    // 16-byte steps. With a count of 2 starting at offset P, the records are read
                    // at P and P + 16.
                    binStream.BaseStream.Seek(nCurrentPos, SeekOrigin.Begin);
                    tmpNGParams.dwVarID = binStream.ReadUInt32();

                    tmpNGParams.dwValueMaxID = binStream.ReadUInt32();

                    tmpNGParams.dwValueMinID = binStream.ReadUInt32();

                    tmpNGParams.dwResult = binStream.ReadUInt32();

                    nCurrentPos = binStream.BaseStream.Position;

                    // Records are collected in NGProtTemp, a list local to this method.
                    NGProtTemp.Add(tmpNGParams);
                }
            }

            // True whenever the start position matched, including when the count is zero or
            // negative.
            return true;
        }

        /// <summary>
        /// Splitting into main and condition rows is delegated to SplitStepToMainAndCndStepT, which
        /// replaces the contents of m_stepTCfg; the result is always true.
        /// </summary>
        private bool FileDataTInit(StepInfoTS stepInfoS)
        {
            //进行工步解读,玩家输入的工步在打开文件的时候就已经创建了
            //加载.bin文件的你只有工步，小工步还需要创建啊
            StepInfoTS CurStru = stepInfoS;
            SplitStepToMainAndCndStepT(CurStru.m_vcStep, m_stepTCfg);
            return true;
        }

        /// <summary>
        /// Converts each source step into the row layout used by m_stepTCfg: the main step first,
        /// then one condition row for each enabled stop condition, with some control parameters
        /// moved onto those condition rows. Consecutive step groups are separated by a
        /// stConditionAdd row, and every row finally gets a 1-based line ID.
        /// </summary>
        private void SplitStepToMainAndCndStepT(List<StepInfoT> vcStepSrc, List<StepInfoT> vcStepDest)
        {
            // MaxStopCondNum bounds the stop-condition bits scanned. The CTRL_ constants are
            // control-parameter bit numbers passed to IsEnableCtrlPrmBit and SetCtrlPrmBit.
            const int MaxStopCondNum = 32;
            const int CTRL_VOLT_VALUE = 1;
            const int CTRL_SET = 2;
            const int CTRL_TIME_VALUE = 5;
            const int CTRL_CAPACITY_VALUE = 6;
            const int CTRL_CURRENT_VALUE = 7;
            const int CTRL_VOLT_VALUE1 = 8;

            // The destination is cleared first, so an empty source yields an empty list.
            vcStepDest.Clear();
            for (int i = 0; i < vcStepSrc.Count; ++i)
            {
                StepInfoT stepInfo = vcStepSrc[i];
                StepInfoT saveStepInfo = stepInfo;

                List<StepInfoT> vcCndSteps = new List<StepInfoT>();
                int nMainStepLineID = vcStepDest.Count;

                // Bit 0 is left out; only bits 1 to 31 (31 entries) are checked here and cleared
                // later.
                var vcBitUsed = new List<int>();
                int nCol = 0;
                for (nCol = 0; nCol < MaxStopCondNum; ++nCol)
                {
                    if (nCol == 0)
                    {
                        continue;
                    }

                    vcBitUsed.Add(nCol);
                }

                int j = 0;
                int nRow = vcBitUsed.Count;
                for (j = 0; j < nRow; ++j)
                {
                    // For each enabled bit, a condition row is created with the same step ID,
                    // holding that bit's stop parameter in slot 0 with only bit 0 enabled. For
                    // example, bits 2 and 5 enabled give two condition rows, in bit order.
                    if (vcStepSrc[i].IsEnableStopCondPrmBit(vcBitUsed[j]))
                    {

                        StepInfoT cndStepInfo = new StepInfoT();
                        cndStepInfo.btStepType = EnumStepType.stCondition;
                        cndStepInfo.dwStepID = stepInfo.dwStepID;

                        StopCondParam tmpStopCond = new StopCondParam();
                        tmpStopCond = vcStepSrc[i].m_vcStopParamS.m_vcStopCondParam[vcBitUsed[j]];

                        cndStepInfo.m_vcStopParamS.Add(tmpStopCond, 0);
                        cndStepInfo.SetStopCondPrmBit(0, true);
                        vcCndSteps.Add(cndStepInfo);

                    }
                }

                // The step type decides which control parameters move from the main step into
                // condition rows. For the current-volt, power-volt and cycle types, a blank
                // condition row is created if none exists, so vcCndSteps[0] exists before it is
                // used.
                switch (stepInfo.btStepType)
                {
                    case EnumStepType.stChgCurrVolt:
                    case EnumStepType.stDChgCurrVolt:
                        {
                            if (vcCndSteps.Count == 0)
                            {
                                StepInfoT cndStepInfo = new StepInfoT();
                                cndStepInfo.btStepType = EnumStepType.stCondition;
                                cndStepInfo.dwStepID = stepInfo.dwStepID;
                                vcCndSteps.Add(cndStepInfo);
                            }
                            // The voltage control value, its value type and its parameter ID
                            // become the generic control fields of the first condition row. That
                            // row's control bits are reset so that only the voltage bit remains.
                            if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE))
                            {
                                StepInfoT tmpTepInfo = vcCndSteps[0];
                                tmpTepInfo.dCtlParamValue = stepInfo.dCtlVoltValue;
                                tmpTepInfo.boCtlParamValType = stepInfo.boCtlVoltValType;
                                tmpTepInfo.dwCtlParam = stepInfo.dwCtlVolt;
                                tmpTepInfo.ClearCtrlPrmBit();
                                tmpTepInfo.SetCtrlPrmBit(CTRL_VOLT_VALUE, true);
                                vcCndSteps[0] = tmpTepInfo;
                            }
                            else
                            {

                                Trace.Assert(false, "逻辑错误");
                                vcCndSteps[0].SetCtrlPrmBit(CTRL_VOLT_VALUE, true);
                            }
                        }
                        break;
                    case EnumStepType.stChgPowerVolt:
                    case EnumStepType.stDChgPowerVolt:
                        {
                            if (vcCndSteps.Count == 0)
                            {
                                StepInfoT cndStepInfo = new StepInfoT();
                                cndStepInfo.btStepType = EnumStepType.stCondition;
                                cndStepInfo.dwStepID = stepInfo.dwStepID;
                                vcCndSteps.Add(cndStepInfo);
                            }
                            if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE))
                            {
                                StepInfoT tmpTepInfo = vcCndSteps[0];
                                tmpTepInfo.dCtlParamValue = stepInfo.dCtlVoltValue;
                                tmpTepInfo.boCtlParamValType = stepInfo.boCtlVoltValType;
                                tmpTepInfo.dwCtlParam = stepInfo.dwCtlVolt;
                                tmpTepInfo.ClearCtrlPrmBit();
                                tmpTepInfo.SetCtrlPrmBit(CTRL_VOLT_VALUE, true);

                                vcCndSteps[0] = tmpTepInfo;
                            }
                            else
                            {
                                Trace.Assert(false, "逻辑错误");
                                vcCndSteps[0].SetCtrlPrmBit(CTRL_VOLT_VALUE, true);
                            }
                        }
                        break;
                    case EnumStepType.stCycle:
                        {
                            if (vcCndSteps.Count == 0)
                            {
                                StepInfoT cndStepInfo = new StepInfoT();
                                cndStepInfo.btStepType = EnumStepType.stCondition;
                                cndStepInfo.dwStepID = stepInfo.dwStepID;
                                vcCndSteps.Add(cndStepInfo);
                            }
                            // Cycle steps copy the same voltage fields, but mark the condition row
                            // with the set bit (2) instead of the voltage bit.
                            if (stepInfo.IsEnableCtrlPrmBit(CTRL_SET))
                            {
                                StepInfoT tmpTepInfo = vcCndSteps[0];
                                tmpTepInfo.dCtlParamValue = stepInfo.dCtlVoltValue;
                                tmpTepInfo.boCtlParamValType = stepInfo.boCtlVoltValType;
                                tmpTepInfo.dwCtlParam = stepInfo.dwCtlVolt;
                                tmpTepInfo.ClearCtrlPrmBit();
                                tmpTepInfo.SetCtrlPrmBit(CTRL_SET, true);

                                vcCndSteps[0] = tmpTepInfo;
                            }
                            else
                            {
                                Trace.Assert(false, "逻辑错误");
                                vcCndSteps[0].SetCtrlPrmBit(CTRL_SET, true);
                            }
                        }
                        break;
                    case EnumStepType.stConstom:
                        {
                            // Custom steps branch first on whether a voltage-1 (8), time (5) or
                            // capacity (6) control is enabled, then on whether voltage (1) and
                            // current (7) are both, one or neither enabled.
                            if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE1) ||
                                stepInfo.IsEnableCtrlPrmBit(CTRL_TIME_VALUE) ||
                                stepInfo.IsEnableCtrlPrmBit(CTRL_CAPACITY_VALUE))
                            {
                                // With both voltage and current enabled, voltage goes to condition
                                // row 0 and current to row 1, creating rows as needed, and both
                                // bits are cleared on the main step. For example, a custom step
                                // with bits 1, 5 and 7 and no stop conditions ends as a main step
                                // plus two condition rows.
                                if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE) &&
                                    stepInfo.IsEnableCtrlPrmBit(CTRL_CURRENT_VALUE))
                                {
                                    if (vcCndSteps.Count == 0)
                                    {
                                        StepInfoT cndStepInfo = new StepInfoT();
                                        cndStepInfo.btStepType = EnumStepType.stCondition;
                                        cndStepInfo.dwStepID = stepInfo.dwStepID;
                                        vcCndSteps.Add(cndStepInfo);
                                    }
                                    if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE))
                                    {
                                        //转移电压控制
                                        StepInfoT tmpTepInfo = vcCndSteps[0];
                                        tmpTepInfo.dCtlParamValue = stepInfo.dCtlVoltValue;
                                        tmpTepInfo.boCtlParamValType = stepInfo.boCtlVoltValType;
                                        tmpTepInfo.dwCtlParam = stepInfo.dwCtlVolt;
                                        tmpTepInfo.ClearCtrlPrmBit();
                                        tmpTepInfo.SetCtrlPrmBit(CTRL_VOLT_VALUE, true);
                                        saveStepInfo.SetCtrlPrmBit(CTRL_VOLT_VALUE, false);
                                        vcCndSteps[0] = tmpTepInfo;

                                    }
                                    // A second row is added only when exactly one exists, so row 1
                                    // is valid below. When two or more stop-condition rows already
                                    // exist, the current control is written into the second
                                    // existing row's control fields.
                                    if (vcCndSteps.Count == 1)
                                    {
                                        StepInfoT cndStepInfo = new StepInfoT();
                                        cndStepInfo.btStepType = EnumStepType.stCondition;
                                        cndStepInfo.dwStepID = stepInfo.dwStepID;
                                        vcCndSteps.Add(cndStepInfo);
                                    }
                                    if (stepInfo.IsEnableCtrlPrmBit(CTRL_CURRENT_VALUE))
                                    {
                                        StepInfoT tmpTepInfo = vcCndSteps[1];
                                        tmpTepInfo.dCtlParamValue = stepInfo.dCtlParam1Value;
                                        tmpTepInfo.boCtlParamValType = stepInfo.boCtlParam1ValType;
                                        tmpTepInfo.dwCtlParam = stepInfo.dwCtlParam1;
                                        tmpTepInfo.ClearCtrlPrmBit();
                                        tmpTepInfo.SetCtrlPrmBit(CTRL_CURRENT_VALUE, true);
                                        saveStepInfo.SetCtrlPrmBit(CTRL_CURRENT_VALUE, false);
                                        vcCndSteps[1] = tmpTepInfo;

                                    }
                                }
                                else if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE) ||
                                stepInfo.IsEnableCtrlPrmBit(CTRL_CURRENT_VALUE))
                                {
                                    // With only one of voltage or current enabled, that control
                                    // moves onto condition row 0 and its bit is cleared on the
                                    // main step.
                                    if (vcCndSteps.Count == 0)
                                    {
                                        StepInfoT cndStepInfo = new StepInfoT();
                                        cndStepInfo.btStepType = EnumStepType.stCondition;
                                        cndStepInfo.dwStepID = stepInfo.dwStepID;
                                        vcCndSteps.Add(cndStepInfo);
                                    }
                                    //没有恒流恒压
                                    if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE))
                                    {
                                        StepInfoT tmpTepInfo = vcCndSteps[0];
                                        tmpTepInfo.dCtlParamValue = stepInfo.dCtlVoltValue;
                                        tmpTepInfo.boCtlParamValType = stepInfo.boCtlVoltValType;
                                        tmpTepInfo.dwCtlParam = stepInfo.dwCtlVolt;
                                        tmpTepInfo.ClearCtrlPrmBit();
                                        tmpTepInfo.SetCtrlPrmBit(CTRL_VOLT_VALUE, true);
                                        saveStepInfo.SetCtrlPrmBit(CTRL_VOLT_VALUE, false);
                                        vcCndSteps[0] = tmpTepInfo;
                                    }

                                    if (stepInfo.IsEnableCtrlPrmBit(CTRL_CURRENT_VALUE))
                                    {
                                        StepInfoT tmpTepInfo = vcCndSteps[0];
                                        tmpTepInfo.dCtlParamValue = stepInfo.dCtlParam1Value;
                                        tmpTepInfo.boCtlParamValType = stepInfo.boCtlParam1ValType;
                                        tmpTepInfo.dwCtlParam = stepInfo.dwCtlParam1;
                                        tmpTepInfo.ClearCtrlPrmBit();
                                        tmpTepInfo.SetCtrlPrmBit(CTRL_CURRENT_VALUE, true);
                                        saveStepInfo.SetCtrlPrmBit(CTRL_CURRENT_VALUE, false);
                                        vcCndSteps[0] = tmpTepInfo;
                                    }
                                }
                            }
                            else
                            {
                                // With no voltage-1, time or capacity control but both voltage and
                                // current enabled, only current moves to condition row 0. The main
                                // step drops both the current bit and the voltage-1 bit and keeps
                                // its voltage bit.
                                if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE) &&
                                    stepInfo.IsEnableCtrlPrmBit(CTRL_CURRENT_VALUE))
                                {

                                    if (vcCndSteps.Count == 0)
                                    {
                                        StepInfoT cndStepInfo = new StepInfoT();
                                        cndStepInfo.btStepType = EnumStepType.stCondition;
                                        cndStepInfo.dwStepID = stepInfo.dwStepID;
                                        vcCndSteps.Add(cndStepInfo);
                                    }

                                    if (stepInfo.IsEnableCtrlPrmBit(CTRL_CURRENT_VALUE))
                                    {
                                        StepInfoT tmpTepInfo = vcCndSteps[0];
                                        tmpTepInfo.dCtlParamValue = stepInfo.dCtlParam1Value;
                                        tmpTepInfo.boCtlParamValType = stepInfo.boCtlParam1ValType;
                                        tmpTepInfo.dwCtlParam = stepInfo.dwCtlParam1;
                                        tmpTepInfo.ClearCtrlPrmBit();
                                        tmpTepInfo.SetCtrlPrmBit(CTRL_CURRENT_VALUE, true);

                                        saveStepInfo.SetCtrlPrmBit(CTRL_CURRENT_VALUE, false);
                                        saveStepInfo.SetCtrlPrmBit(CTRL_VOLT_VALUE1, false);

                                        vcCndSteps[0] = tmpTepInfo;
                                    }
                                }
                                else if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE) ||
                                    stepInfo.IsEnableCtrlPrmBit(CTRL_CURRENT_VALUE))
                                {

                                    //单恒压或者单恒流
                                    if (stepInfo.IsEnableCtrlPrmBit(CTRL_VOLT_VALUE))
                                    {
                                        // A single voltage or current control stays on the main
                                        // step. Its value, type and ID are copied into the generic
                                        // control fields, and the control bits are reset so only
                                        // that bit is set; no condition row is added for it.
                                        saveStepInfo.dCtlParamValue = stepInfo.dCtlVoltValue;
                                        saveStepInfo.boCtlParamValType = stepInfo.boCtlVoltValType;
                                        saveStepInfo.dwCtlParam = stepInfo.dwCtlVolt;
                                        saveStepInfo.ClearCtrlPrmBit();
                                        saveStepInfo.SetCtrlPrmBit(CTRL_VOLT_VALUE, true);
                                    }

                                    if (stepInfo.IsEnableCtrlPrmBit(CTRL_CURRENT_VALUE))
                                    {
                                        saveStepInfo.dCtlParamValue = stepInfo.dCtlParam1Value;
                                        saveStepInfo.boCtlParamValType = stepInfo.boCtlParam1ValType;
                                        saveStepInfo.dwCtlParam = stepInfo.dwCtlParam1;
                                        saveStepInfo.ClearCtrlPrmBit();
                                        saveStepInfo.SetCtrlPrmBit(CTRL_CURRENT_VALUE, true);
                                    }
                                }
                            }
                        }
                        break;

                    // Case order does not matter in a C# switch. The default case trips
                    // Trace.Assert, and the types listed after it do no control transfer, though
                    // their stop conditions have already become condition rows.
                    default:
                        Trace.Assert(false, "逻辑错误");
                        break;
                    case EnumStepType.stChgCurr:
                        break;
                    case EnumStepType.stDChgCurr:
                        break;
                    case EnumStepType.stChgVolt:
                        break;
                    case EnumStepType.stRest:
                        break;
                    case EnumStepType.stStop:
                        break;
                    case EnumStepType.stDChgPower:
                        break;
                    case EnumStepType.stChgPower:
                        break;
                    case EnumStepType.stDChgRes:
                        break;
                    case EnumStepType.stChgRes:
                        break;
                    case EnumStepType.stMeasureRes:
                        break;
                    case EnumStepType.stPause:
                        break;
                    case EnumStepType.stCycVolt:
                        break;
                    case EnumStepType.stLCCCCV:
                        break;
                    case EnumStepType.stPulse:
                        break;
                    case EnumStepType.stSim:
                        break;
                    case EnumStepType.stPCCCV:
                        break;
                    case EnumStepType.stDChgVolt:
                        break;
                    case EnumStepType.stUndefined:
                        Trace.Assert(false, "未定义工步类型");
                        break;
                    // Client-only types trip an assert, yet still pass through the clearing and
                    // append steps below.
                    case EnumStepType.stConditionAdd:
                    case EnumStepType.stThreshold:
                        {
                            Trace.Assert(false, "只在客户端使用, 不下发到中位机");
                        }
                        break;
                }

                //将开放出去的执行条件位位清, 最后赋值为0
                for (j = 0; j < nRow; ++j)
                {
                    // Bits 1 to 31 are cleared on the main step, and every stop parameter slot
                    // from 1 upward is nulled. Only slot 0 can remain on the main step, and the
                    // moved conditions live only in the condition rows.
                    saveStepInfo.SetStopCondPrmBit(vcBitUsed[j], false);

                }
                for (j = 1; j < saveStepInfo.m_vcStopParamS.m_vcStopCondParam.Length; ++j)
                {

                    {
                        saveStepInfo.m_vcStopParamS.m_vcStopCondParam[j] = null;
                    }
                }

                // Before every group except the first, a stConditionAdd row is inserted. It
                // carries the step ID of the last row already in the list, which is the previous
                // group's last condition row or main step.
                if (vcStepDest.Count > 0)
                {
                    StepInfoT stepCndAdd = new StepInfoT();
                    stepCndAdd.btStepType = EnumStepType.stConditionAdd;
                    stepCndAdd.dwStepID = vcStepDest[vcStepDest.Count - 1].dwStepID;

                    vcStepDest.Add(stepCndAdd);
                }

                // Each group is the main step followed by its condition rows in the order they
                // were created.
                vcStepDest.Add(saveStepInfo);

                for (int m = 0; m < vcCndSteps.Count; ++m)
                {
                    vcStepDest.Add(vcCndSteps[m]);
                }
            }

            // Line IDs are assigned after all groups are built, so separator and condition rows
            // are counted too. Two source steps, the first with two condition rows, give IDs 1 to
            // 5 for main, condition, condition, separator and main.
            for (int i = 0; i < vcStepDest.Count; ++i)
            {
                StepInfoT stepInfo = vcStepDest[i];
                stepInfo.wStepLineID = i + 1;
                vcStepDest[i] = stepInfo;
            }
        }

        /// <summary>
        /// Selects the first tab and seeds the realtime display list with the default variables
        /// when it is empty; the result is always true.
        /// </summary>
        public bool bCheckFileParam()
        {
            tabControlMain.SelectedIndex = 0;
            if (mRTDataStSM.m_vcRTDataSt.Count() <= 0)
            {
                CreateDefautRTData();
            }

            return true;
        }


        /// <summary>
        /// Chooses a numeric format and decimal count from the channel's maximum voltage range:
        /// below 10 gives 5 decimals, 10 up to below 100 gives 4, and 100 to 1000 inclusive gives
        /// 3. Negative values, values above 1000 and NaN keep the default of 4 decimals.
        /// </summary>
        private string VoltDataFormateString(float fChlRangeVolt, ref byte btFixPoint)
        {
            string DataFormate = "###.0000";
            btFixPoint = 4;
            if (fChlRangeVolt >= 0 &&
                fChlRangeVolt < 10)
            {
                DataFormate = "###.00000";
                btFixPoint = 5;
            }
            else if (fChlRangeVolt >= 10 &&
                        fChlRangeVolt < 100)
            {
                DataFormate = "###.0000";
                btFixPoint = 4;
            }
            else if (fChlRangeVolt >= 100 && fChlRangeVolt <= 1000)
            {
                DataFormate = "###.000";
                btFixPoint = 3;
            }

            return DataFormate;
        }

        /// <summary>
        /// Current follows a wider scheme: 1 to below 10 gives 5 decimals, 10 to below 100 gives 4,
        /// 100 to below 1000 gives 3, 1000 to below 10000 gives 2, and 10000 or more gives 1.
        /// Ranges below 1, including negative values, keep the default of 4. For example, 250 gives
        /// ###.000 and 3.
        /// </summary>
        private string CurrDataFormateString(float fChlRangeCurr, ref byte btFixPoint)
        {
            string DataFormate = "###.0000";
            btFixPoint = 4;
            if (fChlRangeCurr >= 1 &&
                fChlRangeCurr < 10)
            {
                DataFormate = "###.00000";
                btFixPoint = 5;
            }
            else if (fChlRangeCurr >= 10 &&
                        fChlRangeCurr < 100)
            {
                DataFormate = "###.0000";
                btFixPoint = 4;
            }
            else if (fChlRangeCurr >= 100 && fChlRangeCurr < 1000)
            {
                DataFormate = "###.000";
                btFixPoint = 3;
            }
            else if (fChlRangeCurr >= 1000 && fChlRangeCurr < 10000)
            {
                DataFormate = "###.00";
                btFixPoint = 2;
            }
            else if (fChlRangeCurr >= 10000)
            {
                DataFormate = "###.0";
                btFixPoint = 1;
            }
            return DataFormate;
        }


        /// <summary>
        /// Appends five default realtime columns to mRTDataStSM, all drawn from the custom-variable
        /// set with source code 1. It does not clear the list first, so it relies on the caller
        /// having found the list empty, as bCheckFileParam does.
        /// </summary>
        private void CreateDefautRTData()
        {
            const uint VarIDTime = 0x01400006;
            const uint VarIDVoltage = 0x01700024;
            const uint VarIDCurrent = 0x01700023;
            const uint VarIDStepTime = 0x01500012;
            const uint VarIDCapacity = 0x01500010;

            List<uint> DefRTVarS = new List<uint>(); ;

            DefRTVarS.Clear();
            DefRTVarS.Add(VarIDTime);//上位机统计时间
            DefRTVarS.Add(VarIDVoltage);
            DefRTVarS.Add(VarIDCurrent);
            DefRTVarS.Add(VarIDStepTime);//上位机统计时间
            DefRTVarS.Add(VarIDCapacity);//新16系统恒流放电步骤容量为负数
            ConstomVarS RTVarS = mainForm.m_AddConstomVarS;
            //看看都有啥变量
            for (int i = 0; i < DefRTVarS.Count; i++)
            {
                RTDataSt Temp = new RTDataSt();
                Temp.dwVarID = DefRTVarS[i];
                Temp.btDataSrc = 1;//自定义变量

                // The lookup result is dereferenced directly, so all five IDs must be registered
                // in m_AddConstomVarS.
                ConstomVar mConstomVar = RTVarS.gGetConstomVarByID(DefRTVarS[i]);
                Temp.m_vcchName = mConstomVar.m_vcchName;
                //名称做一下处理
                string vcName = new string(mConstomVar.m_vcchName);
                // The short name keeps at most the first 7 characters; for example, an
                // 11-character name is cut to its first 7.
                if (vcName.Length > 7)
                {
                    vcName = vcName.Substring(0, 7);
                }
                Temp.m_vcchShortName = vcName.ToArray();
                string vcUnit = new string(mConstomVar.m_vcchUnit);
                // A unit stored as the literal text None is shown as no unit.
                if (vcUnit.Equals("None"))
                {
                    vcUnit = "";
                }
                Temp.m_vcchUnitName = vcUnit.ToArray();

                //2018-5-3
                if (VarIDVoltage == Temp.dwVarID)
                {
                    // Only the decimal count written into btFixPoint is taken from these calls.
                    // Voltage and current precision follow the channel's maximum range, while the
                    // other three columns keep the btFixPoint a new RTDataSt starts with.
                    VoltDataFormateString(mainForm.fChlRangeMaxVolt, ref Temp.btFixPoint);
                }
                else if (VarIDCurrent == Temp.dwVarID)
                {
                    CurrDataFormateString(mainForm.fChlRangeMaxCurr, ref Temp.btFixPoint);
                }

                mRTDataStSM.m_vcRTDataSt.Add(Temp);
            }

        }

        //需要检验记录变量是否存在,记录条件是否存在,报文是否存在

        private bool bCheckMsgSubPackIsWatched(ref List<st_ErrorRcr> vcstrError)
        {
            // Checks that every realtime and record column still names an existing variable,
            // looking the name up in the custom-variable set for source 1 and in the message
            // sub-pack set for source 2. Each missing name adds one error of type 1 at row 0,
            // column 0 and makes the result false. Checking continues, so all missing names are
            // reported; entries with any other source code are not checked.
            bool bOk = true;
            MsgSubPackTAddS mMsgSubPackTSt = mainForm.m_MsgSubPackTAddS;

            int TempCount = 0;
            //这个需要考虑自, 定义变量
            TempCount = mRTDataStSM.m_vcRTDataSt.Count();//虽然是三个数据库合成一个函数去验证, 不过这里值验证实时数据的变量是否在工步中出现过

            string TempName = "";

            for (int i = 0; i < TempCount; i++)
            {
                // Matching here is by the stored name, not by the variable ID.
                TempName = new string(mRTDataStSM.m_vcRTDataSt[i].m_vcchName);
                if (mRTDataStSM.m_vcRTDataSt[i].btDataSrc == 1)
                {
                    if (null == mainForm.m_AddConstomVarS.gGetConstomVarByName(TempName))
                    {
                        string tmpError = "";
                        tmpError = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataShowSet) + " : " + TempName + " " + multLangMng.GetLangStr(EnumLangID.Include_Step_Undefine);

                        st_ErrorRcr Temp = default(st_ErrorRcr);
                        Temp.strErrType = 1;
                        Temp.strStepRow = 0;
                        Temp.strStepCol = 0;
                        Temp.strError = tmpError;
                        bOk = false;
                        vcstrError.Add(Temp);
                    }
                }
                else if (mRTDataStSM.m_vcRTDataSt[i].btDataSrc == 2)
                {
                    if (null == mMsgSubPackTSt.gGetMsgSubPackTByName(TempName))
                    {
                        string tmpError = "";
                        tmpError = multLangMng.GetLangStr(EnumLangID.BuildTest_RTDataShowSet) + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_RecordSetWatchDBCVar)
                            + " " + TempName;

                        st_ErrorRcr Temp = default(st_ErrorRcr);
                        Temp.strErrType = 1;
                        Temp.strStepRow = 0;
                        Temp.strStepCol = 0;
                        Temp.strError = tmpError;
                        bOk = false;
                        vcstrError.Add(Temp);
                    }
                }
            }


            // Record columns get the same two checks, with the record-section label in the error
            // texts.
            for (int i = 0; i < mRecordDataStSM.m_vcRecordDataSt.Count(); i++)
            {
                TempName = new string(mRecordDataStSM.m_vcRecordDataSt[i].m_vcchName);
                if (mRecordDataStSM.m_vcRecordDataSt[i].btDataSrc == 2)
                {
                    if (null == mMsgSubPackTSt.gGetMsgSubPackTByName(TempName))
                    {
                        string tmpError = "";
                        tmpError = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataShowSet) + " : "
                            + multLangMng.GetLangStr(EnumLangID.BuildTest_RecordSetWatchDBCVar) + " " + TempName;

                        st_ErrorRcr Temp = default(st_ErrorRcr);
                        Temp.strErrType = 1;
                        Temp.strStepRow = 0;
                        Temp.strStepCol = 0;
                        Temp.strError = tmpError;
                        bOk = false;
                        vcstrError.Add(Temp);
                    }
                }
                else if (mRecordDataStSM.m_vcRecordDataSt[i].btDataSrc == 1)
                {
                    if (null == mainForm.m_AddConstomVarS.gGetConstomVarByName(TempName))
                    {
                        string tmpError = "";
                        tmpError = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordDataShowSet) + " : "
                            + TempName + " " + multLangMng.GetLangStr(EnumLangID.Include_Step_Undefine);

                        st_ErrorRcr Temp = default(st_ErrorRcr);
                        Temp.strErrType = 1;
                        Temp.strStepRow = 0;
                        Temp.strStepCol = 0;
                        Temp.strError = tmpError;
                        bOk = false;
                        vcstrError.Add(Temp);
                    }
                }
            }


            return bOk;
        }

        /// <summary>
        /// Splits on "//", "\\" and spaces, empty parts dropped. Returns true when any part matches
        /// "bramedor" in exactly one of the three listed casings. Mixed casings such as "brameDor" do
        /// not match.
        /// </summary>
        public bool IsWorkPath(string strPath)
        {
            // Only the two-character sequence // splits, so a single forward slash does not. For
            // example, D:/Bramedor/x stays one part and does not match, while D:\Bramedor\x yields
            // Bramedor and returns true.
            string[] strnames = strPath.Split(new String[] { "//", "\\", " " }, StringSplitOptions.RemoveEmptyEntries);

            bool bExist = false;
            for (int i = 0; i < strnames.Count(); i++)
            {
                // Spaces are already separators, so Trim only removes other whitespace such as
                // tabs or line breaks.
                string temp = strnames[i].Trim();
                if (temp == "bramedor" || temp == "Bramedor" || temp == "BRAMEDOR")
                {
                    bExist = true;
                    break;
                }
            }

            if (bExist)
            {
                return true;
            }

            return false;
        }
    }
}
