/*
 * Holds the eight range limits, gives the largest voltage and the largest current range, and
 * copies the limits to or from a raw buffer through float pointers. Encode and Decode share one
 * layout. Each returns the bytes used, or 0 with a localized message when the buffer is too short.
 */
namespace PridaLix
{
    /// <summary>
    /// The ranges of a channel or unit: up to eCnst_MaxRangeCount voltage and current ranges, in
    /// the order of the certain variables fVoltRange1..4 and fCurrRange1..4. An unused range is 0.
    /// Packed as the four voltage ranges then the four current ranges, 4-byte floats.
    /// </summary>
    public struct RANGE_INFO
    {
        public float fVoltRange1;
        public float fVoltRange2;
        public float fVoltRange3;
        public float fVoltRange4;
        public float fCurrRange1;
        public float fCurrRange2;
        public float fCurrRange3;
        public float fCurrRange4;

        /// <summary>
        /// 8 floats of 4 bytes each give 32 bytes, checked against the buffer length before any
        /// read or write.
        /// </summary>
        public const int nPackLen = 8 * sizeof(float);

        public float GetMaxVoltRange()
        {
            // Max of the two pairwise maxima: with ranges 5, 10, 0, 0 the result is 10, so unused
            // zero ranges never win while any range is positive.
            return System.Math.Max(System.Math.Max(fVoltRange1, fVoltRange2), System.Math.Max(fVoltRange3, fVoltRange4));
        }

        public float GetMaxCCurrRange()
        {
            return System.Math.Max(System.Math.Max(fCurrRange1, fCurrRange2), System.Math.Max(fCurrRange3, fCurrRange4));
        }

        public unsafe int Encode(byte* pData, int nMaxBufLen, ref string strError)
        {
            if (nPackLen > nMaxBufLen)
            {
                // The message carries the buffer length offered and the 32 bytes needed; nothing
                // has been written at this point.
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nPackLen.ToString();
                return 0;
            }
            // Writes from the start of pData in field order; the caller moves its own pointer by
            // the returned 32.
            float* p = (float*)pData;
            *p++ = fVoltRange1;
            *p++ = fVoltRange2;
            *p++ = fVoltRange3;
            *p++ = fVoltRange4;
            *p++ = fCurrRange1;
            *p++ = fCurrRange2;
            *p++ = fCurrRange3;
            *p++ = fCurrRange4;
            return nPackLen;
        }

        public unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError)
        {
            if (nPackLen > nMaxBufLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nPackLen.ToString();
                return 0;
            }
            // Reads back in the same order Encode writes, so each field lands where it was stored.
            float* p = (float*)pData;
            fVoltRange1 = *p++;
            fVoltRange2 = *p++;
            fVoltRange3 = *p++;
            fVoltRange4 = *p++;
            fCurrRange1 = *p++;
            fCurrRange2 = *p++;
            fCurrRange3 = *p++;
            fCurrRange4 = *p++;
            return nPackLen;
        }
    }
}
