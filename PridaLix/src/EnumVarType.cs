namespace PridaLix
{
    /// <summary>
    /// Segment of a variable ID (its top byte, as in EnumTypeVarID) as the expression compiler
    /// sees it: getVarTypeByID loads the integer segments through the X base register and the
    /// float segments through the Y base register.
    /// </summary>
    public enum EnumVarType : uint
    {
        eVarType_System = 0x01,
        eVarType_IRSYSVAR = 0x02,
        eVarType_SVFloat = 0x03,
        eVarType_SysVar32 = 0x04,
        eVarType_SysGlobal = 0x05,
        eVarType_SysParaLimit = 0x06,
        eVarType_FLPara = 0x08,
        eVarType_SysConst = 0x0B,
        eVarType_SysClear = 0x0C,
    }
}
