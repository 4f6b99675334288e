using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using JALRAVIO;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// Follows the Burn engine through detect, plan and apply: fills the package states and detected products RootView
    /// shows, plans by itself for layout and for runs without the full UI, applies what was planned and ends the run
    /// with the result. The install and uninstall buttons plan through its commands.
    /// </summary>
    public class InstallationViewModel : PropertyNotifyBase
    {
        // English texts of the keys locale() is asked for; the translator gives them in the user's language.
        private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>
        {
            { "install", "Install" },
            { "uninstall", "Uninstall" },
            { "installproduct", "Install" },
            { "installproductui", "Install with user configuration" },
            { "noinstallproduct", "Do not install" },
            { "text32bit", "32-bit programs" },
            { "text64bit", "64-bit programs" },
            { "textconfigfiles", "Configuration files" },
            { "textpatientdata", "Patient data" },
            { "text32bittooltip", "Folder the 32-bit programs are installed in" },
            { "text64bittooltip", "Folder the 64-bit programs are installed in" },
            { "textconfigfilestooltip", "Folder the configuration files are written to" },
            { "textpatientdatatooltip", "Folder on the largest fixed drive that holds the patient data" },
        };

        // Set when detection is complete, so RootView reads the states and products only once they are filled.
        public static readonly ManualResetEvent DetectDone = new ManualResetEvent(false);

        // True when this bundle is already installed (the same installer version is run again).
        public static bool sameVer;

        // The install profile given on the command line of a silent run.
        public static string installType;

        private readonly RootViewModel _root;

        public InstallationViewModel(RootViewModel root)
        {
            _root = root;
            BootstrapperApplication bootstrapper = WixBA.Model.Bootstrapper;
            // Installed is true when this bundle itself is already on the machine; RootView uses
            // it to choose the starting tab.
            bootstrapper.DetectBegin += (sender, e) => sameVer = e.Installed;
            // These handlers run on Burn's thread and append to RootView's plain static lists, so
            // readers must wait for DetectDone.
            bootstrapper.DetectRelatedMsiPackage += (sender, e) => RootView.detectedProducts.Add(new DetectedProducts { DetectedProductId = e.PackageId, DetectedVersion = e.Version.ToString() });
            bootstrapper.DetectPackageComplete += (sender, e) => RootView.states.Add(new DetectedState { Id = e.PackageId, State = e.State.ToString() });
            bootstrapper.DetectComplete += DetectComplete;
            bootstrapper.PlanComplete += PlanComplete;
            // Apply's status, success or failure alike, ends the run through Finish.
            bootstrapper.ApplyComplete += (sender, e) => Finish(e.Status);
            // Planning ends in PlanComplete, which applies the plan.
            InstallCommand = new RelayCommand(() => WixBA.Plan(LaunchAction.Install));
            UninstallCommand = new RelayCommand(() => WixBA.Plan(LaunchAction.Uninstall));
        }

        public ICommand InstallCommand { get; private set; }

        public ICommand UninstallCommand { get; private set; }

        public string TextInstall
        {
            get { return locale("install"); }
        }

        public string TextUninstall
        {
            get { return locale("uninstall"); }
        }

        /// <summary>
        /// A key that is not in _texts throws KeyNotFoundException, so every key asked for needs an
        /// English text there.
        /// </summary>
        public static string locale(string key)
        {
            return _texts[key].Tr();
        }

        // Burn calls back on its own thread; planning goes to the UI thread, after the view has been built.
        private void DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            // This is set first, even on failure, so anything waiting on the states is released
            // before the run may end.
            DetectDone.Set();
            // A negative status is a failed HRESULT.
            if (e.Status < 0)
            {
                WixBA.Model.Engine.Log(LogLevel.Error, "Detect failed: " + e.Status);
                Finish(e.Status);
            }
            else if (WixBA.Model.Command.Action == LaunchAction.Layout)
            {
                // Layout runs plan on their own, whatever the display mode.
                WixBA.Dispatcher.BeginInvoke((Action)WixBA.PlanLayout);
            }
            else if (WixBA.Model.Command.Display != Display.Full)
            {
                // Quiet and passive runs plan the launch action themselves. With the full UI,
                // nothing happens here until a button's command plans.
                WixBA.Dispatcher.BeginInvoke((Action)(() => WixBA.Plan(WixBA.Model.Command.Action)));
            }
        }

        private void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            if (e.Status < 0)
            {
                WixBA.Model.Engine.Log(LogLevel.Error, "Plan failed: " + e.Status);
                Finish(e.Status);
                return;
            }
            // The handle is the parent window Burn uses for its own prompts during apply.
            WixBA.Model.Engine.Apply(_root.ViewWindowHandle);
        }

        // Ends the UI thread's dispatcher; Run then quits the engine with this status.
        private static void Finish(int status)
        {
            // Result must be set before the shutdown, because the run reads it once the dispatcher
            // stops.
            WixBA.Model.Result = status;
            WixBA.Dispatcher.InvokeShutdown();
        }
    }
}
