/*
 * Converts between stored numeric values and display text for electrical and time units, and turns
 * enum codes into labels. Enum codes for operators, condition actions, step types and unit names
 * map to symbols or localized strings. For values, UnitValueToShow sends time units to
 * UnitValueToShow_Time; every other unit is scaled by the rate and format pattern from
 * UnitToShowRate. ShowValueToUnit_Time does the reverse for time text, always producing
 * microseconds, and dates in both directions count from 1900-01-01 00:00:00. ChangeToString and
 * ChangeToValue first remap unit codes below 17 through BTS_vcUnit before formatting or parsing,
 * while the UInt64MicroSeconds helpers count from 1970 with a fixed 8-hour shift.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PridaLix
{
    partial class Misc
    {
        /// <summary>
        /// Builds a limit label. Only the two rate unit types contribute a localized name; every
        /// other unit type starts from an empty string, so only a limit suffix, or nothing, comes
        /// back.
        /// </summary>
        public static string EnumCurrModeHighLowToStr(EnumUnitType eUnitType, byte btHighLow)
        {
            string strRet = "";

            switch(eUnitType)
            {
                case EnumUnitType.eUnit_RateStatic:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RateStatic);
                    break;
                case EnumUnitType.eUnit_RateDynamic:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RateDynamic);
                    break;
                default:
                    break;
            }

            // A value of 1 appends the upper-limit suffix and 2 the lower-limit suffix; 0 and
            // every other value leave the text unchanged.
            if(1 == btHighLow)
            {
                strRet += "上限";
            }
            else if(2 == btHighLow)
            {
                strRet += "下限";
            }

            return strRet;
        }

        /// <summary>
        /// Maps a comparison operator to its symbol. Codes outside the six named operators get the
        /// localized invalid-operator text plus the code in hex.
        /// </summary>
        public static string EnumCndStepOpToStr(EnumCndStep_Operator eCndStepOp)
        {
            string strRet;

            switch (eCndStepOp)
            {
                case EnumCndStep_Operator.CMP_EQUEL:
                    strRet = "=";
                    break;

                case EnumCndStep_Operator.CMP_NOT_EQUEL:
                    strRet = "!=";
                    break;

                case EnumCndStep_Operator.CMP_LARGE:
                    strRet = ">";
                    break;

                case EnumCndStep_Operator.CMP_LARGE_EQUEL:
                    strRet = ">=";
                    break;

                case EnumCndStep_Operator.CMP_LESS:
                    strRet = "<";
                    break;

                case EnumCndStep_Operator.CMP_LESS_EQUEL:
                    strRet = "<=";
                    break;

                default:
                    // The byte cast keeps only the low 8 bits of the code, so the suffix is always
                    // two hex digits, e.g. 31 gives "(0x1F)".
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_InvldOpera) + String.Format("(0x{0:X2})", (byte)eCndStepOp);
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Maps a condition action to localized text. Named actions are matched first. Any other
        /// value from 1 to 255 is read as a line number, e.g. 12 gives "12" followed by the
        /// localized line suffix. Zero, negatives and values above 255 give the invalid-number
        /// text.
        /// </summary>
        public static string EnumCndStepJumpTypeToStr(TagCondActType eCndStepJumpType)
        {
            string strRet;

            switch (eCndStepJumpType)
            {
                case TagCondActType.ENUM_COND_ACT_SUSPEND:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Hang);
                    break;

                case TagCondActType.ENUM_COND_ACT_NEXT_STEP:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_NextStep);
                    break;

                case TagCondActType.ENUM_COND_ACT_STOP:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Stop);
                    break;

                case TagCondActType.ENUM_COND_ACT_PROTECT:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Pro);
                    break;

                case TagCondActType.ENUM_COND_ACT_COMPLETE:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Finished);
                    break;

                case TagCondActType.ENUM_COND_ACT_JUMP:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Jump);
                    break;

                case TagCondActType.ENUM_COND_ACT_GET_CAP:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_GetCap);
                    break;

                case TagCondActType.ENUM_COND_ACT_AND:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_And);
                    break;

                default:
                    // The int test rejects 0 and negative values, and the uint test caps the range
                    // at 255. A rejected value is printed with X4, which is a minimum width, so
                    // large or negative codes show more than four hex digits.
                    if (((int)eCndStepJumpType >= 1) && ((uint)eCndStepJumpType <= 255u))
                    {
                        strRet = ((int)eCndStepJumpType).ToString() + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Line);
                    }
                    else
                    {
                        strRet = multLangMng.GetLangStr(EnumLangID.Include_StepDF_InvldNum) + String.Format("(0x{0:X4})", (uint)eCndStepJumpType);
                    }
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Wraps a unit name in parentheses. Codes 0 to 16 index the BTS_vcstrUnit table and all
        /// others go through EnumUnitTypeToUnitStr.
        /// </summary>
        public static string UnitStrWithTag(EnumUnitType eUnitType)
        {
            string strRet = "(";

            // The uint cast turns any negative code into a large number, so it goes to the else
            // branch instead of indexing the table with a negative index.
            if ((uint)eUnitType < 17u)
            {
                strRet += BTS_vcstrUnit[(int)eUnitType];
            }
            else
            {
                strRet += EnumUnitTypeToUnitStr(eUnitType);
            }

            strRet += ")";

            return strRet;
        }
        
        /// <summary>
        /// Unlike UnitStrWithTag, this never consults the table: codes below 17 are named by
        /// EnumUnitTypeToUnitStr as well.
        /// </summary>
        public static string UnitStrWithTagOnlyForStopcond(EnumUnitType eUnitType)
        {
            return "(" + EnumUnitTypeToUnitStr(eUnitType) + ")";
        }


        /// <summary>
        /// Returns the multiplier from a stored value to its displayed value, plus a custom numeric
        /// format pattern. The rates show the stored bases: current in mA, power in mW, capacity in
        /// mAs, energy in mWs, voltage in V, temperature in °C and resistance in mΩ. It returns
        /// false for any unit not listed, including every time unit.
        /// </summary>
        public static bool UnitToShowRate(EnumUnitType eUnitType, ref double dRate, ref string strDecimal)
        {
            bool bRet = true;

            //deafult
            dRate = 1.0;
            // These defaults reach the caller even when false is returned, so a failed lookup
            // still yields rate 1 and an empty pattern.
            strDecimal = "";

            switch (eUnitType)
            {
                case EnumUnitType.eUnit_Curr:
                case EnumUnitType.eUnit_Curr_mA:
                    dRate = 1.0;
                    strDecimal = "0.00";
                    break;
                case EnumUnitType.eUnit_RateStatic:
                case EnumUnitType.eUnit_RateDynamic:
                    dRate = 1.0;
                    strDecimal = "0.0000";
                    break;
                case EnumUnitType.eUnit_RSOC:
                case EnumUnitType.eUnit_ASOC:
                case EnumUnitType.eUnit_Fading:
                    dRate = 1.0;
                    strDecimal = "0.00";
                    break;
                case EnumUnitType.eUnit_Curr_A:
                    // Stored mA to A: 1500 mA times 0.001 gives 1.5 A.
                    dRate = 0.001;
                    strDecimal = "0.00000";
                    break;
                case EnumUnitType.eUnit_Curr_uA:
                    // Stored mA to µA: 0.25 mA times 1000 gives 250 µA.
                    dRate = 1000;
                    strDecimal = "0.000";
                    break;

                case EnumUnitType.eUnit_Power:
                case EnumUnitType.eUnit_Power_mW:
                    dRate = 1.0;
                    strDecimal = "0.00";
                    break;
                case EnumUnitType.eUnit_Power_W:
                    dRate = 0.001;
                    strDecimal = "0.00000";
                    break;

                case EnumUnitType.eUnit_Cap:
                case EnumUnitType.eUnit_Cap_mAS:
                    dRate = 1.0;
                    strDecimal = "0.00";
                    break;
                case EnumUnitType.eUnit_Cap_mAh:
                    // Stored mAs to mAh: 7200 mAs divided by 3600 gives 2 mAh, shown as
                    // "2.000000".
                    dRate = 1.0 / 3600;
                    strDecimal = "0.000000";
                    break;
                case EnumUnitType.eUnit_Cap_Ah:
                    // Stored mAs to Ah: 3,600,000 mAs divided by 3600 and then by 1000 gives 1 Ah.
                    dRate = 1.0 / 3600/1000;
                    strDecimal = "0.000000";
                    break;
                case EnumUnitType.eUnit_Eng:
                case EnumUnitType.eUnit_Eng_mWS:
                    dRate = 1.0;
                    strDecimal = "0.00";
                    break;
                case EnumUnitType.eUnit_Eng_mWh:
                    // Stored mWs to mWh works the same way as capacity: 3600 mWs gives 1 mWh.
                    dRate = 1.0 / 3600;
                    strDecimal = "0.00000";
                    break;
                case EnumUnitType.eUnit_Eng_Wh:
                    dRate = 1.0 / 3600 / 1000;
                    strDecimal = "0.000000";
                    break;

                case EnumUnitType.eUnit_Volt:
                case EnumUnitType.eUnit_CellVolt:
                case EnumUnitType.eUnit_Volt_V:
                    dRate = 1.0;
                    strDecimal = "0.00000";
                    break;
                case EnumUnitType.eUnit_Volt_mV:
                    // Voltage is stored in volts, so 3.7 V times 1000 shows as "3700.00" mV.
                    dRate = 1000;
                    strDecimal = "0.00";
                    break;

                case EnumUnitType.eUnit_Tempture:
                case EnumUnitType.eUnit_Tempture_C:
                    dRate = 1.0;
                    strDecimal = "0.0";
                    break;
                case EnumUnitType.eUnit_Tempture_F:
                    // The factor alone; UnitValueToShow and ShowValueToUnit add the offset of 32.
                    dRate = 1.8;
                    strDecimal = "0.0";
                    break;

                case EnumUnitType.eUnit_IR:
                case EnumUnitType.eUnit_IR_mOHM:
                    dRate = 1.0;
                    strDecimal = "0.00";
                    break;
                case EnumUnitType.eUnit_IR_OHM:
                    // Stored mΩ to Ω: 12.5 mΩ times 0.001 gives 0.0125 Ω.
                    dRate = 0.001;
                    strDecimal = "0.00000";
                    break;

                // An empty pattern makes UnitValueToShow print a truncated integer instead of a
                // formatted decimal.
                case EnumUnitType.eUnit_Max:
                    dRate = 1.0;
                    strDecimal = "";
                    break;
                case EnumUnitType.eUnit_None:
                    dRate = 1.0;
                    strDecimal = "";
                    break;
                case EnumUnitType.eUnit_OtherVar:
                    dRate = 1.0;
                    strDecimal = "0.00000";
                    break;
                default:

                    // Unlisted units, the time units among them, end here. UnitValueToShow then
                    // returns an empty string for them, unless it has already sent them to
                    // UnitValueToShow_Time.
                    bRet = false;
                    break;
            }


            return bRet;
        }

        /// <summary>
        /// 单位字符串转化为 单位类型
        /// </summary>
        /// <param name="strUnitType"></param>
        /// <returns></returns>
        public static EnumUnitType UnitStrToEnumUnitType(string strUnitType)
        {
            //start_time
            if ("" == strUnitType) { return EnumUnitType.eUnit_Max; }

            //time
            else if ("μs" == strUnitType) { return EnumUnitType.eUnit_Time_MicrS; }
            else if ("ms" == strUnitType) { return EnumUnitType.eUnit_Time_MillS; }
            else if ("s" == strUnitType) { return EnumUnitType.eUnit_Time_S; }
            else if ("M:S" == strUnitType) { return EnumUnitType.eUnit_Time_MS; }
            else if ("H:M:S" == strUnitType) { return EnumUnitType.eUnit_Time_HMS; }
            else if ("H:M:S.mS" == strUnitType) { return EnumUnitType.eUnit_Time_HMSMillS; }
            else if ("H:M:S:mS:μs" == strUnitType) { return EnumUnitType.eUnit_Time_HMSMillSMicrS; }
            else if ("Y-M-D" == strUnitType) { return EnumUnitType.eUnit_Time_YMD; }
            else if ("Y-M-D H:M:S" == strUnitType) { return EnumUnitType.eUnit_Time_YMDHMS; }
            else if ("Y-M-D H:M:S:mS" == strUnitType) { return EnumUnitType.eUnit_Time_YMDHMSMillS; }
            else if ("Y-M-D H:M:S:mS:μs" == strUnitType) { return EnumUnitType.eUnit_Time_YMDHMSMillSMicrS; }

            //none
            else if ("None" == strUnitType) { return EnumUnitType.eUnit_None; }

            //volt
            else if ("V" == strUnitType) { return EnumUnitType.eUnit_Volt_V; }
            else if ("mV" == strUnitType) { return EnumUnitType.eUnit_Volt_mV; }

            //curr
            else if ("mA" == strUnitType) { return EnumUnitType.eUnit_Curr_mA; }
            else if ("A" == strUnitType) { return EnumUnitType.eUnit_Curr_A; }
            else if ("μA" == strUnitType) { return EnumUnitType.eUnit_Curr_uA; }

            //ir
            else if ("mΩ" == strUnitType) { return EnumUnitType.eUnit_IR_mOHM; }
            else if ("Ω" == strUnitType) { return EnumUnitType.eUnit_IR_OHM; }

            //cap
            else if ("mAS" == strUnitType) { return EnumUnitType.eUnit_Cap_mAS; }
            else if ("mAh" == strUnitType) { return EnumUnitType.eUnit_Cap_mAh; }
            else if ("Ah" == strUnitType) { return EnumUnitType.eUnit_Cap_Ah; }

            //Eng
            else if ("mWS" == strUnitType) { return EnumUnitType.eUnit_Eng_mWS; }
            else if ("mWh" == strUnitType) { return EnumUnitType.eUnit_Eng_mWh; }
            else if ("Wh" == strUnitType) { return EnumUnitType.eUnit_Eng_Wh; }

            //Power
            else if ("mW" == strUnitType) { return EnumUnitType.eUnit_Power_mW; }
            else if ("W" == strUnitType) { return EnumUnitType.eUnit_Power_W; }

            //tempture
            else if ("℃" == strUnitType) { return EnumUnitType.eUnit_Tempture_C; }
            else if ("℉" == strUnitType) { return EnumUnitType.eUnit_Tempture_F; }

            //else
            else
            {
                // Matching is exact and case-sensitive, so "v" or "MA" land here. Unknown text and
                // the empty string both give eUnit_Max, so a caller can't tell them apart from the
                // result.
                return EnumUnitType.eUnit_Max;
            }
        }


        /// <summary>
        /// 短字符串变为枚举值
        /// </summary>
        /// <param name="strStepType"></param>
        /// <returns></returns>
        public static EnumStepType ShortStrStepTypeToEnum(string strStepType)
        {
            // Each string must match an enum member name exactly, case included.
            if (strStepType == "stUndefined") { return EnumStepType.stUndefined; }
            else if (strStepType == "stChgCurr") { return EnumStepType.stChgCurr; }
            else if (strStepType == "stDChgCurr") { return EnumStepType.stDChgCurr; }
            else if (strStepType == "stChgVolt") { return EnumStepType.stChgVolt; }
            else if (strStepType == "stRest") { return EnumStepType.stRest; }
            else if (strStepType == "stCycle") { return EnumStepType.stCycle; }
            else if (strStepType == "stStop") { return EnumStepType.stStop; }
            else if (strStepType == "stChgCurrVolt") { return EnumStepType.stChgCurrVolt; }
            else if (strStepType == "stDChgPower") { return EnumStepType.stDChgPower; }
            else if (strStepType == "stChgPower") { return EnumStepType.stChgPower; }
            else if (strStepType == "stDChgRes") { return EnumStepType.stDChgRes; }
            else if (strStepType == "stChgRes") { return EnumStepType.stChgRes; }
            else if (strStepType == "stMeasureRes") { return EnumStepType.stMeasureRes; }
            else if (strStepType == "stPause") { return EnumStepType.stPause; }
            else if (strStepType == "stCycVolt") { return EnumStepType.stCycVolt; }
            else if (strStepType == "stLCCCCV") { return EnumStepType.stLCCCCV; }
            else if (strStepType == "stPulse") { return EnumStepType.stPulse; }
            else if (strStepType == "stSim") { return EnumStepType.stSim; }
            else if (strStepType == "stPCCCV") { return EnumStepType.stPCCCV; }
            else if (strStepType == "stDChgVolt") { return EnumStepType.stDChgVolt; }
            else if (strStepType == "stDChgCurrVolt") { return EnumStepType.stDChgCurrVolt; }
            else if (strStepType == "stChgPowerVolt") { return EnumStepType.stChgPowerVolt; }
            else if (strStepType == "stDChgPowerVolt") { return EnumStepType.stDChgPowerVolt; }
            else if (strStepType == "stConstom") { return EnumStepType.stConstom; }
            else if (strStepType == "stCondition") { return EnumStepType.stCondition; }
            else
            {
                // Unknown text gives the same result as "stUndefined" itself.
                return EnumStepType.stUndefined; //otherwise
            }
        }

        /// <summary>
        /// Cuts a numeric string after a given count of significant digits, truncating without
        /// rounding. Signs are skipped and leading zeros are not counted until the first non-zero
        /// digit. The cut only happens once the decimal point has been passed, so the integer part
        /// is never shortened. Example with 6: "123.456789" counts 1, 2 and 3, passes the point,
        /// reaches 6 at the digit '6' and becomes "123.456". With 6 and "1234567.89", the count is
        /// already 7 at the point, so the string is cut there to "1234567".
        /// </summary>
        public static void TrimFloatStrToSignificant(ulong nMaxSignificant, ref string strInOut)
        {
            // A limit of 0 means no trimming, and a string without a '.' passes through unchanged.
            if (0ul == nMaxSignificant) { return; }

            byte btSignificant = 0;
            bool bIsFloat = false;
            for (int i = 0; i < strInOut.Length; i++)
            {
                if ('.' == strInOut[i])
                {
                    bIsFloat = true;
                }
                else if (('-' == strInOut[i]) || ('+' == strInOut[i]))
                {
                    // Sign characters neither count as digits nor stop the scan.
                    ;
                }
                else
                {
                    if (bIsFloat)
                    {
                        if ('0' == strInOut[i])
                        {
                            // A zero before the first non-zero digit is a leading zero, e.g. the
                            // zeros in "0.00123", and is not counted. After a non-zero digit each
                            // zero counts.
                            if (btSignificant > 0)
                            {
                                btSignificant++;
                            }
                        }
                        else
                        {
                            btSignificant++;
                        }
                    }
                    else // int
                    {
                        if ('0' == strInOut[i])
                        {
                            if (btSignificant > 0)//int 123.00001→123 
                            {
                                btSignificant++;
                            }
                        }
                        else
                        {
                            btSignificant++;
                        }
                    }
                }

                // The limit is checked after each character. It only takes effect once a '.' has
                // been seen, because a cut inside the integer part would change the magnitude.
                if ((btSignificant >= nMaxSignificant) && bIsFloat)
                {

                    if ('.' == strInOut[i])
                    {
                        if (i > 0)
                        {
                            // Reaching the limit exactly at the point drops the point and the
                            // whole fraction.
                            strInOut = strInOut.Substring(0, i);
                        }
                        else { ; } //must keep ".33"
                    }
                    else
                    {
                        // The character that reached the limit is kept and everything after it is
                        // discarded.
                        strInOut = strInOut.Substring(0, i + 1);
                    }
                    return;
                }
            }

        }

        /// <summary>
        /// Formats a stored value for display. Time units go to UnitValueToShow_Time. Other units
        /// are multiplied by the rate from UnitToShowRate and formatted with its pattern. A unit
        /// that UnitToShowRate rejects gives an empty string.
        /// </summary>
        public static string UnitValueToShow(EnumUnitType eUnitType, double dValue)
        {
            string strRet = "";

            if ((EnumUnitType.eUnit_Time_MicrS == eUnitType)
                    || (EnumUnitType.eUnit_Time_MillS == eUnitType)
                    || (EnumUnitType.eUnit_Time_S == eUnitType)
                    || (EnumUnitType.eUnit_Time_MS == eUnitType)
                    || (EnumUnitType.eUnit_Time_HMS == eUnitType)
                    || (EnumUnitType.eUnit_Time_HMSMillS == eUnitType)
                    || (EnumUnitType.eUnit_Time_HMSMillSMicrS == eUnitType)
                    || (EnumUnitType.eUnit_Time_YMD == eUnitType)
                    || (EnumUnitType.eUnit_Time_YMDHMS == eUnitType)
                    || (EnumUnitType.eUnit_Time_YMDHMSMillS == eUnitType)
                    || (EnumUnitType.eUnit_Time_YMDHMSMillSMicrS == eUnitType))
            {
                strRet = UnitValueToShow_Time(eUnitType, dValue);
                return strRet;
            }


            double dUnitRate = 0;
            string strShowDecimal = "";
            if (false == UnitToShowRate(eUnitType, ref dUnitRate, ref strShowDecimal))
            {
                return strRet;
            }
            // The offset is pre-divided by the rate so the later multiply yields C * 1.8 + 32. For
            // 25 °C: (25 + 32 / 1.8) * 1.8 = 45 + 32 = 77, shown as "77.0".
            if (EnumUnitType.eUnit_Tempture_F == eUnitType)
            {
                // Fahrenheit takes an offset as well: F = C * 1.8 + 32.
                dValue += 32 / dUnitRate;
            }


            if ("" == strShowDecimal)
            {
                // With no pattern the scaled value is truncated toward zero, not rounded, so 12.9
                // shows as "12" and -12.9 as "-12".
                strRet = ((long)(dValue * dUnitRate)).ToString();
            }
            else
            {
                // Zero returns "0.000" for every unit, whatever pattern the unit has.
                if (0 == dValue) { strRet = "0.000"; return strRet; }

                // Current units replace UnitToShowRate's pattern with a wider one and then trim
                // the result to 6 significant digits. For eUnit_Curr_A, 1500 mA becomes 1.5 and is
                // formatted as "1.500000000". The trim counts 1, 5 and four zeros and stops at the
                // sixth digit, giving "1.50000".
                if ((EnumUnitType.eUnit_Curr == eUnitType)
                    || (EnumUnitType.eUnit_Curr_A == eUnitType)
                    || (EnumUnitType.eUnit_Curr_mA == eUnitType)
                    || (EnumUnitType.eUnit_Curr_uA == eUnitType))
                {
                    if ((EnumUnitType.eUnit_Curr == eUnitType)
                    || (EnumUnitType.eUnit_Curr_mA == eUnitType))
                    { strShowDecimal = "0.000000"; }
                    else if (EnumUnitType.eUnit_Curr_A == eUnitType)
                    { strShowDecimal = "0.000000000"; }
                    else if (EnumUnitType.eUnit_Curr_uA == eUnitType)
                    { strShowDecimal = "0.000"; }
                    else { strShowDecimal = "0.000000"; }

                    // ToString with a custom pattern rounds to the pattern's decimals before the
                    // trim truncates further. For eUnit_Curr_mA, 1234.56789 gives "1234.567890"
                    // and is then cut to "1234.56".
                    strRet = (dValue * dUnitRate).ToString(strShowDecimal);
                    TrimFloatStrToSignificant(6, ref strRet);
                }
                else
                {
                    // Wraps the pattern into a composite format item such as "{0:0.00}". For
                    // eUnit_Volt_mV, 3.7 V becomes 3700 and is shown as "3700.00".
                    strRet = string.Format(string.Format("{{0:{0}}}", strShowDecimal), dValue * dUnitRate);
                }
            }


            return strRet;
        }


        /// <summary>
        /// Parses time text for a time unit into microseconds and reports success. A wrong
        /// separator count returns false with dValue left at 0. Unparseable number fields let the
        /// exceptions from Double.Parse or UInt64.Parse propagate. Date formats are measured from
        /// 1900-01-01 00:00:00, and date conversion errors are rethrown as a plain Exception whose
        /// message starts with "Invalid date format".
        /// </summary>
        public static bool ShowValueToUnit_Time(EnumUnitType eUnitType, string strValue, ref double dValue)
        {
            bool bRet = false;
            ulong uYear = 0xFFFFFFFF;
            ulong uMonth = 0xFFFFFFFF;
            ulong uDay = 0xFFFFFFFF;
            ulong uSecond = 0xFFFFFFFF;
            ulong uMinute = 0xFFFFFFFF;
            ulong uHour = 0xFFFFFFFF;
            ulong uMilliSecond = 0xFFFFFFFF;
            ulong uMicroSecond = 0xFFFFFFFF;
            int nFindPos;

            dValue = 0;

            // A new DateTimeFormatInfo is culture-independent. The Y-M-D H:M:S branches hand it to
            // Convert.ToDateTime.
            DateTimeFormatInfo dataFormatMD = new DateTimeFormatInfo();

            // This is the reference point for every Y-M-D unit. UnitValueToShow_Time adds seconds
            // to the same 1900-01-01 start when formatting, so the two stay symmetric.
            System.DateTime DtTmToStart = Convert.ToDateTime("1900-01-01 00:00:00");

            switch (eUnitType)
            {
                ///////////////////////时间单位/////////////////////

                case EnumUnitType.eUnit_Time_MicrS:
                    dValue = System.Double.Parse(strValue); //double.Parse
                    // Negative numbers parse without error but are reported as failures; dValue
                    // still holds the parsed value.
                    if (dValue >= 0) { bRet = true; }
                    break;

                case EnumUnitType.eUnit_Time_MillS:
                    dValue = System.Double.Parse(strValue);
                    // 1.5 ms becomes 1500 µs.
                    dValue = dValue * 1000; //ms to us
                    if (dValue >= 0) { bRet = true; }
                    break;

                case EnumUnitType.eUnit_Time_S:
                    dValue = System.Double.Parse(strValue);
                    dValue = dValue * 1000000; //s to us
                    if (dValue >= 0) { bRet = true; }
                    break;

                case EnumUnitType.eUnit_Time_MS:
                    // Needs exactly one colon. "02:30" gives (30 + 2 * 60) * 1,000,000 =
                    // 150,000,000 µs. Minutes are not limited to 59.
                    if (System.Text.RegularExpressions.Regex.Matches(strValue, ":").Count == 1)
                    {
                        nFindPos = strValue.IndexOf(":");
                        uMinute = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        uSecond = System.UInt64.Parse(strValue.Substring(nFindPos + 1));

                        dValue = (uSecond + uMinute * 60) * 1000000.0;
                        bRet = true;
                    }
                    break;

                case EnumUnitType.eUnit_Time_HMS:
                    // "01:02:03" gives (3 + 120 + 3600) * 1,000,000 = 3,723,000,000 µs.
                    if (System.Text.RegularExpressions.Regex.Matches(strValue, ":").Count == 2)
                    {
                        nFindPos = strValue.IndexOf(":");
                        uHour = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        strValue = strValue.Remove(0, nFindPos + 1);
                        nFindPos = strValue.IndexOf(":");
                        uMinute = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        uSecond = System.UInt64.Parse(strValue.Substring(nFindPos + 1));
                        dValue = (uSecond + uMinute * 60 + uHour * 3600.0) * 1000000.0;
                        bRet = true;
                    }
                    break;

                case EnumUnitType.eUnit_Time_HMSMillS:
                    // Needs two colons and one or two dots. The text after the last dot is taken
                    // as a whole-millisecond count, so ".250" adds 250 ms but ".5" adds only 5 ms.
                    // With two dots the seconds field keeps the other dot and is parsed as a
                    // double. "01:02:03.250" gives 3,723,000,000 + 250 * 1000 = 3,723,250,000 µs.
                    if ((System.Text.RegularExpressions.Regex.Matches(strValue, ":").Count == 2)
                        && ((System.Text.RegularExpressions.Regex.Matches(strValue, @"\.").Count >= 1) && (System.Text.RegularExpressions.Regex.Matches(strValue, @"\.").Count <= 2)))
                    {
                        nFindPos = strValue.LastIndexOf(".");
                        uMilliSecond = System.UInt64.Parse(strValue.Substring(nFindPos + 1));

                        strValue = strValue.Substring(0, nFindPos);

                        nFindPos = strValue.IndexOf(":");
                        uHour = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        strValue = strValue.Remove(0, nFindPos + 1);
                        nFindPos = strValue.IndexOf(":");
                        uMinute = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        double dSecond = System.Double.Parse(strValue.Substring(nFindPos + 1));
                        dValue = (dSecond + uMinute * 60 + uHour * 3600.0) * 1000000.0 + uMilliSecond * 1000.0;
                        bRet = true;
                    }
                    break;

                case EnumUnitType.eUnit_Time_HMSMillSMicrS:
                    // Needs four colons, read left to right as hour, minute, second, millisecond
                    // and microsecond. "00:00:01:002:003" gives 1,000,000 + 2000 + 3 = 1,002,003
                    // µs.
                    if (System.Text.RegularExpressions.Regex.Matches(strValue, ":").Count == 4)
                    {
                        nFindPos = strValue.IndexOf(":");
                        uHour = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        strValue = strValue.Remove(0, nFindPos + 1);
                        nFindPos = strValue.IndexOf(":");
                        uMinute = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        strValue = strValue.Remove(0, nFindPos + 1);
                        nFindPos = strValue.IndexOf(":");
                        uSecond = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        strValue = strValue.Remove(0, nFindPos + 1);
                        nFindPos = strValue.IndexOf(":");
                        uMilliSecond = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        uMicroSecond = System.UInt64.Parse(strValue.Substring(nFindPos + 1));
                        dValue = (uSecond + uMinute * 60 + uHour * 3600.0) * 1000000.0 + uMilliSecond * 1000.0 + uMicroSecond;
                        bRet = true;
                    }
                    break;

                case EnumUnitType.eUnit_Time_YMD:
                    // Needs two dashes. A year before 1900 or a month of 0 returns false without
                    // throwing. An out-of-range month or day makes the DateTime constructor throw,
                    // and that is rethrown.
                    if (System.Text.RegularExpressions.Regex.Matches(strValue, "-").Count == 2)
                    {
                        nFindPos = strValue.IndexOf("-");
                        uYear = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        strValue = strValue.Remove(0, nFindPos + 1);

                        nFindPos = strValue.IndexOf("-");
                        uMonth = System.UInt64.Parse(strValue.Substring(0, nFindPos));
                        uDay = System.UInt64.Parse(strValue.Substring(nFindPos + 1));

                        if ((uYear >= 1900) && (uMonth >= 1))
                        {
                            try
                            {
                                System.DateTime DtTmToCurrent = new System.DateTime(((int)uYear), (int)uMonth, (int)uDay);
                                System.TimeSpan dtTimeSpan = DtTmToCurrent - DtTmToStart;
                                // A tick is 100 ns, so dividing by 10 gives microseconds.
                                // "1900-01-02" is 864,000,000,000 ticks, which is 86,400,000,000
                                // µs.
                                dValue = (double)dtTimeSpan.Ticks / 10;
                                bRet = true;
                            }
                            catch (System.Exception ex1)
                            {
                                throw new System.Exception("Invalid date format " + ex1.Message);
                            }
                        }
                    }
                    break;

                case EnumUnitType.eUnit_Time_YMDHMS:
                    // Needs exactly one space, two dashes before it and two colons after it. The
                    // whole string is then parsed by Convert.ToDateTime.
                    if (System.Text.RegularExpressions.Regex.Matches(strValue, " ").Count == 1)
                    {
                        string datepart = strValue.Substring(0, strValue.IndexOf(" "));
                        string timepart = strValue.Substring(strValue.IndexOf(" ") + 1);

                        if ((System.Text.RegularExpressions.Regex.Matches(datepart, "-").Count == 2) && (System.Text.RegularExpressions.Regex.Matches(timepart, ":").Count == 2))
                        {
                            try
                            {
                                dataFormatMD.ShortDatePattern = "YYYY-MM-DD HH:mm:ss";
                                System.DateTime DtTmToCurrent = System.Convert.ToDateTime(strValue, dataFormatMD);
                                System.TimeSpan dtTimeSpan = DtTmToCurrent - DtTmToStart;
                                dValue = (double)dtTimeSpan.Ticks / (double)10;
                                bRet = true;
                            }
                            catch (System.Exception ex2)
                            {
                                throw new System.Exception("Invalid date format " + ex2.Message);
                            }
                        }

                    }
                    break;

                case EnumUnitType.eUnit_Time_YMDHMSMillS:
                    if (System.Text.RegularExpressions.Regex.Matches(strValue, " ").Count == 1)
                    {
                        string datepart = strValue.Substring(0, strValue.IndexOf(" "));
                        string timepart = strValue.Substring(strValue.IndexOf(" ") + 1);

                        if ((System.Text.RegularExpressions.Regex.Matches(datepart, "-").Count == 2) && (System.Text.RegularExpressions.Regex.Matches(timepart, ":").Count == 3))
                        {
                            // The millisecond field after the last colon is parsed and removed
                            // first, so the remainder has the date-time shape. "1900-01-01
                            // 00:00:01:500" gives 1,000,000 + 500 * 1000 = 1,500,000 µs.
                            nFindPos = strValue.LastIndexOf(":");
                            uMilliSecond = System.UInt64.Parse(strValue.Substring(nFindPos + 1));
                            strValue = strValue.Remove(nFindPos);

                            try
                            {
                                dataFormatMD.ShortDatePattern = "YYYY-MM-DD HH:mm:ss";
                                System.DateTime DtTmToCurrent = System.Convert.ToDateTime(strValue, dataFormatMD);
                                System.TimeSpan dtTimeSpan = DtTmToCurrent - DtTmToStart;
                                dValue = (double)dtTimeSpan.Ticks / (double)10 + (double)uMilliSecond * 1000;
                                bRet = true;
                            }
                            catch (System.Exception ex3)
                            {
                                throw new System.Exception("Invalid date format " + ex3.Message);
                            }
                        }

                    }
                    break;

                case EnumUnitType.eUnit_Time_YMDHMSMillSMicrS:
                    if (System.Text.RegularExpressions.Regex.Matches(strValue, " ").Count == 1)
                    {
                        string datepart = strValue.Substring(0, strValue.IndexOf(" "));
                        string timepart = strValue.Substring(strValue.IndexOf(" ") + 1);

                        if ((System.Text.RegularExpressions.Regex.Matches(datepart, "-").Count == 2) && (System.Text.RegularExpressions.Regex.Matches(timepart, ":").Count == 4))
                        {
                            // Microseconds are peeled off the end first and milliseconds second.
                            // The order matters because each LastIndexOf finds the colon left of
                            // the field just removed.
                            nFindPos = strValue.LastIndexOf(":");
                            uMicroSecond = System.UInt64.Parse(strValue.Substring(nFindPos + 1));
                            strValue = strValue.Remove(nFindPos);

                            nFindPos = strValue.LastIndexOf(":");
                            uMilliSecond = System.UInt64.Parse(strValue.Substring(nFindPos + 1));
                            strValue = strValue.Remove(nFindPos);

                            try
                            {
                                dataFormatMD.ShortDatePattern = "YYYY-MM-DD HH:mm:ss";
                                System.DateTime DtTmToCurrent = System.Convert.ToDateTime(strValue, dataFormatMD);
                                System.TimeSpan dtTimeSpan = DtTmToCurrent - DtTmToStart;
                                dValue = (double)dtTimeSpan.Ticks / 10 + (double)uMilliSecond * 1000 + (double)uMicroSecond;
                                bRet = true;
                            }
                            catch (System.Exception ex4)
                            {
                                throw new System.Exception("Invalid date format " + ex4.Message);
                            }
                        }

                    }

                    break;

            }

            // Non-time unit types match no case and return false.
            return bRet;
        }

        /// <summary>
        /// Formats a microsecond count as text for a time unit, mirroring ShowValueToUnit_Time. A
        /// negative value gives an empty string. uAllSecond starts as the whole-microsecond count,
        /// with the fraction dropped by the cast, and is divided down in steps to get the fields.
        /// Plain µs, ms and s units skip this splitting and print a truncated integer.
        /// </summary>
        public static string UnitValueToShow_Time(EnumUnitType eUnitType, double dValue)
        {
            string strRet = "";
            bool bSucc = true;

            ulong uAllSecond = (ulong)dValue / 1;
            uint uYear = 0;
            long lMonth = 0;
            long lDay = 0;
            ulong uHour = 0;
            ulong uMinute = 0;
            ulong uSecond = 0;
            uint uMilliSecond = 0;
            uint uMicroSecond = 0;

            if (dValue < 0)
            {
                return strRet;
            }


            //ymd
            if ((EnumUnitType.eUnit_Time_MicrS != eUnitType) && (EnumUnitType.eUnit_Time_MillS != eUnitType)
                    && (EnumUnitType.eUnit_Time_S != eUnitType))
            {


                if (EnumUnitType.eUnit_Time_MS == eUnitType)
                {
                    // Minutes are not wrapped at 60, so 3,723,000,000 µs shows as "62:03".
                    uAllSecond = uAllSecond / 1000 / 1000;
                    uSecond = uAllSecond % 60;
                    uMinute = uAllSecond / 60;
                }
                else if (EnumUnitType.eUnit_Time_HMS == eUnitType)
                {
                    // Hours are not wrapped at 24, so 90,000,000,000 µs, which is 90,000 s, shows
                    // as "25:00:00".
                    uAllSecond = uAllSecond / 1000 / 1000;
                    uSecond = uAllSecond % 60;
                    uAllSecond = uAllSecond / 60;
                    uMinute = uAllSecond % 60;
                    uHour = uAllSecond / 60;
                }
                else if (EnumUnitType.eUnit_Time_HMSMillS == eUnitType)
                {
                    // The first division by 1000 drops the microseconds. 3,723,250,000 µs gives
                    // 250 ms and 3723 s, shown as "01:02:03.250", which parses back to the same
                    // value.
                    uAllSecond = uAllSecond / 1000;
                    uMilliSecond = (uint)(uAllSecond % 1000);
                    uAllSecond = uAllSecond / 1000;
                    uSecond = uAllSecond % 60;
                    uAllSecond = uAllSecond / 60;
                    uMinute = uAllSecond % 60;
                    uHour = uAllSecond / 60;
                }
                else if (EnumUnitType.eUnit_Time_HMSMillSMicrS == eUnitType)
                {
                    // Each remainder of 1000 is taken before the next division: 1,002,003 µs gives
                    // 3 µs, 2 ms and 1 s.
                    uMicroSecond = (uint)(uAllSecond % 1000);
                    uAllSecond = uAllSecond / 1000;
                    uMilliSecond = (uint)(uAllSecond % 1000);
                    uAllSecond = uAllSecond / 1000;
                    uSecond = uAllSecond % 60;
                    uAllSecond = uAllSecond / 60;
                    uMinute = uAllSecond % 60;
                    uHour = uAllSecond / 60;
                }
                else if ((EnumUnitType.eUnit_Time_YMD == eUnitType) || (EnumUnitType.eUnit_Time_YMDHMS == eUnitType)
                         || (EnumUnitType.eUnit_Time_YMDHMSMillS == eUnitType) || (EnumUnitType.eUnit_Time_YMDHMSMillSMicrS == eUnitType))
                {
                    // For the Y-M-D formats the millisecond and microsecond parts are split off,
                    // and the whole seconds are counted from 1900-01-01 00:00:00.
                    uMicroSecond = (uint)(uAllSecond % 1000);
                    uAllSecond = uAllSecond / 1000;
                    uMilliSecond = (uint)(uAllSecond % 1000);
                    uAllSecond = uAllSecond / 1000;
                    // The whole seconds are added to the 1900 start. 86,400,000,000 µs gives
                    // 86,400 s, which is 1900-01-02 00:00:00.
                    System.DateTime dtShow = new System.DateTime(1900, 1, 1, 0, 0, 0).AddSeconds(uAllSecond);
                    uYear = (uint)dtShow.Year;
                    lMonth = dtShow.Month;
                    lDay = dtShow.Day;
                    uHour = (ulong)dtShow.Hour;
                    uMinute = (ulong)dtShow.Minute;
                    uSecond = (ulong)dtShow.Second;
                }
                else
                {
                    bSucc = false;
                }
            }


            string strTmp = "";
            switch (eUnitType)
            {
                ///////////////////////时间单位/////////////////////

                case EnumUnitType.eUnit_Time_MicrS:
                    strTmp = ((long)dValue).ToString();
                    strRet = TrimFloatStr(ref strTmp);
                    break;

                case EnumUnitType.eUnit_Time_MillS:
                    // Integer division truncates, so 1999 µs shows as "1" in ms. Sub-unit detail
                    // is lost on display.
                    strTmp = (((long)dValue / 1000)).ToString();
                    strRet = TrimFloatStr(ref strTmp);
                    break;

                case EnumUnitType.eUnit_Time_S:
                    // 1,999,999 µs shows as "1" in seconds.
                    strTmp = (((long)dValue / 1000000)).ToString();
                    strRet = TrimFloatStr(ref strTmp);
                    break;

                case EnumUnitType.eUnit_Time_MS:
                    // d2 pads to at least two digits and prints larger counts in full, e.g. 62
                    // minutes as "62".
                    strRet = string.Format("{0:d2}:{1:d2}", uMinute, uSecond);
                    break;

                case EnumUnitType.eUnit_Time_HMS:
                    strRet = string.Format("{0:d2}:{1:d2}:{2:d2}", uHour, uMinute, uSecond);
                    break;

                case EnumUnitType.eUnit_Time_HMSMillS:
                    // The millisecond part is separated by '.' here, the separator
                    // ShowValueToUnit_Time expects for this unit.
                    if (bSucc) { strRet = string.Format("{0:d2}:{1:d2}:{2:d2}.{3:d3}", uHour, uMinute, uSecond, uMilliSecond); }
                    break;

                case EnumUnitType.eUnit_Time_HMSMillSMicrS:
                    if (bSucc) { strRet = string.Format("{0:d2}:{1:d2}:{2:d2}:{3:d3}:{4:d3}", uHour, uMinute, uSecond, uMilliSecond, uMicroSecond); }
                    break;

                case EnumUnitType.eUnit_Time_YMD:
                    if (bSucc) { strRet = string.Format("{0:d4}-{1:d2}-{2:d2}", uYear, lMonth, lDay); }
                    break;

                case EnumUnitType.eUnit_Time_YMDHMS:
                    if (bSucc) { strRet = string.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}", uYear, lMonth, lDay, uHour, uMinute, uSecond); }
                    break;

                case EnumUnitType.eUnit_Time_YMDHMSMillS:
                    // Unlike the H:M:S.mS unit, milliseconds follow a ':' here, matching the colon
                    // that ShowValueToUnit_Time strips for this unit.
                    if (bSucc) { strRet = string.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}:{6:d3}", uYear, lMonth, lDay, uHour, uMinute, uSecond, uMilliSecond); }
                    break;
                case EnumUnitType.eUnit_Time_YMDHMSMillSMicrS:
                    if (bSucc) { strRet = string.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}:{6:d3}:{7:d3}", uYear, lMonth, lDay, uHour, uMinute, uSecond, uMilliSecond, uMicroSecond); }
                    break;

                default:
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Formats a value for any unit code. Codes 0 to 16 are first remapped through BTS_vcUnit.
        /// Cycle end and cycle ID values print as plain numbers, and everything else goes straight
        /// to UnitValueToShow.
        /// </summary>
        public static string ChangeToString(double dValue, EnumUnitType eUnitType)
        {
            EnumUnitType eUnitTypeRet = eUnitType;

            if ((uint)eUnitType < 17u)
            {
                // The uint cast keeps negative codes out of the table index, as in UnitStrWithTag.
                eUnitTypeRet = BTS_vcUnit[(int)eUnitType];
                return Misc.UnitValueToShow(eUnitTypeRet, dValue);
            }

            if ((eUnitType == EnumUnitType.eUnit_CycleEnd) || (eUnitType == EnumUnitType.eUnit_CycleID))
            {
                return dValue.ToString();
            }

            return Misc.UnitValueToShow(eUnitTypeRet, dValue);
        }

        /// <summary>
        /// Parses display text back to a stored value, mirroring ChangeToString. Any failure
        /// returns 0, so a failed parse can't be told apart from a real zero.
        /// </summary>
        public static  double ChangeToValue(string strValue, EnumUnitType eUnitType)
        {
            double dRetValue = 0;

            EnumUnitType eUnitTypeRet = eUnitType;
            if ((uint)eUnitType < 17u)
            {
                eUnitTypeRet = BTS_vcUnit[(int)eUnitType];
                // When the remapped unit's parse reports failure, control falls through to the
                // final return 0.
                if (Misc.ShowValueToUnit(eUnitTypeRet, strValue, ref dRetValue))
                {
                    return dRetValue;
                }
            }
            else
            {
                if ((eUnitType == EnumUnitType.eUnit_CycleEnd) || (eUnitType == EnumUnitType.eUnit_CycleID))
                {
                    // Cycle values must pass IsNumber before conversion; otherwise 0 is returned.
                    if (IsNumber(strValue))
                    {
                        dRetValue = Convert.ToDouble(strValue);
                        return dRetValue;
                    }
                }
                else
                {
                    if (Misc.ShowValueToUnit(eUnitTypeRet, strValue, ref dRetValue))
                    {
                        return dRetValue;
                    }
                }
            }


            return 0;
        }

        /// <summary>
        /// 转为字符串(日期格式)
        /// </summary>
        /// <param name="u64MicroSeconds"></param>
        /// <returns></returns>
        public static string UInt64MicroSecondsToStrDate(ulong u64MicroSeconds)
        {
            if (u64MicroSeconds <= 0)
            {
                return "0000-00-00";
            }

            string strAllDT = UInt64MicroSecondsToStrTime(u64MicroSeconds);

            // Takes the first ten characters, the length of "0000-00-00". Math.Min keeps shorter
            // text whole instead of throwing.
            return strAllDT.Substring(0, System.Math.Min(strAllDT.Length, "0000-00-00".Length));

        }

        /// <summary>
        /// 转为字符串(宏观日期格式)
        /// </summary>
        /// <param name="u64MicroSeconds"></param>
        /// <returns></returns>
        public static string UInt64MicroSecondsToStrMacorDate(ulong u64MicroSeconds)
        {
            // Formats a microsecond count as yyyyMMdd. This counts from 1970-01-01 with a fixed
            // 8-hour shift, not from the 1900 start used by the time units above.
            if (u64MicroSeconds <= 0)
            {
                return "00000000";
            }

            // The ulong division runs before the conversion to double, so fractional seconds are
            // dropped.
            double uncodedate = (u64MicroSeconds / 1000000);
            System.DateTime dt1 = new System.DateTime(1970, 1, 1, 0, 0, 0);
            dt1 = dt1.AddSeconds(uncodedate);
            // The shift can move the date: 57,600,000,000 µs is 16:00 on 1970-01-01, and adding 8
            // hours gives "19700102".
            dt1 = dt1.AddHours(8);

            return string.Format("{0:d4}{1:d2}{2:d2}", dt1.Year, dt1.Month, dt1.Day);
        }

        /// <summary>
        /// 转为字符串(宏观时间格式)
        /// </summary>
        /// <param name="u64MicroSeconds"></param>
        /// <returns></returns>
        public static string UInt64MicroSecondsToStrMacorTime(ulong u64MicroSeconds)
        {

            // Formats the time of day as HHmmss, with the same 1970 start and 8-hour shift as
            // UInt64MicroSecondsToStrMacorDate. Zero returns "000000".
            if (u64MicroSeconds <= 0)
            {
                return "000000";
            }
            double uncodedate = (u64MicroSeconds / 1000000);
            System.DateTime dt1 = new System.DateTime(1970, 1, 1, 0, 0, 0);
            dt1 = dt1.AddSeconds(uncodedate);
            dt1 = dt1.AddHours(8);

            // 3,661,000,000 µs is 01:01:01, and the shift makes it "090101".
            return string.Format("{0:d2}{1:d2}{2:d2}", dt1.Hour, dt1.Minute, dt1.Second);
        }
      
    }
}
