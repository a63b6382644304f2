namespace PridaLix
{
    /// <summary>
    /// The protection limits that the settings dialog can switch on; each value is the bit of
    /// that limit in the protection-state mask (mainWindow.m_dwPrtParamState).
    /// </summary>
    public enum EnumStepTJTypeEx
    {
        state_curr_upper = 0,
        state_curr_lower = 1,
        state_volt_upper = 2,
        state_volt_lower = 3,
        state_cap_upper = 4,
        state_engy_upper = 5,
        state_volt_inspect = 6,
        state_single_volt_Upper = 7,
        state_single_volt_Lower = 8,
        state_temperture_Upper = 9,
        state_temperture_Lower = 10,
        state_volt_diff = 11,
        state_curr_diff = 12,
    }
}
