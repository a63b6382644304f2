namespace PridaLix
{
    /// <summary>
    /// The GB test project file that BuildTestData.Init opens (file_GBTestProj).
    /// </summary>
    public class GBTestProj
    {
    }
}
