/*
 * Static helpers that render microsecond counts since 1970 as text with a fixed eight-hour shift,
 * turn displayed strings back into internal unit values, and tidy number and time text. Others map
 * device, channel-state, version and barcode enums to display names, several of them localized
 * through multLangMng.GetLangStr. Further helpers classify step types and step-parameter
 * positions, translate between the two comparison-operator enums in both directions, give byte
 * sizes for value types and restack a WinForms list editor. The methods keep no state of their
 * own. The only links between them are that the no-millisecond formatters cut down the output of
 * the full formatters, and the device-aware IsValidStepType applies the general one first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Forms;

namespace PridaLix
{
    partial class Misc
    {
        /// <summary>
        /// Gives the dash-formatted date and time to whole seconds. It takes the full string from
        /// UInt64MicroSecondsToStrTime and keeps its first 19 characters, the length of the zero
        /// pattern, which drops the trailing milliseconds and microseconds. Example: 1,500,123
        /// gives 1970-01-01 08:00:01:500:123, which is cut to 1970-01-01 08:00:01.
        /// </summary>
        public static string UInt64MicroSecondsToStrTimeNoMS(ulong u64MicroSeconds)
        {
            // A ulong can't be negative, so this branch is taken only for zero, which yields the
            // all-zero pattern instead of a real date. The same zero test opens each of the four
            // formatters.
            if (u64MicroSeconds <= 0)
            {
                return "0000-00-00 00:00:00";
            }

            string strTempVal = UInt64MicroSecondsToStrTime(u64MicroSeconds);

            // Math.Min keeps Substring inside the string. Because yyyy always writes four digits,
            // the full string is longer than 19 characters, so the cut lands right after the
            // seconds.
            return strTempVal.Substring(0, Math.Min(strTempVal.Length, "0000-00-00 00:00:00".Length));
        }

        /// <summary>
        /// Dot-separated counterpart of the method above, built on
        /// UInt64MicroSecondsToStrTimeForNew; e.g. 1,500,123 becomes 1970.01.01 08:00:01.
        /// </summary>
        public static string UInt64MicroSecondsToStrTimeNoMSForNew(ulong u64MicroSeconds)
        {
            if (u64MicroSeconds <= 0)
            {
                return "0000.00.00 00:00:00";
            }

            string strTempVal = UInt64MicroSecondsToStrTimeForNew(u64MicroSeconds);

            return strTempVal.Substring(0, Math.Min(strTempVal.Length, "0000.00.00 00:00:00".Length));
        }

        /// <summary>
        /// Formats a count of microseconds since 1970-01-01 00:00 as yyyy.MM.dd HH:mm:ss:fff:
        /// followed by three more digits. Here fff is milliseconds and the last group is the
        /// microseconds within that millisecond.
        /// </summary>
        public static string UInt64MicroSecondsToStrTimeForNew(ulong u64MicroSeconds)
        {
            if (u64MicroSeconds <= 0)
            {
                return "0000.00.00 00:00:00:000:000";
            }

            // The full microsecond count is added as ticks, so the sub-second part is kept.
            double u64Second = u64MicroSeconds / 1000000UL;
            DateTime dtTemp = new DateTime(1970, 1, 1, 0, 0, 0);
            // A DateTime tick is 100 ns, so each microsecond is 10 ticks.
            dtTemp = dtTemp.AddTicks((long)u64MicroSeconds * 10);
            // The shift is a constant eight hours added to the result, independent of the
            // machine's time zone setting and of daylight saving; the DateTime stays of
            // unspecified kind.
            dtTemp = dtTemp.AddHours(8);

            // fff only reaches milliseconds, so the microseconds are taken from the tick count.
            // Ticks / 10 is microseconds since year 1, and because the epoch and the eight-hour
            // shift are whole milliseconds, its last three digits equal u64MicroSeconds % 1000.
            // Example: 1,500,123 gives 1970.01.01 08:00:01:500:123.
            return dtTemp.ToString("yyyy.MM.dd HH:mm:ss:fff:") + String.Format("{0:000}", (dtTemp.Ticks / 10) % 1000);
        }

        /// <summary>
        /// Dash-separated twin of UInt64MicroSecondsToStrTimeForNew: same epoch, same sub-second
        /// handling and same fixed eight-hour shift.
        /// </summary>
        public static string UInt64MicroSecondsToStrTime(ulong u64MicroSeconds)
        {
            if (u64MicroSeconds <= 0)
            {
                return "0000-00-00 00:00:00:000:000";
            }

            double u64Second = u64MicroSeconds / 1000000UL;
            DateTime dtTemp = new DateTime(1970, 1, 1, 0, 0, 0);
            dtTemp = dtTemp.AddTicks((long)u64MicroSeconds * 10);
            dtTemp = dtTemp.AddHours(8);

            // Same two-part build as the dotted twin, with dashes between the date fields.
            // UInt64MicroSecondsToStrTimeNoMS relies on the date and time filling the first 19
            // characters of this string.
            return dtTemp.ToString("yyyy-MM-dd HH:mm:ss:fff:") + String.Format("{0:000}", (dtTemp.Ticks / 10) % 1000);
        }

        /// <summary>
        /// Parses a value shown in the display unit eUnitType and writes the internal value into
        /// dValue; the return value says whether the unit could be handled. In the non-time branch,
        /// dValue is left untouched when the rate lookup fails.
        /// </summary>
        public static bool ShowValueToUnit(EnumUnitType eUnitType, string strValue, ref double dValue)
        {
            bool bRet = true;

            // An empty string counts as success with 0.0 before the unit is looked at, so empty
            // input is never checked against the unit. A null string does not match here and goes
            // on to the unit branches.
            if ("" == strValue)
            {
                dValue = 0.0;
                return bRet;
            }

            // These eleven time-based units, from plain microseconds to full date-time with
            // microseconds, go through the time parser instead of a rate. Every other unit goes to
            // the rate branch, including eUnit_Time itself, which EnumStepPrmUnit returns but
            // which is not in this list.
            if (EnumUnitType.eUnit_Time_MicrS == eUnitType
                || EnumUnitType.eUnit_Time_MillS == eUnitType
                || EnumUnitType.eUnit_Time_S == eUnitType
                || EnumUnitType.eUnit_Time_MS == eUnitType
                || EnumUnitType.eUnit_Time_HMS == eUnitType
                || EnumUnitType.eUnit_Time_HMSMillS == eUnitType
                || EnumUnitType.eUnit_Time_HMSMillSMicrS == eUnitType
                || EnumUnitType.eUnit_Time_YMD == eUnitType
                || EnumUnitType.eUnit_Time_YMDHMS == eUnitType
                || EnumUnitType.eUnit_Time_YMDHMSMillS == eUnitType
                || EnumUnitType.eUnit_Time_YMDHMSMillSMicrS == eUnitType)
            {
                // ShowValueToUnit_Time does the parsing and fills dValue itself; its false result
                // becomes this method's result.
                if (!ShowValueToUnit_Time(eUnitType, strValue, ref dValue))
                {
                    bRet = false;
                }
            }
            else
            {
                double dRate = 0.0;
                string strDotNum = "0";
                // The parsed number is divided by the rate that UnitToShowRate returns for the
                // unit. If it finds no rate, the method returns false.
                if (UnitToShowRate(eUnitType, ref dRate, ref strDotNum))
                {
                    dValue = Convert.ToDouble(strValue) / dRate;
                    // For Fahrenheit the offset is removed after dividing, so the result is (F −
                    // 32) / dRate. With a rate of 1.8, an input of 212 gives 212/1.8 − 32/1.8 =
                    // 100.
                    if (EnumUnitType.eUnit_Tempture_F == eUnitType)
                    {
                        // C = (F - 32) / 1.8
                        dValue -= 32 / dRate;
                    }
                }
                else
                {
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Strips trailing zeros after the decimal point, and the point itself when nothing else
        /// follows it. The cleaned text is written back through the ref parameter and also
        /// returned. Text without a point, and the empty string, come back unchanged.
        /// </summary>
        public static string TrimFloatStr(ref string strValue)
        {
            if ("" == strValue)
            {
                return strValue;
            }

            // Only the first point is located, and the backward scan below never goes past it.
            int iPointPos = strValue.IndexOf(".", 0, strValue.Length);
            if (-1 == iPointPos)
            {
                return strValue;
            }

            int iPos = iPointPos;
            // Walks from the end toward the point. The first non-zero character sets the cut just
            // after it, and reaching the point first sets the cut at the point. Example: 12.3400
            // is cut after the 4, giving 12.34, while 5.000 is cut at the point, giving 5.
            for (int iTemp = strValue.Length - 1; iTemp >= iPointPos; iTemp--)
            {
                if ('.' == strValue[iTemp])
                {
                    iPos = iTemp;
                    break;
                }
                else if ('0' != strValue[iTemp])
                {
                    iPos = iTemp + 1;
                    break;
                }
            }

            // A cut at index 0 means the text was a point followed only by zeros, such as .000.
            // That would leave an empty string, so it becomes 0 instead.
            if (0 == iPos)
            {
                strValue = "0";
            }
            else
            {
                strValue = strValue.Substring(0, iPos);
            }

            return strValue;
        }

        /// <summary>
        /// Normalizes time text to hours:minutes:seconds.milliseconds and writes the result back
        /// into str. Fields are copied as typed, without padding or range checks, so 1:2:3 becomes
        /// 1:2:3.000 and 1:2:3.45 stays 1:2:3.45. Text with a character other than a digit, colon
        /// or point, with exactly one colon, or with two points after the second colon becomes
        /// 00:00:00.000.
        /// </summary>
        public static void CheckTimeStyle(ref string str)
        {
            string strVal = str;
            string strHour = "00";
            string strMin = "00";
            string strSec = "00";
            string strMs = "000";

            byte btColonNum = 0;
            byte btPointNum = 0;

            List<byte> ltPos = new List<byte>(0);

            // The scan notes where the separators sit: up to two colons, and after those up to two
            // points. Colons past the second and points before it are not recorded and stay inside
            // a field.
            for (byte btTempIndex = 0; btTempIndex != strVal.Length; btTempIndex++)
            {
                if (':' == strVal[btTempIndex] || '.' == strVal[btTempIndex] || (strVal[btTempIndex] >= '0' && strVal[btTempIndex] <= '9'))
                {
                    if (':' == strVal[btTempIndex] && btColonNum < 2)
                    {
                        ltPos.Add(btTempIndex);
                        btColonNum++;
                    }

                    if ('.' == strVal[btTempIndex] && btColonNum >= 2 && btPointNum <= 1)
                    {
                        ltPos.Add(btTempIndex);
                        btPointNum++;
                    }
                }
                else
                {
                    // Any other character stops the scan and forces the colon count to 1, a value
                    // neither branch below handles, so the defaults give 00:00:00.000. Text with
                    // exactly one colon ends the same way.
                    btColonNum = 1;
                    break;
                }
            }

            // With no colon, the whole text becomes the seconds field: 45 gives 00:00:45.000, and
            // an empty string gives 00:00:.000.
            if (0 == btColonNum)
            {
                strHour = "00";
                strMin = "00";
                strSec = strVal;
                strMs = "000";
            }
            else if (2 == btColonNum)
            {
                // Two colons give two recorded positions, or three when a point follows. A second
                // point makes four, which matches neither case, so 1:2:3.4.5 falls back to
                // 00:00:00.000.
                int iPosNum = ltPos.Count;
                string strTemp = "";

                // Each field is the text between two recorded separators, and an empty field takes
                // its default. Example: :5:.7 records positions 0, 2 and 3 and gives 00:5:00.7.
                if (3 == iPosNum)
                {
                    // 00:00:00.000
                    strTemp = strVal.Substring(0, (int)ltPos[0]);
                    strHour = strTemp.Length > 0 ? strTemp : "00";
                    strTemp = strVal.Substring(ltPos[0] + 1, ltPos[1] - ltPos[0] - 1);
                    strMin = strTemp.Length > 0 ? strTemp : "00";
                    strTemp = strVal.Substring(ltPos[1] + 1, ltPos[2] - ltPos[1] - 1);
                    strSec = strTemp.Length > 0 ? strTemp : "00";
                    strTemp = strVal.Substring(ltPos[2] + 1);
                    strMs = strTemp.Length > 0 ? strTemp : "000";
                }
                else if (2 == iPosNum)
                {
                    // 00:00:00
                    strTemp = strVal.Substring(0, (int)ltPos[0]);
                    strHour = strTemp.Length > 0 ? strTemp : "00";
                    strTemp = strVal.Substring(ltPos[0] + 1, ltPos[1] - ltPos[0] - 1);
                    strMin = strTemp.Length > 0 ? strTemp : "00";
                    // Everything after the second colon is the seconds, a later colon included:
                    // 1:2:3:4 gives 1:2:3:4.000.
                    strTemp = strVal.Substring(ltPos[1] + 1);
                    strSec = strTemp.Length > 0 ? strTemp : "00";
                    strMs = "000";
                }
            }

            str = strHour + ":" + strMin + ":" + strSec + "." + strMs;
        }
        /// <summary>
        /// Convert Dev Type to String.
        /// </summary>
        /// <param name="btDevType">@see EnumDevTypeDef</param>
        public static string EnumDevTypeToStr(byte btDevType)
        {
            string strRet = "";

            // Each case label is an enum member cast to byte, so every listed member must fit in a
            // byte and have a distinct value, or the switch fails to compile. eDevTypeInvalid gets
            // a plain Invld, while unlisted codes get their hex value.
            switch (btDevType)
            {
                case (byte)eMIDDLETYPE.eDevTypeBgs:
                    strRet = "BGS";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts:
                    strRet = "BTS";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts8:
                    strRet = "BTS8";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts67:
                    strRet = "BTS67";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts612:
                    strRet = "BTS612";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts613:
                    strRet = "BTS613";
                    break; 
                case (byte)eMIDDLETYPE.eDevTypeBts70:
                    strRet = "BTS70";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts71:
                    strRet = "BTS71";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts72:
                    strRet = "BTS72";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts73:
                    strRet = "BTS73";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts74:
                    strRet = "BTS74";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts75:
                    strRet = "BTS75";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts76:
                    strRet = "BTS76";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeInvalid:
                    strRet = "Invld";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts9:
                    strRet = "BTS9";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts6:
                    strRet = "BTS6";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeAux5:
                    strRet = "AUX5";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeBts3:
                    strRet = "BTS3";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeCali5:
                    strRet = "CALI5";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeSmbus:
                    strRet = "SMBUS";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeDcir:
                    strRet = "DCIR";
                    break;
                case (byte)eMIDDLETYPE.eDevTypeSplitTank:
                    strRet = "SplitTank";
                    break;
                default:
                    // A code without a case is shown with its hex value, e.g. 0x1F gives
                    // Invld(0x1F).
                    strRet = string.Format("Invld(0x{0:X2})", btDevType);
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Returns the localized name of a channel state from multLangMng.GetLangStr. An unknown
        /// state gets the localized invalid-state text followed by its code in hex; a code of 0x20,
        /// for example, gets that text plus (0x20).
        /// </summary>
        public static string EnumChlStateToStr(EnumChlState eChlState)
        {
            string strRet = "";

            // Codes above 15 are rejected before the switch. Codes from 0 to 15 without a case
            // reach the default, which produces the same invalid-state text, so both paths look
            // alike to the user.
            if ((byte)eChlState > 15)
            {
                strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_InvalidState)
                    + string.Format("(0x{0:X2})", (byte)eChlState);
                return strRet;
            }

            switch (eChlState)
            {
                case EnumChlState.eChlStat_Free:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_Free);
                    break;
                case EnumChlState.eChlStat_Complete:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_Complete);
                    break;
                case EnumChlState.eChlStat_Inprocess:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_Inprocess);
                    break;
                case EnumChlState.eChlStat_UserStop:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_UserStop);
                    break;
                case EnumChlState.eChlStat_Proct:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_Proct);
                    break;
                case EnumChlState.eChlStat_Pause:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_Pause);
                    break;
                case EnumChlState.eChlStat_Suspend:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_Suspend);
                    break;
                case EnumChlState.eChlStat_Forbit:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_Forbit);
                    break;
                default:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_ChlState_InvalidState)
                        + string.Format("(0x{0:X2})", (byte)eChlState);
                    break;
            }

            return strRet;
        }

        public static string EnumVerSWJToStr(EnumVerSWJ eVerSWJ)
        {
            string strRet;
            switch (eVerSWJ)
            {
                case EnumVerSWJ.eVerSWJ_9_0_1:
                    strRet = "9.0.1";
                    break;
                case EnumVerSWJ.eVerSWJ_9_0_2:
                    strRet = "9.0.2";
                    break;
                case EnumVerSWJ.eVerSWJ_9_0_3:
                    strRet = "9.0.3";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_3:
                    strRet = "9.1.3";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_3_1:
                    strRet = "9.1.3.1";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_3_2:
                    strRet = "9.1.3.2";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_3_3:
                    strRet = "9.1.3.3";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_4_1:
                    strRet = "9.1.4.1";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_4_2:
                    strRet = "9.1.4.2";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_4_3:
                    strRet = "9.1.4.3";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_4_4:
                    strRet = "9.1.4.4";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_4_5:
                    strRet = "9.1.4.5";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_5_1:
                    strRet = "9.1.5.1";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_5_2:
                    strRet = "9.1.5.2";
                    break;
                case EnumVerSWJ.eVerSWJ_9_1_5_3:
                    strRet = "9.1.5.3";
                    break;
                default:
                    strRet = EnumVerSWJ.eVerSWJ_9_1_5_7 == eVerSWJ ? "9.1.5.7"
                        : string.Format("Invalid SWJ Version(0x{0:X4})", (UInt16)eVerSWJ);
                    break;
            }

            if (EnumVerSWJ.eVerSWJ_9_1_5_7 == eVerSWJ)
            {
                strRet += "(Current)";
            }

            return strRet;
        }

        public static string FloatToStr(double dData)
        {
            return dData.ToString();
        }

        public static string IntToStr(int iData)
        {
            return iData.ToString();
        }

        public static string UintToStr(uint uiData)
        {
            return uiData.ToString();
        }


        /// <summary>
        /// Charge step types, including stCycVolt, stLCCCCV and stChgPowerVolt. A type in neither
        /// this set nor IsDChgStep's, such as stPause, makes both methods return false.
        /// </summary>
        public static bool IsChgStep(EnumStepType eStepType)
        {
            switch (eStepType)
            {
                case EnumStepType.stChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stChgPower:
                case EnumStepType.stChgRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stChgPowerVolt:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Discharge step types. Besides the discharge modes, this set counts stMeasureRes, stPulse
        /// and stSim as discharge. No type is listed both here and in IsChgStep.
        /// </summary>
        public static bool IsDChgStep(EnumStepType eStepType)
        {
            switch (eStepType)
            {
                case EnumStepType.stDChgCurr:
                case EnumStepType.stDChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stDChgPowerVolt:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Writes each byte as two upper-case hex digits with no separator, e.g. {0x0A, 0xFF} gives
        /// 0AFF. A null array, like an empty one, gives an empty string.
        /// </summary>
        public static string byteArrayToHexString(byte[] bytes)
        {
            string result = string.Empty;
            if (bytes != null)
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("X2"));
                }
                result = builder.ToString();
            }
            return result;
        }

        /// <summary>
        /// Convert the barcode-type Enum to string..
        /// </summary>
        /// <param name="eBarcode">@see EnumBarcode.</param>
        public static string EnumBarcodeToStr(EnumBarcode eBarcode)
        {
            string strRet;

            // Values 1 to 250 are auxiliary-channel barcodes and become the localized
            // auxiliary-channel label plus the number; 7, for example, gives the label followed by
            // _7. This test runs first, so a named member with a value in that range would never
            // reach the switch.
            if ((int)eBarcode >= 1 && (int)eBarcode <= 250)
            {
                strRet = multLangMng.GetLangStr(EnumLangID.Include_Barcode_AUXChl)
                    + string.Format("_{0}", (long)eBarcode);
                return strRet;
            }

            switch (eBarcode)
            {
                case EnumBarcode.eBarcode_MainChl:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_Barcode_MainChl);
                    break;
                case EnumBarcode.eBarcode_Batch:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_Barcode_Batch);
                    break;
                case EnumBarcode.eBarcode_Tray:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_Barcode_Tray);
                    break;
                // Any other value gets the localized invalid-type text and its code as four hex
                // digits.
                default:
                    strRet = multLangMng.GetLangStr(EnumLangID.Include_Barcode_InvalidType)
                        + string.Format("(0x{0:X4})", (UInt16)eBarcode);
                    break;
            }

            return strRet;
        }

        //没有通道类型 0 ，充放通道 1 ，辅助通道 2
        public static bool IsValidChlType(EnumChlType btChlType)
        {
            // Only regular and auxiliary temperature channels are valid; every other value,
            // whatever its number, returns false.
            switch (btChlType)
            {
                case EnumChlType.eChlType_RegularChl:
                case EnumChlType.eChlType_AuxTempChl:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives the unit category of a step-parameter position. Positions that hold counts, IDs,
        /// bitmaps, settings or names return eUnit_Max, and so does any position without a case. A
        /// new position therefore needs adding to one of the groups to get a real unit.
        /// </summary>
        public static EnumUnitType EnumStepPrmUnit(EnumStepPrmPos eStepPrmPos)
        {
            switch (eStepPrmPos)
            {
                case EnumStepPrmPos.ePos_CndCurr:
                case EnumStepPrmPos.ePos_CndStopCurr:
                case EnumStepPrmPos.ePos_PrtCurrUpper:
                case EnumStepPrmPos.ePos_PrtCurrLower:
                case EnumStepPrmPos.ePos_RcrCurrChange:
                case EnumStepPrmPos.ePos_AuxCndCurrUpper:
                case EnumStepPrmPos.ePos_AuxCndCurrLower:
                case EnumStepPrmPos.ePos_AuxPrtCurrUpper:
                case EnumStepPrmPos.ePos_AuxPrtCurrLower:
                case EnumStepPrmPos.ePos_AuxRcrCurrChange:
                case EnumStepPrmPos.ePos_Telletia_PrtCurrAbs:
                case EnumStepPrmPos.ePos_Telletia_PrtRestCurrLower:
                case EnumStepPrmPos.ePos_Telletia_PrtRestCurrUpper:
                    return EnumUnitType.eUnit_Curr;
                case EnumStepPrmPos.ePos_CndVolt:
                case EnumStepPrmPos.ePos_CndStopVolt:
                case EnumStepPrmPos.ePos_CndVoltChange:
                case EnumStepPrmPos.ePos_PrtVoltUpper:
                case EnumStepPrmPos.ePos_PrtVoltLower:
                case EnumStepPrmPos.ePos_PrtDetalVolt:
                case EnumStepPrmPos.ePos_RcrVoltChange:
                case EnumStepPrmPos.ePos_PlatVolt1:
                case EnumStepPrmPos.ePos_PlatVolt2:
                case EnumStepPrmPos.ePos_PlatVolt3:
                case EnumStepPrmPos.ePos_AuxCndVoltUpper:
                case EnumStepPrmPos.ePos_AuxCndVoltLower:
                case EnumStepPrmPos.ePos_AuxPrtVoltUpper:
                case EnumStepPrmPos.ePos_AuxPrtVoltLower:
                case EnumStepPrmPos.ePos_AuxRcrVoltChange:
                case EnumStepPrmPos.ePos_CndSingleVolt:
                case EnumStepPrmPos.ePos_AuxPrtDiffVolt:
                case EnumStepPrmPos.ePos_Telletia_PrtVoltUpper:
                case EnumStepPrmPos.ePos_Telletia_PrtVoltLower:
                case EnumStepPrmPos.ePos_Telletia_PrtVoltAbs:
                case EnumStepPrmPos.ePos_Telletia_VoltJumpValue:
                case EnumStepPrmPos.ePos_Telletia_POVoltUpper:
                case EnumStepPrmPos.ePos_Telletia_POVoltLower:
                case EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect:
                case EnumStepPrmPos.ePos_AuxCVVolt:
                case EnumStepPrmPos.ePos_PulseVoltLower:
                case EnumStepPrmPos.ePos_CellVoltUpper:
                case EnumStepPrmPos.ePos_CellVoltLower:
                    return EnumUnitType.eUnit_Volt;
                case EnumStepPrmPos.ePos_CndTempture:
                case EnumStepPrmPos.ePos_PrtTemptureUpper:
                case EnumStepPrmPos.ePos_PrtTemptureLower:
                case EnumStepPrmPos.ePos_RcrTemptureChange:
                case EnumStepPrmPos.ePos_AuxCndTemptureUpper:
                case EnumStepPrmPos.ePos_AuxCndTemptureLower:
                case EnumStepPrmPos.ePos_AuxPrtTemptureUpper:
                case EnumStepPrmPos.ePos_AuxPrtTemptureLower:
                case EnumStepPrmPos.ePos_AuxRcrTemptureChange:
                case EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper:
                case EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower:
                case EnumStepPrmPos.ePos_CellTmpUpper:
                case EnumStepPrmPos.ePos_CellTmpLower:
                    return EnumUnitType.eUnit_Tempture;
                // Time parameters return the generic eUnit_Time, not one of the specific time
                // units that ShowValueToUnit sends to its time parser.
                case EnumStepPrmPos.ePos_CndTime:
                case EnumStepPrmPos.ePos_PrtDelayTime:
                case EnumStepPrmPos.ePos_PrtDetalVoltTime:
                case EnumStepPrmPos.ePos_RcrTimeInterval:
                case EnumStepPrmPos.ePos_AuxRcrTimeInterval:
                case EnumStepPrmPos.ePos_AuxCndTime:
                case EnumStepPrmPos.ePos_AuxPrtDelayTime:
                case EnumStepPrmPos.ePos_Telletia_CCTime:
                    return EnumUnitType.eUnit_Time;
                case EnumStepPrmPos.ePos_CndPower:
                    return EnumUnitType.eUnit_Power;
                case EnumStepPrmPos.ePos_CndCap:
                case EnumStepPrmPos.ePos_PrtCapUpper:
                case EnumStepPrmPos.ePos_Telletia_CapMult:
                    return EnumUnitType.eUnit_Cap;
                // Only this condition position gets eUnit_IR; ePos_RcrResistanceChange is in the
                // eUnit_Max group below.
                case EnumStepPrmPos.ePos_CndResistance:
                    return EnumUnitType.eUnit_IR;
                case EnumStepPrmPos.ePos_CndEng:
                    return EnumUnitType.eUnit_Eng;
                case EnumStepPrmPos.ePos_CndBgnStepID:
                case EnumStepPrmPos.ePos_CndLoopCount:
                case EnumStepPrmPos.ePos_CndJumpLine:
                case EnumStepPrmPos.ePos_CndReservedParam1:
                case EnumStepPrmPos.ePos_CndReservedParam2:
                case EnumStepPrmPos.ePos_BitmapInfo2:
                case EnumStepPrmPos.ePos_AuxChlMap:
                case EnumStepPrmPos.ePos_AuxChl:
                case EnumStepPrmPos.ePos_AuxCndBgnStepID:
                case EnumStepPrmPos.ePos_AuxCndCountLoop:
                case EnumStepPrmPos.ePos_IRDCScanTime:
                case EnumStepPrmPos.ePos_BitmapInfo3:
                case EnumStepPrmPos.ePos_Telletia_CVSpeedSetting1:
                case EnumStepPrmPos.ePos_Telletia_CVSpeedSetting2:
                case EnumStepPrmPos.ePos_Telletia_CVSpeedSetting3:
                case EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage:
                case EnumStepPrmPos.ePos_Telletia_PrtVoltBias1:
                case EnumStepPrmPos.ePos_Telletia_PrtVoltBias2:
                case EnumStepPrmPos.ePos_Telletia_PrtVoltBias3:
                case EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount:
                case EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage:
                case EnumStepPrmPos.ePos_Telletia_PrtCurrBias1:
                case EnumStepPrmPos.ePos_Telletia_PrtCurrBias2:
                case EnumStepPrmPos.ePos_Telletia_PrtCurrBias3:
                case EnumStepPrmPos.ePos_Telletia_CurrRiseErrorCount:
                case EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount:
                case EnumStepPrmPos.ePos_Telletia_DCVDescendSetting1:
                case EnumStepPrmPos.ePos_Telletia_DCVDescendSetting2:
                case EnumStepPrmPos.ePos_Telletia_DCVDescendSetting3:
                case EnumStepPrmPos.ePos_BitmapInfo4:
                case EnumStepPrmPos.ePos_DCRCnd:
                case EnumStepPrmPos.ePos_Aux_DCRCnd:
                case EnumStepPrmPos.ePos_StepRange:
                case EnumStepPrmPos.ePos_PulseStepArg:
                case EnumStepPrmPos.ePos_PulseType:
                case EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting1:
                case EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting2:
                case EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting3:
                case EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting1:
                case EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting2:
                case EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting3:
                case EnumStepPrmPos.ePos_RecordSetting1:
                case EnumStepPrmPos.ePos_RecordSetting2:
                case EnumStepPrmPos.ePos_RecordSetting3:
                case EnumStepPrmPos.ePos_PulsePrm:
                case EnumStepPrmPos.ePos_DCRPrm:
                case EnumStepPrmPos.ePos_CndLoopLayer:
                case EnumStepPrmPos.ePos_BitmapInfo5:
                case EnumStepPrmPos.ePos_RcrResistanceChange:
                case EnumStepPrmPos.ePos_StepCnd1:
                case EnumStepPrmPos.ePos_StepCnd2:
                case EnumStepPrmPos.ePos_StepCnd3:
                case EnumStepPrmPos.ePos_StepCnd4:
                case EnumStepPrmPos.ePos_StepCnd5:
                case EnumStepPrmPos.ePos_StepCnd6:
                case EnumStepPrmPos.ePos_StepCnd7:
                case EnumStepPrmPos.ePos_StepCnd8:
                case EnumStepPrmPos.ePos_StepCnd9:
                case EnumStepPrmPos.ePos_StepCnd10:
                case EnumStepPrmPos.ePos_StepCnd11:
                case EnumStepPrmPos.ePos_StepCnd12:
                case EnumStepPrmPos.ePos_StepCnd13:
                case EnumStepPrmPos.ePos_StepCnd14:
                case EnumStepPrmPos.ePos_StepCnd15:
                case EnumStepPrmPos.ePos_StepCnd16:
                case EnumStepPrmPos.ePos_ConstomVarValue:
                case EnumStepPrmPos.ePos_SIMFileName:
                case EnumStepPrmPos.ePos_BitmapInfo6:
                    return EnumUnitType.eUnit_Max;
                // The explicit group above and this default give the same result.
                default:
                    return EnumUnitType.eUnit_Max;
            }
        }

        /// <summary>
        /// A step type is valid when it lies between stChgCurr and stConstom by underlying value,
        /// both included, or is stCondition, but never when it is stUndefined. The range test
        /// depends on the numeric order of EnumStepType, so moving or inserting a member changes
        /// which types pass.
        /// </summary>
        public static bool IsValidStepType(EnumStepType eStepType)
        {
            if (eStepType != EnumStepType.stUndefined && (
                eStepType >= EnumStepType.stChgCurr && eStepType <= EnumStepType.stConstom
                || EnumStepType.stCondition == eStepType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds per-device limits on top of the general check. Each of the two device groups below
        /// refuses its own set of step types, and every device type not named here rejects all step
        /// types.
        /// </summary>
        public static bool IsValidStepType(eMIDDLETYPE btDevType, EnumStepType eStepType)
        {
            if (!IsValidStepType(eStepType))
            {
                return false;
            }
            // For Bts9, Bts3 and SplitTank devices, cycle-voltage, LCCCCV, simulation, PCCCV,
            // discharge-by-voltage and condition steps are refused. Every other type that passed
            // the general check is allowed.
            if (eMIDDLETYPE.eDevTypeBts9 == btDevType || eMIDDLETYPE.eDevTypeBts3 == btDevType || eMIDDLETYPE.eDevTypeSplitTank == btDevType)
            {
                switch (eStepType)
                {
                    case EnumStepType.stCycVolt:
                    case EnumStepType.stLCCCCV:
                    case EnumStepType.stSim:
                    case EnumStepType.stPCCCV:
                    case EnumStepType.stDChgVolt:
                    case EnumStepType.stCondition:
                        return false;
                    default:
                        return true;
                }
            }
            else if (eMIDDLETYPE.eDevTypeCanbus == btDevType || eMIDDLETYPE.eDevTypeSmbus == btDevType)
            {
                // For Canbus and Smbus devices a different set is refused: resistance measurement,
                // pause, cycle-voltage, LCCCCV, pulse and condition. stPCCCV, stSim and stDChgVolt
                // are allowed here but not for the first group. stCondition is refused in both
                // groups, so this overload never returns true for it.
                switch (eStepType)
                {
                    case EnumStepType.stMeasureRes:
                    case EnumStepType.stPause:
                    case EnumStepType.stCycVolt:
                    case EnumStepType.stLCCCCV:
                    case EnumStepType.stPulse:
                    case EnumStepType.stCondition:
                        return false;
                    default:
                        return true;
                }
            }
            // All other device types, including ones that EnumDevTypeToStr names, fall through to
            // false.
            return false;
        }

        /// <summary>
        /// Maps a condition-step comparison operator to the system operator ID. Together with
        /// gGetCndStepOpt it round-trips the six comparisons; CMP_Invld and any value without a
        /// case give eOP_Invalid.
        /// </summary>
        public static EnumOperatorID gGetSysOptID(EnumCndStep_Operator eCndStepOpt)
        {
            EnumOperatorID eSysOptID = EnumOperatorID.eOP_Invalid;

            switch (eCndStepOpt)
            {
                case EnumCndStep_Operator.CMP_Invld:
                    eSysOptID = EnumOperatorID.eOP_Invalid;
                    break;
                case EnumCndStep_Operator.CMP_EQUEL:
                    eSysOptID = EnumOperatorID.eOPID_Eq;
                    break;
                case EnumCndStep_Operator.CMP_NOT_EQUEL:
                    eSysOptID = EnumOperatorID.eOPID_Neq;
                    break;
                case EnumCndStep_Operator.CMP_LARGE:
                    eSysOptID = EnumOperatorID.eOPID_Gre;
                    break;
                case EnumCndStep_Operator.CMP_LARGE_EQUEL:
                    eSysOptID = EnumOperatorID.eOPID_Gre_Eq;
                    break;
                case EnumCndStep_Operator.CMP_LESS:
                    eSysOptID = EnumOperatorID.eOPID_Less;
                    break;
                case EnumCndStep_Operator.CMP_LESS_EQUEL:
                    eSysOptID = EnumOperatorID.eOPID_Less_Eq;
                    break;
            }

            return eSysOptID;
        }


        /// <summary>
        /// Reverse of gGetSysOptID: each of the six comparison IDs maps back to its condition-step
        /// operator, and eOP_Invalid or any other value yields CMP_Invld.
        /// </summary>
        public static EnumCndStep_Operator gGetCndStepOpt(EnumOperatorID eCndStepOptId)
        {
            EnumCndStep_Operator eCndStepOpt = EnumCndStep_Operator.CMP_Invld;

            switch (eCndStepOptId)
            {
                case EnumOperatorID.eOPID_Eq:
                    eCndStepOpt = EnumCndStep_Operator.CMP_EQUEL;
                    break;
                case EnumOperatorID.eOPID_Neq:
                    eCndStepOpt = EnumCndStep_Operator.CMP_NOT_EQUEL;
                    break;
                case EnumOperatorID.eOPID_Gre:
                    eCndStepOpt = EnumCndStep_Operator.CMP_LARGE;
                    break;
                case EnumOperatorID.eOPID_Gre_Eq:
                    eCndStepOpt = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    break;
                case EnumOperatorID.eOPID_Less:
                    eCndStepOpt = EnumCndStep_Operator.CMP_LESS;
                    break;
                case EnumOperatorID.eOPID_Less_Eq:
                    eCndStepOpt = EnumCndStep_Operator.CMP_LESS_EQUEL;
                    break;
            }

            return eCndStepOpt;
        }

        /// <summary>
        /// Gives the size in bytes for a value type. The numeric types take 1, 2, 4 or 8 bytes,
        /// eValue_u32u32 takes 8 (two u32 widths), eValue_sRTC takes 7, and the sz types take 16,
        /// 32 or 64.
        /// </summary>
        public static int gGetVarSizeByValueType(TagValueType btType)
        {
            int iRet = 0;

            switch (btType)
            {
                case TagValueType.eValue_u8:
                    iRet = 1;
                    break;
                case TagValueType.eValue_s16:
                case TagValueType.eValue_u16:
                    iRet = 2;
                    break;
                case TagValueType.eValue_s32:
                case TagValueType.eValue_u32:
                    iRet = 4;
                    break;
                case TagValueType.eValue_u32u32:
                    iRet = 8;
                    break;
                case TagValueType.eValue_u64:
                    iRet = 8;
                    break;
                case TagValueType.eValue_float:
                    iRet = 4;
                    break;
                case TagValueType.eValue_double:
                    iRet = 8;
                    break;
                case TagValueType.eValue_sRTC:
                    iRet = 7;
                    break;
                case TagValueType.eValue_sz16:
                    iRet = 16;
                    break;
                case TagValueType.eValue_sz32:
                    iRet = 32;
                    break;
                case TagValueType.eValue_sz64:
                    iRet = 64;
                    break;
                // Zero marks a type without a listed size; it is never the size of a listed type.
                default :
                    iRet = 0;
                    break;
            }

            return iRet;
        }

        /// <summary>
        /// Brings an in-place editor, once shown, to the front of the list it edits. Under Mono a
        /// list draws its rows in a child window of its own, and Visible and BringToFront stack the
        /// list's other child controls below that window; adding a control to the list (here a
        /// placeholder, which Dispose removes again) stacks every shown child control above it.
        /// </summary>
        public static void BringToFrontOfList(Control ctrl)
        {
            // The placeholder exists only inside this block, and leaving the block disposes it.
            // ctrl.Parent must already be set, since the next line reads its Controls.
            using (Control placeholder = new Control())
            {
                // ctrl itself is not moved or changed; only the addition to its parent's Controls
                // triggers the restacking, so ctrl has to be visible before this call.
                ctrl.Parent.Controls.Add(placeholder);
            }
        }
    }
}
