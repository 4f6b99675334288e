// Part of the AppShell host stand-in (see FakeAppShell): a patient context the host created. Launches and closing are
// answered later through the events sink the context was created with.
namespace Interop.AppShellIntegration
{
    public class FakePatientContext : IAppShellPatientContext
    {
        private readonly FakeAppShell _host;
        private readonly IAppShellPatientContextEvents _events;

        public FakePatientContext(FakeAppShell host, string id, IAppShellPatientContextEvents events)
        {
            _host = host;
            _events = events;
            Id = id;
        }

        public string Id { get; }

        public string LaunchedApplication { get; private set; }

        public string CloseAsync(bool allowExportDialog)
        {
            return FakeAppShell.Later(token =>
            {
                _host.Remove(this);
                _events.OnCloseComplete(new AsyncResponse(token, AppShellResponseCode.SUCCESS), Id);
                _events.OnDeleted(Id);
            });
        }

        public string LaunchApplicationByStackAsync(string applicationId, bool bringToFront, string[] stackIds, string intent)
        {
            return Launch(applicationId);
        }

        public string LaunchApplicationByStudyAsync(string applicationId, bool bringToFront, AppShellPair[] studyAndArchives, string intent)
        {
            return Launch(applicationId);
        }

        public string LaunchApplicationByEvidenceAsync(string evidenceUrl, bool bringToFront, string intent)
        {
            return Launch(evidenceUrl);
        }

        private string Launch(string application)
        {
            LaunchedApplication = application;
            return FakeAppShell.Later(token => _events.OnLaunchComplete(new AsyncResponse(token, AppShellResponseCode.SUCCESS), Id));
        }
    }
}
