/*
 * Maps each TagID_Certain value to a display name. One method returns an English key and the other
 * returns a Chinese label. Both methods are pure static lookups with no shared state, so they can
 * be called in any order and from any thread. Each is one switch that assigns a string and then
 * returns it. Both switches list the same 106 enum members and differ only in their output text.
 * Any value that neither switch lists falls through to a fixed fallback string, so callers always
 * get a non-null result and never an exception.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    partial class Misc
    {
        /// <summary>
        /// Returns the English key for eCertainVarID. The enum value is matched against a switch in
        /// which every case assigns a literal and breaks. All 106 listed keys are distinct from one
        /// another and from the fallback "Var_Valid", so each key points back to exactly one
        /// member. An integer cast to TagID_Certain that matches no case, including a value outside
        /// the enum's defined members, takes the default branch instead of throwing.
        /// </summary>
        public static string CertainVarNameToEStr(TagID_Certain eCertainVarID)
        {
            // The empty string is only a placeholder. Every case and the default overwrite it, so
            // "" can never be returned.
            String sStrName = "";
            // Case order has no effect on the result, because C# switch cases over an enum are
            // matched by value and cannot fall through.
            switch (eCertainVarID)
            {
                // The identity and bookkeeping members map to keys that mostly equal the member
                // name without its eID_Certain_ prefix and type letter. For example,
                // eID_Certain_nUnitID gives "UnitID".
                case TagID_Certain.eID_Certain_nAlias: sStrName = "Alias"; break;
                case TagID_Certain.eID_Certain_nUnitID: sStrName = "UnitID"; break;
                case TagID_Certain.eID_Certain_nChlID: sStrName = "ChlID"; break;
                // This is not a plain prefix strip. eID_Certain_nType yields "ChlType", not
                // "Type".
                case TagID_Certain.eID_Certain_nType: sStrName = "ChlType"; break;
                // The key here is "AuxChlCnt", not "SlaveCnt". Code that builds keys from member
                // names would not match this entry.
                case TagID_Certain.eID_Certain_nSlaveCnt: sStrName = "AuxChlCnt"; break;
                case TagID_Certain.eID_Certain_nStepCnt: sStrName = "StepCnt"; break;
                case TagID_Certain.eID_Certain_nStepID: sStrName = "StepID"; break;
                case TagID_Certain.eID_Certain_nStepType: sStrName = "StepType"; break;
                case TagID_Certain.eID_Certain_nWorkStatus: sStrName = "WorkStatus"; break;
                case TagID_Certain.eID_Certain_nTestID: sStrName = "TestID"; break;
                // The key carries an extra "DF" in front ("DFDataSerial"). It is one of the few
                // keys that adds text instead of only stripping the prefix.
                case TagID_Certain.eID_Certain_nDataSerial: sStrName = "DFDataSerial"; break;
                case TagID_Certain.eID_Certain_nProtectCode: sStrName = "ProtectCode"; break;
                case TagID_Certain.eID_Certain_nWarningCode: sStrName = "WarningCode"; break;
                case TagID_Certain.eID_Certain_nPulseCnt: sStrName = "PulseCnt"; break;
                // The s-prefixed timer and breakpoint members map to bare names such as
                // "RunTimer". The f-prefixed timers further down need different keys to stay
                // distinct from these.
                case TagID_Certain.eID_Certain_sBreakPoint: sStrName = "BreakPoint"; break;
                case TagID_Certain.eID_Certain_sRunTimer: sStrName = "RunTimer"; break;
                case TagID_Certain.eID_Certain_sFlowTimer: sStrName = "FlowTimer"; break;
                case TagID_Certain.eID_Certain_sRtcTimer: sStrName = "RtcTimer"; break;
                // The voltage and current ranges are numbered 1 to 4 in both the member names and
                // the keys, one case per range.
                case TagID_Certain.eID_Certain_fVoltRange1: sStrName = "VoltRange1"; break;
                case TagID_Certain.eID_Certain_fVoltRange2: sStrName = "VoltRange2"; break;
                case TagID_Certain.eID_Certain_fVoltRange3: sStrName = "VoltRange3"; break;
                case TagID_Certain.eID_Certain_fVoltRange4: sStrName = "VoltRange4"; break;
                case TagID_Certain.eID_Certain_fCurrRange1: sStrName = "CurrRange1"; break;
                case TagID_Certain.eID_Certain_fCurrRange2: sStrName = "CurrRange2"; break;
                case TagID_Certain.eID_Certain_fCurrRange3: sStrName = "CurrRange3"; break;
                case TagID_Certain.eID_Certain_fCurrRange4: sStrName = "CurrRange4"; break;
                // The Cond group maps each member to its name without the f prefix, for example
                // fCondRes gives "CondRes".
                case TagID_Certain.eID_Certain_fCondCurr: sStrName = "CondCurr"; break;
                case TagID_Certain.eID_Certain_fCondVolt: sStrName = "CondVolt"; break;
                case TagID_Certain.eID_Certain_fCondPower: sStrName = "CondPower"; break;
                case TagID_Certain.eID_Certain_fCondRes: sStrName = "CondRes"; break;
                case TagID_Certain.eID_Certain_fCondTemp: sStrName = "CondTemp"; break;
                case TagID_Certain.eID_Certain_fCurrent: sStrName = "Current"; break;
                case TagID_Certain.eID_Certain_fVoltage: sStrName = "Voltage"; break;
                case TagID_Certain.eID_Certain_fPower: sStrName = "Power"; break;
                case TagID_Certain.eID_Certain_fDCIR: sStrName = "DCIR"; break;
                case TagID_Certain.eID_Certain_fACIR: sStrName = "ACIR"; break;
                case TagID_Certain.eID_Certain_fTemperature: sStrName = "Temperature"; break;
                // fVoltTotal gains an "Aux" prefix in its key ("AuxVoltTotal"). This matches the
                // "AuxChlCnt" renaming of nSlaveCnt above.
                case TagID_Certain.eID_Certain_fVoltTotal: sStrName = "AuxVoltTotal"; break;
                case TagID_Certain.eID_Certain_fCapSpec: sStrName = "CapSpec"; break;
                case TagID_Certain.eID_Certain_fCapSpecCC: sStrName = "CapSpecCC"; break;
                case TagID_Certain.eID_Certain_fCapSpecDC: sStrName = "CapSpecDC"; break;
                case TagID_Certain.eID_Certain_fCapLastCC: sStrName = "CapLastCC"; break;
                case TagID_Certain.eID_Certain_fCapLastDC: sStrName = "CapLastDC"; break;
                case TagID_Certain.eID_Certain_fCapacitance: sStrName = "Capacitance"; break;
                case TagID_Certain.eID_Certain_fCapCC: sStrName = "CapCC"; break;
                case TagID_Certain.eID_Certain_fCapDC: sStrName = "CapDC"; break;
                case TagID_Certain.eID_Certain_fEnergy: sStrName = "Energy"; break;
                case TagID_Certain.eID_Certain_fEnergyCC: sStrName = "EnergyCC"; break;
                case TagID_Certain.eID_Certain_fEnergyDC: sStrName = "EnergyDC"; break;
                case TagID_Certain.eID_Certain_nCycleCnt: sStrName = "CycleCnt"; break;
                case TagID_Certain.eID_Certain_nCycleGrade: sStrName = "CycleGrade"; break;
                // The first member of each four-member set has no numeric suffix in its name, but
                // its key gets "1". Here anCycleStack gives "CycleStack1", followed by CycleStack2
                // to 4 from the suffixed members.
                case TagID_Certain.eID_Certain_anCycleStack: sStrName = "CycleStack1"; break;
                case TagID_Certain.eID_Certain_anCycleStack2: sStrName = "CycleStack2"; break;
                case TagID_Certain.eID_Certain_anCycleStack3: sStrName = "CycleStack3"; break;
                case TagID_Certain.eID_Certain_anCycleStack4: sStrName = "CycleStack4"; break;
                // The same unsuffixed-first-member pattern applies: asPlatTime gives "PlatTime1".
                // The next block does the same, where fPlatCapacity gives "PlatCapacity1".
                case TagID_Certain.eID_Certain_asPlatTime: sStrName = "PlatTime1"; break;
                case TagID_Certain.eID_Certain_asPlatTime2: sStrName = "PlatTime2"; break;
                case TagID_Certain.eID_Certain_asPlatTime3: sStrName = "PlatTime3"; break;
                case TagID_Certain.eID_Certain_asPlatTime4: sStrName = "PlatTime4"; break;
                case TagID_Certain.eID_Certain_fPlatCapacity: sStrName = "PlatCapacity1"; break;
                case TagID_Certain.eID_Certain_fPlatCapacity2: sStrName = "PlatCapacity2"; break;
                case TagID_Certain.eID_Certain_fPlatCapacity3: sStrName = "PlatCapacity3"; break;
                case TagID_Certain.eID_Certain_fPlatCapacity4: sStrName = "PlatCapacity4"; break;
                case TagID_Certain.eID_Certain_asAuxList: sStrName = "AuxList"; break;
                // Each of the four SOC and rate members maps to its own name without the f prefix,
                // for example fASoc gives "ASoc".
                case TagID_Certain.eID_Certain_fASoc: sStrName = "ASoc"; break;
                case TagID_Certain.eID_Certain_fRSoc: sStrName = "RSoc"; break;
                case TagID_Certain.eID_Certain_fARate: sStrName = "ARate"; break;
                case TagID_Certain.eID_Certain_fRRate: sStrName = "RRate"; break;
                case TagID_Certain.eID_Certain_fFading: sStrName = "Fading"; break;
                case TagID_Certain.eID_Certain_nEndCond: sStrName = "EndCond"; break;
                case TagID_Certain.eID_Certain_nSMBUSState: sStrName = "SMBUSState"; break;
                case TagID_Certain.eID_Certain_nNGResult: sStrName = "NGResult"; break;
                // fRunTimer and fFlowTimer already use the keys "RunTimer" and "FlowTimer" for
                // their s-prefixed siblings. Their keys therefore keep the "f" and insert an
                // underscore ("fRun_Timer"), so the two timer forms stay distinguishable.
                case TagID_Certain.eID_Certain_fRunTimer: sStrName = "fRun_Timer"; break;
                case TagID_Certain.eID_Certain_fFlowTimer: sStrName = "fFlow_Timer"; break;
                case TagID_Certain.eID_Certain_nSlaveSum: sStrName = "SlaveSum"; break;
                case TagID_Certain.eID_Certain_nSlaveValid: sStrName = "SlaveValid"; break;
                case TagID_Certain.eID_Certain_nSlaveRunning: sStrName = "SlaveRunning"; break;
                // The key reproduces the member name's spelling exactly ("VoltSupper") and is not
                // altered.
                case TagID_Certain.eID_Certain_fVoltSupper: sStrName = "VoltSupper"; break;
                case TagID_Certain.eID_Certain_fSlaveGiven: sStrName = "SlaveGiven"; break;
                case TagID_Certain.eID_Certain_nSMB_GPI: sStrName = "SMB_GPI"; break;
                case TagID_Certain.eID_Certain_nPauseWait: sStrName = "PauseWait"; break;
                // Both enable flags keep the "Chamber" word in their keys ("ChamberCtrlParaEn",
                // "ChamberSampParaEn"). The values under them drop it, for example
                // fChamberCtrlTemperatureCtrl gives "CtrlTemperature".
                case TagID_Certain.eID_Certain_nChamberCtrlParaEn: sStrName = "ChamberCtrlParaEn"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureCtrl: sStrName = "CtrlTemperature"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureUpper: sStrName = "CtrlTemperatureUpper"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureLower: sStrName = "CtrlTemperatureLower"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityCtrl: sStrName = "CtrlHumidity"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityUpper: sStrName = "CtrlHumidityUpper"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityLower: sStrName = "CtrlHumidityLower"; break;
                case TagID_Certain.eID_Certain_nChamberCtrlSettingTime: sStrName = "CtrlSettingTime"; break;
                case TagID_Certain.eID_Certain_nChamberCtrlWaitTimeOut: sStrName = "CtrlWaitTimeOut"; break;
                case TagID_Certain.eID_Certain_nChamberSampParaEn: sStrName = "ChamberSampParaEn"; break;
                // The sampling members likewise drop "Chamber": nChamberSampSettingTime gives
                // "SampSettingTime". The temperatures are numbered 1 to 4 and the humidities 1 to
                // 2.
                case TagID_Certain.eID_Certain_nChamberSampSettingTime: sStrName = "SampSettingTime"; break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature1: sStrName = "SampTemperature1"; break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature2: sStrName = "SampTemperature2"; break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature3: sStrName = "SampTemperature3"; break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature4: sStrName = "SampTemperature4"; break;
                case TagID_Certain.eID_Certain_fChamberSampHumidity1: sStrName = "SampHumidity1"; break;
                case TagID_Certain.eID_Certain_fChamberSampHumidity2: sStrName = "SampHumidity2"; break;
                // The float and uint reserved slots would collide as "SampReserved1" to 4 if
                // stripped like the others. Their keys therefore keep the "f" or "un" type prefix,
                // giving "fSampReserved1" versus "unSampReserved1".
                case TagID_Certain.eID_Certain_fChamberSampReserved1: sStrName = "fSampReserved1"; break;
                case TagID_Certain.eID_Certain_fChamberSampReserved2: sStrName = "fSampReserved2"; break;
                case TagID_Certain.eID_Certain_fChamberSampReserved3: sStrName = "fSampReserved3"; break;
                case TagID_Certain.eID_Certain_fChamberSampReserved4: sStrName = "fSampReserved4"; break;
                case TagID_Certain.eID_Certain_unChamberSampReserved1: sStrName = "unSampReserved1"; break;
                case TagID_Certain.eID_Certain_unChamberSampReserved2: sStrName = "unSampReserved2"; break;
                case TagID_Certain.eID_Certain_unChamberSampReserved3: sStrName = "unSampReserved3"; break;
                case TagID_Certain.eID_Certain_unChamberSampReserved4: sStrName = "unSampReserved4"; break;
                // This is the fallback for any value not listed above. It returns "Var_Valid", a
                // string that no listed case produces.
                default: sStrName = "Var_Valid"; break;
            }

            // Exactly one branch has run by this point, so sStrName holds either a case literal or
            // the fallback.
            return sStrName;
        }

        /// <summary>
        /// Returns the Chinese label for eCertainVarID. It uses the same switch-and-return
        /// structure and the same member set as the English method. Only the text differs, and the
        /// fallback is "无效变量" instead of "Var_Valid". The two methods do not call each other, so
        /// each label is kept in step with its English key only by editing both switches together.
        /// </summary>
        public static string CertainVarNameToCNStr(TagID_Certain eCertainVarID)
        {
            // As in the English method, this initial value is always overwritten before the
            // return.
            String sStrName = "";
            switch (eCertainVarID)
            {
                // Most labels here are plain Chinese descriptions rather than transliterated keys.
                // A label cannot be derived from the English key, and each one has to be
                // maintained by hand.
                case TagID_Certain.eID_Certain_nAlias: sStrName = "别名"; break;
                case TagID_Certain.eID_Certain_nUnitID: sStrName = "单元号"; break;
                case TagID_Certain.eID_Certain_nChlID: sStrName = "通道号"; break;
                case TagID_Certain.eID_Certain_nType: sStrName = "通道类型"; break;
                // nSlaveCnt is labelled with 辅助 ("auxiliary"), matching its English "AuxChlCnt".
                // The later nSlaveSum group uses 附属 instead, so the two sets of slave members
                // display with different wording.
                case TagID_Certain.eID_Certain_nSlaveCnt: sStrName = "辅助通道数量"; break;
                case TagID_Certain.eID_Certain_nStepCnt: sStrName = "工步数量"; break;
                case TagID_Certain.eID_Certain_nStepID: sStrName = "工步号"; break;
                case TagID_Certain.eID_Certain_nStepType: sStrName = "工步类型"; break;
                case TagID_Certain.eID_Certain_nWorkStatus: sStrName = "通道状态"; break;
                case TagID_Certain.eID_Certain_nTestID: sStrName = "测试编号"; break;
                case TagID_Certain.eID_Certain_nDataSerial: sStrName = "数据序号"; break;
                case TagID_Certain.eID_Certain_nProtectCode: sStrName = "保护代码"; break;
                case TagID_Certain.eID_Certain_nWarningCode: sStrName = "告警代码"; break;
                case TagID_Certain.eID_Certain_nPulseCnt: sStrName = "脉冲计数"; break;
                case TagID_Certain.eID_Certain_sBreakPoint: sStrName = "断点信息"; break;
                // The three s-prefixed timers get separate labels for the current step time, the
                // test flow time and the system real-time clock.
                case TagID_Certain.eID_Certain_sRunTimer: sStrName = "当前工步时间"; break;
                case TagID_Certain.eID_Certain_sFlowTimer: sStrName = "测试流程时间"; break;
                case TagID_Certain.eID_Certain_sRtcTimer: sStrName = "系统实时时间"; break;
                case TagID_Certain.eID_Certain_fVoltRange1: sStrName = "电压量程1"; break;
                case TagID_Certain.eID_Certain_fVoltRange2: sStrName = "电压量程2"; break;
                case TagID_Certain.eID_Certain_fVoltRange3: sStrName = "电压量程3"; break;
                case TagID_Certain.eID_Certain_fVoltRange4: sStrName = "电压量程4"; break;
                case TagID_Certain.eID_Certain_fCurrRange1: sStrName = "电流量程1"; break;
                case TagID_Certain.eID_Certain_fCurrRange2: sStrName = "电流量程2"; break;
                case TagID_Certain.eID_Certain_fCurrRange3: sStrName = "电流量程3"; break;
                case TagID_Certain.eID_Certain_fCurrRange4: sStrName = "电流量程4"; break;
                case TagID_Certain.eID_Certain_fCondCurr: sStrName = "控制电流"; break;
                case TagID_Certain.eID_Certain_fCondVolt: sStrName = "控制电压"; break;
                case TagID_Certain.eID_Certain_fCondPower: sStrName = "控制功率"; break;
                case TagID_Certain.eID_Certain_fCondRes: sStrName = "控制阻值"; break;
                case TagID_Certain.eID_Certain_fCondTemp: sStrName = "控制温度"; break;
                case TagID_Certain.eID_Certain_fCurrent: sStrName = "当前电流"; break;
                case TagID_Certain.eID_Certain_fVoltage: sStrName = "当前电压"; break;
                case TagID_Certain.eID_Certain_fPower: sStrName = "当前功率"; break;
                case TagID_Certain.eID_Certain_fDCIR: sStrName = "直流内阻"; break;
                case TagID_Certain.eID_Certain_fACIR: sStrName = "交流内阻"; break;
                case TagID_Certain.eID_Certain_fTemperature: sStrName = "当前温度"; break;
                case TagID_Certain.eID_Certain_fVoltTotal: sStrName = "辅助电压总和"; break;
                case TagID_Certain.eID_Certain_fCapSpec: sStrName = "标称容量"; break;
                case TagID_Certain.eID_Certain_fCapSpecCC: sStrName = "动态充电容量"; break;
                case TagID_Certain.eID_Certain_fCapSpecDC: sStrName = "动态放电容量"; break;
                case TagID_Certain.eID_Certain_fCapLastCC: sStrName = "前循环充电容量"; break;
                case TagID_Certain.eID_Certain_fCapLastDC: sStrName = "前循环放电容量"; break;
                // The step-level members (fCapacitance, fEnergy) are labelled with 工步 ("step").
                // The CC and DC members are labelled with 循环 ("cycle"), and fCapLastCC/DC with 前循环
                // ("previous cycle").
                case TagID_Certain.eID_Certain_fCapacitance: sStrName = "工步容量"; break;
                case TagID_Certain.eID_Certain_fCapCC: sStrName = "循环充电容量"; break;
                case TagID_Certain.eID_Certain_fCapDC: sStrName = "循环放电容量"; break;
                case TagID_Certain.eID_Certain_fEnergy: sStrName = "工步能量"; break;
                case TagID_Certain.eID_Certain_fEnergyCC: sStrName = "循环充电能量"; break;
                case TagID_Certain.eID_Certain_fEnergyDC: sStrName = "循环放电能量"; break;
                case TagID_Certain.eID_Certain_nCycleCnt: sStrName = "循环序号"; break;
                case TagID_Certain.eID_Certain_nCycleGrade: sStrName = "循环识别编码"; break;
                // The unsuffixed anCycleStack takes layer number 1, the same numbering rule the
                // English method uses for "CycleStack1".
                case TagID_Certain.eID_Certain_anCycleStack: sStrName = "循环堆栈层1"; break;
                case TagID_Certain.eID_Certain_anCycleStack2: sStrName = "循环堆栈层2"; break;
                case TagID_Certain.eID_Certain_anCycleStack3: sStrName = "循环堆栈层3"; break;
                case TagID_Certain.eID_Certain_anCycleStack4: sStrName = "循环堆栈层4"; break;
                case TagID_Certain.eID_Certain_asPlatTime: sStrName = "平台时间1"; break;
                case TagID_Certain.eID_Certain_asPlatTime2: sStrName = "平台时间2"; break;
                case TagID_Certain.eID_Certain_asPlatTime3: sStrName = "平台时间3"; break;
                // Unlike the other three plateau-time entries, asPlatTime4 is labelled 放电结束时间
                // ("discharge end time") rather than 平台时间4. Its English key is still "PlatTime4",
                // so the two languages do not follow the same pattern for this member.
                case TagID_Certain.eID_Certain_asPlatTime4: sStrName = "放电结束时间"; break;
                case TagID_Certain.eID_Certain_fPlatCapacity: sStrName = "平台容量1"; break;
                case TagID_Certain.eID_Certain_fPlatCapacity2: sStrName = "平台容量2"; break;
                case TagID_Certain.eID_Certain_fPlatCapacity3: sStrName = "平台容量3"; break;
                case TagID_Certain.eID_Certain_fPlatCapacity4: sStrName = "平台容量4"; break;
                case TagID_Certain.eID_Certain_asAuxList: sStrName = "辅助通道列表"; break;
                // The four SOC and rate members are labelled absolute versus relative remaining
                // charge and current rate. fFading is labelled as a capacity decay rate.
                case TagID_Certain.eID_Certain_fASoc: sStrName = "绝对剩余电量"; break;
                case TagID_Certain.eID_Certain_fRSoc: sStrName = "相对剩余电量"; break;
                case TagID_Certain.eID_Certain_fARate: sStrName = "绝对电流倍率"; break;
                case TagID_Certain.eID_Certain_fRRate: sStrName = "相对电流倍率"; break;
                case TagID_Certain.eID_Certain_fFading: sStrName = "容量衰减率"; break;
                // These two timer cases sit before nEndCond here but after nSMBUSState and
                // nNGResult in the English switch. The order does not affect the result. Their
                // labels, 工步时间秒 and 流程时间秒, add 秒 ("seconds") to tell them apart from the
                // s-prefixed timers.
                case TagID_Certain.eID_Certain_fRunTimer: sStrName = "工步时间秒"; break;
                case TagID_Certain.eID_Certain_fFlowTimer: sStrName = "流程时间秒"; break;
                case TagID_Certain.eID_Certain_nEndCond: sStrName = "截止条件"; break;
                // The SMBus and NG entries mix Latin letters into the label, and nSMB_GPI returns
                // the same text, "SMB_GPI", in both languages.
                case TagID_Certain.eID_Certain_nSMBUSState: sStrName = "SMB状态"; break;
                case TagID_Certain.eID_Certain_nNGResult: sStrName = "NG结果"; break;
                case TagID_Certain.eID_Certain_nSlaveSum: sStrName = "附属通道数量"; break;
                case TagID_Certain.eID_Certain_nSlaveValid: sStrName = "附属通道有效"; break;
                case TagID_Certain.eID_Certain_nSlaveRunning: sStrName = "附属通道运行状态"; break;
                case TagID_Certain.eID_Certain_fVoltSupper: sStrName = "超级通道电压"; break;
                // This label mixes Chinese with the English word "Given", unlike the fully
                // translated labels around it.
                case TagID_Certain.eID_Certain_fSlaveGiven: sStrName = "附属通道Given"; break;
                case TagID_Certain.eID_Certain_nSMB_GPI: sStrName = "SMB_GPI"; break;
                case TagID_Certain.eID_Certain_nPauseWait: sStrName = "暂停等待时间"; break;
                // The chamber control and sampling groups all share the 环境箱 ("environment
                // chamber") prefix, which the English keys drop for most members.
                case TagID_Certain.eID_Certain_nChamberCtrlParaEn: sStrName = "环境箱控制位"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureCtrl: sStrName = "环境箱设定温度"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureUpper: sStrName = "环境箱温度上限"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlTemperatureLower: sStrName = "环境箱温度下限"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityCtrl: sStrName = "环境箱设定湿度"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityUpper: sStrName = "环境箱湿度上限"; break;
                case TagID_Certain.eID_Certain_fChamberCtrlHumidityLower: sStrName = "环境箱湿度下限"; break;
                case TagID_Certain.eID_Certain_nChamberCtrlSettingTime: sStrName = "环境箱稳定时间"; break;
                case TagID_Certain.eID_Certain_nChamberCtrlWaitTimeOut: sStrName = "环境箱超时时间"; break;
                case TagID_Certain.eID_Certain_nChamberSampParaEn: sStrName = "环境箱采样位"; break;
                case TagID_Certain.eID_Certain_nChamberSampSettingTime: sStrName = "环境箱采样稳定时间"; break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature1: sStrName = "环境箱采样温度1"; break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature2: sStrName = "环境箱采样温度2"; break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature3: sStrName = "环境箱采样温度3"; break;
                case TagID_Certain.eID_Certain_fChamberSampTemperature4: sStrName = "环境箱采样温度4"; break;
                case TagID_Certain.eID_Certain_fChamberSampHumidity1: sStrName = "环境箱采样湿度1"; break;
                case TagID_Certain.eID_Certain_fChamberSampHumidity2: sStrName = "环境箱采样湿度2"; break;
                // The reserved slots are told apart by a "float" or "uint" suffix plus the index,
                // paralleling the English "f"/"un" prefixes. For example, fChamberSampReserved2
                // gives 环境箱采样float2.
                case TagID_Certain.eID_Certain_fChamberSampReserved1: sStrName = "环境箱采样float1"; break;
                case TagID_Certain.eID_Certain_fChamberSampReserved2: sStrName = "环境箱采样float2"; break;
                case TagID_Certain.eID_Certain_fChamberSampReserved3: sStrName = "环境箱采样float3"; break;
                case TagID_Certain.eID_Certain_fChamberSampReserved4: sStrName = "环境箱采样float4"; break;
                case TagID_Certain.eID_Certain_unChamberSampReserved1: sStrName = "环境箱采样uint1"; break;
                case TagID_Certain.eID_Certain_unChamberSampReserved2: sStrName = "环境箱采样uint2"; break;
                case TagID_Certain.eID_Certain_unChamberSampReserved3: sStrName = "环境箱采样uint3"; break;
                case TagID_Certain.eID_Certain_unChamberSampReserved4: sStrName = "环境箱采样uint4"; break;
                // This is the fallback for unlisted values, meaning "invalid variable". It plays
                // the same role as "Var_Valid" in the English method.
                default: sStrName = "无效变量"; break;
            }

            // The label is returned as is, with no trimming or formatting applied.
            return sStrName;
        }


    }
}
