/*
 * Holds the shared logger, the fixed import size limit and two small text helpers used across the
 * importer.
 */
using JALRAVIO.Logging;

namespace JALRAVIO.VW.MediaImporter
{
    internal static class Globals
    {
        #region private members

        private const long gb = 1024L*1024L*1024L;
        private const long mb = 1024L * 1024L;
        private const long kb = 1024L;

        /// <summary>
        /// 50 GiB, or 53,687,091,200 bytes; the product is computed as long because gb is long.
        /// </summary>
        private static long _maxImportSize = 50 * gb;

        private static ILog _log = LogManager.GetLogger(typeof (Globals));

        #endregion

        internal static ILog Log
        {
            get { return _log; }
        }

        internal static long MaximumImportLimit
        {
            get { return _maxImportSize; }
        }

        internal static string MaximumImportLimitString
        {
            get { return SizeToString(_maxImportSize); }
        }

        /// <summary>
        /// Uses strict greater-than, so exactly 1024 bytes prints as 1024B and exactly 1 GB as
        /// 1024.00MB, while 50 GB gives 50.00GB.
        /// </summary>
        public static string SizeToString(long size)
        {
            if (size > gb) return string.Format("{0:F2}GB", (1.0 * size / gb));
            if (size > mb) return string.Format("{0:F2}MB", (1.0 * size/mb));
            if (size > kb) return string.Format("{0:F2}KB", (1.0 * size/kb));
            return string.Format("{0}B", size);
        }

        /// <summary>
        /// Matches case-insensitively against fixed word lists: Y or TRUE give true, No gives
        /// false, and anything else, including null, gives valueOnInvalid.
        /// </summary>
        public static bool IsTrue(string str, bool valueOnInvalid)
        {
            string[] trueStr = { "yes", "y", "true", "t", "1" };
            string[] falseStr = { "no", "n", "false", "f", "0" };

            foreach (string value in trueStr)
            {
                if (string.Compare(value, str, true) == 0)
                    return true;
            }
            foreach (string value in falseStr)
            {
                if (string.Compare(value, str, true) == 0)
                    return false;
            }

            return valueOnInvalid;
        }


    }
}
