namespace PridaLix
{
    partial class winFromSelConstom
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winFromSelConstom));
            this.listView_MsgParmVar = new System.Windows.Forms.ListView();
            this.DataCol0 = new System.Windows.Forms.ColumnHeader();
            this.DataCol1 = new System.Windows.Forms.ColumnHeader();
            this.DataCol2 = new System.Windows.Forms.ColumnHeader();
            this.DataCol3 = new System.Windows.Forms.ColumnHeader();
            this.DataCol4 = new System.Windows.Forms.ColumnHeader();
            this.DataCol5 = new System.Windows.Forms.ColumnHeader();
            this.DataCol6 = new System.Windows.Forms.ColumnHeader();
            this.DataCol7 = new System.Windows.Forms.ColumnHeader();
            this.imgListHight = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnSelAllDBC = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView_MsgParmVar
            // 
            this.listView_MsgParmVar.AllowDrop = true;
            this.listView_MsgParmVar.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DataCol0,
            this.DataCol1,
            this.DataCol2,
            this.DataCol3,
            this.DataCol4,
            this.DataCol5,
            this.DataCol6,
            this.DataCol7});
            this.listView_MsgParmVar.GridLines = true;
            this.listView_MsgParmVar.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_MsgParmVar.HideSelection = false;
            this.listView_MsgParmVar.Location = new System.Drawing.Point(3, 0);
            this.listView_MsgParmVar.Name = "listView_MsgParmVar";
            this.listView_MsgParmVar.Size = new System.Drawing.Size(1190, 420);
            this.listView_MsgParmVar.SmallImageList = this.imgListHight;
            this.listView_MsgParmVar.TabIndex = 0;
            this.listView_MsgParmVar.UseCompatibleStateImageBehavior = false;
            this.listView_MsgParmVar.View = System.Windows.Forms.View.Details;
            this.listView_MsgParmVar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MsgParmVar_MouseDown);
            this.listView_MsgParmVar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView_MsgParmVar_MouseMove);
            // 
            // DataCol0
            // 
            this.DataCol0.Text = "基础变量";
            this.DataCol0.Width = 145;
            // 
            // DataCol1
            // 
            this.DataCol1.Text = "基础变量";
            this.DataCol1.Width = 145;
            // 
            // DataCol2
            // 
            this.DataCol2.Text = "基础变量";
            this.DataCol2.Width = 145;
            // 
            // DataCol3
            // 
            this.DataCol3.Text = "基础变量";
            this.DataCol3.Width = 145;
            // 
            // DataCol4
            // 
            this.DataCol4.Text = "自定义变量";
            this.DataCol4.Width = 145;
            // 
            // DataCol5
            // 
            this.DataCol5.Text = "自定义函数";
            this.DataCol5.Width = 145;
            // 
            // DataCol6
            // 
            this.DataCol6.Text = "DBC变量";
            this.DataCol6.Width = 145;
            // 
            // DataCol7
            // 
            this.DataCol7.Text = "DBC变量";
            this.DataCol7.Width = 145;
            // 
            // imgListHight
            // 
            this.imgListHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListHight.ImageSize = new System.Drawing.Size(1, 12);
            this.imgListHight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(99, 424);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(222, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(475, 424);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(222, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelAllDBC
            // 
            this.btnSelAllDBC.Location = new System.Drawing.Point(893, 426);
            this.btnSelAllDBC.Name = "btnSelAllDBC";
            this.btnSelAllDBC.Size = new System.Drawing.Size(201, 23);
            this.btnSelAllDBC.TabIndex = 3;
            this.btnSelAllDBC.Text = "SelectAllDBC";
            this.btnSelAllDBC.UseVisualStyleBackColor = true;
            this.btnSelAllDBC.Click += new System.EventHandler(this.btnSelAllDBC_Click);
            // 
            // winFromSelConstom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1196, 452);
            this.Controls.Add(this.btnSelAllDBC);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.listView_MsgParmVar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "winFromSelConstom";
            this.Text = "选择列表";
            this.Load += new System.EventHandler(this.winFromSelConstom_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listView_MsgParmVar;
        private System.Windows.Forms.ColumnHeader DataCol0;
        private System.Windows.Forms.ColumnHeader DataCol6;
        private System.Windows.Forms.ColumnHeader DataCol7;
        private System.Windows.Forms.ImageList imgListHight;
        private System.Windows.Forms.ColumnHeader DataCol4;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ColumnHeader DataCol2;
        private System.Windows.Forms.ColumnHeader DataCol1;
        private System.Windows.Forms.ColumnHeader DataCol5;
        private System.Windows.Forms.ColumnHeader DataCol3;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnSelAllDBC;
    }
}
