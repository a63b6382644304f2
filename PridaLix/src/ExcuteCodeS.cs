/*
 * Holds the ordered instructions compiled from one expression, in a list that starts empty.
 */
using System.Collections.Generic;

namespace PridaLix
{
    //一个表达式编译出的执行代码序列
    public class ExcuteCodeS
    {
        public List<ExcuteCode> m_vcExcuteCodes;

        public ExcuteCodeS()
        {
            m_vcExcuteCodes = new List<ExcuteCode>();
        }
    }
}
