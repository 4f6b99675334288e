using System.Runtime.InteropServices;

namespace GARVIVEX
{
    /// <summary>
    /// Source interface ICSFEvents of CSFClass: the events with the context as a CSFCtx.
    /// </summary>
    [ComImport]
    [Guid("3885100D-4F7F-4930-A733-7FD4DDE35BA5")]
    public interface ICSFEvents
    {
        /// <summary>
        /// Dispatch ids 1 and 2 must match the ids the source fires; renumbering stops delivery.
        /// </summary>
        [DispId(1)]
        void OnSurvey();

        [DispId(2)]
        void OnNotify([In, MarshalAs(UnmanagedType.Interface)] CSFCtx context);
    }
}
