/*
 * Defines the parameter block for a pulse step with up to sixteen sub-pulse profiles, along with
 * small value types for ranges, battery status, second-plus-nanosecond times and error records.
 * st_PulsePrm is written to a fixed little-endian byte layout by Encode and read back by Decode.
 * getEncodeSize predicts exactly how many bytes Encode writes, so all three must list the same
 * fields in the same order. Encode, Decode and IsValid work on the pulseProfile array in place, so
 * the array and each entry's reserve array must first be allocated by the counted constructor or
 * by DeepClone. IsValid checks a filled block against the step rules and reports the first failure
 * as localized text through its ref string.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace PridaLix
{
    /// <summary>
    /// 脉冲参数的结构
    /// </summary>
    public struct st_PulsePrm
    {
        /// <summary>
        /// 第一个脉冲的开始延迟时间
        /// </summary>
        public TimeNS tmBgnDelay;
        /// <summary>
        /// 脉冲循环次数
        /// </summary>
        public UInt64 dwCycle;
        /// <summary>
        /// 每个脉冲记录的循环次数，为0时表示每个脉冲之间需要记录一次
        /// </summary>
        public UInt64 dwCylePerRcrd;
        /// <summary>
        /// 脉冲每次记录的间隔，dwCylePerRcrd 是 0 时才使用
        /// </summary>
        public TimeNS tmRcrIntervalPerPulse;
        /// <summary>
        /// 记录类型 值可以是 EnumRcrPrmType 中的一个
        /// </summary>
        public UInt64 dwPrmType;
        /// <summary>
        /// 脉冲中子脉冲的个数
        /// </summary>
        public UInt64 dwPulseCount;
        /// <summary>
        /// 脉冲所包含的子脉冲
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 16)]
        public st_PulseProfile[] pulseProfile;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="count"></param>
        public st_PulsePrm(int count = 16)
        {
            // Only an explicit call such as new st_PulsePrm(16) runs this body; new st_PulsePrm()
            // or default leaves pulseProfile null. Decode fills entries in place, so count must be
            // at least the dwPulseCount it will later read, and the limit of 16 checked elsewhere
            // assumes the default size.
            pulseProfile = new st_PulseProfile[count];
            for (int i = 0; i < count; i++)
            {
                //False表示用值代替脉冲，True表示用ID代替脉冲
                pulseProfile[i].bfValueType = false;
                pulseProfile[i].dwfValueID = 0;
                pulseProfile[i].fValue = 0;

                pulseProfile[i].tmTime.dwNS = 0;
                pulseProfile[i].tmTime.dwS = 0;
                pulseProfile[i].dwPrtPrmMask = 0;
                pulseProfile[i].bfPrtVoltUpperType = false;
                pulseProfile[i].dwfPrtVoltUpperID = 0;
                pulseProfile[i].fPrtVoltUpper = 0;

                pulseProfile[i].bfPrtVoltLowerType = false;
                pulseProfile[i].dwfPrtVoltLowerID = 0;
                pulseProfile[i].fPrtVoltLower = 0;

                pulseProfile[i].bfPrtCurrUpperType = false;
                pulseProfile[i].dwfPrtCurrUpperID = 0;
                pulseProfile[i].fPrtCurrUpper = 0;

                pulseProfile[i].bfPrtCurrLowerType = false;
                pulseProfile[i].dwfPrtCurrLowerID = 0;
                pulseProfile[i].fPrtCurrLower = 0;

                pulseProfile[i].bfPrtDeltaVoltType = false;
                pulseProfile[i].dwfPrtDeltaVoltID = 0;
                pulseProfile[i].fPrtDeltaVolt = 0;

                pulseProfile[i].bfPrtDeltaCurrType = false;
                pulseProfile[i].dwfPrtDeltaCurrID = 0;
                pulseProfile[i].fPrtDeltaCurr = 0;

                pulseProfile[i].bfCndVoltType = false;
                pulseProfile[i].dwfCndVoltID = 0;
                pulseProfile[i].fCndVolt = 0;

                // Elements of a new array are default structs whose dwReserve is null. Encode and
                // Decode index dwReserve[0] to [2] directly, so each slot gets its own
                // three-element array here.
                pulseProfile[i].dwReserve = new UInt64[3];
            }

            // The header starts with zero delay, zero cycles and a zero record interval. IsValid
            // rejects this state until dwCycle and exactly one recording mode have been set.
            tmBgnDelay.dwNS = 0;
            tmBgnDelay.dwS = 0;
            dwCycle = 0;
            dwCylePerRcrd = 0;

            tmRcrIntervalPerPulse.dwNS = 0;
            tmRcrIntervalPerPulse.dwS = 0;

            dwPrmType = 0;
            dwPulseCount = 0;
        }

        /// <summary>
        /// 深度复制
        /// </summary>
        /// <param name="stPulse"></param>
        public void DeepClone(ref st_PulsePrm stPulse)
        {
            // Values go field by field into the caller's struct. Because stPulse is passed by ref,
            // the caller's variable receives them and nothing is returned.
            stPulse.tmBgnDelay.dwS = tmBgnDelay.dwS;
            stPulse.tmBgnDelay.dwNS = tmBgnDelay.dwNS;
            stPulse.dwCycle = dwCycle;
            stPulse.dwCylePerRcrd = this.dwCylePerRcrd;

            stPulse.tmRcrIntervalPerPulse.dwS = tmRcrIntervalPerPulse.dwS;
            stPulse.tmRcrIntervalPerPulse.dwNS = tmRcrIntervalPerPulse.dwNS;

            stPulse.dwPrmType = dwPrmType;
            stPulse.dwPulseCount = dwPulseCount;

            // The copy always gets a fresh 16-slot array, whatever the length of the source array.
            // Only the first dwPulseCount entries are filled, and the rest keep default values
            // with their own three-element dwReserve.
            stPulse.pulseProfile = new st_PulseProfile[16];
            for (int i = 0; i < stPulse.pulseProfile.Length; i++)
            {
                stPulse.pulseProfile[i].dwReserve = new UInt64[3];
            }
            // dwPulseCount must be at most 16 and no larger than the source array, otherwise this
            // loop throws IndexOutOfRangeException partway through the copy.
            for (int i = 0; i < (int)dwPulseCount; i++)
            {
                // Reading an array element copies the struct, so later changes to pulseNow never
                // reach the source array.
                st_PulseProfile pulseNow = pulseProfile[i];
                // MemberwiseClone is shallow, so the copy gets its own copy of the reserve array.
                st_PulseProfile pulseCpy = pulseNow.CopyClone();
                pulseCpy.dwReserve = pulseNow.dwReserve != null ? (UInt64[])pulseNow.dwReserve.Clone() : new UInt64[3];
                // The copy is stored back by value into the fresh array, so the source and the
                // copy end up sharing no reserve array.
                stPulse.pulseProfile[i] = pulseCpy;
            }
        }

        /// <summary>
        /// 写一个脉冲参数到流中
        /// </summary>
        /// <param name="binStream"></param>
        /// <returns></returns>
        public bool Encode(BinaryWriter binStream)
        {
            //check the array size
            if (this.dwPulseCount > 16)
            {
                // Trace.Assert(false) reports the failure through the Trace listeners before
                // returning. Nothing has been written to the stream yet, so a false result leaves
                // it unchanged.
                System.Diagnostics.Trace.Assert(false , "逻辑错误");
                return false;
            }

            // The layout opens with eight 32-bit header words, 32 bytes in all: delay seconds and
            // nanoseconds, cycle count, cycles per record, record interval seconds and
            // nanoseconds, record type, and sub-pulse count.
            binStream.Write(tmBgnDelay.dwS);
            binStream.Write(tmBgnDelay.dwNS);

            // The 64-bit fields are cast down to UInt32, so only their low 32 bits reach the
            // stream. For example, a dwCycle of 0x1_0000_0005 would be written as 5.
            binStream.Write((UInt32)dwCycle);
            binStream.Write((UInt32)dwCylePerRcrd);

            binStream.Write(tmRcrIntervalPerPulse.dwS);
            binStream.Write(tmRcrIntervalPerPulse.dwNS);

            binStream.Write((UInt32)dwPrmType);
            binStream.Write((UInt32)dwPulseCount);

            // Each sub-pulse takes 96 bytes. These are eight groups of a one-byte bool, a UInt32
            // id and a float (72 bytes), the two time words, the mask as one UInt32, and three
            // reserve words.
            for (int i = 0; i < (int)dwPulseCount; i++)
            {
                // BinaryWriter writes a bool as a single byte, which is why getEncodeSize counts
                // sizeof(byte) for each type flag.
                binStream.Write(this.pulseProfile[i].bfValueType);
                binStream.Write(this.pulseProfile[i].dwfValueID);
                binStream.Write((float)this.pulseProfile[i].fValue);

                binStream.Write(this.pulseProfile[i].tmTime.dwS);
                binStream.Write(this.pulseProfile[i].tmTime.dwNS);

                // The 64-bit mask is cut to 32 bits. Every EnumPulsePrtMask bit fits in the low
                // word; the highest is 0x80000000.
                binStream.Write((UInt32)this.pulseProfile[i].dwPrtPrmMask);

                binStream.Write(this.pulseProfile[i].bfPrtVoltUpperType);
                binStream.Write(pulseProfile[i].dwfPrtVoltUpperID);
                binStream.Write((float)this.pulseProfile[i].fPrtVoltUpper);

                binStream.Write(this.pulseProfile[i].bfPrtVoltLowerType);
                binStream.Write(pulseProfile[i].dwfPrtVoltLowerID);
                binStream.Write((float)this.pulseProfile[i].fPrtVoltLower);

                binStream.Write(this.pulseProfile[i].bfPrtCurrUpperType);
                binStream.Write(pulseProfile[i].dwfPrtCurrUpperID);
                binStream.Write((float)this.pulseProfile[i].fPrtCurrUpper);

                binStream.Write(this.pulseProfile[i].bfPrtCurrLowerType);
                binStream.Write(pulseProfile[i].dwfPrtCurrLowerID);
                binStream.Write((float)this.pulseProfile[i].fPrtCurrLower);

                binStream.Write(this.pulseProfile[i].bfPrtDeltaVoltType);
                binStream.Write(pulseProfile[i].dwfPrtDeltaVoltID);
                binStream.Write((float)this.pulseProfile[i].fPrtDeltaVolt);

                binStream.Write(this.pulseProfile[i].bfPrtDeltaCurrType);
                binStream.Write(pulseProfile[i].dwfPrtDeltaCurrID);
                binStream.Write((float)this.pulseProfile[i].fPrtDeltaCurr);

                binStream.Write(this.pulseProfile[i].bfCndVoltType);
                binStream.Write(pulseProfile[i].dwfCndVoltID);
                binStream.Write((float)this.pulseProfile[i].fCndVolt);

                // Reserve values are also truncated to 32 bits, and Decode reads them back as
                // three UInt32 words.
                binStream.Write((UInt32)this.pulseProfile[i].dwReserve[0]);
                binStream.Write((UInt32)this.pulseProfile[i].dwReserve[1]);
                binStream.Write((UInt32)this.pulseProfile[i].dwReserve[2]);
            }
            // Stream write errors surface as exceptions from BinaryWriter rather than as a false
            // result.
            return true;
        }

        /// <summary>
        /// 获得结构的大小
        /// </summary>
        /// <returns></returns>
        public UInt32 getEncodeSize()
        {
            // Adds the same field widths Encode writes, in the same order, so the total equals
            // Encode's byte count for this dwPulseCount. For two sub-pulses it is 32 + 2 × 96 =
            // 224 bytes.
            UInt32 sz = 0;
            sz += sizeof(UInt32);
            sz += sizeof(UInt32);

            sz += sizeof(UInt32);
            sz += sizeof(UInt32);

            sz += sizeof(UInt32);
            sz += sizeof(UInt32);

            sz += sizeof(UInt32);
            sz += sizeof(UInt32);

            // There is no limit of 16 here, so any dwPulseCount simply yields 32 + 96 × count.
            for (int i = 0; i < (int)dwPulseCount; i++)
            {
                // One byte for each bool flag, matching BinaryWriter's single-byte bool.
                sz += sizeof(byte);
                sz += sizeof(UInt32);
                sz += sizeof(float);

                sz += sizeof(UInt32);
                sz += sizeof(UInt32);

                sz += sizeof(UInt32);

                sz += sizeof(byte);
                sz += sizeof(UInt32);
                sz += sizeof(float);

                sz += sizeof(byte);
                sz += sizeof(UInt32);
                sz += sizeof(float);

                sz += sizeof(byte);
                sz += sizeof(UInt32);
                sz += sizeof(float);

                sz += sizeof(byte);
                sz += sizeof(UInt32);
                sz += sizeof(float);

                sz += sizeof(byte);
                sz += sizeof(UInt32);
                sz += sizeof(float);

                sz += sizeof(byte);
                sz += sizeof(UInt32);
                sz += sizeof(float);

                sz += sizeof(byte);
                sz += sizeof(UInt32);
                sz += sizeof(float);

                // Three reserve words, each counted as 4 bytes even though the fields are 64-bit.
                sz += sizeof(UInt32);
                sz += sizeof(UInt32);
                sz += sizeof(UInt32);
            }
            return sz;
        }

        /// <summary>
        /// 从流所在的位置读取一个脉冲
        /// </summary>
        /// <param name="binStream"></param>
        /// <returns></returns>
        public bool Decode(BinaryReader binStream)
        {
            // Reads the 32-byte header in the order Encode writes it; each 32-bit value widens
            // into its 64-bit field without change.
            tmBgnDelay.dwS = binStream.ReadUInt32();
            tmBgnDelay.dwNS = binStream.ReadUInt32();
            dwCycle = binStream.ReadUInt32();
            dwCylePerRcrd = binStream.ReadUInt32();


            tmRcrIntervalPerPulse.dwS = binStream.ReadUInt32();
            tmRcrIntervalPerPulse.dwNS = binStream.ReadUInt32();

            dwPrmType = binStream.ReadUInt32();
            dwPulseCount = binStream.ReadUInt32();

            //check the array size
            if (this.dwPulseCount > 16)
            {
                // When this fails, the header fields have already been overwritten and the stream
                // has advanced 32 bytes past the start of the block. A caller cannot simply retry
                // from the same position.
                System.Diagnostics.Trace.Assert(false , "逻辑错误");
                return false;
            }

            // Fills the existing pulseProfile entries in place. The array needs at least
            // dwPulseCount slots with allocated dwReserve arrays, as the counted constructor and
            // DeepClone provide. Entries past dwPulseCount keep whatever they held before.
            for (int i = 0; i < (int)dwPulseCount; i++)
            {
                // ReadBoolean treats any nonzero byte as true.
                this.pulseProfile[i].bfValueType = binStream.ReadBoolean();
                this.pulseProfile[i].dwfValueID = binStream.ReadUInt32();
                this.pulseProfile[i].fValue = binStream.ReadSingle();

                this.pulseProfile[i].tmTime.dwS = binStream.ReadUInt32();
                this.pulseProfile[i].tmTime.dwNS = binStream.ReadUInt32();

                this.pulseProfile[i].dwPrtPrmMask = binStream.ReadUInt32();

                this.pulseProfile[i].bfPrtVoltUpperType = binStream.ReadBoolean();
                this.pulseProfile[i].dwfPrtVoltUpperID = binStream.ReadUInt32();
                this.pulseProfile[i].fPrtVoltUpper = binStream.ReadSingle();

                this.pulseProfile[i].bfPrtVoltLowerType = binStream.ReadBoolean();
                this.pulseProfile[i].dwfPrtVoltLowerID = binStream.ReadUInt32();
                this.pulseProfile[i].fPrtVoltLower = binStream.ReadSingle();

                this.pulseProfile[i].bfPrtCurrUpperType = binStream.ReadBoolean();
                this.pulseProfile[i].dwfPrtCurrUpperID = binStream.ReadUInt32();
                this.pulseProfile[i].fPrtCurrUpper = binStream.ReadSingle();

                this.pulseProfile[i].bfPrtCurrLowerType = binStream.ReadBoolean();
                this.pulseProfile[i].dwfPrtCurrLowerID = binStream.ReadUInt32();
                this.pulseProfile[i].fPrtCurrLower = binStream.ReadSingle();

                this.pulseProfile[i].bfPrtDeltaVoltType = binStream.ReadBoolean();
                this.pulseProfile[i].dwfPrtDeltaVoltID = binStream.ReadUInt32();
                this.pulseProfile[i].fPrtDeltaVolt = binStream.ReadSingle();

                this.pulseProfile[i].bfPrtDeltaCurrType = binStream.ReadBoolean();
                this.pulseProfile[i].dwfPrtDeltaCurrID = binStream.ReadUInt32();
                this.pulseProfile[i].fPrtDeltaCurr = binStream.ReadSingle();

                this.pulseProfile[i].bfCndVoltType = binStream.ReadBoolean();
                this.pulseProfile[i].dwfCndVoltID = binStream.ReadUInt32();
                this.pulseProfile[i].fCndVolt = binStream.ReadSingle();

                // Each reserve word is read as UInt32 and widened into its 64-bit slot.
                this.pulseProfile[i].dwReserve[0] = binStream.ReadUInt32();
                this.pulseProfile[i].dwReserve[1] = binStream.ReadUInt32();
                this.pulseProfile[i].dwReserve[2] = binStream.ReadUInt32();
            }
            // A stream that ends early produces an EndOfStreamException from the reader, not a
            // false return.
            return true;
        }
        /// <summary>
        /// 检查脉冲是否符合规格
        /// </summary>
        /// <param name="strError"></param>
        /// <returns></returns>
        public bool IsValid(ref string strError)
        {
            //脉冲循环必须大于0
            if (this.dwCycle <= 0)
            {
                // The checks run in a fixed order and stop at the first failure, which sets
                // strError to localized text. On success strError keeps whatever the caller passed
                // in. dwCycle is unsigned, so this test only matches 0.
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_CycleCountZero);
                return false;
            }

            //脉冲循环而次数必须小于 eCnst_MaxLoopCountInStepPulse
            if (this.dwCycle > btsDefines.eCnst_MaxLoopCountInStepPulse)
            {
                // A count above eCnst_MaxLoopCountInStepPulse is reported with both the given
                // value and the limit.
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_InvldCycleCount) + Misc.UintToStr((uint)this.dwCycle) + ", " + 
                    multLangMng.GetLangStr(EnumLangID.Include_StepDF_MustLessThan) + Misc.UintToStr((uint)btsDefines.eCnst_MaxLoopCountInStepPulse);

                return false;
            }

            //对于每个脉冲设置需要记录数据的
            if (this.dwCylePerRcrd > 0)
            {
                //则每次脉冲重复间隔必须为0，由UI设置的
                if (this.tmRcrIntervalPerPulse.dwS != 0 || this.tmRcrIntervalPerPulse.dwNS != 0)
                {
                    // Recording by cycle count and recording by time interval exclude each other.
                    // When dwCylePerRcrd is 1 or more, the interval must be exactly 0 s 0 ns.
                    strError = (multLangMng.GetLangStr(EnumLangID.Include_StepDF_SetCycleIntal));
                    return false;
                }
            }
            else
            {
                //如果不需要记录数据时
                if (this.tmRcrIntervalPerPulse.dwS == 0 && this.tmRcrIntervalPerPulse.dwNS == 0)
                {
                    // When dwCylePerRcrd is 0, the time interval is the only recording rule, so it
                    // must be nonzero. For example, 0 s 0 ns with a zero per-record count fails
                    // here.
                    strError = (multLangMng.GetLangStr(EnumLangID.Include_StepDF_SetCycleRecod));
                    return false;
                }
            }

            //记录的数量不能多于脉冲循环的次数
            if (this.dwCylePerRcrd > 0 && this.dwCylePerRcrd > this.dwCycle)
            {
                // Recording every N cycles requires N to be no larger than the cycle count.
                // dwCycle 10 with dwCylePerRcrd 20 fails; 10 with 10 passes.
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_InvldPrmtPulse) + Misc.UintToStr((uint)this.dwCylePerRcrd) + ", " 
                    + multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseCycleNum) + Misc.UintToStr((uint)this.dwCycle);
                return false;
            }
            //设定时只有这几个值
            if (this.dwPrmType != (int)EnumRcrPrmType.ePrmNone
                && dwPrmType != (int)EnumRcrPrmType.ePrmDriven
                && dwPrmType != (int)EnumRcrPrmType.ePrmDrivenToEnd
                && dwPrmType != (int)EnumRcrPrmType.ePRmDrivenQuit)
            {
                // Only the four listed EnumRcrPrmType values are accepted as the record type.
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseInvldCon);
                return false;
            }

            //子脉冲的个数
            if (this.dwPulseCount == 0)
            {
                // A count of zero and a count above 16 get the same message, followed by the
                // count.
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSegInvld) + Misc.IntToStr((int)this.dwPulseCount);
                return false;
            }

            //子脉冲的个数
            if (this.dwPulseCount > 16)
            {
                // The upper bound of 16 matches the array size that Encode, Decode and DeepClone
                // rely on.
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSegInvld) + Misc.IntToStr((int)this.dwPulseCount);
                return false;
            }

            // Every segment is compared against pulseProfile[0].fValue, whose sign sets the
            // direction for the whole pulse.
            for (int i = 0; i < (int)this.dwPulseCount; i++)
            {
                //子脉冲中的数值
                if ((this.pulseProfile[i].fValue * this.pulseProfile[0].fValue) <= 0.0)
                {
                    // Each value is multiplied by the first one, so every value must be nonzero
                    // and share its sign. For the first segment the product is its own square,
                    // which fails only at zero. Values 2, 3, -1 fail at segment 3, since 2 × -1 =
                    // -2. Segment numbers in messages are 1-based.
                    strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                        + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                        + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ContrValue) + Misc.FloatToStr(this.pulseProfile[i].fValue);
                    return false;
                }

                //子脉冲中的时间
                if (this.pulseProfile[i].tmTime.dwS == 0 && this.pulseProfile[i].tmTime.dwNS == 0)
                {
                    // A duration of exactly 0 s 0 ns is caught here, before the range check.
                    strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                        + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                        + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_TimeZero);

                    return false;
                }

                // Accepted durations are above 400 ns and no more than exactly 300 s. So 0 s 400
                // ns fails, 0 s 401 ns passes, 300 s 0 ns passes and 300 s 1 ns fails. With dwS
                // from 1 to 299, any dwNS passes.
                if (this.pulseProfile[i].tmTime.dwS > 300
                    || (this.pulseProfile[i].tmTime.dwS == 300 && this.pulseProfile[i].tmTime.dwNS > 0)
                    || (this.pulseProfile[i].tmTime.dwS == 0 && this.pulseProfile[i].tmTime.dwNS <= 400))
                {
                    strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                        + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                        + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_TimeLimit);
                    return false;
                }

                // Each limit is checked only when its bit is set in dwPrtPrmMask; the stored
                // values of unset limits are ignored.
                if ((this.pulseProfile[i].dwPrtPrmMask & (int)EnumPulsePrtMask.eMask_PrtVoltUpper) != 0)
                {
                    // An enabled upper voltage limit must be positive. If the lower limit is also
                    // enabled, the upper must be strictly greater: 4.2 over 2.5 passes, 3.0 over
                    // 3.0 fails.
                    if (this.pulseProfile[i].fPrtVoltUpper > 0)
                    {
                        if ((this.pulseProfile[i].dwPrtPrmMask & (int)EnumPulsePrtMask.eMask_PrtVoltLower) != 0)
                        {
                            //电压上限如果存在，则比电压下限大
                            if (this.pulseProfile[i].fPrtVoltUpper <= this.pulseProfile[i].fPrtVoltLower)
                            {
                                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                                    + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                                    + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + ": " + Misc.FloatToStr(this.pulseProfile[i].fPrtVoltUpper)
                                    + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) 
                                    + ": " + Misc.FloatToStr(this.pulseProfile[i].fPrtVoltLower);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                            + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                            + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_VoltUpLim)
                            + Misc.FloatToStr(this.pulseProfile[i].fPrtVoltUpper);
                        return false;
                    }
                }

                //如果存在电压下限，则不能小于0
                if ((this.pulseProfile[i].dwPrtPrmMask & (int)EnumPulsePrtMask.eMask_PrtVoltLower) != 0)
                {
                    // An enabled lower voltage limit may be zero but not negative.
                    if (this.pulseProfile[i].fPrtVoltLower < 0)
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                            + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                            + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_VoltLowLim)
                            + Misc.FloatToStr(this.pulseProfile[i].fPrtVoltLower);
                        return false;
                    }
                }

                if ((this.pulseProfile[i].dwPrtPrmMask & (int)EnumPulsePrtMask.eMask_PrtCurrUpper) != 0)
                {
                    // The upper current limit follows the direction of the first sub-pulse value,
                    // so their product must be positive. With a first value of -5, an upper limit
                    // of -3 passes (product 15) and 3 fails (product -15).
                    if (this.pulseProfile[i].fPrtCurrUpper*this.pulseProfile[0].fValue > 0)
                    {
                        // With both current limits enabled, the upper must be strictly greater
                        // than the lower as plain numbers. For a first value of -5, an upper of -3
                        // and a lower of -1 fail because -3 is not greater than -1.
                        if ((this.pulseProfile[i].dwPrtPrmMask & (int)EnumPulsePrtMask.eMask_PrtCurrLower) != 0)
                        {
                            //电流上限如果存在，则比电流下限大
                            if (this.pulseProfile[i].fPrtCurrUpper <= this.pulseProfile[i].fPrtCurrLower)
                            {
                                strError = 
                                    multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) 
                                    + Misc.IntToStr(i + 1)
                                    + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                                    + ", " + multLangMng.GetLangStr(EnumLangID.BuildTest_CurrUpper) + ": " + Misc.FloatToStr(this.pulseProfile[i].fPrtCurrUpper)
                                    + multLangMng.GetLangStr(EnumLangID.Include_StepDF_ShoudldGre) + multLangMng.GetLangStr(EnumLangID.BuildTest_CurrLower) 
                                    + ": " + Misc.FloatToStr(this.pulseProfile[i].fPrtCurrLower);

                                return false;
                            }
                        }
                    }
                    else
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                            + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                            + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CurrCurrUp)
                            + Misc.FloatToStr(this.pulseProfile[i].fPrtCurrUpper);
                        return false;
                    }
                }

                //如果存在电流下限，则与脉冲值同号
                if ((this.pulseProfile[i].dwPrtPrmMask & (int)EnumPulsePrtMask.eMask_PrtCurrLower) != 0)
                {
                    //电流下限能小于0，充电时为正，放电时为负
                    if (this.pulseProfile[i].fPrtCurrLower * this.pulseProfile[0].fValue < 0)
                    {
                        // Only a negative product fails, so a lower current limit of zero passes
                        // in either direction.
                        strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                            + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                            + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CurrCurrLow)
                            + Misc.FloatToStr(this.pulseProfile[i].fPrtCurrLower);
                        return false;
                    }
                }
                //检查脉冲极间的电压
                if ((this.pulseProfile[i].dwPrtPrmMask & (int)EnumPulsePrtMask.eMask_PrtDeltaVolt) != 0)
                {
                    // Enabled limits on voltage change, current change and cut-off voltage only
                    // have to be non-negative; zero passes each check.
                    if (this.pulseProfile[i].fPrtDeltaVolt < 0)
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                            + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                            + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_VoltChangVal)
                            + Misc.FloatToStr(this.pulseProfile[i].fPrtDeltaVolt);

                        return false;
                    }
                }
                //检查脉冲的电流变化值
                if ((this.pulseProfile[i].dwPrtPrmMask & (int)EnumPulsePrtMask.eMask_PrtDeltaCurr) != 0)
                {
                    if (this.pulseProfile[i].fPrtDeltaCurr < 0)
                    {
                        strError = 
                            multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                            + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                            + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_CurrChangVal)
                            + Misc.FloatToStr(this.pulseProfile[i].fPrtDeltaCurr);

                        return false;
                    }
                }

                if ((this.pulseProfile[i].dwPrtPrmMask
                    & (int)EnumPulsePrtMask.eMask_CndVolt) != 0)
                {
                    if (this.pulseProfile[i].fCndVolt < 0)
                    {
                        strError =
                            multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseSeg) + Misc.IntToStr(i + 1)
                            + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Midd)
                            + ", " + multLangMng.GetLangStr(EnumLangID.Include_StepDF_VoltCutVal)
                            + Misc.FloatToStr(pulseProfile[i].fCndVolt);

                        return false;
                    }
                }
            }
            // Reaching this point means every header rule and every counted segment passed;
            // entries past dwPulseCount are never inspected.
            return true;
        }
        /// <summary>
        /// 单个脉冲信息
        /// </summary>
        public struct st_PulseProfile
        {
            /// <summary>
            /// False表示用值代替脉冲，True表示用ID代替脉冲
            /// </summary>
            public bool bfValueType;
            /// <summary>
            ///脉冲ID
            /// </summary>
            public UInt32 dwfValueID;
            /// <summary>
            ///脉冲值
            /// </summary>
            public float fValue;
            /// <summary>
            ///脉冲的持续时间
            /// </summary>
            public TimeNS tmTime;

            /// <summary>
            /// 脉冲动作参数的掩码
            /// </summary>
            public UInt64 dwPrtPrmMask;

            /// <summary>
            ///脉冲中动作的类型
            /// </summary>
            public bool bfPrtVoltUpperType;
            /// <summary>
            ///保护电压上限的id
            /// </summary>
            public UInt32 dwfPrtVoltUpperID;
            /// <summary>
            ///脉冲中的保护电压上限
            /// </summary>
            public float fPrtVoltUpper;

            /// <summary>
            ///脉冲中动作的类型
            /// </summary>
            public bool bfPrtVoltLowerType;
            /// <summary>
            ///保护电压下限的id
            /// </summary>
            public UInt32 dwfPrtVoltLowerID;
            /// <summary>
            ///脉冲中的保护电压下限
            /// </summary>
            public float fPrtVoltLower;

            /// <summary>
            ///脉冲中动作的类型
            /// </summary>
            public bool bfPrtCurrUpperType;
            /// <summary>
            ///保护电流上限的id
            /// </summary>
            public UInt32 dwfPrtCurrUpperID;
            /// <summary>
            ///脉冲中的保护电流上限
            /// </summary>
            public float fPrtCurrUpper;

            /// <summary>
            ///脉冲中动作的类型
            /// </summary>
            public bool bfPrtCurrLowerType;
            /// <summary>
            ///保护电流下限的id
            /// </summary>
            public UInt32 dwfPrtCurrLowerID;
            /// <summary>
            ///脉冲中的保护电流下限
            /// </summary>
            public float fPrtCurrLower;

            /// <summary>
            ///脉冲中动作的类型
            /// </summary>
            public bool bfPrtDeltaVoltType;
            /// <summary>
            ///极间压差的id
            /// </summary>
            public UInt32 dwfPrtDeltaVoltID;
            /// <summary>
            ///脉冲中的极间压差
            /// </summary>
            public float fPrtDeltaVolt;

            /// <summary>
            ///脉冲中动作的类型
            /// </summary>
            public bool bfPrtDeltaCurrType;
            public UInt32 dwfPrtDeltaCurrID;
            public float fPrtDeltaCurr;

            /// <summary>
            ///脉冲中动作的类型
            /// </summary>
            public bool bfCndVoltType;
            /// <summary>
            ///截至电压的id
            /// </summary>
            public UInt32 dwfCndVoltID;
            /// <summary>
            /// 脉冲中的截至电压
            /// </summary>
            public float fCndVolt;

            /// <summary>
            /// 预留
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 3)]
            public UInt64[] dwReserve;

            /// <summary>
            /// The param argument is ignored. It only provides a constructor that can be called as
            /// new st_PulseProfile(0), because new st_PulseProfile() yields the default value with
            /// a null dwReserve.
            /// </summary>
            public st_PulseProfile(int param = 0)
            {
                //False表示用值代替脉冲，True表示用ID代替脉冲
                bfValueType = false;
                dwfValueID = 0;
                fValue = 0;

                tmTime.dwNS = 0;
                tmTime.dwS = 0;
                dwPrtPrmMask = 0;
                bfPrtVoltUpperType = false;
                dwfPrtVoltUpperID = 0;
                fPrtVoltUpper = 0;

                bfPrtVoltLowerType = false;
                dwfPrtVoltLowerID = 0;
                fPrtVoltLower = 0;

                bfPrtCurrUpperType = false;
                dwfPrtCurrUpperID = 0;
                fPrtCurrUpper = 0;

                bfPrtCurrLowerType = false;
                dwfPrtCurrLowerID = 0;
                fPrtCurrLower = 0;

                bfPrtDeltaVoltType = false;
                dwfPrtDeltaVoltID = 0;
                fPrtDeltaVolt = 0;

                bfPrtDeltaCurrType = false;
                dwfPrtDeltaCurrID = 0;
                fPrtDeltaCurr = 0;

                bfCndVoltType = false;
                dwfCndVoltID = 0;
                fCndVolt = 0;

                dwReserve = new UInt64[3];
            }

            /// <summary>
            /// MemberwiseClone on a struct boxes it and copies every field, and the cast unboxes
            /// that copy. The result still shares its dwReserve array with the source.
            /// </summary>
            public st_PulseProfile CopyClone()
            {
                return (st_PulseProfile)this.MemberwiseClone();
            }
        }
        /// <summary>
        /// Bit flags for dwPrtPrmMask. Each enabled limit or condition has its own bit, and IsValid
        /// tests them one at a time with a bitwise AND.
        /// </summary>
        public enum EnumPulsePrtMask
        {
            eMask_PrtVoltUpper = 0x00000001,
            eMask_PrtVoltLower = 0x00000002,
            eMask_PrtCurrUpper = 0x00000004,
            eMask_PrtCurrLower = 0x00000008,
            eMask_PrtDeltaVolt = 0x00000010,
            eMask_PrtDeltaCurr = 0x00000020,
            /// <summary>
            /// 截至电压
            /// </summary>
            eMask_CndVolt = 0x00000040,
            /// <summary>
            /// 0x80000000 is beyond int.MaxValue, so unchecked reinterprets it as int.MinValue to
            /// keep the top bit of the 32-bit mask. IsValid does not test this bit.
            /// </summary>
            eMask_ChgOrDChgPulseSeg = unchecked((int)0x80000000)
        }
    };

    /// <summary>
    /// 量程的结构
    /// </summary>
    public struct st_StepRng
    {
        /// <summary>
        /// 电压量程
        /// </summary>
        public float fVolt;
        /// <summary>
        /// 电流量程
        /// </summary>
        public float fCurr;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="a"></param>
        public st_StepRng(int a = 0)
        {
            // The argument is ignored; both ranges start at zero, which IsValid rejects until each
            // is set above zero.
            fVolt = 0;
            fCurr = 0;
        }
        string ToStr()
        {
            // string.Format uses the current culture's default float formatting, so the decimal
            // separator can vary.
            return string.Format("电压量程:{0}, 电流量程:{1}.", this.fVolt, this.fCurr);
        }
        public bool IsValid(ref string strError)
        {
            // Voltage is checked first, so when both ranges are zero or negative only the voltage
            // message comes back. These messages are fixed Chinese text and are not looked up
            // through multLangMng.
            if (this.fVolt <= 0.0f)
            {
                strError = "电压量程必须大于 0";
            return false;
            }
            if (this.fCurr <= 0.0f)
            {
                strError = "电流量程必须大于 0";
                return false;
            }
            return true;
        }
    };
    /// <summary>
    /// 电池状态
    /// </summary>
    public struct TagBattStat
    {
        /// <summary>
        /// 总的状态
        /// </summary>
        public UInt64 dwStat;
        /// <summary>
        /// 充电过充状态
        /// </summary>
        public bool bfBatStateOverChg;
        /// <summary>
        /// 过温状态
        /// </summary>
        public bool bfBatStateOverTemp;
        /// <summary>
        /// 充电截至
        /// </summary>
        public bool bfBatStateChgEnd;
        /// <summary>
        /// 放电截至
        /// </summary>
        public bool bfBatStateDchgEnd;
        /// <summary>
        /// 充电满
        /// </summary>
        public bool bfBatStateChgFull;
        /// <summary>
        /// 放电空
        /// </summary>
        public bool bfBatStateDchgEmpty;
        /// <summary>
        /// SMB电路电流5%自动量程切换
        /// </summary>
        public bool bfSMBCurrAuto;
        /// <summary>
        /// SMB电路电压5%自动量程切换
        /// </summary>
        public bool bfSMBVoltAuto;
        /// <summary>
        /// 主电路电流偏离
        /// </summary>
        public bool bfMainCurrDeviation;
        /// <summary>
        /// SMB电路电流偏离
        /// </summary>
        public bool bfSMBCurrDeviation;
        /// <summary>
        /// 主电路电压偏离
        /// </summary>
        public bool bfMainVoltDeviation;
        /// <summary>
        /// SMB电路电压偏离
        /// </summary>
        public bool bfSMBVoltDeviation;
        /// <summary>
        /// The flg argument is ignored; dwStat starts at zero and every flag starts false.
        /// </summary>
        public TagBattStat(UInt64 flg = 0)
        {
            dwStat = 0;
            bfBatStateOverChg = false;
            bfBatStateOverTemp = false;
            bfBatStateChgEnd = false;
            bfBatStateDchgEnd = false;
            bfBatStateChgFull = false;
            bfBatStateDchgEmpty = false;
            bfSMBCurrAuto = false;
            bfSMBVoltAuto = false;
            bfMainCurrDeviation = false;
            bfSMBCurrDeviation = false;
            bfMainVoltDeviation = false;
            bfSMBVoltDeviation = false;
        }
        public bool IsValid(ref string strError)
        {
            // dwStat is unsigned, so this fails only for 0. Any nonzero status word passes, and
            // the separate bool flags are not examined.
            if (this.dwStat <= 0)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_StartValGreZero);

                return false;
            }
            return true;
        }
    };

    /// <summary>
    /// 时间，秒和纳秒
    /// </summary>
    public struct TimeNS
    {
        /// <summary>
        /// 秒
        /// </summary>
        public UInt32 dwS;
        /// <summary>
        /// 纳秒
        /// </summary>
        public UInt32 dwNS;

        /// <summary>
        /// The argument is ignored; the time starts at 0 s 0 ns.
        /// </summary>
        public TimeNS(int param = 0)
        {
            dwS = 0;
            dwNS = 0;
        }
        public string ToStr()
        {
            // The two parts are printed separately, for example 2S, 500NS, without folding
            // nanoseconds into seconds.
            return string.Format("{0}S, {1}NS", this.dwS, this.dwNS);
        }
    }
    /// <summary>
    /// 错误记录
    /// </summary>
    public struct st_ErrorRcr
    {
        /// <summary>
        /// 错误码
        /// </summary>
        public byte strErrType;
        /// <summary>
        /// 步骤所在的行，0xFF表示不是工步错误
        /// </summary>
        public byte strStepRow;
        /// <summary>
        /// 步骤所在的列，0xFF表示不是工步错误
        /// </summary>
        public byte strStepCol;
        /// <summary>
        /// 错误描述
        /// </summary>
        public string strError;

        /// <summary>
        /// The argument is ignored; the record starts with eErrNone, row and column 0, and an empty
        /// description.
        /// </summary>
        public st_ErrorRcr(string param = "")
        {
            strErrType = (byte)EnumErrorType.eErrNone;
            strStepRow = 0;
            strStepCol = 0;
            strError = "";
        }
    }
}
