/*
 * Edits the recording thresholds of one step in a step list. On load it shows that step's time,
 * voltage and current values as text in the channel's units. GetParam parses the text back into
 * the same step and is called by OK and by both apply buttons. The apply buttons then copy the
 * edited step's parameters onto other entries of the list, chosen by step type. The fDefaultValue
 * sentinel marks a voltage or current threshold as unset and is shown as an empty box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winFormRecordParam : Form
    {
        /// <summary>
        /// Sentinel for an unset threshold. Load shows it as an empty box, and GetParam stores it
        /// for blank, non-numeric or ignored voltage and current input.
        /// </summary>
        public double fDefaultValue = -99999.0;             //默认参数
        /// <summary>
        /// Index into m_stepTCfg of the step being edited. Load shows nothing when it is negative,
        /// while GetParam and the apply buttons read the step at this index.
        /// </summary>
        private int m_nStepRow;                             //步次表格的当前行
        private List<StepInfoT> m_stepTCfg;                 //所有工步配置信息
        /// <summary>
        /// Supplies VolUnit and CurUnit. A value of zero or below selects the fixed defaults: V or
        /// mA for the labels, and eUnit_Volt or eUnit_Curr for conversion.
        /// </summary>
        private ChlParamUnitVal mParamUnit;                 //结束条件、限制条件的参数模式

        /// <summary>
        /// Keeps a reference to the caller's list object rather than a new list, so the later
        /// writes go to the entries of that list.
        /// </summary>
        public winFormRecordParam(List<StepInfoT> vcStep, ChlParamUnitVal chlUnitVal, int nStepid)
        {
            InitializeComponent();
            m_stepTCfg = vcStep;
            m_nStepRow = nStepid;
            mParamUnit = chlUnitVal;
        }

        private void winFormRecordParam_Load(object sender, EventArgs e)
        {
            gpbRecordPrm.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_gpbRecordPrm);
            btnSaveAllStep.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyPrtParamToAll);
            btnSaveByStep.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyParamToStepType);
            stRecordTime.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordTime);
            stRecordVolt.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordVolt);
            stRecordCurr.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_RecordCurr);

            // A positive unit code is cast to EnumUnitType and turned into the label text. Zero or
            // below keeps the designer default of V.
            if (mParamUnit.VolUnit > 0)
            {
                EnumUnitType cUnit = (EnumUnitType)(uint)mParamUnit.VolUnit;
                string sUnit = Misc.EnumUnitTypeToUnitStr(cUnit);
                stVoltUnit.Text = sUnit;
            }
            else
            {
                stVoltUnit.Text = "V";
            }
            if (mParamUnit.CurUnit > 0)
            {
                EnumUnitType cUnit = (EnumUnitType)(uint)mParamUnit.CurUnit;
                string sUnit = Misc.EnumUnitTypeToUnitStr(cUnit);
                stCurrUnit.Text = sUnit;
            }
            else
            {
                stCurrUnit.Text = "mA";
            }
            // With a negative row all three boxes keep their designer state, which is empty.
            if (m_nStepRow >= 0)
            {
                StepInfoT t = m_stepTCfg[m_nStepRow];
                EnumStepType nStepType = t.btStepType;
                // Shows which step type the by-type apply button will copy to, using the type of
                // the step being edited.
                String sMess = multLangMng.GetLangStr(EnumLangID.BuildTest_CopyParamToStepType) + " " + Misc.EnumStepTypeToStr(nStepType) + multLangMng.GetLangStr(EnumLangID.BuildTest_Steps);
                btnSaveByStep.Text = sMess;
                String a = "";
                // Pulse and cycle steps show all three boxes empty, which matches GetParam
                // ignoring their input.
                if (t.btStepType == EnumStepType.stPulse || t.btStepType == EnumStepType.stCycle)
                {
                    a = "";
                    itxtBoxRcrTime.Text = a;
                    itxtBoxRcrVolt.Text = a;
                    itxtBoxRcrCurr.Text = a;
                }
                else
                {
                    // Only the mode with the flag false is formatted. When boRcrTimeType is set, a
                    // stays empty and the time box is cleared.
                    if (!t.boRcrTimeType)
                    {
                        if (t.dRcrTimeValue == fDefaultValue)
                        {
                            a = "";
                            t.dwRcrTime = 0;
                        }
                        else
                        {
                            t.dwRcrTime = 0;
                            // A stored zero is replaced by 10000000 before display, the same value
                            // GetParam writes for blank or invalid time input.
                            if (t.dRcrTimeValue == 0)
                            {
                                t.dRcrTimeValue = 10000000;
                            }// 不记录时间为0
                            // Scales the stored count down by a million for the box labelled S.
                            // For example, 10000000 times 0.000001 gives the text 10 before
                            // TrimFloatStr.
                            Double t1 = t.dRcrTimeValue * 0.000001;
                            a = ((float)t1).ToString();
                            a = Misc.TrimFloatStr(ref a);
                        }
                    }
                    itxtBoxRcrTime.Text = a;
                    a = "";
                    if (!t.boRcrVoltType)
                    { //绝对值
                        if (t.dRcrVoltValue == fDefaultValue)
                        {
                            a = "";
                            t.dwRcrVolt = 0;
                        }
                        else
                        {
                            t.dwRcrVolt = 0;
                            // Formats with the same unit choice that set the stVoltUnit label
                            // above, so the number and its label agree.
                            if (mParamUnit.VolUnit > 0)
                            {
                                a = Misc.ChangeToString(t.dRcrVoltValue, (EnumUnitType)(uint)mParamUnit.VolUnit);
                            }
                            else
                            {
                                a = Misc.ChangeToString(t.dRcrVoltValue, EnumUnitType.eUnit_Volt);
                            }
                            a = Misc.TrimFloatStr(ref a);
                        }
                    }
                    itxtBoxRcrVolt.Text = a;
                    a = "";
                    if (!t.boRcrCurrType)
                    {
                        if (t.dRcrCurrValue == fDefaultValue)
                        {
                            a = "";
                            t.dwRcrCurr = 0;
                        }
                        else
                        {
                            //绝对值
                            t.dwRcrCurr = 0;
                            if (mParamUnit.CurUnit > 0)
                            {
                                a = Misc.ChangeToString(t.dRcrCurrValue, (EnumUnitType)(uint)mParamUnit.CurUnit);
                            }
                            else
                            {
                                a = Misc.ChangeToString(t.dRcrCurrValue, EnumUnitType.eUnit_Curr);
                            }
                            a = Misc.TrimFloatStr(ref a);
                        }
                    }
                    itxtBoxRcrCurr.Text = a;
                }
            }
        }

        /// <summary>
        /// Reads the three boxes back into the selected step. Each threshold has its mode flag
        /// cleared and its dw field zeroed. A numeric entry is converted; anything else gets a
        /// fallback of 10000000 for time and fDefaultValue for voltage and current. Pause steps
        /// ignore only the time box, while pulse and cycle steps ignore all three.
        /// </summary>
        private void GetParam()
        {
            if (m_nStepRow < 0) return;
            StepInfoT t = m_stepTCfg[m_nStepRow];
            String a = itxtBoxRcrTime.Text.Trim();
            if (t.btStepType != EnumStepType.stPulse && t.btStepType != EnumStepType.stCycle && t.btStepType != EnumStepType.stPause)
            {
                if (a != "")
                {
                    if (Misc.IsNumber(a))
                    {
                        t.dwRcrTime = 0;
                        t.boRcrTimeType = false;
                        // The ulong cast drops any fraction of the scaled value before it is
                        // stored as a double.
                        t.dRcrTimeValue = (ulong)(Misc.ChangeToValue(a, EnumUnitType.eUnit_Time_MicrS) * 1000000);
                        // A time that converts to zero is stored as 10000000, so zero is never
                        // written for an accepted entry.
                        if (t.dRcrTimeValue == 0)
                        {
                            t.dRcrTimeValue = 10000000;
                        }
                    }
                    else
                    {
                        t.dwRcrTime = 0;
                        t.boRcrTimeType = false;
                        t.dRcrTimeValue = 10000000;
                    }
                }
                else
                {
                    t.dwRcrTime = 0;
                    t.boRcrTimeType = false;
                    t.dRcrTimeValue = 10000000;
                }
            }
            else
            {
                t.dwRcrTime = 0;
                t.boRcrTimeType = false;
                t.dRcrTimeValue = 10000000;
            }
            a = itxtBoxRcrVolt.Text.Trim();
            if (t.btStepType != EnumStepType.stPulse && t.btStepType != EnumStepType.stCycle)
            {
                if (a != "")
                {
                    if (Misc.IsNumber(a))
                    {
                        t.dwRcrVolt = 0;
                        t.boRcrVoltType = false;
                        // Converts with the same unit choice Load used to display the value.
                        if (mParamUnit.VolUnit > 0)
                        {
                            t.dRcrVoltValue = Misc.ChangeToValue(a, (EnumUnitType)(uint)mParamUnit.VolUnit);
                        }
                        else
                        {
                            t.dRcrVoltValue = Misc.ChangeToValue(a, EnumUnitType.eUnit_Volt);
                        }
                    }
                    else
                    {
                        t.dwRcrVolt = 0;
                        t.boRcrVoltType = false;
                        t.dRcrVoltValue = fDefaultValue;
                    }
                }
                else
                {
                    t.dwRcrVolt = 0;
                    t.boRcrVoltType = false;
                    t.dRcrVoltValue = fDefaultValue;
                }
            }
            else
            {
                t.dwRcrVolt = 0;
                t.boRcrVoltType = false;
                t.dRcrVoltValue = fDefaultValue;
            }
            a = itxtBoxRcrCurr.Text.Trim();
            if (t.btStepType != EnumStepType.stPulse && t.btStepType != EnumStepType.stCycle)
            {
                if (a != "")
                {
                    if (Misc.IsNumber(a))
                    {
                        t.dwRcrCurr = 0;
                        t.boRcrCurrType = false;
                        // The channel's current unit applies when positive. Otherwise eUnit_Curr
                        // is used, matching the mA fallback label.
                        if (mParamUnit.CurUnit > 0)
                        {
                            t.dRcrCurrValue = Misc.ChangeToValue(a, (EnumUnitType)(uint)mParamUnit.CurUnit);
                        }
                        else
                        {
                            t.dRcrCurrValue = Misc.ChangeToValue(a, EnumUnitType.eUnit_Curr);
                        }
                    }
                    else
                    {
                        t.dwRcrCurr = 0;
                        t.boRcrCurrType = false;
                        t.dRcrCurrValue = fDefaultValue;
                    }
                }
                else
                {
                    t.dwRcrCurr = 0;
                    t.boRcrCurrType = false;
                    t.dRcrCurrValue = fDefaultValue;
                }
            }
            else
            {
                t.dwRcrCurr = 0;
                t.boRcrCurrType = false;
                t.dRcrCurrValue = fDefaultValue;
            }
        }

        /// <summary>
        /// Saves the edited step first, then passes every step of the same type to
        /// CopyStepRecordParam. The loop does not skip m_nStepRow, so the source step is included.
        /// </summary>
        private void btnSaveByStep_Click(object sender, EventArgs e)
        {
            if (m_nStepRow < 0) return;
            GetParam();
            StepInfoT step1 = m_stepTCfg[m_nStepRow];
            for (int i = 0; i < m_stepTCfg.Count; i++)
            {
                if (step1.btStepType == m_stepTCfg[i].btStepType)//步次类型相同，写入参数
                {
                    StepInfoT step2 = m_stepTCfg[i];
                    step1.CopyStepRecordParam(ref step2);
                }
            }
            // Setting DialogResult on a form shown modally closes it with this result.
            DialogResult = DialogResult.OK;//设为OK
        }

        /// <summary>
        /// Saves the edited step, then calls CopyStepRecordParam for each step whose type is not 0,
        /// stStop, stCondition or stConditionAdd. Unlike the by-type button, the source step's own
        /// type does not limit the targets.
        /// </summary>
        private void btnSaveAllStep_Click(object sender, EventArgs e)
        {
            if (m_nStepRow < 0) return;
            GetParam();
            StepInfoT step1 = m_stepTCfg[m_nStepRow];
            for (int i = 0; i < m_stepTCfg.Count; i++)
            {
                //结束条件、限制条件、停止、自加步、条件步不需要
                if (m_stepTCfg[i].btStepType != 0
                    && m_stepTCfg[i].btStepType != EnumStepType.stStop
                    && m_stepTCfg[i].btStepType != EnumStepType.stCondition
                    && m_stepTCfg[i].btStepType != EnumStepType.stConditionAdd)
                {
                    StepInfoT step2 = m_stepTCfg[i];
                    step1.CopyStepRecordParam(ref step2);
                }
            }
            DialogResult = DialogResult.OK;//设为OK
        }

        private void winFormRecordParam_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.None)
                DialogResult = DialogResult.Abort;//设为中断
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Writes only the selected step; no other entry of the list is touched.
            GetParam();
            DialogResult = DialogResult.OK;//设为OK
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // GetParam is not called here, so the box contents are not written back. The dw fields
            // Load zeroed for shown values stay zeroed.
            DialogResult = DialogResult.Cancel;
        }
    }
}
