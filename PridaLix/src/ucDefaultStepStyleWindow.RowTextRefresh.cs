/*
 * Fills the cells of one step row in the list view. The text and colours come from an
 * ITEM_VALUE_SINGLE record and from the StepInfoT entry at nStepIndex in m_stepTCfg. Literal
 * values are formatted with Misc helpers, using the display units read from mainForm.m_ParamUnit.
 * A variable-linked value becomes a parameter name through getParamNameByID, is remapped through
 * gGetParamNameIDByReloadID when its ID is above 0x00010000, and is checked with
 * bCheckParamNameIsVarByID to choose red or black text. Drawing a row also changes data: remapped
 * IDs, dropped links and filled-in protection defaults are assigned back to the step entry, and
 * through the ref parameter to dataItem. The wide layout also reads the previous m_dataAdv entry
 * and a pair of m_dataAdvSimple entries, at positions worked out from nStepIndex and dwStepID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Fills one list row from a step's values. The branch depends on mainForm.m_btStepStyle:
        /// above 1, columns 3 and 4 get the mode value, columns 5 to 8 the end value, and the
        /// protection limits go into the NEW_COL_* columns. At 1 or below, columns 4 to 9 hold the
        /// setpoint, the end condition, its operator, its value, the delay and the jump. nStepIndex
        /// defaults to -1. A call that reaches m_stepTCfg[nStepIndex] with -1 throws, because every
        /// check here compares only against Count.
        /// </summary>
        private void RefreshStepTText_ADV(ref ITEM_VALUE_SINGLE dataItem, ref ListViewItem listItem, int nStepIndex = -1)
        {
            // Every unit field on this object is tested with "> 0". A positive value is cast to
            // EnumUnitType and used both to format the number and to pick its tag. Zero or a
            // negative value leaves the step's own unit type in charge. Each block repeats the
            // same test before the value and before the tag, so the number and its tag come from
            // one unit choice.
            ChlParamUnitVal pChgParamUnit = mainForm.m_ParamUnit;
            // Several branches append with "+=", so the text has to start empty. Later sections
            // mostly assign with "=" or clear it first, so text built for one column is not
            // carried into the next.
            string strItem = "";
            // One flag serves every variable-linked cell. Each section sets it from
            // bCheckParamNameIsVarByID, uses it to colour its own cell, and then resets it to
            // false before the next section runs.
            bool bDrawRedText = false;

            // Styles above 1 use the wider column layout. Any other value falls through to the
            // compact layout in the else branch.
            if (mainForm.m_btStepStyle > 1)
            {
                // Only the step types named in a case below touch columns 3 and 4. Any other step
                // type, such as stConditionAdd, matches no case, and both cells keep whatever text
                // they already held before this call.
                switch (dataItem.dwStepType)
                {
                    // All sixteen labels from here down to stConstom fall into one shared body.
                    // The blank lines between them only group the labels visually and change
                    // nothing at run time.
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

                    // stConstom is the last label of the shared group, so custom steps render
                    // their mode parameter exactly like the charge, discharge, power and
                    // resistance steps above.
                    case EnumStepType.stConstom:

                        // The mode text is built only when the bitmap flags both the mode
                        // parameter and its value. Otherwise column 3 is cleared below.
                        if ((dataItem.bitMap & bts_single_new.pos_modePara) != 0 && (dataItem.bitMap & bts_single_new.pos_modeParaValue) != 0)
                        {
                            // When m_bModeArgValueSetVar is false, the value is a literal that is
                            // formatted with units. When it is true, the value names a variable
                            // held in m_stepTCfg.
                            if (!dataItem.m_bModeArgValueSetVar)
                            {
                                // Current is the only mode unit whose text stays in column 3
                                // together with its unit tag. Every other unit type goes to the
                                // else branch, which clears strItem first and decides for itself
                                // which cell, if any, gets text.
                                if (dataItem.modeArg == EnumUnitType.eUnit_Curr)
                                {
                                    if (!dataItem.m_bModeArgValueSetVar)
                                    {
                                        // A positive CurUnit picks the user's display unit. Zero
                                        // or below keeps the step's own unit type.
                                        if (pChgParamUnit.CurUnit > 0)
                                        {
                                            // The stored modeArgValue is formatted for the user's
                                            // current unit. So the same stored value can show
                                            // differently once CurUnit is changed, with no change
                                            // to the step itself.
                                            strItem += Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.CurUnit);
                                        }
                                        else
                                        {
                                            strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                                        }
                                        // Trailing zeros are trimmed before the unit tag goes on,
                                        // so the tag is never trimmed away.
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        // The tag is chosen by the same CurUnit test as the
                                        // number, so a value formatted in the user's unit carries
                                        // that unit's tag and not the tag of modeArg.
                                        if (pChgParamUnit.CurUnit > 0)
                                        {
                                            strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.CurUnit);
                                        }
                                        else
                                        {
                                            strItem += Misc.UnitStrWithTag(dataItem.modeArg);
                                        }
                                    }
                                    else
                                    {
                                        strItem = strItem == null ? "" : strItem;
                                    }
                                }
                                else
                                {
                                    // Current stays in column 3. Voltage goes to column 4 and then
                                    // resets strItem. Time and capacity leave it empty.
                                    strItem = "";

                                    // A time mode value produces no text in this layout. strItem
                                    // stays empty, and column 3 is emptied when it is written
                                    // after this chain.
                                    if (EnumUnitType.eUnit_Time != dataItem.modeArg)
                                    {
                                        // Voltage is the only unit in this chain that writes its
                                        // own cell, column 4, before control reaches the shared
                                        // column 3 write.
                                        if (EnumUnitType.eUnit_Volt == dataItem.modeArg)
                                        {
                                            if (!dataItem.m_bModeArgValueSetVar)
                                            {
                                                // VolUnit follows the same positive-means-chosen
                                                // rule as CurUnit. It is checked once for the number
                                                // and once more for the tag.
                                                if (pChgParamUnit.VolUnit > 0)
                                                {
                                                    strItem += Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                                }
                                                else
                                                {
                                                    strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                                                }
                                                strItem = Misc.TrimFloatStr(ref strItem);
                                                if (pChgParamUnit.VolUnit > 0)
                                                {
                                                    strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.VolUnit);
                                                }
                                                else
                                                {
                                                    strItem += Misc.UnitStrWithTag(dataItem.modeArg);
                                                }
                                            }
                                            else
                                            {
                                                strItem = strItem == null ? "" : strItem;
                                            }
                                            // The voltage setpoint is shown in column 4. strItem
                                            // is cleared, so column 3 ends up blank for voltage
                                            // steps.
                                            listItem.SubItems[4].Text = strItem;
                                            strItem = "";
                                        }
                                        else if (EnumUnitType.eUnit_Cap != dataItem.modeArg)
                                        {
                                            // Capacity is excluded by the enclosing test, so a
                                            // capacity mode leaves strItem empty, just as time
                                            // does, and column 3 is blanked.
                                            if (EnumUnitType.eUnit_Power == dataItem.modeArg)
                                            {
                                                if (!dataItem.m_bModeArgValueSetVar)
                                                {
                                                    // PowerUnit picks the power display unit when it is
                                                    // positive. Otherwise modeArg's own unit formats the
                                                    // value and supplies the tag.
                                                    if (pChgParamUnit.PowerUnit > 0)
                                                    {
                                                        strItem += Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.PowerUnit);
                                                    }
                                                    else
                                                    {
                                                        strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                                                    }
                                                    strItem = Misc.TrimFloatStr(ref strItem);
                                                    if (pChgParamUnit.PowerUnit > 0)
                                                    {
                                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.PowerUnit);
                                                    }
                                                    else
                                                    {
                                                        strItem += Misc.UnitStrWithTag(dataItem.modeArg);
                                                    }
                                                }
                                                else
                                                {
                                                    strItem = strItem == null ? "" : strItem;
                                                }
                                            }
                                            else if (EnumUnitType.eUnit_IR == dataItem.modeArg)
                                            {
                                                // Internal resistance uses IRUnit in the same way.
                                                // The formatted value is trimmed before its tag is
                                                // appended, so the tag text is not touched by
                                                // trimming.
                                                if (!dataItem.m_bModeArgValueSetVar)
                                                {
                                                    if (pChgParamUnit.IRUnit > 0)
                                                    {
                                                        strItem += Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.IRUnit);
                                                    }
                                                    else
                                                    {
                                                        strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                                                    }
                                                    strItem = Misc.TrimFloatStr(ref strItem);
                                                    if (pChgParamUnit.IRUnit > 0)
                                                    {
                                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.IRUnit);
                                                    }
                                                    else
                                                    {
                                                        strItem += Misc.UnitStrWithTag(dataItem.modeArg);
                                                    }
                                                }
                                                else
                                                {
                                                    strItem = strItem == null ? "" : strItem;
                                                }
                                            }
                                            else if (EnumUnitType.eUnit_RateStatic == dataItem.modeArg)
                                            {
                                                // Rate values ignore the user's unit settings and
                                                // always use the step's own unit.
                                                if (!dataItem.m_bModeArgValueSetVar)
                                                {
                                                    // A static rate is formatted in modeArg's unit,
                                                    // trimmed, and tagged with that same unit. Column 3
                                                    // then shows it like a current value.
                                                    strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                                                    strItem = Misc.TrimFloatStr(ref strItem);
                                                    strItem += Misc.UnitStrWithTag(dataItem.modeArg);
                                                }
                                                else
                                                {
                                                    strItem = strItem == null ? "" : strItem;
                                                }
                                            }
                                            else if (EnumUnitType.eUnit_RateDynamic == dataItem.modeArg)
                                            {
                                                // The dynamic rate branch matches the static one
                                                // line for line. Both keep modeArg as the unit,
                                                // whatever rate settings the user has.
                                                if (!dataItem.m_bModeArgValueSetVar)
                                                {
                                                    strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                                                    strItem = Misc.TrimFloatStr(ref strItem);
                                                    strItem += Misc.UnitStrWithTag(dataItem.modeArg);
                                                }
                                                else
                                                {
                                                    strItem = strItem == null ? "" : strItem;
                                                }
                                            }
                                            else
                                            {
                                                // Any other mode unit shows only its tag, with no
                                                // value.
                                                strItem += Misc.UnitStrWithTag(dataItem.modeArg);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A variable-linked value is looked up in m_stepTCfg by index. An
                                // index out of range leaves the text empty.
                                if (m_stepTCfg.Count > nStepIndex)
                                {
                                    // The name is shown only when the step entry marks its control
                                    // parameter as variable-typed. If not, the cell is blank even
                                    // though dataItem flags the value as a variable.
                                    if (m_stepTCfg[nStepIndex].boCtlParamValType)
                                    {
                                        strItem = "";

                                        ///////get param name & val
                                        strItem = getParamNameByID(m_stepTCfg[nStepIndex].dwCtlParam);

                                        // IDs above 0x00010000 are remapped through
                                        // gGetParamNameIDByReloadID and written back into
                                        // m_stepTCfg. So drawing a row can change the stored
                                        // config, not just the display.
                                        if (!strItem.Equals("") && m_stepTCfg[nStepIndex].dwCtlParam > 0x00010000)
                                        {
                                            // The reload ID is replaced by the ID that
                                            // gGetParamNameIDByReloadID returns for the name just
                                            // found. The variable check that follows runs against
                                            // this new ID, not the old one.
                                            m_stepTCfg[nStepIndex].dwCtlParam = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].dwCtlParam, strItem);
                                        }
                                        // Cleared first, so a value left over from an earlier
                                        // section cannot colour this cell by accident.
                                        bDrawRedText = false;
                                        // Red text marks a link that does not resolve to a known
                                        // variable.
                                        if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].dwCtlParam))
                                        {
                                            bDrawRedText = true;
                                        }
                                        else
                                        {
                                            bDrawRedText = false;
                                        }
                                    }
                                    else
                                    {
                                        // A step whose control parameter is not variable-typed
                                        // shows nothing in this cell.
                                        strItem = "";
                                    }
                                }
                                else
                                {
                                    // When nStepIndex is not below Count, no step entry can be
                                    // read, so the cell stays blank and no red flag is raised.
                                    strItem = "";
                                }

                                // For voltage, the variable name goes to column 4, and column 3 is
                                // left blank below.
                                if (EnumUnitType.eUnit_Volt == dataItem.modeArg)
                                {
                                    // For voltage mode, column 4 gets the variable name and its
                                    // colour straight away, because column 3 is coloured
                                    // separately by the shared code after this branch.
                                    listItem.SubItems[4].Text = strItem;
                                    strItem = "";
                                    if (bDrawRedText)
                                    {
                                        listItem.SubItems[4].ForeColor = Color.Red;
                                    }
                                    else
                                    {
                                        listItem.SubItems[4].ForeColor = Color.Black;
                                    }
                                    // The flag is reset after it is used, so column 3 takes its
                                    // colour from its own state only.
                                    bDrawRedText = false;
                                }
                            }
                        }
                        else
                        {
                            strItem = "";
                        }

                        // Column 3 is written for every step in this group. When the mode bits are
                        // clear, or the mode unit is voltage, time or capacity, the cell is
                        // emptied rather than left with its old text.
                        listItem.SubItems[3].Text = strItem;
                        // The flag can still be true here only after a variable-linked,
                        // non-voltage mode failed the variable check. The voltage path resets it,
                        // and literal values never set it.
                        if (bDrawRedText)
                        {
                            listItem.SubItems[3].ForeColor = Color.Red;
                        }
                        else
                        {
                            listItem.SubItems[3].ForeColor = Color.Black;
                        }
                        // Cleared so that the end-condition and protection sections after the
                        // switch start from black.
                        bDrawRedText = false;
                        break;
                    // Cycle steps show the start label, a colon, and either the count or the
                    // linked variable's name.
                    case EnumStepType.stCycle:
                        // The prefix comes from the language manager, so it follows the current UI
                        // language. The count or variable name is appended after the colon.
                        strItem = multLangMng.GetLangStr(EnumLangID.BuildTest_StepStart);
                        strItem += ":";

                        if (!dataItem.m_bModeArgValueSetVar)
                        {
                            // A literal cycle count is appended as ChangeToString returns it, with
                            // no TrimFloatStr and no unit tag.
                            strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                        }
                        else
                        {
                            // A variable-linked count needs an in-range step entry whose control
                            // parameter is variable-typed. If either test fails, the whole cell is
                            // blanked.
                            if (m_stepTCfg.Count > nStepIndex)
                            {
                                if (m_stepTCfg[nStepIndex].boCtlParamValType)
                                {
                                    // A separate string keeps the label and colon in strItem while
                                    // the parameter name is looked up and remapped.
                                    string strNewItem = "";

                                    ///////get param name & val
                                    strNewItem = getParamNameByID(m_stepTCfg[nStepIndex].dwCtlParam);

                                    // The remap is handed strNewItem, the bare parameter name, and
                                    // not the label-prefixed text in strItem.
                                    if (!strNewItem.Equals("") && m_stepTCfg[nStepIndex].dwCtlParam > 0x00010000)
                                    {
                                        m_stepTCfg[nStepIndex].dwCtlParam = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].dwCtlParam, strNewItem);
                                    }
                                    bDrawRedText = false;
                                    if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].dwCtlParam))
                                    {
                                        bDrawRedText = true;
                                    }
                                    else
                                    {
                                        bDrawRedText = false;
                                    }
                                    // The variable name is appended after the label.
                                    strItem += strNewItem;
                                }
                                else
                                {
                                    // The label and colon are dropped too, so column 3 is empty
                                    // rather than showing a bare prefix with nothing after it.
                                    strItem = "";
                                }
                            }
                            else
                            {
                                strItem = "";
                            }
                        }

                        // Column 3 is written for cycle steps whether the count is literal or
                        // variable-linked, and its colour comes from the variable check alone.
                        listItem.SubItems[3].Text = strItem;
                        if (bDrawRedText)
                        {
                            listItem.SubItems[3].ForeColor = Color.Red;
                        }
                        else
                        {
                            listItem.SubItems[3].ForeColor = Color.Black;
                        }
                        bDrawRedText = false;

                        break;
                    // Condition steps place voltage or cycle-end values in column 4. Column 3 is
                    // left untouched.
                    case EnumStepType.stCondition:
                        // Condition steps fill column 4 only for voltage and cycle-end mode units.
                        // Any other unit writes no text, though the colour code below still resets
                        // column 4 to black.
                        if (EnumUnitType.eUnit_Volt == dataItem.modeArg)
                        {
                            strItem = "";
                            // A literal voltage is formatted, trimmed and tagged following
                            // VolUnit, the same way as the mode handling for the grouped step
                            // types.
                            if (!dataItem.m_bModeArgValueSetVar)
                            {
                                if (pChgParamUnit.VolUnit > 0)
                                {
                                    strItem += Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                }
                                else
                                {
                                    strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                                }
                                strItem = Misc.TrimFloatStr(ref strItem);
                                if (pChgParamUnit.VolUnit > 0)
                                {
                                    strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.VolUnit);
                                }
                                else
                                {
                                    strItem += Misc.UnitStrWithTag(dataItem.modeArg);
                                }
                            }
                            else
                            {
                                // A variable-linked voltage uses the same steps as the mode
                                // section: look up the name, remap a reload ID, then run the
                                // variable check for the colour.
                                if (m_stepTCfg.Count > nStepIndex)
                                {
                                    if (m_stepTCfg[nStepIndex].boCtlParamValType)
                                    {
                                        strItem = "";

                                        ///////get param name & val
                                        strItem = getParamNameByID(m_stepTCfg[nStepIndex].dwCtlParam);

                                        if (!strItem.Equals("") && m_stepTCfg[nStepIndex].dwCtlParam > 0x00010000)
                                        {
                                            m_stepTCfg[nStepIndex].dwCtlParam = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].dwCtlParam, strItem);
                                        }
                                        bDrawRedText = false;
                                        if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].dwCtlParam))
                                        {
                                            bDrawRedText = true;
                                        }
                                        else
                                        {
                                            bDrawRedText = false;
                                        }
                                    }
                                    else
                                    {
                                        strItem = "";
                                    }
                                }
                                else
                                {
                                    strItem = "";
                                }
                            }
                            // The text goes to column 4, and strItem is cleared so none of it
                            // reaches the end-condition section after the switch.
                            listItem.SubItems[4].Text = strItem;
                            strItem = "";
                        }
                        else if (EnumUnitType.eUnit_CycleEnd == dataItem.modeArg)
                        {
                            // The prefix is the name of the unit type, followed by a colon.
                            strItem = Misc.EnumUnitTypeToStr(dataItem.modeArg);
                            // After the colon comes either the literal count or the linked
                            // variable's name, chosen by m_bModeArgValueSetVar.
                            strItem += ":";

                            if (!dataItem.m_bModeArgValueSetVar)
                            {
                                // As with the cycle step count, the literal value is appended with
                                // no trimming and no unit tag.
                                strItem += Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                            }
                            else
                            {
                                if (m_stepTCfg.Count > nStepIndex)
                                {
                                    if (m_stepTCfg[nStepIndex].boCtlParamValType)
                                    {
                                        string strNewItem = "";

                                        ///////get param name & val
                                        strNewItem = getParamNameByID(m_stepTCfg[nStepIndex].dwCtlParam);

                                        // The remap runs only when the looked-up name is not empty
                                        // and the ID is above 0x00010000.
                                        if (!strNewItem.Equals("") && m_stepTCfg[nStepIndex].dwCtlParam > 0x00010000)
                                        {
                                            m_stepTCfg[nStepIndex].dwCtlParam = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].dwCtlParam, strNewItem);
                                        }

                                        bDrawRedText = false;
                                        if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].dwCtlParam))
                                        {
                                            bDrawRedText = true;
                                        }
                                        else
                                        {
                                            bDrawRedText = false;
                                        }

                                        strItem += strNewItem;
                                    }
                                    else
                                    {
                                        // A control parameter that is not variable-typed also
                                        // drops the prefix and colon, leaving column 4 empty.
                                        strItem = "";
                                    }
                                }
                                else
                                {
                                    strItem = "";
                                }
                            }
                            // Column 4 is written for cycle-end mode by whichever path built
                            // strItem, empty or not.
                            listItem.SubItems[4].Text = strItem;
                        }

                        // Column 4 is recoloured even when modeArg is neither voltage nor cycle
                        // end.
                        if (bDrawRedText)
                        {
                            // The flag is true only after a failed variable check in the voltage
                            // or cycle-end path, so any other condition step gets black text in
                            // column 4.
                            listItem.SubItems[4].ForeColor = Color.Red;
                        }
                        else
                        {
                            listItem.SubItems[4].ForeColor = Color.Black;
                        }
                        bDrawRedText = false;

                        break;
                    // These step types add nothing to columns 3 and 4 in this layout.
                    case EnumStepType.stStop:
                        // These step types go straight to the end-condition section after the
                        // switch, with no change to columns 3 and 4.
                        break;
                    case EnumStepType.stPause:
                        break;
                    case EnumStepType.stLCCCCV:
                        break;
                    case EnumStepType.stSim:
                        break;
                    case EnumStepType.stPCCCV:
                        break;
                    // stDChgVolt is listed here and not in the shared group above. So it gets no
                    // mode text in columns 3 and 4, even though stChgVolt does.
                    case EnumStepType.stDChgVolt:
                        break;
                }

                // End values are shown only when both end-condition bits are set.
                if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0 && (dataItem.bitMap & bts_single_new.pos_endCondValue) != 0)
                {
                    // Only steps whose jump type is next-step show an end value here. nStepIndex
                    // must be valid at this point, because m_stepTCfg is indexed without a Count
                    // check.
                    if (dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP)
                    {
                        // A condition row also qualifies when the row before it is not an AND
                        // link. So the first condition in an AND chain shows its value, while the
                        // ones that follow it are skipped.
                        if (m_stepTCfg[nStepIndex].btStepType != EnumStepType.stConditionAdd &&
                            m_stepTCfg[nStepIndex].btStepType != EnumStepType.stCondition &&
                            m_stepTCfg[nStepIndex].btStepType != EnumStepType.stPause ||
                            (nStepIndex > 0 && dataItem.dwStepType == EnumStepType.stCondition && m_dataAdv[nStepIndex > 0 ? nStepIndex - 1 : 0].dwJumpType != TagCondActType.ENUM_COND_ACT_AND))
                        {
                            // By C# precedence, the test above reads as (not an AND-condition,
                            // condition or pause step) OR (a condition step past index 0 whose
                            // previous m_dataAdv entry is not an AND jump). Only literal end
                            // values are shown in this layout. A variable-linked end value adds no
                            // text anywhere.
                            if (!dataItem.m_bEndCondValueSetVar)
                            {
                                // Emptied here, although each unit branch below assigns strItem
                                // with "=" and does not append to it.
                                strItem = "";
                                // Current and both rate types share column 5 and the current
                                // display unit.
                                if (dataItem.endCond == EnumUnitType.eUnit_Curr ||
                                    dataItem.endCond == EnumUnitType.eUnit_RateStatic ||
                                    dataItem.endCond == EnumUnitType.eUnit_RateDynamic)
                                {
                                    // Current, static rate and dynamic rate all use CurUnit when
                                    // it is positive. With CurUnit at zero, each keeps its own
                                    // endCond unit for the number and the tag.
                                    if (pChgParamUnit.CurUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.CurUnit);
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                    }
                                    // Trimmed before the tag is added, so only the number part can
                                    // lose trailing zeros.
                                    strItem = Misc.TrimFloatStr(ref strItem);
                                    if (pChgParamUnit.CurUnit > 0)
                                    {
                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.CurUnit);
                                    }
                                    else
                                    {
                                        strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                    }

                                    // A column is filled only while it is empty. The first value
                                    // written into the column wins.
                                    if (listItem.SubItems[5].Text == "")
                                    {
                                        // Because the cell is filled only while empty, text
                                        // already in column 5 from an earlier write to this
                                        // ListViewItem stays, unless the cell was cleared before
                                        // this call.
                                        listItem.SubItems[5].Text = strItem;
                                    }
                                }
                                else if (dataItem.endCond == EnumUnitType.eUnit_Volt)
                                {
                                    // Voltage end values use VolUnit and go to column 6. Column 5
                                    // is left for current and rate values.
                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                    }
                                    strItem = Misc.TrimFloatStr(ref strItem);

                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.VolUnit);
                                    }
                                    else
                                    {
                                        strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                    }

                                    // Column 6 follows the same rule: only an empty cell takes the
                                    // new voltage end value.
                                    if (listItem.SubItems[6].Text == "")
                                    {
                                        listItem.SubItems[6].Text = strItem;
                                    }
                                }
                                else if (dataItem.endCond == EnumUnitType.eUnit_Time)
                                {
                                    // Time is always formatted as hours, minutes, seconds and
                                    // milliseconds, whatever the user's unit settings.
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, EnumUnitType.eUnit_Time_HMSMillS);
                                    // Time end values skip TrimFloatStr and get no unit tag. The
                                    // formatted time string goes to column 7 only if that cell is
                                    // empty.
                                    if (listItem.SubItems[7].Text == "")
                                    {
                                        listItem.SubItems[7].Text = strItem;
                                    }
                                }
                                else if (EnumUnitType.eUnit_Cap == dataItem.endCond)
                                {
                                    // Capacity end values follow CapUnit and go to column 8, again
                                    // only into an empty cell.
                                    if (pChgParamUnit.CapUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.CapUnit);
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                    }
                                    strItem = Misc.TrimFloatStr(ref strItem);
                                    if (pChgParamUnit.CapUnit > 0)
                                    {
                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.CapUnit);
                                    }
                                    else
                                    {
                                        strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                    }

                                    // End-condition units other than the six tested in this chain,
                                    // such as power, resistance or energy, write no column in this
                                    // layout.
                                    if (listItem.SubItems[8].Text == "")
                                    {
                                        listItem.SubItems[8].Text = strItem;
                                    }
                                }
                            }
                        }
                    }
                }

                // parameter
                strItem = "";
                // Condition, cycle and pause steps have no protection limits. Their columns are
                // left as they are.
                if (m_stepTCfg.Count > nStepIndex && m_stepTCfg[nStepIndex].btStepType != EnumStepType.stConditionAdd &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stCondition &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stCycle &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stPause)
                {
                    // tmpstepT1 receives the element itself, so the dw* IDs reset below change
                    // m_stepTCfg in place. This holds only if StepInfoT is a class.
                    StepInfoT tmpstepT1 = m_stepTCfg[nStepIndex];

                    //current upper limit (Upper parameters)
                    if (!tmpstepT1.boPrtCurrUpperType && tmpstepT1.dPrtCurrUpperValue != fDefaultValue)
                    {
                        // A literal limit zeroes the dwPrtCurrUpper ID, so the step holds the
                        // value with no parameter link.
                        tmpstepT1.dwPrtCurrUpper = 0;
                        if (pChgParamUnit.CurUnit > 0)
                        {
                            // Protection columns use the form "value(unit)", with
                            // EnumUnitTypeToUnitStr inside parentheses, not the UnitStrWithTag
                            // form used in columns 3 to 8.
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrUpperValue, (EnumUnitType)pChgParamUnit.CurUnit);
                            strItem = Misc.TrimFloatStr(ref strItem);
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CurUnit) + ")";
                        }
                        else
                        {
                            // With CurUnit at zero, the limit is formatted as eUnit_Curr directly.
                            // No unit is read from the step.
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                            strItem = Misc.TrimFloatStr(ref strItem);
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr) + ")";
                        }
                        // This layout puts the upper current limit in NEW_COL_SET_VALUE, a column
                        // the compact layout uses for the call, SMB or bus action.
                        listItem.SubItems[NEW_COL_SET_VALUE].Text = strItem;
                    }
                    else if (!tmpstepT1.boPrtCurrUpperType && tmpstepT1.dPrtCurrUpperValue == fDefaultValue)
                    {
                        // fDefaultValue marks an unset limit. In an editable view, the default for
                        // the step's family is copied into the step, so the next refresh finds a
                        // set value and takes the branch above.
                        strItem = "";
                        // Read-only views never write defaults into the step.
                        if (!mainForm.m_bReadOnly)
                        {
                            // Families are tested in the order charge, discharge, rest. A step
                            // type that matches none of them keeps its unset value, and the column
                            // keeps its old text.
                            if (Misc.IsChgStep(tmpstepT1.btStepType))
                            {
                                // A default whose absolute value is not above fDefPrmVal counts as
                                // absent. Nothing is assigned, and the cell is left as it was.
                                if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCurrUpper = 0;
                                    // The default is stored before formatting, so the text shown
                                    // and the stored value come from the same number.
                                    tmpstepT1.dPrtCurrUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCurrUpper;
                                    if (pChgParamUnit.CurUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrUpperValue, (EnumUnitType)pChgParamUnit.CurUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CurUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_SET_VALUE].Text = strItem;
                                }
                            }
                            else if (Misc.IsDChgStep(tmpstepT1.btStepType))
                            {
                                // Discharge steps take their current upper default from
                                // m_sDCPrmPrt. Otherwise this branch works exactly like the charge
                                // branch.
                                if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCurrUpper = 0;
                                    tmpstepT1.dPrtCurrUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCurrUpper;
                                    if (pChgParamUnit.CurUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrUpperValue, (EnumUnitType)pChgParamUnit.CurUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CurUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_SET_VALUE].Text = strItem;
                                }
                            }
                            else if (tmpstepT1.btStepType == EnumStepType.stRest)
                            {
                                // Rest steps take their default from m_sRestPrmPrt, again only
                                // when it is above the fDefPrmVal threshold.
                                if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCurrUpper = 0;
                                    tmpstepT1.dPrtCurrUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCurrUpper;
                                    if (pChgParamUnit.CurUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrUpperValue, (EnumUnitType)pChgParamUnit.CurUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CurUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_SET_VALUE].Text = strItem;
                                }
                            }
                        }
                    }
                    //current lower limit (Down parameters)
                    if (!tmpstepT1.boPrtCurrLowerType && tmpstepT1.dPrtCurrLowerValue != fDefaultValue)
                    {
                        // The lower current limit follows the same three-way pattern. A set value
                        // is shown, an unset one may take a default, and when boPrtCurrLowerType
                        // is true neither branch runs and the cell keeps its text.
                        tmpstepT1.dwPrtCurrLower = 0;
                        if (pChgParamUnit.CurUnit > 0)
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrLowerValue, (EnumUnitType)pChgParamUnit.CurUnit);
                            strItem = Misc.TrimFloatStr(ref strItem);
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CurUnit) + ")";
                        }
                        else
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                            strItem = Misc.TrimFloatStr(ref strItem);
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr) + ")";
                        }
                        // The lower current limit shares NEW_COL_INIT_STEP in this layout.
                        listItem.SubItems[NEW_COL_INIT_STEP].Text = strItem;
                    }
                    else if (!tmpstepT1.boPrtCurrLowerType && tmpstepT1.dPrtCurrLowerValue == fDefaultValue)
                    {
                        strItem = "";
                        if (!mainForm.m_bReadOnly)
                        {
                            if (Misc.IsChgStep(tmpstepT1.btStepType))
                            {
                                // The charge default for the lower current limit comes from
                                // m_sCCPrmPrt.dCurrLower, tested against the same fDefPrmVal
                                // threshold.
                                if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCurrLower = 0;
                                    tmpstepT1.dPrtCurrLowerValue = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;
                                    if (pChgParamUnit.CurUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrLowerValue, (EnumUnitType)pChgParamUnit.CurUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CurUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_INIT_STEP].Text = strItem;
                                }
                            }
                            else if (Misc.IsDChgStep(tmpstepT1.btStepType))
                            {
                                // The discharge default is applied the same way, using the
                                // m_sDCPrmPrt values.
                                if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCurrLower = 0;
                                    tmpstepT1.dPrtCurrLowerValue = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;
                                    if (pChgParamUnit.CurUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrLowerValue, (EnumUnitType)pChgParamUnit.CurUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CurUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_INIT_STEP].Text = strItem;
                                }
                            }
                            else if (tmpstepT1.btStepType == EnumStepType.stRest)
                            {
                                if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCurrLower = 0;
                                    tmpstepT1.dPrtCurrLowerValue = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;
                                    if (pChgParamUnit.CurUnit > 0)
                                    {
                                        // This branch formats the rest default directly. It holds
                                        // the same value as dPrtCurrLowerValue after the
                                        // assignment above.
                                        strItem = Misc.ChangeToString(m_defPrmPrt.m_sRestPrmPrt.dCurrLower, (EnumUnitType)pChgParamUnit.CurUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CurUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_INIT_STEP].Text = strItem;
                                }
                            }
                        }
                    }
                    //voltage upper limit
                    if (!tmpstepT1.boPrtVoltUpperType && tmpstepT1.dPrtVoltUpperValue != fDefaultValue)
                    {
                        // Set upper voltage limits follow VolUnit. They fall back to eUnit_Volt
                        // when no voltage display unit is chosen.
                        tmpstepT1.dwPrtVoltUpper = 0;
                        if (pChgParamUnit.VolUnit > 0)
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltUpperValue, (EnumUnitType)pChgParamUnit.VolUnit);
                            strItem = Misc.TrimFloatStr(ref strItem);
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                        }
                        else
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                            strItem = Misc.TrimFloatStr(ref strItem);
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                        }
                        // The upper voltage limit is shown in NEW_COL_OPTION in this layout.
                        listItem.SubItems[NEW_COL_OPTION].Text = strItem;
                    }
                    else if (!tmpstepT1.boPrtVoltUpperType && tmpstepT1.dPrtVoltUpperValue == fDefaultValue)
                    {
                        strItem = "";
                        if (!mainForm.m_bReadOnly)
                        {
                            if (Misc.IsChgStep(tmpstepT1.btStepType))
                            {
                                // The voltage upper default follows the same order (charge,
                                // discharge, rest) and the same fDefPrmVal threshold as the
                                // current defaults.
                                if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtVoltUpper = 0;
                                    tmpstepT1.dPrtVoltUpperValue = m_defPrmPrt.m_sCCPrmPrt.dVoltUpper;
                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltUpperValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_OPTION].Text = strItem;
                                }
                            }
                            else if (Misc.IsDChgStep(tmpstepT1.btStepType))
                            {
                                if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtVoltUpper = 0;
                                    tmpstepT1.dPrtVoltUpperValue = m_defPrmPrt.m_sDCPrmPrt.dVoltUpper;
                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltUpperValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_OPTION].Text = strItem;
                                }
                            }
                            else if (tmpstepT1.btStepType == EnumStepType.stRest)
                            {
                                if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtVoltUpper = 0;
                                    tmpstepT1.dPrtVoltUpperValue = m_defPrmPrt.m_sRestPrmPrt.dVoltUpper;
                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltUpperValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_OPTION].Text = strItem;
                                }
                            }
                        }
                    }
                    //voltage lower limit
                    if (!tmpstepT1.boPrtVoltLowerType && tmpstepT1.dPrtVoltLowerValue != fDefaultValue)
                    {
                        // A literal lower voltage limit zeroes dwPrtVoltLower before it is
                        // formatted into NEW_COL_REC_PARAM.
                        tmpstepT1.dwPrtVoltLower = 0;
                        if (pChgParamUnit.VolUnit > 0)
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltLowerValue, (EnumUnitType)pChgParamUnit.VolUnit);
                            strItem = Misc.TrimFloatStr(ref strItem);
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                        }
                        else
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                            strItem = Misc.TrimFloatStr(ref strItem);
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                        }
                        // The lower voltage limit shares NEW_COL_REC_PARAM.
                        listItem.SubItems[NEW_COL_REC_PARAM].Text = strItem;
                    }
                    else if (!tmpstepT1.boPrtVoltLowerType && tmpstepT1.dPrtVoltLowerValue == fDefaultValue)
                    {
                        strItem = "";
                        if (!mainForm.m_bReadOnly)
                        {
                            if (Misc.IsChgStep(tmpstepT1.btStepType))
                            {
                                // The charge default for the lower voltage limit is stored and
                                // shown only when its magnitude passes fDefPrmVal.
                                if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtVoltLower = 0;
                                    tmpstepT1.dPrtVoltLowerValue = m_defPrmPrt.m_sCCPrmPrt.dVoltLower;
                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltLowerValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_REC_PARAM].Text = strItem;
                                }
                            }
                            else if (Misc.IsDChgStep(tmpstepT1.btStepType))
                            {
                                if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtVoltLower = 0;
                                    tmpstepT1.dPrtVoltLowerValue = m_defPrmPrt.m_sDCPrmPrt.dVoltLower;
                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltLowerValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_REC_PARAM].Text = strItem;
                                }
                            }
                            else if (tmpstepT1.btStepType == EnumStepType.stRest)
                            {
                                if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtVoltLower = 0;
                                    tmpstepT1.dPrtVoltLowerValue = m_defPrmPrt.m_sRestPrmPrt.dVoltLower;
                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltLowerValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                                    }
                                    else
                                    {
                                        strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                        strItem = Misc.TrimFloatStr(ref strItem);
                                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                                    }
                                    listItem.SubItems[NEW_COL_REC_PARAM].Text = strItem;
                                }
                            }
                        }
                    }
                    //capacity ceiling
                    strItem = "";
                    // With no capacity unit chosen, the suffix falls back to "(mAh)".
                    string strEndUnit = "";
                    // The capacity suffix is chosen once here. The set-value branch and every
                    // default branch below share it.
                    if (pChgParamUnit.CapUnit > 0)
                    {
                        strEndUnit = "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.CapUnit) + ")";
                    }
                    else
                    {
                        strEndUnit = "(mAh)";
                    }

                    if (!tmpstepT1.boPrtCapUpperType && tmpstepT1.dPrtCapUpperValue != fDefaultValue)
                    {
                        // dwPrtCapUpper is zeroed, so a literal capacity limit carries no
                        // parameter link.
                        tmpstepT1.dwPrtCapUpper = 0;
                        // The stored capacity is divided by 3600 to give the base display value.
                        // Unit 1282 divides by a further 1000, and unit 1280 multiplies by 3600
                        // again, which gives back the raw value. For example, 36000 stored becomes
                        // 10 at the base, 0.01 for 1282, and 36000 for 1280.
                        float fPrtCapUp = ((float)tmpstepT1.dPrtCapUpperValue) * 1f / 3600f;
                        // Only two CapUnit values change the scale. Any other positive CapUnit
                        // keeps the value as it is after division by 3600, while the suffix still
                        // names that unit.
                        if (pChgParamUnit.CapUnit > 0)
                        {
                            if (1282 == pChgParamUnit.CapUnit)
                            {
                                fPrtCapUp /= 1000f;
                            }
                            else if (1280 == pChgParamUnit.CapUnit)
                            {
                                fPrtCapUp *= 3600f;
                            }
                        }

                        // This starting pattern is replaced in every branch of the chain below. It
                        // serves only as an initial value.
                        string endCondDecsMsg = "0.000";
                        // Precision shrinks as the value grows: 3 decimals below 10, 2 below 999,
                        // and 1 from 999 up. The width of the shown text stays close to constant.
                        if (fPrtCapUp < 10)
                        {
                            endCondDecsMsg = "0.000";
                        }
                        else if (fPrtCapUp < 999)
                        {
                            // Worked cases before trimming: 9.5 gives "9.500", exactly 10 gives
                            // "10.00", 998.25 gives "998.25", and 999 gives "999.0". Negative
                            // values are below 10, so they take three decimals.
                            endCondDecsMsg = "0.00";
                        }
                        else
                        {
                            endCondDecsMsg = "0.0";
                        }
                        // The inner Format builds a pattern such as "{0:0.00}". The outer Format
                        // then applies it to the value.
                        strItem = string.Format(string.Format("{{0:{0}}}", endCondDecsMsg), fPrtCapUp);

                        // Trimming runs on the formatted number before the suffix is added, so the
                        // unit text in parentheses is not affected.
                        strItem = Misc.TrimFloatStr(ref strItem);

                        strItem += strEndUnit;
                        // The capacity upper limit has its own column, NEW_COL_PRT_CAPUP.
                        listItem.SubItems[NEW_COL_PRT_CAPUP].Text = strItem;
                    }
                    else if (!tmpstepT1.boPrtCapUpperType && tmpstepT1.dPrtCapUpperValue == fDefaultValue)
                    {
                        strItem = "";
                        if (!mainForm.m_bReadOnly)
                        {
                            // For an unset capacity limit in an editable view, the charge,
                            // discharge or rest default is stored, then scaled and formatted
                            // exactly like a set value.
                            if (Misc.IsChgStep(tmpstepT1.btStepType))
                            {
                                if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCapUpper = 0;
                                    tmpstepT1.dPrtCapUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCapUpper;
                                    // The scaling is read back from the value just stored, so the
                                    // shown text matches what the step now holds.
                                    float fPrtCapUp = ((float)tmpstepT1.dPrtCapUpperValue) * 1f / 3600f;
                                    if (pChgParamUnit.CapUnit > 0)
                                    {
                                        if (1282 == pChgParamUnit.CapUnit)
                                        {
                                            fPrtCapUp /= 1000f;
                                        }
                                        else if (1280 == pChgParamUnit.CapUnit)
                                        {
                                            fPrtCapUp *= 3600f;
                                        }
                                    }

                                    string endCondDecsMsg = "0.000";
                                    if (fPrtCapUp < 10)
                                    {
                                        endCondDecsMsg = "0.000";
                                    }
                                    else if (fPrtCapUp < 999)
                                    {
                                        endCondDecsMsg = "0.00";
                                    }
                                    else
                                    {
                                        endCondDecsMsg = "0.0";
                                    }
                                    strItem = string.Format(string.Format("{{0:{0}}}", endCondDecsMsg), fPrtCapUp);
                                    strItem = Misc.TrimFloatStr(ref strItem);

                                    strItem += strEndUnit;
                                    listItem.SubItems[NEW_COL_PRT_CAPUP].Text = strItem;
                                }
                            }
                            else if (Misc.IsDChgStep(tmpstepT1.btStepType))
                            {
                                if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCapUpper = 0;
                                    tmpstepT1.dPrtCapUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCapUpper;
                                    float fPrtCapUp = ((float)tmpstepT1.dPrtCapUpperValue) * 1f / 3600f;
                                    if (pChgParamUnit.CapUnit > 0)
                                    {
                                        if (1282 == pChgParamUnit.CapUnit)
                                        {
                                            fPrtCapUp /= 1000f;
                                        }
                                        else if (1280 == pChgParamUnit.CapUnit)
                                        {
                                            fPrtCapUp *= 3600f;
                                        }
                                    }

                                    string endCondDecsMsg = "0.000";
                                    if (fPrtCapUp < 10)
                                    {
                                        endCondDecsMsg = "0.000";
                                    }
                                    else if (fPrtCapUp < 999)
                                    {
                                        endCondDecsMsg = "0.00";
                                    }
                                    else
                                    {
                                        endCondDecsMsg = "0.0";
                                    }
                                    strItem = string.Format(string.Format("{{0:{0}}}", endCondDecsMsg), fPrtCapUp);
                                    strItem = Misc.TrimFloatStr(ref strItem);

                                    strItem += strEndUnit;
                                    listItem.SubItems[NEW_COL_PRT_CAPUP].Text = strItem;
                                }

                            }
                            else if (tmpstepT1.btStepType == EnumStepType.stRest)
                            {
                                if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal)
                                {
                                    tmpstepT1.dwPrtCapUpper = 0;
                                    tmpstepT1.dPrtCapUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCapUpper;
                                    // This string is overwritten a few lines later by the
                                    // formatted value.
                                    strItem = Misc.ChangeToString(tmpstepT1.dPrtCapUpperValue, EnumUnitType.eUnit_Cap);
                                    float fPrtCapUp = ((float)tmpstepT1.dPrtCapUpperValue) * 1f / 3600f;
                                    if (pChgParamUnit.CapUnit > 0)
                                    {
                                        if (1282 == pChgParamUnit.CapUnit)
                                        {
                                            fPrtCapUp /= 1000f;
                                        }
                                        else if (1280 == pChgParamUnit.CapUnit)
                                        {
                                            fPrtCapUp *= 3600f;
                                        }
                                    }

                                    string endCondDecsMsg = "0.000";
                                    if (fPrtCapUp < 10)
                                    {
                                        endCondDecsMsg = "0.000";
                                    }
                                    else if (fPrtCapUp < 999)
                                    {
                                        endCondDecsMsg = "0.00";
                                    }
                                    else
                                    {
                                        endCondDecsMsg = "0.0";
                                    }
                                    strItem = string.Format(string.Format("{{0:{0}}}", endCondDecsMsg), fPrtCapUp);
                                    strItem = Misc.TrimFloatStr(ref strItem);

                                    strItem += strEndUnit;
                                    listItem.SubItems[NEW_COL_PRT_CAPUP].Text = strItem;
                                }
                            }
                        }
                    }

                    // Energy limit
                    strItem = "";
                    // Cleared so that the capacity suffix is not reused for the energy limit.
                    strEndUnit = "";

                    // With no energy unit chosen, the suffix falls back to "(mWh)".
                    if (pChgParamUnit.EngUnit > 0)
                    {
                        strEndUnit = "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.EngUnit) + ")";
                    }
                    else
                    {
                        strEndUnit = "(mWh)";
                    }

                    // Energy limits have no default fill. A set value is formatted and shown, and
                    // an unset one only zeroes the ID.
                    if (!tmpstepT1.boPrtEngUpperType && tmpstepT1.dPrtEngUpperValue != fDefaultValue)
                    {
                        tmpstepT1.dwPrtEngUpper = 0;
                        // Energy uses the same scaling as capacity. Units 1538 and 1536 play the
                        // roles that 1282 and 1280 play there, so 7200 stored shows as 2, or
                        // 0.002, or 7200.
                        float fPrtEngUp = ((float)tmpstepT1.dPrtEngUpperValue) * 1f / 3600f;
                        // Only 1538 and 1536 change the energy scale. Other positive EngUnit
                        // values keep the value as it is after division by 3600.
                        if (pChgParamUnit.EngUnit > 0)
                        {
                            if (1538 == pChgParamUnit.EngUnit)
                            {
                                fPrtEngUp /= 1000f;
                            }
                            else if (1536 == pChgParamUnit.EngUnit)
                            {
                                fPrtEngUp *= 3600f;
                            }
                        }

                        string endCondDecsMsg = "0.000";
                        // The decimal rule is the same as for capacity. For example, 7200 stored
                        // gives 2, which formats as "2.000" before TrimFloatStr runs.
                        if (fPrtEngUp < 10)
                        {
                            endCondDecsMsg = "0.000";
                        }
                        else if (fPrtEngUp < 999)
                        {
                            endCondDecsMsg = "0.00";
                        }
                        else
                        {
                            endCondDecsMsg = "0.0";
                        }
                        strItem = string.Format(string.Format("{{0:{0}}}", endCondDecsMsg), fPrtEngUp);
                        strItem = Misc.TrimFloatStr(ref strItem);
                        strItem += strEndUnit;
                        // The energy text goes to NEW_COL_PRT_ENGUP with its suffix, either
                        // "(mWh)" or the chosen unit in parentheses.
                        listItem.SubItems[NEW_COL_PRT_ENGUP].Text = strItem;
                    }
                    else if (!tmpstepT1.boPrtEngUpperType && tmpstepT1.dPrtEngUpperValue == fDefaultValue)
                    {
                        // An unset energy limit only clears the ID. The column keeps whatever text
                        // it already had.
                        strItem = "";
                        tmpstepT1.dwPrtEngUpper = 0;
                    }

                    //individual cell voltage difference upper limit 
                    strItem = "";

                    // The cell voltage difference limit has no default fill and no variable
                    // branch. Only a set literal value changes the step or the cell.
                    if (!tmpstepT1.boPrtVoltInspectType && tmpstepT1.dPrtVoltInspectValue != fDefaultValue)
                    {
                        tmpstepT1.dwPrtVoltInspect = 0;

                        // The number follows VolUnit, and the suffix below uses the same test, so
                        // number and unit agree.
                        if (pChgParamUnit.VolUnit > 0)
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltInspectValue, (EnumUnitType)pChgParamUnit.VolUnit);
                        }
                        else
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtVoltInspectValue, EnumUnitType.eUnit_Volt);
                        }
                        strItem = Misc.TrimFloatStr(ref strItem);
                        if (pChgParamUnit.VolUnit > 0)
                        {
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                        }
                        else
                        {
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                        }
                        // Column 16 is written only when a value is set. An unset value leaves the
                        // old text in place.
                        listItem.SubItems[16].Text = strItem;
                    }

                    //unit cell upper voltage limit/ Min.ionization voltage
                    if (!tmpstepT1.boPrtSingleVoltUpperType && tmpstepT1.dPrtSingleVoltUpperValue != fDefaultValue)
                    {
                        // The single-cell upper voltage limit has three outcomes. A set value is
                        // formatted, an unset value clears both the ID and the column, and a
                        // variable link shows the parameter name.
                        tmpstepT1.dwPrtSingleVoltUpper = 0;

                        if (pChgParamUnit.VolUnit > 0)
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtSingleVoltUpperValue, (EnumUnitType)pChgParamUnit.VolUnit);
                        }
                        else
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtSingleVoltUpperValue, EnumUnitType.eUnit_Volt);
                        }
                        strItem = Misc.TrimFloatStr(ref strItem);
                        if (pChgParamUnit.VolUnit > 0)
                        {
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                        }
                        else
                        {
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                        }
                        listItem.SubItems[NEW_COL_PRT_AUXVOLTUP].Text = strItem;
                    }
                    else if (!tmpstepT1.boPrtSingleVoltUpperType && tmpstepT1.dPrtSingleVoltUpperValue == fDefaultValue)
                    {
                        // Unlike the current and voltage limits above, an unset single-cell limit
                        // empties its column.
                        strItem = "";
                        tmpstepT1.dwPrtSingleVoltUpper = 0;
                        listItem.SubItems[NEW_COL_PRT_AUXVOLTUP].Text = strItem;
                    }
                    else
                    {
                        // This branch runs only when boPrtSingleVoltUpperType is true. The cell
                        // shows the linked parameter's name and is not coloured red, even if the
                        // ID fails the variable check.
                        strItem = "";
                        /////////get equip name & param name & param val
                        strItem = getParamNameByID(tmpstepT1.dwPrtSingleVoltUpper);

                        // The remapped ID is written into tmpstepT1 in the same way as the other
                        // reload remaps.
                        if (!strItem.Equals("") && tmpstepT1.dwPrtSingleVoltUpper > 0x00010000)
                        {
                            tmpstepT1.dwPrtSingleVoltUpper = gGetParamNameIDByReloadID(tmpstepT1.dwPrtSingleVoltUpper, strItem);
                        }
                        listItem.SubItems[NEW_COL_PRT_AUXVOLTUP].Text = strItem;
                    }

                    // single cell lower voltage limit / Maximum lonization
                    if (!tmpstepT1.boPrtSingleVoltLowerType && tmpstepT1.dPrtSingleVoltLowerValue != fDefaultValue)
                    {
                        // The single-cell lower limit mirrors the upper one field for field and
                        // writes to NEW_COL_PRT_AUXVOLTLW.
                        tmpstepT1.dwPrtSingleVoltLower = 0;

                        if (pChgParamUnit.VolUnit > 0)
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtSingleVoltLowerValue, (EnumUnitType)pChgParamUnit.VolUnit);
                        }
                        else
                        {
                            strItem = Misc.ChangeToString(tmpstepT1.dPrtSingleVoltLowerValue, EnumUnitType.eUnit_Volt);
                        }
                        strItem = Misc.TrimFloatStr(ref strItem);
                        if (pChgParamUnit.VolUnit > 0)
                        {
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr((EnumUnitType)pChgParamUnit.VolUnit) + ")";
                        }
                        else
                        {
                            strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt) + ")";
                        }
                        listItem.SubItems[NEW_COL_PRT_AUXVOLTLW].Text = strItem;
                    }
                    else if (!tmpstepT1.boPrtSingleVoltLowerType && tmpstepT1.dPrtSingleVoltLowerValue == fDefaultValue)
                    {
                        strItem = "";
                        tmpstepT1.dwPrtSingleVoltLower = 0;
                        listItem.SubItems[NEW_COL_PRT_AUXVOLTLW].Text = strItem;
                    }
                    else
                    {
                        // A variable-linked lower limit shows its parameter name, remapped when
                        // its ID is above 0x00010000, with no colour check.
                        strItem = "";

                        ///////get equip name & param name & param val
                        strItem = getParamNameByID(tmpstepT1.dwPrtSingleVoltLower);

                        if (!strItem.Equals("") && tmpstepT1.dwPrtSingleVoltLower > 0x00010000)
                        {
                            tmpstepT1.dwPrtSingleVoltLower = gGetParamNameIDByReloadID(tmpstepT1.dwPrtSingleVoltLower, strItem);
                        }

                        listItem.SubItems[NEW_COL_PRT_AUXVOLTLW].Text = strItem;
                    }

                    //temperature upper limit
                    if (!tmpstepT1.boPrtTemptureUpperType && tmpstepT1.dPrtTemptureUpperValue != fDefaultValue)
                    {
                        // Temperature uses eUnit_Tempture directly. It has no user display unit
                        // setting.
                        tmpstepT1.dwPrtTemptureUpper = 0;

                        strItem = Misc.ChangeToString(tmpstepT1.dPrtTemptureUpperValue, EnumUnitType.eUnit_Tempture);
                        strItem = Misc.TrimFloatStr(ref strItem);
                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture) + ")";
                    }
                    else if (!tmpstepT1.boPrtTemptureUpperType && tmpstepT1.dPrtTemptureUpperValue == fDefaultValue)
                    {
                        // An unset temperature limit zeroes its ID and leaves strItem empty, so
                        // the shared write below clears the column.
                        strItem = "";
                        tmpstepT1.dwPrtTemptureUpper = 0;
                    }
                    else
                    {
                        // A linked temperature limit shows the parameter name. It is not coloured
                        // red.
                        strItem = "";

                        ///////get equip name & param name & param val
                        strItem = getParamNameByID(tmpstepT1.dwPrtTemptureUpper);

                        if (!strItem.Equals("") && tmpstepT1.dwPrtTemptureUpper > 0x00010000)
                        {
                            tmpstepT1.dwPrtTemptureUpper = gGetParamNameIDByReloadID(tmpstepT1.dwPrtTemptureUpper, strItem);
                        }
                    }

                    // The temperature upper column is written after all three branches, so an
                    // unset limit clears it.
                    listItem.SubItems[NEW_COL_PRT_AUXTEMPUP].Text = strItem;
                    // The lower temperature limit follows the same three branches, and its column
                    // is written once after them.
                    if (!tmpstepT1.boPrtTemptureLowerType && tmpstepT1.dPrtTemptureLowerValue != fDefaultValue)
                    {
                        tmpstepT1.dwPrtTemptureLower = 0;

                        strItem = Misc.ChangeToString(tmpstepT1.dPrtTemptureLowerValue, EnumUnitType.eUnit_Tempture);
                        strItem = Misc.TrimFloatStr(ref strItem);
                        strItem = strItem + "(" + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture) + ")";
                    }
                    else if (!tmpstepT1.boPrtTemptureLowerType && tmpstepT1.dPrtTemptureLowerValue == fDefaultValue)
                    {
                        strItem = "";
                        tmpstepT1.dwPrtTemptureLower = 0;
                    }
                    else
                    {
                        strItem = "";

                        ///////get equip name & param name & param val
                        strItem = getParamNameByID(tmpstepT1.dwPrtTemptureLower);

                        if (!strItem.Equals("") && tmpstepT1.dwPrtTemptureLower > 0x00010000)
                        {
                            tmpstepT1.dwPrtTemptureLower = gGetParamNameIDByReloadID(tmpstepT1.dwPrtTemptureLower, strItem);
                        }
                    }

                    // As with the upper limit, an unset lower temperature clears
                    // NEW_COL_PRT_AUXTEMPLW.
                    listItem.SubItems[NEW_COL_PRT_AUXTEMPLW].Text = strItem;

                    strItem = "";
                    // The voltage-difference column is filled only when that protection is
                    // enabled. Otherwise it is cleared.
                    if (tmpstepT1.mProfPrtParam.bTelletia_PrtVolProtect)
                    {
                        // GetStepPrtDiffParam is passed the column index, so one helper builds the
                        // text for both NEW_COL_PRT_VOLTDIFF and column 22.
                        strItem = GetStepPrtDiffParam(NEW_COL_PRT_VOLTDIFF, tmpstepT1);
                    }
                    listItem.SubItems[NEW_COL_PRT_VOLTDIFF].Text = strItem;

                    strItem = "";
                    if (tmpstepT1.mProfPrtParam.bTelletia_CCPrtCurProtect)
                    {
                        // Column 22 takes the current protection text only when the CC flag is on.
                        strItem = GetStepPrtDiffParam(22, tmpstepT1);
                    }
                    // Column 22 is emptied whenever the CC current protection flag is off.
                    listItem.SubItems[22].Text = strItem;
                }

                strItem = "";
                // The step-type exclusions match the protection block, so condition, cycle and
                // pause rows keep their old column 9 text in this layout.
                if (m_stepTCfg.Count > nStepIndex && m_stepTCfg[nStepIndex].btStepType != EnumStepType.stConditionAdd &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stCondition &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stCycle &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stPause)
                {
                    // In this layout the record parameters go to column 9.
                    strItem = GetStepRecordParam(m_stepTCfg[nStepIndex]);
                    // Column 9 gets the record parameters here, while the compact layout uses it
                    // for the jump.
                    listItem.SubItems[9].Text = strItem;
                    listItem.SubItems[9].ForeColor = Color.Black;
                }

                //step other access parameter
                if (m_stepTCfg.Count > nStepIndex && m_dataAdvSimple.Count > 2 * m_stepTCfg[nStepIndex].dwStepID - 1 && m_stepTCfg[nStepIndex].btStepType != EnumStepType.stConditionAdd &&
                        m_stepTCfg[nStepIndex].btStepType != EnumStepType.stCondition)
                {
                    // m_dataAdvSimple holds two entries per step ID. The Count test above makes
                    // sure index 2·ID−1 exists before index 2·ID−2 is read. For dwStepID 3, Count
                    // must be above 5, and index 4 is read.
                    ITEM_VALUE_SIMPLE_STEP tmpSimStep = m_dataAdvSimple[2 * m_stepTCfg[nStepIndex].dwStepID - 2];

                    // The helper gets both the simple-step entry and the step entry.
                    strItem = GetSimpleStepOtherParam(tmpSimStep, m_stepTCfg[nStepIndex]);

                    // Unlike the protection block, cycle and pause steps are not excluded here.
                    // Only condition rows skip this column.
                    listItem.SubItems[NEW_COL_OTHER_PARAM].Text = strItem;
                    listItem.SubItems[NEW_COL_OTHER_PARAM].ForeColor = Color.Black;
                }

            }
            else
            {
                //set up parameters
                if ((dataItem.bitMap & bts_single_new.pos_modePara) != 0 && (dataItem.bitMap & bts_single_new.pos_modeParaValue) != 0)
                {
                    // Compact layout: the setpoint goes to column 4, using the user's unit where
                    // one is set. No unit tag is added here.
                    if (!dataItem.m_bModeArgValueSetVar)
                    {
                        // No unit tag is added in the compact layout, so column 4 shows only the
                        // number, in the user's unit where one is chosen.
                        if (EnumUnitType.eUnit_Curr == dataItem.modeArg)
                        {
                            if (pChgParamUnit.CurUnit > 0)
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.CurUnit);
                            }
                            else
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                            }
                        }
                        else if (EnumUnitType.eUnit_Volt == dataItem.modeArg)
                        {
                            if (pChgParamUnit.VolUnit > 0)
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.VolUnit);
                            }
                            else
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                            }
                        }
                        else if (EnumUnitType.eUnit_Cap == dataItem.modeArg)
                        {
                            if (pChgParamUnit.CapUnit > 0)
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.CapUnit);
                            }
                            else
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                            }
                        }
                        else if (EnumUnitType.eUnit_Power == dataItem.modeArg)
                        {
                            if (pChgParamUnit.PowerUnit > 0)
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.PowerUnit);
                            }
                            else
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                            }
                        }
                        else if (EnumUnitType.eUnit_IR == dataItem.modeArg)
                        {
                            if (pChgParamUnit.IRUnit > 0)
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, (EnumUnitType)pChgParamUnit.IRUnit);
                            }
                            else
                            {
                                strItem = Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                            }
                        }
                        else
                        {
                            // Unit types without a user setting keep their own unit.
                            strItem = Misc.ChangeToString(dataItem.modeArgValue, dataItem.modeArg);
                        }
                        // Every literal mode value is trimmed, including units that have no user
                        // setting.
                        strItem = Misc.TrimFloatStr(ref strItem);
                    }
                    else
                    {
                        // The variable name lookup matches the wide layout's mode handling: range
                        // check, type check, remap, then colour check.
                        if (m_stepTCfg.Count > nStepIndex)
                        {
                            if (m_stepTCfg[nStepIndex].boCtlParamValType)
                            {
                                strItem = "";

                                //Get equipment/parameters/parameter value

                                strItem = getParamNameByID(m_stepTCfg[nStepIndex].dwCtlParam);

                                if (!strItem.Equals("") && m_stepTCfg[nStepIndex].dwCtlParam > 0x00010000)
                                {
                                    // The new ID from the remap is stored in the step entry.
                                    // dataItem is not updated here.
                                    m_stepTCfg[nStepIndex].dwCtlParam = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].dwCtlParam, strItem);
                                }
                                bDrawRedText = false;
                                if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].dwCtlParam))
                                {
                                    bDrawRedText = true;
                                }
                                else
                                {
                                    bDrawRedText = false;
                                }
                            }
                            else
                            {
                                strItem = "";
                            }
                        }
                        else
                        {
                            strItem = "";
                        }
                    }
                }
                // Column 4 is written even when the mode bits are clear. strItem is still empty at
                // that point, so the cell is blanked.
                listItem.SubItems[4].Text = strItem;
                // Column 4 turns red only when a variable-linked setpoint failed the variable
                // check.
                if (bDrawRedText)
                {
                    listItem.SubItems[4].ForeColor = Color.Red;
                }
                else
                {
                    listItem.SubItems[4].ForeColor = Color.Black;
                }
                // Reset so the end-condition type column starts black.
                bDrawRedText = false;

                //cutoff condition type
                if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0)
                {
                    // Column 5 shows the name of the end-condition type with its unit tag, not the
                    // value itself.
                    if (dataItem.endCond == EnumUnitType.eUnit_Curr)
                    {
                        // For a current end condition, the type name is followed by a tag for
                        // CurUnit, or for endCond itself when CurUnit is zero.
                        if (pChgParamUnit.CurUnit > 0)
                        {
                            strItem = Misc.EnumUnitTypeToStr(dataItem.endCond) + Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.CurUnit);
                        }
                        else
                        {
                            strItem = Misc.EnumUnitTypeToStr(dataItem.endCond) + Misc.UnitStrWithTag(dataItem.endCond);
                        }
                    }
                    else
                    {
                        // The type name comes first. A unit tag is then appended for every end
                        // unit except time and OtherVar.
                        strItem = Misc.EnumUnitTypeToStr(dataItem.endCond);

                        if (EnumUnitType.eUnit_Time != dataItem.endCond)
                        {
                            // The time check repeats the outer test. Only the OtherVar branch
                            // below differs.
                            if (EnumUnitType.eUnit_Time != dataItem.endCond && EnumUnitType.eUnit_OtherVar != dataItem.endCond)
                            {
                                if (EnumUnitType.eUnit_Volt == dataItem.endCond)
                                {
                                    if (pChgParamUnit.VolUnit > 0)
                                    {
                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.VolUnit);
                                    }
                                    else
                                    {
                                        strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                    }
                                }
                                else if (EnumUnitType.eUnit_Cap == dataItem.endCond)
                                {
                                    if (pChgParamUnit.CapUnit > 0)
                                    {
                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.CapUnit);
                                    }
                                    else
                                    {
                                        strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                    }
                                }
                                else if (EnumUnitType.eUnit_Power == dataItem.endCond)
                                {
                                    if (pChgParamUnit.PowerUnit > 0)
                                    {
                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.PowerUnit);
                                    }
                                    else
                                    {
                                        strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                    }
                                }
                                else if (EnumUnitType.eUnit_IR == dataItem.endCond)
                                {
                                    if (pChgParamUnit.IRUnit > 0)
                                    {
                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.IRUnit);
                                    }
                                    else
                                    {
                                        strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                    }
                                }
                                else if (EnumUnitType.eUnit_Eng == dataItem.endCond)
                                {
                                    // Energy is tagged here, although the wide layout has no
                                    // column for energy end values.
                                    if (pChgParamUnit.EngUnit > 0)
                                    {
                                        strItem += Misc.UnitStrWithTag((EnumUnitType)pChgParamUnit.EngUnit);
                                    }
                                    else
                                    {
                                        strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                    }
                                }
                                else
                                {
                                    // End units with no user setting are tagged with their own
                                    // unit.
                                    strItem += Misc.UnitStrWithTag(dataItem.endCond);
                                }
                            }
                            else if (EnumUnitType.eUnit_OtherVar == dataItem.endCond)
                            {
                                // OtherVar shows the name of the linked parameter. Its remapped ID
                                // is copied back into both m_stepTCfg and dataItem, so the two
                                // stay in step.
                                if (m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0] != null)
                                {
                                    strItem = "";

                                    ///////get param name & val
                                    strItem = getParamNameByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID);

                                    // Only a non-empty name with an ID above 0x00010000 is
                                    // remapped. dataItem.endCondID is updated only in that case,
                                    // together with the step entry.
                                    if (!strItem.Equals("") && m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID > 0x00010000)
                                    {
                                        m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID, strItem);
                                        dataItem.endCondID = m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID;
                                    }

                                    // The colour test runs even when no remap happened, using
                                    // whatever ID the first stop condition holds.
                                    if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID))
                                    {
                                        bDrawRedText = true;
                                    }
                                    else
                                    {
                                        bDrawRedText = false;
                                    }
                                }
                                else
                                {
                                    // A null first stop condition leaves column 5 empty and black.
                                    strItem = "";
                                }
                            }
                        }
                    }
                }
                else
                {
                    strItem = "";
                }
                // Column 5 is written in every case: the type text, the OtherVar name, or empty
                // when the end-condition bit is clear.
                listItem.SubItems[5].Text = strItem;
                if (bDrawRedText)
                {
                    listItem.SubItems[5].ForeColor = Color.Red;
                }
                else
                {
                    listItem.SubItems[5].ForeColor = Color.Black;
                }
                // Reset so that only the end-value lookup below can colour column 7.
                bDrawRedText = false;
                //cutoff condition sign
                if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0 && (dataItem.bitMap & bts_single_new.pos_endCondOp) != 0)
                {
                    // The operator is shown only when both the end-condition bit and the operator
                    // bit are set. If either is missing, column 6 is blank.
                    strItem = Misc.EnumCndStepOpToStr(dataItem.endCondOp);
                }
                else
                {
                    strItem = "";
                }
                listItem.SubItems[6].Text = strItem;
                listItem.SubItems[6].ForeColor = Color.Black;

                //cutoff condition value

                if ((dataItem.bitMap & bts_single_new.pos_endCond) != 0 && (dataItem.bitMap & bts_single_new.pos_endCondValue) != 0)
                {
                    // Column 7 holds the end value: literal values are scaled to the user unit,
                    // and a variable shows its parameter name.
                    if (!dataItem.m_bEndCondValueSetVar)
                    {
                        // Time end values are formatted as eUnit_Time_HMSMillS and skip
                        // TrimFloatStr.
                        if (dataItem.endCond == EnumUnitType.eUnit_Time)
                        {
                            strItem = Misc.ChangeToString(dataItem.endCondValue, EnumUnitType.eUnit_Time_HMSMillS);
                        }
                        else
                        {
                            if (EnumUnitType.eUnit_Curr == dataItem.endCond)
                            {
                                if (pChgParamUnit.CurUnit > 0)
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.CurUnit);
                                }
                                else
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                }
                            }
                            else if (EnumUnitType.eUnit_Volt == dataItem.endCond)
                            {
                                if (pChgParamUnit.VolUnit > 0)
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.VolUnit);
                                }
                                else
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                }
                            }
                            else if (EnumUnitType.eUnit_Cap == dataItem.endCond)
                            {
                                if (pChgParamUnit.CapUnit > 0)
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.CapUnit);
                                }
                                else
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                }
                            }
                            else if (EnumUnitType.eUnit_Power == dataItem.endCond)
                            {
                                if (pChgParamUnit.PowerUnit > 0)
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.PowerUnit);
                                }
                                else
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                }
                            }
                            else if (EnumUnitType.eUnit_IR == dataItem.endCond)
                            {
                                if (pChgParamUnit.IRUnit > 0)
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.IRUnit);
                                }
                                else
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                }
                            }
                            else if (EnumUnitType.eUnit_Eng == dataItem.endCond)
                            {
                                if (pChgParamUnit.EngUnit > 0)
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, (EnumUnitType)pChgParamUnit.EngUnit);
                                }
                                else
                                {
                                    strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                                }
                            }
                            else
                            {
                                strItem = Misc.ChangeToString(dataItem.endCondValue, dataItem.endCond);
                            }
                            // Trimming covers every end unit except time.
                            strItem = Misc.TrimFloatStr(ref strItem);
                        }
                    }
                    else
                    {
                        // A variable-linked end value reads endCondValID from the first stop
                        // condition, but only if m_bEndCondValueType marks it as variable-typed.
                        if (m_stepTCfg.Count > nStepIndex)
                        {
                            // Only the first stop condition, index 0, is read. It must be present
                            // when the end value is variable-linked.
                            if (m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType)
                            {
                                strItem = getParamNameByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID);

                                if (!strItem.Equals("") && m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID > 0x00010000)
                                {
                                    m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID = gGetParamNameIDByReloadID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID, strItem);
                                    // dataItem.endCondValVarID is kept equal to the remapped
                                    // stop-condition ID.
                                    dataItem.endCondValVarID = m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID;

                                }

                                // Like the OtherVar case, the colour check runs even when no remap
                                // took place.
                                if (!bCheckParamNameIsVarByID(m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].endCondValID))
                                {
                                    bDrawRedText = true;
                                }
                                else
                                {
                                    bDrawRedText = false;
                                }
                            }
                            else
                            {
                                // If the stop condition is not variable-typed, column 7 is left
                                // empty.
                                strItem = "";
                            }
                        }
                        else
                        {
                            strItem = "";
                        }
                    }
                }
                else
                {
                    strItem = "";
                }
                // Nothing between here and the colouring below changes bDrawRedText, so the result
                // of the end-value check survives the delay code.
                listItem.SubItems[7].Text = strItem;
                
                // Delay time
                if ((dataItem.bitMap & bts_single_new.pos_endTime) != 0 && (dataItem.bitMap & bts_single_new.pos_endTime) != 0)
                {
                    // Cycle steps show no delay.
                    if (dataItem.dwStepType == EnumStepType.stCycle)
                    {
                        strItem = "";
                    }
                    else if (dataItem.dwStepType == EnumStepType.stCondition)
                    {
                        // Condition steps that follow a cycle step show no delay. If the line
                        // number is out of range, the delay time is shown.
                        int SearchIndex = this.SearchStepLineNo(dataItem.dwStepID);
                        // The index found for dwStepID must be from 1 to Count−1 so that the entry
                        // before it exists. At 0 or beyond Count, the delay is shown.
                        if (SearchIndex < m_stepTCfg.Count && SearchIndex >= 1)
                        {
                            if (m_stepTCfg[SearchIndex - 1].btStepType == EnumStepType.stCycle)
                            {
                                strItem = "";
                            }
                            else
                            {
                                // The delay is shown as a plain integer, with no unit and no
                                // trimming.
                                strItem = String.Format("{0}", dataItem.nDelayTime);
                            }
                        }
                        else
                        {
                            strItem = String.Format("{0}", dataItem.nDelayTime);
                        }
                    }
                    else
                    {
                        strItem = String.Format("{0}", dataItem.nDelayTime);
                    }
                }
                else
                {
                    // "0" appears only when the end-condition bit is set and the delay bit is not.
                    // With no end condition, the test below blanks it.
                    strItem = "0";
                }
                // With no end condition, the delay column is blanked whatever the checks above
                // set.
                if ((dataItem.bitMap & bts_single_new.pos_endCond) == 0)
                {
                    strItem = "";
                }
                // Column 8 gets the delay, "0", or empty, as the bitmap dictates.
                listItem.SubItems[8].Text = strItem;

                // Column 7 is coloured here, after the delay is written, using the flag from the
                // end-value lookup.
                if (bDrawRedText)
                {
                    listItem.SubItems[7].ForeColor = Color.Red;
                }
                else
                {
                    listItem.SubItems[7].ForeColor = Color.Black;
                }

                //jump
                if ((dataItem.bitMap & bts_single_new.pos_jumpStepNo) != 0)
                {
                    // Jump types with fixed names show that name, and a numbered jump shows its
                    // target step. Any unknown type is shown as next step.
                    if (dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_NEXT_STEP ||
                        dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_PROTECT ||
                        dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_STOP ||
                        dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_SUSPEND ||
                        dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_COMPLETE ||
                        dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_GET_CAP ||
                        dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_AND)
                    {
                        // These seven jump types are shown by name through
                        // EnumCndStepJumpTypeToStr.
                        strItem = Misc.EnumCndStepJumpTypeToStr(dataItem.dwJumpType);
                    }
                    else if (dataItem.dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)
                    {
                        // A numbered jump shows its target step number as plain text.
                        strItem = String.Format("{0}", dataItem.dwJumpNo);
                    }
                    else
                    {
                        strItem = Misc.EnumCndStepJumpTypeToStr(TagCondActType.ENUM_COND_ACT_NEXT_STEP);
                    }
                }
                else
                {
                    strItem = "";
                }
                // In this layout column 9 holds the jump. The wide layout puts record parameters
                // there instead.
                listItem.SubItems[9].Text = strItem;
                listItem.SubItems[9].ForeColor = Color.Black;

                //call parameters
                strItem = "";
                // If nStepIndex is out of range, this whole block is skipped and NEW_COL_SET_VALUE
                // is emptied by the write below.
                if (m_stepTCfg.Count > nStepIndex)
                {
                    // Column NEW_COL_SET_VALUE shows the first of these that is set: the called
                    // parameter, the SMB action, or the bus action.
                    if (dataItem.m_bCallPrm)
                    {
                        ConstomVar pConstomVar = null;
                        ConstomVarS pConstomVarST = mainForm.m_AddConstomVarS;
                        List<ParamName> vcParamName = mainForm.m_vcParamNameS;
                        // dwCallPrm is cast to int and compared with the list size. Values below
                        // Count are list indexes, and values from Count up go to the address
                        // branch.
                        int nItem = (int)dataItem.dwCallPrm;

                        // A small dwCallPrm is an index into m_vcParamNameS. A larger one is
                        // treated as an address whose top byte gives its type.
                        if (nItem < vcParamName.Count())
                        {
                            // The index picks a name from m_vcParamNameS, and the variable is
                            // looked up by that name in m_AddConstomVarS.
                            pConstomVar = pConstomVarST.gGetConstomVarByName(vcParamName[nItem].strName);
                            // A variable that is missing, or has an empty expression, clears
                            // m_bCallPrm on the step. The link is dropped, not only hidden.
                            if (pConstomVar == null)
                            {
                                strItem = "";
                                m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bCallPrm = false;
                            }
                            else
                            {
                                // m_vcchName and m_vcchExpStr are character arrays turned into
                                // strings for display.
                                strItem = new string(pConstomVar.m_vcchName);
                                string vcchExpStr = new string(pConstomVar.m_vcchExpStr);
                                // An empty expression is handled like a missing variable: the text
                                // is cleared and the step's call link is dropped.
                                if (vcchExpStr == "")
                                {
                                    strItem = "";
                                    m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bCallPrm = false;
                                }
                                else
                                {
                                    // Only customer variables show "name = expression". Other
                                    // sources show just the name.
                                    if (pConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                                    {
                                        // For a name A and expression B, the cell reads "A = B".
                                        // Variables of any other source show only A.
                                        strItem = strItem + " = " + vcchExpStr;
                                    }
                                }
                            }
                        }
                        else
                        {
                            uint uiCallPrmType = dataItem.dwCallPrm;
                            // The top byte selects the address type. Only parameter addresses can
                            // be resolved.
                            uiCallPrmType &= 0xff000000;
                            // The masked value is compared with eCustomerVarTypeID. For example,
                            // 0x12345678 masked becomes 0x12000000 before the comparison.
                            if ((uint)EnumTypeVarID.eCustomerVarTypeID == uiCallPrmType)
                            {
                                // The name is resolved from the full dwCallPrm, not from the
                                // masked type.
                                strItem = getParamNameByID(dataItem.dwCallPrm);
                                if (!strItem.Equals("") && dataItem.dwCallPrm > 0x00010000)
                                {
                                    // The remapped ID is written to dataItem and to the step's
                                    // first stop condition.
                                    dataItem.dwCallPrm = gGetParamNameIDByReloadID(dataItem.dwCallPrm, strItem);
                                    m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].dwCallPrm = dataItem.dwCallPrm;

                                    // The remapped ID is used as an index into vcParamName. This
                                    // assumes the remap returns a value below Count.
                                    pConstomVar = pConstomVarST.gGetConstomVarByName(vcParamName[(int)dataItem.dwCallPrm].strName);

                                    // After the remap, the same missing-variable and
                                    // empty-expression rules apply as in the index branch.
                                    if (pConstomVar == null)
                                    {
                                        strItem = "";
                                        m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bCallPrm = false;
                                    }
                                    else
                                    {
                                        strItem = new string(pConstomVar.m_vcchName);
                                        string vcchExpStr = new string(pConstomVar.m_vcchExpStr);
                                        if (vcchExpStr == "")
                                        {
                                            strItem = "";
                                            m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bCallPrm = false;
                                        }
                                        else
                                        {
                                            if (pConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                                            {
                                                strItem = strItem + " = " + vcchExpStr;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Any other address type drops the call link on the step and
                                // leaves the cell empty.
                                strItem = "";
                                m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bCallPrm = false;
                            }
                        }
                    }
                    else if (dataItem.m_bSetSMB)
                    {
                        // An SMB action is shown only when no call parameter is set, because the
                        // call check comes first.
                        SetSMBStS pDataSetSMBST = mainForm.m_SetSMBsts;
                        // An SMB ID outside the list clears the SMB link on both dataItem and the
                        // step.
                        if (dataItem.m_bSetSMB && pDataSetSMBST.m_vcSetSMBStS.Count > (long)dataItem.dwSetSMBID)
                        {
                            // dwSetSMBID is used directly as an index into m_vcSetSMBStS, after
                            // the Count test above.
                            SetSMBSt pSetSMBSt = pDataSetSMBST.m_vcSetSMBStS[(int)dataItem.dwSetSMBID];
                            // For a GPO set action, only the two IO1 levels have fixed names.
                            if (pSetSMBSt.btReadWrite == (byte)TagSetSMBOper.eSetSMBOper_SetGPO)
                            {
                                if (pSetSMBSt.btActionAddr == (byte)EnumSmbIOType.eIO1_LOW)
                                {
                                    strItem = "SetSMBOutLow";
                                }
                                else if (pSetSMBSt.btActionAddr == (byte)EnumSmbIOType.eIO1_HIGH)
                                {
                                    strItem = "SetSMBOutHigh";
                                }
                                else
                                {
                                    // An IO action other than low or high pops up a dialog while
                                    // the row is drawn, and leaves strItem unchanged.
                                    MessageBox.Show("IO Input ananysis error!");
                                }
                            }
                            else
                            {
                                // Any other read/write mode gets its text from getCombineSetSMB.
                                strItem = getCombineSetSMB(pSetSMBSt);
                            }
                        }
                        else
                        {
                            // The SMB link is cleared on both dataItem and the step's first stop
                            // condition, so the row shows no action.
                            dataItem.m_bSetSMB = false;
                            dataItem.dwSetSMBID = 0;
                            m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].m_bSetSMB = false;
                            m_stepTCfg[nStepIndex].m_vcStopParamS.m_vcStopCondParam[0].dwSetSMBID = 0;
                            strItem = "";
                        }
                    }
                    else if (dataItem.m_bSetBusEx)
                    {
                        // Only the aux-on and aux-off IDs are recognised. Any other value clears
                        // the bus link.
                        if ((uint)TagCondActType.ENUM_COND_ATC_SETBUSEX_AUX_ON == dataItem.dwSetBusExID)
                        {
                            // The aux-on and aux-off IDs map to fixed strings.
                            strItem = "SetAuxOn";
                        }
                        else if ((uint)TagCondActType.ENUM_COND_ATC_SETBUSEX_AUX_OFF == dataItem.dwSetBusExID)
                        {
                            strItem = "SetAuxOff";
                        }
                        else
                        {
                            // Unlike the SMB branch, only dataItem is reset here. m_stepTCfg is
                            // not written.
                            dataItem.m_bSetBusEx = false;
                            dataItem.dwSetBusExID = 0;
                            strItem = "";
                        }
                    }
                    else
                    {
                        strItem = "";
                    }
                }
                // Written after all branches, so with no call, SMB or bus action the column is
                // blanked.
                listItem.SubItems[NEW_COL_SET_VALUE].Text = strItem;
                listItem.SubItems[NEW_COL_SET_VALUE].ForeColor = Color.Black;

                //initial step
                if ((dataItem.bitMap & bts_single_new.pos_initStep) != 0)
                {
                    // An out-of-range nStepIndex leaves strItem as it was after the previous
                    // section, which cleared it, so the initial-step column ends up empty.
                    if (m_stepTCfg.Count > nStepIndex)
                    {
                        // m_bInitStep decides whether a variable is resolved. Without it the
                        // column is blank.
                        if (dataItem.m_bInitStep)
                        {
                            ConstomVar pConstomVar = null;
                            ConstomVarS pConstomVarST = mainForm.m_AddConstomVarS;
                            List<ParamName> vcParamName = mainForm.m_vcParamNameS;
                            // The initial step follows the same index-or-address rule as the call
                            // parameter. A failed lookup clears boInitStep.
                            int nItem = (int)dataItem.dwInitStep;

                            if (nItem < vcParamName.Count())
                            {
                                pConstomVar = pConstomVarST.gGetConstomVarByName(vcParamName[nItem].strName);
                                if (pConstomVar == null)
                                {
                                    strItem = "";
                                    // A missing variable clears boInitStep on the step entry.
                                    // dataItem.m_bInitStep is left as it was.
                                    m_stepTCfg[nStepIndex].boInitStep = false;

                                }
                                else
                                {
                                    strItem = new string(pConstomVar.m_vcchName);
                                    string vcchExpStr = new string(pConstomVar.m_vcchExpStr);
                                    if (vcchExpStr == "")
                                    {
                                        strItem = "";
                                        m_stepTCfg[nStepIndex].boInitStep = false;
                                    }
                                    else
                                    {
                                        if (pConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                                        {
                                            strItem = strItem + " = " + vcchExpStr;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // As with the call parameter, the top byte of dwInitStep selects
                                // the address type.
                                uint uiCallPrmType = dataItem.dwInitStep;
                                uiCallPrmType &= 0xff000000;
                                if ((uint)EnumTypeVarID.eCustomerVarTypeID == uiCallPrmType)
                                {
                                    strItem = getParamNameByID(dataItem.dwInitStep);
                                    if (!strItem.Equals("") && dataItem.dwInitStep > 0x00010000)
                                    {
                                        dataItem.dwInitStep = gGetParamNameIDByReloadID(dataItem.dwInitStep, strItem);
                                        // The remapped init-step ID is stored in the step entry's
                                        // dwInitStepID, and also in dataItem.dwInitStep.
                                        m_stepTCfg[nStepIndex].dwInitStepID = dataItem.dwInitStep;

                                        pConstomVar = pConstomVarST.gGetConstomVarByName(vcParamName[(int)dataItem.dwInitStep].strName);

                                        if (pConstomVar == null)
                                        {
                                            strItem = "";
                                            m_stepTCfg[nStepIndex].boInitStep = false;

                                        }
                                        else
                                        {
                                            strItem = new string(pConstomVar.m_vcchName);
                                            string vcchExpStr = new string(pConstomVar.m_vcchExpStr);
                                            if (vcchExpStr == "")
                                            {
                                                strItem = "";
                                                m_stepTCfg[nStepIndex].boInitStep = false;
                                            }
                                            else
                                            {
                                                if (pConstomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                                                {
                                                    strItem = strItem + " = " + vcchExpStr;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    strItem = "";
                                    // An unrecognised address type drops the initial-step link on
                                    // the step entry.
                                    m_stepTCfg[nStepIndex].boInitStep = false;
                                }
                            }
                        }
                        else
                        {
                            strItem = "";
                        }
                    }
                }
                else
                {
                    // With the initial-step bit clear, the column is blanked.
                    strItem = "";
                }
                // Column NEW_COL_INIT_STEP is written in every case, and coloured black.
                listItem.SubItems[NEW_COL_INIT_STEP].Text = strItem;
                listItem.SubItems[NEW_COL_INIT_STEP].ForeColor = Color.Black;

                //Optional step
                strItem = "";
                // In this layout the option column is always blank.
                if (m_stepTCfg.Count > nStepIndex)
                {
                    // The option column is blanked only when the step entry exists. Otherwise it
                    // keeps its old text.
                    strItem = "";
                    listItem.SubItems[NEW_COL_OPTION].Text = strItem;
                    listItem.SubItems[NEW_COL_OPTION].ForeColor = Color.Black;
                }

                //Store Parameters
                strItem = "";
                if (m_stepTCfg.Count > nStepIndex && m_stepTCfg[nStepIndex].btStepType != EnumStepType.stConditionAdd &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stCondition &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stCycle &&
                    m_stepTCfg[nStepIndex].btStepType != EnumStepType.stPause)
                {
                    // In this layout, record parameters go to NEW_COL_REC_PARAM, not column 9.
                    strItem = GetStepRecordParam(m_stepTCfg[nStepIndex]);
                    listItem.SubItems[NEW_COL_REC_PARAM].Text = strItem;
                    listItem.SubItems[NEW_COL_REC_PARAM].ForeColor = Color.Black;

                    //protection item
                    strItem = GetStepPrtParam(m_stepTCfg[nStepIndex]);
                    // The compact layout shows the combined protection text from GetStepPrtParam
                    // in NEW_COL_PRT_CAPUP, the column that holds the capacity limit in the wide
                    // layout.
                    listItem.SubItems[NEW_COL_PRT_CAPUP].Text = strItem;
                    listItem.SubItems[NEW_COL_PRT_CAPUP].ForeColor = Color.Black;


                }
            }
        }
    }
}
