/*
 * Saves the control's step and test definitions to disk and converts variable references between
 * two forms: indices into mainForm.m_vcParamNameS and full variable IDs. The save methods first
 * collect the current steps through GetStepTS. They then write them through WriteTToNjob,
 * WriteTToTempjob or WriteTToCSVNjob, and set m_currStepFile to the chosen path. For an existing
 * file, the .njob and .temp saves move it to a timestamped backup first, then either delete the
 * backup or move it back, depending on the outcome. The lookup helpers share m_vcParamNameS: IDs
 * below 65536 are indices into that list, and larger IDs carry their source table in the top byte.
 * Several helpers append to that list and return the new index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Saves the current steps as a binary .njob file and returns true only when both
        /// collecting and writing succeed. Any other extension shows an error and returns false
        /// before anything on disk changes. m_currStepFile is updated even when the call fails. On
        /// success the edit flag m_bStepFileEdit is cleared, so the control no longer counts as
        /// edited.
        /// </summary>
        public bool saveStepFile(string fileName, bool bNoteFlg = true)
        {
            m_currStepFile = fileName;
            string strBakFileName = "";

            if (!fileName.EndsWith(".njob"))
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileFormatError),
                    multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            //第一時間rename原file以免被覆蓋、存出失敗找不到原file
            if (File.Exists(fileName))
            {
                // The backup suffix is the whole number of seconds since the Unix epoch, so a
                // count of 1000 turns "a.njob" into "a.njob_1000". The original file is moved
                // aside rather than copied, so a failed write can still bring it back.
                TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);//得到总秒数 
                string timeStr = Convert.ToInt64(timeSpan.TotalSeconds).ToString();
                strBakFileName = fileName + "_" + timeStr;
                File.Move(fileName, strBakFileName);
                // After the move nothing exists at fileName, so this delete finds no file;
                // File.Delete does not throw for a missing file.
                File.Delete(fileName);
            }

            StepInfoTS stepInfo = new StepInfoTS(0);

            TestInfo testInfo = new TestInfo();
            bool compileOk = false;
            bool bForceDelEle = false;
            string strErrorMsg = "";
            // GetStepTS fills stepInfo and testInfo from the editor. compileOk, bForceDelEle and
            // strErrorMsg are also filled but are not read here.
            if (GetStepTS(ref stepInfo, ref testInfo,ref compileOk, ref bForceDelEle, ref strErrorMsg))
            {
                if (WriteTToNjob(fileName, stepInfo, testInfo))
                {
                    txtRootPathInputEdit(true);
                    // The backup is removed only after the new file is fully written, so a valid
                    // copy exists on disk at every point.
                    if("" != strBakFileName)
                    {
                        File.Delete(strBakFileName);
                    }
                    m_bStepFileEdit = false;
                    return true;
                }
            }
            else
            {
                // When collecting fails, the backup is put back at once and strBakFileName is
                // cleared. Clearing it stops the restore block further down from running a second
                // time.
                if ("" != strBakFileName)
                {
                    File.Delete(fileName);
                    File.Move(strBakFileName,fileName);
                    strBakFileName = "";
                }
            }
            // Both failure paths reach this message: GetStepTS failing, and WriteTToNjob failing.
            // In the second case the backup is still pending here.
            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_GetStepInfoFail),
                multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // Restores the original after a failed write. WriteTToNjob has already deleted its
            // partial output, so this delete normally finds no file before the backup is moved
            // back.
            if ("" != strBakFileName)
            {
                File.Delete(fileName);
                File.Move(strBakFileName, fileName);
            }
            return false;
        }

        /// <summary>
        /// Exports the current steps through WriteTToCSVNjob. Unlike the .njob save, it checks no
        /// extension and keeps no backup: an existing file is deleted before the data is even
        /// collected. If collecting or writing then fails, the old contents are gone.
        /// </summary>
        public bool saveCSVStepFile(string fileName)
        {
            m_currStepFile = fileName;

            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            StepInfoTS stepInfo = new StepInfoTS(0);

            TestInfo testInfo = new TestInfo();
            bool compileOk = false;
            bool bForceDelEle = false;
            string strErrorMsg = "";
            if (GetStepTS(ref stepInfo, ref testInfo, ref compileOk, ref bForceDelEle, ref strErrorMsg))
            {
                if (WriteTToCSVNjob(fileName, stepInfo, testInfo))
                {
                    // A plain, untranslated confirmation is shown only on this path. Failures use
                    // the translated error strings instead.
                    MessageBox.Show("Save OK!");
                    return true;
                }
            }

            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_GetStepInfoFail),
                multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        //临时传step用，不生成bak文件
        public bool saveTempStepFile(string fileName, bool bNoteFlg = true)
        {
            m_currStepFile = fileName;
            string strBakFileName = "";
            if (!fileName.EndsWith(".temp"))
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileFormatError),
                    multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            if (File.Exists(fileName))
            {
                // The confirmation comes before the move, so declining leaves the existing file
                // untouched and creates no backup.
                if (bNoteFlg)
                {
                    if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileHasEx),
                    multLangMng.GetLangStr(EnumLangID.BuildTest_Hit),
                    MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return false;
                    }
                }
                TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);//得到总秒数 
                string timeStr = Convert.ToInt64(timeSpan.TotalSeconds).ToString();
                strBakFileName = fileName + "_" + timeStr;
                File.Move(fileName, strBakFileName);
                File.Delete(fileName);
            }

            StepInfoTS stepInfo = new StepInfoTS(0);

            TestInfo testInfo = new TestInfo();
            bool compileOk = false;
            bool bForceDelEle = false;
            string strErrorMsg = "";
            // From here on the steps match saveStepFile, except that WriteTToTempjob is the
            // writer.
            if (GetStepTS(ref stepInfo, ref testInfo, ref compileOk, ref bForceDelEle, ref strErrorMsg))
            {
                if (WriteTToTempjob(fileName, stepInfo, testInfo))
                {
                    txtRootPathInputEdit(true);
                    if ("" != strBakFileName)
                    {
                        File.Delete(strBakFileName);
                    }
                    return true;
                }
            }
            else
            {
                if ("" != strBakFileName)
                {
                    File.Delete(fileName);
                    File.Move(strBakFileName, fileName);
                    strBakFileName = "";
                }
            }
            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_GetStepInfoFail),
                multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if ("" != strBakFileName)
            {
                File.Delete(fileName);
                File.Move(strBakFileName, fileName);
            }
            return false;
        }

        //自动保存打开过的测试文件记录
        public void autoSaveStepFileHistory()
        {
            //记录文件代开记录数量
            string strCount = string.Format("{0}", m_listHistoryStepFiles.Count);
            // The count is written first, so a reader can learn how many ItemN keys to expect in
            // the filePathList section of the profile file.
            WritePrivateProfileString("filePathCount", "value", strCount, m_strFilePath);
            // With a null key, WritePrivateProfileString deletes the whole filePathList section.
            // Without this, a shorter list would leave stale keys behind: going from 5 entries to
            // 3 would keep Item3 and Item4.
            WritePrivateProfileString("filePathList", null, null, m_strFilePath);
            for (int i = 0; i < m_listHistoryStepFiles.Count; ++i)
            {
                // Keys are numbered from zero in list order, so the entries come out as Item0 to
                // Item(count-1).
                string strTag = string.Format("Item{0}", i);
                WritePrivateProfileString("filePathList", strTag, m_listHistoryStepFiles[i], m_strFilePath);
            }
        }

        /// <summary>
        /// Prepares mStepInfos for writing. It first replaces its NG-report and DIO-sync lists with
        /// clones taken from mainForm. It then turns every parameter-list index stored in a step
        /// into a real variable ID. An index past the end of m_vcParamNameS is left as it is and
        /// makes the method return false. Every other field is still converted, because conversion
        /// continues after a failure.
        /// </summary>
        private bool UpdateConstomStepVarID(ref StepInfoTS mStepInfos)
        {
            int stepInfosLen = 0;
            uint dwVarID = 0;

            bool readOk = true;
            MsgSubPackTS mBusSubPackTS = mainForm.m_BusSubPackTS;
            ConstomVarS mAddConstomVarS = mainForm.m_AddConstomVarS;
            List<ParamName> mvcParamNameS = mainForm.m_vcParamNameS;
            NGParameterStS mNGParameters = mainForm.m_NGParameters;
            SetSMBStS mSetSMBsts = mainForm.m_SetSMBsts;

            //获取报告参数
            mStepInfos.m_NgParameters.m_vcNGParameterStS.Clear();
            for (int ngIndex = 0; ngIndex < mNGParameters.m_vcNGParameterStS.Count; ++ngIndex)
            {
                if (!mNGParameters.m_vcNGParameterStS[ngIndex].m_bSpaceRow)
                {
                    NGParameterSt item = mNGParameters.m_vcNGParameterStS[ngIndex].CopyClone();
                    mStepInfos.m_NgParameters.m_vcNGParameterStS.Add(item);
                }
            }
            //获取DIO同步
            mStepInfos.m_SetSMBsts.m_vcSetSMBStS.Clear();
            // Every DIO sync entry is cloned, with no filtering, unlike the NG list above.
            for(int dioIndex = 0; dioIndex < mSetSMBsts.m_vcSetSMBStS.Count; ++dioIndex)
            {
                SetSMBSt item = mSetSMBsts.m_vcSetSMBStS[dioIndex].CopyClone();
                mStepInfos.m_SetSMBsts.m_vcSetSMBStS.Add(item);
            }

            stepInfosLen = mStepInfos.m_vcStep.Count();

            for (int i = 0; i < stepInfosLen; i++)
            {
                // The control parameter is converted only when boCtlParamValType marks it as a
                // variable reference. Otherwise dwCtlParam holds a literal value and must stay as
                // it is. For example, with 5 names in the list, an index of 2 becomes the ID of
                // name 2, while an index of 7 stays 7 and readOk turns false.
                if (mStepInfos.m_vcStep[i].boCtlParamValType)
                {
                    int uiCtlVal = (int)mStepInfos.m_vcStep[i].dwCtlParam; ///< 变量值(ComStepParaSet.szCtlVarName)
                    if (uiCtlVal < mvcParamNameS.Count())
                    {
                        dwVarID = gGetVarIDByParamName(mvcParamNameS[uiCtlVal]);
                    }
                    else
                    {
                        readOk = false;
                        dwVarID = mStepInfos.m_vcStep[i].dwCtlParam;
                    }

                    mStepInfos.m_vcStep[i].dwCtlParam = dwVarID;
                }

                // Converts the control voltage in the same way, guarded by boCtlVoltValType.
                if (mStepInfos.m_vcStep[i].boCtlVoltValType)
                {
                    int uiCtlVal = (int)mStepInfos.m_vcStep[i].dwCtlVolt; ///< 变量值(ComStepParaSet.szCtlVarName)
                    if (uiCtlVal < mvcParamNameS.Count())
                    {
                        dwVarID = gGetVarIDByParamName(mvcParamNameS[uiCtlVal]);
                    }
                    else
                    {
                        readOk = false;
                        dwVarID = mStepInfos.m_vcStep[i].dwCtlVolt;
                    }
                    mStepInfos.m_vcStep[i].dwCtlVolt = dwVarID;
                }

                // A stop condition is converted only when its enable bit is set and its slot is
                // not null. Disabled slots keep whatever values they hold.
                for (int j = 0; j < mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam.Length; j++)
                {
                    if (mStepInfos.m_vcStep[i].IsEnableStopCondPrmBit(j) &&
                        (null != mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j]))
                    {
                        // m_bEndCondValueType marks endCondValID as a parameter-list index rather
                        // than a literal.
                        if (mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                        {
                            int uiEndCondVal = (int)mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].endCondValID;
                            if (uiEndCondVal < mvcParamNameS.Count())
                            {
                                dwVarID = gGetVarIDByParamName(mvcParamNameS[uiEndCondVal]);
                            }
                            else
                            {
                                readOk = false;
                                dwVarID = mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].endCondValID;
                            }
                            mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].endCondValID = dwVarID;
                        }

                        /// 其他限制
                        if (48 == mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].endCond)
                        {
                            int uiEndCondOtherVarId = (int)mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID;
                            if (uiEndCondOtherVarId < mvcParamNameS.Count())
                            {
                                dwVarID = gGetVarIDByParamName(mvcParamNameS[uiEndCondOtherVarId]);
                            }
                            else
                            {
                                readOk = false;
                                dwVarID = mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID;
                            }
                            mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID = dwVarID;
                        }
                        /// 调用参数
                        if (mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm)
                        {
                            int uiCallParamId = (int)mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm;
                            if (uiCallParamId < mvcParamNameS.Count())
                            {
                                dwVarID = gGetVarIDByParamName(mvcParamNameS[uiCallParamId]);
                            }
                            else
                            {
                                readOk = false;
                                dwVarID = mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm;
                            }
                            mStepInfos.m_vcStep[i].m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm = dwVarID;
                        }
                    }
                }
            }
            return readOk;
        }

        /// <summary>
        /// Resolves a ParamName to its variable ID by its nType: 1 looks up the custom variable
        /// table and 2 looks up the bus sub-pack table. Any other nType returns 0.
        /// </summary>
        public uint gGetVarIDByParamName(ParamName hParamName)
        {
            uint dwVarID = 0;
            string strName = "";

            strName = hParamName.strName;
            if (1 == hParamName.nType)
            {
                dwVarID = mainForm.m_AddConstomVarS.gGetVarID(strName);
            }
            else if (2 == hParamName.nType)
            {
                dwVarID = mainForm.m_BusSubPackTS.gGetIDByName(strName);
            }
            return dwVarID;
        }
        /// <summary>
        /// Returns the data type of a ParamName. nType 1 falls back to float when the custom
        /// variable table does not know the name. nType 2 asks the message sub-pack table. Any
        /// other nType returns the initial eValue_u8.
        /// </summary>
        private TagValueType gGetVarDataTypeByParamName(ParamName hParamName)
        {
            string strName = "";

            strName = hParamName.strName;
            //初始化变量：
            TagValueType vartype = TagValueType.eValue_u8;
            if (1 == hParamName.nType)
            {
                if (!mainForm.m_AddConstomVarS.gGetVarDataType(strName, ref vartype))
                {
                    vartype = TagValueType.eValue_float;
                }
            }
            else if (2 == hParamName.nType)///< 2:父节点类型
            {
                vartype = mainForm.m_MsgSubPackTAddS.gGetMsgDataTypeByName(strName);
            }

            return vartype;
        }

        /// <summary>
        /// 静态数据类型需要提示字符串ID无效！！
        /// </summary>
        public string getParamNameByID(uint dwVarID)
        {
            string strRet = "";
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
            if (dwVarID < 65536u)
            {
                //dwVarID 小于65536是从m_vcParamNameS查找变量
                if (dwVarID < vcParamName.Count())
                {
                    strRet = vcParamName.ElementAt((int)dwVarID).strName;
                }
                else
                {
                    MessageBox.Show("getParamNameByID:: Var From mainForm.m_vcParamNameS, Lost Define! ID：" + dwVarID);
                }
            }
            else
            {
                uint subID = dwVarID;
                subID &= 0xFF000000u;

                if (0x01000000u == subID || 0x04000000u == subID)
                {
                    //从自定义变量查找
                    ConstomVar hConstomVar = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwVarID);
                    if (null != hConstomVar)
                    {
                        // The name is built from the whole m_vcchName char array, so any padding
                        // characters in it become part of the string.
                        strRet = new string(hConstomVar.m_vcchName);
                    }
                    else
                    {
                        MessageBox.Show("getParamNameByID:: Var From mainForm.m_AddConstomVarS Lost Define ! ID：" + dwVarID);
                    }
                }
                else if (0x03000000u == subID || 0x02000000u == subID)
                {
                    //从报文变量查找
                    MsgSubPackT hMsgSubPack = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwVarID);
                    if (null != hMsgSubPack)
                    {
                        strRet = new string(hMsgSubPack.m_vcchName);
                    }
                    else
                    {
                        MessageBox.Show("getParamNameByID:: Var From mainForm.m_MsgSubPackTAddS Lost Define! ID：" + dwVarID);
                    }
                }
            }

            return strRet;
        }

        /// <summary>
        /// Does the same lookup as getParamNameByID, but a miss in the custom-variable or message
        /// table returns an empty string silently. An index past the end of m_vcParamNameS still
        /// shows a message box.
        /// </summary>
        public string getParamNameByIDNoTips(uint dwVarID)
        {
            string strRet = "";
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
            if (dwVarID < 65536u)
            {
                //dwVarID 小于65536是从m_vcParamNameS查找变量
                if (dwVarID < vcParamName.Count())
                {
                    strRet = vcParamName.ElementAt((int)dwVarID).strName;
                }
                else
                {
                    MessageBox.Show("getParamNameByID:: Var From mainForm.m_vcParamNameS, Lost Define! ID：" + dwVarID);
                }
            }
            else
            {
                uint subID = dwVarID;
                subID &= 0xFF000000u;

                if (0x01000000u == subID || 0x04000000u == subID)
                {
                    //从自定义变量查找
                    ConstomVar hConstomVar = mainForm.m_AddConstomVarS.gGetConstomVarByID(dwVarID);
                    if (null != hConstomVar)
                    {
                        strRet = new string(hConstomVar.m_vcchName);
                    }
                }
                else if (0x03000000u == subID || 0x02000000u == subID)
                {
                    //从报文变量查找
                    MsgSubPackT hMsgSubPack = mainForm.m_MsgSubPackTAddS.gGetMsgSubPackTByID(dwVarID);
                    if (null != hMsgSubPack)
                    {
                        strRet = new string(hMsgSubPack.m_vcchName);
                    }
                }

             }
             return strRet;
        }

        /// <summary>
        /// Returns true for every ID of 65536 or more, whatever its top byte. Below that, it
        /// returns true only when the index is inside m_vcParamNameS and CheckIsVar accepts the
        /// name stored there. An out-of-range index gives false.
        /// </summary>
        public bool bCheckParamNameIsVarByID(uint dwVarID)
        {
            bool bRet = false;
            string strRet = "";
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
            if (dwVarID < 65536u)
            {
                //dwVarID 小于65536是从m_vcParamNameS查找变量
                if (dwVarID < vcParamName.Count())
                {
                    strRet = vcParamName.ElementAt((int)dwVarID).strName;
                    int nType = 0;
                    if(CheckIsVar(strRet,ref nType))
                    {
                        bRet = true;
                    }
                    else
                    {
                        bRet = false;
                    }
                }
            }
            else
            {
                bRet = true;
            }

            return bRet;

        }



        /// <summary>
        /// Registers str as a new entry in m_vcParamNameS for a full variable ID and returns the
        /// new entry's index. The index equals the list count before the append: with 4 entries it
        /// returns 4, and the list grows to 5. IDs below 65536, and IDs whose top byte is not 0x01
        /// to 0x04, return 0 and add nothing. Each call appends, even when the same name is already
        /// listed.
        /// </summary>
        public uint gGetParamNameIDByReloadID(uint dwInVarID, string str)
        {
            uint dwVarID = 0;
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;

            if (dwInVarID < 65536u)
            {
                return dwVarID;
            }

            else
            {
                uint subID = dwInVarID;
                subID &= 0xFF000000u;

                // The top bytes 0x01 and 0x04 give nType 1, a custom variable. The top bytes 0x02
                // and 0x03 below give nType 2, message data.
                if (0x01000000u == subID || 0x04000000u == subID)///< 自定义变量
                {
                    dwVarID = (uint)vcParamName.Count;
                    ParamName hParamName = new ParamName();
                    hParamName.strName = str;
                    hParamName.nType = 1;
                    vcParamName.Add(hParamName);
                }
                else if (0x03000000u == subID || 0x02000000u == subID)///< 报文数据
                {
                    dwVarID = (uint)vcParamName.Count;
                    ParamName hParamName = new ParamName();
                    hParamName.strName = str;
                    hParamName.nType = 2;
                    vcParamName.Add(hParamName);
                }
            }

            return dwVarID;
        }

        /// <summary>
        /// Turns the choice made in a selection window into a parameter-list index and passes the
        /// chosen name back through str. For a normal variable, m_btMode 1 (custom variable) or 2
        /// (message sub-pack) appends a new ParamName and returns its index. Any other mode returns
        /// 0 and leaves str as it was.
        /// </summary>
        public uint gGetParamNameIDBywinSel(ref winFromSelConstom pwinFromSelConstom, ref string str)
        {
            uint dwVarID = 0;
            ConstomVar hConstomVar;
            MsgSubPackT hMsgSubPack;
            List<ParamName> vcParamName = mainForm.m_vcParamNameS;

            if (!pwinFromSelConstom.m_bAuxVar)
            {
                if (pwinFromSelConstom.m_btMode == 1)
                {
                    hConstomVar = pwinFromSelConstom.m_ConstomSel;
                    str = new string(hConstomVar.m_vcchName);
                    dwVarID = (uint)vcParamName.Count;
                    ParamName hParamName = new ParamName();
                    hParamName.strName = str;
                    hParamName.nType = 1;
                    vcParamName.Add(hParamName);
                }
                else if (pwinFromSelConstom.m_btMode == 2)
                {
                    hMsgSubPack = pwinFromSelConstom.m_MsgSubPack;
                    str = new string(hMsgSubPack.m_vcchName);
                    dwVarID = (uint)vcParamName.Count;
                    ParamName hParamName = new ParamName();
                    hParamName.strName = str;
                    hParamName.nType = 2;
                    vcParamName.Add(hParamName);
                }
            }
            else
            {
                //辅助变量
                dwVarID = 0;
                str = pwinFromSelConstom.strAuxName;
            }
            return dwVarID;
        }

        /// <summary>
        /// Appends strName with nType 1 or 2 to m_vcParamNameS and returns its index, which is the
        /// count before the append. Any other nType returns 0 and adds nothing. Repeated calls add
        /// duplicate entries.
        /// </summary>
        public uint gGetVarIDByVarNameType(string strName, int nType)
        {
            uint dwVarID = 0;

            List<ParamName> vcParamName = mainForm.m_vcParamNameS;

            if (1 == nType)
            {
                //从自定义变量获取
                dwVarID = (uint)vcParamName.Count;
                ParamName hParamName = new ParamName();
                hParamName.strName = strName;
                hParamName.nType = 1;
                vcParamName.Add(hParamName);
            }
            else if(2 == nType)
            {
                //从报文解析获取
                dwVarID = (uint)vcParamName.Count;
                ParamName hParamName = new ParamName();
                hParamName.strName = strName;
                hParamName.nType = 2;
                vcParamName.Add(hParamName);
            }
            return dwVarID;
            
        }

        /// <summary>
        /// Returns true exactly for the eleven consecutive IDs from 24117290 to 24117300, the same
        /// as a range check on that span.
        /// </summary>
        private bool IsCapOrEngVar(uint uVarID)
        {
            if (24117290u == uVarID || 24117291u == uVarID
                 || 24117292u == uVarID || 24117293u == uVarID
                 || 24117294u == uVarID || 24117295u == uVarID
                 || 24117296u == uVarID || 24117297u == uVarID
                 || 24117298u == uVarID || 24117299u == uVarID
                 || 24117300u == uVarID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Refreshes dwVarID for each record entry from its stored name. btDataSrc 1 resolves
        /// through the custom variable table and 2 through the bus sub-pack table. Entries with any
        /// other source keep their old ID.
        /// </summary>
        private void UpdateRecordFileID()
        {
            int l_vcRecordDataStLen = 0;
            l_vcRecordDataStLen = mRecordDataStSM.m_vcRecordDataSt.Count();
            string strName = "";

            for (int i = 0; i < l_vcRecordDataStLen; i++)
            {
                for (int j = 0; j < mRecordDataStSM.m_vcRecordDataSt.Count(); j++)
                {
                    strName = new string(mRecordDataStSM.m_vcRecordDataSt[i].m_vcchName);
                    if (1 == mRecordDataStSM.m_vcRecordDataSt[i].btDataSrc)
                    {
                        mRecordDataStSM.m_vcRecordDataSt[i].dwVarID = mainForm.m_AddConstomVarS.gGetVarID(strName);
                    }
                    else if (2 == mRecordDataStSM.m_vcRecordDataSt[i].btDataSrc)
                    {
                        mRecordDataStSM.m_vcRecordDataSt[i].dwVarID = mainForm.m_BusSubPackTS.gGetIDByName(strName);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes real-time entries the same way as UpdateRecordFileID: each entry is resolved
        /// from its name and btDataSrc, and sources other than 1 and 2 keep their current dwVarID.
        /// </summary>
        private void UpdateRTFileID()
        {
            int l_vcRTDataStLen = 0;
            l_vcRTDataStLen = mRTDataStSM.m_vcRTDataSt.Count();
            string strName = "";
            for (int i = 0; i < l_vcRTDataStLen; i++)
            {
                strName = new string(mRTDataStSM.m_vcRTDataSt[i].m_vcchName);
                if (1 == mRTDataStSM.m_vcRTDataSt[i].btDataSrc)
                {
                    mRTDataStSM.m_vcRTDataSt[i].dwVarID = mainForm.m_AddConstomVarS.gGetVarID(strName);
                }
                else if (2 == mRTDataStSM.m_vcRTDataSt[i].btDataSrc)
                {
                    mRTDataStSM.m_vcRTDataSt[i].dwVarID = mainForm.m_BusSubPackTS.gGetIDByName(strName);
                }
            }
        }

        //将工步、Test列表信息 写入新文件
        bool WriteTToNjob(string strStepFilePath, StepInfoTS m_StepInfos, TestInfo m_TestInfo)
        {
            // Every step's encoded data must fit into this single buffer of nMaxStepBufLen bytes
            // before anything is written to disk.
            byte[] bBuf = new byte[nMaxStepBufLen]; //buffer
            // FileMode.Create truncates an existing file, so the target is emptied as soon as this
            // line runs, even if encoding fails later.
            FileStream fs = new FileStream(strStepFilePath, FileMode.Create);// Creates new or overwrites an existing file
            BinaryWriter w = new BinaryWriter(fs, Encoding.UTF8);

            bool ret = true;
            string strReadErr = "";
            int offBufLen = 0;
            string strFileName = "";
            try
            {
            // Stores the file's base name without the extension in m_testInfo.szFileName. For
            // "D:\\jobs\\a.njob", splitting on both slash kinds gives "a.njob", and removing
            // ".njob" leaves "a". The name goes into the field m_testInfo, while WriteTestInfo
            // below receives the m_TestInfo parameter.
            if (strStepFilePath.EndsWith(".njob"))
            {
                strFileName = strStepFilePath;
                string[] split = strFileName.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
                int len = split.Length;
                string strfileNameToT = split[len - 1];
                if ((strfileNameToT.EndsWith(".njob")))
                {
                    byte[] bytefileNameToT = new byte[1];
                    strFileName = strfileNameToT.Replace(".njob", "");
                    bytefileNameToT = Encoding.Default.GetBytes(strFileName);
                    // Clearing first and copying at most Length-1 bytes means that a long name is
                    // cut short and the last byte of szFileName always stays zero.
                    Array.Clear(m_testInfo.szFileName, 0, m_testInfo.szFileName.Length);
                    Array.Copy(bytefileNameToT, m_testInfo.szFileName, Math.Min(bytefileNameToT.Length, m_testInfo.szFileName.Length - 1));
                }
            }
            
            // The order is fixed: the header is written first, then PreSpecialCodeData prepares
            // the steps, then WriteMidCodeData encodes them. The first failure stops the rest.
            if (!WriteTestInfo(m_TestInfo, w))
            {
                ret = false;
            }
            else if (!PreSpecialCodeData(ref m_StepInfos, m_testInfo, ref strReadErr))
            {
                ret = false;
            }
            else
            {
                offBufLen = WriteMidCodeData(ref bBuf, ref m_StepInfos, m_testInfo, ref strReadErr);
                // WriteMidCodeData reports failure by returning a length of zero. Any other value
                // is the number of valid bytes at the start of bBuf.
                if (0 == offBufLen)
                {
                    ret = false;
                }
                else
                {
                    w.Write(bBuf, 0, offBufLen);//起始位置，结尾位置
                }
            }

            }
            finally
            {
            // The finally block closes the writer and the stream before the failure delete below,
            // which needs the file to be closed. When an exception occurs, the streams still
            // close, the delete is skipped and the exception reaches the caller.
            w.Flush();
            w.Close();
            fs.Close();
            }

            if (!ret)
            {
                // Removes the partial file so a failed save leaves no half-written .njob behind.
                // The caller then moves its backup back into place.
                File.Delete(strStepFilePath);
            }
            return ret;
        }

        //将工步、Test列表信息 写入新文件
        bool WriteTToCSVNjob(string strStepFilePath, StepInfoTS m_StepInfos, TestInfo m_TestInfo)
        {
            byte[] bBuf = new byte[nMaxStepBufLen]; //buffer
            bool ret = true;
            string strReadErr = "";
            int offBufLen = 0;
            if (!PreSpecialCodeData(ref m_StepInfos, m_testInfo, ref strReadErr))
            {
                ret = false;
            }
            else
            {
                offBufLen = WriteMidCodeData(ref bBuf, ref m_StepInfos, m_testInfo, ref strReadErr);
                if (0 == offBufLen)
                {
                    ret = false;
                }
            }

            if (ret)
            {
                ret = WriteCSVFile(strStepFilePath, m_StepInfos, m_testInfo);
            }
            return ret;
        }
    }
}
