using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Program.Tests.Dicom
{
    /// <summary>Test files for the ClearCanvas stand-in, made by dcmtk's tools in a fresh temporary folder.</summary>
    internal static class ClearCanvasTestFiles
    {
        /// <summary>An image data set for dump2dcm; {0} patient, {1} study UID, {2} series UID, {3} SOP instance UID.</summary>
        public const string ImageDump = @"
(0008,0016) UI [1.2.840.10008.5.1.4.1.1.7]
(0008,0018) UI [{3}]
(0008,0020) DA [20240102]
(0008,0060) CS [OT]
(0008,0080) LO [General Hospital]
(0008,1115) SQ (Sequence with explicit length #=1)
  (fffe,e000) na (Item with explicit length #=1)
    (0020,000e) UI [{2}]
  (fffe,e00d) na (ItemDelimitationItem for re-encoding)
(fffe,e0dd) na (SequenceDelimitationItem for re-encod.)
(0010,0010) PN [{0}^John]
(0010,0020) LO [ID-{0}]
(0010,0030) DA [19600101]
(0020,000d) UI [{1}]
(0020,000e) UI [{2}]
(0020,0013) IS [7]
(0029,0010) LO [ACME]
(0029,1001) LO [secret]" + Pixels;

        /// <summary>The pixel module and data of a 2x2 8-bit image, to end a data set for dump2dcm.</summary>
        public const string Pixels = @"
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

        public static string NewFolder()
        {
            // Every call gets a new folder, so tests never share files. The caller deletes it.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "clearcanvas-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>Writes <paramref name="dump"/> (dcmdump text) as a DICOM file with dump2dcm and the given options.</summary>
        public static string Dump2Dcm(string folder, string name, string dump, params string[] options)
        {
            var dumpFile = Path.Combine(folder, name + ".txt");
            // The DICOM file takes the bare name, and the dump stays beside it as "<name>.txt".
            // Callers listing the folder must skip those .txt files.
            var dicomFile = Path.Combine(folder, name);
            File.WriteAllText(dumpFile, dump);
            // The options come before the two quoted paths, as dump2dcm expects.
            Run("dump2dcm", string.Join(" ", options) + " \"" + dumpFile + "\" \"" + dicomFile + "\"");
            return dicomFile;
        }

        /// <summary>Runs a dcmtk tool, fails the test on a non-zero exit, returns its output.</summary>
        public static string Run(string tool, string arguments)
        {
            var start = new ProcessStartInfo(tool, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEnd();
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A failure shows the tool's stderr in the assertion message.
                Assert.True(process.ExitCode == 0, tool + " " + arguments + ": " + error);
                return output;
            }
        }
    }
}
