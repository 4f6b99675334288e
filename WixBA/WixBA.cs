/*
 * Runs a WPF bootstrapper front end on the WiX engine. Run builds the shared static Model,
 * dispatcher and view model, turns name=value command-line arguments into engine variables and
 * registry values, runs the preinstall checks, then starts detection and waits for it before it
 * shows the window or goes on without one. Planning turns the user's per-package choices, or a
 * named profile read from an embedded XML resource, into TRUE/FALSE string variables. A
 * PlanPackageBegin handler clears the request for each package that the choice leaves out. Model,
 * View and Dispatcher are set in Run, and the static methods here rely on them being set first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Management;
using Microsoft.Win32;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Text;

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// The enum defines the states of Thin UX.
    /// </summary>
    public enum InstallationState
    {
        Initializing,
        DetectedAbsent,
        DetectedPresent,
        DetectedNewer,
        Applying,
        Applied,
        Failed,
    }

    /// <summary>
    /// The enum defines the possible update states.
    /// </summary>
    public enum UpdateState
    {
        Unknown,
        Initializing,
        Checking,
        Current,
        Available,
        Failed,
    }

    // Summary:
    // Indicates the possible error codes.
    public enum Error
    {
        // Summary:
        // The user cancelled.
        UserCancelled = 1223
    }

    /// <summary>
    /// The WiX stock WPF bootstrapper application for installing prerequisites.
    /// </summary>
    public class WixBA : BootstrapperApplication
    {
        /// <summary>
        /// Argument names are compared with this key ignoring case; a matching argument also fills
        /// managementHost and writes the host to the registry.
        /// </summary>
        public static readonly String MANAGEMENT_HOST_KEY = "MANAGEMENT_HOST";

        // UI Extensions
        public static Model Model { get; private set; }
        public static RootView View { get; private set; }
        public static Dispatcher Dispatcher { get; private set; }
        public static String profileArg { get; set; }
        public static String managementHost { get; set; }
        /// <summary>
        /// Read only through DoPreinstallCheck, which is true just when this text equals "true"
        /// ignoring case, so "TRUE" enables the checks and "yes" or "" disables them.
        /// </summary>
        public static string preInstallCheckProperty { get; set; } = "true";
        public static bool DoPreinstallCheck
        {
            get
            {
                return preInstallCheckProperty.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Set true only when running silent and at least one argument contains '='; Run tests it
        /// together with RunningSilent when deciding whether to create a window.
        /// </summary>
        public bool properArgs = false;
        /// <summary>
        /// Each key is a check delegate and each value is the message Run logs and collects when
        /// that check returns false.
        /// </summary>
        private static System.Collections.Generic.Dictionary<Func<bool>, string> PreInstallCheckAndErrors = new Dictionary<Func<bool>, string>();
        public static readonly string DOTNET_VERSION = "4.5.2";
        public static readonly string DOTNET_VERSION_FULL = "4.5.2";
        /// <summary>
        /// The .NET Framework setup records release 379893 for version 4.5.2, the same version the
        /// two strings give in readable form.
        /// </summary>
        public static readonly int DOTNET_VERSION_REGISTRY = 379893;
        /// <summary>
        /// Filled once in Run from RootView.getLargestDrive and logged there.
        /// </summary>
        public static string largestDrive;
 
        /// <summary>
        /// Open the supplied URL in the VistaShellExecute style.
        /// </summary>
        /// <param name="uri">The URI to open.</param>
        public static void LaunchUrl(string uri)
        {
            // Use wait cursor
            Cursor previousCursor = View.Cursor;
            // The previous cursor is restored in the finally block, so it comes back even when
            // Process.Start throws.
            View.Cursor = Cursors.Wait;

            try
            {
                Process process = new Process();
                process.StartInfo.FileName = uri;
                // Shell execution with the "open" verb lets the shell pick the handler for the
                // URI, so a web address opens in the default browser.
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.Verb = "open";
                process.Start();
                // Disposing only frees this Process object's handle; the launched program keeps
                // running.
                process.Dispose();
            }
            finally
            {
                // Restore the previous cursor
                View.Cursor = previousCursor;
            }
        }
        /// <summary>
        /// Walks every profile in RootView.profilesList and, for each whose tag equals
        /// selectedProfile exactly, writes a value whose name and data are both the profile name
        /// under this bundle's key in the 64-bit local machine hive; getProfileInstalled reads it
        /// back. If no tag matches, nothing is written.
        /// </summary>
        public static void setProfileReg(String selectedProfile)
        {
            foreach (Profiles profile in RootView.profilesList)
            {
                if (selectedProfile == profile.ProfileTag)
                {
                    Model.Engine.Log(LogLevel.Verbose, "Setting Bootstrapper and profile registry keys for " + profile.ProfileName);
                    // CreateSubKey opens the key or creates it when missing; writing under the
                    // local machine hive needs administrator rights.
                    RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(@"Software\DorreNix\Bootstrapper\" + Model.Engine.StringVariables["WixBundleName"]);
                    key.SetValue(profile.ProfileName, profile.ProfileName);
                    key.Close();
                }
            }
        }
        /// <summary>
        /// Returns null when the subkey is missing or reading fails. A missing value yields "",
        /// which Convert.ToInt32 rejects; the exception is caught, logged and null is returned. A
        /// stored value 379893 becomes the text "379893" and then the int 379893.
        /// </summary>
        private static int? GetSubKeyValueAsInt(RegistryKey baseKey, string subKeyPath, string valueName)
        {
            int? value = null;
            try
            {
                using (RegistryKey subKey = baseKey.OpenSubKey(subKeyPath, false))
                {
                    if (subKey != null)
                    {
                        value = Convert.ToInt32(subKey.GetValue(valueName, "").ToString());
                        subKey.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Model.Engine.Log(LogLevel.Error, String.Format("Error getting SubKey: {0}, {1}: msg={2}, stack={3}", new object[] { subKeyPath, valueName, ex.Message, ex.StackTrace }));
            }
            return value;
        }
        public static void Plan(LaunchAction action)
        {
            // Each item's choice becomes the item's engine variable: Install sets Tag to TRUE,
            // InstallWithUserConfiguration sets both Tag and Tag+"UI" to TRUE, and any other
            // choice sets Tag to FALSE while leaving Tag+"UI" as it was.
            if (RootView.itemSources != null) // For true custom setups
            {
                foreach (ComboBoxListViewItemSource itemSource in RootView.itemSources)
                {
                    Model.Engine.Log(LogLevel.Verbose, itemSource.Text.ToString());
                    if (itemSource.IsSelected == ProductInstallOptions.Install)
                    {
                        Model.Engine.StringVariables[itemSource.Tag] = "TRUE";
                        Model.Engine.Log(LogLevel.Verbose, "Install  for " + itemSource.Text.ToString() + " is selected");
                    }
                    else if (itemSource.IsSelected == ProductInstallOptions.InstallWithUserConfiguration)
                    {
                        Model.Engine.StringVariables[itemSource.Tag] = "TRUE";
                        Model.Engine.StringVariables[itemSource.Tag + "UI"] = "TRUE";
                        Model.Engine.Log(LogLevel.Verbose, "Install with UI for " + itemSource.Text.ToString() + " is selected");
                    }
                    else
                    {
                        Model.Engine.StringVariables[itemSource.Tag] = "FALSE";
                        Model.Engine.Log(LogLevel.Verbose, "Install for " + itemSource.Text.ToString() + " is not selected");
                    }
                }
            }

            // Each item stands for a plain package with id Tag and a UI package with id Tag+"UI",
            // and this handler drops whichever one the choice excludes. For Tag "Foo" chosen as
            // Install, package "FooUI" gets RequestState.None and "Foo" keeps the state the engine
            // planned; with no choice both are dropped.
            Model.Bootstrapper.PlanPackageBegin += (sender, args) =>
            {
                if (RootView.itemSources != null)
                {
                    foreach (ComboBoxListViewItemSource itemSource in RootView.itemSources)
                    {
                        if (itemSource.IsSelected == ProductInstallOptions.Install)
                        {
                            if (args.PackageId == itemSource.Tag + "UI")
                            {
                                args.State = RequestState.None;
                            }
                        }
                        else if (itemSource.IsSelected == ProductInstallOptions.InstallWithUserConfiguration)
                        {
                            if (args.PackageId == itemSource.Tag)
                            {
                                args.State = RequestState.None;
                            }
                        }
                        else
                        {
                            if (args.PackageId == itemSource.Tag || args.PackageId == itemSource.Tag + "UI")
                            {
                                args.State = RequestState.None;
                            }
                        }
                    }
                }
                else
                // To hide UI packages on silent uninstall
                if (action.ToString() == "Uninstall" && args.PackageId.EndsWith("UI"))
                {
                    args.State = RequestState.None;
                }
            };
            // PlannedAction is stored before Engine.Plan so code reacting to the planning
            // callbacks can read which action was requested.
            Model.PlannedAction = action;
            Model.Engine.Plan(Model.PlannedAction);
        }
        public static void PlanLayout()
        {
            // With no layout directory on the command line, the current directory is the default;
            // a full UI lets the user pick another one, and other display modes plan at once with
            // the default.
            if (String.IsNullOrEmpty(Model.Command.LayoutDirectory))
            {
                Model.LayoutDirectory = Directory.GetCurrentDirectory();
                if (Model.Command.Display == Display.Full)
                {
                    // The folder dialog has to be shown on the UI thread, so it runs through the
                    // dispatcher. OK plans with the chosen path; Cancel closes the view without
                    // planning.
                    WixBA.Dispatcher.Invoke(delegate ()
                    {
                        System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                        dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                        dialog.SelectedPath = Model.LayoutDirectory;

                        System.Windows.Forms.DialogResult result = dialog.ShowDialog();

                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            Model.LayoutDirectory = dialog.SelectedPath;
                            Plan(Model.Command.Action);
                        }
                        else
                        {
                            View.Close();
                        }
                    });
                }
                else
                {
                    Plan(Model.Command.Action);
                }
            }
            else
            {
                Model.LayoutDirectory = Model.Command.LayoutDirectory;
                Plan(Model.Command.Action);
            }
        }

        protected override void Run()
        {
            this.Engine.Log(LogLevel.Verbose, "Running the WiX BA.");
            // Model and the dispatcher are set first because everything later reaches the engine
            // through Model and the UI through this dispatcher, which Dispatcher.Run pumps at the
            // end of this method.
            WixBA.Model = new Model(this);
            WixBA.Dispatcher = Dispatcher.CurrentDispatcher;
            RootViewModel rootViewModel = new RootViewModel();
            RootView.GetBootstrapperInfo();
            RootView.GetPackageInfo();
            RootView.getDrives();
            largestDrive = RootView.getLargestDrive();
            Model.Engine.Log(LogLevel.Verbose, "Largest drive is: " + largestDrive);
            // Arguments are read after the RootView lookups because profile handling in
            // setupProfile walks RootView.installers.
            commandLineArgs(rootViewModel);
            // commandLineArgs sets Result to 1 and calls Quit when MANAGEMENT_HOST is given
            // without a value; returning here keeps the run from going on to detection.
            if (Model.Result != 0) // the arguments have already ended the run
            {
                return;
            }
            Model.Engine.Log(LogLevel.Standard, String.Format("DoPreinstallCheck = {0} (set PREINSTALLCHECK=FALSE to skip)", DoPreinstallCheck));
            if (DoPreinstallCheck)
            {
                List<string> listChecksFailed = new List<string>();
                // Every check runs even after one fails, so all failure messages are gathered and
                // reported together.
                foreach (var checkAndError in PreInstallCheckAndErrors)
                {
                    var check = checkAndError.Key;
                    if (!check())
                    {
                        Model.Engine.Log(LogLevel.Error, checkAndError.Value);
                        listChecksFailed.Add(checkAndError.Value);
                    }
                }
                if (listChecksFailed.Count > 0)
                {
                    if (!RunningSilent)
                    {
                        // Each message is shown with a cross mark and followed by a blank line; in
                        // a silent run the messages are only logged.
                        StringBuilder msg = new StringBuilder();
                        foreach (var message in listChecksFailed)
                        {
                            msg.Append("❌  ");
                            msg.Append(message);
                            msg.AppendLine();
                            msg.AppendLine();
                        }
                        MessageBox.Show(msg.ToString(), "Preinstall Check", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    // A failed check ends the run with result 1 before detection starts.
                    Model.Result = 1;
                    this.Engine.Quit(Model.Result);
                    return;
                }
            }

            this.Engine.Detect();
            // Blocks this thread until detection signals DetectDone, so the window is created only
            // once detection results exist.
            InstallationViewModel.DetectDone.WaitOne();
            if (this.RunningSilent && properArgs)
            {
                this.Engine.Log(LogLevel.Verbose, "Running without UI.");
            }
            else if (Display.Passive == Model.Command.Display || Display.Full == Model.Command.Display)
            {
                this.Engine.Log(LogLevel.Verbose, "Creating a UI.");
                // Create our view and show it; the story continues in OnDetectCompleted...
                WixBA.View = new RootView(rootViewModel);
                WixBA.View.Show();
            }
            // Pumps UI messages on this thread until the dispatcher shuts down, then passes
            // Model.Result, as set during the run, to Quit.
            Dispatcher.Run();
            this.Engine.Quit(Model.Result);
        }

        /// <summary>
        /// Grabs any command line arguments and passes them to the application
        /// </summary>
        private void commandLineArgs(RootViewModel viewModel)
        {
            Command cmd = Model.Command;

            // Only arguments containing '=' are handled here. Splitting into at most two parts
            // keeps later '=' signs in the value: "MANAGEMENT_HOST=a=b" gives key
            // "MANAGEMENT_HOST" and value "a=b".
            foreach (var cArg in cmd.GetCommandLineArgs())
            {
                if (cArg.Contains("="))
                {
                    if (RunningSilent)
                    {
                        properArgs = true;
                    }
                    string[] arg = cArg.Split(new[] { '=' }, 2);

                    if (string.Equals(arg[0], "profile", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Model.Engine.Log(LogLevel.Verbose, "Detected profile argument of: " + arg[1]);
                        // A silent run also sets the install type directly; an interactive run
                        // keeps the profile in profileArg for the UI.
                        if (RunningSilent)
                        {
                            setupProfile(arg[1]);
                            InstallationViewModel.installType = arg[1];
                        }
                        else
                        {
                            profileArg = arg[1];
                            setupProfile(arg[1]);
                        }
                    }
                    else if (string.Equals(arg[0], "nomonitorprompt", StringComparison.CurrentCultureIgnoreCase))
                    {
                        Model.Engine.Log(LogLevel.Verbose, "Detected monitor prompt argument of: " + arg[1]);
                        // The value is passed on as text without being parsed as a boolean.
                        setMonitorPromptRegistry(arg[1]);
                    }
                    else
                    {
                        // Any other name becomes an engine variable with the name exactly as
                        // typed, so the bundle can read it.
                        Model.Engine.StringVariables[arg[0]] = arg[1];
                        if (String.Compare(arg[0], MANAGEMENT_HOST_KEY, true) == 0)
                        {
                            managementHost = arg[1];
                            // Make sure some value is actually provided if the key is specified
                            if (managementHost.Length == 0)
                            {
                                Model.Engine.Log(LogLevel.Error, "Value not specified for " + MANAGEMENT_HOST_KEY);

                                Model.Result = 1;

                                this.Engine.Quit(Model.Result);
                                return;
                            }

                            setManagementHostRegistry(managementHost);
                        }
                    }
                    Model.Engine.Log(LogLevel.Verbose, "Setting argument of " + arg[0] + "=" + arg[1]);
                }
            }

            // The help switch is looked for in the process's own command line, and each "/?" found
            // opens the help window modally.
            foreach (var cArg in Environment.GetCommandLineArgs())
            {
                if (cArg.Equals("/?"))
                {
                    Model.Engine.Log(LogLevel.Verbose, "help me");
                    Help help = new Help(viewModel);
                    help.ShowDialog();
                }
                
            }
            return;
        }

        public virtual bool RunningSilent
        {
            // True for every display mode other than Full and Passive, for example a quiet run
            // with no UI.
            get { return Display.Full != Model.Command.Display && Display.Passive != Model.Command.Display; }
        }

        /// <summary>
        /// Opens registry key to get the current values for the installed prefetch profile
        /// </summary>
        public static String getProfileInstalled()
        {
            // Returns the data of the first value listed under this bundle's key, which is where
            // setProfileReg stores the profile name, or "" when the key is missing or holds no
            // values.
            RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"Software\DorreNix\Bootstrapper\" + Model.Engine.StringVariables["WixBundleName"]);
            string installedProfile;

            if (key != null)
            {
                string[] valueNames = key.GetValueNames();
                foreach (string valueName in valueNames)
                {
                    installedProfile = key.GetValue(valueName).ToString();
                    key.Close();

                    return installedProfile;
                }
                key.Close();
            }
            else
            {
                return "";
            }

            return "";
        }

        public void setupProfile(String profile)
        {
            // Process to turn on the installers accordingly
            // Open the file via a stream and make a new XML Document
            List<CommandLineProfileInstaller> profileInstallers = new List<CommandLineProfileInstaller>();
            // The install-type defaults are read from an XML file embedded in this assembly.
            using (Stream defaults = this.GetType().Assembly.GetManifestResourceStream("Microsoft.Tools.WindowsInstallerXml.UX.Resources.InstallTypeDefaults.xml"))
            {
                XPathDocument doc = new XPathDocument(defaults);

                // Instantiate a new XML Navigator
                XPathNavigator nav = doc.CreateNavigator();

                // The profile is upper-cased before matching, so "basic" selects an InstallType
                // element named "BASIC"; an unknown name matches nothing and every installer below
                // is left FALSE.
                foreach (XPathNavigator node in nav.Select(String.Format("//InstallType[@name=\"{0}\"]", profile.ToUpper())))
                {
                    if (node.HasChildren)
                    {
                        // Moves the navigator onto the first child and steps through each sibling,
                        // turning each child's name and install attributes into one entry; a
                        // missing attribute reads as "".
                        node.MoveToFirstChild();
                        do
                        {
                            CommandLineProfileInstaller profileInstaller = new CommandLineProfileInstaller();
                            profileInstaller.Name = node.GetAttribute("name", "");
                            profileInstaller.installOption = node.GetAttribute("install", "");
                            profileInstallers.Add(profileInstaller);
                        } while (node.MoveToNext());
                    }
                }
            }

            // Every installer starts as FALSE and becomes TRUE only when a profile entry names its
            // PackageId. An entry with install="UI" also sets PackageId+"UI" to TRUE; UI variables
            // are otherwise left as they were.
            foreach (Installers installer in RootView.installers)
            {
                // Set the var to FALSE as default
                Model.Engine.StringVariables[installer.PackageId] = "FALSE";
                Model.Engine.Log(LogLevel.Verbose, "Turning off " + installer.PackageId);
                foreach (var installerPrefetch in profileInstallers)
                {
                    // Set the var to TRUE when found in the profile
                    if (installerPrefetch.Name == installer.PackageId)
                    {
                        Model.Engine.Log(LogLevel.Verbose, "Enabling " + installer.PackageId + " because of profile " + profile);
                        Model.Engine.StringVariables[installer.PackageId] = "TRUE";
                        // If install option is a UI one, enable that as well...
                        if (installerPrefetch.installOption == "UI")
                        {
                            Model.Engine.Log(LogLevel.Verbose, "UI enabled for " + installer.PackageId);
                            Model.Engine.StringVariables[installer.PackageId + "UI"] = "TRUE";
                        }
                    }
                }
            }
        }
        public void setMonitorPromptRegistry(String boolean)
        {
            Model.Engine.Log(LogLevel.Verbose, "Configuring registry with monitor prompt boolean: " + boolean);
            // A failure here, for example from missing administrator rights, is logged and
            // swallowed, so the run goes on without the value.
            try
            {
                RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(@"Software\DorreNix\AppShell");
                key.SetValue("DisableDisplaySelection", boolean);
                key.Close();
            }
            catch (Exception ex)
            {
                Model.Engine.Log(LogLevel.Error, "Exception trying to create DisableDisplaySelection registry key. Ex: " + ex.ToString());
            }
        }
        public void setManagementHostRegistry(String hostname)
        {
            Model.Engine.Log(LogLevel.Verbose, "Configuring registry with management hostname: " + hostname);
            // Stores the host name as a string value in the same key as the monitor prompt
            // setting; errors are logged and the run continues.
            try
            {
                RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(@"Software\DorreNix\AppShell");
                key.SetValue("DalrilioServer", hostname);
                key.Close();
            }
            catch (Exception ex)
            {
                Model.Engine.Log(LogLevel.Error, "Exception trying to create DalrilioServer registry key. Ex: " + ex.ToString());
            }
        }

        /// <summary>
        /// Holds one child entry of an InstallType element in the embedded defaults: the package it
        /// names and its install option.
        /// </summary>
        private struct CommandLineProfileInstaller
        {
            public String Name;
            public String installOption;
        }
    }
}
