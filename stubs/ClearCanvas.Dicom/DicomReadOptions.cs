// Stand-in for ClearCanvas.Dicom.DicomReadOptions (ClearCanvas DICOM library), written from the project's callers.
using System;

namespace ClearCanvas.Dicom
{
    [Flags]
    public enum DicomReadOptions
    {
        Default = 0,

        /// <summary>Also read files without the Part-10 preamble and meta information (a bare data set).</summary>
        ReadNonPart10Files = 1,

        /// <summary>Leave the pixel data in the file and read it only when it is used.</summary>
        StorePixelDataReferences = 2
    }
}
