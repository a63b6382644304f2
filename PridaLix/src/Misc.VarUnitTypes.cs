/*
 * Gives each measurement tag its physical unit and its raw storage type, and turns units and
 * storage types into display text. CertainVarGetUnit and CertainVarGetValueType both take a
 * TagID_Certain, so the two together describe one tag. The unit they yield can go to
 * EnumUnitTypeToUnitStr for a short symbol such as "mA", or to EnumUnitTypeToStr for a localized
 * name; EnumVarValueTypeToStr names a storage type. Each method is a static switch with no state
 * of its own; the two unit-text methods also read strings from multLangMng. Inputs a switch does
 * not list go to its default branch, and no call order is needed.
 */
using System;

namespace PridaLix
{
    partial class Misc
    {
        /// <summary>
        /// Returns the unit family for a tag by switch lookup, so that a tag's value can be
        /// labelled through EnumUnitTypeToUnitStr or EnumUnitTypeToStr. Every branch assigns eUnit,
        /// so the result depends only on the tag passed in. A new tag that carries a physical
        /// quantity must get a case here; otherwise it falls to the default and shows as "None".
        /// </summary>
        public static EnumUnitType CertainVarGetUnit(TagID_Certain eCertainVarID)
        {
           // This starting value is never what gets returned, because every case, the default
           // included, assigns eUnit again before the return.
           EnumUnitType eUnit = EnumUnitType.eUnit_None;

            switch (eCertainVarID)
            {
                // Identifier, count, status and code tags, plus the four s-prefixed tags, have no
                // unit. CertainVarGetValueType stores the first group as eValue_u32 and the
                // s-prefixed ones as eValue_u32u32.
                case TagID_Certain.eID_Certain_nAlias:
                case TagID_Certain.eID_Certain_nUnitID:
                case TagID_Certain.eID_Certain_nChlID:
                case TagID_Certain.eID_Certain_nType:
                case TagID_Certain.eID_Certain_nSlaveCnt:
                case TagID_Certain.eID_Certain_nStepCnt:
                case TagID_Certain.eID_Certain_nStepID:
                case TagID_Certain.eID_Certain_nStepType:
                case TagID_Certain.eID_Certain_nWorkStatus:
                case TagID_Certain.eID_Certain_nTestID:
                case TagID_Certain.eID_Certain_nDataSerial:
                case TagID_Certain.eID_Certain_nProtectCode:
                case TagID_Certain.eID_Certain_nWarningCode:
                case TagID_Certain.eID_Certain_nPulseCnt:
                case TagID_Certain.eID_Certain_sBreakPoint:
                case TagID_Certain.eID_Certain_sRunTimer:
                case TagID_Certain.eID_Certain_sFlowTimer:
                case TagID_Certain.eID_Certain_sRtcTimer:
                    eUnit = EnumUnitType.eUnit_None; break;

                // The four voltage range tags share the generic volt unit, which
                // EnumUnitTypeToUnitStr shows as "V".
                case TagID_Certain.eID_Certain_fVoltRange1:
                case TagID_Certain.eID_Certain_fVoltRange2:
                case TagID_Certain.eID_Certain_fVoltRange3:
                case TagID_Certain.eID_Certain_fVoltRange4:
                    eUnit = EnumUnitType.eUnit_Volt;
                    break;

                // The four current range tags use the generic current unit. The symbol method
                // shows it as "mA", not "A", because eUnit_Curr shares the eUnit_Curr_mA text.
                case TagID_Certain.eID_Certain_fCurrRange1:
                case TagID_Certain.eID_Certain_fCurrRange2:
                case TagID_Certain.eID_Certain_fCurrRange3:
                case TagID_Certain.eID_Certain_fCurrRange4:
                    eUnit = EnumUnitType.eUnit_Curr;
                    break;

                // Each condition tag maps on its own case rather than as a group. Trace for
                // fCondRes: it becomes eUnit_IR, which EnumUnitTypeToUnitStr prints as "mΩ".
                case TagID_Certain.eID_Certain_fCondCurr:
                    eUnit = EnumUnitType.eUnit_Curr;
                    break;
                case TagID_Certain.eID_Certain_fCondVolt:
                    eUnit = EnumUnitType.eUnit_Volt;
                    break;
                case TagID_Certain.eID_Certain_fCondPower:
                    eUnit = EnumUnitType.eUnit_Power;
                    break;
                case TagID_Certain.eID_Certain_fCondRes:
                    eUnit = EnumUnitType.eUnit_IR;
                    break;
                case TagID_Certain.eID_Certain_fCondTemp:
                    eUnit = EnumUnitType.eUnit_Tempture;
                    break;

                // Live reading tags. Trace for fCurrent: it becomes eUnit_Curr, which shows as
                // "mA". fDCIR and fACIR both resolve to eUnit_IR, so both read "mΩ". fVoltTotal
                // shares eUnit_Volt with fVoltage.
                case TagID_Certain.eID_Certain_fCurrent:
                    eUnit = EnumUnitType.eUnit_Curr;
                    break;
                case TagID_Certain.eID_Certain_fVoltage:
                    eUnit = EnumUnitType.eUnit_Volt;
                    break;
                case TagID_Certain.eID_Certain_fPower:
                    eUnit = EnumUnitType.eUnit_Power;
                    break;
                case TagID_Certain.eID_Certain_fDCIR:
                    eUnit = EnumUnitType.eUnit_IR;
                    break;
                case TagID_Certain.eID_Certain_fACIR:
                    eUnit = EnumUnitType.eUnit_IR;
                    break;
                case TagID_Certain.eID_Certain_fTemperature:
                    eUnit = EnumUnitType.eUnit_Tempture;
                    break;
                case TagID_Certain.eID_Certain_fVoltTotal:
                    eUnit = EnumUnitType.eUnit_Volt;
                    break;

                // Every capacity tag, whether spec, last, total or the CC/DC split, uses
                // eUnit_Cap. Its symbol is "mAS", not "mAh".
                case TagID_Certain.eID_Certain_fCapSpec:
                case TagID_Certain.eID_Certain_fCapSpecCC:
                case TagID_Certain.eID_Certain_fCapSpecDC:
                case TagID_Certain.eID_Certain_fCapLastCC:
                case TagID_Certain.eID_Certain_fCapLastDC:
                case TagID_Certain.eID_Certain_fCapacitance:
                case TagID_Certain.eID_Certain_fCapCC:
                case TagID_Certain.eID_Certain_fCapDC:
                    eUnit = EnumUnitType.eUnit_Cap;
                    break;
                // All three energy tags use eUnit_Eng, whose symbol is "mWS".
                case TagID_Certain.eID_Certain_fEnergy:
                case TagID_Certain.eID_Certain_fEnergyCC:
                case TagID_Certain.eID_Certain_fEnergyDC:
                    eUnit = EnumUnitType.eUnit_Eng;
                    break;

                // Cycle counters, the four cycle-stack tags and the four plateau-time tags have no
                // unit. The value-type method stores the plateau times as eValue_u32u32 and the
                // others as eValue_u32.
                case TagID_Certain.eID_Certain_nCycleCnt:
                case TagID_Certain.eID_Certain_nCycleGrade:
                case TagID_Certain.eID_Certain_anCycleStack:
                case TagID_Certain.eID_Certain_anCycleStack2:
                case TagID_Certain.eID_Certain_anCycleStack3:
                case TagID_Certain.eID_Certain_anCycleStack4:
                case TagID_Certain.eID_Certain_asPlatTime:
                case TagID_Certain.eID_Certain_asPlatTime2:
                case TagID_Certain.eID_Certain_asPlatTime3:
                case TagID_Certain.eID_Certain_asPlatTime4:
                    eUnit = EnumUnitType.eUnit_None;
                    break;

                // The four plateau capacity tags share the capacity unit with the main capacity
                // tags, so they also show "mAS".
                case TagID_Certain.eID_Certain_fPlatCapacity:
                case TagID_Certain.eID_Certain_fPlatCapacity2:
                case TagID_Certain.eID_Certain_fPlatCapacity3:
                case TagID_Certain.eID_Certain_fPlatCapacity4:
                    eUnit = EnumUnitType.eUnit_Cap;
                    break;

                // asAuxList has no unit here, yet CertainVarGetValueType reports it as
                // eValue_float.
                case TagID_Certain.eID_Certain_asAuxList:
                    eUnit = EnumUnitType.eUnit_None;
                    break;

                // These five tags return eUnit_None. The enum has eUnit_ASOC, eUnit_RSOC and
                // eUnit_Fading, each rendered "%", but none of them is returned for these tags.
                case TagID_Certain.eID_Certain_fASoc:
                case TagID_Certain.eID_Certain_fRSoc:
                case TagID_Certain.eID_Certain_fARate:
                case TagID_Certain.eID_Certain_fRRate:
                case TagID_Certain.eID_Certain_fFading:
                    eUnit = EnumUnitType.eUnit_None;
                    break;

                // The slave-count tags and the f-prefixed timers have no unit. The value-type
                // method stores these timers as eValue_float, unlike the s-prefixed timers, which
                // are eValue_u32u32.
                case TagID_Certain.eID_Certain_nSlaveSum:
                case TagID_Certain.eID_Certain_nSlaveValid:
                case TagID_Certain.eID_Certain_nSlaveRunning:
                case TagID_Certain.eID_Certain_fRunTimer:
                case TagID_Certain.eID_Certain_fFlowTimer:
                    eUnit = EnumUnitType.eUnit_None;
                    break;

                // fVoltSupper uses the volt unit and fSlaveGiven the current unit, even though
                // both sit among slave and supply tags that otherwise have no unit.
                case TagID_Certain.eID_Certain_fVoltSupper:
                    eUnit = EnumUnitType.eUnit_Volt;
                    break;
                case TagID_Certain.eID_Certain_fSlaveGiven:
                    eUnit = EnumUnitType.eUnit_Curr;
                    break;

                // nSMB_GPI and nPauseWait have no unit; the value-type method stores both as
                // eValue_u32.
                case TagID_Certain.eID_Certain_nSMB_GPI:
                case TagID_Certain.eID_Certain_nPauseWait:
                    eUnit = EnumUnitType.eUnit_None;
                    break;

                // The chamber control setpoint and limits, and the four chamber sample
                // temperatures, use eUnit_Tempture, which the symbol method shows as "℃".
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureCtrl:
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureUpper:
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureLower:
                case TagID_Certain.eID_Certain_fChamberSampTemperature1:
                case TagID_Certain.eID_Certain_fChamberSampTemperature2:
                case TagID_Certain.eID_Certain_fChamberSampTemperature3:
                case TagID_Certain.eID_Certain_fChamberSampTemperature4:

                    eUnit = EnumUnitType.eUnit_Tempture;
                    break;

                // The chamber humidity control values have no unit. eUnit_PER ("%") exists but is
                // not used for them.
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityCtrl:
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityUpper:
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityLower:
                    eUnit = EnumUnitType.eUnit_None;
                    break;

                // The default covers every tag not listed above. Examples are nChamberCtrlParaEn,
                // the chamber timing tags, fChamberSampHumidity1/2 and the reserved chamber tags,
                // which all come back as eUnit_None even though CertainVarGetValueType lists them.
                default:
                    eUnit = EnumUnitType.eUnit_None;
                    break;
            }
            return eUnit;
        }
        /// <summary>
        /// Returns how a tag's raw value is stored. This tells the caller whether to read it as an
        /// unsigned 32-bit integer, a float, or the paired eValue_u32u32 form. The switch covers
        /// more tags than CertainVarGetUnit, and any unlisted tag is treated as float.
        /// </summary>
        public static TagValueType CertainVarGetValueType(TagID_Certain eCertainVarID)
        {
            // Every branch assigns eValueType, so this float starting value matters only in that
            // it matches the default.
            TagValueType eValueType = TagValueType.eValue_float;

            switch (eCertainVarID)
            {
                // Identifiers, counts and step fields are stored as eValue_u32, which
                // EnumVarValueTypeToStr names "UInt".
                case TagID_Certain.eID_Certain_nAlias:
                case TagID_Certain.eID_Certain_nUnitID:
                case TagID_Certain.eID_Certain_nChlID:
                case TagID_Certain.eID_Certain_nType:
                case TagID_Certain.eID_Certain_nSlaveCnt:
                case TagID_Certain.eID_Certain_nStepCnt:
                case TagID_Certain.eID_Certain_nStepID:
                case TagID_Certain.eID_Certain_nStepType:
                    eValueType = TagValueType.eValue_u32;
                    break;

                // Status, test, serial, protection, warning and pulse-count tags are also stored
                // as eValue_u32. They are kept as a separate group but share the result of the
                // group above.
                case TagID_Certain.eID_Certain_nWorkStatus:
                case TagID_Certain.eID_Certain_nTestID:
                case TagID_Certain.eID_Certain_nDataSerial:
                case TagID_Certain.eID_Certain_nProtectCode:
                case TagID_Certain.eID_Certain_nWarningCode:
                case TagID_Certain.eID_Certain_nPulseCnt:
                    eValueType = TagValueType.eValue_u32;
                    break;

                // The break-point and s-prefixed timer tags use the paired eValue_u32u32 type,
                // named "u32u32" by EnumVarValueTypeToStr. Code reading them must handle two
                // 32-bit parts, not one value.
                case TagID_Certain.eID_Certain_sBreakPoint:
                case TagID_Certain.eID_Certain_sRunTimer:
                case TagID_Certain.eID_Certain_sFlowTimer:
                case TagID_Certain.eID_Certain_sRtcTimer:
                    eValueType = TagValueType.eValue_u32u32;
                    break;

                // Every range, condition, live-reading, capacity and energy tag is a float. This
                // one long fall-through covers all the physical quantities that CertainVarGetUnit
                // gives a unit.
                case TagID_Certain.eID_Certain_fVoltRange1:
                case TagID_Certain.eID_Certain_fVoltRange2:
                case TagID_Certain.eID_Certain_fVoltRange3:
                case TagID_Certain.eID_Certain_fVoltRange4:
                case TagID_Certain.eID_Certain_fCurrRange1:
                case TagID_Certain.eID_Certain_fCurrRange2:
                case TagID_Certain.eID_Certain_fCurrRange3:
                case TagID_Certain.eID_Certain_fCurrRange4:

                case TagID_Certain.eID_Certain_fCondCurr:
                case TagID_Certain.eID_Certain_fCondVolt:
                case TagID_Certain.eID_Certain_fCondPower:
                case TagID_Certain.eID_Certain_fCondRes:
                case TagID_Certain.eID_Certain_fCondTemp:

                case TagID_Certain.eID_Certain_fCurrent:
                case TagID_Certain.eID_Certain_fVoltage:
                case TagID_Certain.eID_Certain_fPower:
                case TagID_Certain.eID_Certain_fDCIR:
                case TagID_Certain.eID_Certain_fACIR:
                case TagID_Certain.eID_Certain_fTemperature:
                case TagID_Certain.eID_Certain_fVoltTotal:

                case TagID_Certain.eID_Certain_fCapSpec:
                case TagID_Certain.eID_Certain_fCapSpecCC:
                case TagID_Certain.eID_Certain_fCapSpecDC:
                case TagID_Certain.eID_Certain_fCapLastCC:
                case TagID_Certain.eID_Certain_fCapLastDC:
                case TagID_Certain.eID_Certain_fCapacitance:
                case TagID_Certain.eID_Certain_fCapCC:
                case TagID_Certain.eID_Certain_fCapDC:
                case TagID_Certain.eID_Certain_fEnergy:
                case TagID_Certain.eID_Certain_fEnergyCC:
                case TagID_Certain.eID_Certain_fEnergyDC:
                    eValueType = TagValueType.eValue_float;
                    break;

                // Cycle counters and all four cycle-stack tags are eValue_u32.
                case TagID_Certain.eID_Certain_nCycleCnt:
                case TagID_Certain.eID_Certain_nCycleGrade:
                case TagID_Certain.eID_Certain_anCycleStack:
                case TagID_Certain.eID_Certain_anCycleStack2:
                case TagID_Certain.eID_Certain_anCycleStack3:
                case TagID_Certain.eID_Certain_anCycleStack4:
                    eValueType = TagValueType.eValue_u32;
                    break;

                // The four plateau-time tags use the paired eValue_u32u32 type, in the same way as
                // the s-prefixed timers.
                case TagID_Certain.eID_Certain_asPlatTime:
                case TagID_Certain.eID_Certain_asPlatTime2:
                case TagID_Certain.eID_Certain_asPlatTime3:
                case TagID_Certain.eID_Certain_asPlatTime4:
                    eValueType = TagValueType.eValue_u32u32;
                    break;

                // The plateau capacities are floats, like the other capacity tags.
                case TagID_Certain.eID_Certain_fPlatCapacity:
                case TagID_Certain.eID_Certain_fPlatCapacity2:
                case TagID_Certain.eID_Certain_fPlatCapacity3:
                case TagID_Certain.eID_Certain_fPlatCapacity4:
                    eValueType = TagValueType.eValue_float;
                    break;

                // asAuxList is reported as a single float, even though CertainVarGetUnit gives it
                // no unit.
                case TagID_Certain.eID_Certain_asAuxList:
                    eValueType = TagValueType.eValue_float;
                    break;

                // The SOC, rate and fading ratios and the two f-prefixed timers are floats. That
                // makes the f-timers different from the u32u32 s-timers above.
                case TagID_Certain.eID_Certain_fASoc:
                case TagID_Certain.eID_Certain_fRSoc:
                case TagID_Certain.eID_Certain_fARate:
                case TagID_Certain.eID_Certain_fRRate:
                case TagID_Certain.eID_Certain_fFading:
                case TagID_Certain.eID_Certain_fRunTimer:
                case TagID_Certain.eID_Certain_fFlowTimer:
                    eValueType = TagValueType.eValue_float;
                    break;

                // The slave sum, valid and running counts are eValue_u32.
                case TagID_Certain.eID_Certain_nSlaveSum:
                case TagID_Certain.eID_Certain_nSlaveValid:
                case TagID_Certain.eID_Certain_nSlaveRunning:
                    eValueType = TagValueType.eValue_u32;
                    break;

                // The supply voltage and slave-given current are floats, matching the volt and
                // current units CertainVarGetUnit assigns them.
                case TagID_Certain.eID_Certain_fVoltSupper:
                case TagID_Certain.eID_Certain_fSlaveGiven:
                    eValueType = TagValueType.eValue_float;
                    break;

                // nSMB_GPI and nPauseWait are stored as eValue_u32.
                case TagID_Certain.eID_Certain_nSMB_GPI:
                case TagID_Certain.eID_Certain_nPauseWait:
                    eValueType = TagValueType.eValue_u32;
                    break;

                // nChamberCtrlParaEn appears only in this method; CertainVarGetUnit sends it to
                // its default, eUnit_None.
                case TagID_Certain.eID_Certain_nChamberCtrlParaEn:
                    eValueType = TagValueType.eValue_u32;
                    break;

                // The chamber control temperature and humidity setpoints and limits are floats.
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureCtrl:
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureUpper:
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureLower:
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityCtrl:
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityUpper:
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityLower:
                    eValueType = TagValueType.eValue_float;
                    break;

                // The chamber timing and enable fields are eValue_u32. None of them is listed in
                // CertainVarGetUnit, so each has no unit.
                case TagID_Certain.eID_Certain_nChamberCtrlSettingTime:
                case TagID_Certain.eID_Certain_nChamberCtrlWaitTimeOut:
                case TagID_Certain.eID_Certain_nChamberSampParaEn:
                case TagID_Certain.eID_Certain_nChamberSampSettingTime:
                    eValueType = TagValueType.eValue_u32;
                    break;

                // The chamber sample temperatures and humidities are floats. Only the temperatures
                // receive a unit from CertainVarGetUnit.
                case TagID_Certain.eID_Certain_fChamberSampTemperature1:
                case TagID_Certain.eID_Certain_fChamberSampTemperature2:
                case TagID_Certain.eID_Certain_fChamberSampTemperature3:
                case TagID_Certain.eID_Certain_fChamberSampTemperature4:

                case TagID_Certain.eID_Certain_fChamberSampHumidity1:
                case TagID_Certain.eID_Certain_fChamberSampHumidity2:
                    eValueType = TagValueType.eValue_float;
                    break;

                // The f-prefixed reserved chamber sample tags are floats, while the un-prefixed
                // reserved tags below are eValue_u32. The prefix in the name matches the storage
                // type chosen.
                case TagID_Certain.eID_Certain_fChamberSampReserved1:
                case TagID_Certain.eID_Certain_fChamberSampReserved2:
                case TagID_Certain.eID_Certain_fChamberSampReserved3:
                case TagID_Certain.eID_Certain_fChamberSampReserved4:
                    eValueType = TagValueType.eValue_float;
                    break;

                // The un-prefixed reserved chamber sample tags are eValue_u32.
                case TagID_Certain.eID_Certain_unChamberSampReserved1:
                case TagID_Certain.eID_Certain_unChamberSampReserved2:
                case TagID_Certain.eID_Certain_unChamberSampReserved3:
                case TagID_Certain.eID_Certain_unChamberSampReserved4:
                    eValueType = TagValueType.eValue_u32;
                    break;

                // Unlisted tags are assumed to be float. A new integer tag must get its own case
                // here, or it will be reported as float.
                default:
                    eValueType = TagValueType.eValue_float;
                    break;
            }
            return eValueType;
        }
        /// <summary>
        /// Returns the short unit symbol shown next to a value. Most cases return a fixed string.
        /// The two Auto units and the unknown-unit default fetch text from multLangMng, so those
        /// results follow the current language.
        /// </summary>
        public static string EnumUnitTypeToUnitStr(EnumUnitType eUnitType)
        {
            // Every case assigns unitStr, so this empty starting value never reaches the return by
            // itself.
            string unitStr = "";
            switch (eUnitType)
            {
                // eUnit_Max produces an empty symbol rather than the invalid-unit text.
                case EnumUnitType.eUnit_Max:
                    unitStr = ""; break;
                // The generic time unit shares the "μs" symbol with eUnit_Time_MicrS.
                case EnumUnitType.eUnit_Time:
                    unitStr = "μs"; break;
                case EnumUnitType.eUnit_Time_MicrS:
                    unitStr = "μs"; break;
                case EnumUnitType.eUnit_Time_MillS:
                    unitStr = "ms"; break;
                case EnumUnitType.eUnit_Time_S:
                    unitStr = "s"; break;
                case EnumUnitType.eUnit_Time_MS:
                    // The composite time units return format patterns such as "H:M:S" rather than
                    // a single symbol.
                    unitStr = "M:S"; break;
                case EnumUnitType.eUnit_Time_HMS:
                    unitStr = "H:M:S"; break;
                case EnumUnitType.eUnit_Time_HMSMillS:
                    unitStr = "H:M:S.mS"; break;
                case EnumUnitType.eUnit_Time_HMSMillSMicrS:
                    unitStr = "H:M:S:mS:μs"; break;
                case EnumUnitType.eUnit_Time_YMD:
                    unitStr = "Y-M-D"; break;
                case EnumUnitType.eUnit_Time_YMDHMS:
                    unitStr = "Y-M-D H:M:S"; break;
                case EnumUnitType.eUnit_Time_YMDHMSMillS:
                    unitStr = "Y-M-D H:M:S:mS"; break;
                case EnumUnitType.eUnit_Time_YMDHMSMillSMicrS:
                    unitStr = "Y-M-D H:M:S:mS:μs"; break;

                // eUnit_Time_SNS has a symbol here but no case in EnumUnitTypeToStr, where it
                // reaches the default invalid-unit text.
                case EnumUnitType.eUnit_Time_SNS:
                    unitStr = "s:Ns"; break;

                // The generic volt unit shows "V", the same as eUnit_Volt_V.
                case EnumUnitType.eUnit_Volt:
                    unitStr = "V"; break;
                // eUnit_None returns the literal word "None", not an empty string, so values
                // without a unit still get a visible label.
                case EnumUnitType.eUnit_None:
                    unitStr = "None"; break;
                case EnumUnitType.eUnit_Volt_V:
                    unitStr = "V"; break;
                case EnumUnitType.eUnit_Volt_mV:
                    unitStr = "mV"; break;

                // The generic current unit shows "mA", matching eUnit_Curr_mA. That is why every
                // tag that CertainVarGetUnit maps to eUnit_Curr is labelled in milliamps.
                case EnumUnitType.eUnit_Curr:
                    unitStr = "mA"; break;
                case EnumUnitType.eUnit_Curr_mA:
                    unitStr = "mA"; break;
                case EnumUnitType.eUnit_Curr_A:
                    unitStr = "A"; break;
                case EnumUnitType.eUnit_Curr_uA:
                    unitStr = "μA"; break;

                // The generic resistance unit shows "mΩ", the same as eUnit_IR_mOHM.
                case EnumUnitType.eUnit_IR:
                    unitStr = "mΩ"; break;
                case EnumUnitType.eUnit_IR_mOHM:
                    unitStr = "mΩ"; break;
                case EnumUnitType.eUnit_IR_OHM:
                    unitStr = "Ω"; break;

                // The generic capacity unit shows "mAS", the same as eUnit_Cap_mAS. mAh and Ah
                // appear only through their own specific units.
                case EnumUnitType.eUnit_Cap:
                    unitStr = "mAS"; break;
                case EnumUnitType.eUnit_Cap_mAS:
                    unitStr = "mAS"; break;
                case EnumUnitType.eUnit_Cap_mAh:
                    unitStr = "mAh"; break;
                case EnumUnitType.eUnit_Cap_Ah:
                    unitStr = "Ah"; break;

                // The generic energy unit shows "mWS", the same as eUnit_Eng_mWS.
                case EnumUnitType.eUnit_Eng:
                    unitStr = "mWS"; break;
                case EnumUnitType.eUnit_Eng_mWS:
                    unitStr = "mWS"; break;
                case EnumUnitType.eUnit_Eng_mWh:
                    unitStr = "mWh"; break;
                case EnumUnitType.eUnit_Eng_Wh:
                    unitStr = "Wh"; break;

                // The generic power unit shows "mW", the same as eUnit_Power_mW.
                case EnumUnitType.eUnit_Power:
                    unitStr = "mW"; break;
                case EnumUnitType.eUnit_Power_mW:
                    unitStr = "mW"; break;
                case EnumUnitType.eUnit_Power_W:
                    unitStr = "W"; break;

                // The generic temperature unit shows "℃", the same as eUnit_Tempture_C.
                case EnumUnitType.eUnit_Tempture:
                    unitStr = "℃"; break;
                case EnumUnitType.eUnit_Tempture_C:
                    unitStr = "℃"; break;
                case EnumUnitType.eUnit_Tempture_F:
                    unitStr = "℉"; break;

                // The generic pressure unit shows "Pa", the same as eUnit_Pressure_Pa.
                case EnumUnitType.eUnit_Pressure:
                    unitStr = "Pa"; break;
                case EnumUnitType.eUnit_Pressure_Pa:
                    unitStr = "Pa"; break;
                case EnumUnitType.eUnit_Pressure_kPa:
                    unitStr = "kPa"; break;

                // eUnit_VoltC shows the plain volt symbol.
                case EnumUnitType.eUnit_VoltC:
                    unitStr = "V";break;

                // The static and dynamic rate units both show "C".
                case EnumUnitType.eUnit_RateStatic:
                    unitStr = "C"; break;

                case EnumUnitType.eUnit_RateDynamic:
                    unitStr = "C"; break;

                // The Auto current and voltage units have no fixed symbol. Both take the same
                // localized text from multLangMng.
                case EnumUnitType.eUnit_Curr_Auto:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_Auto);
                    break;
                case EnumUnitType.eUnit_Volt_Auto:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_Auto);
                    break;
                // eUnit_RSOC, eUnit_ASOC and eUnit_Fading all show "%", as eUnit_PER does below.
                case EnumUnitType.eUnit_RSOC:
                    unitStr = "%";
                    break;
                case EnumUnitType.eUnit_ASOC:
                    unitStr = "%";
                    break;
                case EnumUnitType.eUnit_CellVolt:
                    unitStr = "V";
                    break;
                case EnumUnitType.eUnit_Fading:
                    unitStr = "%";
                    break;

                // These units show plain word labels instead of physical symbols.
                case EnumUnitType.eUnit_HEX:
                    unitStr = "HEX"; break;
                case EnumUnitType.eUnit_Min:
                    unitStr = "Min"; break;
                case EnumUnitType.eUnit_OK_NO:
                    unitStr = "OK/NO"; break;
                case EnumUnitType.eUnit_K:
                    unitStr = "K"; break;
                case EnumUnitType.eUnit_PER:
                    unitStr = "%"; break;
                case EnumUnitType.eUnit_Int:
                    unitStr = "Integer"; break;
                case EnumUnitType.eUnit_Data:
                    unitStr = "Data"; break;
                case EnumUnitType.eUnit_R_Tip:
                    unitStr = "→"; break;
                // eUnit_Canbus, eUnit_OtherVar, eUnit_CycleEnd and eUnit_CycleID have an empty
                // symbol. EnumUnitTypeToStr gives a name to the last three of these, but not to
                // eUnit_Canbus.
                case EnumUnitType.eUnit_Canbus:
                    unitStr = ""; break;
                case EnumUnitType.eUnit_OtherVar:
                    unitStr = ""; break;
                case EnumUnitType.eUnit_CycleEnd:
                    unitStr = ""; break;
                case EnumUnitType.eUnit_CycleID:
                    unitStr = ""; break;
                // An unknown unit gets the localized invalid-unit text plus its raw code as eight
                // hex digits. For example, a code of 255 ends in "(0xFF)" padded to
                // "(0x000000FF)". eUnit_str16, eUnit_str32 and eUnit_str64 are not listed here, so
                // they reach this branch.
                default:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_InvalidUnitType) + "(0x" + String.Format("{0:X8}", (uint)eUnitType) + ")";
                    break;
            }
            return unitStr;
        }
        /// <summary>
        /// Returns a short readable name for a storage type, such as the eValue_u32 or
        /// eValue_u32u32 values chosen by CertainVarGetValueType. Types not listed come back as
        /// "Other".
        /// </summary>
        public static string EnumVarValueTypeToStr(TagValueType eValueType)
        {
            // Every case assigns res, so this empty starting value is never returned.
            string res = "";
            switch (eValueType)
            {
                case TagValueType.eValue_u8:
                    res = "UChar";
                    break;
                case TagValueType.eValue_u16:
                    res = "UInt16";
                    break;
                case TagValueType.eValue_s16:
                    res = "Int16";
                    break;
                // The 32-bit types are named "UInt" and "Int" without a width, while the 16-bit
                // and 64-bit types carry their width in the name.
                case TagValueType.eValue_u32:
                    res = "UInt";
                    break;
                case TagValueType.eValue_s32:
                    res = "Int";
                    break;
                case TagValueType.eValue_u64:
                    res = "UInt64";
                    break;
                case TagValueType.eValue_float:
                    res = "Float";
                    break;
                case TagValueType.eValue_double:
                    res = "Double";
                    break;
                // The paired type keeps its raw name "u32u32". It is the type used for the
                // s-prefixed timers and the plateau times.
                case TagValueType.eValue_u32u32:
                    res = "u32u32";
                    break;
                case TagValueType.eValue_sRTC:
                    res = "RTC";
                    break;
                // The fixed-length text types are named by their character count.
                case TagValueType.eValue_sz16:
                    res = "Char[16]";
                    break;
                case TagValueType.eValue_sz32:
                    res = "Char[32]";
                    break;

                case TagValueType.eValue_sz64:
                    res = "Char[64]";
                    break;
                // Storage types not listed above, including any added to TagValueType later, show
                // as "Other" and are not reported as an error.
                default:
                    res = "Other";
                    break;
            }
            return res;
        }
        /// <summary>
        /// Returns the localized descriptive name of a unit rather than its symbol. Most cases look
        /// the text up in multLangMng by a matching EnumLangID. Only eUnit_None uses a literal
        /// string, and unknown units get the invalid-unit text with the hex code.
        /// </summary>
        public static string EnumUnitTypeToStr(EnumUnitType eUnitType)
        {
            // Every case assigns unitStr, so this empty starting value never reaches the return by
            // itself.
            string unitStr = "";
            switch (eUnitType)
            {
                // eUnit_Max is named with the localized "none" text. eUnit_None, further down,
                // returns the literal "None" instead.
                case EnumUnitType.eUnit_Max:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_None); break;
                case EnumUnitType.eUnit_Time:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time); break;
                case EnumUnitType.eUnit_Time_MicrS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_MicrS); break;
                case EnumUnitType.eUnit_Time_MillS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_MillS); break;
                case EnumUnitType.eUnit_Time_S:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_S); break;
                case EnumUnitType.eUnit_Time_MS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_MS); break;
                case EnumUnitType.eUnit_Time_HMS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_HMS); break;
                case EnumUnitType.eUnit_Time_HMSMillS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_HMSMillS); break;
                case EnumUnitType.eUnit_Time_HMSMillSMicrS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_HMSMillSMicrS); break;
                case EnumUnitType.eUnit_Time_YMD:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_YMD); break;
                case EnumUnitType.eUnit_Time_YMDHMS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_YMDHMS); break;
                case EnumUnitType.eUnit_Time_YMDHMSMillS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_YMDHMSMillS); break;
                case EnumUnitType.eUnit_Time_YMDHMSMillSMicrS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Time_YMDHMSMillSMicrS); break;
                // eUnit_None skips the language lookup, so its name stays "None" in every
                // language.
                case EnumUnitType.eUnit_None:
                    unitStr = "None"; break;
                case EnumUnitType.eUnit_Volt:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Volt); break;
                case EnumUnitType.eUnit_Volt_V:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Volt_V); break;
                case EnumUnitType.eUnit_Volt_mV:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Volt_mV); break;
                case EnumUnitType.eUnit_Curr:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Curr); break;
                case EnumUnitType.eUnit_Curr_mA:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Curr_mA); break;
                case EnumUnitType.eUnit_Curr_A:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Curr_A); break;
                case EnumUnitType.eUnit_Curr_uA:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Curr_uA); break;
                case EnumUnitType.eUnit_IR:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_IR); break;
                case EnumUnitType.eUnit_IR_mOHM:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_IR_mOHM); break;
                case EnumUnitType.eUnit_IR_OHM:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_IR_OHM); break;
                case EnumUnitType.eUnit_Cap:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Cap); break;
                case EnumUnitType.eUnit_Cap_mAS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Cap_mAS); break;
                case EnumUnitType.eUnit_Cap_mAh:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Cap_mAh); break;
                case EnumUnitType.eUnit_Cap_Ah:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Cap_Ah); break;
                case EnumUnitType.eUnit_Eng:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Eng); break;
                case EnumUnitType.eUnit_Eng_mWS:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Eng_mWS); break;
                case EnumUnitType.eUnit_Eng_mWh:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Eng_mWh); break;
                case EnumUnitType.eUnit_Eng_Wh:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Eng_Wh); break;
                case EnumUnitType.eUnit_Power:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Power); break;
                case EnumUnitType.eUnit_Power_mW:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Power_mW); break;
                case EnumUnitType.eUnit_Power_W:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Power_W); break;
                case EnumUnitType.eUnit_Tempture:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Tmp); break;
                case EnumUnitType.eUnit_Tempture_C:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Tmp_C); break;
                case EnumUnitType.eUnit_Tempture_F:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Tmp_F); break;
                case EnumUnitType.eUnit_Pressure:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Pressure); break;
                case EnumUnitType.eUnit_Pressure_Pa:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Pressure_Pa); break;
                case EnumUnitType.eUnit_Pressure_kPa:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Pressure_kPa); break;
                // eUnit_VoltC and the two rate units each have their own language key, although
                // their symbols ("V" and "C") overlap with other units.
                case EnumUnitType.eUnit_VoltC:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_VoltC); break;

                case EnumUnitType.eUnit_RateStatic:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RateStatic); break;

                case EnumUnitType.eUnit_RateDynamic:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RateDynamic); break;

                // The Auto current and voltage units reuse the generic current and voltage names.
                // Here eUnit_Curr_Auto and eUnit_Curr give the same text, whereas
                // EnumUnitTypeToUnitStr shows "mA" for one and the localized Auto text for the
                // other.
                case EnumUnitType.eUnit_Curr_Auto:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Curr);
                    break;
                case EnumUnitType.eUnit_Volt_Auto:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Volt);
                    break;
                case EnumUnitType.eUnit_RSOC:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_RSOC);
                    break;
                case EnumUnitType.eUnit_ASOC:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_ASOC);
                    break;
                case EnumUnitType.eUnit_CellVolt:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_CellVolt);
                    break;
                // eUnit_Fading is named through the Include_eUnit_CapDecay key.
                case EnumUnitType.eUnit_Fading:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_CapDecay);
                    break;
                case EnumUnitType.eUnit_OtherVar:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_eUnit_OtherVar);
                    break;
                case EnumUnitType.eUnit_CycleEnd:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_CycleEnd);
                    break;
                case EnumUnitType.eUnit_CycleID:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_CycleID);
                    break;
                // The three string units are named only in this method; EnumUnitTypeToUnitStr
                // sends them to its invalid-unit default.
                case EnumUnitType.eUnit_str16:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Sz16);
                    break;
                case EnumUnitType.eUnit_str32:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Sz32);
                    break;
                case EnumUnitType.eUnit_str64:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_Sz64);
                    break;
                // The units that have a symbol but no case here fall into this branch and are
                // shown as invalid with their hex code. These are eUnit_Time_SNS, eUnit_HEX,
                // eUnit_Min, eUnit_OK_NO, eUnit_K, eUnit_PER, eUnit_Int, eUnit_Data, eUnit_R_Tip
                // and eUnit_Canbus.
                default:
                    unitStr = multLangMng.GetLangStr(EnumLangID.Include_Unit_InvalidUnitType) + "(0x" + String.Format("{0:X8}", (uint)eUnitType) + ")";
                    break;
            }

            return unitStr;
        }

    }
}
