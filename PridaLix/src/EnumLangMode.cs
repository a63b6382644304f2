namespace PridaLix
{
    /// <summary>
    /// The key of BuildTestData.dicPath, the language files by mode.
    /// </summary>
    public enum EnumLangMode
    {
    }
}
