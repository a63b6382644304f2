namespace PridaLix
{
    /// <summary>
    /// Device types whose DCR parameters st_DCRPrm and st_DCRPrm_ExCode write. Numbered from
    /// 0x81, the BTS9 device type (eMIDDLETYPE.eDevTypeBts9) that StepInfoT passes them.
    /// </summary>
    public enum EnumDevType : byte
    {
        CT4008_5V6A_S1 = 0x81,
        CT4008_5V12A_P2,
        CT_6020,
    }
}
