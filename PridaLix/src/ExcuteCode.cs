/*
 * One compiled instruction. btExcuteCodeType tells which of the two parts holds its data.
 */
namespace PridaLix
{
    //一条执行代码：赋值或函数调用
    public class ExcuteCode
    {
        public EnumExcuteCodeType btExcuteCodeType;
        public AssignDemo m_hAssignDemo;    //eExcu_BinaryAssign、eExcu_Assign、eExcu_OneAssign
        public FunctionDemo m_hFunDemo;     //eExcu_Function

        public ExcuteCode()
        {
            btExcuteCodeType = EnumExcuteCodeType.eExcu_Invalid;
            m_hAssignDemo = new AssignDemo();
            // The function part starts with no parameters, so its parameter array has length 0.
            m_hFunDemo = new FunctionDemo(0);
        }
    }
}
