// Stand-in for the AppShell clinical host (COM server of type library Interop.AppShellIntegration, CLSID BE0A2558-...),
// which can't be had here. A plain in-process host that answers its caller as the host does: each asynchronous call
// returns its token at once and reports completion later, on another thread, through the event sink it was handed.
// Its server side keeps the clinical context last activated and answers queries from it.
// AppShellWrapper creates it instead of the COM object when the appSettings key "AppShellType" names this type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Interop.AppShellIntegration
{
    public class FakeAppShell : IAppShell
    {
        private readonly object _lock = new object();
        private readonly List<IAppShellPatientContext> _patientContexts = new List<IAppShellPatientContext>();

        public FakeAppShell()
        {
            Last = this;
        }

        /// <summary>The host created last (created by the caller through the setting), for tests and runs to steer and read.</summary>
        public static FakeAppShell Last { get; private set; }

        /// <summary>False: logons are taken but never answered, as by a host that can't reach its server.</summary>
        public bool AnswerLogon { get; set; } = true;

        public string VspTicketUrl { get; private set; }

        public bool LoggedOn { get; private set; }

        /// <summary>The integration profile and clinical context (JSON) last activated on the server.</summary>
        public string Profile { get; private set; }

        public string ClinicalContext { get; private set; }

        public IAppShellEvents Events { get; set; }

        public IAppShellWindowManager WindowManager { get; } = new FakeWindowManager();

        public IEnumerable<IAppShellPatientContext> PatientContexts
        {
            get
            {
                lock (_lock)
                {
                    return _patientContexts.ToArray();
                }
            }
        }

        public string LogonWithVspTicketAsync(string vspTicketUrl)
        {
            VspTicketUrl = vspTicketUrl;
            if (!AnswerLogon)
            {
                return Guid.NewGuid().ToString();
            }
            return Later(token =>
            {
                LoggedOn = !string.IsNullOrEmpty(vspTicketUrl);
                Events?.OnLogonComplete(new AsyncResponse(token, LoggedOn ? AppShellResponseCode.SUCCESS : AppShellResponseCode.CALLBACK_FN_CALL_FAILED));
            });
        }

        public string InvokeCerebellumOnServerFn(string command, string param1, string param2)
        {
            return Later(token =>
            {
                string result = null;
                var code = AppShellResponseCode.SUCCESS;
                try
                {
                    result = RunOnServer(command, param1, param2);
                }
                catch (Exception)
                {
                    code = AppShellResponseCode.CALLBACK_FN_CALL_FAILED;
                }
                Events?.OnCerebellumFnComplete(new AsyncResponse(token, code), result);
            });
        }

        public string CreatePatientContextAsync(AppShellPair[] studyAndArchives, AppShellPair[] dicomOverrides, bool reserved, IAppShellPatientContextEvents events)
        {
            return Later(token =>
            {
                var context = new FakePatientContext(this, Guid.NewGuid().ToString(), events);
                lock (_lock)
                {
                    _patientContexts.Add(context);
                }
                events.OnCreated(context.Id);
                Events?.OnCreatePatientContextComplete(new AsyncResponse(token, AppShellResponseCode.SUCCESS), context.Id, context);
                events.OnActivated(context.Id);
            });
        }

        internal void Remove(IAppShellPatientContext context)
        {
            lock (_lock)
            {
                _patientContexts.Remove(context);
            }
        }

        /// <summary>Returns a new token at once and runs the answer for it later on another thread.</summary>
        internal static string Later(Action<string> answer)
        {
            var token = Guid.NewGuid().ToString();
            Task.Run(() => answer(token));
            return token;
        }

        private string RunOnServer(string command, string param1, string param2)
        {
            if (!LoggedOn)
            {
                throw new InvalidOperationException("Not logged on");
            }
            switch (command)
            {
                case "ActivateClinicalContext":
                    JObject.Parse(param2);
                    Profile = param1;
                    ClinicalContext = param2;
                    return string.Empty;
                case "GetApplicationsInCurrentClinicalContext":
                    return ApplicationsIn(ClinicalContext).ToString(Formatting.None);
                default:
                    throw new NotSupportedException(command);
            }
        }

        // Each application of the context with the studies and series it names; a search context names none.
        private static JArray ApplicationsIn(string clinicalContext)
        {
            var applications = new JArray();
            var context = clinicalContext == null ? new JObject() : JObject.Parse(clinicalContext);
            foreach (var application in context["applications"] ?? new JArray())
            {
                var studies = new JArray();
                foreach (var study in application["clinicalData"]?["studies"] ?? new JArray())
                {
                    var series = (study["series"] ?? new JArray()).Select(s => s["seriesInstanceUid"]).Where(uid => uid != null);
                    studies.Add(new JObject { ["studyInstanceUid"] = study["studyInstanceUid"], ["seriesInstanceUids"] = new JArray(series) });
                }
                applications.Add(new JObject
                {
                    ["applicationName"] = application["applicationId"],
                    ["applicationLocalizedDisplayText"] = application["applicationId"],
                    ["studies"] = studies
                });
            }
            return applications;
        }
    }
}
