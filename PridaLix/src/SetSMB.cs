/*
 * Builds the SMBus command sent to the device from a step's SetSMBSt and serializes it. TransToSMB
 * copies the addresses and byte counts, folds the three options into btFlag and copies the value
 * buffers. Encode then writes whatever the fields hold, so TransToSMB has to run first for the
 * record to reflect the step.
 */
using System.IO;

namespace PridaLix
{
    //--------
    //下发给设备的 SMBus 设定指令，由工步的 SetSMBSt 转换而来 (不含变量名)
    //--------
    public class SetSMB
    {
        public byte btDeviceAddr;
        public byte btReadWrite;
        public byte btActionAddr;
        public byte btActionBytes;
        public byte btVerifyAddr;
        public byte btVerifyBytes;
        public byte btFlag;                 // bit0 校验, bit1 写值为变量, bit2 校验值为变量
        public byte btReserved;
        public uint dwReadMask;
        public uint dwWriteVarID;
        public uint dwVerifyVarID;
        public byte[] m_vcbtWriteVal = new byte[64];
        public byte[] m_vcbtVerifyVal = new byte[64];

        public void TransToSMB(ref SetSMBSt SMBst)
        {
            btDeviceAddr = SMBst.btDeviceAddr;
            btReadWrite = SMBst.btReadWrite;
            btActionAddr = SMBst.btActionAddr;
            btActionBytes = SMBst.btActionBytes;
            btVerifyAddr = SMBst.btVerifyAddr;
            btVerifyBytes = SMBst.btVerifyBytes;
            // btFlag is rebuilt from zero so bits from an earlier conversion are not kept; for
            // example, bReadVerify and bVerifyVar set with bWriteVar clear gives 0x05.
            btFlag = 0;
            if (SMBst.bReadVerify)
            {
                btFlag |= 0x01;
            }
            if (SMBst.bWriteVar)
            {
                btFlag |= 0x02;
            }
            if (SMBst.bVerifyVar)
            {
                btFlag |= 0x04;
            }
            dwReadMask = SMBst.dwReadMask;
            // A variable ID is carried only when its flag bit is set; otherwise 0 is written in
            // its place.
            dwWriteVarID = SMBst.bWriteVar ? SMBst.dwWriteVarID : 0;
            dwVerifyVarID = SMBst.bVerifyVar ? SMBst.dwVerifyVarID : 0;
            // Copies into this object's own 64-byte buffers instead of taking the source arrays,
            // so later edits of the SetSMBSt do not change this command.
            SMBst.m_vcbtWriteVal.CopyTo(m_vcbtWriteVal, 0);
            SMBst.m_vcbtVerifyVal.CopyTo(m_vcbtVerifyVal, 0);
        }

        /// <summary>
        /// Returns the bytes written: 8 single bytes, three 4-byte words and two 64-byte buffers,
        /// 148 in all. btReserved is never set by TransToSMB and goes out as 0.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            binStream.Write(btDeviceAddr);
            binStream.Write(btReadWrite);
            binStream.Write(btActionAddr);
            binStream.Write(btActionBytes);
            binStream.Write(btVerifyAddr);
            binStream.Write(btVerifyBytes);
            binStream.Write(btFlag);
            binStream.Write(btReserved);
            binStream.Write(dwReadMask);
            binStream.Write(dwWriteVarID);
            binStream.Write(dwVerifyVarID);
            binStream.Write(m_vcbtWriteVal, 0, 64);
            binStream.Write(m_vcbtVerifyVal, 0, 64);
            return (uint)(binStream.BaseStream.Position - lngStart);
        }
    }
}
