/*
 * Validates and types binary operations in an expression. gGetOptID turns an operator symbol into
 * a numeric operation code, CheckOptParam rejects division and modulo operands it cannot accept,
 * and GetOptDstValType chooses the value type of the result. The two type-aware methods read each
 * operand's data type from bits 20 to 23 of its variable ID with the mask 15728640 (0xF00000).
 * They compare operation codes against the values gGetOptID produces, so a symbol is resolved
 * there first. CheckOptParam reports failure by returning false and writing a message into
 * strError.
 */
using System.Windows.Forms;

namespace PridaLix
{
    public class Operator
    {
        /// <summary>
        /// Loop bound for gGetOptID, fixed at 18 by the constructor, the number of symbols that
        /// method recognises.
        /// </summary>
        private uint nOptCounts;

        public Operator()
        {
            this.nOptCounts = 18u;
        }

        /// <summary>
        /// Only division (117440516, the code gGetOptID gives "/") and modulo (117440530, the code
        /// for "%") are checked, and every other code returns true. Both branches below apply the
        /// same divide-by-zero rule, a constant second operand whose value is 0. They differ only
        /// in how modulo tests the operand type codes.
        /// </summary>
        public bool CheckOptParam(uint dwOptID, EEPolish EEPolishResultSrc1, EEPolish EEPolishResultSrc2, ref string strError)
        {
            uint dwSrc1Type = EEPolishResultSrc1.m_dwVarID;
            uint dwSrc2Type = EEPolishResultSrc2.m_dwVarID;
            string strSrc1Name = new string(EEPolishResultSrc1.m_vcchName);
            string strSrc2Name = new string(EEPolishResultSrc2.m_vcchName);
            // Shifts the type field down: an ID of 0x00300005 gives (0x00300005 & 0xF00000) >> 20
            // = 3.
            dwSrc1Type = (dwSrc1Type & 15728640u) >> 20;
            dwSrc2Type = (dwSrc2Type & 15728640u) >> 20;
            if (dwSrc1Type == dwSrc2Type)
            {
                if (dwOptID == 117440516u)
                {
                    if (EEPolishResultSrc2.m_btType == EnumPoloshType.stConst && EEPolishResultSrc2.m_fValue == 0f)
                    {
                        strError = "Divisor is 0!";
                        return false;
                    }
                }
                else if (dwOptID == 117440530u)
                {
                    // Modulo requires a type code of 4 or less, and with equal types only the
                    // first operand's code needs testing.
                    if (dwSrc1Type > 4u || dwSrc1Type < 0u)
                    {
                        strError = "Mod Parameter datatype should be integer!";
                        return false;
                    }
                    if (EEPolishResultSrc1.m_btType == EnumPoloshType.stVar)
                    {
                        if ((byte)EEPolishResultSrc1.m_btType > 4u || (byte)EEPolishResultSrc1.m_btType < 0u)
                        {
                            strError = "Mod Parameter datatype should be integer!";
                            return false;
                        }
                    }
                    if (EEPolishResultSrc2.m_btType == EnumPoloshType.stVar)
                    {
                        if ((byte)EEPolishResultSrc2.m_btType > 4u || (byte)EEPolishResultSrc2.m_btType < 0u)
                        {
                            strError = "Mod Parameter datatype should be integer!";
                            return false;
                        }
                    }
                    // A constant operand is judged by its name text through Misc.IsIntegerNum, not
                    // by its m_fValue.
                    if (EEPolishResultSrc1.m_btType == EnumPoloshType.stConst && !Misc.IsIntegerNum(strSrc1Name))
                    {
                        strError = "Mod Parameter datatype should be integer!";
                        return false;
                    }
                    if (EEPolishResultSrc2.m_btType == EnumPoloshType.stConst)
                    {
                        if (!Misc.IsIntegerNum(strSrc2Name))
                        {
                            strError = "Mod Parameter datatype should be integer!";
                            return false;
                        }
                        // A constant divisor that passes the integer test must still be nonzero,
                        // judged by its stored float value.
                        if (EEPolishResultSrc2.m_fValue == 0f)
                        {
                            strError = "Divisor is 0!";
                            return false;
                        }
                    }
                }
            }
            else
            {
                if (dwOptID == 117440516u)
                {
                    if (EEPolishResultSrc2.m_btType == EnumPoloshType.stConst && EEPolishResultSrc2.m_fValue == 0f)
                    {
                        strError = "Divisor is 0!";
                        return false;
                    }
                }
                else if (dwOptID == 117440530u)
                {
                    // With differing types both codes must be 4 or less; types 2 and 6, for
                    // example, fail here.
                    if (dwSrc1Type > 4u || dwSrc2Type > 4u)
                    {
                        strError = "Mod Parameter datatype should be integer!";
                        return false;
                    }
                    if (EEPolishResultSrc1.m_btType == EnumPoloshType.stVar)
                    {
                        if ((byte)EEPolishResultSrc1.m_btType > 4u || (byte)EEPolishResultSrc1.m_btType < 0u)
                        {
                            strError = "Mod Parameter datatype should be integer!";
                            return false;
                        }
                    }
                    if (EEPolishResultSrc2.m_btType == EnumPoloshType.stVar)
                    {
                        if ((byte)EEPolishResultSrc2.m_btType > 4u || (byte)EEPolishResultSrc2.m_btType < 0u)
                        {
                            strError = "Mod Parameter datatype should be integer!";
                            return false;
                        }
                    }
                    if (EEPolishResultSrc1.m_btType == EnumPoloshType.stConst && !Misc.IsIntegerNum(strSrc1Name))
                    {
                        strError = "Mod Parameter datatype should be integer!";
                        return false;
                    }
                    if (EEPolishResultSrc2.m_btType == EnumPoloshType.stConst)
                    {
                        if (!Misc.IsIntegerNum(strSrc2Name))
                        {
                            strError = "Mod Parameter datatype should be integer!";
                            return false;
                        }
                        if (EEPolishResultSrc2.m_fValue == 0f)
                        {
                            strError = "Divisor is 0!";
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns 0 for null or any unrecognised symbol. Matching is exact on the whole string, so
        /// "==" and "=" get different codes (117440520 and 117440517), and surrounding spaces
        /// prevent any match.
        /// </summary>
        public uint gGetOptID(string strName)
        {
            uint result = 0u;
            if (strName == null)
            {
                return result;
            }
            for (uint nIndex = 0u; nIndex < this.nOptCounts; nIndex += 1u)
            {
                if (strName == "+")
                {
                    result = 117440513u;
                }
                else if (strName == "-")
                {
                    result = 117440514u;
                }
                else if (strName == "*")
                {
                    result = 117440515u;
                }
                else if (strName == "/")
                {
                    result = 117440516u;
                }
                else if (strName == "%")
                {
                    result = 117440530u;
                }
                else if (strName == "=")
                {
                    result = 117440517u;
                }
                else if (strName == ">")
                {
                    result = 117440518u;
                }
                else if (strName == "<")
                {
                    result = 117440519u;
                }
                else if (strName == "==")
                {
                    result = 117440520u;
                }
                else if (strName == ">=")
                {
                    result = 117440521u;
                }
                else if (strName == "<=")
                {
                    result = 117440522u;
                }
                else if (strName == "!=")
                {
                    result = 117440523u;
                }
                else if (strName == "&&")
                {
                    result = 117440524u;
                }
                else if (strName == "||")
                {
                    result = 117440525u;
                }
                else if (strName == "&")
                {
                    result = 117440526u;
                }
                else if (strName == "|")
                {
                    result = 117440527u;
                }
                else if (strName == "!")
                {
                    result = 117440528u;
                }
                else if (strName == "^")
                {
                    result = 117440529u;
                }
            }
            return result;
        }
        public TagValueType GetOptDstValType(uint dwOptID, uint dwSrc1ID, uint dwSrc2ID)
        {
            // Float remains the result when the types differ, the operation is not a comparison,
            // and the larger type code is 5, 9, 10, 11 or 12.
            TagValueType result = TagValueType.eValue_float;
            uint dwSrc1Type = dwSrc1ID;
            uint dwSrc2Type = dwSrc2ID;
            dwSrc1Type = (dwSrc1Type & 15728640u) >> 20;
            dwSrc2Type = (dwSrc2Type & 15728640u) >> 20;
            if (dwSrc1Type == dwSrc2Type)
            {
                // With equal types, the codes 117440513 to 117440517 ("+", "-", "*", "/", "=")
                // keep the operand type, except that "*" on types 4 or below widens to u64. Every
                // other operation, including the comparisons, "%" and the logical and bitwise
                // ones, gives u32.
                if (dwOptID >= 117440513u && dwOptID <= 117440517u)
                {
                    if (dwOptID == 117440515u && dwSrc1Type <= 4u)
                    {
                        result = TagValueType.eValue_u64;
                    }
                    else
                    {
                        result = (TagValueType)dwSrc1Type;
                    }
                }
                else
                {
                    result = TagValueType.eValue_u32;
                }
            }
            else if (dwOptID >= 117440518u && dwOptID <= 117440523u)
            {
                result = TagValueType.eValue_u32;
            }
            else if (dwSrc1Type < dwSrc2Type)
            {
                if (dwSrc2Type != 5u && dwSrc2Type != 9u && dwSrc2Type != 10u && dwSrc2Type != 11u && dwSrc2Type != 12u)
                {
                    result = (TagValueType)dwSrc2Type;
                }
            }
            else
            {
                if (dwSrc1Type != 5u && dwSrc1Type != 9u && dwSrc1Type != 10u && dwSrc1Type != 11u && dwSrc1Type != 12u)
                {
                    result = (TagValueType)dwSrc1Type;
                }
            }
            return result;
        }
    }
}
