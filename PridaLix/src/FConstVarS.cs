using System.Collections.Generic;

namespace PridaLix
{
    /// <summary>
    /// Table of float constants: a value gets one entry and one ID, and adding the same value again
    /// gives back the same ID. SetFloatConstVarID hands out the final IDs, 0x0B000000 | type &lt;&lt; 20 |
    /// counter, from the running counter, which advances by 1 (the value's size in 32-bit words),
    /// and lists the values in vcSysVar in the same order for WriteConstVarID.
    /// </summary>
    public class FConstVarS
    {
        public List<SysVar> m_vcConstVar;

        public FConstVarS()
        {
            m_vcConstVar = new List<SysVar>();
        }

        /// <summary>
        /// Returns the ID of the constant holding this value, or 0 when there is none.
        /// </summary>
        public uint gGetIDByValue(float value)
        {
            for (int t = 0; t < m_vcConstVar.Count; t++)
            {
                if (m_vcConstVar[t].m_fValue == value)
                {
                    return m_vcConstVar[t].m_dwVarID;
                }
            }
            return 0;
        }

        /// <summary>
        /// Until SetFloatConstVarID runs, a new constant's ID carries its place in the table.
        /// </summary>
        public uint AddFConstVarID(float value)
        {
            uint dwVarID = gGetIDByValue(value);
            if (dwVarID != 0)
            {
                return dwVarID;
            }
            SysVar constVar = new SysVar();
            constVar.mVarType = TagValueType.eValue_float;
            constVar.m_fValue = value;
            constVar.m_dwVarID = (uint)EnumTypeVarID.eConstTypeID | ((uint)TagValueType.eValue_float << 20) | (uint)m_vcConstVar.Count;
            m_vcConstVar.Add(constVar);
            return constVar.m_dwVarID;
        }

        public void SetFloatConstVarID(ref uint dwGlIDIn, ref List<SysVar> vcSysVar)
        {
            for (int t = 0; t < m_vcConstVar.Count; t++)
            {
                m_vcConstVar[t].m_dwVarID = (uint)EnumTypeVarID.eConstTypeID | ((uint)TagValueType.eValue_float << 20) | dwGlIDIn;
                dwGlIDIn += 1;
                vcSysVar.Add(m_vcConstVar[t]);
            }
        }
    }
}
