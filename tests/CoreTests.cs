/*
 * Exercises core pieces of the program as xUnit facts: an INI configuration saved and reloaded,
 * Fahrenheit conversion both ways, an Excel cell style, the multi-language string manager with its
 * fallback, colour parsing, and binary round trips of step plans, channel records and device
 * records. Each round trip fills an object, encodes it, decodes it into a fresh instance and
 * compares field by field. The channel and device tests also check that a short buffer decodes to
 * 0. Two pieces of state outlive a test: the INI test reuses one fixed temp file name, and the
 * language test changes the process-wide language, which its finally block resets to Chinese.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    public class CoreTests
    {
        [Fact]
        public void IniConfigurationSavedAndLoadedBack()
        {
            // A fixed name under the temp folder, so each run overwrites the same file; emptying
            // it first makes loadInitCfg find no keys and fall back to its defaults.
            string strIni = Path.Combine(Path.GetTempPath(), "Core_defTypeConf.ini");
            File.WriteAllText(strIni, "");
            var conf = new nbtInitConf();
            conf.loadInitCfg(strIni);
            // Defaults expected from the empty file: device type 129, m_uStyle 0,
            // m_dwPrtParamState 0x1D, volt range 0 and current unit 0.
            Assert.Equal(new[] { 129, 0, 0x1D, 0, 0 }, new[] { conf.TypeCnt.m_devType, conf.TypeCnt.m_uStyle, conf.TypeCnt.m_dwPrtParamState, conf.valChlRange.VolValue, conf.valParamUnit.CurUnit });
            Assert.Equal(multLangMng.EnumLangType.eLang_Ch, conf.valLangType);

            // Every saved value differs from its default, so the reload below can only match if
            // the Save calls really wrote to the file.
            conf.SaveDevType(128);
            conf.SaveMainStyleCfg(2);
            conf.SavePrtParamStateCfg(5);
            conf.SaveChlRangeCfg(2, new ChlRangeValue(0) { VolValue = 5, CurValue = 100 });
            conf.SaveChlParamUnitCfg(6, new ChlParamUnitVal(0) { CurUnit = (int)EnumUnitType.eUnit_Curr_A });
            conf.valLangType = multLangMng.EnumLangType.eLang_En;
            conf.SaveLangTypeCfg();

            // A fresh instance reading the same path, so nothing carries over from conf except
            // what is on disk.
            var back = new nbtInitConf();
            back.loadInitCfg(strIni);
            Assert.Equal(new[] { 128, 2, 5, 5, 100, (int)EnumUnitType.eUnit_Curr_A }, new[] { back.TypeCnt.m_devType, back.TypeCnt.m_uStyle, back.TypeCnt.m_dwPrtParamState, back.valChlRange.VolValue, back.valChlRange.CurValue, back.valParamUnit.CurUnit });
            Assert.Equal(multLangMng.EnumLangType.eLang_En, back.valLangType);
            // langTypeChange maps the enum to its integer, here the same as casting eLang_En.
            Assert.Equal((int)multLangMng.EnumLangType.eLang_En, back.langTypeChange(back.valLangType));
        }

        [Fact]
        public void FahrenheitShownWithItsOffsetAndReadBack()
        {
            // 100 in the stored unit becomes 100 × 1.8 + 32 = 212, formatted with one decimal
            // place.
            Assert.Equal("212.0", Misc.ChangeToString(100, EnumUnitType.eUnit_Tempture_F));
            double dValue = 0;
            // The reverse direction: the text "32" in Fahrenheit gives (32 − 32) / 1.8 = 0 in the
            // stored unit, and the bool reports that the text parsed.
            Assert.True(Misc.ShowValueToUnit(EnumUnitType.eUnit_Tempture_F, "32", ref dValue));
            // Compared to 9 decimal places, which allows for rounding in the division.
            Assert.Equal(0, dValue, 9);
        }

        [Fact]
        public void ExportedCellStyledWithTheGeneralNumberFormat()
        {
            using (var package = new OfficeOpenXml.ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Data");
                BuildTestData.SetStyleExcel(sheet.Cells["A1"]);
                // NumFmtID 0 is Excel's built-in General format, so SetStyleExcel must leave the
                // cell in that format.
                Assert.Equal(0, sheet.Cells["A1"].Style.Numberformat.NumFmtID);
            }
        }

        [Fact]
        public void EnglishPackLoadedAndMissingLanguageFallsBackToChinese()
        {
            // The language pack file beside the running executable, named by the btsDefines
            // constant.
            string strPack = Application.StartupPath + "\\" + btsDefines.eCnst_strBTSLangFileName;
            string strError = "";
            try
            {
                // After init with Chinese selected, BuildTest_Root has built-in Chinese text,
                // while SysCnfg_DlgStepEdr comes back as its own enum name.
                multLangMng.multLangMngInit();
                multLangMng.SetLangType(multLangMng.EnumLangType.eLang_Ch);
                Assert.Equal("根目录", multLangMng.GetLangStr(EnumLangID.BuildTest_Root));
                Assert.Equal("SysCnfg_DlgStepEdr", multLangMng.GetLangStr(EnumLangID.SysCnfg_DlgStepEdr));

                // With the English pack loaded, the type switches to English and BuildTest_Root
                // yields the text "BuildTest_Root".
                Assert.True(multLangMng.LoadLangPack(multLangMng.EnumLangType.eLang_En, strPack, ref strError));
                Assert.Equal(multLangMng.EnumLangType.eLang_En, multLangMng.GetLangType());
                Assert.Equal("BuildTest_Root", multLangMng.GetLangStr(EnumLangID.BuildTest_Root));

                // The pack has no French: the load fails and a French lookup falls back to Chinese.
                Assert.False(multLangMng.LoadLangPack(multLangMng.EnumLangType.eLang_Fr, strPack, ref strError));
                // The error text passed by ref names the language that could not be loaded.
                Assert.Contains("Fr", strError);
                multLangMng.SetLangType(multLangMng.EnumLangType.eLang_Fr);
                Assert.Equal("根目录", multLangMng.GetLangStr(EnumLangID.BuildTest_Root));
                Assert.Equal(multLangMng.EnumLangType.eLang_Ch, multLangMng.GetLangType());
            }
            finally
            {
                // The language is static state in multLangMng; resetting it keeps later tests that
                // compare against GetLangStr on Chinese.
                multLangMng.SetLangType(multLangMng.EnumLangType.eLang_Ch);
            }
        }

        // A colour setting is held as "0x" and hex digits, full RGB values included.
        [Fact]
        public void ColorSettingIsReadAsHexDigits()
        {
            // ToValueColor reads the digits after "0x" as hexadecimal: FF8000 is 16744448,
            // returned as a ulong.
            var item = new CnfgItem { m_strPath = "BuildTest\\ColorChg", m_strValue = "0xFF8000" };
            Assert.Equal(0xFF8000ul, item.ToValueColor());
        }

        [Fact]
        public void StepPlanEncodesAndDecodesBack()
        {
            // Every field set below has a non-default value, so a field that is dropped or
            // misplaced by Encode or Decode shows up as a mismatch.
            var plan = new UnStepInfoTS(0);
            var step = new StepInfoT();
            step.dwStepID = 1;
            step.btStepType = EnumStepType.stChgCurrVolt;
            step.dCtlParamValue = 1.1;
            step.mChamberParam.fTempture = 25.5f;
            plan.m_vcStep.Add(step);
            plan.m_ParamNameIDS.Add(new ParamName { nType = 2, strName = "BusVolt" });
            plan.m_DBTestInfoExpand.fChgMaxValue = 4.2f;
            plan.m_DBTestInfoExpand.dwDFCRC = 0x1234u;
            string strError = "";
            var ms = new MemoryStream();
            // Encode returns a positive length on success; on failure strError holds the reason
            // and becomes the assertion message.
            Assert.True(plan.Encode(new BinaryWriter(ms), ref strError) > 0, strError);

            // Rewind so Decode starts at the first byte Encode wrote.
            ms.Position = 0;
            var back = new UnStepInfoTS(0);
            Assert.True(back.Decode(new BinaryReader(ms), ref strError) > 0, strError);
            // Decode must stop exactly where Encode stopped; a difference means the two disagree
            // on the layout.
            Assert.Equal(ms.Length, ms.Position);
            Assert.Equal(EnumStepType.stChgCurrVolt, back.m_vcStep[0].btStepType);
            // Exact comparisons hold because each double and float is written and read back in its
            // own binary form with no rounding.
            Assert.Equal(1.1, back.m_vcStep[0].dCtlParamValue);
            Assert.Equal(25.5f, back.m_vcStep[0].mChamberParam.fTempture);
            Assert.Equal(2, back.m_ParamNameIDS[0].nType);
            Assert.Equal("BusVolt", back.m_ParamNameIDS[0].strName);
            Assert.Equal(4.2f, back.m_DBTestInfoExpand.fChgMaxValue);
            Assert.Equal(0x1234u, back.m_DBTestInfoExpand.dwDFCRC);
        }

        [Fact]
        public void PlanForTheHostEncodesADeepDbcPath()
        {
            // A DBC file in folders with Chinese names: its path takes more than the 256 bytes
            // the plan keeps for it.
            var plan = new StepInfoTS(0);
            // 3 + 24 × 7 + 8 = 179 characters, 144 of them Chinese; even at two bytes per Chinese
            // character that is 323 bytes.
            plan.chDBCFileFullPath = ("D:\\" + string.Concat(System.Linq.Enumerable.Repeat("电池测试数据\\", 24)) + "pack.dbc").ToCharArray();
            string strError = "";
            // Encoded with false as the second argument; the test only requires a positive length
            // instead of a failure.
            Assert.True(plan.Encode(new BinaryWriter(new MemoryStream()), false, ref strError) > 0, strError);
        }

        [Fact]
        public void ChannelEncodesAndDecodesBack()
        {
            var chl = new ChlInfo(0);
            chl.m_wDevId = 7;
            chl.m_btUnitID = 3;
            chl.m_dwUnitNuid = 0xA1B2C3u;
            chl.m_stChlStatus.FromCode(0x0102u);
            chl.m_ChlRng.fVoltRange1 = 5f;
            chl.m_ChlRng.fCurrRange2 = 20f;
            // Encode writes the sections these six flags pick; only the first and last are on, and
            // the fields asserted below all come back under that choice.
            chl.SetEncodeMask(true, false, false, false, false, true);
            chl.m_dwTestID_DFTrans = 99;
            // 4096 bytes of capacity is passed to Encode, which returns how many of them it used.
            byte[] buf = new byte[4096];
            string strError = "";
            int nLen = chl.Encode(ref buf, buf.Length, ref strError);
            Assert.True(nLen > 0, strError);

            var back = new ChlInfo(0);
            // Decode returns the number of bytes it consumed, which must equal what Encode
            // produced.
            Assert.Equal(nLen, back.Decode(buf, nLen, ref strError));
            Assert.Equal(new uint[] { 7, 3, 0xA1B2C3u, 99 }, new uint[] { back.m_wDevId, back.m_btUnitID, back.m_dwUnitNuid, back.m_dwTestID_DFTrans });
            // The status code survives FromCode and ToCode unchanged, and its bfChState bit field
            // reads as eChlStat_Inprocess.
            Assert.Equal(0x0102u, back.m_stChlStatus.ToCode());
            Assert.Equal((uint)EnumChlState.eChlStat_Inprocess, back.m_stChlStatus.bfChState);
            // With every other range left at 0, the maxima are the ones set: 5 from fVoltRange1
            // and 20 from fCurrRange2.
            Assert.Equal(5f, back.m_ChlRng.GetMaxVoltRange());
            Assert.Equal(20f, back.m_ChlRng.GetMaxCCurrRange());
            // 20 bytes is less than a full record, so Decode returns 0 rather than a partial
            // length.
            Assert.Equal(0, back.Decode(buf, 20, ref strError));
        }

        [Fact]
        public void DeviceRecordDecodes()
        {
            // 272 + 59 + 19 + 4 = 354 bytes, all zero except the fields written below in
            // BinaryWriter's little-endian order.
            var buf = new byte[272 + 59 + 19 + 4];
            var w = new BinaryWriter(new MemoryStream(buf));
            w.Write((byte)129); w.Write((byte)0); w.Write((byte)2); w.Write((byte)4);
            w.Write((ushort)19); w.Write(0x11u); w.Write(0x22u); w.Write((ushort)5);
            // The unit block begins at offset 272; its first byte, 2, decodes as
            // UnitRng.m_btUnitNo.
            w.Seek(272, SeekOrigin.Begin);
            w.Write((byte)2); w.Write(0x11u); w.Write(0x22u); w.Write((ushort)0x0102); w.Write((ushort)0x0304);
            // Two time stamps of seven bytes each, a ushort year then five bytes: m_CaliTime gets
            // year 2024, and the last byte of m_BulidTime, 5, is its m_btSec.
            w.Write((ushort)2024); w.Write(new byte[] { 3, 7, 10, 20, 30 });
            w.Write((ushort)2023); w.Write(new byte[] { 1, 2, 3, 4, 5 });
            // Eight range floats: 6 in the first slot comes back as the maximum volt range and 30
            // in the sixth as the maximum current range.
            w.Write(6f); w.Write(0f); w.Write(0f); w.Write(0f); w.Write(10f); w.Write(30f); w.Write(0f); w.Write(0f);
            // At offset 272 + 59 = 331, the 5 decodes as mChl.m_wDevId.
            w.Write((ushort)5); w.Write((byte)129);

            var dev = new DeviceInfo();
            string strError = "";
            // A complete buffer is consumed entirely, so the returned length equals its size.
            Assert.Equal(buf.Length, dev.Decode(buf, buf.Length, ref strError));
            Assert.Equal(0x22u, dev.m_dwUnitNuid);
            Assert.Equal(2, dev.UnitRng.m_btUnitNo);
            Assert.Equal(0x0102, dev.UnitRng.m_wUnitFirmWareVer);
            Assert.Equal(2024, dev.UnitRng.m_CaliTime.m_wYear);
            Assert.Equal(5, dev.UnitRng.m_BulidTime.m_btSec);
            Assert.Equal(6f, dev.UnitRng.m_Range.GetMaxVoltRange());
            Assert.Equal(30f, dev.UnitRng.m_Range.GetMaxCCurrRange());
            Assert.Equal(5, dev.mChl.m_wDevId);
            // 300 bytes end inside the unit block, so Decode returns 0.
            Assert.Equal(0, dev.Decode(buf, 300, ref strError));
        }
    }
}
