/*
 * Plain holder for one version block: wDevVer, dwDevSN, wVerSWJ, plus a zeroed 120-byte reverse
 * buffer.
 */
using System;

namespace PridaLix
{
    public class DeviceVerInfo
    {
        public UInt16 wDevVer;   /* 设备的主板版本号*/
        public UInt32 dwDevSN;
        public UInt16 wVerSWJ;
        public byte[] reverse;

        public DeviceVerInfo()
        {
            wDevVer = 0;
            wVerSWJ = 0;
            dwDevSN = 0;
            reverse = new byte[120];
        }
    }
}
