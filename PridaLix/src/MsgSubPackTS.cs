using System;
using System.Collections.Generic;
using System.Linq;

namespace PridaLix
{
    //--------
    //总线信号表: 编译时按ID排好的全部总线变量
    //--------
    public class MsgSubPackTS
    {
        public List<MsgSubPackT> m_vcMsgSubPackT;

        public MsgSubPackTS()
        {
            m_vcMsgSubPackT = new List<MsgSubPackT>();
        }

        /// <summary>
        /// The variable ID of a signal held in this table, or 0 when it is not held.
        /// </summary>
        public uint GetOneElement(MsgSubPackT msgSubPackT)
        {
            if (m_vcMsgSubPackT.Contains(msgSubPackT))
            {
                return msgSubPackT.m_dwVarID;
            }
            return 0;
        }

        /// <summary>
        /// The variable ID of the first signal with this name, or 0.
        /// </summary>
        public uint gGetIDByName(string strName)
        {
            MsgSubPackT msgSubPackT = gGetMsgSubPackTByName(strName);
            return (msgSubPackT != null) ? msgSubPackT.m_dwVarID : 0;
        }

        /// <summary>
        /// The value type of the first signal with this name; u8 when there is none.
        /// </summary>
        public TagValueType gGetMsgpacktValueTypeByName(string strName)
        {
            MsgSubPackT msgSubPackT = gGetMsgSubPackTByName(strName);
            return (msgSubPackT != null) ? msgSubPackT.GetValueType() : TagValueType.eValue_u8;
        }

        private MsgSubPackT gGetMsgSubPackTByName(string strName)
        {
            string strFind = strName.Trim('\0');
            for (int i = 0; i < m_vcMsgSubPackT.Count; i++)
            {
                if (new string(m_vcMsgSubPackT[i].m_vcchName).Trim('\0').Equals(strFind))
                {
                    return m_vcMsgSubPackT[i];
                }
            }
            return null;
        }
    }
}
