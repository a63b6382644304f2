using System.Windows.Forms;

namespace PridaLix
{
    partial class CVConfWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.itextVoltUpper = new System.Windows.Forms.TextBox();
            this.label_VoltUpper = new System.Windows.Forms.Label();
            this.itextVoltLower = new System.Windows.Forms.TextBox();
            this.label_VoltLower = new System.Windows.Forms.Label();
            this.label_VoltUpperUnit = new System.Windows.Forms.Label();
            this.label_VoltLowerUnit = new System.Windows.Forms.Label();
            this.gBoxSplitLine = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.listView = new System.Windows.Forms.ListView();
            this.Index = new System.Windows.Forms.ColumnHeader();
            this.ScandSpeed = new System.Windows.Forms.ColumnHeader();
            this.Cycles = new System.Windows.Forms.ColumnHeader();
            this.label_InitialDirection = new System.Windows.Forms.Label();
            this.cbx_Direction = new System.Windows.Forms.ComboBox();
            this.menuOnList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemQuick = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_Wave = new System.Windows.Forms.Panel();
            this.pictureBox_Wave = new System.Windows.Forms.PictureBox();
            this.menuOnList.SuspendLayout();
            this.panel_Wave.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Wave)).BeginInit();
            this.SuspendLayout();
            // 
            // itextVoltUpper
            // 
            this.itextVoltUpper.Location = new System.Drawing.Point(353, 10);
            this.itextVoltUpper.Name = "itextVoltUpper";
            this.itextVoltUpper.Size = new System.Drawing.Size(69, 21);
            this.itextVoltUpper.TabIndex = 3;
            this.itextVoltUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itextVoltUpper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtNewDigitalControl_KeyPress);
            this.itextVoltUpper.Leave += new System.EventHandler(this.itextVoltUpper_Leave);
            // 
            // label_VoltUpper
            // 
            this.label_VoltUpper.AutoSize = true;
            this.label_VoltUpper.Location = new System.Drawing.Point(279, 15);
            this.label_VoltUpper.Name = "label_VoltUpper";
            this.label_VoltUpper.Size = new System.Drawing.Size(53, 12);
            this.label_VoltUpper.TabIndex = 2;
            this.label_VoltUpper.Text = "电压上限";
            // 
            // itextVoltLower
            // 
            this.itextVoltLower.Location = new System.Drawing.Point(570, 10);
            this.itextVoltLower.Name = "itextVoltLower";
            this.itextVoltLower.Size = new System.Drawing.Size(69, 21);
            this.itextVoltLower.TabIndex = 5;
            this.itextVoltLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.itextVoltLower.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.itxtDigitalControl_KeyPress);
            this.itextVoltLower.Leave += new System.EventHandler(this.itextVoltLower_Leave);
            // 
            // label_VoltLower
            // 
            this.label_VoltLower.AutoSize = true;
            this.label_VoltLower.Location = new System.Drawing.Point(499, 15);
            this.label_VoltLower.Name = "label_VoltLower";
            this.label_VoltLower.Size = new System.Drawing.Size(53, 12);
            this.label_VoltLower.TabIndex = 4;
            this.label_VoltLower.Text = "电压下限";
            // 
            // label_VoltUpperUnit
            // 
            this.label_VoltUpperUnit.AutoSize = true;
            this.label_VoltUpperUnit.Location = new System.Drawing.Point(434, 15);
            this.label_VoltUpperUnit.Name = "label_VoltUpperUnit";
            this.label_VoltUpperUnit.Size = new System.Drawing.Size(11, 12);
            this.label_VoltUpperUnit.TabIndex = 7;
            this.label_VoltUpperUnit.Text = "V";
            // 
            // label_VoltLowerUnit
            // 
            this.label_VoltLowerUnit.AutoSize = true;
            this.label_VoltLowerUnit.Location = new System.Drawing.Point(645, 15);
            this.label_VoltLowerUnit.Name = "label_VoltLowerUnit";
            this.label_VoltLowerUnit.Size = new System.Drawing.Size(11, 12);
            this.label_VoltLowerUnit.TabIndex = 8;
            this.label_VoltLowerUnit.Text = "V";
            // 
            // gBoxSplitLine
            // 
            this.gBoxSplitLine.Location = new System.Drawing.Point(4, 35);
            this.gBoxSplitLine.Name = "gBoxSplitLine";
            this.gBoxSplitLine.Size = new System.Drawing.Size(1085, 10);
            this.gBoxSplitLine.TabIndex = 11;
            this.gBoxSplitLine.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(642, 371);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(776, 371);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Index,
            this.ScandSpeed,
            this.Cycles});
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(6, 49);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(298, 352);
            this.listView.TabIndex = 17;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Click += new System.EventHandler(this.listView_Click);
            this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
            this.listView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listView_KeyUp);
            this.listView.Leave += new System.EventHandler(this.listView_Leave);
            this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
            // 
            // Index
            // 
            this.Index.Text = "#";
            this.Index.Width = 45;
            // 
            // ScandSpeed
            // 
            this.ScandSpeed.Text = "扫描速度";
            this.ScandSpeed.Width = 128;
            // 
            // Cycles
            // 
            this.Cycles.Text = "循环次数";
            this.Cycles.Width = 100;
            // 
            // label_InitialDirection
            // 
            this.label_InitialDirection.AutoSize = true;
            this.label_InitialDirection.Location = new System.Drawing.Point(14, 14);
            this.label_InitialDirection.Name = "label_InitialDirection";
            this.label_InitialDirection.Size = new System.Drawing.Size(53, 12);
            this.label_InitialDirection.TabIndex = 18;
            this.label_InitialDirection.Text = "初始方向";
            // 
            // cbx_Direction
            // 
            this.cbx_Direction.FormattingEnabled = true;
            this.cbx_Direction.Location = new System.Drawing.Point(123, 10);
            this.cbx_Direction.Name = "cbx_Direction";
            this.cbx_Direction.Size = new System.Drawing.Size(87, 20);
            this.cbx_Direction.TabIndex = 19;
            this.cbx_Direction.SelectedIndexChanged += new System.EventHandler(this.cbx_Direction_SelectedIndexChanged);
            // 
            // menuOnList
            // 
            this.menuOnList.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuOnList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCut,
            this.menuItemCopy,
            this.menuItemPaste,
            this.menuItemDel,
            this.menuItemClear,
            this.menuItemQuick});
            this.menuOnList.Name = "menuOnList";
            this.menuOnList.Size = new System.Drawing.Size(186, 136);
            // 
            // menuItemCut
            // 
            this.menuItemCut.Name = "menuItemCut";
            this.menuItemCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.menuItemCut.Size = new System.Drawing.Size(185, 22);
            this.menuItemCut.Text = "剪切(T)";
            this.menuItemCut.Click += new System.EventHandler(this.menuItemCut_Click);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Name = "menuItemCopy";
            this.menuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.menuItemCopy.Size = new System.Drawing.Size(185, 22);
            this.menuItemCopy.Text = "复制(C)";
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Name = "menuItemPaste";
            this.menuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.menuItemPaste.Size = new System.Drawing.Size(185, 22);
            this.menuItemPaste.Text = "粘贴(P)";
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // menuItemDel
            // 
            this.menuItemDel.Name = "menuItemDel";
            this.menuItemDel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
            this.menuItemDel.Size = new System.Drawing.Size(185, 22);
            this.menuItemDel.Text = "删除行(D)";
            this.menuItemDel.Click += new System.EventHandler(this.menuItemDelRow_Click);
            // 
            // menuItemClear
            // 
            this.menuItemClear.Name = "menuItemClear";
            this.menuItemClear.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
            this.menuItemClear.Size = new System.Drawing.Size(185, 22);
            this.menuItemClear.Text = "清除(Q)";
            this.menuItemClear.Click += new System.EventHandler(this.menuItemClean_Click);
            // 
            // menuItemQuick
            // 
            this.menuItemQuick.Name = "menuItemQuick";
            this.menuItemQuick.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.K | System.Windows.Forms.Keys.Control)));
            this.menuItemQuick.Size = new System.Drawing.Size(185, 22);
            this.menuItemQuick.Text = "自动填充(K)";
            this.menuItemQuick.Click += new System.EventHandler(this.menuItemQuickInput_Click);
            // 
            // panel_Wave
            // 
            this.panel_Wave.AutoScroll = true;
            this.panel_Wave.Controls.Add(this.pictureBox_Wave);
            this.panel_Wave.Location = new System.Drawing.Point(317, 51);
            this.panel_Wave.Name = "panel_Wave";
            this.panel_Wave.Size = new System.Drawing.Size(769, 310);
            this.panel_Wave.TabIndex = 21;
            // 
            // pictureBox_Wave
            // 
            this.pictureBox_Wave.Location = new System.Drawing.Point(7, 7);
            this.pictureBox_Wave.Name = "pictureBox_Wave";
            this.pictureBox_Wave.Size = new System.Drawing.Size(756, 300);
            this.pictureBox_Wave.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_Wave.TabIndex = 0;
            this.pictureBox_Wave.TabStop = false;
            // 
            // CVConfWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1105, 408);
            this.Controls.Add(this.panel_Wave);
            this.Controls.Add(this.cbx_Direction);
            this.Controls.Add(this.label_InitialDirection);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gBoxSplitLine);
            this.Controls.Add(this.label_VoltLowerUnit);
            this.Controls.Add(this.label_VoltUpperUnit);
            this.Controls.Add(this.itextVoltLower);
            this.Controls.Add(this.label_VoltLower);
            this.Controls.Add(this.itextVoltUpper);
            this.Controls.Add(this.label_VoltUpper);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CVConfWindow";
            this.Text = "CVConfWindow";
            this.Activated += new System.EventHandler(this.KBCVConfWindow_Activated);
            this.Load += new System.EventHandler(this.KBCVConfWindow_Load);
            this.menuOnList.ResumeLayout(false);
            this.panel_Wave.ResumeLayout(false);
            this.panel_Wave.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Wave)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
