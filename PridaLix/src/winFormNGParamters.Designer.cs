namespace PridaLix
{
    partial class winFormNGParamters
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
            this.imgListHight = new System.Windows.Forms.ImageList(this.components);
            this.listView_NGParameter = new System.Windows.Forms.ListView();
            this.colDefaultIndex = new System.Windows.Forms.ColumnHeader();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colCheck = new System.Windows.Forms.ColumnHeader();
            this.colNGName = new System.Windows.Forms.ColumnHeader();
            this.colValMin = new System.Windows.Forms.ColumnHeader();
            this.colVarMax = new System.Windows.Forms.ColumnHeader();
            this.colNGCode = new System.Windows.Forms.ColumnHeader();
            this.menuOnList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.gpbNGParameter = new System.Windows.Forms.GroupBox();
            this.menuOnList.SuspendLayout();
            this.gpbNGParameter.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgListHight
            // 
            this.imgListHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListHight.ImageSize = new System.Drawing.Size(1, 21);
            this.imgListHight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // listView_NGParameter
            // 
            this.listView_NGParameter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDefaultIndex,
            this.colIndex,
            this.colCheck,
            this.colNGName,
            this.colValMin,
            this.colVarMax,
            this.colNGCode});
            this.listView_NGParameter.GridLines = true;
            this.listView_NGParameter.HideSelection = false;
            this.listView_NGParameter.Location = new System.Drawing.Point(5, 20);
            this.listView_NGParameter.Name = "listView_NGParameter";
            this.listView_NGParameter.Size = new System.Drawing.Size(1257, 666);
            this.listView_NGParameter.SmallImageList = this.imgListHight;
            this.listView_NGParameter.TabIndex = 14;
            this.listView_NGParameter.UseCompatibleStateImageBehavior = false;
            this.listView_NGParameter.View = System.Windows.Forms.View.Details;
            this.listView_NGParameter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_NGParameter_KeyDown);
            this.listView_NGParameter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listView_NGParameter_KeyUp);
            this.listView_NGParameter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_NGParameter_MouseDown);
            // 
            // colDefaultIndex
            // 
            this.colDefaultIndex.Width = 0;
            // 
            // colIndex
            // 
            this.colIndex.Text = "序号";
            this.colIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colIndex.Width = 100;
            // 
            // colCheck
            // 
            this.colCheck.Text = "勾选";
            this.colCheck.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colCheck.Width = 100;
            // 
            // colNGName
            // 
            this.colNGName.Text = "项目";
            this.colNGName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colNGName.Width = 280;
            // 
            // colValMin
            // 
            this.colValMin.Text = "最小值";
            this.colValMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colValMin.Width = 220;
            // 
            // colVarMax
            // 
            this.colVarMax.Text = "最大值";
            this.colVarMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colVarMax.Width = 220;
            // 
            // colNGCode
            // 
            this.colNGCode.Text = "NG码";
            this.colNGCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colNGCode.Width = 200;
            // 
            // menuOnList
            // 
            this.menuOnList.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuOnList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCopy,
            this.menuItemPaste,
            this.menuItemDel});
            this.menuOnList.Name = "menuOnList";
            this.menuOnList.Size = new System.Drawing.Size(164, 70);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Name = "menuItemCopy";
            this.menuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuItemCopy.Size = new System.Drawing.Size(163, 22);
            this.menuItemCopy.Text = "复制(C)";
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Name = "menuItemPaste";
            this.menuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.menuItemPaste.Size = new System.Drawing.Size(163, 22);
            this.menuItemPaste.Text = "粘贴(V)";
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // menuItemDel
            // 
            this.menuItemDel.Name = "menuItemDel";
            this.menuItemDel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.menuItemDel.Size = new System.Drawing.Size(163, 22);
            this.menuItemDel.Text = "删除(D)";
            this.menuItemDel.Click += new System.EventHandler(this.menuItemDel_Click);
            // 
            // gpbNGParameter
            // 
            this.gpbNGParameter.Controls.Add(this.listView_NGParameter);
            this.gpbNGParameter.Location = new System.Drawing.Point(12, 1);
            this.gpbNGParameter.Name = "gpbNGParameter";
            this.gpbNGParameter.Size = new System.Drawing.Size(1269, 692);
            this.gpbNGParameter.TabIndex = 17;
            this.gpbNGParameter.TabStop = false;
            // 
            // winFormNGParamters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1303, 705);
            this.Controls.Add(this.gpbNGParameter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "winFormNGParamters";
            this.Text = "NGParamters";
            this.Load += new System.EventHandler(this.winFormNGParamters_Load);
            this.menuOnList.ResumeLayout(false);
            this.gpbNGParameter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imgListHight;
        private System.Windows.Forms.ListView listView_NGParameter;
        private System.Windows.Forms.ColumnHeader colDefaultIndex;
        private System.Windows.Forms.ColumnHeader colIndex;
        private System.Windows.Forms.ColumnHeader colNGName;
        private System.Windows.Forms.ColumnHeader colVarMax;
        private System.Windows.Forms.ColumnHeader colValMin;
        private System.Windows.Forms.ColumnHeader colCheck;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem menuItemDel;
        private System.Windows.Forms.ToolStripMenuItem menuItemPaste;
        private System.Windows.Forms.ContextMenuStrip menuOnList;
        private System.Windows.Forms.GroupBox gpbNGParameter;
        private System.Windows.Forms.ColumnHeader colNGCode;
    }
}
