namespace PridaLix
{
    /// <summary>
    /// Pages of the step window's tabControlMain, by index: 2 is the DBC page.
    /// </summary>
    public enum EnumTabIndex
    {
        eTabPageBatch = 2,
    }
}
