// Stand-in for ClearCanvas.Dicom.DicomException (ClearCanvas DICOM library), written from the project's callers.
using System;

namespace ClearCanvas.Dicom
{
    public class DicomException : Exception
    {
        public DicomException(string message)
            : base(message)
        {
        }

        public DicomException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
