/*
 * Holds one row of the install information list (a label, a location, a tooltip and a tag)
 * together with static texts shared by all rows. The label and tooltip texts are looked up through
 * InstallationViewModel.locale on every read. The four Loc properties are plain static values that
 * any code can set.
 */
namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// One row of the install information list: a kind of files and the folder they go to.
    /// </summary>
    public class InstallInformation
    {
        public InstallInformation(string text, string location, string toolTip, string tag)
        {
            Text = text;
            Location = location;
            ToolTip = toolTip;
            Tag = tag;
        }

        /// <summary>
        /// Static, so a value set here is shared by every row and kept until it is set again.
        /// </summary>
        public static string Text32BitLoc { get; set; }

        public static string Text64BitLoc { get; set; }

        public static string TextConfigFilesLoc { get; set; }

        public static string TextPatientDataLoc { get; set; }

        /// <summary>
        /// Looked up on each read, so the text follows the translator's current language; locale
        /// throws KeyNotFoundException for a key missing from its table.
        /// </summary>
        public static string Text32Bit
        {
            get { return InstallationViewModel.locale("text32bit"); }
        }

        public static string Text64Bit
        {
            get { return InstallationViewModel.locale("text64bit"); }
        }

        public static string TextConfigFiles
        {
            get { return InstallationViewModel.locale("textconfigfiles"); }
        }

        public static string TextPatientData
        {
            get { return InstallationViewModel.locale("textpatientdata"); }
        }

        public static string Text32BitToolTip
        {
            get { return InstallationViewModel.locale("text32bittooltip"); }
        }

        public static string Text64BitToolTip
        {
            get { return InstallationViewModel.locale("text64bittooltip"); }
        }

        public static string TextConfigFilesToolTip
        {
            get { return InstallationViewModel.locale("textconfigfilestooltip"); }
        }

        public static string TextPatientDataToolTip
        {
            get { return InstallationViewModel.locale("textpatientdatatooltip"); }
        }

        /// <summary>
        /// Private setters: a row's values are fixed once it is constructed.
        /// </summary>
        public string Text { get; private set; }

        public string Location { get; private set; }

        public string ToolTip { get; private set; }

        public string Tag { get; private set; }

        // The list shows its rows without a template, so each row reads as its text and folder.
        public override string ToString()
        {
            // A row with Text "Patient data" and Location "D:\Data" reads "Patient data: D:\Data".
            return Text + ": " + Location;
        }
    }
}
