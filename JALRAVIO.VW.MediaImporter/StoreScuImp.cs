/*
 * Reads the IMAGE elements of an instances XML into a list, then stores them one after the other
 * on a BackgroundWorker. Each file is opened as a StorageInstance, offered to the InstanceStarted
 * handlers, saved to a temporary file and sent by a storescu process. Each instance's reference
 * and status reach InstanceCompleted through the worker's progress reports. When the loop ends,
 * RunWorkerCompleted folds an exception, a cancellation or any failed send into the one status
 * passed to Completed. ImportInstances attaches its handlers to the one worker and starts it, and
 * Cancel takes effect only between instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using ClearCanvas.Dicom.Network.Scu;

namespace JALRAVIO.VW.MediaImporter
{
    /// <summary>
    /// Sends the instances of an &lt;Instances&gt; XML (IMAGE elements whose ReferencedFileId is the file's path) to a
    /// DICOM store SCP by C-STORE, one after the other in the background. Each file goes to the InstanceStarted
    /// handlers as a StorageInstance, which they may edit; the DicomFile as they leave it is what is sent. The DICOM
    /// association itself is dcmtk's storescu, run for each instance.
    /// </summary>
    public class StoreScuImp
    {
        #region Events
        public delegate void CompletedHandler(string status);

        public delegate void InstanceCompletedHandler(string instance, string status, double percentage);

        public delegate void InstanceStartedHandler(StorageInstance instance);

        public event CompletedHandler Completed;

        public event InstanceCompletedHandler InstanceCompleted;

        public event InstanceStartedHandler InstanceStarted;
        #endregion

        /// <summary>
        /// Shared by ImportInstances and Cancel, so that Cancel reaches the run in progress.
        /// </summary>
        private readonly BackgroundWorker _storeWorker = new BackgroundWorker();

        public StoreScuImp()
        {
            // Both flags are needed: without them, CancelAsync and ReportProgress throw
            // InvalidOperationException.
            _storeWorker.WorkerSupportsCancellation = true;
            _storeWorker.WorkerReportsProgress = true;
        }

        public void ImportInstances(string instancesXml, string aet, string host, string port)
        {
            // Parsed on the caller's thread, so malformed XML throws to the caller before the
            // worker starts.
            List<StorageInstanceInfo> instances = ParseInstances(instancesXml);
            // Captured by the handlers below: the worker counts failed sends, and the completion
            // handler reads the total after the loop has ended.
            int failedInstances = 0;

            _storeWorker.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                for (int i = 0; i < instances.Count; i++)
                {
                    // Checked only before each instance, so a send already under way finishes
                    // before the run stops.
                    if (_storeWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    string status = "Importing...".Tr();
                    if (!Store(instances[i], aet, host, port))
                    {
                        failedInstances++;
                        status = "Failed to send instance.".Tr();
                    }
                    // Multiplying before dividing keeps the integer progress from falling to zero:
                    // with 3 instances, the second reports 100*2/3 = 66. An empty list never
                    // enters the loop, so there is no division by zero and no progress report at
                    // all.
                    _storeWorker.ReportProgress(100 * (i + 1) / instances.Count, new[] { instances[i].ReferenceId, status });
                }
            };

            _storeWorker.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e)
            {
                string[] instance = (string[])e.UserState;
                if (InstanceCompleted != null)
                {
                    // The integer percentage becomes a fraction, so 66 gives 0.66.
                    InstanceCompleted(instance[0], instance[1], e.ProgressPercentage / 100.0);
                }
            };

            _storeWorker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                string status = "Import completed.".Tr();
                // The checks run in this order, so an exception thrown out of the loop outweighs a
                // cancellation, which in turn outweighs failed sends.
                if (e.Error != null)
                {
                    Globals.Log.Error("Failed to import instances.", e.Error);
                    status = "Import completed with errors.".Tr();
                }
                else if (e.Cancelled)
                {
                    status = "Import is cancelled.".Tr();
                }
                else if (failedInstances > 0)
                {
                    status = "Import completed with errors.".Tr();
                }

                if (Completed != null)
                {
                    Completed(status);
                }
            };

            _storeWorker.RunWorkerAsync();
        }

        public void Cancel()
        {
            _storeWorker.CancelAsync();
        }

        private static List<StorageInstanceInfo> ParseInstances(string instancesXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(instancesXml);
            List<StorageInstanceInfo> instances = new List<StorageInstanceInfo>();
            foreach (XmlElement image in doc.GetElementsByTagName("IMAGE"))
            {
                instances.Add(new StorageInstanceInfo
                {
                    ReferenceId = image.GetAttribute("ReferencedFileId"),
                    SopInstanceUid = image.GetAttribute("ReferencedSopInstanceUidInFile")
                });
            }
            return instances;
        }

        private bool Store(StorageInstanceInfo info, string aet, string host, string port)
        {
            // GetTempFileName creates an empty file, and the finally deletes it whether the send
            // succeeds, fails or throws.
            string sentFile = Path.GetTempFileName();
            try
            {
                StorageInstance instance = new StorageInstance(info.ReferenceId);
                if (InstanceStarted != null)
                {
                    // Raised on the worker thread, unlike InstanceCompleted and Completed, which
                    // reach their handlers through the worker's progress and completion events.
                    InstanceStarted(instance);
                }
                // The data is saved to the temporary path, not back over the referenced file.
                instance.LoadFile().Save(sentFile);
                return SendFile(sentFile, aet, host, port);
            }
            catch (Exception ex)
            {
                // Any exception while loading, saving or sending counts as one failed instance
                // instead of ending the loop.
                Globals.Log.Error(string.Format("Failed to send instance {0} ({1}).", info.SopInstanceUid, info.ReferenceId), ex);
                return false;
            }
            finally
            {
                File.Delete(sentFile);
            }
        }

        private static bool SendFile(string file, string aet, string host, string port)
        {
            // Runs dcmtk's storescu with -R and the called AE title. The AE title and the file
            // path are quoted, while host and port are passed as given.
            ProcessStartInfo startInfo = new ProcessStartInfo("storescu", string.Format("-R -aec \"{0}\" {1} {2} \"{3}\"", aet, host, port, file))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            using (Process storescu = Process.Start(startInfo))
            {
                // Standard error is read to the end before waiting, so a full error pipe cannot
                // block storescu and, with it, the wait.
                string errors = storescu.StandardError.ReadToEnd();
                storescu.WaitForExit();
                // Only the exit code decides success; the error text is only logged.
                if (storescu.ExitCode != 0)
                {
                    Globals.Log.ErrorFormat("C-STORE to {0}@{1}:{2} failed: {3}", aet, host, port, errors);
                    return false;
                }
            }
            return true;
        }
    }
}
