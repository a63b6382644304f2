/*
 * Declares three uint enums of bit values with no logic of their own: IDs for expression
 * functions, masks that split an ID into disjoint type (0xff000000), size (0x00f00000) and value
 * (0x000fffff) fields, and masks for the fields of a 32-bit instruction word.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    #region Enum Declare

    /// <summary>自定义表达式函数ID定义</summary>
    public enum EnumFunID : uint
    {
        /// <summary>
        /// Every function ID has high byte 0x0A, and the low bits count from 1 to 0x1D, so these 29
        /// values can be told apart by their low bits alone.
        /// </summary>
        eIDFun_IF                     = 0x0A000001,
        eIDFun_Max                    = 0x0A000002,
        eIDFun_Min                    = 0x0A000003,
        eIDFun_Avg                    = 0x0A000004,
        eIDFun_Abs                    = 0x0A000005,
        eIDFun_Ptr                    = 0x0A000006,
        eIDFun_Ceil                   = 0x0A000007,
        eIDFun_Cos                    = 0x0A000008,
        eIDFun_Cotan                  = 0x0A000009,
        eIDFun_Exp                    = 0x0A00000A,
        eIDFun_Floor                  = 0x0A00000B,
        eIDFun_Frac                   = 0x0A00000C,
        eIDFun_Ln                     = 0x0A00000D,
        eIDFun_Log                    = 0x0A00000E,
        eIDFun_Notbw                  = 0x0A00000F,
        eIDFun_Random                 = 0x0A000010,
        eIDFun_Rnd                    = 0x0A000011,
        eIDFun_Sin                    = 0x0A000012,
        eIDFun_Sinh                   = 0x0A000013,
        eIDFun_Sqr                    = 0x0A000014,
        eIDFun_Sqrt                   = 0x0A000015,
        eIDFun_Tan                    = 0x0A000016,
        eIDFun_Trunc                  = 0x0A000017,
        eIDFun_Andbw                  = 0x0A000018,
        eIDFun_Intpow                 = 0x0A000019,
        eIDFun_Logn                   = 0x0A00001A,
        eIDFun_Mod                    = 0x0A00001B,
        eIDFun_Orbw                   = 0x0A00001C,
        eIDFun_Pow                    = 0x0A00001D,
    }

    /// <summary>ID类型掩码</summary>
    public enum EnumIDMask : uint
    {
        /// <summary>无效掩码</summary>
        eInvld                        = 0x00000000,
        /// <summary>基本值</summary>
        eIDTypeMin                    = 0x00010000,
        /// <summary>扩展类型</summary>
        eIDExpandType                 = 0x40000000,
        /// <summary>普通类型掩码</summary>
        eIDTypeNormalMask             = 0xff000000,
        /// <summary>大小掩码</summary>
        eIDSizeMask                   = 0x00f00000,
        /// <summary>扩展类型掩码</summary>
        eIDTypeExpandMask             = 0xffF00000,
        /// <summary>使用值标识掩码</summary>
        eIDTypeIDValue                = 0x000fffff,
    }

    /// <summary>指令位说明</summary>
    public enum EnumInstructionMask : uint
    {
        /// <summary>
        /// Zero selects no bits, so masking any word with it yields zero.
        /// </summary>
        eInvld                   = 0x0,

        //对e_InstructionCategory_Reg而言，有定义
        eInstCode               = 0xfc000000,
        /// <summary>
        /// Category (top 3 bits) and type (next 3 bits) together make up exactly eInstCode:
        /// 0xe0000000 | 0x1c000000 = 0xfc000000.
        /// </summary>
        eInstCategory           = 0xe0000000,
        eInstType               = 0x1c000000,
        /// <summary>
        /// Each register field is 5 bits wide and must be shifted down after masking; for example,
        /// 0x00060000 &amp; 0x003e0000 shifted right by 17 gives register 3.
        /// </summary>
        eInstDstRegMask         = 0x003e0000,
        eInstSrcRegMask         = 0x0001f000,
        eInstOffsetMask         = 0x000001ff,

        //以下定义适用于e_InstructionCategory_Reg:load/store
        eInstAddrModeMask       = 0x00000c00,
        /// <summary>
        /// Width takes bits 24-25, just below the code bits, and addressing mode takes bits 10-11.
        /// </summary>
        eInstWidthMask          = 0x03000000,
        eInstSymbolOffsetMask   = 0x00000200,

        //对e_InstructionCategory_Jump而言，有定义
        eInstLongAddressMask    = 0x3ffffff,
        /// <summary>
        /// The long-address mask covers the 26 bits below eInstCode, while this mask covers only
        /// the low 25 bits.
        /// </summary>
        eInstILongAddressMask   = 0x1ffffff,
    };
    
    #endregion

}
