/*
 * Keeps pointer variables in a list in PtrVarS and finds them by name or by ID. Unlike the
 * ConstomVarS lookups, the name lookups here drop trailing '\0' from the 32-char name buffer
 * before comparing, so a short name in a full buffer still matches. Each scan stops at the first
 * null entry and reports not-found.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PridaLix
{
    //--------
    //指针变量
    //--------
    public class PtrVar
    {
        public uint m_dwVarID;    //变量ID
        public float m_dValue;   //变量值
        public TagValueType m_btValueType;   //变量类型
        public char[] m_vcchName = new char[32];   // 保存变量名

        public PtrVar()
        {
            m_dwVarID = 0;
            m_dValue = 0.0f;
            // New pointer variables default to the u32 type.
            m_btValueType = TagValueType.eValue_u32;
        }
    }

    public class PtrVarS
    {
        public List<PtrVar> m_vcPtrVar;

        public PtrVarS()
        {
            m_vcPtrVar = new List<PtrVar>();
        }

        /// <summary>
        /// Compares the name buffer without its trailing null padding. A null entry ends the search with false, so
        /// entries after it are never checked.
        /// </summary>
        public bool bFindVarByName(string strName)
        {
            int nCounts = 0;
            nCounts = m_vcPtrVar.Count();
            bool bFind = false;
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcPtrVar[t] == null)
                {
                    return false;
                }

                string strHas = new string(m_vcPtrVar[t].m_vcchName).TrimEnd('\0');
                if (strHas.Equals(strName))
                {
                    return bFind = true;
                }
            }

            return bFind;
        }

        /// <summary>
        /// Returns the ID of the first name match. 0 means either no match or a null entry reached
        /// first.
        /// </summary>
        public uint gGetVarID(string strName)
        {
            int nCounts = 0;
            nCounts = m_vcPtrVar.Count();

            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcPtrVar[t] == null)
                {
                    return 0;
                }

                string strHas = new string(m_vcPtrVar[t].m_vcchName).TrimEnd('\0');
                if (strHas.Equals(strName))
                {
                    return m_vcPtrVar[t].m_dwVarID;
                }
            }

            return 0;
        }

        /// <summary>
        /// On a match, writes the type to btValueType and returns true. On failure, btValueType
        /// keeps the caller's value.
        /// </summary>
        public bool gGetVarDataType(string strName, ref TagValueType btValueType)
        {
            int nCounts = 0;
            nCounts = m_vcPtrVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcPtrVar[t] == null)
                {
                    return false;
                }
                string strHas = new string(m_vcPtrVar[t].m_vcchName).TrimEnd('\0');

                if (strHas.Equals(strName))
                {

                    btValueType = m_vcPtrVar[t].m_btValueType;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches on ID alone; when several entries share an ID, the first one wins.
        /// </summary>
        public PtrVar gGetConstomVarByID(uint dwVarID)
        {
            int nCounts = 0;
            int nWhere = 0;
            bool bFind = false;
            nCounts = m_vcPtrVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcPtrVar[t] == null)
                {
                    return null;
                }
                if (m_vcPtrVar[t].m_dwVarID == dwVarID)
                {
                    nWhere = t;
                    bFind = true;
                    break;
                }
            }
            if (bFind)
            {
                return m_vcPtrVar[nWhere];
            }

            return null;
        }

        /// <summary>
        /// Same as the ID lookup but by name, without its trailing null padding.
        /// </summary>
        public PtrVar gGetConstomVarByName(String strName)
        {
            int nCounts = 0;
            int nWhere = 0;
            bool bFind = false;
            nCounts = m_vcPtrVar.Count();
            for (int t = 0; t < nCounts; t++)
            {
                if (m_vcPtrVar[t] == null)
                {
                    return null;

                }
                string strHas = new string(m_vcPtrVar[t].m_vcchName).TrimEnd('\0');
                if (strHas.Equals(strName))
                {
                    nWhere = t;
                    bFind = true;
                    break;
                }
            }
            if (bFind)
            {
                return m_vcPtrVar[nWhere];
            }

            return null;
        }
        //PtrVarS

    }
}
