/*
 * Declares the COM IObjectSafety interface, through which a host reads and sets the safety options
 * an object supports for a given interface ID.
 */
using System;
using System.Runtime.InteropServices;

namespace JALRAVIO.MediaManager.MediaManager
{
    [ComImport, Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IObjectSafety
            {
                /// <summary>
                /// PreserveSig hands back the raw HRESULT as the int instead of turning failures
                /// into exceptions.
                /// </summary>
                [PreserveSig]
                int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);

                [PreserveSig]
                int SetInterfaceSafetyOptions(
                   ref Guid riid,
                   int dwOptionSetMask,
                   int dwEnabledOptions);
    }
}
