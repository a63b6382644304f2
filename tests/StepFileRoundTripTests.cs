using System.IO;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    public class StepFileRoundTripTests
    {
        [Fact]
        public void ChamberParamEncodesToItsSizeAndDecodesBack()
        {
            var prm = new stChamberParam(0);
            prm.SetEnableBit(3, true);
            prm.fTempture = 25.5f;
            prm.fHumidityLower = 40f;
            prm.nTimeOut = 600;
            string err = "";
            var ms = new MemoryStream();
            Assert.True(prm.Encode(new BinaryWriter(ms), ref err));
            Assert.Equal(prm.getEncodeSize(), (uint)ms.Length);

            ms.Position = 0;
            var back = new stChamberParam(0);
            Assert.True(back.Decode(new BinaryReader(ms), ref err));
            Assert.True(back.IsPosEnableBit(3));
            Assert.False(back.IsPosEnableBit(2));
            Assert.Equal(25.5f, back.fTempture);
            Assert.Equal(40f, back.fHumidityLower);
            Assert.Equal(600u, back.nTimeOut);
        }
    }
}
