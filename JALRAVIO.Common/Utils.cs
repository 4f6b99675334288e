/*
 * Reads a machine-wide registry value to choose the URL scheme for service connections.
 */
using Microsoft.Win32;

namespace JALRAVIO.Common
{
    public static class Utils
    {
        private const string ServicesKey = @"SOFTWARE\DorreNix\Services";

        /// <summary>
        /// "https" when HKLM\SOFTWARE\DorreNix\Services value ConnectionProtocol says so, "http" otherwise.
        /// </summary>
        public static string GetConnectionProtocol()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey))
            {
                // A missing key gives null, and so does a value that isn't a string. Either way
                // the method falls back to "http".
                string value = key?.GetValue("ConnectionProtocol") as string;
                return string.Equals(value, "https", System.StringComparison.OrdinalIgnoreCase) ? "https" : "http";
            }
        }
    }
}
