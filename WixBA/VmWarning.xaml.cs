using System.Windows;
using JALRAVIO;

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// Asks the user to agree to the terms for installing on a virtual machine: ShowDialog gives true on agreement.
    /// </summary>
    public partial class VmWarning : Window
    {
        public VmWarning(RootViewModel viewModel)
        {
            // DataContext is set before InitializeComponent so that bindings in the markup resolve
            // against the view model when they are created.
            DataContext = viewModel;
            InitializeComponent();
            // Texts are assigned after InitializeComponent because the named elements exist only
            // once it has run.
            Title = "Virtual machine".Tr();
            WarningText.Text = "This computer is a virtual machine. The software may be installed on a virtual machine only under the licence terms for virtual machines. Do you agree to these terms?".Tr();
            AgreeButton.Content = "I agree".Tr();
            CancelButton.Content = "Cancel".Tr();
        }

        private void Agree(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult also closes the window. Closing any other way leaves it unset,
            // so ShowDialog returns false.
            DialogResult = true;
        }
    }
}
