/*
 * Controls the protection-parameter columns and tooltips of the step list in
 * ucDefaultStepStyleWindow. A bit mask kept on mainForm (m_dwPrtParamState) is unpacked by
 * getPrtParamOnShow into dictPrtParamOnShow, and showCurrSelectPrtParam turns that dictionary into
 * column widths. Clicking a column header opens menuOnList, and each menu handler toggles one
 * column through ChangePrtParamState, which flips the mask bit, saves it, relabels the item and
 * redraws the list. The mouse handlers find the row and column under the pointer by summing column
 * widths and cache them, and a tooltip appears only over NEW_COL_OTHER_PARAM. GetToopTipStr builds
 * the end-condition text for a step, and every entry point does nothing when
 * mainForm.m_btStepStyle is at or below STEP_CFG_BASIC_WIDE.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : System.Windows.Forms.UserControl
    {
        private void listDftStyleStepCfg_itemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (mainForm.m_btStepStyle <= (byte)EnumStepViewStyle.STEP_CFG_BASIC_WIDE)
            {
                return;
            }

        }

        /// <summary>
        /// Finds the row and column under the pointer, caches them in m_currMouseRow and
        /// m_currMouseCol, and shows the other-parameter tooltip for 6000 ms;
        /// listDftStyleStepCfg_MouseHover writes the same two fields.
        /// </summary>
        private void ListDftStyleStepCfg_MouseMove(object sender, MouseEventArgs e)//鼠标移动
        {
            // The basic and basic-wide styles show no protection columns, so no tooltip is handled
            // there.
            if (mainForm.m_btStepStyle <= (byte)EnumStepViewStyle.STEP_CFG_BASIC_WIDE)
            {
                return;
            }
            else
            {
                string strTemp = "";

                // This is the pointer position in the list's client coordinates; the column widths
                // summed below are measured from the start of the content, so the horizontal
                // scroll offset is added to x before comparing.
                Point pp = listDftStyleStepCfg.PointToClient(Control.MousePosition);
                int pscrollX = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 0);
                int pscrollY = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 1);

                int x = pp.X;//列表中鼠标坐标
                int y = pp.Y;

                // When the pointer is not over an item, the cache is reset and the method returns
                // without hiding the current tooltip.
                ListViewItem item = listDftStyleStepCfg.HitTest(pp).Item;
                int nMouseRow = -1;
                if (item != null)
                {
                    nMouseRow = listDftStyleStepCfg.Items.IndexOf(item);
                }
                else
                {
                    m_currMouseCol = -1;
                    m_currMouseRow = 0;
                    return;
                }
                // Items past the end of m_dataAdvSimple have no step data, so no tooltip text can
                // be built for them.
                if (nMouseRow >= m_dataAdvSimple.Count)
                {
                    m_currMouseRow = -1;
                    return;
                }
                if (m_currMouseRow != nMouseRow)//获得鼠标行位置
                {
                    m_currMouseRow = nMouseRow;
                }

                //获得鼠标列位置

                int nMouseWidthOfCol = 0;
                int nMouseInCol = 0;
                // Adds column widths from left to right and stops at the first column whose right
                // edge passes x plus scroll. Example: with widths 50, 80 and 100, x = 100 and
                // scroll 0, the sums are 50 and then 130, so the loop stops at column 1. A hidden
                // column has width 0 and adds nothing, so it is never picked.
                for (; nMouseInCol < listDftStyleStepCfg.Columns.Count; ++nMouseInCol)
                {
                    nMouseWidthOfCol = nMouseWidthOfCol + listDftStyleStepCfg.Columns[nMouseInCol].Width;

                    if (nMouseWidthOfCol > x + pscrollX)
                    {
                        break;
                    }
                }
                // Column 0, or a point past the last column, stores 0 in the cache and returns
                // before the tooltip is hidden.
                if (nMouseInCol >= listDftStyleStepCfg.Columns.Count || nMouseInCol == 0)
                {
                    m_currMouseCol = 0;
                    return;
                }
                else
                {
                    m_currMouseCol = nMouseInCol;
                }


                // Only the other-parameter column has a tooltip, so moving onto any other column
                // hides it.
                if (m_currMouseCol != NEW_COL_OTHER_PARAM)
                {
                    listToolTip.Hide(listDftStyleStepCfg);
                }
                else
                {
                    // The text is built for the cached row; Items[row].ListView is this same list,
                    // and pp places the tooltip at the pointer.
                    GetOtherParamToopTipStr(m_currMouseRow, m_currMouseCol, ref strTemp);
                    listToolTip.Show(strTemp, listDftStyleStepCfg.Items[m_currMouseRow].ListView, pp, 6000);
                }
            }
        }
        /// <summary>
        /// Runs the same row and column hit test as the mouse-move handler and refreshes the cache,
        /// but only ever hides the tooltip and never shows one. Unlike the move handler, it accepts
        /// column 0, and a missed item sets the row to -1.
        /// </summary>
        private void listDftStyleStepCfg_MouseHover(object sender, EventArgs e)//鼠标停住
        {
            if (mainForm.m_btStepStyle <= (byte)EnumStepViewStyle.STEP_CFG_BASIC_WIDE)
            {
                return;
            }
            else
            {
                Point pp = listDftStyleStepCfg.PointToClient(Control.MousePosition);
                int pscrollX = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 0);
                int pscrollY = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 1);

                //---鼠标所在控件的X 和 Y 坐标

                int x = pp.X;
                int y = pp.Y;




                ListViewItem item = listDftStyleStepCfg.HitTest(pp).Item;
                int nMouseRow = -1;
                if (item != null)
                {
                    nMouseRow = listDftStyleStepCfg.Items.IndexOf(item);
                }
                else
                {
                    m_currMouseCol = -1;
                    m_currMouseRow = -1;
                    return;
                }
                if (nMouseRow >= m_dataAdvSimple.Count)
                {
                    m_currMouseRow = -1;
                    return;
                }


                m_currMouseRow = nMouseRow;
                //获得鼠标所在列
                int nMouseWidthOfCol = 0;//鼠标所在点的宽度，用于算出要显示在哪一列
                int nMouseInCol = 0;//鼠标所在列
                // This is the same width-sum search as in the move handler; past the last column
                // the index ends at Columns.Count, and the check below then returns.
                for (; nMouseInCol < listDftStyleStepCfg.Columns.Count; ++nMouseInCol)
                {
                    nMouseWidthOfCol = nMouseWidthOfCol + listDftStyleStepCfg.Columns[nMouseInCol].Width;

                    if (nMouseWidthOfCol > x + pscrollX)
                    {
                        break;
                    }
                }
                m_currMouseCol = nMouseInCol;

                if (m_currMouseRow >= m_dataAdvSimple.Count)
                {
                    return;
                }
                if (m_currMouseCol >= listDftStyleStepCfg.Columns.Count)
                {
                    return;
                }
                if (m_currMouseCol != NEW_COL_OTHER_PARAM)
                {
                    listToolTip.Hide(listDftStyleStepCfg);
                }
                else
                {
                    // Over the other-parameter column, the tooltip shown by the move handler is
                    // left in place.
                    return;
                }

            }
        }
        /// <summary>
        /// Applies dictPrtParamOnShow to the column widths: hidden columns get width 0, and shown
        /// columns at width 0 get a default width. Shown columns that already have a nonzero width
        /// keep it, so a width the user has set is not reset. Only columns present in the
        /// dictionary are touched, so getPrtParamOnShow has to run first.
        /// </summary>
        private void showCurrSelectPrtParam()
        {
            if (mainForm.m_btStepStyle <= (byte)EnumStepViewStyle.STEP_CFG_BASIC_WIDE)
            {
                return;
            }
            else
            {
                foreach (int col in dictPrtParamOnShow.Keys)
                {
                    if (!dictPrtParamOnShow[col])
                    {
                        listDftStyleStepCfg.Columns[col].Width = 0;
                    }
                    else
                    {
                        if (listDftStyleStepCfg.Columns[col].Width == 0)
                        {
                            // Columns in this group reopen at 90 pixels and those in the next
                            // group at 110; a shown column in neither group stays at width 0.
                            if (col == NEW_COL_SET_VALUE || col == NEW_COL_INIT_STEP || col == NEW_COL_OPTION || col == NEW_COL_REC_PARAM || col == NEW_COL_PRT_CAPUP || col == NEW_COL_PRT_ENGUP || col == 16)
                            {
                                listDftStyleStepCfg.Columns[col].Width = 90;
                            }
                            else if (col == NEW_COL_PRT_AUXVOLTUP || col == NEW_COL_PRT_AUXVOLTLW || col == NEW_COL_PRT_AUXTEMPUP || col == NEW_COL_PRT_AUXTEMPLW || col == NEW_COL_PRT_VOLTDIFF || col == 22)
                            {
                                listDftStyleStepCfg.Columns[col].Width = 110;
                            }
                        }
                    }



                }
            }
        }
        /// <summary>
        /// Unpacks the saved mask: bit i decides whether column NEW_COL_SET_VALUE + i is shown, for
        /// i below NEW_COL_REC_PARAM. Example: a mask of 5 (binary 101) marks NEW_COL_SET_VALUE and
        /// NEW_COL_SET_VALUE + 2 as shown and NEW_COL_SET_VALUE + 1 as hidden. The dictionary is
        /// cleared first, so Add cannot meet a duplicate key.
        /// </summary>
        private void getPrtParamOnShow(uint dwPrtParamState)
        {
            dictPrtParamOnShow.Clear();
            for (int i = 0; i < NEW_COL_REC_PARAM; i++)
            {
                if (((dwPrtParamState >> i) & 0x1) == 1)
                {
                    dictPrtParamOnShow.Add(NEW_COL_SET_VALUE + i, true);
                }
                else
                {
                    dictPrtParamOnShow.Add(NEW_COL_SET_VALUE + i, false);
                }
            }
        }
        /// <summary>
        /// menu菜单打开
        /// </summary>
        private void showPrtParamMenu(bool bShow)
        {
            // In the basic styles every parameter item is hidden whatever bShow says. In the other
            // styles item 7 always stays hidden and the rest follow bShow. Items are indexed by
            // the column constants themselves, plus the literal indexes 8, 9 and 16.
            if (mainForm.m_btStepStyle <= (byte)EnumStepViewStyle.STEP_CFG_BASIC_WIDE)
            {
                menuOnList.Items[7].Visible = false;
                menuOnList.Items[8].Visible = false;
                menuOnList.Items[9].Visible = false;
                menuOnList.Items[NEW_COL_SET_VALUE].Visible = false;
                menuOnList.Items[NEW_COL_INIT_STEP].Visible = false;
                menuOnList.Items[NEW_COL_OPTION].Visible = false;
                menuOnList.Items[NEW_COL_REC_PARAM].Visible = false;
                menuOnList.Items[NEW_COL_PRT_CAPUP].Visible = false;
                menuOnList.Items[NEW_COL_PRT_ENGUP].Visible = false;
                menuOnList.Items[16].Visible = false;
                menuOnList.Items[NEW_COL_PRT_AUXVOLTUP].Visible = false;
                menuOnList.Items[NEW_COL_PRT_AUXVOLTLW].Visible = false;
                menuOnList.Items[NEW_COL_PRT_AUXTEMPUP].Visible = false;
                menuOnList.Items[NEW_COL_PRT_AUXTEMPLW].Visible = false;
            }
            else
            {
                menuOnList.Items[7].Visible = false;//选项
                menuOnList.Items[8].Visible = bShow;
                menuOnList.Items[9].Visible = bShow;
                menuOnList.Items[NEW_COL_SET_VALUE].Visible = bShow;//设定值
                menuOnList.Items[NEW_COL_INIT_STEP].Visible = bShow;//初筛步骤号
                menuOnList.Items[NEW_COL_OPTION].Visible = bShow;//选项
                menuOnList.Items[NEW_COL_REC_PARAM].Visible = bShow;//记录参数
                menuOnList.Items[NEW_COL_PRT_CAPUP].Visible = bShow;//容量上限
                menuOnList.Items[NEW_COL_PRT_ENGUP].Visible = bShow;//能量上限
                menuOnList.Items[16].Visible = bShow;
                menuOnList.Items[NEW_COL_PRT_AUXVOLTUP].Visible = bShow;
                menuOnList.Items[NEW_COL_PRT_AUXVOLTLW].Visible = bShow;
                menuOnList.Items[NEW_COL_PRT_AUXTEMPUP].Visible = bShow;
                menuOnList.Items[NEW_COL_PRT_AUXTEMPLW].Visible = bShow;
            }
        }
        /// <summary>
        /// Each of these handlers toggles one column through ChangePrtParamState and then redraws
        /// all rows, so cells and widths match the new state; toolStripMenuItem9 and
        /// toolStripMenuItem15 pass the literal column indexes 16 and 22.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_SET_VALUE);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_INIT_STEP);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_OPTION);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_REC_PARAM);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_PRT_CAPUP);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_PRT_ENGUP);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(16);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_PRT_AUXVOLTUP);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem11_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_PRT_AUXVOLTLW);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem12_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_PRT_AUXTEMPUP);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem13_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_PRT_AUXTEMPLW);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem14_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(NEW_COL_PRT_VOLTDIFF);
            listDftStyleStepTCfg_DrawAllItems();
        }

        private void toolStripMenuItem15_Click(object sender, EventArgs e)
        {
            ChangePrtParamState(22);
            listDftStyleStepTCfg_DrawAllItems();
        }

        /// <summary>
        /// Switches one column between shown and hidden. The state is held in bit nCol -
        /// NEW_COL_SET_VALUE of mainForm.m_dwPrtParamState, the same layout that getPrtParamOnShow
        /// reads, and the new mask is saved at once through mainForm.btn_SavePrtParamState. The
        /// menu item for column nCol is at index nCol - 2. nCol must already be a key of
        /// dictPrtParamOnShow, or the lookup throws KeyNotFoundException.
        /// </summary>
        private void ChangePrtParamState(int nCol)
        {
            uint dwMaskMoveNum = 1;
            int nSetandRec = nCol - NEW_COL_SET_VALUE;
            // Example: nCol = NEW_COL_SET_VALUE + 3 gives the mask 1 << 3 = 8.
            dwMaskMoveNum = dwMaskMoveNum << nSetandRec;
            // The column is being hidden, so the item now offers Show and the bit is cleared by
            // ANDing with the inverted mask.
            if (dictPrtParamOnShow[nCol])
            {
                menuOnList.Items[nCol - 2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Show);//"显示";
                dictPrtParamOnShow[nCol] = false;
                mainForm.m_dwPrtParamState = mainForm.m_dwPrtParamState & (~dwMaskMoveNum);
            }
            else
            {
                // The column is being shown, so the item now offers Hide and the bit is set by
                // ORing with the mask.
                menuOnList.Items[nCol - 2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Hide);//"隐藏";
                dictPrtParamOnShow[nCol] = true;
                mainForm.m_dwPrtParamState = mainForm.m_dwPrtParamState | dwMaskMoveNum;
            }
            mainForm.btn_SavePrtParamState();
            // Widths are applied only after both the dictionary and the mask have changed, so the
            // list matches the saved state.
            ChangeListDftStyleStepCfgWidth();
            // Appends the parameter's name to the Show or Hide word set above, so the label reads
            // as that word followed by a name such as the current upper limit; a column with no
            // case here keeps only the word.
            switch (nCol)
            {
                case NEW_COL_SET_VALUE:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);// "电流上限";              
                    break;
                case NEW_COL_INIT_STEP:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);// "电流下限";
                    break;
                case NEW_COL_OPTION:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);// "电压上限";
                    break;
                case NEW_COL_REC_PARAM:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);// "电压下限";
                    break;
                case NEW_COL_PRT_CAPUP:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);// "容量上限";
                    break;
                case NEW_COL_PRT_ENGUP:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);// "能量上限";
                    break;
                case 16:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltInspect);// "电压审查";
                    break;
                case NEW_COL_PRT_AUXVOLTUP:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltUpper);// "单路电压上限";
                    break;
                case NEW_COL_PRT_AUXVOLTLW:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtSingleVoltLower);// "单路电压下限";
                    break;
                case NEW_COL_PRT_AUXTEMPUP:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);// "温度上限";
                    break;
                case NEW_COL_PRT_AUXTEMPLW:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);// "温度下限";
                    break;
                case NEW_COL_PRT_VOLTDIFF:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltDiff);// "电压差值";
                    break;
                case 22:
                    menuOnList.Items[nCol - 2].Text = menuOnList.Items[nCol - 2].Text + multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrDiff);//  "电流差值";
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 获得名字
        /// </summary>
        /// <param name="m_strParamNameS"></param>
        public void GetvcParamNameS(ref List<ParamName> m_strParamNameS)
        {
            // Returns the same list object held in mainForm.m_vcParamNameS rather than a copy, so
            // changes made through it are seen by mainForm.
            m_strParamNameS = mainForm.m_vcParamNameS;
        }

        public void GetVarDBCMode(ref byte m_btVarDBCMode)
        {
            // Copies the byte value, so later changes on mainForm do not reach the caller's
            // variable.
            m_btVarDBCMode = mainForm.m_btVarDBCMode;
        }


        //列表右键菜单
        private void listDftStyleStepCfg_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A header click opens the parameter menu only in the wider styles and only when the
            // list is editable.
            if (mainForm.m_btStepStyle <= (byte)EnumStepViewStyle.STEP_CFG_BASIC_WIDE || m_bReadOnly)
            {
                return;
            }
            else
            {
                int scrollX = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 0);
                int scrollY = mainWindow.GetScrollPos(listDftStyleStepCfg.Handle, 1);
                // The pointer position is kept in m_PointMouse, and the menu opens at that point
                // in the list's client coordinates.
                m_PointMouse = listDftStyleStepCfg.PointToClient(System.Windows.Forms.Control.MousePosition);
                int x = m_PointMouse.X;
                int y = m_PointMouse.Y;
                Point pp = new Point(x, y);

                // Items 0 to 6 are hidden, so a header click shows only the parameter show/hide
                // items.
                menuOnList.Items[0].Visible = false;
                menuOnList.Items[1].Visible = false;
                menuOnList.Items[2].Visible = false;
                menuOnList.Items[3].Visible = false;
                menuOnList.Items[4].Visible = false;
                menuOnList.Items[5].Visible = false;
                menuOnList.Items[6].Visible = false;

                showPrtParamMenu(true);


                menuOnList.Show(listDftStyleStepCfg, pp.X, pp.Y);
            }
        }
        /// <summary>
        /// Appends to strToopTip, in this order and with no separators, the end-condition name with
        /// its unit, the comparison operator, the end value, two spaces and the jump action. Each
        /// part stays empty unless its bit is set in dataItem.bitMap, and the operator and the
        /// value also need pos_endCond. The unit comes from mainForm.m_ParamUnit when its field for
        /// that quantity is above 0, and otherwise from the type in endCond.
        /// </summary>
        private void GetToopTipStr(ref string strToopTip, ITEM_VALUE_SINGLE dataItem, int nStepIndex)
        {
            string strTemp;

            ChlParamUnitVal unit = mainForm.m_ParamUnit;
             if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0)
             {
                 if (dataItem.endCond == EnumUnitType.eUnit_Curr)
                 {
                     if (unit.CurUnit > 0)
                     {
                         strTemp = Misc.EnumUnitTypeToStr(dataItem.endCond);
                         strTemp += Misc.UnitStrWithTag((EnumUnitType)unit.CurUnit);
                     }
                     else
                    {
                         strTemp = Misc.EnumUnitTypeToStr(dataItem.endCond);
                         strTemp += Misc.UnitStrWithTag(dataItem.endCond);
                     }          
                 }
                 else
                 {
                     strTemp = Misc.EnumUnitTypeToStr(dataItem.endCond);
                     // A time condition shows its name alone, with no unit suffix.
                     if (EnumUnitType.eUnit_Time == dataItem.endCond)
                     {

                     }
                     else if (EnumUnitType.eUnit_Time == dataItem.endCond || EnumUnitType.eUnit_OtherVar == dataItem.endCond)
                     {
                         // For a condition on another variable, the name is replaced by that
                         // variable's parameter name, read from stop condition 0 of step
                         // nStepIndex; when condition 0 is null the text is empty.
                         if (EnumUnitType.eUnit_OtherVar == dataItem.endCond && m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0] != null)
                         {
                             strTemp = "";
                             strTemp = getParamNameByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID);
                             // When the ID is above 65536 and has a known name, it is replaced by
                             // the ID that gGetParamNameIDByReloadID returns for that name. The
                             // result is written into the step configuration and into
                             // dataItem.endCondID, so building a tooltip can change stored step
                             // data.
                             if (strTemp != "" && (m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID > 65536))
                             {
                                 m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID, strTemp);
                                 dataItem.endCondID = m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID;
                             }
                         }
                         else
                         {
                             strTemp = "";
                         }
                     }
                     else if (EnumUnitType.eUnit_Volt == dataItem.endCond)
                     {
                         if (unit.VolUnit > 0)
                         {
                             strTemp += Misc.UnitStrWithTag((EnumUnitType)unit.VolUnit);
                         }
                         else
                         {
                             strTemp += Misc.UnitStrWithTag(dataItem.endCond);
                         }
                     }
                     else if (EnumUnitType.eUnit_Cap == dataItem.endCond)
                     {
                         if (unit.CapUnit > 0)
                         {
                             strTemp += Misc.UnitStrWithTag((EnumUnitType)unit.CapUnit);
                         }
                         else
                         {
                             strTemp += Misc.UnitStrWithTag(dataItem.endCond);
                         }
                     }
                     else if (EnumUnitType.eUnit_Power == dataItem.endCond)
                     {
                         if (unit.PowerUnit > 0)
                         {
                             strTemp += Misc.UnitStrWithTag((EnumUnitType)unit.PowerUnit);
                         }
                         else
                         {
                             strTemp += Misc.UnitStrWithTag(dataItem.endCond);
                         }
                     }
                     else if (EnumUnitType.eUnit_IR == dataItem.endCond)
                     {
                         if (unit.IRUnit > 0)
                         {
                             strTemp += Misc.UnitStrWithTag((EnumUnitType)unit.IRUnit);
                         }
                         else
                         {
                             strTemp += Misc.UnitStrWithTag(dataItem.endCond);
                         }
                     }
                     else if (EnumUnitType.eUnit_Eng == dataItem.endCond)
                     {
                         if (unit.EngUnit > 0)
                         {
                             strTemp += Misc.UnitStrWithTag((EnumUnitType)unit.EngUnit);
                         }
                         else
                         {
                             strTemp += Misc.UnitStrWithTag(dataItem.endCond);
                         }
                     }
                     else
                     {
                         // Any other condition takes the unit suffix of its own type.
                         strTemp += Misc.UnitStrWithTag(dataItem.endCond);
                     }
                 }
                 strToopTip = strToopTip + strTemp;
             }
             else
             {
                 strToopTip = strToopTip + "";
             }
             


            if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0 && (dataItem.bitMap & bts_single_new.pos_endCondOp) != 0)
            {
                strTemp = Misc.EnumCndStepOpToStr(dataItem.endCondOp);
            }
            else
            {
                strTemp = "";
            }
            strToopTip = strToopTip + strTemp;

            if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0 && (dataItem.bitMap & bts_single_new.pos_endCondValue) != 0)
            {
                // A fixed value is formatted as a number, while a value taken from a variable
                // shows that variable's name instead.
                if (!dataItem.m_bEndCondValueSetVar)
                {
                    if (dataItem.endCond == EnumUnitType.eUnit_Time)
                    {
                        // Time values use the eUnit_Time_HMSMillS format whatever the unit
                        // settings, and skip the trimming below.
                        strTemp = Misc.ChangeToString(dataItem.endCondValue, EnumUnitType.eUnit_Time_HMSMillS);
                    }
                    else
                    {
                        if (EnumUnitType.eUnit_Curr == dataItem.endCond)
                        {
                            if (unit.CurUnit > 0)
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)unit.CurUnit);
                            }
                            else
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                            }
                        }
                        else if (EnumUnitType.eUnit_Volt == dataItem.endCond)
                        {
                            if (unit.VolUnit > 0)
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)unit.VolUnit);
                            }
                            else
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                            }
                        }
                        else if (EnumUnitType.eUnit_Cap == dataItem.endCond)
                        {
                            if (unit.CapUnit > 0)
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)unit.CapUnit);
                            }
                            else
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                            }
                        }
                        else if (EnumUnitType.eUnit_Power == dataItem.endCond)
                        {
                            if (unit.PowerUnit > 0)
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)unit.PowerUnit);
                            }
                            else
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                            }
                        }
                        else if (EnumUnitType.eUnit_IR == dataItem.endCond)
                        {
                            if (unit.IRUnit > 0)
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)unit.IRUnit);
                            }
                            else
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                            }
                        }
                        else if (EnumUnitType.eUnit_Eng == dataItem.endCond)
                        {
                            if (unit.EngUnit > 0)
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)unit.EngUnit);
                            }
                            else
                            {
                                strTemp = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                            }
                        }
                        else
                        {
                            strTemp = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                        }
                        // TrimFloatStr is applied to every non-time value after it has been
                        // formatted in the chosen unit.
                        strTemp = Misc.TrimFloatStr(ref strTemp);
                    }
                }
                else
                {
                    // The variable name needs a step at nStepIndex whose stop condition 0 has
                    // m_bEndCondValueType set; otherwise the value part is empty. IDs above 65536
                    // are remapped in the same way as the end-condition name, writing into
                    // endCondValID and dataItem.endCondValVarID.
                    if (m_stepTCfg.Count > nStepIndex)
                    {
                        if (m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType)
                        {
                            strTemp = getParamNameByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID);
                            if (strTemp != "" && m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID > 65536)
                            {
                                m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID, strTemp);
                                dataItem.endCondValVarID = m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID;
                            }
                        }
                        else
                        {
                            strTemp = "";
                        }
                    }
                    else
                    {
                        strTemp = "";
                    }
                }
                
            }
            else
            {
                strTemp = "";
            }
            strToopTip = strToopTip + strTemp;




            if ((dataItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
            {
                // These action types print their own text, and a jump prints goto with the target
                // step, so dwJumpNo = 5 gives "goto 5"; any other type falls back to the next-step
                // text.
                if (dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_PROTECT
                   || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_STOP || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_SUSPEND
                   || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_COMPLETE || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_GET_CAP
                   || dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_AND)
                {
                    strTemp = Misc.EnumCndStepJumpTypeToStr(dataItem.dwJumpType);
                }
                else if (dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                {
                    strTemp = "goto ";
                    strTemp = strTemp + string.Format("{0}", dataItem.dwJumpNo);
                }
                else
                {
                    strTemp = Misc.EnumCndStepJumpTypeToStr(TagCondActType.ENUM_COND_ACT_NEXT_STEP);
                }
            }
            else
            {
                strTemp = "";
            }

            // Two spaces always separate the value from the action, even when the action text is
            // empty.
            strToopTip = strToopTip + "  ";
            strToopTip = strToopTip + strTemp;
        }

        #region[释放资源]
        /// <summary>
        /// When disposing, releases the designer's components container and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)//释放资源
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
