/*
 * Converts a test step between the step model StepInfoT and the list-row record ITEM_VALUE_SINGLE
 * in both directions, and opens in-place editor controls over ListView cells. Reading uses the
 * item's bitMap presence flags to decide which sections to take, and hands the stop condition to
 * getStopCondParamFromListItem, which fills stop-condition slot 0. Writing chooses modeArg from
 * the step's control-parameter bits and calls setStopCondParamToListItem and
 * setInitEndingStepToListItem, which OR the matching flags into bitMap. Both directions pair bit 5
 * with eUnit_RateStatic and bit 6 with eUnit_RateDynamic, and custom steps add bit 1 for
 * eUnit_Volt and bit 7 for eUnit_Power. Each editor method places one shared control over the
 * clicked sub-item, copies in its text, stores the sub-item in Tag and gives the control focus.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        /**
         * @brief get step info in user list item
         *
         * @param StepInfo stepInfo
         * @param ITEM_VALUE_SINGLE ItemInfo
         */
        private void GetStepInfoTFromListItem(ref StepInfoT stepInfo, ITEM_VALUE_SINGLE ItemInfo)
        {
            // The identity fields are copied before the switch, so every step type gets its line,
            // step ID and type from the item. This includes types whose case is empty and types
            // with no case at all.
            stepInfo.wStepLineID = ItemInfo.dwLineID;
            stepInfo.dwStepID   = ItemInfo.dwStepID;
            stepInfo.btStepType = ItemInfo.dwStepType;

            // Each case reads only the bitMap sections that fit its step type. A stop-condition,
            // init or ending section whose flag is missing is reset to its disabled state, but a
            // missing mode section leaves the step's control fields untouched.
            switch (ItemInfo.dwStepType)
            {
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stRest:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    // The mode section is read only when the item says it carries one. Without
                    // pos_modePara, the control bits and dCtlParamValue keep whatever the step
                    // already held.
                    if ((ItemInfo.bitMap & bts_single_new.pos_modePara) > 0)
                    {
                        // The control bits are cleared first, so plain volt, current, power,
                        // resistance and cycle-end modes leave no rate bit behind. For the current
                        // types, the write path turns "neither bit 5 nor bit 6" back into
                        // eUnit_Curr, so a leftover bit would change the mode on the next save.
                        stepInfo.ClearCtrlPrmBit();

                        if ((ItemInfo.modeArg == EnumUnitType.eUnit_Volt) || (ItemInfo.modeArg == EnumUnitType.eUnit_Curr) ||
                            (ItemInfo.modeArg == EnumUnitType.eUnit_Power) || (ItemInfo.modeArg == EnumUnitType.eUnit_IR) ||
                            (ItemInfo.modeArg == EnumUnitType.eUnit_CycleEnd))
                        {
                            // When the item marks its value as set by a variable, the number is
                            // not copied and dCtlParamValue keeps its previous value. The flag
                            // itself is not stored into boCtlParamValType on this path.
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                            }
                        }
                        else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateStatic)
                        {
                            // Rate-static values share the dCtlParamValue field. Only control bit
                            // 5 sets them apart, and SetStepInfoTToListItem checks that bit to
                            // restore eUnit_RateStatic.
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                            }
                            // This second clear leaves bit 5 as the only control bit set for a
                            // rate-static step.
                            stepInfo.ClearCtrlPrmBit();
                            stepInfo.SetCtrlPrmBit(5, true);
                        }
                        else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateDynamic)
                        {
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                            }
                            // Rate-dynamic works like rate-static but uses bit 6. For example,
                            // modeArg eUnit_RateDynamic with value 0.5 gives dCtlParamValue 0.5
                            // with only bit 6 set, and that writes back as eUnit_RateDynamic, 0.5.
                            stepInfo.ClearCtrlPrmBit();
                            stepInfo.SetCtrlPrmBit(6, true);
                        }
                    }

                    //get endCond cancellation
                    if ((ItemInfo.bitMap & bts_single_new.pos_endCond) > 0)
                    {
                        // Only stop-condition slot 0 is used. The helper replaces it with a new
                        // object built from the item's end-condition fields and enables bit 0.
                        getStopCondParamFromListItem(ref stepInfo, ItemInfo);
                    }
                    else
                    {
                        // Without an end condition, the slot's enable bit is cleared and the slot
                        // is emptied. setStopCondParamToListItem needs both, so it will skip this
                        // condition on the way back.
                        stepInfo.SetStopCondPrmBit(0, false);
                        stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                    }

                    if ((ItemInfo.bitMap & bts_single_new.pos_initStep) > 0)
                    {
                        // The init-step ID and flag are taken together, and only when pos_initStep
                        // is present.
                        stepInfo.dwInitStepID = ItemInfo.dwInitStep;
                        stepInfo.boInitStep = (bool)ItemInfo.m_bInitStep;
                    }
                    else
                    {
                        // A missing flag resets the pair to false and zero. These are the same
                        // values setInitEndingStepToListItem writes for a disabled init step, so
                        // the pair survives a round trip.
                        stepInfo.boInitStep = false;
                        stepInfo.dwInitStepID = 0;
                    }

                    if ((ItemInfo.bitMap & bts_single_new.pos_endingStep) > 0)
                    {
                        // The ending step follows the same pattern as the init step, gated by
                        // pos_endingStep.
                        stepInfo.dwEndingStepID = ItemInfo.dwEndingStepID;
                        stepInfo.boEndingStep = ItemInfo.m_bEndingStep;
                    }
                    else
                    {
                        stepInfo.boEndingStep = false;
                        stepInfo.dwEndingStepID = 0;
                    }
                    break;

                // Custom steps keep each target in its own place. Voltage goes to dCtlVoltValue
                // with bit 1, power goes to dCtlParam1Value with bit 7, and current and both rates
                // go to dCtlParamValue.
                case EnumStepType.stConstom:
                    if ((ItemInfo.bitMap & bts_single_new.pos_modePara) > 0)
                    {
                        if (ItemInfo.modeArg == EnumUnitType.eUnit_Volt)
                        {
                            stepInfo.ClearCtrlPrmBit();
                            // Bit 1 is the first bit the write path checks for a custom step. When
                            // set, it restores eUnit_Volt and reads the value back from
                            // dCtlVoltValue.
                            stepInfo.SetCtrlPrmBit(1, true);
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                stepInfo.dCtlVoltValue = ItemInfo.modeArgValue;
                            }
                        }
                        else if (ItemInfo.modeArg == EnumUnitType.eUnit_Curr)
                        {
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                            }
                            // Current has no bit of its own. Clearing every control bit makes the
                            // write path fall through to its last branch, which reports
                            // eUnit_Curr.
                            stepInfo.ClearCtrlPrmBit();
                        }
                        else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateStatic)
                        {
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                            }
                            stepInfo.ClearCtrlPrmBit();
                            stepInfo.SetCtrlPrmBit(5, true);
                        }
                        else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateDynamic)
                        {
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                            }
                            stepInfo.ClearCtrlPrmBit();
                            stepInfo.SetCtrlPrmBit(6, true);
                        }
                        else if (ItemInfo.modeArg == EnumUnitType.eUnit_Power)
                        {
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                // Power goes to dCtlParam1Value instead of dCtlParamValue, and bit
                                // 7 tells the write path to read it from there.
                                stepInfo.dCtlParam1Value = ItemInfo.modeArgValue;
                            }
                            stepInfo.ClearCtrlPrmBit();
                            stepInfo.SetCtrlPrmBit(7, true);
                        }
                    }

                    //get endCond cancellation
                    if ((ItemInfo.bitMap & bts_single_new.pos_endCond) > 0)
                    {
                        // The stop condition, init step and ending step are handled exactly as in
                        // the charge/discharge group above.
                        getStopCondParamFromListItem(ref stepInfo, ItemInfo);
                    }
                    else
                    {
                        stepInfo.SetStopCondPrmBit(0, false);
                        stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                    }

                    if ((ItemInfo.bitMap & bts_single_new.pos_initStep) > 0)
                    {
                        stepInfo.dwInitStepID = ItemInfo.dwInitStep;
                        stepInfo.boInitStep = (bool)ItemInfo.m_bInitStep;
                    }
                    else
                    {
                        stepInfo.boInitStep = false;
                        stepInfo.dwInitStepID = 0;
                    }

                    if ((ItemInfo.bitMap & bts_single_new.pos_endingStep) > 0)
                    {
                        stepInfo.dwEndingStepID = ItemInfo.dwEndingStepID;
                        stepInfo.boEndingStep = ItemInfo.m_bEndingStep;
                    }
                    else
                    {
                        stepInfo.boEndingStep = false;
                        stepInfo.dwEndingStepID = 0;
                    }
                    break;

                // Condition steps accept every mode unit in one check and copy only the value.
                // Unlike the other groups, they do not clear or set control bits here, and they
                // read no init or ending step.
                case EnumStepType.stCondition:
                    //获取步次控制类型
                    if ((ItemInfo.bitMap & bts_single_new.pos_modePara) > 0)
                    {
                        if ((ItemInfo.modeArg == EnumUnitType.eUnit_Volt) || (ItemInfo.modeArg == EnumUnitType.eUnit_Curr) ||
                            (ItemInfo.modeArg == EnumUnitType.eUnit_RateStatic) || (ItemInfo.modeArg == EnumUnitType.eUnit_RateDynamic) ||
                            (ItemInfo.modeArg == EnumUnitType.eUnit_Power) || (ItemInfo.modeArg == EnumUnitType.eUnit_IR) ||
                            (ItemInfo.modeArg == EnumUnitType.eUnit_CycleEnd))
                        {
                            //截止值为可变性值的说明
                            if (!ItemInfo.m_bModeArgValueSetVar)
                            {
                                // The same variable-value rule applies: when the value comes from
                                // a variable, the old dCtlParamValue is kept.
                                stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                            }
                        }
                    }

                    //get endCond cancellation
                    if ((ItemInfo.bitMap & bts_single_new.pos_endCond) > 0)
                    {
                        getStopCondParamFromListItem(ref stepInfo, ItemInfo);
                    }
                    else
                    {
                        stepInfo.SetStopCondPrmBit(0, false);
                        stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                    }
                    break;

                // Cycle steps read their value under pos_modeParaValue, not pos_modePara, and set
                // no control bits or mode unit.
                case EnumStepType.stCycle:

                    //get mode param value
                    if ((ItemInfo.bitMap & bts_single_new.pos_modeParaValue) > 0)
                    {
                        // Unlike the other types, the value is copied without checking
                        // m_bModeArgValueSetVar. The value type is then forced to numeric (false),
                        // so a cycle value is treated as a plain number after reading.
                        stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                        stepInfo.boCtlParamValType = false;
                    }

                    //get endCond cancellation
                    if ((ItemInfo.bitMap & bts_single_new.pos_endCond) > 0)
                    {
                        getStopCondParamFromListItem(ref stepInfo, ItemInfo);
                    }
                    else
                    {
                        stepInfo.SetStopCondPrmBit(0, false);
                        stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                    }

                    if ((ItemInfo.bitMap & bts_single_new.pos_initStep) > 0)
                    {
                        stepInfo.dwInitStepID = ItemInfo.dwInitStep;
                        stepInfo.boInitStep = (bool)ItemInfo.m_bInitStep;
                    }
                    else
                    {
                        stepInfo.boInitStep = false;
                        stepInfo.dwInitStepID = 0;
                    }

                    if ((ItemInfo.bitMap & bts_single_new.pos_endingStep) > 0)
                    {
                        stepInfo.dwEndingStepID = ItemInfo.dwEndingStepID;
                        stepInfo.boEndingStep = ItemInfo.m_bEndingStep;
                    }
                    else
                    {
                        stepInfo.boEndingStep = false;
                        stepInfo.dwEndingStepID = 0;
                    }
                    break;

                // Pause steps have no mode parameter and only carry init and ending step links.
                case EnumStepType.stPause:
                    if ((ItemInfo.bitMap & bts_single_new.pos_initStep) > 0)
                    {
                        stepInfo.dwInitStepID = ItemInfo.dwInitStep;
                        stepInfo.boInitStep = (bool)ItemInfo.m_bInitStep;
                    }
                    else
                    {
                        stepInfo.boInitStep = false;
                        stepInfo.dwInitStepID = 0;
                    }

                    if ((ItemInfo.bitMap & bts_single_new.pos_endingStep) > 0)
                    {
                        stepInfo.dwEndingStepID = ItemInfo.dwEndingStepID;
                        stepInfo.boEndingStep = ItemInfo.m_bEndingStep;
                    }
                    else
                    {
                        stepInfo.boEndingStep = false;
                        stepInfo.dwEndingStepID = 0;
                    }

                    // For pause steps, the stop condition is cleared whatever the item's bitMap
                    // says.
                    stepInfo.SetStopCondPrmBit(0, false);
                    stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                    break;

                // These types carry nothing beyond the identity fields copied before the switch.
                case EnumStepType.stStop:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPCCCV:
                    break;
            }
        }

        /**
         * @brief get stopcondparam info in user list item
         *
         * @param StepInfo stepInfo
         * @param ITEM_VALUE_SINGLE ItemInfo
         */
        private void getStopCondParamFromListItem(ref StepInfoT stepInfo, ITEM_VALUE_SINGLE ItemInfo)
        {
            //get endCond cancellation
            if ((ItemInfo.bitMap & bts_single_new.pos_endCond) > 0)
            {
                // A new object is built on each call, so the step never shares a StopCondParam
                // instance with an earlier read. The helper checks pos_endCond again itself, so
                // calling it without that flag leaves slot 0 unchanged.
                StopCondParam stopCondParam = new StopCondParam();
                // The target enum is stored as UInt32. setStopCondParamToListItem casts it back to
                // EnumUnitType, so the value keeps its number across a round trip.
                stopCondParam.endCond = (UInt32)ItemInfo.endCond;                    //get stopCond target
                stopCondParam.endCondOtherID = ItemInfo.endCondID;    //get stopCond target's ID
                stopCondParam.endCondOp = ItemInfo.endCondOp;  //get stopCond Operation
                // The value-type flag, the variable ID and the numeric value are all copied,
                // whichever one the flag selects.
                stopCondParam.m_bEndCondValueType = ItemInfo.m_bEndCondValueSetVar;    //get stopCond value type
                stopCondParam.endCondValID = ItemInfo.endCondValVarID;          //get stopCond variate
                stopCondParam.endCondValue = ItemInfo.endCondValue;
                stopCondParam.dwJumpType = ItemInfo.dwJumpType;    //get jump type
                stopCondParam.dwJumpNo = ItemInfo.dwJumpNo;        //get jump step no
                stopCondParam.m_bCallPrm = ItemInfo.m_bCallPrm;    //get call prm enable or unable
                stopCondParam.dwCallPrm = ItemInfo.dwCallPrm;      //get call prm  no

                stopCondParam.m_bSetSMB = ItemInfo.m_bSetSMB;        //get write SMB enable or unable
                stopCondParam.dwSetSMBID = ItemInfo.dwSetSMBID;      //get SMB no
                stopCondParam.m_bSetBusEx = ItemInfo.m_bSetBusEx;    //get write bus enable or unable
                stopCondParam.dwSetBusExID = ItemInfo.dwSetBusExID;  //get bus no
                stopCondParam.nDelayTime = ItemInfo.nDelayTime;      //get delay time

                // Storing into slot 0 and then enabling bit 0 makes the condition visible to
                // setStopCondParamToListItem, which needs both.
                stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = stopCondParam;
                stepInfo.SetStopCondPrmBit(0, true);
            }
        }

        /**
         * @brief set step info in user list item from step info
         *
         * @param ref ITEM_VALUE_SINGLE itemInfo
         * @param StepInfo stepInfo
         */
        private void SetStepInfoTToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            // The identity fields are written for every step type, including those that have no
            // case or an empty one.
            itemInfo.dwLineID = stepInfo.wStepLineID;
            itemInfo.dwStepID = stepInfo.dwStepID;
            itemInfo.dwStepType = stepInfo.btStepType;

            // Apart from stConditionAdd, bits are only ever added here with |=. So flags already
            // on the incoming item stay set; for example, an item that arrives with pos_endCond
            // keeps it even if the step has no enabled stop condition.
            switch (stepInfo.btStepType)
            {
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                    //bitMap
                    itemInfo.bitMap |= bts_single_new.pos_modePara;

                    //mode arg
                    if (stepInfo.IsEnableCtrlPrmBit(5))
                    {
                        // Bit 5 is checked before bit 6, so a step with both set reports
                        // rate-static. With neither bit set, the unit falls back to eUnit_Curr.
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(6))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;
                    }
                    else
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;
                    }

                    // The value and its variable flag are written together, and pos_modeParaValue
                    // marks that the value is present.
                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Voltage steps have a fixed unit, so the control bits are not checked.
                case EnumStepType.stChgVolt:
                case EnumStepType.stDChgVolt:
                    //bitMap
                    itemInfo.bitMap |= bts_single_new.pos_modePara;

                    //mode arg
                    itemInfo.modeArg = EnumUnitType.eUnit_Volt;

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Power steps report eUnit_Power and take their value from dCtlParamValue. Only
                // custom steps use dCtlParam1Value.
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                    //bitMap
                    itemInfo.bitMap |= bts_single_new.pos_modePara;

                    //mode arg
                    itemInfo.modeArg = EnumUnitType.eUnit_Power;

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Current-then-voltage steps use the same rate precedence as plain current steps:
                // bit 5, then bit 6, else current.
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgCurrVolt:
                    //bitMap
                    itemInfo.bitMap |= bts_single_new.pos_modePara;

                    //mode arg
                    if (stepInfo.IsEnableCtrlPrmBit(5))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic;
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(6))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;
                    }
                    else
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;
                    }

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Power-then-voltage steps report only eUnit_Power with the dCtlParamValue number.
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    //bitMap
                    itemInfo.bitMap |= bts_single_new.pos_modePara;

                    //mode arg
                    itemInfo.modeArg = EnumUnitType.eUnit_Power;

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Resistance steps report eUnit_IR with the dCtlParamValue number.
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                    //bitMap
                    itemInfo.bitMap |= bts_single_new.pos_modePara;

                    //mode arg
                    itemInfo.modeArg = EnumUnitType.eUnit_IR;

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Assigning 0 removes every presence flag, including any already on the incoming
                // item. The item's data fields are left as they were.
                case EnumStepType.stConditionAdd:
                    //bitMap
                    itemInfo.bitMap = 0;
                    break;

                case EnumStepType.stRest:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                    // These types send no mode unit and no mode presence flag, only the value-type
                    // flag, followed by the stop condition and init/ending links.
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Cycle steps set no modeArg; only the value and its flag are sent.
                // GetStepInfoTFromListItem reads them back under pos_modeParaValue.
                case EnumStepType.stCycle:
                    //bitMap
                    itemInfo.bitMap |= bts_single_new.pos_modePara;

                    itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Pause steps send only their init and ending step links. Their stop condition is
                // not written.
                case EnumStepType.stPause:
                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                case EnumStepType.stStop:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPCCCV:
                    break;

                // Bits are checked in the order 1, 5, 6, 7, which mirrors the read path. A step
                // with both bits 1 and 7 set reports voltage from dCtlVoltValue, and a step with
                // none of them reports current from dCtlParamValue.
                case EnumStepType.stConstom:
                    //bitMap
                    itemInfo.bitMap |= bts_single_new.pos_modePara;

                    //mode arg
                    if (stepInfo.IsEnableCtrlPrmBit(1))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Volt;
                        itemInfo.modeArgValue = stepInfo.dCtlVoltValue;    //get mode arg
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(5))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(6))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(7))
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Power;
                        itemInfo.modeArgValue = stepInfo.dCtlParam1Value;    //get mode arg
                    }
                    else
                    {
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }
                    // The variable flag and pos_modeParaValue are set whichever branch was taken.
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                    itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);

                    //Init step
                    setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    break;

                // Condition steps map bits 1, 2, 5, 6, 7 and 8 to Volt, CycleEnd, RateStatic,
                // RateDynamic, Power and Curr, checked in that order, and all read dCtlParamValue.
                // If none of these bits is set, no mode flags are added and modeArg keeps the
                // item's earlier value.
                case EnumStepType.stCondition:
                    //bitMap
                    if (stepInfo.IsEnableCtrlPrmBit(1))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;

                        //mode arg
                        itemInfo.modeArg = EnumUnitType.eUnit_Volt;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(2))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;

                        //mode arg
                        itemInfo.modeArg = EnumUnitType.eUnit_CycleEnd;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(5))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;

                        //mode arg
                        itemInfo.modeArg = EnumUnitType.eUnit_RateStatic;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(6))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;

                        //mode arg
                        itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(7))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;

                        //mode arg
                        itemInfo.modeArg = EnumUnitType.eUnit_Power;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }
                    else if (stepInfo.IsEnableCtrlPrmBit(8))
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;

                        //mode arg
                        itemInfo.modeArg = EnumUnitType.eUnit_Curr;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;    //get mode arg
                    }

                    //mode arg
                    itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;

                    //setStopCondParamToListItem
                    setStopCondParamToListItem(ref itemInfo, stepInfo);
                    // Condition steps write no init or ending step, which matches the read path,
                    // where this type ignores them.
                    break;
            }
        }

        /**
         * @brief set stop condition info in user list item from step info
         *
         * @param ref ITEM_VALUE_SINGLE itemInfo
         * @param StepInfo stepInfo
         */
        private void setStopCondParamToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            //StopParam
            if ((stepInfo.m_vcStopParamS.m_vcStopCondParam[0] != null)
              && stepInfo.IsEnableStopCondPrmBit(0))
            {
                // This runs only when slot 0 exists and its enable bit is set. Otherwise the
                // item's stop-condition fields and flags are left exactly as they arrived.
                itemInfo.bitMap |= bts_single_new.pos_endCond;
                itemInfo.endCond       = (EnumUnitType)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCond;    //get stopCond target
                // The target ID, and later the variable ID, jump number, call number and SMB/bus
                // IDs, are cast to UInt32 for the item.
                itemInfo.endCondID     = (UInt32)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID;   //get stopCond target's ID
                itemInfo.bitMap |= bts_single_new.pos_endCondOp;

                itemInfo.endCondOp     = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondOp;       //get stopCond Operation

                itemInfo.bitMap |= bts_single_new.pos_endCondValue;
                // Both the numeric value and the variable ID are sent under one pos_endCondValue
                // flag, and m_bEndCondValueSetVar tells which applies.
                itemInfo.endCondValue  = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondValue;    //get stopCond value
                itemInfo.endCondValVarID = (UInt32)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondValID; //get stopCond value variate

                itemInfo.m_bEndCondValueSetVar = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType;    //get stopCond value type

                // The jump number and jump type share pos_jumpStepNo. The call-parameter fields
                // that follow have no presence flag of their own and are copied with every enabled
                // condition.
                itemInfo.bitMap |= bts_single_new.pos_jumpStepNo;
                itemInfo.dwJumpNo   = (UInt32)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo;       //get jump step no
                itemInfo.dwJumpType = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwJumpType;     //get jump type

                itemInfo.m_bCallPrm = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bCallPrm;    //set call prm enable or unable
                itemInfo.dwCallPrm  = (UInt32)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwCallPrm;      //set call prm  no

                // One pos_setSMB flag covers both the SMB and the bus fields.
                itemInfo.bitMap |= bts_single_new.pos_setSMB;
                itemInfo.m_bSetSMB   = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bSetSMB;        //set write SMB enable or unable
                itemInfo.dwSetSMBID  = (UInt32)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwSetSMBID;      //set write SMB no
                itemInfo.m_bSetBusEx = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bSetBusEx;    //set write bus enable or unable
                itemInfo.dwSetBusExID = (UInt32)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwSetBusExID;  //set write bus no

                // When an SMB write is enabled, the bus ID copied just above may be replaced using
                // the SMB table in mainForm.m_SetSMBsts. This step has to follow the plain copy,
                // because it overrides it.
                if (itemInfo.m_bSetSMB)
                {
                    SetSMBStS tmpSetSMBsts = mainForm.m_SetSMBsts;
                    SetSMBSt tmpSetSmb = new SetSMBSt();
                    // This is the index guard. For example, with Count 2 and dwSetSMBID 3, no
                    // lookup is made and the copied bus ID stays.
                    if (tmpSetSMBsts.m_vcSetSMBStS.Count > itemInfo.dwSetSMBID)
                    {
                        tmpSetSmb = tmpSetSMBsts.m_vcSetSMBStS[(int)itemInfo.dwSetSMBID];
                        // Only an entry with btReadWrite 5 and btActionAddr 0 or 1 replaces the
                        // bus ID, with one of two fixed constants. Any other action address keeps
                        // the copied value.
                        if (tmpSetSmb.btReadWrite == 5)
                        {
                            if (tmpSetSmb.btActionAddr == 0)
                            {
                                itemInfo.dwSetBusExID = 1234567892u;
                            }
                            else if (tmpSetSmb.btActionAddr == 1)
                            {
                                itemInfo.dwSetBusExID = 1234567891u;
                            }
                        }
                    }
                }

                // The delay time is sent under pos_endTime.
                itemInfo.bitMap |= bts_single_new.pos_endTime;
                itemInfo.nDelayTime = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].nDelayTime;    //get delay time
            }
        }

        /**
         * @brief set init and ending step info in user list item from step info
         *
         * @param ref ITEM_VALUE_SINGLE itemInfo
         * @param StepInfo stepInfo
         */
        private void setInitEndingStepToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            //Init step
            if (stepInfo.boInitStep)
            {
                // An enabled init step sets the flag, the presence bit and the ID together.
                itemInfo.m_bInitStep = true;
                itemInfo.bitMap |= bts_single_new.pos_initStep;
                itemInfo.dwInitStep = stepInfo.dwInitStepID;
            }
            else
            {
                // A disabled init step resets only the flag and the ID. A pos_initStep bit already
                // on the item is not removed.
                itemInfo.m_bInitStep = false;
                itemInfo.dwInitStep = 0;
            }

            //Ending step
            if (stepInfo.boEndingStep)
            {
                // The ending step follows the same rule, using pos_endingStep.
                itemInfo.m_bEndingStep = true;
                itemInfo.bitMap |= bts_single_new.pos_endingStep;
                itemInfo.dwEndingStepID = stepInfo.dwEndingStepID;
            }
            else
            {
                // The ending step id is reset to 0 when disabled, matching the read path's reset.
                itemInfo.m_bEndingStep = false;
                itemInfo.dwEndingStepID = 0;
            }
        }

        /// <summary>
        /// edit the step name.
        /// </summary>
        private void editStepNameItem(ListViewItem.ListViewSubItem subItem)
        {
            if (subItem != null)
            {
                // Combo-box editors sit one pixel right of the cell, one pixel higher and one
                // pixel narrower. For example, cell bounds (100, 40, 80, 20) give an editor at
                // (101, 39, 79, 20).
                Rectangle subItemRect = subItem.Bounds;
                this.cbxStepName.Bounds
                        = new Rectangle(subItemRect.Left + 1, subItemRect.Top - 1, subItemRect.Width - 1, subItemRect.Height);
                // The editor starts with the cell's current text, so it opens showing the existing
                // value.
                this.cbxStepName.Text = subItem.Text;
                this.cbxStepName.Visible = true;
                Misc.BringToFrontOfList(this.cbxStepName);
                // Tag holds the sub-item being edited, so code that later reads the editor can
                // find the cell it belongs to.
                this.cbxStepName.Tag = subItem;
                // Select and Focus are called so the combo box takes keyboard input as soon as it
                // appears.
                this.cbxStepName.Select();
                this.cbxStepName.Focus();
            }
        }

        /// <summary>
        /// edit the step param.
        /// </summary>
        private void editStepParamItem(ListViewItem.ListViewSubItem subItem)
        {
            // This uses the same placement and Tag pattern as the step-name editor, with the
            // cbxStepParam combo box.
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                this.cbxStepParam.Bounds
                        = new Rectangle(subItemRect.Left + 1, subItemRect.Top - 1, subItemRect.Width - 1, subItemRect.Height);
                this.cbxStepParam.Text = subItem.Text;
                this.cbxStepParam.Visible = true;
                Misc.BringToFrontOfList(this.cbxStepParam);
                this.cbxStepParam.Tag = subItem;
                this.cbxStepParam.Select();
                this.cbxStepParam.Focus();

            }
        }

        /// <summary>
        /// edit the step param value.
        /// </summary>
        private void editStepParamValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            // Besides opening the text editor, this stores the time from GetCurrentTimeUnix in
            // u64TimeStepParam once focus is set.
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                // Text-box editors are inset by two pixels left, five pixels down and three pixels
                // in width and height. For example, cell bounds (100, 40, 80, 20) give (102, 45,
                // 77, 17).
                this.txtStepParam.Bounds
                        = new Rectangle(subItemRect.Left + 2, subItemRect.Top + 5, subItemRect.Width - 3, subItemRect.Height - 3);
                // The borderless text box takes the caller's ckColor as its background, so it sits
                // inside the cell's colouring.
                this.txtStepParam.BorderStyle = BorderStyle.None;
                this.txtStepParam.Text = subItem.Text;
                this.txtStepParam.BackColor = ckColor;
                this.txtStepParam.Visible = true;
                Misc.BringToFrontOfList(this.txtStepParam);
                this.txtStepParam.Tag = subItem;
                this.txtStepParam.Select();
                this.txtStepParam.Focus();

                //step default type parameter.
                u64TimeStepParam = GetCurrentTimeUnix();
            }
        }

        /// <summary>
        /// edit the stop cond.
        /// </summary>
        private void editStopCondItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            // This works like the step-parameter text editor but uses txtStopCond and records no
            // timestamp.
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                this.txtStopCond.Bounds
                        = new Rectangle(subItemRect.Left + 2, subItemRect.Top + 5, subItemRect.Width - 3, subItemRect.Height - 3);
                this.txtStopCond.BorderStyle = BorderStyle.None;
                this.txtStopCond.Text = subItem.Text;
                this.txtStopCond.BackColor = ckColor;
                this.txtStopCond.Visible = true;
                Misc.BringToFrontOfList(this.txtStopCond);
                this.txtStopCond.Tag = subItem;
                this.txtStopCond.Select();
                this.txtStopCond.Focus();

            }
        }

        /// <summary>
        /// select the stop cond.
        /// </summary>
        private void selectStopCondItem(ListViewItem.ListViewSubItem subItem)
        {
            // This opens the cbxStopCond combo box over the cell, using the same placement and Tag
            // pattern as the other combo editors.
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                this.cbxStopCond.Bounds
                        = new Rectangle(subItemRect.Left + 1, subItemRect.Top - 1, subItemRect.Width - 1, subItemRect.Height);
                this.cbxStopCond.Text = subItem.Text;
                this.cbxStopCond.Visible = true;
                Misc.BringToFrontOfList(this.cbxStopCond);
                this.cbxStopCond.Tag = subItem;
                this.cbxStopCond.Select();
                this.cbxStopCond.Focus();
            }
        }

        /// <summary>
        /// edit the StopCond Opr.
        /// </summary>
        private void editStopCondOprItem(ListViewItem.ListViewSubItem subItem)
        {
            // The operator is chosen in cbxStopOpr, placed and tagged like the other combo
            // editors.
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                this.cbxStopOpr.Bounds
                        = new Rectangle(subItemRect.Left + 1, subItemRect.Top - 1, subItemRect.Width - 1, subItemRect.Height);
                this.cbxStopOpr.Text = subItem.Text;
                this.cbxStopOpr.Visible = true;
                Misc.BringToFrontOfList(this.cbxStopOpr);
                this.cbxStopOpr.Tag = subItem;
                this.cbxStopOpr.Select();
                this.cbxStopOpr.Focus();

            }
        }

        /// <summary>
        /// edit the step Cond value.
        /// </summary>
        private void editStopCondValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            // The stop-condition value is edited in txtStopOpr, which keeps its existing border
            // style, unlike txtStepParam and txtStopCond. It also records the time in
            // u64TimeStopOpr once focus is set.
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                this.txtStopOpr.Bounds
                        = new Rectangle(subItemRect.Left + 2, subItemRect.Top + 5, subItemRect.Width - 3, subItemRect.Height - 3);
                this.txtStopOpr.Text = subItem.Text;
                this.txtStopOpr.BackColor = ckColor;
                this.txtStopOpr.Visible = true;
                Misc.BringToFrontOfList(this.txtStopOpr);
                this.txtStopOpr.Tag = subItem;
                this.txtStopOpr.Select();
                this.txtStopOpr.Focus();

                //stop condition default Operator.
                u64TimeStopOpr = GetCurrentTimeUnix();
            }
        }

        /// <summary>
        /// edit the end time.
        /// </summary>
        private void editEndTimeValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            // The end time is edited in txtEndTime, with the text-box insets and ckColor
            // background, and its border style is not changed.
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                this.txtEndTime.Bounds
                        = new Rectangle(subItemRect.Left + 2, subItemRect.Top + 5, subItemRect.Width - 3, subItemRect.Height - 3);
                this.txtEndTime.Text = subItem.Text;
                this.txtEndTime.BackColor = ckColor;
                this.txtEndTime.Visible = true;
                Misc.BringToFrontOfList(this.txtEndTime);
                this.txtEndTime.Tag = subItem;
                this.txtEndTime.Select();
                this.txtEndTime.Focus();
            }
        }

        /// <summary>
        /// edit the jump to.
        /// </summary>
        private void editJumpToItem(ListViewItem.ListViewSubItem subItem)
        {
            // The jump target is chosen in cbxJumpTo, placed and tagged like the other combo
            // editors.
            if (subItem != null)
            {
                Rectangle subItemRect = subItem.Bounds;
                this.cbxJumpTo.Bounds
                        = new Rectangle(subItemRect.Left + 1, subItemRect.Top - 1, subItemRect.Width - 1, subItemRect.Height);
                this.cbxJumpTo.Text = subItem.Text;
                this.cbxJumpTo.Visible = true;
                Misc.BringToFrontOfList(this.cbxJumpTo);
                this.cbxJumpTo.Tag = subItem;
                this.cbxJumpTo.Select();
                this.cbxJumpTo.Focus();
            }
        }
    }
}
