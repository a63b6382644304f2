/*
 * Numbers the messages of an int-based message set. Sixteen codes run from 1 to 16 after
 * msgUndefined = 0, and a second block of names reuses those same values instead of adding new
 * codes.
 */
namespace PridaLix
{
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

        /// <summary>
        /// The names mainWindow sends and handles the same messages by (WM_COMMUNICATION wParam).
        /// </summary>
        Msg_TCP_StartRes = msgStart,
        /// <summary>
        /// Each alias equals its target, so a switch over this enum can list only one of the two
        /// names as a case label, and ToString on such a value may return either name.
        /// </summary>
        Msg_TCP_ReStart = msgReStart,
        Msg_TCP_ReJump = msgReJump,
        Msg_TCP_ReChlInfo = msgReChlInfo,
        Msg_TCP_ReadRTData = msgGetRtData,
        Msg_WinConnect = msgHwnd,
        Msg_WindowClose = msgexit,
        Msg_TCP_BuildTest = msgGetChlInfo,
        Msg_RetCode = msgGetChlInfoResp,
        Msg_ResetStepCurr = msgGetCurrStepIDResp,
        Msg_TCP_ReSetOver = msgReResetStep,
    }
}
