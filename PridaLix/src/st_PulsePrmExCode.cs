/*
 * Turns a pulse step into a fixed-size block of 32-bit words and reads it back. PulseToExCode
 * copies the header fields and turns each sub-pulse value into a variable ID, registering
 * constants in the shared FConstVarS, and Encode then writes the block. Encode and Decode both
 * walk every slot of the arrays, so the block length depends on the slot count chosen in the
 * constructor rather than on dwPulseCount, and both sides must use the same slot count.
 */
using System;
using System.IO;

namespace PridaLix
{
    /// <summary>
    /// A pulse step's parameters as the step code carries them: every value is a variable ID
    /// (constants are registered in the float constant table), all fields 32-bit words.
    /// </summary>
    public class st_PulsePrmExCode
    {
        public TimeNS tmBgnDelay;
        public UInt32 dwCycle;
        public UInt32 dwCylePerRcrd;
        public TimeNS tmRcrIntervalPerPulse;
        public UInt32 dwPrmType;
        public UInt32 dwPulseCount;
        public UInt32[] dwValueID;
        public TimeNS[] tmTime;

        /// <summary>
        /// The slot count fixes the encoded size: 16 slots give (8 + 3 * 16) * 4 = 224 bytes.
        /// </summary>
        public st_PulsePrmExCode(int count = 16)
        {
            tmBgnDelay = new TimeNS(0);
            tmRcrIntervalPerPulse = new TimeNS(0);
            dwValueID = new UInt32[count];
            tmTime = new TimeNS[count];
            for (int i = 0; i < count; i++)
            {
                tmTime[i] = new TimeNS(0);
            }
        }

        /// <summary>
        /// Takes the step's pulse parameters; a sub-pulse given by value gets the ID of that
        /// value in fConstVarS.
        /// </summary>
        public void PulseToExCode(st_PulsePrm stPulsePrm, ref FConstVarS fConstVarS)
        {
            tmBgnDelay = stPulsePrm.tmBgnDelay;
            dwCycle = (UInt32)stPulsePrm.dwCycle;
            dwCylePerRcrd = (UInt32)stPulsePrm.dwCylePerRcrd;
            tmRcrIntervalPerPulse = stPulsePrm.tmRcrIntervalPerPulse;
            dwPrmType = (UInt32)stPulsePrm.dwPrmType;
            // The pulse count is clamped to the slots and to the source profile: 20 requested
            // pulses with 16 slots and a 16-entry profile give 16. Slots past this count keep
            // their earlier contents.
            dwPulseCount = (UInt32)Math.Min(stPulsePrm.dwPulseCount, (UInt64)Math.Min(dwValueID.Length, stPulsePrm.pulseProfile.Length));
            for (int i = 0; i < dwPulseCount; i++)
            {
                // A sub-pulse flagged as a variable keeps its own ID; otherwise its float value is
                // added to the constant table and the returned ID is stored.
                dwValueID[i] = stPulsePrm.pulseProfile[i].bfValueType ? stPulsePrm.pulseProfile[i].dwfValueID
                    : fConstVarS.AddFConstVarID(stPulsePrm.pulseProfile[i].fValue);
                tmTime[i] = stPulsePrm.pulseProfile[i].tmTime;
            }
        }

        /// <summary>
        /// Eight header words, then one value ID and two time words per sub-pulse slot.
        /// </summary>
        public UInt32 getEncodeSize()
        {
            return (UInt32)((8 + 3 * dwValueID.Length) * sizeof(UInt32));
        }

        public void Encode(BinaryWriter binStream)
        {
            binStream.Write(tmBgnDelay.dwS);
            binStream.Write(tmBgnDelay.dwNS);
            binStream.Write(dwCycle);
            binStream.Write(dwCylePerRcrd);
            binStream.Write(tmRcrIntervalPerPulse.dwS);
            binStream.Write(tmRcrIntervalPerPulse.dwNS);
            binStream.Write(dwPrmType);
            binStream.Write(dwPulseCount);
            // Unused slots are written too, so 3 pulses in 16 slots still emit all 16 slot
            // records, matching getEncodeSize.
            for (int i = 0; i < dwValueID.Length; i++)
            {
                binStream.Write(dwValueID[i]);
                binStream.Write(tmTime[i].dwS);
                binStream.Write(tmTime[i].dwNS);
            }
        }

        public void Decode(BinaryReader binStream)
        {
            tmBgnDelay.dwS = binStream.ReadUInt32();
            tmBgnDelay.dwNS = binStream.ReadUInt32();
            dwCycle = binStream.ReadUInt32();
            dwCylePerRcrd = binStream.ReadUInt32();
            tmRcrIntervalPerPulse.dwS = binStream.ReadUInt32();
            tmRcrIntervalPerPulse.dwNS = binStream.ReadUInt32();
            dwPrmType = binStream.ReadUInt32();
            dwPulseCount = binStream.ReadUInt32();
            for (int i = 0; i < dwValueID.Length; i++)
            {
                dwValueID[i] = binStream.ReadUInt32();
                tmTime[i].dwS = binStream.ReadUInt32();
                tmTime[i].dwNS = binStream.ReadUInt32();
            }
        }
    }
}
