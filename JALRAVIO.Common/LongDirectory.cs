/*
 * Wraps System.IO directory calls so that each path goes through LongPath.ToLocal first. It also
 * finds the mounted drive that holds a directory and reports that drive's space.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALRAVIO.Common
{
    /// <summary>
    /// Directory operations on long paths (see LongPath).
    /// </summary>
    public static class LongDirectory
    {
        public static bool Exists(string path)
        {
            return Directory.Exists(LongPath.ToLocal(path));
        }

        public static void Create(string path)
        {
            Directory.CreateDirectory(LongPath.ToLocal(path));
        }

        public static void Delete(string path)
        {
            // The recursive flag removes all files and subdirectories along with the directory.
            Directory.Delete(LongPath.ToLocal(path), true);
        }

        /// <summary>
        /// All files under the directory and its subdirectories.
        /// </summary>
        public static List<string> FindFiles(string path)
        {
            return Directory.GetFiles(LongPath.ToLocal(path), "*", SearchOption.AllDirectories).ToList();
        }

        /// <summary>
        /// The directories directly under the directory.
        /// </summary>
        public static List<string> FindDirectories(string path)
        {
            return Directory.GetDirectories(LongPath.ToLocal(path)).ToList();
        }

        public static string GetDirectoryName(string path)
        {
            return LongPath.GetDirectoryName(path);
        }

        /// <summary>
        /// Space of the file system that holds the directory (the mounted drive with the longest matching root).
        /// </summary>
        public static bool GetDiskFreeSpace(string directoryName, out ulong freeBytesAvailable, out ulong totalBytes, out ulong totalFreeBytes)
        {
            // The outputs are zeroed first, so a false result leaves all three at 0.
            freeBytesAvailable = totalBytes = totalFreeBytes = 0;
            string local = LongPath.ToLocal(directoryName);
            // An empty path stands for the current directory. GetFullPath makes relative paths
            // absolute, so they can be prefix-matched against drive roots.
            string full = string.IsNullOrEmpty(local) ? Environment.CurrentDirectory : Path.GetFullPath(local);
            // Matching ignores case only where '\' is the separator, that is, on Windows.
            StringComparison comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // The longest matching root wins. For example, "/mnt/data/x" matches both "/" and
            // "/mnt/data", and the mount is chosen. A drive that isn't ready is skipped, so a
            // shorter matching root can be used instead.
            DriveInfo drive = DriveInfo.GetDrives()
                .Where(d => IsUnder(full, d.RootDirectory.FullName, comparison))
                .OrderByDescending(d => d.RootDirectory.FullName.Length)
                .FirstOrDefault(d => d.IsReady);
            if (drive == null)
            {
                // No ready drive has a root covering the path.
                return false;
            }
            freeBytesAvailable = (ulong)drive.AvailableFreeSpace;
            totalBytes = (ulong)drive.TotalSize;
            totalFreeBytes = (ulong)drive.TotalFreeSpace;
            return true;
        }

        private static bool IsUnder(string path, string root, StringComparison comparison)
        {
            // Adding the separator keeps "/mnt/data2" from matching the root "/mnt/data". For the
            // root "/", trimming leaves "", so rootWithSeparator is "/". The equality test catches
            // the root itself, such as "C:\" against "C:\".
            string rootWithSeparator = root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return string.Equals(path.TrimEnd(Path.DirectorySeparatorChar), root.TrimEnd(Path.DirectorySeparatorChar), comparison)
                || path.StartsWith(rootWithSeparator, comparison);
        }
    }
}
