// Part of the AppShell host stand-in (see FakeAppShell): the host's window manager. It keeps what it is told (window handles
// are only kept, there are no native windows to dock into) and reports each completion later through its events sink.
using System;

namespace Interop.AppShellIntegration
{
    public class FakeWindowManager : IAppShellWindowManager
    {
        private bool _tabBarVisible;

        public IAppShellWindowManagerEvents Events { get; set; }

        public IAppShellGlobalHeaderBar GlobalHeaderBar { get; } = new FakeGlobalHeaderBar();

        public bool Visible { get; set; }

        public int[] DockingWindows { get; private set; } = new int[0];

        public bool TabBarVisible
        {
            get { return _tabBarVisible; }
            set
            {
                _tabBarVisible = value;
                Answer((events, response) => events.OnTabBarVisibleComplete(response));
            }
        }

        public string SetDockingWindowSizeAsync(int dockingWindowHandle, uint width, uint height)
        {
            return Answer((events, response) => events.OnSetDockingWindowSizeComplete(response));
        }

        public string DockingWindowsAsync(int[] dockingWindowHandles)
        {
            DockingWindows = dockingWindowHandles;
            return Answer((events, response) => events.OnDockingComplete(response));
        }

        public string VisibleAsync(bool visible)
        {
            Visible = visible;
            return Answer((events, response) => events.OnVisibleComplete(response));
        }

        public void SetViewVisiblity(AppShellViewId viewId, ViewVisibility visibility)
        {
            Answer((events, response) => events.OnSetViewVisibilityComplete(response));
        }

        public void CloseView(AppShellViewId viewId, bool allowExportDialog)
        {
            Answer((events, response) => events.OnCloseViewComplete(response));
        }

        private string Answer(Action<IAppShellWindowManagerEvents, IAppShellAsyncResponse> callback)
        {
            return FakeAppShell.Later(token =>
            {
                var events = Events;
                if (events != null)
                {
                    callback(events, new AsyncResponse(token, AppShellResponseCode.SUCCESS));
                }
            });
        }
    }
}
