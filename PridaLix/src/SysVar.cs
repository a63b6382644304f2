/*
 * Holds a real-time variable's ID and type, with a separate field for each value representation:
 * uint, int, float, double, ulong and two extra uints for RTC values.
 */
namespace PridaLix
{
    public class SysVar//实时变量（TypeB卡专用）
    {
        public uint m_dwVarID;       //变量id
        public TagValueType mVarType;  //变量类型
        public uint m_uValue;   //变量值(uint)
        public int m_nValue;    //变量值(int)
        public float m_fValue;  //变量值(float)
        public double m_dValue;  //变量值(double)
        public ulong m_u64Value;  //变量值(ulong)
        public uint m_U32U32S;      // 结合 m_uValue 用于表示RTC的值，参见“数据类型说明.xls”
        public uint m_U32U32NS;     // 结合 m_uValue 用于表示RTC的值，参见“数据类型说明.xls”

        /// <summary>
        /// mVarType is not set here and keeps the enum default of 0.
        /// </summary>
        public SysVar()
        {
            m_dwVarID = 0;
            m_uValue = 0;
            m_nValue = 0;
            m_fValue = 0.0f;
            m_dValue = 0.0;
            m_u64Value = 0;
            m_U32U32S = 0;
            m_U32U32NS = 0;

        }
    }
}
