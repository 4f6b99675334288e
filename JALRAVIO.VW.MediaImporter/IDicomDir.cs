using System.Runtime.InteropServices;

namespace JALRAVIO.VW.MediaImporter
{
    /// <summary>
    /// COM interface of DicomDirImp: the DICOMDIR of a media folder as XML.
    /// </summary>
    [ComVisible(true), Guid("1C351F9D-7A74-4704-BB70-290F5A598B0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDicomDir
    {
        /// <summary>
        /// COM clients bind to this DispId, so it must stay fixed.
        /// </summary>
        [DispId(1)]
        string GetDicomDir(string directory);
    }
}
