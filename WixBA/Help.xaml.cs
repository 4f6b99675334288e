/*
 * Fills a dialog's list with the installer's command-line options, one row per option followed by
 * its translated description, and translates the window's title and button when it is built.
 */
using System.Windows;
using System.Windows.Controls;
using JALRAVIO;

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// Lists the installer's command-line options (shown for /?).
    /// </summary>
    public partial class Help : Window
    {
        // Burn's own switches, then the ones WixBA.commandLineArgs reads.
        private static readonly string[][] _commands =
        {
            new[] { "/?", "Show this list" },
            new[] { "/quiet", "Install without any window" },
            new[] { "/passive", "Install showing the window, without asking anything" },
            new[] { "/uninstall", "Remove what the bundle installed" },
            new[] { "/layout <folder>", "Copy the bundle and all its packages to a folder" },
            new[] { "/log <file>", "Write the installer log to a file" },
            new[] { "profile=<name>", "Install the packages of an install profile" },
            new[] { "nomonitorprompt=<value>", "Set whether AppShell asks which display to use" },
            new[] { "MANAGEMENT_HOST=<host>", "Management server the installed programs connect to" },
            new[] { "<VARIABLE>=<value>", "Set an installer variable" },
        };

        public Help(RootViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
            Title = "Installer options".Tr();
            CloseButton.Content = "Close".Tr();
            PopulateHelpCommands(HelpCommandsList);
        }

        /// <summary>
        /// Adds rows without clearing the list first, so filling the same list twice repeats every
        /// option.
        /// </summary>
        public static void PopulateHelpCommands(ListView list)
        {
            foreach (string[] command in _commands)
            {
                // Only the description goes through Tr; the option stays exactly as it is typed on
                // the command line, followed by four spaces.
                list.Items.Add(command[0] + "    " + command[1].Tr());
            }
        }
    }
}
