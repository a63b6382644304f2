namespace PridaLix
{
    /// <summary>
    /// Control parameter bits the step check reads: 5 and 6 give a current step's control value
    /// as a static or dynamic rate of the nominal capacity, 9 marks the cyclic voltammetry
    /// settings as set.
    /// </summary>
    public enum Type_CtrlPrmbit
    {
        CTRL_LIMIT_PWR1 = 5,
        CTRL_LIMIT_PWR2 = 6,
        CTRL_LIMIT_CURR2 = 9,
    }
}
