namespace PridaLix
{
    /// <summary>
    /// A channel's status as it travels in ChlInfo's and RTDATA's packets: one 4-byte code whose
    /// low byte is the channel state (EnumChlState); the upper bits travel unchanged.
    /// </summary>
    public struct TagChlStatus
    {
        public uint bfChState;      //通道状态 EnumChlState, bit 0-7
        public uint bfReserved;     //bit 8-31

        public TagChlStatus(int param = 0)
        {
            bfChState = 0;
            bfReserved = 0;
        }

        public uint ToCode()
        {
            return (bfChState & 0xFFu) | (bfReserved << 8);
        }

        public void FromCode(uint dwCode)
        {
            bfChState = dwCode & 0xFFu;
            bfReserved = dwCode >> 8;
        }
    }
}
