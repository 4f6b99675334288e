/*
 * Declares the flag enums used when registering the class object, the COM IClassFactory and
 * IObjectSafety interfaces, and the factory that COMServer registers. On each activation,
 * CreateInstance refuses aggregation and accepts only three interface IDs. For any of them it
 * builds a new DalrilioIntegrationClient and returns its COM pointer for
 * IDalrilioIntegrationClient. LockServer accepts every call and does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Dalrilio.Conduit.Client
{
    /// <summary>
    /// Flags values combine; PreRun passes MULTIPLEUSE | SUSPENDED, which is 1 | 4 = 5.
    /// </summary>
    [Flags]
    enum REGCLS : uint
    {
        SINGLEUSE = 0,
        MULTIPLEUSE = 1,
        MULTI_SEPARATE = 2,
        SUSPENDED = 4,
        SURROGATE = 8
    }

    /// <summary>
    /// COMServer passes LOCAL_SERVER, so activation is served by this separate process.
    /// </summary>
    [Flags]
    enum CLSCTX : uint
    {
        INPROC_SERVER                      = 0x1,
        INPROC_HANDLER                     = 0x2,
        LOCAL_SERVER                       = 0x4,
        INPROC_SERVER16                    = 0x8,
        REMOTE_SERVER                      = 0x10,
        INPROC_HANDLER16                   = 0x20,
        RESERVED1                          = 0x40,
        RESERVED2                          = 0x80,
        RESERVED3                          = 0x100,
        RESERVED4                          = 0x200,
        NO_CODE_DOWNLOAD                   = 0x400,
        RESERVED5                          = 0x800,
        NO_CUSTOM_MARSHAL                  = 0x1000,
        ENABLE_CODE_DOWNLOAD               = 0x2000,
        NO_FAILURE_LOG                     = 0x4000,
        DISABLE_AAA                        = 0x8000,
        ENABLE_AAA                         = 0x10000,
        FROM_DEFAULT_CONTEXT               = 0x20000,
        ACTIVATE_32_BIT_SERVER             = 0x40000,
        ACTIVATE_64_BIT_SERVER             = 0x80000,
    }

    /// <summary>
    /// PreserveSig makes each method return its HRESULT as an int instead of turning failures into
    /// exceptions.
    /// </summary>
    [Guid("00000001-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport, ComVisible(false)]
    internal interface IClassFactory
    {
        [PreserveSig]
        int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

        [PreserveSig]
        int LockServer(bool fLock);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    interface IObjectSafety
    {
        [PreserveSig()]
        int GetInterfaceSafetyOptions([In] ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);
        [PreserveSig()]
        int SetInterfaceSafetyOptions([In] ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }
   
    class DalrilioIntegrationClientFactory : IClassFactory
    {
        public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;

            // A non-zero outer pointer is an aggregation request, and it is refused by throwing
            // with a failure HRESULT.
            if (pUnkOuter != IntPtr.Zero)
            {
                Marshal.ThrowExceptionForHR(unchecked((int)0x80040110));
            }

            // Whichever of the three accepted IDs is asked for, the pointer returned is always for
            // IDalrilioIntegrationClient.
            if ((riid == new Guid(DalrilioIntegrationClient.classID)) || (riid == new Guid("00020400-0000-0000-C000-000000000046")) || (riid == new Guid("00000000-0000-0000-C000-000000000046")))
            {
                // managed object
                DalrilioIntegrationClient client = new DalrilioIntegrationClient();

                // unmanaged object that implements requested interface
                ppvObject = Marshal.GetComInterfaceForObject(client, typeof(Dalrilio.Conduit.Client.Interface.Interop.IDalrilioIntegrationClient));
            }
            else
            {
                // Any other interface ID throws, so the return 0 below is reached only after an
                // object was created.
                Marshal.ThrowExceptionForHR(unchecked((int)0x80004002));
            }

            return 0;
        }

        /// <summary>
        /// Lock counts are not tracked. The server runs until COMServer's message loop ends.
        /// </summary>
        public int LockServer(bool fLock)
        {
            return 0;
        }
    }
}
