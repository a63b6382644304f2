namespace PridaLix
{
    /// <summary>
    /// A date and time as a unit reports it: year (2 bytes), then month, day, hour, minute and
    /// second (1 byte each).
    /// </summary>
    public struct UNIT_TIME
    {
        public ushort m_wYear;
        public byte m_btMoth;
        public byte m_btDay;
        public byte m_btHour;
        public byte m_btMin;
        public byte m_btSec;
    }

    /// <summary>
    /// A device unit's identity, firmware and hardware versions, calibration and build times and
    /// ranges, as it follows the device record or the channel in the host's shared memory.
    /// Packed: unit number 1, MID NUID 4, unit NUID 4, firmware version 2, hardware version 2,
    /// calibration time 7, build time 7, then the RANGE_INFO block.
    /// </summary>
    public struct UNIT_INFO
    {
        public byte m_btUnitNo;
        public uint m_dwMidNuid;
        public uint m_dwUnitNuid;
        public ushort m_wUnitFirmWareVer;
        public ushort m_wUnitHardWareVer;
        public UNIT_TIME m_CaliTime;
        public UNIT_TIME m_BulidTime;
        public RANGE_INFO m_Range;

        /// <summary>
        /// Returns the bytes read, or 0 with strError set when the buffer is too short. With
        /// bIsDev, as in ChlInfo, only the range block is present.
        /// </summary>
        public unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError, bool bIsDev)
        {
            int nLen = 0;
            if (!bIsDev)
            {
                nLen = 1 + 4 + 4 + 2 + 2 + 7 + 7;
                if (nLen > nMaxBufLen)
                {
                    strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nLen.ToString();
                    return 0;
                }
                byte* p = pData;
                m_btUnitNo = *p++;
                m_dwMidNuid = *(uint*)p; p += 4;
                m_dwUnitNuid = *(uint*)p; p += 4;
                m_wUnitFirmWareVer = *(ushort*)p; p += 2;
                m_wUnitHardWareVer = *(ushort*)p; p += 2;
                p = DecodeTime(p, ref m_CaliTime);
                p = DecodeTime(p, ref m_BulidTime);
            }
            int nRange = m_Range.Decode(pData + nLen, nMaxBufLen - nLen, ref strError);
            if (0 == nRange)
            {
                return 0;
            }
            return nLen + nRange;
        }

        private static unsafe byte* DecodeTime(byte* p, ref UNIT_TIME time)
        {
            time.m_wYear = *(ushort*)p; p += 2;
            time.m_btMoth = *p++;
            time.m_btDay = *p++;
            time.m_btHour = *p++;
            time.m_btMin = *p++;
            time.m_btSec = *p++;
            return p;
        }
    }
}
