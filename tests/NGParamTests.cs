using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PridaLix.Tests
{
    // An NG row on a bus signal: source 2, as winFormNGParamters sets it for a picked DBC signal.
    public class NGParamTests
    {
        [Fact]
        public void NGRowOnBusSignalSavedWithSignalIdAndFloatLimitConstants()
        {
            string file = Path.Combine(Path.GetTempPath(), "NGParam_ng.njob");
            File.Delete(file);
            var f = new MainWindowTests();
            f.Start();
            f.BuildPlan("1");
            // A float signal bound to the plan, as the DBC tab's Bind leaves it, and its NG row as
            // the picker leaves it (ID 0) with the limits typed in.
            f.win.m_MsgSubPackTAddS.AddOneSubPackT(new MsgSubPackT { m_dwMsgID = 0x100, m_dFactor = 0.1f, m_dwBisData = 16u << 16, m_vcchName = "PackVolt".ToCharArray() }, TagBusType.eModeCanBus);
            f.win.m_NGParameters.m_vcNGParameterStS.Add(new NGParameterSt { m_btEnable = 1, btDataSrc = 2, m_vcchName = "PackVolt".ToCharArray(), fValueMin = 12.5f, fValueMax = 13.75f, m_vcNGCode = "L001".ToCharArray() });
            f.win.dftStyleWindow.bHasSaveName = true;
            f.win.dftStyleWindow.m_currStepFile = file;
            f.CloseDialogsDuring(() => f.win.btnSaveStepFile_Click(null, null));

            NGParameterSt row = f.win.m_NGParameters.m_vcNGParameterStS[0];
            Assert.Equal(0x03u, row.dwVarID >> 24);
            Assert.Equal(f.win.m_BusSubPackTS.gGetIDByName("PackVolt"), row.dwVarID);
            // Both limits point at constants the plan writes (m_vcSysVar), of the signal's type only:
            // no copy cut to a u32 (12, 13), as the first build of a row of unknown source makes.
            Assert.NotEqual(0u, row.dwValueMinID);
            Assert.NotEqual(0u, row.dwValueMaxID);
            Assert.Equal(12.5f, f.win.m_vcSysVar.Find(v => v.m_dwVarID == row.dwValueMinID).m_fValue);
            Assert.Equal(13.75f, f.win.m_vcSysVar.Find(v => v.m_dwVarID == row.dwValueMaxID).m_fValue);
            Assert.DoesNotContain(f.win.m_vcSysVar, v => v.mVarType == TagValueType.eValue_u32 && (v.m_uValue == 12 || v.m_uValue == 13));
            f.win.Dispose();

            // The plan opened again holds the same IDs.
            f.Start();
            f.CloseDialogsDuring(() => Assert.True(f.win.dftStyleWindow.loadStepFile(file)));
            NGParameterSt back = f.win.m_NGParameters.m_vcNGParameterStS[0];
            Assert.Equal(new uint[] { row.dwVarID, row.dwValueMinID, row.dwValueMaxID, 2 }, new uint[] { back.dwVarID, back.dwValueMinID, back.dwValueMaxID, back.btDataSrc });
            f.win.Dispose();
        }

        // Limits as the picker leaves them: a row whose min and max are two different custom
        // variables, and a row on a 64-bit variable whose max is left empty.
        [Fact]
        public void NGRowLimitsSavedAsTheirOwnVariableOrTheTypeMaximum()
        {
            string file = Path.Combine(Path.GetTempPath(), "NGParam_ngvar.njob");
            File.Delete(file);
            var f = new MainWindowTests();
            f.Start();
            f.BuildPlan("1");
            f.win.m_AddConstomVarS.m_vcConstomVar.Add(new ConstomVar { m_vcchName = "big".ToCharArray(), m_btValueType = TagValueType.eValue_i64, m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar, m_btDefineStatus = EnumVarDefineType.eVarDefineStatus_HasDefine });
            f.win.m_NGParameters.m_vcNGParameterStS.Add(new NGParameterSt { m_btEnable = 1, btDataSrc = 1, m_vcchName = "float1".ToCharArray(), bValMinVar = true, btMinSrc = 1, m_vcchMinName = "int1".ToCharArray(), bValMaxVar = true, btMaxSrc = 1, m_vcchMaxName = "float1".ToCharArray(), m_vcNGCode = "L002".ToCharArray() });
            f.win.m_NGParameters.m_vcNGParameterStS.Add(new NGParameterSt { m_btEnable = 1, btDataSrc = 1, m_vcchName = "big".ToCharArray(), fValueMin = 1, fValueMax = -999999, m_vcNGCode = "L003".ToCharArray() });
            f.win.dftStyleWindow.bHasSaveName = true;
            f.win.dftStyleWindow.m_currStepFile = file;
            f.CloseDialogsDuring(() => f.win.btnSaveStepFile_Click(null, null));

            NGParameterSt vars = f.win.m_NGParameters.m_vcNGParameterStS[0], big = f.win.m_NGParameters.m_vcNGParameterStS[1];
            Assert.NotEqual(0u, f.win.m_AddConstomVarS.gGetVarID("int1"));
            Assert.Equal(new[] { f.win.m_AddConstomVarS.gGetVarID("int1"), f.win.m_AddConstomVarS.gGetVarID("float1") }, new[] { vars.dwValueMinID, vars.dwValueMaxID });
            // The empty max of a signed 64-bit variable is its largest value, not all bits set (-1).
            Assert.Equal((ulong)long.MaxValue, f.win.m_vcSysVar.Find(v => v.m_dwVarID == big.dwValueMaxID).m_u64Value);
            f.win.Dispose();
        }

        [Fact]
        public void NGMinimumOfTooManyHexDigitsRefusedAndKept()
        {
            var ngs = new NGParameterStS();
            ngs.m_vcNGParameterStS.Add(new NGParameterSt { m_btEnable = 1, m_vcchName = "float1".ToCharArray(), fValueMin = 1, fValueMax = 2, m_vcNGCode = "L001".ToCharArray() });
            var win = new winFormNGParamters(ref ngs, new MsgSubPackTAddS(), new ConstomVarS(), (byte)TagBusType.eModeCanBus);
            win.Show();
            // The minimum cell of row 1 opened, as a click on it opens it, and 10 hex digits typed in.
            Func<string, FieldInfo> field = n => typeof(winFormNGParamters).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            field("m_currClm").SetValue(win, 4);
            field("m_btCtrlBindRow").SetValue(win, 0);
            var list = (ListView)field("listView_NGParameter").GetValue(win);
            typeof(winFormNGParamters).GetMethod("editValMinItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(win, new object[] { list.Items[0].SubItems[4] });
            var box = (TextBox)field("txtValMin").GetValue(win);
            box.Text = "ABCDEF1234";
            new MainWindowTests().CloseDialogsDuring(() => typeof(winFormNGParamters).GetMethod("strCtrl_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(win, new object[] { box, EventArgs.Empty }));
            Assert.Equal(1f, ngs.m_vcNGParameterStS[0].fValueMin);
            win.Close();
        }
    }
}
