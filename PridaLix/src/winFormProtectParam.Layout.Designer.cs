namespace PridaLix
{
    public partial class winFormProtectParam : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the four protection groups, each list pre-filled with segments 1–3.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
															"1",
															"",
															"",
															"",
															"",
															""}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
															"2",
															"",
															"",
															"",
															"",
															""}, -1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
															"3",
															"",
															"",
															"",
															"",
															""}, -1);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
															"1",
															"",
															"",
															""}, -1);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
															"2",
															"",
															"",
															""}, -1);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
															"3",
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
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem(new string[] {
															"1",
															"",
															"",
															"",
															"",
															""}, -1);
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem(new string[] {
															"2",
															"",
															"",
															"",
															"",
															""}, -1);
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem(new string[] {
															"3",
															"",
															"",
															"",
															"",
															""}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFormProtectParam));

			this.imgListHight = new System.Windows.Forms.ImageList(this.components);
			this.gpbProtList = new System.Windows.Forms.GroupBox();
			this.gpbVoltDChgDrop = new System.Windows.Forms.GroupBox();
			this.listVoltDChgDrop = new System.Windows.Forms.ListView();
			this.chDropPartIdx = new System.Windows.Forms.ColumnHeader();
			this.chDropVoltageLowLimit = new System.Windows.Forms.ColumnHeader();
			this.chDropVoltageUpLimit = new System.Windows.Forms.ColumnHeader();
			this.chDropTimeGaps = new System.Windows.Forms.ColumnHeader();
			this.chDropEqualCond = new System.Windows.Forms.ColumnHeader();
			this.chDropVoltageDValue = new System.Windows.Forms.ColumnHeader();
			this.imgListHightVoltDChgDrop = new System.Windows.Forms.ImageList(this.components);
			this.radioBtnCapCutDChgDrop = new System.Windows.Forms.RadioButton();
			this.radioBtnVoltCutDChgDrop = new System.Windows.Forms.RadioButton();
			this.checkVoltDChgDropRate = new System.Windows.Forms.CheckBox();
			this.gpbInspect = new System.Windows.Forms.GroupBox();
			this.txtCurrentPercent = new System.Windows.Forms.Label();
			this.tBoxCurrentPercent = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtVoltagePercent = new System.Windows.Forms.Label();
			this.tBoxVoltagePercent = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cBoxVoltageProtect = new System.Windows.Forms.CheckBox();
			this.txtVoltageAbsoluteValue = new System.Windows.Forms.Label();
			this.tBoxVoltageAbsoluteValue = new System.Windows.Forms.TextBox();
			this.txtVoltageAbsoluteValueUnit = new System.Windows.Forms.Label();
			this.cBoxCurrProtect = new System.Windows.Forms.CheckBox();
			this.txtCurrentAbsoluteValue = new System.Windows.Forms.Label();
			this.tBoxCurrentAbsoluteValue = new System.Windows.Forms.TextBox();
			this.txtAbsoluteValueUnit = new System.Windows.Forms.Label();
			this.gpbCurrFluctuate = new System.Windows.Forms.GroupBox();
			this.cBoxCurrFlucUpCnt = new System.Windows.Forms.CheckBox();
			this.tBoxCurrFlucUpCount = new System.Windows.Forms.TextBox();
			this.cBoxCurrFluctuate = new System.Windows.Forms.CheckBox();
			this.listCurrFluctuate = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.imgListHightCurrFluc = new System.Windows.Forms.ImageList(this.components);
			this.gpbVoltFluctuate = new System.Windows.Forms.GroupBox();
			this.btnfocus = new System.Windows.Forms.Button();
			this.cBoxVoltFlucUpCnt = new System.Windows.Forms.CheckBox();
			this.tBoxVoltFlucUpCount = new System.Windows.Forms.TextBox();
			this.cBoxVoltFluctuate = new System.Windows.Forms.CheckBox();
			this.listVoltFluctuate = new System.Windows.Forms.ListView();
			this.chVoltFluctuatePartIdx = new System.Windows.Forms.ColumnHeader();
			this.chVoltFluctuateCapLowLimit = new System.Windows.Forms.ColumnHeader();
			this.chVoltFluctuateCapUpLimit = new System.Windows.Forms.ColumnHeader();
			this.chVoltFluctuateCapAbsoluteValue = new System.Windows.Forms.ColumnHeader();
			this.imgListHightVoltFluc = new System.Windows.Forms.ImageList(this.components);
			this.gpbVoltChgUp = new System.Windows.Forms.GroupBox();
			this.listVoltChgUp = new System.Windows.Forms.ListView();
			this.chUpPartIdx = new System.Windows.Forms.ColumnHeader();
			this.chUpVoltageLowLimit = new System.Windows.Forms.ColumnHeader();
			this.chUpVoltageUpLimit = new System.Windows.Forms.ColumnHeader();
			this.chUpTimeGaps = new System.Windows.Forms.ColumnHeader();
			this.chUpEqualCond = new System.Windows.Forms.ColumnHeader();
			this.chUpVoltageDValue = new System.Windows.Forms.ColumnHeader();
			this.imgListHightVoltChgUp = new System.Windows.Forms.ImageList(this.components);
			this.radioBtnCapCutChgUp = new System.Windows.Forms.RadioButton();
			this.radioBtnVoltCutChgUp = new System.Windows.Forms.RadioButton();
			this.checkVoltChgUpRate = new System.Windows.Forms.CheckBox();
			this.gpbProtList.SuspendLayout();
			this.gpbVoltDChgDrop.SuspendLayout();
			this.gpbInspect.SuspendLayout();
			this.gpbCurrFluctuate.SuspendLayout();
			this.gpbVoltFluctuate.SuspendLayout();
			this.gpbVoltChgUp.SuspendLayout();
			this.SuspendLayout();
			this.imgListHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imgListHight.ImageSize = new System.Drawing.Size(1, 21);
			this.imgListHight.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// gpbProtList
			// 
			this.gpbProtList.Controls.Add(this.gpbVoltDChgDrop);
			this.gpbProtList.Controls.Add(this.gpbInspect);
			this.gpbProtList.Controls.Add(this.gpbCurrFluctuate);
			this.gpbProtList.Controls.Add(this.gpbVoltFluctuate);
			this.gpbProtList.Controls.Add(this.gpbVoltChgUp);
			this.gpbProtList.Location = new System.Drawing.Point(7, -1);
			this.gpbProtList.Name = "gpbProtList";
			this.gpbProtList.Size = new System.Drawing.Size(747, 608);
			this.gpbProtList.TabIndex = 0;
			this.gpbProtList.TabStop = false;
			// 
			// gpbVoltDChgDrop
			// 
			this.gpbVoltDChgDrop.Controls.Add(this.listVoltDChgDrop);
			this.gpbVoltDChgDrop.Controls.Add(this.radioBtnCapCutDChgDrop);
			this.gpbVoltDChgDrop.Controls.Add(this.radioBtnVoltCutDChgDrop);
			this.gpbVoltDChgDrop.Controls.Add(this.checkVoltDChgDropRate);
			this.gpbVoltDChgDrop.Location = new System.Drawing.Point(15, 143);
			this.gpbVoltDChgDrop.Name = "gpbVoltDChgDrop";
			this.gpbVoltDChgDrop.Size = new System.Drawing.Size(712, 120);
			this.gpbVoltDChgDrop.TabIndex = 3;
			this.gpbVoltDChgDrop.TabStop = false;
			this.gpbVoltDChgDrop.Text = "放电电压下降";
			// 
			// listVoltDChgDrop
			// 
			this.listVoltDChgDrop.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chDropPartIdx,
			this.chDropVoltageLowLimit,
			this.chDropVoltageUpLimit,
			this.chDropTimeGaps,
			this.chDropEqualCond,
			this.chDropVoltageDValue});
			this.listVoltDChgDrop.FullRowSelect = true;
			this.listVoltDChgDrop.GridLines = true;
			this.listVoltDChgDrop.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listVoltDChgDrop.HideSelection = false;
			this.listVoltDChgDrop.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
			listViewItem1,
			listViewItem2,
			listViewItem3});
			this.listVoltDChgDrop.Location = new System.Drawing.Point(6, 35);
			this.listVoltDChgDrop.MultiSelect = false;
			this.listVoltDChgDrop.Name = "listVoltDChgDrop";
			this.listVoltDChgDrop.Size = new System.Drawing.Size(700, 80);
			this.listVoltDChgDrop.SmallImageList = this.imgListHightVoltDChgDrop;
			this.listVoltDChgDrop.TabIndex = 2;
			this.listVoltDChgDrop.UseCompatibleStateImageBehavior = false;
			this.listVoltDChgDrop.View = System.Windows.Forms.View.Details;
			this.listVoltDChgDrop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listVoltDChgDrop_MouseUp);
			// 
			// chDropPartIdx
			// 
			this.chDropPartIdx.Text = "段号";
			this.chDropPartIdx.Width = 80;
			// 
			// chDropVoltageLowLimit
			// 
			this.chDropVoltageLowLimit.Text = "电压下限(V)";
			this.chDropVoltageLowLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDropVoltageLowLimit.Width = 120;
			// 
			// chDropVoltageUpLimit
			// 
			this.chDropVoltageUpLimit.Text = "电压上限(V)";
			this.chDropVoltageUpLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDropVoltageUpLimit.Width = 120;
			// 
			// chDropTimeGaps
			// 
			this.chDropTimeGaps.Text = "时间间隔(ms)";
			this.chDropTimeGaps.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDropTimeGaps.Width = 120;
			// 
			// chDropEqualCond
			// 
			this.chDropEqualCond.Text = "<=或>=";
			this.chDropEqualCond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDropEqualCond.Width = 120;
			// 
			// chDropVoltageDValue
			// 
			this.chDropVoltageDValue.Text = "△(V)";
			this.chDropVoltageDValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDropVoltageDValue.Width = 120;
			// 
			// imgListHightVoltDChgDrop
			// 
			this.imgListHightVoltDChgDrop.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imgListHightVoltDChgDrop.ImageSize = new System.Drawing.Size(1, 10);
			this.imgListHightVoltDChgDrop.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// radioBtnCapCutDChgDrop
			// 
			this.radioBtnCapCutDChgDrop.AutoSize = true;
			this.radioBtnCapCutDChgDrop.Location = new System.Drawing.Point(456, 16);
			this.radioBtnCapCutDChgDrop.Name = "radioBtnCapCutDChgDrop";
			this.radioBtnCapCutDChgDrop.Size = new System.Drawing.Size(83, 16);
			this.radioBtnCapCutDChgDrop.TabIndex = 2;
			this.radioBtnCapCutDChgDrop.TabStop = true;
			this.radioBtnCapCutDChgDrop.Text = "按容量分段";
			this.radioBtnCapCutDChgDrop.UseVisualStyleBackColor = true;
			this.radioBtnCapCutDChgDrop.CheckedChanged += new System.EventHandler(this.radioBtnCapCutDChgDrop_CheckedChanged);
			// 
			// radioBtnVoltCutDChgDrop
			// 
			this.radioBtnVoltCutDChgDrop.AutoSize = true;
			this.radioBtnVoltCutDChgDrop.Location = new System.Drawing.Point(239, 16);
			this.radioBtnVoltCutDChgDrop.Name = "radioBtnVoltCutDChgDrop";
			this.radioBtnVoltCutDChgDrop.Size = new System.Drawing.Size(83, 16);
			this.radioBtnVoltCutDChgDrop.TabIndex = 1;
			this.radioBtnVoltCutDChgDrop.TabStop = true;
			this.radioBtnVoltCutDChgDrop.Text = "按电压分段";
			this.radioBtnVoltCutDChgDrop.UseVisualStyleBackColor = true;
			this.radioBtnVoltCutDChgDrop.CheckedChanged += new System.EventHandler(this.radioBtnCapCutDChgDrop_CheckedChanged);
			// 
			// checkVoltDChgDropRate
			// 
			this.checkVoltDChgDropRate.AutoSize = true;
			this.checkVoltDChgDropRate.Location = new System.Drawing.Point(31, 16);
			this.checkVoltDChgDropRate.Name = "checkVoltDChgDropRate";
			this.checkVoltDChgDropRate.Size = new System.Drawing.Size(96, 16);
			this.checkVoltDChgDropRate.TabIndex = 0;
			this.checkVoltDChgDropRate.Text = "电压下降速率";
			this.checkVoltDChgDropRate.UseVisualStyleBackColor = true;
			this.checkVoltDChgDropRate.CheckedChanged += new System.EventHandler(this.checkVoltDChgDropRate_CheckedChanged);
			// 
			// gpbInspect
			// 
			this.gpbInspect.Controls.Add(this.txtCurrentPercent);
			this.gpbInspect.Controls.Add(this.tBoxCurrentPercent);
			this.gpbInspect.Controls.Add(this.label3);
			this.gpbInspect.Controls.Add(this.txtVoltagePercent);
			this.gpbInspect.Controls.Add(this.tBoxVoltagePercent);
			this.gpbInspect.Controls.Add(this.label2);
			this.gpbInspect.Controls.Add(this.cBoxVoltageProtect);
			this.gpbInspect.Controls.Add(this.txtVoltageAbsoluteValue);
			this.gpbInspect.Controls.Add(this.tBoxVoltageAbsoluteValue);
			this.gpbInspect.Controls.Add(this.txtVoltageAbsoluteValueUnit);
			this.gpbInspect.Controls.Add(this.cBoxCurrProtect);
			this.gpbInspect.Controls.Add(this.txtCurrentAbsoluteValue);
			this.gpbInspect.Controls.Add(this.tBoxCurrentAbsoluteValue);
			this.gpbInspect.Controls.Add(this.txtAbsoluteValueUnit);
			this.gpbInspect.Location = new System.Drawing.Point(15, 268);
			this.gpbInspect.Name = "gpbInspect";
			this.gpbInspect.Size = new System.Drawing.Size(712, 70);
			this.gpbInspect.TabIndex = 18;
			this.gpbInspect.TabStop = false;
			this.gpbInspect.Text = "超差保护";
			// 
			// txtCurrentPercent
			// 
			this.txtCurrentPercent.AutoSize = true;
			this.txtCurrentPercent.Location = new System.Drawing.Point(429, 48);
			this.txtCurrentPercent.Name = "txtCurrentPercent";
			this.txtCurrentPercent.Size = new System.Drawing.Size(65, 12);
			this.txtCurrentPercent.TabIndex = 19;
			this.txtCurrentPercent.Text = "百分比设置";
			// 
			// tBoxCurrentPercent
			// 

			this.tBoxCurrentPercent.Location = new System.Drawing.Point(512, 43);
			this.tBoxCurrentPercent.MaxLength = 10;
			this.tBoxCurrentPercent.Name = "tBoxCurrentPercent";
			this.tBoxCurrentPercent.Size = new System.Drawing.Size(80, 21);
			this.tBoxCurrentPercent.TabIndex = 17;
			this.tBoxCurrentPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tBoxCurrentPercent.TextChanged += new System.EventHandler(this.tBoxCurrentPercent_TextChanged);
			this.tBoxCurrentPercent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(604, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(11, 12);
			this.label3.TabIndex = 18;
			this.label3.Text = "%";
			// 
			// txtVoltagePercent
			// 
			this.txtVoltagePercent.AutoSize = true;
			this.txtVoltagePercent.Location = new System.Drawing.Point(430, 20);
			this.txtVoltagePercent.Name = "txtVoltagePercent";
			this.txtVoltagePercent.Size = new System.Drawing.Size(65, 12);
			this.txtVoltagePercent.TabIndex = 16;
			this.txtVoltagePercent.Text = "百分比设置";
			// 
			// tBoxVoltagePercent
			// 
			this.tBoxVoltagePercent.Location = new System.Drawing.Point(513, 16);
			this.tBoxVoltagePercent.MaxLength = 10;
			this.tBoxVoltagePercent.Name = "tBoxVoltagePercent";
			this.tBoxVoltagePercent.Size = new System.Drawing.Size(80, 21);
			this.tBoxVoltagePercent.TabIndex = 14;
			this.tBoxVoltagePercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tBoxVoltagePercent.TextChanged += new System.EventHandler(this.tBoxVoltagePercent_TextChanged);
			this.tBoxVoltagePercent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(605, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(11, 12);
			this.label2.TabIndex = 15;
			this.label2.Text = "%";
			// 
			// cBoxVoltageProtect
			// 
			this.cBoxVoltageProtect.AutoSize = true;
			this.cBoxVoltageProtect.Location = new System.Drawing.Point(75, 19);
			this.cBoxVoltageProtect.Name = "cBoxVoltageProtect";
			this.cBoxVoltageProtect.Size = new System.Drawing.Size(96, 16);
			this.cBoxVoltageProtect.TabIndex = 1;
			this.cBoxVoltageProtect.Text = "电压超差保护";
			this.cBoxVoltageProtect.UseVisualStyleBackColor = true;
			this.cBoxVoltageProtect.CheckedChanged += new System.EventHandler(this.cBoxVoltageProtect_CheckedChanged);
			// 
			// txtVoltageAbsoluteValue
			// 
			this.txtVoltageAbsoluteValue.AutoSize = true;
			this.txtVoltageAbsoluteValue.Location = new System.Drawing.Point(192, 20);
			this.txtVoltageAbsoluteValue.Name = "txtVoltageAbsoluteValue";
			this.txtVoltageAbsoluteValue.Size = new System.Drawing.Size(65, 12);
			this.txtVoltageAbsoluteValue.TabIndex = 13;
			this.txtVoltageAbsoluteValue.Text = "绝对值设置";
			// 
			// tBoxVoltageAbsoluteValue
			// 

			this.tBoxVoltageAbsoluteValue.Location = new System.Drawing.Point(277, 16);
			this.tBoxVoltageAbsoluteValue.MaxLength = 10;
			this.tBoxVoltageAbsoluteValue.Name = "tBoxVoltageAbsoluteValue";
			this.tBoxVoltageAbsoluteValue.Size = new System.Drawing.Size(80, 21);
			this.tBoxVoltageAbsoluteValue.TabIndex = 9;
			this.tBoxVoltageAbsoluteValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tBoxVoltageAbsoluteValue.TextChanged += new System.EventHandler(this.tBoxVoltageAbsoluteValue_TextChanged);
			this.tBoxVoltageAbsoluteValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
			// 
			// txtVoltageAbsoluteValueUnit
			// 
			this.txtVoltageAbsoluteValueUnit.AutoSize = true;
			this.txtVoltageAbsoluteValueUnit.Location = new System.Drawing.Point(373, 21);
			this.txtVoltageAbsoluteValueUnit.Name = "txtVoltageAbsoluteValueUnit";
			this.txtVoltageAbsoluteValueUnit.Size = new System.Drawing.Size(11, 12);
			this.txtVoltageAbsoluteValueUnit.TabIndex = 10;
			this.txtVoltageAbsoluteValueUnit.Text = "V";
			// 
			// cBoxCurrProtect
			// 
			this.cBoxCurrProtect.AutoSize = true;
			this.cBoxCurrProtect.Location = new System.Drawing.Point(74, 47);
			this.cBoxCurrProtect.Name = "cBoxCurrProtect";
			this.cBoxCurrProtect.Size = new System.Drawing.Size(96, 16);
			this.cBoxCurrProtect.TabIndex = 1;
			this.cBoxCurrProtect.Text = "电流超差保护";
			this.cBoxCurrProtect.UseVisualStyleBackColor = true;
			this.cBoxCurrProtect.CheckedChanged += new System.EventHandler(this.cBoxCurrProtect_CheckedChanged);
			// 
			// txtCurrentAbsoluteValue
			// 
			this.txtCurrentAbsoluteValue.AutoSize = true;
			this.txtCurrentAbsoluteValue.Location = new System.Drawing.Point(191, 48);
			this.txtCurrentAbsoluteValue.Name = "txtCurrentAbsoluteValue";
			this.txtCurrentAbsoluteValue.Size = new System.Drawing.Size(65, 12);
			this.txtCurrentAbsoluteValue.TabIndex = 13;
			this.txtCurrentAbsoluteValue.Text = "绝对值设置";
			// 
			// tBoxCurrentAbsoluteValue
			// 

			this.tBoxCurrentAbsoluteValue.Location = new System.Drawing.Point(276, 43);
			this.tBoxCurrentAbsoluteValue.MaxLength = 10;
			this.tBoxCurrentAbsoluteValue.Name = "tBoxCurrentAbsoluteValue";
			this.tBoxCurrentAbsoluteValue.Size = new System.Drawing.Size(84, 21);
			this.tBoxCurrentAbsoluteValue.TabIndex = 9;
			this.tBoxCurrentAbsoluteValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tBoxCurrentAbsoluteValue.TextChanged += new System.EventHandler(this.tBoxCurrentAbsoluteValue_TextChanged);
			this.tBoxCurrentAbsoluteValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
			// 
			// txtAbsoluteValueUnit
			// 
			this.txtAbsoluteValueUnit.AutoSize = true;
			this.txtAbsoluteValueUnit.Location = new System.Drawing.Point(372, 48);
			this.txtAbsoluteValueUnit.Name = "txtAbsoluteValueUnit";
			this.txtAbsoluteValueUnit.Size = new System.Drawing.Size(17, 12);
			this.txtAbsoluteValueUnit.TabIndex = 10;
			this.txtAbsoluteValueUnit.Text = "mA";
			// 
			// gpbCurrFluctuate
			// 
			this.gpbCurrFluctuate.Controls.Add(this.cBoxCurrFlucUpCnt);
			this.gpbCurrFluctuate.Controls.Add(this.tBoxCurrFlucUpCount);
			this.gpbCurrFluctuate.Controls.Add(this.cBoxCurrFluctuate);
			this.gpbCurrFluctuate.Controls.Add(this.listCurrFluctuate);
			this.gpbCurrFluctuate.Location = new System.Drawing.Point(15, 478);
			this.gpbCurrFluctuate.Name = "gpbCurrFluctuate";
			this.gpbCurrFluctuate.Size = new System.Drawing.Size(712, 124);
			this.gpbCurrFluctuate.TabIndex = 17;
			this.gpbCurrFluctuate.TabStop = false;
			this.gpbCurrFluctuate.Text = "电流波动";
			// 
			// cBoxCurrFlucUpCnt
			// 
			this.cBoxCurrFlucUpCnt.AutoSize = true;
			this.cBoxCurrFlucUpCnt.Location = new System.Drawing.Point(475, 45);
			this.cBoxCurrFlucUpCnt.Name = "cBoxCurrFlucUpCnt";
			this.cBoxCurrFlucUpCnt.Size = new System.Drawing.Size(108, 16);
			this.cBoxCurrFlucUpCnt.TabIndex = 15;
			this.cBoxCurrFlucUpCnt.Text = "电流异常点个数";
			this.cBoxCurrFlucUpCnt.UseVisualStyleBackColor = true;
			this.cBoxCurrFlucUpCnt.CheckedChanged += new System.EventHandler(this.cBoxCurrFlucUpCnt_CheckedChanged);
			// 
			// tBoxCurrFlucUpCount
			// 

			this.tBoxCurrFlucUpCount.Location = new System.Drawing.Point(623, 41);
			this.tBoxCurrFlucUpCount.MaxLength = 10;
			this.tBoxCurrFlucUpCount.Name = "tBoxCurrFlucUpCount";
			this.tBoxCurrFlucUpCount.Size = new System.Drawing.Size(67, 21);
			this.tBoxCurrFlucUpCount.TabIndex = 9;
			this.tBoxCurrFlucUpCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tBoxCurrFlucUpCount.TextChanged += new System.EventHandler(this.tBoxCurrFlucUpCount_TextChanged);
			this.tBoxCurrFlucUpCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
			this.tBoxCurrFlucUpCount.Leave += new System.EventHandler(this.CurrFlucUpCount_Leave);
			// 
			// cBoxCurrFluctuate
			// 
			this.cBoxCurrFluctuate.AutoSize = true;
			this.cBoxCurrFluctuate.Location = new System.Drawing.Point(22, 18);
			this.cBoxCurrFluctuate.Name = "cBoxCurrFluctuate";
			this.cBoxCurrFluctuate.Size = new System.Drawing.Size(96, 16);
			this.cBoxCurrFluctuate.TabIndex = 14;
			this.cBoxCurrFluctuate.Text = "电流波动偏差";
			this.cBoxCurrFluctuate.UseVisualStyleBackColor = true;
			this.cBoxCurrFluctuate.CheckedChanged += new System.EventHandler(this.cBoxCurrFluctuate_CheckedChanged);
			// 
			// listCurrFluctuate
			// 
			this.listCurrFluctuate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4});
			this.listCurrFluctuate.FullRowSelect = true;
			this.listCurrFluctuate.GridLines = true;
			this.listCurrFluctuate.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listCurrFluctuate.HideSelection = false;
			this.listCurrFluctuate.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
			listViewItem4,
			listViewItem5,
			listViewItem6});
			this.listCurrFluctuate.Location = new System.Drawing.Point(7, 37);
			this.listCurrFluctuate.MultiSelect = false;
			this.listCurrFluctuate.Name = "listCurrFluctuate";
			this.listCurrFluctuate.Size = new System.Drawing.Size(456, 81);
			this.listCurrFluctuate.SmallImageList = this.imgListHightCurrFluc;
			this.listCurrFluctuate.TabIndex = 1;
			this.listCurrFluctuate.UseCompatibleStateImageBehavior = false;
			this.listCurrFluctuate.View = System.Windows.Forms.View.Details;
			this.listCurrFluctuate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listCurrFluctuate_MouseUp);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "段号";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "容量下限(mAh)";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader2.Width = 120;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "容量上限(mAh)";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader3.Width = 120;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "绝对值(V)";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader4.Width = 120;
			// 
			// imgListHightCurrFluc
			// 
			this.imgListHightCurrFluc.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imgListHightCurrFluc.ImageSize = new System.Drawing.Size(1, 10);
			this.imgListHightCurrFluc.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// gpbVoltFluctuate
			// 
			this.gpbVoltFluctuate.Controls.Add(this.btnfocus);
			this.gpbVoltFluctuate.Controls.Add(this.cBoxVoltFlucUpCnt);
			this.gpbVoltFluctuate.Controls.Add(this.tBoxVoltFlucUpCount);
			this.gpbVoltFluctuate.Controls.Add(this.cBoxVoltFluctuate);
			this.gpbVoltFluctuate.Controls.Add(this.listVoltFluctuate);
			this.gpbVoltFluctuate.Location = new System.Drawing.Point(15, 345);
			this.gpbVoltFluctuate.Name = "gpbVoltFluctuate";
			this.gpbVoltFluctuate.Size = new System.Drawing.Size(712, 127);
			this.gpbVoltFluctuate.TabIndex = 13;
			this.gpbVoltFluctuate.TabStop = false;
			this.gpbVoltFluctuate.Text = "电压波动";
			// 
			// btnfocus
			// 
			this.btnfocus.Location = new System.Drawing.Point(512, 79);
			this.btnfocus.Name = "btnfocus";
			this.btnfocus.Size = new System.Drawing.Size(75, 23);
			this.btnfocus.TabIndex = 16;
			this.btnfocus.Text = "button1";
			this.btnfocus.UseVisualStyleBackColor = true;
			this.btnfocus.Visible = false;
			// 
			// cBoxVoltFlucUpCnt
			// 
			this.cBoxVoltFlucUpCnt.AutoSize = true;
			this.cBoxVoltFlucUpCnt.Location = new System.Drawing.Point(475, 46);
			this.cBoxVoltFlucUpCnt.Name = "cBoxVoltFlucUpCnt";
			this.cBoxVoltFlucUpCnt.Size = new System.Drawing.Size(108, 16);
			this.cBoxVoltFlucUpCnt.TabIndex = 15;
			this.cBoxVoltFlucUpCnt.Text = "电压异常点个数";
			this.cBoxVoltFlucUpCnt.UseVisualStyleBackColor = true;
			this.cBoxVoltFlucUpCnt.CheckedChanged += new System.EventHandler(this.cBoxVoltFlucUpCnt_CheckedChanged);
			// 
			// tBoxVoltFlucUpCount
			// 

			this.tBoxVoltFlucUpCount.Location = new System.Drawing.Point(623, 43);
			this.tBoxVoltFlucUpCount.MaxLength = 10;
			this.tBoxVoltFlucUpCount.Name = "tBoxVoltFlucUpCount";
			this.tBoxVoltFlucUpCount.Size = new System.Drawing.Size(67, 21);
			this.tBoxVoltFlucUpCount.TabIndex = 9;
			this.tBoxVoltFlucUpCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tBoxVoltFlucUpCount.TextChanged += new System.EventHandler(this.tBoxVoltFlucUpCount_TextChanged);
			this.tBoxVoltFlucUpCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
			this.tBoxVoltFlucUpCount.Leave += new System.EventHandler(this.VoltFlucUpCount_Leave);
			// 
			// cBoxVoltFluctuate
			// 
			this.cBoxVoltFluctuate.AutoSize = true;
			this.cBoxVoltFluctuate.Location = new System.Drawing.Point(22, 19);
			this.cBoxVoltFluctuate.Name = "cBoxVoltFluctuate";
			this.cBoxVoltFluctuate.Size = new System.Drawing.Size(96, 16);
			this.cBoxVoltFluctuate.TabIndex = 14;
			this.cBoxVoltFluctuate.Text = "电压波动偏差";
			this.cBoxVoltFluctuate.UseVisualStyleBackColor = true;
			this.cBoxVoltFluctuate.CheckedChanged += new System.EventHandler(this.cBoxVoltFluctuate_CheckedChanged);
			// 
			// listVoltFluctuate
			// 
			this.listVoltFluctuate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chVoltFluctuatePartIdx,
			this.chVoltFluctuateCapLowLimit,
			this.chVoltFluctuateCapUpLimit,
			this.chVoltFluctuateCapAbsoluteValue});
			this.listVoltFluctuate.FullRowSelect = true;
			this.listVoltFluctuate.GridLines = true;
			this.listVoltFluctuate.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listVoltFluctuate.HideSelection = false;
			this.listVoltFluctuate.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
			listViewItem7,
			listViewItem8,
			listViewItem9});
			this.listVoltFluctuate.Location = new System.Drawing.Point(6, 39);
			this.listVoltFluctuate.MultiSelect = false;
			this.listVoltFluctuate.Name = "listVoltFluctuate";
			this.listVoltFluctuate.Size = new System.Drawing.Size(456, 81);
			this.listVoltFluctuate.SmallImageList = this.imgListHightVoltFluc;
			this.listVoltFluctuate.TabIndex = 1;
			this.listVoltFluctuate.UseCompatibleStateImageBehavior = false;
			this.listVoltFluctuate.View = System.Windows.Forms.View.Details;
			this.listVoltFluctuate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listVoltFluctuate_MouseUp);
			// 
			// chVoltFluctuatePartIdx
			// 
			this.chVoltFluctuatePartIdx.Text = "段号";
			this.chVoltFluctuatePartIdx.Width = 80;
			// 
			// chVoltFluctuateCapLowLimit
			// 
			this.chVoltFluctuateCapLowLimit.Text = "容量下限(mAh)";
			this.chVoltFluctuateCapLowLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chVoltFluctuateCapLowLimit.Width = 120;
			// 
			// chVoltFluctuateCapUpLimit
			// 
			this.chVoltFluctuateCapUpLimit.Text = "容量上限(mAh)";
			this.chVoltFluctuateCapUpLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chVoltFluctuateCapUpLimit.Width = 120;
			// 
			// chVoltFluctuateCapAbsoluteValue
			// 
			this.chVoltFluctuateCapAbsoluteValue.Text = "绝对值(V)";
			this.chVoltFluctuateCapAbsoluteValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chVoltFluctuateCapAbsoluteValue.Width = 120;
			// 
			// imgListHightVoltFluc
			// 
			this.imgListHightVoltFluc.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imgListHightVoltFluc.ImageSize = new System.Drawing.Size(1, 10);
			this.imgListHightVoltFluc.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// gpbVoltChgUp
			// 
			this.gpbVoltChgUp.Controls.Add(this.listVoltChgUp);
			this.gpbVoltChgUp.Controls.Add(this.radioBtnCapCutChgUp);
			this.gpbVoltChgUp.Controls.Add(this.radioBtnVoltCutChgUp);
			this.gpbVoltChgUp.Controls.Add(this.checkVoltChgUpRate);
			this.gpbVoltChgUp.Location = new System.Drawing.Point(15, 20);
			this.gpbVoltChgUp.Name = "gpbVoltChgUp";
			this.gpbVoltChgUp.Size = new System.Drawing.Size(712, 120);
			this.gpbVoltChgUp.TabIndex = 0;
			this.gpbVoltChgUp.TabStop = false;
			this.gpbVoltChgUp.Text = "充电电压上升";
			// 
			// listVoltChgUp
			// 
			this.listVoltChgUp.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chUpPartIdx,
			this.chUpVoltageLowLimit,
			this.chUpVoltageUpLimit,
			this.chUpTimeGaps,
			this.chUpEqualCond,
			this.chUpVoltageDValue});
			this.listVoltChgUp.GridLines = true;
			this.listVoltChgUp.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listVoltChgUp.HideSelection = false;
			this.listVoltChgUp.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
			listViewItem10,
			listViewItem11,
			listViewItem12});
			this.listVoltChgUp.Location = new System.Drawing.Point(6, 35);
			this.listVoltChgUp.MultiSelect = false;
			this.listVoltChgUp.Name = "listVoltChgUp";
			this.listVoltChgUp.Size = new System.Drawing.Size(700, 80);
			this.listVoltChgUp.SmallImageList = this.imgListHightVoltChgUp;
			this.listVoltChgUp.TabIndex = 2;
			this.listVoltChgUp.UseCompatibleStateImageBehavior = false;
			this.listVoltChgUp.View = System.Windows.Forms.View.Details;
			this.listVoltChgUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listVoltageChgUp_MouseUp);
			// 
			// chUpPartIdx
			// 
			this.chUpPartIdx.Text = "段号";
			this.chUpPartIdx.Width = 80;
			// 
			// chUpVoltageLowLimit
			// 
			this.chUpVoltageLowLimit.Text = "电压下限(V)";
			this.chUpVoltageLowLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chUpVoltageLowLimit.Width = 120;
			// 
			// chUpVoltageUpLimit
			// 
			this.chUpVoltageUpLimit.Text = "电压上限(V)";
			this.chUpVoltageUpLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chUpVoltageUpLimit.Width = 120;
			// 
			// chUpTimeGaps
			// 
			this.chUpTimeGaps.Text = "时间间隔(ms)";
			this.chUpTimeGaps.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chUpTimeGaps.Width = 120;
			// 
			// chUpEqualCond
			// 
			this.chUpEqualCond.Text = "<=或>=";
			this.chUpEqualCond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chUpEqualCond.Width = 120;
			// 
			// chUpVoltageDValue
			// 
			this.chUpVoltageDValue.Text = "△(V)";
			this.chUpVoltageDValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chUpVoltageDValue.Width = 120;
			// 
			// imgListHightVoltChgUp
			// 
			this.imgListHightVoltChgUp.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imgListHightVoltChgUp.ImageSize = new System.Drawing.Size(1, 10);
			this.imgListHightVoltChgUp.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// radioBtnCapCutChgUp
			// 
			this.radioBtnCapCutChgUp.AutoSize = true;
			this.radioBtnCapCutChgUp.Location = new System.Drawing.Point(456, 16);
			this.radioBtnCapCutChgUp.Name = "radioBtnCapCutChgUp";
			this.radioBtnCapCutChgUp.Size = new System.Drawing.Size(83, 16);
			this.radioBtnCapCutChgUp.TabIndex = 2;
			this.radioBtnCapCutChgUp.TabStop = true;
			this.radioBtnCapCutChgUp.Text = "按容量分段";
			this.radioBtnCapCutChgUp.UseVisualStyleBackColor = true;
			this.radioBtnCapCutChgUp.CheckedChanged += new System.EventHandler(this.radioBtnCapCut_CheckedChanged);
			// 
			// radioBtnVoltCutChgUp
			// 
			this.radioBtnVoltCutChgUp.AutoSize = true;
			this.radioBtnVoltCutChgUp.Location = new System.Drawing.Point(239, 16);
			this.radioBtnVoltCutChgUp.Name = "radioBtnVoltCutChgUp";
			this.radioBtnVoltCutChgUp.Size = new System.Drawing.Size(83, 16);
			this.radioBtnVoltCutChgUp.TabIndex = 1;
			this.radioBtnVoltCutChgUp.TabStop = true;
			this.radioBtnVoltCutChgUp.Text = "按电压分段";
			this.radioBtnVoltCutChgUp.UseVisualStyleBackColor = true;
			this.radioBtnVoltCutChgUp.CheckedChanged += new System.EventHandler(this.radioBtnCapCut_CheckedChanged);
			// 
			// checkVoltChgUpRate
			// 
			this.checkVoltChgUpRate.AutoSize = true;
			this.checkVoltChgUpRate.Location = new System.Drawing.Point(31, 16);
			this.checkVoltChgUpRate.Name = "checkVoltChgUpRate";
			this.checkVoltChgUpRate.Size = new System.Drawing.Size(96, 16);
			this.checkVoltChgUpRate.TabIndex = 0;
			this.checkVoltChgUpRate.Text = "电压上升速率";
			this.checkVoltChgUpRate.UseVisualStyleBackColor = true;
			this.checkVoltChgUpRate.CheckedChanged += new System.EventHandler(this.checkVoltChangeRate_CheckedChanged);
			// 
			// winFormProtectParam
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(763, 614);
			this.Controls.Add(this.gpbProtList);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "winFormProtectParam";
			this.Text = "winFormProtectParam";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winFormProtectParam_FormClosing);
			this.Load += new System.EventHandler(this.winFormProtectParam_Load);
			this.gpbProtList.ResumeLayout(false);
			this.gpbVoltDChgDrop.ResumeLayout(false);
			this.gpbVoltDChgDrop.PerformLayout();
			this.gpbInspect.ResumeLayout(false);
			this.gpbInspect.PerformLayout();
			this.gpbCurrFluctuate.ResumeLayout(false);
			this.gpbCurrFluctuate.PerformLayout();
			this.gpbVoltFluctuate.ResumeLayout(false);
			this.gpbVoltFluctuate.PerformLayout();
			this.gpbVoltChgUp.ResumeLayout(false);
			this.gpbVoltChgUp.PerformLayout();
			this.ResumeLayout(false);
		}
    }
}
