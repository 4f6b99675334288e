/*
 * Runs a message loop for a form, creating its window handle while keeping it hidden; the form is
 * not made the loop's main form.
 */
using System.Windows.Forms;
using JALRAVIO.Logging;

namespace Dalrilio.JalsaVex
{
    public class ConduitApplicationContext : ApplicationContext
    {
        private Form _form;
        private ILog _log;

        public ConduitApplicationContext(Form form, ILog log)
        {
            _form = form;
            _log = log;
            if (_form != null)
            {
                _log.Info("Starting form with 0 opacity and showing the form.");
                // Zero opacity hides the brief Show that creates the handle.
                _form.Opacity = 0;
                _form.Show();
                _form.Hide();
                _form.Opacity = 1;
                _log.Info("Form is hidden and now has full opacity.");
            }
        }
    }
}
