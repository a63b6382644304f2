using System;
using System.IO;

namespace PridaLix
{
    /// <summary>
    /// One row of a step's record settings, as winFormRecordDetailSet edits it. The five IDs and
    /// the record type are the ones RecordDetailStSave stores for the device; each bound and the
    /// frequency also keep whether they are a variable (bValType...) or a constant (f...Value),
    /// so that the step file gives the editor back what the user entered.
    /// </summary>
    public class RecordDetailSt : RecordDetailStSave
    {
        public bool m_bSpaceRow;                /** 空白插入行, 不保存 */
        public bool bValTypeSpeZoneUpper;       /** 特殊区域上值是变量吗？ 是=TRUE; 否=常数 */
        public float fSpeZoneUpperValue;        /** 特殊区域上值常数 */
        public bool bValTypeSpeZoneLower;       /** 特殊区域下值是变量吗？ */
        public float fSpeZoneLowerValue;        /** 特殊区域下值常数 */
        public bool bValTypeFrequent;           /** 频繁度数值是变量吗？ */
        public float fFrequentValue;            /** 频繁度数值常数 */

        public RecordDetailSt()
        {
            m_bSpaceRow = false;
            bValTypeSpeZoneUpper = false;
            fSpeZoneUpperValue = 0;
            bValTypeSpeZoneLower = false;
            fSpeZoneLowerValue = 0;
            bValTypeFrequent = false;
            fFrequentValue = 0;
        }

        public RecordDetailSt CopyClone()
        {
            RecordDetailSt rcd = (RecordDetailSt)this.MemberwiseClone();
            rcd.btReserved = (byte[])this.btReserved.Clone();
            return rcd;
        }

        /// <summary>
        /// The 24 bytes of RecordDetailStSave, then each bound and the frequency as a type flag
        /// and a constant: 24 + 3 * 5 = 39 bytes. m_bSpaceRow is not stored.
        /// </summary>
        public new uint Encode(BinaryWriter binStream, ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;
            if (0 >= base.Encode(binStream, ref strError))
            {
                return 0;
            }
            binStream.Write(bValTypeSpeZoneUpper);
            binStream.Write(fSpeZoneUpperValue);
            binStream.Write(bValTypeSpeZoneLower);
            binStream.Write(fSpeZoneLowerValue);
            binStream.Write(bValTypeFrequent);
            binStream.Write(fFrequentValue);

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }

        public new uint Decode(BinaryReader binStream, ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;
            if (0 >= base.Decode(binStream, ref strError))
            {
                return 0;
            }
            bValTypeSpeZoneUpper = binStream.ReadBoolean();
            fSpeZoneUpperValue = binStream.ReadSingle();
            bValTypeSpeZoneLower = binStream.ReadBoolean();
            fSpeZoneLowerValue = binStream.ReadSingle();
            bValTypeFrequent = binStream.ReadBoolean();
            fFrequentValue = binStream.ReadSingle();

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }
}
