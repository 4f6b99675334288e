// Stand-in for ClearCanvas.Dicom.Utilities.Anonymization.SeriesData (ClearCanvas DICOM library), written from the project's callers.
namespace ClearCanvas.Dicom.Utilities.Anonymization
{
    /// <summary>The series values an anonymised file gets (empty: the attribute is left empty).</summary>
    public class SeriesData
    {
        public string ProtocolName { get; set; }

        public string SeriesDescription { get; set; }

        public string SeriesNumber { get; set; }
    }
}
