/*
 * Builds the advanced step list view from two lists that run side by side, m_dataAdv for display
 * values and m_stepTCfg for step settings. It also runs the context-menu commands that cut, copy,
 * paste, insert, delete and clear steps in those lists. A step is a run of adjacent rows sharing
 * one dwStepID: a main row, then condition rows. Every editing command inserts or removes matching
 * rows in both lists so index i refers to the same row in each. It then shifts cycle targets and
 * stop-condition jump targets that point at or past the edited step, and calls
 * Adv_SortStepIDAndLineID, setTSubItemDftValue and listDftStyleStepTCfg_DrawAllItems. Cut and copy
 * fill the clipboard pair m_stepsCopy and m_dataAdvCopy, which paste reads; when m_bResetStep is
 * set, edits also log RestAction entries in m_vRest.
 */
namespace PridaLix
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Rebuilds every list row from m_dataAdv and keeps the scroll position. The current top
        /// row is found first, the list is cleared and refilled inside BeginUpdate/EndUpdate, and
        /// the top row is restored. When m_btStepStyle is above 1, drawing is handed to
        /// listDftStyleStepTCfg_DrawAllItemsInSimple. Editing commands call this after they
        /// re-sort, so it must run after m_dataAdv and m_stepTCfg are consistent.
        /// </summary>
        private void listDftStyleStepTCfg_DrawAllItems()
        {
            int i;
            // topItemIndex is the index of the current TopItem found by reference match; it stays
            // 0 when the top row is the first row or no row matches, and then no scroll restore
            // happens.
            int topItemIndex = 0;
            ListViewItem topItem = this.listDftStyleStepCfg.TopItem;
            for (int n = 0; n < this.listDftStyleStepCfg.Items.Count; n++)
            {
                if (topItem.Equals(this.listDftStyleStepCfg.Items[n]))
                {
                    topItemIndex = n;
                    break;
                }
            }
            // A unit setting above 0 in mainUnit replaces the step's own unit tag in the mode
            // column; 0 means the step's unit is used.
            ChlParamUnitVal mainUnit = this.mainForm.m_ParamUnit;

            this.listDftStyleStepCfg.BeginUpdate();
            this.listDftStyleStepCfg.Items.Clear();
            // In simple style no advanced rows are built here; only EndUpdate and the scroll
            // restore below still run.
            if (this.mainForm.m_btStepStyle > 1)
            {
                this.listDftStyleStepTCfg_DrawAllItemsInSimple();
            }
            else
            {
                // 0x16 (22) blank rows are added first. The loop below adds one more blank row per
                // data row but fills Items[i], so data fills the first Count rows and 22 blank
                // rows remain at the bottom.
                for (i = 0; i < 0x16; i++)
                {
                    this.listDftStyleStepCfg.Items.Add("");
                }
                for (i = 0; i < this.m_dataAdv.Count; i++)
                {
                    ITEM_VALUE_SINGLE dataItem = this.m_dataAdv[i];
                    // The item returned by Add is replaced at once by Items[i]; the added row only
                    // extends the list by one.
                    ListViewItem item = this.listDftStyleStepCfg.Items.Add("");
                    item = this.listDftStyleStepCfg.Items[i];
                    // Adds NEW_COL_PRT_AUXVOLTUP + 1 empty sub-items, giving indexes 1 up to
                    // NEW_COL_PRT_AUXVOLTUP + 1 beside the item's own text at index 0, so later
                    // SubItems[n] writes have a cell.
                    for (int j = 0; j <= NEW_COL_PRT_AUXVOLTUP; j++)
                    {
                        item.SubItems.Add("");
                    }
                    // Without this, the row's style would override each sub-item's ForeColor and
                    // the charge/discharge colours set below would not show.
                    item.UseItemStyleForSubItems = false;
                    string str = "";
                    // Condition rows take no step number, so only main rows show their dwStepID in
                    // column 1.
                    if ((dataItem.dwStepType == EnumStepType.stCondition) || (dataItem.dwStepType == EnumStepType.stConditionAdd))
                    {
                        str = "";
                    }
                    else
                    {
                        str = string.Format("{0}", dataItem.dwStepID);
                    }
                    item.SubItems[1].Text = str;
                    // Colours the step number: charge types RoyalBlue, discharge types Red; any
                    // other type keeps the default colour.
                    switch (dataItem.dwStepType)
                    {
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stChgRes:
                        case EnumStepType.stChgPowerVolt:
                            item.SubItems[1].ForeColor = Color.RoyalBlue;
                            break;

                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stDChgPowerVolt:
                            item.SubItems[1].ForeColor = Color.Red;
                            break;
                    }
                    // Fills column 2 with the step type name and column 3 with the mode text. Each
                    // handled case ends with continue, so only a type matched by no case reaches
                    // the message box after the switch.
                    switch (dataItem.dwStepType)
                    {
                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stRest:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                        case EnumStepType.stMeasureRes:
                        case EnumStepType.stCycVolt:
                        case EnumStepType.stPulse:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stChgPowerVolt:
                        case EnumStepType.stDChgPowerVolt:
                        case EnumStepType.stConstom:
                            str = Misc.EnumStepTypeToStr(dataItem.dwStepType);
                            item.SubItems[2].Text = str;
                            // Same charge/discharge colouring as column 1, except that other types
                            // in this group are set to Black explicitly.
                            switch (dataItem.dwStepType)
                            {
                                case EnumStepType.stChgCurr:
                                case EnumStepType.stChgVolt:
                                case EnumStepType.stChgCurrVolt:
                                case EnumStepType.stChgPower:
                                case EnumStepType.stChgRes:
                                case EnumStepType.stChgPowerVolt:
                                    item.SubItems[2].ForeColor = Color.RoyalBlue;
                                    break;

                                case EnumStepType.stDChgCurr:
                                case EnumStepType.stDChgPower:
                                case EnumStepType.stDChgRes:
                                case EnumStepType.stDChgCurrVolt:
                                case EnumStepType.stDChgPowerVolt:
                                    item.SubItems[2].ForeColor = Color.Red;
                                    break;

                                default:
                                    item.SubItems[2].ForeColor = Color.Black;
                                    break;
                            }
                            // The mode column shows text only when bitMap has pos_modePara. It
                            // shows the unit name plus a unit tag; a time mode gets no tag.
                            // Example: modeArg eUnit_Volt with VolUnit 0 gives
                            // EnumUnitTypeToStr(eUnit_Volt) + UnitStrWithTag(eUnit_Volt); with
                            // VolUnit above 0 the tag comes from VolUnit instead.
                            if ((dataItem.bitMap & bts_single_new.pos_modePara) != 0)
                            {
                                if (dataItem.modeArg == EnumUnitType.eUnit_Curr)
                                {
                                    if (mainUnit.CurUnit > 0)
                                    {
                                        str = Misc.EnumUnitTypeToStr(dataItem.modeArg) + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.CurUnit));
                                    }
                                    else
                                    {
                                        str = Misc.EnumUnitTypeToStr(dataItem.modeArg) + Misc.UnitStrWithTag(dataItem.modeArg);
                                    }
                                }
                                else
                                {
                                    str = Misc.EnumUnitTypeToStr(dataItem.modeArg);
                                    if (EnumUnitType.eUnit_Time != dataItem.modeArg)
                                    {
                                        if (EnumUnitType.eUnit_Volt == dataItem.modeArg)
                                        {
                                            if (mainUnit.VolUnit > 0)
                                            {
                                                str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.VolUnit));
                                            }
                                            else
                                            {
                                                str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                            }
                                        }
                                        else if (EnumUnitType.eUnit_Cap == dataItem.modeArg)
                                        {
                                            if (mainUnit.CapUnit > 0)
                                            {
                                                str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.CapUnit));
                                            }
                                            else
                                            {
                                                str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                            }
                                        }
                                        else if (EnumUnitType.eUnit_Power == dataItem.modeArg)
                                        {
                                            if (mainUnit.PowerUnit > 0)
                                            {
                                                str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.PowerUnit));
                                            }
                                            else
                                            {
                                                str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                            }
                                        }
                                        else if (EnumUnitType.eUnit_IR == dataItem.modeArg)
                                        {
                                            if (mainUnit.IRUnit > 0)
                                            {
                                                str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.IRUnit));
                                            }
                                            else
                                            {
                                                str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                            }
                                        }
                                        else
                                        {
                                            str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                str = "";
                            }
                            item.SubItems[3].Text = str;
                            // RefreshStepTText_ADV takes dataItem by ref, so the next line writes
                            // any change it made back into m_dataAdv.
                            this.RefreshStepTText_ADV(ref dataItem, ref item, i);
                            this.m_dataAdv[i] = dataItem;
                            continue;

                        // A cycle row shows the language string BuildTest_StepStart in the mode
                        // column in place of a unit.
                        case EnumStepType.stCycle:
                            str = Misc.EnumStepTypeToStr(dataItem.dwStepType);
                            item.SubItems[2].Text = str;
                            str = multLangMng.GetLangStr(EnumLangID.BuildTest_StepStart);
                            item.SubItems[3].Text = str;
                            this.RefreshStepTText_ADV(ref dataItem, ref item, i);
                            this.m_dataAdv[i] = dataItem;
                            continue;

                        case EnumStepType.stSim:
                            {
                                string[] strPathParts;
                                int length;
                                // The file name is read from m_stepTCfg at the same index i, so
                                // this case depends on both lists being aligned row for row; the
                                // bytes are decoded with Encoding.Default.
                                str = Misc.EnumStepTypeToStr(dataItem.dwStepType);
                                item.SubItems[2].Text = str;
                                // Only the last path segment of the simulation file name is shown.
                                // RemoveEmptyEntries drops the empty pieces from leading, trailing
                                // or doubled separators. If the split yields nothing, the raw
                                // decoded string is kept.
                                str = Encoding.Default.GetString(this.m_stepTCfg[i].vcSimFileName);
                                strPathParts = str.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries);
                                // Example: "C:\sim\a.csv" splits into C:, sim and a.csv, so column
                                // 3 shows a.csv.
                                if ((length = strPathParts.Length) > 0) str = strPathParts[length - 1];
                                
                                item.SubItems[3].Text = str;
                                this.RefreshStepTText_ADV(ref dataItem, ref item, i);
                                this.m_dataAdv[i] = dataItem;
                                continue;
                            }
                        // Discharge-voltage rows get only a red type name; there is no mode text
                        // and no RefreshStepTText_ADV call, so the remaining columns stay blank.
                        case EnumStepType.stDChgVolt:
                            str = Misc.EnumStepTypeToStr(dataItem.dwStepType);
                            item.SubItems[2].Text = str;
                            item.SubItems[2].ForeColor = Color.Red;
                            continue;

                        case EnumStepType.stPause:
                            str = Misc.EnumStepTypeToStr(dataItem.dwStepType);
                            item.SubItems[2].Text = str;
                            this.RefreshStepTText_ADV(ref dataItem, ref item, i);
                            this.m_dataAdv[i] = dataItem;
                            continue;

                        // PCCCV and stop rows, like the case below, show only the type name and
                        // skip RefreshStepTText_ADV.
                        case EnumStepType.stPCCCV:
                            str = Misc.EnumStepTypeToStr(dataItem.dwStepType);
                            item.SubItems[2].Text = str;
                            continue;

                        case EnumStepType.stStop:
                            str = Misc.EnumStepTypeToStr(dataItem.dwStepType);
                            item.SubItems[2].Text = str;
                            continue;

                        // stConditionAdd rows keep every column blank except the empty column 1
                        // written above.
                        case EnumStepType.stConditionAdd:
                            str = "";
                            continue;

                        // A condition row leaves column 2 empty and shows its condition unit in
                        // column 3. Time and CycleEnd get no unit tag; the other units use the
                        // same rule as main rows, with the main-form unit winning when it is above
                        // 0.
                        case EnumStepType.stCondition:
                            str = "";
                            item.SubItems[2].Text = str;
                            if ((dataItem.bitMap & bts_single_new.pos_modePara) != 0)
                            {
                                str = Misc.EnumUnitTypeToStr(dataItem.modeArg);
                                if ((EnumUnitType.eUnit_Time != dataItem.modeArg) && (EnumUnitType.eUnit_CycleEnd != dataItem.modeArg))
                                {
                                    if (EnumUnitType.eUnit_Curr == dataItem.modeArg)
                                    {
                                        if (mainUnit.CurUnit > 0)
                                        {
                                            str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.CurUnit));
                                        }
                                        else
                                        {
                                            str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                        }
                                    }
                                    else if (EnumUnitType.eUnit_Volt == dataItem.modeArg)
                                    {
                                        if (mainUnit.VolUnit > 0)
                                        {
                                            str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.VolUnit));
                                        }
                                        else
                                        {
                                            str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                        }
                                    }
                                    else if (EnumUnitType.eUnit_Cap == dataItem.modeArg)
                                    {
                                        if (mainUnit.CapUnit > 0)
                                        {
                                            str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.CapUnit));
                                        }
                                        else
                                        {
                                            str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                        }
                                    }
                                    else if (EnumUnitType.eUnit_Power == dataItem.modeArg)
                                    {
                                        if (mainUnit.PowerUnit > 0)
                                        {
                                            str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.PowerUnit));
                                        }
                                        else
                                        {
                                            str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                        }
                                    }
                                    else if (EnumUnitType.eUnit_IR == dataItem.modeArg)
                                    {
                                        if (mainUnit.IRUnit > 0)
                                        {
                                            str = str + Misc.UnitStrWithTag((EnumUnitType)((uint)mainUnit.IRUnit));
                                        }
                                        else
                                        {
                                            str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                        }
                                    }
                                    else
                                    {
                                        str = str + Misc.UnitStrWithTag(dataItem.modeArg);
                                    }
                                }
                            }
                            else
                            {
                                str = "";
                            }
                            item.SubItems[3].Text = str;
                            this.RefreshStepTText_ADV(ref dataItem, ref item, i);
                            this.m_dataAdv[i] = dataItem;
                            continue;
                    }
                    // Reached only for an unhandled step type; one box appears per such row, while
                    // the list is still inside BeginUpdate.
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_UnknowStepMode), multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit));
                }
            }
            this.listDftStyleStepCfg.EndUpdate();
            // The old top row is restored only if its index still exists, since a rebuild after a
            // delete can leave fewer rows.
            if ((topItemIndex > 0) && (this.listDftStyleStepCfg.Items.Count > topItemIndex))
            {
                this.listDftStyleStepCfg.TopItem = this.listDftStyleStepCfg.Items[topItemIndex];
            }
        }
        /// <summary>
        /// Copies whole steps for each selected row into the clipboard lists. Each StepInfoT is
        /// deep-cloned and paired with its m_dataAdv value, so both clipboard lists grow in step.
        /// Selecting two rows of one step copies that step twice. The last row of m_dataAdv and
        /// negative indexes are ignored. The selection is cleared afterwards.
        /// </summary>
        private void CopyStep()
        {
            int nSelRow = -1;

            this.m_stepsCopy.Clear();
            this.m_dataAdvCopy.Clear();
            for (int i = 0; i < this.m_vcRowCtrl.Count; i++)
            {
                nSelRow = this.m_vcRowCtrl[i];
                if ((nSelRow >= 0) && (nSelRow < (this.m_dataAdv.Count - 1)))
                {
                    int iStepID = this.m_dataAdv[nSelRow].dwStepID;
                    int iStepRowIndex = nSelRow;
                    // Walks back to the first row of the step: stops once the row before carries
                    // another step ID, or at row 0.
                    for (; iStepRowIndex > 0; iStepRowIndex--)
                    {
                        if (this.m_dataAdv[iStepRowIndex - 1].dwStepID != iStepID)
                        {
                            break;
                        }
                    }
                    // Collects rows forward while the ID matches. Example: IDs [1,1,2,2,2,3] with
                    // row 3 selected starts at row 2 and copies rows 2, 3 and 4.
                    for (int j = iStepRowIndex; iStepID == this.m_dataAdv[j].dwStepID; j++)
                    {
                        StepInfoT step = new StepInfoT();
                        this.m_stepTCfg[j].DeepCloneBySelf(ref step);
                        this.m_stepsCopy.Add(step);
                        this.m_dataAdvCopy.Add(this.m_dataAdv[j]);
                    }
                }
            }
            this.m_vcRowCtrl.Clear();
            //建议重新画表
            this.listDftStyleStepTCfg_DrawAllItems();
        }
        /// <summary>
        /// Moves the selected steps into the clipboard and removes them from both lists, in three
        /// passes. First, each step's rows are added to the clipboard after shifting the targets
        /// they hold. Second, the step's rows are removed from both lists. Third, targets in the
        /// remaining steps are shifted down once per removed step, with a re-sort after each.
        /// </summary>
        private void CutStep()
        {
           
            int nSelRow = -1;
            int nSelCount = -1;
            // nSelCount is the number of selected rows. It is used as the shift for targets stored
            // inside the cut steps.
            nSelCount = this.m_vcRowCtrl.Count;
            this.m_stepsCopy.Clear();
            this.m_dataAdvCopy.Clear();




            for (int i = 0; i < this.m_vcRowCtrl.Count; i++)
            {
                nSelRow = this.m_vcRowCtrl[i];
                if ((nSelRow >= 0) && (nSelRow < (this.m_dataAdv.Count - 1)))
                {
                    int iStepID = this.m_dataAdv[nSelRow].dwStepID;
                    int iStepRowIndex = nSelRow;
                    for (; iStepRowIndex > 0; iStepRowIndex--)
                    {
                        if (this.m_dataAdv[iStepRowIndex - 1].dwStepID != iStepID)
                        {
                            break;
                        }
                    }
                    for (int j = iStepRowIndex; iStepID == this.m_dataAdv[j].dwStepID; j++)
                    {
                        // With m_bResetStep set, one RestAction with btAction 2 and this step ID
                        // is logged per row, not per step.
                        if (this.m_bResetStep)
                        {
                            RestAction item = new RestAction();
                            item.btAction = 2;
                            item.nStepID = iStepID;
                            this.m_vRest.Add(item);
                        }
                        // A cycle step with a numeric target (boCtlParamValType false) at or past
                        // this step moves down by nSelCount. It moves only while the result stays above
                        // 0. Example: 3 rows cut, target 7 becomes 4; target 2 stays 2.
                        if (((this.m_stepTCfg[j].btStepType == EnumStepType.stCycle) && !this.m_stepTCfg[j].boCtlParamValType) && (this.m_stepTCfg[j].dCtlParamValue >= iStepID))
                        {
                            if (this.m_stepTCfg[j].dCtlParamValue > nSelCount)
                            {
                                this.m_stepTCfg[j].dCtlParamValue -= nSelCount;
                            }
                            ITEM_VALUE_SINGLE cycleValue = this.m_dataAdv[j];
                            if (cycleValue.modeArgValue > nSelCount)
                            {
                                cycleValue.modeArgValue -= nSelCount;
                            }
                            this.m_dataAdv[j] = cycleValue;
                        }
                        // Jump target of the first stop-condition parameter, when enabled and of
                        // type JUMP: same shift rule as the cycle target above, applied to both
                        // the StepInfoT and the display value.
                        if ((this.m_stepTCfg[j].IsEnableStopCondPrmBit(0) && (this.m_stepTCfg[j].m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)) && (((long)this.m_stepTCfg[j].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo) >= iStepID))
                        {
                            if (((long)this.m_stepTCfg[j].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo) > nSelCount)
                            {
                                this.m_stepTCfg[j].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo -= (uint)nSelCount;
                            }
                            ITEM_VALUE_SINGLE jumpValue = this.m_dataAdv[j];
                            if (((long)jumpValue.dwJumpNo) > nSelCount)
                            {
                                jumpValue.dwJumpNo -= (uint)nSelCount;
                            }
                            this.m_dataAdv[j] = jumpValue;
                        }
                        this.m_stepsCopy.Add(this.m_stepTCfg[j]);
                        this.m_dataAdvCopy.Add(this.m_dataAdv[j]);
                        // m_nRowCnt drops once per row moved to the clipboard.
                        this.m_nRowCnt--;
                    }
                }
            }
            // m_vcMainStepIDCtrl collects the step ID of each selection entry removed, in reverse
            // selection order, for the renumbering pass below.
            this.m_vcMainStepIDCtrl.Clear();
            // Walks the selection from its last entry to its first; removing a range shifts only
            // later rows, so if the selection is in ascending row order the indexes still to be
            // handled keep pointing at their rows.
            for (int i = this.m_vcRowCtrl.Count() - 1; i >= 0; i--)
            {
                nSelRow = this.m_vcRowCtrl[i];
                if ((nSelRow >= 0) && (nSelRow < (this.m_dataAdv.Count - 1)))
                {
                    int iStepID = this.m_dataAdv[nSelRow].dwStepID;
                    this.m_vcMainStepIDCtrl.Add(iStepID);
                    int iStepRowIndex = nSelRow;
                    for (; iStepRowIndex > 0; iStepRowIndex--)
                    {
                        if (this.m_dataAdv[iStepRowIndex - 1].dwStepID != iStepID)
                        {
                            break;
                        }
                    }
                    // j ends on the first row past the step, so j - iStepRowIndex is the step's
                    // row count. The same range is removed from both lists to keep them aligned.
                    int j = iStepRowIndex;
                    for (; iStepID == this.m_dataAdv[j].dwStepID; j++)
                    {
                    }
                    this.m_stepTCfg.RemoveRange(iStepRowIndex, j - iStepRowIndex);
                    this.m_dataAdv.RemoveRange(iStepRowIndex, j - iStepRowIndex);
                }
            }
            // For each removed step ID, numeric cycle targets and jump targets at or past it drop
            // by one, but only from 2 upward, so no target goes below 1. Example: after removing
            // step 3, a jump to 5 becomes 4, a jump to 3 becomes 2, and a jump to 1 stays 1.
            for (int q = this.m_vcMainStepIDCtrl.Count() - 1; q >= 0; q--)
            {
                for (int n = 0; n < this.m_stepTCfg.Count; n++)
                {
                    if ((((this.m_stepTCfg[n].btStepType == EnumStepType.stCycle) && !this.m_stepTCfg[n].boCtlParamValType) && (this.m_stepTCfg[n].dCtlParamValue >= this.m_vcMainStepIDCtrl[q])) && (this.m_stepTCfg[n].dCtlParamValue >= 2.0))
                    {
                        this.m_stepTCfg[n].dCtlParamValue--;
                    }
                    if (((this.m_stepTCfg[n].IsEnableStopCondPrmBit(0) && (this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)) && (((long)this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo) >= this.m_vcMainStepIDCtrl[q])) && (this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo >= 2))
                    {
                        this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo--;
                    }
                }
                // Re-sorting runs once per removed ID, inside the loop, so step numbers are
                // rebuilt each time.
                this.Adv_SortStepIDAndLineID();
                this.setTSubItemDftValue();
            }
            this.m_bStepFileEdit = true;
            this.listDftStyleStepTCfg_DrawAllItems();
        }

        /// <summary>
        /// Chooses the action by the sender's Name: "menuItemCopy" copies and any other name cuts.
        /// The sender must be a ToolStripMenuItem or the cast throws.
        /// </summary>
        private void menuItemCutCopy_Click(object sender, EventArgs e)
        {
            bool IsCut = true;
            if (((ToolStripMenuItem)sender).Name == "menuItemCopy")
            {
                IsCut = false;
            }
            if (IsCut)
            {
                this.CutStep();
            }
            else
            {
                this.CopyStep();
            }
            this.m_bCtrl = false;
        }

        /// <summary>
        /// Returns false only for stCondition and stConditionAdd; every other step type counts as a
        /// main step.
        /// </summary>
        public bool bIsMainStep(EnumStepType btStepType)
        {
            if ((btStepType == EnumStepType.stCondition) || (btStepType == EnumStepType.stConditionAdd))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts deep clones of the clipboard rows before the first row of the current step.
        /// Existing targets are shifted first, then the rows are inserted and renumbered. The
        /// clipboard is not cleared, so the same rows can be pasted again.
        /// </summary>
        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            if (m_currRow < 0)
            {
                return;
            }
            if (this.m_stepsCopy.Count == 0)
            {
                return;
            }
            // Refuses the paste when clipboard rows plus existing rows reach the limit. Example:
            // limit 100, 90 rows and 10 copied gives 100, so nothing is pasted.
            if ((this.m_stepsCopy.Count + this.m_dataAdv.Count) >= this.m_nCurMaxLine)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InserMaxNum), multLangMng.GetLangStr(EnumLangID.BuildTest_Hit));
                return;
            }
            int iCurrStepID = this.m_dataAdv[this.m_currRow].dwStepID;
            int index = this.m_currRow;
            // In simple style the row is looked up in m_dataAdvSimple and mapped to an m_dataAdv
            // row with GetStepTRowInSimple minus one.
            if (this.mainForm.m_btStepStyle > 1)
            {
                iCurrStepID = this.m_dataAdvSimple[this.m_currRow].dwStepID;
                index = this.GetStepTRowInSimple(this.m_dataAdvSimple[this.m_currRow].dwLineID) - 1;
            }
            // Moves index back to the first row of the current step. Example: IDs [1,1,2,2,3] with
            // row 3 current moves to row 2, because row 1 holds ID 1.
            while (index >= 0)
            {
                if ((index > 0) && (this.m_dataAdv[index - 1].dwStepID != iCurrStepID))
                {
                    break;
                }
                index--;
            }
            // When the step begins at row 0, the loop above runs index down to -1, so it is put
            // back to 0.
            if (0 > index)
            {
                index = 0;
            }
            // nPasteStepCount counts only main steps in the clipboard, since condition rows do not take a
            // step number. This is how far later step IDs move.
            int nPasteStepCount = 0;

            
            // With m_bResetStep set, one RestAction with btAction 1 and the paste step ID is
            // logged per main step in the clipboard.
            foreach (StepInfoT step in this.m_stepsCopy)
            {
                if (bIsMainStep(step.btStepType))
                {
                    nPasteStepCount++;
                    if (this.m_bResetStep)
                    {
                        RestAction item = new RestAction();
                        item.btAction = 1;
                        item.nStepID = iCurrStepID;
                        this.m_vRest.Add(item);
                    }
                }
            }


            // Existing targets at or past the paste point move up by nPasteStepCount. Example: pasting 2
            // steps at step 4 turns a jump to 6 into a jump to 8, and a jump to 3 stays 3.
            for (int n = 0; n < this.m_stepTCfg.Count; n++)
            {
                if (((this.m_stepTCfg[n].btStepType == EnumStepType.stCycle) && !this.m_stepTCfg[n].boCtlParamValType) && (this.m_stepTCfg[n].dCtlParamValue >= iCurrStepID))
                {
                    this.m_stepTCfg[n].dCtlParamValue += nPasteStepCount;
                }
                if ((this.m_stepTCfg[n].IsEnableStopCondPrmBit(0) && (this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)) && (((long)this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo) >= iCurrStepID))
                {
                    this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo += (uint)nPasteStepCount;
                }
            }

            // Clones are inserted in clipboard order starting at index, so the pasted block keeps
            // its original order.
            int iPasteIndex = index;
            foreach (StepInfoT step in this.m_stepsCopy)
            {
                StepInfoT turnStep = new StepInfoT();
                step.DeepCloneBySelf(ref turnStep);
                // This test passes for every type except stConditionAdd. Jump targets inside the
                // pasted copies at or past the paste point get the same shift as existing targets.
                if ((turnStep.btStepType == EnumStepType.stCondition) || bIsMainStep(turnStep.btStepType))
                {
                    if (turnStep.IsEnableStopCondPrmBit(0))
                    {
                        if ((turnStep.m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP) && (((long)turnStep.m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo) >= iCurrStepID))
                        {
                            turnStep.m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo += (uint)nPasteStepCount;
                        }
                        // When the stop condition uses a SetSMB entry, that entry in the main
                        // form's list is cloned and appended, and the pasted step is pointed at
                        // the copy. Example: with 4 entries, the copy goes to index 4, dwSetSMBID
                        // becomes 4 and dwUniqueIndex becomes 5. An out-of-range ID is left as it
                        // is.
                        if (turnStep.m_vcStopParamS.m_vcStopCondParam[0].m_bSetSMB)
                        {
                            SetSMBStS setSMBsts = this.mainForm.m_SetSMBsts;
                            if (setSMBsts.m_vcSetSMBStS.Count > turnStep.m_vcStopParamS.m_vcStopCondParam[0].dwSetSMBID)
                            {
                                SetSMBSt copyFrom = setSMBsts.m_vcSetSMBStS[(int)turnStep.m_vcStopParamS.m_vcStopCondParam[0].dwSetSMBID];
                                SetSMBSt copyTo = new SetSMBSt();
                                copyFrom.Clone(ref copyTo);
                                copyTo.dwUniqueIndex = (uint)(setSMBsts.m_vcSetSMBStS.Count + 1);
                                turnStep.m_vcStopParamS.m_vcStopCondParam[0].dwSetSMBID = (uint)setSMBsts.m_vcSetSMBStS.Count;
                                setSMBsts.m_vcSetSMBStS.Add(copyTo);
                            }
                        }
                    }
                }
                this.m_stepTCfg.Insert(iPasteIndex++, turnStep);
                this.m_nRowCnt++;
            }

            // Display values go in at the same index. Copy and cut add to m_stepsCopy and
            // m_dataAdvCopy in pairs, so both lists get the same rows at the same place.
            iPasteIndex = index;
            foreach (ITEM_VALUE_SINGLE yvalue in this.m_dataAdvCopy)
            {
                ITEM_VALUE_SINGLE yvalueCopy = default(ITEM_VALUE_SINGLE);
                yvalue.DeepCloneBySelf(ref yvalueCopy);
                this.m_dataAdv.Insert(iPasteIndex++, yvalueCopy);
            }
            // Renumbers, fills sub-item defaults and redraws, then scrolls to the line
            // SearchStepLineNo returns for iCurrStepID.
            this.Adv_SortStepIDAndLineID();
            this.setTSubItemDftValue();
            this.listDftStyleStepTCfg_DrawAllItems();

            setStepTPos(SearchStepLineNo(iCurrStepID));
            this.m_vcRowCtrl.Clear();
            this.m_bCtrl = false;
            this.m_bStepFileEdit = true;
        }
        /// <summary>
        /// Inserts a new rest step as two rows, an stRest main row and an stConditionAdd row. It
        /// goes before the first row of the current step, or before the last step when no row is
        /// selected. The check needs room for both rows: 2 + Count must stay below m_nCurMaxLine.
        /// </summary>
        private void menuItemInsertStep_Click(object sender, EventArgs e)
        {
            int index = 0;
            if (this.m_currRow >= 0)
            {
                if ((2 + this.m_dataAdv.Count) >= this.m_nCurMaxLine)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InserMaxNum), multLangMng.GetLangStr(EnumLangID.BuildTest_Hit));
                    return;
                }
                int iCurrStepID = this.m_dataAdv[this.m_currRow].dwStepID;
                index = this.m_currRow;
                if (this.mainForm.m_btStepStyle > 1)
                {
                    iCurrStepID = this.m_dataAdvSimple[this.m_currRow].dwStepID;
                    index = this.GetStepTRowInSimple(this.m_dataAdvSimple[this.m_currRow].dwLineID) - 1;
                }
                // Unlike paste, this loop tests the row at index itself and steps forward one on
                // the first ID change. Example: IDs [1,1,2,2] with row 3 current ends at index 2.
                while (index >= 0)
                {
                    if (this.m_dataAdv[index].dwStepID != iCurrStepID)
                    {
                        index++;
                        break;
                    }
                    index--;
                }
                if (0 > index)
                {
                    index = 0;
                }
            }
            else
            {
                if ((2 + this.m_dataAdv.Count) >= this.m_nCurMaxLine)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_InserMaxNum), multLangMng.GetLangStr(EnumLangID.BuildTest_Hit));
                    return;
                }
                // With no current row the last row's step ID is used, so m_dataAdv must hold at
                // least one row here.
                int nLastStepID = this.m_dataAdv[this.m_dataAdv.Count - 1].dwStepID;
                index = this.m_dataAdv.Count - 1;
                while (index >= 0)
                {
                    if (this.m_dataAdv[index].dwStepID != nLastStepID)
                    {
                        index++;
                        break;
                    }
                    index--;
                }
                if (0 > index)
                {
                    index = 0;
                }
            }
            #region

            // The new row borrows the step ID of the row it displaces. It is a rest step that ends
            // when time is at least 60000000.0 and then goes to the next step.
            ITEM_VALUE_SINGLE item = new ITEM_VALUE_SINGLE(0);
            item.dwLineID = index;
            item.dwStepID = this.m_dataAdv[index].dwStepID;
            item.dwStepType = EnumStepType.stRest;
            item.endCond = EnumUnitType.eUnit_Time;
            item.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
            item.endCondValue = 60000000.0;
            item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
            item.bitMap = (bts_single_new)486;
            this.m_dataAdv.Insert(index, item);

            int curr_step_id = item.dwStepID;

            StepInfoT stepInfo = new StepInfoT();
            // GetStepInfoTFromListItem builds the matching StepInfoT, so m_stepTCfg gains a row at
            // the same index as m_dataAdv.
            GetStepInfoTFromListItem(ref stepInfo, item);
            this.m_stepTCfg.Insert(index, stepInfo);


            if (this.m_bResetStep)
            {
                RestAction restAction = new RestAction();
                restAction.btAction = 1;
                restAction.nStepID = item.dwStepID;
                this.m_vRest.Add(restAction);
            }
            // Every numeric cycle target and jump target at or past the new step ID rises by one,
            // so references keep pointing at the steps that moved down.
            for (int n = 0; n < this.m_stepTCfg.Count; n++)
            {
                if ((((this.m_stepTCfg[n].btStepType == EnumStepType.stCycle) && !this.m_stepTCfg[n].boCtlParamValType) && (this.m_stepTCfg[n].dCtlParamValue >= item.dwStepID)))
                {
                    this.m_stepTCfg[n].dCtlParamValue++;
                }
                if (((this.m_stepTCfg[n].IsEnableStopCondPrmBit(0) && (this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)) && (((long)this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo) >= item.dwStepID)))
                {
                    this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo++;
                }
            }
            // m_dataAdv[index] is now the new rest row, so the condition row takes the same step
            // ID and joins that step.
            item = new ITEM_VALUE_SINGLE(0);
            item.dwLineID = index + 1;
            item.dwStepID = this.m_dataAdv[index].dwStepID;
            item.dwStepType = EnumStepType.stConditionAdd;
            item.bitMap = (bts_single_new)0;
            item.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
            this.m_dataAdv.Insert(index + 1, item);
            stepInfo = new StepInfoT();
            GetStepInfoTFromListItem(ref stepInfo, item);
            this.m_stepTCfg.Insert(index + 1, stepInfo);



            this.Adv_SortStepIDAndLineID();
            this.setTSubItemDftValue();
            this.listDftStyleStepTCfg_DrawAllItems();

            setStepTPos(SearchStepLineNo(curr_step_id));

            this.m_vcRowCtrl.Clear();
            this.m_bCtrl = false;
            this.m_bStepFileEdit = true;
            #endregion
        }
        /// <summary>
        /// Deletes the selected rows, walking the selection from last to first. stConditionAdd rows
        /// are skipped. A selected stCondition row removes only itself; any other row removes
        /// itself and every following row with the same step ID. After each delete, targets are
        /// shifted and the step numbers are rebuilt.
        /// </summary>
        private void menuItemDelRow_Click(object sender, EventArgs e)
        {
            int nSelRow = -1;
            int nMinStepID = -1;
            for (int i = this.m_vcRowCtrl.Count() - 1; i >= 0; i--)
            {
                nSelRow = this.m_vcRowCtrl[i];

                if ((nSelRow >= 0) && (m_dataAdv[nSelRow].dwStepType != EnumStepType.stConditionAdd))
                {
                    // nMinStepID tracks the smallest step ID touched, for scrolling after the delete.
                    if (nMinStepID < 0)
                    {
                        nMinStepID = this.m_dataAdv[nSelRow].dwStepID;
                    }
                    else if (nMinStepID > this.m_dataAdv[nSelRow].dwStepID)
                    {
                        nMinStepID = this.m_dataAdv[nSelRow].dwStepID;
                    }
                    if (m_dataAdv[nSelRow].dwStepType == EnumStepType.stCondition)
                    {
                        data_DeleteItem(nSelRow);
                    }
                    else
                    {
                        int iStepID = m_dataAdv[nSelRow].dwStepID;
                        // Deletes rows at position nSelRow while they still carry this step ID. Each
                        // delete shifts the next row into nSelRow.
                        while (nSelRow < m_dataAdv.Count)
                        {
                            if (m_dataAdv[nSelRow].dwStepID != iStepID)
                                break;
                            data_DeleteItem(nSelRow);
                        }
                    }

                    // After the removal, m_dataAdv[nSelRow] is the row that moved into position nSelRow.
                    // Its step ID is the one logged and compared below.
                    if (this.m_bResetStep && (nSelRow < m_dataAdv.Count))
                    {
                        RestAction item = new RestAction();
                        item.btAction = 2;
                        item.nStepID = m_dataAdv[nSelRow].dwStepID;
                        this.m_vRest.Add(item);
                    }
                    // Targets at or past the following row's old step ID drop by one, never below
                    // 1. Example: after deleting step 3, the next row still holds 4, so a jump to
                    // 6 becomes 5 and a jump to 3 is unchanged. This runs after both kinds of
                    // delete.
                    for (int n = 0; (nSelRow < m_dataAdv.Count) && (n < this.m_stepTCfg.Count); n++)
                    {
                        if ((((this.m_stepTCfg[n].btStepType == EnumStepType.stCycle) && !this.m_stepTCfg[n].boCtlParamValType) && (this.m_stepTCfg[n].dCtlParamValue >= this.m_dataAdv[nSelRow].dwStepID)) && (this.m_stepTCfg[n].dCtlParamValue >= 2.0))
                        {
                            this.m_stepTCfg[n].dCtlParamValue--;
                        }
                        if (((this.m_stepTCfg[n].IsEnableStopCondPrmBit(0) && (this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)) && (((long)this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo) >= m_dataAdv[nSelRow].dwStepID)) && (this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo >= 2))
                        {
                            this.m_stepTCfg[n].m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo--;
                        }
                    }
                    // Renumbering before the next, earlier selection entry means each pass
                    // compares against fresh step IDs.
                    this.Adv_SortStepIDAndLineID();
                    this.setTSubItemDftValue();
                }
            }
            this.listDftStyleStepTCfg_DrawAllItems();

            // nMinStepID stays -1 when nothing was deleted and is passed on as it is.
            setStepTPos(SearchStepLineNo(nMinStepID));
            this.m_vcRowCtrl.Clear();
            this.m_bCtrl = false;
            this.m_bStepFileEdit = true;
        }
        /// <summary>
        /// After the user confirms with OK, all steps are replaced by the default set. m_bClearAll
        /// is set only when m_bResetStep is on. Cancel leaves everything unchanged.
        /// </summary>
        private void menuItemCleanSteps_Click(object sender, EventArgs e)
        {
            DialogResult res = System.Windows.Forms.MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ResData), multLangMng.GetLangStr(EnumLangID.Include_Log_WARN), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if (DialogResult.OK != res)
            {
                return;
            }

            // The edit flag is cleared before the default steps are added.
            this.m_bStepFileEdit = false;
            this.cleanAllStepCfg();
            if (this.m_bResetStep)
            {
                this.m_bClearAll = true;
            }
            this.AddDefaultSteps();
            this.AddDefaultRecordFileData();
            this.m_vcRowCtrl.Clear();
            this.m_bCtrl = false;
        }

        /// <summary>
        /// Empties both step lists and the clipboard and resets the row and column cursors to -1
        /// and the row count to 0. The redraw runs before the cursors are reset; with no rows in
        /// advanced style it leaves only the 22 blank rows.
        /// </summary>
        private void cleanAllStepCfg()
        {
            this.m_stepTCfg.Clear();
            this.m_dataAdv.Clear();
            this.Adv_SortStepIDAndLineID();
            this.listDftStyleStepTCfg_DrawAllItems();
            this.m_currRow = -1;
            this.m_currClm = -1;
            this.m_lastRow = -1;
            this.m_nRowCnt = 0;
            this.m_currMainRow = -1;
            this.m_lastMainRow = -1;
            this.m_stepsCopy.Clear();
            this.m_dataAdvCopy.Clear();
            this.ClearComPosParam();
        }
        /// <summary>
        /// Blanks the test information fields, sets the start step index to "1" and ticks the
        /// upload box.
        /// </summary>
        private void cleanTestInfo()
        {
            this.textBoxBarcode.Text = this.itxtNDAPath.Text = this.itxtBatteryModel.Text = this.itxtBatteryBatch.Text = this.itxtTestName.Text = this.itxtFileName.Text = this.itxtNominalCapacity.Text = this.itxtActiveMaterial.Text = this.itxtMaxChgVolt.Text = ""; 
            this.itxtStartStepIdx.Text = "1";
            this.cBoxUpload.Checked = true;
        }
        /// <summary>
        /// Removes custom variables whose source is ConstomerVar, ConstomerFun or ConstomerTransVir
        /// and keeps eConstomType_Certain ones, then empties the NG parameter, record data and RT
        /// data lists.
        /// </summary>
        private void cleanAddConstomVarAndNGS()
        {
            int i = 0;
            ConstomVarS addConstomVarS = this.mainForm.m_AddConstomVarS;
            NGParameterStS nGParameters = this.mainForm.m_NGParameters;
            // i advances only when an entry is kept, because RemoveAt moves the next entry into
            // position i.
            while (i < addConstomVarS.m_vcConstomVar.Count)
            {
                if (addConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_Certain)
                {
                    i++;
                }
                else if (addConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                {
                    addConstomVarS.m_vcConstomVar.RemoveAt(i);
                }
                else if (addConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                {
                    addConstomVarS.m_vcConstomVar.RemoveAt(i);
                }
                else if (addConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerTransVir)
                {
                    addConstomVarS.m_vcConstomVar.RemoveAt(i);
                }
            }
            nGParameters.m_vcNGParameterStS.Clear();
            this.mRecordDataStSM.m_vcRecordDataSt.Clear();
            this.mRTDataStSM.m_vcRTDataSt.Clear();
        }
    }
}
