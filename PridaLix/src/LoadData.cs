namespace PridaLix
{
    /// <summary>
    /// The unit texts of the GB test project sheet: one row per EnumUnitSys, column 0 the unit
    /// shown for the safe limits and for the forced termination.
    /// </summary>
    public static class LoadData
    {
        public static string[,] dimSafeLimitArray = new string[(int)EnumUnitSys.Count, 1];
        public static string[,] dimForceTerminateArray = new string[(int)EnumUnitSys.Count, 1];
    }
}
