/*
 * Translates between the numeric or enum identifiers of a formula language and the text shown or
 * typed for them, and checks raw strings against number formats. Auxiliary variable IDs become
 * English or Chinese display names, function and operator enums become keywords or symbols and
 * back, and each operator maps to its operand count. Each enum-to-text mapping and its reverse are
 * separate switch statements, so every keyword lives in two places that must match for a round
 * trip to return its start value. The regex helpers reject null or empty input and trim before
 * matching.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PridaLix
{
    partial class Misc
    {
        /// <summary>
        /// Public mutable static: an assignment from any caller changes the value every reader in
        /// the process sees.
        /// </summary>
        public static uint g_nCodePage = 936;

        /// <summary>
        /// Maps an auxiliary variable ID to an English display name, or returns an empty string
        /// when no pattern matches. Channel IDs come in triples per 1-based channel: base plus
        /// three times the index is the voltage and the next ID is the temperature. The third ID of
        /// each triple matches nothing and yields an empty string.
        /// </summary>
        public static string AuxVarNameToStr(uint dwAuxVarID)
        {
            // Stays empty unless one of the checks below assigns a name, so an empty result means
            // the ID is unknown.
            string strName = "";

            uint dwVarID = 0;
            // Linear scan of 256 channels with up to two comparisons each. An ID that is not a
            // channel ID makes it run to the end before the fixed IDs are tested.
            for (int ii = 0; ii < 256; ++ii )
            {
                // voltage
                dwVarID = (uint)(24117320 + ii * 3);
                // Example: 24117326 - 24117320 = 6 = 3*2, so ii is 2 and the name is AuxVolt_3.
                // The break ends the scan at the first hit.
                if (dwAuxVarID == dwVarID)
                {
                    strName = "AuxVolt_" + (ii + 1).ToString();
                    break;
                }

                // temperature
                dwVarID = (uint)(24117321 + ii * 3);
                // One above the voltage ID of the same channel: 24117327 gives ii 2 and AuxTemp_3.
                // With ii up to 255, the highest channel IDs are 24118085 (voltage) and 24118086
                // (temperature).
                if (dwAuxVarID == dwVarID)
                {
                    strName = "AuxTemp_" + (ii + 1).ToString();
                    break;
                }
            }

            // These fixed IDs all lie outside the channel range, so at most one branch can match.
            // None of them can overwrite a name the loop has already set, even though the chain
            // runs after every loop.
            if (dwAuxVarID == 24118091u)
            {
                strName = "AuxVoltMax";
            }
            else if (dwAuxVarID == 24118092u)
            {
                strName = "AuxVoltMin";
            }
            else if (dwAuxVarID == 24118093u)
            {
                strName = "AuxTempMax";
            }
            else if (dwAuxVarID == 24118094u)
            {
                strName = "AuxTempMin";
            }
            else if (dwAuxVarID == 20972359u)
            {
                // The four index IDs form a separate, lower block of consecutive values, 20972359
                // through 20972362, with no arithmetic pattern like the channels.
                strName = "MaxVoltIndex";
            }
            else if (dwAuxVarID == 20972360u)
            {
                strName = "MinVoltIndex";
            }
            else if (dwAuxVarID == 20972361u)
            {
                strName = "MaxTempIndex";
            }
            else if (dwAuxVarID == 20972362u)
            {
                strName = "MinTempIndex";
            }

            // An empty string, not an exception, is the signal for an unrecognised ID.
            return strName;
        }

        /// <summary>
        /// Chinese twin of AuxVarNameToStr. It uses the same ID arithmetic and the same fixed IDs
        /// and differs only in the returned text. A change to the numbering must be made in both
        /// methods, or the two name sets drift apart.
        /// </summary>
        public static string AuxVarNameToStrCN(uint dwAuxVarID)
        {
            string strName = "";

            uint dwVarID = 0;
            for (int ii = 0; ii < 256; ++ii)
            {
                // voltage
                dwVarID = (uint)(24117320 + ii * 3);
                if (dwAuxVarID == dwVarID)
                {
                    // Same 1-based channel suffix as the English version: 24117326 yields 辅助电压_3.
                    strName = "辅助电压_" + (ii + 1).ToString();
                    break;
                }

                // temperature
                dwVarID = (uint)(24117321 + ii * 3);
                if (dwAuxVarID == dwVarID)
                {
                    strName = "辅助温度_" + (ii + 1).ToString();
                    break;
                }
            }

            // Same fixed-ID chain as the English method, in the same order. Each branch returns
            // the Chinese counterpart of the English name.
            if (dwAuxVarID == 24118091u)
            {
                strName = "最大辅助电压";
            }
            else if (dwAuxVarID == 24118092u)
            {
                strName = "最小辅助电压";
            }
            else if (dwAuxVarID == 24118093u)
            {
                strName = "最大辅助温度";
            }
            else if (dwAuxVarID == 24118094u)
            {
                strName = "最小辅助温度";
            }
            else if (dwAuxVarID == 20972359u)
            {
                strName = "最大辅助电压通道号";
            }
            else if (dwAuxVarID == 20972360u)
            {
                strName = "最小辅助电压通道号";
            }
            else if (dwAuxVarID == 20972361u)
            {
                strName = "最大辅助温度通道号";
            }
            else if (dwAuxVarID == 20972362u)
            {
                strName = "最小辅助温度通道号";
            }

            return strName;
        }

        /// <summary>
        /// Units in a fixed order. Position matters because BTS_vcstrUnit holds the display text at
        /// the same index, so an entry must be added, removed or moved in both lists together.
        /// </summary>
        public static List<EnumUnitType> BTS_vcUnit = new List<EnumUnitType>()
        {
            EnumUnitType.eUnit_Max,
            EnumUnitType.eUnit_Volt_V,
            EnumUnitType.eUnit_Curr_mA,
            EnumUnitType.eUnit_Time_MicrS,
            EnumUnitType.eUnit_Tempture_C,
            EnumUnitType.eUnit_Cap_mAh,
            EnumUnitType.eUnit_Eng_mWh,
            EnumUnitType.eUnit_IR_mOHM,
            EnumUnitType.eUnit_Power_mW,
            EnumUnitType.eUnit_VoltC,
            EnumUnitType.eUnit_Pressure_Pa,
            EnumUnitType.eUnit_RateStatic,
            EnumUnitType.eUnit_RateDynamic,
            EnumUnitType.eUnit_CellVolt,
            EnumUnitType.eUnit_RSOC,
            EnumUnitType.eUnit_ASOC,
            EnumUnitType.eUnit_Fading
        };

        /// <summary>
        /// Built by applying EnumUnitTypeToUnitStr to the same sequence as BTS_vcUnit, so
        /// BTS_vcstrUnit[i] is the text of BTS_vcUnit[i]. The strings are computed once, when the
        /// static fields are initialised, not on each read.
        /// </summary>
        public static List<string> BTS_vcstrUnit = new List<string>()
        {
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Max),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Volt_V),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Curr_mA),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Time_MicrS),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Tempture_C),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Cap_mAh),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Eng_mWh),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_IR_mOHM),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Power_mW),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_VoltC),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Pressure_Pa),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_RateStatic),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_RateDynamic),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_CellVolt),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_RSOC),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_ASOC),
            EnumUnitTypeToUnitStr(EnumUnitType.eUnit_Fading)
        };

        /// <summary>
        /// Returns the keyword for a formula function as it is written in formula text. Every
        /// keyword is upper case except ptr, and a value with no case gives an empty string.
        /// StrToEnumConstomFun holds the reverse mapping, so a keyword changed here must be changed
        /// there too.
        /// </summary>
        public static string EnumConstomFunToStr(EnumConstomFun eFun)
        {
            string strFun = "";
            switch (eFun)
            {
                case EnumConstomFun.eFun_IF:
                    strFun = "IF";
                    break;
                case EnumConstomFun.eFun_Max:
                    strFun = "MAX";
                    break;
                case EnumConstomFun.eFun_Min:
                    strFun = "MIN";
                    break;
                case EnumConstomFun.eFun_Avg:
                    strFun = "AVG";
                    break;
                case EnumConstomFun.eFun_Abs:
                    strFun = "ABS";
                    break;
                // Lower case, and StrToEnumConstomFun matches case-sensitively, so only this exact
                // spelling parses back to eFun_Ptr.
                case EnumConstomFun.eFun_Ptr:
                    strFun = "ptr";
                    break;
                case EnumConstomFun.eFun_Ceil:
                    strFun = "CEIL";
                    break;
                case EnumConstomFun.eFun_Cos:
                    strFun = "COS";
                    break;
                case EnumConstomFun.eFun_Cotan:
                    strFun = "COTAN";
                    break;
                case EnumConstomFun.eFun_Exp:
                    strFun = "EXP";
                    break;
                case EnumConstomFun.eFun_Floor:
                    strFun = "FLOOR";
                    break;
                case EnumConstomFun.eFun_Frac:
                    strFun = "FRAC";
                    break;
                case EnumConstomFun.eFun_Ln:
                    strFun = "LN";
                    break;
                case EnumConstomFun.eFun_Log:
                    strFun = "LOG";
                    break;
                case EnumConstomFun.eFun_Notbw:
                    strFun = "NOTBW";
                    break;
                case EnumConstomFun.eFun_Random:
                    strFun = "RANDOM";
                    break;
                case EnumConstomFun.eFun_Rnd:
                    strFun = "RND";
                    break;
                case EnumConstomFun.eFun_Sin:
                    strFun = "SIN";
                    break;
                case EnumConstomFun.eFun_Sinh:
                    strFun = "SINH";
                    break;
                case EnumConstomFun.eFun_Sqr:
                    strFun = "SQR";
                    break;
                case EnumConstomFun.eFun_Sqrt:
                    strFun = "SQRT";
                    break;
                case EnumConstomFun.eFun_Tan:
                    strFun = "TAN";
                    break;
                case EnumConstomFun.eFun_Trunc:
                    strFun = "TRUNC";
                    break;
                case EnumConstomFun.eFun_Andbw:
                    strFun = "ANDBW";
                    break;
                case EnumConstomFun.eFun_Intpow:
                    strFun = "INTPOW";
                    break;
                case EnumConstomFun.eFun_Logn:
                    strFun = "LOGN";
                    break;
                case EnumConstomFun.eFun_Mod:
                    strFun = "MOD";
                    break;
                case EnumConstomFun.eFun_Orbw:
                    strFun = "ORBW";
                    break;
                case EnumConstomFun.eFun_Pow:
                    strFun = "POW";
                    break;
            }

            // eFun_Invalid and any other unlisted value give an empty string rather than an error.
            return strFun;
        }

        /// <summary>
        /// Returns an insertion template for a function: the keyword followed by empty brackets
        /// whose commas show the number of argument slots. For example, MAX(,) has two, ABS() one
        /// and IF(,,) three. Values with no case give an empty string.
        /// </summary>
        public static string EnumConstomFunToModeStr(EnumConstomFun eFun)
        {
            string strFun = "";
            switch (eFun)
            {
                case EnumConstomFun.eFun_IF:
                    strFun = "IF(,,)";
                    break;
                case EnumConstomFun.eFun_Max:
                    strFun = "MAX(,)";
                    break;
                case EnumConstomFun.eFun_Min:
                    strFun = "MIN(,)";
                    break;
                case EnumConstomFun.eFun_Avg:
                    // AVG gets a single slot, like the one-argument functions, while MAX and MIN
                    // get two.
                    strFun = "AVG()";
                    break;
                case EnumConstomFun.eFun_Abs:
                    strFun = "ABS()";
                    break;
                case EnumConstomFun.eFun_Ptr:
                    // The only template with square brackets instead of parentheses.
                    strFun = "ptr[]";
                    break;
                case EnumConstomFun.eFun_Ceil:
                    strFun = "CEIL()";
                    break;
                case EnumConstomFun.eFun_Cos:
                    strFun = "COS()";
                    break;
                case EnumConstomFun.eFun_Cotan:
                    strFun = "COTAN()";
                    break;
                case EnumConstomFun.eFun_Exp:
                    strFun = "EXP()";
                    break;
                case EnumConstomFun.eFun_Floor:
                    strFun = "FLOOR()";
                    break;
                case EnumConstomFun.eFun_Frac:
                    strFun = "FRAC()";
                    break;
                case EnumConstomFun.eFun_Ln:
                    strFun = "LN()";
                    break;
                case EnumConstomFun.eFun_Log:
                    strFun = "LOG()";
                    break;
                case EnumConstomFun.eFun_Notbw:
                    strFun = "NOTBW()";
                    break;
                case EnumConstomFun.eFun_Random:
                    strFun = "RANDOM()";
                    break;
                case EnumConstomFun.eFun_Rnd:
                    strFun = "RND()";
                    break;
                case EnumConstomFun.eFun_Sin:
                    strFun = "SIN()";
                    break;
                case EnumConstomFun.eFun_Sinh:
                    strFun = "SINH()";
                    break;
                case EnumConstomFun.eFun_Sqr:
                    strFun = "SQR()";
                    break;
                case EnumConstomFun.eFun_Sqrt:
                    strFun = "SQRT()";
                    break;
                case EnumConstomFun.eFun_Tan:
                    strFun = "TAN()";
                    break;
                case EnumConstomFun.eFun_Trunc:
                    strFun = "TRUNC()";
                    break;
                case EnumConstomFun.eFun_Andbw:
                    strFun = "ANDBW(,)";
                    break;
                case EnumConstomFun.eFun_Intpow:
                    strFun = "INTPOW(,)";
                    break;
                case EnumConstomFun.eFun_Logn:
                    strFun = "LOGN(,)";
                    break;
                case EnumConstomFun.eFun_Mod:
                    strFun = "MOD(,)";
                    break;
                case EnumConstomFun.eFun_Orbw:
                    strFun = "ORBW(,)";
                    break;
                case EnumConstomFun.eFun_Pow:
                    strFun = "POW(,)";
                    break;
            }

            return strFun;
        }

        /// <summary>
        /// Parses a function keyword back to its enum. C# string switches compare ordinally, so
        /// "max", "Ptr" or " MAX" with padding return eFun_Invalid. A null string matches no case
        /// and also returns eFun_Invalid.
        /// </summary>
        public static EnumConstomFun StrToEnumConstomFun(string strTxt)
        {
            EnumConstomFun eFun = EnumConstomFun.eFun_Invalid;
            switch (strTxt)
            {
                case "IF":
                    eFun = EnumConstomFun.eFun_IF;
                    break;
                case "MAX":
                    eFun = EnumConstomFun.eFun_Max;
                    break;
                case "MIN":
                    eFun = EnumConstomFun.eFun_Min;
                    break;
                case "AVG":
                    eFun = EnumConstomFun.eFun_Avg;
                    break;
                case "ABS":
                    eFun = EnumConstomFun.eFun_Abs;
                    break;
                // Must stay lower case to match the text EnumConstomFunToStr produces for
                // eFun_Ptr.
                case "ptr":
                    eFun = EnumConstomFun.eFun_Ptr;
                    break;
                case "CEIL":
                    eFun = EnumConstomFun.eFun_Ceil;
                    break;
                case "COS":
                    eFun = EnumConstomFun.eFun_Cos;
                    break;
                case "COTAN":
                    eFun = EnumConstomFun.eFun_Cotan;
                    break;
                case "EXP":
                    eFun = EnumConstomFun.eFun_Exp;
                    break;
                case "FLOOR":
                    eFun = EnumConstomFun.eFun_Floor;
                    break;
                case "FRAC":
                    eFun = EnumConstomFun.eFun_Frac;
                    break;
                case "LN":
                    eFun = EnumConstomFun.eFun_Ln;
                    break;
                case "LOG":
                    eFun = EnumConstomFun.eFun_Log;
                    break;
                case "NOTBW":
                    eFun = EnumConstomFun.eFun_Notbw;
                    break;
                case "RANDOM":
                    eFun = EnumConstomFun.eFun_Random;
                    break;
                case "RND":
                    eFun = EnumConstomFun.eFun_Rnd;
                    break;
                case "SIN":
                    eFun = EnumConstomFun.eFun_Sin;
                    break;
                case "SINH":
                    eFun = EnumConstomFun.eFun_Sinh;
                    break;
                case "SQR":
                    eFun = EnumConstomFun.eFun_Sqr;
                    break;
                case "SQRT":
                    eFun = EnumConstomFun.eFun_Sqrt;
                    break;
                case "TAN":
                    eFun = EnumConstomFun.eFun_Tan;
                    break;
                case "TRUNC":
                    eFun = EnumConstomFun.eFun_Trunc;
                    break;
                case "ANDBW":
                    eFun = EnumConstomFun.eFun_Andbw;
                    break;
                case "INTPOW":
                    eFun = EnumConstomFun.eFun_Intpow;
                    break;
                case "LOGN":
                    eFun = EnumConstomFun.eFun_Logn;
                    break;
                case "MOD":
                    eFun = EnumConstomFun.eFun_Mod;
                    break;
                case "ORBW":
                    eFun = EnumConstomFun.eFun_Orbw;
                    break;
                case "POW":
                    eFun = EnumConstomFun.eFun_Pow;
                    break;
            }

            // eFun_Invalid is the only failure signal, so callers need to test for it before using
            // the result.
            return eFun;
        }

        /// <summary>
        /// Returns the symbol text for an operator, or an empty string for eOP_Invalid or any
        /// unlisted value. Each symbol is the first spelling StrToEnumOperatorID accepts, so
        /// eOPID_Neq always renders as != even if it was parsed from &lt;&gt;.
        /// </summary>
        public static string EnumOperatorIDToStr(EnumOperatorID eOp)
        {
            string strOp = "";

            switch (eOp)
            {
                case EnumOperatorID.eOPID_Add:
                    strOp = "+";
                    break;
                case EnumOperatorID.eOPID_Sub:
                    strOp = "-";
                    break;
                case EnumOperatorID.eOPID_Ride:
                    strOp = "*";
                    break;
                case EnumOperatorID.eOPID_Divi:
                    strOp = "/";
                    break;
                case EnumOperatorID.eOPID_Eq:
                    // A single = has its own ID, eOPID_Eq, distinct from == (eOPID_EqEq).
                    strOp = "=";
                    break;
                case EnumOperatorID.eOPID_Gre:
                    strOp = ">";
                    break;
                case EnumOperatorID.eOPID_Less:
                    strOp = "<";
                    break;
                case EnumOperatorID.eOPID_EqEq:
                    strOp = "==";
                    break;
                case EnumOperatorID.eOPID_Gre_Eq:
                    strOp = ">=";
                    break;
                case EnumOperatorID.eOPID_Less_Eq:
                    strOp = "<=";
                    break;
                case EnumOperatorID.eOPID_Neq:
                    strOp = "!=";
                    break;
                case EnumOperatorID.eOPID_And:
                    strOp = "&&";
                    break;
                case EnumOperatorID.eOPID_Or:
                    strOp = "||";
                    break;
                case EnumOperatorID.eOPID_AndBw:
                    strOp = "&";
                    break;
                case EnumOperatorID.eOPID_OrBw:
                    strOp = "|";
                    break;
                case EnumOperatorID.eOPID_NotBw:
                    strOp = "!";
                    break;
                case EnumOperatorID.eOPID_XORBw:
                    strOp = "^";
                    break;
                case EnumOperatorID.eOPID_Mod:
                    strOp = "%";
                    break;
                // The empty string here is what callers see for an unknown operator, matching the
                // -1 from EnumOperatorIDToParamCount.
                default:
                    strOp = "";
                    break;
            }

            return strOp;
        }

        /// <summary>
        /// Returns how many operands an operator takes: 1 for eOPID_NotBw, 2 for every other listed
        /// operator, and -1 for any other value, which serves as an error marker. A new operator
        /// needs a case here as well as in both text mappings, or it reports -1.
        /// </summary>
        public static int EnumOperatorIDToParamCount(EnumOperatorID eOp)
        {
            int nCount = -1;

            switch (eOp)
            {
                case EnumOperatorID.eOPID_Add:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Sub:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Ride:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Divi:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Eq:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Gre:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Less:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_EqEq:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Gre_Eq:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Less_Eq:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Neq:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_And:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Or:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_AndBw:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_OrBw:
                    nCount = 2;
                    break;
                // The only operator with one operand in this table.
                case EnumOperatorID.eOPID_NotBw:
                    nCount = 1;
                    break;
                case EnumOperatorID.eOPID_XORBw:
                    nCount = 2;
                    break;
                case EnumOperatorID.eOPID_Mod:
                    nCount = 2;
                    break;
                // -1 cannot be a real operand count, so it is safe to test for as "unknown
                // operator".
                default:
                    nCount = -1;
                    break;
            }

            return nCount;
        }

        /// <summary>
        /// Parses one operator token by whole-string match, so the token must contain only the
        /// operator. "a+b", " +" and null all return eOP_Invalid. Two-character operators such as
        /// &gt;=, &amp;&amp; and || have their own cases, so passing &gt; and = as separate tokens
        /// yields two other IDs.
        /// </summary>
        public static EnumOperatorID StrToEnumOperatorID(string strTxt)
        {
            EnumOperatorID eOp = EnumOperatorID.eOP_Invalid;
            switch (strTxt)
            {
                case "+":
                    eOp = EnumOperatorID.eOPID_Add;
                    break;
                case "-":
                    eOp = EnumOperatorID.eOPID_Sub;
                    break;
                case "*":
                    eOp = EnumOperatorID.eOPID_Ride;
                    break;
                case "/":
                    eOp = EnumOperatorID.eOPID_Divi;
                    break;
                case "=":
                    eOp = EnumOperatorID.eOPID_Eq;
                    break;
                case ">":
                    eOp = EnumOperatorID.eOPID_Gre;
                    break;
                case "<":
                    eOp = EnumOperatorID.eOPID_Less;
                    break;
                case "==":
                    eOp = EnumOperatorID.eOPID_EqEq;
                    break;
                case ">=":
                    eOp = EnumOperatorID.eOPID_Gre_Eq;
                    break;
                case "<=":
                    eOp = EnumOperatorID.eOPID_Less_Eq;
                    break;
                case "!=":
                // Both != and <> parse to eOPID_Neq, making this the only operator with two
                // accepted spellings. Converting back with EnumOperatorIDToStr always gives !=.
                case "<>":
                    eOp = EnumOperatorID.eOPID_Neq;
                    break;
                case "&&":
                    eOp = EnumOperatorID.eOPID_And;
                    break;
                case "||":
                    eOp = EnumOperatorID.eOPID_Or;
                    break;
                // A lone & is eOPID_AndBw, while && is eOPID_And. The same pairing holds for | and
                // ||.
                case "&":
                    eOp = EnumOperatorID.eOPID_AndBw;
                    break;
                case "|":
                    eOp = EnumOperatorID.eOPID_OrBw;
                    break;
                // ! maps to eOPID_NotBw, which EnumOperatorIDToParamCount reports as taking one
                // operand.
                case "!":
                    eOp = EnumOperatorID.eOPID_NotBw;
                    break;
                case "^":
                    eOp = EnumOperatorID.eOPID_XORBw;
                    break;
                case "%":
                    eOp = EnumOperatorID.eOPID_Mod;
                    break;
            }

            return eOp;
        }

        /// <summary>
        /// True for unsigned decimal text: at least one digit, then an optional single point and
        /// optional further digits. "12", "12." and "12.5" match. ".5", "-3", "1,000" and "1e5" do
        /// not. Signed values need IsMinusNumber.
        /// </summary>
        public static bool IsNumber(string strNumber)
        {
            if (strNumber == null || strNumber.Length == 0)
            {
                return false;
            }

            // Trimming lets padded input such as " 3.5 " pass and turns whitespace-only input into
            // an empty string, which the pattern rejects. It also strips a trailing newline, which
            // $ would otherwise accept just before the end.
            strNumber = strNumber.Trim();
            // [0-9]+[0-9]* accepts the same strings as [0-9]+. The class limits matches to ASCII
            // digits.
            string patternInt = @"^[0-9]+[0-9]*[.]?[0-9]*$";

            return Regex.IsMatch(strNumber, patternInt);
        }

        /// <summary>
        /// Accepts an optional leading minus, one or more digits and, if a point is present, at
        /// least one digit after it. "-3", "7" and "-3.25" match, while "3.", "-.5" and "+3" do
        /// not. Unsigned numbers also pass because the minus is optional.
        /// </summary>
        public static bool IsMinusNumber(string strNumber)
        {
            if (strNumber == null || strNumber.Length == 0)
            {
                return false;
            }

            strNumber = strNumber.Trim();
            // Unlike IsNumber, a trailing point such as "12." fails here because (\.[0-9]+)
            // requires a digit after the point.
            string pattern = @"^\-?[0-9]+(\.[0-9]+)?$";

            return Regex.IsMatch(strNumber, pattern);
        }

        /// <summary>
        /// True only for one or more ASCII digits with no sign or point, leading zeros allowed:
        /// "007" matches, "-1" and "1.0" do not. Only the form is checked, so a long digit string
        /// passes even if it would overflow int when parsed.
        /// </summary>
        public static bool IsIntegerNum(string strNumber)
        {
            if (strNumber == null || strNumber.Length == 0)
            {
                return false;
            }

            strNumber = strNumber.Trim();
            string patternInt = @"^([0-9]{1,})$";

            return Regex.IsMatch(strNumber, patternInt);
        }

        /// <summary>
        /// True for exactly two hex digits in either case, such as "0A" or "ff". "A", "0x0A" and
        /// "ABC" fail.
        /// </summary>
        public static bool IsHexNum2Len(string strNumber)
        {
            if (strNumber == null || strNumber.Length == 0)
            {
                return false;
            }

            strNumber = strNumber.Trim();
            // Unlike the [0-9] classes above, \d in .NET also matches non-ASCII decimal digits
            // unless ECMAScript mode is set, and none is set here.
            string patternInt = @"^[\da-fA-F]{2}$";

            return Regex.IsMatch(strNumber, patternInt);
        }

        /// <summary>
        /// True for one or more hex digits with an optional 0x or 0X prefix. "1F", "0x1F" and plain
        /// decimal text like "10" all match. A bare "0x" fails because at least one hex digit must
        /// follow the prefix.
        /// </summary>
        public static bool IsHexNumNonLen(string strNumber)
        {
            if (strNumber == null || strNumber.Length == 0)
            {
                return false;
            }

            strNumber = strNumber.Trim();
            // No length limit is applied, so a matching string may hold a value too large for any
            // integer type. "0" alone matches as a digit with no prefix.
            string patternInt = @"^(0[xX])?[\da-fA-F]+$";

            return Regex.IsMatch(strNumber, patternInt);
        }
    }
}
