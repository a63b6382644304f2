namespace PridaLix
{
    /// <summary>
    /// Positions of the channel's display units in the unit list the host shares.
    /// </summary>
    public enum ChlParamUnit
    {
        VolUnit = 0,
        CurUnit = 1,
        CapUnit = 2,
        IRUnit = 3,
        PowerUnit = 4,
        EngUnit = 5,
    }
}
