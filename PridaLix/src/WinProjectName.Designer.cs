namespace PridaLix
{
    partial class winProjectName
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winProjectName));
            this.btnCreateProjectName = new System.Windows.Forms.Button();
            this.btnDeleteProjectName = new System.Windows.Forms.Button();
            this.btnCopyProjectName = new System.Windows.Forms.Button();
            this.btnRenameProjectName = new System.Windows.Forms.Button();
            this.itxtProjectName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnCreateProjectName
            // 
            this.btnCreateProjectName.Location = new System.Drawing.Point(13, 52);
            this.btnCreateProjectName.Name = "btnCreateProjectName";
            this.btnCreateProjectName.Size = new System.Drawing.Size(62, 23);
            this.btnCreateProjectName.TabIndex = 0;
            this.btnCreateProjectName.Text = "创建";
            this.btnCreateProjectName.UseVisualStyleBackColor = true;
            this.btnCreateProjectName.Click += new System.EventHandler(this.btnCreateProjectName_Click);
            // 
            // btnDeleteProjectName
            // 
            this.btnDeleteProjectName.Location = new System.Drawing.Point(76, 52);
            this.btnDeleteProjectName.Name = "btnDeleteProjectName";
            this.btnDeleteProjectName.Size = new System.Drawing.Size(62, 23);
            this.btnDeleteProjectName.TabIndex = 1;
            this.btnDeleteProjectName.Text = "删除";
            this.btnDeleteProjectName.UseVisualStyleBackColor = true;
            this.btnDeleteProjectName.Click += new System.EventHandler(this.btnDeleteProjectName_Click);
            // 
            // btnCopyProjectName
            // 
            this.btnCopyProjectName.Location = new System.Drawing.Point(139, 52);
            this.btnCopyProjectName.Name = "btnCopyProjectName";
            this.btnCopyProjectName.Size = new System.Drawing.Size(62, 23);
            this.btnCopyProjectName.TabIndex = 2;
            this.btnCopyProjectName.Text = "复制";
            this.btnCopyProjectName.UseVisualStyleBackColor = true;
            this.btnCopyProjectName.Click += new System.EventHandler(this.btnCopyProjectName_Click);
            // 
            // btnRenameProjectName
            // 
            this.btnRenameProjectName.Location = new System.Drawing.Point(202, 52);
            this.btnRenameProjectName.Name = "btnRenameProjectName";
            this.btnRenameProjectName.Size = new System.Drawing.Size(62, 23);
            this.btnRenameProjectName.TabIndex = 3;
            this.btnRenameProjectName.Text = "修改";
            this.btnRenameProjectName.UseVisualStyleBackColor = true;
            this.btnRenameProjectName.Click += new System.EventHandler(this.btnRenameProjectName_Click);
            // 
            // itxtProjectName
            // 
            this.itxtProjectName.Location = new System.Drawing.Point(36, 16);
            this.itxtProjectName.Name = "itxtProjectName";
            this.itxtProjectName.Size = new System.Drawing.Size(203, 21);
            this.itxtProjectName.TabIndex = 4;
            this.itxtProjectName.Click += new System.EventHandler(this.itxtProjectName_Click);
            this.itxtProjectName.Leave += new System.EventHandler(this.itxtProjectName_Leave);
            // 
            // winProjectName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 92);
            this.Controls.Add(this.itxtProjectName);
            this.Controls.Add(this.btnRenameProjectName);
            this.Controls.Add(this.btnCopyProjectName);
            this.Controls.Add(this.btnDeleteProjectName);
            this.Controls.Add(this.btnCreateProjectName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "winProjectName";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "项目名称";
            this.Load += new System.EventHandler(this.winProjectName_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCreateProjectName;
        private System.Windows.Forms.Button btnDeleteProjectName;
        private System.Windows.Forms.Button btnCopyProjectName;
        private System.Windows.Forms.Button btnRenameProjectName;
        private System.Windows.Forms.TextBox itxtProjectName;
    }
}
