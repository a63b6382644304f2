/*
 * Holds a reduced form of the DCR settings and moves only their ids and times through BinaryWriter
 * and BinaryReader, for the three CT device types listed. The current mode, the reserved bytes and
 * the current values are kept in memory but never encoded. getEncodeSize returns the length of
 * that encoding.
 */
using System;
using System.IO;

namespace PridaLix
{
    public struct st_DCRPrm_ExCode
    {
        /// <summary>
        /// The parameter is not read. btReserved gets a 3-byte array, and every other field starts
        /// at zero.
        /// </summary>
        public st_DCRPrm_ExCode(int param = 0)
        {
            fDCRCurr1 = 0;
            dwDCRCurr1ID = 0;
            tmDCRPulse1 = new TimeNS(0);
            tmRest = new TimeNS(0);
            fDCRCurr2 = 0;
            dwDCRCurr2ID = 0;
            tmDCRPulse2 = new TimeNS(0);

            this.btCurrMode = 0;
            btReserved = new byte[3];
        }

        public byte btCurrMode;
        public byte[] btReserved;

        public UInt32 dwDCRCurr1ID;
        public float fDCRCurr1;
        public TimeNS tmDCRPulse1;
        public TimeNS tmRest;

        public UInt32 dwDCRCurr2ID;
        public float fDCRCurr2;
        public TimeNS tmDCRPulse2;

        private string ToStr()
        {
            return "st_DCRPrm to string";
        }

        /// <summary>
        /// Eight UInt32 values make 32 bytes, matching what Encode writes for the listed device
        /// types. For other types Encode writes nothing at all.
        /// </summary>
        public UInt32 getEncodeSize()
        {
            UInt32 nSize = 0;
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            return nSize;
        }

        /// <summary>
        /// Writes the first pulse's id, its dwS and dwNS, the rest time, then the second pulse's id
        /// and time, all as UInt32. There is no result value: other device types write nothing and
        /// strError is left alone.
        /// </summary>
        public void Encode(byte btDevType, BinaryWriter binStream, ref string strError)
        {
            switch (btDevType)
            {
                case (byte)EnumDevType.CT4008_5V6A_S1:
                case (byte)EnumDevType.CT4008_5V12A_P2:
                case (byte)EnumDevType.CT_6020:
                    {
                        binStream.Write(dwDCRCurr1ID);
                        binStream.Write(tmDCRPulse1.dwS);
                        binStream.Write(tmDCRPulse1.dwNS);
                        binStream.Write(tmRest.dwS);
                        binStream.Write(tmRest.dwNS);

                        binStream.Write(dwDCRCurr2ID);
                        binStream.Write(tmDCRPulse2.dwS);
                        binStream.Write(tmDCRPulse2.dwNS);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the same eight UInt32 values in the same order. For other device types nothing is
        /// read and the fields keep their values.
        /// </summary>
        public void Decode(byte btDevType, BinaryReader binStream, ref string strError)
        {
            switch (btDevType)
            {
                case (byte)EnumDevType.CT4008_5V6A_S1:
                case (byte)EnumDevType.CT4008_5V12A_P2:
                case (byte)EnumDevType.CT_6020:
                    {
                        dwDCRCurr1ID = binStream.ReadUInt32();
                        tmDCRPulse1.dwS = binStream.ReadUInt32();
                        tmDCRPulse1.dwNS = binStream.ReadUInt32();
                        tmRest.dwS = binStream.ReadUInt32();
                        tmRest.dwNS = binStream.ReadUInt32();

                        dwDCRCurr2ID = binStream.ReadUInt32();
                        tmDCRPulse2.dwS = binStream.ReadUInt32();
                        tmDCRPulse2.dwNS = binStream.ReadUInt32();
                    }
                    break;
            }
        }
    }
}
