using System;
using System.Collections.Generic;
using JALRAVIO.Logging;

namespace JALRAVIO.Dicom.Modify
{
    internal static class Globals
    {
        public static ILog Logger
        {
            get
            {
                return Globals.log;
            }
        }


        /// <summary>
        /// One logger, named after the Globals type and created once, is shared by every caller of
        /// Logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Globals));

        /// <summary>
        /// Encodings with more than one byte (8 bits) per character (from dicom standard, section 5, table 4)
        /// </summary>
        public static readonly List<String> MultiByteCharsetsWithoutCodeExtensions = new List<string> { "GB18030", "ISO_IR 192", "GBK" };
    }
}
