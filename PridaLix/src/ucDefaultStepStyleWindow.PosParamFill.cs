/*
 * Fills the step-style panel's protection, recovery and chamber textboxes from one StepInfoT, and
 * writes adjusted values back into that same step. Most fields follow one three-way rule. A
 * literal value (type flag false, value not equal to fDefaultValue) is formatted in the display
 * unit, and its ID field is zeroed. An unset value (flag false, value equal to fDefaultValue)
 * shows an empty box. A referenced parameter (flag true) shows the name found from its ID. Unset
 * voltage and current limits and the unset capacity upper limit can be filled from the charge,
 * discharge or rest defaults in m_defPrmPrt when the form is editable, while chamber fields are
 * gated by enable bits 0 to 7 instead.
 */
using System;
using System.Windows.Forms;
namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {

        /// <summary>
        /// Fills every box in a fixed top-to-bottom order. Because stepInfo is passed by ref, the
        /// caller keeps every change made here: zeroed ID fields for literal values, defaults
        /// copied into unset limits, remapped IDs for referenced parameters, zeroed chamber fields
        /// whose enable bit is clear, and a substituted recovery time when the stored one was 0. It
        /// returns nothing; the textbox texts and the edited step are its whole result.
        /// </summary>
        private void setTNormalPosParam(ref StepInfoT stepInfo)
        {
            // Holds the ID being looked up in each referenced-parameter branch. It is reassigned
            // for every field, so it only matters between its assignment and the getParamNameByID
            // call that follows.
            UInt32 nameid = 0;
            // Shared text buffer for all fields. Every branch assigns it before the matching
            // textbox is written, so text from one field never leaks into the next box.
            string name = "";
            // One snapshot of the unit settings serves the whole method. A unit field of 0 means
            // the fallback is used: eUnit_Volt for voltage, eUnit_Curr for current, and for
            // capacity and energy the plain value divided by 3600.
            ChlParamUnitVal unit = mainForm.m_ParamUnit;

            // The group box names are set from the step before any field is filled.
            setgpbPosParamName(stepInfo);

            // Applies the read-only flag to the controls first. The same flag later decides
            // whether unset limits may take defaults, so both stay in step.
            setTNormalPosParamEnable(mainForm.m_bReadOnly);

            // Case one, a literal limit: the type flag is false and the value differs from the
            // fDefaultValue sentinel. The ID field is cleared so the step carries only the number,
            // and the number is formatted in the chosen voltage unit.
            if (stepInfo.boPrtVoltUpperType == false && stepInfo.dPrtVoltUpperValue != fDefaultValue)
            {
                stepInfo.dwPrtVoltUpper = 0;
                // A VolUnit above 0 is cast straight to EnumUnitType, and 0 selects eUnit_Volt.
                // Every voltage field below that reads unit.VolUnit uses this same rule.
                if (unit.VolUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtVoltUpperValue, (EnumUnitType)unit.VolUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                // The formatted string goes through Misc.TrimFloatStr and its return value is
                // kept. Each numeric protection and recovery field below does the same after
                // formatting.
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtVoltUpperType == false && stepInfo.dPrtVoltUpperValue == fDefaultValue)
            {
                // Case two, an unset limit: the box starts empty and only changes if a default is
                // applied below.
                name = "";
                // In read-only mode nothing is filled in, and stepInfo is left as it was,
                // including dwPrtVoltUpper. Viewing a step therefore never writes defaults into
                // it.
                if (mainForm.m_bReadOnly == false)
                {
                    // The step type picks the default set: charge steps use m_sCCPrmPrt, discharge
                    // steps m_sDCPrmPrt and rest steps m_sRestPrmPrt. The charge test runs first,
                    // and a step that matches none of the three keeps an empty box.
                    if (Misc.IsChgStep(stepInfo.btStepType))
                    {
                        // A default is used only when its magnitude exceeds fDefPrmVal. A zero or
                        // near-zero default therefore leaves the limit unset instead of being
                        // copied into the step.
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtVoltUpper = 0;
                            // The default becomes a literal value stored in the step. On the next
                            // call the value no longer equals fDefaultValue, so case one handles
                            // it.
                            stepInfo.dPrtVoltUpperValue = m_defPrmPrt.m_sCCPrmPrt.dVoltUpper;
                            if (unit.VolUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtVoltUpperValue, (EnumUnitType)unit.VolUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType))
                    {
                        // Same threshold check and copy as the charge branch, using the discharge
                        // defaults.
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtVoltUpper = 0;
                            stepInfo.dPrtVoltUpperValue = m_defPrmPrt.m_sDCPrmPrt.dVoltUpper;
                            if (unit.VolUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtVoltUpperValue, (EnumUnitType)(unit.VolUnit));
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest)
                    {
                        // Rest steps take their default from m_sRestPrmPrt under the same
                        // threshold rule.
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtVoltUpper = 0;
                            stepInfo.dPrtVoltUpperValue = m_defPrmPrt.m_sRestPrmPrt.dVoltUpper;
                            if (unit.VolUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtVoltUpperValue, (EnumUnitType)(unit.VolUnit));
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                }
            }
            else
            {
                // Case three, reached whenever the type flag is true: the limit refers to a named
                // parameter by ID, and the box shows that name.
                name = "";
                nameid = stepInfo.dwPrtVoltUpper;
                name = getParamNameByID(nameid);
                // An ID above 65536 is replaced through gGetParamNameIDByReloadID only when the
                // lookup found a name. An empty name, or an ID of 65536 or less, leaves the stored
                // ID unchanged. For example, 70000 with a name is converted, while 5 or 65536 is
                // kept.
                if (!name.Equals("") && stepInfo.dwPrtVoltUpper > 65536)
                    stepInfo.dwPrtVoltUpper = gGetParamNameIDByReloadID(stepInfo.dwPrtVoltUpper, name);
            }
            // Written after all three cases, so the box receives the literal text, the default
            // text, the parameter name or an empty string.
            itxtBoxPrtVoltUpper.Text = name;

            // Voltage lower limit follows the same three cases as the upper limit, reading the
            // lower-limit member of each default set.
            if (stepInfo.boPrtVoltLowerType == false && stepInfo.dPrtVoltLowerValue != fDefaultValue)
            {
                stepInfo.dwPrtVoltLower = 0;
                if (unit.VolUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtVoltLowerValue, (EnumUnitType)unit.VolUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtVoltLowerType == false && stepInfo.dPrtVoltLowerValue == fDefaultValue)
            {
                name = "";
                // Read-only mode again blocks the default fill-in and leaves dwPrtVoltLower
                // untouched.
                if (mainForm.m_bReadOnly == false)
                {
                    // Same order of step-type tests as for the upper limit: charge first, then
                    // discharge, then rest.
                    if (Misc.IsChgStep(stepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            stepInfo.dwPrtVoltLower = 0;
                            stepInfo.dPrtVoltLowerValue = m_defPrmPrt.m_sCCPrmPrt.dVoltLower;
                            if (unit.VolUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtVoltLowerValue, (EnumUnitType)unit.VolUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            stepInfo.dwPrtVoltLower = 0;
                            stepInfo.dPrtVoltLowerValue = m_defPrmPrt.m_sDCPrmPrt.dVoltLower;
                            if (unit.VolUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtVoltLowerValue, (EnumUnitType)unit.VolUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            stepInfo.dwPrtVoltLower = 0;
                            stepInfo.dPrtVoltLowerValue = m_defPrmPrt.m_sRestPrmPrt.dVoltLower;
                            if (unit.VolUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtVoltLowerValue, (EnumUnitType)(unit.VolUnit));
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                }
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtVoltLower;
                // The lower-limit ID goes through the same name lookup and the same conversion
                // above 65536.
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtVoltLower > 65536)
                    stepInfo.dwPrtVoltLower = gGetParamNameIDByReloadID(stepInfo.dwPrtVoltLower, name);
            }
            itxtBoxPrtVoltLower.Text = name;

            // Current upper limit has the same structure, but the unit comes from unit.CurUnit and
            // falls back to eUnit_Curr when that is 0.
            if (stepInfo.boPrtCurrUpperType == false && stepInfo.dPrtCurrUpperValue != fDefaultValue)
            {
                stepInfo.dwPrtCurrUpper = 0;
                if (unit.CurUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtCurrUpperValue, (EnumUnitType)unit.CurUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtCurrUpperType == false && stepInfo.dPrtCurrUpperValue == fDefaultValue)
            {
                name = "";
                if (mainForm.m_bReadOnly == false)
                {
                    // Charge, discharge and rest steps draw on dCurrUpper of their own default
                    // set, with the fDefPrmVal threshold applied as for voltage.
                    if (Misc.IsChgStep(stepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCurrUpper = 0;
                            stepInfo.dPrtCurrUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCurrUpper;
                            if (unit.CurUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtCurrUpperValue, (EnumUnitType)unit.CurUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCurrUpper = 0;
                            stepInfo.dPrtCurrUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCurrUpper;
                            if (unit.CurUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtCurrUpperValue, (EnumUnitType)unit.CurUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCurrUpper = 0;
                            stepInfo.dPrtCurrUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCurrUpper;
                            if (unit.CurUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtCurrUpperValue, (EnumUnitType)unit.CurUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                }
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtCurrUpper;
                name = getParamNameByID(nameid);
                // Referenced current limits use the same rule: conversion happens only above 65536
                // and only with a non-empty name.
                if (!name.Equals("") && stepInfo.dwPrtCurrUpper > 65536)
                    stepInfo.dwPrtCurrUpper = gGetParamNameIDByReloadID(stepInfo.dwPrtCurrUpper, name);
            }
            itxtBoxPrtCurrUpper.Text = name;

            // Current lower limit, handled exactly like the current upper limit but with
            // dCurrLower defaults.
            if (stepInfo.boPrtCurrLowerType == false && stepInfo.dPrtCurrLowerValue != fDefaultValue)
            {
                stepInfo.dwPrtCurrLower = 0;
                if (unit.CurUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtCurrLowerValue, (EnumUnitType)unit.CurUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtCurrLowerType == false && stepInfo.dPrtCurrLowerValue == fDefaultValue)
            {
                name = "";
                if (mainForm.m_bReadOnly == false)
                {
                    // Step types outside charge, discharge and rest leave this unset limit empty,
                    // even in editable mode.
                    if (Misc.IsChgStep(stepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCurrLower = 0;
                            stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;
                            if (unit.CurUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtCurrLowerValue, (EnumUnitType)unit.CurUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCurrLower = 0;
                            stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;
                            if (unit.CurUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtCurrLowerValue, (EnumUnitType)unit.CurUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCurrLower = 0;
                            stepInfo.dPrtCurrLowerValue = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;
                            if (unit.CurUnit > 0)
                                name = Misc.ChangeToString(stepInfo.dPrtCurrLowerValue, (EnumUnitType)unit.CurUnit);
                            else
                                name = Misc.ChangeToString(stepInfo.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                }
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtCurrLower;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtCurrLower > 65536)
                    stepInfo.dwPrtCurrLower = gGetParamNameIDByReloadID(stepInfo.dwPrtCurrLower, name);
            }
            itxtBoxPrtCurrLower.Text = name;

            // The capacity upper limit is formatted here rather than by Misc.ChangeToString. The
            // raw value is divided by 3600, scaled by the capacity unit, then printed with a
            // precision that depends on its size.
            if (stepInfo.boPrtCapUpperType == false && stepInfo.dPrtCapUpperValue != fDefaultValue)
            {
                stepInfo.dwPrtCapUpper = 0;
                // Worked example: a stored value of 7200000 gives 7200000 / 3600 = 2000 at this
                // point. The division is done in float, so very large values lose digits.
                float ah = ((float)stepInfo.dPrtCapUpperValue * 1.0f / 3600);
                if (unit.CapUnit > 0)
                {
                    // For eUnit_Ah the result is divided by 1000, so 2000 becomes 2. For eUnit_As
                    // it is multiplied by 3600, so 2000 returns to 7200000. Any other nonzero
                    // unit, and a unit of 0, keep the result of the first division.
                    if ((UInt32)EnumUnitType.eUnit_Ah == unit.CapUnit)
                        ah = ah / 1000;
                    else if ((UInt32)EnumUnitType.eUnit_As == unit.CapUnit)
                        ah = ah * 3600;
                }
                // Precision tiers: below 10 gives three decimals, 10 up to but not including 999
                // gives two, and 999 or more gives one. So 2 prints as 2.000, 500 as 500.00 and
                // 7200000 as 7200000.0 before trimming. Negative values fall into the first tier.
                string strval = "0.000";
                if (ah < 10)
                    strval = "0.000";
                else if (ah < 999)
                    strval = "0.00";
                else
                    strval = "0.0";
                // The inner Format builds a composite format string such as {0:0.000}, where the
                // doubled braces are escapes and only the inner placeholder is replaced. The outer
                // Format then applies that pattern to ah, using the current culture.
                name = String.Format(String.Format("{{0:{0}}}", strval), ah);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtCapUpperType == false && stepInfo.dPrtCapUpperValue == fDefaultValue)
            {
                name = "";
                if (mainForm.m_bReadOnly == false)
                {
                    // Charge and discharge defaults go through the same divide, scale and
                    // precision steps as a literal capacity, so a default and a typed value of
                    // equal size look the same.
                    if (Misc.IsChgStep(stepInfo.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCapUpper = 0;
                            stepInfo.dPrtCapUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCapUpper;
                            // The default has already been copied into stepInfo, so it is read
                            // back from there and converted like any literal capacity.
                            float ah = ((float)stepInfo.dPrtCapUpperValue * 1.0f / 3600);
                            if (unit.CapUnit > 0)
                            {
                                if ((UInt32)EnumUnitType.eUnit_Ah == unit.CapUnit)
                                    ah = ah / 1000;
                                else if ((UInt32)EnumUnitType.eUnit_As == unit.CapUnit)
                                    ah = ah * 3600;
                            }
                            string strval = "0.000";
                            if (ah < 10)
                                strval = "0.000";
                            else if (ah < 999)
                                strval = "0.00";
                            else
                                strval = "0.0";
                            name = String.Format(String.Format("{{0:{0}}}", strval), ah);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (Misc.IsDChgStep(stepInfo.btStepType))
                    {
                        // Discharge capacity default, taken from m_sDCPrmPrt when its magnitude
                        // exceeds fDefPrmVal.
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCapUpper = 0;
                            stepInfo.dPrtCapUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCapUpper;
                            float ah = ((float)stepInfo.dPrtCapUpperValue * 1.0f / 3600);
                            if (unit.CapUnit > 0)
                            {
                                if ((UInt32)EnumUnitType.eUnit_Ah == unit.CapUnit)
                                    ah = ah / 1000;
                                else if ((UInt32)EnumUnitType.eUnit_As == unit.CapUnit)
                                    ah = ah * 3600;
                            }
                            string strval = "0.000";
                            if (ah < 10)
                                strval = "0.000";
                            else if (ah < 999)
                                strval = "0.00";
                            else
                                strval = "0.0";
                            name = String.Format(String.Format("{{0:{0}}}", strval), ah);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                    else if (stepInfo.btStepType == EnumStepType.stRest)
                    {
                        // Rest-step capacity default, taken from m_sRestPrmPrt under the same
                        // threshold and shown through the same scaling and precision tiers.
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            stepInfo.dwPrtCapUpper = 0;
                            stepInfo.dPrtCapUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCapUpper;
                            name = Misc.ChangeToString(stepInfo.dPrtCapUpperValue, EnumUnitType.eUnit_Cap);
                            float ah = ((float)stepInfo.dPrtCapUpperValue * 1.0f / 3600);
                            if (unit.CapUnit > 0)
                            {
                                if ((UInt32)EnumUnitType.eUnit_Ah == unit.CapUnit)
                                    ah = ah / 1000;
                                else if ((UInt32)EnumUnitType.eUnit_As == unit.CapUnit)
                                    ah = ah * 3600;
                            }
                            string strval = "0.000";
                            if (ah < 10)
                                strval = "0.000";
                            else if (ah < 999)
                                strval = "0.00";
                            else
                                strval = "0.0";
                            name = String.Format(String.Format("{{0:{0}}}", strval), ah);
                            name = Misc.TrimFloatStr(ref name);
                        }
                    }
                }
            }
            else
            {
                // A referenced capacity limit shows the parameter name; no unit scaling applies to
                // names.
                name = "";
                nameid = stepInfo.dwPrtCapUpper;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtCapUpper > 65536)
                    stepInfo.dwPrtCapUpper = gGetParamNameIDByReloadID(stepInfo.dwPrtCapUpper, name);
            }
            itxtBoxPrtCapUpper.Text = name;

            // The energy upper limit reuses the capacity arithmetic with the energy unit. It
            // divides by 3600, then divides by 1000 for eUnit_Wh or multiplies by 3600 for
            // eUnit_Ws. For example, 36000 stored with eUnit_Wh gives 10 / 1000 = 0.01, shown as
            // 0.010 before trimming.
            if (stepInfo.boPrtEngUpperType == false && stepInfo.dPrtEngUpperValue != fDefaultValue)
            {
                stepInfo.dwPrtEngUpper = 0;
                float wh = ((float)stepInfo.dPrtEngUpperValue * 1.0f / 3600);
                if (unit.EngUnit > 0)
                {
                    if ((UInt32)EnumUnitType.eUnit_Wh == unit.EngUnit)
                        wh = wh / 1000;
                    else if ((UInt32)EnumUnitType.eUnit_Ws == unit.EngUnit)
                        wh = wh * 3600;
                }
                // Same three precision tiers as capacity, chosen from the scaled value.
                string strval = "0.000";
                if (wh < 10)
                    strval = "0.000";
                else if (wh < 999)
                    strval = "0.00";
                else
                    strval = "0.0";
                name = String.Format(String.Format("{{0:{0}}}", strval), wh);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtEngUpperType == false && stepInfo.dPrtEngUpperValue == fDefaultValue)
            {
                // An unset energy limit never gets a default, unlike voltage, current and
                // capacity. Its box is emptied and its ID field zeroed whether or not the form is
                // read-only.
                name = "";
                stepInfo.dwPrtEngUpper = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtEngUpper;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtEngUpper > 65536)
                    stepInfo.dwPrtEngUpper = gGetParamNameIDByReloadID(stepInfo.dwPrtEngUpper, name);
            }
            itxtBoxPrtEngUpper.Text = name;

            // Temperature limits always use eUnit_Tempture; nothing in m_ParamUnit changes how
            // they are formatted.
            if (stepInfo.boPrtTemptureUpperType == false && stepInfo.dPrtTemptureUpperValue != fDefaultValue)
            {
                stepInfo.dwPrtTemptureUpper = 0;
                name = Misc.ChangeToString(stepInfo.dPrtTemptureUpperValue, EnumUnitType.eUnit_Tempture);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtTemptureUpperType == false && stepInfo.dPrtTemptureUpperValue == fDefaultValue)
            {
                // An unset temperature limit also clears its ID field, so a value that is not
                // referenced carries no ID.
                name = "";
                stepInfo.dwPrtTemptureUpper = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtTemptureUpper;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtTemptureUpper > 65536)
                    stepInfo.dwPrtTemptureUpper = gGetParamNameIDByReloadID(stepInfo.dwPrtTemptureUpper, name);
            }
            itxtBoxPrtTempUpper.Text = name;

            // Temperature lower limit, handled the same way as the upper one.
            if (stepInfo.boPrtTemptureLowerType == false && stepInfo.dPrtTemptureLowerValue != fDefaultValue)
            {
                stepInfo.dwPrtTemptureLower = 0;
                name = Misc.ChangeToString(stepInfo.dPrtTemptureLowerValue, EnumUnitType.eUnit_Tempture);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtTemptureLowerType == false && stepInfo.dPrtTemptureLowerValue == fDefaultValue)
            {
                name = "";
                stepInfo.dwPrtTemptureLower = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtTemptureLower;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtTemptureLower > 65536)
                    stepInfo.dwPrtTemptureLower = gGetParamNameIDByReloadID(stepInfo.dwPrtTemptureLower, name);
            }
            itxtBoxPrtTempLower.Text = name;

            // Voltage difference is formatted with eUnit_Volt directly and does not read
            // unit.VolUnit, unlike the voltage limits above.
            if (stepInfo.boPrtVoltDiffType == false && stepInfo.dPrtVoltDiffValue != fDefaultValue)
            {
                stepInfo.dwPrtVoltDiff = 0;
                name = Misc.ChangeToString(stepInfo.dPrtVoltDiffValue, EnumUnitType.eUnit_Volt);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtVoltDiffType == false && stepInfo.dPrtVoltDiffValue == fDefaultValue)
            {
                // An unset difference clears both the box and its ID field.
                name = "";
                stepInfo.dwPrtVoltDiff = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtVoltDiff;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtVoltDiff > 65536)
                    stepInfo.dwPrtVoltDiff = gGetParamNameIDByReloadID(stepInfo.dwPrtVoltDiff, name);
            }
            itxtBoxPrtVoltDiff.Text = name;

            // Current difference likewise always uses eUnit_Curr, whatever unit.CurUnit holds.
            if (stepInfo.boPrtCurrDiffType == false && stepInfo.dPrtCurrDiffValue != fDefaultValue)
            {
                stepInfo.dwPrtCurrDiff = 0;
                name = Misc.ChangeToString(stepInfo.dPrtCurrDiffValue, EnumUnitType.eUnit_Curr);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtCurrDiffType == false && stepInfo.dPrtCurrDiffValue == fDefaultValue)
            {
                name = "";
                stepInfo.dwPrtCurrDiff = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtCurrDiff;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtCurrDiff > 65536)
                    stepInfo.dwPrtCurrDiff = gGetParamNameIDByReloadID(stepInfo.dwPrtCurrDiff, name);
            }
            itxtBoxPrtCurrDiff.Text = name;

            // Chamber settings use enable bits instead of type flags and sentinels; bit 0 governs
            // the working temperature. A set bit shows the value. A clear bit empties the box and
            // zeroes the field in stepInfo, so a disabled setting is stored as 0.
            if (stepInfo.mChamberParam.IsPosEnableBit(0) == true)
                name = Misc.ChangeToString(stepInfo.mChamberParam.fTempture, EnumUnitType.eUnit_Tempture);
            else
            {
                name = "";
                stepInfo.mChamberParam.fTempture = 0;
            }
            itxtBoxWorkTemp.Text = name;            

            // Bit 1 governs the chamber temperature upper limit, with the same show-or-zero rule.
            if (stepInfo.mChamberParam.IsPosEnableBit(1) == true)
                name = Misc.ChangeToString(stepInfo.mChamberParam.fTemptureUpper, EnumUnitType.eUnit_Tempture);
            else
            {
                name = "";
                stepInfo.mChamberParam.fTemptureUpper = 0;
            }
            itxtBoxTempUpper.Text = name;

            // Bit 2 governs the chamber temperature lower limit.
            if (stepInfo.mChamberParam.IsPosEnableBit(2) == true)
                name = Misc.ChangeToString(stepInfo.mChamberParam.fTemptureLower, EnumUnitType.eUnit_Tempture);
            else
            {
                name = "";
                stepInfo.mChamberParam.fTemptureLower = 0;
            }
            itxtBoxTempLower.Text = name;

            // Bits 3 to 5 govern humidity and its upper and lower limits. All three are formatted
            // with the same eUnit_Tempture unit type as the chamber temperatures.
            if (stepInfo.mChamberParam.IsPosEnableBit(3) == true)
                name = Misc.ChangeToString(stepInfo.mChamberParam.fHumidity, EnumUnitType.eUnit_Tempture);
            else
            {
                name = "";
                stepInfo.mChamberParam.fHumidity = 0;
            }
            itxtBoxRH.Text = name;

            // Bit 4 is the humidity upper limit; a clear bit zeroes fHumidityUpper in the step.
            if (stepInfo.mChamberParam.IsPosEnableBit(4) == true)
                name = Misc.ChangeToString(stepInfo.mChamberParam.fHumidityUpper, EnumUnitType.eUnit_Tempture);
            else
            {
                name = "";
                stepInfo.mChamberParam.fHumidityUpper = 0;
            }
            itxtBoxRHUpper.Text = name;

            // Bit 5 is the humidity lower limit; a clear bit zeroes fHumidityLower.
            if (stepInfo.mChamberParam.IsPosEnableBit(5) == true)
                name = Misc.ChangeToString(stepInfo.mChamberParam.fHumidityLower, EnumUnitType.eUnit_Tempture);
            else
            {
                name = "";
                stepInfo.mChamberParam.fHumidityLower = 0;
            }
            itxtBoxRHLower.Text = name;
            
            // Bits 6 and 7 govern the settling time and the timeout, both formatted with
            // eUnit_CycleID. Unlike the protection fields, no chamber value is passed through
            // TrimFloatStr.
            if (stepInfo.mChamberParam.IsPosEnableBit(6) == true)
                name = Misc.ChangeToString(stepInfo.mChamberParam.nSettlingtime, EnumUnitType.eUnit_CycleID);
            else
            {
                name = "";
                stepInfo.mChamberParam.nSettlingtime = 0;
            }
            itxtBoxSettlingtime.Text = name;

            // Bit 7 is the timeout; when clear, nTimeOut is stored as 0 and its box is emptied.
            if (stepInfo.mChamberParam.IsPosEnableBit(7) == true)
                name = Misc.ChangeToString(stepInfo.mChamberParam.nTimeOut, EnumUnitType.eUnit_CycleID);
            else
            {
                name = "";
                stepInfo.mChamberParam.nTimeOut = 0;
            }
            itxtBoxTimeOut.Text = name;

            // Recovery settings apply only to steps that are neither pulse nor cycle. For those
            // two types the three recovery boxes are emptied, and the recovery fields of stepInfo
            // are left untouched.
            if (stepInfo.btStepType != EnumStepType.stPulse && stepInfo.btStepType != EnumStepType.stCycle)
            {
                // Recovery time uses the same three cases as the limits, with no unit lookup and
                // no default fill-in.
                if (stepInfo.boRcrTimeType == false && stepInfo.dRcrTimeValue != fDefaultValue)
                {
                    stepInfo.dwRcrTime = 0;
                    // A literal recovery time of 0 is replaced in stepInfo by 10000000 before it
                    // is shown, so the caller also sees the substitute. The scaling below displays
                    // it as 10.
                    if (stepInfo.dRcrTimeValue == 0)
                        stepInfo.dRcrTimeValue = 10000000;
                    // The stored value is multiplied by 1e-6 and narrowed to float before
                    // ToString. For example, 2500000 shows as 2.5 and 10000000 as 10. ToString
                    // follows the current culture, so the decimal separator depends on system
                    // settings.
                    name = ((float)(stepInfo.dRcrTimeValue * 1e-6)).ToString();
                    name = Misc.TrimFloatStr(ref name);
                }
                else if (stepInfo.boRcrTimeType == false && stepInfo.dRcrTimeValue == fDefaultValue)
                {
                    // An unset recovery time clears its ID field, as the unset protection fields
                    // do.
                    name = "";
                    stepInfo.dwRcrTime = 0;
                }
                else
                {
                    name = "";
                    nameid = stepInfo.dwRcrTime;
                    name = getParamNameByID(nameid);
                    // Referenced recovery parameters use the same name lookup and the same
                    // conversion above 65536.
                    if (!name.Equals("") && stepInfo.dwRcrTime > 65536)
                        stepInfo.dwRcrTime = gGetParamNameIDByReloadID(stepInfo.dwRcrTime, name);
                }
                itxtBoxRcrTime.Text = name;

                // Recovery voltage follows the voltage-limit unit rule, with a VolUnit of 0
                // falling back to eUnit_Volt, and has no default fill-in.
                if (stepInfo.boRcrVoltType == false && stepInfo.dRcrVoltValue != fDefaultValue)
                {
                    stepInfo.dwRcrVolt = 0;
                    if (unit.VolUnit > 0)
                        name = Misc.ChangeToString(stepInfo.dRcrVoltValue, (EnumUnitType)unit.VolUnit);
                    else
                        name = Misc.ChangeToString(stepInfo.dRcrVoltValue, EnumUnitType.eUnit_Volt);
                    name = Misc.TrimFloatStr(ref name);
                }
                else if (stepInfo.boRcrVoltType == false && stepInfo.dRcrVoltValue == fDefaultValue)
                {
                    name = "";
                    stepInfo.dwRcrVolt = 0;
                }
                else
                {
                    name = "";
                    nameid = stepInfo.dwRcrVolt;
                    name = getParamNameByID(nameid);
                    if (!name.Equals("") && stepInfo.dwRcrVolt > 65536)
                        stepInfo.dwRcrVolt = gGetParamNameIDByReloadID(stepInfo.dwRcrVolt, name);
                }
                itxtBoxRcrVolt.Text = name;

                // Recovery current follows the current-limit unit rule and likewise takes no
                // default.
                if (stepInfo.boRcrCurrType == false && stepInfo.dRcrCurrValue != fDefaultValue)
                {
                    stepInfo.dwRcrCurr = 0;
                    if (unit.CurUnit > 0)
                        name = Misc.ChangeToString(stepInfo.dRcrCurrValue, (EnumUnitType)unit.CurUnit);
                    else
                        name = Misc.ChangeToString(stepInfo.dRcrCurrValue, EnumUnitType.eUnit_Curr);
                    name = Misc.TrimFloatStr(ref name);
                }
                else if (stepInfo.boRcrCurrType == false && stepInfo.dRcrCurrValue == fDefaultValue)
                {
                    name = "";
                    stepInfo.dwRcrCurr = 0;
                }
                else
                {
                    name = "";
                    nameid = stepInfo.dwRcrCurr;
                    name = getParamNameByID(nameid);
                    if (!name.Equals("") && stepInfo.dwRcrCurr > 65536)
                        stepInfo.dwRcrCurr = gGetParamNameIDByReloadID(stepInfo.dwRcrCurr, name);
                }
                itxtBoxRcrCurr.Text = name;
            }
            else
            {
                // Pulse and cycle steps: one empty string clears all three recovery boxes.
                name = "";
                itxtBoxRcrTime.Text = name;
                itxtBoxRcrVolt.Text = name;
                itxtBoxRcrCurr.Text = name;
            }

            // Single voltage upper and lower limits use the same three cases as the other voltage
            // fields, read unit.VolUnit, and have no default fill-in.
            if (stepInfo.boPrtSingleVoltUpperType == false && stepInfo.dPrtSingleVoltUpperValue != fDefaultValue)
            {
                stepInfo.dwPrtSingleVoltUpper = 0;
                if (unit.VolUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtSingleVoltUpperValue, (EnumUnitType)unit.VolUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtSingleVoltUpperValue, EnumUnitType.eUnit_Volt);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtSingleVoltUpperType == false && stepInfo.dPrtSingleVoltUpperValue == fDefaultValue)
            {
                name = "";
                stepInfo.dwPrtSingleVoltUpper = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtSingleVoltUpper;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtSingleVoltUpper > 65536)
                    stepInfo.dwPrtSingleVoltUpper = gGetParamNameIDByReloadID(stepInfo.dwPrtSingleVoltUpper, name);
            }
            itxtBoxPrtSingleVoltUpper.Text = name;

            // Single voltage lower limit, same handling as the upper one.
            if (stepInfo.boPrtSingleVoltLowerType == false && stepInfo.dPrtSingleVoltLowerValue != fDefaultValue)
            {
                stepInfo.dwPrtSingleVoltLower = 0;
                if (unit.VolUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtSingleVoltLowerValue, (EnumUnitType)unit.VolUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtSingleVoltLowerValue, EnumUnitType.eUnit_Volt);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtSingleVoltLowerType == false && stepInfo.dPrtSingleVoltLowerValue == fDefaultValue)
            {
                name = "";
                stepInfo.dwPrtSingleVoltLower = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtSingleVoltLower;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtSingleVoltLower > 65536)
                    stepInfo.dwPrtSingleVoltLower = gGetParamNameIDByReloadID(stepInfo.dwPrtSingleVoltLower, name);
            }
            itxtBoxPrtSingleVoltLower.Text = name;

            // Open voltage upper limit uses the same pattern and unit rule.
            if (stepInfo.boPrtOpenVoltUpperType == false && stepInfo.dPrtOpenVoltUpperValue != fDefaultValue)
            {
                stepInfo.dwPrtOpenVoltUpper = 0;
                if (unit.VolUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtOpenVoltUpperValue, (EnumUnitType)unit.VolUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtOpenVoltUpperValue, EnumUnitType.eUnit_Volt);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtOpenVoltUpperType == false && stepInfo.dPrtOpenVoltUpperValue == fDefaultValue)
            {
                name = "";
                stepInfo.dwPrtOpenVoltUpper = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtOpenVoltUpper;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtOpenVoltUpper > 65536)
                    stepInfo.dwPrtOpenVoltUpper = gGetParamNameIDByReloadID(stepInfo.dwPrtOpenVoltUpper, name);
            }
            itxtBoxPrtOpenVoltUpper.Text = name;

            // Open voltage lower limit, same pattern; an unset value zeroes dwPrtOpenVoltLower.
            if (stepInfo.boPrtOpenVoltLowerType == false && stepInfo.dPrtOpenVoltLowerValue != fDefaultValue)
            {
                stepInfo.dwPrtOpenVoltLower = 0;
                if (unit.VolUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtOpenVoltLowerValue, (EnumUnitType)unit.VolUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtOpenVoltLowerValue, EnumUnitType.eUnit_Volt);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtOpenVoltLowerType == false && stepInfo.dPrtOpenVoltLowerValue == fDefaultValue)
            {
                name = "";
                stepInfo.dwPrtOpenVoltLower = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtOpenVoltLower;
                name = getParamNameByID(nameid);
                if (!name.Equals("") && stepInfo.dwPrtOpenVoltLower > 65536)
                    stepInfo.dwPrtOpenVoltLower = gGetParamNameIDByReloadID(stepInfo.dwPrtOpenVoltLower, name);
            }
            itxtBoxPrtOpenVoltLower.Text = name;

            // Voltage inspection value is the last field filled, using the same pattern with
            // unit.VolUnit.
            if (stepInfo.boPrtVoltInspectType == false && stepInfo.dPrtVoltInspectValue != fDefaultValue)
            {
                stepInfo.dwPrtVoltInspect = 0;
                if (unit.VolUnit > 0)
                    name = Misc.ChangeToString(stepInfo.dPrtVoltInspectValue, (EnumUnitType)unit.VolUnit);
                else
                    name = Misc.ChangeToString(stepInfo.dPrtVoltInspectValue, EnumUnitType.eUnit_Volt);
                name = Misc.TrimFloatStr(ref name);
            }
            else if (stepInfo.boPrtVoltInspectType == false && stepInfo.dPrtVoltInspectValue == fDefaultValue)
            {
                name = "";
                stepInfo.dwPrtVoltInspect = 0;
            }
            else
            {
                name = "";
                nameid = stepInfo.dwPrtVoltInspect;
                name = getParamNameByID(nameid);
                // The same conversion above 65536 applies to the inspection parameter ID when a
                // name was found.
                if (!name.Equals("") && stepInfo.dwPrtVoltInspect > 65536)
                    stepInfo.dwPrtVoltInspect = gGetParamNameIDByReloadID(stepInfo.dwPrtVoltInspect, name);
            }
            itxtBoxPrtVoltInspect.Text = name;
        }
    }
}
