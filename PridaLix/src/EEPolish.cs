/*
 * One element of a reverse Polish expression. The constructor starts every element as undefined,
 * with a float value type, zero IDs and level, and an empty name.
 */
namespace PridaLix
{
    //逆波兰式中的一个元素：变量、常量、中间变量、操作符、括号、函数或函数参数个数
    public class EEPolish
    {
        public EnumPoloshType m_btType;         //元素类型
        public byte m_btOptLevel;               //操作符优先级，GetOptLevel给出
        public TagValueType m_btValueType;      //变量的值类型
        public int m_dFunctionIndex;            //函数在函数名表中的序号
        public uint m_dwVarID;                  //变量、常量、操作符或函数的ID
        public float m_fValue;                  //常量的值
        public char[] m_vcchName;               //元素的文字
        public int nParamCounts;                //函数参数个数（stFunParamCounts）

        public EEPolish()
        {
            m_btType = EnumPoloshType.stUndefined;
            m_btOptLevel = 0;
            m_btValueType = TagValueType.eValue_float;
            m_dFunctionIndex = 0;
            m_dwVarID = 0;
            m_fValue = 0.0f;
            // An empty array rather than null, so the element's text has length 0 until a name is
            // set.
            m_vcchName = new char[0];
            nParamCounts = 0;
        }
    }
}
