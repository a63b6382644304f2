namespace PridaLix
{
    /// <summary>
    /// Error code of a step-check record (st_ErrorRcr.strErrType); 0 is no error.
    /// </summary>
    public enum EnumErrorType : byte
    {
        eErrNone = 0,
    }
}
