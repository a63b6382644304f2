/*
 * Collects cyclic voltammetry auto-fill parameters into public fields that the caller reads after
 * the dialog returns OK. Load sets the localized captions and seeds the text boxes. Each text
 * box's Leave handler trims and checks its text, and only overwrites its field when the check
 * passes. Otherwise the field keeps its earlier value, even though the box still shows the
 * rejected text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PridaLix
{
    public class CVInputAssitWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// These initial values match the text that Load seeds into the boxes, so the fields and
        /// the display agree before any edit.
        /// </summary>
        public float fInitialSpeed = 1;
        public float fStepSize = 1;
        public uint uCyc = 100;
        /// <summary>
        /// This field has no initializer and Load leaves its box empty, so it stays 0 until a valid
        /// integer is entered.
        /// </summary>
        public uint uSpeedCnt;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox_Assit;
        private System.Windows.Forms.TextBox itxt_SpeedCnt;
        private System.Windows.Forms.Label label_SpeedCnt;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox itxt_Cycles;
        private System.Windows.Forms.Label label_Cycles;
        private System.Windows.Forms.TextBox itxt_StepSize;
        private System.Windows.Forms.Label label_Distance;
        private System.Windows.Forms.TextBox itxt_InitialSpeed;
        private System.Windows.Forms.Label label_InitialSpeed;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnReset;
    public CVInputAssitWindow()
    {
        //
        // The InitializeComponent() call is required for Windows Forms designer support.
        //
        InitializeComponent();
    }
    void CVInputAssitWindow_Load(object sender, EventArgs e)
    {
        Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVMenuAutoFill);
        label_InitialSpeed.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVInitialSpeed);
        label_Distance.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVDistance);
        label_Cycles.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVCycles);
        label_SpeedCnt.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVGroupCnt);
        groupBox_Assit.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CVMenuAutoFill);
        itxt_InitialSpeed.Text = "1";
        itxt_StepSize.Text = "1";
        itxt_Cycles.Text = "100";
    }
    //初始速度
    void itxt_InitialSpeed_Leave(object sender, EventArgs e)
    {
        string str = itxt_InitialSpeed.Text.Trim();
        // If the text fails the check, fInitialSpeed keeps its previous value, starting from 1.
        if (Misc.IsMinusNumber(str))
        {
            fInitialSpeed = System.Convert.ToSingle(Misc.ChangeToValue(str,EnumUnitType.eUnit_Volt) );
        }
    }
	//距离
	void itxt_StepSize_Leave(object sender, EventArgs e)
	{
		string str = itxt_StepSize.Text.Trim();
		if (Misc.IsMinusNumber(str))
		{
            fStepSize = System.Convert.ToSingle(Misc.ChangeToValue(str,EnumUnitType.eUnit_Volt) );
		}
	}
	//循环次数
	void itxt_Cycles_Leave(object sender, EventArgs e)
    {
		string str = itxt_Cycles.Text.Trim();
		// Input that is not an integer leaves uCyc at its last accepted value, starting from 100.
		if (Misc.IsIntegerNum(str))
		{
			uCyc = System.Convert.ToUInt32(str);
		}
    }
	//组数
	void itxt_SpeedCnt_Leave(object sender, EventArgs e)
    {
		string str = itxt_SpeedCnt.Text.Trim();
		if (Misc.IsIntegerNum(str))
		{
			uSpeedCnt = System.Convert.ToUInt32(str);
            // This caps the group count. Entering 300 stores 256 and rewrites the box to "256" so
            // the display matches the field, while 256 or less passes unchanged.
            if (uSpeedCnt > 256)
			{
                uSpeedCnt = 256;
				itxt_SpeedCnt.Text = uSpeedCnt.ToString();
			}
		}
    }
	void btnOk_Click(object sender, EventArgs e)
    {
        // Setting DialogResult closes a form shown modally, and the caller then reads the public
        // fields.
        DialogResult = System.Windows.Forms.DialogResult.OK;
    }
	void btnReset_Click(object sender, EventArgs e)
    {
    }
	
	/// <summary>
	/// 清理所有正在使用的资源。
	/// </summary>
    protected override void Dispose( bool disposing )
    {
		// Held components are released only on explicit disposal, and the base call then disposes
		// the child controls.
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	#region Windows 窗体设计器生成的代码

	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器修改
	/// 此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{
            this.groupBox_Assit = new System.Windows.Forms.GroupBox();
            this.itxt_SpeedCnt = new System.Windows.Forms.TextBox();
            this.label_SpeedCnt = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.itxt_Cycles = new System.Windows.Forms.TextBox();
            this.label_Cycles = new System.Windows.Forms.Label();
            this.itxt_StepSize = new System.Windows.Forms.TextBox();
            this.label_Distance = new System.Windows.Forms.Label();
            this.itxt_InitialSpeed = new System.Windows.Forms.TextBox();
            this.label_InitialSpeed = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.groupBox_Assit.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_Assit
            // 
            this.groupBox_Assit.Controls.Add(this.itxt_SpeedCnt);
            this.groupBox_Assit.Controls.Add(this.label_SpeedCnt);
            this.groupBox_Assit.Controls.Add(this.label6);
            this.groupBox_Assit.Controls.Add(this.label5);
            this.groupBox_Assit.Controls.Add(this.itxt_Cycles);
            this.groupBox_Assit.Controls.Add(this.label_Cycles);
            this.groupBox_Assit.Controls.Add(this.itxt_StepSize);
            this.groupBox_Assit.Controls.Add(this.label_Distance);
            this.groupBox_Assit.Controls.Add(this.itxt_InitialSpeed);
            this.groupBox_Assit.Controls.Add(this.label_InitialSpeed);
            this.groupBox_Assit.Location = new System.Drawing.Point(7, 7);
            this.groupBox_Assit.Name = "groupBox_Assit";
            this.groupBox_Assit.Size = new System.Drawing.Size(256, 223);
            this.groupBox_Assit.TabIndex = 21;
            this.groupBox_Assit.TabStop = false;
            this.groupBox_Assit.Text = "自动填充";
            // 
            // itxt_SpeedCnt
            // 
            this.itxt_SpeedCnt.Location = new System.Drawing.Point(100, 190);
            this.itxt_SpeedCnt.Name = "itxt_SpeedCnt";
            this.itxt_SpeedCnt.Size = new System.Drawing.Size(95, 21);
            this.itxt_SpeedCnt.TabIndex = 25;
            this.itxt_SpeedCnt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxt_SpeedCnt.Leave += new System.EventHandler(this.itxt_SpeedCnt_Leave);
            // 
            // label_SpeedCnt
            // 
            this.label_SpeedCnt.AutoSize = true;
            this.label_SpeedCnt.Location = new System.Drawing.Point(17, 193);
            this.label_SpeedCnt.Name = "label_SpeedCnt";
            this.label_SpeedCnt.Size = new System.Drawing.Size(29, 12);
            this.label_SpeedCnt.TabIndex = 24;
            this.label_SpeedCnt.Text = "组数";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(201, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "mV/S";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(201, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 22;
            this.label5.Text = "mV/S";
            // 
            // itxt_Cycles
            // 
            this.itxt_Cycles.Location = new System.Drawing.Point(100, 133);
            this.itxt_Cycles.Name = "itxt_Cycles";
            this.itxt_Cycles.Size = new System.Drawing.Size(95, 21);
            this.itxt_Cycles.TabIndex = 5;
            this.itxt_Cycles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxt_Cycles.Leave += new System.EventHandler(this.itxt_Cycles_Leave);
            // 
            // label_Cycles
            // 
            this.label_Cycles.AutoSize = true;
            this.label_Cycles.Location = new System.Drawing.Point(13, 136);
            this.label_Cycles.Name = "label_Cycles";
            this.label_Cycles.Size = new System.Drawing.Size(53, 12);
            this.label_Cycles.TabIndex = 4;
            this.label_Cycles.Text = "循环次数";
            // 
            // itxt_StepSize
            // 
            this.itxt_StepSize.Location = new System.Drawing.Point(100, 76);
            this.itxt_StepSize.Name = "itxt_StepSize";
            this.itxt_StepSize.Size = new System.Drawing.Size(95, 21);
            this.itxt_StepSize.TabIndex = 3;
            this.itxt_StepSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxt_StepSize.Leave += new System.EventHandler(this.itxt_StepSize_Leave);
            // 
            // label_Distance
            // 
            this.label_Distance.AutoSize = true;
            this.label_Distance.Location = new System.Drawing.Point(13, 79);
            this.label_Distance.Name = "label_Distance";
            this.label_Distance.Size = new System.Drawing.Size(29, 12);
            this.label_Distance.TabIndex = 2;
            this.label_Distance.Text = "步长";
            // 
            // itxt_InitialSpeed
            // 
            this.itxt_InitialSpeed.Location = new System.Drawing.Point(100, 19);
            this.itxt_InitialSpeed.Name = "itxt_InitialSpeed";
            this.itxt_InitialSpeed.Size = new System.Drawing.Size(95, 21);
            this.itxt_InitialSpeed.TabIndex = 1;
            this.itxt_InitialSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itxt_InitialSpeed.Leave += new System.EventHandler(this.itxt_InitialSpeed_Leave);
            // 
            // label_InitialSpeed
            // 
            this.label_InitialSpeed.AutoSize = true;
            this.label_InitialSpeed.Location = new System.Drawing.Point(8, 24);
            this.label_InitialSpeed.Name = "label_InitialSpeed";
            this.label_InitialSpeed.Size = new System.Drawing.Size(53, 12);
            this.label_InitialSpeed.TabIndex = 0;
            this.label_InitialSpeed.Text = "初始速度";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(30, 237);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 22;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(156, 237);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 23;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // CVInputAssitWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 274);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox_Assit);
            this.Name = "CVInputAssitWindow";
            this.Text = "CVInputAssitWindow";
            this.Load += new System.EventHandler(this.CVInputAssitWindow_Load);
            this.groupBox_Assit.ResumeLayout(false);
            this.groupBox_Assit.PerformLayout();
            this.ResumeLayout(false);

    }
	#endregion
    }
}
