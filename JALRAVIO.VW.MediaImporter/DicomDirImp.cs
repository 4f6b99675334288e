/*
 * Lets COM callers run the synchronous DICOMDIR lookup. Each GetDicomDir call creates a new
 * DicomDirParser and returns its string result.
 */
using System;
using System.Runtime.InteropServices;

namespace JALRAVIO.VW.MediaImporter
{
    #region COM
    [ClassInterface(ClassInterfaceType.None), Guid("01AF640D-8D1C-401e-8355-FF6BCE05F950")]
    [ComSourceInterfaces(typeof(IDicomDirEvents)), ComVisible(true)]
    public class DicomDirImp : IDicomDir
    {
        public string GetDicomDir(string directory)
        {
            DicomDirParser parser = new DicomDirParser();
            return parser.GetDicomDir(directory);
        }
    }
    #endregion
}
