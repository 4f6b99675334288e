using System;

namespace JALRAVIO.VW.MediaImporter.Examples
{
    /// <summary>
    /// Example playing the COM client of DicomDirImp: prints the DICOMDIR XML of the media folder given as the argument.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: DicomDirImport.exe <media folder>");
                return 2;
            }

            IDicomDir dicomDir = new DicomDirImp();
            string xml = dicomDir.GetDicomDir(args[0]);
            Console.WriteLine(xml);
            return xml.Length > 0 ? 0 : 1;
        }
    }
}
