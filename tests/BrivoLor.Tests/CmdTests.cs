using BrivoLor.Help;
using Xunit;

namespace BrivoLor.Tests
{
    public class CmdTests
    {
        [Fact]
        public void MacroNameGoesThroughTheNameBlockAndBack()
        {
            string name = "マクロ一覧テストのＡＢＣＤＥ1";
            byte[] block = Cmd.Changecode(name);

            Assert.Equal(15, name.Length);
            Assert.Equal(32, block.Length);
            Assert.Equal(0, block[0]);
            Assert.Equal(0, block[1]);
            Assert.Equal(name, Cmd.ByteTOWore(block));
        }

        [Fact]
        public void LongWaitIsMarkedAndBigEndian()
        {
            Assert.Equal(new byte[] { 0x00, 0x01, 0x01, 0x2C }, Cmd.ChangLongDelayTime(300));
            Assert.Equal(0, Cmd.ChangLongDelayTime(127)[1]);
        }
    }
}
