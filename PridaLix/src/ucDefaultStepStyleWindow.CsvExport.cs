/*
 * Exports a test's step program in two forms: a readable CSV table and a binary job file.
 * WriteCSVFile writes a header block from TestInfo, then one main row per step plus one row per
 * extra stop condition, then the custom variable and function definitions, sending each line
 * through WriteStreamString. WriteTToTempjob writes a fixed header through WriteTestInfo and then
 * the encoded step data, and deletes the file if either stage fails. CalacDFCRC stores a checksum
 * of the record variable IDs in the step set, and WriteShareMemoryForMid prepares and encodes the
 * steps into a caller buffer, rejecting results longer than the allowed size.
 */
using System;

using System.Security.Cryptography;


using System.Windows.Forms;

using System.IO;


using System.Text;







using System.Linq;





namespace PridaLix

{
    public partial class ucDefaultStepStyleWindow : UserControl

    {

        /// <summary>
        /// Builds the CSV in one pass and returns true whenever it finishes; file or formatting
        /// errors surface as exceptions rather than as false. FileMode.Create truncates any
        /// existing file at the path, so an older export is overwritten rather than appended to.
        /// </summary>
        private bool WriteCSVFile(string strStepFilePath, StepInfoTS m_StepInfos, TestInfo m_TestInfo)

        {

            bool boSuccess = true;



            using (FileStream fs = new FileStream(strStepFilePath, FileMode.Create, FileAccess.Write))

            {

                using (StreamWriter sw = new StreamWriter(fs))

                {

                    string strInfo = "";

                    string strValue = "";



                    strInfo = "Test Name,";

                    // The byte-array fields are decoded with Encoding.Default and have surrounding
                    // whitespace trimmed; model and batch below get the same treatment.
                    strValue = System.Text.Encoding.Default.GetString(m_TestInfo.szStepName);

                    strValue = strValue.Trim();

                    strInfo += strValue;

                    strInfo += "\r\n";

                    WriteStreamString(sw, strInfo);



                    strInfo = "Model,";

                    strValue = System.Text.Encoding.Default.GetString(m_TestInfo.szBatteryModel);

                    strValue = strValue.Trim();

                    strInfo += strValue;

                    strInfo += ",Batch,";

                    strValue = System.Text.Encoding.Default.GetString(m_TestInfo.szBatch);

                    strValue = strValue.Trim();

                    strInfo += strValue;



                    strInfo += ",Rated Capacity,";

                    // Rated capacity is stored scaled by 3600 and divided back for display, e.g.
                    // fSpecCap 7200 gives 2.0, which prints as 2.000.
                    float fRateValue = ((float)(m_TestInfo.fSpecCap)) * 1f / 3600;

                    // The escaped braces make string.Format produce the composite format
                    // "{0:0.000}", so the value always shows three decimals.
                    string sShowType = string.Format("{{0:{0}}}", "0.000");

                    strInfo += string.Format(sShowType, fRateValue);



                    strInfo += "\r\n";

                    WriteStreamString(sw, strInfo);



                    // Twenty column headings follow; a normal step row fills them in this order,
                    // leaving empty fields for settings that do not apply, so values stay under
                    // the right heading.
                    strInfo = "Step ID,Step Name,Step Parameter,Value,Expression,Operator,Value,DelayTime(ms),Action,AddAction,StepInit,PrtVoltUpper(V),PrtVoltLower(V),";

                    strInfo += "PrtCurrUpper(mA),PrtCurrLower(mA),PrtCapUpper(mAh),PrtEngUpper(mWh),RcrTime(S),RcrVolt(V),RcrCurr(mA)";

                    WriteStreamString(sw, strInfo);



                    // Control and secondary set-point literals use "{0:0.00000}", e.g. 500 prints
                    // as 500.00000.
                    string sShowTypeCond = string.Format("{{0:{0}}}", "0.00000");



                    // Steps are visited in list order. The loop ends at the first stop step, so
                    // steps after it never reach the file.
                    var nCountStep = m_StepInfos.m_vcStep.Count();

                    for (int i = 0; i < nCountStep; i++)

                    {

                        StepInfoT stepx = m_StepInfos.m_vcStep[i];

                        // Each main row begins with a line break, and WriteStreamString also ends
                        // every line, so a blank line separates each step's block from the
                        // previous one.
                        strInfo = "\r\n";

                        strInfo += stepx.dwStepID.ToString() + "," + Misc.EnumStepTypeToStr(stepx.btStepType);



                        string strValueStep;





                        //屏蔽一些不需要的计算或状态

                        switch (stepx.btStepType)

                        {

                            // Every branch adds the Step Parameter and Value fields plus the comma
                            // that opens the Expression column, so rows stay aligned whatever the
                            // step type.
                            case EnumStepType.stChgCurr:

                            case EnumStepType.stDChgCurr:

                            case EnumStepType.stChgCurrVolt:

                            case EnumStepType.stDChgCurrVolt:

                                // Control bit 5 is tested before bit 6, so if both are set the
                                // static rate label wins; with neither set the parameter is
                                // labelled as plain current.
                                if (stepx.IsEnableCtrlPrmBit(5))

                                {

                                    strInfo += ",RateStatic(C),";



                                }

                                else if (stepx.IsEnableCtrlPrmBit(6))

                                {

                                    strInfo += ",RateDynamic(C),";



                                }

                                else

                                {

                                    strInfo += ",Current(mA),";

                                }



                                // When boCtlParamValType is set, the control value is a parameter
                                // ID shown by name through getParamNameByID. Otherwise the literal
                                // dCtlParamValue is printed with five decimals. The voltage,
                                // resistance and power branches repeat this choice.
                                if (stepx.boCtlParamValType)

                                {

                                    strInfo += getParamNameByID(stepx.dwCtlParam) + ",";

                                }

                                else

                                {

                                    strInfo += string.Format(sShowTypeCond, stepx.dCtlParamValue) + ",";

                                }

                                break;



                            case EnumStepType.stChgVolt:

                            case EnumStepType.stDChgVolt:

                                strInfo += ",Voltage(V),";



                                if (stepx.boCtlParamValType)

                                {

                                    strInfo += getParamNameByID(stepx.dwCtlParam) + ",";

                                }

                                else

                                {

                                    strInfo += string.Format(sShowTypeCond, stepx.dCtlParamValue) + ",";

                                }

                                break;



                            case EnumStepType.stDChgRes:

                            case EnumStepType.stChgRes:

                                strInfo += ",IR(mΩ),";

                                if (stepx.boCtlParamValType)

                                {

                                    strInfo += getParamNameByID(stepx.dwCtlParam) + ",";

                                }

                                else

                                {

                                    strInfo += string.Format(sShowTypeCond, stepx.dCtlParamValue) + ",";

                                }

                                break;



                            case EnumStepType.stCycle:

                                strInfo += ",Start step,";

                                // Cycle steps keep the start step number in dCtlParamValue; the
                                // cast truncates toward zero, e.g. 3.9 prints as 3.
                                int iTmpValue = (int)(stepx.dCtlParamValue);

                                strInfo += iTmpValue.ToString() + ",";

                                break;



                            case EnumStepType.stDChgPower:

                            case EnumStepType.stChgPower:

                            case EnumStepType.stChgPowerVolt:

                            case EnumStepType.stDChgPowerVolt:

                                strInfo += ",Power(mW),";



                                if (stepx.boCtlParamValType)

                                {

                                    strInfo += getParamNameByID(stepx.dwCtlParam) + ",";

                                }

                                else

                                {

                                    strInfo += string.Format(sShowTypeCond, stepx.dCtlParamValue) + ",";

                                }

                                break;



                            default:

                                // Step types not listed leave Step Parameter and Value empty but
                                // still add three commas, the same width the other branches add.
                                strInfo += ",,,";

                                break;



                        }



                        // For a stop step the row holds only ID, name and the two parameter
                        // fields. This break leaves the outer step loop, not just the switch.
                        if (stepx.btStepType == EnumStepType.stStop)

                        {

                            WriteStreamString(sw, strInfo);

                            break;

                        }



                        strValueStep = "";

                        // Only condition 0 goes on the main row; skipping j > 0 leaves later
                        // conditions for the extra rows written after it. If a step has no
                        // conditions, none of the six condition fields is added and the later
                        // fields shift left.
                        var nCondCount = stepx.m_vcStopParamS.m_vcStopCondParam.Count();

                        for (int j = 0; j < nCondCount; j++)

                        {

                            if (j > 0)

                            {

                                continue;

                            }



                            // A condition is written only if its slot is non-null and its enable
                            // bit is set. Otherwise six empty fields hold the Expression through
                            // AddAction columns in place.
                            if ((stepx.m_vcStopParamS.m_vcStopCondParam[j] != null) && stepx.IsEnableStopCondPrmBit(j))

                            {

                                uint nCondFirstType = stepx.m_vcStopParamS.m_vcStopCondParam[j].endCond;



                                // The Expression field shows a variable name for variable
                                // conditions and just the unit name for time conditions. Other
                                // types get the unit name joined with its unit tag, with endCond
                                // cast directly to EnumUnitType.
                                if ((uint)CND_TYPE_LIST.CND_VAR_VALUE == nCondFirstType)

                                {

                                    strInfo += getParamNameByID(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID) + ",";

                                }

                                else if ((uint)CND_TYPE_LIST.CND_TIME == nCondFirstType)

                                {

                                    strValueStep = Misc.EnumUnitTypeToStr((EnumUnitType)nCondFirstType);

                                    strInfo += strValueStep + ",";

                                }

                                else

                                {

                                    strValueStep = Misc.EnumUnitTypeToStr((EnumUnitType)nCondFirstType) + Misc.UnitStrWithTag((EnumUnitType)nCondFirstType);

                                    strInfo += strValueStep + ",";

                                }



                                strInfo += Misc.EnumCndStepOpToStr(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondOp) + ",";



                                // When m_bEndCondValueType is false the threshold is a literal:
                                // time values are formatted in hour-minute-second-millisecond form
                                // and other values by their unit, then trimmed with TrimFloatStr.
                                // When it is true the threshold is a parameter ID, shown by name.
                                if (!stepx.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)

                                {

                                    if ((uint)CND_TYPE_LIST.CND_TIME == nCondFirstType)

                                    {

                                        strValueStep = Misc.ChangeToString(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondValue, EnumUnitType.eUnit_Time_HMSMillS);

                                    }

                                    else

                                    {

                                        strValueStep = Misc.ChangeToString(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondValue, (EnumUnitType)nCondFirstType);

                                        strValueStep = Misc.TrimFloatStr(ref strValueStep);

                                    }

                                    strInfo += strValueStep + ",";

                                }

                                else

                                {

                                    strInfo += getParamNameByID(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondValID) + ",";

                                }



                                // Delay time is left blank for cycle steps, but the field is still
                                // emitted so the columns stay aligned.
                                if (stepx.btStepType == EnumStepType.stCycle)

                                {

                                    strValueStep = "";

                                }

                                else

                                {

                                    strValueStep = string.Format("{0}", stepx.m_vcStopParamS.m_vcStopCondParam[j].nDelayTime);



                                }

                                strInfo += strValueStep + ",";



                                // The Action field holds the target step number for a jump and the
                                // action type's text for any other action.
                                if (stepx.m_vcStopParamS.m_vcStopCondParam[j].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)

                                {

                                    strValueStep = string.Format("{0}", stepx.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo);

                                    strInfo += strValueStep + ",";

                                }

                                else

                                {

                                    strValueStep = Misc.EnumCndStepJumpTypeToStr(stepx.m_vcStopParamS.m_vcStopCondParam[j].dwJumpType);

                                    strInfo += strValueStep + ",";

                                }



                                //记录是否用子过程

                                if (stepx.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm)

                                {

                                    strInfo += getParamNameByID(stepx.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm) + ",";

                                }

                                //记录是否设置消息框

                                else if (stepx.m_vcStopParamS.m_vcStopCondParam[j].m_bSetSMB)

                                {

                                    strValueStep = "";

                                    // dwSetSMBID indexes the main form's message box list. An ID
                                    // past the end yields an empty AddAction field instead of an
                                    // exception.
                                    if (mainForm.m_SetSMBsts.m_vcSetSMBStS.Count > stepx.m_vcStopParamS.m_vcStopCondParam[j].dwSetSMBID)

                                    {

                                        SetSMBSt setSMB = mainForm.m_SetSMBsts.m_vcSetSMBStS[(int)stepx.m_vcStopParamS.m_vcStopCondParam[j].dwSetSMBID];

                                        strValueStep = getCombineSetSMB(setSMB);

                                    }

                                    strInfo += strValueStep + ",";

                                }

                                else

                                {

                                    strInfo += ",";

                                }

                            }

                            else

                            {

                                strInfo += ",,,,,,";

                            }

                        }



                        // The StepInit field is filled only when the flag is set and the ID is
                        // nonzero, so an enabled flag with ID 0 is exported blank.
                        if (stepx.boInitStep && stepx.dwInitStepID > 0)

                        {

                            strInfo += getParamNameByID(stepx.dwInitStepID) + ",";

                        }

                        else

                        {

                            strInfo += ",";

                        }





                        // Each protection and recovery value is printed only when its Type flag is
                        // clear and it differs from fDefaultValue; otherwise its field is left
                        // blank but still emitted.
                        if (!stepx.boPrtVoltUpperType && (stepx.dPrtVoltUpperValue != fDefaultValue))

                        {

                            strValueStep = Misc.ChangeToString(stepx.dPrtVoltUpperValue, EnumUnitType.eUnit_Volt);

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }

                        strInfo += strValueStep + ",";



                        if (!stepx.boPrtVoltLowerType && (stepx.dPrtVoltLowerValue != fDefaultValue))

                        {

                            strValueStep = Misc.ChangeToString(stepx.dPrtVoltLowerValue, EnumUnitType.eUnit_Volt);

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }

                        strInfo += strValueStep + ",";



                        if (!stepx.boPrtCurrUpperType && (stepx.dPrtCurrUpperValue != fDefaultValue))

                        {

                            strValueStep = Misc.ChangeToString(stepx.dPrtCurrUpperValue, EnumUnitType.eUnit_Curr);

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }



                        strInfo += strValueStep + ",";



                        if (!stepx.boPrtCurrLowerType && (stepx.dPrtCurrLowerValue != fDefaultValue))

                        {

                            strValueStep = Misc.ChangeToString(stepx.dPrtCurrLowerValue, EnumUnitType.eUnit_Curr);

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }

                        strInfo += strValueStep + ",";



                        if (!stepx.boPrtCapUpperType && (stepx.dPrtCapUpperValue != fDefaultValue))

                        {

                            // The capacity limit uses the same divide-by-3600 scaling as the rated
                            // capacity, e.g. 3600 becomes 1.000 before TrimFloatStr.
                            strValueStep = string.Format(string.Format("{{0:{0}}}", "0.000"), ((float)(stepx.dPrtCapUpperValue)) * 1f / 3600);

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }

                        strInfo += strValueStep + ",";



                        if (!stepx.boPrtEngUpperType && (stepx.dPrtEngUpperValue != fDefaultValue))

                        {

                            // The energy limit is scaled the same way, so 18000 prints as 5.000
                            // before trimming.
                            strValueStep = string.Format(string.Format("{{0:{0}}}", "0.000"), ((float)(stepx.dPrtEngUpperValue)) * 1f / 3600);

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }

                        strInfo += strValueStep + ",";



                        if (!stepx.boRcrTimeType && (stepx.dRcrTimeValue != fDefaultValue))

                        {

                            // Recovery time is multiplied by 0.000001, e.g. 2500000 becomes 2.5,
                            // then trimmed like the other values.
                            strValueStep = ((double)(stepx.dRcrTimeValue) * 0.000001).ToString();

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }

                        strInfo += strValueStep + ",";



                        if (!stepx.boRcrVoltType && (stepx.dRcrVoltValue != fDefaultValue))

                        {

                            strValueStep = Misc.ChangeToString(stepx.dRcrVoltValue, EnumUnitType.eUnit_Volt);

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }

                        strInfo += strValueStep + ",";



                        if (!stepx.boRcrCurrType && (stepx.dRcrCurrValue != fDefaultValue))

                        {

                            strValueStep = Misc.ChangeToString(stepx.dRcrCurrValue, EnumUnitType.eUnit_Curr);

                            strValueStep = Misc.TrimFloatStr(ref strValueStep);

                        }

                        else

                        {

                            strValueStep = "";

                        }

                        strInfo += strValueStep + ",";



                        // The main row is complete here. The comma after the RcrCurr value leaves
                        // one empty trailing field on the line.
                        WriteStreamString(sw, strInfo);



                        int iTmpValue1 = 0;

                        bool bIsWriteEmpty = false;

                        // Each further stop condition gets its own line under the main row, with
                        // no leading blank line. Its first four fields hold either blanks or the
                        // step's secondary set-point, so the condition lands in the Expression
                        // column. With fewer than two conditions this loop never runs, so the
                        // secondary set-point is not exported either.
                        for (int j = 1; j < nCondCount; j++)

                        {

                            strValueStep = "";

                            strInfo = "";

                            // bIsWriteEmpty marks a row that carries a secondary set-point worth
                            // writing even when condition 1 is disabled.
                            bIsWriteEmpty = true;



                            if (j == 1)// 默认参数

                            {

                                switch (stepx.btStepType)

                                {

                                    case EnumStepType.stCycle:

                                        // For cycle steps the repeat count is kept in
                                        // dCtlVoltValue and truncated to int, e.g. 10.0 gives
                                        // ",,Cycle times,10," which fills the same four fields as
                                        // the blank prefix.
                                        strValueStep = ",,Cycle times,";

                                        iTmpValue1 = (int)(stepx.dCtlVoltValue);

                                        strValueStep += iTmpValue1.ToString();

                                        strInfo = strInfo + strValueStep + ",";

                                        break;

                                    case EnumStepType.stChgCurrVolt:

                                    case EnumStepType.stChgCC_CV_DChgCC:

                                    case EnumStepType.stChgCC_CV_DChgCC_Chg:

                                    case EnumStepType.stChgCC_CV_Chg:
                                        // These combined types show their voltage set-point either
                                        // as a parameter name or as a five-decimal literal,
                                        // mirroring the control value on the main row.
                                        strValueStep = ",,Voltage(V),";
                                        strInfo += strValueStep;

                                        if (stepx.boCtlVoltValType)
                                        {
                                            strInfo += getParamNameByID(stepx.dwCtlVolt)+",";
                                        }
                                        else
                                        {
                                            strInfo += string.Format(sShowTypeCond, stepx.dCtlVoltValue) + ",";
                                        }
                                        break;

                                    default:

                                        // Other types get four empty fields. Clearing
                                        // bIsWriteEmpty means no line is written for them when
                                        // condition 1 is off.
                                        strValueStep = ",,,,";
                                        strInfo += strValueStep;
                                        bIsWriteEmpty = false;

                                        break;

                                }



                                // If condition 1 is disabled, the set-point line is written on its
                                // own here, because the block below that normally writes it is
                                // skipped.
                                if ((stepx.m_vcStopParamS.m_vcStopCondParam[j] == null) || !stepx.IsEnableStopCondPrmBit(j))

                                {

                                    if (bIsWriteEmpty)

                                    {

                                        WriteStreamString(sw, strInfo);

                                    }

                                }

                            }



                            if ((stepx.m_vcStopParamS.m_vcStopCondParam[j] != null) && stepx.IsEnableStopCondPrmBit(j))

                            {

                                // Conditions after the first extra one start with four blank
                                // fields; for j == 1 the prefix already came from the switch
                                // above.
                                if (j > 1)

                                {

                                    strValueStep = ",,,,";

                                    strInfo += strValueStep;

                                }



                                uint nCondFirstType = stepx.m_vcStopParamS.m_vcStopCondParam[j].endCond;



                                if ((uint)CND_TYPE_LIST.CND_VAR_VALUE == nCondFirstType)

                                {

                                    strInfo += getParamNameByID(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondOtherID) + ",";

                                }

                                else if ((uint)CND_TYPE_LIST.CND_TIME == nCondFirstType)

                                {

                                    strValueStep = Misc.EnumUnitTypeToStr((EnumUnitType)nCondFirstType);

                                    strInfo += strValueStep + ",";

                                }

                                else

                                {

                                    strValueStep = Misc.EnumUnitTypeToStr((EnumUnitType)nCondFirstType) + Misc.UnitStrWithTag((EnumUnitType)nCondFirstType);

                                    strInfo += strValueStep + ",";

                                }



                                strInfo += Misc.EnumCndStepOpToStr(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondOp) + ",";



                                if (!stepx.m_vcStopParamS.m_vcStopCondParam[j].m_bEndCondValueType)

                                {

                                    if ((uint)CND_TYPE_LIST.CND_TIME == nCondFirstType)

                                    {

                                        strValueStep = Misc.ChangeToString(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondValue, EnumUnitType.eUnit_Time_HMSMillS);

                                    }

                                    else

                                    {

                                        strValueStep = Misc.ChangeToString(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondValue, (EnumUnitType)nCondFirstType);

                                        strValueStep = Misc.TrimFloatStr(ref strValueStep);

                                    }

                                    strInfo += strValueStep + ",";

                                }

                                else

                                {

                                    strInfo += getParamNameByID(stepx.m_vcStopParamS.m_vcStopCondParam[j].endCondValID) + ",";

                                }



                                if (stepx.btStepType == EnumStepType.stCycle)

                                {

                                    strValueStep = "";

                                }

                                else

                                {

                                    strValueStep = string.Format("{0}", stepx.m_vcStopParamS.m_vcStopCondParam[j].nDelayTime);

                                }



                                strInfo += strValueStep + ",";



                                if (stepx.m_vcStopParamS.m_vcStopCondParam[j].dwJumpType == TagCondActType.ENUM_COND_ACT_JUMP)

                                {

                                    strValueStep = string.Format("{0}", stepx.m_vcStopParamS.m_vcStopCondParam[j].dwJumpNo);

                                    strInfo += strValueStep + ",";

                                }

                                else

                                {

                                    strValueStep = Misc.EnumCndStepJumpTypeToStr(stepx.m_vcStopParamS.m_vcStopCondParam[j].dwJumpType);

                                    strInfo += strValueStep + ",";

                                }



                                //记录是否用子过程

                                if (stepx.m_vcStopParamS.m_vcStopCondParam[j].m_bCallPrm)

                                {

                                    strInfo += getParamNameByID(stepx.m_vcStopParamS.m_vcStopCondParam[j].dwCallPrm) + ",";

                                }

                                //记录是否设置消息框

                                else if (stepx.m_vcStopParamS.m_vcStopCondParam[j].m_bSetSMB)

                                {

                                    strValueStep = "";

                                    if (mainForm.m_SetSMBsts.m_vcSetSMBStS.Count > stepx.m_vcStopParamS.m_vcStopCondParam[j].dwSetSMBID)

                                    {

                                        SetSMBSt setSMB = mainForm.m_SetSMBsts.m_vcSetSMBStS[(int)stepx.m_vcStopParamS.m_vcStopCondParam[j].dwSetSMBID];

                                        strValueStep = getCombineSetSMB(setSMB);

                                    }

                                    strInfo += strValueStep + ",";

                                }

                                else

                                {

                                    strInfo += ",";

                                }



                                // The condition line is written once complete. A disabled
                                // condition beyond index 1 produces no line at all.
                                WriteStreamString(sw, strInfo);

                            }

                        }

                    }



                    #region 变量定义及函数定义
                    // WriteLine adds its own line end, so the section title sits between two blank
                    // lines.
                    strInfo = "\r\nVar Expression\r\n";
                    WriteStreamString(sw, strInfo);

                    for (int i = 0; i < m_StepInfos.m_ConstomVarS.m_vcConstomVar.Count(); i++)
                    {
                        // The list holds both variables and functions; this pass keeps only
                        // variables and the next pass only functions, each in list order.
                        if (m_StepInfos.m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerVar)
                        {
                            strInfo = "";
                            // Name and expression are char arrays turned into strings as they are,
                            // so any padding characters in them are kept.
                            strInfo = new string(m_StepInfos.m_ConstomVarS.m_vcConstomVar[i].m_vcchName);
                            strInfo += " = " + new string(m_StepInfos.m_ConstomVarS.m_vcConstomVar[i].m_vcchExpStr);

                            if (m_StepInfos.m_ConstomVarS.m_vcConstomVar[i].m_btUpdateTime == EnumVarUpdateTime.eVarUpdateTime_Auto)
                            {
                                strInfo += " (Calculate Realtime)";
                            }
                            else
                            {
                                strInfo += " (Calculate ByCall)";
                            }


                            // Commas become full-width commas so the whole definition stays in a
                            // single CSV cell.
                            strInfo = strInfo.Replace(",", "，");
                            WriteStreamString(sw, strInfo);
                        }
                    }

                    strInfo = "\r\nFunction\r\n";
                    WriteStreamString(sw, strInfo);

                    for (int i = 0; i < m_StepInfos.m_ConstomVarS.m_vcConstomVar.Count(); i++)
                    {
                        if (m_StepInfos.m_ConstomVarS.m_vcConstomVar[i].m_btVarSrc == EnumConstomType.eConstomType_ConstomerFun)
                        {
                            strInfo = "";
                            strInfo = new string(m_StepInfos.m_ConstomVarS.m_vcConstomVar[i].m_vcchName);
                            // Functions are written with their body in braces and with no update
                            // mode.
                            strInfo += " = { " + new string(m_StepInfos.m_ConstomVarS.m_vcConstomVar[i].m_vcchExpStr) + " }";
                            strInfo = strInfo.Replace(",", "，");

                            WriteStreamString(sw, strInfo);
                        }
                    }
                    #endregion 变量定义及函数定义

                    sw.Close();
                }
            }

            return boSuccess;
        }

        /// <summary>
        /// Flushing after every line keeps the underlying stream's position at the true end, so the
        /// Seek before the next write never lands in front of buffered text. Each line therefore
        /// reaches the file as soon as it is written.
        /// </summary>
        private void WriteStreamString(StreamWriter sw, string strData)
        {
            sw.BaseStream.Seek(0, SeekOrigin.End);
            sw.WriteLine(strData);
            sw.Flush();
        }

        /// <summary>
        /// Writes the binary job file: a header from WriteTestInfo followed by the step data
        /// encoded by WriteTempMidCodeData. A zero length from the encoder counts as failure. On
        /// any failure the written part is deleted after the streams close, so the path ends with
        /// either a complete file or none.
        /// </summary>
        private bool WriteTToTempjob(string strStepFilePath, StepInfoTS m_StepInfos, TestInfo m_TestInfo)
        {

            // The encoder fills this fixed buffer of nMaxStepBufLen bytes, and only its first
            // nDataLen bytes go to the file.
            byte[] byDataTemp = new byte[nMaxStepBufLen];
            FileStream fs = new FileStream(strStepFilePath, FileMode.Create);
            // The UTF8 encoding affects only string and char writes made through this writer; the
            // byte block below is written unchanged.
            BinaryWriter binStreamT = new BinaryWriter(fs, System.Text.Encoding.UTF8);
            bool bSuccess = true;
            string strError = "";
            int nDataLen = 0;
            if (!WriteTestInfo(m_TestInfo, binStreamT))
            {
                bSuccess = false;
            }
            else
            {
                nDataLen = this.WriteTempMidCodeData(ref byDataTemp, ref m_StepInfos, m_TestInfo, ref strError);
                if (nDataLen == 0)
                {
                    bSuccess = false;
                }
                else
                {
                    binStreamT.Write(byDataTemp, 0, nDataLen);
                }
            }

            // The streams are closed before the delete, because File.Delete fails on a file this
            // process still holds open.
            binStreamT.Flush();
            binStreamT.Close();
            fs.Close();
            if (!bSuccess)
            {
                File.Delete(strStepFilePath);
            }
            return bSuccess;
        }

        /// <summary>
        /// Serializes each record variable ID, in list order, into a zero-filled 1024-byte buffer
        /// and stores the checksum of the entire buffer in dwDFCRC. The unused zero tail is
        /// included, so the result depends on both the IDs and their order. The MemoryStream wraps
        /// a fixed array and cannot grow, so writing past 1024 bytes throws NotSupportedException.
        /// </summary>
        private void CalacDFCRC( ref StepInfoTS mStepInfos)
        {
            byte[] byDataTemp = new byte[1024];
            MemoryStream mStream = new MemoryStream(byDataTemp);
            BinaryWriter binStreamT = new BinaryWriter(mStream);
            for (int i =0 ;i < mStepInfos.m_RecordDataStS.m_vcRecordDataSt.Count; i++)
            {
                binStreamT.Write(mStepInfos.m_RecordDataStS.m_vcRecordDataSt[i].dwVarID);
            }
            uint dwCRC = 0;
            //采用交错表CRC计算
            CRC32Cls tCRC = new CRC32Cls();
            dwCRC = (uint)tCRC.GetCRC32Str(byDataTemp, 1024);
            mStepInfos.m_DBTestInfoExpand.dwDFCRC = dwCRC;
        }

        /// <summary>
        /// Write Test Info
        /// </summary>
        private bool WriteTestInfo(TestInfo testInfo, BinaryWriter binStreamT)
        {
            bool bSuccess = true;
            string strError = "";
            int nDataLen = 0;
            // The header is two 32-bit little-endian values, the structure type code and 100,
            // followed by 128 zero bytes: 136 bytes before the encoded test info.
            uint dwDataLen = (uint)NBTDefines.STEP_STRUCT_TYTE90;
            uint dwStepStructLen = 100;
            byte[] byBuffer = new byte[128];
            binStreamT.Write(dwDataLen);
            binStreamT.Write(dwStepStructLen);
            binStreamT.Write(byBuffer);

            int nDataLenOffset = (int)binStreamT.BaseStream.Position;
            // Encode writes straight after the header on the same stream and returns its byte
            // count, with 0 treated as failure. The error text it fills in is not passed back to
            // the caller.
            nDataLen = testInfo.Encode(binStreamT, ref strError);
            if (nDataLen == 0)
            {
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Runs PreSpecialCodeData on the step set, passed by ref, then encodes the steps into
        /// pData and returns the length, with 0 meaning failure. The size check comes after
        /// encoding, so pData must already hold the full encoding. A result over nMaxLen shows a
        /// localized message and is rejected with 0.
        /// </summary>
        private int WriteShareMemoryForMid(ref byte[] pData, int nMaxLen, ref StepInfoTS m_StepInfos, TestInfo testInfo, ref string strError)
        {
            int nDataLen = 0;

            if (!PreSpecialCodeData(ref m_StepInfos, testInfo, ref strError))
            {
                return 0;
            }

            nDataLen = this.WriteMidCodeData(ref pData, ref m_StepInfos, testInfo, ref strError);

            if (nDataLen > nMaxLen)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FileTooLong));
                return 0;
            }
            return nDataLen;
        }
    }
}
