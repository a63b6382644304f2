namespace PridaLix
{
    partial class mainWindow
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainWindow));
            this.setListHight = new System.Windows.Forms.ImageList(this.components);
            this.btnOpenStepFile = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.gpbStepStyle = new System.Windows.Forms.GroupBox();
            this.btnStartWork = new System.Windows.Forms.Button();
            this.btnSaveFile = new System.Windows.Forms.Button();
            this.ttpBtnInfo = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // setListHight
            // 
            this.setListHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.setListHight.ImageSize = new System.Drawing.Size(1, 21);
            this.setListHight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnOpenStepFile
            // 
            this.btnOpenStepFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOpenStepFile.BackgroundImage")));
            this.btnOpenStepFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOpenStepFile.FlatAppearance.BorderSize = 0;
            this.btnOpenStepFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenStepFile.Location = new System.Drawing.Point(666, 14);
            this.btnOpenStepFile.Name = "btnOpenStepFile";
            this.btnOpenStepFile.Size = new System.Drawing.Size(16, 16);
            this.btnOpenStepFile.TabIndex = 5;
            this.btnOpenStepFile.UseVisualStyleBackColor = true;
            this.btnOpenStepFile.Click += new System.EventHandler(this.btnOpenStepFile_Click);
            this.btnOpenStepFile.MouseEnter += new System.EventHandler(this.btnOpenStepFile_MouseEnter);
            // 
            // btnSettings
            // 
            this.btnSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSettings.BackgroundImage")));
            this.btnSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.Location = new System.Drawing.Point(698, 14);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(16, 16);
            this.btnSettings.TabIndex = 6;
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            this.btnSettings.MouseEnter += new System.EventHandler(this.btnSettings_MouseEnter);
            // 
            // gpbStepStyle
            // 
            this.gpbStepStyle.Location = new System.Drawing.Point(5, 0);
            this.gpbStepStyle.Name = "gpbStepStyle";
            this.gpbStepStyle.Size = new System.Drawing.Size(1822, 868);
            this.gpbStepStyle.TabIndex = 7;
            this.gpbStepStyle.TabStop = false;
            // 
            // btnStartWork
            // 
            this.btnStartWork.Location = new System.Drawing.Point(1339, 805);
            this.btnStartWork.Name = "btnStartWork";
            this.btnStartWork.Size = new System.Drawing.Size(130, 50);
            this.btnStartWork.TabIndex = 0;
            this.btnStartWork.Text = "启  动";
            this.btnStartWork.UseVisualStyleBackColor = true;
            this.btnStartWork.Click += new System.EventHandler(this.btnStartWork_Click);
            // 
            // btnSaveFile
            // 
            this.btnSaveFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveFile.BackgroundImage")));
            this.btnSaveFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSaveFile.FlatAppearance.BorderSize = 0;
            this.btnSaveFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveFile.Location = new System.Drawing.Point(727, 13);
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Size = new System.Drawing.Size(16, 16);
            this.btnSaveFile.TabIndex = 6;
            this.btnSaveFile.UseVisualStyleBackColor = true;
            this.btnSaveFile.Visible = false;
            this.btnSaveFile.Click += new System.EventHandler(this.btnSaveStepFile_Click);
            this.btnSaveFile.MouseEnter += new System.EventHandler(this.btnSaveFile_MouseEnter);
            // 
            // ttpBtnInfo
            // 
            this.ttpBtnInfo.AutoPopDelay = 1000;
            this.ttpBtnInfo.InitialDelay = 500;
            this.ttpBtnInfo.ReshowDelay = 100;
            // 
            // mainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1838, 873);
            this.Controls.Add(this.btnStartWork);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnOpenStepFile);
            this.Controls.Add(this.btnSaveFile);
            this.Controls.Add(this.gpbStepStyle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "mainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BuildTestTool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mainWindow_FormClosing);
            this.Load += new System.EventHandler(this.mainWindow_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList setListHight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOpenStepFile;
        private System.Windows.Forms.Button btnSettings;
        public ucDefaultStepStyleWindow dftStyleWindow;
        private int curSubWindowIndex;     //当前显示的窗口，BuildTest：0，Clinet_BT9 ：1，caculate :2
        private System.Windows.Forms.GroupBox gpbStepStyle;
        private System.Windows.Forms.ToolTip ttpBtnInfo;
        private System.Windows.Forms.Button btnStartWork;
        private System.Windows.Forms.Button btnSaveFile;
    }
}
