namespace PridaLix
{
    /// <summary>
    /// One control whose text BuildTestData switches with the language (vcLangCtrl).
    /// </summary>
    public class multLangCtrl
    {
    }
}
