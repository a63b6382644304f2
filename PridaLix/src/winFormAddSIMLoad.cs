/*
 * Drives a modal editor around a float buffer that it shares with its caller. The constructor and
 * btn_OK_Click move the values between milli units (mA, mW) and the unit shown. LoadSIM and
 * LoadSIM_Excel parse a file into m_fData, m_nTransCnt, stSIMPros and m_uSIMUnit, and report
 * through bPros whether the file carried properties. UpdateDataAndWave then rebuilds the
 * ten-column grid and the m_VecWaveMsg sample list and calls paintPulse. paintPulse chooses axis
 * steps, DrawBkWebLine draws the grid and resets the origin and last-point fields, and DrawPulse
 * extends the trace from those fields one sample at a time, so these three must run in that order.
 * Grid edits write straight into m_fData, and btnSaveAs_Click writes the directive-plus-values
 * text layout that LoadSIM reads back.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using OfficeOpenXml;

namespace PridaLix
{
    public partial class winFormAddSIMLoad : Form
    {
        /// <summary>
        /// When true, the Load handler disables the file picker and every profile property input;
        /// the grid, OK and Save As stay enabled.
        /// </summary>
        bool m_bReadOnly = false;
        /// <summary>
        /// One preview sample: NumSwgK is the point value, time is its duration (the period in
        /// force when UpdateDataAndWave built it) and seq is its slot in m_fData; paintPulse and
        /// DrawPulse read only bValid, NumSwgK and time.
        /// </summary>
        private struct SIMWaveMsg
        {
            public int seq;
            public double NumSwgK;
            public ulong time;
            public double range;
            public bool bValid;
            public byte btBitmap;
            /// <summary>
            /// C# at this framework level does not allow a declared parameterless struct
            /// constructor, so an unused defaulted parameter lets callers write new SIMWaveMsg(0)
            /// and get every field set to zero or false.
            /// </summary>
            public SIMWaveMsg(int param = 0)
            {
                seq = 0;
                NumSwgK = 0;
                time = 0;
                range = 0;
                bValid = false;
                btBitmap = 0;
            }
        };
        private const int nMaxStepBufLen = 8388608;//8M
        /// <summary>
        /// Upper bound on points: the loaders get it as nMaxSize, Array.Clear zeroes this many
        /// entries before each load, and grid edits may write only below it, so m_fData must hold
        /// at least this many floats.
        /// </summary>
        private const int nMaxPointCnt = 1997287;
        /// <summary>
        /// m_fData is the caller's own array, because assigning an array copies the reference, so
        /// loads and grid edits write into it directly; m_nTransCnt counts its valid leading
        /// entries.
        /// </summary>
        public int m_nTransCnt;
        public float[] m_fData;
        public SIMFile stSIMPros;
        public UInt32 m_uSIMUnit;
        /// <summary>
        /// Device limits, used only by btn_OK_Click: m_fMaxCurr is compared as a mA figure, and
        /// m_fMaxCurr times m_fMaxVolt as a mW figure.
        /// </summary>
        public float m_fMaxVolt;
        public float m_fMaxCurr;
        //when mode or current unit changed ,need fresh point data unit
        List<SIMWaveMsg> m_VecWaveMsg = new List<SIMWaveMsg>(0);
        /// <summary>
        /// m_strFile is the shown source path, with "__SheetName:" and the sheet name appended for
        /// workbooks; m_strFileName keeps only the file name with extension from the open dialog.
        /// </summary>
        public string m_strFile = "";
        public string m_strFileName = "";
        /// <summary>
        /// Sum of the time of all valid preview samples, i.e. point count times period; each
        /// paintPulse call recomputes it and uses it to size the time axis.
        /// </summary>
        ulong m_nTotalTime = 0;
        /// <summary>
        /// Time axis state set by paintPulse: m_nBaseTime is the chosen span from the 10, 50, 100,
        /// 500 series, m_nHNumInc the time per vertical grid line and m_nHLineNum the number of
        /// grid intervals; DrawBkWebLine and DrawPulse read the last two.
        /// </summary>
        ulong m_nBaseTime = 0;
        ulong m_nHNumInc = 0;
        int m_nHLineNum = 0;
        /// <summary>
        /// Value axis state: m_nVNumInc is the value step between horizontal grid lines and
        /// m_nVLineNum their count; DrawPulse uses both to turn values into pixel heights.
        /// </summary>
        double m_nVNumInc = 0;
        int m_nVLineNum = 0;//加上任意数值轴上加最大值占做的刻度
        /// <summary>
        /// DrawBkWebLine sets this so that the next DrawPulse call starts the trace at the plot
        /// origin instead of joining an earlier sample; that first DrawPulse call clears it.
        /// </summary>
        bool m_bFirstDraw = true;
        /// <summary>
        /// m_BasePoint is the pixel origin (left edge, lowest grid line); m_LastPoint is where the
        /// previous DrawPulse segment ended and where the next one begins.
        /// </summary>
        Point m_BasePoint = new Point(0, 0);
        Point m_LastPoint = new Point(0, 0);
        /// <summary>
        /// Stores the inputs and rescales the shared buffer for display. The ref parameters are
        /// only read here; results go back through the public fields.
        /// </summary>
        public winFormAddSIMLoad(string strFile, SIMFile stSIM, ref float[] fTransData, ref int nTransCnt, ref UInt32 uSimUnit, float fMaxVolt, float fMaxCurr, bool bReadOnly = false)
        {
            InitializeComponent();
            m_strFile = strFile;
            m_bReadOnly = bReadOnly;
            //加载速度
            CmbSIMMode.Items.Clear();
            CmbSIMMode.Items.Add("Current(A)");
            CmbSIMMode.Items.Add("Current(mA)");
            CmbSIMMode.Items.Add("Power(W)");
            CmbSIMMode.Items.Add("Power(mW)");
            CmbSIMMode.SelectedIndex = 0;
            txtPeriod.Text = "1000";
            txtCyc.Text = "1";
            //
            txtKFactor.Text = "1.000";
            txtOffset.Text = "0.000";
            stSIMPros = stSIM;
            m_fData = fTransData;
            m_nTransCnt = nTransCnt;
            m_fMaxVolt = fMaxVolt;
            m_fMaxCurr = fMaxCurr;
            m_uSIMUnit = uSimUnit;
            // The buffer and offset arrive in milli units. For current mode in A and for power
            // mode (mode 1) in W, the first m_nTransCnt points and the offset are divided by 1000
            // in the caller's array, e.g. 2500 becomes 2.5; btn_OK_Click multiplies A and W data
            // back by 1000.
            if (stSIMPros.nMode ==0)
            {
                if(m_uSIMUnit != (uint)eSIMUnit.UnitMA)
                {
                    for (int i = 0; i < m_nTransCnt; i++)
                    {
                        m_fData[i] = m_fData[i] / 1000;
                    }
                    stSIMPros.fOffset = stSIMPros.fOffset / 1000;
                }
            }else if (stSIMPros.nMode ==1)
            {
                if (m_uSIMUnit != (uint)eSIMUnit.UnitPowerMW)
                {
                    for (int i = 0; i < m_nTransCnt; i++)
                    {
                        m_fData[i] = m_fData[i] / 1000;
                    }
                    stSIMPros.fOffset = stSIMPros.fOffset / 1000;
                }
            }
        }
        /// <summary>
        /// Localizes the captions and applies the read-only state. When a profile was handed in, it
        /// also copies the mode, period, cycle count, factor and offset into the inputs, overriding
        /// the defaults the constructor put there.
        /// </summary>
        private void winFormAddSIMLoad_Load(object sender, EventArgs e)
        {
            Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SimStepLoadSimFile);
            lable_SimFileDir.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SimStepFileDir);
            btn_OK.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtnOk);

            labelMode.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SimMode);
            labelPeriod.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SimPeriod);
            labelCyc.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SimCyc);

            labelK.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SimKFactor);
            labelB.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SimOffset);
            labelPoint.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SimPoints);
            btnSaveAs.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SaveAS);

            if (m_bReadOnly == true)
            {
                textBox_SIMLoadFileDir.Enabled = false;
                btn_SIMLoadFile.Enabled = false;
                textBox_SIMLoadFileDir.Text = m_strFile;

                CmbSIMMode.Enabled = false;
                txtPeriod.Enabled = false;
                txtCyc.Enabled = false;
                txtKFactor.Enabled = false;
                txtOffset.Enabled = false;
            }
            else
            {
                textBox_SIMLoadFileDir.Enabled = true;
                btn_SIMLoadFile.Enabled = true;
                textBox_SIMLoadFileDir.Text = m_strFile;

                CmbSIMMode.Enabled = true;
                txtPeriod.Enabled = true;
                txtCyc.Enabled = true;
                txtKFactor.Enabled = true;
                txtOffset.Enabled = true;
            }
            //读取文件参数
            if (stSIMPros.nPeriod > 0)
            {
                // Reached only when stSIMPros.nPeriod is positive, which the code takes as a
                // profile handed in. Mode 0 maps to combo entry 0 (A) or 1 (mA), and mode 1 maps
                // to entry 2 (W) or 3 (mW); btn_OK_Click decodes the entries back the same way.
                if (stSIMPros.nMode == 0)
                {
                    if (m_uSIMUnit != ((uint)eSIMUnit.UnitMA))
                    {
                        CmbSIMMode.SelectedIndex = 0;
                    }
                    else
                    {
                        CmbSIMMode.SelectedIndex = 1;
                    }
                }
                else if (stSIMPros.nMode == 1)
                {
                    if (m_uSIMUnit != ((uint)eSIMUnit.UnitPowerMW))
                    {
                        CmbSIMMode.SelectedIndex = 2;
                    }
                    else
                    {
                        CmbSIMMode.SelectedIndex = 3;
                    }
                }
                txtPeriod.Text = stSIMPros.nPeriod.ToString();
                txtCyc.Text = stSIMPros.nCycCnt.ToString();
                string decfmt = "0.000";
                // Doubled braces escape the outer format, so fmt becomes "{0:0.000}" and factor
                // and offset show three decimals, e.g. 1 as 1.000.
                string fmt = string.Format("{{0:{0}}}", decfmt);
                // A factor within 0.00001 of zero is shown and kept as 1, because btn_OK_Click
                // divides the device limit by the factor.
                if(Math.Abs(stSIMPros.fFactor) <= 0.00001)
                {
                    stSIMPros.fFactor = 1.0f;
                }
                txtKFactor.Text = string.Format(fmt, stSIMPros.fFactor);
                txtOffset.Text = string.Format(fmt, stSIMPros.fOffset);
            }
        }

        /// <summary>
        /// 根据excle表格得到表中数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static List<List<object>> GetWorksheetRows(ExcelWorksheet sheet)
        {
            // Copies the sheet's used range into nested lists, rows 1 to Dimension.End.Row and
            // columns 1 to Dimension.End.Column, so every row has the same length and empty cells
            // come back as null values. LoadSIM_Excel relies on that equal length when it takes
            // rows[0].Count as the sheet's column count.
            try
            {
                List<List<object>> rows = new List<List<object>>();
                for (int i = 1; i <= sheet.Dimension.End.Row; i++)
                {
                    List<object> items = new List<object>();
                    for (int j = 1; j <= sheet.Dimension.End.Column; j++)
                    {
                        var valueCell = sheet.Cells[i, j];
                        items.Add(valueCell == null ? null : valueCell.Value);
                    }
                    rows.Add(items);
                }
                return rows;
            }
            catch
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // callers see errors unchanged.
                throw;//抛出原始收到的异常
            }
        }
        /// <summary>
        /// Reads one named worksheet into fTransData from index nSize on and updates the mode, unit
        /// and period from the sheet. On a format error it shows a message and returns false; it
        /// also returns true with nothing read when the path is not .xls or .xlsx or no sheet has
        /// that name. A two-column sheet is time/value: one pass derives the step, a second fills
        /// gaps and appends values. A one-column sheet holds values only.
        /// </summary>
        bool LoadSIM_Excel(string strPathName, string strSTName, ref float[] fTransData, ref int nSize, ref bool bPros, int nMaxSize)
        {
            if ((strPathName.EndsWith(".xls"))  || (strPathName.EndsWith(".xlsx")))
            {
                FileInfo existingFile = new FileInfo(strPathName);
                // Open and read the XlsX file.
                // The using block releases the workbook file when the sheet is done or an early
                // return fires.
                using (ExcelPackage package = new ExcelPackage(existingFile))
                {
                    // Sheet names are matched exactly and case-sensitively, and only the matching
                    // sheet is read.
                    foreach (ExcelWorksheet worksheet in package.Workbook.Worksheets)
                    {
                        if (strSTName.Equals(worksheet.Name))
                        {
                            List<List<object>> rows = GetWorksheetRows(worksheet);
                            double dMaxFreq = 0;
                            bool isIntegerPeriod = false, isUseMs = false;
                            double nCurTime = 0, nPosTime = 0;
                            int nTitleLength = 0, nTimeColumn = 0;
                            if (rows.Count() > 0)
                            {
                                // nTitleLength becomes 1 for a two-column sheet, so values are
                                // read from column 1 behind a time column; a one-column sheet
                                // keeps 0 and its values come from column 0 with no time handling.
                                if (rows[0].Count >= 2)
                                {
                                    nTitleLength = 1;
                                }
                                if (rows[0].Count > 2)
                                {
                                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                                    return false;
                                }
                                // First pass, for two-column sheets only: find a header row,
                                // decide whether times are seconds or milliseconds, and take the
                                // smallest difference between consecutive times as the step
                                // dMaxFreq.
                                if (nTitleLength == 1)
                                {
                                    nTimeColumn = 0;
                                    bool bTimeValid = false, bFirstFlag = false;
                                    for (int i = 0; i < rows.Count(); i++)
                                    {
                                        List<object> row = rows[i].ToList();
                                        if (row.Count == 2
                                            && nTitleLength == 1
                                            && row[0] != null && row[1] != null)
                                        {
                                            string strTime = row[0].ToString();
                                            strTime = strTime.Trim();
                                            // Only a non-numeric time before any data row
                                            // (nTimeColumn still 0) is taken as the title, and its
                                            // value cell sets mode and unit. For example,
                                            // "Current(mA)" gives current in mA and "Power" gives
                                            // power in W; a title matching neither leaves both as
                                            // they were.
                                            if (nTimeColumn == 0 && (false == Misc.IsNumber(strTime)))
                                            {
                                                //标题行 读取模式和单位
                                                string strTitle = row[1].ToString();
                                                if (strTitle.Contains("Curr") || strTitle.Contains("电流"))
                                                {
                                                    if (strTitle.Contains("mA") || strTitle.Contains("ma"))
                                                    {
                                                        m_uSIMUnit = (uint)eSIMUnit.UnitMA;
                                                    }
                                                    else
                                                    {
                                                        m_uSIMUnit = (uint)eSIMUnit.UnitA;
                                                    }
                                                    stSIMPros.nMode = (uint)eSIMMode.ModeCurr;
                                                    bPros = true;
                                                }
                                                else if (strTitle.Contains("Power") || strTitle.Contains("功率"))
                                                {
                                                    if (strTitle.Contains("mW") || strTitle.Contains("mw"))
                                                    {
                                                        m_uSIMUnit = (uint)eSIMUnit.UnitPowerMW;
                                                    }
                                                    else
                                                    {
                                                        m_uSIMUnit = (uint)eSIMUnit.UnitPowerW;
                                                    }
                                                    stSIMPros.nMode = (uint)eSIMMode.ModePower;
                                                    bPros = true;
                                                }
                                            }
                                            else
                                            {
                                                // Within the first ten data rows, the first time
                                                // containing a dot marks the file as seconds and
                                                // locks that choice through isUseMs. With no dot
                                                // there, times are taken as milliseconds, and dots
                                                // in later rows change nothing.
                                                if (nTimeColumn < 10)
                                                {
                                                    if (isUseMs == false)
                                                    {
                                                        //判断文件格式  1 10 100MS 10 100MS 1S 10S 100S
                                                        if (strTime.Contains("."))
                                                        {
                                                            isUseMs = true;
                                                            isIntegerPeriod = true;
                                                        }
                                                        else
                                                        {
                                                            isIntegerPeriod = false;
                                                        }
                                                    }
                                                }
                                                //判断当前为整数系列文件格式  1 10 100MS 10 100MS 1S 10S 100S
                                                if (Misc.IsNumber(strTime))//如果输入非字符串 捕获异常
                                                {
                                                    nPosTime = Convert.ToDouble(strTime);
                                                    // The first difference seeds dMaxFreq (bTimeValid
                                                    // shows that a previous time exists), and later
                                                    // differences replace it when smaller, e.g. times 0,
                                                    // 10, 20, 50 give 10. A repeated or falling time
                                                    // gives 0 or less and fails the check below, and so
                                                    // does a sheet with a single timed row, which leaves
                                                    // it at 0.
                                                    if (bFirstFlag == false && bTimeValid)
                                                    {
                                                        dMaxFreq = nPosTime - nCurTime;
                                                        bFirstFlag = true;
                                                    }
                                                    if (dMaxFreq > nPosTime - nCurTime)
                                                    {
                                                        dMaxFreq = nPosTime - nCurTime;//选择最大的频率为基频
                                                    }
                                                    nCurTime = nPosTime;
                                                    bTimeValid = true;
                                                }
                                                else
                                                {
                                                    string strError = "Time error : Row : " + (i + 1).ToString() + "  " + strTime;
                                                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + "\r\n"
                                                        + strError + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                                                    return false;
                                                }
                                                nTimeColumn += 1;
                                            }
                                        }
                                    }
                                    // Rounding to three decimals removes floating-point noise from
                                    // the subtractions, e.g. 0.09999999 becomes 0.1.
                                    dMaxFreq = Math.Round(dMaxFreq, 3, MidpointRounding.AwayFromZero);
                                    if (dMaxFreq <= 0)
                                    {
                                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimTimeSegError));
                                        return false;
                                    }
                                    else
                                    {
                                        // A step in seconds is scaled to ms, e.g. 0.1 gives
                                        // nPeriod 100; a step in milliseconds is cast directly and
                                        // any fraction is dropped.
                                        if (isIntegerPeriod)
                                        {
                                            stSIMPros.nPeriod = (UInt32)(dMaxFreq * 1000);
                                            bPros = true;
                                        }
                                        else
                                        {
                                            stSIMPros.nPeriod = (UInt32)dMaxFreq;
                                            bPros = true;
                                        }
                                    }
                                }
                                // Second pass: appends values to fTransData and, for time/value
                                // sheets, inserts repeated values where time steps are skipped.
                                nCurTime = 0;
                                bool bPlickData = false, bPlickFirst = false;
                                for (int i = 0; i < rows.Count(); i++)
                                {
                                    List<object> row = rows[i].ToList();
                                    // Every row has the sheet's column count, so two-column sheets
                                    // pass through the first clause and one-column sheets through
                                    // the second.
                                    if ((row.Count >= 2 && nTitleLength == 1)
                                        || (row.Count == 1 && nTitleLength == 0)
                                        )
                                    {
                                        // A row with an empty time or value cell is skipped
                                        // without error and adds no point.
                                        if ((row.Count == 1 && row[0] == null)
                                        || (row.Count == 2 && (row[0] == null || row[1] == null))
                                        )
                                            continue;
                                        string valTime = row[0].ToString();
                                        valTime = valTime.Trim();
                                        // The first non-numeric first cell seen before any numeric
                                        // one is skipped once as a header; one that appears after
                                        // data has started is a format error. In a one-column
                                        // sheet the first cell is the value itself.
                                        if (false == Misc.IsNumber(valTime))
                                        {
                                            if (bPlickFirst == false)
                                            {
                                                bPlickFirst = true;
                                                continue;
                                            }
                                            else
                                            {
                                                string strError = "Time error : Row : " + (i + 1).ToString() + "  " + valTime;
                                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + "\r\n"
                                                    + strError + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            bPlickFirst = true;
                                        }
                                        // Gap filling for time/value sheets: the first data row
                                        // only records its time. Each later time is compared with
                                        // the previous time plus the step, both rounded to four
                                        // decimals so that float noise does not count as a gap.
                                        if (nTitleLength == 1)
                                        {
                                            nPosTime = Convert.ToDouble(valTime);
                                            if (bPlickData == false)
                                            {
                                                bPlickData = true;
                                            }
                                            else
                                            {
                                                double dPosPlick = nCurTime + dMaxFreq;
                                                dPosPlick = Math.Round(dPosPlick, 4, MidpointRounding.AwayFromZero);
                                                nPosTime = Math.Round(nPosTime, 4, MidpointRounding.AwayFromZero);
                                                if (dPosPlick != nPosTime && dPosPlick < nPosTime)
                                                {
                                                    dPosPlick = nPosTime - dPosPlick;
                                                    dPosPlick = Math.Round(dPosPlick, 3, MidpointRounding.AwayFromZero);
                                                    // While the gap holds at least one missing step, the
                                                    // previous value is copied once per step until the
                                                    // remainder is 0.001 or less. Example: step 10,
                                                    // previous time 20, next time 50 gives an expected
                                                    // 30 and a gap of 20, so two copies (for 30 and 40)
                                                    // are added before the row's own value.
                                                    if (dPosPlick >= dMaxFreq)
                                                    {
                                                        do
                                                        {
                                                            dPosPlick -= dMaxFreq;
                                                            dPosPlick = Math.Round(dPosPlick, 3, MidpointRounding.AwayFromZero);
                                                            fTransData[nSize] = fTransData[nSize - 1];//补充数据
                                                            nSize += 1;
                                                            if (nSize >= nMaxSize - 1)
                                                            {
                                                                MessageBox.Show("File too Large, load failed!");
                                                                return false;
                                                            }
                                                        } while (dPosPlick > 0.001);
                                                    }
                                                }
                                            }
                                            nCurTime = nPosTime;
                                        }
                                        if (false == bPlickFirst)
                                            continue;
                                        string sValue;
                                        sValue = row[nTitleLength].ToString();
                                        sValue = sValue.Trim();
                                        if (Misc.IsMinusNumber(sValue)||(((sValue.Contains("E"))||(sValue.Contains("e"))) && double.TryParse(sValue, out _)))
                                        {
                                            double dValue = Convert.ToDouble(sValue);
                                            fTransData[nSize] = (float)dValue;
                                            nSize += 1;
                                            // The check follows each append, so reaching nMaxSize
                                            // - 1 points fails the whole load; at most nMaxSize -
                                            // 2 points load, e.g. 1997285 with the dialog's limit.
                                            if (nSize >= nMaxSize - 1)
                                            {
                                                MessageBox.Show("File too Large, load failed!");
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            string strError = "Value error : Row : " + (i + 1).ToString() + "  " + valTime;
                                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + "\r\n"
                                                + strError + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                                            return false;
                                        }
                                    }
                                    else
                                    { 
                                        MessageBox.Show("Rows " + (i + 1).ToString() + " is Empty!");
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Loads a .txt profile into fTransData from index nSize on. Lines starting with _DEF_ set
        /// stSIMPros fields, and the other lines are kept in order in vecText and read twice: first
        /// to detect a title and derive the step, then to append values with gap filling. On a
        /// missing file, another extension or a malformed line it shows a message and returns
        /// false.
        /// </summary>
        bool LoadSIM(string strPathName, ref float[] fTransData, ref int nSize, ref bool bPros, int nMaxSize)
        {
            if (false == File.Exists(strPathName))
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Error) + ": " + strPathName + " " + multLangMng.GetLangStr(EnumLangID.BuildTest_NotExists));
                return false;
            }
            if (strPathName.EndsWith(".txt"))
            {
                int nTitleLength = 0;
                string strFileText, str;
                bool isIntegerPeriod = false, isUseMs = false;//isUseMs = false 1/10/100/1000|isUseMs = true 0.1/0.2/0.3/10.0
                double dMaxFreq = 0;
                double nCurTime = 0, nPosTime = 0;
                bool bTimeValid = false, bNeedMax = false;
                List<string> vecText = new List<string>();
                // File.ReadLines streams the lines lazily; each line is trimmed, and blank lines
                // are dropped before classification.
                foreach (string strRow in File.ReadLines(strPathName))
                {
                    strFileText = strRow.Trim();
                    if (strFileText.Length <= 0) continue;
                    // Any _DEF_ line sets bPros, even when its value is not numeric, so
                    // UpdateDataAndWave will refresh the inputs; the value is always the second
                    // token after splitting.
                    if (strFileText.StartsWith("_DEF_"))
                    {
                        bPros = true;
                        if (strFileText.StartsWith("_DEF_Mode"))
                        {
                            // Any of #, comma, space, tab, & or | separates tokens, and empty
                            // tokens are dropped, so "_DEF_Mode,1" and "_DEF_Mode  1" both yield
                            // "1".
                            string[] sep = strFileText.Split(new string[] { "#", ",", " ", "\t", "&", "&&", "|", "||" }, StringSplitOptions.RemoveEmptyEntries);
                            if (sep.Count() >= 2)
                            {
                                str = sep[1].Trim();
                                if (Misc.IsNumber(str))
                                {
                                    // The text is parsed as a float and cast, so "2.0" gives 2 and
                                    // a fraction such as 2.7 is truncated to 2; period and cycle
                                    // count are read the same way.
                                    float fValue = Convert.ToSingle(str);
                                    stSIMPros.nMode = (UInt32)fValue;
                                }
                            }
                        }
                        else if (strFileText.StartsWith("_DEF_Period"))
                        {
                            string[] sep = strFileText.Split(new string[] { "#", ",", " ", "\t", "&", "&&", "|", "||" }, StringSplitOptions.RemoveEmptyEntries);
                            if (sep.Count() >= 2)
                            {
                                str = sep[1].Trim();
                                if (Misc.IsNumber(str))
                                {
                                    float fValue = Convert.ToSingle(str);
                                    stSIMPros.nPeriod = (UInt32)fValue;
                                }
                            }
                        }
                        else if (strFileText.StartsWith("_DEF_CycCnt"))
                        {
                            string[] sep = strFileText.Split(new string[] { "#", ",", " ", "\t", "&", "&&", "|", "||" }, StringSplitOptions.RemoveEmptyEntries);
                            if (sep.Count() >= 2)
                            {
                                str = sep[1].Trim();
                                if (Misc.IsNumber(str))
                                {
                                    float fValue = Convert.ToSingle(str);
                                    stSIMPros.nCycCnt = (UInt32)fValue;
                                }
                            }
                        }
                        else if (strFileText.StartsWith("_DEF_Factor"))
                        {
                            string[] sep = strFileText.Split(new string[] { "#", ",", " ", "\t", "&", "&&", "|", "||" }, StringSplitOptions.RemoveEmptyEntries);
                            if (sep.Count() >= 2)
                            {
                                str = sep[1].Trim();
                                // Factor and offset accept what Misc.IsMinusNumber accepts, while
                                // mode, period and cycle count go through Misc.IsNumber.
                                if (Misc.IsMinusNumber(str))
                                {
                                    float fValue = Convert.ToSingle(str);
                                    stSIMPros.fFactor = fValue;
                                }
                            }
                        }
                        else if (strFileText.StartsWith("_DEF_Offset"))
                        {
                            string[] sep = strFileText.Split(new string[] { "#", ",", " ", "\t", "&", "&&", "|", "||" }, StringSplitOptions.RemoveEmptyEntries);
                            if (sep.Count() >= 2)
                            {
                                str = sep[1].Trim();
                                if (Misc.IsMinusNumber(str))
                                {
                                    float fValue = Convert.ToSingle(str);
                                    stSIMPros.fOffset = fValue;
                                }
                            }
                        }
                    }
                    else
                    {
                        vecText.Add(strFileText);
                    }
                }
                //获取最大频率dMaxFreq,判断整数系列文件格式  1 10 100MS 10 100MS 1S 10S 100S
                int nTitleCnt = 0;
                bool bTimeFirst = false, bPlickFirst = false;
                // First pass: detect a title on the first kept line and derive the step from
                // two-token lines, as the workbook loader does. One-token lines are ignored here,
                // so a values-only file leaves bNeedMax false and keeps the period from
                // _DEF_Period or from the period box.
                for (int i = 0; i < vecText.Count(); i++)
                {
                    str = vecText[i].Trim();
                    str = str.Replace("\t", " ");
                    if (str.StartsWith("_DEF_"))
                        continue;
                    // Only the first non-directive line may be a title. A first line mentioning
                    // neither Curr/电流 nor Power/功率 is parsed as data, so a header like "Time
                    // Value" fails as a time error.
                    if (i == 0)
                    {
                        if (str.Contains("Curr") || str.Contains("电流"))
                        {
                            if (str.Contains("mA") || str.Contains("ma"))
                            {
                                m_uSIMUnit = (uint)eSIMUnit.UnitMA;
                            }
                            else
                            {
                                m_uSIMUnit = (uint)eSIMUnit.UnitA;
                            }
                            stSIMPros.nMode = (uint)eSIMMode.ModeCurr;
                            bPros = true;
                            nTitleCnt += 1;
                            nTitleLength += 1;
                            continue;
                        }
                        else if (str.Contains("Power") || str.Contains("功率"))
                        {
                            if (str.Contains("mW") || str.Contains("mw"))
                            {
                                m_uSIMUnit = (uint)eSIMUnit.UnitPowerMW;
                            }
                            else
                            {
                                m_uSIMUnit = (uint)eSIMUnit.UnitPowerW;
                            }
                            stSIMPros.nMode = (uint)eSIMMode.ModePower;
                            bPros = true;
                            nTitleCnt += 1;
                            nTitleLength += 1;
                            continue;
                        }
                    }
                    string[] sep = str.Split(new string[] { "#", ",", " ", "\t", "&", "&&", "|", "||" }, StringSplitOptions.RemoveEmptyEntries);
                    if (sep.Count() == 2)
                    {
                        bNeedMax = true;
                        string strTime = sep[0].Trim();
                        strTime = strTime.Trim();
                        // i counts vecText lines including the title, so the seconds test covers
                        // the first ten kept lines; once a dot is seen the seconds choice is
                        // locked.
                        if (i < 10 && isUseMs == false)
                        {
                            //判断例如 1 100 10 10 第一个的数据格式为整数其后数据格式为1位小数
                            if (strTime.Contains("."))
                            {
                                isUseMs = true;
                                isIntegerPeriod = true;//要考虑 1.2 1.35 1.45这种数据
                            }
                            else
                            {
                                isIntegerPeriod = false;
                            }
                        }

                        //判断当前为整数系列文件格式  1 10 100MS 10 100MS 1S 10S 100S
                        if (Misc.IsNumber(strTime))//如果输入非字符串 捕获异常
                        {
                            nPosTime = Convert.ToDouble(strTime);
                            if (bTimeFirst == false && bTimeValid)
                            {
                                dMaxFreq = nPosTime - nCurTime;
                                bTimeFirst = true;
                            }
                            if (dMaxFreq > nPosTime - nCurTime)
                            {
                                dMaxFreq = nPosTime - nCurTime;//选择最大的频率为基频
                            }
                            nCurTime = nPosTime;
                            bTimeValid = true;
                        }
                        else
                        {
                            string strError = "Time error : Row: " + (i + 1).ToString() + "  " + strTime;
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + "\r\n"
                                + strError + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                            return false;
                        }
                    }
                }
                // The step becomes nPeriod only when some two-token line exists. A minimum
                // difference of 0 or less aborts the load; it comes from repeated or decreasing
                // times, or from a single timed line.
                if (bNeedMax)
                {
                    //取小数点后第3位
                    dMaxFreq = Math.Round(dMaxFreq, 3, MidpointRounding.AwayFromZero);
                    if (dMaxFreq <= 0)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimTimeSegError));
                        return false;
                    }
                    else
                    {
                        if (isIntegerPeriod)
                        {
                            stSIMPros.nPeriod = (UInt32)(dMaxFreq * 1000);
                            bPros = true;
                        }
                        else
                        {
                            stSIMPros.nPeriod = (UInt32)dMaxFreq;
                            bPros = true;
                        }
                    }
                }
                //读取文件中数据  0 1 1.1 10 11 12 13
                nCurTime = 0;
                // Second pass appends values; a title, if present, is at index 0 and is skipped by
                // i >= nTitleCnt.
                for (int i = 0; i < vecText.Count(); i++)
                {
                    str = vecText[i].Trim();
                    if (str.StartsWith("_DEF_"))
                        continue;
                    if (i >= nTitleCnt)
                    {
                        string[] sep = str.Split(new string[] { "#", ",", " ", "\t", "&", "&&", "|", "||" }, StringSplitOptions.RemoveEmptyEntries);
                        if (sep.Count() == 2)
                        {
                            bNeedMax = true;
                            string strTime = sep[0].Trim();
                            strTime = strTime.Trim();
                            if (false == Misc.IsNumber(strTime))
                            {
                                string strError = "Time error : Row: " + (i + 1).ToString() + "  " + strTime;
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + "\r\n"
                                    + strError + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                                return false;
                            }
                            nPosTime = Convert.ToDouble(strTime);
                            // Gap filling as in the workbook loader. For example, step 0.1,
                            // previous 0.2 and next 0.5 give an expected 0.3 and a gap of 0.2, so
                            // the previous value is copied twice. nCurTime moves only on two-token
                            // lines.
                            if (bPlickFirst == false)
                            {
                                bPlickFirst = true;
                            }
                            else
                            {
                                double dPosPlick = nCurTime + dMaxFreq;
                                dPosPlick = Math.Round(dPosPlick, 4, MidpointRounding.AwayFromZero);
                                nPosTime = Math.Round(nPosTime, 4, MidpointRounding.AwayFromZero);
                                if (dPosPlick != nPosTime && dPosPlick < nPosTime)
                                {
                                    dPosPlick = nPosTime - dPosPlick;
                                    dPosPlick = Math.Round(dPosPlick, 3, MidpointRounding.AwayFromZero);
                                    if (dPosPlick >= dMaxFreq)
                                    {
                                        do
                                        {
                                            dPosPlick -= dMaxFreq;
                                            dPosPlick = Math.Round(dPosPlick, 3, MidpointRounding.AwayFromZero);
                                            fTransData[nSize] = fTransData[nSize - 1];//补充数据
                                            nSize += 1;
                                            if (nSize >= nMaxSize - 1)
                                            {
                                                MessageBox.Show("File too Large, load failed!");
                                                return false;
                                            }
                                        } while (dPosPlick > 0.001);
                                    }
                                }
                            }
                            nCurTime = nPosTime;
                            // 读取电流数据
                            string sValue = sep[1].Trim();
                            sValue = sValue.Trim();
                            if (Misc.IsMinusNumber(sValue) || (((sValue.Contains("E")) || (sValue.Contains("e"))) && double.TryParse(sValue, out _)))
                            {
                                double dValue = Convert.ToDouble(sValue);
                                fTransData[nSize] = (float)dValue;
                                nSize += 1;
                                if (nSize >= nMaxSize - 1)
                                {
                                    MessageBox.Show("File too Large, load failed!");
                                    return false;
                                }
                            }
                            else
                            {
                                string strError = "Value error : Row: " + (i + 1).ToString() + "  " + strTime;
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + "\r\n"
                                    + strError + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                                return false;
                            }
                        }
                        else if (sep.Count() == 1)
                        {
                            // 读取电流数据
                            string sValue = sep[0].Trim();
                            sValue = sValue.Trim();
                            // A single token is a bare value, appended without any time check or
                            // gap filling; this is the layout btnSaveAs_Click writes.
                            if (Misc.IsMinusNumber(sValue) || (((sValue.Contains("E")) || (sValue.Contains("e"))) && double.TryParse(sValue, out _)))
                            {
                                double dValue = Convert.ToDouble(sValue);
                                fTransData[nSize] = (float)dValue;
                                nSize += 1;
                                if (nSize >= nMaxSize - 1)
                                {
                                    MessageBox.Show("File too Large, load failed!");
                                    return false;
                                }
                            }
                            else
                            {
                                string strError = "Value:Row : " + (i + 1).ToString() + "  " + sValue;
                                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + "\r\n"
                                    + strError + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                                return false;
                            }
                        }
                        else
                        {
                            // Lines with three or more tokens are rejected. Row numbers in these
                            // messages count only kept lines (blank and _DEF_ lines excluded), so
                            // they can differ from line numbers in the file.
                            string strError = "Error:Row : " + (i + 1).ToString() + "  " + str;
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileFormatError) + "\r\n"
                                + strError + "\r\n" + multLangMng.GetLangStr(EnumLangID.BuildTest_SimFileC1TimeC2Val));
                            return false;
                        }
                    }
                }
            }
            else
            {
                // Only names ending in .txt reach the text parser; btn_SIMLoadFile_Click sends
                // .xls and .xlsx to LoadSIM_Excel first.
                MessageBox.Show("File format error!");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Any mouse press on a value cell starts editing at once instead of waiting for a second
        /// click; column 0 holds the read-only index and is ignored.
        /// </summary>
        private void dataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 1)
                return;
            if (e.ColumnIndex >= 1)
            {
                DataGridViewCell cell1 = dataGridView_SIM.Rows[e.RowIndex].Cells[e.ColumnIndex];
                dataGridView_SIM.BeginEdit(true);
            }
        }
        /// <summary>
        /// Grows the grid while typing: starting an edit in column 10 of the last row, whose last
        /// slot row*10 + 9 lies at or past m_nTransCnt, appends one empty row labelled with its
        /// first slot. Example: 25 points give rows 0 to 4, and editing row 4, column 10 (slot 49)
        /// adds a row labelled "50".
        /// </summary>
        private void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 1)
                return;
            if ((e.ColumnIndex == 10 )
                && ((((e.RowIndex * 10) + e.ColumnIndex) - 1) >= m_nTransCnt)
                && (e.RowIndex == dataGridView_SIM.RowCount - 1))
            {//末尾追加一行数据
                DataGridViewRow[] row = new DataGridViewRow[1];
                string strValue = "";
                string decfmt = "0.0";
                string fmt = string.Format("{{0:{0}}}", decfmt);
                for (int i = 0; i < 1; i++)
                {
                    row[i] = new DataGridViewRow();
                    row[i].CreateCells(dataGridView_SIM);
                    row[i].Cells[0].Value = ((e.RowIndex + 1) * 10).ToString();
                    for (int j = 0; j < 10; j++)
                    {
                        row[i].Cells[j + 1].Value = strValue;
                    }
                }
                dataGridView_SIM.Rows.AddRange(row);
            }
        }
        /// <summary>
        /// Writes an edited cell into m_fData at slot row*10 + column - 1, e.g. row 2, column 3 is
        /// slot 22. Typing past the end raises m_nTransCnt to slot + 1, and slots skipped in
        /// between count as data holding whatever m_fData has there, zero after a file load. Empty
        /// text is ignored. The point count box and the preview change only when UpdateDataAndWave
        /// next runs.
        /// </summary>
        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 1)
                return;
            int nRow, nColumn;
            nRow = e.RowIndex;
            nColumn = e.ColumnIndex;
            if (dataGridView_SIM.Rows[nRow].Cells[nColumn].Value != null)
            {
                string strCellText = (string)dataGridView_SIM.Rows[nRow].Cells[nColumn].Value;
                if (strCellText != null && strCellText.Length > 0)
                {
                    int nArrayIndex = nRow * 10 + nColumn - 1;
                    if (Misc.IsMinusNumber(strCellText))
                    {
                        double dValue = Convert.ToDouble(strCellText);
                        // Slots at or beyond nMaxPointCnt are dropped silently, keeping writes
                        // below the buffer limit.
                        if (nArrayIndex < nMaxPointCnt)
                        {
                            if (nArrayIndex >= m_nTransCnt)
                            {
                               m_nTransCnt = nArrayIndex + 1;//更新多余数据为0，旧数据被覆盖
                            }
                            m_fData[nArrayIndex] = (float)dValue;
                        }
                    }
                    else
                    {
                        // Text that is not a number is replaced by the value already stored for
                        // that slot.
                        dataGridView_SIM.Rows[nRow].Cells[nColumn].Value = m_fData[nArrayIndex].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Key filter for grid cells: lets through backspace (char 8), digits, minus and dot, and
        /// swallows a dot when the cell text already has one. Where the minus sign sits is not
        /// checked here; CellEndEdit tests the full text with Misc.IsMinusNumber.
        /// </summary>
        private void itxtMinusDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar != 8) && ("-1234567890.".IndexOf(e.KeyChar) == -1)) //不是负数和浮点数   
            {
                e.Handled = true;
            }
            if ((Regex.Matches(((TextBox)(sender)).Text, "\\.").Count > 0) && ('.' == e.KeyChar)) //是小数点,但是文本框中已经顺在小数点   
            {
                e.Handled = true;
            }
        }
        private void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridView_SIM.CurrentCell.ColumnIndex >= 1 && dataGridView_SIM.CurrentCell.ColumnIndex <= 10)
            {
                // The grid reuses one editing TextBox across cells, so the handler is removed
                // before it is added to keep a single subscription; the column's MaxInputLength
                // caps typed text at 12 characters.
                e.Control.KeyPress -= new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                e.Control.KeyPress += new KeyPressEventHandler(itxtMinusDecimalControl_KeyPress);
                (dataGridView_SIM.Columns[dataGridView_SIM.CurrentCell.ColumnIndex] as DataGridViewTextBoxColumn).MaxInputLength = 12; //最大输入长度 12
            }
        }
        /// <summary>
        /// Lists the sheets that have text in any of cells A1 to B5 (the loop variable col walks
        /// rows 1 to 5 of columns 1 and 2), in workbook order. btn_SIMLoadFile_Click takes the
        /// first entry as its default sheet.
        /// </summary>
        public List<string> ExcelSheetName(string filePath, bool hasTitle = false)
        {
            FileInfo existingFile = new FileInfo(filePath);
            using (ExcelPackage package = new ExcelPackage(existingFile))
            {
                ExcelWorkbook workbook = package.Workbook;
                List<string> vecSheetName = new List<string>();
                foreach (ExcelWorksheet worksheet in workbook.Worksheets)
                {
                    bool isshow = false;
                    for (int col = 1; col <= 5; col++)
                    {
                        var v1 = worksheet.Cells[col, 1].Text;
                        var v2 = worksheet.Cells[col, 2].Text;
                        if (v1 != "" || v2 != "")
                        {
                            isshow = true;
                            break;
                        }
                    }
                    if (isshow == true) { vecSheetName.Add(worksheet.Name); }
                }
                return vecSheetName;
            }
        }
        /// <summary>
        /// Loads a profile chosen in a file dialog. It checks the period box, clears the buffer and
        /// runs the loader for the extension. On success UpdateDataAndWave redraws the grid and
        /// preview and, when bPros came back true, refreshes mode, period, cycles, factor and
        /// offset from stSIMPros.
        /// </summary>
        private void btn_SIMLoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // Several files may be selected, but FileName returns only the first one, and only
            // that file is loaded.
            fileDialog.Multiselect = true;
            fileDialog.Title = multLangMng.GetLangStr(EnumLangID.BuildTest_SimStepSelectSimFile);
            fileDialog.Filter = "SimFile|*.txt; *.xls; *.xlsx;";//设置文件类型
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                m_strFile = fileDialog.FileName;
                m_strFileName = fileDialog.SafeFileName;//含后缀 非全目录
                textBox_SIMLoadFileDir.Text = m_strFile;
                if (m_strFile.Length > 0)
                {
                    UInt32 nPeriod = 0;
                    string strPeriod = txtPeriod.Text;
                    // A period not divisible by 10, e.g. 25, aborts before anything is cleared;
                    // non-integer text leaves stSIMPros.nPeriod as it was.
                    if (Misc.IsIntegerNum(strPeriod))
                    {
                        nPeriod = Convert.ToUInt32(strPeriod);
                        if (nPeriod % 10 > 0)
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Error) + ": " + multLangMng.GetLangStr(EnumLangID.BuildTest_SimPeriod10MS));
                            return;
                        }
                        stSIMPros.nPeriod = nPeriod;
                    }
                    // Count is reset and the whole nMaxPointCnt range zeroed before loading, so
                    // grid edits past the loaded count later find zeros; Array.Clear throws if
                    // m_fData is shorter than nMaxPointCnt.
                    m_nTransCnt = 0;
                    Array.Clear(m_fData, 0, nMaxPointCnt);
                    m_strFile = m_strFile.Trim("\0".ToCharArray());
                    bool bPros = false;
                    if (m_strFile.EndsWith(".xls") || m_strFile.EndsWith(".xlsx"))
                    {
                        List<string> sheetNameList = new List<string>();
                        sheetNameList = ExcelSheetName(m_strFile);
                        if (sheetNameList.Count <= 0) { MessageBox.Show("No data!"); return; }
                        string iffname = sheetNameList[0];
                        // With several candidate sheets the user picks one; cancelling the picker
                        // keeps the first listed sheet.
                        if (sheetNameList.Count > 1)
                        {
                            winformSheetSelect winb = new winformSheetSelect(sheetNameList);
                            winb.StartPosition = FormStartPosition.CenterParent;
                            if (winb.ShowDialog() == DialogResult.OK)
                            {
                                iffname = winb.strSheetName;
                            }
                        }
                        if (LoadSIM_Excel(m_strFile, iffname, ref m_fData, ref m_nTransCnt, ref bPros, nMaxPointCnt))
                        {
                            // The sheet name is appended to the path box, and btn_OK_Click copies
                            // that box into m_strFile, so the combined text is what the dialog
                            // reports as its source.
                            textBox_SIMLoadFileDir.Text = m_strFile + "__SheetName:" + iffname;
                            m_strFile = textBox_SIMLoadFileDir.Text;
                            UpdateDataAndWave(bPros);
                        }
                    }
                    else if (LoadSIM(m_strFile, ref m_fData, ref m_nTransCnt, ref bPros, nMaxPointCnt))
                    {
                        UpdateDataAndWave(bPros);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid and the preview list from m_fData and m_nTransCnt, then redraws. With
        /// bFreshProces true it also pushes stSIMPros and m_uSIMUnit into the inputs; loads and the
        /// first show ask for that, tab switches do not.
        /// </summary>
        private void UpdateDataAndWave(bool bFreshProces)
        {
            ulong nAllTime = 0;
            dataGridView_SIM.Rows.Clear();
            //刷新相关控件
            UInt32 nPeriod = 10;
            string strPeriod = txtPeriod.Text;
            // Without fresh properties the period comes from the text box: a value not divisible
            // by 10 is reported and replaced by 10, and non-integer text keeps stSIMPros.nPeriod.
            // With them, the period just loaded stays and goes into the box below. The resulting
            // stSIMPros.nPeriod is the duration of every preview sample.
            if (!bFreshProces && Misc.IsIntegerNum(strPeriod))
            {
                nPeriod = Convert.ToUInt32(strPeriod);
                if (nPeriod % 10 > 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Error) + ": " + multLangMng.GetLangStr(EnumLangID.BuildTest_SimPeriod10MS));
                    nPeriod = 10;
                }
                stSIMPros.nPeriod = nPeriod;
            }
            int nPos = 0;
            // Ten points per row plus two spare empty rows for typing new points, e.g. 25 points
            // give 3 + 2 = 5 rows covering slots 0 to 49.
            int nRow = m_nTransCnt / 10;
            if (m_nTransCnt % 10 != 0)
                nRow += 1;
            nRow += 2;
            DataGridViewRow[] row = new DataGridViewRow[nRow];
            string strValue = "";
            string decfmt = "0.0";
            string fmt = string.Format("{{0:{0}}}", decfmt);
            m_VecWaveMsg.Clear();
            for (int i = 0; i < nRow; i++)
            {
                row[i] = new DataGridViewRow();
                row[i].CreateCells(dataGridView_SIM);
                // Column 0 shows the slot of the row's first value, e.g. 20 for the third row.
                row[i].Cells[0].Value = (i * 10).ToString();//行头
                for (int j = 0; j < 10; j++)
                {
                    nPos = i * 10 + j;
                    if (nPos < m_nTransCnt)
                    {
                        strValue = m_fData[nPos].ToString();
                        // Default float formatting switches to exponent form for very small or
                        // very large values; such values are shown with one decimal instead, e.g.
                        // 1E-05 as 0.0, so the cell text can differ from the stored value.
                        if ((strValue.Contains("E")) || (strValue.Contains("e")))
                        {
                            strValue = string.Format(fmt, m_fData[nPos]);
                        }
                        row[i].Cells[j + 1].Value = strValue;
                        //Reload WaveData
                        {
                            // Each point becomes one valid preview sample lasting
                            // stSIMPros.nPeriod, so 25 points at 10 ms span 250 ms on the time
                            // axis.
                            SIMWaveMsg waveMsg = new SIMWaveMsg(0);
                            waveMsg.seq = nPos;
                            waveMsg.NumSwgK = m_fData[nPos];//SWG in
                            waveMsg.range = waveMsg.NumSwgK;
                            nAllTime = stSIMPros.nPeriod;
                            waveMsg.time = nAllTime;
                            waveMsg.bValid = true;
                            m_VecWaveMsg.Add(waveMsg);
                        }
                    }
                    else
                    {
                        strValue = "";
                        row[i].Cells[j + 1].Value = strValue;
                    }
                }
            }
            dataGridView_SIM.Rows.AddRange(row);
            txtPointCnt.Text = m_nTransCnt.ToString();
            //刷新下其他的属性
            if (bFreshProces)
            {
                ////刷新模式配置
                if (stSIMPros.nMode == 0)
                {
                    // Same mode and unit mapping to the combo as in the Load handler, so a file
                    // titled Current(mA) selects entry 1.
                    if (m_uSIMUnit != ((uint)eSIMUnit.UnitMA))
                    {
                        CmbSIMMode.SelectedIndex = 0;
                    }
                    else
                    {
                        CmbSIMMode.SelectedIndex = 1;
                    }
                }
                else if (stSIMPros.nMode == 1)
                {
                    if (m_uSIMUnit != ((uint)eSIMUnit.UnitPowerMW))
                    {
                        CmbSIMMode.SelectedIndex = 2;
                    }
                    else
                    {
                        CmbSIMMode.SelectedIndex = 3;
                    }
                }
                txtPeriod.Text = stSIMPros.nPeriod.ToString();
                // A cycle count of 0 from the file or the caller is shown and kept as 1, and a
                // factor near zero becomes 1 as in the Load handler.
                if (stSIMPros.nCycCnt < 1)
                {
                    stSIMPros.nCycCnt = 1;
                }
                txtCyc.Text = stSIMPros.nCycCnt.ToString();
                string decfmtPros = "0.000";
                string fmtPros = string.Format("{{0:{0}}}", decfmtPros);
                if (Math.Abs(stSIMPros.fFactor) <= 0.00001)
                {
                    stSIMPros.fFactor = 1.0f;
                }
                txtKFactor.Text = string.Format(fmtPros, stSIMPros.fFactor);
                txtOffset.Text = string.Format(fmtPros, stSIMPros.fOffset);
            }
            // Drawing comes last so that paintPulse reads the m_VecWaveMsg list just rebuilt
            // above.
            paintPulse();
        }

        /// <summary>
        /// Runs only when a source path is set. It checks the period box; a value not divisible by
        /// 10 is reported and nothing is redrawn. Otherwise it rebuilds the grid and preview with
        /// properties refreshed. The preview is painted through CreateGraphics, and such drawing is
        /// lost whenever the group box repaints, so it is done once the form is on screen.
        /// </summary>
        private void Fresh()
        {
            if (m_strFile.Length > 0)
            {
                UInt32 nPeriod = 0;
                string strPeriod = txtPeriod.Text;
                if (Misc.IsIntegerNum(strPeriod))
                {
                    nPeriod = Convert.ToUInt32(strPeriod);
                    if (nPeriod % 10 > 0)
                    {
                        MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Error) + ": " + multLangMng.GetLangStr(EnumLangID.BuildTest_SimPeriod10MS));
                        return;
                    }
                    stSIMPros.nPeriod = nPeriod;
                }
                m_strFile = m_strFile.Trim("\0".ToCharArray());
                UpdateDataAndWave(true);
            }
        }

        /// <summary>
        /// Accepts the profile. It reads mode, unit, period, cycles, factor and offset from the
        /// inputs and checks every point against the device limit adjusted by offset and factor. It
        /// then scales A and W data and the offset back to mA and mW and closes with OK. A failed
        /// check shows a message and leaves the dialog open with the data unscaled.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            string strPeriod = txtPeriod.Text;
            string strCycCnt = txtCyc.Text;
            string strFactor = txtKFactor.Text;
            string strOffset = txtOffset.Text;
            UInt32 nPeriod = 0;
            // Combo entries 0 and 1 are current in A and mA, 2 and 3 are power in W and mW;
            // btnSaveAs_Click repeats the same decoding.
            if (CmbSIMMode.SelectedIndex >= 0 && CmbSIMMode.SelectedIndex <= 1)
            {
                stSIMPros.nMode = (uint)eSIMMode.ModeCurr;
                if (CmbSIMMode.SelectedIndex == 0)
                {
                    m_uSIMUnit = (uint)eSIMUnit.UnitA;
                }
                else if (CmbSIMMode.SelectedIndex == 1)
                {
                    m_uSIMUnit = (uint)eSIMUnit.UnitMA;
                }
            }
            else
            {
                stSIMPros.nMode = (uint)eSIMMode.ModePower;
                if (CmbSIMMode.SelectedIndex == 2)
                {
                    m_uSIMUnit = (uint)eSIMUnit.UnitPowerW;
                }
                else if (CmbSIMMode.SelectedIndex == 3)
                {
                    m_uSIMUnit = (uint)eSIMUnit.UnitPowerMW;
                }
            }
            if (Misc.IsIntegerNum(strPeriod))
            {
                nPeriod = Convert.ToUInt32(strPeriod);
                if (nPeriod % 10 > 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Error) + ": " + multLangMng.GetLangStr(EnumLangID.BuildTest_SimPeriod10MS));
                    return;
                }
                stSIMPros.nPeriod = nPeriod;
            }
            if (Misc.IsIntegerNum(strCycCnt))
            {
                stSIMPros.nCycCnt = Convert.ToUInt32(strCycCnt);
            }

            // Factor and offset are both parsed by Misc.ChangeToValue with the volt unit type,
            // whatever the mode.
            stSIMPros.fFactor = (float)Misc.ChangeToValue(strFactor, EnumUnitType.eUnit_Volt);
            stSIMPros.fOffset = (float)Misc.ChangeToValue(strOffset, EnumUnitType.eUnit_Volt);
            //最大值 自动转换 运算 已有单位转化 1A/5V?
            if (stSIMPros.nMode == 0)
            {
                if (m_uSIMUnit == (uint)eSIMUnit.UnitA)
                {
                    float dMaxValue;
                    // The limit is moved into the raw-point domain, so each |value| is compared
                    // with (limit - offset) / factor. Example: m_fMaxCurr 5000 gives 5 A; with
                    // offset 0.5 and factor 2 the bound is 2.25, so a point of 2.3 is rejected.
                    dMaxValue = (m_fMaxCurr / 1000.0f);
                    dMaxValue = (dMaxValue - stSIMPros.fOffset) / stSIMPros.fFactor;
                    for (int i = 0; i < m_nTransCnt; i++)
                    {
                        if (Math.Abs(m_fData[i]) > dMaxValue)
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuidTest_CurrOverRang) + " Value: " + m_fData[i].ToString());
                            return;
                        }
                    }
                    // Scaling runs only after every point has passed, so a rejection leaves the
                    // data in A; afterwards buffer and offset are in mA, e.g. 2.25 becomes 2250.
                    for (int i = 0; i < m_nTransCnt; i++)
                    {
                        m_fData[i] = m_fData[i] * 1000;
                    }
                    stSIMPros.fOffset = stSIMPros.fOffset * 1000;
                }
                else if (m_uSIMUnit == (uint)eSIMUnit.UnitMA)
                {
                    // Values in mA already match the buffer's unit, so they are checked and left
                    // unscaled.
                    float dMaxValue;
                    dMaxValue = m_fMaxCurr;
                    dMaxValue = (dMaxValue - stSIMPros.fOffset) / stSIMPros.fFactor;
                    for (int i = 0; i < m_nTransCnt; i++)
                    {
                        if (Math.Abs(m_fData[i]) > dMaxValue)
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuidTest_CurrOverRang) + " Value: " + m_fData[i].ToString());
                            return;
                        }
                    }
                }
            }
            else if (stSIMPros.nMode == 1)
            {
                if (m_uSIMUnit == (uint)eSIMUnit.UnitPowerW)
                {
                    float dMaxValue;
                    // The power limit is the product of the current and voltage limits, taken as
                    // mW and divided by 1000 for W. For example, 5000 and 60 give 300000 mW, or
                    // 300 W, before offset and factor apply.
                    dMaxValue = m_fMaxCurr * m_fMaxVolt / 1000.0f;
                    dMaxValue = (dMaxValue - stSIMPros.fOffset) / stSIMPros.fFactor;
                    for (int i = 0; i < m_nTransCnt; i++)
                    {
                        if (Math.Abs(m_fData[i]) > dMaxValue)
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuidTest_PowerOverRang) + " Value: " + m_fData[i].ToString());
                            return;
                        }
                    }
                    for (int i = 0; i < m_nTransCnt; i++)
                    {
                        m_fData[i] = m_fData[i] * 1000;
                    }
                    stSIMPros.fOffset = stSIMPros.fOffset * 1000;
                }
                else if (m_uSIMUnit == (uint)eSIMUnit.UnitPowerMW)
                {
                    float dMaxValue;
                    dMaxValue = m_fMaxCurr * m_fMaxVolt;
                    dMaxValue = (dMaxValue - stSIMPros.fOffset) / stSIMPros.fFactor;
                    for (int i = 0; i < m_nTransCnt; i++)
                    {
                        if (Math.Abs(m_fData[i]) > dMaxValue)
                        {
                            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuidTest_PowerOverRang) + " Value: " + m_fData[i].ToString());
                            return;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Error) + ": Mode Error");
                return;
            }
            //obj.SIM 文件路径获取
            m_strFile = textBox_SIMLoadFileDir.Text;
            // An empty path box, e.g. when points were typed into the grid, is reported as
            // "Custom_data".
            if (m_strFile.Length <= 0)
            {
                m_strFile = "Custom_data";
            }
            // Setting DialogResult closes a form opened with ShowDialog; m_fData, m_nTransCnt,
            // stSIMPros, m_uSIMUnit and m_strFile then hold the result.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Writes the current points to a .txt file in the layout LoadSIM reads: five _DEF_
        /// directive lines, then one value per line. Inputs are read as in btn_OK_Click, but there
        /// is no limit check or unit scaling, so values are written in the unit shown.
        /// </summary>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            if (m_nTransCnt <= 0)
            {
                MessageBox.Show("Load SIM File First!");
                return;
            }
            string strPeriod = txtPeriod.Text;
            string strCycCnt = txtCyc.Text;
            string strFactor = txtKFactor.Text;
            string strOffset = txtOffset.Text;
            UInt32 nPeriod = 0;
            if (CmbSIMMode.SelectedIndex >= 0 && CmbSIMMode.SelectedIndex <= 1)
            {
                stSIMPros.nMode = (uint)eSIMMode.ModeCurr;
                if (CmbSIMMode.SelectedIndex == 0)
                {
                    m_uSIMUnit = (uint)eSIMUnit.UnitA;
                }
                else if (CmbSIMMode.SelectedIndex == 1)
                {
                    m_uSIMUnit = (uint)eSIMUnit.UnitMA;
                }
            }
            else
            {
                stSIMPros.nMode = (uint)eSIMMode.ModePower;
                if (CmbSIMMode.SelectedIndex == 2)
                {
                    m_uSIMUnit = (uint)eSIMUnit.UnitPowerW;
                }
                else if (CmbSIMMode.SelectedIndex == 3)
                {
                    m_uSIMUnit = (uint)eSIMUnit.UnitPowerMW;
                }
            }
            if (Misc.IsIntegerNum(strPeriod))
            {
                nPeriod = Convert.ToUInt32(strPeriod);
                if (nPeriod % 10 > 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Error) + ": " + multLangMng.GetLangStr(EnumLangID.BuildTest_SimPeriod10MS));
                    return;
                }
                stSIMPros.nPeriod = nPeriod;
            }
            if (Misc.IsIntegerNum(strCycCnt))
            {
                stSIMPros.nCycCnt = Convert.ToUInt32(strCycCnt);
            }
            stSIMPros.fFactor = (float)Misc.ChangeToValue(strFactor, EnumUnitType.eUnit_Volt);
            stSIMPros.fOffset = (float)Misc.ChangeToValue(strOffset, EnumUnitType.eUnit_Volt);
            ////SIM file

            SaveFileDialog dialog = new SaveFileDialog();
            string strTitle = multLangMng.GetLangStr(EnumLangID.BuildTest_ExportCSVFile);
            dialog.Title = strTitle;
            dialog.FileName = "SIM_File_";
            string strFilter = multLangMng.GetLangStr(EnumLangID.BTSC_StepFile);
            // The filter is the localized label followed by " SIM(*.txt)|*.txt||", offering only
            // .txt files.
            strFilter += " SIM(*.txt)|*.txt||";
            dialog.Filter = strFilter;
            if (dialog.ShowDialog() != DialogResult.OK)
            { return; }
            // FileMode.Create truncates an existing file, so a chosen file is replaced in full.
            using (FileStream fs = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                // Each directive string already ends in CRLF, and WriteStreamString adds
                // WriteLine's own line end, so a blank line follows every directive; LoadSIM drops
                // blank lines, so the file still loads.
                string strLines = "";
                string strValue = "";
                //构建文件头
                strLines = "_DEF_Mode ";
                strValue = stSIMPros.nMode.ToString();
                strLines += strValue;
                strLines += "\r\n";
                WriteStreamString(sw, strLines);
                strLines = "_DEF_Period ";
                strValue = stSIMPros.nPeriod.ToString();
                strLines += strValue;
                strLines += "\r\n";
                WriteStreamString(sw, strLines);
                strLines = "_DEF_CycCnt ";
                strValue = stSIMPros.nCycCnt.ToString();
                strLines += strValue;
                strLines += "\r\n";
                WriteStreamString(sw, strLines);
                strLines = "_DEF_Factor ";
                strValue = stSIMPros.fFactor.ToString();
                strLines += strValue;
                strLines += "\r\n";
                WriteStreamString(sw, strLines);
                strLines = "_DEF_Offset ";
                strValue = stSIMPros.fOffset.ToString();
                strLines += strValue;
                strLines += "\r\n";
                WriteStreamString(sw, strLines);
                strLines = "";
                strValue = "";
                string decfmt = "0.0";
                string fmt = string.Format("{{0:{0}}}", decfmt);
                // Values use the grid's formatting rule: exponent forms are rewritten with one
                // decimal, so 1E-05 is saved as 0.0.
                for (int i = 0; i < m_nTransCnt; i++)
                {
                    float fValue = m_fData[i];
                    strValue = fValue.ToString();
                    if ((strValue.Contains("E")) || (strValue.Contains("e")))
                    {
                        strValue = string.Format(fmt, fValue);
                    }
                    strLines = strLines + strValue + "\r\n";
                    // Lines are collected and written in blocks at every thousandth index, e.g.
                    // 2500 points go out as slots 0 to 1000, 1001 to 2000 and the rest; the call
                    // after the loop writes what remains.
                    if (i > 0 && ((i % 1000) == 0))
                    {
                        WriteStreamString(sw, strLines);
                        strLines = "";
                        strValue = "";
                    }
                }
                WriteStreamString(sw, strLines);
                sw.Close();
                MessageBox.Show("Save Ok");
            }
        }

        private void tabData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab 0 (Wave) rebuilds the grid and preview from m_fData, picking up grid edits
            // without touching the inputs. Tab 1 (Data) with no points shows two empty rows so
            // points can be typed in, and with points keeps the grid as built.
            int index = tabData.SelectedIndex;
            if (index == 0)
            {
                UpdateDataAndWave(false);
            }
            else if (index == 1)
            {
                if (m_nTransCnt <= 0)
                {
                    dataGridView_SIM.Rows.Clear();
                    DataGridViewRow[] row = new DataGridViewRow[2];
                    string strValue = "";
                    string decfmt = "0.0";
                    string fmt = string.Format("{{0:{0}}}", decfmt);
                    m_VecWaveMsg.Clear();
                    for (int i = 0; i < 2; i++)
                    {
                        row[i] = new DataGridViewRow();
                        row[i].CreateCells(dataGridView_SIM);
                        row[i].Cells[0].Value = (i * 10).ToString();//行头
                        for (int j = 0; j < 10; j++)
                        {
                            row[i].Cells[j + 1].Value = strValue;
                        }
                    }
                    dataGridView_SIM.Rows.AddRange(row);
                    txtPointCnt.Text = m_nTransCnt.ToString();
                }
            }
        }
        /// <summary>
        /// Seeks to the end so each block follows the previous ones, and flushes so each block
        /// reaches the file at once.
        /// </summary>
        private void WriteStreamString(StreamWriter sw, string strData)
        {
            sw.BaseStream.Seek(0, SeekOrigin.End);
            sw.WriteLine(strData);
            sw.Flush();
        }
        /// <summary>
        /// Draws the preview. It scans the valid samples for total time and value extremes, picks
        /// grid steps for both axes from a 1-5-10 series and lets DrawBkWebLine draw the grid and
        /// set the origin. It then calls DrawPulse per sample with the running time, so the trace
        /// grows left to right. With no samples it draws only a default cross.
        /// </summary>
        private void paintPulse()
        {
            Rectangle rc;
            // Plot area inside the group box, with a 30 px left margin for value labels and a 15
            // px top margin; at the designer size of 1371 x 582 it is 1331 x 562 at (30, 15).
            rc = new Rectangle(30, 15, gpbPreview.Width - 40, gpbPreview.Height - 20);
            int nMsgCnt = m_VecWaveMsg.Count;
            int nPointCnt = 0;
            double nMinVal = 0, nMaxVal = 0;
            m_nTotalTime = 0;
            int i;
            // nMinVal only moves below 0 and nMaxVal only above 0, so the value range includes
            // zero; a zero sample seen while nMaxVal is still 0 sets it to 10, so an all-zero
            // profile gets a 0 to 10 span.
            for (i = 0; i < nMsgCnt; i++)
            {
                if (m_VecWaveMsg[i].bValid)
                {
                    nPointCnt += 1;
                    m_nTotalTime += m_VecWaveMsg[i].time;
                    if (m_VecWaveMsg[i].NumSwgK < 0 && m_VecWaveMsg[i].NumSwgK < nMinVal)
                    {
                        nMinVal = m_VecWaveMsg[i].NumSwgK;
                    }
                    if (m_VecWaveMsg[i].NumSwgK > 0 && m_VecWaveMsg[i].NumSwgK > nMaxVal)
                    {
                        nMaxVal = m_VecWaveMsg[i].NumSwgK;
                    }
                    if ((m_VecWaveMsg[i].NumSwgK > -0.000001) && (m_VecWaveMsg[i].NumSwgK < 0.000001) && (0 == nMaxVal))
                    {
                        nMaxVal = 10;
                    }
                }
            }

            if (nPointCnt != 0)
            {
                //X 轴  hour min s
                //计算Y 轴的显示的最大偏移量--nMinVal最小值 nMaxVal最大值(和基础值求差值)
                //比如第个通道的差值只有2~3m 那么曲线就会呈现类似 一条线(但数据不是) 
                //用差值比较大的通道的最大偏移量来定义最大差值 所以应该定义基础的最大偏移量 用偏差量的千分之几表示
                m_nVNumInc = 0;
                m_nVLineNum = 1;
                m_nHLineNum = 0;
                m_nHNumInc = 1;
                // Time axis span: t = 2, 3, 4, 5, 6 gives 10, 50, 100, 500, 1000, and so on. The
                // first span at least m_nTotalTime is used, with a tenth of it per grid line, or a
                // fiftieth when that gives fewer than ten lines and the step is 50 or more.
                // Example: 250 ms picks 500; step 50 gives 5 lines, so the step becomes 10 with 25
                // lines.
                for (int t = 2; ; t++)
                {
                    if ((t % 2) != 0)
                    {
                        m_nBaseTime = (ulong)(5 * Math.Pow(10, (t - 1) / 2));
                    }
                    else
                    {
                        m_nBaseTime = (ulong)(Math.Pow(10, (t / 2)));
                    }
                    if (m_nTotalTime <= m_nBaseTime)
                    {
                        m_nHNumInc = m_nBaseTime / 10;
                        m_nHLineNum = (int)(m_nTotalTime / m_nHNumInc);
                        if (m_nHLineNum < 10 && (m_nHNumInc / 10 >= 5))
                        {
                            m_nHNumInc = m_nBaseTime / 50;
                            m_nHLineNum = (int)(m_nTotalTime / m_nHNumInc);
                        }
                        // A total that is not a whole number of steps gets one extra interval so
                        // the grid reaches past the last sample, e.g. 1230 at step 100 gives 12 +
                        // 1 = 13.
                        if ((m_nTotalTime % m_nHNumInc) == 0)
                        {
                            //计算的时候都从基线画起
                            break;
                        }
                        else
                        {
                            m_nHLineNum += 1;
                            break;
                        }
                    }
                }

                // Value axis span from the same series. For t below 0 the (long) cast truncates
                // every candidate to 0, and the range here is positive, so the first usable span
                // is 1 at t = 0, then 5, 10, 50 and so on. A tenth of the span is the step, raised
                // to at least 1, e.g. range 45 picks 50 and step 5.
                for (int t = -4; ; t++)
                {
                    double nBaseValue = 0;
                    if ((t % 2) != 0)
                    {
                        nBaseValue = (long)(5 * Math.Pow(10, (t - 1) / 2));
                    }
                    else
                    {
                        nBaseValue = (long)(Math.Pow(10, (t / 2)));
                    }
                    int nLineDepth = 10;
                    if ((nMaxVal - nMinVal) <= nBaseValue)
                    {
                        m_nVNumInc = nBaseValue / nLineDepth;
                        if (Math.Abs(m_nVNumInc) < 1)//防止进入死循环，考虑主机是整数
                        {
                            m_nVNumInc = 1;//导致0变成5
                        }
                        m_nVLineNum = (int)((nMaxVal - nMinVal) / m_nVNumInc);
                        if (m_nVLineNum > nLineDepth && (m_nVNumInc / nLineDepth >= 5))
                        {
                            m_nVNumInc = nBaseValue / 25;
                            m_nVLineNum = (int)((nMaxVal - nMinVal) / m_nVNumInc);
                        }
                        // A fractional line count gets one more line so the top value is covered,
                        // e.g. range 47 at step 5 gives 9 + 1 = 10.
                        if ((nMaxVal - nMinVal) / m_nVNumInc > (int)((nMaxVal - nMinVal) / m_nVNumInc))
                        {
                            m_nVLineNum += 1;
                        }
                        break;
                    }
                }

                if (m_nVLineNum != 0)
                {
                    m_nVLineNum += 1;//加上最大值那一基线
                }

                // The axis is aligned to whole steps, with nMin steps below zero (at least one)
                // and the rest above. Example: values -3 to 42, step 5 and 10 lines give nMin = 0
                // + 1 = 1 and nMax = 9, so the axis runs from -5 to 45.
                int nMin = (int)(Math.Abs(nMinVal) / m_nVNumInc) + 1;
                int nMax = m_nVLineNum - nMin;
                nMinVal = -(nMin * m_nVNumInc);
                nMaxVal = (nMax * m_nVNumInc);
                double dRealXLen = 0;
                int nDrawXLen = 0;
                DrawBkWebLine(rc, m_nHLineNum, m_nVLineNum, m_nHNumInc, m_nVNumInc, ref dRealXLen, ref nDrawXLen, nMaxVal, nMinVal);

                //waveMsg X轴（横坐标）
                ulong uTotalCurrTime = 0;
                // Above 10000 samples only every nSelectMultiple-th sample is drawn, e.g. every
                // second one for 25000. Time still adds up over all samples, so the drawn ones
                // keep their true x position.
                int nSelectMultiple = 1, enMaxPointCnt = 10000;
                if (nMsgCnt > enMaxPointCnt)
                {
                    nSelectMultiple = nMsgCnt / enMaxPointCnt;
                }

                for (int k = 0; k < nMsgCnt; k++)
                {
                    if (m_VecWaveMsg[k].bValid)
                    {
                        uTotalCurrTime += m_VecWaveMsg[k].time;
                        if ((k % nSelectMultiple) == 0)//跳跃画曲线加快展示速度
                        {
                            // The range argument is the full value span in grid steps, m_nVNumInc
                            // * m_nVLineNum, cast to ulong; with step 5 and 10 lines it is 50.
                            DrawPulse(m_VecWaveMsg[k], uTotalCurrTime, rc, dRealXLen, nDrawXLen, (ulong)(m_nVNumInc * m_nVLineNum), nMinVal);
                        }
                    }
                }
            }
            else//未导入数据 使用默认坐标值
            {
                // With no valid samples the time grid count stays 0, so DrawBkWebLine draws only a
                // centred cross labelled with the lowest value, -100.
                m_nVNumInc = 0;
                m_nVLineNum = 1;
                m_nHLineNum = 0;
                m_nHNumInc = 1;
                nMaxVal = 100;
                nMinVal = 0 - nMaxVal;
                double dRealXLen = 0;
                int nDrawXLen = 0;
                DrawBkWebLine(rc, m_nHLineNum, m_nVLineNum, m_nHNumInc, m_nVNumInc, ref dRealXLen, ref nDrawXLen, nMaxVal, nMinVal);
            }
        }

        //调试功能的时候使用
        public void WriteWaveText(string msg)
        {
            // Debug helper: opens log\Wave.txt under the startup folder without truncating and
            // seeks to its end, so each call appends; the FileStream constructor throws if the log
            // folder does not exist.
            using (FileStream fs = new FileStream(Application.StartupPath + @"\log\Wave.txt", FileMode.OpenOrCreate, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.WriteLine("{0}\n", msg, DateTime.Now);
                    sw.Flush();
                }
        }
        /// <summary>
        /// Clears the group box and draws the dashed grid and axis labels for the scales paintPulse
        /// chose. It resets m_bFirstDraw, m_BasePoint and m_LastPoint, and returns the time and
        /// pixel x of the last vertical grid line through dRealXLen and nDrawXLen. DrawPulse
        /// depends on all of these, so this must run before any DrawPulse call.
        /// </summary>
        private void DrawBkWebLine(Rectangle rc, int nHLineNum, int nVLineNum, ulong nHNumInc, double nVNumInc,ref double dRealXLen, ref int nDrawXLen, double dwY0MaxRange, double dwYMinusMaxRange)
        {
            int nWidth = rc.Width;
            // The bottom 10 px are kept for time labels, so the grid and trace use rc.Height - 10,
            // e.g. 552 px of a 562 px area.
            int nHeight = rc.Height - 10;//底部刻度也需要显示
            m_bFirstDraw = true;
            m_BasePoint.X = 0 + rc.Left; m_BasePoint.Y = rc.Bottom - 10;
            m_LastPoint.X = rc.Right; m_LastPoint.Y = 0 + rc.Top;
            string strInfo = "";
            ulong pos = 0;
            double dPos = dwYMinusMaxRange;
            int arrlenofpos;
            // Refresh repaints the group box at once, wiping earlier CreateGraphics drawing so the
            // new grid and trace start on a blank surface.
            gpbPreview.Refresh();
            Font font = new Font("Verdana", 8f);
            SolidBrush sBrush = new SolidBrush(Color.FromArgb(80, 80, 80));
            Pen dashPen = new Pen(Color.FromArgb(198, 198, 198), 1);//06f2ff
            dashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;//虚线
            dashPen.DashPattern = new float[] { (float)5.0, (float)5.0 };//虚线
            Graphics graphics = gpbPreview.CreateGraphics();
            // No time grid (no samples): one dashed vertical and one dashed horizontal line
            // through the centre, both labelled with the lowest value.
            if (nHLineNum == 0)
            {//画坐标
                //画横坐标刻度
                graphics.DrawLine(dashPen, (rc.Right - rc.Left) / 2 + rc.Left, rc.Top, (rc.Right - rc.Left) / 2 + rc.Left, rc.Bottom - 10);
                strInfo = string.Format("{0}", dPos);
                graphics.DrawString(strInfo, font, sBrush, (rc.Right - rc.Left) / 2 + rc.Left - 2, rc.Bottom - 10);
                //画纵坐标刻度
                graphics.DrawLine(dashPen, rc.Left, (rc.Bottom - rc.Top) / 2 + rc.Top, rc.Right, (rc.Bottom - rc.Top) / 2 + rc.Top);
                graphics.DrawString(strInfo, font, sBrush, rc.Left - 7, (rc.Bottom - rc.Top) / 2 + rc.Top - 4);
                dRealXLen = 0;
            }
            else
            {
                //画横坐标刻度
                float dwXLineLen = (float)nWidth / (float)nHLineNum;
                // Vertical lines are width / nHLineNum px apart, e.g. 1331 / 25 = 53.24, and
                // labelled with multiples of m_nHNumInc; the loop stops when the next line would
                // pass rc.Right.
                int xposLast = rc.Left;
                int i = 0;
                while (xposLast <= rc.Right)
                {
                    graphics.DrawLine(dashPen, xposLast, rc.Top, xposLast, rc.Bottom - 10);//底部刻度需要显示
                    if (pos != 0)
                    {
                        arrlenofpos = getNumSize(pos);
                        // With more than eight intervals every odd line is left unlabelled so
                        // labels do not crowd; labels shift left 3 px per digit so they sit near
                        // their line.
                        if (nHLineNum > 8 && ((i % 2) != 0))
                        {
                            strInfo = "";
                        }
                        else
                        {
                            strInfo = string.Format("{0}", pos);
                        }
                        graphics.DrawString(strInfo, font, sBrush, xposLast - 3 * arrlenofpos, rc.Bottom - 10);
                    }
                    else
                    {
                        strInfo = string.Format("{0}", pos);
                        graphics.DrawString(strInfo, font, sBrush, xposLast - 1, rc.Bottom - 10);
                    }
                    i++;
                    float xpos = dwXLineLen * i;
                    if (rc.Left + (int)xpos > rc.Right) break;//滑动条向右移
                    xposLast = rc.Left + (int)xpos;
                    nDrawXLen = xposLast;
                    pos += m_nHNumInc;
                    //实际宽度
                    dRealXLen = pos;
                }

                //画纵坐标刻度
                int nYLineInc = nHeight / nVLineNum;
                // Horizontal lines start at the bottom baseline and rise nHeight / nVLineNum px in
                // integer steps, labelled upward from the lowest value by m_nVNumInc. Example: 552
                // px and 10 lines give 55 px steps, with lines at 567, 512 and up to 17 labelled
                // -5, 0 and up to 45.
                int nYPosLast = rc.Bottom - 10;
                bool freshflag = false;
                while (nYPosLast >= rc.Top)
                {
                    if (freshflag == false)
                    {
                        m_BasePoint.Y = nYPosLast;//更新基线
                        freshflag = true;
                    }
                    graphics.DrawLine(dashPen, rc.Left, nYPosLast, rc.Right, nYPosLast);
                    // Label width estimate of 4 px per character, counting a minus sign and,
                    // except on the bottom line, a decimal point, so labels end near the left
                    // margin.
                    arrlenofpos = getNumSize((ulong)Math.Abs(dPos)) + 1;
                    if (dPos < 0)
                    {
                        arrlenofpos += 1;
                    }
                    strInfo = string.Format("{0}", dPos);
                    if ((nYPosLast != (rc.Bottom - 10)) && strInfo.IndexOf('.') >= 0)
                    {
                        arrlenofpos += 1;
                    }
                    graphics.DrawString(strInfo, font, sBrush, rc.Left - 5 - 4 * arrlenofpos, nYPosLast - 4);
                    dPos += (ulong)m_nVNumInc;
                    nYPosLast -= nYLineInc;
                }
            }
            sBrush.Dispose();
            dashPen.Dispose();
            font.Dispose();
            graphics.Dispose();
        }

        /// <summary>
        /// Counts decimal digits for label placement, e.g. 250 gives 3; zero counts as one digit.
        /// </summary>
        int getNumSize(ulong nNum)
        {
            int len = 0;
            if (0 == nNum)
            {
                return 1;//第一行为基线  0
            }
            while (0 != nNum)
            {
                len++;
                nNum /= 10;
            }
            return len;
        }
 
        /// <summary>
        /// Draws one sample as a step: a vertical red line from the previous end point to the new
        /// level at the same x, then a horizontal line at that level to the x of the sample's
        /// running end time. It reads and updates m_LastPoint and m_bFirstDraw, so samples must be
        /// passed in order after DrawBkWebLine.
        /// </summary>
        private void DrawPulse(SIMWaveMsg waveMsg, ulong uTotalCurrTime, Rectangle rc,  double dRealXLen, int nDrawXLen, double range, double dYMins)
        {
            if (!waveMsg.bValid)
            {
                return;
            }
            // Degenerate axes (no grid lines, a zero step, a zero span or zero drawn width) skip
            // drawing, which keeps the divisions below away from zero.
            if ((0 == m_nVLineNum) || (0 == m_nHLineNum) || (0 == m_nHNumInc) || (0 == range) || (0 == nDrawXLen))
            {
                return;
            }
            Pen dashPen = new Pen(Color.Red, 1);//06f2ff
            Graphics graphics = gpbPreview.CreateGraphics();
            int rate = 1;
            double dValue = waveMsg.NumSwgK;
            int len = rc.Right - rc.Left;
            // The horizontal scale length is the plot width, capped by nDrawXLen; at the designer
            // size it is 1331 px.
            if (nDrawXLen < len)
            {
                len = nDrawXLen;
            }
            int width = rc.Bottom - rc.Top - 10;//y显示范围
            int xpos = m_LastPoint.X, ypos = 0;
            {
                // Both branches compute the baseline minus (value - dYMins) times the usable
                // height over range; width / m_nVLineNum * m_nVLineNum rounds the height down to
                // whole grid steps as DrawBkWebLine does. Example: baseline 567, height 552 and 10
                // lines give 550; value 42 with min -5 and range 50 gives 567 - 47 * 550 / 50 =
                // 50.
                if (dValue > 0)
                {
                    ypos = (int)(m_BasePoint.Y - (0 - dYMins + dValue) * (width / m_nVLineNum * m_nVLineNum) / (rate * (int)range));
                }
                else
                {
                    ypos = (int)(m_BasePoint.Y - (dValue - dYMins) * (width / m_nVLineNum * m_nVLineNum) / (rate * (int)range));
                }
            }
            // Skipped for the first sample, so no edge is drawn from the top-right corner where
            // DrawBkWebLine leaves m_LastPoint.
            if (false == m_bFirstDraw)
            {
                graphics.DrawLine(dashPen, m_LastPoint.X, m_LastPoint.Y, xpos, ypos);
            }
            m_LastPoint.Y = ypos;
            // The first sample starts at the left edge of the plot instead of at the previous end
            // point.
            if (m_bFirstDraw)
            {
                m_bFirstDraw = false;
                xpos = m_BasePoint.X;
            }
            //显示总时间大于区域长度不能超过屏幕最大显示属性区
            //画横坐标刻度 
            if (dRealXLen > 0)
            {
                // End x is the running time divided by the time of the last grid line, times the
                // scale length; e.g. 10 ms on a 250 ms axis of 1331 px gives 30 + 0.04 * 1331 =
                // 83.
                double dTimeRatio = uTotalCurrTime / dRealXLen;
                m_LastPoint.X = ((int)(m_BasePoint.X + (dTimeRatio) * (uint)(len)));
            }
            else
            {
                // Without a grid time from DrawBkWebLine, the grid's own end (line count times
                // step) is used as the time span.
                ulong temp = 0;
                temp = (ulong)m_nHLineNum * m_nHNumInc;
                if (temp > 0)
                {
                    double dTimeRatio = uTotalCurrTime / (double)temp;
                    m_LastPoint.X = ((int)(m_BasePoint.X + (dTimeRatio) * (uint)(len)));
                }
            }
            graphics.DrawLine(dashPen, xpos, ypos, m_LastPoint.X, m_LastPoint.Y);
            graphics.Dispose();
            dashPen.Dispose();
        }

        /// <summary>
        /// Debug helper that appends to log\PulseMsg.txt in the same way WriteWaveText appends to
        /// its own log.
        /// </summary>
        public void WritePulseMsg(string msg)
        {
            using (FileStream fs = new FileStream(Application.StartupPath + @"\log\PulseMsg.txt", FileMode.OpenOrCreate, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.WriteLine("{0}\n", msg, DateTime.Now);
                    sw.Flush();
                }
        }

        /// <summary>
        /// FileMode.Create truncates the log file to zero length, and the empty using block closes
        /// it at once.
        /// </summary>
        public void ClearPulseText()
        {
            using (FileStream fs = new FileStream(Application.StartupPath + @"\log\PulseMsg.txt", FileMode.Create, FileAccess.Write))
            {
            }
        }
        /// <summary>
        /// Builds the grid and preview on first show through Fresh, after Load has filled the
        /// inputs.
        /// </summary>
        private void winFormAddSIMLoad_Shown(object sender, EventArgs e)
        {
            Fresh();
        }

        /// <summary>
        /// Checks the period box when it loses focus. A value not divisible by 10 is reported and
        /// focus is put back, with stSIMPros.nPeriod unchanged; a valid value is stored at once, so
        /// the next load or redraw uses it.
        /// </summary>
        private void txtPeriod_Leave(object sender, EventArgs e)
        {
            UInt32 nPeriod = 10;
            string strPeriod = txtPeriod.Text;
            if (Misc.IsIntegerNum(strPeriod))
            {
                nPeriod = Convert.ToUInt32(strPeriod);
                if (nPeriod % 10 > 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Error) + ": " + multLangMng.GetLangStr(EnumLangID.BuildTest_SimPeriod10MS));
                    txtPeriod.Focus();
                    return;
                }
                stSIMPros.nPeriod = nPeriod;
            }            
        }
    }
}
