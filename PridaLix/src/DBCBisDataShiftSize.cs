/*
 * Pairs bit offsets with masks over one 32-bit word; a field reads as (word & mask) >> shift.
 */
using System.Windows.Forms;

namespace PridaLix
{
	public enum DBCBisDataShiftSize : uint
	{
		eShift_StartBit = 0u,
		eShift_FramType = 9u,
		eShift_EnDian = 10u,
		eShift_ReadAccess = 11u,
		eShift_WriteAccess = 12u,
		eShift_DataType = 13u,
		eShift_BisCount = 16u,
		eShift_FixPoint = 25u,
		/// <summary>
		/// StartBit and BisCount take nine bits each, FixPoint five.
		/// </summary>
		eStartBitMask = 511u,
		eFramTypeMask = 512u,
		eEnDianMask = 1024u,
		eReadAccessMask = 2048u,
		eWriteAccessMask = 4096u,
		/// <summary>
		/// Three bits, so 0–7.
		/// </summary>
		eDataTypeMask = 0xE000u,
		eBisCountMask = 0x1FF0000u,
		eFixPointMask = 0x3E000000u
	}
}
