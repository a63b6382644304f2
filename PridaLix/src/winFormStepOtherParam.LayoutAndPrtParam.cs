/*
 * Partial form code for the step parameter dialog: it lays out three list views (end conditions,
 * output values, protection/recording limits), a save-type combo box and OK/Cancel buttons, and it
 * holds helpers that turn the protection/recording rows in m_prtAndRecParams into a StepInfoT.
 * Climate chamber rows are tracked as single bits 0x01 to 0x80 in nChamberParamIndex.
 * UpdateChamberParam rebuilds that mask from the rows, SetChamberParam claims a free bit for a
 * newly added row, and GetChamberParam picks a free bit for the row being edited while ignoring
 * that row's own bit. SetPrtParam runs last and writes the rows into the caller's step, leaving
 * out every item whose m_dictPrtParam entry is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace PridaLix
{
    public partial class winFormStepOtherParam : System.Windows.Forms.Form
    {
        #region 窗体的设计器生成代码

        #region Dispose方法
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is the container for non-control components such as the image list; it is
            // disposed only when Dispose is called from managed code.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call must run in both branches so the form's own window and child controls
            // are released.
            base.Dispose(disposing);
        }
        #endregion

        #region Windows窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFormStepOtherParam));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.listView_EndCond = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.imgListHight = new System.Windows.Forms.ImageList(this.components);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.listView_ModeArg = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.listView_PrtRecParam = new System.Windows.Forms.ListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.comboBox_SaveType = new System.Windows.Forms.ComboBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(12, 17);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(432, 397);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listView_EndCond);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(424, 371);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "截止条件";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // listView_EndCond
            // 
            this.listView_EndCond.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader14,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listView_EndCond.ForeColor = System.Drawing.SystemColors.WindowText;
            this.listView_EndCond.FullRowSelect = true;
            this.listView_EndCond.GridLines = true;
            this.listView_EndCond.HideSelection = false;
            this.listView_EndCond.Location = new System.Drawing.Point(0, 0);
            this.listView_EndCond.Name = "listView_EndCond";
            this.listView_EndCond.Size = new System.Drawing.Size(424, 371);
            this.listView_EndCond.SmallImageList = this.imgListHight;
            this.listView_EndCond.TabIndex = 0;
            this.listView_EndCond.UseCompatibleStateImageBehavior = false;
            this.listView_EndCond.View = System.Windows.Forms.View.Details;
            this.listView_EndCond.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView_EndCond_ColumnWidthChanging);
            this.listView_EndCond.Click += new System.EventHandler(this.listView_EndCond_Click);
            this.listView_EndCond.DoubleClick += new System.EventHandler(this.listView_EndCond_DoubleClick);
            this.listView_EndCond.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_EndCond_MouseDown);
            this.listView_EndCond.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.listView_EndCond_MouseWheel);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 0;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "截止参数";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 100;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "操作符";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader14.Width = 50;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "值";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "延时";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "动作";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader5.Width = 90;
            // 
            // imgListHight
            // 
            this.imgListHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListHight.ImageSize = new System.Drawing.Size(1, 21);
            this.imgListHight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.listView_ModeArg);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(424, 371);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "输出参数";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // listView_ModeArg
            // 
            this.listView_ModeArg.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.listView_ModeArg.ForeColor = System.Drawing.SystemColors.WindowText;
            this.listView_ModeArg.FullRowSelect = true;
            this.listView_ModeArg.GridLines = true;
            this.listView_ModeArg.HideSelection = false;
            this.listView_ModeArg.Location = new System.Drawing.Point(0, 0);
            this.listView_ModeArg.Name = "listView_ModeArg";
            this.listView_ModeArg.Size = new System.Drawing.Size(424, 371);
            this.listView_ModeArg.SmallImageList = this.imgListHight;
            this.listView_ModeArg.TabIndex = 0;
            this.listView_ModeArg.UseCompatibleStateImageBehavior = false;
            this.listView_ModeArg.View = System.Windows.Forms.View.Details;
            this.listView_ModeArg.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView_ModeArg_ColumnWidthChanging);
            this.listView_ModeArg.Click += new System.EventHandler(this.listView_ModeArg_Click);
            this.listView_ModeArg.DoubleClick += new System.EventHandler(this.listView_ModeArg_DoubleClick);
            this.listView_ModeArg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_ModeArg_MouseDown);
            this.listView_ModeArg.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.listView_ModeArg_MouseWheel);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Width = 0;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "工步参数";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader7.Width = 200;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "值";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader8.Width = 200;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.listView_PrtRecParam);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(424, 371);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "保护/记录条件";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // listView_PrtRecParam
            // 
            this.listView_PrtRecParam.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13});
            this.listView_PrtRecParam.ForeColor = System.Drawing.SystemColors.WindowText;
            this.listView_PrtRecParam.FullRowSelect = true;
            this.listView_PrtRecParam.GridLines = true;
            this.listView_PrtRecParam.HideSelection = false;
            this.listView_PrtRecParam.Location = new System.Drawing.Point(0, 0);
            this.listView_PrtRecParam.Name = "listView_PrtRecParam";
            this.listView_PrtRecParam.Size = new System.Drawing.Size(424, 371);
            this.listView_PrtRecParam.SmallImageList = this.imgListHight;
            this.listView_PrtRecParam.TabIndex = 0;
            this.listView_PrtRecParam.UseCompatibleStateImageBehavior = false;
            this.listView_PrtRecParam.View = System.Windows.Forms.View.Details;
            this.listView_PrtRecParam.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView_PrtRecParam_ColumnWidthChanging);
            this.listView_PrtRecParam.Click += new System.EventHandler(this.listView_PrtRecParam_Click);
            this.listView_PrtRecParam.DoubleClick += new System.EventHandler(this.listView_PrtRecParam_DoubleClick);
            this.listView_PrtRecParam.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_PrtRecParam_MouseDown);
            this.listView_PrtRecParam.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.listView_PrtRecParam_MouseWheel);
            // 
            // columnHeader9
            // 
            this.columnHeader9.Width = 0;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "保护/记录条件";
            this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader10.Width = 200;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "值";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader11.Width = 200;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "值";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader12.Width = 0;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "值";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader13.Width = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(6, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 415);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "当前工步：n xx工步";
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(282, 418);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(367, 418);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // comboBox_SaveType
            // 
            this.comboBox_SaveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SaveType.FormattingEnabled = true;
            this.comboBox_SaveType.Location = new System.Drawing.Point(6, 419);
            this.comboBox_SaveType.Name = "comboBox_SaveType";
            this.comboBox_SaveType.Size = new System.Drawing.Size(153, 20);
            this.comboBox_SaveType.TabIndex = 4;
            this.comboBox_SaveType.SelectedIndexChanged += new System.EventHandler(this.comboBox_SaveType_SelectedIndexChanged);
            // 
            // winFormStepOtherParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 443);
            this.Controls.Add(this.comboBox_SaveType);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(464, 482);
            this.MinimumSize = new System.Drawing.Size(464, 482);
            this.Name = "winFormStepOtherParam";
            this.Text = "工步其他参数";
            this.Load += new System.EventHandler(this.winFormStepOtherParam_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView listView_EndCond;
        private System.Windows.Forms.ListView listView_ModeArg;
        private System.Windows.Forms.ListView listView_PrtRecParam;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ImageList imgListHight;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.ComboBox comboBox_SaveType;

        #region 变量
        
        /// <summary>
        /// Static, so a single value is shared by every instance of this dialog and persists across
        /// openings; it starts at -1.
        /// </summary>
        private static int m_btCtrlBindRow = -1;

        /// <summary>
        /// Column indexes of the three lists; column 0 of each is a zero-width spacer.
        /// </summary>
        enum EnumEndCond_Clm
        {
            eEnd_Items = 0,
            eEnd_StopCond = 1,
            eEnd_StopOpr = 2,
            eEnd_EndTime = 4,
            eEnd_JumpWhere = 5,
        }
        enum EnumModeArgv_Clm
        {
            eStepParam_Value = 2,
        }
        enum EnumParamRecoardCond_Clm
        {
            eParamRec_Param = 1,
            eParamRec_Condition = 2,
        }

        /// <summary>
        /// The caller's step list, written back on OK; m_stepTCfg is the deep copy the dialog edits,
        /// so Cancel leaves the caller's steps as they were. m_nItemSimpleRow is the index of the
        /// edited step in it, and m_curritemSimple its rows (the step and its condition lines).
        /// </summary>
        private List<StepInfoT> m_stepTCfgSrc;
        private List<StepInfoT> m_stepTCfg = new List<StepInfoT>();
        private int m_nItemSimpleRow;
        private ITEM_VALUE_SIMPLE_STEP m_curritemSimple = new ITEM_VALUE_SIMPLE_STEP(0);
        /// <summary>
        /// Offsets (from m_nItemSimpleRow) of the rows listed on the end-condition tab, and the
        /// rows of the protection/recording tab.
        /// </summary>
        private List<int> m_listboEndCondRow = new List<int>();
        private List<PrtAndRecParam> m_prtAndRecParams = new List<PrtAndRecParam>();
        private int nChamberParamIndex = 0;

        private ucDefaultStepStyleWindow parentForm;
        private MsgSubPackTAddS msgPackAddS;
        private ConstomVarS addConstomVarS;
        private byte btVarMode;
        private ChlParamUnitVal mParamUnit;
        private CDefPrmPrt m_defPrmPrt;
        private SetSMBStS m_setSMBsts;
        /// <summary>
        /// Protection columns (keys 10 to 22, as the step list numbers them) that the step list
        /// shows itself; a true entry keeps that protection out of this dialog.
        /// </summary>
        private Dictionary<int, bool> m_dictPrtParam;
        private bool m_bReadOnly;
        public bool m_bStepFileEdit = false;
        private double fDefaultValue;
        private float fDefPrmVal;

        private int m_currRow = -1;
        private int m_currClm = -1;
        private int m_lastRow = -1;
        private int m_nRowCnt;
        private bool m_bEditing;
        private bool bStopCondCtrl = false;
        private List<Point> m_vptSelected = new List<Point>();
        private Point m_PointMouse;
        private MouseButtons m_MouseButton;
        private ulong u64TimeStepParam = 0;
        private uint uTimerOut = 500;

        //Components
        private ComboBox cbxStepParam = new ComboBox();
        private TextBox txtStepParam = new TextBox();
        private ComboBox cbxStopCond = new ComboBox();
        private List<EnumUnitType> listStopCond = new List<EnumUnitType>(0);
        private TextBox txtStopCond = new TextBox();
        private ComboBox cbxStopOpr = new ComboBox();
        private List<EnumCndStep_Operator> listStopOpr = new List<EnumCndStep_Operator>(0);
        private TextBox txtStopOpr = new TextBox();
        private TextBox txtEndTime = new TextBox();
        private ComboBox cbxJumpTo = new ComboBox();
        private List<TagCondActType> listJumpTo = new List<TagCondActType>(0);
        private ComboBox cbxPrtRecParam = new ComboBox();
        private List<EnumStepTPrmPos> listPrtRecParam = new List<EnumStepTPrmPos>(0);
        private TextBox txtPrtRecCond = new TextBox();

        private Color m_clkCbxBackColor = Color.FromArgb(152, 251, 152);
        private Color m_clkTxtBackColor = Color.FromArgb(144, 238, 144);
        private Color m_defRowBackColor;
        #endregion

        #region 函数
        /// <summary>
        /// Edits the step at nItemSimpleRow of stepTCfg: its end conditions, its output values and
        /// its protection/recording limits. The dialog works on a deep copy of the steps and puts
        /// it back into stepTCfg on OK.
        /// </summary>
        public winFormStepOtherParam(MsgSubPackTAddS msgPackAddS, ConstomVarS addConstomVarS, byte btVarMode,
            List<StepInfoT> stepTCfg, ChlParamUnitVal prmUnit, CDefPrmPrt defPrmPrt, bool bReadOnly, int nItemSimpleRow,
            SetSMBStS setSMBsts, ucDefaultStepStyleWindow parent, Dictionary<int, bool> dictPrtParam)
        {
            InitializeComponent();
            this.msgPackAddS = msgPackAddS;
            this.addConstomVarS = addConstomVarS;
            this.btVarMode = btVarMode;
            m_stepTCfgSrc = stepTCfg;
            for (int i = 0; i < stepTCfg.Count; i++)
            {
                StepInfoT stepT = null;
                stepTCfg[i].DeepCloneBySelf(ref stepT);
                m_stepTCfg.Add(stepT);
            }
            mParamUnit = prmUnit;
            m_defPrmPrt = defPrmPrt;
            m_bReadOnly = bReadOnly;
            m_nItemSimpleRow = nItemSimpleRow;
            m_setSMBsts = setSMBsts;
            parentForm = parent;
            m_dictPrtParam = dictPrtParam;
            fDefaultValue = parent.fDefaultValue;
            fDefPrmVal = parent.fDefPrmVal;
        }

        private void winFormStepOtherParam_Load(object sender, EventArgs e)
        {
            Text = multLangMng.GetLangStr(EnumLangID.Include_eUnit_OtherVar);
            tabPage1.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CutCon);
            tabPage2.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_OutPutParam);
            tabPage3.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Protect) + "/" + multLangMng.GetLangStr(EnumLangID.BuildTest_Record);
            columnHeader2.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CutCon);
            columnHeader14.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_OpeSym);
            columnHeader3.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);
            columnHeader4.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DelayTime);
            columnHeader5.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Jump);
            columnHeader7.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_StepPrmt);
            columnHeader8.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);
            columnHeader10.Text = tabPage3.Text;
            columnHeader11.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Val);
            button_OK.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_Curr_Cofm);
            button_Cancel.Text = multLangMng.GetLangStr(EnumLangID.SysCnfg_Curr_Cancle);
            comboBox_SaveType.Items.Add(multLangMng.GetLangStr(EnumLangID.BuildTest_ApplyToCurrStep));
            comboBox_SaveType.SelectedIndex = 0;
            groupBox1.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_gpbCurrStep) + m_stepTCfg[m_nItemSimpleRow].dwStepID
                + " " + Misc.EnumStepTypeToStr(m_stepTCfg[m_nItemSimpleRow].btStepType);
            m_defRowBackColor = listView_EndCond.BackColor;

            initDynamicCtrls();
            setSelectTSubItemDftValue();
            GetEndCondParamNum();
            GetPrtAndRecParamNum();
            listView_EndCond_DrawAllItems();
            listView_ModeArg_DrawAllItems();
            listView_PrtRecParam_DrawAllItems();
        }

        /// <summary>
        /// Writes the protection/recording rows into the step and hands the edited steps back to
        /// the caller's list.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            hideDynamicCtrls();
            if (!m_bReadOnly)
            {
                StepInfoT stepT = m_stepTCfg[m_nItemSimpleRow];
                SetPrtParam(ref stepT);
                m_stepTCfgSrc.Clear();
                m_stepTCfgSrc.AddRange(m_stepTCfg);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The only save type is the current step, so there is nothing to switch.
        /// </summary>
        private void comboBox_SaveType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            hideDynamicCtrls();
        }

        /// <summary>
        /// Row and column state belongs to one list, so it starts over on the newly shown tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_currRow = -1;
            m_currClm = -1;
            m_lastRow = -1;
            m_btCtrlBindRow = -1;
        }

        /// <summary>
        /// Number of output values of the step: one for single-setpoint steps, two (the step and
        /// its following condition line) for CC-CV, CP-CV and cycle steps.
        /// </summary>
        private int GetModeParamNum()
        {
            int nParamNum = 0;
            switch (m_curritemSimple.dwStepType)
            {
                case EnumStepType.stChgCurr:
                case EnumStepType.stDChgCurr:
                case EnumStepType.stChgVolt:
                case EnumStepType.stDChgVolt:
                case EnumStepType.stDChgPower:
                case EnumStepType.stChgPower:
                case EnumStepType.stDChgRes:
                case EnumStepType.stChgRes:
                    nParamNum = 1;
                    break;
                case EnumStepType.stCycle:
                case EnumStepType.stChgCurrVolt:
                case EnumStepType.stDChgCurrVolt:
                case EnumStepType.stChgPowerVolt:
                case EnumStepType.stDChgPowerVolt:
                    nParamNum = 2;
                    break;
            }
            return Math.Min(nParamNum, m_curritemSimple.m_ListSINGLEStep.Count);
        }

        private ListViewItem AddEmptyItem(ListView listView)
        {
            ListViewItem listItem = listView.Items.Add("");
            for (int j = 1; j < listView.Columns.Count; j++)
            {
                listItem.SubItems.Add("");
            }
            listItem.UseItemStyleForSubItems = false;
            return listItem;
        }

        private void listView_EndCond_DrawAllItems()
        {
            listView_EndCond.BeginUpdate();
            listView_EndCond.Items.Clear();
            for (int i = 0; i < m_listboEndCondRow.Count; i++)
            {
                ITEM_VALUE_SINGLE dataItem = m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[i]];
                ListViewItem listItem = AddEmptyItem(listView_EndCond);
                RefreshStepTText_ADV(ref dataItem, ref listItem, m_listboEndCondRow[i]);
                m_curritemSimple.m_ListSINGLEStep[m_listboEndCondRow[i]] = dataItem;
            }
            listView_EndCond.EndUpdate();
        }

        private void listView_ModeArg_DrawAllItems()
        {
            listView_ModeArg.BeginUpdate();
            listView_ModeArg.Items.Clear();
            int nParamNum = GetModeParamNum();
            for (int i = 0; i < nParamNum; i++)
            {
                ITEM_VALUE_SINGLE dataItem = m_curritemSimple.m_ListSINGLEStep[i];
                ListViewItem listItem = AddEmptyItem(listView_ModeArg);
                EnumUnitType eUnit = dataItem.modeArg;
                if (EnumUnitType.eUnit_Curr == dataItem.modeArg && mParamUnit.CurUnit > 0)
                    eUnit = (EnumUnitType)mParamUnit.CurUnit;
                else if (EnumUnitType.eUnit_Volt == dataItem.modeArg && mParamUnit.VolUnit > 0)
                    eUnit = (EnumUnitType)mParamUnit.VolUnit;
                else if (EnumUnitType.eUnit_Power == dataItem.modeArg && mParamUnit.PowerUnit > 0)
                    eUnit = (EnumUnitType)mParamUnit.PowerUnit;
                else if (EnumUnitType.eUnit_IR == dataItem.modeArg && mParamUnit.IRUnit > 0)
                    eUnit = (EnumUnitType)mParamUnit.IRUnit;
                listItem.SubItems[1].Text = Misc.EnumUnitTypeToStr(dataItem.modeArg) + Misc.UnitStrWithTag(eUnit);
                string strValue = "";
                if (dataItem.m_bModeArgValueSetVar)
                {
                    strValue = parentForm.getParamNameByID(m_stepTCfg[m_nItemSimpleRow + i].dwCtlParam);
                }
                else if ((dataItem.bitMap & bts_single_new.pos_modeParaValue) != 0)
                {
                    strValue = Misc.ChangeToString(dataItem.modeArgValue, eUnit);
                    strValue = Misc.TrimFloatStr(ref strValue);
                }
                listItem.SubItems[(int)EnumModeArgv_Clm.eStepParam_Value].Text = strValue;
            }
            listView_ModeArg.EndUpdate();
        }

        private void listView_PrtRecParam_DrawAllItems()
        {
            listView_PrtRecParam.BeginUpdate();
            listView_PrtRecParam.Items.Clear();
            StepInfoT stepT = m_stepTCfg[m_nItemSimpleRow];
            for (int i = 0; i < m_prtAndRecParams.Count; i++)
            {
                ListViewItem listItem = AddEmptyItem(listView_PrtRecParam);
                listItem.SubItems[(int)EnumParamRecoardCond_Clm.eParamRec_Param].Text = GetStepTPrmPosName(m_prtAndRecParams[i].dwParamType, m_prtAndRecParams[i].nChamberParam);
                listItem.SubItems[(int)EnumParamRecoardCond_Clm.eParamRec_Condition].Text = GetStepTPrmPosValue(m_prtAndRecParams[i].dwParamType, ref stepT, m_prtAndRecParams[i]);
            }
            listView_PrtRecParam.EndUpdate();
        }

        /// <summary>
        /// Builds a fresh StepInfoT from the protection/recording rows, then copies selected groups
        /// into the caller's step. Values that no row supplies keep whatever a new StepInfoT holds,
        /// so they overwrite the caller's old value when their group is copied.
        /// </summary>
        void SetPrtParam(ref StepInfoT mStepInfoT)		//检查工步配置结构体里的保护记录条件是否已经表格
        {
            // Working copy starts from default values, so only what the rows supply ends up
            // differing from a new StepInfoT.
            StepInfoT TempStepInfoT = new StepInfoT();
            // Rows are applied in list order, so if two rows share a parameter type, the later one
            // wins.
            for (int i = 0; i < m_prtAndRecParams.Count; i++)
            {
                switch (m_prtAndRecParams[i].dwParamType)
                {
                    // Seconds are scaled to microseconds and truncated by the ulong cast: 1.5 s
                    // gives 1500000, and 0.0000015 s gives 1.
                    case EnumStepTPrmPos.ePos_RcrTime:			//记录条件-时间 统一按us处理所以*1000000
                        TempStepInfoT.dRcrTimeValue = (ulong)(m_prtAndRecParams[i].dParamValue * 1000000);
                        // Every value taken from a row also has its matching bo...Type flag set to
                        // false. The flag and value are copied together below.
                        TempStepInfoT.boRcrTimeType = false;
                        break;			
                    case EnumStepTPrmPos.ePos_RcrVolt:			//记录条件-电压
                        TempStepInfoT.dRcrVoltValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boRcrVoltType = false;
                        break;
                    case EnumStepTPrmPos.ePos_RcrCurr:			//记录条件-电流
                        TempStepInfoT.dRcrCurrValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boRcrCurrType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtCurrUpper:		//电流保护-上限
                        TempStepInfoT.dPrtCurrUpperValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtCurrUpperType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtCurrLower:		//电流保护-下限
                        TempStepInfoT.dPrtCurrLowerValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtCurrLowerType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtVoltUpper:		//电压保护-上限
                        TempStepInfoT.dPrtVoltUpperValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtVoltUpperType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtVoltLower:		//电压保护-下限
                        TempStepInfoT.dPrtVoltLowerValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtVoltLowerType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtCapUpper:		//容量保护-上限
                        TempStepInfoT.dPrtCapUpperValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtCapUpperType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtEngUpper:		//能量保护-上限
                        TempStepInfoT.dPrtEngUpperValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtEngUpperType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtVoltInspect:	//电压检测保护-上限
                        TempStepInfoT.dPrtVoltInspectValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtVoltInspectType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtSingleVoltUpper:	//单节电压保护-上限
                        TempStepInfoT.dPrtSingleVoltUpperValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtSingleVoltUpperType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtSingleVoltLower:	//单节电压保护-下限
                        TempStepInfoT.dPrtSingleVoltLowerValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtSingleVoltLowerType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtTemptureUpper:	//温度保护-上限
                        TempStepInfoT.dPrtTemptureUpperValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtTemptureUpperType = false;
                        break;
                    case EnumStepTPrmPos.ePos_PrtTemptureLower:	//温度保护-下限
                        TempStepInfoT.dPrtTemptureLowerValue = m_prtAndRecParams[i].dParamValue;
                        TempStepInfoT.boPrtTemptureLowerType = false;
                        break;
                    // Voltage-difference protection is switched on only for a positive limit. A
                    // value of 0 or below stores the number but leaves both enable flags at their
                    // defaults.
                    case EnumStepTPrmPos.ePos_PrtVoltDiff:	    //压差保护
                        TempStepInfoT.mProfPrtParam.dTelletia_PrtVolAbs = m_prtAndRecParams[i].dParamValue;
                        if (TempStepInfoT.mProfPrtParam.dTelletia_PrtVolAbs > 0)
                        {
                            TempStepInfoT.mProfPrtParam.bTelletia_PrtVolProtect = true;
                            TempStepInfoT.mProfPrtParam.btProPrtEnable = 1;
                        }
                        break;
                    // Same rule as the voltage difference: a positive current tolerance sets
                    // bTelletia_CCPrtCurProtect and btProPrtEnable, while zero only stores the value.
                    case EnumStepTPrmPos.ePos_PrtCurrDiff:	    //容差保护
                        TempStepInfoT.mProfPrtParam.dTelletia_CCPrtCurAbs = m_prtAndRecParams[i].dParamValue;
                        if (TempStepInfoT.mProfPrtParam.dTelletia_CCPrtCurAbs > 0)
                        {
                            TempStepInfoT.mProfPrtParam.bTelletia_CCPrtCurProtect = true;
                            TempStepInfoT.mProfPrtParam.btProPrtEnable = 1;
                        }
                        break;
                    // nChamberParam must be exactly one of the single-bit values 1, 2, 4 … 128.
                    // Each maps to enable bit n where the value is 2^n; for example, 16 sets
                    // fHumidityUpper and bit 4. Any other value writes nothing.
                    case EnumStepTPrmPos.ePos_ChamberParam:     //温箱专属保护条件
                        if (m_prtAndRecParams[i].nChamberParam == 1)
                        {
                            TempStepInfoT.mChamberParam.fTempture = (float)m_prtAndRecParams[i].dParamValue;
                            TempStepInfoT.mChamberParam.SetEnableBit(0, true);
                        }
                        else if (m_prtAndRecParams[i].nChamberParam == 2)
                        {
                            TempStepInfoT.mChamberParam.fTemptureUpper = (float)m_prtAndRecParams[i].dParamValue;
                            TempStepInfoT.mChamberParam.SetEnableBit(1, true);
                        }
                        else if (m_prtAndRecParams[i].nChamberParam == 4)
                        {
                            TempStepInfoT.mChamberParam.fTemptureLower = (float)m_prtAndRecParams[i].dParamValue;
                            TempStepInfoT.mChamberParam.SetEnableBit(2, true);
                        }
                        else if (m_prtAndRecParams[i].nChamberParam == 8)
                        {
                            TempStepInfoT.mChamberParam.fHumidity = (float)m_prtAndRecParams[i].dParamValue;
                            TempStepInfoT.mChamberParam.SetEnableBit(3, true);
                        }
                        else if (m_prtAndRecParams[i].nChamberParam == 16)
                        {
                            TempStepInfoT.mChamberParam.fHumidityUpper = (float)m_prtAndRecParams[i].dParamValue;
                            TempStepInfoT.mChamberParam.SetEnableBit(4, true);
                        }
                        else if (m_prtAndRecParams[i].nChamberParam == 32)
                        {
                            TempStepInfoT.mChamberParam.fHumidityLower = (float)m_prtAndRecParams[i].dParamValue;
                            TempStepInfoT.mChamberParam.SetEnableBit(5, true);
                        }
                        else if (m_prtAndRecParams[i].nChamberParam == 64)
                        {
                            // Settling time is cast to uint, so fractions are dropped: 30.9
                            // becomes 30.
                            TempStepInfoT.mChamberParam.nSettlingtime = (uint)m_prtAndRecParams[i].dParamValue;
                            TempStepInfoT.mChamberParam.SetEnableBit(6, true);
                        }
                        else if (m_prtAndRecParams[i].nChamberParam == 128)
                        {
                            // The timeout is truncated to uint in the same way as the settling
                            // time.
                            TempStepInfoT.mChamberParam.nTimeOut = (uint)m_prtAndRecParams[i].dParamValue;
                            TempStepInfoT.mChamberParam.SetEnableBit(7, true);
                        }
                        break;
                }
            }

            // Each protection group, meaning the dw field, type flag and value, is copied only
            // when its m_dictPrtParam entry (keys 10 to 22) is false. When the entry is true, the
            // caller's existing value stays. The dw fields are never set by the loop, so they
            // carry whatever a new StepInfoT holds.
            if (!m_dictPrtParam[10])	//独立步骤允许编辑 电流保护-上限
            {
                mStepInfoT.dwPrtCurrUpper = TempStepInfoT.dwPrtCurrUpper;
                mStepInfoT.boPrtCurrUpperType = TempStepInfoT.boPrtCurrUpperType;
                mStepInfoT.dPrtCurrUpperValue = TempStepInfoT.dPrtCurrUpperValue;
            }
            if (!m_dictPrtParam[11])	//独立步骤允许编辑 电流保护-下限
            {
                mStepInfoT.dwPrtCurrLower = TempStepInfoT.dwPrtCurrLower;
                mStepInfoT.boPrtCurrLowerType = TempStepInfoT.boPrtCurrLowerType;
                mStepInfoT.dPrtCurrLowerValue = TempStepInfoT.dPrtCurrLowerValue;
            }
            if (!m_dictPrtParam[12])	//独立步骤允许编辑 电压保护-上限
            {
                mStepInfoT.dwPrtVoltUpper = TempStepInfoT.dwPrtVoltUpper;
                mStepInfoT.boPrtVoltUpperType = TempStepInfoT.boPrtVoltUpperType;
                mStepInfoT.dPrtVoltUpperValue = TempStepInfoT.dPrtVoltUpperValue;
            }
            if (!m_dictPrtParam[13])	//独立步骤允许编辑 电压保护-下限
            {
                mStepInfoT.dwPrtVoltLower = TempStepInfoT.dwPrtVoltLower;
                mStepInfoT.boPrtVoltLowerType = TempStepInfoT.boPrtVoltLowerType;
                mStepInfoT.dPrtVoltLowerValue = TempStepInfoT.dPrtVoltLowerValue;
            }
            if (!m_dictPrtParam[14])	//独立步骤允许编辑 容量保护-上限
            {
                mStepInfoT.dwPrtCapUpper = TempStepInfoT.dwPrtCapUpper;
                mStepInfoT.boPrtCapUpperType = TempStepInfoT.boPrtCapUpperType;
                mStepInfoT.dPrtCapUpperValue = TempStepInfoT.dPrtCapUpperValue;
            }
            if (!m_dictPrtParam[15])	//独立步骤允许编辑 能量保护-上限
            {
                mStepInfoT.dwPrtEngUpper = TempStepInfoT.dwPrtEngUpper;
                mStepInfoT.boPrtEngUpperType = TempStepInfoT.boPrtEngUpperType;
                mStepInfoT.dPrtEngUpperValue = TempStepInfoT.dPrtEngUpperValue;
            }
            if (!m_dictPrtParam[16])	//独立步骤允许编辑 电压检测保护-电压
            {
                mStepInfoT.dwPrtVoltInspect = TempStepInfoT.dwPrtVoltInspect;
                mStepInfoT.boPrtVoltInspectType = TempStepInfoT.boPrtVoltInspectType;
                mStepInfoT.dPrtVoltInspectValue = TempStepInfoT.dPrtVoltInspectValue;
            }
            if (!m_dictPrtParam[17])	//独立步骤允许编辑 单节电压保护-上限
            {
                mStepInfoT.dwPrtSingleVoltUpper = TempStepInfoT.dwPrtSingleVoltUpper;
                mStepInfoT.boPrtSingleVoltUpperType = TempStepInfoT.boPrtSingleVoltUpperType;
                mStepInfoT.dPrtSingleVoltUpperValue = TempStepInfoT.dPrtSingleVoltUpperValue;
            }
            if (!m_dictPrtParam[18])	//独立步骤允许编辑 单节电压保护-下限
            {
                mStepInfoT.dwPrtSingleVoltLower = TempStepInfoT.dwPrtSingleVoltLower;
                mStepInfoT.boPrtSingleVoltLowerType = TempStepInfoT.boPrtSingleVoltLowerType;
                mStepInfoT.dPrtSingleVoltLowerValue = TempStepInfoT.dPrtSingleVoltLowerValue;
            }
            if (!m_dictPrtParam[19])	//独立步骤允许编辑 温度保护-上限
            {
                mStepInfoT.dwPrtTemptureUpper = TempStepInfoT.dwPrtTemptureUpper;
                mStepInfoT.boPrtTemptureUpperType = TempStepInfoT.boPrtTemptureUpperType;
                mStepInfoT.dPrtTemptureUpperValue = TempStepInfoT.dPrtTemptureUpperValue;
            }
            if (!m_dictPrtParam[20])	//独立步骤允许编辑 温度保护-下限
            {
                mStepInfoT.dwPrtTemptureLower = TempStepInfoT.dwPrtTemptureLower;
                mStepInfoT.boPrtTemptureLowerType = TempStepInfoT.boPrtTemptureLowerType;
                mStepInfoT.dPrtTemptureLowerValue = TempStepInfoT.dPrtTemptureLowerValue;
            }
            // Copies both the limit and the protect flag. btProPrtEnable is only ever raised to 1
            // here, never lowered, so an earlier 1 survives even when this protection is now off.
            if (!m_dictPrtParam[21])	//独立步骤允许编辑 压差保护
            {
                mStepInfoT.mProfPrtParam.dTelletia_PrtVolAbs = TempStepInfoT.mProfPrtParam.dTelletia_PrtVolAbs;
                mStepInfoT.mProfPrtParam.bTelletia_PrtVolProtect = TempStepInfoT.mProfPrtParam.bTelletia_PrtVolProtect;
                if (mStepInfoT.mProfPrtParam.bTelletia_PrtVolProtect)
                {
                    mStepInfoT.mProfPrtParam.btProPrtEnable = 1;
                }
            }
            // Same pattern for current tolerance. btProPrtEnable is shared with the voltage
            // difference, so either one can leave it at 1.
            if (!m_dictPrtParam[22])	//独立步骤允许编辑 容差保护
            {
                mStepInfoT.mProfPrtParam.dTelletia_CCPrtCurAbs = TempStepInfoT.mProfPrtParam.dTelletia_CCPrtCurAbs;
                mStepInfoT.mProfPrtParam.bTelletia_CCPrtCurProtect = TempStepInfoT.mProfPrtParam.bTelletia_CCPrtCurProtect;
                if (mStepInfoT.mProfPrtParam.bTelletia_CCPrtCurProtect)
                {
                    mStepInfoT.mProfPrtParam.btProPrtEnable = 1;
                }
            }

            // Pulse steps keep their existing recording conditions. All other step types take the
            // time, voltage and current recording values from the rows.
            if (mStepInfoT.btStepType != EnumStepType.stPulse)		//脉冲小工步的记录条件不能修改
            {
                mStepInfoT.dwRcrVolt = TempStepInfoT.dwRcrVolt;
                mStepInfoT.boRcrVoltType = TempStepInfoT.boRcrVoltType;
                mStepInfoT.dRcrVoltValue = TempStepInfoT.dRcrVoltValue;
                mStepInfoT.dwRcrTime = TempStepInfoT.dwRcrTime;
                mStepInfoT.boRcrTimeType = TempStepInfoT.boRcrTimeType;
                mStepInfoT.dRcrTimeValue = TempStepInfoT.dRcrTimeValue;
                mStepInfoT.dwRcrCurr = TempStepInfoT.dwRcrCurr;
                mStepInfoT.boRcrCurrType = TempStepInfoT.boRcrCurrType;
                mStepInfoT.dRcrCurrValue = TempStepInfoT.dRcrCurrValue;
            }
            if (mStepInfoT.btStepType != EnumStepType.stPause || mStepInfoT.btStepType != EnumStepType.stCycle)
            {
                // The whole chamber structure is replaced, including its enable bits, so chamber
                // settings that no row supplies are replaced by a new StepInfoT's defaults.
                mStepInfoT.mChamberParam = TempStepInfoT.mChamberParam;
            }

        }

        /// <summary>
        /// KeyPress filter for numeric text boxes. It lets through digits, one decimal point,
        /// backspace and the control codes for Ctrl+A, C, V and X. Everything else, including '-',
        /// is discarded, so a negative number cannot be typed.
        /// </summary>
        private void itxtDecimalControl_KeyPress(object sender, KeyPressEventArgs e)//小数点控制函数
        {
            if(e.KeyChar != '\b'	//回格键
                && e.KeyChar != (char)'\x01'	//ctrl+a
                && e.KeyChar != (char)'\x03'	//ctrl+c
                && e.KeyChar != (char)'\x16'	//ctrl+v
                && e.KeyChar != (char)'\x18'	//ctrl+x
                && "1234567890.".IndexOf(e.KeyChar) == -1)
            {
                // Setting Handled stops the character from reaching the text box.
                e.Handled = true;
            }
            // Counts the dots already in the text box; typing '.' into "3.5" is rejected, while
            // typing '.' into "35" is accepted.
            if(Regex.Matches(((TextBox)sender).Text, "\\.").Count > 0 && '.' == e.KeyChar)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 获得当前时间戳，毫秒计算
        /// </summary>
        public ulong GetCurrentTimeUnix()
        {
            // Subtracts the 1970-01-01 epoch, converted to local time, from local now. Both sides
            // are local, so the difference is the elapsed time in milliseconds.
            TimeSpan cha = (System.DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)));
            // The ulong cast drops the fractional milliseconds.
            return (ulong)cha.TotalMilliseconds;
        }

        /// <summary>
        /// Finds a free chamber bit for the row being edited (m_currRow). nParamIndex is the bit
        /// position to start from and is advanced past taken bits. nIndex receives the chosen bit
        /// mask. If every bit from the start position up to 0x80 is taken, nParamIndex ends at 8
        /// and nIndex is left unchanged.
        /// </summary>
        public void GetChamberParam(ref int nIndex, ref int nParamIndex)
        {
            // OR of the chamber bits of every other row. The current row is excluded so that its
            // own bit counts as free when it is re-edited.
            int nParam = 0;
            for(int i = 0;i < m_prtAndRecParams.Count; i++)
            {
                if(i!=m_currRow && m_prtAndRecParams[i].nChamberParam!=0)
                {
                    nParam |= m_prtAndRecParams[i].nChamberParam;
                }
            }
            // The checks form a cascade: a taken bit increments nParamIndex so the next check
            // runs, and a free bit sets nIndex and stops the cascade. Example: start 0 and nParam
            // 0x03, then bits 0 and 1 are taken, nParamIndex reaches 2, and nIndex = 0x04.
            if(nParamIndex == 0)
            {
                if((nParam & 0x01)==0x01)
                {
                    nParamIndex++;
                }
                else
                {
                    nIndex = 0x01;
                }
            }
            if(nParamIndex == 1)
            {
                // (nParam & 0x02) >= 0x02 is true exactly when bit 0x02 is set, because the mask
                // leaves no other bits. The later checks work the same way.
                if ((nParam & 0x02) >= 0x02)
                {
                    nParamIndex++;
                }
                else
                {
                    nIndex = 0x0002;
                }
            }
            if (nParamIndex == 2)
            {
                if ((nParam & 0x04) >= 0x04)
                {
                    nParamIndex++;
                }
                else
                {
                    nIndex = 0x04;
                }
            }
            if (nParamIndex == 3)
            {
                if ((nParam & 0x08) >= 0x08)
                {
                    nParamIndex++;
                }
                else
                {
                    nIndex = 0x08;
                }
            }
            if (nParamIndex == 4)
            {
                if ((nParam & 0x10) >= 0x10)
                {
                    nParamIndex++;
                }
                else
                {
                    nIndex = 0x10;
                }
            }
            if (nParamIndex == 5)
            {
                if ((nParam & 0x20) >= 0x20)
                {
                    nParamIndex++;
                }
                else
                {
                    nIndex = 0x20;
                }
            }
            if (nParamIndex == 6)
            {
                if ((nParam & 0x40) >= 0x40)
                {
                    nParamIndex++;
                }
                else
                {
                    nIndex = 0x40;
                }
            }
            if (nParamIndex == 7)
            {
                if ((nParam & 0x80) >= 0x80)
                {
                    nParamIndex++;
                }
                else
                {
                    nIndex = 0x80;
                }
            }
        }

        /// <summary>
        /// Assigns a chamber bit to a newly added row and records it in nChamberParamIndex.
        /// nlistIndex is the row's position in listPrtRecParam. The number of chamber rows before
        /// it decides which of the still-free bits this row gets.
        /// </summary>
        public void SetChamberParam(ref int nIndex,int nlistIndex)
        {
            // Starts at 1 so that the row takes the (k+1)-th free bit when k chamber rows come
            // before it.
            int nParamIndex = 1;
            // Pause steps always get the timeout bit 0x80, whatever rows exist.
            if (m_stepTCfg[m_nItemSimpleRow].btStepType == EnumStepType.stPause)
            {
                nChamberParamIndex = 0x80;
                nChamberParamIndex |= 0x80;
                nIndex = 0x80;
                return;
            }
            // Counts only the chamber entries in listPrtRecParam that come before position
            // nlistIndex.
            for(int i= 0; i < nlistIndex; i++)
            {
                if(listPrtRecParam[i] == EnumStepTPrmPos.ePos_ChamberParam)
                {
                    nParamIndex++;
                }
            }
            // Each free bit, checked from 0x01 upward, uses up one count, and the bit that brings
            // the count to zero is claimed. Example: mask 0x01 and no earlier chamber rows gives
            // count 1, so 0x01 is skipped because it is set, and 0x02 is free, brings the count to
            // 0 and is claimed.
            if((nChamberParamIndex&0x01) != 0x01)
            {
                nParamIndex--;
                if(nParamIndex == 0)
                {
                    nChamberParamIndex |= 0x01;
                    nIndex = 0x01;
                    return;
                }
            }
            if ((nChamberParamIndex & 0x02) != 0x02)
            {
                nParamIndex--;
                if (nParamIndex == 0)
                {
                    nChamberParamIndex |= 0x02;
                    nIndex = 0x02;
                    return;
                }
            }
            if ((nChamberParamIndex & 0x04) != 0x04)
            {
                nParamIndex--;
                if (nParamIndex == 0)
                {
                    nChamberParamIndex |= 0x04;
                    nIndex = 0x04;
                    return;
                }
            }
            if ((nChamberParamIndex & 0x08) != 0x08)
            {
                nParamIndex--;
                if (nParamIndex == 0)
                {
                    nChamberParamIndex |= 0x08;
                    nIndex = 0x08;
                    return;
                }
            }
            if ((nChamberParamIndex & 0x10) != 0x10)
            {
                nParamIndex--;
                if (nParamIndex == 0)
                {
                    nChamberParamIndex |= 0x10;
                    nIndex = 0x10;
                    return;
                }
            }
            if ((nChamberParamIndex & 0x20) != 0x20)
            {
                nParamIndex--;
                if (nParamIndex == 0)
                {
                    nChamberParamIndex |= 0x20;
                    nIndex = 0x20;
                    return;
                }
            }
            if ((nChamberParamIndex & 0x40) != 0x40)
            {
                nParamIndex--;
                if (nParamIndex == 0)
                {
                    nChamberParamIndex |= 0x40;
                    nIndex = 0x40;
                    return;
                }
            }
            // If all eight bits are already set, or the count outlasts the free bits, the method
            // returns without changing nIndex or the mask.
            if ((nChamberParamIndex & 0x80) != 0x80)
            {
                nParamIndex--;
                if (nParamIndex == 0)
                {
                    nChamberParamIndex |= 0x80;
                    nIndex = 0x80;
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds nChamberParamIndex from the current rows. Clearing it first means a deleted
        /// row's bit becomes free again. Call it before SetChamberParam so that routine sees the
        /// real set of taken bits.
        /// </summary>
        public void UpdateChamberParam()
        {
            nChamberParamIndex = 0;
            for(int i=0;i<m_prtAndRecParams.Count;i++)
            {
                if (m_prtAndRecParams[i].dwParamType == EnumStepTPrmPos.ePos_ChamberParam)
                {
                    // Non-chamber rows are skipped, so any nChamberParam they hold never reaches
                    // the mask.
                    nChamberParamIndex |= m_prtAndRecParams[i].nChamberParam;
                }
            }
        }
        #endregion
    }
}
