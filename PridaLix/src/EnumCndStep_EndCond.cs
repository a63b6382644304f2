namespace PridaLix
{
    /// <summary>
    /// Kind of a stop condition as StopCondParam.endCond stores it: the EnumUnitType value of the
    /// condition. A pulse count is an other-variable condition; the device conditions are the
    /// ones measured against the nominal capacity (rates and states of charge).
    /// </summary>
    public enum EnumCndStep_EndCond : uint
    {
        CND_VOLT = EnumUnitType.eUnit_Volt,
        CND_CURR = EnumUnitType.eUnit_Curr,
        CND_TIME = EnumUnitType.eUnit_Time,
        CND_CAP = EnumUnitType.eUnit_Cap,
        CND_ENG = EnumUnitType.eUnit_Eng,
        CndDevice1 = EnumUnitType.eUnit_RateStatic,
        CndDevice2 = EnumUnitType.eUnit_RateDynamic,
        CndDevice3 = EnumUnitType.eUnit_RSOC,
        CndDevice4 = EnumUnitType.eUnit_ASOC,
        CND_PulseCnt = EnumUnitType.eUnit_OtherVar,
    }
}
