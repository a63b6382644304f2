namespace PridaLix
{
    /// <summary>
    /// Kind of a pulse step's values (st_PulsePrm.dwPrmType).
    /// </summary>
    public enum EnumPulse_Style : uint
    {
        current_style = 0,
        voltage_style = 1,
    }
}
