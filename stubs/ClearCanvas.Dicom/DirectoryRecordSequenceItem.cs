// Stand-in for ClearCanvas.Dicom.DirectoryRecordSequenceItem (ClearCanvas DICOM library), written from the project's callers.
using System.Collections.Generic;

namespace ClearCanvas.Dicom
{
    /// <summary>A DICOMDIR directory record (PATIENT, STUDY, SERIES, IMAGE ...) with the records below it.</summary>
    public class DirectoryRecordSequenceItem : DicomSequenceItem
    {
        internal List<DirectoryRecordSequenceItem> LowerLevelRecords { get; } = new List<DirectoryRecordSequenceItem>();

        public IEnumerable<DirectoryRecordSequenceItem> LowerLevelDirectoryRecordCollection => LowerLevelRecords;
    }
}
