/*
 * Holds one bus signal's definition and serializes it to and from a binary stream in a fixed field
 * order. Encode writes the numeric fields, the flags and two fixed-size byte blocks, and with
 * bForName also the full write message and five names. Decode must be called with the same
 * bForName to read that layout back. Names are written as fixed-length char runs that WriteChars
 * pads with '\0' and ReadChars trims, so a decoded name array is only as long as its text.
 * GetValueType takes the data type and bit count out of m_dwBisData to choose the value type that
 * variable IDs are built from.
 */
using System;
using System.IO;
using System.Linq;

namespace PridaLix
{
    //--------
    //总线信号(打包形式): 起始位、帧类型、端序、读写、数据类型、位数、小数位压在 m_dwBisData 里 (DBCBisDataShiftSize)，
    //SMBus/HDQ/I2C 的字节数、命令、地址、刷新率、写标志压在 m_dwMsgID 里 (DBCUnionMsgIDShiftSize)
    //--------
    public class MsgSubPackT
    {
        /// <summary>
        /// Overwritten during ID assignment with the bus type, the value type and the memory index,
        /// so it is only meaningful after that step.
        /// </summary>
        public uint m_dwVarID;              // 变量ID
        public uint m_dwMsgID;              // 报文ID
        public uint m_dwMultiPlexID;        // 多路复用器的变量ID
        public uint m_dwMultiPlexValue;     // 多路复用器值
        public uint m_dwBisData;            // 位数据
        public uint m_dwTrigerID;           // 触发器
        /// <summary>
        /// Together with m_dOffset this decides whether an integer signal is reported as float in
        /// GetValueType: any factor other than 1, or any offset other than 0, makes it float.
        /// </summary>
        public float m_dFactor;             // 系数
        public float m_dOffset;             // 偏移量
        public float m_dMax;
        public float m_dMin;
        public bool m_bIsSwitch;
        public byte m_btShowType;
        public byte[] m_btReserved;
        public byte[] m_vcbtMsgWrite;       // 下发的16字节写报文
        public byte[] m_vcbtFullMsgWrite;   // 完整的写报文
        public char[] m_vcchMsgName;
        public char[] m_vcchName;
        public char[] m_vcchUnitName;
        public char[] m_vcSwitchName;
        public char[] m_vcchUniqueName;

        /// <summary>
        /// Array sizes equal the lengths Encode writes, so a fresh object encodes with no padding
        /// or cutting. The factor starts at 0, which GetValueType treats as a scaled signal.
        /// </summary>
        public MsgSubPackT()
        {
            m_dwVarID = 0;
            m_dwMsgID = 0;
            m_dwMultiPlexID = 0;
            m_dwMultiPlexValue = 0;
            m_dwBisData = 0;
            m_dwTrigerID = 0;
            m_dFactor = 0;
            m_dOffset = 0;
            m_dMax = 0;
            m_dMin = 0;
            m_bIsSwitch = false;
            m_btShowType = 0;
            m_btReserved = new byte[7];
            m_vcbtMsgWrite = new byte[16];
            m_vcbtFullMsgWrite = new byte[64];
            m_vcchMsgName = new char[32];
            m_vcchName = new char[32];
            m_vcchUnitName = new char[8];
            m_vcSwitchName = new char[32];
            m_vcchUniqueName = new char[32];
        }

        /// <summary>
        /// Copies every field; the arrays are duplicated, so the copy's buffers can be changed alone.
        /// </summary>
        public void Copy(MsgSubPackT src)
        {
            m_dwVarID = src.m_dwVarID;
            m_dwMsgID = src.m_dwMsgID;
            m_dwMultiPlexID = src.m_dwMultiPlexID;
            m_dwMultiPlexValue = src.m_dwMultiPlexValue;
            m_dwBisData = src.m_dwBisData;
            m_dwTrigerID = src.m_dwTrigerID;
            m_dFactor = src.m_dFactor;
            m_dOffset = src.m_dOffset;
            m_dMax = src.m_dMax;
            m_dMin = src.m_dMin;
            m_bIsSwitch = src.m_bIsSwitch;
            m_btShowType = src.m_btShowType;
            m_btReserved = (byte[])src.m_btReserved.Clone();
            m_vcbtMsgWrite = (byte[])src.m_vcbtMsgWrite.Clone();
            m_vcbtFullMsgWrite = (byte[])src.m_vcbtFullMsgWrite.Clone();
            m_vcchMsgName = (char[])src.m_vcchMsgName.Clone();
            m_vcchName = (char[])src.m_vcchName.Clone();
            m_vcchUnitName = (char[])src.m_vcchUnitName.Clone();
            m_vcSwitchName = (char[])src.m_vcSwitchName.Clone();
            m_vcchUniqueName = (char[])src.m_vcchUniqueName.Clone();
        }

        /// <summary>
        /// The variable type the signal's value takes: floating types and any scaled signal give
        /// float or double, integer types give s32/u32 (u64 past 32 bits), strings a string slot.
        /// </summary>
        public TagValueType GetValueType()
        {
            // Each field is masked out of m_dwBisData first and then shifted down to bit 0, so the
            // other packed fields never leak into the result.
            DBCValueType btDataType = (DBCValueType)((m_dwBisData & (uint)DBCBisDataShiftSize.eDataTypeMask) >> (int)DBCBisDataShiftSize.eShift_DataType);
            uint dwBisCount = (m_dwBisData & (uint)DBCBisDataShiftSize.eBisCountMask) >> (int)DBCBisDataShiftSize.eShift_BisCount;
            if (btDataType == DBCValueType.eDBCValType_Double)
            {
                return TagValueType.eValue_double;
            }
            if (btDataType == DBCValueType.eDBCValType_Float || btDataType == DBCValueType.eDBCValType_FixPoint)
            {
                return TagValueType.eValue_float;
            }
            // Strings are sized by bit count into 16-, 32- or 64-character slots. For example, 200
            // bits is more than 128 and no more than 256, so it gives sz32. Anything above 256
            // bits gives sz64.
            if (btDataType == DBCValueType.eDBCValType_String)
            {
                if (dwBisCount <= 16 * 8)
                {
                    return TagValueType.eValue_sz16;
                }
                return (dwBisCount <= 32 * 8) ? TagValueType.eValue_sz32 : TagValueType.eValue_sz64;
            }
            // Only integer types get this far. A scale turns them into float, for example a factor
            // of 0.1 on a 12-bit unsigned signal. This test comes before the width check, so a
            // scaled 48-bit signal is float rather than u64.
            if (m_dFactor != 1.0f || m_dOffset != 0.0f)
            {
                return TagValueType.eValue_float;
            }
            // Unscaled integers wider than 32 bits become u64 whatever their sign; a 48-bit signed
            // signal gives u64, not s32.
            if (dwBisCount > 32)
            {
                return TagValueType.eValue_u64;
            }
            return (btDataType == DBCValueType.eDBCValType_Signed) ? TagValueType.eValue_s32 : TagValueType.eValue_u32;
        }

        //// 编码过程: 下发文件(bForName=false)只写设备需要的量，工步文件(bForName=true)另写名称和完整写报文
        public uint Encode(BinaryWriter binStream, TagBusType btDBCMode, EnumVerSWJ eVerSWJ, ref string strError, bool bForName)
        {
            // The return value is the number of bytes written since this position, so a caller can
            // check or skip the record size.
            long lngStart = binStream.BaseStream.Position;

            // In the fixed part, six uints and four floats take 40 bytes. The switch flag, the
            // show type, 7 reserved bytes and 16 write bytes follow, making 65 bytes in all.
            binStream.Write(m_dwVarID);
            binStream.Write(m_dwMsgID);
            binStream.Write(m_dwMultiPlexID);
            binStream.Write(m_dwMultiPlexValue);
            binStream.Write(m_dwBisData);
            binStream.Write(m_dwTrigerID);
            binStream.Write(m_dFactor);
            binStream.Write(m_dOffset);
            binStream.Write(m_dMax);
            binStream.Write(m_dMin);
            binStream.Write((byte)(m_bIsSwitch ? 1 : 0));
            binStream.Write(m_btShowType);
            // WriteBytes pads or cuts to the exact length, so the record size never depends on how
            // long the arrays are.
            WriteBytes(binStream, m_btReserved, 7);
            WriteBytes(binStream, m_vcbtMsgWrite, 16);

            if (bForName)
            {
                // Names are written as chars through the writer's encoding. With one byte per
                // char, the 136 chars add 136 bytes after the 64-byte full message.
                WriteBytes(binStream, m_vcbtFullMsgWrite, 64);
                WriteChars(binStream, m_vcchMsgName, 32);
                WriteChars(binStream, m_vcchName, 32);
                WriteChars(binStream, m_vcchUnitName, 8);
                WriteChars(binStream, m_vcSwitchName, 32);
                WriteChars(binStream, m_vcchUniqueName, 32);
            }
            return (uint)(binStream.BaseStream.Position - lngStart);
        }

        //// 解码过程: 与 Encode 同序，返回读取的字节数，0 表示失败
        public int Decode(BinaryReader binStream, TagBusType btDBCMode, EnumVerSWJ eVerSWJ, ref string strError, bool bForName)
        {
            long lngStart = binStream.BaseStream.Position;
            // A read past the end of the stream throws EndOfStreamException. The catch below turns
            // it into a 0 result with an error text. Fields read before the failure stay
            // overwritten.
            try
            {
                m_dwVarID = binStream.ReadUInt32();
                m_dwMsgID = binStream.ReadUInt32();
                m_dwMultiPlexID = binStream.ReadUInt32();
                m_dwMultiPlexValue = binStream.ReadUInt32();
                m_dwBisData = binStream.ReadUInt32();
                m_dwTrigerID = binStream.ReadUInt32();
                m_dFactor = binStream.ReadSingle();
                m_dOffset = binStream.ReadSingle();
                m_dMax = binStream.ReadSingle();
                m_dMin = binStream.ReadSingle();
                m_bIsSwitch = binStream.ReadByte() != 0;
                m_btShowType = binStream.ReadByte();
                // BinaryReader.ReadBytes returns fewer bytes at the end of the stream instead of
                // throwing, so these two arrays can come back shorter than their sizes.
                m_btReserved = binStream.ReadBytes(7);
                m_vcbtMsgWrite = binStream.ReadBytes(16);

                if (bForName)
                {
                    m_vcbtFullMsgWrite = binStream.ReadBytes(64);
                    // ReadChars throws when fewer chars arrive than asked for, and the catch turns
                    // that into a 0 result.
                    m_vcchMsgName = ReadChars(binStream, 32);
                    m_vcchName = ReadChars(binStream, 32);
                    m_vcchUnitName = ReadChars(binStream, 8);
                    m_vcSwitchName = ReadChars(binStream, 32);
                    m_vcchUniqueName = ReadChars(binStream, 32);
                }
            }
            catch (EndOfStreamException)
            {
                strError = "MsgSubPackT解包失败";
                return 0;
            }
            // On success this equals what Encode returned for the same bForName, as long as the
            // reader and the writer use the same encoding.
            return (int)(binStream.BaseStream.Position - lngStart);
        }

        internal static void WriteBytes(BinaryWriter binStream, byte[] vcbt, int nLen)
        {
            // A fresh zeroed buffer of nLen bytes receives at most nLen bytes of the source. A
            // 10-byte array written with nLen 16 gives 10 bytes plus 6 zeros, and a 20-byte array
            // is cut to 16.
            byte[] vcOut = new byte[nLen];
            Array.Copy(vcbt, vcOut, Math.Min(nLen, vcbt.Length));
            binStream.Write(vcOut);
        }

        // 名称按固定字符数写入，多余截断，不足补 '\0'
        internal static void WriteChars(BinaryWriter binStream, char[] vcch, int nLen)
        {
            char[] vcOut = new char[nLen];
            Array.Copy(vcch, vcOut, Math.Min(nLen, vcch.Length));
            binStream.Write(vcOut);
        }

        internal static byte[] ReadBytes(BinaryReader binStream, int nLen)
        {
            byte[] vcbt = binStream.ReadBytes(nLen);
            if (vcbt.Length < nLen)
            {
                throw new EndOfStreamException();
            }
            return vcbt;
        }

        internal static char[] ReadChars(BinaryReader binStream, int nLen)
        {
            // The count is in chars, not bytes, so how many bytes are consumed depends on the
            // reader's encoding.
            char[] vcch = binStream.ReadChars(nLen);
            if (vcch.Length < nLen)
            {
                throw new EndOfStreamException();
            }
            // Strips '\0' from both ends, so a 32-char field holding 5 letters returns a 5-char
            // array. WriteChars pads it back to full length when it is encoded again.
            return new string(vcch).Trim('\0').ToCharArray();
        }
    }
}
