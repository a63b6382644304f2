namespace PridaLix
{
    /// <summary>
    /// Index of each display unit in SysSet.BTS_vcUnit.
    /// </summary>
    public enum EnumUnitItemType
    {
        item_volt = 0,
        item_volt2,
        item_curr,
        item_temp,
        item_cap,
        item_spec,
        item_ir,
        item_watt,
    }
}
