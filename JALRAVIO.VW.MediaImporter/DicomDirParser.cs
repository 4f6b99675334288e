/*
 * Builds a DICOMDIR description string for a folder. The synchronous path only reads an existing
 * DICOMDIR file. The asynchronous path runs on a BackgroundWorker and reads that file or, when
 * there is none or it fails to load, scans the files LongDirectory.FindFiles returns.
 * GetDicomDirectory finds and loads the DICOMDIR, and DicomDirectoryEx wraps it and produces the
 * string through PopulateDicomDir. DoWork and RunWorkerCompleted share results through captured
 * local variables and report through the Completed, Error and InstanceCompleted events. Cancel and
 * IsBusy act on the worker created by the latest GetDicomDirFromDicomFiles call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Configuration;
using ClearCanvas.Dicom;

using JALRAVIO.Common;
using System.Security;

namespace JALRAVIO.VW.MediaImporter
{
    public class DicomDirParser
    {
        #region Events

        public delegate void CompletedHandler(string dicomDir, string status);

        public delegate void ErrorHandler(string message);
        
        private event CompletedHandler _completed;

        private event ErrorHandler _errorHandler;

        /// <summary>
        /// Raised from the worker's completion handler with the DICOMDIR string, or an empty string
        /// when no DicomDirectory exists, plus a status text.
        /// </summary>
        public event CompletedHandler Completed
        {
            add { _completed += value; }
            remove { _completed -= value; }
        }

        /// <summary>
        /// Receives the import-limit message when a scan stops at the limit. When Completed has
        /// subscribers, it also receives the multiple-patient-ID message just before Completed.
        /// </summary>
        public event ErrorHandler Error
        {
            add { _errorHandler += value; }
            remove { _errorHandler -= value; }

        }

        public delegate void InstanceCompletedHandler(string instance, string status, double percentage);
        private event InstanceCompletedHandler _instanceCompleted;

        /// <summary>
        /// Reports the scanned directory, a fixed status text and progress as a fraction from 0.0
        /// to 1.0 rather than a percentage.
        /// </summary>
        public event InstanceCompletedHandler InstanceCompleted
        {
            add { _instanceCompleted += value; }
            remove { _instanceCompleted -= value; }
        }
        #endregion

        #region Private members
        /// <summary>
        /// Looked for in the root folder, and also used to skip such files when scanning individual
        /// files.
        /// </summary>
        private readonly string _dicomDirFileName = "DICOMDIR";
        /// <summary>
        /// Passed to every DicomDirectory created here, whether it is loaded from disk or built by
        /// scanning.
        /// </summary>
        private readonly string _dicomDirAET = "MediaManager";

        /// <summary>
        /// Replaced on every asynchronous request, so this constructor-created worker only serves
        /// IsBusy and Cancel until the first GetDicomDirFromDicomFiles call.
        /// </summary>
        private BackgroundWorker _scanWorker = new BackgroundWorker();

        /// <summary>
        /// Scan counters: files found, files handed to DicomDirectoryEx.AddFile without an
        /// exception, and files visited. Progress is visited divided by found.
        /// </summary>
        private int _numberOfFiles;
        private int _succededFiles;
        private int _processedFiles;

        public string ScanFileExtension{ get; set; } 
        #endregion

        #region Constructor
        public DicomDirParser()
        {
            _scanWorker.WorkerSupportsCancellation = true;
            _scanWorker.WorkerReportsProgress = true;

            ScanFileExtension = "*.*";
        }
        #endregion

        #region Delegates
        private delegate void GetDicomDirFromFilesHandler();

        public delegate bool ProgressCallback(bool failedToVerifyPatientId);
        #endregion

        #region Private types
        /// <summary>
        /// Records why DoWork set e.Cancel, so the completion handler can tell a user cancel from
        /// reaching the import limit.
        /// </summary>
        private enum ScanCancelType { CancelledByUser, ExceedMaximumImportLimit };
        #endregion
        
        /// <summary>
        /// Reflects only the current worker; a worker from an earlier call that is still running is
        /// not seen here.
        /// </summary>
        public bool IsBusy
        {
            get { return _scanWorker.IsBusy; }
        }

        /// <summary>
        /// Never scans individual files. A null or empty argument throws. A missing folder, a
        /// folder with no DICOMDIR, or a DICOMDIR that fails to load gives an empty string, because
        /// any exception from GetDicomDirectory is swallowed and leaves DicomDirectory null.
        /// </summary>
        public string GetDicomDir(string directory)
        {
            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentException("Directory mush be specified.", "directory");
            }

            if( ! LongDirectory.Exists(directory))
            {
                Globals.Log.ErrorFormat("Failed to get DICOM directory from directory {0}. The directory does not exist.", directory);
                return string.Empty;
            }
            
            string dicomDirString = string.Empty;
            // The using block disposes the wrapper even when loading failed.
            using (DicomDirectoryEx dicomDirectory = new DicomDirectoryEx())
            {
                try
                {
                    dicomDirectory.DicomDirectory = GetDicomDirectory(directory);
                }
                catch (Exception)
                {
                }

                if (dicomDirectory.DicomDirectory != null)
                {
                    dicomDirectory.RootDirectory = directory;
                    // Passes false here, where the asynchronous path passes the VerifyPatientId
                    // setting.
                    dicomDirString = dicomDirectory.PopulateDicomDir(false);
                }
            }
            return dicomDirString;
        }

        /// <summary>
        /// Returns null when the folder has no DICOMDIR file. Throws ArgumentException for a
        /// missing folder and ApplicationException when the library rejects the file.
        /// </summary>
        private DicomDirectory GetDicomDirectory(string directory)
        {
            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentException("Directory must be specified.", "directory");
            }

            if ( ! LongDirectory.Exists(directory))
            {
                throw new ArgumentException(string.Format("The given directory {0} does not exist.", directory), "directory");
            }

            
            string dicomDirFile = GetDicomDirFile(directory);
            if (string.IsNullOrEmpty(dicomDirFile))
            {
                return null;
            }

            // For directories of 248 or more characters, the DICOMDIR is first copied to a
            // temporary file, and Load reads that path instead.
            if (directory.Length >= 248)
            {
                string temp = Path.GetTempFileName();
                LongFile.Copy(dicomDirFile, temp);
                dicomDirFile = temp;
            }

            DicomDirectory dir = new DicomDirectory(_dicomDirAET);
            try
            {
                dir.Load(dicomDirFile);
            }
            catch (DicomException ex)
            {
                // Load failures are logged and rethrown as ApplicationException, which
                // GetDicomDirFromDicomFiles catches to fall back to scanning files.
                string msg = "Failed to load DICOMDIR " + dicomDirFile;
                Globals.Log.Warn(msg, ex);
                throw new ApplicationException(msg, ex);
            }
            finally
            {
                // Repeats the same length test, so only the temporary copy is deleted, never the
                // real DICOMDIR, whether Load succeeded or threw.
                if (directory.Length >= 248)
                {
                    LongFile.Delete(dicomDirFile);
                }
            }
            
            return dir;
        }

        /// <summary>
        /// Starts a background build and returns at once; results arrive through Completed. A
        /// loadable DICOMDIR is read. Without one, files are scanned unless scanDicomDirOnly is
        /// true, in which case the worker runs with no work and Completed gets an empty string and
        /// an empty status. A missing folder is only logged, and no event is raised.
        /// </summary>
        public void GetDicomDirFromDicomFiles(string directory, bool scanDicomDirOnly)
        {
            if (string.IsNullOrEmpty(directory))
            {
                throw new ArgumentException("directory must be specified.", "directory");
            }

            if ( ! LongDirectory.Exists(directory))
            {
                Globals.Log.ErrorFormat("Failed to get DICOM directory from {0}. The directory does not exist.", directory);
                return;
            }

            // A fresh worker per call keeps handlers attached by earlier calls, which capture
            // their own locals, from running again.
            ResetStatus();
            _scanWorker = new BackgroundWorker { WorkerSupportsCancellation = true, WorkerReportsProgress = true };

            DicomDirectoryEx dicomDirectory = new DicomDirectoryEx();
            dicomDirectory.RootDirectory = directory;
            
            try
            {
                dicomDirectory.DicomDirectory = GetDicomDirectory(directory);
            }
            catch(ApplicationException)
            {
                // A DICOMDIR that exists but fails to load forces a file scan even when only the
                // DICOMDIR was requested.
                scanDicomDirOnly = false;
            }

            // Source starts as DicomDir and the scan switches it to DicomFiles; the completion
            // handler uses it to choose the success status.
            dicomDirectory.Source = DicomDirectoryEx.SourceType.DicomDir;

            // Read once here, so the whole background run uses one setting even if the config file
            // changes during the scan.
            bool verifyPatientId = VerifyPatientId;
            // These locals are written by DoWork and read by RunWorkerCompleted, which
            // BackgroundWorker raises only after DoWork has returned.
            string dicomDirString = string.Empty;
            bool multiPatientsIdInSingleStudy = false;

            ScanCancelType scanCancelType = ScanCancelType.CancelledByUser;
            if (dicomDirectory.DicomDirectory == null)
            {
                if (!scanDicomDirOnly)
                {
                    // Scan path: runs only when no DICOMDIR was loaded and scanning is allowed. It
                    // builds a new DicomDirectory from the individual files.
                    _scanWorker.DoWork += delegate(object sender, DoWorkEventArgs e)
                                          {
                                              List<string> paths = LongDirectory.FindFiles(directory);
                                              // Sets the total before the first AddFile call, so
                                              // every progress percentage has a valid divisor.
                                              _numberOfFiles = paths.Count;

                                              dicomDirectory.DicomDirectory = new DicomDirectory(_dicomDirAET);
                                              dicomDirectory.Source = DicomDirectoryEx.SourceType.DicomFiles;

                                              foreach (string path in paths)
                                              {
                                                  // Checks cancellation before each file, so a file
                                                  // already in progress is finished first.
                                                  if (_scanWorker.CancellationPending)
                                                  {
                                                      Globals.Log.Debug("Scan is canceled by user.");
                                                      scanCancelType = ScanCancelType.CancelledByUser;
                                                      e.Cancel = true;
                                                      break;
                                                  }

                                                  try
                                                  {
                                                      AddFile(path, dicomDirectory, verifyPatientId);
                                                  }
                                                  catch (MultiPatientsIdsInSingleStudyException exc)
                                                  {
                                                      Globals.Log.Warn(string.Format("Failed to add file \"{0}\" to DICOMDIR", path), exc);
                                                      // A study with mixed patient IDs only sets a flag,
                                                      // and the scan moves on to the next file.
                                                      multiPatientsIdInSingleStudy = true;
                                                  }
                                                  catch (ExceedMaxiumImportLimit exc)
                                                  {
                                                      Globals.Log.Warn(string.Format("Failed to add file \"{0}\" to DICOMDIR", path), exc);
                                                      // Reaching the import limit ends the loop and marks
                                                      // the run cancelled, tagged so the completion
                                                      // handler reports the limit.
                                                      scanCancelType = ScanCancelType.ExceedMaximumImportLimit;
                                                      e.Cancel = true;
                                                      break;
                                                  }
                                              }

                                              // Also runs after a break, so a cancelled scan still
                                              // hands the partial DICOMDIR string to Completed.
                                              dicomDirString = dicomDirectory.PopulateDicomDir(false);
                                          };
                }
            }
            else
            {
                _scanWorker.DoWork += delegate(object sender, DoWorkEventArgs e)
                                      {
                                           // The DICOMDIR exists, just get all possible dicom dir instances.
                                           if (verifyPatientId)
                                           {
                                               // Hooks a per-instance callback only when patient
                                               // IDs are verified. It forwards progress, sets the
                                               // flag on the multiple-patient status text, and
                                               // returns false once cancellation is pending, true
                                               // otherwise.
                                               dicomDirectory.InstanceCompleted += delegate(string status, int percentage)
                                                                                   {
                                                                                       _scanWorker.ReportProgress(percentage);
                                                                                       if (status == "Multiple Patient IDs detected in a single study.")
                                                                                       {
                                                                                           string dir = LongPath.Combine(directory, _dicomDirFileName);
                                                                                           Globals.Log.Error(string.Format("Multiple Patient IDs detected in a single study in DICOMDIR {0}.", dir));
                                                                                           multiPatientsIdInSingleStudy = true;
                                                                                       }

                                                                                       if (_scanWorker.CancellationPending)
                                                                                       {
                                                                                           e.Cancel = true;
                                                                                           return false;
                                                                                       }

                                                                                       return true;
                                                                                   };
                                           }
                                           dicomDirString = dicomDirectory.PopulateDicomDir(verifyPatientId);
                                      };
            }

            _scanWorker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
                                              {
                                                  string status = string.Empty;
                                                  // Status choice: an exception gives the error
                                                  // status, a cancel gives Canceled., a finished file
                                                  // scan gives Scan completed., and a finished
                                                  // DICOMDIR read leaves the status empty.
                                                  if (e.Error != null)  //Error
                                                  {
                                                      Globals.Log.Error("Failed to get DICOM directory.", e.Error);
                                                      status = "Scan completed with errors.".Tr();
                                                  }
                                                  else if (e.Cancelled) //Cancellation Complete
                                                  {
                                                      status = "Canceled.".Tr();
                                                      if (scanCancelType == ScanCancelType.ExceedMaximumImportLimit)
                                                      {
                                                          string message = string.Format("Exceed maximum import size limit({0}). Scan is canceled.".Tr(),
                                                                                          Globals.MaximumImportLimitString);
                                                          Globals.Log.Warn(message);
                                                          if (_errorHandler != null)
                                                          {
                                                              _errorHandler(message);
                                                          }
                                                      }
                                                  }
                                                  else if (dicomDirectory.Source == DicomDirectoryEx.SourceType.DicomFiles)
                                                  {
                                                      status = "Scan completed.".Tr();
                                                  }

                                                  if (_completed != null)
                                                  {
                                                      // Raises the multiple-patient error only when a
                                                      // DicomDirectory exists and Completed has
                                                      // subscribers, and always just before Completed.
                                                      if (dicomDirectory.DicomDirectory != null)
                                                      {
                                                          if (multiPatientsIdInSingleStudy && _errorHandler != null)
                                                          {
                                                              _errorHandler("Multiple Patient IDs detected in a single study.".Tr());
                                                          }

                                                          _completed.Invoke(dicomDirString, status);
                                                      }
                                                      else
                                                      {
                                                          _completed.Invoke(string.Empty, status);
                                                      }
                                                  }

                                                  // Disposed after Completed returns; only the string
                                                  // outlives the run.
                                                  if (dicomDirectory.DicomDirectory != null)
                                                  {
                                                      dicomDirectory.DicomDirectory.Dispose();
                                                  }
                                              };

            _scanWorker.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e)
                                           {
                                               if (_instanceCompleted != null)
                                               {
                                                   // Converts percent to fraction, so 37 becomes 0.37.
                                                   _instanceCompleted(directory, "Scanning...".Tr(),
                                                                      e.ProgressPercentage / 100.0);
                                               }
                                           };

            _scanWorker.RunWorkerAsync(dicomDirectory);
        }

        /// <summary>
        /// Called before each asynchronous run, so counts from a previous scan do not skew the new
        /// percentages.
        /// </summary>
        private void ResetStatus()
        {
            _numberOfFiles = 0;
            _processedFiles = 0;
            _succededFiles = 0;
        }

        /// <summary>
        /// Only requests cancellation. DoWork checks it before each scanned file, or in the
        /// instance callback when patient IDs are verified, and Completed still fires with a
        /// Canceled. status.
        /// </summary>
        public void Cancel()
        {
            _scanWorker.CancelAsync();
        }

        /// <summary>
        /// Returns the full path of DICOMDIR directly inside the folder, or an empty string when it
        /// is absent; subfolders are not searched.
        /// </summary>
        private string GetDicomDirFile(string directory)
        {
            string dirFile = LongPath.Combine(directory, _dicomDirFileName);

            if (LongFile.Exists(dirFile))
            {
                return dirFile;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Adds one scanned file and skips any path ending in DICOMDIR, ignoring case. The two
        /// exceptions that change the scan's outcome are rethrown to DoWork. Any other failure is
        /// logged at debug level, and the file still counts as processed.
        /// </summary>
        private void AddFile(string path, DicomDirectoryEx dicomDirectory, bool verifyPatientId)
        {
            try
            {
                if(!path.EndsWith(_dicomDirFileName, StringComparison.CurrentCultureIgnoreCase))
                {
                    dicomDirectory.AddFile(path, verifyPatientId);
                    _succededFiles++;
                }                
            }
            catch (ExceedMaxiumImportLimit)
            {
                throw;
            }
            catch (MultiPatientsIdsInSingleStudyException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Globals.Log.Debug(string.Format("Failed to add file {0} to DICOMDIR.", path), ex);
            }
            finally
            {
                _processedFiles++;
                // Reports progress for every visited file, including skipped and failed ones. With
                // integer division, 3 of 8 files gives 300 / 8 = 37.
                _scanWorker.ReportProgress(_numberOfFiles == 0 ? 0 : (100 * _processedFiles) / _numberOfFiles);
            }
        }
        /// <summary>
        /// Refreshes appSettings before each read, so edits to the config file are seen without a
        /// restart. A missing key or a value IsTrue does not recognise gives false.
        /// </summary>
        private static bool VerifyPatientId
        {
            get
            {
                ConfigurationManager.RefreshSection("appSettings");
                System.Collections.Specialized.NameValueCollection settings = ConfigurationManager.AppSettings;
                return settings != null && settings["VerifyPatientID"] != null && Globals.IsTrue(settings["VerifyPatientID"], false);
            }
        }
    }
}
