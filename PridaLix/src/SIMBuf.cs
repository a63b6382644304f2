using System;
using System.IO;

namespace PridaLix
{
    /// <summary>
    /// The SIM section of one device's plan as the host hands it over: a byte length, then the
    /// points as 4-byte floats (the same layout as the single-plan SIM block).
    /// </summary>
    public class SIMBuf
    {
        public UInt32 m_nSimLen;
        public float[] m_fSIMData;

        public SIMBuf()
        {
            m_nSimLen = 0;
            m_fSIMData = new float[0];
        }

        /// <summary>
        /// Returns the bytes consumed, or 0 when the stream is shorter than the length it gives.
        /// </summary>
        public int Decode(BinaryReader binStream, ref string strError)
        {
            long lStartPos = binStream.BaseStream.Position;
            m_nSimLen = binStream.ReadUInt32();
            if (m_nSimLen > binStream.BaseStream.Length - binStream.BaseStream.Position)
            {
                strError = "SIM length " + m_nSimLen;
                return 0;
            }
            m_fSIMData = new float[m_nSimLen / 4];
            for (int i = 0; i < m_fSIMData.Length; i++)
            {
                m_fSIMData[i] = binStream.ReadSingle();
            }
            return (int)(binStream.BaseStream.Position - lStartPos);
        }
    }
}
