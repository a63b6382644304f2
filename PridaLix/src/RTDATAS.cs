/*
 * Packs and unpacks one channel's queue of real-time samples in a raw buffer, handing each sample
 * to RTDATA and returning the bytes used. Both directions check the full length before touching
 * the buffer and fail with 0 and a message.
 */
using System;
using System.Collections.Generic;

namespace PridaLix
{
    /// <summary>
    /// The real-time samples of one channel, oldest first, packed into the channel information
    /// buffer as a 2-byte count followed by the samples.
    /// </summary>
    public class RTDATAS
    {
        public Queue<RTDATA> m_vcRTDATA;

        public RTDATAS()
        {
            m_vcRTDATA = new Queue<RTDATA>();
        }

        public unsafe int Encode(byte* pData, int nMaxBufLen, ref string strError)
        {
            // A 2-byte count plus 16 bytes per sample: 3 samples need 2 + 48 = 50 bytes.
            int nPacketLen = 2 + m_vcRTDATA.Count * RTDATA.nEncodeSize;
            if (nPacketLen > nMaxBufLen)
            {
                strError = string.Format(": {0} < {1}", nMaxBufLen, nPacketLen);
                return 0;
            }

            byte* p = pData;
            *(UInt16*)pData = (UInt16)m_vcRTDATA.Count; pData += 2;
            foreach (RTDATA rtData in m_vcRTDATA)
            {
                pData += rtData.Encode(pData);
            }
            return (int)(pData - p);
        }

        public unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError)
        {
            // The count field itself must fit before it can be read to size the rest.
            if (2 > nMaxBufLen)
            {
                strError = string.Format(": {0} < {1}", nMaxBufLen, 2);
                return 0;
            }
            // The count comes from the buffer, so the needed length is only known after reading
            // it.
            int nCount = *(UInt16*)pData;
            int nPacketLen = 2 + nCount * RTDATA.nEncodeSize;
            if (nPacketLen > nMaxBufLen)
            {
                strError = string.Format(": {0} < {1}", nMaxBufLen, nPacketLen);
                return 0;
            }

            byte* p = pData;
            pData += 2;
            // Cleared only after both checks pass, so a failed decode keeps the old samples.
            m_vcRTDATA.Clear();
            for (int i = 0; i < nCount; i++)
            {
                RTDATA rtData = new RTDATA();
                pData += rtData.Decode(pData);
                m_vcRTDATA.Enqueue(rtData);
            }
            return (int)(pData - p);
        }
    }
}
