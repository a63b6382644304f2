/*
 * Turns an old-style condition operator into text: ">=" or "<=" for the two known comparisons,
 * otherwise a localized invalid-operator message.
 */
using System;

namespace PridaLix
{
    class bts90StepDefines
    {
        public static string EnumCndStepOpToStrOld(EnumCndStep_Operator_old eCndStepOp)
        {
            switch (eCndStepOp)
            {
                case EnumCndStep_Operator_old.CMP_LARGE_EQUEL_1:
                    return ">=";
                case EnumCndStep_Operator_old.CMP_LESS_EQUEL_1:
                    return "<=";
                default:
                    break;
            }
            // Shows the value as two lowercase hex digits, so 10 gives "(0x0a)".
            return multLangMng.GetLangStr(EnumLangID.Include_StepDF_InvldOpera) + String.Format("(0x{0:x2})", (byte)eCndStepOp);
        }
    }
}
