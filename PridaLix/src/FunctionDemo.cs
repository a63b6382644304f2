/*
 * Describes one function-call instruction: its function name ID, its parameter IDs and its
 * destination ID. The constructor sizes the parameter array from the same count that it stores, so
 * the two agree.
 */
namespace PridaLix
{
    //函数的参数ID表
    public class FuncParam
    {
        public uint[] m_vcFuncParam;

        public FuncParam(int nParamCounts)
        {
            // Each parameter slot starts at ID 0.
            m_vcFuncParam = new uint[nParamCounts];
        }
    }

    //函数调用执行代码：dwDstVarID = dwFunNameID(mFunParam[0], ... mFunParam[dwParamCounts - 1])
    public class FunctionDemo
    {
        public uint dwFunNameID;    //函数名ID
        public uint dwParamCounts;  //参数个数
        public FuncParam mFunParam; //参数ID
        public uint dwDstVarID;     //目的变量ID

        public FunctionDemo(int nParamCounts)
        {
            dwFunNameID = 0;
            dwParamCounts = (uint)nParamCounts;
            mFunParam = new FuncParam(nParamCounts);
            dwDstVarID = 0;
        }
    }
}
