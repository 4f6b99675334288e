/*
 * Signals more than one patient ID within one study. The parameterless constructor uses the same
 * text DicomDirParser compares against and reports. DicomDirParser logs it per file, keeps
 * scanning, then raises Error once the scan ends.
 */
using System;

namespace JALRAVIO.VW.MediaImporter
{
    [Serializable]
    class MultiPatientsIdsInSingleStudyException : ApplicationException
    {
        private const string DefaultErrorMessage = "Multiple Patient IDs detected in a single study."; 

        public string ErrorMessage
        {
            get { return Message; }
        }
        
        public MultiPatientsIdsInSingleStudyException(string errorMessage)
            : base(errorMessage) { }

        public MultiPatientsIdsInSingleStudyException(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx) { }

        public MultiPatientsIdsInSingleStudyException() : base(DefaultErrorMessage)
        {
        }
    }
}
