namespace PridaLix
{
    /// <summary>
    /// What winFromSelConstom returned (m_btMode): 1 a user variable, 2 a bus message signal.
    /// </summary>
    public enum EnumParamMode : byte
    {
        eParamModeVar = 1,
        eParamModeMsg = 2,
    }
}
