namespace PridaLix
{
    /// <summary>
    /// Start mode of the editor (mainWindow.m_mode); in mode 2 the clicked or entered step is
    /// the jump target.
    /// </summary>
    public enum RunMode
    {
        mode_adv = 2,
    }
}
