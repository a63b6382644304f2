/*
 * Shows a dialog for one test step's protection settings and copies the user's on/off choices into
 * a ProfessialProtectParam object. The constructor stores the step, a read-only flag and the
 * parameter object. Load then resets every control, enables either the rise or the drop group
 * according to the step type, fills the controls from the stored values, applies localized texts,
 * and finally disables all groups when the form is read-only. Each check-box handler writes its
 * state straight into m_ProfProtectParam. List cells are edited through hidden text boxes and
 * combo boxes that sit inside each ListView and are placed over one sub-item at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PridaLix
{
    public partial class winFormProtectParam : Form
    {
        /// <summary>
        /// Set once by the constructor. SetComponentsStatus reads it at the end of Load, so
        /// changing it after Load has run has no effect on the controls.
        /// </summary>
        public bool m_bReadOnly;
        /// <summary>
        /// The step whose type decides, in SetComponentsEnable, whether the rise group or the drop
        /// group can be used.
        /// </summary>
        public StepInfoT mstepInfo; 

        /// <summary>
        /// Designer-created controls. Load relabels the rise and drop lists by position, through
        /// Columns[0] to Columns[5], and the two deviation lists through Columns[0] to Columns[3].
        /// Those lists must keep at least that many columns, in that order.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imgListHight;
        private System.Windows.Forms.GroupBox gpbProtList;
        private System.Windows.Forms.GroupBox gpbVoltChgUp;
        private System.Windows.Forms.CheckBox checkVoltChgUpRate;
        private System.Windows.Forms.RadioButton radioBtnCapCutChgUp;
        private System.Windows.Forms.RadioButton radioBtnVoltCutChgUp;
        private System.Windows.Forms.ListView listVoltChgUp;
        private System.Windows.Forms.ColumnHeader chUpPartIdx;
        private System.Windows.Forms.ColumnHeader chUpVoltageLowLimit;
        private System.Windows.Forms.ColumnHeader chUpVoltageUpLimit;
        private System.Windows.Forms.ColumnHeader chUpTimeGaps;
        private System.Windows.Forms.ColumnHeader chUpEqualCond;
        private System.Windows.Forms.ColumnHeader chUpVoltageDValue;
        private System.Windows.Forms.GroupBox gpbVoltFluctuate;
        private System.Windows.Forms.CheckBox cBoxVoltFluctuate;
        private System.Windows.Forms.ListView listVoltFluctuate;
        private System.Windows.Forms.ImageList imgListHightVoltFluc;
        private System.Windows.Forms.ColumnHeader chVoltFluctuatePartIdx;
        private System.Windows.Forms.ColumnHeader chVoltFluctuateCapLowLimit;
        private System.Windows.Forms.ColumnHeader chVoltFluctuateCapUpLimit;
        private System.Windows.Forms.ColumnHeader chVoltFluctuateCapAbsoluteValue;
        private System.Windows.Forms.CheckBox cBoxVoltFlucUpCnt;
        private System.Windows.Forms.TextBox tBoxVoltFlucUpCount;
        private System.Windows.Forms.GroupBox gpbCurrFluctuate;
        private System.Windows.Forms.CheckBox cBoxCurrFlucUpCnt;
        private System.Windows.Forms.TextBox tBoxCurrFlucUpCount;
        private System.Windows.Forms.CheckBox cBoxCurrFluctuate;
        private System.Windows.Forms.ListView listCurrFluctuate;
        private System.Windows.Forms.ImageList imgListHightCurrFluc;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.GroupBox gpbInspect;
        private System.Windows.Forms.CheckBox cBoxVoltageProtect;
        private System.Windows.Forms.Label txtVoltageAbsoluteValue;
        private System.Windows.Forms.TextBox tBoxVoltageAbsoluteValue;
        private System.Windows.Forms.Label txtVoltageAbsoluteValueUnit;
        private System.Windows.Forms.CheckBox cBoxCurrProtect;
        private System.Windows.Forms.Label txtCurrentAbsoluteValue;
        private System.Windows.Forms.TextBox tBoxCurrentAbsoluteValue;
        private System.Windows.Forms.Label txtAbsoluteValueUnit;
        private System.Windows.Forms.GroupBox gpbVoltDChgDrop;
        private System.Windows.Forms.ListView listVoltDChgDrop;
        private System.Windows.Forms.ImageList imgListHightVoltChgUp;
        private System.Windows.Forms.ImageList imgListHightVoltDChgDrop;
        private System.Windows.Forms.ColumnHeader chDropPartIdx;
        private System.Windows.Forms.ColumnHeader chDropVoltageLowLimit;
        private System.Windows.Forms.ColumnHeader chDropVoltageUpLimit;
        private System.Windows.Forms.ColumnHeader chDropTimeGaps;
        private System.Windows.Forms.ColumnHeader chDropEqualCond;
        private System.Windows.Forms.ColumnHeader chDropVoltageDValue;
        private System.Windows.Forms.RadioButton radioBtnCapCutDChgDrop;
        private System.Windows.Forms.RadioButton radioBtnVoltCutDChgDrop;
        private System.Windows.Forms.CheckBox checkVoltDChgDropRate;
        private System.Windows.Forms.Label txtVoltagePercent;
        private System.Windows.Forms.TextBox tBoxVoltagePercent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label txtCurrentPercent;
        private System.Windows.Forms.TextBox tBoxCurrentPercent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnfocus;

        /// <summary>
        /// InitializeComponent has to run first so that the designer controls exist. Nothing is
        /// shown or filled here; the controls are populated later, in winFormProtectParam_Load.
        /// </summary>
        public winFormProtectParam(StepInfoT stepInfo, ref ProfessialProtectParam mProfPrtParam, bool bReadOnly = false)
        {
            InitializeComponent();
            m_bReadOnly = bReadOnly;
            mstepInfo = stepInfo;
            // Replaces the default object made by the field initializer, so the handlers and Load
            // work on the object passed in by the caller.
            m_ProfProtectParam = mProfPrtParam;
        }

        /// <summary>
        /// Picks which speed group may be used from the step type. The six charge types enable the
        /// rise group and disable and uncheck the drop group. The six discharge types do the
        /// reverse. Any other type matches neither branch and changes nothing, so both groups stay
        /// as SetAllComponentStatus(false) left them, disabled.
        /// </summary>
        private void SetComponentsEnable(StepInfoT stepInfo)
        {
            bool bEnableFlag = false;

            if ((stepInfo.btStepType == EnumStepType.stChgCurr) || (stepInfo.btStepType == EnumStepType.stChgVolt) || (stepInfo.btStepType == EnumStepType.stChgCurrVolt)
                || (stepInfo.btStepType == EnumStepType.stChgPower) || (stepInfo.btStepType == EnumStepType.stChgRes) || (stepInfo.btStepType == EnumStepType.stChgPowerVolt))
            {
                bEnableFlag = true;

                // In the charge branch the rise check box is enabled but its Checked state is not
                // touched. Load sets it afterwards from bTelletia_CVSpeedSetting.
                gpbVoltChgUp.Enabled = bEnableFlag;
                listVoltChgUp.Enabled = bEnableFlag;

                bEnableFlag = false;

                gpbVoltDChgDrop.Enabled = bEnableFlag;
                // The drop rate box is unchecked here, as well as disabled, so a charge step does
                // not start with an active discharge rate setting.
                checkVoltDChgDropRate.Checked = bEnableFlag;
                radioBtnVoltCutDChgDrop.Enabled = bEnableFlag;
                radioBtnCapCutDChgDrop.Enabled = bEnableFlag;
                listVoltDChgDrop.Enabled = bEnableFlag;
            }
            else if ((stepInfo.btStepType == EnumStepType.stDChgCurr) || (stepInfo.btStepType == EnumStepType.stDChgVolt) || (stepInfo.btStepType == EnumStepType.stDChgCurrVolt)
                || (stepInfo.btStepType == EnumStepType.stDChgPower) || (stepInfo.btStepType == EnumStepType.stDChgRes) || (stepInfo.btStepType == EnumStepType.stDChgPowerVolt))
            {
                bEnableFlag = false;

                gpbVoltChgUp.Enabled = bEnableFlag;
                // Unchecking fires checkVoltChangeRate_CheckedChanged, which stores
                // bTelletia_CVSpeedSetting as false for discharge steps.
                checkVoltChgUpRate.Checked = bEnableFlag;
                radioBtnVoltCutChgUp.Enabled = bEnableFlag;
                radioBtnCapCutChgUp.Enabled = bEnableFlag;
                listVoltChgUp.Enabled = bEnableFlag;

                bEnableFlag = true;

                gpbVoltDChgDrop.Enabled = bEnableFlag;
                listVoltDChgDrop.Enabled = bEnableFlag;
            }
        }

        /// <summary>
        /// Highlight colors given as RGB values. m_clkCbxBackColor paints the two operator combo
        /// boxes. editChgInputParamItem takes its color as a parameter instead of reading these
        /// fields.
        /// </summary>
        private Color m_clkRowBackColor = Color.FromArgb(204, 232, 207);
        private Color m_clkCbxBackColor = Color.FromArgb(152, 251, 152);
        private Color m_clkTxtBackColor = Color.FromArgb(144, 238, 144);
        private Color m_clkTxtBackExpColor = Color.FromArgb(127, 127, 127);

        /// <summary>
        /// Current cell positions for the four lists. They start at -1, which is not a valid
        /// ListView row or column index.
        /// </summary>
        private int m_currRowlistVoltageChgUp = -1;
        private int m_currClmlistVoltageChgUp = -1;
        private int m_currRowlistVoltageDrop = -1;
        private int m_currClmlistVoltageDrop = -1;
        private int m_currRowlistVoltFluc = -1;
        private int m_currClmlistVoltFluc = -1;
        private int m_currRowlistCurrFluc = -1;
        private int m_currClmlistCurrFluc = -1;

        /// <summary>
        /// The comparison operators offered in the rise and drop combo boxes. Combo item i is the
        /// string for entry i, so a selected index maps back to this list by position.
        /// </summary>
        private List<EnumCndStep_Operator_old> m_vcOpt = new List<EnumCndStep_Operator_old>(0);


        /// <summary>
        /// Public so the caller can read the edited settings after the dialog closes. The check-box
        /// handlers write into it as soon as a box changes.
        /// </summary>
        public ProfessialProtectParam m_ProfProtectParam = new ProfessialProtectParam();

        /// <summary>
        /// The steps run in a fixed order. First it fills the operator list, resets and enables the
        /// controls, and builds the cell editors. Next it fills each section from
        /// m_ProfProtectParam and sets the localized labels. Last it applies the read-only state,
        /// so that state overrides every enable done before it.
        /// </summary>
        private void winFormProtectParam_Load(object sender, EventArgs e)  //数据打开显示
        {
            // The list is cleared first so that a second load does not add the operators again.
            // Entry 0, the greater-or-equal operator, becomes the default text of both combo
            // boxes.
            m_vcOpt.Clear();
            m_vcOpt.Add(EnumCndStep_Operator_old.CMP_LARGE_EQUEL_1);
            m_vcOpt.Add(EnumCndStep_Operator_old.CMP_LESS_EQUEL_1);


            // Starts from a known state, with every box unchecked and every editor disabled.
            // SetComponentsEnable then turns on only the group that suits the step.
            SetAllComponentStatus(false);

            // Must run after m_vcOpt is filled. initDynamicCtrls reads m_vcOpt[0], which would
            // throw on an empty list.
            initDynamicCtrls();  //初始化动态控件

            bool bBoolValue = false;

            SetComponentsEnable(mstepInfo);


            
            this.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SPE_Parameter);
          
            //电压上升或充电速率
            gpbVoltChgUp.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltChgRise);
            checkVoltChgUpRate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_ChgVoltSpeed);
            radioBtnVoltCutChgUp.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltSeg);
            radioBtnCapCutChgUp.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapSeg);

            
            listVoltChgUp.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SegNo);
            
            // The header is the localized interval text with the time unit tag added by
            // Misc.UnitStrWithTag.
            listVoltChgUp.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_IntervalTime) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Time);
            listVoltChgUp.Columns[4].Text = "<=" + multLangMng.GetLangStr(EnumLangID.BuildTest_Or) + ">=";
            listVoltChgUp.Columns[5].Text = ("△(V)");


            // Setting the check box to true lets its handler check the voltage radio button. The
            // test just below depends on that side effect.
            bBoolValue = m_ProfProtectParam.bTelletia_CVSpeedSetting;
            checkVoltChgUpRate.Checked = bBoolValue;

            // The voltage-segment layout is used only when the rate check is on (which checks the
            // voltage radio button) and bTelletia_CVSpeedCapOrVolt is true. In every other case,
            // including a disabled rate check, the capacity layout and capacity data load instead.
            if ((radioBtnVoltCutChgUp.Checked == true) && (m_ProfProtectParam.bTelletia_CVSpeedCapOrVolt == true))
            {
                listVoltChgUp.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                listVoltChgUp.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                radioBtnVoltCutChgUp.Enabled = true;
                radioBtnCapCutChgUp.Enabled = false;

                SetCVRiseSpeedVoltData();
            }
            else
            {
                listVoltChgUp.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                listVoltChgUp.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                // When capacity mode is stored and the rate check is on, the radio buttons are
                // switched from the voltage choice made by the handler to the capacity choice.
                if (checkVoltChgUpRate.Checked == true)
                {
                    radioBtnVoltCutChgUp.Checked = false;
                    radioBtnCapCutChgUp.Checked = true;
                }
                // Only the button of the active mode stays enabled, because a disabled radio
                // button cannot be clicked.
                radioBtnVoltCutChgUp.Enabled = false;
                radioBtnCapCutChgUp.Enabled = true;

                // Fills the rise list with capacity segments. In the other branch
                // SetCVRiseSpeedVoltData loads voltage segments instead, so the column headers and
                // the data always follow the same mode.
                SetCVRiseSpeedCapData();
            }

            //电压下突或放电速率
            gpbVoltDChgDrop.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltDChgDrop);
            checkVoltDChgDropRate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_DCCDecSpeed);
            radioBtnVoltCutDChgDrop.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltSeg);
            radioBtnCapCutDChgDrop.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapSeg);

            listVoltDChgDrop.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SegNo);
            listVoltDChgDrop.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_IntervalTime) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Time);
            listVoltDChgDrop.Columns[4].Text = "<=" + multLangMng.GetLangStr(EnumLangID.BuildTest_Or) + ">=";
            listVoltDChgDrop.Columns[5].Text = ("△(V)");


            // Same pattern as the rise section. The stored flag sets the check box, and the mode
            // chosen below depends on the radio state that results from it.
            bBoolValue = m_ProfProtectParam.bTelletia_DCVDescendSetting;
            checkVoltDChgDropRate.Checked = bBoolValue;

            // This mirrors the rise section: the voltage layout is used only when the voltage
            // radio button is checked and bTelletia_DCVDescendCapOrVolt is true. Otherwise the capacity
            // layout is used.
            if ((radioBtnVoltCutDChgDrop.Checked == true) && (m_ProfProtectParam.bTelletia_DCVDescendCapOrVolt == true))
            {
                listVoltDChgDrop.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                listVoltDChgDrop.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);
                radioBtnVoltCutDChgDrop.Enabled = true;
                radioBtnCapCutDChgDrop.Enabled = false;

                SetDCVDescendSpeedVoltData();
            }
            else
            {
                listVoltDChgDrop.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                listVoltDChgDrop.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
                if (checkVoltDChgDropRate.Checked == true)
                {
                    radioBtnVoltCutDChgDrop.Checked = false;
                    radioBtnCapCutDChgDrop.Checked = true;
                }
                radioBtnVoltCutDChgDrop.Enabled = false;
                radioBtnCapCutDChgDrop.Enabled = true;

                SetDCVDescendSpeedCapData();
            }


            //专业保护
            bBoolValue = m_ProfProtectParam.bTelletia_PrtVolProtect;
            // Checking the box enables the two voltage text boxes through
            // cBoxVoltageProtect_CheckedChanged. The stored values are copied in only when
            // protection is on.
            cBoxVoltageProtect.Checked = bBoolValue;
            if (bBoolValue != false)   //启用  电压保护
            {
                // The absolute voltage is formatted by Misc.ChangeToString for the volt unit. The
                // percentage below uses plain ToString, which follows the current culture.
                tBoxVoltageAbsoluteValue.Text = Misc.ChangeToString(m_ProfProtectParam.dTelletia_PrtVolAbs, EnumUnitType.eUnit_Volt);
                tBoxVoltagePercent.Text = m_ProfProtectParam.dTelletia_PrtVolPerCentage.ToString();
            }
            bBoolValue = m_ProfProtectParam.bTelletia_CCPrtCurProtect;
            cBoxCurrProtect.Checked = bBoolValue;
            if (bBoolValue != false)   //启用 电流保护
            {
                // The absolute current uses the current unit, and its percentage is again written
                // with plain ToString.
                tBoxCurrentAbsoluteValue.Text = Misc.ChangeToString(m_ProfProtectParam.dTelletia_CCPrtCurAbs, EnumUnitType.eUnit_Curr);
                tBoxCurrentPercent.Text = m_ProfProtectParam.dTelletia_CCPrtCurPerCentage.ToString();
            }

            //电压偏差
            listVoltFluctuate.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SegNo);
            // The deviation lists use a capacity range per segment plus an absolute limit. The
            // limit is in volts here and in current units in the current list below.
            listVoltFluctuate.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
            listVoltFluctuate.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
            listVoltFluctuate.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Abs) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Volt);

            bBoolValue = m_ProfProtectParam.bTelletia_CCVolBiasSetting;
            cBoxVoltFluctuate.Checked = bBoolValue;

            // Segment rows are filled only when the setting is on. Otherwise
            // SetCCVolBiasSettingData is not called and the list is left as it is.
            if (m_ProfProtectParam.bTelletia_CCVolBiasSetting != false)
            {
                SetCCVolBiasSettingData();   //为控件赋值
            }


            //FluctuateUpCount
            if (m_ProfProtectParam.bTelletia_VoltRiseErrorCount != false)
            {
                // Checking the box enables tBoxVoltFlucUpCount through its handler. When the flag
                // is off, the box stays unchecked from SetAllComponentStatus(false) and the count
                // text is not written.
                cBoxVoltFlucUpCnt.Checked = true;
                tBoxVoltFlucUpCount.Text = m_ProfProtectParam.dwTelletia_VoltRiseErrorCount.ToString();
            }

            //电流偏差
            listCurrFluctuate.Columns[0].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_SegNo);
            listCurrFluctuate.Columns[1].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapLower) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
            listCurrFluctuate.Columns[2].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CapUpper) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Cap_mAh);
            listCurrFluctuate.Columns[3].Text = multLangMng.GetLangStr(EnumLangID.BuildTest_Abs) + Misc.UnitStrWithTag(EnumUnitType.eUnit_Curr);

            bBoolValue = m_ProfProtectParam.bTelletia_CurBiasSetting;
            cBoxCurrFluctuate.Checked = bBoolValue;

            // Mirrors the voltage deviation section. SetCurBiasSettingData runs only when
            // bTelletia_CurBiasSetting is true.
            if (m_ProfProtectParam.bTelletia_CurBiasSetting)
            {
                SetCurBiasSettingData();   //为控件赋值
            }


            //FluctuateUpCount
            if (m_ProfProtectParam.bTelletia_CurrRiseErrorCount != false)
            {
                // As with the voltage count, checking the box enables tBoxCurrFlucUpCount and
                // stores bTelletia_CurrRiseErrorCount through its handler.
                cBoxCurrFlucUpCnt.Checked = true;
                tBoxCurrFlucUpCount.Text = m_ProfProtectParam.dwTelletia_CurrRiseErrorCount.ToString();
            }



            // The inspection and fluctuation labels are set after the values are loaded. Setting a
            // label's text does not touch Checked or Enabled.
            gpbInspect.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_InspectPro);
            cBoxVoltageProtect.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltPro);
            txtVoltageAbsoluteValue.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_AbsSet);
            txtVoltagePercent.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PerSet);

            cBoxCurrProtect.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrPro);
            txtCurrentAbsoluteValue.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_AbsSet);
            txtCurrentPercent.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_PerSet);

            gpbVoltFluctuate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFluc);
            cBoxVoltFluctuate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltFlucDevi);
            cBoxVoltFlucUpCnt.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_VoltRiseNum);

            gpbCurrFluctuate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFluc);
            cBoxCurrFluctuate.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrFlucDevi);
            cBoxCurrFlucUpCnt.Text = multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRiseNum);

            // Must stay the last call in Load. Any enable done after it would undo the read-only
            // lock.
            SetComponentsStatus();

        }

        /// <summary>
        /// Read-only mode disables the five group boxes, which also disables every control inside
        /// them. In editable mode it changes nothing and leaves the state built by Load.
        /// </summary>
        private void SetComponentsStatus()
        {
            if (m_bReadOnly)
            {
                bool bEnableFlag = false;

                gpbVoltChgUp.Enabled = bEnableFlag;

                gpbVoltDChgDrop.Enabled = bEnableFlag;

                gpbInspect.Enabled = bEnableFlag;

                gpbVoltFluctuate.Enabled = bEnableFlag;

                gpbCurrFluctuate.Enabled = bEnableFlag;
            }
        }



        ////动态控件
        TextBox txtChgInputParam = new TextBox();
        /// <summary>
        /// The cell editors are created together with the form but stay unparented and unconfigured
        /// until initDynamicCtrls runs.
        /// </summary>
        ComboBox cBoxChgSelectParam = new System.Windows.Forms.ComboBox();
        TextBox txtDChgInputParam = new TextBox();
        ComboBox cBoxDChgSelectParam = new System.Windows.Forms.ComboBox();
        TextBox txtVoltFlucInputParam = new TextBox();
        TextBox txtCurrFlucInputParam = new TextBox();

        /// <summary>
        /// Gives each hidden editor its key filter and its Leave handler, then adds it to its
        /// ListView. The rise and drop lists each get a text box and an operator combo box. The
        /// voltage and current deviation lists get only a text box. This must run only once per
        /// form, because each call attaches the handlers again with +=.
        /// </summary>
        private void initDynamicCtrls()  //初始化动态控件
        {
            txtChgInputParam.Text = "";
            // itxtDecimalControl_KeyPress limits typing to digits, a dot and backspace. The Leave
            // handler runs when focus moves away from the editor.
            txtChgInputParam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(itxtDecimalControl_KeyPress);
            txtChgInputParam.Leave += new System.EventHandler(this.voltageChgUp_Leave);
            txtChgInputParam.Multiline = false;
            txtChgInputParam.BackColor = Color.FromArgb(144, 238, 144);
            // MaxLength caps the text at 15 characters.
            txtChgInputParam.MaxLength = 15;
            txtChgInputParam.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtChgInputParam.BringToFront();
            txtChgInputParam.TextAlign = HorizontalAlignment.Center;
            txtChgInputParam.Location = new Point(0, 0);
            // This 10 by 10 size is only a placeholder. editChgInputParamItem later sets the real
            // bounds from the sub-item being edited.
            txtChgInputParam.Size = new System.Drawing.Size(10, 10);

            // The editor has to be added to the list before it is hidden, so that later calls to
            // Misc.BringToFrontOfList place it above the list's items.
            listVoltChgUp.Controls.Add(txtChgInputParam);
            txtChgInputParam.Visible = false;

            cBoxChgSelectParam.Items.Clear();
            // Adds one display string per entry of m_vcOpt, in the same order. With the two
            // entries added in Load, the box holds exactly two items.
            for (int i = 0; i < m_vcOpt.Count; i++)
            {
                cBoxChgSelectParam.Items.Add(bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]));
            }
            cBoxChgSelectParam.Text = bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[0]);
            // DropDownList lets the user pick only one of the listed operator strings, with no
            // free text.
            cBoxChgSelectParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cBoxChgSelectParam.BackColor = m_clkCbxBackColor;
            // Leaving the combo box runs the same handler as leaving the rise text box, so both
            // editors of that list are handled in one place.
            cBoxChgSelectParam.Leave += new System.EventHandler(this.voltageChgUp_Leave);
            cBoxChgSelectParam.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cBoxChgSelectParam.Location = new Point(0, 0);
            cBoxChgSelectParam.Size = new System.Drawing.Size(10, 10);
            listVoltChgUp.Controls.Add(cBoxChgSelectParam);
            cBoxChgSelectParam.Visible = false;

            //DChg
            txtDChgInputParam.Text = "";
            txtDChgInputParam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(itxtDecimalControl_KeyPress);
            txtDChgInputParam.Leave += new System.EventHandler(this.voltageDChgDrop_Leave);
            txtDChgInputParam.Multiline = false;
            txtDChgInputParam.BackColor = Color.FromArgb(144, 238, 144);
            txtDChgInputParam.MaxLength = 15;
            txtDChgInputParam.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtDChgInputParam.BringToFront();
            txtDChgInputParam.TextAlign = HorizontalAlignment.Center;
            txtDChgInputParam.Location = new Point(0, 0);
            txtDChgInputParam.Size = new System.Drawing.Size(10, 10);
            listVoltDChgDrop.Controls.Add(txtDChgInputParam);
            txtDChgInputParam.Visible = false;

            cBoxDChgSelectParam.Items.Clear();
            for (int i = 0; i < m_vcOpt.Count; i++)
            {
                cBoxDChgSelectParam.Items.Add(bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[i]));
            }
            cBoxDChgSelectParam.Text = bts90StepDefines.EnumCndStepOpToStrOld(m_vcOpt[0]);
            cBoxDChgSelectParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cBoxDChgSelectParam.BackColor = m_clkCbxBackColor;
            cBoxDChgSelectParam.Leave += new System.EventHandler(this.voltageDChgDrop_Leave);
            cBoxDChgSelectParam.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            cBoxDChgSelectParam.Location = new Point(0, 0);
            cBoxDChgSelectParam.Size = new System.Drawing.Size(10, 10);
            listVoltDChgDrop.Controls.Add(cBoxDChgSelectParam);
            cBoxDChgSelectParam.Visible = false;



            //Fluc

            //txtVoltFlucInputParam
            txtVoltFlucInputParam.Text = "";
            txtVoltFlucInputParam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(itxtDecimalControl_KeyPress);
            txtVoltFlucInputParam.Leave += new System.EventHandler(this.VoltageFluc_Leave);
            txtVoltFlucInputParam.Multiline = false;
            txtVoltFlucInputParam.BackColor = Color.FromArgb(144, 238, 144);
            txtVoltFlucInputParam.MaxLength = 15;
            txtVoltFlucInputParam.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtVoltFlucInputParam.BringToFront();
            txtVoltFlucInputParam.TextAlign = HorizontalAlignment.Center;
            txtVoltFlucInputParam.Location = new Point(0, 0);
            txtVoltFlucInputParam.Size = new System.Drawing.Size(10, 10);
            listVoltFluctuate.Controls.Add(txtVoltFlucInputParam);
            txtVoltFlucInputParam.Visible = false;

            //txtCurrFlucInputParam
            txtCurrFlucInputParam.Text = "";
            txtCurrFlucInputParam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(itxtDecimalControl_KeyPress);
            txtCurrFlucInputParam.Leave += new System.EventHandler(this.CurrentFluc_Leave);
            txtCurrFlucInputParam.Multiline = false;
            txtCurrFlucInputParam.BackColor = Color.FromArgb(144, 238, 144);
            txtCurrFlucInputParam.MaxLength = 15;
            txtCurrFlucInputParam.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtCurrFlucInputParam.BringToFront();
            txtCurrFlucInputParam.TextAlign = HorizontalAlignment.Center;
            txtCurrFlucInputParam.Location = new Point(0, 0);
            txtCurrFlucInputParam.Size = new System.Drawing.Size(10, 10);
            listCurrFluctuate.Controls.Add(txtCurrFlucInputParam);
            txtCurrFlucInputParam.Visible = false;
        }

        /// <summary>
        /// Hides the first visible editor it finds, checking them in a fixed order, and returns
        /// true. It returns false when no editor was visible. A single call hides at most one
        /// editor.
        /// </summary>
        private bool hideDynamicCtrls()
        {
            bool retVal = true;

            if (txtChgInputParam.Visible == true)
            {
                txtChgInputParam.Visible = false;
            }
            else if (cBoxChgSelectParam.Visible == true)
            {
                cBoxChgSelectParam.Visible = false;
            }
            else if (txtDChgInputParam.Visible == true)
            {
                txtDChgInputParam.Visible = false;
            }
            else if (cBoxDChgSelectParam.Visible == true)
            {
                cBoxDChgSelectParam.Visible = false;
            }
            else if (txtVoltFlucInputParam.Visible == true)
            {
                txtVoltFlucInputParam.Visible = false;
            }
            else if (txtCurrFlucInputParam.Visible == true)
            {
                txtCurrFlucInputParam.Visible = false;
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Checks each key on its own, not the resulting text. Backspace, which is character code
        /// 8, and the digits 0 to 9 pass. Any other key is marked Handled, so a letter such as 'a'
        /// never reaches the box.
        /// </summary>
        private void itxtIntegerControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 输入的是backspace或者数字，是允许的
            if (e.KeyChar != 8 && "1234567890".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Works like the integer filter but also lets '.' through. For example, '7' and '.' pass,
        /// while ',' and '-' are discarded.
        /// </summary>
        private void itxtDecimalControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 输入的是backspace或者数字，或小数点是允许的
            if (e.KeyChar != 8 && "1234567890.".IndexOf(e.KeyChar) == -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// With false, it unchecks the check boxes and disables the matching editors. Radio-button
        /// Checked states are left alone, and only their Enabled state changes.
        /// </summary>
        private void SetAllComponentStatus(bool bEnableFlg)
        {
            gpbVoltChgUp.Enabled = bEnableFlg;
            checkVoltChgUpRate.Checked = bEnableFlg;
            radioBtnVoltCutChgUp.Enabled = bEnableFlg;
            radioBtnCapCutChgUp.Enabled = bEnableFlg;
            listVoltChgUp.Enabled = bEnableFlg;

            gpbVoltDChgDrop.Enabled = bEnableFlg;
            checkVoltDChgDropRate.Checked = bEnableFlg;
            radioBtnVoltCutDChgDrop.Enabled = bEnableFlg;
            radioBtnCapCutDChgDrop.Enabled = bEnableFlg;
            listVoltDChgDrop.Enabled = bEnableFlg;

            cBoxVoltageProtect.Checked = bEnableFlg;
            tBoxVoltageAbsoluteValue.Enabled = bEnableFlg;
            tBoxVoltagePercent.Enabled = bEnableFlg;

            cBoxCurrProtect.Checked = bEnableFlg;
            tBoxCurrentAbsoluteValue.Enabled = bEnableFlg;
            tBoxCurrentPercent.Enabled = bEnableFlg;

            cBoxVoltFluctuate.Checked = bEnableFlg;
            listVoltFluctuate.Enabled = bEnableFlg;
            cBoxCurrFluctuate.Checked = bEnableFlg;
            listCurrFluctuate.Enabled = bEnableFlg;
            cBoxVoltFlucUpCnt.Checked = bEnableFlg;
            tBoxVoltFlucUpCount.Enabled = bEnableFlg;

            cBoxCurrFlucUpCnt.Checked = bEnableFlg;
            tBoxCurrFlucUpCount.Enabled = bEnableFlg;
        }

        /// <summary>
        /// Keeps the rise-rate controls and bTelletia_CVSpeedSetting in step with the check box. Turning
        /// the box on always resets the segment mode to voltage, so any earlier capacity choice is
        /// replaced.
        /// </summary>
        private void checkVoltChangeRate_CheckedChanged(object sender, EventArgs e)
        {
            bool bEnableFlg = checkVoltChgUpRate.Checked;

            radioBtnVoltCutChgUp.Enabled = bEnableFlg;
            radioBtnCapCutChgUp.Enabled = bEnableFlg;

            listVoltChgUp.Enabled = bEnableFlg;
            if (bEnableFlg == true)
            {
                radioBtnVoltCutChgUp.Checked = true;
                radioBtnCapCutChgUp.Checked = false;
            }
            m_ProfProtectParam.bTelletia_CVSpeedSetting = bEnableFlg;
        }

        /// <summary>
        /// The check box is the only thing that enables the absolute and percentage voltage boxes,
        /// and it stores bTelletia_PrtVolProtect directly.
        /// </summary>
        private void cBoxVoltageProtect_CheckedChanged(object sender, EventArgs e)
        {
            bool bEnableFlg = cBoxVoltageProtect.Checked;
            tBoxVoltageAbsoluteValue.Enabled = bEnableFlg;
            tBoxVoltagePercent.Enabled = bEnableFlg;

            m_ProfProtectParam.bTelletia_PrtVolProtect = bEnableFlg;
        }

        /// <summary>
        /// The check box is the only thing that enables the absolute and percentage current boxes,
        /// and it stores bTelletia_CCPrtCurProtect directly.
        /// </summary>
        private void cBoxCurrProtect_CheckedChanged(object sender, EventArgs e)
        {
            bool bEnableFlg = cBoxCurrProtect.Checked;
            tBoxCurrentAbsoluteValue.Enabled = bEnableFlg;
            tBoxCurrentPercent.Enabled = bEnableFlg;

            m_ProfProtectParam.bTelletia_CCPrtCurProtect = bEnableFlg;
        }

        /// <summary>
        /// Enables the voltage deviation list and stores bTelletia_CCVolBiasSetting to match the check
        /// box.
        /// </summary>
        private void cBoxVoltFluctuate_CheckedChanged(object sender, EventArgs e)
        {
            bool bEnableFlg = cBoxVoltFluctuate.Checked;
            listVoltFluctuate.Enabled = bEnableFlg;

            m_ProfProtectParam.bTelletia_CCVolBiasSetting = bEnableFlg;
        }

        /// <summary>
        /// Enables the current deviation list and stores bTelletia_CurBiasSetting to match the check
        /// box.
        /// </summary>
        private void cBoxCurrFluctuate_CheckedChanged(object sender, EventArgs e)
        {
            bool bEnableFlg = cBoxCurrFluctuate.Checked;
            listCurrFluctuate.Enabled = bEnableFlg;
            m_ProfProtectParam.bTelletia_CurBiasSetting = bEnableFlg;
        }

        /// <summary>
        /// Keeps the count text box and bTelletia_VoltRiseErrorCount equal to the check box state.
        /// When Load checks the box, it enables the text box before the count is written.
        /// </summary>
        private void cBoxVoltFlucUpCnt_CheckedChanged(object sender, EventArgs e)
        {
            bool bEnableFlg = cBoxVoltFlucUpCnt.Checked;
            tBoxVoltFlucUpCount.Enabled = bEnableFlg;
            m_ProfProtectParam.bTelletia_VoltRiseErrorCount = bEnableFlg;
        }

        /// <summary>
        /// Current-side twin of the voltage count handler. It enables tBoxCurrFlucUpCount and
        /// stores bTelletia_CurrRiseErrorCount.
        /// </summary>
        private void cBoxCurrFlucUpCnt_CheckedChanged(object sender, EventArgs e)
        {
            bool bEnableFlg = cBoxCurrFlucUpCnt.Checked;
            tBoxCurrFlucUpCount.Enabled = bEnableFlg;
            m_ProfProtectParam.bTelletia_CurrRiseErrorCount = bEnableFlg;
        }

        /// <summary>
        /// Opens the rise-list text box over one cell. A null sub-item leaves the editor hidden and
        /// unchanged.
        /// </summary>
        private void editChgInputParamItem(ListViewItem.ListViewSubItem subItem, Color ckColor)
        {
            int iWidth;

            if (subItem != null)
            {
                Rectangle r = subItem.Bounds;

                // The editor starts one pixel right of the cell and is one pixel narrower, so its
                // right edge lines up with the cell's. For a cell with Left 100 and Width 60, the
                // editor gets Left 101 and Width 59, which still ends at 160.
                iWidth = r.Width - 1;
                txtChgInputParam.Bounds = new Rectangle(r.Left + 1, r.Top, iWidth, r.Height);
                txtChgInputParam.Visible = true;

                // Makes the editor visible first, then raises it so it draws above the ListView's
                // items.
                Misc.BringToFrontOfList(txtChgInputParam);
                txtChgInputParam.BackColor = ckColor;
                txtChgInputParam.Text = subItem.Text;
                // Tag records which sub-item is being edited, alongside the cell's current text
                // copied into the box.
                txtChgInputParam.Tag = subItem;
                // Focus is needed so that moving away from the box raises Leave, which runs
                // voltageChgUp_Leave as attached in initDynamicCtrls.
                txtChgInputParam.Focus();
            }
        }
    }
}
