/*
 * Writes what the user types into the stop-condition boxes back into the step configuration for
 * the selected row, and swaps the embedded editor windows when the main tab changes. Each Leave
 * handler maps m_currRow through m_dataAdv to a step ID, resolves it with SearchStepLineNo to a
 * 1-based line, and updates that entry of m_stepTCfg. The text is parsed with a unit from
 * mainForm.m_ParamUnit or a fixed default unit, and m_bStepFileEdit is the shared dirty flag these
 * edits set. The tab handler first reads edit flags and DBC session data from the window hosted
 * for the previous tab and closes it. It then builds a new child window for the selected tab and
 * records it in winLastForm and nLastTabIndex.
 */
namespace PridaLix
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using OfficeOpenXml;

    /// <summary>
    /// 各个单步参数的设置界面
    /// </summary>
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        #region 截至条件 篇A
        /// <summary>
        /// Runs when the total-capacity upper limit box loses focus and stores its text in the
        /// matching step entry. Nothing happens until m_bInitStep is set and a row is selected, so
        /// focus changes while the form is still being filled do not write into the configuration.
        /// The step is found by its ID rather than by row position.
        /// </summary>
        private void StopCondParam_PrtEngUpper_Leave(object sender, EventArgs e)//单步截至条件-总容量上限 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID=(int)(-1);
            int nFileStepLineNo=(int)(-1);
            // m_currRow must be below both list counts. For example, with m_currRow 4 and only 4
            // entries in m_stepTCfg, the handler does nothing.
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    // The energy unit is read from the main form, so the same text can give
                    // different stored values under different unit settings.
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    // Surrounding spaces are trimmed, so a box holding only spaces is handled as
                    // empty.
                    string strVal = itxtBoxPrtEngUpper.Text.Trim();
                    // Non-empty text always marks the step file as edited, even when the number
                    // typed equals the stored one.
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            // Every branch in this handler writes 0 and false to these two fields,
                            // so only dPrtEngUpperValue carries the limit afterwards.
                            sInfo.dwPrtEngUpper = 0;
                            sInfo.boPrtEngUpperType = false;
                            // An EngUnit above 0 is cast straight to EnumUnitType, so its
                            // numbering must line up with that enum. A value of 0 or below falls
                            // back to eUnit_Eng.
                            if (sUnitVal.EngUnit > 0)
                            {
                                sInfo.dPrtEngUpperValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.EngUnit);
                            }
                            else
                            {
                                sInfo.dPrtEngUpperValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Eng);
                            }
                        }
                        else
                        {
                            // Text that fails Misc.IsNumber raises no message: the limit goes back
                            // to fDefaultValue and the step is still marked as edited.
                            sInfo.dwPrtEngUpper = 0;
                            sInfo.boPrtEngUpperType = false;
                            sInfo.dPrtEngUpperValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        // An empty box resets the limit to fDefaultValue and marks the file edited
                        // only if the stored value differed. Tabbing through a field that is
                        // already empty therefore leaves the dirty flag alone.
                        sInfo.dwPrtEngUpper = 0;
                        sInfo.boPrtEngUpperType = false;
                        if (sInfo.dPrtEngUpperValue != fDefaultValue)
                        {
                            m_bStepFileEdit = true;
                        }
                        sInfo.dPrtEngUpperValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the capacity upper limit, but for the temperature upper limit. No unit
        /// setting is read: the text is always converted with eUnit_Tempture, so
        /// mainForm.m_ParamUnit has no effect here.
        /// </summary>
        private void StopCondParam_PrtTempUpper_Leave(object sender, EventArgs e)//单步截至条件-最大温度 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtTempUpper.Text.Trim();
                    if ("" != strVal)
                    {
                        // Both temperature handlers validate with Misc.IsMinusNumber, while the
                        // other limit boxes in this region use Misc.IsNumber.
                        bool bRet = Misc.IsMinusNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtTemptureUpper = 0;
                            sInfo.boPrtTemptureUpperType = false;
                            sInfo.dPrtTemptureUpperValue = Misc.ChangeToValue(strVal,EnumUnitType.eUnit_Tempture);
                        }
                        else
                        {
                            sInfo.dwPrtTemptureUpper = 0;
                            sInfo.boPrtTemptureUpperType = false;
                            sInfo.dPrtTemptureUpperValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        sInfo.dwPrtTemptureUpper = 0;
                        sInfo.boPrtTemptureUpperType = false;
                        // As for capacity, clearing the box marks the step edited only when a
                        // non-default value is dropped.
                        if (sInfo.dPrtTemptureUpperValue != fDefaultValue)
                        {
                            m_bStepFileEdit = true;
                        }
                        sInfo.dPrtTemptureUpperValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Lower temperature limit. It matches the upper-limit handler apart from the text box it
        /// reads and the three Lower fields it writes.
        /// </summary>
        private void StopCondParam_PrtTempLower_Leave(object sender, EventArgs e)//单步截至条件-最低温度 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtTempLower.Text.Trim();
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsMinusNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtTemptureLower = 0;
                            sInfo.boPrtTemptureLowerType = false;
                            sInfo.dPrtTemptureLowerValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Tempture);
                        }
                        else
                        {
                            sInfo.dwPrtTemptureLower = 0;
                            sInfo.boPrtTemptureLowerType = false;
                            sInfo.dPrtTemptureLowerValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        sInfo.dwPrtTemptureLower = 0;
                        sInfo.boPrtTemptureLowerType = false;
                        if (sInfo.dPrtTemptureLowerValue != fDefaultValue)
                        {
                            m_bStepFileEdit = true;
                        }
                        sInfo.dPrtTemptureLowerValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Voltage-difference limit. Unlike the capacity and temperature handlers, an empty box
        /// resets the value to fDefaultValue without touching m_bStepFileEdit. Clearing a
        /// previously set difference therefore does not by itself mark the step file as edited.
        /// </summary>
        private void StopCondParam_PrtVoltDiff_Leave(object sender, EventArgs e)//单步截至条件-压差 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtVoltDiff.Text.Trim();
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtVoltDiff = 0;
                            sInfo.boPrtVoltDiffType = false;
                            // A VolUnit above 0 selects the voltage unit, and 0 or less falls back
                            // to eUnit_Volt. The single-cell, open-circuit and inspection handlers
                            // below reuse the same rule.
                            if (sUnitVal.VolUnit > 0)
                            {
                                sInfo.dPrtVoltDiffValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.VolUnit);
                            }
                            else
                            {
                                sInfo.dPrtVoltDiffValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            sInfo.dwPrtVoltDiff = 0;
                            sInfo.boPrtVoltDiffType = false;
                            sInfo.dPrtVoltDiffValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        sInfo.dwPrtVoltDiff = 0;
                        sInfo.boPrtVoltDiffType = false;
                        sInfo.dPrtVoltDiffValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Current-difference limit. It follows the voltage-difference handler but reads CurUnit
        /// and defaults to eUnit_Curr.
        /// </summary>
        private void StopCondParam_PrtCurrDiff_Leave(object sender, EventArgs e)//单步截至条件-流差 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtCurrDiff.Text.Trim();
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtCurrDiff = 0;
                            sInfo.boPrtCurrDiffType = false;
                            if (sUnitVal.CurUnit > 0)
                            {
                                sInfo.dPrtCurrDiffValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.CurUnit);
                            }
                            else
                            {
                                sInfo.dPrtCurrDiffValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Curr);
                            }
                        }
                        else
                        {
                            sInfo.dwPrtCurrDiff = 0;
                            sInfo.boPrtCurrDiffType = false;
                            sInfo.dPrtCurrDiffValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        // Empty input restores fDefaultValue but leaves the dirty flag as it was.
                        sInfo.dwPrtCurrDiff = 0;
                        sInfo.boPrtCurrDiffType = false;
                        sInfo.dPrtCurrDiffValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Single-cell voltage upper limit. It uses the same voltage-unit conversion and the same
        /// empty-input rule as the voltage-difference handler.
        /// </summary>
        private void StopCondParam_PrtSingleVoltUpper_Leave(object sender, EventArgs e)//单步截至条件-单体电压上限 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtSingleVoltUpper.Text.Trim();
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtSingleVoltUpper = 0;
                            sInfo.boPrtSingleVoltUpperType = false;
                            if (sUnitVal.VolUnit > 0)
                            {
                                sInfo.dPrtSingleVoltUpperValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.VolUnit);
                            }
                            else
                            {
                                sInfo.dPrtSingleVoltUpperValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            sInfo.dwPrtSingleVoltUpper = 0;
                            sInfo.boPrtSingleVoltUpperType = false;
                            sInfo.dPrtSingleVoltUpperValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        sInfo.dwPrtSingleVoltUpper = 0;
                        sInfo.boPrtSingleVoltUpperType = false;
                        sInfo.dPrtSingleVoltUpperValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Single-cell voltage lower limit. It is stored on its own: neither this handler nor the
        /// upper-limit one compares the two values.
        /// </summary>
        private void StopCondParam_PrtSingleVoltLower_Leave(object sender, EventArgs e)//单步截至条件-单体电压下限 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtSingleVoltLower.Text.Trim();
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtSingleVoltLower = 0;
                            sInfo.boPrtSingleVoltLowerType = false;
                            if (sUnitVal.VolUnit > 0)
                            {
                                sInfo.dPrtSingleVoltLowerValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.VolUnit);
                            }
                            else
                            {
                                sInfo.dPrtSingleVoltLowerValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            sInfo.dwPrtSingleVoltLower = 0;
                            sInfo.boPrtSingleVoltLowerType = false;
                            sInfo.dPrtSingleVoltLowerValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        sInfo.dwPrtSingleVoltLower = 0;
                        sInfo.boPrtSingleVoltLowerType = false;
                        sInfo.dPrtSingleVoltLowerValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Open-circuit voltage upper limit, handled exactly like the single-cell limits, including
        /// the silent reset on empty input.
        /// </summary>
        private void StopCondParam_PrtOpenVoltUpper_Leave(object sender, EventArgs e)//单步截至条件-开路电压上限 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtOpenVoltUpper.Text.Trim();
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtOpenVoltUpper = 0;
                            sInfo.boPrtOpenVoltUpperType = false;
                            if (sUnitVal.VolUnit > 0)
                            {
                                sInfo.dPrtOpenVoltUpperValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.VolUnit);
                            }
                            else
                            {
                                sInfo.dPrtOpenVoltUpperValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            sInfo.dwPrtOpenVoltUpper = 0;
                            sInfo.boPrtOpenVoltUpperType = false;
                            sInfo.dPrtOpenVoltUpperValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        sInfo.dwPrtOpenVoltUpper = 0;
                        sInfo.boPrtOpenVoltUpperType = false;
                        sInfo.dPrtOpenVoltUpperValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Open-circuit voltage lower limit. dwPrtOpenVoltLower, boPrtOpenVoltLowerType and
        /// dPrtOpenVoltLowerValue are the only fields it writes.
        /// </summary>
        private void StopCondParam_PrtOpenVoltLower_Leave(object sender, EventArgs e)//单步截至条件-开路电压下限 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtOpenVoltLower.Text.Trim();
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtOpenVoltLower = 0;
                            sInfo.boPrtOpenVoltLowerType = false;
                            if (sUnitVal.VolUnit > 0)
                            {
                                sInfo.dPrtOpenVoltLowerValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.VolUnit);
                            }
                            else
                            {
                                sInfo.dPrtOpenVoltLowerValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            sInfo.dwPrtOpenVoltLower = 0;
                            sInfo.boPrtOpenVoltLowerType = false;
                            sInfo.dPrtOpenVoltLowerValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        sInfo.dwPrtOpenVoltLower = 0;
                        sInfo.boPrtOpenVoltLowerType = false;
                        sInfo.dPrtOpenVoltLowerValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Voltage inspection value, parsed through the same voltage path with VolUnit or
        /// eUnit_Volt.
        /// </summary>
        private void StopCondParam_PrtVoltInspect_Leave(object sender, EventArgs e)//单步截至条件-电压检测值 篇A
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxPrtVoltInspect.Text.Trim();
                    if ("" != strVal)
                    {
                        bool bRet = Misc.IsNumber(strVal);
                        m_bStepFileEdit = true;
                        if (bRet)
                        {
                            sInfo.dwPrtVoltInspect = 0;
                            sInfo.boPrtVoltInspectType = false;
                            if (sUnitVal.VolUnit > 0)
                            {
                                sInfo.dPrtVoltInspectValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.VolUnit);
                            }
                            else
                            {
                                sInfo.dPrtVoltInspectValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Volt);
                            }
                        }
                        else
                        {
                            sInfo.dwPrtVoltInspect = 0;
                            sInfo.boPrtVoltInspectType = false;
                            sInfo.dPrtVoltInspectValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        sInfo.dwPrtVoltInspect = 0;
                        sInfo.boPrtVoltInspectType = false;
                        sInfo.dPrtVoltInspectValue = fDefaultValue;
                    }
                }
            }
        }
        #endregion

        #region 截至条件 篇B
        /// <summary>
        /// Time limit for the step. Unlike the other handlers, it uses 10000000 instead of
        /// fDefaultValue as its fallback for zero, invalid and empty input.
        /// </summary>
        private void itxtBoxRcrTime_Leave(object sender, EventArgs e)//单步截至条件-时间范围 篇B
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxRcrTime.Text.Trim();
                    // Only step types other than pulse, cycle and pause read the box. Those three
                    // go to the final else branch.
                    if (sInfo.btStepType != EnumStepType.stPulse && sInfo.btStepType != EnumStepType.stCycle && sInfo.btStepType != EnumStepType.stPause)
                    {
                        if ("" != strVal)
                        {
                            bool bRet = Misc.IsNumber(strVal);
                            m_bStepFileEdit = true;
                            if (bRet)
                            {
                                sInfo.dwRcrTime = 0;
                                sInfo.boRcrTimeType = false;
                                // The converted number is scaled by 1e6 and truncated by the ulong
                                // cast. For example, a converted 2.5 becomes 2500000, while
                                // anything that scales to less than 1 truncates to 0.
                                sInfo.dRcrTimeValue = (ulong)((Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Time_MicrS)) * 1e6);
                                // A zero result is not kept; 10000000 is stored instead. Typing 0
                                // therefore cannot set a zero time limit.
                                if (sInfo.dRcrTimeValue == 0)
                                {
                                    sInfo.dRcrTimeValue = 10000000;
                                }
                            }
                            else
                            {
                                // Non-numeric text also falls back to 10000000 and still marks the
                                // step edited.
                                sInfo.dwRcrTime = 0;
                                sInfo.boRcrTimeType = false;
                                sInfo.dRcrTimeValue = 10000000;
                            }
                        }
                        else
                        {
                            sInfo.dwRcrTime = 0;
                            sInfo.boRcrTimeType = false;
                            // Empty text uses the same change check as the other handlers, but
                            // compares against 10000000 instead of fDefaultValue.
                            if (sInfo.dRcrTimeValue != 10000000)
                            {
                                m_bStepFileEdit = true;
                            }
                            sInfo.dRcrTimeValue = 10000000;
                        }
                    }
                    else
                    {
                        // Pulse, cycle and pause steps ignore the box entirely. The time is forced
                        // to 10000000, and the dirty flag is set only if that changes the stored
                        // value.
                        sInfo.dwRcrTime = 0;
                        sInfo.boRcrTimeType = false;
                        if (sInfo.dRcrTimeValue != 10000000)
                        {
                            m_bStepFileEdit = true;
                        }
                        sInfo.dRcrTimeValue = 10000000;
                    }
                }
            }
        }

        /// <summary>
        /// Voltage limit for the step. Only pulse and cycle steps are excluded here, so pause
        /// steps, which the time handler excludes, can carry a voltage value.
        /// </summary>
        private void itxtBoxRcrVolt_Leave(object sender, EventArgs e)//单步截至条件-电压范围 篇B
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxRcrVolt.Text.Trim();
                    if (sInfo.btStepType != EnumStepType.stPulse && sInfo.btStepType != EnumStepType.stCycle)
                    {
                        if ("" != strVal)
                        {
                            bool bRet = Misc.IsNumber(strVal);
                            m_bStepFileEdit = true;
                            if (bRet)
                            {
                                sInfo.dwRcrVolt = 0;
                                sInfo.boRcrVoltType = false;
                                // Voltage unit selection follows the same VolUnit rule as the
                                // voltage stop conditions in the first region.
                                if (sUnitVal.VolUnit > 0)
                                {
                                    sInfo.dRcrVoltValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.VolUnit);
                                }
                                else
                                {
                                    sInfo.dRcrVoltValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Volt);
                                }
                            }
                            else
                            {
                                sInfo.dwRcrVolt = 0;
                                sInfo.boRcrVoltType = false;
                                sInfo.dRcrVoltValue = fDefaultValue;
                            }
                        }
                        else
                        {
                            sInfo.dwRcrVolt = 0;
                            sInfo.boRcrVoltType = false;
                            if (sInfo.dRcrVoltValue != fDefaultValue)
                            {
                                m_bStepFileEdit = true;
                            }
                            sInfo.dRcrVoltValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        // For pulse and cycle steps the value is reset to fDefaultValue and the
                        // text in the box is discarded.
                        sInfo.dwRcrVolt = 0;
                        sInfo.boRcrVoltType = false;
                        if (sInfo.dRcrVoltValue != fDefaultValue)
                        {
                            m_bStepFileEdit = true;
                        }
                        sInfo.dRcrVoltValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Current limit. It mirrors the voltage-limit handler, reading CurUnit and defaulting to
        /// eUnit_Curr, and excludes the same two step types.
        /// </summary>
        private void itxtBoxRcrCurr_Leave(object sender, EventArgs e)//单步截至条件-电流范围 篇B
        {
            if (m_bInitStep == false || m_currRow < 0)
            {
                return;
            }
            int nStepID = (int)(-1);
            int nFileStepLineNo = (int)(-1);
            if (m_currRow < m_dataAdv.Count && m_currRow < m_stepTCfg.Count)
            {
                nStepID = m_dataAdv[m_currRow].dwStepID;
                nFileStepLineNo = SearchStepLineNo(nStepID);//找到对应的单步配置行索引
                if (nFileStepLineNo - 1 >= 0)
                {
                    ChlParamUnitVal sUnitVal = mainForm.m_ParamUnit;
                    StepInfoT sInfo = m_stepTCfg[nFileStepLineNo - 1];
                    string strVal = itxtBoxRcrCurr.Text.Trim();
                    if (sInfo.btStepType != EnumStepType.stPulse && sInfo.btStepType != EnumStepType.stCycle)
                    {
                        if ("" != strVal)
                        {
                            bool bRet = Misc.IsNumber(strVal);
                            m_bStepFileEdit = true;
                            if (bRet)
                            {
                                sInfo.dwRcrCurr = 0;
                                sInfo.boRcrCurrType = false;
                                // A CurUnit above 0 picks the current unit directly by cast;
                                // otherwise eUnit_Curr is used.
                                if (sUnitVal.CurUnit > 0)
                                {
                                    sInfo.dRcrCurrValue = Misc.ChangeToValue(strVal, (EnumUnitType)sUnitVal.CurUnit);
                                }
                                else
                                {
                                    sInfo.dRcrCurrValue = Misc.ChangeToValue(strVal, EnumUnitType.eUnit_Curr);
                                }
                            }
                            else
                            {
                                sInfo.dwRcrCurr = 0;
                                sInfo.boRcrCurrType = false;
                                sInfo.dRcrCurrValue = fDefaultValue;
                            }
                        }
                        else
                        {
                            sInfo.dwRcrCurr = 0;
                            sInfo.boRcrCurrType = false;
                            if (sInfo.dRcrCurrValue != fDefaultValue)
                            {
                                m_bStepFileEdit = true;
                            }
                            sInfo.dRcrCurrValue = fDefaultValue;
                        }
                    }
                    else
                    {
                        // For pulse and cycle steps the current limit returns to fDefaultValue,
                        // and the dirty flag follows only a real change.
                        sInfo.dwRcrCurr = 0;
                        sInfo.boRcrCurrType = false;
                        if (sInfo.dRcrCurrValue != fDefaultValue)
                        {
                            m_bStepFileEdit = true;
                        }
                        sInfo.dRcrCurrValue = fDefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the main tab changes. The child window shown for the previous tab is checked
        /// for edits, its data is folded into the main form where needed, and it is closed. The
        /// file pages are then reset and a new child window is built for the new tab, so each
        /// window reads the current shared data from mainForm when it opens.
        /// </summary>
        private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e)//切换选项卡页面。需要刷新对应窗口信息
        {
            int nSelIndex = tabControlMain.SelectedIndex;
            // Only previous tabs whose integer value lies from EN_TAB_INDEX_CST_VAL to
            // EN_TAB_INDEX_NG_PARAM are handled here. The SUP_VAR, SHOWDATA_VAR and RECORDDATA_VAR
            // branches below are reachable only if their enum values fall inside that range.
            if (nLastTabIndex != nSelIndex && nLastTabIndex >= ((int)EnumTabCtrlIndexDef.EN_TAB_INDEX_CST_VAL) && nLastTabIndex <= ((int)EnumTabCtrlIndexDef.EN_TAB_INDEX_NG_PARAM))
            {
                if (winLastForm != null)//一些窗口之间的联动
                {
                    // Leaving the DBC tab: winLastForm is cast to winFormManageDBC, so it must
                    // still be the window created when that tab was shown.
                    if (((int)EnumTabCtrlIndexDef.EN_TAB_INDEX_SUP_VAR) == nLastTabIndex)
                    {
                        winFormManageDBC pCurWin = (winFormManageDBC)winLastForm;
                        //检查下是否需要刷新自定变量 如果切换到了其他页面会自动加载下DBC变量 如果切换到变量页面 如果session允许调用DBC变量 那会自动抓取
                        if(m_bCurIsSession == true && mainForm.m_bReadOnly == false)//如果采用session功能 如果是new模式
                        {
                            if (pCurWin.m_bDBCFileEdit == true)
                            {
                                m_bStepFileEdit = true;//continue process
                            }
                            // The message count is taken before BindToStepSession. A different
                            // count after binding then marks the step file edited.
                            int nNumDbcMsg = pCurWin.m_MsgPackAddS.m_vcMsgSubPackTAdds.Count;
                            pCurWin.BindToStepSession();//绑定session
                            // If binding leaves no messages, none of the main form's DBC data is
                            // replaced and FresshDBCVarSession is not called.
                            if (pCurWin.m_MsgPackAddS.m_vcMsgSubPackTAdds.Count > 0)
                            {
                                mainForm.m_btDBCTransMode = pCurWin.m_btsmbusdbcMode;//设置step的info参数
                                // After this assignment, later tabs built from
                                // mainForm.m_MsgSubPackTAddS see the window's message package.
                                mainForm.m_MsgSubPackTAddS = pCurWin.m_MsgPackAddS;//重新设置DBC变量
                                strDBCPath = pCurWin.strDBCPath;
                                strDBCFileFullPath = pCurWin.strDBCFullPath;
                                this.mainForm.m_StDBCPros = pCurWin.m_StDBCPros;
                                // After m_StDBCPros is taken from the window, its chDBCFilePath is
                                // set to the characters of strDBCPath, not of strDBCFileFullPath.
                                this.mainForm.m_StDBCPros.chDBCFilePath = strDBCPath.ToArray();
                                if (nNumDbcMsg != pCurWin.m_MsgPackAddS.m_vcMsgSubPackTAdds.Count)
                                {
                                    m_bStepFileEdit = true;//continue process
                                }

                                // Outside new-step creation, every sub-pack entry of every message
                                // is added to the record-data list. For example, two messages with
                                // 3 and 4 entries add 7 records. Whether names already present are
                                // added again depends on AddRecordDataSt.
                                if (false == m_bResetStep)//如果本身不是在脚本工步新建操作 那么需要要添加到记录数据的表格中
                                {
                                    MsgSubPackTAddS litMsgAddS = this.mainForm.m_MsgSubPackTAddS;
                                    for (int idxMsg = 0; idxMsg < litMsgAddS.m_vcMsgSubPackTAdds.Count(); idxMsg++)
                                    {
                                        for (int idx = 0; idx < litMsgAddS.m_vcMsgSubPackTAdds[idxMsg].m_vcMsgSubPackT.Count(); idx++)
                                        {
                                            RecordDataSt nDatasRecord = new RecordDataSt();
                                            nDatasRecord.dwVarID = 0;
                                            // Each added record gets variable ID 0, data source 2
                                            // and export off; only the name comes from the DBC
                                            // entry.
                                            nDatasRecord.btDataSrc = 2;//US原有
                                            nDatasRecord.btToExport = 0;
                                            // The name is rebuilt as a new string and turned back
                                            // into a char array, so the record holds its own array
                                            // rather than the entry's.
                                            nDatasRecord.m_vcchName = new string(litMsgAddS.m_vcMsgSubPackTAdds[idxMsg].m_vcMsgSubPackT[idx].m_vcchName).ToArray();
                                            mRecordDataStSM.AddRecordDataSt(nDatasRecord);
                                        }
                                    }
                                }
                                pCurWin.FresshDBCVarSession();//必须重新读取DBC文件
                            }
                        }
                    }
                    else if (((int)EnumTabCtrlIndexDef.EN_TAB_INDEX_CST_VAL) == nLastTabIndex)
                    {
                        // For the custom variable, real-time data, record data and NG windows,
                        // only their m_bEdited flag is read, and it is ignored in read-only mode.
                        winConstomVar pCurWin = (winConstomVar)winLastForm;
                        if (false == mainForm.m_bReadOnly && true == pCurWin.m_bEdited)
                        {
                            this.m_bStepFileEdit = true;//continue process
                        }
                    }
                    else if (((int)EnumTabCtrlIndexDef.EN_TAB_SHOWDATA_VAR) == nLastTabIndex)
                    {
                        winFormRTDataManager pCurWin = (winFormRTDataManager)winLastForm;
                        if (false == mainForm.m_bReadOnly && true == pCurWin.m_bEdited)
                        {
                            this.m_bStepFileEdit = true;//continue process
                        }
                    }
                    else if (((int)EnumTabCtrlIndexDef.EN_TAB_RECORDDATA_VAR) == nLastTabIndex)
                    {
                        winFormRecordFileManager pCurWin = (winFormRecordFileManager)winLastForm;
                        if (false == mainForm.m_bReadOnly && true == pCurWin.m_bEdited)
                        {
                            this.m_bStepFileEdit = true;//continue process
                        }
                    }
                    else if (((int)EnumTabCtrlIndexDef.EN_TAB_INDEX_NG_PARAM) == nLastTabIndex)
                    {
                        winFormNGParamters pCurWin = (winFormNGParamters)winLastForm;
                        if (false == mainForm.m_bReadOnly && true == pCurWin.m_bEdited)
                        {
                            this.m_bStepFileEdit = true;//continue process
                        }
                    }

                    // The previous child window is closed and the reference cleared before a new
                    // one is created, so winLastForm tracks one window at a time.
                    winLastForm.Close();
                    winLastForm = null;
                }
            }

            //重置窗口为单步文件列表
            tabPageFile.Parent = this.tabControlFile;
            // The file area goes back to the step file list on every tab change; only the DBC
            // branch below swaps tabPageDBC in again. Setting a page's Parent to null removes it
            // from its tab control.
            tabPageDBC.Parent = null;
            m_bStepFileListMode = true;
            btnBindStepFile.Visible = false;
            m_vcRowCtrl.Clear();

            //绑定创建其他页面的窗口，显示新界面
            if (((int)EnumTabCtrlIndexDef.EN_TAB_STEP_CONFIG_FILE) == nSelIndex)
            {
                // Returning to the step configuration tab redraws the step list, clears the
                // composition values and unlocks the project name before the start step is
                // highlighted.
                listDftStyleStepTCfg_DrawAllItems();
                ClearComPosParam();//清除组合比例值
                txtProjectNameInputEdit(true);//项目名称输入框
                // The start step is highlighted only when steps exist, dwStartFirstStepID is above
                // 0, and the last row's step ID is at least that ID. For example, with start step
                // 5 and a last ID of 3, nothing is selected.
                if (m_dataAdv.Count > 0 && m_testInfo.dwStartFirstStepID > 0 && m_dataAdv[m_dataAdv.Count - 1].dwStepID >= m_testInfo.dwStartFirstStepID)
                {
                    int nLineNo = 0;
                    nLineNo = SearchStepLineNo((int)m_testInfo.dwStartFirstStepID);
                    setStepTPos(nLineNo);
                    // m_currRow is zero-based, one less than the line number. A line of 0 or less
                    // gives a negative m_currRow, which the Leave handlers above treat as no
                    // selection.
                    m_currRow = nLineNo - 1;
                    if (m_currRow < m_dataAdv.Count && m_currRow >= 0 && listDftStyleStepCfg.Items.Count > (int)m_currRow)
                    {
                        // A ListView draws sub-item colours only when UseItemStyleForSubItems is
                        // false, so the BackColor loop below has no visible effect without this.
                        listDftStyleStepCfg.Items[(int)m_currRow].UseItemStyleForSubItems = false;//以下代码必须要这个才行
                        for (int i = 0; i < listDftStyleStepCfg.Items[(int)m_currRow].SubItems.Count; i++)
                        {
                            listDftStyleStepCfg.Items[(int)m_currRow].SubItems[i].BackColor = m_clkTxtSelectColor;//选中字段背景
                        }
                        listDftStyleStepCfg.Items[(int)m_currRow].Selected = true;
                        listDftStyleStepCfg.Focus();
                    }
                    // m_lastRow is set even when the row could not be highlighted because it was
                    // out of range.
                    m_lastRow = m_currRow;
                }

                // The step file list row is recoloured only outside mode 3 and only for rows above
                // 0, so row 0 never gets the colour here.
                if (3 != mainForm.m_mode && m_nStepFileListCurrRow > 0 && m_nStepFileListCurrRow < listStepFileList.Items.Count)
                {
                    listStepFileList.Items[(int)m_nStepFileListCurrRow].BackColor = m_clkFileListRowBackColor;
                }

                // nLastTabIndex changes only in the branches that match a known tab. Any other
                // index leaves the previous value in place.
                nLastTabIndex = nSelIndex;
            }
            else if (((int)EnumTabCtrlIndexDef.EN_TAB_INDEX_CST_VAL) == nSelIndex)//对于一些非必须加载的窗口可以在这里加载
            {
                ConstomVarS sData = mainForm.m_AddConstomVarS;
                PtrVarS sPVar = mainForm.m_PtrVarS;

                MsgSubPackTAddS litMsgAddS = this.mainForm.m_MsgSubPackTAddS;
                CertainAssistData gAssist = this.mainForm.m_CertainAssist;
                string strShowPath;
                // The custom variable window gets the full DBC path, or the literal text
                // No_DBC_Path when no DBC file is loaded.
                if (bHasLoadDBCFile == true)
                {
                    strShowPath = strDBCFileFullPath;
                }
                else
                {
                    strShowPath = "No_DBC_Path";
                }

                // mRecordDataStSM is passed by ref, so the window can update or replace this
                // control's record list directly.
                winConstomVar pVarWin = new winConstomVar(litMsgAddS, ref sData, ref sPVar, ref this.mRecordDataStSM, strShowPath, bHasLoadDBCFile, m_bResetStep, mainForm.m_btDBCTransMode, gAssist,mainForm.m_bReadOnly);
                // TopLevel must be false before the form is given a Parent, because WinForms
                // refuses to place a top-level form inside another control.
                pVarWin.TopLevel = false;
                pVarWin.Show();
                pVarWin.Parent = this.panel1;
                // Keeping the window in winLastForm lets the next tab change read its edit flag
                // and close it.
                winLastForm = pVarWin;
                nLastTabIndex = nSelIndex;
            }
            else if (nSelIndex == ((int)EnumTabCtrlIndexDef.EN_TAB_INDEX_SUP_VAR))
            {
                // The DBC tab is the only one that shows tabPageDBC in place of the step file list
                // and turns step-file list mode off.
                tabPageFile.Parent = null;
                tabPageDBC.Parent = this.tabControlFile;
                m_bStepFileListMode = false;

                DBCFilePros nDBCPro = this.mainForm.m_StDBCPros;
                ConstomVarS sData = mainForm.m_AddConstomVarS;

                MsgSubPackTAddS litMsgAddS = this.mainForm.m_MsgSubPackTAddS;
                VirtualDBCSwitchVarS stDbcVirSwitch = mainForm.m_vcDBCVirSwitch;

                // Here an empty path is passed when no DBC file is loaded and the short strDBCPath
                // otherwise, unlike the full path given to the custom variable window.
                string strShowPath = "";
                if (bHasLoadDBCFile == true)
                {
                    strShowPath = strDBCPath;
                }
                // Setting m_bCurIsSession here enables the session binding done when this tab is
                // left.
                m_bCurIsSession = true;
                listView_DBCFileListFresh(true);//刷新下DBC文件列表 这样双击的时候就不用刷新了

                // When a new step is being created, the bind button stays hidden from the reset
                // above and is also disabled.
                if (m_bResetStep == false)
                {
                    btnBindStepFile.Visible = true;
                }
                else
                {
                    btnBindStepFile.Enabled = false;
                }

                // The button shows the unbind text when messages are already present and the bind
                // text otherwise.
                if (litMsgAddS.m_vcMsgSubPackTAdds.Count > 0)
                {
                    btnBindStepFile.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_UnBindStepFile);
                }
                else
                {
                    btnBindStepFile.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BindStepFile);
                }

                // The transmission mode is passed by ref straight from the main form's field, so
                // the window can change mainForm.m_btDBCTransMode itself.
                winFormManageDBC pVarWin = new winFormManageDBC(sData,
                    ref litMsgAddS, ref nDBCPro,
                    this.mainForm.m_eShowMode, m_bGetBTSCPopedomCode, strShowPath,strDBCFileFullPath,
                    bHasLoadDBCFile, m_bResetStep, ref this.mainForm.m_btDBCTransMode, ref stDbcVirSwitch,mainForm.m_bReadOnly);
                pVarWin.TopLevel = false;
                pVarWin.Show();
                pVarWin.Parent = this.panel2;
                winLastForm = pVarWin;
                nLastTabIndex = nSelIndex;
            }
            else if (nSelIndex == ((int)EnumTabCtrlIndexDef.EN_TAB_SHOWDATA_VAR))//刷新实时数据显示
            {
                ConstomVarS sData = mainForm.m_AddConstomVarS;
                MsgSubPackTAddS litMsgAddS = this.mainForm.m_MsgSubPackTAddS;

                // The real-time window gets the channel's maximum voltage and current from the
                // main form and works on mRTDataStSM through the ref parameter.
                winFormRTDataManager pVarWin = new winFormRTDataManager(ref mRTDataStSM,
                    litMsgAddS, sData,
                    mainForm.fChlRangeMaxVolt, mainForm.fChlRangeMaxCurr, mainForm.m_btVarDBCMode,mainForm.m_bReadOnly);
                pVarWin.TopLevel = false;
                pVarWin.Show();
                pVarWin.Parent = this.panel3;
                winLastForm = pVarWin;
                nLastTabIndex = nSelIndex;
            }
            else if (nSelIndex == ((int)EnumTabCtrlIndexDef.EN_TAB_RECORDDATA_VAR))//刷新记录变量窗口
            {
                ConstomVarS sData = mainForm.m_AddConstomVarS;
                MsgSubPackTAddS litMsgAddS = this.mainForm.m_MsgSubPackTAddS;

                bool bIsReadOnly = this.mainForm.m_bReadOnly;
                // Mode 5 forces the record window to be read-only even when the main form is
                // editable.
                if (5 == mainForm.m_mode)//如果是撰写工步备份 那么也需要返回去设置只读
                {
                    bIsReadOnly = true;
                }

                winFormRecordFileManager pVarWin = new winFormRecordFileManager(ref mRecordDataStSM,
                    litMsgAddS, sData, m_bResetStep, mainForm.m_btVarDBCMode, bIsReadOnly);
                pVarWin.TopLevel = false;
                pVarWin.Show();

                pVarWin.Parent = this.panel4;
                winLastForm = pVarWin;
                nLastTabIndex = nSelIndex;
            }
            else if (nSelIndex == ((int)EnumTabCtrlIndexDef.EN_TAB_INDEX_NG_PARAM))//NG评判参数
            {
                ConstomVarS sData = mainForm.m_AddConstomVarS;
                MsgSubPackTAddS litMsgAddS = this.mainForm.m_MsgSubPackTAddS;
                NGParameterStS sNGParam = mainForm.m_NGParameters;
                winFormNGParamters pVarWin = new winFormNGParamters(ref sNGParam, litMsgAddS, sData, mainForm.m_btVarDBCMode, mainForm.m_bReadOnly);
                pVarWin.TopLevel = false;
                pVarWin.Show();
                // Each hosted window sits in its own panel: panel1, panel2, panel3, panel4 and
                // panel8 for the five window tabs.
                pVarWin.Parent = this.panel8;
                winLastForm = pVarWin;
                nLastTabIndex = nSelIndex;
            }
        }

        /// <summary>
        /// bStopCondCtrl follows each key press, so only a D pressed with Ctrl held triggers the
        /// reset.
        /// </summary>
        private void cbxStopCond_KeyDown(object sender, KeyEventArgs e)//Ctrl+D 重置截至条件选项
        {
            bStopCondCtrl = e.Control;
            if (e.KeyCode == Keys.D && bStopCondCtrl == true)
            {
                // Selecting index 0 is how the reset is applied to the stop-condition list.
                cbxStopCond.SelectedIndex = 0;
                bStopCondCtrl = false;
                // The reset is then applied as if focus had left the step controls, calling the
                // handler with the combo box as sender and null event arguments.
                stepInfoCtrl_Leave(sender, null);
            }
        }
        #endregion
    }
}
