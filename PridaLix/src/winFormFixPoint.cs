/*
 * Asks for a decimal point position from 1 to 31 and hands it back in nFixPoint. Keys other than
 * digits and backspace are dropped as they are typed. The OK button and the closing event run the
 * same checks for empty text, integer form and range, with a localized warning on failure. A value
 * that passes is stored and the OK result is set.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    public class winFormFixPoint : Form
    {
        /// <summary>
        /// Holds the last value that passed the checks and stays 0 until one does, so it is
        /// meaningful only after an OK result.
        /// </summary>
        public int nFixPoint;
        private System.ComponentModel.IContainer components;
        private TextBox textStrFixPoint;
        private Label stxtFixPoint;
        private Button btnOK;

        public winFormFixPoint()
        {
            InitializeComponent();
        }

        private void winFromFixPoint_Load(object sender, EventArgs e)
        {
            // Replaces the designer's fixed captions with strings from the language table when the
            // form loads.
            Text = multLangMng.GetLangStr(EnumLangID.BuildTest_FixPointSetShow);
            stxtFixPoint.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_FixPointSetLocation);
            btnOK.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_BtnOk);
        }

        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (char 8) is let through so typed digits can still be deleted. Any other
            // key that is not one of the ten digits is marked handled and never reaches the box.
            if (e.KeyChar != (char)8)
            {
                if ("1234567890".IndexOf(e.KeyChar) == -1)
                {
                    e.Handled = true;
                    return;
                }
                else return;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            String sitem = textStrFixPoint.Text;
            if (sitem.Length <= 0)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FixPointSetInputNum));
                return;
            }
            if (Misc.IsIntegerNum(sitem))
            {
                int i = Convert.ToInt32(sitem);
                // Accepts only 1 to 31. For example, 31 is stored, while 32 or 0 shows the range
                // warning and leaves nFixPoint unchanged.
                if (i >= 32 || i <= 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FixPointSetNum32));
                    return;
                }
                else nFixPoint = i;
            }
            else
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FixPointSetInputNum));
                return;
            }
            // On a modal dialog, setting the result closes the form, which raises FormClosing and
            // runs the same checks again.
            this.DialogResult = DialogResult.OK;
        }

        private void winFormFixPoint_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Repeats the OK checks but never sets e.Cancel, so the form still closes after a
            // warning.
            String sitem = textStrFixPoint.Text;
            if (sitem.Length <= 0)
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FixPointSetInputNum));
                return;
            }
            if (Misc.IsIntegerNum(sitem))
            {
                int i = Convert.ToInt32(sitem);
                if (i >= 32 || i <= 0)
                {
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FixPointSetNum32));
                    return;
                }
                else nFixPoint = i;
            }
            else
            {
                MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_FixPointSetInputNum));
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFormFixPoint));
            this.textStrFixPoint = new System.Windows.Forms.TextBox();
            this.stxtFixPoint = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textStrFixPoint
            // 
            this.textStrFixPoint.Location = new System.Drawing.Point(102, 10);
            this.textStrFixPoint.Name = "textStrFixPoint";
            this.textStrFixPoint.Size = new System.Drawing.Size(109, 21);
            this.textStrFixPoint.TabIndex = 0;
            this.textStrFixPoint.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            // 
            // stxtFixPoint
            // 
            this.stxtFixPoint.AutoSize = true;
            this.stxtFixPoint.Location = new System.Drawing.Point(13, 13);
            this.stxtFixPoint.Name = "stxtFixPoint";
            this.stxtFixPoint.Size = new System.Drawing.Size(71, 12);
            this.stxtFixPoint.TabIndex = 1;
            this.stxtFixPoint.Text = "小数点位置:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(222, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // winFormFixPoint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 43);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.stxtFixPoint);
            this.Controls.Add(this.textStrFixPoint);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "winFormFixPoint";
            this.Text = "winFormFixPoint";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winFormFixPoint_FormClosing);
            this.Load += new System.EventHandler(this.winFromFixPoint_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
