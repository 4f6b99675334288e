// Part of the ClearCanvas DICOM stand-in: namespaces the project's code imports but takes nothing from
// (ClearCanvas.Dicom.Utilities.Xml, ClearCanvas.Dicom.IOD.Modules); a namespace exists in an assembly only through a type.
namespace ClearCanvas.Dicom.Utilities.Xml
{
    internal static class NamespaceMarker
    {
    }
}

namespace ClearCanvas.Dicom.IOD.Modules
{
    internal static class NamespaceMarker
    {
    }
}
