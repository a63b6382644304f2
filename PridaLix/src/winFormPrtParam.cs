/*
 * Edits the protection limits and climate chamber settings of one step in a list of StepInfoT
 * records. Units come from a ChlParamUnitVal, and per-type defaults come from a CDefPrmPrt. On
 * Load, the selected step's values are formatted into text boxes; an unset value (the
 * fDefaultValue sentinel) shows as empty or, when not read-only, as the charge, discharge or rest
 * default, which is also written into the step. GetParam reverses this: it parses each box back
 * into the step, falling back to defaults or the sentinel for empty or unparsable text, and sets
 * the chamber enable bits. OK and the two copy buttons call GetParam first, and the copy buttons
 * then push the step's protection parameters onto other steps; KeyPress filters restrict typing,
 * and Leave handlers warn on humidity outside 0 to 100.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace PridaLix
{
    /// <summary>
    /// Form whose work splits into two halves that must stay symmetric: winFormPrtParam_Load moves
    /// step data into the boxes, and GetParam moves box text back into the same step. Fields up to
    /// label3 and the last four are designer controls; the block from fDefaultValue to m_bReadOnly
    /// holds the dialog's state.
    /// </summary>
    public class winFormPrtParam : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnSaveAllStep;
        private Button btnSaveByStep;
        private Label stxtUnitEng;
        private Label stxtUnitCap;
        private Label stxtUnitCurrLow;
        private Label stxtUnitCurrUpper;
        private Label label32;
        private Label stxtUnitVoltLow;
        private Label stxtUnitVolt;
        private TextBox itxtBoxPrtTempLower;
        private TextBox itxtBoxPrtEngUpper;
        private TextBox itxtBoxPrtTempUpper;
        private Label stxtPrtTemptureLower;
        private Label stxtPrtTemptureUpper;
        private Label stxtPrtEngUper;
        private TextBox itxtBoxPrtCapUpper;
        private TextBox itxtBoxPrtCurrLower;
        private TextBox itxtBoxPrtCurrUpper;
        private TextBox itxtBoxPrtVoltUpper;
        private TextBox itxtBoxPrtVoltLower;
        private Label stxtPrtCapUper;
        private Label stxtPrtCurrLower;
        private Label stxtPrtCurrUper;
        private Label stxtPrtVoltLower;
        private Label stxtPrtVoltUper;
        private Label label31;
        private GroupBox gpbProtect;
        private GroupBox gpbTemp;
        private TextBox itxtBoxSettlingtime;
        private Label stxtDuration;
        private Label label2;
        private TextBox itxtBoxTimeOut;
        private Label stxtTimeOut;
        private Label label6;
        private TextBox itxtBoxRHLower;
        private Label stxtRHLower;
        private Label label10;
        private TextBox itxtBoxTempLower;
        private Label stxtTempLower;
        private Label label4;
        private Label label9;
        private TextBox itxtBoxRHUpper;
        private Label stxtRHUpper;
        private Label label7;
        private TextBox itxtBoxRH;
        private Label stxtWorkRH;
        private TextBox itxtBoxTempUpper;
        private Label stxtTempUpper;
        private Label label5;
        private TextBox itxtBoxWorkTemp;
        private Label stxtWorkTemp;
        private Label label3;
        /// <summary>
        /// Sentinel stored in a step's limit fields to mean "no limit set". Load compares against
        /// it to decide between showing a value and leaving the box empty, and GetParam writes it
        /// back for any limit that ends up with neither typed text nor a usable default.
        /// </summary>
        public double fDefaultValue = -99999;
        /// <summary>
        /// Threshold for treating a CDefPrmPrt default as present: a default is applied only when
        /// its absolute value exceeds this, so a default of 0 (or anything within 0.00001 of it)
        /// counts as "no default" and the sentinel is kept instead.
        /// </summary>
        public float fDefPrmVal = 0.00001F;
        /// <summary>
        /// Step list shared with the caller; the dialog edits the entry at m_nStepRow and, through
        /// the copy buttons, passes other entries to CopyOnlyStepPrtParam.
        /// </summary>
        private List<StepInfoT> m_stepTCfg = null;
        /// <summary>
        /// Per-type defaults: m_sCCPrmPrt is read for steps where Misc.IsChgStep is true,
        /// m_sDCPrmPrt where Misc.IsDChgStep is true, and m_sRestPrmPrt for stRest; other step
        /// types never get a default.
        /// </summary>
        private CDefPrmPrt m_defPrmPrt = null;
        /// <summary>
        /// Unit codes for voltage, current, capacity and energy; a code of 0 makes every method
        /// fall back to the fixed units (volt, the current unit, the capacity unit, the energy
        /// unit) and the V, mA, mAh, mWh labels.
        /// </summary>
        private ChlParamUnitVal mParamUnit;
        /// <summary>
        /// Index of the edited step; Load, GetParam and the copy handlers return early when it is
        /// negative, so the list is only indexed with a non-negative row.
        /// </summary>
        private int m_nStepRow = 0;
        /// <summary>
        /// Only Load reads this: when true, unset voltage, current and capacity limits stay empty
        /// instead of being filled from defaults; GetParam still applies defaults regardless.
        /// </summary>
        public bool m_bReadOnly = false;
        private GroupBox groupBox1;
        private Button btnCancel;
        private Button btnOK;

        /// <summary>
        /// Only stores references here; nothing is read from the step until the Load event fires,
        /// so the controls created by InitializeComponent are still empty at this point.
        /// </summary>
        public winFormPrtParam(List<StepInfoT> vcStep, ChlParamUnitVal chlUnitVal, CDefPrmPrt mdefPrmPrt, bool bReadOnly, int nStepid)
        {
            InitializeComponent();
            m_stepTCfg = vcStep;
            m_nStepRow = nStepid;
            mParamUnit = chlUnitVal;
            m_defPrmPrt = mdefPrmPrt;
            m_bReadOnly = bReadOnly;
        }

        /// <summary>
        /// Runs once when the form is shown: localizes captions, sets unit labels, then fills every
        /// box from the selected step. For voltage, current and capacity, an unset limit on an
        /// editable dialog is replaced by the step-type default both on screen and in the step
        /// itself, so the default is already written even if the user later cancels.
        /// </summary>
        private void winFormPrtParam_Load(object sender, EventArgs e)
        {
            btnSaveAllStep.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyPrtParamToAll);
            btnSaveByStep.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyParamToStepType);
            stxtPrtVoltUper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltUper);
            stxtPrtVoltLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtVoltLower);
            stxtPrtCurrUper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrUper);
            stxtPrtCurrLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCurrLower);
            stxtPrtCapUper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtCapUper);
            stxtPrtEngUper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtEngUper);
            stxtPrtTemptureUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
            stxtPrtTemptureLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
            gpbProtect.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ProtectMainChlStopCond);
            gpbTemp.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_gpbTempSet);
            stxtWorkTemp.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_WorkTempture);
            stxtTempUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureUpper);
            stxtTempLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PrtTemptureLower);
            stxtWorkRH.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_WorkHumidity);
            stxtRHUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityUp);
            stxtRHLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityDown);
            stxtDuration.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Settlingtime);
            stxtTimeOut.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_TimeOut);

            // Each unit label uses the configured unit when its code is positive; with code 0 the
            // hard-coded unit text is used, matching the fallback unit that ChangeToString and
            // ChangeToValue receive elsewhere in this class.
            if (mParamUnit.VolUnit > 0)
            {
                string sUnit = Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.VolUnit);
                stxtUnitVolt.Text = sUnit;
                stxtUnitVoltLow.Text = sUnit;
            }
            else
            {
                stxtUnitVolt.Text = "V";
                stxtUnitVoltLow.Text = "V";
            }

            if (mParamUnit.CurUnit > 0)
            {
                string sUnit = Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.CurUnit);
                stxtUnitCurrUpper.Text = sUnit;
                stxtUnitCurrLow.Text = sUnit;
            }
            else
            {
                stxtUnitCurrUpper.Text = "mA";
                stxtUnitCurrLow.Text = "mA"; ;
            }

            if (mParamUnit.CapUnit > 0)
            {
                string sUnit = Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.CapUnit);
                stxtUnitCap.Text = sUnit;
            }
            else
            {
                stxtUnitCap.Text = "mAh";
            }

            if (mParamUnit.EngUnit > 0)
            {
                string sUnit = Misc.EnumUnitTypeToUnitStr((EnumUnitType)mParamUnit.EngUnit);
                stxtUnitEng.Text = sUnit;
            }
            else
            {
                stxtUnitEng.Text = "mWh";
            }

            // With a negative row only the captions and unit labels are set and every box stays
            // empty; GetParam and the copy handlers make the same check.
            if (m_nStepRow < 0)
                return;

            // Every read and write below goes through sti, so the limits shown and any defaults
            // written apply to this one entry only.
            StepInfoT sti = m_stepTCfg[m_nStepRow];
            EnumStepType sType = sti.btStepType;

            // The per-type copy button is relabelled with the step's type name, e.g. the copy
            // caption, a space, the type string and the steps suffix, so the user sees which steps
            // btnSaveByStep_Click will overwrite.
            string strName = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyParamToStepType)
                + " "
                + Misc.EnumStepTypeToStr(sType)
                + multLangMng.GetLangStr(EnumLangID.BuildTest_Steps);
            btnSaveByStep.Text = strName;

            // strPrt is reused for every box in turn; each limit's branches assign it before the
            // matching text box is set.
            String strPrt = "";
            // Both branches below require the limit's type flag to be false. A stored value other
            // than the sentinel is formatted in the configured unit, or in volts when the unit
            // code is 0.
            if ((sti.boPrtVoltUpperType == false) && (sti.dPrtVoltUpperValue != fDefaultValue))
            {
                sti.dwPrtVoltUpper = 0;

                if (mParamUnit.VolUnit > 0)
                {
                    strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                         (EnumUnitType)mParamUnit.VolUnit);
                }
                else
                {
                    strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                         EnumUnitType.eUnit_Volt);
                }


                strPrt = Misc.TrimFloatStr(ref strPrt);

            }
            else if ((sti.boPrtVoltUpperType == false) && (sti.dPrtVoltUpperValue == fDefaultValue))
            {
                strPrt = "";

                if (false == m_bReadOnly)
                {
                    // Charge is tested before discharge and rest, so the first matching category
                    // picks which default set supplies the value; a step type outside all three
                    // keeps the empty box.
                    if (Misc.IsChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            sti.dwPrtVoltUpper = 0;
                            sti.dPrtVoltUpperValue = m_defPrmPrt.m_sCCPrmPrt.dVoltUpper;

                            if (mParamUnit.VolUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                     (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                     EnumUnitType.eUnit_Volt);
                            }


                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }

                    }
                    else if (Misc.IsDChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            sti.dwPrtVoltUpper = 0;
                            sti.dPrtVoltUpperValue = m_defPrmPrt.m_sDCPrmPrt.dVoltUpper;

                            if (mParamUnit.VolUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                    (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                    EnumUnitType.eUnit_Volt);
                            }

                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                    else if (sti.btStepType == EnumStepType.stRest)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal)
                        {
                            sti.dwPrtVoltUpper = 0;
                            sti.dPrtVoltUpperValue = m_defPrmPrt.m_sRestPrmPrt.dVoltUpper;

                            if (mParamUnit.VolUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                     (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                     EnumUnitType.eUnit_Volt);
                            }

                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                }
            }

            // At this point strPrt holds either the formatted stored value, the formatted default,
            // or empty text when neither applies.
            itxtBoxPrtVoltUpper.Text = strPrt;

            // Lower voltage follows the same pattern as the upper limit, reading dVoltLower from
            // the matching default set.
            if ((sti.boPrtVoltLowerType == false) && (sti.dPrtVoltLowerValue != fDefaultValue))
            {
                sti.dwPrtVoltLower = 0;

                if (mParamUnit.VolUnit > 0)
                {
                    strPrt = Misc.ChangeToString(sti.dPrtVoltLowerValue,
                        (EnumUnitType)mParamUnit.VolUnit);
                }
                else
                {
                    strPrt = Misc.ChangeToString(sti.dPrtVoltLowerValue,
                        EnumUnitType.eUnit_Volt);
                }


                strPrt = Misc.TrimFloatStr(ref strPrt);
            }
            else if ((sti.boPrtVoltLowerType == false) && (sti.dPrtVoltLowerValue == fDefaultValue))
            {
                strPrt = "";

                if (false == m_bReadOnly)
                {
                    if (Misc.IsChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            sti.dwPrtVoltLower = 0;
                            sti.dPrtVoltLowerValue = m_defPrmPrt.m_sCCPrmPrt.dVoltLower;

                            if (mParamUnit.VolUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltLowerValue,
                                     (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltLowerValue,
                                     EnumUnitType.eUnit_Volt);
                            }

                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }

                    }
                    else if (Misc.IsDChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            sti.dwPrtVoltLower = 0;
                            sti.dPrtVoltLowerValue = m_defPrmPrt.m_sDCPrmPrt.dVoltLower;

                            if (mParamUnit.VolUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltLowerValue,
                                    (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltLowerValue,
                                    EnumUnitType.eUnit_Volt);
                            }
                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                    else if (sti.btStepType == EnumStepType.stRest)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal)
                        {
                            sti.dwPrtVoltLower = 0;
                            sti.dPrtVoltLowerValue = m_defPrmPrt.m_sRestPrmPrt.dVoltLower;

                            if (mParamUnit.VolUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltLowerValue,
                                     (EnumUnitType)mParamUnit.VolUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtVoltLowerValue,
                                     EnumUnitType.eUnit_Volt);
                            }
                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                }
            }

            itxtBoxPrtVoltLower.Text = strPrt;

            // Current limits use CurUnit and fall back to the current unit type, otherwise
            // mirroring the voltage handling including the read-only check.
            if ((sti.boPrtCurrUpperType == false) && (sti.dPrtCurrUpperValue != fDefaultValue))
            {
                sti.dwPrtCurrUpper = 0;

                if (mParamUnit.CurUnit > 0)
                {
                    strPrt = Misc.ChangeToString(sti.dPrtCurrUpperValue,
                         (EnumUnitType)mParamUnit.CurUnit);
                }
                else
                {
                    strPrt = Misc.ChangeToString(sti.dPrtCurrUpperValue,
                         EnumUnitType.eUnit_Curr);
                }

                strPrt = Misc.TrimFloatStr(ref strPrt);
            }
            else if ((sti.boPrtCurrUpperType == false) && (sti.dPrtCurrUpperValue == fDefaultValue))
            {
                strPrt = "";

                if (false == m_bReadOnly)
                {
                    if (Misc.IsChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            sti.dwPrtCurrUpper = 0;
                            sti.dPrtCurrUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCurrUpper;

                            if (mParamUnit.CurUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrUpperValue,
                                    (EnumUnitType)mParamUnit.CurUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrUpperValue,
                                    EnumUnitType.eUnit_Curr);
                            }

                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }

                    }
                    else if (Misc.IsDChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            sti.dwPrtCurrUpper = 0;
                            sti.dPrtCurrUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCurrUpper;

                            if (mParamUnit.CurUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrUpperValue,
                                    (EnumUnitType)mParamUnit.CurUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrUpperValue,
                                     EnumUnitType.eUnit_Curr);
                            }

                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                    else if (sti.btStepType == EnumStepType.stRest)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal)
                        {
                            sti.dwPrtCurrUpper = 0;
                            sti.dPrtCurrUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCurrUpper;

                            if (mParamUnit.CurUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrUpperValue,
                                     (EnumUnitType)mParamUnit.CurUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrUpperValue,
                                     EnumUnitType.eUnit_Curr);
                            }

                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                }
            }

            itxtBoxPrtCurrUpper.Text = strPrt;

            // Lower current limit: same stored-value, default and empty cases as the upper current
            // limit, using dCurrLower.
            if ((sti.boPrtCurrLowerType == false) && (sti.dPrtCurrLowerValue != fDefaultValue))
            {
                sti.dwPrtCurrLower = 0;

                if (mParamUnit.CurUnit > 0)
                {
                    strPrt = Misc.ChangeToString(sti.dPrtCurrLowerValue,
                        (EnumUnitType)mParamUnit.CurUnit);
                }
                else
                {
                    strPrt = Misc.ChangeToString(sti.dPrtCurrLowerValue,
                         EnumUnitType.eUnit_Curr);
                }

                strPrt = Misc.TrimFloatStr(ref strPrt);
            }
            else if ((sti.boPrtCurrLowerType == false) && (sti.dPrtCurrLowerValue == fDefaultValue))
            {
                strPrt = "";

                if (false == m_bReadOnly)
                {
                    if (Misc.IsChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            sti.dwPrtCurrLower = 0;
                            sti.dPrtCurrLowerValue = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;

                            if (mParamUnit.CurUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrLowerValue,
                                     (EnumUnitType)mParamUnit.CurUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrLowerValue,
                                    EnumUnitType.eUnit_Curr);
                            }

                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }

                    }
                    else if (Misc.IsDChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            sti.dwPrtCurrLower = 0;
                            sti.dPrtCurrLowerValue = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;

                            if (mParamUnit.CurUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrLowerValue,
                                    (EnumUnitType)mParamUnit.CurUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrLowerValue,
                                     EnumUnitType.eUnit_Curr);
                            }
                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                    else if (sti.btStepType == EnumStepType.stRest)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal)
                        {
                            sti.dwPrtCurrLower = 0;
                            sti.dPrtCurrLowerValue = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;

                            if (mParamUnit.CurUnit > 0)
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrLowerValue,
                                    (EnumUnitType)mParamUnit.CurUnit);
                            }
                            else
                            {
                                strPrt = Misc.ChangeToString(sti.dPrtCurrLowerValue,
                                     EnumUnitType.eUnit_Curr);
                            }

                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                }
            }
            itxtBoxPrtCurrLower.Text = strPrt;

            // Capacity is not formatted by ChangeToString; the stored value is divided by 3600 and
            // then scaled by the capacity unit before a precision is chosen by magnitude.
            if ((sti.boPrtCapUpperType == false) && (sti.dPrtCapUpperValue != fDefaultValue))
            {
                sti.dwPrtCapUpper = 0;
                // The value is cast to float before dividing, so very large stored values lose
                // precision. Example: 36000000 / 3600 gives 10000; with the Ah unit code this
                // becomes 10 below; with CapUnit 0, mAh or any other unit it stays 10000.
                float nCap = ((float)sti.dPrtCapUpperValue) / 3600.0f;
                if (mParamUnit.CapUnit > 0)
                {
                    if ((uint)EnumUnitType.eUnit_mAh == mParamUnit.CapUnit)
                    {
                        nCap = nCap * 1F;
                    }
                    else if ((uint)EnumUnitType.eUnit_Ah == mParamUnit.CapUnit)
                    {
                        nCap = nCap / 1000F;
                    }
                }

                // Precision shrinks as the number grows: below 10 three decimals, below 999 two,
                // otherwise one. Example: 10 falls in the middle band and is formatted as 10.00;
                // 2.5 becomes 2.500; 1200 becomes 1200.0.
                string range = "0.000";
                if (nCap < 10)
                {
                    range = "0.000";
                }
                else if (nCap < 999)
                {
                    range = "0.00";
                }
                else
                {
                    range = "0.0";
                }
                // The inner Format builds a format string such as {0:0.00} (doubled braces escape
                // to single ones), and the outer Format applies it to nCap.
                strPrt = string.Format(string.Format("{{0:{0}}}", range), nCap);
                strPrt = Misc.TrimFloatStr(ref strPrt);
            }
            else if ((sti.boPrtCapUpperType == false) && (sti.dPrtCapUpperValue == fDefaultValue))
            {
                // Unset capacity on an editable dialog takes the CC, DC or rest default, and each
                // default goes through the same divide-by-3600 scaling and precision bands as a
                // stored value.
                strPrt = "";

                if (false == m_bReadOnly)
                {
                    if (Misc.IsChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            sti.dwPrtCapUpper = 0;
                            sti.dPrtCapUpperValue = m_defPrmPrt.m_sCCPrmPrt.dCapUpper;

                            float nCap = ((float)sti.dPrtCapUpperValue) / 3600.0f;
                            if (mParamUnit.CapUnit > 0)
                            {
                                if ((uint)EnumUnitType.eUnit_mAh == mParamUnit.CapUnit)
                                {
                                    nCap = nCap * 1F;
                                }
                                else if ((uint)EnumUnitType.eUnit_Ah == mParamUnit.CapUnit)
                                {
                                    nCap = nCap / 1000F;
                                }
                            }

                            string range = "0.000";
                            if (nCap < 10)
                            {
                                range = "0.000";
                            }
                            else if (nCap < 999)
                            {
                                range = "0.00";
                            }
                            else
                            {
                                range = "0.0";
                            }
                            strPrt = string.Format(string.Format("{{0:{0}}}", range), nCap);
                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }

                    }
                    else if (Misc.IsDChgStep(sti.btStepType))
                    {
                        if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            sti.dwPrtCapUpper = 0;
                            sti.dPrtCapUpperValue = m_defPrmPrt.m_sDCPrmPrt.dCapUpper;

                            float nCap = ((float)sti.dPrtCapUpperValue) / 3600.0f;
                            if (mParamUnit.CapUnit > 0)
                            {
                                if ((uint)EnumUnitType.eUnit_mAh == mParamUnit.CapUnit)
                                {
                                    nCap = nCap * 1F;
                                }
                                else if ((uint)EnumUnitType.eUnit_Ah == mParamUnit.CapUnit)
                                {
                                    nCap = nCap / 1000F;
                                }
                            }

                            string range = "0.000";
                            if (nCap < 10)
                            {
                                range = "0.000";
                            }
                            else if (nCap < 999)
                            {
                                range = "0.00";
                            }
                            else
                            {
                                range = "0.0";
                            }
                            strPrt = string.Format(string.Format("{{0:{0}}}", range), nCap);
                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                    else if (sti.btStepType == EnumStepType.stRest)
                    {
                        if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal)
                        {
                            sti.dwPrtCapUpper = 0;
                            sti.dPrtCapUpperValue = m_defPrmPrt.m_sRestPrmPrt.dCapUpper;

                            strPrt = Misc.ChangeToString(sti.dPrtCapUpperValue,
                                 EnumUnitType.eUnit_Cap);

                            float nCap = ((float)sti.dPrtCapUpperValue) / 3600.0f;
                            if (mParamUnit.CapUnit > 0)
                            {
                                if ((uint)EnumUnitType.eUnit_mAh == mParamUnit.CapUnit)
                                {
                                    nCap = nCap * 1F;
                                }
                                else if ((uint)EnumUnitType.eUnit_Ah == mParamUnit.CapUnit)
                                {
                                    nCap = nCap / 1000F;
                                }
                            }

                            string range = "0.000";
                            if (nCap < 10)
                            {
                                range = "0.000";
                            }
                            else if (nCap < 999)
                            {
                                range = "0.00";
                            }
                            else
                            {
                                range = "0.0";
                            }
                            strPrt = string.Format(string.Format("{{0:{0}}}", range), nCap);
                            strPrt = Misc.TrimFloatStr(ref strPrt);
                        }
                    }
                }
            }

            itxtBoxPrtCapUpper.Text = strPrt;

            // Energy gets no step-type default: an unset value only clears dwPrtEngUpper and
            // leaves the box empty, even when the dialog is editable.
            if ((sti.boPrtEngUpperType == false) && (sti.dPrtEngUpperValue != fDefaultValue))
            {
                sti.dwPrtEngUpper = 0;
                // Same scaling as capacity with energy units: divide by 3600, then divide by 1000
                // for the Wh code (mWh keeps it). Example: 7200 / 3600 = 2,
                // and with EngUnit 0 it is shown as 2.000.
                float nEng = ((float)sti.dPrtEngUpperValue) / 3600.0f;
                if (mParamUnit.EngUnit > 0)
                {
                    if ((uint)EnumUnitType.eUnit_mWh == mParamUnit.EngUnit)
                    {
                        nEng = nEng * 1F;
                    }
                    else if ((uint)EnumUnitType.eUnit_Wh == mParamUnit.EngUnit)
                    {
                        nEng = nEng / 1000F;
                    }
                }
                // Same three precision bands as capacity: under 10 three decimals, under 999 two,
                // otherwise one.
                string range = "0.000";
                if (nEng < 10)
                {
                    range = "0.000";
                }
                else if (nEng < 999)
                {
                    range = "0.00";
                }
                else
                {
                    range = "0.0";
                }
                strPrt = string.Format(string.Format("{{0:{0}}}", range), nEng);
                strPrt = Misc.TrimFloatStr(ref strPrt);
            }
            else if ((sti.boPrtEngUpperType == false) && (sti.dPrtEngUpperValue == fDefaultValue))
            {
                strPrt = "";
                sti.dwPrtEngUpper = 0;
            }
            itxtBoxPrtEngUpper.Text = strPrt;

            // Protection temperatures are always formatted with the temperature unit type, with no
            // configurable unit, and an unset value has no default so the box stays empty.
            if ((sti.boPrtTemptureUpperType == false) && (sti.dPrtTemptureUpperValue != fDefaultValue))
            {
                sti.dwPrtTemptureUpper = 0;
                strPrt = Misc.ChangeToString(sti.dPrtTemptureUpperValue, EnumUnitType.eUnit_Tempture);
                strPrt = Misc.TrimFloatStr(ref strPrt);
            }
            else if ((sti.boPrtTemptureUpperType == false) && (sti.dPrtTemptureUpperValue == fDefaultValue))
            {
                strPrt = "";
                sti.dwPrtTemptureUpper = 0;
            }
            itxtBoxPrtTempUpper.Text = strPrt;

            if ((sti.boPrtTemptureLowerType == false) && (sti.dPrtTemptureLowerValue != fDefaultValue))
            {
                sti.dwPrtTemptureLower = 0;
                strPrt = Misc.ChangeToString(sti.dPrtTemptureLowerValue, EnumUnitType.eUnit_Tempture);
                strPrt = Misc.TrimFloatStr(ref strPrt);
            }
            else if ((sti.boPrtTemptureLowerType == false) && (sti.dPrtTemptureLowerValue == fDefaultValue))
            {
                strPrt = "";
                sti.dwPrtTemptureLower = 0;
            }
            itxtBoxPrtTempLower.Text = strPrt;

            // Chamber fields are governed by enable bits in mChamberParam rather than by the
            // sentinel: an enabled field is formatted as-is, while a disabled one is shown empty
            // and its value is zeroed in the step.
            if (sti.mChamberParam.IsPosEnableBit((int)TapChamberEnableBit.E_Enable_Tempture))
            {
                strPrt = Misc.ChangeToString(sti.mChamberParam.fTempture, EnumUnitType.eUnit_Tempture);
            }
            else
            {
                strPrt = "";
                sti.mChamberParam.fTempture = 0;
            }
            itxtBoxWorkTemp.Text = strPrt;

            if (sti.mChamberParam.IsPosEnableBit((int)TapChamberEnableBit.E_Enable_TemptureMax))
            {
                strPrt = Misc.ChangeToString(sti.mChamberParam.fTemptureUpper, EnumUnitType.eUnit_Tempture);
            }
            else
            {
                strPrt = "";
                sti.mChamberParam.fTemptureUpper = 0;
            }
            itxtBoxTempUpper.Text = strPrt;

            if (sti.mChamberParam.IsPosEnableBit((int)TapChamberEnableBit.E_Enable_TemptureMin))
            {
                strPrt = Misc.ChangeToString(sti.mChamberParam.fTemptureLower, EnumUnitType.eUnit_Tempture);
            }
            else
            {
                strPrt = "";
                sti.mChamberParam.fTemptureLower = 0;
            }
            itxtBoxTempLower.Text = strPrt;

            // Humidity fields are formatted with the same temperature unit type as the chamber
            // temperatures; their enable bits work the same way.
            if (sti.mChamberParam.IsPosEnableBit((int)TapChamberEnableBit.E_Enable_Humidity))
            {
                strPrt = Misc.ChangeToString(sti.mChamberParam.fHumidity, EnumUnitType.eUnit_Tempture);
            }
            else
            {
                strPrt = "";
                sti.mChamberParam.fHumidity = 0;
            }
            itxtBoxRH.Text = strPrt;

            if (sti.mChamberParam.IsPosEnableBit((int)TapChamberEnableBit.E_Enable_HumidityMax))
            {
                strPrt = Misc.ChangeToString(sti.mChamberParam.fHumidityUpper, EnumUnitType.eUnit_Tempture);
            }
            else
            {
                strPrt = "";
                sti.mChamberParam.fHumidityUpper = 0;
            }
            itxtBoxRHUpper.Text = strPrt;

            if (sti.mChamberParam.IsPosEnableBit((int)TapChamberEnableBit.E_Enable_HumidityMin))
            {
                strPrt = Misc.ChangeToString(sti.mChamberParam.fHumidityLower, EnumUnitType.eUnit_Tempture);
            }
            else
            {
                strPrt = "";
                sti.mChamberParam.fHumidityLower = 0;
            }
            itxtBoxRHLower.Text = strPrt;

            // Settling time needs both the enable bit and a value above 0 to be shown; an enabled
            // zero shows empty but keeps its bit, while a disabled one is zeroed.
            if (sti.mChamberParam.IsPosEnableBit((int)TapChamberEnableBit.E_Enable_Settlingtime))
            {
                if (sti.mChamberParam.nSettlingtime > 0)
                {
                    strPrt = Misc.ChangeToString(sti.mChamberParam.nSettlingtime, EnumUnitType.eUnit_CycleID);
                }
                else
                {
                    strPrt = "";
                }
            }
            else
            {
                strPrt = "";
                sti.mChamberParam.nSettlingtime = 0;
            }
            itxtBoxSettlingtime.Text = strPrt;

            // Timeout follows the same rules as settling time: enabled and positive is shown,
            // enabled zero shows empty, disabled is zeroed.
            if (sti.mChamberParam.IsPosEnableBit((int)TapChamberEnableBit.E_Enable_TimeOut))
            {
                if (sti.mChamberParam.nTimeOut > 0)
                {
                    strPrt = Misc.ChangeToString(sti.mChamberParam.nTimeOut, EnumUnitType.eUnit_CycleID);
                }
                else
                {
                    strPrt = "";
                }
            }
            else
            {
                strPrt = "";
                sti.mChamberParam.nTimeOut = 0;
            }
            itxtBoxTimeOut.Text = strPrt;
        }

        /// <summary>
        /// Copies every box back into the selected step. For each protection limit, text that
        /// passes the number check is converted in the configured unit; empty or rejected text
        /// falls to the step-type default, or to the fDefaultValue sentinel when there is no usable
        /// default. Chamber fields instead set or clear their enable bits. Called first by OK and
        /// both copy buttons, so the copy loops see the edited step.
        /// </summary>
        private void GetParam()
        {
            // Like Load, a negative row leaves every step untouched.
            if (m_nStepRow < 0)
                return;
            StepInfoT sti = m_stepTCfg[m_nStepRow];
            String strPrt = itxtBoxPrtVoltUpper.Text.Trim();

            // bOk marks "use the default path" for the current limit; it is reset before each
            // signed limit is read.
            bool bOk = false;
            if (strPrt != "")
            {
                // Voltage accepts text passing IsMinusNumber, converted with the configured
                // voltage unit, or volts when the unit code is 0.
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.dwPrtVoltUpper = 0;
                    sti.boPrtVoltUpperType = false;

                    if (mParamUnit.VolUnit > 0)
                    {
                        sti.dPrtVoltUpperValue = Misc.ChangeToValue(strPrt,
                            (EnumUnitType)mParamUnit.VolUnit);
                    }
                    else
                    {
                        sti.dPrtVoltUpperValue = Misc.ChangeToValue(strPrt,
                            EnumUnitType.eUnit_Volt);
                    }
                }
                else
                {
                    bOk = true;
                }


            }
            else
            {
                bOk = true;
            }

            // Default path for upper voltage. With a default above fDefPrmVal for the step's
            // category, that default is stored and the box is rewritten with it; otherwise the
            // sentinel is stored, so an empty box saves as "no limit".
            if (bOk == true)
            {
                sti.dwPrtVoltUpper = 0;
                sti.boPrtVoltUpperType = false;
                double fValue = 0;

                if (Misc.IsChgStep(sti.btStepType))
                {
                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sCCPrmPrt.dVoltUpper;
                        sti.dPrtVoltUpperValue = fValue;

                        if (mParamUnit.VolUnit > 0)
                        {
                            strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                 (EnumUnitType)mParamUnit.VolUnit);
                        }
                        else
                        {
                            strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                 EnumUnitType.eUnit_Volt);
                        }

                        itxtBoxPrtVoltUpper.Text = strPrt;
                    }
                    else
                    {
                        sti.dPrtVoltUpperValue = fDefaultValue;
                    }
                }
                else if (Misc.IsDChgStep(sti.btStepType))
                {

                    if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sDCPrmPrt.dVoltUpper;
                        sti.dPrtVoltUpperValue = fValue;

                        if (mParamUnit.VolUnit > 0)
                        {
                            strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                 (EnumUnitType)mParamUnit.VolUnit);
                        }
                        else
                        {
                            strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                EnumUnitType.eUnit_Volt);
                        }


                        itxtBoxPrtVoltUpper.Text = strPrt;
                    }
                    else
                    {
                        sti.dPrtVoltUpperValue = fDefaultValue;
                    }
                }
                else if (sti.btStepType == EnumStepType.stRest)
                {
                    if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sRestPrmPrt.dVoltUpper;
                        sti.dPrtVoltUpperValue = fValue;

                        if (mParamUnit.VolUnit > 0)
                        {
                            strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                 (EnumUnitType)mParamUnit.VolUnit);
                        }
                        else
                        {
                            strPrt = Misc.ChangeToString(sti.dPrtVoltUpperValue,
                                 EnumUnitType.eUnit_Volt);
                        }


                        itxtBoxPrtVoltUpper.Text = strPrt;
                    }
                    else
                    {
                        sti.dPrtVoltUpperValue = fDefaultValue;
                    }
                }
                else
                {
                    // Step types that are neither charge, discharge nor rest always store the
                    // sentinel when the box is empty or rejected.
                    sti.dPrtVoltUpperValue = fDefaultValue;
                }
            }


            // Lower voltage uses the same parse-or-default logic as the upper limit, but the box
            // text is left unchanged when a default is applied.
            strPrt = itxtBoxPrtVoltLower.Text.Trim();
            bOk = false;

            if (strPrt != "")
            {
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.dwPrtVoltLower = 0;
                    sti.boPrtVoltLowerType = false;

                    if (mParamUnit.VolUnit > 0)
                    {
                        sti.dPrtVoltLowerValue = Misc.ChangeToValue(strPrt,
                            (EnumUnitType)mParamUnit.VolUnit);
                    }
                    else
                    {
                        sti.dPrtVoltLowerValue = Misc.ChangeToValue(strPrt,
                            EnumUnitType.eUnit_Volt);
                    }

                }
                else
                {
                    bOk = true;
                }


            }
            else
            {
                bOk = true;
            }

            if (bOk == true)
            {
                sti.dwPrtVoltLower = 0;
                sti.boPrtVoltLowerType = false;
                double fValue = 0;

                if (Misc.IsChgStep(sti.btStepType))
                {
                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dVoltLower) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sCCPrmPrt.dVoltLower;
                        sti.dPrtVoltLowerValue = fValue;
                    }
                    else
                    {
                        sti.dPrtVoltLowerValue = fDefaultValue;
                    }
                }
                else if (Misc.IsDChgStep(sti.btStepType))
                {

                    if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dVoltLower) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sDCPrmPrt.dVoltLower;
                        sti.dPrtVoltLowerValue = fValue;
                    }
                    else
                    {
                        sti.dPrtVoltLowerValue = fDefaultValue;
                    }
                }
                else if (sti.btStepType == EnumStepType.stRest)
                {
                    if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dVoltLower) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sRestPrmPrt.dVoltLower;
                        sti.dPrtVoltLowerValue = fValue;
                    }
                    else
                    {
                        sti.dPrtVoltLowerValue = fDefaultValue;
                    }
                }
                else
                {
                    sti.dPrtVoltLowerValue = fDefaultValue;
                }
            }

            // Upper current: parsed with CurUnit or the current unit type; empty or rejected text
            // takes dCurrUpper from the matching default set, else the sentinel.
            strPrt = itxtBoxPrtCurrUpper.Text.Trim();
            bOk = false;

            if (strPrt != "")
            {
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.dwPrtCurrUpper = 0;
                    sti.boPrtCurrUpperType = false;

                    if (mParamUnit.CurUnit > 0)
                    {
                        sti.dPrtCurrUpperValue = Misc.ChangeToValue(strPrt,
                            (EnumUnitType)mParamUnit.CurUnit);
                    }
                    else
                    {
                        sti.dPrtCurrUpperValue = Misc.ChangeToValue(strPrt,
                            EnumUnitType.eUnit_Curr);
                    }
                }
                else
                {
                    bOk = true;
                }
            }
            else
            {
                bOk = true;
            }

            if (bOk == true)
            {
                sti.dwPrtCurrUpper = 0;
                sti.boPrtCurrUpperType = false;
                double fValue = 0;

                if (Misc.IsChgStep(sti.btStepType))
                {
                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sCCPrmPrt.dCurrUpper;
                        sti.dPrtCurrUpperValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCurrUpperValue = fDefaultValue;
                    }
                }
                else if (Misc.IsDChgStep(sti.btStepType))
                {

                    if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sDCPrmPrt.dCurrUpper;
                        sti.dPrtCurrUpperValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCurrUpperValue = fDefaultValue;
                    }
                }
                else if (sti.btStepType == EnumStepType.stRest)
                {
                    if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sRestPrmPrt.dCurrUpper;
                        sti.dPrtCurrUpperValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCurrUpperValue = fDefaultValue;
                    }
                }
                else
                {
                    sti.dPrtCurrUpperValue = fDefaultValue;
                }
            }

            // Lower current: same parse-or-default logic using dCurrLower.
            strPrt = itxtBoxPrtCurrLower.Text.Trim();
            bOk = false;

            if (strPrt != "")
            {
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.dwPrtCurrLower = 0;
                    sti.boPrtCurrLowerType = false;

                    if (mParamUnit.CurUnit > 0)
                    {
                        sti.dPrtCurrLowerValue = Misc.ChangeToValue(strPrt,
                            (EnumUnitType)mParamUnit.CurUnit);
                    }
                    else
                    {
                        sti.dPrtCurrLowerValue = Misc.ChangeToValue(strPrt,
                            EnumUnitType.eUnit_Curr);
                    }
                }
                else
                {
                    bOk = true;
                }


            }
            else
            {
                bOk = true;
            }

            if (bOk == true)
            {
                sti.dwPrtCurrLower = 0;
                sti.boPrtCurrLowerType = false;
                double fValue = 0;

                if (Misc.IsChgStep(sti.btStepType))
                {
                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCurrLower) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sCCPrmPrt.dCurrLower;
                        sti.dPrtCurrLowerValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCurrLowerValue = fDefaultValue;
                    }
                }
                else if (Misc.IsDChgStep(sti.btStepType))
                {
                    if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCurrLower) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sDCPrmPrt.dCurrLower;
                        sti.dPrtCurrLowerValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCurrLowerValue = fDefaultValue;
                    }
                }
                else if (sti.btStepType == EnumStepType.stRest)
                {
                    if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCurrLower) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sRestPrmPrt.dCurrLower;
                        sti.dPrtCurrLowerValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCurrLowerValue = fDefaultValue;
                    }
                }
                else
                {
                    sti.dPrtCurrLowerValue = fDefaultValue;
                }
            }

            // Capacity is validated with IsNumber rather than IsMinusNumber, and its box has the
            // unsigned KeyPress filter; the default path takes dCapUpper from the matching default
            // set.
            strPrt = itxtBoxPrtCapUpper.Text.Trim();
            bOk = false;

            if ("" != strPrt)
            {
                if (Misc.IsNumber(strPrt))
                {
                    sti.dwPrtCapUpper = 0;
                    sti.boPrtCapUpperType = false;
                    if (mParamUnit.CapUnit > 0)
                        sti.dPrtCapUpperValue = Misc.ChangeToValue(strPrt, (EnumUnitType)mParamUnit.CapUnit);
                    else
                        sti.dPrtCapUpperValue = Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Cap);
                }
                else
                {
                    bOk = true;
                }
            }
            else
            {
                bOk = true;
            }

            if (bOk == true)
            {
                sti.dwPrtCapUpper = 0;
                sti.boPrtCapUpperType = false;
                double fValue = 0;

                if (Misc.IsChgStep(sti.btStepType))
                {
                    if (Math.Abs(m_defPrmPrt.m_sCCPrmPrt.dCapUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sCCPrmPrt.dCapUpper;
                        sti.dPrtCapUpperValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCapUpperValue = fDefaultValue;
                    }

                }
                else if (Misc.IsDChgStep(sti.btStepType))
                {
                    if (Math.Abs(m_defPrmPrt.m_sDCPrmPrt.dCapUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sDCPrmPrt.dCapUpper;
                        sti.dPrtCapUpperValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCapUpperValue = fDefaultValue;
                    }
                }
                else if (sti.btStepType == EnumStepType.stRest)
                {
                    if (Math.Abs(m_defPrmPrt.m_sRestPrmPrt.dCapUpper) > fDefPrmVal)
                    {
                        fValue = m_defPrmPrt.m_sRestPrmPrt.dCapUpper;
                        sti.dPrtCapUpperValue = fValue;
                    }
                    else
                    {
                        sti.dPrtCapUpperValue = fDefaultValue;
                    }
                }
                else
                {
                    sti.dPrtCapUpperValue = fDefaultValue;
                }
            }

            // Energy has no default path: a number is converted with EngUnit or the energy unit
            // type, and anything else stores the sentinel directly.
            strPrt = itxtBoxPrtEngUpper.Text.Trim();

            if ("" != strPrt)
            {
                if (Misc.IsNumber(strPrt))
                {
                    sti.dwPrtEngUpper = 0;
                    sti.boPrtEngUpperType = false;

                    if (mParamUnit.EngUnit > 0)
                        sti.dPrtEngUpperValue = Misc.ChangeToValue(strPrt, (EnumUnitType)mParamUnit.EngUnit);
                    else
                        sti.dPrtEngUpperValue = Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Eng);
                }
                else
                {
                    sti.dwPrtEngUpper = 0;
                    sti.boPrtEngUpperType = false;
                    sti.dPrtEngUpperValue = fDefaultValue;
                }
            }
            else
            {
                sti.dwPrtEngUpper = 0;
                sti.boPrtEngUpperType = false;
                sti.dPrtEngUpperValue = fDefaultValue;
            }

            // Protection temperatures accept signed text and are converted with the temperature
            // unit; empty or rejected text stores the sentinel, since temperatures have no
            // step-type default.
            strPrt = itxtBoxPrtTempUpper.Text.Trim();
            bOk = false;

            if ("" != strPrt)
            {
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.dwPrtTemptureUpper = 0;
                    sti.boPrtTemptureUpperType = false;
                    sti.dPrtTemptureUpperValue =
                        Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                }
                else
                {
                    sti.dwPrtTemptureUpper = 0;
                    sti.boPrtTemptureUpperType = false;
                    sti.dPrtTemptureUpperValue = fDefaultValue;
                }
            }
            else
            {
                sti.dwPrtTemptureUpper = 0;
                sti.boPrtTemptureUpperType = false;
                sti.dPrtTemptureUpperValue = fDefaultValue;
            }


            strPrt = itxtBoxPrtTempLower.Text.Trim();
            bOk = false;

            if ("" != strPrt)
            {
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.dwPrtTemptureLower = 0;
                    sti.boPrtTemptureLowerType = false;
                    sti.dPrtTemptureLowerValue =
                        Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                }
                else
                {
                    sti.dwPrtTemptureLower = 0;
                    sti.boPrtTemptureLowerType = false;
                    sti.dPrtTemptureLowerValue = fDefaultValue;
                }

            }
            else
            {
                sti.dwPrtTemptureLower = 0;
                sti.boPrtTemptureLowerType = false;
                sti.dPrtTemptureLowerValue = fDefaultValue;
            }

            // Chamber temperature: valid signed text stores the value and sets its enable bit.
            // Rejected text also clears the box; empty text zeroes the value and clears the bit,
            // matching what Load shows for a disabled field.
            strPrt = itxtBoxWorkTemp.Text.Trim();
            if ("" != strPrt)
            {
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.mChamberParam.fTempture = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Tempture, true);
                }
                else
                {
                    itxtBoxWorkTemp.Text = "";
                    sti.mChamberParam.fTempture = 0;
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Tempture, false);
                }
            }
            else
            {
                sti.mChamberParam.fTempture = 0;
                sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Tempture, false);
            }

            // Chamber upper temperature: same set-bit or clear-bit rule as the working
            // temperature, using E_Enable_TemptureMax.
            strPrt = itxtBoxTempUpper.Text.Trim();
            if ("" != strPrt)
            {
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.mChamberParam.fTemptureUpper = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TemptureMax, true);
                }
                else
                {
                    itxtBoxTempUpper.Text = "";
                    sti.mChamberParam.fTemptureUpper = 0;
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TemptureMax, false);
                }
            }
            else
            {
                sti.mChamberParam.fTemptureUpper = 0;
                sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TemptureMax, false);
            }

            // Chamber lower temperature: same rule, using E_Enable_TemptureMin.
            strPrt = itxtBoxTempLower.Text.Trim();
            if ("" != strPrt)
            {
                if (Misc.IsMinusNumber(strPrt))
                {
                    sti.mChamberParam.fTemptureLower = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TemptureMin, true);
                }
                else
                {
                    itxtBoxTempLower.Text = "";
                    sti.mChamberParam.fTemptureLower = 0;
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TemptureMin, false);
                }
            }
            else
            {
                sti.mChamberParam.fTemptureLower = 0;
                sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TemptureMin, false);
            }


            // Humidity uses IsNumber, so it is unsigned. The 0 to 100 range is only warned about
            // in the Leave handlers, so an out-of-range number still saves here with its bit set.
            strPrt = itxtBoxRH.Text.Trim();
            {
                if ("" != strPrt)
                {
                    if (Misc.IsNumber(strPrt))
                    {
                        sti.mChamberParam.fHumidity = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Humidity, true);
                    }
                    else
                    {
                        itxtBoxRH.Text = "";
                        sti.mChamberParam.fHumidity = 0;
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Humidity, false);
                    }
                }
                else
                {
                    sti.mChamberParam.fHumidity = 0;
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Humidity, false);
                }
            }

            // Upper humidity: same as working humidity, using E_Enable_HumidityMax.
            strPrt = itxtBoxRHUpper.Text.Trim();
            {
                if ("" != strPrt)
                {
                    if (Misc.IsNumber(strPrt))
                    {
                        sti.mChamberParam.fHumidityUpper = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_HumidityMax, true);
                    }
                    else
                    {
                        itxtBoxRHUpper.Text = "";
                        sti.mChamberParam.fHumidityUpper = 0;
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_HumidityMax, false);
                    }
                }
                else
                {
                    sti.mChamberParam.fHumidityUpper = 0;
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_HumidityMax, false);
                }
            }

            // Lower humidity: same as working humidity, using E_Enable_HumidityMin.
            strPrt = itxtBoxRHLower.Text.Trim();

            {
                if ("" != strPrt)
                {
                    if (Misc.IsNumber(strPrt))
                    {
                        sti.mChamberParam.fHumidityLower = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_HumidityMin, true);
                    }
                    else
                    {
                        itxtBoxRHLower.Text = "";
                        sti.mChamberParam.fHumidityLower = 0;
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_HumidityMin, false);
                    }
                }
                else
                {
                    sti.mChamberParam.fHumidityLower = 0;
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_HumidityMin, false);
                }
            }

            // Settling time is converted and then cast to UInt32, so any fractional part of the
            // converted value is dropped; empty or rejected text zeroes it and clears the enable
            // bit.
            strPrt = itxtBoxSettlingtime.Text.Trim();
            {
                if ("" != strPrt)
                {
                    if (Misc.IsNumber(strPrt))
                    {
                        sti.mChamberParam.nSettlingtime = (UInt32)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_CycleID);
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Settlingtime, true);
                    }
                    else
                    {
                        itxtBoxSettlingtime.Text = "";
                        sti.mChamberParam.nSettlingtime = 0;
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Settlingtime, false);
                    }
                }
                else
                {
                    sti.mChamberParam.nSettlingtime = 0;
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_Settlingtime, false);
                }
            }

            // Timeout follows the settling-time rules, including the UInt32 cast, with
            // E_Enable_TimeOut.
            strPrt = itxtBoxTimeOut.Text.Trim();
            {
                if ("" != strPrt)
                {
                    if (Misc.IsNumber(strPrt))
                    {
                        sti.mChamberParam.nTimeOut = (UInt32)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_CycleID);
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TimeOut, true);
                    }
                    else
                    {
                        itxtBoxTimeOut.Text = "";
                        sti.mChamberParam.nTimeOut = 0;
                        sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TimeOut, false);
                    }
                }
                else
                {
                    sti.mChamberParam.nTimeOut = 0;
                    sti.mChamberParam.SetEnableBit((int)TapChamberEnableBit.E_Enable_TimeOut, false);
                }
            }
        }

        /// <summary>
        /// Saves the edited step first so the copy source holds the new values, then hands every
        /// step of the same type to CopyOnlyStepPrtParam. The loop includes the edited step itself,
        /// since its own type always matches.
        /// </summary>
        private void btnSaveByStep_Click(Object sender, EventArgs e)
        {
            GetParam();
            if (m_nStepRow < 0)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            StepInfoT sti = m_stepTCfg[m_nStepRow];

            for (int i = 0; i < m_stepTCfg.Count; i++)
            {
                if (sti.btStepType == m_stepTCfg[i].btStepType)
                {
                    StepInfoT stepTemp = m_stepTCfg[i];
                    // stepTemp is passed by ref because that is the signature CopyOnlyStepPrtParam
                    // requires; the list entry is not reassigned afterwards.
                    sti.CopyOnlyStepPrtParam(ref stepTemp);
                }

            }

            // Setting DialogResult on a modal form closes it, so no separate Close call is needed.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Copies the edited step's protection parameters to every step except those excluded
        /// below, regardless of type, after GetParam has stored the edits.
        /// </summary>
        private void btnSaveAllStep_Click(Object sender, EventArgs e)
        {
            GetParam();
            if (m_nStepRow < 0)
            {
                DialogResult = DialogResult.OK;
                return;
            }

            StepInfoT sti = m_stepTCfg[m_nStepRow];

            for (int i = 0; i < m_stepTCfg.Count; i++)
            {
                // Steps whose type is 0, stop, condition or condition-add are skipped; every other
                // step, the edited one included, is passed to CopyOnlyStepPrtParam.
                if ((m_stepTCfg[i].btStepType != 0)
                    && (m_stepTCfg[i].btStepType != EnumStepType.stStop)
                    && (m_stepTCfg[i].btStepType != EnumStepType.stCondition)
                    && (m_stepTCfg[i].btStepType != EnumStepType.stConditionAdd)
                   )
                {
                    StepInfoT stepTemp = m_stepTCfg[i];
                    sti.CopyOnlyStepPrtParam(ref stepTemp);
                }

            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// KeyPress filter for unsigned boxes: digits and a dot are accepted, plus the five listed
        /// key codes. Any other key is swallowed, and a second dot is blocked.
        /// </summary>
        private void itxtDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar != 8) && (e.KeyChar != 1) && (e.KeyChar != 3)
                && (e.KeyChar != 22) && (e.KeyChar != 24)
                && ("1234567890.".IndexOf(e.KeyChar) == -1))
            {
                e.Handled = true;
            }

            // The cast assumes the handler is attached only to TextBoxes, which holds for every
            // wiring in InitializeComponent.
            TextBox txtBox = (TextBox)sender;

            MatchCollection Matches;
            // Counts dots in the text as it was before this key. Example: with 3.5 in the box,
            // pressing a dot is rejected, while with 35 it is accepted; a dot inside a selection
            // being replaced still counts.
            Matches = Regex.Matches(txtBox.Text, @"\.");
            int XiaoshuNum = Matches.Count;
            if ((XiaoshuNum > 0) && ('.' == e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Signed variant for voltage and temperature boxes: also allows a minus, at most one.
        /// Where the minus sits is not checked here; the number check in GetParam decides whether
        /// the text is used.
        /// </summary>
        private void itxtIntDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar != 8) && (e.KeyChar != 1) && (e.KeyChar != 3)
                && (e.KeyChar != 22) && (e.KeyChar != 24)
                && ("-1234567890.".IndexOf(e.KeyChar) == -1))
            {
                e.Handled = true;
            }

            TextBox txtBox = (TextBox)sender;
            //判断文本框是否已经有小数
            MatchCollection Matches;
            Matches = Regex.Matches(txtBox.Text, @"\.");
            int XiaoshuNum = Matches.Count;
            if ((XiaoshuNum > 0) && ('.' == e.KeyChar))
            {
                e.Handled = true;
            }

            // Same before-the-key test as the dot check, applied to the minus sign, so a box
            // already holding one rejects a second.
            MatchCollection Matches1;
            Matches1 = Regex.Matches(txtBox.Text, @"\-");
            int XiaoshuNum1 = Matches1.Count;
            if ((XiaoshuNum1 > 0) && ('-' == e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// FormClosing fires for every way the dialog closes, including after a button handler has
        /// set DialogResult, and this handler sets Abort unless the result is already OK.
        /// </summary>
        private void winFormPrtParam_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                DialogResult = DialogResult.Abort;
        }

        /// <summary>
        /// Only OK and the copy buttons call GetParam; Cancel and the window close box leave the
        /// boxes unread.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            GetParam();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Does not call GetParam, but any defaults Load wrote into sti for unset limits were
        /// written before this point.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Range warning for working humidity when focus leaves the box. Only numeric text is
        /// checked; empty or non-numeric text passes here and is handled by GetParam.
        /// </summary>
        private void itxtBoxRH_Leave(object sender, EventArgs e)
        {
            string strPrt = itxtBoxRH.Text.Trim();
            {
                if ("" != strPrt)
                {
                    if (Misc.IsNumber(strPrt))
                    {
                        float f = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                        // Example: 120 or -5 shows the 0% - 100% message and returns focus to the
                        // box; the text is not cleared, so it would still be saved if the dialog
                        // is confirmed.
                        if ((f > 100) || (f < 0))
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_WorkHumidity) + " 0% - 100%");
                            itxtBoxRH.Focus();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same 0 to 100 check for upper humidity, with its own caption in the message.
        /// </summary>
        private void itxtBoxRHUpper_Leave(object sender, EventArgs e)
        {
            string strPrt = itxtBoxRHUpper.Text.Trim();
            {
                if ("" != strPrt)
                {
                    if (Misc.IsNumber(strPrt))
                    {
                        float f = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                        if ((f > 100) || (f < 0))
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityUp) + " 0% - 100%");
                            itxtBoxRHUpper.Focus();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same 0 to 100 check for lower humidity, with its own caption in the message.
        /// </summary>
        private void itxtBoxRHLower_Leave(object sender, EventArgs e)
        {
            string strPrt = itxtBoxRHLower.Text.Trim();
            {
                if ("" != strPrt)
                {
                    if (Misc.IsNumber(strPrt))
                    {
                        float f = (float)Misc.ChangeToValue(strPrt, EnumUnitType.eUnit_Tempture);
                        if ((f > 100) || (f < 0))
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_HumidityDown) + " 0% - 100%");
                            itxtBoxRHLower.Focus();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Standard Form disposal: releases the components container when disposing, then lets the
        /// base Form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It also wires the behaviour the rest of the class relies on: unsigned
        /// KeyPress filtering on current, capacity, energy, humidity and time boxes; signed
        /// filtering on voltage and temperature boxes; Leave range checks on the three humidity
        /// boxes; the button Click handlers; and the Load and FormClosing events.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFormPrtParam));
            this.btnSaveAllStep = new System.Windows.Forms.Button();
            this.btnSaveByStep = new System.Windows.Forms.Button();
            this.stxtUnitEng = new System.Windows.Forms.Label();
            this.stxtUnitCap = new System.Windows.Forms.Label();
            this.stxtUnitCurrLow = new System.Windows.Forms.Label();
            this.stxtUnitCurrUpper = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.stxtUnitVoltLow = new System.Windows.Forms.Label();
            this.stxtUnitVolt = new System.Windows.Forms.Label();
            this.itxtBoxPrtTempLower = new System.Windows.Forms.TextBox();
            this.itxtBoxPrtEngUpper = new System.Windows.Forms.TextBox();
            this.itxtBoxPrtTempUpper = new System.Windows.Forms.TextBox();
            this.stxtPrtTemptureLower = new System.Windows.Forms.Label();
            this.stxtPrtTemptureUpper = new System.Windows.Forms.Label();
            this.stxtPrtEngUper = new System.Windows.Forms.Label();
            this.itxtBoxPrtCapUpper = new System.Windows.Forms.TextBox();
            this.itxtBoxPrtCurrLower = new System.Windows.Forms.TextBox();
            this.itxtBoxPrtCurrUpper = new System.Windows.Forms.TextBox();
            this.itxtBoxPrtVoltUpper = new System.Windows.Forms.TextBox();
            this.itxtBoxPrtVoltLower = new System.Windows.Forms.TextBox();
            this.stxtPrtCapUper = new System.Windows.Forms.Label();
            this.stxtPrtCurrLower = new System.Windows.Forms.Label();
            this.stxtPrtCurrUper = new System.Windows.Forms.Label();
            this.stxtPrtVoltLower = new System.Windows.Forms.Label();
            this.stxtPrtVoltUper = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.gpbProtect = new System.Windows.Forms.GroupBox();
            this.gpbTemp = new System.Windows.Forms.GroupBox();
            this.itxtBoxSettlingtime = new System.Windows.Forms.TextBox();
            this.stxtDuration = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.itxtBoxTimeOut = new System.Windows.Forms.TextBox();
            this.stxtTimeOut = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.itxtBoxRHLower = new System.Windows.Forms.TextBox();
            this.stxtRHLower = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.itxtBoxTempLower = new System.Windows.Forms.TextBox();
            this.stxtTempLower = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.itxtBoxRHUpper = new System.Windows.Forms.TextBox();
            this.stxtRHUpper = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.itxtBoxRH = new System.Windows.Forms.TextBox();
            this.stxtWorkRH = new System.Windows.Forms.Label();
            this.itxtBoxTempUpper = new System.Windows.Forms.TextBox();
            this.stxtTempUpper = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.itxtBoxWorkTemp = new System.Windows.Forms.TextBox();
            this.stxtWorkTemp = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gpbProtect.SuspendLayout();
            this.gpbTemp.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSaveAllStep
            // 
            this.btnSaveAllStep.Location = new System.Drawing.Point(39, 525);
            this.btnSaveAllStep.Name = "btnSaveAllStep";
            this.btnSaveAllStep.Size = new System.Drawing.Size(143, 23);
            this.btnSaveAllStep.TabIndex = 12;
            this.btnSaveAllStep.Text = "应用于所有工步";
            this.btnSaveAllStep.UseVisualStyleBackColor = true;
            this.btnSaveAllStep.Click += new System.EventHandler(this.btnSaveAllStep_Click);
            // 
            // btnSaveByStep
            // 
            this.btnSaveByStep.Location = new System.Drawing.Point(39, 496);
            this.btnSaveByStep.Name = "btnSaveByStep";
            this.btnSaveByStep.Size = new System.Drawing.Size(143, 23);
            this.btnSaveByStep.TabIndex = 11;
            this.btnSaveByStep.Text = "应用于";
            this.btnSaveByStep.UseVisualStyleBackColor = true;
            this.btnSaveByStep.Click += new System.EventHandler(this.btnSaveByStep_Click);
            // 
            // stxtUnitEng
            // 
            this.stxtUnitEng.AutoSize = true;
            this.stxtUnitEng.Location = new System.Drawing.Point(172, 156);
            this.stxtUnitEng.Name = "stxtUnitEng";
            this.stxtUnitEng.Size = new System.Drawing.Size(23, 12);
            this.stxtUnitEng.TabIndex = 144;
            this.stxtUnitEng.Text = "mWh";
            // 
            // stxtUnitCap
            // 
            this.stxtUnitCap.AutoSize = true;
            this.stxtUnitCap.Location = new System.Drawing.Point(171, 133);
            this.stxtUnitCap.Name = "stxtUnitCap";
            this.stxtUnitCap.Size = new System.Drawing.Size(23, 12);
            this.stxtUnitCap.TabIndex = 143;
            this.stxtUnitCap.Text = "mAh";
            // 
            // stxtUnitCurrLow
            // 
            this.stxtUnitCurrLow.AutoSize = true;
            this.stxtUnitCurrLow.Location = new System.Drawing.Point(174, 107);
            this.stxtUnitCurrLow.Name = "stxtUnitCurrLow";
            this.stxtUnitCurrLow.Size = new System.Drawing.Size(17, 12);
            this.stxtUnitCurrLow.TabIndex = 142;
            this.stxtUnitCurrLow.Text = "mA";
            // 
            // stxtUnitCurrUpper
            // 
            this.stxtUnitCurrUpper.AutoSize = true;
            this.stxtUnitCurrUpper.Location = new System.Drawing.Point(174, 81);
            this.stxtUnitCurrUpper.Name = "stxtUnitCurrUpper";
            this.stxtUnitCurrUpper.Size = new System.Drawing.Size(17, 12);
            this.stxtUnitCurrUpper.TabIndex = 141;
            this.stxtUnitCurrUpper.Text = "mA";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(174, 210);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(17, 12);
            this.label32.TabIndex = 140;
            this.label32.Text = "℃";
            // 
            // stxtUnitVoltLow
            // 
            this.stxtUnitVoltLow.AutoSize = true;
            this.stxtUnitVoltLow.Location = new System.Drawing.Point(174, 53);
            this.stxtUnitVoltLow.Name = "stxtUnitVoltLow";
            this.stxtUnitVoltLow.Size = new System.Drawing.Size(11, 12);
            this.stxtUnitVoltLow.TabIndex = 138;
            this.stxtUnitVoltLow.Text = "V";
            // 
            // stxtUnitVolt
            // 
            this.stxtUnitVolt.AutoSize = true;
            this.stxtUnitVolt.Location = new System.Drawing.Point(188, 19);
            this.stxtUnitVolt.Name = "stxtUnitVolt";
            this.stxtUnitVolt.Size = new System.Drawing.Size(11, 12);
            this.stxtUnitVolt.TabIndex = 137;
            this.stxtUnitVolt.Text = "V";
            // 
            // itxtBoxPrtTempLower
            // 
            this.itxtBoxPrtTempLower.Location = new System.Drawing.Point(113, 204);
            this.itxtBoxPrtTempLower.MaxLength = 6;
            this.itxtBoxPrtTempLower.Name = "itxtBoxPrtTempLower";
            this.itxtBoxPrtTempLower.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxPrtTempLower.TabIndex = 136;
            this.itxtBoxPrtTempLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtBoxPrtTempLower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntDecimalControl_KeyPress);
            // 
            // itxtBoxPrtEngUpper
            // 
            this.itxtBoxPrtEngUpper.Location = new System.Drawing.Point(113, 150);
            this.itxtBoxPrtEngUpper.MaxLength = 10;
            this.itxtBoxPrtEngUpper.Name = "itxtBoxPrtEngUpper";
            this.itxtBoxPrtEngUpper.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxPrtEngUpper.TabIndex = 135;
            this.itxtBoxPrtEngUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtBoxPrtEngUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            // 
            // itxtBoxPrtTempUpper
            // 
            this.itxtBoxPrtTempUpper.Location = new System.Drawing.Point(113, 177);
            this.itxtBoxPrtTempUpper.MaxLength = 6;
            this.itxtBoxPrtTempUpper.Name = "itxtBoxPrtTempUpper";
            this.itxtBoxPrtTempUpper.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxPrtTempUpper.TabIndex = 134;
            this.itxtBoxPrtTempUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtBoxPrtTempUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntDecimalControl_KeyPress);
            // 
            // stxtPrtTemptureLower
            // 
            this.stxtPrtTemptureLower.AutoSize = true;
            this.stxtPrtTemptureLower.Location = new System.Drawing.Point(17, 211);
            this.stxtPrtTemptureLower.Name = "stxtPrtTemptureLower";
            this.stxtPrtTemptureLower.Size = new System.Drawing.Size(53, 12);
            this.stxtPrtTemptureLower.TabIndex = 133;
            this.stxtPrtTemptureLower.Text = "温度下限";
            // 
            // stxtPrtTemptureUpper
            // 
            this.stxtPrtTemptureUpper.AutoSize = true;
            this.stxtPrtTemptureUpper.Location = new System.Drawing.Point(17, 184);
            this.stxtPrtTemptureUpper.Name = "stxtPrtTemptureUpper";
            this.stxtPrtTemptureUpper.Size = new System.Drawing.Size(53, 12);
            this.stxtPrtTemptureUpper.TabIndex = 132;
            this.stxtPrtTemptureUpper.Text = "温度上限";
            // 
            // stxtPrtEngUper
            // 
            this.stxtPrtEngUper.AutoSize = true;
            this.stxtPrtEngUper.Location = new System.Drawing.Point(17, 158);
            this.stxtPrtEngUper.Name = "stxtPrtEngUper";
            this.stxtPrtEngUper.Size = new System.Drawing.Size(53, 12);
            this.stxtPrtEngUper.TabIndex = 131;
            this.stxtPrtEngUper.Text = "能量上限";
            // 
            // itxtBoxPrtCapUpper
            // 
            this.itxtBoxPrtCapUpper.Location = new System.Drawing.Point(100, 128);
            this.itxtBoxPrtCapUpper.MaxLength = 10;
            this.itxtBoxPrtCapUpper.Name = "itxtBoxPrtCapUpper";
            this.itxtBoxPrtCapUpper.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxPrtCapUpper.TabIndex = 130;
            this.itxtBoxPrtCapUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtBoxPrtCapUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            // 
            // itxtBoxPrtCurrLower
            // 
            this.itxtBoxPrtCurrLower.Location = new System.Drawing.Point(100, 101);
            this.itxtBoxPrtCurrLower.MaxLength = 8;
            this.itxtBoxPrtCurrLower.Name = "itxtBoxPrtCurrLower";
            this.itxtBoxPrtCurrLower.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxPrtCurrLower.TabIndex = 129;
            this.itxtBoxPrtCurrLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtBoxPrtCurrLower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            // 
            // itxtBoxPrtCurrUpper
            // 
            this.itxtBoxPrtCurrUpper.Location = new System.Drawing.Point(100, 74);
            this.itxtBoxPrtCurrUpper.MaxLength = 8;
            this.itxtBoxPrtCurrUpper.Name = "itxtBoxPrtCurrUpper";
            this.itxtBoxPrtCurrUpper.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxPrtCurrUpper.TabIndex = 128;
            this.itxtBoxPrtCurrUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtBoxPrtCurrUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            // 
            // itxtBoxPrtVoltUpper
            // 
            this.itxtBoxPrtVoltUpper.Location = new System.Drawing.Point(100, 20);
            this.itxtBoxPrtVoltUpper.MaxLength = 8;
            this.itxtBoxPrtVoltUpper.Name = "itxtBoxPrtVoltUpper";
            this.itxtBoxPrtVoltUpper.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxPrtVoltUpper.TabIndex = 127;
            this.itxtBoxPrtVoltUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtBoxPrtVoltUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntDecimalControl_KeyPress);
            // 
            // itxtBoxPrtVoltLower
            // 
            this.itxtBoxPrtVoltLower.Location = new System.Drawing.Point(100, 47);
            this.itxtBoxPrtVoltLower.MaxLength = 8;
            this.itxtBoxPrtVoltLower.Name = "itxtBoxPrtVoltLower";
            this.itxtBoxPrtVoltLower.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxPrtVoltLower.TabIndex = 126;
            this.itxtBoxPrtVoltLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtBoxPrtVoltLower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntDecimalControl_KeyPress);
            // 
            // stxtPrtCapUper
            // 
            this.stxtPrtCapUper.AutoSize = true;
            this.stxtPrtCapUper.Location = new System.Drawing.Point(17, 132);
            this.stxtPrtCapUper.Name = "stxtPrtCapUper";
            this.stxtPrtCapUper.Size = new System.Drawing.Size(53, 12);
            this.stxtPrtCapUper.TabIndex = 125;
            this.stxtPrtCapUper.Text = "容量上限";
            // 
            // stxtPrtCurrLower
            // 
            this.stxtPrtCurrLower.AutoSize = true;
            this.stxtPrtCurrLower.Location = new System.Drawing.Point(17, 106);
            this.stxtPrtCurrLower.Name = "stxtPrtCurrLower";
            this.stxtPrtCurrLower.Size = new System.Drawing.Size(53, 12);
            this.stxtPrtCurrLower.TabIndex = 124;
            this.stxtPrtCurrLower.Text = "电流下限";
            // 
            // stxtPrtCurrUper
            // 
            this.stxtPrtCurrUper.AutoSize = true;
            this.stxtPrtCurrUper.Location = new System.Drawing.Point(17, 78);
            this.stxtPrtCurrUper.Name = "stxtPrtCurrUper";
            this.stxtPrtCurrUper.Size = new System.Drawing.Size(53, 12);
            this.stxtPrtCurrUper.TabIndex = 123;
            this.stxtPrtCurrUper.Text = "电流上限";
            // 
            // stxtPrtVoltLower
            // 
            this.stxtPrtVoltLower.AutoSize = true;
            this.stxtPrtVoltLower.Location = new System.Drawing.Point(17, 50);
            this.stxtPrtVoltLower.Name = "stxtPrtVoltLower";
            this.stxtPrtVoltLower.Size = new System.Drawing.Size(53, 12);
            this.stxtPrtVoltLower.TabIndex = 122;
            this.stxtPrtVoltLower.Text = "电压下限";
            // 
            // stxtPrtVoltUper
            // 
            this.stxtPrtVoltUper.AutoSize = true;
            this.stxtPrtVoltUper.Location = new System.Drawing.Point(17, 23);
            this.stxtPrtVoltUper.Name = "stxtPrtVoltUper";
            this.stxtPrtVoltUper.Size = new System.Drawing.Size(53, 12);
            this.stxtPrtVoltUper.TabIndex = 121;
            this.stxtPrtVoltUper.Text = "电压上限";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(173, 185);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(17, 12);
            this.label31.TabIndex = 139;
            this.label31.Text = "℃";
            // 
            // gpbProtect
            // 
            this.gpbProtect.Controls.Add(this.itxtBoxPrtTempUpper);
            this.gpbProtect.Controls.Add(this.stxtUnitCurrUpper);
            this.gpbProtect.Controls.Add(this.stxtUnitCap);
            this.gpbProtect.Controls.Add(this.stxtUnitVoltLow);
            this.gpbProtect.Controls.Add(this.stxtUnitEng);
            this.gpbProtect.Controls.Add(this.stxtUnitVolt);
            this.gpbProtect.Controls.Add(this.stxtUnitCurrLow);
            this.gpbProtect.Controls.Add(this.itxtBoxPrtCurrUpper);
            this.gpbProtect.Controls.Add(this.label31);
            this.gpbProtect.Controls.Add(this.itxtBoxPrtVoltUpper);
            this.gpbProtect.Controls.Add(this.itxtBoxPrtVoltLower);
            this.gpbProtect.Controls.Add(this.stxtPrtEngUper);
            this.gpbProtect.Controls.Add(this.stxtPrtCurrUper);
            this.gpbProtect.Controls.Add(this.stxtPrtTemptureUpper);
            this.gpbProtect.Controls.Add(this.stxtPrtVoltLower);
            this.gpbProtect.Controls.Add(this.stxtPrtTemptureLower);
            this.gpbProtect.Controls.Add(this.stxtPrtVoltUper);
            this.gpbProtect.Controls.Add(this.itxtBoxPrtCapUpper);
            this.gpbProtect.Controls.Add(this.label32);
            this.gpbProtect.Controls.Add(this.itxtBoxPrtCurrLower);
            this.gpbProtect.Controls.Add(this.itxtBoxPrtEngUpper);
            this.gpbProtect.Controls.Add(this.itxtBoxPrtTempLower);
            this.gpbProtect.Controls.Add(this.stxtPrtCurrLower);
            this.gpbProtect.Controls.Add(this.stxtPrtCapUper);
            this.gpbProtect.Location = new System.Drawing.Point(7, 15);
            this.gpbProtect.Name = "gpbProtect";
            this.gpbProtect.Size = new System.Drawing.Size(198, 233);
            this.gpbProtect.TabIndex = 145;
            this.gpbProtect.TabStop = false;
            this.gpbProtect.Text = "Protect Param";
            // 
            // gpbTemp
            // 
            this.gpbTemp.Controls.Add(this.itxtBoxSettlingtime);
            this.gpbTemp.Controls.Add(this.stxtDuration);
            this.gpbTemp.Controls.Add(this.label2);
            this.gpbTemp.Controls.Add(this.itxtBoxTimeOut);
            this.gpbTemp.Controls.Add(this.stxtTimeOut);
            this.gpbTemp.Controls.Add(this.label6);
            this.gpbTemp.Controls.Add(this.itxtBoxRHLower);
            this.gpbTemp.Controls.Add(this.stxtRHLower);
            this.gpbTemp.Controls.Add(this.label10);
            this.gpbTemp.Controls.Add(this.itxtBoxTempLower);
            this.gpbTemp.Controls.Add(this.stxtTempLower);
            this.gpbTemp.Controls.Add(this.label4);
            this.gpbTemp.Controls.Add(this.label9);
            this.gpbTemp.Controls.Add(this.itxtBoxRHUpper);
            this.gpbTemp.Controls.Add(this.stxtRHUpper);
            this.gpbTemp.Controls.Add(this.label7);
            this.gpbTemp.Controls.Add(this.itxtBoxRH);
            this.gpbTemp.Controls.Add(this.stxtWorkRH);
            this.gpbTemp.Controls.Add(this.itxtBoxTempUpper);
            this.gpbTemp.Controls.Add(this.stxtTempUpper);
            this.gpbTemp.Controls.Add(this.label5);
            this.gpbTemp.Controls.Add(this.itxtBoxWorkTemp);
            this.gpbTemp.Controls.Add(this.stxtWorkTemp);
            this.gpbTemp.Controls.Add(this.label3);
            this.gpbTemp.Location = new System.Drawing.Point(7, 258);
            this.gpbTemp.Name = "gpbTemp";
            this.gpbTemp.Size = new System.Drawing.Size(198, 231);
            this.gpbTemp.TabIndex = 146;
            this.gpbTemp.TabStop = false;
            this.gpbTemp.Text = "Chamber Param";
            // 
            // itxtBoxSettlingtime
            // 
            this.itxtBoxSettlingtime.Location = new System.Drawing.Point(96, 176);
            this.itxtBoxSettlingtime.MaxLength = 6;
            this.itxtBoxSettlingtime.Name = "itxtBoxSettlingtime";
            this.itxtBoxSettlingtime.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxSettlingtime.TabIndex = 183;
            this.itxtBoxSettlingtime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            // 
            // stxtDuration
            // 
            this.stxtDuration.AutoSize = true;
            this.stxtDuration.Location = new System.Drawing.Point(12, 180);
            this.stxtDuration.Name = "stxtDuration";
            this.stxtDuration.Size = new System.Drawing.Size(53, 12);
            this.stxtDuration.TabIndex = 182;
            this.stxtDuration.Text = "稳定时间";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(169, 179);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 184;
            this.label2.Text = "S";
            // 
            // itxtBoxTimeOut
            // 
            this.itxtBoxTimeOut.Location = new System.Drawing.Point(96, 202);
            this.itxtBoxTimeOut.MaxLength = 6;
            this.itxtBoxTimeOut.Name = "itxtBoxTimeOut";
            this.itxtBoxTimeOut.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxTimeOut.TabIndex = 180;
            this.itxtBoxTimeOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            // 
            // stxtTimeOut
            // 
            this.stxtTimeOut.AutoSize = true;
            this.stxtTimeOut.Location = new System.Drawing.Point(12, 205);
            this.stxtTimeOut.Name = "stxtTimeOut";
            this.stxtTimeOut.Size = new System.Drawing.Size(53, 12);
            this.stxtTimeOut.TabIndex = 179;
            this.stxtTimeOut.Text = "超时时间";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(169, 206);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 181;
            this.label6.Text = "S";
            // 
            // itxtBoxRHLower
            // 
            this.itxtBoxRHLower.Location = new System.Drawing.Point(96, 149);
            this.itxtBoxRHLower.MaxLength = 6;
            this.itxtBoxRHLower.Name = "itxtBoxRHLower";
            this.itxtBoxRHLower.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxRHLower.TabIndex = 177;
            this.itxtBoxRHLower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            this.itxtBoxRHLower.Leave += new System.EventHandler(this.itxtBoxRHLower_Leave);
            // 
            // stxtRHLower
            // 
            this.stxtRHLower.AutoSize = true;
            this.stxtRHLower.Location = new System.Drawing.Point(12, 153);
            this.stxtRHLower.Name = "stxtRHLower";
            this.stxtRHLower.Size = new System.Drawing.Size(53, 12);
            this.stxtRHLower.TabIndex = 176;
            this.stxtRHLower.Text = "湿度下限";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(169, 153);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(11, 12);
            this.label10.TabIndex = 178;
            this.label10.Text = "%";
            // 
            // itxtBoxTempLower
            // 
            this.itxtBoxTempLower.Location = new System.Drawing.Point(96, 71);
            this.itxtBoxTempLower.MaxLength = 6;
            this.itxtBoxTempLower.Name = "itxtBoxTempLower";
            this.itxtBoxTempLower.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxTempLower.TabIndex = 174;
            this.itxtBoxTempLower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntDecimalControl_KeyPress);
            // 
            // stxtTempLower
            // 
            this.stxtTempLower.AutoSize = true;
            this.stxtTempLower.Location = new System.Drawing.Point(12, 75);
            this.stxtTempLower.Name = "stxtTempLower";
            this.stxtTempLower.Size = new System.Drawing.Size(53, 12);
            this.stxtTempLower.TabIndex = 173;
            this.stxtTempLower.Text = "温度下限";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(169, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 175;
            this.label4.Text = "℃";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(170, 102);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(11, 12);
            this.label9.TabIndex = 172;
            this.label9.Text = "%";
            // 
            // itxtBoxRHUpper
            // 
            this.itxtBoxRHUpper.Location = new System.Drawing.Point(96, 123);
            this.itxtBoxRHUpper.MaxLength = 6;
            this.itxtBoxRHUpper.Name = "itxtBoxRHUpper";
            this.itxtBoxRHUpper.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxRHUpper.TabIndex = 170;
            this.itxtBoxRHUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            this.itxtBoxRHUpper.Leave += new System.EventHandler(this.itxtBoxRHUpper_Leave);
            // 
            // stxtRHUpper
            // 
            this.stxtRHUpper.AutoSize = true;
            this.stxtRHUpper.Location = new System.Drawing.Point(12, 127);
            this.stxtRHUpper.Name = "stxtRHUpper";
            this.stxtRHUpper.Size = new System.Drawing.Size(53, 12);
            this.stxtRHUpper.TabIndex = 169;
            this.stxtRHUpper.Text = "湿度上限";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(170, 127);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 12);
            this.label7.TabIndex = 171;
            this.label7.Text = "%";
            // 
            // itxtBoxRH
            // 
            this.itxtBoxRH.Location = new System.Drawing.Point(96, 97);
            this.itxtBoxRH.MaxLength = 6;
            this.itxtBoxRH.Name = "itxtBoxRH";
            this.itxtBoxRH.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxRH.TabIndex = 168;
            this.itxtBoxRH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
            this.itxtBoxRH.Leave += new System.EventHandler(this.itxtBoxRH_Leave);
            // 
            // stxtWorkRH
            // 
            this.stxtWorkRH.AutoSize = true;
            this.stxtWorkRH.Location = new System.Drawing.Point(12, 101);
            this.stxtWorkRH.Name = "stxtWorkRH";
            this.stxtWorkRH.Size = new System.Drawing.Size(29, 12);
            this.stxtWorkRH.TabIndex = 167;
            this.stxtWorkRH.Text = "湿度";
            // 
            // itxtBoxTempUpper
            // 
            this.itxtBoxTempUpper.Location = new System.Drawing.Point(96, 45);
            this.itxtBoxTempUpper.MaxLength = 6;
            this.itxtBoxTempUpper.Name = "itxtBoxTempUpper";
            this.itxtBoxTempUpper.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxTempUpper.TabIndex = 165;
            this.itxtBoxTempUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntDecimalControl_KeyPress);
            // 
            // stxtTempUpper
            // 
            this.stxtTempUpper.AutoSize = true;
            this.stxtTempUpper.Location = new System.Drawing.Point(12, 50);
            this.stxtTempUpper.Name = "stxtTempUpper";
            this.stxtTempUpper.Size = new System.Drawing.Size(53, 12);
            this.stxtTempUpper.TabIndex = 164;
            this.stxtTempUpper.Text = "温度上限";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(169, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 166;
            this.label5.Text = "℃";
            // 
            // itxtBoxWorkTemp
            // 
            this.itxtBoxWorkTemp.Location = new System.Drawing.Point(96, 19);
            this.itxtBoxWorkTemp.MaxLength = 6;
            this.itxtBoxWorkTemp.Name = "itxtBoxWorkTemp";
            this.itxtBoxWorkTemp.Size = new System.Drawing.Size(70, 21);
            this.itxtBoxWorkTemp.TabIndex = 162;
            this.itxtBoxWorkTemp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntDecimalControl_KeyPress);
            // 
            // stxtWorkTemp
            // 
            this.stxtWorkTemp.AutoSize = true;
            this.stxtWorkTemp.Location = new System.Drawing.Point(12, 24);
            this.stxtWorkTemp.Name = "stxtWorkTemp";
            this.stxtWorkTemp.Size = new System.Drawing.Size(29, 12);
            this.stxtWorkTemp.TabIndex = 161;
            this.stxtWorkTemp.Text = "温度";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(169, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 163;
            this.label3.Text = "℃";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gpbTemp);
            this.groupBox1.Controls.Add(this.btnSaveByStep);
            this.groupBox1.Controls.Add(this.gpbProtect);
            this.groupBox1.Controls.Add(this.btnSaveAllStep);
            this.groupBox1.Location = new System.Drawing.Point(6, -1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(217, 562);
            this.groupBox1.TabIndex = 147;
            this.groupBox1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(138, 577);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 149;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(21, 577);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 148;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // winFormPrtParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 615);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "winFormPrtParam";
            this.Text = "Protect Param";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winFormPrtParam_FormClosing);
            this.Load += new System.EventHandler(this.winFormPrtParam_Load);
            this.gpbProtect.ResumeLayout(false);
            this.gpbProtect.PerformLayout();
            this.gpbTemp.ResumeLayout(false);
            this.gpbTemp.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
