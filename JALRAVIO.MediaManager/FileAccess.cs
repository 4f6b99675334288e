/*
 * Copies a list of files into RootDir on a BackgroundWorker and reports per-file progress and a
 * final status through its two events. It can also write a DICOMDIR for the copied DICOM files. A
 * caller sets RootDir and Instances, subscribes to the events, calls BeginRetrieve, and can call
 * Cancel to stop between files. Entries whose source contains "DicomViewer.zip" are not copied;
 * instead they are fetched over HTTP, checked against a cached zip by checksum, and unzipped
 * beside their destination. _successSubOperations is written on the worker and read in the
 * completion handler to decide success.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;

using ClearCanvas.Dicom;
using JALRAVIO.Common;
using JALRAVIO.VW.MediaImporter;
using LongDirectory = JALRAVIO.Common.LongDirectory;
using LongFile = JALRAVIO.Common.LongFile;
using LongPath = JALRAVIO.Common.LongPath;
using LongFileStream = JALRAVIO.Common.LongFileStream;

#endregion

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// FileAccess downloads files from the server side.
    /// </summary>
    class FileAccess
    {
        #region Public Members

        /// <summary>
        /// This delegate is used to tell the status panel to display infomation.
        /// </summary>
        /// <param name="status"></param>
        public delegate void InstanceCompletedHandler(string status, double percentage);
        /// <summary>
        /// succeeded is true only when the run was not cancelled, raised no error, and counted
        /// every instance.
        /// </summary>
        public delegate void CompletedHandler(string status, bool succeeded);

        #endregion

        #region Private Members
        /// <summary>
        /// Download resource interface address.
        /// </summary>
        private const string _resourceUrl = "/vital/FileAccess/service.svc/{0}?filepath={1}";

        /// <summary>
        /// Download resource interface address.
        /// </summary>
        private const string _dicomViewerUrl = "/vital/fileaccess/service.svc/FixedFiles?name=RGljb21WaWV3ZXIuemlw";

        /// <summary>
        /// Default dicom viewer path
        /// </summary>
        private const string _defaultDicomViewerPath = @"C:\Temp\DicomViewer.zip";

        /// <summary>
        /// Background worker is used to download files.
        /// </summary>
        private BackgroundWorker _retrieveWorker = new BackgroundWorker();

        /// <summary>
        /// The list of instances to be downloaded
        /// </summary>
        private List<RetrieveFileInfo> _instances = new List<RetrieveFileInfo>();

        /// <summary>
        /// Used to register event to update the status of downloading files.
        /// </summary>
        private event InstanceCompletedHandler _instanceCompleted;
        /// <summary>
        /// Backing delegates for the public events; BeginRetrieve raises them from the worker's
        /// progress and completion handlers.
        /// </summary>
        private event CompletedHandler _completed;
        #endregion

        #region constructor
        /// <summary>
        /// Initialize a new instance of the FileAccess class.
        /// </summary>
        public FileAccess(bool isJapan, bool createDicomDir)
        {
            // Both flags are needed: BackgroundWorker throws InvalidOperationException from
            // ReportProgress without WorkerReportsProgress, and from CancelAsync without
            // WorkerSupportsCancellation.
            _retrieveWorker.WorkerSupportsCancellation = true;
            _retrieveWorker.WorkerReportsProgress = true;
            _isJapan = isJapan;
            _createDicomDir = createDicomDir;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Destination root. The DICOMDIR file is written here, and the length of this path decides
        /// how it is saved.
        /// </summary>
        public string RootDir { private get; set; }
        /// <summary>
        /// Replaces the whole list; TotalSubOperations is its count.
        /// </summary>
        public List<RetrieveFileInfo> Instances
        {
            set
            {
                _instances = value;
            }
        }
        public int TotalSubOperations
        {
            get
            {
                return _instances.Count;
            }
        }
        /// <summary>
        /// Files processed by the current run. In DICOMDIR mode this includes files that could not
        /// be read as DICOM or were left out of the directory.
        /// </summary>
        public int SuccessSubOperations
        {
            get
            {
                return _successSubOperations;
            }
        }
        public string Profile { private get; set; }
        #endregion

        #region Public Events
        public event InstanceCompletedHandler InstanceCompleted
        {
            add
            {
                _instanceCompleted += value;
            }
            remove
            {
                _instanceCompleted -= value;
            }
        }

        public event CompletedHandler Completed
        {
            add
            {
                _completed += value;
            }
            remove
            {
                _completed -= value;
            }
        }
        #endregion

        #region Private Helper Methods
        /// <summary>
        /// Download image instances.
        /// </summary>
        /// <param name="e"></param>
        private void RetrieveDicomFiles(DoWorkEventArgs e)
        {
            // The mode is fixed when the object is constructed.
            if (_createDicomDir)
            {
                RetrieveDicomFilesForDicomDir(e);
            }
            else
            {
                RetrieveDicomFilesForNonDicomDir(e);
            }
        }
        /// <summary>
        /// Download image files.
        /// </summary>
        /// <param name="e"></param>
        private void RetrieveDicomFilesForNonDicomDir(DoWorkEventArgs e)
        {
            // Reset at the start so that a count never carries over from an earlier run.
            _successSubOperations = 0;

            for (int i = 0; i < _instances.Count; i++)
            {
                // Cancellation is checked only before each file, so a copy already in progress
                // finishes. Setting e.Cancel makes the completion handler see Cancelled. An
                // exception from RetrieveInstance ends the loop and reaches the completion handler
                // as e.Error.
                if (_retrieveWorker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }

                RetrieveFileInfo instance = _instances[i];
                RetrieveInstance(instance);

                _successSubOperations++;
                CallInstanceCompleted();
            }
        }

        /// <summary>
        /// Download image files and create DICOM-DIR folder.
        /// </summary>
        /// <param name="e"></param>
        private void RetrieveDicomFilesForDicomDir(DoWorkEventArgs e)
        {
            // The directory collects every DICOM file that qualifies and is saved once, after the
            // loop.
            DicomDirectory dcm_dir = new DicomDirectory("MediaManager");
            _successSubOperations = 0;

            // Number of Dicom files.
            int dicomFileCount = 0;

            for (int i = 0; i < _instances.Count; i++)
            {
                if (_retrieveWorker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }

                var instance = _instances[i];
                // The file is copied first, and then the copied destination is parsed.
                RetrieveInstance(instance);

                try
                {
                    DicomFile dcm = new DicomFile(instance.Destination);
                    dcm.Load(DicomReadOptions.Default | DicomReadOptions.StorePixelDataReferences
                    );
                    // Only files with a non-empty SOP Class UID are added to the directory.
                    if (dcm.SopClass.Uid.Length > 0)
                    {
                        char[] delimiterChars = { '\\' };
                        string[] folders = instance.Destination.Split(delimiterChars);
                        // The destination needs at least four backslash-separated parts, and the
                        // fourth from the end must be "DICOM" in any case; other files are still
                        // copied but left out of the DICOMDIR. For example,
                        // C:\out\DICOM\CT0101001\1\T12345 splits into six parts, and part 2 is
                        // "DICOM". The loop then builds "DICOM\CT0101001\1\T12345\", and TrimEnd
                        // removes the trailing backslash.
                        if (folders.Length >= 4 && string.Equals(folders[folders.Length - 4], "DICOM", StringComparison.OrdinalIgnoreCase))
                        {
                            string studyIdString = "";
                            // For CT0101001\DICOM\\T12345, get last 4, and create CT0101001\DICOM\1\T12345
                            for (int f = -4; f < 0; f++)
                            {
                                studyIdString += string.Format("{0}\\", folders[folders.Length + f]);
                            }
                            studyIdString = studyIdString.TrimEnd(delimiterChars);
                            dcm_dir.AddFile(dcm, studyIdString);
                            dicomFileCount++;
                        }
                    }
                }
                catch (Exception)
                {
                    // No handling necessary as this DICOM file is skipped.  
                }
                // Counted even when parsing failed or the file was left out, so such files do not
                // count against success.
                _successSubOperations++;
                CallInstanceCompleted();
            }

            // The DICOMDIR is written only when at least one file was added.
            if (dicomFileCount > 0)
            {
                string dicomdirFilePath = LongPath.Combine(RootDir, "DICOMDIR");
                // Since DicomDirectory.Save() doesn't handle long filename (over 248 chars), we work around it.
                if (RootDir.Length < 248)
                    DicomDirectoryEx.Save(dcm_dir, dicomdirFilePath);
                else
                {
                    // The file is saved to a temporary path first, copied into place with the
                    // long-path helpers, and then the temporary file is deleted.
                    string tempDicomdirFilePath = Path.GetTempFileName();
                    DicomDirectoryEx.Save(dcm_dir, tempDicomdirFilePath);
                    LongFile.Copy(tempDicomdirFilePath, dicomdirFilePath);
                    LongFile.Delete(tempDicomdirFilePath);
                }
            }
        }

        /// <summary>
        /// Update the progress of downloading files.
        /// </summary>
        private void CallInstanceCompleted()
        {
            // Integer percentage computed from the count. For example, 3 of 8 gives 300 / 8 = 37,
            // which the progress handler turns into 0.37. This is only called inside the loop, so
            // the list is never empty here.
            _retrieveWorker.ReportProgress((100 * _successSubOperations / _instances.Count));
        }

        /// <summary>
        /// Retrieve the content of the instance.
        /// </summary>
        /// <param name="instance"></param>
        private void RetrieveInstance(RetrieveFileInfo instance)
        {
            // Any source containing this text is downloaded instead of copied, and the destination
            // is used only to pick the folder to unzip into.
            if (instance.Source.IndexOf("DicomViewer.zip") != -1)
            {
                RetrieveDicomViewerZip(instance.Destination);
            }
            else
            {
                // The parent folder is created first so that files with nested destinations can be
                // copied.
                LongDirectory.Create(LongPath.GetDirectoryName(instance.Destination));
                LongFile.Copy(instance.Source, instance.Destination);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Begin downloading selected files.
        /// </summary>
        public void BeginRetrieve()
        {
            // The handlers are attached here, not in the constructor; the worker then runs
            // RetrieveDicomFiles off the calling thread, and this method returns at once.
            _retrieveWorker.DoWork += new DoWorkEventHandler(delegate(object sender, DoWorkEventArgs e)
            {
                RetrieveDicomFiles(e);
            });

            _retrieveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                string status = string.Empty;
                bool succeeded = false;
                // Status precedence is cancellation, then error, then whether every instance was
                // counted.
                if (e.Cancelled)
                {
                    status = "Canceled.".Tr();
                }
                else
                {
                    if (e.Error != null)
                    {
                        status = "Completed with errors.".Tr();
                    }
                    else
                    {
                        if (TotalSubOperations == SuccessSubOperations)
                        {
                            status = "Completed.".Tr();
                            succeeded = true;
                        }
                        else
                        {
                            status = "Completed with errors.".Tr();
                        }
                    }
                }

                if (_completed != null)
                {
                    _completed(status, succeeded);
                }
            });

            _retrieveWorker.ProgressChanged += new ProgressChangedEventHandler(delegate(object sender, ProgressChangedEventArgs e)
            {
                if (_instanceCompleted != null)
                {
                    _instanceCompleted("Downloading...".Tr(), e.ProgressPercentage / 100.0);
                }
            });
            _retrieveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Cancel the download.
        /// </summary>
        public void Cancel()
        {
            // Only sets the worker's cancellation flag; the loop reads it before starting the next
            // file.
            _retrieveWorker.CancelAsync();
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Decides whether the viewer's language file is renamed after unzipping.
        /// </summary>
        private bool _isJapan;
        /// <summary>
        /// Selects DICOMDIR mode, and also decides whether view_images.bat is rewritten after
        /// unzipping.
        /// </summary>
        private bool _createDicomDir;
        private int _successSubOperations;
        #endregion

        #region DicomViewer Helpers
        /// <summary>
        /// The zip is cached in the temp folder. If a cached copy exists, its checksum is sent as
        /// If-None-Match. A 200 response replaces the cache and unzips the new copy. A 304 response
        /// arrives as a WebException and unzips the cached copy instead. Any other web error is
        /// rethrown and fails the whole run, while other non-error statuses do nothing.
        /// </summary>
        private void RetrieveDicomViewerZip(string destination)
        {
            HttpWebRequest webRequest = WebRequest.Create(CommunicationSettings.Instance.FormatUrl(_dicomViewerUrl).AbsoluteUri) as HttpWebRequest;
            //-- This is a defauly path to download viewer.
            string zipLocation = _defaultDicomViewerPath;
            try
            {
                // Prefers the temp folder; if building that path throws, the fixed default path is
                // kept.
                zipLocation = LongPath.Combine(Path.GetTempPath(), "DicomViewer.zip");
            }
            catch (Exception ex)
            {
                Globals.Log.Error("Error determining writeable directory for dicom viewer zip file': " + ex);
            }
            
            if (LongFile.Exists(zipLocation))
            {

                // Lets the server answer 304 when its copy matches the cached one.
                webRequest.Headers["If-None-Match"] = Globals.GenerateChecksum(zipLocation);
            }
            try
            {
                using HttpWebResponse httpWebResponse = webRequest.GetResponse() as HttpWebResponse;

                string destFolder = LongPath.GetDirectoryName(zipLocation);
                if (!LongDirectory.Exists(destFolder))
                {
                    LongDirectory.Create(destFolder);
                }

                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    if (LongFile.Exists(zipLocation))
                    {
                        Globals.Log.DebugFormat("Deleting cached copy of DicomViewer as the server has a newer version.");
                        LongFile.Delete(zipLocation);
                    }

                    Globals.Log.DebugFormat("Downloading DicomViewer from the Server");
                    // The zip is fully written and closed before it is reopened for reading and
                    // unzipping.
                    using (var fs = new LongFileStream(zipLocation, FileMode.Create, System.IO.FileAccess.Write))
                    {
                        httpWebResponse.GetResponseStream().CopyTo(fs);
                    }

                    using (var fs = new LongFileStream(zipLocation, FileMode.Open, System.IO.FileAccess.Read))
                    {
                        string unzipLocation = LongPath.GetDirectoryName(destination);
                        ZipUtil.UnZipFiles(fs, unzipLocation, null);
                        Globals.Log.DebugFormat("Unzipped DicomViewer to: {0}", unzipLocation);
                        DicomViewerAdjustments(unzipLocation);
                    }
                }
            }
            catch (WebException webEx)
            {
                using HttpWebResponse errorResponse = webEx.Response as HttpWebResponse;
                // HttpWebRequest raises 304 as a WebException, so the cached-copy case has to be
                // handled in this catch.
                if (errorResponse != null && errorResponse.StatusCode == HttpStatusCode.NotModified)
                {
                    Globals.Log.Info("Cached copy of DicomViewer is the most current version. Not downloading it again.");
                    string unzipLocation = LongPath.GetDirectoryName(destination);
                    ZipUtil.UnZipFiles(zipLocation, unzipLocation, null, false);
                    DicomViewerAdjustments(unzipLocation);
                }
                else
                {
                    Globals.Log.Error("Exist current task. It is failed to retrieve DicomViewer.zip.", webEx);
                    throw;
                }
            }
        }
        /// <summary>
        /// Rename japan.txt to japan.jp and change viewimage.bat
        /// </summary>
        /// <param name="destFolder"></param>
        private void DicomViewerAdjustments(string destFolder)
        {
            // The rename is done by copy then delete, and it expects japan.txt to be present in
            // the unzipped viewer.
            if (_isJapan)
            {
                // File is japan.txt by default, set it to japan.jp for Japanese viewer
                string japanTxt = LongPath.Combine(destFolder, @"DicomViewer\bin\japan.txt");
                LongFile.Copy(japanTxt, LongPath.Combine(destFolder, @"DicomViewer\bin\japan.jp"));
                LongFile.Delete(japanTxt);
            }

            // Runs only when no DICOMDIR is being built. The script is overwritten with a single
            // command, and any failure is logged rather than thrown.
            if (!_createDicomDir)
            {
                try
                {
                    // The location depends of the file.
                    string viewImages = LongPath.Combine(destFolder, @"DicomViewer\bin\view_images.bat");
                    // Remove command /wait from view_images.bat.
                    string text = "start \"\" OMDV.exe";
                    Globals.WriteAllText(viewImages, text);
                }
                catch (Exception e)
                {
                    Globals.Log.ErrorFormat("Exception caught changing view_images.bat. Ex: {0}", e.ToString());
                }
            }
        }
        #endregion
    }
}
