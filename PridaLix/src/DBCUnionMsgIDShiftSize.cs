/*
 * Packs a 32-bit message ID into three byte fields and several flags; bits 25–28 fall under no
 * mask.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum DBCUnionMsgIDShiftSize : uint
	{
		eShift_MsgByte = 0u,
		eShift_CmdID = 8u,
		eShift_Address = 16u,
		eShift_WriteExpand = 24u,
		eShift_FreshRate = 29u,
		eShift_ToWrite = 31u,
		/// <summary>
		/// Example: 0x80010203 gives MsgByte 3, CmdID 2, Address 1, ToWrite 1.
		/// </summary>
		eMsgByteMask = 0xFFu,
		eCmdIDMask = 0xFF00u,
		eAddressMask = 16711680u,
		eWriteExpandMask = 16777216u,
		eFreshRateMask = 0x60000000u,
		eToWriteMask = 0x80000000u
	}
}
