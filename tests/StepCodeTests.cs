using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    // The step code the editor writes (ucDefaultStepStyleWindow.StepSpecialParams.cs) read back by its own readCodeFile
    // (ucDefaultStepStyleWindow.StepCodeRead.cs), which loadStepFile calls: each command word must fall in a segment it places, else
    // Trace.Assert(false, "Error Type!! ").
    public class StepCodeTests
    {
        class Failures : TraceListener
        {
            internal readonly List<string> Messages = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { }
            public override void Fail(string message, string detail) { Messages.Add(message); }
        }

        [Fact]
        public void VariableCutOffAndPulseBlocksPlacedByReadCodeFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "StepCode_plan.njob");
            File.Delete(file);
            var f = new MainWindowTests();
            f.Start();
            // The two dialogs the cells open, given what a user enters there: choosing "other variable"
            // as cut-off opens the variable picker, whose double-click on a custom variable sets these
            // fields and OK; a pulse step's parameter cell opens its pulse table, whose cell edits fill
            // m_stPulse (one segment of 500 for 10 ms) before its OK button checks and takes it.
            ConstomVar float1 = f.win.m_AddConstomVarS.gGetConstomVarByName("float1");
            var dialogs = new Timer { Interval = 200 };
            dialogs.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is winFromSelConstom sel)
                    {
                        sel.m_btMode = 1;
                        sel.m_bSelSta = true;
                        sel.m_ConstomSel = float1;
                        sel.DialogResult = DialogResult.OK;
                        return;
                    }
                    if (form is PulseConfWindow pulse)
                    {
                        pulse.m_stPulse.dwPulseCount = 1;
                        pulse.m_stPulse.pulseProfile[0].fValue = 500;
                        pulse.m_stPulse.pulseProfile[0].tmTime.dwNS = 10000000;
                        ((Button)pulse.Controls.Find("btnPulseConfOK", true)[0]).PerformClick();
                        return;
                    }
                }
            };
            dialogs.Start();
            f.Click(0, 2); f.Pick("cbxStepName", Misc.EnumStepTypeToStr(EnumStepType.stChgCurr));
            f.Click(0, 4); f.Type("txtStepParam", "500");
            f.Click(0, 5); f.Pick("cbxStopCond", Misc.EnumUnitTypeToStr(EnumUnitType.eUnit_OtherVar));
            f.Click(0, 7); f.Type("txtStopOpr", "1");
            f.Click(2, 2); f.Pick("cbxStepName", Misc.EnumStepTypeToStr(EnumStepType.stPulse));
            f.Click(2, 3);
            dialogs.Dispose();

            var failures = new Failures();
            Trace.Listeners.Add(failures);
            try
            {
                f.CloseDialogsDuring(() => Assert.True(f.win.dftStyleWindow.stepsParamsCheck(false, false, true, false)));
                f.CloseDialogsDuring(() => Assert.True(f.win.dftStyleWindow.saveStepFile(file)));
                f.CloseDialogsDuring(() => Assert.True(f.win.dftStyleWindow.loadStepFile(file)));
            }
            finally
            {
                Trace.Listeners.Remove(failures);
            }
            Assert.Empty(failures.Messages);
            ListView list = (ListView)f.win.Controls.Find("listDftStyleStepCfg", true)[0];
            Assert.Equal(new[] { "float1", "1", Misc.EnumStepTypeToStr(EnumStepType.stPulse) },
                new[] { list.Items[0].SubItems[5].Text, list.Items[0].SubItems[7].Text, list.Items[2].SubItems[2].Text });
            f.win.Dispose();
        }
    }
}
