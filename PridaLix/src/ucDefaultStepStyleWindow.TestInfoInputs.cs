/*
 * Event handlers for a partial WinForms step-plan editor. They copy text from the test-info boxes
 * into fixed-size byte buffers in m_testInfo, and they write chamber temperature, humidity and
 * timing values into the StepInfoT of the selected row. The selected grid row m_currRow indexes
 * m_dataAdv to get a step ID, SearchStepLineNo turns that ID into a 1-based line number, and
 * m_stepTCfg is indexed by that number minus one. Many handlers set m_bStepFileEdit so unsaved
 * edits are tracked. Other handlers open the NDA folder, export a CSV, guard tab switches away
 * from an edited DBC page, and switch the step table between the default and practice styles.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow
    {
        /// <summary>
        /// Checks the start step typed by the user and stores it in m_nJumpStepLineID. This only
        /// happens when mainForm.m_mode is 2 and the box is not blank. A value outside the valid
        /// range resets both the field and the box to 1.
        /// </summary>
        private void itxtStartStepIdx_TextChanged(object sender, EventArgs e)
        {
            String strErrCode1 = multLangMng.GetLangStr(EnumLangID.BuildTest_StartStepSetErr) + multLangMng.GetLangStr(EnumLangID.BuildTest_SettingAs) + "1";
            if (!this.itxtStartStepIdx.Text.Trim().Equals("") && this.mainForm.m_mode == 2)
            {
                int nStep;
                // Non-numeric text becomes 0. Zero then fails the range test below, so such text
                // is reset to 1 like any other out-of-range entry.
                if (!int.TryParse(this.itxtStartStepIdx.Text, out nStep))
                {
                    nStep = 0;
                }
                if (m_stepTCfg.Count >= 1)
                {
                    // The upper bound is the dwStepID of the m_dataAdv entry at index
                    // m_stepTCfg.Count - 1, so m_dataAdv must hold at least as many entries as
                    // m_stepTCfg. Example: if that entry's ID is 5, typing 3 is kept and typing 7
                    // is reset to 1.
                    if (nStep > 0 && nStep <= m_dataAdv[m_stepTCfg.Count - 1].dwStepID)
                    {
                        m_nJumpStepLineID = nStep;
                    }
                    else
                    {
                        m_nJumpStepLineID = 1;
                        // Writing the box text from inside its own TextChanged handler can run
                        // this handler again, this time with "1".
                        this.itxtStartStepIdx.Text = "1";
                    }
                }
                else
                {
                    // With an empty step list no start step is valid, so any entry falls back to
                    // 1.
                    m_nJumpStepLineID = 1;
                    this.itxtStartStepIdx.Text = "1";
                }
            }
        }

         /// <summary>
         /// Stores the trimmed batch text in the fixed buffer m_testInfo.szBatch using
         /// Encoding.Default, then rebuilds the NDA path shown in itxtNDAPath.
         /// </summary>
         private void itxtBatteryBatch_TextChanged(object sender, EventArgs e)
        {
            // Taken before the buffer is rewritten and passed on to GetRealNDAPathByTestInfo
            // below.
            TestInfo saveInfo = m_testInfo;

            byte[] btTemp = new byte[1];
            String strTemp = this.itxtBatteryBatch.Text.Trim();
            if (strTemp.Length >= 32)
            {
                strTemp = strTemp.Substring(0, 31);
            }
            // Drops trailing characters until the encoded length is strictly below the buffer
            // size, which leaves at least one zero byte at the end. Example: with a 32-byte buffer
            // and 2 bytes per character, 31 characters (62 bytes) shrink to 15 characters (30
            // bytes).
            while (Encoding.Default.GetByteCount(strTemp) >= m_testInfo.szBatch.Length)
            {
                strTemp = strTemp.Substring(0, strTemp.Length - 1);
            }
            btTemp = Encoding.Default.GetBytes(strTemp);
            // Zeroing the whole buffer first stops a shorter new value from keeping the tail bytes
            // of the previous one.
            Array.Clear(m_testInfo.szBatch, 0, m_testInfo.szBatch.Length);
            Array.Copy(btTemp, m_testInfo.szBatch, btTemp.Length);

            // Every keystroke refreshes the displayed NDA path from the base path strNDAPath and
            // the test info.
            String strNewNDAPath = GetRealNDAPathByTestInfo(this.strNDAPath, saveInfo);
            this.itxtNDAPath.Text = strNewNDAPath;
        }

        /// <summary>
        /// Same truncate, encode and copy steps as the batch handler, but into
        /// m_testInfo.szBatteryModel. The NDA path display is refreshed afterwards.
        /// </summary>
        private void itxtBatteryModel_TextChanged(object sender, EventArgs e)
        {
            TestInfo saveInfo = m_testInfo;

            byte[] btTemp = new byte[1];
            String strTemp = this.itxtBatteryModel.Text.Trim();
            if (strTemp.Length >= 32)
            {
                strTemp = strTemp.Substring(0, 31);
            }
            // The loop stops once the byte count fits below szBatteryModel.Length, leaving room
            // for a terminating zero.
            while (Encoding.Default.GetByteCount(strTemp) >= m_testInfo.szBatteryModel.Length)
            {
                strTemp = strTemp.Substring(0, strTemp.Length - 1);
            }
            btTemp = Encoding.Default.GetBytes(strTemp);
            Array.Clear(m_testInfo.szBatteryModel, 0, m_testInfo.szBatteryModel.Length);
            Array.Copy(btTemp, m_testInfo.szBatteryModel, btTemp.Length);

            String strNewNDAPath = GetRealNDAPathByTestInfo(this.strNDAPath, saveInfo);
            this.itxtNDAPath.Text = strNewNDAPath;
        }

        /// <summary>
        /// Same steps as the batch handler, writing into m_testInfo.szStepName. The character cap
        /// here is 63 instead of 31.
        /// </summary>
        private void itxtTestName_TextChanged(object sender, EventArgs e)
        {
            TestInfo saveInfo = m_testInfo;

            byte[] btTemp = new byte[1];
            String strTemp = this.itxtTestName.Text.Trim();
            if (strTemp.Length >= 64)
            {
                strTemp = strTemp.Substring(0, 63);
            }
            // The 63-character cap alone does not guarantee a fit, because multi-byte characters
            // are trimmed further by byte count here.
            while (Encoding.Default.GetByteCount(strTemp) >= m_testInfo.szStepName.Length)
            {
                strTemp = strTemp.Substring(0, strTemp.Length - 1);
            }
            btTemp = Encoding.Default.GetBytes(strTemp);
            Array.Clear(m_testInfo.szStepName, 0, m_testInfo.szStepName.Length);
            Array.Copy(btTemp, m_testInfo.szStepName, btTemp.Length);

            String strNewNDAPath = GetRealNDAPathByTestInfo(this.strNDAPath, saveInfo);
            this.itxtNDAPath.Text = strNewNDAPath;
        }

        /// <summary>
        /// Description: 用Windows的资源管理器显示文件所在位置并选中文件
        /// </summary>
        /// <param name="pathFile"></param>
        public void OpenFolderSelectFiles(String pathFile)
        {
            //如果使用资源管理器打开文件的位置就加上/select,
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("Explorer.exe");
            // Explorer's /select switch opens the containing folder with the file highlighted.
            // Quote characters are stripped so the path cannot close the quoted argument early.
            startInfo.Arguments = " /select,\"" + pathFile.Replace("\"", "") + "\"";
            System.Diagnostics.Process.Start(startInfo);
        }

        /// <summary>
        /// Description:根据被删除的行数和插入的行数，修改当前步次
        /// </summary>
        /// <returns></returns>
        public int SortNewStepID(int nCurrStepID)
        {
            // When m_bResetStep is false, the argument is ignored and 1 is returned.
            int nCurnStepID = 1;

            //是否清空工步表
            if (m_bResetStep == true)
            {
                nCurnStepID = nCurrStepID;

                if (m_bClearAll == true)
                {
                    nCurnStepID = 1;
                }
                else
                {
                    // Replays the m_vRest records in order against a running step ID. Each
                    // eUpdatePrecedingNotes record at or before the running ID raises it by one,
                    // and each eDeletePrecedingNotes record at or before it lowers it by one.
                    // Example: start 5, then update at 2 gives 6, delete at 7 leaves 6 (7 > 6),
                    // and delete at 3 gives 5. Because every comparison uses the running value,
                    // the order of records matters.
                    for (int i = 0; i < m_vRest.Count; i++)
                    {
                        if (m_vRest[i].btAction == (byte)EnumWindowAction.eUpdatePrecedingNotes)
                        {
                            if (m_vRest[i].nStepID <= nCurnStepID)
                                nCurnStepID++;
                        }
                        else if (m_vRest[i].btAction == (byte)EnumWindowAction.eDeletePrecedingNotes)
                        {
                            if (m_vRest[i].nStepID <= nCurnStepID)
                                nCurnStepID--;
                        }
                    }
                }

                // Enough deletions can push the ID to zero or below, so the result is clamped to
                // the first step.
                if (nCurnStepID <= 0)
                {
                    nCurnStepID = 1;
                }
            }

            return nCurnStepID;
        }

        /// <summary>
        /// 点击”打开NDA“按钮
        /// </summary>
        private void btnOpenNDAPath_Click(object sender, EventArgs e)
        {
            // szDesc holds the NDA folder as zero-padded bytes. The padding is trimmed only in the
            // edit branch.
            String strDft = System.Text.Encoding.Default.GetString(m_testInfo.szDesc);
            // In read-only mode the button opens Explorer at the file named in the path box. In
            // edit mode it lets the user pick a new folder instead.
            if (m_bReadOnly == true)
            {
                String strFilePath = this.itxtNDAPath.Text;
                // An empty path box does nothing. A non-empty path that is not an existing file
                // shows a message.
                if (!strFilePath.Equals(""))
                {
                    if (System.IO.File.Exists(strFilePath))
                    {
                        this.OpenFolderSelectFiles(strFilePath);
                    }
                    else
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_NotExists));
                        return;
                    }
                }
            }
            else
            {
                strDft = strDft.TrimEnd('\0');
                // The saved folder is used as the dialog's starting point only if it still exists
                // as a directory. Otherwise the dialog opens at its default location.
                if (!System.IO.Directory.Exists(strDft))
                {
                    strDft = "";
                }
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                if (!strDft.Equals(""))
                {
                    dialog.SelectedPath = strDft;
                }
                dialog.Description = "Select Folder";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string strSelectedPath = dialog.SelectedPath;
                    string strSelectedPath2 = "";

                    // Converts backslashes to forward slashes, for example C:\Data\Run becomes
                    // C:/Data/Run. The later itxtNDAPath_Leave escaping of backslashes therefore
                    // leaves this value unchanged.
                    for (int i = 0; i < strSelectedPath.Length; i++)
                    {
                        if (strSelectedPath[i] == '\\')
                        {
                            strSelectedPath2 = strSelectedPath2 + "/";
                        }
                        else
                        {
                            strSelectedPath2 = strSelectedPath2 + strSelectedPath[i];
                        }
                    }

                    //选择的
                     this.itxtNDAPath.Text = strSelectedPath2;

                     byte[] btDesc = new byte[1];
                     btDesc = System.Text.Encoding.Default.GetBytes(strSelectedPath2);
                     Array.Clear(m_testInfo.szDesc, 0, m_testInfo.szDesc.Length);
                     // Copies at most Length - 1 bytes, so the last byte of szDesc stays zero.
                     // Longer paths are cut without warning.
                     Array.Copy(btDesc, m_testInfo.szDesc, Math.Min(btDesc.Length, m_testInfo.szDesc.Length - 1));
                }
            }
        }

        /// <summary>
        /// 点击”专业保护按钮“
        /// </summary>
        private void btnProfessPrt_Click(object sender, EventArgs e)
        {
            int nID = -1;
            int nLineNo = -1;

            // A step row must be selected and the grid must hold data before the protection dialog
            // can open.
            if (m_currRow < 0 || m_dataAdv.Count <= 0)
            {
                MessageBox.Show(@"请先选择主工步行！");
                return;
            }
            else
            {
                // The edit flag is set before the dialog opens, so it stays set even if the user
                // cancels.
                m_bStepFileEdit = true;
                nID = m_dataAdv[m_currRow].dwStepID;
                // Converts the row's step ID into a 1-based line number. The line number is also
                // kept in m_currMainRow for other handlers.
                nLineNo = SearchStepLineNo(nID);
                m_currMainRow = nLineNo;
 
                StepInfoT rStepTCfg = m_stepTCfg[m_currMainRow - 1];
                // The dialog receives the step and a ref to its protection parameters, along with
                // the main form's read-only flag.
                winFormProtectParam winPropParam = new winFormProtectParam(rStepTCfg, ref rStepTCfg.mProfPrtParam, this.mainForm.m_bReadOnly);
                winPropParam.StartPosition = FormStartPosition.CenterScreen;
                // The enable flag is recomputed only when the user confirms and the form is
                // editable.
                if (winPropParam.ShowDialog() == DialogResult.OK && !this.mainForm.m_bReadOnly)
                {
                    // The check also switches off incomplete protection groups in place.
                    // btProPrtEnable ends up Enable only if at least one group survives.
                    if (bCheckProfessPrtParamValid(ref rStepTCfg.mProfPrtParam))
                    {
                        rStepTCfg.mProfPrtParam.btProPrtEnable = (byte)EnumLogicType.eLogicType_Enable;
                    }
                    else
                    {
                        rStepTCfg.mProfPrtParam.btProPrtEnable = (byte)EnumLogicType.eLogicType_NotEnable;
                    }
                }
            }
        }

        /// <summary>
        /// 检查是否有专业保护设置
        /// </summary>
        private bool bCheckProfessPrtParamValid(ref ProfessialProtectParam mProfPrtParam)
        {
            // Each protection group is checked on its own. A group that is switched on but lacks
            // its required value is switched off and its numbers are zeroed. The method returns
            // true if any group remains valid, and bValid is never set back to false once set.
            bool bValid = false;

            //Control Voltage DescendPrt
            if (mProfPrtParam.bTelletia_CVSpeedSetting == true)
            {
                // The CapOrVolt switch picks which sub-setting this group needs: true needs
                // bCVVSpeedSetting1, false needs bCVCapSpeedSetting1. If the needed one is
                // missing, both the switch and the group are turned off.
                if (mProfPrtParam.bTelletia_CVSpeedCapOrVolt == true)
                {
                    if (mProfPrtParam.bCVVSpeedSetting1 == true)
                    {
                        bValid = true;
                    }
                    else
                    {
                        mProfPrtParam.bTelletia_CVSpeedCapOrVolt = false;
                        mProfPrtParam.bTelletia_CVSpeedSetting = false;
                    }
                }
                else
                {
                    if (mProfPrtParam.bCVCapSpeedSetting1 == true)
                    {
                        bValid = true;
                    }
                    else
                    {
                        mProfPrtParam.bTelletia_CVSpeedCapOrVolt = false;
                        mProfPrtParam.bTelletia_CVSpeedSetting = false;
                    }
                }
            }

            //Constant Current Protect (额定电流保护）
            if (mProfPrtParam.bTelletia_CCPrtCurProtect == true)
            {
                // Either an absolute or a percentage limit is enough. Example: Abs 0 with
                // Percentage 5 keeps the group, while both at 0 disables it and zeroes both
                // values.
                if (mProfPrtParam.dTelletia_CCPrtCurAbs > 0 ||
                    mProfPrtParam.dTelletia_CCPrtCurPerCentage > 0)
                {
                    bValid = true;
                }
                else
                {
                    mProfPrtParam.bTelletia_CCPrtCurProtect = false;
                    mProfPrtParam.dTelletia_CCPrtCurAbs = 0;
                    mProfPrtParam.dTelletia_CCPrtCurPerCentage = 0;
                }
            }

            //Constant Current Voltage Bias Protect
            if (mProfPrtParam.bTelletia_CCVolBiasSetting == true)
            {
                if (mProfPrtParam.bCCVBiasSetting1 == true)
                {
                    bValid = true;
                }
                else
                {
                    mProfPrtParam.bTelletia_CCVolBiasSetting = false;
                }
            }

            //Voltage Descend Error Count
            if (mProfPrtParam.bTelletia_VoltDescendErrorCount == true)
            {
                // A count of zero makes this protection meaningless, so the group is disabled and
                // the count is reset.
                if (mProfPrtParam.dwTelletia_VoltDescendErrorCount > 0)
                {
                    bValid = true;
                }
                else
                {
                    mProfPrtParam.bTelletia_VoltDescendErrorCount = false;
                    mProfPrtParam.dwTelletia_VoltDescendErrorCount = 0;
                }
            }

            //Protection (保护）
            if (mProfPrtParam.bTelletia_PrtVolProtect == true)
            {
                // Same rule as the constant-current group: one positive limit, absolute or
                // percentage, keeps the voltage protection on.
                if (mProfPrtParam.dTelletia_PrtVolAbs > 0 ||
                    mProfPrtParam.dTelletia_PrtVolPerCentage > 0)
                {
                    bValid = true;
                }
                else
                {
                    mProfPrtParam.bTelletia_PrtVolProtect = false;
                    mProfPrtParam.dTelletia_PrtVolAbs = 0;
                    mProfPrtParam.dTelletia_PrtVolPerCentage = 0;
                }
            }

            //Current Bias设置
            if (mProfPrtParam.bTelletia_CurBiasSetting == true)
            {
                if (mProfPrtParam.bCurBiasSetting1 == true)
                {
                    bValid = true;
                }
                else
                {
                    mProfPrtParam.bTelletia_CurBiasSetting = false;
                }
            }

            //CurrRisePoint Error Count
            if (mProfPrtParam.bTelletia_CurrRiseErrorCount == true)
            {
                // The current-rise error count must be positive. Otherwise the group is turned off
                // and its count is cleared.
                if (mProfPrtParam.dwTelletia_CurrRiseErrorCount > 0)
                {
                    bValid = true;
                }
                else
                {
                    mProfPrtParam.bTelletia_CurrRiseErrorCount = false;
                    mProfPrtParam.dwTelletia_CurrRiseErrorCount = 0;
                }
            }

            //VoltRisePoint Error Count
            if (mProfPrtParam.bTelletia_VoltRiseErrorCount == true)
            {
                // The voltage-rise error count follows the same positive-count rule.
                if (mProfPrtParam.dwTelletia_VoltRiseErrorCount > 0)
                {
                    bValid = true;
                }
                else
                {
                    mProfPrtParam.bTelletia_VoltRiseErrorCount = false;
                    mProfPrtParam.dwTelletia_VoltRiseErrorCount = 0;
                }
            }

            //DCVDescendSetting
            if (mProfPrtParam.bTelletia_DCVDescendSetting == true)
            {
                // Mirrors the CV speed group. CapOrVolt true needs bDCVVDescendSetting1, false
                // needs bDCVCapDescendSetting1.
                if (mProfPrtParam.bTelletia_DCVDescendCapOrVolt == true)
                {
                    if (mProfPrtParam.bDCVVDescendSetting1 == true)
                    {
                        bValid = true;
                    }
                    else
                    {
                        mProfPrtParam.bTelletia_DCVDescendCapOrVolt = false;
                        mProfPrtParam.bTelletia_DCVDescendSetting = false;
                    }
                }
                else
                {
                    if (mProfPrtParam.bDCVCapDescendSetting1 == true)
                    {
                        bValid = true;
                    }
                    else
                    {
                        mProfPrtParam.bTelletia_DCVDescendCapOrVolt = false;
                        mProfPrtParam.bTelletia_DCVDescendSetting = false;
                    }
                }
            }
            return bValid;
        }

        /// <summary>
        /// Writes the work temperature into the chamber parameters of the selected step when the
        /// box loses focus. The enable bit tracks whether a valid value is present.
        /// </summary>
        private void itxtBoxWorkTemp_Leave(object sender, EventArgs e)
        {
            // Ignored until steps are initialised and a row is selected, so focus changes during
            // setup do not write into the step list.
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }

            int nID = -1;
            int nLineNo = -1;

            // The row must be in range for both lists. The entry actually used, though, is the one
            // at nLineNo - 1.
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nID = m_dataAdv[m_currRow].dwStepID;
                nLineNo = SearchStepLineNo(nID);

                // SearchStepLineNo results of zero or below mean no matching line, so nothing is
                // written.
                if (nLineNo - 1 >= 0)
                {
                    StepInfoT rStepTCfg = m_stepTCfg[nLineNo - 1];
                    String strTmp = itxtBoxWorkTemp.Text.Trim();
                    if (!"".Equals(strTmp))
                    {
                        // Temperature fields are checked with Misc.IsMinusNumber, while humidity
                        // and time fields use Misc.IsNumber.
                        bool bIsValidatedT = Misc.IsMinusNumber(strTmp);

                        // Any non-blank entry marks the step file as edited, even one that is then
                        // rejected.
                        this.m_bStepFileEdit = true;
                        if (bIsValidatedT == true)
                        {
                            // The value is converted with the temperature unit type. Setting the
                            // enable bit marks it as an active setting.
                            rStepTCfg.mChamberParam.fTempture = (float)Misc.ChangeToValue(strTmp, EnumUnitType.eUnit_Tempture);
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Tempture, true);
                        }
                        else
                        {
                            // Rejected text is cleared and the setting is disabled rather than
                            // left at its old value.
                            this.itxtBoxWorkTemp.Text = "";
                            rStepTCfg.mChamberParam.fTempture = 0;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Tempture, false);
                        }
                    }
                    else
                    {
                        // A blank box disables the setting but does not mark the file as edited.
                        rStepTCfg.mChamberParam.fTempture = 0;
                        rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Tempture, false);
                    }
                }
            }
        }

        /// <summary>
        /// Upper temperature limit. Same flow as the work temperature handler, using fTemptureUpper
        /// and the eCP_TemptureUpper bit.
        /// </summary>
        private void itxtBoxTempUpper_Leave(object sender, EventArgs e)
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nID = -1;
            int nLineNo = -1;
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nID = m_dataAdv[m_currRow].dwStepID;
                nLineNo = SearchStepLineNo(nID);

                if (nLineNo - 1 >= 0)
                {
                    StepInfoT rStepTCfg = m_stepTCfg[nLineNo - 1];
                    String strTmp = itxtBoxTempUpper.Text.Trim();
                    if (!"".Equals(strTmp))
                    {
                        bool bIsValidatedT = Misc.IsMinusNumber(strTmp);

                        this.m_bStepFileEdit = true;
                        if (bIsValidatedT == true)
                        {
                            // Converted through the temperature unit type, and enabled only on
                            // valid input.
                            rStepTCfg.mChamberParam.fTemptureUpper = (float)Misc.ChangeToValue(strTmp, EnumUnitType.eUnit_Tempture);
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TemptureUpper, true);
                        }
                        else
                        {
                            this.itxtBoxTempUpper.Text = "";
                            rStepTCfg.mChamberParam.fTemptureUpper = 0;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TemptureUpper, false);
                        }

                    }
                    else
                    {
                        rStepTCfg.mChamberParam.fTemptureUpper = 0;
                        rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TemptureUpper, false);
                    }
                }
            }
        }

        /// <summary>
        /// Lower temperature limit. Same flow, using fTemptureLower and the eCP_TemptureLower bit.
        /// </summary>
        private void itxtBoxTempLower_Leave(object sender, EventArgs e)
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }

            int nID = -1;
            int nLineNo = -1;

            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nID = m_dataAdv[m_currRow].dwStepID;
                nLineNo = SearchStepLineNo(nID);

                if (nLineNo - 1 >= 0)
                {
                    StepInfoT rStepTCfg = m_stepTCfg[nLineNo - 1];
                    String strTmp = itxtBoxTempLower.Text.Trim();
                    if (!"".Equals(strTmp))
                    {
                        bool bIsValidatedT = Misc.IsMinusNumber(strTmp);

                        this.m_bStepFileEdit = true;
                        if (bIsValidatedT == true)
                        {
                            // A valid entry stores the converted value and turns its enable bit
                            // on.
                            rStepTCfg.mChamberParam.fTemptureLower = (float)Misc.ChangeToValue(strTmp, EnumUnitType.eUnit_Tempture);
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TemptureLower, true);
                        }
                        else
                        {
                            this.itxtBoxTempLower.Text = "";
                            rStepTCfg.mChamberParam.fTemptureLower = 0;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TemptureLower, false);
                        }
                    }
                    else
                    {
                        rStepTCfg.mChamberParam.fTemptureLower = 0;
                        rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TemptureLower, false);
                    }
                }
            }
        }

        /// <summary>
        /// Work humidity. Like the temperature handlers, but the value must lie between 0 and 100
        /// inclusive.
        /// </summary>
        private void itxtBoxRH_Leave(object sender, EventArgs e)
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }

            int nID = -1;
            int nLineNo = -1;

            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nID = m_dataAdv[m_currRow].dwStepID;
                nLineNo = SearchStepLineNo(nID);

                if (nLineNo - 1 >= 0)
                {
                    StepInfoT rStepTCfg = m_stepTCfg[nLineNo - 1];
                    String strTmp = itxtBoxRH.Text.Trim();
                    if (!"".Equals(strTmp))
                    {
                        bool bIsValidaated = Misc.IsNumber(strTmp);

                        this.m_bStepFileEdit = true;
                        if (bIsValidaated == true)
                        {
                            // Converted through the temperature unit type before the range check.
                            float fVal = (float)Misc.ChangeToValue(strTmp, EnumUnitType.eUnit_Tempture);
                            // Out-of-range values show a message and return focus to the box. The
                            // stored humidity and its enable bit are left as they were. Example:
                            // 100 is accepted, 120 is rejected.
                            if (fVal > 100 || fVal < 0)
                            {
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_WorkHumidity) + " 0% - 100%");
                                this.itxtBoxRH.Focus();
                                return;
                            }
                            rStepTCfg.mChamberParam.fHumidity = fVal;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Humidity, true);
                        }
                        else
                        {
                            this.itxtBoxRH.Text = "";
                            rStepTCfg.mChamberParam.fHumidity = 0;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Humidity, false);
                        }
                    }
                    else
                    {
                        // Unlike the temperature boxes, a blank humidity box is also cleared,
                        // which removes any whitespace-only text.
                        this.itxtBoxRH.Text = "";
                        rStepTCfg.mChamberParam.fHumidity = 0;
                        rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Humidity, false);
                    }
                }
            }
        }

        /// <summary>
        /// Upper humidity limit. Same 0–100 rule, written to fHumidityUpper and the
        /// eCP_HumidityUpper bit.
        /// </summary>
        private void itxtBoxRHUpper_Leave(object sender, EventArgs e)
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }

            int nID = -1;
            int nLineNo = -1;

            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nID = m_dataAdv[m_currRow].dwStepID;
                nLineNo = SearchStepLineNo(nID);

                if (nLineNo - 1 >= 0)
                {
                    StepInfoT rStepTCfg = m_stepTCfg[nLineNo - 1];
                    String strTmp = itxtBoxRHUpper.Text.Trim();
                    if (!"".Equals(strTmp))
                    {
                        bool bIsValidaated = Misc.IsNumber(strTmp);

                        this.m_bStepFileEdit = true;
                        if (bIsValidaated == true)
                        {
                            float fVal = (float)Misc.ChangeToValue(strTmp, EnumUnitType.eUnit_Tempture);
                            if (fVal > 100 || fVal < 0)
                            {
                                // Rejection keeps the previous upper limit and puts focus back so
                                // the user can correct it.
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityUp) + " 0% - 100%");
                                this.itxtBoxRHUpper.Focus();
                                return;
                            }
                            rStepTCfg.mChamberParam.fHumidityUpper = fVal;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_HumidityUpper, true);
                        }
                        else
                        {
                            this.itxtBoxRHUpper.Text = "";
                            rStepTCfg.mChamberParam.fHumidityUpper = 0;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_HumidityUpper, false);
                        }
                    }
                    else
                    {
                        this.itxtBoxRHUpper.Text = "";
                        rStepTCfg.mChamberParam.fHumidityUpper = 0;
                        rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_HumidityUpper, false);
                    }
                }
            }
        }

        /// <summary>
        /// Lower humidity limit. Same 0–100 rule, written to fHumidityLower and the
        /// eCP_HumidityLower bit.
        /// </summary>
        private void itxtBoxRHLower_Leave(object sender, EventArgs e)
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nID = -1;
            int nLineNo = -1;

            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nID = m_dataAdv[m_currRow].dwStepID;
                nLineNo = SearchStepLineNo(nID);

                if (nLineNo - 1 >= 0)
                {
                    StepInfoT rStepTCfg = m_stepTCfg[nLineNo - 1];
                    String strTmp = itxtBoxRHLower.Text.Trim();
                    if (!"".Equals(strTmp))
                    {
                        bool bIsValidaated = Misc.IsNumber(strTmp);

                        this.m_bStepFileEdit = true;
                        if (bIsValidaated == true)
                        {
                            float fVal = (float)Misc.ChangeToValue(strTmp, EnumUnitType.eUnit_Tempture);
                            if (fVal > 100 || fVal < 0)
                            {
                                // Out-of-range input is reported and the earlier lower limit stays
                                // in force.
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityDown) + " 0% - 100%");
                                this.itxtBoxRHLower.Focus();
                                return;
                            }
                            rStepTCfg.mChamberParam.fHumidityLower = fVal;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_HumidityLower, true);
                        }
                        else
                        {
                            this.itxtBoxRHLower.Text = "";
                            rStepTCfg.mChamberParam.fHumidityLower = 0;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_HumidityLower, false);
                        }
                    }
                    else
                    {
                        this.itxtBoxRHLower.Text = "";
                        rStepTCfg.mChamberParam.fHumidityLower = 0;
                        rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_HumidityLower, false);
                    }
                }
            }
        }

        /// <summary>
        /// Settling time. Converted with the eUnit_CycleID unit type and stored as an unsigned
        /// integer in nSettlingtime.
        /// </summary>
        private void itxtBoxSettlingtime_Leave(object sender, EventArgs e)
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nID = -1;
            int nLineNo = -1;
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nID = m_dataAdv[m_currRow].dwStepID;
                nLineNo = SearchStepLineNo(nID);
                if (nLineNo - 1 >= 0)
                {
                    StepInfoT rStepTCfg = m_stepTCfg[nLineNo - 1];
                    String strTmp = itxtBoxSettlingtime.Text.Trim();
                    if (!"".Equals(strTmp))
                    {
                        bool bIsValidaated = Misc.IsNumber(strTmp);

                        this.m_bStepFileEdit = true;
                        if (bIsValidaated == true)
                        {
                            // The converted double is cast to uint, so any fractional part is
                            // dropped.
                            rStepTCfg.mChamberParam.nSettlingtime = (uint)Misc.ChangeToValue(strTmp, EnumUnitType.eUnit_CycleID);
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Settlingtime, true);
                        }
                        else
                        {
                            this.itxtBoxSettlingtime.Text = "";
                            rStepTCfg.mChamberParam.nSettlingtime = 0;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Settlingtime, false);
                        }
                    }
                    else
                    {
                        rStepTCfg.mChamberParam.nSettlingtime = 0;
                        rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_Settlingtime, false);
                    }
                }
            }
        }

        /// <summary>
        /// Chamber timeout. Same flow as settling time, stored in nTimeOut under the eCP_TimeOut
        /// bit.
        /// </summary>
        private void itxtBoxTimeOut_Leave(object sender, EventArgs e)
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nID = -1;
            int nLineNo = -1;

            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nID = m_dataAdv[m_currRow].dwStepID;
                nLineNo = SearchStepLineNo(nID);

                if (nLineNo - 1 >= 0)
                {
                    StepInfoT rStepTCfg = m_stepTCfg[nLineNo - 1];
                    String strTmp = itxtBoxTimeOut.Text.Trim();
                    if (!"".Equals(strTmp))
                    {
                        bool bIsValidaated = Misc.IsNumber(strTmp);

                        this.m_bStepFileEdit = true;
                        if (bIsValidaated == true)
                        {
                            // Cast to uint after conversion, so fractions are discarded.
                            rStepTCfg.mChamberParam.nTimeOut = (uint)Misc.ChangeToValue(strTmp, EnumUnitType.eUnit_CycleID);
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TimeOut, true);
                        }
                        else
                        {
                            this.itxtBoxTimeOut.Text = "";
                            rStepTCfg.mChamberParam.nTimeOut = 0;
                            rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TimeOut, false);
                        }
                    }
                    else
                    {
                        rStepTCfg.mChamberParam.nTimeOut = 0;
                        rStepTCfg.mChamberParam.SetEnableBit((int)EnumChamberParam.eCP_TimeOut, false);
                    }
                }
            }
        }

        private void btnExpCSV_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip text is fetched through multLangMng each time the mouse enters the
            // button, so it follows the current language.
            this.ttpBtnInfo.SetToolTip(this.btnExpCSV, multLangMng.GetLangStr(EnumLangID.BuildTest_ExportCSVFile));
        }

        private void btnExpCSV_Click(object sender, EventArgs e)
        {
            bool bStepInfo = false;
            // Both checks always run, and the export continues only if the file parameters and the
            // step parameters both pass.
            bool bReportInfo = this.bCheckFileParam();

            //step info
            bStepInfo = this.stepsParamsCheck(true, false, true, false);
            if (bReportInfo && bStepInfo)
            {
                SaveFileDialog sdlg = new SaveFileDialog();

                string strTitle = multLangMng.GetLangStr(EnumLangID.BuildTest_ExportCSVFile);
                sdlg.Title = strTitle; //标题
                sdlg.FileName = "File1";  // 默认文件名
                string strFiter = multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
                // The localized file-type label is joined with the CSV pattern to form the dialog
                // filter.
                strFiter += " BTS9系列(*.csv)|*.CSV||";
                sdlg.Filter = strFiter;// CSV file(*.csv)|*.CSV||
                DialogResult diaRes = sdlg.ShowDialog();
                // Cancelling the save dialog ends the export without writing anything.
                if (diaRes != DialogResult.OK)
                {
                    return;
                }

                string strSaveFile = sdlg.FileName;
                MessageBox.Show(strSaveFile);
                // saveCSVStepFile writes the steps to the chosen file.
                this.saveCSVStepFile(strSaveFile);
            }
        }

        private void tabControlMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Only switching away from the batch tab is guarded. In that case winLastForm is
            // expected to be the DBC manager window.
            if (this.nLastTabIndex == (int)EnumTabIndex.eTabPageBatch)
            {
                winFormManageDBC winDBCctrl = (winFormManageDBC)this.winLastForm;

                // The guard applies only outside a session, when the form is editable and the DBC
                // file has unsaved edits.
                if (m_bCurIsSession == false && this.mainForm.m_bReadOnly == false && winDBCctrl.m_bDBCFileEdit == true)
                {
                    //浏览状态下可以查询，不需权限判断
                    if ((mainForm.m_eShowMode != EnumShowMode.eShowMode_BuildTest)
                        || m_bGetBTSCPopedomCode == true)
                    {
                        // If the permission check fails, the handler returns without cancelling,
                        // so the tab switch still goes ahead.
                        if (!bLoadStepFilePopedom())
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));//用户登录--权限验证错误";
                            return;
                        }
                    }

                    // The switch is blocked by default. Only the explicit branches below allow it.
                    e.Cancel = true;

                    String strTmpDBC = winDBCctrl.strDBCFullPathTmp;

                    // An edited temporary DBC file that exists triggers the save prompt. If the
                    // temporary path is empty or missing, the switch is allowed.
                    if (!"".Equals(strTmpDBC) && System.IO.File.Exists(strTmpDBC))
                    {
                        // An existing temporary file that does not end in .dbc leaves the switch
                        // cancelled.
                        if (strTmpDBC.EndsWith(".dbc"))
                        {
                            //修改但未保存页面退出提示；
                            DialogResult tmpRes = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DBCFileHasEdited),
                            "", MessageBoxButtons.YesNoCancel);

                            //保存，修改过了可以保存SAVE_CURR, 没改过就不会弹出此框
                            if (tmpRes == DialogResult.Yes)//SAVE_AS
                            {
                                String strDBCDefaultPath = "";
                                //DBC保存路径，应是NDA所存放的工程目录
                                strDBCDefaultPath = getRootProjectPath();

                                byte btAction = (byte)EnumMenuCmd.eMenuCmd_SaveDbcAs;
                                string strfullPath = "";

                                //信号文件全路径在浏览状态有值，在编辑状态为空
                                if (winDBCctrl.strDBCPathTmp.EndsWith(".dbc"))
                                {
                                    winDBCctrl.SaveDBCFile(btAction, true, winDBCctrl.strDBCPathTmp,
                                                                        strDBCDefaultPath, ref strfullPath);
                                }
                                else
                                {
                                    winDBCctrl.SaveDBCFile(btAction, true, "",
                                                             strDBCDefaultPath, ref strfullPath);
                                }

                                //保存后方可进入其它tab页
                                e.Cancel = false;
                                // After Yes the DBC is saved and the new tab is allowed. Choosing
                                // Cancel leaves e.Cancel true and keeps the user on the batch tab.
                                return;
                            }
                            else if (tmpRes == DialogResult.No)
                            {
                                /*直接选择其它tab页，并不保存*/
                                /*注意：信号文件在打开另一个tab页时加载一次，在选择是否保存*/
                                /*信号文件第一次打开*/

                                e.Cancel = false;
                                // No allows the switch without saving.
                                return;
                            }
                        }
                    }
                    else
                    {
                        e.Cancel = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 名义容量
        /// </summary>
        private void itxtNominalCapacity_Leave(object sender, EventArgs e)
        {
            // Nominal capacity is stored in m_testInfo.fSpecCap. The edit flag is set only when
            // the stored value actually changes.
            ChlParamUnitVal rUnit = mainForm.m_ParamUnit;
            float fCapVal = 0;
            String strText = itxtNominalCapacity.Text.Trim();
            // Blank or non-numeric text stores 0, marking the file as edited only if a non-zero
            // capacity was there before.
            if ("" == strText
                || !float.TryParse(strText, out fCapVal))
            {
                if (m_testInfo.fSpecCap != 0)
                {
                    this.m_bStepFileEdit = true;
                }

                m_testInfo.fSpecCap = 0;
                return;
            }

            // A positive CapUnit selects the user's chosen capacity unit for conversion. Otherwise
            // the default eUnit_Cap is used, replacing the number from TryParse.
            if (rUnit.CapUnit > 0)
            {
                fCapVal = (float)Misc.ChangeToValue(strText, (EnumUnitType)rUnit.CapUnit);
            }
            else
            {
                fCapVal = (float)Misc.ChangeToValue(strText, EnumUnitType.eUnit_Cap);
            }

            // Comparing before assigning means that leaving the box without changing the value
            // does not count as an edit.
            if (m_testInfo.fSpecCap != fCapVal)
            {
                this.m_bStepFileEdit = true;
            }

            m_testInfo.fSpecCap = fCapVal;
        }

        private void itxtNDAPath_Leave(object sender, EventArgs e)
        {
            //默认值
            String strText = itxtNDAPath.Text;
            // Each backslash is doubled before storing, for example D:\x becomes D:\\x. Forward
            // slashes from the folder picker pass through unchanged.
            strText = strText.Replace(@"\", @"\\");
            byte[] btText = new byte[1];
            btText = System.Text.Encoding.Default.GetBytes(strText);

            Array.Clear(m_testInfo.szDesc, 0, m_testInfo.szDesc.Length); //先清空
            // At most Length - 1 bytes are copied, so szDesc always ends with a zero byte.
            Array.Copy(btText, m_testInfo.szDesc, Math.Min(btText.Length, m_testInfo.szDesc.Length - 1));
        }

        /// <summary>
        /// 活性物质
        /// </summary>
        private void itxtActiveMaterial_Leave(object sender, EventArgs e)
        {
            //如果值不存在就赋值为0
            ChlParamUnitVal rUnit = mainForm.m_ParamUnit;
            // Active material is stored in m_testInfo.fMaterialQuality exactly as parsed.
            float fVal = 0;
            String strText = itxtActiveMaterial.Text.Trim();
            // Blank or unparsable text stores 0, and marks the file edited only if a non-zero
            // value is being replaced.
            if ("" == strText
                || !float.TryParse(strText, out fVal))
            {
                if (m_testInfo.fMaterialQuality != 0)
                {
                    this.m_bStepFileEdit = true;
                }

                m_testInfo.fMaterialQuality = 0;
                return;
            }

            //使用当前的单位为基准，并不需要换算回进制单位进行存储
            if (m_testInfo.fMaterialQuality != fVal)
            {
                this.m_bStepFileEdit = true;
            }

            m_testInfo.fMaterialQuality = (float)fVal;
        }

        /// <summary>
        /// 出事界面的配置
        /// </summary>
        private void cmbBulidStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switches between the basic and advanced UI modes when the style combo box changes.
            // The step table is rebuilt only when mainForm's stored style actually changes.
            bool bNeedChange = false;
            // Index eDefalut_Style while in basic mode moves the form to advanced mode and the
            // default step style.
            if (m_btModeUI == (byte)EnumUiMode.eUserModeBasic 
                && this.cmbBulidStyle.SelectedIndex == (int)EnumStepStyle.eDefalut_Style)
            {
                // The UI mode changes even when mainForm already uses the default style. In that
                // case nothing is redrawn.
                m_btModeUI = (byte)EnumUiMode.eUserModeAdvance;

                //设置main界面上的切换按钮
                if (mainForm.m_btStepStyle != (byte)EnumStepStyle.eDefalut_Style)
                {
                    //设置工步表显示
                    initStepStyle((int)EnumStepStyle.eDefalut_Style);
                    mainForm.m_btStepStyle = (byte)EnumStepStyle.eDefalut_Style;
                    // The new style is saved through mainForm and the simplified row list
                    // m_dataAdvSimple is emptied.
                    mainForm.btn_SaveStyleConf((int)EnumStepStyle.eDefalut_Style);
                    m_dataAdvSimple.Clear();

                    bNeedChange = true; //switchUIDefult

                    this.cBoxRateStatic.Visible = false;
                    this.CBoxRateDynamic.Visible = false;
                    // Rate check boxes are hidden and the style-specific buttons are turned off
                    // for the default style.
                    btnSetEnbleButtonS(false);  //多线程处理
                }
            }
            else if (m_btModeUI == (byte)EnumUiMode.eUserModeAdvance 
                && this.cmbBulidStyle.SelectedIndex == 1)
            {
                m_btModeUI = (byte)EnumUiMode.eUserModeBasic;
                if (mainForm.m_btStepStyle != (byte)EnumStepStyle.ePractice_Style)
                {
                    //设置工步表显示
                    initStepStyle((int)EnumStepStyle.ePractice_Style);
                    mainForm.m_btStepStyle = (byte)EnumStepStyle.ePractice_Style;
                    mainForm.btn_SaveStyleConf((int)EnumStepStyle.ePractice_Style);

                    //默认选择好第一个类型,
                    setTSubItemDftValue();
                    bNeedChange = true; //switchUISimple

                    // The practice style shows both rate check boxes and turns the style-specific
                    // buttons on.
                    this.cBoxRateStatic.Visible = true;
                    this.CBoxRateDynamic.Visible = true;

                    btnSetEnbleButtonS(true);   //多线程处理
                }
            }

            if (bNeedChange)
            {
                // Rebuild order: column widths, table style, dynamic business buttons, protection
                // menu, then a full redraw from m_dataAdv and m_dataAdvSimple.
                ChangeListDftStyleStepCfgWidth();
                initListStyleStep();                 //初始化工步表的样式
                initDynamicCtrls();                  //业务按钮界面显示
                showPrtParamMenu(true);              //专业保护菜单需要显示
                listDftStyleStepTCfg_DrawAllItems(); //重绘界面-----根据m_dataAdv  m_dataAdvSimple

                //重绘一下
                m_lastMainRow = -1;
            }
        }
    }
}
