using System.Collections.Generic;

namespace PridaLix
{
    /// <summary>
    /// Table of time constants held as seconds and nanoseconds: a pair gets one entry and one ID,
    /// and adding the same pair again gives back the same ID. SetU32U32ConstVarID hands out the
    /// final IDs, 0x0B000000 | type &lt;&lt; 20 | counter, from the running counter, which advances
    /// by 2 (the pair's size in 32-bit words), and lists the pairs in vcSysVar in the same order
    /// for WriteConstVarID.
    /// </summary>
    public class U32U32ConstVarS
    {
        public List<SysVar> m_vcConstVar;

        public U32U32ConstVarS()
        {
            m_vcConstVar = new List<SysVar>();
        }

        /// <summary>
        /// Returns the ID of the constant holding this pair, or 0 when there is none.
        /// </summary>
        public uint gGetIDByValue(uint dwSec, uint dwNsec)
        {
            for (int t = 0; t < m_vcConstVar.Count; t++)
            {
                if (m_vcConstVar[t].m_U32U32S == dwSec && m_vcConstVar[t].m_U32U32NS == dwNsec)
                {
                    return m_vcConstVar[t].m_dwVarID;
                }
            }
            return 0;
        }

        /// <summary>
        /// Until SetU32U32ConstVarID runs, a new constant's ID carries its place in the table.
        /// </summary>
        public uint AddU32U32ConstVarID(uint dwSec, uint dwNsec)
        {
            uint dwVarID = gGetIDByValue(dwSec, dwNsec);
            if (dwVarID != 0)
            {
                return dwVarID;
            }
            SysVar constVar = new SysVar();
            constVar.mVarType = TagValueType.eValue_u32u32;
            constVar.m_U32U32S = dwSec;
            constVar.m_U32U32NS = dwNsec;
            constVar.m_dwVarID = (uint)EnumTypeVarID.eConstTypeID | ((uint)TagValueType.eValue_u32u32 << 20) | (uint)m_vcConstVar.Count;
            m_vcConstVar.Add(constVar);
            return constVar.m_dwVarID;
        }

        public void SetU32U32ConstVarID(ref uint dwGlIDIn, ref List<SysVar> vcSysVar)
        {
            for (int t = 0; t < m_vcConstVar.Count; t++)
            {
                m_vcConstVar[t].m_dwVarID = (uint)EnumTypeVarID.eConstTypeID | ((uint)TagValueType.eValue_u32u32 << 20) | dwGlIDIn;
                dwGlIDIn += 2;
                vcSysVar.Add(m_vcConstVar[t]);
            }
        }
    }
}
