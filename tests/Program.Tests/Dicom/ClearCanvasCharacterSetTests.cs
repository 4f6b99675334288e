using System.Collections.Generic;
using System.Linq;
using ClearCanvas.Dicom.Utilities.Anonymization;
using Xunit;

namespace Program.Tests.Dicom
{
    public class ClearCanvasCharacterSetTests
    {
        private const string JapaneseName = "Yamada^Tarou=\u5c71\u7530^\u592a\u90ce=\u3084\u307e\u3060^\u305f\u308d\u3046";

        // The value bytes of PS3.5 Annex H.3.1 (Specific Character Set "\ISO 2022 IR 87").
        private static readonly byte[] _japaneseNameBytes =
            System.Text.Encoding.ASCII.GetBytes("Yamada^Tarou=").Concat(new byte[]
            {
                0x1b, 0x24, 0x42, 0x3b, 0x33, 0x45, 0x44, 0x1b, 0x28, 0x42, 0x5e, 0x1b, 0x24, 0x42, 0x42, 0x40, 0x4f, 0x3a, 0x1b, 0x28, 0x42,
                0x3d, 0x1b, 0x24, 0x42, 0x24, 0x64, 0x24, 0x5e, 0x24, 0x40, 0x1b, 0x28, 0x42, 0x5e, 0x1b, 0x24, 0x42, 0x24, 0x3f, 0x24, 0x6d,
                0x24, 0x26, 0x1b, 0x28, 0x42
            }).ToArray();

        [Fact]
        public void JapaneseIso2022NameIsParsedAndUnparsed()
        {
            var raw = new string(_japaneseNameBytes.Select(b => (char)b).ToArray());

            Assert.Equal(JapaneseName, SpecificCharacterSetParserForAnonymization.Parse(raw, "\\ISO 2022 IR 87"));
            Assert.Equal(raw, SpecificCharacterSetParserForAnonymization.Unparse("\\ISO 2022 IR 87", JapaneseName));
        }

        [Fact]
        public void NameOutsideTheFileCharacterSetNamesTheSetToAdd()
        {
            List<string> added;
            var raw = SpecificCharacterSetParserForAnonymization.Unparse("ISO_IR 100", "M\u00fcller^\u5c71\u7530", out added);

            Assert.Equal(new[] { "ISO 2022 IR 87" }, added);
            Assert.Equal("M\u00fcller^\u5c71\u7530", SpecificCharacterSetParserForAnonymization.Parse(raw, "ISO 2022 IR 100\\ISO 2022 IR 87"));
        }
    }
}
