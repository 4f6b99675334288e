/*
 * Drives the main window of a WiX bootstrapper UI. It reads package and profile descriptions from
 * BootstrapperApplicationData.xml into static lists, merges them with detection results and engine
 * variables, and shows them as an install-option list, a version-details list, an install-location
 * table and a help command list. GetPackageInfo, GetBootstrapperInfo and getDrives, and the
 * detected-product and state lists, must be filled before the RootView constructor runs, because
 * the constructor only reads them. The constructor may also show a one-time virtual machine
 * agreement dialog, recorded in the registry, and ends the process if it is declined. Afterwards a
 * combo box switches the visible panel, per-frame handlers animate the details column, and SaveXml
 * exports the version details.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Management;
using Microsoft.Win32;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Reflection;
using System.Diagnostics;
using JALRAVIO;

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    // Base class for simple notifications.
    public abstract class PropertyNotifyBase : System.ComponentModel.INotifyPropertyChanged
    {
        // Occurs when a property value changes.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // Verifies a property name exists in this ViewModel.
        [System.Diagnostics.Conditional("DEBUG"), System.Diagnostics.DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real, public, instance property on this object.
            if (System.ComponentModel.TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                // Reached only when TypeDescriptor finds no public property with this name on the
                // runtime type. Because of the Conditional attribute, calls to this method are
                // compiled in only when DEBUG is defined, so release builds never perform the
                // check.
                string msg = "Invalid property name: " + propertyName;

                // Debug.Fail shows an assertion message in debug builds and then carries on; it
                // does not throw.
                Debug.Fail(msg);
            }
        }

        // Raises this object's PropertyChanged event.
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first so that a subscriber removed between the null
            // check and the call cannot make the invocation hit null.
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }

    /// <summary>
    /// Interaction logic for RootView.xaml
    /// </summary>
    public partial class RootView : Window
    {
        /// <summary>
        /// These collections are static, so every RootView shares them; each constructor call
        /// replaces them with new empty collections before filling them.
        /// </summary>
        public static ObservableCollection<ComboBoxListViewItemSource> itemSources;
        public static ObservableCollection<ProductDetails> productDetails;
        public static ObservableCollection<InstallInformation> installInfo;
        /// <summary>
        /// Reset for every package row in the constructor. It records whether a version came from
        /// the detected-products list, so that the state list does not overwrite that version
        /// afterwards.
        /// </summary>
        public static bool detected;

        // Constructor
        public RootView(RootViewModel viewModel)
        {
            // The DataContext and event handlers are set before InitializeComponent, so bindings
            // created from the XAML resolve against the view model as they are built.
            this.DataContext = viewModel;
            this.Loaded += ViewLoaded;
            this.Closed += ViewClosed;

            InitializeComponent();

            // Named XAML elements can only be used after InitializeComponent, so every UI access
            // comes after that call.
            BootstrapperVersionText.Text = WixBA.Model.Engine.StringVariables["VERSION"];

            // Set the logo for the bundle
            UpdateLogo(WixBA.Model.Engine.StringVariables["WixBundleName"]);

            // This collection stores the data for the list of software with checkbox options for the installers
            itemSources = new ObservableCollection<ComboBoxListViewItemSource>();

            // Binding the collection before filling it lets each later Add appear in the list
            // through the ObservableCollection change notifications.
            ProductList.ItemsSource = itemSources;

            // THis collection stores all the data for the versions and current versions of installers
            productDetails = new ObservableCollection<ProductDetails>();
            ProductDetailsList.ItemsSource = productDetails;

            // Populate the install type combo box
            foreach (Profiles profile in profilesList)
            {
                // Profiles come from GetBootstrapperInfo, already sorted by name, so the combo box
                // shows them in alphabetical order with their tags kept on each item.
                WixBA.Model.Engine.Log(LogLevel.Verbose, "Populating combo box");
                ComboBoxItem item = new ComboBoxItem();
                item.Content = profile.ProfileName;
                item.Tag = profile.ProfileTag;
                InstallTypeComboBox.Items.Add(item);
            }

            // Populate the list of software with data gathered from the bootstrapper data
            foreach (Installers row in installers)
            {
                // present and detected are static fields reused for each row, so both are cleared
                // here before the row is evaluated.
                detected = false;
                present = false;
                string output = "Not Installed";

                // Rows whose id ends in "UI", the "NetFx" row and any id containing "PATCH" appear
                // in neither list.
                if (!row.PackageId.EndsWith("UI") && !(row.PackageId == "NetFx") && !(row.PackageId.Contains("PATCH")))
                {
                    foreach (var state in states)
                    {
                        // A matching state sets present from its value: "Absent" gives false and
                        // any other value gives true.
                        if (row.PackageId == state.Id)
                        {
                            if (state.State == "Absent")
                            {
                                present = false;
                            }
                            else
                            {
                                present = true;
                            }
                        }

                        // These VC overrides are tested inside the states loop on every pass,
                        // whether or not the state matches, so they only take effect when at least
                        // one state exists. Example: for VC2013SP1X64 with a "Present" state and
                        // IC_VC2013SP1x64 equal to "0", present ends as false.
                        if ((row.PackageId == "VC2013SP1X32" && WixBA.Model.Engine.StringVariables["IC_VC2013SP1x32"] == "0") ||
                            (row.PackageId == "VC2013SP1X64" && WixBA.Model.Engine.StringVariables["IC_VC2013SP1x64"] == "0"))
                        {
                            present = false;
                        }
                        else if ((row.PackageId == "VC2013SP1X32" && WixBA.Model.Engine.StringVariables["IC_VC2013SP1x32"] == "1") ||
                            (row.PackageId == "VC2013SP1X64" && WixBA.Model.Engine.StringVariables["IC_VC2013SP1x64"] == "1"))
                        {
                            present = true;
                        }

                        if ((row.PackageId == "VC2022X32" && WixBA.Model.Engine.StringVariables["IC_VC2022x32"] == "0") ||
                            (row.PackageId == "VC2022X64" && WixBA.Model.Engine.StringVariables["IC_VC2022x64"] == "0"))
                        {
                            present = false;
                        }
                        else if ((row.PackageId == "VC2022X32" && WixBA.Model.Engine.StringVariables["IC_VC2022x32"] == "1") ||
                            (row.PackageId == "VC2022X64" && WixBA.Model.Engine.StringVariables["IC_VC2022x64"] == "1"))
                        {
                            present = true;
                        }
                    }
                    // A match in the detected-products list is checked last, so it forces present
                    // to true even after a VC override set it to false.
                    foreach (DetectedProducts product in detectedProducts)
                    {
                        if (row.PackageId == product.DetectedProductId)
                        {
                            present = true;
                        }
                    }

                    WixBA.Model.Engine.Log(LogLevel.Verbose, "Adding package " + row.PackageDisplayName);
                    // The checkbox row's initial install option is Install, set by the
                    // ComboBoxListViewItemSource constructor.
                    itemSources.Add(new ComboBoxListViewItemSource(string.Format(row.PackageDisplayName), string.Format(row.PackageId), present));



                    // For a VC package whose install-check variable is "1", the details column
                    // starts as "Installed" instead of "Not Installed"; a detected version or a
                    // state checked below can still replace that text.
                    if ((row.PackageId == "VC2013SP1X32" && WixBA.Model.Engine.StringVariables["IC_VC2013SP1x32"] == "1") ||
                        (row.PackageId == "VC2013SP1X64" && WixBA.Model.Engine.StringVariables["IC_VC2013SP1x64"] == "1"))
                    {
                        output = "Installed";
                    }

                    if ((row.PackageId == "VC2022X32" && WixBA.Model.Engine.StringVariables["IC_VC2022x32"] == "1") ||
                        (row.PackageId == "VC2022X64" && WixBA.Model.Engine.StringVariables["IC_VC2022x64"] == "1"))
                    {
                        output = "Installed";
                    }

                    // The PREREQ row is shown in the checkbox list but gets no row in the
                    // version-details list.
                    if (row.PackageId != "PREREQ")
                    {
                        // A detected product supplies its own detected version and sets detected,
                        // so the state loop below cannot overwrite that version.
                        foreach (DetectedProducts product in detectedProducts)
                        {
                            if (row.PackageId == product.DetectedProductId)
                            {
                                output = product.DetectedVersion;
                                detected = true;
                            }
                        }
                        foreach (DetectedState state in states)
                        {
                            // With no detected product, a "Present" state shows the version the
                            // bundle carries for this package. Example: a package with no detected
                            // entry, a "Present" state and PackageVersion 2.1 shows 2.1; with an
                            // "Absent" state it keeps "Not Installed".
                            if (state.Id == row.PackageId && !detected && state.State == "Present")
                            {
                                WixBA.Model.Engine.Log(LogLevel.Verbose, "State of " + state.Id + " : " + state.State);
                                output = row.PackageVersion;
                            }
                        }
                        WixBA.Model.Engine.Log(LogLevel.Verbose, "Adding package detail " + row.PackageDisplayName);
                        productDetails.Add(new ProductDetails(string.Format(row.PackageDisplayName), string.Format(row.PackageVersion), string.Format(output)));
                    }
                }
            }

            // Fill install information table
            Help.PopulateHelpCommands(MainHelpCommandsList);
            
            // getLargestDrive returns the root of the fixed drive with the most free space, such
            // as "D:\", so the data folder is placed directly under that root. If getDrives found
            // no drives, this becomes a relative path.
            InstallInformation.TextPatientDataLoc = getLargestDrive() + @"DalrilioData\";
            InstallInformation.TextConfigFilesLoc = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\DorreNix\";
            InstallInformation.Text32BitLoc = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + @"\DorreNix\";
            // ProgramW6432 gives the 64-bit Program Files folder even to a 32-bit process. When
            // the variable is missing, the null concatenates as empty, leaving only the suffix.
            InstallInformation.Text64BitLoc = System.Environment.GetEnvironmentVariable("ProgramW6432") + @"\DorreNix\";

            installInfo = new ObservableCollection<InstallInformation>();
            InstallInformationList.ItemsSource = installInfo;
            // The last argument of each row is a short key ("32", "64", "Config", "Patient") that
            // identifies the row independently of its display text.
            installInfo.Add(new InstallInformation(InstallInformation.Text32Bit, InstallInformation.Text32BitLoc, InstallInformation.Text32BitToolTip, "32"));
            installInfo.Add(new InstallInformation(InstallInformation.Text64Bit, InstallInformation.Text64BitLoc, InstallInformation.Text64BitToolTip, "64"));
            installInfo.Add(new InstallInformation(InstallInformation.TextConfigFiles, InstallInformation.TextConfigFilesLoc, InstallInformation.TextConfigFilesToolTip, "Config"));
            installInfo.Add(new InstallInformation(InstallInformation.TextPatientData, InstallInformation.TextPatientDataLoc, InstallInformation.TextPatientDataToolTip, "Patient"));

            // Set default combo box indexes
            DetailsComboBox.SelectedIndex = InstallationViewModel.sameVer ? 1 : 0; // If the installer versions are the same select the details tab otherwise select the options tab
            // Index 0 is the first profile after the alphabetical sort in GetBootstrapperInfo.
            InstallTypeComboBox.SelectedIndex = 0; // Start on the standard install

            // EnsureHandle creates the native window handle before the window is shown, so the
            // view model has a valid handle right after construction.
            viewModel.ViewWindowHandle = new System.Windows.Interop.WindowInteropHelper(this).EnsureHandle();

            // Custom VM popup
            if (WixBA.Model.Engine.StringVariables["WixBundleName"] != "DalrilioView")
            {
                // The Wow6432Node path is opened directly, so the 32-bit registry view is read
                // whatever the bitness of the process.
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\DorreNix\\Installer");
                // When the key does not exist, keyValue stays an empty string rather than null.
                // The dialog below is then skipped; it appears only when the key exists but has no
                // "VM Agreement" value.
                object keyValue = "";
                if (key != null)
                {
                    keyValue = key.GetValue(@"VM Agreement");
                }

                if (IsVm() && keyValue == null)
                {
                    VmWarning vmWarning = new VmWarning(viewModel);
                    // ShowDialog blocks the constructor until the dialog closes; only an explicit
                    // true result counts as acceptance.
                    bool? dialog = vmWarning.ShowDialog();

                    if (dialog == true)
                    {
                        // The key is reopened with write access to store the acceptance, so later
                        // runs skip the dialog. If the key has disappeared, nothing is written.
                        using (RegistryKey k = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\DorreNix\\Installer", true))
                        {
                            if (k != null)
                            {
                                k.SetValue("VM Agreement", "yes", RegistryValueKind.String);
                            }
                        }
                    }
                    else
                    {
                        // Declining ends the whole process with exit code 0 while still inside the
                        // constructor.
                        Environment.Exit(0);
                    }
                }
            }
        }

        void ViewLoaded(object sender, RoutedEventArgs e)
        {
            // Runs once the window has been laid out, so the splash screen stays visible until the
            // main window is ready.
            WixBA.Model.Engine.CloseSplashScreen();
        }

        void ViewClosed(object sender, EventArgs e)
        {
            // Closing the window stops this thread's dispatcher loop, which ends the UI message
            // loop that the window ran on.
            this.Dispatcher.InvokeShutdown();
        }

        public void UpdateLogo(string bundleName)
        {
            // Only one specific bundle name gets a replacement logo; every other bundle keeps the
            // images set in the XAML.
            if (bundleName != "DalrilioThinClient")
            {
                return;
            }
            BitmapImage bitmap = new BitmapImage();
            // BitmapImage properties can only be set between BeginInit and EndInit; EndInit starts
            // the load from the relative resource path.
            bitmap.BeginInit();
            if (bundleName == "DalrilioThinClient")
            {
                bitmap.UriSource = new Uri("Resources/Prototype/DalrilioLogoTransparent.png", UriKind.Relative);
            }
            bitmap.EndInit();

            // The same bitmap instance is shared by both logo images.
            LogoImage.Source = bitmap;
            LogoImage2.Source = bitmap;
        }

        // Custom VM popup determines vm based on Manufacturer and Model
        public static bool IsVm()
        {
            // Queries WMI for Win32_ComputerSystem and returns true if any result matches a known
            // virtual platform: manufacturer "microsoft corporation" with a model containing
            // "VIRTUAL" in any case, a manufacturer containing "vmware", or a model exactly equal
            // to "VirtualBox".
            using (var searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
            using (var items = searcher.Get())
            {
                // The manufacturer is lower-cased once per item, so those comparisons ignore case,
                // while the VirtualBox model check is case-sensitive.
                return items.Cast<ManagementBaseObject>()
                    .Select(item => new
                    {
                        Manufacturer = item["Manufacturer"].ToString().ToLower(),
                        Item = item
                    })
                    .Where(e => (e.Manufacturer == "microsoft corporation" &&
                                 e.Item["Model"].ToString().ToUpperInvariant().Contains("VIRTUAL")) ||
                                e.Manufacturer.Contains("vmware")
                                || e.Item["Model"].ToString() == "VirtualBox")
                    .Select(e => e.Item)
                    .Any();
            }
        }

        private void Background_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove lets the user move the window by dragging its background while the left
            // button is down.
            this.DragMove();
        }

        private void TextBlock_Loaded_1(object sender, RoutedEventArgs e)
        {
        }

        // This method runs when an item in the DetailsComboBox is selected
        public void DetailsSelection(object sender, SelectionChangedEventArgs e)
        {
            //If the Item selected is from DetailsComboBox
            ComboBoxItem typeItem = DetailsComboBox.SelectedItem as ComboBoxItem;

            // Each combo item's Tag is compared with the Name of every panel. The matching panel
            // is shown and all others are collapsed; a tag that matches no panel leaves every
            // panel collapsed.
            if (typeItem != null)
            {
                //Get the Name of that item
                string value = typeItem.Tag.ToString();
                WixBA.Model.Engine.Log(LogLevel.Verbose, value);
                //If the name is the same as ProductDetailsList then show it
                if (value == ProductDetailsList.Name)
                {
                    // The XML export button is only shown together with the version-details list,
                    // since SaveXml exports that list.
                    ProductDetailsList.Visibility = Visibility.Visible;
                    XmlButton.Visibility = Visibility.Visible;
                }
                //ELse hide it
                else
                {
                    ProductDetailsList.Visibility = Visibility.Collapsed;
                    XmlButton.Visibility = Visibility.Collapsed;
                }

                //If the name is the same as ProductList then show it
                if (value == ProductList.Name)
                {
                    ProductList.Visibility = Visibility.Visible;
                }
                //ELse hide it
                else
                {
                    ProductList.Visibility = Visibility.Collapsed;
                }

                //If the name is the same as InstallInformationList then show it
                if (value == InstallInformationList.Name)
                {
                    // NoticeText belongs with the install-location table and follows its
                    // visibility.
                    InstallInformationList.Visibility = Visibility.Visible;
                    NoticeText.Visibility = Visibility.Visible;
                }
                //ELse hide it
                else
                {
                    InstallInformationList.Visibility = Visibility.Collapsed;
                    NoticeText.Visibility = Visibility.Collapsed;
                }

                //If the name is the same as MainHelpCommandsList then show it
                if (value == MainHelpCommandsList.Name)
                {
                    MainHelpCommandsList.Visibility = Visibility.Visible;
                }
                // Else hide it
                else
                {
                    MainHelpCommandsList.Visibility = Visibility.Collapsed;
                }
            }
        }

        public void enableSuccess()
        {
            // Only shows the success text; nothing in this class hides it again.
            ProductSuccessTextBlock.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Set by OpenDetails to record which way the details column was last toggled; it is
        /// static, so all windows share it.
        /// </summary>
        public static bool detailsOpen = false;
        
        // Opens the details column
        private void OpenDetails(object obj, RoutedEventArgs ev)
        {
            // if the details tab is visible open the details column otherwise close it
            if (DetailsComboBox.Visibility == Visibility.Visible)
            {
                // When the details combo box is visible, this branch hides it and shrinks the
                // column. The grow handler is removed first so the two animations never run on the
                // same frame.
                detailsOpen = true;
                CompositionTarget.Rendering -= Details_Grow_Rendering;
                CompositionTarget.Rendering += Details_Shrink_Rendering;
                DetailsComboBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The other branch shows the combo box again and swaps the shrink handler for the
                // grow handler.
                detailsOpen = false;
                DetailsComboBox.Visibility = Visibility.Visible;
                CompositionTarget.Rendering -= Details_Shrink_Rendering;
                CompositionTarget.Rendering += Details_Grow_Rendering;
            }
        }

        // This method grows the column
        private void Details_Grow_Rendering(object sender, EventArgs e)
        {
            // increase column width slightly every render until it is 400 pixels wide
            ProductDetailsColumn.Width = new GridLength(ProductDetailsColumn.Width.Value + 20.00f);

            // The width grows by 20 on each rendered frame and the handler removes itself at
            // exactly 400. Example: from 0 it takes 20 frames, 0, 20, ..., 400.
            if (ProductDetailsColumn.Width.Value == 400.00f)
            {
                CompositionTarget.Rendering -= Details_Grow_Rendering;
            }
        }

        // This method shrinks the column
        private void Details_Shrink_Rendering(object sender, EventArgs e)
        {
            // decrease column width slightly every render until it is 0 pixels wide
            ProductDetailsColumn.Width = new GridLength(ProductDetailsColumn.Width.Value - 20.00f);

            // The mirror of the grow handler: from 400, 20 frames of minus 20 bring the width to
            // exactly 0, and then the handler unsubscribes.
            if (ProductDetailsColumn.Width.Value == 0.00f)
            {
                CompositionTarget.Rendering -= Details_Shrink_Rendering;
            }
        }

        /// <summary>
        /// These static lists are filled by the static loaders and by detection before RootView is
        /// built. Every loader appends, so calling one twice duplicates its entries.
        /// </summary>
        public static List<Installers> installers = new List<Installers>();
        public static List<DetectedProducts> detectedProducts = new List<DetectedProducts>();
        public static List<DetectedState> states = new List<DetectedState>();
        public static List<Drives> drives = new List<Drives>();
        public static List<Profiles> profilesList = new List<Profiles>();
        /// <summary>
        /// Per-row scratch value used by the constructor's package loop; its last value has no
        /// meaning outside that loop.
        /// </summary>
        public static bool present = false;

        // This method Opens the XML Handler and imports the list of software and details
        public static void GetPackageInfo()
        {
            // The data file is read from the folder of the executing assembly, not from the
            // current directory. FileMode.Open throws if the file is missing.
            using (var stream = new FileStream(Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.ToString(), "BootstrapperApplicationData.xml"), FileMode.Open))
            {
                // DTD processing is prohibited and no resolver is set, so the document cannot pull
                // in external entities or files.
                var doc = new XPathDocument(XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                var nav = doc.CreateNavigator();
                var nsm = new XmlNamespaceManager(nav.NameTable);
                // The "p" prefix must be mapped to the bootstrapper data namespace, or the XPath
                // below would match no elements.
                nsm.AddNamespace("p", "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData");

                // Each WixPackageProperties element becomes one Installers row. If a required
                // attribute is missing, SelectSingleNode returns null and reading Value throws.
                foreach (XPathNavigator node in nav.Select("/p:BootstrapperApplicationData/p:WixPackageProperties", nsm))
                {
                    Installers row = new Installers();

                    var attr = node.SelectSingleNode("@Package");
                    row.PackageId = attr.Value;
                    attr = node.SelectSingleNode("@DisplayName");
                    row.PackageDisplayName = attr.Value;
                    // This if statement set the VC install version to the version of C++ 2013 that will be installed
                    if (row.PackageId == "VC2013SP1X32" ||
                        row.PackageId == "VC2013SP1X32UI" ||
                        row.PackageId == "VC2013SP1X64" ||
                        row.PackageId == "VC2013SP1X64UI")
                    {
                        // The four VC2013 ids, including the UI variants, get a fixed version here
                        // instead of the @Version attribute, and the details list shows it as the
                        // version to install.
                        row.PackageVersion = "12.0.30501.0";
                    }
                    // This if Statement sets the VC install version to the lowest version of C++ 2022 that we distribute
                    else if (row.PackageId == "VC2022X32" ||
                        row.PackageId == "VC2022X32UI" ||
                        row.PackageId == "VC2022X64" ||
                        row.PackageId == "VC2022X64UI")
                    {
                        // The VC2022 ids get a fixed version in the same way.
                        row.PackageVersion = "14.38.33135.0";
                    }
                    else
                    {
                        attr = node.SelectSingleNode("@Version");
                        row.PackageVersion = attr.Value;
                    }
                    attr = node.SelectSingleNode("@PackageType");
                    row.PackageType = attr.Value;

                    installers.Add(row);
                }
                // Sorting by display name sets the order of both lists that the constructor
                // builds; CompareTo uses the current culture's string comparison.
                installers.Sort((x, y) => x.PackageDisplayName.CompareTo(y.PackageDisplayName));
            }
        }

        // This method reads the XMl for the bootstrapper details
        public static void GetBootstrapperInfo()
        {
            using (var stream = new FileStream(Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.ToString(), "BootstrapperApplicationData.xml"), FileMode.Open))
            {
                var doc = new XPathDocument(XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                var nav = doc.CreateNavigator();
                var nsm = new XmlNamespaceManager(nav.NameTable);
                nsm.AddNamespace("p", "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData");

                // Each Bootstrapper element becomes one install profile read from its Name, Tag
                // and Version attributes.
                foreach (XPathNavigator node in nav.Select("/p:BootstrapperApplicationData/p:Bootstrapper", nsm))
                {
                    Profiles profiles = new Profiles();
                    var attr = node.SelectSingleNode("@Name");
                    profiles.ProfileName = attr.Value;
                    attr = node.SelectSingleNode("@Tag");
                    profiles.ProfileTag = attr.Value;
                    attr = node.SelectSingleNode("@Version");
                    profiles.ProfileVersion = attr.Value;
                    profilesList.Add(profiles);
                }
                // Profiles are sorted by name, so the default index 0 in the constructor picks the
                // alphabetically first profile.
                profilesList.Sort((x, y) => x.ProfileName.CompareTo(y.ProfileName));
            }
        }

        #region OpenXMLFileSave
        private void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        private void SaveXml(object sender, RoutedEventArgs e)
        {
            // The dialog opens in the process's current directory with a default file name, and
            // the XML filter is preselected; FilterIndex is 1-based.
            SaveFileDialog saveDialog = new SaveFileDialog()
            {
                InitialDirectory = Environment.CurrentDirectory,
                FileName = "BundleDetails.xml",
                Filter = "XML files(.xml)|*.xml|all Files(*.*)|*.*",

                FilterIndex = 1
            };
            // To open the dialog and check if its open or cacelled
            bool? userClickedOk = saveDialog.ShowDialog();

            // if Dialog is open or user click ok then do the otherwise ignore
            if (userClickedOk == true)
            {
                try
                {
                    // Building the document inside the try block means a failure while reading
                    // variables or writing the file is logged and reported to the user, and the
                    // window stays open.
                    string version = WixBA.Model.Engine.StringVariables["VERSION"];
                    string bundleName = WixBA.Model.Engine.StringVariables["WixBundleName"];

                    // Create bundle element
                    XElement doc = new XElement("Bundle",
                        new XAttribute("Name", bundleName),
                        new XAttribute("Version", version));

                    // Create package list element
                    XElement list = new XElement("Packages");

                    // Loop through package details and create a new package element
                    foreach (ProductDetails pD in productDetails)
                    {
                        // Each details row becomes one Package element; the layout is Bundle(Name,
                        // Version) > Packages > Package(Name, CurrentVersion, VersionToInstall).
                        XElement package = new XElement("Package",
                        new XAttribute("Name", pD.PackageDisplayName),
                        new XAttribute("CurrentVersion", pD.PackageCurrentVersion),
                        new XAttribute("VersionToInstall", pD.PackageVersion));

                        // Add package element to package list element
                        list.Add(package);
                    }
                    // Add package list element to bundle element
                    doc.Add(list);

                    // Save doc to the specified file path
                    doc.Save(saveDialog.FileName);
                }
                catch (Exception ex)
                {
                    WixBA.Model.Engine.Log(LogLevel.Error, "Failed to save xml file: " + ex.Message);
                    // The message text and caption are passed through Tr before display, and the
                    // exception message is appended on a new line.
                    MessageBox.Show(this, "The bundle details could not be saved.".Tr() + Environment.NewLine + ex.Message, "Save".Tr(), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        #endregion

        #region HandleDrives
        // Gets all the fixed drives on the system that are ready
        public static void getDrives()
        {
            // Only drives that are ready and fixed are kept. A Drives object is created for every
            // drive, but only the kept ones are added.
            foreach (var d in DriveInfo.GetDrives())
            {
                Drives drive = new Drives();
                if (d.IsReady && d.DriveType == DriveType.Fixed)
                {
                    // Size holds free space, not capacity, in gibibytes rounded to two places.
                    // Example: 53,687,091,200 free bytes / 1024^3 = 50.00.
                    double sizeInGB = Math.Round(d.AvailableFreeSpace / Math.Pow(1024, 3), 2);

                    drive.Name = d.Name;
                    drive.Size = sizeInGB;
                    drives.Add(drive);
                }
            }
        }

        // This method sorts the list of drives and returns the largest drive
        public static string getLargestDrive()
        {
            // With an empty drive list the Where has nothing to check, so Last is never called and
            // an empty string is returned.
            string largestDrive = "";
            // Get the drives for the system
            if (drives != null)
            {
                // Sort the list of drives by size
                drives.Sort((x, y) => x.Size.CompareTo(y.Size));

                // Get the largest drive based on size
                foreach (var d in drives.Where(drive => drive.Equals(drives.Last())))
                {
                    // After the ascending sort, the last drive has the most free space. The loop
                    // keeps the name of each drive equal to that last element, and the result is
                    // its name, such as "D:\".
                    largestDrive = d.Name;
                }
            }
            // If there is no drive list return a error message
            else
            {
                // Reached only if the drives list has been set to null.
                largestDrive = "Unable to get Drive Info";
            }

            return largestDrive;
        }

        #endregion
    }

    public static class ProductInstallOptions
    {
        /// <summary>
        /// Integer codes for the install choice stored in ComboBoxListViewItemSource.IsSelected.
        /// </summary>
        public static readonly int Install = 0;
        public static readonly int InstallWithUserConfiguration = 1;
        public static readonly int DoNotInstall = 2;
    }

    public class ComboBoxListViewItemSource : INotifyPropertyChanged
    {
        private string m_text;
        private string m_tag;
        private bool m_present;

        // THis item stores the data for the checkboxes in the software table
        // 0 is install
        // 1 is install with user configuration
        // 2 is do not install
        private int m_installOption;

        /// <summary>
        /// New rows always start with the Install option, whatever their present state.
        /// </summary>
        public ComboBoxListViewItemSource(string text, string tag, bool present)
        {
            m_text = text;
            m_tag = tag;
            m_present = present;
            m_installOption = ProductInstallOptions.Install;
        }

        public bool Present
        {
            get { return m_present; }

            set
            {
                // Each setter returns early when the value is unchanged, so PropertyChanged fires
                // only for real changes.
                if (m_present == value)
                    return;

                m_present = value;
                RaisePropertyChanged("Present");
            }
        }

        /// <summary>
        /// Despite its name, this holds the integer install option from ProductInstallOptions, not
        /// a boolean selection.
        /// </summary>
        public int IsSelected
        {
            get { return m_installOption; }
            set
            {
                if (m_installOption == value)
                    return;

                m_installOption = value;
                RaisePropertyChanged("IsSelected");
            }
        }
        
        public string Text
        {
            get { return m_text; }
            set
            {
                if (m_text == value)
                    return;

                m_text = value;
                RaisePropertyChanged("Text");
            }
        }

        public string Tag
        {
            get { return m_tag; }
            set
            {
                if (m_tag == value)
                    return;

                m_tag = value;
                RaisePropertyChanged("Tag");
            }
        }

        /// <summary>
        /// Returning Text makes the row display its package name wherever it is converted to a
        /// string, such as in a list without a template.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propName)
        {
            //Raised PropertyChanged event if the event is not null
            PropertyChangedEventHandler handler = PropertyChanged;
            // Copying the handler to a local guards against a subscriber being removed between the
            // check and the call.
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }

        // Reading Localization from the model
        public string TextInstallProduct
        {
            // Localized strings are looked up on every get, and no change notification is raised
            // for them.
            get { return InstallationViewModel.locale("installproduct"); }
        }

        public string TextInstallProductUI
        {
            get { return InstallationViewModel.locale("installproductui"); }
        }

        public string TextNoInstallProduct
        {
            get { return InstallationViewModel.locale("noinstallproduct"); }
        }
    }

    /// <summary>
    /// Plain data row filled by GetPackageInfo from one WixPackageProperties element.
    /// </summary>
    public class Installers
    {
        public string PackageId;
        public string PackageDisplayName;
        public string PackageVersion;
        public string PackageType;
    }

    /// <summary>
    /// Plain data row filled by GetBootstrapperInfo from one Bootstrapper element.
    /// </summary>
    public class Profiles
    {
        public string ProfileName;
        public string ProfileVersion;
        public string ProfileTag;
    }
}
