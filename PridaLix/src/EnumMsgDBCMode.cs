namespace PridaLix
{
    /// <summary>
    /// Message mode of the variable picker, as mainWindow.m_btVarDBCMode holds it (0 normal, 1 flow
    /// 8, 2 flow 7). Only the mode that lists DBC messages is named.
    /// </summary>
    public enum EnumMsgDBCMode : byte
    {
        eMsg_ComplexDBC = 2,
    }
}
