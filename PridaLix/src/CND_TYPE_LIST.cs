namespace PridaLix
{
    /// <summary>
    /// End-condition kinds that are shown apart from the others; the values are their EnumUnitType.
    /// </summary>
    public enum CND_TYPE_LIST : uint
    {
        CND_TIME = EnumUnitType.eUnit_Time,
        CND_VAR_VALUE = EnumUnitType.eUnit_OtherVar,
    }
}
