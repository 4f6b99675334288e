using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JALRAVIO.VSP.Common;
using VspServiceStandIn;
using Xunit;

namespace Program.Tests.Vsp
{
    public class VspWebServerTests
    {
        [Fact]
        public async Task AppServesItsHandlerAndLaunchContextKeepsItsTicketAliveAndEndsOnKill()
        {
            var directory = Path.Combine(Path.GetTempPath(), "vsp-" + Guid.NewGuid().ToString("N"));
            var logs = Path.Combine(directory, "logs");
            using (var service = new VspService(0))
            {
                service.Start();
                var launchContext = "{\"user\":{\"tickets\":[{\"id\":\"t1\",\"url\":\"" + service.BaseUrl + "/rendering/ticket/app-1\"}]},"
                    + "\"apis\":[{\"name\":\"rendering\",\"baseUrl\":\"" + service.BaseUrl + "/rendering\",\"ticketId\":\"t1\"}],"
                    + "\"application\":{\"name\":\"TestApp\",\"logLocation\":\"" + logs + "\",\"scratchLocation\":\"" + directory + "\","
                    + "\"settings\":{\"maxThreads\":\"100\"},\"launchData\":{\"studyInstanceUid\":\"1.2.3\"}}}";
                var stdout = new StringWriter();
                // The console streams are saved and restored in finally, so a failing constructor
                // does not leave later code reading the JSON or writing into this writer.
                var (stdin, oldOut) = (Console.In, Console.Out);
                Console.SetIn(new StringReader(launchContext));
                // Synchronized, so writes from any thread reach the StringWriter one at a time.
                Console.SetOut(TextWriter.Synchronized(stdout));
                VspWebServer server;
                try
                {
                    server = new VspWebServer();
                }
                finally
                {
                    Console.SetIn(stdin);
                    Console.SetOut(oldOut);
                }
                // Lets every level through, so the kill request message ends up in the log file.
                server.Log.Source.Switch.Level = SourceLevels.All;
                server.AddGetHandler("/hello/{name}", (req, res) =>
                {
                    var data = Encoding.UTF8.GetBytes("Hello " + req.Url.Segments.Last());
                    res.OutputStream.Write(data, 0, data.Length);
                    res.Close();
                });
                // Start keeps running until the kill request ends it, so it gets its own thread
                // and Join waits for that thread below.
                var serving = new Thread(server.Start);
                serving.Start();

                Assert.True(new Uri(server.BaseUrl).IsLoopback);
                // Only the lines the constructor printed count; each one loses its "APP_FEEDBACK
                // vsp.ctrl." prefix before the ordered comparison.
                var feedback = stdout.ToString().Split('\n').Where(l => l.StartsWith("APP_FEEDBACK")).Select(l => l.Trim()).ToList();
                Assert.Equal(new[] { "proxy " + server.BaseUrl, "kill " + server.BaseUrl + "/kill", "ping " + server.BaseUrl + "/ping", "state IDLE" },
                    feedback.Select(l => l.Substring("APP_FEEDBACK vsp.ctrl.".Length)));
                using (var client = new HttpClient())
                {
                    // Retries ping for up to 5 seconds; a faulted request yields false because
                    // Result is read only after RanToCompletion.
                    Assert.True(SpinWait.SpinUntil(() => client.GetAsync(server.BaseUrl + "/ping").ContinueWith(t => t.Status == TaskStatus.RanToCompletion && t.Result.IsSuccessStatusCode).Result, 5000));
                    Assert.Equal("Hello Bob", await client.GetStringAsync(server.BaseUrl + "/hello/Bob"));
                    Assert.Contains("\"studyInstanceUid\":\"1.2.3\"", await client.GetStringAsync(server.BaseUrl + "/diag/launchXml"));
                    Assert.True(SpinWait.SpinUntil(() => service.Pings.Contains("app-1"), 5000));
                    Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(server.BaseUrl + "/kill")).StatusCode);
                }
                // After /kill, the serving thread must end within 10 seconds.
                Assert.True(serving.Join(10000));
            }

            var log = File.ReadAllText(Directory.GetFiles(logs, "*.log").Single());
            Assert.Contains("Processing Kill Request.", log);
            Assert.DoesNotContain("Error serving ping request", log);
            Directory.Delete(directory, true);
        }

        [Fact]
        public void UnreadableLaunchContextFailsTheStart()
        {
            var stdin = Console.In;
            // The JSON stops inside the tickets array, so it cannot be parsed.
            Console.SetIn(new StringReader("{\"user\":{\"tickets\":["));
            try
            {
                Assert.ThrowsAny<Exception>(() => new VspWebServer());
            }
            finally
            {
                Console.SetIn(stdin);
            }
        }
    }
}
