namespace PridaLix
{
    /// <summary>
    /// Message codes shared with the running test; each request with an odd value has its reply at
    /// the next even value, except msgHwnd and msgexit.
    /// </summary>
    internal enum EnumMsgType : int
    {
        msgUndefined = 0,
        msgStart = 1,
        msgReStart = 2,
        msgJump = 3,
        msgReJump = 4,
        msgChlInfo = 5,
        msgReChlInfo = 6,
        msgResetStep = 7,
        msgReResetStep = 8,
        msgGetRtData = 9,
        msgGetRtDataResp = 10,
        msgHwnd = 11,
        msgexit = 12,
        msgGetChlInfo = 13,
        msgGetChlInfoResp = 14,
        msgGetCurrStepID = 15,
        msgGetCurrStepIDResp = 16,
    }
}
