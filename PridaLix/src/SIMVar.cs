/*
 * Holds one simulation value with its unit type, file position and data length. It is written and
 * read as a fixed 20-byte record: an 8-byte double, a 4-byte unit code and two 4-byte ints.
 */
using System.IO;

namespace PridaLix
{
    public class SIMVar
    {
        public double m_dValue;
        public EnumUnitType m_eUnitType;
        public int m_nFilePos;
        public int m_nDataLen;

        public SIMVar()
        {
            m_dValue = 0.0;
            m_eUnitType = EnumUnitType.eUnit_Invld;
            m_nFilePos = -1;
            m_nDataLen = -1;
        }

        /// <summary>
        /// Returns the bytes written, 20 per record. Decode reads the fields back in this same
        /// order.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long lStartPos = binStream.BaseStream.Position;
            binStream.Write(m_dValue);
            binStream.Write((uint)m_eUnitType);
            binStream.Write(m_nFilePos);
            binStream.Write(m_nDataLen);
            return (uint)(binStream.BaseStream.Position - lStartPos);
        }

        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long lStartPos = binStream.BaseStream.Position;
            m_dValue = binStream.ReadDouble();
            m_eUnitType = (EnumUnitType)binStream.ReadUInt32();
            m_nFilePos = binStream.ReadInt32();
            m_nDataLen = binStream.ReadInt32();
            return (uint)(binStream.BaseStream.Position - lStartPos);
        }
    }
}
