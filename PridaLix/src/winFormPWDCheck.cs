/*
 * Asks for the protection parameter password before a protection limit below the allowed value
 * is kept. The dialog closes with OK only when the typed text equals the password it was given;
 * a wrong password clears the box and the dialog stays open.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winFormPWDCheck : Form
    {
        /// <summary>
        /// The password the typed text must match; the constructor replaces this empty default.
        /// </summary>
        private string m_strPWD = "";
        private TextBox itxtPWD;
        private Button btnOK;
        private Button btnCancel;

        public winFormPWDCheck(string strPWD)
        {
            InitializeComponent();
            m_strPWD = strPWD;
        }

        private void InitializeComponent()
        {
            this.itxtPWD = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.itxtPWD.Location = new System.Drawing.Point(12, 12);
            this.itxtPWD.Size = new System.Drawing.Size(220, 21);
            this.itxtPWD.PasswordChar = '*';
            this.btnOK.Location = new System.Drawing.Point(76, 44);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_OK);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(157, 44);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Cancel);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(244, 79);
            this.Controls.Add(this.itxtPWD);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = multLangMng.GetLangStr(EnumLangID.Cloud_Password);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The string == test is exact and case-sensitive, so surrounding spaces also cause a
            // mismatch.
            if (itxtPWD.Text == m_strPWD)
            {
                // Setting DialogResult closes the modal dialog with OK, while Cancel closes
                // through the button's own DialogResult.
                this.DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BTSC_User_Pwd_Error));
            // DialogResult is left unset here, so the dialog stays open for another try.
            itxtPWD.Text = "";
            itxtPWD.Focus();
        }
    }
}
