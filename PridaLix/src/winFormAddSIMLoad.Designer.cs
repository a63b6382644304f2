namespace PridaLix
{
    partial class winFormAddSIMLoad
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFormAddSIMLoad));
            this.btn_SIMLoadFile = new System.Windows.Forms.Button();
            this.textBox_SIMLoadFileDir = new System.Windows.Forms.TextBox();
            this.lable_SimFileDir = new System.Windows.Forms.Label();
            this.txtPeriod = new System.Windows.Forms.TextBox();
            this.labelMode = new System.Windows.Forms.Label();
            this.CmbSIMMode = new System.Windows.Forms.ComboBox();
            this.txtCyc = new System.Windows.Forms.TextBox();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelCyc = new System.Windows.Forms.Label();
            this.dataGridView_SIM = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelB = new System.Windows.Forms.Label();
            this.labelK = new System.Windows.Forms.Label();
            this.txtOffset = new System.Windows.Forms.TextBox();
            this.txtKFactor = new System.Windows.Forms.TextBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.labelPoint = new System.Windows.Forms.Label();
            this.txtPointCnt = new System.Windows.Forms.TextBox();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.gpbPreview = new System.Windows.Forms.GroupBox();
            this.tabData = new System.Windows.Forms.TabControl();
            this.tablWave = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SIM)).BeginInit();
            this.tabData.SuspendLayout();
            this.tablWave.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_SIMLoadFile
            // 
            this.btn_SIMLoadFile.Location = new System.Drawing.Point(847, 16);
            this.btn_SIMLoadFile.Name = "btn_SIMLoadFile";
            this.btn_SIMLoadFile.Size = new System.Drawing.Size(53, 23);
            this.btn_SIMLoadFile.TabIndex = 0;
            this.btn_SIMLoadFile.Text = "...";
            this.btn_SIMLoadFile.UseVisualStyleBackColor = true;
            this.btn_SIMLoadFile.Click += new System.EventHandler(this.btn_SIMLoadFile_Click);
            // 
            // textBox_SIMLoadFileDir
            // 
            this.textBox_SIMLoadFileDir.Location = new System.Drawing.Point(73, 16);
            this.textBox_SIMLoadFileDir.Name = "textBox_SIMLoadFileDir";
            this.textBox_SIMLoadFileDir.Size = new System.Drawing.Size(768, 21);
            this.textBox_SIMLoadFileDir.TabIndex = 1;
            // 
            // lable_SimFileDir
            // 
            this.lable_SimFileDir.AutoSize = true;
            this.lable_SimFileDir.Location = new System.Drawing.Point(8, 20);
            this.lable_SimFileDir.Name = "lable_SimFileDir";
            this.lable_SimFileDir.Size = new System.Drawing.Size(59, 12);
            this.lable_SimFileDir.TabIndex = 2;
            this.lable_SimFileDir.Text = "文件目录:";
            // 
            // txtPeriod
            // 
            this.txtPeriod.Location = new System.Drawing.Point(286, 52);
            this.txtPeriod.Name = "txtPeriod";
            this.txtPeriod.Size = new System.Drawing.Size(118, 21);
            this.txtPeriod.TabIndex = 4;
            this.txtPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPeriod.Leave += new System.EventHandler(this.txtPeriod_Leave);
            // 
            // labelMode
            // 
            this.labelMode.AutoSize = true;
            this.labelMode.Location = new System.Drawing.Point(10, 57);
            this.labelMode.Name = "labelMode";
            this.labelMode.Size = new System.Drawing.Size(53, 12);
            this.labelMode.TabIndex = 5;
            this.labelMode.Text = "工况模式";
            // 
            // CmbSIMMode
            // 
            this.CmbSIMMode.FormattingEnabled = true;
            this.CmbSIMMode.Location = new System.Drawing.Point(70, 53);
            this.CmbSIMMode.Name = "CmbSIMMode";
            this.CmbSIMMode.Size = new System.Drawing.Size(109, 20);
            this.CmbSIMMode.TabIndex = 6;
            // 
            // txtCyc
            // 
            this.txtCyc.Location = new System.Drawing.Point(535, 52);
            this.txtCyc.Name = "txtCyc";
            this.txtCyc.Size = new System.Drawing.Size(118, 21);
            this.txtCyc.TabIndex = 9;
            this.txtCyc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(216, 57);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new System.Drawing.Size(53, 12);
            this.labelPeriod.TabIndex = 10;
            this.labelPeriod.Text = "间隔周期";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(414, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "ms";
            // 
            // labelCyc
            // 
            this.labelCyc.AutoSize = true;
            this.labelCyc.Location = new System.Drawing.Point(468, 57);
            this.labelCyc.Name = "labelCyc";
            this.labelCyc.Size = new System.Drawing.Size(53, 12);
            this.labelCyc.TabIndex = 12;
            this.labelCyc.Text = "循环次数";
            // 
            // dataGridView_SIM
            // 
            this.dataGridView_SIM.AllowUserToAddRows = false;
            this.dataGridView_SIM.AllowUserToDeleteRows = false;
            this.dataGridView_SIM.AllowUserToResizeColumns = false;
            this.dataGridView_SIM.AllowUserToResizeRows = false;
            this.dataGridView_SIM.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.dataGridView_SIM.ColumnHeadersHeight = 25;
            this.dataGridView_SIM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column11});
            this.dataGridView_SIM.Location = new System.Drawing.Point(10, 12);
            this.dataGridView_SIM.Name = "dataGridView_SIM";
            this.dataGridView_SIM.RowHeadersVisible = false;
            this.dataGridView_SIM.RowTemplate.Height = 25;
            this.dataGridView_SIM.Size = new System.Drawing.Size(1362, 556);
            this.dataGridView_SIM.TabIndex = 16;
            this.dataGridView_SIM.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView_CellBeginEdit);
            this.dataGridView_SIM.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView_SIM.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseDown);
            this.dataGridView_SIM.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView_EditingControlShowing);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Index";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 118;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "+ 1";
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 118;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "+ 2";
            this.Column3.Name = "Column3";
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 118;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "+ 3";
            this.Column4.Name = "Column4";
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column4.Width = 118;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "+ 4";
            this.Column5.Name = "Column5";
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column5.Width = 118;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "+ 5";
            this.Column6.Name = "Column6";
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column6.Width = 118;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "+ 6";
            this.Column7.Name = "Column7";
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column7.Width = 118;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "+ 7";
            this.Column8.Name = "Column8";
            this.Column8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column8.Width = 118;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "+ 8";
            this.Column9.Name = "Column9";
            this.Column9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column9.Width = 118;
            // 
            // Column10
            // 
            this.Column10.HeaderText = "+ 9";
            this.Column10.Name = "Column10";
            this.Column10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column10.Width = 118;
            // 
            // Column11
            // 
            this.Column11.HeaderText = "+ 10";
            this.Column11.Name = "Column11";
            this.Column11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column11.Width = 118;
            // 
            // labelB
            // 
            this.labelB.AutoSize = true;
            this.labelB.Location = new System.Drawing.Point(891, 57);
            this.labelB.Name = "labelB";
            this.labelB.Size = new System.Drawing.Size(29, 12);
            this.labelB.TabIndex = 21;
            this.labelB.Text = "偏移";
            // 
            // labelK
            // 
            this.labelK.AutoSize = true;
            this.labelK.Location = new System.Drawing.Point(688, 57);
            this.labelK.Name = "labelK";
            this.labelK.Size = new System.Drawing.Size(29, 12);
            this.labelK.TabIndex = 20;
            this.labelK.Text = "倍数";
            // 
            // txtOffset
            // 
            this.txtOffset.Location = new System.Drawing.Point(934, 52);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new System.Drawing.Size(118, 21);
            this.txtOffset.TabIndex = 19;
            this.txtOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtKFactor
            // 
            this.txtKFactor.Location = new System.Drawing.Point(732, 52);
            this.txtKFactor.Name = "txtKFactor";
            this.txtKFactor.Size = new System.Drawing.Size(118, 21);
            this.txtKFactor.TabIndex = 18;
            this.txtKFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(931, 16);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(164, 23);
            this.btn_OK.TabIndex = 17;
            this.btn_OK.Text = "确定";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // labelPoint
            // 
            this.labelPoint.AutoSize = true;
            this.labelPoint.Location = new System.Drawing.Point(1136, 57);
            this.labelPoint.Name = "labelPoint";
            this.labelPoint.Size = new System.Drawing.Size(29, 12);
            this.labelPoint.TabIndex = 23;
            this.labelPoint.Text = "点数";
            // 
            // txtPointCnt
            // 
            this.txtPointCnt.Location = new System.Drawing.Point(1179, 52);
            this.txtPointCnt.Name = "txtPointCnt";
            this.txtPointCnt.ReadOnly = true;
            this.txtPointCnt.Size = new System.Drawing.Size(118, 21);
            this.txtPointCnt.TabIndex = 24;
            this.txtPointCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(1179, 15);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(176, 23);
            this.btnSaveAs.TabIndex = 25;
            this.btnSaveAs.Text = "SaveAs";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // gpbPreview
            // 
            this.gpbPreview.Location = new System.Drawing.Point(7, 3);
            this.gpbPreview.Name = "gpbPreview";
            this.gpbPreview.Size = new System.Drawing.Size(1371, 582);
            this.gpbPreview.TabIndex = 26;
            this.gpbPreview.TabStop = false;
            // 
            // tabData
            // 
            this.tabData.Controls.Add(this.tablWave);
            this.tabData.Controls.Add(this.tabPage2);
            this.tabData.Location = new System.Drawing.Point(1, 80);
            this.tabData.Name = "tabData";
            this.tabData.SelectedIndex = 0;
            this.tabData.Size = new System.Drawing.Size(1391, 619);
            this.tabData.TabIndex = 27;
            this.tabData.SelectedIndexChanged += new System.EventHandler(this.tabData_SelectedIndexChanged);
            // 
            // tablWave
            // 
            this.tablWave.Controls.Add(this.gpbPreview);
            this.tablWave.Location = new System.Drawing.Point(4, 22);
            this.tablWave.Name = "tablWave";
            this.tablWave.Padding = new System.Windows.Forms.Padding(3);
            this.tablWave.Size = new System.Drawing.Size(1383, 593);
            this.tablWave.TabIndex = 0;
            this.tablWave.Text = "Wave";
            this.tablWave.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1383, 593);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Data";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel
            // 
            this.panel.Controls.Add(this.dataGridView_SIM);
            this.panel.Location = new System.Drawing.Point(2, 2);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1388, 600);
            this.panel.TabIndex = 0;
            // 
            // winFormAddSIMLoad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1395, 699);
            this.Controls.Add(this.tabData);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.txtPointCnt);
            this.Controls.Add(this.labelPoint);
            this.Controls.Add(this.labelB);
            this.Controls.Add(this.labelK);
            this.Controls.Add(this.txtOffset);
            this.Controls.Add(this.txtKFactor);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.labelCyc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelPeriod);
            this.Controls.Add(this.txtCyc);
            this.Controls.Add(this.CmbSIMMode);
            this.Controls.Add(this.labelMode);
            this.Controls.Add(this.txtPeriod);
            this.Controls.Add(this.lable_SimFileDir);
            this.Controls.Add(this.textBox_SIMLoadFileDir);
            this.Controls.Add(this.btn_SIMLoadFile);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "winFormAddSIMLoad";
            this.Text = "加载工况模拟文件";
            this.Load += new System.EventHandler(this.winFormAddSIMLoad_Load);
            this.Shown += new System.EventHandler(this.winFormAddSIMLoad_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_SIM)).EndInit();
            this.tabData.ResumeLayout(false);
            this.tablWave.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btn_SIMLoadFile;
        private System.Windows.Forms.TextBox textBox_SIMLoadFileDir;
        private System.Windows.Forms.Label lable_SimFileDir;
        private System.Windows.Forms.TextBox txtPeriod;
        private System.Windows.Forms.Label labelMode;
        private System.Windows.Forms.ComboBox CmbSIMMode;
        private System.Windows.Forms.TextBox txtCyc;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelCyc;
        private System.Windows.Forms.DataGridView dataGridView_SIM;
        private System.Windows.Forms.Label labelB;
        private System.Windows.Forms.Label labelK;
        private System.Windows.Forms.TextBox txtOffset;
        private System.Windows.Forms.TextBox txtKFactor;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Label labelPoint;
        private System.Windows.Forms.TextBox txtPointCnt;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.GroupBox gpbPreview;
        private System.Windows.Forms.TabControl tabData;
        private System.Windows.Forms.TabPage tablWave;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column11;
    }
}
