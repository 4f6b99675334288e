using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClearCanvas.Dicom;
using Xunit;

namespace Program.Tests.Dicom
{
    public class ClearCanvasDicomDirectoryTests
    {
        [Fact]
        public void DicomDirBuiltFromTwoStudiesIsSavedLoadedAndWalkedLikeDcmgpdirs()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "DICOM", "S1"));
            Directory.CreateDirectory(Path.Combine(folder, "DICOM", "S2"));
            var files = new Dictionary<string, string[]>
            {
                { "DICOM\\S1\\IM1", new[] { "1.2.3", "1.2.3.1", "1.2.3.1.1" } },
                { "DICOM\\S1\\IM2", new[] { "1.2.3", "1.2.3.1", "1.2.3.1.2" } },
                { "DICOM\\S2\\IM1", new[] { "1.2.4", "1.2.4.1", "1.2.4.1.1" } }
            };
            var built = new DicomDirectory("MediaManager");
            foreach (var entry in files)
            {
                var path = ClearCanvasTestFiles.Dump2Dcm(folder, Path.Combine(entry.Key.Split('\\')),
                    string.Format(ClearCanvasTestFiles.ImageDump, "Doe", entry.Value[0], entry.Value[1], entry.Value[2]));
                var file = new DicomFile(path);
                file.Load(DicomReadOptions.StorePixelDataReferences);
                built.AddFile(file, entry.Key);
            }

            built.Save(Path.Combine(folder, "OURS"));
            ClearCanvasTestFiles.Run("dcmgpdir", "+r +I +D \"" + Path.Combine(folder, "DICOMDIR") + "\" +id \"" + folder + "\" DICOM");

            var expected = new[]
            {
                "ID-Doe 1.2.3 1.2.3.1 DICOM\\S1\\IM1 1.2.3.1.1", "ID-Doe 1.2.3 1.2.3.1 DICOM\\S1\\IM2 1.2.3.1.2",
                "ID-Doe 1.2.4 1.2.4.1 DICOM\\S2\\IM1 1.2.4.1.1"
            };
            foreach (var name in new[] { "OURS", "DICOMDIR" })
            {
                var loaded = new DicomDirectory("MediaManager");
                loaded.Load(Path.Combine(folder, name));
                Assert.Equal(expected, Walk(loaded).OrderBy(s => s));
            }

            Directory.Delete(folder, true);
        }

        private static IEnumerable<string> Walk(DicomDirectory directory)
        {
            return from patient in directory.RootDirectoryRecordCollection
                   from study in patient.LowerLevelDirectoryRecordCollection
                   from series in study.LowerLevelDirectoryRecordCollection
                   from image in series.LowerLevelDirectoryRecordCollection
                   select string.Join(" ", patient[DicomTags.PatientId], study[DicomTags.StudyInstanceUid], series[DicomTags.SeriesInstanceUid],
                       image[DicomTags.ReferencedFileId], image[DicomTags.ReferencedSopInstanceUidInFile]);
        }
    }
}
