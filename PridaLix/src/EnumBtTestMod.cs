namespace PridaLix
{
    /// <summary>
    /// Launch modes of the editor (mainWindow.m_mode) that the step window switches between.
    /// </summary>
    public enum EnumBtTestMod
    {
        BuildTest = 1,
        Readonly = 2,
    }
}
