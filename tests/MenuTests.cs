using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void J1_BootLoadsTheMenu()
        {
            using var p = new Partida();
            string s = p.Jugar("wait 1");
            Assert.Contains("[scene] loaded EscenaMenu (build index 1)", s);
            Assert.Contains("[music] playlist Menu starts", s);
        }
    }
}
