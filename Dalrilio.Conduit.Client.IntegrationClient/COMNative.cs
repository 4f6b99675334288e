/*
 * Declares the ole32 calls that publish a class factory for an out-of-process server, release
 * suspended activations, and withdraw it; each returns an HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace Dalrilio.Conduit.Client
{
    internal static class COMNative
    {
        [DllImport("ole32.dll")]
        internal static extern int CoRegisterClassObject(ref Guid rclsid, [MarshalAs(UnmanagedType.Interface)] IClassFactory pUnk, CLSCTX dwClsContext, REGCLS flags, out uint lpdwRegister);

        [DllImport("ole32.dll")]
        internal static extern int CoResumeClassObjects();

        [DllImport("ole32.dll")]
        internal static extern int CoRevokeClassObject(uint dwRegister);
    }
}
