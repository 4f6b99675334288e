using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Program.Tests.CollectionOrder", "Program.Tests")]

namespace Program.Tests
{
    /// <summary>
    /// Runs the AppShell collection (the OAF adapter) last: the adapter ends its UI thread by aborting it, after which Mono no
    /// longer raises Application.ApplicationExit in this process, and the exporter's stager cleanup waits for that event.
    /// </summary>
    public class CollectionOrder : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // OrderBy is stable, so the other collections keep their order and only AppShell moves
            // to the end. The name must match [Collection("AppShell")].
            return testCollections.OrderBy(collection => collection.DisplayName == "AppShell" ? 1 : 0);
        }
    }
}
