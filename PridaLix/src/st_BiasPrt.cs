using System;

namespace PridaLix
{
    /// <summary>
    /// One row of the voltage fluctuation table of TELLETIAConfWindow: between the capacities
    /// dCapLower and dCapUpper the voltage may stray by fBiasValue. Kept as a three-double array.
    /// </summary>
    public struct st_BiasPrt
    {
        public Int64 dCapLower;
        public Int64 dCapUpper;
        public Int64 fBiasValue;

        public st_BiasPrt(int param = 0)
        {
            dCapLower = 0;
            dCapUpper = 0;
            fBiasValue = 0;
        }
    }
}
