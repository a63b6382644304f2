using System;

namespace PridaLix
{
    /// <summary>
    /// One real-time sample of a channel (or of one of its aux channels), as the channel
    /// information carries it: step, working status, voltage and current.
    /// </summary>
    public class RTDATA
    {
        public byte btAuxChlIndex;          //辅助通道序号, 0 为主通道
        public byte btStepType;             //工步类型 EnumStepType
        public byte btStepID;               //当前工步号
        public TagChlStatus stWorkStatus;   //工作状态
        public float fVoltage;              //电压
        public float fCurrent;              //电流

        /// <summary>
        /// Bytes one sample takes in the packed buffer: 3 bytes, 1 reserved, 4 status, 4 voltage
        /// and 4 current.
        /// </summary>
        public const int nEncodeSize = 16;

        public RTDATA()
        {
            btAuxChlIndex = 0;
            btStepType = 0;
            btStepID = 0;
            stWorkStatus = new TagChlStatus(0);
            fVoltage = 0;
            fCurrent = 0;
        }

        public unsafe int Encode(byte* pData)
        {
            byte* p = pData;
            *pData++ = btAuxChlIndex;
            *pData++ = btStepType;
            *pData++ = btStepID;
            *pData++ = 0;
            *(UInt32*)pData = stWorkStatus.ToCode(); pData += 4;
            *(float*)pData = fVoltage; pData += 4;
            *(float*)pData = fCurrent; pData += 4;
            return (int)(pData - p);
        }

        public unsafe int Decode(byte* pData)
        {
            byte* p = pData;
            btAuxChlIndex = *pData++;
            btStepType = *pData++;
            btStepID = *pData++;
            pData++;
            stWorkStatus.FromCode(*(UInt32*)pData); pData += 4;
            fVoltage = *(float*)pData; pData += 4;
            fCurrent = *(float*)pData; pData += 4;
            return (int)(pData - p);
        }
    }
}
