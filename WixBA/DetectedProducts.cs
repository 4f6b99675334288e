namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// An installed product related to one of the bundle's packages, with its installed version.
    /// </summary>
    public class DetectedProducts
    {
        /// <summary>
        /// Set from the package id Burn reports for a related MSI package during detection.
        /// </summary>
        public string DetectedProductId;
        public string DetectedVersion;
    }
}
