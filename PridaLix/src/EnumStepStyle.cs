namespace PridaLix
{
    /// <summary>
    /// Step table styles chosen in cmbBulidStyle (mainWindow.m_btStepStyle): index 0 the standard
    /// style 0, index 1 the special style 2.
    /// </summary>
    public enum EnumStepStyle
    {
        eDefalut_Style = 0,
        ePractice_Style = 2,
    }
}
