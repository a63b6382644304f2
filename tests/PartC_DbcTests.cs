using System.IO;
using System.Linq;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    public class PartC_DbcTests
    {
        [Fact]
        public void SignalPackedIntoMsgSubPackTAndStoredComesBackTheSame()
        {
            var sig = new MsgSubPack();
            sig.m_dwMsgID = 0x0D; sig.m_btAddress = 0x0B; sig.m_btMsgByteCount = 2; sig.m_btToWrite = 1;
            sig.m_dwStartBit = 8; sig.m_dwBisCount = 16; sig.m_btDataType = DBCValueType.eDBCValType_Signed; sig.m_btFixPoint = 2;
            sig.m_dFactor = 0.5; sig.m_dOffset = -40; sig.m_dMax = 100; sig.m_dMin = -40;
            sig.m_vcchName = "Volt".ToCharArray(); sig.m_vcSwitchName = "Mode".ToCharArray(); sig.m_vcbtFullMsgWrite[1] = 0xA5;
            var packed = new MsgSubPackT();
            sig.TransSubPackToPackT(ref packed, TagBusType.eModeSMBus);
            Assert.Equal(0xC00B0D02u, packed.m_dwMsgID);

            var ms = new MemoryStream();
            string strError = "";
            packed.Encode(new BinaryWriter(ms), TagBusType.eModeSMBus, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, true);
            ms.Position = 0;
            var read = new MsgSubPackT();
            Assert.True(read.Decode(new BinaryReader(ms), TagBusType.eModeSMBus, EnumVerSWJ.eVerSWJ_9_1_5_7, ref strError, true) > 0);
            Assert.Equal(ms.Length, ms.Position);

            var back = new MsgSubPack();
            back.ResverSubPackTToPack(read, TagBusType.eModeSMBus);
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
            var sw = new MsgSubPackT { m_dwMsgID = 0x100, m_bIsSwitch = true, m_dFactor = 1, m_dwBisData = 8u << 16, m_vcchName = "Mode".ToCharArray() };
            var volt = new MsgSubPackT { m_dwMsgID = 0x100, m_dFactor = 0.1f, m_dwBisData = (16u << 16) | 8, m_dwMultiPlexValue = 2, m_vcchName = "Volt".ToCharArray(), m_vcSwitchName = "Mode".ToCharArray() };
            var big = new MsgSubPackT { m_dwMsgID = 0x200, m_dFactor = 1, m_dwBisData = ((uint)DBCValueType.eDBCValType_Double << 13) | (64u << 16), m_vcchName = "Cap".ToCharArray() };
            addS.AddOneSubPackT(sw, TagBusType.eModeCanBus);
            addS.AddOneSubPackT(volt, TagBusType.eModeCanBus);
            addS.AddOneSubPackT(big, TagBusType.eModeCanBus);
            Assert.Equal(2, addS.m_vcMsgSubPackTAdds.Count);

            var busS = new MsgSubPackTS();
            uint dwID = 16384;
            addS.TransSubMsgToSubPackTSNew(ref busS, new VirtualDBCSwitchVarS(), ref dwID, TagBusType.eModeCanBus);
            Assert.Equal(16388u, dwID);
            Assert.Equal(0x03000000u | ((uint)TagValueType.eValue_u32 << 20) | 16384, sw.m_dwVarID);
            Assert.Equal(0x03000000u | ((uint)TagValueType.eValue_float << 20) | 16385, volt.m_dwVarID);
            Assert.Equal(sw.m_dwVarID, volt.m_dwMultiPlexID);
            Assert.Equal(0u, sw.m_dwMultiPlexID);
            Assert.Equal(volt.m_dwVarID, busS.gGetIDByName("Volt"));
            Assert.Same(big, addS.gGetMsgSubPackTByID(big.m_dwVarID));
            Assert.Equal(TagValueType.eValue_double, addS.gGetMsgDataTypeByName("Cap"));
        }
    }
}
