/*
 * Holds in-memory descriptions of bus messages, their sub-packs and attributes, and converts a
 * sub-pack to and from MsgSubPackT, whose message ID and data fields are bit-packed words.
 * TransSubPackToPackT packs the fields according to the bus mode, and ResverSubPackTToPack unpacks
 * them with matching masks, so the two must always agree on the bit layout. The Copy methods
 * assign array fields by reference, so source and copy share their name and buffer arrays.
 * MsgPack.CopyDeep builds on MsgSubPack.Copy and then clones each array to break that sharing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PridaLix
{
    /// <summary>
    /// One entry of a message. The char arrays are fixed-size name buffers and the byte arrays are
    /// write buffers; their sizes come from the initializers and the constructor, and nothing
    /// enforces them when Copy or ResverSubPackTToPack replaces an array.
    /// </summary>
    public class MsgSubPack
    {
        public uint m_dwBusVarID;				// 包id
        public uint m_dwMsgID;				// ID号
        public uint m_dwMultiPlexID;				// 多路复用器
        public uint m_dwMultiPlexValue;				// 多路复用器值
        public uint m_dwTrigerID;				// 触发器
        /// <summary>
        /// Packed into bits 0-8 of the data word, and unpacking keeps only those 9 bits, so only
        /// 0-511 survives a round trip.
        /// </summary>
        public UInt32 m_dwStartBit = 0;	//起始位
        /// <summary>
        /// Packed into bits 16-24 of the data word, which is why TransSubPackToPackT clamps it to
        /// 511.
        /// </summary>
        public UInt32 m_dwBisCount = 0;	// 数据长度
        public UInt32 m_dwUnit;		//单位
        public bool m_bIsSwitch = false;
        public bool m_bHasSwitch = false;
        public bool m_bWatch;
        public bool m_bSpaceRow;
        public TagBusType m_btTrafMode = TagBusType.eModeInvalid;	//总线类型
        public Byte m_btFramType = 0;	//帧类型
        public Byte m_btInterface;		//接口类型
        /// <summary>
        /// For SMBus, HDQ and I2C this goes into bits 29-30 of the packed ID, and unpacking reads
        /// two bits back, so only 0-3 round-trips.
        /// </summary>
        public Byte m_btUpdateRate = 2;	//更新率
        public Byte m_btDataMode = 0;	//数据模式
        public DBCValueType m_btDataType;	//数据类型
        public byte m_btReadAccess = 1;
        public byte m_btWriteAccess = 1;
        /// <summary>
        /// Packed into bits 25-29 of the data word, so only 0-31 round-trips.
        /// </summary>
        public byte m_btFixPoint = 0;	//小数点位数
        /// <summary>
        /// Together with m_btAddress and m_btToWrite, this is packed into the message ID for SMBus,
        /// HDQ and I2C only; it is not carried over for CAN.
        /// </summary>
        public byte m_btMsgByteCount = 0;
        public byte m_btAddress = 0;
        public byte[] m_vcbtWriteMsg = new byte[16];
        public byte[] m_vcbtFullMsgWrite = new byte[64];
        public double m_dFactor = 0; //系数
        public double m_dOffset = 0; //偏移量
        public double m_dMax = 0;
        public double m_dMin = 0;
        public double m_dDefine;
        public byte m_btToWrite = 0;
        public byte m_btShowType = 0;
        public byte[] m_btReserved = new byte[7];
        public char[] m_vcchUnitName = new char[8];	//单位
        public char[] m_vcchName = new char[32];// 子信号名
        public char[] m_vcchMsgName = new char[32]; // 名称
        public char[] m_vcchComment = new char[32];
        public char[] m_vcSwitchName = new char[32];
        public char[] m_vcchUniqueName = new char[32];
        /// <summary>
        /// Resets every field to the same default as its initializer and re-creates every array.
        /// The one addition is m_btDataType, which starts as eDBCValType_UnSigned instead of the
        /// enum's default.
        /// </summary>
        public MsgSubPack()
        {
            m_dwBusVarID = 0;
            m_dwMsgID = 0;
            m_dwMultiPlexID = 0;
            m_dwMultiPlexValue = 0;
            m_dwTrigerID = 0;
            m_btUpdateRate = 2;
            m_dwStartBit = 0;
            m_dwBisCount = 0;
            m_dwUnit = 0;
            m_bIsSwitch = false;
            m_bHasSwitch = false;
            m_bWatch = false;
            m_bSpaceRow = false;
            m_btTrafMode = TagBusType.eModeInvalid;
            m_btFramType = 0;
            m_btInterface = 0;
            m_btDataMode = 0;
            m_btDataType = DBCValueType.eDBCValType_UnSigned;
            m_btReadAccess = 1;
            m_btWriteAccess = 1;
            m_btFixPoint = 0;
            m_btMsgByteCount = 0;
            m_btAddress = 0;
            m_dFactor = 0.0;
            m_dOffset = 0.0;
            m_dMax = 0.0;
            m_dMin = 0.0;
            m_dDefine = 0.0;
            m_btToWrite = 0;
            m_btShowType = 0;
            m_vcchUnitName = new char[8];
            m_vcchName = new char[32];
            m_vcchMsgName = new char[32];
            m_vcchComment = new char[32];
            m_vcSwitchName = new char[32];
            m_vcchUniqueName = new char[32];
            m_vcbtWriteMsg = new byte[16];
            m_vcbtFullMsgWrite = new byte[64];
            m_btReserved = new byte[7];
        }
        /// <summary>
        /// Fills msgSubPackT from this object: the ID as chosen by btDBCMode, one packed data word,
        /// float-narrowed scaling values and shared arrays. For a mode other than CAN, SMBus, HDQ
        /// or I2C, the target's ID is not written. m_dwBusVarID, m_dwMultiPlexID, m_dwUnit,
        /// m_dDefine, m_vcchComment and the interface, bus type and view flags are not carried
        /// over.
        /// </summary>
        public void TransSubPackToPackT(ref MsgSubPackT msgSubPackT, TagBusType btDBCMode)
        {
            //1.id
            if (TagBusType.eModeCanBus == btDBCMode)
            {
                // For CAN, the stored ID is passed through unchanged.
                msgSubPackT.m_dwMsgID = m_dwMsgID;
            }
            else if ((TagBusType.eModeSMBus == btDBCMode) || (TagBusType.eModeHDQ == btDBCMode) || (TagBusType.eModeI2C == btDBCMode))
            {
                // ID layout is bits 0-7 byte count, bits 8-15 the low byte of m_dwMsgID, bits
                // 16-23 address, bits 29-30 update rate and bit 31 the write flag. For example,
                // byte count 2, ID 0x16, address 0x0B, rate 2 and write flag 0 give 0x02 | 0x1600
                // | 0x0B0000 | 0x40000000 = 0x400B1602.
                uint _dwNewMsgID = 0;
                UInt32 _Expect = m_dwMsgID;
                UInt32 _MsgByteCount = m_btMsgByteCount;
                UInt32 _UpdateRate = m_btUpdateRate;
                UInt32 _Address = m_btAddress;
                UInt32 _ToWrite = m_btToWrite;


                _dwNewMsgID |= (_MsgByteCount & 0xff) << 0;
                // Only the low byte of m_dwMsgID fits, so IDs above 0xFF lose their upper bits in
                // this mode.
                _dwNewMsgID |= ((_Expect) & 0xff) << 8;
                _dwNewMsgID |= ((_Address) & 0xff) << 16;
                _dwNewMsgID |= (_UpdateRate) << 29;
                _dwNewMsgID |= (_ToWrite) << 31;

                msgSubPackT.m_dwMsgID = _dwNewMsgID;
            }
            //3. data
            UInt32 _dwStartBit = m_dwStartBit;
            UInt32 _dwFrameType = m_btFramType;
            UInt32 _dwDataMode = m_btDataMode;
            UInt32 _dwReadAccess = m_btReadAccess;
            UInt32 _dwWriteAccess = m_btWriteAccess;
            UInt32 _dwDataType = (byte)m_btDataType;
            UInt32 _dwFixPoint = m_btFixPoint;
            // Clamping writes back into this object, so packing changes m_dwBisCount as a side
            // effect. The 9-bit field at bits 16-24 holds at most 511, so larger widths are
            // clamped to 511.
            if (m_dwBisCount >= 512)
                m_dwBisCount = 511;
            UInt32 _dwBitCount = m_dwBisCount;
            UInt32 _dwData = 0;
            // Data word layout is start bit 0-8, frame type 9, data mode 10, read access 11, write
            // access 12, data type 13-15, bit count 16-24 and fix point 25-29. For example, start
            // 8, read and write 1, type value 0, count 16 and fix point 2 give 0x8 | 0x800 |
            // 0x1000 | 0x100000 | 0x4000000 = 0x04101808.
            _dwData |= _dwStartBit;
            _dwData |= _dwFrameType << 9;
            _dwData |= _dwDataMode << 10;
            _dwData |= _dwReadAccess << 11;
            _dwData |= _dwWriteAccess << 12;
            _dwData |= _dwDataType << 13;
            _dwData |= _dwBitCount << 16;
            _dwData |= _dwFixPoint << 25;
            msgSubPackT.m_dwBisData = _dwData;
            msgSubPackT.m_dwTrigerID = m_dwTrigerID;

            // Cast to float, so the values carry only single precision; after a round trip 0.1
            // comes back as about 0.10000000149.
            msgSubPackT.m_dFactor = (float)m_dFactor;
            msgSubPackT.m_dOffset = (float)m_dOffset;
            msgSubPackT.m_bIsSwitch = m_bIsSwitch;
            msgSubPackT.m_dMax = (float)m_dMax;
            msgSubPackT.m_dMin = (float)m_dMin;
            // Arrays are handed over by reference, so later writes into a name or buffer through
            // either object show up in the other.
            msgSubPackT.m_vcchMsgName = m_vcchMsgName;
            msgSubPackT.m_vcSwitchName = m_vcSwitchName;
            msgSubPackT.m_vcchName = m_vcchName;
            msgSubPackT.m_vcchUnitName = m_vcchUnitName;
            msgSubPackT.m_dwMultiPlexValue = m_dwMultiPlexValue;
            msgSubPackT.m_btShowType = m_btShowType;
            msgSubPackT.m_btReserved = m_btReserved;
            msgSubPackT.m_vcbtMsgWrite = m_vcbtWriteMsg;
            msgSubPackT.m_vcbtFullMsgWrite = m_vcbtFullMsgWrite;
            msgSubPackT.m_vcchUniqueName = m_vcchUniqueName;
        }
        /// <summary>
        /// Reverses TransSubPackToPackT using the same bus-mode rules and bit masks, writing the
        /// results into this object. Fields that the packed form does not carry keep their current
        /// values, and for an unlisted bus mode m_dwMsgID is left as it was.
        /// </summary>
        public void ResverSubPackTToPack(MsgSubPackT msgSubPackT, TagBusType btDBCMode)
        {
            if (TagBusType.eModeCanBus == btDBCMode)
            {
                m_dwMsgID = msgSubPackT.m_dwMsgID;
            }
            else if ((TagBusType.eModeSMBus == btDBCMode) || (TagBusType.eModeHDQ == btDBCMode) || (TagBusType.eModeI2C == btDBCMode))
            {
                // Unpacks the layout built by TransSubPackToPackT; bits 24-28 are ignored. For
                // example, 0x400B1602 gives byte count 2, ID 0x16, address 0x0B, rate 2 and write
                // flag 0.
                uint _dwNewMsgID = msgSubPackT.m_dwMsgID;
                m_btMsgByteCount = (byte)((_dwNewMsgID & 0x000000ff) >> 0);
                m_dwMsgID = (_dwNewMsgID & 0x0000ff00) >> 8;
                m_btAddress = (byte)((_dwNewMsgID & 0x00ff0000) >> 16);
                // Mask 0x60000000 keeps bits 29-30, so the rate comes back as 0-3.
                m_btUpdateRate = (byte)((_dwNewMsgID & 0x60000000) >> 29);
                m_btToWrite = (byte)((_dwNewMsgID & 0x80000000) >> 31);
            }

            UInt32 _dwData = msgSubPackT.m_dwBisData;
            UInt32 _dwStartBit = _dwData;
            // Each field is isolated with its own mask and then shifted down; 0x04101808 yields
            // start 8, read and write 1, type 0, count 16 and fix point 2.
            m_dwStartBit = (_dwStartBit & 0x1FF);
            UInt32 _dwFrameType = _dwData;
            m_btFramType = (byte)((_dwFrameType & 0x200) >> 9);
            UInt32 _dwDataMode = _dwData;
            m_btDataMode = (byte)((_dwDataMode & 0x400) >> 10);
            UInt32 _dwReadAccess = _dwData;
            m_btReadAccess = (byte)((_dwReadAccess & 0x800) >> 11);
            UInt32 _dwWriteAccess = _dwData;
            m_btWriteAccess = (byte)((_dwWriteAccess & 0x1000) >> 12);
            UInt32 _dwDataType = _dwData;
            // Three bits give raw values 0-7, and the value is cast to DBCValueType without a
            // range check.
            m_btDataType = (DBCValueType)(byte)((_dwDataType & 0xE000) >> 13);
            UInt32 _dwBitCount = _dwData;
            m_dwBisCount = ((_dwBitCount & 0x1FF0000) >> 16);
            UInt32 _dwFixPoint = _dwData;
            m_btFixPoint = (byte)((_dwFixPoint & 0x3E000000) >> 25);

            m_dwTrigerID = msgSubPackT.m_dwTrigerID;

           
            // These come back from single precision, so values set before packing may differ
            // slightly.
            m_dFactor = msgSubPackT.m_dFactor;
            m_dOffset = msgSubPackT.m_dOffset;
            m_dMax = msgSubPackT.m_dMax;
            m_dMin = msgSubPackT.m_dMin;
            m_bIsSwitch = msgSubPackT.m_bIsSwitch;
            // Takes the arrays by reference, so this object and msgSubPackT share them afterwards.
            m_vcchMsgName = msgSubPackT.m_vcchMsgName;
            m_vcSwitchName = msgSubPackT.m_vcSwitchName;
            m_vcchName = msgSubPackT.m_vcchName;
            m_vcchUnitName = msgSubPackT.m_vcchUnitName;
            m_dwMultiPlexValue = msgSubPackT.m_dwMultiPlexValue;
            m_btShowType = msgSubPackT.m_btShowType;
            m_btReserved = msgSubPackT.m_btReserved;
            m_vcbtWriteMsg = msgSubPackT.m_vcbtMsgWrite;
            m_vcbtFullMsgWrite = msgSubPackT.m_vcbtFullMsgWrite;
            m_vcchUniqueName = msgSubPackT.m_vcchUniqueName;
        }
        /// <summary>
        /// Copies every field, but arrays are assigned by reference, so both objects share the same
        /// name and buffer arrays. CopyDeep clones them afterwards to get independent copies.
        /// </summary>
        public void Copy(MsgSubPack srcMsgSubPack)
        {
            m_dwBusVarID = srcMsgSubPack.m_dwBusVarID;
            m_dwMsgID = srcMsgSubPack.m_dwMsgID;
            m_dwMultiPlexID = srcMsgSubPack.m_dwMultiPlexID;
            m_dwMultiPlexValue = srcMsgSubPack.m_dwMultiPlexValue;
            m_dwTrigerID = srcMsgSubPack.m_dwTrigerID;
            m_dwStartBit = srcMsgSubPack.m_dwStartBit;
            m_dwBisCount = srcMsgSubPack.m_dwBisCount;
            m_dwUnit = srcMsgSubPack.m_dwUnit;
            m_bIsSwitch = srcMsgSubPack.m_bIsSwitch;
            m_bHasSwitch = srcMsgSubPack.m_bHasSwitch;
            m_bWatch = srcMsgSubPack.m_bWatch;
            m_bSpaceRow = srcMsgSubPack.m_bSpaceRow;
            m_btTrafMode = srcMsgSubPack.m_btTrafMode;
            m_btFramType = srcMsgSubPack.m_btFramType;
            m_btInterface = srcMsgSubPack.m_btInterface;
            m_btUpdateRate = srcMsgSubPack.m_btUpdateRate;
            m_btDataMode = srcMsgSubPack.m_btDataMode;
            m_btDataType = srcMsgSubPack.m_btDataType;
            m_btAddress = srcMsgSubPack.m_btAddress;
            m_btReadAccess = srcMsgSubPack.m_btReadAccess;
            m_btWriteAccess = srcMsgSubPack.m_btWriteAccess;
            m_btToWrite = srcMsgSubPack.m_btToWrite;
            m_dFactor = srcMsgSubPack.m_dFactor;
            m_dOffset = srcMsgSubPack.m_dOffset;
            m_dMax = srcMsgSubPack.m_dMax;
            m_dMin = srcMsgSubPack.m_dMin;
            m_dDefine = srcMsgSubPack.m_dDefine;
            m_btMsgByteCount = srcMsgSubPack.m_btMsgByteCount;
            m_btFixPoint = srcMsgSubPack.m_btFixPoint;
            m_vcchUnitName = srcMsgSubPack.m_vcchUnitName;
            m_vcchMsgName = srcMsgSubPack.m_vcchMsgName;
            m_vcchComment = srcMsgSubPack.m_vcchComment;
            m_vcchName = srcMsgSubPack.m_vcchName;
            m_btShowType = srcMsgSubPack.m_btShowType;
            m_btReserved = srcMsgSubPack.m_btReserved;
            m_vcbtWriteMsg = srcMsgSubPack.m_vcbtWriteMsg;
            m_vcbtFullMsgWrite = srcMsgSubPack.m_vcbtFullMsgWrite;
            m_vcSwitchName = srcMsgSubPack.m_vcSwitchName;
            m_vcchUniqueName = srcMsgSubPack.m_vcchUniqueName;
        }
        /// <summary>
        /// Compares a subset of fields: ID, start bit, bit count, multiplexer value, write flag,
        /// both write buffers and the three names. Other fields such as factor, offset, limits,
        /// data type and bus type are ignored, so two entries that differ only in those still count
        /// as equal.
        /// </summary>
        public bool bIsSame(MsgSubPack srcMsgSubPack)
        {
            // The strings are built from whole arrays, including trailing '\0' padding. Names
            // match only when their padding matches as well, not just the visible text.
            String msgName = new String(m_vcchMsgName);
            String name = new String(m_vcchName);
            String uniqueName = new String(m_vcchUniqueName);
            if (m_dwMsgID != srcMsgSubPack.m_dwMsgID)
                return false;
            if (m_dwStartBit != srcMsgSubPack.m_dwStartBit)
                return false;
            if (m_dwBisCount != srcMsgSubPack.m_dwBisCount)
                return false;
            if (m_dwMultiPlexValue != srcMsgSubPack.m_dwMultiPlexValue)
                return false;
            if (m_btToWrite != srcMsgSubPack.m_btToWrite)
                return false;
            // Write buffers are compared byte by byte.
            if (!SameBytes(m_vcbtWriteMsg, srcMsgSubPack.m_vcbtWriteMsg))
                return false;
            if (!SameBytes(m_vcbtFullMsgWrite, srcMsgSubPack.m_vcbtFullMsgWrite))
                return false;
            if (!msgName.Equals(new String(srcMsgSubPack.m_vcchMsgName)))
                return false;
            if (!name.Equals(new String(srcMsgSubPack.m_vcchName)))
                return false;
            if (!uniqueName.Equals(new String(srcMsgSubPack.m_vcchUniqueName)))
                return false;

            return true;
        }
        /// <summary>
        /// True when both are the same reference or both are null. False when only one is null.
        /// Otherwise true when length and every byte match.
        /// </summary>
        private static bool SameBytes(byte[] a, byte[] b)
        {
            if (a == b)
                return true;
            if (a == null || b == null)
                return false;
            return a.SequenceEqual(b);
        }
    }
    /// <summary>
    /// A named attribute value tied to a message ID, held as an int, a double and a string side by
    /// side; btDataType and btObjectType are stored but not read here.
    /// </summary>
    public class AttributePack
    {
        public byte btDataType;
        public byte btObjectType;
        public UInt32 dwMsgID;
        public int nValue;
        public double dValue;
        public string strValue;
        public char[] m_vcchName = null;
        public char[] m_vcchSigName = null;
        public AttributePack()
        {
            btDataType = 0;
            btObjectType = 0;
            nValue = 0;
            dValue = 0;
            dwMsgID = 0;
            strValue = "";
            m_vcchName = new char[32];
            m_vcchSigName = new char[32];
        }
        /// <summary>
        /// Copies every field; the two char arrays are shared with hAttributePack, not duplicated.
        /// </summary>
        public void Copy(AttributePack hAttributePack)
        {
            btDataType = hAttributePack.btDataType;
            btObjectType = hAttributePack.btObjectType;
            dwMsgID = hAttributePack.dwMsgID;
            nValue = hAttributePack.nValue;
            dValue = hAttributePack.dValue;
            strValue = hAttributePack.strValue;
            m_vcchName = hAttributePack.m_vcchName;
            m_vcchSigName = hAttributePack.m_vcchSigName;
        }
    }
    /// <summary>
    /// A message with its list of sub-packs. The constructor always creates the list and both name
    /// arrays, which CopyDeep relies on for the destination.
    /// </summary>
    public class MsgPack
    {
        public uint m_dwMsgID;
        public TagBusType m_btTrafMode = TagBusType.eModeInvalid;
        public byte m_btFramType;
        public byte m_btDataByte;
        public byte m_btInterface;
        public byte m_btHasMultSw;
        public uint m_dwCountmValue;
        public List<MsgSubPack> m_vcMsgSubPack = null;
        public char[] m_vcchName = null;
        public char[] m_vcchComment= null;
        public byte m_btShowInfo;
        public MsgPack()
        {
            m_dwMsgID = 0;
            m_btTrafMode = TagBusType.eModeInvalid;
            m_btFramType = 0;
            m_btDataByte = 0;
            m_btInterface = 0;
            m_btHasMultSw = 0;
            m_dwCountmValue = 0;
            m_vcchName = new char[32];
            m_vcchComment = new char[32];
            m_btShowInfo = 0;
            m_vcMsgSubPack = new List<MsgSubPack>();
        }
        /// <summary>
        /// New sub-pack objects are created, and the name, comment and sub-pack arrays are
        /// duplicated, so the copy shares no arrays with the source.
        /// </summary>
        public void CopyDeep(ref MsgPack dstMsgPack)
        {
            dstMsgPack.m_dwMsgID = m_dwMsgID;
            dstMsgPack.m_btTrafMode = m_btTrafMode;
            dstMsgPack.m_btFramType = m_btFramType;
            dstMsgPack.m_btDataByte = m_btDataByte;
            dstMsgPack.m_btInterface = m_btInterface;
            dstMsgPack.m_btHasMultSw = m_btHasMultSw;
            dstMsgPack.m_btShowInfo = m_btShowInfo;
            dstMsgPack.m_dwCountmValue = m_dwCountmValue;
            dstMsgPack.m_vcchName = CloneArr(m_vcchName);
            dstMsgPack.m_vcchComment = CloneArr(m_vcchComment);
            // Appends to the destination list without clearing it, so entries already in
            // dstMsgPack remain ahead of the copied ones. The destination list must be non-null,
            // as the constructor makes it.
            for (int i = 0; i < m_vcMsgSubPack.Count; i++)
            {
                MsgSubPack pMsgSubPack = new MsgSubPack();
                pMsgSubPack.Copy(m_vcMsgSubPack[i]);
                // MsgSubPack.Copy left these arrays shared with the source entry, so each one is
                // cloned here to make the new entry independent.
                pMsgSubPack.m_vcchUnitName = CloneArr(pMsgSubPack.m_vcchUnitName);
                pMsgSubPack.m_vcchMsgName = CloneArr(pMsgSubPack.m_vcchMsgName);
                pMsgSubPack.m_vcchComment = CloneArr(pMsgSubPack.m_vcchComment);
                pMsgSubPack.m_vcchName = CloneArr(pMsgSubPack.m_vcchName);
                pMsgSubPack.m_btReserved = CloneArr(pMsgSubPack.m_btReserved);
                pMsgSubPack.m_vcbtWriteMsg = CloneArr(pMsgSubPack.m_vcbtWriteMsg);
                pMsgSubPack.m_vcbtFullMsgWrite = CloneArr(pMsgSubPack.m_vcbtFullMsgWrite);
                pMsgSubPack.m_vcSwitchName = CloneArr(pMsgSubPack.m_vcSwitchName);
                pMsgSubPack.m_vcchUniqueName = CloneArr(pMsgSubPack.m_vcchUniqueName);
                dstMsgPack.m_vcMsgSubPack.Add(pMsgSubPack);
            }
        }
        /// <summary>
        /// Array.Clone makes a new array of the same length; for char and byte elements this is a
        /// full independent copy. A null input stays null instead of throwing.
        /// </summary>
        private static T[] CloneArr<T>(T[] src)
        {
            return src == null ? null : (T[])src.Clone();
        }
    }
}
