using System;

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// Data context of RootView and its dialogs.
    /// </summary>
    public class RootViewModel : PropertyNotifyBase
    {
        public RootViewModel()
        {
            // Passes itself so the installation view model can reach the root. It is built in the
            // constructor, so the property is set before any view binds to it.
            InstallationViewModel = new InstallationViewModel(this);
        }

        public InstallationViewModel InstallationViewModel { get; private set; }

        // The window Burn parents its own dialogs to while it applies.
        public IntPtr ViewWindowHandle { get; set; }
    }
}
