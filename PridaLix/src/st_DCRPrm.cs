/*
 * Holds a DCR step's settings: a current mode byte and two current pulses, each with a type flag,
 * a 32-bit id, a current value and a pulse time, plus a rest time between the pulses. Encode and
 * Decode move these settings through BinaryWriter and BinaryReader, but only for the three CT
 * device types listed. IsValid checks the currents and pulse times, and CopyClone returns a
 * member-wise copy.
 */
using System;
using System.IO;

namespace PridaLix
{
    public struct st_DCRPrm
    {

        /// <summary>
        /// The parameter is not read. All currents and times start at zero, so IsValid rejects a
        /// freshly built value until the second current and both pulse times are set.
        /// </summary>
        public st_DCRPrm(int param = 0)
        {
            btCurrMode = 0;

            bDCRCurr1Type = false;
            dwDCRCurr1ID = 0;
            fDCRCurr1 = 0;
            tmDCRPulse1 = new TimeNS(0);
            tmRest = new TimeNS(0);

            bDCRCurr2Type = false;
            dwDCRCurr2ID = 0;
            fDCRCurr2 = 0;
            tmDCRPulse2 = new TimeNS(0);
        }

        public byte btCurrMode;

        public bool bDCRCurr1Type;
        public UInt32 dwDCRCurr1ID;
        public float fDCRCurr1;
        public TimeNS tmDCRPulse1;
        public TimeNS tmRest;

        public bool bDCRCurr2Type;
        public UInt32 dwDCRCurr2ID;
        public float fDCRCurr2;
        public TimeNS tmDCRPulse2;

        public st_DCRPrm CopyClone()
        {
            st_DCRPrm vClone = (st_DCRPrm)(this.MemberwiseClone());
            return vClone;
        }

        private string ToStr()
        {
            return "st_DCRPrm to string";
        }

        /// <summary>
        /// For the listed device types, writes the mode byte, then pulse 1 (flag, id, current, dwS,
        /// dwNS), then the rest time, then pulse 2 in the same form. BinaryWriter stores each bool
        /// as one byte, so the record is 1 + 2 * (1 + 4 + 4 + 8) + 8 = 43 bytes. Any other device
        /// type writes nothing and returns false.
        /// </summary>
        public bool Encode(byte btDevType, BinaryWriter binStream, ref string strError)
        {
            switch (btDevType)
            {
                case (byte)EnumDevType.CT4008_5V6A_S1:
                case (byte)EnumDevType.CT4008_5V12A_P2:
                case (byte)EnumDevType.CT_6020:
                    {
                        binStream.Write(btCurrMode);
                        binStream.Write(bDCRCurr1Type);
                        binStream.Write(dwDCRCurr1ID);
                        binStream.Write((float)fDCRCurr1);
                        binStream.Write(tmDCRPulse1.dwS);
                        binStream.Write(tmDCRPulse1.dwNS);
                        binStream.Write(tmRest.dwS);
                        binStream.Write(tmRest.dwNS);

                        binStream.Write(bDCRCurr2Type);
                        binStream.Write(dwDCRCurr2ID);
                        binStream.Write((float)fDCRCurr2);
                        binStream.Write(tmDCRPulse2.dwS);
                        binStream.Write(tmDCRPulse2.dwNS);
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the same 43 bytes in the same order for the same device types. Other types read
        /// nothing, return false and leave the fields unchanged. ReadBoolean turns any nonzero byte
        /// into true.
        /// </summary>
        public bool Decode(byte btDevType, BinaryReader binStream, ref string strError)
        {
            switch (btDevType)
            {
                case (byte)EnumDevType.CT4008_5V6A_S1:
                case (byte)EnumDevType.CT4008_5V12A_P2:
                case (byte)EnumDevType.CT_6020:
                    {
                        btCurrMode = binStream.ReadByte();

                        bDCRCurr1Type = binStream.ReadBoolean();
                        dwDCRCurr1ID = binStream.ReadUInt32();
                        fDCRCurr1 = binStream.ReadSingle();
                        tmDCRPulse1.dwS = binStream.ReadUInt32();
                        tmDCRPulse1.dwNS = binStream.ReadUInt32();
                        tmRest.dwS = binStream.ReadUInt32();
                        tmRest.dwNS = binStream.ReadUInt32();

                        bDCRCurr2Type = binStream.ReadBoolean();
                        dwDCRCurr2ID = binStream.ReadUInt32();
                        fDCRCurr2 = binStream.ReadSingle();
                        tmDCRPulse2.dwS = binStream.ReadUInt32();
                        tmDCRPulse2.dwNS = binStream.ReadUInt32();
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. The first current may be zero but not
        /// negative, while the second must be above zero. Each pulse time fails only when both dwS
        /// and dwNS are zero, and the rest time is not checked. For example, fDCRCurr1 = 0 with
        /// fDCRCurr2 = 0.5 and both pulses set passes, while fDCRCurr2 = 0 fails.
        /// </summary>
        public bool IsValid(ref string strError)
        {
            if (fDCRCurr1 < 0)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr1GreZero) + fDCRCurr1.ToString();
                return false;
            }
            if (tmDCRPulse1.dwS == 0 && tmDCRPulse1.dwNS == 0)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseTimeGreZero1);
                return false;
            }
            if (fDCRCurr2 <= 0)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr2GreZero) + fDCRCurr2.ToString();
                return false;
            }
            if (tmDCRPulse2.dwS == 0 && tmDCRPulse2.dwNS == 0)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_StepDF_PulseTimeGreZero2);
                return false;
            }
            return true;
        }
    }
}
