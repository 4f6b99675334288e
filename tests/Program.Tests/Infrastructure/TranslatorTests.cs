/*
 * Checks that a resource key yields its English text and that strings passed through Tr come back
 * as the expected English text.
 */
using JALRAVIO;
using Xunit;

namespace Program.Tests.Infrastructure
{
    public class TranslatorTests
    {
        [Fact]
        public void KnownKeysComeFromTheResourcesAndUnknownTextFallsBack()
        {
            Assert.Equal("Edit", JALRAVIO.Translator.tr("Edit_Btn"));
            Assert.Equal("Scan completed.", "Scan completed.".Tr());
            Assert.Equal("No such text here.", "No such text here.".Tr());
        }
    }
}
