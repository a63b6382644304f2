/*
 * Shows a dialog where the user picks a supplier, then a deal, then a model, then a file category,
 * and then downloads the matching file into a local folder. Each list is filled from the shared
 * CDownLoadFile helper. Load fills the supplier list. Each SelectedIndexChanged handler fills the
 * next list down from the text of the combos above it. The Download button asks for confirmation,
 * calls DownloadTestFile, sets DialogResult, and on success saves the supplier and closes the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace DownLoadFile
{
    public class frmDownloadFile_Lab : Form
    {
        /// <summary>
        /// One helper instance serves every lookup and the download.
        /// </summary>
        private CDownLoadFile oDownLoadFile = new CDownLoadFile();
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btn_Execute_Download;
        private System.Windows.Forms.ComboBox cboSupplier;
        private System.Windows.Forms.Label lblSupplier;
        private System.Windows.Forms.ComboBox cboDeal;
        private System.Windows.Forms.Label lblDeal;
        private System.Windows.Forms.Label lblFileCategory;
        private System.Windows.Forms.ComboBox cboFileCategory;
        private System.Windows.Forms.ComboBox cboModelName;
        private System.Windows.Forms.Label lblModelName;

        public frmDownloadFile_Lab()
        {
            // 
            // 這個呼叫是 Windows Form 設計工具為
            // 必要項
            //
            InitializeComponent();
        }
        string _DownloadFolder;
        public string DownloadFolder
        {
            get
            {
                return _DownloadFolder;
            }
            set
            {
                _DownloadFolder = value;
            }
        }

        /// <summary>
        /// Callers using the parameterless constructor must set DownloadFolder themselves, because
        /// the click handler passes it straight to Directory.Exists and CreateDirectory.
        /// </summary>
        public frmDownloadFile_Lab(string Download_File_Path_Loacl)
        {
            // 
            // 這個呼叫是 Windows Form 設計工具為
            // 必要項
            //
            InitializeComponent();

            DownloadFolder = Download_File_Path_Loacl;
            this.BringToFront();
        }

        private void frmDownloadFile_Lab_Load(object sender, EventArgs e)
        {
            this.cboSupplier.DataSource = oDownLoadFile.GetSuppliers();
            this.cboSupplier.DisplayMember = "Supplier";
            // Index -1 leaves nothing selected after binding, so the user has to pick a supplier
            // before deals are loaded.
            this.cboSupplier.SelectedIndex = -1;
        }
        
        private void btn_Execute_Download_Click(object sender, EventArgs e)
        {
            if (!System.IO.Directory.Exists(DownloadFolder))
            {
                System.IO.Directory.CreateDirectory(DownloadFolder);
            }
            // The resource text is formatted with supplier, deal, model and category in that
            // order. Cancel returns before any folder contents change.
            string strShowMsg = Resources.Strings.strConfirmDownLoadFileReport;
            if (MessageBox.Show(string.Format(strShowMsg, this.cboSupplier.Text.Trim(), this.cboDeal.Text.Trim(), this.cboModelName.Text.Trim(), this.cboFileCategory.Text.Trim()),Resources.Strings.strSystem, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            string strMsg = "";
            // The helper takes its arguments in a different order from the confirmation: category,
            // deal, supplier, model, then folder. On failure, strMsg holds the text shown to the
            // user.
            if (oDownLoadFile.DownloadTestFile(this.cboFileCategory.Text.Trim(), this.cboDeal.Text.Trim(), this.cboSupplier.Text.Trim(), this.cboModelName.Text.Trim(), DownloadFolder, out strMsg)==false)
            {
                MessageBox.Show(strMsg);
                // No marks a failed download to the caller, and the form stays open.
                this.DialogResult = DialogResult.No;
                return;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                // The supplier is persisted only after a successful download.
                DownLoadFile.Properties.Settings.Default.Supplier = this.cboSupplier.Text;
                DownLoadFile.Properties.Settings.Default.Save();
                this.Close();
            }
        }

       
        private void cboDeal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips empty text and any entry that begins with the please-select prompt. Deal text
            // is passed untrimmed here, while supplier text is trimmed.
            if ( this.cboDeal.Text.Trim().Length > 0 &&  !this.cboDeal.Text.StartsWith(Resources.Strings.strPleaseSelect))
            {
                this.cboModelName.DataSource = oDownLoadFile.GetModels(this.cboDeal.Text, this.cboSupplier.Text.Trim());
                this.cboModelName.DisplayMember = "Model_Name";
                this.cboModelName.SelectedIndex = -1;
            }
        }

        private void cboSupplier_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refilling deals leaves the model and category lists holding entries from the earlier
            // supplier until a new deal or model is chosen.
            if ( this.cboSupplier.Text.Trim().Length > 0 && !this.cboSupplier.Text.StartsWith(Resources.Strings.strPleaseSelect))
            {
                this.cboDeal.DataSource = oDownLoadFile.GetDeals( this.cboSupplier.Text.Trim());
                this.cboDeal.DisplayMember = "Deal";
                this.cboDeal.SelectedIndex = -1;
            }
        }
        private void cboModelName_SelectedIndexChanged(object sender, EventArgs e)
        {            
            
            if (cboModelName.Text.Trim().Length > 0 && !cboModelName.Text.StartsWith(Resources.Strings.strPleaseSelect))
            {
                // Categories depend on all three selections above, so they reflect whatever deal
                // and supplier text is current when the model changes.
                this.cboFileCategory.DataSource = oDownLoadFile.GetFileCategories(this.cboDeal.Text, this.cboSupplier.Text.Trim(), this.cboModelName.Text.Trim());
                this.cboFileCategory.DisplayMember = "File_Category";
                this.cboFileCategory.SelectedIndex = -1;
                
            }
        }

        /// <summary>
        /// Disposes designer-held components only on explicit disposal, not during finalization.
        /// </summary>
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
            this.btn_Execute_Download = new System.Windows.Forms.Button();
            this.cboSupplier = new System.Windows.Forms.ComboBox();
            this.lblSupplier = new System.Windows.Forms.Label();
            this.cboDeal = new System.Windows.Forms.ComboBox();
            this.lblDeal = new System.Windows.Forms.Label();
            this.lblFileCategory = new System.Windows.Forms.Label();
            this.cboFileCategory = new System.Windows.Forms.ComboBox();
            this.cboModelName = new System.Windows.Forms.ComboBox();
            this.lblModelName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_Execute_Download
            // 
            this.btn_Execute_Download.Location = new System.Drawing.Point(261, 234);
            this.btn_Execute_Download.Margin = new System.Windows.Forms.Padding(6);
            this.btn_Execute_Download.Name = "btn_Execute_Download";
            this.btn_Execute_Download.Size = new System.Drawing.Size(222, 48);
            this.btn_Execute_Download.TabIndex = 113;
            this.btn_Execute_Download.Text = "Download";
            this.btn_Execute_Download.UseVisualStyleBackColor = true;
            this.btn_Execute_Download.Click += new System.EventHandler(this.btn_Execute_Download_Click);
            // 
            // cboSupplier
            // 
            this.cboSupplier.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboSupplier.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboSupplier.FormattingEnabled = true;
            this.cboSupplier.Location = new System.Drawing.Point(101, 6);
            this.cboSupplier.Margin = new System.Windows.Forms.Padding(6);
            this.cboSupplier.Name = "cboSupplier";
            this.cboSupplier.Size = new System.Drawing.Size(382, 33);
            this.cboSupplier.TabIndex = 112;
            this.cboSupplier.SelectedIndexChanged += new System.EventHandler(this.cboSupplier_SelectedIndexChanged);
            // 
            // lblSupplier
            // 
            this.lblSupplier.AutoSize = true;
            this.lblSupplier.Location = new System.Drawing.Point(5, 9);
            this.lblSupplier.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblSupplier.Name = "lblSupplier";
            this.lblSupplier.Size = new System.Drawing.Size(93, 25);
            this.lblSupplier.TabIndex = 111;
            this.lblSupplier.Text = "Supplier";
            this.lblSupplier.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboDeal
            // 
            this.cboDeal.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboDeal.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboDeal.FormattingEnabled = true;
            this.cboDeal.Location = new System.Drawing.Point(101, 69);
            this.cboDeal.Margin = new System.Windows.Forms.Padding(6);
            this.cboDeal.Name = "cboDeal";
            this.cboDeal.Size = new System.Drawing.Size(382, 33);
            this.cboDeal.TabIndex = 110;
            this.cboDeal.SelectedIndexChanged += new System.EventHandler(this.cboDeal_SelectedIndexChanged);
            // 
            // lblDeal
            // 
            this.lblDeal.AutoSize = true;
            this.lblDeal.Location = new System.Drawing.Point(6, 71);
            this.lblDeal.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblDeal.Name = "lblDeal";
            this.lblDeal.Size = new System.Drawing.Size(93, 25);
            this.lblDeal.TabIndex = 109;
            this.lblDeal.Text = "Deal";
            this.lblDeal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileCategory
            // 
            this.lblFileCategory.AutoSize = true;
            this.lblFileCategory.Location = new System.Drawing.Point(5, 192);
            this.lblFileCategory.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblFileCategory.Name = "lblFileCategory";
            this.lblFileCategory.Size = new System.Drawing.Size(93, 25);
            this.lblFileCategory.TabIndex = 107;
            this.lblFileCategory.Text = "Category";
            this.lblFileCategory.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboFileCategory
            // 
            this.cboFileCategory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboFileCategory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboFileCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFileCategory.FormattingEnabled = true;
            this.cboFileCategory.Location = new System.Drawing.Point(101, 189);
            this.cboFileCategory.Margin = new System.Windows.Forms.Padding(6);
            this.cboFileCategory.Name = "cboFileCategory";
            this.cboFileCategory.Size = new System.Drawing.Size(382, 33);
            this.cboFileCategory.TabIndex = 108;
            // 
            // cboModelName
            // 
            this.cboModelName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboModelName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboModelName.FormattingEnabled = true;
            this.cboModelName.Location = new System.Drawing.Point(101, 133);
            this.cboModelName.Margin = new System.Windows.Forms.Padding(6);
            this.cboModelName.Name = "cboModelName";
            this.cboModelName.Size = new System.Drawing.Size(382, 33);
            this.cboModelName.TabIndex = 115;
            this.cboModelName.SelectedIndexChanged += new System.EventHandler(this.cboModelName_SelectedIndexChanged);
            // 
            // lblModelName
            // 
            this.lblModelName.AutoSize = true;
            this.lblModelName.Location = new System.Drawing.Point(5, 136);
            this.lblModelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblModelName.Name = "lblModelName";
            this.lblModelName.Size = new System.Drawing.Size(93, 25);
            this.lblModelName.TabIndex = 114;
            this.lblModelName.Text = "Model";
            this.lblModelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmDownloadFile_Lab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 284);
            this.Controls.Add(this.cboModelName);
            this.Controls.Add(this.lblModelName);
            this.Controls.Add(this.btn_Execute_Download);
            this.Controls.Add(this.cboSupplier);
            this.Controls.Add(this.lblSupplier);
            this.Controls.Add(this.cboDeal);
            this.Controls.Add(this.lblDeal);
            this.Controls.Add(this.lblFileCategory);
            this.Controls.Add(this.cboFileCategory);
            this.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "frmDownloadFile_Lab";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download File";
            this.Load += new System.EventHandler(this.frmDownloadFile_Lab_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
