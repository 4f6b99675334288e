using System.Runtime.InteropServices;

namespace JALRAVIO.VW.MediaImporter
{
    /// <summary>
    /// COM source interface of DicomDirImp: the events of a DICOMDIR scan (see DicomDirParser).
    /// </summary>
    [ComVisible(true), Guid("F2F72D15-4F13-4074-8D08-D1CD4399EA15")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDicomDirEvents
    {
        /// <summary>
        /// Existing event sinks bind to these DispIds, so changing them breaks those sinks.
        /// </summary>
        [DispId(1)]
        void Completed(string dicomDir, string status);

        [DispId(2)]
        void Error(string message);

        [DispId(3)]
        void InstanceCompleted(string instance, string status, double percentage);
    }
}
