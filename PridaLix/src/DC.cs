namespace PridaLix
{
    /// <summary>
    /// Control parameter bits as the device reads them, used when condition rows are merged back
    /// into their main step (MergeMainAndCndStepTToStep). The positions are those the step list
    /// writes: 1 voltage, 2 cycle end (both carried in the voltage fields), 5 and 6 the static and
    /// dynamic rates, 8 current (carried in dCtlParam), 7 power (carried in dCtlParam1).
    /// bitChlCode marks a custom step that runs on plain current.
    /// </summary>
    public static class DC
    {
        public enum EnumStepCtrlPrmBit
        {
            bitChlCode = 0,
            bitStepCtlVoltLmt = 1,
            bitStepCtlVoltLmtRestore = 2,
            bitStepCtlCurrLmt = 5,
            bitStepCtlCurrLmtRestore = 6,
            bitStepCtlParam1 = 7,
            bitStepCtlParam = 8,
        }
    }
}
