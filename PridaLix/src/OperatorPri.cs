/*
 * Pairs an operator string with an integer priority, both fixed by the constructor.
 */
namespace PridaLix
{
    //运算符和它的优先级
    public class OperatorPri
    {
        public string strOpt;   //运算符
        public int nValue;      //优先级

        public OperatorPri(string strOptIn, int nValueIn)
        {
            strOpt = strOptIn;
            nValue = nValueIn;
        }
    }
}
