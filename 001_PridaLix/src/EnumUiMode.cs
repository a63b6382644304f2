namespace PridaLix
{
    /// <summary>
    /// User mode of the step window (m_btModeUI).
    /// </summary>
    public enum EnumUiMode
    {
        eUserModeBasic = 0,
        eUserModeAdvance = 1,
    }
}
