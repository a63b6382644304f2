/*
 * Implements in-place cell editing for three list views on the step-parameter form: end
 * conditions, protection/record parameters, and mode arguments. Each list's MouseDown handler
 * stores the pointer position in m_PointMouse. The matching Click handler then turns that point
 * into a row and a column, hides any open editor, can append a blank row, and calls EditSubLabel
 * to open an editor on the chosen cell. All three lists share the m_currRow, m_currClm, m_lastRow
 * and m_vptSelected fields, so a row remembered from one list carries over to the next click on
 * any list. initDynamicCtrls configures the overlay combo boxes and text boxes, places them as
 * child controls of their list views, and hides them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winFormStepOtherParam : System.Windows.Forms.Form
    {
        #region Event
        /// <summary>
        /// Cancels every column resize and keeps the current width, so the widths that the click
        /// handler sums to find a column stay the same as the widths initDynamicCtrls used to size
        /// the editors.
        /// </summary>
        private void listView_EndCond_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            // Sets NewWidth back to the current width as well as cancelling, so the header ends up
            // at its old width either way.
            e.NewWidth = this.listView_EndCond.Columns[e.ColumnIndex].Width;
        }

        /// <summary>
        /// Works out which end-condition cell was clicked, appends a row when the blank line after
        /// the last row is clicked in the stop-condition column, and opens an editor through
        /// EditSubLabel.
        /// </summary>
        private void listView_EndCond_Click(object sender, System.EventArgs e)
        {
            // In read-only mode the click does nothing, not even hiding an editor.
            if (m_bReadOnly)
            {
                return;
            }

            //先隐藏所有输入框
            this.hideDynamicCtrls();

            //鼠标当前位置
            int Point_X = m_PointMouse.X;
            // The point comes from listView_EndCond_MouseDown, which WinForms raises before Click,
            // and is already in this list view's client coordinates.
            int Point_Y = m_PointMouse.Y;

            ///鼠标是否位于Item
            int scrollPosX = mainWindow.GetScrollPos(this.listView_EndCond.Handle, (int)ScrollBarType.SbHorz);
            // The vertical scroll position supplies the row offset for the computed-index fallback
            // below.
            int scrollPosY = mainWindow.GetScrollPos(this.listView_EndCond.Handle, (int)ScrollBarType.SbVert);
            Point mousePoint = new Point(Point_X, Point_Y);
            // HitTest returns no item when the point is on the header, on empty space below the
            // last row, or where it fails after scrolling, as the existing comment notes.
            ListViewItem listItem = this.listView_EndCond.HitTest(mousePoint).Item;
            int ItemIndex = -1;
            if (listItem != null)
            {
                ItemIndex = this.listView_EndCond.Items.IndexOf(listItem);
            }
            else
            {
                ///由于ListView会滚动，导致判断Hitest无法命中，因此需要精确计算下标，定位该项
                ListView listView = (ListView)sender;
                // Integer division truncates toward zero, so a point in the first row-height band
                // or above it gives 0 or less, and the click is ignored.
                if (((Point_Y - 2 - listView.Margin.Top) / listView.Columns[0].ImageList.ImageSize.Height) > 0)
                {
                    // The 1 is subtracted because the first row-height band is the header. For
                    // example, with a row height of 20, Margin.Top of 3 and Y = 45, (45 - 2 - 3) /
                    // 20 = 2, which gives item index 1 plus the number of rows scrolled past.
                    ItemIndex = (Point_Y - 2 - listView.Margin.Top) / listView.Columns[0].ImageList.ImageSize.Height - 1 + scrollPosY;
                }
                else
                {
                    return;
                }
            }
            //计算鼠标选中位置的横坐标落在第几列
            int excolumnwidth = 0;
            int nClm = 0;
            // Adds column widths from left to right until the total passes X. For example, with
            // widths 50, 80 and 100 and X = 120, the total is 50 after column 0 and 130 after
            // column 1, so nClm = 1.
            for (nClm = 0; nClm < this.listView_EndCond.Columns.Count; nClm++)
            {
                excolumnwidth = excolumnwidth + this.listView_EndCond.Columns[nClm].Width;
                if (excolumnwidth > Point_X)
                {
                    break;
                }
            }

            // nClm equals the column count only when X lies beyond the right edge of the last
            // column.
            if (nClm >= this.listView_EndCond.Columns.Count)
            {
                //没在有效列上
                return;
            }

            m_currClm = nClm;
            bool bAdd = false;
            bool bNewLine = false;
            // Three cases follow: an existing row; the blank line just past the last row, which
            // counts as a new row only in the stop-condition column; and anything else, which
            // falls back to the last row.
            if (ItemIndex < m_listboEndCondRow.Count && ItemIndex >= 0)
            {
                m_currRow = ItemIndex;
            }
            else if (ItemIndex == m_listboEndCondRow.Count && m_currClm == (int)EnumEndCond_Clm.eEnd_StopCond) //增加末尾空行
            {
                // m_currRow is set to Count, one past the last row, which becomes the new row's
                // index once it is appended.
                m_currRow = ItemIndex;
                bNewLine = true;
            }
            else
            {
                // Leaves m_currRow at -1 when there are no rows. It is reset below in any case.
                if (m_listboEndCondRow.Count > 0)
                {
                    if (m_currRow == -1)
                    {
                        m_currRow = 0;
                    }
                }

                // Redraws before reselecting, so the highlight is applied to freshly drawn items.
                this.listView_EndCond_DrawAllItems();

                if (this.m_lastRow >= 0)
                {
                    // Reselects the previous row only if it still exists after the redraw.
                    if (this.m_lastRow < this.listView_EndCond.Items.Count && !m_bReadOnly)
                    {
                        this.listView_EndCond.Items[this.m_lastRow].UseItemStyleForSubItems = false;
                        this.listView_EndCond.Items[this.m_lastRow].Selected = true;
                        this.listView_EndCond.Focus();
                        this.m_currRow = m_lastRow;
                    }

                    // Returns even when the previous row is out of range, so no editor opens for a
                    // click outside the rows.
                    return;
                }
                else
                {
                    // With no previous row remembered, the code edits row 0 and continues to
                    // EditSubLabel if a row exists.
                    m_currRow = 0;
                }
            }

            if (bNewLine && !m_bReadOnly)
            {
                // The selection holds one point, with X as the row and Y as the column, not screen
                // coordinates.
                m_vptSelected.Clear();
                System.Drawing.Point pt = new System.Drawing.Point(m_currRow, m_currClm);
                m_vptSelected.Add(pt);
                // data_AddEndCond appends the row. If it grows m_listboEndCondRow, the new index
                // passes the Count check below, and the new row gets an editor right away.
                data_AddEndCond();

                //重新刷新一遍界面
                bAdd = true;
            }

            if (bAdd && !m_bReadOnly)
            {
                // Redraws after an append so that the list view has an item for the new row before
                // EditSubLabel places an editor on it.
                listView_EndCond_DrawAllItems();
            }

            // Stops EditSubLabel being called for an index past the end, such as when no row was
            // appended.
            if (m_currRow < m_listboEndCondRow.Count)
            {
                m_bEditing = EditSubLabel(m_currRow, m_currClm);
            }

            if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < this.listView_EndCond.Items.Count && m_bReadOnly)
            {
                for (int i = 0; i < this.listView_EndCond.Items[m_lastRow].SubItems.Count; i++)
                {
                    this.listView_EndCond.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                }
            }
            // Stops m_lastRow from being negative, so the next click's fallback branch takes the
            // reselect path.
            if (m_currRow < 0)
            {
                m_currRow = 0;
            }
            // Records this row for the fallback branch of the next click on any of the three
            // lists.
            m_lastRow = m_currRow;
        }

        private void listView_EndCond_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the button and the position for the Click handler, which reads no event arguments
        /// of its own.
        /// </summary>
        private void listView_EndCond_MouseDown(object sender, MouseEventArgs e)
        {
            m_MouseButton = e.Button;
            // Control.MousePosition is in screen coordinates, so it is converted to this list
            // view's client coordinates to match HitTest and the column widths.
            m_PointMouse = this.listView_EndCond.PointToClient(Control.MousePosition);
        }

        /// <summary>
        /// An editor is a child control at a fixed point, so scrolling would move rows out from
        /// under it. The open editor is hidden first.
        /// </summary>
        private void listView_EndCond_MouseWheel(object sender, MouseEventArgs e)
        {
            this.hideDynamicCtrls();
        }

        /// <summary>
        /// Column widths are fixed for the same reason as in the end-condition list.
        /// </summary>
        private void listView_PrtRecParam_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = this.listView_PrtRecParam.Columns[e.ColumnIndex].Width;
        }

        /// <summary>
        /// Does the same click-to-cell mapping for the protection/record parameter list, with its
        /// own rules for when a new row may be added.
        /// </summary>
        private void listView_PrtRecParam_Click(object sender, System.EventArgs e)
        {
            if (m_bReadOnly)
            {
                return;
            }
            //循环工步不可编辑
            if (m_curritemSimple.dwStepType == EnumStepType.stCycle)
            {
                // Returns before hideDynamicCtrls, so an editor that is already open stays visible
                // on cycle steps.
                return;
            }


            //先隐藏所有输入框
            this.hideDynamicCtrls();

            //鼠标当前位置
            int Point_X = m_PointMouse.X;
            int Point_Y = m_PointMouse.Y;

            ///鼠标是否位于Item
            int scrollPosX = mainWindow.GetScrollPos(this.listView_PrtRecParam.Handle, (int)ScrollBarType.SbHorz);
            // This list's own scroll position is used in the fallback index below.
            int scrollPosY = mainWindow.GetScrollPos(this.listView_PrtRecParam.Handle, (int)ScrollBarType.SbVert);
            Point mousePoint = new Point(Point_X, Point_Y);
            ListViewItem listItem = this.listView_PrtRecParam.HitTest(mousePoint).Item;
            int ItemIndex = -1;
            if (listItem != null)
            {
                ItemIndex = this.listView_PrtRecParam.Items.IndexOf(listItem);
            }
            else
            {
                ///由于ListView会滚动，导致判断Hitest无法命中，因此需要精确计算下标，定位该项
                ListView listView = (ListView)sender;
                if (((Point_Y - 2 - listView.Margin.Top) / listView.Columns[0].ImageList.ImageSize.Height) > 0)
                {
                    // The header band is subtracted. For example, with a row height of 20,
                    // Margin.Top of 0 and Y = 62, (62 - 2) / 20 = 3, which gives index 2 plus the
                    // number of rows scrolled past.
                    ItemIndex = (Point_Y - 2 - listView.Margin.Top) / listView.Columns[0].ImageList.ImageSize.Height - 1 + scrollPosY;
                }
                else
                {
                    return;
                }
            }
            //计算鼠标选中位置的横坐标落在第几列
            int excolumnwidth = 0;
            int nClm = 0;
            for (nClm = 0; nClm < this.listView_PrtRecParam.Columns.Count; nClm++)
            {
                excolumnwidth = excolumnwidth + this.listView_PrtRecParam.Columns[nClm].Width;
                if (excolumnwidth > Point_X)
                {
                    break;
                }
            }

            if (nClm >= this.listView_PrtRecParam.Columns.Count)
            {
                //没在有效列上
                return;
            }

            m_currClm = nClm;
            bool bAdd = false;
            bool bNewLine = false;
            // Uses the same three cases as the end-condition list, keyed on m_prtAndRecParams and
            // the parameter column.
            if (ItemIndex < m_prtAndRecParams.Count && ItemIndex >= 0)
            {
                m_currRow = ItemIndex;
            }
            else if (ItemIndex == m_prtAndRecParams.Count && m_currClm == (int)EnumParamRecoardCond_Clm.eParamRec_Param) //增加末尾空行
            {
                m_currRow = ItemIndex;
                bNewLine = true;
            }
            else
            {
                if (m_listboEndCondRow.Count > 0)
                {
                    if (m_currRow == -1)
                    {
                        m_currRow = 0;
                    }
                }

                // Redraws this list and then reselects the previously clicked row, following the
                // same logic as the end-condition handler.
                this.listView_PrtRecParam_DrawAllItems();

                if (this.m_lastRow >= 0)
                {
                    if (this.m_lastRow < this.listView_PrtRecParam.Items.Count && !m_bReadOnly)
                    {
                        this.listView_PrtRecParam.Items[this.m_lastRow].UseItemStyleForSubItems = false;
                        this.listView_PrtRecParam.Items[this.m_lastRow].Selected = true;
                        this.listView_PrtRecParam.Focus();
                        this.m_currRow = m_lastRow;
                    }

                    return;
                }
                else
                {
                    m_currRow = 0;
                }
            }

            if (bNewLine && !m_bReadOnly)
            {
                //闲置工步只允许添加第一行
                if (m_curritemSimple.dwStepType != EnumStepType.stPause || m_currRow == 0)
                {
                    // Reached for any step type other than pause, or for a pause step only when
                    // m_currRow is 0, that is, when the list was empty. A pause step can hold at
                    // most one row this way.
                    m_vptSelected.Clear();
                    System.Drawing.Point pt = new System.Drawing.Point(m_currRow, m_currClm);
                    m_vptSelected.Add(pt);
                    // Builds the new row with default content: the first parameter type and a
                    // value of 0.
                    PrtAndRecParam item = new PrtAndRecParam(0);
                    // Line IDs are 1-based. With 2 existing rows, the new row gets dwLineID 3 and
                    // list index 2.
                    item.dwLineID = m_prtAndRecParams.Count + 1;
                    item.dwParamType = EnumStepTPrmPos.ePos_PrtCurrUpper;
                    item.dParamValue = 0;
                    // bDefaultType is true only when fDefaultValue is exactly 0.
                    if (0 != fDefaultValue)
                    {
                       item.bDefaultType = false;
                    }
                    else
                    {
                       item.bDefaultType = true;
                    }

                    // Appended directly to the backing list. The redraw below creates the matching
                    // list view item.
                    m_prtAndRecParams.Add(item);

                    bAdd = true;
                }
            }

            if (bAdd && !m_bReadOnly)
            {
                listView_PrtRecParam_DrawAllItems();
            }

            // If a pause step blocked the append, m_currRow equals Count here, and no editor
            // opens.
            if (m_currRow < m_prtAndRecParams.Count)
            {
                m_bEditing = EditSubLabel(m_currRow, m_currClm);
            }

            if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < this.listView_PrtRecParam.Items.Count && m_bReadOnly)
            {
                for (int i = 0; i < this.listView_PrtRecParam.Items[m_lastRow].SubItems.Count; i++)
                {
                    this.listView_PrtRecParam.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                }
            }
            if (m_currRow < 0)
            {
                m_currRow = 0;
            }
            m_lastRow = m_currRow;
        }

        private void listView_PrtRecParam_DoubleClick(object sender, EventArgs e)
        {
        }

        private void listView_PrtRecParam_MouseDown(object sender, MouseEventArgs e)
        {
            m_MouseButton = e.Button;
            m_PointMouse = this.listView_PrtRecParam.PointToClient(Control.MousePosition);
        }

        private void listView_PrtRecParam_MouseWheel(object sender, MouseEventArgs e)
        {
            this.hideDynamicCtrls();
        }

        /// <summary>
        /// Column widths are fixed for the same reason as in the other two lists.
        /// </summary>
        private void listView_ModeArg_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = this.listView_ModeArg.Columns[e.ColumnIndex].Width;
        }

        /// <summary>
        /// Maps a click on the mode-argument list to a cell and opens an editor. The row count
        /// comes from GetModeParamNum, and this list never adds rows.
        /// </summary>
        private void listView_ModeArg_Click(object sender, System.EventArgs e)
        {
            if (m_bReadOnly)
            {
                return;
            }

            //先隐藏所有输入框
            this.hideDynamicCtrls();

            //鼠标当前位置
            int Point_X = m_PointMouse.X;
            int Point_Y = m_PointMouse.Y;

            ///鼠标是否位于Item
            int scrollPosX = mainWindow.GetScrollPos(this.listView_EndCond.Handle, (int)ScrollBarType.SbHorz);
            // These positions are read from listView_EndCond's handle, and the computed index
            // below does not add scrollPosY.
            int scrollPosY = mainWindow.GetScrollPos(this.listView_EndCond.Handle, (int)ScrollBarType.SbVert);
            Point mousePoint = new Point(Point_X, Point_Y);
            ListViewItem listItem = this.listView_ModeArg.HitTest(mousePoint).Item;
            int ItemIndex = -1;
            if (listItem != null)
            {
                ItemIndex = this.listView_ModeArg.Items.IndexOf(listItem);
            }
            else
            {
                ///由于ListView会滚动，导致判断Hitest无法命中，因此需要精确计算下标，定位该项
                ListView listView = (ListView)sender;
                if (((Point_Y - 2 - listView.Margin.Top) / listView.Columns[0].ImageList.ImageSize.Height) > 0)
                {
                    // The index is derived from Y alone: with a row height of 20, Margin.Top of 0
                    // and Y = 45, (45 - 2) / 20 - 1 gives 1.
                    ItemIndex = (Point_Y - 2 - listView.Margin.Top) / listView.Columns[0].ImageList.ImageSize.Height - 1;
                }
                else
                {
                    return;
                }
            }
            //计算鼠标选中位置的横坐标落在第几列
            int excolumnwidth = 0;
            int nClm = 0;
            for (nClm = 0; nClm < this.listView_ModeArg.Columns.Count; nClm++)
            {
                excolumnwidth = excolumnwidth + this.listView_ModeArg.Columns[nClm].Width;
                if (excolumnwidth > Point_X)
                {
                    break;
                }
            }

            if (nClm >= this.listView_ModeArg.Columns.Count)
            {
                //没在有效列上
                return;
            }
            m_currClm = nClm;
            // GetModeParamNum gives the number of editable rows, so clicks on list items beyond
            // that count take the fallback branch.
            int ParamNum = GetModeParamNum();
            // An index inside the parameter range selects that row. Anything else falls back to
            // the last row, as in the other lists.
            if (ItemIndex < ParamNum && ItemIndex >= 0)
            {
                m_currRow = ItemIndex;
            }
            else
            {
                if (ParamNum > 0)
                {
                    if (m_currRow == -1)
                    {
                        m_currRow = 0;
                    }
                }

                this.listView_ModeArg_DrawAllItems();

                if (this.m_lastRow >= 0)
                {
                    if (this.m_lastRow < this.listView_ModeArg.Items.Count && !m_bReadOnly)
                    {
                        this.listView_ModeArg.Items[this.m_lastRow].UseItemStyleForSubItems = false;
                        this.listView_ModeArg.Items[this.m_lastRow].Selected = true;
                        this.listView_ModeArg.Focus();
                        this.m_currRow = m_lastRow;
                    }

                    return;
                }
                else
                {
                    m_currRow = 0;
                }
            }

            // Opens an editor only when the row lies inside the parameter range.
            if (m_currRow < ParamNum)
            {
                m_bEditing = EditSubLabel(m_currRow, m_currClm);
            }

            if (m_lastRow >= 0 && m_lastRow != m_currRow && m_lastRow < this.listView_ModeArg.Items.Count && m_bReadOnly)
            {
                for (int i = 0; i < this.listView_ModeArg.Items[m_lastRow].SubItems.Count; i++)
                {
                    this.listView_ModeArg.Items[m_lastRow].SubItems[i].BackColor = m_defRowBackColor;
                }
            }
            if (m_currRow < 0)
            {
                m_currRow = 0;
            }
            m_lastRow = m_currRow;
        }

        private void listView_ModeArg_DoubleClick(object sender, EventArgs e)
        {
        }

        private void listView_ModeArg_MouseDown(object sender, MouseEventArgs e)
        {
            m_MouseButton = e.Button;
            m_PointMouse = this.listView_ModeArg.PointToClient(Control.MousePosition);
        }

        private void listView_ModeArg_MouseWheel(object sender, MouseEventArgs e)
        {
            this.hideDynamicCtrls();
        }
        #endregion

        /// <summary>
        /// 隐藏第一个可见的动态编辑控件
        /// </summary>
        /// <returns>是否有控件被隐藏</returns>
        private bool hideDynamicCtrls()
        {
            bool isHide = true;
            // Checks the editors in this fixed order and hides only the first visible one, so a
            // second visible editor would stay shown. Nine editors are checked, and txtStopCond is
            // not among them.
            if (this.cbxStepParam.Visible)
            {
                this.cbxStepParam.Visible = false;
                // -1 records that the hidden editor is no longer bound to any row.
                m_btCtrlBindRow = -1;
            }
            else if (this.txtStepParam.Visible)
            {
                this.txtStepParam.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (this.cbxStopCond.Visible)
            {
                this.cbxStopCond.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (this.cbxStopOpr.Visible)
            {
                this.cbxStopOpr.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (this.txtStopOpr.Visible)
            {
                this.txtStopOpr.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (this.txtEndTime.Visible)
            {
                this.txtEndTime.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (this.cbxJumpTo.Visible)
            {
                this.cbxJumpTo.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (this.cbxPrtRecParam.Visible)
            {
                this.cbxPrtRecParam.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (this.txtPrtRecCond.Visible)
            {
                this.txtPrtRecCond.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else
            {
                // Nothing was visible, so the method returns false.
                isHide = false;
            }

            return isHide;
        }
        /// <summary>
        /// Sets up each overlay editor once: clears its items and text, sets style and colors, adds
        /// its handlers, places it at a running x offset, makes it a child of its list view, and
        /// hides it. Handlers are added with +=, so each further call adds another subscription to
        /// every event.
        /// </summary>
        private void initDynamicCtrls()
        {
            #region 初始化'工步结束条件'和'记录'
            // cmHeader and raw_width hold the width of the column whose editor is being laid out.
            ColumnHeader cmHeader = this.listView_EndCond.Columns[(int)EnumEndCond_Clm.eEnd_StopCond];
            int raw_width = cmHeader.Width; //当前列的宽度
            // Editor height is the row image height plus 2, the same image height the click
            // handlers use as the row height.
            int raw_height = this.imgListHight.ImageSize.Height + 2; //当前控件的高度

            // nClm0Width is the running x position. It starts at the width of the items column,
            // and each editor adds the previous width before it is placed.
            int nClm0Width = this.listView_EndCond.Columns[(int)EnumEndCond_Clm.eEnd_Items].Width;
            // Every editor starts at the same y, one row height plus 2 below the top of its list
            // view.
            int raw_y = this.imgListHight.ImageSize.Height + 2;
            //comboBox实例化
            this.cbxStopCond.Items.Clear();
            // Clears the backing list along with the combo box items, so the two start out
            // matching.
            this.listStopCond.Clear();
            this.cbxStopCond.Text = "";
            this.cbxStopCond.BringToFront(); //置于前端
            this.cbxStopCond.DropDownStyle = ComboBoxStyle.DropDownList; //设置成ComboBoxStyle.DropDownList才可以更改背景色
            this.cbxStopCond.BackColor = m_clkCbxBackColor;
            // Owner-drawn mode means items are painted only by the DrawItem handler added below.
            this.cbxStopCond.DrawMode = DrawMode.OwnerDrawFixed; //设置为OwnerDrawFixed
            // All editors share stepInfoCtrl_Leave, which handles the end of an edit when focus
            // leaves.
            this.cbxStopCond.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            this.cbxStopCond.SelectedIndexChanged += new System.EventHandler(this.stepInfoCtrl_SelectedIndexChanged);
            this.cbxStopCond.DrawItem += new DrawItemEventHandler(this.cbxStopCond_DrawItem);
            this.cbxStopCond.KeyDown += new KeyEventHandler(this.cbxStopCond_KeyDown);

            // Advances x by the stored width before the stop-condition box is placed.
            nClm0Width = nClm0Width + raw_width;
            cmHeader = this.listView_EndCond.Columns[(int)EnumEndCond_Clm.eEnd_StopCond];
            raw_width = cmHeader.Width; //当前列的宽度

            this.cbxStopCond.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.cbxStopCond.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            // As a child of the list view, the editor's Location is measured from the list view's
            // client area.
            this.listView_EndCond.Controls.Add(this.cbxStopCond);                  //加入列表中
            // Starts hidden. hideDynamicCtrls hides it again after each edit.
            this.cbxStopCond.Visible = false;                                      //隐藏下拉控件

            //TextBox实例化
            this.txtStopCond.Text = "";
            nClm0Width = nClm0Width + raw_width;
            cmHeader = this.listView_EndCond.Columns[(int)EnumEndCond_Clm.eEnd_StopCond];
            raw_width = cmHeader.Width; //当前列的宽度
            this.txtStopCond.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            this.txtStopCond.Multiline = false;     //设置为单行
            this.txtStopCond.BackColor = m_clkTxtBackColor;
            // Input is limited to 32 characters, as it is for each text editor set up here.
            this.txtStopCond.MaxLength = 32;     //设置最大字符数
            this.txtStopCond.BorderStyle = BorderStyle.None;//不带边框样式
            this.txtStopCond.BringToFront();                //将文本框置于前端
            this.txtStopCond.TextAlign = HorizontalAlignment.Center;//文本居中
            this.txtStopCond.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.txtStopCond.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            this.listView_EndCond.Controls.Add(this.txtStopCond);                  //加入列表中
            this.txtStopCond.Visible = false;                                       //隐藏文本框

            //comboBox实例化
            this.cbxStopOpr.Items.Clear();
            this.listStopOpr.Clear();
            this.cbxStopOpr.Text = "";
            this.cbxStopOpr.BringToFront();
            // The drop-down-list style allows choosing only from the items, with no free typing.
            this.cbxStopOpr.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxStopOpr.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            this.cbxStopOpr.BackColor = m_clkCbxBackColor;
            this.cbxStopOpr.DrawMode = DrawMode.OwnerDrawFixed; //设置为OwnerDrawFixed
            this.cbxStopOpr.DrawItem += new DrawItemEventHandler(this.cbxStopOpr_DrawItem);
            // Moves x past the previous editor's width before the stop-operation box is placed.
            nClm0Width = nClm0Width + raw_width;
            cmHeader = this.listView_EndCond.Columns[(int)EnumEndCond_Clm.eEnd_StopOpr];
            raw_width = cmHeader.Width; //当前列的宽度
            this.cbxStopOpr.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.cbxStopOpr.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            this.listView_EndCond.Controls.Add(this.cbxStopOpr);                   //加入列表中
            this.cbxStopOpr.Visible = false;                                       //隐藏下拉控件

            //TextBox实例化
            this.txtStopOpr.Text = "";
            nClm0Width = nClm0Width + raw_width;
            // The width is taken from the column at index 3.
            cmHeader = this.listView_EndCond.Columns[3];
            raw_width = cmHeader.Width; //当前列的宽度
            this.txtStopOpr.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            // txtStopOpr also gets a Click handler and a wheel handler, in addition to the shared
            // Leave handler.
            this.txtStopOpr.Click += new System.EventHandler(this.itxtStopOpr_Click);
            this.txtStopOpr.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TextBox_MouseWheel);
            this.txtStopOpr.Multiline = false;                                     //设置为单行
            this.txtStopOpr.BackColor = m_clkTxtBackColor;
            this.txtStopOpr.MaxLength = 32;     //设置最大字符数
            this.txtStopOpr.BorderStyle = BorderStyle.None;//不带边框样式
            this.txtStopOpr.BringToFront();                //将文本框置于前端
            this.txtStopOpr.TextAlign = HorizontalAlignment.Center;//文本居中
            this.txtStopOpr.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.txtStopOpr.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            this.listView_EndCond.Controls.Add(this.txtStopOpr);                   //加入列表中
            this.txtStopOpr.Visible = false;                                       //隐藏文本框

            this.txtEndTime.Text = "";
            nClm0Width = nClm0Width + raw_width;
            cmHeader = this.listView_EndCond.Columns[(int)EnumEndCond_Clm.eEnd_EndTime];
            raw_width = cmHeader.Width; //当前列的宽度
            this.txtEndTime.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            this.txtEndTime.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TextBox_MouseWheel);
            // Keystrokes go through the integer hotkey filter, so this box accepts only what that
            // handler allows.
            this.txtEndTime.KeyPress += new KeyPressEventHandler(this.itxtIntegerControlHotKey_KeyPress);

            this.txtEndTime.Multiline = false;     //设置为单行
            this.txtEndTime.BackColor = m_clkTxtBackColor;
            this.txtEndTime.MaxLength = 32; //设置最大字符数
            this.txtEndTime.BorderStyle = BorderStyle.None;//不带边框样式
            this.txtEndTime.BringToFront();                //将文本框置于前端
            this.txtEndTime.TextAlign = HorizontalAlignment.Center;//文本居中
            this.txtEndTime.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.txtEndTime.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            this.listView_EndCond.Controls.Add(this.txtEndTime);                   //加入列表中
            this.txtEndTime.Visible = false;                                       //隐藏文本框


            //comboBox实例化
            this.cbxJumpTo.Items.Clear();
            this.listJumpTo.Clear();
            this.cbxJumpTo.Text = "";
            this.cbxJumpTo.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            // Unlike the other combo boxes, no DropDownList style is set here. Typed text goes
            // through the integer KeyPress filter and is limited to three characters.
            this.cbxJumpTo.KeyPress += new KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            this.cbxJumpTo.MaxLength = 3; //设置最大字符数
            this.cbxJumpTo.BackColor = m_clkCbxBackColor;
            this.cbxJumpTo.DrawMode = DrawMode.OwnerDrawFixed; //设置为OwnerDrawFixed
            // cmboxJumpTo_DrawItem paints the items of this owner-drawn box.
            this.cbxJumpTo.DrawItem += new DrawItemEventHandler(this.cmboxJumpTo_DrawItem);
            nClm0Width = nClm0Width + raw_width;
            cmHeader = this.listView_EndCond.Columns[(int)EnumEndCond_Clm.eEnd_JumpWhere];
            raw_width = cmHeader.Width; //当前列的宽度
            this.cbxJumpTo.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.cbxJumpTo.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            this.listView_EndCond.Controls.Add(this.cbxJumpTo);                    //加入列表中
            this.cbxJumpTo.Visible = false;                                       //隐藏下拉控件

            //TextBox实例化
            this.txtStepParam.Text = "";
            // x keeps accumulating from the end-condition editors, even though this editor goes
            // into listView_ModeArg.
            nClm0Width = nClm0Width + raw_width;
            cmHeader = this.listView_ModeArg.Columns[(int)EnumModeArgv_Clm.eStepParam_Value];
            raw_width = cmHeader.Width; //当前列的宽度
            // Leave ends the edit. The Click handler is specific to the mode-argument editor.
            this.txtStepParam.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            this.txtStepParam.Click += new System.EventHandler(this.itxtStepParam_Click);
            this.txtStepParam.Multiline = false;     //设置为单行
            this.txtStepParam.BackColor = m_clkTxtBackColor;
            this.txtStepParam.MaxLength = 32; //设置最大字符数
            this.txtStepParam.BorderStyle = BorderStyle.None;//不带边框样式
            this.txtStepParam.BringToFront();                //将文本框置于前端
            this.txtStepParam.TextAlign = HorizontalAlignment.Center;//文本居中
            this.txtStepParam.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.txtStepParam.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            // Added to the mode-argument list, so its Location is relative to that list view.
            this.listView_ModeArg.Controls.Add(this.txtStepParam);
            this.txtStepParam.Visible = false;                                       //隐藏文本框

            //comboBox实例化
            this.cbxPrtRecParam.Items.Clear();
            this.listPrtRecParam.Clear();
            this.cbxPrtRecParam.Text = "";
            this.cbxPrtRecParam.BringToFront();
            this.cbxPrtRecParam.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxPrtRecParam.BackColor = m_clkCbxBackColor;
            this.cbxPrtRecParam.DrawMode = DrawMode.OwnerDrawFixed; //设置为OwnerDrawFixed
            this.cbxPrtRecParam.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            this.cbxPrtRecParam.DrawItem += new DrawItemEventHandler(this.cmboxPrtRecParam_DrawItem);
            // The header is read before x is advanced. Because raw_width still holds the previous
            // editor's width, the result is the same as in the other blocks.
            cmHeader = this.listView_PrtRecParam.Columns[(int)EnumParamRecoardCond_Clm.eParamRec_Param];
            nClm0Width = nClm0Width + raw_width;
            raw_width = cmHeader.Width; //当前列的宽度
            this.cbxPrtRecParam.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.cbxPrtRecParam.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            // The parameter combo box belongs to the protection/record list view.
            this.listView_PrtRecParam.Controls.Add(this.cbxPrtRecParam);                    //加入列表中
            this.cbxPrtRecParam.Visible = false;                                       //隐藏下拉控件

            //TextBox实例化
            this.txtPrtRecCond.Text = "";
            nClm0Width = nClm0Width + raw_width;
            // The condition text box is sized from the condition column of the same list.
            cmHeader = this.listView_PrtRecParam.Columns[(int)EnumParamRecoardCond_Clm.eParamRec_Condition];
            raw_width = cmHeader.Width; //当前列的宽度
            this.txtPrtRecCond.Leave += new System.EventHandler(this.stepInfoCtrl_Leave);
            // Keystrokes go through the decimal filter, so this box can take fractional values.
            this.txtPrtRecCond.KeyPress += new KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            this.txtPrtRecCond.Multiline = false;     //设置为单行
            this.txtPrtRecCond.BackColor = m_clkTxtBackColor;
            this.txtPrtRecCond.MaxLength = 32; //设置最大字符数
            this.txtPrtRecCond.BorderStyle = BorderStyle.None;//不带边框样式
            this.txtPrtRecCond.BringToFront();                //将文本框置于前端
            this.txtPrtRecCond.TextAlign = HorizontalAlignment.Center;//文本居中
            this.txtPrtRecCond.Location = new System.Drawing.Point(nClm0Width, raw_y); //设置位置
            this.txtPrtRecCond.Size = new System.Drawing.Size(raw_width, raw_height);               //设置大小
            // Added to the protection/record list view, where it is hidden until an edit shows it.
            this.listView_PrtRecParam.Controls.Add(this.txtPrtRecCond);                   //加入列表中
            this.txtPrtRecCond.Visible = false;                                       //隐藏文本框

            #endregion
        }
    }
}
