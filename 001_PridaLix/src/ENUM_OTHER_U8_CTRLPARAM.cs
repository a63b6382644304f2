namespace PridaLix
{
    /// <summary>
    /// Control parameter bit of a condition row, by the unit of its step parameter. The same
    /// positions SetStepInfoTToListItem reads back: 1 voltage, 2 cycle end, 5 static rate,
    /// 6 dynamic rate, 7 power, 8 current.
    /// </summary>
    public enum ENUM_OTHER_U8_CTRLPARAM : byte
    {
        ENUM_CTRLPRM_VOLT = 1,
        ENUM_CTRLPRM_CYCLC = 2,
        ENUM_CTRLPRM_RSTATIC = 5,
        ENUM_CTRLPRM_RDYNAMIC = 6,
        ENUM_CTRLPRM_POW = 7,
        ENUM_CTRLPRM_CURR = 8,
    }
}
