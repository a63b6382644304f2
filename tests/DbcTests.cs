/*
 * Checks DBC handling from several sides: one signal packed into its compact record, encoded,
 * decoded and unpacked again; grouped signals given variable and multiplex IDs; a DBC text parsed
 * into messages, signals and attributes; malformed and missing files reported through Trace
 * asserts; and two WinForms dialogs driven directly. One shared DBC text and one expected
 * description per signal let the parser test and the dialog's save-and-reload test use the same
 * check, AssertSignals. Temp files get unique names, the Trace listener is removed in a finally
 * block, and the dialogs' private controls and handlers are reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    public class DbcTests
    {
        [Fact]
        public void SignalPackedIntoMsgSubPackTAndStoredComesBackTheSame()
        {
            var sig = new MsgSubPack();
            // Every field gets a non-zero value, so a field lost in packing or unpacking is caught
            // by the asserts after the round trip.
            sig.m_dwMsgID = 0x0D; sig.m_btAddress = 0x0B; sig.m_btMsgByteCount = 2; sig.m_btToWrite = 1;
            sig.m_dwStartBit = 8; sig.m_dwBisCount = 16; sig.m_btDataType = DBCValueType.eDBCValType_Signed; sig.m_btFixPoint = 2;
            sig.m_dFactor = 0.5; sig.m_dOffset = -40; sig.m_dMax = 100; sig.m_dMin = -40;
            sig.m_vcchName = "Volt".ToCharArray(); sig.m_vcSwitchName = "Mode".ToCharArray(); sig.m_vcbtFullMsgWrite[1] = 0xA5;
            var packed = new MsgSubPackT();
            // For SMBus the pack folds several fields into m_dwMsgID: the low three bytes of
            // 0xC00B0D02 are the address 0x0B, the message 0x0D and the byte count 2.
            sig.TransSubPackToPackT(ref packed, TagBusType.eModeSMBus);
            Assert.Equal(0xC00B0D02u, packed.m_dwMsgID);

            var ms = new MemoryStream();
            string strError = "";
            // Decode below is given the same bus type, version and trailing flag as this Encode
            // call.
            packed.Encode(new BinaryWriter(ms), TagBusType.eModeSMBus, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, true);
            ms.Position = 0;
            var read = new MsgSubPackT();
            Assert.True(read.Decode(new BinaryReader(ms), TagBusType.eModeSMBus, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, true) > 0);
            // The decoder must read exactly the bytes the encoder wrote.
            Assert.Equal(ms.Length, ms.Position);

            var back = new MsgSubPack();
            back.ResverSubPackTToPack(read, TagBusType.eModeSMBus);
            // m_btUpdateRate is never set on sig, yet it comes back as 2 after the round trip, as
            // the test expects.
            Assert.Equal(new uint[] { 0x0D, 0x0B, 2, 2, 1, 8, 16, 2 },
                new uint[] { back.m_dwMsgID, back.m_btAddress, back.m_btMsgByteCount, back.m_btUpdateRate, back.m_btToWrite, back.m_dwStartBit, back.m_dwBisCount, back.m_btFixPoint });
            Assert.Equal(DBCValueType.eDBCValType_Signed, back.m_btDataType);
            Assert.Equal(new double[] { 0.5, -40, 100, -40 }, new[] { back.m_dFactor, back.m_dOffset, back.m_dMax, back.m_dMin });
            Assert.Equal("Volt", new string(back.m_vcchName));
            Assert.Equal("Mode", new string(back.m_vcSwitchName));
            Assert.Equal(0xA5, back.m_vcbtFullMsgWrite[1]);

            // A truncated record is reported, not read as zeros.
            var cut = new MemoryStream(ms.ToArray().Take(40).ToArray());
            Assert.Equal(0, new MsgSubPackT().Decode(new BinaryReader(cut), TagBusType.eModeSMBus, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, true));
        }

        [Fact]
        public void BoundSignalsGetVariableIdsAndMultiplexedOnesTheirSwitchId()
        {
            var addS = new MsgSubPackTAddS();
            // m_dwBisData is built with shifts: a bit count shifted left by 16, for big a data
            // type shifted left by 13, and for volt an extra 8 in the low bits.
            var sw = new MsgSubPackT { m_dwMsgID = 0x100, m_bIsSwitch = true, m_dFactor = 1, m_dwBisData = 8u << 16, m_vcchName = "Mode".ToCharArray() };
            var volt = new MsgSubPackT { m_dwMsgID = 0x100, m_dFactor = 0.1f, m_dwBisData = (16u << 16) | 8, m_dwMultiPlexValue = 2, m_vcchName = "Volt".ToCharArray(), m_vcSwitchName = "Mode".ToCharArray() };
            var big = new MsgSubPackT { m_dwMsgID = 0x200, m_dFactor = 1, m_dwBisData = ((uint)DBCValueType.eDBCValType_Double << 13) | (64u << 16), m_vcchName = "Cap".ToCharArray() };
            addS.AddOneSubPackT(sw, TagBusType.eModeCanBus);
            addS.AddOneSubPackT(volt, TagBusType.eModeCanBus);
            addS.AddOneSubPackT(big, TagBusType.eModeCanBus);
            // Signals are grouped by message ID, so sw and volt share the group for 0x100 and big
            // has the one for 0x200.
            Assert.Equal(2, addS.m_vcMsgSubPackTAdds.Count);

            var busS = new MsgSubPackTS();
            // The first variable ID to hand out; TransSubMsgToSubPackTSNew advances it through the
            // ref parameter.
            uint dwID = 16384;
            addS.TransSubMsgToSubPackTSNew(ref busS, new VirtualDBCSwitchVarS(), ref dwID, TagBusType.eModeCanBus);
            // The counter ends four past its start for three signals; only the first two IDs,
            // 16384 and 16385, are pinned down, in the order the signals were added.
            Assert.Equal(16388u, dwID);
            // Each variable ID is 0x03000000, plus the value type shifted left by 20, plus the
            // counter: u32 for the switch, float for volt with its 0.1 factor.
            Assert.Equal(0x03000000u | ((uint)TagValueType.eValue_u32 << 20) | 16384, sw.m_dwVarID);
            Assert.Equal(0x03000000u | ((uint)TagValueType.eValue_float << 20) | 16385, volt.m_dwVarID);
            // volt names "Mode" as its switch, so its m_dwMultiPlexID is the switch's own variable
            // ID, while the switch itself gets 0.
            Assert.Equal(sw.m_dwVarID, volt.m_dwMultiPlexID);
            Assert.Equal(0u, sw.m_dwMultiPlexID);
            Assert.Equal(volt.m_dwVarID, busS.gGetIDByName("Volt"));
            Assert.Same(big, addS.gGetMsgSubPackTByID(big.m_dwVarID));
            // The type and 64-bit count packed into m_dwBisData come back as eValue_double.
            Assert.Equal(TagValueType.eValue_double, addS.gGetMsgDataTypeByName("Cap"));
        }

        // Two messages (standard and extended ID), signals of both byte orders, a multiplexer with
        // a multiplexed signal, a transmitter line, two comments (one naming another signal), bus
        // and signal attributes and a float value type.
        const string Dbc = @"VERSION """"

NS_ :

BS_:

BU_: BMS

BO_ 256 BattInfo: 8 BMS
 SG_ 1_Volt : 0|16@1+ (0.1,0) [0|6553.5] ""V"" Vector__XXX
 SG_ Temp : 23|8@0- (1,-40) [-40|215] ""degC"" Vector__XXX
 SG_ Mode M : 32|8@1+ (1,0) [0|255] """" Vector__XXX
 SG_ CellV m2 : 40|16@1+ (0.001,0) [0|65.535] ""V"" Vector__XXX

BO_ 2364540158 ExtMsg: 4 BMS
 SG_ Power : 0|32@1+ (1,0) [0|0] ""W"" Vector__XXX

BO_TX_BU_ 256 : BMS;
CM_ SG_ 256 1_Volt ""pack voltage"";
CM_ SG_ 2364540158 Power ""limited by Temp"";
BA_DEF_  ""BusType"" STRING ;
BA_DEF_  ""NominalRate"" INT 0 1000000;
BA_DEF_ SG_  ""FixPoint"" INT 0 31;
BA_DEF_ SG_  ""RefSwitch"" STRING ;
BA_DEF_DEF_  ""BusType"" """";
BA_ ""BusType"" ""CAN"";
BA_ ""NominalRate"" 500000;
BA_ ""FixPoint"" SG_ 256 Temp 1;
BA_ ""RefSwitch"" SG_ 256 CellV ""Mode"";
SIG_VALTYPE_ 2364540158 Power : 1;
";

        /// <summary>
        /// Each call writes a new GUID-named file in the temp folder and returns its path; the
        /// files are not deleted.
        /// </summary>
        static string WriteDbc(string strText)
        {
            string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dbc");
            File.WriteAllText(strPath, strText);
            return strPath;
        }

        /// <summary>
        /// Searches every message for the signal with this name; Single throws on zero or several
        /// matches, so each entry in Names must be unique.
        /// </summary>
        static MsgSubPack Sig(MsgPackS msgPackS, string strName)
        {
            return msgPackS.m_vcMsgPack.SelectMany(p => p.m_vcMsgSubPack).Single(s => new string(s.m_vcchName) == strName);
        }

        /// <summary>
        /// Builds one space-separated line in the column order of Expected; the switch name and
        /// comment are trimmed of '\0' padding, the unit name is not.
        /// </summary>
        static string Describe(MsgSubPack s)
        {
            return string.Join(" ", s.m_dwMsgID, s.m_dwStartBit, s.m_dwBisCount, s.m_btDataMode, s.m_btDataType, s.m_dFactor, s.m_dOffset, s.m_dMin, s.m_dMax,
                new string(s.m_vcchUnitName), s.m_bIsSwitch, s.m_bHasSwitch, s.m_dwMultiPlexValue, new string(s.m_vcSwitchName).Trim('\0'), s.m_btFixPoint,
                new string(s.m_vcchComment).Trim('\0'));
        }

        /// <summary>
        /// For example, Temp (23|8@0-) reads as start bit 23, 8 bits, data mode 1, signed, offset
        /// −40, range −40 to 215 and FixPoint 1 from its BA_ line. CellV gets the multiplex value 2
        /// from "m2" and the switch name Mode from RefSwitch. Power is a float through
        /// SIG_VALTYPE_.
        /// </summary>
        static readonly string[] Expected =
        {
            "256 0 16 0 eDBCValType_UnSigned 0.1 0 0 6553.5 V False False 0  0 pack voltage",
            "256 23 8 1 eDBCValType_Signed 1 -40 -40 215 degC False False 0  1 ",
            "256 32 8 0 eDBCValType_UnSigned 1 0 0 255 None True False 0  0 ",
            "256 40 16 0 eDBCValType_UnSigned 0.001 0 0 65.535 V False True 2 Mode 0 ",
            "2364540158 0 32 0 eDBCValType_Float 1 0 0 0 W False False 0  0 limited by Temp",
        };
        /// <summary>
        /// "Volt", not "1_Volt": the signal's name lacks the leading "1_" that its unique name
        /// keeps.
        /// </summary>
        static readonly string[] Names = { "Volt", "Temp", "Mode", "CellV", "Power" };

        static void AssertSignals(MsgPackS msgPackS)
        {
            // The BusType attribute "CAN" becomes eModeCanBus, and NominalRate becomes
            // dwNominalRate.
            Assert.Equal(TagBusType.eModeCanBus, msgPackS.m_StDBCFilePros.m_StDBCPros.m_btTrafMode);
            Assert.Equal(500000u, msgPackS.m_StDBCFilePros.m_StDBCPros.dwNominalRate);
            // Replace swaps the literal member name for whatever ToString yields for
            // eDBCValType_UnSigned before comparing.
            Assert.Equal(Expected.Select(x => x.Replace("eDBCValType_UnSigned", DBCValueType.eDBCValType_UnSigned.ToString())), Names.Select(n => Describe(Sig(msgPackS, n))));
        }

        [Fact]
        public void DbcFileIsReadIntoMessagesSignalsAndAttributes()
        {
            string strPath = WriteDbc(Dbc);
            var msgPackS = new MsgPackS();
            Assert.True(msgPackS.LoadFromDBCFile(ref strPath));
            AssertSignals(msgPackS);
            MsgPack info = msgPackS.m_vcMsgPack.Single(p => p.m_dwMsgID == 256);
            Assert.Equal("BattInfo", new string(info.m_vcchName));
            // BattInfo has 8 data bytes, frame type 0 for its standard ID and 1 in m_btHasMultSw
            // from the "Mode M" line. ExtMsg's ID has bit 31 set, the DBC mark of an extended ID,
            // so its frame type is 1.
            Assert.Equal(new[] { 8, 0, 1 }, new int[] { info.m_btDataByte, info.m_btFramType, info.m_btHasMultSw });
            // The unique name keeps the raw DBC text "1_Volt".
            Assert.Equal("1_Volt", new string(info.m_vcMsgSubPack[0].m_vcchUniqueName));
            Assert.Equal(1, msgPackS.m_vcMsgPack.Single(p => p.m_dwMsgID == 2364540158u).m_btFramType);
        }

        /// <summary>
        /// Collects the messages passed to Fail, which Trace.Fail and Debug.Assert reach, and
        /// discards Write and WriteLine output.
        /// </summary>
        class FailListener : TraceListener
        {
            public List<string> Fails = new List<string>();
            public override void Fail(string message) { Fails.Add(message); }
            public override void Fail(string message, string detail) { Fails.Add(message); }
            public override void Write(string message) { }
            public override void WriteLine(string message) { }
        }

        [Fact]
        public void MalformedSignalLineAndMissingFileGoToTheAssertPath()
        {
            var listener = new FailListener();
            // Trace.Listeners is process-wide, so the listener is removed in finally to keep it
            // out of other tests.
            Trace.Listeners.Add(listener);
            try
            {
                // Swapping Temp's minimum and maximum leaves the load succeeding but raises
                // exactly one assert, carrying the Chinese text compared here.
                string strPath = WriteDbc(Dbc.Replace("[-40|215]", "[215|-40]"));
                Assert.True(new MsgPackS().LoadFromDBCFile(ref strPath));
                Assert.Equal(new[] { "逻辑错误" }, listener.Fails);
                string strMissing = strPath + ".none";
                // For a missing file the load returns false, and the latest assert carries a
                // different Chinese message.
                Assert.False(new MsgPackS().LoadFromDBCFile(ref strMissing));
                Assert.Equal("文件不存在", listener.Fails.Last());
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
        }

        [Fact]
        public void DialogSavesWhatItLoadedAsADbcThatReadsBackAndBindsTheWatchedSignals()
        {
            var addS = new MsgSubPackTAddS();
            var pros = new DBCFilePros();
            var mode = TagBusType.eModeInvalid;
            var virSwitchS = new VirtualDBCSwitchVarS();
            // addS, pros, mode and virSwitchS are passed by ref so that binding can write its
            // results back into them.
            var win = new winFormManageDBC(new ConstomVarS(), ref addS, ref pros, EnumShowMode.eShowMode_Client, false, "", "", false, false, ref mode, ref virSwitchS);
            win.Show();
            win.LoadDBCFile(WriteDbc(Dbc));
            // The dialog holds 6 entries after loading the five-signal DBC.
            Assert.Equal(6, win.m_vcMsgSubPack.Count);

            string strSaved = WriteDbc(""), strOut = "";
            // strSaved is an empty temp file; strOut receives the path actually written, which
            // must be the one given.
            Assert.True(win.SaveDBCFile((byte)EnumMenuCmd.eMenuCmd_SaveDbc, true, strSaved, "", ref strOut));
            Assert.Equal(strSaved, strOut);
            var msgPackS = new MsgPackS();
            Assert.True(msgPackS.LoadFromDBCFile(ref strSaved));
            // Saving and reloading must give the same signals and attributes as the original text.
            AssertSignals(msgPackS);

            // Every entry is marked as watched, yet GetWatchCount counts 5 of the 6.
            win.m_vcMsgSubPack.ForEach(s => s.m_bWatch = true);
            Assert.Equal(5, win.GetWatchCount());
            // Binding copies the watched signals into addS, grouped by message: 4 for ID 256 and 1
            // for the extended message. It sets the bus mode and records one virtual switch with
            // CellV's multiplex value 2.
            win.BindToStepFile();
            Assert.True(win.m_bBindMode);
            Assert.Equal(TagBusType.eModeCanBus, win.m_btsmbusdbcMode);
            Assert.Same(addS, win.m_MsgPackAddS);
            Assert.Equal(new[] { 4, 1 }, addS.m_vcMsgSubPackTAdds.Select(p => p.m_vcMsgSubPackT.Count));
            Assert.Equal(2u, virSwitchS.m_vcVirtualDBCSwitchS.Single().m_uValue);
            win.Close();
        }

        [Fact]
        public void SetSmbDialogShowsTheStepAndHandsBackAWriteOfABusVariable()
        {
            var addS = new MsgSubPackTAddS();
            // One SMBus variable named SOC, so the dialog can resolve that name when it is typed
            // as the write value.
            addS.AddOneSubPackT(new MsgSubPackT { m_vcchName = "SOC".ToCharArray() }, TagBusType.eModeSMBus);
            // btReadWrite 2 with two write bytes, 0x12 and 0xAB, at device 0x16 and action 0x0D.
            var st = new SetSMBSt { dwUniqueIndex = 1, btReadWrite = 2, btDeviceAddr = 0x16, btActionAddr = 0x0D, btActionBytes = 2 };
            st.m_vcbtWriteVal[0] = 0x12;
            st.m_vcbtWriteVal[1] = 0xAB;
            var paramNames = new List<ParamName>();
            var win = new winFormSetSMB(ref st, addS, new ConstomVarS(), ref paramNames, (byte)TagBusType.eModeSMBus);
            win.Show();
            // box reads a private TextBox field of the dialog; call invokes a private event
            // handler with a null sender.
            Func<string, TextBox> box = n => (TextBox)typeof(winFormSetSMB).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(win);
            Action<string> call = n => typeof(winFormSetSMB).GetMethod(n, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(win, new object[] { null, EventArgs.Empty });
            // The dialog shows the addresses as two-digit lowercase hex, the byte count in decimal
            // and the write bytes as hex separated by spaces.
            Assert.Equal(new[] { "16", "0d", "2", "12 ab" }, new[] { "itxtDeviceAddr", "itxtWriteAddr", "itxtWriteBytes", "itxtWriteVal" }.Select(n => box(n).Text));

            // A variable name typed where hex bytes stood; the Leave handler runs before OK, as it
            // would when focus moves.
            box("itxtWriteVal").Text = "SOC";
            call("itxtWriteVal_Leave");
            call("btnOK_Click");
            Assert.Equal(DialogResult.OK, win.DialogResult);
            // OK writes back through the ref parameter: st now writes the variable SOC, with
            // btWriteDataSrc 2.
            Assert.True(st.bWriteVar);
            Assert.Equal(2, st.btWriteDataSrc);
            Assert.Equal("SOC", new string(st.m_vcWriteVarName));
            win.Close();
        }
    }
}
