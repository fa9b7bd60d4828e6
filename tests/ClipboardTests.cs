using Xunit;

namespace Drasarel.Tests
{
    public class ClipboardTests
    {
        [Fact]
        public void CopiedTextComesBack()
        {
            UniClipboard.SetText("equipo-1234");
            Assert.Equal("equipo-1234", UniClipboard.GetText());
        }
    }
}
