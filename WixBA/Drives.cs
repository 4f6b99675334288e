namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// A fixed drive and its free space in GB.
    /// </summary>
    public class Drives
    {
        public string Name;
        /// <summary>
        /// Free space in GB, rounded to two decimals, not the drive's total size.
        /// </summary>
        public double Size;
    }
}
