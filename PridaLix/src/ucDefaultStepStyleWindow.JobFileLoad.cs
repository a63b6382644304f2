/*
 * Loads step files and their test settings into the step-editing control, switches the editor
 * between per-device data sets already held in its arrays, and hands the current step set to a
 * shared memory block. File loading decodes through readStepTFile or readTempStepTFile, clears the
 * screen, fills the step list and redraws it. ChangeMove and readTempStepTFile also rebuild shared
 * variable, record, NG, SMB and simulation tables through CreateBuildTestFromData. Project root,
 * project name, password flag and recent-file history are read from and written to an INI file at
 * m_strFilePath. Four methods test fixed bits of uPopedomCode to gate editing, deleting, saving
 * and loading.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;
using OfficeOpenXml;
using PridaLix.Properties;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        #region 与主线程通信
        /// <summary>
        /// Binding for the Windows UnmapViewOfFile call; setShareMemory uses it in its finally
        /// block to release the view it mapped.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "UnmapViewOfFile")]
        private static extern bool UnmapShareView(IntPtr lpBaseAddress);
        /// <summary>
        /// Packs the editor's current step set into the named file mapping mainForm.m_mapName and
        /// returns true only when the step data was encoded and copied into it. It opens the
        /// existing mapping and maps a writable view. It then collects step and test data through
        /// GetStepTS, encodes a channel block with ChlInfo.Encode and a step block with
        /// WriteShareMemoryForMid, and copies them back to back into the view. OpenFileMapping only
        /// opens a mapping, so one must already exist under that name.
        /// </summary>
        private bool setShareMemory()
        {
            IntPtr nHandle = mainWindow.OpenFileMapping((int)mainWindow.FileMapAccess.FileMapWrite, 0, mainForm.m_mapName);
            // A byte count of 0 maps the whole mapping from offset 0, so the two copies below must
            // together fit inside it.
            IntPtr pView = mainWindow.MapViewOfFile(nHandle, mainWindow.FileMapAccess.FileMapWrite, 0, 0, 0);
            // Only a failed view is checked here. The handle is closed on this path before returning.
            if (pView == IntPtr.Zero)
            {
                mainWindow.CloseHandle(nHandle);
                Log.ErrorRecord("内存映射失败!");
                return false;
            }
            #region insert infomation into share memory  
            // Every return after the view is mapped passes through the finally block, which unmaps
            // the view and closes the handle; this includes the validation failures that show a
            // message box.
            try
            {
            TestInfo testInfo = new TestInfo();
            StepInfoTS stepInfo = new StepInfoTS(0);
            bool bStdFileType = false;
            bool bTriggerStart = false;

            string strMsg = "";
            // GetStepTS fills stepInfo and testInfo from what is currently on screen; if it fails,
            // nothing is written to the shared block.
            if (!GetStepTS(ref stepInfo, ref testInfo, ref bStdFileType, ref bTriggerStart,ref strMsg))
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_GetStepInfoFail), multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // A start step ID of zero or less stops the hand-over, and the user is shown the
            // start-step error instead.
            if (testInfo.dwStartFirstStepID <= 0)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_StartStepSetErr));
                return false;
            }
            // The step block buffer is sized by nMaxStepBufLen and the channel block buffer is
            // fixed at 64 KiB (65536 bytes); each encoder receives its buffer length as the limit.
            byte[] buff = new byte[nMaxStepBufLen]; //step file
            byte[] buff2 = new byte[64 * 1024];   //chl file
            int nlen = 0; //step file
            // A zero length counts as a failed step encoding and returns before anything is copied
            // into the view.
            nlen = WriteShareMemoryForMid(ref buff, buff.Length, ref stepInfo, testInfo, ref strMsg);
            if (nlen == 0) return false;

            int len = 0;  //chl file
            ChlInfo chlinfo = new ChlInfo(0);
            // The channel block carries the same step and test data as the step block; of the six
            // encode flags, only the fifth is switched on for it.
            chlinfo.m_StepTS = stepInfo;
            chlinfo.m_TestInfo = testInfo;
            chlinfo.SetEncodeMask(false, false, false, false, true, false);
            len = chlinfo.Encode(ref buff2, buff2.Length, ref strMsg, false);
            // The channel block goes first at offset 0 and the step block follows directly after
            // it. For example, len 300 and nlen 5000 fill bytes 0-299 and 300-5299 of the view.
            if (len > 0) Marshal.Copy(buff2, 0, pView, len);
            if (nlen > 0) Marshal.Copy(buff, 0, pView + len, nlen);


            #endregion
            return true;
            }
            finally
            {
                UnmapShareView(pView);
                mainWindow.CloseHandle(nHandle);
            }
        }

        #endregion 与主线程通信 
        #region 多模块相关操作
        /// <summary>
        /// Each of the four permission checks tests one fixed bit of the 64-bit uPopedomCode: bit
        /// 35 here, 40 for delete, 36 for save and 37 for load. With bit 35 set, the mask 1UL
        /// &lt;&lt; 35 is 34359738368, the AND is non-zero, and editing is allowed. The index &lt;=
        /// 63 test keeps the shift inside a ulong.
        /// </summary>
        public bool bEditStepPopedom()
        {
            // A zero code grants nothing in the edit, delete and save checks.
            if (uPopedomCode == 0) return false;
            int index = 35;
            if (index <= 63 && (uPopedomCode & (1UL << index)) > 0) return true;
            else
            {
                return false;
            }
        }
        public bool bDeleteStepPopedom()
        {
            if (uPopedomCode == 0) return false;
            int index = 40;
            if (index <= 63 && (uPopedomCode & (1UL << index)) > 0) return true;
            else
            {
                return false;
            }
        }
        public bool bSaveStepFilePopedom()
        {
            if (uPopedomCode == 0) return false;
            int index = 36;
            if (index <= 63 && (uPopedomCode & (1UL << index)) > 0) return true;
            else
            {
                return false;
            }
        }
        public bool bLoadStepFilePopedom()
        {
            // Unlike the edit, delete and save checks, a zero code allows loading; only a non-zero
            // code without bit 37 denies it.
            if (uPopedomCode == 0) return true;
            int index = 37;
            if (index <= 63 && (uPopedomCode & (1UL << index)) > 0) return true;
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Makes entry nIndex of the per-device arrays the one being edited and rebuilds the whole
        /// screen from it. m_vcDADevInfo, m_vcDATestInfo, m_vcDAStepInfoT, m_vcSIMDesSt and
        /// m_vcTestAssitInfo are all indexed by nIndex, so each must hold at least nMoveCnt
        /// entries.
        /// </summary>
        private void ChangeMove(int nIndex)
        {
            if (nMoveCnt > 0 && nIndex < nMoveCnt && nIndex >= 0)
            {
                // The channel and unit lists are reset to a single entry built from this device,
                // so later code sees exactly one channel and one unit range.
                Chl chlInfo = new Chl(0);
                chlInfo.m_btChlIDCol = m_vcDADevInfo[nIndex].mChl.m_btChlIDCol;
                chlInfo.m_btChlIDRow = m_vcDADevInfo[nIndex].mChl.m_btChlIDRow;
                chlInfo.m_btDevType = m_vcDADevInfo[nIndex].btDevType;
                chlInfo.m_btChlIDAuxChlIndex = m_vcDADevInfo[nIndex].mChl.m_btChlIDAuxChlIndex;
                chlInfo.m_dwMidNuid = m_vcDADevInfo[nIndex].m_dwMidNuid;
                chlInfo.m_btUnitID = m_vcDADevInfo[nIndex].btUnitID;
                chlInfo.m_btPhyChlID = m_vcDADevInfo[nIndex].btChlID;
                chlInfo.m_wDevId = m_vcDADevInfo[nIndex].m_wDevId;
                chlInfo.m_dwUnitNuid = m_vcDADevInfo[nIndex].m_dwUnitNuid;

                m_vcChl.Clear();
                m_vcChl.Add(chlInfo);
                UNIT_INFO unitinfo = new UNIT_INFO();
                unitinfo.m_Range = m_vcDADevInfo[nIndex].UnitRng.m_Range;
                unitinfo.m_dwMidNuid = m_vcDADevInfo[nIndex].m_dwMidNuid;
                unitinfo.m_dwUnitNuid = m_vcDADevInfo[nIndex].m_dwUnitNuid;
                unitinfo.m_btUnitNo = m_vcDADevInfo[nIndex].btUnitID;
                m_vcUnitRng.Clear();
                m_vcUnitRng.Add(unitinfo);
                nFocusStepID = -1;
                m_UnitInfo = m_vcDADevInfo[nIndex].UnitRng;
                // The last barcode in the device's list becomes current; with none, an empty
                // ChlBarcode(0) is used.
                if (m_vcDADevInfo[nIndex].barcodeS.m_vcBarcode.Count > 0)
                {
                    m_barcode = m_vcDADevInfo[nIndex].barcodeS.m_vcBarcode[m_vcDADevInfo[nIndex].barcodeS.m_vcBarcode.Count - 1];
                }
                else
                {
                    m_barcode = new ChlBarcode(0);
                }
                m_vcRTDATA = new RTDATAS();
                m_testInfo = (TestInfo)m_vcDATestInfo[nIndex];
                // The DBC path and properties stored with this device's step set are pushed into
                // mainForm, so the shared DBC transmission mode follows the selected device.
                strDBCFileFullPath = new string(m_vcDAStepInfoT[nIndex].chDBCFileFullPath);
                bHasLoadDBCFile = false;
                bHasLoadDBCFile = true;
                strDBCPath = new string(m_vcDAStepInfoT[nIndex].m_StDBCFilePros.chDBCFilePath);

                mainForm.m_StDBCPros.m_StDBCPros = m_vcDAStepInfoT[nIndex].m_StDBCFilePros.m_StDBCPros;
                mainForm.m_StDBCPros.chDBCFilePath = m_vcDAStepInfoT[nIndex].m_StDBCFilePros.chDBCFilePath;
                mainForm.m_btDBCTransMode = mainForm.m_StDBCPros.m_StDBCPros.m_btTrafMode;
                fChgMaxVolt = m_vcDAStepInfoT[nIndex].m_DBTestInfoExpand.fChgMaxValue;

                // The step and test screens are cleared before the simulation data is copied and
                // the step set rebuilt, so no values from the previous device remain.
                cleanAllStepCfg();
                cleanTestInfo();
                // m_nSimLen divided by 4 gives the number of points copied into m_fSIMData; for
                // example, 400 gives 100 points. This copy must come before
                // CreateBuildTestFromData, which reads slices of m_fSIMData and then clears it.
                m_nSimPotsCnt = (int)(m_vcSIMDesSt[nIndex].m_nSimLen)/4;
                Array.Copy(m_vcSIMDesSt[nIndex].m_fSIMData, m_fSIMData, m_nSimPotsCnt);
                SortDBCVarFromLoad(m_vcDAStepInfoT[nIndex]);  
                CreateBuildTestFromData(m_vcDAStepInfoT[nIndex]);
                // TransStepCndData takes its argument by ref, and it is handed stepInfos filled by
                // DeepCloneBySelf instead of the stored array entry.
                StepInfoTS stepInfos = new StepInfoTS(0);
                m_vcDAStepInfoT[nIndex].DeepCloneBySelf(ref stepInfos);
                TransStepCndData(ref stepInfos);             
                FileDataTInit(stepInfos);
                listDftStyleChlInfoCfg_DrawAllItems(m_vcDAStepInfoT[nIndex], m_vcTestAssitInfo[nIndex].m_vcAsstlist, m_vcTestAssitInfo[nIndex].m_vcAuxBindlist, m_vcTestAssitInfo[nIndex].m_INCBind);
                FreshPrtUnit();
                setTSubItemDftValue();
                SetTestInfoToGUI();
                listDftStyleStepTCfg_DrawAllItems();

                // After redrawing, the list is positioned on one step. If nFocusStepID is positive
                // and no larger than the last step ID, that step is used; if nFocusStepID is not
                // positive, the test's start step is used. A positive nFocusStepID beyond the last
                // step ID matches neither branch, so m_currRow is left unchanged.
                ClearComPosParam();
                if (m_dataAdv.Count > 0)
                {
                    if (nFocusStepID > 0)
                    {
                        if (nFocusStepID > 0 && nFocusStepID <= m_dataAdv[m_dataAdv.Count - 1].dwStepID)
                        {
                            int nLineNo = 0;
                            nLineNo = SearchStepLineNo(nFocusStepID);
                            setStepTPos(nLineNo);
                            m_currRow = nLineNo - 1;
                            if (m_currRow < m_dataAdv.Count && m_currRow >= 0 && listDftStyleStepCfg.Items.Count > m_currRow)
                            {
                                // A WinForms ListViewItem shows each subitem's own BackColor only
                                // when UseItemStyleForSubItems is false, so this flag must be set
                                // before the loop colours each column.
                                listDftStyleStepCfg.Items[m_currRow].UseItemStyleForSubItems = false;
                                for (int i = 0; i < listDftStyleStepCfg.Items[m_currRow].SubItems.Count; i++)
                                {
                                    listDftStyleStepCfg.Items[m_currRow].SubItems[i].BackColor = m_clkTxtSelectColor;
                                }
                                listDftStyleStepCfg.Items[m_currRow].Selected = true;  //为了方面看当前跳步位置
                                listDftStyleStepCfg.Items[m_currRow].EnsureVisible();

                                listDftStyleStepCfg.Focus();
                            }
                            m_lastRow = m_currRow;
                            return;
                        }
                    }                   
                    else if (m_testInfo.dwStartFirstStepID > 0 && m_testInfo.dwStartFirstStepID <= m_dataAdv[m_dataAdv.Count - 1].dwStepID)
                    {
                        int nLineNo = 0;
                        nLineNo = SearchStepLineNo((int)m_testInfo.dwStartFirstStepID);
                        setStepTPos(nLineNo);
                        m_currRow = nLineNo - 1;
                        if (m_currRow < m_dataAdv.Count && m_currRow >= 0 && listDftStyleStepCfg.Items.Count > m_currRow)
                        {
                            listDftStyleStepCfg.Items[m_currRow].UseItemStyleForSubItems = false;
                            for (int i = 0; i < listDftStyleStepCfg.Items[m_currRow].SubItems.Count; i++)
                            {
                                listDftStyleStepCfg.Items[m_currRow].SubItems[i].BackColor = m_clkTxtSelectColor;
                            }
                            listDftStyleStepCfg.Items[m_currRow].Selected = true;  
                            //每种模式计算测试时间的结果可能有误差，所以这种情况下，聚焦到起始行，以确保起始行和测试系数配套
                            listDftStyleStepCfg.Focus();
                        }
                        m_lastRow = m_currRow;
                        return;
                    }
                }
            }
            else
            {
                 // Reached when no devices are loaded or the index is outside them; the lists and
                 // screens are emptied and no device data is applied.
                 m_vcChl.Clear();
                 m_vcUnitRng.Clear();

                cleanAllStepCfg();
                cleanTestInfo();
            }
        }
        private void cmbMove_SelectedValueChanged(object sender, EventArgs e)
        {
            if (nMoveCnt > 0)
            {
                // Only a SelectedIndex within 0..nMoveCnt-1 reaches ChangeMove; a combo box with
                // nothing selected reports -1 and is ignored.
                int nIndex = cmbMove.SelectedIndex;
                if (nIndex >= 0 && nIndex < nMoveCnt)
                {
                    ChangeMove(nIndex);
                }
            }
        }
        #endregion
        #region 路经项目目相关
        /// <summary>
        /// Restores the project root and project name from the STEP_FILE_CATALOG section of the INI
        /// file at m_strFilePath and shows them in the text boxes. A missing root path is derived
        /// from the application folder.
        /// </summary>
        public void autoLoadProjectInfo()
        {
            int buffSize = 1024;
            StringBuilder strBuilder = new StringBuilder(buffSize);
            // GetPrivateProfileString writes into strBuilder, which is reused for every key; an
            // absent key yields the empty default.
            GetPrivateProfileString("STEP_FILE_CATALOG", "RootPath", "", strBuilder, buffSize, m_strFilePath);
            m_strRootPath = strBuilder.ToString();
            if ("" == m_strRootPath)
            {
                // The derived root is two folders above the application base plus "Steps\". For
                // "C:\App\bin\Release\" (19 characters), the split gives four parts and nLastLen
                // is 3 + 7 + 2 = 12. The substring keeps "C:\App\", so the root becomes
                // "C:\App\Steps\". The +2 counts the two separators removed, so the base is
                // expected to end with a backslash. With two or fewer parts, the root stays empty.
                string currDir = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                string [] tmp = currDir.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                int nSplitCnt = tmp.Length;
                if (nSplitCnt > 2)
                {
                    int nLastLen = (tmp[nSplitCnt - 2].Length + tmp[nSplitCnt - 1].Length)+2;
                    string tmp2 = currDir.Substring(0, currDir.Length-nLastLen);
                    tmp2 = tmp2 + "Steps\\";
                    m_strRootPath = tmp2;
                    if (!Directory.Exists(m_strRootPath))
                    {
                        Directory.CreateDirectory(m_strRootPath);
                    }
           
                }
            }

            GetPrivateProfileString("STEP_FILE_CATALOG", "ProjectName", "", strBuilder, buffSize, m_strFilePath);
            m_strProjectName = strBuilder.ToString();

            // If either the root folder or the project folder under it is missing, the project
            // name is emptied and both keys are saved. A derived root is written to the file only
            // on these two paths.
            if ("" == m_strRootPath || !Directory.Exists(m_strRootPath))
            {
                m_strProjectName = "";
                autoSaveProjectInfo();
                return;
            }
            txtRootPathInput.Text = m_strRootPath;
            string tempStr = m_strRootPath;
            if (!tempStr.EndsWith("\\")) { tempStr += "\\"; }
            tempStr += m_strProjectName;
            if (!Directory.Exists(tempStr))
            {
                m_strProjectName = "";
                autoSaveProjectInfo();
                return;
            }
            itxtProjectNameInput.Text = m_strProjectName;
            txtProjectNameInputEdit(true);
        }
        /// <summary>
        /// Sets m_bPrtParamCheckPWD when the ProtectParam/CheckPWD key is a positive integer, and
        /// loads the protection password into strPrtParamPWD. A zero, negative or non-numeric value
        /// leaves the flag as it was; this method never sets it back to false.
        /// </summary>
        public void autoLoadCheckPWDInfo()
        {
            int buffSize = 1024;
            StringBuilder strBuilder = new StringBuilder(buffSize);
            GetPrivateProfileString("ProtectParam", "CheckPWD", "0", strBuilder, buffSize, m_strFilePath);
            string strCheck = strBuilder.ToString();
            if (Misc.IsIntegerNum(strCheck) && Convert.ToInt32(strCheck) > 0)
            {
                m_bPrtParamCheckPWD = true;
            }
            GetPrivateProfileString("ProtectParam", "Password", "bramedor", strBuilder, buffSize, m_strFilePath);
            strPrtParamPWD = strBuilder.ToString();
        }
        //历史纪录中保存的步骤工程记录,在装载进mUsedStepFileList时,过滤掉不存在的工程记录.
        //因为开启步骤工程文件成功时,才调用本函数,该函数的主要作用是保存最近成功打开历史文件，以便将来双击或右击打开该文件
        private void autoLoadStepFileHistory(string addFilePath)
        {
            // Rebuilds m_listHistoryStepFiles and the history combo box. addFilePath goes first
            // when that file exists, then keys Item0 to Item{cnt-1} of filePathList in order,
            // skipping duplicates. With cnt 3, addFilePath A and stored entries A, B (missing) and
            // C, the list becomes A, C.
            int buffSize = 1024;
            StringBuilder strBuilder = new StringBuilder(buffSize);
            GetPrivateProfileString("filePathCount", "value", "", strBuilder, buffSize, m_strFilePath);
            string strSectionCnt = strBuilder.ToString();
            // With no stored count, the method returns before clearing anything, so the current
            // list and combo box stay as they were and addFilePath is not added.
            if (strSectionCnt.Equals(""))
            {
                return; // there is no any file saved.
            }

            // Convert.ToInt32 throws FormatException when the stored count is not numeric.
            int cnt = Convert.ToInt32(strSectionCnt);
            comboxDefStyleHistoryStepFiles.Items.Clear();
            m_listHistoryStepFiles.Clear();
            if (addFilePath.Length > 0 && (File.Exists(addFilePath)))
            {
                m_listHistoryStepFiles.Contains(addFilePath);
                m_listHistoryStepFiles.Add(addFilePath);
                comboxDefStyleHistoryStepFiles.Items.Add(addFilePath);
            }
            for (int i = 0; i < cnt; i++)
            {
                string strKey = string.Format("Item{0}", i);
                GetPrivateProfileString("filePathList", strKey, "", strBuilder, buffSize, m_strFilePath);
                string strPath = strBuilder.ToString();
                //按规则执行
                if ("" != strPath && File.Exists(strPath) && !m_listHistoryStepFiles.Contains(strPath))
                {
                    m_listHistoryStepFiles.Add(strPath);
                    comboxDefStyleHistoryStepFiles.Items.Add(strPath);
                }
            }
        }

        /// <summary>
        /// Writes m_strRootPath and m_strProjectName to STEP_FILE_CATALOG in the INI file;
        /// autoLoadProjectInfo reads the same two keys.
        /// </summary>
        public void autoSaveProjectInfo()
        {
            WritePrivateProfileString("STEP_FILE_CATALOG", "RootPath", m_strRootPath, m_strFilePath);
            WritePrivateProfileString("STEP_FILE_CATALOG", "ProjectName", m_strProjectName, m_strFilePath);
        }
        #endregion
        #region 装载步状文件
         //普通样例装载，供打开样例使用，接结打开方式，根据不同文件类型，赋于权限，以区打保存，加载
        public bool loadStepFile(string fileName)
        {
            // Chooses the loader by file ending. Only ".njob" is decoded; ".sdu", ".000" and any
            // other ending show a message, clear m_vcRowCtrl and return false. EndsWith here is
            // case-sensitive, so "X.NJOB" falls to the format-error branch. For ".njob" the method
            // returns true even when readFromTNjob fails, and the failure is reported only through
            // the message box.
            tabControlMain.SelectedIndex = 0;
            if (!File.Exists(fileName))
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileName) + fileName + multLangMng.GetLangStr(EnumLangID.BuildTest_NotExists),
                    multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            else if (fileName.EndsWith(".njob"))  //新的工程文件
            {
                // m_bInitStep stays false while the file loads and is set back to true afterwards
                // on both the success and failure paths. nFocusStepID is reset so no earlier focus
                // carries over.
                m_bInitStep = false;
                m_bStepFileEdit = false;   
                nFocusStepID = -1;
                if (readFromTNjob(fileName, false))
                {                    
                    if (m_bResetStep)
                    {
                        m_bClearAll = true;
                    }
                    m_currStepFile = fileName;
                    setTSubItemDftValue();
                    SetTestInfoToGUI();
                    listDftStyleStepTCfg_DrawAllItems();

                    ClearComPosParam();
 
                    // After a successful load, the list is positioned on the start step when its
                    // ID is positive and no larger than the last step's ID; unlike ChangeMove, no
                    // row is coloured or selected here.
                    if (m_dataAdv.Count > 0 && m_testInfo.dwStartFirstStepID > 0 && m_testInfo.dwStartFirstStepID <= m_dataAdv[m_dataAdv.Count - 1].dwStepID)
                    {
                        int nLineNo = 0;
                        nLineNo = SearchStepLineNo((int)m_testInfo.dwStartFirstStepID);
                        setStepTPos(nLineNo);
                        m_currRow = nLineNo - 1;
                        m_lastRow = m_currRow;
                    }
                }
                else
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileName) + " " + fileName + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_LoadFileError),
                        multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                m_bInitStep = true;
                tabControlMain.SelectedIndex = 0;
                return true;
            }
            else if (fileName.EndsWith(".sdu"))
            {
                MessageBox.Show("[Developing]" + multLangMng.GetLangStr(EnumLangID.BuildTest_FileName) + fileName, multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//sdu style file
                m_vcRowCtrl.Clear();
                tabControlMain.SelectedIndex = 0;
                return false;
            }
            else if (fileName.EndsWith(".000"))  //老文件.000暂时不支持 
            {
                MessageBox.Show("[Developing]" + fileName, multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk); //000 file
                m_vcRowCtrl.Clear();
                tabControlMain.SelectedIndex = 0;
                return false;
            }
            else
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileFormatError), multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                m_vcRowCtrl.Clear();
                tabControlMain.SelectedIndex = 0;
                return false;
            }          

        }
        public bool loadTempStepFile(string fileName)
        {
            // Uses the same dispatch for intermediate ".temp" files, which readTempStepTFile
            // decodes into local tempstepInfo and testInfo. As with loadStepFile, a ".temp" file
            // returns true whether or not the read succeeded, and no start step is focused
            // afterwards.
            UnStepInfoTS tempstepInfo = new UnStepInfoTS(0);
            TestInfo testInfo = new TestInfo();
            tabControlMain.SelectedIndex = 0;
            if (!File.Exists(fileName))
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileName) + fileName + multLangMng.GetLangStr(EnumLangID.BuildTest_NotExists),
                    multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            else if (fileName.EndsWith(".temp"))  //步骤中间文件
            {
                m_bInitStep = false;
                bool bStdFileType = true;
                if (readTempStepTFile(fileName, ref bStdFileType, ref tempstepInfo, ref testInfo))
                {   
                    m_currStepFile = fileName;
                    setTSubItemDftValue();
                    SetTestInfoToGUI();
                    listDftStyleStepTCfg_DrawAllItems();
                    ClearComPosParam();
                }
                else
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileName) + fileName + multLangMng.GetLangStr(EnumLangID.BuildTest_LoadFileError),
                        multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                m_bInitStep = true;
                tabControlMain.SelectedIndex = 0;
                return true;
            }
            else if (fileName.EndsWith(".sdu"))
            {
                MessageBox.Show("[Developing]" + multLangMng.GetLangStr(EnumLangID.BuildTest_FileName) + fileName, multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);//sdu style file
                m_vcRowCtrl.Clear();
                tabControlMain.SelectedIndex = 0;
                return false;
            }
            else if (fileName.EndsWith(".000"))  //老文件.000暂时不支持 
            {
                MessageBox.Show("[Developing]" + fileName, multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk); //000 file
                m_vcRowCtrl.Clear();
                tabControlMain.SelectedIndex = 0;
                return false;
            }
            else
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileFormatError), multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                m_vcRowCtrl.Clear();
                tabControlMain.SelectedIndex = 0;
                return false;
            }

        }
        private bool readFromTNjob(string strStepFilePath, bool bReadOnly)
        {
            // Decodes a .njob file, and only on success clears the screen and loads the new steps;
            // a failed read leaves the current steps and test settings on screen. The screens are
            // cleared before TransStepCndData and FileDataTInit fill them, and m_testInfo is
            // replaced last.
            StepInfoTS stepInfos = new StepInfoTS(0);
            TestInfo testInfo = new TestInfo();
            bool bStdFileType = true;

            if (!readStepTFile(strStepFilePath, ref bStdFileType, ref stepInfos, ref testInfo))
            {
                return false;
            }

            //清屏
            cleanAllStepCfg();
            cleanTestInfo();  //要把gui上相应的参数清空，不然可能碰上以前设置的参数
            //历史纪录中保存的步骤工程记录,在装载进mUsedStepFileList时,过滤掉不存在的工程记录.
            addStepFileToHistory(strStepFilePath);
            //初始化页面 
            TransStepCndData(ref stepInfos);
            FileDataTInit(stepInfos);
            m_testInfo = testInfo;

            return true;           
        }
        private void CreateBuildTestFromData(StepInfoTS stepInfos)
        {
            // Rebuilds the tables that live outside the step list from a loaded step set: customer
            // variables, record and real-time fields, NG parameters, SMB settings and simulation
            // data. The lists reached through these locals are mainForm's own, so the edits are
            // shared with the rest of the program. Callers must put the raw simulation points in
            // m_fSIMData first, because the method reads slices of it and clears it at the end.
            ConstomVarS mAddConstomVarS = mainForm.m_AddConstomVarS;
            NGParameterStS mNGParameters = mainForm.m_NGParameters;
            SetSMBStS mSetSMBsts = mainForm.m_SetSMBsts;
            List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
            // Entries of the three customer kinds left from an earlier load are removed first.
            // iCyc-- revisits the index that the next entry shifts into: removing index 2 of five
            // moves the old index 3 to 2, which is checked next.
            for (int iCyc = 0; iCyc < mAddConstomVarS.m_vcConstomVar.Count; iCyc++)
            {
                if (mAddConstomVarS.m_vcConstomVar[iCyc] != null)
                {
                    if(mAddConstomVarS.m_vcConstomVar[iCyc].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar ||
                        mAddConstomVarS.m_vcConstomVar[iCyc].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun ||
                        mAddConstomVarS.m_vcConstomVar[iCyc].m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel)
                    {
                        mAddConstomVarS.m_vcConstomVar[iCyc] = null;
                        mAddConstomVarS.m_vcConstomVar.RemoveAt(iCyc);
                        iCyc--;
                    }
                }
            }
            mvcRTField.Clear();
            mvcRecordField.Clear();
            for (int i = 0; i < stepInfos.m_ConstomVarS.m_vcConstomVar.Count(); i++)
            {
                // Reset-delete variables are taken from the file only when mainForm.m_mode is not
                // 1; customer variables and functions are always taken.
                if (stepInfos.m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar ||
                    stepInfos.m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun ||
                    (stepInfos.m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel && mainForm.m_mode != 1))
                {
                    mAddConstomVarS.m_vcConstomVar.Add(stepInfos.m_ConstomVarS.m_vcConstomVar[i]);
                }
            }
            for (int i = 0; i < stepInfos.m_RecordDataStS.m_vcRecordDataSt.Count(); i++)
            {
                mvcRecordField.Add(stepInfos.m_RecordDataStS.m_vcRecordDataSt[i]);
            }
            CreateRecordModel(mvcRecordField);
            for (int i = 0; i < stepInfos.m_RTDataStS.m_vcRTDataSt.Count(); i++)
            {
                mvcRTField.Add(stepInfos.m_RTDataStS.m_vcRTDataSt[i]);
            }
            CreateRTModel(mvcRTField);

            // NG rows marked m_bSpaceRow are dropped, and the kept rows are copied with CopyClone
            // before being added.
            mNGParameters.m_vcNGParameterStS.Clear();
            for (int i = 0; i < stepInfos.m_NgParameters.m_vcNGParameterStS.Count; i++)
            {
                if (stepInfos.m_NgParameters.m_vcNGParameterStS[i].m_bSpaceRow == false)
                {
                    NGParameterSt NGParameterSt = stepInfos.m_NgParameters.m_vcNGParameterStS[i].CopyClone();
                    mNGParameters.m_vcNGParameterStS.Add(NGParameterSt);
                }
            }
            CreateNGParamS();
            mSetSMBsts.m_vcSetSMBStS.Clear();
            for (int i = 0; i < stepInfos.m_SetSMBsts.m_vcSetSMBStS.Count; i++)
            {
                SetSMBSt mSetSMBSt = stepInfos.m_SetSMBsts.m_vcSetSMBStS[i].CopyClone();
                mSetSMBsts.m_vcSetSMBStS.Add(mSetSMBSt);
            }
            CreateSetSMBS();
            // mainForm.m_vcParamNameS is emptied here; readTempStepTFile refills it from its file
            // after this call.
            vcParamNameS.Clear();
            ////////////////////////////仿真数据////////////////////////
            dictSIMDatas.Clear();
            bool bExsist = false;
            // One SIMDesSt is built per distinct data set, keyed by CRC. A stSim step whose
            // dwSIMCRC matches an entry already stored reuses it, so several steps sharing the
            // same data produce a single entry.
            for (int i = 0; i < stepInfos.m_vcStep.Count; i++)
            {
                if (stepInfos.m_vcStep[i].btStepType == EnumStepType.stSim)
                {
                    bExsist = false;
                    foreach (uint key in dictSIMDatas.Keys)
                    {
                        if (dictSIMDatas[key].m_nSIMCRC == stepInfos.m_vcStep[i].dwSIMCRC)
                        {
                            bExsist = true; break;
                        }
                    }
                    if (!bExsist)
                    {
                        SIMDesSt dataSt = new SIMDesSt();
                        Array.Clear(dataSt.m_fSIMData, 0, nMaxPointCnt);
                        long nSimBegin = (long)stepInfos.m_vcStep[i].stSIMFile.nBeginIndex;
                        long nSimCount = (long)stepInfos.m_vcStep[i].stSIMFile.nRecordCount;
                        // The copied range is clamped to both arrays. With m_fSIMData of length
                        // 1000, nBeginIndex 900 and nRecordCount 300, only 100 points are copied;
                        // a negative start, or one past the end, copies none.
                        if (nSimBegin < 0 || nSimBegin > m_fSIMData.Length)
                        {
                            nSimCount = 0;
                        }
                        else
                        {
                            nSimCount = Math.Min(nSimCount, m_fSIMData.Length - nSimBegin);
                        }
                        nSimCount = Math.Max(0L, Math.Min(nSimCount, (long)dataSt.m_fSIMData.Length));
                        for (int n = 0; n < nSimCount; n++)
                        {
                            dataSt.m_fSIMData[n] = m_fSIMData[(int)(nSimBegin + n)];
                        }
                        dataSt.m_nTransCnt = (int)nSimCount;
                        UInt32 crc = 0;
                        // The CRC is recomputed over the copied points, and a mismatch with the
                        // step's dwSIMCRC only shows a message. The data is still stored under the
                        // computed CRC, so a later step with the same expected CRC builds it
                        // again, and ContainsKey keeps the first copy.
                        crc = CalcSIM_CRC(ref dataSt.m_fSIMData, dataSt.m_nTransCnt);                      
                        if (crc != stepInfos.m_vcStep[i].dwSIMCRC)
                        {
                            MessageBox.Show("SIM Data CRC failed!");
                        }
                        dataSt.m_nSIMCRC = crc;                        
                        if (!dictSIMDatas.ContainsKey(crc)) dictSIMDatas.Add(crc, dataSt);
                    }
                }
            }
            // Clearing the first nMaxPointCnt points expects m_fSIMData to be at least that long;
            // the same holds for dataSt.m_fSIMData above.
            Array.Clear(m_fSIMData, 0, nMaxPointCnt);
        }
        private bool readStepTFile(string strStepFilePath,ref bool bStdFileType, ref StepInfoTS stepInfos, ref TestInfo testInfo)
        {
            // Reads a step project file: an optional test-information header, recognised by a
            // leading Int32 equal to NBTDefines.STEP_STRUCT_TYTE90, then encoded step data passed
            // to readCodeFile. Without that marker, the whole file is treated as step data, and
            // testInfo and bStdFileType stay as the caller set them. FileShare.ReadWrite lets the
            // file be read while another handle has it open for writing.
            bool bResault = false;
            string strMsg = "";            

            FileStream fs = new FileStream(strStepFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader mBinaryReader = new BinaryReader(fs, Encoding.UTF8);
            try
            {
            // The last backslash-separated part is the file name. For a .njob file,
            // strStepFileTempPath becomes the folder with its trailing backslash:
            // "D:\Steps\P1\a.njob" gives "D:\Steps\P1\".
            string [] tmp = strStepFilePath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            int nSplitCnt = tmp.Length;
            string subString = tmp[nSplitCnt - 1];


            if (subString.IndexOf(".njob") >= 0 )  //在动态切换模式中，要配置新的文件SAVE_FILE_PATH
            {
                int nSaveFilePath = strStepFilePath.Length - subString.Length;              
                strStepFileTempPath = strStepFilePath.Substring(0, nSaveFilePath);
            }
           
            UInt32 fileLen;
            UInt32 startReadPoints;
            bool bTmp;


            fileLen = 0;
            startReadPoints = 0;
            //文件的总字节
            mBinaryReader.BaseStream.Seek(0, SeekOrigin.End);
            // The length comes from seeking to the end, and the bytes read are fileLen minus the
            // position after the header. A 10000-byte file with a 512-byte header passes 9488
            // bytes to readCodeFile.
            fileLen = (UInt32)mBinaryReader.BaseStream.Position;

            //检查文件的结构体类型
            mBinaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
            bTmp = false;
            // The first four bytes are only peeked; the stream is rewound afterwards so
            // ReadTestInfo sees the marker itself. A file shorter than four bytes makes ReadInt32
            // throw, and the finally block still closes the stream.
            Int32 nValue = mBinaryReader.ReadInt32();
            if (NBTDefines.STEP_STRUCT_TYTE90 == nValue) 
            {
                bTmp = true;
            }
            else
            {
                bTmp = false;
            }
            mBinaryReader.BaseStream.Seek(0, SeekOrigin.Begin);

      

            //先读取TestInfo到临时变量，我们不能保证设计的TestInfo格式跟当前的一样，储存文件的即具有版本一致性又具有扩展能力，比如
            //老版本支持3个起始条件，新版本支持6个起始条件在这种情况下，我们会先把起始条件读到老的结构TestInfo中
            //如果StdFileType为false那么文件就为TNBT_12_TEST STEP的老结构
            //如果StdFileType为true那么文件就为RNG_SOFTWARE往下开发所设计的新结构

            if (bTmp)
            {
                bResault = ReadTestInfo(ref bStdFileType, ref testInfo, mBinaryReader, ref strMsg);
                if (!bResault)
                {
                    mBinaryReader.Close();
                    fs.Close();
                    return bResault;
                }
            }

            
            //变量startReadPoints记录的了当前读取的字节    
            startReadPoints = (UInt32)mBinaryReader.BaseStream.Position;
            //要读取的字节
            nValue = (int)(fileLen - startReadPoints);
            byte[] fileData = mBinaryReader.ReadBytes(nValue);
            bResault = readCodeFile(ref fileData, ref stepInfos);            
            mBinaryReader.Close();
            fs.Close();
            return bResault;
            }
            finally
            {
                mBinaryReader.Close();
                fs.Close();
            }
        }
        private bool readTempStepTFile(string strStepFilePath,ref bool bStdFileType, ref UnStepInfoTS tempstepInfos, ref TestInfo testInfo)
        {
            // Reads an intermediate .temp file and applies it directly to the editor. The header
            // check matches readStepTFile, but the body is decoded by UnStepInfoTS.Decode straight
            // from the reader. It is then converted to a StepInfoTS and passed through the DBC
            // settings, CreateBuildTestFromData, the parameter names and the step screen. Unlike
            // readFromTNjob, the test screen is cleared before the tables are rebuilt and the step
            // screen after. This FileStream constructor shares the file for reading only.
            bool bResault = false;
            string strMsg = "";
            FileStream mFileStream = new FileStream(strStepFilePath, FileMode.Open, FileAccess.Read);
            BinaryReader mBinaryReader = new BinaryReader(mFileStream, Encoding.UTF8);
            try
            {

            string[] tmp = strStepFilePath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            int nSplitCnt = tmp.Length;
            string subString = tmp[nSplitCnt - 1];
            if (subString.IndexOf(".temp") >= 0)  //在动态切换模式中，要配置新的文件SAVE_FILE_PATH
            {
                int nSaveFilePath = strStepFilePath.Length - subString.Length;
                strStepFileTempPath = strStepFilePath.Substring(0, nSaveFilePath);
            }

            UInt32 fileLen;
            UInt32 startReadPoints;
            bool bTmp;


            fileLen = 0;
            startReadPoints = 0;
            //文件的总字节
            mBinaryReader.BaseStream.Seek(0, SeekOrigin.End);
            fileLen = (UInt32)mBinaryReader.BaseStream.Position;

            //文件开头就是第一步
            mBinaryReader.BaseStream.Seek(0, SeekOrigin.Begin);

           
            //先读取TestInfo
            //检查文件的结构体类型
            bTmp = false;
            Int32 nValue = mBinaryReader.ReadInt32();
            if (NBTDefines.STEP_STRUCT_TYTE90 == nValue)
            {
                bTmp = true;
            }
            else
            {
                bTmp = false;
            }
            mBinaryReader.BaseStream.Seek(0, SeekOrigin.Begin);

         
            //先读取TestInfo到临时变量，我们不能保证设计的TestInfo格式跟当前的一样，储存文件的即具有版本一致性又具有扩展能力，比如
            //老版本支持3个起始条件，新版本支持6个起始条件在这种情况下，我们会先把起始条件读到老的结构TestInfo中
            //如果StdFileType为false那么文件就为TNBT_12_TEST STEP的老结构
            //如果StdFileType为true那么文件就为RNG_SOFTWARE往下开发所设计的新结构
            
            if (bTmp)
            {
                bResault = ReadTestInfo(ref bStdFileType, ref testInfo, mBinaryReader, ref strMsg);
                if (!bResault)
                {
                    mBinaryReader.Close();
                    mFileStream.Close();
                    return bResault;
                }
            }

           


             //因为临时结构也没有全部保存报表相关等参数，跟上次upgrade一样，为了保证台式机与RNG同步，不进行保存
            int nRtn = tempstepInfos.Decode(mBinaryReader, ref strMsg);
            // Any non-zero Decode result marks the decode as successful.
            if (nRtn != 0)
            {
                bResault = true;
            }
            if (!bResault)
            {
                mBinaryReader.Close();
                mFileStream.Close();
                return false;
            }
            // A DBC file counts as loaded only when the stored path is neither empty nor
            // strNoDBCPath. In that case its properties and transmission mode are copied into
            // mainForm; otherwise mainForm's DBC settings stay unchanged.
            bool bChange = true;        
            bHasLoadDBCFile = false;
            strDBCFileFullPath = new string(tempstepInfos.chDBCFileFullPath);
            if (strDBCFileFullPath.Equals("") || strDBCFileFullPath.Equals(strNoDBCPath))
            {
                bChange = false;
            }
            if (bChange)
            {
                bHasLoadDBCFile = true;
                strDBCPath = new string(tempstepInfos.m_StDBCFilePros.chDBCFilePath);
                mainForm.m_StDBCPros.m_StDBCPros = tempstepInfos.m_StDBCFilePros.m_StDBCPros;
                mainForm.m_StDBCPros.chDBCFilePath = tempstepInfos.m_StDBCFilePros.chDBCFilePath;
                mainForm.m_btDBCTransMode = mainForm.m_StDBCPros.m_StDBCPros.m_btTrafMode;
            }
            StepInfoTS stepInfoTS = new StepInfoTS(0);
            tempstepInfos.TransUnToStepInfoTS(ref stepInfoTS);
            SortDBCVarFromLoad(stepInfoTS);
            cleanTestInfo();    
            //开始设置
            //自定义变量.
            CreateBuildTestFromData(stepInfoTS);          
            // The names are added after CreateBuildTestFromData because that call empties
            // mainForm.m_vcParamNameS.
            for (int i = 0; i < tempstepInfos.m_ParamNameIDS.Count; i++)
            {
                mainForm.m_vcParamNameS.Add(tempstepInfos.m_ParamNameIDS[i]);
            }
            //清屏
            cleanAllStepCfg();
            //历史纪录中保存的步骤工程记录,在装载进mUsedStepFileList时,过滤掉不存在的工程记录.se
            addStepFileToHistory(strStepFilePath);

            //初始化页面


            TransStepCndData(ref stepInfoTS);
            FileDataTInit(stepInfoTS);
            m_testInfo = testInfo;
            mBinaryReader.Close();
            mFileStream.Close();
            return bResault;
            }
            finally
            {
                mBinaryReader.Close();
                mFileStream.Close();
            }


        }

        #endregion 装载步状文件
    }
}
