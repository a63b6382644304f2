namespace PridaLix
{
    /// <summary>
    /// Chamber setting of a protection/recording row (PrtAndRecParam.nChamberParam): one mask bit,
    /// 1 shifted by the matching ChamberParamExtInfo position.
    /// </summary>
    public enum TagChamberSetupType
    {
        CHAMBER_SETUP_SET_TEMP = 0x01,
        CHAMBER_SETUP_UP_TEMP = 0x02,
        CHAMBER_SETUP_LOW_TEMP = 0x04,
        CHAMBER_SETUP_SET_HUMI = 0x08,
        CHAMBER_SETUP_UP_HUMI = 0x10,
        CHAMBER_SETUP_LOW_HUMI = 0x20,
        CHAMBER_SETUP_STABLE_TIME = 0x40,
        CHAMBER_SETUP_TIMEOUT = 0x80,
    }
}
