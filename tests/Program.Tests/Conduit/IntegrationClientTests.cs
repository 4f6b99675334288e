/*
 * Tests the integration client as a separate process reached through COM. One test starts the
 * client, obtains it by its CLSID, sends verbs through Execute and reads their effects from the
 * client's log. Another lets the ProtocolHandler start and drive the client from dalrilio URLs. A
 * third checks the object-safety options of an instance created in this process. Each
 * out-of-process test uses its own IntegrationClientProcess home and waits for the client to exit
 * before it reads the log.
 */
using System;
using System.Runtime.InteropServices;
using Dalrilio.Conduit.Client;
using Dalrilio.Conduit.Client.Interface.Interop;
using Xunit;

namespace Program.Tests.Conduit
{
    /// <summary>
    /// ClientRunning sees every client on the machine, so tests in this collection must not run at
    /// the same time.
    /// </summary>
    [Collection("IntegrationClient")]
    public class IntegrationClientTests
    {
        /// <summary>
        /// A JSON member spliced into each verb's argument object.
        /// </summary>
        private const string Env = "\"env\":{\"managementHost\":\"http://127.0.0.1/ticket\",\"profile\":\"radiology\"}";

        [Fact]
        public void VerbsReachTheAppShellThroughTheClientTheFactoryCreates()
        {
            using (var home = new IntegrationClientProcess())
            {
                // Disposing the returned Process releases only the handle; the client keeps
                // running.
                home.Start("IntegrationClient.exe", "").Dispose();
                IDalrilioIntegrationClient client = null;
                // Creating the instance fails until the started client is ready, so the test
                // retries for up to 30 seconds.
                Assert.True(IntegrationClientProcess.WaitUntil(() =>
                {
                    try
                    {
                        client = (IDalrilioIntegrationClient)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(IntegrationClientProcess.ClassId)));
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }, 30000));

                client.Execute("initialize", "{" + Env + "}");
                client.Execute("launch", "{" + Env + ",\"context\":{\"applicationId\":\"viewer\",\"patientId\":\"P1\"}}");
                client.Execute("launchdirect", "{" + Env + ",\"context\":{\"applicationId\":\"viewer\",\"studies\":[{\"studyInstanceUid\":\"1.2.3\",\"series\":[{\"seriesInstanceUid\":\"1.2.3.4\"}]}]}}");
                // Execute refuses launchbasic with E_INVALIDARG (0x80070057), although the
                // ProtocolHandler test accepts launchbasic as a URL verb.
                var unknown = Assert.ThrowsAny<Exception>(() => client.Execute("launchbasic", "{}"));
                Assert.Equal(unchecked((int)0x80070057), unknown.HResult);
                // quit ends the client process, which the wait below checks before the log is
                // read.
                client.Execute("quit", "");

                Assert.True(IntegrationClientProcess.WaitUntil(() => !IntegrationClientProcess.ClientRunning(), 20000));
                var log = home.ClientLog();
                Assert.Contains("Activated clinical context: {\"applications\":[{\"applicationId\":\"viewer\",\"clinicalData\":{\"patientId\":\"P1\"}}]}", log);
                // Checks only the start of the logged context, up to the series UID.
                Assert.Contains("Activated clinical context: {\"applications\":[{\"applicationId\":\"viewer\",\"clinicalData\":{\"studies\":[{\"studyInstanceUid\":\"1.2.3\",\"series\":[{\"seriesInstanceUid\":\"1.2.3.4\"", log);
            }
        }

        [Fact]
        public void ProtocolHandlerStartsTheRegisteredClientAndDrivesIt()
        {
            using (var home = new IntegrationClientProcess())
            {
                // No client is running yet, so the handler has to start the registered one. That
                // client is still running after the handler exits.
                home.RunProtocolHandler("dalrilio://launchbasic?applicationId=viewer&patientId=P2&managementHost=http://127.0.0.1/ticket");
                Assert.True(IntegrationClientProcess.ClientRunning());
                // launchContext holds percent signs that do not decode. The handler must still
                // exit within the wait, and the client logs a parse error.
                home.RunProtocolHandler("dalrilio://launch?launchContext=%%%");
                home.RunProtocolHandler("dalrilio://quit");

                Assert.True(IntegrationClientProcess.WaitUntil(() => !IntegrationClientProcess.ClientRunning(), 20000));
                var log = home.ClientLog();
                Assert.Contains("\"clinicalData\":{\"patientId\":\"P2\"}", log);
                Assert.Contains("Error encountered parsing launch commands in ProtocolHandler.", log);
            }
        }

        [Fact]
        public void ClientIsNotMarkedSafeForScriptingOrInitialization()
        {
            using (var client = new DalrilioIntegrationClient())
            {
                var riid = typeof(IDalrilioIntegrationClient).GUID;
                // Discards the supported options and keeps only the enabled ones.
                client.GetInterfaceSafetyOptions(ref riid, out _, out var enabled);
                Assert.Equal(0, enabled);
                // A nonzero HRESULT means the request to enable option bits 1 and 2 is refused.
                Assert.NotEqual(0, client.SetInterfaceSafetyOptions(ref riid, 3, 3));
            }
        }
    }
}
