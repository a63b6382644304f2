namespace PridaLix
{
    /// <summary>
    /// Kind of window the editor was started as (mainWindow.m_type); a tool window keeps the
    /// start step when a row is clicked.
    /// </summary>
    public enum WINDOW_TYPE
    {
        TOOL = 3,
    }
}
