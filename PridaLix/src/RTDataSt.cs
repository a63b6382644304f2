using System;
using System.IO;
using System.Linq;

namespace PridaLix
{
    /// <summary>
    /// One live value shown on the test screen: its variable, source, the unit conversion
    /// (an index into winFormRTDataManager's list of factors), the decimals and the names shown.
    /// </summary>
    public class RTDataSt
    {
        public bool m_bSpaceRow;        /**< N/A, 空白插入行, 不保存 */
        public uint dwVarID;            /**< N/A, 变量ID */
        public byte btDataSrc;          /**< N/A, 0:指定地址类标准量  1:自定义类量 2:dbc类量 */
        public byte btFixPoint;         /**< N/A, 小数位数 */
        public uint dwTransUnit;        /**< N/A, 单位转换 */
        public char[] m_vcchName;       /**< N/A, 变量名 */
        public char[] m_vcchShortName;  /**< N/A, 简称 */
        public char[] m_vcchUnitName;   /**< N/A, 单位 */

        public RTDataSt()
        {
            m_bSpaceRow = false;
            dwVarID = 0;
            btDataSrc = 0;
            btFixPoint = 0;
            dwTransUnit = 0;
            m_vcchName = new char[0];
            m_vcchShortName = new char[0];
            m_vcchUnitName = new char[0];
        }

        /// <summary>
        /// 4 ID + 1 source + 1 decimals + 2 reserved + 4 conversion bytes; with bSaveName the
        /// name (32 chars), short name (8) and unit (8) follow, each padded with '\0' chars.
        /// </summary>
        public uint Encode(BinaryWriter binStream, ref string strError, bool bSaveName)
        {
            uint sp = (uint)binStream.BaseStream.Position;
            binStream.Write(dwVarID);
            binStream.Write(btDataSrc);
            binStream.Write(btFixPoint);
            binStream.Write((UInt16)0);
            binStream.Write(dwTransUnit);
            if (bSaveName)
            {
                WriteName(binStream, m_vcchName, 32);
                WriteName(binStream, m_vcchShortName, 8);
                WriteName(binStream, m_vcchUnitName, 8);
            }
            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }

        public uint Decode(BinaryReader binStream, ref string strError, bool bSaveName)
        {
            uint sp = (uint)binStream.BaseStream.Position;
            dwVarID = binStream.ReadUInt32();
            btDataSrc = binStream.ReadByte();
            btFixPoint = binStream.ReadByte();
            binStream.ReadUInt16();
            dwTransUnit = binStream.ReadUInt32();
            if (bSaveName)
            {
                m_vcchName = ReadName(binStream, 32);
                m_vcchShortName = ReadName(binStream, 8);
                m_vcchUnitName = ReadName(binStream, 8);
            }
            return (uint)((uint)binStream.BaseStream.Position - (uint)sp);
        }

        private static void WriteName(BinaryWriter binStream, char[] vcchName, int nSlot)
        {
            int nPadLen = nSlot - vcchName.Length;
            binStream.Write(vcchName, 0, vcchName.Length);
            if (nPadLen > 0)
            {
                char[] vcPad = new char[nPadLen];
                binStream.Write(vcPad, 0, vcPad.Length);
            }
        }

        private static char[] ReadName(BinaryReader binStream, int nSlot)
        {
            string strName = new string(binStream.ReadChars(nSlot));
            return strName.Trim('\0').ToCharArray();
        }
    }
}
