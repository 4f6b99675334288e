using System;
using System.Windows.Input;

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// A command that runs an action; the install and uninstall buttons bind to these.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;

        public RelayCommand(Action execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// The accessors are empty because CanExecute is always true, so bound buttons never need
        /// to query it again.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
