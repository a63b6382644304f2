/*
 * Holds a bus parameter set and a DBC file path, and turns them into a fixed binary record and
 * back. The record is six single bytes, two zero padding bytes, the nominal and flexible rates as
 * uint32, then exactly 256 characters of path. Encode and Decode must read and write the fields in
 * the same order. Each returns the number of bytes it used, measured from the stream position.
 */
using System;
using System.IO;
using System.Linq;

namespace PridaLix
{
    //--------
    //总线参数: 由 DBC 文件的属性 (BusType, NominalRate ...) 或标量文件对话框设定
    //--------
    public struct DBCPros
    {
        public TagBusType m_btTrafMode;     // 总线类型
        public byte m_btPortNo;             // 端口
        public byte m_btPortVolt;           // 端口电压 (1.8V/2.5V/2.8V/3.3V)
        public byte m_btPullRes;            // 上拉电阻 (TagBusResPullType)
        public byte m_btInterval;           // 间隔
        public byte m_btCRCType;            // CRC 校验
        public uint dwNominalRate;          // 标称速率
        public uint dwFlexibleRate;         // 可变速率
    }

    //--------
    //标量文件属性: 总线参数和 DBC 文件路径
    //--------
    public class DBCFilePros
    {
        public DBCPros m_StDBCPros;
        public char[] chDBCFilePath;

        /// <summary>
        /// The path starts as 256 '\0' characters, so an untouched object encodes an empty path.
        /// </summary>
        public DBCFilePros()
        {
            m_StDBCPros = new DBCPros();
            chDBCFilePath = new char[256];
        }

        //// 编码过程
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            binStream.Write((byte)m_StDBCPros.m_btTrafMode);
            binStream.Write(m_StDBCPros.m_btPortNo);
            binStream.Write(m_StDBCPros.m_btPortVolt);
            binStream.Write(m_StDBCPros.m_btPullRes);
            binStream.Write(m_StDBCPros.m_btInterval);
            binStream.Write(m_StDBCPros.m_btCRCType);
            // The padding puts the rates at offset 8. Decode skips it with ReadUInt16.
            binStream.Write((ushort)0);
            binStream.Write(m_StDBCPros.dwNominalRate);
            binStream.Write(m_StDBCPros.dwFlexibleRate);
            // 路径按 256 个字符写入，多余截断，不足补 '\0'
            char[] vcPath = new char[256];
            Array.Copy(chDBCFilePath, vcPath, Math.Min(vcPath.Length, chDBCFilePath.Length));
            binStream.Write(vcPath);
            // The size depends on the writer's encoding: with an ASCII path under the default
            // UTF-8 writer it is 16 + 256 = 272 bytes.
            return (uint)(binStream.BaseStream.Position - lngStart);
        }

        //// 解码过程
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            try
            {
                // The cast accepts any byte value, including values that are not named in
                // TagBusType.
                m_StDBCPros.m_btTrafMode = (TagBusType)binStream.ReadByte();
                m_StDBCPros.m_btPortNo = binStream.ReadByte();
                m_StDBCPros.m_btPortVolt = binStream.ReadByte();
                m_StDBCPros.m_btPullRes = binStream.ReadByte();
                m_StDBCPros.m_btInterval = binStream.ReadByte();
                m_StDBCPros.m_btCRCType = binStream.ReadByte();
                binStream.ReadUInt16();
                m_StDBCPros.dwNominalRate = binStream.ReadUInt32();
                m_StDBCPros.dwFlexibleRate = binStream.ReadUInt32();
                // At the end of the stream ReadChars returns fewer characters instead of throwing.
                // The length check sends that case down the same failure path as the other reads.
                char[] vcPath = binStream.ReadChars(256);
                if (vcPath.Length < 256)
                {
                    throw new EndOfStreamException();
                }
                // Trim removes '\0' from both ends, so the array holds only the path. Encode pads
                // it back to 256.
                chDBCFilePath = new string(vcPath).Trim('\0').ToCharArray();
            }
            catch (EndOfStreamException)
            {
                // On failure the method returns 0. Fields read before the stream ran out keep
                // their new values.
                strError = "DBCFilePros解包失败";
                return 0;
            }
            return (uint)(binStream.BaseStream.Position - lngStart);
        }
    }
}
