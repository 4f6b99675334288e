// Stand-in for ClearCanvas.Dicom.Utilities.Anonymization.DicomAnonymizerException (ClearCanvas DICOM library), written from the project's callers.
namespace ClearCanvas.Dicom.Utilities.Anonymization
{
    public class DicomAnonymizerException : DicomException
    {
        public DicomAnonymizerException(string message)
            : base(message)
        {
        }
    }
}
