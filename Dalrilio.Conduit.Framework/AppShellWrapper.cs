/*
 * Wraps a COM app shell object and turns its token-based asynchronous calls and event-sink
 * callbacks into callbacks and blocking waits for the rest of the program. The constructor
 * activates the shell by CLSID, or by a type named in the AppShellType app setting, and attaches
 * the AppShellEvents and WindowManagerEvents sinks. Results of Cerebellum server calls are matched
 * by async token through two concurrent dictionaries: SetCerebellumOnServerResult stores the
 * result and signals an event, and WaitForCerebellumOnServerResult waits on that event and takes
 * the result. A patient context's PatientContextEvents handler is filed first under the operation
 * token and, once creation succeeds, under the patientContextId. GetPatientContext later pairs
 * that handler with the live context so launch and close methods can set one-shot callbacks before
 * making their async calls.
 */
using Interop.AppShellIntegration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using JALRAVIO.Logging;

namespace Dalrilio.Conduit.Framework
{
    /// <summary>
    /// Owns the single IAppShell reference and all token and patient-context bookkeeping; Dispose
    /// releases the COM object, after which most members either throw NullReferenceException or do
    /// nothing.
    /// </summary>
    public class AppShellWrapper : IDisposable
    {
        /// <summary>
        /// Static, so the nested AppShellEvents sink logs through this same logger.
        /// </summary>
        private static readonly ILog _log = new Log(typeof(AppShellWrapper));

        /// <summary>
        /// Makes Dispose(bool) run its cleanup once; repeated Dispose calls return immediately.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Set in the constructor only when activation yields an IAppShell, and set to null in
        /// Dispose.
        /// </summary>
        private IAppShell _appShell;
        /// <summary>
        /// Created before activation so it can be attached to the shell right after CreateInstance;
        /// it holds the one-shot LogonComplete callback.
        /// </summary>
        private readonly AppShellEvents _appShellEvents;
        /// <summary>
        /// Its public completion fields are passed by ref to waitOn, so they must stay fields of
        /// this one instance for the blocking window steps to see their completions.
        /// </summary>
        private readonly WindowManagerEvents _windowManagerEvents;

        /// <summary>
        /// Keyed by the operation token from CreatePatientContextAsync until the Created callback
        /// runs, and by patientContextId afterwards; AppShellEvents looks handlers up by
        /// response.AsyncToken, so the two keys must match. Not readonly because Dispose sets it to
        /// null.
        /// </summary>
        private ConcurrentDictionary<string, PatientContextEvents> _patientContextEventHandlers = new ConcurrentDictionary<string, PatientContextEvents>();

        /// <summary>
        /// One unsignaled event per outstanding Cerebellum token; whichever side sees the token
        /// first creates it through GetOrAdd, so the request and its result may arrive in either
        /// order.
        /// </summary>
        private readonly ConcurrentDictionary<string, ManualResetEvent> _pendingCerebellumOnServerCalls = new ConcurrentDictionary<string, ManualResetEvent>();
        /// <summary>
        /// Results waiting to be picked up by WaitForCerebellumOnServerResult; a failed callback is
        /// stored as "FAIL".
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _cerebellumOnServerResults = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Kept only so ApplyVisibiltyMask can apply it later; it is not pushed to the shell during
        /// construction.
        /// </summary>
        private readonly bool _dalrilioTabBarVisible;
        private readonly GlobalHeaderBarItem _dalrilioGlobalHeaderBarItemsMask;


        // CLSID of WeakAppShell
        private static readonly string IAppShellCLSID = "BE0A2558-03C3-4539-A883-4DF5E36C447E";



        /// <summary>
        /// Raised when the shell calls AppShellEvents.OnSessionClosed, on whatever thread that
        /// callback runs.
        /// </summary>
        public event EventHandler SessionClosed;

        // Timeout for async responses
        private const int AsyncResponseTimeoutMS = 30 * 1000;


        /// <summary>
        /// Throws if the CLSID type or the configured type cannot be resolved, or if the created
        /// object does not implement IAppShell.
        /// </summary>
        public AppShellWrapper(bool dalrilioTabBarVisible, GlobalHeaderBarItem dalrilioGlobalHeaderBarItems)
        {
            // A new instance always starts with _appShell null, so activation runs on every
            // construction.
            if (_appShell == null)
            {
                // The sinks need a reference to this wrapper to route completions back into its
                // dictionaries and to raise SessionClosed.
                _appShellEvents = new AppShellEvents(this);
                _windowManagerEvents = new WindowManagerEvents(this, _log);

                _log.Debug($"Resolving type information for LocalAppShell");

                // See http://stackoverflow.com/questions/17319100/dynamic-com-object-activation-with-windows-8-and-net-4-5
                Type comType = Type.GetTypeFromCLSID(new Guid(IAppShellCLSID), throwOnError: true);
                // Reads the executable's own config file; if AppShellType is present, its value is
                // resolved as a type name and replaces the CLSID-derived type, and an unresolvable
                // name throws at once.
                string appShellType = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["AppShellType"]?.Value;
                if (appShellType != null) comType = Type.GetType(appShellType, throwOnError: true);

                _log.Debug($"Creating IAppShell instance");
                // Creates either the COM class behind the CLSID or the configured type; Dispose
                // checks Marshal.IsComObject because the result is not always a COM object.
                var comObject = Activator.CreateInstance(comType);

                // An object of any other type causes NullReferenceException, and the two sinks are
                // then never attached.
                if (comObject is IAppShell)
                {
                    _appShell = (comObject as IAppShell);
                    // Both sinks must be attached before any async call, because the shell reports
                    // every completion through them.
                    _appShell.Events = _appShellEvents;
                    _appShell.WindowManager.Events = _windowManagerEvents;

                    // Assigned only on the success path; on failure the constructor throws anyway.
                    _dalrilioTabBarVisible = dalrilioTabBarVisible;
                    _dalrilioGlobalHeaderBarItemsMask = dalrilioGlobalHeaderBarItems;

                    _log.Debug($"_appShell created");
                }
                else
                {
                    throw new NullReferenceException("Failed to create AppShell object.");
                }
            }
        }

        /// <summary>
        /// Pushes the tab bar flag and header bar mask stored by the constructor. Failures are
        /// logged and swallowed, so callers get no signal; after Dispose it does nothing.
        /// </summary>
        public void ApplyVisibiltyMask()
        {
            try
            {
                if (_appShell != null)
                {
                    _log.Info($"Setting TabBar Visibility");
                    // If this setter throws, the header bar mask below is not applied either.
                    _appShell.WindowManager.TabBarVisible = _dalrilioTabBarVisible;

                    _log.Info($"Setting GHB Visibility");
                    _appShell.WindowManager.GlobalHeaderBar.VisibilityMask = _dalrilioGlobalHeaderBarItemsMask;
                }
            }
            catch (Exception e)
            {
                _log.Error("Failed to set AppShell TabBar and HeaderBar visibility", e);
            }
        }

        #region WindowMethods

        /// <summary>
        /// The getter throws after Dispose while the setter silently ignores the value, so reads
        /// and writes behave differently once the shell is released.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (_appShell != null)
                {
                    return _appShell.WindowManager.Visible;
                }
                else
                {
                    throw new NullReferenceException("Unexpected null _appShellWindowManager");
                }
            }
            set
            {
                if (_appShell != null)
                {
                    _appShell.WindowManager.Visible = value;
                }
            }
        }

        #endregion


        #region CBIIntegration

        /// <summary>
        /// Calls InvokeCerebellumOnServerFn, adds an entry to the pending dictionary, but does not wait for a reply.
        /// </summary>
        public string InvokeCerebellumOnServerAsync(string command, string param1, string param2)
        {
            // Returns the token without blocking; the caller passes it to
            // WaitForCerebellumOnServerResult. After Dispose, _appShell is null here.
            _log.Debug($"Starting command '{command}'.");

            //Get the async token
            string asyncToken = _appShell.InvokeCerebellumOnServerFn(command, param1, param2);

            // Create an entry in the dictionary of async calls
            _pendingCerebellumOnServerCalls.GetOrAdd(asyncToken, token => new ManualResetEvent(initialState: false));

            _log.Debug($"Waiting for command '{command}' with async token: {asyncToken}");

            // Example: a call returning token "t1" leaves one unsignaled event under "t1" and no
            // result until the shell reports back.
            return asyncToken;
        }

        /// <summary>
        /// Checks if the token was received within the timeout period.
        /// </summary>
        public bool WaitForCerebellumOnServerResult(string asyncToken, int timeoutMs, ref string result)
        {
            // An unknown or already consumed token skips the wait and falls through to the result
            // check. Example: for "t1" with timeoutMs 5000, if the result arrives after 2 s, the
            // event is removed and disposed, the result is moved into result, and true is
            // returned. If nothing arrives, the event stays registered and false is returned, so
            // the caller can wait again.
            if (_pendingCerebellumOnServerCalls.ContainsKey(asyncToken))
            {
                if (_pendingCerebellumOnServerCalls[asyncToken].WaitOne(timeoutMs))
                {
                    _log.DebugFormat("Signal received for asyncToken '{0}'", asyncToken);
                    // Removing the entry after a successful wait means a second wait on the same
                    // token no longer blocks.
                    if (_pendingCerebellumOnServerCalls.TryRemove(asyncToken, out ManualResetEvent valueOut))
                    {
                        _log.DebugFormat("Successfully removed token {0} from pending calls dictionary.", asyncToken);
                        // The event is disposed only after it has been removed, so no later lookup
                        // can reach a disposed handle.
                        valueOut.Dispose();
                    }
                    else
                    {
                        _log.DebugFormat("Unable to remove token {0} from pending calls dictionary.", asyncToken);
                    }
                }
            }

            // Does not depend on the wait above: any stored result for the token is returned, even
            // if no event was pending.
            if (_cerebellumOnServerResults.ContainsKey(asyncToken))
            {
                // Taking the result out makes each result readable once; a second call for the
                // same token returns false.
                if (_cerebellumOnServerResults.TryRemove(asyncToken, out result))
                {
                    _log.DebugFormat("Successfully removed token {0} from server results dictionary with value '{1}'", asyncToken, result);
                }
                else
                {
                    _log.DebugFormat("Unable to remove token {0} from server results dictionary.", asyncToken);
                }

                // True means a result was stored, not that the server call succeeded; a failed
                // call yields the string "FAIL".
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when the result of a client side call has returned from appshell.
        /// </summary>
        public void SetCerebellumOnServerResult(string asyncToken, string result)
        {
            // Called from AppShellEvents.OnCerebellumFnComplete when the shell reports back.
            _log.Debug($"Got result '{result}' for async token '{asyncToken}'");

            // The result is stored before the event is signaled, so a waiter woken by Set always
            // finds it in the dictionary. A second result for the same token overwrites the first.
            _cerebellumOnServerResults[asyncToken] = result;
            // Creates the event if the result beats InvokeCerebellumOnServerAsync to the
            // dictionary; a ManualResetEvent stays signaled until reset, so the later wait still
            // sees it.
            _pendingCerebellumOnServerCalls.GetOrAdd(asyncToken, token => new ManualResetEvent(initialState: false)).Set();

            _log.Debug($"Signaled async token '{asyncToken}'");
        }

        #endregion

        #region Patient Context


        /// <summary>
        /// contextReady receives the new patientContextId when the context is activated, or null if
        /// creation fails. Exceptions from the synchronous part are logged and rethrown.
        /// </summary>
        public void CreatePatientContext(AppShellPair[] studyAndArchives, AppShellPair[] dicomOverrides, Action<string> contextReady)
        {
            _log.Debug("");
            try
            {
                // Create event handler
                string operationToken = "";
                // One handler per patient context; it is passed to the shell and also filed in
                // _patientContextEventHandlers so the shared AppShellEvents sink can forward
                // completions to it.
                PatientContextEvents patientContextEvents = new PatientContextEvents(_log);

                // Register to be notified when the context is created
                patientContextEvents.Created = (response, patientContextId) =>
                {
                    _log.Debug($"CreatePatientContext - created handler");
                    // No longer need to look up by operation token, remove it
                    if (_patientContextEventHandlers.TryRemove(operationToken, out PatientContextEvents removedOut))
                    {
                        _log.DebugFormat("CreatePatientContext - removed operation token '{0}' from dictionary", operationToken);
                    }
                    else
                    {
                        _log.DebugFormat("CreatePatientContext - unable to remove operation token '{0}' from dictionary", operationToken);
                    }

                    // On success, contextReady is not called here; the Activated callback delivers
                    // the id once the context becomes active.
                    if (response.ResponseCode == AppShellResponseCode.SUCCESS)
                    {
                        _log.Debug($"CreatePatientContext - created handler - success");
                        // Store handler using the patientContextId as our cerebellum calls will use this key to find the patient context
                        if (_patientContextEventHandlers.TryAdd(patientContextId, patientContextEvents))
                        {
                            _log.DebugFormat("CreatePatientContext - added patientContextId '{0}' to dictionary", patientContextId);
                        }
                        else
                        {
                            _log.DebugFormat("CreatePatientContext - unable to add patientContextId '{0}' to dictionary", patientContextId);
                        }
                    }
                    else
                    {
                        _log.Warn($"CreatePatientContext - created handler - Failed to create context");
                        // Null tells the caller that creation failed; the Activated slot stays set
                        // but is not used.
                        contextReady(null);
                    }
                };

                // Register to be notified when the context is ready
                patientContextEvents.Activated = (patientContextId) =>
                {
                    _log.Debug($"CreatePatientContext - activated");
                    contextReady(patientContextId);
                };


                _log.Debug($"CreatePatientContextAsync - start");
                // Call CreatePatientContextAsync and pass our event handler. This can be called prior to full creating of the patientcontext and will return a token we will use
                //    to later look up the patientContextId once our Created event handler has been called (if successful).
                operationToken = _appShell.CreatePatientContextAsync(studyAndArchives, dicomOverrides, false, patientContextEvents);

                // Register our event handler by its operation token, this allows us to cleanup when SessionClosed is raised
                //    before the full creation of the patient context. It is expected the event handlers will handle Id comparison to be certain
                //    events are coming from the correct patient context.
                if (_patientContextEventHandlers.TryAdd(operationToken, patientContextEvents))
                {
                    _log.DebugFormat("CreatePatientContext - added operation token '{0}' to dictionary", operationToken);
                }
                else
                {
                    _log.DebugFormat("CreatePatientContext - unable to add operation token '{0}' to dictionary", operationToken);
                }
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
        }


        /// <summary>
        /// status may be null. Throws if either the live context or its handler is missing; the
        /// handler entry stays in _patientContextEventHandlers after the close.
        /// </summary>
        public void DestroyPatientContext(string patientContextId, bool allowExportDialog, Action<bool> status)
        {
            _log.Debug("");
            try
            {
                var context = GetPatientContext(patientContextId);

                // Overwrites any earlier Deleted callback on this context; this one only logs.
                context.Item2.Deleted = (id) =>
                {
                    _log.DebugFormat("DestroyPatientContext-Deleted event for patientContextId: {0}", id);
                };
                // Set before CloseAsync so that even a fast completion reaches status; success
                // means the response code is SUCCESS.
                context.Item2.CloseComplete = (response, closePatientContextId) =>
                {
                    bool success = response.ResponseCode == AppShellResponseCode.SUCCESS;
                    _log.InfoFormat("DestroyPatientContext: CloseComplete event for patientContextId: {0} responseCode success: {1}", closePatientContextId, success);
                    if (status != null)
                    {
                        status(success);
                    }
                };

                _log.DebugFormat("CloseAsync(allowExportDialog={0}) - start", allowExportDialog);
                context.Item1.CloseAsync(allowExportDialog);
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw;
            }
        }

        #endregion

        #region Launch Applications

        /// <summary>
        /// LaunchComplete is a single slot on the context's handler, shared by all three launch
        /// methods. A second launch on the same context before the first completes replaces the
        /// first callback, so only the latest launchComplete runs.
        /// </summary>
        public void LaunchApplicationByStack(string patientContextId, string applicationId, bool bringToFront, string[] stackIds, string intent, Action<bool> launchComplete)
        {
            _log.Debug("");
            try
            {
                var context = GetPatientContext(patientContextId);

                // launchComplete must not be null; it receives true only for a SUCCESS response
                // code.
                context.Item2.LaunchComplete = (response, id) =>
                {
                    bool success = response.ResponseCode == AppShellResponseCode.SUCCESS;
                    _log.DebugFormat("LaunchApplicationByStack - success = {0}", success);
                    launchComplete(success);
                };

                _log.Debug("LaunchApplicationByStackAsync - start");
                // Returns without waiting; the result arrives later through the handler's
                // OnLaunchComplete.
                context.Item1.LaunchApplicationByStackAsync(applicationId, bringToFront, stackIds, intent);
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Same flow as LaunchApplicationByStack, but the application is chosen by study and
        /// archive pairs instead of stack ids.
        /// </summary>
        public void LaunchApplicationByStudy(string patientContextId, string applicationId, bool bringToFront, AppShellPair[] studyAndArchives, string intent, Action<bool> launchComplete)
        {
            _log.Debug("");
            try
            {
                var context = GetPatientContext(patientContextId);

                context.Item2.LaunchComplete = (response, id) =>
                {
                    bool success = response.ResponseCode == AppShellResponseCode.SUCCESS;
                    _log.DebugFormat("LaunchApplicationByStudy - success = {0}", success);
                    launchComplete(success);
                };

                _log.Debug("LaunchApplicationByStudyAsync - start");
                context.Item1.LaunchApplicationByStudyAsync(applicationId, bringToFront, studyAndArchives, intent);
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Same flow as the other launch methods; no application id is passed, only the evidence
        /// URL.
        /// </summary>
        public void LaunchApplicationByEvidence(string patientContextId, bool bringToFront, string evidenceUrl, string intent, Action<bool> launchComplete)
        {
            _log.Debug("");
            try
            {
                var context = GetPatientContext(patientContextId);

                context.Item2.LaunchComplete = (response, id) =>
                {
                    bool success = response.ResponseCode == AppShellResponseCode.SUCCESS;
                    _log.DebugFormat("LaunchApplicationByEvidence - success = {0}", success);
                    launchComplete(success);
                };

                _log.Debug("LaunchApplicationByEvidenceAsync - start");
                // Argument order differs from the other launches: evidenceUrl comes before
                // bringToFront.
                context.Item1.LaunchApplicationByEvidenceAsync(evidenceUrl, bringToFront, intent);
            }
            catch (Exception exception)
            {
                _log.Error(exception);
                throw;
            }
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Blocks the calling thread until the shell reports completion of one window manager step,
        /// or for up to AsyncResponseTimeoutMS (30,000 ms). asyncComplete is a ref to a
        /// WindowManagerEvents field, so the lambda written here is the one the sink invokes.
        /// </summary>
        private void waitOn(Func<string> asyncFunc, ref Action<IAppShellAsyncResponse> asyncComplete)
        {
            ManualResetEvent stepComplete = new ManualResetEvent(false);

            // Installed before asyncFunc runs, so a completion that fires before the call returns
            // still sets the event. Any response code ends the wait; the code is only logged.
            asyncComplete = (response) =>
            {
                _log.DebugFormat("asyncComplete for {0}, {1}", response.AsyncToken, response.ResponseCode.ToString()); stepComplete.Set();
            };
            string token = asyncFunc();
            _log.DebugFormat("asyncFunc called, token: {0}", token);

            // On timeout the callback is cleared and the event disposed before throwing
            // TimeoutException, so the caller's remaining steps are skipped.
            if (!stepComplete.WaitOne(AsyncResponseTimeoutMS))
            {
                var errorMessage = string.Format("Timed out waiting for asyncFunc completion, token: {0}", token);
                _log.Error(errorMessage);
                asyncComplete = null;
                stepComplete.Dispose();
                throw new TimeoutException(errorMessage);
            }

            _log.DebugFormat("asyncFunc complete, token: {0}", token);

            // Clearing the slot makes later completions of the same kind only log in the sink.
            asyncComplete = null;
            stepComplete.Dispose();
        }

        /// <summary>
        /// Runs three blocking steps in order: size the first window, hand over the window list,
        /// make it visible. Each step waits up to 30 s, and a timeout throws and skips the rest.
        /// Example: {1001, 1002} with 800 and 600 calls SetDockingWindowSizeAsync(1001, 800, 600),
        /// then DockingWindowsAsync([1001, 1002]), then VisibleAsync(true).
        /// </summary>
        public void SetDockingWindows(List<int> dockingWindows, uint width, uint height)
        {
            var windowManager = _appShell.WindowManager;

            //Begin by setting the suggested size of our embedded application (either to some minimal size, or if we already have a size the current size)
            _log.DebugFormat("Begin SetDockingWindowSizeAsync, dockingWindows.Count={0}", dockingWindows.Count);
            // With an empty list the size step is skipped, but an empty array is still passed for
            // docking and the window is still made visible.
            if (dockingWindows.Count > 0)
            {
                // Only the first handle is sized; it is copied into a local for the lambda.
                int hwnd = dockingWindows[0];
                waitOn(() => windowManager.SetDockingWindowSizeAsync(hwnd, width, height),
                    ref _windowManagerEvents.SetDockingWindowSizeComplete);
            }

            //Set the docking windows, this will allow the patient context shell to create content in these places, although not necessarily in those orders.
            _log.Debug("Begin DockingWindowsAsync");
            // The list is copied to an array when the lambda runs inside waitOn.
            waitOn(() => windowManager.DockingWindowsAsync(dockingWindows.ToArray()),
                ref _windowManagerEvents.DockingComplete);

            // Make our docking windows visible
            _log.Debug("Begin VisibleAsync");
            waitOn(() => windowManager.VisibleAsync(true),
                ref _windowManagerEvents.VisibleComplete);
        }


        /// <summary>
        /// Returns without waiting; the shell's OnSetViewVisibilityComplete is only logged by
        /// WindowManagerEvents.
        /// </summary>
        public void SelectView(AppShellViewId viewId)
        {
            _log.DebugFormat("viewId = '{0}", viewId);

            if (_appShell != null)
            {
                _appShell.WindowManager.SetViewVisiblity(viewId, ViewVisibility.VISIBLE);
            }
            else
            {
                throw new NullReferenceException("Unexpected null _appShellWindowManager");
            }
        }

        /// <summary>
        /// Returns without waiting for OnCloseViewComplete, which is only logged.
        /// </summary>
        public void CloseView(AppShellViewId viewId)
        {
            _log.DebugFormat("viewId = '{0}", viewId);

            if (_appShell != null)
            {
                _appShell.WindowManager.CloseView(viewId, false);
            }
            else
            {
                throw new NullReferenceException("Unexpected null _appShellWindowManager");
            }
        }
        #endregion

        #region Authentication

        /// <summary>
        /// The name says Async because the result comes through loginComplete, which must not be
        /// null. A second logon before the first completes replaces the earlier callback.
        /// </summary>
        public void LogonWithVspTicketAsync(string vspTicketUrl, Action<bool> loginComplete)
        {
            _log.DebugFormat("vspTicketUrl = '{0}", vspTicketUrl);

            if (_appShell != null)
            {
                // Set before the call, so a completion that fires early still reaches
                // loginComplete; OnLogonComplete clears the slot after one use.
                _appShellEvents.LogonComplete = (response) =>
                {
                    bool success = response.ResponseCode == AppShellResponseCode.SUCCESS;
                    _log.DebugFormat("LogonWithVspTicketAsync - success = {0}", success);
                    loginComplete(success);
                };

                _appShell.LogonWithVspTicketAsync(vspTicketUrl);
            }
            else
            {
                throw new NullReferenceException("Unexpected null _appShell");
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Handlers run synchronously on the thread that delivered the shell's session-closed
        /// callback.
        /// </summary>
        protected void OnSessionClosed(EventArgs e)
        {
            if (SessionClosed != null)
            {
                SessionClosed(this, e);
            }
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        protected virtual void Dispose(bool isDisposing)
        {
            // Cleanup happens only for an explicit Dispose; either way the instance is marked
            // disposed.
            if (!this.isDisposed)
            {
                if (isDisposing)
                {
                    if (_appShell != null)
                    {
                        _log.Info($"Clear Patient Context Event Handlers");
                        // Dropping the handlers first means their pending callbacks can no longer
                        // be reached through the wrapper.
                        _patientContextEventHandlers.Clear();

                        // Detaches the app shell sink before the COM reference is released.
                        _appShell.Events = null;
                        _log.Info($"FinalReleaseComObject IAppShell");
                        // Forces the runtime wrapper's reference count to zero, releasing the
                        // shell. The check is needed because an object created from the
                        // AppShellType setting may be a plain managed object.
                        if (Marshal.IsComObject(_appShell)) { Marshal.FinalReleaseComObject(_appShell); }

                        _log.Info($"Null objects");
                        _patientContextEventHandlers = null;
                        _appShell = null;
                    }
                }
                this.isDisposed = true;
            }
        }

        /// <summary>
        /// Public entry point of the IDisposable pattern; it always calls Dispose(true).
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool) above.
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this instance, since cleanup
            // has already been done.
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Returns the shell's live context (Item1) and the handler filed under the same id
        /// (Item2). Finds the context by a linear scan of _appShell.PatientContexts and throws if
        /// the id is absent from either place.
        /// </summary>
        private Tuple<IAppShellPatientContext, PatientContextEvents> GetPatientContext(string patientContextId)
        {
            _log.DebugFormat("Searching for patientContextId = {0}", patientContextId);

            IAppShellPatientContext context = _appShell.PatientContexts.FirstOrDefault(pc => pc.Id == patientContextId);
            if (context != null)
            {
                _log.Debug("Lookup PatientContext Events");
                PatientContextEvents patientEvents = null;
                if (_patientContextEventHandlers.TryGetValue(patientContextId, out patientEvents))
                {
                    return new Tuple<IAppShellPatientContext, PatientContextEvents>(context, patientEvents);
                }
                else
                {
                    // Reached when the shell knows the context but no handler was filed under its
                    // id, for example when it was created without CreatePatientContext or its
                    // TryAdd failed.
                    throw new Exception("PatientContextEvents not found");
                }
            }
            else
            {
                throw new Exception("PatientContext not found");
            }
        }

        #region Event Handlers

        /// <summary>
        /// ComVisible so the shell can call into it as an event sink. As a nested class it can
        /// reach the wrapper's private dictionaries and OnSessionClosed.
        /// </summary>
        [ComVisible(true)]
        public class AppShellEvents : IAppShellEvents
        {
            private AppShellWrapper _appShellWrapper;

            /// <summary>
            /// One-shot slot set by LogonWithVspTicketAsync; cleared after it is invoked.
            /// </summary>
            public Action<IAppShellAsyncResponse> LogonComplete;

            public AppShellEvents(AppShellWrapper appShellWrapper)
            {
                _appShellWrapper = appShellWrapper;
            }

            public void OnSessionClosed()
            {
                _log.Debug("");
                // A fresh EventArgs is passed, since the shell's callback carries no data.
                _appShellWrapper.OnSessionClosed(new EventArgs());
            }

            /// <summary>
            /// Called when an application calls AppShell.LogonWithVspTicketAsync.
            /// </summary>
            public void OnLogonComplete(IAppShellAsyncResponse response)
            {
                var message = string.Format("AppShellEvents::OnLogonComplete: token:{0}, ResponseCode:{1}", response.AsyncToken, response.ResponseCode);
                _log.Info(message);
                if (LogonComplete != null)
                {
                    // Invoked before clearing, so the callback runs once and later logon
                    // completions are only logged.
                    LogonComplete(response);
                    LogonComplete = null;
                }
            }

            /// <summary>
            /// Called when an application calls AppShell.CreatePatientContextAsync.
            /// </summary>
            /// <param name="response"></param>
            /// <param name="patientContextId"></param>
            /// <param name="patientContext"></param>
            public void OnCreatePatientContextComplete(IAppShellAsyncResponse response, string patientContextId, IAppShellPatientContext patientContext)
            {
                var message = string.Format("AppShellEvents::OnCreatePatientContextComplete: token:{0}, ResponseCode:{1}, patientContextId: {2}", response.AsyncToken, response.ResponseCode, patientContextId);
                _log.Info(message);

                PatientContextEvents handler = null;
                // Routes by the response's AsyncToken, which matches the operation token
                // CreatePatientContext filed. A token not yet filed, or already re-keyed to a
                // patientContextId, is only logged and not forwarded.
                if (_appShellWrapper._patientContextEventHandlers.TryGetValue(response.AsyncToken, out handler))
                {
                    _log.Debug("Eventhandler found, forwarding event");
                    handler.OnCreatePatientContextComplete(response, patientContextId, patientContext);
                }
                else
                {
                    _log.Debug("No Eventhandler found");
                }
            }


            /// <summary>
            /// Feeds every Cerebellum completion into SetCerebellumOnServerResult, which stores the
            /// result and wakes the waiter.
            /// </summary>
            public void OnCerebellumFnComplete(IAppShellAsyncResponse response, string result)
            {
                _log.Info($"AppShellEvents::OnCerebellumFnComplete: token:{response.AsyncToken}, ResponseCode:{response.ResponseCode}, result: {result}");

                try
                {
                    //Set a value to represent fail
                    if (response.ResponseCode == AppShellResponseCode.CALLBACK_FN_CALL_FAILED)
                    {
                        result = "FAIL";
                    }

                    //Let the waiting call to the server know the result
                    _appShellWrapper.SetCerebellumOnServerResult(response.AsyncToken, result);
                }
                catch (InvalidOperationException e)
                {
                    _log.Error(e.Message);
                }
            }
        }
        #endregion
    }



    /// <summary>
    /// Sink for window manager callbacks. Only the size, docking and visibility completions are
    /// forwarded, through public slots that waitOn fills and clears; every other callback is only
    /// logged.
    /// </summary>
    public class WindowManagerEvents : IAppShellWindowManagerEvents
    {
        private ILog _logger;
        private AppShellWrapper _appShellWrapper;

        /// <summary>
        /// Public fields rather than properties, because waitOn takes them by ref.
        /// </summary>
        public Action<IAppShellAsyncResponse> SetDockingWindowSizeComplete;
        public Action<IAppShellAsyncResponse> DockingComplete;
        public Action<IAppShellAsyncResponse> VisibleComplete;


        /// <summary>
        /// _appShellWrapper is stored but no member of this class reads it.
        /// </summary>
        public WindowManagerEvents(AppShellWrapper appShellWrapper, ILog logger)
        {
            _logger = logger;
            _appShellWrapper = appShellWrapper;
        }

        //
        // IAppShellWindowManagerEvents
        //

        public void OnViewAcquired(string patientContextId, int dockingWindowHandle, AppShellViewId viewId, string vspAppToken, string localizedApplicationName)
        {
            _logger.DebugFormat("patientContextId={0}, dockingWindowHandle={1}, parentViewId={2}, uniqueViewId={3}, vspAppToken={4}, localizedApplicationName={5}",
                patientContextId, dockingWindowHandle, viewId.ParentViewId, viewId.UniqueViewId, vspAppToken, localizedApplicationName);
        }

        public void OnViewReleased(string patientContextId, int dockingWindowHandle, AppShellViewId viewId)
        {
            _logger.DebugFormat("patientContextId={0}, dockingWindowHandle={1}, parentViewId={2}, uniqueViewId={3}", patientContextId, dockingWindowHandle, viewId.ParentViewId, viewId.UniqueViewId);
        }

        public void OnViewVisiblityChanged(string patientContextId, int dockingWindowHandle, AppShellViewId viewId, ViewVisibility newVisibility)
        {
            _logger.DebugFormat("patientContextId={0}, dockingWindowHandle={1}, viewId={2}, newVisibility={3}", patientContextId, dockingWindowHandle, viewId, newVisibility);
        }

        public void OnViewApplicationChanged(string patientContextId, AppShellViewId viewId, string newVspAppToken, string newLocalizedApplicationName)
        {
            _logger.DebugFormat("patientContextId={0}, viewId={1}, newVspAppToken={2}, newLocalizedApplicationName={3}", patientContextId, viewId, newVspAppToken, newLocalizedApplicationName);
        }

        //
        // IAppShellWindowManagerAsyncResponseEvents
        //

        public void OnDockingComplete(IAppShellAsyncResponse response)
        {
            _logger.DebugFormat("response.AsyncToken={0}, response.ResponseCode={1}", response.AsyncToken, response.ResponseCode);
            // Does not clear the slot; waitOn clears it after the wait, so with no waitOn in
            // progress the completion is only logged.
            if (DockingComplete != null) { DockingComplete(response); }
        }

        /// <summary>
        /// Only logged; ApplyVisibiltyMask sets TabBarVisible as a property and does not wait for
        /// this completion.
        /// </summary>
        public void OnTabBarVisibleComplete(IAppShellAsyncResponse response)
        {
            _logger.DebugFormat("response.AsyncToken={0}, response.ResponseCode={1}", response.AsyncToken, response.ResponseCode);
        }

        public void OnVisibleComplete(IAppShellAsyncResponse response)
        {
            _logger.DebugFormat("response.AsyncToken={0}, response.ResponseCode={1}", response.AsyncToken, response.ResponseCode);
            if (VisibleComplete != null) { VisibleComplete(response); }
        }

        public void OnSetDockingWindowSizeComplete(IAppShellAsyncResponse response)
        {
            _logger.DebugFormat("response.AsyncToken={0}, response.ResponseCode={1}", response.AsyncToken, response.ResponseCode);
            if (SetDockingWindowSizeComplete != null) { SetDockingWindowSizeComplete(response); }
        }

        public void OnSetViewVisibilityComplete(IAppShellAsyncResponse response)
        {
            _logger.DebugFormat("response.AsyncToken={0}, response.ResponseCode={1}", response.AsyncToken, response.ResponseCode);
        }

        public void OnCloseViewComplete(IAppShellAsyncResponse response)
        {
            _logger.DebugFormat("response.AsyncToken={0}, response.ResponseCode={1}", response.AsyncToken, response.ResponseCode);
        }
    }


    /// <summary>
    /// One instance per patient context; it receives both the events the shell sends to the context
    /// and the creation completion forwarded by AppShellEvents. Each forwarded slot is one-shot:
    /// the On* method invokes it and then sets it to null, so a new operation must set its callback
    /// again.
    /// </summary>
    public class PatientContextEvents : IAppShellPatientContextEvents
    {
        private ILog _logger;

        /// <summary>
        /// Set by CreatePatientContext; LaunchComplete is shared by all launch methods, and
        /// CloseComplete and Deleted are set by DestroyPatientContext.
        /// </summary>
        public Action<IAppShellAsyncResponse, string> Created;
        public Action<string> Activated;
        public Action<IAppShellAsyncResponse, string> LaunchComplete;
        public Action<IAppShellAsyncResponse, string> CloseComplete;
        public Action<string> Deleted;

        public PatientContextEvents(ILog logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Only logged; creation results reach Created through OnCreatePatientContextComplete
        /// instead.
        /// </summary>
        public void OnCreated(string patientContextId)
        {
            _logger.Info(string.Format("PatientContextEvents::OnCreated:{0}", patientContextId));
        }

        /// <summary>
        /// Clearing after the call means contextReady runs on the first activation only, even if
        /// the context is activated again.
        /// </summary>
        public void OnActivated(string patientContextId)
        {
            _logger.Info(string.Format("PatientContextEvents::Activated:{0}", patientContextId));
            if (Activated != null)
            {
                Activated(patientContextId);
                Activated = null;
            }
        }

        public void OnDeactivated(string patientContextId)
        {
            _logger.Info(string.Format("PatientContextEvents::OnDeactivated:{0}", patientContextId));
        }

        /// <summary>
        /// The slot is cleared after one call, so a later deletion event is only logged.
        /// </summary>
        public void OnDeleted(string patientContextId)
        {
            _logger.Info(string.Format("PatientContextEvents::OnDeleted:{0}", patientContextId));
            if (Deleted != null)
            {
                Deleted(patientContextId);
                Deleted = null;
            }
        }

        public void OnProvisionedApplicationStatusChanged(IAppShellProvisionedApplication provisionedApp)
        {
            var message = string.Format("PatientContextEvents::OnProvisionedApplicationStatusChanged: {0}, {1}, {2}", provisionedApp.Name, provisionedApp.Status, provisionedApp.ProvisionedApplicationUrl);
            _logger.Info(message);
        }

        /// <summary>
        /// Reached through AppShellEvents.OnCreatePatientContextComplete, which finds this handler
        /// by the operation token.
        /// </summary>
        public void OnCreatePatientContextComplete(IAppShellAsyncResponse response, string patientContextId, IAppShellPatientContext context)
        {
            var message = string.Format("PatientContextEvents::OnCreatePatientContextComplete: token:{0}, ResponseCode:{1}, patientContextId: {2}", response.AsyncToken, response.ResponseCode, patientContextId);
            _logger.Info(message);

            if (Created != null)
            {
                Created(response, patientContextId);
                Created = null;
            }
        }

        /// <summary>
        /// Only logged; there is no callback slot for this completion.
        /// </summary>
        public void OnActiveComplete(IAppShellAsyncResponse response, string patientContextId)
        {
            var message = string.Format("PatientContextEvents::OnActiveComplete: token:{0}, ResponseCode:{1}, patientContextId: {2}", response.AsyncToken, response.ResponseCode, patientContextId);
            _logger.Info(message);
        }

        public void OnLaunchComplete(IAppShellAsyncResponse response, string patientContextId)
        {
            var message = string.Format("PatientContextEvents::OnLaunchComplete: token:{0}, ResponseCode:{1}, patientContextId: {2}", response.AsyncToken, response.ResponseCode, patientContextId);
            _logger.Info(message);

            // Clearing the slot after the call lets the next launch on this context install its
            // own callback without an earlier one firing again.
            if (LaunchComplete != null)
            {
                LaunchComplete(response, patientContextId);
                LaunchComplete = null;
            }
        }

        public void OnCloseComplete(IAppShellAsyncResponse response, string patientContextId)
        {
            var message = string.Format("PatientContextEvents::OnCloseComplete: token:{0}, ResponseCode:{1}, patientContextId: {2}", response.AsyncToken, response.ResponseCode, patientContextId);
            _logger.Info(message);

            // Invokes the callback set by DestroyPatientContext once; later close completions are
            // only logged.
            if (CloseComplete != null)
            {
                CloseComplete(response, patientContextId);
                CloseComplete = null;
            }
        }
    }
}
