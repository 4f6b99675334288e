using System.Runtime.InteropServices;

namespace GARVIVEX
{
    /// <summary>
    /// Source dispinterface _ICSFEvents of CSFClass: the events a joined application receives.
    /// </summary>
    [ComImport]
    [Guid("CB3A8ADD-AEE4-44E5-BA6F-1EFA22C640AC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ICSFEvents
    {
        [DispId(1)]
        void OnSurvey();

        /// <summary>
        /// The context arrives as a VARIANT, so handlers get a plain object rather than a CSFCtx.
        /// </summary>
        [DispId(2)]
        void OnNotify([In, MarshalAs(UnmanagedType.Struct)] object context);
    }
}
