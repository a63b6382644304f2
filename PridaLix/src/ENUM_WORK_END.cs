namespace PridaLix
{
    /// <summary>
    /// Stop condition slot of a condition row: a condition row keeps its one condition in slot 0.
    /// </summary>
    public enum ENUM_WORK_END
    {
        ENUM_WORK_END1 = 0,
    }
}
