/*
 * Drives the step dialogs directly: each test builds a dialog with the arguments a caller passes,
 * shows it so its controls exist, fills private text boxes and list cells found by reflection,
 * runs the private OK or other handler with a null sender and EventArgs.Empty, then reads the
 * result field. Field, Call and Click are the reflection helpers every test shares. Where a
 * handler raises a modal message box, a 200 ms WinForms timer closes any other modal form so the
 * call returns. The assertions pin unit conversions: milliseconds into seconds plus nanoseconds,
 * amps into milliamps, and scan speeds into wave-point times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OfficeOpenXml;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    /// <summary>
    /// The step dialogs as the step list drives them: built with the caller's arguments, shown,
    /// their inputs filled, their OK handler run, and the result read where the caller reads it.
    /// </summary>
    public class StepDialogTests
    {
        /// <summary>
        /// Lets the helpers reach private fields and handlers as well as public ones.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field shows up as a
        /// NullReferenceException here, and a wrong type argument as an InvalidCastException.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>
        /// The method is looked up by name alone, so an overloaded name makes GetMethod throw
        /// AmbiguousMatchException; exceptions from the handler arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        /// <summary>
        /// Calls an event handler the way a button click would, but with a null sender.
        /// </summary>
        static void Click(object o, string handler)
        {
            Call(o, handler, null, EventArgs.Empty);
        }

        [Fact]
        public void DcrStepIsStoredInMilliampsAndMillisecondsAndShownAgain()
        {
            // Currents are entered in amps here, so the 0.5 and 1.5 typed below are expected back
            // as 500 and 1500.
            var unit = new ChlParamUnitVal(0);
            unit.CurUnit = (int)EnumUnitType.eUnit_Curr_A;
            var constVar = new ConstomVarS();
            var names = new List<ParamName>();
            var dlg = new DCRConfWindow(new st_DCRPrm(0), new MsgSubPackTAddS(), ref constVar, ref names, 0, unit, false);
            dlg.Show();
            // Times are typed in milliseconds: 1500 ms must become dwS 1 and dwNS 500000000, 100
            // ms dwNS 100000000, and 20 ms dwNS 20000000.
            Field<TextBox>(dlg, "itxtPulseOneTime").Text = "1500";
            Field<TextBox>(dlg, "itxtPulseOneCurr").Text = "0.5";
            Field<TextBox>(dlg, "itxtRestTime").Text = "100";
            Field<TextBox>(dlg, "itxtPulseTwoTime").Text = "20";
            Field<TextBox>(dlg, "itxtPulseTwoCurr").Text = "1.5";
            Click(dlg, "btnDRCOK_Click");
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            st_DCRPrm prm = dlg.m_stDCRPrm;
            dlg.Close();
            Assert.Equal(1u, prm.tmDCRPulse1.dwS);
            Assert.Equal(500000000u, prm.tmDCRPulse1.dwNS);
            Assert.Equal(100000000u, prm.tmRest.dwNS);
            Assert.Equal(20000000u, prm.tmDCRPulse2.dwNS);
            Assert.Equal(500f, prm.fDCRCurr1);
            Assert.Equal(1500f, prm.fDCRCurr2);

            // A second dialog built from the stored parameters must show the same millisecond
            // texts, so the split seconds and nanoseconds convert back to 1500.
            var again = new DCRConfWindow(prm, new MsgSubPackTAddS(), ref constVar, ref names, 0, unit, false);
            again.Show();
            Assert.Equal("1500", Field<TextBox>(again, "itxtPulseOneTime").Text);
            Assert.Equal("20", Field<TextBox>(again, "itxtPulseTwoTime").Text);
            again.Close();
        }

        [Fact]
        public void PulseRowsAndLoopCountReachThePulseStep()
        {
            var constVar = new ConstomVarS();
            var names = new List<ParamName>();
            var dlg = new PulseConfWindow(new st_PulsePrm(16), new MsgSubPackTAddS(), ref constVar, ref names, 0, new ChlParamUnitVal(0), false);
            dlg.setTestInfo("", "", "", 0, 0);
            dlg.Show();
            var list = Field<ListView>(dlg, "pulseList");
            // Cell texts are set directly and itemEditEnd commits each row as an in-place editor
            // would; row 1's 1234.5 ms is expected back as 1 s and 234500000 ns.
            list.Items[0].SubItems[1].Text = "500";
            list.Items[0].SubItems[2].Text = "10";
            Call(dlg, "itemEditEnd", 0);
            list.Items[1].SubItems[1].Text = "300";
            list.Items[1].SubItems[2].Text = "1234.5";
            Call(dlg, "itemEditEnd", 1);
            // Insert with no row selected does nothing.
            Click(dlg, "menuItemInsert_Click");
            // Deleting the first empty row, which the menu allows, leaves both rows in place.
            list.Items[2].Selected = true;
            Click(dlg, "menuItemDelLine_Click");
            // A cleared count box falls back to 1000 cycles when focus leaves it.
            Field<TextBox>(dlg, "tBoxCycleCount").Text = "";
            // Calling the Leave handler is what applies the fallback, since no focus change
            // happens in this test.
            Click(dlg, "tBoxCycleCount_Leave");
            Assert.Equal("1000", Field<TextBox>(dlg, "tBoxCycleCount").Text);
            // A cleared record-gap box is refused with a message, which this closes, not thrown on.
            var closer = new Timer { Interval = 200 };
            // Each tick closes the first modal form other than the dialog, so the message box
            // raised inside the OK handler does not block the call.
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) { if (f != dlg && f.Modal) { f.Close(); return; } } };
            closer.Start();
            Field<TextBox>(dlg, "tBoxPulseCycleRecGaps").Text = "";
            Click(dlg, "btnPulseConfOK_Click");
            closer.Stop();
            // The refused OK leaves the result unset, and the same dialog is then accepted with a
            // count of 3 and a record gap of 1, giving dwCycle 3 and two pulse rows.
            Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            Field<TextBox>(dlg, "tBoxCycleCount").Text = "3";
            Field<TextBox>(dlg, "tBoxPulseCycleRecGaps").Text = "1";
            Click(dlg, "btnPulseConfOK_Click");
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            st_PulsePrm pulse = dlg.m_stPulse;
            dlg.Close();
            Assert.Equal(2ul, pulse.dwPulseCount);
            Assert.Equal(3ul, pulse.dwCycle);
            Assert.Equal(500f, pulse.pulseProfile[0].fValue);
            Assert.Equal(300f, pulse.pulseProfile[1].fValue);
            Assert.Equal(10000000u, pulse.pulseProfile[0].tmTime.dwNS);
            Assert.Equal(1u, pulse.pulseProfile[1].tmTime.dwS);
            Assert.Equal(234500000u, pulse.pulseProfile[1].tmTime.dwNS);
        }

        [Fact]
        public void QuickInputFillsTheScanTableAndEachCycleBecomesThreeWavePoints()
        {
            // The quick-input window is used on its own first; the Leave handlers are called after
            // typing so each box's text is taken into the window's public fields.
            var assist = new CVInputAssitWindow();
            assist.Show();
            Field<TextBox>(assist, "itxt_InitialSpeed").Text = "100";
            Field<TextBox>(assist, "itxt_StepSize").Text = "100";
            Field<TextBox>(assist, "itxt_Cycles").Text = "2";
            Field<TextBox>(assist, "itxt_SpeedCnt").Text = "2";
            Click(assist, "itxt_InitialSpeed_Leave");
            Click(assist, "itxt_StepSize_Leave");
            Click(assist, "itxt_Cycles_Leave");
            Click(assist, "itxt_SpeedCnt_Leave");
            Click(assist, "btnOk_Click");
            Assert.Equal(DialogResult.OK, assist.DialogResult);
            assist.Close();

            // Limits of 2.5 V and 4.5 V give a span of 2000 mV for the sweeps traced below.
            var cv = new st_CVPrm(256);
            cv.fVoltUpper = 4.5f;
            cv.fVoltLower = 2.5f;
            var dlg = new CVConfWindow(cv, new ChlParamUnitVal(0), 5f, false);
            dlg.Show();
            foreach (string name in new[] { "fInitialSpeed", "fStepSize", "uCyc", "uSpeedCnt" })
            {
                // The four values the assist window took are copied into the scan dialog's private
                // fields of the same names, and AutoCreateScaningSpeed builds the speed table from
                // them: start 100 plus one step of 100 gives speeds 100 and 200.
                dlg.GetType().GetField(name, Any).SetValue(dlg, assist.GetType().GetField(name).GetValue(assist));
            }
            dlg.AutoCreateScaningSpeed();
            Click(dlg, "btnOK_Click");
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            var stCV = Field<st_CVPrm>(dlg, "m_stCV");
            Assert.Equal(2u, stCV.uScanSpeedCnt);
            Assert.Equal(200f, stCV.CVScanPrm[1].fScanSpeed);

            // 2000 mV at 100 and 200 mV/s: sweeps of 20 s and 10 s, up from the lower limit.
            var points = (System.Collections.IList)Field<object>(dlg, "m_VecWaveMsg");
            // Two speeds times two cycles times three points per cycle gives 12 points.
            Assert.Equal(12, points.Count);
            var times = new List<ulong>();
            var volts = new List<double>();
            foreach (object p in points)
            {
                times.Add((ulong)p.GetType().GetField("time").GetValue(p));
                volts.Add(Convert.ToDouble(p.GetType().GetField("NumSwgK").GetValue(p)));
            }
            // Each cycle starts at time 0 and each of its next two points takes one sweep; the
            // first two voltages run from the lower limit to the upper one.
            Assert.Equal(new ulong[] { 0, 20, 20, 0, 20, 20, 0, 10, 10, 0, 10, 10 }, times);
            Assert.Equal(2.5, volts[0], 3);
            Assert.Equal(4.5, volts[1], 3);
            dlg.Close();
        }

        [Fact]
        public void ScanWhoseSweepsTakeUnderASecondIsPreviewedAndAccepted()
        {
            var cv = new st_CVPrm(256);
            cv.fVoltUpper = 4.2f;
            cv.fVoltLower = 4.1f;
            var dlg = new CVConfWindow(cv, new ChlParamUnitVal(0), 5f, false);
            dlg.Show();
            // 100 mV at 1000 mV/s: each sweep takes 0.1 s, so no time step is a whole second.
            dlg.GetType().GetField("fInitialSpeed", Any).SetValue(dlg, 1000f);
            dlg.GetType().GetField("uCyc", Any).SetValue(dlg, 1u);
            dlg.GetType().GetField("uSpeedCnt", Any).SetValue(dlg, 1u);
            dlg.AutoCreateScaningSpeed();
            Click(dlg, "btnOK_Click");
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.Equal(1000f, Field<st_CVPrm>(dlg, "m_stCV").CVScanPrm[0].fScanSpeed);
            dlg.Close();
        }

        /// <summary>
        /// Runs the load path a caller takes: LoadSIM for a text file or LoadSIM_Excel for a named
        /// sheet, then passes the count and flag that call hands back into m_nTransCnt and
        /// UpdateDataAndWave before OK; 1997287 is passed both as the buffer size and as the limit.
        /// </summary>
        static winFormAddSIMLoad LoadSimFile(string path, string sheet)
        {
            float[] data = new float[1997287];
            int count = 0;
            uint unit = 0;
            var dlg = new winFormAddSIMLoad("", new SIMFile(), ref data, ref count, ref unit, 5000f, 5000f);
            dlg.Show();
            dlg.m_strFile = path;
            // The sheet name, when given, sits second, so the count and flag are the third- and
            // second-last arguments in both forms.
            object[] args = sheet == null
                ? new object[] { path, data, 0, false, 1997287 }
                : new object[] { path, sheet, data, 0, false, 1997287 };
            Assert.True((bool)Call(dlg, sheet == null ? "LoadSIM" : "LoadSIM_Excel", args));
            // Reflection copies by-reference results back into the args array, which is where the
            // count and flag are read from.
            dlg.m_nTransCnt = (int)args[args.Length - 3];
            Call(dlg, "UpdateDataAndWave", (bool)args[args.Length - 2]);
            Click(dlg, "btn_OK_Click");
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            dlg.Close();
            return dlg;
        }

        [Fact]
        public void TextProfileInMilliampsIsReadWithItsPeriodAndGapsFilled()
        {
            string path = Path.Combine(Path.GetTempPath(), "StepDialog_sim.txt");
            // The first line sets the cycle count to 4 and the header marks current in mA; each
            // later row is a time and a value.
            File.WriteAllLines(path, new[] { "_DEF_CycCnt 4", "Current(mA)", "0,100", "10,200", "20,300", "40,500" });
            var dlg = LoadSimFile(path, null);
            // The smallest gap, 10, becomes the period; the gap from 20 to 40 is filled with one
            // extra point repeating 300, giving five points.
            Assert.Equal(5, dlg.m_nTransCnt);
            Assert.Equal(new float[] { 100, 200, 300, 300, 500 }, new ArraySegment<float>(dlg.m_fData, 0, 5));
            Assert.Equal((uint)eSIMUnit.UnitMA, dlg.m_uSIMUnit);
            Assert.Equal((uint)eSIMMode.ModeCurr, dlg.stSIMPros.nMode);
            Assert.Equal(10u, dlg.stSIMPros.nPeriod);
            Assert.Equal(4u, dlg.stSIMPros.nCycCnt);
        }

        [Fact]
        public void WorkbookProfileInAmpsWithSecondsIsStoredInMilliamps()
        {
            string path = Path.Combine(Path.GetTempPath(), "StepDialog_sim.xlsx");
            File.Delete(path);
            using (var package = new ExcelPackage(new FileInfo(path)))
            {
                // Times here are in seconds: gaps of 0.1 s and 0.2 s give a period of 100, the 0.2
                // s gap adds one point repeating 2 A, and the amps are stored as 1500, 2000, 2000,
                // 2500 while the unit stays recorded as A.
                var sheet = package.Workbook.Worksheets.Add("Profile");
                sheet.Cells[1, 1].Value = "Time";
                sheet.Cells[1, 2].Value = "Current(A)";
                double[,] rows = { { 0, 1.5 }, { 0.1, 2 }, { 0.3, 2.5 } };
                for (int i = 0; i < 3; i++)
                {
                    sheet.Cells[i + 2, 1].Value = rows[i, 0];
                    sheet.Cells[i + 2, 2].Value = rows[i, 1];
                }
                package.Save();
            }
            var dlg = LoadSimFile(path, "Profile");
            Assert.Equal(4, dlg.m_nTransCnt);
            Assert.Equal(new float[] { 1500, 2000, 2000, 2500 }, new ArraySegment<float>(dlg.m_fData, 0, 4));
            Assert.Equal((uint)eSIMUnit.UnitA, dlg.m_uSIMUnit);
            Assert.Equal(100u, dlg.stSIMPros.nPeriod);
        }

        [Fact]
        public void ProfileWithTooLongAGapOrAWordForAValueIsRefused()
        {
            float[] data = new float[1997287];
            int count = 0;
            uint unit = 0;
            // Each refusal is reported in a message box, which this closes.
            using (var dlg = new winFormAddSIMLoad("", new SIMFile(), ref data, ref count, ref unit, 5000f, 5000f))
            using (var closer = new Timer { Interval = 200 })
            {
                dlg.Show();
                closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) { if (f != dlg && f.Modal) { f.Close(); return; } } };
                closer.Start();
                // A jump of three million steps needs more points than the dialog holds; "None" is
                // no number.
                string path = Path.Combine(Path.GetTempPath(), "StepDialog_refused.txt");
                // Each bad file must make LoadSIM return false rather than throw.
                foreach (string last in new[] { "30000000,300", "20,None", "None" })
                {
                    File.WriteAllLines(path, new[] { "0,100", "10,200", last });
                    Assert.False((bool)Call(dlg, "LoadSIM", path, data, 0, false, 1997287));
                }
                string book = Path.Combine(Path.GetTempPath(), "StepDialog_refused.xlsx");
                File.Delete(book);
                using (var package = new ExcelPackage(new FileInfo(book)))
                {
                    package.Workbook.Worksheets.Add("Gap").Cells["A1"].LoadFromArrays(new[] { new object[] { 0, 1.5 }, new object[] { 0.1, 2 }, new object[] { 300000, 2.5 } });
                    package.Workbook.Worksheets.Add("Word").Cells["A1"].LoadFromArrays(new[] { new object[] { 0, 1.5 }, new object[] { 0.1, "None" } });
                    package.Save();
                }
                foreach (string sheet in new[] { "Gap", "Word" })
                {
                    Assert.False((bool)Call(dlg, "LoadSIM_Excel", book, sheet, data, 0, false, 1997287));
                }
            }
        }

        [Fact]
        public void OtherParamDialogWritesAProtectionLimitBackOnOkOnly()
        {
            // Each of these dialog tests gives the main window an editor and one parameter name
            // before building winFormStepOtherParam, and fills keys 10 to 22 of the dictionary
            // with false.
            var main = new mainWindow();
            main.dftStyleWindow = new ucDefaultStepStyleWindow(main);
            main.m_vcParamNameS.Add(new ParamName());
            var dict = new Dictionary<int, bool>();
            for (int i = 10; i <= 22; i++)
            {
                dict[i] = false;
            }
            // Run once with Cancel and once with OK, each time on a fresh list whose current step
            // has an upper voltage limit of 4.2.
            foreach (bool bOk in new[] { false, true })
            {
                var steps = new List<StepInfoT>();
                var step = new StepInfoT();
                step.btStepType = EnumStepType.stChgCurr;
                step.wStepLineID = 1;
                step.dwStepID = 1;
                step.dPrtVoltUpperValue = 4.2;
                steps.Add(step);
                var dlg = new winFormStepOtherParam(new MsgSubPackTAddS(), new ConstomVarS(), 0, steps, new ChlParamUnitVal(0),
                    new CDefPrmPrt(), false, 0, new SetSMBStS(), main.dftStyleWindow, dict);
                dlg.Show();
                var list = Field<ListView>(dlg, "listView_PrtRecParam");
                // The last row of listView_PrtRecParam is expected to show that limit in column 2,
                // which is the cell then edited.
                int row = list.Items.Count - 1;
                Assert.Equal("4.2", list.Items[row].SubItems[2].Text);
                Field<TabControl>(dlg, "tabControl1").SelectedIndex = 2;
                string value = "4.3";
                // saveTextTCfgData gets the row, column and text as an in-place editor would pass
                // them, with the third tab selected; only OK may carry 4.3 into the caller's step.
                Call(dlg, "saveTextTCfgData", row, 2, value);
                Click(dlg, bOk ? "button_OK_Click" : "button_Cancel_Click");
                Assert.Equal(bOk ? 4.3 : 4.2, steps[0].dPrtVoltUpperValue, 3);
            }
        }

        [Fact]
        public void OtherParamDialogTakesTheBlankEndConditionOnTheLastStep()
        {
            var main = new mainWindow();
            main.dftStyleWindow = new ucDefaultStepStyleWindow(main);
            main.m_vcParamNameS.Add(new ParamName());
            var dict = new Dictionary<int, bool>();
            for (int i = 10; i <= 22; i++)
            {
                dict[i] = false;
            }
            var steps = new List<StepInfoT>();
            foreach (EnumStepType type in new[] { EnumStepType.stRest, EnumStepType.stConditionAdd, EnumStepType.stRest })
            {
                var step = new StepInfoT();
                step.btStepType = type;
                // Rest, added condition, rest; the constructor gets 2 here where the other tests
                // pass 0, and the test expects its edits on the last step.
                step.wStepLineID = steps.Count + 1;
                steps.Add(step);
            }
            var dlg = new winFormStepOtherParam(new MsgSubPackTAddS(), new ConstomVarS(), 0, steps, new ChlParamUnitVal(0),
                new CDefPrmPrt(), false, 2, new SetSMBStS(), main.dftStyleWindow, dict);
            dlg.Show();
            // A click on the condition cell of the empty row opens the condition list; its blank
            // entry is picked and the editor left.
            var list = Field<ListView>(dlg, "listView_EndCond");
            int h = list.Columns[0].ImageList.ImageSize.Height;
            // The handler gets EventArgs.Empty, so the click position comes from m_PointMouse:
            // five pixels into the second column, and one and a half small-image heights below the
            // list's top margin plus 2.
            dlg.GetType().GetField("m_PointMouse", Any).SetValue(dlg, new System.Drawing.Point(list.Columns[0].Width + 5, 2 + list.Margin.Top + h + h / 2));
            Call(dlg, "listView_EndCond_Click", list, EventArgs.Empty);
            var cbx = Field<ComboBox>(dlg, "cbxStopCond");
            cbx.SelectedIndex = 0;
            Call(dlg, "stepInfoCtrl_Leave", cbx, null);
            Click(dlg, "button_OK_Click");
            Assert.Equal(3, steps.Count);
            // Picking the blank entry leaves slot 0 of the last step's stop conditions null, and
            // no step is added or removed.
            Assert.Null(steps[2].m_vcStopParamS.m_vcStopCondParam[0]);
        }

        [Fact]
        public void OtherParamDialogResetsTheStopConditionOnCtrlDOnly()
        {
            var main = new mainWindow();
            main.dftStyleWindow = new ucDefaultStepStyleWindow(main);
            main.m_vcParamNameS.Add(new ParamName());
            var dict = new Dictionary<int, bool>();
            for (int i = 10; i <= 22; i++)
            {
                dict[i] = false;
            }
            var steps = new List<StepInfoT>();
            var step = new StepInfoT();
            step.btStepType = EnumStepType.stRest;
            step.wStepLineID = 1;
            steps.Add(step);
            var dlg = new winFormStepOtherParam(new MsgSubPackTAddS(), new ConstomVarS(), 0, steps, new ChlParamUnitVal(0),
                new CDefPrmPrt(), false, 0, new SetSMBStS(), main.dftStyleWindow, dict);
            dlg.Show();
            var list = Field<ListView>(dlg, "listView_EndCond");
            int h = list.Columns[0].ImageList.ImageSize.Height;
            dlg.GetType().GetField("m_PointMouse", Any).SetValue(dlg, new System.Drawing.Point(list.Columns[0].Width + 5, 2 + list.Margin.Top + h + h / 2));
            Call(dlg, "listView_EndCond_Click", list, EventArgs.Empty);
            var cbx = Field<ComboBox>(dlg, "cbxStopCond");
            cbx.SelectedIndex = 1;
            try
            {
                // Ctrl+C, then a plain D: the condition stays as picked and its editor open.
                Call(dlg, "cbxStopCond_KeyDown", cbx, new KeyEventArgs(Keys.Control | Keys.C));
                Call(dlg, "cbxStopCond_KeyDown", cbx, new KeyEventArgs(Keys.D));
                Assert.Equal(1, cbx.SelectedIndex);
                // Ctrl+D resets it to the first entry and commits it, which closes the editor.
                Call(dlg, "cbxStopCond_KeyDown", cbx, new KeyEventArgs(Keys.Control | Keys.D));
                // Committing hides the combo box, which is the only effect checked here.
                Assert.False(cbx.Visible);
            }
            finally
            {
                // Closed in finally so a failed assertion still closes the shown dialog.
                dlg.Close();
            }
        }

        // The percentages are shown as plain numbers; the load writes them back unchanged, also
        // where voltages are shown in mV and currents in A.
        [Fact]
        public void SpecialProtectionKeepsItsPercentagesOnLoad()
        {
            var data = new bts_DATA_EDITOR();
            data.bts_DATA_EDITOR_init();
            data.bTelletia_CCPrtCurProtect = true;
            data.dTelletia_CCPrtCurPerCentage = 5;
            data.bTelletia_PrtVolProtect = true;
            data.dTelletia_PrtVolPerCentage = 10;
            // BTS_vcUnit is shared static state, so the current unit is saved here and both
            // entries are set back in finally, voltage to V and current to the saved unit.
            EnumUnitType curr = Misc.BTS_vcUnit[(int)EnumUnitType.eUnit_Curr];
            Misc.BTS_vcUnit[(int)EnumUnitType.eUnit_Volt] = EnumUnitType.eUnit_Volt_mV;
            Misc.BTS_vcUnit[(int)EnumUnitType.eUnit_Curr] = EnumUnitType.eUnit_Curr_A;
            try
            {
                // Show runs the dialog's load with voltage in mV and current in A; its fields are
                // read after Close.
                var dlg = new TELLETIAConfWindow(ref data, false);
                dlg.Show();
                dlg.Close();
                Assert.Equal("5", Field<TextBox>(dlg, "tBoxPercentageValue").Text);
                Assert.Equal(5, dlg.m_telletiaData.dTelletia_CCPrtCurPerCentage);
                Assert.Equal(10, dlg.m_telletiaData.dTelletia_PrtVolPerCentage);

                // The step's protection dialog shows and keeps them the same way.
                var prt = new ProfessialProtectParam { bTelletia_CCPrtCurProtect = true, dTelletia_CCPrtCurPerCentage = 5, bTelletia_PrtVolProtect = true, dTelletia_PrtVolPerCentage = 10 };
                // winFormProtectParam takes the protection by ref; after Show and Close its
                // percentages must still be 5 and 10, shown as plain numbers.
                var prtDlg = new winFormProtectParam(new StepInfoT(), ref prt);
                prtDlg.Show();
                prtDlg.Close();
                Assert.Equal(new[] { "10", "5" }, new[] { Field<TextBox>(prtDlg, "tBoxVoltagePercent").Text, Field<TextBox>(prtDlg, "tBoxCurrentPercent").Text });
                Assert.Equal(new[] { 5.0, 10.0 }, new[] { prt.dTelletia_CCPrtCurPerCentage, prt.dTelletia_PrtVolPerCentage });
            }
            finally
            {
                Misc.BTS_vcUnit[(int)EnumUnitType.eUnit_Volt] = EnumUnitType.eUnit_Volt_V;
                Misc.BTS_vcUnit[(int)EnumUnitType.eUnit_Curr] = curr;
            }
        }

        /// <summary>
        /// Builds a check window holding one error record per given type, each at row 3, column 5;
        /// the other constructor arguments stay fixed.
        /// </summary>
        static stepCheckWindow CheckWindow(params byte[] errTypes)
        {
            var errs = new List<st_ErrorRcr>();
            foreach (byte type in errTypes)
            {
                var err = new st_ErrorRcr("");
                err.strErrType = type;
                err.strStepRow = 3;
                err.strStepCol = 5;
                err.strError = "step 3";
                errs.Add(err);
            }
            var win = new stepCheckWindow(true, true, true, false, errs, false, 0, "");
            win.Show();
            return win;
        }

        [Fact]
        public void AnErrorBlocksTheStartAndOnlyWarningsLetItStartAfterIgnoring()
        {
            // With types 2 and 1 together, both Start and the ignore box stay disabled.
            var blocked = CheckWindow(2, 1);
            Assert.False(Field<Button>(blocked, "btnStart").Enabled);
            Assert.False(Field<CheckBox>(blocked, "checkboxNoWarning").Enabled);
            blocked.Close();

            // With only type 2, Start stays disabled until the ignore box is checked, and clicking
            // it then sets m_bStart.
            var warned = CheckWindow(2);
            var btnStart = Field<Button>(warned, "btnStart");
            Assert.False(btnStart.Enabled);
            Field<CheckBox>(warned, "checkboxNoWarning").Checked = true;
            Assert.True(btnStart.Enabled);
            Click(warned, "btnStart_Click");
            Assert.True(warned.m_bStart);
            warned.Close();
        }
    }
}
