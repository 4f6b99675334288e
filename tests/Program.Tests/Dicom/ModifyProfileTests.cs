/*
 * Applies hand-built ClearCanvasAnony profiles to DICOM files made with dump2dcm and checks the
 * values read back. Profile turns compact item strings into profile XML, MakeFile writes one image
 * per patient with an optional Specific Character Set, and Load reads a file into a DicomFile.
 * EditData and AnonymizeData change a loaded DicomFile in memory, while EditPatientData takes
 * files on disk and writes edited copies into an output folder.
 */
using System.IO;
using System.Linq;
using System.Xml;
using ClearCanvas.Dicom;
using ClearCanvas.Dicom.Utilities.Anonymization;
using JALRAVIO.Dicom.Modify;
using Xunit;

namespace Program.Tests.Dicom
{
    /// <summary>Anonymisation and edit profiles applied by ClearCanvasAnony, as the importer applies them per import.</summary>
    public class ModifyProfileTests
    {
        [Fact]
        public void EditProfileIsAppliedToFilesOfEveryCharacterSetOfTheStudy()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            var anony = new ClearCanvasAnony();
            // Items replace a value equal to the old value with the default, e.g. the ID ID-Doe
            // becomes NEW-ID; the new name contains a non-ASCII letter.
            anony.Profile = Profile("EDIT", "0010,0010,PatientsName,M\u00fcller^Hans,Doe^John", "0010,0020,PatientId,NEW-ID,ID-Doe");
            // One profile instance is applied to a UTF-8 (ISO_IR 192) and a Latin-1 (ISO_IR 100)
            // file, so the ü must be encoded in each file's own character set.
            foreach (var charset in new[] { "ISO_IR 192", "ISO_IR 100" })
            {
                var file = Load(MakeFile(folder, "Doe", charset));

                anony.EditData(file);

                // The stored name is decoded with the file's character set before comparing; the
                // study UID must stay as it was after an edit.
                Assert.Equal("M\u00fcller^Hans", SpecificCharacterSetParserForAnonymization.Parse(file.DataSet[DicomTags.PatientsName].ToString(), charset));
                Assert.Equal("NEW-ID", file.DataSet[DicomTags.PatientId].ToString());
                Assert.Equal("1.2.3", file.DataSet[DicomTags.StudyInstanceUid].ToString());
            }

            Directory.Delete(folder, true);
        }

        [Fact]
        public void SecondAnonymisationKeepsNoneOfTheFirstOnesValues()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            // Two files, patients Doe and Roe, each anonymised by its own ClearCanvasAnony with a
            // different profile.
            var first = Load(MakeFile(folder, "Doe", null));
            var second = Load(MakeFile(folder, "Roe", null));

            var firstAnony = new ClearCanvasAnony();
            firstAnony.Profile = Profile("ANONYMIZATION", "0010,0010,PatientsName,FIRST^ANON,", "0010,0020,PatientId,ANON-A,");
            firstAnony.AnonymizeData(first);
            var secondAnony = new ClearCanvasAnony();
            // This profile's PatientId item has an empty default, which must give an empty ID, not
            // the first profile's ANON-A.
            secondAnony.Profile = Profile("ANONYMIZATION", "0010,0010,PatientsName,SECOND^ANON,", "0010,0020,PatientId,,");
            secondAnony.AnonymizeData(second);

            // The first file keeps its own result after the second run, and the second holds
            // nothing from the first: its own name, an empty ID, the description cut to KNEE MR
            // and a new study UID.
            Assert.Equal("ANON-A", first.DataSet[DicomTags.PatientId].ToString());
            Assert.Equal("SECOND^ANON", second.DataSet[DicomTags.PatientsName].ToString());
            Assert.Equal(string.Empty, second.DataSet[DicomTags.PatientId].ToString());
            Assert.Equal("KNEE MR", second.DataSet[DicomTags.StudyDescription].ToString());
            Assert.NotEqual("1.2.3", second.DataSet[DicomTags.StudyInstanceUid].ToString());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EditPatientDataWritesEditedFilesOfEveryCharacterSetIntoTheOutputFolder()
        {
            var folder = ClearCanvasTestFiles.NewFolder();
            MakeFile(folder, "Doe", null);
            MakeFile(folder, "Roe", "ISO_IR 100");
            var output = Path.Combine(folder, "out");
            var profile = new XmlDocument();
            profile.LoadXml(Profile("EDIT", "0010,0010,PatientsName,EDITED^NAME,Doe^John"));

            // Every file except the .txt dumps is passed; the edited copies appear in output named
            // by their SOP instance UID.
            new ClearCanvasAnony().EditPatientData(output, new DirectoryInfo(folder).GetFiles().Where(f => f.Extension != ".txt").ToArray(), profile);

            foreach (var patient in new[] { "Doe", "Roe" })
            {
                // Roe's name differs from the item's old value, yet both copies are expected to
                // carry the edited name.
                Assert.Equal("EDITED^NAME", Load(Path.Combine(output, "1.2.3.1." + patient)).DataSet[DicomTags.PatientsName].ToString());
            }
            Directory.Delete(folder, true);
        }

        private static string MakeFile(string folder, string patient, string charset)
        {
            // Patient Doe gives the name Doe^John, ID ID-Doe and SOP instance UID 1.2.3.1.Doe; the
            // description and, when given, the character set element are appended after the pixel
            // text.
            var dump = string.Format(ClearCanvasTestFiles.ImageDump, patient, "1.2.3", "1.2.3.1", "1.2.3.1." + patient) +
                "(0008,1030) LO [KNEE MR left Dr Who]\n" + (charset == null ? "" : "(0008,0005) CS [" + charset + "]\n");
            // The file name joins patient and character set without spaces, e.g. Doe with ISO_IR
            // 100 gives DoeISO_IR100; with no character set it is just Doe.
            return ClearCanvasTestFiles.Dump2Dcm(folder, patient + (charset ?? "").Replace(" ", ""), dump);
        }

        private static DicomFile Load(string path)
        {
            var file = new DicomFile(path);
            file.Load();
            return file;
        }

        // Items as "group,element,name,default,old value".
        private static string Profile(string type, params string[] items)
        {
            var document = new XmlDocument();
            var root = (XmlElement)document.AppendChild(document.CreateElement("Profile"));
            root.SetAttribute("Name", "TEST");
            root.SetAttribute("Type", type);
            // Split keeps empty fields, so 0010,0020,PatientId,ANON-A, yields Default ANON-A and
            // an empty OldValue; every item needs all five fields or the indexing throws.
            foreach (var fields in items.Select(i => i.Split(',')))
            {
                var item = (XmlElement)root.AppendChild(document.CreateElement("Item"));
                item.SetAttribute("Group", fields[0]);
                item.SetAttribute("Element", fields[1]);
                item.SetAttribute("Name", fields[2]);
                item.SetAttribute("Default", fields[3]);
                item.SetAttribute("OldValue", fields[4]);
            }

            return document.OuterXml;
        }
    }
}
