using System;

namespace PridaLix
{
    /// <summary>
    /// One row of a rise or drop speed table of the protection dialogs: from dBgn to dEnd, within
    /// the time tmNS, the value compared by dwOpt against dDeltaVolt. The dialogs keep it in a
    /// five-double array: begin, end, time, operator, delta.
    /// </summary>
    public struct st_DeltaRate
    {
        public double dBgn;
        public double dEnd;
        public TimeNS tmNS;
        public EnumCndStep_Operator dwOpt;
        public double dDeltaVolt;

        public st_DeltaRate(int param = 0)
        {
            dBgn = 0;
            dEnd = 0;
            tmNS = new TimeNS(0);
            dwOpt = EnumCndStep_Operator.CMP_Invld;
            dDeltaVolt = 0;
        }
    }
}
