namespace PridaLix
{
    /// <summary>
    /// Enabled or not, as a byte flag.
    /// </summary>
    public enum EnumLogicType : byte
    {
        eLogicType_NotEnable = 0,
        eLogicType_Enable = 1,
    }
}
