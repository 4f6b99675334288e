using System.IO;

namespace JALRAVIO.Common
{
    /// <summary>
    /// Path helpers for long (over 260 characters) paths. Paths stay Windows-style strings joined with '\'
    /// (callers split them on '\' and use them as DICOMDIR file ids); ToLocal turns them into local paths
    /// where the file system is touched.
    /// </summary>
    public static class LongPath
    {
        public static string Combine(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1) || IsRooted(path2))
            {
                return path2;
            }
            if (string.IsNullOrEmpty(path2))
            {
                return path1;
            }
            char last = path1[path1.Length - 1];
            return last == '\\' || last == '/' ? path1 + path2 : path1 + "\\" + path2;
        }

        public static string GetDirectoryName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            string trimmed = path.TrimEnd('\\', '/');
            int index = trimmed.LastIndexOfAny(new[] { '\\', '/' });
            if (index < 0)
            {
                return string.Empty;
            }
            return index == 0 ? trimmed.Substring(0, 1) : trimmed.Substring(0, index);
        }

        internal static string GetFileName(string path)
        {
            return string.IsNullOrEmpty(path) ? path : path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }

        internal static string ToLocal(string path)
        {
            return path == null || Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static bool IsRooted(string path)
        {
            return !string.IsNullOrEmpty(path) && (path[0] == '\\' || path[0] == '/' || (path.Length > 1 && path[1] == ':'));
        }
    }
}
