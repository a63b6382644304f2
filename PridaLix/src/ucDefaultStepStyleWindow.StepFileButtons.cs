/*
 * Handles the step editor's project toolbar: button tooltips, root path and project name edits,
 * and the create, delete, copy and save buttons. Each file button acts on the step (.njob) file
 * list, or, when m_bStepFileListMode is false and the third tab is selected, on the DBC file list
 * through the winFormManageDBC held in winLastForm. Step-file writes follow one sequence:
 * permission check, bCheckFileParam, stepsParamsCheckWithSave with an operation code, a
 * timestamped backup of an existing target, saveStepFile, then deletion of the backup. The history
 * helpers keep m_listHistoryStepFiles and its combo in step with the loaded file. The row helpers
 * keep m_dataAdv and m_stepTCfg index-aligned and renumber step and line IDs after a row is added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using OfficeOpenXml;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Runs after the start-step box is validated. An entry outside the accepted range is
        /// replaced by "1" with a tooltip warning, and in advanced mode the resulting value is
        /// stored in m_nJumpStepLineID.
        /// </summary>
        private void itxtStartStepIdx_Validated(object sender, EventArgs e)
        {
            // The warning is the localized error followed by the localized "setting as" text and a
            // literal 1, which matches the value the box is reset to.
            string ss = multLangMng.GetLangStr(EnumLangID.BuildTest_StartStepSetErr);
            ss = ss + multLangMng.GetLangStr(EnumLangID.BuildTest_SettingAs) + "1";

            string str = itxtStartStepIdx.Text;
            str = str.Trim();
            // Empty or all-blank input falls back to 1, as does an explicit 0 in the next branch.
            if ("" == str)
            {
                itxtStartStepIdx.Text = "1";
                ttpWarning.Show(ss, itxtStartStepIdx);
            }
            else if (int.Parse(str) == 0)
            {
                itxtStartStepIdx.Text = "1";
                ttpWarning.Show(ss, itxtStartStepIdx);
            }
            else if (m_stepTCfg.Count > 0 && m_dataAdv.Count > 2)
            {
                // The upper limit is the step ID of the row at index m_stepTCfg.Count - 1, the
                // last configured row. This check only runs when steps are configured and
                // m_dataAdv has more than two rows. For example, with a last step ID of 5, an
                // entry of 7 resets to 1 while 3 is kept.
                if (int.Parse(str) > m_dataAdv[m_stepTCfg.Count - 1].dwStepID)
                {
                    itxtStartStepIdx.Text = "1";
                    ttpWarning.Show(ss, itxtStartStepIdx);
                }
            }
            else if (1 != int.Parse(str))
            {
                // Without such a step list, any entry other than 1 is rejected, so a near-empty
                // project can only start at step 1.
                itxtStartStepIdx.Text = "1";
                ttpWarning.Show(ss, itxtStartStepIdx);
            }

            // In advanced mode the text is read again and clamped a second time. Anything outside
            // 1..last step ID, including a negative number that got past the upper-bound check
            // above, sets both m_nJumpStepLineID and the box back to 1.
            if (mainForm.m_mode == (int)RunMode.mode_adv)
            {
                string str3 = itxtStartStepIdx.Text;
                int nStartStepId = int.Parse(str3);
                if (nStartStepId > 0 && nStartStepId <= m_dataAdv[m_stepTCfg.Count - 1].dwStepID)
                {
                    m_nJumpStepLineID = nStartStepId;
                }
                else
                {
                    m_nJumpStepLineID = 1;
                    itxtStartStepIdx.Text = "1";
                }
            }
            return;
        }

        /// <summary>
        /// The mouse-enter handlers rebuild their tooltip from the language manager on every hover,
        /// so the text follows the current language and, for the file buttons, whichever list mode
        /// is active.
        /// </summary>
        private void btnEditRootPath_MouseEnter(object sender, EventArgs e)
        {
            ttpBtnInfo.SetToolTip(btnEditRootPath, multLangMng.GetLangStr(EnumLangID.BuildTest_Modify) + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_Root));
        }

        private void btnEditProjectName_MouseEnter(object sender, EventArgs e)
        {
            ttpBtnInfo.SetToolTip(btnEditProjectName, multLangMng.GetLangStr(EnumLangID.BuildTest_Modify) + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_ProjectName));
        }

        private void btnCreateStepFile_MouseEnter(object sender, EventArgs e)
        {
            if (m_bStepFileListMode)
            {
                ttpBtnInfo.SetToolTip(btnCreateStepFile, multLangMng.GetLangStr(EnumLangID.BuildTest_CreateHit));
            }
            else
            {
                ttpBtnInfo.SetToolTip(btnCreateStepFile, multLangMng.GetLangStr(EnumLangID.BuildTest_CreateDBCHit));
            }
        }

        private void btnDelStepFile_MouseEnter(object sender, EventArgs e)
        {
            if (m_bStepFileListMode)
            {
                ttpBtnInfo.SetToolTip(btnDelStepFile, multLangMng.GetLangStr(EnumLangID.BuildTest_DeleteHit));
            }
            else
            {
                ttpBtnInfo.SetToolTip(btnDelStepFile, multLangMng.GetLangStr(EnumLangID.BuildTest_DeleteDBCHit));
            }
        }

        /// <summary>
        /// Save has three tooltips: step file in list mode, otherwise a DBC file, or the DBC
        /// session when m_bCurIsSession is set.
        /// </summary>
        private void btnSaveStepFile_MouseEnter(object sender, EventArgs e)
        {
            if (m_bStepFileListMode)
            {
                ttpBtnInfo.SetToolTip(btnSaveFile, multLangMng.GetLangStr(EnumLangID.BuildTest_SaveFile));
                return;
            }
            if (!m_bCurIsSession)
            {
                ttpBtnInfo.SetToolTip(btnSaveFile, multLangMng.GetLangStr(EnumLangID.BuildTest_SaveDBCFile));
                return;
            }
            ttpBtnInfo.SetToolTip(btnSaveFile, multLangMng.GetLangStr(EnumLangID.BuildTest_SaveDBCSession));
        }

        private void btnCopyStepFile_MouseEnter(object sender, EventArgs e)
        {
            if (m_bStepFileListMode)
            {
                ttpBtnInfo.SetToolTip(btnCopyStepFile, multLangMng.GetLangStr(EnumLangID.BuildTest_CopyHit));
            }
            else
            {
                ttpBtnInfo.SetToolTip(btnCopyStepFile, multLangMng.GetLangStr(EnumLangID.BuildTest_CopyDBCHit));
            }
        }

        /// <summary>
        /// The folder browser opens at the current root when one is set. Only on OK is the chosen
        /// folder written into txtRootPathInput and passed on through txtRootPathInputEdit(false);
        /// Cancel changes nothing.
        /// </summary>
        private void btnEditRootPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog selectFolderForm = new FolderBrowserDialog();
            if (!m_strRootPath.Equals(""))
            {
                selectFolderForm.SelectedPath = m_strRootPath;
            }
            selectFolderForm.Description = "Select Folder";
            if (selectFolderForm.ShowDialog() == DialogResult.OK)
            {
                string strPath = selectFolderForm.SelectedPath;
                txtRootPathInput.Text = strPath;
                txtRootPathInputEdit(false);
            }
        }

        private void btnEditProjectName_Click(object sender, EventArgs e)
        {
            winProjectName modifyWindow = new winProjectName(this);
            modifyWindow.ShowDialog();
            // Runs whatever result the project name dialog returned.
            txtProjectNameInputEdit(false);
        }

        /// <summary>
        /// In step-file mode, create first offers to save pending edits to the current file and
        /// then resets the editor to a new default step list. In DBC mode it offers to save an
        /// edited DBC and then clears the DBC editor.
        /// </summary>
        private void btnCreateStepFile_Click(object sender, EventArgs e)
        {
            //特殊处理：ResetStep模式
            if (m_bResetStep)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ResetStepNotAllowModiFile));
                return;
            }

            if (m_bStepFileListMode)
            {
                bHasSaveName = false;
                // A save is attempted only when rows exist and m_bStepFileEdit marks unsaved
                // changes; otherwise the reset below runs directly.
                if (m_dataAdv.Count > 0 && m_bStepFileEdit)
                {
                    // In BuildTest show mode the save permission is checked only when
                    // m_bGetBTSCPopedomCode is set; in every other mode it is checked. A refusal
                    // returns before anything is cleared.
                    if ((mainForm.m_eShowMode != EnumShowMode.eShowMode_BuildTest) || m_bGetBTSCPopedomCode)
                    {
                        if (!bSaveStepFilePopedom())
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));
                            return;
                        }
                    }

                    bool bCheckOk = false;
                    bool bRet = false;

                    // bCheckFileParam runs before the path is chosen, but its result only gates
                    // the actual write further down.
                    bCheckOk = bCheckFileParam();

                    string str = "";
                    // The target is the open .njob file, or NewStepFile.njob under the project
                    // root when no file is open. stepsParamsCheckWithSave takes the path by ref
                    // and can replace it.
                    if (m_currStepFile.EndsWith(".njob"))
                    {
                        str = m_currStepFile;
                    }
                    else
                    {
                        str = getRootProjectPath() + "\\NewStepFile.njob";
                    }

                    bool hasCancel = false;
                    // Operation code 1 is passed here, 2 by copy and 0 by save. A false result
                    // together with hasCancel aborts the whole create, so the editor keeps its
                    // contents. A false result without a cancel skips the write, but the reset
                    // below still runs.
                    bRet = stepsParamsCheckWithSave(true, true, 1, ref hasCancel, ref str);
                    if ((!bRet) && (hasCancel))
                    {
                        return;
                    }

                    if (bCheckOk && bRet)
                    {
                        string strTmpFile = "";

                        // An existing target is first renamed to the path plus "_" and the whole
                        // seconds since the Unix epoch, so saveStepFile writes a fresh file. The
                        // renamed copy is deleted only after saveStepFile returns.
                        if (File.Exists(str))
                        {
                            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                            string sTime = Convert.ToInt64(ts.TotalSeconds).ToString();
                            strTmpFile = str + "_" + sTime;
                            File.Move(str, strTmpFile);
                            File.Delete(str);
                        }

                        saveStepFile(str, true);
                        if ("" != strTmpFile)
                        {
                            File.Delete(strTmpFile);
                        }
                        bHasSaveName = false;
                    }
                }
                // From here the editor is reset whether or not a save happened. Step, test,
                // variable and DBC state are cleared, the previous file goes into the history, and
                // default steps and record data are loaded into an unnamed project.
                m_bStepFileEdit = false;
                cleanAllStepCfg();
                cleanTestInfo();
                cleanAddConstomVarAndNGS();
                cleanMsgSubPackTAddSAndDBCFiles();

                addStepFileToHistory(m_currStepFile);
                txtProjectNameInputEdit(true);
                comboxDefStyleHistoryStepFiles.Items.Clear();
                AddDefaultSteps();
                AddDefaultRecordFileData();

                // With m_currStepFile empty, the next save falls back to NewStepFile.njob under
                // the root.
                m_currStepFile = "";
            }
            else
            {
                // DBC actions only run when tab index 2 is selected; winLastForm is then cast to
                // winFormManageDBC.
                int tabCurIndex = tabControlMain.SelectedIndex;
                if (tabCurIndex == 2)
                {
                    if ((mainForm.m_eShowMode != EnumShowMode.eShowMode_BuildTest) || m_bGetBTSCPopedomCode)
                    {
                        if (!bSaveStepFilePopedom())
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));
                            return;
                        }
                    }

                    winFormManageDBC dbcwin = (winFormManageDBC)this.winLastForm;
                    // The prompt appears only for an edited DBC whose m_vcMsgSubPack holds more
                    // than one entry and whose temporary path names an existing .dbc file.
                    if (dbcwin.m_bDBCFileEdit && dbcwin.m_vcMsgSubPack.Count() > 1)
                    {
                        string fileName = dbcwin.strDBCFullPathTmp;
                        if ("" != fileName && File.Exists(fileName) && fileName.EndsWith(".dbc"))
                        {
                            DialogResult r = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DBCFileHasEdited), "", MessageBoxButtons.YesNoCancel);
                            // Yes saves with bitMap 1, to the current .dbc path or to an empty
                            // path when there is none. No discards the edits. Cancel returns
                            // before the DBC editor is cleared.
                            if (r == DialogResult.Yes)
                            {
                                string strRoot = "";
                                strRoot = getRootProjectPath();
                                byte bitMap = 1;
                                string filePathOut = "";
                                if (dbcwin.strDBCPathTmp.EndsWith(".dbc"))
                                {
                                    dbcwin.SaveDBCFile(bitMap, true, dbcwin.strDBCPathTmp, strRoot, ref filePathOut);
                                }
                                else
                                {
                                    dbcwin.SaveDBCFile(bitMap, true, "", strRoot, ref filePathOut);
                                }
                            }
                            else if (r == DialogResult.No)
                            {
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                    // After the list is reloaded, the last row of the view is set to
                    // m_defRowBackColor when the last project entry is a session file.
                    listView_DBCFileListFresh(true);
                    if (m_listDBCFileInProject.Count > 0 && listView_DBCFileList.Items.Count > 0)
                    {
                        string fileNameSessionTest = m_listDBCFileInProject[m_listDBCFileInProject.Count - 1];
                        if (bFileFullPathIsSessionFile(fileNameSessionTest))
                        {
                            listView_DBCFileList.Items[listView_DBCFileList.Items.Count - 1].BackColor = m_defRowBackColor;
                        }
                    }
                    dbcwin.ClearCurrDBCList();
                    dbcwin.m_bDBCFileEdit = false;
                }
            }
        }

        /// <summary>
        /// Delete checks bDeleteStepPopedom in every show mode. Create, copy and save instead skip
        /// their check in BuildTest mode unless m_bGetBTSCPopedomCode is set.
        /// </summary>
        private void btnDelStepFile_Click(object sender, EventArgs e)
        {
            //特殊处理：ResetStep模式
            if (m_bResetStep)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ResetStepNotAllowModiFile));
                return;
            }

            if (!bDeleteStepPopedom())
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));
                return;
            }

            if (m_bStepFileListMode)
            {
                // The selected row must index m_listStepFileInProject; with no selection (a
                // negative row) nothing happens.
                if (m_nStepFileListCurrRow < 0 || m_nStepFileListCurrRow >= m_listStepFileInProject.Count)
                {
                    return;
                }

                string deleteFileName = m_listStepFileInProject[m_nStepFileListCurrRow];

                // An entry whose file is no longer on disk is left in the list untouched.
                if (!("" != deleteFileName && File.Exists(deleteFileName)))
                {
                    return;
                }

                // The user must confirm with OK; the full path is shown on its own line of the
                // prompt.
                if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DeleteHit) + "," + multLangMng.GetLangStr(EnumLangID.BuildTest_ResFile) + "\r\n " + deleteFileName, multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    return;
                }

                string str = m_listStepFileInProject[m_nStepFileListCurrRow];
                if ("" != str && File.Exists(str))
                {
                    try
                    {
                        // A failed delete is reported, and the row is kept in the list and view.
                        File.Delete(str);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }

                // The project list and listStepFileList share row indexes, so the same index is
                // removed from both to keep them aligned.
                m_listStepFileInProject.RemoveAt(m_nStepFileListCurrRow);
                listStepFileList.Items.RemoveAt(m_nStepFileListCurrRow);
            }
            else
            {
                int tabCurIndex = tabControlMain.SelectedIndex;
                if (tabCurIndex == 2)
                {
                    winFormManageDBC dbcwin = (winFormManageDBC)this.winLastForm;
                    if (m_nDBCFileListCurrRow < 0 || m_nDBCFileListCurrRow >= m_listDBCFileInProject.Count)
                    {
                        return;
                    }
                    string deleteFileName = m_listDBCFileInProject[m_nDBCFileListCurrRow];

                    // Session files are never deleted from this list; the button simply returns
                    // for them.
                    if (bFileFullPathIsSessionFile(deleteFileName))
                    {
                        return;
                    }

                    if (!("" != deleteFileName && File.Exists(deleteFileName)))
                    {
                        return;
                    }

                    if (MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DeleteDBCHit) + "," + multLangMng.GetLangStr(EnumLangID.BuildTest_ResFile) + "\r\n " + deleteFileName, multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return;
                    }

                    string str = m_listDBCFileInProject[m_nDBCFileListCurrRow];
                    if ("" != str && File.Exists(str))
                    {
                        try
                        {
                            File.Delete(str);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }
                    }

                    // The DBC editor is emptied and its edit flag dropped before the list is
                    // reloaded, and the last session row is repainted as in create.
                    dbcwin.ClearCurrDBCList();
                    dbcwin.m_bDBCFileEdit = false;
                    listView_DBCFileListFresh(true);
                    if (m_listDBCFileInProject.Count > 0 && listView_DBCFileList.Items.Count > 0)
                    {
                        string fileNameSessionTest = m_listDBCFileInProject[m_listDBCFileInProject.Count - 1];
                        if (bFileFullPathIsSessionFile(fileNameSessionTest))
                        {
                            listView_DBCFileList.Items[listView_DBCFileList.Items.Count - 1].BackColor = m_defRowBackColor;
                        }
                    }
                }
            }
        }

        private void btnCopyStepFile_Click(object sender, EventArgs e)
        {
            // Copy checks the save permission before branching, so it applies to both list modes.
            if ((mainForm.m_eShowMode != EnumShowMode.eShowMode_BuildTest) || m_bGetBTSCPopedomCode)
            {
                if (!bSaveStepFilePopedom())
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));
                    return;
                }
            }

            if (m_bStepFileListMode)
            {
                bool bCheckOk = false;
                bool bRet = false;

                bCheckOk = bCheckFileParam();

                string str = "";

                // The copy name inserts "-copy" before the extension of the last path segment, so
                // D:\proj\Line.njob becomes D:\proj\Line-copy.njob.
                if (m_currStepFile.EndsWith(".njob"))
                {
                    string[] splfile = m_currStepFile.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

                    str = m_currStepFile;
                    int sumx = splfile.Length;
                    if (sumx >= 1)
                    {
                        string subFileName = splfile[sumx - 1];
                        int nIndex = subFileName.IndexOf(".njob");
                        if (nIndex >= 0)
                        {
                            int count = ".njob".Length;
                            int subCount = subFileName.Length - count;
                            string subNavName = subFileName.Substring(0, subCount);
                            subNavName += "-copy.njob";
                            str = str.Replace(subFileName, subNavName);
                        }
                    }
                }
                else
                {
                    // With no file open, the copy goes to NewStepFile-copy.njob under the project
                    // root.
                    str = getRootProjectPath() + "\\NewStepFile-copy.njob";
                }

                bool hasCancel = false;
                bRet = stepsParamsCheckWithSave(true, true, 2, ref hasCancel, ref str);
                if ((!bRet) && (hasCancel))
                {
                    return;
                }

                if ((bCheckOk && bRet))
                {
                    string strTmpFile = "";

                    // Uses the same timestamped backup step as create whenever the copy target
                    // already exists.
                    if (File.Exists(str))
                    {
                        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        string sTime = Convert.ToInt64(ts.TotalSeconds).ToString();
                        strTmpFile = str + "_" + sTime;
                        File.Move(str, strTmpFile);
                        File.Delete(str);
                    }

                    saveStepFile(str, true);
                    if ("" != strTmpFile)
                    {
                        File.Delete(strTmpFile);
                    }

                    // The copy is then loaded and, only if loading succeeds, added to history, so
                    // the editor continues on the copy.
                    if (loadStepFile(str))
                    {
                        addStepFileToHistory(str);
                    }
                    bHasSaveName = false;
                }
            }
            else
            {
                int tabCurIndex = tabControlMain.SelectedIndex;
                if (tabCurIndex == 2)
                {
                    winFormManageDBC dbcwin = (winFormManageDBC)this.winLastForm;
                    // Copy passes bitMap 3 to SaveDBCFile, where create and save pass 1.
                    byte bitMap = 3;
                    string strRoot = "";
                    strRoot = getRootProjectPath();
                    string filePathOut = "";

                    if (dbcwin.strDBCPathTmp.EndsWith(".dbc"))
                    {
                        // Uses the same naming scheme as step files: Net.dbc becomes Net-copy.dbc.
                        // A false return from SaveDBCFile stops before the list is refreshed.
                        string str_dbc = dbcwin.strDBCPathTmp;
                        string[] splfile = dbcwin.strDBCPathTmp.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                        int sumx = splfile.Length;
                        if (sumx >= 1)
                        {
                            string subFileName = splfile[sumx - 1];
                            int nIndex = subFileName.IndexOf(".dbc");
                            if (nIndex >= 0)
                            {
                                int count = ".dbc".Length;
                                int subCount = subFileName.Length - count;
                                string subNavName = subFileName.Substring(0, subCount);
                                subNavName += "-copy.dbc";
                                str_dbc = str_dbc.Replace(subFileName, subNavName);
                            }
                        }

                        if (!dbcwin.SaveDBCFile(bitMap, true, str_dbc, strRoot, ref filePathOut))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!dbcwin.SaveDBCFile(bitMap, true, "", strRoot, ref filePathOut))
                        {
                            return;
                        }
                    }

                    // filePathOut, filled in by SaveDBCFile, is used below to select the written
                    // file in the reloaded list. In session mode nothing is selected.
                    listView_DBCFileListFresh(true);
                    //在复制DBC文件后选中该文件
                    if (m_bCurIsSession)
                    {
                        //Do Nothing.
                    }
                    else
                    {
                        //Step 1：判断该文件是否已经存在
                        if (filePathOut.Length > 0 && m_listDBCFileInProject.Contains(filePathOut))
                        {
                            // Finds the list index of the saved path. When the path is not in the
                            // list, m_nDBCFileListCurrRow keeps its previous value, and that row
                            // is the one highlighted.
                            for (int i = 0; i < m_listDBCFileInProject.Count; i++)
                            {
                                if (filePathOut.Equals(m_listDBCFileInProject[i]))
                                {
                                    m_nDBCFileListCurrRow = i;
                                    break;
                                }
                            }
                        }
                        //Step 2：后续设置Backcolor的操作是默认m_nDBCFileListCurrRow为正确的待选中的Row
                        if (m_nDBCFileListCurrRow >= 0 && m_nDBCFileListCurrRow < listView_DBCFileList.Items.Count)
                        {
                            //设定Selected时的BackColor
                            listView_DBCFileList.Items[m_nDBCFileListCurrRow].BackColor = m_clkRowBackColor;
                            //恢复老的Selected的Row的BackColor
                            if (m_nDBCFileListLastRow >= 0 && m_nDBCFileListLastRow != m_nDBCFileListCurrRow && m_nDBCFileListLastRow < listView_DBCFileList.Items.Count)
                            {
                                // The previously highlighted row returns to the default color
                                // unless it is the same row. m_nDBCFileListLastRow is then updated
                                // so the next highlight can reset this row.
                                listView_DBCFileList.Items[m_nDBCFileListLastRow].BackColor = m_defRowBackColor;
                            }
                            m_nDBCFileListLastRow = m_nDBCFileListCurrRow;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save follows the create sequence with operation code 0. Instead of resetting the editor,
        /// it reloads the saved file and adds it to history, so that file stays open.
        /// </summary>
        private void btnSaveStepFile_Click(object sender, EventArgs e)
        {
            if ((mainForm.m_eShowMode != EnumShowMode.eShowMode_BuildTest) || m_bGetBTSCPopedomCode)
            {
                if (!bSaveStepFilePopedom())
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));
                    return;
                }
            }

            if (m_bStepFileListMode)
            {
                bool bCheckOk = false;
                bool bRet = false;

                bCheckOk = bCheckFileParam();

                string str = "";
                if (m_currStepFile.EndsWith(".njob"))
                {
                    str = m_currStepFile;
                }
                else
                {
                    str = getRootProjectPath() + "\\NewStepFile.njob";
                }

                bool hasCancel = false;
                bRet = stepsParamsCheckWithSave(true, true, 0, ref hasCancel, ref str);
                if ((!bRet) && (hasCancel))
                {
                    return;
                }

                if ((bCheckOk && bRet))
                {
                    string strTmpFile = "";

                    if (File.Exists(str))
                    {
                        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        string sTime = Convert.ToInt64(ts.TotalSeconds).ToString();
                        strTmpFile = str + "_" + sTime;
                        File.Move(str, strTmpFile);
                        File.Delete(str);
                    }

                    saveStepFile(str, true);
                    if ("" != strTmpFile)
                    {
                        File.Delete(strTmpFile);
                    }

                    if (loadStepFile(str))
                    {
                        addStepFileToHistory(str);
                    }

                    bHasSaveName = false;
                }
            }
            else
            {
                int tabCurIndex = tabControlMain.SelectedIndex;
                if (tabCurIndex == 2)
                {
                    winFormManageDBC dbcwin = (winFormManageDBC)this.winLastForm;
                    byte bitMap = 1;
                    string strRoot = "";
                    strRoot = getRootProjectPath();
                    string filePathOut = "";
                    if (m_bCurIsSession)
                    {
                        if (dbcwin.m_bDBCFileEdit)
                        {
                            // In session mode an edited DBC also marks the step file as edited,
                            // because its signals are rebound into the session's record list
                            // below.
                            m_bStepFileEdit = true;
                        }
                        if (dbcwin.strDBCPathTmp.EndsWith(".dbc"))
                        {
                            if (!dbcwin.SaveDBCFile(bitMap, true, dbcwin.strDBCPathTmp, strRoot, ref filePathOut))
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (!dbcwin.SaveDBCFile(bitMap, true, "", strRoot, ref filePathOut))
                            {
                                return;
                            }
                        }

                        //重新绑定CAN信号到Session,需要把Session中旧的DBC中的CAN信号删除
                        if (mRecordDataStSM.m_vcRecordDataSt.Count() >= 1)
                        {
                            // The loop runs backwards so that RemoveAt does not shift entries that
                            // are still to be checked. Only records whose source is eDataDBC are
                            // removed.
                            for (int j = mRecordDataStSM.m_vcRecordDataSt.Count() - 1; j >= 0; j--)
                            {
                                if (mRecordDataStSM.m_vcRecordDataSt[j].btDataSrc == (byte)DataSource.eDataDBC)
                                {
                                    mRecordDataStSM.m_vcRecordDataSt.RemoveAt(j);
                                }
                            }
                        }
                        dbcwin.BindToStepSession();

                        // The main form takes over the DBC state only when the session holds at
                        // least one message pack after BindToStepSession. With none, the old DBC
                        // records stay removed and none are added.
                        if (dbcwin.m_MsgPackAddS.m_vcMsgSubPackTAdds.Count > 0)
                        {
                            mainForm.m_btDBCTransMode = dbcwin.m_btsmbusdbcMode;
                            mainForm.m_MsgSubPackTAddS = dbcwin.m_MsgPackAddS;

                            strDBCPath = dbcwin.strDBCPath;
                            strDBCFileFullPath = dbcwin.strDBCFullPath;
                            mainForm.m_StDBCPros = dbcwin.m_StDBCPros;
                            // The DBC path is also stored as a character array in chDBCFilePath of
                            // the main form's m_StDBCPros.
                            mainForm.m_StDBCPros.chDBCFilePath = strDBCPath.ToArray();

                            // One record is added per entry of every pack, with variable ID 0,
                            // source eDataDBC, export shelf eShelf_NA and the entry's name. Packs
                            // holding 3 and 4 entries give 7 records.
                            for (int i = 0; i < mainForm.m_MsgSubPackTAddS.m_vcMsgSubPackTAdds.Count(); i++)
                            {
                                for (int j = 0; j < mainForm.m_MsgSubPackTAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT.Count(); j++)
                                {
                                    RecordDataSt pRecordDataSt = new RecordDataSt();
                                    pRecordDataSt.dwVarID = 0;
                                    pRecordDataSt.btDataSrc = (Byte)DataSource.eDataDBC;
                                    pRecordDataSt.btToExport = (Byte)ShelfType.eShelf_NA;
                                    pRecordDataSt.m_vcchName = mainForm.m_MsgSubPackTAddS.m_vcMsgSubPackTAdds[i].m_vcMsgSubPackT[j].m_vcchName.ToArray();
                                    mRecordDataStSM.AddRecordDataSt(pRecordDataSt);
                                }
                            }

                            // The DBC session view and file list are refreshed only when packs
                            // were bound.
                            dbcwin.FresshDBCVarSession();
                            listView_DBCFileListFresh(true);
                        }
                    }
                    else
                    {
                        // Outside a session, the file is saved and then selected in the list
                        // exactly as after a copy.
                        if (dbcwin.strDBCPathTmp.EndsWith(".dbc"))
                        {
                            if (!dbcwin.SaveDBCFile(bitMap, true, dbcwin.strDBCPathTmp, strRoot, ref filePathOut))
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (!dbcwin.SaveDBCFile(bitMap, true, "", strRoot, ref filePathOut))
                            {
                                return;
                            }
                        }
                        listView_DBCFileListFresh(true);
                        //在保存DBC文件后选中该文件
                        //Step 1：判断该文件是否已经存在
                        if (filePathOut.Length > 0 && m_listDBCFileInProject.Contains(filePathOut))
                        {
                            for (int i = 0; i < m_listDBCFileInProject.Count; i++)
                            {
                                if (filePathOut.Equals(m_listDBCFileInProject[i]))
                                {
                                    m_nDBCFileListCurrRow = i;
                                    break;
                                }
                            }
                        }

                        //Step 2：后续设置Backcolor的操作是默认m_nDBCFileListCurrRow为正确的待选中的Row
                        if (m_nDBCFileListCurrRow >= 0 && m_nDBCFileListCurrRow < listView_DBCFileList.Items.Count)
                        {
                            //设定Selected时的BackColor
                            listView_DBCFileList.Items[m_nDBCFileListCurrRow].BackColor = m_clkRowBackColor;
                            //恢复老的Selected的Row的BackColor
                            if (m_nDBCFileListLastRow >= 0 && m_nDBCFileListLastRow != m_nDBCFileListCurrRow && m_nDBCFileListLastRow < listView_DBCFileList.Items.Count)
                            {
                                listView_DBCFileList.Items[m_nDBCFileListLastRow].BackColor = m_defRowBackColor;
                            }
                            m_nDBCFileListLastRow = m_nDBCFileListCurrRow;
                        }
                    }
                }
            }
        }

        private void txtRootPathInput_Leave(object sender, EventArgs e)
        {
            // Leaving the root path box commits the typed text through
            // txtRootPathInputEdit(false).
            txtRootPathInputEdit(false);
        }

        private void itxtProjectNameInput_Leave(object sender, EventArgs e)
        {
            // In step-file mode, leaving the box commits the project name; in DBC mode it reloads
            // the DBC list through UpdateDBCFileList(false, false).
            if (m_bStepFileListMode)
            {
                txtProjectNameInputEdit(false);
            }
            else
            {
                UpdateDBCFileList(false, false);
            }
        }

        //添加选中了下拉列表中的值时，需要更新到Session文件命名中去
        private void itxtProjectNameInput_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // While SelectionChangeCommitted runs, ComboBox.Text can still hold the previous
            // entry, so the selected item is copied into Text before the name is used.
            itxtProjectNameInput.Text = itxtProjectNameInput.SelectedItem.ToString();
            if (m_bStepFileListMode)
            {
                txtProjectNameInputEdit(false);
            }
            else
            {
                UpdateDBCFileList(false, false);
            }
        }

        private void addStepFileToHistory(string addFilePath)
        {
            // An empty path is ignored, which covers the empty m_currStepFile passed in by create
            // for an unnamed project.
            if (addFilePath.Length <= 0)
            {
                return;
            }

            // The path goes to autoLoadStepFileHistory before autoSaveStepFileHistory writes the
            // history; it is then shown as the combo's current text.
            autoLoadStepFileHistory(addFilePath);
            autoSaveStepFileHistory();

            comboxDefStyleHistoryStepFiles.Text = addFilePath;
        }

        private void delStepFileFromHistory(string delFilePath)
        {
            // Paths not in m_listHistoryStepFiles are ignored. The combo text is cleared only if
            // it shows the removed path, and the history is saved again after removal.
            if (m_listHistoryStepFiles.Contains(delFilePath))
            {
                if (delFilePath == comboxDefStyleHistoryStepFiles.Text)
                {
                    comboxDefStyleHistoryStepFiles.Text = "";
                }
                m_listHistoryStepFiles.Remove(delFilePath);
                comboxDefStyleHistoryStepFiles.Items.Remove(delFilePath);
                autoSaveStepFileHistory();
            }
        }

        private void comboxDefStyleHistoryStepFiles_SelectionChangeCommitted(object sender, EventArgs e)
        {
            //特殊处理：ResetStep模式
            if (m_bResetStep)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ResetStepNotAllowChange));
                return;
            }

            if (m_bStepFileEdit)
            {
                // Unsaved edits go through CheckEditSave first; a false result returns before any
                // file is loaded.
                if (!CheckEditSave())
                {
                    return;
                }
            }

            // Copies the selected item into Text for the same reason as the project name combo,
            // then trims it to get the path.
            comboxDefStyleHistoryStepFiles.Text = comboxDefStyleHistoryStepFiles.SelectedItem.ToString();
            string strName = comboxDefStyleHistoryStepFiles.Text.Trim();
            // An entry whose load fails is removed from the history list and its combo.
            if (!loadStepFile(strName))
            {
                delStepFileFromHistory(strName);
            }
        }

        //零件测试基于STBXML基础上：添加数据
        //bCondStepFlg Param：是否为条件工步（true：为条件工步，添加条件工步的参数信息）
        private int data_AddItem(int nIndex, bool bCondStepFlg = true)
        {
            // A new row gets the step ID after the last row with a positive step ID, found by
            // scanning backwards; with no such row it stays 1. The cast is to byte, so 255 + 1
            // gives 0. This ID is provisional, because Adv_SortStepIDAndLineID renumbers every row
            // at the end.
            byte nMinStepID = 1;
            ITEM_VALUE_SINGLE oneLine = new ITEM_VALUE_SINGLE(0);
            StepInfoT stepInfoT = new StepInfoT();

            oneLine.dwLineID = nIndex;
            int nRowsCnt = m_dataAdv.Count - 1;
            for (; nRowsCnt >= 0; nRowsCnt--)
            {
                if (m_dataAdv[nRowsCnt].dwStepID > 0)
                {
                    nMinStepID = (byte)(m_dataAdv[nRowsCnt].dwStepID + 1);
                    break;
                }
            }

            oneLine.dwStepID = nMinStepID;

            EnumStepType stepType;
            if (bCondStepFlg)
            {
                //改善已有的列表值
                ITEM_VALUE_SINGLE item = m_dataAdv[nRowsCnt];
                // For a condition step, the row found by the scan becomes a rest step that ends
                // once time reaches 60000000.0 and then goes to the next step; its bitMap is
                // 2+4+32+64+128+256 = 486. The item is read, changed and stored back, and its
                // StepInfoT is then refreshed from it.
                item.dwStepType = EnumStepType.stRest;
                item.endCond = EnumUnitType.eUnit_Time;
                item.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                item.endCondValue = 60000000.0;
                item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                item.dwJumpNo = 0;
                item.bitMap = (bts_single_new)(2 + 4 + 32 + 64 + 128 + 256);
                m_dataAdv[nRowsCnt] = item;
                StepInfoT _stepT = m_stepTCfg[nRowsCnt];
                GetStepInfoTFromListItem(ref (_stepT), m_dataAdv[nRowsCnt]);

                //改善待添加的列表值
                stepType = EnumStepType.stConditionAdd;
                // The new row is an stConditionAdd that shares the step ID of that rest step and
                // has an empty bitMap.
                oneLine.dwStepType = stepType;
                oneLine.dwStepID = m_dataAdv[nRowsCnt].dwStepID;
                oneLine.bitMap = (bts_single_new)(0);

            }
            else
            {
                // Without the condition flag the new row is a stop step.
                stepType = EnumStepType.stStop;
                oneLine.dwStepType = stepType;
            }

            oneLine.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;

            // A row added at index m_nCurMaxLine is always a stop step, overriding the condition
            // choice.
            if (nIndex == (int)m_nCurMaxLine)
            {
                oneLine.dwStepType = EnumStepType.stStop;
            }

            //一:零件测试基于STBXML基础上：添加数据
            m_dataAdv.Add(oneLine);//在List尾部附件一条Record

            // The row is appended to both m_dataAdv and m_stepTCfg at the same index, keeping the
            // two lists parallel, before all rows are renumbered. The return value is the new row
            // count.
            GetStepInfoTFromListItem(ref (stepInfoT), oneLine);
            m_stepTCfg.Add(stepInfoT);

            //二：在m_dataAdv发生添加后，需要重排StepID和LineID
            Adv_SortStepIDAndLineID();

            return m_dataAdv.Count;
        }

        private void data_DeleteItem(int nRow)
        {
            // Removes the same index from both parallel lists and decrements m_nRowCnt; step and
            // line IDs are not renumbered here.
            m_dataAdv.RemoveAt(nRow);
            m_nRowCnt--;
            m_stepTCfg.RemoveAt(nRow);
        }
     
        private void Adv_SortStepIDAndLineID()
        {
            // bStepID numbers m_dataAdv and nCycleStepId numbers m_stepTCfg. Both rise only on
            // rows that are not condition steps, so condition rows share the ID of the step before
            // them: Rest, Condition, Rest, ConditionAdd, Stop get 1, 1, 2, 2, 3, with line IDs 1
            // to 5. bStepID is a byte and wraps after 255; nCycleStepId does not.
            byte bStepID = 0;
            int nCycleStepId = 0;
            for (int i = 0; i < m_dataAdv.Count; i++)
            {
                //m_stepTCfg与m_dataAdv的大小是相同的
                if (i >= m_stepTCfg.Count)
                {
                    // The walk stops at the end of the shorter list; in that case the cycle layer
                    // is not cleared and setDftSubItemDftSimpleValue is not called.
                    return;
                }
                EnumStepType stepType = m_stepTCfg[i].btStepType;
                if (0 == i)
                {
                    // Order warnings only show a message, and numbering goes on regardless. A
                    // condition step in the first row is reported and gets step ID 0.
                    if (stepType == EnumStepType.stCondition || stepType == EnumStepType.stConditionAdd)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FirstStepNotConditionNotAdd));
                    }
                }
                else
                {
                    // A later row is reported when it is neither kind of condition step and the
                    // row before it is not stConditionAdd.
                    if (stepType != EnumStepType.stCondition && stepType != EnumStepType.stConditionAdd && m_stepTCfg[i - 1].btStepType != EnumStepType.stConditionAdd)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_NotConditionStepPreAdd));
                    }
                }

                if (stepType != EnumStepType.stCondition && stepType != EnumStepType.stConditionAdd)
                {
                    bStepID++;
                    nCycleStepId++;
                }
                //修改m_dataAdv[i]相关数据
                ITEM_VALUE_SINGLE itemValueSingle = m_dataAdv[i];
                itemValueSingle.dwStepID = bStepID;
                itemValueSingle.dwLineID = i + 1;
                m_dataAdv[i] = itemValueSingle;

                m_stepTCfg[i].dwStepID = nCycleStepId;
                m_stepTCfg[i].wStepLineID = i + 1;
            }

            // After renumbering, any cycle layer data is cleared and setDftSubItemDftSimpleValue
            // is called.
            if (m_dataCycleLayer != null)
            {
                m_dataCycleLayer.Clear();
            }
            setDftSubItemDftSimpleValue();
        }
    }
}
