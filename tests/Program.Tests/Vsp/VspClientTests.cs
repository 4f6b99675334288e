using System;
using JALRAVIO.VSP.Common;
using VspServiceStandIn;
using Xunit;

namespace Program.Tests.Vsp
{
    public class VspClientTests
    {
        public class Study
        {
            public string StudyInstanceUid { get; set; }
            public int Series { get; set; }
        }

        private class StudyClient : VspClient
        {
            public StudyClient(string baseUrl, string ticketUrl) : base(baseUrl, ticketUrl, Globals.Logger)
            {
            }

            public Uri Add(Study study)
            {
                // .Result blocks until the POST ends; the Uri is the location of the created
                // study.
                return Post(BaseUrl + "/studies", study).Result;
            }

            public Study Find(Uri location)
            {
                return Get<Study>(location.ToString()).Result;
            }
        }

        [Fact]
        public void PostThenGetCarryTheTicketCookie()
        {
            using (var service = new VspService(0))
            {
                service.Start();
                var client = new StudyClient(service.BaseUrl + "/rendering", service.BaseUrl + "/rendering/ticket/client-1");

                var location = client.Add(new Study { StudyInstanceUid = "1.2.3", Series = 4 });
                var study = client.Find(location);

                // The location is expected under the client's base URL followed by /studies/.
                Assert.StartsWith(service.BaseUrl + "/rendering/studies/", location.ToString());
                Assert.Equal("1.2.3", study.StudyInstanceUid);
                Assert.Equal(4, study.Series);
            }
        }

        [Fact]
        public void TicketThatFailedIsConsumedAgainOnceTheServiceAnswers()
        {
            using (var service = new VspService(0))
            {
                var ticketUrl = service.BaseUrl + "/rendering/ticket/client-2";
                // Made while the service is not started, so its ticket request fails; the second
                // client with the same ticket URL must still work once the service answers.
                new StudyClient(service.BaseUrl + "/rendering", ticketUrl);
                service.Start();
                var client = new StudyClient(service.BaseUrl + "/rendering", ticketUrl);

                Assert.Equal("1.2.3", client.Find(client.Add(new Study { StudyInstanceUid = "1.2.3" })).StudyInstanceUid);
            }
        }

        [Fact]
        public void TicketUrlOfAnApiWhoseTicketTheUserLacksIsEmpty()
        {
            // The API points at ticket t1, but the user's ticket list is empty, so there is
            // nothing to resolve.
            var launchContext = LaunchContextHelper.Construct("{\"user\":{\"tickets\":[]},"
                + "\"apis\":[{\"name\":\"rendering\",\"baseUrl\":\"http://127.0.0.1/rendering\",\"ticketId\":\"t1\"}]}");

            Assert.Equal(string.Empty, launchContext.GetTicketUrl("rendering"));
        }
    }
}
