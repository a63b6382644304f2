namespace PridaLix
{
    /// <summary>
    /// CRC-32 (the IEEE polynomial, reflected, initial value and final XOR 0xFFFFFFFF) of the
    /// first nLen bytes of a buffer, as the step file's checksums use.
    /// </summary>
    public class CRC32Cls
    {
        private static uint[] m_crcTable;

        public CRC32Cls()
        {
            if (null == m_crcTable)
            {
                uint[] table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint crc = i;
                    for (int j = 0; j < 8; j++)
                    {
                        crc = (0 != (crc & 1)) ? (0xEDB88320 ^ (crc >> 1)) : (crc >> 1);
                    }
                    table[i] = crc;
                }
                m_crcTable = table;
            }
        }

        public uint GetCRC32Str(byte[] btData, int nLen)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < nLen; i++)
            {
                crc = m_crcTable[(crc ^ btData[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFF;
        }
    }
}
