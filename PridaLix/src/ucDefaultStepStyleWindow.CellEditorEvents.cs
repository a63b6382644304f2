/*
 * Event handlers for in-place editing of the step table listDftStyleStepCfg, where floating combo
 * boxes and text boxes are laid over a clicked cell and their value is committed back into the
 * table. Two parallel lists hold the data by row index, m_dataAdv (ITEM_VALUE_SINGLE rows) and
 * m_stepTCfg (StepInfoT rows), and the handlers must keep them aligned. The cell being edited is
 * tracked by the shared fields m_currRow, m_currClm and m_btCtrlBindRow. After an edit, the usual
 * order is: store the row back into m_dataAdv, rebuild its StepInfoT with
 * GetStepInfoTFromListItem, refresh with setTSubItemDftValue, compact condition rows with
 * delEmptyRow, run Adv_SortStepIDAndLineID, then redraw with listDftStyleStepTCfg_DrawAllItems.
 * Other handlers here accept a dropped step file, hide the editors on scroll, and pick a custom
 * variable as a stop condition through a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Concurrent;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Policy;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Linq;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Lays cbxUpdateVar over the given cell, preloads it with the cell text, and gives it
        /// keyboard focus. A null sub-item does nothing, so the combo stays hidden.
        /// </summary>
        void editUpdateVarItem(ListViewItem.ListViewSubItem subItem)
        {
            if (null != subItem)
            {
                // The cell bounds are captured once, when the editor is shown. The combo does not
                // follow the cell if the list scrolls afterwards, which is why the mouse wheel
                // handler hides the editors.
                Rectangle subItemRect = subItem.Bounds;
                // The combo is shifted one pixel right and one up, and made one pixel narrower, so
                // it sits inside the cell. For example, a cell at (100, 40) sized 80 by 20 gives a
                // combo at (101, 39) sized 79 by 20.
                cbxUpdateVar.Bounds             = new Rectangle(subItemRect.Left + 1,
                                                                subItemRect.Top - 1,
                                                                subItemRect.Width - 1,
                                                                subItemRect.Height);
                cbxUpdateVar.Text               = subItem.Text;
                cbxUpdateVar.Visible            = true;
                Misc.BringToFrontOfList(cbxUpdateVar);
                // The Tag records which cell the combo edits. stepInfoCtrl_Leave commits a combo
                // edit only when the Tag holds a ListViewSubItem.
                cbxUpdateVar.Tag                = subItem;

                // Select followed by Focus sends the next keystrokes straight to the combo rather
                // than to the list underneath.
                cbxUpdateVar.Select();
                cbxUpdateVar.Focus();
            }
        }

        //拖拽文件到步序表选项中，打开该步序
        private void listDftStyleStepCfg_DragEnter(object sender, DragEventArgs e)
        { 
            // Only file drops are accepted. Any other dragged data gets DragDropEffects.None, so
            // the drop event is not raised for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // 显示指针
                e.Effect = DragDropEffects.All;
            }
            else
            {
                // With Effect set to None the cursor shows that dropping is refused.
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Loads only the first dropped path through loadStepFile; if several files are dropped,
        /// the rest are ignored.
        /// </summary>
        private void listDftStyleStepCfg_DragDrop(object sender, DragEventArgs e)
        {         
            // get file path list
            string[] paths          = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            // An empty drop list returns before paths[0] is read, which would otherwise be out of
            // range.
            if (paths.Length < 1)
            {
                return;
            }
            // An empty first path is skipped instead of being passed to loadStepFile.
            if ("" == paths[0])
            {
                return;
            }

            // Only this single path reaches loadStepFile, whatever the length of the array.
            string mpath            = paths[0];
            loadStepFile(mpath);  
        }

        //鼠标滚动事件
        private void listDftStyleStepCfg_MouseWheel(object sender, MouseEventArgs e)
        {
            // Scrolling moves the rows under editors that were placed from fixed cell bounds, so
            // they are hidden before they can cover the wrong cell.
            hideDynamicCtrls();
        }
        
        //新增DBC文件列表
        private void listView_DBCFileListFresh(bool bAddSession)
        {
            //强制刷新文件列表界面
            listView_DBCFileList.Items.Clear();
            // The items are cleared first so the refill by UpdateDBCFileList does not add to the
            // old entries; bAddSession is passed through unchanged.
            UpdateDBCFileList(true, bAddSession);
        }

        /// <summary>
        /// Linear scan of m_dataAdv for the first row whose dwStepID equals nStepNo; returns that
        /// row's dwLineID, or -1 when no row matches. delEmptyRow subtracts one from the result and
        /// uses it as a list index, so line IDs are treated as one-based there.
        /// </summary>
        int SearchStepLineNo(int nStepNo)
        {
            // -1 is the not-found result. It survives the loop only when no row matches.
            int dwLineNo = -1;
            for (int i = 0; i < m_dataAdv.Count; i++)
            {
                if (m_dataAdv[i].dwStepID == nStepNo)
                {
                    dwLineNo = m_dataAdv[i].dwLineID;
                    // Break keeps the first match. A step spread over several condition rows
                    // shares one dwStepID, so later rows of the same step are ignored.
                    break;
                }
            }
            return dwLineNo;
        }

        //测试中检测工步循环语句的工步个数
        int Adv_GetStepLineCountByIndex(int dwStepIndex)
        {
            // An index at or past the end returns 0, so callers looping up to the count do
            // nothing.
            if (dwStepIndex >= m_dataAdv.Count)
            {
                return 0;
            }
            EnumStepType step = m_dataAdv[dwStepIndex].dwStepType;

            // A condition row cannot start a step, so the count is 0. delEmptyRow then skips both
            // of its loops.
            if (EnumStepType.stCondition == step || EnumStepType.stConditionAdd == step)
            {//无法自行构成一个工步
                return 0;
            }
            else
            {//核查自身和往后是否存在扩展工步
                // This flag records whether the run of condition rows ends on an stConditionAdd
                // row. It is used only by the assertion below.
                bool bHaveExpandStep = false;
                int count = 1;
                //在此区间为子工步
                for (int i = dwStepIndex + 1; i < m_dataAdv.Count; i++)
                {
                    // The scan stops at the first row that is not stCondition. Only when that row
                    // is stConditionAdd does it count as an expansion, and that row is not
                    // included in the count.
                    if (m_dataAdv[i].dwStepType !=
                        EnumStepType.stCondition)
                    {
                        if (m_dataAdv[i].dwStepType == EnumStepType.stConditionAdd)
                        {
                            bHaveExpandStep = true;
                        }
                        break;
                    }
                    else
                    {
                        // Each stCondition row directly below adds one to the count.
                        count ++;
                    }
                }
                // For any step type other than stStop, a missing stConditionAdd after the run
                // triggers Trace.Assert with the localized message. Running off the end of the
                // list also leaves the flag false. The count is returned whatever the assertion
                // reports, unless a trace listener ends the process.
                if(m_dataAdv[dwStepIndex].dwStepType != EnumStepType.stStop)
                {
                    Trace.Assert(bHaveExpandStep, multLangMng.GetLangStr(EnumLangID.BuildTest_StopStepHasExpandStep));
                }
                return count;
            }
        }

        //新建用户变量模式
        private void stepInfoCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox stepInfoCtrl = (ComboBox)sender;

            // A negative SelectedIndex occurs when the selection is cleared. The handler returns
            // before SelectedItem is read.
            if (null != stepInfoCtrl && stepInfoCtrl.SelectedIndex < 0)
            {
                return;
            }

            //检测是否选中了单位选项
            if(Misc.EnumUnitTypeToStr(EnumUnitType.eUnit_OtherVar) == stepInfoCtrl.SelectedItem.ToString())
            {
                //停止条件的常规自定义选项。
                ChlParamUnitVal cp      = mainForm.m_ParamUnit;
                // The custom variable set and message sub-packs held by mainForm are handed to the
                // dialog, so the dialog lists the variables defined for the whole application.
                ConstomVarS cs          = mainForm.m_AddConstomVarS;

                //step_type = 1
                byte step_type          = 1;

                // Disposed on every exit path after the dialog is shown, either before the early
                // returns or at the end.
                winFromSelConstom fromSelS = new winFromSelConstom(mainForm.m_MsgSubPackTAddS, cs, mainForm.m_btVarDBCMode, step_type);
                // Slot [0] of msgT.m_vcStopParamS.m_vcStopCondParam is the only stop condition
                // this handler reads or writes.
                StepInfoT msgT          = m_stepTCfg[m_currRow];
                fromSelS.StartPosition  = FormStartPosition.CenterParent;
                DialogResult selResult  = fromSelS.ShowDialog();
                // The else branch of this test covers both Cancel and read-only mode, so a
                // read-only table can open the dialog but never takes a value from it.
                if(DialogResult.OK == selResult && !m_bReadOnly)
                {
                    //表达通过自定义变量输入停止条件
                    if(fromSelS.m_bSelSta)
                    {
                        // m_bSelSta means a variable was picked. m_bAuxVar separates
                        // auxiliary-channel variables, which only set the cell text, from normal
                        // ones, which are also stored in the stop condition.
                        if (!fromSelS.m_bAuxVar)
                        {//非辅助通道
                            int msg_type            = 0; 
                            string msg_Name         = "";
                            // m_btMode 1 takes the name from the chosen custom variable and 2 from
                            // the chosen message sub-pack. Any other mode leaves msg_type 0 and
                            // msg_Name empty, so the cell text is not changed.
                            if (fromSelS.m_btMode == 1)
                            {
                                msg_type    = 1;
                                // The name is held as a char array and turned into a string with
                                // the string constructor.
                                msg_Name    = new string(fromSelS.m_ConstomSel.m_vcchName);

                                if (!m_bReadOnly)
                                {
                                    //加入用户变量信息.
                                    if (m_currClm < listDftStyleStepCfg.Items[m_currRow].SubItems.Count)
                                    {
                                        listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = msg_Name;
                                    }
                                    else
                                    {
                                        listDftStyleStepCfg.Items[m_currRow].SubItems.Add(msg_Name);
                                    }
                                }
                            }
                            else if (fromSelS.m_btMode == 2)
                            {
                                // Same as the mode 1 branch, but the name comes from the message
                                // sub-pack and msg_type is 2 for the ID lookup.
                                msg_type    = 2;
                                msg_Name    = new string(fromSelS.m_MsgSubPack.m_vcchName);
                                if (!m_bReadOnly)
                                {
                                    //加入通讯变量信息.
                                    if (m_currClm < listDftStyleStepCfg.Items[m_currRow].SubItems.Count)
                                    {
                                        listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = msg_Name;
                                    }
                                    else
                                    {
                                        listDftStyleStepCfg.Items[m_currRow].SubItems.Add(msg_Name);
                                    }
                                }
                            }
                            if(!m_bReadOnly)
                            {
                                //这里仅保存第一个停止条件
                                if (m_currClm == 5)
                                {
                                    {
                                        // A missing slot gets a new StopCondParam. Apart from that
                                        // allocation, both branches set the same three fields.
                                        if (null == msgT.m_vcStopParamS.m_vcStopCondParam[0])
                                        {
                                            StopCondParam cond  = new StopCondParam();
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0] = cond;
                                            UInt32 odharID      = 0;
                                            // gGetVarIDByVarNameType resolves the name and type to
                                            // a variable ID stored in endCondOtherID.
                                            // m_bEndCondValueType is set false and endCondValue is
                                            // set to 0.0.
                                            odharID             = this.gGetVarIDByVarNameType(msg_Name, msg_type);
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID = odharID;
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType = false;
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCondValue = 0.0;
                                        }
                                        else
                                        {
                                            UInt32 odharID = 0;
                                            odharID = this.gGetVarIDByVarNameType(msg_Name, msg_type);
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID = odharID;
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType = false;
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCondValue = 0.0;
                                        }
                                    }
                                }
                            }
                            // Commits through stepInfoCtrl_Leave with e null. That argument makes
                            // it hide the combo, clear its items and return focus to the list. The
                            // handler then returns before the shared Dispose at the end.
                            stepInfoCtrl_Leave(stepInfoCtrl, null);
                            fromSelS.Dispose();
                            return;
                        }
                        else
                        {
                            //辅助通道步序的自定义变量
                            if (m_currClm == 5)
                            {
                                listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = fromSelS.strAuxName;
                                ListViewItem.ListViewSubItem msgCond = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
                                hideDynamicCtrls();
                                fromSelS.Dispose();
                                return;
                            }
                        }
                    }
                    else
                    {
                        //表达步序类型
                        if (null != msgT.m_vcStopParamS.m_vcStopCondParam[0])
                        {
                            string unitStr = "";
                            // endCond 48 is handled as a custom variable whose name is looked up
                            // from endCondOtherID. Every other code is shown as its unit name,
                            // plus a unit tag unless the code is 3 or 50.
                            if (48 != msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                            {
                                unitStr = Misc.EnumUnitTypeToStr(
                                    (EnumUnitType)msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                if (3 != msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond &&
                                    50 != msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond &&
                                    48 != msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    // For codes 1, 2, 5, 8, 7 and 6 the unit chosen in
                                    // mainForm.m_ParamUnit (VolUnit, CurUnit, CapUnit, PowerUnit,
                                    // IRUnit and EngUnit) is used for the tag when it is above 0;
                                    // otherwise the code itself is used. Example: endCond 1 with
                                    // VolUnit 0 gives EnumUnitTypeToStr(1) followed by
                                    // UnitStrWithTag(1).
                                    if (1 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        if (cp.VolUnit > 0)
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.VolUnit);
                                        }
                                        else
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                                msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                        }
                                    }
                                    else if (2 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        if (cp.CurUnit > 0)
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.CurUnit);
                                        }
                                        else
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                                msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                        }
                                    }
                                    else if (5 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        if (cp.CapUnit > 0)
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.CapUnit);
                                        }
                                        else
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                                msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                        }
                                    }
                                    else if (8 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        if (cp.PowerUnit > 0)
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.PowerUnit);
                                        }
                                        else
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                                msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                        }
                                    }
                                    else if (7 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        if (cp.IRUnit > 0)
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.IRUnit);
                                        }
                                        else
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                                msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                        }
                                    }
                                    else if (6 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        if (cp.EngUnit > 0)
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.EngUnit);
                                        }
                                        else
                                        {
                                            unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                                msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                        }
                                    }
                                    else
                                    {
                                        // Codes with no configured unit field always take their
                                        // tag from the code itself.
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                }
                                //常规类型
                                cbxStopCond.Text    = unitStr;
                            }
                            else
                            {
                                //自定义变量
                                unitStr             = this.getParamNameByIDNoTips(msgT.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID);
                            }

                            // An empty result sets stepInfoCtrl back to item 0. Assigning
                            // SelectedIndex raises SelectedIndexChanged again if the index
                            // changes, so this handler runs once more for item 0.
                            if (unitStr.Equals(""))
                            {
                                stepInfoCtrl.SelectedIndex = 0;
                            }
                            else
                            {
                                // When a label was found, getStopCond is called to load the stored
                                // condition.
                                this.getStopCond();
                            }
                        }
                        else
                        {
                            // With no stored condition in slot [0], getStopCond is called
                            // directly.
                            this.getStopCond();
                        }
                    }
                }
                else
                {
                    // The dialog was cancelled or the table is read-only. The same redisplay logic
                    // as the branch above restores the shown condition.
                    if (null != msgT.m_vcStopParamS.m_vcStopCondParam[0])
                    {
                        string unitStr = "";
                        if (48 != msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                        {
                            unitStr = Misc.EnumUnitTypeToStr(
                                (EnumUnitType)msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                            if (3 != msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond &&
                                50 != msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond &&
                                48 != msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                            {
                                if (1 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (cp.VolUnit > 0)
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.VolUnit);
                                    }
                                    else
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                }
                                else if (2 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (cp.CurUnit > 0)
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.CurUnit);
                                    }
                                    else
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                }
                                else if (5 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (cp.CapUnit > 0)
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.CapUnit);
                                    }
                                    else
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                }
                                else if (8 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (cp.PowerUnit > 0)
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.PowerUnit);
                                    }
                                    else
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                }
                                else if (7 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (cp.IRUnit > 0)
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.IRUnit);
                                    }
                                    else
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                }
                                else if (6 == msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (cp.EngUnit > 0)
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)cp.EngUnit);
                                    }
                                    else
                                    {
                                        unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                            msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                }
                                else
                                {
                                    unitStr += Misc.UnitStrWithTag((EnumUnitType)
                                        msgT.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                }
                            }
                            // The unit text goes to cbxStopCond here exactly as in the branch
                            // above.
                            cbxStopCond.Text = unitStr;//常规类型
                        }
                        else
                        {
                            unitStr = getParamNameByIDNoTips(msgT.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID);//自定义变量
                        }

                        // As above, an empty label falls back to item 0, otherwise getStopCond is
                        // called.
                        if (unitStr.Equals(""))
                        {
                            stepInfoCtrl.SelectedIndex = 0;
                        }
                        else
                        {
                            this.getStopCond();
                        }
                    }
                    else
                    {
                        this.getStopCond();
                    }
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here for the paths that did not return earlier.
                fromSelS.Dispose();
            }			
        }
        
        private void CbxStepName_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nStepIndex          = cbxStepName.SelectedIndex;
            if (nStepIndex < 0)
            {
                return;

            } 
        }

        /// <summary>
        /// Applies the chosen update-variable option to row m_btCtrlBindRow. listUpdateVarID runs
        /// in parallel with the combo items, and each entry paired with the item text picks one of
        /// four actions: an SMB set entry, an auxiliary bus command, a call parameter, or an init
        /// step. The row is then stored back, its StepInfoT rebuilt, condition rows compacted, the
        /// table redrawn and the current row highlighted again.
        /// </summary>
        private void cmb_UpdateVar_SelectedValueChanged(object sender, EventArgs e)
        {
            // A negative index comes from a cleared selection and would be out of range for
            // listUpdateVarID.
            if (cbxUpdateVar.SelectedIndex < 0)
            {
                return;
            }
            string subItemText      = cbxUpdateVar.SelectedItem.ToString();

            //初始化步序更新上下限定值变量存储id
            int ndnamID = cbxUpdateVar.SelectedIndex;

            //初始化根据选择的行索引存储列索引的值
            int itemIndex           = m_btCtrlBindRow;
            // The changed itemExpand is written back into m_dataAdv after the branches below.
            ITEM_VALUE_SINGLE itemExpand = m_dataAdv[itemIndex];
            StepInfoT msgInfo         = m_stepTCfg[itemIndex];
            

            ListViewItem.ListViewSubItem subItem = listDftStyleStepCfg.Items[itemIndex].SubItems[m_currClm];

            //设置全局设置状态
            SetSMBStS msgSetBalanceT = mainForm.m_SetSMBsts;
            List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
            ConstomVarS addConVarS  = mainForm.m_AddConstomVarS;
            MsgSubPackTAddS msgSubpack = mainForm.m_MsgSubPackTAddS;

            //is set smb
            if (listUpdateVarID[ndnamID] == 1234567890 && subItemText.Equals("SetSMB"))
            {
                if (m_currClm == NEW_COL_SET_VALUE)
                {
                    SetSMBSt newMsgElement      = new SetSMBSt();
                    // The row's existing entry is reused only if the row already uses SetSMB,
                    // dwSetSMBID is inside the list, and that entry's btReadWrite is at most 3.
                    // Otherwise a new entry is edited.
                    if (itemExpand.m_bSetSMB
                        && msgSetBalanceT.m_vcSetSMBStS.Count > (int)itemExpand.dwSetSMBID
                        && (int)msgSetBalanceT.m_vcSetSMBStS[(int)itemExpand.dwSetSMBID].btReadWrite <= 3
                        )
                    {
                        newMsgElement               = msgSetBalanceT.m_vcSetSMBStS[(int)itemExpand.dwSetSMBID];
                    }

                    // The dialog edits newMsgElement and vcParamNameS by ref and also receives the
                    // read-only flag.
                    winFormSetSMB fw                = new winFormSetSMB(ref newMsgElement, 
                        msgSubpack, addConVarS, ref vcParamNameS, mainForm.m_btVarDBCMode, m_bReadOnly);
                    
                    fw.StartPosition                = FormStartPosition.CenterParent;
                    if (DialogResult.OK == fw.ShowDialog())
                    {
                        if (!m_bReadOnly)
                        {
                            //新增汇流条操作信息。
                            string updateValue      = this.getCombineSetSMB(newMsgElement);
                            cbxUpdateVar.Visible    = false;
                            if (m_currClm == NEW_COL_SET_VALUE)
                            {
                                // A dwUniqueIndex of 0 marks an entry that is not yet in the
                                // shared list. Example: with 4 entries, the new entry gets unique
                                // index 5, the row gets dwSetSMBID 4, and the list grows to 5.
                                if (newMsgElement.dwUniqueIndex == 0)
                                {
                                    newMsgElement.dwUniqueIndex     = (uint)msgSetBalanceT.m_vcSetSMBStS.Count + 1;
                                    itemExpand.dwSetSMBID           = (uint)msgSetBalanceT.m_vcSetSMBStS.Count;
                                    msgSetBalanceT.m_vcSetSMBStS.Add(newMsgElement);
                                }
                                // SetSMB, call parameter and bus command are exclusive on a row:
                                // setting one clears the other two.
                                itemExpand.m_bSetSMB    = true;
                                itemExpand.dwCallPrm    = 0;
                                itemExpand.m_bCallPrm   = false;

                                itemExpand.m_bSetBusEx  = false;
                                itemExpand.dwSetBusExID = 0;
                            }
                            // The cell shows the combined text from getCombineSetSMB. On Cancel or
                            // in read-only mode it keeps the text "SetSMB".
                            subItemText = updateValue;
                        }
                    }
                }    
            }
            else if (listUpdateVarID[ndnamID] == 1234567891
                && subItemText.Equals("SetSMBOutHigh"))
            {
                //辅助通道高压
                if (m_currClm == NEW_COL_SET_VALUE)
                {
                    SetSMBSt newMsgElement = new SetSMBSt();
                    // An existing entry is reused only when its btReadWrite is already 5, the kind
                    // this branch writes.
                    if (itemExpand.m_bSetSMB
                        && msgSetBalanceT.m_vcSetSMBStS.Count > (int)itemExpand.dwSetSMBID
                        && (int)msgSetBalanceT.m_vcSetSMBStS[(int)itemExpand.dwSetSMBID].btReadWrite == 5//特定类型辅助通道
                        )
                    {
                        newMsgElement               = msgSetBalanceT.m_vcSetSMBStS[(int)itemExpand.dwSetSMBID];
                    }
                    //辅助通道操作
                    newMsgElement.btReadWrite       = 5;

                    //辅助地址：指向辅助节点
                    newMsgElement.btActionAddr      = 1;

                    //辅助输出
                    newMsgElement.btActionBytes     = 40;//CAN_BTN_Action.Set_AUX_Channel;

                    //执行汇流排保存。
                    if (newMsgElement.dwUniqueIndex == 0)
                    {
                        // A new entry is appended the same way as in the SetSMB branch: unique
                        // index is count + 1 and dwSetSMBID is count.
                        newMsgElement.dwUniqueIndex = (uint)msgSetBalanceT.m_vcSetSMBStS.Count + 1;
                        itemExpand.dwSetSMBID       = (uint)msgSetBalanceT.m_vcSetSMBStS.Count;
                        msgSetBalanceT.m_vcSetSMBStS.Add(newMsgElement);
                    }
                    //参数打包置位
                    itemExpand.dwCallPrm    = 0;
                    itemExpand.m_bCallPrm   = false;
                    itemExpand.m_bSetBusEx  = false;
                    itemExpand.dwSetBusExID = 0;
                    itemExpand.m_bSetSMB    = true;
                    subItemText             = "SetSMBOutHigh";
                }
            }
            else if (listUpdateVarID[ndnamID] == 1234567892
                && subItemText.Equals("SetSMBOutLow"))
            {
                //辅助通道低压
                if (m_currClm == NEW_COL_SET_VALUE)
                {
                    SetSMBSt newMsgElement = new SetSMBSt();
                    if (itemExpand.m_bSetSMB
                        && msgSetBalanceT.m_vcSetSMBStS.Count > (int)itemExpand.dwSetSMBID
                        && (int)msgSetBalanceT.m_vcSetSMBStS[(int)itemExpand.dwSetSMBID].btReadWrite == 5//特定类型辅助通道
                        )
                    {
                        newMsgElement               = msgSetBalanceT.m_vcSetSMBStS[(int)itemExpand.dwSetSMBID];
                    }
                    // 辅助通道操作
                    newMsgElement.btReadWrite       = 5;

                    //辅助地址：指向辅助节点
                    newMsgElement.btActionAddr      = 0;

                    //辅助输出
                    newMsgElement.btActionBytes     = 40;//CAN_BTN_Action.Set_AUX_Channel;

                    //执行汇流排保存。
                    if (newMsgElement.dwUniqueIndex == 0)
                    {
                        // Appended only when not yet in the list, the same way as in the branches
                        // above.
                        newMsgElement.dwUniqueIndex = (uint)msgSetBalanceT.m_vcSetSMBStS.Count + 1;
                        itemExpand.dwSetSMBID       = (uint)msgSetBalanceT.m_vcSetSMBStS.Count;
                        msgSetBalanceT.m_vcSetSMBStS.Add(newMsgElement);
                    }
                    //参数打包置位
                    itemExpand.dwCallPrm    = 0;
                    itemExpand.m_bCallPrm   = false;
                    itemExpand.m_bSetBusEx  = false;
                    itemExpand.dwSetBusExID = 0;
                    itemExpand.m_bSetSMB    = true;

                    subItemText             = "SetSMBOutLow";
                }
            }
            else if (listUpdateVarID[ndnamID] == 1234567893
                && subItemText.Equals("SetAuxOn"))
            {
                //辅助设置辅助通道打开
                if (m_currClm == NEW_COL_SET_VALUE)
                {
                    //参数打包置位
                    itemExpand.dwCallPrm    = 0;
                    itemExpand.m_bCallPrm   = false;
                    itemExpand.m_bSetBusEx  = true;
                    itemExpand.dwSetBusExID = 0x20800001;
                    itemExpand.m_bSetSMB    = false;
                    itemExpand.dwSetSMBID   = 0;

                    subItemText             = "SetAuxOn";
                }
            }
            else if (listUpdateVarID[ndnamID] == 1234567894
               && subItemText.Equals("SetAuxOff"))
            {
                //辅助设置辅助通道关闭
                if (m_currClm == NEW_COL_SET_VALUE)
                {
                    itemExpand.dwCallPrm    = 0;
                    itemExpand.m_bCallPrm   = false;
                    itemExpand.m_bSetBusEx  = true;
                    // The off ID differs from the on ID only in its lowest bit.
                    itemExpand.dwSetBusExID = 0x20800000;
                    itemExpand.m_bSetSMB    = false;
                    itemExpand.dwSetSMBID   = 0;

                    subItemText             = "SetAuxOff";
                }
            }
            else
            {          
                // These cases are reached by any selection whose ID and text do not form one of
                // the five special pairs above.
                switch (m_currClm)
                {
                    case NEW_COL_SET_VALUE:
                        {
                            // Any nonzero ID other than the five special ones becomes the row's
                            // call parameter. The SMB and bus command fields are cleared.
                            if (listUpdateVarID[ndnamID] != 0
                                && listUpdateVarID[ndnamID] != 1234567890
                                && listUpdateVarID[ndnamID] != 1234567891
                                && listUpdateVarID[ndnamID] != 1234567892
                                && listUpdateVarID[ndnamID] != 1234567893
                                && listUpdateVarID[ndnamID] != 1234567894
                                )
                            {
                                itemExpand.dwCallPrm            = listUpdateVarID[ndnamID];
                                itemExpand.m_bCallPrm           = true;
                                itemExpand.dwSetSMBID           = 0;
                                itemExpand.m_bSetSMB            = false;
                                itemExpand.m_bSetBusEx          = false;
                                itemExpand.dwSetBusExID         = 0;
                            }
                            else
                            {
                                // ID 0 with the blank item " " clears the call parameter along
                                // with the SMB and bus fields. Any other combination stores the ID
                                // as the call parameter, as in the branch above.
                                if (listUpdateVarID[ndnamID] == 0 && subItemText.Equals(" "))//自定义变量
                                {
                                    itemExpand.dwCallPrm    = 0;
                                    itemExpand.m_bCallPrm   = false;
                                    itemExpand.dwSetSMBID   = 0;
                                    itemExpand.m_bSetSMB    = false;
                                    itemExpand.m_bSetBusEx  = false;
                                    itemExpand.dwSetBusExID = 0;
                                }
                                else
                                {
                                    itemExpand.dwCallPrm    = listUpdateVarID[ndnamID];
                                    itemExpand.m_bCallPrm   = true;
                                    itemExpand.dwSetSMBID   = 0;
                                    itemExpand.m_bSetSMB    = false;
                                    itemExpand.m_bSetBusEx  = false;
                                    itemExpand.dwSetBusExID = 0;
                                }
                            }
                        }
                        break;
                    // Column 11 sets the init step. bitMap bit pos_initStep is kept in step with
                    // m_bInitStep: a nonzero ID sets both, and the blank item clears both.
                    case 11:
                        {
                            int setIndex            = cbxUpdateVar.SelectedIndex;
                            if (listUpdateVarID[setIndex] != 0)
                            {
                                itemExpand.bitMap   |= bts_single_new.pos_initStep;
                                itemExpand.dwInitStep = listUpdateVarID[setIndex];
                                itemExpand.m_bInitStep = true;
                            }
                            else if (listUpdateVarID[setIndex] == 0 && subItemText.Equals(" "))
                            {
                                itemExpand.bitMap   &= (~bts_single_new.pos_initStep);
                                itemExpand.dwInitStep = 0;
                                itemExpand.m_bInitStep = false;
                            }
                            else
                            {
                                itemExpand.bitMap |= bts_single_new.pos_initStep;
                                itemExpand.dwInitStep = listUpdateVarID[setIndex];
                                itemExpand.m_bInitStep = true;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
          
            //设置单元格的值。
            subItem.Text            = subItemText;
            
            //通过itemExpand进行状态更新msgInfo
            m_dataAdv[itemIndex]    = itemExpand;             

            // Rebuilds this row's StepInfoT from the changed row so the two parallel lists agree.
            GetStepInfoTFromListItem(ref msgInfo, itemExpand);
            //步序内容发生修改刷新界面
            this.setTSubItemDftValue();

            //处理右键添加的一行空行
            if (9 != m_currClm)
            {
                //处理空行操作
                if ((itemIndex + 1) < m_dataAdv.Count)
                {
                    delEmptyRow(itemIndex);
                }
                Adv_SortStepIDAndLineID();
            } 
                
            //数据刷新
            listDftStyleStepTCfg_DrawAllItems();
            //控制刷新后listView中显示当前选中step的行对象
            if (m_currRow < m_dataAdv.Count && m_currRow >= 0 
                && listDftStyleStepCfg.Items.Count > m_currRow)  
            {
                // Per-sub-item BackColor is drawn only when UseItemStyleForSubItems is false.
                listDftStyleStepCfg.Items[m_currRow].UseItemStyleForSubItems = false;
                for (int j = 0; j < listDftStyleStepCfg.Items[m_currRow].SubItems.Count; j++)
                {
                    listDftStyleStepCfg.Items[m_currRow].SubItems[j].BackColor = m_clkTxtSelectColor;
                }
                listDftStyleStepCfg.Items[m_currRow].Selected = true;
                listDftStyleStepCfg.Focus();
            }
            // Remembers the highlighted row as m_lastRow.
            m_lastRow               = m_currRow;
        }

        /// <summary>
        /// Commits the value of a floating editor into the table. When mainForm.m_btStepStyle is
        /// above 1, the work is handed to stepInfoCtrl_LeaveInSimple. A combo commits only when its
        /// Tag holds a cell and m_btCtrlBindRow is a valid row. Passing null for e marks a direct
        /// call and also hides the combo.
        /// </summary>
        private void stepInfoCtrl_Leave(object sender, EventArgs e)
        {
            if (mainForm.m_btStepStyle > 1)
            {
                stepInfoCtrl_LeaveInSimple(sender, e);
                return;
            }

            //设置相关的状态存储
            if (sender is ComboBox)
            {
                ComboBox cmbxDataTmp = (ComboBox)sender; 

                //处理comboBox空间生成的情况
                if (cmbxDataTmp.Tag is ListViewItem.ListViewSubItem
                    && m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listDftStyleStepCfg.Items.Count)
                {
                    //初始化根据选择的行索引存储列索引的值
                    int itemIndex = m_btCtrlBindRow;
                    string subItemText = cmbxDataTmp.Text;
                    // Trimmed before saving. saveTComboxCfgData takes the text by ref, and the
                    // text it leaves is what the cell shows.
                    subItemText = subItemText.Trim();
                    // The file is marked as edited as soon as a bound combo leaves, even when
                    // nothing is saved below.
                    m_bStepFileEdit = true;//标记文件修改了。
                    //暂停终止参数
                    if (9 == m_currClm)
                    {
                        // Column 9 is saved even without a selected item, so typed text is
                        // accepted there. It does not go through delEmptyRow or re-sorting.
                        this.saveTComboxCfgData(itemIndex, m_currClm, ref subItemText);
                        //更新所有单元格的值
                        setTSubItemDftValue();
                        //数据刷新
                        listDftStyleStepTCfg_DrawAllItems();
                        (cmbxDataTmp.Tag as ListViewItem.ListViewSubItem).Text = subItemText;
                        // The highlight on the edited row is replaced by the default row colour.
                        listDftStyleStepCfg.Items[itemIndex].BackColor = m_defRowBackColor;
                    }
                    else
                    {
                        // Other columns are saved only when an item is selected. Typed text that
                        // matches no item is discarded.
                        if (cmbxDataTmp.SelectedIndex >= 0)
                        {
                            if (2 == m_currClm)
                            {
                                int itemsTep = (int)m_dataAdv[itemIndex].dwStepID;
                                int id1 = SearchStepLineNo(itemsTep);
                                ITEM_VALUE_SINGLE jumpStepVal = m_dataAdv[id1 - 1];
                            }
                               
                            // Saving, refreshing, compacting, sorting and redrawing follow the
                            // same order as in cmb_UpdateVar_SelectedValueChanged.
                            this.saveTComboxCfgData(itemIndex, m_currClm, ref subItemText);
                            
                            //更新所有单元格的值
                            this.setTSubItemDftValue();

                            //处理右键添加的一行空行
                            if (9 != m_currClm)
                            {
                                //处理空行操作
                                if ((itemIndex + 1) < m_dataAdv.Count)
                                {
                                    delEmptyRow(itemIndex);
                                }
                                Adv_SortStepIDAndLineID();
                            }    

                            //数据刷新
                            listDftStyleStepTCfg_DrawAllItems();
                            (cmbxDataTmp.Tag as ListViewItem.ListViewSubItem).Text = subItemText;
                            listDftStyleStepCfg.Items[itemIndex].BackColor = m_defRowBackColor;
                        }
                    }

                    //隐藏和Select处理
                    if (null == e)
                    {
                        cmbxDataTmp.Items.Clear();
                        cmbxDataTmp.Visible = false;
                        listDftStyleStepCfg.Focus();
                    }
                }
            }
            else if (sender is TextBox)
            {
                //处理文本框输入的情况
                TextBox txtBoxData = (TextBox)sender;
                if (txtBoxData.Tag is ListViewItem.ListViewSubItem)
                {
                    //防止直接调用函数没有初始化行常量问题
                    if (m_btCtrlBindRow < 0)
                    {
                        m_btCtrlBindRow = m_currRow;
                    }
                    
                    if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listDftStyleStepCfg.Items.Count)
                    {
                        //初始化根据选择的行索引存储列索引的值
                        int itemIndex = m_btCtrlBindRow;
                        string subItemText = txtBoxData.Text;
                        subItemText = subItemText.Trim();

                        m_bStepFileEdit = true;//标记文件修改了。
                        // Empty text blanks the cell and returns without calling saveTextTCfgData
                        // or redrawing, so the stored row keeps its old value.
                        if (subItemText.Equals(""))
                        {
                            (txtBoxData.Tag as ListViewItem.ListViewSubItem).Text = subItemText;
                            return;
                        }

                        //存储数据并且打印到csv列表中
                        this.saveTextTCfgData(itemIndex, m_currClm, ref subItemText);
                        //数据刷新
                        listDftStyleStepTCfg_DrawAllItems();
                        (txtBoxData.Tag as ListViewItem.ListViewSubItem).Text = subItemText;
                    } 
                }
            }
        }
        
        //处理进行数据修改之后就保存了
        void delEmptyRow(int nRow)
        {
            int dwBeginStepNo = 0;
            int dwCount1 = 0; 

            //是在扩展工步的基础上修改的。
            dwBeginStepNo = SearchStepLineNo(m_dataAdv[nRow].dwStepID) - 1;
            // dwCount1 is the number of rows in the block; it is 0 when that first row is itself a
            // condition row.
            dwCount1 = Adv_GetStepLineCountByIndex(dwBeginStepNo);

            //先赋值操作
            for (int i = 0; i < dwCount1; i++)
            {
                // j stops one short of the block's last row, so j + 1 always stays inside the
                // block.
                for (int j = dwBeginStepNo; j < dwBeginStepNo + dwCount1 - 1; j++)
                {
                    //检测到空的结束条件
                    if ((uint)EnumUnitType.eUnit_Invld == (uint)m_dataAdv[j].endCond
                        && EnumStepType.stCycle != m_dataAdv[j].dwStepType
                        && EnumStepType.stPause != m_dataAdv[j].dwStepType
                        && EnumStepType.stSim != m_dataAdv[j].dwStepType
                        && EnumStepType.stPulse != m_dataAdv[j].dwStepType
                        && EnumStepType.stMeasureRes != m_dataAdv[j].dwStepType)
                    {
                        ITEM_VALUE_SINGLE currItem = m_dataAdv[j];
                        ITEM_VALUE_SINGLE nextItem = m_dataAdv[j + 1];

                        // Every condition, jump, call parameter, init step, ending step, SMB and
                        // bus command field moves from the next row into the empty one.
                        currItem.endCond           = nextItem.endCond;
                        currItem.endCondID         = nextItem.endCondID;
                        currItem.endCondOp         = nextItem.endCondOp;
                        currItem.endCondValue      = nextItem.endCondValue;

                        currItem.endCondValVarID   = nextItem.endCondValVarID;
                        currItem.m_bEndCondValueSetVar = nextItem.m_bEndCondValueSetVar;

                        currItem.dwJumpNo               = nextItem.dwJumpNo;
                        currItem.dwJumpType             = nextItem.dwJumpType;
                        currItem.m_bCallPrm             = nextItem.m_bCallPrm;
                        currItem.dwCallPrm              = nextItem.dwCallPrm;
                        currItem.m_bInitStep            = nextItem.m_bInitStep;
                        currItem.dwInitStep             = nextItem.dwInitStep;
                        currItem.m_bEndingStep          = nextItem.m_bEndingStep;
                        currItem.dwEndingStepID         = nextItem.dwEndingStepID;

                        currItem.m_bSetSMB              = nextItem.m_bSetSMB;
                        currItem.dwSetSMBID             = nextItem.dwSetSMBID;
                        currItem.m_bSetBusEx            = nextItem.m_bSetBusEx;
                        currItem.dwSetBusExID           = nextItem.dwSetBusExID;

                        // The matching bitMap bits are first cleared on this row and then copied
                        // from the next row. Bits outside these seven stay unchanged.
                        currItem.bitMap                 &= ~bts_single_new.pos_endCond;
                        currItem.bitMap                 &= ~bts_single_new.pos_endCondOp;
                        currItem.bitMap                 &= ~bts_single_new.pos_endCondValue;
                        currItem.bitMap                 &= ~bts_single_new.pos_jumpStepNo;
                        currItem.bitMap                 &= ~bts_single_new.pos_initStep;
                        currItem.bitMap                 &= ~bts_single_new.pos_endingStep;
                        currItem.bitMap                 &= ~bts_single_new.pos_setSMB;

                        currItem.bitMap                 |= nextItem.bitMap & bts_single_new.pos_endCond;
                        currItem.bitMap                 |= nextItem.bitMap & bts_single_new.pos_endCondOp;
                        currItem.bitMap                 |= nextItem.bitMap & bts_single_new.pos_endCondValue;
                        currItem.bitMap                 |= nextItem.bitMap & bts_single_new.pos_jumpStepNo;
                        currItem.bitMap                 |= nextItem.bitMap & bts_single_new.pos_initStep;
                        currItem.bitMap                 |= nextItem.bitMap & bts_single_new.pos_endingStep;
                        currItem.bitMap                 |= nextItem.bitMap & bts_single_new.pos_setSMB;

                        //设置一个空行数据
                        nextItem.endCond                = EnumUnitType.eUnit_Invld;
                        nextItem.endCondID              = 0;
                        nextItem.endCondOp              = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                        nextItem.endCondValue           = 0;
                        nextItem.dwJumpType             = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                        nextItem.dwJumpNo               = 0;

                        nextItem.endCondValVarID        = 0;
                        nextItem.m_bEndCondValueSetVar  = false;
                        nextItem.m_bCallPrm             = false;
                        nextItem.dwCallPrm              = 0;
                        nextItem.m_bInitStep            = false;
                        nextItem.dwInitStep             = 0;
                        nextItem.m_bEndingStep          = false;
                        nextItem.dwEndingStepID         = 0;
                        nextItem.m_bSetSMB              = false;
                        nextItem.dwSetSMBID             = 0;
                        nextItem.m_bSetBusEx            = false;
                        nextItem.dwSetBusExID           = 0;
                        
                        nextItem.bitMap                 &= ~bts_single_new.pos_endCond;
                        nextItem.bitMap                 &= ~bts_single_new.pos_endCondOp;
                        nextItem.bitMap                 &= ~bts_single_new.pos_endCondValue;
                        nextItem.bitMap                 &= ~bts_single_new.pos_jumpStepNo;
                        nextItem.bitMap                 &= ~bts_single_new.pos_initStep;
                        nextItem.bitMap                 &= ~bts_single_new.pos_endingStep;
                        nextItem.bitMap                 &= ~bts_single_new.pos_setSMB;


                        //将设置的值替换到List中。
                        m_dataAdv[j]    = currItem;
                        m_dataAdv[j+1]  = nextItem;


                        StepInfoT itemT = m_stepTCfg[j];
                        //获取数据对象并存储
                        GetStepInfoTFromListItem(ref itemT, currItem);
                        //获取数据对象并存储
                        itemT = m_stepTCfg[j + 1];
                        GetStepInfoTFromListItem(ref itemT, nextItem);

                    }
                }
            }   

            //检查扩展步序表是否最后一个为表达式填充。
            for (int j = 0;  j < dwCount1; j++)
            {
                ITEM_VALUE_SINGLE expVal = m_dataAdv[dwBeginStepNo + dwCount1 - 1 - j];
                // A row is removed only when it is an stCondition row with an invalid endCond and
                // modeArg Mgi_END_NONE.
                if ((uint)expVal.endCond == (uint)EnumUnitType.eUnit_Invld
                    && (uint)expVal.modeArg == (uint)EnumMD_LogicEnd.Mgi_END_NONE
                    && EnumStepType.stCondition ==  expVal.dwStepType)
                {
                    // m_vptSelected is cleared on each removal, so it ends up holding only the
                    // position of the last row removed, in column 0.
                    m_vptSelected.Clear();
                    Point ptInfo                    = new Point(dwBeginStepNo + dwCount1 - 1 - j, 0);
                    m_vptSelected.Add(ptInfo);
                    // The row is removed from both parallel lists so row indexes stay aligned.
                    m_dataAdv.Remove(expVal);
                    m_stepTCfg.Remove(m_stepTCfg[dwBeginStepNo + dwCount1 - 1 - j]); 
                }
            }
            // m_nRowCnt is updated after any removals so it matches the new length of m_dataAdv.
            m_nRowCnt                        = m_dataAdv.Count;
        }
    }
}
