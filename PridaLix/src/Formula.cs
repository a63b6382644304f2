namespace PridaLix
{
    /// <summary>
    /// The formula file that BuildTestData holds (file_Formula).
    /// </summary>
    public class Formula
    {
    }
}
