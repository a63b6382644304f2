/*
 * Records virtual-channel switch variables and collects them in a list that skips repeats.
 * AddOneVirSwitch counts two entries as the same only when both the full name buffer and m_uValue
 * match, so one name can appear once for each distinct value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PridaLix
{
    public class VirtualDBCSwitch                 // 虚通道依存变量
    {
        public uint m_dwVarID;            //	虚通道变量的变量ID（大周期计数）
        public TagValueType mVarType;   //  变量类型（该虚通道的变量类型）
        public uint m_uValue;                                       // 虚通道取值		
        public char[] m_vcchName = new char[32];    // 虚通道名字
        public char[] m_vcSetName = new char[32];	  // 设置的类型

        public VirtualDBCSwitch()
        {
            m_dwVarID = 0;
            mVarType = TagValueType.eValue_u32;
            m_uValue = 0;
        }
    }

    public class VirtualDBCSwitchVarS
    {
        public List<VirtualDBCSwitch> m_vcVirtualDBCSwitchS;
        public VirtualDBCSwitchVarS()
        {
            m_vcVirtualDBCSwitchS = new List<VirtualDBCSwitch>();
        }

        /// <summary>
        /// Stores the passed object itself, so later changes to it show in the list. Names are
        /// compared as whole 32-char buffers, trailing '\0' included.
        /// </summary>
        public void AddOneVirSwitch(VirtualDBCSwitch virSwitch)//添加一个虚通道依存变量
        {
            int nCounts = m_vcVirtualDBCSwitchS.Count();

            bool bFind = false;
            string strIn = new string(virSwitch.m_vcchName);
            for (int t = 0; t < nCounts; t++)
            {
                string strHas = new string(m_vcVirtualDBCSwitchS[t].m_vcchName);
                if (strIn.Equals(strHas) && virSwitch.m_uValue == m_vcVirtualDBCSwitchS[t].m_uValue)
                {
                    bFind = true;
                    break;
                }
            }

            if (!bFind)
            {
                m_vcVirtualDBCSwitchS.Add(virSwitch);
            }
        }
    }  //allvirswitch===========VirtualDBCSwitchVarS
}
