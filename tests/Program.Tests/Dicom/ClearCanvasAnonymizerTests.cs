using System.IO;
using System.Linq;
using ClearCanvas.Dicom;
using ClearCanvas.Dicom.Utilities.Anonymization;
using Xunit;

namespace Program.Tests.Dicom
{
    public class ClearCanvasAnonymizerTests
    {
        [Fact]
        public void TwoFilesOfOneStudyLoseThePatientAndGetTheSameNewStudyAndSeriesUids()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            var anonymizer = new DicomAnonymizer
            {
                ValidationOptions = ValidationOptions.RelaxAllChecks,
                StudyDataPrototype = new StudyData { PatientsNameRaw = "Anonymous", PatientId = "ANON-1" },
                SeriesDataPrototype = new SeriesData()
            };
            var paths = new[] { "1.2.3.1.1", "1.2.3.1.2" }.Select(sop =>
            {
                var path = ClearCanvasTestFiles.Dump2Dcm(folder, sop + ".dcm", string.Format(ClearCanvasTestFiles.ImageDump, "Doe", "1.2.3", "1.2.3.1", sop));
                var file = new DicomFile(path);
                file.Load();
                anonymizer.Anonymize(file);
                file.Save();
                return path;
            }).ToList();

            var files = paths.Select(p =>
            {
                var file = new DicomFile(p);
                file.Load();
                return file;
            }).ToList();
            foreach (var file in files)
            {
                Assert.Equal("Anonymous", file.DataSet[DicomTags.PatientsName].ToString());
                Assert.Equal("ANON-1", file.DataSet[DicomTags.PatientId].ToString());
                Assert.Equal("", file.DataSet[DicomTags.PatientsBirthDate].ToString());
                Assert.False(file.DataSet.Contains(0x00080080)); // InstitutionName
                Assert.DoesNotContain(file.DataSet, a => a.Tag.IsPrivate);
                Assert.Equal(SopClass.SecondaryCaptureImageStorageUid, file.SopClass.Uid);
                Assert.Equal(file.DataSet[DicomTags.SopInstanceUid].ToString(), file.MetaInfo[DicomTags.MediaStorageSopInstanceUid].ToString());
                var referencedSeries = (DicomSequenceItem[])file.DataSet[0x00081115].Values;
                Assert.Equal(file.DataSet[DicomTags.SeriesInstanceUid].ToString(), referencedSeries[0][DicomTags.SeriesInstanceUid].ToString());
            }

            var studyUids = files.Select(f => f.DataSet[DicomTags.StudyInstanceUid].ToString()).Distinct().ToList();
            Assert.Single(studyUids);
            Assert.NotEqual("1.2.3", studyUids[0]);
            Assert.Single(files.Select(f => f.DataSet[DicomTags.SeriesInstanceUid].ToString()).Distinct());
            var sopUids = files.Select(f => f.DataSet[DicomTags.SopInstanceUid].ToString()).ToList();
            Assert.Equal(2, sopUids.Distinct().Count());
            Assert.Empty(sopUids.Intersect(new[] { "1.2.3.1.1", "1.2.3.1.2" }));
            Directory.Delete(folder, true);
        }
    }
}
