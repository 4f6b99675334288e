/*
 * Wraps System.IO file calls, converting each path with LongPath.ToLocal before the file system is
 * touched. GetFileName instead works on the path string as given.
 */
using System.IO;

namespace JALRAVIO.Common
{
    /// <summary>
    /// File operations on long paths (see LongPath).
    /// </summary>
    public static class LongFile
    {
        public static bool Exists(string path)
        {
            return File.Exists(LongPath.ToLocal(path));
        }

        public static void Delete(string path)
        {
            File.Delete(LongPath.ToLocal(path));
        }

        public static void DeleteFile(string path)
        {
            Delete(path);
        }

        public static void Copy(string source, string destination)
        {
            // The overwrite flag set to true replaces any existing destination file.
            File.Copy(LongPath.ToLocal(source), LongPath.ToLocal(destination), true);
        }

        public static string GetFileName(string path)
        {
            return LongPath.GetFileName(path);
        }

        public static long GetFileSize(string path)
        {
            // FileInfo.Length throws FileNotFoundException when the file doesn't exist.
            return new FileInfo(LongPath.ToLocal(path)).Length;
        }
    }
}
