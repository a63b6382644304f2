namespace PridaLix
{
    /// <summary>
    /// A channel's status as it travels in ChlInfo's packet: one 4-byte code, written by ToCode
    /// and read back by FromCode.
    /// </summary>
    public struct TagChlStatus
    {
        public uint m_dwStatus;

        public TagChlStatus(int param = 0)
        {
            m_dwStatus = 0;
        }

        public uint ToCode()
        {
            return m_dwStatus;
        }

        public void FromCode(uint dwCode)
        {
            m_dwStatus = dwCode;
        }
    }
}
