using System.Collections.Generic;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    public class PartB_ExpressionTests
    {
        [Fact]
        public void ConstantGetsOneIdAndTheFinalIdFollowsTheGlobalCounter()
        {
            var consts = new FConstVarS();
            uint id = consts.AddFConstVarID(1.5f);
            Assert.Equal(id, consts.AddFConstVarID(1.5f));
            Assert.NotEqual(id, consts.AddFConstVarID(2.5f));

            uint dwGlID = 100;
            var sysVars = new List<SysVar>();
            consts.SetFloatConstVarID(ref dwGlID, ref sysVars);
            Assert.Equal(102u, dwGlID);
            Assert.Equal(0x0B700065u, consts.gGetIDByValue(2.5f));
            Assert.Equal(0x0B700064u, consts.AddFConstVarID(1.5f));
            Assert.Equal(2.5f, sysVars[1].m_fValue);
        }
    }
}
