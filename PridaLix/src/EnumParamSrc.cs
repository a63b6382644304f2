namespace PridaLix
{
    /// <summary>
    /// Where a record or NG parameter's value comes from (btDataSrc).
    /// </summary>
    public enum EnumParamSrc : byte
    {
        eParamSrc_Const = 2,
        eParamSrc_Custom = 1,
    }
}
