/*
 * Turns a launch URI into a verb and JSON strings, and turns launch context JSON into
 * ClinicalContext objects. ParseUrlQueryString takes the verb from the URI host and builds an
 * "env" object from managementHost and profile. It then adds a "context", either by expanding a
 * launchbasic query through ParseLaunchBasicVerb or by decoding a base64 launchContext parameter.
 * ParseLaunchBasicVerb reads values through GetAll, which splits comma-joined query values, and
 * prunes most of its results with JsonHelper.RemoveEmptyChildren. The two Prepare methods convert
 * a context token into a single-application ClinicalContext, holding SearchClinicalData for plain
 * key/values or ExplicitClinicalData for a study tree.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using JALRAVIO.Logging;
using Dalrilio.Conduit.Client.Types;
 
namespace Dalrilio.Conduit.Framework
{
    /// <summary>
    /// Static extension class for making it easy to parse all query string parameters regardless of number supplied
    /// </summary>
    public static class MyExtensions
    {
        /// <summary>
        /// Returns every value of a query key as a separate string; a missing key gives an empty
        /// array, never null.
        /// </summary>
        public static string[] GetAll(this NameValueCollection query, string name)
        {
            List<string> list = new List<string>();
            var values = query.Get(name);
            if (values != null)
            {
                // NameValueCollection.Get joins repeated keys with commas, so "?k=1&k=2" and
                // "?k=1,2" both yield ["1","2"]; a value that itself contains a comma is split
                // too.
                list.AddRange(values.Split(','));
            }
            return list.ToArray();
        }
    }
 
    /// <summary>
    /// JsonHelper class for cleaning up the json to send to Conduit
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// Cleans up the json by removing empty elements and empty child elements
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static JToken RemoveEmptyChildren(JToken token)
        {
            // Objects and arrays are rebuilt into new containers with their empty members dropped;
            // any other token is returned unchanged.
            if (token.Type == JTokenType.Object)
            {
                JObject copy = new JObject();
                foreach (JProperty prop in token.Children<JProperty>())
                {
                    JToken child = prop.Value;
                    // Children with content are cleaned first, so pruning works bottom-up: in
                    // {"a":{"b":null},"c":"x"} the inner object becomes {} and is then dropped,
                    // leaving {"c":"x"}.
                    if (child.HasValues)
                    {
                        child = RemoveEmptyChildren(child);
                    }
                    // The check runs after cleaning, so containers emptied by the recursive call
                    // are removed as well.
                    if (!IsEmpty(child))
                    {
                        copy.Add(prop.Name, child);
                    }
                }
                return copy;
            }
            else if (token.Type == JTokenType.Array)
            {
                // Arrays follow the same rule, so [null,"",1] becomes [1], and kept items stay in
                // their original order.
                JArray copy = new JArray();
                foreach (JToken item in token.Children())
                {
                    JToken child = item;
                    if (child.HasValues)
                    {
                        child = RemoveEmptyChildren(child);
                    }
                    if (!IsEmpty(child))
                    {
                        copy.Add(child);
                    }
                }
                return copy;
            }
            // The top-level token is never dropped itself, so {"b":null} comes back as {}.
            return token;
        }
 
        private static bool IsEmpty(JToken token)
        {
            // Null, empty arrays, empty objects and zero-length strings count as empty; whitespace
            // strings, 0 and false are kept.
            return (token.Type == JTokenType.Null) ||
                   (token.Type == JTokenType.Array && !token.HasValues) ||
                   (token.Type == JTokenType.Object && !token.HasValues) ||
                   (token.Type == JTokenType.String && token.ToString() == String.Empty);
        }
    }
 
    /// <summary>
    /// Utility class used to provide static methods of some value for the command line and future uses
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Logger instantiation
        /// </summary>
        static ILog _log = new Log(typeof(Utility));
 
        /// <summary>
        /// Attempts to parse the querystring of a launch verb to produce everything these will contain
        /// It supports basic launch, launchdirect and launch deterministic(aka launch postcontext).
        /// </summary>
        /// <param name="queryItems"></param>
        /// <returns></returns>
        public static Tuple<string, JToken> ParseLaunchBasicVerb(NameValueCollection queryItems)
        {
            // The keys are tried in a fixed order: patientId, then studyInstanceUid, then
            // accessionNumber, then the indexed study/series/sop keys. The first one present
            // decides the verb, and applicationId may be null.
            var appId = queryItems.Get("applicationId");
 
            _log.Info("Parsing launchBasic queryItems");
            JToken verbContext;
 
            var patientId = queryItems.Get("patientId");
            // A patientId wins even when study or accession keys are also present.
            if (!string.IsNullOrEmpty(patientId))
            {
                // Pruning drops context members that serialize as null or as empty strings, such
                // as an absent applicationId.
                verbContext = JsonHelper.RemoveEmptyChildren(JObject.FromObject(new LaunchContext()
                {
                    ApplicationId = appId,
                    PatientId = patientId
                }));
                return new Tuple<string, JToken>("launch", verbContext);
            }
 
            var studyInstanceUids = queryItems.GetAll("studyInstanceUid");
            // Each comma-separated or repeated UID becomes one study with no series, so "1,2"
            // gives two StudyContext entries.
            if (studyInstanceUids.Length > 0)
            {
                _log.InfoFormat(
                    "Constructing verbContext for {0} studies by studyInstanceUid",
                    studyInstanceUids.Length);
 
                LaunchDirectContext directContext = new LaunchDirectContext();
                directContext.ApplicationId = appId;
                directContext.Studies = new StudyContext[studyInstanceUids.Length];
 
                for (int i = 0; i < studyInstanceUids.Length; i++)
                {
                    directContext.Studies[i] = new StudyContext()
                    {
                        StudyInstanceUid = studyInstanceUids[i]
                    };
                }
 
                verbContext = JsonHelper.RemoveEmptyChildren(JObject.FromObject(directContext));
                return new Tuple<string, JToken>("launchdirect", verbContext);
            }
 
            var accessionNumbers = queryItems.GetAll("accessionNumber");
            if (accessionNumbers.Length > 0)
            {
                _log.InfoFormat(
                    "Constructing verbContext for {0} studies by accessionNumber",
                    accessionNumbers.Length);
                // Unlike study UIDs, the accession path accepts exactly one value; "A,B" throws
                // here.
                if (accessionNumbers.Length > 1)
                    throw new ArgumentException(string.Format("Too many accession numbers provided. Allowed = 1, Count = {0}", accessionNumbers.Length));
 
                verbContext = JsonHelper.RemoveEmptyChildren(JObject.FromObject(new LaunchContext()
                {
                    ApplicationId = appId,
                    AccessionNumber = accessionNumbers[0]
                }));
                return new Tuple<string, JToken>("launch", verbContext);
            }
 
            // Indexed keys form a tree: studyInstanceUid_0, then seriesInstanceUid_0_0 under that
            // study, then sopInstanceUid_0_0_0 under that series.
            _log.Info("Constructing verbContext for dynamic multistudy/multiseries/multisop");
 
            // Depending on how many parameters provided in the query
            // us a pattern to explicitly find out the number of series, studies and sop instances in the call
            LaunchDirectContext launchDirectContext = new LaunchDirectContext();
            launchDirectContext.ApplicationId = appId;
            List<StudyContext> studies = new List<StudyContext>();
 
            int studynum = 0;
            // Indices are scanned from 0, and each loop stops at the first missing or whitespace
            // value, so with only studyInstanceUid_0 and studyInstanceUid_2 present, only study 0
            // is read.
            while (true)
            {
                string studyName = string.Format("studyInstanceUid_{0}", studynum);
                string studyValue = queryItems.Get(studyName);
                if (string.IsNullOrWhiteSpace(studyValue)) break;
                List<SeriesContext> series = new List<SeriesContext>();
                {
                    int seriesnum = 0;
                    while (true)
                    {
                        string seriesName = string.Format("seriesInstanceUid_{0}_{1}", studynum, seriesnum);
                        string seriesValue = queryItems.Get(seriesName);
                        if (string.IsNullOrWhiteSpace(seriesValue)) break;
 
                        List<InstanceContext> sops = new List<InstanceContext>();
                        int sopnum = 0;
                        while (true)
                        {
                            string sopName = string.Format("sopInstanceUid_{0}_{1}_{2}", studynum, seriesnum, sopnum);
                            string sopValue = queryItems.Get(sopName);
                            if (string.IsNullOrWhiteSpace(sopValue)) break;
                            InstanceContext instanceCtx = new InstanceContext();
                            instanceCtx.SopInstanceUid = sopValue;
                            sops.Add(instanceCtx);
                            sopnum++;
                        }
 
                        SeriesContext seriesCtx = new SeriesContext();
                        seriesCtx.SeriesInstanceUid = seriesValue;
                        // An empty list is stored as null rather than as an empty array;
                        // PrepareClinicalContextForDirectLaunch treats null Instances and Series
                        // as none.
                        seriesCtx.Instances = (sops.Count == 0) ? null : sops.ToArray();
                        series.Add(seriesCtx);
                        seriesnum++;
                    }
 
                    StudyContext studyCtx = new StudyContext();
                    studyCtx.StudyInstanceUid = studyValue;
                    studyCtx.Series = (series.Count == 0) ? null : series.ToArray();
                    studies.Add(studyCtx);
                }
                studynum++;
            }
 
            // This is reached with studies only when studyInstanceUid_0 is present.
            if (studies.Count > 0)
            {
                launchDirectContext.Studies = studies.ToArray();
                var obj = JObject.FromObject(launchDirectContext);
                return new Tuple<string, JToken>("launchdirect", obj);
            }
 
            // Raised for a query with none of the recognised keys, for example one holding only
            // applicationId.
            throw new ArgumentException("Insufficient details provided to construct verbContext");
        }
 
        /// <summary>
        /// Parses the url querystring to retrieve the needed arguments to launch Conduit
        /// </summary>
        /// <param name="rawCommand"></param>
        /// <returns></returns>
        public static Tuple<string, string, string> ParseUrlQueryString(string rawCommand)
        {
            string verb = "";
            string rootContext = "";
            string verbContext = "";
 
            _log.DebugFormat("URI is: {0}", rawCommand);
            // Throws UriFormatException if rawCommand is not an absolute URI.
            var uri = new Uri(rawCommand);
            verb = uri.Host;
            if (string.IsNullOrEmpty(verb))
                throw new ArgumentNullException("Verb cannot be blank");
 
            // Values come back URL-decoded, and Get returns null for a missing key.
            NameValueCollection queryItems = HttpUtility.ParseQueryString(uri.Query);
 
            EnvironmentContext context = new EnvironmentContext();
            context.ManagementHost = queryItems.Get("managementHost");
            context.Profile = queryItems.Get("profile");
 
            // rootContext carries only the environment block, as {"env":{...}}, while obj below
            // starts with the same block and may also gain a "context" property.
            rootContext = (new JObject() {
                    { "env",  JObject.FromObject(context) }
                }).ToString();
 
            JObject obj = new JObject();
            obj.Add("env", JObject.FromObject(context));
            // string.Compare here is case-sensitive, so only the exact text "launchbasic" takes
            // this path.
            if (string.Compare(verb, "launchbasic") == 0)
            {
                // The launchbasic verb is replaced by the expanded "launch" or "launchdirect";
                // exceptions from the expansion propagate to the caller.
                verb = string.Empty;
                // Process into a launch/launchdirect verb and context
                Tuple<string, JToken> expandedVerb = ParseLaunchBasicVerb(queryItems);
                if (expandedVerb != null)
                {
                    verb = expandedVerb.Item1;
                    obj.Add("context", expandedVerb.Item2);
                }
            }
            else
            {
                // For any other verb the context is optional: without a launchContext parameter,
                // the verb context holds only "env".
                var launchContext = queryItems.Get("launchContext");
                if (launchContext != null)
                {
                    // The parameter is base64 of UTF-8 text; invalid base64 throws here, and
                    // invalid JSON throws at JObject.Parse.
                    var verbContextStr = Encoding.UTF8.GetString(Convert.FromBase64String(launchContext));
                    // This allows a bare member list: decoded text "patientId":"P" is wrapped into
                    // {"patientId":"P"} before parsing.
                    if (!verbContextStr.StartsWith("{"))
                    {
                        verbContextStr = "{" + verbContextStr + "}";
                    }
                    JObject verbContextObject = JObject.Parse(verbContextStr);
                    // A payload already shaped {"context":{...}} is unwrapped so "context" is not
                    // nested twice; any other payload is used whole.
                    var verbContextToken = verbContextObject["context"] != null ? verbContextObject["context"] : verbContextObject;
                    obj.Add("context", verbContextToken);
                }
            }
 
            // The returned verb context holds "env" and, when one was built, "context".
            verbContext = obj.ToString();
 
            // Info-level logs carry only the verb, host and profile; the full verb context goes to
            // debug level only.
            _log.InfoFormat("Full URI has been omitted due to potential PHI. Initial verb:{0} ManagementHost:{1} Profile:{2}", verb, context.ManagementHost, context.Profile);
            _log.InfoFormat("Initialize={0}; Verb={1}; verbContext has been omitted due to potential PHI.", rootContext, verb);
            _log.DebugFormat("Full verbContext: {0}", verbContext);
 
            return new Tuple<string, string, string>(verb, rootContext, verbContext);
        }
 
        /// <summary>
        /// Takes published launchContext json token and converts it to a Dalrilio.Conduit.Framework.ClinicalContext object which can be used by Conduit
        /// </summary>
        /// <param name="launchContext"></param>
        /// <returns></returns>
        public static ClinicalContext PrepareClinicalContextForLaunch(JToken launchContext)
        {
            // Stays null when the token has no applicationId property.
            string applicationId = null;
            SearchClinicalData searchData = new SearchClinicalData();
            foreach (JToken item in launchContext)
            {
                // launchContext must be a JSON object; a child that is not a property fails this
                // cast.
                JProperty jitem = (JProperty)item;
                if (jitem.Name == "applicationId") // otherwise it is part of the launchContext which has no keyword
                {
                    applicationId = jitem.Value.ToString();
                }
                else
                {
                    // Every other property becomes a search key with its value as text, so nested
                    // objects or arrays pass as their JSON string. A "studies" property makes
                    // AddSearchParameter throw, and a repeated name keeps the last value.
                    searchData.AddSearchParameter(jitem.Name, jitem.Value.ToString());
                }
            }
 
            // The result always holds exactly one application.
            ClinicalContext clinicalContext = new Framework.ClinicalContext();
            clinicalContext.Applications.Add(new Framework.ClinicalApplication());
            clinicalContext.Applications[0].ApplicationId = applicationId;
            clinicalContext.Applications[0].ClinicalData = searchData;
            return clinicalContext;
        }
 
        /// <summary>
        /// When using LaunchDirect, Conduit requires the 'studies' section to be returned as well. This is because 'LaunchDirect' is the only way to directly
        /// navigate Conduit to a study.
        /// </summary>
        /// <param name="launchContextToken"></param>
        /// <returns></returns>
        public static ClinicalContext PrepareClinicalContextForDirectLaunch(JToken launchContextToken)
        {
            // Reads the same LaunchDirectContext type that ParseLaunchBasicVerb serializes for the
            // launchdirect verb.
            LaunchDirectContext launchContext = JALRAVIO.Common.JsonHelper.Deserialize<LaunchDirectContext>(launchContextToken.ToString());
            if (launchContext == null)
                throw new ArgumentException("Missing context for LaunchDirect");
            // A study list is required; an empty list passes and yields ExplicitClinicalData with
            // no studies.
            if (launchContext.Studies == null)
                throw new ArgumentException("Invalid context specified for LaunchDirect - missing studies");
 
            ExplicitClinicalData exd = new ExplicitClinicalData();
            foreach (StudyContext sc in launchContext.Studies)
            {
                ExplicitClinicalStudy study = new ExplicitClinicalStudy();
                study.StudyInstanceUid = sc.StudyInstanceUid;
                // The study is added before its series are filled, and later changes reach it
                // through the same object reference.
                exd.Studies.Add(study);
 
                // Null series or instance arrays, which ParseLaunchBasicVerb uses to mean none,
                // leave the matching list empty.
                if (sc.Series != null)
                {
                    foreach (SeriesContext ss in sc.Series)
                    {
                        ExplicitClinicalSeries series = new ExplicitClinicalSeries()
                        {
                            SeriesInstanceUid = ss.SeriesInstanceUid
                        };
 
                        if (ss.Instances != null)
                        {
                            foreach (InstanceContext inst in ss.Instances)
                            {
                                series.SopInstances.Add(new ExplicitClinicalSopInstance()
                                {
                                    SopInstanceUid = inst.SopInstanceUid
                                });
                            }
                        }
 
                        study.Series.Add(series);
                    }
                }
            }
 
            // Same single-application shape as PrepareClinicalContextForLaunch, but it holds
            // ExplicitClinicalData so the full study tree is carried.
            ClinicalContext clinicalContext = new Framework.ClinicalContext();
            clinicalContext.Applications.Add(new Framework.ClinicalApplication());
            clinicalContext.Applications[0].ApplicationId = launchContext.ApplicationId;
            clinicalContext.Applications[0].ClinicalData = exd;
            return clinicalContext;
        }
    }
}
