/*
 * Converts the program's step records (StepInfoT) into the flat item record ITEM_VALUE_SINGLE that
 * the form edits, and converts them back. SetStepInfoTToListItem fills the item according to the
 * step type. It chooses a unit for the control value from the step's control-parameter bits and
 * marks each filled field group in itemInfo.bitMap. GetStepInfoTFromListItem runs the reverse and
 * reads only the groups whose bit is set. Stop-condition slot 0 is handled by one helper in each
 * direction, and initial/ending step links by a helper or inline code; each side writes its target
 * through a ref parameter. The setter also reads the form's m_setSMBsts list to adjust the bus-ex
 * ID.
 */
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winFormStepOtherParam : Form
    {

        /// <summary>
        /// Copies the line ID, step ID and type for every step type, including unlisted ones,
        /// before the switch runs. After that, bitMap is only OR-ed into, so any bits the caller
        /// already set on itemInfo stay set. The one exception is stConditionAdd, which overwrites
        /// bitMap with 0.
        /// </summary>
        private void SetStepInfoTToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            itemInfo.dwLineID = stepInfo.wStepLineID;
            itemInfo.dwStepID = stepInfo.dwStepID;
            itemInfo.dwStepType = stepInfo.btStepType;

            // Each group of step types decides which field groups are filled: the control unit and
            // value, the first stop condition, and the initial/ending step links.
            switch (stepInfo.btStepType)
            {
                case EnumStepType.stChgCurr:		//恒流充电
                case EnumStepType.stDChgCurr:		//恒流放电
                    {
                        // The pos_modePara bit is set before the unit is chosen, so it is present
                        // whichever of the three units the bit tests below pick.
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        // Bit 5 is tested before bit 6, so a step with both set reports
                        // eUnit_RateStatic. A step with neither bit set falls through to
                        // eUnit_Curr. GetStepInfoTFromListItem reverses this: eUnit_Curr clears
                        // all bits, while RateStatic and RateDynamic set bit 5 or bit 6 again.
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

                        // The value is copied from dCtlParamValue whatever unit was chosen.
                        // m_bModeArgValueSetVar carries boCtlParamValType, the flag the reverse
                        // conversion checks before it overwrites the value.
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;

                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        //停止条件

                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stChgVolt:		//恒压充电
                case EnumStepType.stDChgVolt:		//恒压放电
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        // Voltage steps need no bit test; their unit is always eUnit_Volt and the
                        // value still comes from dCtlParamValue.
                        itemInfo.modeArg = EnumUnitType.eUnit_Volt;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stDChgPower:		//恒功率放电
                case EnumStepType.stChgPower:		//恒功率充电
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        // Constant-power charge and discharge always report eUnit_Power, with the
                        // value taken from dCtlParamValue.
                        itemInfo.modeArg = EnumUnitType.eUnit_Power;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stChgCurrVolt:	//先CC后CV充电
                case EnumStepType.stDChgCurrVolt:	//先CC后CV放电
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        // Same precedence as the constant-current group: bit 5 wins over bit 6,
                        // and eUnit_Curr is the fallback when neither bit is set.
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

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stChgPowerVolt:	//先CP后CV充电
                case EnumStepType.stDChgPowerVolt:	//先CP后CV放电
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        // CP-then-CV steps report only eUnit_Power here. No voltage unit is
                        // written for them by this code.
                        itemInfo.modeArg = EnumUnitType.eUnit_Power;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stDChgRes:		//恒阻放电
                case EnumStepType.stChgRes:		//恒阻充电
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        // Resistance steps use eUnit_IR; GetStepInfoTFromListItem accepts that
                        // unit in its shared branch without changing any control bits.
                        itemInfo.modeArg = EnumUnitType.eUnit_IR;

                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stConditionAdd:	//条件跳转步
                    {
                        // Assigning rather than OR-ing wipes every bit, including any the caller
                        // set. The header fields copied above remain, and nothing else is written
                        // for this type.
                        itemInfo.bitMap = 0;
                    }
                    break;
                case EnumStepType.stRest:			//搁置步
                case EnumStepType.stMeasureRes:	//测内阻步
                case EnumStepType.stCycVolt:
                case EnumStepType.stPulse:			//脉冲步
                case EnumStepType.stSim:			//模拟步
                    {
                        // These types get no mode bits and no unit, so modeArg and modeArgValue
                        // keep whatever the incoming item held; only the value-type flag is
                        // copied.
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stCycle:			//循环步
                    {
                        // The cycle step marks both mode bits and copies the value, but leaves
                        // modeArg unchanged. GetStepInfoTFromListItem reads this type back by
                        // testing pos_modeParaValue.
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stConstom:		//自定义步（参考工步类型）
                    {
                        itemInfo.bitMap |= bts_single_new.pos_modePara;
                        // Tests run in the order bit 1, 5, 6, 7, falling back to current. The
                        // first match wins, so a step with bits 1 and 7 both set reports voltage.
                        // Voltage reads dCtlVoltValue and power reads dCtlParam1Value; the others
                        // read dCtlParamValue. The reverse branch for stConstom writes back to the
                        // same three fields.
                        if (stepInfo.IsEnableCtrlPrmBit(1))		//只设定为电压模式
                        {
                            itemInfo.modeArg = EnumUnitType.eUnit_Volt;
                            itemInfo.modeArgValue = stepInfo.dCtlVoltValue;
                        }
                        else if (stepInfo.IsEnableCtrlPrmBit(5))//只设定为静态电流值
                        {
                            itemInfo.modeArg = EnumUnitType.eUnit_RateStatic;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }
                        else if (stepInfo.IsEnableCtrlPrmBit(6))//只设定为动态电流值
                        {
                            itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }
                        else if (stepInfo.IsEnableCtrlPrmBit(7))//只设定为功率值
                        {
                            itemInfo.modeArg = EnumUnitType.eUnit_Power;
                            itemInfo.modeArgValue = stepInfo.dCtlParam1Value;
                        }
                        else//电流模式
                        {
                            itemInfo.modeArg = EnumUnitType.eUnit_Curr;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }

                        // The value-type flag and pos_modeParaValue are set after the chain, so
                        // they apply to every branch including the current fallback.
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        itemInfo.bitMap |= bts_single_new.pos_modeParaValue;

                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);

                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                case EnumStepType.stCondition:		//条件步
                    {
                        // Unlike stConstom, this chain has no fallback. If none of bits 1, 2, 5,
                        // 6, 7 or 8 is set, no mode bits are added and modeArg and modeArgValue
                        // keep their incoming content. Every branch here, power included, reads
                        // dCtlParamValue.
                        if (stepInfo.IsEnableCtrlPrmBit(1))
                        {
                            itemInfo.bitMap |= bts_single_new.pos_modePara;
                            itemInfo.modeArg = EnumUnitType.eUnit_Volt;
                            itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                            itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }
                        else if (stepInfo.IsEnableCtrlPrmBit(2))//循环次数
                        {
                            itemInfo.bitMap |= bts_single_new.pos_modePara;
                            // Bit 2 maps to eUnit_CycleEnd, a unit no other step type in this
                            // method produces.
                            itemInfo.modeArg = EnumUnitType.eUnit_CycleEnd;
                            itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                            itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }
                        else if (stepInfo.IsEnableCtrlPrmBit(5))//只设定为静态电流值
                        {
                            itemInfo.bitMap |= bts_single_new.pos_modePara;
                            itemInfo.modeArg = EnumUnitType.eUnit_RateStatic;
                            itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                            itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }
                        else if (stepInfo.IsEnableCtrlPrmBit(6))//只设定为动态电流值
                        {
                            itemInfo.bitMap |= bts_single_new.pos_modePara;
                            itemInfo.modeArg = EnumUnitType.eUnit_RateDynamic;
                            itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                            itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }
                        else if (stepInfo.IsEnableCtrlPrmBit(7))//只设定为功率值
                        {
                            itemInfo.bitMap |= bts_single_new.pos_modePara;
                            itemInfo.modeArg = EnumUnitType.eUnit_Power;
                            itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                            itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }
                        else if (stepInfo.IsEnableCtrlPrmBit(8))//只设定为电流值
                        {
                            itemInfo.bitMap |= bts_single_new.pos_modePara;
                            itemInfo.modeArg = EnumUnitType.eUnit_Curr;
                            itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                            itemInfo.bitMap |= bts_single_new.pos_modeParaValue;
                            itemInfo.modeArgValue = stepInfo.dCtlParamValue;
                        }
                        // Copied again outside the chain so the flag is set even when no bit
                        // matched. This type fills the stop condition but never calls the
                        // initial/ending step helper.
                        itemInfo.m_bModeArgValueSetVar = stepInfo.boCtlParamValType;
                        //停止条件
                        setStopCondParamToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                // A pause step carries only its initial/ending step links; no unit, value or stop
                // condition is written.
                case EnumStepType.stPause:			//暂停
                    {
                        //初始步与结束步
                        setInitEndingStepToListItem(ref itemInfo, stepInfo);
                    }
                    break;
                // Stop and these two types leave the item with just the header fields set before
                // the switch, as does the default branch.
                case EnumStepType.stStop:			//停止
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPCCCV:
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// 设置停止条件
        /// </summary>
        /// <param name="itemInfo"></param>
        /// <param name="stepInfo"></param>
        private void setStopCondParamToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            // Only stop-condition slot 0 is read, so the list must have an element at index 0. The
            // slot must be non-null and enable bit 0 must be set; otherwise the method returns
            // without touching the item, and any stop fields or bits already present remain.
            if (stepInfo.m_vcStopParamS.m_vcStopCondParam[0] != null && stepInfo.IsEnableStopCondPrmBit(0))
            {
                itemInfo.bitMap |= bts_single_new.pos_endCond;
                // endCond is stored as an unsigned number in StopCondParam and cast to
                // EnumUnitType here; getStopCondParamFromListItem casts it back with (uint).
                itemInfo.endCond = (EnumUnitType)stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCond;
                itemInfo.endCondID = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondOtherID;
                itemInfo.bitMap |= bts_single_new.pos_endCondOp;
                itemInfo.endCondOp = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondOp;
                itemInfo.bitMap |= bts_single_new.pos_endCondValue;
                itemInfo.endCondValue = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondValue;
                itemInfo.endCondValVarID = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].endCondValID;
                itemInfo.m_bEndCondValueSetVar = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bEndCondValueType;
                // The single pos_jumpStepNo bit stands for four fields together: jump number, jump
                // type, call flag and call parameter.
                itemInfo.bitMap |= bts_single_new.pos_jumpStepNo;
                itemInfo.dwJumpNo = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwJumpNo;
                itemInfo.dwJumpType = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwJumpType;
                itemInfo.m_bCallPrm = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bCallPrm;
                itemInfo.dwCallPrm = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwCallPrm;
                // The pos_setSMB bit covers both the SMB flag and ID and the bus-ex flag and ID
                // copied on the next lines.
                itemInfo.bitMap |= bts_single_new.pos_setSMB;
                itemInfo.m_bSetSMB = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bSetSMB;
                itemInfo.dwSetSMBID = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwSetSMBID;
                itemInfo.m_bSetBusEx = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].m_bSetBusEx;
                itemInfo.dwSetBusExID = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].dwSetBusExID;
                if (itemInfo.m_bSetSMB)
                {
                    SetSMBSt setSmbS = new SetSMBSt();
                    // The ID is range-checked against Count before indexing. For example, with 3
                    // entries an ID of 2 is read, while an ID of 3 or more skips the lookup and
                    // keeps the copied bus-ex ID.
                    if (m_setSMBsts.m_vcSetSMBStS.Count > itemInfo.dwSetSMBID)
                    {
                        setSmbS = m_setSMBsts.m_vcSetSMBStS[(int)itemInfo.dwSetSMBID];
                        // Only an entry with btReadWrite equal to 5 changes anything. Then an
                        // action address of 0 or 1 each selects its own fixed ID, and any other
                        // address keeps the copied value.
                        if (setSmbS.btReadWrite == 5)
                        {
                            if (setSmbS.btActionAddr == 0)
                            {
                                itemInfo.dwSetBusExID = 1234567892;
                            }
                            else if (setSmbS.btActionAddr == 1)
                            {
                                itemInfo.dwSetBusExID = 1234567891;
                            }
                        }
                    }
                }

                // pos_endTime marks the delay time, the last field taken from the slot.
                itemInfo.bitMap |= bts_single_new.pos_endTime;
                itemInfo.nDelayTime = stepInfo.m_vcStopParamS.m_vcStopCondParam[0].nDelayTime;
            }
        }

        /// <summary>
        /// 设置初始步与结束步
        /// </summary>
        /// <param name="itemInfo"></param>
        /// <param name="stepInfo"></param>
        private void setInitEndingStepToListItem(ref ITEM_VALUE_SINGLE itemInfo, StepInfoT stepInfo)
        {
            // Both flags are written on every call, and a false flag zeroes its ID. The
            // pos_initStep and pos_endingStep bits are only ever added here, never removed, so a
            // bit already set on the incoming item stays set.
            if (stepInfo.boInitStep)
            {
                itemInfo.m_bInitStep = true;
                itemInfo.bitMap |= bts_single_new.pos_initStep;
                itemInfo.dwInitStep = stepInfo.dwInitStepID;
            }
            else
            {
                itemInfo.m_bInitStep = false;
                itemInfo.dwInitStep = 0;
            }
            
            if (stepInfo.boEndingStep)
            {
                itemInfo.m_bEndingStep = true;
                itemInfo.bitMap |= bts_single_new.pos_endingStep;
                itemInfo.dwEndingStepID = stepInfo.dwEndingStepID;
            }
            else
            {
                itemInfo.m_bEndingStep = false;
                itemInfo.dwEndingStepID = 0;
            }
        }
      

        /// <summary>
        /// Header fields are copied back first for every type. Each branch then applies only the
        /// field groups whose bitMap bit is set; stepInfo data outside those groups keeps its
        /// previous values.
        /// </summary>
        private void GetStepInfoTFromListItem(ref StepInfoT stepInfo, ITEM_VALUE_SINGLE ItemInfo)
        {
            stepInfo.wStepLineID = ItemInfo.dwLineID;
            stepInfo.dwStepID = ItemInfo.dwStepID;
            stepInfo.btStepType = ItemInfo.dwStepType;

            // One shared branch handles every power-stage type plus rest, internal-resistance,
            // stCycVolt, pulse and simulation steps. stConstom, stCondition, stCycle and stPause
            // each have their own rules.
            switch (ItemInfo.dwStepType)
            {
                case EnumStepType.stChgCurr:			//恒流充电
                case EnumStepType.stDChgCurr:			//恒流放电
                case EnumStepType.stChgVolt:			//恒压充电
                case EnumStepType.stDChgVolt:			//恒压放电
                case EnumStepType.stDChgPower:			//恒功率放电
                case EnumStepType.stChgPower:			//恒功率充电
                case EnumStepType.stChgCurrVolt:		//先CC后CV充电
                case EnumStepType.stDChgCurrVolt:		//先CC后CV放电
                case EnumStepType.stChgPowerVolt:		//先CP后CV充电
                case EnumStepType.stDChgPowerVolt:		//先CP后CV放电
                case EnumStepType.stDChgRes:			//恒阻放电
                case EnumStepType.stChgRes:			//恒阻充电
                case EnumStepType.stRest:              //搁置步
                case EnumStepType.stMeasureRes:        //测内阻步
                case EnumStepType.stCycVolt:
                case EnumStepType.stPulse:             //脉冲步
                case EnumStepType.stSim:               //模拟步
                    {
                        // Without pos_modePara the step's control bits and control value are left
                        // exactly as they were.
                        if ((ItemInfo.bitMap & bts_single_new.pos_modePara) != 0)
                        {
                            // Clearing first means that for volt, current, power, IR and cycle-end
                            // units the step ends with no control bits. For example, an item with
                            // eUnit_Curr leaves all bits clear, which SetStepInfoTToListItem reads
                            // back as eUnit_Curr for current-type steps.
                            stepInfo.ClearCtrlPrmBit();

                            if (ItemInfo.modeArg == EnumUnitType.eUnit_Volt ||
                                ItemInfo.modeArg == EnumUnitType.eUnit_Curr ||
                                ItemInfo.modeArg == EnumUnitType.eUnit_Power ||
                                ItemInfo.modeArg == EnumUnitType.eUnit_IR ||
                                ItemInfo.modeArg == EnumUnitType.eUnit_CycleEnd)
                            {
                                // When the value is marked as set from a variable, dCtlParamValue
                                // keeps its old content. This branch does not write
                                // boCtlParamValType back.
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateStatic)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                                // Clearing again before setting bit 5 leaves only that bit. This
                                // matches the setter, which maps bit 5 to eUnit_RateStatic.
                                stepInfo.ClearCtrlPrmBit();
                                stepInfo.SetCtrlPrmBit(5, true);
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateDynamic)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                                // Bit 6 alone stands for eUnit_RateDynamic, matching the setter's
                                // second test.
                                stepInfo.ClearCtrlPrmBit();
                                stepInfo.SetCtrlPrmBit(6, true);
                            }
                        }

                        // If the item carries a stop condition, slot 0 is rebuilt from it.
                        // Otherwise slot 0 is disabled and set to null, and both conditions make
                        // the setter skip the stop condition next time.
                        if ((ItemInfo.bitMap & bts_single_new.pos_endCond) != 0)
                        {
                            getStopCondParamFromListItem(ref stepInfo, ItemInfo);
                        }
                        else
                        {
                            stepInfo.SetStopCondPrmBit(0, false);
                            stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                        }

                        //初始步与结束步
                        if ((ItemInfo.bitMap & bts_single_new.pos_initStep) != 0)
                        {
                            // The initial-step link is restored only when its bit is set; without
                            // the bit the step is forced to false with ID 0.
                            stepInfo.dwInitStepID = ItemInfo.dwInitStep;
                            stepInfo.boInitStep = ItemInfo.m_bInitStep;
                        }
                        else
                        {
                            stepInfo.boInitStep = false;
                            stepInfo.dwInitStepID = 0;
                        }

                        if ((ItemInfo.bitMap & bts_single_new.pos_endingStep) != 0)
                        {
                            // Same rule for the ending-step link: either taken from the item or
                            // reset to false and 0.
                            stepInfo.dwEndingStepID = ItemInfo.dwEndingStepID;
                            stepInfo.boEndingStep = ItemInfo.m_bEndingStep;
                        }
                        else
                        {
                            stepInfo.boEndingStep = false;
                            stepInfo.dwEndingStepID = 0;
                        }
                    }
                    break;
                case EnumStepType.stConstom:
                    {
                        // This branch mirrors the setter's stConstom chain. Volt sets bit 1 and
                        // writes dCtlVoltValue; Curr clears every bit; RateStatic and RateDynamic
                        // set bits 5 and 6; Power sets bit 7 and writes dCtlParam1Value. eUnit_IR
                        // and eUnit_CycleEnd match nothing here, so the bits and values stay as
                        // they were.
                        if ((ItemInfo.bitMap & bts_single_new.pos_modePara) != 0)
                        {
                            if (ItemInfo.modeArg == EnumUnitType.eUnit_Volt)
                            {
                                // For voltage the bits are set before the value is written, while
                                // the other units clear and set after. The end state is the same
                                // either way.
                                stepInfo.ClearCtrlPrmBit();
                                stepInfo.SetCtrlPrmBit(1, true);

                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlVoltValue = ItemInfo.modeArgValue;
                                }
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_Curr)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                                // An empty bit set is what the setter treats as current mode,
                                // since its final else branch picks eUnit_Curr.
                                stepInfo.ClearCtrlPrmBit();
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateStatic)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                                stepInfo.ClearCtrlPrmBit();
                                stepInfo.SetCtrlPrmBit(5, true);
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateDynamic)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                                stepInfo.ClearCtrlPrmBit();
                                stepInfo.SetCtrlPrmBit(6, true);
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_Power)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    // Power goes to dCtlParam1Value, the same field the setter
                                    // reads for bit 7, so a fixed power value survives the round
                                    // trip.
                                    stepInfo.dCtlParam1Value = ItemInfo.modeArgValue;
                                }
                                stepInfo.ClearCtrlPrmBit();
                                stepInfo.SetCtrlPrmBit(7, true);
                            }
                        }

                        if ((ItemInfo.bitMap & bts_single_new.pos_endCond) != 0)
                        {
                            getStopCondParamFromListItem(ref stepInfo, ItemInfo);
                        }
                        else
                        {
                            stepInfo.SetStopCondPrmBit(0, false);
                            stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                        }

                        //初始步与结束步
                        if ((ItemInfo.bitMap & bts_single_new.pos_initStep) != 0)
                        {
                            stepInfo.dwInitStepID = ItemInfo.dwInitStep;
                            stepInfo.boInitStep = ItemInfo.m_bInitStep;
                        }
                        else
                        {
                            stepInfo.boInitStep = false;
                            stepInfo.dwInitStepID = 0;
                        }

                        if ((ItemInfo.bitMap & bts_single_new.pos_endingStep) != 0)
                        {
                            stepInfo.dwEndingStepID = ItemInfo.dwEndingStepID;
                            stepInfo.boEndingStep = ItemInfo.m_bEndingStep;
                        }
                        else
                        {
                            stepInfo.boEndingStep = false;
                            stepInfo.dwEndingStepID = 0;
                        }
                    }
                    break;
                case EnumStepType.stCondition:
                    {
                        // For a condition step every recognised unit writes only dCtlParamValue,
                        // and only when the value is not variable-driven. Control bits are not
                        // touched, so the bit that selected the unit in the setter stays on
                        // stepInfo as it was.
                        if ((ItemInfo.bitMap & bts_single_new.pos_modePara) != 0)
                        {
                            if (ItemInfo.modeArg == EnumUnitType.eUnit_Volt)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_Curr)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateStatic)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_RateDynamic)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_Power)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_IR)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                            }
                            else if (ItemInfo.modeArg == EnumUnitType.eUnit_CycleEnd)
                            {
                                if (ItemInfo.m_bModeArgValueSetVar == false)
                                {
                                    stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                                }
                            }
                        }

                        //停止条件
                        if ((ItemInfo.bitMap & bts_single_new.pos_endCond) != 0)
                        {
                            // Condition steps restore only the stop condition; their
                            // initial/ending step fields are never written here.
                            getStopCondParamFromListItem(ref stepInfo, ItemInfo);
                        }
                        else
                        {
                            stepInfo.SetStopCondPrmBit(0, false);
                            stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                        }
                    }
                    break;
                case EnumStepType.stCycle:		//循环步属性
                    {
                        // The cycle step is keyed on pos_modeParaValue, the bit the setter adds
                        // for it. When that bit is present, the value is stored and
                        // boCtlParamValType is forced to false regardless of the item's flag.
                        if ((ItemInfo.bitMap & bts_single_new.pos_modeParaValue) != 0)
                        {
                            stepInfo.dCtlParamValue = ItemInfo.modeArgValue;
                            stepInfo.boCtlParamValType = false;
                        }

                        //停止条件
                        if ((ItemInfo.bitMap & bts_single_new.pos_endCond) != 0)
                        {
                            // Stop condition handling matches the shared branch: rebuild slot 0
                            // from the item, or disable and null it.
                            getStopCondParamFromListItem(ref stepInfo, ItemInfo);
                        }
                        else
                        {
                            stepInfo.SetStopCondPrmBit(0, false);
                            stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                        }

                        //初始步与结束步
                        if ((ItemInfo.bitMap & bts_single_new.pos_initStep) != 0)
                        {
                            stepInfo.dwInitStepID = ItemInfo.dwInitStep;
                            stepInfo.boInitStep = ItemInfo.m_bInitStep;
                        }
                        else
                        {
                            stepInfo.boInitStep = false;
                            stepInfo.dwInitStepID = 0;
                        }

                        if ((ItemInfo.bitMap & bts_single_new.pos_endingStep) != 0)
                        {
                            stepInfo.dwEndingStepID = ItemInfo.dwEndingStepID;
                            stepInfo.boEndingStep = ItemInfo.m_bEndingStep;
                        }
                        else
                        {
                            stepInfo.boEndingStep = false;
                            stepInfo.dwEndingStepID = 0;
                        }
                    }
                    break;
                case EnumStepType.stPause:			//暂停
                    {
                        //初始步与结束步
                        if ((ItemInfo.bitMap & bts_single_new.pos_initStep) != 0)
                        {
                            // A pause step restores only its initial/ending links, as the setter
                            // writes nothing else for it.
                            stepInfo.dwInitStepID = ItemInfo.dwInitStep;
                            stepInfo.boInitStep = ItemInfo.m_bInitStep;
                        }
                        else
                        {
                            stepInfo.boInitStep = false;
                            stepInfo.dwInitStepID = 0;
                        }

                        if ((ItemInfo.bitMap & bts_single_new.pos_endingStep) != 0)
                        {
                            stepInfo.dwEndingStepID = ItemInfo.dwEndingStepID;
                            stepInfo.boEndingStep = ItemInfo.m_bEndingStep;
                        }
                        else
                        {
                            stepInfo.boEndingStep = false;
                            stepInfo.dwEndingStepID = 0;
                        }

                        // A pause step's stop condition is always disabled and slot 0 emptied,
                        // even when the item carries pos_endCond.
                        stepInfo.SetStopCondPrmBit(0, false);
                        stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = null;
                    }
                    break;
                // These types keep only the header fields copied before the switch; the default
                // branch does the same.
                case EnumStepType.stStop:			//停止
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPCCCV:
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// 获取步停止条件
        /// </summary>
        /// <param name="stepInfo"></param>
        /// <param name="ItemInfo"></param>
        private void getStopCondParamFromListItem(ref StepInfoT stepInfo, ITEM_VALUE_SINGLE ItemInfo)
        {
            // The bit is tested again here, so a direct call without pos_endCond leaves slot 0 and
            // enable bit 0 unchanged.
            if ((ItemInfo.bitMap & bts_single_new.pos_endCond) != 0)
            {
                // A fresh object replaces slot 0 instead of updating it, so no field of the
                // previous condition carries over.
                StopCondParam StopparamS = new StopCondParam();

                // The cast back to an unsigned number mirrors the EnumUnitType cast made in
                // setStopCondParamToListItem.
                StopparamS.endCond = (uint)ItemInfo.endCond;
                StopparamS.endCondOtherID = ItemInfo.endCondID;
                StopparamS.endCondOp = ItemInfo.endCondOp;
                // The variable flag and variable ID are copied with the fixed value, so either
                // form of the end value survives.
                StopparamS.m_bEndCondValueType = ItemInfo.m_bEndCondValueSetVar;
                StopparamS.endCondValID = ItemInfo.endCondValVarID;
                
                StopparamS.endCondValue = ItemInfo.endCondValue;
                
                // All four jump and call fields are taken from the item even though the setter
                // marks them with pos_jumpStepNo, a bit this method never tests.
                StopparamS.dwJumpType = ItemInfo.dwJumpType;
                StopparamS.dwJumpNo = ItemInfo.dwJumpNo;
                StopparamS.m_bCallPrm = ItemInfo.m_bCallPrm;
                StopparamS.dwCallPrm = ItemInfo.dwCallPrm;
                StopparamS.m_bSetSMB = ItemInfo.m_bSetSMB;
                StopparamS.dwSetSMBID = ItemInfo.dwSetSMBID;
                StopparamS.m_bSetBusEx = ItemInfo.m_bSetBusEx;
                // The bus-ex ID is copied as the item holds it. Any fixed ID the setter
                // substituted from m_setSMBsts is therefore what gets stored in the step.
                StopparamS.dwSetBusExID = ItemInfo.dwSetBusExID;
                StopparamS.nDelayTime = ItemInfo.nDelayTime;

                // The slot is stored before bit 0 is enabled. After both steps the setter's check,
                // which needs a non-null slot and bit 0, passes on the next conversion.
                stepInfo.m_vcStopParamS.m_vcStopCondParam[0] = StopparamS;
                stepInfo.SetStopCondPrmBit(0, true);
            }
        }    
    }
}
