namespace PridaLix
{
    /// <summary>
    /// Counts kept while mainWindow builds the certain (system) variables into its custom-variable
    /// list: m_nCertainVarCount is the length of that list once every certain variable is in,
    /// m_nShowCertainVarCount how many of them are shown to the user.
    /// </summary>
    public class CertainAssistData
    {
        public int m_nCertainVarCount;      //确定系统变量个数
        public int m_nShowCertainVarCount;  //已经显示的确定系统变量个数

        public CertainAssistData()
        {
            m_nCertainVarCount = 0;
            m_nShowCertainVarCount = 0;
        }
    }
}
