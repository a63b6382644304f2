using System;
using System.Collections.Generic;
using System.Linq;

namespace PridaLix
{
    /// <summary>
    /// The live values of the test screen, in column order. StepInfoTS encodes them one by one.
    /// </summary>
    public class RTDataStS
    {
        public List<RTDataSt> m_vcRTDataSt;

        public RTDataStS()
        {
            this.m_vcRTDataSt = new List<RTDataSt>();
        }

        public void AddRTDataSt(RTDataSt rtDataSt)
        {
            this.m_vcRTDataSt.Add(rtDataSt);
        }

        /// <summary>
        /// Removes the first entry with the same name; entries are told apart by name.
        /// </summary>
        public void DelRTDataSt(RTDataSt rtDataSt)
        {
            string strName = new string(rtDataSt.m_vcchName);
            for (int i = 0; i < this.m_vcRTDataSt.Count; i++)
            {
                if (strName.Equals(new string(this.m_vcRTDataSt[i].m_vcchName)))
                {
                    this.m_vcRTDataSt.RemoveAt(i);
                    return;
                }
            }
        }
    }
}
