/*
 * Implements the step grid's keyboard shortcuts and multi-row selection, the buttons that spread
 * one step's parameters to other steps, DBC binding into the recorded-data list, and mouse clicks
 * on the DBC and step file lists. KeyDown and KeyUp keep m_bCtrl and m_bShift in step with the
 * modifier keys, and bCopyCtrlRows reads them to decide whether arrow movement adds to or replaces
 * the set of selected steps in m_vcRowCtrl. The two list MouseUp handlers turn a click into a row
 * index, check reset state and permissions, and offer to save unsaved edits before they load the
 * chosen file and move the row highlight. CheckEditSave and the step-list handler share one save
 * sequence: validate, move the old file aside, write, then delete the moved copy.
 */
namespace PridaLix
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Adds the step at nCurrRow to m_vcRowCtrl, or toggles it, and keeps the list sorted
        /// ascending. Each entry is the first grid row of a step, not the row that was clicked.
        /// Returns false only for the last row of m_dataAdv or a later one. Without Ctrl or Shift
        /// the list is cleared first, so the step is always added and ends up as the only
        /// selection.
        /// </summary>
        private bool bCopyCtrlRows(int nCurrRow)
        {
            // The clear comes before the range check, so even a rejected row drops the earlier
            // selection when no modifier is held.
            if (!m_bCtrl && !m_bShift)
            {
                Console.WriteLine("清理RowCtrl");
                m_vcRowCtrl.Clear();
            }
            // The last row of m_dataAdv is refused along with any index past it, so calls for it
            // return false and leave the list alone.
            if (nCurrRow >= (m_dataAdv.Count - 1))
            {
                return false;
            }
            int nStepID = m_dataAdv[nCurrRow].dwStepID;
            int nStep = nCurrRow;
            EnumStepType curType = m_dataAdv[nCurrRow].dwStepType;
            bool bFindStep = false;

            // Only non-condition steps can be toggled off. A stCondition or stConditionAdd row
            // that is already listed stays listed.
            if (!((curType == EnumStepType.stCondition) || (curType == EnumStepType.stConditionAdd)))
            {
                bFindStep = true;
            }
            // Rows of one step are assumed to be contiguous and to share dwStepID, so this walks
            // back to the step's first row. Example: rows 3, 4 and 5 have ID 7 and nCurrRow is 5,
            // so nStep goes 5 → 4 → 3 and stops because row 2 has another ID.
            while (nStep > 0)
            {
                if (m_dataAdv[nStep - 1].dwStepID != nStepID)
                {
                    break;
                }
                else
                {
                    nStep -= 1;
                }
            }
            int nStepMain = nStep;
            bool bHasSelect = false;
            // A match marks the step as already selected, and for non-condition types it is
            // removed, which makes repeated calls for the same step toggle it.
            for (int i = 0; i < m_vcRowCtrl.Count(); ++i)
            {
                if (nStepMain == m_vcRowCtrl[i])//有则删除
                {
                    bHasSelect = true;
                    if(bFindStep)
                    {
                        m_vcRowCtrl.RemoveAt(i);    
                    }
                }
            }
            // A step that was not listed is appended at the end. The sort below moves it to its
            // ordered place.
            if (!bHasSelect)//无则添加
            {
                m_vcRowCtrl.Add(nStepMain);
            }
            //添加顺序重排
            int nCount = m_vcRowCtrl.Count();
            int nTemp = -1;
            // Each outer pass swaps the largest value of indexes 0..i into slot i, giving
            // ascending order. Example: [8,2,5] with i=2 swaps 5 and 8 → [5,2,8], then i=1 swaps 2
            // and 5 → [2,5,8].
            for (int i = nCount - 1; i >= 1; --i)
            {
                for (int j = i - 1; j >= 0; --j)
                {
                    if (m_vcRowCtrl[i] < m_vcRowCtrl[j])
                    {
                        nTemp = m_vcRowCtrl[j];
                        m_vcRowCtrl[j] = m_vcRowCtrl[i];
                        m_vcRowCtrl[i] = nTemp;
                    }
                }
            }
            // The true result only says the row was in range, not whether the step was added or
            // removed.
            return true;
        }
        /// <summary>
        /// Right-click form of bCopyCtrlRows. It uses the same step-start walk and the same
        /// ascending sort, but it never removes an entry. A step that is already selected leaves
        /// the whole selection untouched, so right-clicking inside a multi-selection keeps it
        /// whole.
        /// </summary>
        private bool bRightCopyCtrlRows(int nCurrRow)
        {
            // The range check runs before any clearing here, so an out-of-range row changes
            // nothing.
            if (nCurrRow >= (m_dataAdv.Count - 1))
            {
                return false;
            }
            int nStepID = m_dataAdv[nCurrRow].dwStepID;
            int nStep = nCurrRow;
            while (nStep > 0)
            {
                if (m_dataAdv[nStep - 1].dwStepID != nStepID)
                {
                    break;
                }
                else
                {
                    nStep -= 1;
                }
            }

            int nStepMain = nStep;
            bool bHasSelect = false;
            // This loop only records whether the step's first row is present; unlike the
            // left-click path it deletes nothing.
            for (int i = 0; i < m_vcRowCtrl.Count(); ++i)
            {
                if (nStepMain == m_vcRowCtrl[i])//有
                {
                    bHasSelect = true;
                }
            }
            // The list is cleared only when the step is not already selected and no modifier is
            // held, and the step is then added as the single selection.
            if ((!bHasSelect) && !m_bCtrl && !m_bShift)
            {
                Console.WriteLine("右键清理RowCtrl");
                m_vcRowCtrl.Clear();
            }
            if (!bHasSelect)//无则添加
            {
                m_vcRowCtrl.Add(nStepMain);
            }
            //添加顺序重排
            int nCount = m_vcRowCtrl.Count();
            int nTemp = -1;
            // The same ascending exchange sort as in bCopyCtrlRows, so m_vcRowCtrl stays ordered
            // whichever path changed it.
            for (int i = nCount - 1; i >= 1; --i)
            {
                for (int j = i - 1; j >= 0; --j)
                {
                    if (m_vcRowCtrl[i] < m_vcRowCtrl[j])
                    {
                        nTemp = m_vcRowCtrl[j];
                        m_vcRowCtrl[j] = m_vcRowCtrl[i];
                        m_vcRowCtrl[i] = nTemp;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Tracks the modifier keys, then maps shortcuts to the menu handlers and moves the current
        /// row with the arrow keys. The modifier flags are updated before the early returns, so
        /// they stay correct even with no current row or in read-only mode.
        /// </summary>
        private void listDftStyleStepCfg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                m_bCtrl = true;
            }
            // While Shift is down, each KeyDown records the current row as nShiftFirstRow. KeyUp
            // resets it to -1.
            if (e.Shift)
            {
                m_bShift = true;
                if (m_currRow >= 0)
                {
                    nShiftFirstRow = m_currRow;
                }
            }
            // Commands and arrow movement need a current row. The handlers below that set
            // m_currRow to -1 therefore stop further key commands until some other code selects a
            // row again.
            if (m_currRow < 0)
            {
                return;
            }
            if (m_bReadOnly)
            {
                return;
            }

            if (e.KeyCode == Keys.C)
            {
                // m_bCtrl is cleared after the command. It is set again on the next KeyDown as
                // long as Ctrl is still held, because e.Control is checked first.
                if (m_bCtrl)
                {
                    CopyStep();
                    m_bCtrl = false;
                    return;
                }
            }
            else if (e.KeyCode == Keys.X)//剪贴
            {
                if (m_bCtrl)
                {
                    CutStep();
                    m_bCtrl = false;
                    return;
                }
            }
            else if (e.KeyCode == Keys.V)//粘贴
            {
                if (m_bCtrl)
                {
                    this.menuItemPaste_Click(null, null);
                    // After paste, delete and clean the current row is reset to -1, so the next
                    // keys return early until a row is chosen again.
                    m_currRow = -1;
                    return;
                }
            }
            else if (e.KeyCode == Keys.D)//删除
            {
                if (m_bCtrl)
                {
                    this.menuItemDelRow_Click(null, null);
                    m_currRow = -1;
                    return;
                }
            }
            else if (e.KeyCode == Keys.I)//I插入
            {
                if (m_bCtrl)
                {
                    this.menuItemInsertStep_Click(null, null);
                    return;
                }
            }
            else if (e.KeyCode == Keys.Delete)//delete删除 
            {
                // Delete and Insert run their menu actions without Ctrl, unlike the letter
                // shortcuts.
                this.menuItemDelRow_Click(null, null);
                m_currRow = -1;
                return;
            }
            else if (e.KeyCode == Keys.Insert)
            {
                this.menuItemInsertStep_Click(null, null);
                return;
            }
            else if (e.KeyCode == Keys.Q)//删除无用步骤
            {
                if (m_bCtrl)
                {
                    this.menuItemCleanSteps_Click(null, null);
                    m_currRow = -1;
                    return;
                }
            }
            else if (e.KeyCode == Keys.K)//检查步骤
            {
                if (m_bCtrl)
                {
                    this.menuItemCheckSteps_Click(null, null);
                    return;
                }
            }
            else if (e.KeyCode == Keys.Up)//↑
            {
                // Moves up only when a row above exists inside m_dataAdv. It then updates the
                // multi-selection and the step detail view, and deselects the row that was left
                // unless Ctrl is held.
                int nMainRow = -1;
                
                    if (m_currRow > 0 && m_currRow <= (m_dataAdv.Count - 1))
                    {
                        if (m_currRow - 1 < listDftStyleStepCfg.Items.Count)
                        {
                            listDftStyleStepCfg.Items[m_currRow - 1].Selected = true;
                        }
                        // bCopyCtrlRows reads m_bCtrl and m_bShift: plain arrows replace the
                        // selection with this step, while Ctrl or Shift adds or toggles it.
                        m_currRow--;
                        bCopyCtrlRows(m_currRow);
                        listDftStyleStepCfg.Items[m_currRow].EnsureVisible();
                    }
                    // The dwStepID of the row is turned into the step's main line number by
                    // SearchStepLineNo, and setStepTPos shows that step.
                    if ((m_currRow >= 0) && (m_currRow <= (m_dataAdv.Count - 1)))
                    {
                        nMainRow = m_dataAdv[m_currRow].dwStepID;
                        nMainRow = SearchStepLineNo(nMainRow);
                        setStepTPos(nMainRow);
                    }
                    // With Ctrl held the old row stays selected, which lets the arrow keys extend
                    // the list-view selection.
                    if ((m_lastRow >= 0) && (m_lastRow != m_currRow) && (m_lastRow < listDftStyleStepCfg.Items.Count) && (!m_bCtrl))
                    {
                        listDftStyleStepCfg.Items[m_lastRow].Selected = false;

                    }
                    m_lastRow = m_currRow;

                    return;
                
            }
            else if (e.KeyCode == Keys.Down)//↓
            {
                int nMainRow = -1;
                
                    // Moves down only when m_currRow + 1 is still inside m_dataAdv. m_currRow is
                    // known to be non-negative because of the early return above.
                    if ((m_currRow >= 0) && ((m_currRow + 1) <= (m_dataAdv.Count - 1)))
                    {
                        if (m_currRow + 1 < listDftStyleStepCfg.Items.Count)
                        {
                            listDftStyleStepCfg.Items[m_currRow + 1].Selected = true;
                        }
                        m_currRow++;
                        bCopyCtrlRows(m_currRow);
                        listDftStyleStepCfg.Items[m_currRow].EnsureVisible();
                    }
                    // Unlike the Up branch this has no lower bound, which is enough because
                    // m_currRow is at least 0 at this point.
                    if (m_currRow <= (m_dataAdv.Count - 1))
                    {
                        nMainRow = m_dataAdv[m_currRow].dwStepID;
                        nMainRow = SearchStepLineNo(nMainRow);
                        setStepTPos(nMainRow);
                    }
                    if ((m_lastRow >= 0) && (m_lastRow != m_currRow) && m_lastRow < listDftStyleStepCfg.Items.Count && (!m_bCtrl))
                    {
                        listDftStyleStepCfg.Items[m_lastRow].Selected = false;
                    }
                    m_lastRow = m_currRow;
                    return;
                
            }
            else if (!e.Control)
            {
                // Any other key pressed without Ctrl clears a stale Ctrl flag. Keys handled by an
                // earlier branch never get here.
                m_bCtrl = false;
            }
        }

        /// <summary>
        /// Applies the current step's print parameters to every step in m_stepTCfg except BaseEnd,
        /// Stop, Condition and ConditionAdd steps, the current step included. For each such step,
        /// CopyStepPrtParam is called on the current step's entry with that step's entry passed by
        /// ref.
        /// </summary>
        private void btnPrtParamToAll_Click(object sender, EventArgs e)
        {
            int nStepID = -1;
            int nMainRow = -1, i;

            if ((m_currRow < 0) || (m_dataAdv.Count <= 0))
            {
                return;
            }
            // Marks the step file as edited. listStepFileList_MouseUp reads this flag to offer a
            // save before another file is loaded.
            m_bStepFileEdit = true;

            nStepID = m_dataAdv[m_currRow].dwStepID;
            nMainRow = SearchStepLineNo(nStepID);
            m_currMainRow = nMainRow;
            StepInfoT curStepInfo = new StepInfoT();
            // The line number from SearchStepLineNo is used minus one as an index into m_stepTCfg
            // and m_dataAdv.
            curStepInfo = m_stepTCfg[m_currMainRow - 1];
            ITEM_VALUE_SINGLE curStepData = new ITEM_VALUE_SINGLE();
            curStepData = m_dataAdv[m_currMainRow - 1];

            for (i = 0; i < m_stepTCfg.Count; i++)
            {
                if ((m_stepTCfg[i].btStepType != EnumStepType.stBaseEnd) &&
                    (m_stepTCfg[i].btStepType != EnumStepType.stStop) &&
                     (m_stepTCfg[i].btStepType != EnumStepType.stCondition) &&
                      (m_stepTCfg[i].btStepType != EnumStepType.stConditionAdd))
                {
                    StepInfoT stepInfo = m_stepTCfg[i];
                    curStepInfo.CopyStepPrtParam(ref stepInfo);
                }
            }
        }
        //同类型
        private void btnParamToStepType_Click(object sender, EventArgs e)
        {
            // Like btnPrtParamToAll_Click, but the copy goes only to steps whose btStepType equals
            // the current step's type, the current step included, and no type is excluded.
            int nStepID = -1;
            int nMainRow = -1, i;

            if ((m_currRow < 0) || (m_dataAdv.Count <= 0))
            {
                return;
            }
            m_bStepFileEdit = true;

            nStepID = m_dataAdv[m_currRow].dwStepID;
            nMainRow = SearchStepLineNo(nStepID);
            m_currMainRow = nMainRow;
            StepInfoT curStepInfo = new StepInfoT();
            curStepInfo = m_stepTCfg[m_currMainRow - 1];
            ITEM_VALUE_SINGLE curStepData = new ITEM_VALUE_SINGLE();
            curStepData = m_dataAdv[m_currMainRow - 1];

            for (i = 0; i < m_stepTCfg.Count; i++)
            {
                if (curStepInfo.btStepType == m_stepTCfg[i].btStepType)
                {
                    StepInfoT stepInfo = m_stepTCfg[i];
                    curStepInfo.CopyStepPrtParam(ref stepInfo);
                }
            }
        }

        //绑定解绑数据片段
        private void btnBindStepFile_Click(object sender, EventArgs e)
        {
            // Works only while tab 2 is shown and winLastForm is the DBC management window. The
            // click toggles binding: the first click turns the DBC window's message sub-packs into
            // recorded-data entries, and the next click unbinds. After either one, the DBC file
            // state is copied back into this control and mainForm.
            if (tabControlMain.SelectedIndex == 2)
            {
                winFormManageDBC tmpWin = (winFormManageDBC)winLastForm;
                DBCFilePros stDBCpros = new DBCFilePros();

                // With no watched variables nothing is bound or unbound, and a message is shown
                // instead.
                if (tmpWin.GetWatchCount() > 0)
                {
                    {
                        if (mRecordDataStSM.m_vcRecordDataSt.Count() >= 1)
                        {
                            // Every entry with btDataSrc 2 is removed before both bind and unbind.
                            // Unbinding therefore drops them, and rebinding rebuilds them without
                            // duplicates. The loop runs backwards so RemoveAt does not shift
                            // entries that are still to be checked.
                            for (int i = mRecordDataStSM.m_vcRecordDataSt.Count() - 1; i >= 0; --i)
                            {
                                if (mRecordDataStSM.m_vcRecordDataSt[i].btDataSrc == 2)
                                {
                                    mRecordDataStSM.m_vcRecordDataSt.RemoveAt(i);
                                }
                            }
                        }
                    }
                    // Bind path: the DBC window's message pack set becomes mainForm's, and one
                    // recorded-data entry is added for each sub-pack of each add-set. Example: two
                    // add-sets holding 3 and 1 sub-packs give 4 entries.
                    if (!tmpWin.m_bBindMode)//没有绑定，设置绑定，创建bu-set
                    {
                        m_bCurIsSession = true;
                        tmpWin.BindToStepFile();
                        {
                            mainForm.m_MsgSubPackTAddS = tmpWin.m_MsgPackAddS;
                            {
                                if (mainForm.m_MsgSubPackTAddS.m_vcMsgSubPackTAdds.Count() > 0)
                                {
                                    MsgSubPackTAddS tmps = mainForm.m_MsgSubPackTAddS;
                                    for (int j = 0; j < tmps.m_vcMsgSubPackTAdds.Count(); ++j)
                                    {
                                        for (int k = 0; k < tmps.m_vcMsgSubPackTAdds[j].m_vcMsgSubPackT.Count(); ++k)
                                        {
                                            // Each entry has variable ID 0, data source 2 and
                                            // export flag 0, and takes its name from the
                                            // sub-pack's character array.
                                            RecordDataSt stTemp = new RecordDataSt();
                                            stTemp.dwVarID = System.Convert.ToUInt32(0);
                                            stTemp.btDataSrc = System.Convert.ToByte(2);//watchvar类型
                                            stTemp.btToExport = System.Convert.ToByte(0);
                                            String strTmp = new String(tmps.m_vcMsgSubPackTAdds[j].m_vcMsgSubPackT[k].m_vcchName);
                                            stTemp.m_vcchName = strTmp.ToArray();
                                            mRecordDataStSM.AddRecordDataSt(stTemp);
                                        }
                                    }
                                }
                            }
                        }

                        btnBindStepFile.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_UnBindStepFile);
                    }
                    else//解除绑定
                    {
                        // Unbind calls the same BindToStepFile as the bind path and then empties
                        // mainForm's bus and message sub-pack lists.
                        tmpWin.BindToStepFile();
                        mainForm.m_BusSubPackTS.m_vcMsgSubPackT.Clear();
                        mainForm.m_MsgSubPackTAddS.m_vcMsgSubPackTAdds.Clear();
                        btnBindStepFile.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BindStepFile);
                    }
                    // Both paths mark the step file as edited and copy the DBC load flag, transfer
                    // mode, paths and properties from the DBC window. The stored DBC path is the
                    // short path, not the full one.
                    m_bStepFileEdit = true;
                    bHasLoadDBCFile = tmpWin.bHasLoadDBCFile;
                    mainForm.m_btDBCTransMode = tmpWin.m_btsmbusdbcMode;
                    strDBCPath = tmpWin.strDBCPath;
                    strDBCFileFullPath = tmpWin.strDBCFullPath;
                    stDBCpros = tmpWin.m_StDBCPros;
                    mainForm.m_StDBCPros = stDBCpros;
                    mainForm.m_StDBCPros.chDBCFilePath = strDBCPath.ToArray();
                    // The DBC file list is refreshed only when the DBC window still has message
                    // add-sets.
                    if (tmpWin.m_MsgPackAddS.m_vcMsgSubPackTAdds.Count() > 0)
                    {
                        listView_DBCFileListFresh(true);
                    }
                    tmpWin.FresshDBCVarSession();
                }
                else
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_RecordSetWatchDBCVar));
                }
            }
        }
        /// <summary>
        /// Returns true when the last backslash-separated part of the path equals strSessionPath,
        /// compared case-sensitively. Empty parts are dropped, so "a\\b\\" gives "b". Forward
        /// slashes are not separators.
        /// </summary>
        private bool bFileFullPathIsSessionFile(string strFilePath)
        {
            string[] fullName1 = strFilePath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            string strFileName = "";
            int namelenth = fullName1.Length;
            if (namelenth > 0)
            {
                strFileName = fullName1[namelenth - 1];
            }
            if (strFileName.Equals(strSessionPath))
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Turns a mouse-up on the DBC file list into a row index, then checks reset state and
        /// permissions. On tab 2 it loads the chosen .dbc file or switches to the session entry,
        /// after offering to save unsaved DBC edits. The row highlight then moves from the last row
        /// to the chosen one.
        /// </summary>
        private void listView_DBCFileList_MouseUp(object sender, MouseEventArgs e)
        {
            // The first scroll value is added to the click's X. The second is scaled by
            // NEW_COL_SET_VALUE and added to Y only in the manual height fallback below.
            int scrollx = mainWindow.GetScrollPos(listView_DBCFileList.Handle, 0);
            int scrolly = mainWindow.GetScrollPos(listView_DBCFileList.Handle, 1);
            int x1 = e.X + scrollx;
            int y1 = e.Y;
            Point pt = new Point(x1, y1);
            m_MouseButton = e.Button;
            int nField = -1;
            //定位鼠标实际光标位置
            ListViewItem pCurCell = listView_DBCFileList.HitTest(pt).Item;
            if (null != pCurCell)
            {
                nField = listView_DBCFileList.Items.IndexOf(pCurCell);
            }
            else
            {
                // A click right of the item text misses the hit test, so it is tried again near
                // the left edge at the same height.
                Point pt2 = new Point(5, y1);
                pCurCell = listView_DBCFileList.HitTest(pt2).Item;
                if (null != pCurCell)
                {
                    nField = listView_DBCFileList.Items.IndexOf(pCurCell);
                }
                else
                {
                    // As a last resort the item heights are added up from the top until the total
                    // passes the adjusted Y. Example: heights of 20 and a Y of 45 give totals 20,
                    // 40, 60, so index 2.
                    y1 = e.Y + scrolly * ucDefaultStepStyleWindow.NEW_COL_SET_VALUE;
                    ListView lvm = (ListView)sender;

                    int nTopHeight = 0;

                    // With an empty grid the index becomes 0, and the project-list check below
                    // rejects it when that list is empty as well.
                    if (0 == listView_DBCFileList.Items.Count)
                    {
                        nField = 0;
                    }
                    else
                    {
                        int i = 0;
                        int nCurrentHeight = nTopHeight;

                        for (; i < listView_DBCFileList.Items.Count; i++)
                        {
                            nCurrentHeight += listView_DBCFileList.Items[i].ImageList.ImageSize.Height;
                            if (nCurrentHeight > y1)
                                break;
                        }
                        // A point below the last item picks nothing and the click is ignored.
                        if (i >= listView_DBCFileList.Items.Count)
                            return;
                        nField = i;
                    }
                }
            }
            // The index must also be valid in m_listDBCFileInProject, which is read with it below.
            if (nField >= m_listDBCFileInProject.Count)
            {
                return;
            }
            if (m_bResetStep)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ResetStepNotAllowChange));
                return;
            }

            // Permission is checked only outside BuildTest mode or when m_bGetBTSCPopedomCode is
            // set.
            if ((mainForm.m_eShowMode != EnumShowMode.eShowMode_BuildTest) || (m_bGetBTSCPopedomCode))
            {
                if (!bLoadStepFilePopedom())
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));
                    return;
                }
            }

            if (tabControlMain.SelectedIndex == 2)
            {
                winFormManageDBC tmpWin = (winFormManageDBC)winLastForm;
                string strDBCFileSel = m_listDBCFileInProject[nField];
                string strDBCValVarInInfo = "";
                // The session entry is reached only by the else-if below, that is when the
                // selected path is empty or not on disk. An existing file whose name equals
                // strSessionPath takes this branch instead.
                if (("" != strDBCFileSel) && File.Exists(strDBCFileSel))
                {
                    if (strDBCFileSel.EndsWith(".dbc"))
                    {
                        // Unsaved DBC edits prompt Yes, No or Cancel. Yes saves and stops if the
                        // save fails, No loads without saving, and Cancel keeps the current file.
                        // The session and non-session prompts differ only in their text.
                        if (tmpWin.m_bDBCFileEdit)
                        {
                            if (!m_bCurIsSession)
                            {
                                DialogResult result = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DBCFileHasEdited), "", MessageBoxButtons.YesNoCancel);
                                if (result == DialogResult.Yes)
                                {
                                    string dbcPath1 = "";
                                    dbcPath1 = getRootProjectPath();
                                    byte SaveType = (byte)1;
                                    bool bDbcSucessed = false;
                                    // The temporary DBC path is passed to the save only when it
                                    // ends in ".dbc". Otherwise an empty path is passed.
                                    if (tmpWin.strDBCPathTmp.EndsWith(".dbc"))
                                    {
                                        bDbcSucessed = tmpWin.SaveDBCFile((byte)SaveType, true, tmpWin.strDBCPathTmp, dbcPath1, ref strDBCValVarInInfo);
                                    }
                                    else
                                    {
                                        bDbcSucessed = tmpWin.SaveDBCFile((byte)SaveType, true, "", dbcPath1, ref strDBCValVarInInfo);
                                    }
                                    if (!bDbcSucessed)
                                    {
                                        return;
                                    }
                                }
                                else if (result == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                            else
                            {
                                DialogResult sessionresult = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DBCSessionEditedSaveFile), "", MessageBoxButtons.YesNoCancel);
                                if (sessionresult == DialogResult.Yes)
                                {
                                    string dbcPath1 = "";
                                    dbcPath1 = getRootProjectPath();
                                    bool bDbcSucessed = false;
                                    if (tmpWin.strDBCPathTmp.EndsWith(".dbc"))
                                    {
                                        bDbcSucessed = tmpWin.SaveDBCFile(1, true, tmpWin.strDBCPathTmp, dbcPath1, ref strDBCValVarInInfo);
                                    }
                                    else
                                    {
                                        bDbcSucessed = tmpWin.SaveDBCFile(1, true, "", dbcPath1, ref strDBCValVarInInfo);
                                    }
                                    if (!bDbcSucessed)
                                    {
                                        return;
                                    }
                                }
                                else if (sessionresult == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }
                        // The list is refreshed before the load. The row found below is the first
                        // entry equal to the chosen path, which is nField unless the path is
                        // listed twice.
                        listView_DBCFileListFresh(true);
                        tmpWin.LoadDBCFile(strDBCFileSel);
                        m_bCurIsSession = false;
                        if (strDBCFileSel.Length > 0 && m_listDBCFileInProject.Contains(strDBCFileSel))
                        {
                            for (int i = 0; i < m_listDBCFileInProject.Count; i++)
                            {
                                if (strDBCFileSel.Equals(m_listDBCFileInProject[i]))
                                {
                                    m_nDBCFileListCurrRow = i;
                                    break;
                                }
                            }
                        }
                        // A freshly loaded file starts unbound, so the button offers binding.
                        tmpWin.m_bBindMode = false;//显示绑定数据片段按钮

                        {
                            //绑定选中的文件选中
                            listView_DBCFileList.Items[m_nDBCFileListCurrRow].BackColor = this.m_clkRowBackColor;
                            //绑定类型
                            btnBindStepFile.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BindStepFile);
                            //去掉行选中
                            if ((m_nDBCFileListLastRow >= 0) && (m_nDBCFileListLastRow != m_nDBCFileListCurrRow)
                                && ((m_nDBCFileListLastRow) < listView_DBCFileList.Items.Count) && (m_nDBCFileListLastRow < m_listDBCFileInProject.Count))
                            {
                                // The previously chosen row gets its default colour back, except
                                // when it is the session entry.
                                string currDBCFileSel = m_listDBCFileInProject[m_nDBCFileListLastRow];
                                if (!bFileFullPathIsSessionFile(currDBCFileSel))
                                {
                                    listView_DBCFileList.Items[m_nDBCFileListLastRow].BackColor = this.m_defRowBackColor;
                                }
                            }
                        }
                        // The chosen row becomes the last row, so the next click restores its
                        // colour.
                        m_nDBCFileListLastRow = m_nDBCFileListCurrRow;
                        return;

                    }
                }
                else if (bFileFullPathIsSessionFile(strDBCFileSel))
                {
                    // Session selection: unsaved edits are offered for saving, but the save result
                    // is not checked here; Cancel aborts. The session row is then highlighted with
                    // the file-list colour, the DBC window is put into bind mode with its edit
                    // flag cleared, and the session variables are refreshed.
                    if (tmpWin.m_bDBCFileEdit)
                    {
                        DialogResult sessionresult = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_DBCFileHasEdited), "", MessageBoxButtons.YesNoCancel);
                        if (sessionresult == DialogResult.Yes)
                        {
                            string dbcPath1 = "";
                            dbcPath1 = getRootProjectPath();
                            byte SaveType = (byte)1;
                            if (tmpWin.strDBCPathTmp.EndsWith(".dbc"))
                            {
                                tmpWin.SaveDBCFile((byte)SaveType, true, tmpWin.strDBCPathTmp, dbcPath1, ref strDBCValVarInInfo);
                            }
                            else
                            {
                                tmpWin.SaveDBCFile((byte)SaveType, true, "", dbcPath1, ref strDBCValVarInInfo);
                            }
                        }
                        else if (sessionresult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    listView_DBCFileListFresh(true);
                    m_bCurIsSession = true;
                    if (strDBCFileSel.Length > 0 && m_listDBCFileInProject.Contains(strDBCFileSel))
                    {
                        for (int i = 0; i < m_listDBCFileInProject.Count; i++)
                        {
                            if (strDBCFileSel.Equals(m_listDBCFileInProject[i]))
                            {
                                m_nDBCFileListCurrRow = i;
                                break;
                            }
                        }
                    }
                    //绑定选中的文件选中
                    listView_DBCFileList.Items[m_nDBCFileListCurrRow].BackColor = this.m_clkFileListRowBackColor;
                    //绑定类型
                    btnBindStepFile.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_UnBindStepFile);
                    //解绑DBC
                    tmpWin.m_bBindMode = true;//显示取消绑定数据片段按钮
                    // The edit flag is cleared by hand so that switching to the session does not
                    // count as an unsaved change.
                    tmpWin.m_bDBCFileEdit = false;//手动清除save标志
                    tmpWin.FresshDBCVarSession();
                    //去掉行选中
                    if ((m_nDBCFileListLastRow >= 0) && (m_nDBCFileListLastRow != m_nDBCFileListCurrRow)
                        && ((m_nDBCFileListLastRow) < listView_DBCFileList.Items.Count))
                    {
                        listView_DBCFileList.Items[m_nDBCFileListLastRow].BackColor = this.m_defRowBackColor;
                    }
                    m_nDBCFileListLastRow = m_nDBCFileListCurrRow;
                    return;
                }
            }
        }
        /// <summary>
        /// Validates the step data and, when both checks pass, saves it to the current .njob file
        /// or to NewStepFile.njob in the project root. Returns false only when
        /// stepsParamsCheckWithSave fails and reports changes. In every other case it returns true,
        /// including when a check fails and nothing is saved.
        /// </summary>
        public bool CheckEditSave()
        {
            bool bSaveStepParam = false;
            bool bSaveStepParams = false;
            bSaveStepParam = bCheckFileParam();
            string strFileType = "";
            // A current file without a .njob ending is saved as NewStepFile.njob in the project
            // root.
            if(!m_currStepFile.EndsWith(".njob"))
            {
                strFileType = (getRootProjectPath() + "\\NewStepFile.njob");
            }
            else
            {
                strFileType = m_currStepFile;
            }
            bool bExistChanged = false;
            // The target path is passed by ref, so the check can change the file that is written
            // below.
            bSaveStepParams = stepsParamsCheckWithSave(true,true,1,ref bExistChanged, ref strFileType);
            if(!bSaveStepParams &&bExistChanged)
            {
                return false;
            }
            if (bSaveStepParam && bSaveStepParams)
            {
                string currFile = "";
                // An existing target is first renamed with a suffix of seconds since 1970 UTC,
                // such as "a.njob_<seconds>", so saveStepFile writes a new file. The renamed copy
                // is deleted once saveStepFile returns.
                if(File.Exists(strFileType))
                {
                    TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    string timestamp = Convert.ToInt64(ts.TotalSeconds).ToString();
                    currFile = strFileType + "_" + timestamp;
                    File.Move(strFileType, currFile);
                    File.Delete(strFileType); 
                }
                saveStepFile(strFileType, true);
                if ("" != currFile)
                {
                    File.Delete(currFile);
                }
                // After a save the project name field is refreshed and bHasSaveName is cleared.
                txtProjectNameInputEdit(true);
                bHasSaveName = false;
            }
            return true;
        }
        public void ChangeMainTab()
        {
            // Switches to the first tab unless it is already shown.
            if (tabControlMain.SelectedIndex != 0)
            {
                tabControlMain.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Turns a mouse-up on the step file list into a row index in the same way as the DBC list.
        /// After the reset and permission checks it switches to tab 0 and, for an existing .njob
        /// file, saves pending edits before loading the file and moving the row highlight.
        /// </summary>
        private void listStepFileList_MouseUp(object sender, MouseEventArgs e)
        {
            int scrollx = mainWindow.GetScrollPos(listStepFileList.Handle, 0);
            int scrolly = mainWindow.GetScrollPos(listStepFileList.Handle, 1);
            int x1 = e.X + scrollx;
            int y1 = e.Y;
            Point pt = new Point(x1, y1);
            m_MouseButton = e.Button;
            int nField = -1;
            //定位鼠标实际光标位置
            ListViewItem pCurCell = listStepFileList.HitTest(pt).Item;
            if (null != pCurCell)
            {
                nField = listStepFileList.Items.IndexOf(pCurCell);
            }
            else
            {
                // Retry near the left edge, then the height-sum fallback, exactly as in
                // listView_DBCFileList_MouseUp.
                Point pt2 = new Point(5, y1);
                pCurCell = listStepFileList.HitTest(pt2).Item;
                if (null != pCurCell)
                {
                    nField = listStepFileList.Items.IndexOf(pCurCell);
                }
                else
                {
                    y1 = e.Y + scrolly * ucDefaultStepStyleWindow.NEW_COL_SET_VALUE;
                    ListView lvm = (ListView)sender;

                    int nTopHeight = 0;

                    if (0 == listStepFileList.Items.Count)
                    {
                        nField = 0;
                    }
                    else
                    {
                        int i = 0;
                        int nCurrentHeight = nTopHeight;

                        for (; i < listStepFileList.Items.Count; i++)
                        {
                            nCurrentHeight += listStepFileList.Items[i].ImageList.ImageSize.Height;
                            if (nCurrentHeight > y1)
                                break;
                        }
                        if (i >= listStepFileList.Items.Count)
                            return;
                        nField = i;
                    }
                }
            }
            // The click is rejected when either count is exceeded, so the index is valid for both
            // the grid and m_listStepFileInProject.
            if ((nField >= m_listStepFileInProject.Count) || (nField >= listStepFileList.Items.Count))
            {
                return;
            }

            // A step reset in progress blocks changing the file, and a message is shown.
            if (m_bResetStep)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ResetStepNotAllowChange));
                return;
            }

            if ((mainForm.m_eShowMode != EnumShowMode.eShowMode_BuildTest) || (m_bGetBTSCPopedomCode))
            {
                if (!bLoadStepFilePopedom())
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Permis_Error));
                    return;
                }
            }

            // The tab switches to the step tab before the file checks, so a click on a path that
            // cannot be loaded still changes the tab.
            if (tabControlMain.SelectedIndex != 0)
            {
                tabControlMain.SelectedIndex = 0;
            }

            // Paths that are empty, missing or not ending in ".njob" do nothing more.
            string strStepFileSel = m_listStepFileInProject[nField];
            if ("" != strStepFileSel)
            {
                if(File.Exists(strStepFileSel))
                {
                    if (strStepFileSel.EndsWith(".njob"))
                    {
                        // Unsaved edits go through the same validate, move aside, save and delete
                        // sequence as CheckEditSave. When the check fails and reports changes, the
                        // new file is not loaded.
                        if (m_bStepFileEdit)
                        {
                            bool bSaveStepParam = false;
                            bool bSaveStepParams = false;
                            bSaveStepParam = bCheckFileParam();
                            string strFileType = "";
                            if(!m_currStepFile.EndsWith(".njob"))
                            {
                                strFileType = (getRootProjectPath() + "\\NewStepFile.njob");
                            }
                            else
                            {
                                strFileType = m_currStepFile;
                            }
                            bool bExistChanged = false;
                            bSaveStepParams = stepsParamsCheckWithSave(true, true, 1, ref bExistChanged, ref strFileType);
                            if (!bSaveStepParams && bExistChanged)
                            {
                                return;
                            }
                            if (bSaveStepParam && bSaveStepParams)
                            {
                                string currFile = "";
                                if (File.Exists(strFileType))
                                {
                                    TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                                    string timestamp = Convert.ToInt64(ts.TotalSeconds).ToString();
                                    currFile = strFileType + "_" + timestamp;
                                    File.Move(strFileType, currFile);
                                    File.Delete(strFileType);
                                }
                                saveStepFile(strFileType, true);
                                if ("" != currFile)
                                {
                                    File.Delete(currFile);
                                }
                                txtProjectNameInputEdit(true);
                                bHasSaveName = false;
                            }
                        }
                        //1、载入文件
                        if (loadStepFile(strStepFileSel))
                        {
                            // Only a successful load is added to the history, but the row
                            // highlight below moves either way.
                            addStepFileToHistory(strStepFileSel);
                        }
                        //2、 设置列表中此步骤文件选中
                        m_nStepFileListCurrRow = nField;
                        // The entry at nField equalled strStepFileSel when it was read, so this
                        // test succeeds only if the save or load calls above changed
                        // m_listStepFileInProject. The highlight then moves one row down, if such
                        // a row exists.
                        if ((m_listStepFileInProject[m_nStepFileListCurrRow] != strStepFileSel) && (m_nStepFileListCurrRow + 1 < listStepFileList.Items.Count))
                        {
                            m_nStepFileListCurrRow++;
                        }
                        // The chosen row is coloured and the previous one goes back to the default
                        // colour, so only one row stays highlighted.
                        listStepFileList.Items[m_nStepFileListCurrRow].BackColor = this.m_clkFileListRowBackColor;
                        //去掉行选中
                        if ((m_nStepFileListLastRow >= 0) && (m_nStepFileListLastRow != m_nStepFileListCurrRow) && (m_nStepFileListLastRow < listStepFileList.Items.Count))
                        {
                            listStepFileList.Items[m_nStepFileListLastRow].BackColor = this.m_defRowBackColor;
                        }
                        m_nStepFileListLastRow = m_nStepFileListCurrRow;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the modifier flags that KeyDown sets when Ctrl or Shift is released.
        /// </summary>
        private void listDftStyleStepCfg_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = false;
            }
            // Releasing Shift also resets the Shift start row to -1.
            if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShift = false;
                nShiftFirstRow = -1;
            }
        }
    }
}
