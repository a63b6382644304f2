/*
 * Builds the display text for one protection or recording parameter of a test step, and updates
 * the step record passed by ref to match. For each parameter position, the PrtAndRecParam flags
 * pick one of three paths. A literal value is formatted in the chosen display unit. A literal
 * equal to the fDefaultValue sentinel gives blank text, or for some limits a default chosen by
 * step type. When bDefaultType is set, the ID stored in the step is shown as a parameter name
 * looked up through parentForm. The form fields mParamUnit, m_defPrmPrt, m_bReadOnly,
 * fDefaultValue and fDefPrmVal steer these choices, so callers should read StepInfoT again after
 * the call.
 */
using System;
using System.Windows.Forms;


namespace PridaLix
{
    public partial class winFormStepOtherParam : System.Windows.Forms.Form
    {

        /// <summary>
        /// Returns the text for the parameter at eStepTPrmPos. stepInfoT is passed by ref because
        /// several branches clear or remap its dw ID fields and copy defaults into its value
        /// fields. nPrtAndRecParam supplies the literal value, the bDefaultType flag and, for the
        /// chamber case, the nChamberParam code. Any position the switch does not handle returns an
        /// empty string and leaves stepInfoT unchanged.
        /// </summary>
        private string GetStepTPrmPosValue(EnumStepTPrmPos eStepTPrmPos, ref StepInfoT stepInfoT, PrtAndRecParam nPrtAndRecParam)
        {
            // Starts empty, so every path that assigns nothing returns "". That includes read-only
            // default paths, missing defaults, false bDefaultType on the difference cases and
            // unmatched chamber codes.
            string text = "";
            // Scratch copy of the step's stored ID. Only the name-lookup branches use it, and each
            // case reloads it from its own dw field first.
            uint num = 0U;

            #region 获取对应EnumStepTPrmPos枚举值 参数信息
            // Each case from recovery time to single-cell voltage lower runs the same three-way
            // test on bDefaultType and dParamValue. The cases differ only in which dw field they
            // touch, which unit family formats the value, whether a scaling step is applied, and
            // whether defaults are filled in. The two difference cases and the chamber case use
            // their own tests instead.
            switch (eStepTPrmPos)
            {
                // Recovery time uses no unit table. The value is cast to float and printed
                // directly, so mParamUnit has no effect here.
                case EnumStepTPrmPos.ePos_RcrTime:
                    // First branch: a literal value is present, meaning bDefaultType is false and
                    // the value differs from the fDefaultValue sentinel. The comparison is exact
                    // floating-point equality, so a value that only comes close to the sentinel
                    // still counts as a literal and is formatted.
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)//参数值默认参数类型不为空(bDefaultType 记录参数信息，默认参数还是灵活参数类型)
                    {
                        // A literal now holds the value, so the stored parameter ID is cleared to
                        // 0. If a later call takes the name-lookup branch, it will look up ID 0.
                        stepInfoT.dwRcrTime = 0;
                        // A literal of zero is replaced by 10 before formatting, so a recovery
                        // time of 0 appears as "10". The replacement is written to the
                        // nPrtAndRecParam argument, not to stepInfoT.
                        if (nPrtAndRecParam.dParamValue == 0)
                        {
                            nPrtAndRecParam.dParamValue = 10;
                        }
                        // Casting to float drops double precision before ToString. ToString uses
                        // the current culture's decimal separator; for example, 2.5 prints as
                        // "2.5" under a culture that uses a point.
                        text = ((float)nPrtAndRecParam.dParamValue).ToString();
                        // Every formatted string in this method passes through Misc.TrimFloatStr
                        // as its final step, both by ref and through the returned value.
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else//如果参数值为空并且参数类型为默认参数类型
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Second branch: bDefaultType is false and the value equals the
                            // sentinel. The field is shown blank and its ID is cleared, and for
                            // recovery time no default is substituted.
                            text = "";
                            stepInfoT.dwRcrTime = 0;

                        }
                        else//如果参数值为空并且参数类型为灵活参数类型
                        {
                            // Third branch, taken whenever bDefaultType is true; dParamValue is
                            // ignored here. The step's stored ID is passed to
                            // parentForm.getParamNameByID, and the returned name becomes the
                            // displayed text.
                            text = "";
                            num = stepInfoT.dwRcrTime;
                            text = parentForm.getParamNameByID(num);
                            // The ID is remapped only when a name was found and the ID is strictly
                            // greater than 65536U. For example, ID 70000 with name "X" is replaced
                            // by gGetParamNameIDByReloadID(70000, "X"), while ID 65536 or 500 is
                            // kept. The text returned is still the name found for the old ID.
                            if (!text.Equals("") && stepInfoT.dwRcrTime > 65536U)
                            {
                                stepInfoT.dwRcrTime = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwRcrTime, text);
                            }
                        }
                    break;
                // Recovery voltage follows the same three branches. Its literal is formatted in
                // mParamUnit.VolUnit when that unit is above zero.
                case EnumStepTPrmPos.ePos_RcrVolt:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwRcrVolt = 0;
                        // VolUnit is cast to EnumUnitType through uint. A value not above zero
                        // falls back to eUnit_Volt, so an unset unit still produces text.
                        if (mParamUnit.VolUnit > 0)
                        {
                            // For voltage and current the raw stored value goes to ChangeToString
                            // unchanged. Unlike the energy and capacity cases further down, this
                            // method applies no scaling of its own.
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Volt);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Sentinel literal: blank text and a cleared ID. Recovery voltage has
                            // no step-type defaults.
                            text = "";
                            stepInfoT.dwRcrVolt = 0;
                        }
                        else
                        {
                            text = "";
                            // Same name resolution and remapping rule as recovery time, applied to
                            // dwRcrVolt.
                            num = stepInfoT.dwRcrVolt;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwRcrVolt > 65536U)
                            {
                                stepInfoT.dwRcrVolt = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwRcrVolt, text);
                            }
                        }
                    break;
                // Recovery current mirrors recovery voltage, but takes mParamUnit.CurUnit with
                // eUnit_Curr as the fallback.
                case EnumStepTPrmPos.ePos_RcrCurr:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        // The literal replaces any parameter reference, so the ID is cleared
                        // before formatting.
                        stepInfoT.dwRcrCurr = 0;
                        // Same unit selection as voltage, using the current unit family. A CurUnit
                        // not above zero formats in eUnit_Curr.
                        if (mParamUnit.CurUnit > 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Curr);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Sentinel literal: blank text and a cleared dwRcrCurr.
                            text = "";
                            stepInfoT.dwRcrCurr = 0;
                        }
                        else
                        {
                            text = "";
                            // Name lookup for the current ID, with the same above-65536U remapping
                            // condition.
                            num = stepInfoT.dwRcrCurr;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwRcrCurr > 65536U)
                            {
                                stepInfoT.dwRcrCurr = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwRcrCurr, text);
                            }
                        }
                    break;
                // Lower current protection limit. Unlike the recording cases, a sentinel literal
                // here can be replaced by a default from m_defPrmPrt, chosen by the step type.
                case EnumStepTPrmPos.ePos_PrtCurrLower:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        // A literal value clears the ID, the same as in every other first branch.
                        stepInfoT.dwPrtCurrLower = 0;
                        if (mParamUnit.CurUnit > 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Curr);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Sentinel literal: text stays "" unless a default is applied below.
                            // This branch does not clear dwPrtCurrLower itself, so the old ID
                            // survives whenever no default applies.
                            text = "";
                            // In read-only mode no default is applied and stepInfoT is left
                            // untouched, so the field simply shows blank.
                            if (!m_bReadOnly)//非只读
                            {
                                // Step types are tested in a fixed order: charge, then discharge,
                                // then rest. The first match picks the default set (m_sCCPrmPrt,
                                // m_sDCPrmPrt or m_sRestPrmPrt), and any other step type gets no
                                // default.
                                if (Misc.IsChgStep(stepInfoT.btStepType))//如果步骤类型属于充电步骤
                                {
                                    //充电有默认值
                                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal)
                                    {
                                        // Reached only when the default's magnitude exceeds
                                        // fDefPrmVal. A default at or below that threshold counts
                                        // as absent and leaves the field blank.
                                        stepInfoT.dwPrtCurrLower = 0;
                                        // The default is copied into the step's value field and
                                        // the ID is cleared, so the step now carries the default
                                        // as if it were a literal value.
                                        stepInfoT.dPrtCurrLowerValue = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;
                                        // The default is formatted with the same CurUnit rule as a
                                        // literal current.
                                        if (mParamUnit.CurUnit > 0)
                                        {
                                            text = Misc.ChangeToString(stepInfoT.dPrtCurrLowerValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                                        }
                                        else//默认单位
                                        {
                                            text = Misc.ChangeToString(stepInfoT.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                        }
                                        text = Misc.TrimFloatStr(ref text);
                                    }
                                }
                                else
                                    if (Misc.IsDChgStep(stepInfoT.btStepType))//如果步骤类型属于放电步骤
                                    {
                                        //放电有默认值
                                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal)
                                        {
                                            // Discharge steps follow the same copy-and-format
                                            // steps, using the m_sDCPrmPrt lower current.
                                            stepInfoT.dwPrtCurrLower = 0;
                                            stepInfoT.dPrtCurrLowerValue = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;
                                            if (mParamUnit.CurUnit > 0)
                                            {
                                                text = Misc.ChangeToString(stepInfoT.dPrtCurrLowerValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                                            }
                                            else//默认单位
                                            {
                                                text = Misc.ChangeToString(stepInfoT.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                            }
                                            text = Misc.TrimFloatStr(ref text);
                                        }
                                    }
                                    else
                                        if (stepInfoT.btStepType == EnumStepType.stRest)//如果步骤类型属于搁置步骤
                                        {
                                            //搁置有默认值
                                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal)
                                            {
                                                // Rest steps are matched by comparing with
                                                // EnumStepType.stRest directly, not through a Misc
                                                // helper. They then take the m_sRestPrmPrt lower
                                                // current.
                                                stepInfoT.dwPrtCurrLower = 0;
                                                stepInfoT.dPrtCurrLowerValue = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;
                                                if (mParamUnit.CurUnit > 0)
                                                {
                                                    text = Misc.ChangeToString(stepInfoT.dPrtCurrLowerValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                                                }
                                                else//默认单位
                                                {
                                                    text = Misc.ChangeToString(stepInfoT.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);
                                                }
                                                text = Misc.TrimFloatStr(ref text);
                                            }
                                        }
                            }
                        }
                        else
                        {
                            // bDefaultType is set, so the lower-current ID is resolved to a name.
                            text = "";
                            num = stepInfoT.dwPrtCurrLower;
                            text = parentForm.getParamNameByID(num);
                            // Same rule as elsewhere: a non-empty name and an ID above 65536U
                            // trigger remapping through parentForm.
                            if (!text.Equals("") && stepInfoT.dwPrtCurrLower > 65536U)
                            {
                                stepInfoT.dwPrtCurrLower = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtCurrLower, text);
                            }
                        }
                    break;
                // Energy upper limit. The stored value is divided by 3600, adjusted according to
                // EngUnit, and printed with a number of decimals that depends on its size.
                case EnumStepTPrmPos.ePos_PrtEngUpper:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        // The literal replaces any referenced parameter, so dwPrtEngUpper is
                        // cleared.
                        stepInfoT.dwPrtEngUpper = 0;
                        
                        // Base scaling in single precision: the raw value divided by 3600. For
                        // example, 7200 becomes 2.
                        float temp = (float)nPrtAndRecParam.dParamValue * 1.0f / 3600.0f; ;
                        // An EngUnit not above zero keeps the base scaling.
                        if (mParamUnit.EngUnit > 0)
                        {

                            // EngUnit 1538 divides the result by a further 1000, and 1536
                            // multiplies it back by 3600. Any other value keeps raw/3600. For raw
                            // 7200 these give 0.002, 7200 and 2 respectively.
                            if (1538 == mParamUnit.EngUnit)
                            {
                                temp /= 1000.0f;
                            }
                            else if (1536 == mParamUnit.EngUnit)
                            {
                                temp *= 3600.0f;
                            }
                        }
                        // Fewer decimals are shown as the number grows. Below 10 gets three
                        // places, 10 up to but not including 999 gets two, and 999 and above gets
                        // one. Negative values fall in the first band.
                        String tempStr = "0.000";
                        if (temp < 10)
                            tempStr = "0.000";
                        else if (temp < 999)
                            tempStr = "0.00";
                        else
                            tempStr = "0.0";
                        // The inner Format builds a pattern such as "{0:0.000}", with doubled
                        // braces escaping to single ones. The outer Format applies that pattern to
                        // temp. For example, temp 2 gives "2.000" and temp 12.5 gives "12.50"
                        // under a culture that uses a point.
                        text = String.Format(String.Format("{{0:{0}}}", tempStr), temp);
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Sentinel literal: blank text and a cleared ID. Energy has no
                            // step-type defaults.
                            text = "";
                            stepInfoT.dwPrtEngUpper = 0;
                        }
                        else
                        {
                            text = "";
                            // Name lookup for the energy ID; the displayed text is the name, never
                            // a scaled number.
                            num = stepInfoT.dwPrtEngUpper;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtEngUpper > 65536U)
                            {
                                stepInfoT.dwPrtEngUpper = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtEngUpper, text);
                            }
                        }
                    break;
                // Upper temperature limit. It is always formatted in eUnit_Tempture: mParamUnit is
                // not consulted and no default is applied.
                case EnumStepTPrmPos.ePos_PrtTemptureUpper:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        // The ID is cleared before the temperature literal is formatted.
                        stepInfoT.dwPrtTemptureUpper = 0;
                        text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Tempture);

                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Sentinel literal: blank text and a cleared temperature ID.
                            text = "";
                            stepInfoT.dwPrtTemptureUpper = 0;
                        }
                        else
                        {
                            text = "";
                            // Name lookup and remapping for dwPrtTemptureUpper.
                            num = stepInfoT.dwPrtTemptureUpper;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtTemptureUpper > 65536U)
                            {
                                stepInfoT.dwPrtTemptureUpper = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtTemptureUpper, text);
                            }
                        }
                    break;
                // Lower temperature limit mirrors the upper one, using dwPrtTemptureLower and the
                // fixed temperature unit.
                case EnumStepTPrmPos.ePos_PrtTemptureLower:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwPrtTemptureLower = 0;
                        text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Tempture);

                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Blank text and a cleared ID when the literal is the sentinel.
                            text = "";
                            stepInfoT.dwPrtTemptureLower = 0;
                        }
                        else
                        {
                            text = "";
                            // Name lookup and remapping for dwPrtTemptureLower.
                            num = stepInfoT.dwPrtTemptureLower;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtTemptureLower > 65536U)
                            {
                                stepInfoT.dwPrtTemptureLower = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtTemptureLower, text);
                            }
                        }
                    break;
                // Voltage inspection takes the recovery-voltage shape: VolUnit selection for
                // literals, no defaults, and name lookup when bDefaultType is set.
                case EnumStepTPrmPos.ePos_PrtVoltInspect:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwPrtVoltInspect = 0;
                        if (mParamUnit.VolUnit > 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Volt);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Sentinel literal: blank text and a cleared dwPrtVoltInspect.
                            text = "";
                            stepInfoT.dwPrtVoltInspect = 0;
                        }
                        else
                        {
                            text = "";
                            // Name lookup for the inspection ID.
                            num = stepInfoT.dwPrtVoltInspect;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtVoltInspect > 65536U)
                            {
                                stepInfoT.dwPrtVoltInspect = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtVoltInspect, text);
                            }
                        }
                    break;
                // Upper current limit mirrors the lower current case. The difference is that
                // defaults come from each default set's dCurrUpper.
                case EnumStepTPrmPos.ePos_PrtCurrUpper:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwPrtCurrUpper = 0;
                        if (mParamUnit.CurUnit > 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Curr);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // As in the lower-current case, dwPrtCurrUpper keeps its old ID
                            // whenever read-only mode or a missing default leaves the text blank.
                            text = "";
                            if (!m_bReadOnly)//非只读
                            {
                                // Charge is checked first, then discharge, then rest, for the
                                // upper-current default.
                                if (Misc.IsChgStep(stepInfoT.btStepType))//如果步骤类型属于充电步骤
                                {
                                    //充电有默认值
                                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal)
                                    {
                                        // A default passed the fDefPrmVal magnitude test. It is
                                        // stored as the step's value, the ID is cleared, and the
                                        // default is formatted like a literal current.
                                        stepInfoT.dwPrtCurrUpper = 0;
                                        stepInfoT.dPrtCurrUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCurrUpper;
                                        if (mParamUnit.CurUnit > 0)
                                        {
                                            text = Misc.ChangeToString(stepInfoT.dPrtCurrUpperValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                                        }
                                        else//默认单位
                                        {
                                            text = Misc.ChangeToString(stepInfoT.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                        }
                                        text = Misc.TrimFloatStr(ref text);
                                    }
                                }
                                else
                                    if (Misc.IsDChgStep(stepInfoT.btStepType))//如果步骤类型属于放电步骤
                                    {
                                        //放电有默认值
                                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal)
                                        {
                                            // Discharge default for the upper current limit.
                                            stepInfoT.dwPrtCurrUpper = 0;
                                            stepInfoT.dPrtCurrUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCurrUpper;
                                            if (mParamUnit.CurUnit > 0)
                                            {
                                                text = Misc.ChangeToString(stepInfoT.dPrtCurrUpperValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                                            }
                                            else//默认单位
                                            {
                                                text = Misc.ChangeToString(stepInfoT.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                            }
                                            text = Misc.TrimFloatStr(ref text);
                                        }
                                    }
                                    else
                                        if (stepInfoT.btStepType == EnumStepType.stRest)//如果步骤类型属于搁置步骤
                                        {
                                            //搁置有默认值
                                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal)
                                            {
                                                // Rest default for the upper current limit.
                                                stepInfoT.dwPrtCurrUpper = 0;
                                                stepInfoT.dPrtCurrUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCurrUpper;
                                                if (mParamUnit.CurUnit > 0)
                                                {
                                                    text = Misc.ChangeToString(stepInfoT.dPrtCurrUpperValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                                                }
                                                else//默认单位
                                                {
                                                    text = Misc.ChangeToString(stepInfoT.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);
                                                }
                                                text = Misc.TrimFloatStr(ref text);
                                            }
                                        }
                            }
                        }
                        else
                        {
                            text = "";
                            // Name lookup and remapping for dwPrtCurrUpper.
                            num = stepInfoT.dwPrtCurrUpper;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtCurrUpper > 65536U)
                            {
                                stepInfoT.dwPrtCurrUpper = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtCurrUpper, text);
                            }
                        }
                    break;
                // Upper voltage limit. Same default logic as the current limits, but defaults come
                // from dVoltUpper and formatting uses VolUnit or eUnit_Volt.
                case EnumStepTPrmPos.ePos_PrtVoltUpper:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwPrtVoltUpper = 0;
                        if (mParamUnit.VolUnit > 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Volt);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            text = "";
                            // Read-only mode returns blank and leaves dwPrtVoltUpper and
                            // dPrtVoltUpperValue unchanged.
                            if (!m_bReadOnly)//非只读
                            {
                                if (Misc.IsChgStep(stepInfoT.btStepType))//如果步骤类型属于充电步骤
                                {
                                    //充电有默认值
                                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal)
                                    {
                                        // Charge default: copied into the step and formatted in
                                        // the voltage unit.
                                        stepInfoT.dwPrtVoltUpper = 0;
                                        stepInfoT.dPrtVoltUpperValue = m_defPrmPrt.m_sCCPrmPrt.dVoltUpper;
                                        if (mParamUnit.VolUnit > 0)
                                        {
                                            text = Misc.ChangeToString(stepInfoT.dPrtVoltUpperValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                                        }
                                        else//默认单位
                                        {
                                            text = Misc.ChangeToString(stepInfoT.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                        }
                                        text = Misc.TrimFloatStr(ref text);
                                    }
                                }
                                else
                                    if (Misc.IsDChgStep(stepInfoT.btStepType))//如果步骤类型属于放电步骤
                                    {
                                        //放电有默认值
                                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal)
                                        {
                                            // Discharge default for the upper voltage limit.
                                            stepInfoT.dwPrtVoltUpper = 0;
                                            stepInfoT.dPrtVoltUpperValue = m_defPrmPrt.m_sDCPrmPrt.dVoltUpper;
                                            if (mParamUnit.VolUnit > 0)
                                            {
                                                text = Misc.ChangeToString(stepInfoT.dPrtVoltUpperValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                                            }
                                            else//默认单位
                                            {
                                                text = Misc.ChangeToString(stepInfoT.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                            }
                                            text = Misc.TrimFloatStr(ref text);
                                        }
                                    }
                                    else
                                        if (stepInfoT.btStepType == EnumStepType.stRest)//如果步骤类型属于搁置步骤
                                        {
                                            //搁置有默认值
                                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal)
                                            {
                                                // Rest default for the upper voltage limit.
                                                stepInfoT.dwPrtVoltUpper = 0;
                                                stepInfoT.dPrtVoltUpperValue = m_defPrmPrt.m_sRestPrmPrt.dVoltUpper;
                                                if (mParamUnit.VolUnit > 0)
                                                {
                                                    text = Misc.ChangeToString(stepInfoT.dPrtVoltUpperValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                                                }
                                                else//默认单位
                                                {
                                                    text = Misc.ChangeToString(stepInfoT.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);
                                                }
                                                text = Misc.TrimFloatStr(ref text);
                                            }
                                        }
                            }
                        }
                        else
                        {
                            text = "";
                            // Name lookup and remapping for dwPrtVoltUpper.
                            num = stepInfoT.dwPrtVoltUpper;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtVoltUpper > 65536U)
                            {
                                stepInfoT.dwPrtVoltUpper = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtVoltUpper, text);
                            }
                        }
                    break;
                // Lower voltage limit mirrors the upper one, with defaults from dVoltLower.
                case EnumStepTPrmPos.ePos_PrtVoltLower:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwPrtVoltLower = 0;
                        if (mParamUnit.VolUnit > 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Volt);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            text = "";
                            // Without read-only mode a default may be filled in; otherwise the
                            // field stays blank and its ID is kept.
                            if (!m_bReadOnly)//非只读
                            {
                                if (Misc.IsChgStep(stepInfoT.btStepType))//如果步骤类型属于充电步骤
                                {
                                    //充电有默认值
                                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal)
                                    {
                                        // Charge default for the lower voltage limit.
                                        stepInfoT.dwPrtVoltLower = 0;
                                        stepInfoT.dPrtVoltLowerValue = m_defPrmPrt.m_sCCPrmPrt.dVoltLower;
                                        if (mParamUnit.VolUnit > 0)
                                        {
                                            text = Misc.ChangeToString(stepInfoT.dPrtVoltLowerValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                                        }
                                        else//默认单位
                                        {
                                            text = Misc.ChangeToString(stepInfoT.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                        }
                                        text = Misc.TrimFloatStr(ref text);
                                    }
                                }
                                else
                                    if (Misc.IsDChgStep(stepInfoT.btStepType))//如果步骤类型属于放电步骤
                                    {
                                        //放电有默认值
                                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal)
                                        {
                                            // Discharge default for the lower voltage limit.
                                            stepInfoT.dwPrtVoltLower = 0;
                                            stepInfoT.dPrtVoltLowerValue = m_defPrmPrt.m_sDCPrmPrt.dVoltLower;
                                            if (mParamUnit.VolUnit > 0)
                                            {
                                                text = Misc.ChangeToString(stepInfoT.dPrtVoltLowerValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                                            }
                                            else//默认单位
                                            {
                                                text = Misc.ChangeToString(stepInfoT.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                            }
                                            text = Misc.TrimFloatStr(ref text);
                                        }
                                    }
                                    else
                                        if (stepInfoT.btStepType == EnumStepType.stRest)//如果步骤类型属于搁置步骤
                                        {
                                            //搁置有默认值
                                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal)
                                            {
                                                // Rest default for the lower voltage limit.
                                                stepInfoT.dwPrtVoltLower = 0;
                                                stepInfoT.dPrtVoltLowerValue = m_defPrmPrt.m_sRestPrmPrt.dVoltLower;
                                                if (mParamUnit.VolUnit > 0)
                                                {
                                                    text = Misc.ChangeToString(stepInfoT.dPrtVoltLowerValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                                                }
                                                else//默认单位
                                                {
                                                    text = Misc.ChangeToString(stepInfoT.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);
                                                }
                                                text = Misc.TrimFloatStr(ref text);
                                            }
                                        }
                            }
                        }
                        else
                        {
                            text = "";
                            // Name lookup and remapping for dwPrtVoltLower.
                            num = stepInfoT.dwPrtVoltLower;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtVoltLower > 65536U)
                            {
                                stepInfoT.dwPrtVoltLower = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtVoltLower, text);
                            }
                        }
                    break;
                // Capacity upper limit. It combines the energy-style scaling (CapUnit 1282 divides
                // by a further 1000, 1280 multiplies back by 3600) with the step-type defaults
                // used by the voltage and current limits.
                case EnumStepTPrmPos.ePos_PrtCapUpper:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwPrtCapUpper = 0;
                        // For example, raw 36000 becomes 10. If CapUnit leaves the base scaling in
                        // place, that falls in the two-decimal band and prints as "10.00".
                        float temp = (float)nPrtAndRecParam.dParamValue * 1.0f / 3600.0f; 
                        if (mParamUnit.CapUnit > 0)
                        {

                            if (1282 == mParamUnit.CapUnit)
                            {
                                temp /= 1000.0f;
                            }
                            else if (1280 == mParamUnit.CapUnit)
                            {
                                temp *= 3600.0f;
                            }
                        }
                        String tempStr = "0.000";
                        if (temp < 10)
                            tempStr = "0.000";
                        else if (temp < 999)
                            tempStr = "0.00";
                        else
                            tempStr = "0.0";
                        // Same two-stage format as for energy: build the "{0:0.00}"-style pattern,
                        // then apply it.
                        text = String.Format(String.Format("{{0:{0}}}", tempStr), temp);
                        {
                            text = Misc.TrimFloatStr(ref text);
                        }
                        
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            // Sentinel literal: blank text unless a capacity default applies
                            // below.
                            text = "";
                            if (!m_bReadOnly)//非只读
                            {
                                if (Misc.IsChgStep(stepInfoT.btStepType))//如果步骤类型属于充电步骤
                                {
                                    //充电有默认值
                                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal)
                                    {
                                        // The charge default is stored as the step's capacity
                                        // value and then goes through the same /3600, CapUnit and
                                        // decimal-band steps as a literal.
                                        stepInfoT.dwPrtCapUpper = 0;
                                        stepInfoT.dPrtCapUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCapUpper;
                                        // The default is scaled from dPrtCapUpperValue, which was
                                        // just set, so the shown text matches what the step now
                                        // holds.
                                        float temp = (float)stepInfoT.dPrtCapUpperValue * 1.0f / 3600.0f; ;
                                        if (mParamUnit.CapUnit > 0)
                                        {

                                            if (1282 == mParamUnit.CapUnit)
                                            {
                                                temp /= 1000.0f;
                                            }
                                            else if (1280 == mParamUnit.CapUnit)
                                            {
                                                temp *= 3600.0f;
                                            }
                                        }
                                        String tempStr = "0.000";
                                        if (temp < 10)
                                            tempStr = "0.000";
                                        else if (temp < 999)
                                            tempStr = "0.00";
                                        else
                                            tempStr = "0.0";
                                        text = String.Format(String.Format("{{0:{0}}}", tempStr), temp);
                                        {
                                            text = Misc.TrimFloatStr(ref text);
                                        }
                                    }
                                }
                                else
                                    if (Misc.IsDChgStep(stepInfoT.btStepType))//如果步骤类型属于放电步骤
                                    {
                                        //放电有默认值
                                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal)
                                        {
                                            // The discharge capacity default takes the same
                                            // scaling and formatting steps.
                                            stepInfoT.dwPrtCapUpper = 0;
                                            stepInfoT.dPrtCapUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCapUpper;
                                            float temp = (float)stepInfoT.dPrtCapUpperValue * 1.0f / 3600.0f; ;
                                            if (mParamUnit.CapUnit > 0)
                                            {

                                                if (1282 == mParamUnit.CapUnit)
                                                {
                                                    temp /= 1000.0f;
                                                }
                                                else if (1280 == mParamUnit.CapUnit)
                                                {
                                                    temp *= 3600.0f;
                                                }
                                            }
                                            String tempStr = "0.000";
                                            if (temp < 10)
                                                tempStr = "0.000";
                                            else if (temp < 999)
                                                tempStr = "0.00";
                                            else
                                                tempStr = "0.0";
                                            text = String.Format(String.Format("{{0:{0}}}", tempStr), temp);
                                            {
                                                text = Misc.TrimFloatStr(ref text);
                                            }
                                        }
                                    }
                                    else
                                        if (stepInfoT.btStepType == EnumStepType.stRest)//如果步骤类型属于搁置步骤
                                        {
                                            //搁置有默认值
                                            if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal)
                                            {
                                                // Rest default for the capacity limit.
                                                stepInfoT.dwPrtCapUpper = 0;
                                                stepInfoT.dPrtCapUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCapUpper;
                                                text = Misc.ChangeToString(stepInfoT.dPrtCapUpperValue, EnumUnitType.eUnit_Cap);
                                                
                                                // Scaling and decimal bands match the literal
                                                // capacity path. For example, a rest default of 7200
                                                // prints as "2.000" when CapUnit keeps the base
                                                // scaling.
                                                float temp = (float)stepInfoT.dPrtCapUpperValue * 1.0f / 3600.0f; ;
                                                if (mParamUnit.CapUnit > 0)
                                                {

                                                    if (1282 == mParamUnit.CapUnit)
                                                    {
                                                        temp /= 1000.0f;
                                                    }
                                                    else if (1280 == mParamUnit.CapUnit)
                                                    {
                                                        temp *= 3600.0f;
                                                    }
                                                }
                                                String tempStr = "0.000";
                                                if (temp < 10)
                                                    tempStr = "0.000";
                                                else if (temp < 999)
                                                    tempStr = "0.00";
                                                else
                                                    tempStr = "0.0";
                                                text = String.Format(String.Format("{{0:{0}}}", tempStr), temp);

                                                {
                                                    text = Misc.TrimFloatStr(ref text);
                                                }
                                            }
                                        }
                            }
                        }
                        else
                        {
                            text = "";
                            // Name lookup and remapping for dwPrtCapUpper. The name is shown
                            // without any scaling.
                            num = stepInfoT.dwPrtCapUpper;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtCapUpper > 65536U)
                            {
                                stepInfoT.dwPrtCapUpper = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtCapUpper, text);
                            }
                        }
                    break;
                // Single-cell voltage upper limit: VolUnit selection for literals, no defaults.
                case EnumStepTPrmPos.ePos_PrtSingleVoltUpper:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwPrtSingleVoltUpper = 0;
                        if (mParamUnit.VolUnit > 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Volt);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            text = "";
                            // Sentinel literal: blank text and a cleared ID.
                            stepInfoT.dwPrtSingleVoltUpper = 0;
                        }
                        else
                        {
                            text = "";
                            // Name lookup for the single-cell upper ID.
                            num = stepInfoT.dwPrtSingleVoltUpper;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtSingleVoltUpper > 65536U)
                            {
                                stepInfoT.dwPrtSingleVoltUpper = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtSingleVoltUpper, text);
                            }
                        }
                    break;
                // Single-cell voltage lower limit mirrors the upper one.
                case EnumStepTPrmPos.ePos_PrtSingleVoltLower:
                    if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue != fDefaultValue)
                    {
                        stepInfoT.dwPrtSingleVoltLower = 0;
                        if (mParamUnit.VolUnit > 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                        }
                        else//默认单位
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Volt);
                        }
                        text = Misc.TrimFloatStr(ref text);
                    }
                    else
                        if (!nPrtAndRecParam.bDefaultType && nPrtAndRecParam.dParamValue == fDefaultValue)
                        {
                            text = "";
                            // Blank text and a cleared dwPrtSingleVoltLower for the sentinel
                            // literal.
                            stepInfoT.dwPrtSingleVoltLower = 0;
                        }
                        else
                        {
                            text = "";
                            // Name lookup and remapping for the single-cell lower ID.
                            num = stepInfoT.dwPrtSingleVoltLower;
                            text = parentForm.getParamNameByID(num);
                            if (!text.Equals("") && stepInfoT.dwPrtSingleVoltLower > 65536U)
                            {
                                stepInfoT.dwPrtSingleVoltLower = parentForm.gGetParamNameIDByReloadID(stepInfoT.dwPrtSingleVoltLower, text);
                            }
                        }
                    break;
                // Voltage difference uses the opposite test to the other cases. The value is shown
                // only when bDefaultType is true, and then as a literal number rather than a
                // looked-up name. stepInfoT is not touched in this case.
                case EnumStepTPrmPos.ePos_PrtVoltDiff:
                    if (nPrtAndRecParam.bDefaultType)
                    {
                        // Zero is shown as blank. Any other value is formatted in eUnit_Volt
                        // whatever mParamUnit holds.
                        if (nPrtAndRecParam.dParamValue != 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Volt);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    break;
                // Current difference works like voltage difference, with eUnit_Curr and the same
                // zero-means-blank rule.
                case EnumStepTPrmPos.ePos_PrtCurrDiff:
                    if (nPrtAndRecParam.bDefaultType)
                    {
                        if (nPrtAndRecParam.dParamValue != 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Curr);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    break;
                // Chamber parameter: nChamberParam says what dParamValue means. Codes are matched
                // by exact equality, so a combined code such as 3 matches no branch and returns
                // "".
                case EnumStepTPrmPos.ePos_ChamberParam://更改为包含温度、循环ID(20170818)
                    // Code 1 formats the value as a temperature, with 0 treated as empty. Codes 2,
                    // 4, 8, 16 and 32 below do the same.
                    if (nPrtAndRecParam.nChamberParam == 1)//i_High_Temp
                    {
                        if (nPrtAndRecParam.dParamValue != 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Tempture);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    else if (nPrtAndRecParam.nChamberParam == 2)//i_Low_Temp
                    {
                        // Code 2: temperature text, or blank for 0.
                        if (nPrtAndRecParam.dParamValue != 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Tempture);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    else if (nPrtAndRecParam.nChamberParam == 4)
                    {
                        // Code 4: temperature text, or blank for 0.
                        if (nPrtAndRecParam.dParamValue != 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Tempture);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    else if (nPrtAndRecParam.nChamberParam == 8)
                    {
                        // Code 8: temperature text, or blank for 0.
                        if (nPrtAndRecParam.dParamValue != 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Tempture);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    else if (nPrtAndRecParam.nChamberParam == 16)
                    {
                        // Code 16: temperature text, or blank for 0.
                        if (nPrtAndRecParam.dParamValue != 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Tempture);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    else if (nPrtAndRecParam.nChamberParam == 32)
                    {
                        // Code 32: temperature text, or blank for 0.
                        if (nPrtAndRecParam.dParamValue != 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_Tempture);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    else if (nPrtAndRecParam.nChamberParam == 64)//LoopID(20170818)
                    {
                        // For code 64, zero is a valid value and only negative values are blanked.
                        // For example, 0 gives the formatted zero and -1 gives "".
                        if (nPrtAndRecParam.dParamValue >= 0)
                        {
                            // This value is formatted with eUnit_CycleID instead of the
                            // temperature unit.
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_CycleID);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    else if (nPrtAndRecParam.nChamberParam == 128)//Nesting(20170818)
                    {
                        // Code 128 follows the same non-negative rule and uses eUnit_CycleID.
                        if (nPrtAndRecParam.dParamValue >= 0)
                        {
                            text = Misc.ChangeToString(nPrtAndRecParam.dParamValue, EnumUnitType.eUnit_CycleID);
                            text = Misc.TrimFloatStr(ref text);
                        }
                        else
                            text = "";
                    }
                    // The chamber case reads only nPrtAndRecParam and never changes stepInfoT.
                    break;
            }
            #endregion
            // Returns the text. Any ID clearing, remapping or default copying done above is
            // already visible to the caller through the ref parameter.
            return text;
        }

    }
}
