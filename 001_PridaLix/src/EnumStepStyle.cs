namespace PridaLix
{
    /// <summary>
    /// Step table styles chosen in cmbBulidStyle: its item index and mainWindow.m_btStepStyle.
    /// </summary>
    public enum EnumStepStyle
    {
        eDefalut_Style = 0,
        ePractice_Style = 1,
    }
}
