namespace PridaLix
{
    /// <summary>
    /// Command words of the step code: the command in the top byte, OR-ed with the word offset of its parameter block (m_dwSpecialID).
    /// </summary>
    public enum TESTSTEPCP : uint
    {
        enmTestStepCondJudge = 0xC1000000,
        enmTestStepCommand_TestPulse = 0xC2000000,
        enmTestStepCommand_LoadProfileVoltRiseErrorParam = 0xC3000000,
        enmTestStepCommand_LoadProfileCurrRiseErrorParam = 0xC4000000,
        enmTestStepCommand_McuControl_DCR = 0xC5000000,
        enmTestStepCommand_KBCV = 0xC6000000,
        enmTestStepCommand_SimIncTH = 0xC7000000,
        enmTestStepCommand_VirtualBattery = 0xC8000000,
        enmTestStepCommand_SetDataFrequentSampling = 0xC9000000,
    }
}
