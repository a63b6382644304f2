/*
 * Manages the DBC signal grid: key filters limit what the edit boxes accept, and m_vcRowCtrl holds
 * the selected row indices built from plain, Ctrl and Shift clicks. Context-menu handlers then
 * delete, copy, paste, insert or set watch flags on the m_vcMsgSubPack entries those indices point
 * at. Each handler that changes the model ends by calling FreshFormMangeDBCList, which rebuilds
 * every grid row from m_vcMsgSubPack and gives each data entry a unique name made of its 1-based
 * row number and signal name. Delete matches rows by that name, so it needs the names a refresh
 * has written. m_vcMsgSubPackCopy acts as the clipboard between Copy and Paste, and m_currRow must
 * be set before most menu items do anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
namespace PridaLix
{
    public partial class winFormManageDBC : Form
    {
        /// <summary>
        /// Hides at most one editing combo box per call, checking them in a fixed order and
        /// stopping at the first visible one; when one is hidden, the grid row it was bound to is
        /// released by setting m_btCtrlBindRow to -1. Returns false when none was visible, so a
        /// caller can tell whether the call consumed the event.
        /// </summary>
        private bool hideDynamicCtrls()
        {
            bool bRet = true;
            if (combxSwitch.Visible)
            {
                combxSwitch.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (cbxFreshRate.Visible)
            {
                cbxFreshRate.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (cbxEndian.Visible)
            {
                cbxEndian.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (cbxDataType.Visible)
            {
                cbxDataType.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (cbxShowType.Visible)
            {
                cbxShowType.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else
            {
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// Rejects every key except the ten digits and backspace, (char)8; setting Handled keeps
        /// the character out of the box.
        /// </summary>
        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //0-9,back
            if (e.KeyChar != (char)8 && "1234567890".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }
        private void itxtDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //0-9,back
            if (e.KeyChar != (char)8 && "1234567890.".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
            // A second decimal point is refused once the text already holds one, so the box keeps
            // at most one '.'.
            if (Regex.Matches(((TextBox)sender).Text.ToString(), @"\.").Count > 0)
            {
                if (0X2E == e.KeyChar)
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Same filter as the decimal box with '-' added to the allowed set; the
        /// single-decimal-point rule is applied in the same way.
        /// </summary>
        private void itxtMinusDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //0-9,back
            if (e.KeyChar != (char)8 && "-1234567890.".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
            if (Regex.Matches(((TextBox)sender).Text.ToString(), @"\.").Count > 0)
            {
                if (0X2E == e.KeyChar)
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Accepts hexadecimal digits in either case plus backspace.
        /// </summary>
        private void itxtHexIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //0-9,a-f,A-F,back
            if (e.KeyChar != (char)8 && "1234567890abcdefABCDEF".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Identifier filter: digits, upper and lower ASCII letters, underscore and backspace pass
        /// through unchanged; anything else is swallowed.
        /// </summary>
        private void itxtstringControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //0-9，A-Z,a-z,_,back
            if (((e.KeyChar >= 0X30) && (e.KeyChar <= 0X39)) ||
                ((e.KeyChar >= 0X41) && (e.KeyChar <= 0X5A)) ||
                ((e.KeyChar >= 0X61) && (e.KeyChar <= 0X7A)))
            {
            }
            else if ((e.KeyChar == 0X5F) || e.KeyChar == (char)8)
            {
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same as the identifier filter with space also allowed, so byte groups can be separated.
        /// </summary>
        private void itxtHexstringControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //0-9，A-Z,a-z,_,back,space
            if (((e.KeyChar >= 0X30) && (e.KeyChar <= 0X39)) ||
                ((e.KeyChar >= 0X41) && (e.KeyChar <= 0X5A)) ||
                ((e.KeyChar >= 0X61) && (e.KeyChar <= 0X7A)))
            {
            }
            else if ((e.KeyChar == 0X5F) || e.KeyChar == (char)8)
            {
            }
            else if (e.KeyChar == 0X20)
            {
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Identifier filter widened with '.', '%' and '*' so unit text can be typed.
        /// </summary>
        private void itxtUnitControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            //0-9，A-Z,a-z,_,back,.,%,*
            if (((e.KeyChar >= 0X30) && (e.KeyChar <= 0X39)) ||
                ((e.KeyChar >= 0X41) && (e.KeyChar <= 0X5A)) ||
                ((e.KeyChar >= 0X61) && (e.KeyChar <= 0X7A)))
            {
            }
            else if ((e.KeyChar == 0X5F) || e.KeyChar == (char)8)
            {
            }
            else if ((e.KeyChar == 0X2E) || e.KeyChar == 0X25)
            {
            }
            else if (0X2A == e.KeyChar)
            {
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Updates the selection list for a click on nCurrRow. With no modifier the list is first
        /// cleared, so the click selects only that row; with Ctrl the row is toggled; with Shift
        /// the list becomes a range. Returns false when nCurrRow lies beyond m_vcMsgSubPack.Count.
        /// nCurrRow equal to Count is accepted.
        /// </summary>
        private bool bCopyCtrlList(int nCurrRow)
        {
            if (!m_bCtrl && !m_bShift)
            {
                m_vcRowCtrl.Clear();
            }
            // A Shift-click with an empty list adds nothing, because a range needs an existing
            // anchor.
            if (m_bShift)
            {
                if (nCurrRow <= m_vcMsgSubPack.Count)
                {
                    if (m_vcRowCtrl.Count > 0)
                    {
                        // The last stored index is the anchor. Example: anchor 5, click 2 gives
                        // 2,3,4,5; since rows are added in ascending order, the next Shift-click
                        // anchors on 5, the larger end.
                        int nStartRow = m_vcRowCtrl[m_vcRowCtrl.Count - 1];
                        m_vcRowCtrl.Clear();
                        for (int i = Math.Min(nStartRow, nCurrRow); i <= Math.Max(nStartRow, nCurrRow); i++)
                        {
                            m_vcRowCtrl.Add(i);
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (nCurrRow <= m_vcMsgSubPack.Count)
                {
                    bool blike = false;
                    // Walks backwards so RemoveAt does not shift entries still to be checked;
                    // every copy of nCurrRow is removed, and the row is added only when none was
                    // present, giving a toggle.
                    for (int i = m_vcRowCtrl.Count - 1; i >= 0; i--)
                    {
                        if (nCurrRow == m_vcRowCtrl[i])
                        {
                            blike = true;
                            m_vcRowCtrl.RemoveAt(i);
                        }
                    }
                    if (!blike)
                    {
                        m_vcRowCtrl.Add(nCurrRow);
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Selects every non-space row. Without Ctrl both the index list and the entry list are
        /// cleared first; with Ctrl the existing indices stay and the new ones are appended after
        /// them. Always returns true.
        /// </summary>
        private bool bCopyAllToCtrlList()
        {
            if (!m_bCtrl)
            {
                m_vcRowCtrl.Clear();
                m_vcMsgSubPackCtrl.Clear();
            }
            for (int ind = 0; ind < m_vcMsgSubPack.Count; ind++)
            {
                if (!m_vcMsgSubPack.ElementAt(ind).m_bSpaceRow)
                {
                    m_vcRowCtrl.Add(ind);
                }
            }
            return true;
        }
        /// <summary>
        /// Adds nCurrRow to the selection unless it is already present and never removes anything,
        /// unlike the Ctrl toggle. Returns false for a row beyond the entry count.
        /// </summary>
        private bool bRightCopyCtrlList(int nCurrRow)
        {
            if (nCurrRow <= m_vcMsgSubPack.Count)
            {
                bool bLike = false;
                for (int i = 0; i < m_vcRowCtrl.Count; i++)
                {
                    if (m_vcRowCtrl[i] == nCurrRow)
                    {
                        bLike = true;
                    }
                }
                if (!bLike)
                {
                    m_vcRowCtrl.Add(nCurrRow);
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the selected data rows. Entries are collected first and then removed by matching
        /// message ID and unique name, because removing by stored index would shift the later
        /// indices after the first RemoveAt.
        /// </summary>
        private void menuItemDel_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0)
            {
                return;
            }
            // Out-of-range indices and space rows are skipped, so a selection that includes the
            // trailing blank row deletes nothing for it.
            m_vcMsgSubPackCtrl.Clear();
            int count = m_vcRowCtrl.Count();
            for (int ind = 0; ind < count; ind++)
            {
                if (m_vcRowCtrl[ind] < m_vcMsgSubPack.Count)
                {
                    MsgSubPack TmpMsg = m_vcMsgSubPack[m_vcRowCtrl[ind]];
                    if (!TmpMsg.m_bSpaceRow)
                    {
                        m_vcMsgSubPackCtrl.Add(TmpMsg);
                    }
                }
            }

            int countTwo = m_vcMsgSubPackCtrl.Count();
            for (int ind = 0; ind < countTwo; ind++)
            {
                MsgSubPack TmpMsg = m_vcMsgSubPackCtrl[ind];
                // Only the first entry with the same ID and unique name is removed; the unique
                // names written by the last refresh differ from row to row because they start with
                // the row number.
                string StrNameCtrl = new string(TmpMsg.m_vcchUniqueName);
                int countTrip = m_vcMsgSubPack.Count();
                for (int indTwo = 0; indTwo < countTrip; indTwo++)
                {
                    string strNameT = new string(m_vcMsgSubPack[indTwo].m_vcchUniqueName);
                    if (TmpMsg.m_dwMsgID == m_vcMsgSubPack[indTwo].m_dwMsgID && StrNameCtrl.Equals(strNameT))
                    {
                        m_vcMsgSubPack.RemoveAt(indTwo);
                        m_bDBCFileEdit = true;
                        break;
                    }
                }
            }
            // Modifier flags, selection and current row are reset so the next click starts a fresh
            // selection against the rebuilt grid.
            m_bShift = false;
            m_bCtrl = false;
            m_vcRowCtrl.Clear();
            m_vcMsgSubPackCtrl.Clear();
            FreshFormMangeDBCList();
            m_currRow = -1;
        }

        /// <summary>
        /// Inserts fresh copies of the clipboard entries before the current row. Example: rows
        /// A,B,C, m_currRow 1, clipboard X gives A,X,B,C.
        /// </summary>
        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0)
            {
                return;
            }
            m_vcMsgSubPackTrans.Clear();
            // Pasting only happens when m_currRow indexes an existing entry; otherwise the method
            // still marks the file edited and refreshes.
            if ((m_currRow + 1) <= m_vcMsgSubPack.Count())
            {
                // The loop has no increment because RemoveAt(ind) moves the next entry into index
                // ind; it ends once the tail from m_currRow onward has been moved into
                // m_vcMsgSubPackTrans.
                for (int ind = m_currRow; ind < m_vcMsgSubPack.Count(); )
                {
                    m_vcMsgSubPackTrans.Add(m_vcMsgSubPack[ind]);
                    m_vcMsgSubPack.RemoveAt(ind);
                }
                // Each paste builds new MsgSubPack objects through Copy, and the clipboard is left
                // intact, so the same content can be pasted again.
                int countTmp = m_vcMsgSubPackCopy.Count();
                for (int ind = 0; ind < countTmp; ind++)
                {
                    MsgSubPack TmpMsgSubPack = new MsgSubPack();
                    TmpMsgSubPack.Copy(m_vcMsgSubPackCopy[ind]);
                    m_vcMsgSubPack.Add(TmpMsgSubPack);
                }
                // The moved tail is appended after the pasted entries, restoring the original
                // order around them.
                int transCount = m_vcMsgSubPackTrans.Count();
                for (int ind = 0; ind < transCount; ind++)
                {
                    m_vcMsgSubPack.Add(m_vcMsgSubPackTrans[ind]);
                }
            }
            m_vcRowCtrl.Clear();
            m_vcMsgSubPackTrans.Clear();
            m_vcMsgSubPackCtrl.Clear();

            m_bDBCFileEdit = true;
            FreshFormMangeDBCList();
            // Selects grid row m_currRow, which holds the first pasted entry when the clipboard
            // was not empty.
            dataGridView.Rows[m_currRow].Selected = true;
        }

        /// <summary>
        /// Inserts one new entry at the current row, copied from a neighbour with its unique name
        /// blanked; the refresh then assigns a new unique name to each data row. This also empties
        /// the clipboard and clears bHasCopy.
        /// </summary>
        private void menuItemInsert_Click(object sender, EventArgs e)
        {
            m_vcMsgSubPackTrans.Clear();
            if (m_currRow < m_vcMsgSubPack.Count())
            {
                for (int ind = m_currRow; ind < m_vcMsgSubPack.Count(); )
                {
                    m_vcMsgSubPackTrans.Add(m_vcMsgSubPack[ind]);
                    m_vcMsgSubPack.RemoveAt(ind);
                }

                string StrRight = "";
                // With more than one moved entry, the template is the first moved one, i.e. the
                // entry that was current. With exactly one moved entry, the last entry left before
                // m_currRow is copied instead; if none is left, nothing is inserted.
                if (m_vcMsgSubPackTrans.Count() > 1)
                {
                    MsgSubPack TmpMsgSubPack = new MsgSubPack();
                    TmpMsgSubPack.Copy(m_vcMsgSubPackTrans[0]);
                    TmpMsgSubPack.m_vcchUniqueName = StrRight.ToArray();
                    m_vcMsgSubPack.Add(TmpMsgSubPack);
                    m_bDBCFileEdit = true;
                }
                else if (m_vcMsgSubPack.Count() > 0)
                {
                    MsgSubPack TmpMsgSubPack = new MsgSubPack();
                    TmpMsgSubPack.Copy(m_vcMsgSubPack[m_vcMsgSubPack.Count() - 1]);
                    TmpMsgSubPack.m_vcchUniqueName = StrRight.ToArray();
                    m_vcMsgSubPack.Add(TmpMsgSubPack);
                    m_bDBCFileEdit = true;
                }

                // The moved entries go back after the new entry, so everything from the old
                // current row onward shifts down by one.
                int transCount = m_vcMsgSubPackTrans.Count();
                for (int ind = 0; ind < transCount; ind++)
                {
                    m_vcMsgSubPack.Add(m_vcMsgSubPackTrans[ind]);
                }
            }
            m_vcRowCtrl.Clear();
            // Insert discards the clipboard, so a later Paste has nothing to add until Copy runs
            // again.
            m_vcMsgSubPackCopy.Clear();
            m_vcMsgSubPackTrans.Clear();
            m_vcMsgSubPackCtrl.Clear();
            bHasCopy = false;
            FreshFormMangeDBCList();
            // After insertion index m_currRow is the new entry, so m_currRow + 1 is the entry that
            // was current; row 0 is the fallback when inserting at the top leaves no following
            // grid row.
            if (dataGridView.Rows.Count > (m_currRow + 1))
            {
                dataGridView.Rows[m_currRow + 1].Selected = true;
            }
            else if (m_currRow == 0)
            {
                dataGridView.Rows[m_currRow].Selected = true;
            }
        }

        /// <summary>
        /// Copies the selected non-space entries into m_vcMsgSubPackCopy as new MsgSubPack objects,
        /// so later edits to the grid do not change the clipboard. The grid is not refreshed
        /// because the model is unchanged.
        /// </summary>
        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0)
            {
                return;
            }

            // Sorting puts the clipboard in grid order regardless of click order, e.g. clicks on
            // rows 7, 2, 5 paste as 2, 5, 7.
            m_vcRowCtrl.Sort();
            m_vcMsgSubPackCopy.Clear();
            m_vcMsgSubPackCtrl.Clear();
            int count = m_vcRowCtrl.Count();
            for (int ind = 0; ind < count; ind++)
            {
                if (m_vcRowCtrl[ind] < m_vcMsgSubPack.Count)
                {
                    MsgSubPack TmpMsg = m_vcMsgSubPack[m_vcRowCtrl[ind]];
                    if (!TmpMsg.m_bSpaceRow)
                    {
                        MsgSubPack TmpMsgSubPack = new MsgSubPack();
                        TmpMsgSubPack.Copy(TmpMsg);
                        m_vcMsgSubPackCopy.Add(TmpMsgSubPack);
                        // bHasCopy is set only here, when at least one entry is copied; it is not
                        // cleared when nothing qualifies.
                        bHasCopy = true;
                    }
                }
            }
            m_bShift = false;
            m_bCtrl = false;
            m_vcRowCtrl.Clear();
            m_vcMsgSubPackCtrl.Clear();
            m_currRow = -1;
        }

        /// <summary>
        /// Marks the selected data rows as watched and ticks column 6. A row with a switch
        /// dependency also causes its controlling switch row to be watched.
        /// </summary>
        private void menuItemSel_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0)
            {
                return;
            }
            int count = m_vcRowCtrl.Count();
            for (int ind = 0; ind < count; ind++)
            {
                if (m_vcRowCtrl[ind] < m_vcMsgSubPack.Count)
                {
                    MsgSubPack TmpMsg = m_vcMsgSubPack[m_vcRowCtrl[ind]];
                    if (!TmpMsg.m_bSpaceRow)
                    {
                        TmpMsg.m_bWatch = true;

                        if (TmpMsg.m_bHasSwitch)
                        {
                            string StrSwitch = new string(TmpMsg.m_vcSwitchName);
                            // Searches upward from the row above for the nearest entry whose
                            // signal name equals the switch name and that is flagged as a switch;
                            // names are compared as raw char arrays without trimming, so any NUL
                            // padding must match too.
                            for (int indTwo = (m_vcRowCtrl[ind] - 1); indTwo >= 0; indTwo--)
                            {
                                string strNameT = new string(m_vcMsgSubPack[indTwo].m_vcchName);
                                if (strNameT.Equals(StrSwitch) && m_vcMsgSubPack[indTwo].m_bIsSwitch)
                                {
                                    m_vcMsgSubPack[indTwo].m_bWatch = true;
                                    // The model flag is set even when the switch row has no grid
                                    // row; only the checkbox update is skipped.
                                    if (indTwo >= dataGridView.Rows.Count)
                                    {
                                        break;
                                    }
                                    dataGridView.Rows[indTwo].Cells[6].Value = true;
                                    break;
                                }
                            }
                        }
                        if (ind < m_vcRowCtrl.Count)
                        {
                            dataGridView.Rows[m_vcRowCtrl[ind]].Cells[6].Value = true;
                        }
                    }
                }
            }
            m_bShift = false;
            m_bCtrl = false;
            m_vcRowCtrl.Clear();
            m_vcMsgSubPackCtrl.Clear();
            // The refresh rewrites column 6 from m_bWatch, so the model flags set above are what
            // the grid finally shows.
            FreshFormMangeDBCList();
            m_currRow = -1;
        }

        /// <summary>
        /// Clears the watch flag on the selected data rows only; unlike Sel, the controlling switch
        /// rows keep their flag.
        /// </summary>
        private void menuItemUnSel_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0)
            {
                return;
            }
            int count = m_vcRowCtrl.Count();
            for (int ind = 0; ind < count; ind++)
            {
                if (m_vcRowCtrl[ind] < m_vcMsgSubPack.Count)
                {
                    MsgSubPack TmpMsg = m_vcMsgSubPack[m_vcRowCtrl[ind]];
                    if (!TmpMsg.m_bSpaceRow)
                    {
                        TmpMsg.m_bWatch = false;
                        if (ind < m_vcRowCtrl.Count)
                        {
                            dataGridView.Rows[m_vcRowCtrl[ind]].Cells[6].Value = false;
                        }
                    }
                }
            }
            m_bShift = false;
            m_bCtrl = false;
            m_vcRowCtrl.Clear();
            m_vcMsgSubPackCtrl.Clear();
            FreshFormMangeDBCList();
            m_currRow = -1;
        }

        /// <summary>
        /// Watches every data row and the nearest switch row above each dependent row, using the
        /// same upward search as menuItemSel_Click. It does not need a current row.
        /// </summary>
        private void menuItemSelAll_Click(object sender, EventArgs e)
        {
            int count = m_vcMsgSubPack.Count();
            for (int ind = 0; ind < count; ind++)
            {
                MsgSubPack TmpMsg = m_vcMsgSubPack[ind];
                if (!TmpMsg.m_bSpaceRow)
                {
                    TmpMsg.m_bWatch = true;
                    if (TmpMsg.m_bHasSwitch)
                    {
                        string StrSwitch = new string(TmpMsg.m_vcSwitchName);
                        for (int indTwo = (ind - 1); indTwo >= 0;indTwo-- )
                        {
                            string strNameT = new string(m_vcMsgSubPack[indTwo].m_vcchName);
                            if (strNameT.Equals(StrSwitch) && m_vcMsgSubPack[indTwo].m_bIsSwitch)
                            {
                                m_vcMsgSubPack[indTwo].m_bWatch = true;                                
                                break;
                            }
                        }
                    }
                    // Column 6 is addressed by entry index, which relies on grid rows lining up
                    // with m_vcMsgSubPack indexes as the refresh builds them.
                    dataGridView.Rows[ind].Cells[6].Value = true;
                }
            }
            m_bShift = false;
            m_bCtrl = false;
            m_vcRowCtrl.Clear();
            m_vcMsgSubPackCtrl.Clear();
            FreshFormMangeDBCList();
            m_currRow = -1;
        }

        /// <summary>
        /// Clears the watch flag on every data row; switch rows are data rows too, so they are
        /// cleared as well.
        /// </summary>
        private void menuItemUnSelAll_Click(object sender, EventArgs e)
        {
            int count = m_vcMsgSubPack.Count();
            for (int ind = 0; ind < count; ind++)
            {
                MsgSubPack TmpMsg = m_vcMsgSubPack[ind];
                if (!TmpMsg.m_bSpaceRow)
                {
                    TmpMsg.m_bWatch = false;
                    dataGridView.Rows[ind].Cells[6].Value = false;
                }
            }
            m_bShift = false;
            m_bCtrl = false;
            m_vcRowCtrl.Clear();
            m_vcMsgSubPackCtrl.Clear();
            FreshFormMangeDBCList();
            m_currRow = -1;
        }

        /// <summary>
        /// Trims trailing zeros after a decimal point but keeps one. Examples: "2.000" gives
        /// "2.00", then "2.0", which no longer ends with "00"; "1.500" gives "1.50". Text without
        /// '.', or with '.' at index 0, is returned unchanged, which includes numbers formatted
        /// with a comma separator.
        /// </summary>
        public static string delZero(string src)
        {
            if (src.IndexOf(".") <= 0)//是否含小数点
            {
                return src;
            }
            // Each recursive step removes one character, so the recursion depth equals the number
            // of zeros removed.
            if (src.EndsWith("00"))
            {
                return delZero(src.Substring(0, src.Length - 1));
            }
            else
            {
                return src;
            }
        }
        /// <summary>
        /// Rebuilds the whole grid from m_vcMsgSubPack and writes each entry's unique name; every
        /// editing handler calls it last. Because the rows are cleared and created again, read-only
        /// flags and grey colours from an earlier refresh do not carry over.
        /// </summary>
        private void FreshFormMangeDBCList()
        {
            dataGridView.Rows.Clear();
            // The path box is empty when no temporary DBC file is loaded.
            string path = "";
            if (bHasLoadDBCFileTmp)
            {
                path = strDBCFullPathTmp;
            }
            textDBCPath.Text = path;

            UpdateToShowDBCPros(bHasLoadDBCFileTmp, m_StDBCProsTmp);

            // An empty model still gets one blank space row so the user has a row to edit.
            if (m_vcMsgSubPack.Count() <= 0)
            {
                AddSpaceDataItem();
                return;
            }

            // The message-name column is shown only in CAN mode; the other bus modes hide it.
            if (m_btsmbusdbcModeTmp != TagBusType.eModeCanBus)
            {
                dataGridView.Columns[3].Visible = false;
                ShowNoMsgNameColumns();
            }
            else
            {
                dataGridView.Columns[3].Visible = true;
                ShowFullColumns();
            }

            bool bNeedSpaceData = true;
            string strTmp = "";//临时变量
            string strTwo = "";//临时变量

            int count = m_vcMsgSubPack.Count();
            for (int ind = 0; ind < count; ind++)
            {
                MsgSubPack TmpMsg = m_vcMsgSubPack[ind];
                if (!TmpMsg.m_bSpaceRow)
                {
                    // Rows[ind] right after Add assumes every earlier entry produced exactly one
                    // grid row, i.e. space entries come only after all data entries.
                    dataGridView.Rows.Add();
                    dataGridView.Rows[ind].Cells[0].Value = (ind + 1).ToString();
                    strTmp = "";
                    // Address and message ID are shown in lowercase hex, padded to at least two
                    // digits; e.g. an address of 5 shows "05".
                    strTmp = Convert.ToString(TmpMsg.m_btAddress, 16).PadLeft(2, '0');
                    dataGridView.Rows[ind].Cells[1].Value = strTmp;
                    strTmp = Convert.ToString((long)TmpMsg.m_dwMsgID, 16).PadLeft(2, '0');
                    dataGridView.Rows[ind].Cells[2].Value = strTmp;
                    strTmp = new string(TmpMsg.m_vcchMsgName);
                    strTmp = strTmp.Trim("\0".ToCharArray());
                    dataGridView.Rows[ind].Cells[3].Value = strTmp;
                    strTmp = new string(TmpMsg.m_vcchName);
                    strTmp = strTmp.Trim("\0".ToCharArray());
                    dataGridView.Rows[ind].Cells[4].Value = strTmp;
                    strTmp = TmpMsg.m_btMsgByteCount.ToString();
                    dataGridView.Rows[ind].Cells[5].Value = strTmp;
                    if (TmpMsg.m_bIsSwitch)
                    {
                        strTmp = "√";
                    }
                    else if (TmpMsg.m_bHasSwitch)
                    {
                        strTmp = new string(TmpMsg.m_vcSwitchName);
                        strTmp = strTmp.Trim("\0".ToCharArray());
                    }
                    else
                    {
                        strTmp = "";
                    }
                    dataGridView.Rows[ind].Cells[7].Value = strTmp;
                    // Multiplex values of up to eight hex digits are left-padded to eight, e.g.
                    // 0x1A shows "0000001a"; longer text is kept as is.
                    strTmp = Convert.ToString((long)TmpMsg.m_dwMultiPlexValue, 16);
                    if (strTmp.Length <= 8)
                    {
                        strTmp = Convert.ToString((long)TmpMsg.m_dwMultiPlexValue, 16).PadLeft(8, '0');
                    }
                    dataGridView.Rows[ind].Cells[8].Value = strTmp;
                    dataGridView.Rows[ind].Cells[6].Value = TmpMsg.m_bWatch;
                    strTmp = getCmboxStrByIndex(TmpMsg.m_btUpdateRate, 9);                    
                    dataGridView.Rows[ind].Cells[9].Value = strTmp;
                    strTmp = getCmboxStrByIndex(TmpMsg.m_btDataMode, NEW_COL_ENDIAN);
                    dataGridView.Rows[ind].Cells[NEW_COL_ENDIAN].Value = strTmp;

                    //数据类型
                    if (TmpMsg.m_btDataType != DBCValueType.eDBCValType_FixPoint)
                    {
                        strTmp = getCmboxStrByIndex((byte)TmpMsg.m_btDataType, NEW_COL_DATA_TYPE);
                    }
                    else
                    {
                        // Fixed-point types show the number of fractional bits with a Q prefix,
                        // e.g. m_btFixPoint 15 shows "Q15".
                        strTmp = "Q" + TmpMsg.m_btFixPoint.ToString();
                    }
                    dataGridView.Rows[ind].Cells[NEW_COL_DATA_TYPE].Value = strTmp;
                    //起始位
                    strTmp = TmpMsg.m_dwStartBit.ToString();
                    dataGridView.Rows[ind].Cells[NEW_COL_START_BIT].Value = strTmp;
                    //有效位数 
                    strTmp = TmpMsg.m_dwBisCount.ToString();
                    dataGridView.Rows[ind].Cells[NEW_COL_VALID_BIT].Value = strTmp;
                    //显示数据类型
                    strTmp = getCmboxStrByIndex(TmpMsg.m_btShowType, NEW_COL_SHOW_TYPE);
                    dataGridView.Rows[ind].Cells[NEW_COL_SHOW_TYPE].Value = strTmp;
                    //物理单位
                    strTmp = new string(TmpMsg.m_vcchUnitName);
                    strTmp = strTmp.Trim("\0".ToCharArray());
                    dataGridView.Rows[ind].Cells[NEW_COL_UNIT].Value = strTmp;
                    //倍数因子
                    if (TmpMsg.m_dFactor == 1)
                    {
                        // A factor of exactly 1 shows "1.0"; other values are narrowed to float
                        // before formatting and then passed through delZero.
                        strTmp = "1.0";
                    }
                    else
                    {
                        strTmp = ((float)TmpMsg.m_dFactor).ToString();
                        strTmp = delZero(strTmp);
                    }
                    dataGridView.Rows[ind].Cells[16].Value = strTmp;
                    //偏移量
                    if (TmpMsg.m_dOffset == 0)
                    {
                        strTmp = "0.0";
                    }
                    else
                    {
                        strTmp = ((float)TmpMsg.m_dOffset).ToString();
                        strTmp = delZero(strTmp);
                    }
                    dataGridView.Rows[ind].Cells[NEW_COL_OFFSET].Value = strTmp;
                    //是否要写入CAN
                    bool bWrite = false;
                    // Only the value 1 counts as a write row; any other value leaves the write
                    // checkbox clear.
                    if (TmpMsg.m_btToWrite == 1)
                    {
                        bWrite = true;
                    }
                    dataGridView.Rows[ind].Cells[NEW_COL_WRITE].Value = bWrite;
                    if (TmpMsg.m_btToWrite == 1)
                    {
                        strTmp = "";
                        // Builds the write payload as uppercase hex bytes separated by spaces, one
                        // per message byte; e.g. bytes 0x0A and 0x03 give "0A 03".
                        for (int ind8 = 0; ind8 < TmpMsg.m_btMsgByteCount; ind8++)
                        {
                            if (ind8 > 0)
                            {
                                strTmp += " ";
                            }
                            strTwo = "";
                            strTwo = Convert.ToString(TmpMsg.m_vcbtFullMsgWrite[ind8], 16).PadLeft(2, '0');
                            strTmp += strTwo.ToUpper();
                        }
                        // A write row sends the whole message, so the bit-layout cells are forced
                        // to neutral values (multiplex zero, start bit 0, bit count of the full
                        // message, e.g. 8 bytes shows "64", factor 1.0, offset 0.0), made
                        // read-only and greyed. The endian cell is greyed but stays editable.
                        dataGridView.Rows[ind].Cells[8].Value = "00000000";
                        dataGridView.Rows[ind].Cells[8].ReadOnly = true;
                        dataGridView.Rows[ind].Cells[8].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[ind].Cells[NEW_COL_ENDIAN].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[ind].Cells[NEW_COL_START_BIT].Value = "0";
                        dataGridView.Rows[ind].Cells[NEW_COL_START_BIT].ReadOnly = true;
                        dataGridView.Rows[ind].Cells[NEW_COL_START_BIT].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[ind].Cells[NEW_COL_VALID_BIT].Value = (TmpMsg.m_btMsgByteCount * 8).ToString();
                        dataGridView.Rows[ind].Cells[NEW_COL_VALID_BIT].ReadOnly = true;
                        dataGridView.Rows[ind].Cells[NEW_COL_VALID_BIT].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[ind].Cells[16].Value = "1.0";
                        dataGridView.Rows[ind].Cells[16].ReadOnly = true;
                        dataGridView.Rows[ind].Cells[16].Style.ForeColor = Color.LightGray;
                        dataGridView.Rows[ind].Cells[NEW_COL_OFFSET].Value = "0.0";
                        dataGridView.Rows[ind].Cells[NEW_COL_OFFSET].ReadOnly = true;
                        dataGridView.Rows[ind].Cells[NEW_COL_OFFSET].Style.ForeColor = Color.LightGray;
                        // The payload cell is editable only on write rows; other rows get an
                        // empty, read-only payload cell.
                        dataGridView.Rows[ind].Cells[NEW_COL_WRITE_MSG].ReadOnly = false;
                        dataGridView.Rows[ind].Cells[NEW_COL_WRITE_MSG].Value = strTmp;
                    }
                    else
                    {
                        strTmp = "";
                        dataGridView.Rows[ind].Cells[NEW_COL_WRITE_MSG].Value = strTmp;
                        dataGridView.Rows[ind].Cells[NEW_COL_WRITE_MSG].ReadOnly = true;
                    }
                    // The unique name is the 1-based row number, an underscore and the signal
                    // name, e.g. "3_Speed"; it changes whenever rows move, which is why Delete and
                    // bInPackTAddS depend on the latest refresh.
                    strTmp = new string(TmpMsg.m_vcchName);
                    strTmp = (ind + 1) + "_" + strTmp;
                    TmpMsg.m_vcchUniqueName = strTmp.ToArray();
                    // Odd indexes get the alternating background; even rows keep the default.
                    if ((ind % 2) == 1)
                    {
                        dataGridView.Rows[ind].DefaultCellStyle.BackColor = m_clkAlternatingRowsBackColor;
                    }
                }
                else
                {
                    // A space entry in the model is shown through UpdateSpaceDataItem, and the
                    // blank row is then not appended a second time below.
                    UpdateSpaceDataItem();
                    bNeedSpaceData = false;
                }
            }
            if (bNeedSpaceData)
            {
                AddSpaceDataItem();
            }
            // Cleared so no row appears selected while m_vcRowCtrl is being reset by the handlers.
            dataGridView.ClearSelection();
        }

        /// <summary>
        /// Looks for a stored sub-entry matching hMsgSubPack by message ID, multiplex value, unique
        /// name, start bit and bit count. On success it writes that sub-entry's message ID to
        /// dwOutMsgID and returns true at the first match; on failure dwOutMsgID is left unchanged.
        /// </summary>
        private bool bInPackTAddS(MsgSubPack hMsgSubPack, ref uint dwOutMsgID)
        {
            bool bRet = false;
            int count = m_MsgPackAddSTmp.m_vcMsgSubPackTAdds.Count();
            for (int ind = 0; ind < count; ind++)
            {
                uint dwValue = m_MsgPackAddSTmp.m_vcMsgSubPackTAdds[ind].m_dwMsgID;

                // In the SMBus, HDQ and I2C modes only bits 8 to 15 of the stored ID are compared,
                // e.g. 0x1234 compares as 0x12.
                if (TagBusType.eModeSMBus == m_btsmbusdbcModeTmp || TagBusType.eModeHDQ == m_btsmbusdbcModeTmp || TagBusType.eModeI2C == m_btsmbusdbcModeTmp)
                {
                    dwValue = (dwValue & 0xFF00) >> 8;
                }
                if (dwValue == hMsgSubPack.m_dwMsgID)
                {
                    int count1 = m_MsgPackAddSTmp.m_vcMsgSubPackTAdds[ind].m_vcMsgSubPackT.Count();
                    for (int indTwo = 0; indTwo < count1; indTwo++)
                    {
                        MsgSubPackT strTmpT = m_MsgPackAddSTmp.m_vcMsgSubPackTAdds[ind].m_vcMsgSubPackT[indTwo];
                        if (strTmpT.m_dwMultiPlexValue == hMsgSubPack.m_dwMultiPlexValue)
                        {
                            // m_dwBisData packs both fields: bits 0 to 8 hold the start bit (0 to
                            // 511) and bits 16 to 24 the bit count. Example: 0x00100008 gives
                            // start bit 8 and count 16.
                            uint dwStartBit = strTmpT.m_dwBisData;
                            uint dwCount = strTmpT.m_dwBisData;
                            dwStartBit &= 0x1FF;
                            dwCount = (dwCount & 0x1ff0000) >> 16;
                            string SwitchInfo = new string(strTmpT.m_vcchUniqueName);
                            string StrNameT = new string(hMsgSubPack.m_vcchUniqueName);
                            if (StrNameT.Equals(SwitchInfo) && dwStartBit == hMsgSubPack.m_dwStartBit && dwCount == hMsgSubPack.m_dwBisCount)
                            {
                                dwOutMsgID = strTmpT.m_dwMsgID;
                                bRet = true;
                                break;
                            }
                        }
                    }
                    if (bRet)
                    {
                        break;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Checks pairs of rows and stops at the first conflict, showing a message with both
        /// 1-based row numbers and returning false. The three passes require that a message ID maps
        /// to a single message name, that signal names do not repeat, and that a message name maps
        /// to a single message ID. Returns true when no pair conflicts.
        /// </summary>
        private bool CheckParam()
        {
            // Same message ID with a different message name is rejected; the pair is skipped only
            // when the later row is a space row.
            for (int ind = 0; ind < m_vcMsgSubPack.Count(); ind++)
            {
                for (int ind2 = ind + 1; ind2 < m_vcMsgSubPack.Count(); ind2++)
                {
                    if (m_vcMsgSubPack[ind].m_dwMsgID == m_vcMsgSubPack[ind2].m_dwMsgID)
                    {
                        string StrNameOne = new string(m_vcMsgSubPack[ind].m_vcchMsgName);
                        string StrNameTwo = new string(m_vcMsgSubPack[ind2].m_vcchMsgName);
                        if (!StrNameOne.Equals(StrNameTwo) && !m_vcMsgSubPack[ind2].m_bSpaceRow)
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_MessageSameNameDiffMsgID) + " " +
                                multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (ind + 1).ToString() +
                                multLangMng.GetLangStr(EnumLangID.BuildTest_RowNo) + " " +
                                multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) +
                                (ind2 + 1).ToString() + multLangMng.GetLangStr(EnumLangID.BuildTest_RowNo));
                            return false;
                        }
                    }
                }
            }
            // Any two rows with the same signal name are rejected regardless of their message, so
            // signal names must be unique across the whole table.
            for (int ind = 0; ind < m_vcMsgSubPack.Count(); ind++)
            {
                for (int ind2 = ind + 1; ind2 < m_vcMsgSubPack.Count(); ind2++)
                {
                    string StrNameOne = new string(m_vcMsgSubPack[ind].m_vcchName);
                    string StrNameTwo = new string(m_vcMsgSubPack[ind2].m_vcchName);
                    if (StrNameOne.Equals(StrNameTwo) && !m_vcMsgSubPack[ind2].m_bSpaceRow)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_MessageSignalNameRepeat) + " " +
                            multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (ind + 1).ToString() +
                            multLangMng.GetLangStr(EnumLangID.BuildTest_RowNo) + " " +
                            multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (ind2 + 1).ToString() +
                            multLangMng.GetLangStr(EnumLangID.BuildTest_RowNo) + " : " + StrNameOne);
                        return false;
                    }
                }
            }
            //检查相同消息名ID不一样
            for (int ind = 0; ind < m_vcMsgSubPack.Count(); ind++)
            {                
                // The reverse of the first pass: the same message name under two different IDs is
                // rejected.
                for (int ind2 = ind + 1; ind2 < m_vcMsgSubPack.Count(); ind2++)
                {
                    string StrNameOne = new string(m_vcMsgSubPack[ind].m_vcchMsgName);
                    string StrNameTwo = new string(m_vcMsgSubPack[ind2].m_vcchMsgName);
                    if (StrNameOne.Equals(StrNameTwo) && m_vcMsgSubPack[ind].m_dwMsgID != m_vcMsgSubPack[ind2].m_dwMsgID && !m_vcMsgSubPack[ind2].m_bSpaceRow)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_MessageSameNameDiffMsgID) + " " +
                           multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (ind + 1).ToString() +
                           multLangMng.GetLangStr(EnumLangID.BuildTest_RowNo) + " " +
                           multLangMng.GetLangStr(EnumLangID.BuildTest_Sec) + (ind2 + 1).ToString() +
                           multLangMng.GetLangStr(EnumLangID.BuildTest_RowNo) + " : " + StrNameOne);
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
