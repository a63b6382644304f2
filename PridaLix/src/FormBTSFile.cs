/*
 * Defines shared numeric vocabularies as enums plus one struct: value-type codes, section numbers,
 * fixed tag IDs, operation and register selectors, step-parameter IDs, flag bitmaps for step rows,
 * and device-type codes. Most members take implicit values that count up from the previous member.
 * Moving, inserting or deleting a member therefore renumbers everything after it. TagID_Certain is
 * built on the base IDs in TagID_Certain_Pre. Several enums give a second name to an existing
 * value, and such an alias adds no new number.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Resources;
using OfficeOpenXml;

namespace PridaLix
{
    /// <summary>
    /// Stored as a byte, with the primary names numbered by position: eValue_u8 is 0, eValue_float
    /// is 7 and eValue_sz64 is 12. A member inserted among them shifts every later code.
    /// </summary>
    public enum TagValueType : byte
    {
        eValue_u8,
        eValue_s16,
        eValue_u16,
        eValue_s32,
        eValue_u32,
        eValue_u32u32,
        eValue_u64,
        eValue_float,
        eValue_double,
        eValue_sRTC,
        eValue_sz16,
        eValue_sz32,
        eValue_sz64,
        /// <summary>
        /// Other names of the types above: signed 16/32 bit, 64 bit (kept in the u64 table),
        /// double, and time (seconds and nanoseconds, a u32 pair).
        /// </summary>
        eValue_i16 = eValue_s16,
        /// <summary>
        /// Each alias holds the same number as its target, so eValue_i32 and eValue_s32 are both 3.
        /// Because of this, ToString or Enum.GetName on a shared value may return either name, and
        /// code should compare values rather than names.
        /// </summary>
        eValue_i32 = eValue_s32,
        eValue_i64 = eValue_u64,
        eValue_d = eValue_double,
        eValue_uTim = eValue_u32u32,
    };

    /// <summary>
    /// Stored as a byte, with 0 kept for eSection_Invalid and the real sections numbered 1 to 11 in
    /// the order listed.
    /// </summary>
    public enum TagSection : byte
    {
        eSection_Invalid = 0,
        eSection_CommonProp,
        eSection_ConstValue,
        eSection_Excution,
        eSection_RecordField,
        eSection_RTField,
        eSection_Step,
        eSection_SpecialPara,
        eSection_DBC,
        eSection_NGPara,
        eSection_CompleteStepFile,
        eSection_SIMFile,
        /// <summary>
        /// eSection_Count is not one past the end; it equals eSection_SIMFile, which is 11. It
        /// therefore counts the eleven sections after Invalid, and a loop needs an inclusive upper
        /// bound to reach SIMFile.
        /// </summary>
        eSection_Count = eSection_SIMFile,
    };

    /// <summary>
    /// Base IDs that TagID_Certain members take, through a cast, as starting points for their
    /// implicit runs. The low part of each base carries on a running index, so 0x01700016 begins
    /// where the earlier entries stop.
    /// </summary>
    public enum TagID_Certain_Pre : uint
    {
        eID_Certain_Pre_Invalid = 0,
        eID_Certain_Pre_u32 = 0x01400000,
        eID_Certain_Pre_float = 0x01700016,
        eID_Certain_Pre_u32cyc = 0x01400035,
        eID_Certain_Pre_PrtPara = 0x01700400,
    };

    /// <summary>
    /// Every implicit member is the previous member plus one, across the whole uint, and the low
    /// part forms one running index that continues across the 0x0140, 0x0150 and 0x0170 prefixes.
    /// Inserting a member in a run renumbers every later member up to the next explicit value.
    /// </summary>
    public enum TagID_Certain : uint
    {
        eID_Certain_Invalid = 0,
        // ID of ConstUInt32                    1400_0000
        eID_Certain_nAlias = (uint)TagID_Certain_Pre.eID_Certain_Pre_u32,
        /// <summary>
        /// Follows eID_Certain_nAlias (0x01400000), so eID_Certain_nUnitID is 0x01400001, and the
        /// run ends with eID_Certain_nPulseCnt at 0x0140000D.
        /// </summary>
        eID_Certain_nUnitID,
        eID_Certain_nChlID,
        eID_Certain_nType,
        eID_Certain_nSlaveCnt,
        eID_Certain_nStepCnt,
        eID_Certain_nStepID,
        eID_Certain_nStepType,
        eID_Certain_nWorkStatus,
        eID_Certain_nTestID,
        eID_Certain_nDataSerial,
        eID_Certain_nProtectCode,
        eID_Certain_nWarningCode,
        eID_Certain_nPulseCnt,
        /// <summary>
        /// Explicit values pick up the running index after nPulseCnt (0x0D) and then advance by two
        /// each time: 0x0E, 0x10, 0x12, 0x14.
        /// </summary>
        eID_Certain_sBreakPoint = 0x0150000E,
        eID_Certain_sRunTimer = 0x01500010,
        eID_Certain_sFlowTimer = 0x01500012,
        eID_Certain_sRtcTimer = 0x01500014,
        /// <summary>
        /// The float base 0x01700016 comes straight after sRtcTimer (0x14) plus two. The implicit
        /// run then reaches eID_Certain_fEnergyDC at 0x01700034.
        /// </summary>
        eID_Certain_fVoltRange1 = (uint)TagID_Certain_Pre.eID_Certain_Pre_float,
        eID_Certain_fVoltRange2,
        eID_Certain_fVoltRange3,
        eID_Certain_fVoltRange4,
        eID_Certain_fCurrRange1,
        eID_Certain_fCurrRange2,
        eID_Certain_fCurrRange3,
        eID_Certain_fCurrRange4,
        eID_Certain_fCondCurr,
        eID_Certain_fCondVolt,
        eID_Certain_fCondPower,
        eID_Certain_fCondRes,
        eID_Certain_fCondTemp,
        eID_Certain_fCurrent,
        eID_Certain_fVoltage,
        eID_Certain_fPower,
        eID_Certain_fDCIR,
        eID_Certain_fACIR,
        eID_Certain_fTemperature,
        eID_Certain_fVoltTotal,
        eID_Certain_fCapSpec,
        eID_Certain_fCapSpecCC,
        eID_Certain_fCapSpecDC,
        eID_Certain_fCapLastCC,
        eID_Certain_fCapLastDC,
        eID_Certain_fCapacitance,
        eID_Certain_fCapCC,
        eID_Certain_fCapDC,
        eID_Certain_fEnergy,
        eID_Certain_fEnergyCC,
        eID_Certain_fEnergyDC,
        /// <summary>
        /// The u32cyc base 0x01400035 continues from fEnergyDC (0x34), so eID_Certain_nCycleGrade
        /// is 0x01400036 and eID_Certain_anCycleStack is 0x01400037.
        /// </summary>
        eID_Certain_nCycleCnt = (uint)TagID_Certain_Pre.eID_Certain_Pre_u32cyc,
        eID_Certain_nCycleGrade,
        eID_Certain_anCycleStack,
        /// <summary>
        /// eID_Certain_anCycleStack1 is an alias, and eID_Certain_anCycleStack2 counts on from it
        /// as 0x01400038, up to eID_Certain_anCycleStack4 at 0x0140003A. Moving the alias line
        /// would change all three.
        /// </summary>
        eID_Certain_anCycleStack1 = eID_Certain_anCycleStack,
        eID_Certain_anCycleStack2,
        eID_Certain_anCycleStack3,
        eID_Certain_anCycleStack4,
        /// <summary>
        /// The plat times step by two: 0x3B, 0x3D, 0x3F and 0x41. The plat capacities then run from
        /// 0x01700043 to 0x01700046, and eID_Certain_asAuxList takes 0x47.
        /// </summary>
        eID_Certain_asPlatTime = 0x0150003B,
        eID_Certain_asPlatTime1 = eID_Certain_asPlatTime,
        eID_Certain_asPlatTime2 = 0x0150003D,
        eID_Certain_asPlatTime3 = 0x0150003F,
        eID_Certain_asPlatTime4 = 0x01500041,
        eID_Certain_fPlatCapacity = 0x01700043,
        eID_Certain_fPlatCapacity1 = eID_Certain_fPlatCapacity,
        eID_Certain_fPlatCapacity2,
        eID_Certain_fPlatCapacity3,
        eID_Certain_fPlatCapacity4,
        eID_Certain_asAuxList = 0x01400047,
        /// <summary>
        /// Set 0x300 above eID_Certain_asAuxList (0x47 + 0x300 = 0x347). The four index IDs then
        /// run to 0x0140034A.
        /// </summary>
        eID_Certain_nMaxVoltIndex = 0x01400347,
        eID_Certain_nMinVoltIndex,
        eID_Certain_nMaxTempIndex,
        eID_Certain_nMinTempIndex,
        /// <summary>
        /// eID_Certain_fMaxVoltValue restarts the index at 0x34B with the float prefix, and the
        /// implicit run ends at eID_Certain_fFading, 0x01700353.
        /// </summary>
        eID_Certain_fMaxVoltValue = 0x0170034B,
        eID_Certain_fMinVoltValue,
        eID_Certain_fMaxTempValue,
        eID_Certain_fMinTempValue,
        eID_Certain_fASoc,
        eID_Certain_fRSoc,
        eID_Certain_fARate,
        eID_Certain_fRRate,
        eID_Certain_fFading,
        /// <summary>
        /// The names the aux-channel variables use for the largest and smallest cell voltage and
        /// for their channel indexes; the temperature pair sits at the next IDs.
        /// </summary>
        eID_Certain_fBMSCellVoltMax = eID_Certain_fMaxVoltValue,
        /// <summary>
        /// These aliases resolve to existing numbers: eID_Certain_fBMSCellVoltMin is 0x0170034C,
        /// eID_Certain_nIdleLocChl is 0x01400347 and eID_Certain_nIdleManualResumeEn is 0x01400348.
        /// </summary>
        eID_Certain_fBMSCellVoltMin = eID_Certain_fMinVoltValue,
        eID_Certain_nIdleLocChl = eID_Certain_nMaxVoltIndex,
        eID_Certain_nIdleManualResumeEn = eID_Certain_nMinVoltIndex,
        /// <summary>
        /// This explicit value is required. Without it, the member would follow the alias
        /// eID_Certain_nIdleManualResumeEn and become 0x01400349, which is the same number as
        /// eID_Certain_nMaxTempIndex. Here it carries on after fFading at 0x354, with 0x355 and
        /// 0x356 following.
        /// </summary>
        eID_Certain_nEndCond = 0x01400354,
        eID_Certain_nSMBUSState,
        eID_Certain_nNGResult,
        /// <summary>
        /// eID_Certain_fRunTimer is 0x01700357 and eID_Certain_fFlowTimer is 0x01700358, continuing
        /// the index after eID_Certain_nNGResult (0x356).
        /// </summary>
        eID_Certain_fRunTimer = 0x01700357,
        eID_Certain_fFlowTimer,
        /// <summary>
        /// The slave counts take 0x359 to 0x35B, the two floats take 0x35C and 0x35D, and
        /// eID_Certain_nSMB_GPI and eID_Certain_nPauseWait take 0x35E and 0x35F.
        /// </summary>
        eID_Certain_nSlaveSum = 0x01400359,
        eID_Certain_nSlaveValid,
        eID_Certain_nSlaveRunning,
        eID_Certain_fVoltSupper = 0x0170035C,
        eID_Certain_fSlaveGiven,
        eID_Certain_nSMB_GPI = 0x0140035E,
        eID_Certain_nPauseWait,
        /// <summary>
        /// The chamber block starts at index 0x976. The enable flag has the u32 prefix, and the six
        /// control floats follow it from 0x01700977 to 0x0170097C.
        /// </summary>
        eID_Certain_nChamberCtrlParaEn = 0x01400976,
        eID_Certain_fChamberCtrlTemperatureCtrl = 0x01700977,
        eID_Certain_fChamberCtrlTemperatureUpper,
        eID_Certain_fChamberCtrlTemperatureLower,
        eID_Certain_fChamberCtrlHumidityCtrl,
        eID_Certain_fChamberCtrlHumidityUpper,
        eID_Certain_fChamberCtrlHumidityLower,

        /// <summary>
        /// The index carries on at 0x97D, and the four u32 settings end at 0x01400980.
        /// </summary>
        eID_Certain_nChamberCtrlSettingTime = 0x0140097D,
        eID_Certain_nChamberCtrlWaitTimeOut,
        eID_Certain_nChamberSampParaEn,
        eID_Certain_nChamberSampSettingTime,

        /// <summary>
        /// Ten floats from 0x01700981 to 0x0170098A: four temperatures, two humidities and four
        /// reserved.
        /// </summary>
        eID_Certain_fChamberSampTemperature1 = 0x01700981,
        eID_Certain_fChamberSampTemperature2,
        eID_Certain_fChamberSampTemperature3,
        eID_Certain_fChamberSampTemperature4,
        eID_Certain_fChamberSampHumidity1,
        eID_Certain_fChamberSampHumidity2,
        eID_Certain_fChamberSampReserved1,
        eID_Certain_fChamberSampReserved2,
        eID_Certain_fChamberSampReserved3,
        eID_Certain_fChamberSampReserved4,

        /// <summary>
        /// Four u32 reserved IDs, 0x0140098B to 0x0140098E.
        /// </summary>
        eID_Certain_unChamberSampReserved1 = 0x0140098B,
        eID_Certain_unChamberSampReserved2,
        eID_Certain_unChamberSampReserved3,
        eID_Certain_unChamberSampReserved4,
        /// <summary>
        /// Holds 0x0140098F, one past the last reserved ID, so it only bounds full uint IDs in the
        /// u32 prefix range, not the index alone.
        /// </summary>
        eID_Certain_nMax,
    };

    /// <summary>
    /// Numbers run from Free at 0 to SetGPO at 5, and eSetSMBOper_Max is 6, one past the last
    /// operation.
    /// </summary>
    internal enum TagSetSMBOper
    {
        eSetSMBOper_Free = 0,
        eSetSMBOper_Read = 1,
        eSetSMBOper_Write = 2,
        eSetSMBOper_Verify = 3,
        eSetSMBOper_GetGPI = 4,
        eSetSMBOper_SetGPO = 5,
        eSetSMBOper_Max,
    };

    /// <summary>
    /// Operation selectors numbered 0 to 4 in listed order.
    /// </summary>
    public enum TagOperArith : uint
    {
        eOperArith_add = 0,
        eOperArith_sub,
        eOperArith_mul,
        eOperArith_div,
        eOperArith_cmp,
    };

    /// <summary>
    /// Same order as TagOperArith for add through cmp (0 to 4), with eOperFloat_mod added as 5.
    /// </summary>
    public enum TagOperFloat : uint
    {
        eOperFloat_add,
        eOperFloat_sub,
        eOperFloat_mul,
        eOperFloat_div,
        eOperFloat_cmp,
        eOperFloat_mod,
    };

    /// <summary>
    /// Selectors numbered 0 to 6, so eOperJump_blt is 6.
    /// </summary>
    public enum TagOperJump : uint
    {
        eOperJump_b = 0,
        eOperJump_bl,
        eOperJump_br,
        eOperJump_beq,
        eOperJump_bne,
        eOperJump_bge,
        eOperJump_blt,
    };

    /// <summary>
    /// Selectors numbered 0 to 6, so eOperLogic_bit is 6.
    /// </summary>
    public enum TagOperLogic : uint
    {
        eOperLogic_and = 0,
        eOperLogic_orr,
        eOperLogic_not,
        eOperLogic_cpl,
        eOperLogic_eor,
        eOperLogic_bic,
        eOperLogic_bit,
    };

    /// <summary>
    /// Eight selectors numbered 0 to 7, from eOperMemory_movd0 to eOperMemory_stml.
    /// </summary>
    public enum TagOperMemory : uint
    {
        eOperMemory_movd0 = 0,
        eOperMemory_movd1,
        eOperMemory_ldm0,
        eOperMemory_ldm1,
        eOperMemory_stm0,
        eOperMemory_stm1,
        eOperMemory_ldml,
        eOperMemory_stml,
    };

    /// <summary>
    /// Three selectors numbered 0 to 2.
    /// </summary>
    public enum TagOperShift : uint
    {
        eOperShift_lsh = 0,
        eOperShift_ash,
        eOperShift_rsh,
    };

    /// <summary>
    /// Five selectors numbered 0 to 4, where eOperSystem_swi is 3.
    /// </summary>
    public enum TagOperSystem : uint
    {
        eOperSystem_mov = 0,
        eOperSystem_ldm,
        eOperSystem_stm,
        eOperSystem_swi,
        eOperSystem_clear,
    };
    /// <summary>
    /// Four functions numbered 0 to 3, and eSwiFunc_max is 4, one past the last.
    /// </summary>
    public enum TagSwiFunc : uint
    {
        eSwiFunc_pause = 0,
        eSwiFunc_MinMax,
        eSwiFunc_MemSet,
        eSwiFunc_MemCpy,
        eSwiFunc_max,
    };

    /// <summary>
    /// eParaType_None is 0, and the four types follow as 1 to 4.
    /// </summary>
    public enum TagParaType : uint
    {
        eParaType_None = 0,
        eParaType_sint,
        eParaType_uint,
        eParaType_u32u32,
        eParaType_float,
    };

    /// <summary>
    /// The numbered registers eVIRReg0 to eVIRReg27 take 0 to 27, and PSW, SP, LR and PC follow as
    /// 28 to 31.
    /// </summary>
    public enum VIRReg : uint
    {
        eVIRReg0,
        eVIRReg1,
        eVIRReg2,
        eVIRReg3,
        eVIRReg4,
        eVIRReg5,
        eVIRReg6,
        eVIRReg7,
        eVIRReg8,
        eVIRReg9,
        eVIRReg10,
        eVIRReg11,
        eVIRReg12,
        eVIRReg13,
        eVIRReg14,
        eVIRReg15,
        eVIRReg16,
        eVIRReg17,
        eVIRReg18,
        eVIRReg19,
        eVIRReg20,
        eVIRReg21,
        eVIRReg22,
        eVIRReg23,
        eVIRReg24,
        eVIRReg25,
        eVIRReg26,
        eVIRReg27,
        eVIRRegPSW,
        eVIRRegSP,
        eVIRRegLR,
        eVIRRegPC,
        /// <summary>
        /// Set to 28, the count of numbered registers eVIRReg0 to eVIRReg27. It has the same value
        /// as eVIRRegPSW, so a loop below this count covers only the numbered registers.
        /// </summary>
        eVIRNorRegCnt = 28,
    };

    /// <summary>
    /// Parameter IDs counting from 0x06000000. The 26 step entries run from eStepPara_OutputCurr to
    /// eStepPara_Plat_3 at 0x06000019.
    /// </summary>
    public enum TagStepPara : uint
    {
        // step parameter
        eStepPara_OutputCurr = 0x06000000,
        eStepPara_OutputRateStatic,
        eStepPara_OutputRateDynamic,
        eStepPara_OutputVolt,
        eStepPara_OutputPower,
        eStepPara_OutputRes,
        eStepPara_OutputTemp,
        eStepPara_StepFlag,
        eStepPara_BeginStep,
        eStepPara_CycleCnt,
        eStepPara_CycleGrade,
        eStepPara_EndTime,
        eStepPara_EndCurr,
        eStepPara_EndVolt,
        eStepPara_EndVoltDelta,
        eStepPara_EndVoltAux,
        eStepPara_EndVoltTotal,
        eStepPara_EndCap,
        eStepPara_EndEnergy,
        eStepPara_RecordTime,
        eStepPara_RecordCurr,
        eStepPara_RecordVolt,
        eStepPara_RecordTemp,
        eStepPara_Plat_1,
        eStepPara_Plat_2,
        eStepPara_Plat_3,
        // Warning parameter
        eStepPara_WarCurrLower,
        eStepPara_WarCurrUpper,
        eStepPara_WarVoltLower,
        eStepPara_WarVoltUpper,
        eStepPara_WarVoltAuxLower,
        eStepPara_WarVoltAuxUpper,
        eStepPara_WarVoltTotalLower,
        eStepPara_WarVoltTotalUpper,
        eStepPara_WarTempAuxLower,
        eStepPara_WarTempAuxUpper,
        eStepPara_WarDCIRLower,
        eStepPara_WarDCIRUpper,
        eStepPara_WarACIRLower,
        eStepPara_WarACIRUpper,
        eStepPara_WarVoltInspect,
        eStepPara_WarCurrError,
        eStepPara_WarVoltError,
        eStepPara_WarPowerError,
        eStepPara_WarCapUpper,
        eStepPara_WarEnergyUpper,
        // protect parameter
        eStepPara_PrtCurrLower,
        eStepPara_PrtCurrUpper,
        eStepPara_PrtVoltLower,
        eStepPara_PrtVoltUpper,
        eStepPara_PrtVoltAuxLower,
        eStepPara_PrtVoltAuxUpper,
        eStepPara_PrtVoltTotalLower,
        eStepPara_PrtVoltTotalUpper,
        eStepPara_PrtTempAuxLower,
        eStepPara_PrtTempAuxUpper,
        eStepPara_PrtDCIRLower,
        eStepPara_PrtDCIRUpper,
        eStepPara_PrtACIRLower,
        eStepPara_PrtACIRUpper,
        eStepPara_PrtVoltInspect,
        eStepPara_PrtCurrError,
        eStepPara_PrtVoltError,
        eStepPara_PrtPowerError,
        eStepPara_PrtCapUpper,
        /// <summary>
        /// eStepPara_PrtEnergyUpper is 0x06000041, so eStepPara_Max is 0x06000042, one past the 66
        /// parameters.
        /// </summary>
        eStepPara_PrtEnergyUpper,
        // maximum
        eStepPara_Max,
    };

    /// <summary>
    /// Special-parameter IDs counting from 0x200, so eStepParaSpec_Pulse is 0x201 and
    /// eStepParaSpec_ChamberCtrl is 0x20A.
    /// </summary>
    public enum TagStepParaSpec : uint
    {
        eStepParaSpec_Cond = 0x200,
        eStepParaSpec_Pulse,
        eStepParaSpec_DCIR,
        eStepParaSpec_Record,
        eStepParaSpec_VoltWavy,
        eStepParaSpec_CurrWavy,
        eStepParaSpec_SetSMB,
        eStepParaSpec_SIMFile,
        eStepParaSpec_AuxSwitch,
        eStepParaSpec_CV,
        eStepParaSpec_ChamberCtrl,
        /// <summary>
        /// Holds 0x20B, one past eStepParaSpec_ChamberCtrl.
        /// </summary>
        eStepParaSpec_Max,
    };

    // BTSSeries step header
    enum bts_single_new
    {
        /// <summary>
        /// Each member is a single bit, so flags combine with OR and are tested with AND. The
        /// members form several groups that reuse the same bits: pos_stepStartNo and pos_stepId are
        /// both 0x2. A bit's meaning therefore depends on which group the bitmap belongs to.
        /// </summary>
        pos_stepId = 0x00000002,
        pos_mode = 0x00000004,
        pos_modePara = 0x00000008,
        pos_modeParaValue = 0x00000010,
        pos_endCond = 0x00000020,
        pos_endCondOp = 0x00000040,
        pos_endCondValue = 0x00000080,
        pos_jumpStepNo = 0x00000100,
        pos_initStep = 0x00000200,
        pos_endingStep = 0x00000400,

        pos_setSMB = 0x00000800,

        pos_endTime = 0x00001000,
        pos_single = 0x00008000,

        /// <summary>
        /// Flags of a step row (ITEM_VALUE_SINGLE.bitMap) beside those above. A rest row's step
        /// type, time, operator and end are the mode and end-condition flags; the others take
        /// the bits above pos_single.
        /// </summary>
        pos_stepType = pos_mode,
        pos_stepTime = pos_endCond,
        pos_stepTimeOp = pos_endCondOp,
        pos_end = pos_endCondValue,
        pos_endCondValueOther = 0x00010000,
        pos_endCondValueV2 = 0x00020000,
        pos_endCondValueHide = 0x00040000,
        pos_endCondAux = 0x00080000,
        pos_control1Type = 0x00100000,
        pos_control2Type = 0x00200000,
        pos_reportInterval = 0x00400000,
        pos_recordTmpHum = 0x00800000,
        pos_tmptJudge = 0x01000000,
        pos_reJudge = 0x02000000,
        pos_recordStart = 0x04000000,
        pos_worktempRang = 0x08000000,
        pos_soc = 0x10000000,
        pos_energyLimit = 0x20000000,

        /// <summary>
        /// Starts a new group at bit 0x1 that reuses bits of the step-row flags, running up to
        /// pos_auxDelayTime at 0x01000000.
        /// </summary>
        pos_stepMsg = 0x00000001,
        pos_stepStartNo = 0x00000002,
        pos_Creator = 0x00000004,
        pos_fileName = 0x00000008,
        pos_fileMsg = 0x00000010,

        pos_volProtect = 0x00000020,
        pos_overVol = 0x00000040,
        pos_ownVol = 0x00000080,
        pos_upVolH = 0x00000100,
        pos_upVolL = 0x00000200,
        pos_volCheck = 0x00000400,

        pos_curProtect = 0x00000800,
        pos_overCur = 0x00001000,
        pos_ownCur = 0x00002000,

        pos_capacityRateH = 0x00004000,
        pos_capacityRateL = 0x00008000,
        pos_capacityProtect = 0x00010000,

        pos_delayTime = 0x00020000,

        pos_auxTempH = 0x00040000,
        pos_auxTempL = 0x00080000,
        pos_auxVolH = 0x00100000,
        pos_auxVolL = 0x00200000,
        pos_auxRedTempH = 0x00400000,
        pos_auxRedTempL = 0x00800000,
        pos_auxDelayTime = 0x01000000,

        /// <summary>
        /// Another group restarting at 0x1. Its highest bit, pos_CVCCurWaveOffer2 at 0x40000000,
        /// still fits the enum's implicit int type.
        /// </summary>
        pos_CCCVolProtect = 0x00000001,
        pos_CCCTime = 0x00000002,
        pos_CCCVolH = 0x00000004,
        pos_CCCVolL = 0x00000008,
        pos_CCCVolUpRate = 0x00000010,
        pos_CCCCurABS = 0x00000020,
        pos_CCCCurPercent = 0x00000040,

        pos_CCCVolWaveOfferset = 0x00000080,
        pos_CCCDownNum = 0x00000100,
        pos_CCCVolDownNum = 0x00000200,
        pos_CCCVolDownTotal = 0x00000400,

        pos_CVCCurWaveOffer = 0x00000800,
        pos_CVCCurUpNum = 0x00001000,
        pos_CVCCurUpTotal = 0x00002000,
        pos_CVCVolABS = 0x00004000,
        pos_CVCVolPercent = 0x00008000,

        pos_CDCVolDownRate = 0x00010000,
        pos_CDCCurABS = 0x00020000,
        pos_CDCCurPercent = 0x00040000,
        pos_CDCOvAlarm = 0x00080000,
        pos_CDCVolWaveOffset = 0x00100000,

        pos_CDCUpNum = 0x00200000,
        pos_CDCVolUpNum = 0x00400000,
        pos_CDCVolUpTotal = 0x00800000,
        pos_RestVolJumpOffset = 0x01000000,
        pos_CCCVolUpRate1 = 0x02000000,

        pos_CCCVolUpRate2 = 0x04000000,
        pos_CCCVolWaveOfferset1 = 0x08000000,
        pos_CCCVolWaveOfferset2 = 0x10000000,
        pos_CVCCurWaveOffer1 = 0x20000000,
        pos_CVCCurWaveOffer2 = 0x40000000,

        /// <summary>
        /// Last group, again from 0x1 up to pos_CDCVolWaveOffset2 at 0x08000000.
        /// </summary>
        pos_MainTimeRecord = 0x0001,
        pos_MainVolRecord = 0x0002,
        pos_MainCurRecord = 0x0004,
        pos_MainTempRecord = 0x0008,
        pos_MainResisRecord = 0x0010,
        pos_AuxTimeRecord = 0x0020,
        pos_AuxTempRecord = 0x0040,
        pos_AuxVolRecord = 0x0080,
        pos_FirstTime = 0x0100,
        pos_LastTime = 0x0200,
        pos_AtTheTime = 0x0400,
        pos_EachPerTime = 0x0800,
        pos_MainDcr = 0x1000,
        pos_AuxDcr = 0x2000,
        pos_MainDcrAlarm = 0x4000,
        pos_AuxDcrAlarm = 0x8000,
        pos_MainDcrAlarmH = 0x10000,
        pos_MainDcrAlarmL = 0x20000,
        pos_AuxDcrAlarmH = 0x40000,
        pos_AuxDcrAlarmL = 0x80000,
        pos_flat1 = 0x100000,
        pos_flat2 = 0x200000,
        pos_flat3 = 0x400000,
        pos_volChangecheck = 0x800000,
        pos_CDCVolDownRate1 = 0x01000000,
        pos_CDCVolDownRate2 = 0x02000000,
        pos_CDCVolWaveOffset1 = 0x04000000,
        pos_CDCVolWaveOffset2 = 0x08000000,
    };

    /// <summary>
    /// A value type whose int fields are all zero by default. Assigning or passing it copies every
    /// field.
    /// </summary>
    public struct TypeCount
    {
        public int m_chlRangeCnt;
        public int m_langCnt;
        public int m_filePathCnt;
        public int m_acctCnt;
        public int m_devType;
        public int m_openSavePathCnt;
        public int m_unitCnt;
        public int m_uStyle;
        public int m_dwPrtParamState;
    }
    /// <summary>
    /// The values 0 to 3 are the base-2 logarithm of the byte width, so 1 &lt;&lt; value gives the
    /// byte count: e32Witdh is 2, and 1 &lt;&lt; 2 is 4 bytes.
    /// </summary>
    public enum witdhSize : uint
    {
        e8Witdh,
        e16Witdh,
        e32Witdh,
        e64Witdh,
    }
    /// <summary>
    /// Eight positions numbered 0 to 7, from pos_Tempture to pos_timeout.
    /// </summary>
    enum eINCTHParamPos
    {
        pos_Tempture,
        pos_temptureUpper,
        pos_temptureLower,
        pos_Humidity,
        pos_humidityUpper,
        pos_humidityLower,
        pos_settlingtime,
        pos_timeout,
    }
    /// <summary>
    /// Stored as a byte, so every code must lie between 0 and 255. The eDevType names on 1 to 17
    /// are aliases of the middle types and add no new values.
    /// </summary>
    public enum eMIDDLETYPE : byte
    {
        eMIDDLETYPE_BGS = 1,
        eMIDDLETYPE_BTS = 2,
        eMIDDLETYPE_BTS8 = 3,
        eMIDDLETYPE_BTS67 = 7,
        eMIDDLETYPE_BTS612 = 8,
        eMIDDLETYPE_BTS613 = 9,
        eMIDDLETYPE_BTS70 = 11,
        eMIDDLETYPE_BTS71 = 12,
        eMIDDLETYPE_BTS72 = 13,
        eMIDDLETYPE_BTS73 = 14,
        eMIDDLETYPE_BTS74 = 15,
        eMIDDLETYPE_BTS75 = 16,
        eMIDDLETYPE_BTS76 = 17,
        eDevTypeNone = 0,
        /// <summary>
        /// The device names Misc.EnumDevTypeToStr shows, on the middle types above.
        /// </summary>
        eDevTypeInvalid = eDevTypeNone,
        eDevTypeBgs = eMIDDLETYPE_BGS,
        eDevTypeBts = eMIDDLETYPE_BTS,
        eDevTypeBts8 = eMIDDLETYPE_BTS8,
        eDevTypeBts67 = eMIDDLETYPE_BTS67,
        eDevTypeBts612 = eMIDDLETYPE_BTS612,
        eDevTypeBts613 = eMIDDLETYPE_BTS613,
        eDevTypeBts70 = eMIDDLETYPE_BTS70,
        eDevTypeBts71 = eMIDDLETYPE_BTS71,
        eDevTypeBts72 = eMIDDLETYPE_BTS72,
        eDevTypeBts73 = eMIDDLETYPE_BTS73,
        eDevTypeBts74 = eMIDDLETYPE_BTS74,
        eDevTypeBts75 = eMIDDLETYPE_BTS75,
        eDevTypeBts76 = eMIDDLETYPE_BTS76,
        /// <summary>
        /// Codes from 129 upward sit above the byte's 0x80 bit, and the trailing comments give each
        /// one in hex.
        /// </summary>
        eDevTypeBts9 = 129, // 0x81
        eDevTypeBts6 = 130, // 0x82
        eDevTypeAux5 = 131, // 0x83
        eDevTypeBts3 = 132, // 0x84
        eDevTypeCali5 = 133, // 0x85
        eDevTypeSmbus = 134, // 0x86
        eDevTypeDcir = 135,  // 0x87
        eDevTypeAutoNeilsBed = 136,
        eDevTypeSplitTank = 137,
        eDevTypeCanbus = 138,
        eDevTypeClient = 160, // 网络协议支持
        eDevTypeDBBackup = 161,
        /// <summary>
        /// eDevTypeMaxCount is 162, yet later members such as eDevTypeDwnlClient (163) and
        /// eMIDDLETYPE_BIS (175) are larger, so it does not bound every code in this enum.
        /// </summary>
        eDevTypeMaxCount = 162,
        eDevTypeDwnlClient = 163, // 程序下载客户端
        eDevTypeDAClient = 164, // DA客户端
        eDevTypeAutoInterface = 165, // 自动化中断处理
        eDevTypeExport = 166, // 导出EXCEL
        eDevTypeExportReport = 167, // 导出报告
        eDevTypeMonitor = 168, // 实时监控程序下载
        eMIDDLETYPE_Client = 174,
        eMIDDLETYPE_BIS = 175,
    };
}
