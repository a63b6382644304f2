/*
 * Maps custom function names to fixed function IDs and works out a function's result type from its
 * parameter IDs. Function IDs carry 0x0A in the top byte and a running number 1–29 below it.
 * GetFunReturnValType reads each parameter's type code from bits 20–23, the same place
 * ConstomVarS.SetVarID puts a variable's type code.
 */
namespace PridaLix
{
    public class Function
    {
        /// <summary>
        /// Set to 29 by the constructor, the same as the number of names gGetConstomFunID knows; it
        /// sets how many loop passes that method makes.
        /// </summary>
        private uint nFunctionCounts;

        public Function()
        {
            nFunctionCounts = 29;
        }

        /// <summary>
        /// Returns the ID for an exact, case-sensitive name; for example "SQRT" gives 0x0A000015.
        /// Null or an unknown name gives 0. Each loop pass tests the same name against the same
        /// list, so the result is that of a single pass.
        /// </summary>
        public uint gGetConstomFunID(string strName)
        {
            uint dwFunID = 0;
            if (strName == null)
            {
                return dwFunID;
            }
            for (uint t = 0; t < nFunctionCounts; t++)
            {
                if (strName == "IF")
                {
                    dwFunID = 0x0A000001u;
                }
                else if (strName == "MAX")
                {
                    dwFunID = 0x0A000002u;
                }
                else if (strName == "MIN")
                {
                    dwFunID = 0x0A000003u;
                }
                else if (strName == "AVG")
                {
                    dwFunID = 0x0A000004u;
                }
                else if (strName == "ABS")
                {
                    dwFunID = 0x0A000005u;
                }
                else if (strName == "ptr")
                {
                    dwFunID = 0x0A000006u;
                }
                else if (strName == "CEIL")
                {
                    dwFunID = 0x0A000007u;
                }
                else if (strName == "COS")
                {
                    dwFunID = 0x0A000008u;
                }
                else if (strName == "COTAN")
                {
                    dwFunID = 0x0A000009u;
                }
                else if (strName == "EXP")
                {
                    dwFunID = 0x0A00000Au;
                }
                else if (strName == "FLOOR")
                {
                    dwFunID = 0x0A00000Bu;
                }
                else if (strName == "FRAC")
                {
                    dwFunID = 0x0A00000Cu;
                }
                else if (strName == "LN")
                {
                    dwFunID = 0x0A00000Du;
                }
                else if (strName == "LOG")
                {
                    dwFunID = 0x0A00000Eu;
                }
                else if (strName == "NOTBW")
                {
                    dwFunID = 0x0A00000Fu;
                }
                else if (strName == "eFun_Random")
                {
                    dwFunID = 0x0A000010u;
                }
                else if (strName == "RND")
                {
                    dwFunID = 0x0A000011u;
                }
                else if (strName == "SIN")
                {
                    dwFunID = 0x0A000012u;
                }
                else if (strName == "SINH")
                {
                    dwFunID = 0x0A000013u;
                }
                else if (strName == "SQR")
                {
                    dwFunID = 0x0A000014u;
                }
                else if (strName == "SQRT")
                {
                    dwFunID = 0x0A000015u;
                }
                else if (strName == "TAN")
                {
                    dwFunID = 0x0A000016u;
                }
                else if (strName == "TRUNC")
                {
                    dwFunID = 0x0A000017u;
                }
                else if (strName == "ANDBW")
                {
                    dwFunID = 0x0A000018u;
                }
                else if (strName == "INTPOW")
                {
                    dwFunID = 0x0A000019u;
                }
                else if (strName == "LOGN")
                {
                    dwFunID = 0x0A00001Au;
                }
                else if (strName == "MOD")
                {
                    dwFunID = 0x0A00001Bu;
                }
                else if (strName == "ORBW")
                {
                    dwFunID = 0x0A00001Cu;
                }
                else if (strName == "POW")
                {
                    dwFunID = 0x0A00001Du;
                }
            }
            return dwFunID;
        }

        /// <summary>
        /// Only IF (0x0A000001) gets a computed type. It takes the largest type code in bits 20–23
        /// of parameters 1 to nParamCount-1, starting from 3, so the result is at least code 3;
        /// parameter 0 is not looked at. Parameters 0x04300010 and 0x04600020 hold codes 3 and 6,
        /// giving code 6. nParamCount must not exceed the array length. Every other function
        /// returns float.
        /// </summary>
        public TagValueType GetFunReturnValType(uint dwFunID, uint[] dwFunParamID, int nParamCount)
        {
            TagValueType btRetType = TagValueType.eValue_float;
            uint dwMaxType = 3;
            uint dwParamType = 0;
            if (dwFunID == 0x0A000001u)
            {
                for (int t = 1; t < nParamCount; t++)
                {
                    dwParamType = dwFunParamID[t];
                    dwParamType = (dwParamType & 0x00F00000u) >> 20;
                    if (dwParamType > dwMaxType)
                    {
                        dwMaxType = dwParamType;
                    }
                }
                btRetType = (TagValueType)(byte)dwMaxType;
            }
            else
            {
                btRetType = TagValueType.eValue_float;
            }
            return btRetType;
        }
    }
}
