using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Tools.WindowsInstallerXml.UX;

// Tells BootstrapperCore which class of this assembly is the bootstrapper application Burn runs.
[assembly: BootstrapperApplication(typeof(WixBA))]
