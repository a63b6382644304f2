namespace PridaLix
{
    partial class winFormRecordDetailSet
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView listDftStyleStepCfg; //>  new add 20240529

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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listDftStyleStepCfg = new System.Windows.Forms.ListView();
            this.emptyField = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.stepIndex = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.stepName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.stepParam = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.stepParamValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.stopCondition = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.stopCondOperation = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.stopOperationValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.toNextStep = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.stepSetVarValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.InitParam = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imgListHight = new System.Windows.Forms.ImageList(this.components);
            this.listView_RecordDetailSet = new System.Windows.Forms.ListView();
            this.colDefaultIndex = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colIndex = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colZoneName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colZoneUpper = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colZoneLower = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colFrequent = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colFrequentVal = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colRecordType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.menuOnList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_SelRecordDetailOk = new System.Windows.Forms.Button();
            this.btnCreateDefault = new System.Windows.Forms.Button();
            this.btnCopyToAll = new System.Windows.Forms.Button();
            this.stxtImportNo = new System.Windows.Forms.Label();
            this.comBoxSel = new System.Windows.Forms.ComboBox();
            this.BtnSelOk = new System.Windows.Forms.Button();
            this.btnCopyToSameStep = new System.Windows.Forms.Button();
            this.gpbRecordDetail = new System.Windows.Forms.GroupBox();
            this.gpbDetailStepParam = new System.Windows.Forms.GroupBox();
            this.menuOnList.SuspendLayout();
            this.gpbRecordDetail.SuspendLayout();
            this.gpbDetailStepParam.SuspendLayout();
            this.SuspendLayout();
            // 
            // listDftStyleStepCfg
            // 
            this.listDftStyleStepCfg.AllowDrop = true;
            this.listDftStyleStepCfg.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.emptyField,
            this.stepIndex,
            this.stepName,
            this.stepParam,
            this.stepParamValue,
            this.stopCondition,
            this.stopCondOperation,
            this.stopOperationValue,
            this.toNextStep,
            this.stepSetVarValue,
            this.InitParam});
            this.listDftStyleStepCfg.ForeColor = System.Drawing.SystemColors.WindowText;
            this.listDftStyleStepCfg.GridLines = true;
            this.listDftStyleStepCfg.Location = new System.Drawing.Point(6, 13);
            this.listDftStyleStepCfg.Name = "listDftStyleStepCfg";
            this.listDftStyleStepCfg.Size = new System.Drawing.Size(541, 508);
            this.listDftStyleStepCfg.SmallImageList = this.imgListHight;
            this.listDftStyleStepCfg.TabIndex = 12;
            this.listDftStyleStepCfg.UseCompatibleStateImageBehavior = false;
            this.listDftStyleStepCfg.View = System.Windows.Forms.View.Details;
            this.listDftStyleStepCfg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listDftStyleStepCfg_KeyDown);
            this.listDftStyleStepCfg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listDftStyleStepCfg_MouseUp);
            // 
            // emptyField
            // 
            this.emptyField.Text = "";
            this.emptyField.Width = 0;
            // 
            // stepIndex
            // 
            this.stepIndex.Text = "#";
            this.stepIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stepIndex.Width = 50;
            // 
            // stepName
            // 
            this.stepName.Text = "工步名称";
            this.stepName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stepName.Width = 155;
            // 
            // stepParam
            // 
            this.stepParam.Text = "工步参数";
            this.stepParam.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stepParam.Width = 90;
            // 
            // stepParamValue
            // 
            this.stepParamValue.Text = "值";
            this.stepParamValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stepParamValue.Width = 110;
            // 
            // stopCondition
            // 
            this.stopCondition.Text = "截止条件";
            this.stopCondition.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stopCondition.Width = 110;
            // 
            // stopCondOperation
            // 
            this.stopCondOperation.Text = "运算符";
            this.stopCondOperation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // stopOperationValue
            // 
            this.stopOperationValue.Text = "值";
            this.stopOperationValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stopOperationValue.Width = 110;
            // 
            // toNextStep
            // 
            this.toNextStep.Text = "动作";
            this.toNextStep.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toNextStep.Width = 90;
            // 
            // stepSetVarValue
            // 
            this.stepSetVarValue.Text = "附加动作";
            this.stepSetVarValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stepSetVarValue.Width = 172;
            // 
            // InitParam
            // 
            this.InitParam.Text = "工步初始化";
            this.InitParam.Width = 106;
            // 
            // imgListHight
            // 
            this.imgListHight.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgListHight.ImageSize = new System.Drawing.Size(1, 21);
            this.imgListHight.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // listView_RecordDetailSet
            // 
            this.listView_RecordDetailSet.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDefaultIndex,
            this.colIndex,
            this.colZoneName,
            this.colZoneUpper,
            this.colZoneLower,
            this.colFrequent,
            this.colFrequentVal,
            this.colRecordType});
            this.listView_RecordDetailSet.GridLines = true;
            this.listView_RecordDetailSet.Location = new System.Drawing.Point(553, 13);
            this.listView_RecordDetailSet.Name = "listView_RecordDetailSet";
            this.listView_RecordDetailSet.Size = new System.Drawing.Size(715, 508);
            this.listView_RecordDetailSet.SmallImageList = this.imgListHight;
            this.listView_RecordDetailSet.TabIndex = 0;
            this.listView_RecordDetailSet.UseCompatibleStateImageBehavior = false;
            this.listView_RecordDetailSet.View = System.Windows.Forms.View.Details;
            this.listView_RecordDetailSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_RecordDetailSet_KeyDown);
            this.listView_RecordDetailSet.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listView_RecordDetailSet_KeyUp);
            this.listView_RecordDetailSet.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listRecordDST_MouseDown);
            // 
            // colDefaultIndex
            // 
            this.colDefaultIndex.Width = 0;
            // 
            // colIndex
            // 
            this.colIndex.Text = "序号";
            this.colIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colIndex.Width = 50;
            // 
            // colZoneName
            // 
            this.colZoneName.Text = "区间变量名称";
            this.colZoneName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colZoneName.Width = 140;
            // 
            // colZoneUpper
            // 
            this.colZoneUpper.Text = "区间上限";
            this.colZoneUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colZoneUpper.Width = 95;
            // 
            // colZoneLower
            // 
            this.colZoneLower.Text = "区间下限";
            this.colZoneLower.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colZoneLower.Width = 95;
            // 
            // colFrequent
            // 
            this.colFrequent.Text = "密度条件";
            this.colFrequent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colFrequent.Width = 140;
            // 
            // colFrequentVal
            // 
            this.colFrequentVal.Text = "密度值";
            this.colFrequentVal.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colFrequentVal.Width = 95;
            // 
            // colRecordType
            // 
            this.colRecordType.Text = "记录类型";
            this.colRecordType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colRecordType.Width = 75;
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
            this.menuItemCopy.Size = new System.Drawing.Size(163, m_nInttRow);
            this.menuItemCopy.Text = "复制(C)";
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Name = "menuItemPaste";
            this.menuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.menuItemPaste.Size = new System.Drawing.Size(163, m_nInttRow);
            this.menuItemPaste.Text = "粘贴(P)";
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // menuItemDel
            // 
            this.menuItemDel.Name = "menuItemDel";
            this.menuItemDel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.menuItemDel.Size = new System.Drawing.Size(163, m_nInttRow);
            this.menuItemDel.Text = "删除(D)";
            this.menuItemDel.Click += new System.EventHandler(this.menuItemDel_Click);
            // 
            // btn_SelRecordDetailOk
            // 
            this.btn_SelRecordDetailOk.Location = new System.Drawing.Point(1161, 17);
            this.btn_SelRecordDetailOk.Name = "btn_SelRecordDetailOk";
            this.btn_SelRecordDetailOk.Size = new System.Drawing.Size(96, 23);
            this.btn_SelRecordDetailOk.TabIndex = 1;
            this.btn_SelRecordDetailOk.Text = "确定";
            this.btn_SelRecordDetailOk.UseVisualStyleBackColor = true;
            this.btn_SelRecordDetailOk.Click += new System.EventHandler(this.btn_SelRecordDetailOk_Click);
            // 
            // btnCreateDefault
            // 
            this.btnCreateDefault.Location = new System.Drawing.Point(5, 17);
            this.btnCreateDefault.Name = "btnCreateDefault";
            this.btnCreateDefault.Size = new System.Drawing.Size(141, 23);
            this.btnCreateDefault.TabIndex = 2;
            this.btnCreateDefault.Text = "生成默认记录";
            this.btnCreateDefault.UseVisualStyleBackColor = true;
            this.btnCreateDefault.Click += new System.EventHandler(this.BtnCreateDefault_Click);
            // 
            // btnCopyToAll
            // 
            this.btnCopyToAll.Location = new System.Drawing.Point(903, 17);
            this.btnCopyToAll.Name = "btnCopyToAll";
            this.btnCopyToAll.Size = new System.Drawing.Size(233, 23);
            this.btnCopyToAll.TabIndex = 3;
            this.btnCopyToAll.Text = "应用于所有工步";
            this.btnCopyToAll.UseVisualStyleBackColor = true;
            this.btnCopyToAll.Click += new System.EventHandler(this.BtnCopyToAll_Click);
            // 
            // stxtImportNo
            // 
            this.stxtImportNo.AutoSize = true;
            this.stxtImportNo.Location = new System.Drawing.Point(157, m_nInttRow);
            this.stxtImportNo.Name = "stxtImportNo";
            this.stxtImportNo.Size = new System.Drawing.Size(65, 12);
            this.stxtImportNo.TabIndex = 4;
            this.stxtImportNo.Text = "导入工步号";
            // 
            // comBoxSel
            // 
            this.comBoxSel.FormattingEnabled = true;
            this.comBoxSel.Location = new System.Drawing.Point(240, 18);
            this.comBoxSel.Name = "comBoxSel";
            this.comBoxSel.Size = new System.Drawing.Size(251, 20);
            this.comBoxSel.TabIndex = 5;
            // 
            // BtnSelOk
            // 
            this.BtnSelOk.Location = new System.Drawing.Point(513, 17);
            this.BtnSelOk.Name = "BtnSelOk";
            this.BtnSelOk.Size = new System.Drawing.Size(96, 23);
            this.BtnSelOk.TabIndex = 6;
            this.BtnSelOk.Text = "确定";
            this.BtnSelOk.UseVisualStyleBackColor = true;
            this.BtnSelOk.Click += new System.EventHandler(this.BtnSelOk_Click);
            // 
            // btnCopyToSameStep
            // 
            this.btnCopyToSameStep.Location = new System.Drawing.Point(640, 17);
            this.btnCopyToSameStep.Name = "btnCopyToSameStep";
            this.btnCopyToSameStep.Size = new System.Drawing.Size(233, 23);
            this.btnCopyToSameStep.TabIndex = 7;
            this.btnCopyToSameStep.Text = "应用至";
            this.btnCopyToSameStep.UseVisualStyleBackColor = true;
            this.btnCopyToSameStep.Click += new System.EventHandler(this.BtnCopyToSame_Click);
            // 
            // gpbRecordDetail
            // 
            this.gpbRecordDetail.Controls.Add(this.listDftStyleStepCfg);
            this.gpbRecordDetail.Controls.Add(this.listView_RecordDetailSet);
            this.gpbRecordDetail.Location = new System.Drawing.Point(7, 55);
            this.gpbRecordDetail.Name = "gpbRecordDetail";
            this.gpbRecordDetail.Size = new System.Drawing.Size(1274, 528);
            this.gpbRecordDetail.TabIndex = 8;
            this.gpbRecordDetail.TabStop = false;
            // 
            // gpbDetailStepParam
            // 
            this.gpbDetailStepParam.Controls.Add(this.comBoxSel);
            this.gpbDetailStepParam.Controls.Add(this.btn_SelRecordDetailOk);
            this.gpbDetailStepParam.Controls.Add(this.btnCreateDefault);
            this.gpbDetailStepParam.Controls.Add(this.btnCopyToSameStep);
            this.gpbDetailStepParam.Controls.Add(this.btnCopyToAll);
            this.gpbDetailStepParam.Controls.Add(this.BtnSelOk);
            this.gpbDetailStepParam.Controls.Add(this.stxtImportNo);
            this.gpbDetailStepParam.Location = new System.Drawing.Point(7, 8);
            this.gpbDetailStepParam.Name = "gpbDetailStepParam";
            this.gpbDetailStepParam.Size = new System.Drawing.Size(1274, 47);
            this.gpbDetailStepParam.TabIndex = 9;
            this.gpbDetailStepParam.TabStop = false;
            // 
            // winFormRecordDetailSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1286, 590);
            this.Controls.Add(this.gpbDetailStepParam);
            this.Controls.Add(this.gpbRecordDetail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "winFormRecordDetailSet";
            this.Text = "详细记录设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.winFormRecordDetailSet_FormClosing);
            this.Load += new System.EventHandler(this.winRecordDetailSet_Load);
            this.menuOnList.ResumeLayout(false);
            this.gpbRecordDetail.ResumeLayout(false);
            this.gpbDetailStepParam.ResumeLayout(false);
            this.gpbDetailStepParam.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColumnHeader emptyField;
        private System.Windows.Forms.ColumnHeader stepIndex;
        private System.Windows.Forms.ColumnHeader stepName;
        private System.Windows.Forms.ColumnHeader stepParam;
        private System.Windows.Forms.ColumnHeader stepParamValue;
        private System.Windows.Forms.ColumnHeader stopCondition;
        private System.Windows.Forms.ColumnHeader stopCondOperation;
        private System.Windows.Forms.ColumnHeader stopOperationValue;
        private System.Windows.Forms.ColumnHeader toNextStep;
        private System.Windows.Forms.ColumnHeader stepSetVarValue;
        private System.Windows.Forms.ColumnHeader InitParam;
        private System.Windows.Forms.ListView listView_RecordDetailSet;
        private System.Windows.Forms.ImageList imgListHight;
        private System.Windows.Forms.ColumnHeader colZoneName;
        private System.Windows.Forms.ColumnHeader colDefaultIndex;
        private System.Windows.Forms.Button btn_SelRecordDetailOk;
        private System.Windows.Forms.ColumnHeader colZoneUpper;
        private System.Windows.Forms.ColumnHeader colZoneLower;
        private System.Windows.Forms.ColumnHeader colFrequent;
        private System.Windows.Forms.ColumnHeader colFrequentVal;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem menuItemDel;
        private System.Windows.Forms.ToolStripMenuItem menuItemPaste;
        private System.Windows.Forms.ContextMenuStrip menuOnList;
        private System.Windows.Forms.Button btnCreateDefault;
        private System.Windows.Forms.Button btnCopyToAll;
        private System.Windows.Forms.Label stxtImportNo;
        private System.Windows.Forms.ComboBox comBoxSel;
        private System.Windows.Forms.Button BtnSelOk;
        private System.Windows.Forms.Button btnCopyToSameStep;
        private System.Windows.Forms.GroupBox gpbRecordDetail;
        private System.Windows.Forms.GroupBox gpbDetailStepParam;
        private System.Windows.Forms.ColumnHeader colIndex;
        private System.Windows.Forms.ColumnHeader colRecordType;
    }
}
