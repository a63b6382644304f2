/*
 * Edits the parameter cells of a step list in place, in three groups: a control parameter, the
 * three record settings (time, voltage, current) and a two-value setting kept in mProfPrtParam.
 * Each edit* method lays text boxes and unit labels from CpnCtrlParam, CpnRecordParam or
 * CpnDiffParam over a ListView cell, blanks the cell and focuses the first box. The control editor
 * copies the cell text itself. SetEditRecordParamValue and SetPrtDiffParamValue take the cell text
 * as a string instead, so it has to be read before the matching edit call blanks the cell. The
 * strSave* methods hide the editor, set m_btCtrlBindRow back to -1 and write the typed text into
 * the step data, and the record and two-value savers raise m_bStepFileEdit. A quantity's unit
 * comes from mainForm.m_ParamUnit when its field there is positive, otherwise from the step or a
 * fixed unit, and SetMainPrtParamValue strips such a unit suffix from a text.
 */
namespace PridaLix
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using OfficeOpenXml;
    using OfficeOpenXml.FormulaParsing;
    using OfficeOpenXml.Style;
    using OfficeOpenXml.Utils;

    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Commits an edited control-parameter value. line - 1 is the index into m_dataAdv and
        /// m_stepTCfg. line, clickedItem and value are ref, so the caller sees a moved row, the
        /// rewritten text and the updated item. The steps run in order: hide the editor, possibly
        /// move to the next row, pick the unit, convert the text and store the number.
        /// </summary>
        private void strSaveCtrlParamValue(ref int line, int column, ref ITEM_VALUE_SINGLE clickedItem, ITEM_VALUE_SIMPLE_STEP clickedItemSim, ref string value)
        {
            ChlParamUnitVal mParamUnit = this.mainForm.m_ParamUnit;
            // Nothing is saved unless the item's bit map already has pos_modePara set. The value
            // bit added at the end depends on this test too.
            if ((clickedItem.bitMap & bts_single_new.pos_modePara) != 0)
            {
                // The editor is hidden and m_btCtrlBindRow reset to -1 before any other step. Even
                // the early return below therefore leaves no editor open over the list.
                if (this.CpnCtrlParam.textBox1.Visible && this.CpnCtrlParam.label1.Visible)
                {
                    this.CpnCtrlParam.textBox1.Visible = false;
                    this.CpnCtrlParam.label1.Visible = false;
                    m_btCtrlBindRow = -1;
                }
                // boFromUnitGroup decides whether the method continues past the column-4 test. Any
                // column other than 4 always continues.
                bool boFromUnitGroup = false;
                // In column 4 the step type decides what happens. stRest, stStop and unlisted
                // types outside 20..22 return without storing anything. stCycle, stChgCurrVolt and
                // types 20..22 move to the next row, and stChgVolt and stDChgVolt stay on the
                // clicked row.
                if (column == 4)
                {
                    bool boNextLine = false;
                    switch (clickedItem.dwStepType)
                    {
                        case EnumStepType.stRest:
                        case EnumStepType.stStop:
                            break;

                        case EnumStepType.stCycle:
                            boNextLine = true;
                            break;

                        case EnumStepType.stChgCurrVolt:
                            boNextLine = true;
                            break;

                        case EnumStepType.stChgVolt:
                        case EnumStepType.stDChgVolt:
                            boFromUnitGroup = true;
                            break;

                        default:
                            // (byte)type - 20 is an int, and casting it to uint turns any value
                            // below 20 into a huge number. The test therefore holds only for byte
                            // values 20, 21 and 22. Example: 21 gives 1 and passes, while 5 gives
                            // -15, which becomes 4294967281 and fails.
                            if ((uint)((byte)clickedItem.dwStepType - 20) <= 2u)
                            {
                                boNextLine = true;
                            }
                            break;
                    }
                    if (boNextLine)
                    {
                        line++;
                        clickedItem = this.m_dataAdv[line - 1];
                        boFromUnitGroup = true;
                    }
                }
                else
                {
                    boFromUnitGroup = true;
                }
                if (!boFromUnitGroup)
                {
                    return;
                }
                // btUnit records the unit chosen for column 3: 0 keeps modeArg unchanged, 1 means
                // current, 2 static rate and 3 dynamic rate.
                byte btUnit = 0;
                // Only column 3 with one of the four step types listed changes the unit. For them
                // btUnit starts from the unit stored in modeArg and is then forced to match the
                // rate check boxes: static checked gives 2, neither checked gives 1, dynamic
                // checked gives 3.
                if (column == 3)
                {
                    switch (clickedItem.dwStepType)
                    {
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stCCCharge:
                        case EnumStepType.stCCDischarge:
                            btUnit = 1;
                            if (clickedItem.modeArg == EnumUnitType.eUnit_Curr)
                            {
                                btUnit = 1;
                            }
                            else if (clickedItem.modeArg == EnumUnitType.eUnit_RateStatic)
                            {
                                btUnit = 2;
                            }
                            else if (clickedItem.modeArg == EnumUnitType.eUnit_RateDynamic)
                            {
                                btUnit = 3;
                            }
                            // The static box is tested first. With both boxes checked and a
                            // current unit that is not static, the static rate wins.
                            if (this.cBoxRateStatic.Checked && (btUnit != 2))
                            {
                                btUnit = 2;
                                // m_strEditUnit gets the tagged unit string only when the check
                                // boxes change the unit. An unchanged unit leaves it holding
                                // whatever it held before.
                                this.m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_RateStatic);
                            }
                            else if (((!this.cBoxRateStatic.Checked && !this.CBoxRateDynamic.Checked) && (btUnit != 1)))
                            {
                                btUnit = 1;
                                this.m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Curr);
                            }
                            else if (this.CBoxRateDynamic.Checked && (btUnit != 3))
                            {
                                btUnit = 3;
                                this.m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_RateDynamic);
                            }
                            break;

                        default:
                            btUnit = 0;
                            break;
                    }
                }
                // modeArg is rewritten from btUnit only after the check boxes have been applied. This
                // way the conversion below uses the unit the user picked.
                if (btUnit > 0)
                {
                    if (btUnit == 1)
                    {
                        clickedItem.modeArg = EnumUnitType.eUnit_Curr;
                    }
                    else if (btUnit == 2)
                    {
                        clickedItem.modeArg = EnumUnitType.eUnit_RateStatic;
                    }
                    else if (btUnit == 3)
                    {
                        clickedItem.modeArg = EnumUnitType.eUnit_RateDynamic;
                    }
                }
                // Only text that Misc.IsMinusNumber accepts is converted and stored. Otherwise
                // value, modeArgValue and the step config stay as they were, and only the bit map
                // below can change.
                if (Misc.IsMinusNumber(value))
                {
                    double dModeArgValue = 0.0;
                    // Cycle steps are not unit-converted. The text goes through Convert.ToSingle
                    // and back through double.ToString, so "3" stays "3" and the stored number
                    // carries float precision. Convert.ToSingle throws FormatException on text it
                    // cannot parse.
                    if (EnumStepType.stCycle == clickedItem.dwStepType)
                    {
                        dModeArgValue = Convert.ToSingle(value);
                        value = dModeArgValue.ToString();
                    }
                    else if (EnumUnitType.eUnit_Curr == clickedItem.modeArg)
                    {
                        // A positive unit setting in the main form's ChlParamUnitVal overrides the
                        // step's own unit for the conversion. A setting of zero or below falls
                        // back to modeArg. The same rule holds for voltage, capacity, power and
                        // internal resistance.
                        if (mParamUnit.CurUnit > 0)
                        {
                            // With a positive CurUnit the text is both read and written back in
                            // that unit, not in modeArg, and modeArg itself is left unchanged.
                            dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)mParamUnit.CurUnit);
                            value = Misc.ChangeToString(dModeArgValue, (EnumUnitType)mParamUnit.CurUnit);
                        }
                        else
                        {
                            dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                            value = Misc.ChangeToString(dModeArgValue, clickedItem.modeArg);
                        }
                    }
                    else if (EnumUnitType.eUnit_Volt == clickedItem.modeArg)
                    {
                        if (mParamUnit.VolUnit > 0)
                        {
                            dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)mParamUnit.VolUnit);
                            value = Misc.ChangeToString(dModeArgValue, (EnumUnitType)mParamUnit.VolUnit);
                        }
                        else
                        {
                            dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                            value = Misc.ChangeToString(dModeArgValue, clickedItem.modeArg);
                        }
                    }
                    else if (EnumUnitType.eUnit_Cap != clickedItem.modeArg)
                    {
                        if (EnumUnitType.eUnit_Power == clickedItem.modeArg)
                        {
                            if (mParamUnit.PowerUnit > 0)
                            {
                                dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)mParamUnit.PowerUnit);
                                value = Misc.ChangeToString(dModeArgValue, (EnumUnitType)mParamUnit.PowerUnit);
                            }
                            else
                            {
                                dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                                value = Misc.ChangeToString(dModeArgValue, clickedItem.modeArg);
                            }
                        }
                        else if (EnumUnitType.eUnit_IR == clickedItem.modeArg)
                        {
                            if (mParamUnit.IRUnit > 0)
                            {
                                dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)mParamUnit.IRUnit);
                                value = Misc.ChangeToString(dModeArgValue, (EnumUnitType)mParamUnit.IRUnit);
                            }
                            else
                            {
                                dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                                value = Misc.ChangeToString(dModeArgValue, clickedItem.modeArg);
                            }
                        }
                        else
                        {
                            dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                            value = Misc.ChangeToString(dModeArgValue, clickedItem.modeArg);
                        }
                    }
                    else if (mParamUnit.CapUnit > 0)
                    {
                        dModeArgValue = Misc.ChangeToValue(value, (EnumUnitType)mParamUnit.CapUnit);
                        value = Misc.ChangeToString(dModeArgValue, (EnumUnitType)mParamUnit.CapUnit);
                    }
                    else
                    {
                        dModeArgValue = Misc.ChangeToValue(value, clickedItem.modeArg);
                        value = Misc.ChangeToString(dModeArgValue, clickedItem.modeArg);
                    }
                    // Together with the number, the item's m_bModeArgValueSetVar and the control
                    // config of row line - 1 are reset to false and 0. After a column-4 move these
                    // are the next row's fields, not the clicked row's.
                    clickedItem.m_bModeArgValueSetVar = false;
                    clickedItem.modeArgValue = dModeArgValue;
                    this.m_stepTCfg[line - 1].boCtlParamValType = false;
                    this.m_stepTCfg[line - 1].dwCtlParam = 0;
                    // The text is replaced with the number in the unit it was typed in, which the
                    // caller shows with that unit.
                }
                // The value bit is set for any non-empty text, converted or not, and this method
                // never clears it. Emptying the cell leaves an earlier bit in place.
                if (value.Length > 0)
                {
                    clickedItem.bitMap = clickedItem.bitMap | bts_single_new.pos_modeParaValue;
                }
            }
        }

        /// <summary>
        /// Overlays the control editor's text box and unit label on the cell, moves the cell text
        /// into the box and focuses it. A null subItem does nothing. m_btCtrlBindRow must already
        /// be a valid row of m_dataAdvSimple, because its step type picks the layout, and
        /// strSaveCtrlParamValue sets it back to -1.
        /// </summary>
        private void editCtrlParamValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            if (subItem != null)
            {
                Rectangle bounds = subItem.Bounds;
                // The cell is split into eighths, one part taking 5/8 and the other 3/8 of the
                // width, with each eighth rounded down. Cycle rows put the label left and the box
                // right, and other rows the reverse. Example: width 160 gives 20 per eighth, so a
                // non-cycle box sits at Left + 2 with width 98 and the label at Left + 100 with
                // width 57.
                if (this.m_dataAdvSimple[m_btCtrlBindRow].dwStepType == EnumStepType.stCycle)
                {
                    this.CpnCtrlParam.textBox1.Bounds = new Rectangle((bounds.Left + ((bounds.Width / 8) * 5)), (bounds.Top + 5), (((bounds.Width / 8) * 3) - 3), (bounds.Height - 3));
                    this.CpnCtrlParam.label1.Bounds = new Rectangle((bounds.Left + 2), (bounds.Top + 5), (((bounds.Width / 8) * 5) - 2), (bounds.Height - 3));
                }
                else
                {
                    this.CpnCtrlParam.label1.Bounds = new Rectangle((bounds.Left + ((bounds.Width / 8) * 5)), (bounds.Top + 5), (((bounds.Width / 8) * 3) - 3), (bounds.Height - 3));
                    this.CpnCtrlParam.textBox1.Bounds = new Rectangle((bounds.Left + 2), (bounds.Top + 5), (((bounds.Width / 8) * 5) - 2), (bounds.Height - 3));
                }
                this.CpnCtrlParam.textBox1.BorderStyle = BorderStyle.None;
                // The cell text moves into the box and the cell is emptied, so the old text does
                // not show around the overlay. Tag keeps the cell, which ties the box back to it.
                this.CpnCtrlParam.textBox1.Text = subItem.Text;
                subItem.Text = "";
                this.CpnCtrlParam.textBox1.BackColor = ckColor;
                // The label keeps m_clkCtrlBackColorInSimple, while the box takes ckColor from the
                // caller.
                this.CpnCtrlParam.label1.BackColor = this.m_clkCtrlBackColorInSimple;
                this.CpnCtrlParam.label1.Visible = true;
                this.CpnCtrlParam.textBox1.Visible = true;
                Misc.BringToFrontOfList(this.CpnCtrlParam.textBox1);
                this.CpnCtrlParam.textBox1.Tag = subItem;
                // Select and Focus put the caret in the box, so typing goes straight into it.
                this.CpnCtrlParam.textBox1.Select();
                this.CpnCtrlParam.textBox1.Focus();
            }
        }

        /// <summary>
        /// Overlays three text box and label pairs for the record settings on the cell and blanks
        /// it. Unlike the control editor it copies no cell text; SetEditRecordParamValue fills the
        /// boxes. A null subItem does nothing.
        /// </summary>
        private void editRecordParamValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            if (subItem != null)
            {
                Rectangle bounds = subItem.Bounds;
                // Widths are in 48ths: each pair is a 9/48 box followed by a 7/48 label, with
                // pairs starting at 0, 16/48 and 32/48. Example: width 480 gives boxes at Left + 2
                // (88 wide), Left + 160 and Left + 320 (90 wide), and labels 70 wide at Left + 90,
                // Left + 250 and Left + 410.
                this.CpnRecordParam.textBox1.Bounds = new Rectangle((bounds.Left + 2), (bounds.Top + 5), (((bounds.Width * 9) / 0x30) - 2), (bounds.Height - 3));
                this.CpnRecordParam.label1.Bounds = new Rectangle((bounds.Left + ((bounds.Width * 9) / 0x30)), (bounds.Top + 5), ((bounds.Width * 7) / 0x30), (bounds.Height - 3));
                this.CpnRecordParam.textBox2.Bounds = new Rectangle((bounds.Left + ((bounds.Width * 0x10) / 0x30)), (bounds.Top + 5), ((bounds.Width * 9) / 0x30), (bounds.Height - 3));
                this.CpnRecordParam.label2.Bounds = new Rectangle((bounds.Left + ((bounds.Width * 0x19) / 0x30)), (bounds.Top + 5), ((bounds.Width * 7) / 0x30), (bounds.Height - 3));
                this.CpnRecordParam.textBox3.Bounds = new Rectangle((bounds.Left + ((bounds.Width * 0x20) / 0x30)), (bounds.Top + 5), ((bounds.Width * 9) / 0x30), (bounds.Height - 3));
                this.CpnRecordParam.label3.Bounds = new Rectangle((bounds.Left + ((bounds.Width * 0x29) / 0x30)), (bounds.Top + 5), ((bounds.Width * 7) / 0x30), (bounds.Height - 3));
                this.CpnRecordParam.textBox1.BorderStyle = BorderStyle.None;
                this.CpnRecordParam.textBox2.BorderStyle = BorderStyle.None;
                this.CpnRecordParam.textBox3.BorderStyle = BorderStyle.None;
                subItem.Text = "";
                this.CpnRecordParam.textBox1.BackColor = ckColor;
                this.CpnRecordParam.textBox2.BackColor = ckColor;
                this.CpnRecordParam.textBox3.BackColor = ckColor;
                this.CpnRecordParam.label1.BackColor = this.m_clkRecBackColorInSimple;
                this.CpnRecordParam.label2.BackColor = this.m_clkRecBackColorInSimple;
                this.CpnRecordParam.label3.BackColor = this.m_clkRecBackColorInSimple;
                this.CpnRecordParam.label1.Visible = true;
                this.CpnRecordParam.textBox1.Visible = true;
                this.CpnRecordParam.label2.Visible = true;
                this.CpnRecordParam.textBox2.Visible = true;
                this.CpnRecordParam.label3.Visible = true;
                this.CpnRecordParam.textBox3.Visible = true;
                Misc.BringToFrontOfList(this.CpnRecordParam.textBox3);
                // All three boxes point their Tag at the same cell. Focus starts in the first box,
                // which SetEditRecordParamValue fills with the time.
                this.CpnRecordParam.textBox1.Tag = subItem;
                this.CpnRecordParam.textBox2.Tag = subItem;
                this.CpnRecordParam.textBox3.Tag = subItem;
                this.CpnRecordParam.textBox1.Select();
                this.CpnRecordParam.textBox1.Focus();
            }
        }

        /// <summary>
        /// Fills the record editor from cell text made of segments ended by ';', each with ':'
        /// before its value, in the order time, voltage, current. The time label is always "(S)",
        /// and the other two labels follow the main-form unit fields.
        /// </summary>
        private void SetEditRecordParamValue(string stritemText)
        {
            ChlParamUnitVal mParamUnit = this.mainForm.m_ParamUnit;
            this.CpnRecordParam.label1.Text = "(S)";
            this.CpnRecordParam.label2.Text = "(";
            // A VolUnit or CurUnit of zero or below falls back to volts or amps for the label.
            // strSaveRecordParamValue uses the same rule when it reads the typed numbers.
            if (mParamUnit.VolUnit > 0)
            {
                this.CpnRecordParam.label2.Text = this.CpnRecordParam.label2.Text + Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.VolUnit);
            }
            else
            {
                this.CpnRecordParam.label2.Text = this.CpnRecordParam.label2.Text + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
            }
            this.CpnRecordParam.label2.Text = this.CpnRecordParam.label2.Text + ")";
            this.CpnRecordParam.label3.Text = "(";
            if (mParamUnit.CurUnit > 0)
            {
                this.CpnRecordParam.label3.Text = this.CpnRecordParam.label3.Text + Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.CurUnit);
            }
            else
            {
                this.CpnRecordParam.label3.Text = this.CpnRecordParam.label3.Text + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
            }
            this.CpnRecordParam.label3.Text = this.CpnRecordParam.label3.Text + ")";
            // All three boxes are cleared before parsing. A missing or malformed segment therefore
            // leaves its box empty instead of holding text from an earlier edit.
            this.CpnRecordParam.textBox1.Text = "";
            this.CpnRecordParam.textBox2.Text = "";
            this.CpnRecordParam.textBox3.Text = "";
            string strPart = "";
            // The letter test searches all the remaining text, but only the first segment up to
            // ';' is consumed, so segments are read strictly from the front. Example:
            // "T:10S;V:4.2V;C:500mA;" gives "10", then "4.2", then "500". Text without 'T' skips
            // this step and leaves its first segment for the voltage test.
            int index = stritemText.IndexOf('T');
            if (index != -1)
            {
                index = stritemText.IndexOf(';');
                if (index != -1)
                {
                    strPart = stritemText.Substring(0, index + 1);
                    stritemText = stritemText.Substring(index + 1);
                    index = strPart.IndexOf(':');
                    if (index != -1)
                    {
                        strPart = strPart.Substring(index + 1);
                        index = strPart.IndexOf('S');
                        if (index != -1)
                        {
                            strPart = strPart.Substring(0, index);
                            this.CpnRecordParam.textBox1.Text = strPart;
                        }
                    }
                }
            }
            index = stritemText.IndexOf('V');
            if (index != -1)
            {
                index = stritemText.IndexOf(';');
                if (index != -1)
                {
                    strPart = stritemText.Substring(0, index + 1);
                    stritemText = stritemText.Substring(index + 1);
                    index = strPart.IndexOf(':');
                    if (index != -1)
                    {
                        strPart = strPart.Substring(index + 1);
                        // The prefix 'm' is looked for before 'V', so "4200mV" gives "4200" and
                        // "4.2V" gives "4.2". The unit letters are dropped because the label shows
                        // the unit.
                        index = strPart.IndexOf('m');
                        if (index == -1)
                        {
                            index = strPart.IndexOf('V');
                            if (index != -1)
                            {
                                strPart = strPart.Substring(0, index);
                                this.CpnRecordParam.textBox2.Text = strPart;
                            }
                        }
                        else
                        {
                            strPart = strPart.Substring(0, index);
                            this.CpnRecordParam.textBox2.Text = strPart;
                        }
                    }
                }
            }
            index = stritemText.IndexOf('C');
            if (index != -1)
            {
                index = stritemText.IndexOf(';');
                if (index != -1)
                {
                    strPart = stritemText.Substring(0, index + 1);
                    stritemText = stritemText.Substring(index + 1);
                    index = strPart.IndexOf(':');
                    if (index != -1)
                    {
                        strPart = strPart.Substring(index + 1);
                        // The current value ends at the first 'm', else the first 'μ', else the
                        // first 'A'. So "500mA", "20μA" and "1.5A" give "500", "20" and "1.5".
                        index = strPart.IndexOf('m');
                        if (index == -1)
                        {
                            index = strPart.IndexOf('μ');
                            if (index == -1)
                            {
                                index = strPart.IndexOf('A');
                                if (index != -1)
                                {
                                    strPart = strPart.Substring(0, index);
                                    this.CpnRecordParam.textBox3.Text = strPart;
                                }
                            }
                            else
                            {
                                strPart = strPart.Substring(0, index);
                                this.CpnRecordParam.textBox3.Text = strPart;
                            }
                        }
                        else
                        {
                            strPart = strPart.Substring(0, index);
                            this.CpnRecordParam.textBox3.Text = strPart;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the three typed record settings into clickedStepInfo after hiding the editor and
        /// resetting m_btCtrlBindRow to -1. For pulse, cycle, pause and stop steps the typed text
        /// is ignored and all three settings go back to their defaults. On every path the dwRcr*
        /// fields become 0 and the boRcr*Type flags false.
        /// </summary>
        private void strSaveRecordParamValue(int line, int column, ref StepInfoT clickedStepInfo, ref string valueT, ref string valueV, ref string valueC)
        {
            ChlParamUnitVal mParamUnit = this.mainForm.m_ParamUnit;
            // Testing only textBox1 and label1 is enough, because the edit method shows all six
            // parts together and this block hides them together.
            if (this.CpnRecordParam.textBox1.Visible && this.CpnRecordParam.label1.Visible)
            {
                this.CpnRecordParam.textBox1.Visible = false;
                this.CpnRecordParam.label1.Visible = false;
                this.CpnRecordParam.textBox2.Visible = false;
                this.CpnRecordParam.label2.Visible = false;
                this.CpnRecordParam.textBox3.Visible = false;
                this.CpnRecordParam.label3.Visible = false;
                m_btCtrlBindRow = -1;
            }
            // For other step types each setting follows the same rule. Non-empty text always marks
            // the step file edited: a number is converted and stored, and any other text stores
            // the default. Empty text stores the default too.
            if ((((clickedStepInfo.btStepType != EnumStepType.stPulse) && (clickedStepInfo.btStepType != EnumStepType.stCycle)) && ((clickedStepInfo.btStepType != EnumStepType.stPause) && (clickedStepInfo.btStepType != EnumStepType.stStop))))
            {
                if ("" != valueV)
                {
                    bool bRet = Misc.IsNumber(valueV);
                    this.m_bStepFileEdit = true;
                    if (bRet)
                    {
                        clickedStepInfo.dwRcrVolt = 0;
                        clickedStepInfo.boRcrVoltType = false;
                        if (mParamUnit.VolUnit > 0)
                        {
                            clickedStepInfo.dRcrVoltValue = Misc.ChangeToValue(valueV, (EnumUnitType)mParamUnit.VolUnit);
                        }
                        else
                        {
                            clickedStepInfo.dRcrVoltValue = Misc.ChangeToValue(valueV, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else
                    {
                        clickedStepInfo.dwRcrVolt = 0;
                        clickedStepInfo.boRcrVoltType = false;
                        clickedStepInfo.dRcrVoltValue = this.fDefaultValue;
                    }
                }
                else
                {
                    clickedStepInfo.dwRcrVolt = 0;
                    clickedStepInfo.boRcrVoltType = false;
                    // Empty text marks the step file edited only if the stored value was not
                    // already fDefaultValue.
                    if (clickedStepInfo.dRcrVoltValue != this.fDefaultValue)
                    {
                        this.m_bStepFileEdit = true;
                    }
                    clickedStepInfo.dRcrVoltValue = this.fDefaultValue;
                }
                if ("" != valueC)
                {
                    bool bRet = Misc.IsNumber(valueC);
                    this.m_bStepFileEdit = true;
                    if (bRet)
                    {
                        clickedStepInfo.dwRcrCurr = 0;
                        clickedStepInfo.boRcrCurrType = false;
                        if (mParamUnit.CurUnit > 0)
                        {
                            clickedStepInfo.dRcrCurrValue = Misc.ChangeToValue(valueC, (EnumUnitType)mParamUnit.CurUnit);
                        }
                        else
                        {
                            clickedStepInfo.dRcrCurrValue = Misc.ChangeToValue(valueC, EnumUnitType.eUnit_Curr);
                        }
                    }
                    else
                    {
                        clickedStepInfo.dwRcrCurr = 0;
                        clickedStepInfo.boRcrCurrType = false;
                        clickedStepInfo.dRcrCurrValue = this.fDefaultValue;
                    }
                }
                else
                {
                    clickedStepInfo.dwRcrCurr = 0;
                    clickedStepInfo.boRcrCurrType = false;
                    if (clickedStepInfo.dRcrCurrValue != this.fDefaultValue)
                    {
                        this.m_bStepFileEdit = true;
                    }
                    clickedStepInfo.dRcrCurrValue = this.fDefaultValue;
                }
                // Time uses 10000000 as its default instead of fDefaultValue. As with voltage and
                // current, empty text marks the file edited only when the stored value differs
                // from that default.
                if ("" == valueT)
                {
                    clickedStepInfo.dwRcrTime = 0;
                    clickedStepInfo.boRcrTimeType = false;
                    if (clickedStepInfo.dRcrTimeValue != 10000000L)
                    {
                        this.m_bStepFileEdit = true;
                    }
                    clickedStepInfo.dRcrTimeValue = 10000000L;
                }
                else
                {
                    bool bRet = Misc.IsNumber(valueT);
                    this.m_bStepFileEdit = true;
                    if (bRet)
                    {
                        clickedStepInfo.dwRcrTime = 0;
                        clickedStepInfo.boRcrTimeType = false;
                        // The number is read with eUnit_Time_MicrS, multiplied by 1000000 and
                        // truncated to ulong, so a converted 0.5 becomes 500000. A result that
                        // truncates to 0 is replaced by the default, so this method never stores a
                        // zero time.
                        clickedStepInfo.dRcrTimeValue = (ulong)(Misc.ChangeToValue(valueT, EnumUnitType.eUnit_Time_MicrS) * 1000000);
                        if (clickedStepInfo.dRcrTimeValue == 0L)
                        {
                            clickedStepInfo.dRcrTimeValue = 10000000L;
                        }
                    }
                    else
                    {
                        clickedStepInfo.dwRcrTime = 0;
                        clickedStepInfo.boRcrTimeType = false;
                        clickedStepInfo.dRcrTimeValue = 10000000L;
                    }
                }
            }
            else
            {
                // Each of the three defaults is compared before it is written. m_bStepFileEdit
                // rises only if a setting actually changes, even though any typed text is
                // discarded.
                clickedStepInfo.dwRcrTime = 0;
                clickedStepInfo.boRcrTimeType = false;
                if (clickedStepInfo.dRcrTimeValue != 10000000L)
                {
                    this.m_bStepFileEdit = true;
                }
                clickedStepInfo.dRcrTimeValue = 10000000L;
                clickedStepInfo.dwRcrVolt = 0;
                clickedStepInfo.boRcrVoltType = false;
                if (clickedStepInfo.dRcrVoltValue != this.fDefaultValue)
                {
                    this.m_bStepFileEdit = true;
                }
                clickedStepInfo.dRcrVoltValue = this.fDefaultValue;
                clickedStepInfo.dwRcrCurr = 0;
                clickedStepInfo.boRcrCurrType = false;
                if (clickedStepInfo.dRcrCurrValue != this.fDefaultValue)
                {
                    this.m_bStepFileEdit = true;
                }
                clickedStepInfo.dRcrCurrValue = this.fDefaultValue;
            }
        }

        /// <summary>
        /// Overlays two text box and label pairs on the cell for CpnDiffParam: an absolute value,
        /// then a percentage. The cell is blanked, and the boxes are left for SetPrtDiffParamValue
        /// to fill. A null subItem does nothing.
        /// </summary>
        private void editPrtDiffParamValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            if (subItem != null)
            {
                Rectangle bounds = subItem.Bounds;
                // Each pair is a 13/48 box and an 11/48 label, with the second pair starting at
                // 24/48. Example: width 480 gives boxes at Left + 2 (128 wide) and Left + 240 (130
                // wide), and labels 110 wide at Left + 130 and Left + 370.
                this.CpnDiffParam.textBox1.Bounds = new Rectangle((bounds.Left + 2), (bounds.Top + 5), (((bounds.Width * 13) / 0x30) - 2), (bounds.Height - 3));
                this.CpnDiffParam.label1.Bounds = new Rectangle((bounds.Left + ((bounds.Width * 13) / 0x30)), (bounds.Top + 5), ((bounds.Width * 11) / 0x30), (bounds.Height - 3));
                this.CpnDiffParam.textBox2.Bounds = new Rectangle((bounds.Left + ((bounds.Width * 0x18) / 0x30)), (bounds.Top + 5), ((bounds.Width * 13) / 0x30), (bounds.Height - 3));
                this.CpnDiffParam.label2.Bounds = new Rectangle((bounds.Left + ((bounds.Width * 0x25) / 0x30)), (bounds.Top + 5), ((bounds.Width * 11) / 0x30), (bounds.Height - 3));
                this.CpnDiffParam.textBox1.BorderStyle = BorderStyle.None;
                this.CpnDiffParam.textBox2.BorderStyle = BorderStyle.None;
                subItem.Text = "";
                this.CpnDiffParam.textBox1.BackColor = ckColor;
                this.CpnDiffParam.textBox2.BackColor = ckColor;
                this.CpnDiffParam.label1.BackColor = this.m_clkRecBackColorInSimple;
                this.CpnDiffParam.label2.BackColor = this.m_clkRecBackColorInSimple;
                this.CpnDiffParam.label1.Visible = true;
                this.CpnDiffParam.textBox1.Visible = true;
                this.CpnDiffParam.label2.Visible = true;
                this.CpnDiffParam.textBox2.Visible = true;
                Misc.BringToFrontOfList(this.CpnDiffParam.textBox2);
                this.CpnDiffParam.textBox1.Tag = subItem;
                this.CpnDiffParam.textBox2.Tag = subItem;
                this.CpnDiffParam.textBox1.Select();
                this.CpnDiffParam.textBox1.Focus();
            }
        }

        /// <summary>
        /// Prepares CpnDiffParam for column 0x15 (21) with a volt label, or 0x16 (22) with a
        /// current label, and the second label is always "(%)". These label units are fixed and do
        /// not follow mParamUnit. Any other column leaves labels and boxes untouched.
        /// </summary>
        private void SetPrtDiffParamValue(int col, string stritemText)
        {
            ChlParamUnitVal mParamUnit = this.mainForm.m_ParamUnit;
            int index = 0;
            switch (col)
            {
                case 0x15:
                    this.CpnDiffParam.label1.Text = "(";
                    this.CpnDiffParam.label1.Text = this.CpnDiffParam.label1.Text + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt);
                    this.CpnDiffParam.label1.Text = this.CpnDiffParam.label1.Text + ")";
                    this.CpnDiffParam.label2.Text = "(%)";
                    this.CpnDiffParam.textBox1.Text = "";
                    this.CpnDiffParam.textBox2.Text = "";
                    // Once the unit letter is present, the first box gets everything before the
                    // first '(', and the text is then cut to start at the first ')'. Example:
                    // "0.05(V) 2(%)" gives textBox1 "0.05" and leaves ") 2(%)" for the percentage.
                    index = stritemText.IndexOf("V");
                    if (index != -1)
                    {
                        index = stritemText.IndexOf("(");
                        if (index != -1)
                        {
                            this.CpnDiffParam.textBox1.Text = stritemText.Substring(0, index);
                            index = stritemText.IndexOf(")");
                            if (index != -1)
                            {
                                stritemText = stritemText.Substring(index);
                            }
                        }
                    }
                    // The percentage is the word before the next '(' after the last space.
                    // Continuing the example, ") 2(%)" is cut to ") 2", and the part after the
                    // last space, "2", goes to textBox2. Without '%' or '(' textBox2 stays empty.
                    index = stritemText.IndexOf("%");
                    if (index != -1)
                    {
                        index = stritemText.IndexOf("(");
                        if (index != -1)
                        {
                            stritemText = stritemText.Substring(0, index);
                            index = stritemText.LastIndexOf(" ");
                            if (index != -1)
                            {
                                stritemText = stritemText.Substring(index + 1);
                            }
                            this.CpnDiffParam.textBox2.Text = stritemText;
                            break;
                        }
                    }
                    break;

                case 0x16:
                    this.CpnDiffParam.label1.Text = "(";
                    this.CpnDiffParam.label1.Text = this.CpnDiffParam.label1.Text + Misc.EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr);
                    this.CpnDiffParam.label1.Text = this.CpnDiffParam.label1.Text + ")";
                    this.CpnDiffParam.label2.Text = "(%)";
                    this.CpnDiffParam.textBox1.Text = "";
                    this.CpnDiffParam.textBox2.Text = "";
                    // Same parsing as the voltage case, keyed on 'A' instead of 'V'.
                    index = stritemText.IndexOf("A");
                    if (index != -1)
                    {
                        index = stritemText.IndexOf("(");
                        if (index != -1)
                        {
                            this.CpnDiffParam.textBox1.Text = stritemText.Substring(0, index);
                            index = stritemText.IndexOf(")");
                            if (index != -1)
                            {
                                stritemText = stritemText.Substring(index);
                            }
                        }
                    }
                    index = stritemText.IndexOf("%");
                    if (index != -1)
                    {
                        index = stritemText.IndexOf("(");
                        if (index != -1)
                        {
                            stritemText = stritemText.Substring(0, index);
                            index = stritemText.LastIndexOf(" ");
                            if (index != -1)
                            {
                                stritemText = stritemText.Substring(index + 1);
                            }
                            this.CpnDiffParam.textBox2.Text = stritemText;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the two values typed into CpnDiffParam into clickedStepInfo.mProfPrtParam after
        /// hiding the editor and resetting m_btCtrlBindRow to -1. It then recomputes
        /// btProPrtEnable.
        /// </summary>
        private void strSaveDiffParamValue(int line, int column, ref StepInfoT clickedStepInfo, ref string valueNum, ref string valuePer)
        {
            ChlParamUnitVal mParamUnit = this.mainForm.m_ParamUnit;
            if (this.CpnDiffParam.textBox1.Visible && this.CpnDiffParam.label1.Visible)
            {
                this.CpnDiffParam.textBox1.Visible = false;
                this.CpnDiffParam.label1.Visible = false;
                this.CpnDiffParam.textBox2.Visible = false;
                this.CpnDiffParam.label2.Visible = false;
                m_btCtrlBindRow = -1;
            }
            // Pulse, cycle, pause and stop steps get both the voltage and the current settings
            // cleared, whichever column was edited. This does not raise m_bStepFileEdit.
            if ((((clickedStepInfo.btStepType == EnumStepType.stPulse) || (clickedStepInfo.btStepType == EnumStepType.stCycle)) || ((clickedStepInfo.btStepType == EnumStepType.stPause) || (clickedStepInfo.btStepType == EnumStepType.stStop))))
            {
                clickedStepInfo.mProfPrtParam.bTelletia_PrtVolProtect = false;
                clickedStepInfo.mProfPrtParam.dTelletia_PrtVolAbs = 0.0;
                clickedStepInfo.mProfPrtParam.dTelletia_PrtVolPerCentage = 0.0;
                clickedStepInfo.mProfPrtParam.bTelletia_CCPrtCurProtect = false;
                clickedStepInfo.mProfPrtParam.dTelletia_CCPrtCurAbs = 0.0;
                clickedStepInfo.mProfPrtParam.dTelletia_CCPrtCurPerCentage = 0.0;
            }
            else
            {
                // Column 0x15 writes the voltage fields and 0x16 the current fields, and other
                // columns change nothing here. In both cases non-empty text marks the file edited,
                // and a value that is empty or not a number is stored as 0.
                bool bProtect = false;
                switch (column)
                {
                    case 0x15:
                        if ("" != valueNum)
                        {
                            bool bRet = Misc.IsNumber(valueNum);
                            this.m_bStepFileEdit = true;
                            if (bRet)
                            {
                                // bProtect is shared by both texts of the column. Either one being
                                // a number switches the setting on, and both empty or non-numeric
                                // switch it off.
                                bProtect = true;
                                clickedStepInfo.mProfPrtParam.dTelletia_PrtVolAbs = Misc.ChangeToValue(valueNum, EnumUnitType.eUnit_Volt);
                            }
                            else
                            {
                                clickedStepInfo.mProfPrtParam.dTelletia_PrtVolAbs = 0.0;
                            }
                        }
                        else
                        {
                            clickedStepInfo.mProfPrtParam.dTelletia_PrtVolAbs = 0.0;
                        }
                        if ("" != valuePer)
                        {
                            bool bRet = Misc.IsNumber(valuePer);
                            this.m_bStepFileEdit = true;
                            if (bRet)
                            {
                                bProtect = true;
                                clickedStepInfo.mProfPrtParam.dTelletia_PrtVolPerCentage = Misc.ChangeToValue(valuePer, EnumUnitType.eUnit_Volt);
                            }
                            else
                            {
                                clickedStepInfo.mProfPrtParam.dTelletia_PrtVolPerCentage = 0.0;
                            }
                        }
                        else
                        {
                            clickedStepInfo.mProfPrtParam.dTelletia_PrtVolPerCentage = 0.0;
                        }
                        if (bProtect)
                        {
                            if (!clickedStepInfo.mProfPrtParam.bTelletia_PrtVolProtect)
                            {
                                this.m_bStepFileEdit = true;
                            }
                            clickedStepInfo.mProfPrtParam.bTelletia_PrtVolProtect = true;
                            break;
                        }
                        // The on flag is compared before it is written. Switching it marks the
                        // file edited only if its value actually changes.
                        if (clickedStepInfo.mProfPrtParam.bTelletia_PrtVolProtect)
                        {
                            this.m_bStepFileEdit = true;
                        }
                        clickedStepInfo.mProfPrtParam.bTelletia_PrtVolProtect = false;
                        break;

                    case 0x16:
                        if ("" != valueNum)
                        {
                            bool bRet = Misc.IsNumber(valueNum);
                            this.m_bStepFileEdit = true;
                            if (bRet)
                            {
                                bProtect = true;
                                clickedStepInfo.mProfPrtParam.dTelletia_CCPrtCurAbs = Misc.ChangeToValue(valueNum, EnumUnitType.eUnit_Curr);
                            }
                            else
                            {
                                clickedStepInfo.mProfPrtParam.dTelletia_CCPrtCurAbs = 0.0;
                            }
                        }
                        else
                        {
                            clickedStepInfo.mProfPrtParam.dTelletia_CCPrtCurAbs = 0.0;
                        }
                        if ("" != valuePer)
                        {
                            bool bRet = Misc.IsNumber(valuePer);
                            this.m_bStepFileEdit = true;
                            if (bRet)
                            {
                                bProtect = true;
                                clickedStepInfo.mProfPrtParam.dTelletia_CCPrtCurPerCentage = Misc.ChangeToValue(valuePer, EnumUnitType.eUnit_Curr);
                            }
                            else
                            {
                                clickedStepInfo.mProfPrtParam.dTelletia_CCPrtCurPerCentage = 0.0;
                            }
                        }
                        else
                        {
                            clickedStepInfo.mProfPrtParam.dTelletia_CCPrtCurPerCentage = 0.0;
                        }
                        if (bProtect)
                        {
                            if (!clickedStepInfo.mProfPrtParam.bTelletia_CCPrtCurProtect)
                            {
                                this.m_bStepFileEdit = true;
                            }
                            clickedStepInfo.mProfPrtParam.bTelletia_CCPrtCurProtect = true;
                        }
                        else
                        {
                            if (clickedStepInfo.mProfPrtParam.bTelletia_CCPrtCurProtect)
                            {
                                this.m_bStepFileEdit = true;
                            }
                            clickedStepInfo.mProfPrtParam.bTelletia_CCPrtCurProtect = false;
                        }
                        break;
                }
            }
            // btProPrtEnable is recomputed on every path, including the cleared step types and
            // unmatched columns. bCheckProfessPrtParamValid receives the whole mProfPrtParam, not
            // only the fields written here.
            if (this.bCheckProfessPrtParamValid(ref clickedStepInfo.mProfPrtParam))
            {
                clickedStepInfo.mProfPrtParam.btProPrtEnable = 1;
            }
            else
            {
                clickedStepInfo.mProfPrtParam.btProPrtEnable = 0;
            }
        }

        /// <summary>
        /// Cuts a value text at its unit, in place through ref: 'μ' is tried first, then 'm', then
        /// 'A', then 'V', and everything from the found letter on is dropped. Prefix letters come
        /// first, so "500mA" gives "500" instead of "500m", "3μA" gives "3" and "4.2V" gives "4.2".
        /// Text with none of these letters is left unchanged.
        /// </summary>
        private void SetMainPrtParamValue(ref string stritemText)
        {
            int index = -1;
            index = stritemText.IndexOf('μ');
            if (index != -1)
            {
                stritemText = stritemText.Substring(0, index);
            }
            else
            {
                index = stritemText.IndexOf('m');
                if (index != -1)
                {
                    stritemText = stritemText.Substring(0, index);
                }
                else
                {
                    index = stritemText.IndexOf('A');
                    if (index != -1)
                    {
                        stritemText = stritemText.Substring(0, index);
                    }
                    else
                    {
                        index = stritemText.IndexOf('V');
                        if (index != -1)
                        {
                            stritemText = stritemText.Substring(0, index);
                        }
                    }
                }
            }
        }
    }
}
