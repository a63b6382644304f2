/*
 * Holds one device's identity fields, two version blocks, a unit range, an attached channel record
 * and a barcode section, and fills them from a byte packet in a fixed order. Decode reads the
 * identity header and both version blocks directly. It then pins the array and hands the remaining
 * bytes first to UnitRng.Decode and then to barcodeS.Decode, moving on by whatever length each
 * reports. Every length check compares against nMaxBufLen after it has been capped at the array
 * size. Any shortfall or nested failure returns 0 with strError set.
 */
using System;
using System.IO;

namespace PridaLix
{
    internal class DeviceInfo
    {
        /// <summary>
        /// Decode fills this field and the next three from packet bytes 0 to 3, in declaration
        /// order.
        /// </summary>
        public byte btDevType;
        public byte btHistDel;
        public byte btUnitID;
        public byte btChlID;
        /// <summary>
        /// Decoded from packet bytes 4-5.
        /// </summary>
        public UInt16 wVerSWJ;  /* 设备的软件版本号 */
        /// <summary>
        /// Decoded from packet bytes 6-9.
        /// </summary>
        public UInt32 m_dwMidNuid;                                                 /* 设备的内部唯一识别ID, 由MACHINE进行赋值。 具体定义与格式参考NUID协议格式定义*/
        /// <summary>
        /// Decoded from packet bytes 10-13.
        /// </summary>
        public UInt32 m_dwUnitNuid;                                                /* 设备Unit的内部唯一识别ID, 由MACHINE进行赋值。 具体定义与格式参考NUID协议格式定义*/
        /// <summary>
        /// Decoded from bytes 14-15, the last field of the 16-byte identity header.
        /// </summary>
        public UInt16 m_wDevId;

        /// <summary>
        /// Filled from bytes 16-23 as a 2-byte wDevVer, a 4-byte dwDevSN and a 2-byte wVerSWJ. Its
        /// reverse buffer is not filled, because Decode skips the 120 reserved bytes that follow.
        /// </summary>
        public DeviceVerInfo devInfo;
        /// <summary>
        /// Same 8-byte layout as devInfo, read from bytes 144-151 after the first reserved block.
        /// </summary>
        public DeviceVerInfo subDevInfo;
        /// <summary>
        /// Decoded by its own Decode from offset 272 onward. The length it reports decides where
        /// the channel record starts.
        /// </summary>
        public UNIT_INFO UnitRng;
        /* 设备自带的附属通道 */
        public Chl mChl;  /* UNIT的通道类型, 参考通道类型定义*/
        /// <summary>
        /// Decoded last, from whatever bytes follow the 19-byte channel record.
        /// </summary>
        public ChlBarcodeS barcodeS;

        /// <summary>
        /// Creates every nested part up front, because Decode writes into devInfo, subDevInfo and
        /// mChl and calls Decode on UnitRng and barcodeS without null checks.
        /// </summary>
        public DeviceInfo()
        {
            /* 初始化 */
            btDevType = 0;
            btHistDel = 0;
            btUnitID = 0;
            btChlID = 0;
            // Kept only until Decode overwrites it from packet bytes 4-5.
            wVerSWJ = 19;                                                       /* 设备的软件版本号 */
            m_dwMidNuid = 0;                                                    /* 设备的内部唯一识别ID, 由MACHINE进行赋值。 */
            m_dwUnitNuid = 0;                                                   /* 设备Unit的内部唯一识别ID, 由MACHINE进行赋值。 */
            m_wDevId = 0;
            devInfo = new DeviceVerInfo();
            subDevInfo = new DeviceVerInfo();
            UnitRng = new UNIT_INFO();
            /* 设备自带的附属通道 */
            mChl = new Chl(0); /* UNIT的通道类型, 参考通道类型定义*/
            barcodeS = new ChlBarcodeS();
        }

        /// <summary>
        /// 序列化通道的当前状态数据到CDevice数据包
        /// </summary>
        /// <param name="binStream"></param>
        /// <param name="nMaxBufLen">数据包最大长度</param>
        /// <param name="strError"></param>
        /// <returns>序列化的数据长度</returns>
        public int Encode(BinaryWriter binStream, int nMaxBufLen, ref string strError)
        {
            uint startPos = (uint)binStream.BaseStream.Position;
            long curPos = binStream.BaseStream.Position;
            return (int)(binStream.BaseStream.Position - startPos);
        }

        /// <summary>
        /// 反序列化CDevice数据包到内存
        /// </summary>
        /// <param name="pData">序列化的数据体</param>
        /// <param name="nMaxBufLen">序列化的数据长度</param>
        /// <param name="strError">返回的错误信息</param>
        /// <returns>反序列化后数据长度 返回小于0值是失败 大于0值是成功</returns>
        public unsafe int Decode(byte[] pData, int nMaxBufLen, ref string strError)
        {
            /* 枚举协议包版本对应的数据长度 0=1.0版本 1=*/
            int[] arrVerPacLen = { 24, 168, 0, 0};

            // Caps the claimed length at the array size, so every bound check below also keeps
            // indexing inside pData. For example, a 300-byte array passed with nMaxBufLen 500 is
            // treated as 300 bytes.
            if (nMaxBufLen > pData.Length)
            {
                nMaxBufLen = pData.Length;
            }

            // Only the first table entry is used. 24 equals the bytes read before the next check:
            // the 16-byte identity header plus the 8-byte devInfo block.
            int nLen = arrVerPacLen[0];
            if (nLen > nMaxBufLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nLen.ToString();
                // Every failure path here returns 0. strError then holds two localized texts
                // joined with the available length and the length that was needed.
                return 0;
            }

            int nIndex = 0;
            // Four one-byte fields at offsets 0-3, read without conversion.
            btDevType = pData[nIndex];
            nIndex++;
            btHistDel = pData[nIndex];
            nIndex++;
            btUnitID = pData[nIndex];
            nIndex++;
            btChlID = pData[nIndex];
            nIndex++;

            // BitConverter reads this and every later multi-byte field in the host's byte order.
            wVerSWJ = BitConverter.ToUInt16(pData, nIndex);
            nIndex += 2;

            m_dwMidNuid = BitConverter.ToUInt32(pData, nIndex);
            nIndex += 4;

            m_dwUnitNuid = BitConverter.ToUInt32(pData, nIndex);
            nIndex += 4;

            m_wDevId = BitConverter.ToUInt16(pData, nIndex);
            nIndex += 2;

            devInfo.wDevVer = BitConverter.ToUInt16(pData, nIndex);
            nIndex += 2;

            devInfo.dwDevSN = BitConverter.ToUInt32(pData, nIndex);
            nIndex += 4;

            devInfo.wVerSWJ = BitConverter.ToUInt16(pData, nIndex);
            nIndex += 2;

            // Moves past 120 reserved bytes without reading them, from offset 24 to 144.
            nIndex += 120;      /* RESERVED */

            // The 8-byte subDevInfo block sits at 144-151, so the packet must hold at least 152
            // bytes here.
            if (nIndex + 8 > nMaxBufLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + (nIndex + 8).ToString();
                return 0;
            }
            subDevInfo.wDevVer = BitConverter.ToUInt16(pData, nIndex);
            nIndex += 2;

            subDevInfo.dwDevSN = BitConverter.ToUInt32(pData, nIndex);
            nIndex += 4;

            subDevInfo.wVerSWJ = BitConverter.ToUInt16(pData, nIndex);
            nIndex += 2;

            // Second reserved skip, from offset 152 to 272.
            nIndex += 120;      /* RESERVED */

            // Requires at least one byte at the current offset, because &pData[nIndex] below
            // indexes the array and would throw if nIndex equalled its length. Since nMaxBufLen
            // never exceeds pData.Length, nIndex < nMaxBufLen keeps that index valid.
            if (nIndex >= nMaxBufLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + nIndex.ToString();
                return 0;
            }

            int nDecode = 0;
            // Pins the array so UnitRng.Decode can read through a pointer at the current offset,
            // limited to the bytes left.
            fixed (byte* pTemp = &pData[nIndex])
            {
                nDecode = UnitRng.Decode(pTemp, nMaxBufLen - nIndex, ref strError,false);
                // A zero length from the nested decoder counts as failure, and its message gets a
                // prefix before returning.
                if (nDecode == 0)
                {
                    strError = "m_ChlRng" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + strError;
                    return 0;
                }
                // Moves on by the length the unit range reports. For example, a 40-byte unit range
                // puts the channel record at offset 312.
                nIndex += nDecode;
            }

            // The channel record takes 19 bytes (2+1+1+2+4+4+1+1+1+1+1). Using >= also demands one
            // more byte for barcodeS, so with nIndex 312 the packet must hold at least 332 bytes.
            if (nIndex + 19 >= nMaxBufLen)
            {
                strError = multLangMng.GetLangStr(EnumLangID.Include_Bar_PacketInfo) + nMaxBufLen.ToString() + "," + multLangMng.GetLangStr(EnumLangID.Include_TestInfo_Indq) + (nIndex + 19).ToString();
                return 0;
            }

            mChl.m_wDevId = BitConverter.ToUInt16(pData, nIndex);
            nIndex += 2;

            mChl.m_btDevType = pData[nIndex];
            nIndex += 1;

            mChl.m_btVerBranch = pData[nIndex];
            nIndex += 1;

            mChl.m_wVerSWJ = BitConverter.ToUInt16(pData, nIndex);
            nIndex += 2;

            mChl.m_dwMidNuid = BitConverter.ToUInt32(pData, nIndex);
            nIndex += 4;

            mChl.m_dwUnitNuid = BitConverter.ToUInt32(pData, nIndex);
            nIndex += 4;

            mChl.m_btUnitID = pData[nIndex];
            nIndex += 1;

            mChl.m_btPhyChlID = pData[nIndex];
            nIndex += 1;

            mChl.m_btChlIDRow = pData[nIndex];
            nIndex += 1;

            mChl.m_btChlIDCol = pData[nIndex];
            nIndex += 1;

            mChl.m_btChlIDAuxChlIndex = pData[nIndex];
            nIndex += 1;

            // Pinned at the first byte after the channel record; the check before the channel
            // fields guarantees that this index exists.
            fixed (byte* pTemp = &pData[nIndex])
            {
                nDecode = barcodeS.Decode(pTemp, nMaxBufLen - nIndex, ref strError);
                if (nDecode == 0)
                {
                    strError = "m_barcode" + multLangMng.GetLangStr(EnumLangID.BuildTest_DecodeFaild) + strError;
                    return 0;
                }
                // Moves on by the length barcodeS reports; a zero result has already returned
                // above.
                nIndex += nDecode;
            }

            // The final offset equals the total number of bytes consumed from pData.
            return nIndex;
        }

    }

}
