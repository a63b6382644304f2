namespace PridaLix
{
    /// <summary>
    /// Output level of an SMBus set-output entry (SetSMBSt.btActionAddr): 0 low, 1 high.
    /// </summary>
    public enum EnumSmbIOType : byte
    {
        eIO1_LOW = 0,
        eIO1_HIGH = 1,
    }
}
