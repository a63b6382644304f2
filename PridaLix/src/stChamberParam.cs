/*
 * Holds one set of chamber settings: an enable mask, temperature and humidity targets with upper
 * and lower limits, a settling time and a timeout. It writes and reads them through BinaryWriter
 * and BinaryReader in one fixed field order. getEncodeSize gives the byte length of that encoding,
 * and the bit helpers test or change one mask bit.
 */
using System;
using System.IO;

namespace PridaLix
{
    public struct stChamberParam
    {
        /// <summary>
        /// The parameter is not read, and every field starts at zero.
        /// </summary>
        public stChamberParam(int param = 0)
        {
            nBitMap = 0;
            fTempture = 0;
            fTemptureUpper = 0;
            fTemptureLower = 0;
            fHumidity = 0;
            fHumidityUpper = 0;
            fHumidityLower = 0;
            nSettlingtime = 0;
            nTimeOut = 0;
        }

        public UInt32 nBitMap;
        public float fTempture;
        public float fTemptureUpper;
        public float fTemptureLower;
        public float fHumidity;
        public float fHumidityUpper;  //2013.07.31  添加湿度高低温设置
        public float fHumidityLower;  //2013.07.31  添加湿度高低温设置
        public UInt32 nSettlingtime;
        public UInt32 nTimeOut;

        /// <summary>
        /// Three UInt32 and six float fields, at 4 bytes each, give the 36 bytes Encode writes.
        /// </summary>
        public UInt32 getEncodeSize()
        {
            UInt32 nSize = 0;
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            nSize += sizeof(UInt32);
            return nSize;
        }

        /// <summary>
        /// Indexes outside 0..8 give false. For nBitMap = 5 (binary 101), index 2 gives 4 == 4, so
        /// true, and index 1 gives 0 rather than 2, so false.
        /// </summary>
        public bool IsPosEnableBit(int nIndex)
        {
          if ( nIndex < 0 || nIndex > 8)
          {
              return false;
          }

          bool bEnableBit = false;
          if ( (nBitMap & (1 << nIndex)) == (int)Math.Pow(2,nIndex) )
          {
              bEnableBit = true;
          }
          else
          {
              bEnableBit = false;
          }
          return bEnableBit;
        }

        /// <summary>
        /// Indexes outside 0..8 are ignored. Otherwise only that one bit changes.
        /// </summary>
        public void SetEnableBit(int nIndex, bool bFlag)
        {
            if (nIndex < 0 || nIndex > 8)
            {
                return;
            }

            if (true == bFlag)
            {
                nBitMap = (UInt32)(nBitMap | (1 << nIndex));
            }
            else
            {
                nBitMap = (UInt32)(nBitMap & (~(1 << nIndex)));
            }
        }
        
        public bool Encode(BinaryWriter binStream, ref string strError)
        {
            binStream.Write(nBitMap);
            binStream.Write((float)fTempture);

            binStream.Write((float)fTemptureUpper);
            binStream.Write((float)fTemptureLower);

            binStream.Write((float)fHumidity);
            binStream.Write((float)fHumidityUpper);
            binStream.Write((float)fHumidityLower);

            binStream.Write(nSettlingtime);
            binStream.Write(nTimeOut);
            return true;
        }

        /// <summary>
        /// Reads in the same order Encode writes. If fewer than 36 bytes are left, BinaryReader
        /// throws rather than this method returning false.
        /// </summary>
        public bool Decode(BinaryReader binStream, ref string strError)
        {
            nBitMap = binStream.ReadUInt32();
            fTempture = binStream.ReadSingle();
            fTemptureUpper = binStream.ReadSingle();
            fTemptureLower = binStream.ReadSingle();
            fHumidity = binStream.ReadSingle();
            fHumidityUpper = binStream.ReadSingle();
            fHumidityLower = binStream.ReadSingle();
            nSettlingtime = binStream.ReadUInt32();
            nTimeOut = binStream.ReadUInt32();

            return true;
        }

        /// <summary>
        /// Every field is a value type, so the boxed member-wise copy is fully independent.
        /// </summary>
        public stChamberParam CopyClone()
        {
            stChamberParam vClone = (stChamberParam)(this.MemberwiseClone());
            return vClone;
        }
    }
}
