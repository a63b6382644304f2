/*
 * Builds the choices for the step editor's control-parameter, stop-condition, operator and
 * jump-action combo boxes from the step being edited in m_dataAdv, and checks a finished step list
 * for bad variable references and out-of-range control values. Three of the fillers find the
 * step's first row from the current row's dwStepID and choose options by that row's step type,
 * while getStopCondOpr works only on m_currRow and its stored endCond. Each filler keeps a list
 * field (listStepParam, listStopCond, listStopOpr, listJumpTo) filled in the same order as its
 * combo's items, so a combo index maps back to an enum value. getStopCond and getStopCondOpr also
 * write a default or cleared value back into m_dataAdv when the saved choice is not restored. The
 * two Check methods walk StepInfoTS.m_vcStep, append st_ErrorRcr entries to the caller's list and
 * return false if any check failed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Fills cbxStepParam with the control parameters the edited row may set, based on its
        /// step's type, minus those already used on other rows of the same step. Types without a
        /// case here, such as stRest, stPulse and stSim, add nothing, so the combo ends up empty
        /// and its text is cleared. The first remaining candidate is always selected, not the row's
        /// stored modeArg.
        /// </summary>
        private void getStepTypeArg()
        {
            // SearchStepLineNo evidently returns a 1-based line number; subtracting 1 gives the
            // index of the step's first row in m_dataAdv.
            int startIndex = this.SearchStepLineNo(this.m_dataAdv[this.m_currRow].dwStepID) - 1;
            // The count returned here bounds the scan over the step's rows that removes parameters
            // already in use.
            int stepLineNum = this.Adv_GetStepLineCountByIndex(startIndex);
            // listStepParam is first used as the raw candidate list for the step type, and is then
            // rebuilt below as the index map for cbxStepParam.
            this.listStepParam.Clear();
            // The type is read from the step's first row, not from m_currRow, so every row of a
            // multi-row step is judged by the same type.
            switch (this.m_dataAdv[startIndex].dwStepType)
            {
                // Charge and discharge constant-current steps both offer the same three ways of
                // setting current: an absolute value, a static rate or a dynamic rate.
                case EnumStepType.stChgCurr:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_Curr);
                        this.listStepParam.Add(EnumUnitType.eUnit_RateStatic);
                        this.listStepParam.Add(EnumUnitType.eUnit_RateDynamic);
                        break;
                    }
                case EnumStepType.stDChgCurr:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_Curr);
                        this.listStepParam.Add(EnumUnitType.eUnit_RateStatic);
                        this.listStepParam.Add(EnumUnitType.eUnit_RateDynamic);
                        break;
                    }
                case EnumStepType.stChgVolt:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_Volt);
                        break;
                    }
                // Cycle-voltage and discharge-voltage steps, like the charge-voltage step above,
                // offer voltage only, on every row.
                case EnumStepType.stCycVolt:
                case EnumStepType.stDChgVolt:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_Volt);
                        break;
                    }
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgCurrVolt:
                    {
                        // For a current-then-voltage step, the first row sets current or rate and
                        // every later row sets voltage.
                        if (this.m_currRow == startIndex)
                        {
                            this.listStepParam.Add(EnumUnitType.eUnit_Curr);
                            this.listStepParam.Add(EnumUnitType.eUnit_RateStatic);
                            this.listStepParam.Add(EnumUnitType.eUnit_RateDynamic);
                        }
                        else
                        {
                            this.listStepParam.Add(EnumUnitType.eUnit_Volt);
                        }
                        break;
                    }
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    {
                        // For a power-then-voltage step, the first row sets power and every later
                        // row sets voltage.
                        if (this.m_currRow == startIndex)
                        {
                            this.listStepParam.Add(EnumUnitType.eUnit_Power);
                        }
                        else
                        {
                            this.listStepParam.Add(EnumUnitType.eUnit_Volt);
                        }
                        break;
                    }
                // These two types offer voltage together with all three current forms on every
                // row. The scan below then removes whatever the other rows of the step already
                // use.
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPCCCV:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_Volt);
                        this.listStepParam.Add(EnumUnitType.eUnit_Curr);
                        this.listStepParam.Add(EnumUnitType.eUnit_RateStatic);
                        this.listStepParam.Add(EnumUnitType.eUnit_RateDynamic);
                        break;
                    }
                // Power steps offer only power, whether charging or discharging.
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_Power);
                        break;
                    }
                // Both resistance steps and the measure-resistance step take a single IR setting.
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                case EnumStepType.stMeasureRes:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_IR);
                        break;
                    }
                // A cycle step's only parameter is its cycle end.
                case EnumStepType.stCycle:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_CycleEnd);
                        break;
                    }
                // The custom step offers the widest set, five parameters, and relies entirely on
                // the row scan below to stop two rows from setting the same thing.
                case EnumStepType.stConstom:
                    {
                        this.listStepParam.Add(EnumUnitType.eUnit_Volt);
                        this.listStepParam.Add(EnumUnitType.eUnit_Curr);
                        this.listStepParam.Add(EnumUnitType.eUnit_RateStatic);
                        this.listStepParam.Add(EnumUnitType.eUnit_RateDynamic);
                        this.listStepParam.Add(EnumUnitType.eUnit_Power);
                        break;
                    }
            }
            // The dictionary keeps the candidates unique so the per-line removals below can work
            // by key; the combo is filled from its order of enumeration.
            Dictionary<EnumUnitType, EnumUnitType> dictionary = new Dictionary<EnumUnitType, EnumUnitType>(0);
            for (int i = 0; i < this.listStepParam.Count; i++)
            {
                // Assigning by key means a value listed twice would still appear once. For
                // example, a custom step's five entries become five keys.
                dictionary[this.listStepParam[i]] = this.listStepParam[i];
            }
            // The bound is inclusive, so it visits line count plus one rows from the first line of
            // the step; the lines of the step must stay within m_dataAdv for this index to be
            // valid.
            for (int j = 0; j <= stepLineNum; j++)
            {
                // Only rows whose mode-parameter bit is set in bitMap take part, so a row that
                // holds a modeArg with that bit cleared does not block any choice.
                if ((this.m_dataAdv[startIndex + j].bitMap & bts_single_new.pos_modePara) != 0)
                {
                    // The row being edited is skipped, so its own current choice stays in the list
                    // and it can be reselected.
                    if (j != (this.m_currRow - startIndex))
                    {
                        // Current, static rate and dynamic rate all set the same quantity, so if
                        // one is used on another line of the step, all three are removed from this
                        // row's choices.
                        if ((this.m_dataAdv[startIndex + j].modeArg == EnumUnitType.eUnit_Curr) || (this.m_dataAdv[startIndex + j].modeArg == EnumUnitType.eUnit_RateStatic) || (this.m_dataAdv[startIndex + j].modeArg == EnumUnitType.eUnit_RateDynamic))
                        {
                            // Example: in a stLCCCCV step where another row has its mode bit set
                            // with eUnit_RateStatic, the edited row loses Curr and both rates and
                            // is left with Volt only.
                            dictionary.Remove(EnumUnitType.eUnit_Curr);
                            dictionary.Remove(EnumUnitType.eUnit_RateStatic);
                            dictionary.Remove(EnumUnitType.eUnit_RateDynamic);
                        }
                        else
                        {
                            // Removing a key that is not present does nothing, so a row using a
                            // parameter that this type does not offer leaves the choices
                            // unchanged.
                            dictionary.Remove(this.m_dataAdv[startIndex + j].modeArg);
                        }
                    }
                }
            }
            // The main form's unit settings are read once here and pick the unit suffix of each
            // label built below.
            ChlParamUnitVal mainUnit = this.mainForm.m_ParamUnit;
            // Both the list and the combo items are cleared before the refill, so they start empty
            // and grow in step with each other.
            this.listStepParam.Clear();
            this.cbxStepParam.Items.Clear();
            using (Dictionary<EnumUnitType, EnumUnitType>.Enumerator enumerator = dictionary.GetEnumerator())
            {
                string str;
                while (enumerator.MoveNext())
                {
                    KeyValuePair<EnumUnitType, EnumUnitType> current = enumerator.Current;
                    // The base label comes from Misc.EnumUnitTypeToStr; a unit tag is appended to
                    // it only for measured quantities.
                    str = Misc.EnumUnitTypeToStr(current.Key);
                    // Time and cycle end are shown by name only, without a unit suffix.
                    if ((EnumUnitType.eUnit_Time != current.Key) && (EnumUnitType.eUnit_CycleEnd != current.Key))
                    {
                        // A unit field on the main form is used only when it is positive. For
                        // example, if CurUnit is 0, the current label is tagged with the
                        // eUnit_Curr default; a positive CurUnit is cast to EnumUnitType and that
                        // unit's tag is used instead.
                        if (EnumUnitType.eUnit_Curr == current.Key)
                        {
                            // A unit set on the main form overrides the default unit tag; zero or
                            // less means none is set.
                            if (mainUnit.CurUnit > 0)
                            {
                                str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.CurUnit);
                            }
                            else
                            {
                                str = str + Misc.UnitStrWithTag(current.Key);
                            }
                        }
                        else if (EnumUnitType.eUnit_Volt == current.Key)
                        {
                            if (mainUnit.VolUnit > 0)
                            {
                                str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.VolUnit);
                            }
                            else
                            {
                                str = str + Misc.UnitStrWithTag(current.Key);
                            }
                        }
                        else if (EnumUnitType.eUnit_Cap == current.Key)
                        {
                            if (mainUnit.CapUnit > 0)
                            {
                                str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.CapUnit);
                            }
                            else
                            {
                                str = str + Misc.UnitStrWithTag(current.Key);
                            }
                        }
                        else if (EnumUnitType.eUnit_Power == current.Key)
                        {
                            if (mainUnit.PowerUnit > 0)
                            {
                                str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.PowerUnit);
                            }
                            else
                            {
                                str = str + Misc.UnitStrWithTag(current.Key);
                            }
                        }
                        else if (EnumUnitType.eUnit_IR == current.Key)
                        {
                            if (mainUnit.IRUnit > 0)
                            {
                                str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.IRUnit);
                            }
                            else
                            {
                                str = str + Misc.UnitStrWithTag(current.Key);
                            }
                        }
                        else if (EnumUnitType.eUnit_Eng == current.Key)
                        {
                            if (mainUnit.EngUnit > 0)
                            {
                                str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.EngUnit);
                            }
                            else
                            {
                                str = str + Misc.UnitStrWithTag(current.Key);
                            }
                        }
                        else
                        {
                            // Static and dynamic rate entries, and any other quantity without its
                            // own main-form unit field, fall back to the default tag for their own
                            // unit type.
                            str = str + Misc.UnitStrWithTag(current.Key);
                        }
                    }
                    // listStepParam and cbxStepParam are filled together, so the same index in
                    // both refers to the same parameter.
                    this.listStepParam.Add(current.Key);
                    this.cbxStepParam.Items.Add(str);
                }
            }
            // With no choices left, the text is cleared so no stale selection remains shown.
            if (this.listStepParam.Count > 0)
            {
                this.cbxStepParam.SelectedIndex = 0;
            }
            else
            {
                this.cbxStepParam.Text = "";
            }
        }

        /// <summary>
        /// Fills cbxStopCond with the stop conditions allowed for the edited step's type, and
        /// reselects the edited row's saved condition when its enable bit is set. It builds the
        /// full set first and then removes the type's forbidden conditions, so types without a case
        /// in the switch, such as stLCCCCV, stCycVolt or stMeasureRes, keep every condition except
        /// cycle ID.
        /// </summary>
        private void getStopCond()
        {
            int startIndex = this.SearchStepLineNo(this.m_dataAdv[this.m_currRow].dwStepID) - 1;
            this.Adv_GetStepLineCountByIndex(startIndex);
            // listStopCond serves three purposes in turn: the full set of conditions, then the
            // conditions to remove, and finally the index map for cbxStopCond.
            this.listStopCond.Clear();
            // This is the complete set of stop conditions. Each type-specific list below is
            // removed from it, so the switch lists what is not allowed rather than what is.
            this.listStopCond.Add(EnumUnitType.eUnit_Invld);
            this.listStopCond.Add(EnumUnitType.eUnit_Volt);
            this.listStopCond.Add(EnumUnitType.eUnit_Curr);
            this.listStopCond.Add(EnumUnitType.eUnit_RateStatic);
            this.listStopCond.Add(EnumUnitType.eUnit_RateDynamic);
            this.listStopCond.Add(EnumUnitType.eUnit_Time);
            this.listStopCond.Add(EnumUnitType.eUnit_Cap);
            this.listStopCond.Add(EnumUnitType.eUnit_Eng);
            this.listStopCond.Add(EnumUnitType.eUnit_RSOC);
            this.listStopCond.Add(EnumUnitType.eUnit_ASOC);
            this.listStopCond.Add(EnumUnitType.eUnit_Tempture);
            this.listStopCond.Add(EnumUnitType.eUnit_Power);
            this.listStopCond.Add(EnumUnitType.eUnit_Fading);
            this.listStopCond.Add(EnumUnitType.eUnit_IR);
            this.listStopCond.Add(EnumUnitType.eUnit_CycleID);
            this.listStopCond.Add(EnumUnitType.eUnit_OtherVar);
            // Copying the full set into a dictionary lets the forbidden conditions be removed by
            // value instead of by position.
            Dictionary<EnumUnitType, EnumUnitType> dictionary = new Dictionary<EnumUnitType, EnumUnitType>(0);
            for (int i = 0; i < this.listStopCond.Count; i++)
            {
                dictionary[this.listStopCond[i]] = this.listStopCond[i];
            }
            // The list is emptied so the switch can refill it with the conditions to remove for
            // this step type.
            this.listStopCond.Clear();
            EnumStepType dwStepType = this.m_dataAdv[startIndex].dwStepType;
            switch (dwStepType)
            {
                // A cycle step loses current, time, energy, power and IR. eUnit_VoltC is not in
                // the starting set, so the ContainsKey check below passes over it.
                case EnumStepType.stCycle:
                    {
                        this.listStopCond.Add(EnumUnitType.eUnit_Curr);
                        this.listStopCond.Add(EnumUnitType.eUnit_Time);
                        this.listStopCond.Add(EnumUnitType.eUnit_Eng);
                        this.listStopCond.Add(EnumUnitType.eUnit_Power);
                        this.listStopCond.Add(EnumUnitType.eUnit_VoltC);
                        this.listStopCond.Add(EnumUnitType.eUnit_IR);
                        break;
                    }
                // Example: for a constant-current charge step, removing Curr, both rates, IR and
                // then CycleID from the sixteen starting entries leaves eleven: invalid, Volt,
                // Time, Cap, Eng, RSOC, ASOC, Tempture, Power, Fading and OtherVar.
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                    {
                        this.listStopCond.Add(EnumUnitType.eUnit_Curr);
                        this.listStopCond.Add(EnumUnitType.eUnit_RateStatic);
                        this.listStopCond.Add(EnumUnitType.eUnit_RateDynamic);
                        this.listStopCond.Add(EnumUnitType.eUnit_IR);
                        break;
                    }
                // These six voltage-limited types, including the current-then-voltage and
                // power-then-voltage ones, lose only the voltage and IR conditions.
                case EnumStepType.stChgVolt:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    {
                        this.listStopCond.Add(EnumUnitType.eUnit_Volt);
                        this.listStopCond.Add(EnumUnitType.eUnit_IR);
                        break;
                    }
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                    {
                        this.listStopCond.Add(EnumUnitType.eUnit_Power);
                        this.listStopCond.Add(EnumUnitType.eUnit_IR);
                        break;
                    }
                // The two resistance steps lose fading and IR. stMeasureRes has no case here and
                // keeps both.
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                    {
                        this.listStopCond.Add(EnumUnitType.eUnit_Fading);
                        this.listStopCond.Add(EnumUnitType.eUnit_IR);
                        break;
                    }
                // A rest step loses temperature, IR and fading, but keeps voltage, current and
                // time.
                case EnumStepType.stRest:
                    {
                        this.listStopCond.Add(EnumUnitType.eUnit_Tempture);
                        this.listStopCond.Add(EnumUnitType.eUnit_IR);
                        this.listStopCond.Add(EnumUnitType.eUnit_Fading);
                        break;
                    }
                case EnumStepType.stPulse:
                    {
                        this.listStopCond.Add(EnumUnitType.eUnit_IR);
                        this.listStopCond.Add(EnumUnitType.eUnit_Fading);
                        break;
                    }
                // A custom step keeps every condition except temperature, fading and cycle ID.
                case EnumStepType.stConstom:
                    {
                        this.listStopCond.Add(EnumUnitType.eUnit_Tempture);
                        this.listStopCond.Add(EnumUnitType.eUnit_Fading);
                        break;
                    }
            }
            // Every step type except a cycle step also loses the cycle ID condition.
            if (this.m_dataAdv[startIndex].dwStepType != EnumStepType.stCycle)
            {
                this.listStopCond.Add(EnumUnitType.eUnit_CycleID);
            }
            // Removal is by key, so each forbidden unit drops out of the candidates no matter
            // where it sits in the full set.
            for (int i = 0; i < this.listStopCond.Count; i++)
            {
                if (dictionary.ContainsKey(this.listStopCond[i]))
                {
                    dictionary.Remove(this.listStopCond[i]);
                }
            }
            ChlParamUnitVal mainUnit = this.mainForm.m_ParamUnit;
            this.listStopCond.Clear();
            this.cbxStopCond.Items.Clear();
            // bCondSet records whether the saved condition was found and shown; if it was not, the
            // fallback below applies.
            bool bCondSet = false;
            // item_single is read from the edited row, m_currRow, and both the restore check and
            // the clearing below work on it.
            ITEM_VALUE_SINGLE item_single = this.m_dataAdv[this.m_currRow];
            using (Dictionary<EnumUnitType, EnumUnitType>.Enumerator enumerator = dictionary.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<EnumUnitType, EnumUnitType> current = enumerator.Current;
                    // Value 0 is shown as an empty entry so that "no stop condition" can be
                    // chosen.
                    if (EnumUnitType.eUnit_Invld == current.Key)
                    {
                        this.cbxStopCond.Items.Add("");
                        this.listStopCond.Add(current.Key);
                    }
                    else
                    {
                        string str = Misc.EnumUnitTypeToStr(current.Key);
                        // Time, cycle ID and other-variable entries get no unit suffix.
                        if (((EnumUnitType.eUnit_Time != current.Key) && (EnumUnitType.eUnit_CycleID != current.Key)) && (EnumUnitType.eUnit_OtherVar != current.Key))
                        {
                            // This uses the same unit-tag rule as getStepTypeArg: a positive unit
                            // on the main form wins, and otherwise the condition's own default tag
                            // is used.
                            if (EnumUnitType.eUnit_Curr == current.Key)
                            {
                                if (mainUnit.CurUnit > 0)
                                {
                                    str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.CurUnit);
                                }
                                else
                                {
                                    str = str + Misc.UnitStrWithTag(current.Key);
                                }
                            }
                            else if (EnumUnitType.eUnit_Volt == current.Key)
                            {
                                if (mainUnit.VolUnit > 0)
                                {
                                    str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.VolUnit);
                                }
                                else
                                {
                                    str = str + Misc.UnitStrWithTag(current.Key);
                                }
                            }
                            else if (EnumUnitType.eUnit_Cap == current.Key)
                            {
                                if (mainUnit.CapUnit > 0)
                                {
                                    str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.CapUnit);
                                }
                                else
                                {
                                    str = str + Misc.UnitStrWithTag(current.Key);
                                }
                            }
                            else if (EnumUnitType.eUnit_Power == current.Key)
                            {
                                if (mainUnit.PowerUnit > 0)
                                {
                                    str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.PowerUnit);
                                }
                                else
                                {
                                    str = str + Misc.UnitStrWithTag(current.Key);
                                }
                            }
                            else if (EnumUnitType.eUnit_IR == current.Key)
                            {
                                if (mainUnit.IRUnit > 0)
                                {
                                    str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.IRUnit);
                                }
                                else
                                {
                                    str = str + Misc.UnitStrWithTag(current.Key);
                                }
                            }
                            else if (EnumUnitType.eUnit_Eng == current.Key)
                            {
                                if (mainUnit.EngUnit > 0)
                                {
                                    str = str + Misc.UnitStrWithTag((EnumUnitType)mainUnit.EngUnit);
                                }
                                else
                                {
                                    str = str + Misc.UnitStrWithTag(current.Key);
                                }
                            }
                            else
                            {
                                str = str + Misc.UnitStrWithTag(current.Key);
                            }
                        }
                        // An OtherVar match can add a second item just below, so the combo may
                        // hold one more entry than there are distinct conditions, and the pairing
                        // with listStopCond must be kept entry by entry.
                        this.cbxStopCond.Items.Add(str);
                        this.listStopCond.Add(current.Key);
                        // The saved condition is only restored if its enable bit is set in bitMap.
                        if (((item_single.bitMap & bts_single_new.pos_endCond) != 0) && (item_single.endCond == current.Key))
                        {
                            // For an "other variable" condition, the variable's name is added as
                            // an extra combo entry paired with the same unit in listStopCond, and
                            // that name becomes the shown text. If no name is found, the plain
                            // label is kept.
                            if (item_single.endCond == EnumUnitType.eUnit_OtherVar)
                            {
                                string strName = this.getParamNameByIDNoTips(item_single.endCondID);
                                if (!strName.Equals(""))
                                {
                                    str = strName;
                                    this.cbxStopCond.Items.Add(str);
                                    this.listStopCond.Add(current.Key);
                                }
                            }
                            // The match is shown by setting Text rather than SelectedIndex. For an
                            // OtherVar condition with a known name, this text equals the name item
                            // that was just added.
                            this.cbxStopCond.Text = str;
                            bCondSet = true;
                        }
                    }
                }
            }
            // If the stored condition was not found, the first entry is selected. If the list is
            // empty, the condition and its operator are cleared and the enable bit is reset.
            if (!bCondSet)
            {
                if (this.listStopCond.Count > 0)
                {
                    // Only the displayed selection changes here; the row's stored endCond in
                    // m_dataAdv is left as it was.
                    this.cbxStopCond.SelectedIndex = 0;
                }
                else
                {
                    item_single.endCond = EnumUnitType.eUnit_Invld;
                    item_single.bitMap &= ~bts_single_new.pos_endCond;
                    item_single.endCondOp = EnumCndStep_Operator.CMP_Invld;
                    // The cleared record is written at startIndex, the step's first row, even
                    // though it was read from m_currRow; these are the same only when editing the
                    // first row.
                    this.m_dataAdv[startIndex] = item_single;
                }
            }
        }

        /// <summary>
        /// Fills cbxStopOpr with the comparison operators allowed for the edited row's stored
        /// endCond, and reselects the saved operator when its enable bit is set. Unlike the two
        /// fillers above, it works on m_currRow directly rather than on the step's first row. If
        /// the saved operator is not restored, it writes a default or cleared operator back to that
        /// row.
        /// </summary>
        private void getStopCondOpr()
        {
            // currRow is used both to read endCond and as the index for the write-back at the end.
            int currRow = this.m_currRow;
            this.Adv_GetStepLineCountByIndex(currRow);
            this.listStopOpr.Clear();

            // Time and the VoltC condition only allow greater-than forms.
            if (this.m_dataAdv[currRow].endCond == EnumUnitType.eUnit_Time)
            {
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE_EQUEL);
            }
            else if (this.m_dataAdv[currRow].endCond == EnumUnitType.eUnit_VoltC)
            {
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE_EQUEL);
            }
            else if ((this.m_dataAdv[currRow].endCond == EnumUnitType.eUnit_OtherVar) ||
                        (this.m_dataAdv[currRow].endCond == EnumUnitType.eUnit_CycleID))
            {
                // Other-variable and cycle-ID conditions get all five comparison operators.
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_EQUEL);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LESS);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE_EQUEL);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LESS_EQUEL);
            }
            else
            {
                // Every other condition, including eUnit_Invld when no stop condition is set, gets
                // equal, greater, less and the two inclusive forms in this order. The order
                // matters because index 0 is the fallback below.
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_EQUEL);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LESS);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LARGE_EQUEL);
                this.listStopOpr.Add(EnumCndStep_Operator.CMP_LESS_EQUEL);
            }

            bool bOprSet = false;
            this.cbxStopOpr.Items.Clear();
            // item_single holds the row's saved operator and enable bits, which are compared with
            // each allowed operator as the combo is filled.
            ITEM_VALUE_SINGLE item_single = this.m_dataAdv[currRow];
            for (int i = 0; i < this.listStopOpr.Count; i++)
            {
                // Items are added in listStopOpr order, so combo index i and list index i name the
                // same operator.
                this.cbxStopOpr.Items.Add(Misc.EnumCndStepOpToStr(this.listStopOpr[i]));

                // Among matching operators, the last one whose enable bit is set wins the
                // selection.
                if ((item_single.bitMap & bts_single_new.pos_endCondOp) != 0
                    && (item_single.endCondOp == this.listStopOpr[i]))
                {
                    this.cbxStopOpr.SelectedIndex = i;
                    bOprSet = true;
                }
            }

            // If the saved operator is not allowed here, the first allowed one is used when a stop
            // condition is enabled. Otherwise the operator is cleared along with its enable bit.
            if (!bOprSet)
            {
                // pos_endCond, not pos_endCondOp, decides whether a default operator is needed.
                if ((item_single.bitMap & bts_single_new.pos_endCond) != 0)
                {
                    // Example: a Time condition with a saved CMP_LESS finds no match, so CMP_LARGE
                    // at index 0 is selected and stored as the row's operator.
                    this.cbxStopOpr.SelectedIndex = 0;
                    // listStopOpr always gets at least two entries from the branches above, so
                    // index 0 exists.
                    item_single.endCondOp = this.listStopOpr[0];
                }
                else
                {
                    item_single.endCondOp = EnumCndStep_Operator.CMP_Invld;
                    item_single.bitMap &= ~bts_single_new.pos_endCondOp;
                }
                // m_dataAdv is written only in this fallback path; when a saved operator is
                // matched, the row is left untouched.
                this.m_dataAdv[currRow] = item_single;
            }

        }

        /// <summary>
        /// Fills cbxJumpTo with the actions that can follow a met stop condition, with listJumpTo
        /// as its index map. Unlike the other fillers, it neither selects an item nor writes
        /// anything back to m_dataAdv.
        /// </summary>
        private void getJumpTo()
        {
            int startIndex = this.SearchStepLineNo(this.m_dataAdv[this.m_currRow].dwStepID) - 1;
            this.Adv_GetStepLineCountByIndex(startIndex);
            this.listJumpTo.Clear();
            // Every listed step type gets the same actions. Any other type leaves the combo empty.
            switch (this.m_dataAdv[startIndex].dwStepType)
            {
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stRest:
                case EnumStepType.stCycle:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stPCCCV:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                case EnumStepType.stConstom:
                    {
                        // The eight actions are added in a fixed order, so a combo index always
                        // maps to the same action for every listed type.
                        this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_JUMP);
                        this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_NEXT_STEP);
                        this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_SUSPEND);
                        this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_STOP);
                        this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_PROTECT);
                        this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_COMPLETE);
                        this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_GET_CAP);
                        this.listJumpTo.Add(TagCondActType.ENUM_COND_ACT_AND);
                        break;
                    }
            }
            this.cbxJumpTo.Items.Clear();
            for (int i = 0; i < this.listJumpTo.Count; i++)
            {
                // Labels come from Misc.EnumCndStepJumpTypeToStr in listJumpTo order, which keeps
                // each combo index aligned with its action.
                this.cbxJumpTo.Items.Add(Misc.EnumCndStepJumpTypeToStr(this.listJumpTo[i]));
            }
        }


        /// <summary>
        /// Checks every variable reference in the steps (control parameter, control voltage, custom
        /// parameter 1, and stop-condition subject and value) against CheckIsVar. An error is added
        /// for each failure, and the result is false if any check failed.
        /// </summary>
        private bool CheckStepParamVarNameIsValid(StepInfoTS stepInfos, ref List<st_ErrorRcr> vcstrError)
        {
            // bUsefull stays true until any check fails, but the loops keep going, so every bad
            // reference across all steps is collected in one pass.
            bool bUsefull = true;

            // Variable references stored in the steps are integer indexes into this list of names
            // held by the main form.
            List<ParamName> paramNames = this.mainForm.m_vcParamNameS;
            int nLoop = 0;
            // The step's position i in m_vcStep gives the row number written into each error.
            for (int i = 0; i < stepInfos.m_vcStep.Count; i++)
            {
                int nParm = 0;
                string paramName = "";
                StepInfoT stepInfo = stepInfos.m_vcStep[i];

                if (stepInfo.boCtlParamValType == true)
                {
                    // When the flag is true, dwCtlParam is cast to int and used as an index. For
                    // example, 3 names paramNames[3].strName, but if only three names exist, 3 is
                    // not less than the count and the check is skipped.
                    nParm = (int)stepInfo.dwCtlParam;
                    // An index outside the name table is skipped silently rather than reported.
                    if (nParm < paramNames.Count())
                    {
                        paramName = paramNames[nParm].strName;
                        // nLoop is reset before each call because CheckIsVar takes it by ref.
                        nLoop = 0;
                        // Each false result from CheckIsVar adds exactly one error for this field.
                        if (false == CheckIsVar(paramName, ref nLoop))
                        {
                            st_ErrorRcr err = new st_ErrorRcr();
                            // Every error built by both check methods uses type 1.
                            err.strErrType = (byte)1;
                            // The reported row is 1-based and stored as a byte, so step numbers
                            // above 255 wrap around.
                            err.strStepRow = (byte)(i + 1);
                            // Column 4 is used for control-value errors, column 5 for the
                            // stop-condition subject and column 7 for the stop-condition value.
                            err.strStepCol = (byte)4;
                            // The message is the localized variable-name error text, followed by "
                            // : " and the name that failed.
                            err.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError) + " : " + paramName;
                            bUsefull = false;
                            // Errors are appended in step order and, within a step, in the order
                            // the fields are checked.
                            vcstrError.Add(err);
                        }
                    }
                }

                // The control voltage follows the same rule with its own flag and index, and its
                // errors are reported in the same column as the control parameter.
                if (stepInfo.boCtlVoltValType == true)
                {
                    nParm = (int)stepInfo.dwCtlVolt;
                    if (nParm < paramNames.Count())
                    {
                        paramName = paramNames[nParm].strName;
                        nLoop = 0;
                        if (false == CheckIsVar(paramName, ref nLoop))
                        {
                            st_ErrorRcr err = new st_ErrorRcr();
                            err.strErrType = (byte)1;
                            err.strStepRow = (byte)(i + 1);
                            err.strStepCol = (byte)4;
                            err.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError) + " : " + paramName;
                            bUsefull = false;
                            vcstrError.Add(err);
                        }
                    }
                }
                // Custom parameter 1 is considered only for custom steps, even when its value-type
                // flag is set on another type.
                if (stepInfo.btStepType == EnumStepType.stConstom && stepInfo.boCtlParam1ValType == true)
                {
                    nParm = (int)stepInfo.dwCtlParam1;
                    if (nParm < paramNames.Count())
                    {
                        paramName = paramNames[nParm].strName;
                        nLoop = 0;
                        if (false == CheckIsVar(paramName, ref nLoop))
                        {
                            st_ErrorRcr err = new st_ErrorRcr();
                            err.strErrType = (byte)1;
                            err.strStepRow = (byte)(i + 1);
                            err.strStepCol = (byte)4;
                            err.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError) + " : " + paramName;
                            bUsefull = false;
                            vcstrError.Add(err);
                        }
                    }
                }
                // Every slot of the step's stop-condition array is visited, so one step can
                // produce several errors, all with the same row.
                for (int j = 0; j < stepInfo.m_vcStopParamS.m_vcStopCondParam.Length; j++)
                {
                    // Only stop-condition slots that exist and have their enable bit set are
                    // checked.
                    if (null != stepInfo.m_vcStopParamS.m_vcStopCondParam[j] &&
                        stepInfo.IsEnableStopCondPrmBit(j) == true)
                    {
                        // 48 is compared directly against endCond; when it matches, the condition
                        // names another variable through endCondOtherID.
                        if (48 == stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCond)
                        {
                            // In this case endCondOtherID is the index into the name table, and it
                            // gets the same bounds check as the control values.
                            nParm = (int)stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID;
                            if (nParm < paramNames.Count())
                            {
                                paramName = paramNames[nParm].strName;
                                nLoop = 0;
                                if (false == CheckIsVar(paramName, ref nLoop))
                                {
                                    st_ErrorRcr err = new st_ErrorRcr();
                                    err.strErrType = (byte)1;
                                    err.strStepRow = (byte)(i + 1);
                                    err.strStepCol = (byte)5;
                                    err.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError) + " : " + paramName;
                                    bUsefull = false;
                                    vcstrError.Add(err);
                                }

                            }
                        }

                        // The value check does not depend on the subject check above, so a single
                        // slot can add both a column-5 and a column-7 error.
                        if (stepInfo.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)
                        {
                            nParm = (int)stepInfo.m_vcStopParamS.m_vcStopCondParam[j].endCondValID;
                            if (nParm < paramNames.Count())
                            {
                                paramName = paramNames[nParm].strName;
                                nLoop = 0;
                                if (false == CheckIsVar(paramName, ref nLoop))
                                {
                                    st_ErrorRcr err = new st_ErrorRcr();
                                    err.strErrType = (byte)1;
                                    err.strStepRow = (byte)(i + 1);
                                    err.strStepCol = (byte)7;
                                    err.strError = multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError) + " : " + paramName;
                                    bUsefull = false;
                                    vcstrError.Add(err);
                                }
                            }
                        }
                    }
                }
            }

            // False means at least one error was appended to vcstrError by this call; errors
            // already in the list are kept.
            return bUsefull;
        }

        /// <summary>
        /// Compares the control values against the channel's maximum current and voltage, using
        /// absolute values so that discharge settings with a negative sign are checked the same
        /// way. Step types not listed are not checked.
        /// </summary>
        private bool CheckRangeIsValid(StepInfoTS stepInfos, TestInfo testInfo, ref List<st_ErrorRcr> vcstrError)
        {
            // As in the variable check, every step is examined even after a failure, so all
            // over-range values are reported together.
            bool bUsefull = true;
            StepInfoT stepInfo;
            for (int i = 0; i < stepInfos.m_vcStep.Count; i++)
            {
                stepInfo = stepInfos.m_vcStep[i];
                // Each step is checked only by rules for its own type. A zero value skips every
                // check except the cycle-voltage one.
                switch (stepInfo.btStepType)
                {
                    case EnumStepType.stChgCurr:
                    case EnumStepType.stDChgCurr:
                        {
                            // Control bits 5 and 6 mark the value as a rate rather than an
                            // absolute current, so it must be scaled by capacity before the range
                            // check.
                            if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_STATIC) || stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_DYNATIC))
                            {
                                // The rate is multiplied by the spec capacity over 3600, so a 7200
                                // value and a rate of 0.5 give an effective current of 1.0 to
                                // compare with the channel's maximum current.
                                if (stepInfo.dCtlParamValue != 0 && Math.Abs(((float)(testInfo.fSpecCap / 3600.0 * stepInfo.dCtlParamValue))) > Math.Abs(mainForm.fChlRangeMaxCurr))
                                {
                                    // The scaled product is cast to float before Math.Abs, so the
                                    // comparison with fChlRangeMaxCurr is done in single
                                    // precision.
                                    st_ErrorRcr err = new st_ErrorRcr();
                                    err.strErrType = (byte)1;
                                    err.strStepRow = (byte)(i + 1);
                                    err.strStepCol = (byte)4;
                                    err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_CurrOverRang);
                                    bUsefull = false;
                                    vcstrError.Add(err);
                                }
                            }
                            else if (stepInfo.dCtlParamValue != 0 && Math.Abs(stepInfo.dCtlParamValue) > Math.Abs(mainForm.fChlRangeMaxCurr))
                            {
                                // Without either rate bit, dCtlParamValue is treated as a current
                                // and compared directly with the channel's maximum current.
                                st_ErrorRcr err = new st_ErrorRcr();
                                err.strErrType = (byte)1;
                                err.strStepRow = (byte)(i + 1);
                                err.strStepCol = (byte)4;
                                err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_CurrOverRang);
                                bUsefull = false;
                                vcstrError.Add(err);
                            }
                            break;
                        }
                    case EnumStepType.stChgVolt:
                    case EnumStepType.stDChgVolt:
                        {
                            // Voltage steps keep their set voltage in dCtlParamValue, not
                            // dCtlVoltValue, and that value is compared with the maximum voltage.
                            if (stepInfo.dCtlParamValue != 0 && Math.Abs(stepInfo.dCtlParamValue) > Math.Abs(mainForm.fChlRangeMaxVolt))
                            {
                                st_ErrorRcr err = new st_ErrorRcr();
                                err.strErrType = (byte)1;
                                err.strStepRow = (byte)(i + 1);
                                err.strStepCol = (byte)4;
                                err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_VoltOverRang);
                                bUsefull = false;
                                vcstrError.Add(err);
                            }
                            break;
                        }
                    case EnumStepType.stChgCurrVolt:
                    case EnumStepType.stDChgCurrVolt:
                        {
                            if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_STATIC) || stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_DYNATIC))
                            {
                                // Same rate-to-current conversion as the constant-current case:
                                // for example a 3600 capacity and a rate of 2 give 2.0, which is
                                // over range on a channel whose maximum current is 1.5.
                                if (stepInfo.dCtlParamValue != 0 && Math.Abs(((float)(testInfo.fSpecCap / 3600.0 * stepInfo.dCtlParamValue))) > Math.Abs(mainForm.fChlRangeMaxCurr))
                                {
                                    st_ErrorRcr err = new st_ErrorRcr();
                                    err.strErrType = (byte)1;
                                    err.strStepRow = (byte)(i + 1);
                                    err.strStepCol = (byte)4;
                                    err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_CurrOverRang);
                                    bUsefull = false;
                                    vcstrError.Add(err);
                                }
                            }
                            else if (stepInfo.dCtlParamValue != 0 && Math.Abs(stepInfo.dCtlParamValue) > Math.Abs(mainForm.fChlRangeMaxCurr))
                            {
                                st_ErrorRcr err = new st_ErrorRcr();
                                err.strErrType = (byte)1;
                                err.strStepRow = (byte)(i + 1);
                                err.strStepCol = (byte)4;
                                err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_CurrOverRang);
                                bUsefull = false;
                                vcstrError.Add(err);
                            }
                            // The step's voltage limit is checked separately from its current, so
                            // one step can add both a current and a voltage error, both in column
                            // 4.
                            if (stepInfo.dCtlVoltValue != 0 && Math.Abs(stepInfo.dCtlVoltValue) > Math.Abs(mainForm.fChlRangeMaxVolt))
                            {
                                st_ErrorRcr err = new st_ErrorRcr();
                                err.strErrType = (byte)1;
                                err.strStepRow = (byte)(i + 1);
                                err.strStepCol = (byte)4;
                                err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_VoltOverRang);
                                bUsefull = false;
                                vcstrError.Add(err);
                            }
                            break;
                        }
                    case EnumStepType.stChgPowerVolt:
                    case EnumStepType.stDChgPowerVolt:
                        {
                            // For power-then-voltage steps, only the voltage is range-checked.
                            if (stepInfo.dCtlVoltValue != 0 && Math.Abs(stepInfo.dCtlVoltValue) > Math.Abs(mainForm.fChlRangeMaxVolt))
                            {
                                st_ErrorRcr err = new st_ErrorRcr();
                                err.strErrType = (byte)1;
                                err.strStepRow = (byte)(i + 1);
                                err.strStepCol = (byte)4;
                                err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_VoltOverRang);
                                bUsefull = false;
                                vcstrError.Add(err);
                            }
                            break;
                        }
                    case EnumStepType.stCycVolt:
                        {
                            // For a cycle-voltage step, only the upper voltage is checked, and
                            // only when control bit 9 is set.
                            if (stepInfo.IsEnableCtrlPrmBit((int)CONTROL_PARA_BIT.ENUM_CTRL_BIT_FOR_CV) == true
                              && Math.Abs(stepInfo.stCVPrm.fVoltUpper) > Math.Abs(mainForm.fChlRangeMaxVolt))
                            {
                                // For this type the bound comes from stCVPrm.fVoltUpper rather
                                // than dCtlVoltValue.
                                st_ErrorRcr err = new st_ErrorRcr();
                                err.strErrType = (byte)1;
                                err.strStepRow = (byte)(i + 1);
                                err.strStepCol = (byte)4;
                                err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_VoltOverRang);
                                bUsefull = false;
                                vcstrError.Add(err);
                            }
                            break;
                        }
                    case EnumStepType.stConstom:
                        {
                            // For a custom step, control bit 1 enables the voltage check and bit 8
                            // the current check; rate scaling is not applied here.
                            if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_VOLT) == true && stepInfo.dCtlVoltValue != 0
                                && Math.Abs(stepInfo.dCtlVoltValue) > Math.Abs(mainForm.fChlRangeMaxVolt))
                            {
                                st_ErrorRcr err = new st_ErrorRcr();
                                err.strErrType = (byte)1;
                                err.strStepRow = (byte)(i + 1);
                                err.strStepCol = (byte)4;
                                err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_VoltOverRang);
                                bUsefull = false;
                                vcstrError.Add(err);
                            }
                            // The current check does not depend on the voltage check, so a custom
                            // step can report both errors.
                            if (stepInfo.IsEnableCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_CUR) == true && stepInfo.dCtlParamValue != 0
                                && Math.Abs(stepInfo.dCtlParamValue) > Math.Abs(mainForm.fChlRangeMaxCurr))
                            {
                                st_ErrorRcr err = new st_ErrorRcr();
                                err.strErrType = (byte)1;
                                err.strStepRow = (byte)(i + 1);
                                err.strStepCol = (byte)4;
                                err.strError = multLangMng.GetLangStr(EnumLangID.BuidTest_CurrOverRang);
                                bUsefull = false;
                                vcstrError.Add(err);
                            }
                            break;
                        }
                    // Power steps, resistance steps, rest, pulse, cycle, stLCCCCV, stPCCCV, stSim
                    // and any other unlisted type reach here and get no range check.
                    default:
                        break;
                }
            }
            // False means at least one over-range error was added during this call.
            return bUsefull;
        }

    }
}
