using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Program.Tests.Common
{
    public class WebClientTests
    {
        [Fact]
        public async Task RequestGetReturnsTheBodyOfARelativeUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                Task serve = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                var client = new JALRAVIO.Common.WebClient($"http://127.0.0.1:{port}/api/");
                string response = client.Request("serviceInfo", JALRAVIO.Common.RequestMethod.GET);

                await serve;
                Assert.Equal("GET /api/serviceInfo", response);
            }
        }
    }
}
