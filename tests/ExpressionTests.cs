/*
 * Tests the formula compiler ReversePolish and the custom-variable dialog. Vars and Mids build a
 * fixed symbol table: four float variables with known IDs and 64 intermediates. Compile passes
 * that table, with empty constant and message tables, to ExplainPoloshUseID, so the asserts can
 * name exact IDs in the generated instructions. Error texts are compared with multLangMng strings
 * and therefore follow the current language. The last test checks that float constants are
 * deduplicated and later renumbered from a global counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    public class ExpressionTests
    {
        // Custom float variables a, b, c and x, and the 64 compiler intermediates.
        private static ConstomVarS Vars()
        {
            var vars = new ConstomVarS();
            string[] names = { "a", "b", "c", "x" };
            for (int i = 0; i < names.Length; i++)
            {
                var v = new ConstomVar();
                v.m_vcchName = names[i].ToCharArray();
                v.m_btVarSrc = EnumConstomType.eConstomType_ConstomerVar;
                v.m_btValueType = TagValueType.eValue_float;
                // a = 0x04700010, b = 0x04700011, c = 0x04700012, x = 0x04700013; the asserts
                // below use these IDs.
                v.m_dwVarID = 0x04700010u + (uint)i;
                vars.m_vcConstomVar.Add(v);
            }
            return vars;
        }

        private static InterMediateVarS Mids()
        {
            var mids = new InterMediateVarS();
            for (int i = 0; i < 64; i++)
            {
                // MidVar1 to MidVar64 with IDs from 0x05700100; compiled code stores partial
                // results in these.
                mids.m_vcInterMediateVars[i] = new Var { m_dwVarID = 0x05700100u + (uint)i, m_vcchName = ("MidVar" + (i + 1)).ToCharArray() };
            }
            return mids;
        }

        private static bool Compile(string strExp, ExcuteCodeS codes, ref string strError)
        {
            ConstomVarS vars = Vars();
            PtrVarS ptrs = new PtrVarS();
            InterMediateVarS mids = Mids();
            FConstVarS f = new FConstVarS();
            IntConstVarS n = new IntConstVarS();
            U32ConstVarS u = new U32ConstVarS();
            MsgSubPackTS msgs = new MsgSubPackTS();
            // Every table is new for each call, so nothing from one compile carries into the next;
            // only codes is shared with the caller, which reads the output.
            return new ReversePolish().ExplainPoloshUseID(7, ref strExp, ref vars, ref ptrs, ref mids, ref f, ref n, ref u, ref codes, ref msgs, ref strError);
        }

        [Fact]
        public void FormulaCompilesInPriorityBracketAndFunctionOrder()
        {
            var codes = new ExcuteCodeS();
            string err = "";
            Assert.True(Compile("x=a*(b+c)+MAX(a,b)", codes, ref err), err);

            List<ExcuteCode> c = codes.m_vcExcuteCodes;
            // Five instructions: two binary assigns, one function call, one more binary assign and
            // the final plain assign.
            Assert.Equal(new[] { EnumExcuteCodeType.eExcu_BinaryAssign, EnumExcuteCodeType.eExcu_BinaryAssign, EnumExcuteCodeType.eExcu_Function,
                EnumExcuteCodeType.eExcu_BinaryAssign, EnumExcuteCodeType.eExcu_Assign }, c.ConvertAll(e => e.btExcuteCodeType).ToArray());
            // b + c first, then a * (b + c), then MAX(a, b), their sum, and x takes it.
            Assert.Equal(new[] { 0x04700011u, 0x07000001u, 0x04700012u }, new[] { c[0].m_hAssignDemo.dwSrcVar1ID, c[0].m_hAssignDemo.dwOptID, c[0].m_hAssignDemo.dwSrcVar2ID });
            // c[1] multiplies a by c[0]'s result; "*" has operator ID 0x07000003, while "+" in
            // c[0] and c[3] has 0x07000001.
            Assert.Equal(new[] { 0x04700010u, 0x07000003u, c[0].m_hAssignDemo.dwDstVarID }, new[] { c[1].m_hAssignDemo.dwSrcVar1ID, c[1].m_hAssignDemo.dwOptID, c[1].m_hAssignDemo.dwSrcVar2ID });
            // MAX is function ID 0x0A000002, called with a and b.
            Assert.Equal(0x0A000002u, c[2].m_hFunDemo.dwFunNameID);
            Assert.Equal(new[] { 0x04700010u, 0x04700011u }, c[2].m_hFunDemo.mFunParam.m_vcFuncParam);
            Assert.Equal(new[] { c[1].m_hAssignDemo.dwDstVarID, 0x07000001u, c[2].m_hFunDemo.dwDstVarID }, new[] { c[3].m_hAssignDemo.dwSrcVar1ID, c[3].m_hAssignDemo.dwOptID, c[3].m_hAssignDemo.dwSrcVar2ID });
            // x (0x04700013) takes c[3]'s result as a plain assign.
            Assert.Equal(new[] { 0x04700013u, c[3].m_hAssignDemo.dwDstVarID }, new[] { c[4].m_hAssignDemo.dwDstVarID, c[4].m_hAssignDemo.dwSrcVar1ID });

            // A statement without "=", as a custom function's body may hold: its first operand takes the result.
            codes = new ExcuteCodeS();
            Assert.True(Compile("a+b", codes, ref err), err);
            AssignDemo sum = codes.m_vcExcuteCodes[0].m_hAssignDemo;
            Assert.Equal(new[] { 0x04700010u, 0x04700010u, 0x04700011u }, new[] { sum.dwDstVarID, sum.dwSrcVar1ID, sum.dwSrcVar2ID });
        }

        [Fact]
        public void UnbalancedBracketAndUnknownNameAreRejected()
        {
            string err = "";
            // The missing ")" fails compilation, and the error quotes the whole expression with
            // the BuildTest_ExpExplainThrOprand text.
            Assert.False(Compile("x=(a+b", new ExcuteCodeS(), ref err));
            Assert.Contains("x=(a+b", err);
            Assert.Contains(multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainThrOprand), err);

            string strExp = "x=a+zz";
            ConstomVarS vars = Vars();
            PtrVarS ptrs = new PtrVarS();
            InterMediateVarS mids = Mids();
            FConstVarS f = new FConstVarS();
            IntConstVarS n = new IntConstVarS();
            U32ConstVarS u = new U32ConstVarS();
            MsgSubPackTAddS msgs = new MsgSubPackTAddS();
            err = "";
            // ExplainVarToList only resolves names; "zz" matches no variable, intermediate or
            // constant, so the error is that name followed by the BuildTest_ExpExplainStringError
            // text.
            Assert.False(new ReversePolish().ExplainVarToList(ref strExp, ref vars, ref ptrs, ref mids, ref f, ref n, ref u, ref msgs, ref err));
            Assert.Equal("zz" + multLangMng.GetLangStr(EnumLangID.BuildTest_ExpExplainStringError), err);
        }

        [Fact]
        public void DialogSavesATypedVariableOnlyWhenItsFormulaChecksAndCompiles()
        {
            ConstomVarS vars = Vars();
            PtrVarS ptrs = new PtrVarS();
            RecordDataStS records = new RecordDataStS();
            var win = new winConstomVar(new MsgSubPackTAddS(), ref vars, ref ptrs, ref records, "No_DBC_Path", false, false, TagBusType.eModeInvalid, new CertainAssistData(), false);
            Func<string, object> field = name => typeof(winConstomVar).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(win);
            MethodInfo save = typeof(winConstomVar).GetMethod("btn_Save_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            // A rejected formula is reported in a message box; this closes it.
            var closer = new Timer { Interval = 500 };
            // Every 500 ms, closes every open form except the dialog, so the message box for a
            // rejected formula does not stall save.Invoke.
            closer.Tick += (s, e) => { foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>())) { if (f != win) f.Close(); } };
            closer.Start();
            ((Control)field("textBox_SetVarName")).Text = "y";
            // An unknown name, then an unbalanced bracket, then a valid formula; only the last may
            // create y.
            foreach (string strExp in new[] { "a+zz", "(a+b", "a+b*2" })
            {
                ((Control)field("richTextBox_SetVarValue")).Text = strExp;
                save.Invoke(win, new object[] { null, EventArgs.Empty });
                // y must still be absent after the two rejected formulas, so a failed save adds no
                // variable.
                Assert.Equal(strExp == "a+b*2", vars.gGetConstomVarByName("y") != null);
            }
            closer.Stop();
            Assert.Equal("a+b*2", new string(vars.gGetConstomVarByName("y").m_vcchExpStr));
            // A formula longer than the 400-character buffer of the colouring is kept as typed.
            string longExp = string.Join("+", Enumerable.Repeat("a", 201));
            ((Control)field("richTextBox_SetVarValue")).Text = longExp;
            Assert.Equal(longExp, ((Control)field("richTextBox_SetVarValue")).Text);
            // m_bEdited is true at this point, after the accepted save and the long formula.
            Assert.True(win.m_bEdited);
            win.Dispose();
        }

        [Fact]
        public void ConstantGetsOneIdAndTheFinalIdFollowsTheGlobalCounter()
        {
            var consts = new FConstVarS();
            // AddFConstVarID looks up the value first: adding 1.5 again returns the same ID, and
            // 2.5 gets a new one.
            uint id = consts.AddFConstVarID(1.5f);
            Assert.Equal(id, consts.AddFConstVarID(1.5f));
            Assert.NotEqual(id, consts.AddFConstVarID(2.5f));

            uint dwGlID = 100;
            var sysVars = new List<SysVar>();
            // Final IDs are taken from the counter in order: 1.5 gets 100, 2.5 gets 101, and
            // dwGlID ends at 102. Each final ID is 0x0B700000 plus its counter value, and sysVars
            // gains one entry per constant.
            consts.SetFloatConstVarID(ref dwGlID, ref sysVars);
            Assert.Equal(102u, dwGlID);
            Assert.Equal(0x0B700065u, consts.gGetIDByValue(2.5f));
            // After renumbering, adding 1.5 again returns its final ID, 0x0B700064, rather than
            // the first one.
            Assert.Equal(0x0B700064u, consts.AddFConstVarID(1.5f));
            Assert.Equal(2.5f, sysVars[1].m_fValue);
        }
    }
}
