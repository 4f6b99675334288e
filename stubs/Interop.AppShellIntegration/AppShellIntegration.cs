// Stand-in for the AppShell host's COM type library (interop assembly Interop.AppShellIntegration): the declarations
// AppShellWrapper uses, written from its calls. The host itself is played by FakeAppShell.
using System;
using System.Collections.Generic;

namespace Interop.AppShellIntegration
{
    [Flags]
    public enum GlobalHeaderBarItem
    {
        Radiology = 1
    }

    public enum ViewVisibility
    {
        VISIBLE
    }

    public enum AppShellResponseCode
    {
        SUCCESS,
        CALLBACK_FN_CALL_FAILED
    }

    public struct AppShellViewId
    {
        public int ParentViewId;
        public int UniqueViewId;
    }

    public struct AppShellPair
    {
    }

    public interface IAppShell
    {
        IAppShellEvents Events { get; set; }
        IAppShellWindowManager WindowManager { get; }
        IEnumerable<IAppShellPatientContext> PatientContexts { get; }
        string InvokeCerebellumOnServerFn(string command, string param1, string param2);
        string CreatePatientContextAsync(AppShellPair[] studyAndArchives, AppShellPair[] dicomOverrides, bool reserved, IAppShellPatientContextEvents events);
        string LogonWithVspTicketAsync(string vspTicketUrl);
    }

    public interface IAppShellWindowManager
    {
        IAppShellWindowManagerEvents Events { get; set; }
        bool TabBarVisible { get; set; }
        IAppShellGlobalHeaderBar GlobalHeaderBar { get; }
        bool Visible { get; set; }
        string SetDockingWindowSizeAsync(int dockingWindowHandle, uint width, uint height);
        string DockingWindowsAsync(int[] dockingWindowHandles);
        string VisibleAsync(bool visible);
        void SetViewVisiblity(AppShellViewId viewId, ViewVisibility visibility);
        void CloseView(AppShellViewId viewId, bool allowExportDialog);
    }

    public interface IAppShellGlobalHeaderBar
    {
        GlobalHeaderBarItem VisibilityMask { get; set; }
    }

    public interface IAppShellPatientContext
    {
        string Id { get; }
        string CloseAsync(bool allowExportDialog);
        string LaunchApplicationByStackAsync(string applicationId, bool bringToFront, string[] stackIds, string intent);
        string LaunchApplicationByStudyAsync(string applicationId, bool bringToFront, AppShellPair[] studyAndArchives, string intent);
        string LaunchApplicationByEvidenceAsync(string evidenceUrl, bool bringToFront, string intent);
    }

    public interface IAppShellAsyncResponse
    {
        string AsyncToken { get; }
        AppShellResponseCode ResponseCode { get; }
    }

    public interface IAppShellProvisionedApplication
    {
        string Name { get; }
        string Status { get; }
        string ProvisionedApplicationUrl { get; }
    }

    public interface IAppShellEvents
    {
        void OnSessionClosed();
        void OnLogonComplete(IAppShellAsyncResponse response);
        void OnCreatePatientContextComplete(IAppShellAsyncResponse response, string patientContextId, IAppShellPatientContext patientContext);
        void OnCerebellumFnComplete(IAppShellAsyncResponse response, string result);
    }

    public interface IAppShellWindowManagerEvents
    {
        void OnViewAcquired(string patientContextId, int dockingWindowHandle, AppShellViewId viewId, string vspAppToken, string localizedApplicationName);
        void OnViewReleased(string patientContextId, int dockingWindowHandle, AppShellViewId viewId);
        void OnViewVisiblityChanged(string patientContextId, int dockingWindowHandle, AppShellViewId viewId, ViewVisibility newVisibility);
        void OnViewApplicationChanged(string patientContextId, AppShellViewId viewId, string newVspAppToken, string newLocalizedApplicationName);
        void OnDockingComplete(IAppShellAsyncResponse response);
        void OnTabBarVisibleComplete(IAppShellAsyncResponse response);
        void OnVisibleComplete(IAppShellAsyncResponse response);
        void OnSetDockingWindowSizeComplete(IAppShellAsyncResponse response);
        void OnSetViewVisibilityComplete(IAppShellAsyncResponse response);
        void OnCloseViewComplete(IAppShellAsyncResponse response);
    }

    public interface IAppShellPatientContextEvents
    {
        void OnCreated(string patientContextId);
        void OnActivated(string patientContextId);
        void OnDeactivated(string patientContextId);
        void OnDeleted(string patientContextId);
        void OnProvisionedApplicationStatusChanged(IAppShellProvisionedApplication provisionedApp);
        void OnCreatePatientContextComplete(IAppShellAsyncResponse response, string patientContextId, IAppShellPatientContext context);
        void OnActiveComplete(IAppShellAsyncResponse response, string patientContextId);
        void OnLaunchComplete(IAppShellAsyncResponse response, string patientContextId);
        void OnCloseComplete(IAppShellAsyncResponse response, string patientContextId);
    }
}
