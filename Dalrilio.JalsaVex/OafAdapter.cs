/*
 * Acts as a COM-visible adapter that embeds a hidden form into a host window and drives a
 * Cerebellum session from the host's context XML. Initialize must run first: it creates the lock
 * and the task queue, and it starts an STA UI thread that owns the form and the Cerebellum. Run2
 * parses context keys; a launch records the target window handle and queues a show that reparents
 * the form and activates a clinical context built by CreateClinicalContext, while a close hides
 * and detaches the form. Queued commands run one at a time, and the locked handle lets a close
 * cancel a pending show. OnQuit drains the queue, disposes the Cerebellum and aborts the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Dalrilio.Conduit.Framework;
using JALRAVIO.Logging;
using VI.Common;

namespace Dalrilio.JalsaVex
{
    /// <summary>
    /// COM visibility and the fixed GUID let the host create this class as a COM object, so
    /// changing the GUID changes its registration identity.
    /// </summary>
    [ComVisible(true)]
    [Guid("C1A43980-E136-4A28-B5CA-E84AE801CCAA")]
    public class OafAdapter : GARVIVEX.IOAFAdapter2, GARVIVEX.IOAFAdapter
    {
        /// <summary>
        /// Matched in Run2's switch as exact strings, braces and letter case included; an id that
        /// matches none of the cases there does nothing.
        /// </summary>
        private const string OAF_FUNCTION_ID_PRE_LAUNCH_INSTANCES = "{A5F5577C-012C-40AC-B6C2-900108E77F62}";
        private const string OAF_FUNCTION_ID_LAUNCH_INSTANCE = "{3EB22A6C-D0ED-4957-9EF3-406E99326EE1}";
        private const string OAF_FUNCTION_ID_CLOSE_INSTANCE = "{57C563AA-85E5-4DD2-A114-0BDA888DA9F8}";
        private const string OAF_FUNCTION_ID_NOTIFY_STAGE_CHANGE = "{5EC6F89C-2C5F-4B0D-868D-33049EE1DB5C}";
        private const string OAF_FUNCTION_ID_SET_USER_PREFERENCE = "{F88A813C-6AFD-42B7-B6B0-6C0C6F100100}";
        
        /// <summary>
        /// GetUniqueId returns this to the host.
        /// </summary>
        private const string uniqueIntegrationId = "{FD7FE733-B64D-4371-8872-211D0F3DAFDD}";
        /// <summary>
        /// OnQuit only tears down when the host passes exactly this context id; any other id is
        /// logged and ignored.
        /// </summary>
        private const string mrsContextId = "{D65A3042-233F-4BD9-AADC-9CFED7FCDACB}";
        
        private JALRAVIO.Logging.ILog _log;
        private Cerebellum _cerebellum;
        private Form _topForm;
        /// <summary>
        /// Tail of the command chain: each queued task waits on the previous tail, so commands run
        /// one at a time in the order they were queued.
        /// </summary>
        private Task _lastRunTaskInQueue;
        private object _currentParentWindowLock;
        /// <summary>
        /// Hex window handle string from the latest launch, guarded by _currentParentWindowLock; a
        /// close sets it empty, which makes any pending show for the old handle skip.
        /// </summary>
        private string _currentParentWindow;
        /// <summary>
        /// Set by the UI thread just before its message loop starts; Initialize spins on it, and
        /// OnQuit clears it so teardown runs once.
        /// </summary>
        private bool _initialized;
        private Thread _uiThread;
        /// <summary>
        /// Set by the ServerReadyAndConfigReceived handler; ShowDalrilioAction connects only while
        /// this is false.
        /// </summary>
        private bool _appShellConnected;
        /// <summary>
        /// Reset before each connect attempt and set by the handler when the attempt ends, which
        /// stops ShowDalrilioAction's wait loop.
        /// </summary>
        private bool _connectionAttemptComplete;

        /// <summary>
        /// Win32 calls that embed the form in the host window: read the target's client area,
        /// reparent, size, and show or hide.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out Rectangle lpRect);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);

        /// <summary>
        /// Field order matches Win32 RECT for GetClientRect; because it is nested, inside this
        /// class the name shadows System.Drawing.Rectangle.
        /// </summary>
        public struct Rectangle
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Values are Win32 show commands passed unchanged to ShowWindow; Maximize shares
        /// ShowMaximized's value.
        /// </summary>
        private enum WindowShowStyle : uint
        {
            Hide = 0,
            ShowNormal = 1,
            ShowMinimized = 2,
            ShowMaximized = 3,
            Maximize = 3,
            ShowNormalNoActivate = 4,
            Show = 5,
            Minimize = 6,
            ShowMinNoActivate = 7,
            ShowNoActivate = 8,
            Restore = 9,
            ShowDefault = 10,
            ForceMinimized = 11
        }

        /// <summary>
        /// Parsed from the dpintegration.scopeofquery.hrs key in QueryFunctionality2; only
        /// CURRENT_CONTEXT yields application entries.
        /// </summary>
        private enum DPIntegrationClinicalAppQueryScope
        {
            DPINTEGRATION_CA_QUERY_NONE = 0,
            DPINTEGRATION_CA_QUERY_CURRENT_CONTEXT = 1,
            DPINTEGRATION_CA_QUERY_ALL = 2
        }

        private enum DPIntegrationShortcutType
        {
            DPINTEGRATION_SHORTCUT_TYPE_MOUSE_MOVE,
            DPINTEGRATION_SHORTCUT_TYPE_MOUSE_WHEEL,
            DPINTEGRATION_SHORTCUT_TYPE_KEY_BUTTON_UP,
            DPINTEGRATION_SHORTCUT_TYPE_KEY_BUTTON_DOWN,
            DPINTEGRATION_SHORTCUT_TYPE_BUTTON_DOUBLE_CLICK
        }

        /// <summary>
        /// COM creates the object through this parameterless constructor; only logging is usable
        /// until Initialize runs.
        /// </summary>
        public OafAdapter()
        {
            _log = new Log(typeof(OafAdapter));

            _appShellConnected = false;
            _connectionAttemptComplete = false;
        }

        /// <summary>
        /// Blocks until the UI thread raises _initialized or the configured timeout passes (20000
        /// ms when unset).
        /// </summary>
        public void Initialize(string launchArguments)
        {
            var initTimeoutLimitMS = Config.InitTimeoutLimitMS;

            _log.InfoFormat("launchArguments = '{0}'", launchArguments);
            _currentParentWindowLock = new object();
            // All form work happens on this dedicated thread; other members reach the form only
            // through Invoke or BeginInvoke on _topForm.
            _uiThread = new Thread(() =>
            {
            try
            {
                // A borderless 1x1 form placed far off-screen shows nothing until
                // ShowDalrilioAction reparents and resizes it into the host window.
                _topForm = new Form {BackColor = Color.FromArgb(34, 34, 34),
                    FormBorderStyle = FormBorderStyle.None,
                    MinimumSize = new System.Drawing.Size(0, 0), 
                    StartPosition = FormStartPosition.Manual, 
                    Location = new Point(int.MinValue, int.MinValue),
                    Size = new Size(1, 1), 
                    ShowInTaskbar = false};
                _cerebellum = new Cerebellum(Config.DalrilioManagementHost, true, Interop.AppShellIntegration.GlobalHeaderBarItem.Radiology, Config.InitTimeoutLimitMS, true);
                _cerebellum.SetDockingWindows(new Control[] {_topForm});
                // Raised when a connection attempt ends either way; _appShellConnected is written
                // before _connectionAttemptComplete so the wait loop sees the result as soon as it
                // exits.
                _cerebellum.ServerReadyAndConfigReceived += (sender, e) =>
                {
                    if (e._connectedToVSP)
                    {
                        _appShellConnected = true;
                        _log.Info("Established Dalrilio session");
                    }
                    else
                    {
                        _log.Error("Failed to establish Dalrilio session");
                    }

                    _connectionAttemptComplete = true;
                };
                _topForm.Load += (sender, e) => { _log.Info("_topForm.Load Event"); };
                _topForm.SizeChanged += (sender, e) => { _log.Info("_topForm.SizeChanged Event"); };
                _topForm.ParentChanged += (sender, e) => { _log.Info("_topForm.ParentChanged Event"); };
                _topForm.FormClosing += (sender, e) => { _log.Info("_topForm.FormClosing Event"); };
                _topForm.FormClosed += (sender, e) => { _log.Info("_topForm.FormClosed Event"); };
                _topForm.HandleDestroyed += (sender, e) => {_log.Info("_topForm.HandleDestroyed Event");};
                // Raised before Application.Run so Initialize's spin wait can end; the context
                // constructor then shows and hides the form to create its handle.
                _initialized = true;
                // Blocks this thread in the message loop; delegates sent through Invoke and
                // BeginInvoke run here.
                Application.Run(new ConduitApplicationContext(_topForm, _log));
            }
            catch (ThreadAbortException)
            {
                _log.Info("UI thread abort caught");
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                _log.Error("Unknown exception in UI thread", ex);
            }
            _log.Info("UI Thread ending");
        });
            _uiThread.Name = "UI";
            // WinForms needs a single-threaded apartment, which must be set before Start.
            _uiThread.SetApartmentState(ApartmentState.STA);
            _uiThread.Start();
            // Returns after the timeout even if the UI thread never raises the flag.
            SpinWait.SpinUntil(() => _initialized, initTimeoutLimitMS);

            // Seeds the chain with an empty task so the first QueueCommand has something to wait
            // on.
            _lastRunTaskInQueue = new Task(() => { });
            _lastRunTaskInQueue.Start();
        }

        public string GetUniqueId()
        {
            _log.Info("");
            return uniqueIntegrationId;
        }

        public short GetNumRunningInstances()
        {
            _log.Info("");
            // Always reports one instance, whatever the state.
            return 1;
        }

        public void Activate()
        {
            _log.Info("");
        }

        /// <summary>
        /// Teardown order matters: queued commands are drained first so none of them uses the
        /// Cerebellum or the form after disposal or abort.
        /// </summary>
        public void OnQuit(string contextId)
        {
            _log.InfoFormat("OnQuit contextId = {0}", contextId);
            if (contextId == mrsContextId)
            {
                if (_initialized)
                {
                    _initialized = false;
                    _log.Info("Waiting for any queued tasks to finish");
                    // Waiting on the tail covers the whole chain, because each task waits on its
                    // predecessor.
                    _lastRunTaskInQueue.Wait();
                    _log.Info("Queue empty");

                    _log.Info("Disposing of PACS manager.");
                    if (_cerebellum != null)
                    {
                        _cerebellum.Dispose();
                        _appShellConnected = false;
                        _log.Info("_pacsManager Disposed.");
                    }

                    _log.Info("_uiThread requested to Abort()");
                    // Raises ThreadAbortException on the UI thread; it is caught either in the
                    // thread body or in an invoke wrapper, and the wrapper also calls
                    // Application.ExitThread.
                    _uiThread.Abort();
                }
            }
            else
            {
                _log.Info("Ignoring quit command");
            }
        }

        /// <summary>
        /// Builds the menu XML for a context; Invoke blocks until the lambda finishes on the UI
        /// thread, so the builder is complete before it is read.
        /// </summary>
        public string QueryFunctionality2(string contextXml, string contextId)
        {
            _log.InfoFormat("contextXml = '{0}', contextId = '{1}'", contextXml, contextId);
            var sb = new StringBuilder();
            var doc = new XmlDocument();
            doc.LoadXml(contextXml);
            var contextKeys = ParseContextKeys(doc);
            // ParseValue gives a nullable here; when it has no value the lambda appends nothing
            // and the method returns an empty string.
            var queryRequestType = Parser.ParseValue<DPIntegrationClinicalAppQueryScope>(contextKeys["dpintegration.scopeofquery.hrs"]);
            _log.InfoFormat("queryRequestType = {0}", queryRequestType);
            InvokeOnUiThread(() =>
            {
                _log.Debug("QueryFunctionality2 - Moving to UI thread ");
                if (queryRequestType.HasValue)
                {
                switch (queryRequestType.Value)
                {
                    case DPIntegrationClinicalAppQueryScope.DPINTEGRATION_CA_QUERY_NONE:
                        sb.Append("<MenuItem/>");
                        break;
                    case DPIntegrationClinicalAppQueryScope.DPINTEGRATION_CA_QUERY_CURRENT_CONTEXT:
                        // For example, one application with one study holding two series gives an
                        // outer MenuItem with two child MenuItems, one per series; a study without
                        // series adds nothing.
                        sb.Append("<MenuItem>");
                        try
                        {
                            _log.Debug("Requesting applications for current context");
                            foreach (var app in _cerebellum.GetApplicationsInCurrentClinicalContext())
                            {
                                foreach (var study in app.studies)
                                {
                                    foreach (var series in study.seriesInstanceUids)
                                    {
                                        // SecurityElement.Escape replaces XML special characters,
                                        // so quotes or ampersands in names cannot break the
                                        // attribute values.
                                        sb.AppendFormat("<MenuItem Name=\"{0}\" ApplicationID=\"{1}\" StudyUID=\"{2}\" SeriesUID=\"{3}\"/>", SecurityElement.Escape(app.applicationLocalizedDisplayText), SecurityElement.Escape(app.applicationName), SecurityElement.Escape(study.studyInstanceUid), SecurityElement.Escape(series));
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            _log.Error(e);
                        }
                        sb.Append("</MenuItem>");
                        break;
                    case DPIntegrationClinicalAppQueryScope.DPINTEGRATION_CA_QUERY_ALL:
                        sb.Append("<MenuItem/>");
                        break;
                    default:
                        sb.Append("<MenuItem/>");
                        break;
                }
                }
            });
            var xml = sb.ToString();
            _log.InfoFormat("QueryFunctionality2 = '{0}", xml);
            return xml;
        }

        /// <summary>
        /// Returns false in every case. Launch and close both update _currentParentWindow under the
        /// lock, and ShowDalrilioAction checks it under the same lock, so a close that arrives
        /// before a pending show runs makes that show skip.
        /// </summary>
        public bool Run2(string functionId, string contextXml, string contextId, string suggestedDisplayRectXml)
        {
            _log.InfoFormat("functionId = '{0}', contextXml = '{1}', contextId = '{2}', suggestedDisplayRectXml = '{3}'", functionId, contextXml, contextId, suggestedDisplayRectXml);
            var doc = new XmlDocument();
            doc.LoadXml(contextXml);
            var contextKeys = ParseContextKeys(doc);
            switch (functionId)
            {
                case OAF_FUNCTION_ID_LAUNCH_INSTANCE:
                    _log.Info("Launch Function");
                    lock (_currentParentWindowLock)
                    {
                        // Set right away rather than inside the queue, so a later close, or a
                        // launch for another window, can cancel this launch's pending show.
                        _currentParentWindow = contextKeys["dpintegration.winhandle.hrs"];
                    }
                    _log.Info("Queue Show");
                    // Exceptions are caught inside the lambda, which keeps the queued task itself
                    // from faulting.
                    QueueCommand(() =>
                    {
                        try
                        {
                            ShowDalrilioAction(contextKeys, contextId);
                        }
                        catch (Exception e)
                        {
                            _log.Error("Unexpected error", e);
                        }
                    });
                    break;
                case OAF_FUNCTION_ID_CLOSE_INSTANCE:
                    _log.Info("Close Function");
                    lock (_currentParentWindowLock)
                    {
                        // An empty string never equals a handle read from context, so any pending
                        // show skips.
                        _currentParentWindow = string.Empty;
                        InvokeOnUiThread(() =>
                        {
                            _log.Info("Hiding Dalrilio");
                            // Hides first, then detaches the form to top level so it no longer
                            // follows the host window.
                            ShowWindow(_topForm.Handle, WindowShowStyle.Hide);
                            SetParent(_topForm.Handle, IntPtr.Zero);
                        });
                    }
                    break;
            }
            return false;
        }

        public string RequiredProperties2
        {
            get
            {
                _log.Info("");
                return "<Context/>";
            }
        }

        /// <summary>
        /// Runs on a queue task thread. It checks the handle under the lock before the slow work
        /// and again just before invoking, so a close that arrives in between wins.
        /// </summary>
        private void ShowDalrilioAction(NameValueCollection contextKeys, string contextId)
        {
            var parentWindowHandle = contextKeys["dpintegration.winhandle.hrs"];
            _log.InfoFormat("Starting show Dalrilio");
            lock (_currentParentWindowLock)
            {
                if (parentWindowHandle != _currentParentWindow)
                {
                    _log.Info("Instance not visible skipping.");
                    return;
                }
            }
            // The key is parsed as hexadecimal: "1A2B" becomes handle 6699, and "FFFFFFFF" becomes
            // -1. More than eight digits or non-hex text throws, and the queued lambda in Run2
            // logs it.
            var contextViewportWindow = new IntPtr(Convert.ToInt32(contextKeys["dpintegration.winhandle.hrs"], 16));
            var clinicalContext = CreateClinicalContext(contextKeys);
            _log.DebugFormat("Context: {0}", clinicalContext);
            Rectangle newSizePos;
            // In a client rectangle left and top are zero, so right and bottom give the width and
            // height.
            GetClientRect(contextViewportWindow, out newSizePos);
            var t = newSizePos.top;
            var l = newSizePos.left;
            var r = newSizePos.right;
            var b = newSizePos.bottom;
            lock (_currentParentWindowLock)
            {
                if (parentWindowHandle == _currentParentWindow)
                {
                    _log.Info("Showing Dalrilio for parent window");
                    InvokeOnUiThread(() =>
                    {
                        _log.DebugFormat("Attempting to reposition TopForm to GARVIVEX viewport: top={0}, left={1}, bottom={2}, right={3}", t, l, b, r);
                        
                        SetParent(_topForm.Handle, contextViewportWindow);
                        // The size is r-l by b-t; a client rect of 0,0,800,600 gives an 800x600
                        // window at the parent's client origin.
                        MoveWindow(_topForm.Handle, t, l, r-l, b-t, true);
                        ShowWindow(_topForm.Handle, WindowShowStyle.Show);
                        // Lets the form process pending messages before the connect, which may
                        // take a while.
                        Application.DoEvents();
                        // Connects on the first show, or again after a failed attempt. This runs
                        // on the UI thread inside Invoke, so the loop pumps messages itself until
                        // the handler marks the attempt complete.
                        if(!_appShellConnected)
                        {
                            _connectionAttemptComplete = false;
                            _cerebellum.ConnectToServerViaAppShell();
                            while(!_connectionAttemptComplete)
                            {
                                Application.DoEvents();
                            }
                        }
                        if (_appShellConnected)
                        {
                            _log.Info("Invoking ActivateClinicalContext");
                            _cerebellum.ActivateClinicalContext(Config.IntegrationProfile, clinicalContext);
                        }
						else
                        {
                            _log.Warn("Did not Invoke ActivateClinicalContext since not connected");
                            // The wrapper in InvokeOnUiThread catches and logs this exception, so
                            // it reaches neither the queue nor Run2's caller.
                            throw new TimeoutException();
                        }
                    });
                }
                else
                {
                    _log.Info("MRS instance has been closed, not showing Dalrilio");
                }
            }
        }

        /// <summary>
        /// Each new task blocks on its predecessor before running its action, so actions run
        /// strictly in queue order on pool threads. Exceptions are caught inside the task so it
        /// never faults.
        /// </summary>
        private void QueueCommand(Action a)
        {
            var oldLastRunTask = _lastRunTaskInQueue;
            _lastRunTaskInQueue = new Task(() =>
            {
                try
                {
                    _log.InfoFormat("Waiting for previous Run Task to complete {0}", oldLastRunTask.Id);
                    oldLastRunTask.Wait();
                    _log.InfoFormat("Run Task - begin {0}", Task.CurrentId);
                    a();
                    _log.InfoFormat("Run Task - end {0}", Task.CurrentId);
                }
                catch (ThreadAbortException)
                {
                    _log.InfoFormat("UI thread abort caught while processing queue item {0}", a.Method.Name);
                    Thread.ResetAbort();
                    Application.ExitThread();
                }
                catch (Exception ex)
                {
                    _log.Error(string.Format("Unexpected error caught while processing queue item {0}", a.Method.Name), ex);
                }
            });
            _lastRunTaskInQueue.Start();
        }

        /// <summary>
        /// Runs the action synchronously on the UI thread and blocks the caller until it finishes;
        /// exceptions are logged there instead of reaching the caller.
        /// </summary>
        private void InvokeOnUiThread(Action a)
        {
            _topForm.Invoke(new MethodInvoker(() =>
            {
                try
                {
                    a();
                }
                catch (ThreadAbortException)
                {
                    _log.InfoFormat("UI thread abort caught while invoking {0}", a.Method.Name);
                    Thread.ResetAbort();
                    Application.ExitThread();
                }
                catch (Exception ex)
                {
                    _log.Error(string.Format("Unexpected error caught while invoking {0}", a.Method.Name), ex);
                }
            }));
        }

        /// <summary>
        /// Same wrapping as InvokeOnUiThread, but it queues the action and returns at once with the
        /// IAsyncResult.
        /// </summary>
        private IAsyncResult BeginInvokeOnUiThread(Action a)
        {
            return _topForm.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    a();
                }
                catch (ThreadAbortException)
                {
                    _log.InfoFormat("UI thread abort caught while (async) invoking {0}", a.Method.Name);
                    Thread.ResetAbort();
                    Application.ExitThread();
                }
                catch (Exception ex)
                {
                    _log.Error(string.Format("Unexpected error caught while (async) invoking {0}", a.Method.Name), ex);
                }
            }));
        }

        /// <summary>
        /// Builds one ClinicalApplication per index 0, 1, 2 and so on, stopping at the first index
        /// with no applicationid key. For example, studyuid.0=S1 with seriesuid.0=A and
        /// studyuid.1=S1 with seriesuid.1=B give study S1 with series A and B.
        /// </summary>
        private ClinicalContext CreateClinicalContext(NameValueCollection contextKeys)
        {
            var hrsSuffixByStudyUid = GetHrsSuffixForStudiesInContext(contextKeys);
            var hasOneOrMoreSeriesInContext = false;
            
            var c = new ClinicalContext();
            for (var i = 0; true; i++)
            {
                var indexPrefix = string.Format("dpintegration.application.{0}", i);
                // StartsWith also matches keys for later indexes, such as 10 for index 1, but the
                // exact-key lookups below ignore those extra keys.
                var appSpecificKeys = GetKeysStartingWith(contextKeys, indexPrefix);
                var appId = appSpecificKeys[indexPrefix + ".applicationid.hrs"];
                // Only a missing key ends the scan; a present but empty id still adds an
                // application.
                if (appId == null)
                    break;
                var studiesDictionary = new Dictionary<string, HashSet<string>>();
                for (var j = 0; true; j++)
                {
                    var studyUidValue = appSpecificKeys[indexPrefix + string.Format(".studyuid.{0}.hrs", j)];
                    var seriesUidValue = appSpecificKeys[indexPrefix + string.Format(".seriesuid.{0}.hrs", j)];
                    // Checked before the break, so a series key at the first missing study index
                    // still counts. The flag lives outside the application loop, so once it is set
                    // it stays set for later applications.
                    if (!string.IsNullOrEmpty(seriesUidValue)) hasOneOrMoreSeriesInContext = true;

                    if (string.IsNullOrEmpty(studyUidValue))
                        break;
                    if (!studiesDictionary.ContainsKey(studyUidValue))
                        studiesDictionary[studyUidValue] = new HashSet<string>();
                    if (!string.IsNullOrEmpty(seriesUidValue))
                        studiesDictionary[studyUidValue].Add(seriesUidValue);
                }

                // When no series was seen, each study named by a study.uid.hrs key is added with
                // an empty series set, so the context still lists those studies.
                if (!hasOneOrMoreSeriesInContext)
                {
                    foreach (var uid in hrsSuffixByStudyUid.Keys)
                    {
                        if (!studiesDictionary.ContainsKey(uid))
                            studiesDictionary[uid] = new HashSet<string>();
                    }
                }

                var useImages = false;
                var selectedImagesInContext = GetSelectedImagesInContext(contextKeys);
                // Image-level context needs exactly one study key, exactly one selected image and
                // some study with exactly one series. For example, study S with series A and
                // selection "I1" gives series A carrying SOP instance I1.
                if (hrsSuffixByStudyUid.Keys.Count == 1 && selectedImagesInContext.Count == 1)
                {
                    foreach (var studyUid in studiesDictionary.Keys)
                    {
                        if (studiesDictionary[studyUid].Count == 1)
                        {
                            useImages = true;
                        }
                    }
                }

                var cd = new ExplicitClinicalData();
                foreach (var kvp in studiesDictionary)
                {
                    var cs = new ExplicitClinicalStudy();
                    cs.StudyInstanceUid = kvp.Key;
                    var cSeries = new List<ExplicitClinicalSeries>();
                    foreach (var seriesUid in kvp.Value)
                    {
                        var clinicalSeries = new ExplicitClinicalSeries {SeriesInstanceUid = seriesUid};
                        if (useImages)
                        {
                            clinicalSeries.SopInstances.Add(new ExplicitClinicalSopInstance {SopInstanceUid = selectedImagesInContext[0]});
                        }
                        cSeries.Add(clinicalSeries);
                    }
                    cs.Series.AddRange(cSeries);
                    cd.Studies.Add(cs);
                }

                var ca = new ClinicalApplication();
                ca.ClinicalData = cd;
                // An empty id falls back to the configured ClinicalApplicationId; if that is null
                // too, ApplicationId stays at its default.
                if (!string.IsNullOrEmpty(appId))
                {
                    ca.ApplicationId = appId;
                }
                else if (Config.ClinicalApplicationId != null)
                {
                    ca.ApplicationId = Config.ClinicalApplicationId;
                }
                c.Applications.Add(ca);
            }
            return c;
        }

        /// <summary>
        /// Expects 14 digits in the form yyyyMMddHHmmss under the invariant culture; no zone is
        /// read, so the DateTime kind is Unspecified. Any failure logs and returns null.
        /// </summary>
        private DateTime? ParseContextStudyExamDate(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                _log.Warn("StudyDate timezone needed for acurate comparison");
                try
                {
                    return DateTime.ParseExact(s, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    _log.Error("Unable to parse StudyDate");
                }
            }
            else
            {
                _log.Warn("StudyDate text is blank");
            }
            return null;
        }

        /// <summary>
        /// Expects eight digits in the form yyyyMMdd; blank or unparsable text logs and returns
        /// null.
        /// </summary>
        private DateTime? ParseContextPatientDob(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    return DateTime.ParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    _log.Error("Unable to parse patient DOB");
                }
            }
            else
            {
                _log.Warn("Patient DOB is blank");
            }
            return null;
        }

        /// <summary>
        /// Flattens every Key element into Name to InnerText pairs. The indexer replaces values, so
        /// a repeated name keeps its last value, and lookups ignore letter case by default.
        /// </summary>
        private NameValueCollection ParseContextKeys(XmlDocument contextDoc)
        {
            var contextKeys = new NameValueCollection();
            // A relative .// path from the document node matches Key elements at any depth.
            var nodes = contextDoc.SelectNodes(".//Key");
            // ReSharper disable once PossibleNullReferenceException
            foreach (XmlElement node in nodes) 
            {
                // GetAttribute returns an empty string when Name is absent, so such elements share
                // the empty key.
                var key = node.GetAttribute("Name");
                var value = node.InnerText;
                contextKeys[key] = value;
            }
            return contextKeys;
        }

        /// <summary>
        /// StartsWith here is case-sensitive even though lookups in the collection ignore case.
        /// </summary>
        private NameValueCollection GetKeysStartingWith(NameValueCollection contextKeys, string prefix)
        {
            var nv = new NameValueCollection();
            foreach (var key in contextKeys.AllKeys)
            {
                if (key.StartsWith(prefix))
                    nv[key] = contextKeys[key];
            }
            return nv;
        }

        /// <summary>
        /// Returns the values in the collection's key order, with one entry per distinct key.
        /// </summary>
        private string[] GetValuesForKeysStartingWith(NameValueCollection contextKeys, string prefix)
        {
            var values = new List<string>();
            foreach (var key in contextKeys.AllKeys)
            {
                if (key.StartsWith(prefix))
                    values.Add(contextKeys[key]);
            }
            return values.ToArray();
        }

        /// <summary>
        /// Returns Dictionary of [studyuid]=(hrs) suffix of keys in context
        /// </summary>
        private Dictionary<string, string> GetHrsSuffixForStudiesInContext(NameValueCollection contextKeys)
        {
            var d = new Dictionary<string, string>();
            // A key such as "study.uid.hrs.1" with value S gives d[S] = ".1"; a study UID found
            // under two suffixes keeps the last one seen.
            var studyKeys = GetKeysStartingWith(contextKeys, "study.uid.hrs");
            foreach (var key in studyKeys.AllKeys)
            {
                var studyUid = studyKeys[key];
                var hrsSuffix = key.Remove(0, "study.uid.hrs".Length);
                d[studyUid] = hrsSuffix;
            }
            return d;
        }

        /// <summary>
        /// Only the last matching key's value is used, split on '+' with empty parts dropped:
        /// "A++B" gives [A, B]; no matching keys or a null value gives an empty list.
        /// </summary>
        private List<string> GetSelectedImagesInContext(NameValueCollection contextKeys)
        {
            var selectedImages = GetKeysStartingWith(contextKeys, "study.selectedimages.uid.hrs");
            var result = "";
            foreach (var key in selectedImages.AllKeys)
            {
                result = selectedImages[key];
            }

            return (result ?? "").Split(new[] {'+'}, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Values become keys, so duplicate values collapse and the last pair wins.
        /// </summary>
        private Dictionary<string, string> ReverseDictionary(Dictionary<string, string> original)
        {
            var reversed = new Dictionary<string, string>();
            foreach (var pair in original)
            {
                reversed[pair.Value] = pair.Key;
            }
            return reversed;
        }
        /// <summary>
        /// These members throw NotSupportedException; only the string-based members with a 2 suffix
        /// are implemented.
        /// </summary>
        public GARVIVEX.OAFCtx GetRequiredProperties()
        {
            throw new NotSupportedException();
        }

        public GARVIVEX.IRunnableNode QueryFunctionality(GARVIVEX.OAFCtx ipActivationCtx, string iLauncherId)
        {
            throw new NotSupportedException();
        }

        public bool Run(string iFunctionId, GARVIVEX.OAFCtx ipActivationCtx, string iLauncherId, GARVIVEX.OAFRect ipSuggestedDisplayRect)
        {
            throw new NotSupportedException();
        }
    }
}
