/*
 * Burns a prepared folder onto the disc in the target drive on a background worker, then returns
 * the exporter to idle. Execute first resolves a recorder for the drive. While the burn runs, the
 * recorder's progress events are passed through the worker's ReportProgress to the presenter's
 * status. When the worker finishes, the source folder is deleted whether the burn succeeded,
 * failed or was cancelled.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IMAPIv2;
using JALRAVIO.Common;
using JALRAVIO.IMAPIv2Wrapper;

namespace JALRAVIO.MediaManager.MediaManager
{
    class ExporterBurningState : ExporterState
    {
        public override bool IsBusy
        {
            get { return true; }
        }

        public override bool SupportCancel
        {
            get { return false; }
        }

        /// <summary>
        /// driveName selects the recorder, and path is the folder to burn and later delete. If no
        /// recorder is found, an error is shown and the exporter goes back to idle without deleting
        /// the folder.
        /// </summary>
        public void Execute(MediaExporterPresenter exporter, string driveName, string path)
        {
            string deviceName = Globals.GetDriveName(driveName);
            IMAPI2.Interop.IDiscRecorder2 discRecorder = ImapiUtil.GetRecorder(deviceName);
            if (discRecorder == null)
            {
                string error = "Target drive is not a recorder device.";
                Globals.Log.Error(error);
                MessageBox.Show(
                        error.Tr(),
                        "Error".Tr());
                exporter.State = new ExporterIdleState();
                return;
            }

            exporter.UpdateStatus("Writing content to disc...".Tr(), 0);
            BackgroundWorker burnWorker = new BackgroundWorker();
            burnWorker.WorkerSupportsCancellation = true;
            burnWorker.WorkerReportsProgress = true;
            // Runs during the burn and turns the fractional progress into an integer percentage
            // for ReportProgress. ProgressChanged divides by 100 again: 0.375 becomes 37 here and
            // 0.37 in UpdateStatus.
            IMAPI2.Interop.DiscFormat2Data_EventsHandler eventHander =
                ((sender, args) =>
                {
                    string action;
                    double percentage;
                    ImapiUtil.ParseEventArgs(args, out action, out percentage);
                    burnWorker.ReportProgress((int)(percentage * 100), action);
                });
            burnWorker.DoWork += ((sender, e) =>
            {
                // The recorder is released in finally, so the COM reference is freed even when the
                // burn throws; such an exception reaches RunWorkerCompleted as e.Error.
                IBurn burn = new IBurn();
                try
                {
                    burn.BurnDirectory(discRecorder, "Media Manager", "Vital Data", path, eventHander);
                }
                finally
                {
                    Marshal.ReleaseComObject(discRecorder);
                }
            });
            // The state goes back to idle before the folder is deleted. For the message,
            // cancellation takes precedence over an error, and "Completed." is used only when
            // neither occurred.
            burnWorker.RunWorkerCompleted += ((sender, e) =>
            {
                exporter.State = new ExporterIdleState();

                // Delete the generated source directory when burning process is completed.
                LongDirectory.Delete(path);

                string message = "Completed.";
                if (e.Cancelled)
                {
                    message = "CD/DVD burning is canceled.";
                }
                else
                {
                    if (e.Error != null)
                    {
                        message = "Failed to burn CD/DVD.";
                        Globals.Log.Error(message, e.Error);
                    }
                }
                exporter.UpdateStatus(message.Tr(), 0);
            });
            burnWorker.ProgressChanged += ((sender, e) =>
            {
                exporter.UpdateStatus((string)e.UserState, e.ProgressPercentage / 100.0);
            });
            burnWorker.RunWorkerAsync();
        }
    }
}
