namespace JALRAVIO.Dicom.Modify
{
    /// <summary>
    /// DICOM instance metadata
    /// </summary>
    public class Instance {
        /// <summary>
        /// sop instance UID
        /// </summary>
        public string SopInstanceUid { get; set; }

        /// <summary>
        /// instance file path
        /// </summary>
        public string FilePath { get; set; }
    }
}
