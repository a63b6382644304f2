/*
 * Handles a click on the advanced step-configuration list. It finds the clicked row and column
 * from the stored mouse point, then either shows the right-click menu or, on a left click, inserts
 * rows, opens a parameter dialog, or starts an inline editor for the clicked cell. Row data lives
 * in m_dataAdv for the displayed rows and m_stepTCfg for per-row step settings; the insert below
 * puts entries at the same index in both, and edits write chosen values back into them and into
 * the list view's cells. The m_bInitStep flag blocks re-entry while a click is handled. m_lastRow
 * and m_lastMainRow carry the previous selection between clicks, and nShiftFirstRow holds the
 * anchor of a Shift range. Step styles above 1 are handed to listDftStyleStepCfg_ClickSimple
 * before any of this runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Linq;
using OfficeOpenXml;
using System.Drawing.Imaging;
using OfficeOpenXml.Style;



namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        #region 鼠标在电流模式结束条件列表单击事件
        /// <summary>
        /// Runs on each click of listDftStyleStepCfg. Nothing happens while bEditVarNameOk is false
        /// or while m_bInitStep is already cleared by a call still in progress. The bEditVarNameOk
        /// return comes before m_bInitStep is touched, so that flag keeps its value.
        /// </summary>
        private void listDftStyleStepCfg_Click(object sender, EventArgs e)  // 添加 _Click 2012-03-27
        {
            if (!bEditVarNameOk) return;
            if (!m_bInitStep) return;
            // m_bInitStep works as a re-entry guard. It is cleared here and set back to true on
            // every path that reaches the end, and before each early return below.
            m_bInitStep = false;
            // Editors left over from an earlier click are hidden first. The branches below may
            // then open a new one for the clicked cell.
            hideDynamicCtrls();
            // Step styles above 1 use the simpler handler, and none of the hit-testing below runs
            // for them.
            if (mainForm.m_btStepStyle > (byte)0x01)
            {
                listDftStyleStepCfg_ClickSimple();
                return;
            }
            // Only the horizontal offset feeds the column search below. There it turns the
            // client-area x into a position within the full row width, so scrolled columns are
            // still found.
            int xScrollPos = mainWindow.GetScrollPos(this.listDftStyleStepCfg.Handle, (int)ScrollBarType.SbHorz); //横向滚动条位置
            int yScrollPos = mainWindow.GetScrollPos(this.listDftStyleStepCfg.Handle, (int)ScrollBarType.SbVert); //竖向滚动条位置

            // Click events carry no mouse position, so the point comes from m_PointMouse, which
            // has to hold this click's location before the handler runs.
            int x = m_PointMouse.X;
            int y = m_PointMouse.Y;
            Point pt = new Point(x, y); ;

            // HitTest maps the point to a list item. lineID stays -1 when no item lies under the
            // point.
            ListViewHitTestInfo hit = this.listDftStyleStepCfg.HitTest(pt);
            int lineID = -1;
            //首行插入新行
            if (hit.Item != null)
            {
                lineID = this.listDftStyleStepCfg.Items.IndexOf(hit.Item);
            }
            else
            {
                // When rows exist, a click that hits no item does nothing, and the guard is
                // restored before returning.
                if (m_dataAdv.Count > 0)//没点击到记录列表列表
                {
                    m_bInitStep = true;
                    return;
                }
                else
                {
                    ListView lv = (ListView)sender;
                    // With no rows at all, only clicks within a band of twice (image height + top
                    // margin) from the top are handled, and they go on with m_currRow = 0 as the
                    // insert position. Example: a 20-pixel image and a 3-pixel margin give 46, so
                    // y = 40 goes on while y = 50 returns.
                    int headHeight = lv.Columns[0].ImageList.ImageSize.Height + lv.Margin.Top;
                    headHeight = headHeight * 2;
                    if (y > headHeight) { m_bInitStep = true; return; }
                    m_currRow = 0;//弹出菜单插入时top
                }
            }
            //计算列数
            int sumClmWidth = 0;
            // Walks the columns in collection order, adding widths until the total passes x plus
            // the scroll offset; clmID is then the clicked column. Example: widths 60, 80 and 100
            // with x = 90 and no scroll give 60, then 140 > 90, so clmID = 1.
            int clmID = 0;
            for (clmID = 0; clmID < this.listDftStyleStepCfg.Columns.Count; clmID++)
            {
                sumClmWidth = sumClmWidth + this.listDftStyleStepCfg.Columns[clmID].Width;
                if (sumClmWidth > x + xScrollPos)
                {
                    break;
                }
            }
            // If the loop ran out, the point lies right of the last column, or the list has no
            // columns, and the click is ignored.
            if (clmID >= this.listDftStyleStepCfg.Columns.Count)//点在行最右面空余区
            {
                m_bInitStep = true;
                return;
            }
            m_currClm = clmID;
            // A hit item that also has an entry in m_dataAdv becomes the current row.
            if (lineID < this.m_dataAdv.Count && lineID >= 0)
            {
                m_currRow = lineID;

            }
            else//滚动最下面点行下面的空白时lineID = -1;
            {
                // A miss with rows present already returned above, so this branch with rows is
                // reached when the hit item's index is not below m_dataAdv.Count. Its right-click
                // menu offers only items 3, 5 and 6.
                if (m_dataAdv.Count > 0)//点刚好在记录列表下空白行不点击任何行添加时
                {
                    if (m_MouseButton == MouseButtons.Right && !m_bReadOnly)
                    {
                        menuOnList.Items[0].Visible = false;//暂停msgStepName_Pause 2014-01-02添加
                        menuOnList.Items[1].Visible = false;//停止msgStepName_Stop2014-01-02添加
                        menuOnList.Items[2].Visible = false; //粘贴 msgCellPaste
                        menuOnList.Items[3].Visible = true;  //在此行增加一个测试步
                        menuOnList.Items[4].Visible = false;//在此之后增加附加变量组
                        menuOnList.Items[5].Visible = true;  //msgAppendCondition
                        menuOnList.Items[6].Visible = true;//编辑step 设置值

                        menuOnList.Show(this.listDftStyleStepCfg, pt.X, pt.Y);    // 右键（弹出菜单）
                    }
                    // The list is redrawn. Unless Ctrl is held on an editable list, the previous
                    // row is selected again, focused and made the current row, so this click keeps
                    // the earlier selection.
                    listDftStyleStepTCfg_DrawAllItems();
                    if (m_lastRow >= 0 && m_lastRow < this.listDftStyleStepCfg.Items.Count)//点空白也取消以前选择状态2012-09-12
                    {
                        if (!m_bCtrl || m_bReadOnly)
                        {
                            // With UseItemStyleForSubItems off, each cell keeps its own colors
                            // while the row is selected.
                            listDftStyleStepCfg.Items[m_lastRow].UseItemStyleForSubItems = false;
                            listDftStyleStepCfg.Items[m_lastRow].Selected = true;
                            listDftStyleStepCfg.Focus();
                            m_currRow = m_lastRow;
                        }
                    }
                    m_bInitStep = true;
                    return;
                }
                else
                {
                    // Reached with an empty m_dataAdv. The header test repeats here because this
                    // path can also start from a hit item, which skipped the first test.
                    ListView lv = listDftStyleStepCfg;
                    int headHeight = lv.Columns[0].ImageList.ImageSize.Height + lv.Margin.Top; ;
                    headHeight = headHeight * 2;
                    // This mirrors the header-band test above, and the guard is restored before
                    // returning there too.
                    if (pt.Y > headHeight) { m_bInitStep = true; return; }
                    m_currRow = 0;//弹出菜单插入时top
                }
            }
            #region 鼠标右键弹出菜单
            // Right click on an editable list: menu items are set for the current row, and then
            // the step context is updated as on a left click. A right click on a read-only list
            // takes the left-click branch instead.
            if (m_MouseButton == MouseButtons.Right && !m_bReadOnly)
            {
                // The menu is only set up when rows exist. With an empty list m_currRow is 0,
                // which is not below m_dataAdv.Count, so the step lookup below is skipped as well.
                if (m_dataAdv.Count > 0)
                {
                    // Items 0, 1 and 4 are hidden on the last data row and shown on any other.
                    // Example: with 5 rows, m_currRow = 4 hides them and m_currRow = 3 shows them.
                    if (m_currRow + 1 == m_dataAdv.Count) //不能在最后一行下插入步
                    {
                        menuOnList.Items[(byte)0].Visible = false;
                        menuOnList.Items[(byte)1].Visible = false;
                        menuOnList.Items[(byte)4].Visible = false;
                    }
                    else
                    {
                        menuOnList.Items[(byte)0].Visible = true;
                        menuOnList.Items[(byte)1].Visible = true;
                        menuOnList.Items[(byte)4].Visible = true;
                    }
                    // Paste (item 2) appears only when m_stepsCopy holds copied steps.
                    menuOnList.Items[(byte)2].Visible = (m_stepsCopy.Count > 0) ? true : false;
                    menuOnList.Items[(byte)3].Visible = true;
                    //右键菜单选取时复制选取行内容到内部变量vector中
                    if (m_currRow >= 0 && m_currRow < this.listDftStyleStepCfg.Items.Count)
                    {
                        // bRightCopyCtrlRows is called for the clicked row only when it is inside
                        // the list view's item range, and always before the menu is shown.
                        bRightCopyCtrlRows(m_currRow);
                    }
                    menuOnList.Items[(byte)5].Visible = true;
                    menuOnList.Items[(byte)6].Visible = true;

                    menuOnList.Show(this.listDftStyleStepCfg, pt.X, pt.Y);    // 右键（弹出菜单）
                }
                //ADV
                #region
                int stepLineID = -1, stepLineNO = -1;
                // SearchStepLineNo turns the row's step ID into the step's line number, which the
                // code uses 1-based: stepLineNO - 1 indexes the step's main row here and in the
                // left-click branch. Example: stepLineNO = 4 reads the type from m_dataAdv[3].
                if (m_currRow < m_dataAdv.Count)
                {
                    stepLineID = m_dataAdv[m_currRow].dwStepID;
                    stepLineNO = SearchStepLineNo(stepLineID);//找到指定id步所在的步序号
                    m_currMainRow = stepLineNO;
                    m_currStepType = m_dataAdv[stepLineNO - 1].dwStepType;
                    // Column 0 clears the start-step box, except for stop steps or when
                    // mainForm.m_type is 3.
                    if (m_currClm == 0 && EnumStepType.stStop != m_currStepType && mainForm.m_type != 3)//以免选择时修改跳转
                    {
                        itxtStartStepIdx.Text = "";
                    }
                    // Position state changes only when the main row changes. The previous main
                    // row, if there is one (-1 means none yet), goes to getStepTPos before the new
                    // one goes to setStepTPos, and m_lastMainRow then holds the new row for the
                    // next click.
                    if (m_currMainRow != m_lastMainRow)
                    {
                        if (-1 != m_lastMainRow)getStepTPos(m_lastMainRow);
                        setStepTPos(m_currMainRow);
                        m_lastMainRow = m_currMainRow;
                    }
                }
                #endregion
            }
            #endregion
            else  //左键
            {
                // bModify marks that rows were added or inserted and the list must be redrawn.
                // bInsBla marks that this click just created the first row.
                bool bModify = false, bInsBla = false;
                // Clicking column 2 of the empty first row on an editable list creates the first
                // row (m_nRowCnt goes from 0 to 1). Two more follow after the reserved-ID check
                // below, giving 3 rows in all.
                if (m_currRow == 0 && 2 == m_currClm && 0 == m_nRowCnt && !m_bReadOnly)  // 控制首（空）行第3（init)列点击，自动插入第2（初始）和第3（结束）行
                {
                    m_nRowCnt++;
                    bInsBla = true;
                    data_AddItem(m_nRowCnt, false);
                    bModify = true;
                }
                // Step IDs of 255 and above are system-reserved rows, and the click does nothing
                // on them. This return restores m_bInitStep first.
                if (m_currRow < m_nRowCnt && m_dataAdv[m_currRow].dwStepID >= 255) { m_bInitStep = true; return; }//系统保留标志不操作
                // The second and third automatic rows are added with counts 2 and 3; the first of
                // them passes true and the second false to data_AddItem.
                if (bInsBla && !m_bReadOnly)
                {
                    m_nRowCnt++;
                    data_AddItem(m_nRowCnt, true);
                    m_nRowCnt++;
                    data_AddItem(m_nRowCnt, false);
                    bModify = true;
                }
                //加入闭环追加条件
                int stepLineID = -1, stepLineNO = -1;
                // IsAddCondition decides whether a click on a condition-add row may insert a new
                // condition line for this step.
                bool IsAddCondition = false;
                if (m_currRow < m_dataAdv.Count)
                {
                    // Same lookup as on the right-click path. Here it also feeds stepLineNum and
                    // every dialog below.
                    stepLineID = m_dataAdv[m_currRow].dwStepID;
                    stepLineNO = SearchStepLineNo(stepLineID);//找到指定id步所在的步序号
                    m_currMainRow = stepLineNO;
                    m_currStepType = m_dataAdv[stepLineNO - 1].dwStepType;
                    if (m_currClm == 0 && EnumStepType.stStop != m_currStepType && mainForm.m_type != 3) //以免选择时修改跳转
                    {
                        itxtStartStepIdx.Text = "";
                    }
                    if (m_currMainRow != m_lastMainRow)
                    {
                        if (-1 != m_lastMainRow) getStepTPos(m_lastMainRow);
                        setStepTPos(m_currMainRow);
                        m_lastMainRow = m_currMainRow;
                    }

                    //添加附加条件tag  新建工步的限制比较详细加入详细的列就不用特殊判断了2014-11-07添加
                    int stepLineNum = Adv_GetStepLineCountByIndex(stepLineNO - 1);

                    // Allowed cases: column 3 of a stChgCurrVolt, stDChgCurrVolt, stCycle,
                    // stChgPowerVolt or stDChgPowerVolt step with fewer than 2 lines; column 3 of
                    // a stConstom step with fewer than 3 lines; or column 5 for any step type.
                    // Example: a stCycle step with 1 line clicked in column 3 qualifies, but with
                    // 2 lines only a column-5 click does.
                    if (
                        ((m_currClm == 3) && (stepLineNum < 2)
                        &&
                        ((EnumStepType.stChgCurrVolt == m_dataAdv[stepLineNO - 1].dwStepType)
                        || (EnumStepType.stDChgCurrVolt == m_dataAdv[stepLineNO - 1].dwStepType)
                        || (EnumStepType.stCycle == m_dataAdv[stepLineNO - 1].dwStepType)
                        || (EnumStepType.stChgPowerVolt == m_dataAdv[stepLineNO - 1].dwStepType)
                        || (EnumStepType.stDChgPowerVolt == m_dataAdv[stepLineNO - 1].dwStepType))
                        )
                        ||
                        (m_currClm == 5)
                        ||
                        (((m_currClm == 3) && (stepLineNum < 3))
                        &&
                        EnumStepType.stConstom == m_dataAdv[stepLineNO - 1].dwStepType)
                       )
                    {
                        IsAddCondition = true;
                    }
                }
                // A new condition line is inserted only when the clicked row itself is a
                // stConditionAdd row, the step allows it, the step is not stPause, stStop or
                // stMeasureRes, and the list is editable.
                if ((m_currRow < m_nRowCnt && m_dataAdv[m_currRow].dwStepType == EnumStepType.stConditionAdd)
                    && IsAddCondition
                    && EnumStepType.stPause != m_dataAdv[stepLineNO - 1].dwStepType
                    && EnumStepType.stStop != m_dataAdv[stepLineNO - 1].dwStepType
                    && EnumStepType.stMeasureRes != m_dataAdv[stepLineNO - 1].dwStepType
                    && !m_bReadOnly
                    )
                {
                    //控制附加条件标题点击后显示 
                    m_vptSelected.Clear();
                    // The selection is reset to the single clicked cell, stored as (row, column).
                    Point p = new Point(m_currRow, m_currClm);
                    m_vptSelected.Add(p);
                    // The new line takes the clicked row's step ID, a 1-based line number, type
                    // stCondition and a next-step jump. It is inserted at m_currRow, so the
                    // stConditionAdd row moves down by one. Example: clicking the add row at index
                    // 6 puts the new condition at 6 with dwLineID 7 and moves the add row to 7.
                    ITEM_VALUE_SINGLE tStepIDInfo = new ITEM_VALUE_SINGLE(0x0); //同一测试步public UInt32 lineID 和dwStepType之间自动对齐填充0字节
                    tStepIDInfo.dwLineID = m_currRow + 1;
                    tStepIDInfo.dwStepID = m_dataAdv[m_currRow].dwStepID;
                    tStepIDInfo.dwStepType = EnumStepType.stCondition;
                    tStepIDInfo.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                    m_dataAdv.Insert(m_currRow, tStepIDInfo);
                    m_nRowCnt++;
                    // A matching StepInfoT is built from the new item and inserted at the same
                    // index in m_stepTCfg, so both lists keep one entry per row; m_nRowCnt was
                    // already raised to count it.
                    StepInfoT tStepInfo = new StepInfoT();
                    GetStepInfoTFromListItem(ref tStepInfo, tStepIDInfo);
                    m_stepTCfg.Insert(m_currRow, tStepInfo);
                    bModify = true;
                    Adv_SortStepIDAndLineID();//插入追加条件新行后重新排序
                }
                // The redraw runs once, after all inserts made by this click.
                if (bModify && !m_bReadOnly) //重绘
                {
                    listDftStyleStepTCfg_DrawAllItems();
                }
                // In mainForm mode 2 the clicked row's step ID becomes the jump target. It is
                // shown in the start-step box only when positive; every other case sets -1.
                if (2 == mainForm.m_mode && m_currRow < m_dataAdv.Count)
                {
                    // With an empty list there is no row to read, so that case takes the else
                    // branch.
                    m_nJumpStepLineID = (int)m_dataAdv[m_currRow].dwStepID;
                    if (m_nJumpStepLineID > 0) itxtStartStepIdx.Text = m_nJumpStepLineID.ToString();
                }
                else
                {
                    m_nJumpStepLineID = -1;
                }

                // strNULL is only passed by reference to gGetParamNameIDBywinSel below.
                string strNULL = "";
                if (m_currRow < m_nRowCnt)
                {
                    // EditSubLabel tries to start inline editing of the clicked cell. Its result
                    // decides below whether a parameter dialog may open instead.
                    m_bEditing = EditSubLabel(m_currRow, m_currClm, false);
                    if ((m_currRow >= 0) && (m_currRow < listDftStyleStepCfg.Items.Count))
                    {
                        // Shift-range selection: a plain click makes this row the anchor and
                        // passes it to bCopyCtrlRows. A Shift click with an anchor above it clears
                        // m_vcRowCtrl and passes every row from the anchor down to this one.
                        // Example: anchor 2, then Shift on row 5, copies rows 2, 3, 4 and 5. The
                        // anchor is reset after any Shift click, so a Shift click at or above the
                        // anchor copies nothing.
                        if (!m_bShift)
                        {
                            nShiftFirstRow = m_currRow;
                            // Writes the anchor row to the console output.
                            Console.WriteLine("ShiftFirstRow-0 : " + nShiftFirstRow);
                            bCopyCtrlRows(m_currRow);
                        }
                        else
                        {

                            if (nShiftFirstRow >= 0 && nShiftFirstRow < m_currRow)
                            {
                                m_vcRowCtrl.Clear();//每次清空
                                for (int i = nShiftFirstRow; i <= m_currRow; i++)
                                {
                                    bCopyCtrlRows(i);
                                }
                            }
                            nShiftFirstRow = -1;

                        }

                    }
                    // Dialogs for special step types open only when no inline editor was started.
                    // Each of them reads the step type from the main row through stepLineNO - 1.
                    if (!m_bEditing)  //双击时添加参数如DCR测试没有标志必须为单击时
                    {
                        if (EnumStepType.stMeasureRes == m_dataAdv[stepLineNO - 1].dwStepType)
                        {
                            if ((3 == m_currClm) || (4 == m_currClm))
                            {
                                // The DCR dialog starts from default parameters unless the step's
                                // DCR control bit is set, in which case the stored stDCRPrm is
                                // used. Variables, parameter names, message packs and units come
                                // from mainForm.
                                StepInfoT tmStepCfg = m_stepTCfg[stepLineNO - 1];
                                st_DCRPrm pDCRPrm = new st_DCRPrm((byte)0);
                                if (tmStepCfg.IsEnableCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_PARA_DCR))
                                {
                                    pDCRPrm = tmStepCfg.stDCRPrm;
                                }
                                ConstomVarS AddConstomVarS = mainForm.m_AddConstomVarS;
                                List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
                                MsgSubPackTAddS MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
                                ChlParamUnitVal ParamUnit = mainForm.m_ParamUnit;//防止单位未初始化与AddConstomVarS.m_vcVarUnit两个记录不一致

                                DCRConfWindow DCRWindow = new DCRConfWindow(pDCRPrm, MsgSubPackTAddS, ref AddConstomVarS, ref vcParamNameS, mainForm.m_btVarDBCMode, ParamUnit, m_bReadOnly);
                                // Saved only on OK on an editable list. The control bits are
                                // cleared, then the DCR bit is set and the dialog's parameters are
                                // stored.
                                if (DCRWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
                                {
                                    tmStepCfg.ClearCtrlPrmBit(); //每次都清空
                                    tmStepCfg.SetCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_PARA_DCR, true);
                                    tmStepCfg.stDCRPrm = DCRWindow.m_stDCRPrm;
                                }
                            }
                        }
                        if (EnumStepType.stPulse == m_dataAdv[stepLineNO - 1].dwStepType)
                        {
                            if ((3 == m_currClm) || (4 == m_currClm)) //双击参数列响应 pulse 设置窗口
                            {
                                // Pulse editing follows the same pattern with the pulse bit. With
                                // no stored pulse parameters the dialog opens with bPulseReadOnly
                                // false even on a read-only list, but the result is not saved
                                // there, because saving also needs !m_bReadOnly.
                                StepInfoT tmStepCfg = m_stepTCfg[stepLineNO - 1];
                                st_PulsePrm tmPulseSet = new st_PulsePrm((byte)0x10);
                                bool bPulseReadOnly = false;
                                if (tmStepCfg.IsEnableCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_UPPULSE))
                                {
                                    tmPulseSet = tmStepCfg.stPulsePrm;
                                    bPulseReadOnly = m_bReadOnly;
                                }
                                ConstomVarS AddConstomVarS = mainForm.m_AddConstomVarS;
                                List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
                                MsgSubPackTAddS MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
                                ChlParamUnitVal ParamUnit = mainForm.m_ParamUnit;//防止单位未初始化与AddConstomVarS.m_vcVarUnit两个记录不一致

                                PulseConfWindow PulseWindow = new PulseConfWindow(tmPulseSet, MsgSubPackTAddS, ref AddConstomVarS, ref vcParamNameS, mainForm.m_btVarDBCMode, ParamUnit, bPulseReadOnly);
                                // Test description, battery model and batch are byte fields
                                // decoded with Encoding.Default for the dialog, together with the
                                // material and capacity values.
                                PulseWindow.setTestInfo(Encoding.Default.GetString(m_testInfo.szDesc), Encoding.Default.GetString(m_testInfo.szBatteryModel), Encoding.Default.GetString(m_testInfo.szBatch), m_testInfo.fMaterialQuality, m_testInfo.fSpecCap);
                                if (PulseWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
                                {
                                    // 关闭编辑窗口时存储需要清空CtrlParaBit
                                    tmStepCfg.ClearCtrlPrmBit(); //每次都清空
                                    tmStepCfg.SetCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_UPPULSE, true);
                                    tmStepCfg.stPulsePrm = PulseWindow.m_stPulse;
                                }
                            }
                        }
                        if (EnumStepType.stCycVolt == m_dataAdv[stepLineNO - 1].dwStepType)
                        {
                            if ((3 == m_currClm) || (4 == m_currClm))
                            {
                                // For stCycVolt the dialog starts from pCVPrm. When the CV bit is
                                // set, DeepClone fills it from the stored stCVPrm; otherwise it
                                // keeps the value built just above. The read-only flag follows the
                                // same rule as for pulse steps.
                                StepInfoT tmStepCfg = m_stepTCfg[stepLineNO - 1];
                                st_CVPrm pCVPrm = new st_CVPrm(0x100);
                                bool bCVReadOnly = false;
                                if (tmStepCfg.IsEnableCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_FOR_CV))
                                {
                                    tmStepCfg.stCVPrm.DeepClone(ref pCVPrm);
                                    bCVReadOnly = m_bReadOnly;
                                }
                                ChlParamUnitVal ParamUnit = mainForm.m_ParamUnit;
                                CVConfWindow CVWindow = new CVConfWindow(pCVPrm, ParamUnit, mainForm.fChlRangeMaxVolt, bCVReadOnly);
                                CVWindow.StartPosition = FormStartPosition.CenterParent;
                                if (CVWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly)
                                {
                                    // 关闭编辑窗口时存储需要清空CtrlParaBit
                                    tmStepCfg.ClearCtrlPrmBit(); //每次都清空
                                    tmStepCfg.SetCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_FOR_CV, true);

                                    // On OK the bits are reset to the CV bit, and the dialog's
                                    // m_stCV is written into the step's stCVPrm through DeepClone.
                                    CVWindow.m_stCV.DeepClone(ref tmStepCfg.stCVPrm);
                                }
                            }
                        }
                        // 添加模拟工步参数编辑2012-06-11
                        if (EnumStepType.stSim == m_dataAdv[stepLineNO - 1].dwStepType)
                        {
                            if (3 == m_currClm) //参数列响应
                            {
                                // The stored file name is a fixed byte field. Decoding it and
                                // trimming '\0' from both ends gives the path text.
                                StepInfoT tmStepCfg = m_stepTCfg[stepLineNO - 1];
                                string strTmpFile = Encoding.Default.GetString(tmStepCfg.vcSimFileName);
                                strTmpFile = strTmpFile.Trim('\0');
                                int transCounts = 0;
                                // m_fSIMData is a shared buffer. Its first nMaxPointCnt entries
                                // are zeroed, and when the step has a nonzero CRC found in
                                // dictSIMDatas, that entry's point count and points are loaded, so
                                // the dialog opens with the step's stored points.
                                Array.Clear(m_fSIMData, 0, nMaxPointCnt);
                                if (tmStepCfg.dwSIMCRC > 0 && dictSIMDatas.ContainsKey(tmStepCfg.dwSIMCRC))
                                {
                                    transCounts = dictSIMDatas[tmStepCfg.dwSIMCRC].m_nTransCnt;
                                    Array.Copy(dictSIMDatas[tmStepCfg.dwSIMCRC].m_fSIMData, m_fSIMData, transCounts);
                                }
                                SIMFile stSIMPro = new SIMFile();
                                stSIMPro = tmStepCfg.stSIMFile.CopyClone();
                                UInt32 udwSIMRes0 = tmStepCfg.dwSIMRes0;
                                // The dialog gets the buffer, point count and unit by reference,
                                // along with the channel's maximum voltage and current.
                                winFormAddSIMLoad SIMLoadForm = new winFormAddSIMLoad(strTmpFile, stSIMPro, ref m_fSIMData, ref transCounts, ref udwSIMRes0, mainForm.fChlRangeMaxVolt, mainForm.fChlRangeMaxCurr, m_bReadOnly);
                                SIMLoadForm.StartPosition = FormStartPosition.CenterParent;
                                if (SIMLoadForm.ShowDialog() == DialogResult.OK && !m_bReadOnly && !m_bReadOnly)
                                {
                                    uint newCrc = 0;
                                    strTmpFile = SIMLoadForm.m_strFile;
                                    byte[] asciiValues = new byte[1];
                                    #region
                                    {
                                        // The path is cut to 255 characters to fit the fixed name
                                        // field. With multibyte encodings the byte count can still
                                        // exceed it, so the Array.Copy below stops at its end.
                                        if (strTmpFile.Length >= 256) strTmpFile = strTmpFile.Substring(0, 255);
                                        //计算SIM的CRC
                                        transCounts = SIMLoadForm.m_nTransCnt;
                                        // The CRC is computed over the first transCounts points of
                                        // m_fSIMData. The CRC, file properties and unit then go
                                        // into the step.
                                        newCrc = CalcSIM_CRC(ref m_fSIMData, transCounts);
                                        tmStepCfg.dwSIMCRC = newCrc;
                                        tmStepCfg.stSIMFile = SIMLoadForm.stSIMPros;
                                        tmStepCfg.dwSIMRes0 = SIMLoadForm.m_uSIMUnit;
                                        asciiValues = Encoding.Default.GetBytes(strTmpFile);
                                        // Clearing the name field first leaves zero bytes after a
                                        // shorter name, and the '\0' trim removes them on the next
                                        // load. The copy is capped at the field's length in bytes.
                                        Array.Clear(tmStepCfg.vcSimFileName, 0, tmStepCfg.vcSimFileName.Length);
                                        Array.Copy(asciiValues, tmStepCfg.vcSimFileName, Math.Min(asciiValues.Length, tmStepCfg.vcSimFileName.Length));

                                        //存入dictSIMDatas
                                        if (newCrc > 0 && !dictSIMDatas.ContainsKey(newCrc))
                                        {
                                            // dictSIMDatas keys point sets by CRC. A new nonzero
                                            // CRC adds one entry holding a copy of the points, an
                                            // existing key is left unchanged, and a zero CRC is
                                            // never stored, matching the lookup above that skips
                                            // zero.
                                            SIMDesSt tmpSIMData = new SIMDesSt();
                                            tmpSIMData.m_nSIMCRC = newCrc;
                                            tmpSIMData.m_nTransCnt = transCounts;
                                            Array.Copy(m_fSIMData, tmpSIMData.m_fSIMData, tmpSIMData.m_nTransCnt);
                                            dictSIMDatas.Add(newCrc, tmpSIMData);
                                        }
                                        // The cell shows only the file name after the last
                                        // backslash or slash. The stored field keeps the full path.
                                        string[] tmpStr = strTmpFile.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
                                        // Example: the path folder\sub\load.txt splits into three
                                        // parts and the cell shows load.txt. A path made only of
                                        // separators gives no parts and leaves strTmpFile as it
                                        // was.
                                        int count = tmpStr.Length;
                                        if (count > 0) { strTmpFile = tmpStr[count - 1]; }
                                        // btSimMode is set to 1, and the text goes to the cell of
                                        // the step's main row (stepLineNO - 1).
                                        tmStepCfg.btSimMode = (byte)1;
                                        if (listDftStyleStepCfg.Items[stepLineNO - 1].SubItems.Count > m_currClm)
                                        {
                                            listDftStyleStepCfg.Items[stepLineNO - 1].SubItems[m_currClm].Text = strTmpFile;
                                        }
                                        else
                                        {
                                            listDftStyleStepCfg.Items[stepLineNO - 1].SubItems.Add(strTmpFile);
                                        }
                                    }
                                    #endregion
                                }
                            }
                        }

                        // Everything below changes cells or stored values, so it runs only on an
                        // editable list.
                        if (!m_bReadOnly)
                        {
                            #region 变量与数值共同使用时控制
                            //添加编辑取值
                            if (EnumStepType.stChgRes != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stPause != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stPulse != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stSim != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stRest != m_dataAdv[stepLineNO - 1].dwStepType
                                )
                            {
                                // Column 4 picks a variable for the set value, for steps other
                                // than stChgRes, stPause, stPulse, stSim and stRest.
                                if (4 == m_currClm)  //取值 和 设置值连在一起
                                {
                                    // Inside this branch the first operand is false, so the picker
                                    // opens only when the row's modeArg is nonzero.
                                    if ((4 != m_currClm) || ((int)m_dataAdv[m_currRow].modeArg != 0))
                                    {
                                        ConstomVarS AddConstomVarS = mainForm.m_AddConstomVarS;
                                        MsgSubPackTAddS MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
                                        ConstomVar ConstomSel;//外部引入选用变量名称
                                        MsgSubPackT MsgSubPack;//外部引入选用数组名称
                                        winFromSelConstom SysVarWindow = new winFromSelConstom(MsgSubPackTAddS, AddConstomVarS, mainForm.m_btVarDBCMode, 1);
                                        SysVarWindow.StartPosition = FormStartPosition.CenterParent;
                                        // Unlike the dialogs above, this uses the clicked row's
                                        // own entry in m_stepTCfg, not the step's main row.
                                        StepInfoT tmStepCfg = m_stepTCfg[m_currRow];// 变量关联值

                                        // Nothing changes unless the picker returns OK and
                                        // m_bSelSta is set.
                                        if (SysVarWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly && SysVarWindow.m_bSelSta)
                                        {
                                            // A normal variable or a message pack writes its
                                            // character-array name into the cell. Other modes
                                            // leave the cell text as it was.
                                            if (SysVarWindow.m_bAuxVar == false)
                                            {
                                                if (SysVarWindow.m_btMode == (byte)EnumParamMode.eParamModeVar)
                                                {
                                                    ConstomSel = SysVarWindow.m_ConstomSel;
                                                    if (!m_bReadOnly)
                                                    {
                                                        if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
                                                        {
                                                            listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(ConstomSel.m_vcchName);
                                                        }
                                                        else
                                                        {
                                                            listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(ConstomSel.m_vcchName));
                                                        }
                                                    }
                                                }
                                                else if (SysVarWindow.m_btMode == (byte)EnumParamMode.eParamModeMsg)
                                                {
                                                    MsgSubPack = SysVarWindow.m_MsgSubPack;
                                                    if (!m_bReadOnly)
                                                    {
                                                        if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
                                                        {
                                                            listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(MsgSubPack.m_vcchName);
                                                        }
                                                        else
                                                        {
                                                            listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(MsgSubPack.m_vcchName));
                                                        }
                                                    }
                                                }
                                                // 选中变量后的动作
                                                if (!m_bReadOnly)
                                                {
                                                    if (4 == m_currClm)
                                                    {
                                                        // The step then refers to the chosen parameter by
                                                        // ID: the numeric value is zeroed, the value type is
                                                        // marked as a name, and dwCtlParam takes the ID from
                                                        // gGetParamNameIDBywinSel.
                                                        tmStepCfg.dCtlParamValue = 0.0f;//以ParamName进行显示则设为0
                                                        tmStepCfg.boCtlParamValType = true;      //设置类型为Name
                                                        tmStepCfg.dwCtlParam = gGetParamNameIDBywinSel(ref SysVarWindow, ref strNULL);
                                                    }
                                                }
                                                //变量与数值共同使用时控制
                                                ITEM_VALUE_SINGLE tmpItem = m_dataAdv[m_currRow];
                                                if (4 == m_currClm)
                                                {
                                                    tmpItem.modeArgValue = 0;//不同变量间存在相应关系由底层进行处理
                                                    tmpItem.m_bModeArgValueSetVar = true;
                                                }
                                                // The row was read from m_dataAdv, flagged as using
                                                // a variable with its value zeroed, and is assigned
                                                // back at the same index here.
                                                m_dataAdv[m_currRow] = tmpItem;
                                            }
                                            else//辅助变量
                                            {
                                                // Auxiliary variables store only the display name in
                                                // the cell, and the inline editor then takes over.
                                                // Empty cells are added up to the clicked column
                                                // before SubItems[m_currClm] is written.
                                                while (listDftStyleStepCfg.Items[m_currRow].SubItems.Count <= m_currClm) listDftStyleStepCfg.Items[m_currRow].SubItems.Add("");
                                                listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = SysVarWindow.strAuxName;
                                                ListViewItem.ListViewSubItem tmpLabel = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
                                                if (4 == m_currClm)
                                                {
                                                    // The inline value editor opens on this cell with
                                                    // the click highlight color.
                                                    editStepParamValueItem(tmpLabel, m_clkTxtBackColor);
                                                }
                                            }




                                        }
                                    }
                                }
                            }
                            #endregion

                            #region 变量与数值共同使用时控制
                            //添加编辑取值
                            if (EnumStepType.stChgRes != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stPause != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stPulse != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stSim != m_dataAdv[stepLineNO - 1].dwStepType
                                )
                            {
                                // Column 7 repeats the column-4 flow for the first end condition's
                                // value. It excludes the same step types, except that stRest is
                                // allowed here.
                                if (7 == m_currClm)  //取值 和 设置值连在一起
                                {
                                    // As in column 4, the first operand is false here, so the
                                    // picker opens only when the row's endCond is nonzero.
                                    if ((7 != m_currClm) || ((int)m_dataAdv[m_currRow].endCond != 0))
                                    {
                                        ConstomVarS AddConstomVarS = mainForm.m_AddConstomVarS;
                                        MsgSubPackTAddS MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;
                                        ConstomVar ConstomSel;//外部引入选用变量名称
                                        MsgSubPackT MsgSubPack;//外部引入选用数组名称
                                        winFromSelConstom SysVarWindow = new winFromSelConstom(MsgSubPackTAddS, AddConstomVarS, mainForm.m_btVarDBCMode, 1);
                                        SysVarWindow.StartPosition = FormStartPosition.CenterParent;
                                        StepInfoT tmStepCfg = m_stepTCfg[m_currRow];// 变量关联值

                                        if (SysVarWindow.ShowDialog() == DialogResult.OK && !m_bReadOnly && SysVarWindow.m_bSelSta)
                                        {
                                            if (SysVarWindow.m_bAuxVar == false)
                                            {
                                                if (SysVarWindow.m_btMode == (byte)EnumParamMode.eParamModeVar)
                                                {
                                                    ConstomSel = SysVarWindow.m_ConstomSel;
                                                    if (!m_bReadOnly)
                                                    {
                                                        if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
                                                        {
                                                            listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(ConstomSel.m_vcchName);
                                                        }
                                                        else
                                                        {
                                                            listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(ConstomSel.m_vcchName));
                                                        }
                                                    }
                                                }
                                                else if (SysVarWindow.m_btMode == (byte)EnumParamMode.eParamModeMsg)
                                                {
                                                    MsgSubPack = SysVarWindow.m_MsgSubPack;
                                                    if (!m_bReadOnly)
                                                    {
                                                        if (listDftStyleStepCfg.Items[m_currRow].SubItems.Count > m_currClm)
                                                        {
                                                            listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = new string(MsgSubPack.m_vcchName);
                                                        }
                                                        else
                                                        {
                                                            listDftStyleStepCfg.Items[m_currRow].SubItems.Add(new string(MsgSubPack.m_vcchName));
                                                        }
                                                    }
                                                }
                                                // 选中变量后的动作
                                                if (!m_bReadOnly)
                                                {
                                                    if (7 == m_currClm)
                                                    {
                                                        // The step's first stop condition (ENUM_WORK_END1)
                                                        // gets value 0, the variable-type flag and the
                                                        // parameter ID.
                                                        tmStepCfg.m_vcStopParamS.m_vcStopCondParam[(int)ENUM_WORK_END.ENUM_WORK_END1].endCondValue = 0;
                                                        tmStepCfg.m_vcStopParamS.m_vcStopCondParam[(int)ENUM_WORK_END.ENUM_WORK_END1].m_bEndCondValueType = true;
                                                        // The dialog ID lookup runs once, for the step config;
                                                        // the row takes the same ID below.
                                                        tmStepCfg.m_vcStopParamS.m_vcStopCondParam[(int)ENUM_WORK_END.ENUM_WORK_END1].endCondValID = gGetParamNameIDBywinSel(ref SysVarWindow, ref strNULL);
                                                    }
                                                }
                                                //变量与数值共同使用时控制
                                                ITEM_VALUE_SINGLE tmpItem = m_dataAdv[m_currRow];
                                                if (7 == m_currClm)
                                                {
                                                    tmpItem.endCondValue = 0;
                                                    tmpItem.m_bEndCondValueSetVar = true;
                                                    // The row takes its endCondValVarID from the step
                                                    // config, so both hold the same ID.
                                                    tmpItem.endCondValVarID = tmStepCfg.m_vcStopParamS.m_vcStopCondParam[(int)ENUM_WORK_END.ENUM_WORK_END1].endCondValID;
                                                }
                                                m_dataAdv[m_currRow] = tmpItem;
                                            }
                                            else//辅助变量
                                            {
                                                while (listDftStyleStepCfg.Items[m_currRow].SubItems.Count <= m_currClm) listDftStyleStepCfg.Items[m_currRow].SubItems.Add("");
                                                listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm].Text = SysVarWindow.strAuxName;//添加辅助变量  //获取该项以便回写启动条件和更改其背景色
                                                ListViewItem.ListViewSubItem tmpLabel = listDftStyleStepCfg.Items[m_currRow].SubItems[m_currClm];
                                                // For an auxiliary variable the cell is handed to
                                                // editStopCondValueItem with the click highlight
                                                // color.
                                                if (7 == m_currClm)
                                                {
                                                    editStopCondValueItem(tmpLabel, m_clkTxtBackColor);
                                                }
                                            }




                                        }
                                    }
                                }
                            }
                            #endregion

                            #region SIM工步有启动和结束条件不设置值
                            //SIM工步有启动和结束条件不设置值
                            if (EnumStepType.stChgRes != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stPause != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stPulse != m_dataAdv[stepLineNO - 1].dwStepType
                                && EnumStepType.stSim != m_dataAdv[stepLineNO - 1].dwStepType//SIM工步有启动和结束条件不设置值
                                )
                            {
                                // Column 5 excludes stChgRes, stPause, stPulse and stSim, and
                                // allows stRest.
                                if (5 == m_currClm)  //结束条件
                                {
                                    // The end-condition editor opens only when the row's end
                                    // condition is eUnit_OtherVar.
                                    if ((5 != m_currClm) || (m_dataAdv[m_currRow].endCond == EnumUnitType.eUnit_OtherVar))
                                    {
                                        editStopCondItem(listDftStyleStepCfg.Items[lineID].SubItems[m_currClm], m_clkTxtBackColor);
                                    }
                                }
                            }
                            #endregion

                            #region SIM工步有启动和结束条件不设置值
                            //SIM工步有启动和结束条件不设置值
                            if (EnumStepType.stSim != m_dataAdv[stepLineNO - 1].dwStepType
                                )
                            {
                                // The update-variable column applies to every step type except
                                // stSim, and only when the row has a nonzero end condition or mode
                                // argument.
                                if (((int)m_dataAdv[m_currRow].endCond != 0) || ((int)m_dataAdv[m_currRow].modeArg != 0))  //设置值
                                {
                                    if (NEW_COL_SET_VALUE == m_currClm)
                                    {
                                        // Empty cells are appended until the clicked column
                                        // exists, so the SubItems index below is in range.
                                        while (listDftStyleStepCfg.Items[m_currRow].SubItems.Count <= m_currClm)
                                        {
                                            listDftStyleStepCfg.Items[m_currRow].SubItems.Add("");
                                        }
                                        ListViewItem.ListViewSubItem tmpLabel = listDftStyleStepCfg.Items[lineID].SubItems[m_currClm];

                                        //变量框选更新
                                        List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
                                        ConstomVarS AddConstomVarS = mainForm.m_AddConstomVarS;
                                        MsgSubPackTAddS MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;

                                        UInt32 varID = 0;//变量在vcParamName中的序号

                                        // cbxUpdateVar and listUpdateVarID are rebuilt as parallel
                                        // lists: the combo entry at index i has its ID at index i
                                        // of listUpdateVarID. Index 0 is a blank entry with ID 0,
                                        // followed by five fixed action entries, each with its own
                                        // fixed ID.
                                        cbxUpdateVar.Items.Clear();
                                        listUpdateVarID.Clear();
                                        cbxUpdateVar.Items.Add(" ");
                                        listUpdateVarID.Add(0);
                                        cbxUpdateVar.Items.Add("SetSMB");               //DIO输出选项
                                        listUpdateVarID.Add(0x499602D2);
                                        cbxUpdateVar.Items.Add("SetSMBOutHigh");
                                        listUpdateVarID.Add(0x499602D3);
                                        cbxUpdateVar.Items.Add("SetSMBOutLow");
                                        listUpdateVarID.Add(0x499602D4);
                                        cbxUpdateVar.Items.Add("SetAuxOn");
                                        listUpdateVarID.Add(0x499602D5);

                                        cbxUpdateVar.Items.Add("SetAuxOff");
                                        listUpdateVarID.Add(0x499602D6);

                                        // Each custom variable that is updated on call and has a
                                        // non-empty expression is added. Variables show "name =
                                        // expression", functions only the name, and any other
                                        // source gives an empty entry. Each also appends a new
                                        // ParamName to mainForm's m_vcParamNameS, and its ID is
                                        // that list's count before the add. Example: with 40 names
                                        // present, the first added variable gets ID 40 and the
                                        // list grows to 41.
                                        for (int i = 0; i < AddConstomVarS.m_vcConstomVar.Count(); i++)
                                        {
                                            if (AddConstomVarS.m_vcConstomVar[i].m_btUpdateTime == EnumVarUpdateTime.eVarUpdateTime_Call)
                                            {
                                                string szVarName = "";    //替代var[i]
                                                szVarName = new string(AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                                                string strVarExpStr = new string(AddConstomVarS.m_vcConstomVar[i].m_vcchExpStr);
                                                if (strVarExpStr == "")
                                                {
                                                    continue;
                                                }
                                                string szItem = "";//初始值
                                                if (AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)//变量
                                                {
                                                    szItem = szVarName + " = " + strVarExpStr;
                                                }
                                                else if (AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)//函数
                                                {
                                                    szItem = szVarName;
                                                }
                                                cbxUpdateVar.Items.Add(szItem);//变量

                                                varID = (UInt32)vcParamNameS.LongCount(); // 变量在vcParamName中的序号
                                                ParamName paramN = new ParamName();
                                                paramN.strName = szVarName;
                                                paramN.nType = 1;//普通变量u32; - 小变量
                                                vcParamNameS.Add(paramN);
                                                listUpdateVarID.Add(varID);
                                            }
                                        }
                                        // m_btCtrlBindRow records the row the combo editor is
                                        // bound to.
                                        m_btCtrlBindRow = lineID;

                                        // The cell's starting text shows any output action already
                                        // on the row. With dwSetSMBID inside mainForm.m_SetSMBsts,
                                        // a read/write code of 0x05 shows SetSMBOutLow for action
                                        // address 0 and SetSMBOutHigh for 1, leaving the text as
                                        // it was for other addresses. Any other code, or an ID out
                                        // of range, shows SetSMB.
                                        if (m_dataAdv[m_currRow].m_bSetSMB)
                                        {
                                            SetSMBStS tmpSetSMB = mainForm.m_SetSMBsts;
                                            if (tmpSetSMB.m_vcSetSMBStS.Count > m_dataAdv[m_currRow].dwSetSMBID)
                                            {
                                                SetSMBSt tmpSetSMBSt = tmpSetSMB.m_vcSetSMBStS[(int)m_dataAdv[m_currRow].dwSetSMBID];
                                                if (0x05 == tmpSetSMBSt.btReadWrite)
                                                {
                                                    if (0 == tmpSetSMBSt.btActionAddr)
                                                    {
                                                        tmpLabel.Text = "SetSMBOutLow";
                                                    }
                                                    else if (1 == tmpSetSMBSt.btActionAddr)
                                                    {
                                                        tmpLabel.Text = "SetSMBOutHigh";
                                                    }
                                                }
                                                else
                                                {
                                                    tmpLabel.Text = "SetSMB";
                                                }
                                            }
                                            else
                                            {
                                                tmpLabel.Text = "SetSMB";
                                            }
                                        }
                                          // The bus check runs after the SMB one, so when both
                                          // flags are set and dwSetBusExID matches one of the two
                                          // IDs, SetAuxOn or SetAuxOff replaces the SMB text.
                                          // Other IDs leave the text unchanged.
                                          if (m_dataAdv[m_currRow].m_bSetBusEx)
                                        {
                                           if (m_dataAdv[m_currRow].dwSetBusExID==0x20800001){
                                                tmpLabel.Text="SetAuxOn";//指针根据选项会发生变化为更新变量
                                            }
                                           else if (m_dataAdv[m_currRow].dwSetBusExID == 0x20800000)
                                            {
                                                tmpLabel.Text = "SetAuxOff";//指针根据选项会发生变化为更新变量
                                            }
                                           
                                        }
                                        // The update-variable editor opens on the cell with the
                                        // list and starting text prepared above.
                                        editUpdateVarItem(tmpLabel);
                                    }
                                }
                            }
                            #endregion

                            // The init-step column offers the same custom-variable list without
                            // the fixed action entries, and only on rows that are not stCondition
                            // or stConditionAdd lines.
                            if (EnumStepType.stCondition != m_dataAdv[m_currRow].dwStepType
                                && EnumStepType.stConditionAdd != m_dataAdv[m_currRow].dwStepType
                                && NEW_COL_INIT_STEP == m_currClm)
                            {
                                while (listDftStyleStepCfg.Items[m_currRow].SubItems.Count <= m_currClm) listDftStyleStepCfg.Items[m_currRow].SubItems.Add(""); // 为了显示
                                ListViewItem.ListViewSubItem tmpLabel = listDftStyleStepCfg.Items[lineID].SubItems[m_currClm];
                                //变量框选更新
                                List<ParamName> vcParamNameS = mainForm.m_vcParamNameS;
                                ConstomVarS AddConstomVarS = mainForm.m_AddConstomVarS;
                                MsgSubPackTAddS MsgSubPackTAddS = mainForm.m_MsgSubPackTAddS;

                                UInt32 varID = 0;//变量在vcParamName中的序号

                                cbxUpdateVar.Items.Clear();
                                listUpdateVarID.Clear();
                                cbxUpdateVar.Items.Add(" ");
                                listUpdateVarID.Add(0);

                                for (int i = 0; i < AddConstomVarS.m_vcConstomVar.Count(); i++)
                                {
                                    if (AddConstomVarS.m_vcConstomVar[i].m_btUpdateTime == EnumVarUpdateTime.eVarUpdateTime_Call)
                                    {
                                        string szVarName = "";    //替代var[i]
                                        szVarName = new string(AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                                        string strVarExpStr = new string(AddConstomVarS.m_vcConstomVar[i].m_vcchExpStr);
                                        if (strVarExpStr == "")
                                        {
                                            continue;
                                        }
                                        string szItem = "";//初始值
                                        if (AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)//变量
                                        {
                                            szItem = szVarName + " = " + strVarExpStr;
                                        }
                                        else if (AddConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)//函数
                                        {
                                            szItem = szVarName;
                                        }
                                        cbxUpdateVar.Items.Add(szItem);//变量
                                        varID = (UInt32)vcParamNameS.LongCount(); // 变量在vcParamName中的序号
                                        ParamName paramN = new ParamName();
                                        paramN.strName = szVarName;
                                        paramN.nType = 1;//普通变量u32; - 小变量
                                        vcParamNameS.Add(paramN);
                                        listUpdateVarID.Add(varID);
                                    }
                                }
                                // As in the update-variable column, the bound row is recorded
                                // before the editor opens.
                                m_btCtrlBindRow = lineID;
                                        this.editUpdateVarItem(tmpLabel);
                                    
                            }
                        }
                    }
                }
            }
            #region 恢复背景颜色
            // When the selection moves to another row, every cell of the previous row gets
            // m_defRowBackColor back. On an editable list with Ctrl held, the old row keeps its
            // colors, so earlier rows stay marked. This runs after both the right- and left-click
            // paths.
            if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < listDftStyleStepCfg.Items.Count)
            {
                if (!m_bCtrl || m_bReadOnly)   // 添加只读控制 2012-07-26
                {
                    for (int i = 0; i < listDftStyleStepCfg.Items[m_lastRow].SubItems.Count; i++)
                    {
                        listDftStyleStepCfg.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;// 控制点击其他行时此行值列该回原背景色
                    }
                }
            }
            #endregion
            // m_lastRow is updated only after the color reset above has used its old value.
            m_lastRow = m_currRow;

            // Setting m_bInitStep back to true lets the next click be handled.
            m_bInitStep = true;
            return;
        }
        #endregion




    }
}
