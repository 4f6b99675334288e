using System;
using Xunit;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// The collection of test classes that open the MediaManager's windows: they run one at a time, each window on the
    /// WindowThread, and share one VIMS stand-in on port 80, the port the MediaManager's HTTP requests go to (binding it
    /// needs root). One stand-in serves them all because Mono keeps the connections to 127.0.0.1:80 open between requests
    /// and hangs on those of a stand-in that has gone.
    /// </summary>
    [CollectionDefinition(Name)]
    public sealed class MediaManagerWindows : ICollectionFixture<MediaManagerWindows>, IDisposable
    {
        public const string Name = "MediaManager windows";

        public MediaManagerWindows()
        {
            Vims = new VimsStandInProcess(80);
        }

        public VimsStandInProcess Vims { get; }

        public void Dispose()
        {
            Vims.Dispose();
        }
    }
}
