// Stand-in for ClearCanvas.Dicom.TransferSyntax (ClearCanvas DICOM library), written from the project's callers.
namespace ClearCanvas.Dicom
{
    public class TransferSyntax
    {
        internal const string ImplicitVrLittleEndianUid = "1.2.840.10008.1.2";
        internal const string ExplicitVrLittleEndianUid = "1.2.840.10008.1.2.1";
        internal const string ExplicitVrBigEndianUid = "1.2.840.10008.1.2.2";
        internal const string DeflatedExplicitVrLittleEndianUid = "1.2.840.10008.1.2.1.99";

        internal TransferSyntax(string uid)
        {
            UidString = uid;
        }

        public string UidString { get; }

        internal bool IsImplicitVr => UidString == ImplicitVrLittleEndianUid;

        /// <summary>Big endian and deflated data sets are not read or written here.</summary>
        internal bool IsSupported => UidString != ExplicitVrBigEndianUid && UidString != DeflatedExplicitVrLittleEndianUid;
    }
}
