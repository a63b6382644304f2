/*
 * Holds a step's SMBus setting as it is edited and stored in the step file: a read, write or
 * write-and-verify at a device address, with literal or variable-based write and verify values.
 * Clone and CopyClone make copies that share no buffer with the source. Encode and Decode use the
 * same field order, passing the buffers through MsgSubPackT at sizes 64 and 32. Decode returns 0
 * and sets strError if the stream ends early. SetSMB.TransToSMB later turns the setting into the
 * device command and leaves out the names.
 */
using System;
using System.IO;

namespace PridaLix
{
    //--------
    //工步结束时的 SMBus 设定: 对设备地址读、写或写后校验
    //--------
    public class SetSMBSt
    {
        public uint dwUniqueIndex;          // 序号，0 表示未设定
        public byte btDeviceAddr;           // 设备地址
        public byte btReadWrite;            // EnumSMBFlag: 1 读, 2 写, 3 写并校验
        public byte btActionAddr;           // 读写地址
        public byte btActionBytes;          // 读写字节数
        public bool bWriteVar;              // 写值为变量
        public uint dwWriteVarID;
        public byte btWriteDataSrc;         // 1 自定义变量, 2 DBC变量
        public int nWriteVal;
        public byte[] m_vcbtWriteVal;
        public char[] m_vcWriteVarName;
        public bool bReadVerify;            // 校验
        public byte btVerifyAddr;           // 回读地址
        public byte btVerifyBytes;          // 回读字节数
        public uint dwReadMask;             // 回读掩码
        public uint dwReadbackID;           // 回读值的变量ID
        public bool bVerifyVar;             // 校验值为变量
        public uint dwVerifyVarID;
        public byte btVerifyDataSrc;
        public int nVerifyVal;
        public byte[] m_vcbtVerifyVal;
        public char[] m_vcVerifyVarName;

        /// <summary>
        /// Buffers start at the sizes Encode passes to MsgSubPackT; Decode replaces them with the
        /// arrays it reads.
        /// </summary>
        public SetSMBSt()
        {
            m_vcbtWriteVal = new byte[64];
            m_vcWriteVarName = new char[32];
            m_vcbtVerifyVal = new byte[64];
            m_vcVerifyVarName = new char[32];
        }

        /// <summary>
        /// Copies every field into dst; the buffers are duplicated.
        /// </summary>
        public void Clone(ref SetSMBSt dst)
        {
            // dst must already exist; every field, buffers included, is replaced rather than
            // filled in.
            dst.dwUniqueIndex = dwUniqueIndex;
            dst.btDeviceAddr = btDeviceAddr;
            dst.btReadWrite = btReadWrite;
            dst.btActionAddr = btActionAddr;
            dst.btActionBytes = btActionBytes;
            dst.bWriteVar = bWriteVar;
            dst.dwWriteVarID = dwWriteVarID;
            dst.btWriteDataSrc = btWriteDataSrc;
            dst.nWriteVal = nWriteVal;
            dst.m_vcbtWriteVal = (byte[])m_vcbtWriteVal.Clone();
            dst.m_vcWriteVarName = (char[])m_vcWriteVarName.Clone();
            dst.bReadVerify = bReadVerify;
            dst.btVerifyAddr = btVerifyAddr;
            dst.btVerifyBytes = btVerifyBytes;
            dst.dwReadMask = dwReadMask;
            dst.dwReadbackID = dwReadbackID;
            dst.bVerifyVar = bVerifyVar;
            dst.dwVerifyVarID = dwVerifyVarID;
            dst.btVerifyDataSrc = btVerifyDataSrc;
            dst.nVerifyVal = nVerifyVal;
            dst.m_vcbtVerifyVal = (byte[])m_vcbtVerifyVal.Clone();
            dst.m_vcVerifyVarName = (char[])m_vcVerifyVarName.Clone();
        }

        public SetSMBSt CopyClone()
        {
            // A fresh instance is the target, so the copy holds buffers of its own.
            SetSMBSt dst = new SetSMBSt();
            Clone(ref dst);
            return dst;
        }

        /// <summary>
        /// Returns the bytes written. Nothing in the stream marks field boundaries, so this order
        /// must match Decode field for field.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            binStream.Write(dwUniqueIndex);
            binStream.Write(btDeviceAddr);
            binStream.Write(btReadWrite);
            binStream.Write(btActionAddr);
            binStream.Write(btActionBytes);
            // BinaryWriter writes a bool as one byte, 1 or 0; ReadBoolean in Decode treats any
            // nonzero byte as true.
            binStream.Write(bWriteVar);
            binStream.Write(dwWriteVarID);
            binStream.Write(btWriteDataSrc);
            binStream.Write(nWriteVal);
            // Passes the size 64 that Decode reads back, keeping the two sides in step.
            MsgSubPackT.WriteBytes(binStream, m_vcbtWriteVal, 64);
            MsgSubPackT.WriteChars(binStream, m_vcWriteVarName, 32);
            binStream.Write(bReadVerify);
            binStream.Write(btVerifyAddr);
            binStream.Write(btVerifyBytes);
            binStream.Write(dwReadMask);
            binStream.Write(dwReadbackID);
            binStream.Write(bVerifyVar);
            binStream.Write(dwVerifyVarID);
            binStream.Write(btVerifyDataSrc);
            binStream.Write(nVerifyVal);
            MsgSubPackT.WriteBytes(binStream, m_vcbtVerifyVal, 64);
            MsgSubPackT.WriteChars(binStream, m_vcVerifyVarName, 32);
            return (uint)(binStream.BaseStream.Position - lngStart);
        }

        /// <summary>
        /// Reads the fields in Encode's order, overwriting this instance. On a short stream, the
        /// fields read before the end keep their new values and the rest keep their old ones.
        /// </summary>
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            try
            {
                dwUniqueIndex = binStream.ReadUInt32();
                btDeviceAddr = binStream.ReadByte();
                btReadWrite = binStream.ReadByte();
                btActionAddr = binStream.ReadByte();
                btActionBytes = binStream.ReadByte();
                bWriteVar = binStream.ReadBoolean();
                dwWriteVarID = binStream.ReadUInt32();
                btWriteDataSrc = binStream.ReadByte();
                nWriteVal = binStream.ReadInt32();
                // The returned array replaces the reference, so the buffer the constructor made is
                // no longer used.
                m_vcbtWriteVal = MsgSubPackT.ReadBytes(binStream, 64);
                m_vcWriteVarName = MsgSubPackT.ReadChars(binStream, 32);
                bReadVerify = binStream.ReadBoolean();
                btVerifyAddr = binStream.ReadByte();
                btVerifyBytes = binStream.ReadByte();
                dwReadMask = binStream.ReadUInt32();
                dwReadbackID = binStream.ReadUInt32();
                bVerifyVar = binStream.ReadBoolean();
                dwVerifyVarID = binStream.ReadUInt32();
                btVerifyDataSrc = binStream.ReadByte();
                nVerifyVal = binStream.ReadInt32();
                m_vcbtVerifyVal = MsgSubPackT.ReadBytes(binStream, 64);
                m_vcVerifyVarName = MsgSubPackT.ReadChars(binStream, 32);
            }
            catch (EndOfStreamException)
            {
                // Only an early end of stream is caught; the 0 returned here is what
                // SetSMBStS.Decode checks before it stops.
                strError = "SetSMBSt解包失败";
                return 0;
            }
            // The count comes from the stream position, so it covers exactly the bytes this record
            // consumed.
            return (uint)(binStream.BaseStream.Position - lngStart);
        }
    }
}
