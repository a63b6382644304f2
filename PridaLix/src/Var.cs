/*
 * Describes intermediate variables and keeps a fixed table of 64, addressed by index, by name, or
 * by an ID whose top byte is 0x05. A status of 1 marks a slot as taken: gGetInterMediateVar
 * returns the first slot with any other status, and the SetInterMediateVarStatus methods change
 * it.
 */
using System;

namespace PridaLix		// BasicData.h
{
    //--------
    //中间变量
    //--------	
    public class Var
    {
        public uint m_dwVarID;                // 变量ID 4Byte
        public TagValueType m_btVarType;    // Uint8  数据类型     IDOEnumValueType
        public byte m_btStatus;                    // 决定是否用到的标志
        public float m_fValue;     // Uint32 进位的时刻值 ，中间变量均设为float（内部运算为double）
        public uint m_dwUnit;        // 单位，暂时不管
        public char[] m_vcchName = new char[32];  // 保存变量名
        /// <summary>
        /// Not allocated by the constructor, so it stays null until assigned.
        /// </summary>
        public char[] m_vcchComment;

        public Var()
        {
            m_dwVarID = 0;
            m_btVarType = TagValueType.eValue_u32;
            m_btStatus = 0;
            m_fValue = 0.0f;
            m_dwUnit = 0;
        }
    }
      public class InterMediateVarS
      {
          public Var[] m_vcInterMediateVars;
          public InterMediateVarS()
          {
              // All 64 slots start null. The name, free-slot and ID scans read each slot they
              // reach, so those slots must be filled first.
              m_vcInterMediateVars = new Var[64];
          }
        public Var gGetVarByIndex(int nIndex)			// Basic
        {
            if ((nIndex < 0) || (nIndex >= 64))
            {
                return null;
            }
            return m_vcInterMediateVars[nIndex];
        } // ~ gGetVarByIndex

        /// <summary>
        /// Compares the whole name buffer as a string, trailing '\0' chars included, and returns
        /// the first matching slot or null.
        /// </summary>
        public Var gGetVarByName(String strName)		// Basic
        {
            int t = 0;
            for (t = 0; t < 64; t++)
            {
                string strHas = new string(m_vcInterMediateVars[t].m_vcchName);
                if (strHas.Equals(strName))
                {
                   
                    return m_vcInterMediateVars[t];
                }
            }

            return null;
        } // ~ gGetVarByName


        /// <summary>
        /// Returns the index of the first slot whose status is not 1, or -1 when all 64 are 1. The
        /// slot is not marked as taken here.
        /// </summary>
        public int gGetInterMediateVar() // return varindex int
        {
            int nIndex = -1;
            for (int t = 0; t < 64; t++)
            {
                if (m_vcInterMediateVars[t].m_btStatus != 1)
                {
                    nIndex = t;
                    break;
                }
            }

            return nIndex;
        }

        /// <summary>
        /// Indexes outside 0–63 are ignored.
        /// </summary>
        public void SetInterMediateVarStatus(int nIndex, byte btStatus)
        {
            if ((nIndex < 0) || (nIndex >= 64))
            {
                return;
            }
            m_vcInterMediateVars[nIndex].m_btStatus = btStatus;
        }

        /// <summary>
        /// Only the top byte is checked, so 0x05000000 through 0x05FFFFFF all count as
        /// intermediate.
        /// </summary>
        public bool TestVarIsInterMediateVarByID(uint varID)
        {
            if ((varID & 0xFF000000u) == 0x05000000u)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the slot by ID and sets its status; an ID with no matching slot changes nothing.
        /// </summary>
        public void SetInterMediateVarStatusByID(uint varID, byte btStatus)
        {
		
	        int nVarIndex = -1;
	        nVarIndex = getInterMediateVarIndex(varID);
	        if(nVarIndex >= 0)
	        {
		        SetInterMediateVarStatus(nVarIndex,btStatus);
	        }
        }

        // 配合SetBasicVarStatusByID完成这种功能
        public int getInterMediateVarIndex(uint varID)
        {
            int nVarIndex = -1;
            uint PVarID = 0;
            uint ToVarID = 0;
            uint VarType = varID;
            uint VarAddr = varID;

            // Compares the top byte and the low 20 bits and ignores bits 20–23, where a type code
            // sits. 0x05300007 therefore finds a slot holding 0x05600007. Returns -1 when no slot
            // matches.
            VarType &= 0xFF000000u;
            VarAddr &= 0x000FFFFFu;

            for (int t = 0; t < 64; t++)
            {
                ToVarID = PVarID = m_vcInterMediateVars[t].m_dwVarID;
                PVarID &= 0xFF000000u;
                ToVarID &= 0x000FFFFFu;
                if ((VarType == PVarID) && (VarAddr == ToVarID))
                {
                    nVarIndex = t;
                    break;
                }
            }
            return nVarIndex;
        }
    }//interintevar
      
}
