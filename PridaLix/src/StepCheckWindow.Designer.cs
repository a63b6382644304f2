namespace PridaLix
{
    partial class stepCheckWindow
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
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(stepCheckWindow));
            this.listStepCheck = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.checkboxNoWarning = new System.Windows.Forms.CheckBox();
            this.gpbButtonArea = new System.Windows.Forms.GroupBox();
            this.label_SaveFileName = new System.Windows.Forms.Label();
            this.itxtFileName = new System.Windows.Forms.TextBox();
            this.btnSelFile = new System.Windows.Forms.Button();
            this.label_StepCheckRst = new System.Windows.Forms.Label();
            this.gpbButtonArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // listStepCheck
            // 
            this.listStepCheck.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listStepCheck.GridLines = true;
            this.listStepCheck.HideSelection = false;
            this.listStepCheck.Location = new System.Drawing.Point(7, 13);
            this.listStepCheck.Name = "listStepCheck";
            this.listStepCheck.Size = new System.Drawing.Size(736, 292);
            this.listStepCheck.TabIndex = 0;
            this.listStepCheck.UseCompatibleStateImageBehavior = false;
            this.listStepCheck.View = System.Windows.Forms.View.Details;
            this.listStepCheck.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listStepCheck_ColumnWidthChanging);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 0;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "类型";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "行号";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "列号";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "    描述";
            this.columnHeader5.Width = 528;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(141, 33);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(200, 52);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "启动";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(472, 33);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(200, 52);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // checkboxNoWarning
            // 
            this.checkboxNoWarning.AutoSize = true;
            this.checkboxNoWarning.Location = new System.Drawing.Point(16, 18);
            this.checkboxNoWarning.Name = "checkboxNoWarning";
            this.checkboxNoWarning.Size = new System.Drawing.Size(72, 16);
            this.checkboxNoWarning.TabIndex = 3;
            this.checkboxNoWarning.Text = "忽略警告";
            this.checkboxNoWarning.UseVisualStyleBackColor = true;
            this.checkboxNoWarning.CheckedChanged += new System.EventHandler(this.checkboxNoWarning_CheckedChanged);
            // 
            // gpbButtonArea
            // 
            this.gpbButtonArea.Controls.Add(this.checkboxNoWarning);
            this.gpbButtonArea.Controls.Add(this.btnCancel);
            this.gpbButtonArea.Controls.Add(this.btnStart);
            this.gpbButtonArea.Location = new System.Drawing.Point(3, 311);
            this.gpbButtonArea.Name = "gpbButtonArea";
            this.gpbButtonArea.Size = new System.Drawing.Size(740, 94);
            this.gpbButtonArea.TabIndex = 4;
            this.gpbButtonArea.TabStop = false;
            // 
            // label_SaveFileName
            // 
            this.label_SaveFileName.AutoSize = true;
            this.label_SaveFileName.Location = new System.Drawing.Point(10, 18);
            this.label_SaveFileName.Name = "label_SaveFileName";
            this.label_SaveFileName.Size = new System.Drawing.Size(65, 12);
            this.label_SaveFileName.TabIndex = 5;
            this.label_SaveFileName.Text = "保存文件名";
            this.label_SaveFileName.Visible = false;
            // 
            // itxtFileName
            // 
            this.itxtFileName.Location = new System.Drawing.Point(85, 13);
            this.itxtFileName.Name = "itxtFileName";
            this.itxtFileName.Size = new System.Drawing.Size(618, 21);
            this.itxtFileName.TabIndex = 6;
            this.itxtFileName.Visible = false;
            // 
            // btnSelFile
            // 
            this.btnSelFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelFile.BackgroundImage")));
            this.btnSelFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSelFile.Location = new System.Drawing.Point(709, 13);
            this.btnSelFile.Name = "btnSelFile";
            this.btnSelFile.Size = new System.Drawing.Size(24, 23);
            this.btnSelFile.TabIndex = 7;
            this.btnSelFile.UseVisualStyleBackColor = true;
            this.btnSelFile.Visible = false;
            this.btnSelFile.Click += new System.EventHandler(this.btnSelFile_Click);
            // 
            // label_StepCheckRst
            // 
            this.label_StepCheckRst.AutoSize = true;
            this.label_StepCheckRst.Location = new System.Drawing.Point(10, 46);
            this.label_StepCheckRst.Name = "label_StepCheckRst";
            this.label_StepCheckRst.Size = new System.Drawing.Size(77, 12);
            this.label_StepCheckRst.TabIndex = 8;
            this.label_StepCheckRst.Text = "工步检查结果";
            this.label_StepCheckRst.Visible = false;
            // 
            // stepCheckWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(749, 408);
            this.Controls.Add(this.label_StepCheckRst);
            this.Controls.Add(this.btnSelFile);
            this.Controls.Add(this.itxtFileName);
            this.Controls.Add(this.label_SaveFileName);
            this.Controls.Add(this.gpbButtonArea);
            this.Controls.Add(this.listStepCheck);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "stepCheckWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "stepCheckWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.stepCheckWindow_FormClosing);
            this.Load += new System.EventHandler(this.stepCheckWindow_Load);
            this.gpbButtonArea.ResumeLayout(false);
            this.gpbButtonArea.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listStepCheck;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox checkboxNoWarning;
        private System.Windows.Forms.GroupBox gpbButtonArea;
        private System.Windows.Forms.Label label_SaveFileName;
        private System.Windows.Forms.TextBox itxtFileName;
        private System.Windows.Forms.Button btnSelFile;
        private System.Windows.Forms.Label label_StepCheckRst;
    }
}
