// Part of the AppShell host stand-in (see FakeAppShell): the host's global header bar.
namespace Interop.AppShellIntegration
{
    public class FakeGlobalHeaderBar : IAppShellGlobalHeaderBar
    {
        public GlobalHeaderBarItem VisibilityMask { get; set; }
    }
}
