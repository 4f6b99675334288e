// Part of the AppShell host stand-in (see FakeAppShell): the response the host hands to an event sink.
namespace Interop.AppShellIntegration
{
    internal class AsyncResponse : IAppShellAsyncResponse
    {
        public AsyncResponse(string asyncToken, AppShellResponseCode responseCode)
        {
            AsyncToken = asyncToken;
            ResponseCode = responseCode;
        }

        public string AsyncToken { get; }

        public AppShellResponseCode ResponseCode { get; }
    }
}
