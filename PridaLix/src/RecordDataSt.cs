using System;
using System.IO;
using System.Linq;

namespace PridaLix
{
    /// <summary>
    /// One field of the record (data) file: the variable it records, where that variable comes
    /// from and whether it is exported. winFormRecordFileManager edits a list of them.
    /// </summary>
    public class RecordDataSt
    {
        public bool m_bSpaceRow;        /**< N/A, 空白插入行, 不保存 */
        public uint dwVarID;            /**< N/A, 记录变量ID */
        public byte btDataSrc;          /**< N/A, 数据源 0:指定地址类标准量  1:自定义类量 2:dbc类量 */
        public byte btToExport;         /**< N/A, 导出 */
        public char[] m_vcchName;       /**< N/A, 变量名 */

        public RecordDataSt()
        {
            m_bSpaceRow = false;
            dwVarID = 0;
            btDataSrc = 0;
            btToExport = 0;
            m_vcchName = new char[0];
        }

        /// <summary>
        /// 4 ID + 1 source + 1 export + 2 reserved bytes, then the name in a 32-char slot padded
        /// with '\0' chars. m_bSpaceRow is not stored.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;
            binStream.Write(dwVarID);
            binStream.Write(btDataSrc);
            binStream.Write(btToExport);
            binStream.Write((UInt16)0);

            int nPadLen = 32 - m_vcchName.Length;
            binStream.Write(m_vcchName, 0, m_vcchName.Length);
            if (nPadLen > 0)
            {
                char[] vcPad = new char[nPadLen];
                binStream.Write(vcPad, 0, vcPad.Length);
            }

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }

        public uint Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            uint sp = (uint)binStream.BaseStream.Position;
            dwVarID = binStream.ReadUInt32();
            btDataSrc = binStream.ReadByte();
            btToExport = binStream.ReadByte();
            binStream.ReadUInt16();

            string strName = new string(binStream.ReadChars(32));
            m_vcchName = strName.Trim('\0').ToCharArray();

            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }
    }
}
