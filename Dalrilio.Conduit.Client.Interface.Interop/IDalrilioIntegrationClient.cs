/*
 * Defines a dual COM interface, fixed by its GUID, whose five calls can be reached by name or by
 * dispatch ids 1 to 5, with every string marshalled as a BSTR.
 */
using System.Runtime.InteropServices;

namespace Dalrilio.Conduit.Client.Interface.Interop
{
    [ComImport]
    [Guid("0311F678-CED2-46C4-8420-3F0321FCB49A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDalrilioIntegrationClient
    {
        [DispId(1)]
        void Execute([MarshalAs(UnmanagedType.BStr)] string verb, [MarshalAs(UnmanagedType.BStr)] string verbContextJson);

        [DispId(2)]
        void RecordConduitRequest([MarshalAs(UnmanagedType.BStr)] string conduitRequest);

        [DispId(3)]
        void DisplayAndLogError([MarshalAs(UnmanagedType.BStr)] string errorDetail);

        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AttachEventListener([MarshalAs(UnmanagedType.IDispatch)] object listenerObject, [MarshalAs(UnmanagedType.BStr)] string listenerMethodName);

        [DispId(5)]
        void DetachEventListener();
    }
}
