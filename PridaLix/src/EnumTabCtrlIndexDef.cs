namespace PridaLix
{
    /// <summary>
    /// Page indexes of tabControlMain, in the order the designer adds the pages.
    /// </summary>
    public enum EnumTabCtrlIndexDef
    {
        EN_TAB_STEP_CONFIG_FILE = 0,
        EN_TAB_INDEX_CST_VAL = 1,
        EN_TAB_INDEX_SUP_VAR = 2,
        EN_TAB_SHOWDATA_VAR = 3,
        EN_TAB_RECORDDATA_VAR = 4,
        EN_TAB_INDEX_NG_PARAM = 5,
    }
}
