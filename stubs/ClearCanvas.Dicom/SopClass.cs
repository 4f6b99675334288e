// Stand-in for ClearCanvas.Dicom.SopClass (ClearCanvas DICOM library), written from the project's callers.
namespace ClearCanvas.Dicom
{
    public class SopClass
    {
        public const string SecondaryCaptureImageStorageUid = "1.2.840.10008.5.1.4.1.1.7";

        internal SopClass(string uid)
        {
            Uid = uid ?? string.Empty;
        }

        public string Uid { get; }
    }
}
