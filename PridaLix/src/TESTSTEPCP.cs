namespace PridaLix
{
    /// <summary>
    /// Command words of the step code: the segment of its parameter block (EnumTypeVarID), OR-ed with the block's word offset (m_dwSpecialID).
    /// </summary>
    public enum TESTSTEPCP : uint
    {
        enmTestStepCondJudge = 0x20000000,
        enmTestStepCommand_TestPulse = 0x20100000,
        enmTestStepCommand_LoadProfileVoltRiseErrorParam = 0x20400000,
        enmTestStepCommand_LoadProfileCurrRiseErrorParam = 0x20500000,
        enmTestStepCommand_McuControl_DCR = 0x20200000,
        enmTestStepCommand_KBCV = 0x20900000,
        enmTestStepCommand_SimIncTH = 0x20A00000,
        enmTestStepCommand_VirtualBattery = 0x20700000,
        enmTestStepCommand_SetDataFrequentSampling = 0x20300000,
    }
}
