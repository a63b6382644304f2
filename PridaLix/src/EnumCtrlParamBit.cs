namespace PridaLix
{
    /// <summary>
    /// Bits of StepInfoT's control bitmap (IsEnableCtrlPrmBit) that give the least unit of the control value; the bits beside ENUM_OTHER_U8_CTRLPARAM's.
    /// </summary>
    public static class EnumCtrlParamBit
    {
        public const int Bit_Enable_Least_8A = 9;
        public const int Bit_Enable_Least_01A = 10;
        public const int Bit_Enable_Least_001A = 11;
        public const int Bit_Enable_Least_1V = 12;
        public const int Bit_Enable_Least_1W = 13;
    }
}
