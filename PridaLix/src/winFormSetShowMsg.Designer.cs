using System.Collections.Generic;

namespace PridaLix
{
    partial class winFormSetShowMsg
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public bool m_bReadOnly = false;
        private System.Drawing.Color m_defRowBackColor;
        public MsgSubPackT m_MsgBarcodeSubPackT = null;

        private static int m_btCtrlBindRow = -1;

        //////////////////////////////////////////////////////////////////////////
        // 设置变量ID弹窗中的动态控件
        private int m_currRow = -1;                         // 点击所在行数，自0开始
        private int m_currClm = -1;                         // 点击所在列数，自0开始
        private int m_lastRow = -1;
        private System.Drawing.Color m_clkRowBackColor = System.Drawing.Color.FromArgb(0xcc, 0xe8, 0xcf);      // 浅绿
        private System.Drawing.Color m_clkCbxBackColor = System.Drawing.Color.FromArgb(0x98, 0xfb, 0x98);       // 淡绿
        private System.Windows.Forms.CheckBox cbxSwitch = new System.Windows.Forms.CheckBox();

        private System.Windows.Forms.MouseButtons m_MouseButton = new System.Windows.Forms.MouseButtons();      //鼠标左右键

        public List<MsgSubPackT> m_vcMsgSubPackTs = new List<MsgSubPackT>();
        public List<MsgSubPack> vcMsgSubPackS = new List<MsgSubPack>();
        public MsgSubPackTAddS m_MsgSubPackTAddS = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFormSetShowMsg));
            this.listViewCheckMsg = new System.Windows.Forms.ListView();
            this.columnHeader0 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.imgListHight = new System.Windows.Forms.ImageList(this.components);
            this.menuOnList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemTop = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSel_Ok = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.stxtBarcodeSet = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewCheckMsg
            // 
            this.listViewCheckMsg.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader0,
            this.columnHeader1,
            this.columnHeader3});
            this.listViewCheckMsg.GridLines = true;
            this.listViewCheckMsg.Location = new System.Drawing.Point(5, 20);
            this.listViewCheckMsg.Name = "listViewCheckMsg";
            this.listViewCheckMsg.Size = new System.Drawing.Size(1256, 497);
            this.listViewCheckMsg.SmallImageList = this.imgListHight;
            this.listViewCheckMsg.TabIndex = 0;
            this.listViewCheckMsg.UseCompatibleStateImageBehavior = false;
            this.listViewCheckMsg.View = System.Windows.Forms.View.Details;
            this.listViewCheckMsg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewCheckMsg_MouseUp);
            // 
            // columnHeader0
            // 
            this.columnHeader0.Width = 0;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "设置为条码";
            this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader1.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "消息名";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 300;
            // 
            // imgListHight
            // 
            this.imgListHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListHight.ImageSize = new System.Drawing.Size(1, 21);
            this.imgListHight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // menuOnList
            // 
            this.menuOnList.Name = "menuOnList";
            this.menuOnList.Size = new System.Drawing.Size(61, 4);
            // 
            // menuItemTop
            // 
            this.menuItemTop.Name = "menuItemTop";
            this.menuItemTop.Size = new System.Drawing.Size(32, 19);
            // 
            // btnSel_Ok
            // 
            this.btnSel_Ok.Location = new System.Drawing.Point(113, 16);
            this.btnSel_Ok.Name = "btnSel_Ok";
            this.btnSel_Ok.Size = new System.Drawing.Size(183, 23);
            this.btnSel_Ok.TabIndex = 1;
            this.btnSel_Ok.Text = "确定";
            this.btnSel_Ok.UseVisualStyleBackColor = true;
            this.btnSel_Ok.Click += new System.EventHandler(this.btnSel_Ok_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listViewCheckMsg);
            this.groupBox1.Location = new System.Drawing.Point(7, 55);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1267, 531);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.stxtBarcodeSet);
            this.groupBox2.Controls.Add(this.btnSel_Ok);
            this.groupBox2.Location = new System.Drawing.Point(7, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1267, 45);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // stxtBarcodeSet
            // 
            this.stxtBarcodeSet.AutoSize = true;
            this.stxtBarcodeSet.Location = new System.Drawing.Point(24, 21);
            this.stxtBarcodeSet.Name = "stxtBarcodeSet";
            this.stxtBarcodeSet.Size = new System.Drawing.Size(53, 12);
            this.stxtBarcodeSet.TabIndex = 2;
            this.stxtBarcodeSet.Text = "条码设置";
            // 
            // winFormSetShowMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1286, 590);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "winFormSetShowMsg";
            this.Text = "winFormSetShowMsg";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winFormSetShowMsg_FormClosing);
            this.Load += new System.EventHandler(this.winFormSetShowMsg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ListView listViewCheckMsg;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ImageList imgListHight;
        private System.Windows.Forms.ColumnHeader columnHeader0;
        private System.Windows.Forms.ToolStripMenuItem menuItemTop;
        private System.Windows.Forms.ContextMenuStrip menuOnList;
        private System.Windows.Forms.Button btnSel_Ok;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label stxtBarcodeSet;
    }
}
