using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Program.Tests.Dicom;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// A staged export job in &lt;folder&gt;/stage/&lt;job&gt; and its recipe: patient P1's study with two images in one series and a
    /// non-DICOM evidence file, patient P2's study with one image. The images are made by dcmtk's dump2dcm; each lies in a
    /// folder named after its series, as the stager puts them.
    /// </summary>
    internal static class ExportRecipe
    {
        /// <summary>
        /// UIDs used here: series = study + ".1", instance = series + "." + number, e.g.
        /// ...271.1.1.2 for P1's second image.
        /// </summary>
        public const string StudyP1 = "1.2.826.0.1.3680043.10.271.1";
        public const string StudyP2 = "1.2.826.0.1.3680043.10.271.2";

        /// <summary>
        /// {0} is the patient id and also Doe^{0}, {1} the study UID and, with ".1", the series
        /// UID, {2} the SOP instance UID.
        /// </summary>
        private const string ImageDump = @"
(0008,0016) UI [1.2.840.10008.5.1.4.1.1.7]
(0008,0018) UI [{2}]
(0008,0020) DA [20240102]
(0008,0060) CS [OT]
(0010,0010) PN [Doe^{0}]
(0010,0020) LO [{0}]
(0020,000d) UI [{1}]
(0020,000e) UI [{1}.1]
(0020,0013) IS [1]" + ClearCanvasTestFiles.Pixels;

        /// <summary>Stages the files and returns the recipe (a JSON array of studies) naming them, with VimsIP 127.0.0.1.</summary>
        public static string Stage(string folder, string job, bool createDicomDir)
        {
            string stage = Path.Combine(folder, "stage", job);
            // The report lies under the stage folder, so Size counts it with the images.
            string report = Path.Combine(stage, "evidence", "report.pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(report));
            File.WriteAllText(report, "%PDF-1.4 findings");
            var studies = new[]
            {
                new
                {
                    // Both studies share user, server and job. Only P1's evidence lists a file;
                    // P2's evidence lists none.
                    UserId = "u1", VimsIP = "127.0.0.1", JobID = job, StudyInstanceUid = StudyP1, PatientId = "P1", CreateDicomDir = createDicomDir,
                    Instances = new[] { Image(stage, "P1", StudyP1, 1), Image(stage, "P1", StudyP1, 2) },
                    Evidence = new[] { new { FindingUID = StudyP1 + ".9", Files = new[] { report } } }
                },
                new
                {
                    UserId = "u1", VimsIP = "127.0.0.1", JobID = job, StudyInstanceUid = StudyP2, PatientId = "P2", CreateDicomDir = createDicomDir,
                    Instances = new[] { Image(stage, "P2", StudyP2, 1) },
                    Evidence = new[] { new { FindingUID = StudyP2 + ".9", Files = new string[0] } }
                }
            };
            return JsonConvert.SerializeObject(studies);
        }

        /// <summary>Bytes of every staged file.</summary>
        public static long Size(string folder, string job)
        {
            return Directory.GetFiles(Path.Combine(folder, "stage", job), "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
        }

        private static object Image(string stage, string patient, string study, int number)
        {
            // Images lie in a folder named after their series UID, as the stager puts them.
            string series = Path.Combine(stage, study + ".1");
            Directory.CreateDirectory(series);
            string image = ClearCanvasTestFiles.Dump2Dcm(series, "CHS+" + number + ".dcm", string.Format(ImageDump, patient, study, study + ".1." + number));
            // Only the .dcm stays staged, so Size and the exported file lists do not include the
            // text beside it.
            File.Delete(image + ".txt");
            return new { SopInstanceUid = study + ".1." + number, FilePath = image };
        }
    }
}
