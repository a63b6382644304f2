namespace PridaLix
{
    /// <summary>
    /// The values st_PulsePrm.IsValid accepts for dwPrmType.
    /// </summary>
    public enum EnumRcrPrmType
    {
        ePrmNone = 0,
        ePrmDriven,
        ePrmDrivenToEnd,
        ePRmDrivenQuit,
    }
}
