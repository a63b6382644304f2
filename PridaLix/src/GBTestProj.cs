using System.Collections.Generic;

namespace PridaLix
{
    /// <summary>
    /// The GB test project file that BuildTestData.Init opens (file_GBTestProj): its sheet keeps
    /// which cells (channel row, vtCol column) are disabled.
    /// </summary>
    public class GBTestProj
    {
        public HashSet<KeyValuePair<int, int>> m_setDisabledCell = new HashSet<KeyValuePair<int, int>>();

        public void SetCellEnabled(int nRow, int nCol, bool bEnabled)
        {
            if (bEnabled)
            {
                m_setDisabledCell.Remove(new KeyValuePair<int, int>(nRow, nCol));
            }
            else
            {
                m_setDisabledCell.Add(new KeyValuePair<int, int>(nRow, nCol));
            }
        }
    }
}
