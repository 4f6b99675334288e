using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace JALRAVIO.MediaManager.AnonymizationOptions
{
    #region IObjectSafety

    /// <summary>
    /// 'IObjectSafety' Register with the Windows system that the instantiated object is safe for scripting
    /// used to overcome the IE error 'This page contains both secure and non-secure items' related 
    /// to instantiating an ActiveX object using classId='clsid:xxxx'
    /// </summary>
    [ComImport]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    internal interface IObjectSafety
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of throwing. Methods must stay in this
        /// order to match the standard IObjectSafety vtable.
        /// </summary>
        [PreserveSig]
        int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);

        /// <summary>
        /// The host receives the returned HRESULT directly as its answer.
        /// </summary>
        [PreserveSig]
        int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }

    #endregion
}
