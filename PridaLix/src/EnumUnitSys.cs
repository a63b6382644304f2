namespace PridaLix
{
    /// <summary>
    /// The quantities of the GB test project sheet; the row of each in LoadData's unit tables.
    /// </summary>
    public enum EnumUnitSys
    {
        Volt = 0,
        Curr,
        Power,
        Time,
        VoltDrop,
        Count,
    }
}
