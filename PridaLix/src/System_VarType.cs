namespace PridaLix
{
    /// <summary>
    /// Value kind getVarTypeByID returns: 0 loads through the X base (R26), 1 through the Y base
    /// (R27), as LoadAddrToRReg does.
    /// </summary>
    public enum System_VarType
    {
        eSysVarType_SysInt = 0,
        eSysVarType_SysFloat = 1,
    }
}
