// Stand-in for ClearCanvas.Dicom.DicomTag (ClearCanvas DICOM library), written from the project's callers.
namespace ClearCanvas.Dicom
{
    /// <summary>
    /// A DICOM tag: its (group,element) value, names and value representation.
    /// Two tags are equal when their tag values are equal.
    /// </summary>
    public class DicomTag
    {
        public DicomTag(uint tag, string name, string varName, DicomVr vr, bool isMultiVrTag, uint vmLow, uint vmHigh, bool isRetired)
        {
            TagValue = tag;
            Name = name;
            VariableName = varName;
            VR = vr;
        }

        public uint TagValue { get; }

        public string Name { get; }

        /// <summary>The tag's name as an identifier, e.g. PatientsName, StudyInstanceUid.</summary>
        public string VariableName { get; }

        public DicomVr VR { get; }

        public ushort Group => (ushort)(TagValue >> 16);

        public ushort Element => (ushort)(TagValue & 0xffff);

        public bool IsPrivate => (Group & 1) == 1;

        public static uint GetTagValue(ushort group, ushort element)
        {
            return ((uint)group << 16) | element;
        }

        public DicomAttribute CreateDicomAttribute()
        {
            return VR == DicomVr.SQvr ? new DicomAttributeSQ(this) : new DicomAttribute(this);
        }

        public override bool Equals(object obj)
        {
            var other = obj as DicomTag;
            return other != null && other.TagValue == TagValue;
        }

        public override int GetHashCode()
        {
            return (int)TagValue;
        }

        public override string ToString()
        {
            return string.Format("({0:X4},{1:X4}) {2}", Group, Element, VariableName);
        }
    }
}
