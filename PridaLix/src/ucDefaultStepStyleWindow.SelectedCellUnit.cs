/*
 * Chooses the unit label for a grid cell that is about to be edited, using the cell's column index
 * and, for columns 3 and 4, the step type of that row in m_dataAdvSimple. Most branches read a
 * unit code from mainForm.m_ParamUnit and cast it to EnumUnitType when it is positive, falling
 * back to a fixed default unit otherwise. The rate checkboxes take precedence over the configured
 * current unit. The result is written to the ref string, so when no branch assigns, the caller's
 * existing value is kept.
 */
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// nRow is used to index m_dataAdvSimple only for columns 3 and 4, so only those columns
        /// need a valid row. Every other column ignores nRow.
        /// </summary>
        public void GetCurrSelectItemUnit(ref string m_strEditUnit, int nRow, int nCol)
        {
            // The unit settings are read through this local. Each field is an integer code, and
            // only a value above zero is treated as a chosen unit.
            ChlParamUnitVal m_ParamUnit = mainForm.m_ParamUnit;

            switch (nCol)
            {
                case 3:
                    // In column 3 the unit depends on the step type. Voltage, rest, cycle and stop
                    // steps assign nothing and keep the caller's string.
                    switch (m_dataAdvSimple[nRow].dwStepType)
                    {
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stRest:
                        case EnumStepType.stCycle:
                        case EnumStepType.stStop:
                            break;

                        case EnumStepType.stChgCurr:
                        case EnumStepType.stDChgCurr:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgCurrVolt:
                            // The order sets precedence: static rate wins even if dynamic is also
                            // checked, then dynamic rate, then a configured current unit, then the
                            // default current unit.
                            if (cBoxRateStatic.Checked)
                            {
                                m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_RateStatic);
                            }
                            else if (CBoxRateDynamic.Checked)
                            {
                                m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_RateDynamic);
                            }
                            else if (0 < m_ParamUnit.CurUnit)
                            {
                                // A CurUnit of 0 or below skips this branch and falls through to
                                // eUnit_Curr.
                                m_strEditUnit = Misc.UnitStrWithTag((EnumUnitType)m_ParamUnit.CurUnit);
                            }
                            else
                            {
                                m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Curr);
                            }
                            break;

                        case EnumStepType.stDChgPower:
                        case EnumStepType.stChgPower:
                        case EnumStepType.stCCPwrPrChg:
                        case EnumStepType.stCCPwrPrDChg:
                            // Power steps, including both stCCPwr variants, take the configured
                            // power unit when its code is positive.
                            if (0 < m_ParamUnit.PowerUnit)
                            {
                                m_strEditUnit = Misc.UnitStrWithTag((EnumUnitType)m_ParamUnit.PowerUnit);
                            }
                            else
                            {
                                m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Power);
                            }
                            break;

                        case EnumStepType.stDChgRes:
                        case EnumStepType.stChgRes:
                            // Resistance steps use the IR unit code, with eUnit_IR as the
                            // fallback.
                            if (0 < m_ParamUnit.IRUnit)
                            {
                                m_strEditUnit = Misc.UnitStrWithTag((EnumUnitType)m_ParamUnit.IRUnit);
                            }
                            else
                            {
                                m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_IR);
                            }
                            break;
                    }
                    break;

                case 4:
                    // Column 4 gets a voltage unit only for the listed step types. For example,
                    // stCCPwrPrChg shows a power unit in column 3 and a voltage unit here.
                    // Unlisted types leave the string unchanged.
                    switch (m_dataAdvSimple[nRow].dwStepType)
                    {
                        case EnumStepType.stChgVolt:
                        case EnumStepType.stChgCurrVolt:
                        case EnumStepType.stDChgCurrVolt:
                        case EnumStepType.stCCPreCCVChg:
                        case EnumStepType.stCVChgNOCutoff:
                        case EnumStepType.stCCPwrPrChg:
                        case EnumStepType.stCCPwrPrDChg:
                            if (0 < m_ParamUnit.VolUnit)
                            {
                                m_strEditUnit = Misc.UnitStrWithTag((EnumUnitType)m_ParamUnit.VolUnit);
                            }
                            else
                            {
                                m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                            }
                            break;
                    }
                    break;

                case 5:
                case 10:
                case 11:
                    // This uses the same precedence as the current branch of column 3, but it does
                    // not check the step type.
                    if (cBoxRateStatic.Checked)
                    {
                        m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_RateStatic);
                    }
                    else if (CBoxRateDynamic.Checked)
                    {
                        m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_RateDynamic);
                    }
                    else if (0 < m_ParamUnit.CurUnit)
                    {
                        m_strEditUnit = Misc.UnitStrWithTag((EnumUnitType)m_ParamUnit.CurUnit);
                    }
                    else
                    {
                        m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Curr);
                    }
                    break;

                case 6:
                case 12:
                case 13:
                case 17:
                case 18:
                    // All five of these columns share the voltage unit, falling back to eUnit_Volt
                    // when VolUnit is not positive.
                    if (0 < m_ParamUnit.VolUnit)
                    {
                        m_strEditUnit = Misc.UnitStrWithTag((EnumUnitType)m_ParamUnit.VolUnit);
                    }
                    else
                    {
                        m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                    }
                    break;

                case 8:
                case 14:
                    // Columns 8 and 14 share the capacity unit code.
                    if (0 < m_ParamUnit.CapUnit)
                    {
                        m_strEditUnit = Misc.UnitStrWithTag((EnumUnitType)m_ParamUnit.CapUnit);
                    }
                    else
                    {
                        m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap);
                    }
                    break;

                case 19:
                case 20:
                    // Temperature has no configurable code, so it always gets the same label.
                    m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Tempture);
                    break;

                case 15:
                    // Column 15 uses the energy unit code, with eUnit_Eng as the fallback.
                    if (0 < m_ParamUnit.EngUnit)
                    {
                        m_strEditUnit = Misc.UnitStrWithTag((EnumUnitType)m_ParamUnit.EngUnit);
                    }
                    else
                    {
                        m_strEditUnit = Misc.UnitStrWithTag(EnumUnitType.eUnit_Eng);
                    }
                    break;

                // These columns explicitly assign no unit. Any column not listed in this switch
                // behaves the same way.
                case 7:
                case 9:
                case 16:
                    break;
            }
        }
    }
}
