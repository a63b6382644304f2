namespace PridaLix
{
    /// <summary>
    /// Columns of the GB test project sheet, as the Set*_Enabled methods of BuildTestData name
    /// them: lead-out data from column 0, break voltage 11, closed voltage 12.
    /// </summary>
    public enum vtCol
    {
        Leadout_Data1 = 0,
        Leadout_Data2,
        Leadout_Data3,
        ManBreakVolt = 11,
        CylClosed = 12,
    }
}
