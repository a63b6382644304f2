using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    // The editor as Program starts it: mainWindow created and loaded, its step list (dftStyleWindow)
    // edited as a click on a cell and the Leave of the cell's editor edit it, then saved, loaded and
    // checked. The runner's own command line is the editor's: fewer than 11 entries, a standalone start.
    public partial class MainWindowTests
    {
        internal mainWindow win;
        ListView list;
        // The modal dialogs closed by CloseDialogsDuring: type name, then the step-check rows.
        readonly List<string> dialogs = new List<string>();

        internal void CloseDialogsDuring(Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal)
                    {
                        string rows = f.GetType().Name;
                        foreach (Control c in f.Controls.Find("listStepCheck", true))
                        {
                            foreach (ListViewItem item in ((ListView)c).Items)
                            {
                                rows += "\n" + RowText(item);
                            }
                        }
                        dialogs.Add(rows);
                        f.Close();
                        break;
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }

        static string RowText(ListViewItem item)
        {
            var cells = new List<string>();
            foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
            {
                cells.Add(sub.Text);
            }
            return string.Join("|", cells);
        }

        List<string> StepRows()
        {
            var rows = new List<string>();
            foreach (ListViewItem item in list.Items)
            {
                rows.Add(RowText(item));
            }
            return rows;
        }

        internal void Start()
        {
            CloseDialogsDuring(() => { win = new mainWindow(); win.Show(); });
            win.Location = new Point(0, 0);
            list = (ListView)Field("listDftStyleStepCfg");
        }

        object Field(string name)
        {
            return typeof(ucDefaultStepStyleWindow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(win.dftStyleWindow);
        }

        static void Raise(Control c, string onEvent, EventArgs e)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        // A left click on a cell of the step list: the pointer over the cell, then MouseDown and Click.
        internal void Click(int row, int col)
        {
            Rectangle item = list.Items[row].Bounds;
            int x = list.Columns[col].Width / 2;
            for (int i = 0; i < col; i++)
            {
                x += list.Columns[i].Width;
            }
            Cursor.Position = list.PointToScreen(new Point(x, item.Top + item.Height / 2));
            Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Raise(list, "OnClick", EventArgs.Empty);
        }

        internal void Pick(string editor, string text)
        {
            ComboBox box = (ComboBox)Field(editor);
            Assert.True(box.Visible);
            int i = 0;
            while (!box.Items[i].ToString().StartsWith(text)) i++;
            box.SelectedIndex = i;
            Raise(box, "OnLeave", EventArgs.Empty);
        }

        internal void Type(string editor, string text)
        {
            TextBox box = (TextBox)Field(editor);
            Assert.True(box.Visible);
            box.Text = text;
            Raise(box, "OnLeave", EventArgs.Empty);
        }

        // Rest, a constant-current charge of 500 cut off at 4.2 V, and a cycle back to cycleStart three times.
        internal void BuildPlan(string cycleStart)
        {
            Click(0, 2); Pick("cbxStepName", Misc.EnumStepTypeToStr(EnumStepType.stRest));
            Click(2, 2); Pick("cbxStepName", Misc.EnumStepTypeToStr(EnumStepType.stChgCurr));
            Click(2, 4); Type("txtStepParam", "500");
            Click(2, 5); Pick("cbxStopCond", Misc.EnumUnitTypeToStr(EnumUnitType.eUnit_Volt));
            Click(2, 6); Pick("cbxStopOpr", ">=");
            Click(2, 7); Type("txtStopOpr", "4.2");
            Click(4, 2); Pick("cbxStepName", Misc.EnumStepTypeToStr(EnumStepType.stCycle));
            Click(4, 4); Type("txtStepParam", cycleStart);
            Click(5, 4); Type("txtStepParam", "3");
        }

        [Fact]
        public void PlanBuiltInStepListSavedAndLoadedBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "MainWindow_plan.njob");
            File.Delete(file);
            Start();
            BuildPlan("1");
            List<string> built = StepRows();
            string[] rest = built[0].Split('|'), charge = built[2].Split('|'), cycle = built[4].Split('|'), count = built[5].Split('|');
            Assert.Equal(new[] { "1", Misc.EnumStepTypeToStr(EnumStepType.stRest), "2", Misc.EnumStepTypeToStr(EnumStepType.stChgCurr), "500", ">=", "4.2", "3", Misc.EnumStepTypeToStr(EnumStepType.stCycle), "1", "3" },
                new[] { rest[1], rest[2], charge[1], charge[2], charge[4], charge[6], charge[7], cycle[1], cycle[2], cycle[4], count[4] });
            Assert.StartsWith(Misc.EnumUnitTypeToStr(EnumUnitType.eUnit_Volt), charge[5]);
            // The main window's Save checks the plan first, within the ranges of the shipped ini.
            CloseDialogsDuring(() => Assert.True(win.dftStyleWindow.stepsParamsCheck(false, false, true, false)));
            // A date-time variable whose text is shorter than the 8 chars its init value takes.
            win.m_AddConstomVarS.m_vcConstomVar.Add(new ConstomVar { m_vcchName = "rtc1".ToCharArray(), m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar, m_btValueType = TagValueType.eValue_sRTC, m_vcchExpStr = new char[0] });
            CloseDialogsDuring(() => Assert.True(win.dftStyleWindow.saveStepFile(file)));
            // A name longer than the plan's 64-byte file-name field is saved as well.
            CloseDialogsDuring(() => Assert.True(win.dftStyleWindow.saveStepFile(Path.Combine(Path.GetTempPath(), new string('p', 70) + ".njob"))));
            win.Dispose();

            Start();
            CloseDialogsDuring(() => Assert.True(win.dftStyleWindow.loadStepFile(file)));
            Assert.Empty(dialogs);
            Assert.Equal(built, StepRows());
            win.Dispose();
        }

        [Fact]
        public void NominalCapacityInMilliampHoursSavedAndShownBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "MainWindow_capacity.njob");
            File.Delete(file);
            Start();
            win.m_ParamUnit.CapUnit = (int)EnumUnitType.eUnit_mAh;
            BuildPlan("1");
            ((TextBox)Field("itxtNominalCapacity")).Text = "2000";
            CloseDialogsDuring(() => Assert.True(win.dftStyleWindow.saveStepFile(file)));
            win.Dispose();

            Start();
            win.m_ParamUnit.CapUnit = (int)EnumUnitType.eUnit_mAh;
            CloseDialogsDuring(() => Assert.True(win.dftStyleWindow.loadStepFile(file)));
            Assert.Equal("2000.0", ((TextBox)Field("itxtNominalCapacity")).Text);
            win.Dispose();
        }

        [Fact]
        public void CycleJumpingForwardRejectedByStepCheck()
        {
            Start();
            BuildPlan("4");
            ToolStripMenuItem check = (ToolStripMenuItem)Field("menuItemCheckSteps");
            string invalidStart = "|3|4|" + multLangMng.GetLangStr(EnumLangID.Include_StepDF_InvldStartID) + "\n";
            CloseDialogsDuring(check.PerformClick);
            Assert.StartsWith("stepCheckWindow\n", dialogs[0]);
            Assert.Contains(invalidStart, dialogs[0]);

            Click(4, 4); Type("txtStepParam", "1");
            CloseDialogsDuring(check.PerformClick);
            Assert.StartsWith("stepCheckWindow\n", dialogs[1]);
            Assert.DoesNotContain(invalidStart, dialogs[1]);
            win.Dispose();
        }

        // Text that is no number, typed in the cycle step's parameter cell, keeps the number the
        // cell had, as the delay cell keeps its delay.
        [Fact]
        public void CycleStepCellTextThatIsNoNumberKeepsItsValue()
        {
            Start();
            BuildPlan("1");
            Click(4, 4); Type("txtStepParam", "one");
            Assert.Equal("1", list.Items[4].SubItems[4].Text);
            win.Dispose();
        }

        // The save hands the edited cell its value in the unit the column shows, here amps.
        [Fact]
        public void StepCurrentTypedInAmpsGivenBackInAmps()
        {
            Start();
            win.m_ParamUnit.CurUnit = (int)EnumUnitType.eUnit_Curr_A;
            Click(0, 2); Pick("cbxStepName", Misc.EnumStepTypeToStr(EnumStepType.stChgCurr));
            Click(0, 4);
            var cell = (ListViewItem.ListViewSubItem)((TextBox)Field("txtStepParam")).Tag;
            Type("txtStepParam", "0.5");
            Assert.Equal(0.5, double.Parse(cell.Text));
            win.Dispose();
        }

        // A click in the voltage cut-off value cell opens the variable picker; given a custom
        // variable, as its double-click gives one, twice (the choice made again), the row and the
        // step keep the same variable ID.
        [Fact]
        public void CutOffVariablePickedInValueCellKeptByRowAndStep()
        {
            Start();
            BuildPlan("1");
            ConstomVar float1 = win.m_AddConstomVarS.gGetConstomVarByName("float1");
            var picker = new System.Windows.Forms.Timer { Interval = 200 };
            picker.Tick += (s, e) =>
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
                }
            };
            picker.Start();
            Click(2, 7);
            Raise((TextBox)Field("txtStopOpr"), "OnClick", EventArgs.Empty);
            Raise((TextBox)Field("txtStopOpr"), "OnClick", EventArgs.Empty);
            picker.Dispose();
            ITEM_VALUE_SINGLE row = ((List<ITEM_VALUE_SINGLE>)Field("m_dataAdv"))[2];
            StepInfoT step = ((List<StepInfoT>)Field("m_stepTCfg"))[2];
            Assert.Equal(step.m_vcStopParamS.m_vcStopCondParam[0].endCondValID, row.endCondValVarID);
            win.Dispose();
        }

        // A plain D after an earlier Ctrl key leaves the picked stop condition; only Ctrl+D resets it.
        [Fact]
        public void StopConditionResetOnlyByCtrlD()
        {
            Start();
            try
            {
                Click(0, 2); Pick("cbxStepName", Misc.EnumStepTypeToStr(EnumStepType.stChgCurr));
                Click(0, 5);
                ComboBox box = (ComboBox)Field("cbxStopCond");
                box.SelectedIndex = 1;
                Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
                Raise(box, "OnKeyDown", new KeyEventArgs(Keys.D));
                Assert.Equal(1, box.SelectedIndex);
            }
            finally { win.Dispose(); }
        }

        [Fact]
        public void StandaloneStartLeavesStartDisabled()
        {
            Start();
            // No message box: FindWindow found the window by its title BuildTestTool during Load.
            Assert.Empty(dialogs);
            Assert.False(win.Controls.Find("btnStartWork", true)[0].Enabled);
            win.Dispose();
        }

        [Fact]
        public void StartWithNjobArgumentOpensThatFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "MainWindow_start.njob");
            File.Delete(file);
            Start();
            BuildPlan("1");
            CloseDialogsDuring(() => Assert.True(win.dftStyleWindow.saveStepFile(file)));
            win.Dispose();

            // Opening a plan focuses its start step, whose number and type title the parameter panel.
            string title = multLangMng.GetLangStr(EnumLangID.BuildTest_gpbCurrStep) + ":     1 " + Misc.EnumStepTypeToStr(EnumStepType.stRest);
            Assert.Equal(IntPtr.Zero, mainWindow.FindWindow(null, title));
            string exe = Path.Combine(Application.StartupPath, "PridaLix.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + file + "\"") { UseShellExecute = false };
            using (Process editor = Process.Start(start))
            {
                try
                {
                    IntPtr found = IntPtr.Zero;
                    for (int i = 0; i < 120 && IntPtr.Zero == found && !editor.HasExited; i++)
                    {
                        Thread.Sleep(500);
                        found = mainWindow.FindWindow(null, title);
                    }
                    Assert.NotEqual(IntPtr.Zero, found);
                }
                finally
                {
                    if (!editor.HasExited)
                    {
                        editor.Kill();
                    }
                }
            }
        }
    }
}
