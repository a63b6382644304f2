namespace PridaLix
{
    /// <summary>
    /// Bit positions of a step's control bitmap (StepInfoT.IsEnableCtrlPrmBit), as the step
    /// list sets them: no bit set means current.
    /// </summary>
    public enum EnumCtrlParam_EnableBit : byte
    {
        CTRL_PARA_VOLT = 1,
        CTRL_PARA_CYCLE_END = 2,
        CTRL_PARA_CC_STATIC = 5,
        CTRL_PARA_CC_DYNATIC = 6,
        CTRL_PARA_CP = 7,
        CTRL_PARA_CC_CUR = 8,
    }
}
