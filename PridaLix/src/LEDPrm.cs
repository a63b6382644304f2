using System.IO;

namespace PridaLix
{
    /// <summary>
    /// The LED flashing parameters block (LED闪烁参数) at the end of a step plan. The editor sets
    /// no LED parameters, so the block it writes and reads is empty.
    /// </summary>
    public class LEDPrm
    {
        public int Encode(BinaryWriter binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            return 0;
        }

        public int Decode(BinaryReader binStream, EnumVerSWJ eVerSWJ, ref string strError)
        {
            return 0;
        }
    }
}
