/*
 * Holds CV scan settings: voltage limits, a direction flag, reserved words and a table of
 * per-speed entries, each a scan speed and a cycle count. Encode and Decode move the settings
 * through BinaryWriter and BinaryReader, and Decode chooses between two layouts by version.
 * getEncodeSize gives the length Encode produces for counts up to 256. DeepClone copies the
 * settings into another instance that gets its own table.
 */
using System;
using System.IO;


namespace PridaLix
{
    public struct st_CVPrm
    {
        /// <summary>
        /// One table entry, made of a 4-byte speed and a 4-byte cycle count, which encodes to 8
        /// bytes.
        /// </summary>
        public struct st_CVScanPrm
        {
            public st_CVScanPrm(int param = 0)
            {
                fScanSpeed = 0;
                uCycles = 0;
            }
            public float fScanSpeed;//扫描速度
            public UInt32 uCycles;  //循环次数
            public st_CVScanPrm CopyClone()
            {
                st_CVScanPrm vClone = (st_CVScanPrm)(this.MemberwiseClone());
                return vClone;
            }
        }

        /// <summary>
        /// Allocates count table entries, 256 by default, all zero. Only a call that runs this
        /// constructor allocates CVScanPrm. In a default-initialised struct the table is null, yet
        /// Encode, Decode and DeepClone index it.
        /// </summary>
        public st_CVPrm(int count = 256)
        {
            CVScanPrm = new st_CVScanPrm[count];
            for (int i = 0; i < count; i++)
            {
                CVScanPrm[i].fScanSpeed = 0;
                CVScanPrm[i].uCycles = 0;
            }

            fVoltUpper = 0;
            fVoltLower = 0;
            uDirection = 0;
            uScanSpeedCnt = 0;
            uRes0 = 0;
            uRes1 = 0;
            uCurRiseDec = 0;
            fCurSpeed = 0;
        }
        public float fVoltUpper;  //CV电压上限
        public float fVoltLower;  //CV电压下限
        public UInt32 uDirection;//升降标志
        /// <summary>
        /// The number of leading valid entries in CVScanPrm. Encode, Decode and getEncodeSize use
        /// it as the table length on the wire.
        /// </summary>
        public UInt32 uScanSpeedCnt;//扫描速度个数
        public UInt32 uRes0;
        public UInt32 uRes1;
        public UInt32 uCurRiseDec;
        public float fCurSpeed;

        public st_CVScanPrm[] CVScanPrm;
        //深拷贝
        public void DeepClone(ref st_CVPrm stCv)
        {
            stCv.fVoltUpper = fVoltUpper;
            stCv.fVoltLower = fVoltLower;
            stCv.uDirection = uDirection;
            stCv.uScanSpeedCnt = uScanSpeedCnt;
            stCv.uRes0 = uRes0;
            stCv.uRes1 = uRes1;
            stCv.uCurRiseDec = uCurRiseDec;
            stCv.fCurSpeed = fCurSpeed;
            // The target gets a new 256-entry table, so later changes to either table do not reach
            // the other. Only the first uScanSpeedCnt entries are copied, capped by both table
            // lengths, and the rest stay zero. For example, uScanSpeedCnt = 3 copies entries 0 to
            // 2 and leaves 3 to 255 at zero.
            stCv.CVScanPrm = new st_CVScanPrm[256];
            for (int i = 0; i < uScanSpeedCnt && i < stCv.CVScanPrm.Length && i < this.CVScanPrm.Length; i++)
            {
                st_CVScanPrm CVScanPrm2 = this.CVScanPrm[i].CopyClone();
                stCv.CVScanPrm[i] = CVScanPrm2;
            }
        } 

        /// <summary>
        /// Eight fixed 4-byte fields give 32 bytes, then each counted entry adds 8. For example,
        /// uScanSpeedCnt = 3 gives 32 + 24 = 56.
        /// </summary>
        public UInt32 getEncodeSize()
        {
            UInt32 nSize = 0;
            nSize += sizeof(float);
            nSize += sizeof(float);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(float);

            for (int i = 0; i < uScanSpeedCnt; i++)
            {
                nSize += sizeof(float);
                nSize += sizeof(UInt32);
            }
            return nSize;
        }
         
        /// <summary>
        /// Writes the eight fixed fields, then writes the first uScanSpeedCnt table entries only
        /// when the count is at most 256. That step needs the table to be at least that long.
        /// </summary>
        public bool Encode(BinaryWriter binStream, ref string strError)
        {
            binStream.Write((float)fVoltUpper);
            binStream.Write((float)fVoltLower);
            binStream.Write(uDirection);
            binStream.Write(uScanSpeedCnt);
            binStream.Write(uRes0);
            binStream.Write(uRes1);
            binStream.Write(uCurRiseDec);
            binStream.Write((float)fCurSpeed);
            if (uScanSpeedCnt <= 256)
            {
                for (int i = 0; i < uScanSpeedCnt; i++)
                {
                    binStream.Write((float)CVScanPrm[i].fScanSpeed);
                    binStream.Write(CVScanPrm[i].uCycles);
                }
            }
            return true;
        }

        public bool Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            // From eVerSWJ_9_0_0 on, the layout is the one Encode writes, and table entries are
            // filled only when the count is at most 256.
            if (eVerSWJ >= EnumVerSWJ.eVerSWJ_9_0_0)
            {
                fVoltUpper = binStream.ReadSingle();
                fVoltLower = binStream.ReadSingle();
                uDirection = binStream.ReadUInt32();
                uScanSpeedCnt = binStream.ReadUInt32();
                uRes0 = binStream.ReadUInt32();
                uRes1 = binStream.ReadUInt32();
                uCurRiseDec = binStream.ReadUInt32();
                fCurSpeed = binStream.ReadSingle();
                if (uScanSpeedCnt <= 256)
                {
                    for (int i = 0; i < uScanSpeedCnt; i++)
                    {
                        CVScanPrm[i].fScanSpeed = binStream.ReadSingle();
                        CVScanPrm[i].uCycles = binStream.ReadUInt32();
                    }
                }
            }
            else
            {
                // Older streams hold eight 4-byte values in a different order. The first and
                // fourth values are read and discarded, while uDirection, uScanSpeedCnt and the
                // table keep their previous contents.
                binStream.ReadSingle();
                fVoltUpper = binStream.ReadSingle();
                fVoltLower = binStream.ReadSingle();
                binStream.ReadUInt32();
                uRes0 = binStream.ReadUInt32();
                uRes1 = binStream.ReadUInt32();
                uCurRiseDec = binStream.ReadUInt32();
                fCurSpeed = binStream.ReadSingle();
            }
            return true;
        }
    }
}
