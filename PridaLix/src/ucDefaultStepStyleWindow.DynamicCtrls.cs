/*
 * Builds the in-place editors that float over the step-configuration list view. Each editor is
 * recreated, placed over a column by adding up column widths, wired to the shared leave,
 * key-filter, mouse-wheel and item-drawing handlers, and added to the list hidden. The step-type
 * combo is filled with 16 step types, and listStepName holds the same types in the same order.
 * When mainForm.m_btStepStyle is above 1, only the step-type combo plus control-parameter,
 * stop-operand, end-time, record and difference editors are laid out. Otherwise the full row is
 * built: step parameter, stop condition, stop operator, end time, jump target and update variable.
 * Last, the header input fields are disabled if the window is read-only or resetting steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OfficeOpenXml;


namespace PridaLix
{
    public partial class ucDefaultStepStyleWindow : UserControl
    {
        #region 控件初始化

        /// <summary>
        ///  初始化CFG配置公式的动态控件
        /// </summary>
        private void initDynamicCtrls()
        {
            // Detaches every child control from the list view first, so editors from an earlier
            // call are gone before the fresh ones are added below.
            listDftStyleStepCfg.Controls.Clear();

            // 1.创建工步名下拉框
            this.Controls.Remove(cbxStepName);
            // Each editor is taken out of the user control's own Controls collection and then
            // replaced by a new instance. Because the instance is new, the handlers attached later
            // in this method go onto a clean control, and repeated calls never add a second
            // handler to the same object.
            cbxStepName = new ComboBox();
            this.Controls.Remove(cbxStepParam);
            cbxStepParam = new ComboBox();
            this.Controls.Remove(txtStepParam);
            txtStepParam = new TextBox();
            this.Controls.Remove(cbxStopCond);
            cbxStopCond = new ComboBox();
            this.Controls.Remove(txtStopCond);
            txtStopCond = new TextBox();
            this.Controls.Remove(cbxStopOpr);
            cbxStopOpr = new ComboBox();
            this.Controls.Remove(txtStopOpr);
            txtStopOpr = new TextBox();
            this.Controls.Remove(txtEndTime);
            txtEndTime = new TextBox();
            this.Controls.Remove(cbxJumpTo);
            cbxJumpTo = new ComboBox();
            this.Controls.Remove(cbxUpdateVar);
            cbxUpdateVar = new ComboBox();
            // For the composite editors, each inner label and text box that could be parented on
            // the user control is removed one by one before the composite is rebuilt. Only the
            // inner parts are ever added to a container, never the composite object itself.
            this.Controls.Remove(CpnCtrlParam.label1);
            this.Controls.Remove(CpnCtrlParam.textBox1);
            CpnCtrlParam = new CtrlParamEditor();
            this.Controls.Remove(CpnRecordParam.label1);
            this.Controls.Remove(CpnRecordParam.textBox1);
            this.Controls.Remove(CpnRecordParam.label2);
            this.Controls.Remove(CpnRecordParam.textBox2);
            this.Controls.Remove(CpnRecordParam.label3);
            this.Controls.Remove(CpnRecordParam.textBox3);
            CpnRecordParam = new RecordParamEditor();
            this.Controls.Remove(CpnDiffParam.textBox1);
            this.Controls.Remove(CpnDiffParam.label1);
            this.Controls.Remove(CpnDiffParam.textBox2);
            this.Controls.Remove(CpnDiffParam.label2);
            CpnDiffParam = new DiffParamEditor();

            // Column 2 sets the width of the step-type combo in both layouts, and chd is reused as
            // a cursor that moves to each next target column.
            int nColRef = 2;
            ColumnHeader chd = this.listDftStyleStepCfg.Columns[nColRef];
            // 先列出工步名称列表
            cbxStepName.Items.Clear();
            // listStepName and the combo's Items are filled in pairs, so combo index i maps to
            // listStepName[i]. For example, index 11 is stRest, the default shown below. Adding to
            // or reordering one list without the other breaks that mapping.
            listStepName.Clear();
            listStepName.Add(EnumStepType.stChgCurr);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgCurr));
            listStepName.Add(EnumStepType.stDChgCurr);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgCurr));
            listStepName.Add(EnumStepType.stChgVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgVolt));
            listStepName.Add(EnumStepType.stChgCurrVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgCurrVolt));
            listStepName.Add(EnumStepType.stDChgCurrVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgCurrVolt));
            listStepName.Add(EnumStepType.stChgPower);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgPower));
            listStepName.Add(EnumStepType.stDChgPower);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgPower));
            listStepName.Add(EnumStepType.stChgRes);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgRes));
            listStepName.Add(EnumStepType.stDChgRes);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgRes));
            listStepName.Add(EnumStepType.stPulse);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stPulse));
            listStepName.Add(EnumStepType.stMeasureRes);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stMeasureRes));
            listStepName.Add(EnumStepType.stRest);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stRest));
            listStepName.Add(EnumStepType.stChgPowerVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stChgPowerVolt));
            listStepName.Add(EnumStepType.stDChgPowerVolt);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stDChgPowerVolt));
            listStepName.Add(EnumStepType.stPause);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stPause));
            listStepName.Add(EnumStepType.stCycle);
            cbxStepName.Items.Add(Misc.EnumStepTypeToStr(EnumStepType.stCycle));

            // m_btStepStyle above 1 selects the compact layout. That layout reuses some of the
            // same fields (txtStopOpr, txtEndTime) over different columns and never configures
            // cbxStepParam, txtStepParam, cbxStopCond, txtStopCond, cbxStopOpr, cbxJumpTo or
            // cbxUpdateVar. Those fields are recreated above but left unattached.
            if (mainForm.m_btStepStyle > 1)
            {
                // 计算偏移坐标
                cbxStepName.Text = Misc.EnumStepTypeToStr(EnumStepType.stRest); // 默认一个工步搁置
                // DropDownList restricts the step type to the listed entries, so no free text can
                // reach the handlers as a step name.
                cbxStepName.DropDownStyle = ComboBoxStyle.DropDownList;                 // 下拉框选择模式
                cbxStepName.BackColor = m_clkCbxBackColor;
                // With OwnerDrawFixed the combo paints items only through its DrawItem handler, so
                // cmboxStepName_DrawItem must stay attached or the items will not render.
                cbxStepName.DrawMode = DrawMode.OwnerDrawFixed;
                // Leave goes to stepInfoCtrl_Leave, the handler shared by nearly every editor in
                // this method. SelectedIndexChanged is wired separately, so changing the step type
                // is handled immediately rather than only on focus loss.
                cbxStepName.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                cbxStepName.DrawItem += new DrawItemEventHandler(this.cmboxStepName_DrawItem); // 为所有下拉框增加改变颜色的响应函数
                cbxStepName.SelectedIndexChanged += new EventHandler(this.CbxStepName_SelectedIndexChanged);
                cbxStepName.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                cbxStepName.BringToFront();
                // Editor height and the header offset both come from the image list's height plus
                // 2. This assumes the list view's rows and its header are that tall, so resizing
                // the image list moves and resizes every editor.
                int iWidth = chd.Width;                                             // 格式控件的大小
                int iHeight = imgListHight.ImageSize.Height + 2;
                // X starts at column 0's width, so the first editor sits just right of column 0.
                // Its width, however, comes from column 2 (chd).
                int iStartX = listDftStyleStepCfg.Columns[0].Width;                 // 空出状态栏占的位置
                int iStartY = imgListHight.ImageSize.Height + 2;                    // 空出表格头占的高度
                // Worked example for this layout: with column 0 = 40 and column 2 = 100, the combo
                // goes at (40, iStartY) and is 100 wide. If column 3 = 120, the control-parameter
                // label then sits at x = 140 and its box at x = 200, each 60 wide.
                cbxStepName.Location = new Point(iStartX, iStartY);
                cbxStepName.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(cbxStepName);                      // 增加控件到视图
                cbxStepName.Visible = false;

                // 4.创建conditon参数类型下拉框
                CpnCtrlParam.label1.Text = "";
                CpnCtrlParam.textBox1.Text = "";
                // Each step adds the width just used to iStartX and then loads the next target
                // column into chd. A control's x is therefore column 0 plus the widths of the
                // earlier target columns, not the list view's real column positions.
                iStartX += chd.Width;// 空出步骤类型项
                chd = this.listDftStyleStepCfg.Columns[3];
                iWidth = chd.Width;

                // Only the editable text boxes get Leave, decimal-key and mouse-wheel handlers.
                // The composite's label is display-only and gets none of them.
                CpnCtrlParam.textBox1.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                CpnCtrlParam.textBox1.KeyPress += new KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
                CpnCtrlParam.textBox1.MouseWheel += new MouseEventHandler(this.TextBox_MouseWheel);
                CpnCtrlParam.textBox1.Multiline = false;
                CpnCtrlParam.textBox1.BackColor = m_clkTxtBackColor;
                // 32 characters is the input cap used for every text editor in this method.
                CpnCtrlParam.textBox1.MaxLength = 32;
                CpnCtrlParam.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnCtrlParam.textBox1.BringToFront();
                CpnCtrlParam.label1.TextAlign = ContentAlignment.MiddleLeft;
                CpnCtrlParam.label1.Location = new Point(iStartX, iStartY);
                // The column is split in half by integer division, label on the left and text box
                // on the right. An odd width such as 121 gives two halves of 60, leaving one pixel
                // uncovered.
                CpnCtrlParam.label1.Size = new Size(iWidth / 2, iHeight);
                CpnCtrlParam.textBox1.TextAlign = HorizontalAlignment.Center;
                CpnCtrlParam.textBox1.Location = new Point(iStartX + iWidth / 2, iStartY);
                CpnCtrlParam.textBox1.Size = new Size(iWidth / 2, iHeight);
                listDftStyleStepCfg.Controls.Add(CpnCtrlParam.label1);
                listDftStyleStepCfg.Controls.Add(CpnCtrlParam.textBox1);
                CpnCtrlParam.label1.Visible = false;
                CpnCtrlParam.textBox1.Visible = false;

                txtStopOpr.Text = "";
                // 6.创建stopCondOpr停止条件操作符输入框
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[5];
                iWidth = chd.Width;

                txtStopOpr.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                txtStopOpr.MouseWheel += new MouseEventHandler(this.TextBox_MouseWheel);
                txtStopOpr.Multiline = false;
                txtStopOpr.BackColor = m_clkTxtBackColor;
                txtStopOpr.MaxLength = 32;
                txtStopOpr.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtStopOpr.BringToFront();
                txtStopOpr.TextAlign = HorizontalAlignment.Center;
                txtStopOpr.Location = new Point(iStartX, iStartY);
                txtStopOpr.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(txtStopOpr);
                txtStopOpr.Visible = false;
                // 7.创建endTime停止条件时间输入框
                
                txtEndTime.Text = "";
                // The end-time box is sized to the NEW_COL_SET_VALUE column here. It uses the
                // decimal key filter, where the full layout uses the integer hot-key filter.
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[NEW_COL_SET_VALUE];
                iWidth = chd.Width;

                txtEndTime.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                // itxtDecimalControl_KeyPress filters typed characters for the numeric boxes in
                // this layout: control parameter, end time, and all text boxes of the record and
                // difference editors.
                txtEndTime.KeyPress += new KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
                txtEndTime.MouseWheel += new MouseEventHandler(this.TextBox_MouseWheel);
                txtEndTime.Multiline = false;
                txtEndTime.BackColor = m_clkTxtBackColor;
                txtEndTime.MaxLength = 32;
                txtEndTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtEndTime.BringToFront();
                txtEndTime.TextAlign = HorizontalAlignment.Center;
                txtEndTime.Location = new Point(iStartX, iStartY);
                txtEndTime.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(txtEndTime);
                txtEndTime.Visible = false;

                // 9.创建recordParam记录参数设置复合控件
                CpnRecordParam.label1.Text = "";
                CpnRecordParam.textBox1.Text = "";
                CpnRecordParam.label2.Text = "";
                CpnRecordParam.textBox2.Text = "";
                CpnRecordParam.label3.Text = "";
                CpnRecordParam.textBox3.Text = "";
                // iStartX advances by the NEW_COL_SET_VALUE width before the record editor is
                // placed over column 9's width.
                iStartX += chd.Width;// 空出开始时间和结束项
                chd = this.listDftStyleStepCfg.Columns[9];
                iWidth = chd.Width;

                CpnRecordParam.textBox1.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                CpnRecordParam.textBox2.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                CpnRecordParam.textBox3.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                CpnRecordParam.textBox1.KeyPress += new KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
                CpnRecordParam.textBox2.KeyPress += new KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
                CpnRecordParam.textBox3.KeyPress += new KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
                // Only textBox1 of the record editor gets the mouse-wheel handler. textBox2 and
                // textBox3 take Leave and the decimal filter but no wheel input.
                CpnRecordParam.textBox1.MouseWheel += new MouseEventHandler(this.TextBox_MouseWheel);
                CpnRecordParam.textBox1.Multiline = false;
                CpnRecordParam.textBox1.BackColor = m_clkTxtBackColor;
                CpnRecordParam.textBox1.MaxLength = 32;
                CpnRecordParam.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnRecordParam.textBox1.BringToFront();
                CpnRecordParam.textBox1.TextAlign = HorizontalAlignment.Center;
                CpnRecordParam.textBox2.Multiline = false;
                CpnRecordParam.textBox2.BackColor = m_clkTxtBackColor;
                CpnRecordParam.textBox2.MaxLength = 32;
                CpnRecordParam.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnRecordParam.textBox2.BringToFront();
                CpnRecordParam.textBox2.TextAlign = HorizontalAlignment.Center;
                CpnRecordParam.textBox3.Multiline = false;
                CpnRecordParam.textBox3.BackColor = m_clkTxtBackColor;
                CpnRecordParam.textBox3.MaxLength = 32;
                CpnRecordParam.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnRecordParam.textBox3.BringToFront();
                CpnRecordParam.textBox3.TextAlign = HorizontalAlignment.Center;

                CpnRecordParam.label1.BackColor = m_clkTxtBackColor;
                CpnRecordParam.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnRecordParam.label1.BringToFront();
                CpnRecordParam.label1.TextAlign = ContentAlignment.MiddleCenter;
                CpnRecordParam.label2.BackColor = m_clkTxtBackColor;
                CpnRecordParam.label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnRecordParam.label2.BringToFront();
                CpnRecordParam.label2.TextAlign = ContentAlignment.MiddleCenter;
                CpnRecordParam.label3.BackColor = m_clkTxtBackColor;
                CpnRecordParam.label3.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnRecordParam.label3.BringToFront();
                CpnRecordParam.label3.TextAlign = ContentAlignment.MiddleCenter;


                // Only textBox1 of the record composite is given a location and size here. The
                // other labels and boxes keep the position they had when RecordParamEditor was
                // constructed.
                CpnRecordParam.textBox1.Location = new Point(iStartX, iStartY);
                CpnRecordParam.textBox1.Size = new Size(iWidth, iHeight);
                // All six record parts are added to the list view, including the four that are not
                // positioned here, and all start hidden.
                listDftStyleStepCfg.Controls.Add(CpnRecordParam.label1);
                listDftStyleStepCfg.Controls.Add(CpnRecordParam.textBox1);
                listDftStyleStepCfg.Controls.Add(CpnRecordParam.label2);
                listDftStyleStepCfg.Controls.Add(CpnRecordParam.textBox2);
                listDftStyleStepCfg.Controls.Add(CpnRecordParam.label3);
                listDftStyleStepCfg.Controls.Add(CpnRecordParam.textBox3);
                CpnRecordParam.label1.Visible = false;
                CpnRecordParam.textBox1.Visible = false;
                CpnRecordParam.label2.Visible = false;
                CpnRecordParam.textBox2.Visible = false;
                CpnRecordParam.label3.Visible = false;
                CpnRecordParam.textBox3.Visible = false;


                // 10.创建diffParam差值条件参数设置复合控件
                CpnDiffParam.label1.Text = "";
                CpnDiffParam.textBox1.Text = "";
                CpnDiffParam.label2.Text = "";
                CpnDiffParam.textBox2.Text = "";

                // The difference editor's textBox1 is placed after the record column and sized
                // from the NEW_COL_PRT_VOLTDIFF column.
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[NEW_COL_PRT_VOLTDIFF];
                iWidth = chd.Width;

                CpnDiffParam.textBox1.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                CpnDiffParam.textBox2.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                CpnDiffParam.textBox1.KeyPress += new KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
                CpnDiffParam.textBox2.KeyPress += new KeyPressEventHandler(this.itxtDecimalControl_KeyPress);
                CpnDiffParam.textBox1.MouseWheel += new MouseEventHandler(this.TextBox_MouseWheel);
                CpnDiffParam.textBox1.Multiline = false;
                CpnDiffParam.textBox1.BackColor = m_clkTxtBackColor;
                CpnDiffParam.textBox1.MaxLength = 32;
                CpnDiffParam.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnDiffParam.textBox1.BringToFront();
                CpnDiffParam.textBox1.TextAlign = HorizontalAlignment.Center;
                CpnDiffParam.textBox2.Multiline = false;
                CpnDiffParam.textBox2.BackColor = m_clkTxtBackColor;
                CpnDiffParam.textBox2.MaxLength = 32;
                CpnDiffParam.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnDiffParam.textBox2.BringToFront();
                CpnDiffParam.textBox2.TextAlign = HorizontalAlignment.Center;

                CpnDiffParam.label1.BackColor = m_clkTxtBackColor;
                CpnDiffParam.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnDiffParam.label1.BringToFront();
                CpnDiffParam.label1.TextAlign = ContentAlignment.MiddleCenter;
                CpnDiffParam.label2.BackColor = m_clkTxtBackColor;
                CpnDiffParam.label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
                CpnDiffParam.label2.BringToFront();
                CpnDiffParam.label2.TextAlign = ContentAlignment.MiddleCenter;

                // As with the record editor, only textBox1 gets a location and size here. label1,
                // label2 and textBox2 keep the geometry DiffParamEditor gave them.
                CpnDiffParam.textBox1.Location = new Point(iStartX, iStartY);
                CpnDiffParam.textBox1.Size = new Size(iWidth, iHeight);
                // All four difference parts are added to the list view and left hidden. Only
                // textBox1 has the mouse-wheel handler, while both text boxes share the leave and
                // decimal-key handlers.
                listDftStyleStepCfg.Controls.Add(CpnDiffParam.label1);
                listDftStyleStepCfg.Controls.Add(CpnDiffParam.textBox1);
                listDftStyleStepCfg.Controls.Add(CpnDiffParam.label2);
                listDftStyleStepCfg.Controls.Add(CpnDiffParam.textBox2);
                CpnDiffParam.label1.Visible = false;
                CpnDiffParam.textBox1.Visible = false;
                CpnDiffParam.label2.Visible = false;
                CpnDiffParam.textBox2.Visible = false;
                // The read-only and reset lock at the end of the method is reached for this
                // layout as well.
            }
            else
            {
                // 1.创建工步类型下拉框
                cbxStepName.Text = Misc.EnumStepTypeToStr(EnumStepType.stRest); // 默认一个工步搁置
                // From here the step-type combo gets the same settings and position as in the
                // compact layout. The difference is that the full layout continues with one editor
                // per column after it.
                cbxStepName.DropDownStyle = ComboBoxStyle.DropDownList;                 // 下拉框选择模式
                cbxStepName.BackColor = m_clkCbxBackColor;
                cbxStepName.DrawMode = DrawMode.OwnerDrawFixed;
                cbxStepName.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                cbxStepName.DrawItem += new DrawItemEventHandler(this.cmboxStepName_DrawItem); // 为所有下拉框增加改变颜色的响应函数
                cbxStepName.SelectedIndexChanged += new EventHandler(this.CbxStepName_SelectedIndexChanged);
                cbxStepName.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                cbxStepName.BringToFront();
                int iWidth = chd.Width;                                             // 格式控件的大小
                int iHeight = imgListHight.ImageSize.Height + 2;
                int iStartX = listDftStyleStepCfg.Columns[0].Width;                 // 空出状态栏占的位置
                int iStartY = imgListHight.ImageSize.Height + 2;                    // 空出表格头占的高度
                cbxStepName.Location = new Point(iStartX, iStartY);
                cbxStepName.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(cbxStepName);                      // 增加控件到视图
                cbxStepName.Visible = false;

                // 2.创建stepParam参数类型下拉框
                cbxStepParam.Items.Clear();
                listStepParam.Clear();
                cbxStepParam.Text = "";
                cbxStepParam.BringToFront();
                cbxStepParam.DropDownStyle = ComboBoxStyle.DropDownList;                // 下拉框选择模式
                cbxStepParam.BackColor = m_clkCbxBackColor;
                cbxStepParam.DrawMode = DrawMode.OwnerDrawFixed;
                cbxStepParam.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                cbxStepParam.DrawItem += new DrawItemEventHandler(this.cmboxStepParam_DrawItem); // 为所有下拉框增加改变颜色的响应函数
                // Worked example for the full layout: with columns 0, 2, 3, 4 and 5 at 30, 90, 80,
                // 70 and 60, the editors land at these x positions. Step name at 30 (90 wide),
                // step parameter at 120 (80 wide), parameter value at 200 (70 wide), stop
                // condition at 270 (60 wide), condition value at 330 (60 wide).
                iStartX += chd.Width;                                                   // 空出步骤类型项
                chd = this.listDftStyleStepCfg.Columns[3];
                iWidth = chd.Width; // 格式控件的大小
                cbxStepParam.Location = new Point(iStartX, iStartY);
                cbxStepParam.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(cbxStepParam);                         // 增加控件到视图
                cbxStepParam.Visible = false;

                // 3.创建stepParam参数值输入框
                txtStepParam.Text = "";
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[4];
                iWidth = chd.Width;

                txtStepParam.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                // txtStepParam has a Click handler and a mouse-wheel handler but no key filter,
                // unlike the numeric boxes.
                txtStepParam.Click += new EventHandler(this.itxtStepParam_Click);
                txtStepParam.MouseWheel += new MouseEventHandler(this.TextBox_MouseWheel);
                txtStepParam.Multiline = false;
                txtStepParam.BackColor = m_clkTxtBackColor;
                txtStepParam.MaxLength = 32;
                txtStepParam.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtStepParam.BringToFront();
                txtStepParam.TextAlign = HorizontalAlignment.Center;
                txtStepParam.Location = new Point(iStartX, iStartY);
                txtStepParam.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(txtStepParam);
                txtStepParam.Visible = false;

                // 4.创建conditon参数类型下拉框
                cbxStopCond.Items.Clear();
                listStopCond.Clear();
                cbxStopCond.Text = "";
                cbxStopCond.BringToFront();
                cbxStopCond.DropDownStyle = ComboBoxStyle.DropDownList;
                cbxStopCond.BackColor = m_clkCbxBackColor;
                cbxStopCond.DrawMode = DrawMode.OwnerDrawFixed;
                cbxStopCond.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                cbxStopCond.SelectedIndexChanged += new EventHandler(this.stepInfoCtrl_SelectedIndexChanged);
                cbxStopCond.DrawItem += new DrawItemEventHandler(this.cbxStopCond_DrawItem);
                // cbxStopCond is the only editor here with a KeyDown handler, cbxStopCond_KeyDown.
                cbxStopCond.KeyDown += new KeyEventHandler(this.cbxStopCond_KeyDown);
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[5];
                iWidth = chd.Width;
                cbxStopCond.Location = new Point(iStartX, iStartY);
                cbxStopCond.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(cbxStopCond);
                cbxStopCond.Visible = false;

                txtStopCond.Text = "";
                // 5.创建conditonValue条件值输入框
                iStartX += chd.Width;
                // Column 5 is loaded a second time, so the condition-value box is also column 5's
                // width. The stop-operator combo's x is therefore advanced past column 5 twice
                // (390 in the example above).
                chd = this.listDftStyleStepCfg.Columns[5];
                iWidth = chd.Width;

                // The condition-value box gets only a Leave handler: no key filter, Click or
                // mouse-wheel handler.
                txtStopCond.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                txtStopCond.Multiline = false;
                txtStopCond.BackColor = m_clkTxtBackColor;
                txtStopCond.MaxLength = 32;
                txtStopCond.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtStopCond.BringToFront();
                txtStopCond.TextAlign = HorizontalAlignment.Center;
                txtStopCond.Location = new Point(iStartX, iStartY);
                txtStopCond.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(txtStopCond);
                txtStopCond.Visible = false;

                // 6.创建stopCondOpr停止条件操作符输入框
                cbxStopOpr.Items.Clear();
                listStopOpr.Clear();
                cbxStopOpr.Text = "";
                cbxStopOpr.BringToFront();
                cbxStopOpr.DropDownStyle = ComboBoxStyle.DropDownList;
                cbxStopOpr.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                cbxStopOpr.BackColor = m_clkCbxBackColor;
                cbxStopOpr.DrawMode = DrawMode.OwnerDrawFixed;
                cbxStopOpr.DrawItem += new DrawItemEventHandler(this.cbxStopOpr_DrawItem);
                // The stop-operator combo is sized from column 6 and painted by
                // cbxStopOpr_DrawItem. Like the other owner-drawn combos, it shows nothing if that
                // handler is removed.
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[6];
                iWidth = chd.Width;
                cbxStopOpr.Location = new Point(iStartX, iStartY);
                cbxStopOpr.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(cbxStopOpr);
                cbxStopOpr.Visible = false;

                txtStopOpr.Text = "";
                // 6.创建stopCondOpr停止条件操作符输入框
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[7];
                iWidth = chd.Width;

                txtStopOpr.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                // In the full layout txtStopOpr adds a Click handler and sits over column 7.
                txtStopOpr.Click += new EventHandler(this.itxtStopOpr_Click);
                txtStopOpr.MouseWheel += new MouseEventHandler(this.TextBox_MouseWheel);
                txtStopOpr.Multiline = false;
                txtStopOpr.BackColor = m_clkTxtBackColor;
                txtStopOpr.MaxLength = 32;
                txtStopOpr.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtStopOpr.BringToFront();
                txtStopOpr.TextAlign = HorizontalAlignment.Center;
                txtStopOpr.Location = new Point(iStartX, iStartY);
                txtStopOpr.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(txtStopOpr);
                txtStopOpr.Visible = false;

                // 7.创建endTime停止条件时间输入框
                txtEndTime.Text = "";
                // The end-time box is placed over column 8 in this layout.
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[8];
                iWidth = chd.Width;

                txtEndTime.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                txtEndTime.MouseWheel += new MouseEventHandler(this.TextBox_MouseWheel);
                // End time here takes the integer hot-key filter, so typed input follows the
                // integer rules, not the decimal ones used in the compact layout.
                txtEndTime.KeyPress += new KeyPressEventHandler(this.itxtIntegerControlHotKey_KeyPress);
                txtEndTime.Multiline = false;
                txtEndTime.BackColor = m_clkTxtBackColor;
                txtEndTime.MaxLength = 32;
                txtEndTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
                txtEndTime.BringToFront();
                txtEndTime.TextAlign = HorizontalAlignment.Center;
                txtEndTime.Location = new Point(iStartX, iStartY);
                txtEndTime.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(txtEndTime);
                txtEndTime.Visible = false;

                // 8.创建jumpTo跳转条件输入框
                cbxJumpTo.Items.Clear();
                listJumpTo.Clear();
                cbxJumpTo.Text = "";
                cbxJumpTo.Leave += new EventHandler(this.stepInfoCtrl_Leave);
                cbxJumpTo.KeyPress += new KeyPressEventHandler(this.itxtIntegerControl_KeyPress);
                // MaxLength only limits typed text. It does not limit the items that can be
                // selected from the list.
                cbxJumpTo.MaxLength = 3;
                cbxJumpTo.BackColor = m_clkCbxBackColor;
                cbxJumpTo.DrawMode = DrawMode.OwnerDrawFixed;
                cbxJumpTo.DrawItem += new DrawItemEventHandler(this.cmboxJumpTo_DrawItem);
                // The jump-target combo is sized from column 9 and the update-variable combo from
                // NEW_COL_SET_VALUE, each after the previous width is added to iStartX.
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[9];
                iWidth = chd.Width;
                cbxJumpTo.Location = new Point(iStartX, iStartY);
                cbxJumpTo.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(cbxJumpTo);
                cbxJumpTo.Visible = false;

                // 9.创建更新变量下拉框
                cbxUpdateVar.Items.Clear();
                listUpdateVarID.Clear();
                cbxUpdateVar.Text = "";

                // The update-variable combo is DropDownList and has no Leave handler. Changes
                // reach cmb_UpdateVar_SelectedValueChanged as soon as the selected value changes.
                cbxUpdateVar.DropDownStyle = ComboBoxStyle.DropDownList;
                cbxUpdateVar.SelectedValueChanged += new System.EventHandler(this.cmb_UpdateVar_SelectedValueChanged);
                cbxUpdateVar.BackColor = m_clkCbxBackColor;
                cbxUpdateVar.DrawMode = DrawMode.OwnerDrawFixed;
                cbxUpdateVar.DrawItem += new DrawItemEventHandler(this.cmboxUpdateVar_DrawItem);
                iStartX += chd.Width;
                chd = this.listDftStyleStepCfg.Columns[NEW_COL_SET_VALUE];
                iWidth = chd.Width;
                cbxUpdateVar.Location = new Point(iStartX, iStartY);
                cbxUpdateVar.Size = new Size(iWidth, iHeight);
                listDftStyleStepCfg.Controls.Add(cbxUpdateVar);
                cbxUpdateVar.Visible = false;
            }

            // This block runs for both layouts and only ever disables. When both flags are false,
            // the header fields keep whatever Enabled state they already had, and nothing here
            // turns them back on.
            if (m_bReadOnly || m_bResetStep)                                    // 手动重置工步或者只读的时候这些控件无法使用
            {
                // The step-file binding button and the header fields for capacity, active
                // material, start step index, battery model, batch and test name are turned off.
                // This way they cannot be edited while the step list is locked.
                btnBindStepFile.Enabled = false;
                itxtNominalCapacity.Enabled = false;
                itxtActiveMaterial.Enabled = false;
                itxtStartStepIdx.Enabled = false;
                itxtBatteryModel.Enabled = false;
                itxtBatteryBatch.Enabled = false;
                itxtTestName.Enabled = false;
            }

        }
        #endregion
    }
}
