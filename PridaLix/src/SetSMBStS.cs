/*
 * Keeps the step file's list of SMBus settings and serializes it as a 4-byte count followed by
 * each SetSMBSt record. Both directions stop and return 0 at the first record that fails, with
 * strError as that record left it.
 */
using System.Collections.Generic;
using System.IO;

namespace PridaLix
{
    //--------
    //工步文件里全部 SMBus 设定，工步以下标 (dwSetSMBID) 引用
    //--------
    public class SetSMBStS
    {
        public List<SetSMBSt> m_vcSetSMBStS;

        public SetSMBStS()
        {
            m_vcSetSMBStS = new List<SetSMBSt>();
        }

        //// 编码过程: 个数在前
        public uint Encode(BinaryWriter binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            binStream.Write(m_vcSetSMBStS.Count);
            for (int i = 0; i < m_vcSetSMBStS.Count; i++)
            {
                // A zero return from a record aborts the whole list, even though bytes already
                // written stay in the stream.
                if (0 >= m_vcSetSMBStS[i].Encode(binStream, ref strError))
                {
                    return 0;
                }
            }
            return (uint)(binStream.BaseStream.Position - lngStart);
        }

        //// 解码过程: 先清空再读入
        public uint Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            long lngStart = binStream.BaseStream.Position;
            // Clearing first means a failed decode leaves only the records read before the
            // failure.
            m_vcSetSMBStS.Clear();
            // The count is signed; zero or a negative value reads no records.
            int n = binStream.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                SetSMBSt setSMBSt = new SetSMBSt();
                if (0 >= setSMBSt.Decode(binStream, ref strError))
                {
                    return 0;
                }
                m_vcSetSMBStS.Add(setSMBSt);
            }
            return (uint)(binStream.BaseStream.Position - lngStart);
        }
    }
}
