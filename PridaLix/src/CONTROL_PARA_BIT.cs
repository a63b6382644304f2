namespace PridaLix
{
    /// <summary>
    /// Control parameter bit that marks the dialog settings of a step as valid: 3 the DCR
    /// settings of a resistance step, 4 the pulse settings, 9 the cyclic voltammetry settings.
    /// </summary>
    public enum CONTROL_PARA_BIT
    {
        ENUM_CTRL_PARA_DCR = 3,
        ENUM_CTRL_BIT_UPPULSE = 4,
        ENUM_CTRL_BIT_FOR_CV = 9,
    }
}
