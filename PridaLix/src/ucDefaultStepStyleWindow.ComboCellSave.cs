/*
 * Saves a choice made in a combo-box cell of the step grid back into two per-line lists that are
 * kept side by side: m_dataAdv holds the display records and m_stepTCfg holds the step configs.
 * The edited column decides which field is stored: step type, step parameter, stop condition,
 * operator or jump target. Changing the step type also reshapes the step's rows. It resets fields,
 * drops the step's follow-up lines and, for some types, inserts a condition line, then renumbers
 * the line IDs and moves the view to the step's main line. setTSubItemDftValue goes the other way
 * and rebuilds every display record from the config list. GetRealNDAPathByTestInfo expands the
 * macros in a save-path template into text taken from a test-info record.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /// <summary>
        /// Stores the current selection of the combo box for the cell at (line, column) into the
        /// row's display record and then into its step config. Only columns 2, 3, 5, 6 and 9 change
        /// anything; any other column just writes the record back and rebuilds the config from it.
        /// The records are read at index line, while inserts, removals, the write-back and grid
        /// lookups use m_currRow. strValue is changed only when a typed jump target is rejected in
        /// column 9.
        /// </summary>
        private void saveTComboxCfgData(int line,int column,ref String strValue)
        {
            ITEM_VALUE_SINGLE stepAdvInfo = m_dataAdv[line];
            // StepInfoT must be a class, because its fields are assigned through the list indexer
            // further down. So every change made to stepInfoT changes the entry held in m_stepTCfg
            // itself.
            StepInfoT stepInfoT = m_stepTCfg[line];
            // Set only when the step type really changes. At the end of the method it triggers
            // finding the main line again and moving the step view there.
            Boolean boBasicAdjust = false;
            switch (column)
            {
                case 2://工步类型
                    {
                        // The combo entries are read in the same order as listStepName, so the
                        // selected index picks the enum value directly.
                        int itemIndex = cbxStepName.SelectedIndex;
                        // Choosing the type the row already has leaves the record, the rows and
                        // boBasicAdjust untouched.
                        if (stepAdvInfo.dwStepType != listStepName[itemIndex])
                        {
                            // When the edited row is the last one, two rows are appended first.
                            // The first is added with true and the second with false.
                            if (this.m_currRow + 1 == m_dataAdv.Count)
                            {
                                // m_nRowCnt is raised before each call, so each data_AddItem call
                                // receives the new row count as its number.
                                m_nRowCnt++;
                                data_AddItem(m_nRowCnt, true);
                                m_nRowCnt++;
                                data_AddItem(m_nRowCnt, false);
                            }
                            boBasicAdjust = true;
                            // Count of lines this step owns beyond its main line. For example, a
                            // step spread over 3 lines gives 2, and only the main line survives.
                            int DelLineCnt = Adv_GetStepLineCountByIndex(stepAdvInfo.dwLineID - 1) - 1;
                            // A step that has only its main line gives DelLineCnt 0, and the loop
                            // removes nothing.
                            for (int n = 0; n < DelLineCnt; n++)
                            {
                                // Each removal shifts the next line up into the same index, so
                                // both lists keep dropping the row just below the main line.
                                // Removing from both keeps m_dataAdv and m_stepTCfg aligned row
                                // for row.
                                m_dataAdv.RemoveAt(this.m_currRow + 1);
                                m_stepTCfg.RemoveAt(this.m_currRow + 1);
                            }

                            // Clears the mode parameter, end condition and jump settings from the
                            // old step type before the new type is stored. Nothing from the
                            // previous type carries over.
                            stepAdvInfo.modeArg = EnumUnitType.eUnit_Invld;
                            stepAdvInfo.modeArgValue = 0;
                            stepAdvInfo.m_bModeArgValueSetVar = false;

                            stepAdvInfo.endCond = EnumUnitType.eUnit_Invld;
                            stepAdvInfo.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                            stepAdvInfo.endCondValue = 0;
                            stepAdvInfo.m_bEndCondValueSetVar = false;

                            stepAdvInfo.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                            stepAdvInfo.dwCallPrm = 0;
                            stepAdvInfo.m_bCallPrm = false;
                            // Zeroing bitMap clears every set-flag of the record, so the new type
                            // starts with no field marked as entered.
                            stepAdvInfo.bitMap = 0;

                            // The new type is stored only after all fields are cleared, so the
                            // rest defaults below are applied to an empty record.
                            stepAdvInfo.dwStepType = listStepName[itemIndex];
                            // A rest step starts with a time end condition of 60000000 and moves
                            // to the next step. Its bitMap marks the step type, time, operator,
                            // end, jump and report interval fields as set.
                            if (stepAdvInfo.dwStepType == EnumStepType.stRest)
                            {
                                stepAdvInfo.endCond = EnumUnitType.eUnit_Time;
                                stepAdvInfo.endCondOp = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                                stepAdvInfo.endCondValue = 60000000;
                                stepAdvInfo.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                                stepAdvInfo.bitMap = bts_single_new.pos_stepType |
                                    bts_single_new.pos_stepTime | bts_single_new.pos_stepTimeOp |
                                    bts_single_new.pos_end | bts_single_new.pos_jumpStepNo | bts_single_new.pos_reportInterval;
                            }

                            // Keeps m_nRowCnt in line with the rows just removed.
                            m_nRowCnt -= DelLineCnt;

                            // This second switch resets the config object's control fields for the
                            // new type. Types that are not listed here, including stRest, go to
                            // default and keep stepInfoT as it is.
                            switch (listStepName[itemIndex])
                            {
                                case EnumStepType.stChgCurr:
                                case EnumStepType.stDChgCurr:
                                    {
                                        // Clears the control parameter and the control voltage
                                        // together with their value-type flags, so no old setpoint
                                        // stays on the new step.
                                        stepInfoT.dwCtlParam = 0;
                                        stepInfoT.dCtlParamValue = 0.0000;
                                        stepInfoT.boCtlParamValType = false;
                                        stepInfoT.dwCtlVolt = 0;
                                        stepInfoT.dCtlVoltValue = 0.0000;
                                        stepInfoT.boCtlVoltValType = false;
                                    }
                                    break;
                                // Resets the same fields as the current steps. Unlike the
                                // current-voltage types, it adds no condition line.
                                case EnumStepType.stChgVolt:
                                    {
                                        stepInfoT.dwCtlParam = 0;
                                        stepInfoT.dCtlParamValue = 0.0000;
                                        stepInfoT.boCtlParamValType = false;
                                        stepInfoT.dwCtlVolt = 0;
                                        stepInfoT.dCtlVoltValue = 0.0000;
                                        stepInfoT.boCtlVoltValType = false;
                                    }
                                    break;
                                case EnumStepType.stChgCurrVolt:
                                case EnumStepType.stDChgCurrVolt:
                                    {
                                        stepInfoT.dwCtlParam = 0;
                                        stepInfoT.dCtlParamValue = 0.0000;
                                        stepInfoT.boCtlParamValType = false;
                                        stepInfoT.dwCtlVolt = 0;
                                        stepInfoT.dCtlVoltValue = 0.0000;
                                        stepInfoT.boCtlVoltValType = false;

                                        // This step type carries a follow-up condition line. It
                                        // shares the step ID, is typed stCondition, and has only
                                        // the voltage control bit set.
                                        StepInfoT stepInfoTPlus = new StepInfoT();
                                        // The renumber loop below assigns this line ID again,
                                        // starting from the main config line's own ID.
                                        stepInfoTPlus.wStepLineID = stepAdvInfo.dwLineID + 1;
                                        stepInfoTPlus.dwStepID = stepAdvInfo.dwStepID;
                                        stepInfoTPlus.btStepType = EnumStepType.stCondition;

                                        stepInfoTPlus.dwCtlVolt = 0;
                                        stepInfoTPlus.dCtlVoltValue = 0.0000;
                                        stepInfoTPlus.boCtlVoltValType = false;
                                        // Clearing first and then setting one bit leaves exactly
                                        // one control bit on the condition line.
                                        stepInfoTPlus.ClearCtrlPrmBit();
                                        stepInfoTPlus.SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_VOLT, true);
                                        // The condition line goes directly under the main line.
                                        // This makes it the first follow-up row of the step.
                                        m_stepTCfg.Insert(this.m_currRow + 1, stepInfoTPlus);

                                        // Renumbers every line after the main one so that line IDs
                                        // run on without gaps. For example, main line ID 5 gives
                                        // the following rows 6, 7, 8 and so on. The newly inserted
                                        // condition line is included.
                                        int wStepLineIDSort = m_stepTCfg[this.m_currRow].wStepLineID + 1;
                                        for (int i = this.m_currRow + 1; i < m_stepTCfg.Count; i++)
                                        {
                                            m_stepTCfg[i].wStepLineID = wStepLineIDSort++;
                                        }
                                    }
                                    break;
                                case EnumStepType.stChgPowerVolt:
                                case EnumStepType.stDChgPowerVolt:
                                    {
                                        // Same reset of the main line's control parameter and
                                        // voltage as for the other charge and discharge types.
                                        stepInfoT.dwCtlParam = 0;
                                        stepInfoT.dCtlParamValue = 0.0000;
                                        stepInfoT.boCtlParamValType = false;
                                        stepInfoT.dwCtlVolt = 0;
                                        stepInfoT.dCtlVoltValue = 0.0000;
                                        stepInfoT.boCtlVoltValType = false;

                                        // Same follow-up condition line as for the current-voltage
                                        // steps, with the voltage control bit set.
                                        StepInfoT stepInfoTPlus = new StepInfoT();
                                        // Built the same way as the current-voltage condition
                                        // line: same step ID, stCondition type, only the voltage
                                        // bit set, inserted directly below the main line.
                                        stepInfoTPlus.wStepLineID = stepAdvInfo.dwLineID + 1;
                                        stepInfoTPlus.dwStepID = stepAdvInfo.dwStepID;
                                        stepInfoTPlus.btStepType = EnumStepType.stCondition;

                                        stepInfoTPlus.dwCtlVolt = 0;
                                        stepInfoTPlus.dCtlVoltValue = 0.0000;
                                        stepInfoTPlus.boCtlVoltValType = false;
                                        stepInfoTPlus.ClearCtrlPrmBit();
                                        stepInfoTPlus.SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_VOLT, true);
                                        m_stepTCfg.Insert(this.m_currRow + 1, stepInfoTPlus);

                                        // Renumbers from the main line onward, so the inserted
                                        // line and every later line get consecutive IDs.
                                        int wStepLineIDSort = m_stepTCfg[this.m_currRow].wStepLineID + 1;
                                        for (int i = this.m_currRow + 1; i < m_stepTCfg.Count; i++)
                                        {
                                            m_stepTCfg[i].wStepLineID = wStepLineIDSort++;
                                        }
                                    }
                                    break;
                                case EnumStepType.stDChgPower:
                                case EnumStepType.stChgPower:
                                    {
                                        // Power steps reset their control fields but add no
                                        // condition line, so the step keeps only its main line.
                                        stepInfoT.dwCtlParam = 0;
                                        stepInfoT.dCtlParamValue = 0.0000;
                                        stepInfoT.boCtlParamValType = false;
                                        stepInfoT.dwCtlVolt = 0;
                                        stepInfoT.dCtlVoltValue = 0.0000;
                                        stepInfoT.boCtlVoltValType = false;
                                    }
                                    break;
                                case EnumStepType.stDChgRes:
                                case EnumStepType.stChgRes:
                                    {
                                        // Resistance steps are handled like power steps: their
                                        // control fields are reset and no extra line is added.
                                        stepInfoT.dwCtlParam = 0;
                                        stepInfoT.dCtlParamValue = 0.0000;
                                        stepInfoT.boCtlParamValType = false;
                                        stepInfoT.dwCtlVolt = 0;
                                        stepInfoT.dCtlVoltValue = 0.0000;
                                        stepInfoT.boCtlVoltValType = false;
                                    }
                                    break;
                                case EnumStepType.stCycle:
                                    {
                                        // A cycle step first resets its control fields like the
                                        // other types, and then also clears the record,
                                        // temperature and chamber settings further down.
                                        stepInfoT.dwCtlParam = 0;
                                        stepInfoT.dCtlParamValue = 0.0000;
                                        stepInfoT.boCtlParamValType = false;
                                        stepInfoT.dwCtlVolt = 0;
                                        stepInfoT.dCtlVoltValue = 0.0000;
                                        stepInfoT.boCtlVoltValType = false;

                                        // The cycle step's follow-up condition line sets the cycle
                                        // control bit instead of the voltage bit.
                                        StepInfoT stepInfoTPlus = new StepInfoT();
                                        stepInfoTPlus.wStepLineID = stepAdvInfo.dwLineID + 1;
                                        stepInfoTPlus.dwStepID = stepAdvInfo.dwStepID;
                                        stepInfoTPlus.btStepType = EnumStepType.stCondition;

                                        stepInfoTPlus.dwCtlVolt = 0;
                                        stepInfoTPlus.dCtlVoltValue = 0.0000;
                                        stepInfoTPlus.boCtlVoltValType = false;
                                        stepInfoTPlus.ClearCtrlPrmBit();
                                        stepInfoTPlus.SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CYCLE_END, true);
                                        m_stepTCfg.Insert(this.m_currRow + 1, stepInfoTPlus);

                                        // Clears the record parameters. Time is zeroed, while the
                                        // voltage and current values go to fDefaultValue instead
                                        // of 0. The matching text boxes are emptied so the form
                                        // shows the cleared values.
                                        stepInfoT.boRcrTimeType = false;
                                        stepInfoT.dRcrTimeValue = 0;
                                        stepInfoT.dwRcrTime = 0;

                                        stepInfoT.boRcrVoltType = false;
                                        stepInfoT.dRcrVoltValue = fDefaultValue;
                                        stepInfoT.dwRcrVolt = 0;
                                        stepInfoT.boRcrCurrType = false;
                                        stepInfoT.dRcrCurrValue = fDefaultValue;
                                        stepInfoT.dwRcrCurr = 0;
                                        itxtBoxRcrTime.Text = "";
                                        itxtBoxRcrVolt.Text = "";
                                        itxtBoxRcrCurr.Text = "";

                                        // Zeroes the working temperature, hold and bias values
                                        // together with their flags.
                                        stepInfoT.dWorkTempture = 0;
                                        stepInfoT.dwWorkTemp = 0;
                                        stepInfoT.dTemptureKeep = 0;
                                        stepInfoT.dwTempKeep = 0;
                                        stepInfoT.dTemptureBias = 0;
                                        stepInfoT.dwTempBias = 0;

                                        // nBitMap 0 drops every chamber set-flag. The chamber
                                        // values and their text boxes are then zeroed and emptied
                                        // so they match.
                                        stepInfoT.mChamberParam.nBitMap = 0;
                                        stepInfoT.mChamberParam.fTempture = 0;
                                        stepInfoT.mChamberParam.fTemptureUpper = 0;
                                        stepInfoT.mChamberParam.fTemptureLower = 0;
                                        stepInfoT.mChamberParam.fHumidity = 0;
                                        stepInfoT.mChamberParam.fHumidityUpper = 0;
                                        stepInfoT.mChamberParam.fHumidityLower = 0;
                                        stepInfoT.mChamberParam.nSettlingtime = 0;
                                        stepInfoT.mChamberParam.nTimeOut = 0;

                                        itxtBoxWorkTemp.Text = "";
                                        itxtBoxTempUpper.Text = "";
                                        itxtBoxTempLower.Text = "";
                                        itxtBoxRH.Text = "";
                                        itxtBoxRHUpper.Text = "";
                                        itxtBoxRHLower.Text = "";
                                        itxtBoxSettlingtime.Text = "";
                                        itxtBoxTimeOut.Text = "";
                                        // Refreshes the position parameters for the new type after
                                        // its data and text boxes are cleared. The refresh then
                                        // sees the reset values.
                                        refreshAllPosParam(EnumStepType.stCycle);

                                        // Renumbering runs only after the condition line was
                                        // inserted above. It gives that line the main line's ID
                                        // plus 1 and shifts all later lines by one.
                                        int wStepLineIDSort = m_stepTCfg[this.m_currRow].wStepLineID + 1;
                                        for (int i = this.m_currRow + 1; i < m_stepTCfg.Count; i++)
                                        {
                                            m_stepTCfg[i].wStepLineID = wStepLineIDSort++;
                                        }
                                    }
                                    break;
                                case EnumStepType.stStop:
                                    {
                                        // A stop step clears the record, temperature and chamber
                                        // settings like a cycle step. It adds no condition line,
                                        // does no renumbering and leaves the control parameters as
                                        // they were.
                                        stepInfoT.boRcrTimeType = false;
                                        stepInfoT.dRcrTimeValue = 0;
                                        stepInfoT.dwRcrTime = 0;

                                        stepInfoT.boRcrVoltType = false;
                                        stepInfoT.dRcrVoltValue = fDefaultValue;
                                        stepInfoT.dwRcrVolt = 0;
                                        stepInfoT.boRcrCurrType = false;
                                        stepInfoT.dRcrCurrValue = fDefaultValue;
                                        stepInfoT.dwRcrCurr = 0;
                                        itxtBoxRcrTime.Text = "";
                                        itxtBoxRcrVolt.Text = "";
                                        itxtBoxRcrCurr.Text = "";

                                        stepInfoT.dWorkTempture = 0;
                                        stepInfoT.dwWorkTemp = 0;
                                        stepInfoT.dTemptureKeep = 0;
                                        stepInfoT.dwTempKeep = 0;
                                        stepInfoT.dTemptureBias = 0;
                                        stepInfoT.dwTempBias = 0;

                                        stepInfoT.mChamberParam.nBitMap = 0;
                                        stepInfoT.mChamberParam.fTempture = 0;
                                        stepInfoT.mChamberParam.fTemptureUpper = 0;
                                        stepInfoT.mChamberParam.fTemptureLower = 0;
                                        stepInfoT.mChamberParam.fHumidity = 0;
                                        stepInfoT.mChamberParam.fHumidityUpper = 0;
                                        stepInfoT.mChamberParam.fHumidityLower = 0;
                                        stepInfoT.mChamberParam.nSettlingtime = 0;
                                        stepInfoT.mChamberParam.nTimeOut = 0;

                                        itxtBoxWorkTemp.Text = "";
                                        itxtBoxTempUpper.Text = "";
                                        itxtBoxTempLower.Text = "";
                                        itxtBoxRH.Text = "";
                                        itxtBoxRHUpper.Text = "";
                                        itxtBoxRHLower.Text = "";
                                        itxtBoxSettlingtime.Text = "";
                                        itxtBoxTimeOut.Text = "";
                                        refreshAllPosParam(EnumStepType.stStop);
                                    }
                                    break;
                                case EnumStepType.stPause:
                                    {
                                        // A pause step clears the record and temperature settings
                                        // only. The chamber values and their text boxes stay as
                                        // they were.
                                        stepInfoT.boRcrTimeType = false;
                                        stepInfoT.dRcrTimeValue = 0;
                                        stepInfoT.dwRcrTime = 0;

                                        stepInfoT.boRcrVoltType = false;
                                        stepInfoT.dRcrVoltValue = fDefaultValue;
                                        stepInfoT.dwRcrVolt = 0;
                                        stepInfoT.boRcrCurrType = false;
                                        stepInfoT.dRcrCurrValue = fDefaultValue;
                                        stepInfoT.dwRcrCurr = 0;
                                        itxtBoxRcrTime.Text = "";
                                        itxtBoxRcrVolt.Text = "";
                                        itxtBoxRcrCurr.Text = "";

                                        stepInfoT.dWorkTempture = 0;
                                        stepInfoT.dwWorkTemp = 0;
                                        stepInfoT.dTemptureKeep = 0;
                                        stepInfoT.dwTempKeep = 0;
                                        stepInfoT.dTemptureBias = 0;
                                        stepInfoT.dwTempBias = 0;

                                        refreshAllPosParam(EnumStepType.stPause);
                                    }
                                    break;
                                case EnumStepType.stPulse:
                                    {
                                        // A pulse step clears the record, temperature and chamber
                                        // settings but does not call refreshAllPosParam, and its
                                        // control parameters stay as they were.
                                        stepInfoT.boRcrTimeType = false;
                                        stepInfoT.dRcrTimeValue = 0;
                                        stepInfoT.dwRcrTime = 0;

                                        stepInfoT.boRcrVoltType = false;
                                        stepInfoT.dRcrVoltValue = fDefaultValue;
                                        stepInfoT.dwRcrVolt = 0;
                                        stepInfoT.boRcrCurrType = false;
                                        stepInfoT.dRcrCurrValue = fDefaultValue;
                                        stepInfoT.dwRcrCurr = 0;
                                        itxtBoxRcrTime.Text = "";
                                        itxtBoxRcrVolt.Text = "";
                                        itxtBoxRcrCurr.Text = "";
                                        // Pulse steps disable the record parameter group after
                                        // clearing its values.
                                        gpbRecordPrm.Enabled = false;

                                        stepInfoT.dWorkTempture = 0;
                                        stepInfoT.dwWorkTemp = 0;
                                        stepInfoT.dTemptureKeep = 0;
                                        stepInfoT.dwTempKeep = 0;
                                        stepInfoT.dTemptureBias = 0;
                                        stepInfoT.dwTempBias = 0;

                                        stepInfoT.mChamberParam.nBitMap = 0;
                                        stepInfoT.mChamberParam.fTempture = 0;
                                        stepInfoT.mChamberParam.fTemptureUpper = 0;
                                        stepInfoT.mChamberParam.fTemptureLower = 0;
                                        stepInfoT.mChamberParam.fHumidity = 0;
                                        stepInfoT.mChamberParam.fHumidityUpper = 0;
                                        stepInfoT.mChamberParam.fHumidityLower = 0;
                                        stepInfoT.mChamberParam.nSettlingtime = 0;
                                        stepInfoT.mChamberParam.nTimeOut = 0;

                                        itxtBoxWorkTemp.Text = "";
                                        itxtBoxTempUpper.Text = "";
                                        itxtBoxTempLower.Text = "";
                                        itxtBoxRH.Text = "";
                                        itxtBoxRHUpper.Text = "";
                                        itxtBoxRHLower.Text = "";
                                        itxtBoxSettlingtime.Text = "";
                                        itxtBoxTimeOut.Text = "";
                                    }
                                    break;
                                case EnumStepType.stCycVolt:
                                case EnumStepType.stConstom:
                                    {
                                        // Cyclic-voltage and custom steps also reset the second
                                        // control parameter, which the other types leave alone.
                                        stepInfoT.dwCtlParam = 0;
                                        stepInfoT.dCtlParamValue = 0.0000;
                                        stepInfoT.boCtlParamValType = false;
                                        stepInfoT.dwCtlVolt = 0;
                                        stepInfoT.dCtlVoltValue = 0.0000;
                                        stepInfoT.boCtlVoltValType = false;

                                        stepInfoT.dwCtlParam1 = 0;
                                        stepInfoT.dCtlParam1Value = 0.0000;
                                        stepInfoT.boCtlParam1ValType = false;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                case 3://工步参数
                    {
                        // The index selects from listStepParam, which is read in the same order as
                        // the parameter combo entries.
                        int itemIndex = cbxStepParam.SelectedIndex;

                        // Finds the main line of the step this row belongs to. The minus 1 turns
                        // the returned line number into a list index.
                        int m_dataAdvIndex = this.SearchStepLineNo(m_dataAdv[this.m_currRow].dwStepID) - 1;
                        // The step type of the main line decides the control bit below, not the
                        // type of the edited row.
                        EnumStepType nowStepType = m_dataAdv[m_dataAdvIndex].dwStepType;

                        // On a condition row, the control bit follows the owning step's type. A
                        // custom step uses the bit for the chosen parameter unit. Other units
                        // leave every bit cleared.
                        if (m_dataAdv[m_currRow].dwStepType == EnumStepType.stCondition)
                        {
                            // Current-voltage and power-voltage steps both end with only the
                            // voltage bit set, the same as their condition line got when it was
                            // created.
                            if (nowStepType == EnumStepType.stChgCurrVolt || nowStepType == EnumStepType.stDChgCurrVolt)
                            {
                                m_stepTCfg[m_currRow].ClearCtrlPrmBit();
                                m_stepTCfg[m_currRow].SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_VOLT, true);
                            }
                            else if (nowStepType == EnumStepType.stChgPowerVolt || nowStepType == EnumStepType.stDChgPowerVolt)
                            {
                                m_stepTCfg[m_currRow].ClearCtrlPrmBit();
                                m_stepTCfg[m_currRow].SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_VOLT, true);
                            }
                            else if (nowStepType == EnumStepType.stCycle)
                            {
                                m_stepTCfg[m_currRow].ClearCtrlPrmBit();
                                m_stepTCfg[m_currRow].SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CYCLE_END, true);
                            }
                            else if (nowStepType == EnumStepType.stConstom)
                            {
                                // The bits are cleared before the unit is checked, so a custom
                                // step whose unit is not in this chain ends with no bit set.
                                m_stepTCfg[m_currRow].ClearCtrlPrmBit();
                                if (listStepParam[itemIndex] == EnumUnitType.eUnit_Volt)//Volt
                                {
                                    m_stepTCfg[m_currRow].SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_VOLT, true);
                                } 
                                else if (listStepParam[itemIndex] == EnumUnitType.eUnit_Power) //Power
                                {
                                    m_stepTCfg[m_currRow].SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CP, true);
                                }
                                else if (listStepParam[itemIndex] == EnumUnitType.eUnit_Curr) //Curr
                                {
                                    m_stepTCfg[m_currRow].SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_CUR, true);
                                }
                                else if (listStepParam[itemIndex] == EnumUnitType.eUnit_RateStatic) //RateStatic
                                {
                                    m_stepTCfg[m_currRow].SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_STATIC, true);
                                }
                                else if (listStepParam[itemIndex] == EnumUnitType.eUnit_RateDynamic) //RateDynamic
                                {
                                    m_stepTCfg[m_currRow].SetCtrlPrmBit((byte)EnumCtrlParam_EnableBit.CTRL_PARA_CC_DYNATIC, true);
                                }
                            }
                        }

                        // A new parameter unit marks the parameter as set. It also drops its old
                        // value flag and value, because the old value belongs to a different unit.
                        if (stepAdvInfo.modeArg != listStepParam[itemIndex])
                        {
                            // Marks the parameter unit as entered and clears the flag for the
                            // parameter value, so the value must be entered again for the new
                            // unit.
                            stepAdvInfo.bitMap |= bts_single_new.pos_modePara;
                            stepAdvInfo.bitMap &= ~bts_single_new.pos_modeParaValue;
                            stepAdvInfo.modeArgValue = 0;
                        }
                        // Assigned every time. Picking the same unit again keeps the value and the
                        // bit flags that are already there.
                        stepAdvInfo.modeArg = listStepParam[itemIndex];
                    }
                    break;
                case 5://停止条件
                    {
                        // The index selects from listStopCond. The displayed text is read as well,
                        // to tell the plain "other variable" label apart from a chosen variable.
                        int itemIndex = cbxStopCond.SelectedIndex;
                        String nowText = cbxStopCond.Text;
                        // The first time a stop condition is chosen, it marks the condition as
                        // set. It then derives the operator from the main line's step type and the
                        // chosen unit.
                        if ((stepAdvInfo.bitMap & bts_single_new.pos_endCond) == 0)
                        {
                            stepAdvInfo.bitMap |= bts_single_new.pos_endCond;
                            // This checks the newly chosen condition.
                            if (listStopCond[itemIndex] == EnumUnitType.eUnit_Time)
                            {
                                // In this first-time block only a time condition also marks the
                                // operator as set. For other units the operator is derived but not
                                // flagged.
                                stepAdvInfo.bitMap |= bts_single_new.pos_endCondOp;
                            }

                            // A new StepInfoT is used only to call GetEndCondOperator. The
                            // operator depends on the main config line's step type, found by step
                            // ID, and on the chosen unit.
                            StepInfoT stepInfoTmp = new StepInfoT();
                            stepAdvInfo.endCondOp = stepInfoTmp.GetEndCondOperator(
                                m_stepTCfg[SearchStepLineNo(stepAdvInfo.dwStepID) - 1].btStepType,
                                listStopCond[itemIndex]);
                            // After this line endCond equals the choice. For example, choosing
                            // Volt on a fresh row stores Volt here, so the test below fails and
                            // nothing is reset. Only the plain "other variable" case can go on to
                            // the reset.
                            stepAdvInfo.endCond = listStopCond[itemIndex];
                        }

                        // The condition is reset when a different, valid condition is chosen. It
                        // is also reset when the "other variable" entry is picked again with its
                        // plain label still shown, meaning no variable has been chosen yet.
                        if (((stepAdvInfo.endCond != listStopCond[itemIndex]) && (listStopCond[itemIndex] != EnumUnitType.eUnit_Invld))
                            || ((stepAdvInfo.endCond == listStopCond[itemIndex])
                                && ((listStopCond[itemIndex] == EnumUnitType.eUnit_OtherVar) &&
                                    (nowText.Equals(Misc.EnumUnitTypeToStr(EnumUnitType.eUnit_OtherVar))))))
                        {
                            // Marks the condition and the operator as set, and clears both value
                            // flags, because a value entered for the old condition no longer
                            // applies.
                            stepAdvInfo.bitMap |= bts_single_new.pos_endCond;
                            stepAdvInfo.bitMap |= bts_single_new.pos_endCondOp;
                            stepAdvInfo.bitMap &= ~bts_single_new.pos_endCondValue;
                            stepAdvInfo.bitMap &= ~bts_single_new.pos_endCondValueOther;
                            // The invalid value lasts only until the end of this block, where the
                            // chosen condition is stored again.
                            stepAdvInfo.endCond = EnumUnitType.eUnit_Invld;
                            stepAdvInfo.endCondValue = 0;


                            if (listStopCond[itemIndex] == EnumUnitType.eUnit_OtherVar)
                            {
                                // The cell is taken at m_currClm, the grid's current column,
                                // rather than at the column argument.
                                ListViewItem.ListViewSubItem curSubItem = this.listDftStyleStepCfg.Items[this.m_currRow].SubItems[this.m_currClm];
                                string curSubItemText = curSubItem.Text;

                                // A bare auxiliary prefix in the cell opens the stop-condition
                                // editor bound to this row. Any other text takes the condition and
                                // value IDs from the first stored stop parameter, if one exists.
                                if (curSubItemText.Equals("AuxVolt_") || curSubItemText.Equals("AuxTemp_") ||
                                    curSubItemText.Equals("AuxPressure_"))
                                {
                                    // Remembers which row the stop-condition editor belongs to
                                    // before the editor opens on this cell.
                                    m_btCtrlBindRow = this.m_currRow;
                                    editStopCondItem(curSubItem, m_clkTxtBackColor);
                                }
                                else
                                {
                                    if (m_stepTCfg[line].m_vcStopParamS.m_vcStopCondParam[0] != null)
                                    {
                                        // The other-variable ID is cast to UInt32 to fit the
                                        // record. The value variable ID is copied as it is.
                                        stepAdvInfo.endCondID = (UInt32) m_stepTCfg[line].m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID;
                                        stepAdvInfo.endCondValVarID = m_stepTCfg[line].m_vcStopParamS.m_vcStopCondParam[0].endCondValID;
                                    }
                                }
                            }

                            // A changed stop condition always resets the jump action to "next
                            // step" and clears the call flag.
                            stepAdvInfo.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                            stepAdvInfo.m_bCallPrm = false;

                            // The operator is derived again here because this block changed the
                            // condition. It uses the same main-line step type and the chosen unit
                            // as the first-time block.
                            StepInfoT tmp = new StepInfoT();
                            stepAdvInfo.endCondOp = tmp.GetEndCondOperator(
                                m_stepTCfg[SearchStepLineNo(stepAdvInfo.dwStepID) - 1].btStepType,
                                listStopCond[itemIndex]);
                            stepAdvInfo.endCond = listStopCond[itemIndex];
                        }
                        // Choosing no condition clears the operator and all value flags, including
                        // V2, and zeroes the value. The condition flag itself stays as it is.
                        if (listStopCond[itemIndex] == EnumUnitType.eUnit_Invld)
                        {
                            stepAdvInfo.bitMap &= ~bts_single_new.pos_endCondOp;
                            stepAdvInfo.bitMap &= ~bts_single_new.pos_endCondValue;
                            stepAdvInfo.bitMap &= ~bts_single_new.pos_endCondValueOther;

                            stepAdvInfo.bitMap &= ~bts_single_new.pos_endCondValueV2;
                            // The cleared value and condition match the cleared flags. A later
                            // valid choice then starts from an empty condition.
                            stepAdvInfo.endCond = EnumUnitType.eUnit_Invld;
                            stepAdvInfo.endCondValue = 0;
                        }
                    }
                    break;
                case 6://操作符
                    {
                        // The index selects from listStopOpr, which is read in the same order as
                        // the operator combo entries.
                        int itemIndex = cbxStopOpr.SelectedIndex;
                        // Choosing an operator always marks it as set, whatever the condition.
                        stepAdvInfo.bitMap |= bts_single_new.pos_endCondOp;
                        stepAdvInfo.endCondOp = listStopOpr[itemIndex];
                    }
                    break;
                case 9://跳转到
                    {
                        // Entries from index 1 on are fixed jump actions from listJumpTo. Index 0
                        // or typed text is read as a target step number.
                        if (cbxJumpTo.SelectedIndex >= 1)
                        {
                            int itemIndex = cbxJumpTo.SelectedIndex;
                            stepAdvInfo.bitMap |= bts_single_new.pos_jumpStepNo;
                            stepAdvInfo.dwJumpType = listJumpTo[itemIndex];
                        }
                        else
                        {
                            // SelectedIndex is 0 here, or -1 when the text was typed and matches
                            // no entry.
                            String currText = "";
                            currText = cbxJumpTo.Text;
                            // An empty jump cell is stored as "go to the next step", with the jump
                            // flag still marked as set.
                            if (!currText.Equals(""))
                            {
                                UInt32 bjStepNoU32 = 0x00;
                                // Numeric text becomes an explicit jump to that step number. Any
                                // other text falls back to the next step below.
                                if (Misc.IsNumber(currText))
                                {
                                    bjStepNoU32 = Convert.ToUInt32(currText);
                                    stepAdvInfo.bitMap |= bts_single_new.pos_jumpStepNo;
                                    stepAdvInfo.dwJumpType = TagCondActType.ENUM_COND_ACT_JUMP;

                                    // A target beyond the last step ID, or the step's own ID, is
                                    // rejected. After the message, the jump goes to the first
                                    // following row with a higher step ID, and strValue is
                                    // rewritten so the cell shows it. If no such row exists,
                                    // dwJumpNo keeps its previous value.
                                    if ((bjStepNoU32 > m_dataAdv[m_dataAdv.Count - 1].dwStepID) ||
                                        (bjStepNoU32 == stepAdvInfo.dwStepID)
                                        )
                                    {
                                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_JumpStepNoErr));
                                        // Example: the edited row belongs to step 3, the next row
                                        // is step 3's condition line and the row after it is step
                                        // 4, with the last step being 6. Typing 9 shows the
                                        // message, skips the step 3 row and jumps to step 4, so
                                        // strValue becomes "4".
                                        for (int k = line + 1; k < m_dataAdv.Count; k++)
                                        {
                                            if (m_dataAdv[line].dwStepID < m_dataAdv[k].dwStepID)
                                            {
                                                stepAdvInfo.dwJumpNo = (UInt32)m_dataAdv[k].dwStepID;
                                                strValue = ((UInt32)m_dataAdv[k].dwStepID).ToString();
                                                break;
                                            }
                                        }
                                    }
                                    else
                                        stepAdvInfo.dwJumpNo = bjStepNoU32;
                                }
                                else
                                {
                                    stepAdvInfo.bitMap |= bts_single_new.pos_jumpStepNo;
                                    stepAdvInfo.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                                }
                            }
                            else
                            {
                                stepAdvInfo.bitMap |= bts_single_new.pos_jumpStepNo;
                                stepAdvInfo.dwJumpType = TagCondActType.ENUM_COND_ACT_NEXT_STEP;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Stores the edited record back at the current row before the step config is rebuilt
            // from it.
            m_dataAdv[this.m_currRow] = stepAdvInfo;
            // Rebuilds the config object from the edited record after the write-back, so both
            // lists hold the same values for this row.
            GetStepInfoTFromListItem(ref stepInfoT, stepAdvInfo);

            // Only a change of step type repositions the step view, using the main line found from
            // the row's step ID.
            if (boBasicAdjust)
            {
                // nRow holds the row's step ID, not a row index. SearchStepLineNo turns it into
                // that step's main line number, which becomes m_currMainRow and the target of
                // setStepTPos.
                int nRow = -1;
                int nMainRow = -1;
                nRow = m_dataAdv[this.m_currRow].dwStepID;
                nMainRow = this.SearchStepLineNo(nRow);
                this.m_currMainRow = nMainRow;
                setStepTPos(this.m_currMainRow);
            }
        }

        /// <summary>
        /// Rebuilds m_dataAdv from m_stepTCfg, one record per config line in the same order, and
        /// resets the row count to match.
        /// </summary>
        public void setTSubItemDftValue()
        {
            // Clearing first ensures that no records from an earlier build remain, so m_dataAdv
            // ends with exactly one entry per config line.
            this.m_dataAdv.Clear();

            for (int i = 0; i < m_stepTCfg.Count; i++)
            {
                // Each record starts from the (0) constructor and is then filled from its config
                // line by SetStepInfoTToListItem.
                ITEM_VALUE_SINGLE itemValueSingle = new ITEM_VALUE_SINGLE(0);
                this.SetStepInfoTToListItem(ref itemValueSingle, m_stepTCfg[i]);
                this.m_dataAdv.Add(itemValueSingle);
            }

            // The row count is set from the config list so that it matches the rebuilt records.
            this.m_nRowCnt = m_stepTCfg.Count;

            // Runs last, once m_dataAdv and m_nRowCnt both reflect the config list.
            setDftSubItemDftSimpleValue();
        }


        /// <summary>
        /// Fills a save-path template by replacing each macro that appears in it with a value from
        /// the test info. When a text value comes out empty, a fixed placeholder word is used
        /// instead.
        /// </summary>
        private String GetRealNDAPathByTestInfo(String strMacroPath, TestInfo mTestInfo)
        {
            // Each macro is handled only when its text is found, and Replace changes every
            // occurrence. The blocks run in order on the growing result, so a value inserted
            // earlier that contains a later macro's text would be replaced as well.
            if (strMacroPath.IndexOf(eCnst_strMacroUser) >= 0)
            {
                // Encoding.Default decodes the fixed byte buffer with the system's default code
                // page.
                string sUser = System.Text.Encoding.Default.GetString(mTestInfo.szCreator);
                sUser.Trim();
                // Strips the NUL padding of the fixed-size byte buffer, so an unused buffer
                // becomes an empty string and gets the placeholder.
                sUser = sUser.Replace("\x0", "");
                // A creator name that is empty after the NULs are removed is replaced by the word
                // "User". Unlike the other text fields, the creator name gets no file-name
                // character replacement.
                if (sUser != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroUser, sUser);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroUser, "User");
                }
            }
            if (strMacroPath.IndexOf(eCnst_strMacroStepFileName) >= 0)
            {
                // The file name is read from its own byte buffer and loses its NUL padding the
                // same way as the creator name.
                string strStepFileName = System.Text.Encoding.Default.GetString(mTestInfo.szFileName);
                strStepFileName.Trim();
                strStepFileName = strStepFileName.Replace("\x0", "");
                // Tabs are removed, and characters that Windows does not allow in file names, plus
                // line breaks, become '#'. For example, "A/B:1" becomes "A#B#1".
                strStepFileName = strStepFileName.Replace("\t", "");
                strStepFileName = strStepFileName.Replace("*", "#");
                strStepFileName = strStepFileName.Replace("?", "#");
                strStepFileName = strStepFileName.Replace("/", "#");
                strStepFileName = strStepFileName.Replace("\r", "#");
                strStepFileName = strStepFileName.Replace("\n", "#");
                strStepFileName = strStepFileName.Replace("<", "#");
                strStepFileName = strStepFileName.Replace(">", "#");
                strStepFileName = strStepFileName.Replace("|", "#");
                strStepFileName = strStepFileName.Replace(":", "#");
                if (strStepFileName != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroStepFileName, strStepFileName);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroStepFileName, "StepName");
                }
            }
            if (strMacroPath.IndexOf(eCnst_strMacroBatch) >= 0)
            {
                // The batch text gets the same tab removal and '#' replacement as the file name.
                // An empty result becomes "Batch".
                string sBatch = System.Text.Encoding.Default.GetString(mTestInfo.szBatch);
                sBatch.Trim();
                sBatch = sBatch.Replace("\x0", "");
                sBatch = sBatch.Replace("\t", "");
                sBatch = sBatch.Replace("*", "#");
                sBatch = sBatch.Replace("?", "#");
                sBatch = sBatch.Replace("/", "#");
                sBatch = sBatch.Replace("\r", "#");
                sBatch = sBatch.Replace("\n", "#");
                sBatch = sBatch.Replace("<", "#");
                sBatch = sBatch.Replace(">", "#");
                sBatch = sBatch.Replace("|", "#");
                sBatch = sBatch.Replace(":", "#");
                if (sBatch != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroBatch, sBatch);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroBatch, "Batch");
                }
            }
            if (strMacroPath.IndexOf(eCnst_strMacroModel) >= 0)
            {
                // The battery model is cleaned the same way as the batch. An empty result becomes
                // "Model".
                string sModel = System.Text.Encoding.Default.GetString(mTestInfo.szBatteryModel);
                sModel.Trim();
                sModel = sModel.Replace("\x0", "");
                sModel = sModel.Replace("\t", "");
                sModel = sModel.Replace("*", "#");
                sModel = sModel.Replace("?", "#");
                sModel = sModel.Replace("/", "#");
                sModel = sModel.Replace("\r", "#");
                sModel = sModel.Replace("\n", "#");
                sModel = sModel.Replace("<", "#");
                sModel = sModel.Replace(">", "#");
                sModel = sModel.Replace("|", "#");
                sModel = sModel.Replace(":", "#");
                if (sModel != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroModel, sModel);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroModel, "Model");
                }
            }
            if (strMacroPath.IndexOf(eCnst_strMacroBarcode) >= 0)
            {
                // The barcode comes from this control's m_barcode field, not from mTestInfo. Only
                // its NUL padding is removed, so other characters are kept as they are.
                string sBarcode = System.Text.Encoding.Default.GetString(m_barcode.m_vcbtBarcode);
                sBarcode.Trim();
                sBarcode = sBarcode.Replace("\x0", "");
                if (sBarcode != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroBarcode, sBarcode);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroBarcode, "Barcode");
                }
            }
            if (strMacroPath.IndexOf(eCnst_strMacroTaryBarcode) >= 0)
            {
                // The tray barcode macro always gets the fixed text.
                strMacroPath = strMacroPath.Replace(eCnst_strMacroTaryBarcode, "TaryBarcode");
            }
            if (strMacroPath.IndexOf(eCnst_strMacroDevID) >= 0)
            {
                // The device ID is written in plain decimal with no padding.
                string sDevID = mTestInfo.m_dwDevId.ToString();
                if (sDevID != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroDevID, sDevID);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroDevID, "DevId");
                }
            }
			
            if (strMacroPath.IndexOf(eCnst_strMacroUnitID) >= 0)
            {
                // The unit ID is written in plain decimal without padding, unlike the two-digit
                // form handled next.
                string sUnitID = mTestInfo.m_btUnitID.ToString();
                if (sUnitID != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroUnitID, sUnitID);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroUnitID, "UnitId");
                }
            }
            
            if (strMacroPath.IndexOf(eCnst_strMacro2UnitID) >= 0)
            {
                // Two-digit, zero-padded unit ID. For example, unit 3 gives "03", while unit 123
                // stays "123".
                string sUnitID = String.Format("{0:d2}",mTestInfo.m_btUnitID);
                if (sUnitID != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacro2UnitID, sUnitID);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacro2UnitID, "UnitId");
                }
            }

            if (strMacroPath.IndexOf(eCnst_strMacroChl) >= 0)
            {
                // Channel number padded to two digits, the same way as the unit ID.
                string sChl = String.Format("{0:d2}", mTestInfo.m_btPhyChlID);
                if (sChl != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroChl, sChl);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroChl, "Chl");
                }
            }

            if (strMacroPath.IndexOf(eCnst_strMacroTestId) >= 0)
            {
                // The test ID is written in plain decimal.
                string sTestId = mTestInfo.dwTestID.ToString();
                if (sTestId != "")
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroTestId, sTestId);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroTestId, "TestId");
                }
            }
            
            if (strMacroPath.IndexOf(eCnst_strMacroDesc) >= 0)
            {
                // The description macro takes the step-name buffer, cleaned like the file name. An
                // empty result becomes "TestName".
                string sTestName = System.Text.Encoding.Default.GetString(mTestInfo.szStepName);
                sTestName.Trim();
                sTestName = sTestName.Replace("\x0", "");
                sTestName = sTestName.Replace("\t", "");
                sTestName = sTestName.Replace("*", "#");
                sTestName = sTestName.Replace("?", "#");
                sTestName = sTestName.Replace("/", "#");
                sTestName = sTestName.Replace("\r", "#");
                sTestName = sTestName.Replace("\n", "#");
                sTestName = sTestName.Replace("<", "#");
                sTestName = sTestName.Replace(">", "#");
                sTestName = sTestName.Replace("|", "#");
                sTestName = sTestName.Replace(":", "#");
                if (sTestName != "" )
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroDesc, sTestName);
                }
                else
                {
                    strMacroPath = strMacroPath.Replace(eCnst_strMacroDesc, "TestName");
                }
            }
            if (strMacroPath.IndexOf(eCnst_strMacroDate) >= 0)
            {
                // Date and time both come from the test start time, which is given in
                // microseconds.
                string sDate = Misc.UInt64MicroSecondsToStrMacorDate(mTestInfo.u64TestBgnTime);
                strMacroPath = strMacroPath.Replace(eCnst_strMacroDate, sDate);
            }
            if (strMacroPath.IndexOf(eCnst_strMacroTime) >= 0)
            {
                // The time macro takes the same start time as the date macro and formats it with
                // the time helper.
                string sTime = Misc.UInt64MicroSecondsToStrMacorTime(mTestInfo.u64TestBgnTime);
                strMacroPath = strMacroPath.Replace(eCnst_strMacroTime, sTime);
            }
            
            if (strMacroPath.IndexOf(eCnst_strMacroMidNuid) >= 0)
            {
                // Eight uppercase hex digits. For example, 255 gives "000000FF".
                string m_dwMidNuid = mTestInfo.m_dwMidNuid.ToString("X8");
                strMacroPath = strMacroPath.Replace(eCnst_strMacroMidNuid, m_dwMidNuid);
            }
            if (strMacroPath.IndexOf(eCnst_strMacroUNitNuid) >= 0)
            {
                // The unit ID is written as eight uppercase hex digits, the same format as the mid
                // ID.
                string m_dwUnitNuid = mTestInfo.m_dwUnitNuid.ToString("X8");
                strMacroPath = strMacroPath.Replace(eCnst_strMacroUNitNuid, m_dwUnitNuid);
            }
            // Macros that are not in the template are left out, and any text that is not a known
            // macro passes through unchanged.
            return strMacroPath;
        }
    }
}
