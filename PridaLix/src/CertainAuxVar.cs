/*
 * Maps an auxiliary variable type ID and a one-based channel index to the matching auxiliary data
 * item ID.
 */
using System;

namespace PridaLix
{
    /// <summary>
    /// 已知的辅助类型
    /// </summary>
    public class CertainAuxVar
    {

        public CertainAuxVar()
        {
        }

        /// <summary>
        /// 根据 辅助变量ID、辅助通道编号，计算辅助数据中对应的数据项
        /// </summary>
        /// <returns></returns>
        public UInt32 gAuxVarID(TagID_Certain dwVarTypeID, UInt32 nAuxChlIndex)
        {
            UInt32 dwRet = 0;
            if (nAuxChlIndex > 0)
            {
                // Channel 1 gives the type ID itself, and channel 3 gives the type ID plus 2.
                dwRet = (UInt32)dwVarTypeID + nAuxChlIndex - 1;
            }
            return dwRet;
        }
    }
}
