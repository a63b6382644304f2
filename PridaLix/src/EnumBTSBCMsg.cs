namespace PridaLix
{
    /// <summary>
    /// wParam codes of the permission exchange with the host client on WM_BTSCBTCMT: the editor
    /// identifies itself and asks for the permission code, and the host sends it back.
    /// </summary>
    public enum EnumBTSBCMsg
    {
        msgBT_IdenPopedom = 1,
        msgBT_GetPopedom = 2,
        msgBTSC_SendPopedom = 3,
    }
}
