/*
 * Edits the special protection settings held in a bts_DATA_EDITOR record through two pages of
 * group boxes that share the same screen area and are swapped by two buttons. On Load it fills the
 * operator list and copies every setting from m_telletiaData into the controls. That copy also runs the
 * change handlers, which write the same values back. It then either attaches the in-place cell
 * editors or, when read-only, disables every group. Checkboxes and text boxes write into m_telletiaData
 * on every change. The four segment tables are edited through overlay text boxes or operator
 * combos, whose Leave handler writes the cell and re-parses all three rows into the record. Each
 * table has a Set method that rebuilds three fixed rows and a Get method that reads them back by
 * index, so the Get methods depend on that shape. Closing always reports OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace PridaLix
{
    public partial class TELLETIAConfWindow : Form
    {
        // Button control colors
        Color m_ButtonBackColor = Color.FromArgb(204, 232, 207);
        /// <summary>
        /// m_clkButtonBackColor marks the page button that was clicked. m_ButtonBackColor, declared
        /// just above, starts with the same value. TELLETIAConfWindow_Load overwrites it with button 1's
        /// default back color, so the page-switch handlers can restore the other button's normal
        /// look.
        /// </summary>
        Color m_clkButtonBackColor = Color.FromArgb(204, 232, 207);
        /// <summary>
        /// Back colors for the in-place cell editors: the combo color goes on the operator combos
        /// and the text color on the overlay text boxes, so the cell being edited stands out from
        /// the grid.
        /// </summary>
        Color m_clkCbxBackColor = Color.FromArgb(152, 251, 152);
        Color m_clkTxtBackColor = Color.FromArgb(144, 238, 144);

        /// <summary>
        /// Fixed at construction. When true, Load skips attaching the cell editors and disables
        /// every group box instead.
        /// </summary>
        private bool m_readOnly;
        /// <summary>
        /// The record being edited. Handlers write into it as soon as a value changes, so there is
        /// no separate commit step when the dialog closes.
        /// </summary>
        public bts_DATA_EDITOR m_telletiaData;

        /// <summary>
        /// Operator choices for the comparison column of the rise and drop tables. Order matters:
        /// the combos are filled in this order, their SelectedIndex is used as an index back into
        /// this list, and the Get methods map a cell's text back to an operator by scanning it.
        /// </summary>
        private List<EnumCndStep_Operator_old> m_vcOpt = new List<EnumCndStep_Operator_old>(0);

        // Dyn controls
        TextBox txtVoltageBuildUpCtrl = new TextBox();
        /// <summary>
        /// Overlay editors for the table cells. Each is created once, added as a child of its list
        /// view in dynamicCtrlBind, and moved over whichever cell is clicked. Only the rise and
        /// drop tables get a combo, because only they have the comparison column (index 4).
        /// </summary>
        ComboBox cBoxVoltageBuildUpCtrl = new ComboBox();

        /// <summary>
        /// The fluctuation tables have no comparison column, so one text editor per table covers
        /// every editable cell.
        /// </summary>
        TextBox txtVoltageFluctuateCtrl = new TextBox();

        TextBox txtVoltageDropCtrl = new TextBox();
        ComboBox cBoxVoltageDropCtrl = new ComboBox();

        TextBox txtCurrFluctuateCtrl = new TextBox();

        // Binded listview controls
        private int m_bindVoltBuidUpRow = -1;
        /// <summary>
        /// Row and column of the cell the build-up editor is bound to. Both start at -1, so a Leave
        /// that arrives before any cell has been clicked writes nothing. Column 0, the segment
        /// number, is never bound because MouseUp rejects it.
        /// </summary>
        private int m_bindVoltBuidUpClm = -1;

        /// <summary>
        /// Same binding pair for the voltage fluctuation table. The pairs below serve the drop and
        /// current fluctuation tables in the same way.
        /// </summary>
        private int m_bindVoltFluctuateRow = -1;
        private int m_bindVoltFluctuateClm = -1;

        private int m_bindVoltDropRow = -1;
        private int m_bindVoltDropClm = -1;

        private int m_bindCurrFluctuateRow = -1;
        private int m_bindCurrFluctuateClm = -1;

        /// <summary>
        /// Only stores the record and the read-only flag. All control filling waits for Load, so
        /// every control exists before anything from m_telletiaData is copied into it.
        /// </summary>
        public TELLETIAConfWindow(ref bts_DATA_EDITOR m_data, bool readOnly)
        {
            InitializeComponent();
            m_telletiaData = m_data;
            m_readOnly = readOnly;
        }

        /// <summary>
        /// Order matters here. The operator list is filled before dynamicCtrlBind, which reads
        /// m_vcOpt[0] for the combo default text. The controls are also filled from m_telletiaData
        /// before any editor is attached.
        /// </summary>
        private void TELLETIAConfWindow_Load(object sender, EventArgs e)
        {
            // Clearing first keeps exactly two entries even if Load runs again. Greater-or-equal
            // is added first, so it is index 0 and the combos' default.
            m_vcOpt.Clear();
            m_vcOpt.Add(EnumCndStep_Operator_old.CMP_LARGE_EQUEL_1);
            m_vcOpt.Add(EnumCndStep_Operator_old.CMP_LESS_EQUEL_1);

            // Setting Checked and Text here raises the change handlers below, which write the same
            // values back into m_telletiaData. This also happens in read-only mode, because only the
            // editors are skipped there.
            TELLETIAConfWindowCtrlsInit();

            // In read-only mode the editors are never added to the list views. Disabling the group
            // boxes also disables the lists inside them, so their MouseUp handlers cannot show an
            // editor.
            if (!m_readOnly)
            {
                dynamicCtrlBind();
            }
            else
            {
                TELLETIAConfWindowCtrlsHide();
            }

            // Captured after init so the page buttons can give this default color back to
            // whichever button is not selected.
            m_ButtonBackColor = this.btnTELLETIAConf1.BackColor;

            // Explicitly specify the displayed panel at start
            this.gBoxVoltageDrop.Visible = false;
            // Page 2 groups sit at the same locations as page 1 groups: both rate tables at
            // (119,13), and the charging-voltage and voltage-protect groups at (119,163). Only one
            // page can be visible at a time. This matches btnTELLETIAConf1_Click without recoloring the
            // buttons.
            this.gBoxVotageProtect.Visible = false;
            this.gBoxCurrFluctuate.Visible = false;

            this.gBoxVoltageBuildUp.Visible = true;
            this.gBoxChargingVoltage.Visible = true;
            this.gBoxCurrProtect.Visible = true;
            this.gBoxVoltageFluctuate.Visible = true;
            this.gBoxVoltageJitter.Visible = true;
        }

        /// <summary>
        /// Configures the overlay editors once and parents them, hidden, to their list views. Being
        /// children of the list view puts them in the same coordinate space as
        /// ListViewSubItem.Bounds, which MouseUp uses to place them. Each editor's Leave handler is
        /// where a cell edit is committed.
        /// </summary>
        private void dynamicCtrlBind()
        {
            // VoltageBuildUp
            this.txtVoltageBuildUpCtrl.Text = "";
            // Same length cap and decimal-only key filter as the dialog's own numeric boxes. The
            // border is removed so the editor blends into the cell.
            this.txtVoltageBuildUpCtrl.MaxLength = 10;
            this.txtVoltageBuildUpCtrl.KeyPress += new KeyPressEventHandler(itxtDecimalControl_KeyPress);
            this.txtVoltageBuildUpCtrl.Leave += new EventHandler(voltageBuildUp_Leave);
            this.txtVoltageBuildUpCtrl.Multiline = false;
            this.txtVoltageBuildUpCtrl.BackColor = m_clkTxtBackColor;
            this.txtVoltageBuildUpCtrl.BorderStyle = BorderStyle.None;
            this.txtVoltageBuildUpCtrl.TextAlign = HorizontalAlignment.Center;
            this.txtVoltageBuildUpCtrl.Location = new Point(0, 0);
            this.txtVoltageBuildUpCtrl.Size = new Size(10, 10);

            // Location and size above are placeholders; MouseUp sets Bounds to the clicked cell
            // before showing the editor.
            this.listVoltageBuildUp.Controls.Add(this.txtVoltageBuildUpCtrl);
            this.txtVoltageBuildUpCtrl.Visible = false;

            // Items follow m_vcOpt order, which lets voltageBuildUp_Leave turn SelectedIndex
            // straight back into an operator.
            this.cBoxVoltageBuildUpCtrl.Items.Clear();
            for(Int32 i = 0; i < m_vcOpt.Count; ++i)
            {
                this.cBoxVoltageBuildUpCtrl.Items.Add(bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]));
            }
            this.cBoxVoltageBuildUpCtrl.Text = bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[0]);
            // DropDownList blocks typing, so a committed operator cell always holds one of the
            // strings the Get methods can match.
            this.cBoxVoltageBuildUpCtrl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cBoxVoltageBuildUpCtrl.BackColor = m_clkCbxBackColor;
            this.cBoxVoltageBuildUpCtrl.Leave += new EventHandler(voltageBuildUp_Leave);
            this.cBoxVoltageBuildUpCtrl.FlatStyle = FlatStyle.Popup;
            this.cBoxVoltageBuildUpCtrl.Location = new Point(0, 0);
            this.cBoxVoltageBuildUpCtrl.Size = new Size(10, 10);

            this.listVoltageBuildUp.Controls.Add(this.cBoxVoltageBuildUpCtrl);
            this.cBoxVoltageBuildUpCtrl.Visible = false;

            // VoltageFluctuate
            this.txtVoltageFluctuateCtrl.Text = "";
            // The fluctuation editor uses the decimal filter too. Its Leave re-reads the whole
            // fluctuation table into m_telletiaData.
            this.txtVoltageFluctuateCtrl.MaxLength = 10;
            this.txtVoltageFluctuateCtrl.KeyPress += new KeyPressEventHandler(itxtDecimalControl_KeyPress);
            this.txtVoltageFluctuateCtrl.Leave += new EventHandler(voltageFluctuate_Leave);
            this.txtVoltageFluctuateCtrl.Multiline = false;
            this.txtVoltageFluctuateCtrl.BackColor = m_clkTxtBackColor;
            this.txtVoltageFluctuateCtrl.BorderStyle = BorderStyle.None;
            this.txtVoltageFluctuateCtrl.TextAlign = HorizontalAlignment.Center;
            this.txtVoltageFluctuateCtrl.Location = new Point(0, 0);
            this.txtVoltageFluctuateCtrl.Size = new Size(10, 10);

            this.listVoltageFluctuate.Controls.Add(this.txtVoltageFluctuateCtrl);
            this.txtVoltageFluctuateCtrl.Visible = false;

            // VoltageDrop
            this.txtVoltageDropCtrl.Text = "";
            // The drop editors mirror the build-up ones and are committed through
            // voltageDrop_Leave.
            this.txtVoltageDropCtrl.MaxLength = 10;
            this.txtVoltageDropCtrl.KeyPress += new KeyPressEventHandler(itxtDecimalControl_KeyPress);
            this.txtVoltageDropCtrl.Leave += new EventHandler(voltageDrop_Leave);
            this.txtVoltageDropCtrl.Multiline = false;
            this.txtVoltageDropCtrl.BackColor = m_clkTxtBackColor;
            this.txtVoltageDropCtrl.BorderStyle = BorderStyle.None;
            this.txtVoltageDropCtrl.TextAlign = HorizontalAlignment.Center;
            this.txtVoltageDropCtrl.Location = new Point(0, 0);
            this.txtVoltageDropCtrl.Size = new Size(10, 10);

            this.listVoltageDrop.Controls.Add(this.txtVoltageDropCtrl);
            this.txtVoltageDropCtrl.Visible = false;

            // Filled in the same m_vcOpt order as the build-up combo, for the same index mapping
            // on Leave.
            this.cBoxVoltageDropCtrl.Items.Clear();
            for(Int32 i = 0; i < m_vcOpt.Count; ++i)
            {
                this.cBoxVoltageDropCtrl.Items.Add(bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]));
            }
            this.cBoxVoltageDropCtrl.Text = bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[0]);
            this.cBoxVoltageDropCtrl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cBoxVoltageDropCtrl.BackColor = m_clkCbxBackColor;
            this.cBoxVoltageDropCtrl.Leave += new EventHandler(voltageDrop_Leave);
            this.cBoxVoltageDropCtrl.FlatStyle = FlatStyle.Popup;
            this.cBoxVoltageDropCtrl.Location = new Point(0, 0);
            this.cBoxVoltageDropCtrl.Size = new Size(10, 10);

            this.listVoltageDrop.Controls.Add(this.cBoxVoltageDropCtrl);
            this.cBoxVoltageDropCtrl.Visible = false;

            // CurrFluctuate
            this.txtCurrFluctuateCtrl.Text = "";
            // Current fluctuation editor, committed through currFluctuate_Leave into the current
            // bias rows.
            this.txtCurrFluctuateCtrl.MaxLength = 10;
            this.txtCurrFluctuateCtrl.KeyPress += new KeyPressEventHandler(itxtDecimalControl_KeyPress);
            this.txtCurrFluctuateCtrl.Leave += new EventHandler(currFluctuate_Leave);
            this.txtCurrFluctuateCtrl.Multiline = false;
            this.txtCurrFluctuateCtrl.BackColor = m_clkTxtBackColor;
            this.txtCurrFluctuateCtrl.BorderStyle = BorderStyle.None;
            this.txtCurrFluctuateCtrl.TextAlign = HorizontalAlignment.Center;
            this.txtCurrFluctuateCtrl.Location = new Point(0, 0);
            this.txtCurrFluctuateCtrl.Size = new Size(10, 10);

            this.listCurrFluctuate.Controls.Add(this.txtCurrFluctuateCtrl);
            this.txtCurrFluctuateCtrl.Visible = false;
        }

        // Dynamic Controls' EventHandler...
        // VoltageBuildUp
        private void voltageBuildUp_Leave(object sender, EventArgs e)
        {
            // Commits a build-up cell edit. The Tag holds the ListViewSubItem that MouseUp bound,
            // so the text goes straight into the grid. All three rows are then parsed back into
            // either the voltage-segment or the capacity-segment record, chosen by whichever radio
            // button is checked now.
            if (sender is TextBox)
            {
                TextBox ctrl = (TextBox)sender;
                // The column must be above 0, since the segment-number column is never bound. The
                // row test blocks a Leave that comes before any cell was clicked.
                if (ctrl.Tag is ListViewItem.ListViewSubItem && m_bindVoltBuidUpRow >= 0 && m_bindVoltBuidUpClm > 0)
                {
                    String v = ctrl.Text;
                    (ctrl.Tag as ListViewItem.ListViewSubItem).Text = v;

                    // The two segmentation modes keep separate rows in m_telletiaData (the CVVolt and
                    // CVCap flags and arrays). The Get method called must therefore match the mode
                    // the rows were loaded for.
                    if (this.rButtonBuildUpVoltageCut.Checked)
                    {
                        GetCVRiseSpeedVoltData();
                    }
                    else
                    {
                        GetCVRiseSpeedCapData();
                    }
                }
            }
            else if (sender is ComboBox)
            {
                ComboBox ctrl = (ComboBox)sender;
                // The combo commits only for column 4 and only when an item is selected. The
                // selected index maps back into m_vcOpt because the items were added in that
                // order, and the cell gets the exact operator string the Get methods compare
                // against.
                if (ctrl.Tag is ListViewItem.ListViewSubItem && m_bindVoltBuidUpRow >= 0 && m_bindVoltBuidUpClm == 4
                    && ctrl.SelectedIndex >= 0)
                {
                    (ctrl.Tag as ListViewItem.ListViewSubItem).Text = bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[ctrl.SelectedIndex]);

                    if (this.rButtonBuildUpVoltageCut.Checked)
                    {
                        GetCVRiseSpeedVoltData();
                    }
                    else
                    {
                        GetCVRiseSpeedCapData();
                    }
                }
            }
        }

        // VoltageFluctuate
        private void voltageFluctuate_Leave(object sender, EventArgs e)
        {
            // Commits a voltage fluctuation cell: writes the text into the bound subitem and
            // re-parses all three rows into the CCVolBias flags and arrays. There is no combo
            // branch because this table has no combo.
            if (sender is TextBox)
            {
                TextBox ctrl = (TextBox)sender;
                if (ctrl.Tag is ListViewItem.ListViewSubItem && m_bindVoltFluctuateRow >= 0 && m_bindVoltFluctuateClm > 0)
                {
                    String v = ctrl.Text;
                    (ctrl.Tag as ListViewItem.ListViewSubItem).Text = v;

                    GetCCVolBiasSettingData();
                }
            }
        }

        // VoltageDrop
        private void voltageDrop_Leave(object sender, EventArgs e)
        {
            // Same flow as voltageBuildUp_Leave for the drop table, choosing the DCVVolt or DCVCap
            // record according to rButtonDropVoltageCut.
            if (sender is TextBox)
            {
                TextBox ctrl = (TextBox)sender;
                if (ctrl.Tag is ListViewItem.ListViewSubItem && m_bindVoltDropRow >= 0 && m_bindVoltDropClm > 0)
                {
                    String v = ctrl.Text;
                    (ctrl.Tag as ListViewItem.ListViewSubItem).Text = v;

                    if(this.rButtonDropVoltageCut.Checked)
                    {
                        GetDCVDescendSpeedVoltData();
                    }
                    else
                    {
                        GetDCVDescendSpeedCapData();
                    }
                }
            }
            else if (sender is ComboBox)
            {
                ComboBox ctrl = (ComboBox)sender;
                if (ctrl.Tag is ListViewItem.ListViewSubItem && m_bindVoltDropRow >= 0 && m_bindVoltDropClm == 4
                    && ctrl.SelectedIndex >= 0)
                {
                    (ctrl.Tag as ListViewItem.ListViewSubItem).Text = bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[ctrl.SelectedIndex]);
                    if(this.rButtonDropVoltageCut.Checked)
                    {
                        GetDCVDescendSpeedVoltData();
                    }
                    else
                    {
                        GetDCVDescendSpeedCapData();
                    }
                }
            }
        }

        // CurrFluctuate
        private void currFluctuate_Leave(object sender, EventArgs e)
        {
            // Commits a current fluctuation cell and re-parses all three rows into the CurBias
            // flags and PrtCurrBias arrays.
            if (sender is TextBox)
            {
                TextBox ctrl = (TextBox)sender;
                if (ctrl.Tag is ListViewItem.ListViewSubItem && m_bindCurrFluctuateRow >= 0 && m_bindCurrFluctuateClm > 0)
                {
                    String v = ctrl.Text;
                    (ctrl.Tag as ListViewItem.ListViewSubItem).Text = v;

                    GetCurBiasSettingData();
                }
            }
        }

        // Button Option 1
        private void btnTELLETIAConf1_Click(object sender, EventArgs e)
        {
            // Shows page 1 and marks button 1. Page 1 and page 2 groups overlap on screen, so
            // every page 2 group is hidden whenever page 1 is shown.
            this.btnTELLETIAConf1.BackColor = m_clkButtonBackColor;
            this.btnTELLETIAConf2.BackColor = m_ButtonBackColor;
            this.gBoxVoltageDrop.Visible = false;
            this.gBoxVotageProtect.Visible = false;
            this.gBoxCurrFluctuate.Visible = false;
            this.gBoxVoltageBuildUp.Visible = true;
            this.gBoxChargingVoltage.Visible = true;
            this.gBoxCurrProtect.Visible = true;
            this.gBoxVoltageFluctuate.Visible = true;
            this.gBoxVoltageJitter.Visible = true;
        }

        // Button Option 2
        private void btnTELLETIACon2_Click(object sender, EventArgs e)
        {
            // Mirror of btnTELLETIAConf1_Click for page 2. gBoxCurrFluctuate (top 278) and
            // gBoxVoltageFluctuate (top 286) still overlap, so the page 1 groups are hidden.
            this.btnTELLETIAConf2.BackColor = m_clkButtonBackColor;
            this.btnTELLETIAConf1.BackColor = m_ButtonBackColor;
            this.gBoxVoltageBuildUp.Visible = false;
            this.gBoxChargingVoltage.Visible = false;
            this.gBoxCurrProtect.Visible = false;
            this.gBoxVoltageFluctuate.Visible = false;
            this.gBoxVoltageJitter.Visible = false;
            this.gBoxVoltageDrop.Visible = true;
            this.gBoxVotageProtect.Visible = true;
            this.gBoxCurrFluctuate.Visible = true;
        }

        // Apply the changes to controls' Text prop with runtime language
        private void TELLETIAConfWindowCtrlsInit()
        {
            // Copies every setting from m_telletiaData into the controls and localizes their captions.
            // For each option, Checked is set before the text box's Text, so the TextChanged
            // handler already sees the right state when it writes back. A checked option shows its
            // stored value; an unchecked one shows a blank box.
            Boolean bFlg;
            String strUnitTime = Misc.UnitStrWithTag(EnumUnitType.eUnit_Time);
            String value;

            // Optional Configuration 1
            this.btnTELLETIAConf1.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SPE_Parameter) + "1";
            this.gBoxVoltageBuildUp.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltChgRise);
            // The master flag enables the two radio buttons and the table together. Disabling them
            // only blocks editing; it does not clear the stored rows.
            bFlg = m_telletiaData.bTelletia_CVSpeedSetting;
            this.cBoxVoltageBuildUpRate.Checked = bFlg;
            this.cBoxVoltageBuildUpRate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed);
            this.rButtonBuildUpVoltageCut.Enabled = bFlg;
            // bTelletia_CVSpeedCapOrVolt true selects voltage segmentation. Setting Checked can raise
            // rButtonBuildUpCut_CheckedChanged, which already loads headers and rows. The branch
            // below repeats that, so the result does not depend on whether the event fired.
            this.rButtonBuildUpVoltageCut.Checked = (m_telletiaData.bTelletia_CVSpeedCapOrVolt ? true : false);
            this.rButtonBuildUpVoltageCut.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltSeg);
            this.rButtonBuildUpCapCut.Enabled = bFlg;
            this.rButtonBuildUpCapCut.Checked = (m_telletiaData.bTelletia_CVSpeedCapOrVolt ? false : true);
            this.rButtonBuildUpCapCut.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapSeg);
            this.listVoltageBuildUp.Enabled = bFlg;
            this.listVoltageBuildUp.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SegNo);
            this.listVoltageBuildUp.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_IntervalTime) + strUnitTime;
            this.listVoltageBuildUp.Columns[4].Text = "<=" + multLangMng.GetLangStr(EnumLangID.BuildTest_Or) + ">=";
            this.listVoltageBuildUp.Columns[5].Text = "△(V)";
            // Columns 1 and 2 change caption with the mode. The rows come from the voltage-mode or
            // capacity-mode record, and the Set methods always leave three rows of six cells,
            // which the Get methods index directly.
            if (this.rButtonBuildUpVoltageCut.Checked)
            {
                this.listVoltageBuildUp.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltageBuildUp.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);

                SetCVRiseSpeedVoltData();
            }
            else
            {
                this.listVoltageBuildUp.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltageBuildUp.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);

                SetCVRiseSpeedCapData();
            }

            // chargingVoltage
            this.gBoxChargingVoltage.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVolt);
            // Charging time: the stored value is formatted as milliseconds. Assigning Text raises
            // tBoxChargingTime_TextChanged, which parses it back into dwTelletia_CCTime.
            bFlg = m_telletiaData.bTelletia_CCTime;
            this.cBoxChargingTime.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ChgTime);
            this.cBoxChargingTime.Checked = bFlg;
            this.tBoxChargingTime.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxChargingTime.Text = Misc.ChangeToString(m_telletiaData.dwTelletia_CCTime, EnumUnitType.eUnit_Time_MillS);
            }
            else
            {
                this.tBoxChargingTime.Text = "";
            }

            // The upper and lower voltage limits follow the same pattern: set the checkbox, enable
            // the box, then show the value or leave the box blank.
            bFlg = m_telletiaData.bTelletia_PrtVolUpper;
            this.cBoxVoltageUpLimit.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DlgVoltUpper);
            this.cBoxVoltageUpLimit.Checked = bFlg;
            this.tBoxVoltageUpLimit.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxVoltageUpLimit.Text = Misc.ChangeToString(m_telletiaData.dTelletia_PrtVolUpper, EnumUnitType.eUnit_Volt);
            }
            else
            {
                this.tBoxVoltageUpLimit.Text = "";
            }

            bFlg = m_telletiaData.bTelletia_PrtVolLower;
            this.cBoxVoltageLowLimit.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DlgVoltLower);
            this.cBoxVoltageLowLimit.Checked = bFlg;
            this.tBoxVoltageLowLimit.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxVoltageLowLimit.Text = Misc.ChangeToString(m_telletiaData.dTelletia_PrtVolLower, EnumUnitType.eUnit_Volt);
            }
            else
            {
                this.tBoxVoltageLowLimit.Text = "";
            }

            // currProtect
            bFlg = m_telletiaData.bTelletia_CCPrtCurProtect;
            // One checkbox governs both the absolute and the percentage box, and both share
            // bTelletia_CCPrtCurProtect.
            this.cBoxCurrProtect.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrPro);
            this.cBoxCurrProtect.Checked = bFlg;
            this.txtCurrAbsoluteValue.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_AbsSet);
            this.tBoxAbsoluteValue.Enabled = bFlg;
            this.txtCurrPercentageValue.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PerSet);
            this.tBoxPercentageValue.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxAbsoluteValue.Text = Misc.ChangeToString(m_telletiaData.dTelletia_CCPrtCurAbs, EnumUnitType.eUnit_Curr);
                // The percentage is shown from its default ToString text passed through
                // Misc.TrimFloatStr, with no unit conversion as used for the other values.
                value = m_telletiaData.dTelletia_CCPrtCurPerCentage.ToString();
                this.tBoxPercentageValue.Text = Misc.TrimFloatStr(ref value);
            }
            else
            {
                this.tBoxAbsoluteValue.Text = "";
                this.tBoxPercentageValue.Text = "";
            }

            // voltFluctuate
            this.gBoxVoltageFluctuate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFluc);
            // The fluctuation table has fixed columns: capacity bounds and an absolute value.
            // Unlike the rate tables, its headers do not depend on a mode.
            bFlg = m_telletiaData.bTelletia_CCVolBiasSetting;
            this.cBoxVoltageFluctuate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi);
            this.cBoxVoltageFluctuate.Checked = bFlg;
            this.listVoltageFluctuate.Enabled = bFlg;
            this.listVoltageFluctuate.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SegNo);
            this.listVoltageFluctuate.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
            this.listVoltageFluctuate.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
            this.listVoltageFluctuate.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Abs) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);

            // Rebuilds the three fluctuation rows from the CCVolBias flags and arrays.
            SetCCVolBiasSettingData();

            // Outlier counts are shown as plain integers with no unit conversion.
            bFlg = m_telletiaData.bTelletia_VolDescendErrorCount;
            this.cBoxVoltageFluctuateLowCount.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltOutNum);
            this.cBoxVoltageFluctuateLowCount.Checked = bFlg;
            this.tBoxVoltageFluctuateLowCount.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxVoltageFluctuateLowCount.Text = m_telletiaData.dwTelletia_VolDescendErrorCount.ToString();
            }
            else
            {
                this.tBoxVoltageFluctuateLowCount.Text = "";
            }

            bFlg = m_telletiaData.bTelletia_VolRiseErrorCount;
            this.cBoxVoltageFluctuateUpCount.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltRiseNum);
            this.cBoxVoltageFluctuateUpCount.Checked = bFlg;
            this.tBoxVoltageFluctuateUpCount.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxVoltageFluctuateUpCount.Text = m_telletiaData.dwTelletia_VolRiseErrorCount.ToString();
            }
            else
            {
                this.tBoxVoltageFluctuateUpCount.Text = "";
            }

            // VoltageJitter
            this.gBoxVoltageJitter.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltBeat);
            // Voltage jump threshold, same pattern. The note label below is localized separately.
            bFlg = m_telletiaData.bTelletia_VolJumpValue;
            this.cBoxVoltageJitterLowLimit.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltBeatDiff);
            this.cBoxVoltageJitterLowLimit.Checked = bFlg;
            this.tBoxVoltageJitterLowLimit.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxVoltageJitterLowLimit.Text = Misc.ChangeToString(m_telletiaData.dTelletia_VolJumpValue, EnumUnitType.eUnit_Volt);
            }
            else
            {
                this.tBoxVoltageJitterLowLimit.Text = "";
            }

            this.VoltageJitterNoteMsg.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Invld);

            // Optional Configuration 2
            this.btnTELLETIAConf2.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SPE_Parameter) + "2";
            this.gBoxVoltageDrop.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltDesc);
            // Page 2 drop table. It is set up the same way as the build-up table but driven by
            // bTelletia_DCVDescendSetting and bTelletia_DCVDescendCapOrVolt.
            bFlg = m_telletiaData.bTelletia_DCVDescendSetting;
            this.cBoxVoltageDropRate.Checked = bFlg;
            this.cBoxVoltageDropRate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed);
            this.rButtonDropVoltageCut.Enabled = bFlg;
            this.rButtonDropVoltageCut.Checked = (m_telletiaData.bTelletia_DCVDescendCapOrVolt ? true : false);
            this.rButtonDropVoltageCut.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltSeg);
            this.rButtonDropCapCut.Enabled = bFlg;
            this.rButtonDropCapCut.Checked = (m_telletiaData.bTelletia_DCVDescendCapOrVolt ? false : true);
            this.rButtonDropCapCut.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapSeg);
            this.listVoltageDrop.Enabled = bFlg;
            this.listVoltageDrop.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SegNo);
            this.listVoltageDrop.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_IntervalTime) + strUnitTime;
            this.listVoltageDrop.Columns[4].Text = "<=" + multLangMng.GetLangStr(EnumLangID.BuildTest_Or) + ">=";
            this.listVoltageDrop.Columns[5].Text = "△(V)";

            // Same mode-dependent captions and explicit reload as the build-up table, so the
            // result does not depend on the radio event having fired.
            if(this.rButtonDropVoltageCut.Checked)
            {
                this.listVoltageDrop.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltageDrop.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);

                SetDCVDescendSpeedVoltData();
            }
            else
            {
                this.listVoltageDrop.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltageDrop.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);

                SetDCVDescendSpeedCapData();
            }

            // Voltage deviation protection: one flag, bTelletia_PrtVolProtect, governs both the
            // absolute and the percentage box.
            bFlg = m_telletiaData.bTelletia_PrtVolProtect;
            this.cBoxVoltageProtect.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltPro);
            this.cBoxVoltageProtect.Checked = bFlg;
            this.txtVoltageAbsoluteValue.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_AbsSet);
            this.tBoxVoltageAbsoluteValue.Enabled = bFlg;
            this.txtVoltagePercentageValue.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PerSet);
            this.tBoxVoltagePercentageValue.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxVoltageAbsoluteValue.Text = Misc.ChangeToString(m_telletiaData.dTelletia_PrtVolAbs, EnumUnitType.eUnit_Volt);
                // A zero voltage percentage is shown as a blank box rather than 0, while the
                // absolute value is always shown when the option is checked.
                if(0 != m_telletiaData.dTelletia_PrtVolPerCentage)
                {
                    value = m_telletiaData.dTelletia_PrtVolPerCentage.ToString();
                    this.tBoxVoltagePercentageValue.Text = Misc.TrimFloatStr(ref value);
                }
                else
                {
                    this.tBoxVoltagePercentageValue.Text = "";
                }
            }
            else
            {
                this.tBoxVoltageAbsoluteValue.Text = "";
                this.tBoxVoltagePercentageValue.Text = "";
            }

            // currFluctuate
            this.gBoxCurrFluctuate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFluc);
            // Current fluctuation table, filled from the CurBias flags and PrtCurrBias arrays by
            // SetCurBiasSettingData.
            bFlg = m_telletiaData.bTelletia_CurBiasSetting;
            this.cBoxCurrFluctuate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi);
            this.cBoxCurrFluctuate.Checked = bFlg;
            this.listCurrFluctuate.Enabled = bFlg;
            this.listCurrFluctuate.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SegNo);
            this.listCurrFluctuate.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
            this.listCurrFluctuate.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
            this.listCurrFluctuate.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Abs) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);

            SetCurBiasSettingData();

            // Only a rise-count option exists for current; this page has no descend counterpart.
            bFlg = m_telletiaData.bTelletia_CurRiseErrorCount;
            this.cBoxCurrFluctuateUpCount.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRiseNum);
            this.cBoxCurrFluctuateUpCount.Checked = bFlg;
            this.tBoxCurrFluctuateUpCount.Enabled = bFlg;
            if(bFlg)
            {
                this.tBoxCurrFluctuateUpCount.Text = m_telletiaData.dwTelletia_CurRiseErrorCount.ToString();
            }
            else
            {
                this.tBoxCurrFluctuateUpCount.Text = "";
            }
        }

        /// <summary>
        /// Disables all eight group boxes on both pages, so nothing can be edited in read-only mode
        /// whichever page is showing.
        /// </summary>
        private void TELLETIAConfWindowCtrlsHide()
        {
            // The guard makes this a no-op when called for an editable dialog.
            if (!m_readOnly) return;

            this.gBoxVoltageBuildUp.Enabled = false;
            this.gBoxChargingVoltage.Enabled = false;
            this.gBoxCurrProtect.Enabled = false;
            this.gBoxVoltageFluctuate.Enabled = false;
            this.gBoxVoltageJitter.Enabled = false;
            this.gBoxVoltageDrop.Enabled = false;
            this.gBoxVotageProtect.Enabled = false;
            this.gBoxCurrFluctuate.Enabled = false;
        }

        // 1.Optional configuration 1-----------------------------------------------------------
        // 1.1. Charging Process, Voltage Rise
        // 1.1.1. Charging Voltage, Voltage, Rise
        private void cBoxVoltageBuildUpRate_CheckedChanged(object sender, EventArgs e)
        {
            // define save global var
            Boolean bFlg = this.cBoxVoltageBuildUpRate.Checked;

            // UI feedback
            this.rButtonBuildUpVoltageCut.Enabled = bFlg;
            // Disabling the radios and table only blocks editing; the rows already stored in
            // m_telletiaData are left as they are.
            this.rButtonBuildUpCapCut.Enabled = bFlg;
            this.listVoltageBuildUp.Enabled = bFlg;

            // save data
            m_telletiaData.bTelletia_CVSpeedSetting = bFlg;
        }

        /// <summary>
        /// Starts an in-place edit. It clears and hides any editor still showing, takes the row
        /// from FocusedItem and the column from the mouse X, and records both. It then places the
        /// text editor, or the operator combo for column 4, over that cell and focuses it.
        /// </summary>
        private void listVoltageBuildUp_MouseUp(object sender, MouseEventArgs e)
        {
            // Only one editor per table is visible at a time; the previous one is reset before a
            // new cell is bound.
            if (this.txtVoltageBuildUpCtrl.Visible)
            {
                this.txtVoltageBuildUpCtrl.Text = "";
                this.txtVoltageBuildUpCtrl.Visible = false;
            }
            else if(this.cBoxVoltageBuildUpCtrl.Visible)
            {
                this.cBoxVoltageBuildUpCtrl.Visible = false;
                this.cBoxVoltageBuildUpCtrl.Text = "";
            }

            // Check Item focued
            ListViewItem item = this.listVoltageBuildUp.FocusedItem;
            // Without a focused item there is no row to edit.
            if (item == null) return;
            Int32 rowFocued = this.listVoltageBuildUp.Items.IndexOf(item);
            Int32 clmFocued = -1;
            Int32 width = 0;
            // Columns are hit-tested by summing widths from left to right until the sum passes
            // e.X. With the widths 40, 90, 90, 85, 70, 70 from InitializeComponent, a click at
            // X=100 gives 40, then 130 > 100, so column 1. X=20 gives column 0. Past the total of
            // 445, no column matches and the value stays -1.
            for(Int32 i = 0; i < this.listVoltageBuildUp.Columns.Count; ++i)
            {
                width += this.listVoltageBuildUp.Columns[i].Width;
                if (width > e.X)
                {
                    clmFocued = i;
                    break;
                }
            }
            // Column 0 (segment number) and a click beyond the last column both stop here, so
            // neither is ever editable.
            if (rowFocued < 0 || clmFocued <= 0) return;

            // Save the binded row and clm number
            this.m_bindVoltBuidUpRow = rowFocued;
            this.m_bindVoltBuidUpClm = clmFocued;

            // Dynamic ctrl creat and focus
            ListViewItem.ListViewSubItem subItem = this.listVoltageBuildUp.Items[rowFocued].SubItems[clmFocued];
            Rectangle rect = subItem.Bounds;
            // Column 4 is the comparison column and gets the combo; every other editable column
            // gets the text editor. Both are shifted one pixel right and made one pixel narrower
            // than the cell.
            if (4 != m_bindVoltBuidUpClm)
            {
                // The editor starts with the cell's current text. The Tag keeps the subitem so the
                // Leave handler knows where to write.
                this.txtVoltageBuildUpCtrl.Bounds = new Rectangle(rect.Left + 1, rect.Top, rect.Width - 1, rect.Height);
                this.txtVoltageBuildUpCtrl.Text = subItem.Text;
                this.txtVoltageBuildUpCtrl.Tag = subItem;
                this.txtVoltageBuildUpCtrl.Visible = true;
                this.txtVoltageBuildUpCtrl.Focus();
            }
            else
            {
                // The combo sits one pixel higher than the text editor. Its Leave commits only
                // when an item is selected.
                this.cBoxVoltageBuildUpCtrl.Bounds = new Rectangle(rect.Left + 1, rect.Top - 1, rect.Width - 1, rect.Height);
                this.cBoxVoltageBuildUpCtrl.Text = subItem.Text;
                this.cBoxVoltageBuildUpCtrl.Visible = true;
                this.cBoxVoltageBuildUpCtrl.Tag = subItem;
                this.cBoxVoltageBuildUpCtrl.Select();
                this.cBoxVoltageBuildUpCtrl.Focus();
            }
        }

        // 1.1.2: controls affect Charging Voltage
        private void cBoxChargingTime_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling changes only the flag and the box's enabled state; the stored time is left
            // as it was.
            Boolean bFlg = this.cBoxChargingTime.Checked;
            this.tBoxChargingTime.Enabled = bFlg;
            m_telletiaData.bTelletia_CCTime = bFlg;
        }

        /// <summary>
        /// Keeps dwTelletia_CCTime in step with the text on every change. The key filter lets any number
        /// of '.' through, so the text is first cut before a second dot: "1.2.3" has dots at
        /// indexes 1 and 3, and Substring(0, 3) gives "1.2". Setting Text raises this handler again
        /// with the trimmed text, which stores it; the outer call then stores the same value.
        /// </summary>
        private void tBoxChargingTime_TextChanged(object sender, EventArgs e)
        {
            String value = this.tBoxChargingTime.Text;
            if(System.Text.RegularExpressions.Regex.Matches(value, "\\.").Count > 1)
            {
                Int32 idx = value.IndexOf('.', value.IndexOf('.') + 1);
                value = value.Substring(0, idx);
                this.tBoxChargingTime.Text = value;
            }

            // When unchecked, the flag is cleared and the value zeroed. The box is disabled then,
            // so this branch runs only when Text is set from code.
            if (this.cBoxChargingTime.Checked)
            {
                m_telletiaData.dwTelletia_CCTime = (long)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS);
                m_telletiaData.bTelletia_CCTime = true;
            }
            else
            {
                m_telletiaData.bTelletia_CCTime = false;
                m_telletiaData.dwTelletia_CCTime = 0;
            }
        }

        /// <summary>
        /// Same toggle pattern as the charging time; the stored upper limit is not touched.
        /// </summary>
        private void cBoxVoltageUpLimit_CheckedChanged(object sender, EventArgs e)
        {
            Boolean bFlg = this.cBoxVoltageUpLimit.Checked;
            this.tBoxVoltageUpLimit.Enabled = bFlg;
            m_telletiaData.bTelletia_PrtVolUpper = bFlg;
        }

        /// <summary>
        /// Same dot trimming and checked/unchecked write-back as tBoxChargingTime_TextChanged, into
        /// dTelletia_PrtVolUpper.
        /// </summary>
        private void tBoxVoltageUpLimit_TextChanged(object sender, EventArgs e)
        {
            String value = this.tBoxVoltageUpLimit.Text;
            if (System.Text.RegularExpressions.Regex.Matches(value, "\\.").Count > 1)
            {
                Int32 idx = value.IndexOf('.', value.IndexOf('.') + 1);
                value = value.Substring(0, idx);
                this.tBoxVoltageUpLimit.Text = value;
            }

            if (this.cBoxVoltageUpLimit.Checked)
            {
                m_telletiaData.dTelletia_PrtVolUpper = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                m_telletiaData.bTelletia_PrtVolUpper = true;
            }
            else
            {
                m_telletiaData.bTelletia_PrtVolUpper = false;
                m_telletiaData.dTelletia_PrtVolUpper = 0;
            }
        }

        /// <summary>
        /// Same toggle pattern for the lower limit.
        /// </summary>
        private void cBoxVoltageLowLimit_CheckedChanged(object sender, EventArgs e)
        {
            Boolean bFlg = this.cBoxVoltageLowLimit.Checked;
            this.tBoxVoltageLowLimit.Enabled = bFlg;
            m_telletiaData.bTelletia_PrtVolLower = bFlg;
        }

        /// <summary>
        /// Same dot trimming and write-back, into dTelletia_PrtVolLower.
        /// </summary>
        private void tBoxVoltageLowLimit_TextChanged(object sender, EventArgs e)
        {
            String value = this.tBoxVoltageLowLimit.Text;
            if (System.Text.RegularExpressions.Regex.Matches(value, "\\.").Count > 1)
            {
                Int32 idx = value.IndexOf('.', value.IndexOf('.') + 1);
                value = value.Substring(0, idx);
                this.tBoxVoltageLowLimit.Text = value;
            }

            if (this.cBoxVoltageLowLimit.Checked)
            {
                m_telletiaData.dTelletia_PrtVolLower = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                m_telletiaData.bTelletia_PrtVolLower = true;
            }
            else
            {
                m_telletiaData.bTelletia_PrtVolLower = false;
                m_telletiaData.dTelletia_PrtVolLower = 0;
            }
        }

        // 1.2: controls affect Charging Current
        private void cBoxCurrProtect_CheckedChanged(object sender, EventArgs e)
        {
            // Both current boxes share one flag, so unchecking disables both together.
            Boolean bFlg = this.cBoxCurrProtect.Checked;
            this.tBoxAbsoluteValue.Enabled = bFlg;
            this.tBoxPercentageValue.Enabled = bFlg;
            m_telletiaData.bTelletia_CCPrtCurProtect = bFlg;
        }

        /// <summary>
        /// Both the absolute and the percentage handler set bTelletia_CCPrtCurProtect, so an edit in
        /// either keeps the flag on while the box is checked.
        /// </summary>
        private void tBoxAbsoluteValue_TextChanged(object sender, EventArgs e)
        {
            String value = this.tBoxAbsoluteValue.Text;
            if (System.Text.RegularExpressions.Regex.Matches(value, "\\.").Count > 1)
            {
                Int32 idx = value.IndexOf('.', value.IndexOf('.') + 1);
                value = value.Substring(0, idx);
                this.tBoxAbsoluteValue.Text = value;
            }

            if (this.cBoxCurrProtect.Checked)
            {
                m_telletiaData.dTelletia_CCPrtCurAbs = Misc.ChangeToValue(value, EnumUnitType.eUnit_Curr);
                m_telletiaData.bTelletia_CCPrtCurProtect = true;
            }
            else
            {
                m_telletiaData.bTelletia_CCPrtCurProtect = false;
                m_telletiaData.dTelletia_CCPrtCurAbs = 0;
            }
        }

        /// <summary>
        /// When unchecked, this zeroes only the percentage; the absolute value is zeroed by its own
        /// handler.
        /// </summary>
        private void tBoxPercentageValue_TextChanged(object sender, EventArgs e)
        {
            String value = this.tBoxPercentageValue.Text;
            if (System.Text.RegularExpressions.Regex.Matches(value, "\\.").Count > 1)
            {
                Int32 idx = value.IndexOf('.', value.IndexOf('.') + 1);
                value = value.Substring(0, idx);
                this.tBoxPercentageValue.Text = value;
            }

            if (this.cBoxCurrProtect.Checked)
            {
                m_telletiaData.dTelletia_CCPrtCurPerCentage = Misc.ChangeToValue(value, EnumUnitType.eUnit_None);
                m_telletiaData.bTelletia_CCPrtCurProtect = true;
            }
            else
            {
                m_telletiaData.bTelletia_CCPrtCurProtect = false;
                m_telletiaData.dTelletia_CCPrtCurPerCentage = 0;
            }
        }

        // 1.3: controls affect Voltage Fluctuate
        private void cBoxVoltageFluctuate_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the list only blocks editing; the CCVolBias rows stay as stored.
            Boolean bFlg = this.cBoxVoltageFluctuate.Checked;
            this.listVoltageFluctuate.Enabled = bFlg;
            m_telletiaData.bTelletia_CCVolBiasSetting = bFlg;
        }

        /// <summary>
        /// Same hit test and binding as listVoltageBuildUp_MouseUp, but every editable column (1 to
        /// 3) uses the single text editor. With widths 40, 120, 120, 110, a click at X=170 gives
        /// 40, then 160, then 280 &gt; 170, so column 2.
        /// </summary>
        private void listVoltageFluctuate_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.txtVoltageFluctuateCtrl.Visible)
            {
                this.txtVoltageFluctuateCtrl.Text = "";
                this.txtVoltageFluctuateCtrl.Visible = false;
            }

            // Check Item focued
            ListViewItem item = this.listVoltageFluctuate.FocusedItem;
            if (item == null) return;
            Int32 rowFocued = this.listVoltageFluctuate.Items.IndexOf(item);
            Int32 clmFocued = -1;
            Int32 width = 0;
            for (Int32 i = 0; i < this.listVoltageFluctuate.Columns.Count; ++i)
            {
                width += this.listVoltageFluctuate.Columns[i].Width;
                if (width > e.X)
                {
                    clmFocued = i;
                    break;
                }
            }
            if (rowFocued < 0 || clmFocued <= 0) return;

            // Save the binded row and clm number
            this.m_bindVoltFluctuateRow = rowFocued;
            this.m_bindVoltFluctuateClm = clmFocued;

            // Dynamic ctrl creat and focus
            ListViewItem.ListViewSubItem subItem = this.listVoltageFluctuate.Items[rowFocued].SubItems[clmFocued];
            Rectangle rect = subItem.Bounds;

            this.txtVoltageFluctuateCtrl.Bounds = new Rectangle(rect.Left + 1, rect.Top, rect.Width - 1, rect.Height);
            this.txtVoltageFluctuateCtrl.Text = subItem.Text;
            this.txtVoltageFluctuateCtrl.Tag = subItem;
            this.txtVoltageFluctuateCtrl.Visible = true;
            this.txtVoltageFluctuateCtrl.Focus();
        }

        /// <summary>
        /// Toggles the descend outlier count and its box.
        /// </summary>
        private void cBoxVoltageFluctuateLowCount_CheckedChanged(object sender, EventArgs e)
        {
            Boolean bFlg = this.cBoxVoltageFluctuateLowCount.Checked;
            this.tBoxVoltageFluctuateLowCount.Enabled = bFlg;
            m_telletiaData.bTelletia_VolDescendErrorCount = bFlg;
        }

        /// <summary>
        /// No dot trimming here, because this box uses the integer key filter. Unchecked zeroes the
        /// stored count.
        /// </summary>
        private void tBoxVoltageFluctuateLowCount_TextChanged(object sender, EventArgs e)
        {
            if (this.cBoxVoltageFluctuateLowCount.Checked)
            {
                String value = this.tBoxVoltageFluctuateLowCount.Text;
                m_telletiaData.dwTelletia_VolDescendErrorCount = ParseCount(value);
                m_telletiaData.bTelletia_VolDescendErrorCount = true;
            }
            else
            {
                m_telletiaData.bTelletia_VolDescendErrorCount = false;
                m_telletiaData.dwTelletia_VolDescendErrorCount = 0;
            }
        }

        /// <summary>
        /// Toggles the rise outlier count and its box.
        /// </summary>
        private void cBoxVoltageFluctuateUpCount_CheckedChanged(object sender, EventArgs e)
        {
            Boolean bFlg = this.cBoxVoltageFluctuateUpCount.Checked;
            this.tBoxVoltageFluctuateUpCount.Enabled = bFlg;
            m_telletiaData.bTelletia_VolRiseErrorCount = bFlg;
        }

        /// <summary>
        /// Integer-only box like the descend count, with the same write-back pattern.
        /// </summary>
        private void tBoxVoltageFluctuateUpCount_TextChanged(object sender, EventArgs e)
        {
            if (this.cBoxVoltageFluctuateUpCount.Checked)
            {
                String value = this.tBoxVoltageFluctuateUpCount.Text;
                m_telletiaData.dwTelletia_VolRiseErrorCount = ParseCount(value);
                m_telletiaData.bTelletia_VolRiseErrorCount = true;
            }
            else
            {
                m_telletiaData.bTelletia_VolRiseErrorCount = false;
                m_telletiaData.dwTelletia_VolRiseErrorCount = 0;
            }
        }

        // 1.4: controls affect Voltage Jitter
        private void cBoxVoltageJitterLowLimit_CheckedChanged(object sender, EventArgs e)
        {
            // Toggles the voltage jump option and its box.
            Boolean bFlg = this.cBoxVoltageJitterLowLimit.Checked;
            this.tBoxVoltageJitterLowLimit.Enabled = bFlg;
            m_telletiaData.bTelletia_VolJumpValue = bFlg;
        }

        /// <summary>
        /// Same dot trimming and checked/unchecked write-back pattern, into dTelletia_VolJumpValue.
        /// </summary>
        private void tBoxVoltageJitterLowLimit_TextChanged(object sender, EventArgs e)
        {
            String value = this.tBoxVoltageJitterLowLimit.Text;
            if (System.Text.RegularExpressions.Regex.Matches(value, "\\.").Count > 1)
            {
                Int32 idx = value.IndexOf('.', value.IndexOf('.') + 1);
                value = value.Substring(0, idx);
                this.tBoxVoltageJitterLowLimit.Text = value;
            }

            if (this.cBoxVoltageJitterLowLimit.Checked)
            {
                m_telletiaData.dTelletia_VolJumpValue = (ulong)Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                m_telletiaData.bTelletia_VolJumpValue = true;
            }
            else
            {
                m_telletiaData.bTelletia_VolJumpValue = false;
                m_telletiaData.dTelletia_VolJumpValue = 0;
            }
        }

        // 2.Optional configuration 2-----------------------------------------------------------
        // 2.1. Discharging Process, Voltage Drop
        // 2.1.1. Discharging Voltage, Voltage, Drop
        private void cBoxVoltageDropRate_CheckedChanged(object sender, EventArgs e)
        {
            // define save var
            Boolean bFlg = this.cBoxVoltageDropRate.Checked;

            // UI feedback
            this.rButtonDropVoltageCut.Enabled = bFlg;
            // Same as the build-up master checkbox, for the drop table and bTelletia_DCVDescendSetting.
            this.rButtonDropCapCut.Enabled = bFlg;
            this.listVoltageDrop.Enabled = bFlg;

            // save data
            m_telletiaData.bTelletia_DCVDescendSetting = bFlg;
        }

        /// <summary>
        /// Mirrors listVoltageBuildUp_MouseUp for the drop table. It has the same six columns and
        /// widths, so the same hit-test example applies.
        /// </summary>
        private void listVoltageDrop_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.txtVoltageDropCtrl.Visible)
            {
                this.txtVoltageDropCtrl.Text = "";
                this.txtVoltageDropCtrl.Visible = false;
            }
            else if (this.cBoxVoltageDropCtrl.Visible)
            {
                this.cBoxVoltageDropCtrl.Visible = false;
                this.cBoxVoltageDropCtrl.Text = "";
            }

            // Check Item focued
            ListViewItem item = this.listVoltageDrop.FocusedItem;
            if (item == null) return;
            Int32 rowFocued = this.listVoltageDrop.Items.IndexOf(item);
            Int32 clmFocued = -1;
            Int32 width = 0;
            for (Int32 i = 0; i < this.listVoltageDrop.Columns.Count; ++i)
            {
                width += this.listVoltageDrop.Columns[i].Width;
                if (width > e.X)
                {
                    clmFocued = i;
                    break;
                }
            }
            if (rowFocued < 0 || clmFocued <= 0) return;

            // Save the binded row and clm number
            this.m_bindVoltDropRow = rowFocued;
            this.m_bindVoltDropClm = clmFocued;

            // Dynamic ctrl creat and focus
            ListViewItem.ListViewSubItem subItem = this.listVoltageDrop.Items[rowFocued].SubItems[clmFocued];
            Rectangle rect = subItem.Bounds;
            // Column 4 again gets the operator combo; the other editable columns get the text
            // editor.
            if (4 != m_bindVoltDropClm)
            {
                this.txtVoltageDropCtrl.Bounds = new Rectangle(rect.Left + 1, rect.Top, rect.Width - 1, rect.Height);
                this.txtVoltageDropCtrl.Text = subItem.Text;
                this.txtVoltageDropCtrl.Tag = subItem;
                this.txtVoltageDropCtrl.Visible = true;
                this.txtVoltageDropCtrl.Focus();
            }
            else
            {
                this.cBoxVoltageDropCtrl.Bounds = new Rectangle(rect.Left + 1, rect.Top - 1, rect.Width - 1, rect.Height);
                this.cBoxVoltageDropCtrl.Text = subItem.Text;
                this.cBoxVoltageDropCtrl.Visible = true;
                this.cBoxVoltageDropCtrl.Tag = subItem;
                this.cBoxVoltageDropCtrl.Select();
                this.cBoxVoltageDropCtrl.Focus();
            }
        }
        // 2.1.2: controls affect Voltage

        private void cBoxVoltageProtect_CheckedChanged(object sender, EventArgs e)
        {
            // Voltage deviation toggle; both voltage boxes share bTelletia_PrtVolProtect.
            Boolean bFlg = this.cBoxVoltageProtect.Checked;
            this.tBoxVoltageAbsoluteValue.Enabled = bFlg;
            this.tBoxVoltagePercentageValue.Enabled = bFlg;
            m_telletiaData.bTelletia_PrtVolProtect = bFlg;
        }

        /// <summary>
        /// Same trimming and write-back pattern, into dTelletia_PrtVolAbs.
        /// </summary>
        private void tBoxVoltageAbsoluteValue_TextChanged(object sender, EventArgs e)
        {
            String value = this.tBoxVoltageAbsoluteValue.Text;
            if (System.Text.RegularExpressions.Regex.Matches(value, "\\.").Count > 1)
            {
                Int32 idx = value.IndexOf('.', value.IndexOf('.') + 1);
                value = value.Substring(0, idx);
                this.tBoxVoltageAbsoluteValue.Text = value;
            }

            if (this.cBoxVoltageProtect.Checked)
            {
                m_telletiaData.dTelletia_PrtVolAbs = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);
                m_telletiaData.bTelletia_PrtVolProtect = true;
            }
            else
            {
                m_telletiaData.bTelletia_PrtVolProtect = false;
                m_telletiaData.dTelletia_PrtVolAbs = 0;
            }
        }

        /// <summary>
        /// Writes into dTelletia_PrtVolPerCentage. When unchecked, only this value is zeroed.
        /// </summary>
        private void tBoxVoltagePercentageValue_TextChanged(object sender, EventArgs e)
        {
            String value = this.tBoxVoltagePercentageValue.Text;
            if (System.Text.RegularExpressions.Regex.Matches(value, "\\.").Count > 1)
            {
                Int32 idx = value.IndexOf('.', value.IndexOf('.') + 1);
                value = value.Substring(0, idx);
                this.tBoxVoltagePercentageValue.Text = value;
            }

            if (this.cBoxVoltageProtect.Checked)
            {
                m_telletiaData.dTelletia_PrtVolPerCentage = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_None);
                m_telletiaData.bTelletia_PrtVolProtect = true;
            }
            else
            {
                m_telletiaData.bTelletia_PrtVolProtect = false;
                m_telletiaData.dTelletia_PrtVolPerCentage = 0;
            }
        }

        // 2.1.3: constrols affect Current Fluctuate
        private void cBoxCurrFluctuate_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the list only blocks editing; the CurBias rows stay as stored.
            Boolean bFlg = this.cBoxCurrFluctuate.Checked;
            this.listCurrFluctuate.Enabled = bFlg;
            m_telletiaData.bTelletia_CurBiasSetting = bFlg;
        }

        /// <summary>
        /// Same as listVoltageFluctuate_MouseUp for the current table. Its column widths match, so
        /// column 2 again spans X 160 to 280.
        /// </summary>
        private void listCurrFluctuate_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.txtCurrFluctuateCtrl.Visible)
            {
                this.txtCurrFluctuateCtrl.Text = "";
                this.txtCurrFluctuateCtrl.Visible = false;
            }

            // Check Item focued
            ListViewItem item = this.listCurrFluctuate.FocusedItem;
            if (item == null) return;
            Int32 rowFocued = this.listCurrFluctuate.Items.IndexOf(item);
            Int32 clmFocued = -1;
            Int32 width = 0;
            for (Int32 i = 0; i < this.listCurrFluctuate.Columns.Count; ++i)
            {
                width += this.listCurrFluctuate.Columns[i].Width;
                if (width > e.X)
                {
                    clmFocued = i;
                    break;
                }
            }
            if (rowFocued < 0 || clmFocued <= 0) return;

            // Save the binded row and clm number
            this.m_bindCurrFluctuateRow = rowFocued;
            this.m_bindCurrFluctuateClm = clmFocued;

            // Dynamic ctrl creat and focus
            ListViewItem.ListViewSubItem subItem = this.listCurrFluctuate.Items[rowFocued].SubItems[clmFocued];
            Rectangle rect = subItem.Bounds;

            this.txtCurrFluctuateCtrl.Bounds = new Rectangle(rect.Left + 1, rect.Top, rect.Width - 1, rect.Height);
            this.txtCurrFluctuateCtrl.Text = subItem.Text;
            this.txtCurrFluctuateCtrl.Tag = subItem;
            this.txtCurrFluctuateCtrl.Visible = true;
            this.txtCurrFluctuateCtrl.Focus();
        }

        /// <summary>
        /// Toggles the current rise count and its box.
        /// </summary>
        private void cBoxCurrFluctuateUpCount_CheckedChanged(object sender, EventArgs e)
        {
            Boolean bFlg = this.cBoxCurrFluctuateUpCount.Checked;
            this.tBoxCurrFluctuateUpCount.Enabled = bFlg;
            m_telletiaData.bTelletia_CurRiseErrorCount = bFlg;
        }

        /// <summary>
        /// Integer-only box, with the same checked/unchecked write-back as the voltage counts.
        /// </summary>
        private void tBoxCurrFluctuateUpCount_TextChanged(object sender, EventArgs e)
        {
            if (this.cBoxCurrFluctuateUpCount.Checked)
            {
                String value = this.tBoxCurrFluctuateUpCount.Text;
                m_telletiaData.dwTelletia_CurRiseErrorCount = (Int64)ParseCount(value);
                m_telletiaData.bTelletia_CurRiseErrorCount = true;
            }
            else
            {
                m_telletiaData.bTelletia_CurRiseErrorCount = false;
                m_telletiaData.dwTelletia_CurRiseErrorCount = 0;
            }
        }

        // Plain integer count text; blank or unparsable text gives 0.
        private static ulong ParseCount(String value)
        {
            ulong count;
            return ulong.TryParse(value, out count) ? count : 0;
        }

        // Input String Control
        // 1. integer only
        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits and the control character with code 8; any other key is
            // swallowed by setting Handled. Only keystrokes are filtered, so text set from code is
            // not checked here.
            if ((Int32)e.KeyChar != 8 && "1234567890".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        // 2. digits and '.' only
        private void itxtDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same as the integer filter plus '.', allowing any number of dots. The TextChanged
            // handlers cut the text back to one dot.
            if ((Int32)e.KeyChar != 8 && "1234567890.".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raised by both radio buttons, so one switch can run it twice. Each run reads
        /// rButtonBuildUpVoltageCut and reloads from whichever mode is checked at that moment. It
        /// retitles columns 1 and 2 and rebuilds the rows from that mode's record without parsing
        /// the rows on screen; cell edits are stored by each cell's Leave.
        /// </summary>
        private void rButtonBuildUpCut_CheckedChanged(object sender, EventArgs e)
        {
            String msgCapOrVolt;
            if (this.rButtonBuildUpVoltageCut.Checked)
            {
                msgCapOrVolt = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltageBuildUp.Columns[1].Text = msgCapOrVolt;
                msgCapOrVolt = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltageBuildUp.Columns[2].Text = msgCapOrVolt;

                SetCVRiseSpeedVoltData();
            }
            else
            {
                msgCapOrVolt = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltageBuildUp.Columns[1].Text = msgCapOrVolt;
                msgCapOrVolt = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltageBuildUp.Columns[2].Text = msgCapOrVolt;

                SetCVRiseSpeedCapData();
            }
        }

        /// <summary>
        /// Mirror of rButtonBuildUpCut_CheckedChanged for the drop table and its DCVVolt and DCVCap
        /// records.
        /// </summary>
        private void rButtonDropCut_CheckedChanged(object sender, EventArgs e)
        {
            String msgCapOrVolt;
            if(this.rButtonDropVoltageCut.Checked)
            {
                msgCapOrVolt = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltageDrop.Columns[1].Text = msgCapOrVolt;
                msgCapOrVolt = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                this.listVoltageDrop.Columns[2].Text = msgCapOrVolt;

                SetDCVDescendSpeedVoltData();
            }
            else
            {
                msgCapOrVolt = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltageDrop.Columns[1].Text = msgCapOrVolt;
                msgCapOrVolt = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                this.listVoltageDrop.Columns[2].Text = msgCapOrVolt;

                SetDCVDescendSpeedCapData();
            }
        }

        ////////////////////////////////////////////////////////////////////////
        // Transfer between GUI and data
        //for charging Voltage Rise Speed
        private void GetCVRiseSpeedVoltData()
        {
            // Parses the three build-up rows into the voltage-segment record. For each row it
            // converts the bounds, interval and delta, and maps the operator text back through
            // m_vcOpt. A row is marked set only when one of the tested values is positive. An
            // all-blank row clears only its flag; the old array values stay but are not shown,
            // because the Set method checks the flag.
            String value = "";
            st_DeltaRate rateInfo = new st_DeltaRate(0);

            // Returns early on an empty list; otherwise it relies on the three rows built by
            // SetCVRiseSpeedVoltData.
            if (this.listVoltageBuildUp.Items.Count <= 0) return;

            {
                // speed 1
                value = this.listVoltageBuildUp.Items[0].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[0].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[0].SubItems[3].Text;
                // The interval is split into whole units of 1000000 (dwS) and the remainder times
                // 1000 (dwNS), then recombined below as dwS*1000*1000 + dwNS/1000. For a converted
                // 2500000: dwS = 2, dwNS = 500000*1000 = 500000000, and the stored value is
                // 2000000 + 500000 = 2500000, the same as the converted one.
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                // CMP_Invld stays when the cell text matches no operator string, for example a
                // blank cell.
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageBuildUp.Items[0].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageBuildUp.Items[0].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                // Any positive bound, interval or delta marks the row set.
                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bCVVSpeedSetting1 = true;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting1[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting1[1] = rateInfo.dEnd;
                    // Layout of each record array: 0 begin, 1 end, 2 interval, 3 operator as an
                    // integer, 4 delta. SetCVRiseSpeedVoltData reads the same indices.
                    m_telletiaData.dTelletia_CVVoltSpeedSetting1[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting1[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting1[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bCVVSpeedSetting1 = false;
                }

                // speed 2
                value = this.listVoltageBuildUp.Items[1].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[1].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[1].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageBuildUp.Items[1].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageBuildUp.Items[1].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bCVVSpeedSetting2 = true;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting2[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting2[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting2[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting2[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting2[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bCVVSpeedSetting2 = false;
                }

                // speed 3
                value = this.listVoltageBuildUp.Items[2].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[2].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[2].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageBuildUp.Items[2].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageBuildUp.Items[2].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bCVVSpeedSetting3 = true;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting3[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting3[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting3[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting3[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_CVVoltSpeedSetting3[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bCVVSpeedSetting3 = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the build-up table from the voltage-mode record. It clears the list and always
        /// adds rows "1" to "3" with five subitems each, filled from the arrays when the row flag
        /// is set and blank otherwise. Because the rows are always full, the Get methods and cell
        /// editors can index Items[0..2] and SubItems[1..5] directly.
        /// </summary>
        private void SetCVRiseSpeedVoltData()
        {
            String value = "";

            // BeginUpdate and EndUpdate hold off repainting while the rows are rebuilt.
            this.listVoltageBuildUp.BeginUpdate();
            this.listVoltageBuildUp.Items.Clear();

            // Speed 1
            ListViewItem item;
            item = this.listVoltageBuildUp.Items.Add("1");
            if (m_telletiaData.bCVVSpeedSetting1)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting1[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                // Index 3 holds the operator as a number; it is cast to the old operator enum to
                // get its display string, the same string the Get method compares against.
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_CVVoltSpeedSetting1[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting1[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // Speed 2
            item = this.listVoltageBuildUp.Items.Add("2");
            if (m_telletiaData.bCVVSpeedSetting2)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting2[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_CVVoltSpeedSetting2[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting2[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // Speed 3
            item = this.listVoltageBuildUp.Items.Add("3");
            if (m_telletiaData.bCVVSpeedSetting3)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting3[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_CVVoltSpeedSetting3[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVVoltSpeedSetting3[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            this.listVoltageBuildUp.EndUpdate();
        }

        /// <summary>
        /// Capacity-mode counterpart of GetCVRiseSpeedVoltData, with the same parsing, time split
        /// and row rule, writing the CVCap flags and arrays.
        /// </summary>
        private void GetCVRiseSpeedCapData()
        {
            String value = "";
            st_DeltaRate rateInfo = new st_DeltaRate(0);
            
            { 
                // speed 1
                value = this.listVoltageBuildUp.Items[0].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[0].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[0].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageBuildUp.Items[0].SubItems[4].Text;
                for(int i = 0; i < m_vcOpt.Count; i++)
                {
                    if(value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageBuildUp.Items[0].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                // Same set/clear rule as the voltage-mode rows.
                if(rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bCVCapSpeedSetting1 = true;
                    m_telletiaData.dTelletia_CVCapSpeedSetting1[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_CVCapSpeedSetting1[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_CVCapSpeedSetting1[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_CVCapSpeedSetting1[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_CVCapSpeedSetting1[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bCVCapSpeedSetting1 = false;
                }

                // speed 2
                value = this.listVoltageBuildUp.Items[1].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[1].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[1].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageBuildUp.Items[1].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageBuildUp.Items[1].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bCVCapSpeedSetting2 = true;
                    m_telletiaData.dTelletia_CVCapSpeedSetting2[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_CVCapSpeedSetting2[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_CVCapSpeedSetting2[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_CVCapSpeedSetting2[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_CVCapSpeedSetting2[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bCVCapSpeedSetting2 = false;
                }

                // speed 3
                value = this.listVoltageBuildUp.Items[2].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[2].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageBuildUp.Items[2].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageBuildUp.Items[2].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageBuildUp.Items[2].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bCVCapSpeedSetting3 = true;
                    m_telletiaData.dTelletia_CVCapSpeedSetting3[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_CVCapSpeedSetting3[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_CVCapSpeedSetting3[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_CVCapSpeedSetting3[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_CVCapSpeedSetting3[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bCVCapSpeedSetting3 = false;
                }
            }
        }

        /// <summary>
        /// Capacity-mode counterpart of SetCVRiseSpeedVoltData, reading the CVCap flags and arrays
        /// with the same index layout and the same three full rows.
        /// </summary>
        private void SetCVRiseSpeedCapData()
        {
            String value = "";

            this.listVoltageBuildUp.BeginUpdate();
            this.listVoltageBuildUp.Items.Clear();

            // Speed 1
            ListViewItem item;
            item = this.listVoltageBuildUp.Items.Add("1");
            if(m_telletiaData.bCVCapSpeedSetting1)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting1[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_CVCapSpeedSetting1[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting1[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // Speed 2
            item = this.listVoltageBuildUp.Items.Add("2");
            if (m_telletiaData.bCVCapSpeedSetting2)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting2[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_CVCapSpeedSetting2[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting2[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // Speed 3
            item = this.listVoltageBuildUp.Items.Add("3");
            if (m_telletiaData.bCVCapSpeedSetting3)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting3[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_CVCapSpeedSetting3[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CVCapSpeedSetting3[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            this.listVoltageBuildUp.EndUpdate();
        }

        // for charging Voltage Fluctuate
        private void GetCCVolBiasSettingData()
        {
            // Parses the three voltage fluctuation rows into the CCVolBias record. Columns 1 and 2
            // are capacity bounds and column 3 is the bias; each is cast to Int64, which drops any
            // fractional part of the converted value. A row is set when any of the three is
            // positive; otherwise only its flag is cleared.
            String value = "";
            st_BiasPrt biasInfo = new st_BiasPrt(0);

            if (this.listVoltageFluctuate.Items.Count <= 0) return;

            {
                // fluctuate bias 1
                value = this.listVoltageFluctuate.Items[0].SubItems[1].Text;
                biasInfo.dCapLower = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageFluctuate.Items[0].SubItems[2].Text;
                biasInfo.dCapUpper = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageFluctuate.Items[0].SubItems[3].Text;
                biasInfo.fBiasValue = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if(biasInfo.dCapLower > 0 || biasInfo.dCapUpper > 0 || biasInfo.fBiasValue > 0)
                {
                    m_telletiaData.bCCVBiasSetting1 = true;
                    m_telletiaData.dTelletia_CCVolBiasSetting1[0] = biasInfo.dCapLower;
                    m_telletiaData.dTelletia_CCVolBiasSetting1[1] = biasInfo.dCapUpper;
                    m_telletiaData.dTelletia_CCVolBiasSetting1[2] = biasInfo.fBiasValue;
                }
                else
                {
                    m_telletiaData.bCCVBiasSetting1 = false;
                }

                // fluctuate bias 2
                value = this.listVoltageFluctuate.Items[1].SubItems[1].Text;
                biasInfo.dCapLower = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageFluctuate.Items[1].SubItems[2].Text;
                biasInfo.dCapUpper = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageFluctuate.Items[1].SubItems[3].Text;
                biasInfo.fBiasValue = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (biasInfo.dCapLower > 0 || biasInfo.dCapUpper > 0 || biasInfo.fBiasValue > 0)
                {
                    m_telletiaData.bCCVBiasSetting2 = true;
                    m_telletiaData.dTelletia_CCVolBiasSetting2[0] = biasInfo.dCapLower;
                    m_telletiaData.dTelletia_CCVolBiasSetting2[1] = biasInfo.dCapUpper;
                    m_telletiaData.dTelletia_CCVolBiasSetting2[2] = biasInfo.fBiasValue;
                }
                else
                {
                    m_telletiaData.bCCVBiasSetting2 = false;
                }

                // fluctuate bias 3
                value = this.listVoltageFluctuate.Items[2].SubItems[1].Text;
                biasInfo.dCapLower = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageFluctuate.Items[2].SubItems[2].Text;
                biasInfo.dCapUpper = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageFluctuate.Items[2].SubItems[3].Text;
                biasInfo.fBiasValue = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (biasInfo.dCapLower > 0 || biasInfo.dCapUpper > 0 || biasInfo.fBiasValue > 0)
                {
                    m_telletiaData.bCCVBiasSetting3 = true;
                    m_telletiaData.dTelletia_CCVolBiasSetting3[0] = biasInfo.dCapLower;
                    m_telletiaData.dTelletia_CCVolBiasSetting3[1] = biasInfo.dCapUpper;
                    m_telletiaData.dTelletia_CCVolBiasSetting3[2] = biasInfo.fBiasValue;
                }
                else
                {
                    m_telletiaData.bCCVBiasSetting3 = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the fluctuation table with three rows of three subitems from the CCVolBias
        /// record, blank for rows whose flag is clear. Array indices 0 to 2 map to columns 1 to 3.
        /// </summary>
        private void SetCCVolBiasSettingData()
        {
            String value = "";
            this.listVoltageFluctuate.BeginUpdate();
            this.listVoltageFluctuate.Items.Clear();

            // fluctuate bias 1
            ListViewItem item;
            item = this.listVoltageFluctuate.Items.Add("1");
            if(m_telletiaData.bCCVBiasSetting1)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting1[2], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // fluctuate bias 2
            item = this.listVoltageFluctuate.Items.Add("2");
            if (m_telletiaData.bCCVBiasSetting2)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting2[2], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // fluctuate bias 3
            item = this.listVoltageFluctuate.Items.Add("3");
            if (m_telletiaData.bCCVBiasSetting3)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_CCVolBiasSetting3[2], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            this.listVoltageFluctuate.EndUpdate();
        }

        // for Discharging Voltage Descend Speed
        private void GetDCVDescendSpeedVoltData()
        {
            // Drop table in voltage mode: same parsing as GetCVRiseSpeedVoltData, into the DCVVolt
            // flags and arrays.
            String value = "";
            st_DeltaRate rateInfo = new st_DeltaRate(0);

            {
                // speed 1
                value = this.listVoltageDrop.Items[0].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[0].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[0].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageDrop.Items[0].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageDrop.Items[0].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bDCVVDescendSetting1 = true;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting1[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting1[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting1[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting1[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting1[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bDCVVDescendSetting1 = false;
                }

                // speed 2
                value = this.listVoltageDrop.Items[1].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[1].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[1].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageDrop.Items[1].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageDrop.Items[1].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bDCVVDescendSetting2 = true;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting2[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting2[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting2[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting2[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting2[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bDCVVDescendSetting2 = false;
                }

                // speed 3
                value = this.listVoltageDrop.Items[2].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[2].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[2].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageDrop.Items[2].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageDrop.Items[2].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bDCVVDescendSetting3 = true;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting3[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting3[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting3[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting3[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_DCVVoltDescendSetting3[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bDCVVDescendSetting3 = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the drop table from the DCVVolt record, always three rows of five subitems as
        /// the cell editors and Get methods expect.
        /// </summary>
        private void SetDCVDescendSpeedVoltData()
        {
            String value = "";

            this.listVoltageDrop.BeginUpdate();
            this.listVoltageDrop.Items.Clear();

            // Speed 1
            ListViewItem item;
            item = this.listVoltageDrop.Items.Add("1");
            if(m_telletiaData.bDCVVDescendSetting1)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting1[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_DCVVoltDescendSetting1[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting1[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // Speed 2
            item = this.listVoltageDrop.Items.Add("2");
            if (m_telletiaData.bDCVVDescendSetting2)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting2[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_DCVVoltDescendSetting2[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting2[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // Speed 3
            item = this.listVoltageDrop.Items.Add("3");
            if (m_telletiaData.bDCVVDescendSetting3)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting3[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_DCVVoltDescendSetting3[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVVoltDescendSetting3[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            this.listVoltageDrop.EndUpdate();
        }

        // for Discharging Voltage Descend Speed
        private void GetDCVDescendSpeedCapData()
        {
            // Drop table in capacity mode, into the DCVCap flags and arrays. It returns early on
            // an empty list.
            String value = "";
            st_DeltaRate rateInfo = new st_DeltaRate(0);

            if (this.listVoltageDrop.Items.Count <= 0) return;

            {
                // speed 1
                value = this.listVoltageDrop.Items[0].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[0].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[0].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageDrop.Items[0].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageDrop.Items[0].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bDCVCapDescendSetting1 = true;
                    m_telletiaData.dTelletia_DCVCapDescendSetting1[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_DCVCapDescendSetting1[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_DCVCapDescendSetting1[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_DCVCapDescendSetting1[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_DCVCapDescendSetting1[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bDCVCapDescendSetting1 = false;
                }

                // speed 2
                value = this.listVoltageDrop.Items[1].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[1].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[1].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageDrop.Items[1].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageDrop.Items[1].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bDCVCapDescendSetting2 = true;
                    m_telletiaData.dTelletia_DCVCapDescendSetting2[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_DCVCapDescendSetting2[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_DCVCapDescendSetting2[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_DCVCapDescendSetting2[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_DCVCapDescendSetting2[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bDCVCapDescendSetting2 = false;
                }

                // speed 3
                value = this.listVoltageDrop.Items[2].SubItems[1].Text;
                rateInfo.dBgn = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[2].SubItems[2].Text;
                rateInfo.dEnd = Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listVoltageDrop.Items[2].SubItems[3].Text;
                rateInfo.tmNS.dwS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) / 1000000;
                rateInfo.tmNS.dwNS = (UInt32)Misc.ChangeToValue(value, EnumUnitType.eUnit_Time_MillS) % 1000000 * 1000;
                rateInfo.dwOpt = EnumCndStep_Operator.CMP_Invld;
                value = this.listVoltageDrop.Items[2].SubItems[4].Text;
                for (int i = 0; i < m_vcOpt.Count; i++)
                {
                    if (value == bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]))
                    {
                        rateInfo.dwOpt = (EnumCndStep_Operator)m_vcOpt[i];
                        break;
                    }
                }
                value = this.listVoltageDrop.Items[2].SubItems[5].Text;
                rateInfo.dDeltaVolt = Misc.ChangeToValue(value, EnumUnitType.eUnit_Volt);

                if (rateInfo.dBgn > 0 || rateInfo.dEnd > 0 || rateInfo.tmNS.dwS > 0 || rateInfo.tmNS.dwNS > 0 || rateInfo.dDeltaVolt > 0)
                {
                    m_telletiaData.bDCVCapDescendSetting3 = true;
                    m_telletiaData.dTelletia_DCVCapDescendSetting3[0] = rateInfo.dBgn;
                    m_telletiaData.dTelletia_DCVCapDescendSetting3[1] = rateInfo.dEnd;
                    m_telletiaData.dTelletia_DCVCapDescendSetting3[2] = rateInfo.tmNS.dwS * 1000 * 1000 + rateInfo.tmNS.dwNS / 1000;
                    m_telletiaData.dTelletia_DCVCapDescendSetting3[3] = (UInt64)rateInfo.dwOpt;
                    m_telletiaData.dTelletia_DCVCapDescendSetting3[4] = rateInfo.dDeltaVolt;
                }
                else
                {
                    m_telletiaData.bDCVCapDescendSetting3 = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the drop rows from the DCVCap record, with the same layout as the voltage mode.
        /// </summary>
        private void SetDCVDescendSpeedCapData()
        {
            String value = "";

            this.listVoltageDrop.BeginUpdate();
            this.listVoltageDrop.Items.Clear();

            // Speed 1
            ListViewItem item;
            item = this.listVoltageDrop.Items.Add("1");
            if (m_telletiaData.bDCVCapDescendSetting1)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting1[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_DCVCapDescendSetting1[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting1[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // Speed 2
            item = this.listVoltageDrop.Items.Add("2");
            if (m_telletiaData.bDCVCapDescendSetting2)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting2[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_DCVCapDescendSetting2[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting2[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // Speed 3
            item = this.listVoltageDrop.Items.Add("3");
            if (m_telletiaData.bDCVCapDescendSetting3)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting3[2], EnumUnitType.eUnit_Time_MillS);
                item.SubItems.Add(value);
                value = bts90StepDefines.EnumCndStepOpToStrOld((EnumCndStep_Operator_old)m_telletiaData.dTelletia_DCVCapDescendSetting3[3]);
                item.SubItems.Add(value);
                value = Misc.ChangeToString(m_telletiaData.dTelletia_DCVCapDescendSetting3[4], EnumUnitType.eUnit_Volt);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            this.listVoltageDrop.EndUpdate();
        }

        // for charging Current Fluctuate
        private void GetCurBiasSettingData()
        {
            // Parses the three current fluctuation rows into the CurBias flags and PrtCurrBias
            // arrays, with the same Int64 cast and set rule as GetCCVolBiasSettingData.
            String value = "";
            st_BiasPrt biasInfo = new st_BiasPrt(0);

            if (this.listCurrFluctuate.Items.Count <= 0) return;

            {
                // fluctuate bias 1
                value = this.listCurrFluctuate.Items[0].SubItems[1].Text;
                biasInfo.dCapLower = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listCurrFluctuate.Items[0].SubItems[2].Text;
                biasInfo.dCapUpper = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listCurrFluctuate.Items[0].SubItems[3].Text;
                biasInfo.fBiasValue = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Curr);

                if (biasInfo.dCapLower > 0 || biasInfo.dCapUpper > 0 || biasInfo.fBiasValue > 0)
                {
                    m_telletiaData.bCurBiasSetting1 = true;
                    m_telletiaData.dTelletia_PrtCurrBias1[0] = biasInfo.dCapLower;
                    m_telletiaData.dTelletia_PrtCurrBias1[1] = biasInfo.dCapUpper;
                    m_telletiaData.dTelletia_PrtCurrBias1[2] = biasInfo.fBiasValue;
                }
                else
                {
                    m_telletiaData.bCurBiasSetting1 = false;
                }

                // fluctuate bias 2
                value = this.listCurrFluctuate.Items[1].SubItems[1].Text;
                biasInfo.dCapLower = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listCurrFluctuate.Items[1].SubItems[2].Text;
                biasInfo.dCapUpper = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listCurrFluctuate.Items[1].SubItems[3].Text;
                biasInfo.fBiasValue = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Curr);

                if (biasInfo.dCapLower > 0 || biasInfo.dCapUpper > 0 || biasInfo.fBiasValue > 0)
                {
                    m_telletiaData.bCurBiasSetting2 = true;
                    m_telletiaData.dTelletia_PrtCurrBias2[0] = biasInfo.dCapLower;
                    m_telletiaData.dTelletia_PrtCurrBias2[1] = biasInfo.dCapUpper;
                    m_telletiaData.dTelletia_PrtCurrBias2[2] = biasInfo.fBiasValue;
                }
                else
                {
                    m_telletiaData.bCurBiasSetting2 = false;
                }

                // fluctuate bias 3
                value = this.listCurrFluctuate.Items[2].SubItems[1].Text;
                biasInfo.dCapLower = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listCurrFluctuate.Items[2].SubItems[2].Text;
                biasInfo.dCapUpper = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Cap);
                value = this.listCurrFluctuate.Items[2].SubItems[3].Text;
                biasInfo.fBiasValue = (Int64)Misc.ChangeToValue(value, EnumUnitType.eUnit_Curr);

                if (biasInfo.dCapLower > 0 || biasInfo.dCapUpper > 0 || biasInfo.fBiasValue > 0)
                {
                    m_telletiaData.bCurBiasSetting3 = true;
                    m_telletiaData.dTelletia_PrtCurrBias3[0] = biasInfo.dCapLower;
                    m_telletiaData.dTelletia_PrtCurrBias3[1] = biasInfo.dCapUpper;
                    m_telletiaData.dTelletia_PrtCurrBias3[2] = biasInfo.fBiasValue;
                }
                else
                {
                    m_telletiaData.bCurBiasSetting3 = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the current fluctuation table from the CurBias record: three rows of three
        /// subitems, blank where the flag is clear.
        /// </summary>
        private void SetCurBiasSettingData()
        {
            String value = "";

            this.listCurrFluctuate.BeginUpdate();
            this.listCurrFluctuate.Items.Clear();

            // fluctuate bias 1
            ListViewItem item;
            item = this.listCurrFluctuate.Items.Add("1");
            if (m_telletiaData.bCurBiasSetting1)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias1[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);

                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias1[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);

                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias1[2], EnumUnitType.eUnit_Curr);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // fluctuate bias 2
            item= this.listCurrFluctuate.Items.Add("2");
            if (m_telletiaData.bCurBiasSetting2)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias2[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);

                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias2[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);

                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias2[2], EnumUnitType.eUnit_Curr);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            // fluctuate bias 3
            item= this.listCurrFluctuate.Items.Add("3");
            if (m_telletiaData.bCurBiasSetting3)
            {
                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias3[0], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);

                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias3[1], EnumUnitType.eUnit_Cap);
                item.SubItems.Add(value);

                value = Misc.ChangeToString(m_telletiaData.dTelletia_PrtCurrBias3[2], EnumUnitType.eUnit_Curr);
                item.SubItems.Add(value);
            }
            else
            {
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            this.listCurrFluctuate.EndUpdate();
        }
        ///////////////////////////////////////////////////////////////////////

        private void TELLETIAConfWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The result is reported as OK however the window is closed. The edits are already in
            // m_telletiaData, written by the handlers as they happened.
            this.DialogResult = DialogResult.OK;
        }
    }
}
