/*
 * Turns a formula string into postfix order and then into a list of execution steps for a runtime.
 * The constructor builds operator priority tables and a list of function names, and these are
 * shared by every method. ExplainPoloshUseID first puts a zero before each unary sign and splits
 * out the operands. It classifies each operand, runs a shunting loop that writes a postfix array,
 * and passes that array to ComputePolishUseID. ComputePolishUseID resolves IDs through
 * SetIDByEEPolish, allocates intermediates, appends ExcuteCode steps and collapses consumed
 * entries with ReplaceVars. ExplainVarToList repeats the tokenizing only to check names and intern
 * constants, and CancelExcuteStatus later marks the intermediates used by emitted steps.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.Serialization;

namespace PridaLix
{
    //排序运算的顺序数据结构类
    public class ReversePolish
    {
        /// <summary>
        /// Each operator has a left priority used when it is the incoming token and a right
        /// priority used when it sits on the stack; "(" is 1 on the left and 21 on the right, ")"
        /// the reverse.
        /// </summary>
        private List<OperatorPri> vcOperatorPriLeft; // 运算符左优先级
        /// <summary>
        /// Right-priority table, read only by RightPri. The shunting loops in this class rank
        /// operators through GetOptLevel, so editing this table alone does not change how formulas
        /// are ordered.
        /// </summary>
        private List<OperatorPri> vcOperatorPriRight;// 运算符右优先级
        /// <summary>
        /// Filled once in the constructor and only read afterwards. Both tokenizers search it with
        /// a linear, case-sensitive comparison to decide whether an operand is a function name.
        /// </summary>
        private List<string> vcStrFun;

        /// <summary>
        /// Builds all lookup tables once per instance, so one ReversePolish can be reused for many
        /// formulas. Nothing in the class clears or rebuilds these tables later.
        /// </summary>
        public ReversePolish()
        {
            // Entries are matched by exact string, so two-character forms such as ">=" and "=="
            // need their own entries separate from ">" and "=".
            vcOperatorPriLeft = new List<OperatorPri>();
            // "=" has left priority 0, the lowest value in the table, so it ranks below every
            // other operator listed here.
            vcOperatorPriLeft.Add(new OperatorPri("=", 0));
            vcOperatorPriLeft.Add(new OperatorPri("(", 1));
            vcOperatorPriLeft.Add(new OperatorPri("*", 20));
            vcOperatorPriLeft.Add(new OperatorPri("/", 20));
            vcOperatorPriLeft.Add(new OperatorPri("+", 18));
            vcOperatorPriLeft.Add(new OperatorPri("-", 18));
            vcOperatorPriLeft.Add(new OperatorPri(">", 16));
            vcOperatorPriLeft.Add(new OperatorPri(">=", 16));
            vcOperatorPriLeft.Add(new OperatorPri("<", 16));
            vcOperatorPriLeft.Add(new OperatorPri("<=", 16));
            vcOperatorPriLeft.Add(new OperatorPri("==", 14));
            vcOperatorPriLeft.Add(new OperatorPri("!=", 14));
            vcOperatorPriLeft.Add(new OperatorPri("&", 12));
            vcOperatorPriLeft.Add(new OperatorPri("^", 10));
            vcOperatorPriLeft.Add(new OperatorPri("|", 8));
            vcOperatorPriLeft.Add(new OperatorPri("&&", 6));
            vcOperatorPriLeft.Add(new OperatorPri("||", 4));
            // ")" has the highest left priority here, 21, which is the mirror image of its right
            // priority of 1 further down.
            vcOperatorPriLeft.Add(new OperatorPri(")", 21));

            // Right priorities are one below the matching left priority for every binary operator,
            // so operators of equal rank would pop one another in left-to-right order if these
            // tables drove the comparison.
            vcOperatorPriRight = new List<OperatorPri>();
            vcOperatorPriRight.Add(new OperatorPri("=", 0));
            // "(" has right priority 21, the highest in this table, while its left priority is 1.
            vcOperatorPriRight.Add(new OperatorPri("(", 21));
            vcOperatorPriRight.Add(new OperatorPri("*", 19));
            vcOperatorPriRight.Add(new OperatorPri("/", 19));
            vcOperatorPriRight.Add(new OperatorPri("+", 17));
            vcOperatorPriRight.Add(new OperatorPri("-", 17));
            vcOperatorPriRight.Add(new OperatorPri(">", 15));
            vcOperatorPriRight.Add(new OperatorPri(">=", 15));
            vcOperatorPriRight.Add(new OperatorPri("<", 15));
            vcOperatorPriRight.Add(new OperatorPri("<=", 15));
            vcOperatorPriRight.Add(new OperatorPri("==", 13));
            vcOperatorPriRight.Add(new OperatorPri("!=", 13));
            vcOperatorPriRight.Add(new OperatorPri("&", 11));
            vcOperatorPriRight.Add(new OperatorPri("^", 9));
            vcOperatorPriRight.Add(new OperatorPri("|", 7));
            vcOperatorPriRight.Add(new OperatorPri("&&", 5));
            vcOperatorPriRight.Add(new OperatorPri("||", 3));
            // ")" ends the table with right priority 1. The order of entries does not matter to
            // RightPri, which returns the first exact match.
            vcOperatorPriRight.Add(new OperatorPri(")", 1));

            // The order of this list fixes each function's index in vcStrFun, which is stored as
            // m_dFunctionIndex on function tokens; reordering it changes those indexes.
            List<EnumConstomFun> EnumConstomFuns = new List<EnumConstomFun>(); ;

            // Index 0 is eFun_IF and the last index, 28, is eFun_Pow. The list holds 29 functions,
            // so valid function indexes run from 0 to 28.
            EnumConstomFuns.Add(EnumConstomFun.eFun_IF);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Max);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Min);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Avg);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Abs);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Ptr);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Ceil);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Cos);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Cotan);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Exp);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Floor);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Frac);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Ln);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Log);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Notbw);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Random);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Rnd);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Sin);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Sinh);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Sqr);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Sqrt);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Tan);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Trunc);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Andbw);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Intpow);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Logn);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Mod);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Orbw);
            EnumConstomFuns.Add(EnumConstomFun.eFun_Pow);

            // vcStrFun holds the text names that tokens are matched against, so a function is
            // recognised only if Misc.EnumConstomFunToStr yields exactly the spelling used in
            // formulas.
            vcStrFun = new List<string>();
            // Converts each enum value to text in the same order, so vcStrFun[j] and
            // EnumConstomFuns[j] always describe the same function.
            for (int i = 0; i < EnumConstomFuns.Count; i++)
            {
                vcStrFun.Add(Misc.EnumConstomFunToStr(EnumConstomFuns[i]));
            }
        }

        /// <summary>
        /// Returns the left priority of an operator, or -1 when the text is not in the table, for
        /// example "%" or ",".
        /// </summary>
        public int LeftPri(string strOpt)
        {
            // Starts at -1 so that an operator missing from the table returns -1. No listed
            // operator has a negative priority, so callers can test the result against -1 without
            // ambiguity.
            int nRet = -1;
            // Linear scan in table order that stops at the first exact, case-sensitive match.
            for (int i = 0; i < vcOperatorPriLeft.Count; i++)
            {
                if (vcOperatorPriLeft[i].strOpt == strOpt)
                {
                    nRet = vcOperatorPriLeft[i].nValue;
                    break;
                }
            }

            return nRet;
        }

        /// <summary>
        /// Returns the right priority of an operator, or -1 when the text is not in the table.
        /// </summary>
        public int RightPri(string strOpt)
        {
            // Same not-found convention as LeftPri: -1 for any text that is not in the right
            // table.
            int nRet = -1;
            for (int i = 0; i < vcOperatorPriRight.Count; i++)
            {
                if (vcOperatorPriRight[i].strOpt == strOpt)
                {
                    nRet = vcOperatorPriRight[i].nValue;
                    break;
                }
            }

            return nRet;
        }

        /// <summary>
        /// Only the comma counts as a separator between function arguments.
        /// </summary>
        public bool IsSplitOpt(string strOpt)
        {
            // Uses plain string equality, so only the exact one-character text "," qualifies.
            // Callers strip spaces before tokens reach this check.
            if (strOpt == ",")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// "=" is listed with the arithmetic and logical operators, so assignment goes through the
        /// same precedence handling as "+" or "&amp;&amp;".
        /// </summary>
        public bool IsMathOpt(string strOpt)
        {
            // "%" is accepted here although neither priority table lists it. A lone "!" is not
            // accepted, so the scanning loops send it down the operand path.
            if (strOpt == "+" || strOpt == "-" || strOpt == "*" ||
                strOpt == "/" || strOpt == "%" || strOpt == ">" ||
                strOpt == ">=" || strOpt == "<" || strOpt == "<=" ||
                strOpt == "==" || strOpt == "!=" || strOpt == "&" ||
                strOpt == "^" || strOpt == "|" || strOpt == "&&" ||
                strOpt == "||" || strOpt == "=")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Precedence used by the shunting loops: higher binds tighter. ")" gets 11 and "(" gets 1,
        /// so an open bracket on the stack stops operators from being popped past it.
        /// </summary>
        public byte GetOptLevel(string strOpt)
        {
            // Any text not listed, including ",", falls through to 0, the lowest level.
            byte btOptLevel = 0;
            // The tests are independent ifs rather than an else chain. The strings they test are
            // all different, so at most one assignment changes the result.
            if (strOpt == ")")
            {
                // ")" ranks above every operator. The shunting loops handle ")" in their own
                // branch before any level lookup, so this value is not used for ordering there.
                btOptLevel = 11;
            }
            if (strOpt == "*" || strOpt == "/" || strOpt == "%")
            {
                // Multiplicative level 10 is above additive level 9. In "a+b*c", "*" is stacked on
                // "+" and b*c is emitted first, giving a b c * +.
                btOptLevel = 10;
            }
            if (strOpt == "+" || strOpt == "-")
            {
                btOptLevel = 9;
            }
            if (strOpt == ">" || strOpt == ">=" || strOpt == "<" || strOpt == "<=")
            {
                // All four ordering comparisons share level 8, so a run of them is ordered only by
                // position.
                btOptLevel = 8;
            }
            if (strOpt == "==" || strOpt == "!=")
            {
                // Equality tests sit below ordering tests, so "a<b==c<d" compares a<b and c<d
                // first.
                btOptLevel = 7;
            }
            if (strOpt == "&")
            {
                // Bitwise "&" (6) ranks above "^" (5) and "|" (4), and all three rank above the
                // logical operators.
                btOptLevel = 6;
            }
            if (strOpt == "^")
            {
                btOptLevel = 5;
            }
            if (strOpt == "|")
            {
                btOptLevel = 4;
            }
            if (strOpt == "&&")
            {
                // "&&" (3) ranks above "||" (2), so "a||b&&c" groups b&&c first.
                btOptLevel = 3;
            }
            if (strOpt == "||")
            {
                btOptLevel = 2;
            }
            if (strOpt == "(")
            {
                // "=" is accepted by IsMathOpt but is not listed here, so it gets level 0. In
                // ExplainPoloshUseID an incoming level-0 "=" can never be strictly greater, and it
                // can never stop the popping loop, so it empties the stack into output before it
                // is pushed.
                btOptLevel = 1;
            }
            if (strOpt == ",")
            {
                btOptLevel = 0;
            }

            // Returns a byte in the range 0 to 11. Texts that are not listed, "=" and "," among
            // them, all give 0.
            return btOptLevel;
        }

        ///<summary>
        ///取消排序之前产生的中间变量的执行序列状态
        ///</summary>
        ///<param name="ncount">编译器认为将要取消的执行序列的数目</param>
        ///<param name="InMediateVars">编译器中间变量结构</param>
        ///<param name="mexcuteCodeS">当前执行序列的数据结构</param>
        public void CancelExcuteStatus(int ncount, ref InterMediateVarS InMediateVars, ref ExcuteCodeS mexcuteCodeS)
        {
            // Walks only the first ncount steps of the sequence; ncount must not exceed
            // m_vcExcuteCodes.Count or indexing throws.
            for (int i = 0; i < ncount; i++)
            {
                // Every intermediate variable referenced by a step, as destination or source, is
                // set to status 2; plain variables and constants are left untouched.
                if (mexcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_BinaryAssign)
                {
                    // Binary steps carry three IDs, the destination and two sources, so all three
                    // are checked. Each step type is tested with a separate if, but a step has one
                    // type, so only one branch runs for it.
                    if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID))
                    {
                        InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID, 2);
                    }
                    if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID))
                    {
                        InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID, 2);
                    }
                    if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar2ID))
                    {
                        InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar2ID, 2);
                    }
                }
                // A plain assign has only a destination and a first source, so dwSrcVar2ID is not
                // examined for this kind of step.
                if (mexcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_Assign)
                {
                    if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID))
                    {
                        InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID, 2);
                    }
                    if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID))
                    {
                        InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID, 2);
                    }
                }
                // Function steps keep their destination in m_hFunDemo rather than m_hAssignDemo,
                // so they are handled by their own branch and their argument IDs are read from the
                // parameter array.
                if (mexcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_Function)
                {
                    if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID))
                    {
                        InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID, 2);
                    }
                    // Only the first dwParamCounts entries of the parameter array are inspected,
                    // matching how many arguments the function step was built with.
                    for (int j = 0; j < mexcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.dwParamCounts; j++)
                    {
                        if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.mFunParam.m_vcFuncParam[j]))
                        {
                            InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hFunDemo.mFunParam.m_vcFuncParam[j], 2);
                        }
                    }
                }
                // eExcu_OneAssign is handled exactly like eExcu_Assign: only its destination and
                // first source are checked.
                if (mexcuteCodeS.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_OneAssign)
                {
                    if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID))
                    {
                        InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID, 2);
                    }
                    if (InMediateVars.TestVarIsInterMediateVarByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID))
                    {
                        InMediateVars.SetInterMediateVarStatusByID(mexcuteCodeS.m_vcExcuteCodes[i].m_hAssignDemo.dwSrcVar1ID, 2);
                    }
                }
            }
        }

        #region//重构代码，将源变量，目的变量，赋值变量合并为一个
        /// <summary>
        /// Converts one formula into postfix order and hands it to ComputePolishUseID to emit
        /// steps. Returns false with strError set on an unknown or deleted variable, a token
        /// mismatch or a failed emit; when tokens run out it returns false without setting
        /// strError.
        /// </summary>
        public bool ExplainPoloshUseID
            (byte btDstType,                             //目的类型
             ref string strSetExp,                           //转换成中间变量的变量
             ref ConstomVarS m_AddConstomVarS,               //自定义变量声明数据结构体
             ref PtrVarS m_ptrVarS,
             ref InterMediateVarS InMediateVars,            //编译器中间变量数据结构
             ref FConstVarS fConstVarS,                     //浮点数数据结构
             ref IntConstVarS intConstVarS,                 //整形数数据结构
             ref U32ConstVarS u32ConstVarS,
             ref ExcuteCodeS excuteCodes,                    //当前待执行序列
             ref MsgSubPackTS msgSubPackTS,
            ref string strError                             //编译时，错误信息
             )                                  //解析变量列表，并根据函数和运算符的优先级先进行重新排序
        {
            // strSetExp is passed by ref but only read here. The untouched original is kept for
            // error messages, while strExp is rewritten.
            string strExp = strSetExp;                      //赋值源变量
            // Spaces are removed first so that the token lengths from Split line up with character
            // positions in strExp during the scan below.
            strExp = strExp.Replace(" ", "");             //删除所有的“ ”
            //为所有的表达式做单变量处理，+号单变量处理是把+号替换为+0变成双变量
            for (int k = 0; k < strExp.Length; k++)
            {
                // The loop condition reads strExp.Length on every pass, so inserted zeros are
                // scanned as well. For "-x+(-y)" the loop produces "0-x+(0-y)", which turns each
                // unary sign into subtraction from zero.
                char ch = strExp[k];
                // A sign in the first position gets a zero in front. ch still holds the sign, so
                // the second test below does not fire for the same position.
                if (k == 0 && (ch == '+' || ch == '-'))
                {
                    strExp = strExp.Insert(k, "0");
                }
                // Only a sign directly after "(", "=" or "," counts as unary. After an insert at
                // k+1, the next pass reads the new "0" and moves past it.
                if (ch == '(' || ch == '=' || ch == ',')
                {
                    if (k + 1 < strExp.Length)
                    {
                        char chNext = strExp[k + 1];
                        if (chNext == '+' || chNext == '-')
                        {
                            strExp = strExp.Insert(k + 1, "0");
                        }
                    }
                }
            }
            // Split yields only the operand texts in order of appearance; the scan below consumes
            // them one by one through nVarIndex, so operands and the scan must stay in step.
            string[] strSplitVars = strExp.Split(new string[] { "(", ")", "[", "]", "{", "}", "+", "-", "*", "/", ">", "<", ">=", "<=", "==", "!=", "=", "&&", "||", "&", "|", "!", "^", ",", " ", "%" }, StringSplitOptions.RemoveEmptyEntries);

            bool bNumber = false;
            bool bStr = false;
            bool bPointStr = false;
            // nIndex is the character position of the scan in strExp. nVarIndex is the position in
            // strSplitVars and hStatus.
            int nIndex = 0;
            int nVarIndex = 0;
            // Operand kind per split entry: 1 function name, 2 number, 3 identifier, 4 anything
            // else.
            byte[] hStatus = new byte[strSplitVars.Count()];

            // Operand text is copied through a fixed 64-char buffer, so an operand longer than 64
            // characters throws IndexOutOfRangeException.
            char[] strTempStr = new char[64];
            // Holds up to two operator characters. Only slots 0 and 1 are ever written.
            char[] PointStr = new char[3];

            //初始化数据序列
            for (int i = 0; i < strSplitVars.Count(); i++)
            {
                // Trim removes any other whitespace at the ends of an entry before it is
                // classified. The later comparison still uses the untrimmed entry.
                String temp = strSplitVars[i].Trim();

                bNumber = false;
                // A name is a function only on an exact, case-sensitive match with vcStrFun; the
                // check runs before the number test, so a function name is never treated as a
                // variable.
                for (int j = 0; j < vcStrFun.Count; j++)
                {
                    // There is no break on a match. The names are distinct, so the result is the
                    // same as stopping at the first hit.
                    if (temp == vcStrFun[j])
                    {
                        bNumber = true;
                    }
                }
                if (bNumber == true)
                {
                    hStatus[i] = 1;    //函数
                }
                else
                {
                    // temp[0] is safe because RemoveEmptyEntries guarantees a non-empty entry.
                    char chTemp = temp[0];
                    bStr = false;
                    // The number test runs before the identifier test, so any entry that
                    // Misc.IsNumber accepts becomes kind 2 even when its first character is a
                    // letter.
                    if (Misc.IsNumber(temp))
                    {
                        bStr = true;
                    }
                    if (bStr == true)
                    {
                        hStatus[i] = 2;     //数字
                    }
                    else
                    {
                        // Only the first character is examined. "x1" and "_a.b" both count as
                        // identifiers here, and the rest of the name is checked later by lookup.
                        bPointStr = false;
                        // Identifiers must start with an ASCII letter or underscore; anything else
                        // that is not a number is marked 4 and fails the kind checks later.
                        if ((chTemp >= 'a' && chTemp <= 'z') || (chTemp >= 'A' && chTemp <= 'Z') || chTemp == '_')
                        {
                            bPointStr = true;
                        }
                        if (bPointStr == true)
                        {
                            hStatus[i] = 3;     //字符
                        }
                        else
                        {
                            // A kind 4 entry produces no token in the scan, because none of the
                            // kind 1, 2 or 3 branches matches it. nVarIndex still advances past
                            // it.
                            hStatus[i] = 4;   //操作符
                        }
                    }
                }
            }
            // vcStackEEPolish holds pending operators, brackets, commas and functions; IDResultVec
            // collects the postfix output. Both are stacks, so the output is reversed when copied
            // to an array at the end.
            Stack<EEPolish> vcStackEEPolish = new Stack<EEPolish>();      //最初栈，推入栈中的主要是变量和操作符亦或者函数
            // Items are pushed here in postfix order. Because this is a stack, the order is
            // reversed again when the array is built after the scan.
            Stack<EEPolish> IDResultVec = new Stack<EEPolish>();          //新栈，推入栈中的主要是变量和操作符亦或者函数

            // One counter per open function call, counting the commas met inside it; the
            // function's argument count is that number plus one.
            Stack<int> funParamNums = new Stack<int>();                   //参数数量栈

            // Function and Operator are used here only to turn names into IDs, through
            // gGetConstomFunID and gGetOptID.
            Function function = new Function();

            Operator Opt = new Operator();

            int nOperatorLen = 0;
            string strCurExp = "";


            // The scan moves forward by 1 for brackets and commas, by the operator's length for
            // operators, and by the length of the split entry for operands.
            while (nIndex < strExp.Length)
            {
                // New token objects are made on every pass. tempCharL is the incoming token and
                // tempCharR is the one popped for comparison.
                EEPolish tempCharL = new EEPolish();
                EEPolish tempCharR = new EEPolish();
                char ch = strExp[nIndex];

                //将左括号压入栈中
                if (ch == '(')
                {
                    strCurExp = "(";
                    // Openers carry level 1, below every operator level, so the operator loop
                    // below stops when it reaches them.
                    tempCharL.m_btOptLevel = 1;
                    tempCharL.m_btType = EnumPoloshType.stLeftBrackets;
                    tempCharL.m_fValue = 0;
                    tempCharL.m_vcchName = strCurExp.ToArray();
                    // In this pass "(" is pushed on top of whatever is there, including a function
                    // name. The function therefore sits directly under its bracket, where the
                    // closing handler looks for it.
                    vcStackEEPolish.Push(tempCharL);
                    nIndex++;
                }
                else if (ch == '[')
                {
                    // Square brackets work like round ones, but they have their own type, so each
                    // closer matches only its own kind of opener.
                    strCurExp = "[";
                    tempCharL.m_btOptLevel = 1;
                    tempCharL.m_btType = EnumPoloshType.stLeftSqaBrackets;
                    tempCharL.m_fValue = 0;
                    tempCharL.m_vcchName = strCurExp.ToArray();
                    vcStackEEPolish.Push(tempCharL);
                    nIndex++;
                }
                else if (ch == ',')
                {
                    // The comma is stacked as an stFunDot marker. The closing bracket counts these
                    // markers later to get a function's argument count.
                    strCurExp = ",";
                    tempCharL.m_btOptLevel = 1;
                    tempCharL.m_btType = EnumPoloshType.stFunDot;
                    tempCharL.m_fValue = 0;
                    tempCharL.m_vcchName = strCurExp.ToArray();
                    // Before the marker is pushed, the previous argument's operators are sent to
                    // output down to the nearest opener or earlier comma. For "Max(a+b,c)" this
                    // gives a b + before c.
                    if (vcStackEEPolish.Count > 0)
                    {
                        bool bFound = true;
                        tempCharR = vcStackEEPolish.Pop();
                        while (tempCharR.m_btType != EnumPoloshType.stLeftBrackets && tempCharR.m_btType != EnumPoloshType.stLeftSqaBrackets && tempCharR.m_btType != EnumPoloshType.stFunDot)
                        {
                            IDResultVec.Push(tempCharR);
                            if (vcStackEEPolish.Count > 0)
                            {
                                tempCharR = vcStackEEPolish.Pop();
                            }
                            else
                            {
                                // If no opener or comma is found, the stack ends empty and this
                                // comma is neither stacked nor counted.
                                bFound = false;
                                break;
                            }
                        }
                        //把栈顶的元素再次压回栈中
                        if (bFound)
                        {
                            // The opener or earlier comma that stopped the loop is pushed back
                            // first, and the new comma marker goes on top of it.
                            vcStackEEPolish.Push(tempCharR);

                            vcStackEEPolish.Push(tempCharL);
                        }
                    }
                    nIndex++;
                }
                else if (ch == ')')
                {
                    // A ")" met while the stack is empty only advances the scan.
                    if (vcStackEEPolish.Count > 0)
                    {
                        tempCharR = vcStackEEPolish.Pop();

                        // Pops until the matching "(" is found. Operators go to output, and comma
                        // markers are dropped but counted.
                        while (tempCharR.m_btType != EnumPoloshType.stLeftBrackets)
                        {
                            if (tempCharR.m_btType == EnumPoloshType.stFunDot)
                            {
                                if (funParamNums.Count > 0)
                                {
                                    // Each comma popped adds one to the counter of the innermost
                                    // open function. If no function is open, the comma is dropped
                                    // without being counted.
                                    int temp = funParamNums.Pop();
                                    temp = temp + 1;
                                    funParamNums.Push(temp);
                                }

                                if (vcStackEEPolish.Count <= 0)
                                {
                                    // If the stack runs out here, tempCharR still holds the comma,
                                    // so the opener test below fails and no count token is
                                    // produced.
                                    break;
                                }
                                else
                                {
                                    tempCharR = vcStackEEPolish.Pop();
                                }
                                continue;
                            }

                            IDResultVec.Push(tempCharR);
                            if (vcStackEEPolish.Count > 0)
                            {
                                tempCharR = vcStackEEPolish.Pop();
                            }
                            else
                            {
                                // If the stack empties first, tempCharR is the last item popped,
                                // which is already in output. The opener test below then fails.
                                break;
                            }
                        }

                        // After the matching "(", a function token directly below it is emitted
                        // after a synthetic count token, so output for "Max(a,b)" reads a b 2 Max
                        // and the function finds its argument count just before it.
                        if (tempCharR.m_btType == EnumPoloshType.stLeftBrackets)
                        {
                            // The opener itself is discarded, and the item beneath it is examined
                            // to see whether this bracket closed a function call.
                            if (vcStackEEPolish.Count > 0)
                            {
                                tempCharR = vcStackEEPolish.Pop();

                                if (tempCharR.m_btType == EnumPoloshType.stFunction)  //将左括号和参数放入结果中。
                                {
                                    EEPolish funParamFinshEleNum = new EEPolish();

                                    int nParamCounts = 0;

                                    if (funParamNums.Count > 0)
                                    {
                                        // Pops the counter that was pushed when the function's
                                        // name was scanned. Nested calls such as "Max(Abs(a),b)"
                                        // each close their own counter.
                                        nParamCounts = funParamNums.Pop();
                                    }
                                    // Argument count is commas plus one, so "Abs(x)" gives 1 and
                                    // "Max(a,b,c)" gives 3; an empty call "Rnd()" still gives 1.
                                    nParamCounts = nParamCounts + 1;

                                    funParamFinshEleNum.nParamCounts = nParamCounts;
                                    funParamFinshEleNum.m_btType = EnumPoloshType.stFunParamCounts;
                                    // The count token's name is its decimal text, for example "2",
                                    // so readable text built later still shows the count.
                                    funParamFinshEleNum.m_vcchName = (nParamCounts).ToString().ToArray();

                                    //人工增加一个元素，代表参数的数量
                                    IDResultVec.Push(funParamFinshEleNum);
                                    // The function is pushed after its count token. The later
                                    // reversal keeps this order, so in the final array the count
                                    // comes directly before the function.
                                    IDResultVec.Push(tempCharR);
                                }
                                else
                                {
                                    // Anything other than a function under "(" is put back
                                    // unchanged so enclosing operators keep their place.
                                    vcStackEEPolish.Push(tempCharR);
                                }
                            }
                        }
                    }
                    nIndex++;
                }
                else if (ch == ']')
                {
                    // Same handling as for ")", but the opener is "[". A function can therefore be
                    // closed with square brackets too, as in "Abs[x]".
                    if (vcStackEEPolish.Count > 0)
                    {
                        tempCharR = vcStackEEPolish.Pop();

                        while (tempCharR.m_btType != EnumPoloshType.stLeftSqaBrackets)
                        {
                            if (tempCharR.m_btType == EnumPoloshType.stFunDot)
                            {
                                if (funParamNums.Count > 0)
                                {
                                    int temp = funParamNums.Pop();
                                    temp = temp + 1;
                                    funParamNums.Push(temp);
                                }

                                if (vcStackEEPolish.Count <= 0)
                                {
                                    break;
                                }
                                else
                                {
                                    tempCharR = vcStackEEPolish.Pop();
                                }
                                continue;
                            }

                            IDResultVec.Push(tempCharR);
                            if (vcStackEEPolish.Count > 0)
                            {
                                tempCharR = vcStackEEPolish.Pop();
                            }
                            else
                            {
                                break;
                            }
                        }

                        // The rest of this branch repeats the round-bracket logic, including the
                        // synthetic count token before the function.
                        if (tempCharR.m_btType == EnumPoloshType.stLeftSqaBrackets)
                        {
                            if (vcStackEEPolish.Count > 0)
                            {
                                tempCharR = vcStackEEPolish.Pop();

                                if (tempCharR.m_btType == EnumPoloshType.stFunction)  //将左括号和参数放入结果中。
                                {
                                    EEPolish funParamFinshEleNum = new EEPolish();

                                    int nParamCounts = 0;

                                    if (funParamNums.Count > 0)
                                    {
                                        nParamCounts = funParamNums.Pop();
                                    }
                                    nParamCounts = nParamCounts + 1;

                                    funParamFinshEleNum.nParamCounts = nParamCounts;
                                    funParamFinshEleNum.m_btType = EnumPoloshType.stFunParamCounts;
                                    funParamFinshEleNum.m_vcchName = (nParamCounts).ToString().ToArray();

                                    //人工增加一个元素，代表参数的数量
                                    IDResultVec.Push(funParamFinshEleNum);

                                    IDResultVec.Push(tempCharR);
                                }
                                else
                                {
                                    // A non-function item under "[" is restored so that any
                                    // enclosing operators keep their position.
                                    vcStackEEPolish.Push(tempCharR);
                                }
                            }
                        }
                    }
                    nIndex++;
                }
                else
                {
                    // Any other character starts either an operator or an operand. PointStr
                    // collects up to two operator characters.
                    PointStr[0] = ch;
                    nOperatorLen = 1;
                    //处理双目运算符的情况
                    if (PointStr[0] == '>' || PointStr[0] == '<' || PointStr[0] == '=' || PointStr[0] == '&' || PointStr[0] == '!' || PointStr[0] == '|' || PointStr[0] == ',') //只需要判断 < = & : : !
                    {
                        if (nIndex + 1 < strExp.Length)
                        {
                            // ch is overwritten with the lookahead character. It is not read again
                            // later in this pass, so this has no side effect.
                            ch = strExp[nIndex + 1];
                            if (ch == '=' || ch == '&' || ch == '|')
                            {
                                PointStr[1] = ch;
                                nOperatorLen = nOperatorLen + 1;
                            }
                        }
                    }
                    // PointStr is reused across iterations and only the first nOperatorLen chars
                    // are kept, so a stale second char from an earlier token has no effect.
                    string strOperator = new String(PointStr);
                    // Two-character forms come out as ">=", "<=", "==", "!=", "&&" or "||".
                    // Otherwise only the first character is kept.
                    strOperator = strOperator.Substring(0, nOperatorLen);

                    // Operators go through the precedence stack. Anything that is not an operator
                    // is treated as the next operand in strSplitVars.
                    if (IsMathOpt(strOperator))
                    {
                        tempCharL.m_btType = EnumPoloshType.stOPT;
                        tempCharL.m_btOptLevel = GetOptLevel(strOperator);
                        // The operator ID comes from gGetOptID and travels with the token into
                        // ComputePolishUseID. There it chooses constant pools, checks operands and
                        // sets the result type.
                        tempCharL.m_dwVarID = Opt.gGetOptID(strOperator);
                        tempCharL.m_fValue = 0;
                        tempCharL.m_vcchName = strOperator.ToArray();

                        if (vcStackEEPolish.Count > 0)
                        {
                            tempCharR = vcStackEEPolish.Pop();
                            // Strictly higher precedence stacks on top; equal or lower pops first,
                            // so equal operators associate left to right: "a-b-c" outputs a b - c
                            // -.
                            if (tempCharL.m_btOptLevel > tempCharR.m_btOptLevel)
                            {
                                // An incoming operator of strictly higher level leaves the popped
                                // item in place and goes on top. In "a+b*c", "*" (10) is stacked
                                // over "+" (9).
                                vcStackEEPolish.Push(tempCharR);
                                vcStackEEPolish.Push(tempCharL);
                            }
                            else
                            {
                                bool bEmpty = false;
                                while (true)
                                {
                                    // The popped item is emitted first, and only then is the next
                                    // stacked item examined.
                                    IDResultVec.Push(tempCharR);
                                    if (vcStackEEPolish.Count > 0)
                                    {
                                        tempCharR = vcStackEEPolish.Pop();
                                    }
                                    else
                                    {
                                        bEmpty = true;
                                        break;
                                    }
                                    // Popping stops at the first stacked item of strictly lower
                                    // level; that item is pushed back so it stays below the new
                                    // operator.
                                    if (tempCharR.m_btOptLevel < tempCharL.m_btOptLevel)
                                    {
                                        break;
                                    }
                                }
                                // If the stack emptied there is nothing to put back. Otherwise the
                                // item that stopped the loop is restored below the new operator.
                                if (!bEmpty)
                                {
                                    vcStackEEPolish.Push(tempCharR);
                                }
                                vcStackEEPolish.Push(tempCharL);
                            }
                        }
                        else
                        {
                            // With an empty stack the operator is simply pushed.
                            vcStackEEPolish.Push(tempCharL);
                        }

                        // Advances by one or two characters, depending on whether a two-character
                        // operator was formed.
                        nIndex += strOperator.Length;
                    }
                    else //分类讨论变量和参数的情况只有两种，一种是数字类型，一种是变量或者字符串类型
                    {
                        // Initialize does nothing on a char array; Array.Clear on the next line is
                        // what zeroes the buffer.
                        strTempStr.Initialize();
                        Array.Clear(strTempStr, 0, strTempStr.Length);

                        // Running past the split entries means the scan found more operands than
                        // Split did, so the formula cannot be parsed.
                        if (nVarIndex >= strSplitVars.Count())
                        {
                            return false;
                        }

                        // The operand length comes from the split entry, not from reading the
                        // text. The scan assumes the next characters are exactly that entry and
                        // checks this below.
                        int nLen = strSplitVars[nVarIndex].Length;

                        for (int i = 0; i < nLen; i++)
                        {
                            strTempStr[i] = strExp[nIndex + i];
                        }

                        // nIndex advances before the comparison. On a mismatch the method returns
                        // anyway, so the new position is never used.
                        nIndex = nIndex + nLen;

                        string strTemp = new String(strTempStr);

                        // The buffer was zeroed and only the first nLen characters are kept, so no
                        // zero characters reach the token name.
                        strTemp = strTemp.Substring(0, nLen);

                        // The characters at the scan position must equal the next split entry
                        // exactly; a mismatch means an operator character not handled above, such
                        // as "%" or "{", sits in between.
                        if (strTemp == strSplitVars[nVarIndex])
                        {
                            // A constant keeps only its text here. Its pool and ID are chosen
                            // later in SetIDByEEPolish, once the operator and the other operand
                            // are known.
                            if (hStatus[nVarIndex] == 2)
                            {
                                tempCharL.m_btType = EnumPoloshType.stConst;
                                tempCharL.m_fValue = 0;
                                tempCharL.m_vcchName = strTemp.ToArray();
                                IDResultVec.Push(tempCharL);
                            }
                            else if (hStatus[nVarIndex] == 3)
                            {
                                tempCharL.m_btType = EnumPoloshType.stVar;
                                tempCharL.m_fValue = 0;

                                // These two names are rewritten to internal timer variables before
                                // lookup, so formulas may use either spelling.
                                if (strTemp == "RunTimer")
                                {
                                    // The rewritten name is used both for the lookup below and as
                                    // the token's stored name.
                                    strTemp = "fRun_Timer";
                                }
                                else if (strTemp == "FlowTimer")
                                {
                                    strTemp = "fFlow_Timer";
                                }

                                // The name is looked up among declared variables first. A null
                                // result sends the type lookup to the message sub-pack list
                                // instead.
                                ConstomVar constomVar = m_AddConstomVarS.gGetConstomVarByName(strTemp);
                                if (constomVar != null)
                                {
                                    // A declared variable whose source is
                                    // eConstomType_ConstomerResetDel is refused with a localized
                                    // error naming it.
                                    if (constomVar.m_btVarSrc == EnumConstomType.eConstomType_ConstomerResetDel)
                                    {
                                        strError = strSetExp + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainStringError) + multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError) + " " + new string(constomVar.m_vcchName);
                                        return false;
                                    }
                                    // Only the value type is recorded here. The token's ID is
                                    // filled in later, when SetIDByEEPolish resolves the name.
                                    tempCharL.m_btValueType = constomVar.m_btValueType;
                                }
                                else
                                {
                                    // Names that are not declared variables take their value type
                                    // from the message sub-pack lookup by name.
                                    tempCharL.m_btValueType = msgSubPackTS.gGetMsgpacktValueTypeByName(strTemp);
                                }

                                // The stored name is the rewritten one, and this is the name
                                // SetIDByEEPolish looks up later.
                                tempCharL.m_vcchName = strTemp.ToArray();
                                IDResultVec.Push(tempCharL);
                            }
                            else if (hStatus[nVarIndex] == 1)
                            {
                                tempCharL.m_btType = EnumPoloshType.stFunction;
                                int temp = 0;
                                // Finds the function's index in vcStrFun. It starts at 0 and is
                                // replaced at the first exact match.
                                for (int j = 0; j < vcStrFun.Count; j++)
                                {
                                    if (strTemp == vcStrFun[j])
                                    {
                                        temp = j;
                                        break;
                                    }
                                }
                                tempCharL.m_dFunctionIndex = temp;
                                tempCharL.m_fValue = 0;
                                // The function's ID comes from gGetConstomFunID.
                                // ComputePolishUseID compares this ID with fixed values to check
                                // argument counts and argument kinds.
                                tempCharL.m_dwVarID = function.gGetConstomFunID(strTemp);
                                tempCharL.m_vcchName = strTemp.ToArray();

                                // Each function opens a new argument counter at 0 and is stacked
                                // so the closing bracket can find it below its "(".
                                funParamNums.Push(0);
                                // Unlike operands, the function name goes onto the operator stack.
                                // It reaches output only when its closing bracket is met.
                                vcStackEEPolish.Push(tempCharL);
                            }
                        }
                        else
                        {
                            strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainFunError);
                            return false;
                        }
                        // Every operand uses up exactly one split entry, which keeps nVarIndex in
                        // step with the scan.
                        nVarIndex++;
                    }
                }
            }
            //剩下的项目压缩推入栈中
            while (vcStackEEPolish.Count > 0)
            {
                // After the scan, everything still stacked is emitted in pop order, so the
                // lowest-precedence operators come last. Unmatched openers or comma markers are
                // emitted as well.
                EEPolish tempChar = new EEPolish();

                tempChar = vcStackEEPolish.Pop();
                IDResultVec.Push(tempChar);
            }
            //至此，表达式已经按照优先级进行了一次处理
            int len = 0; //使用集合记录数组的长度
            // len is the total number of postfix entries, and it also sizes the work array of
            // intermediates.
            len = IDResultVec.Count;

            EEPolish[] EEPolishResult = new EEPolish[len];
            EEPolish[] tempVars = new EEPolish[len];

            // Popping into the array from the end turns the reversed stack back into left-to-right
            // postfix order.
            for (int j = len - 1; j >= 0; j--)
            {
                // For "x=a+b*c" the loop fills the array as x a b c * + =, which is left-to-right
                // postfix order.
                EEPolishResult[j] = IDResultVec.Pop();
                tempVars[j] = new EEPolish();
            }

            // tempVars has one empty slot per postfix entry, enough for one intermediate result
            // for each token.
            if (!ComputePolishUseID(btDstType, m_AddConstomVarS, m_ptrVarS, msgSubPackTS, strSetExp, ref EEPolishResult, ref tempVars, len, ref InMediateVars, ref fConstVarS, ref intConstVarS, ref u32ConstVarS, ref excuteCodes, ref strError))
            {
                // strError is left as ComputePolishUseID set it, and any steps already appended to
                // excuteCodes stay there.
                return false;
            }

            // True means the steps for this formula were appended to excuteCodes and its
            // intermediates were marked in use.
            return true;
        }
        #endregion

        #region//重构代码，对原有的原始变量和目的变量由字符串类型转换为ID类型
        /// <summary>
        /// Gives ID values to the two operands of a binary operator. Constants are interned in one
        /// of the float, int or uint pools according to their text, the operator and the type of
        /// the other side; variables are resolved by name. Dst here means the right operand, not
        /// the assignment target.
        /// </summary>
        public void SetIDByEEPolish(byte btDstType, UInt32 dwOptID, ConstomVarS m_AddConstomVarS, PtrVarS m_ptrVarS, MsgSubPackTS msgSubPackTS, ref FConstVarS fConstVarS, ref IntConstVarS intConstVarS, ref U32ConstVarS u32ConstVarS,
                            ref EEPolish EEPolishResultSrc, ref EEPolish EEPolishResultDst)
        {
            // Src is always the left operand and Dst the right one in the binary step being built.
            String strSrc;
            String strDst;
            // The names are copied to strings for the number tests and conversions below. The
            // tokens themselves are updated through ref.
            strSrc = new string(EEPolishResultSrc.m_vcchName);
            strDst = new string(EEPolishResultDst.m_vcchName);


            // Two constants: a non-integer on the left, operator 0x07000012, a float target
            // (btDstType 7) or a non-integer on the right choose the pool in that order; otherwise
            // a left "0" uses the int pool and anything else the uint pool.
            if (EEPolishResultSrc.m_btType == EnumPoloshType.stConst)
            {
                if (EEPolishResultDst.m_btType == EnumPoloshType.stConst)
                {
                    if (!Misc.IsIntegerNum(strSrc))
                    {
                        // Once the left text is not an integer both sides go to the float pool, so
                        // "1.5+2" stores 2 as a float constant.
                        EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                        // Each Add call returns the pool ID for the value. The token keeps both
                        // the value in m_fValue and that ID.
                        EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                        EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                        EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                        return;
                    }

                    // Under operator 0x07000012, two integer constants both go to the int pool
                    // through Convert.ToInt32, so a value above Int32.MaxValue throws
                    // OverflowException.
                    if (dwOptID == 0x07000012)
                    {
                        int nValue = 0;
                        nValue = Convert.ToInt32(strSrc);
                        EEPolishResultSrc.m_fValue = nValue;
                        EEPolishResultSrc.m_dwVarID = intConstVarS.AddIntConstVarID(nValue);

                        nValue = Convert.ToInt32(strDst);
                        EEPolishResultDst.m_fValue = nValue;
                        EEPolishResultDst.m_dwVarID = intConstVarS.AddIntConstVarID(nValue);
                        return;
                    }

                    // Target type 7 forces floats even for two integers. With that target, "1+2"
                    // stores 1 and 2 as float constants.
                    if (btDstType == 7)
                    {
                        EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                        EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                        EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                        EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                        return;
                    }

                    // An integer on the left with a non-integer on the right still sends both to
                    // the float pool, so "2+1.5" stores 2 as a float.
                    if (!Misc.IsIntegerNum(strDst))
                    {
                        EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                        EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                        EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                        EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                        return;
                    }

                    // With a zero left operand, as inserted for a leading sign, both sides go to
                    // the int pool, so "0-5" stores -5 signed instead of failing to convert to
                    // UInt32.
                    if (strSrc == "0")
                    {
                        int nTempValue = 0;
                        nTempValue = Convert.ToInt32(strSrc);
                        EEPolishResultSrc.m_fValue = nTempValue;
                        EEPolishResultSrc.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);

                        nTempValue = Convert.ToInt32(strDst);
                        EEPolishResultDst.m_fValue = nTempValue;
                        EEPolishResultDst.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                    }
                    else
                    {
                        // Convert.ToUInt32 throws OverflowException for a negative or too-large
                        // right operand here.
                        UInt32 nTempValue = 0;
                        nTempValue = Convert.ToUInt32(strSrc);
                        EEPolishResultSrc.m_fValue = nTempValue;
                        EEPolishResultSrc.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);

                        nTempValue = Convert.ToUInt32(strDst);
                        EEPolishResultDst.m_fValue = nTempValue;
                        EEPolishResultDst.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                    }


                }
                else if (EEPolishResultDst.m_btType == EnumPoloshType.stVar)  //目的变量，需要首先根据类型来设置好变量值类型，需要有变量值类型来判断源是浮点数还是整数的处理类型
                {
                    // Constant on the left and variable on the right: the variable's ID is
                    // resolved first, because its type bits decide which pool the constant goes
                    // into.
                    EEPolishResultDst.m_fValue = 0;
                    bool bIsFind = false;
                    MsgSubPackT topMsgT = new MsgSubPackT();

                    UInt32 dwVarID = 0;

                    // Declared variables are tried first; only an ID of 0 falls back to the
                    // message sub-pack list searched by exact name.
                    dwVarID = m_AddConstomVarS.gGetVarID(strDst);
                    if (dwVarID <= 0)
                    {
                        // The sub-pack list is searched in order, and the first exact,
                        // case-sensitive name match wins. GetOneElement then supplies that entry's
                        // ID.
                        for (int i = 0; i < msgSubPackTS.m_vcMsgSubPackT.Count; i++)
                        {
                            String temp2 = new string(msgSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
                            if (temp2.Equals(strDst))
                            {
                                bIsFind = true;
                                topMsgT = msgSubPackTS.m_vcMsgSubPackT[i];
                                break;
                            }
                        }
                        if (bIsFind == true)
                        {
                            dwVarID = msgSubPackTS.GetOneElement(topMsgT);
                        }
                    }

                    // If neither lookup finds the name the ID stays 0.
                    EEPolishResultDst.m_dwVarID = dwVarID;

                    // Bits 20 to 23 of an ID hold its value type: 0x00300000 gives 3.
                    UInt32 nDstVarType = dwVarID;
                    // Keeps only bits 20 to 23 and shifts them down. An ID of 0x05300010 gives
                    // type 3.
                    nDstVarType = nDstVarType & 0x00f00000;
                    nDstVarType = nDstVarType >> 20;

                    // A constant with a fractional part always goes to the float pool whatever the
                    // variable's type.
                    if (!Misc.IsIntegerNum(strSrc))
                    {
                        EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                        EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                        return;
                    }

                    // Under operator 0x07000012 an integer constant follows the variable's
                    // signedness: types 0, 2, 4 and 6 use the uint pool, 1 and 3 the int pool.
                    // Other types leave the constant without an ID.
                    if (dwOptID == 0x07000012)
                    {
                        //无符号整数类型
                        if (nDstVarType == 0 || nDstVarType == 2 ||
                            nDstVarType == 4 || nDstVarType == 6)
                        {
                            // Convert.ToUInt32 throws for values above UInt32.MaxValue, and
                            // Convert.ToInt32 in the signed branch throws for values above
                            // Int32.MaxValue.
                            UInt32 nTempValue = 0;
                            nTempValue = Convert.ToUInt32(strSrc);
                            EEPolishResultSrc.m_fValue = nTempValue;
                            EEPolishResultSrc.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                            return;
                        }
                        //有符号整数类型
                        else if (nDstVarType == 1 || nDstVarType == 3)
                        {
                            int nTempValue = 0;
                            nTempValue = Convert.ToInt32(strSrc);
                            EEPolishResultSrc.m_fValue = nTempValue;
                            EEPolishResultSrc.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                            return;
                        }
                    }
                    else
                    {
                        // When the target type is not 7 the constant follows the variable: types 7
                        // and 8 float, 0, 2, 4, 6 uint, 1, 3 int; any other type leaves the
                        // constant unassigned.
                        if (btDstType != 7)
                        {
                            //浮点数类型
                            if (nDstVarType == 7 || nDstVarType == 8)
                            {
                                // A variable of type 7 or 8 takes float constants. With one of
                                // those types, "2" is stored as the float 2.
                                EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                                EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                                return;
                            }
                            if (nDstVarType == 0 || nDstVarType == 2 ||
                                nDstVarType == 4 || nDstVarType == 6)
                            {
                                UInt32 nTempValue = 0;
                                nTempValue = Convert.ToUInt32(strSrc);
                                EEPolishResultSrc.m_fValue = nTempValue;
                                EEPolishResultSrc.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                                return;
                            }
                            else if (nDstVarType == 1 || nDstVarType == 3)
                            {
                                int nTempValue = 0;
                                nTempValue = Convert.ToInt32(strSrc);
                                EEPolishResultSrc.m_fValue = nTempValue;
                                EEPolishResultSrc.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                                return;
                            }
                        }
                        else
                        {
                            // Target type 7 sends every integer constant to the float pool,
                            // whatever the variable's own type bits are.
                            EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                            EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                            return;
                        }
                    }
                }
                else if (EEPolishResultDst.m_btType == EnumPoloshType.stMid)
                {
                    // An intermediate result already carries its type in its ID, so the constant
                    // is matched to that type in the same way as for a named variable.
                    if (!Misc.IsIntegerNum(strSrc))
                    {
                        // Same rules as for a named variable, but the type bits come from the
                        // intermediate's ID rather than from a name lookup.
                        EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                        EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                        return;
                    }

                    if (dwOptID == 0x07000012)
                    {
                        // The type is read from the intermediate's own ID, which
                        // ComputePolishUseID set from the operator's or function's result type.
                        UInt32 nDstVarType = EEPolishResultDst.m_dwVarID;
                        nDstVarType = nDstVarType & 0x00f00000;
                        nDstVarType = nDstVarType >> 20;
                        if (nDstVarType == 0 || nDstVarType == 2 ||
                            nDstVarType == 4 || nDstVarType == 6)
                        {
                            UInt32 nTempValue = 0;
                            nTempValue = Convert.ToUInt32(strSrc);
                            EEPolishResultSrc.m_fValue = nTempValue;
                            EEPolishResultSrc.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                            return;
                        }
                        else if (nDstVarType == 1 || nDstVarType == 3)
                        {
                            int nTempValue = 0;
                            nTempValue = Convert.ToInt32(strSrc);
                            EEPolishResultSrc.m_fValue = nTempValue;
                            EEPolishResultSrc.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                            return;
                        }
                    }
                    else
                    {

                        // Outside operator 0x07000012, the constant follows the intermediate's
                        // type unless the target type is 7, in which case it always becomes a
                        // float.
                        if (btDstType != 7)
                        {
                            UInt32 nDstVarType = EEPolishResultDst.m_dwVarID;
                            nDstVarType = nDstVarType & 0x00f00000;
                            nDstVarType = nDstVarType >> 20;

                            if (nDstVarType == 7 || nDstVarType == 8)
                            {
                                EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                                EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                                return;
                            }
                            if (nDstVarType == 0 || nDstVarType == 2 ||
                                nDstVarType == 4 || nDstVarType == 6)
                            {
                                UInt32 nTempValue = 0;
                                nTempValue = Convert.ToUInt32(strSrc);
                                EEPolishResultSrc.m_fValue = nTempValue;
                                EEPolishResultSrc.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                                return;
                            }
                            else if (nDstVarType == 1 || nDstVarType == 3)
                            {
                                int nTempValue = 0;
                                nTempValue = Convert.ToInt32(strSrc);
                                EEPolishResultSrc.m_fValue = nTempValue;
                                EEPolishResultSrc.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                                return;
                            }
                        }
                        else
                        {
                            EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                            EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                            return;
                        }
                    }
                }
            }
            else if (EEPolishResultSrc.m_btType == EnumPoloshType.stVar)
            {
                // When a variable is followed by an intermediate, or two intermediates meet, no
                // inner branch matches. Only the left variable's ID is resolved, and the
                // intermediates keep their IDs.
                bool bIsFind = false;
                MsgSubPackT topMsgT = new MsgSubPackT();

                UInt32 dwVarID = 0;

                // The left variable is always resolved, whatever kind the right side is. Its ID
                // stays 0 if neither lookup knows the name.
                dwVarID = m_AddConstomVarS.gGetVarID(strSrc);
                if (dwVarID <= 0)
                {
                    for (int i = 0; i < msgSubPackTS.m_vcMsgSubPackT.Count; i++)
                    {
                        String temp2 = new string(msgSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
                        if (temp2.Equals(strSrc))
                        {
                            bIsFind = true;
                            topMsgT = msgSubPackTS.m_vcMsgSubPackT[i];
                            break;
                        }
                    }
                    if (bIsFind == true)
                    {
                        dwVarID = msgSubPackTS.GetOneElement(topMsgT);
                    }
                }

                EEPolishResultSrc.m_dwVarID = dwVarID;

                // Constant on the right of a variable uses the mirror of the rules above, driven
                // by the left variable's type bits.
                if (EEPolishResultDst.m_btType == EnumPoloshType.stConst)
                {
                    // An unresolved name has ID 0 and therefore type 0, which the branches below
                    // place with the uint types.
                    UInt32 nSrcVarType = EEPolishResultSrc.m_dwVarID;
                    nSrcVarType = nSrcVarType & 0x00f00000;
                    nSrcVarType = nSrcVarType >> 20;

                    if (!Misc.IsIntegerNum(strDst))
                    {
                        EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                        EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                        return;
                    }

                    // With a left variable of type 3, a right "5" goes to the int pool under
                    // 0x07000012. With type 2 it would go to the uint pool.
                    if (dwOptID == 0x07000012)
                    {
                        if (nSrcVarType == 0 || nSrcVarType == 2 ||
                            nSrcVarType == 4 || nSrcVarType == 6)
                        {
                            UInt32 nTempValue = 0;
                            nTempValue = Convert.ToUInt32(strDst);
                            EEPolishResultDst.m_fValue = nTempValue;
                            EEPolishResultDst.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                            return;
                        }
                        else if (nSrcVarType == 1 || nSrcVarType == 3)
                        {
                            int nTempValue = 0;
                            nTempValue = Convert.ToInt32(strDst);
                            EEPolishResultDst.m_fValue = nTempValue;
                            EEPolishResultDst.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                            return;
                        }
                    }
                    else
                    {
                        // For a target of type 7, every integer constant on the right becomes a
                        // float, regardless of the left variable's type bits.
                        if (btDstType != 7)
                        {
                            if (nSrcVarType == 7 || nSrcVarType == 8)
                            {
                                EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                                EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                                return;
                            }
                            if (nSrcVarType == 0 || nSrcVarType == 2 ||
                                nSrcVarType == 4 || nSrcVarType == 6)
                            {
                                UInt32 nTempValue = 0;
                                nTempValue = Convert.ToUInt32(strDst);
                                EEPolishResultDst.m_fValue = nTempValue;
                                EEPolishResultDst.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                                return;
                            }
                            else if (nSrcVarType == 1 || nSrcVarType == 3)
                            {
                                int nTempValue = 0;
                                nTempValue = Convert.ToInt32(strDst);
                                EEPolishResultDst.m_fValue = nTempValue;
                                EEPolishResultDst.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                                return;
                            }
                        }
                        else
                        {
                            EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                            EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                            return;
                        }
                    }
                }
                else if (EEPolishResultDst.m_btType == EnumPoloshType.stVar)
                {
                    // Two variables: only the right name is resolved here, and no constant pool is
                    // touched.
                    bIsFind = false;
                    EEPolishResultDst.m_fValue = 0;

                    dwVarID = m_AddConstomVarS.gGetVarID(strDst);
                    if (dwVarID <= 0)
                    {
                        for (int i = 0; i < msgSubPackTS.m_vcMsgSubPackT.Count; i++)
                        {
                            String temp2 = new string(msgSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
                            if (temp2.Equals(strDst))
                            {
                                bIsFind = true;
                                topMsgT = msgSubPackTS.m_vcMsgSubPackT[i];
                                break;
                            }
                        }
                        if (bIsFind == true)
                        {
                            dwVarID = msgSubPackTS.GetOneElement(topMsgT);
                        }
                    }

                    EEPolishResultDst.m_dwVarID = dwVarID;
                    // Returns right after storing the ID. Only the ID changes; the value type set
                    // during scanning stays as it was.
                    return;
                }
            }
            else if (EEPolishResultSrc.m_btType == EnumPoloshType.stMid)
            {

                // An intermediate on the left already has its ID, so only the right constant or
                // variable needs work.
                if (EEPolishResultDst.m_btType == EnumPoloshType.stConst)
                {
                    UInt32 nSrcVarType = EEPolishResultSrc.m_dwVarID;
                    nSrcVarType = nSrcVarType & 0x00f00000;
                    nSrcVarType = nSrcVarType >> 20;
                    if (!Misc.IsIntegerNum(strDst))
                    {
                        EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                        EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                        return;
                    }

                    if (dwOptID == 0x07000012)
                    {
                        if (nSrcVarType == 0 || nSrcVarType == 2 ||
                            nSrcVarType == 4 || nSrcVarType == 6)
                        {
                            UInt32 nTempValue = 0;
                            nTempValue = Convert.ToUInt32(strDst);
                            EEPolishResultDst.m_fValue = nTempValue;
                            EEPolishResultDst.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                            return;
                        }
                        else if (nSrcVarType == 1 || nSrcVarType == 3)
                        {
                            int nTempValue = 0;
                            nTempValue = Convert.ToInt32(strDst);
                            EEPolishResultDst.m_fValue = nTempValue;
                            EEPolishResultDst.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                            return;
                        }
                    }
                    else
                    {
                        if (btDstType != 7)
                        {
                            if (nSrcVarType == 7 || nSrcVarType == 8)
                            {
                                EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                                EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                                return;
                            }
                            if (nSrcVarType == 0 || nSrcVarType == 2 ||
                                nSrcVarType == 4 || nSrcVarType == 6)
                            {
                                UInt32 nTempValue = 0;
                                nTempValue = Convert.ToUInt32(strDst);
                                EEPolishResultDst.m_fValue = nTempValue;
                                EEPolishResultDst.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                                return;
                            }
                            else if (nSrcVarType == 1 || nSrcVarType == 3)
                            {
                                int nTempValue = 0;
                                nTempValue = Convert.ToInt32(strDst);
                                EEPolishResultDst.m_fValue = nTempValue;
                                EEPolishResultDst.m_dwVarID = intConstVarS.AddIntConstVarID(nTempValue);
                                return;
                            }
                        }
                        else
                        {
                            // This branch has no return, but it is the last statement reached on
                            // this path, so the method ends right after it.
                            EEPolishResultDst.m_fValue = Convert.ToSingle(strDst);
                            EEPolishResultDst.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultDst.m_fValue);
                        }
                    }
                }
                else if (EEPolishResultDst.m_btType == EnumPoloshType.stVar)
                {
                    // Intermediate on the left and variable on the right: only the variable is
                    // looked up. A name that is not found leaves its ID at 0.
                    UInt32 dwVarID = 0;
                    bool bIsFind = false;
                    MsgSubPackT topMsgT = new MsgSubPackT();
                    EEPolishResultDst.m_fValue = 0;

                    dwVarID = m_AddConstomVarS.gGetVarID(strDst);
                    if (dwVarID <= 0)
                    {
                        for (int i = 0; i < msgSubPackTS.m_vcMsgSubPackT.Count; i++)
                        {
                            String temp2 = new string(msgSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
                            if (temp2.Equals(strDst))
                            {
                                bIsFind = true;
                                topMsgT = msgSubPackTS.m_vcMsgSubPackT[i];
                                break;
                            }
                        }
                        if (bIsFind == true)
                        {
                            dwVarID = msgSubPackTS.GetOneElement(topMsgT);
                        }
                    }

                    EEPolishResultDst.m_dwVarID = dwVarID;
                }
            }
        }

        /// <summary>
        /// Single-operand form used for function arguments and a lone value: constants go to the
        /// float pool if not integer, otherwise the uint pool; variables are resolved by name.
        /// </summary>
        public void SetIDByEEPolish(ConstomVarS m_AddConstomVarS,PtrVarS m_ptrVarS, MsgSubPackTS msgSubPackTS, ref FConstVarS fConstVarS, ref IntConstVarS intConstVarS, ref U32ConstVarS u32ConstVarS,
                            ref EEPolish EEPolishResultSrc)
        {
            // Used for function arguments and a lone operand. There is no operator or target type
            // here to steer the choice of constant pool.
            String strSrc;

            strSrc = new string(EEPolishResultSrc.m_vcchName);

            // Tokens of any other kind, such as intermediates, fall through unchanged and keep the
            // ID they already carry.
            if (EEPolishResultSrc.m_btType == EnumPoloshType.stConst)
            {
                if (!Misc.IsIntegerNum(strSrc))
                {
                    EEPolishResultSrc.m_fValue = Convert.ToSingle(strSrc);
                    EEPolishResultSrc.m_dwVarID = fConstVarS.AddFConstVarID(EEPolishResultSrc.m_fValue);
                }
                else
                {
                    UInt32 nTempValue = 0;
                    // Negative integers cannot reach the uint pool here in practice, since a
                    // leading sign was turned into a subtraction, but a value above
                    // UInt32.MaxValue throws.
                    nTempValue = Convert.ToUInt32(strSrc);
                    EEPolishResultSrc.m_fValue = nTempValue;
                    EEPolishResultSrc.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);
                }
            }
            else if (EEPolishResultSrc.m_btType == EnumPoloshType.stVar)
            {
                // The value field is cleared because a variable's value is only known when the
                // steps run.
                EEPolishResultSrc.m_fValue = 0;
                bool bIsFind = false;
                MsgSubPackT topMsgT = new MsgSubPackT();

                UInt32 dwVarID = 0;

                // Resolves names the same way as the binary form: declared variables first, then
                // the sub-pack list, with ID 0 if both fail.
                dwVarID = m_AddConstomVarS.gGetVarID(strSrc);
                if (dwVarID <= 0)
                {
                    for (int i = 0; i < msgSubPackTS.m_vcMsgSubPackT.Count; i++)
                    {
                        String temp2 = new string(msgSubPackTS.m_vcMsgSubPackT[i].m_vcchName);
                        if (temp2.Equals(strSrc))
                        {
                            bIsFind = true;
                            topMsgT = msgSubPackTS.m_vcMsgSubPackT[i];
                            break;
                        }
                    }
                    if (bIsFind == true)
                    {
                        dwVarID = msgSubPackTS.GetOneElement(topMsgT);
                    }
                }

                EEPolishResultSrc.m_dwVarID = dwVarID;
            }
        }
        #endregion

        ///<summary>
        ///处理参数为32位ID的后缀表达式的情况
        ///重构代码将原先赋值的源内存和目的内存自动判断的类型判断给删除，由于传入的参数类型已经具备了指针和普通类型的区分，默认都将参数按照32位整型来运算
        ///</summary>
        ///<param name="btDstValue">目的值类型</param>
        ///<param name="strSetExp">最原始的源表达式</param>
        ///<param name="m_AddConstomVarS">自定义变量声明结构体</param>
        ///<param name="m_ptrVarS">报文结构体</param>
        ///<param name="InMediateVars">编译器中间变量数据结构</param>
        ///<param name="EEPolishResult">表达式执行的源数据</param>
        ///<param name="hTempVars">临时变量的情况</param>
        ///<param name="nCount">参数的数量</param>
        ///<param name="excuteCodes">执行序列处理类</param>
        public bool ComputePolishUseID(byte btDstValue, 
            ConstomVarS m_AddConstomVarS,
            PtrVarS m_ptrVarS, 
            MsgSubPackTS msgSubPackTS, 
            string strSetExp, 
            ref EEPolish[] EEPolishResult, 
            ref EEPolish[] hTempVars, 
            int nCount,
            ref InterMediateVarS InMediateVars,
            ref FConstVarS fConstVarS,
            ref IntConstVarS intConstVarS,
            ref U32ConstVarS u32ConstVarS,
            ref ExcuteCodeS excuteCodes, 
            ref String strError
            )   
        {
            // n counts intermediate results made so far and indexes hTempVars; each binary or
            // function step uses the next slot.
            int n = 0;             //n需要调整以前经过处理的数据数量，下次引擎才能找准参数从哪儿开始
            // Separator used only when rebuilding the readable text of a function call.
            string funParam = ",";  //用于连接参数的字符
            // Per-call argument texts and IDs, sized to the whole postfix length. That length is
            // always at least the argument count of any function in it.
            String[] params_str = new String[nCount];
            uint[] hParam = new uint[nCount];

            //初始化参数序列
            for (int i = nCount - 1; i >= 0; i--)
            {
                // Initial clear of the argument texts. Each function call clears both arrays again
                // before it uses them.
                params_str[i] = "";
            }

            // A postfix list of one item is not a valid formula: an assign step with only a
            // destination is still appended, and the call reports a one-operand error and returns
            // false.
            if (nCount <= 1)
            {
                ExcuteCode tempExcute = new ExcuteCode();
                tempExcute.btExcuteCodeType = EnumExcuteCodeType.eExcu_Assign;
                AssignDemo assignDemo = new AssignDemo();
                if (nCount > 0)
                {
                    // Even on this failing path, SetIDByEEPolish can add a constant to the uint or
                    // float pool.
                    SetIDByEEPolish(m_AddConstomVarS,m_ptrVarS, msgSubPackTS, ref fConstVarS, ref intConstVarS, ref u32ConstVarS, ref EEPolishResult[0]);
                    assignDemo.dwDstVarID = EEPolishResult[0].m_dwVarID;
                }
                tempExcute.m_hAssignDemo = assignDemo;

                excuteCodes.m_vcExcuteCodes.Add(tempExcute);
                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainOneOprand);

                return false;
            }


            // nPolishCounts is the live length of EEPolishResult; it shrinks each time a step
            // collapses entries into one intermediate.
            int nPolishCounts = nCount;              //这临时变量中的参数数量


            #region//重构代码，对原有的原始变量和目的变量由字符串类型转换为ID类型
            // Operator and Function supply the argument checks and result types for steps. Parsing
            // is already done at this point.
            Operator Opt = new Operator();
            Function function = new Function();

            // Collects readable text for each step, such as the intermediate's name, "=", then
            // "a+b". It stays local to this method.
            List<string> vcStrExress = new List<string>();
            // Postfix is evaluated left to right; operands are skipped until an operator or
            // function is met, which then consumes the entries just before it.
            for (int i = 0; i < nPolishCounts; i++)
            {
                // Operands and count tokens need no work when first met. They are consumed later
                // by the operator or function that follows them.
                if (EEPolishResult[i].m_btType == EnumPoloshType.stVar ||
                    EEPolishResult[i].m_btType == EnumPoloshType.stConst ||
                    EEPolishResult[i].m_btType == EnumPoloshType.stFunParamCounts)
                {

                }
                else if (EEPolishResult[i].m_btType == EnumPoloshType.stOPT)
                {
                    String temp = new string(EEPolishResult[i].m_vcchName);
                    String temp2 = "=";

                    // Assignment is only accepted when exactly three entries remain, target,
                    // source and "="; an "=" with more left means it is not the outermost
                    // operation.
                    if (temp.Equals(temp2))
                    {
                        // For "x=a", the postfix x a = has exactly three entries when "=" is
                        // reached.
                        if (nPolishCounts == 3)
                        {
                            // If the operator is too close to the start to have two operands
                            // before it, it is skipped and the loop moves on.
                            if (i - 2 >= 0)
                            {
                                string strLNode, strOpt, strRNode, strExcute;
                                String temp4 = new string(EEPolishResult[i - 2].m_vcchName);

                                strLNode = temp4;
                                strOpt = new string(EEPolishResult[i].m_vcchName);
                                strRNode = new string(EEPolishResult[i - 1].m_vcchName);
                                strExcute = strLNode + strOpt + strRNode;

                                hTempVars[n].m_vcchName = strExcute.ToArray();

                                // The "=" operator's ID is passed so constants follow its rules.
                                // Entry i-2 is the target and entry i-1 is the value.
                                SetIDByEEPolish(btDstValue, EEPolishResult[i].m_dwVarID,
                                    m_AddConstomVarS,m_ptrVarS, msgSubPackTS, ref fConstVarS, ref intConstVarS, ref u32ConstVarS, 
                                    ref EEPolishResult[i - 2], ref EEPolishResult[i - 1]);

                                // CheckOptParam checks the operator against both resolved operand
                                // tokens, and strError is passed through for it to fill.
                                if (!Opt.CheckOptParam(EEPolishResult[i].m_dwVarID, EEPolishResult[i - 2], EEPolishResult[i - 1],ref strError))
                                {
                                    return false;
                                }

                                ExcuteCode excute = new ExcuteCode();
                                excute.btExcuteCodeType = EnumExcuteCodeType.eExcu_Assign;

                                AssignDemo eqDemo = new AssignDemo();
                                eqDemo.dwDstVarID = EEPolishResult[i - 2].m_dwVarID;
                                eqDemo.dwSrcVar1ID = EEPolishResult[i - 1].m_dwVarID;

                                excute.m_hAssignDemo = eqDemo;

                                vcStrExress.Add(strExcute);
                                // Two entries leave the live count. The array is not compacted,
                                // because this assignment is the last step of the formula.
                                nPolishCounts -= 2;
                                // After collapsing, i moves back so the loop resumes at the entry
                                // that followed the consumed ones.
                                i -= 2;
                                // No intermediate is allocated for an assignment; the target is
                                // written directly.
                                excuteCodes.m_vcExcuteCodes.Add(excute);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) +" : "+ strSetExp+" : "+ multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainThrOprand);

                            return false;
                        }
                    }
                    else if (nPolishCounts > 3)
                    {
                        // With more than three entries left, the result needs a fresh intermediate
                        // so the remaining postfix can use it. In "x=a+b*c", b c * is replaced
                        // first.
                        String strLNode, strOpt, strRNode, strExcute;

                        if (i - 2 >= 0)
                        {
                            String temp4 = new string(EEPolishResult[i - 2].m_vcchName);

                            strLNode = temp4;
                            strOpt = new string(EEPolishResult[i].m_vcchName);
                            strRNode = new string(EEPolishResult[i - 1].m_vcchName);
                            strExcute = strLNode + strOpt + strRNode;
                            // The readable text goes into the work slot now. The slot's name is
                            // overwritten with the intermediate's name further down.
                            hTempVars[n].m_vcchName = strExcute.ToArray();

                            SetIDByEEPolish(btDstValue,
                                EEPolishResult[i].m_dwVarID,
                                m_AddConstomVarS,
                                m_ptrVarS, 
                                msgSubPackTS,
                                ref fConstVarS, ref intConstVarS, ref u32ConstVarS,
                                ref EEPolishResult[i - 2], ref EEPolishResult[i - 1]);

                            if (!Opt.CheckOptParam(EEPolishResult[i].m_dwVarID, EEPolishResult[i - 2], EEPolishResult[i - 1],ref strError))
                            {
                                return false;
                            }

                            //新增临时变量
                            UInt32 uiDstID = 0;

                            // The intermediate index is range checked here as in the function
                            // branch below.
                            int iVal = InMediateVars.gGetInterMediateVar();
                            if (iVal < 0 || iVal >= 32)
                            {
                                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) + " : " + strSetExp + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpSetInMediateVarErr);
                                return false;
                            }

                            TagValueType valType = TagValueType.eValue_float;

                            // The result type depends on the operator ID and both operand IDs,
                            // which is why SetIDByEEPolish has to run before this line.
                            valType = Opt.GetOptDstValType(EEPolishResult[i].m_dwVarID, EEPolishResult[i - 2].m_dwVarID, EEPolishResult[i - 1].m_dwVarID);

                            // The intermediate's type bits 20 to 23 are cleared and set to the
                            // operator's result type, so later steps read the correct type from
                            // its ID.
                            InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID = InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID & 0xff0fffff;
                            InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID = InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID | (((UInt32)valType) << 20);

                            // The intermediate's ID, now carrying its result type, becomes this
                            // step's destination and is what later steps read.
                            uiDstID = InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID;

                            string temp3 = new string(InMediateVars.m_vcInterMediateVars[iVal].m_vcchName);

                            strExcute = temp3 + "=" + strExcute;

                            // Status 1 marks the intermediate as in use; CancelExcuteStatus sets
                            // it to 2.
                            InMediateVars.SetInterMediateVarStatus(iVal, 1);

                            ExcuteCode excute = new ExcuteCode();
                            excute.btExcuteCodeType = EnumExcuteCodeType.eExcu_BinaryAssign;

                            AssignDemo dDemo = new AssignDemo();
                            dDemo.dwDstVarID = uiDstID;
                            // A binary step records the operator ID and both source IDs so the
                            // runtime can apply the operation.
                            dDemo.dwOptID = EEPolishResult[i].m_dwVarID;

                            dDemo.dwSrcVar1ID = EEPolishResult[i - 2].m_dwVarID;
                            dDemo.dwSrcVar2ID = EEPolishResult[i - 1].m_dwVarID;

                            excute.m_hAssignDemo = dDemo;
                            vcStrExress.Add(strExcute);

                            excuteCodes.m_vcExcuteCodes.Add(excute);

                            // The work slot now stands for the result: type stMid, plus the
                            // intermediate's ID and name.
                            hTempVars[n].m_dwVarID = uiDstID;
                            hTempVars[n].m_btType = EnumPoloshType.stMid;
                            hTempVars[n].m_vcchName = new string(InMediateVars.m_vcInterMediateVars[iVal].m_vcchName).ToArray();

                            //需要删除三个元素，长度减去2（加法）
                            ReplaceVars(ref EEPolishResult, ref hTempVars[n], nPolishCounts, i + 1, 2);
                            // For x a b c * + = (7 entries), "*" at i=4 collapses. Slot 2 takes
                            // the intermediate, the tail shifts down, and the list becomes x a m +
                            // = with a count of 5.
                            nPolishCounts -= 2;
                            //当调整好表达式过后更换初始位置
                            i -= 2;
                            // i-=2 followed by the loop's i++ lands on the entry that came right
                            // after the operator. In the example above that is "+" at i=3.
                            n++;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Exactly three entries with a non-"=" operator: the result is written
                        // straight into entry 0's ID, which is the last operand visited here.
                        if (nPolishCounts == 3)
                        {
                            // This case covers a whole formula with no "=", such as a b +, which
                            // gives 3 entries.
                            if (i - 2 >= 0)
                            {
                                String strLNode, strOpt, strRNode, strExcute;
                                String temp4 = new string(EEPolishResult[i - 2].m_vcchName);

                                strLNode = temp4;
                                strOpt = new string(EEPolishResult[i].m_vcchName);
                                strRNode = new string(EEPolishResult[i - 1].m_vcchName);
                                strExcute = strLNode + strOpt + strRNode;

                                UInt32 uiDstID = 0;
                                // uiDstID is read before SetIDByEEPolish runs; the destination is
                                // read again from entry 0 once the operands are resolved.
                                uiDstID = EEPolishResult[0].m_dwVarID;

                                //调整好了参数序列再添加到当前的执行列表中完成最终的编译操作
                                string temp3 = new string(EEPolishResult[0].m_vcchName);
                                // Entry 0 is the destination, so for a b + the readable text
                                // becomes "a=a+b".
                                strExcute = temp3 + "=" + strExcute;

                                ExcuteCode excute = new ExcuteCode();
                                excute.btExcuteCodeType = EnumExcuteCodeType.eExcu_BinaryAssign;

                                AssignDemo dDemo = new AssignDemo();
                                dDemo.dwDstVarID = uiDstID;
                                dDemo.dwOptID = EEPolishResult[i].m_dwVarID;

                                SetIDByEEPolish(btDstValue,
                                    EEPolishResult[i].m_dwVarID, m_AddConstomVarS, m_ptrVarS, msgSubPackTS,
                                    ref fConstVarS, ref intConstVarS, ref u32ConstVarS,
                                    ref EEPolishResult[i - 2], ref EEPolishResult[i - 1]);

                                if (!Opt.CheckOptParam(
                                    EEPolishResult[i].m_dwVarID,
                                    EEPolishResult[i - 2],
                                    EEPolishResult[i - 1],
                                    ref strError
                                    ))
                                {
                                    return false;
                                }

                                // The destination is read again from entry 0 now that its ID has
                                // been resolved.
                                dDemo.dwDstVarID = EEPolishResult[0].m_dwVarID;
                                dDemo.dwSrcVar1ID = EEPolishResult[i - 2].m_dwVarID;
                                dDemo.dwSrcVar2ID = EEPolishResult[i - 1].m_dwVarID;

                                excute.m_hAssignDemo = dDemo;

                                vcStrExress.Add(strExcute);

                                // Subtracting three leaves nPolishCounts at 0, ending the loop
                                // after this step.
                                nPolishCounts -= 3;
                                // n advances even though no work slot was filled in this branch.
                                n++;

                                excuteCodes.m_vcExcuteCodes.Add(excute);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) + " : "+strSetExp + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainThrOprand);

                            return false;
                        }
                    }
                }
                else if (EEPolishResult[i].m_btType == EnumPoloshType.stFunction)
                {
                    //函数参数减去1，进行相应的推压和弹栈即可
                    if (i < 1)
                    {
                        // A function at index 0 cannot have a count token before it, so it is
                        // rejected.
                        strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) + " : " + strSetExp + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpFunctionParamsErr);
                        return false;
                    }

                    // The entry just before a function must be its count token, as emitted by the
                    // closing-bracket handling in ExplainPoloshUseID.
                    if (EEPolishResult[i - 1].m_btType != EnumPoloshType.stFunParamCounts)
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) + " : " + strSetExp + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpFunctionParamsErr);
                        return false;
                    }

                    // Argument buffers are cleared for every function so values from an earlier
                    // call do not leak in.
                    for (int k = nCount - 1; k >= 0; k--)
                    {
                        params_str[k] = "";
                        hParam[k] = 0;
                    }

                    int nCount123 = 0;

                    // The count says how many entries before the count token are this call's
                    // arguments. Each one must already be a single operand or intermediate.
                    nCount123 = EEPolishResult[i - 1].nParamCounts;

                    int nLen12 = nCount123;
                    // Arguments end at i-2, just below the count token. For a b 2 Max at i=3, k=1
                    // reads slot 1 (b) and k=0 reads slot 0 (a).
                    int tempIndex123 = i - 2;
                    // Arguments are read backwards from just before the count token, so for a b 2
                    // Max, b lands in slot 1 and a in slot 0.
                    for (int k = nLen12 - 1; k >= 0; k--)
                    {
                        string temp34 = new string(EEPolishResult[tempIndex123].m_vcchName);
                        params_str[k] = temp34;
                        // Each argument goes through the single-operand SetIDByEEPolish, so an
                        // integer constant argument goes to the uint pool whatever the function
                        // is.
                        SetIDByEEPolish(m_AddConstomVarS, m_ptrVarS, msgSubPackTS, ref fConstVarS, ref intConstVarS, ref u32ConstVarS, ref EEPolishResult[tempIndex123]);
                        hParam[k] = EEPolishResult[tempIndex123].m_dwVarID;
                        tempIndex123 -= 1;
                    }


                    String strLNode, strOpt, strRNode, strExcute;         //手动添加括号

                    // The FunctionDemo is created with this call's argument count before its
                    // parameter array is filled.
                    FunctionDemo FUNCDEF = new FunctionDemo(nCount123);

                    //赋值ID值

                    String temp = new string(EEPolishResult[i].m_vcchName);

                    strLNode = temp;
                    strOpt = "(";
                    strRNode = ")";
                    strExcute = strLNode + strOpt;

                    // Rebuilds readable text such as "Max(a,b)", with a comma between arguments
                    // but not after the last one, and copies each argument ID across.
                    for (int j = 0; j < nCount123; j++)
                    {
                        if (j != nCount123 - 1)
                        {
                            strExcute = strExcute + params_str[j] + funParam;
                        }
                        else
                        {
                            strExcute = strExcute + params_str[j];
                        }

                        FUNCDEF.mFunParam.m_vcFuncParam[j] = hParam[j];
                    }

                    strExcute = strExcute + strRNode;
                    // The work slot first holds the call text. It is renamed to the intermediate
                    // below.
                    hTempVars[n].m_vcchName = strExcute.ToArray();

                    //添加一个临时变量
                    int iVal = 0;
                    UInt32 uiDstID = 0;

                    iVal = InMediateVars.gGetInterMediateVar();
                    // Only 32 intermediates are allowed; an index outside 0 to 31 means none could
                    // be allocated.
                    if (iVal < 0 || iVal >= 32) //判断是否成功分配出去了一个临时变量
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) + " : " + strSetExp + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpSetInMediateVarErr);// 设置编译器中间变量错误，编译器无法分配出去编译器解释公式需要的中间变量";
                        return false;
                    }

                    // Function 0x0A000001 must have exactly three arguments.
                    if (EEPolishResult[i].m_dwVarID == 0x0A000001)
                    {
                        if (nCount123 != 3)
                        {
                            strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) + " : " + strSetExp + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpFunctionParamsErr);// 条件函数判断参数数量不正确";
                            return false;
                        }
                    }
                    else if (EEPolishResult[i].m_dwVarID == 0x0A000002
                        || EEPolishResult[i].m_dwVarID == 0x0A000003)
                    {
                        // For functions 0x0A000002 and 0x0A000003, an argument whose ID has top
                        // byte 0x05 stops the build with the intermediate-variable error text.
                        for (int j = 0; j < nCount123; j++)
                        {
                            if ((FUNCDEF.mFunParam.m_vcFuncParam[j] & 0xff000000) == 0x05000000)
                            {
                                strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ErrHit) + " : " + strSetExp + " : " + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpSetInMediateVarErr);
                                return false;
                            }
                        }
                    }

                    //设置返回的变量的类型
                    TagValueType valType = TagValueType.eValue_float;
                    // The function's result type is written into the intermediate's type bits, as
                    // for operator results.
                    valType = function.GetFunReturnValType(EEPolishResult[i].m_dwVarID, FUNCDEF.mFunParam.m_vcFuncParam, nCount123);

                    InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID = InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID & 0xff0fffff;
                    InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID = InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID | (((UInt32)valType) << 20);


                    // The destination ID is taken after the type bits are set, so it already
                    // carries the function's result type.
                    uiDstID = InMediateVars.m_vcInterMediateVars[iVal].m_dwVarID;

                    //调整好了参数序列再添加到当前的执行列表中完成最终的编译操作
                    String temp3 = new string(InMediateVars.m_vcInterMediateVars[iVal].m_vcchName);
                    strExcute = temp3 + "=" + strExcute;

                    //添加指向临时变量的类和标记
                    hTempVars[n].m_vcchName = new string(InMediateVars.m_vcInterMediateVars[iVal].m_vcchName).ToArray();
                    hTempVars[n].m_dwVarID = uiDstID;
                    hTempVars[n].m_btType = EnumPoloshType.stMid;

                    // Status 1 marks the intermediate as taken, so gGetInterMediateVar will not
                    // hand it out again within this formula.
                    InMediateVars.SetInterMediateVarStatus(iVal, 1);

                    ExcuteCode excute = new ExcuteCode();
                    excute.btExcuteCodeType = EnumExcuteCodeType.eExcu_Function;

                    FUNCDEF.dwDstVarID = uiDstID;
                    FUNCDEF.dwFunNameID = EEPolishResult[i].m_dwVarID;
                    // dwParamCounts is the count CancelExcuteStatus uses later to walk this step's
                    // parameters.
                    FUNCDEF.dwParamCounts = (uint)nCount123;

                    excute.m_hFunDemo = FUNCDEF;

                    vcStrExress.Add(strExcute);
                    // The function step is appended in postfix order, after any steps that
                    // produced its arguments.
                    excuteCodes.m_vcExcuteCodes.Add(excute);

                    //需要删除nLen12+1个元素，调整前面的元素
                    nCount123 += 1;
                    // For a b 2 Max at i=3, nCount123 becomes 3. Slot 0 takes the intermediate,
                    // entries from index 4 shift down by 3, and the live count drops by 3.
                    ReplaceVars(ref EEPolishResult, ref hTempVars[n], nPolishCounts, (i + 1), nCount123);
                    nPolishCounts = nPolishCounts - nCount123;
                    // i then drops by nCount123, and the loop's i++ lands on the entry that
                    // followed the function.
                    n += 1;
                    //当调整好了变量队列后，数组下标需要更改
                    i = i - nCount123;
                }
            }

            //执行优化部分
            if (excuteCodes.m_vcExcuteCodes.Count > 1)
            {
                uint optID = 0;
                uint valType = 0;

                // Looks at each step together with the one after it. The last step is only ever
                // the second member of a pair.
                for (int i = 0; i < excuteCodes.m_vcExcuteCodes.Count - 1; i++)
                {
                    if (excuteCodes.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_Function)
                    {
                        // Only functions 0x0A000001, 0x0A000006 and 0x0A00001B are retyped this
                        // way; other functions keep their computed return type.
                        if (excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwFunNameID == 0x0A000001 ||
                            excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwFunNameID == 0x0A000006 ||
                            excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwFunNameID == 0x0A00001B
                            )
                        {
                            // Retyping needs the next step to be a plain assign that reads exactly
                            // this function's result as its source.
                            if (excuteCodes.m_vcExcuteCodes[i + 1].btExcuteCodeType != EnumExcuteCodeType.eExcu_Assign ||
                                excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID != excuteCodes.m_vcExcuteCodes[i + 1].m_hAssignDemo.dwSrcVar1ID)
                            {
                                continue;
                            }

                            optID = excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID;
                            optID = optID & 0xff000000;
                            // Only IDs whose top byte is 0x05, the intermediate range, are
                            // retyped; named variables keep their own type.
                            if (0x05000000 != optID)
                            {
                                continue;
                            }

                            // The assignment target's type bits are copied onto the intermediate,
                            // so the result is produced directly in the target's type.
                            valType = excuteCodes.m_vcExcuteCodes[i + 1].m_hAssignDemo.dwDstVarID;
                            valType = (valType & 0x00f00000) >> 20;

                            excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID = excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID & 0xff0fffff;
                            excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID = excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID | (valType << 20);

                            // The assign's source must be updated too, because the intermediate's
                            // ID changed when its type bits did.
                            excuteCodes.m_vcExcuteCodes[i + 1].m_hAssignDemo.dwSrcVar1ID = excuteCodes.m_vcExcuteCodes[i].m_hFunDemo.dwDstVarID;
                            continue;
                        }
                    }


                    // The same retyping applies when a binary step's result is copied straight
                    // into a variable, as with the last operator before "=".
                    if (excuteCodes.m_vcExcuteCodes[i].btExcuteCodeType == EnumExcuteCodeType.eExcu_BinaryAssign &&
                        excuteCodes.m_vcExcuteCodes[i + 1].btExcuteCodeType == EnumExcuteCodeType.eExcu_Assign &&
                        excuteCodes.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID == excuteCodes.m_vcExcuteCodes[i + 1].m_hAssignDemo.dwSrcVar1ID)
                    {
                        optID = excuteCodes.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID;
                        optID = optID & 0xff000000;
                        if (0x05000000 != optID)
                        {
                            continue;
                        }

                        // Takes bits 20 to 23 from the assign's destination, as was done for
                        // functions above.
                        valType = excuteCodes.m_vcExcuteCodes[i + 1].m_hAssignDemo.dwDstVarID;
                        valType = (valType & 0x00f00000) >> 20;

                        excuteCodes.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID = excuteCodes.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID & 0xff0fffff;
                        excuteCodes.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID = excuteCodes.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID | (valType << 20);

                        excuteCodes.m_vcExcuteCodes[i + 1].m_hAssignDemo.dwSrcVar1ID = excuteCodes.m_vcExcuteCodes[i].m_hAssignDemo.dwDstVarID;
                    }
                }
            }

            #endregion

            // Returns true whether or not any retyping happened. Steps stay in postfix evaluation
            // order.
            return true;
        }

        ///<summary>
        ///文件写入函数
        ///</summary>
        ///<param name="msg">要写入的信息</param>
        public void WriteMessage(string msg)
        {
            // The log is opened without truncation and the writer seeks to the end, so each call
            // appends. DateTime.Now is passed but the format string has no {1}, so only the
            // message is written.
            using (FileStream fs = new FileStream("d:\\AnalyseExprCheck.txt", FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.BaseStream.Seek(0, SeekOrigin.End);

                    // WriteLine adds a line break after the "\n" already in the format, so each
                    // message is followed by an empty line.
                    sw.WriteLine("{0}\n", msg, DateTime.Now);

                    sw.Flush();
                }
            }
        }

        #region//重构代码，更新为全局都是ID类型的表达式分析
        /// <summary>
        /// Checks a formula without emitting steps: builds the postfix stacks, interns numeric
        /// constants and confirms each identifier exists as a declared variable or message sub-pack
        /// entry. Returns false with a localized error otherwise.
        /// </summary>
        public bool ExplainVarToList(
            ref string strSetExp, 
            ref ConstomVarS m_AddConstomVarS, 
            ref PtrVarS m_ptrVarS, 
            ref InterMediateVarS InMediateVars,
            ref FConstVarS fConstVarS,
            ref IntConstVarS intConstVarS,
            ref U32ConstVarS u32ConstVarS,
            ref MsgSubPackTAddS mMsgSubPackTAddS,
            ref String strError
             )           //解析变量列表，并根据函数和运算符的优先级先进行重新排序
        {
            // Preprocessing, splitting and classification match ExplainPoloshUseID, so both passes
            // see the same operands for a formula.
            string strExp = strSetExp;                      //赋值源变量
            strExp = strExp.Replace(" ", "");             //删除所有的“ ”
            //为所有的表达式做单变量处理，+号单变量处理是把+号替换为+0变成双变量
            for (int k = 0; k < strExp.Length; k++)
            {
                char ch = strExp[k];
                if (k == 0 && (ch == '+' || ch == '-'))
                {
                    strExp = strExp.Insert(k, "0");
                }
                if (ch == '(' || ch == '=' || ch == ',')
                {
                    if (k + 1 < strExp.Length)
                    {
                        char chNext = strExp[k + 1];
                        if (chNext == '+' || chNext == '-')
                        {
                            strExp = strExp.Insert(k + 1, "0");
                        }
                    }
                }
            }
            // The separator list is the same as in ExplainPoloshUseID, so the operand entries come
            // out identical.
            string[] strSplitVars = strExp.Split(new string[] { "(", ")", "[", "]", "{", "}", "+", "-", "*", "/", ">", "<", ">=", "<=", "==", "!=", "=", "&&", "||", "&", "|", "!", "^", ",", " ", "%" }, StringSplitOptions.RemoveEmptyEntries);
            bool bNumber = false;
            bool bStr = false;
            bool bPointStr = false;
            int nIndex = 0;
            int nVarIndex = 0;
            // Kinds as before: 1 function, 2 number, 3 identifier, 4 anything else.
            byte[] hStatus = new byte[strSplitVars.Count()];

            char[] strTempStr = new char[64];
            char[] PointStr = new char[3];

            //初始化数据序列
            for (int i = 0; i < strSplitVars.Count(); i++)
            {
                String temp = strSplitVars[i].Trim();

                bNumber = false;
                for (int j = 0; j < vcStrFun.Count; j++)
                {
                    if (temp == vcStrFun[j])
                    {
                        bNumber = true;
                    }
                }
                if (bNumber == true)
                {
                    hStatus[i] = 1;    //函数
                }
                else
                {
                    char chTemp = temp[0];
                    bStr = false;
                    if (Misc.IsNumber(temp))
                    {
                        bStr = true;
                    }
                    if (bStr == true)
                    {
                        hStatus[i] = 2;     //数字
                    }
                    else
                    {
                        bPointStr = false;
                        if ((chTemp >= 'a' && chTemp <= 'z') || (chTemp >= 'A' && chTemp <= 'Z') || chTemp == '_')
                        {
                            bPointStr = true;
                        }
                        if (bPointStr == true)
                        {
                            hStatus[i] = 3;     //字符
                        }
                        else
                        {
                            hStatus[i] = 4;   //操作符
                        }
                    }
                }
            }
            Stack<EEPolish> vcStackEEPolish = new Stack<EEPolish>();      //最初栈，推入栈中的主要是变量和操作符亦或者函数
            Stack<EEPolish> IDResultVec = new Stack<EEPolish>();          //新栈，推入栈中的主要是变量和操作符亦或者函数

            // Only used to look up IDs for stacked tokens. No steps are emitted in this pass.
            Function function = new Function();

            Operator Opt = new Operator();

            int nOperatorLen = 0;
            string strCurExp = "";

            // Same character scan as in ExplainPoloshUseID. Differences are noted on the branches
            // where they occur.
            while (nIndex < strExp.Length)
            {
                EEPolish tempCharL = new EEPolish();
                EEPolish tempCharR = new EEPolish();
                char ch = strExp[nIndex];

                //将左括号压入栈中
                if (ch == '(')
                {
                    strCurExp = "(";
                    tempCharL.m_btOptLevel = 1;
                    tempCharL.m_btType = EnumPoloshType.stLeftBrackets;
                    tempCharL.m_fValue = 0;
                    tempCharL.m_vcchName = strCurExp.ToArray();
                    // An opening bracket met while a function is on top is pushed beneath the
                    // function, so the function stays on top of the stack.
                    if (vcStackEEPolish.Count>0)
                    {
                        tempCharR = vcStackEEPolish.Pop();

                        if (tempCharR.m_btType == EnumPoloshType.stFunction)
                        {
                            // For "Max(a,b)" the stack ends with "(" below Max, the reverse of the
                            // layout in ExplainPoloshUseID.
                            vcStackEEPolish.Push(tempCharL);
                            vcStackEEPolish.Push(tempCharR);
                        }
                        else
                        {
                            vcStackEEPolish.Push(tempCharR);
                            vcStackEEPolish.Push(tempCharL);
                        }
                    }
                    else
                    {
                        vcStackEEPolish.Push(tempCharL);
                    }

                    nIndex++;
                }
                else if (ch == '[')
                {
                    strCurExp = "[";
                    tempCharL.m_btOptLevel = 1;
                    tempCharL.m_btType = EnumPoloshType.stLeftSqaBrackets;
                    tempCharL.m_fValue = 0;
                    tempCharL.m_vcchName = strCurExp.ToArray();

                    if (vcStackEEPolish.Count>0)
                    {
                        tempCharR = vcStackEEPolish.Pop();

                        if (tempCharR.m_btType == EnumPoloshType.stFunction)
                        {
                            vcStackEEPolish.Push(tempCharL);
                            vcStackEEPolish.Push(tempCharR);
                        }
                        else
                        {
                            vcStackEEPolish.Push(tempCharR);
                            vcStackEEPolish.Push(tempCharL);
                        }
                    }
                    else
                    {
                        vcStackEEPolish.Push(tempCharL);
                    }

                    nIndex++;
                }
                else if (ch == ')')
                {
                    // Pops down to the nearest "(" and emits everything above it, including a
                    // function stacked above that bracket. "Max(a,b)" outputs # a b Max.
                    if (vcStackEEPolish.Count > 0)
                    {
                        tempCharR = vcStackEEPolish.Pop();

                        // The opener is dropped. No function is looked for below it and no count
                        // token is made in this pass.
                        while (tempCharR.m_btType != EnumPoloshType.stLeftBrackets)
                        {
                            IDResultVec.Push(tempCharR);
                            if (vcStackEEPolish.Count > 0)
                            {
                                tempCharR = vcStackEEPolish.Pop();
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    nIndex++;
                }
                else if (ch == ']')
                {
                    // Square brackets close the same way, stopping at the nearest "[".
                    if (vcStackEEPolish.Count > 0)
                    {
                        tempCharR = vcStackEEPolish.Pop();

                        while (tempCharR.m_btType != EnumPoloshType.stLeftSqaBrackets)
                        {
                            IDResultVec.Push(tempCharR);
                            if (vcStackEEPolish.Count > 0)
                            {
                                tempCharR = vcStackEEPolish.Pop();
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    nIndex++;
                }
                else
                {
                    PointStr[0] = ch;
                    nOperatorLen = 1;
                    //处理双目运算符的情况
                    if (PointStr[0] == '>' || PointStr[0] == '<' || PointStr[0] == '=' || PointStr[0] == '&' || PointStr[0] == '!' || PointStr[0] == '|' || PointStr[0] == ',') //只需要判断 < = & : : !
                    {
                        if (nIndex + 1 < strExp.Length)
                        {
                            ch = strExp[nIndex + 1];
                            if (ch == '=' || ch == '&' || ch == '|')
                            {
                                PointStr[1] = ch;
                                nOperatorLen = nOperatorLen + 1;
                            }
                        }
                    }
                    string strOperator = new String(PointStr);
                    strOperator = strOperator.Substring(0, nOperatorLen);

                    // Commas are skipped entirely in this pass; argument counts are not tracked
                    // here.
                    if (IsSplitOpt(strOperator))
                    {
                        // The comma is consumed as one character and nothing is pushed or counted.
                        nIndex = nIndex + 1;
                    }
                    else if (IsMathOpt(strOperator))
                    {
                        tempCharL.m_btType = EnumPoloshType.stOPT;
                        tempCharL.m_btOptLevel = GetOptLevel(strOperator);
                        tempCharL.m_dwVarID = Opt.gGetOptID(strOperator);
                        tempCharL.m_fValue = 0;
                        tempCharL.m_vcchName = strOperator.ToArray();

                        if (vcStackEEPolish.Count > 0)
                        {
                            tempCharR = vcStackEEPolish.Pop();
                            // Unlike ExplainPoloshUseID, an equal level stays on the stack here,
                            // and popping stops at an equal or lower level.
                            if (tempCharL.m_btOptLevel >= tempCharR.m_btOptLevel)
                            {
                                // The ordering in this pass affects only local stacks that are
                                // never returned. Its purpose is the name and constant checks.
                                vcStackEEPolish.Push(tempCharR);
                                vcStackEEPolish.Push(tempCharL);
                            }
                            else
                            {
                                bool bEmpty = false;
                                while (true)
                                {
                                    IDResultVec.Push(tempCharR);
                                    if (vcStackEEPolish.Count > 0)
                                    {
                                        tempCharR = vcStackEEPolish.Pop();
                                    }
                                    else
                                    {
                                        bEmpty = true;
                                        break;
                                    }
                                    // Popping stops at the first stacked item at or below the
                                    // incoming level, and that item is restored below the new
                                    // operator.
                                    if (tempCharR.m_btOptLevel <= tempCharL.m_btOptLevel)
                                    {
                                        break;
                                    }
                                }
                                if (!bEmpty)
                                {
                                    vcStackEEPolish.Push(tempCharR);
                                }
                                vcStackEEPolish.Push(tempCharL);
                            }
                        }
                        else
                        {
                            vcStackEEPolish.Push(tempCharL);
                        }

                        // Advances past the one- or two-character operator.
                        nIndex += strOperator.Length;
                    }
                    else //分类讨论变量和参数的情况只有两种，一种是数字类型，一种是变量或者字符串类型
                    {
                        strTempStr.Initialize();
                        Array.Clear(strTempStr, 0, strTempStr.Length);

                        // Unlike ExplainPoloshUseID, running out of split entries here sets a
                        // localized error before returning false.
                        if (nVarIndex >= strSplitVars.Count())
                        {
                            strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainStringError);
                            return false;
                        }

                        int nLen = strSplitVars[nVarIndex].Length;

                        for (int i = 0; i < nLen; i++)
                        {
                            strTempStr[i] = strExp[nIndex + i];
                        }

                        nIndex = nIndex + nLen;

                        string strTemp = new String(strTempStr);

                        strTemp = strTemp.Substring(0, nLen);

                        if (strTemp == strSplitVars[nVarIndex])
                        {
                            // Only kinds 1, 2 and 3 produce tokens. Kind 4 entries are passed
                            // over, though nVarIndex still advances.
                            if (hStatus[nVarIndex] == 2)
                            {
                                tempCharL.m_btType = EnumPoloshType.stConst;
                                // An integer literal is entered in all three pools: uint, then
                                // int, then float. The float entry is the one kept on the token,
                                // and the uint step throws for a value above UInt32.MaxValue.
                                if (Misc.IsIntegerNum(strTemp))
                                {
                                    UInt32 nTempValue = 0;
                                    nTempValue = Convert.ToUInt32(strTemp);
                                    tempCharL.m_fValue = (float)nTempValue;
                                    tempCharL.m_dwVarID = u32ConstVarS.AddU32ConstVarID(nTempValue);

                                    int temp2 = 0;
                                    // 3000000000 passes the uint step above but throws here,
                                    // because it exceeds Int32.MaxValue.
                                    temp2 = Convert.ToInt32(strTemp);
                                    tempCharL.m_fValue = temp2;
                                    tempCharL.m_dwVarID = intConstVarS.AddIntConstVarID(temp2);

                                    tempCharL.m_fValue = Convert.ToSingle(strTemp);
                                    tempCharL.m_dwVarID = fConstVarS.AddFConstVarID(tempCharL.m_fValue);
                                }
                                else
                                {
                                    tempCharL.m_fValue = Convert.ToSingle(strTemp);
                                    tempCharL.m_dwVarID = fConstVarS.AddFConstVarID(tempCharL.m_fValue);
                                }
                                tempCharL.m_vcchName = strTemp.ToArray();
                                // Constants are pushed to output with their float-pool ID, ready
                                // for any later use of this pass's stacks.
                                IDResultVec.Push(tempCharL);
                            }
                            else if (hStatus[nVarIndex] == 3)
                            {
                                // Identifiers are only checked for existence here. Their value
                                // type is not recorded in this pass.
                                tempCharL.m_btType = EnumPoloshType.stVar;
                                tempCharL.m_fValue = 0;

                                if (strTemp == "RunTimer")
                                {
                                    strTemp = "fRun_Timer";
                                }
                                else if (strTemp == "FlowTimer")
                                {
                                    strTemp = "fFlow_Timer";
                                }

                                // An identifier must match a declared variable or a message
                                // sub-pack entry by name, otherwise the name is reported as an
                                // error.
                                if (!m_AddConstomVarS.bFindVarByName(strTemp) && mMsgSubPackTAddS.gGetMsgSubPackTByName(strTemp) == null)
                                {
                                    // The message starts with the rewritten name, so an unknown
                                    // "RunTimer" is reported as fRun_Timer.
                                    strError = strTemp + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainStringError);
                                    return false;
                                }

                                // Variables get ID 0 in this pass. Their real IDs are resolved
                                // when steps are built.
                                UInt32 dwVarID = 0;
                                tempCharL.m_dwVarID = dwVarID;
                                tempCharL.m_vcchName = strTemp.ToArray();
                                IDResultVec.Push(tempCharL);
                            }
                            else if (hStatus[nVarIndex] == 1)
                            {
                                // A "#" marker of type stFunDis is output before each function
                                // name to mark where its arguments begin in this pass.
                                tempCharR.m_btType = EnumPoloshType.stFunDis;
                                tempCharR.m_fValue = 0;
                                String temp3 = "#";
                                tempCharR.m_vcchName = temp3.ToArray();
                                // The "#" marker uses tempCharR, which operands do not otherwise
                                // use, so it cannot clash with the function token in tempCharL.
                                IDResultVec.Push(tempCharR);
                                tempCharL.m_btType = EnumPoloshType.stFunction;
                                int temp = 0;
                                for (int j = 0; j < vcStrFun.Count; j++)
                                {
                                    if (strTemp == vcStrFun[j])
                                    {
                                        temp = j;
                                        break;
                                    }
                                }
                                tempCharL.m_dFunctionIndex = temp;
                                tempCharL.m_fValue = 0;
                                tempCharL.m_dwVarID = function.gGetConstomFunID(strTemp);
                                tempCharL.m_vcchName = strTemp.ToArray();

                                // The function waits on the operator stack, and the next "(" is
                                // placed beneath it.
                                vcStackEEPolish.Push(tempCharL);

                            }
                        }
                        else
                        {
                            strError = multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainFunError);
                            return false;
                        }
                        nVarIndex++;
                    }
                }
            }

            // Reaching this point means every operand matched its split entry and every identifier
            // was found. Both stacks are then discarded.
            return true;
        }
        #endregion

        ///<summary>
        ///替换函数
        ///</summary>
        ///<param name="hTempVars">包含的变量数组</param>
        ///<param name="hTemp">需要替换的临时变量</param>
        ///<param name="nCount">一共有的变量的数量</param>
        ///<param name="nCurStart">当前遍历的变量的位置</param>
        ///<param name="nDelCount">当前要删除的变量的个数</param>
        public void ReplaceVars(ref EEPolish[] hTempVars, ref EEPolish hTemp, int nCount, int nCurStart, int nDelCount)
        {
            // Collapses nDelCount+1 entries into one: hTemp replaces the first consumed slot and
            // entries from nCurStart on move down. For nCurStart 3 and nDelCount 2, slot 0 gets
            // hTemp, slot 3 moves to 1, slot 4 to 2.
            EEPolish temp = new EEPolish();
            //替换完成三个顺序数据，减去两个数据
            hTempVars[nCurStart - nDelCount - 1] = hTemp;
            // Entries past the new end are left in place; callers must use the reduced count
            // rather than the array length.
            for (int k = nCurStart; k < nCount; k++)
            {
                // Copies upward from nCurStart, and each destination lies nDelCount slots below
                // its source, so every entry is read before anything overwrites it.
                hTempVars[k - nDelCount] = hTempVars[k];
            }
        }
    }
}
