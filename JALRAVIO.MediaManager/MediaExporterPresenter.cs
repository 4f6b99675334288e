/*
 * Runs a media export of staged studies: it parses a JSON recipe, points the communication
 * settings at the first study's server, and derives job-specific cleanup and ping URLs for the
 * staging service. Callers must run InitializeStaged first. Its delegate sums the study sizes and
 * then enables the view. Export then checks the target and its free space before passing the
 * retrieval to the current state object. The State setter refreshes the browse, export and stop
 * buttons under a lock. Progress updates can send keep-alive requests, and CleanUpStaged sends one
 * request to the cleanup URL.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using JALRAVIO.Common;
using JALRAVIO.IMAPIv2Wrapper;
using Utility = JALRAVIO.Common.Utility;
using JALRAVIO.Logging;

namespace JALRAVIO.MediaManager.MediaManager
{
    public class MediaExporterPresenter : IMediaExporterPresenter
    {
        /// <summary>
        /// Fallback target, used when IMAPI finds no recorder.
        /// </summary>
        private const string _defaultTargetFolder = @"C:\Temp";
        private readonly string _dicomViewerPath = "DicomViewer.zip";
        /// <summary>
        /// Byte size of the viewer archive. It is added to every size estimate and to the file
        /// list, whichever export flags are set.
        /// </summary>
        private readonly long _dicomViewerSize = 28652471;
        /// <summary>
        /// Starts idle and is swapped through the State setter, so the view's buttons follow each
        /// change.
        /// </summary>
        private ExporterState _state = new ExporterIdleState();
        private readonly object _stateLock = new object();
        private bool _isJapan;
        private string _userId = string.Empty;
        private string _cleanupURL;
        private string _pingURL;
        private IMediaExporterView _view;
        /// <summary>
        /// Holds the chosen path and reports its free space. The Target setter is the only place
        /// that changes it here.
        /// </summary>
        private TargetInfo _target = new TargetInfo();
        private List<Study> _studies;
        /// <summary>
        /// Both totals are zeroed when the recipe is read and summed per study inside the
        /// initialization delegate.
        /// </summary>
        private long _sizeOfInstances;
        private long _sizeOfEvidences;
        private bool _createDicomDir;
        private bool _exportDicomFiles;
        private bool _exportEvidences;

        public bool IsJapan()
        {
            return _isJapan;
        }

        public string CleanupURL()
        {
            return _cleanupURL;
        }

        public bool CreateDicomDir()
        {
            return _createDicomDir;
        }

        public ExporterState State
        {
            get { lock (_stateLock) { return _state; } }
            set
            {
                lock (_stateLock)
                {
                    _state = value;
                    // Browse and export are disabled while the state is busy. Stop is enabled only
                    // when the new state supports cancel.
                    _view.EnableBrowse = !_state.IsBusy;
                    _view.EnableExport = !_state.IsBusy;
                    _view.EnableStop = _state.SupportCancel;
                }
            }
        }

        public string Target
        {
            set
            {
                // For a CD drive with IMAPI working, the path is replaced by the drive name from
                // Globals before it is stored and shown.
                if (Globals.IsCDRom(value) && ImapiUtil.IsImapiAvailable)
                {
                    value = Globals.GetDriveName(value);
                }
                _target.Path = value;
                _view.Target = _target.Path;
                _view.AvailableSapceOnTarget = Globals.SizeToString(_target.FreeSpace);
            }
        }

        public bool ExportDicomFiles
        {
            get { return _exportDicomFiles; }
            set
            {
                _exportDicomFiles = value;
                // Either flag change recomputes the estimated size label at once.
                UpdateEstimatedSizeOnMediaLabel();
            }
        }

        public bool ExportEvidences
        {
            get { return _exportEvidences; }
            set
            {
                _exportEvidences = value;
                UpdateEstimatedSizeOnMediaLabel();
            }
        }

        public bool IsBusy { get { return State.IsBusy; } }

        /// <summary>
        /// The target is set first so the view shows a path and free space. The flags start false,
        /// so the label shows only the viewer size.
        /// </summary>
        public MediaExporterPresenter(IMediaExporterView view)
        {
            _view = view;
            InitializeTarget();
            ExportDicomFiles = false;
            ExportEvidences = false;
            _studies = new List<Study>();

            // Export stays disabled until initialization finds instances or evidences to write.
            _view.EnableExport = false;
            _view.EnableStop = false;
        }

        public void InitializeStaged(string recipe, string cleanupURL, bool isJapan)
        {
            // in the event of an exception in the field, logging it might give us a clue
            // as to what input caused the problem
            Globals.Log.Debug($"Recipe: {recipe}");

            // An empty recipe only sets the error status; no URLs, studies or state work are set
            // up.
            if (string.IsNullOrEmpty(recipe))
            {
                Globals.Log.Error("Recipe must be specified.");
                ReportError();
                return;
            }
            _isJapan = isJapan;

            // we have an array of recipes, we wrap it into a single list of studies
            string recipeStr = "{" + @"""Studies""" + ":" + recipe + "}";
            Globals.Log.Debug($"RecipeStr: {recipeStr}");
            Recipe studyList = Newtonsoft.Json.JsonConvert.DeserializeObject<Recipe>(recipeStr);

            if (studyList.Studies.Count < 1)
            {
                Globals.Log.Error("Unable to parse study info from recipe");
                ReportError();
                return;
            }

            // Only the first study supplies the server address, job id, user id and DICOMDIR flag
            // for the whole export.
            if (string.IsNullOrEmpty(studyList.Studies[0].VimsIP))
            {
                Globals.Log.Error("ServerIp must be specified.");
                ReportError();
                return;
            }

            // need to separate out the base urls for the cleanup and getjobsstatus requests
            string baseURL = cleanupURL.Substring(0, cleanupURL.LastIndexOf('/'));
            _cleanupURL = string.Format("{0}/{1}", baseURL, studyList.Studies[0].JobID);
            _pingURL = baseURL;
            // Replace changes every "cleanup" in the base, not only the last segment.
            _pingURL = _pingURL.Replace("cleanup", "getalljobs");

            InitilaizeCommunicationSettings(studyList.Studies[0].VimsIP);

            // the user id can be applied once for all studies (vs at archive and add attachment)
            _userId = studyList.Studies[0].UserId;
            // Once set true the flag is never reset here.
            if (studyList.Studies[0].CreateDicomDir)
                _createDicomDir = true;

            try
            {
                // Studies are appended to the existing list, so the totals restart here and are
                // summed again in the delegate.
                _sizeOfInstances = 0;
                _sizeOfEvidences = 0;

                foreach (StudyInfo stdy in studyList.Studies)
                {
                    Study study = new Study(stdy);
                    _studies.Add(study);
                }
            }
            catch (Exception e)
            {
                Globals.Log.Error("Failed to crate study.", e);
                ReportError();
                return;
            }

            try
            {
                // A failure here is only logged; initialization still goes on.
                Globals.InitializeDalrilioLogs();
            }
            catch (Exception e)
            {
                Globals.Log.Error("Failed to initialize Dalrilio Logs.", e);
            }

            // The state object runs this delegate. Each study refreshes its staged data, and its
            // sizes are added to the totals. Any study error only changes the final status text.
            _state.Initialize(this, delegate () {
                _view.Status = "Initializing...".Tr();

                bool hasError = false;

                foreach (Study study in _studies)
                {
                    study.UpdateStaged();
                    _sizeOfInstances += study.SizeOfInstances;
                    _sizeOfEvidences += study.SizeOfEvidences;
                    if (study.HasError)
                    {
                        hasError = true;
                    }
                }

                // Runs after all studies, so the flags and export button reflect the complete
                // totals.
                InitializeView();

                if (hasError)
                {
                    _view.Status = "Errors occurred during initialization.".Tr();
                }
                else
                {
                    _view.Status = string.Empty;
                }
            });
        }

        public void CleanUpStaged()
        {
            try
            {
                Globals.Log.Debug($"Cleanup called, URL: {CleanupURL()}");
                if (!String.IsNullOrEmpty(CleanupURL()))
                {
                    // HttpWebRequest throws a WebException for error status codes, so most
                    // failures end in the catch. Every failure is logged, never rethrown.
                    HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(CleanupURL());
                    httpReq.Method = "GET";
                    using (HttpWebResponse httpResponse = (HttpWebResponse)httpReq.GetResponse())
                    {
                        httpResponse.GetResponseStream();
                        if (httpResponse.StatusCode != HttpStatusCode.OK)
                        {
                            Globals.Log.Error("Clean up request failed for staging service at URL: " + CleanupURL() + " with response code: " + httpResponse.StatusCode);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Globals.Log.Error("Exception caught trying to clean up staged data for staging service at URL: " + CleanupURL() + " Exception is : " + e.ToString());
            }
        }

        public void KeepStagerAlive()
        {
            try
            {
                Globals.Log.Debug($"Keep stager alive by calling, URL: {_pingURL}");
                if (!String.IsNullOrEmpty(_pingURL))
                {
                    // Same request pattern as cleanup, aimed at the job listing URL to keep the
                    // staging service from timing out.
                    HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(_pingURL);
                    httpReq.Method = "GET";
                    using (HttpWebResponse httpResponse = (HttpWebResponse)httpReq.GetResponse())
                    {
                        httpResponse.GetResponseStream();
                        if (httpResponse.StatusCode != HttpStatusCode.OK)
                        {
                            Globals.Log.Error("Keep stager alive request failedat URL: " + _pingURL + " with response code: " + httpResponse.StatusCode);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Globals.Log.Error("Exception caught trying to keep stager alive at URL: " + _pingURL + " Exception is : " + e.ToString());
            }
        }
        public void Browse()
        {
            using FolderBrowserDialog dialog = new FolderBrowserDialog();
            // If the dialog is cancelled, the current target is kept.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Target = dialog.SelectedPath;
            }
        }

        public void Export()
        {
            // A CD target without IMAPI is refused. An access error gives an admin-rights message
            // in a terminal session, or the IMAPI description otherwise.
            if (Globals.IsCDRom(_target.Path) && !ImapiUtil.IsImapiAvailable)
            {
                string text = "CD/DVD Burning is disabled because IMAPI is not available.".Tr();
                if (ImapiUtil.ErrorException is UnauthorizedAccessException)
                {
                    text = SystemInformation.TerminalServerSession ? "CD/DVD Burning requires local Administrator rights.".Tr() : ImapiUtil.ErrorDescription.Tr();
                }
                MessageBox.Show(
                    string.Format("{0}\n{1}", "Cannot save media. The target is CD/DVD.".Tr(), text),
                    "Error".Tr());
                return;
            }
            // The estimate includes the viewer archive, so even with no flags set the target needs
            // 28652471 free bytes.
            if (GetEstimatedSizeOnMedia() > _target.FreeSpace)
            {
                MessageBox.Show("There is not enough space to save all the data in the target media.".Tr() + "\n" + "Please change target and then restart.".Tr(),
                    "Error".Tr());
                return;
            }

            // Retrieval and any later state change are left to the current state object.
            _state.Retrieve(this, _target.Path);
        }

        public void Stop()
        {
            // The current state decides whether cancel has any effect.
            _state.Cancel(this);
        }

        public void UpdateStatus(string status, double percentage)
        {
            _view.Status = status;
            // send keep alive every percentage change
            if (_view.Percentage != ((int)(percentage * 100)))
            {
                KeepStagerAlive();
            }
            _view.Percentage = percentage;
        }

        private XmlElement GetEventData(XmlDocument doc)
        {
            // Builds an ArchiveStudy element holding one Patient element, with one Study child per
            // study carrying its StudyInstanceUID.
            string eventName = "ArchiveStudy";
            XmlElement root = doc.CreateElement(eventName);
            XmlElement patient = doc.CreateElement("Patient");
            foreach (Study study in _studies)
            {
                XmlElement xmlStudy = doc.CreateElement("Study");
                xmlStudy.SetAttribute("StudyInstanceUID", study.StudyInstanceUid);
                patient.AppendChild(xmlStudy);
            }
            root.AppendChild(patient);
            return root;
        }

        private void InitializeView()
        {
            // Each flag is on only when its total is positive; setting it also refreshes the
            // label.
            bool exportDicomFiles = _sizeOfInstances > 0;
            ExportDicomFiles = exportDicomFiles;

            bool exportEvidences = _sizeOfEvidences > 0;
            ExportEvidences = exportEvidences;

            UpdateEstimatedSizeOnMediaLabel();
            _view.EnableExport = (exportDicomFiles || exportEvidences);
        }

        private void InitializeTarget()
        {
            string recoder;
            // The first IMAPI recorder is preferred; otherwise the default folder is used.
            if (ImapiUtil.IsImapiAvailable && ImapiUtil.GetFirstRecoder(out recoder))
            {
                Target = recoder;
                return;
            }
            Target = _defaultTargetFolder;
        }

        private long GetEstimatedSizeOnMedia()
        {
            // Example: instances 1,000,000 and evidences 500,000 with only DICOM files flagged
            // gives 1,000,000 + 0 + 28,652,471 = 29,652,471.
            return (ExportDicomFiles ? _sizeOfInstances : 0) + (ExportEvidences ? _sizeOfEvidences : 0) + _dicomViewerSize;
        }

        public List<RetrieveFileInfo> GetFileList(string rootDir)
        {
            List<RetrieveFileInfo> fileList = new List<RetrieveFileInfo>();
            // Each study gets the next generated "ST" batch name, so folder names follow the study
            // order.
            BatchNameGenerator studyNames = new BatchNameGenerator("ST");
            foreach (Study study in _studies)
            {
                fileList.AddRange(study.GetFileList(rootDir, studyNames.Generate()));
            }
            // The viewer entry is always added last, under the root, with its fixed size and "NA"
            // as its final argument.
            RetrieveFileInfo dicomViewerInfo =
                new RetrieveFileInfo(_dicomViewerPath, LongPath.Combine(rootDir, _dicomViewerPath), false, _dicomViewerSize, "NA");
            fileList.Add(dicomViewerInfo);
            return fileList;
        }

        private void UpdateEstimatedSizeOnMediaLabel()
        {
            long totalSize = GetEstimatedSizeOnMedia();
            _view.EstimatedSizeOnMedia = Globals.SizeToString(totalSize);
        }

        internal void ReportError()
        {
            // Uses the same text as a failed initialization in the delegate.
            _view.Status = "Errors occurred during initialization.".Tr();
        }

        private void InitilaizeCommunicationSettings(string serverIP)
        {
            // Sets the shared singleton, so every later server call uses the first study's
            // address.
            CommunicationSettings.Instance.ServerIp = serverIP;
        }
    }
}
