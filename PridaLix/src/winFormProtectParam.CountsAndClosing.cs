/*
 * Handles the input and closing logic of the protection-parameter dialog. Each count text box
 * writes straight into m_ProfProtectParam as the user types, caps the count at five, and clears it
 * when its checkbox is off. On closing, the settings are validated and the form stays open until
 * they pass.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    public partial class winFormProtectParam : Form
    {
        private void winFormProtectParam_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Taking focus off the edit boxes lets their pending focus-change handlers finish
            // before validation reads the values.
            btnfocus.Focus();
            if (!bCheckProfPrtParamValid())
            {
                // Cancelling keeps the dialog open and leaves DialogResult unset.
                e.Cancel = true;
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// With the box ticked, typing "8" stores 8, trips the cap, stores 5 and writes "5" back,
        /// which fires this handler once more with 5 and no warning.
        /// </summary>
        private void tBoxVoltFlucUpCount_TextChanged(object sender, EventArgs e)
        {
            if (cBoxVoltFlucUpCnt.Checked)
            {
                string str = tBoxVoltFlucUpCount.Text;
                m_ProfProtectParam.dwTelletia_VoltRiseErrorCount = (UInt32)Misc.ChangeToValue(str, EnumUnitType.eUnit_CycleID);
                if (m_ProfProtectParam.dwTelletia_VoltRiseErrorCount > 5)
                {
                    m_ProfProtectParam.dwTelletia_VoltRiseErrorCount = 5;
                    tBoxVoltFlucUpCount.Text = "5";
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_VoltRiseNum) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotMoreThanFive));
                }
                m_ProfProtectParam.bTelletia_VoltRiseErrorCount = true;
            }
            else
            {
                // When unticked, the count is set to zero whatever the text box holds.
                m_ProfProtectParam.bTelletia_VoltRiseErrorCount = false;
                m_ProfProtectParam.dwTelletia_VoltRiseErrorCount = 0;
            }
        }

        /// <summary>
        /// Same flow as the voltage handler, gated by cBoxCurrFluctuate.
        /// </summary>
        private void tBoxCurrFlucUpCount_TextChanged(object sender, EventArgs e)
        {
            if (cBoxCurrFluctuate.Checked)
            {
                string str = tBoxCurrFlucUpCount.Text;
                m_ProfProtectParam.dwTelletia_CurrRiseErrorCount = (UInt32)Misc.ChangeToValue(str, EnumUnitType.eUnit_CycleID);
                if (m_ProfProtectParam.dwTelletia_CurrRiseErrorCount > 5)
                {
                    m_ProfProtectParam.dwTelletia_CurrRiseErrorCount = 5;
                    tBoxCurrFlucUpCount.Text = "5";
                    MessageBox.Show(multLangMng.GetLangStr(EnumLangID.BuildTest_CurrRiseNum) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotLessEqualZero) + multLangMng.GetLangStr(EnumLangID.Include_StepDF_NotMoreThanFive));
                }
                m_ProfProtectParam.bTelletia_CurrRiseErrorCount = true;
            }
            else
            {
                m_ProfProtectParam.bTelletia_CurrRiseErrorCount = false;
                m_ProfProtectParam.dwTelletia_CurrRiseErrorCount = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only released on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
