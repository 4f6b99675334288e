/*
 * Serialises anonymous objects into modification request JSON, passes it to
 * Modifications.ApplyModifications and reads the changed files back with ClearCanvas. Study
 * requests list Instances and DicomAdjustments under an AdjustmentType; evidence requests list
 * files in EvidenceAdjustments and can turn a file into a grey secondary capture of the PNG of the
 * same name beside it. A FixedClock is given to Modifications so the dates and the clock-based
 * viewset UID it writes can be asserted exactly.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using ClearCanvas.Dicom;
using ClearCanvas.Dicom.Utilities.Anonymization;
using JALRAVIO.Dicom.Modify;
using Newtonsoft.Json;
using Xunit;

namespace Program.Tests.Dicom
{
    /// <summary>Modification requests (JSON) applied by Modifications to files made by dump2dcm.</summary>
    public class ModifyRequestTests
    {
        /// <summary>
        /// Tags as (group &lt;&lt; 16) | element, e.g. Rows (0028,0010) is 0x00280010; Viewset
        /// matches the private (5653,1023) element the evidence test writes.
        /// </summary>
        private const uint Rows = 0x00280010;
        private const uint Columns = 0x00280011;
        private const uint SamplesPerPixel = 0x00280002;
        private const uint PhotometricInterpretation = 0x00280004;
        private const uint InstitutionName = 0x00080080;
        private const uint PrivateValue = 0x00291001;
        private const uint Viewset = 0x56531023;

        // {0} SOP instance UID, {1} instance number, {2} extra elements
        private const string Dump = @"
(0008,0008) CS [ORIGINAL\PRIMARY\AXIAL]
(0008,0016) UI [1.2.840.10008.5.1.4.1.1.7]
(0008,0018) UI [{0}]
(0008,0020) DA [20240102]
(0008,0060) CS [OT]
(0008,0070) LO [Vital Images]
(0008,0080) LO [General Hospital]
(0008,1030) LO [CHEST CT WITH CONTRAST Dr Smith]
(0010,0010) PN [Doe^John]
(0010,0020) LO [ID-1]
(0020,000d) UI [1.2.826.0.1.3680043.2.1143.1]
(0020,000e) UI [1.2.826.0.1.3680043.2.1143.1.1]
(0020,0011) IS [3]
(0020,0013) IS [{1}]
(0029,0010) LO [ACME]
(0029,1001) LO [secret]
{2}" + ClearCanvasTestFiles.Pixels;

        [Fact]
        public void StudyRequestAnonymisesTheFilesAndAdjustsThePatient()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            // Two files IM1 and IM2 with SOP instance UIDs ending .1 and .2 and instance numbers 1
            // and 2, with no extra elements.
            var files = new[] { "IM1", "IM2" }.Select((name, i) =>
                ClearCanvasTestFiles.Dump2Dcm(folder, name, string.Format(Dump, "1.2.826.0.1.3680043.2.1143.1.1." + (i + 1), i + 1, ""))).ToArray();
            // Instances give empty SOP UIDs and name files by path; RemovePrivateAttributes false
            // is why the private (0029,1001) value must survive anonymisation.
            var request = new
            {
                StudyInstanceUid = "1.2.826.0.1.3680043.2.1143.1",
                AdjustmentType = "Anonymize",
                Instances = files.Select(f => new { SopInstanceUid = "", FilePath = f }),
                DicomAdjustments = new[]
                {
                    new { Group = "0010", Element = "0010", Name = "Patient's Name", Value = "ANON^ONE" },
                    new { Group = "0010", Element = "0020", Name = "Patient ID", Value = "ANON1" }
                },
                DicomModifications = new { RemovePrivateAttributes = false }
            };

            new Modifications(new FixedClock()).ApplyModifications(JsonConvert.SerializeObject(request));

            var read = files.Select(Load).ToArray();
            foreach (var dataSet in read.Select(f => f.DataSet))
            {
                Assert.Equal("ANON^ONE", dataSet[DicomTags.PatientsName].ToString());
                Assert.Equal("ANON1", dataSet[DicomTags.PatientId].ToString());
                // Anonymising trims the description to CHEST CT CONTRAST, sets the study date to
                // the fixed clock's day and drops the institution name.
                Assert.Equal("CHEST CT CONTRAST", dataSet[DicomTags.StudyDescription].ToString());
                Assert.Equal("20300506", dataSet[DicomTags.StudyDate].ToString());
                Assert.False(dataSet.Contains(InstitutionName));
                Assert.Equal("secret", dataSet[PrivateValue].ToString());
            }

            // Both files must share one new study UID, different from the original.
            var studyUid = read[0].DataSet[DicomTags.StudyInstanceUid].ToString();
            Assert.NotEqual("1.2.826.0.1.3680043.2.1143.1", studyUid);
            Assert.Equal(studyUid, read[1].DataSet[DicomTags.StudyInstanceUid].ToString());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EachRequestEncodesItsOwnValuesInTheFilesCharacterSet()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            // One Modifications object serves both requests, to check the second name is not mixed
            // with the first.
            var modifications = new Modifications(new FixedClock());
            foreach (var name in new[] { "M\u00fcller^Hans", "J\u00fcrgen^Karl" })
            {
                // Both files carry the same SOP instance UID but are named IMM and IMJ from the
                // first letters of the names, and both declare ISO_IR 192.
                var file = ClearCanvasTestFiles.Dump2Dcm(folder, "IM" + name[0], string.Format(Dump, "1.2.826.0.1.3680043.2.1143.1.1.1", 1, "(0008,0005) CS [ISO_IR 192]"));
                var request = new
                {
                    AdjustmentType = "Edit",
                    Instances = new[] { new { SopInstanceUid = "", FilePath = file } },
                    DicomAdjustments = new[] { new { Group = "0010", Element = "0010", Name = "Patient's Name", Value = name } }
                };

                modifications.ApplyModifications(JsonConvert.SerializeObject(request));

                // The stored value is decoded as ISO_IR 192 before comparing, so each name matches
                // only if it was encoded in the file's character set.
                Assert.Equal(name, SpecificCharacterSetParserForAnonymization.Parse(Load(file).DataSet[DicomTags.PatientsName].ToString(), "ISO_IR 192"));
            }

            Directory.Delete(folder, true);
        }

        [Fact]
        public void EvidenceBecomesGreySecondaryCaptureOfItsPngInANewSeries()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            // The viewset element is written as UN, so dump2dcm gets the ASCII bytes of the UID as
            // backslash-separated hex pairs.
            var viewset = string.Join("\\", Encoding.ASCII.GetBytes("1.2.3.4.5.99").Select(b => b.ToString("x2")));
            var file = ClearCanvasTestFiles.Dump2Dcm(folder, "IM1.dcm", string.Format(Dump, "1.2.826.0.1.3680043.2.1143.1.1.1", 1,
                "(5653,0010) LO [VITAL IMAGES]\n(5653,1023) UN " + viewset));
            // Pixel i goes to column i % 3 and row i / 3 of the 3x2 image: the first row red,
            // lime, blue, the second white, black and a mid grey.
            var colours = new[] { Color.Red, Color.Lime, Color.Blue, Color.White, Color.Black, Color.FromArgb(128, 128, 128) };
            using (var png = new Bitmap(3, 2))
            {
                for (int i = 0; i < colours.Length; i++)
                {
                    png.SetPixel(i % 3, i / 3, colours[i]);
                }

                png.Save(Path.Combine(folder, "IM1.png"), ImageFormat.Png);
            }

            var request = new
            {
                EvidenceAdjustments = new[]
                {
                    new
                    {
                        // One evidence entry with the DICOM file and a series number change; the
                        // PNG itself is not named in the request.
                        Files = new[] { file },
                        Adjustments = new[] { new { Group = "0020", Element = "0011", Name = "Series Number", Value = "901" } }
                    }
                },
                EvidenceDicomModifications = new { IncludeAnnotationsOnImages = true, ConvertToGrayscale = true }
            };
            // Kept in a variable so the expected viewset UID can be built from the same Now.
            var clock = new FixedClock();

            new Modifications(clock).ApplyModifications(JsonConvert.SerializeObject(request));

            var dataSet = Load(file).DataSet;
            // The file is rewritten as a secondary capture with a derived image type, the
            // requested series number and the fixed clock's day as series date.
            Assert.Equal(SopClass.SecondaryCaptureImageStorageUid, dataSet[DicomTags.SopClassUid].ToString());
            Assert.Equal("DERIVED\\SECONDARY", dataSet[DicomTags.ImageType].ToString().TrimEnd('\\'));
            Assert.Equal("901", dataSet[DicomTags.SeriesNumber].ToString());
            Assert.Equal("20300506", dataSet[DicomTags.SeriesDate].ToString());
            // Rows 2 and columns 3 follow the PNG's 3x2 size, with one sample per pixel in
            // MONOCHROME2.
            Assert.Equal("2\\3\\1\\MONOCHROME2", string.Join("\\", dataSet[Rows], dataSet[Columns], dataSet[SamplesPerPixel], dataSet[PhotometricInterpretation]));
            // The first six bytes are the pixels in row order: the grey levels for red, lime and
            // blue, then white 255, black 0 and grey 128.
            Assert.Equal(new byte[] { 76, 150, 29, 255, 0, 128 }, ((byte[])dataSet[DicomTags.PixelData].Values).Take(6));
            // The viewset value is read as ASCII with NUL padding removed and must be rebuilt from
            // the fixed clock's ticks instead of keeping the original UID.
            var viewsetValue = Encoding.ASCII.GetString((byte[])dataSet[Viewset].Values).TrimEnd('\0');
            Assert.Equal("1.2.3.4.5.1." + clock.Now.Ticks, viewsetValue);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AnonymisingEvidenceWithoutAdjustmentsCompletes()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            var file = ClearCanvasTestFiles.Dump2Dcm(folder, "IM1.dcm", string.Format(Dump, "1.2.826.0.1.3680043.2.1143.1.1.1", 1, ""));
            // Only AdjustmentType and a file list: no adjustments and no evidence modifications.
            var request = new
            {
                AdjustmentType = "Anonymize",
                EvidenceAdjustments = new[] { new { Files = new[] { file } } }
            };

            new Modifications(new FixedClock()).ApplyModifications(JsonConvert.SerializeObject(request));

            var dataSet = Load(file).DataSet;
            // Anonymisation still runs on evidence without adjustments: the patient ID is emptied
            // and the description trimmed.
            Assert.Equal(string.Empty, dataSet[DicomTags.PatientId].ToString());
            Assert.Equal("CHEST CT CONTRAST", dataSet[DicomTags.StudyDescription].ToString());
            Directory.Delete(folder, true);
        }

        private static DicomFile Load(string path)
        {
            var file = new DicomFile(path);
            file.Load();
            return file;
        }

        /// <summary>
        /// Returns fixed local and UTC times two hours apart, so every date and tick value
        /// Modifications derives is known in advance.
        /// </summary>
        private class FixedClock : IClock
        {
            public DateTime Now => new DateTime(2030, 5, 6, 7, 8, 9);

            public DateTime UtcNow => new DateTime(2030, 5, 6, 5, 8, 9);
        }
    }
}
