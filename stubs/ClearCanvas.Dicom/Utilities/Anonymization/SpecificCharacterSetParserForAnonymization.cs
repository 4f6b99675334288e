// Stand-in for ClearCanvas.Dicom.Utilities.Anonymization.SpecificCharacterSetParserForAnonymization (the vendor's
// ClearCanvas build), written from the project's callers.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ClearCanvas.Dicom.Utilities.Anonymization
{
    /// <summary>
    /// Converts text values between their raw form (the bytes of the file, one char per byte, as DicomAttribute
    /// holds them) and Unicode, following a Specific Character Set (0008,0005) value: single-byte sets, ISO 2022
    /// code extensions (escape sequences switching G0/G1, e.g. Japanese "\ISO 2022 IR 87") and the
    /// multi-byte sets without extensions (ISO_IR 192, GB18030, GBK).
    /// </summary>
    public static class SpecificCharacterSetParserForAnonymization
    {
        private static readonly CharacterSet Ascii = new CharacterSet("ISO 2022 IR 6", "\u001b(B", false, 1, 20127);

        private static readonly CharacterSet[] _sets =
        {
            Ascii,
            new CharacterSet("ISO 2022 IR 100", "\u001b-A", true, 1, 28591),
            new CharacterSet("ISO 2022 IR 101", "\u001b-B", true, 1, 28592),
            new CharacterSet("ISO 2022 IR 109", "\u001b-C", true, 1, 28593),
            new CharacterSet("ISO 2022 IR 110", "\u001b-D", true, 1, 28594),
            new CharacterSet("ISO 2022 IR 144", "\u001b-L", true, 1, 28595),
            new CharacterSet("ISO 2022 IR 127", "\u001b-G", true, 1, 28596),
            new CharacterSet("ISO 2022 IR 126", "\u001b-F", true, 1, 28597),
            new CharacterSet("ISO 2022 IR 138", "\u001b-H", true, 1, 28598),
            new CharacterSet("ISO 2022 IR 148", "\u001b-M", true, 1, 28599),
            new CharacterSet("ISO 2022 IR 203", "\u001b-b", true, 1, 28605),
            new CharacterSet("ISO 2022 IR 166", "\u001b-T", true, 1, 874),
            new CharacterSet("ISO 2022 IR 13", "\u001b)I", true, 1, 932),     // JIS X 0201 katakana
            new CharacterSet("ISO 2022 IR 87", "\u001b$B", false, 2, 51932),  // JIS X 0208, via EUC-JP
            new CharacterSet("ISO 2022 IR 159", "\u001b$(D", false, 3, 51932), // JIS X 0212, via EUC-JP
            new CharacterSet("ISO 2022 IR 149", "\u001b$)C", true, 2, 51949), // KS X 1001, via EUC-KR
            new CharacterSet("ISO 2022 IR 58", "\u001b$)A", true, 2, 936)     // GB 2312, via EUC-CN
        };

        // Sets added, in this order, when a value needs characters the file's character set lacks.
        private static readonly string[] _extensions = { "ISO 2022 IR 100", "ISO 2022 IR 87", "ISO 2022 IR 13", "ISO 2022 IR 149", "ISO 2022 IR 58" };

        private static readonly Dictionary<string, int> _withoutExtensions = new Dictionary<string, int>
        {
            { "ISO_IR 192", 65001 }, { "GB18030", 54936 }, { "GBK", 936 }
        };

        /// <summary>Decodes a raw value into Unicode.</summary>
        public static string Parse(string rawValue, string specificCharacterSet)
        {
            if (string.IsNullOrEmpty(rawValue))
            {
                return rawValue;
            }

            var bytes = DicomAttribute.Latin1.GetBytes(rawValue);
            var terms = Terms(specificCharacterSet);
            int codePage;
            if (_withoutExtensions.TryGetValue(terms[0], out codePage))
            {
                return Encoding.GetEncoding(codePage).GetString(bytes);
            }

            var initialG1 = Find(terms[0]);
            initialG1 = initialG1 != null && initialG1.IsG1 ? initialG1 : null;
            CharacterSet g0 = Ascii, g1 = initialG1;
            var text = new StringBuilder();
            for (int i = 0; i < bytes.Length;)
            {
                byte b = bytes[i];
                var designated = b == 0x1b ? _sets.FirstOrDefault(s => Matches(bytes, i, s.Escape)) : null;
                if (designated != null)
                {
                    i += designated.Escape.Length;
                    g0 = designated.IsG1 ? g0 : designated;
                    g1 = designated.IsG1 ? designated : g1;
                }
                else if (b == 0x1b && Matches(bytes, i, "\u001b(J"))
                {
                    i += 3;
                    g0 = Ascii; // JIS X 0201 romaji, read as ASCII
                }
                else if (b < 0x80 && (g0 == Ascii || b < 0x21 || i + 1 >= bytes.Length))
                {
                    text.Append((char)b);
                    g1 = "\\^=\r\n\t\f".IndexOf((char)b) >= 0 ? initialG1 : g1;
                    i++;
                }
                else if (b < 0x80)
                {
                    text.Append(g0.Decode(bytes, i, true));
                    i += 2;
                }
                else if (g1 != null)
                {
                    int width = g1.Width;
                    text.Append(g1.Decode(bytes, i, false));
                    i += width;
                }
                else
                {
                    text.Append((char)b);
                    i++;
                }
            }

            return text.ToString();
        }

        /// <summary>Encodes Unicode text into a raw value for the given character set.</summary>
        public static string Unparse(string specificCharacterSet, string unicodeValue)
        {
            List<string> ignored;
            return Unparse(specificCharacterSet, unicodeValue, out ignored);
        }

        /// <summary>
        /// Encodes Unicode text into a raw value; <paramref name="charsetsThatMustBeAdded"/> lists the character sets
        /// (defined terms) the value needed beyond the given ones, whose escape sequences the raw value already uses.
        /// </summary>
        public static string Unparse(string specificCharacterSet, string unicodeValue, out List<string> charsetsThatMustBeAdded)
        {
            charsetsThatMustBeAdded = new List<string>();
            if (string.IsNullOrEmpty(unicodeValue))
            {
                return unicodeValue;
            }

            var terms = Terms(specificCharacterSet);
            int codePage;
            if (_withoutExtensions.TryGetValue(terms[0], out codePage))
            {
                var encoding = Encoding.GetEncoding(codePage);
                if (encoding.GetString(encoding.GetBytes(unicodeValue)) == unicodeValue)
                {
                    return DicomAttribute.Latin1.GetString(encoding.GetBytes(unicodeValue));
                }

                return Utf8(terms[0], unicodeValue, charsetsThatMustBeAdded);
            }

            var available = terms.Select(Find).Where(s => s != null).ToList();
            var initialG1 = available.FirstOrDefault() != null && available[0].IsG1 ? available[0] : null;
            CharacterSet g0 = Ascii, g1 = initialG1;
            var output = new List<byte>();
            foreach (char c in unicodeValue)
            {
                if (c < 0x80)
                {
                    if (g0 != Ascii)
                    {
                        output.AddRange(Ascii.EscapeBytes);
                        g0 = Ascii;
                    }

                    output.Add((byte)c);
                    g1 = "\\^=\r\n\t\f".IndexOf(c) >= 0 ? initialG1 : g1;
                    continue;
                }

                byte[] code = null;
                var set = new[] { g1, g0 }.Concat(available).Concat(_extensions.Select(Find))
                    .FirstOrDefault(s => s != null && (code = s.Encode(c)) != null);
                if (set == null)
                {
                    charsetsThatMustBeAdded.Clear();
                    return Utf8(terms[0], unicodeValue, charsetsThatMustBeAdded);
                }

                if (!available.Contains(set))
                {
                    available.Add(set);
                    charsetsThatMustBeAdded.Add(set.Term);
                }

                if (set.IsG1 ? g1 != set : g0 != set)
                {
                    output.AddRange(set.EscapeBytes);
                    g0 = set.IsG1 ? g0 : set;
                    g1 = set.IsG1 ? set : g1;
                }

                output.AddRange(code);
            }

            if (g0 != Ascii)
            {
                output.AddRange(Ascii.EscapeBytes);
            }

            return DicomAttribute.Latin1.GetString(output.ToArray());
        }

        private static string Utf8(string firstTerm, string unicodeValue, List<string> charsetsThatMustBeAdded)
        {
            if (firstTerm != "ISO_IR 192")
            {
                charsetsThatMustBeAdded.Add("ISO_IR 192");
            }

            return DicomAttribute.Latin1.GetString(Encoding.UTF8.GetBytes(unicodeValue));
        }

        // The terms of (0008,0005), with "ISO_IR n" read as the same set as "ISO 2022 IR n"; "" is ASCII.
        private static string[] Terms(string specificCharacterSet)
        {
            return (specificCharacterSet ?? string.Empty).Split('\\').Select(t => t.Trim()).ToArray();
        }

        private static CharacterSet Find(string term)
        {
            term = term.Length == 0 ? Ascii.Term : term.Replace("ISO_IR ", "ISO 2022 IR ");
            return _sets.FirstOrDefault(s => s.Term == term);
        }

        private static bool Matches(byte[] bytes, int index, string escape)
        {
            return index + escape.Length <= bytes.Length && !escape.Where((c, k) => bytes[index + k] != c).Any();
        }

        private class CharacterSet
        {
            private readonly int _codePage;

            public CharacterSet(string term, string escape, bool isG1, int width, int codePage)
            {
                Term = term;
                Escape = escape;
                IsG1 = isG1;
                Width = width == 3 ? 2 : width;
                _codePage = codePage;
                IsJisX0212 = width == 3;
            }

            public string Term { get; }

            public string Escape { get; }

            public byte[] EscapeBytes => Encoding.ASCII.GetBytes(Escape);

            /// <summary>True for sets invoked in G1 (bytes 0xA0-0xFF), false for G0 (0x21-0x7E).</summary>
            public bool IsG1 { get; }

            /// <summary>Bytes per character in the value.</summary>
            public int Width { get; }

            private bool IsJisX0212 { get; }

            private Encoding Encoding => Encoding.GetEncoding(_codePage);

            /// <summary>The character at <paramref name="index"/>; G0 multi-byte sets are read through their EUC form.</summary>
            public string Decode(byte[] bytes, int index, bool g0)
            {
                var code = bytes.Skip(index).Take(Width).Select(b => g0 ? (byte)(b | 0x80) : b);
                return Encoding.GetString((IsJisX0212 ? new byte[] { 0x8f }.Concat(code) : code).ToArray());
            }

            /// <summary>The bytes for <paramref name="c"/> in this set, or null when the set lacks it.</summary>
            public byte[] Encode(char c)
            {
                if (this == Ascii)
                {
                    return null;
                }

                var code = Encoding.GetBytes(new[] { c });
                if (Encoding.GetString(code) != c.ToString())
                {
                    return null;
                }

                if (IsJisX0212)
                {
                    code = code.Length == 3 && code[0] == 0x8f ? code.Skip(1).ToArray() : null;
                }

                if (code == null || code.Length != Width || code.Any(b => b < (Width == 1 ? 0x80 : 0xa1)))
                {
                    return null;
                }

                return IsG1 ? code : code.Select(b => (byte)(b & 0x7f)).ToArray();
            }
        }
    }
}
