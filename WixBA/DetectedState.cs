namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// The state Burn detected for one of the bundle's packages ("Absent", "Present", ...).
    /// </summary>
    public class DetectedState
    {
        /// <summary>
        /// Filled from DetectPackageComplete; State holds the package state enum's name as text.
        /// </summary>
        public string Id;
        public string State;
    }
}
