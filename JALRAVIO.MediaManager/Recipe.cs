/*
 * Plain property bags for an export recipe: a recipe is a list of studies, and each study carries
 * its identifying strings, its instance and evidence lists, and a flag asking for a DICOMDIR.
 */
using System.Collections.Generic;
using JALRAVIO.Dicom.Modify;

namespace JALRAVIO.MediaManager.MediaManager
{
    public class Recipe
    {
        public List<StudyInfo> Studies { get; set; }
    }

    public class StudyInfo
    {
        public string UserId { get; set; }
        public string VimsIP { get; set; }
        public string JobID { get; set; }
        public string StudyInstanceUid { get; set; }
        public List<Instance> Instances { get; set; }
        public List<Evidence> Evidence { get; set; }
        public bool CreateDicomDir { get; set; }
        public string PatientId { get; set; }
    }
}
