using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// A staged export job in &lt;folder&gt;/stage/&lt;job&gt; and its recipe: patient P1's study with two images in one series and a
    /// non-DICOM evidence file, patient P2's study with one image. The images are made by dcmtk's dump2dcm; each lies in a
    /// folder named after its series, as the stager puts them.
    /// </summary>
    internal static class ExportRecipe
    {
        public const string StudyP1 = "1.2.826.0.1.3680043.10.271.1";
        public const string StudyP2 = "1.2.826.0.1.3680043.10.271.2";

        private const string ImageDump = @"
(0008,0016) UI [1.2.840.10008.5.1.4.1.1.7]
(0008,0018) UI [{2}]
(0008,0020) DA [20240102]
(0008,0060) CS [OT]
(0010,0010) PN [Doe^{0}]
(0010,0020) LO [{0}]
(0020,000d) UI [{1}]
(0020,000e) UI [{1}.1]
(0020,0013) IS [1]
(0028,0002) US 1
(0028,0004) CS [MONOCHROME2]
(0028,0010) US 2
(0028,0011) US 2
(0028,0100) US 8
(0028,0101) US 8
(0028,0102) US 7
(0028,0103) US 0
(7fe0,0010) OB 01\02\03\04
";

        /// <summary>Stages the files and returns the recipe (a JSON array of studies) naming them, with VimsIP 127.0.0.1.</summary>
        public static string Stage(string folder, string job, bool createDicomDir)
        {
            string stage = Path.Combine(folder, "stage", job);
            string report = Path.Combine(stage, "evidence", "report.pdf");
            Directory.CreateDirectory(Path.GetDirectoryName(report));
            File.WriteAllText(report, "%PDF-1.4 findings");
            var studies = new[]
            {
                new
                {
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
            string series = Path.Combine(stage, study + ".1");
            Directory.CreateDirectory(series);
            string dump = Path.GetTempFileName();
            string image = Path.Combine(series, "CHS+" + number + ".dcm");
            File.WriteAllText(dump, string.Format(ImageDump, patient, study, study + ".1." + number));
            Run("dump2dcm", "\"" + dump + "\" \"" + image + "\"");
            File.Delete(dump);
            return new { SopInstanceUid = study + ".1." + number, FilePath = image };
        }

        /// <summary>Runs a dcmtk tool; a non-zero exit fails the test. Returns its output.</summary>
        public static string Run(string tool, string arguments)
        {
            var start = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, tool + " " + arguments + ": " + error);
                return output;
            }
        }
    }
}
