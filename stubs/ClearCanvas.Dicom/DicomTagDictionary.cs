// Stand-in for ClearCanvas.Dicom.DicomTagDictionary (ClearCanvas DICOM library), written from the project's callers.
// The dictionary itself is read at run time from dcmtk's data dictionary (dicom.dic, Debian package dcmtk/libdcmtk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ClearCanvas.Dicom
{
    public static class DicomTagDictionary
    {
        // ClearCanvas-style names that the DICOM keywords do not carry (the possessive of "Patient's ...").
        private static readonly Dictionary<string, string> _variableNameOverrides = new Dictionary<string, string>
        {
            { "PatientName", "PatientsName" },
            { "PatientBirthDate", "PatientsBirthDate" },
            { "PatientSex", "PatientsSex" }
        };

        private static readonly Dictionary<uint, DicomTag> _tags = new Dictionary<uint, DicomTag>();
        private static readonly Dictionary<string, DicomTag> _byKeyword = new Dictionary<string, DicomTag>();
        private static readonly List<Tuple<TagRange, TagRange, DicomTag>> _repeating = new List<Tuple<TagRange, TagRange, DicomTag>>();
        private static readonly List<DicomTag> _list;

        static DicomTagDictionary()
        {
            foreach (var line in File.ReadAllLines(FindDictionaryFile()))
            {
                var fields = line.Split('\t');
                if (line.StartsWith("#") || fields.Length < 5 || fields[1] == "na" ||
                    fields[4] == "PRIVATE" || fields[4] == "GENERIC" || fields[4] == "ILLEGAL")
                {
                    continue;
                }

                var parts = fields[0].Trim('(', ')').Split(',');
                TagRange group = TagRange.Parse(parts[0]), element = TagRange.Parse(parts[1]);
                var keyword = fields[2];
                var retired = keyword.StartsWith("RETIRED_");
                if (retired)
                {
                    keyword = keyword.Substring("RETIRED_".Length);
                }

                var vr = DicomVr.GetVr(MapVr(fields[1]));
                var words = SplitWords(keyword);
                string variableName;
                if (!_variableNameOverrides.TryGetValue(keyword, out variableName))
                {
                    variableName = string.Concat(words.Select(w => char.ToUpperInvariant(w[0]) + w.Substring(1).ToLowerInvariant()));
                }

                var vm = fields[3].Split('-');
                uint vmLow, vmHigh;
                uint.TryParse(vm[0], out vmLow);
                if (!uint.TryParse(vm[vm.Length - 1], out vmHigh))
                {
                    vmHigh = uint.MaxValue;
                }

                // The multi-VR flag, VM bounds and retired flag worked out here reach the DicomTag
                // stub's constructor, which drops them, whereas ClearCanvas's DicomTag keeps them
                // as properties.
                var tag = new DicomTag(DicomTag.GetTagValue(group.Low, element.Low), string.Join(" ", words), variableName,
                    vr, fields[1] == "xs" || fields[1] == "ox" || fields[1] == "px", vmLow, vmHigh, retired);
                if (group.IsSingle && element.IsSingle)
                {
                    _tags[tag.TagValue] = tag;
                }
                else
                {
                    _repeating.Add(Tuple.Create(group, element, tag));
                }

                if (!retired || !_byKeyword.ContainsKey(keyword))
                {
                    _byKeyword[keyword] = tag;
                }
            }

            _list = _tags.Values.Concat(_repeating.Select(r => r.Item3)).OrderBy(t => t.TagValue).ToList();
        }

        /// <summary>The dictionary entry for a tag, or null for private and unknown tags.</summary>
        public static DicomTag GetDicomTag(uint tag)
        {
            DicomTag found;
            if (_tags.TryGetValue(tag, out found))
            {
                return found;
            }

            ushort group = (ushort)(tag >> 16), element = (ushort)tag;
            var entry = _repeating.FirstOrDefault(r => r.Item1.Contains(group) && r.Item2.Contains(element));
            if (entry == null)
            {
                return null;
            }

            var t = entry.Item3;
            return new DicomTag(tag, t.Name, t.VariableName, t.VR, false, 1, 1, false);
        }

        public static DicomTag GetDicomTag(ushort group, ushort element)
        {
            return GetDicomTag(DicomTag.GetTagValue(group, element));
        }

        public static IList<DicomTag> GetDicomTagList()
        {
            return _list.ToList();
        }

        /// <summary>The entry for a DICOM keyword as dcmtk spells it (e.g. PatientName), or null.</summary>
        internal static DicomTag GetDicomTagByKeyword(string keyword)
        {
            DicomTag tag;
            return _byKeyword.TryGetValue(keyword, out tag) ? tag : null;
        }

        /// <summary>The tag to use for an attribute: the dictionary's, else a private/unknown one with a fitting VR.</summary>
        internal static DicomTag GetOrCreateDicomTag(uint tag)
        {
            var found = GetDicomTag(tag);
            if (found != null)
            {
                return found;
            }

            ushort group = (ushort)(tag >> 16), element = (ushort)tag;
            var vr = element == 0 ? DicomVr.ULvr : (group & 1) == 1 && element >= 0x10 && element <= 0xff ? DicomVr.LOvr : DicomVr.UNvr;
            return new DicomTag(tag, "Private Tag", "PrivateTag", vr, false, 1, 1, false);
        }

        private static string FindDictionaryFile()
        {
            var candidates = (Environment.GetEnvironmentVariable("DCMDICTPATH") ?? "").Split(Path.PathSeparator)
                .Where(p => p.EndsWith("dicom.dic")).ToList();
            if (Directory.Exists("/usr/share"))
            {
                candidates.AddRange(Directory.GetDirectories("/usr/share", "libdcmtk*").Select(d => Path.Combine(d, "dicom.dic")));
                candidates.Add("/usr/share/dcmtk/dicom.dic");
            }

            var file = candidates.FirstOrDefault(File.Exists);
            if (file == null)
            {
                // This runs from the static constructor, so a missing file makes the first use of
                // DicomTagDictionary throw a TypeInitializationException wrapping this
                // DicomException, and every later use fails as well. ClearCanvas's dictionary is
                // built into the library and needs no file.
                throw new DicomException("The DICOM data dictionary dicom.dic (package dcmtk) was not found; set DCMDICTPATH to it.");
            }

            return file;
        }

        private static string MapVr(string vr)
        {
            switch (vr)
            {
                case "up": return "UL";
                case "xs": return "US";
                case "ox":
                case "px":
                case "lt": return "OW";
                default: return vr;
            }
        }

        // Splits a DICOM keyword into words: PatientID -> Patient ID, MRAcquisitionType -> MR Acquisition Type.
        private static List<string> SplitWords(string keyword)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            for (int i = 0; i < keyword.Length; i++)
            {
                char c = keyword[i];
                bool boundary = i > 0 && char.IsUpper(c) &&
                    (!char.IsUpper(keyword[i - 1]) || (i + 1 < keyword.Length && char.IsLower(keyword[i + 1])));
                if (boundary && word.Length > 0)
                {
                    words.Add(word.ToString());
                    word.Clear();
                }

                word.Append(c);
            }

            words.Add(word.ToString());
            return words;
        }

        private struct TagRange
        {
            public ushort Low;
            public ushort High;
            public int Parity; // 0 even, 1 odd, 2 both

            public bool IsSingle => Low == High;

            public bool Contains(ushort value)
            {
                return value >= Low && value <= High && (Parity == 2 || (value & 1) == Parity);
            }

            public static TagRange Parse(string text)
            {
                var p = text.Split('-');
                var range = new TagRange { Low = Convert.ToUInt16(p[0], 16), High = Convert.ToUInt16(p[p.Length - 1], 16) };
                range.Parity = p.Length == 3 ? (p[1] == "o" ? 1 : 2) : 0;
                return range;
            }
        }
    }
}
