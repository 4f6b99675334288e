/*
 * Builds small media folders of two DICOM files with dump2dcm and checks the DICOMDIR XML produced
 * for them. Two tests scan folders with DicomDirParser, whose results arrive through
 * InstanceCompleted and Completed events, so they wait on a ManualResetEventSlim with a timeout.
 * The third writes a DICOMDIR with dcmgpdir and reads it synchronously through DicomDirImp.
 * AssertDicomDir holds the shared expectations about patient, study, image UIDs and file ids.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using JALRAVIO.Common;
using JALRAVIO.VW.MediaImporter;
using Xunit;

namespace Program.Tests.Dicom
{
    /// <summary>Media folders read into the DICOMDIR XML, by a scan of the files or from a DICOMDIR made by dcmgpdir.</summary>
    public class DicomDirTests
    {
        // {0} SOP instance UID, {1} instance number
        private const string Dump = @"
(0008,0016) UI [1.2.840.10008.5.1.4.1.1.7]
(0008,0018) UI [{0}]
(0008,0020) DA [20240102]
(0008,0030) TM [101010]
(0008,0050) SH [ACC1]
(0008,0060) CS [OT]
(0008,0064) CS [WSD]
(0008,1030) LO [Knee & Hip <L>]
(0010,0010) PN [Doe^John]
(0010,0020) LO [ID-1]
(0020,000d) UI [1.2.3]
(0020,000e) UI [1.2.3.1]
(0020,0010) SH [S1]
(0020,0011) IS [1]
(0020,0013) IS [{1}]" + ClearCanvasTestFiles.Pixels;

        [Fact]
        public void ScanOfAFolderWithoutDicomDirGivesFileIdsOfItsFiles()
        {
            var root = MakeFiles("PATIENT1", "STUDY1");
            var parser = new DicomDirParser();
            // Collects every reported percentage; the handler may run on several pool threads,
            // hence the lock.
            var progress = new List<double>();
            string xml = null;
            var done = new ManualResetEventSlim();
            parser.InstanceCompleted += (instance, status, percentage) =>
            {
                lock (progress)
                {
                    progress.Add(percentage);
                }
            };
            parser.Completed += (dicomDir, status) =>
            {
                xml = dicomDir;
                done.Set();
            };

            parser.GetDicomDirFromDicomFiles(root, false);

            // Completed carries the whole DICOMDIR XML; the test fails if it does not arrive
            // within a minute.
            Assert.True(done.Wait(60000));
            AssertDicomDir(root, xml);
            // Progress events come through the thread pool here (no UI thread), so in no fixed order.
            Assert.True(SpinWait.SpinUntil(() => { lock (progress) { return progress.Contains(1.0); } }, 10000));
            Directory.Delete(root, true);
        }

        [Fact]
        public void SecondScanOnTheSameParserCompletesOnceWithItsOwnFolder()
        {
            var first = MakeFiles("A");
            var second = MakeFiles("B");
            var parser = new DicomDirParser();
            var folders = new List<string>();
            var done = new ManualResetEventSlim();
            // The handler stays subscribed for both scans and records the DICOMDIRDirectory of
            // every Completed event.
            parser.Completed += (dicomDir, status) =>
            {
                var document = new XmlDocument();
                document.LoadXml(dicomDir);
                lock (folders)
                {
                    folders.Add(document.DocumentElement.GetAttribute("DICOMDIRDirectory"));
                }
                done.Set();
            };

            parser.GetDicomDirFromDicomFiles(first, false);
            Assert.True(done.Wait(60000));
            // The same parser is reused for the second folder only after the first scan has
            // completed.
            parser.GetDicomDirFromDicomFiles(second, false);

            // Waits until the second folder is reported, then requires exactly two reports, first
            // then second; a repeated or missing completion for either scan breaks that sequence.
            Assert.True(SpinWait.SpinUntil(() => { lock (folders) { return folders.Contains(second); } }, 60000));
            Assert.Equal(new[] { first, second }, folders);
            Directory.Delete(first, true);
            Directory.Delete(second, true);
        }

        [Fact]
        public void DicomDirWrittenByDcmgpdirIsReadThroughTheComClass()
        {
            var root = MakeFiles("DICOM", "ST000001");
            // +id sets the folder the listed files are relative to and +D writes the DICOMDIR into
            // it; the two images are named by paths relative to root.
            ClearCanvasTestFiles.Run("dcmgpdir", "+id \"" + root + "\" +D \"" + Path.Combine(root, "DICOMDIR") + "\" DICOM/ST000001/IM1 DICOM/ST000001/IM2");

            // Reads the DICOMDIR that dcmgpdir wrote and returns the XML directly, with no events.
            var xml = new DicomDirImp().GetDicomDir(root);

            var study = AssertDicomDir(root, xml);
            // The description holds &, < and >, so it matches only if the XML is escaped on
            // writing and unescaped on reading.
            Assert.Equal("Knee & Hip <L>", study.GetAttribute("StudyDescription"));
            Directory.Delete(root, true);
        }

        /// <summary>
        /// MakeFiles("PATIENT1", "STUDY1") creates root/PATIENT1/STUDY1 holding IM1 and IM2, with
        /// SOP instance UIDs 1.2.3.1.1 and 1.2.3.1.2, next to the IM1.txt and IM2.txt dumps; it
        /// returns root, not the nested folder.
        /// </summary>
        private static string MakeFiles(params string[] folders)
        {
            var root = ClearCanvasTestFiles.NewFolder();
            var folder = Directory.CreateDirectory(Path.Combine(new[] { root }.Concat(folders).ToArray())).FullName;
            for (int i = 1; i <= 2; i++)
            {
                ClearCanvasTestFiles.Dump2Dcm(folder, "IM" + i, string.Format(Dump, "1.2.3.1." + i, i));
            }

            return root;
        }

        // One patient, study and series with two images whose file ids name the files; returns the study.
        private static XmlElement AssertDicomDir(string root, string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            // The XML root records the folder that was read, which must be the root the files were
            // made under.
            Assert.Equal(root, document.DocumentElement.GetAttribute("DICOMDIRDirectory"));
            var patient = (XmlElement)document.SelectSingleNode("/DICOMDIR/PATIENT");
            Assert.Equal("Doe^John", patient.GetAttribute("PatientsName"));
            var study = (XmlElement)patient.SelectSingleNode("STUDY");
            Assert.Equal("1.2.3", study.GetAttribute("StudyInstanceUid"));
            var images = study.SelectNodes("SERIES/IMAGE").Cast<XmlElement>().ToList();
            // UIDs are sorted before comparing, so image order in the XML does not matter.
            Assert.Equal(new[] { "1.2.3.1.1", "1.2.3.1.2" }, images.Select(i => i.GetAttribute("ReferencedSopInstanceUidInFile")).OrderBy(u => u));
            // Every ReferencedFileId must be a path relative to root that names an existing file;
            // the id itself is the failure message.
            Assert.All(images, i => Assert.True(LongFile.Exists(LongPath.Combine(root, i.GetAttribute("ReferencedFileId"))), i.GetAttribute("ReferencedFileId")));
            return study;
        }
    }
}
