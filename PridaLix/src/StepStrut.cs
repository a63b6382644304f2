/*
 * Declares the constants and marshalling layouts that a step program is built from: step types,
 * parameter slot numbers, units, variable ID classes, operator and instruction codes, and version
 * numbers. Many enums are tied to each other by value. EnumOperatorID adds an EnumOperator code to
 * the EnumTypeVarID operator base, TagCondActType takes its aux actions from EnumSetBusExID, and
 * several enums list aliases of existing values. In the structs, field order and the fixed
 * ByValArray sizes set the marshalled layout, so changing either one changes the bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace PridaLix
{
    /// <summary>
    /// Pack = 1 leaves no padding, so the one-byte level is followed directly by the four ushorts:
    /// 1 + 4 * 2 = 9 bytes. The fixed buffer needs the unsafe modifier and keeps the counts inline
    /// in the struct rather than in a separate array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct RTCYCLE
    {
        private byte btCycLevel;
        public fixed ushort CycCount[4];
    }

    /// <summary>
    /// Holds one field per EnumStepInheritPos position, in the same order from 0 to 18, followed by
    /// a 255-entry array. All nineteen leading fields are eight bytes wide (ulong or double), so
    /// they take 19 * 8 = 152 bytes with no padding between them.
    /// </summary>
    public struct StepInheritData
    {
        private ulong i64RcrTimeInterval;
        private double dRcrCurrChange;
        private double dRcrVoltChange;
        private double dPrtVoltUpper;
        private double dPrtVoltLower;
        private double dPrtCurrUpper;
        private double dPrtCurrLower;
        private double dPrtCapUpper;
        private ulong dPrti64PrtDelayTime;
        private ulong i64AuxRcrTimeInterval;
        private double dAuxRcrVoltChange;
        private double dAuxRcrTemptureChange;
        private double dAuxPrtVoltUpper;
        private double dAuxPrtVoltLower;
        private double dAuxPrtTemptureUpper;
        private double dAuxPrtTemptureLower;
        private ulong i64AuxPrtDelayTime;
        private ulong i64PrtDetalVoltTime;
        private double dPrtDetalVolt;
        /// <summary>
        /// Marshalled as 255 ints inline (255 * 4 = 1020 bytes), so the managed array is meant to
        /// be allocated with exactly 255 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        private int[] btType;
    }

    /// <summary>
    /// The underlying type is ulong, so 0xFFFFFFFF is 4294967295, not a value with all 64 bits set.
    /// The type field of StepInheritIO and StepInherit therefore takes eight bytes when marshalled.
    /// </summary>
    public enum EnumStepInheritType : ulong
    {
        eInherit_Invld = 0xFFFFFFFF,
        eInherit_Last = 0,
        eInherit_Specify = 1,
    }

    /// <summary>
    /// There are 19 positions, 0 to 18. The count matches the SizeConst 19 of isInherit and the
    /// field order of StepInheritData, so adding a position means growing both.
    /// </summary>
    internal enum EnumStepInheritPos
    {
        Inherit_RcrTimeInterval = 0,
        Inherit_RcrCurrChange = 1,
        Inherit_RcrVoltChange = 2,

        Inherit_PrtVoltUpper = 3,
        Inherit_PrtVoltLower = 4,
        Inherit_PrtCurrUpper = 5,
        Inherit_PrtCurrLower = 6,
        Inherit_PrtCapUpper = 7,
        Inherit_PrtDelayTime = 8,


        Inherit_AuxRcrTimeInterval = 9,
        Inherit_AuxRcrVoltChange = 10,
        Inherit_AuxRcrTemptureChange = 11,

        Inherit_AuxPrtVoltUpper = 12,
        Inherit_AuxPrtVoltLower = 13,
        Inherit_AuxPrtTemptureUpper = 14,
        Inherit_AuxPrtTemptureLower = 15,
        Inherit_AuxPrtDelayTime = 16,

        Inherit_PrtDetalVoltTime = 17,
        Inherit_PrtDetalVolt = 18
    }


    /// <summary>
    /// This marshalling form keeps the name as 32 inline chars instead of a string, which gives the
    /// record a fixed size. StepInherit declares the same fields in the same order but with a
    /// String name, so the two structs do not share a byte layout.
    /// </summary>
    public struct StepInheritIO
    {
        public int baseStepID;
        public EnumStepInheritType type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public int[] child;
        public StepInheritData data;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] inheritName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 19)]
        public int[] isInherit;
        public int inheritEnforced;
        public int chooseChild;
    }

    public struct StepInherit
    {
        public int baseStepID;
        public EnumStepInheritType type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public int[] child;
        public StepInheritData data;
        /// <summary>
        /// With the default settings a String field marshals as a pointer to separately allocated
        /// characters, not as characters inline like inheritName in StepInheritIO.
        /// </summary>
        public String inheritName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 19)]
        public int[] isInherit;
        public int inheritEnforced;
        public int chooseChild;
    }


    /// <summary>
    /// Slot numbers in a step's parameter table. The slots fall into groups that open at the
    /// ePos_BitmapInfo members 0, 32, 64, 96, 128 and 160, each 32 apart. Some numbers inside a
    /// group are left unassigned: 62-63, 92-95, 118-127 and 156-159.
    /// </summary>
    public enum EnumStepPrmPos
    {
        ePos_BitmapInfo1 = 0,
        ePos_CndCurr = 1,
        ePos_CndVolt = 2,
        ePos_CndTime = 3,
        ePos_CndCap = 4,
        ePos_CndTempture = 5,
        ePos_CndPower = 6,
        ePos_CndResistance = 7,
        ePos_CndStopCurr = 8,
        ePos_CndStopVolt = 9,
        ePos_CndVoltChange = 10,
        ePos_CndBgnStepID = 11,
        ePos_CndLoopCount = 12,
        ePos_CndJumpLine	= 13,	    // 大于该步时的跳转步号

        ePos_CndReservedParam1 = 14,
        ePos_CndReservedParam2 = 15,

        /// <summary>
        /// Slots 16 to 24 and 25 to 28 continue the first group without gaps up to the platform
        /// voltages at 29 to 31, just before ePos_BitmapInfo2 at 32.
        /// </summary>
        ePos_PrtVoltUpper = 16,
        ePos_PrtVoltLower = 17,
        ePos_PrtCurrUpper = 18,
        ePos_PrtCurrLower = 19,
        ePos_PrtTemptureUpper = 20,
        ePos_PrtTemptureLower = 21,
        ePos_PrtDelayTime = 22,
        ePos_PrtDetalVoltTime = 23,
        ePos_PrtDetalVolt = 24,

        ePos_RcrTimeInterval = 25,
        ePos_RcrCurrChange = 26,
        ePos_RcrVoltChange = 27,
        ePos_RcrTemptureChange = 28,

        ePos_PlatVolt1 = 29,
        ePos_PlatVolt2 = 30,
        ePos_PlatVolt3 = 31,

        ePos_BitmapInfo2 = 32,

        ePos_AuxChlMap = 33,
        ePos_AuxChl = 34,
        ePos_AuxCndTemptureUpper = 35,
        ePos_AuxCndTemptureLower = 36,
        ePos_AuxCndVoltUpper = 37,
        ePos_AuxCndVoltLower = 38,
        ePos_AuxCndCurrUpper = 39,
        ePos_AuxCndCurrLower = 40,
        ePos_AuxPrtTemptureUpper = 41,
        ePos_AuxPrtTemptureLower = 42,
        ePos_AuxPrtVoltUpper = 43,
        ePos_AuxPrtVoltLower = 44,
        ePos_AuxPrtCurrUpper = 45,
        ePos_AuxPrtCurrLower = 46,
        ePos_AuxRcrTimeInterval = 47,
        ePos_AuxRcrCurrChange = 48,
        ePos_AuxRcrVoltChange = 49,
        ePos_AuxRcrTemptureChange = 50,

        /// <summary>
        /// Slots 51 to 61 fill the rest of the second group. The last one, ePos_AuxPrtDiffVolt, is
        /// 61, so 62 and 63 stay free before ePos_BitmapInfo3.
        /// </summary>
        ePos_AuxCndTime = 51,
        ePos_AuxCndBgnStepID = 52,
        ePos_AuxCndCountLoop = 53,

        ePos_IRDCScanTime = 54,
        ePos_PrtAuxIRDCTemptureUpper = 55,
        ePos_PrtAuxIRDCTemptureLower = 56,
        ePos_AuxPrtDelayTime = 57,
        ePos_PrtCapUpper = 58,
        ePos_CndEng = 59,
        ePos_CndSingleVolt = 60,
        ePos_AuxPrtDiffVolt = 61,

        ePos_BitmapInfo3 = 64,

        ePos_Telletia_CCTime = 65,
        ePos_Telletia_PrtVoltUpper = 66,
        ePos_Telletia_PrtVoltLower = 67,
        ePos_Telletia_CVSpeedSetting1 = 68,
        ePos_Telletia_CVSpeedSetting2 = 69,
        ePos_Telletia_CVSpeedSetting3 = 70,
        ePos_Telletia_PrtCurrAbs = 71,
        ePos_Telletia_PrtCurrPerCentage = 72,
        ePos_Telletia_PrtVoltBias1 = 73,
        ePos_Telletia_PrtVoltBias2 = 74,
        ePos_Telletia_PrtVoltBias3 = 75,
        ePos_Telletia_VoltDescendErrorCount = 76,
        ePos_Telletia_PrtVoltAbs = 77,
        ePos_Telletia_PrtVoltPerCentage = 78,
        ePos_Telletia_PrtCurrBias1 = 79,
        ePos_Telletia_PrtCurrBias2 = 80,
        ePos_Telletia_PrtCurrBias3 = 81,
        ePos_Telletia_CurrRiseErrorCount = 82,
        ePos_Telletia_VoltRiseErrorCount = 83,
        ePos_Telletia_DCVDescendSetting1 = 84,
        ePos_Telletia_DCVDescendSetting2 = 85,
        ePos_Telletia_DCVDescendSetting3 = 86,
        ePos_Telletia_VoltJumpValue = 87,
        ePos_Telletia_POVoltUpper = 88,
        ePos_Telletia_POVoltLower = 89,
        ePos_Telletia_CapMult = 90,
        ePos_Telletia_VoltLower_VoltInspect = 91,

        ePos_BitmapInfo4 = 96,

        /// <summary>
        /// The fourth group runs from 97 to 117 without gaps, ending at ePos_dRatedCap, and 118 to
        /// 127 stay free before ePos_BitmapInfo5.
        /// </summary>
        ePos_DCRCnd = 97,
        ePos_Aux_DCRCnd = 98,
        ePos_StepRange = 99, //容量档位
        ePos_AuxCVVolt = 100,
        ePos_PulseStepArg = 101,
        ePos_PulseVoltLower = 102,
        ePos_PulseType = 103,


        ePos_Telletia_CVCapSpeedSetting1 = 104,
        ePos_Telletia_CVCapSpeedSetting2 = 105,
        ePos_Telletia_CVCapSpeedSetting3 = 106,
        ePos_Telletia_DCVCapDescendSetting1 = 107,
        ePos_Telletia_DCVCapDescendSetting2 = 108,
        ePos_Telletia_DCVCapDescendSetting3 = 109,

        ePos_RecordSetting1 = 110,
        ePos_RecordSetting2 = 111,
        ePos_RecordSetting3 = 112,

        ePos_PulsePrm = 113,
        ePos_DCRPrm = 114,

        ePos_CndLoopLayer = 115,
        ePos_StepFlag = 116,
        ePos_dRatedCap = 117, //额定容量

        ePos_BitmapInfo5 = 128,
        ePos_RcrResistanceChange = 129,
        ePos_CellVoltUpper = 130,
        ePos_CellVoltLower = 131,
        ePos_CellTmpUpper = 132,
        ePos_CellTmpLower = 133,

        ePos_Telletia_PrtRestCurrLower = 134,
        ePos_Telletia_PrtRestCurrUpper = 135,

        /// <summary>
        /// Sixteen consecutive slots, so condition n sits at 135 + n. For example, ePos_StepCnd10 =
        /// 135 + 10 = 145.
        /// </summary>
        ePos_StepCnd1 = 136,
        ePos_StepCnd2 = 137,
        ePos_StepCnd3 = 138,
        ePos_StepCnd4 = 139,
        ePos_StepCnd5 = 140,
        ePos_StepCnd6 = 141,
        ePos_StepCnd7 = 142,
        ePos_StepCnd8 = 143,
        ePos_StepCnd9 = 144,
        ePos_StepCnd10 = 145,
        ePos_StepCnd11 = 146,
        ePos_StepCnd12 = 147,
        ePos_StepCnd13 = 148,
        ePos_StepCnd14 = 149,
        ePos_StepCnd15 = 150,
        ePos_StepCnd16 = 151,
        ePos_ConstomVarValue = 152,

        ePos_SIMFileName = 153,
        ePosStepCnd = 154,
        ePosConstomEvent = 155,
        /// <summary>
        /// This is a count, not a slot. Its value 64 equals ePos_BitmapInfo3, so a switch cannot
        /// list both names, and a lookup by value may report either one.
        /// </summary>
        ePosStepCndCount = 64,

        ePos_BitmapInfo6 = 160,

        /// <summary>
        /// The three counts share 1024, which is above every slot number listed. ePos_Invld
        /// (0x00FFFFFF = 16777215) lies far beyond them.
        /// </summary>
        ePosFuncParamsCount = 1024,
        ePosCndParamCount = 1024,
        ePosParamCount = 1024,
        ePos_Invld = 0x00FFFFFF,
    }

    /// <summary>
    /// Values start at 1 and run without gaps to 34. The byte underlying type caps any new member
    /// at 255.
    /// </summary>
    public enum EnumStepTPrmPos : byte
    {
        ePos_CtrlBitmap1 = 1,
        ePos_CtrParam = 2,
        ePos_CndVolt = 3,
        ePos_PrtVoltUpper = 4,
        ePos_PrtVoltLower = 5,
        ePos_PrtCurrUpper = 6,
        ePos_PrtCurrLower = 7,
        ePos_PrtCapUpper = 8,
        ePos_PrtEngUpper = 9,
        ePos_PrtVoltInspect = 10,
        ePos_PrtTemptureUpper = 11,
        ePos_PrtTemptureLower = 12,
        ePos_PrtSingleVoltUpper = 13,
        ePos_PrtSingleVoltLower = 14,
        ePos_PrtOpenVoltUpper = 15,
        ePos_PrtOpenVoltLower = 16,
        ePos_PrtVoltDiff = 17,
        ePos_PrtCurrDiff = 18,
        ePos_RcrTime = 19,
        ePos_RcrVolt = 20,
        ePos_RcrCurr = 21,
        ePos_CurrMode = 22,
        ePos_CycLoopLayer = 23,
        ePos_DCRPrm = 24,
        ePos_PulsePrm = 25,
        ePos_StopCondBit = 26,
        ePos_CndExp = 27,
        ePos_RecordSet = 28,
        ePos_SIMFileName = 29,
        ePos_StepExcuteID = 30,
        ePos_ProfPrtParam = 31,
        ePos_WorkTempture = 32,
        ePos_CVPrm = 33,
        ePos_ChamberParam = 34
    }

    public enum EnumStepType : byte
    {
        /// <summary>
        /// Members without an explicit value count up from 0, so stChgCurr is 1, stConstom is 23
        /// and stStepType_COUNT is 24, which counts stUndefined too. Inserting a member before
        /// stStepType_COUNT renumbers every later one.
        /// </summary>
        stUndefined = 0,            // 未定义
        stChgCurr,					// 恒流充
        stDChgCurr,	                // 恒流放
        stChgVolt,                  // 恒压充
        stRest,						// 搁置
        stCycle,					// 循环
        stStop,					    // 终止
        stChgCurrVolt,				// 恒流恒压	
        stDChgPower,				// 恒功率放电	
        stChgPower,					// 恒功率充电	
        stDChgRes,					// 恒阻放电	
        stChgRes,					// 恒阻充电	
        stMeasureRes,				// 内阻测试	
        stPause,					// 智能暂停
        stCycVolt, //特殊寿命专用
        stLCCCCV,
        stPulse,
        stSim,
        stPCCCV,
        stDChgVolt,					//放电恒压
        stDChgCurrVolt,				// 恒流恒压放电	
        stChgPowerVolt,				//恒功率恒压充电	
        stDChgPowerVolt,			//恒功率恒压放电	
        stConstom,
        stStepType_COUNT,
        /// <summary>
        /// The marker values 0xF0 to 0xF3 are 240 to 243, well clear of the regular range 0 to 24,
        /// so the regular types can grow without meeting them.
        /// </summary>
        stCondition = 0xF0,			//	跳转步
        stConditionAdd = 0xF1,	    //	带跳转条件附加数据
        stThreshold = 0xF2,         //  阈值步, 只在客户端使用
        stBaseEnd = 0xF3,           //  基本工步结束

        /// <summary>
        /// Other names of the types above: constant-current charge and discharge, the power steps
        /// with a voltage limit, the pre-charge CCCV step.
        /// </summary>
        stCCCharge = stChgCurr,
        /// <summary>
        /// Each alias carries its target's value (stCCDischarge 2, stCCPwrPrChg 21, stCCPwrPrDChg
        /// 22, stCCPreCCVChg 18), so it compares equal to the original name and cannot sit beside
        /// it as a separate case label.
        /// </summary>
        stCCDischarge = stDChgCurr,
        stCCPwrPrChg = stChgPowerVolt,
        stCCPwrPrDChg = stDChgPowerVolt,
        stCCPreCCVChg = stPCCCV,

        /// <summary>
        /// Step types of other devices that this editor builds no step of; values of their own,
        /// after the markers.
        /// </summary>
        stCVChgNOCutoff = 0xF4,
        /// <summary>
        /// These count up from 0xF4 = 244: stChgCC_CV_Chg is 245 and stDCR is 251, which is still
        /// inside the byte range.
        /// </summary>
        stChgCC_CV_Chg,
        stChgCC_CV_DChgCC,
        stChgCC_CV_DChgCC_Chg,
        stChgPulse,
        stDChgPulse,
        stMixPulse,
        stDCR,
    }

    /// <summary>
    /// eOptinsMask is the OR of the four single-bit masks: 0x04 | 0x08 | 0x10 | 0x20 = 0x3C, bits 2
    /// to 5. A value's option bits are value &amp; 0x3C; for example, 0x14 has options A and C set.
    /// </summary>
    public enum EnumStepOptins : uint 
    { 
        eOptinsMask   =     0x3C   ,
        eOptinsAMask  =     0x04   ,
        eOptinsBMask  =     0x08   ,
        eOptinsCMask  =     0x10    ,
        eOptinsDMask  =     0x20    
    };

    internal enum EnumStepFileType : uint
    {
        /// <summary>
        /// The undefined value is 0xFF (255) rather than 0, so a zero-initialized value is none of
        /// the three members.
        /// </summary>
        eStepFileType_Undefine = 0xFF,
        eStepFileType_Pro = 100,
        eStepFileType_Job = 101,
    }

    public enum EnumeInterMediateVarType : byte
    {
        /// <summary>
        /// eVarType_Var1 is 0 and each following member adds one, so eVarType_VarN has the value N
        /// - 1 and eVarInterMediate_Count is 64.
        /// </summary>
        eVarType_Var1 = 0,
        eVarType_Var2 ,
        eVarType_Var3 ,
        eVarType_Var4 ,
        eVarType_Var5 ,
        eVarType_Var6 ,
        eVarType_Var7 ,
        eVarType_Var8 ,
        eVarType_Var9 ,
        eVarType_Var10 ,
        eVarType_Var11 ,
        eVarType_Var12 ,
        eVarType_Var13 ,
        eVarType_Var14 ,
        eVarType_Var15 ,
        eVarType_Var16 ,
        eVarType_Var17 ,
        eVarType_Var18 ,
        eVarType_Var19 ,
        eVarType_Var20 ,
        eVarType_Var21 ,
        eVarType_Var22 ,
        eVarType_Var23 ,
        eVarType_Var24 ,
        eVarType_Var25 ,
        eVarType_Var26 ,
        eVarType_Var27 ,
        eVarType_Var28 ,
        eVarType_Var29 ,
        eVarType_Var30 ,
        eVarType_Var31 ,
        eVarType_Var32 ,
        eVarType_Var33 ,
        eVarType_Var34 ,
        eVarType_Var35 ,
        eVarType_Var36 ,
        eVarType_Var37 ,
        eVarType_Var38 ,
        eVarType_Var39 ,
        eVarType_Var40 ,
        eVarType_Var41 ,
        eVarType_Var42 ,
        eVarType_Var43 ,
        eVarType_Var44,
        eVarType_Var45 ,
        eVarType_Var46 ,
        eVarType_Var47 ,
        eVarType_Var48 ,

        eVarType_Var49 ,
        eVarType_Var50 ,
        eVarType_Var51 ,
        eVarType_Var52 ,
        eVarType_Var53 ,
        eVarType_Var54 ,
        eVarType_Var55 ,
        eVarType_Var56 ,
        eVarType_Var57 ,
        eVarType_Var58 ,
        eVarType_Var59 ,
        eVarType_Var60 ,
        eVarType_Var61 ,
        eVarType_Var62 ,
        eVarType_Var63 ,
        eVarType_Var64 ,

        eVarInterMediate_Count,

        // INTERMEDIATEVAR_TYPE_BASE_nn: the intermediate variable nn (0-based), eVarType_Var(nn+1)
        INTERMEDIATEVAR_TYPE_BASE_00 = eVarType_Var1,
        INTERMEDIATEVAR_TYPE_BASE_01 = eVarType_Var2,
        INTERMEDIATEVAR_TYPE_BASE_02 = eVarType_Var3,
        INTERMEDIATEVAR_TYPE_BASE_03 = eVarType_Var4,
        INTERMEDIATEVAR_TYPE_BASE_04 = eVarType_Var5,
        INTERMEDIATEVAR_TYPE_BASE_05 = eVarType_Var6,
        INTERMEDIATEVAR_TYPE_BASE_06 = eVarType_Var7,
        INTERMEDIATEVAR_TYPE_BASE_07 = eVarType_Var8,
        INTERMEDIATEVAR_TYPE_BASE_08 = eVarType_Var9,
        INTERMEDIATEVAR_TYPE_BASE_09 = eVarType_Var10,
        INTERMEDIATEVAR_TYPE_BASE_10 = eVarType_Var11,
        INTERMEDIATEVAR_TYPE_BASE_11 = eVarType_Var12,
        INTERMEDIATEVAR_TYPE_BASE_12 = eVarType_Var13,
        INTERMEDIATEVAR_TYPE_BASE_13 = eVarType_Var14,
        INTERMEDIATEVAR_TYPE_BASE_14 = eVarType_Var15,
        INTERMEDIATEVAR_TYPE_BASE_15 = eVarType_Var16,
        INTERMEDIATEVAR_TYPE_BASE_16 = eVarType_Var17,
        INTERMEDIATEVAR_TYPE_BASE_17 = eVarType_Var18,
        INTERMEDIATEVAR_TYPE_BASE_18 = eVarType_Var19,
        INTERMEDIATEVAR_TYPE_BASE_19 = eVarType_Var20,
        INTERMEDIATEVAR_TYPE_BASE_20 = eVarType_Var21,
        INTERMEDIATEVAR_TYPE_BASE_21 = eVarType_Var22,
        INTERMEDIATEVAR_TYPE_BASE_22 = eVarType_Var23,
        INTERMEDIATEVAR_TYPE_BASE_23 = eVarType_Var24,
        INTERMEDIATEVAR_TYPE_BASE_24 = eVarType_Var25,
        INTERMEDIATEVAR_TYPE_BASE_25 = eVarType_Var26,
        INTERMEDIATEVAR_TYPE_BASE_26 = eVarType_Var27,
        INTERMEDIATEVAR_TYPE_BASE_27 = eVarType_Var28,
        INTERMEDIATEVAR_TYPE_BASE_28 = eVarType_Var29,
        INTERMEDIATEVAR_TYPE_BASE_29 = eVarType_Var30,
        INTERMEDIATEVAR_TYPE_BASE_30 = eVarType_Var31,
        INTERMEDIATEVAR_TYPE_BASE_31 = eVarType_Var32,
        INTERMEDIATEVAR_TYPE_BASE_32 = eVarType_Var33,
        INTERMEDIATEVAR_TYPE_BASE_33 = eVarType_Var34,
        INTERMEDIATEVAR_TYPE_BASE_34 = eVarType_Var35,
        INTERMEDIATEVAR_TYPE_BASE_35 = eVarType_Var36,
        INTERMEDIATEVAR_TYPE_BASE_36 = eVarType_Var37,
        INTERMEDIATEVAR_TYPE_BASE_37 = eVarType_Var38,
        INTERMEDIATEVAR_TYPE_BASE_38 = eVarType_Var39,
        INTERMEDIATEVAR_TYPE_BASE_39 = eVarType_Var40,
        INTERMEDIATEVAR_TYPE_BASE_40 = eVarType_Var41,
        INTERMEDIATEVAR_TYPE_BASE_41 = eVarType_Var42,
        INTERMEDIATEVAR_TYPE_BASE_42 = eVarType_Var43,
        INTERMEDIATEVAR_TYPE_BASE_43 = eVarType_Var44,
        INTERMEDIATEVAR_TYPE_BASE_44 = eVarType_Var45,
        INTERMEDIATEVAR_TYPE_BASE_45 = eVarType_Var46,
        INTERMEDIATEVAR_TYPE_BASE_46 = eVarType_Var47,
        INTERMEDIATEVAR_TYPE_BASE_47 = eVarType_Var48,
        INTERMEDIATEVAR_TYPE_BASE_48 = eVarType_Var49,
        INTERMEDIATEVAR_TYPE_BASE_49 = eVarType_Var50,
        INTERMEDIATEVAR_TYPE_BASE_50 = eVarType_Var51,
        INTERMEDIATEVAR_TYPE_BASE_51 = eVarType_Var52,
        INTERMEDIATEVAR_TYPE_BASE_52 = eVarType_Var53,
        INTERMEDIATEVAR_TYPE_BASE_53 = eVarType_Var54,
        INTERMEDIATEVAR_TYPE_BASE_54 = eVarType_Var55,
        INTERMEDIATEVAR_TYPE_BASE_55 = eVarType_Var56,
        INTERMEDIATEVAR_TYPE_BASE_56 = eVarType_Var57,
        INTERMEDIATEVAR_TYPE_BASE_57 = eVarType_Var58,
        INTERMEDIATEVAR_TYPE_BASE_58 = eVarType_Var59,
        INTERMEDIATEVAR_TYPE_BASE_59 = eVarType_Var60,
        INTERMEDIATEVAR_TYPE_BASE_60 = eVarType_Var61,
        INTERMEDIATEVAR_TYPE_BASE_61 = eVarType_Var62,
        INTERMEDIATEVAR_TYPE_BASE_62 = eVarType_Var63,
        INTERMEDIATEVAR_TYPE_BASE_63 = eVarType_Var64,
    }
    public enum StepParaID : uint
    {
        /// <summary>
        /// The begin value equals EnumTypeVarID.eStepParaTypeID (0x06000000), the base of the
        /// step-parameter ID class.
        /// </summary>
        eStepParaID_Begin = 0x6000000,
    };
    public enum TagIDClass : uint
    {
        /// <summary>
        /// Classes 0x01 to 0x0C equal the top byte of the matching EnumTypeVarID bases. For
        /// example, eIDClass_Const is 0x0B and eConstTypeID is 0x0b000000, which is 0x0B *
        /// 0x01000000. Classes 0x0D to 0x0F have no base there.
        /// </summary>
        eIDClass_Invalid = 0x00,
        eIDClass_Certain = 0x01,					// 物理固定的量（无远端获取可能）

        #region 自定义变量用的自动变量
        eIDClass_SMBUS = 0x02,					// 09增加SMBUS相关的
        eIDClass_DBC = 0x03,					// 用于客户化开发的DBC变量
        eIDClass_Custom = 0x04,					// 自义定变量

        eIDClass_InterMediate = 0x05,					// 中间变量
        #endregion 自定义变量用的自动变量

        eIDClass_StepPara = 0x06,					// 步骤参数变量
        #region 自定义变量
        eIDClass_Operator = 0x07,					// 操作符
        #endregion 自定义变量

        eIDClass_Stdin = 0x08,				// 标准输入
        eIDClass_Stdout = 0x09,				// 标准输出
        eIDClass_Function = 0x0A,				// 函数
        eIDClass_Const = 0x0B,				// 常量
        eIDClass_Excution = 0x0C,				// 执行状态

        #region RunStatusMgr->VarStatusMgr
        eIDClass_Cycle = 0x0D,
        eIDClass_Step = 0x0E,
        #endregion RunStatusMgr->VarStatusMgr

        eIDClass_Record = 0x0F,
        eIDClass_SpecPara = 0x20,				// 特殊参数:用于指导界面显示?图表设置等内容
    }

    /// <summary>
    /// 操作符ID，便于VC代码上的调用
    /// </summary>
    public enum EnumOperatorID : uint
    {
        eOP_Invalid = 0x0,
        /// <summary>
        /// Each ID is the operator base 0x07000000 plus the EnumOperator code: eOPID_Add =
        /// 0x07000000 + 1 = 0x07000001 and eOPID_Mod = 0x07000000 + 18 = 0x07000012. eOP_Invalid
        /// stays 0 without the base.
        /// </summary>
        eOPID_Add = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Add,
        eOPID_Sub = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Sub,
        eOPID_Ride = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Ride,
        eOPID_Divi = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Divi,
        eOPID_Eq = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Eq,
        eOPID_Gre = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Gre,
        eOPID_Less = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Less,
        eOPID_EqEq = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_EqEq,
        eOPID_Gre_Eq = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Gre_Eq,
        eOPID_Less_Eq = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Less_Eq,
        eOPID_Neq = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Neq,
        eOPID_And = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_And,
        eOPID_Or = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Or,
        eOPID_AndBw = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_AndBw,
        eOPID_OrBw = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_OrBw,
        eOPID_NotBw = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_NotBw,
        eOPID_XORBw = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_XORBw,
        eOPID_Mod = (uint)EnumTypeVarID.eOperatorTypeID + (uint)EnumOperator.eOP_Mod,
        /// <summary>
        /// eOPID_Count is the bare code 18 with no base added, so it lies far below every formed ID
        /// (0x07000001 and up) and equals eOP_Count.
        /// </summary>
        eOPID_Count = (uint)EnumOperator.eOP_Count,
    }

    /// <summary>
    /// 跳转条件比较运算符
    /// </summary>
    public enum EnumOperator : uint
    {
        /// <summary>
        /// eOP_Count is the last code, 18, not one past it. A loop over codes 1 to eOP_Count
        /// inclusive therefore covers all eighteen operators.
        /// </summary>
        eOP_Invalid = 0x00,
        eOP_Add,        // 加
        eOP_Sub,        // 减
        eOP_Ride,       // 乘
        eOP_Divi,       // 除
        eOP_Eq,         // 赋值
        eOP_Gre,        // 大于
        eOP_Less,       // 小于
        eOP_EqEq,       // 等于
        eOP_Gre_Eq,     // 大于等于
        eOP_Less_Eq,    // 小于等于
        eOP_Neq,        // 不等
        eOP_And,        // 并与：（AA&&BB）
        eOP_Or,         // 并且：（AA||BB）
        eOP_AndBw,      // 并 与：（AA & BB） 按位与
        eOP_OrBw,        // 并且 或：（AA | BB）按位或
        eOP_NotBw,       // 除了：（AA ! 0xFF）按位反
        eOP_XORBw,       //异或：（AA&BB）
        eOP_Mod,	//按位取模：（AA%BB）
        eOP_Count = eOP_Mod,
    }

    /// <summary>
    /// 操作数标识
    /// </summary>
    public enum EnumPoloshType : byte
    {
        /// <summary>
        /// Implicit values run from 0 to 10 (stVar 1, stOPT 5, stLeftSqaBrackets 10). Inserting a
        /// member renumbers every member after it.
        /// </summary>
        stUndefined = 0,	// 未定义
        stVar,
        stConst,
        stMid,
        stFunDis,
        stOPT,
        stLeftBrackets,
        stFunction,
        stFunDot,
        stFunParamCounts,
        stLeftSqaBrackets,
    }

    public enum EnumSIMDefine : int
    {
        /// <summary>
        /// The product is a compile-time constant, 8 * 2^20 = 8388608, which fits the int
        /// underlying type.
        /// </summary>
        eSIM_MaxStepBufLen = 8 * 1024 * 1024,						// 每个步骤的步骤运行曲线的最大数据容量
        eSIM_MaxPointCnt = 1997287,					// 每个步骤区间中SIM测试点的最大数量
    }

    public enum TagFloatMod : uint		// 浮点数型数据
    {
        /// <summary>
        /// Members after eFloatMod_f32u32 = 1 count up from it, so eFloatMod_s32f32 is 2,
        /// eFloatMod_f32d64 is 8 and eFloatMod_s32s16 is 11.
        /// </summary>
        eFloatMod_f32s32 = 0x00,	//	float    转换为 int32
        eFloatMod_f32u32 = 0x01,	//	float    转换为 uint32
        eFloatMod_s32f32,			//	int32    转换为 float
        eFloatMod_d64s32,			//	SDouble  转换为 int32
        eFloatMod_d64u32,			//	SDouble  转换为 uint32
        eFloatMod_d64f32,			//	SDouble  转换为 float
        eFloatMod_d64u64,			//	SDouble  转换为 uint64
        eFloatMod_d64s64,			//	SDouble  转换为 int64
        eFloatMod_f32d64,			//	float    转换为 SDouble
        eFloatMod_s32d64,			//	int32    转换为 SDouble
        eFloatMod_s64d64,			//	int64	 转换为 SDouble
        eFloatMod_s32s16			//  int32   转换为 int16
    }

    internal enum EnumTransUnit : uint
    {
        /// <summary>
        /// Values 0 to 8 select a scale factor, with the multipliers first (0-4) and the divisors
        /// after (5-8). For example, eDiv_1000 is 7 and scales by 0.001.
        /// </summary>
        eMult_1 = 0,	// *1
        eMult_10,		// *10
        eMult_100,		// *100
        eMult_1000,		// *1000
        eMult_1000000,          // *1000000
        eDiv_10,		// *0.1
        eDiv_100,		// *0.01
        eDiv_1000,		// *0.001
        eDiv_1000000 	// *0.000001
    }

    /// <summary>
    ///  变量ID分类：只是对变量按类型进行分段
    /// </summary>
    public enum EnumTypeVarID : uint
    {
        /// <summary>
        /// The bases up to 0x0c000000 use only the top byte and leave the low 24 bits (0 to
        /// 0xFFFFFF) free for an index within the class. Member order does not matter:
        /// eDBCVarTypeID (0x03) is listed after eCustomerVarTypeID (0x04).
        /// </summary>
        eInvalidTypeID = 0x00000000,
        eCertainTypeID = 0x01000000,	//	物理固定的量（只读，无远端获取可能）

        eSMBUSTypeID = 0x02000000,	//	以1 byte为单位取对应的 data

        eCustomerVarTypeID = 0x04000000,	//	自定义变量
        eDBCVarTypeID = 0x03000000,	//	DBC 变量转换

        eInterMediateVarTypeID = 0x05000000,	//	中间变量

        eStepParaTypeID = 0x06000000,	//	步骤参数变量

        eOperatorTypeID = 0x07000000,     // 操作数
        eStdinTypeID = 0x08000000,	//	用户输入
        eStdoutTypeID = 0x09000000,	//	系统输出
        eFunctionTypeID = 0x0a000000,	//	函数
        eConstTypeID = 0x0b000000,	//	常量
        eExcutionTypeID = 0x0c000000,	//	执行状态变量
        /// <summary>
        /// From 0x20000000 on, the next hex digit changes as well (0x20100000 to 0x20A00000). These
        /// bases step by 0x00100000 and leave the low 20 bits.
        /// </summary>
        eCndExprTypeID = 0x20000000,// 条件表达式
        ePulseTypeID = 0x20100000,// 脉冲放电ID
        eDCIRTypeID = 0x20200000,// ID_DCIR直流内阻ID
        eDetailRecordTypeID = 0x20300000,//   详细数据记录ID
        eVoltWavyTypeID = 0x20400000,// Wavy.Volt（电压曲线波动）
        eCurrentWavyTypeID = 0x20500000,// Wavy.Curr（电流曲线波动）
        eSetSMBID = 0x20600000,// SMBus数据下发
        eSIMFileID = 0x20700000,// MCU批量数据下发
        eAuxSwitchID = 0x20800000,// Aux1.Switch	辅助通道开关下发

        eCVID = 0x20900000,// CV恒压相关配置
        eChamberCtrlID = 0x20A00000,
    }

    /// <summary>
    /// 指令格式构造
    /// </summary> 
    public enum Instructions : uint
    {
        eInst_Invalid = 0,
        /// <summary>
        /// Each opcode is n * 0x4000000 (2^26), which puts n in bits 26 to 31, and word &gt;&gt; 26
        /// recovers it. For example, eInst_Div is 11 &lt;&lt; 26. eInst_uAdd and eInst_Invalid are
        /// both 0.
        /// </summary>
        eInst_uAdd = 0 * 0x4000000,		// 0
        eInst_uSub = 1 * 0x4000000,		// 67108 864 = 2^26
        eInst_uMul = 2 * 0x4000000,		// 134 217 728 = 2 * 2^26
        eInst_uDiv = 3 * 0x4000000,
        eInst_uCmp = 4 * 0x4000000,

        eInst_Add = 8 * 0x4000000,
        eInst_Sub = 9 * 0x4000000,
        eInst_Mul = 10 * 0x4000000,
        eInst_Div = 11 * 0x4000000,		// 738 197 504 = 11 * 2^26
        eInst_Cmp = 12 * 0x4000000,

        eInst_And = 16 * 0x4000000,
        eInst_Orr = 17 * 0x4000000,
        eInst_Not = 18 * 0x4000000,		// 非
        eInst_Cpl = 19 * 0x4000000,		// 取反
        eInst_Eor = 20 * 0x4000000,		// 异或
        eInst_Bic = 21 * 0x4000000,		// 去
        eInst_Bit = 22 * 0x4000000,		// 测试

        eInst_Lsh = 24 * 0x4000000,		// 逻辑左移
        eInst_Ash = 25 * 0x4000000,		// 算数左移
        eInst_Rsh = 26 * 0x4000000,		// 逻辑右移

        /// <summary>
        /// From 32 up the product reaches 2^31 = 2147483648, which is beyond int.MaxValue. The u
        /// suffix makes it a uint constant; without it the constant int multiplication overflows
        /// and does not compile. The largest opcode, 62 * 2^26 = 4160749568, still fits below 2^32.
        /// </summary>
        eInst_fAdd = 32 * 0x4000000u,	// 浮点加法
        eInst_fSub = 33 * 0x4000000u,	// 浮点减法
        eInst_fMul = 34 * 0x4000000u,	// 浮点乘法 
        eInst_fDiv = 35 * 0x4000000u,	// 浮点除法 
        eInst_fCmp = 36 * 0x4000000u,	// 浮点比较 
        eInst_fMod = 37 * 0x4000000u,	// 浮点模运算 
        eInst_Mov = 40 * 0x4000000u,		// 寄存器赋值
        eInst_Ldm = 41 * 0x4000000u,
        eInst_Stm = 42 * 0x4000000u,
        eInst_Swi = 43 * 0x4000000u,
        eInst_Clear = 44 * 0x4000000u,

        eInst_MovDRx = 48 * 0x4000000u,
        eInst_MovDRy = 49 * 0x4000000u,
        eInst_LdmRx = 50 * 0x4000000u,
        eInst_LdmRy = 51 * 0x4000000u,
        eInst_StmRx = 52 * 0x4000000u,
        eInst_StmRy = 53 * 0x4000000u,

        eInst_LdmL = 54 * 0x4000000u,
        eInst_StmL = 55 * 0x4000000u,

        /// <summary>
        /// The branch opcodes are not listed in numeric order: eInst_Bl is 57 and eInst_Br is 58.
        /// </summary>
        eInst_B = 56 * 0x4000000u,
        eInst_Br = 58 * 0x4000000u,
        eInst_Bl = 57 * 0x4000000u,
        eInst_Beq = 59 * 0x4000000u,
        eInst_Bne = 60 * 0x4000000u,
        eInst_Bge = 61 * 0x4000000u,
        eInst_Blt = 62 * 0x4000000u,
    }

    /// <summary>
    /// 转换EM电压仪指令
    /// </summary>
    public enum InstructionsType : uint
    {
        /// <summary>
        /// Eight groups numbered 0 to 7 by implicit counting.
        /// </summary>
        eInstType_UArith = 0,
        eInstType_Arith,
        eInstType_Logic,
        eInstType_Shift,
        eInstType_Float,
        eInstType_System,
        eInstType_Memory,
        eInstType_Jump,
    }

    /// <summary>
    /// 右移偏移
    /// </summary>
    public enum ShiftSize : uint
    {
        /// <summary>
        /// eShift_26 is the bit position where Instructions places its opcode (n * 2^26).
        /// </summary>
        eShift_10 = 10,
        eShift_12 = 12,
        eShift_17 = 17,
        eShift_20 = 20,
        eShift_24 = 24,
        eShift_26 = 26,
        eShift_29 = 29,

        /// <summary>
        /// 0x400, 0x800 and 0xC00 are 1, 2 and 3 shifted left by 10 (eShift_10), which occupies
        /// bits 10 and 11. eIndirectOffset shares 0x800 with eIndirect, eIndirectMinusOffset is
        /// 0x800 plus bit 9 (0x200), and 0x1FF = 511 is the largest nine-bit value.
        /// </summary>
        eDirect = 0x400,			// a 直接 a
        eIndirect = 0x800,			// a 间接 [a]
        eIndirectIncrease = 0xC00,	// 间接增量 [a, b]
        eIndirectOffset = 0x800,	// 带偏移的间接 [a，2]
        eIndirectMinusOffset = 0xA00,
        eIndirectOffsetMaxSize = 0x1FF,
    }

    public enum EnumUnitType : uint
    {
        eUnit_Invld = 0,

        /// <summary>
        /// The basic units are single byte values: 0x01 to 0x19, 0x20 to 0x2F, 0x30 to 0x32 and
        /// 0xFF.
        /// </summary>
        eUnit_Volt = 0x1,
        eUnit_Curr = 0x2,
        eUnit_Time = 0x3,
        eUnit_Tempture = 0x4,
        eUnit_Cap = 0x5,
        eUnit_Eng = 0x6,
        eUnit_IR = 0x7,
        eUnit_Power = 0x8,
        eUnit_VoltC = 0x9,
        eUnit_Pressure = 0xA,
        eUnit_RateStatic = 0xB,
        eUnit_RateDynamic = 0xC,
        eUnit_CellVolt = 0xD,
        eUnit_RSOC = 0xE,
        eUnit_ASOC = 0xF,
        eUnit_Fading = 0x10,
        eUnit_Max = 0x11,
        eUnit_HEX = 0x12,
        eUnit_Min = 0x13,
        eUnit_OK_NO = 0x14,
        eUnit_K = 0x15,
        eUnit_PER = 0x16,
        eUnit_Int = 0x17,
        eUnit_Data = 0x18,
        eUnit_R_Tip = 0x19,

        #region CAN相关		（变量1。DBC2）
        eUnit_str16 = 0x20,		// 变量 2
        eUnit_str32 = 0x21,
        eUnit_str64 = 0x22,
        eUnit_Canbus = 0x2F,		// 变量 2 - end
        #endregion CAN相关		（变量1。DBC2）

        #region 最下面几个单位是
        eUnit_OtherVar = 0x30,		// ？ 08 增加3个 Step 结束电压，电流，时间
        eUnit_CycleEnd = 0x31,
        eUnit_CycleID = 0x32,
        eUnit_None = 0xFF,
        #endregion 最下面几个单位是

        #region 第三类型单位
        /// <summary>
        /// Display units carry their basic unit in the second byte: eUnit_Volt_mV = (0x1 &lt;&lt;
        /// 8) + 1 = 0x101 and eUnit_Curr_A = 0x201. So unit &gt;&gt; 8 gives the basic unit and
        /// unit &amp; 0xFF the variant.
        /// </summary>
        eUnit_Volt_V = eUnit_Volt << 8,
        eUnit_Volt_mV,
        eUnit_Volt_Auto,

        eUnit_Curr_mA = eUnit_Curr << 8,
        eUnit_Curr_A,
        eUnit_Curr_uA,
        eUnit_Curr_Auto,

        /// <summary>
        /// Thirteen time formats run from 0x300 to 0x30C. Each variant stays below 0x100, so it
        /// never reaches the next unit's range.
        /// </summary>
        eUnit_Time_MicrS = eUnit_Time << 8,
        eUnit_Time_MillS,
        eUnit_Time_S,
        eUnit_Time_MS,
        eUnit_Time_HMS,
        eUnit_Time_HMSMillS,
        eUnit_Time_HMSMillSMicrS,
        eUnit_Time_YMD,
        eUnit_Time_YMDHMS,
        eUnit_Time_YMDHMSMillS,
        eUnit_Time_YMDHMSMillSMicrS,
        eUnit_Time_MSMillS,	//	以（自改变起）ms为单位，以十进制显示
        eUnit_Time_SNS,	// h s ms

        eUnit_Tempture_C = eUnit_Tempture << 8,
        eUnit_Tempture_F,

        eUnit_Cap_mAS = eUnit_Cap << 8,
        eUnit_Cap_mAh,
        eUnit_Cap_Ah,

        eUnit_Eng_mWS = eUnit_Eng << 8,
        eUnit_Eng_mWh,
        eUnit_Eng_Wh,

        eUnit_IR_mOHM = eUnit_IR << 8,
        eUnit_IR_OHM,

        eUnit_Power_mW = eUnit_Power << 8,
        eUnit_Power_W,

        eUnit_Pressure_Pa = eUnit_Pressure << 8,
        eUnit_Pressure_kPa,
        #endregion 第三类型单位

        /// <summary>
        /// Short names of display units above (ChlParamUnitVal), and the end conditions of a stop
        /// condition that a step's relative time and control value stand for.
        /// </summary>
        eUnit_PartCurr0 = eUnit_Curr_A,
        eUnit_PartCurr1 = eUnit_Curr_uA,
        eUnit_As = eUnit_Cap_mAS,
        eUnit_mAh = eUnit_Cap_mAh,
        eUnit_Ah = eUnit_Cap_Ah,
        eUnit_Ws = eUnit_Eng_mWS,
        eUnit_mWh = eUnit_Eng_mWh,
        eUnit_Wh = eUnit_Eng_Wh,
        /// <summary>
        /// Unit_RelateTime and Unit_Ctrl_Val are the basic units 3 and 2, not display units like
        /// the aliases above them.
        /// </summary>
        Unit_RelateTime = eUnit_Time,
        Unit_Ctrl_Val = eUnit_Curr,
    }

       public enum EnumVarDefineType : byte
    {
        /// <summary>
        /// The invalid state is 0, so a zero-initialized byte reads as eVarDefineStatus_Invilad,
        /// not as eVarDefineStatus_UnDefine.
        /// </summary>
        eVarDefineStatus_Invilad = 0,
        eVarDefineStatus_UnDefine = 1,
        eVarDefineStatus_HasDefine = 2,
        eVarDefineStatus_NotSet = 3
    }

    /// <summary>
    ///  更新时间类型
    /// </summary>
    public enum EnumVarUpdateTime : byte
    {
        /// <summary>
        /// As with EnumVarDefineType, 0 is the invalid value, so a default value selects neither
        /// update mode.
        /// </summary>
        eVarUpdateTime_Invilad = 0,
        eVarUpdateTime_Auto = 1,
        eVarUpdateTime_Call = 2,
    }
    /// <summary>
    /// typedef System::TagBusType   EnumBusType;
    /// </summary>
    public enum TagBusType : byte
    {
        eModeInvalid = 0,
        //! Can-Bus mode
        eModeCanBus = 1,
        //! SM-Bus mode
        eModeSMBus = 2,
        //! HDQ mode
        eModeHDQ = 3,
        //! I2C-Bus mode
        eModeI2C = 4,
        //! RS485-bus mode
        eModeRS485 = 5,
        //! Ethernet mode
        eModeEthernet = 6,
    }

    #region V2控制指令参数
    public enum TagCondActType : uint
    {
        ENUM_COND_ACT_NOP = 0x00,			//	无动作，仅运行表达式
        ENUM_COND_ACT_JUMP = 0x01,			//	跳转到某步、某循环的开始
        ENUM_COND_ACT_NEXT_STEP = 0x02,			//	移步
        ENUM_COND_ACT_PROTECT = 0x03,			//	保护：程序出错暂停
        ENUM_COND_ACT_STOP = 0x04,			//	终止：程序正常结束（带数据统计）
        ENUM_COND_ACT_SUSPEND = 0x05,			//	挂起
        ENUM_COND_ACT_COMPLETE = 0x06,			//	整组结束：程序正常结束（不带数据统计）
        ENUM_COND_ACT_GET_CAP = 0x07,			//	取当前容量
        ENUM_COND_ACT_AND = 0x08,
        //  扩展总线动作: 辅助通道开/关 (StopCondParam.dwSetBusExID)
        ENUM_COND_ATC_SETBUSEX_AUX_ON = EnumSetBusExID.stSetAuxOn,
        ENUM_COND_ATC_SETBUSEX_AUX_OFF = EnumSetBusExID.stSetAuxOff,
    }
    #endregion

    #region V2控制指令参数
    public enum EnumShowMode
    {
        /// <summary>
        /// No underlying type is given, so the values are int. Three aliases share 0 with
        /// eShowMode_Client, so ToString on 0 may return any of those four names.
        /// </summary>
        eShowMode_Client      = 0  ,
        eShowMode_BuildTest   = 1,
        eShowMode_BTSDA       = 2,
        eShowMode_Client_BTS75= 3,
        /// <summary>
        /// Earlier names of the client mode (started by the host client).
        /// </summary>
        eShowMode_Default = eShowMode_Client,
        eShowMode_Normal = eShowMode_Client,
        eShowMode_Experiment = eShowMode_Client,
    }

    public enum EnumSetBusExID : uint
    {
        /// <summary>
        /// Five consecutive values, from 1234567890 to 1234567894.
        /// </summary>
        stSetSMB = 1234567890,
        stSetSMBOutHigh = 1234567891,
        stSetSMBOutLow = 1234567892,
        stSetAuxOn = 1234567893,
        stSetAuxOff = 1234567894,
    }
    public enum EnumSavePrtType:byte
    {
        /// <summary>
        /// Byte values 0 to 2, set explicitly, so reordering the members keeps their numbers.
        /// </summary>
        enumSaveToSelectStep = 0,
        enumSaveToSelectStepType = 1,
        enumSaveToAllStep = 2
    }
    #endregion V2控制指令参数

    #region SWJ
    /// <summary>
    /// 软件VIEW 版本小版本号
    /// </summary> 
    public enum EnumVerSWJ
    {
        /// <summary>
        /// Starts at 1 and every later member counts up from there, so inserting a version shifts
        /// all the later ones.
        /// </summary>
        /// <summary>
        /// 0 is no version: a record without a version word, read as the 9.0.1 layout.
        /// </summary>
        eVerSWJ_0 = 0,
        eVerSWJ_9_0_0 = eVerSWJ_0,
        eVerSWJ_9_0_1 = 1,
        eVerSWJ_9_0_2,
        eVerSWJ_9_0_3,
        
        /// <summary>
        /// Implicit numbering resumes from eVerSWJ_9_0_3 = 3: eVerSWJ_9_1_3 is 4, eVerSWJ_9_1_4_1
        /// is 8, eVerSWJ_9_1_5_1 is 13 and eVerSWJ_9_1_5_7 is 19. The numbers are ordinal
        /// positions, not the digits in the names, and comparisons such as &gt;= compare those
        /// ordinals.
        /// </summary>
        eVerSWJ_9_1_3  ,
        eVerSWJ_9_1_3_1,
        eVerSWJ_9_1_3_2,
        eVerSWJ_9_1_3_3,
        
        eVerSWJ_9_1_4_1 ,
        eVerSWJ_9_1_4_2 ,
        eVerSWJ_9_1_4_3 ,
        eVerSWJ_9_1_4_4 ,
        eVerSWJ_9_1_4_5 ,
        
        eVerSWJ_9_1_5_1 ,
        eVerSWJ_9_1_5_2 ,
        eVerSWJ_9_1_5_3,
        eVerSWJ_9_1_5_4,
        eVerSWJ_9_1_5_5,
        eVerSWJ_9_1_5_6,
        eVerSWJ_9_1_5_7,

        /// <summary>
        /// eVerSWJ_HEAD is 19, the newest member. A version added after eVerSWJ_9_1_5_7 gets 20,
        /// while HEAD stays 19 until it is set to the new member.
        /// </summary>
        eVerSWJ_HEAD =  eVerSWJ_9_1_5_7,

        /// <summary>
        /// Names that mark where a block entered the format, on the same scale. The 9.1.0 line
        /// begins with 9.1.3, the first 9.1 member. Blocks the encoders always write with
        /// eVerSWJ_9_1_5_7 (256-byte barcodes, the step logic up to v19, the stop-condition fields)
        /// sit at or below it, so what is written is read back. A step logic version vN is the
        /// member with value N.
        /// </summary>
        eVerSWJ_9_1_0 = eVerSWJ_9_1_3,
        eVerSWJ_9_1_0_7 = eVerSWJ_9_1_3,
        EnumVerSWJTest = eVerSWJ_9_1_3,
        eVerSWJ_9_1_9 = eVerSWJ_9_1_5_7,
        /// <summary>
        /// The logic versions use the same scale: v11 equals eVerSWJ_9_1_4_4, v12 equals
        /// eVerSWJ_9_1_4_5, v13 equals eVerSWJ_9_1_5_1, v15 equals eVerSWJ_9_1_5_3 and v19 equals
        /// eVerSWJ_9_1_5_7.
        /// </summary>
        stLogic_v11 = 11,
        stLogic_v12 = 12,
        stLogic_v13 = 13,
        stLogic_v15 = 15,
        stLogic_v19 = 19,
        /// <summary>
        /// These three names are aliases of 16, 17 and 18, the members eVerSWJ_9_1_5_4 to
        /// eVerSWJ_9_1_5_6.
        /// </summary>
        msVerSWJ_3_0_0_8 = eVerSWJ_9_1_5_4,
        msVerSWJ_VER_1_0_1_0_beta = eVerSWJ_9_1_5_5,
        msVerSWJ_VER_1_0_1_4_beta = eVerSWJ_9_1_5_6
    };

    #endregion 
}
