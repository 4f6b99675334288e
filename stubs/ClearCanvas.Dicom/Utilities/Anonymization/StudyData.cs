// Stand-in for ClearCanvas.Dicom.Utilities.Anonymization.StudyData (ClearCanvas DICOM library), written from the project's callers.
namespace ClearCanvas.Dicom.Utilities.Anonymization
{
    /// <summary>The study and patient values an anonymised file gets (empty: the attribute is left empty).</summary>
    public class StudyData
    {
        public string AccessionNumber { get; set; }

        public string StudyDateRaw { get; set; }

        public string StudyDescription { get; set; }

        public string StudyId { get; set; }

        public string PatientsNameRaw { get; set; }

        public string PatientId { get; set; }

        public string PatientsBirthDateRaw { get; set; }

        public string PatientsSex { get; set; }
    }
}
