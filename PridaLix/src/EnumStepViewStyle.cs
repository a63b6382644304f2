namespace PridaLix
{
    /// <summary>
    /// Step list style (mainWindow.m_btStepStyle). The styles up to the basic wide one show no
    /// protection columns.
    /// </summary>
    public enum EnumStepViewStyle : byte
    {
        STEP_CFG_BASIC_WIDE = 1,
    }
}
