namespace PridaLix
{
    /// <summary>
    /// Mode argument of a condition row that carries no logic: none set.
    /// </summary>
    public enum EnumMD_LogicEnd : uint
    {
        Mgi_END_NONE = 0,
    }
}
