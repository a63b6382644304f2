/*
 * Packs and unpacks per-channel barcode records as raw bytes through unsafe pointers. ChlBarcode
 * holds one channel's identity fields, two 256-byte buffers and a list of indexed entries. Its
 * Encode writes only the newest layout, while its Decode accepts several older layouts chosen by
 * the header's version word. ChlBarcodeS frames a UInt32 count followed by that many ChlBarcode
 * packets back to back, stepping through them by the byte count each call returns. In every Encode
 * and Decode here a return of 0 means failure, and most failure paths also leave a localised
 * message in strError.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace PridaLix
{
    class ChlBarcode
    {
        /// <summary>
        /// The parameter is not read. Both 256-byte buffers are allocated here because Encode and
        /// Decode copy into them by index and never reallocate.
        /// </summary>
        public ChlBarcode(int param = 0)
        {
            m_btDevType = 0;
            m_btVerBranch = 0;
            m_wVerSWJ = (ushort)EnumVerSWJ.eVerSWJ_9_1_5_7;
            m_wDevId = 0;
            m_dwMidNuid = 0;
            m_dwUnitNuid = 0;
            m_btUnitID = 0;
            m_btPhyChlID = 0;
            m_btChlIDRow = 0;
            m_btChlIDCol = 0;
            m_vcbtBarcode = new byte[256];
            m_vcbtBarcodePallet = new byte[256];
            m_vcBarcode = new List<Barcode>();
        }

        public byte m_btDevType;
        private byte m_btVerBranch;
        /// <summary>
        /// Encode does not write this field; it puts the enum constant on the wire instead.
        /// </summary>
        private UInt16 m_wVerSWJ;
        public UInt16 m_wDevId;
        public UInt32 m_dwMidNuid;
        public UInt32 m_dwUnitNuid;
        public byte m_btUnitID;
        public byte m_btPhyChlID;
        public byte m_btChlIDRow;
        public byte m_btChlIDCol;

        /// <summary>
        /// Encode copies exactly 256 bytes from each buffer, so shorter arrays make it throw.
        /// Packets decoded through the 32-byte branch refill only the first 32 bytes and leave the
        /// rest unchanged.
        /// </summary>
        public byte[] m_vcbtBarcode;
        public byte[] m_vcbtBarcodePallet;
        /// <summary>
        /// In the newest layout an entry takes 2 + 256 + 8 = 266 bytes on the wire: the index, the
        /// text buffer and the input time.
        /// </summary>
        public class Barcode
        {
            public Barcode()
            {
                m_vcbtBarcode = new byte[256];
            }

            public UInt16 m_wBarcodeIndex;
            public UInt64 m_u64InputTime;
            public byte[] m_vcbtBarcode;
        }
        public List<Barcode> m_vcBarcode = new List<Barcode>();
        /// <summary>
        /// The header shows m_dwMidNuid as eight hex digits, so 0x1A gives 0000001A. Each entry's
        /// whole 256-byte buffer is ASCII-decoded, so unused zero bytes come out as NUL characters.
        /// </summary>
        public string ToStr()
        {
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            string strTemp = string.Format("{0}-{1:X8}-{2}-{3}, ", Misc.EnumDevTypeToStr(m_btDevType), m_dwMidNuid, m_btUnitID, m_btPhyChlID)
                                + multLangMng.GetLangStr(EnumLangID.Include_Bar_BarNum) + m_vcBarcode.Count.ToString();
            for (int i = 0; i < m_vcBarcode.Count; i++)
            {
                strTemp += "\n" + multLangMng.GetLangStr(EnumLangID.Include_Bar_No) + m_vcBarcode[i].m_wBarcodeIndex.ToString() 
                    + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_Bar) + asciiEncoding.GetString(m_vcBarcode[i].m_vcbtBarcode) 
                    + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_RecTime) + Misc.UInt64MicroSecondsToStrTime(m_vcBarcode[i].m_u64InputTime);
            }
            return strTemp;
        }

        /// <summary>
        /// Returns the bytes written, which equal the length checked up front, or returns 0 with
        /// nothing written. The 16-byte header holds the device type, the branch byte, the version,
        /// the device id, m_dwMidNuid, m_dwUnitNuid, the unit id and the channel id. The branch
        /// byte stays 0, so Decode goes on to read a version word. Then come both buffers, a 16-bit
        /// count and 266 bytes per entry. Two entries give 16 + 512 + 2 + 532 = 1062 bytes.
        /// </summary>
        public unsafe int Encode(byte* pData, int nMaxBufLen, ref string strError)
        {
            int nPacketLen = 16 + 256 + 256 + 2 + m_vcBarcode.Count*266;//改新格式，v0必为0
            if (nPacketLen > nMaxBufLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nPacketLen.ToString();
                return 0;
            }

            byte* p = pData;
            *pData++ = m_btDevType;
            *pData++ = m_btVerBranch;
            *(Int16*)pData =(Int16)EnumVerSWJ.eVerSWJ_9_1_5_7; pData += 2;

            *(UInt16*)pData = m_wDevId; pData += 2;
            *(UInt32*)pData = m_dwMidNuid; pData += 4;
            *(UInt32*)pData = m_dwUnitNuid; pData += 4;

            *pData++ = m_btUnitID;
            *pData++ = m_btPhyChlID;
            for (int g = 0; g < 256; g++)
            {
                *pData++ = m_vcbtBarcode[g];
            }
            for (int g = 0; g < 256; g++)
            {
                *pData++ = m_vcbtBarcodePallet[g];
            }

            *((UInt16*)pData) = (UInt16)m_vcBarcode.Count; pData += 2;
            for (int i = 0; i < m_vcBarcode.Count; i++)
            {
                *(UInt16*)pData = m_vcBarcode[i].m_wBarcodeIndex; pData += 2;
                for (int g = 0; g < 256; g++)
                {
                    *pData++ = m_vcBarcode[i].m_vcbtBarcode[g];
                }
                *(Int64*)pData = (Int64)m_vcBarcode[i].m_u64InputTime; pData += 8;
            }
            return (int)(pData - p);
        }

        /// <summary>
        /// Each stage adds its size to nPacketLen and checks it against nMaxBufLen before reading,
        /// so a short buffer gives 0 without reading past it. A newest-layout packet with three
        /// entries is checked at 2, 4, 16, 530 and 530 + 3 * 266 = 1328 bytes, and 1328 is also the
        /// return value.
        /// </summary>
        public unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError)
        {
            // Stays eVerSWJ_9_0_1 unless the second byte is 0 and a version word is read.
            EnumVerSWJ eVerSWJ = EnumVerSWJ.eVerSWJ_9_0_1;
            int nPacketLen = sizeof(byte) + sizeof(byte);
            if (nPacketLen > nMaxBufLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nPacketLen.ToString();
                return 0;
            }

            byte* p = pData;
            m_btDevType = *pData++;
            // A nonzero second byte marks the old eVerSWJ_9_0_1 layout, where this byte is later
            // stored as m_dwMidNuid. A value of 0 means a version word follows.
            byte v0 = *pData++;
            if (v0 == 0)
            {
                nPacketLen += 2;
                if (nMaxBufLen < nPacketLen)
                {
                    strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nPacketLen.ToString();
                    return 0;
                }

                eVerSWJ = (EnumVerSWJ)(*(UInt16*)pData);
                pData += 2;

                // Versions newer than the newest this code knows are refused.
                if (eVerSWJ > EnumVerSWJ.eVerSWJ_9_1_5_7)
                {
                    strError = multLangMng.GetLangStr(EnumLangID.Include_DwndDefine_VerLow) + Misc.EnumVerSWJToStr(EnumVerSWJ.eVerSWJ_9_1_5_7) + ","
                        + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_PleaUse) + Misc.EnumVerSWJToStr(eVerSWJ) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_VerHigher); ;
                    return 0;
                }

                if (eVerSWJ != EnumVerSWJ.eVerSWJ_9_1_5_7 && eVerSWJ != EnumVerSWJ.eVerSWJ_9_0_1)
                {
                    if (eVerSWJ == EnumVerSWJ.eVerSWJ_0)//新旧代码兼容
                    {
                        // A zero version word means none was sent. The two bytes are un-read so
                        // that the old layout reads them as unit id and channel id, and
                        // m_dwMidNuid becomes 0.
                        nPacketLen -= 2;
                        pData -= 2;
                        eVerSWJ = EnumVerSWJ.eVerSWJ_9_0_1;
                    }
                    else
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_LightenAct_VerHis) + Misc.EnumVerSWJToStr(eVerSWJ) + ", " + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_ComCode);
                        return 0;
                    }
                }
            }

            // These layouts start with a 12-byte block: a 2-byte device id, two 4-byte NUIDs, the
            // unit id and the channel id.
            if (eVerSWJ == EnumVerSWJ.eVerSWJ_9_1_5_7 || eVerSWJ >= EnumVerSWJ.eVerSWJ_9_1_3)
            {
                nPacketLen += 12;
                if (nMaxBufLen < nPacketLen)
                {
                    strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_UnpackInfo) + nPacketLen.ToString();
                    return 0;
                }
                m_wDevId = *(UInt16*)pData; pData += 2;
                m_dwMidNuid = *(UInt32*)pData; pData += 4;
                m_dwUnitNuid = *(UInt32*)pData; pData += 4;

                m_btUnitID = *pData++;
                m_btPhyChlID = *pData++;

                // From eVerSWJ_9_1_9 on, buffers and entry texts are 256 bytes, which is the
                // layout Encode writes.
                if (eVerSWJ >= EnumVerSWJ.eVerSWJ_9_1_9)
                {
                    nPacketLen += 256 + 256 + 2;
                    if (nMaxBufLen < nPacketLen)
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_UnpackInfo) + nPacketLen.ToString();
                        return 0;
                    }
                    for (int g = 0; g < 256; g++)
                    {
                        this.m_vcbtBarcode[g] = *pData++;
                    }
                    for (int g = 0; g < 256; g++)
                    {
                        this.m_vcbtBarcodePallet[g] = *pData++;
                    }

                    // The list is cleared only after the whole packet is known to fit, so a short
                    // buffer leaves the previous entries in place.
                    UInt16 n0 = *(UInt16*)pData; pData += 2;
                    nPacketLen += n0 * 266;
                    if (nMaxBufLen < nPacketLen)
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_UnpackInfo) + nPacketLen.ToString();
                        return 0;
                    }
                    m_vcBarcode.Clear();
                    for (int i = 0; i < n0; i++)
                    {
                        Barcode v = new Barcode();
                        v.m_wBarcodeIndex = *(UInt16*)pData; pData += 2;
                        for (int n = 0; n < 256; n++)
                        {
                            v.m_vcbtBarcode[n] = *pData++;
                        }
                        v.m_u64InputTime = (UInt64)(*(Int64*)pData); pData += 8;
                        m_vcBarcode.Add(v);
                    }
                }
                else
                {
                    // Older layouts use 32-byte buffers and texts, so each entry takes 2 + 32 + 8
                    // = 42 bytes.
                    nPacketLen += 32 + 32 + 2;
                    if (nMaxBufLen < nPacketLen)
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_UnpackInfo) + nPacketLen.ToString();
                        return 0;
                    }
                    for (int g = 0; g < 32; g++)
                    {
                       this.m_vcbtBarcode[g] = *pData++;
                    }
                    for (int g = 0; g < 32; g++)
                    {
                        this.m_vcbtBarcodePallet[g] = *pData++;
                    }
                    UInt16 n0 = *(UInt16*)pData; pData += 2;
                    nPacketLen += n0 * 42;
                    if (nMaxBufLen < nPacketLen)
                    {
                        strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_UnpackInfo) + nPacketLen.ToString();
                        return 0;
                    }
                    m_vcBarcode.Clear();
                    for (int i = 0; i < n0; i++)
                    {
                        Barcode v = new Barcode();
                        v.m_wBarcodeIndex = *(UInt16*)pData; pData += 2;
                        for (int n = 0; n < 32; n++)
                        {
                            v.m_vcbtBarcode[n] = *pData++;
                        }
                        v.m_u64InputTime = (UInt64)(*(Int64*)pData); pData += 8;
                        m_vcBarcode.Add(v);
                    }
                }
            }
            else if (eVerSWJ == EnumVerSWJ.eVerSWJ_9_0_1)//老版本需要特殊处理
            {
                // No device id or unit NUID is read in this layout, so those fields keep their
                // previous values.
                m_dwMidNuid = v0;//注意前面v0的用法
                nPacketLen += 4;
                if (nMaxBufLen < nPacketLen)
                {
                    strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_UnpackInfo) + nPacketLen.ToString();
                    return 0;
                }
                m_btUnitID = *pData++;
                m_btPhyChlID = *pData++;
                // Old entries take 2 + 256 + 256 + 8 = 522 bytes. With n0 = 2 the required length
                // becomes 6 + 1044 = 1050.
                UInt16 n0 = *(UInt16*)pData; pData += 2;
                nPacketLen += n0 * (2 + 256 + 256 + 8);
                if (nMaxBufLen < nPacketLen)
                {
                    strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_UnpackInfo) + nPacketLen.ToString();
                    return 0;
                }

                m_vcBarcode.Clear();
                for (int i = 0; i < n0; i++)
                {
                    Barcode v = new Barcode();
                    v.m_wBarcodeIndex = *(UInt16*)pData; pData += 2;
                    for (int n = 0; n < 256; n++)
                    {
                        v.m_vcbtBarcode[n] = *pData++;
                    }
                    // Each old entry's second 256-byte block is skipped, not stored.
                    pData += 256;
                    v.m_u64InputTime = (UInt64)(*(Int64*)pData); pData += 8;
                    m_vcBarcode.Add(v);
                }
            }
            else
            {
                // Returns 0 without setting strError.
                return 0;
            }
            return (int)(pData - p);
        }
        public bool ToXML(XmlNode pTask, ref string strError)
        {
            return true;
        }

        public bool FromXML(XmlNode pChlBarcodeNode, ref string strError)
        {
            return true;
        }

        public bool IsValid(ref string strError)
        {
            return true;
        }

        public String GetBarcode(EnumBarcode eBarcode)
        {
            String strBarcode = "";
            return strBarcode;
        }
    }

    class ChlBarcodeS
    {
        /// <summary>
        /// Writes a UInt32 count at offset 0, then writes each packet directly after the last,
        /// offering it the space still left. Returns the total, which is 4 for an empty list. If an
        /// entry fails, it returns 0 with a fixed prefix before the entry's message, and earlier
        /// packets stay in pData. Taking &amp;pData[nPacketSize] needs that offset to lie inside
        /// the array.
        /// </summary>
        public unsafe int Encode(ref byte[] pData, int nMaxBufLen, ref string strError)
        {
            int nPacketLen = 8;
            if (nMaxBufLen < nPacketLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nPacketLen.ToString();
                return 0;
            }

            int nPacketSize = 0;
            fixed (byte* pCountData = &pData[nPacketSize])
            {
                *(UInt32*)pCountData = (UInt32)m_vcBarcode.Count;
            }
            nPacketSize += sizeof(UInt32);
            int nSubSize = 0;
            for (int i = 0; i < m_vcBarcode.Count; i++)
            {
                unsafe
                {
                    fixed (byte* pCurData = &pData[nPacketSize])
                    {
                        nSubSize = m_vcBarcode[i].Encode(pCurData, nMaxBufLen - nPacketSize, ref strError);
                    }
                }
                if (nSubSize == 0)
                {
                    strError = "打包失败, " + strError;
                    return 0;
                }
                nPacketSize += nSubSize;
            }
            return nPacketSize;
        }

        /// <summary>
        /// Decodes as many packets as the count gives, in sequence. Each packet is given only the
        /// bytes still left, and pData then moves past it by its returned size. Because the list is
        /// cleared first, a failure returns 0 but keeps the entries decoded before it.
        /// </summary>
        public unsafe int Decode(byte* pData, int nMaxBufLen, ref string strError)
        {
            int nPacketSize = 0;
            if (nMaxBufLen < sizeof(UInt32))
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + ", " + multLangMng.GetLangStr(EnumLangID.Include_Bar_UnpackInfo) + sizeof(UInt32).ToString();
                return 0;
            }
            UInt32 n0 = *(UInt32*)pData; pData += sizeof(UInt32);
            nPacketSize += sizeof(UInt32);
            m_vcBarcode.Clear();
            int nSubSize = 0;
            for (int i = 0; i < n0; i++)
            {
                ChlBarcode v0 = new ChlBarcode();
                nSubSize = v0.Decode(pData, nMaxBufLen - nPacketSize, ref strError);
                if (nSubSize == 0)
                {
                    strError = "m_barcode" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + strError;
                    return 0;
                }
                m_vcBarcode.Add(v0);
                pData += nSubSize;
                nPacketSize += nSubSize;
            }
            return nPacketSize;
        }
        public List<ChlBarcode> m_vcBarcode = new List<ChlBarcode>();

    }

    class BTS90BarcodeDefine
    {
    }
}
