using System.Runtime.InteropServices;

namespace GARVIVEX
{
    /// <summary>
    /// The CSF coclass interface: ICSF with the _ICSFEvents events, created as CSFClass.
    /// </summary>
    [ComImport]
    [Guid("3885100B-4F7F-4930-A733-7FD4DDE35BA5")]
    [CoClass(typeof(CSFClass))]
    public interface CSF : ICSF, _ICSFEvents_Event
    {
    }
}
