using System;

namespace PridaLix
{
    /// <summary>
    /// One simulation profile held by the editor, keyed by the CRC of its points: the points
    /// (mA or mW), their count, and where Trans2SIMFile packed them in the SIM section.
    /// </summary>
    public class SIMDesSt
    {
        public const int nMaxPointCnt = 1997287;

        public UInt32 m_nSIMCRC;
        public int m_nTransCnt;
        public float[] m_fSIMData;
        public UInt32 nBeginIndex;
        public UInt32 nRecordCount;

        public SIMDesSt()
        {
            m_nSIMCRC = 0;
            m_nTransCnt = 0;
            m_fSIMData = new float[nMaxPointCnt];
            nBeginIndex = 0;
            nRecordCount = 0;
        }
    }
}
