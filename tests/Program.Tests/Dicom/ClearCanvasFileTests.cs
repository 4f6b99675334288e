using System.IO;
using System.Linq;
using ClearCanvas.Dicom;
using Xunit;

namespace Program.Tests.Dicom
{
    public class ClearCanvasFileTests
    {
        private const uint ReferencedSeriesSequence = 0x00081115;
        private const uint Rows = 0x00280010;

        [Fact]
        public void SavedFileReadsBackWithTextNumbersSequenceAndPixelData()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            var file = new DicomFile();
            file.DataSet[DicomTags.SopClassUid].SetStringValue(SopClass.SecondaryCaptureImageStorageUid);
            file.DataSet[DicomTags.SopInstanceUid].SetStringValue("1.2.3.4.1");
            file.DataSet[DicomTags.PatientsName].SetStringValue("Doe^Jane");
            file.DataSet[DicomTags.ImageType].SetStringValue("DERIVED\\SECONDARY");
            file.DataSet[Rows].Values = new ushort[] { 512 };
            var item = new DicomSequenceItem();
            item[DicomTags.SeriesInstanceUid].SetStringValue("1.2.3.9");
            file.DataSet[ReferencedSeriesSequence].Values = new[] { item };
            file.DataSet[DicomTags.PixelData].Values = new byte[] { 1, 2, 3, 4, 5, 6 };
            var path = Path.Combine(folder, "written.dcm");
            Assert.True(file.Save(path));

            // dcmtk reads the file, and rewrites it in implicit VR with explicit lengths for the second read.
            Assert.Contains("[Doe^Jane]", ClearCanvasTestFiles.Run("dcmdump", "\"" + path + "\""));
            var implicitPath = Path.Combine(folder, "implicit.dcm");
            ClearCanvasTestFiles.Run("dcmconv", "+ti +e \"" + path + "\" \"" + implicitPath + "\"");

            foreach (var readPath in new[] { path, implicitPath })
            {
                var read = new DicomFile(readPath);
                read.Load();
                Assert.Equal("Doe^Jane", read.DataSet[DicomTags.PatientsName].GetString(0, ""));
                Assert.Equal(new[] { "DERIVED", "SECONDARY" }, (string[])read.DataSet[DicomTags.ImageType].Values);
                Assert.Equal(512, read.DataSet[Rows].GetInt16(0, 0));
                var sequence = (DicomAttributeSQ)read.DataSet[ReferencedSeriesSequence];
                Assert.Equal("1.2.3.9", sequence[0][DicomTags.SeriesInstanceUid].GetString(0, ""));
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, (byte[])read.DataSet[DicomTags.PixelData].Values);
                Assert.Equal("1.2.3.4.1", read.MetaInfo[DicomTags.MediaStorageSopInstanceUid].GetString(0, ""));
            }

            Directory.Delete(folder, true);
        }

        [Fact]
        public void FileMadeByDcmtkIsReadUpToTheStopTag()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            var path = ClearCanvasTestFiles.Dump2Dcm(folder, "implicit.dcm",
                string.Format(ClearCanvasTestFiles.ImageDump, "Doe", "1.2.3", "1.2.3.1", "1.2.3.1.1"), "+ti", "-e");

            var file = new DicomFile(path);
            file.Load(DicomTagDictionary.GetDicomTag(DicomTags.PixelData), DicomReadOptions.Default);

            Assert.Equal("1.2.840.10008.1.2", file.TransferSyntax.UidString);
            Assert.Equal("Doe^John", file.DataSet[DicomTags.PatientsName].ToString());
            Assert.Equal(7, file.DataSet[DicomTags.InstanceNumber].GetInt16(0, -1));
            Assert.Equal("1.2.3.1", ((DicomSequenceItem[])file.DataSet[ReferencedSeriesSequence].Values)[0][DicomTags.SeriesInstanceUid].ToString());
            var privateElement = file.DataSet.Single(a => a.Tag.TagValue == 0x00291001);
            Assert.True(privateElement.Tag.IsPrivate);
            Assert.Equal("secret", System.Text.Encoding.ASCII.GetString((byte[])privateElement.Values));
            Assert.False(file.DataSet.Contains(DicomTags.PixelData));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EncapsulatedPixelDataIsKeptWhenTheFileIsSavedAgain()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            var plain = ClearCanvasTestFiles.Dump2Dcm(folder, "plain.dcm",
                string.Format(ClearCanvasTestFiles.ImageDump, "Doe", "1.2.3", "1.2.3.1", "1.2.3.1.1"));
            var rle = Path.Combine(folder, "rle.dcm");
            ClearCanvasTestFiles.Run("dcmcrle", "\"" + plain + "\" \"" + rle + "\"");

            var file = new DicomFile(rle);
            file.Load(DicomReadOptions.StorePixelDataReferences);
            file.DataSet[DicomTags.PatientsName].SetStringValue("Roe^Richard");
            file.Save();

            var decoded = Path.Combine(folder, "decoded.dcm");
            ClearCanvasTestFiles.Run("dcmdrle", "\"" + rle + "\" \"" + decoded + "\"");
            var dump = ClearCanvasTestFiles.Run("dcmdump", "\"" + decoded + "\"");
            Assert.Contains("[Roe^Richard]", dump);
            Assert.Contains("(7fe0,0010) OW 0201\\0403", dump);
            Directory.Delete(folder, true);
        }
    }
}
