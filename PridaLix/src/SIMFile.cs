using System;
using System.IO;

namespace PridaLix
{
    /// <summary>
    /// Profile kind of a simulation step: nMode 0 plays currents, 1 plays powers.
    /// </summary>
    public enum eSIMMode
    {
        ModeCurr = 0,
        ModePower = 1,
    }

    /// <summary>
    /// Unit the profile is shown in (dwSIMRes0 of the step), in the order of the mode list of
    /// winFormAddSIMLoad; the points themselves are kept in mA or mW.
    /// </summary>
    public enum eSIMUnit
    {
        UnitA = 0,
        UnitMA = 1,
        UnitPowerW = 2,
        UnitPowerMW = 3,
    }

    /// <summary>
    /// Settings of a simulation step: mode, point period (ms), cycle count, the factor and
    /// offset applied to each point, and where its points sit in the packed SIM section.
    /// </summary>
    public class SIMFile
    {
        public UInt32 nMode;
        public UInt32 nPeriod;
        public UInt32 nCycCnt;
        public float fFactor;
        public float fOffset;
        public UInt32 nBeginIndex;
        public UInt32 nRecordCount;

        public SIMFile()
        {
            nMode = (UInt32)eSIMMode.ModeCurr;
            nPeriod = 0;
            nCycCnt = 1;
            fFactor = 1.0f;
            fOffset = 0;
            nBeginIndex = 0;
            nRecordCount = 0;
        }

        public SIMFile CopyClone()
        {
            return (SIMFile)this.MemberwiseClone();
        }

        /// <summary>
        /// Fixed 28-byte record, seven 4-byte words in field order; returns the bytes written.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            long lStartPos = binStream.BaseStream.Position;
            binStream.Write(nMode);
            binStream.Write(nPeriod);
            binStream.Write(nCycCnt);
            binStream.Write(fFactor);
            binStream.Write(fOffset);
            binStream.Write(nBeginIndex);
            binStream.Write(nRecordCount);
            return (uint)(binStream.BaseStream.Position - lStartPos);
        }

        /// <summary>
        /// Reads the record Encode writes; returns the bytes consumed.
        /// </summary>
        public uint Decode(BinaryReader binStream, ref string strError)
        {
            long lStartPos = binStream.BaseStream.Position;
            nMode = binStream.ReadUInt32();
            nPeriod = binStream.ReadUInt32();
            nCycCnt = binStream.ReadUInt32();
            fFactor = binStream.ReadSingle();
            fOffset = binStream.ReadSingle();
            nBeginIndex = binStream.ReadUInt32();
            nRecordCount = binStream.ReadUInt32();
            return (uint)(binStream.BaseStream.Position - lStartPos);
        }
    }
}
