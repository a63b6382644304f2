using System;
using System.IO;

namespace PridaLix
{
    /// <summary>
    /// One bias band of a rise-error check: between the lower and upper capacity the reading may
    /// deviate by the bias value.
    /// </summary>
    public struct WavyExcode
    {
        public float fCapLower;
        public float fCapUpper;
        public float fBiasValue;
    }

    /// <summary>
    /// The three bias bands of a voltage or current rise-error check and the count of errors
    /// allowed, as written into the step code.
    /// </summary>
    public class WavyS_Excode
    {
        public WavyExcode[] mWavy = new WavyExcode[3];
        public UInt32 nValidCnt;

        /// <summary>
        /// Three bands of three floats, then the count.
        /// </summary>
        public UInt32 getEncodeSize()
        {
            return (UInt32)(mWavy.Length * 3 * sizeof(float) + sizeof(UInt32));
        }

        public void Encode(BinaryWriter binStream, ref string strError)
        {
            for (int i = 0; i < mWavy.Length; i++)
            {
                binStream.Write(mWavy[i].fCapLower);
                binStream.Write(mWavy[i].fCapUpper);
                binStream.Write(mWavy[i].fBiasValue);
            }
            binStream.Write(nValidCnt);
        }

        public void Decode(BinaryReader binStream, ref string strError)
        {
            for (int i = 0; i < mWavy.Length; i++)
            {
                mWavy[i].fCapLower = binStream.ReadSingle();
                mWavy[i].fCapUpper = binStream.ReadSingle();
                mWavy[i].fBiasValue = binStream.ReadSingle();
            }
            nValidCnt = binStream.ReadUInt32();
        }
    }
}
