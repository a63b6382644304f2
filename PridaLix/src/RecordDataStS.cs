using System;
using System.Collections.Generic;
using System.Linq;

namespace PridaLix
{
    /// <summary>
    /// The fields of the record file, in file order. StepInfoTS encodes them one by one.
    /// </summary>
    public class RecordDataStS
    {
        public List<RecordDataSt> m_vcRecordDataSt;

        public RecordDataStS()
        {
            this.m_vcRecordDataSt = new List<RecordDataSt>();
        }

        public void AddRecordDataSt(RecordDataSt recordDataSt)
        {
            this.m_vcRecordDataSt.Add(recordDataSt);
        }

        /// <summary>
        /// Removes the first entry with the same name; entries are told apart by name.
        /// </summary>
        public void DelRecordDataSt(RecordDataSt recordDataSt)
        {
            string strName = new string(recordDataSt.m_vcchName);
            for (int i = 0; i < this.m_vcRecordDataSt.Count; i++)
            {
                if (strName.Equals(new string(this.m_vcRecordDataSt[i].m_vcchName)))
                {
                    this.m_vcRecordDataSt.RemoveAt(i);
                    return;
                }
            }
        }
    }
}
