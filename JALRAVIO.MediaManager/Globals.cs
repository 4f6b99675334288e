/*
 * Static helpers shared across the media manager: logger setup, byte-size formatting, Base64 over
 * UTF-8, SHA-256 file checksums, drive and free-space queries, XML attribute and entity handling,
 * whole-file text reading and writing through the long-path file types, and lenient yes/no
 * parsing. Most helpers stand alone, but IsCDRom uses GetDriveName as a validity check and
 * DecodeFileName builds on DecodeFrom64. On bad input, decoding and boolean parsing fall back to
 * defaults, while the drive-name and required-attribute lookups throw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using JALRAVIO.Common;
using JALRAVIO.Logging;
using JALRAVIO.VW.MediaImporter;
using Path = System.IO.Path;
using Translator;
using System.Security.Principal;


namespace JALRAVIO.MediaManager.MediaManager
{
    internal static class Globals
    {
        private static ILog _log = LogManager.GetLogger(typeof(Globals));

        private const double gb = 1024 * 1024 * 1024;

        private const double mb = 1024 * 1024;

        private const double kb = 1024;

        private const string _serviceName = "Media Manager";

        internal static ILog Log
        {
            get { return _log; }
        }

        /// <summary>
        /// Only the first VitalServerTraceListener on this class's logger is configured. It gets
        /// the protocol, server IP and port that CommunicationSettings holds at call time, and if
        /// no such listener is attached, nothing changes.
        /// </summary>
        internal static void InitializeDalrilioLogs()
        {
            foreach (var traceListener in LogManager.GetTraceListeners(typeof(Globals)))
            {
                var vitalTrace = traceListener as VitalServerTraceListener;
                if (vitalTrace != null)
                {
                    vitalTrace.Initialize(CommunicationSettings.Instance.Protocol, CommunicationSettings.Instance.ServerIp,
                        CommunicationSettings.Instance.Port);
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the largest unit the value strictly exceeds and prints two decimals: 1536 gives
        /// "1.50 KB", but exactly 1024 is not greater than kb and gives "1024.00 B".
        /// </summary>
        public static string SizeToString(double size)
        {
            if (size > gb)
                return string.Format("{0:F2} GB", size / gb);

            if (size > mb)
                return string.Format("{0:F2} MB", size / mb);

            if (size > kb)
                return string.Format("{0:F2} KB", size / kb);

            return string.Format("{0:F2} B", size);
        }

        public static string EncodeTo64(string toEncode)
        {
            var toEncodeAsBytes = Encoding.UTF8.GetBytes(toEncode);
            return Convert.ToBase64String(toEncodeAsBytes);
        }

        public static string GetTimeStamp()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        ///  Generates a checksum from the specified path to the file
        /// </summary>
        public static string GenerateChecksum(string strFullFilename) 
        {
            // BitConverter.ToString renders the 32-byte SHA-256 digest as uppercase hex pairs
            // joined by hyphens, 95 characters in all.
            using (LongFileStream fs = new LongFileStream(strFullFilename, FileMode.Open, System.IO.FileAccess.Read))
            {
                SHA256CryptoServiceProvider hasher = new SHA256CryptoServiceProvider();
                return BitConverter.ToString(hasher.ComputeHash(fs));
            }
        }

        /// <summary>
        /// Null, empty and non-Base64 input all return an empty string, and only the last case is
        /// logged, so callers cannot tell a bad value from an empty one.
        /// </summary>
        public static string DecodeFrom64(string encodedData)
        {
            if (string.IsNullOrEmpty(encodedData))
                return string.Empty;
            try
            {
                var encodedDataAsBytes = Convert.FromBase64String(encodedData);
                return Encoding.UTF8.GetString(encodedDataAsBytes);
            }
            catch (FormatException ex)
            {
                Log.Error($" Input string : {encodedData} cannot be decode", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// The decoded path is cut to its last segment and lowercased.
        /// </summary>
        public static string DecodeFileName(string path)
        {
            return LongFile.GetFileName(DecodeFrom64(path)).ToLower();
        }

        public static long GetDiskFreeSpace(string path)
        {
            // A UNC path gets a trailing backslash before its root is taken.
            if (path.StartsWith(@"\\"))
                path += @"\";

            ulong freeUserBytes;
            ulong totalBytes;
            ulong freeBytes;
            LongDirectory.GetDiskFreeSpace(Path.GetPathRoot(path), out freeUserBytes, out totalBytes, out freeBytes);
            return (long)freeUserBytes;
        }

        /// <summary>
        /// After uppercasing and turning slashes into backslashes, only a letter, optionally
        /// followed by a colon and a backslash, is accepted: "c", "c:" and "c:/data" all give
        /// "C:\". UNC paths, "1:", null and empty input throw ArgumentException.
        /// </summary>
        public static string GetDriveName(string path)
        {
            if (String.IsNullOrEmpty(path))
                throw new System.ArgumentException("Path must be specified.", "path");
            path = path.ToUpper();
            path = path.Replace('/', '\\');

            if (path[0] >= 'A' && path[0] <= 'Z')
            {
                if (path.Length == 1 || (path.Length == 2 && path[1] == ':') || (path.Length >= 3 && path[1] == ':' && path[2] == '\\'))
                    return string.Format(@"{0}:\", path[0]);
            }
            throw new ArgumentException("Invalid path.", "path");
        }

        /// <summary>
        /// Malformed and UNC paths return false instead of throwing, because the ArgumentException
        /// from GetDriveName is caught.
        /// </summary>
        public static bool IsCDRom(string path)
        {
            try
            {
                GetDriveName(path);
                DriveInfo drive = new DriveInfo(path);
                return drive.DriveType == DriveType.CDRom;
            }
            catch (System.ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// A missing required attribute is logged and throws ApplicationException. A missing
        /// optional one returns an empty string, the same result as a present but empty attribute.
        /// </summary>
        public static string GetAttribute(XmlNode importInfo, string attribute, bool required)
        {
            var attr = importInfo.Attributes[attribute];
            if (attr == null)
            {
                string msg = string.Format("{0} is missing.", attribute);
                if (required)
                {
                    Log.Error(msg);
                    throw new ApplicationException(msg);
                }
                Log.Debug(msg);
                return string.Empty;
            }
            return attr.Value;
        }

        /// <summary>
        /// Each line is followed by "\n", so CRLF endings become LF and a final newline is added
        /// even when the file lacks one; an empty file yields an empty string.
        /// </summary>
        public static string ReadAllText(string path)
        {
            string buffer = string.Empty;
            using (var reader = new StreamReader(new LongFileStream(path, FileMode.Open, System.IO.FileAccess.Read)))
            {
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    buffer += line + "\n";
                }
            }
            return buffer;
        }

        public static void WriteAllText(string path, string buffer)
        {
            // FileMode.Create overwrites any existing file.
            using (var writer = new StreamWriter(new LongFileStream(path, FileMode.Create, System.IO.FileAccess.Write)))
            {
                writer.Write(buffer);
            }
        }

        public static T DeserializeXml<T>(string xml)
        {
            var reader = new StringReader(xml);
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof (T));

            return (T)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Matching is case-insensitive but exact: "YES" is true, while " yes", null or any other
        /// text returns valueOnInvalid.
        /// </summary>
        public static bool IsTrue(string str, bool valueOnInvalid)
        {
            string[] trueList = { "yes", "y", "true", "t", "1" };
            string[] falseList = { "no", "n", "false", "f", "0" };
            foreach (var tru in trueList)
                if (String.Compare(tru, str, true) == 0) return true;
            foreach (var fal in falseList)
                if (String.Compare(fal, str, true) == 0) return false;
            return valueOnInvalid;
        }

        public static string UnescapeXml(string xmlString)
        {
            // &amp; is replaced last, so doubly escaped text is unescaped only once: "&amp;lt;"
            // becomes "&lt;", not "<".
            return xmlString.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        /// <summary>
        /// The first process's window stays put. Each later one is shifted right and down by the
        /// frame plus caption height from its own current position, and any window that is not
        /// input-idle within 5 seconds is left where it is.
        /// </summary>
        private static void CascadeWindows(List<Process> windows)
        {
            int xCascades = Win32APIs.GetSystemMetrics(Win32APIs.SystemMetric.SM_CYFRAME) + Win32APIs.GetSystemMetrics(Win32APIs.SystemMetric.SM_CYCAPTION);

            for (int i = 1; i < windows.Count; i++)
            {
                Process proc = windows[i];

                if (proc.WaitForInputIdle(5000))
                {
                    Win32APIs.GetWindowRect(new HandleRef(proc, proc.MainWindowHandle), out Win32APIs.RECT rect);

                    Win32APIs.MoveWindow(
                        proc.MainWindowHandle
                        , rect.Left + xCascades
                        , rect.Top + xCascades
                        , rect.Right - rect.Left
                        , rect.Bottom - rect.Top
                        , false);
                }
            }
        }
    }
}
