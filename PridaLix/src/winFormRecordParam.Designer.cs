namespace PridaLix
{
    partial class winFormRecordParam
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFormRecordParam));
            this.stRecordTime = new System.Windows.Forms.Label();
            this.itxtBoxRcrTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.stVoltUnit = new System.Windows.Forms.Label();
            this.itxtBoxRcrVolt = new System.Windows.Forms.TextBox();
            this.stRecordVolt = new System.Windows.Forms.Label();
            this.stCurrUnit = new System.Windows.Forms.Label();
            this.itxtBoxRcrCurr = new System.Windows.Forms.TextBox();
            this.stRecordCurr = new System.Windows.Forms.Label();
            this.btnSaveByStep = new System.Windows.Forms.Button();
            this.btnSaveAllStep = new System.Windows.Forms.Button();
            this.gpbRecordPrm = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpbRecordPrm.SuspendLayout();
            this.SuspendLayout();
            // 
            // stRecordTime
            // 
            this.stRecordTime.AutoSize = true;
            this.stRecordTime.Location = new System.Drawing.Point(6, 27);
            this.stRecordTime.Name = "stRecordTime";
            this.stRecordTime.Size = new System.Drawing.Size(53, 12);
            this.stRecordTime.TabIndex = 0;
            this.stRecordTime.Text = "采样时间";
            // 
            // itxtBoxRcrTime
            // 
            this.itxtBoxRcrTime.Location = new System.Drawing.Point(90, 24);
            this.itxtBoxRcrTime.Name = "itxtBoxRcrTime";
            this.itxtBoxRcrTime.Size = new System.Drawing.Size(100, 21);
            this.itxtBoxRcrTime.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(194, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "S";
            // 
            // stVoltUnit
            // 
            this.stVoltUnit.AutoSize = true;
            this.stVoltUnit.Location = new System.Drawing.Point(194, 59);
            this.stVoltUnit.Name = "stVoltUnit";
            this.stVoltUnit.Size = new System.Drawing.Size(11, 12);
            this.stVoltUnit.TabIndex = 5;
            this.stVoltUnit.Text = "V";
            // 
            // itxtBoxRcrVolt
            // 
            this.itxtBoxRcrVolt.Location = new System.Drawing.Point(90, 55);
            this.itxtBoxRcrVolt.Name = "itxtBoxRcrVolt";
            this.itxtBoxRcrVolt.Size = new System.Drawing.Size(100, 21);
            this.itxtBoxRcrVolt.TabIndex = 4;
            // 
            // stRecordVolt
            // 
            this.stRecordVolt.AutoSize = true;
            this.stRecordVolt.Location = new System.Drawing.Point(6, 59);
            this.stRecordVolt.Name = "stRecordVolt";
            this.stRecordVolt.Size = new System.Drawing.Size(53, 12);
            this.stRecordVolt.TabIndex = 3;
            this.stRecordVolt.Text = "采样电压";
            // 
            // stCurrUnit
            // 
            this.stCurrUnit.AutoSize = true;
            this.stCurrUnit.Location = new System.Drawing.Point(194, 91);
            this.stCurrUnit.Name = "stCurrUnit";
            this.stCurrUnit.Size = new System.Drawing.Size(17, 12);
            this.stCurrUnit.TabIndex = 8;
            this.stCurrUnit.Text = "mA";
            // 
            // itxtBoxRcrCurr
            // 
            this.itxtBoxRcrCurr.Location = new System.Drawing.Point(90, 86);
            this.itxtBoxRcrCurr.Name = "itxtBoxRcrCurr";
            this.itxtBoxRcrCurr.Size = new System.Drawing.Size(100, 21);
            this.itxtBoxRcrCurr.TabIndex = 7;
            // 
            // stRecordCurr
            // 
            this.stRecordCurr.AutoSize = true;
            this.stRecordCurr.Location = new System.Drawing.Point(6, 91);
            this.stRecordCurr.Name = "stRecordCurr";
            this.stRecordCurr.Size = new System.Drawing.Size(53, 12);
            this.stRecordCurr.TabIndex = 6;
            this.stRecordCurr.Text = "采样电流";
            // 
            // btnSaveByStep
            // 
            this.btnSaveByStep.Location = new System.Drawing.Point(48, 119);
            this.btnSaveByStep.Name = "btnSaveByStep";
            this.btnSaveByStep.Size = new System.Drawing.Size(143, 23);
            this.btnSaveByStep.TabIndex = 9;
            this.btnSaveByStep.Text = "应用于";
            this.btnSaveByStep.UseVisualStyleBackColor = true;
            this.btnSaveByStep.Click += new System.EventHandler(this.btnSaveByStep_Click);
            // 
            // btnSaveAllStep
            // 
            this.btnSaveAllStep.Location = new System.Drawing.Point(48, 152);
            this.btnSaveAllStep.Name = "btnSaveAllStep";
            this.btnSaveAllStep.Size = new System.Drawing.Size(143, 23);
            this.btnSaveAllStep.TabIndex = 10;
            this.btnSaveAllStep.Text = "应用于所有工步";
            this.btnSaveAllStep.UseVisualStyleBackColor = true;
            this.btnSaveAllStep.Click += new System.EventHandler(this.btnSaveAllStep_Click);
            // 
            // gpbRecordPrm
            // 
            this.gpbRecordPrm.Controls.Add(this.btnSaveAllStep);
            this.gpbRecordPrm.Controls.Add(this.stCurrUnit);
            this.gpbRecordPrm.Controls.Add(this.btnSaveByStep);
            this.gpbRecordPrm.Controls.Add(this.itxtBoxRcrCurr);
            this.gpbRecordPrm.Controls.Add(this.stRecordTime);
            this.gpbRecordPrm.Controls.Add(this.stRecordCurr);
            this.gpbRecordPrm.Controls.Add(this.itxtBoxRcrTime);
            this.gpbRecordPrm.Controls.Add(this.stVoltUnit);
            this.gpbRecordPrm.Controls.Add(this.label1);
            this.gpbRecordPrm.Controls.Add(this.itxtBoxRcrVolt);
            this.gpbRecordPrm.Controls.Add(this.stRecordVolt);
            this.gpbRecordPrm.Location = new System.Drawing.Point(12, 12);
            this.gpbRecordPrm.Name = "gpbRecordPrm";
            this.gpbRecordPrm.Size = new System.Drawing.Size(228, 185);
            this.gpbRecordPrm.TabIndex = 11;
            this.gpbRecordPrm.TabStop = false;
            this.gpbRecordPrm.Text = "Record Param";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(23, 210);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(140, 210);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // winFormRecordParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 250);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gpbRecordPrm);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "winFormRecordParam";
            this.Text = "RecordParam";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winFormRecordParam_FormClosing);
            this.Load += new System.EventHandler(this.winFormRecordParam_Load);
            this.gpbRecordPrm.ResumeLayout(false);
            this.gpbRecordPrm.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label stRecordTime;
        private System.Windows.Forms.TextBox itxtBoxRcrTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label stVoltUnit;
        private System.Windows.Forms.TextBox itxtBoxRcrVolt;
        private System.Windows.Forms.Label stRecordVolt;
        private System.Windows.Forms.Label stCurrUnit;
        private System.Windows.Forms.TextBox itxtBoxRcrCurr;
        private System.Windows.Forms.Label stRecordCurr;
        private System.Windows.Forms.Button btnSaveByStep;
        private System.Windows.Forms.Button btnSaveAllStep;
        private System.Windows.Forms.GroupBox gpbRecordPrm;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
