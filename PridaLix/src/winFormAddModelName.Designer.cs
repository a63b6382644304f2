using System.Windows.Forms;
using System.Drawing;
namespace PridaLix
{
    partial class winFormAddModelName
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label stxtModelName;
        private Button btnSelOk;
        private ComboBox cbxModelName;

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
            this.stxtModelName = new System.Windows.Forms.Label();
            this.btnSelOk = new System.Windows.Forms.Button();
            this.cbxModelName = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // stxtModelName
            // 
            this.stxtModelName.AutoSize = true;
            this.stxtModelName.Location = new System.Drawing.Point(13, 24);
            this.stxtModelName.Name = "stxtModelName";
            this.stxtModelName.Size = new System.Drawing.Size(59, 12);
            this.stxtModelName.TabIndex = 0;
            this.stxtModelName.Text = "模板名称:";
            // 
            // btnSelOk
            // 
            this.btnSelOk.Location = new System.Drawing.Point(317, 18);
            this.btnSelOk.Name = "btnSelOk";
            this.btnSelOk.Size = new System.Drawing.Size(124, 23);
            this.btnSelOk.TabIndex = 2;
            this.btnSelOk.Text = "确认";
            this.btnSelOk.UseVisualStyleBackColor = true;
            this.btnSelOk.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // cbxModelName
            // 
            this.cbxModelName.FormattingEnabled = true;
            this.cbxModelName.Location = new System.Drawing.Point(93, 20);
            this.cbxModelName.Name = "cbxModelName";
            this.cbxModelName.Size = new System.Drawing.Size(197, 20);
            this.cbxModelName.TabIndex = 3;
            this.cbxModelName.Leave += new System.EventHandler(this.comboBox_SetVarUnit_Learve);
            // 
            // winFormAddModelName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(453, 63);
            this.Controls.Add(this.cbxModelName);
            this.Controls.Add(this.btnSelOk);
            this.Controls.Add(this.stxtModelName);
            this.Name = "winFormAddModelName";
            this.Text = "winFormAddModelName";
            this.Load += new System.EventHandler(this.winFromAddModelName_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
