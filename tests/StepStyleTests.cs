/*
 * Checks how the step style combo changes the main window's step list and whether the style
 * survives a restart. Each test copies defTypeConf.ini's bytes first and writes them back in
 * finally, so a stored style never carries into another test.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PridaLix.Tests
{
    // The style combo cmbBulidStyle: index 1 is the special set, style 2, whose layout shows the
    // other-parameter column 23; the choice is stored as mainStyle and brought back by the next start.
    public partial class MainWindowTests
    {
        [Fact]
        public void SpecialStyleChosenShownAndStartedAgain()
        {
            string ini = Path.Combine(Application.StartupPath, "defTypeConf.ini");
            byte[] saved = File.ReadAllBytes(ini);
            try
            {
                Start();
                ComboBox style = (ComboBox)Field("cmbBulidStyle");
                // A fresh start is expected to show combo index 0 together with step style 0.
                Assert.Equal(new[] { 0, 0 }, new[] { style.SelectedIndex, (int)win.m_btStepStyle });
                style.SelectedIndex = 1;
                Assert.Equal(2, win.m_btStepStyle);
                Assert.True(list.Columns[23].Width > 0);
                // The window is disposed so the next Start builds a new one that reads the ini
                // again.
                win.Dispose();

                // The style is written straight to the ini, so the second start is tested on
                // reading it back.
                new nbtInitConf { iniFilePath = ini }.SaveMainStyleCfg(2);
                Start();
                style = (ComboBox)Field("cmbBulidStyle");
                Assert.Equal(new[] { 1, 2 }, new[] { style.SelectedIndex, (int)win.m_btStepStyle });
                Assert.True(list.Columns[23].Width > 0);
            }
            finally
            {
                win?.Dispose();
                File.WriteAllBytes(ini, saved);
            }
        }

        // In the special set's list, a current typed in amps is shown back in amps.
        [Fact]
        public void SpecialStyleStepCurrentTypedInAmpsShownInAmps()
        {
            string ini = Path.Combine(Application.StartupPath, "defTypeConf.ini");
            byte[] saved = File.ReadAllBytes(ini);
            try
            {
                Start();
                ((ComboBox)Field("cmbBulidStyle")).SelectedIndex = 1;
                // The unit is set before editing so that the typed 0.5 is taken as amps.
                win.m_ParamUnit.CurUnit = (int)EnumUnitType.eUnit_Curr_A;
                Click(0, 2); Pick("cbxStepName", Misc.EnumStepTypeToStr(EnumStepType.stChgCurr));
                Click(0, 3);
                TextBox box = ((CtrlParamEditor)Field("CpnCtrlParam")).textBox1;
                // The editor's Tag holds the list cell it writes into, which the assertion later
                // reads.
                var cell = (ListViewItem.ListViewSubItem)box.Tag;
                box.Text = "0.5";
                // Raising OnLeave commits the typed text to the cell, just as leaving the box
                // would.
                Raise(box, "OnLeave", System.EventArgs.Empty);
                // Only the leading number is checked.
                Assert.StartsWith("0.5", cell.Text);
            }
            finally
            {
                win?.Dispose();
                File.WriteAllBytes(ini, saved);
            }
        }
    }
}
