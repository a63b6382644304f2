/*
 * Builds the simple view of a step list: it groups flat step rows into per-step blocks, draws them
 * into a list view, sizes its columns and summarises each step's extra parameters. Flat rows live
 * in m_dataAdv, and m_stepTCfg holds the step configuration at the same indexes.
 * setDftSubItemDftSimpleValue folds m_dataAdv into groups in m_dataAdvSimple, and
 * setDftSimpleSubItemDftValue flattens those groups back into m_dataAdv. The drawing method turns
 * each flat row into a list line and merges condition rows into the line above. Column visibility
 * is set by giving columns zero width according to mainForm.m_btStepStyle, and
 * GetSimpleStepOtherParam turns a group into a localized "label:count;" summary.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PridaLix;
namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Sets column widths for the current step style, where a width of 0 hides a column without
        /// removing it. Style 2 sizes the fixed columns 3 to 9 and shows each optional parameter
        /// column only when its flag in dictPrtParamOnShow is true. Styles 0 and 1 use fixed
        /// layouts that ignore those flags. Any other style value leaves every width as it was.
        /// </summary>
        private void ChangeListDftStyleStepCfgWidth()
        {


            // Suspends repainting while many widths change. EndUpdate at the end runs for every
            // style value, so the two calls always pair up.
            listDftStyleStepCfg.BeginUpdate();
            if (this.mainForm.m_btStepStyle == 2)
            {
                listDftStyleStepCfg.Columns[3].Width = 100;
                listDftStyleStepCfg.Columns[4].Width = 100;
                listDftStyleStepCfg.Columns[5].Width = 90;
                listDftStyleStepCfg.Columns[6].Width = 90;
                listDftStyleStepCfg.Columns[7].Width = 100;
                listDftStyleStepCfg.Columns[8].Width = 90;
                listDftStyleStepCfg.Columns[9].Width = 200;

                // Style 1 switches this column to left alignment, so style 2 sets it back to
                // centre here; without this, a switch from style 1 to style 2 would keep the left
                // alignment.
                listDftStyleStepCfg.Columns[NEW_COL_PRT_CAPUP].TextAlign = HorizontalAlignment.Center;
                // Each optional column follows the same pattern: a true flag gives a visible width
                // and a false flag gives 0.
                if (this.dictPrtParamOnShow[NEW_COL_SET_VALUE] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_SET_VALUE].Width = 90;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_SET_VALUE].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_INIT_STEP] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_INIT_STEP].Width = 90;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_INIT_STEP].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_OPTION] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_OPTION].Width = 90;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_OPTION].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_REC_PARAM] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_REC_PARAM].Width = 90;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_REC_PARAM].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_PRT_CAPUP] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_CAPUP].Width = 90;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_CAPUP].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_PRT_ENGUP] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_ENGUP].Width = 90;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_ENGUP].Width = 0;
                }
                // Columns 16 and 22 are addressed by literal index but follow the same
                // show-or-hide rule as the named columns.
                if (this.dictPrtParamOnShow[16] == true)
                {
                    listDftStyleStepCfg.Columns[16].Width = 90;
                }
                else
                {
                    listDftStyleStepCfg.Columns[16].Width = 0;
                }
                // The AUX, VOLTDIFF and column 22 entries get 110 rather than 90 when shown.
                if (this.dictPrtParamOnShow[NEW_COL_PRT_AUXVOLTUP] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXVOLTUP].Width = 110;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXVOLTUP].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_PRT_AUXVOLTLW] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXVOLTLW].Width = 110;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXVOLTLW].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_PRT_AUXTEMPUP] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXTEMPUP].Width = 110;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXTEMPUP].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_PRT_AUXTEMPLW] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXTEMPLW].Width = 110;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXTEMPLW].Width = 0;
                }
                if (this.dictPrtParamOnShow[NEW_COL_PRT_VOLTDIFF] == true)
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_VOLTDIFF].Width = 110;
                }
                else
                {
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_VOLTDIFF].Width = 0;
                }
                if (this.dictPrtParamOnShow[22] == true)
                {
                    listDftStyleStepCfg.Columns[22].Width = 110;
                }
                else
                {
                    listDftStyleStepCfg.Columns[22].Width = 0;
                }
                // NEW_COL_OTHER_PARAM has no flag, so style 2 always shows it at 360; styles 0 and
                // 1 hide it.
                listDftStyleStepCfg.Columns[NEW_COL_OTHER_PARAM].Width = 360;
            }
            else
                if (this.mainForm.m_btStepStyle == 0)
                {
                    // Style 0 gives fixed widths to columns 3 to 9 and to NEW_COL_SET_VALUE and
                    // NEW_COL_INIT_STEP, and hides every other parameter column. It does not set
                    // the alignment of NEW_COL_PRT_CAPUP, so that column keeps whatever the last
                    // style set.
                    listDftStyleStepCfg.Columns[3].Width = 95;
                    listDftStyleStepCfg.Columns[4].Width = 115;
                    listDftStyleStepCfg.Columns[5].Width = 115;
                    listDftStyleStepCfg.Columns[6].Width = 50;
                    listDftStyleStepCfg.Columns[7].Width = 110;
                    listDftStyleStepCfg.Columns[8].Width = 70;
                    listDftStyleStepCfg.Columns[9].Width = 90;
                    listDftStyleStepCfg.Columns[NEW_COL_SET_VALUE].Width = 130;
                    listDftStyleStepCfg.Columns[NEW_COL_INIT_STEP].Width = 130;
                    listDftStyleStepCfg.Columns[NEW_COL_OPTION].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_REC_PARAM].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_CAPUP].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_ENGUP].Width = 0;
                    listDftStyleStepCfg.Columns[16].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXVOLTUP].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXVOLTLW].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXTEMPUP].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXTEMPLW].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_PRT_VOLTDIFF].Width = 0;
                    listDftStyleStepCfg.Columns[22].Width = 0;
                    listDftStyleStepCfg.Columns[NEW_COL_OTHER_PARAM].Width = 0;
                }
                else
                    if (this.mainForm.m_btStepStyle == 1)
                    {
                        // Style 1 uses the same widths as style 0 for columns 3 to 9 and for the
                        // set-value and init-step columns. It also shows NEW_COL_REC_PARAM at 160
                        // and NEW_COL_PRT_CAPUP at 368.
                        listDftStyleStepCfg.Columns[3].Width = 95;
                        listDftStyleStepCfg.Columns[4].Width = 115;
                        listDftStyleStepCfg.Columns[5].Width = 115;
                        listDftStyleStepCfg.Columns[6].Width = 50;
                        listDftStyleStepCfg.Columns[7].Width = 110;
                        listDftStyleStepCfg.Columns[8].Width = 70;
                        listDftStyleStepCfg.Columns[9].Width = 90;
                        listDftStyleStepCfg.Columns[NEW_COL_SET_VALUE].Width = 130;
                        listDftStyleStepCfg.Columns[NEW_COL_INIT_STEP].Width = 130;
                        listDftStyleStepCfg.Columns[NEW_COL_OPTION].Width = 0;
                        listDftStyleStepCfg.Columns[NEW_COL_REC_PARAM].Width = 160;
                        listDftStyleStepCfg.Columns[NEW_COL_PRT_CAPUP].Width = 368;
                        // Left alignment is set only in this style; style 2 sets the column back
                        // to centre.
                        listDftStyleStepCfg.Columns[NEW_COL_PRT_CAPUP].TextAlign = HorizontalAlignment.Left;
                        listDftStyleStepCfg.Columns[NEW_COL_PRT_ENGUP].Width = 0;
                        listDftStyleStepCfg.Columns[16].Width = 0;
                        listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXVOLTUP].Width = 0;
                        listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXVOLTLW].Width = 0;
                        listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXTEMPUP].Width = 0;
                        listDftStyleStepCfg.Columns[NEW_COL_PRT_AUXTEMPLW].Width = 0;
                        listDftStyleStepCfg.Columns[NEW_COL_PRT_VOLTDIFF].Width = 0;
                        listDftStyleStepCfg.Columns[22].Width = 0;
                        listDftStyleStepCfg.Columns[NEW_COL_OTHER_PARAM].Width = 0;
                    }
            listDftStyleStepCfg.EndUpdate();
        }

        /// <summary>
        /// Flattens the groups in m_dataAdvSimple back into m_dataAdv, group by group and row by
        /// row, so m_dataAdv ends up holding every row of every group in order. When
        /// m_dataAdvSimple is empty nothing happens, and m_dataAdv keeps its previous contents
        /// instead of being cleared.
        /// </summary>
        public void setDftSimpleSubItemDftValue()
        {
            if (m_dataAdvSimple.Count > 0)
            {
                // The clear comes after the emptiness check, so an empty grouped list cannot wipe
                // the flat list.
                m_dataAdv.Clear();
                for (int i = 0; i < m_dataAdvSimple.Count; i++)
                {
                    for (int j = 0; j < m_dataAdvSimple[i].m_ListSINGLEStep.Count; j++)
                    {
                        ITEM_VALUE_SINGLE value = new ITEM_VALUE_SINGLE(0);
                        value = m_dataAdvSimple[i].m_ListSINGLEStep[j];
                        m_dataAdv.Add(value);
                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds m_dataAdvSimple from the flat rows in m_dataAdv. The step type in m_stepTCfg at
        /// the same index decides how each row is placed. An ordinary step row extends the pending
        /// group and sets its IDs, a condition row attaches to it, and the group is pushed into the
        /// list only when a stConditionAdd or stStop row arrives. Rows after the last such closing
        /// row are therefore not pushed.
        /// </summary>
        public void setDftSubItemDftSimpleValue()
        {
            m_dataAdvSimple.Clear();
            // Grouping applies only from style 2 up. Below that, m_dataAdvSimple stays empty after
            // the Clear above, and setDftSimpleSubItemDftValue will then leave m_dataAdv
            // untouched.
            if (this.mainForm.m_btStepStyle >= 2)
            {
                // The pending group; rows collect here until a stConditionAdd or stStop row closes
                // it.
                ITEM_VALUE_SIMPLE_STEP itemInfoAdv = new ITEM_VALUE_SIMPLE_STEP(0);

                for (int i = 0; i < m_dataAdv.Count; i++)
                {
                    // Rows with no matching entry in m_stepTCfg are skipped, so a shorter
                    // m_stepTCfg silently drops the trailing rows.
                    if (m_stepTCfg.Count > i)
                    {
                        // A stConditionAdd row first pushes the pending group as it stands, then
                        // forms a one-row group of its own, and then starts a fresh group. For
                        // example, rows [charge, condition, conditionAdd, rest, stop] give three
                        // groups: {charge, condition}, {conditionAdd} and {rest, stop}.
                        if (m_stepTCfg[i].btStepType == EnumStepType.stConditionAdd)
                        {
                            m_dataAdvSimple.Add(itemInfoAdv);
                            itemInfoAdv = new ITEM_VALUE_SIMPLE_STEP(0);
                            ITEM_VALUE_SINGLE value = new ITEM_VALUE_SINGLE(0);
                            value = m_dataAdv[i];
                            itemInfoAdv.m_ListSINGLEStep.Add(value);
                            // The line ID is the 1-based position the group takes in the list.
                            // Count here already includes the group pushed just above, so the
                            // stConditionAdd group after a single earlier group gets line ID 2.
                            itemInfoAdv.dwLineID = m_dataAdvSimple.Count + 1;
                            itemInfoAdv.dwStepID = m_dataAdv[i].dwStepID;
                            itemInfoAdv.dwStepType = m_dataAdv[i].dwStepType;
                            m_dataAdvSimple.Add(itemInfoAdv);
                            itemInfoAdv = new ITEM_VALUE_SIMPLE_STEP(0);
                        }
                        else if ((m_stepTCfg[i].btStepType != EnumStepType.stCondition) && (m_stepTCfg[i].btStepType != EnumStepType.stConditionAdd) && (m_stepTCfg[i].btStepType != EnumStepType.stStop))
                        {
                            // An ordinary step row joins the pending group without closing it and
                            // overwrites the group's line ID, step ID and type. If two such rows
                            // appear before a closing row, the group carries the IDs of the later
                            // one.
                            ITEM_VALUE_SINGLE value = new ITEM_VALUE_SINGLE(0);
                            value = m_dataAdv[i];
                            itemInfoAdv.m_ListSINGLEStep.Add(value);
                            itemInfoAdv.dwLineID = m_dataAdvSimple.Count + 1;
                            itemInfoAdv.dwStepID = m_dataAdv[i].dwStepID;
                            itemInfoAdv.dwStepType = m_dataAdv[i].dwStepType;

                        }
                        else
                            if (m_stepTCfg[i].btStepType == EnumStepType.stCondition)
                            {
                                // A condition row is appended but leaves the group's IDs and type
                                // unchanged, so the group still describes the step these
                                // conditions belong to.
                                ITEM_VALUE_SINGLE value = new ITEM_VALUE_SINGLE(0);
                                value = m_dataAdv[i];
                                itemInfoAdv.m_ListSINGLEStep.Add(value);
                            }
                            else
                                if (m_stepTCfg[i].btStepType == EnumStepType.stStop)
                                {
                                    // A stStop row is appended to the pending group, gives the
                                    // group its own IDs and type, and pushes it, which closes the
                                    // step.
                                    ITEM_VALUE_SINGLE value = new ITEM_VALUE_SINGLE(0);
                                    value = m_dataAdv[i];
                                    itemInfoAdv.m_ListSINGLEStep.Add(value);
                                    itemInfoAdv.dwLineID = m_dataAdvSimple.Count + 1;
                                    itemInfoAdv.dwStepID = m_dataAdv[i].dwStepID;
                                    itemInfoAdv.dwStepType = m_dataAdv[i].dwStepType;
                                    m_dataAdvSimple.Add(itemInfoAdv);
                                }
                    }
                }
            }
        }
        /// <summary>
        /// Fills listDftStyleStepCfg from m_dataAdv with one list line per step, and merges each
        /// stCondition row into the line above it. It writes the step ID and type name into columns
        /// 1 and 2 and lets RefreshStepTText_ADV fill the remaining columns for most types. When
        /// that call changes the row, the row is written back to m_dataAdv. Finally it paints each
        /// band of columns with its InSimple background colour.
        /// </summary>
        private void listDftStyleStepTCfg_DrawAllItemsInSimple()
        {
            int nDeleteCount;
            // Adds 22 blank lines first. The index i - nDeleteCount then points into these lines
            // from the top, so step data lands at the start of the list and not after the blanks.
            for (int i = 0; i < 22; i++)
            {
                listDftStyleStepCfg.Items.Add("");
            }
            // Counts the condition rows merged so far; subtracting it from a row index in
            // m_dataAdv gives that row's line index in the list.
            nDeleteCount = 0;
            for (int i = 0; i < m_dataAdv.Count; i++)
            {

                ITEM_VALUE_SINGLE itemInfo = m_dataAdv[i];
                ListViewItem item;

                if (itemInfo.dwStepType == EnumStepType.stCondition)
                {
                    item = listDftStyleStepCfg.Items[i - nDeleteCount - 1];

                    nDeleteCount++;
                }
                else
                {
                    // Each non-condition row appends one blank line, but the line actually filled
                    // is the one at i - nDeleteCount, so the list stays longer than the number of
                    // filled lines.
                    item = listDftStyleStepCfg.Items.Add("");
                    item = listDftStyleStepCfg.Items[i - nDeleteCount];
                }


                string strText;
                // Adds NEW_COL_OTHER_PARAM + 1 blank subitems so every column index used below
                // exists. A line that is reused by condition rows receives another such set each
                // time.
                for (int j = 0; j <= NEW_COL_OTHER_PARAM; j++)
                {
                    item.SubItems.Add("");
                }
                // Without this, the item's own style would apply to all subitems and the
                // per-subitem ForeColor and BackColor below would have no effect.
                item.UseItemStyleForSubItems = false;


                strText = "";

                // Only real steps show an ID; stCondition and stConditionAdd rows produce an empty
                // string.
                if ((itemInfo.dwStepType != EnumStepType.stCondition) &&
                    (itemInfo.dwStepType != EnumStepType.stConditionAdd))
                {
                    strText = string.Format("{0}", itemInfo.dwStepID);
                }


                // Condition rows skip this so the merged line keeps its step's ID. A
                // stConditionAdd row does write here, which leaves its ID cell empty.
                if (itemInfo.dwStepType != EnumStepType.stCondition)
                {
                    item.SubItems[1].Text = strText;
                }
                // Colours the ID cell by direction: charge types blue, discharge types red, all
                // others the default colour. stDChgVolt is not listed, so its ID cell keeps the
                // default colour while its type cell is set to red further down.
                switch (itemInfo.dwStepType)
                {
                    case EnumStepType.stChgCurr:
                    case EnumStepType.stChgVolt:
                    case EnumStepType.stChgCurrVolt:
                    case EnumStepType.stChgPower:
                    case EnumStepType.stChgRes:
                    case EnumStepType.stChgPowerVolt:
                        {
                            item.SubItems[1].ForeColor = Color.RoyalBlue;
                        }
                        break;
                    case EnumStepType.stDChgCurr:
                    case EnumStepType.stDChgPower:
                    case EnumStepType.stDChgRes:
                    case EnumStepType.stDChgCurrVolt:
                    case EnumStepType.stDChgPowerVolt:
                        {
                            item.SubItems[1].ForeColor = Color.Red;
                        }
                        break;
                    case EnumStepType.stRest:
                        {
                        }
                        break;
                    case EnumStepType.stCycle:
                        {
                        }
                        break;
                    case EnumStepType.stStop:
                        {
                        }
                        break;
                }
                // Writes the type name into column 2 and fills the other columns by step type. The
                // first group of types shares one handler: the type name, a colour by direction,
                // then RefreshStepTText_ADV. That call receives the row and the line by reference
                // and may change both, which is why the row is stored back into m_dataAdv[i].
                switch (itemInfo.dwStepType)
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
                        {
                            strText = PridaLix.Misc.EnumStepTypeToStr(itemInfo.dwStepType);
                            item.SubItems[2].Text = strText;
                            switch (itemInfo.dwStepType)
                            {
                                case EnumStepType.stChgCurr:
                                case EnumStepType.stChgVolt:
                                case EnumStepType.stChgCurrVolt:
                                case EnumStepType.stChgPower:
                                case EnumStepType.stChgRes:
                                case EnumStepType.stChgPowerVolt:
                                    {
                                        item.SubItems[2].ForeColor = Color.RoyalBlue;
                                    }
                                    break;
                                case EnumStepType.stDChgCurr:
                                case EnumStepType.stDChgPower:
                                case EnumStepType.stDChgRes:
                                case EnumStepType.stDChgCurrVolt:
                                case EnumStepType.stDChgPowerVolt:
                                    {
                                        item.SubItems[2].ForeColor = Color.Red;
                                    }
                                    break;
                                default:
                                    item.SubItems[2].ForeColor = Color.Black;
                                    break;
                            }
                            this.RefreshStepTText_ADV(ref itemInfo, ref item, i);
                            m_dataAdv[i] = itemInfo;
                        }
                        break;
                    case EnumStepType.stCycle:
                        {
                            strText = PridaLix.Misc.EnumStepTypeToStr(itemInfo.dwStepType);
                            item.SubItems[2].Text = strText;
                            // A cycle line shows a localized start label in column 3 before the
                            // refresh fills the rest.
                            strText = multLangMng.GetLangStr(EnumLangID.BuildTest_StepStart);
                            item.SubItems[3].Text = strText;
                            this.RefreshStepTText_ADV(ref itemInfo, ref item, i);
                            m_dataAdv[i] = itemInfo;
                        }
                        break;
                    case EnumStepType.stSim:
                        {
                            strText = PridaLix.Misc.EnumStepTypeToStr(itemInfo.dwStepType);
                            item.SubItems[2].Text = strText;
                            // The simulation file name is stored as bytes in m_stepTCfg, decoded
                            // with the system default code page and cut down to its last path
                            // segment. For example, dir\sub/run.csv splits on both separators and
                            // shows run.csv. A name with no separator is shown whole, and an empty
                            // name stays empty.
                            strText = Encoding.Default.GetString(m_stepTCfg[i].vcSimFileName);

                            String[] vcSplitName = strText.Split(new string[] { @"\", "/" }, StringSplitOptions.RemoveEmptyEntries);
                            Int32 nSlipLength = vcSplitName.Length;
                            if (nSlipLength > 0)
                            {
                                strText = vcSplitName[nSlipLength - 1];
                            }
                            item.SubItems[3].Text = strText;
                            this.RefreshStepTText_ADV(ref itemInfo, ref item, i);
                            m_dataAdv[i] = itemInfo;
                        }
                        break;
                    // stDChgVolt gets only its red type name; RefreshStepTText_ADV is not called,
                    // so its other columns stay blank.
                    case EnumStepType.stDChgVolt:
                        {
                            strText = PridaLix.Misc.EnumStepTypeToStr(itemInfo.dwStepType);
                            item.SubItems[2].Text = strText;
                            item.SubItems[2].ForeColor = Color.Red;
                        }
                        break;
                    case EnumStepType.stPause:
                        {
                            strText = PridaLix.Misc.EnumStepTypeToStr(itemInfo.dwStepType);
                            item.SubItems[2].Text = strText;
                            this.RefreshStepTText_ADV(ref itemInfo, ref item, i);

                        }
                        break;
                    // stPCCCV and stStop show only their type name, with no refresh call to fill
                    // further columns.
                    case EnumStepType.stPCCCV:
                        {
                            strText = PridaLix.Misc.EnumStepTypeToStr(itemInfo.dwStepType);
                            item.SubItems[2].Text = strText;
                        }
                        break;
                    case EnumStepType.stStop:
                        {
                            strText = PridaLix.Misc.EnumStepTypeToStr(itemInfo.dwStepType);
                            item.SubItems[2].Text = strText;
                        }
                        break;
                    // stConditionAdd gets no type name, only the empty ID cell written above.
                    case EnumStepType.stConditionAdd:
                        {
                            strText = "";
                        }
                        break;
                    // A condition row has no type name of its own. Its data is refreshed into the
                    // line of the step above, which item already points to.
                    case EnumStepType.stCondition:
                        {
                            this.RefreshStepTText_ADV(ref itemInfo, ref item, i);
                            m_dataAdv[i] = itemInfo;
                        }
                        break;
                    // An unknown type brings up a localized message box, once per such row. The
                    // background colours below are still applied, and drawing continues with the
                    // next row.
                    default:
                        string strConfirm = multLangMng.GetLangStr(EnumLangID.BuildTest_UnknowStepMode);
                        string strWarning = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit);
                        MessageBox.Show(strConfirm, strWarning);
                        break;
                }

                // Background bands: columns 3-4 use m_clkCtrlBackColorInSimple, 5-8 use
                // m_clkEndBackColorInSimple, 9 uses m_clkRecBackColorInSimple, the parameter
                // columns use m_clkPrtBackColorInSimple, and NEW_COL_OTHER_PARAM uses
                // m_clkOtherBackColorInSimple. This runs for every row, so a merged condition row
                // repaints the same bands on the shared line.
                item.SubItems[3].BackColor = m_clkCtrlBackColorInSimple;
                item.SubItems[4].BackColor = m_clkCtrlBackColorInSimple;

                item.SubItems[5].BackColor = m_clkEndBackColorInSimple;
                item.SubItems[6].BackColor = m_clkEndBackColorInSimple;
                item.SubItems[7].BackColor = m_clkEndBackColorInSimple;
                item.SubItems[8].BackColor = m_clkEndBackColorInSimple;

                item.SubItems[9].BackColor = m_clkRecBackColorInSimple;

                item.SubItems[NEW_COL_SET_VALUE].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[NEW_COL_INIT_STEP].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[NEW_COL_OPTION].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[NEW_COL_REC_PARAM].BackColor = m_clkPrtBackColorInSimple;

                item.SubItems[NEW_COL_PRT_CAPUP].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[NEW_COL_PRT_ENGUP].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[16].BackColor = m_clkPrtBackColorInSimple;


                item.SubItems[NEW_COL_PRT_AUXVOLTUP].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[NEW_COL_PRT_AUXVOLTLW].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[NEW_COL_PRT_AUXTEMPLW].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[NEW_COL_PRT_AUXTEMPUP].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[NEW_COL_PRT_VOLTDIFF].BackColor = m_clkPrtBackColorInSimple;
                item.SubItems[22].BackColor = m_clkPrtBackColorInSimple;

                item.SubItems[NEW_COL_OTHER_PARAM].BackColor = m_clkOtherBackColorInSimple;
            }
        }
        /// <summary>
        /// Finds the group in m_dataAdvSimple whose dwStepID equals nStepIndex and copies it into
        /// itemInfo, skipping stConditionAdd groups. The scan stops at the first non-stConditionAdd
        /// group with a larger ID, so it relies on groups being in ascending step order. If nothing
        /// matches, itemInfo keeps the value the caller passed in. With the default of -1, the
        /// first group with an ID of 0 or more ends the search.
        /// </summary>
        private void GetListItemSimpleByStepIndex(ref ITEM_VALUE_SIMPLE_STEP itemInfo, int nStepIndex = -1)
        {
            for (int i = 0; i < m_dataAdvSimple.Count; i++)
            {
                if (m_dataAdvSimple[i].dwStepType != EnumStepType.stConditionAdd)
                {
                    if (m_dataAdvSimple[i].dwStepID == nStepIndex)
                    {
                        // There is no break on a match, so if several groups share the ID before a
                        // larger one appears, the last of them wins.
                        itemInfo = m_dataAdvSimple[i];
                    }
                    else if (m_dataAdvSimple[i].dwStepID > nStepIndex)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the summary text for a grouped step from up to three localized segments of the
        /// form label:count;. The segments count output parameters taken from a variable, extra
        /// end-condition limits, and process conditions from GetStepOtherPrtParamNum, in that
        /// order. A segment is left out when its count is 0, so the result is empty when all three
        /// counts are 0. stPause reports only the process segment, and stCycle leaves it out.
        /// </summary>
        private string GetSimpleStepOtherParam(ITEM_VALUE_SIMPLE_STEP itemSimpleValue, StepInfoT stepInfo)
        {
            string strParam = "";
            string strTotalParam = "";
            int nRecParamIndex = 0;

            // Pause steps report only the process-condition count and return early, skipping the
            // output and limit counts.
            if (itemSimpleValue.dwStepType == EnumStepType.stPause)
            {
                nRecParamIndex = GetStepOtherPrtParamNum(stepInfo);
                if (nRecParamIndex > 0)
                {
                    strParam += multLangMng.GetLangStr(EnumLangID.BuildTest_ProcCon);
                    strParam += ":";
                    strParam += nRecParamIndex.ToString();
                    strParam += ";";
                }
                return strParam;
            }

            // Counts mode arguments whose value comes from a variable. The single-value types
            // check row 0 when the group has any rows. The two-value types check rows 0 and 1, but
            // only when there are at least two rows, so a one-row group counts 0 for them. Every
            // other type adds nothing.
            switch (itemSimpleValue.dwStepType)
            {
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                    {
                        if (itemSimpleValue.m_ListSINGLEStep.Count > 0)
                        {
                            if (itemSimpleValue.m_ListSINGLEStep[0].m_bModeArgValueSetVar)
                            {
                                nRecParamIndex++;
                            }
                        }
                    }
                    break;
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgCurrVolt:
                    {
                        if (itemSimpleValue.m_ListSINGLEStep.Count > 1)
                        {
                            if (itemSimpleValue.m_ListSINGLEStep[0].m_bModeArgValueSetVar)
                            {
                                nRecParamIndex++;
                            }
                            if (itemSimpleValue.m_ListSINGLEStep[1].m_bModeArgValueSetVar)
                            {
                                nRecParamIndex++;
                            }
                        }
                    }
                    break;
                case EnumStepType.stSim:
                    break;
                case EnumStepType.stDChgVolt:
                    break;
                case EnumStepType.stRest:
                    break;
                case EnumStepType.stPause:
                    break;
                case EnumStepType.stCycle:
                    break;
                case EnumStepType.stStop:
                    break;
                case EnumStepType.stMeasureRes:
                    break;
                case EnumStepType.stPCCCV:
                    break;
            }


            // Output segment; for example, a current-voltage step whose two arguments both come
            // from variables gives a count of 2.
            if (nRecParamIndex > 0)
            {
                strParam += multLangMng.GetLangStr(EnumLangID.BuildTest_OutPutParam);
                strParam += ":";
                strParam += nRecParamIndex.ToString();
                strParam += ";";
            }

            // The same counter is reused for the limit count.
            nRecParamIndex = 0;

            int nCurJudgePassBit = 0;//1（1 << 0）电流限值𝑃𝑎𝑠𝑠；2（1<<1）电压限值𝑃𝑎𝑠𝑠；4（1<<2）时间限值𝑃𝑎𝑠𝑠；8（1<<3）容量限值𝑃𝑎𝑠𝑠；

            // Walks every row's end condition. A limit is counted when its kind is not current,
            // voltage, time, capacity or one of the two rates, when its value comes from a
            // variable, when an AND links it to a neighbouring row, or when the step's first stop
            // action is not a plain next step. Otherwise only the first limit of each kind is left
            // out of the count, and later limits of the same kind are counted. The two rate kinds
            // share bit 1 with current.
            for (int i = 0; i < itemSimpleValue.m_ListSINGLEStep.Count; i++)
            {
                // Rows with no end condition are ignored and never touch nCurJudgePassBit.
                if ((EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_None)
                {
                    // Row 0 has no predecessor, and neither the previous-row AND check nor its own
                    // AND check applies to it.
                    if (i == 0)
                    {
                        if ((EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_Curr &&
                           (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_Volt &&
                           (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_Time &&
                           (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_Cap &&
                           (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_RateDynamic &&
                           (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_RateStatic
                            )
                        {
                            nRecParamIndex++;
                        }
                        else if (itemSimpleValue.m_ListSINGLEStep[i].m_bEndCondValueSetVar)
                        {
                            nRecParamIndex++;
                        }
                        else
                        {
                            // Only entry 0 of the step's stop condition list is checked, for every
                            // row, and a null entry counts as a plain next step.
                            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[0] == null
                               || stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
                            {
                                // Example: rows voltage, time, voltage, with no variables, no AND
                                // and a next-step action. The first voltage sets bit 2 and the
                                // time sets bit 4 without being counted. The second voltage finds
                                // bit 2 already set and falls through to the increment, so the
                                // limit count is 1.
                                if ((itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Curr && ((nCurJudgePassBit & 1) == 0)) ||

                                (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Volt && ((nCurJudgePassBit & 2) == 0)) ||

                                (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Time && ((nCurJudgePassBit & 4) == 0)) ||

                                (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Cap && ((nCurJudgePassBit & 8) == 0)) ||

                                (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateStatic && ((nCurJudgePassBit & 1) == 0)) ||

                                (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateDynamic && ((nCurJudgePassBit & 1) == 0))
                                   )
                                {
                                    if (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Curr ||
                                       itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateStatic ||
                                       itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateDynamic)
                                    {
                                        nCurJudgePassBit |= 1 << 0;
                                    }
                                    else if ((EnumUnitType)itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Volt)
                                    {
                                        nCurJudgePassBit |= 1 << 1;
                                    }
                                    else if ((EnumUnitType)itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Time)
                                    {
                                        nCurJudgePassBit |= 1 << 2;
                                    }
                                    else if ((EnumUnitType)itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Cap)
                                    {
                                        nCurJudgePassBit |= 1 << 3;
                                    }

                                    // Skips the increment below, because the first plain limit of
                                    // each kind is not counted.
                                    continue;
                                }
                            }

                            // Reached when the stop action is not a plain next step, or when this
                            // kind's bit is already set.
                            nRecParamIndex++;
                        }

                    }
                    else
                    {
                        // A row that follows a row linked by AND is always counted, whatever its
                        // kind.
                        if (itemSimpleValue.m_ListSINGLEStep[i - 1].dwJumpType == TagCondActType.ENUM_COND_ACT_AND)
                        {
                            nRecParamIndex++;
                        }
                        else
                            if ((EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_Curr &&
                                (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_Volt &&
                                (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_Time &&
                                (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_Cap &&
                                (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_RateStatic &&
                                (EnumUnitType)(itemSimpleValue.m_ListSINGLEStep[i].endCond) != EnumUnitType.eUnit_RateDynamic
                                )
                            {
                                nRecParamIndex++;
                            }
                            else if (itemSimpleValue.m_ListSINGLEStep[i].m_bEndCondValueSetVar)
                            {
                                nRecParamIndex++;
                            }
                            else if (itemSimpleValue.m_ListSINGLEStep[i].dwJumpType == TagCondActType.ENUM_COND_ACT_AND)
                            {
                                // For rows after the first, a row that itself starts an AND link
                                // is counted too. Together with the check above, both rows of such
                                // a pair are counted.
                                nRecParamIndex++;
                            }
                            else
                            {
                                if (stepInfo.m_vcStopParamS.m_vcStopCondParam[0] == null
                                   || stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
                                {
                                    // Applies the same first-of-its-kind rule as row 0 and shares
                                    // the bits set by earlier rows.
                                    if ((itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Curr && ((nCurJudgePassBit & 1) == 0)) ||
                                    (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Volt && ((nCurJudgePassBit & 2) == 0)) ||
                                    (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Time && ((nCurJudgePassBit & 4) == 0)) ||
                                    (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Cap && ((nCurJudgePassBit & 8) == 0)) ||
                                    (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateStatic && ((nCurJudgePassBit & 1) == 0)) ||
                                    (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateDynamic && ((nCurJudgePassBit & 1) == 0))
                                       )
                                    {
                                        if (itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Curr ||
                                           itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateStatic ||
                                           itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_RateDynamic)
                                        {
                                            nCurJudgePassBit |= 1 << 0;

                                        }
                                        else if ((EnumUnitType)itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Volt)
                                        {
                                            nCurJudgePassBit |= 1 << 1;

                                        }
                                        else if ((EnumUnitType)itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Time)
                                        {
                                            nCurJudgePassBit |= 1 << 2;

                                        }
                                        else if ((EnumUnitType)itemSimpleValue.m_ListSINGLEStep[i].endCond == EnumUnitType.eUnit_Cap)
                                        {
                                            nCurJudgePassBit |= 1 << 3;

                                        }
                                        continue;
                                    }
                                }
                                nRecParamIndex++;
                            }
                    }
                }
            }

            // Limit segment, written only when at least one limit was counted.
            if (nRecParamIndex > 0)
            {
                strParam += multLangMng.GetLangStr(EnumLangID.Arb_Header_NumLimits);
                strParam += ":";
                strParam += nRecParamIndex.ToString();
                strParam += ";";
            }

            // Cycle steps stop after the limit segment and never report process conditions.
            if (itemSimpleValue.dwStepType == EnumStepType.stCycle)
            {
                return strParam;
            }



            nRecParamIndex = 0;
            // Process-condition count for the step, the same figure the pause branch reports.
            nRecParamIndex = GetStepOtherPrtParamNum(stepInfo);
            if (nRecParamIndex > 0)
            {
                strParam += multLangMng.GetLangStr(EnumLangID.BuildTest_ProcCon);
                strParam += ":";
                strParam += nRecParamIndex.ToString();
                strParam += ";";
            }

            // The result equals strParam: the segments joined in the order output, limits,
            // process, or an empty string when no segment was written.
            if (strParam != "")
            {
                strTotalParam += strParam;
            }
            else
            {
                strTotalParam = "";
            }


            return strTotalParam;
        }
    }
}
