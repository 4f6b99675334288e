using System;
using System.Windows.Forms;

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// State of the exporter.
    /// </summary>
    public class ExporterState
    {
        /// <summary>
        /// Initialize the exporter.
        /// </summary>
        /// <param name="exporter">The exporter presenter.</param>
        public virtual void Initialize(MediaExporterPresenter exporter, MethodInvoker initialize)
        {
            // Each base member throws, so a state supports only the operations it overrides.
            // Calling one the current state lacks raises ApplicationException instead of doing
            // nothing.
            throw new ApplicationException("Unsupported method.");
        }

        /// <summary>
        /// Retrieve content.
        /// </summary>
        /// <param name="exporter">The exporter presenter.</param>
        /// <param name="path">The path to retrieve.</param>
        public virtual void Retrieve(MediaExporterPresenter exporter, string path)
        {
            throw new ApplicationException("Unsupported method.");
        }

        /// <summary>
        /// Cancel the current operation.
        /// </summary>
        /// <param name="exporter">The exporter presenter.</param>
        public virtual void Cancel(MediaExporterPresenter exporter)
        {
            throw new ApplicationException("Unsupported method.");
        }

        /// <summary>
        /// Flag indicating if the presenter is busy.
        /// </summary>
        public virtual bool IsBusy
        {
            // A state that does not override IsBusy throws whenever it is read.
            get { throw new ApplicationException("Unsupported method."); }
        }

        /// <summary>
        /// Flag indicating if the presenter supports cancellation.
        /// </summary>
        public virtual bool SupportCancel
        {
            // Like IsBusy, this must be overridden by any state whose cancellation support is
            // queried.
            get { throw new ApplicationException("Unsupported method."); }
        }
    }
}
