/*
 * Describes one step of a test procedure, with charge, discharge, rest, pulse and similar step
 * types, and holds its control values, protection limits, record intervals, stop conditions,
 * temperature settings and simulation file settings. Encode writes a step as a length-prefixed
 * record: a fixed header, then the parameter blocks that GetAllStepTPrmPos lists for the protocol
 * version, each written by EncodeStepTPrm, then a trailing reserved word, after which the length
 * slot is patched. Decode reads the same header, walks the same list through DecodeStepTPrm and
 * stops at the first block that fails, so both sides must use the same version. CopyClone,
 * DeepCloneBySelf and the reflection-based DeepCloneObject copy a step at different depths, and
 * the CopyStep methods copy selected groups of settings into another step. The bit helpers read
 * and change the two bitmaps, and GetEndCondOperator picks a default comparison for an end
 * condition.
 */
namespace PridaLix {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// 工步信息结构体
    /// </summary>
    public class StepInfoT {
        /// <summary>
        /// 工步在工步窗格中顺序编号，自动加入，从1开始
        /// </summary>
        public Int32 wStepLineID;

        /// <summary>
        /// 工步号，编辑时候取得指定
        /// </summary>
        public Int32 dwStepID;
        /// <summary>
        /// Encode writes this as one byte and Decode casts the byte back without a range check, so
        /// every value used here must fit in a byte. Condition steps are refused by both
        /// directions. GetEndCondOperator takes a parameter with the same name, which hides this
        /// field inside that method.
        /// </summary>
        public EnumStepType btStepType;
        /// <summary>
        /// Not among the fields Encode writes, so a decoded step keeps whatever value the object
        /// already had. CopyClone and DeepCloneBySelf carry it over through the memberwise copy.
        /// </summary>
        public Byte btStepBgLine; // 工步颜色显示
        /// <summary>
        /// Written as one byte in the step header right after the step type, and read back at the
        /// same place by Decode.
        /// </summary>
        public Byte btResetStepCount; // 是否自动工步计数,1：是0：否 //原btStepBreak

        /// <summary>
        /// Private, so callers reach it only through IsEnableCtrlPrmBit, SetCtrlPrmBit and
        /// ClearCtrlPrmBit. It is the last field of the step header, written and read as a UInt32
        /// just before the first parameter block. MemberwiseClone copies it, so CopyClone and
        /// DeepCloneBySelf keep its bits.
        /// </summary>
        private UInt32
            dwCtrlDataBitmap1; // 工步控制域参数字段 BIT0:恒流控制量 BIT1:恒压控制量 BIT2:保护上限值 BIT3:保护下限值 BIT4:工步限制时间 BIT5:工步跳转列表

        /// <summary>
        /// These three fields make up the ePos_CtrParam block: a UInt32, a one-byte flag and the
        /// value, which takes 8 bytes for version 11 and later and 4 bytes before that.
        /// </summary>
        public UInt32 dwCtlParam;
        public Boolean boCtlParamValType; // 工步结束恒流参数类型 true: 绝对量 false： 相对量
        public Double dCtlParamValue;
        /// <summary>
        /// This second control group has no block of its own. It travels at the tail of the
        /// ePos_StepExcuteID block, after the 29 reserved words and a three-byte gap.
        /// </summary>
        public UInt32 dwCtlParam1;
        public Boolean boCtlParam1ValType; // 工步结束恒流参数类型 true: 绝对量 false： 相对量
        public Double dCtlParam1Value;
        /// <summary>
        /// The ePos_CndVolt block, laid out like ePos_CtrParam: UInt32, flag byte, then a double
        /// or, before version 11, a float.
        /// </summary>
        public UInt32 dwCtlVolt;
        public Boolean boCtlVoltValType; // 工步结束电压参数类型 true: 绝对量 false： 相对量
        public Double dCtlVoltValue;

        /// <summary>
        /// Each protection limit from here down to dwPrtCurrDiff is a triplet of UInt32, flag and
        /// value, and each triplet is its own block, listed by GetAllStepTPrmPos in the same order
        /// as these declarations. The constructor sets the UInt32 to 0, the flag to false and the
        /// value to fDefaultValue. CopyStepPrtParam and CopyOnlyStepPrtParam copy every one of
        /// these triplets.
        /// </summary>
        public UInt32 dwPrtVoltUpper;
        public Boolean boPrtVoltUpperType;  // 工步保护上限电压参数类型 true: 绝对量 false： 相对量
        public Double dPrtVoltUpperValue;
        public UInt32 dwPrtVoltLower;
        public Boolean boPrtVoltLowerType; // 工步保护下限电压参数类型 true: 绝对量 false： 相对量
        public Double dPrtVoltLowerValue;

        public UInt32 dwPrtCurrUpper;
        public Boolean boPrtCurrUpperType; // 工步保护上限电流参数类型 true: 绝对量 false： 相对量
        public Double dPrtCurrUpperValue;
        public UInt32 dwPrtCurrLower;
        public Boolean boPrtCurrLowerType;  // 工步保护下限电流参数类型 true: 绝对量 false： 相对量
        public Double dPrtCurrLowerValue;

        /// <summary>
        /// Unlike the other limits, the capacity and energy values are an 8-byte double on the wire
        /// in every version, so even a stream older than version 11 spends 13 bytes on each of
        /// these two blocks.
        /// </summary>
        public UInt32 dwPrtCapUpper;
        public Boolean boPrtCapUpperType;
        public Double dPrtCapUpperValue;

        public UInt32 dwPrtEngUpper;
        public Boolean boPrtEngUpperType;
        public Double dPrtEngUpperValue;

        /// <summary>
        /// The voltage inspect limit uses the usual triplet layout and sits between the energy
        /// limit and the temperature limits in the block order.
        /// </summary>
        public UInt32 dwPrtVoltInspect;
        public Boolean boPrtVoltInspectType;
        public Double dPrtVoltInspectValue;

        /// <summary>
        /// Temperature protection limits. They are separate from the chamber and work temperature
        /// fields further down, which travel in their own blocks.
        /// </summary>
        public UInt32 dwPrtTemptureUpper;
        public Boolean boPrtTemptureUpperType;
        public Double dPrtTemptureUpperValue;

        public UInt32 dwPrtTemptureLower;
        public Boolean boPrtTemptureLowerType;
        public Double dPrtTemptureLowerValue;

        public UInt32 dwPrtSingleVoltUpper;
        public Boolean boPrtSingleVoltUpperType;
        public Double dPrtSingleVoltUpperValue;

        public UInt32 dwPrtSingleVoltLower;
        public Boolean boPrtSingleVoltLowerType;
        public Double dPrtSingleVoltLowerValue;

        public UInt32 dwPrtOpenVoltUpper;
        public Boolean boPrtOpenVoltUpperType;
        public Double dPrtOpenVoltUpperValue;

        public UInt32 dwPrtOpenVoltLower;
        public Boolean boPrtOpenVoltLowerType;
        public Double dPrtOpenVoltLowerValue;

        /// <summary>
        /// The two difference limits are the last protection blocks; the record interval blocks
        /// follow them in the list.
        /// </summary>
        public UInt32 dwPrtVoltDiff;
        public Boolean boPrtVoltDiffType;
        public Double dPrtVoltDiffValue;

        public UInt32 dwPrtCurrDiff;
        public Boolean boPrtCurrDiffType;
        public Double dPrtCurrDiffValue;

        //  2009-5-5 增加录制数据相关参数
        public UInt32 dwRcrTime;
        public Boolean boRcrTimeType;
        /// <summary>
        /// Despite the d prefix this is an unsigned 64-bit integer, and both directions move it as
        /// 8 integer bytes in every version. The constructor gives it 10,000,000 rather than the
        /// sentinel used for the other values.
        /// </summary>
        public UInt64 dRcrTimeValue;

        /// <summary>
        /// Record-by-voltage and record-by-current use the protection layout again, including the
        /// switch from float to double at version 11.
        /// </summary>
        public UInt32 dwRcrVolt;
        public Boolean boRcrVoltType;
        public Double dRcrVoltValue;

        public UInt32 dwRcrCurr;
        public Boolean boRcrCurrType;
        public Double dRcrCurrValue;

        /// <summary>
        /// Sent alone as the 4-byte ePos_CurrMode block. The constructor does not set it, so a new
        /// step starts with the field default of 0.
        /// </summary>
        public UInt32 dwStepCurrMode;
        // dwStepCurrMode=0表示电池，=1表示电阻，=2表示功率，=3表示电压
        public UInt32 dwCndLoopLayer;
        /// <summary>
        /// Filled and written as exactly four bytes by the ePos_CycLoopLayer block, so an array
        /// shorter than four would make either direction throw.
        /// </summary>
        public Byte[] btCycleStackID; /*4*/
        /// <summary>
        /// The start and end markers open the ePos_StepExcuteID block in the order init flag, init
        /// ID, ending flag, ending ID, each flag one byte and each ID a UInt32.
        /// </summary>
        public Boolean boInitStep; // 是否初始工步
        public UInt32 dwInitStepID; // 初始工步时对应工步号
        public Boolean boEndingStep;
        public UInt32 dwEndingStepID;
        /// <summary>
        /// Written and read as a fixed run of 29 UInt32 values inside ePos_StepExcuteID.
        /// DeepCloneBySelf gives the copy its own new 29-element array.
        /// </summary>
        public UInt32[] dwReserved /*29*/;

        /// <summary>
        /// Each of these three sub-structures encodes and decodes itself; this class only decides
        /// where in the record they go. stCVPrm is in the record only from version 15 on.
        /// </summary>
        public st_PulsePrm stPulsePrm /* 16 */;
        public st_DCRPrm stDCRPrm /* 0 */;
        public st_CVPrm stCVPrm /* 256 */;

        /// <summary>
        /// Sent alone as the 4-byte ePos_StopCondBit block, directly before the stop-condition list
        /// that ePos_CndExp carries.
        /// </summary>
        public UInt32 dwStopCndBitMap1; // 工步结束条件参数字段 BIT0:工步结束时间 、、、、、、、
        /// <summary>
        /// Its m_vcStopCondParam array may hold null entries. DeepCloneBySelf skips those and
        /// copies the rest through each entry's CopyClone.
        /// </summary>
        public StopCondParamS m_vcStopParamS; // 工步结束条件列表全局

        /// <summary>
        /// Encoded as the ePos_RecordSet block, which is the last block for versions below 12.
        /// DeepCloneBySelf builds a new set and copies each detail entry into it.
        /// </summary>
        public RecordDetailSetStS setRecordDetailSetStS;

        // 保护条件
        public ProfessialProtectParam mProfPrtParam;

        // 温度箱
        public stChamberParam mChamberParam;


        //老六代的温箱
        public UInt32 dwWorkTemp;     // 0=none; 1=high temp; 2=low temp
        /// <summary>
        /// dwWorkTemp and the five fields after it form the ePos_WorkTempture block, moved only
        /// from version 13 on as three pairs of a UInt32 and a double, 36 bytes in all.
        /// CopyStepPrtParam and CopyOnlyStepPrtParam copy all six.
        /// </summary>
        public double dWorkTempture;    // 工步温度
        public UInt32 dwTempKeep;     // 0=不开启温箱精度，1=开启温箱精度补偿
        public double dTemptureKeep;    // 低温箱精度
        public UInt32 dwTempBias;     // 温度状态：0=均匀，1=变化保持
        public double dTemptureBias;    // 高温箱精度

        /// <summary>
        /// The SIM file structure, the CRC, the three reserved words and the name are written and
        /// read only when btSimMode is above 0.
        /// </summary>
        public SIMFile stSIMFile;
        public UInt32 dwSIMCRC;
        public UInt32 dwSIMRes0;
        public UInt32 dwSIMRes1;
        public UInt32 dwSIMRes2;
        /// <summary>
        /// The array length, 256 from the constructor, is the number of name bytes written and
        /// read, so putting an array of another length here changes the record size.
        /// </summary>
        public Byte[] vcSimFileName;
        /// <summary>
        /// Gates the SIM payload: a value of 0 keeps the ePos_SIMFileName block at one byte.
        /// </summary>
        public Byte btSimMode;
        /// <summary>
        /// -99999 marks a value that has not been set. The constructor gives this to every
        /// protection, record and temperature value.
        /// </summary>
        public double fDefaultValue = -99999;

        /// <summary>
        /// Builds a step with step ID 0 and an undefined type. Encode refuses step ID 0, so a
        /// caller must assign dwStepID before the step can be written. Every array and sub-object
        /// is allocated here, and the decode cases rely on that because they fill them in place
        /// rather than creating new ones.
        /// </summary>
        public StepInfoT() {
            wStepLineID = 0;
            dwStepID = 0;
            btStepType = EnumStepType.stUndefined;
            btStepBgLine = 0;
            btResetStepCount = 0;
            dwCtrlDataBitmap1 = 0;
            dwCtlParam = 0;
            boCtlParamValType = false; /* 绝对量 */
            // Control values start at 0, while the protection values below start at the sentinel.
            dCtlParamValue = 0;
            dwCtlVolt = 0;
            boCtlVoltValType = false; /* 绝对量 */
            dCtlVoltValue = 0;  // 添加默认值

            boPrtVoltUpperType = false; /* 绝对量 */
            dPrtVoltUpperValue = fDefaultValue;
            dwPrtVoltUpper = 0;
            boPrtVoltLowerType = false;
            dPrtVoltLowerValue = fDefaultValue;
            dwPrtVoltLower = 0;

            boPrtCurrUpperType = false; /* 绝对量 */
            dPrtCurrUpperValue = fDefaultValue;
            dwPrtCurrUpper = 0;
            boPrtCurrLowerType = false;
            dPrtCurrLowerValue = fDefaultValue;
            dwPrtCurrLower = 0;

            boPrtCapUpperType = false;
            dPrtCapUpperValue = fDefaultValue;
            dwPrtCapUpper = 0;

            boPrtEngUpperType = false;
            dPrtEngUpperValue = fDefaultValue;
            dwPrtEngUpper = 0;

            boPrtVoltInspectType = false;
            dPrtVoltInspectValue = fDefaultValue;
            dwPrtVoltInspect = 0;

            boPrtTemptureUpperType = false;
            dPrtTemptureUpperValue = fDefaultValue;
            dwPrtTemptureUpper = 0;

            boPrtTemptureLowerType = false;
            dPrtTemptureLowerValue = fDefaultValue;
            dwPrtTemptureLower = 0;

            boPrtSingleVoltUpperType = false;
            dPrtSingleVoltUpperValue = fDefaultValue;
            dwPrtSingleVoltUpper = 0;

            boPrtSingleVoltLowerType = false;
            dPrtSingleVoltLowerValue = fDefaultValue;
            dwPrtSingleVoltLower = 0;

            boPrtOpenVoltUpperType = false;
            dPrtOpenVoltUpperValue = fDefaultValue;
            dwPrtOpenVoltUpper = 0;

            boPrtOpenVoltLowerType = false;
            dPrtOpenVoltLowerValue = fDefaultValue;
            dwPrtOpenVoltLower = 0;

            boPrtVoltDiffType = false;
            dPrtVoltDiffValue = fDefaultValue;
            dwPrtVoltDiff = 0;

            boPrtCurrDiffType = false;
            dPrtCurrDiffValue = fDefaultValue;
            dwPrtCurrDiff = 0;

            boRcrTimeType = false; /* 绝对量 */
            // The default record interval is 1000 * 10000 = 10,000,000, in the units the tester
            // uses for dRcrTimeValue.
            dRcrTimeValue = (UInt64)(1000 * 10000);
            dwRcrTime = 0;
            boRcrVoltType = false;
            dRcrVoltValue = fDefaultValue;
            dwRcrVolt = 0;
            boRcrCurrType = false;
            dRcrCurrValue = fDefaultValue;
            dwRcrCurr = 0;

            // dwCndLoopLayer is not written by any block of the encoded record; the loop-layer
            // block carries btCycleStackID instead.
            dwCndLoopLayer = 0;
            // The arrays are allocated at the sizes the wire format reads and writes: 4 cycle
            // stack bytes, 29 reserved words and a 256-byte file name.
            btCycleStackID = new Byte[4];

            boInitStep = false; // 是否初始工步
            dwInitStepID = 0; // 初始工步时对应工步号
            boEndingStep = false;
            dwEndingStepID = 0;

            dwReserved = new UInt32[29];

            // The numbers passed here match the sizes noted on the field declarations.
            stPulsePrm = new st_PulsePrm(16);
            stDCRPrm = new st_DCRPrm(0);
            stCVPrm = new st_CVPrm(256);

            dwStopCndBitMap1 = 0;
            // Decode fills these two objects in place, so they must exist before any decode runs.
            m_vcStopParamS = new StopCondParamS();
            setRecordDetailSetStS = new RecordDetailSetStS();

            mProfPrtParam = new ProfessialProtectParam();

            // mChamberParam is created and then each of its fields is zeroed, while the older
            // temperature fields just above get the sentinel.
            mChamberParam = new stChamberParam();
            dwWorkTemp = 0;
            dwTempKeep = 0;
            dwTempBias = 0;
            dWorkTempture = fDefaultValue;
            dTemptureKeep = fDefaultValue;
            dTemptureBias = fDefaultValue;
            mChamberParam.nBitMap = 0;
            mChamberParam.fTempture = 0;
            mChamberParam.fTemptureUpper = 0;
            mChamberParam.fTemptureLower = 0;
            mChamberParam.fHumidity = 0;
            mChamberParam.fHumidityUpper = 0;
            mChamberParam.fHumidityLower = 0;
            mChamberParam.nSettlingtime = 0;
            mChamberParam.nTimeOut = 0;
            // With btSimMode at 0, a new step writes the SIM block as a single zero byte.
            btSimMode = 0;
            dwSIMCRC = 0;
            dwSIMRes0 = 0;
            dwSIMRes1 = 0;
            dwSIMRes2 = 0;
            stSIMFile = new SIMFile();
            vcSimFileName = new byte[256]; // 文件名称
        }

        /// <summary>
        /// Copies an object by reflection. Value-type and string fields are copied directly, and
        /// other reference fields are cloned recursively. Null and strings are returned as they
        /// are.
        /// </summary>
        public T DeepCloneObject < T > (T obj) where T : class {

            // Strings are immutable, so returning the same instance is enough; null also passes
            // through unchanged.
            if (obj == null || obj.GetType() == typeof (string)) {

                return obj;

            }

            // Arrays take their own path because they have no parameterless constructor for the
            // reflection search below.
            Array srcArray = obj as Array;

            if (srcArray != null) {

                // Array.Clone gives a new array of the same type and bounds holding the same
                // element values; for value-type elements that is already a full copy.
                Array dstArray = (Array) srcArray.Clone();

                // Only one-dimensional arrays of reference elements are walked element by element.
                // For example, an object[] is walked and each element cloned, while an int[] or a
                // two-dimensional object array keeps just the Clone result.
                if (srcArray.Rank == 1 && !srcArray.GetType().GetElementType().IsValueType) {

                    for (int i = srcArray.GetLowerBound(0); i <= srcArray.GetUpperBound(0); i++) {
                        // GetValue returns object, so the recursion runs as
                        // DeepCloneObject<object> and the element's runtime type picks the path.
                        // Lower bounds other than 0 are honoured because the loop runs from
                        // GetLowerBound to GetUpperBound.
                        dstArray.SetValue(this.DeepCloneObject(srcArray.GetValue(i)), i);
                    }
                }

                return (T) (object) dstArray;

            }

            // Stays null if no constructor can be run, and the field copy below then works on that
            // null.
            Object target = null;

            try {

                // 反射创建对象    
                target = Activator.CreateInstance(obj.GetType());

            } catch {

                // When Activator.CreateInstance fails, every instance constructor, public or not,
                // is tried in turn with default arguments, and the first one that does not throw
                // supplies the object.
                foreach (ConstructorInfo con in obj.GetType().GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)) {

                    try {

                        ParameterInfo[] paras = con.GetParameters();

                        object[] args = new object[paras.Length];

                        for (int i = 0; i < paras.Length; i++) {

                            if (paras[i].ParameterType.IsValueType) {

                                // For a value-type parameter, Activator.CreateInstance yields the
                                // zeroed default, such as 0 for an int or false for a bool.
                                args[i] = Activator.CreateInstance(paras[i].ParameterType);

                            }

                            else {
                                args[i] = null;
                            }
                        }

                        // The constructor body runs with these defaults; any fields it sets are
                        // overwritten by the field copy that follows.
                        target = con.Invoke(args);

                        // Stops at the first constructor that succeeds; exceptions from the ones
                        // tried before it are discarded.
                        break;

                    }

                    catch {
                        // ignored
                    }                
                }
            }            

            // GetFields on the runtime type does not return private fields declared in base
            // classes. Deep handles those afterwards.
            foreach (FieldInfo field in obj.GetType().GetFields( BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)) {

                // Value-type fields come back as boxed copies, so a struct field is copied by
                // value, but any reference held inside such a struct is still shared with the
                // source.
                if  (field.FieldType.IsValueType || field.FieldType == typeof (string)) {

                    field.SetValue(target, field.GetValue(obj));

                }

                else {

                    // Every other reference field, arrays included, goes through this same method
                    // again, so nested objects are copied at any depth.
                    field.SetValue(target, this.DeepCloneObject(field.GetValue(obj)));

                }

            }

            // Deep reads from obj and writes into target, so the argument order matters.
            Deep(target, obj);

            // The cast back to T holds because target was built from obj's own runtime type.
            return (T) target;

        }

        /// <summary>
        /// Walks the base types of newObj and copies their private fields from obj. Nested
        /// references are cloned through DeepCloneObject.
        /// </summary>
        public void Deep(Object newObj, Object obj) {

            // Starts at the base of newObj's type because the fields declared by the type itself
            // were already copied by DeepCloneObject.
            Type t4 = newObj.GetType().BaseType;

            // Climbs one base type per pass and ends at object, which has no instance fields to
            // copy.
            while (t4 != typeof (object)) {

                // 设置父对象私有属性    
                foreach (FieldInfo field in t4.GetFields(BindingFlags.Instance | BindingFlags.NonPublic)) {

                    // GetFields with NonPublic on a derived type already returns inherited
                    // protected and internal fields, so only the private ones are left for this
                    // walk.
                    if  (field.IsPrivate) {

                        // Same rule as in DeepCloneObject: value types and strings are copied as
                        // they are, everything else is cloned.
                        if  (field.FieldType.IsValueType || field.FieldType == typeof (string)) {

                            field.SetValue(newObj, field.GetValue(obj));

                        }

                        else {

                            field.SetValue(newObj, this.DeepCloneObject(field.GetValue(obj)));

                        }

                    }

                }

                t4 = t4.BaseType;

            }

        }

        /// <summary>
        /// 克隆，复制工步
        /// </summary>
        /// <returns></returns>
        public StepInfoT CopyClone() {

            // This is a shallow copy. Arrays, the stop-condition list, the record settings and the
            // other sub-objects stay shared with the source.
            return (StepInfoT) this.MemberwiseClone();

        }

        /// <summary>
        /// Produces a copy in stepTDst that shares no arrays or sub-objects with this step.
        /// stepTDst is replaced, not filled in.
        /// </summary>
        public void DeepCloneBySelf(ref StepInfoT stepTDst) {

            // The memberwise copy brings over every scalar field. Each reference field below is
            // then replaced, so edits to the copy do not reach the source.
            stepTDst = (StepInfoT) this.MemberwiseClone();

            // After the memberwise copy, stepTDst.stPulsePrm still refers to this step's object;
            // passing the field by ref lets DeepClone put a separate one there.
            stPulsePrm.DeepClone(ref stepTDst.stPulsePrm);

            // The DCR parameters are copied through their own CopyClone instead of a by-ref
            // DeepClone.
            stepTDst.stDCRPrm = stDCRPrm.CopyClone();

            stCVPrm.DeepClone(ref stepTDst.stCVPrm);
            // The new container's array must be at least as long as the source's, since each
            // copied entry is stored at the same index.
            stepTDst.m_vcStopParamS = new StopCondParamS();
            for (int i = 0;
                i < this.m_vcStopParamS.m_vcStopCondParam.Length; i++)
                if (this.m_vcStopParamS.m_vcStopCondParam[i] != null) {

                    StopCondParam vcStopParamB = this.m_vcStopParamS.m_vcStopCondParam[i].CopyClone();

                    stepTDst.m_vcStopParamS.m_vcStopCondParam[i] = vcStopParamB;

                }

            // The source btCycleStackID must hold no more than 4 bytes, since the loop runs over
            // its length into a 4-byte array.
            stepTDst.btCycleStackID = new Byte[4];

            for (int i = 0;
                i < btCycleStackID.Length; i++) stepTDst.btCycleStackID[i] = btCycleStackID[i];

            // Likewise the source dwReserved must hold no more than 29 words.
            stepTDst.dwReserved = new UInt32[29];

            for (int i = 0;
                i < dwReserved.Length; i++) stepTDst.dwReserved[i] = dwReserved[i];

            // The stop-condition container is replaced with a fresh one and filled from the source
            // again. Null entries are left empty.
            StopCondParamS vcStopParam = new StopCondParamS();

            stepTDst.m_vcStopParamS = vcStopParam;

            for (int kkk = 0;
                kkk < this.m_vcStopParamS.m_vcStopCondParam.Length; kkk++)
                if (this.m_vcStopParamS.m_vcStopCondParam[kkk] != null) {

                    StopCondParam vcStopParamB = this.m_vcStopParamS.m_vcStopCondParam[kkk].CopyClone();

                    stepTDst.m_vcStopParamS.m_vcStopCondParam[kkk] = vcStopParamB;

                }

            // The new set starts from its own constructor and the loop appends copies in source
            // order, so index i in the copy matches index i in the source.
            RecordDetailSetStS setRecordDetailSetStSDst = new RecordDetailSetStS();

            stepTDst.setRecordDetailSetStS = setRecordDetailSetStSDst;

            // Each record detail is copied into a new set, so the two steps do not share list
            // entries.
            for (int i = 0;
                i < this.setRecordDetailSetStS.m_vcRecordDetailSetStS.Count(); i++) {

                RecordDetailSt vcRecordDetailStB = this.setRecordDetailSetStS.m_vcRecordDetailSetStS[i].CopyClone();

                stepTDst.setRecordDetailSetStS.m_vcRecordDetailSetStS.Add(vcRecordDetailStB);

            }

            // The SIM file structure, the protection parameters and the chamber parameters each
            // come from their own CopyClone, so none of the three stays shared.
            stepTDst.stSIMFile = this.stSIMFile.CopyClone();
            // The new name buffer is 256 bytes. The copy loop runs over the source length, so the
            // source buffer must not be longer than that.
            stepTDst.vcSimFileName = new Byte[256];

            for (int i = 0;
                i < vcSimFileName.Length; i++) stepTDst.vcSimFileName[i] = vcSimFileName[i];

            // The scalar temperature fields beside mChamberParam were already taken by the
            // memberwise copy at the top.
            stepTDst.mProfPrtParam = this.mProfPrtParam.CopyClone();
            stepTDst.mChamberParam = this.mChamberParam.CopyClone();

        }

        /// <summary>
        /// Builds the ordered list of parameter blocks for a protocol version. Both Encode and
        /// Decode walk this list, so it is the single definition of the step layout.
        /// </summary>
        private List<EnumStepTPrmPos> GetAllStepTPrmPos(EnumVerSWJ eVerSWJ) {

            // For versions below 12 the list holds 28 positions; version 12 adds one, version 13
            // two more, version 15 one and version 19 one, so a version 19 step carries 33 blocks.
            // ePos_CtrlBitmap1 is never listed.
            List<EnumStepTPrmPos> vcDecodePrmPos = new List<EnumStepTPrmPos>();

            // The first block follows directly on the control bitmap that closes the step header.
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_CtrParam);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_CndVolt);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtVoltUpper);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtVoltLower);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtCurrUpper);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtCurrLower);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtCapUpper);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtEngUpper);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtVoltInspect);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtTemptureUpper);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtTemptureLower);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtSingleVoltUpper);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtSingleVoltLower);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtOpenVoltUpper);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtOpenVoltLower);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtVoltDiff);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PrtCurrDiff);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_RcrTime);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_RcrVolt);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_RcrCurr);

            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_CurrMode);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_CycLoopLayer);
            // ePos_StepExcuteID also carries the reserved words and the second control parameter,
            // which makes it the largest fixed-size block in the list.
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_StepExcuteID);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_PulsePrm);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_DCRPrm);

            // The stop bitmap is placed before the condition list it goes with.
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_StopCondBit);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_CndExp);
            vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_RecordSet);

            // Blocks that later versions add are appended at the end, so the layout for older
            // versions stays a prefix of the newer ones.
            if (eVerSWJ >= EnumVerSWJ.stLogic_v12) {
                // V12
                vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_ProfPrtParam);
            }
            // Version 13 adds the chamber temperature block and then the simulation file block, in
            // that order.
            if (eVerSWJ >= EnumVerSWJ.stLogic_v13) {
                // V13
                vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_WorkTempture);
                vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_SIMFileName);
            }

            // These comparisons rely on the EnumVerSWJ values rising with each protocol version.
            if (eVerSWJ >= EnumVerSWJ.stLogic_v15)
            {
                // The CV parameters come after the SIM file block, not next to the pulse and DCR
                // blocks.
                vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_CVPrm);
            }
            if (eVerSWJ >= EnumVerSWJ.stLogic_v19)
            {
                // The chamber block is the last one for version 19 and later.
                vcDecodePrmPos.Add(EnumStepTPrmPos.ePos_ChamberParam);
            }
            return vcDecodePrmPos;
        }

        /// <summary>
        /// Reads one parameter block into this step. It returns false for an unknown position, for
        /// ePos_CtrlBitmap1, and when a sub-structure fails to decode.
        /// </summary>
        private bool DecodeStepTPrm(EnumStepTPrmPos eStepPrmPos, BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError) {

            // Each case reads a fixed set of fields in a fixed order into this step's own fields
            // or sub-objects. The position list decides which case runs; nothing in the stream
            // itself says which block comes next.
            switch (eStepPrmPos) {

            // The control bitmap is read in the step header by Decode, never as a block, so
            // reaching this case is a logic error.
            case EnumStepTPrmPos.ePos_CtrlBitmap1:
                {

                    strError = "逻辑错误";
                    return false;

                }

            // For version 11 and later this block is 4 + 1 + 8 = 13 bytes; for older versions it
            // is 4 + 1 + 4 = 9, and the float from ReadSingle is widened into the double field.
            case EnumStepTPrmPos.ePos_CtrParam:
                {

                    dwCtlParam = binStream.ReadUInt32();
                    // ReadBoolean takes one byte and treats any non-zero byte as true.
                    boCtlParamValType = binStream.ReadBoolean();

                    // From version 11 on, each value is an 8-byte double. Older streams carry a
                    // 4-byte float that is widened on read.
                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dCtlParamValue = binStream.ReadDouble();
                    }

                    else {

                        dCtlParamValue = binStream.ReadSingle();
                    }

                }
                break;

            case EnumStepTPrmPos.ePos_CndVolt:
                {

                    dwCtlVolt = binStream.ReadUInt32();
                    boCtlVoltValType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dCtlVoltValue = binStream.ReadDouble();
                    }

                    else {

                        dCtlVoltValue = binStream.ReadSingle();
                    }

                }
                break;

            // The protection blocks from here to ePos_PrtCurrDiff repeat the same 13-or-9-byte
            // pattern and differ only in the fields they fill.
            case EnumStepTPrmPos.ePos_PrtVoltUpper:
                {

                    dwPrtVoltUpper = binStream.ReadUInt32();
                    boPrtVoltUpperType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtVoltUpperValue = binStream.ReadDouble();

                    }

                    else {
                        dPrtVoltUpperValue = binStream.ReadSingle();
                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtVoltLower:
                {

                    dwPrtVoltLower = binStream.ReadUInt32();
                    boPrtVoltLowerType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtVoltLowerValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtVoltLowerValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtCurrUpper:
                {

                    dwPrtCurrUpper = binStream.ReadUInt32();
                    boPrtCurrUpperType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtCurrUpperValue = binStream.ReadDouble();
                    }

                    else {

                        dPrtCurrUpperValue = binStream.ReadSingle();
                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtCurrLower:
                {

                    dwPrtCurrLower = binStream.ReadUInt32();
                    boPrtCurrLowerType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtCurrLowerValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtCurrLowerValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtCapUpper:
                {

                    dwPrtCapUpper = binStream.ReadUInt32();
                    boPrtCapUpperType = binStream.ReadBoolean();
                    // The capacity and energy limits are always read as doubles, whatever the
                    // version.
                    dPrtCapUpperValue = binStream.ReadDouble();

                }
                break;

            case EnumStepTPrmPos.ePos_PrtEngUpper:
                {

                    dwPrtEngUpper = binStream.ReadUInt32();
                    boPrtEngUpperType = binStream.ReadBoolean();
                    dPrtEngUpperValue = binStream.ReadDouble();

                }
                break;

            case EnumStepTPrmPos.ePos_PrtVoltInspect:
                {

                    dwPrtVoltInspect = binStream.ReadUInt32();
                    boPrtVoltInspectType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtVoltInspectValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtVoltInspectValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtTemptureUpper:
                {
                    dwPrtTemptureUpper = binStream.ReadUInt32();
                    boPrtTemptureUpperType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtTemptureUpperValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtTemptureUpperValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtTemptureLower:
                {

                    dwPrtTemptureLower = binStream.ReadUInt32();
                    boPrtTemptureLowerType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtTemptureLowerValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtTemptureLowerValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtSingleVoltUpper:
                {

                    dwPrtSingleVoltUpper = binStream.ReadUInt32();
                    boPrtSingleVoltUpperType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtSingleVoltUpperValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtSingleVoltUpperValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtSingleVoltLower:
                {

                    dwPrtSingleVoltLower = binStream.ReadUInt32();
                    boPrtSingleVoltLowerType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtSingleVoltLowerValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtSingleVoltLowerValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtOpenVoltUpper:
                {

                    dwPrtOpenVoltUpper = binStream.ReadUInt32();
                    boPrtOpenVoltUpperType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtOpenVoltUpperValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtOpenVoltUpperValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtOpenVoltLower:
                {

                    dwPrtOpenVoltLower = binStream.ReadUInt32();
                    boPrtOpenVoltLowerType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtOpenVoltLowerValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtOpenVoltLowerValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtVoltDiff:
                {

                    dwPrtVoltDiff = binStream.ReadUInt32();
                    boPrtVoltDiffType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtVoltDiffValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtVoltDiffValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_PrtCurrDiff:
                {

                    dwPrtCurrDiff = binStream.ReadUInt32();
                    boPrtCurrDiffType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dPrtCurrDiffValue = binStream.ReadDouble();

                    }

                    else {

                        dPrtCurrDiffValue = binStream.ReadSingle();

                    }

                }
                break;

            // This block is 13 bytes in every version: UInt32, flag byte and an 8-byte integer.
            case EnumStepTPrmPos.ePos_RcrTime:
                {

                    dwRcrTime = binStream.ReadUInt32();
                    boRcrTimeType = binStream.ReadBoolean();
                    // The record interval is an unsigned 64-bit integer, not a floating-point
                    // value.
                    dRcrTimeValue = binStream.ReadUInt64();

                }
                break;

            // Record by voltage goes back to the version-dependent value width.
            case EnumStepTPrmPos.ePos_RcrVolt:
                {

                    dwRcrVolt = binStream.ReadUInt32();
                    boRcrVoltType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dRcrVoltValue = binStream.ReadDouble();

                    }

                    else {

                        dRcrVoltValue = binStream.ReadSingle();

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_RcrCurr:
                {

                    dwRcrCurr = binStream.ReadUInt32();
                    boRcrCurrType = binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dRcrCurrValue = binStream.ReadDouble();

                    }
                    else {

                        dRcrCurrValue = binStream.ReadSingle();

                    }

                }
                break;

            // A single UInt32 with no flag and no value part.
            case EnumStepTPrmPos.ePos_CurrMode:
                {

                    dwStepCurrMode = binStream.ReadUInt32();

                }
                break;

            case EnumStepTPrmPos.ePos_CycLoopLayer:
                {

                    // Exactly 4 bytes are read, which matches the 4-element btCycleStackID array
                    // built in the constructor.
                    for (int i = 0;
                        i < 4; i++) btCycleStackID[i] = binStream.ReadByte();

                }
                break;

            // Worked size for version 11 and later: 1 + 4 + 1 + 4 = 10, then 29 × 4 = 116, then 4
            // + 1 + 3 + 8 = 16, giving 142 bytes; before version 11 the last value is 4 bytes,
            // giving 138.
            case EnumStepTPrmPos.ePos_StepExcuteID:
                {

                    boInitStep = binStream.ReadBoolean();
                    dwInitStepID = binStream.ReadUInt32();

                    boEndingStep = binStream.ReadBoolean();
                    dwEndingStepID = binStream.ReadUInt32();

                    // All 29 reserved words are read in order. This count must equal the length of
                    // dwReserved and the count written by Encode.
                    for (int i = 0;
                        i < 29; i++) dwReserved[i] = binStream.ReadUInt32();

                    // The second control parameter sits after the reserved words inside this same
                    // block.
                    dwCtlParam1 = binStream.ReadUInt32();
                    boCtlParam1ValType = binStream.ReadBoolean();
                    // Three bytes follow the type flag and are skipped. Encode writes three zero
                    // bytes in this place.
                    binStream.ReadBoolean();
                    binStream.ReadBoolean();
                    binStream.ReadBoolean();

                    if (eVerSWJ >= EnumVerSWJ.stLogic_v11) {

                        dCtlParam1Value = binStream.ReadDouble();

                    } else {

                        dCtlParam1Value = binStream.ReadSingle();

                    }                    

                }
                break;

            // stPulsePrm.Decode reports only true or false, so this case supplies the message
            // itself.
            case EnumStepTPrmPos.ePos_PulsePrm:
                {

                    if  (!stPulsePrm.Decode(binStream)) {
                        strError = "解包失败";
                        return false;
                    }

                }
                break;

            case EnumStepTPrmPos.ePos_DCRPrm:
                {

                    // 129 is passed through to stDCRPrm unchanged, and Encode passes the same
                    // value.
                    if  (!stDCRPrm.Decode(129, binStream, ref strError)) {
                        // Any text stDCRPrm.Decode placed in strError is replaced by this general
                        // message; the CV and chamber cases below do the same.
                        strError = "解包失败";
                        return false;
                    }

                }
                break;

            case EnumStepTPrmPos.ePos_CVPrm:
                {

                    // The version checks here repeat the ones in GetAllStepTPrmPos, so these
                    // blocks are only read when the list includes them.
                    if  (eVerSWJ >= EnumVerSWJ.stLogic_v15) {

                        if  (!stCVPrm.Decode(binStream, eVerSWJ, ref strError)) {
                            strError = "解包失败";
                            return false;
                        }
                    }
                }
                break;
            // Read after the CV block, at the very end of the list for version 19 and later.
            case EnumStepTPrmPos.ePos_ChamberParam:
                {
                    if (eVerSWJ >= EnumVerSWJ.stLogic_v19)
                    {

                        if (!mChamberParam.Decode(binStream, ref strError))
                        {
                            strError = "解包失败";
                            return false;
                        }
                    }
                    break;
                }

            // Size: one byte when btSimMode is 0; otherwise one byte, then whatever stSIMFile
            // reads, then 4 × 4 = 16 bytes of CRC and reserved words, then 256 name bytes.
            case EnumStepTPrmPos.ePos_SIMFileName: {

                    if  (eVerSWJ >= EnumVerSWJ.stLogic_v13) {
                        // A mode of 0 means only this one byte is present. Any other value is
                        // followed by the SIM file structure, a CRC, three reserved words and a
                        // 256-byte name.
                        btSimMode = binStream.ReadByte();
                        if (btSimMode > 0) {
                        // The result of stSIMFile.Decode is not checked, so the following reads
                        // start wherever that call stopped.
                        stSIMFile.Decode(binStream, ref strError);
                        dwSIMCRC = binStream.ReadUInt32();
                        dwSIMRes0 = binStream.ReadUInt32();
                        dwSIMRes1 = binStream.ReadUInt32();
                        dwSIMRes2 = binStream.ReadUInt32();

                        // The name length comes from vcSimFileName, which is 256 bytes from the
                        // constructor. Encode writes the same count, so the array length is part
                        // of the format.
                        binStream.ReadBytes(vcSimFileName.Length).CopyTo(vcSimFileName, 0);
                    }


                    }

                }
                break;

            case EnumStepTPrmPos.ePos_StopCondBit: {

                    dwStopCndBitMap1 = binStream.ReadUInt32();

                }
                break;

            case EnumStepTPrmPos.ePos_CndExp: {

                    // A non-positive byte count from the stop-condition list is treated as
                    // failure.
                    if  (m_vcStopParamS.Decode(binStream, eVerSWJ, ref strError) <= 0) {

                        strError = "打包错误";
                        return false;

                    }

                }
                break;

            case EnumStepTPrmPos.ePos_RecordSet: {

                    // The record set's Decode also returns a count, and 0 or less is failure.
                    if  (setRecordDetailSetStS.Decode(binStream, ref strError) <= 0) {

                        strError = "解包错误";
                        return false;

                    }

                }
                break;

            // Before version 12 this case reads nothing, and with the list as built it is not
            // reached for those versions.
            case EnumStepTPrmPos.ePos_ProfPrtParam: {

                    if  (eVerSWJ >= EnumVerSWJ.stLogic_v12) {

                        if  (mProfPrtParam.Decode(binStream, ref strError) <= 0) {
                            strError = "解包错误";
                            return false;
                        }
                    }
                }
                break;

            // The block is 3 × (4 + 8) = 36 bytes.
            case EnumStepTPrmPos.ePos_WorkTempture: {

                    // The block holds six values in the order type, temperature, keep flag, keep
                    // value, bias flag, bias value. Encode must keep the same order.
                    if  (eVerSWJ >= EnumVerSWJ.stLogic_v13) {

                        dwWorkTemp = binStream.ReadUInt32();
                        dWorkTempture = binStream.ReadDouble();
                        dwTempKeep = binStream.ReadUInt32();
                        dTemptureKeep = binStream.ReadDouble();
                        dwTempBias = binStream.ReadUInt32();
                        dTemptureBias = binStream.ReadDouble();
                    }
                    break;
                }

            // An unknown block position returns false without setting strError.
            default: {

                    return false;

                }

            }

            // Reaching here means the block was read and the stream sits at the start of the next
            // block.
            return true;

        }

        /// <summary>
        /// Writes one parameter block. It returns false on failure, with strError set, except for
        /// unknown positions, which write nothing and return true.
        /// </summary>
        public bool EncodeStepTPrm(EnumStepTPrmPos eStepPrmPos, BinaryWriter binStream, EnumVerSWJ eVerSWJ, ref string strError) {

            bool boEncRst = true;

            // Each case writes the same fields in the same order as the matching case in
            // DecodeStepTPrm; changing one side without the other shifts every later block.
            switch (eStepPrmPos) {

            // ePos_CtrlBitmap1 is refused here as well, because the header already carries the
            // bitmap.
            case EnumStepTPrmPos.ePos_CtrlBitmap1: {

                    strError = "逻辑错误";
                    boEncRst = false;
                }
                break;

            case EnumStepTPrmPos.ePos_CtrParam: {

                    binStream.Write(dwCtlParam);
                    binStream.Write(boCtlParamValType);
                    // Values are written as doubles, which is the layout Decode expects for
                    // version 11 and later.
                    binStream.Write((double) dCtlParamValue);

                }
                break;

            case EnumStepTPrmPos.ePos_CndVolt: {

                    binStream.Write(dwCtlVolt); // dwCtlVolt
                    binStream.Write(boCtlVoltValType); // boCtlVoltValType
                    binStream.Write((double) dCtlVoltValue); // dCtlVoltValue

                }
                break;

            // Each protection block is written as 13 bytes: UInt32, flag byte, 8-byte double.
            case EnumStepTPrmPos.ePos_PrtVoltUpper: {

                    binStream.Write(dwPrtVoltUpper);
                    binStream.Write(boPrtVoltUpperType);
                    binStream.Write((double) dPrtVoltUpperValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtVoltLower: {

                    binStream.Write(dwPrtVoltLower);
                    binStream.Write(boPrtVoltLowerType);
                    binStream.Write((double) dPrtVoltLowerValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtCurrUpper: {

                    binStream.Write(dwPrtCurrUpper);
                    binStream.Write(boPrtCurrUpperType);
                    binStream.Write((double) dPrtCurrUpperValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtCurrLower: {

                    binStream.Write(dwPrtCurrLower);
                    binStream.Write(boPrtCurrLowerType);
                    binStream.Write((double) dPrtCurrLowerValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtCapUpper: {

                    binStream.Write(dwPrtCapUpper);
                    binStream.Write(boPrtCapUpperType);
                    binStream.Write((double) dPrtCapUpperValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtEngUpper: {

                    binStream.Write(dwPrtEngUpper);
                    binStream.Write(boPrtEngUpperType);
                    binStream.Write((double) dPrtEngUpperValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtVoltInspect: {

                    binStream.Write(dwPrtVoltInspect);
                    binStream.Write(boPrtVoltInspectType);
                    binStream.Write((double) dPrtVoltInspectValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtTemptureUpper: {

                    binStream.Write(dwPrtTemptureUpper);
                    binStream.Write(boPrtTemptureUpperType);
                    binStream.Write((double) dPrtTemptureUpperValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtTemptureLower: {

                    binStream.Write(dwPrtTemptureLower);
                    binStream.Write(boPrtTemptureLowerType);
                    binStream.Write((double) dPrtTemptureLowerValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtSingleVoltUpper: {

                    binStream.Write(dwPrtSingleVoltUpper);
                    binStream.Write(boPrtSingleVoltUpperType);
                    binStream.Write((double) dPrtSingleVoltUpperValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtSingleVoltLower: {

                    binStream.Write(dwPrtSingleVoltLower);
                    binStream.Write(boPrtSingleVoltLowerType);
                    binStream.Write((double) dPrtSingleVoltLowerValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtOpenVoltUpper: {

                    binStream.Write(dwPrtOpenVoltUpper);
                    binStream.Write(boPrtOpenVoltUpperType);
                    binStream.Write((double) dPrtOpenVoltUpperValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtOpenVoltLower: {

                    binStream.Write(dwPrtOpenVoltLower);
                    binStream.Write(boPrtOpenVoltLowerType);
                    binStream.Write((double) dPrtOpenVoltLowerValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtVoltDiff: {

                    binStream.Write(dwPrtVoltDiff);
                    binStream.Write(boPrtVoltDiffType);
                    binStream.Write((double) dPrtVoltDiffValue);

                }
                break;

            case EnumStepTPrmPos.ePos_PrtCurrDiff: {

                    binStream.Write(dwPrtCurrDiff);
                    binStream.Write(boPrtCurrDiffType);
                    binStream.Write((double) dPrtCurrDiffValue);

                }
                break;

            case EnumStepTPrmPos.ePos_RcrTime: {

                    binStream.Write(dwRcrTime);
                    binStream.Write(boRcrTimeType);
                    // The interval is written as UInt64 to match the read in Decode.
                    binStream.Write(dRcrTimeValue);

                }
                break;

            case EnumStepTPrmPos.ePos_RcrVolt: {

                    binStream.Write(dwRcrVolt);
                    binStream.Write(boRcrVoltType);
                    binStream.Write((double) dRcrVoltValue);

                }
                break;

            case EnumStepTPrmPos.ePos_RcrCurr: {

                    binStream.Write(dwRcrCurr);
                    binStream.Write(boRcrCurrType);
                    binStream.Write((double) dRcrCurrValue);

                }
                break;

            case EnumStepTPrmPos.ePos_CurrMode: {

                    binStream.Write(dwStepCurrMode);

                }
                break;

            // btCycleStackID must hold at least four bytes; exactly four are written.
            case EnumStepTPrmPos.ePos_CycLoopLayer: {

                    for (int i = 0;
                        i < 4; i++) binStream.Write(btCycleStackID[i]);

                }
                break;

            // The order mirrors the read in DecodeStepTPrm: init flag and ID, ending flag and ID,
            // reserved words, second control parameter, its flag, three pad bytes, then its value.
            case EnumStepTPrmPos.ePos_StepExcuteID: {

                    binStream.Write(boInitStep); // boInitStep
                    binStream.Write(dwInitStepID); // dwInitStepID

                    binStream.Write(boEndingStep); // boEndingStep
                    binStream.Write(dwEndingStepID); // dwEndingStepID

                    // The loop count is fixed at 29, so dwReserved must hold at least 29 elements.
                    for (int i = 0;
                        i < 29; i++) binStream.Write(dwReserved[i]); // dwReserved[29]

                    binStream.Write(dwCtlParam1);
                    binStream.Write(boCtlParam1ValType);
                    // Three zero bytes stand in for the three bytes Decode skips.
                    binStream.Write((byte) 0);
                    binStream.Write((byte) 0);
                    binStream.Write((byte) 0);

                    binStream.Write((double) dCtlParam1Value);

                }
                break;

            case EnumStepTPrmPos.ePos_PulsePrm: {

                    if  (!stPulsePrm.Encode(binStream)) {
                        strError = "打包失败";
                        boEncRst = false;
                    }

                }
                break;

            // The result of stDCRPrm.Encode becomes the case result directly; on failure its
            // message is replaced by the general one.
            case EnumStepTPrmPos.ePos_DCRPrm: {

                    boEncRst = stDCRPrm.Encode(129, binStream, ref strError);

                    if  (!boEncRst) {
                        strError = "打包失败";
                        boEncRst = false;
                    }

                }
                break;

            // Only from version 15 on; for older versions this case writes nothing and keeps
            // success.
            case EnumStepTPrmPos.ePos_CVPrm: {

                    if  (eVerSWJ >= EnumVerSWJ.stLogic_v15) {

                        if  (!stCVPrm.Encode(binStream, ref strError)) {
                            strError = "打包失败";
                            boEncRst = false;
                        }
                    }

                }
                break;
            case EnumStepTPrmPos.ePos_ChamberParam:
                {
                    if (eVerSWJ>= EnumVerSWJ.stLogic_v19)
                    {

                        if (!mChamberParam.Encode(binStream, ref strError))
                        {
                            strError = "打包失败";
                            boEncRst = false;
                        }
                    }
                }
                break;
            case EnumStepTPrmPos.ePos_SIMFileName: {

                    long start = binStream.BaseStream.Position;
                    // The mode byte is always written. The SIM payload is written only when the
                    // mode is non-zero, which mirrors Decode.
                    binStream.Write(btSimMode);
                    if (btSimMode > 0) {
                    stSIMFile.Encode(binStream, ref strError);
                    binStream.Write(dwSIMCRC);
                    binStream.Write(dwSIMRes0);
                    binStream.Write(dwSIMRes1);
                    binStream.Write(dwSIMRes2);

                    // Writes the whole name buffer, 256 bytes for an array from the constructor,
                    // trailing zero bytes included.
                    binStream.Write(vcSimFileName, 0, vcSimFileName.Length);
                    }

                    long stop = binStream.BaseStream.Position;

                }
                break;

            case EnumStepTPrmPos.ePos_StopCondBit: {

                    binStream.Write(dwStopCndBitMap1);
                }
                break;

            case EnumStepTPrmPos.ePos_CndExp: {

                    long start = binStream.BaseStream.Position;

                    // The stop-condition encoder reports the bytes it wrote, and a count of 0 or
                    // less counts as failure.
                    if  (m_vcStopParamS.Encode(binStream, eVerSWJ, ref strError) <= 0) {

                        strError = "打包错误";
                        boEncRst = false;

                    }

                    long stop = binStream.BaseStream.Position;

                }
                break;

            case EnumStepTPrmPos.ePos_RecordSet: {

                    long start = binStream.BaseStream.Position;

                    // The record set reports a byte count like the stop-condition list, and 0 or
                    // less is failure.
                    if  (setRecordDetailSetStS.Encode(binStream, ref strError) <= 0) {

                        strError = "打包错误";
                        boEncRst = false;

                    }

                    long stop = binStream.BaseStream.Position;

                }
                break;

            case EnumStepTPrmPos.ePos_ProfPrtParam: {

                    long start = binStream.BaseStream.Position;

                    if  (eVerSWJ >= EnumVerSWJ.stLogic_v12) {

                        // Unlike the other failing blocks, this one returns false at once instead
                        // of going on to the position bookkeeping below.
                        if  (mProfPrtParam.Encode(binStream, ref strError) <= 0) {
                            strError = "打包错误";
                            return false;
                        }
                    }

                    long stop = binStream.BaseStream.Position;

                }
                break;

            // From version 13 on the six temperature values go out as UInt32 and double pairs, 36
            // bytes, in the order Decode reads them.
            case EnumStepTPrmPos.ePos_WorkTempture: {

                    long start = binStream.BaseStream.Position;

                    if  (eVerSWJ >= EnumVerSWJ.stLogic_v13) {

                        binStream.Write((UInt32) dwWorkTemp);
                        binStream.Write((double) dWorkTempture);
                        binStream.Write((UInt32) dwTempKeep);
                        binStream.Write((double) dTemptureKeep);
                        binStream.Write((UInt32) dwTempBias);
                        binStream.Write((double) dTemptureBias);
                    }

                    long stop = binStream.BaseStream.Position;

                }
                break;

            }

            // A false result makes Encode stop and return 0 for the whole step.
            return boEncRst;

        }

        /// <summary>
        /// Writes one step as a length-prefixed record and returns the record length in bytes, or 0
        /// when the step cannot be sent. The first UInt32 is a placeholder, so the returned count
        /// includes those 4 bytes.
        /// </summary>
        public Int32 Encode(BinaryWriter binStream, EnumVerSWJ eVerSWJ, ref string strError) {

            long start = binStream.BaseStream.Position;
            // The real length is only known after every block is written. This slot is patched at
            // the end, so its position (start) must be captured before anything else is written.
            binStream.Write((UInt32) 0);//信息长度：这里放置占位信息，在计算完信息长度后再重新写入实际长度

            // The header is 4 + 4 + 4 + 1 + 1 + 4 = 18 bytes: length, line ID, step ID, type,
            // reset byte and control bitmap.
            binStream.Write(wStepLineID);
            binStream.Write(dwStepID);

            // A step number of 0 is rejected with strError set and a return of 0. By this point
            // the header bytes have already gone to the stream.
            if  (dwStepID == 0) {
                strError = "0 为无效工步号";
                return 0;
            }

            // The enum is narrowed to one byte; Decode widens it back with a plain cast.
            binStream.Write((byte) btStepType);

            // Condition steps stay inside the client. Encode returns 0 for them, and Decode
            // asserts and returns 0 when it reads one.
            if  (btStepType == EnumStepType.stCondition) {

                strError = "条件工步或和记录条件工步只在客户端内部使用, 不应通过打包解包进行传输";
                return 0;

            }

            binStream.Write(btResetStepCount);
            binStream.Write(dwCtrlDataBitmap1);

            // The block order comes from GetAllStepTPrmPos for the same version that Decode uses.
            // Reordering that list changes the wire layout for both directions at once.
            var vcEncodePrmPos = GetAllStepTPrmPos(eVerSWJ);

            for (int i = 0;
                i < vcEncodePrmPos.Count; i++) {

                long posStart = binStream.BaseStream.Position;
                // A failing block sets strError, and the step is then reported as not sendable.
                if (!EncodeStepTPrm(vcEncodePrmPos[i], binStream, eVerSWJ, ref strError)) {
                    // The length slot still holds 0 at this point, because the patch at the end is
                    // never reached.
                    return 0;
                }

                long posEnd = binStream.BaseStream.Position;

            }

            // V10版本保留
            binStream.Write((UInt32) 0); // stepT.dwBitMap2

            //end:将新包写入数据区
            long stopLoc = binStream.BaseStream.Position;
            // The length runs from the placeholder to the trailing reserved word. For example, a
            // record that starts at offset 100 and ends at 612 stores 512.
            long bytesLen = stopLoc - start;
            //存入包长度
            binStream.Seek((int) start, SeekOrigin.Begin);
            // Seek takes an int offset, so start and stopLoc must fit in Int32 for the patch to
            // land in the right place.
            binStream.Write((UInt32) bytesLen);
            //恢复流指针到末尾
            binStream.Seek((int) stopLoc, SeekOrigin.Begin);
            // The stream is left at the end of the record, so the next step can be written
            // straight after it.
            return (Int32) bytesLen;

        }

        /// <summary>
        /// Reads one step written by Encode for the same protocol version. It returns the bytes
        /// consumed, counted from the length field, or 0 for step number 0, a condition step or a
        /// block that fails to decode.
        /// </summary>
        public Int32 Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError) {

            // Taken before the length field, so the returned count covers the whole record.
            long iCurrPos = binStream.BaseStream.Position;
            // The stored record length is read only to skip it. Parsing relies on the version's
            // block list, not on this length.
            binStream.ReadUInt32();
            // Line ID and step ID are read as Int32, matching the Int32 fields Encode writes.
            wStepLineID = binStream.ReadInt32();
            dwStepID = binStream.ReadInt32();

            if  (dwStepID == 0) {

                // Trace.Assert with false reports the message through the trace listeners; the
                // method then returns 0 with the stream left just after the step ID.
                Trace.Assert(false, "0 为无效工步号");
                return 0;

            }

            // The byte is cast to the enum without a range check.
            btStepType = (EnumStepType) binStream.ReadByte();

            if  (btStepType == EnumStepType.stCondition) {

                Trace.Assert(false, "条件工步或和记录条件工步只在客户端内部使用, 不应通过打包解包进行传输");
                return 0;

            }

            btResetStepCount = binStream.ReadByte();
            // The control bitmap closes the header; the version's block list follows it.
            dwCtrlDataBitmap1 = binStream.ReadUInt32();

            // The decode order must match the encode order block for block. A version mismatch
            // shifts every later field.
            var vcDecodePrmPos = GetAllStepTPrmPos(eVerSWJ);

            for (int i = 0;
                i < vcDecodePrmPos.Count; i++) {

                EnumStepTPrmPos prmPos = vcDecodePrmPos[i];

                // A failed block stops decoding, since later fields would be misaligned.
                if (!DecodeStepTPrm(prmPos, binStream, eVerSWJ, ref strError)) {
                    // The stream position is not restored, so it stays wherever the failed block
                    // stopped.
                    return 0;
                }

            }

            //stepT.dwBitMap2
            // V10版本保留
            binStream.ReadUInt32();

            // The returned size includes the 4-byte length field, which matches the value Encode
            // returns.
            long iNextPos = binStream.BaseStream.Position;
            // For a record Encode wrote with the same version, this equals the length stored in
            // its first four bytes, for example 512 when the record spans offsets 100 to 612.
            return (Int32) (iNextPos - iCurrPos);

        }

        /// <summary>
        /// Tests one bit of the control bitmap. Indexes outside 0..31 return false. For example,
        /// index 3 tests the mask 8.
        /// </summary>
        public bool IsEnableCtrlPrmBit(Int32 nIndex) {

            // The range check keeps Pow(2, nIndex) within what a uint can hold.
            if  (nIndex < 0 || nIndex > 31) {
                return false;
            }

            // Example: with the bitmap 0x0A, binary 1010, index 1 gives mask 2 and 1010 AND 0010
            // equals 2, so true; index 2 gives mask 4, the AND is 0, so false. The uint result is
            // widened to double before it is compared with the Pow result.
            Boolean boEnable = false;
            UInt32 dwCtrDataTmp = dwCtrlDataBitmap1;
            // Pow returns a double, and the cast to uint gives the mask. The value is exact for
            // every index from 0 to 31.
            if ((dwCtrlDataBitmap1 & (uint) System.Math.Pow(2, nIndex)) == System.Math.Pow(2, nIndex)) {

                boEnable = true;

            } else {

                boEnable = false;

            }
            dwCtrlDataBitmap1 = dwCtrDataTmp;
            return boEnable;

        }

        /// <summary>
        /// Sets or clears one control bit. Indexes outside 0..31 are ignored.
        /// </summary>
        public void SetCtrlPrmBit(Int32 nIndex, Boolean bFlag) {

            if  (nIndex < 0 || nIndex > 31) {

                return;

            }

            if  (bFlag) {
                // Example: from 0, SetCtrlPrmBit(5, true) gives 0x20, which is 32. The shift is
                // done on a uint, so index 31 sets the top bit without overflow.
                dwCtrlDataBitmap1 |= (uint) 0x01 << nIndex;
            } else {
                // Clearing ANDs with the inverted mask; for index 5 that is 0xFFFFFFDF, so every
                // other bit stays as it was.
                dwCtrlDataBitmap1 &= ~ ((uint) 0x01 << nIndex);
            }

        }

        /// <summary>
        /// Resets all 32 control bits to 0; no other field of the step is touched.
        /// </summary>
        public void ClearCtrlPrmBit() {
            dwCtrlDataBitmap1 = 0;
        }

        /// <summary>
        /// Tests one bit of the stop-condition bitmap. Indexes above 32 and below 0 return false.
        /// </summary>
        public bool IsEnableStopCondPrmBit(Int32 nIndex) {

            if  (nIndex < 0 || nIndex > 32) {
                return false;
            }

            Boolean boEnable = false;
            UInt32 dwCtrDataTmp = dwStopCndBitMap1;
            // The same Pow-based test as IsEnableCtrlPrmBit, applied to the stop-condition bitmap.
            if ((dwStopCndBitMap1 & (uint) System.Math.Pow(2, nIndex)) == System.Math.Pow(2, nIndex)) {

                boEnable = true;

            } else {

                boEnable = false;

            }
            dwStopCndBitMap1 = dwCtrDataTmp;
            return boEnable;

        }

        /// <summary>
        /// Sets or clears one stop-condition bit. Indexes above 31 and below 0 are ignored.
        /// </summary>
        public void SetStopCondPrmBit(Int32 nIndex, Boolean bFlag) {
            // The upper bound of 31 keeps the uint shift within the 32 bits of the field.
            if (nIndex < 0 || nIndex > 31) {

                return;

            }

            if  (bFlag) {
                // For example, SetStopCondPrmBit(0, true) on an empty bitmap gives 1, and a later
                // SetStopCondPrmBit(0, false) gives 0 again.
                dwStopCndBitMap1 |= (uint) 0x01 << nIndex;
            } else {
                dwStopCndBitMap1 &= ~ ((uint) 0x01 << nIndex);
            }

        }

        /// <summary>
        /// Picks the default comparison for an end condition from the step type and the unit.
        /// Voltage ends use &gt;= for charge-like steps and &lt;= for discharge steps, and time and
        /// temperature always use &gt;=.
        /// </summary>
        public EnumCndStep_Operator GetEndCondOperator(EnumStepType btStepType, EnumUnitType eUnitType) {

            // A step type that a unit's switch does not list keeps CMP_Invld.
            EnumCndStep_Operator eOpr = EnumCndStep_Operator.CMP_Invld;
            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            if  (EnumUnitType.eUnit_Volt == eUnitType) {

                // The step type comes from the parameter, not from this step's field. A type
                // listed in none of the cases keeps CMP_Invld, so GetEndCondOperator(stUndefined,
                // eUnit_Volt) returns CMP_Invld.
                switch (btStepType) {

                case EnumStepType.stChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stRest:
                case EnumStepType.stCycle:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stChgPower:
                case EnumStepType.stChgRes:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stPCCCV:
                case EnumStepType.stChgPowerVolt:
                    eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    break;

                // GetEndCondOperator(stDChgCurr, eUnit_Volt) lands here and returns
                // CMP_LESS_EQUEL.
                case EnumStepType.stDChgCurr:
                case EnumStepType.stDChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stDChgPowerVolt:
                    eOpr = EnumCndStep_Operator.CMP_LESS_EQUEL;
                    break;

                // stConstom gets <= for a voltage end, though it gets >= for current, rate,
                // capacity, energy and SOC ends.
                case EnumStepType.stConstom:
                    eOpr = EnumCndStep_Operator.CMP_LESS_EQUEL;
                    break;
                }
            }


            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            else if  (EnumUnitType.eUnit_Curr == eUnitType) {

                switch (btStepType) {

                // For a current end, steps that hold voltage, power or resistance wait for the
                // current to fall, so they use <=.
                case EnumStepType.stChgVolt:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    eOpr = EnumCndStep_Operator.CMP_LESS_EQUEL;
                    break;

                // Constant-current charge and discharge steps compare current with >=; for example
                // GetEndCondOperator(stDChgCurr, eUnit_Curr) returns CMP_LARGE_EQUEL, the opposite
                // of its voltage end.
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stRest:
                case EnumStepType.stCycle:
                case EnumStepType.stDChgPower:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stPCCCV:
                case EnumStepType.stConstom:
                    eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    break;
                }
            }

            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            else if  (EnumUnitType.eUnit_RateStatic == eUnitType || EnumUnitType.eUnit_RateDynamic == eUnitType) {

                // Static and dynamic rate units share one table, which matches the current table
                // except that stPulse and stSim move to >=.
                switch (btStepType) {

                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stRest:
                case EnumStepType.stCycle:
                case EnumStepType.stDChgPower:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stPCCCV:
                case EnumStepType.stConstom:
                    eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    break;

                case EnumStepType.stChgVolt:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    eOpr = EnumCndStep_Operator.CMP_LESS_EQUEL;
                    break;
                }
            }


            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            else if  (EnumUnitType.eUnit_Time == eUnitType) {
                // Time ends use >= for every step type with no switch, so even stUndefined gets
                // CMP_LARGE_EQUEL here; temperature ends below work the same way.
                eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
            } else if (EnumUnitType.eUnit_Tempture == eUnitType) {

                eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;

            }
            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            else if  (EnumUnitType.eUnit_Cap == eUnitType || EnumUnitType.eUnit_Eng == eUnitType) {

                // Capacity and energy build up during a step, so every listed type uses >=.
                switch (btStepType) {

                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stRest:
                case EnumStepType.stCycle:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stPCCCV:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                case EnumStepType.stConstom:
                    eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    break;
                }
            }

            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            else if  (EnumUnitType.eUnit_RSOC == eUnitType || EnumUnitType.eUnit_ASOC == eUnitType) {

                // SOC ends follow the voltage table, charge-like types >= and discharge types <=,
                // except that stConstom is >= here.
                switch (btStepType) {

                case EnumStepType.stChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stRest:
                case EnumStepType.stCycle:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stChgPower:
                case EnumStepType.stChgRes:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stPCCCV:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stConstom:
                    eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    break;

                case EnumStepType.stDChgCurr:
                case EnumStepType.stDChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stDChgPowerVolt:
                    eOpr = EnumCndStep_Operator.CMP_LESS_EQUEL;
                    break;
                }
            }

            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            else if  (EnumUnitType.eUnit_IR == eUnitType) {

                // For internal resistance, charge-like types compare with <= and discharge, rest,
                // pulse and measurement types with >=.
                switch (btStepType) {

                case EnumStepType.stChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stChgPower:
                case EnumStepType.stChgRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPCCCV:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stConstom:
                    eOpr = EnumCndStep_Operator.CMP_LESS_EQUEL;
                    break;

                case EnumStepType.stDChgCurr:
                case EnumStepType.stRest:
                case EnumStepType.stCycle:
                case EnumStepType.stDChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stDChgPowerVolt:
                    eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    break;
                }
            }

            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            else if  (EnumUnitType.eUnit_Power == eUnitType) {

                // Power ends split the types differently again: stDChgPower uses <= while
                // stChgPower uses >=.
                switch (btStepType) {

                case EnumStepType.stChgVolt:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgRes:
                case EnumStepType.stCycVolt:
                case EnumStepType.stLCCCCV:
                case EnumStepType.stPCCCV:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stConstom:
                    eOpr = EnumCndStep_Operator.CMP_LESS_EQUEL;
                    break;

                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stRest:
                case EnumStepType.stCycle:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stMeasureRes:
                case EnumStepType.stPulse:
                case EnumStepType.stSim:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stDChgPowerVolt:
                    eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                    break;
                }
            }

            // 搁置、充电、放电、脉冲、循环、点充、点放、工序
            else if  (EnumUnitType.eUnit_VoltC == eUnitType) {
                // eUnit_VoltC always gives >=, like time and temperature.
                eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
            } else {
                eOpr = EnumCndStep_Operator.CMP_LARGE_EQUEL;
                // Debug.Assert is compiled only into builds with DEBUG defined, so a release build
                // returns >= for an unknown unit with no report.
                Debug.Assert(false, "EnumUnitType.eUnit无效");
            }

            return eOpr;
        }

        // 拷贝工步保护参数
        public void CopyStepPrtParam(ref StepInfoT stepInfo) {

            // Writes into the fields of the object stepInfo refers to and never assigns stepInfo
            // itself. It copies every protection triplet, the older temperature fields and the
            // chamber fields, then the record intervals unless the target is a pulse step.
            stepInfo.dwPrtVoltUpper = dwPrtVoltUpper;
            stepInfo.boPrtVoltUpperType = boPrtVoltUpperType;
            stepInfo.dPrtVoltUpperValue = dPrtVoltUpperValue;

            stepInfo.dwPrtVoltLower = dwPrtVoltLower;
            stepInfo.boPrtVoltLowerType = boPrtVoltLowerType;
            stepInfo.dPrtVoltLowerValue = dPrtVoltLowerValue;

            stepInfo.dwPrtCurrUpper = dwPrtCurrUpper;
            stepInfo.boPrtCurrUpperType = boPrtCurrUpperType;
            stepInfo.dPrtCurrUpperValue = dPrtCurrUpperValue;

            stepInfo.dwPrtCurrLower = dwPrtCurrLower;
            stepInfo.boPrtCurrLowerType = boPrtCurrLowerType;
            stepInfo.dPrtCurrLowerValue = dPrtCurrLowerValue;

            stepInfo.dwPrtCapUpper = dwPrtCapUpper;
            stepInfo.boPrtCapUpperType = boPrtCapUpperType;
            stepInfo.dPrtCapUpperValue = dPrtCapUpperValue;

            stepInfo.dwPrtEngUpper = dwPrtEngUpper;
            stepInfo.boPrtEngUpperType = boPrtEngUpperType;
            stepInfo.dPrtEngUpperValue = dPrtEngUpperValue;

            stepInfo.dwPrtVoltInspect = dwPrtVoltInspect;
            stepInfo.boPrtVoltInspectType = boPrtVoltInspectType;
            stepInfo.dPrtVoltInspectValue = dPrtVoltInspectValue;

            stepInfo.dwPrtTemptureUpper = dwPrtTemptureUpper;
            stepInfo.boPrtTemptureUpperType = boPrtTemptureUpperType;
            stepInfo.dPrtTemptureUpperValue = dPrtTemptureUpperValue;

            stepInfo.dwPrtTemptureLower = dwPrtTemptureLower;
            stepInfo.boPrtTemptureLowerType = boPrtTemptureLowerType;
            stepInfo.dPrtTemptureLowerValue = dPrtTemptureLowerValue;

            stepInfo.dwPrtSingleVoltUpper = dwPrtSingleVoltUpper;
            stepInfo.boPrtSingleVoltUpperType = boPrtSingleVoltUpperType;
            stepInfo.dPrtSingleVoltUpperValue = dPrtSingleVoltUpperValue;

            stepInfo.dwPrtSingleVoltLower = dwPrtSingleVoltLower;
            stepInfo.boPrtSingleVoltLowerType = boPrtSingleVoltLowerType;
            stepInfo.dPrtSingleVoltLowerValue = dPrtSingleVoltLowerValue;

            stepInfo.dwPrtOpenVoltUpper = dwPrtOpenVoltUpper;
            stepInfo.boPrtOpenVoltUpperType = boPrtOpenVoltUpperType;
            stepInfo.dPrtOpenVoltUpperValue = dPrtOpenVoltUpperValue;

            stepInfo.dwPrtOpenVoltLower = dwPrtOpenVoltLower;
            stepInfo.boPrtOpenVoltLowerType = boPrtOpenVoltLowerType;
            stepInfo.dPrtOpenVoltLowerValue = dPrtOpenVoltLowerValue;

            stepInfo.dwPrtVoltDiff = dwPrtVoltDiff;
            stepInfo.boPrtVoltDiffType = boPrtVoltDiffType;
            stepInfo.dPrtVoltDiffValue = dPrtVoltDiffValue;

            stepInfo.dwPrtCurrDiff = dwPrtCurrDiff;
            stepInfo.boPrtCurrDiffType = boPrtCurrDiffType;
            stepInfo.dPrtCurrDiffValue = dPrtCurrDiffValue;

            // The six older temperature fields are copied together with the limits.
            stepInfo.dwWorkTemp = dwWorkTemp;
            stepInfo.dWorkTempture = dWorkTempture;
            stepInfo.dwTempKeep = dwTempKeep;
            stepInfo.dTemptureKeep = dTemptureKeep;
            stepInfo.dwTempBias = dwTempBias;
            stepInfo.dTemptureBias = dTemptureBias;
            // Chamber values are assigned field by field into the target's own mChamberParam
            // rather than replacing that object.
            stepInfo.mChamberParam.nBitMap = mChamberParam.nBitMap;
            stepInfo.mChamberParam.fTempture = mChamberParam.fTempture;
            stepInfo.mChamberParam.fTemptureUpper = mChamberParam.fTemptureUpper;
            stepInfo.mChamberParam.fTemptureLower = mChamberParam.fTemptureLower;
            stepInfo.mChamberParam.fHumidity = mChamberParam.fHumidity;
            stepInfo.mChamberParam.fHumidityUpper = mChamberParam.fHumidityUpper;
            stepInfo.mChamberParam.fHumidityLower = mChamberParam.fHumidityLower;
            stepInfo.mChamberParam.nSettlingtime = mChamberParam.nSettlingtime;
            stepInfo.mChamberParam.nTimeOut = mChamberParam.nTimeOut;

            // The target's own step type decides this check, so its type must be set before the
            // call.
            if(stepInfo.btStepType != EnumStepType.stPulse)
            {
                // Unlike CopyStepRecordParam, a cycle target still receives the record intervals
                // here; only a pulse target is skipped. For example, copying into an stCycle step
                // sets its dRcrTimeValue.
                stepInfo.dwRcrVolt = dwRcrVolt;
                stepInfo.boRcrVoltType = boRcrVoltType;
                stepInfo.dRcrVoltValue = dRcrVoltValue;
                stepInfo.dwRcrTime = dwRcrTime;
                stepInfo.boRcrTimeType = boRcrTimeType;
                stepInfo.dRcrTimeValue = dRcrTimeValue;
                stepInfo.dwRcrCurr = dwRcrCurr;
                stepInfo.boRcrCurrType = boRcrCurrType;
                stepInfo.dRcrCurrValue = dRcrCurrValue;
            }
        }

        /// <summary>
        /// Copies the protection and temperature settings only. The record intervals are not
        /// touched.
        /// </summary>
        public void CopyOnlyStepPrtParam(ref StepInfoT stepInfo) {

            // The same protection and temperature copy as CopyStepPrtParam, with no check of the
            // target's step type.
            stepInfo.dwPrtVoltUpper = dwPrtVoltUpper;
            stepInfo.boPrtVoltUpperType = boPrtVoltUpperType;
            stepInfo.dPrtVoltUpperValue = dPrtVoltUpperValue;

            stepInfo.dwPrtVoltLower = dwPrtVoltLower;
            stepInfo.boPrtVoltLowerType = boPrtVoltLowerType;
            stepInfo.dPrtVoltLowerValue = dPrtVoltLowerValue;

            stepInfo.dwPrtCurrUpper = dwPrtCurrUpper;
            stepInfo.boPrtCurrUpperType = boPrtCurrUpperType;
            stepInfo.dPrtCurrUpperValue = dPrtCurrUpperValue;

            stepInfo.dwPrtCurrLower = dwPrtCurrLower;
            stepInfo.boPrtCurrLowerType = boPrtCurrLowerType;
            stepInfo.dPrtCurrLowerValue = dPrtCurrLowerValue;

            stepInfo.dwPrtCapUpper = dwPrtCapUpper;
            stepInfo.boPrtCapUpperType = boPrtCapUpperType;
            stepInfo.dPrtCapUpperValue = dPrtCapUpperValue;

            stepInfo.dwPrtEngUpper = dwPrtEngUpper;
            stepInfo.boPrtEngUpperType = boPrtEngUpperType;
            stepInfo.dPrtEngUpperValue = dPrtEngUpperValue;

            stepInfo.dwPrtVoltInspect = dwPrtVoltInspect;
            stepInfo.boPrtVoltInspectType = boPrtVoltInspectType;
            stepInfo.dPrtVoltInspectValue = dPrtVoltInspectValue;

            stepInfo.dwPrtTemptureUpper = dwPrtTemptureUpper;
            stepInfo.boPrtTemptureUpperType = boPrtTemptureUpperType;
            stepInfo.dPrtTemptureUpperValue = dPrtTemptureUpperValue;

            stepInfo.dwPrtTemptureLower = dwPrtTemptureLower;
            stepInfo.boPrtTemptureLowerType = boPrtTemptureLowerType;
            stepInfo.dPrtTemptureLowerValue = dPrtTemptureLowerValue;

            stepInfo.dwPrtSingleVoltUpper = dwPrtSingleVoltUpper;
            stepInfo.boPrtSingleVoltUpperType = boPrtSingleVoltUpperType;
            stepInfo.dPrtSingleVoltUpperValue = dPrtSingleVoltUpperValue;

            stepInfo.dwPrtSingleVoltLower = dwPrtSingleVoltLower;
            stepInfo.boPrtSingleVoltLowerType = boPrtSingleVoltLowerType;
            stepInfo.dPrtSingleVoltLowerValue = dPrtSingleVoltLowerValue;

            stepInfo.dwPrtOpenVoltUpper = dwPrtOpenVoltUpper;
            stepInfo.boPrtOpenVoltUpperType = boPrtOpenVoltUpperType;
            stepInfo.dPrtOpenVoltUpperValue = dPrtOpenVoltUpperValue;

            stepInfo.dwPrtOpenVoltLower = dwPrtOpenVoltLower;
            stepInfo.boPrtOpenVoltLowerType = boPrtOpenVoltLowerType;
            stepInfo.dPrtOpenVoltLowerValue = dPrtOpenVoltLowerValue;

            stepInfo.dwPrtVoltDiff = dwPrtVoltDiff;
            stepInfo.boPrtVoltDiffType = boPrtVoltDiffType;
            stepInfo.dPrtVoltDiffValue = dPrtVoltDiffValue;

            stepInfo.dwPrtCurrDiff = dwPrtCurrDiff;
            stepInfo.boPrtCurrDiffType = boPrtCurrDiffType;
            stepInfo.dPrtCurrDiffValue = dPrtCurrDiffValue;
            // Temperature and chamber settings follow, as in CopyStepPrtParam.
            stepInfo.dwWorkTemp = dwWorkTemp;
            stepInfo.dWorkTempture = dWorkTempture;
            stepInfo.dwTempKeep = dwTempKeep;
            stepInfo.dTemptureKeep = dTemptureKeep;
            stepInfo.dwTempBias = dwTempBias;
            stepInfo.dTemptureBias = dTemptureBias;
            stepInfo.mChamberParam.nBitMap = mChamberParam.nBitMap;
            stepInfo.mChamberParam.fTempture = mChamberParam.fTempture;
            stepInfo.mChamberParam.fTemptureUpper = mChamberParam.fTemptureUpper;
            stepInfo.mChamberParam.fTemptureLower = mChamberParam.fTemptureLower;
            stepInfo.mChamberParam.fHumidity = mChamberParam.fHumidity;
            stepInfo.mChamberParam.fHumidityUpper = mChamberParam.fHumidityUpper;
            stepInfo.mChamberParam.fHumidityLower = mChamberParam.fHumidityLower;
            stepInfo.mChamberParam.nSettlingtime = mChamberParam.nSettlingtime;
            stepInfo.mChamberParam.nTimeOut = mChamberParam.nTimeOut;

        }

        /// <summary>
        /// Copies the record intervals unless the target is a pulse or cycle step.
        /// </summary>
        public void CopyStepRecordParam(ref StepInfoT stepInfo) {


            // Example: a target of type stPulse or stCycle keeps its own nine record fields, while
            // a target of type stRest receives all nine from this step.
            if (stepInfo.btStepType != EnumStepType.stPulse && stepInfo.btStepType != EnumStepType.stCycle)
            {
                stepInfo.dwRcrVolt = dwRcrVolt;
                stepInfo.boRcrVoltType = boRcrVoltType;
                stepInfo.dRcrVoltValue = dRcrVoltValue;
                stepInfo.dwRcrTime = dwRcrTime;
                stepInfo.boRcrTimeType = boRcrTimeType;
                stepInfo.dRcrTimeValue = dRcrTimeValue;
                stepInfo.dwRcrCurr = dwRcrCurr;
                stepInfo.boRcrCurrType = boRcrCurrType;
                stepInfo.dRcrCurrValue = dRcrCurrValue;
            }
        }        
    }
}
