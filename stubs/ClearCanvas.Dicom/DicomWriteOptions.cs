// Stand-in for ClearCanvas.Dicom.DicomWriteOptions (ClearCanvas DICOM library), written from the project's callers.
using System;

namespace ClearCanvas.Dicom
{
    [Flags]
    public enum DicomWriteOptions
    {
        Default = 0
    }
}
