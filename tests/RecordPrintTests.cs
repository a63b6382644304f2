/*
 * Drives three editor dialogs directly: the record detail settings, the real-time data manager and
 * the protection parameters. Each test builds its own step or data list, shows the dialog, calls
 * its private handlers by name in the order a user's clicks would fire them, closes it, then
 * checks the list it was given. Call, Set and Get reach members through reflection on the object's
 * runtime type. Centre gives a cell's middle point for the handlers that read a stored mouse
 * position instead of their event arguments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    public class RecordPrintTests
    {
        /// <summary>
        /// Looks up the method by name alone, so that name must not be overloaded on the form, or
        /// GetMethod throws AmbiguousMatchException. With no args the params array is empty, which
        /// suits parameterless handlers such as RecordDStlist_Click.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// GetType().GetField does not return private fields declared on a base class, so any
        /// private field named here must belong to the form's own class.
        /// </summary>
        static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Integer halves of the cell bounds: a cell at Left 10 and Width 51 gives x = 10 + 25 =
        /// 35.
        /// </summary>
        static Point Centre(ListViewItem.ListViewSubItem sub)
        {
            return new Point(sub.Bounds.Left + sub.Bounds.Width / 2, sub.Bounds.Top + sub.Bounds.Height / 2);
        }

        [Fact]
        public void RecordSettingEditedInTheDialogIsStoredAndReadBack()
        {
            var step = new StepInfoT();
            step.dwStepID = 1;
            step.wStepLineID = 1;
            step.btStepType = EnumStepType.stRest;
            var steps = new List<StepInfoT> { step };
            var names = new List<ParamName>();
            // The names list and the steps list are passed by ref, so the dialog can change what
            // this test later reads through step.
            var form = new winFormRecordDetailSet(new RecordDataStS(), ref steps, new MsgSubPackTAddS(), new ConstomVarS(), ref names, 0);
            form.Show();
            try
            {
                // Pick the step, make the default rules, then type a fixed upper limit in row 1.
                var stepList = Get<ListView>(form, "listDftStyleStepCfg");
                Point p = Centre(stepList.Items[0].SubItems[1]);
                // The MouseUp handler gets a real point, the centre of row 0's column 1, and that
                // point is what selects the step.
                Call(form, "listDftStyleStepCfg_MouseUp", stepList, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                Call(form, "BtnCreateDefault_Click", null, EventArgs.Empty);
                var list = Get<ListView>(form, "listView_RecordDetailSet");
                // RecordDStlist_Click takes no event data, so the stored point and button must be
                // set before it runs, or it opens no editor for the upper-limit cell.
                Set(form, "m_PointMouse", Centre(list.Items[0].SubItems[3]));
                Set(form, "m_MouseButton", MouseButtons.Left);
                Call(form, "RecordDStlist_Click");
                var txtUpper = Get<TextBox>(form, "txtRecordZoneVarUpper");
                Assert.True(txtUpper.Visible);
                txtUpper.Text = "4.5";
                Call(form, "strCtrl_Leave", txtUpper, EventArgs.Empty);
                // Only the OK handler writes the edited rules into step.setRecordDetailSetStS.
                // Closing the form without it would leave the step unchanged.
                Call(form, "btn_SelRecordDetailOk_Click", null, EventArgs.Empty);
            }
            finally
            {
                form.Close();
            }

            // The rules go through a binary round trip. Decode must return exactly the stream
            // length, so every byte Encode wrote is read back.
            var ms = new MemoryStream();
            string strError = "";
            Assert.True(step.setRecordDetailSetStS.Encode(new BinaryWriter(ms), ref strError) > 0);
            ms.Position = 0;
            var back = new RecordDetailSetStS();
            Assert.Equal((uint)ms.Length, back.Decode(new BinaryReader(ms), ref strError));

            Assert.Equal(3, back.m_vcRecordDetailSetStS.Count);
            RecordDetailSt rcd = back.m_vcRecordDetailSetStS[0];
            // A false flag marks a fixed value: the upper limit is now 4.5, while the lower limit
            // stays a variable reference with ID 0.
            Assert.False(rcd.bValTypeSpeZoneUpper);
            Assert.Equal(4.5f, rcd.fSpeZoneUpperValue);
            Assert.True(rcd.bValTypeSpeZoneLower);
            Assert.Equal(0u, rcd.dwSpeZoneLowerVarID);
            Assert.Equal(24117284u, rcd.dwSpeZoneVarID);
            Assert.Equal(24117284u, rcd.dwFrequentVarID);
            Assert.False(rcd.bValTypeFrequent);
            Assert.Equal(1.0f, rcd.fFrequentValue);
            Assert.Equal((byte)EnumDFDataType.eDFDataType_DF, rcd.btDFDataType);
            Assert.Equal(22020114u, back.m_vcRecordDetailSetStS[2].dwSpeZoneVarID);
        }

        [Fact]
        public void RealTimeDataRowDeletedInTheManagerLeavesTheCallersList()
        {
            var rt = new RTDataStS();
            foreach (string name in new[] { "Volt", "Curr", "Temp" })
            {
                var st = new RTDataSt();
                // IDs are 1, 2 and 3 in list order, which lets the later assert show that deleting
                // a row does not renumber the rows left.
                st.dwVarID = (uint)rt.m_vcRTDataSt.Count + 1;
                st.btDataSrc = 1;
                st.m_vcchName = name.ToCharArray();
                st.m_vcchShortName = name.ToCharArray();
                rt.m_vcRTDataSt.Add(st);
            }
            var form = new winFormRTDataManager(ref rt, new MsgSubPackTAddS(), new ConstomVarS(), 5f, 100f, 0);
            form.Show();
            // A click on the number of row 2 selects it; the menu deletes the selection.
            var list = Get<ListView>(form, "listView_RTDataList");
            // The click handler reads this stored point to find the row. Column 1 of row index 1
            // selects Curr.
            Set(form, "m_MuseDownList", Centre(list.Items[1].SubItems[1]));
            Set(form, "m_MouseButton", MouseButtons.Left);
            Call(form, "listView_RTDataList_Click");
            Call(form, "menuItemDel_Click", null, EventArgs.Empty);
            form.Close();

            // The manager works on the caller's own list, passed by ref, so the deletion shows
            // here after the form is closed.
            Assert.Equal(new[] { "Volt", "Temp" }, rt.m_vcRTDataSt.Select(s => new string(s.m_vcchName)).ToArray());
            Assert.Equal(new uint[] { 1, 3 }, rt.m_vcRTDataSt.Select(s => s.dwVarID).ToArray());
        }

        [Fact]
        public void RealTimeDataRowMovedUpTakesItsUnitConversionAlong()
        {
            var rt = new RTDataStS();
            foreach (string name in new[] { "Volt", "Curr" })
            {
                var st = new RTDataSt();
                st.dwVarID = (uint)rt.m_vcRTDataSt.Count + 1;
                st.btDataSrc = 1;
                st.m_vcchName = name.ToCharArray();
                rt.m_vcRTDataSt.Add(st);
            }
            // Before the move the units are [3, 0]. After Curr moves up they must be [0, 3], so
            // the value travels with Volt rather than staying at its index.
            rt.m_vcRTDataSt[0].dwTransUnit = 3;
            var form = new winFormRTDataManager(ref rt, new MsgSubPackTAddS(), new ConstomVarS(), 5f, 100f, 0);
            form.Show();
            var list = Get<ListView>(form, "listView_RTDataList");
            Set(form, "m_MuseDownList", Centre(list.Items[1].SubItems[1]));
            Set(form, "m_MouseButton", MouseButtons.Left);
            Call(form, "listView_RTDataList_Click");
            Call(form, "btnMoveUp_Click", null, EventArgs.Empty);
            form.Close();

            Assert.Equal(new[] { "Curr", "Volt" }, rt.m_vcRTDataSt.Select(s => new string(s.m_vcchName)).ToArray());
            Assert.Equal(new uint[] { 0, 3 }, rt.m_vcRTDataSt.Select(s => s.dwTransUnit).ToArray());
        }

        [Fact]
        public void ProtectionAndChamberValuesChosenInPrtParamReachTheStep()
        {
            var step = new StepInfoT();
            step.btStepType = EnumStepType.stRest;
            var steps = new List<StepInfoT> { step };
            var form = new winFormPrtParam(steps, new ChlParamUnitVal(0), new CDefPrmPrt(), false, 0);
            form.Show();
            Get<TextBox>(form, "itxtBoxPrtVoltUpper").Text = "4.2";
            Get<TextBox>(form, "itxtBoxWorkTemp").Text = "25";
            // An empty timeout box clears chamber enable bit 7, as the last assert expects.
            Get<TextBox>(form, "itxtBoxTimeOut").Text = "";
            // The step only receives the typed values in btnOK_Click. Closing alone would leave
            // them unset.
            Call(form, "btnOK_Click", null, EventArgs.Empty);
            form.Close();

            // The step list reads these back: the limit value, and each chamber value through its
            // enable bit (0 work temperature, 7 timeout).
            Assert.Equal(4.2, steps[0].dPrtVoltUpperValue, 6);
            Assert.False(steps[0].boPrtVoltUpperType);
            Assert.True(steps[0].mChamberParam.IsPosEnableBit(0));
            Assert.Equal(25f, steps[0].mChamberParam.fTempture);
            Assert.False(steps[0].mChamberParam.IsPosEnableBit(7));
        }

        [Fact]
        public void CapacityLimitInMAhKeepsItsValueThroughPrtParam()
        {
            var step = new StepInfoT();
            step.btStepType = EnumStepType.stRest;
            step.boPrtCapUpperType = false;
            step.dPrtCapUpperValue = 36000;    // 10 mAh, stored in mAs
            var steps = new List<StepInfoT> { step };
            var unit = new ChlParamUnitVal(0);
            unit.CapUnit = (int)EnumUnitType.eUnit_mAh;
            var form = new winFormPrtParam(steps, unit, new CDefPrmPrt(), false, 0);
            form.Show();
            // The box shows the stored 36000 in mAh, so the expected text is "10". This is read
            // before OK converts it back.
            string shown = Get<TextBox>(form, "itxtBoxPrtCapUpper").Text;
            Call(form, "btnOK_Click", null, EventArgs.Empty);
            form.Close();

            // The value after OK must match the stored one to 3 decimals, so the mAh display and
            // the conversion back lose nothing.
            Assert.Equal(36000, steps[0].dPrtCapUpperValue, 3);
            Assert.Equal("10", shown);
        }
    }
}
