// Stand-in for the IMAPI2 disc burner wrapper: the Windows IMAPI2 COM server and an optical recorder cannot be had here,
// so it reports that no burner is available and the MediaManager exporter offers folders only.
using System;

namespace JALRAVIO.IMAPIv2Wrapper
{
    public static class ImapiUtil
    {
        public static bool IsImapiAvailable
        {
            get { return false; }
        }

        public static Exception ErrorException
        {
            get { return null; }
        }

        public static string ErrorDescription
        {
            get { return "CD/DVD Burning is disabled because IMAPI is not available."; }
        }

        public static bool GetFirstRecoder(out string drive)
        {
            drive = null;
            return false;
        }

        /// <summary>
        /// No drive is a recorder here.
        /// </summary>
        public static IMAPI2.Interop.IDiscRecorder2 GetRecorder(string driveName)
        {
            return null;
        }

        public static long GetFreeSpace(string drive)
        {
            throw new NotSupportedException(ErrorDescription);
        }

        public static void ParseEventArgs(object args, out string action, out double percentage)
        {
            throw new NotSupportedException(ErrorDescription);
        }
    }
}
