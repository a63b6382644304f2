/*
 * Handles user interaction with the channel grid and the settings boxes beside it. Key presses and
 * right-click menu items lead to the same menu handlers. Mouse clicks record the current row and
 * column in shared fields such as m_currRow, m_currClm, m_nRow and m_nCol, which the other
 * handlers read later. Dragging a row by the move column runs in this order: MouseDown records a
 * start box, MouseMove starts DoDragDrop, DragOver marks the target row, and DragDrop reorders
 * m_vcMsgSubPack and rebuilds the grid. The Leave handlers compare each box against
 * m_StDBCProsTmp.m_StDBCPros and set m_bDBCFileEdit when the values differ.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace PridaLix
{
    public partial class winFormManageDBC : Form
    {
        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // A Ctrl press only ever sets m_bCtrl to true here, and every letter shortcut below
            // checks that flag rather than e.Control.
            if(e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = true;
            }
            // m_bShift is true only while the key being handled is Shift itself, because any other
            // key clears it.
            if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShift = true;
            }
            else 
            {
                m_bShift = false;
            }

            // With no current row, none of the shortcuts or arrow moves run, so the menu handlers
            // are never reached with a negative row.
            if (m_currRow < 0)
            {
                return;
            }

            if(e.KeyCode == Keys.D)
            {
                if (m_bCtrl)
                {
                    menuItemDel_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.C)
            {
                if (m_bCtrl)
                {
                    menuItemCopy_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.I)
            {
                if (m_bCtrl)
                {
                    menuItemInsert_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.V)
            {
                if (m_bCtrl)
                {
                    menuItemPaste_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                 // Delete needs no Ctrl and removes rows the same way as Ctrl+D.
                 menuItemDel_Click(null, null);
            }
            else if (e.KeyCode == Keys.S)
            {
                if (m_bCtrl)
                {
                    menuItemSel_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.U)
            {
                if (m_bCtrl)
                {
                    menuItemUnSel_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.A)
            {
                if(m_bCtrl)
                {
                    bCopyAllToCtrlList();
                }
            }

            // Up and Down move m_currRow only inside the list bounds and reload the control list
            // for the new row. For example, with 5 items and m_currRow 4, Down tests 5 < 5, which
            // fails, so the row stays at 4. m_lastRow follows m_currRow either way.
            if (e.KeyCode == Keys.Up)
            {
                if ((m_currRow > 0)&& ((m_currRow - 1) < m_vcMsgSubPack.Count))
                {
                    m_currRow--;
                    bCopyCtrlList(m_currRow);
                }
                m_lastRow = m_currRow;
            }
            else if (e.KeyCode == Keys.Down)
            {
                if ((m_currRow >= 0) && ((m_currRow + 1) < m_vcMsgSubPack.Count))
                {
                    m_currRow++;
                    bCopyCtrlList(m_currRow);
                }
                m_lastRow = m_currRow;
            }
        }

        private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // The row and column come from the last recorded click, not from the event, because
            // the handler gets no cell coordinates.
            m_nRow = m_currRow;
            m_nCol = m_currClm;
            if ((m_nRow < 0) || m_nCol < 0)
            {
                return;
            }
            // The bounds check guards the indexing of m_vcMsgSubPack, since the grid can hold rows
            // the list does not.
            if ((m_currRow < 0) || (m_currRow >= m_vcMsgSubPack.Count))
            {
                return;
            }
            int ntemp = m_currRow;
            MsgSubPack stdbc = m_vcMsgSubPack[ntemp];
            // Only column 6 reacts here. On a spacer row (m_bSpaceRow) the check is forced back to
            // false, so spacer rows can never be ticked. Both paths hide the floating pickers and
            // return focus to the grid.
            if (m_nCol == 6)
            {
                if (stdbc.m_bSpaceRow)
                {
                    dataGridView.Rows[ntemp].Cells[m_nCol].Value = false;
                    hideDynamicCtrls();
                    dataGridView.Focus();
                    return;
                }
                hideDynamicCtrls();
                dataGridView.Focus();
            }
        }

        private void dataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            m_nRow = e.RowIndex;
            m_nCol = e.ColumnIndex;
            // Clicks on headers give a negative index and are ignored before any state changes.
            if ((m_nRow < 0) || (m_nCol < 0))
            {
                return;
            }
            m_MouseButton = e.Button;
            if (m_bReadOnly)
            {
                // In read-only mode the whole grid is locked and neither the menu nor the pickers
                // open.
                dataGridView.ReadOnly = true;
                return;
            }

            if (m_MouseButton == MouseButtons.Right)
            {
                // No context menu is shown while a text cell is being edited, because
                // CellBeginEdit sets m_bEditStatus.
                if (m_bEditStatus)
                {
                    return;
                }
                // Without Ctrl, a right-click on a row that is not already in m_vcRowCtrl clears
                // every selection and both control lists, so the menu acts on that one row. A
                // right-click inside an existing multi-selection keeps that selection.
                if ((m_bCtrl == false) && (m_currRow != e.RowIndex))
                {
                    bool flag = true;
                    for (int nIndx = 0; nIndx < m_vcRowCtrl.Count(); nIndx++)
                    {
                        if (m_vcRowCtrl[nIndx] == e.RowIndex)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        for (int nIndx = 0; nIndx < dataGridView.Rows.Count; nIndx++)
                        {
                            dataGridView.Rows[nIndx].Selected = false;
                        }
                        m_vcRowCtrl.Clear();
                        m_vcMsgSubPackCtrl.Clear();
                    }
                }
                dataGridView.Rows[e.RowIndex].Selected = true;
                m_currRow = e.RowIndex;
                Console.WriteLine("Row-CtrRowCnt: " + m_vcRowCtrl.Count().ToString());
                // Column 6 shows only menu items 4 to 7. Other columns show items 0, 2 and 3, and
                // show item 1 only while bHasCopy is set.
                if (m_nCol == 6)
                {
                    menuOnList.Items[0].Visible = false;
                    menuOnList.Items[1].Visible = false;
                    menuOnList.Items[2].Visible = false;
                    menuOnList.Items[3].Visible = false;
                    menuOnList.Items[4].Visible = true;
                    menuOnList.Items[5].Visible = true;
                    menuOnList.Items[6].Visible = true;
                    menuOnList.Items[7].Visible = true;
                }
                else
                {
                    if (bHasCopy)
                    {
                        menuOnList.Items[1].Visible = true;
                    }
                    else
                    {
                        menuOnList.Items[1].Visible = false;
                    }
                    menuOnList.Items[0].Visible = true;
                    menuOnList.Items[2].Visible = true;
                    menuOnList.Items[3].Visible = true;
                    menuOnList.Items[4].Visible = false;
                    menuOnList.Items[5].Visible = false;
                    menuOnList.Items[6].Visible = false;
                    menuOnList.Items[7].Visible = false;
                }

                // The menu opens at the cell's top-left corner, moved down by one header height.
                // For example, a cell at (120, 44) with a 23-pixel header puts the menu at (120,
                // 67).
                Rectangle r = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false); //r of current cell

                Point p = new Point(0, 0);
                p.X += r.X;
                p.Y += r.Y;
                p.Y += dataGridView.ColumnHeadersHeight;

                menuOnList.Show(dataGridView, p.X, p.Y);

                bRightCopyCtrlList(m_nRow);

                return;
            }
            if ((e.RowIndex < 0) || (e.ColumnIndex < 0))
            {
                return;
            }
            DataGridViewCell tc = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // A left click starts editing at once, so a single click is enough to type into a
            // cell.
            dataGridView.BeginEdit(true);
            // The click is recorded as the current cell for later handlers such as
            // CurrentCellDirtyStateChanged and the key handler. m_btCtrlBindRow keeps the same
            // row.
            m_currRow = m_nRow;
            m_currClm = m_nCol;
            m_btCtrlBindRow = m_nRow;
            Console.WriteLine("Left-m_currRow:" + m_currRow.ToString() + " m_nRow " + m_nRow.ToString());
            bCopyCtrlList(m_currRow);
            Console.WriteLine("Left-CtrRowCnt: " + m_vcRowCtrl.Count().ToString());

            // Columns 7 and 9 to 12 open an in-cell picker. Columns 10 to 12 are skipped when
            // column 16 of the same row is read-only.
            switch (m_nCol)
            {
                case 7:
                    editCombxSwitchItem(m_currRow, tc);
                    break;
                case 9:
                    editCbxFreshRateItem(tc);
                    break;
                case 10:
                    if (dataGridView.Rows[e.RowIndex].Cells[16].ReadOnly)
                    {
                        return;
                    }
                    editCbxEndianItem(tc);
                    break;
                case 11:
                    if (dataGridView.Rows[e.RowIndex].Cells[16].ReadOnly)
                    {
                        return;
                    }
                    editCbxDataTypeItem(tc);
                    break;
                case 12:
                    if (dataGridView.Rows[e.RowIndex].Cells[16].ReadOnly)
                    {
                        return;
                    }
                    editCbxShowTypeItem(tc);
                    break;
                default:
                    break;
            }

        }

        private void textBoxInterval_Leave(object sender, EventArgs e)
        {
            uint u32 = 0;
            string strTmp = textBoxInterval.Text;
            // Text that is not an integer leaves m_bDBCFileEdit unchanged, and this handler only
            // ever sets the flag, never clears it.
            if (Misc.IsIntegerNum(strTmp))
            {
                u32 = Convert.ToUInt32(strTmp);
                // The value is cut to a byte before the comparison. For example, "300" becomes 44,
                // so it counts as unchanged when the stored interval is 44.
                if (m_StDBCProsTmp.m_StDBCPros.m_btInterval != (byte)u32)
                {
                    m_bDBCFileEdit = true;
                }
            }
        }

        private void textBoxPort_Leave(object sender, EventArgs e)
        {
            uint u32 = 0;
            string strTmp = textBoxPort.Text;
            if (Misc.IsIntegerNum(strTmp))
            {
                u32 = Convert.ToUInt32(strTmp);
                // The port comparison is also cut to a byte, so "257" compares as 1.
                if (m_StDBCProsTmp.m_StDBCPros.m_btPortNo != (byte)u32)
                {
                    m_bDBCFileEdit = true;
                }
            }
        }

        private void textBoxNominalRate_Leave(object sender, EventArgs e)
        {
            uint u32 = 0;
            string strTmp = textBoxNominalRate.Text;
            if (Misc.IsIntegerNum(strTmp))
            {
                u32 = Convert.ToUInt32(strTmp);
                // The nominal rate is compared as a full uint, with no cutting.
                if (m_StDBCProsTmp.m_StDBCPros.dwNominalRate != u32)
                {
                    m_bDBCFileEdit = true;
                }
            }
        }

        private void textBoxFlexibleRate_Leave(object sender, EventArgs e)
        {
            uint u32 = 0;
            string strTmp = textBoxFlexibleRate.Text;
            if (Misc.IsIntegerNum(strTmp))
            {
                u32 = Convert.ToUInt32(strTmp);
                // The flexible rate is also compared as a full uint.
                if (m_StDBCProsTmp.m_StDBCPros.dwFlexibleRate != u32)
                {
                    m_bDBCFileEdit = true;
                }
            }
        }

        //=============================== drag and move rows ==============================
        private void dataGridView_MouseDown(object sender, MouseEventArgs e)
        {            
            // Only a press on a cell in the NEW_COL_Move column can start a row drag. Presses
            // elsewhere clear the earlier drag box.
            dragBoxFromMouseDown = Rectangle.Empty;
            DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
            if (hit.Type != DataGridViewHitTestType.Cell)
            {
                return;
            }
            if (hit.ColumnIndex != NEW_COL_Move)
            {
                return;
            }

            indexOfItemUnderMouseToDrag = hit.RowIndex;
            if (indexOfItemUnderMouseToDrag > -1)
            {
                // The drag box is centred on the press point and sized by
                // SystemInformation.DragSize. For example, a 4×4 size at (100, 50) gives a box
                // from (98, 48). The pointer must leave this box before a drag starts, so a plain
                // click never drags.
                Size dragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
            }
            else
            {             
                dragBoxFromMouseDown = Rectangle.Empty;
            }
        }

        // unlike "MouseDown"                    
        private void dataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing the box on release means a later move with the button held cannot start a
            // drag without a new press on the move column.
            dragBoxFromMouseDown = Rectangle.Empty;
        }

        //mouse down, press move
        private void dataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag is considered only while the left button is held down.
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
            {
                return;
            }
            if ((dragBoxFromMouseDown != Rectangle.Empty) &&
                !dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                // proceed the drag-and-drop, passing in the list item.
                if (indexOfItemUnderMouseToDrag < 0)
                {
                    return;
                }
                DataGridViewRow row = dataGridView.Rows[indexOfItemUnderMouseToDrag];
                // DoDragDrop blocks until the row is dropped or the drag is cancelled. The
                // following call then removes the marker line in either case.
                dataGridView.DoDragDrop(row, DragDropEffects.All);
                OnRowDragOver(-1);//in right sequence, clean marked line
            }            
        }

        private void dataGridView_DragOver(object sender, DragEventArgs e)
        {
            // DragEventArgs carries screen coordinates, so they are converted to grid client
            // coordinates before the hit test.
            Point relativePoint = dataGridView.PointToClient(new Point(e.X, e.Y));
            DataGridView.HitTestInfo hit = dataGridView.HitTest(relativePoint.X, relativePoint.Y);
            // Hovering over a non-cell area or over the dragged row itself refuses the drop and
            // erases the marker.
            if ((hit.Type != DataGridViewHitTestType.Cell) ||
                (hit.RowIndex == indexOfItemUnderMouseToDrag))
            {
                e.Effect = DragDropEffects.None;
                OnRowDragOver(-1);//in right sequence, clean marked line
                return;
            }
            e.Effect = DragDropEffects.Move;
            OnRowDragOver(hit.RowIndex);
        }

        //rearange item of MsgSubPack
        private void dataGridView_DragDrop(object sender, DragEventArgs e)
        {
            Point relativePoint = dataGridView.PointToClient(new Point(e.X, e.Y));
            DataGridView.HitTestInfo hit = dataGridView.HitTest(relativePoint.X, relativePoint.Y);
            // The marker is drawn on the top edge of the target row, so a drop means "insert
            // before this row". A drop on the row just below the dragged one would leave the order
            // unchanged, so it is ignored.
            if ((hit.Type != DataGridViewHitTestType.Cell) ||
                (hit.RowIndex == indexOfItemUnderMouseToDrag + 1))
            {
                return;
            }

            indexOfItemUnderMouseToDrop = hit.RowIndex;

            int nCnt = m_vcMsgSubPack.Count;
            if ((indexOfItemUnderMouseToDrag >=0)
                && (indexOfItemUnderMouseToDrag < nCnt))
            {
                // The item is copied before RemoveAt so it can be inserted again at its new place.
                MsgSubPack stTmp=new MsgSubPack();
                stTmp.Copy(m_vcMsgSubPack[indexOfItemUnderMouseToDrag]);
                m_vcMsgSubPack.RemoveAt(indexOfItemUnderMouseToDrag);

                // Removing an item shifts every later index down by one, so a downward move needs
                // the target decreased. For example, with 5 items, dragging row 1 onto row 3
                // removes index 1 and inserts at 2, which is before the former row 3. Dragging row
                // 3 onto row 1 inserts at 1.
                if (indexOfItemUnderMouseToDrag < indexOfItemUnderMouseToDrop)
                {
                    indexOfItemUnderMouseToDrop--;
                }

                m_vcMsgSubPack.Insert(indexOfItemUnderMouseToDrop, stTmp);
            }
            // The drag index is reset and the grid is rebuilt from the reordered list, so the grid
            // rows match m_vcMsgSubPack again.
            indexOfItemUnderMouseToDrag = -1; 

            FreshFormMangeDBCList();
        }

        //draw line when some row is rearangementing
        private void dataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex == indexOfItemUnderMouseOver)
            {
                // A 2-pixel OrangeRed bar along the top of the hovered row marks where the dragged
                // row will be inserted.
                e.Graphics.FillRectangle(Brushes.OrangeRed,
                    e.RowBounds.X, e.RowBounds.Y,
                    e.RowBounds.Width, 2);
            }
        }

        //in right sequence, clean marked line
        private void OnRowDragOver(int rowIndex)
        {
            // Returning early on an unchanged row avoids repainting on every DragOver event.
            // Otherwise the old row is invalidated to erase its bar and the new row to draw one.
            // Passing -1 only erases.
            if (indexOfItemUnderMouseOver == rowIndex)
            {
                return;
            }

            int oldIndex = indexOfItemUnderMouseOver;
            indexOfItemUnderMouseOver = rowIndex;

            if (oldIndex > -1)
            {
                dataGridView.InvalidateRow(oldIndex);
            }
            if (rowIndex > -1)
            {
                dataGridView.InvalidateRow(rowIndex);
            }
        }

        private void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (m_bReadOnly)
            {
                dataGridView.ReadOnly = true;
                return;
            }
            DataGridViewCell cell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Picker and check columns return without setting m_bEditStatus. The text columns
            // listed set it, which suppresses the right-click menu. Column 0 and any unlisted
            // column do neither.
            switch (e.ColumnIndex)
            {
                case 6:
                case 7:
                case 9:
                case 10:
                case 11:
                case 12:
                case 18:
                    return;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 8:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 19:
                    m_bEditStatus = true;
                    break;
            }
        }

        private void cBxPortVolt_Leave(object sender, EventArgs e)
        {
            // A combo box with no selection has SelectedIndex -1, which becomes 255 after the byte
            // cast.
            byte u8 = (byte)cBxPortVolt.SelectedIndex;
            if (m_StDBCProsTmp.m_StDBCPros.m_btPortVolt != u8)
            {
                m_bDBCFileEdit = true;
            }
        }

        private void cBxPullRes_Leave(object sender, EventArgs e)
        {
            // The same cast applies here, so no selection compares as 255.
            byte u8 = (byte)cBxPullRes.SelectedIndex;
            if (m_StDBCProsTmp.m_StDBCPros.m_btPullRes != u8)
            {
                m_bDBCFileEdit = true;
            }
        }

        private void CombCRCSel_Leave(object sender, EventArgs e)
        {
            // The same cast applies here, so no selection compares as 255.
            byte u8 = (byte)CombCRCSel.SelectedIndex;
            if (m_StDBCProsTmp.m_StDBCPros.m_btCRCType != u8)
            {
                m_bDBCFileEdit = true;
            }
        }

        /// <summary>
        /// overwrite Dispose 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
