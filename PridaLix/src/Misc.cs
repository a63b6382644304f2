/*
 * Turns step-type and step-parameter-position enum values into display text and checks whether a
 * proposed file name is usable. Both enum methods are plain switch tables. Each recognised member
 * picks one EnumLangID key, which multLangMng.GetLangStr turns into text; two parameter positions
 * return fixed literals instead. An unrecognised value falls to a default branch that appends its
 * raw number in hex, so callers get a readable label rather than a blank. The methods here keep no
 * state of their own, so the text they return follows whatever language multLangMng serves at the
 * moment of the call. IsFileNameValid does not depend on the other two; it only tests length and a
 * fixed set of characters.
 */
using System;

namespace PridaLix
{
    partial class Misc
    {
        /// <summary>
        /// Returns the display label for a step type by mapping each enum member to one language
        /// key. The lookup happens on every call, so the text follows the current language of
        /// multLangMng. Adding a member to EnumStepType needs a matching case here; otherwise that
        /// member is shown through the default branch as an invalid type with its hex value.
        /// </summary>
        public static string EnumStepTypeToStr(EnumStepType eStepType)
        {
            // Every branch of the switch below, including the default, assigns strResult, so this
            // empty initial value is never what gets returned.
            string strResult = "";

            // The switch compares against named members only. A numeric value cast into
            // EnumStepType that matches no case goes to the default branch, so the method reports
            // bad input rather than throwing.
            switch (eStepType)
            {
                // An explicitly undefined step has its own text key, separate from the
                // invalid-type text used by the default branch. This lets callers tell a
                // deliberately unset step apart from a corrupt or unknown value.
                case EnumStepType.stUndefined:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_Undefine);
                    break;
                case EnumStepType.stChgCurr:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CCChg);
                    break;
                case EnumStepType.stDChgCurr:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CCDChg);
                    break;
                case EnumStepType.stChgVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CVChg);
                    break;
                case EnumStepType.stRest:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_Rest);
                    break;
                case EnumStepType.stCycle:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_Cycle);
                    break;
                case EnumStepType.stStop:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_End);
                    break;
                // stChgCurrVolt is a separate member from stChgCurr and stChgVolt and has its own
                // key. The same pattern holds for the discharge and power pairs further down, so
                // each combined mode shows its own label.
                case EnumStepType.stChgCurrVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CCCVChg);
                    break;
                case EnumStepType.stDChgPower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_DChgPower);
                    break;
                case EnumStepType.stChgPower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_ChgPower);
                    break;
                case EnumStepType.stDChgRes:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_DChgIR);
                    break;
                case EnumStepType.stChgRes:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_ChgIR);
                    break;
                case EnumStepType.stMeasureRes:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_MeaIR);
                    break;
                case EnumStepType.stPause:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_Pause);
                    break;
                case EnumStepType.stCycVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CycVolt);
                    break;
                // Uses the member and key names exactly as written; the label text comes entirely
                // from the Include_Step_ClseLopCostCvChg entry.
                case EnumStepType.stLCCCCV:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_ClseLopCostCvChg);
                    break;
                case EnumStepType.stPulse:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_Pulse);
                    break;
                case EnumStepType.stSim:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_Sim);
                    break;
                case EnumStepType.stPCCCV:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_BtyCCCVChg);
                    break;
                case EnumStepType.stDChgVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CVDChg);
                    break;
                case EnumStepType.stDChgCurrVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CCCVDChg);
                    break;
                case EnumStepType.stChgPowerVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CPCVChg);
                    break;
                case EnumStepType.stDChgPowerVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CPCVDChg);
                    break;
                // stConstom and stCondition each have their own key. Any step type added after
                // these must get a case before the default branch, or it will be labelled invalid.
                case EnumStepType.stConstom:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_Constom);
                    break;
                case EnumStepType.stCondition:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_CndtlPrmt);
                    break;
                // Builds the label for unknown values as the invalid-type text followed by the
                // value as two uppercase hex digits. For example, a value of 31 appends "(0x1F)".
                // The (byte) cast keeps only the low eight bits by default (unchecked), so if the
                // enum's underlying type is wider, 0x1A5 would show as "(0xA5)".
                default:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_Step_InvalidStepType)
                        + string.Format("(0x{0:X2})", (byte)eStepType);
                    break;
            }

            // The single return after the switch means every path, the default included, leaves
            // through the same assignment-then-return sequence.
            return strResult;
        }

        /// <summary>
        /// Returns the display label for a step parameter position using the same
        /// switch-to-language-key pattern as EnumStepTypeToStr. The cases fall into groups by key
        /// prefix: condition (Cnd), Prt, recording (Rcr), Plat, auxiliary (Aux), Telletia, per-step
        /// condition, pulse and bitmap entries. A new EnumStepPrmPos member needs its own case
        /// here; otherwise it appears as an invalid position with an eight-digit hex value.
        /// </summary>
        public static string EnumStepPrmPosToStr(EnumStepPrmPos eStepPrmPos)
        {
            string strResult = "";

            // The switch matches named enum members only. Any other numeric value, such as a
            // position read from stored data that no longer matches a member, reaches the default
            // branch instead of raising an error.
            switch (eStepPrmPos)
            {
                // The Cnd entries from here to ePos_CndJumpLine each map one-to-one to an
                // Include_StepPrmt_Cnd key. The loop-count and loop-layer members use keys spelled
                // with Cycle rather than Loop.
                case EnumStepPrmPos.ePos_CndCurr:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndCurr);
                    break;
                case EnumStepPrmPos.ePos_CndVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndVolt);
                    break;
                case EnumStepPrmPos.ePos_CndTime:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndTime);
                    break;
                case EnumStepPrmPos.ePos_CndCap:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndCap);
                    break;
                case EnumStepPrmPos.ePos_CndTempture:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndTmp);
                    break;
                case EnumStepPrmPos.ePos_CndPower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndPower);
                    break;
                case EnumStepPrmPos.ePos_CndResistance:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndIR);
                    break;
                case EnumStepPrmPos.ePos_CndStopCurr:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndStopCurr);
                    break;
                case EnumStepPrmPos.ePos_CndStopVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndStopVolt);
                    break;
                case EnumStepPrmPos.ePos_CndVoltChange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndVoltChange);
                    break;
                case EnumStepPrmPos.ePos_CndBgnStepID:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndBgnStepID);
                    break;
                case EnumStepPrmPos.ePos_CndLoopCount:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndCycleCount);
                    break;
                case EnumStepPrmPos.ePos_CndLoopLayer:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndCycleLayer);
                    break;
                case EnumStepPrmPos.ePos_CndJumpLine:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndJumpLine);
                    break;
                // Both reserved parameter positions return the same CndReservedParam text, so in
                // any list they appear with identical labels. Only their enum values tell them
                // apart.
                case EnumStepPrmPos.ePos_CndReservedParam1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndReservedParam);
                    break;
                case EnumStepPrmPos.ePos_CndReservedParam2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndReservedParam);
                    break;
                // Each Prt entry from here through ePos_PrtDetalVolt maps to its own
                // Include_StepPrmt_Prt key. Upper and lower bounds are separate members with
                // separate labels.
                case EnumStepPrmPos.ePos_PrtVoltUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtVoltUpper);
                    break;
                case EnumStepPrmPos.ePos_PrtVoltLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtVoltLower);
                    break;
                case EnumStepPrmPos.ePos_PrtCurrUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtCurrUpper);
                    break;
                case EnumStepPrmPos.ePos_PrtCurrLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtCurrLower);
                    break;
                case EnumStepPrmPos.ePos_PrtTemptureUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtTmpUpper);
                    break;
                case EnumStepPrmPos.ePos_PrtTemptureLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtTmpLower);
                    break;
                case EnumStepPrmPos.ePos_PrtDelayTime:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtDelayTime);
                    break;
                case EnumStepPrmPos.ePos_PrtDetalVoltTime:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtDetalVoltTime);
                    break;
                case EnumStepPrmPos.ePos_PrtDetalVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtDetaVolt);
                    break;
                // The Rcr entries map to Rcr keys. The temperature member uses a key spelled Tmp
                // while the member is spelled Tempture, so a search for one spelling will not find
                // the other.
                case EnumStepPrmPos.ePos_RcrTimeInterval:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_RcrTimeInterval);
                    break;
                case EnumStepPrmPos.ePos_RcrCurrChange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_RcrCurrChange);
                    break;
                case EnumStepPrmPos.ePos_RcrVoltChange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_RcrVoltChange);
                    break;
                case EnumStepPrmPos.ePos_RcrTemptureChange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_RcrTmpChange);
                    break;
                // The three Plat voltage members map to keys spelled Plfm, numbered 1 to 3 in the
                // same order as the members.
                case EnumStepPrmPos.ePos_PlatVolt1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PlfmVolt1);
                    break;
                case EnumStepPrmPos.ePos_PlatVolt2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PlfmVolt2);
                    break;
                case EnumStepPrmPos.ePos_PlatVolt3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PlfmVolt3);
                    break;
                // Bitmap positions get labels like any other parameter. Positions 2 to 6 appear at
                // separate points in this switch, each with its own key, so all of them need to be
                // found when changing these labels.
                case EnumStepPrmPos.ePos_BitmapInfo2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_BitmapInfo2);
                    break;
                // The Aux entries from here through ePos_AuxPrtDelayTime mirror the main channel's
                // condition, protection and recording groups. Each maps to a key with an Aux
                // prefix. The loop-count member uses a key ending in CountCycle.
                case EnumStepPrmPos.ePos_AuxChlMap:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxChlMap);
                    break;
                case EnumStepPrmPos.ePos_AuxChl:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxChl);
                    break;
                case EnumStepPrmPos.ePos_AuxCndTemptureUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndTmpUpper);
                    break;
                case EnumStepPrmPos.ePos_AuxCndTemptureLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndTmpLower);
                    break;
                case EnumStepPrmPos.ePos_AuxCndVoltUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndVoltUpper);
                    break;
                case EnumStepPrmPos.ePos_AuxCndVoltLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndVoltLower);
                    break;
                case EnumStepPrmPos.ePos_AuxCndCurrUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndCurrUpper);
                    break;
                case EnumStepPrmPos.ePos_AuxCndCurrLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndCurrLower);
                    break;
                case EnumStepPrmPos.ePos_AuxPrtTemptureUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxPrtTmpUpper);
                    break;
                case EnumStepPrmPos.ePos_AuxPrtTemptureLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxPrtTmpLower);
                    break;
                case EnumStepPrmPos.ePos_AuxPrtVoltUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxPrtVoltUpper);
                    break;
                case EnumStepPrmPos.ePos_AuxPrtVoltLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxPrtVoltLower);
                    break;
                case EnumStepPrmPos.ePos_AuxPrtCurrUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxPrtCurrUpper);
                    break;
                case EnumStepPrmPos.ePos_AuxPrtCurrLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxPrtCurrLower);
                    break;
                case EnumStepPrmPos.ePos_AuxRcrTimeInterval:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxRcrTimeInterval);
                    break;
                case EnumStepPrmPos.ePos_AuxRcrCurrChange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxRcrCurrChange);
                    break;
                case EnumStepPrmPos.ePos_AuxRcrVoltChange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxRcrVoltChange);
                    break;
                case EnumStepPrmPos.ePos_AuxRcrTemptureChange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxRcrTmpChange);
                    break;
                case EnumStepPrmPos.ePos_AuxCndTime:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndTime);
                    break;
                case EnumStepPrmPos.ePos_AuxCndBgnStepID:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndBgnStepID);
                    break;
                case EnumStepPrmPos.ePos_AuxCndCountLoop:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCndCountCycle);
                    break;
                // The IRDC scan-time and IRDC temperature bounds have their own keys, separate
                // from both the plain and the Aux temperature entries above.
                case EnumStepPrmPos.ePos_IRDCScanTime:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_IRDCScanTime);
                    break;
                case EnumStepPrmPos.ePos_PrtAuxIRDCTemptureUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtAuxIRDCTmpUpper);
                    break;
                case EnumStepPrmPos.ePos_PrtAuxIRDCTemptureLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtAuxIRDCTmpLower);
                    break;
                case EnumStepPrmPos.ePos_AuxPrtDelayTime:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxPrtDelayTime);
                    break;

                // These scattered members (capacity upper bound, energy condition, single-voltage
                // condition, auxiliary voltage difference, bitmap 3) each map directly to their
                // own Include_StepPrmt key.
                case EnumStepPrmPos.ePos_PrtCapUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtCapUpper);
                    break;
                case EnumStepPrmPos.ePos_CndEng:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndEng);
                    break;

                case EnumStepPrmPos.ePos_CndSingleVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_CndSingleVolt);
                    break;

                case EnumStepPrmPos.ePos_AuxPrtDiffVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxPrtDiffVolt);
                    break;

                case EnumStepPrmPos.ePos_BitmapInfo3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_BitmapInfo3);
                    break;

                // The Telletia block maps each member to a key that mostly repeats the member name
                // without the underscore. Settings numbered 1 to 3 and biases numbered 1 to 3 map
                // to matching numbered keys.
                case EnumStepPrmPos.ePos_Telletia_CCTime:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCCTime);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtVoltUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtVoltUpper);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtVoltLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtVoltLower);
                    break;

                case EnumStepPrmPos.ePos_Telletia_CVSpeedSetting1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCVSpeedSet1);
                    break;

                case EnumStepPrmPos.ePos_Telletia_CVSpeedSetting2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCVSpeedSet2);
                    break;

                case EnumStepPrmPos.ePos_Telletia_CVSpeedSetting3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCVSpeedSet3);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtCurrAbs:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtCurrAbs);
                    break;

                // This Telletia member is the one case in the block whose key drops the Telletia
                // prefix and uses Include_StepPrmt_PrtCurrPerCentage.
                case EnumStepPrmPos.ePos_Telletia_PrtCurrPerCentage:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PrtCurrPerCentage);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtVoltBias1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtVoltBias1);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtVoltBias2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtVoltBias2);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtVoltBias3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtVoltBias3);
                    break;

                case EnumStepPrmPos.ePos_Telletia_VoltDescendErrorCount:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaVoltDescendErrorCount);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtVoltAbs:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtVoltAbs);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtVoltPerCentage:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtVoltPerCentage);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtCurrBias1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtCurrBias1);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtCurrBias2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtCurrBias2);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtCurrBias3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtCurrBias3);
                    break;

                case EnumStepPrmPos.ePos_Telletia_CurrRiseErrorCount:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCurrRiseErrorCount);
                    break;

                case EnumStepPrmPos.ePos_Telletia_VoltRiseErrorCount:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaVoltRiseErrorCount);
                    break;

                case EnumStepPrmPos.ePos_Telletia_DCVDescendSetting1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaDCVDescendSet1);
                    break;

                case EnumStepPrmPos.ePos_Telletia_DCVDescendSetting2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaDCVDescendSet2);
                    break;

                case EnumStepPrmPos.ePos_Telletia_DCVDescendSetting3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaDCVDescendSet3);
                    break;

                case EnumStepPrmPos.ePos_Telletia_VoltJumpValue:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaVoltJumpValue);
                    break;
                    
                case EnumStepPrmPos.ePos_Telletia_POVoltUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPOVoltUpper);
                    break;
                    
                case EnumStepPrmPos.ePos_Telletia_POVoltLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPOVoltLower);
                    break;

                case EnumStepPrmPos.ePos_Telletia_CapMult:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCapMult);
                    break;

                case EnumStepPrmPos.ePos_Telletia_VoltLower_VoltInspect:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaVoltLowerVoltInspect);
                    break;

                case EnumStepPrmPos.ePos_BitmapInfo4:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_BitmapInfo4);
                    break;

                // The DCR condition entries for the main and auxiliary channels each have their
                // own key.
                case EnumStepPrmPos.ePos_DCRCnd:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_DCRCnd);
                    break;

                case EnumStepPrmPos.ePos_Aux_DCRCnd:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxDCRCnd);
                    break;

                // The four cell voltage and temperature bounds take their text from BuildTest_
                // keys rather than Include_StepPrmt_ keys. Their labels therefore change with
                // those entries and match wherever else the same keys are shown.
                case EnumStepPrmPos.ePos_CellVoltUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.BuildTest_CellVoltUpper);
                    break;

                case EnumStepPrmPos.ePos_CellVoltLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.BuildTest_CellVoltLower);
                    break;

                case EnumStepPrmPos.ePos_CellTmpUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.BuildTest_CellTmpUpper);
                    break;

                case EnumStepPrmPos.ePos_CellTmpLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.BuildTest_CellTmpLower);
                    break;

                // The StepCnd members start the per-step condition labels. The first five map to
                // keys StepCnd1 to StepCnd5 in order.
                case EnumStepPrmPos.ePos_StepCnd1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd2);
                    break;

                case EnumStepPrmPos.ePos_StepCnd3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd3);
                    break;

                case EnumStepPrmPos.ePos_StepCnd4:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd4);
                    break;

                case EnumStepPrmPos.ePos_StepCnd5:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd5);
                    break;

                case EnumStepPrmPos.ePos_StepCnd6:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd7:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd8:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd9:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd10:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd11:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd12:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd13:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd14:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd15:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                case EnumStepPrmPos.ePos_StepCnd16:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepCnd1);
                    break;

                // The range, auxiliary CV voltage and pulse entries each map to a key of nearly
                // the same name. ePos_PulseVoltLower and ePos_PulseType are separate positions
                // with separate labels.
                case EnumStepPrmPos.ePos_StepRange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepRng);
                    break;

                case EnumStepPrmPos.ePos_AuxCVVolt:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_AuxCVVolt);
                    break;

                case EnumStepPrmPos.ePos_PulseStepArg:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PulseStepArg);
                    break;

                case EnumStepPrmPos.ePos_PulseVoltLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PulseVoltLower);
                    break;

                case EnumStepPrmPos.ePos_PulseType:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PulseType);
                    break;

                // The CVCap speed and DCVCap descend settings are numbered 1 to 3 and map to
                // matching numbered keys. They are separate from the CVSpeed and DCVDescend
                // settings earlier in the Telletia block.
                case EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCVCapSpeedSet1);
                    break;

                case EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCVCapSpeedSet2);
                    break;

                case EnumStepPrmPos.ePos_Telletia_CVCapSpeedSetting3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaCVCapSpeedSet3);
                    break;

                case EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaDCVCapDescendSet1);
                    break;

                case EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaDCVCapDescendSet2);
                    break;

                case EnumStepPrmPos.ePos_Telletia_DCVCapDescendSetting3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaDCVCapDescendSet3);
                    break;

                // The three record settings map to keys spelled RcrCndSet, numbered 1 to 3 in the
                // same order.
                case EnumStepPrmPos.ePos_RecordSetting1:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_RcrCndSet1);
                    break;

                case EnumStepPrmPos.ePos_RecordSetting2:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_RcrCndSet2);
                    break;

                case EnumStepPrmPos.ePos_RecordSetting3:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_RcrCndSet3);
                    break;

                case EnumStepPrmPos.ePos_PulsePrm:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_PulsePrmt);
                    break;

                case EnumStepPrmPos.ePos_DCRPrm:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_DCRPrmt);
                    break;

                case EnumStepPrmPos.ePos_BitmapInfo5:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_BitmapInfo5);
                    break;

                // The recording change for resistance is listed here apart from the other Rcr
                // entries and has its own key.
                case EnumStepPrmPos.ePos_RcrResistanceChange:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_RcrResistanceChange);
                    break;

                case EnumStepPrmPos.ePos_BitmapInfo6:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_BitmapInfo6);
                    break;

                // The rest-current bounds map lower to the lower key and upper to the upper key,
                // even though lower is listed first.
                case EnumStepPrmPos.ePos_Telletia_PrtRestCurrLower:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtRestCurrLower);
                    break;

                case EnumStepPrmPos.ePos_Telletia_PrtRestCurrUpper:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_TelletiaPrtRestCurrUpper);
                    break;

                case EnumStepPrmPos.ePos_StepFlag:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_StepFlag);
                    break;

                // The label for ePos_dRatedCap comes from the BuildTest_CurrRatio key. Its text is
                // whatever that key holds, regardless of the member's name.
                case EnumStepPrmPos.ePos_dRatedCap:
                    strResult = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRatio);
                    break;

                // This label and the SIM file label below are fixed literals that are not passed
                // through multLangMng. They come out the same in every language setting.
                case EnumStepPrmPos.ePos_ConstomVarValue:
                    strResult = "自定义工步参数值";
                    break;

                case EnumStepPrmPos.ePos_SIMFileName:
                    strResult = "SIM 文件";
                    break;

                // Builds the label for unknown positions as the invalid-position text plus the
                // value as eight uppercase hex digits. For example, 42 appends "(0x0000002A)".
                // Under the default unchecked conversion, a negative value such as -1 shows as
                // "(0xFFFFFFFF)".
                default:
                    strResult = multLangMng.GetLangStr(EnumLangID.Include_StepPrmt_InvalidPrmtPos)
                        + string.Format("(0x{0:X8})", (uint)eStepPrmPos);
                    break;
            }


            // Like EnumStepTypeToStr, every branch assigns strResult before this single return.
            return strResult;
        }

        /// <summary>
        /// Checks a proposed file name for length and for a fixed set of characters, returning true
        /// only if both checks pass. strFileName must not be null, because reading Length on a null
        /// reference throws NullReferenceException before any check runs. The name is treated as a
        /// single name, so any path separator makes it fail.
        /// </summary>
        public static bool IsFileNameValid(String strFileName)
        {
            // Rejects empty names and names longer than 255 UTF-16 characters. A 255-character
            // name passes this test and a 256-character one fails. Because Length counts UTF-16
            // code units, a character stored as a surrogate pair counts as two.
            if ((0 == strFileName.Length) || (strFileName.Length > 255))
            {
                return false;
            }

            // The names rejected here are exactly those containing one of these ten characters:
            // both slash directions, the double quote, colon, asterisk, question mark, both angle
            // brackets, the vertical bar and tab. No other character is tested. To reject another
            // character, add it to this array; the loop below picks it up with no other change.
            char[] chkCharArr =
            {
                '/',
                '\\',
                '"',
                ':',
                '*',
                '?',
                '<',
                '>',
                '|',
                '\t',
            };

            int i;
            // Scans the name once per forbidden character and stops at the first one found. For
            // example, "run:01.csv" fails when ':' is reached, while "run_01.csv" goes through all
            // ten checks and passes.
            for (i = 0; i < chkCharArr.Length; i++)
            {
                // IndexOf(char) compares exact characters, so the result does not depend on
                // culture or letter case. A return of -1 means that character does not occur
                // anywhere in the name.
                if (-1 != strFileName.IndexOf(chkCharArr[i]))
                {
                    return false;
                }
            }

            // Reached only when the length is between 1 and 255 and none of the listed characters
            // is present.
            return true;
        }
    }
}
