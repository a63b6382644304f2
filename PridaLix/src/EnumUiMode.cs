namespace PridaLix
{
    /// <summary>
    /// User mode of the step window (m_btModeUI).
    /// </summary>
    public enum EnumUiMode
    {
        eUserModeBasic = 1,
        eUserModeAdvance = 0,
    }
}
