namespace PridaLix
{
    /// <summary>
    /// Enable bits of stChamberParam.nBitMap, one per setting in the order of its fields.
    /// </summary>
    public enum EnumChamberParam
    {
        eCP_Tempture = 0,
        eCP_TemptureUpper = 1,
        eCP_TemptureLower = 2,
        eCP_Humidity = 3,
        eCP_HumidityUpper = 4,
        eCP_HumidityLower = 5,
        eCP_Settlingtime = 6,
        eCP_TimeOut = 7,
    }
}
