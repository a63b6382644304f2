/*
 * Sets up the step editor window and exchanges step data with a host process. setCbxStepName fills
 * the step-type picker. windowsStartInit applies the read-only flag and opens a .njob or .dbc file
 * passed from outside. The two shared-memory readers open the named mapping in mainForm.m_mapName,
 * copy it into a byte array and decode consecutive fields by advancing a running offset, then load
 * the result into the lists, tables and mainForm settings. btnStartWorkClick ends the session: in
 * build-test mode it may save to a file, otherwise it may write shared memory and post messages to
 * the window in mainForm.m_StartHwnd, and then it exits the application.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Diagnostics;
using System.Xml.Serialization;
using OfficeOpenXml;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        #region [建立测试自定义函数实现部分]

        //@ 设置step步骤名称列表
        private void setCbxStepName(bool bStopStep)
        {
            // Both lists are cleared first so a repeated call rebuilds them instead of appending
            // duplicates. listStepName and cbxStepName are filled in pairs, so after this method
            // combo index i maps to listStepName[i].
            cbxStepName.Items.Clear();
            listStepName.Clear();

            // The order of these pairs fixes the picker order. A new type must be added to both
            // lists at the same position, or the index-to-type mapping shifts.
            listStepName.Add(EnumStepType.stChgCurr);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgCurr));

            listStepName.Add(EnumStepType.stDChgCurr);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgCurr));

            listStepName.Add(EnumStepType.stChgVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgVolt));

            listStepName.Add(EnumStepType.stChgCurrVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgCurrVolt));

            listStepName.Add(EnumStepType.stDChgCurrVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgCurrVolt));

            listStepName.Add(EnumStepType.stChgPower);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgPower));

            listStepName.Add(EnumStepType.stDChgPower);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgPower));

            listStepName.Add(EnumStepType.stChgRes);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgRes));

            listStepName.Add(EnumStepType.stDChgRes);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgRes));

            listStepName.Add(EnumStepType.stPulse);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stPulse));

            listStepName.Add(EnumStepType.stMeasureRes);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stMeasureRes));

            listStepName.Add(EnumStepType.stRest);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stRest));

            listStepName.Add(EnumStepType.stChgPowerVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgPowerVolt));

            listStepName.Add(EnumStepType.stDChgPowerVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgPowerVolt));

            listStepName.Add(EnumStepType.stSim);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stSim));

            listStepName.Add(EnumStepType.stCycVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stCycVolt));

            listStepName.Add(EnumStepType.stPause);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stPause));

            listStepName.Add(EnumStepType.stCycle);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stCycle));

            // The stop type is appended last and only when bStopStep is true, so the picker holds
            // 18 entries without it and 19 with it.
            if (bStopStep)
            {
                listStepName.Add(EnumStepType.stStop);
                cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stStop));
            }
        }

        //@ 窗口启动初始化
        void windowsStartInit()
        {
            //@ readonly时 不能修改参数
            bool bReadOnly = !mainForm.m_bReadOnly;
            // bReadOnly holds the inverse of mainForm.m_bReadOnly, so each input and file button
            // below is enabled only when the form is not read-only.
            this.itxtBatteryModel.Enabled = bReadOnly;
            this.itxtBatteryBatch.Enabled = bReadOnly;
            this.itxtTestName.Enabled = bReadOnly;
            this.itxtFileName.Enabled = bReadOnly;
            this.itxtNominalCapacity.Enabled = bReadOnly;
            this.itxtActiveMaterial.Enabled = bReadOnly;
            this.itxtStartStepIdx.Enabled = bReadOnly;
            this.cBoxRateStatic.Enabled = bReadOnly;
            this.CBoxRateDynamic.Enabled = bReadOnly;
            this.cBoxUpload.Enabled = bReadOnly;
            this.itxtMaxChgVolt.Enabled = bReadOnly;

            this.btnCreateStepFile.Enabled = bReadOnly;
            this.btnSaveFile.Enabled = bReadOnly;
            this.btnCopyStepFile.Enabled = bReadOnly;
            this.btnDelStepFile.Enabled = bReadOnly;

            // When mainForm.m_type is 3 the start step index stays disabled even in edit mode.
            // This runs after the general assignment above, so it overrides it.
            if (mainForm.m_type == 3)
            {
                itxtStartStepIdx.Enabled = false;
            }


             //@ 外部打开文件 dbc | njob 
            if (mainForm.bClickFileOpen)
            {
				// This block runs only for a file clicked from outside. Each failure below shows
				// an error box, calls Application.ExitThread to end this thread's message loop,
				// and returns so no further setup runs.
				string strExternFile = mainForm.strClickedFile;
                if (!File.Exists(strExternFile))
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_NotExists), multLangMng.GetLangStr(EnumLangID.Include_Log_ERROR), MessageBoxButtons.OKCancel,
                                                                       MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    Application.ExitThread();
                    return;
                }
                
                //@ check extern file
                string sExt = System.IO.Path.GetExtension(strExternFile).ToLower();
                // The extension is lower-cased before the check, so ".NJOB" is accepted like
                // ".njob". Any extension other than these two is rejected.
                if (sExt.CompareTo(".njob") != 0 && sExt.CompareTo(".dbc") != 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_UnRegStepFile), multLangMng.GetLangStr(EnumLangID.Include_Log_ERROR), MessageBoxButtons.OKCancel,
                                                                       MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    Application.ExitThread();
                    return;
                }


                //@ njob件处理流程
                if (sExt.CompareTo(".njob") == 0)
                {
                    // The file enters the history only after loadStepFile reports success.
                    if (!loadStepFile(strExternFile))
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_LoadStepFile), multLangMng.GetLangStr(EnumLangID.Include_Log_ERROR), MessageBoxButtons.OKCancel, 
                                                                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        Application.ExitThread();
                        return;
                    }
                    addStepFileToHistory(strExternFile);
                }

                //@ dbc文件处理流程
                if (sExt.CompareTo(".dbc") == 0)
                {
                    // The cast below requires winLastForm to hold a winFormManageDBC once tab 2 is
                    // selected.
                    tabControlMain.SelectedIndex = 2;
                    if (tabControlMain.SelectedIndex == 2)
                    {
                        winFormManageDBC mgrDBC = (winFormManageDBC)winLastForm;
                        //@ 6.如果是DBC文件就打开调用DBC管理界面
                        if ("" != sExt && File.Exists(strExternFile))
                        {
                            // After the DBC file is loaded, the window leaves session and bind
                            // mode and the bind button gets its bind label back.
                            mgrDBC.LoadDBCFile(strExternFile);
                            m_bCurIsSession = false;
                            mgrDBC.m_bBindMode = false;
                            this.btnBindStepFile.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BindStepFile);
                        }
                    }
                }
            }
        }


        //@ 开始生产或保存修改到数据管理器
        public void btnStartWorkClick()
        {
            hideDynamicCtrls();

            if (EnumShowMode.eShowMode_BuildTest == mainForm.m_eShowMode)
            {
                // The save question is asked only when at least one step configuration exists.
                // Answering No skips saving, but the method still goes on to exit.
                if (m_stepTCfg.Count > 0 && MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SaveOrNot), multLangMng.GetLangStr(EnumLangID.BuildTest_Hit), MessageBoxButtons.YesNo)
                                            == System.Windows.Forms.DialogResult.Yes)
                {
                    //@ 保存到文件
                    mainForm.btnSaveStepFile_Click(null, null);
                }
            }
            else if (IntPtr.Zero != mainForm.m_StartHwnd)
            {
                //@ 修改入库是否修改 只作存文件处理
                //@ 1 生产 OR 4 应用程序调用展示工步 OR 5 应用程序调用设置工步并开始生产工步
                if ((!mainForm.m_bReadOnly && (1 == mainForm.m_mode || 4 == mainForm.m_mode || 5 == mainForm.m_mode)) || 6 == mainForm.m_mode)
                {
                    // Mode 6 takes this branch even when read-only, while modes 1, 4 and 5 need
                    // m_bReadOnly to be false. getStepTPos is called for the last main row before
                    // setShareMemory runs; an m_lastMainRow of -1 means there is none and the call
                    // is skipped.
                    if (-1 != m_lastMainRow)
                    {
                        getStepTPos(m_lastMainRow);
                    }

                    // If writing shared memory fails, an error box is shown and the method returns
                    // without posting or exiting, leaving the window open.
                    if (!setShareMemory())
                    {
                        MessageBox.Show("Error: Set Shared Memory failed!", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    // Two messages with the same ID go to the host: first the WPARAM code, then
                    // the LPARAM code. PostMessage only queues them and returns without waiting
                    // for the host to handle them.
                    mainWindow.PostMessage(mainForm.m_StartHwnd, (int)mainForm.WM_COMMUNICATION, (int)mainForm.COM_WPARAM.SET_WPARAM, 0);

                    mainWindow.PostMessage(mainForm.m_StartHwnd, (int)mainForm.WM_COMMUNICATION, (int)mainForm.COM_LPARAM.SET_LPARM, 0);
                }
                //@ 打开工步并从从指定工站开始
                else if (2 == mainForm.m_mode)
                {
                    //@ 若没有选择则从当前工步继续
                    int nJumpID = m_nJumpStepLineID;
                    // In mode 2 a jump target of 0 or less shows an error and returns without
                    // exiting.
                    if (nJumpID <= 0)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.Include_StepJump_InvldJumpTo));
                        return;
                    }

                    // Targets 1 to 255 are sent as the last argument of JUMPTO_WPARAM. Targets of
                    // 256 or more fall to the else branch, which sends SET_AND_STARTWORK as mode 3
                    // does. Example: 12 posts JUMPTO_WPARAM with 12, while 300 posts
                    // SET_AND_STARTWORK with 0.
                    if (nJumpID > 0 && nJumpID < 256)
                    {
                        mainWindow.PostMessage(mainForm.m_StartHwnd, (int)mainForm.WM_COMMUNICATION, (int)mainForm.COM_WPARAM.JUMPTO_WPARAM, nJumpID);
                        mainWindow.PostMessage(mainForm.m_StartHwnd, (int)mainForm.WM_COMMUNICATION, (int)mainForm.COM_LPARAM.SET_LPARM, 0);
                    }
                    else
                    {
                        mainWindow.PostMessage(mainForm.m_StartHwnd, (int)mainForm.WM_COMMUNICATION, (int)mainForm.COM_WPARAM.SET_AND_STARTWORK, 0);
                        mainWindow.PostMessage(mainForm.m_StartHwnd, (int)mainForm.WM_COMMUNICATION, (int)mainForm.COM_LPARAM.SET_LPARM, 0);
                    }
                }
                //@ 打开工步并开始工作
                else if (3 == mainForm.m_mode)
                {
                    mainWindow.PostMessage(mainForm.m_StartHwnd, (int)mainForm.WM_COMMUNICATION, (int)mainForm.COM_WPARAM.SET_AND_STARTWORK, 0);
                    mainWindow.PostMessage(mainForm.m_StartHwnd, (int)mainForm.WM_COMMUNICATION, (int)mainForm.COM_LPARAM.SET_LPARM, 0);
                }
            }

            // Every path reaching this point marks the main form OK and exits, including the case
            // where no host window handle is set. Only the early returns above leave the window
            // open.
            mainForm.DialogResult = System.Windows.Forms.DialogResult.OK;
            try
            {
                Application.Exit();
            }
            catch (System.Exception e)
            {
                // If Application.Exit throws, the current process is killed outright, so no
                // further shutdown code of this process runs.
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// UnmapViewOfFile is imported under another name. It releases a view mapped by
        /// MapViewOfFile once its bytes have been copied into managed memory.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "UnmapViewOfFile")]
        private static extern bool UnmapSharedView(IntPtr lpBaseAddress);

        /// <summary>
        /// Reads one channel's setup from the named mapping, decodes it and loads it into the
        /// window; returns false when the header cannot be decoded. After the two header decoders
        /// the buffer holds, in order: three SPrmPrt blocks, an int, 256 characters of path, a
        /// ulong permission code, an int count followed by that many uints, and an int byte count
        /// followed by floats. Each field starts where the previous one ended, so the reading order
        /// must match the writer exactly.
        /// </summary>
        unsafe public bool getShareMemory()
        {
            string errstr = "";
            int offset = 0;
            Byte[] t_getData = new Byte[nMaxStepBufLen];

            // OpenFileMapping returns zero when no mapping has this name. In that case offset
            // stays 0 and the method returns false below.
            IntPtr hm = mainWindow.OpenFileMapping((uint)mainWindow.FileMapAccess.FileMapRead, 0, mainForm.m_mapName);
            if (IntPtr.Zero != hm)
            {
                // A size of 0 maps the whole object. The copy then reads nMaxStepBufLen bytes, so
                // the mapping must be at least that long.
                IntPtr lpData = mainWindow.MapViewOfFile(hm, mainWindow.FileMapAccess.FileMapRead, 0, 0, 0);
                if (IntPtr.Zero != lpData)
                {
                    Marshal.Copy(lpData, t_getData, 0, t_getData.Length);
                    UnmapSharedView(lpData);
                    //@ 解码
                    offset = m_getData.Decode(t_getData, nMaxStepBufLen, ref errstr, false);

                    // Decode returns the number of bytes it consumed, with 0 meaning failure. The
                    // unit info is decoded only on success, starting right after those bytes.
                    if (0 != offset)
                    {
                        // fixed pins t_getData, so the pointer to byte offset stays valid while
                        // m_UnitInfo.Decode reads through it.
                        fixed (byte* ptr = &t_getData[offset])
                        {
                            int UnitLen = m_UnitInfo.Decode(ptr, nMaxStepBufLen, ref errstr, false);
                            offset += UnitLen;
                        }
                    }
                }
            }



            // A zero offset covers a missing mapping, a failed view and a failed first decode. The
            // handle is closed on both paths.
            if (0 == offset)
            {
                mainWindow.CloseHandle(hm);
                return false;
            }
            mainWindow.CloseHandle(hm);

            #region [配置缓冲区]
            // These are the bounds used to sanitize the three limit blocks. A voltage field
            // outside -1024..1024, a current field outside -1e7..1e7, or a dCapUpper outside
            // 0..3600e7 is replaced by 0 rather than rejected. Example: a dVoltUpper of 5000
            // becomes 0, while -12 is kept.
            double _maxCpapQ = 3600.0 * 1e7;
            double _maxVolt = 1024;
            double _minVolt = -1024;
            double _maxCurr = 1e7;
            double _minCurr = -1e7;

            // sizeof on this struct needs the unsafe context. One unmanaged buffer is reused for
            // all three blocks: each block is copied from nLen bytes further on and then read with
            // PtrToStructure.
            int nLen = sizeof(CDefPrmPrt.SPrmPrt);
            IntPtr ptr_defprmprt_struct = Marshal.AllocHGlobal(nLen);

            Marshal.Copy(t_getData, offset, ptr_defprmprt_struct, nLen);
            m_defPrmPrt.m_sCCPrmPrt = (CDefPrmPrt.SPrmPrt)Marshal.PtrToStructure(ptr_defprmprt_struct, typeof(CDefPrmPrt.SPrmPrt));
            //@ 防止有的异常文件里的这些值超过了范围
            if (!(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper <= _maxVolt && m_defPrmPrt.m_sCCPrmPrt.dVoltUpper >= _minVolt))
            {
                m_defPrmPrt.m_sCCPrmPrt.dVoltUpper = 0;
            }
            if (!(m_defPrmPrt.m_sCCPrmPrt.dVoltLower <= _maxVolt && m_defPrmPrt.m_sCCPrmPrt.dVoltLower >= _minVolt))
            {
                m_defPrmPrt.m_sCCPrmPrt.dVoltLower = 0;
            }
            if (!(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper <= _maxCurr && m_defPrmPrt.m_sCCPrmPrt.dCurrUpper >= _minCurr))
            {
                m_defPrmPrt.m_sCCPrmPrt.dCurrUpper = 0;
            }
            if (!(m_defPrmPrt.m_sCCPrmPrt.dCurrLower <= _maxCurr && m_defPrmPrt.m_sCCPrmPrt.dCurrLower >= _minCurr))
            {
                m_defPrmPrt.m_sCCPrmPrt.dCurrLower = 0;
            }
            if (!(m_defPrmPrt.m_sCCPrmPrt.dCapUpper <= _maxCpapQ && m_defPrmPrt.m_sCCPrmPrt.dCapUpper >= 0))
            {
                m_defPrmPrt.m_sCCPrmPrt.dCapUpper = 0;
            }

            // The second block goes into m_sDCPrmPrt and the third into m_sRestPrmPrt, each with
            // the same range checks as the first.
            offset += nLen;
            Marshal.Copy(t_getData, offset, ptr_defprmprt_struct, nLen);
            m_defPrmPrt.m_sDCPrmPrt = (CDefPrmPrt.SPrmPrt)Marshal.PtrToStructure(ptr_defprmprt_struct, typeof(CDefPrmPrt.SPrmPrt));
            if (!(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper <= _maxVolt && m_defPrmPrt.m_sDCPrmPrt.dVoltUpper >= _minVolt))
            {
                m_defPrmPrt.m_sDCPrmPrt.dVoltUpper = 0;
            }
            if (!(m_defPrmPrt.m_sDCPrmPrt.dVoltLower <= _maxVolt && m_defPrmPrt.m_sDCPrmPrt.dVoltLower >= _minVolt))
            {
                m_defPrmPrt.m_sDCPrmPrt.dVoltLower = 0;
            }
            if (!(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper <= _maxCurr && m_defPrmPrt.m_sDCPrmPrt.dCurrUpper >= _minCurr))
            {
                m_defPrmPrt.m_sDCPrmPrt.dCurrUpper = 0;
            }
            if (!(m_defPrmPrt.m_sDCPrmPrt.dCurrLower <= _maxCurr && m_defPrmPrt.m_sDCPrmPrt.dCurrLower >= _minCurr))
            {
                m_defPrmPrt.m_sDCPrmPrt.dCurrLower = 0;
            }
            if (!(m_defPrmPrt.m_sDCPrmPrt.dCapUpper <= _maxCpapQ && m_defPrmPrt.m_sDCPrmPrt.dCapUpper >= 0))
            {
                m_defPrmPrt.m_sDCPrmPrt.dCapUpper = 0;
            }
            offset += nLen;
            Marshal.Copy(t_getData, offset, ptr_defprmprt_struct, nLen);
            m_defPrmPrt.m_sRestPrmPrt = (CDefPrmPrt.SPrmPrt)Marshal.PtrToStructure(ptr_defprmprt_struct, typeof(CDefPrmPrt.SPrmPrt));
            if (!(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper <= _maxVolt && m_defPrmPrt.m_sRestPrmPrt.dVoltUpper >= _minVolt))
            {
                m_defPrmPrt.m_sRestPrmPrt.dVoltUpper = 0;
            }
            if (!(m_defPrmPrt.m_sRestPrmPrt.dVoltLower <= _maxVolt && m_defPrmPrt.m_sRestPrmPrt.dVoltLower >= _minVolt))
            {
                m_defPrmPrt.m_sRestPrmPrt.dVoltLower = 0;
            }
            if (!(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper <= _maxCurr && m_defPrmPrt.m_sRestPrmPrt.dCurrUpper >= _minCurr))
            {
                m_defPrmPrt.m_sRestPrmPrt.dCurrUpper = 0;
            }
            if (!(m_defPrmPrt.m_sRestPrmPrt.dCurrLower <= _maxCurr && m_defPrmPrt.m_sRestPrmPrt.dCurrLower >= _minCurr))
            {
                m_defPrmPrt.m_sRestPrmPrt.dCurrLower = 0;
            }
            if (!(m_defPrmPrt.m_sRestPrmPrt.dCapUpper <= _maxCpapQ && m_defPrmPrt.m_sRestPrmPrt.dCapUpper >= 0))
            {
                m_defPrmPrt.m_sRestPrmPrt.dCapUpper = 0;
            }

            // The shared struct buffer is freed only after the third block, since all three reuse
            // it.
            Marshal.FreeHGlobal(ptr_defprmprt_struct);

            offset += nLen;
            nLen = sizeof(int);
            IntPtr p_Len = Marshal.AllocHGlobal(nLen);
            Marshal.Copy(t_getData, offset, p_Len, nLen);
            // m_nOneDFLen is read as a 4-byte int through a temporary unmanaged buffer, which is
            // freed right after.
            m_nOneDFLen = (int)Marshal.PtrToStructure(p_Len, typeof(int));
            offset += nLen;
            Marshal.FreeHGlobal(p_Len);
            #endregion

            #region [配置显示的字符串]
            char[] charDAPath = new char[256];
            Byte[] t_data = new Byte[256];
            Buffer.BlockCopy(t_getData, offset, t_data, 0, 256);
            // The reader decodes up to 256 characters from a 256-byte window. offset advances by
            // the bytes the stream actually consumed, which is 256 when every character takes one
            // byte.
            BinaryReader br = new BinaryReader(new MemoryStream(t_data));
            int t_offset = (int)br.BaseStream.Position;
            charDAPath = br.ReadChars(256);
            t_offset = (int)br.BaseStream.Position - t_offset;
            offset += t_offset;
            strNDAPath = new string(charDAPath);
            strNDAPath.Trim();
            // Removing every NUL turns the zero-padded fixed-size field into the plain path
            // string.
            strNDAPath = strNDAPath.Replace("\0", "");



            //@ 解析拥有的权限
            nLen = sizeof(ulong);
            IntPtr p_popedomlen = Marshal.AllocHGlobal(nLen);
            Marshal.Copy(t_getData, offset, p_popedomlen, nLen);
            // The permission code is read as an 8-byte unsigned value directly after the path
            // field.
            uPopedomCode = (ulong)Marshal.PtrToStructure(p_popedomlen, typeof(ulong));
            offset += nLen;
            Marshal.FreeHGlobal(p_popedomlen);


            //@ 量程单位  获取数量
            nLen = sizeof(int);
            int vecRangeCount = 0;
            IntPtr p_vecRangeCountLen = Marshal.AllocHGlobal(nLen);
            Marshal.Copy(t_getData, offset, p_vecRangeCountLen, nLen);
            vecRangeCount = (int)Marshal.PtrToStructure(p_vecRangeCountLen, typeof(int));
            offset += nLen;

            //@ 量程单位  传回工步中的量程类型序列
            List<uint> vecUnitlen = new List<uint>();
            // The loop stops at vecRangeCount or at the buffer end, whichever comes first, so a
            // large count cannot read past t_getData. The int-sized buffer is reused for the uint
            // values.
            for (int i = 0; i < vecRangeCount && offset + nLen <= t_getData.Length; i++)
            {
                Marshal.Copy(t_getData, offset, p_vecRangeCountLen, nLen);
                uint uint_var = (uint)Marshal.PtrToStructure(p_vecRangeCountLen, typeof(uint));
                offset += nLen;
                vecUnitlen.Add(uint_var);
            }
            Marshal.FreeHGlobal(p_vecRangeCountLen);

            // Units are applied only when exactly six values arrived. Each value is picked by its
            // ChlParamUnit index, so the writer's order must match that enum. Any other count
            // leaves mainForm.m_ParamUnit as it was; otherwise the modified copy is assigned back.
            if (vecUnitlen.Count() == 6)
            {
                ChlParamUnitVal sCurParamUnit = mainForm.m_ParamUnit;

                sCurParamUnit.VolUnit = (int)vecUnitlen[(int)ChlParamUnit.VolUnit];
                sCurParamUnit.CurUnit = (int)vecUnitlen[(int)ChlParamUnit.CurUnit];
                sCurParamUnit.CapUnit = (int)vecUnitlen[(int)ChlParamUnit.CapUnit];
                sCurParamUnit.IRUnit = (int)vecUnitlen[(int)ChlParamUnit.IRUnit];
                sCurParamUnit.PowerUnit = (int)vecUnitlen[(int)ChlParamUnit.PowerUnit];
                sCurParamUnit.EngUnit = (int)vecUnitlen[(int)ChlParamUnit.EngUnit];

                mainForm.m_ParamUnit = sCurParamUnit;
            }



            //@ SIM曲线  获取数量
            nLen = sizeof(int);
            int vecSimCount = 0;
            IntPtr p_SimCount = Marshal.AllocHGlobal(nLen);

            Marshal.Copy(t_getData, offset, p_SimCount, nLen);
            vecSimCount = (int)Marshal.PtrToStructure(p_SimCount, typeof(int));
            offset += nLen;

            //@ SIM曲线 获取数据
            m_nSimPotsCnt = 0;
            Array.Clear(m_fSIMData, 0, nMaxPointCnt);
            // The count is in bytes, so the loop reads count/4 four-byte floats, also bounded by
            // m_fSIMData's length and the buffer end. Example: 40 gives 10 points and
            // m_nSimPotsCnt of 10. The array was cleared first, so points left over from a longer
            // earlier curve are zero.
            for (int i = 0; i < vecSimCount / 4 && i < m_fSIMData.Length && offset + nLen <= t_getData.Length; i++)
            {
                Marshal.Copy(t_getData, offset, p_SimCount, nLen);
                Single single_var = (Single)Marshal.PtrToStructure(p_SimCount, typeof(Single));
                offset += nLen;
                m_fSIMData[i] = single_var;
                m_nSimPotsCnt++;
            }
            Marshal.FreeHGlobal(p_SimCount);


            // The units, possibly updated above, are passed to btn_SaveinitConf together with the
            // current device type, ranges and language.
            mainForm.btn_SaveinitConf(mainForm.m_initConf.TypeCnt.m_devType,
                                        mainForm.m_initConf.valChlRange.VolValue,
                                        mainForm.m_initConf.valChlRange.CurValue,
                                        mainForm.m_initConf.valLangType ,
                                        mainForm.m_ParamUnit);
            #endregion

            // Without edit permission, build-test mode is downgraded to read-only on both mainForm
            // and this control. m_bReadOnly then disables the test-info controls further down.
            if (!bEditStepPopedom() && mainForm.m_mode == (int)EnumBtTestMod.BuildTest)
            {
                mainForm.m_mode = (int)EnumBtTestMod.Readonly;
                mainForm.m_bReadOnly = true;
                m_bReadOnly = true;
            }

            #region [配置通道信息]
            // One Chl and one UNIT_INFO built from the decoded header replace the previous
            // contents of m_vcChl and m_vcUnitRng, so after this call exactly one channel is
            // loaded.
            Chl t_testChl = new Chl(0);
            t_testChl.m_btChlIDCol = m_getData.m_btChlIDCol;
            t_testChl.m_btChlIDRow = m_getData.m_btChlIDRow;
            t_testChl.m_btDevType = m_getData.m_btDevType;
            t_testChl.m_btChlIDAuxChlIndex = m_getData.m_btChlIDAuxChlIndex; 
            t_testChl.m_dwMidNuid = m_getData.m_dwMidNuid; 
            t_testChl.m_btUnitID = m_getData.m_btUnitID; 
            t_testChl.m_btPhyChlID = m_getData.m_btPhyChlID; 
            t_testChl.m_wDevId = m_getData.m_wDevId;
            t_testChl.m_dwUnitNuid = m_getData.m_dwUnitNuid; 
            m_vcChl.Clear();
            m_vcChl.Add(t_testChl);
            UNIT_INFO perUnitInfo = new UNIT_INFO();
            perUnitInfo.m_Range = m_getData.m_ChlRng;
            perUnitInfo.m_dwMidNuid =m_getData.m_dwMidNuid;
            perUnitInfo.m_dwUnitNuid = m_getData.m_dwUnitNuid;
            perUnitInfo.m_btUnitNo = m_getData.m_btUnitID;
            m_vcUnitRng.Clear();
            m_vcUnitRng.Add(perUnitInfo);


            // t_IncBind is used only as an argument to the channel table drawing below.
            INCBindInfo t_IncBind = new INCBindInfo();
            t_IncBind.m_dwINCNuid = m_getData.m_dwINCNuid;
            t_IncBind.m_btChamber_AreaId = m_getData.m_btChamber_AreaId;
            t_IncBind.m_btChamber_Index = m_getData.m_btChamber_Index;
            t_IncBind.m_btRes1 = m_getData.m_btRes1;
            t_IncBind.m_btRes2 = m_getData.m_btRes2;
            #endregion

            #region [配置工步数据]
            // nFocusStepID is set to -1 so that the step jump at the end happens only if a call in
            // this block assigns it a positive ID.
            nFocusStepID = -1; //@ 先归位
            m_barcode = m_getData.m_barcode;
            m_vcRTDATA = m_getData.m_RTDATAS;
                m_testInfo = m_getData.m_TestInfo;
                strDBCFileFullPath = new string(m_getData.m_StepTS.chDBCFileFullPath);
                bHasLoadDBCFile = false;
                bHasLoadDBCFile = true;
                
                strDBCPath = new string(m_getData.m_StepTS.m_StDBCFilePros.chDBCFilePath);
                mainForm.m_StDBCPros.m_StDBCPros = m_getData.m_StepTS.m_StDBCFilePros.m_StDBCPros;
                mainForm.m_StDBCPros.chDBCFilePath = m_getData.m_StepTS.m_StDBCFilePros.chDBCFilePath;
                mainForm.m_btDBCTransMode = mainForm.m_StDBCPros.m_StDBCPros.m_btTrafMode;
                fChgMaxVolt = m_getData.m_StepTS.m_DBTestInfoExpand.fChgMaxValue;
                // Old step and test-info data are cleared here, after the DBC and test fields
                // above are taken from m_getData and before the calls below rebuild the steps from
                // m_getData.m_StepTS.
                cleanAllStepCfg();
                cleanTestInfo();


                SortDBCVarFromLoad(m_getData.m_StepTS); //转换可移动变量列表数据
                CreateBuildTestFromData(m_getData.m_StepTS); //转换/BuildTest
                TransStepCndData(ref m_getData.m_StepTS); //转换步骤条件

                FileDataTInit(m_getData.m_StepTS); //通道表格填充  先填充工步中通道表格
                listDftStyleChlInfoCfg_DrawAllItems(m_getData.m_StepTS, m_getData.m_vcSlaveMap, m_getData.m_vcAuxBindList, t_IncBind);
                FreshPrtUnit();

                setTSubItemDftValue();
                SetTestInfoToGUI();//抓包到的数据作为默认工作参数
                listDftStyleStepTCfg_DrawAllItems(); //工步配置表  这一块会重置树形结构
                ClearComPosParam();
            #endregion

            #region [抓包后处理 控件的功能类型]
            // In read-only or reset-step state, binding and the test-info fields are disabled
            // after the data has been shown.
            if (m_bReadOnly || m_bResetStep)
            {
                btnBindStepFile.Enabled = false;
                itxtNominalCapacity.Enabled = false; //@ 测试信息-标称容量
                itxtActiveMaterial.Enabled = false;  //@ 测试信息-活性物质
                itxtStartStepIdx.Enabled = false;
                itxtBatteryModel.Enabled = false;
                itxtBatteryBatch.Enabled = false;
                itxtTestName.Enabled = false;
            }



            //@ 2017/02/23 关键步骤跳转
            if (m_dataAdv.Count > 0)
            {
                // A positive focus step ID is used only if it does not exceed the dwStepID of the
                // last m_dataAdv entry; otherwise no row is highlighted.
                if (nFocusStepID > 0)
                {
                    if ((nFocusStepID > 0 && nFocusStepID <= m_dataAdv[m_dataAdv.Count - 1].dwStepID))
                    {
                        int nStepLineNo = 0;
                        nStepLineNo = SearchStepLineNo(nFocusStepID);
                        setStepTPos(nStepLineNo);
                        m_currRow = nStepLineNo - 1;
                        if (m_currRow < m_dataAdv.Count && m_currRow >= 0 && listDftStyleStepCfg.Items.Count > m_currRow)
                        {
                            listDftStyleStepCfg.Items[m_currRow].UseItemStyleForSubItems = false;
                            for (int j = 0; j < listDftStyleStepCfg.Items[m_currRow].SubItems.Count; j++)
                            {
                                listDftStyleStepCfg.Items[m_currRow].SubItems[j].BackColor = m_clkTxtSelectColor;
                            }
                            listDftStyleStepCfg.Items[m_currRow].Selected = true;
                            listDftStyleStepCfg.Items[m_currRow].EnsureVisible();
                            listDftStyleStepCfg.Focus();
                        }
                        m_lastRow = m_currRow;
                    }
                }
                //@ 2017/05/28 当无关键跳转 但有起始工步则跳转到起始工步
                else
                {
                    // Without a focus step, the test's start step is highlighted in the same way,
                    // except that the row is not scrolled into view.
                    if ((m_testInfo.dwStartFirstStepID > 0 && m_testInfo.dwStartFirstStepID <= m_dataAdv[m_dataAdv.Count - 1].dwStepID))
                    {
                        int nStepLineNo = 0;
                        nStepLineNo = SearchStepLineNo((int)(m_testInfo.dwStartFirstStepID));
                        setStepTPos(nStepLineNo);
                        m_currRow = nStepLineNo - 1;
                        if (m_currRow < m_dataAdv.Count && m_currRow >= 0 && listDftStyleStepCfg.Items.Count > m_currRow)
                        {
                            listDftStyleStepCfg.Items[m_currRow].UseItemStyleForSubItems = false;
                            for (int j = 0; j < listDftStyleStepCfg.Items[m_currRow].SubItems.Count; j++)
                            {
                                listDftStyleStepCfg.Items[m_currRow].SubItems[j].BackColor = m_clkTxtSelectColor;
                            }
                            listDftStyleStepCfg.Items[m_currRow].Selected = true;
                            listDftStyleStepCfg.Focus();
                        }
                        m_lastRow = m_currRow;
                    }
                }
            }


            #endregion

            return true;
        }

        /// <summary>
        /// Reads several records from a mapping of up to 32 MB: a 4-byte count N, then N
        /// DeviceInfo, N TestInfo, N StepInfoTS, N TestAssitData and N SIMBuf records, stored one
        /// group after another. Each Decode returns the bytes it consumed, and a 0 from any of them
        /// makes the whole method return false.
        /// </summary>
        public bool getShareMemoryFromDA()
        {
            string errstr = "";
            int offset = 0;
            int nMaxLen = 32 * 1024 * 1024;//@32MB 由IDC提供
            int nSubMaxLen = 65536;
            Byte[]  t_getData = new Byte[nMaxLen];
            Byte[] t_getDataSub = new Byte[65536];

            // If the named mapping does not exist, both handles are zero. The decoding block is
            // then skipped and the zero offset makes the method return false.
            IntPtr hm = mainWindow.OpenFileMapping((uint)mainWindow.FileMapAccess.FileMapRead, 0, mainForm.m_mapName);
            IntPtr lpData = mainWindow.MapViewOfFile(hm, mainWindow.FileMapAccess.FileMapRead, 0, 0, 0);

            if (IntPtr.Zero != lpData)
            {
                // Exactly nMaxLen bytes are copied, so the mapping must be at least 32 MB. The
                // view and the handle are released right after the copy.
                Marshal.Copy(lpData, t_getData, 0, nMaxLen);
                UnmapSharedView(lpData);
                mainWindow.CloseHandle(hm);
                int val = nSubMaxLen;
                nMoveCnt = 0;
                //@前4个字节为文件个数
                nMoveCnt = BitConverter.ToInt32(t_getData, 0);
                offset += 4;
                // Four of the record lists are emptied so they hold only the records from this
                // read.
                m_vcDADevInfo.Clear();
                m_vcDATestInfo.Clear();
                m_vcDAStepInfoT.Clear();
                m_vcTestAssitInfo.Clear();

                for (int i = 0; i < nMoveCnt; i++)
                {
                    DeviceInfo device = new DeviceInfo();
                    Array.Clear(t_getDataSub, 0, nSubMaxLen);

                    // Device, test and assist records are decoded from a 64 KB scratch buffer that
                    // is cleared first, so no bytes remain from the previous record. Near the end
                    // of the data only the bytes left up to nMaxLen are copied.
                    if (nSubMaxLen < (nMaxLen - offset))
                    {
                        Buffer.BlockCopy(t_getData, offset, t_getDataSub, 0, nSubMaxLen);
                    }
                    else
                    {
                        Buffer.BlockCopy(t_getData, offset, t_getDataSub, 0, (nMaxLen - offset));
                    }
                    val = device.Decode(t_getDataSub, nMaxLen - offset, ref errstr);
                    if (0 == val)
                    {
                        errstr = "m_ChlRng" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + errstr;
                        return false;
                    }
                    offset += val;
                    m_vcDADevInfo.Add(device);
                }


                for (int i = 0; i < nMoveCnt; i++)
                {
                    TestInfo testInfo = new TestInfo();
                    Array.Clear(t_getDataSub, 0, nSubMaxLen);
                    if (nSubMaxLen < (nMaxLen - offset))
                    {
                        Buffer.BlockCopy(t_getData, offset, t_getDataSub, 0, nSubMaxLen);
                    }
                    else
                    {
                        Buffer.BlockCopy(t_getData, offset, t_getDataSub, 0, (nMaxLen - offset));
                    }
                    BinaryReader br = new BinaryReader(new MemoryStream(t_getDataSub));
                    val = testInfo.Decode(br, ref errstr);
                    if (0 == val)
                    {
                        errstr = "testInfo" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + errstr;
                        return false;
                    }
                    offset += val;
                    m_vcDATestInfo.Add(testInfo);
                }

                for (int i = 0; i < nMoveCnt; i++)
                {
                    StepInfoTS stepInfo = new StepInfoTS(0);
                    // Step info and SIM records are not limited to 64 KB. Each gets a new array
                    // holding everything from offset to the end of the 32 MB copy.
                    Byte[] t_getDataNoLimitLen = new Byte[nMaxLen - offset];
                    Array.Clear(t_getDataNoLimitLen, 0, nMaxLen - offset);
                    Buffer.BlockCopy(t_getData, offset, t_getDataNoLimitLen, 0, nMaxLen - offset);

                    BinaryReader br = new BinaryReader(new MemoryStream(t_getDataNoLimitLen));
                    val = stepInfo.Decode(br, ref errstr);
                    if (0 == val)
                    {
                        errstr = "stepInfo" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + errstr;
                        return false;
                    }
                    offset += val;
                    m_vcDAStepInfoT.Add(stepInfo);
                }

                for (int i = 0; i < nMoveCnt; i++)
                {
                    TestAssitData testAssitData = new TestAssitData();
                    Array.Clear(t_getDataSub, 0, nSubMaxLen);
                    if (nSubMaxLen < (nMaxLen - offset))
                    {
                        Buffer.BlockCopy(t_getData, offset, t_getDataSub, 0, nSubMaxLen);
                    }
                    else
                    {
                        Buffer.BlockCopy(t_getData, offset, t_getDataSub, 0, (nMaxLen - offset));
                    }
                    BinaryReader br = new BinaryReader(new MemoryStream(t_getDataSub));
                    val = testAssitData.Decode(br, ref errstr);
                    if (0 == val)
                    {
                        errstr = "testAssitInfo" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + errstr;
                        return false;
                    }
                    offset += val;
                    m_vcTestAssitInfo.Add(testAssitData);
                }

                for (int i = 0; i < nMoveCnt; i++)
                {
                    SIMBuf simBuf = new SIMBuf();
                    Byte[] t_getDataNoLimitLen = new Byte[nMaxLen - offset];
                    Array.Clear(t_getDataNoLimitLen, 0, nMaxLen - offset);
                    Buffer.BlockCopy(t_getData, offset, t_getDataNoLimitLen, 0, nMaxLen - offset);

                    BinaryReader br = new BinaryReader(new MemoryStream(t_getDataNoLimitLen));
                    val = simBuf.Decode(br, ref errstr);
                    if (0 == val)
                    {
                        errstr = "SIMBuf" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + errstr;
                        return false;
                    }
                    offset += val;
                    m_vcSIMDesSt.Add(simBuf);
                }
            }
            if (0 == offset)
            {
                mainWindow.CloseHandle(hm);
                return false;
            }

            // Here the downgrade to read-only applies when m_mode is 1 and edit permission is
            // missing.
            if (!bEditStepPopedom() && 1 == mainForm.m_mode)
            {
                mainForm.m_mode = (int)EnumBtTestMod.Readonly;
                mainForm.m_bReadOnly = true;
                m_bReadOnly = true;
            }

            // With one record or none, the selector is hidden and ChangeMove(0) is called. With
            // more, each item gets the prefix plus a 1-based number and the last one is selected.
            // Example: 3 records give three items with SelectedIndex 2.
            if (nMoveCnt <= 1)
            {
                cmbMove.Visible = false;
                ChangeMove(0);
            }
            else
            {
                cmbMove.Visible = true;
                cmbMove.Items.Clear();
                string strpre = multLangMng.GetLangStr(EnumLangID.Include_Log_HIS_CONTINUE);
                for (int i = 0; i < nMoveCnt; i++)
                {
                    string str = strpre + (i + 1).ToString();
                    cmbMove.Items.Add(str);
                }
                cmbMove.SelectedIndex = (cmbMove.Items.Count - 1);
            }

            return true;
        }
        #endregion
    }
}
