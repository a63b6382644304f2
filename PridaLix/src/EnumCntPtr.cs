namespace PridaLix
{
    /// <summary>
    /// System variables that count capacity and energy (the IDs gGetStepStopArgSysID gives the end conditions).
    /// </summary>
    public enum EnumCntPtr : uint
    {
        STEP_OUTEND_CHG_CAP_AH = 0x0170002F,
        STEP_OUTEND_CHG_CAP_WH = 0x01700032,
        STEP_OUTEND_CHG_POW_AH = 0x01700031,
        STEP_OUTEND_CHG_POW_WH = 0x01700034,
    }
}
