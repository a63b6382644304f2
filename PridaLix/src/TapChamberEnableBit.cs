namespace PridaLix
{
    /// <summary>
    /// Bit positions of stChamberParam.nBitMap, one for each chamber value that is set.
    /// </summary>
    public enum TapChamberEnableBit
    {
        E_Enable_Tempture = 0,
        E_Enable_TemptureMax = 1,
        E_Enable_TemptureMin = 2,
        E_Enable_Humidity = 3,
        E_Enable_HumidityMax = 4,
        E_Enable_HumidityMin = 5,
        E_Enable_Settlingtime = 6,
        E_Enable_TimeOut = 7,
    }
}
