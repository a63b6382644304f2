/*
 * Holds one instruction sequence per expression, kept in a list that starts empty.
 */
using System.Collections.Generic;

namespace PridaLix
{
    //多个表达式的执行代码序列
    public class ExcuteCodeSList
    {
        public List<ExcuteCodeS> m_vcExcuteCodeSList;

        public ExcuteCodeSList()
        {
            m_vcExcuteCodeSList = new List<ExcuteCodeS>();
        }
    }
}
