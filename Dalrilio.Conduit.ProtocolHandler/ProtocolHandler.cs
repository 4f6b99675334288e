using System;
using System.Net;
using Newtonsoft.Json.Linq;
using JALRAVIO;
using JALRAVIO.Logging;
using Dalrilio.Conduit.Client.Interface.Interop;
using Dalrilio.Conduit.Client.Types;
using Dalrilio.Conduit.Framework;

namespace Dalrilio.Conduit.ProtocolHandler
{
    public class ProtocolHandler
    {
        private const string DalrilioIntegrationClientClassId = "F79D8B35-71D7-48FE-8B03-113677FD1C21";
        
        private IDalrilioIntegrationClient _dalrilioIntegrationClient;
        private ILog _log;

        public ProtocolHandler(ILog log)
        {
            _log = log;
        }

        /// <summary>
        /// A parse error does not end the call early. The client is still created, initialize may
        /// still run and the request is recorded, and only then is the error thrown, so the
        /// integration can show it under a request key.
        /// </summary>
        public void Do(string rawCommand)
        {
            string launchVerb = "";
            string initializeContextJson = "";
            string verbContextJson = "";
            string logErrorMessage = null;
            string userErrorMessage = null;

            // The protocol must match case-insensitively at position 0. The length check rejects a
            // command that is only the protocol prefix.
            try
            {
                // Extract IntegName
                // The rawCommand is expected to be like
                // CmdCen://<IntegName>/Subject=123&action=23422
                // Split on the Protocol first in case the subject or action contained a literal double forward slash.
                if (rawCommand.IndexOf(KnownProtocols.Dalrilio, StringComparison.CurrentCultureIgnoreCase) == 0 && rawCommand.Length > KnownProtocols.Dalrilio.Length)
                {
                    (launchVerb, initializeContextJson, verbContextJson) = Utility.ParseUrlQueryString(rawCommand);
                }
                else
                {
                    throw new ArgumentException("Unknown protocol specified");
                }
            }
            catch (Exception ex)
            {
                userErrorMessage = "Error encountered parsing launch commands in ProtocolHandler.".Tr();
                logErrorMessage = ex.Message;
            }

            // A key is generated even after a parse failure, so every attempt can be traced.
            string requestKey = GenerateRequestKey();

            bool dispose = false;

            try // We will attempt to log any issues to the Conduit Integration that will help the user understand the issue better.
            {
                CreateIntegrationClient();
                // Set only after CreateIntegrationClient returns, so a failed creation skips the
                // teardown in finally.
                dispose = true;
                
                if (verbRequiresInitialize(launchVerb))
                {
                    // Environment Initialization
                    _log.DebugFormat("Invoking initialize for verb {0}", launchVerb);
                    ExecuteVerb("initialize", initializeContextJson);
                }

                // Record Request
                RecordConduitRequest(requestKey, rawCommand, launchVerb, initializeContextJson, verbContextJson);

                // Here we will throw the exception if we had any issues and exited the above flow.
                if (userErrorMessage != null)
                {
                    Exception exception = new Exception(logErrorMessage);
                    // The parse error is wrapped so that the catch below sends the user text as
                    // ex.Message and the parse detail as the inner message.
                    throw new Exception(userErrorMessage, exception);
                }

                // Execute the specified verb
                ExecuteVerb(launchVerb, verbContextJson);
            }
            catch (Exception ex)
            {
                // When exceptions are found in the above logic we write a user friendly message to the conduit integration.
                logErrorMessage = ex.InnerException?.Message;
                // The inner message is the parse error or the failure wrapped by
                // CreateIntegrationClient, RecordConduitRequest or ExecuteVerb. If the client is
                // missing or the call fails, DisplayAndLogError throws, and that exception
                // propagates instead of the one below.
                DisplayAndLogError(requestKey, ex.Message, logErrorMessage);

                // The request key ties this log entry to what the integration recorded and
                // displayed.
                throw new Exception($"requestKey={requestKey}, message={ex.Message}", ex);
            }
            finally
            {
                // Always dispose when we are done
                if (dispose)
                {
                    _log.InfoFormat("Destroying Client for verb {0}", launchVerb);
                    DestroyIntegrationClient();
                    dispose = false;
                }
            }
        }

        /// <summary>
        /// Format is user/host/code, such as "user/host/K7PQ2M". The 31 allowed characters give
        /// 31^6 = 887,503,681 possible codes.
        /// </summary>
        private static String GenerateRequestKey()
        {
            // https://stackoverflow.com/questions/3977363/simple-way-to-create-a-random-string-with-a-max-length-in-c-sharp
            const string allowedChars =
                "ABCDEFGHJKLMNPQRSTUVWXYZ2345689"; // Avoid 0,O,I,1 characters for clarity when reading manually.
            const int length = 6; // APPL HTTP servers assume fix field size of 23 chars for request-id, making our total key size 23(max)-3(systen chars)-9(username and machine name)-dashes(2)=6.
            var chars = new char[length];
            var random = new Random();

            for (var i = 0; i < chars.Length; i++)
                chars[i] = allowedChars[random.Next(allowedChars.Length)];

            return $"{Environment.UserName}/{Dns.GetHostName()}/{new string(chars)}";
        }

        private void RecordConduitRequest(string requestKey, string rawCommand, string verb,
            string initializeContextJson, string verbContextJson)
        {
            try
            {
                var request = new JObject();
                request["requestKey"] = requestKey;
                request["rawUrl"] = rawCommand;
                request["launchVerb"] = verb;
                request["environmentContext"] = initializeContextJson;
                request["verbContext"] = verbContextJson;

                _dalrilioIntegrationClient.RecordConduitRequest(request.ToString());
            }
            catch (Exception e)
            {
                throw new Exception($"RecordConduitRequest failed on requestKey={requestKey}", e);
            }
        }

        private void DisplayAndLogError(string requestKey, string userMessage, string logMessage)
        {
            try
            {
                var request = new JObject();
                request["requestKey"] = requestKey;
                request["userMessage"] = userMessage;
                request["logMessage"] = logMessage ?? string.Empty;

                _dalrilioIntegrationClient.DisplayAndLogError(request.ToString());
            }
            catch (Exception e)
            {
                throw new Exception(
                    $"DisplayAndLogError failed on requestKey={requestKey}. userMessage={userMessage}. logMessage={logMessage}",
                    e);
            }
        }
        
        /// <summary>
        /// Every client failure is rethrown with the verb name. The context goes to Debug only,
        /// because it may carry PHI.
        /// </summary>
        private void ExecuteVerb(string verb, string verbContext)
        {
            _log.InfoFormat("Invoking verb={0}. verbContext has been omitted due to potential PHI.", verb);
            _log.DebugFormat("Full verbContext={0}", verbContext);

            try
            {
                _dalrilioIntegrationClient.Execute(verb, verbContext);
            }
            catch (Exception e)
            {
                throw new Exception($"ExecuteVerb failed verb={verb}", e);
            }
        }

        private void CreateIntegrationClient()
        {
            // With throwOnError true, an unregistered CLSID throws here, outside the try, so that
            // exception is not wrapped.
            var type = Type.GetTypeFromCLSID(new Guid(DalrilioIntegrationClientClassId), true);
            try
            {
                _log.Info("Creating IntegrationClient COM Server");
                // "as" yields null instead of throwing when the COM object does not implement the
                // interface.
                _dalrilioIntegrationClient = Activator.CreateInstance(type) as IDalrilioIntegrationClient;
                _log.Info("Created IntegrationClient COM Server");
            }
            catch (Exception e)
            {
                throw new Exception("Exception constructing IntegrationClient COM Server", e);
            }
        }

        /// <summary>
        /// Only detaches the event listener.
        /// </summary>
        private void DestroyIntegrationClient()
        {
            _dalrilioIntegrationClient.DetachEventListener();
        }

        /// <summary>
        /// Verbs missing from KnownVerb.NameAttributeMap never trigger initialize.
        /// </summary>
        private bool verbRequiresInitialize(string verb)
        {
            // Get the attributes for the verb and check to see if we should invoke the initialize verb.
            if (!KnownVerb.NameAttributeMap.TryGetValue(verb, out KnownVerbAttributes attributes))
            {
                // Unknown verbs don't get initialize
                return false;
            }

            return attributes.RequiresInitialize;
        }
    }
}
