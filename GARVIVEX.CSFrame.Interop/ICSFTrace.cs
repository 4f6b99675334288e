using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GARVIVEX
{
    /// <summary>
    /// Interface ICSFTrace, the default interface of CSFTraceClass (its IID is not in this library's sources).
    /// </summary>
    public interface ICSFTrace
    {
        /// <summary>
        /// Dispatch ids start at 2 here, and callers bind by them. Each message is passed as a
        /// BSTR.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TraceError([In, MarshalAs(UnmanagedType.BStr)] string iMsg);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TraceWarning([In, MarshalAs(UnmanagedType.BStr)] string iMsg);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TraceInfo([In, MarshalAs(UnmanagedType.BStr)] string iMsg);
    }
}
