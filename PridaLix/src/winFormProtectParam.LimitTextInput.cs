/*
 * Handles edits to three protection-parameter text boxes. Each handler keeps at most one decimal
 * point in the typed text. While the matching protect check box is ticked, it converts the text to
 * a number and stores it, with an enabled flag, in m_ProfProtectParam; otherwise it clears the
 * flag and zeroes the value. Both voltage handlers read cBoxVoltageProtect and write the same
 * bTelletia_PrtVolProtect flag, so an edit in either box sets or clears it for both.
 */
namespace PridaLix
{
    using System;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public partial class winFormProtectParam : Form
    {
        private void tBoxVoltageAbsoluteValue_TextChanged(object sender, EventArgs e)
        {
            string text = this.tBoxVoltageAbsoluteValue.Text;
            if (Regex.Matches(text, "\\.").Count > 1)
            {
                // This is the index of the second dot, and everything from it on is dropped:
                // "1.2.3" has its second dot at index 3, so Substring(0, 3) gives "1.2".
                int length = text.IndexOf('.', text.IndexOf('.') + 1);
                text = text.Substring(0, length);
                // Writing Text back raises TextChanged again; that nested call sees a single dot
                // and skips the trim, and this call then goes on with the same trimmed text.
                this.tBoxVoltageAbsoluteValue.Text = text;
            }
            // If the box is unticked, 0.0 is stored and the flag cleared, whatever was typed.
            if (this.cBoxVoltageProtect.Checked)
            {
                this.m_ProfProtectParam.dTelletia_PrtVolAbs = Misc.ChangeToValue(text, EnumUnitType.eUnit_Volt);
                this.m_ProfProtectParam.bTelletia_PrtVolProtect = true;
            }
            else
            {
                this.m_ProfProtectParam.bTelletia_PrtVolProtect = false;
                this.m_ProfProtectParam.dTelletia_PrtVolAbs = 0.0;
            }
        }

        private void tBoxVoltagePercent_TextChanged(object sender, EventArgs e)
        {
            string text = this.tBoxVoltagePercent.Text;
            if (Regex.Matches(text, "\\.").Count > 1)
            {
                // This is the same second-dot trim as in the absolute-value handler.
                int length = text.IndexOf('.', text.IndexOf('.') + 1);
                text = text.Substring(0, length);
                this.tBoxVoltagePercent.Text = text;
            }
            if (this.cBoxVoltageProtect.Checked)
            {
                // The percentage is a plain number, shown and read without a unit.
                this.m_ProfProtectParam.dTelletia_PrtVolPerCentage = Misc.ChangeToValue(text, EnumUnitType.eUnit_None);
                this.m_ProfProtectParam.bTelletia_PrtVolProtect = true;
            }
            else
            {
                this.m_ProfProtectParam.bTelletia_PrtVolProtect = false;
                this.m_ProfProtectParam.dTelletia_PrtVolPerCentage = 0.0;
            }
        }

        private void tBoxCurrentPercent_TextChanged(object sender, EventArgs e)
        {
            string text = this.tBoxCurrentPercent.Text;
            if (Regex.Matches(text, "\\.").Count > 1)
            {
                int length = text.IndexOf('.', text.IndexOf('.') + 1);
                text = text.Substring(0, length);
                this.tBoxCurrentPercent.Text = text;
            }
            // Current protection has its own check box and flag, independent of the voltage ones.
            if (this.cBoxCurrProtect.Checked)
            {
                this.m_ProfProtectParam.dTelletia_CCPrtCurPerCentage = Misc.ChangeToValue(text, EnumUnitType.eUnit_None);
                this.m_ProfProtectParam.bTelletia_CCPrtCurProtect = true;
            }
            else
            {
                this.m_ProfProtectParam.bTelletia_CCPrtCurProtect = false;
                this.m_ProfProtectParam.dTelletia_CCPrtCurPerCentage = 0.0;
            }
        }
    }
}
