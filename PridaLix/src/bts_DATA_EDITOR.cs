using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace PridaLix
{
    /// <summary>
    /// Marked serializable; the fields with XmlIgnore are left out of XML serialization, while the
    /// rest, including the double arrays, are written.
    /// </summary>
    [System.SerializableAttribute()]
    public struct bts_DATA_EDITOR
    {
        /// <summary>
        /// Holds every setting of one edited test step. Array fields are null until
        /// bts_DATA_EDITOR_init runs.
        /// </summary>
        public Int32 nStepID; /**< 工步ID */
        /// <summary>
        /// Not set in this file.
        /// </summary>
        public UInt32 nSize;
        public UInt32 version; /**< 版本号 */
        /// <summary>
        /// The bit list below gives the meaning of each bit of this field.
        /// </summary>
        public UInt64 dwBitmapInfo; /**< 位图 */

        // 0x01 Next step times up 工步矩
        // 0x02 Voltage increases to the set voltage;(Cathodic voltage restricted) 电压矩
        // 0x04 Current l decreases to the set current;(Anode current is restricted) 电流矩
        // 0x08 Temp.increases to the set temperature;(Cell body temperature is limited) 温度矩
        // 0x10 Rate of change of current I reached the S % of the current;(Current rate of change limit) 电流变化率矩
        // 0x20 Capacity increases to the set capacity;(Cathodic capacity restricted) 容量矩
        // 0x40 DCIR % increases to the set DCIR % .(Battery internal resistance restricted) 内阻矩
        // 0x80 Reserved 自定义矩
        // 自定义

        // 0x100 Hour alarm;(press hour between S to hour S) 时间报警矩
        // 0x200 Voltage alarm;(between Press voltage H and the S voltage) 电压报警矩
        // 0x400 Current limit alarm;(Press the S current limit.)(Current alarm) 电流报警矩
        // 0x800 Cells temperature alarm.(Press the S temperature limit.)(Temp alarm) 温度报警矩
        // 0x1000 Capacity alarm.(Press the S current limit.)(Capacity alarm) 容量报警矩
        // 0x2000 Reserved 电压变化率报警矩
        // 0x4000 Reserved 电流变化告警矩
        // 0x8000 DCIR % set to the alarm. （DCIR press the specified value alarm）内阻报警矩

        /// <summary>
        /// Next step end condition: Interval (second)
        /// </summary>
        public Boolean bTime;
        /// <summary>
        /// Next step end condition: Voltage increasing increment (unit: V) (DVDT comparison)
        /// </summary>
        public Boolean bVoltage;
        /// <summary>
        /// Next step end condition: Current increasing increment (unit: I) (DIDT comparison)
        /// </summary>
        public Boolean bCurrence;
        /// <summary>
        /// Next step end condition: Temperature increasing increment (unit: ° C) (DTDT comparison)
        /// </summary>
        public Boolean bTemp;
        /// <summary>
        /// Next step end condition: Internal resistance threshold (unit:  W)
        /// </summary>
        public Boolean bResistance;
        /// <summary>
        /// Next step end condition: Time increasing increment (unit: seconds)
        /// </summary>
        public Int64 IntervalTime;
        /// <summary>
        /// Next step end condition: Voltage increasing increment (unit: V) (DVDT comparison)
        /// </summary>
        public Double IntervalV;
        /// <summary>
        /// Next step end condition: Current increasing increment (unit: I) (DIDT comparison)
        /// </summary>
        public Double IntervalI;
        /// <summary>
        /// Next step end condition: Temperature increasing increment (unit: ° C) (DTDT comparison)
        /// </summary>
        public Double IntervalT;
        /// <summary>
        /// Next step end condition: Internal resistance increasing increment (unit: W) (DRDR comparison)
        /// </summary>
        public Double IntervalR;
        /// <summary>
        /// Secondary limits: Voltage Minimum (unit: V) Specifies Vmin1
        /// </summary>
        public Double LimitLowerV;

        /// <summary>
        /// Secondary limits: Voltage Maximum (unit: V)
        /// </summary>
        public Double LimitUpperV;
        /// <summary>
        /// Secondary limits: Current Minimum (unit: I)
        /// </summary>
        public Double LimitLowerI;
        /// <summary>
        /// Secondary limits: Current Maximum (unit: I)
        /// </summary>
        public Double LimitUpperI;
        /// <summary>
        /// Secondary limits: Temperature Maximum (unit: ° C)
        /// </summary>
        public Double LimitUpperTemp;
        /// <summary>
        /// Secondary limits: Capacity Maximum (unit: Ah)
        /// </summary>
        public Double LimitUpperCapacity;

        /// <summary>
        /// 二级限制：电流变化率（单位：%）
        /// </summary>
        public Double LimitChangeI;

        /// <summary>
        /// Secondary limits: Internal resistance maximum (unit: W)
        /// </summary>
        public Double LimitDCIR;

        /// <summary>
        /// Secondary limits: Jump number
        /// </summary>
        public UInt64 LimitLoopcnt;

        /// <summary>
        /// Secondary limits: Step runtime
        /// </summary>
        public Int64 DelayTime;
        /// <summary>
        /// Secondary limits: Voltage Minimum enabled? Vmin1...
        /// </summary>
        public Boolean bLimitLowerV;
        /// <summary>
        /// Secondary limits: Voltage Maximum enabled?
        /// </summary>
        public Boolean bLimitUpperV;
        /// <summary>
        /// Secondary limits: Current Minimum enabled?
        /// </summary>
        public Boolean bLimitLowerI;
        /// <summary>
        /// Secondary limits: Current Maximum enabled?
        /// </summary>
        public Boolean bLimitUpperI;
        /// <summary>
        /// Secondary limits: Temperature Maximum enabled?
        /// </summary>
        public Boolean bLimitUpperTemp;
        /// <summary>
        /// Secondary limits: Capacity Maximum enabled?
        /// </summary>
        public Boolean bLimitUpperCapacity;
        /// <summary>
        /// Secondary limits: 电流变化率（单位：s）
        /// </summary>
        public Boolean bLimitChangeI;

        /// <summary>
        /// Secondary limits: Internal resistance Maximum enabled?
        /// </summary>
        public Boolean bLimitDCIR;
        /// <summary>
        /// Secondary limits: Jump step number
        /// </summary>
        public Boolean bLimitLoopcnt;
        /// <summary>
        /// Secondary limits: Step runtime
        /// </summary>
        public Boolean bDelayTime;

        /// <summary>
        /// Step Type
        /// </summary>
        public EnumStepType type;

        /// <summary>
        /// First step number
        /// </summary>
        public Int32 firstStep;
    
        /// <summary>
        /// Deviation from True Set Value
        /// </summary>
        public bool DetalVolEnable;
        /// <summary>
        /// The bool sets the enable and the number below it is the value, for the time and the
        /// voltage check.
        /// </summary>
        public bool bDetalVolTime;
        public bool bDetalVol;
        public Int64 DetalVolTime;
        public double DetalVol;

        /// <summary>
        /// 是否启用极化电压 动态恒流充电比例 3个比值
        /// </summary>
        public bool bVolPlat1;
        /// <summary>
        /// Each bVolPlat flag enables the BgsVolPlat value with the same number.
        /// </summary>
        public bool bVolPlat2;
        public bool bVolPlat3;
        public double BgsVolPlat1;
        public double BgsVolPlat2;
        public double BgsVolPlat3;

        /// <summary>
        /// Fixed-length byte buffers sized in bts_DATA_EDITOR_init; kept out of XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte[] strFile;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte[] strBatch;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte[] strCreator;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte[] strDescription;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte[] strReserved;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte[] strBatteryModel;

        /// <summary>
        /// A further bitmap; its bits are not set in this file.
        /// </summary>
        public UInt64 dwBitmapInfoNext;

        /// <summary>
        /// Auxiliary-channel limits: each b flag enables the value field of the same name.
        /// </summary>
        public bool bAuxLimitLowerV;
        public bool bAuxLimitUpperV;
        public bool bAuxLimitLowerTemp;
        public bool bAuxLimitUpperTemp;
        public bool bAuxRedTempLower;
        public bool bAuxRedTempUpper;
        public bool bAuxLimitDelayTime;
        /// <summary>
        /// Field order differs from the flags: upper temperature comes before lower.
        /// </summary>
        public double AuxLimitLowerV;
        public double AuxLimitUpperV;
        public double AuxLimitUpperTemp;
        public double AuxLimitLowerTemp;
        public double dAuxRedTempLower;
        public double dAuxRedTempUpper;
        public Int64 AuxLimitDelayTime;
        /// <summary>
        /// Auxiliary end conditions, each flag followed by its value.
        /// </summary>
        public bool bAuxCndLowerV;
        public double dAuxCndLowerV;
        public bool bAuxCndUpperV;
        public double dAuxCndUpperV;
        public bool bAuxCndTempLower;
        public double dAuxCndTempLower;
        public bool bAuxCndTempUpper;
        public double dAuxCndTempUpper;
        public bool bAuxCndTime;
        public Int64 i64AuxCndTime;
        public bool bAuxTime;
        public bool bAuxVoltage;
        public bool bAuxCurrence;
        public bool bAuxTemp;
        public Int64 AuxIntervalTime;
        public double AuxIntervalV;
        public double AuxIntervalI;
        public double AuxIntervalTemp;

        /// <summary>
        /// A further bitmap; its bits are not set in this file.
        /// </summary>
        public UInt64 dwBitmapInfoNext1;

        public bool bTelletia_CCTime;//恒流时间限制
        public bool bTelletia_PrtVolUpper;//保护电压（上限），
        public bool bTelletia_PrtVolLower;//保护电压（下限）
        public Int64 dwTelletia_CCTime;//恒流时间
        public double dTelletia_PrtVolUpper;//保护电压数值
        public double dTelletia_PrtVolLower;//保护电压数值
        public bool bTelletia_PrtCurUpper;//保护电流（上限）
        public bool bTelletia_PrtCurLower;//保护电流（下限）
        public double dTelletia_PrtCurUpper;//保护电流数值
        public double dTelletia_PrtCurLower;//保护电流数值
        public bool bTelletia_CVSpeedSetting;//CV阶段采样转速度注释（自动变更采样速度）
        public bool bTelletia_CVSpeedCapOrVolt;//T：CV转速依据条件为“容量差”，F：CV转速依据条件为“电压差”
        //CV转速依据条件差电压1——多个CV电压
        public bool bCVVSpeedSetting1;
        /// <summary>
        /// Array sizes are fixed by bts_DATA_EDITOR_init (5 elements) and may differ from the
        /// counts named in the nearby comments.
        /// </summary>
        public double[] dTelletia_CVVoltSpeedSetting1;
        //CV转速依据条件差电压2——多个CV电压
        public bool bCVVSpeedSetting2;
        public double[] dTelletia_CVVoltSpeedSetting2;
        //CV转速依据条件电压差3——多个CV电压
        public bool bCVVSpeedSetting3;
        public double[] dTelletia_CVVoltSpeedSetting3;
        //CV转速依据条件容量差1——多个CV电压
        public bool bCVCapSpeedSetting1;
        public double[] dTelletia_CVCapSpeedSetting1;
        //CV转速依据条件容量差2——多个CV电压
        public bool bCVCapSpeedSetting2;
        public double[] dTelletia_CVCapSpeedSetting2;
        //CV转速依据条件容量差3——多个CV电压
        public bool bCVCapSpeedSetting3;
        public double[] dTelletia_CVCapSpeedSetting3;
        public bool bTelletia_CCPrtCurProtect;//CC阶段电流限制（负向）
        public double dTelletia_CCPrtCurAbs;//绝对值（电流）
        public double dTelletia_CCPrtCurPerCentage;//百分比（电流）
        public bool bTelletia_CCVolBiasSetting; //CC阶段电压偏移 
        //CC电压偏移——多个CV电压
        public bool bCCVBiasSetting1;
        /// <summary>
        /// Sized 5 in bts_DATA_EDITOR_init.
        /// </summary>
        public double[] dTelletia_CCVolBiasSetting1;
        //CC电压偏移——多个CV电压
        public bool bCCVBiasSetting2;
        public double[] dTelletia_CCVolBiasSetting2;
        //CC电压偏移——多个CV电压
        public bool bCCVBiasSetting3;
        public double[] dTelletia_CCVolBiasSetting3;
        public bool bTelletia_VolRiseErrorCount;// 电压上升过程端口故障判停
        public UInt64 dwTelletia_VolRiseErrorCount;//端口故障判停升压次数（10）
        public bool bTelletia_DCVDescendSetting;//CV阶段采样转换速度注释（自动变更采样速度）
        public bool bTelletia_DCVDescendCapOrVolt;//T：CV转速依据条件为“容量差”，F：CV转速依据条件为“电压差”
        //CV转速依据条件差电压1——10个CV电压
        public bool bDCVVDescendSetting1;
        /// <summary>
        /// The comments above say 10 CV voltages, but bts_DATA_EDITOR_init allocates 5 elements.
        /// </summary>
        public double[] dTelletia_DCVVoltDescendSetting1;
        //CV转速依据条件差电压2——10个CV电压
        public bool bDCVVDescendSetting2;
        public double[] dTelletia_DCVVoltDescendSetting2;
        //CV转速依据条件差电压3——10个CV电压
        public bool bDCVVDescendSetting3;
        public double[] dTelletia_DCVVoltDescendSetting3;
        //CV转速依据条件容量差1——10个CV电压
        public bool bDCVCapDescendSetting1;
        public double[] dTelletia_DCVCapDescendSetting1;
        //CV转速依据条件容量差2——10个CV电压
        public bool bDCVCapDescendSetting2;
        public double[] dTelletia_DCVCapDescendSetting2;
        //CV转速依据条件容量差3——10个CV电压
        public bool bDCVCapDescendSetting3;
        public double[] dTelletia_DCVCapDescendSetting3;
        public bool bTelletia_CDPrtCurProtect;//CC阶段电流限制（负向）
        public double dTelletia_CDPrtCurAbs;//绝对值（电流）
        public double dTelletia_CDPrtCurPerCentage;//百分比（电流）
        public bool bTelletia_CDVolBiasSetting; //CC阶段电压偏移 
        //CC电压偏移——10个CV电压
        public bool bCDVBiasSetting1;
        public double[] dTelletia_CDVolBiasSetting1;
        //CC电压偏移——10个CV电压
        public bool bCDVBiasSetting2;
        public double[] dTelletia_CDVolBiasSetting2;
        //CC电压偏移——10个CV电压
        public bool bCDVBiasSetting3;
        public double[] dTelletia_CDVolBiasSetting3;
        public bool bTelletia_VolDescendErrorCount;// 电压下降过程端口故障判停
        public UInt64 dwTelletia_VolDescendErrorCount;//端口故障判停降压次数（10）
        public bool bTelletia_PrtVolProtect;//保护电压
        public double dTelletia_PrtVolAbs;//绝对值（电压）。
        public double dTelletia_PrtVolPerCentage;//百分比（电压）
        public bool bTelletia_CurBiasSetting;//偏离设定值
        public bool bCurBiasSetting1;
        /// <summary>
        /// Current bias arrays, each enabled by the bCurBiasSetting flag of the same number, each
        /// sized 5.
        /// </summary>
        public double[] dTelletia_PrtCurrBias1;
        public bool bCurBiasSetting2;
        public double[] dTelletia_PrtCurrBias2;
        public bool bCurBiasSetting3;
        public double[] dTelletia_PrtCurrBias3;
        public bool bTelletia_CurRiseErrorCount;//电流上升过程端口故障判停
        /// <summary>
        /// Signed Int64, unlike the UInt64 error counts above.
        /// </summary>
        public Int64 dwTelletia_CurRiseErrorCount;//端口故障判停降压次数（10）
        public bool bTelletia_VolJumpValue;//端口转换（5）
        public double dTelletia_VolJumpValue;//跳转电压（5）
        public bool bTelletia_CapMult;//录取电池容量（9）E26
        public double dTelletia_CapMult;//录取容量的倍数
        public bool bTelletia_VolLower_VolInspect;//趋直电压判断值（4）
        public double dTelletia_VolLower_VolInspect;//趋直电压判断值
        public bool bCellVoltUpper;//电芯电压超上限保护
        public double dCellVoltUpper;
        public bool bCellVoltLower;//电芯电压超下限保护
        public double dCellVoltLower;
        public bool bCellTmpUpper;//电芯温度超上限保护
        public double dCellTmpUpper;
        public bool bCellTmpLower;//电芯温度超下限保护
        public double dCellTmpLower;
        //E24
        public bool bTelletia_POVol;
        /// <summary>
        /// Upper and lower values share the single bTelletia_POVol flag.
        /// </summary>
        public double dTelletia_POVolUpper;
        public double dTelletia_POVolLower;
        //E2D CIndicatorLimit
        public bool bTelletia_CapUpper;
        /// <summary>
        /// Each capacity bound has its own flag; the lower flag is declared after both values.
        /// </summary>
        public double dTelletia_Cap_Upper;
        public double dTelletia_Cap_Lower;
        public bool bTelletia_CapLower;
        /// <summary> E2E 动态阶段条件注释“动态模式、动态额定容量”，仅5V3A状态进行额容量设置，动态阶段Mv限制需1.1倍额容量 </summary>
        public bool bRateMode;
        /// <summary> 动态模式 </summary>
        public bool bDynamicCap;
        /// <summary> 额定容量 </summary>
        public double dRatedCap;

        /// <summary>
        /// 描述：此44字节要与StepDataEx同时修改！！！！！！！！！！！！
        /// E72：MScope RBG动态曲线输出控制
        /// </summary>
        public UInt64 dwBitmapInfoNext2;
        /// <summary> 电阻校零模式 </summary>
        public bool bDCR;
        /// <summary> 主故障内阻是否启用(没用到) </summary>
        public bool bMainDCRAlarm;
        /// <summary> 启用内阻故障判断 </summary>
        public bool bMainDCRAlarmLower;
        /// <summary>
        /// Upper-bound switch paired with bMainDCRAlarmLower.
        /// </summary>
        public bool bMainDCRAlarmUpper;
        /// <summary> 副通道字典内阻是否启用(没用到) </summary>
        public bool bAuxDCR;
        /// <summary> 启用副故障内阻AUX_DCR_FAULT判断 </summary>
        public bool bAuxDCRAlarm;
        /// <summary> 启用AUX_DCR_FAULT(没用到) </summary>
        public bool bAUXDCRAlarmLower;
        /// <summary> 主故障内阻 </summary>
        public bool bAUXDCRAlarmUpper; //E35,E34启用字节
        /// <summary> 主故障内阻 </summary>
        public UInt64 dwDCR;
        /// <summary> 主故障内阻 </summary>
        public UInt64 dwMainDCRUpper;
        /// <summary> 副通道字典内阻 </summary>
        public UInt64 dwAuxDCR;
        /// <summary> 副故障内阻AUX_DCR_FAULT上限 </summary>
        public UInt64 dwAuxDCRUpper;
        /// <summary> 总数组长20 电压转换条件 </summary>
        public UInt64[] dwStepConditon1;
        /// <summary> 总数组长20 转换电压 </summary>
        public UInt64[] dwStepConditon2;
        /// <summary> 总数组长20 变更值 </summary>
        public UInt64[] dwStepConditon3;
        /// <summary> 总数组长20 电流转换条件 </summary>
        public UInt64[] dwStepConditon4;
        /// <summary> 总数组长20 转换电流 </summary>
        public UInt64[] dwStepConditon5;
        //E75：批范围应用开关
        public bool bStepRang;
        //E7E
        public Int64 dwStepRang;//工步范围
        /// <summary>
        /// Sized 256 in bts_DATA_EDITOR_init; unlike the other byte buffers it has no XmlIgnore, so
        /// it is serialized.
        /// </summary>
        public byte[] strStepMsg;//备注

        //E7F 电序开关
        public bool bTelletia_CCVol;

        /// <summary>
        /// The fields below are not allocated or set by bts_DATA_EDITOR_init; as struct fields they
        /// start at zero or false.
        /// </summary>
        public UInt64 dwTelletia_VolRiseErrorTotal;
        public bool bTelletia_CDOVAlarm;
        /// <summary>
        /// A double despite the dw prefix.
        /// </summary>
        public double dwTelletia_CDOVAlarm;
        public UInt64 dwTelletia_VolDownErrorTotal;
        public UInt64 dwTelletia_CurRiseErrorTotal;
        public bool bFirstTime;
        public bool bLastTime;
        public bool bAtTheTime;
        public bool bEachPerTime;
        /// <summary>
        /// Doubles despite the dw prefix.
        /// </summary>
        public double dwRedPhotoAt;
        public double dwRedPhotoPer;

        public bool bLimitVolPretect;//电压阶段上限保护使能
        public bool bLimitCurPretect;//电流阶段上限保护使能
        /// <summary>
        /// Not reset by bts_DATA_EDITOR_init.
        /// </summary>
        public TagBattStat tgState;

        /// <summary>
        /// Allocates every array field, replacing any existing arrays, so earlier contents are
        /// lost. The fal parameter is unused. Scalar fields are left unchanged.
        /// </summary>
        public void bts_DATA_EDITOR_init(int fal = 0)
        {
            // Fixed buffer sizes: 16, 21, 16, 128, 32 and 128 bytes.
            strFile = new byte[16];
            strBatch = new byte[21];
            strCreator = new byte[16];
            strDescription = new byte[128];
            strReserved = new byte[32];
            strBatteryModel = new byte[128];

            //E26 CIndicatorSpeed
            dTelletia_CVVoltSpeedSetting1 = new double[5];
            dTelletia_CVVoltSpeedSetting2 = new double[5];
            dTelletia_CVVoltSpeedSetting3 = new double[5];
            dTelletia_CVCapSpeedSetting1 = new double[5];
            dTelletia_CVCapSpeedSetting2 = new double[5];
            dTelletia_CVCapSpeedSetting3 = new double[5];
            dTelletia_CCVolBiasSetting1 = new double[5];
            dTelletia_CCVolBiasSetting2 = new double[5];
            dTelletia_CCVolBiasSetting3 = new double[5];
            dTelletia_DCVVoltDescendSetting1 = new double[5];
            dTelletia_DCVVoltDescendSetting2 = new double[5];
            dTelletia_DCVVoltDescendSetting3 = new double[5];
            dTelletia_DCVCapDescendSetting1 = new double[5];
            dTelletia_DCVCapDescendSetting2 = new double[5];
            dTelletia_DCVCapDescendSetting3 = new double[5];
            dTelletia_CDVolBiasSetting1 = new double[5];
            dTelletia_CDVolBiasSetting2 = new double[5];
            dTelletia_CDVolBiasSetting3 = new double[5];
            dTelletia_PrtCurrBias1 = new double[5];
            dTelletia_PrtCurrBias2 = new double[5];
            dTelletia_PrtCurrBias3 = new double[5];

            //E2E CStepStackAnalyzerModeAndrate
            dwStepConditon1 = new UInt64[3];
            dwStepConditon2 = new UInt64[3];
            dwStepConditon3 = new UInt64[3];
            dwStepConditon4 = new UInt64[3];
            dwStepConditon5 = new UInt64[3];

            // 256-byte remark buffer.
            strStepMsg = new byte[256];
        }
    }
}
