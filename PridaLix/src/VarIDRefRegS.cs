using System.Collections.Generic;

namespace PridaLix
{
    /// <summary>
    /// One variable held in a register while a step's execution code is generated: the variable
    /// ID, the register it sits in, its value type, and whether the register must be stored back
    /// to the variable before it is freed.
    /// </summary>
    public class VarIDRegID
    {
        public uint dwVarID;
        public int dwRegID;
        public TagValueType btvalType;
        public bool bNeedStm;

        public VarIDRegID(int param = 0)
        {
            dwVarID = 0;
            dwRegID = -1;
            btvalType = TagValueType.eValue_u8;
            bNeedStm = false;
        }
    }

    /// <summary>
    /// The variables currently held in registers, one entry per variable ID.
    /// </summary>
    public class VarIDRefRegS
    {
        public List<VarIDRegID> m_vcIDRefReg;

        public VarIDRefRegS()
        {
            m_vcIDRefReg = new List<VarIDRegID>();
        }

        public void AddIDRefReg(VarIDRegID mIDRefReg)
        {
            m_vcIDRefReg.Add(mIDRefReg);
        }

        public VarIDRegID GetVarIDRegIDByID(uint dwVarID)
        {
            for (int i = 0; i < m_vcIDRefReg.Count; i++)
            {
                if (m_vcIDRefReg[i].dwVarID == dwVarID)
                {
                    return m_vcIDRefReg[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The register that holds dwVarID, or -1 when it is in none.
        /// </summary>
        public int GetIDRefRegIndex(uint dwVarID)
        {
            VarIDRegID mIDRefReg = GetVarIDRegIDByID(dwVarID);
            return (null == mIDRefReg) ? -1 : mIDRefReg.dwRegID;
        }

        public TagValueType GetIDRefValueTypeByID(uint dwVarID)
        {
            VarIDRegID mIDRefReg = GetVarIDRegIDByID(dwVarID);
            return (null == mIDRefReg) ? TagValueType.eValue_u8 : mIDRefReg.btvalType;
        }

        public void SetIDRefValueTypeByID(uint dwVarID, TagValueType btValType)
        {
            VarIDRegID mIDRefReg = GetVarIDRegIDByID(dwVarID);
            if (null != mIDRefReg)
            {
                mIDRefReg.btvalType = btValType;
            }
        }

        public void RemoveAtIDRef(uint dwVarID)
        {
            m_vcIDRefReg.RemoveAll(x => x.dwVarID == dwVarID);
        }
    }
}
