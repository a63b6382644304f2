namespace PridaLix
{
    /// <summary>
    /// Enable-bit positions of the climate chamber settings of a step (stChamberParam.SetEnableBit
    /// and IsPosEnableBit): set temperature, its upper and lower limit, set humidity, its upper and
    /// lower limit, settling time and time-out.
    /// </summary>
    public enum ChamberParamExtInfo
    {
        ENUM_CONTROL_MASK_TEMPTURE = 0,
        ENUM_CONTROL_MASK_TEMPTUREUP = 1,
        ENUM_CONTROL_MASK_TEMPTURELOW = 2,
        ENUM_CONTROL_MASK_HUMIDITY = 3,
        ENUM_CONTROL_MASK_HUMIDITYUP = 4,
        ENUM_CONTROL_MASK_HUMIDITYLOW = 5,
        ENUM_CONTROL_MASK_SETTLEDTIME = 6,
        ENUM_CONTROL_MASK_TIMEOUT = 7,
    }
}
