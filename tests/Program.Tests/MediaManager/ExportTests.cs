/*
 * Exports staged jobs through ExporterWindow, which runs the exporter on the window thread. The
 * exporter talks to the VIMS process the collection provides. ExportRecipe first writes the staged
 * files and the recipe under the VIMS folder. The tests then check the exported folder layout, the
 * DICOMDIR records, and the HTTP requests the process recorded. Each test uses its own job name so
 * that stage folders in the shared VIMS folder never collide. Cleanup of a job is requested only
 * after the window has closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRAVIO.MediaManager.MediaManager;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Program.Tests.Dicom;
using Xunit;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// Exporting a staged job of two studies to a folder through the exporter the host page opens; the VIMS stand-in
    /// serves the viewer and the stager's requests.
    /// </summary>
    [Collection(MediaManagerWindows.Name)]
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// A unique target folder per test instance; Dispose removes it with everything exported
        /// into it.
        /// </summary>
        private readonly string _target = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
        private readonly VimsStandInProcess _vims;

        public ExportTests(MediaManagerWindows windows)
        {
            // The VIMS process is shared by the whole collection, and its Folder is where jobs are
            // staged.
            _vims = windows.Vims;
            Directory.CreateDirectory(_target);
        }

        public void Dispose()
        {
            Directory.Delete(_target, true);
        }

        [Fact]
        public void EachStudyGoesToItsPatientAndStudyFolderBesideTheJapaneseViewerWhileTheStagerIsKeptAliveAndCleanedUpOnExit()
        {
            string recipe = ExportRecipe.Stage(_vims.Folder, "job41", false);
            long staged = ExportRecipe.Size(_vims.Folder, "job41");
            // The staged image is read before the export, because closing the exporter deletes the
            // stage folder, as the last assertion checks.
            byte[] image = File.ReadAllBytes(Path.Combine(_vims.Folder, "stage", "job41", ExportRecipe.StudyP1 + ".1", "CHS+2.dcm"));
            using (ExporterWindow exporter = new ExporterWindow(recipe, "http://127.0.0.1:80/stager41/cleanup/x", "ja-JP"))
            {
                // The estimate is the staged bytes plus a fixed 28652471, in MB with two decimals.
                // For example, 1048576 staged bytes give 29701047 / 1048576 = 28.325..., shown as
                // "28.33 MB".
                Assert.Equal(string.Format("{0:F2} MB", (staged + 28652471) / 1048576.0), exporter.Text("_estimatedSizeOnMediaLabel"));
                exporter.ExportTo(_target);
                Assert.Equal("Completed.", exporter.Text("_exportStatusLabel"));
                Assert.Contains("GET /stager41/getalljobs", _vims.Requests);
                // While the window is open the job list has been fetched, but cleanup of the job
                // has not been requested yet.
                Assert.DoesNotContain("GET /stager41/cleanup/job41", _vims.Requests);
            }

            // The export creates exactly one root folder matching the pattern; Single fails if
            // there is none or more than one.
            string root = Directory.GetDirectories(_target, "Dalrilio-*").Single();
            string study = "patID_P1/" + ExportRecipe.StudyP1;
            // Without a DICOMDIR each study goes under patID_<patient>/<study uid>. Images are
            // renumbered SE00001/IM0000n.dcm and evidence goes to RESULTS_DATA. The ja-JP culture
            // adds japan.jp next to the viewer's batch file.
            Assert.Equal(new[]
            {
                "DicomViewer/bin/japan.jp", "DicomViewer/bin/view_images.bat", study + "/RESULTS_DATA/report.pdf",
                study + "/SE00001/IM00001.dcm", study + "/SE00001/IM00002.dcm", "patID_P2/" + ExportRecipe.StudyP2 + "/SE00001/IM00001.dcm"
            }, Files(root));
            Assert.Equal("start \"\" OMDV.exe", File.ReadAllText(Path.Combine(root, "DicomViewer", "bin", "view_images.bat")));
            // The exported second image is byte-for-byte the staged one.
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(root, study, "SE00001", "IM00002.dcm")));
            Assert.Contains("GET /stager41/cleanup/job41", _vims.Requests);
            // Cleanup happened once the window closed, and it removed the job's stage folder.
            Assert.False(Directory.Exists(Path.Combine(_vims.Folder, "stage", "job41")));
        }

        [Fact]
        public void WithDicomDirEachStudyGetsItsOwnStudyFolderAndTheDicomDirListsBoth()
        {
            string recipe = ExportRecipe.Stage(_vims.Folder, "job42", true);
            using (ExporterWindow exporter = new ExporterWindow(recipe, "http://127.0.0.1:80/stager42/cleanup/x"))
            {
                exporter.ExportTo(_target);
                Assert.Equal("Completed.", exporter.Text("_exportStatusLabel"));
            }

            string root = Directory.GetDirectories(_target, "Dalrilio-*").Single();
            // With a DICOMDIR the layout is flat: DICOM/STnnnnn/SEnnnnn/IMnnnnn without
            // extensions, and one RESULTS_DATA at the root. Without a culture, the viewer gets
            // japan.txt instead of japan.jp.
            Assert.Equal(new[]
            {
                "DICOM/ST00001/SE00001/IM00001", "DICOM/ST00001/SE00001/IM00002", "DICOM/ST00002/SE00001/IM00001", "DICOMDIR",
                "DicomViewer/bin/japan.txt", "DicomViewer/bin/view_images.bat", "RESULTS_DATA/report.pdf"
            }, Files(root));
            // Keeps only the dcmdump lines for the referenced file ID (0004,1500) and the study
            // UID (0020,000d). The third space-separated token is the bracketed value, as in
            // "(0020,000d) UI [1.2...] # ..." giving "[1.2...]".
            string[] records = ClearCanvasTestFiles.Run("dcmdump", "\"" + Path.Combine(root, "DICOMDIR") + "\"").Split('\n')
                .Where(line => line.Contains("(0004,1500)") || line.Contains("(0020,000d)")).Select(line => line.Trim().Split(' ')[2]).ToArray();
            // Each study record is followed by its images' file IDs, which DICOM writes with
            // backslashes.
            Assert.Equal(new[]
            {
                "[" + ExportRecipe.StudyP1 + "]", @"[DICOM\ST00001\SE00001\IM00001]", @"[DICOM\ST00001\SE00001\IM00002]",
                "[" + ExportRecipe.StudyP2 + "]", @"[DICOM\ST00002\SE00001\IM00001]"
            }, records);
        }

        [Fact]
        public void AnEvidenceOfAReportAndAnImageExportsBoth()
        {
            JArray recipe = JArray.Parse(ExportRecipe.Stage(_vims.Folder, "job43", false));
            string image = (string)recipe[0]["Instances"][0]["FilePath"];
            string snapshot = Path.Combine(_vims.Folder, "stage", "job43", "evidence", "snapshot.dcm");
            // A copy of a staged image is added to P1's evidence next to the PDF, so the evidence
            // holds both a report and a DICOM file.
            File.Copy(image, snapshot);
            ((JArray)recipe[0]["Evidence"][0]["Files"]).Add(snapshot);
            using (ExporterWindow exporter = new ExporterWindow(recipe.ToString(), "http://127.0.0.1:80/stager43/cleanup/x"))
            {
                exporter.ExportTo(_target);
                Assert.Equal("Completed.", exporter.Text("_exportStatusLabel"));
            }

            string study = "patID_P1/" + ExportRecipe.StudyP1;
            string[] files = Files(Directory.GetDirectories(_target, "Dalrilio-*").Single());
            Assert.Contains(study + "/RESULTS_DATA/report.pdf", files);
            // The DICOM evidence file lands as a second series of the study, beside the first
            // series' images.
            Assert.Contains(study + "/SE00002/IM00001.dcm", files);
        }

        [Fact]
        public void AMissingEvidenceFileIsReportedAsAnInitializationError()
        {
            string recipe = ExportRecipe.Stage(_vims.Folder, "job44", false);
            // The report is removed after the recipe names it, so the recipe points at a missing
            // file when the window opens.
            File.Delete(Path.Combine(_vims.Folder, "stage", "job44", "evidence", "report.pdf"));
            using (ExporterWindow exporter = new ExporterWindow(recipe, "http://127.0.0.1:80/stager44/cleanup/x"))
            {
                Assert.Equal("Errors occurred during initialization.", exporter.Text("_exportStatusLabel"));
            }
        }

        [Fact]
        public void AStudyUpdatedAgainCountsItsFilesOnce()
        {
            // Staged under the test's target folder, because only Study is exercised here and no
            // export runs.
            StudyInfo info = JsonConvert.DeserializeObject<List<StudyInfo>>(ExportRecipe.Stage(_target, "job46", false))[0];
            Study study = new Study(info);
            study.UpdateStaged();
            long[] sizes = { study.SizeOfInstances, study.SizeOfEvidences };
            study.UpdateStaged();
            // A second UpdateStaged leaves both sizes as they were instead of adding the files
            // again.
            Assert.Equal(sizes, new[] { study.SizeOfInstances, study.SizeOfEvidences });
        }

        private static string[] Files(string root)
        {
            // Paths are made relative to the root, use forward slashes and are sorted ordinally.
            // That way the comparisons do not depend on the platform separator or the culture.
            return Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                .Select(file => file.Substring(root.Length + 1).Replace(Path.DirectorySeparatorChar, '/')).OrderBy(name => name, StringComparer.Ordinal).ToArray();
        }
    }
}
