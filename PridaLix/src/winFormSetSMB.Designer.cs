namespace PridaLix
{
    partial class winFormSetSMB
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFormSetSMB));
            this.labelAction = new System.Windows.Forms.Label();
            this.labelDeviceAddr = new System.Windows.Forms.Label();
            this.itxtWriteVal = new System.Windows.Forms.TextBox();
            this.itxtDeviceAddr = new System.Windows.Forms.TextBox();
            this.labelWriteVal = new System.Windows.Forms.Label();
            this.labelWriteAddr = new System.Windows.Forms.Label();
            this.itxtWriteAddr = new System.Windows.Forms.TextBox();
            this.labelWriteBytes = new System.Windows.Forms.Label();
            this.itxtWriteBytes = new System.Windows.Forms.TextBox();
            this.labelReadAddr = new System.Windows.Forms.Label();
            this.itxtReadAddr = new System.Windows.Forms.TextBox();
            this.labelReadBytes = new System.Windows.Forms.Label();
            this.itxtReadBytes = new System.Windows.Forms.TextBox();
            this.labelReadMask = new System.Windows.Forms.Label();
            this.itxtReadMask = new System.Windows.Forms.TextBox();
            this.labelVerifyVal = new System.Windows.Forms.Label();
            this.itxtVerifyVal = new System.Windows.Forms.TextBox();
            this.radiobtnVerify = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButtonWrite = new System.Windows.Forms.RadioButton();
            this.radioButtonRead = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelAction
            // 
            this.labelAction.AutoSize = true;
            this.labelAction.Location = new System.Drawing.Point(13, 77);
            this.labelAction.Name = "labelAction";
            this.labelAction.Size = new System.Drawing.Size(41, 12);
            this.labelAction.TabIndex = 11;
            this.labelAction.Text = "Action";
            // 
            // labelDeviceAddr
            // 
            this.labelDeviceAddr.AutoSize = true;
            this.labelDeviceAddr.Location = new System.Drawing.Point(13, 14);
            this.labelDeviceAddr.Name = "labelDeviceAddr";
            this.labelDeviceAddr.Size = new System.Drawing.Size(89, 12);
            this.labelDeviceAddr.TabIndex = 13;
            this.labelDeviceAddr.Text = "DeviceAddr(0x)";
            // 
            // itxtWriteVal
            // 
            this.itxtWriteVal.Location = new System.Drawing.Point(112, 130);
            this.itxtWriteVal.Name = "itxtWriteVal";
            this.itxtWriteVal.Size = new System.Drawing.Size(182, 21);
            this.itxtWriteVal.TabIndex = 22;
            this.itxtWriteVal.DoubleClick += new System.EventHandler(this.itxtWriteVal_DoubleClick);
            this.itxtWriteVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtstringControl_KeyPress);
            this.itxtWriteVal.Leave += new System.EventHandler(this.itxtWriteVal_Leave);
            // 
            // itxtDeviceAddr
            // 
            this.itxtDeviceAddr.Location = new System.Drawing.Point(112, 10);
            this.itxtDeviceAddr.Name = "itxtDeviceAddr";
            this.itxtDeviceAddr.Size = new System.Drawing.Size(182, 21);
            this.itxtDeviceAddr.TabIndex = 14;
            this.itxtDeviceAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtHexIntegerControl_KeyPress);
            this.itxtDeviceAddr.Leave += new System.EventHandler(this.itxtDeviceAddr_Leave);
            // 
            // labelWriteVal
            // 
            this.labelWriteVal.AutoSize = true;
            this.labelWriteVal.Location = new System.Drawing.Point(13, 134);
            this.labelWriteVal.Name = "labelWriteVal";
            this.labelWriteVal.Size = new System.Drawing.Size(59, 12);
            this.labelWriteVal.TabIndex = 21;
            this.labelWriteVal.Text = "Value(0x)";
            // 
            // labelWriteAddr
            // 
            this.labelWriteAddr.AutoSize = true;
            this.labelWriteAddr.Location = new System.Drawing.Point(13, 44);
            this.labelWriteAddr.Name = "labelWriteAddr";
            this.labelWriteAddr.Size = new System.Drawing.Size(71, 12);
            this.labelWriteAddr.TabIndex = 15;
            this.labelWriteAddr.Text = "RegAddr(0x)";
            // 
            // itxtWriteAddr
            // 
            this.itxtWriteAddr.Location = new System.Drawing.Point(112, 40);
            this.itxtWriteAddr.Name = "itxtWriteAddr";
            this.itxtWriteAddr.Size = new System.Drawing.Size(182, 21);
            this.itxtWriteAddr.TabIndex = 16;
            this.itxtWriteAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtHexIntegerControl_KeyPress);
            this.itxtWriteAddr.Leave += new System.EventHandler(this.itxtWriteAddr_Leave);
            // 
            // labelWriteBytes
            // 
            this.labelWriteBytes.AutoSize = true;
            this.labelWriteBytes.Location = new System.Drawing.Point(13, 104);
            this.labelWriteBytes.Name = "labelWriteBytes";
            this.labelWriteBytes.Size = new System.Drawing.Size(35, 12);
            this.labelWriteBytes.TabIndex = 17;
            this.labelWriteBytes.Text = "Bytes";
            // 
            // itxtWriteBytes
            // 
            this.itxtWriteBytes.Location = new System.Drawing.Point(112, 100);
            this.itxtWriteBytes.Name = "itxtWriteBytes";
            this.itxtWriteBytes.Size = new System.Drawing.Size(182, 21);
            this.itxtWriteBytes.TabIndex = 18;
            this.itxtWriteBytes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            this.itxtWriteBytes.Leave += new System.EventHandler(this.itxtWriteBytes_Leave);
            // 
            // labelReadAddr
            // 
            this.labelReadAddr.AutoSize = true;
            this.labelReadAddr.Location = new System.Drawing.Point(13, 167);
            this.labelReadAddr.Name = "labelReadAddr";
            this.labelReadAddr.Size = new System.Drawing.Size(77, 12);
            this.labelReadAddr.TabIndex = 25;
            this.labelReadAddr.Text = "ChekAddr(0x)";
            // 
            // itxtReadAddr
            // 
            this.itxtReadAddr.Location = new System.Drawing.Point(112, 163);
            this.itxtReadAddr.Name = "itxtReadAddr";
            this.itxtReadAddr.Size = new System.Drawing.Size(182, 21);
            this.itxtReadAddr.TabIndex = 26;
            this.itxtReadAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtHexIntegerControl_KeyPress);
            this.itxtReadAddr.Leave += new System.EventHandler(this.itxtReadAddr_Leave);
            // 
            // labelReadBytes
            // 
            this.labelReadBytes.AutoSize = true;
            this.labelReadBytes.Location = new System.Drawing.Point(13, 197);
            this.labelReadBytes.Name = "labelReadBytes";
            this.labelReadBytes.Size = new System.Drawing.Size(35, 12);
            this.labelReadBytes.TabIndex = 27;
            this.labelReadBytes.Text = "Bytes";
            // 
            // itxtReadBytes
            // 
            this.itxtReadBytes.Location = new System.Drawing.Point(112, 193);
            this.itxtReadBytes.Name = "itxtReadBytes";
            this.itxtReadBytes.Size = new System.Drawing.Size(182, 21);
            this.itxtReadBytes.TabIndex = 28;
            this.itxtReadBytes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
            this.itxtReadBytes.Leave += new System.EventHandler(this.itxtReadBytes_Leave);
            // 
            // labelReadMask
            // 
            this.labelReadMask.AutoSize = true;
            this.labelReadMask.Location = new System.Drawing.Point(13, 263);
            this.labelReadMask.Name = "labelReadMask";
            this.labelReadMask.Size = new System.Drawing.Size(71, 12);
            this.labelReadMask.TabIndex = 29;
            this.labelReadMask.Text = "MaskVal(0x)";
            // 
            // itxtReadMask
            // 
            this.itxtReadMask.Location = new System.Drawing.Point(112, 259);
            this.itxtReadMask.MaxLength = 8;
            this.itxtReadMask.Name = "itxtReadMask";
            this.itxtReadMask.Size = new System.Drawing.Size(182, 21);
            this.itxtReadMask.TabIndex = 30;
            this.itxtReadMask.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtHexIntegerControl_KeyPress);
            this.itxtReadMask.Leave += new System.EventHandler(this.itxtReadMask_Leave);
            // 
            // labelVerifyVal
            // 
            this.labelVerifyVal.AutoSize = true;
            this.labelVerifyVal.Location = new System.Drawing.Point(13, 230);
            this.labelVerifyVal.Name = "labelVerifyVal";
            this.labelVerifyVal.Size = new System.Drawing.Size(95, 12);
            this.labelVerifyVal.TabIndex = 31;
            this.labelVerifyVal.Text = "VerifyValue(0x)";
            // 
            // itxtVerifyVal
            // 
            this.itxtVerifyVal.Location = new System.Drawing.Point(112, 226);
            this.itxtVerifyVal.Name = "itxtVerifyVal";
            this.itxtVerifyVal.Size = new System.Drawing.Size(182, 21);
            this.itxtVerifyVal.TabIndex = 32;
            this.itxtVerifyVal.DoubleClick += new System.EventHandler(this.itxtVerifyVal_DoubleClick);
            this.itxtVerifyVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtstringControl_KeyPress);
            this.itxtVerifyVal.Leave += new System.EventHandler(this.itxtVerifyVal_Leave);
            // 
            // radiobtnVerify
            // 
            this.radiobtnVerify.AutoCheck = false;
            this.radiobtnVerify.AutoSize = true;
            this.radiobtnVerify.Location = new System.Drawing.Point(124, 6);
            this.radiobtnVerify.Name = "radiobtnVerify";
            this.radiobtnVerify.Size = new System.Drawing.Size(53, 16);
            this.radiobtnVerify.TabIndex = 34;
            this.radiobtnVerify.TabStop = true;
            this.radiobtnVerify.Text = "Check";
            this.radiobtnVerify.UseVisualStyleBackColor = true;
            this.radiobtnVerify.Click += new System.EventHandler(this.radiobtnVerify_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButtonWrite);
            this.panel2.Controls.Add(this.radioButtonRead);
            this.panel2.Controls.Add(this.radiobtnVerify);
            this.panel2.Location = new System.Drawing.Point(112, 67);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(182, 27);
            this.panel2.TabIndex = 36;
            // 
            // radioButtonWrite
            // 
            this.radioButtonWrite.AutoCheck = false;
            this.radioButtonWrite.AutoSize = true;
            this.radioButtonWrite.Location = new System.Drawing.Point(65, 5);
            this.radioButtonWrite.Name = "radioButtonWrite";
            this.radioButtonWrite.Size = new System.Drawing.Size(53, 16);
            this.radioButtonWrite.TabIndex = 36;
            this.radioButtonWrite.TabStop = true;
            this.radioButtonWrite.Text = "Write";
            this.radioButtonWrite.UseVisualStyleBackColor = true;
            this.radioButtonWrite.Click += new System.EventHandler(this.radioButtonWrite_Click);
            // 
            // radioButtonRead
            // 
            this.radioButtonRead.AutoCheck = false;
            this.radioButtonRead.AutoSize = true;
            this.radioButtonRead.Location = new System.Drawing.Point(6, 5);
            this.radioButtonRead.Name = "radioButtonRead";
            this.radioButtonRead.Size = new System.Drawing.Size(47, 16);
            this.radioButtonRead.TabIndex = 35;
            this.radioButtonRead.TabStop = true;
            this.radioButtonRead.Text = "Read";
            this.radioButtonRead.UseVisualStyleBackColor = true;
            this.radioButtonRead.Click += new System.EventHandler(this.radioButtonRead_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(279, 297);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(10, 10);
            this.button1.TabIndex = 37;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(42, 291);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 38;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(170, 291);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 39;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // winFormSetSMB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 323);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.labelVerifyVal);
            this.Controls.Add(this.itxtVerifyVal);
            this.Controls.Add(this.labelReadMask);
            this.Controls.Add(this.itxtReadMask);
            this.Controls.Add(this.labelReadAddr);
            this.Controls.Add(this.itxtReadAddr);
            this.Controls.Add(this.labelReadBytes);
            this.Controls.Add(this.itxtReadBytes);
            this.Controls.Add(this.labelDeviceAddr);
            this.Controls.Add(this.itxtWriteVal);
            this.Controls.Add(this.itxtDeviceAddr);
            this.Controls.Add(this.labelWriteVal);
            this.Controls.Add(this.labelWriteAddr);
            this.Controls.Add(this.itxtWriteAddr);
            this.Controls.Add(this.labelWriteBytes);
            this.Controls.Add(this.itxtWriteBytes);
            this.Controls.Add(this.labelAction);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "winFormSetSMB";
            this.Text = "SetSMB";
            this.Load += new System.EventHandler(this.winFormSetSMB_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelAction;
        private System.Windows.Forms.Label labelDeviceAddr;
        private System.Windows.Forms.TextBox itxtWriteVal;
        private System.Windows.Forms.TextBox itxtDeviceAddr;
        private System.Windows.Forms.Label labelWriteVal;
        private System.Windows.Forms.Label labelWriteAddr;
        private System.Windows.Forms.TextBox itxtWriteAddr;
        private System.Windows.Forms.Label labelWriteBytes;
        private System.Windows.Forms.TextBox itxtWriteBytes;
        private System.Windows.Forms.Label labelReadAddr;
        private System.Windows.Forms.TextBox itxtReadAddr;
        private System.Windows.Forms.Label labelReadBytes;
        private System.Windows.Forms.TextBox itxtReadBytes;
        private System.Windows.Forms.Label labelReadMask;
        private System.Windows.Forms.TextBox itxtReadMask;
        private System.Windows.Forms.Label labelVerifyVal;
        private System.Windows.Forms.TextBox itxtVerifyVal;
        private System.Windows.Forms.RadioButton radiobtnVerify;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton radioButtonWrite;
        private System.Windows.Forms.RadioButton radioButtonRead;
    }
}
