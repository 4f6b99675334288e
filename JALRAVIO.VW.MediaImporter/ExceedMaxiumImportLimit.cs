/*
 * Signals an import over the size limit. When DicomDirParser catches it during a file scan, it
 * cancels the scan and reports the limit through Error.
 */
using System;

namespace JALRAVIO.VW.MediaImporter
{
    [Serializable]
    class ExceedMaxiumImportLimit : ApplicationException
    {
        public ExceedMaxiumImportLimit(string errorMessage)
            : base(errorMessage) { }

        public ExceedMaxiumImportLimit(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx) { }

        public ExceedMaxiumImportLimit()
        {
        }
    }
}
