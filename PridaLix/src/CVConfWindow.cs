/*
 * Edits a cyclic voltammetry parameter set held in m_stCV: two voltage limits, a start direction
 * and up to 256 rows of scan speed and cycle count, which the caller reads back after the dialog
 * closes with OK. The voltage boxes, the direction list and two floating text boxes laid over the
 * list cells write straight into m_stCV when they lose focus or change. Each write that leaves the
 * set valid rebuilds the preview. The preview path is SetWaveData, which turns rows into voltage
 * points with time steps, then DrawWave, which renders the grid and trace into a bitmap saved to
 * CV_Wave.bmp and loads that file into the picture box. Row selection lives in m_vcRowCtrl, kept
 * sorted, and cut, copy, paste and delete work on it together with the mCopySPrm clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class CVConfWindow : Form
    {
        /// <summary>
        /// Preview points built by SetWaveData: each holds a voltage in NumSwgK and, in time, the
        /// seconds since the previous point, so DrawWaveBmp sums the times to place points along
        /// the time axis.
        /// </summary>
        private List<WaveMsg_T> m_VecWaveMsg = new List<WaveMsg_T>(0);
        /// <summary>
        /// Working copy of the parameters; every edit in this dialog writes here and btnOK_Click
        /// only validates it, so the caller reads the result from this field.
        /// </summary>
        public st_CVPrm m_stCV;
        private bool m_bReadOnly;
        private float fMinSpeed = 0.001f;
        /// <summary>
        /// Auto-fill settings, overwritten from the assist dialog before AutoCreateScaningSpeed
        /// uses them; the values here are only defaults.
        /// </summary>
        private float fInitialSpeed = 1f;
        private float fStepSize = 1f;
        private uint uCyc = 100u;
        /// <summary>
        /// Repeat factor for the preview: DrawWaveBmp multiplies the total time by it and plots
        /// every point this many times, so at 1 each point is plotted once.
        /// </summary>
        private int m_nRate = 1;
        /// <summary>
        /// Number of rows auto-fill should create; AutoCreateScaningSpeed lowers it to the rows
        /// actually made when a speed leaves the allowed range.
        /// </summary>
        private uint uSpeedCnt;
        /// <summary>
        /// Highest voltage accepted for the upper limit in itextVoltUpper_Leave; IsCVPrmValid also
        /// requires the lower limit to stay below it.
        /// </summary>
        public float m_fMaxVolt;
        /// <summary>
        /// Target of all preview drawing; DrawWaveBmp replaces it with a bitmap sized to the plot
        /// rectangle before each render.
        /// </summary>
        private Bitmap wavebmp = new Bitmap(30, 30);
        /// <summary>
        /// Axis state shared by DrawWaveBmp, DrawBkWebLine and DrawPulse: total and shortest time
        /// step, vertical grid line count and time per line, horizontal grid step and line count.
        /// </summary>
        private ulong m_nTotalTime;
        private ulong m_nMinTime;
        private ulong m_nBaseTime;
        private ulong m_nHNumInc;
        private uint m_nHLineNum;
        private double m_nVNumInc;
        private int m_nVLineNum;
        /// <summary>
        /// Pixel origin of the plot (time zero on the lowest grid line) and the previous trace
        /// point; DrawPulse draws from m_LastPoint to each new point and then moves it there.
        /// </summary>
        private Point m_BasePoint = new Point(0, 0);
        private Point m_LastPoint = new Point(0, 0);
        /// <summary>
        /// True until the first point of a trace is placed, so DrawPulse moves the pen without
        /// drawing a line from a previous trace's position.
        /// </summary>
        private bool m_bFirstDraw;
        /// <summary>
        /// Modifier keys latched by listView_KeyDown and released by listView_KeyUp; bCopyCtrlRows
        /// uses them to extend a selection instead of replacing it.
        /// </summary>
        private bool m_bCtrl;
        private bool m_bShift;
        /// <summary>
        /// Clipboard rows from CopyPrm or CutPrm; paste inserts them and leaves the list in place,
        /// so the same rows can be pasted again.
        /// </summary>
        private List<st_CVPrm.st_CVScanPrm> mCopySPrm = new List<st_CVPrm.st_CVScanPrm>();
        /// <summary>
        /// Floating editors placed over a list cell by listView_Click; they are only set up and
        /// added to the list when the dialog is not read-only.
        /// </summary>
        private TextBox txtSpeed = new TextBox();
        private TextBox txtCycles = new TextBox();
        /// <summary>
        /// Static, so its value is shared by every instance of the dialog; hideDynamicCtrls sets it
        /// back to -1 whenever it hides an editor.
        /// </summary>
        private static int m_btCtrlBindRow = -1;
        private ChlParamUnitVal mParamUnit;
        /// <summary>
        /// Cell last clicked; m_currRow may equal uScanSpeedCnt, which names the first blank row so
        /// a new row can be appended, and -1 means no usable row.
        /// </summary>
        private int m_currRow = -1;
        private int m_currClm = -1;
        private int m_PreRow = -1;
        /// <summary>
        /// Filled by listView_MouseDown, which runs before Click, so listView_Click knows where and
        /// with which button the list was clicked.
        /// </summary>
        private Point m_PointMouse;
        private MouseButtons m_MouseButton;
        /// <summary>
        /// Anchor row for a Shift range selection; -1 when no anchor is set.
        /// </summary>
        private int nShiftFirstRow = -1;
        /// <summary>
        /// Selected table rows, kept in ascending order by bCopyCtrlRows and bRightCopyCtrlRows;
        /// the delete and cut loops rely on that order.
        /// </summary>
        private List<int> m_vcRowCtrl = new List<int>();
        private TextBox itextVoltUpper;
        private Label label_VoltUpper;
        private TextBox itextVoltLower;
        private Label label_VoltLower;
        private Label label_VoltUpperUnit;
        private Label label_VoltLowerUnit;
        private GroupBox gBoxSplitLine;
        private Button btnOK;
        private Button btnCancel;
        private ListView listView;
        private ColumnHeader Index;
        private ColumnHeader ScandSpeed;
        private ColumnHeader Cycles;
        private Label label_InitialDirection;
        private ComboBox cbx_Direction;
        private ToolStripMenuItem menuItemCut;
        private ToolStripMenuItem menuItemCopy;
        private ToolStripMenuItem menuItemPaste;
        private ToolStripMenuItem menuItemDel;
        private ToolStripMenuItem menuItemClear;
        private ToolStripMenuItem menuItemQuick;
        private ContextMenuStrip menuOnList;
        private Panel panel_Wave;
        private PictureBox pictureBox_Wave;

        /// <summary>
        /// Only stores the inputs; all control setup waits for Load, and the first preview is drawn
        /// when the form is activated.
        /// </summary>
        public CVConfWindow(st_CVPrm CVPrm, ChlParamUnitVal unitVal, float fMaxVolt, bool readOnly)
        {
            InitializeComponent();
            m_stCV = CVPrm;
            mParamUnit = unitVal;
            m_fMaxVolt = fMaxVolt;
            m_bReadOnly = readOnly;
        }

        private void KBCVConfWindow_Load(object sender, EventArgs e)
        {
            // A positive VolUnit selects the display unit for both voltage boxes and their labels;
            // zero or less falls back to volts, matching the conversion used when the boxes are
            // read back on Leave.
            if (mParamUnit.VolUnit > 0)
            {
                string UnitStr = Misc.EnumUnitTypeToUnitStr((EnumUnitType)(uint)mParamUnit.VolUnit);
                label_VoltUpperUnit.Text = UnitStr;
                label_VoltLowerUnit.Text = UnitStr;
            }
            else
            {
                label_VoltUpperUnit.Text = "V";
                label_VoltLowerUnit.Text = "V";
            }

            string strVoltUpper = "";
            string strVoltLower = "";
            if (mParamUnit.VolUnit > 0)
            {
                strVoltUpper = Misc.ChangeToString(m_stCV.fVoltUpper, (EnumUnitType)(uint)(mParamUnit.VolUnit));
                strVoltLower = Misc.ChangeToString(m_stCV.fVoltLower, (EnumUnitType)(uint)(mParamUnit.VolUnit));
            }
            else
            {
                strVoltUpper = Misc.ChangeToString(m_stCV.fVoltUpper, EnumUnitType.eUnit_Volt);
                strVoltLower = Misc.ChangeToString(m_stCV.fVoltLower, EnumUnitType.eUnit_Volt);
            }
            // TrimFloatStr takes the string by reference and also returns it; the returned text is
            // what the boxes show.
            strVoltUpper = Misc.TrimFloatStr(ref strVoltUpper);
            strVoltLower = Misc.TrimFloatStr(ref strVoltLower);

            itextVoltUpper.Text = strVoltUpper;
            itextVoltLower.Text = strVoltLower;
            // Writes the blank background file that DrawWave loads when there are no preview
            // points, so it has to exist before any redraw.
            SetBkImage();

            // 方向设置
            cbx_Direction.Items.Clear();
            // Item order fixes the meaning of the index: 0 is the up item and 1 the down item.
            // Setting SelectedIndex below raises cbx_Direction_SelectedIndexChanged, which writes
            // the index into uDirection.
            cbx_Direction.Items.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_CVUp));
            cbx_Direction.Items.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_CVDown));
            cbx_Direction.SelectedIndex = 0;
            if (m_stCV.uDirection > 0)
            {
                cbx_Direction.SelectedIndex = 1;
            }
            else
            {
                cbx_Direction.SelectedIndex = 0;
            }

            // The speed column is labelled in mV/s, the unit SetWaveData assumes when it divides
            // the voltage span in millivolts by each speed.
            string strTitle = multLangMng.GetLangStr(EnumLangID.BuildTest_CVScanSpeed) + "(mV/S)";
            Text = multLangMng.GetLangStr(EnumLangID.Include_Step_CycVolt);    // 循环伏安扫描
            listView.Columns[1].Text = strTitle;
            listView.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVCycles);

            menuOnList.Items[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Cut);      // 剪切
            menuOnList.Items[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Copy);      // 复制
            menuOnList.Items[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Paste);     // 粘贴
            menuOnList.Items[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Menu_Delete);    // 删除行
            menuOnList.Items[4].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVMenuClearAll); // 清除
            menuOnList.Items[5].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVMenuAutoFill); // 自动填充

            label_InitialDirection.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVInitialDirection);// 初始方向
            label_VoltUpper.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVVoltUpper);    // 电压上限
            label_VoltLower.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVVoltLower);    // 电压下限
            btnOK.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtnOk);  // 确定
            btnCancel.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_Curr_Cancle);  // 取消

            // Builds the 256 list rows from m_stCV; this runs in both modes, so a read-only dialog
            // still shows the table.
            ShowListCVScanning();
            // Read-only mode disables the voltage and direction inputs and never sets up the cell
            // editors; listView_Click and listView_KeyDown also return early when m_bReadOnly is
            // set, so the table cannot change.
            if (m_bReadOnly)
            {
                itextVoltUpper.Enabled = false;
                itextVoltLower.Enabled = false;
                cbx_Direction.Enabled = false;
            }
            else
            {
                // The speed editor accepts digits and a decimal point and commits in
                // scaningSpeedCtrl_Leave; as a child of the list it can be positioned from subitem
                // bounds, and it stays hidden until a cell is clicked.
                txtSpeed.Text = "";
                txtSpeed.KeyPress += itxtNewDigitalControl_KeyPress;
                txtSpeed.Leave += scaningSpeedCtrl_Leave;
                txtSpeed.Multiline = false;
                txtSpeed.BackColor = Color.FromArgb(144, 238, 144);
                txtSpeed.MaxLength = 12;
                txtSpeed.BorderStyle = BorderStyle.None;
                txtSpeed.BringToFront();
                txtSpeed.TextAlign = HorizontalAlignment.Center;
                txtSpeed.Location = new Point(0, 0);
                txtSpeed.Size = new Size(10, 10);
                listView.Controls.Add(txtSpeed);
                txtSpeed.Visible = false;

                // The cycles editor accepts digits only; eight characters keep any typed value
                // below the uint limit, so Convert.ToUInt32 in CyclesCtrl_Leave can hold it.
                txtCycles.Text = "";
                txtCycles.KeyPress += itxtIntegerControl_KeyPress;
                txtCycles.Leave += CyclesCtrl_Leave;
                txtCycles.Multiline = false;
                txtCycles.BackColor = Color.FromArgb(144, 238, 144);
                txtCycles.MaxLength = 8;
                txtCycles.BorderStyle = BorderStyle.None;
                txtCycles.BringToFront();
                txtCycles.TextAlign = HorizontalAlignment.Center;
                txtCycles.Location = new Point(0, 0);
                txtCycles.Size = new Size(10, 10);
                listView.Controls.Add(txtCycles);
                txtCycles.Visible = false;
            }
        }

        /// <summary>
        /// Saves a 100 by 100 bitmap, filled with the same background colour DrawBkWebLine uses, to
        /// CV_BK.bmp in the current directory; DrawWave shows this image when there are no preview
        /// points.
        /// </summary>
        private void SetBkImage()
        {
            Bitmap Bmp = new Bitmap(100, 100);
            Graphics g = Graphics.FromImage(Bmp);
            g.Clear(Color.FromArgb(240, 240, 240));
            Bmp.Save("CV_BK.bmp");
            g.Dispose();
            Bmp.Dispose();
        }

        /// <summary>
        /// Gate for both OK and every preview redraw. It requires a positive upper limit, at least
        /// one row, a lower limit below m_fMaxVolt and below the upper limit, and for each counted
        /// row a speed in [0.001, 5000) and a nonzero cycle count; rows past uScanSpeedCnt are
        /// ignored. For example upper 4.2, lower 2.5, max 5 and one row at 100 mV/s with 3 cycles
        /// passes, while a speed of exactly 5000 fails.
        /// </summary>
        private bool IsCVPrmValid()
        {
            if (!(m_stCV.fVoltUpper <= 0f) && m_stCV.uScanSpeedCnt >= 1 && m_stCV.fVoltLower < m_fMaxVolt && m_stCV.fVoltUpper > m_stCV.fVoltLower)
            {
                for (int i = 0; i < m_stCV.uScanSpeedCnt; i++)
                {
                    if (m_stCV.CVScanPrm[i].fScanSpeed < 0.001 || m_stCV.CVScanPrm[i].fScanSpeed >= 5000f)
                    {
                        return false;
                    }

                    if (m_stCV.CVScanPrm[i].uCycles <= 0)
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        private void SetWaveData()
        {
            m_VecWaveMsg.Clear();
            // The span is in volts; multiplying by 1000 gives millivolts, so dividing by a speed
            // in mV/s yields seconds per sweep. With 4.2 and 2.5 V the span is 1700 mV, and at 100
            // mV/s each sweep takes 17 s.
            float Range = (m_stCV.fVoltUpper - m_stCV.fVoltLower);
            Range *= 1000;
            for (int i = 0; i < m_stCV.uScanSpeedCnt; i++)
            {
                if (m_stCV.CVScanPrm[i].fScanSpeed >= 0.001 && m_stCV.CVScanPrm[i].fScanSpeed <= 5000)
                {
                    // The cast truncates, so a sweep shorter than one second gets a time of zero.
                    ulong uTime = (ulong)(Range / m_stCV.CVScanPrm[i].fScanSpeed);
                    // Each cycle adds three points: the start limit at time 0, the other limit
                    // after one sweep, and back after another. At most 16 cycles per row are added
                    // whatever uCycles says, so a row with 100 cycles shows as 16.
                    for (int j = 0; j < m_stCV.CVScanPrm[i].uCycles && j < 16; j++)
                    {
                        // A positive uDirection (the down item) starts each cycle at the upper
                        // limit, otherwise at the lower limit; the zero time step joins each cycle
                        // to the end of the previous one at the same x.
                        if (m_stCV.uDirection > 0)
                        {
                            WaveMsg_T startMsg = new WaveMsg_T(0);
                            startMsg.NumSwgK = m_stCV.fVoltUpper;
                            startMsg.time = 0uL;
                            startMsg.bValid = true;
                            m_VecWaveMsg.Add(startMsg);
                            WaveMsg_T turnMsg = new WaveMsg_T(0);
                            turnMsg.NumSwgK = m_stCV.fVoltLower;
                            turnMsg.time = uTime;
                            turnMsg.bValid = true;
                            m_VecWaveMsg.Add(turnMsg);
                            WaveMsg_T backMsg = new WaveMsg_T(0);
                            backMsg.NumSwgK = m_stCV.fVoltUpper;
                            backMsg.time = uTime;
                            backMsg.bValid = true;
                            m_VecWaveMsg.Add(backMsg);
                        }
                        else
                        {
                            WaveMsg_T startMsg = new WaveMsg_T(0);
                            startMsg.NumSwgK = m_stCV.fVoltLower;
                            startMsg.time = 0uL;
                            startMsg.bValid = true;
                            m_VecWaveMsg.Add(startMsg);
                            WaveMsg_T turnMsg = new WaveMsg_T(0);
                            turnMsg.NumSwgK = m_stCV.fVoltUpper;
                            turnMsg.time = uTime;
                            turnMsg.bValid = true;
                            m_VecWaveMsg.Add(turnMsg);
                            WaveMsg_T backMsg = new WaveMsg_T(0);
                            backMsg.NumSwgK = m_stCV.fVoltLower;
                            backMsg.time = uTime;
                            backMsg.bValid = true;
                            m_VecWaveMsg.Add(backMsg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears wavebmp and draws the dashed grid with its labels inside rc, keeping a 30 pixel
        /// strip at the bottom for time labels; it also resets the pen state for DrawPulse, setting
        /// m_BasePoint to the left edge and the lowest grid line. Vertical lines step by width /
        /// nHLineNum pixels and are labelled with multiples of m_nHNumInc; horizontal lines step
        /// upward by height / nVLineNum pixels and are labelled from dwYMinusMaxRange in steps of
        /// m_nVNumInc.
        /// </summary>
        private void DrawBkWebLine(Rectangle rc, int nHLineNum, int nVLineNum, ulong nHNumInc, double nVNumInc, double dwY0MaxRange, double dwYMinusMaxRange)
        {
            int width = rc.Width - 30;
            int height = rc.Height - 30;
            m_bFirstDraw = true;
            m_BasePoint.X = rc.Left;
            m_BasePoint.Y = rc.Bottom - 30;
            m_LastPoint.X = rc.Right;
            m_LastPoint.Y = rc.Top;
            // With more than 8 vertical lines only every second line gets a label, or every fourth
            // above 32, so the time labels do not run into each other.
            int nHLineLabelInt = 2;
            if (nHLineNum > 32)
            {
                nHLineLabelInt = 4;
            }

            string tmpString = "";
            ulong uTimeLabel = 0uL;
            double dVoltLabel = dwYMinusMaxRange;
            int labelsize = 0;
            Font fnt = new Font("Verdana", 8f);
            SolidBrush fntBrh = new SolidBrush(Color.FromArgb(80, 80, 80));
            Pen pen = new Pen(Color.FromArgb(198, 198, 198), 1f);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            pen.DashPattern = new float[2] { 5f, 5f };
            Graphics g = Graphics.FromImage(wavebmp);
            g.Clear(Color.FromArgb(240, 240, 240));
            // No time scale: draws a centred cross and writes the lowest value at its foot and
            // left end, which is what the empty preview shows with -100.
            if (nHLineNum == 0)
            {
                g.DrawLine(pen, (rc.Right - rc.Left) / 2 + rc.Left, rc.Top, (rc.Right - rc.Left) / 2 + rc.Left,
                    rc.Bottom - 30);
                tmpString = string.Format("{0}", dVoltLabel);
                g.DrawString(tmpString, fnt, fntBrh, (rc.Right - rc.Left) / 2 + rc.Left - 2,
                    rc.Bottom - 30);
                g.DrawLine(pen, rc.Left, (rc.Bottom - rc.Top) / 2 + rc.Top, rc.Right, (rc.Bottom - rc.Top) / 2 + rc.Top);
                g.DrawString(tmpString, fnt, fntBrh, rc.Left - 7, (rc.Bottom - rc.Top) / 2 + rc.Top - 4);
                g.Dispose();
                pen.Dispose();
                fntBrh.Dispose();
                fnt.Dispose();
                return;
            }

            // Integer division spreads the lines evenly; with 721 pixels and 6 lines the gap is
            // 120, so lines fall at 15, 135, ... 735 and are labelled 0, 17, ... 102 when
            // m_nHNumInc is 17.
            int nHLineDis = width / nHLineNum;
            int x = rc.Left;
            int nLine = 0;
            while (x <= rc.Right)
            {
                g.DrawLine(pen, x, rc.Top, x, rc.Bottom - 30);
                // Nonzero labels are shifted left by three pixels per digit to sit roughly centred
                // on their line; nLine counts lines while uTimeLabel holds the time value written.
                if (uTimeLabel != 0)
                {
                    labelsize = getNumSize(uTimeLabel);
                    if (nHLineNum > 8 && nLine % nHLineLabelInt != 0)
                    {
                        tmpString = "";
                    }
                    else
                    {
                        tmpString = string.Format("{0}", uTimeLabel);
                    }

                    g.DrawString(tmpString, fnt, fntBrh, x - 3 * labelsize, rc.Bottom - 30);
                }
                else
                {
                    tmpString = string.Format("{0}", uTimeLabel);
                    g.DrawString(tmpString, fnt, fntBrh, x - 1, rc.Bottom - 30);
                }

                uTimeLabel += m_nHNumInc;
                x += nHLineDis;
                nLine++;
            }

            // Example: height 250 and 11 lines gives 22 pixels, so with a 0.5 step starting at
            // -0.5 the labels run -0.5, 0, 0.5 ... upward from y = 260 when rc starts at 10 with
            // height 280.
            int nVLineDis = height / nVLineNum;
            int y = rc.Bottom - 30;
            bool bFirstVLine = false;
            while (y >= rc.Top)
            {
                // The first line drawn is the lowest one, and DrawPulse measures voltages from it.
                if (!bFirstVLine)
                {
                    m_BasePoint.Y = y;
                    bFirstVLine = true;
                }

                g.DrawLine(pen, rc.Left, y, rc.Right, y);
                // Label width in characters: integer digits plus one, one more for a minus sign
                // and one more for a decimal point except on the bottom line; each character moves
                // the text four pixels further left of the plot edge.
                labelsize = getNumSize((ulong)Math.Abs(dVoltLabel)) + 1;
                if (dVoltLabel < 0.0)
                {
                    labelsize++;
                }

                tmpString = string.Format("{0}", dVoltLabel);
                if (y != rc.Bottom - 30 && tmpString.IndexOf('.') >= 0)
                {
                    labelsize++;
                }

                g.DrawString(tmpString, fnt, fntBrh, rc.Left - 5 - 4 * labelsize, y - 4);
                dVoltLabel += m_nVNumInc;
                y -= nVLineDis;
            }
            g.Dispose();
            pen.Dispose();
            fntBrh.Dispose();
            fnt.Dispose();
        }

        /// <summary>
        /// Counts decimal digits by repeated division by 10, returning 1 for zero; 102 gives 3.
        /// </summary>
        private int getNumSize(ulong nNum)
        {
            int nSize = 0;
            for (; nNum != 0; nNum /= 10uL)
            {
                nSize++;
            }

            if (nSize == 0)
            {
                return 1;
            }

            return nSize;
        }

        /// <summary>
        /// Maps one preview point to pixels and draws a red segment from the previous point to it.
        /// Y is the lowest grid line minus (value - dYMins) scaled by the pixel height the grid
        /// covers over the voltage span range; X is the left edge plus uTotalCurrTime /
        /// m_nTotalTime of the plot width. It returns without drawing when the point is invalid or
        /// the grid has no lines, no time step or no span.
        /// </summary>
        private void DrawPulse(WaveMsg_T waveMsg, ulong uTotalCurrTime, Rectangle rc, double range, double dYMins)
        {
            if (!waveMsg.bValid)
            {
                return;
            }
            if (m_nVLineNum == 0 || m_nHLineNum == 0)
            {
                return;
            }

            if (m_nHNumInc == 0)
            {
                return;
            }

            if (range == 0.0)
            {
                return;
            }

            Pen Red = new Pen(Color.Red, 1f);
            Graphics g = Graphics.FromImage(wavebmp);
            int counts = 1;
            double dVolt = waveMsg.NumSwgK;
            int width = rc.Right - rc.Left - 30;
            int height = rc.Bottom - rc.Top - 30;
            int X = m_LastPoint.X;
            int Y = 0;
            if (dVolt > 0.0)
            {
                // Both branches compute the same offset, value minus dYMins; height / m_nVLineNum
                // * m_nVLineNum rounds down to the pixels the grid lines span. With height 250, 11
                // lines, range 5.5 and dYMins -0.5, a value of 4.2 gives 4.7 * 242 / 5.5 = 206.8,
                // and 260 - 206.8 truncates to Y = 53.
                Y = (int)(m_BasePoint.Y - (0.0 - dYMins + dVolt) * (height / m_nVLineNum * m_nVLineNum) /
                    ((double)counts * range));
            }
            else
            {
                Y = (int)(m_BasePoint.Y - (dVolt - dYMins) * (height / m_nVLineNum * m_nVLineNum) / ((double)counts * range));
            }

            // With a total of 102 s and width 721, a point at 17 s lands at 15 + 120.2, truncated
            // to 135, on the second vertical line.
            if (m_nTotalTime > 0)
            {
                double timeRatio = (double)uTotalCurrTime / (double)m_nTotalTime;
                X = (int)(m_BasePoint.X + timeRatio * (uint)width);
            }

            // The first point only seeds m_LastPoint and is forced to the left edge, so every
            // trace starts at time zero.
            if (m_bFirstDraw)
            {
                m_bFirstDraw = false;
                X = m_BasePoint.X;
                m_LastPoint.X = X;
                m_LastPoint.Y = Y;
            }
            else
            {
                g.DrawLine(Red, m_LastPoint.X, m_LastPoint.Y, X, Y);
                m_LastPoint.X = X;
                m_LastPoint.Y = Y;
            }
            g.Dispose();
            Red.Dispose();
        }

        /// <summary>
        /// Derives the grid from the current points, draws it, plots every point in order and saves
        /// the bitmap to CV_Wave.bmp; with no points it draws a fixed empty grid for -100 to 100
        /// instead. It fills the shared axis fields that DrawBkWebLine and DrawPulse read, so those
        /// two only work after it has set them.
        /// </summary>
        private void DrawWaveBmp()
        {
            m_nTotalTime = 0uL;
            m_nMinTime = 0uL;
            int counts = m_VecWaveMsg.Count;
            // Sums the time steps and finds the shortest nonzero one; two one-cycle rows at 100
            // and 50 mV/s over 1700 mV give steps 0, 17, 17, 0, 34, 34, so the total is 102 and
            // the shortest 17.
            for (int i = 0; i < counts; i++)
            {
                if (m_VecWaveMsg[i].bValid)
                {
                    m_nTotalTime += m_VecWaveMsg[i].time;
                    if (m_VecWaveMsg[i].time > 0 && (m_nMinTime == 0 || m_VecWaveMsg[i].time < m_nMinTime))
                    {
                        m_nMinTime = m_VecWaveMsg[i].time;
                    }
                }
            }

            double UpperLimit = 0.0;
            double DownLimit = 0.0;
            if (counts > 0)
            {
                m_nTotalTime *= (ulong)m_nRate;
                if (m_nRate > 0 && m_nMinTime > 0)
                {
                    m_nBaseTime = m_nMinTime;
                    if (m_nTotalTime / m_nBaseTime > 64)
                    {
                        m_nHLineNum = 64u;
                    }
                    else
                    {
                        m_nHLineNum = (uint)(m_nTotalTime / m_nBaseTime);
                    }

                    m_nHNumInc = m_nTotalTime / (ulong)m_nHLineNum;
                    if (m_nTotalTime % (ulong)m_nHLineNum != 0)
                    {
                        m_nHLineNum++;
                    }

                    // The voltage axis always includes zero: its lower end is the lower limit only
                    // when that is negative, otherwise 0.
                    UpperLimit = m_stCV.fVoltUpper;
                    if (m_stCV.fVoltLower < 0f)
                    {
                        DownLimit = m_stCV.fVoltLower;
                    }
                    // Searches for the smallest step div in the sequence 1, 5, 10, 50, 100, ...
                    // that covers the span; for j below 0 the cast to long yields 0, so those
                    // rounds only match a span of zero or less. A 4.2 V span stops at div 5,
                    // giving a 0.5 V step and (int)8.4 = 8 lines, raised to 9 for the fraction.
                    for (int j = -4; ; j++)
                    {
                        double div = 0.0;
                        if (j % 2 != 0)
                        {
                            div = (long)(5.0 * Math.Pow(10.0, (j - 1) / 2));
                        }
                        else
                        {
                            div = (long)Math.Pow(10.0, j / 2);
                        }

                        int nDivSteps = 10;
                        if (UpperLimit - DownLimit <= div)
                        {
                            m_nVNumInc = div / (double)nDivSteps;
                            m_nVLineNum = (int)((UpperLimit - DownLimit) / m_nVNumInc);
                            // Switches to a step of div / 25 when the count is above ten and the
                            // step is at least 50.
                            if (m_nVLineNum > nDivSteps && m_nVNumInc / (double)nDivSteps >= 5.0)
                            {
                                m_nVNumInc = div / 25.0;
                                m_nVLineNum = (int)((UpperLimit - DownLimit) / m_nVNumInc);
                            }

                            if ((UpperLimit - DownLimit) / m_nVNumInc > (int)((UpperLimit - DownLimit) / m_nVNumInc))
                            {
                                m_nVLineNum++;
                            }
                            break;
                        }
                    }

                    // The count is raised once here and once more below; in the example 9 becomes
                    // 10 here.
                    if (m_nVLineNum != 0)
                    {
                        m_nVLineNum++;
                    }

                    // Rebuilds both ends on whole steps, with at least one step below zero: ndown
                    // = 0 / 0.5 + 1 = 1 and nup = 10 - 1 = 9, so the axis runs from -0.5 to 4.5 V.
                    int ndown = (int)(Math.Abs(DownLimit) / m_nVNumInc) + 1;
                    int nup = m_nVLineNum - ndown;
                    DownLimit = -(ndown * m_nVNumInc);
                    UpperLimit = nup * m_nVNumInc;
                }
                else
                {
                    // m_nRate of zero or less, or no time step of at least one second, leaves no
                    // time scale; DrawBkWebLine then draws the
                    // centred cross and DrawPulse returns because there are no vertical lines.
                    m_nVNumInc = 0.0;
                    m_nVLineNum = 1;
                    m_nHLineNum = 0u;
                    m_nHNumInc = 1uL;
                }

                // Second raise: the example ends with 11 horizontal lines, and DrawPulse receives
                // a span of 0.5 * 11 = 5.5 V starting at -0.5.
                if (m_nVLineNum != 0)
                {
                    m_nVLineNum++;
                }

                // Fewer than 36 points, that is fewer than 12 cycles in all, use a 751 pixel wide
                // plot and more use 1440; the picture box sizes itself to the image and its panel
                // scrolls.
                Rectangle rc = default(Rectangle);
                rc = new Rectangle(15, 10, 1440, 280);
                if (counts < 36)
                {
                    rc = new Rectangle(15, 10, 751, 280);
                }
                wavebmp.Dispose();
                wavebmp = new Bitmap(rc.Width, rc.Height);
                DrawBkWebLine(rc, (int)m_nHLineNum, m_nVLineNum, m_nHNumInc, m_nVNumInc, UpperLimit, DownLimit);
                m_bFirstDraw = true;
                ulong time = 0uL;
                // A running total of time steps gives each point's position; each valid point is
                // plotted m_nRate times.
                for (int k = 0; k < counts; k++)
                {
                    for (int l = 0; l < m_nRate; l++)
                    {
                        if (m_VecWaveMsg[k].bValid)
                        {
                            time += m_VecWaveMsg[k].time;
                            DrawPulse(m_VecWaveMsg[k], time, rc, m_nVNumInc * m_nVLineNum, DownLimit);
                        }
                    }
                }
                // Saved to the current directory; DrawWave reads the picture back from this file.
                wavebmp.Save("CV_Wave.bmp");
            }
            else
            {
                m_nVNumInc = 0.0;
                m_nVLineNum = 1;
                m_nHLineNum = 0u;
                m_nHNumInc = 1uL;
                UpperLimit = 100.0;
                DownLimit = -100.0;
                Rectangle rc2 = new Rectangle(15, 10, 720, 280);
                wavebmp = new Bitmap(rc2.Width, rc2.Height);
                DrawBkWebLine(rc2, (int)m_nHLineNum, m_nVLineNum, m_nHNumInc, m_nVNumInc, UpperLimit, DownLimit);
                wavebmp.Save("CV_Wave.bmp");
            }
        }

        /// <summary>
        /// Shows the preview: with points it renders and loads CV_Wave.bmp, otherwise it loads
        /// CV_BK.bmp written at Load. It depends on SetWaveData having filled m_VecWaveMsg, so
        /// every caller runs the two in that order.
        /// </summary>
        private void DrawWave()
        {
            Image oldImage = pictureBox_Wave.Image;
            if (m_VecWaveMsg.Count > 0)
            {
                DrawWaveBmp();
                FileStream picStream = new FileStream("CV_Wave.bmp", FileMode.Open, FileAccess.Read);
                Image loaded = Image.FromStream(picStream);
                pictureBox_Wave.Image = new Bitmap(loaded);
                loaded.Dispose();
                picStream.Close();
                picStream.Dispose();
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
                return;
            }
            FileStream picStream1 = new FileStream("CV_BK.bmp", FileMode.Open, FileAccess.Read);
            Image loaded1 = Image.FromStream(picStream1);
            pictureBox_Wave.Image = new Bitmap(loaded1);
            loaded1.Dispose();
            picStream1.Close();
            picStream1.Dispose();
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
        }

        /// <summary>
        /// Stores the selected direction again before validating, then closes with OK only when
        /// IsCVPrmValid passes; otherwise the dialog stays open with an error message.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int sel = cbx_Direction.SelectedIndex;
            // -1 means nothing is selected; it is stored as 0, the up item.
            if (sel < 0)
            {
                sel = 0;
            }
            m_stCV.uDirection = (uint)sel;

            if (IsCVPrmValid())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CVParamError));  // 循环伏安参数有误 电压，速度，循环次数有误!
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Redraws the preview each time the form gains focus, which is how the first preview
        /// appears after Load; an invalid set leaves the picture box unchanged.
        /// </summary>
        private void KBCVConfWindow_Activated(object sender, EventArgs e)
        {
            if (IsCVPrmValid())
            {
                SetWaveData();
                DrawWave();
            }
        }

        /// <summary>
        /// Commits the upper limit when the box loses focus. Text that fails Misc.IsMinusNumber is
        /// ignored and the old value kept, and accepted text is converted in the same unit shown at
        /// Load. A value above m_fMaxVolt is refused with a message, leaving m_stCV unchanged while
        /// the box keeps the refused text; the preview is redrawn only if the whole set is valid.
        /// </summary>
        private void itextVoltUpper_Leave(object sender, EventArgs e)
        {
            string strTemp = itextVoltUpper.Text.Trim();
            if (!Misc.IsMinusNumber(strTemp))
            {
                return;
            }

            float res = 0f;
            if (mParamUnit.VolUnit > 0)
            {
                res = (float)Misc.ChangeToValue(strTemp, (EnumUnitType)(uint)(mParamUnit.VolUnit));
            }
            else
            {
                res = (float)Misc.ChangeToValue(strTemp, EnumUnitType.eUnit_Volt);
            }

            if (res > m_fMaxVolt)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuidTest_VoltOverRang));    // 输入的电压值超过最大电压 不应该大于range
                return;
            }
            m_stCV.fVoltUpper = res;
            if (IsCVPrmValid())
            {
                SetWaveData();
                DrawWave();
            }
        }

        /// <summary>
        /// Same commit path as the upper limit but without the m_fMaxVolt check; IsCVPrmValid then
        /// requires the lower limit to be below both m_fMaxVolt and the upper limit before the
        /// preview changes. The designer gives this box the key filter that also allows a minus
        /// sign.
        /// </summary>
        private void itextVoltLower_Leave(object sender, EventArgs e)
        {
            string strTemp = itextVoltLower.Text.Trim();
            if (!Misc.IsMinusNumber(strTemp))
            {
                return;
            }

            float res = 0f;
            if (mParamUnit.VolUnit > 0)
            {
                res = (float)Misc.ChangeToValue(strTemp, (EnumUnitType)(uint)(mParamUnit.VolUnit));
            }
            else
            {
                res = (float)Misc.ChangeToValue(strTemp, EnumUnitType.eUnit_Volt);
            }

            m_stCV.fVoltLower = res;
            if (IsCVPrmValid())
            {
                SetWaveData();
                DrawWave();
            }
        }

        /// <summary>
        /// Key filters drop a typed character unless it is in the allowed set, backspace, or one of
        /// the control characters for Ctrl+A, Ctrl+C, Ctrl+V and Ctrl+X, so editing shortcuts still
        /// work. This one allows digits only, for cycle counts.
        /// </summary>
        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b' && e.KeyChar != '\u0001' && e.KeyChar != '\u0003' && e.KeyChar != '\u0016' && e.KeyChar != '\u0018' && "1234567890".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Allows digits, minus and decimal point; the designer attaches it to the lower voltage
        /// box.
        /// </summary>
        private void itxtDigitalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b' && e.KeyChar != '\u0001' && e.KeyChar != '\u0003' && e.KeyChar != '\u0016' && e.KeyChar != '\u0018' && "-1234567890.".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Allows digits and a decimal point but no minus sign; used for the upper voltage box and
        /// the speed editor.
        /// </summary>
        private void itxtNewDigitalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b' && e.KeyChar != '\u0001' && e.KeyChar != '\u0003' && e.KeyChar != '\u0016' && e.KeyChar != '\u0018' && "1234567890.".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rebuilds the points only when the row count differs from the point count, then redraws.
        /// </summary>
        private void numPreviewCount_ValueChanged(object sender, EventArgs e)
        {
            if (m_stCV.uScanSpeedCnt != (uint)m_VecWaveMsg.Count)
            {
                SetWaveData();
            }
            DrawWave();
        }

        /// <summary>
        /// Replaces the whole table with an arithmetic series of speeds, each row getting uCyc
        /// cycles. All 256 slots are zeroed first, then row i gets fInitialSpeed + i * fStepSize
        /// until uSpeedCnt rows exist or a speed falls outside [0.001, 5000). For example 10, step
        /// 20, count 5 gives 10, 30, 50, 70, 90, while 50, step -20, count 5 stops after 50, 30, 10
        /// and sets uSpeedCnt to 3.
        /// </summary>
        public void AutoCreateScaningSpeed()
        {
            // A zero step or an empty count leaves the table untouched; a negative step is
            // allowed.
            if (fInitialSpeed > 0f && fStepSize != 0f && uCyc > 0 && uSpeedCnt > 0)
            {
                float speed = 0f;
                m_stCV.uScanSpeedCnt = 0u;
                for (int j = 0; j < 256; j++)
                {
                    m_stCV.CVScanPrm[j].fScanSpeed = 0f;
                    m_stCV.CVScanPrm[j].uCycles = 0u;
                }

                for (int i = 0; i < uSpeedCnt; i++)
                {
                    speed = fInitialSpeed + i * fStepSize;
                    if (speed >= 5000 || speed < 0.001)
                    {
                        uSpeedCnt = m_stCV.uScanSpeedCnt;
                        break;
                    }

                    m_stCV.CVScanPrm[i].fScanSpeed = speed;
                    m_stCV.CVScanPrm[i].uCycles = uCyc;
                    m_stCV.uScanSpeedCnt++;
                }
                ShowListCVScanning();
                if (IsCVPrmValid())
                {
                    SetWaveData();
                    DrawWave();
                }
            }
        }

        /// <summary>
        /// Always rebuilds 256 numbered rows, one per parameter slot, then fills the first
        /// uScanSpeedCnt with speeds at three decimals (12.5 shows as 12.500) and cycle counts;
        /// later rows stay blank even if their slots hold values. BeginUpdate and EndUpdate keep
        /// the list from repainting for each row.
        /// </summary>
        private bool ShowListCVScanning()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            for (int j = 0; j < 256; j++)
            {
                ListViewItem currItem = listView.Items.Add((j + 1).ToString());
                string SetColumnContent = "";
                currItem.SubItems.Add(SetColumnContent);
                currItem.SubItems.Add(SetColumnContent);
            }
            string precision = "0.000";
            // Doubled braces escape, so this yields the format string {0:0.000}.
            string FilterStr = string.Format("{{0:{0}}}", precision);
            if (m_stCV.uScanSpeedCnt > 0)
            {
                for (int i = 0; i < m_stCV.uScanSpeedCnt; i++)
                {
                    string SetColumnContent = "";
                    SetColumnContent = string.Format(FilterStr, m_stCV.CVScanPrm[i].fScanSpeed);
                    listView.Items[i].SubItems[1].Text = SetColumnContent;
                    SetColumnContent = m_stCV.CVScanPrm[i].uCycles.ToString();
                    listView.Items[i].SubItems[2].Text = SetColumnContent;
                }
            }
            listView.EndUpdate();
            return true;
        }

        /// <summary>
        /// Hides whichever cell editor is visible; listView_Click shows at most one at a time.
        /// </summary>
        private bool hideDynamicCtrls()
        {
            if (txtSpeed.Visible)
            {
                txtSpeed.Visible = false;
                m_btCtrlBindRow = -1;
            }
            else if (txtCycles.Visible)
            {
                txtCycles.Visible = false;
                m_btCtrlBindRow = -1;
            }

            return true;
        }

        /// <summary>
        /// Turns the click captured in listView_MouseDown into a row and column, then either opens
        /// the context menu (right button) or updates the selection and opens the cell editor (left
        /// button).
        /// </summary>
        private void listView_Click(object sender, EventArgs e)
        {
            hideDynamicCtrls();

            // The value from GetScrollPos is added to the mouse X before both the hit test and the
            // column search.
            int xScrollPos = mainWindow.GetScrollPos(listView.Handle, (int)ScrollBarType.SbHorz);
            int yScrollPos = mainWindow.GetScrollPos(listView.Handle, (int)ScrollBarType.SbVert);
            int X = m_PointMouse.X + xScrollPos;
            int Y = m_PointMouse.Y;
            Point point = new Point(X, Y);
            ListViewItem itemSelect = listView.HitTest(point).Item;
            int RowIndex = -1;
            if (itemSelect != null)
            {
                RowIndex = listView.Items.IndexOf(itemSelect);
            }
            else
            {
                // A click off every item is ignored once rows exist; with an empty table only a
                // click within a small band at the top is taken further.
                if (m_stCV.uScanSpeedCnt > 0)
                {
                    return;
                }

                ListView lv = (ListView)sender;
                int headHeight = lv.Columns[0].ImageList.ImageSize.Height;
                headHeight += lv.Margin.Top;
                headHeight *= 2;
                if (Y > headHeight)
                {
                    return;
                }

                m_currRow = 0;
            }

            int CurX = 0;
            int i = 0;
            // Finds the column by adding widths until they pass X; with widths 45, 128 and 100, X
            // = 60 lands in column 1 (speed) and anything past 273 returns.
            for (; i < listView.Columns.Count; i++)
            {
                CurX += listView.Columns[i].Width;
                if (CurX > X)
                {
                    break;
                }
            }

            if (i >= listView.Columns.Count)
            {
                return;
            }

            m_currClm = i;
            // Rows below the count are existing rows and the row equal to the count is the first
            // blank one, where editing appends; with 3 rows, row 3 can be edited and row 5 cannot.
            if (RowIndex < m_stCV.uScanSpeedCnt && RowIndex >= 0)
            {
                m_currRow = RowIndex;
            }
            else if (RowIndex == m_stCV.uScanSpeedCnt)
            {
                m_currRow = RowIndex;
            }
            else
            {
                m_currRow = -1;
            }

            if (m_bReadOnly)
            {
                return;
            }

            // Right button: cut, copy and delete show only for a row below the count, paste only
            // when the clipboard has rows, clear only when rows exist, and auto-fill always.
            if (m_MouseButton == MouseButtons.Right)
            {
                menuOnList.Items[0].Visible = false;
                menuOnList.Items[1].Visible = false;
                menuOnList.Items[2].Visible = false;
                menuOnList.Items[3].Visible = false;
                menuOnList.Items[4].Visible = false;
                if (m_currRow < m_stCV.uScanSpeedCnt)
                {
                    menuOnList.Items[0].Visible = true;
                    menuOnList.Items[1].Visible = true;
                    menuOnList.Items[3].Visible = true;
                    if (mCopySPrm.Count > 0)
                    {
                        menuOnList.Items[2].Visible = true;
                    }
                    else
                    {
                        menuOnList.Items[2].Visible = false;
                    }
                }

                if (m_stCV.uScanSpeedCnt > 0)
                {
                    menuOnList.Items[4].Visible = true;
                }
                menuOnList.Items[5].Visible = true;
                menuOnList.Show(listView, point.X, point.Y);
                // Adds the clicked row to the selection unless it is already in it, so
                // right-clicking inside a multi-row selection keeps that selection for cut, copy
                // or delete.
                if (m_currRow >= 0 && m_currRow < listView.Items.Count)
                {
                    bRightCopyCtrlRows(m_currRow);
                }
            }
            else
            {
                // Left button without Shift makes this row the anchor and toggles it, replacing
                // the selection unless Ctrl is held; with Shift the selection becomes every row
                // from the anchor to this one, but only when the anchor is above it.
                if (!m_bShift)
                {
                    nShiftFirstRow = m_currRow;
                    bCopyCtrlRows(m_currRow);
                }
                else
                {
                    if (nShiftFirstRow >= 0 && nShiftFirstRow < m_currRow)
                    {
                        m_vcRowCtrl.Clear();
                        for (int j = nShiftFirstRow; j <= m_currRow; j++)
                        {
                            bCopyCtrlRows(j);
                        }
                    }

                    nShiftFirstRow = -1;
                }

                // Column 0 holds the row number and is never edited.
                if (m_currClm > 0 && m_currRow >= 0)
                {
                    ListViewItem.ListViewSubItem subItem = listView.Items[m_currRow].SubItems[m_currClm];
                    if (m_currClm == 1)
                    {
                        editSpeedParamValueItem(subItem, Color.FromArgb(144, 238, 144));
                    }
                    else if (m_currClm == 2)
                    {
                        editCyclesParamValueItem(subItem, Color.FromArgb(144, 238, 144));
                    }
                }
            }
        }

        /// <summary>
        /// Places txtSpeed just inside the cell bounds, copies the cell text and focuses it; the
        /// Tag keeps the subitem, while the commit in scaningSpeedCtrl_Leave uses m_currRow and
        /// m_currClm.
        /// </summary>
        private void editSpeedParamValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            if (subItem != null)
            {
                Rectangle ClientArea = subItem.Bounds;
                txtSpeed.Bounds = new Rectangle(ClientArea.Left + 2, ClientArea.Top + 1, ClientArea.Width - 2, ClientArea.Height - 2);
                txtSpeed.BorderStyle = BorderStyle.None;
                txtSpeed.Text = subItem.Text;
                txtSpeed.BackColor = ckColor;
                txtSpeed.Visible = true;
                Misc.BringToFrontOfList(txtSpeed);
                txtSpeed.Tag = subItem;
                txtSpeed.Select();
                txtSpeed.Focus();
            }
        }

        /// <summary>
        /// Same as the speed editor, for the cycles column.
        /// </summary>
        private void editCyclesParamValueItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            if (subItem != null)
            {
                Rectangle ClientArea = subItem.Bounds;
                txtCycles.Bounds = new Rectangle(ClientArea.Left + 2, ClientArea.Top + 1, ClientArea.Width - 2, ClientArea.Height - 2);
                txtCycles.BorderStyle = BorderStyle.None;
                txtCycles.Text = subItem.Text;
                txtCycles.BackColor = ckColor;
                txtCycles.Visible = true;
                Misc.BringToFrontOfList(txtCycles);
                txtCycles.Tag = subItem;
                txtCycles.Select();
                txtCycles.Focus();
            }
        }

        /// <summary>
        /// Click carries no position, so the button and cursor position are stored here for
        /// listView_Click.
        /// </summary>
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            m_MouseButton = e.Button;
            m_PointMouse = listView.PointToClient(Control.MousePosition);
        }

        /// <summary>
        /// Commits the speed editor when it loses focus. Only column 1 and rows up to the count are
        /// accepted; empty or non-numeric text is ignored and a value outside [0.001, 5000) gets a
        /// message, in both cases leaving the stored speed unchanged.
        /// </summary>
        private void scaningSpeedCtrl_Leave(object sender, EventArgs e)
        {
            string listText = "";
            if (m_currRow < 0 || m_currClm != 1)
            {
                return;
            }

            if (m_currRow >= m_stCV.uScanSpeedCnt + 1)
            {
                return;
            }
            
            listText = txtSpeed.Text;
            if (!listText.Equals("") && Misc.IsNumber(listText))
            {
                float res = (float)Misc.ChangeToValue(listText, EnumUnitType.eUnit_Volt);
                if (res >= 0.001 && res < 5000)
                {
                    m_stCV.CVScanPrm[m_currRow].fScanSpeed = res;
                    string precision = "0.000";
                    listText = string.Format(string.Format("{{0:{0}}}", precision), res);
                    listView.Items[m_currRow].SubItems[m_currClm].Text = listText;
                    
                    // Writing the first blank row appends it: with 3 rows, editing row 3 makes the
                    // count 4. Its cycle count is whatever that slot holds, and if that is 0 the
                    // set stays invalid and the preview unchanged until the cycles cell is filled
                    // too.
                    if (m_stCV.uScanSpeedCnt < m_currRow + 1)
                    {
                        m_stCV.uScanSpeedCnt = (uint)(m_currRow + 1);
                    }
                    if (IsCVPrmValid())
                    {
                        SetWaveData();
                        DrawWave();
                    }
                }
                else
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CVSpeedError));
                }
            }
        }

        /// <summary>
        /// Commits the cycles editor for column 2 rows up to the count; zero is refused with a
        /// message. The cell keeps the text as typed, so 007 stays 007 although 7 is stored. A new
        /// row at the count is appended as for speeds, and the preview is redrawn if the set is
        /// valid.
        /// </summary>
        private void CyclesCtrl_Leave(object sender, EventArgs e)
        {
            string listText = "";
            if (m_currRow < 0 || m_currClm != 2)
            {
                return;
            }

            if (m_currRow >= m_stCV.uScanSpeedCnt + 1)
            {
                return;
            }

            listText = txtCycles.Text;

            if (!listText.Equals("") && Misc.IsIntegerNum(listText))
            {
                uint res = Convert.ToUInt32(listText);
                if (res <= 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CVCyclesError));
                }
                else
                {
                    m_stCV.CVScanPrm[m_currRow].uCycles = res;
                    listView.Items[m_currRow].SubItems[m_currClm].Text = listText;
                    if (m_stCV.uScanSpeedCnt < m_currRow + 1)
                    {
                        m_stCV.uScanSpeedCnt = (uint)(m_currRow + 1);
                    }
                }
                if (IsCVPrmValid())
                {
                    SetWaveData();
                    DrawWave();
                }
            }
        }

        private void listView_Leave(object sender, EventArgs e)
        {
            hideDynamicCtrls();
        }

        /// <summary>
        /// Stores the index as uDirection, 0 for the up item and 1 for down, and redraws; -1 means
        /// no selection and is skipped.
        /// </summary>
        private void cbx_Direction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbx_Direction.SelectedIndex == -1)
            {
                return;
            }

            int sel = cbx_Direction.SelectedIndex;
            if (sel < 0)
            {
                sel = 0;
            }

            m_stCV.uDirection = (uint)sel;

            if (IsCVPrmValid())
            {
                SetWaveData();
                DrawWave();
            }
        }

        private void menuItemCut_Click(object sender, EventArgs e)
        {
            CutPrm();
            // Resets the Ctrl flag after the menu command so the next plain click starts a new
            // selection instead of extending this one.
            m_bCtrl = false;
        }

        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            CopyPrm();
            m_bCtrl = false;
        }

        /// <summary>
        /// Inserts the clipboard rows before m_currRow, shifting that row and all later ones down.
        /// It needs a row from 0 to the count and room for the result within 256 slots. With 4
        /// rows, m_currRow 1 and 2 clipboard rows, rows 1 to 3 are saved, the clipboard fills 1 and
        /// 2, the saved rows move to 3 to 5, and the count becomes 6.
        /// </summary>
        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            if (m_currRow >= 0 && m_currRow <= m_stCV.uScanSpeedCnt && m_stCV.uScanSpeedCnt + mCopySPrm.Count <= 256)
            {
                List<st_CVPrm.st_CVScanPrm> tScanPrm = new List<st_CVPrm.st_CVScanPrm>();
                tScanPrm.Clear();
                // The tail is cloned before it is overwritten, since the clipboard rows are
                // written over the same slots.
                for (int k = m_currRow; k < m_stCV.uScanSpeedCnt; k++)
                {
                    tScanPrm.Add(m_stCV.CVScanPrm[k].CopyClone());
                }
                for (int i = 0; i < mCopySPrm.Count; i++)
                {
                    m_stCV.CVScanPrm[m_currRow + i] = mCopySPrm[i];
                }
                for (int j = 0; j < tScanPrm.Count; j++)
                {
                    m_stCV.CVScanPrm[m_currRow + mCopySPrm.Count + j] = tScanPrm[j];
                }
                m_stCV.uScanSpeedCnt += (uint)mCopySPrm.Count;
                ShowListCVScanning();
                if (IsCVPrmValid())
                {
                    SetWaveData();
                    DrawWave();
                }
            }
            m_bCtrl = false;
        }

        /// <summary>
        /// Removes every selected row, walking the sorted selection from last to first so each
        /// removal does not move rows still to be removed: with rows 1 and 3 selected out of 5, row
        /// 3 goes first, then row 1. Each removal shifts later slots down one and lowers the count;
        /// the slot freed at the end keeps its old values but lies past the count. The selection is
        /// emptied afterwards.
        /// </summary>
        private void menuItemDelRow_Click(object sender, EventArgs e)
        {
            int row = -1;
            for (int i = m_vcRowCtrl.Count - 1; i >= 0; i--)
            {
                row = m_vcRowCtrl[i];
                if (row >= 0 && row < m_stCV.uScanSpeedCnt)
                {
                    if (row < m_stCV.uScanSpeedCnt)
                    {
                        for (int j = row; j < m_stCV.uScanSpeedCnt - 1; j++)
                        {
                            m_stCV.CVScanPrm[j] = m_stCV.CVScanPrm[j + 1];
                        }

                        if (m_stCV.uScanSpeedCnt > 0)
                        {
                            m_stCV.uScanSpeedCnt--;
                        }
                    }
                }
            }
            m_vcRowCtrl.Clear();
            ShowListCVScanning();
            if (IsCVPrmValid())
            {
                SetWaveData();
                DrawWave();
            }
            m_bCtrl = false;
        }

        /// <summary>
        /// Asks before wiping a non-empty table, then zeroes the count and all 256 slots. With no
        /// rows the validity check fails, so the picture box keeps its last image.
        /// </summary>
        private void menuItemClean_Click(object sender, EventArgs e)
        {
            if (m_stCV.uScanSpeedCnt > 0)
            {
                DialogResult result = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_ResData), multLangMng.GetLangStr(EnumLangID.Include_Log_WARN),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                if (DialogResult.OK != result)
                {
                    return;
                }
            }
            m_stCV.uScanSpeedCnt = 0u;
            for (int i = 0; i < 256; i++)
            {
                m_stCV.CVScanPrm[i].fScanSpeed = 0f;
                m_stCV.CVScanPrm[i].uCycles = 0u;
            }
            m_bCtrl = false;
            ShowListCVScanning();
            if (IsCVPrmValid())
            {
                SetWaveData();
                DrawWave();
            }
        }

        /// <summary>
        /// Asks before overwriting existing rows, then takes the start speed, step, cycle count and
        /// row count from CVInputAssitWindow and regenerates the table with AutoCreateScaningSpeed;
        /// Cancel in either dialog changes nothing.
        /// </summary>
        private void menuItemQuickInput_Click(object sender, EventArgs e)
        {
            if (m_stCV.uScanSpeedCnt > 0)
            {
                DialogResult result = MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CVAutoTips), multLangMng.GetLangStr(EnumLangID.Include_Log_WARN),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                if (DialogResult.OK != result)
                {
                    return;
                }
            }

            var dlgCV = new CVInputAssitWindow();
            dlgCV.StartPosition = FormStartPosition.CenterParent;
            if (dlgCV.ShowDialog() == DialogResult.OK)
            {
                fInitialSpeed = dlgCV.fInitialSpeed;
                fStepSize = dlgCV.fStepSize;
                uCyc = dlgCV.uCyc;
                uSpeedCnt = dlgCV.uSpeedCnt;
                AutoCreateScaningSpeed();
            }
            m_bCtrl = false;
        }

        /// <summary>
        /// Left-click selection update: clears the selection unless Ctrl or Shift is held, toggles
        /// the row in or out, then sorts ascending. Rows at or past the count are not selectable,
        /// but the clearing has already happened, so a plain click on a blank row empties the
        /// selection.
        /// </summary>
        private bool bCopyCtrlRows(int nCurrRow)
        {
            if (!m_bCtrl && !m_bShift)
            {
                m_vcRowCtrl.Clear();
            }

            if (nCurrRow >= m_stCV.uScanSpeedCnt)
            {
                return false;
            }

            bool bExitsInList = false;
            for (int j = 0; j < m_vcRowCtrl.Count(); j++)
            {
                if (nCurrRow == m_vcRowCtrl[j])
                {
                    bExitsInList = true;
                    m_vcRowCtrl.RemoveAt(j);
                }
            }

            if (!bExitsInList)
            {
                m_vcRowCtrl.Add(nCurrRow);
            }

            int tempIndex = -1;
            // Exchange sort: each pass moves the largest of the first i+1 entries to position i,
            // so [5, 2] becomes [2, 5]; cut, copy and delete rely on this order.
            for (int i = m_vcRowCtrl.Count() - 1; i >= 1; i--)
            {
                for (int m = i - 1; m >= 0; m--)
                {
                    if (m_vcRowCtrl[i] < m_vcRowCtrl[m])
                    {
                        tempIndex = m_vcRowCtrl[m];
                        m_vcRowCtrl[m] = m_vcRowCtrl[i];
                        m_vcRowCtrl[i] = tempIndex;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Right-click variant: a row already selected leaves the selection as it is, and a new row
        /// is added, replacing the selection unless Ctrl or Shift is held. The list is then sorted
        /// as in bCopyCtrlRows.
        /// </summary>
        private bool bRightCopyCtrlRows(int nCurrRow)
        {
            if (nCurrRow >= m_stCV.uScanSpeedCnt)
            {
                return false;
            }

            bool bExitsInList = false;
            for (int j = 0; j < m_vcRowCtrl.Count(); j++)
            {
                if (nCurrRow == m_vcRowCtrl[j])
                {
                    bExitsInList = true;
                }
            }

            if (!bExitsInList)
            {
                if (!m_bCtrl && !m_bShift)
                {
                    m_vcRowCtrl.Clear();
                }
                m_vcRowCtrl.Add(nCurrRow);
            }

            int tempIndex = -1;
            for (int i = m_vcRowCtrl.Count() - 1; i >= 1; i--)
            {
                for (int m = i - 1; m >= 0; m--)
                {
                    if (m_vcRowCtrl[i] < m_vcRowCtrl[m])
                    {
                        tempIndex = m_vcRowCtrl[m];
                        m_vcRowCtrl[m] = m_vcRowCtrl[i];
                        m_vcRowCtrl[i] = tempIndex;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the selected rows to the clipboard in table order, then removes them from last to
        /// first as menuItemDelRow_Click does, and refreshes the list and preview.
        /// </summary>
        private void CutPrm()
        {
            int row = -1;
            mCopySPrm.Clear();
            for (int j = 0; j < m_vcRowCtrl.Count; j++)
            {
                row = m_vcRowCtrl[j];
                if (row >= 0 && row < m_stCV.uScanSpeedCnt)
                {
                    mCopySPrm.Add(m_stCV.CVScanPrm[row].CopyClone());
                }
            }
            for (int i = m_vcRowCtrl.Count - 1; i >= 0; i--)
            {
                row = m_vcRowCtrl[i];
                if (row >= 0 && row < m_stCV.uScanSpeedCnt && row < m_stCV.uScanSpeedCnt)
                {
                    for (int k = row; k < m_stCV.uScanSpeedCnt - 1; k++)
                    {
                        m_stCV.CVScanPrm[k] = m_stCV.CVScanPrm[k + 1];
                    }

                    if (m_stCV.uScanSpeedCnt > 0)
                    {
                        m_stCV.uScanSpeedCnt--;
                    }
                }
            }
            m_vcRowCtrl.Clear();
            ShowListCVScanning();
            if (IsCVPrmValid())
            {
                SetWaveData();
                DrawWave();
            }
        }

        /// <summary>
        /// Replaces the clipboard with clones of the selected rows in ascending order, skipping any
        /// past the count, and clears the selection so the next click starts afresh.
        /// </summary>
        private void CopyPrm()
        {
            int row = -1;
            mCopySPrm.Clear();
            for (int j = 0; j < m_vcRowCtrl.Count; j++)
            {
                row = m_vcRowCtrl[j];
                if (row >= 0 && row < m_stCV.uScanSpeedCnt)
                {
                    mCopySPrm.Add(m_stCV.CVScanPrm[row].CopyClone());
                }
            }
            m_vcRowCtrl.Clear();
        }

        /// <summary>
        /// Latches Ctrl and Shift before the read-only and no-row checks, so modifiers are tracked
        /// even when nothing can be edited; pressing Shift makes the current row the anchor for a
        /// range click.
        /// </summary>
        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                m_bCtrl = true;
            }
            if (e.Shift)
            {
                m_bShift = true;
                if (m_currRow >= 0)
                {
                    nShiftFirstRow = m_currRow;
                }
            }

            if (m_currRow < 0 || m_bReadOnly)
            {
                return;
            }

            if (e.KeyCode == Keys.C)
            {
                if (m_bCtrl)
                {
                    CopyPrm();
                    m_bCtrl = false;
                }
            }
            else if (e.KeyCode == Keys.T)
            {
                if (m_bCtrl)
                {
                    CutPrm();
                    m_bCtrl = false;
                }
            }
            else if (e.KeyCode == Keys.V)
            {
                if (m_bCtrl)
                {
                    menuItemPaste_Click(null, null);
                    m_currRow = -1;
                }
            }
            else if (e.KeyCode == Keys.D)
            {
                if (m_bCtrl)
                {
                    menuItemDelRow_Click(null, null);
                    m_currRow = -1;
                }
            }
            else if (e.KeyCode == Keys.I)
            {
                if (m_bCtrl)
                {
                    menuItemQuickInput_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                menuItemDelRow_Click(null, null);
                m_currRow = -1;
            }
            else if (e.KeyCode == Keys.Q && m_bCtrl)
            {
                menuItemClean_Click(null, null);
                m_currRow = -1;
            }
        }

        /// <summary>
        /// Releases the modifier flags; letting go of Shift also drops the range anchor.
        /// </summary>
        private void listView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                m_bCtrl = false;
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                m_bShift = false;
                nShiftFirstRow = -1;
            }
        }
    }
}
