/*
 * Commits and opens the in-place editors that float over the three parameter grids of this form,
 * one grid per tab of tabControl1. EditSubLabel picks a cell, stores its row in m_btCtrlBindRow
 * and shows a combo box or text box whose Tag holds the target subitem. stepInfoCtrl_Leave later
 * reads that row, with m_currClm, to save the value, redraw the grid and write the final text back
 * into the subitem. The stop-condition combo also has its own paths: SelectedIndexChanged can open
 * a variable picker dialog and then commit through stepInfoCtrl_Leave with a null EventArgs, and
 * Ctrl+D commits item 0 the same way. The null EventArgs is what tells the leave handler to also
 * clear and hide the combo and give focus back to the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winFormStepOtherParam : Form
    {
        /// <summary>
        /// Saves the value of a floating editor into the grid of the active tab. The row comes from
        /// m_btCtrlBindRow, which EditSubLabel sets, and the column comes from m_currClm. Saving
        /// goes through saveTComboxCfgData or saveTextTCfgData, which take Txt by ref. The grid is
        /// then redrawn, and the possibly rewritten Txt is copied into the subitem held in the
        /// editor's Tag.
        /// </summary>
        private void stepInfoCtrl_Leave(object sender, EventArgs e)
        {
            // The tab index picks the grid that the bound row is range-checked against, redrawn
            // and refocused: 0 is listView_EndCond, 1 is listView_ModeArg and 2 is
            // listView_PrtRecParam. Any other index falls through the switch and commits nothing.
            switch (tabControl1.SelectedIndex)
            {
                // End-condition grid. The combo and text paths here are the pattern that tab 1
                // repeats almost line for line, so a change to one usually belongs in both.
                case 0:
                    {
                        // 其他参数1 设置
                        if (sender is ComboBox)
                        {
                            // The cast cannot fail because of the type test just above.
                            ComboBox cbxCtrl = (ComboBox)(sender);

                            // The commit needs both a subitem in Tag and a bound row inside the
                            // grid. Otherwise the whole leave is ignored, including the
                            // hide-and-refocus step further down.
                            if (cbxCtrl.Tag is
                                ListViewItem.ListViewSubItem
                                && m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_EndCond.Items.Count)
                            {
                                // nRow holds the bound row for every later step of this commit,
                                // including the row colour reset after the redraw.
                                int nRow = m_btCtrlBindRow;
                                // Only leading and trailing whitespace is removed. The trimmed
                                // text is what gets saved and shown.
                                string Txt = cbxCtrl.Text;
                                Txt = Txt.Trim();
                                // The edited flag is raised before any save is tried. A combo with
                                // no selected item, which saves nothing, still marks the step file
                                // as edited.
                                m_bStepFileEdit = true;

                                // Column 5 saves whatever text is typed, even when SelectedIndex
                                // is -1. Every other column needs an actual selected item before
                                // anything is saved.
                                if (5 == m_currClm)
                                {
                                    // Txt is passed by ref, so the save routine can replace it.
                                    // The replaced value is the one written into the cell a few
                                    // lines later.
                                    saveTComboxCfgData(nRow, m_currClm, ref Txt);
                                    setSelectTSubItemDftValue();
                                    // The full redraw comes first, and then the tagged subitem
                                    // gets Txt. The committed text is therefore applied last.
                                    listView_EndCond_DrawAllItems();
                                    (cbxCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                    // Restores the default background of the committed row after
                                    // the redraw.
                                    listView_EndCond.Items[nRow].BackColor = m_defRowBackColor;
                                }
                                else
                                {
                                    // With SelectedIndex at -1 in a column other than 5, nothing
                                    // is saved or redrawn. Only the null-EventArgs hide step below
                                    // can still run.
                                    if (cbxCtrl.SelectedIndex >= 0)
                                    {
                                        // Same ref save as in the column-5 branch. Here it is
                                        // followed by default-value refresh, empty-row cleanup and
                                        // re-sorting.
                                        saveTComboxCfgData(nRow, m_currClm, ref Txt);
                                        setSelectTSubItemDftValue();

                                        // This branch is only reached when m_currClm is not 5, so
                                        // the cleanup and the Adv_SortStepIDAndLineID call follow
                                        // every save made here.
                                        if (5 != m_currClm)
                                        {
                                            // Empty-row cleanup runs only when the step list has
                                            // an entry after nRow. For example, with 4 entries in
                                            // m_stepTCfg, rows 0 to 2 qualify and row 3, the last
                                            // one, is left alone.
                                            if (nRow + 1 < m_stepTCfg.Count)
                                            {
                                                // 删除空白行，重新刷新
                                                delEmptyRow(nRow);
                                            }

                                            // 重新排序
                                            Adv_SortStepIDAndLineID();
                                        }

                                        // The redraw comes after deletion and sorting, so the grid
                                        // shows the list in its new order before the cell text and
                                        // row colour are set.
                                        listView_EndCond_DrawAllItems();
                                        (cbxCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                        // nRow is reused after delEmptyRow and sorting, so the
                                        // colour reset goes to whatever item sits at that index
                                        // after the redraw.
                                        listView_EndCond.Items[nRow].BackColor = m_defRowBackColor;
                                    }
                                }

                                // A null EventArgs comes from the programmatic callers in this
                                // file (the dialog path and Ctrl+D). An event raised by WinForms
                                // carries a non-null EventArgs and leaves the combo visible with
                                // its items.
                                if (null == e)
                                {
                                    // Emptying the list is fine because EditSubLabel refills it
                                    // with getStopCond, getStopCondOpr or getJumpTo before it
                                    // shows the combo again.
                                    cbxCtrl.Items.Clear();
                                    cbxCtrl.Visible = false;
                                    // Focus returns to the grid so that keyboard handling
                                    // continues on the list view.
                                    listView_EndCond.Focus();
                                }
                            }
                        }
                        else if (sender is TextBox)
                        {
                            // The cast cannot fail because of the type test just above.
                            TextBox txtCtrl = (TextBox)(sender);

                            if (txtCtrl.Tag is ListViewItem.ListViewSubItem)
                            {
                                // With no bound row (a negative value), the text box falls back to
                                // m_currRow. A text editor that was shown without EditSubLabel
                                // therefore still commits to the current row.
                                if (m_btCtrlBindRow < 0)
                                {
                                    m_btCtrlBindRow = m_currRow;
                                }

                                // The fallback row is range-checked in the same way as a row bound
                                // by EditSubLabel.
                                if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_EndCond.Items.Count)
                                {
                                    int nRow = m_btCtrlBindRow;
                                    string Txt = txtCtrl.Text;
                                    Txt = Txt.Trim();

                                    // As in the combo path, the edited flag is raised before the
                                    // text is looked at, so even a blank entry sets it.
                                    m_bStepFileEdit = true;

                                    // Blank text after trimming only clears the visible cell and
                                    // returns. saveTextTCfgData and the redraw are skipped, so the
                                    // stored value stays as it was.
                                    if (Txt.Equals(""))
                                    {
                                        (txtCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                        return;
                                    }

                                    // The saver may rewrite Txt by ref. The rewritten value is
                                    // what the tagged subitem receives after the redraw.
                                    saveTextTCfgData(nRow, m_currClm, ref Txt);
                                    listView_EndCond_DrawAllItems();
                                    (txtCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                }
                            }
                        }
                    }
                    // The text path never hides the text box or moves focus; only the combo path
                    // does that, and only for a null EventArgs.
                    break;

                // Mode-argument grid. The flow is the same as tab 0, with every row check, redraw,
                // colour reset and refocus aimed at listView_ModeArg.
                case 1:
                    {
                        // 其他参数2 设置
                        if (sender is ComboBox)
                        {
                            // The cast cannot fail because of the type test just above.
                            ComboBox cbxCtrl = (ComboBox)(sender);

                            // The bound row is range-checked against listView_ModeArg here, not
                            // the end-condition grid.
                            if (cbxCtrl.Tag is
                                ListViewItem.ListViewSubItem
                                && m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_ModeArg.Items.Count)
                            {
                                int nRow = m_btCtrlBindRow;
                                string Txt = cbxCtrl.Text;
                                Txt = Txt.Trim();
                                // The edited flag is raised before the column and selection
                                // checks, just as on tab 0.
                                m_bStepFileEdit = true;

                                // Column 5 saves the typed text without needing a selected item,
                                // as on tab 0.
                                if (5 == m_currClm)
                                {
                                    saveTComboxCfgData(nRow, m_currClm, ref Txt);
                                    setSelectTSubItemDftValue();
                                    // Redraws the mode-argument grid before the tagged subitem
                                    // receives the possibly rewritten Txt.
                                    listView_ModeArg_DrawAllItems();
                                    (cbxCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                    // This branch resets the row colour in the mode-argument grid,
                                    // against which the row was bounds-checked.
                                    listView_ModeArg.Items[nRow].BackColor = m_defRowBackColor;
                                }
                                else
                                {
                                    // Other columns need a real selection. With SelectedIndex at
                                    // -1, nothing is saved or redrawn.
                                    if (cbxCtrl.SelectedIndex >= 0)
                                    {
                                        saveTComboxCfgData(nRow, m_currClm, ref Txt);
                                        setSelectTSubItemDftValue();

                                        if (5 != m_currClm)
                                        {
                                            // The cleanup rule is the same as on tab 0: it runs
                                            // only when an entry follows nRow in m_stepTCfg.
                                            if (nRow + 1 < m_stepTCfg.Count)
                                            {
                                                // 删除空白行，重新刷新
                                                delEmptyRow(nRow);
                                            }

                                            // 重新排序
                                            Adv_SortStepIDAndLineID();
                                        }

                                        // The redraw comes after cleanup and sorting, so the grid
                                        // matches the re-sorted step list.
                                        listView_ModeArg_DrawAllItems();
                                        (cbxCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                         listView_ModeArg.Items[nRow].BackColor = m_defRowBackColor;
                                    }
                                }

                                // For a programmatic commit, the combo is emptied and hidden and
                                // focus goes back to the mode-argument grid.
                                if (null == e)
                                {
                                    cbxCtrl.Items.Clear();
                                    cbxCtrl.Visible = false;
                                    listView_ModeArg.Focus();
                                }
                            }
                        }
                        else if (sender is TextBox)
                        {
                            TextBox txtCtrl = (TextBox)(sender);

                            // Only a text box that carries its target subitem in Tag is committed.
                            if (txtCtrl.Tag is ListViewItem.ListViewSubItem)
                            {
                                if (m_btCtrlBindRow < 0)
                                {
                                    // Falls back to m_currRow when no row was bound, as on tab 0.
                                    m_btCtrlBindRow = m_currRow;
                                }

                                // The fallback row must lie inside listView_ModeArg.
                                if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_ModeArg.Items.Count)
                                {
                                    int nRow = m_btCtrlBindRow;
                                    string Txt = txtCtrl.Text;
                                    Txt = Txt.Trim();

                                    m_bStepFileEdit = true;


                                    // Blank text clears the cell and returns without saving, so
                                    // the stored value for this cell is unchanged.
                                    if (Txt.Equals(""))
                                    {
                                        (txtCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                        return;
                                    }

                                    // The saver may rewrite Txt. The cell receives that value
                                    // after the grid is redrawn.
                                    saveTextTCfgData(nRow, m_currClm, ref Txt);
                                    listView_ModeArg_DrawAllItems();
                                    (txtCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                }
                            }
                        }
                    }
                    // End of the mode-argument branch. As on tab 0, the text box itself is left
                    // visible here.
                    break;

                // Output/record grid. The combo path matches the other tabs. The text path is
                // different: there is no blank-text early return, and the cell text is only
                // overwritten when Misc.IsMinusNumber accepts the saved text.
                case 2:
                    {
                        //  信息输出控制 切换数据栏
                        if (sender is ComboBox)
                        {
                            // The cast cannot fail because of the type test just above.
                            ComboBox cbxCtrl = (ComboBox)(sender);

                            // The bound row is checked against listView_PrtRecParam.
                            if (cbxCtrl.Tag is
                                ListViewItem.ListViewSubItem
                                && m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_PrtRecParam.Items.Count)
                            {
                                int nRow = m_btCtrlBindRow;
                                string Txt = cbxCtrl.Text;
                                Txt = Txt.Trim();
                                // The edited flag is raised before the column and selection
                                // checks, just as on the other tabs.
                                m_bStepFileEdit = true;

                                // Column 5 takes the typed text regardless of selection, as on the
                                // other tabs.
                                if (5 == m_currClm)
                                {
                                    saveTComboxCfgData(nRow, m_currClm, ref Txt);
                                    setSelectTSubItemDftValue();
                                    listView_PrtRecParam_DrawAllItems();
                                    (cbxCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                    // The row colour reset uses the same nRow that was checked
                                    // against this grid.
                                    listView_PrtRecParam.Items[nRow].BackColor = m_defRowBackColor;
                                }
                                else
                                {
                                    // A missing selection skips saving and redrawing for every
                                    // column but 5.
                                    if (cbxCtrl.SelectedIndex >= 0)
                                    {
                                        saveTComboxCfgData(nRow, m_currClm, ref Txt);
                                        setSelectTSubItemDftValue();

                                        // This block always runs here, because this branch
                                        // excludes column 5.
                                        if (5 != m_currClm)
                                        {
                                            if (nRow + 1 < m_stepTCfg.Count)
                                            {
                                                // 删除空白行，重新刷新
                                                delEmptyRow(nRow);
                                            }

                                            // 重新排序
                                            Adv_SortStepIDAndLineID();
                                        }

                                        // The redraw comes after the cleanup and re-sort.
                                        listView_PrtRecParam_DrawAllItems();
                                        (cbxCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                        listView_PrtRecParam.Items[nRow].BackColor = m_defRowBackColor;
                                    }
                                }

                                // A programmatic commit also hides the combo and refocuses this
                                // grid.
                                if (null == e)
                                {
                                    cbxCtrl.Items.Clear();
                                    cbxCtrl.Visible = false;
                                    // Focus returns to the output/record grid being edited.
                                    listView_PrtRecParam.Focus();
                                }
                            }
                        }
                        else if (sender is TextBox)
                        {
                            TextBox txtCtrl = (TextBox)(sender);

                            // Only a text box that carries its target subitem in Tag is committed.
                            if (txtCtrl.Tag is ListViewItem.ListViewSubItem)
                            {
                                if (m_btCtrlBindRow < 0)
                                {
                                    // Falls back to m_currRow when no row was bound.
                                    m_btCtrlBindRow = m_currRow;
                                }

                                // The row must lie inside listView_PrtRecParam.
                                if (m_btCtrlBindRow >= 0 && m_btCtrlBindRow < listView_PrtRecParam.Items.Count)
                                {
                                    int nRow = m_btCtrlBindRow;
                                    string Txt = txtCtrl.Text;
                                    Txt = Txt.Trim();
                                    // The edited flag is raised even when the text will be
                                    // rejected below.
                                    m_bStepFileEdit = true;

                                    // On this tab the text is saved before it is checked, and even
                                    // when it is blank, because there is no early return here.
                                    saveTextTCfgData(nRow, m_currClm, ref Txt);
                                    // Only when Misc.IsMinusNumber accepts the (possibly
                                    // rewritten) Txt does the tagged subitem get it directly.
                                    if (Misc.IsMinusNumber(Txt)) //带符号的数都修改成功
                                    {
                                         listView_PrtRecParam_DrawAllItems();
                                         (txtCtrl.Tag as ListViewItem.ListViewSubItem).Text = Txt;
                                    }
                                    else
                                    {
                                         // For rejected text, only the redraw updates the view.
                                         // The subitem in Tag is not overwritten with Txt.
                                         listView_PrtRecParam_DrawAllItems();
                                    }
                                }
                            }
                        }
                    }
                    // End of the output/record branch.
                    break;
            }
        }

        /// <summary>
        /// Reacts to a new selection in the stop-condition combo. When the chosen item's text
        /// matches the display string for eUnit_OtherVar, a winFromSelConstom dialog lets the user
        /// pick a variable (mode 1), a message subpack (mode 2) or an aux variable. The pick is
        /// written into listView_EndCond and, for column 1, into the first StopCondParam of the
        /// current step. The other outcomes rebuild the display from the stored stop condition.
        /// </summary>
        private void stepInfoCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The direct cast means the sender must be a ComboBox.
            ComboBox cboCtrl = (ComboBox)(sender);
            // A selection of -1, such as after the list is cleared, ends the handler before
            // anything reads SelectedItem.
            if (cboCtrl != null && cboCtrl.SelectedIndex < 0)
            {
                return;    
            }

            // Items are matched by display text. The check therefore depends on
            // Misc.EnumUnitTypeToStr returning exactly the string used to fill the list.
            if (Misc.EnumUnitTypeToStr(EnumUnitType.eUnit_OtherVar) == cboCtrl.SelectedItem.ToString())
            {
                // The dialog is modal and centred over this form.
                winFromSelConstom formConstom = new winFromSelConstom(msgPackAddS, addConstomVarS, btVarMode, 1);
                // The same m_currRow indexes both the step list (read as List<StepInfoT>) and the
                // rows of listView_EndCond below.
                StepInfoT tStepEx = (m_stepTCfg as List<StepInfoT>)[m_currRow];
                formConstom.StartPosition = FormStartPosition.CenterParent;
                // OK while not read-only leads to the apply path. Cancel, or OK in read-only mode,
                // goes to the outer else at the end, which restores the display.
                if (DialogResult.OK == formConstom.ShowDialog() && !m_bReadOnly)
                {
                    // When the dialog returned OK but m_bSelSta is false, the inner else below
                    // rebuilds the display from the stored condition instead.
                    if (formConstom.m_bSelSta)
                    {
                        // Aux variables only set the cell text further down. Constom and
                        // message-subpack picks also update the step data and commit.
                        if (!formConstom.m_bAuxVar)
                        {
                            // If m_btMode is neither 1 nor 2, nMode stays 0 and str stays empty.
                            // The column-1 lookup below then runs with an empty name and mode 0.
                            int nMode = 0;
                            string str = "";

                            // Mode 1 builds str from the whole m_ConstomSel.m_vcchName char array.
                            // Any trailing '\0' characters become part of the string.
                            if (1 == formConstom.m_btMode)
                            {
                                nMode = 1;
                                str = new string(formConstom.m_ConstomSel.m_vcchName);
                                if (!m_bReadOnly)
                                {
                                    // A row can have fewer subitems than the column index. In that
                                    // case the name is appended and lands at index Count. For
                                    // example, with Count 2 and m_currClm 1 the existing subitem
                                    // is set; with Count 1 and m_currClm 1 the Add creates index
                                    // 1.
                                    if (listView_EndCond.Items[m_currRow].SubItems.Count > m_currClm)
                                    {
                                        listView_EndCond.Items[m_currRow].SubItems[m_currClm].Text = str;
                                    }
                                    else
                                    {
                                        listView_EndCond.Items[m_currRow].SubItems.Add(str);
                                    }
                                }
                            }

                            else if (2 == formConstom.m_btMode)
                            {
                                // Mode 2 takes its name from the chosen message subpack instead.
                                nMode = 2;
                                str = new string(formConstom.m_MsgSubPack.m_vcchName);
                                if (!m_bReadOnly)
                                {
                                    // This uses the same set-or-append rule as mode 1.
                                    if (listView_EndCond.Items[m_currRow].SubItems.Count > m_currClm)
                                    {
                                        listView_EndCond.Items[m_currRow].SubItems[m_currClm].Text = str;
                                    }
                                    else
                                    {
                                        listView_EndCond.Items[m_currRow].SubItems.Add(str);
                                    }
                                }
                            }

                            // The step data is written only when editing is allowed.
                            if (!m_bReadOnly)
                            {
                                // Only column 1 writes the picked variable into slot 0 of
                                // m_vcStopCondParam. Other columns change just the grid cell
                                // before the commit.
                                if (1 == m_currClm)
                                {
                                    // Both branches assign the same three fields. The null branch
                                    // first allocates the StopCondParam for slot 0.
                                    if (tStepEx.m_vcStopParamS.m_vcStopCondParam[0] == null)
                                    {
                                        StopCondParam stopcond = new StopCondParam();
                                        tStepEx.m_vcStopParamS.m_vcStopCondParam[0] = stopcond;
                                        uint endCondOtherID = 0;
                                        // The variable ID comes from parentForm by name and mode.
                                        // The value type is then cleared to false and the value to
                                        // 0, so an older numeric value does not stay with the new
                                        // variable.
                                        endCondOtherID = parentForm.gGetVarIDByVarNameType(str, nMode);
                                        tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID = endCondOtherID;
                                        tStepEx.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType = false;
                                        tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCondValue = 0;
                                    }
                                    else
                                    {
                                        // For an existing slot, only the ID, value type and value
                                        // are replaced. Other fields of the StopCondParam keep
                                        // their values.
                                        uint endCondOtherID = 0;
                                        endCondOtherID = parentForm.gGetVarIDByVarNameType(str, nMode);
                                        tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID = endCondOtherID;
                                        tStepEx.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType = false;
                                        tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCondValue = 0;
                                    }

                                }
                            }

                            // Commits through stepInfoCtrl_Leave with a null EventArgs. That saves
                            // the combo text, hides and empties the combo and refocuses the grid
                            // of whichever tab is selected.
                            stepInfoCtrl_Leave(cboCtrl, null);
                            return;
                        }
                        else
                        {
                            // Aux variables only write strAuxName into the column-1 cell and hide
                            // the editors. No StopCondParam is changed and stepInfoCtrl_Leave is
                            // not called in this branch.
                            if (1 == m_currClm)
                            {
                                listView_EndCond.Items[m_currRow].SubItems[m_currClm].Text = formConstom.strAuxName;
                                hideDynamicCtrls();
                            }
                        }

                    }
                    else 
                    {
                        // Rebuilds the display text from the stored stop condition in slot 0. A
                        // null slot goes straight to getStopCond.
                        if (tStepEx.m_vcStopParamS.m_vcStopCondParam[0] != null)
                        {
                            string strEndCond = "";

                            // Every endCond except 48 takes its name from Misc.EnumUnitTypeToStr.
                            // Codes 3 and 50 get no unit suffix.
                            if (48 != tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                            {
                                strEndCond = Misc.EnumUnitTypeToStr((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);

                                if (3 != tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond
                                    && 50 != tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond
                                    && 48 != tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    // Codes 1, 2, 5, 8, 7 and 6 use their own mParamUnit field
                                    // (VolUnit, CurUnit, CapUnit, PowerUnit, IRUnit, EngUnit) when
                                    // it is above 0. Otherwise they use the tag of the code
                                    // itself. For example, code 2 with CurUnit 0 appends
                                    // UnitStrWithTag((EnumUnitType)2).
                                    if (1 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        if (mParamUnit.VolUnit > 0)
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.VolUnit);
                                        else
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                    else if (2 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        // Current suffix: the configured CurUnit when it is set,
                                        // otherwise the tag of the code itself.
                                        if (mParamUnit.CurUnit > 0)
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CurUnit);
                                        else
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                    else if (5 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        // Capacity suffix, following the same rule with CapUnit.
                                        if (mParamUnit.CapUnit > 0)
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CapUnit);
                                        else
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                    else if (8 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        // Power suffix, following the same rule with PowerUnit.
                                        if (mParamUnit.PowerUnit > 0)
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.PowerUnit);
                                        else
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                    else if (7 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        // Suffix for code 7, following the same rule with IRUnit.
                                        if (mParamUnit.IRUnit > 0)
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.IRUnit);
                                        else
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                    else if (6 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                    {
                                        // Suffix for code 6, following the same rule with EngUnit.
                                        if (mParamUnit.EngUnit > 0)
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.EngUnit);
                                        else
                                            strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                    else
                                    {
                                        // Any other code that gets a suffix uses its own unit tag.
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                    }
                                }


                                // Only the non-48 path writes cbxStopCond.Text. The 48 path leaves
                                // the combo text as it is.
                                cbxStopCond.Text = strEndCond;
                            }

                            else
                            {
                                // For code 48 the name is looked up from endCondOtherID through
                                // parentForm.
                                strEndCond = parentForm.getParamNameByIDNoTips(tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID);
                            }

                            // An empty name sets SelectedIndex to 0 and returns. If the index
                            // actually changes, that assignment raises this handler again for item
                            // 0.
                            if (strEndCond.Equals(""))
                            {
                                cboCtrl.SelectedIndex = 0;
                                return;
                            }
                            else
                            {
                                // A non-empty name calls getStopCond instead of resetting the
                                // selection.
                                getStopCond();
                            }

                        }
                        else
                        {
                            // A null slot 0 has nothing to show, so only getStopCond runs.
                            getStopCond();
                        }
                    }

                }
                else 
                {
                    // Cancel or read-only path. It repeats the restore logic above line for line,
                    // so changes to the unit mapping must be made in both copies.
                    if (tStepEx.m_vcStopParamS.m_vcStopCondParam[0] != null)
                    {
                        string strEndCond = "";
                        // Code 48 is again the only one named through endCondOtherID.
                        if (48 != tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                        {
                            strEndCond = Misc.EnumUnitTypeToStr((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);

                            // Codes 3 and 50 get no unit suffix here, just as in the copy above.
                            if (3 != tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond
                                && 50 != tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond
                                && 48 != tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                            {
                                // This is the same code-to-unit-field mapping as above, with the
                                // code's own tag used when the configured unit is 0.
                                if (1 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (mParamUnit.VolUnit > 0)
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.VolUnit);
                                    else
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                }
                                else if (2 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (mParamUnit.CurUnit > 0)
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CurUnit);
                                    else
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                }
                                else if (5 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (mParamUnit.CapUnit > 0)
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.CapUnit);
                                    else
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                }
                                else if (8 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (mParamUnit.PowerUnit > 0)
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.PowerUnit);
                                    else
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                }
                                else if (7 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (mParamUnit.IRUnit > 0)
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.IRUnit);
                                    else
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                }
                                else if (6 == tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond)
                                {
                                    if (mParamUnit.EngUnit > 0)
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)mParamUnit.EngUnit);
                                    else
                                        strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                }
                                else
                                {
                                    strEndCond += Misc.UnitStrWithTag((EnumUnitType)tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCond);
                                }
                            }


                            // cbxStopCond.Text is written only for codes other than 48.
                            cbxStopCond.Text = strEndCond;
                        }
                        else
                        {
                            // For code 48 the name comes from parentForm by the stored variable
                            // ID.
                            strEndCond = parentForm.getParamNameByIDNoTips(tStepEx.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID);
                        }

                        // An empty name resets the selection to item 0 and returns; otherwise
                        // getStopCond runs.
                        if (strEndCond.Equals(""))
                        {
                            cboCtrl.SelectedIndex = 0;
                            return;
                        }
                        else
                        {
                            getStopCond();
                        }
                    }
                    else
                    {
                        // A step without a slot-0 condition only calls getStopCond.
                        getStopCond();
                    }
                }

            }
        }

     
        /// <summary>
        /// Owner-draws each stop-condition item as black text on white. Nothing is drawn for an
        /// empty list or for index -1. The selection highlight and focus state are not drawn, so
        /// the selected item looks the same as the others.
        /// </summary>
        private void cbxStopCond_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (cbxStopCond.Items.Count > 0 && e.Index >= 0)
            {
                Color rectColor = Color.White;
                Color fillColor = Color.Black;

                // draw background
                using (SolidBrush rectBrush = new SolidBrush(rectColor))
                {
                    // The white fill covers the item bounds before the text is drawn.
                    e.Graphics.FillRectangle(rectBrush, e.Bounds);
                }

                // draw the text
                if (e.Index >= 0)
                {
                    using (SolidBrush fillBrush = new SolidBrush(fillColor))
                    {
                        // The text uses the item's own string, the font passed in the event and
                        // the full item rectangle.
                        e.Graphics.DrawString(cbxStopCond.Items[e.Index].ToString(), e.Font, fillBrush, e.Bounds);
                    }
                }
            }
        }

        /// <summary>
        /// Ctrl+D resets the stop condition to item 0 and commits at once. The Ctrl flag follows
        /// each key press, so only a D pressed with Ctrl held triggers it.
        /// </summary>
        private void cbxStopCond_KeyDown(object sender, KeyEventArgs e)
        {
            bStopCondCtrl = e.Control;

            if (e.KeyCode == Keys.D && bStopCondCtrl)
            {
                // Setting SelectedIndex in code can raise SelectedIndexChanged before the commit
                // below runs.
                cbxStopCond.SelectedIndex = 0;
                bStopCondCtrl = false;
                // Passes the sender and a null EventArgs, so the leave handler also empties and
                // hides the combo and refocuses the grid of the selected tab.
                stepInfoCtrl_Leave(sender, null);
            }
        }

        /// <summary>
        /// Places txtStopCond over a subitem, inset by 2 pixels left and 5 top and shrunk by 3 in
        /// width and height. For example, bounds (100, 40, 80, 20) become (102, 45, 77, 17). A null
        /// subItem does nothing.
        /// </summary>
        private void editStopCondItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            if (subItem != null)
            {
                Rectangle ctrlBonds = subItem.Bounds;
                txtStopCond.Bounds = new Rectangle(ctrlBonds.Left + 2,
                    ctrlBonds.Top + 5, ctrlBonds.Width - 3, ctrlBonds.Height - 3);
                txtStopCond.BorderStyle = BorderStyle.None;
                // The box starts with the cell's current text.
                txtStopCond.Text = subItem.Text;
                // The caller picks the background, which EditSubLabel passes as m_clkTxtBackColor.
                txtStopCond.BackColor = ckColor;

                // Display the text box control.
                txtStopCond.Visible = true;
                // Raised above the other controls so the list view does not cover it.
                Misc.BringToFrontOfList(txtStopCond);
                // Tag holds the target subitem. stepInfoCtrl_Leave needs it there before it will
                // commit the text.
                txtStopCond.Tag = subItem;

                // Select and focus to the text box.
                txtStopCond.Select();
                txtStopCond.Focus();
                // Records when editing started, as returned by GetCurrentTimeUnix.
                u64TimeStepParam = GetCurrentTimeUnix();
            }
        }

        /// <summary>
        /// Opens the editor for one cell of the active tab's grid. It returns false when the form
        /// is read-only, when IsEditable refuses, when the row or column is past the end, or on a
        /// double-click in a column that refuses it. Otherwise it returns true, even for columns
        /// with no editor. m_btCtrlBindRow is set here before any editor opens, which is what
        /// stepInfoCtrl_Leave relies on.
        /// </summary>
        private bool EditSubLabel(int nRow, int nCol, bool bClickDoulbe = false)
        {
            // Make sure the row and column numbers are valid.
            if (m_bReadOnly)
            {
                // Read-only forms open no editor and leave m_btCtrlBindRow unchanged.
                return false;
            }

            // Editability is checked before any list view is indexed.
            if (!IsEditable(nRow, nCol, false))
            {
                return false;
            }
             
            // Tabs 0 and 1 have their own cases. Every other index, including 2, uses the
            // output/record grid.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    {
                        // Only the upper bounds are checked in this method.
                        if (nRow >= listView_EndCond.Items.Count) return false;
                        if (nCol >= listView_EndCond.Items[nRow].SubItems.Count) return false;
                        // subItem is the cell that the chosen editor will cover and carry in its
                        // Tag.
                        ListViewItem.ListViewSubItem subItem = listView_EndCond.Items[nRow].SubItems[nCol];

                        // Remember the text box item.
                        m_btCtrlBindRow = nRow;

                        // On this grid, columns 1, 2 and 5 fill their lists before the editor
                        // opens. Columns 3 and 4 open value editors with m_clkTxtBackColor.
                        switch (nCol)
                        {
                            case 1:
                                {
                                    // A double-click on column 1 returns false. By this point
                                    // m_btCtrlBindRow already points at nRow.
                                    if (bClickDoulbe)
                                    {
                                        return false;
                                    }
                                    // The stop-condition list is filled before selectStopCondItem
                                    // places it over the cell.
                                    getStopCond();
                                    selectStopCondItem(subItem);
                                }
                                break;

                            case 2:
                                {
                                    // The operator list is filled first, in the same order as
                                    // column 1.
                                    getStopCondOpr();
                                    editStopCondOprItem(subItem);
                                }
                                break;

                            case 3:
                                {
                                    // Column 3 also refuses double-clicks.
                                    if (bClickDoulbe)
                                    {
                                        return false;
                                    }
                                    editStopCondValueItem(subItem, m_clkTxtBackColor);
                                }
                                break;

                            case 4:
                                {
                                    // Column 4 opens on both single and double clicks.
                                    editEndTimeValueItem(subItem, m_clkTxtBackColor);
                                }
                                break;

                            case 5:
                                {
                                    // The jump list is filled before the editor is placed over the
                                    // cell.
                                    getJumpTo();
                                    editJumpToItem(subItem);
                                }
                                break;

                            // Other columns open nothing, but the row stays bound and the method
                            // returns true.
                            default:
                                break;
                        }
                    }
                    break;

                case 1:
                    {
                        // Row and column are checked against the mode-argument grid.
                        if (nRow >= listView_ModeArg.Items.Count) return false;
                        if (nCol >= listView_ModeArg.Items[nRow].SubItems.Count) return false;
                        ListViewItem.ListViewSubItem subItem = listView_ModeArg.Items[nRow].SubItems[nCol];

                        // Remember the text box item.
                        m_btCtrlBindRow = nRow;

                        // Only column 2 of this grid has an editor, and it refuses double-clicks.
                        switch (nCol)
                        {
                            case 2:
                                {
                                    if (bClickDoulbe)
                                    {
                                        return false;
                                    }

                                    editStepParamValueItem(subItem, m_clkTxtBackColor);
                                }
                                break;

                            // Other mode-argument columns return true without opening an editor.
                            default:
                                break;
                        }
                    }
                    break;

                default:
                    {
                        // Row and column are checked against the output/record grid.
                        if (nRow >= listView_PrtRecParam.Items.Count) return false;
                        if (nCol >= listView_PrtRecParam.Items[nRow].SubItems.Count) return false;
                        ListViewItem.ListViewSubItem subItem = listView_PrtRecParam.Items[nRow].SubItems[nCol];

                        // Remember the text box item.
                        m_btCtrlBindRow = nRow;

                        // On this grid, columns 1 and 2 have editors, and both refuse
                        // double-clicks.
                        switch (nCol)
                        {
                            case 1:
                                {
                                    if (bClickDoulbe)
                                    {
                                        return false;
                                    }
                                    // The record-condition list is filled before it is shown over
                                    // the cell.
                                    getPrtRecCond();
                                    selectPrtRecCondItem(subItem);
                                    // This break sits inside the case block but ends the case in
                                    // the same way as the others.
                                    break;
                                }
                            case 2://信息输出控制添加对信息输出类型-记录的修改
                                {
                                    if (bClickDoulbe)
                                    {
                                        return false;
                                    }

                                    // The value editor opens with the same click background colour
                                    // as on the other grids.
                                    editPrtRecParamValueItem(subItem, m_clkTxtBackColor);
                                }
                                break;

                            // Columns without an editor still return true with the row bound.
                            default:
                                break;
                        }
                    }
                    break;
            }


            // Always return true.
            return true;
        }
    }
}
