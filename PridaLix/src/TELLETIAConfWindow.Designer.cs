namespace PridaLix
{
  partial class TELLETIAConfWindow
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "1",
            "",
            "",
            ""}, -1);
      System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "2",
            "",
            "",
            ""}, -1);
      System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "3",
            "",
            "",
            ""}, -1);
      System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "1",
            "",
            "",
            "",
            "",
            ""}, -1);
      System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            "2",
            "",
            "",
            "",
            "",
            ""}, -1);
      System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
            "3",
            "",
            "",
            "",
            "",
            ""}, -1);
      System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem(new string[] {
            "1",
            "",
            "",
            ""}, -1);
      System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem(new string[] {
            "2",
            "",
            "",
            ""}, -1);
      System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem(new string[] {
            "3",
            "",
            "",
            ""}, -1);
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TELLETIAConfWindow));
      this.btnTELLETIAConf1 = new System.Windows.Forms.Button();
      this.btnTELLETIAConf2 = new System.Windows.Forms.Button();
      this.gBoxVoltageBuildUp = new System.Windows.Forms.GroupBox();
      this.listVoltageBuildUp = new System.Windows.Forms.ListView();
      this.chPartIdx = new System.Windows.Forms.ColumnHeader();
      this.chVoltageLowLimit = new System.Windows.Forms.ColumnHeader();
      this.chVoltageUpLimit = new System.Windows.Forms.ColumnHeader();
      this.chTimeGaps = new System.Windows.Forms.ColumnHeader();
      this.chEqualCond = new System.Windows.Forms.ColumnHeader();
      this.chVoltageDValue = new System.Windows.Forms.ColumnHeader();
      this.rButtonBuildUpCapCut = new System.Windows.Forms.RadioButton();
      this.rButtonBuildUpVoltageCut = new System.Windows.Forms.RadioButton();
      this.cBoxVoltageBuildUpRate = new System.Windows.Forms.CheckBox();
      this.gBoxChargingVoltage = new System.Windows.Forms.GroupBox();
      this.tBoxVoltageLowLimit = new System.Windows.Forms.TextBox();
      this.tBoxVoltageUpLimit = new System.Windows.Forms.TextBox();
      this.tBoxChargingTime = new System.Windows.Forms.TextBox();
      this.txtVoltageLowLimitUnit = new System.Windows.Forms.Label();
      this.cBoxVoltageLowLimit = new System.Windows.Forms.CheckBox();
      this.txtVoltageUpLimitUnit = new System.Windows.Forms.Label();
      this.cBoxVoltageUpLimit = new System.Windows.Forms.CheckBox();
      this.txtChargingTimeUnit = new System.Windows.Forms.Label();
      this.cBoxChargingTime = new System.Windows.Forms.CheckBox();
      this.gBoxVoltageFluctuate = new System.Windows.Forms.GroupBox();
      this.tBoxVoltageFluctuateUpCount = new System.Windows.Forms.TextBox();
      this.cBoxVoltageFluctuateUpCount = new System.Windows.Forms.CheckBox();
      this.tBoxVoltageFluctuateLowCount = new System.Windows.Forms.TextBox();
      this.cBoxVoltageFluctuateLowCount = new System.Windows.Forms.CheckBox();
      this.listVoltageFluctuate = new System.Windows.Forms.ListView();
      this.chVoltageFluctuatePartIdx = new System.Windows.Forms.ColumnHeader();
      this.chVoltageFluctuateCapLowLimit = new System.Windows.Forms.ColumnHeader();
      this.chVoltageFluctuateCapUpLimit = new System.Windows.Forms.ColumnHeader();
      this.chVoltageFluctuateAbsoluteValue = new System.Windows.Forms.ColumnHeader();
      this.cBoxVoltageFluctuate = new System.Windows.Forms.CheckBox();
      this.gBoxVoltageJitter = new System.Windows.Forms.GroupBox();
      this.tBoxVoltageJitterLowLimit = new System.Windows.Forms.TextBox();
      this.VoltageJitterNoteMsg = new System.Windows.Forms.Label();
      this.txtVoltageJitterLowLimitUnit = new System.Windows.Forms.Label();
      this.cBoxVoltageJitterLowLimit = new System.Windows.Forms.CheckBox();
      this.gBoxCurrProtect = new System.Windows.Forms.GroupBox();
      this.tBoxPercentageValue = new System.Windows.Forms.TextBox();
      this.tBoxAbsoluteValue = new System.Windows.Forms.TextBox();
      this.txtCurrPercentageValue = new System.Windows.Forms.Label();
      this.txtCurrAbsoluteValue = new System.Windows.Forms.Label();
      this.txtPercentageValueUnit = new System.Windows.Forms.Label();
      this.cBoxCurrProtect = new System.Windows.Forms.CheckBox();
      this.txtAbsoluteValueUnit = new System.Windows.Forms.Label();
      this.gBoxVoltageDrop = new System.Windows.Forms.GroupBox();
      this.listVoltageDrop = new System.Windows.Forms.ListView();
      this.chDropPartIdx = new System.Windows.Forms.ColumnHeader();
      this.chDropVoltageLowLimit = new System.Windows.Forms.ColumnHeader();
      this.chDropVoltageUpLimit = new System.Windows.Forms.ColumnHeader();
      this.chDropTimeGaps = new System.Windows.Forms.ColumnHeader();
      this.chDropEqualCond = new System.Windows.Forms.ColumnHeader();
      this.chDropVoltageDValue = new System.Windows.Forms.ColumnHeader();
      this.rButtonDropCapCut = new System.Windows.Forms.RadioButton();
      this.rButtonDropVoltageCut = new System.Windows.Forms.RadioButton();
      this.cBoxVoltageDropRate = new System.Windows.Forms.CheckBox();
      this.gBoxVotageProtect = new System.Windows.Forms.GroupBox();
      this.tBoxVoltagePercentageValue = new System.Windows.Forms.TextBox();
      this.tBoxVoltageAbsoluteValue = new System.Windows.Forms.TextBox();
      this.txtVoltagePercentageValue = new System.Windows.Forms.Label();
      this.txtVoltageAbsoluteValue = new System.Windows.Forms.Label();
      this.txtVoltagePercentageValueUnit = new System.Windows.Forms.Label();
      this.cBoxVoltageProtect = new System.Windows.Forms.CheckBox();
      this.txtVoltageAbsoluteValueUnit = new System.Windows.Forms.Label();
      this.gBoxCurrFluctuate = new System.Windows.Forms.GroupBox();
      this.tBoxCurrFluctuateUpCount = new System.Windows.Forms.TextBox();
      this.cBoxCurrFluctuateUpCount = new System.Windows.Forms.CheckBox();
      this.listCurrFluctuate = new System.Windows.Forms.ListView();
      this.chCurrFluctuatePartIdx = new System.Windows.Forms.ColumnHeader();
      this.chCurrFluctuateCapLowLimit = new System.Windows.Forms.ColumnHeader();
      this.chCurrFluctuateCapUpLimit = new System.Windows.Forms.ColumnHeader();
      this.chCurrFluctuateCapAbsoluteValue = new System.Windows.Forms.ColumnHeader();
      this.cBoxCurrFluctuate = new System.Windows.Forms.CheckBox();
      this.gBoxVoltageBuildUp.SuspendLayout();
      this.gBoxChargingVoltage.SuspendLayout();
      this.gBoxVoltageFluctuate.SuspendLayout();
      this.gBoxVoltageJitter.SuspendLayout();
      this.gBoxCurrProtect.SuspendLayout();
      this.gBoxVoltageDrop.SuspendLayout();
      this.gBoxVotageProtect.SuspendLayout();
      this.gBoxCurrFluctuate.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnTELLETIAConf1
      // 
      this.btnTELLETIAConf1.Location = new System.Drawing.Point(4, 13);
      this.btnTELLETIAConf1.Name = "btnTELLETIAConf1";
      this.btnTELLETIAConf1.Size = new System.Drawing.Size(94, 23);
      this.btnTELLETIAConf1.TabIndex = 0;
      this.btnTELLETIAConf1.Text = "专业保护设置1";
      this.btnTELLETIAConf1.UseVisualStyleBackColor = true;
      this.btnTELLETIAConf1.Click += new System.EventHandler(this.btnTELLETIAConf1_Click);
      // 
      // btnTELLETIAConf2
      // 
      this.btnTELLETIAConf2.Location = new System.Drawing.Point(4, 43);
      this.btnTELLETIAConf2.Name = "btnTELLETIAConf2";
      this.btnTELLETIAConf2.Size = new System.Drawing.Size(94, 23);
      this.btnTELLETIAConf2.TabIndex = 1;
      this.btnTELLETIAConf2.Text = "专业保护设置2";
      this.btnTELLETIAConf2.UseVisualStyleBackColor = true;
      this.btnTELLETIAConf2.Click += new System.EventHandler(this.btnTELLETIACon2_Click);
      // 
      // gBoxVoltageBuildUp
      // 
      this.gBoxVoltageBuildUp.Controls.Add(this.listVoltageBuildUp);
      this.gBoxVoltageBuildUp.Controls.Add(this.rButtonBuildUpCapCut);
      this.gBoxVoltageBuildUp.Controls.Add(this.rButtonBuildUpVoltageCut);
      this.gBoxVoltageBuildUp.Controls.Add(this.cBoxVoltageBuildUpRate);
      this.gBoxVoltageBuildUp.Location = new System.Drawing.Point(119, 13);
      this.gBoxVoltageBuildUp.Name = "gBoxVoltageBuildUp";
      this.gBoxVoltageBuildUp.Size = new System.Drawing.Size(484, 143);
      this.gBoxVoltageBuildUp.TabIndex = 2;
      this.gBoxVoltageBuildUp.TabStop = false;
      this.gBoxVoltageBuildUp.Text = "电压上升";
      // 
      // listVoltageBuildUp
      // 
      this.listVoltageBuildUp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPartIdx,
            this.chVoltageLowLimit,
            this.chVoltageUpLimit,
            this.chTimeGaps,
            this.chEqualCond,
            this.chVoltageDValue});
      this.listVoltageBuildUp.FullRowSelect = true;
      this.listVoltageBuildUp.GridLines = true;
      this.listVoltageBuildUp.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.listVoltageBuildUp.Location = new System.Drawing.Point(15, 44);
      this.listVoltageBuildUp.Name = "listVoltageBuildUp";
      this.listVoltageBuildUp.Size = new System.Drawing.Size(454, 82);
      this.listVoltageBuildUp.TabIndex = 2;
      this.listVoltageBuildUp.UseCompatibleStateImageBehavior = false;
      this.listVoltageBuildUp.View = System.Windows.Forms.View.Details;
      this.listVoltageBuildUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listVoltageBuildUp_MouseUp);
      // 
      // chPartIdx
      // 
      this.chPartIdx.Text = "段号";
      this.chPartIdx.Width = 40;
      // 
      // chVoltageLowLimit
      // 
      this.chVoltageLowLimit.Text = "电压下限(V)";
      this.chVoltageLowLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chVoltageLowLimit.Width = 90;
      // 
      // chVoltageUpLimit
      // 
      this.chVoltageUpLimit.Text = "电压上限(V)";
      this.chVoltageUpLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chVoltageUpLimit.Width = 90;
      // 
      // chTimeGaps
      // 
      this.chTimeGaps.Text = "时间间隔(ms)";
      this.chTimeGaps.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chTimeGaps.Width = 85;
      // 
      // chEqualCond
      // 
      this.chEqualCond.Text = "<=或>=";
      this.chEqualCond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chEqualCond.Width = 70;
      // 
      // chVoltageDValue
      // 
      this.chVoltageDValue.Text = "△(V)";
      this.chVoltageDValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chVoltageDValue.Width = 70;
      // 
      // rButtonBuildUpCapCut
      // 
      this.rButtonBuildUpCapCut.AutoSize = true;
      this.rButtonBuildUpCapCut.Location = new System.Drawing.Point(356, 21);
      this.rButtonBuildUpCapCut.Name = "rButtonBuildUpCapCut";
      this.rButtonBuildUpCapCut.Size = new System.Drawing.Size(83, 16);
      this.rButtonBuildUpCapCut.TabIndex = 1;
      this.rButtonBuildUpCapCut.TabStop = true;
      this.rButtonBuildUpCapCut.Text = "按容量分段";
      this.rButtonBuildUpCapCut.UseVisualStyleBackColor = true;
      this.rButtonBuildUpCapCut.CheckedChanged += new System.EventHandler(this.rButtonBuildUpCut_CheckedChanged);
      // 
      // rButtonBuildUpVoltageCut
      // 
      this.rButtonBuildUpVoltageCut.AutoSize = true;
      this.rButtonBuildUpVoltageCut.Location = new System.Drawing.Point(227, 21);
      this.rButtonBuildUpVoltageCut.Name = "rButtonBuildUpVoltageCut";
      this.rButtonBuildUpVoltageCut.Size = new System.Drawing.Size(83, 16);
      this.rButtonBuildUpVoltageCut.TabIndex = 1;
      this.rButtonBuildUpVoltageCut.TabStop = true;
      this.rButtonBuildUpVoltageCut.Text = "按电压分段";
      this.rButtonBuildUpVoltageCut.UseVisualStyleBackColor = true;
      this.rButtonBuildUpVoltageCut.CheckedChanged += new System.EventHandler(this.rButtonBuildUpCut_CheckedChanged);
      // 
      // cBoxVoltageBuildUpRate
      // 
      this.cBoxVoltageBuildUpRate.AutoSize = true;
      this.cBoxVoltageBuildUpRate.Location = new System.Drawing.Point(15, 21);
      this.cBoxVoltageBuildUpRate.Name = "cBoxVoltageBuildUpRate";
      this.cBoxVoltageBuildUpRate.Size = new System.Drawing.Size(120, 16);
      this.cBoxVoltageBuildUpRate.TabIndex = 0;
      this.cBoxVoltageBuildUpRate.Text = "充电电压上升速率";
      this.cBoxVoltageBuildUpRate.UseVisualStyleBackColor = true;
      this.cBoxVoltageBuildUpRate.CheckedChanged += new System.EventHandler(this.cBoxVoltageBuildUpRate_CheckedChanged);
      // 
      // gBoxChargingVoltage
      // 
      this.gBoxChargingVoltage.Controls.Add(this.tBoxVoltageLowLimit);
      this.gBoxChargingVoltage.Controls.Add(this.tBoxVoltageUpLimit);
      this.gBoxChargingVoltage.Controls.Add(this.tBoxChargingTime);
      this.gBoxChargingVoltage.Controls.Add(this.txtVoltageLowLimitUnit);
      this.gBoxChargingVoltage.Controls.Add(this.cBoxVoltageLowLimit);
      this.gBoxChargingVoltage.Controls.Add(this.txtVoltageUpLimitUnit);
      this.gBoxChargingVoltage.Controls.Add(this.cBoxVoltageUpLimit);
      this.gBoxChargingVoltage.Controls.Add(this.txtChargingTimeUnit);
      this.gBoxChargingVoltage.Controls.Add(this.cBoxChargingTime);
      this.gBoxChargingVoltage.Location = new System.Drawing.Point(119, 163);
      this.gBoxChargingVoltage.Name = "gBoxChargingVoltage";
      this.gBoxChargingVoltage.Size = new System.Drawing.Size(231, 100);
      this.gBoxChargingVoltage.TabIndex = 3;
      this.gBoxChargingVoltage.TabStop = false;
      this.gBoxChargingVoltage.Text = "充电电压";
      // 
      // tBoxVoltageLowLimit
      // 
      this.tBoxVoltageLowLimit.Location = new System.Drawing.Point(104, 71);
      this.tBoxVoltageLowLimit.MaxLength = 10;
      this.tBoxVoltageLowLimit.Name = "tBoxVoltageLowLimit";
      this.tBoxVoltageLowLimit.Size = new System.Drawing.Size(88, 21);
      this.tBoxVoltageLowLimit.TabIndex = 7;
      this.tBoxVoltageLowLimit.TextChanged += new System.EventHandler(this.tBoxVoltageLowLimit_TextChanged);
      this.tBoxVoltageLowLimit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
      // 
      // tBoxVoltageUpLimit
      // 
      this.tBoxVoltageUpLimit.Location = new System.Drawing.Point(104, 44);
      this.tBoxVoltageUpLimit.MaxLength = 10;
      this.tBoxVoltageUpLimit.Name = "tBoxVoltageUpLimit";
      this.tBoxVoltageUpLimit.Size = new System.Drawing.Size(88, 21);
      this.tBoxVoltageUpLimit.TabIndex = 4;
      this.tBoxVoltageUpLimit.TextChanged += new System.EventHandler(this.tBoxVoltageUpLimit_TextChanged);
      this.tBoxVoltageUpLimit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
      // 
      // tBoxChargingTime
      // 
      this.tBoxChargingTime.Location = new System.Drawing.Point(104, 17);
      this.tBoxChargingTime.MaxLength = 5;
      this.tBoxChargingTime.Name = "tBoxChargingTime";
      this.tBoxChargingTime.Size = new System.Drawing.Size(88, 21);
      this.tBoxChargingTime.TabIndex = 1;
      this.tBoxChargingTime.TextChanged += new System.EventHandler(this.tBoxChargingTime_TextChanged);
      this.tBoxChargingTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
      // 
      // txtVoltageLowLimitUnit
      // 
      this.txtVoltageLowLimitUnit.AutoSize = true;
      this.txtVoltageLowLimitUnit.Location = new System.Drawing.Point(200, 76);
      this.txtVoltageLowLimitUnit.Name = "txtVoltageLowLimitUnit";
      this.txtVoltageLowLimitUnit.Size = new System.Drawing.Size(11, 12);
      this.txtVoltageLowLimitUnit.TabIndex = 8;
      this.txtVoltageLowLimitUnit.Text = "V";
      // 
      // cBoxVoltageLowLimit
      // 
      this.cBoxVoltageLowLimit.AutoSize = true;
      this.cBoxVoltageLowLimit.Location = new System.Drawing.Point(15, 74);
      this.cBoxVoltageLowLimit.Name = "cBoxVoltageLowLimit";
      this.cBoxVoltageLowLimit.Size = new System.Drawing.Size(72, 16);
      this.cBoxVoltageLowLimit.TabIndex = 6;
      this.cBoxVoltageLowLimit.Text = "电压下限";
      this.cBoxVoltageLowLimit.UseVisualStyleBackColor = true;
      this.cBoxVoltageLowLimit.CheckedChanged += new System.EventHandler(this.cBoxVoltageLowLimit_CheckedChanged);
      // 
      // txtVoltageUpLimitUnit
      // 
      this.txtVoltageUpLimitUnit.AutoSize = true;
      this.txtVoltageUpLimitUnit.Location = new System.Drawing.Point(200, 49);
      this.txtVoltageUpLimitUnit.Name = "txtVoltageUpLimitUnit";
      this.txtVoltageUpLimitUnit.Size = new System.Drawing.Size(11, 12);
      this.txtVoltageUpLimitUnit.TabIndex = 5;
      this.txtVoltageUpLimitUnit.Text = "V";
      // 
      // cBoxVoltageUpLimit
      // 
      this.cBoxVoltageUpLimit.AutoSize = true;
      this.cBoxVoltageUpLimit.Location = new System.Drawing.Point(15, 47);
      this.cBoxVoltageUpLimit.Name = "cBoxVoltageUpLimit";
      this.cBoxVoltageUpLimit.Size = new System.Drawing.Size(72, 16);
      this.cBoxVoltageUpLimit.TabIndex = 3;
      this.cBoxVoltageUpLimit.Text = "电压上限";
      this.cBoxVoltageUpLimit.UseVisualStyleBackColor = true;
      this.cBoxVoltageUpLimit.CheckedChanged += new System.EventHandler(this.cBoxVoltageUpLimit_CheckedChanged);
      // 
      // txtChargingTimeUnit
      // 
      this.txtChargingTimeUnit.AutoSize = true;
      this.txtChargingTimeUnit.Location = new System.Drawing.Point(200, 22);
      this.txtChargingTimeUnit.Name = "txtChargingTimeUnit";
      this.txtChargingTimeUnit.Size = new System.Drawing.Size(17, 12);
      this.txtChargingTimeUnit.TabIndex = 2;
      this.txtChargingTimeUnit.Text = "ms";
      // 
      // cBoxChargingTime
      // 
      this.cBoxChargingTime.AutoSize = true;
      this.cBoxChargingTime.Location = new System.Drawing.Point(15, 20);
      this.cBoxChargingTime.Name = "cBoxChargingTime";
      this.cBoxChargingTime.Size = new System.Drawing.Size(72, 16);
      this.cBoxChargingTime.TabIndex = 0;
      this.cBoxChargingTime.Text = "充电时间";
      this.cBoxChargingTime.UseVisualStyleBackColor = true;
      this.cBoxChargingTime.CheckedChanged += new System.EventHandler(this.cBoxChargingTime_CheckedChanged);
      // 
      // gBoxVoltageFluctuate
      // 
      this.gBoxVoltageFluctuate.Controls.Add(this.tBoxVoltageFluctuateUpCount);
      this.gBoxVoltageFluctuate.Controls.Add(this.cBoxVoltageFluctuateUpCount);
      this.gBoxVoltageFluctuate.Controls.Add(this.tBoxVoltageFluctuateLowCount);
      this.gBoxVoltageFluctuate.Controls.Add(this.cBoxVoltageFluctuateLowCount);
      this.gBoxVoltageFluctuate.Controls.Add(this.listVoltageFluctuate);
      this.gBoxVoltageFluctuate.Controls.Add(this.cBoxVoltageFluctuate);
      this.gBoxVoltageFluctuate.Location = new System.Drawing.Point(119, 286);
      this.gBoxVoltageFluctuate.Name = "gBoxVoltageFluctuate";
      this.gBoxVoltageFluctuate.Size = new System.Drawing.Size(484, 164);
      this.gBoxVoltageFluctuate.TabIndex = 2;
      this.gBoxVoltageFluctuate.TabStop = false;
      this.gBoxVoltageFluctuate.Text = "电压波动";
      // 
      // tBoxVoltageFluctuateUpCount
      // 
      this.tBoxVoltageFluctuateUpCount.Location = new System.Drawing.Point(395, 132);
      this.tBoxVoltageFluctuateUpCount.MaxLength = 10;
      this.tBoxVoltageFluctuateUpCount.Name = "tBoxVoltageFluctuateUpCount";
      this.tBoxVoltageFluctuateUpCount.Size = new System.Drawing.Size(67, 21);
      this.tBoxVoltageFluctuateUpCount.TabIndex = 9;
      this.tBoxVoltageFluctuateUpCount.TextChanged += new System.EventHandler(this.tBoxVoltageFluctuateUpCount_TextChanged);
      this.tBoxVoltageFluctuateUpCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
      // 
      // cBoxVoltageFluctuateUpCount
      // 
      this.cBoxVoltageFluctuateUpCount.AutoSize = true;
      this.cBoxVoltageFluctuateUpCount.Location = new System.Drawing.Point(244, 137);
      this.cBoxVoltageFluctuateUpCount.Name = "cBoxVoltageFluctuateUpCount";
      this.cBoxVoltageFluctuateUpCount.Size = new System.Drawing.Size(132, 16);
      this.cBoxVoltageFluctuateUpCount.TabIndex = 8;
      this.cBoxVoltageFluctuateUpCount.Text = "电压上升异常点个数";
      this.cBoxVoltageFluctuateUpCount.UseVisualStyleBackColor = true;
      this.cBoxVoltageFluctuateUpCount.CheckedChanged += new System.EventHandler(this.cBoxVoltageFluctuateUpCount_CheckedChanged);
      // 
      // tBoxVoltageFluctuateLowCount
      // 
      this.tBoxVoltageFluctuateLowCount.Location = new System.Drawing.Point(167, 132);
      this.tBoxVoltageFluctuateLowCount.MaxLength = 10;
      this.tBoxVoltageFluctuateLowCount.Name = "tBoxVoltageFluctuateLowCount";
      this.tBoxVoltageFluctuateLowCount.Size = new System.Drawing.Size(60, 21);
      this.tBoxVoltageFluctuateLowCount.TabIndex = 9;
      this.tBoxVoltageFluctuateLowCount.TextChanged += new System.EventHandler(this.tBoxVoltageFluctuateLowCount_TextChanged);
      this.tBoxVoltageFluctuateLowCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
      // 
      // cBoxVoltageFluctuateLowCount
      // 
      this.cBoxVoltageFluctuateLowCount.AutoSize = true;
      this.cBoxVoltageFluctuateLowCount.Location = new System.Drawing.Point(15, 137);
      this.cBoxVoltageFluctuateLowCount.Name = "cBoxVoltageFluctuateLowCount";
      this.cBoxVoltageFluctuateLowCount.Size = new System.Drawing.Size(132, 16);
      this.cBoxVoltageFluctuateLowCount.TabIndex = 8;
      this.cBoxVoltageFluctuateLowCount.Text = "电压下降异常点个数";
      this.cBoxVoltageFluctuateLowCount.UseVisualStyleBackColor = true;
      this.cBoxVoltageFluctuateLowCount.CheckedChanged += new System.EventHandler(this.cBoxVoltageFluctuateLowCount_CheckedChanged);
      // 
      // listVoltageFluctuate
      // 
      this.listVoltageFluctuate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVoltageFluctuatePartIdx,
            this.chVoltageFluctuateCapLowLimit,
            this.chVoltageFluctuateCapUpLimit,
            this.chVoltageFluctuateAbsoluteValue});
      this.listVoltageFluctuate.FullRowSelect = true;
      this.listVoltageFluctuate.GridLines = true;
      this.listVoltageFluctuate.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.listVoltageFluctuate.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
      this.listVoltageFluctuate.Location = new System.Drawing.Point(15, 42);
      this.listVoltageFluctuate.MultiSelect = false;
      this.listVoltageFluctuate.Name = "listVoltageFluctuate";
      this.listVoltageFluctuate.Size = new System.Drawing.Size(399, 81);
      this.listVoltageFluctuate.TabIndex = 1;
      this.listVoltageFluctuate.UseCompatibleStateImageBehavior = false;
      this.listVoltageFluctuate.View = System.Windows.Forms.View.Details;
      this.listVoltageFluctuate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listVoltageFluctuate_MouseUp);
      // 
      // chVoltageFluctuatePartIdx
      // 
      this.chVoltageFluctuatePartIdx.Text = "段号";
      this.chVoltageFluctuatePartIdx.Width = 40;
      // 
      // chVoltageFluctuateCapLowLimit
      // 
      this.chVoltageFluctuateCapLowLimit.Text = "容量下限(mAh)";
      this.chVoltageFluctuateCapLowLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chVoltageFluctuateCapLowLimit.Width = 120;
      // 
      // chVoltageFluctuateCapUpLimit
      // 
      this.chVoltageFluctuateCapUpLimit.Text = "容量上限(mAh)";
      this.chVoltageFluctuateCapUpLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chVoltageFluctuateCapUpLimit.Width = 120;
      // 
      // chVoltageFluctuateAbsoluteValue
      // 
      this.chVoltageFluctuateAbsoluteValue.Text = "绝对值(V)";
      this.chVoltageFluctuateAbsoluteValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chVoltageFluctuateAbsoluteValue.Width = 110;
      // 
      // cBoxVoltageFluctuate
      // 
      this.cBoxVoltageFluctuate.AutoSize = true;
      this.cBoxVoltageFluctuate.Location = new System.Drawing.Point(15, 20);
      this.cBoxVoltageFluctuate.Name = "cBoxVoltageFluctuate";
      this.cBoxVoltageFluctuate.Size = new System.Drawing.Size(96, 16);
      this.cBoxVoltageFluctuate.TabIndex = 0;
      this.cBoxVoltageFluctuate.Text = "电压波动偏差";
      this.cBoxVoltageFluctuate.UseVisualStyleBackColor = true;
      this.cBoxVoltageFluctuate.CheckedChanged += new System.EventHandler(this.cBoxVoltageFluctuate_CheckedChanged);
      // 
      // gBoxVoltageJitter
      // 
      this.gBoxVoltageJitter.Controls.Add(this.tBoxVoltageJitterLowLimit);
      this.gBoxVoltageJitter.Controls.Add(this.VoltageJitterNoteMsg);
      this.gBoxVoltageJitter.Controls.Add(this.txtVoltageJitterLowLimitUnit);
      this.gBoxVoltageJitter.Controls.Add(this.cBoxVoltageJitterLowLimit);
      this.gBoxVoltageJitter.Location = new System.Drawing.Point(119, 468);
      this.gBoxVoltageJitter.Name = "gBoxVoltageJitter";
      this.gBoxVoltageJitter.Size = new System.Drawing.Size(484, 51);
      this.gBoxVoltageJitter.TabIndex = 3;
      this.gBoxVoltageJitter.TabStop = false;
      this.gBoxVoltageJitter.Text = "电压跳动";
      // 
      // tBoxVoltageJitterLowLimit
      // 
      this.tBoxVoltageJitterLowLimit.Location = new System.Drawing.Point(126, 20);
      this.tBoxVoltageJitterLowLimit.MaxLength = 10;
      this.tBoxVoltageJitterLowLimit.Name = "tBoxVoltageJitterLowLimit";
      this.tBoxVoltageJitterLowLimit.Size = new System.Drawing.Size(66, 21);
      this.tBoxVoltageJitterLowLimit.TabIndex = 10;
      this.tBoxVoltageJitterLowLimit.TextChanged += new System.EventHandler(this.tBoxVoltageJitterLowLimit_TextChanged);
      this.tBoxVoltageJitterLowLimit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
      // 
      // VoltageJitterNoteMsg
      // 
      this.VoltageJitterNoteMsg.AutoSize = true;
      this.VoltageJitterNoteMsg.Location = new System.Drawing.Point(224, 25);
      this.VoltageJitterNoteMsg.Name = "VoltageJitterNoteMsg";
      this.VoltageJitterNoteMsg.Size = new System.Drawing.Size(221, 12);
      this.VoltageJitterNoteMsg.TabIndex = 11;
      this.VoltageJitterNoteMsg.Text = "(注: 若起始工步为搁置时,此参数无效!)";
      // 
      // txtVoltageJitterLowLimitUnit
      // 
      this.txtVoltageJitterLowLimitUnit.AutoSize = true;
      this.txtVoltageJitterLowLimitUnit.Location = new System.Drawing.Point(203, 25);
      this.txtVoltageJitterLowLimitUnit.Name = "txtVoltageJitterLowLimitUnit";
      this.txtVoltageJitterLowLimitUnit.Size = new System.Drawing.Size(11, 12);
      this.txtVoltageJitterLowLimitUnit.TabIndex = 11;
      this.txtVoltageJitterLowLimitUnit.Text = "V";
      // 
      // cBoxVoltageJitterLowLimit
      // 
      this.cBoxVoltageJitterLowLimit.AutoSize = true;
      this.cBoxVoltageJitterLowLimit.Location = new System.Drawing.Point(15, 23);
      this.cBoxVoltageJitterLowLimit.Name = "cBoxVoltageJitterLowLimit";
      this.cBoxVoltageJitterLowLimit.Size = new System.Drawing.Size(96, 16);
      this.cBoxVoltageJitterLowLimit.TabIndex = 9;
      this.cBoxVoltageJitterLowLimit.Text = "电压跳动差值";
      this.cBoxVoltageJitterLowLimit.UseVisualStyleBackColor = true;
      this.cBoxVoltageJitterLowLimit.CheckedChanged += new System.EventHandler(this.cBoxVoltageJitterLowLimit_CheckedChanged);
      // 
      // gBoxCurrProtect
      // 
      this.gBoxCurrProtect.Controls.Add(this.tBoxPercentageValue);
      this.gBoxCurrProtect.Controls.Add(this.tBoxAbsoluteValue);
      this.gBoxCurrProtect.Controls.Add(this.txtCurrPercentageValue);
      this.gBoxCurrProtect.Controls.Add(this.txtCurrAbsoluteValue);
      this.gBoxCurrProtect.Controls.Add(this.txtPercentageValueUnit);
      this.gBoxCurrProtect.Controls.Add(this.cBoxCurrProtect);
      this.gBoxCurrProtect.Controls.Add(this.txtAbsoluteValueUnit);
      this.gBoxCurrProtect.Location = new System.Drawing.Point(376, 163);
      this.gBoxCurrProtect.Name = "gBoxCurrProtect";
      this.gBoxCurrProtect.Size = new System.Drawing.Size(227, 100);
      this.gBoxCurrProtect.TabIndex = 3;
      this.gBoxCurrProtect.TabStop = false;
      // 
      // tBoxPercentageValue
      // 
      this.tBoxPercentageValue.Location = new System.Drawing.Point(103, 71);
      this.tBoxPercentageValue.MaxLength = 10;
      this.tBoxPercentageValue.Name = "tBoxPercentageValue";
      this.tBoxPercentageValue.Size = new System.Drawing.Size(84, 21);
      this.tBoxPercentageValue.TabIndex = 11;
      this.tBoxPercentageValue.TextChanged += new System.EventHandler(this.tBoxPercentageValue_TextChanged);
      this.tBoxPercentageValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
      // 
      // tBoxAbsoluteValue
      // 
      this.tBoxAbsoluteValue.Location = new System.Drawing.Point(103, 44);
      this.tBoxAbsoluteValue.MaxLength = 10;
      this.tBoxAbsoluteValue.Name = "tBoxAbsoluteValue";
      this.tBoxAbsoluteValue.Size = new System.Drawing.Size(84, 21);
      this.tBoxAbsoluteValue.TabIndex = 9;
      this.tBoxAbsoluteValue.TextChanged += new System.EventHandler(this.tBoxAbsoluteValue_TextChanged);
      this.tBoxAbsoluteValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
      // 
      // txtCurrPercentageValue
      // 
      this.txtCurrPercentageValue.AutoSize = true;
      this.txtCurrPercentageValue.Location = new System.Drawing.Point(13, 76);
      this.txtCurrPercentageValue.Name = "txtCurrPercentageValue";
      this.txtCurrPercentageValue.Size = new System.Drawing.Size(65, 12);
      this.txtCurrPercentageValue.TabIndex = 14;
      this.txtCurrPercentageValue.Text = "百分比设置";
      // 
      // txtCurrAbsoluteValue
      // 
      this.txtCurrAbsoluteValue.AutoSize = true;
      this.txtCurrAbsoluteValue.Location = new System.Drawing.Point(13, 49);
      this.txtCurrAbsoluteValue.Name = "txtCurrAbsoluteValue";
      this.txtCurrAbsoluteValue.Size = new System.Drawing.Size(65, 12);
      this.txtCurrAbsoluteValue.TabIndex = 13;
      this.txtCurrAbsoluteValue.Text = "绝对值设置";
      // 
      // txtPercentageValueUnit
      // 
      this.txtPercentageValueUnit.AutoSize = true;
      this.txtPercentageValueUnit.Location = new System.Drawing.Point(195, 76);
      this.txtPercentageValueUnit.Name = "txtPercentageValueUnit";
      this.txtPercentageValueUnit.Size = new System.Drawing.Size(11, 12);
      this.txtPercentageValueUnit.TabIndex = 12;
      this.txtPercentageValueUnit.Text = "%";
      // 
      // cBoxCurrProtect
      // 
      this.cBoxCurrProtect.AutoSize = true;
      this.cBoxCurrProtect.Location = new System.Drawing.Point(15, 20);
      this.cBoxCurrProtect.Name = "cBoxCurrProtect";
      this.cBoxCurrProtect.Size = new System.Drawing.Size(96, 16);
      this.cBoxCurrProtect.TabIndex = 1;
      this.cBoxCurrProtect.Text = "电流超差保护";
      this.cBoxCurrProtect.UseVisualStyleBackColor = true;
      this.cBoxCurrProtect.CheckedChanged += new System.EventHandler(this.cBoxCurrProtect_CheckedChanged);
      // 
      // txtAbsoluteValueUnit
      // 
      this.txtAbsoluteValueUnit.AutoSize = true;
      this.txtAbsoluteValueUnit.Location = new System.Drawing.Point(195, 49);
      this.txtAbsoluteValueUnit.Name = "txtAbsoluteValueUnit";
      this.txtAbsoluteValueUnit.Size = new System.Drawing.Size(17, 12);
      this.txtAbsoluteValueUnit.TabIndex = 10;
      this.txtAbsoluteValueUnit.Text = "mA";
      // 
      // gBoxVoltageDrop
      // 
      this.gBoxVoltageDrop.Controls.Add(this.listVoltageDrop);
      this.gBoxVoltageDrop.Controls.Add(this.rButtonDropCapCut);
      this.gBoxVoltageDrop.Controls.Add(this.rButtonDropVoltageCut);
      this.gBoxVoltageDrop.Controls.Add(this.cBoxVoltageDropRate);
      this.gBoxVoltageDrop.Location = new System.Drawing.Point(119, 13);
      this.gBoxVoltageDrop.Name = "gBoxVoltageDrop";
      this.gBoxVoltageDrop.Size = new System.Drawing.Size(484, 143);
      this.gBoxVoltageDrop.TabIndex = 3;
      this.gBoxVoltageDrop.TabStop = false;
      this.gBoxVoltageDrop.Text = "电压下降";
      // 
      // listVoltageDrop
      // 
      this.listVoltageDrop.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDropPartIdx,
            this.chDropVoltageLowLimit,
            this.chDropVoltageUpLimit,
            this.chDropTimeGaps,
            this.chDropEqualCond,
            this.chDropVoltageDValue});
      this.listVoltageDrop.FullRowSelect = true;
      this.listVoltageDrop.GridLines = true;
      this.listVoltageDrop.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.listVoltageDrop.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem4,
            listViewItem5,
            listViewItem6});
      this.listVoltageDrop.Location = new System.Drawing.Point(15, 44);
      this.listVoltageDrop.MultiSelect = false;
      this.listVoltageDrop.Name = "listVoltageDrop";
      this.listVoltageDrop.Size = new System.Drawing.Size(454, 82);
      this.listVoltageDrop.TabIndex = 2;
      this.listVoltageDrop.UseCompatibleStateImageBehavior = false;
      this.listVoltageDrop.View = System.Windows.Forms.View.Details;
      this.listVoltageDrop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listVoltageDrop_MouseUp);
      // 
      // chDropPartIdx
      // 
      this.chDropPartIdx.Text = "段号";
      this.chDropPartIdx.Width = 40;
      // 
      // chDropVoltageLowLimit
      // 
      this.chDropVoltageLowLimit.Text = "电压下限(V)";
      this.chDropVoltageLowLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chDropVoltageLowLimit.Width = 90;
      // 
      // chDropVoltageUpLimit
      // 
      this.chDropVoltageUpLimit.Text = "电压上限(V)";
      this.chDropVoltageUpLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chDropVoltageUpLimit.Width = 90;
      // 
      // chDropTimeGaps
      // 
      this.chDropTimeGaps.Text = "时间间隔(ms)";
      this.chDropTimeGaps.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chDropTimeGaps.Width = 85;
      // 
      // chDropEqualCond
      // 
      this.chDropEqualCond.Text = "<=或>=";
      this.chDropEqualCond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chDropEqualCond.Width = 70;
      // 
      // chDropVoltageDValue
      // 
      this.chDropVoltageDValue.Text = "△(V)";
      this.chDropVoltageDValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chDropVoltageDValue.Width = 70;
      // 
      // rButtonDropCapCut
      // 
      this.rButtonDropCapCut.AutoSize = true;
      this.rButtonDropCapCut.Location = new System.Drawing.Point(356, 21);
      this.rButtonDropCapCut.Name = "rButtonDropCapCut";
      this.rButtonDropCapCut.Size = new System.Drawing.Size(83, 16);
      this.rButtonDropCapCut.TabIndex = 1;
      this.rButtonDropCapCut.TabStop = true;
      this.rButtonDropCapCut.Text = "按容量分段";
      this.rButtonDropCapCut.UseVisualStyleBackColor = true;
      this.rButtonDropCapCut.CheckedChanged += new System.EventHandler(this.rButtonDropCut_CheckedChanged);
      // 
      // rButtonDropVoltageCut
      // 
      this.rButtonDropVoltageCut.AutoSize = true;
      this.rButtonDropVoltageCut.Location = new System.Drawing.Point(227, 21);
      this.rButtonDropVoltageCut.Name = "rButtonDropVoltageCut";
      this.rButtonDropVoltageCut.Size = new System.Drawing.Size(83, 16);
      this.rButtonDropVoltageCut.TabIndex = 1;
      this.rButtonDropVoltageCut.TabStop = true;
      this.rButtonDropVoltageCut.Text = "按电压分段";
      this.rButtonDropVoltageCut.UseVisualStyleBackColor = true;
      this.rButtonDropVoltageCut.CheckedChanged += new System.EventHandler(this.rButtonDropCut_CheckedChanged);
      // 
      // cBoxVoltageDropRate
      // 
      this.cBoxVoltageDropRate.AutoSize = true;
      this.cBoxVoltageDropRate.Location = new System.Drawing.Point(15, 21);
      this.cBoxVoltageDropRate.Name = "cBoxVoltageDropRate";
      this.cBoxVoltageDropRate.Size = new System.Drawing.Size(120, 16);
      this.cBoxVoltageDropRate.TabIndex = 0;
      this.cBoxVoltageDropRate.Text = "放电电压下降速率";
      this.cBoxVoltageDropRate.UseVisualStyleBackColor = true;
      this.cBoxVoltageDropRate.CheckedChanged += new System.EventHandler(this.cBoxVoltageDropRate_CheckedChanged);
      // 
      // gBoxVotageProtect
      // 
      this.gBoxVotageProtect.Controls.Add(this.tBoxVoltagePercentageValue);
      this.gBoxVotageProtect.Controls.Add(this.tBoxVoltageAbsoluteValue);
      this.gBoxVotageProtect.Controls.Add(this.txtVoltagePercentageValue);
      this.gBoxVotageProtect.Controls.Add(this.txtVoltageAbsoluteValue);
      this.gBoxVotageProtect.Controls.Add(this.txtVoltagePercentageValueUnit);
      this.gBoxVotageProtect.Controls.Add(this.cBoxVoltageProtect);
      this.gBoxVotageProtect.Controls.Add(this.txtVoltageAbsoluteValueUnit);
      this.gBoxVotageProtect.Location = new System.Drawing.Point(119, 163);
      this.gBoxVotageProtect.Name = "gBoxVotageProtect";
      this.gBoxVotageProtect.Size = new System.Drawing.Size(484, 100);
      this.gBoxVotageProtect.TabIndex = 15;
      this.gBoxVotageProtect.TabStop = false;
      // 
      // tBoxVoltagePercentageValue
      // 
      this.tBoxVoltagePercentageValue.Location = new System.Drawing.Point(104, 71);
      this.tBoxVoltagePercentageValue.MaxLength = 10;
      this.tBoxVoltagePercentageValue.Name = "tBoxVoltagePercentageValue";
      this.tBoxVoltagePercentageValue.Size = new System.Drawing.Size(83, 21);
      this.tBoxVoltagePercentageValue.TabIndex = 11;
      this.tBoxVoltagePercentageValue.TextChanged += new System.EventHandler(this.tBoxVoltagePercentageValue_TextChanged);
      this.tBoxVoltagePercentageValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
      // 
      // tBoxVoltageAbsoluteValue
      // 
      this.tBoxVoltageAbsoluteValue.Location = new System.Drawing.Point(104, 44);
      this.tBoxVoltageAbsoluteValue.MaxLength = 10;
      this.tBoxVoltageAbsoluteValue.Name = "tBoxVoltageAbsoluteValue";
      this.tBoxVoltageAbsoluteValue.Size = new System.Drawing.Size(83, 21);
      this.tBoxVoltageAbsoluteValue.TabIndex = 9;
      this.tBoxVoltageAbsoluteValue.TextChanged += new System.EventHandler(this.tBoxVoltageAbsoluteValue_TextChanged);
      this.tBoxVoltageAbsoluteValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
      // 
      // txtVoltagePercentageValue
      // 
      this.txtVoltagePercentageValue.AutoSize = true;
      this.txtVoltagePercentageValue.Location = new System.Drawing.Point(13, 76);
      this.txtVoltagePercentageValue.Name = "txtVoltagePercentageValue";
      this.txtVoltagePercentageValue.Size = new System.Drawing.Size(65, 12);
      this.txtVoltagePercentageValue.TabIndex = 14;
      this.txtVoltagePercentageValue.Text = "百分比设置";
      // 
      // txtVoltageAbsoluteValue
      // 
      this.txtVoltageAbsoluteValue.AutoSize = true;
      this.txtVoltageAbsoluteValue.Location = new System.Drawing.Point(13, 49);
      this.txtVoltageAbsoluteValue.Name = "txtVoltageAbsoluteValue";
      this.txtVoltageAbsoluteValue.Size = new System.Drawing.Size(65, 12);
      this.txtVoltageAbsoluteValue.TabIndex = 13;
      this.txtVoltageAbsoluteValue.Text = "绝对值设置";
      // 
      // txtVoltagePercentageValueUnit
      // 
      this.txtVoltagePercentageValueUnit.AutoSize = true;
      this.txtVoltagePercentageValueUnit.Location = new System.Drawing.Point(195, 76);
      this.txtVoltagePercentageValueUnit.Name = "txtVoltagePercentageValueUnit";
      this.txtVoltagePercentageValueUnit.Size = new System.Drawing.Size(11, 12);
      this.txtVoltagePercentageValueUnit.TabIndex = 12;
      this.txtVoltagePercentageValueUnit.Text = "%";
      // 
      // cBoxVoltageProtect
      // 
      this.cBoxVoltageProtect.AutoSize = true;
      this.cBoxVoltageProtect.Location = new System.Drawing.Point(15, 20);
      this.cBoxVoltageProtect.Name = "cBoxVoltageProtect";
      this.cBoxVoltageProtect.Size = new System.Drawing.Size(96, 16);
      this.cBoxVoltageProtect.TabIndex = 1;
      this.cBoxVoltageProtect.Text = "电压超差保护";
      this.cBoxVoltageProtect.UseVisualStyleBackColor = true;
      this.cBoxVoltageProtect.CheckedChanged += new System.EventHandler(this.cBoxVoltageProtect_CheckedChanged);
      // 
      // txtVoltageAbsoluteValueUnit
      // 
      this.txtVoltageAbsoluteValueUnit.AutoSize = true;
      this.txtVoltageAbsoluteValueUnit.Location = new System.Drawing.Point(195, 49);
      this.txtVoltageAbsoluteValueUnit.Name = "txtVoltageAbsoluteValueUnit";
      this.txtVoltageAbsoluteValueUnit.Size = new System.Drawing.Size(11, 12);
      this.txtVoltageAbsoluteValueUnit.TabIndex = 10;
      this.txtVoltageAbsoluteValueUnit.Text = "V";
      // 
      // gBoxCurrFluctuate
      // 
      this.gBoxCurrFluctuate.Controls.Add(this.tBoxCurrFluctuateUpCount);
      this.gBoxCurrFluctuate.Controls.Add(this.cBoxCurrFluctuateUpCount);
      this.gBoxCurrFluctuate.Controls.Add(this.listCurrFluctuate);
      this.gBoxCurrFluctuate.Controls.Add(this.cBoxCurrFluctuate);
      this.gBoxCurrFluctuate.Location = new System.Drawing.Point(119, 278);
      this.gBoxCurrFluctuate.Name = "gBoxCurrFluctuate";
      this.gBoxCurrFluctuate.Size = new System.Drawing.Size(484, 164);
      this.gBoxCurrFluctuate.TabIndex = 10;
      this.gBoxCurrFluctuate.TabStop = false;
      this.gBoxCurrFluctuate.Text = "电流波动";
      // 
      // tBoxCurrFluctuateUpCount
      // 
      this.tBoxCurrFluctuateUpCount.Location = new System.Drawing.Point(161, 132);
      this.tBoxCurrFluctuateUpCount.MaxLength = 10;
      this.tBoxCurrFluctuateUpCount.Name = "tBoxCurrFluctuateUpCount";
      this.tBoxCurrFluctuateUpCount.Size = new System.Drawing.Size(67, 21);
      this.tBoxCurrFluctuateUpCount.TabIndex = 9;
      this.tBoxCurrFluctuateUpCount.TextChanged += new System.EventHandler(this.tBoxCurrFluctuateUpCount_TextChanged);
      this.tBoxCurrFluctuateUpCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
      // 
      // cBoxCurrFluctuateUpCount
      // 
      this.cBoxCurrFluctuateUpCount.AutoSize = true;
      this.cBoxCurrFluctuateUpCount.Location = new System.Drawing.Point(15, 137);
      this.cBoxCurrFluctuateUpCount.Name = "cBoxCurrFluctuateUpCount";
      this.cBoxCurrFluctuateUpCount.Size = new System.Drawing.Size(132, 16);
      this.cBoxCurrFluctuateUpCount.TabIndex = 8;
      this.cBoxCurrFluctuateUpCount.Text = "电流上升异常点个数";
      this.cBoxCurrFluctuateUpCount.UseVisualStyleBackColor = true;
      this.cBoxCurrFluctuateUpCount.CheckedChanged += new System.EventHandler(this.cBoxCurrFluctuateUpCount_CheckedChanged);
      // 
      // listCurrFluctuate
      // 
      this.listCurrFluctuate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chCurrFluctuatePartIdx,
            this.chCurrFluctuateCapLowLimit,
            this.chCurrFluctuateCapUpLimit,
            this.chCurrFluctuateCapAbsoluteValue});
      this.listCurrFluctuate.FullRowSelect = true;
      this.listCurrFluctuate.GridLines = true;
      this.listCurrFluctuate.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.listCurrFluctuate.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem7,
            listViewItem8,
            listViewItem9});
      this.listCurrFluctuate.Location = new System.Drawing.Point(15, 42);
      this.listCurrFluctuate.MultiSelect = false;
      this.listCurrFluctuate.Name = "listCurrFluctuate";
      this.listCurrFluctuate.Size = new System.Drawing.Size(399, 81);
      this.listCurrFluctuate.TabIndex = 1;
      this.listCurrFluctuate.UseCompatibleStateImageBehavior = false;
      this.listCurrFluctuate.View = System.Windows.Forms.View.Details;
      this.listCurrFluctuate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listCurrFluctuate_MouseUp);
      // 
      // chCurrFluctuatePartIdx
      // 
      this.chCurrFluctuatePartIdx.Text = "段号";
      this.chCurrFluctuatePartIdx.Width = 40;
      // 
      // chCurrFluctuateCapLowLimit
      // 
      this.chCurrFluctuateCapLowLimit.Text = "容量下限(mAh)";
      this.chCurrFluctuateCapLowLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chCurrFluctuateCapLowLimit.Width = 120;
      // 
      // chCurrFluctuateCapUpLimit
      // 
      this.chCurrFluctuateCapUpLimit.Text = "容量上限(mAh)";
      this.chCurrFluctuateCapUpLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chCurrFluctuateCapUpLimit.Width = 120;
      // 
      // chCurrFluctuateCapAbsoluteValue
      // 
      this.chCurrFluctuateCapAbsoluteValue.Text = "绝对值(V)";
      this.chCurrFluctuateCapAbsoluteValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.chCurrFluctuateCapAbsoluteValue.Width = 110;
      // 
      // cBoxCurrFluctuate
      // 
      this.cBoxCurrFluctuate.AutoSize = true;
      this.cBoxCurrFluctuate.Location = new System.Drawing.Point(15, 20);
      this.cBoxCurrFluctuate.Name = "cBoxCurrFluctuate";
      this.cBoxCurrFluctuate.Size = new System.Drawing.Size(96, 16);
      this.cBoxCurrFluctuate.TabIndex = 0;
      this.cBoxCurrFluctuate.Text = "电流波动偏差";
      this.cBoxCurrFluctuate.UseVisualStyleBackColor = true;
      this.cBoxCurrFluctuate.CheckedChanged += new System.EventHandler(this.cBoxCurrFluctuate_CheckedChanged);
      // 
      // TELLETIAConfWindow
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(618, 530);
      this.Controls.Add(this.gBoxCurrFluctuate);
      this.Controls.Add(this.gBoxVotageProtect);
      this.Controls.Add(this.gBoxVoltageDrop);
      this.Controls.Add(this.gBoxVoltageJitter);
      this.Controls.Add(this.gBoxVoltageFluctuate);
      this.Controls.Add(this.gBoxCurrProtect);
      this.Controls.Add(this.gBoxChargingVoltage);
      this.Controls.Add(this.gBoxVoltageBuildUp);
      this.Controls.Add(this.btnTELLETIAConf2);
      this.Controls.Add(this.btnTELLETIAConf1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TELLETIAConfWindow";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "TELLETIAConfWindow";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TELLETIAConfWindow_FormClosing);
      this.Load += new System.EventHandler(this.TELLETIAConfWindow_Load);
      this.gBoxVoltageBuildUp.ResumeLayout(false);
      this.gBoxVoltageBuildUp.PerformLayout();
      this.gBoxChargingVoltage.ResumeLayout(false);
      this.gBoxChargingVoltage.PerformLayout();
      this.gBoxVoltageFluctuate.ResumeLayout(false);
      this.gBoxVoltageFluctuate.PerformLayout();
      this.gBoxVoltageJitter.ResumeLayout(false);
      this.gBoxVoltageJitter.PerformLayout();
      this.gBoxCurrProtect.ResumeLayout(false);
      this.gBoxCurrProtect.PerformLayout();
      this.gBoxVoltageDrop.ResumeLayout(false);
      this.gBoxVoltageDrop.PerformLayout();
      this.gBoxVotageProtect.ResumeLayout(false);
      this.gBoxVotageProtect.PerformLayout();
      this.gBoxCurrFluctuate.ResumeLayout(false);
      this.gBoxCurrFluctuate.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button btnTELLETIAConf1;
    private System.Windows.Forms.Button btnTELLETIAConf2;
    private System.Windows.Forms.GroupBox gBoxVoltageBuildUp;
    private System.Windows.Forms.GroupBox gBoxChargingVoltage;
    private System.Windows.Forms.GroupBox gBoxVoltageFluctuate;
    private System.Windows.Forms.GroupBox gBoxVoltageJitter;
    private System.Windows.Forms.GroupBox gBoxCurrProtect;
    private System.Windows.Forms.ListView listVoltageBuildUp;
    private System.Windows.Forms.ColumnHeader chPartIdx;
    private System.Windows.Forms.ColumnHeader chVoltageLowLimit;
    private System.Windows.Forms.ColumnHeader chVoltageUpLimit;
    private System.Windows.Forms.ColumnHeader chTimeGaps;
    private System.Windows.Forms.ColumnHeader chEqualCond;
    private System.Windows.Forms.ColumnHeader chVoltageDValue;
    private System.Windows.Forms.RadioButton rButtonBuildUpCapCut;
    private System.Windows.Forms.RadioButton rButtonBuildUpVoltageCut;
    private System.Windows.Forms.CheckBox cBoxVoltageBuildUpRate;
    private System.Windows.Forms.Label txtChargingTimeUnit;
    private System.Windows.Forms.TextBox tBoxChargingTime;
    private System.Windows.Forms.CheckBox cBoxChargingTime;
    private System.Windows.Forms.Label txtVoltageLowLimitUnit;
    private System.Windows.Forms.TextBox tBoxVoltageLowLimit;
    private System.Windows.Forms.CheckBox cBoxVoltageLowLimit;
    private System.Windows.Forms.Label txtVoltageUpLimitUnit;
    private System.Windows.Forms.TextBox tBoxVoltageUpLimit;
    private System.Windows.Forms.CheckBox cBoxVoltageUpLimit;
    private System.Windows.Forms.CheckBox cBoxVoltageFluctuate;
    private System.Windows.Forms.Label txtCurrPercentageValue;
    private System.Windows.Forms.Label txtCurrAbsoluteValue;
    private System.Windows.Forms.Label txtPercentageValueUnit;
    private System.Windows.Forms.CheckBox cBoxCurrProtect;
    private System.Windows.Forms.TextBox tBoxPercentageValue;
    private System.Windows.Forms.TextBox tBoxAbsoluteValue;
    private System.Windows.Forms.Label txtAbsoluteValueUnit;
    private System.Windows.Forms.TextBox tBoxVoltageFluctuateUpCount;
    private System.Windows.Forms.CheckBox cBoxVoltageFluctuateUpCount;
    private System.Windows.Forms.TextBox tBoxVoltageFluctuateLowCount;
    private System.Windows.Forms.CheckBox cBoxVoltageFluctuateLowCount;
    private System.Windows.Forms.ListView listVoltageFluctuate;
    private System.Windows.Forms.ColumnHeader chVoltageFluctuatePartIdx;
    private System.Windows.Forms.ColumnHeader chVoltageFluctuateCapLowLimit;
    private System.Windows.Forms.ColumnHeader chVoltageFluctuateCapUpLimit;
    private System.Windows.Forms.ColumnHeader chVoltageFluctuateAbsoluteValue;
    private System.Windows.Forms.Label VoltageJitterNoteMsg;
    private System.Windows.Forms.Label txtVoltageJitterLowLimitUnit;
    private System.Windows.Forms.CheckBox cBoxVoltageJitterLowLimit;
    private System.Windows.Forms.TextBox tBoxVoltageJitterLowLimit;
    private System.Windows.Forms.GroupBox gBoxVoltageDrop;
    private System.Windows.Forms.ListView listVoltageDrop;
    private System.Windows.Forms.ColumnHeader chDropPartIdx;
    private System.Windows.Forms.ColumnHeader chDropVoltageLowLimit;
    private System.Windows.Forms.ColumnHeader chDropVoltageUpLimit;
    private System.Windows.Forms.ColumnHeader chDropTimeGaps;
    private System.Windows.Forms.ColumnHeader chDropEqualCond;
    private System.Windows.Forms.ColumnHeader chDropVoltageDValue;
    private System.Windows.Forms.RadioButton rButtonDropCapCut;
    private System.Windows.Forms.RadioButton rButtonDropVoltageCut;
    private System.Windows.Forms.CheckBox cBoxVoltageDropRate;
    private System.Windows.Forms.GroupBox gBoxVotageProtect;
    private System.Windows.Forms.Label txtVoltagePercentageValue;
    private System.Windows.Forms.Label txtVoltageAbsoluteValue;
    private System.Windows.Forms.Label txtVoltagePercentageValueUnit;
    private System.Windows.Forms.CheckBox cBoxVoltageProtect;
    private System.Windows.Forms.TextBox tBoxVoltagePercentageValue;
    private System.Windows.Forms.TextBox tBoxVoltageAbsoluteValue;
    private System.Windows.Forms.Label txtVoltageAbsoluteValueUnit;
    private System.Windows.Forms.GroupBox gBoxCurrFluctuate;
    private System.Windows.Forms.TextBox tBoxCurrFluctuateUpCount;
    private System.Windows.Forms.CheckBox cBoxCurrFluctuateUpCount;
    private System.Windows.Forms.ListView listCurrFluctuate;
    private System.Windows.Forms.ColumnHeader chCurrFluctuatePartIdx;
    private System.Windows.Forms.ColumnHeader chCurrFluctuateCapLowLimit;
    private System.Windows.Forms.ColumnHeader chCurrFluctuateCapUpLimit;
    private System.Windows.Forms.ColumnHeader chCurrFluctuateCapAbsoluteValue;
    private System.Windows.Forms.CheckBox cBoxCurrFluctuate;
  }
}
