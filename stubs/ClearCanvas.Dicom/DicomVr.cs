// Stand-in for ClearCanvas.Dicom.DicomVr (ClearCanvas DICOM library), written from the project's callers.
using System.Collections.Generic;

namespace ClearCanvas.Dicom
{
    /// <summary>
    /// A DICOM value representation: its two-letter name, maximum value length and how its value is held.
    /// </summary>
    public class DicomVr
    {
        private static readonly Dictionary<string, DicomVr> _byName = new Dictionary<string, DicomVr>();

        /// <summary>
        /// These fields are internal in this stub, while ClearCanvas declares its DicomVr fields
        /// public. Only LO, LT, PN, SH, ST, UN and UT are public here.
        /// </summary>
        internal static readonly DicomVr AEvr = new DicomVr("AE", 16, 0);
        internal static readonly DicomVr ASvr = new DicomVr("AS", 4, 0);
        internal static readonly DicomVr ATvr = new DicomVr("AT", 4, 4);
        internal static readonly DicomVr CSvr = new DicomVr("CS", 16, 0);
        internal static readonly DicomVr DAvr = new DicomVr("DA", 8, 0);
        internal static readonly DicomVr DSvr = new DicomVr("DS", 16, 0);
        internal static readonly DicomVr DTvr = new DicomVr("DT", 26, 0);
        internal static readonly DicomVr FLvr = new DicomVr("FL", 4, 4);
        internal static readonly DicomVr FDvr = new DicomVr("FD", 8, 8);
        internal static readonly DicomVr ISvr = new DicomVr("IS", 12, 0);
        public static readonly DicomVr LOvr = new DicomVr("LO", 64, 0);
        public static readonly DicomVr LTvr = new DicomVr("LT", 10240, 0);
        internal static readonly DicomVr OBvr = new DicomVr("OB", uint.MaxValue - 1, -1);
        internal static readonly DicomVr ODvr = new DicomVr("OD", uint.MaxValue - 1, -1);
        internal static readonly DicomVr OFvr = new DicomVr("OF", uint.MaxValue - 1, -1);
        internal static readonly DicomVr OLvr = new DicomVr("OL", uint.MaxValue - 1, -1);
        internal static readonly DicomVr OVvr = new DicomVr("OV", uint.MaxValue - 1, -1);
        internal static readonly DicomVr OWvr = new DicomVr("OW", uint.MaxValue - 1, -1);
        public static readonly DicomVr PNvr = new DicomVr("PN", 64, 0);
        public static readonly DicomVr SHvr = new DicomVr("SH", 16, 0);
        internal static readonly DicomVr SLvr = new DicomVr("SL", 4, 4);
        internal static readonly DicomVr SQvr = new DicomVr("SQ", uint.MaxValue - 1, -2);
        internal static readonly DicomVr SSvr = new DicomVr("SS", 2, 2);
        public static readonly DicomVr STvr = new DicomVr("ST", 1024, 0);
        internal static readonly DicomVr SVvr = new DicomVr("SV", 8, 8);
        internal static readonly DicomVr TMvr = new DicomVr("TM", 16, 0);
        internal static readonly DicomVr UCvr = new DicomVr("UC", uint.MaxValue - 1, 0);
        internal static readonly DicomVr UIvr = new DicomVr("UI", 64, 0);
        internal static readonly DicomVr ULvr = new DicomVr("UL", 4, 4);
        public static readonly DicomVr UNvr = new DicomVr("UN", uint.MaxValue - 1, -1);
        internal static readonly DicomVr URvr = new DicomVr("UR", uint.MaxValue - 1, 0);
        internal static readonly DicomVr USvr = new DicomVr("US", 2, 2);
        public static readonly DicomVr UTvr = new DicomVr("UT", uint.MaxValue - 1, 0);
        internal static readonly DicomVr UVvr = new DicomVr("UV", 8, 8);

        private DicomVr(string name, uint maximumLength, int valueSize)
        {
            Name = name;
            MaximumLength = maximumLength;
            ValueSize = valueSize;
            _byName[name] = this;
        }

        public string Name { get; }

        public uint MaximumLength { get; }

        /// <summary>Bytes per value for binary numbers, 0 for text, -1 for byte strings, -2 for sequences.</summary>
        internal int ValueSize { get; }

        internal bool IsText => ValueSize == 0;

        /// <summary>Text VRs whose one value may hold backslashes (never split into several values).</summary>
        internal bool IsSingleValueText => this == LTvr || this == STvr || this == UTvr || this == URvr;

        /// <summary>VRs written in explicit VR with a reserved word and a 32-bit length.</summary>
        internal bool HasLongLength => ValueSize < 0 || this == UCvr || this == URvr || this == UTvr || this == SVvr || this == UVvr;

        internal static DicomVr GetVr(string name)
        {
            DicomVr vr;
            return name != null && _byName.TryGetValue(name, out vr) ? vr : null;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
