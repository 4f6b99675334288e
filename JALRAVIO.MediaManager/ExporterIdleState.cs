/*
 * Idle state, in which the exporter accepts Initialize and Retrieve. Each call moves the exporter
 * into a busy state, and that state hands control back to idle once its work finishes.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace JALRAVIO.MediaManager.MediaManager
{
    class ExporterIdleState : ExporterState
    {
        public override bool IsBusy
        {
            get { return false; }
        }

        public override bool SupportCancel
        {
            get { return false; }
        }

        /// <summary>
        /// Switches to the initializing state before the worker starts and runs the initialize
        /// delegate on the worker. It returns to idle whether or not the delegate failed; a failure
        /// is logged and then reported through ReportError.
        /// </summary>
        public override void Initialize(MediaExporterPresenter exporter, MethodInvoker initialize)
        {
            exporter.State = new ExportInitializingState();
            BackgroundWorker initializeWorker = new BackgroundWorker();
            initializeWorker.DoWork += ((sender, e) =>
            {
                initialize();
            });

            initializeWorker.RunWorkerCompleted += ((sender, e) =>
            {
                exporter.State = new ExporterIdleState();
                if (e.Error != null)
                {
                    Globals.Log.Error("Failed to initialize the export.", e.Error);
                    exporter.ReportError();
                }
            });
            initializeWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The retrieving state is assigned before Execute runs, so calls made during the
        /// retrieval, such as Cancel, reach that state. Execute itself may set idle again if it
        /// fails early.
        /// </summary>
        public override void Retrieve(MediaExporterPresenter exporter, string path)
        {
            ExporterRetrievingState retrievingState = new ExporterRetrievingState();
            exporter.State = retrievingState;
            retrievingState.Execute(exporter, path);
        }
    }
}
