/*
 * Lets the user edit a three-segment test profile (pulse one, rest, pulse two) held in m_stDCRPrm,
 * and keeps a millisecond and current copy of each segment in m_nData and m_fData for drawing.
 * Load fills the text boxes from the stored seconds/nanoseconds fields. Text and focus events then
 * update the drawing copies and redraw, and only the OK handler writes typed times and fixed
 * currents back into m_stDCRPrm. A pulse current can instead name a custom variable or message
 * sub-pack; in that case a new ParamName is appended to the shared list and its index is stored as
 * the current ID. paintPulse picks the axis steps, drawBkWebLine clears the form, draws the grid
 * and fixes the origin, and DrawPulse chains the three segments from that origin, so these must
 * run in that order.
 */
#region "导入"
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
#endregion

namespace PridaLix
{
    /// <summary>
    /// Shown as a modal dialog; setting DialogResult in the button handlers closes it and reports
    /// the outcome.
    /// </summary>
    public class DCRConfWindow : Form
    {
        #region"变量"
        /// <summary>
        /// When true, Load disables every time and current text box; the OK button and the mode box
        /// stay active.
        /// </summary>
        private bool m_readOnly;
        /// <summary>
        /// Profile being edited: Load reads it, the Leave and double-click handlers set its
        /// variable-link flags and IDs, and btnDRCOK_Click writes times and fixed currents into it.
        /// </summary>
        public st_DCRPrm m_stDCRPrm;
        /// <summary>
        /// Last axis span tried by paintPulse, stepping through 10, 50, 100, 500 and so on until it
        /// covers the total time.
        /// </summary>
        private double m_nBaseTime;
        /// <summary>
        /// Milliseconds per vertical grid column; DrawPulse divides by m_nHNumInc * m_nHLineNum to
        /// map a time to pixels.
        /// </summary>
        private ulong m_nHNumInc;
        /// <summary>
        /// Number of grid columns; zero makes drawBkWebLine draw only a centred cross.
        /// </summary>
        private ulong m_nHLineNum;
        /// <summary>
        /// Current per horizontal grid row, in the same units as m_fData.
        /// </summary>
        private ulong m_nVNumInc;
        /// <summary>
        /// Number of grid rows; DrawPulse scales currents against m_nVNumInc * m_nVLineNum.
        /// </summary>
        private ulong m_nVLineNum;
        private byte btVarDBCMode;
        private ConstomVarS m_AddConstomVarS;
        private MsgSubPackTAddS m_MsgPackAddS;
        /// <summary>
        /// Shared with the caller by reference: every new variable link appends a ParamName, and
        /// its index becomes the stored current ID.
        /// </summary>
        private List<ParamName> m_vcParamNameS;
        /// <summary>
        /// Set by drawBkWebLine so that the first DrawPulse after a new grid starts at the origin
        /// without a connecting vertical line.
        /// </summary>
        private bool m_bFirstDraw;
        private ChlParamUnitVal mParamUnit;
        /// <summary>
        /// Per-segment durations in milliseconds: index 0 is pulse one, 1 the rest, 2 pulse two;
        /// the time TextChanged handlers keep these in step with the boxes.
        /// </summary>
        private ulong[] m_nData = new ulong[3];
        /// <summary>
        /// Per-segment currents matching m_nData by index; the rest entry stays 0, so its segment
        /// is drawn on the zero line.
        /// </summary>
        private double[] m_fData = new double[3];
        /// <summary>
        /// Mode last applied to the labels; SelectedIndexChanged only relabels when the newly
        /// chosen entry differs from it.
        /// </summary>
        private EnumUnitType m_ctrlMode = EnumUnitType.eUnit_Curr;
        /// <summary>
        /// Parallel to the combo box items: entry i is the unit mode for item i, so both lists must
        /// be filled together.
        /// </summary>
        private List<EnumUnitType> listCtrlMode = new List<EnumUnitType>(0);
        /// <summary>
        /// Pixel origin of the chart (left edge, zero-current line), set by drawBkWebLine.
        /// </summary>
        private Point m_BasePoint = new Point(0, 0);
        /// <summary>
        /// End of the last drawn segment; DrawPulse starts the next segment here and then moves it
        /// forward.
        /// </summary>
        private Point m_LastPoint = new Point(0, 0);
        #endregion

        #region"控件"
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gpbPulseOne;
        private System.Windows.Forms.GroupBox gpbRestTime;
        private System.Windows.Forms.GroupBox gpbPulseTwo;
        private System.Windows.Forms.TextBox itxtPulseOneCurr;
        private System.Windows.Forms.TextBox itxtPulseOneTime;
        private System.Windows.Forms.Label txtPulseOneCurrUnit;
        private System.Windows.Forms.Label txtPulseOneCurr;
        private System.Windows.Forms.Label txtPulseOneTimeUnit;
        private System.Windows.Forms.Label txtPulseOneTime;
        private System.Windows.Forms.TextBox itxtRestTime;
        private System.Windows.Forms.Label txtRestTimeUnit;
        private System.Windows.Forms.Label txtRestTime;
        private System.Windows.Forms.TextBox itxtPulseTwoCurr;
        private System.Windows.Forms.Label txtPulseTwoCurrUnit;
        private System.Windows.Forms.TextBox itxtPulseTwoTime;
        private System.Windows.Forms.Label txtPulseTwoCurr;
        private System.Windows.Forms.Label txtPulseTwoTimeUnit;
        private System.Windows.Forms.Label txtPulseTwoTime;
        private System.Windows.Forms.Button btnDRCOK;
        private System.Windows.Forms.Button btnDRCCancel;
        private System.Windows.Forms.GroupBox gpbCurrMode;
        private System.Windows.Forms.Label stxCurrMode;
        private System.Windows.Forms.ComboBox cmBoxCurrMode;
        #endregion

        /// <summary>
        /// Stores references only. Because the parameter list is a List, entries appended by this
        /// dialog show up in the caller's list, but a later reassignment of the ref arguments by
        /// the caller does not reach this form.
        /// </summary>
        public DCRConfWindow(st_DCRPrm dcrParam, MsgSubPackTAddS msgPackAddS, ref ConstomVarS addconstomVarS, ref List<ParamName> vcParamNameS, byte btVarMode, ChlParamUnitVal unitVal, bool readOnly)
        {
            InitializeComponent();
            this.btVarDBCMode = btVarMode;
            this.m_MsgPackAddS = msgPackAddS;
            this.m_vcParamNameS = vcParamNameS;
            this.m_AddConstomVarS = addconstomVarS;
            this.m_stDCRPrm = dcrParam;
            this.mParamUnit = unitVal;
            this.m_readOnly = readOnly;
        }

        #region"按键事件处理函数"
        /// <summary>
        /// Runs once before first display. It seeds the drawing arrays, fills the mode box,
        /// localises captions and shows each stored value. A box is left empty when its time is
        /// zero or its fixed current is within 1e-6 of zero.
        /// </summary>
        private void DCRConfWindow_Load(object sender, EventArgs e)
        {
            string strInfo = "";

            // Whole milliseconds from seconds plus nanoseconds, with sub-millisecond parts
            // truncated; e.g. dwS 1 and dwNS 500000000 give 1000 + 500 = 1500.
            m_nData[0] = m_stDCRPrm.tmDCRPulse1.dwS * 1000 + m_stDCRPrm.tmDCRPulse1.dwNS / 1000000;
            m_fData[0] = m_stDCRPrm.fDCRCurr1;
            // For eUnit_PartCurr0 the stored current is divided by 1000 and for eUnit_PartCurr1
            // multiplied by 1000 before drawing, e.g. 2500 becomes 2.5 under eUnit_PartCurr0;
            // other units are drawn as stored.
            if (mParamUnit.CurUnit == (int)EnumUnitType.eUnit_PartCurr0)
            {
                m_fData[0] = m_stDCRPrm.fDCRCurr1 / 1000.0;
            }
            else if (mParamUnit.CurUnit == (int)EnumUnitType.eUnit_PartCurr1)
            {
                m_fData[0] = m_stDCRPrm.fDCRCurr1 * 1000.0;
            }

            m_nData[1] = m_stDCRPrm.tmRest.dwS * 1000 + m_stDCRPrm.tmRest.dwNS / 1000000;
            // The rest segment always has zero current.
            m_fData[1] = 0.0;

            m_nData[2] = m_stDCRPrm.tmDCRPulse2.dwS * 1000 + m_stDCRPrm.tmDCRPulse2.dwNS / 1000000;
            m_fData[2] = m_stDCRPrm.fDCRCurr2;
            if (mParamUnit.CurUnit == (int)EnumUnitType.eUnit_PartCurr0)
            {
                m_fData[2] = m_stDCRPrm.fDCRCurr2 / 1000.0;
            }
            else if (mParamUnit.CurUnit == (int)EnumUnitType.eUnit_PartCurr1)
            {
                m_fData[2] = m_stDCRPrm.fDCRCurr2 * 1000.0;
            }
            listCtrlMode.Clear();
            // A non-positive unit code falls back to eUnit_Curr, so the single mode entry always
            // exists.
            if (mParamUnit.CurUnit > 0)
            {
                listCtrlMode.Add((EnumUnitType)mParamUnit.CurUnit);
            }
            else
            {
                listCtrlMode.Add(EnumUnitType.eUnit_Curr);
            }
            strInfo = multLangMng.GetLangStr(EnumLangID.Include_Unit_Curr);
            // Only one item is added, matching the one entry in listCtrlMode.
            cmBoxCurrMode.Items.Add(strInfo);
            // Raises SelectedIndexChanged, which relabels the current captions if the channel unit
            // differs from the initial eUnit_Curr.
            cmBoxCurrMode.SelectedIndex = m_stDCRPrm.btCurrMode;

            this.gpbCurrMode.Text = multLangMng.GetLangStr(EnumLangID.Cali_Hist_Mode);
            this.stxCurrMode.Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr);
            this.gpbPulseOne.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "1";
            this.txtPulseOneTime.Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Time);
            // A zero duration leaves the box empty rather than showing 0; assigning Text raises
            // the TextChanged handler, which turns empty text back into 0 in m_nData and redraws.
            if (0 != m_stDCRPrm.tmDCRPulse1.dwS || 0 != m_stDCRPrm.tmDCRPulse1.dwNS)
            {
                ulong ntmpTime = m_stDCRPrm.tmDCRPulse1.dwS * 1000 + m_stDCRPrm.tmDCRPulse1.dwNS / 1000000;
                strInfo = String.Format("{0}", ntmpTime);
            }
            else
            {
                strInfo = "";
            }
            this.itxtPulseOneTime.Text = strInfo;
            this.txtPulseOneCurr.Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr);
            // A linked current is shown by its variable name. An ID above 65536 whose name
            // resolves is re-registered through gGetParamNameIDByReloadID, which replaces it with
            // the index of a new ParamName entry.
            if (m_stDCRPrm.bDCRCurr1Type)
            {
                strInfo = "";
                strInfo = getParamNameByID(m_stDCRPrm.dwDCRCurr1ID);
                if (!strInfo.Equals("") && (m_stDCRPrm.dwDCRCurr1ID > 65536))
                {
                    m_stDCRPrm.dwDCRCurr1ID = gGetParamNameIDByReloadID(m_stDCRPrm.dwDCRCurr1ID, strInfo);
                }
            }
            else
            {
                // Values within ±0.000001 count as unset and show an empty box; otherwise the text
                // from Misc.ChangeToString is cut to its first 7 characters, e.g. "12.34567" shows
                // as "12.3456".
                if (!(m_stDCRPrm.fDCRCurr1 > -0.000001 && m_stDCRPrm.fDCRCurr1 < 0.000001))
                {
                    strInfo = Misc.ChangeToString(m_stDCRPrm.fDCRCurr1, (EnumUnitType)mParamUnit.CurUnit);
                    if (strInfo.Length > 7)
                    {
                        strInfo = strInfo.Substring(0, 7);
                    }
                }
                else
                {
                    strInfo = "";
                }
            }
            this.itxtPulseOneCurr.Text = strInfo;

            this.gpbRestTime.Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_RestTimeS) + "1";
            this.txtRestTime.Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Time);
            if (0 != m_stDCRPrm.tmRest.dwS || 0 != m_stDCRPrm.tmRest.dwNS)
            {
                ulong ntmpTime = m_stDCRPrm.tmRest.dwS * 1000 + m_stDCRPrm.tmRest.dwNS / 1000000;
                strInfo = String.Format("{0}", ntmpTime);
            }
            else
            {
                strInfo = "";
            }
            this.itxtRestTime.Text = strInfo;

            this.gpbPulseTwo.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "2";
            this.txtPulseTwoTime.Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Time);
            if (0 != m_stDCRPrm.tmDCRPulse2.dwS || 0 != m_stDCRPrm.tmDCRPulse2.dwNS)
            {
                ulong ntmpTime = m_stDCRPrm.tmDCRPulse2.dwS * 1000 + m_stDCRPrm.tmDCRPulse2.dwNS / 1000000;
                strInfo = String.Format("{0}", ntmpTime);
            }
            else
            {
                strInfo = "";
            }
            this.itxtPulseTwoTime.Text = strInfo;
            this.txtPulseTwoCurr.Text = multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr);
            if (m_stDCRPrm.bDCRCurr2Type)
            {
                strInfo = "";
                strInfo = getParamNameByID(m_stDCRPrm.dwDCRCurr2ID);
                if (!strInfo.Equals("") && (m_stDCRPrm.dwDCRCurr2ID > 65536))
                {
                    m_stDCRPrm.dwDCRCurr2ID = gGetParamNameIDByReloadID(m_stDCRPrm.dwDCRCurr2ID, strInfo);
                }
            }
            else
            {
                if (!(m_stDCRPrm.fDCRCurr2 > -0.000001 && m_stDCRPrm.fDCRCurr2 < 0.000001))
                {
                    strInfo = Misc.ChangeToString(m_stDCRPrm.fDCRCurr2, (EnumUnitType)mParamUnit.CurUnit);
                    if (strInfo.Length > 7)
                    {
                        strInfo = strInfo.Substring(0, 7);
                    }
                }
                else
                {
                    strInfo = "";
                }
            }
            // Assigning this box raises itxtPulseTwoCurr_TextChanged_1; for numeric text it
            // recomputes m_fData[2] via Misc.ChangeToValue from the shown, possibly shortened,
            // string.
            this.itxtPulseTwoCurr.Text = strInfo;

            this.btnDRCOK.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_Curr_Cofm);
            this.btnDRCCancel.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_Curr_Cancle);
            // Read-only mode only disables the text boxes; the handlers and the OK button remain
            // active.
            if (m_readOnly)
            {
                this.itxtPulseOneTime.Enabled = false;
                this.itxtPulseOneCurr.Enabled = false;
                this.itxtRestTime.Enabled = false;
                this.itxtPulseTwoTime.Enabled = false;
                this.itxtPulseTwoCurr.Enabled = false;
            }

        }

        /// <summary>
        /// Resolves a stored current ID to its display name and returns an empty string when
        /// nothing matches. IDs below 65536 index m_vcParamNameS directly, and larger IDs are
        /// routed by their top byte; e.g. 0x02000005 &amp; 0xFF000000 = 0x02000000 goes to the
        /// message sub-pack lookup.
        /// </summary>
        public string getParamNameByID(uint dwVarID)
        {
            string strName = "";
            List<ParamName> vName = m_vcParamNameS;

            if (dwVarID < 65536)
            {
                // An index past the end of the list yields the empty name rather than an
                // exception.
                if (dwVarID < vName.Count)
                {
                    strName = vName.ElementAt((int)dwVarID).strName;
                }
            }
            else
            {
                uint flag = (uint)(dwVarID & 0xFF000000);

                if (0x1000000 == flag || 0x4000000 == flag)
                {
                    ConstomVar pVar = new ConstomVar();
                    pVar = m_AddConstomVarS.gGetConstomVarByID(dwVarID);
                    if (null != pVar)
                    {

                        strName = new string(pVar.m_vcchName);
                    }
                }
                else if (0x3000000 == flag || 0x2000000 == flag)
                {
                    MsgSubPackT pMsgPack = new MsgSubPackT();
                    pMsgPack = m_MsgPackAddS.gGetMsgSubPackTByID(dwVarID);
                    if (null != pMsgPack)
                    {
                        strName = new string(pMsgPack.m_vcchName);
                    }
                }

            }
            return strName;
        }

        /// <summary>
        /// Gives a large stored ID a new index-based ID. For the two top-byte groups it appends a
        /// ParamName with type 1 or 2 and returns its index, e.g. a list of 4 entries returns 4 and
        /// grows to 5. IDs below 65536 and other top bytes return 0 and add nothing.
        /// </summary>
        private uint gGetParamNameIDByReloadID(uint dwInVarID,string str)
        {
            uint id=0;
            List<ParamName> vName = m_vcParamNameS;

            if (dwInVarID < 65536)
            {
                return 0;
            }
            else
            {             
                uint flag = (uint)(dwInVarID & 0xFF000000);

                if (0x1000000 == flag || 0x4000000 == flag)
                {
                    // Each call appends, even when the same name is already listed, so every load
                    // of a linked current adds a further entry.
                    id = (uint)vName.Count();
                    ParamName p = new ParamName();
                    p.strName = str;
                    p.nType = 1;
                    vName.Add(p);
                }
                else if (0x3000000 == flag || 0x2000000 == flag)
                {
                    id = (uint)vName.Count();
                    ParamName p = new ParamName();
                    p.strName = str;
                    p.nType = 2;
                    vName.Add(p);
                }
            }
            return id;
     }
        
        /// <summary>
        /// Drawing goes straight to a CreateGraphics surface rather than through Paint, so the
        /// chart is rebuilt whenever the form becomes active, including its first showing.
        /// </summary>
        private void DCRConfWindow_Activated(object sender, EventArgs e)
        {
            paintPulse();
        }

        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits, backspace (8) and the Ctrl+A, Ctrl+C, Ctrl+V and Ctrl+X codes
            // (1, 3, 22, 24); every other typed key is swallowed.
            if (e.KeyChar != 8
                && e.KeyChar != 1
                && e.KeyChar != 3
                && e.KeyChar != 22
                && e.KeyChar != 24
                && "1234567890".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter for the current boxes but also allowing '.'; typed letters are blocked, so a
        /// variable name arrives by paste or through the double-click selection dialog.
        /// </summary>
        private void itxtDigitalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8
                && e.KeyChar != 1
                && e.KeyChar != 3
                && e.KeyChar != 22
                && e.KeyChar != 24
                && "1234567890.".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Chooses axis scales from m_nData and m_fData and redraws the grid and segments; it
        /// leaves its scale results in the grid fields that DrawPulse reads afterwards.
        /// </summary>
        private void paintPulse()
        {
            // Chart area below the input groups, sized from the outer form bounds.
            Rectangle rPluleArea = new System.Drawing.Rectangle(20, 255, this.Bounds.Width - 60, this.Bounds.Height - 340);
            int nRec = 0;
            double dwMaxCurr = 0;
            double tCurr = 0;
            ulong dwMaxTime = 0;

            // Sums all three durations into the time span and takes the largest current among
            // segments with a non-zero time; a zero-time segment only sets the fallback value 10.
            for (int i = 0; i < m_nData.Length; i++)
            {
                nRec++;
                ulong tTime;
                tTime = m_nData[i];
                dwMaxTime += tTime;
                tCurr = m_fData[i];
                if (tTime <= 0)     //无效脉冲设置最小值,显示脉冲线
                {
                    tCurr = 10.0;
                }
                else if (tCurr > dwMaxCurr)     // 选择最大电流
                {
                    dwMaxCurr = tCurr;
                }
            }
            // When no segment sets a maximum, the last segment's value is used: with all times
            // zero that is 10. If pulse two is timed with zero current and nothing else sets a
            // maximum, it is 0 and drawing is skipped below.
            if (dwMaxCurr == 0.0)
            {
                dwMaxCurr = tCurr;
            }
            if (nRec > 0)
            {
                // Tries spans 10, 50, 100, 500, 1000 and so on (odd counters give 5·10^n, even
                // ones 10^n) and stops at the first span not below the total time. The step is a
                // tenth of the span; it becomes a 25th when that gives fewer than 10 columns with
                // a step of at least 50, and a remainder adds one column. E.g. 350 ms: span 500,
                // step 50, 7 columns, so the step becomes 20, giving 17 columns plus one for the
                // 10 ms remainder, 18 in all.
                for (int pBaseNum = 2; ; pBaseNum++)
                {
                    // 得到时间序列值
                    if (pBaseNum % 2 != 0)
                    {
                        m_nBaseTime = 5.0 * Math.Pow(10, (pBaseNum - 1) / 2);
                    }
                    else
                    {
                        m_nBaseTime = 1.0 * Math.Pow(10, (pBaseNum / 2));
                    }
                    if (dwMaxTime <= m_nBaseTime)
                    {
                        m_nHNumInc = (ulong)(m_nBaseTime / 10);
                        m_nHLineNum = dwMaxTime / m_nHNumInc;
                        if (m_nHLineNum < 10 && m_nHNumInc / 10 >= 5)
                        {
                            m_nHNumInc = (ulong)(m_nBaseTime / 25);
                            m_nHLineNum = dwMaxTime / m_nHNumInc;
                        }
                        if (dwMaxTime % m_nHNumInc != 0)
                        {
                            m_nHLineNum++;
                        }
                        break;
                    }
                }
                // 得到电流序列值
                for (int cBaseNum = 2; ; cBaseNum++)
                {
                    ulong cBase;
                    // 得到电流序列值
                    if (cBaseNum % 2 != 0)
                    {
                        cBase = (ulong)(5.0 * Math.Pow(10, (cBaseNum - 1) / 2));
                    }
                    else
                    {
                        cBase = (ulong)(1.0 * Math.Pow(10, (cBaseNum / 2)));
                    }
                    ulong num = 10;
                    // Same series for current: the row count is truncated and a non-zero remainder
                    // adds one row. E.g. max 1200: span 5000, step 500, 2 rows plus 1 = 3, so the
                    // axis tops out at 1500.
                    if (dwMaxCurr <= cBase)
                    {
                        m_nVNumInc = cBase / num;
                        m_nVLineNum = (ulong)(dwMaxCurr / m_nVNumInc);
                        if (m_nVLineNum > num && m_nVNumInc / num >= 5)
                        {
                            m_nVNumInc = cBase / 25;
                            m_nVLineNum = (ulong)(dwMaxCurr / m_nVNumInc);
                        }
                        if (dwMaxCurr % m_nVNumInc != 0)
                        {
                            m_nVLineNum++;
                        }
                        break;
                    }
                }
                // Segments are drawn only for a positive maximum current, and in segment order,
                // because each DrawPulse continues from where the previous one ended.
                if (dwMaxCurr > 0)
                {
                    drawBkWebLine(rPluleArea, m_nHLineNum, m_nVLineNum, m_nHNumInc, m_nVNumInc, dwMaxCurr);
                    DrawPulse(m_nData[0], m_fData[0], rPluleArea, m_nVNumInc * m_nVLineNum);
                    DrawPulse(m_nData[1], m_fData[1], rPluleArea, m_nVNumInc * m_nVLineNum);
                    DrawPulse(m_nData[2], m_fData[2], rPluleArea, m_nVNumInc * m_nVLineNum);
                }
            }
            else
            {
                m_nVNumInc = 0;
                m_nVLineNum = 1;
                m_nHLineNum = 0;
                m_nHNumInc = 1;
                drawBkWebLine(rPluleArea, m_nHLineNum, m_nVLineNum, m_nHNumInc, m_nVNumInc, dwMaxCurr);

            }

        }
        /// <summary>
        /// Clears the form with Refresh, then draws a dashed grid inside rc with time labels along
        /// the bottom and current labels on the left. The bottom 10 pixels are kept for labels. It
        /// also resets m_BasePoint, m_LastPoint and m_bFirstDraw so that the next DrawPulse starts
        /// from the origin.
        /// </summary>
        private void drawBkWebLine(Rectangle rc, ulong nHLineNum, ulong nVLineNum,
            ulong nHNumInc, ulong nVNumInc, double dwMaxRange)
        {

            int nWidth = rc.Width;
            int nHeight = rc.Height - 10;
            m_bFirstDraw = true;
            //设置背景点
            m_BasePoint.X = rc.Left;
            m_BasePoint.Y = rc.Bottom - 10;
            //设置最大点
            m_LastPoint.X = rc.Right;
            m_LastPoint.Y = rc.Top;

            string strInfo = "";
            ulong dwHRange = 0;
            ulong dwVRange = 0;
            int nSize = 0;
            this.Refresh();
            Font drawFont = new Font("Verdana", 8);
            SolidBrush dWhitePaintBrush = new SolidBrush(Color.FromArgb(250, 200, 0));
            Pen dWhitePen = new Pen(Color.FromArgb(111, 111, 111), 1);
            dWhitePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            dWhitePen.DashPattern = new float[] { 5, 5 };
            Graphics g = this.CreateGraphics();
            // With zero columns (total time 0) only a centred cross labelled 0 is drawn; the
            // DrawPulse calls that follow all return early because every time is 0.
            if (nHLineNum == 0)
            {
                g.DrawLine(dWhitePen, (rc.Right - rc.Left) / 2 + rc.Left, (int)rc.Top, (rc.Right - rc.Left) / 2 + rc.Left, rc.Bottom - 10);
                strInfo = String.Format("{0}", dwVRange);
                g.DrawString(strInfo, drawFont, dWhitePaintBrush, (rc.Right - rc.Left) / 2 + rc.Left - 2, (rc.Bottom - 10));
                g.DrawLine(dWhitePen, rc.Left, (rc.Bottom - rc.Top) / 2 + rc.Top, rc.Right, (rc.Bottom - rc.Top) / 2 + rc.Top);
                g.DrawString(strInfo, drawFont, dWhitePaintBrush, rc.Left - 7, (rc.Bottom - rc.Top) / 2 + rc.Top - 4);

                g.Dispose();
                dWhitePen.Dispose();
                dWhitePaintBrush.Dispose();
                drawFont.Dispose();
                return;
            }
            strInfo = String.Format("{0}", dwVRange);
            g.DrawString(strInfo, drawFont, dWhitePaintBrush, rc.Left - 5, rc.Bottom - 10);
            // Column width in whole pixels, e.g. 400 px over 18 columns gives 22. Lines continue
            // while they fit inside rc, so the rounding can leave a gap at the right edge.
            ulong drHSectioHeight = (ulong)(nWidth / (int)nHLineNum);
            int nPosX = rc.Left;
            int nIndex = 0;
            while (nPosX <= rc.Right)
            {
                g.DrawLine(dWhitePen, nPosX, rc.Top, nPosX, rc.Bottom - 10);

                if (dwHRange != 0)
                {
                    nSize = getNumSize(dwHRange);
                    // With more than 8 columns every odd-indexed label is blanked to avoid
                    // overlap; labels shift left by 3 px per digit to sit centred on their line.
                    if (nHLineNum > 8 && nIndex % 2 != 0)
                    {
                        strInfo = "";
                    }
                    else
                    {
                        strInfo = String.Format("{0}", dwHRange);
                    }
                    g.DrawString(strInfo, drawFont, dWhitePaintBrush, nPosX - 3 * nSize, rc.Bottom - 10);
                }
                else
                {
                    strInfo = String.Format("{0}", dwHRange);
                    g.DrawString(strInfo, drawFont, dWhitePaintBrush, nPosX - 1, rc.Bottom - 10);
                }
                dwHRange += nHNumInc;
                nPosX += (int)drHSectioHeight;
                nIndex = nIndex + 1;
            }


            // Rows are drawn from the bottom upward; the first one is the zero line, and its y
            // becomes m_BasePoint.Y.
            ulong drVSectioHeight = (ulong)(nHeight / (int)nVLineNum);
            int nPosY = rc.Bottom - 10;
            while (nPosY >= rc.Top)
            {
                if (dwVRange == 0)
                {
                    m_BasePoint.Y = nPosY;
                }
                g.DrawLine(dWhitePen, rc.Left, nPosY, rc.Right, nPosY);
                // Label width estimate in digits plus one, used to right-align the label at 4 px
                // per character left of the chart.
                nSize = getNumSize(dwVRange) + 1;
                if (dwVRange < 0)
                {
                    nSize++;
                }
                strInfo = String.Format("{0}", dwVRange);
                if (nPosY != rc.Bottom - 10 && strInfo.IndexOf('.') >= 0)
                {
                    nSize++;
                }
                g.DrawString(strInfo, drawFont, dWhitePaintBrush, rc.Left - 5 - 4 * nSize, nPosY - 4);
                dwVRange += nVNumInc;
                nPosY -= (int)drVSectioHeight;
            }
            g.Dispose();
            dWhitePen.Dispose();
            dWhitePaintBrush.Dispose();
            drawFont.Dispose();

        }

        /// <summary>
        /// Draws one segment as a horizontal red line at the height of nCurr. A vertical line joins
        /// it to the previous segment's end, except for the first segment after a new grid.
        /// Zero-length segments draw nothing and leave m_LastPoint unchanged.
        /// </summary>
        private void DrawPulse(ulong nTime, double nCurr, Rectangle rc, ulong range)
        {
            if (nTime == 0)
            {
                return;
            }
            Pen rPen = new Pen(Color.Red, 1);
            Graphics g = this.CreateGraphics();
            int nFlag = 1;
            double nCurDat = 0;
            nCurDat = nCurr;
            int nWidth = rc.Right - rc.Left;
            int nHeight = rc.Bottom - rc.Top - 10;

            int nPosX = m_LastPoint.X;
            // The pixel height uses the usable height rounded down to a whole number of rows, so
            // full range lands on the top grid line. E.g. height 200 with 3 rows gives 66 * 3 =
            // 198, and a current of 1500 in a range of 1500 sits 198 px above the origin.
            int nPosY = (int)(m_BasePoint.Y - nCurDat * ((nHeight / (int)m_nVLineNum) * (int)m_nVLineNum) / (nFlag * (int)range));
            if (!m_bFirstDraw)
            {
                g.DrawLine(rPen, m_LastPoint.X, m_LastPoint.Y, nPosX, nPosY);
            }
            m_LastPoint.X = (int)((nTime / (double)(m_nHNumInc * m_nHLineNum)) * ((double)nWidth / (double)m_nHLineNum * m_nHLineNum));
            m_LastPoint.Y = nPosY;
            // The first segment starts at the origin instead of the right edge stored by
            // drawBkWebLine.
            if (m_bFirstDraw)
            {
                m_bFirstDraw = false;
                nPosX = m_BasePoint.X;
            }
            // Width is proportional to the segment's share of the axis time m_nHNumInc *
            // m_nHLineNum, e.g. 100 ms of 360 ms across 400 px is about 111 px.
            m_LastPoint.X = (int)(nPosX + (nTime / (double)(m_nHNumInc * m_nHLineNum)) * ((double)nWidth / (double)m_nHLineNum * m_nHLineNum));
            g.DrawLine(rPen, nPosX, nPosY, m_LastPoint.X, m_LastPoint.Y);
            g.Dispose();
            rPen.Dispose();
        }

        /// <summary>
        /// Number of decimal digits, with 0 counted as one digit, e.g. 350 gives 3.
        /// </summary>
        int getNumSize(ulong nNum)
        {
            int nRet = 0;
            while (nNum == 0)
            {
                return 1;
            }
            while (nNum != 0)
            {
                nRet++;
                nNum /= 10;
            }
            return nRet;
        }

        /// <summary>
        /// Validates and stores fields in screen order and stops at the first failure with a
        /// message, leaving the dialog open. Fields stored before that failure stay changed in
        /// m_stDCRPrm. Only a complete pass sets DialogResult to OK, which closes the modal dialog.
        /// </summary>
        private void btnDRCOK_Click(object sender, EventArgs e)
        {
            string strInfo = "";
            uint dwtmp = 0;
            ulong uTime = 0;
            // An index from 0 to 2 is mapped through listCtrlMode and saved as btCurrMode; -1
            // (nothing selected) keeps the previous mode.
            int currModeIndex = cmBoxCurrMode.SelectedIndex;
            if (currModeIndex >= 0 && currModeIndex <= 2)
            {
                m_ctrlMode = listCtrlMode[currModeIndex];
                m_stDCRPrm.btCurrMode = (byte)currModeIndex;
            }
            strInfo = this.itxtPulseOneTime.Text.Trim();
            // An empty or non-numeric time or one under 10 ms is rejected. Milliseconds are split
            // back into seconds and nanoseconds, e.g. 1500 gives dwS 1 and dwNS 500 * 1000000.
            if (!ulong.TryParse(strInfo, out uTime) || uTime < 10)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "1" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Time) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessthan) + "10");
                return;
            }
            if (System.Convert.ToUInt64(strInfo) > uint.MaxValue)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "1" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Time) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_Invalid));
                return;
            }
            dwtmp = System.Convert.ToUInt32(strInfo);
            m_stDCRPrm.tmDCRPulse1.dwS = dwtmp / 1000;
            m_stDCRPrm.tmDCRPulse1.dwNS = dwtmp % 1000 * 1000000;
            strInfo = this.itxtPulseOneCurr.Text.Trim();
            if (strInfo == "")
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "1" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_Invalid));
                return;
            }
            // A linked current keeps the ID set by the Leave or double-click handler; only a fixed
            // current is parsed here.
            if (!m_stDCRPrm.bDCRCurr1Type)
            {
                //转MA
                m_stDCRPrm.fDCRCurr1 = (float)Misc.ChangeToValue(strInfo, (EnumUnitType)mParamUnit.CurUnit);
            }
            strInfo = this.itxtRestTime.Text.Trim();
            // The rest time may be empty, which stores zero; it has no lower limit.
            if (strInfo == "")
            {
                m_stDCRPrm.tmRest.dwNS = 0;
                m_stDCRPrm.tmRest.dwS = 0;
            }
            else
            {
                if (!ulong.TryParse(strInfo, out uTime) || uTime > uint.MaxValue)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.Include_StepDF_RestTimeS) + "1" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Time) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_Invalid));
                    return;
                }
                dwtmp = System.Convert.ToUInt32(strInfo);
                m_stDCRPrm.tmRest.dwS = dwtmp / 1000;
                m_stDCRPrm.tmRest.dwNS = dwtmp % 1000 * 1000000;
            }
            strInfo = this.itxtPulseTwoTime.Text.Trim();
            if (!ulong.TryParse(strInfo, out uTime) || uTime < 10)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "2" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Time) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessthan) + "10");
                return;
            }
            if (System.Convert.ToUInt64(strInfo) > uint.MaxValue)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "2" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Time) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_Invalid));
                return;
            }
            dwtmp = System.Convert.ToUInt32(strInfo);
            m_stDCRPrm.tmDCRPulse2.dwS = dwtmp / 1000;
            m_stDCRPrm.tmDCRPulse2.dwNS = dwtmp % 1000 * 1000000;
            strInfo = this.itxtPulseTwoCurr.Text.Trim();
            if (strInfo == "")
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "2" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr) + multLangMng.GetLangStr(EnumLangID.Include_LightenAct_Invalid));
                return;
            }
            // Pulse two's fixed current must be positive and, when pulse one is also fixed,
            // strictly larger than it, e.g. 500 after 500 is rejected. Linked currents skip both
            // checks.
            if (!m_stDCRPrm.bDCRCurr2Type)
            {
                m_stDCRPrm.fDCRCurr2 = (float)Misc.ChangeToValue(strInfo, (EnumUnitType)mParamUnit.CurUnit);

                if (m_stDCRPrm.fDCRCurr2 <= 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "2" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero));
                    return;
                }

                if (!m_stDCRPrm.bDCRCurr1Type && m_stDCRPrm.fDCRCurr2 <= m_stDCRPrm.fDCRCurr1)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "2" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqual) + multLangMng.GetLangStr(EnumLangID.BuildTest_Pulse) + "1" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_Curr));
                    return;
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Nothing is written back here, but the Leave and double-click handlers may already have
        /// changed link flags and IDs in m_stDCRPrm.
        /// </summary>
        private void btnDRCCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Live preview: each edit updates only the chart copy, and empty text counts as 0;
        /// m_stDCRPrm is written only in btnDRCOK_Click.
        /// </summary>
        private void itxtPulseOneTime_TextChanged(object sender, EventArgs e)
        {
            string strInfo = this.itxtPulseOneTime.Text.Trim();
            if (strInfo == "")
            {
                strInfo = "0";
            }
            ulong.TryParse(strInfo, out m_nData[0]);
            paintPulse();
        }

        /// <summary>
        /// Runs when focus leaves the box. Numeric text makes the current a fixed value and clears
        /// any link. A known variable name links it and appends a new ParamName. An unknown name
        /// returns focus with an error, and empty text means a fixed zero.
        /// </summary>
        private void itxtPulseOneCurr_Leave(object sender, EventArgs e)
        {
            string strInfo = this.itxtPulseOneCurr.Text.Trim();
            if (strInfo != "")
            {
                if (Misc.IsNumber(strInfo))
                {
                    m_stDCRPrm.bDCRCurr1Type = false;
                    m_stDCRPrm.dwDCRCurr1ID = 0;
                    m_fData[0] = Misc.ChangeToValue(strInfo, (EnumUnitType)mParamUnit.CurUnit);
                    paintPulse();
                    return;
                }
                int nVarType = 0;
                // Linking leaves m_fData[0] as it was, so the chart keeps the last fixed value.
                if (true == CheckIsVar(strInfo, ref nVarType))
                {
                    this.itxtPulseOneCurr.Text = strInfo;
                    uint dwVarID = gGetVarIDByVarNameType(strInfo, nVarType);
                    m_stDCRPrm.bDCRCurr1Type = true;
                    m_stDCRPrm.dwDCRCurr1ID = dwVarID;
                }
                else
                {
                    // Focus returns to the box so the name can be corrected.
                    this.itxtPulseOneCurr.Focus();
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError));
                    return;
                }
            }
            else
            {
                strInfo = "0";
                m_stDCRPrm.bDCRCurr1Type = false;
                m_stDCRPrm.dwDCRCurr1ID = 0;
                m_fData[0] = Misc.ChangeToValue(strInfo, (EnumUnitType)mParamUnit.CurUnit);
                paintPulse();
            }

        }

        /// <summary>
        /// Same live update for the rest segment, index 1.
        /// </summary>
        private void itxtRestTime_TextChanged(object sender, EventArgs e)
        {
            string strInfo = this.itxtRestTime.Text.Trim();
            if (strInfo == "")
            {
                strInfo = "0";
            }
            ulong.TryParse(strInfo, out m_nData[1]);
            paintPulse();
        }

        /// <summary>
        /// Same live update for pulse two, index 2.
        /// </summary>
        private void itxtPulseTwoTime_TextChanged(object sender, EventArgs e)
        {
            string strInfo = this.itxtPulseTwoTime.Text.Trim();
            if (strInfo == "")
            {
                strInfo = "0";
            }
            ulong.TryParse(strInfo, out m_nData[2]);
            paintPulse();
        }

        /// <summary>
        /// Mirror of itxtPulseOneCurr_Leave for pulse two; the numeric case repeats what
        /// itxtPulseTwoCurr_TextChanged_1 already did while typing.
        /// </summary>
        private void itxtPulseTwoCurr_Leave(object sender, EventArgs e)
        {
            string strInfo = this.itxtPulseTwoCurr.Text.Trim();
            if (strInfo != "")
            {
                if (Misc.IsNumber(strInfo))
                {
                    m_stDCRPrm.bDCRCurr2Type = false;
                    m_stDCRPrm.dwDCRCurr2ID = 0;
                    m_fData[2] = Misc.ChangeToValue(strInfo, (EnumUnitType)mParamUnit.CurUnit);
                    paintPulse();
                    return;

                }
                int nVarType = 0;
                if (true == CheckIsVar(strInfo, ref nVarType))
                {
                    this.itxtPulseTwoCurr.Text = strInfo;
                    uint dwVarID = gGetVarIDByVarNameType(strInfo, nVarType);
                    m_stDCRPrm.bDCRCurr2Type = true;
                    m_stDCRPrm.dwDCRCurr2ID = dwVarID;
                }
                else
                {
                    this.itxtPulseTwoCurr.Focus();
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VarNameError));
                    return;
                }
            }
            else
            {
                strInfo = "0";
                m_stDCRPrm.bDCRCurr2Type = false;
                m_stDCRPrm.dwDCRCurr2ID = 0;
                m_fData[2] = Misc.ChangeToValue(strInfo, (EnumUnitType)mParamUnit.CurUnit);

                paintPulse();
            }
        }

        /// <summary>
        /// Looks up a name first among custom variables (type 1), then in every message sub-pack
        /// list (type 2); the first exact, case-sensitive match wins. Names are built from whole
        /// char arrays, so the comparison includes every character stored in them.
        /// </summary>
        private bool CheckIsVar(string strVarName, ref int nType)
        {
            bool flag = false;
            string strName;
            int i = 0;
            int j = 0, k = 0;
            for (i = 0; i < m_AddConstomVarS.m_vcConstomVar.Count; i++)
            {
                strName = new string(m_AddConstomVarS.m_vcConstomVar[i].m_vcchName);
                if (strVarName == strName)
                {
                    nType = 1;
                    flag = true;
                    break;
                }
            }

            if (flag == false)
            {
                for (j = 0; j < m_MsgPackAddS.m_vcMsgSubPackTAdds.Count; j++)
                {
                    for (k = 0; k < m_MsgPackAddS.m_vcMsgSubPackTAdds[j].m_vcMsgSubPackT.Count; k++)
                    {
                        strName = new string(m_MsgPackAddS.m_vcMsgSubPackTAdds[j].m_vcMsgSubPackT[k].m_vcchName);
                        if (strName == strVarName)
                        {
                            nType = 2;
                            flag = true;
                            break;
                        }
                    }
                    if (flag == true)
                    {
                        break;
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// Appends the name with its type and returns the new index; types other than 1 or 2 add
        /// nothing and return 0. No existing entry is reused, so linking the same name twice adds
        /// two entries.
        /// </summary>
        private uint gGetVarIDByVarNameType(string strName, int nType)
        {
            uint dwRet = 0;
            List<ParamName> vName = m_vcParamNameS;
            if (nType == 1)
            {
                dwRet = (uint)vName.Count();
                ParamName p = new ParamName();
                p.strName = strName;
                p.nType = 1;
                vName.Add(p);
            }
            else if (nType == 2)
            {
                dwRet = (uint)vName.Count();
                ParamName p = new ParamName();
                p.strName = strName;
                p.nType = 2;
                vName.Add(p);
            }
            return dwRet;
        }

        /// <summary>
        /// Opens the variable picker. A normal selection links pulse one at once. An auxiliary name
        /// is only placed in the box and focused, so the Leave handler resolves it when focus moves
        /// on.
        /// </summary>
        private void itxtPulseOneCurr_DoubleClick(object sender, EventArgs e)
        {
            winFromSelConstom dlgWinFromSelConstom = new winFromSelConstom(m_MsgPackAddS, m_AddConstomVarS, btVarDBCMode, 1);

            dlgWinFromSelConstom.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            if (dlgWinFromSelConstom.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (true == dlgWinFromSelConstom.m_bSelSta)
                {
                    string strInfo = "";
                    uint dwVarID = 0;
                    if (!dlgWinFromSelConstom.m_bAuxVar)
                    {
                        dwVarID = gGetParamNameIDBywinSel(ref dlgWinFromSelConstom, ref strInfo);
                        m_stDCRPrm.bDCRCurr1Type = true;
                        m_stDCRPrm.dwDCRCurr1ID = dwVarID;
                        this.itxtPulseOneCurr.Text = strInfo;
                    }
                    else
                    {
                        this.itxtPulseOneCurr.Text = dlgWinFromSelConstom.strAuxName;
                        this.itxtPulseOneCurr.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Same picker for pulse two; setting Text also raises itxtPulseTwoCurr_TextChanged_1,
        /// which ignores non-numeric names.
        /// </summary>
        private void itxtPulseTwoCurr_DoubleClick(object sender, EventArgs e)
        {
            winFromSelConstom dlgWinFromSelConstom = new winFromSelConstom(m_MsgPackAddS, m_AddConstomVarS, btVarDBCMode, 1);

            dlgWinFromSelConstom.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            if (dlgWinFromSelConstom.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (true == dlgWinFromSelConstom.m_bSelSta)
                {
                    string strInfo = "";
                    uint dwVarID = 0;
                    if (!dlgWinFromSelConstom.m_bAuxVar)
                    {
                        dwVarID = gGetParamNameIDBywinSel(ref dlgWinFromSelConstom, ref strInfo);
                        m_stDCRPrm.bDCRCurr2Type = true;
                        m_stDCRPrm.dwDCRCurr2ID = dwVarID;
                        this.itxtPulseTwoCurr.Text = strInfo;
                    }
                    else
                    {
                        this.itxtPulseTwoCurr.Text = dlgWinFromSelConstom.strAuxName;
                        this.itxtPulseTwoCurr.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the picked custom variable (mode 1) or message sub-pack (mode 2), returns its name
        /// through str and registers it as a new ParamName whose index is returned. Any other mode
        /// returns 0 and leaves str as it was.
        /// </summary>
        private uint gGetParamNameIDBywinSel(ref winFromSelConstom pwinFromSelConstom, ref string str)
        {
            uint id = 0;
            if (pwinFromSelConstom.m_btMode == 1)
            {
                ConstomVar pCus = pwinFromSelConstom.m_ConstomSel;
                str = new string(pCus.m_vcchName);
                List<ParamName> vName = m_vcParamNameS;
                id = (uint)vName.Count();
                ParamName p = new ParamName();
                p.strName = str;
                p.nType = 1;
                vName.Add(p);
            }
            else if (pwinFromSelConstom.m_btMode == 2)
            {
                MsgSubPackT pSub = pwinFromSelConstom.m_MsgSubPack;
                str = new string(pSub.m_vcchName);
                List<ParamName> vName = m_vcParamNameS;
                id = (uint)vName.Count();
                ParamName p = new ParamName();
                p.strName = str;
                p.nType = 2;
                vName.Add(p);
            }
            return id;
        }

        /// <summary>
        /// Ignores the -1 raised when the selection is cleared and repeats of the current mode. A
        /// new mode only relabels the two current captions and units; no entered value is
        /// converted.
        /// </summary>
        private void cmBoxCurrMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmBoxCurrMode.SelectedIndex == -1)
            {
                return;
            }
            int nTemp = cmBoxCurrMode.SelectedIndex;
            if (m_ctrlMode == listCtrlMode[nTemp])
            {
                return;
            }
            m_ctrlMode = listCtrlMode[nTemp];
            txtPulseOneCurr.Text = Misc.EnumUnitTypeToStr(m_ctrlMode);
            txtPulseOneCurrUnit.Text = Misc.UnitStrWithTag(m_ctrlMode);
            txtPulseTwoCurr.Text = Misc.EnumUnitTypeToStr(m_ctrlMode);
            txtPulseTwoCurrUnit.Text = Misc.UnitStrWithTag(m_ctrlMode);
        }

        /// <summary>
        /// Live preview for pulse two: numeric text becomes a fixed current and redraws, and empty
        /// text becomes a fixed zero. A non-numeric name is left for the Leave handler to resolve.
        /// </summary>
        private void itxtPulseTwoCurr_TextChanged_1(object sender, EventArgs e)
        {
            string strInfo = this.itxtPulseTwoCurr.Text.Trim();
            if (strInfo != "")
            {
                if (Misc.IsNumber(strInfo))
                {
                    m_stDCRPrm.bDCRCurr2Type = false;
                    m_stDCRPrm.dwDCRCurr2ID = 0;
                    m_fData[2] = Misc.ChangeToValue(strInfo, (EnumUnitType)mParamUnit.CurUnit);
                    paintPulse();
                    return;
                }
            }
            else
            {
                strInfo = "0";
                m_stDCRPrm.bDCRCurr2Type = false;
                m_stDCRPrm.dwDCRCurr2ID = 0;
                m_fData[2] = Misc.ChangeToValue(strInfo, (EnumUnitType)mParamUnit.CurUnit);

                paintPulse();
            }
        }
        #endregion

        #region"窗体设计器生成的代码"
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Time boxes get the digit-only filter and a live TextChanged
        /// preview; current boxes get the decimal filter plus Leave and DoubleClick, and only pulse
        /// two's current box also has a TextChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DCRConfWindow));
            this.gpbPulseOne = new System.Windows.Forms.GroupBox();
            this.itxtPulseOneCurr = new System.Windows.Forms.TextBox();
            this.itxtPulseOneTime = new System.Windows.Forms.TextBox();
            this.txtPulseOneCurrUnit = new System.Windows.Forms.Label();
            this.txtPulseOneCurr = new System.Windows.Forms.Label();
            this.txtPulseOneTimeUnit = new System.Windows.Forms.Label();
            this.txtPulseOneTime = new System.Windows.Forms.Label();
            this.gpbRestTime = new System.Windows.Forms.GroupBox();
            this.itxtRestTime = new System.Windows.Forms.TextBox();
            this.txtRestTimeUnit = new System.Windows.Forms.Label();
            this.txtRestTime = new System.Windows.Forms.Label();
            this.gpbPulseTwo = new System.Windows.Forms.GroupBox();
            this.itxtPulseTwoCurr = new System.Windows.Forms.TextBox();
            this.txtPulseTwoCurrUnit = new System.Windows.Forms.Label();
            this.itxtPulseTwoTime = new System.Windows.Forms.TextBox();
            this.txtPulseTwoCurr = new System.Windows.Forms.Label();
            this.txtPulseTwoTimeUnit = new System.Windows.Forms.Label();
            this.txtPulseTwoTime = new System.Windows.Forms.Label();
            this.btnDRCOK = new System.Windows.Forms.Button();
            this.btnDRCCancel = new System.Windows.Forms.Button();
            this.gpbCurrMode = new System.Windows.Forms.GroupBox();
            this.cmBoxCurrMode = new System.Windows.Forms.ComboBox();
            this.stxCurrMode = new System.Windows.Forms.Label();
            this.gpbPulseOne.SuspendLayout();
            this.gpbRestTime.SuspendLayout();
            this.gpbPulseTwo.SuspendLayout();
            this.gpbCurrMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbPulseOne
            // 
            this.gpbPulseOne.Controls.Add(this.itxtPulseOneCurr);
            this.gpbPulseOne.Controls.Add(this.itxtPulseOneTime);
            this.gpbPulseOne.Controls.Add(this.txtPulseOneCurrUnit);
            this.gpbPulseOne.Controls.Add(this.txtPulseOneCurr);
            this.gpbPulseOne.Controls.Add(this.txtPulseOneTimeUnit);
            this.gpbPulseOne.Controls.Add(this.txtPulseOneTime);
            this.gpbPulseOne.Location = new System.Drawing.Point(23, 59);
            this.gpbPulseOne.Name = "gpbPulseOne";
            this.gpbPulseOne.Size = new System.Drawing.Size(471, 48);
            this.gpbPulseOne.TabIndex = 0;
            this.gpbPulseOne.TabStop = false;
            this.gpbPulseOne.Text = "脉冲1";
            // 
            // itxtPulseOneCurr
            // 
            this.itxtPulseOneCurr.Location = new System.Drawing.Point(313, 16);
            this.itxtPulseOneCurr.MaxLength = 16;
            this.itxtPulseOneCurr.Name = "itxtPulseOneCurr";
            this.itxtPulseOneCurr.Size = new System.Drawing.Size(100, 21);
            this.itxtPulseOneCurr.TabIndex = 5;
            this.itxtPulseOneCurr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtPulseOneCurr.DoubleClick += new System.EventHandler(this.itxtPulseOneCurr_DoubleClick);
            this.itxtPulseOneCurr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDigitalControl_KeyPress);
            this.itxtPulseOneCurr.Leave += new System.EventHandler(this.itxtPulseOneCurr_Leave);
            // 
            // itxtPulseOneTime
            // 
            this.itxtPulseOneTime.Location = new System.Drawing.Point(82, 16);
            this.itxtPulseOneTime.MaxLength = 10;
            this.itxtPulseOneTime.Name = "itxtPulseOneTime";
            this.itxtPulseOneTime.Size = new System.Drawing.Size(100, 21);
            this.itxtPulseOneTime.TabIndex = 4;
            this.itxtPulseOneTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtPulseOneTime.TextChanged += new System.EventHandler(this.itxtPulseOneTime_TextChanged);
            this.itxtPulseOneTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            // 
            // txtPulseOneCurrUnit
            // 
            this.txtPulseOneCurrUnit.AutoSize = true;
            this.txtPulseOneCurrUnit.Location = new System.Drawing.Point(420, 21);
            this.txtPulseOneCurrUnit.Name = "txtPulseOneCurrUnit";
            this.txtPulseOneCurrUnit.Size = new System.Drawing.Size(17, 12);
            this.txtPulseOneCurrUnit.TabIndex = 3;
            this.txtPulseOneCurrUnit.Text = "mA";
            // 
            // txtPulseOneCurr
            // 
            this.txtPulseOneCurr.AutoSize = true;
            this.txtPulseOneCurr.Location = new System.Drawing.Point(238, 21);
            this.txtPulseOneCurr.Name = "txtPulseOneCurr";
            this.txtPulseOneCurr.Size = new System.Drawing.Size(29, 12);
            this.txtPulseOneCurr.TabIndex = 2;
            this.txtPulseOneCurr.Text = "电流";
            // 
            // txtPulseOneTimeUnit
            // 
            this.txtPulseOneTimeUnit.AutoSize = true;
            this.txtPulseOneTimeUnit.Location = new System.Drawing.Point(189, 21);
            this.txtPulseOneTimeUnit.Name = "txtPulseOneTimeUnit";
            this.txtPulseOneTimeUnit.Size = new System.Drawing.Size(17, 12);
            this.txtPulseOneTimeUnit.TabIndex = 1;
            this.txtPulseOneTimeUnit.Text = "ms";
            // 
            // txtPulseOneTime
            // 
            this.txtPulseOneTime.AutoSize = true;
            this.txtPulseOneTime.Location = new System.Drawing.Point(46, 21);
            this.txtPulseOneTime.Name = "txtPulseOneTime";
            this.txtPulseOneTime.Size = new System.Drawing.Size(29, 12);
            this.txtPulseOneTime.TabIndex = 0;
            this.txtPulseOneTime.Text = "时间";
            // 
            // gpbRestTime
            // 
            this.gpbRestTime.Controls.Add(this.itxtRestTime);
            this.gpbRestTime.Controls.Add(this.txtRestTimeUnit);
            this.gpbRestTime.Controls.Add(this.txtRestTime);
            this.gpbRestTime.Location = new System.Drawing.Point(23, 111);
            this.gpbRestTime.Name = "gpbRestTime";
            this.gpbRestTime.Size = new System.Drawing.Size(471, 48);
            this.gpbRestTime.TabIndex = 1;
            this.gpbRestTime.TabStop = false;
            this.gpbRestTime.Text = "搁置时间";
            // 
            // itxtRestTime
            // 
            this.itxtRestTime.Location = new System.Drawing.Point(82, 16);
            this.itxtRestTime.MaxLength = 10;
            this.itxtRestTime.Name = "itxtRestTime";
            this.itxtRestTime.Size = new System.Drawing.Size(100, 21);
            this.itxtRestTime.TabIndex = 8;
            this.itxtRestTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtRestTime.TextChanged += new System.EventHandler(this.itxtRestTime_TextChanged);
            this.itxtRestTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            // 
            // txtRestTimeUnit
            // 
            this.txtRestTimeUnit.AutoSize = true;
            this.txtRestTimeUnit.Location = new System.Drawing.Point(189, 21);
            this.txtRestTimeUnit.Name = "txtRestTimeUnit";
            this.txtRestTimeUnit.Size = new System.Drawing.Size(17, 12);
            this.txtRestTimeUnit.TabIndex = 7;
            this.txtRestTimeUnit.Text = "ms";
            // 
            // txtRestTime
            // 
            this.txtRestTime.AutoSize = true;
            this.txtRestTime.Location = new System.Drawing.Point(46, 21);
            this.txtRestTime.Name = "txtRestTime";
            this.txtRestTime.Size = new System.Drawing.Size(29, 12);
            this.txtRestTime.TabIndex = 6;
            this.txtRestTime.Text = "时间";
            // 
            // gpbPulseTwo
            // 
            this.gpbPulseTwo.Controls.Add(this.itxtPulseTwoCurr);
            this.gpbPulseTwo.Controls.Add(this.txtPulseTwoCurrUnit);
            this.gpbPulseTwo.Controls.Add(this.itxtPulseTwoTime);
            this.gpbPulseTwo.Controls.Add(this.txtPulseTwoCurr);
            this.gpbPulseTwo.Controls.Add(this.txtPulseTwoTimeUnit);
            this.gpbPulseTwo.Controls.Add(this.txtPulseTwoTime);
            this.gpbPulseTwo.Location = new System.Drawing.Point(23, 165);
            this.gpbPulseTwo.Name = "gpbPulseTwo";
            this.gpbPulseTwo.Size = new System.Drawing.Size(471, 48);
            this.gpbPulseTwo.TabIndex = 2;
            this.gpbPulseTwo.TabStop = false;
            this.gpbPulseTwo.Text = "脉冲2";
            // 
            // itxtPulseTwoCurr
            // 
            this.itxtPulseTwoCurr.Location = new System.Drawing.Point(313, 15);
            this.itxtPulseTwoCurr.MaxLength = 16;
            this.itxtPulseTwoCurr.Name = "itxtPulseTwoCurr";
            this.itxtPulseTwoCurr.Size = new System.Drawing.Size(100, 21);
            this.itxtPulseTwoCurr.TabIndex = 8;
            this.itxtPulseTwoCurr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtPulseTwoCurr.TextChanged += new System.EventHandler(this.itxtPulseTwoCurr_TextChanged_1);
            this.itxtPulseTwoCurr.DoubleClick += new System.EventHandler(this.itxtPulseTwoCurr_DoubleClick);
            this.itxtPulseTwoCurr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDigitalControl_KeyPress);
            this.itxtPulseTwoCurr.Leave += new System.EventHandler(this.itxtPulseTwoCurr_Leave);
            // 
            // txtPulseTwoCurrUnit
            // 
            this.txtPulseTwoCurrUnit.AutoSize = true;
            this.txtPulseTwoCurrUnit.Location = new System.Drawing.Point(420, 20);
            this.txtPulseTwoCurrUnit.Name = "txtPulseTwoCurrUnit";
            this.txtPulseTwoCurrUnit.Size = new System.Drawing.Size(17, 12);
            this.txtPulseTwoCurrUnit.TabIndex = 7;
            this.txtPulseTwoCurrUnit.Text = "mA";
            // 
            // itxtPulseTwoTime
            // 
            this.itxtPulseTwoTime.Location = new System.Drawing.Point(82, 15);
            this.itxtPulseTwoTime.MaxLength = 10;
            this.itxtPulseTwoTime.Name = "itxtPulseTwoTime";
            this.itxtPulseTwoTime.Size = new System.Drawing.Size(100, 21);
            this.itxtPulseTwoTime.TabIndex = 8;
            this.itxtPulseTwoTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxtPulseTwoTime.TextChanged += new System.EventHandler(this.itxtPulseTwoTime_TextChanged);
            this.itxtPulseTwoTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            // 
            // txtPulseTwoCurr
            // 
            this.txtPulseTwoCurr.AutoSize = true;
            this.txtPulseTwoCurr.Location = new System.Drawing.Point(238, 20);
            this.txtPulseTwoCurr.Name = "txtPulseTwoCurr";
            this.txtPulseTwoCurr.Size = new System.Drawing.Size(29, 12);
            this.txtPulseTwoCurr.TabIndex = 6;
            this.txtPulseTwoCurr.Text = "电流";
            // 
            // txtPulseTwoTimeUnit
            // 
            this.txtPulseTwoTimeUnit.AutoSize = true;
            this.txtPulseTwoTimeUnit.Location = new System.Drawing.Point(189, 20);
            this.txtPulseTwoTimeUnit.Name = "txtPulseTwoTimeUnit";
            this.txtPulseTwoTimeUnit.Size = new System.Drawing.Size(17, 12);
            this.txtPulseTwoTimeUnit.TabIndex = 7;
            this.txtPulseTwoTimeUnit.Text = "ms";
            // 
            // txtPulseTwoTime
            // 
            this.txtPulseTwoTime.AutoSize = true;
            this.txtPulseTwoTime.Location = new System.Drawing.Point(46, 20);
            this.txtPulseTwoTime.Name = "txtPulseTwoTime";
            this.txtPulseTwoTime.Size = new System.Drawing.Size(29, 12);
            this.txtPulseTwoTime.TabIndex = 6;
            this.txtPulseTwoTime.Text = "时间";
            // 
            // btnDRCOK
            // 
            this.btnDRCOK.Location = new System.Drawing.Point(247, 563);
            this.btnDRCOK.Name = "btnDRCOK";
            this.btnDRCOK.Size = new System.Drawing.Size(75, 23);
            this.btnDRCOK.TabIndex = 3;
            this.btnDRCOK.Text = "确定";
            this.btnDRCOK.UseVisualStyleBackColor = true;
            this.btnDRCOK.Click += new System.EventHandler(this.btnDRCOK_Click);
            // 
            // btnDRCCancel
            // 
            this.btnDRCCancel.Location = new System.Drawing.Point(382, 563);
            this.btnDRCCancel.Name = "btnDRCCancel";
            this.btnDRCCancel.Size = new System.Drawing.Size(75, 23);
            this.btnDRCCancel.TabIndex = 4;
            this.btnDRCCancel.Text = "取消";
            this.btnDRCCancel.UseVisualStyleBackColor = true;
            this.btnDRCCancel.Click += new System.EventHandler(this.btnDRCCancel_Click);
            // 
            // gpbCurrMode
            // 
            this.gpbCurrMode.Controls.Add(this.cmBoxCurrMode);
            this.gpbCurrMode.Controls.Add(this.stxCurrMode);
            this.gpbCurrMode.Location = new System.Drawing.Point(24, 5);
            this.gpbCurrMode.Name = "gpbCurrMode";
            this.gpbCurrMode.Size = new System.Drawing.Size(471, 48);
            this.gpbCurrMode.TabIndex = 5;
            this.gpbCurrMode.TabStop = false;
            this.gpbCurrMode.Text = "电流模式";
            // 
            // cmBoxCurrMode
            // 
            this.cmBoxCurrMode.FormattingEnabled = true;
            this.cmBoxCurrMode.Location = new System.Drawing.Point(82, 18);
            this.cmBoxCurrMode.Name = "cmBoxCurrMode";
            this.cmBoxCurrMode.Size = new System.Drawing.Size(100, 20);
            this.cmBoxCurrMode.TabIndex = 1;
            this.cmBoxCurrMode.SelectedIndexChanged += new System.EventHandler(this.cmBoxCurrMode_SelectedIndexChanged);
            // 
            // stxCurrMode
            // 
            this.stxCurrMode.AutoSize = true;
            this.stxCurrMode.Location = new System.Drawing.Point(27, 22);
            this.stxCurrMode.Name = "stxCurrMode";
            this.stxCurrMode.Size = new System.Drawing.Size(29, 12);
            this.stxCurrMode.TabIndex = 0;
            this.stxCurrMode.Text = "模式";
            // 
            // DCRConfWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 595);
            this.Controls.Add(this.gpbCurrMode);
            this.Controls.Add(this.btnDRCCancel);
            this.Controls.Add(this.btnDRCOK);
            this.Controls.Add(this.gpbPulseTwo);
            this.Controls.Add(this.gpbRestTime);
            this.Controls.Add(this.gpbPulseOne);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DCRConfWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DCIR";
            this.Activated += new System.EventHandler(this.DCRConfWindow_Activated);
            this.Load += new System.EventHandler(this.DCRConfWindow_Load);
            this.gpbPulseOne.ResumeLayout(false);
            this.gpbPulseOne.PerformLayout();
            this.gpbRestTime.ResumeLayout(false);
            this.gpbRestTime.PerformLayout();
            this.gpbPulseTwo.ResumeLayout(false);
            this.gpbPulseTwo.PerformLayout();
            this.gpbCurrMode.ResumeLayout(false);
            this.gpbCurrMode.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
