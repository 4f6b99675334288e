namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// One row of the details list: a package, the version the bundle installs and the version installed now.
    /// </summary>
    public class ProductDetails
    {
        /// <summary>
        /// versionToInstall comes from the bundle data. currentVersion is, as RootView fills it, a
        /// detected version, the bundle version, "Installed" or "Not Installed".
        /// </summary>
        public ProductDetails(string displayName, string versionToInstall, string currentVersion)
        {
            PackageDisplayName = displayName;
            PackageVersion = versionToInstall;
            PackageCurrentVersion = currentVersion;
        }

        public string PackageDisplayName { get; private set; }

        public string PackageVersion { get; private set; }

        public string PackageCurrentVersion { get; private set; }
    }
}
