/*
 * Writes and removes the registry entries that let COM start this assembly's executable as an
 * out-of-process server for a class, under HKCR\CLSID\{guid} with the GUID in braces.
 */
using System;
using Microsoft.Win32;

namespace Dalrilio.Conduit.Client
{
    internal static class COMHelper
    {
        /// <summary>
        /// Registers the class as a local server: HKCR\CLSID\{clsid}\LocalServer32 names the executable that serves it.
        /// </summary>
        public static void RegasmRegisterLocalServer(Type t)
        {
            using (RegistryKey keyCLSID = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + t.GUID.ToString("B")))
            {
                // Drops any in-process registration so COM can resolve the class only through
                // LocalServer32; false makes a missing key no error.
                keyCLSID.DeleteSubKeyTree("InprocServer32", false);
                using (RegistryKey subkey = keyCLSID.CreateSubKey("LocalServer32"))
                {
                    subkey.SetValue("", t.Assembly.Location, RegistryValueKind.String);
                }
            }
        }

        public static void RegasmUnregisterLocalServer(Type t)
        {
            // Deletes the whole CLSID key, LocalServer32 included; false means an unregistered
            // class raises no error.
            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + t.GUID.ToString("B"), false);
        }
    }
}
