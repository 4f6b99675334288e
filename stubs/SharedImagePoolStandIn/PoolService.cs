// Stand-in for the shared image pool service: answers tab-separated UTF-8 commands on two named pipes, one command per
// connection; the reply is written and the connection closed (byte mode: Mono's pipes have no message mode).
//   Dalrilio.UniversalBridge:        lookupPooledResources <loaderPath>...   {"data":[{itemUidString, poolId, poolPipe,
//                                                                             studyInstanceUid, seriesInstanceUid, status} or {error, status}]}
//                                    reclaim-memory                           {"reclaimedInstances": n} (drops the cached headers)
//   Dalrilio.UniversalBridge.Pools:  getPart10Files <poolId>... [--instances=<sop uids, comma-separated>]
//                                                                            {"data":[{studyInstanceUid, seriesInstanceUid, seriesPath}]}
//                                    queryMetadata <poolId>... [--fields=<tags>] [--filter=<json {tag: value}>]
//                                                                            {"data":[{tag: value, ...} per instance]}
//                                    releaseResources <poolId>...            {"data":[{poolId, status: "released"}]}
// Tags are 8 hex digits (e.g. 0020000D). A pool is held from its lookup until it is released.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace SharedImagePoolStandIn
{
    public class PoolService
    {
        public const string BRIDGE_PIPE = "Dalrilio.UniversalBridge";
        public const string POOL_PIPE = "Dalrilio.UniversalBridge.Pools";
        private readonly object _lock = new object();
        private readonly Dictionary<string, string> _loaderPools = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _poolFolders = new Dictionary<string, string>();
        private readonly HashSet<string> _heldPools = new HashSet<string>();
        private readonly Dictionary<string, List<Dictionary<string, string>>> _headers = new Dictionary<string, List<Dictionary<string, string>>>();

        public PoolService(Dictionary<string, string> loaderFolders)
        {
            foreach (var loader in loaderFolders)
            {
                var poolId = "pool-" + (_poolFolders.Count + 1);
                _loaderPools[loader.Key] = poolId;
                _poolFolders[poolId] = loader.Value;
            }
        }

        public void Start()
        {
            new Thread(() => Serve(BRIDGE_PIPE)) { IsBackground = true }.Start();
            new Thread(() => Serve(POOL_PIPE)) { IsBackground = true }.Start();
        }

        private void Serve(string pipeName)
        {
            var buffer = new byte[65536];
            var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
            while (true)
            {
                pipe.WaitForConnection();
                // The next instance keeps the pipe listening while this connection is answered and closed.
                var next = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
                try
                {
                    var command = Encoding.UTF8.GetString(buffer, 0, pipe.Read(buffer, 0, buffer.Length));
                    Console.WriteLine("{0}: {1}", pipeName, command.Replace('\t', ' '));
                    var reply = Encoding.UTF8.GetBytes(Answer(command.Split('\t')));
                    pipe.Write(reply, 0, reply.Length);
                    pipe.Flush();
                }
                catch (IOException e)
                {
                    Console.WriteLine("{0}: {1}", pipeName, e.Message);
                }
                pipe.Dispose();
                pipe = next;
            }
        }

        private string Answer(string[] words)
        {
            var ids = words.Skip(1).Where(w => !w.StartsWith("--")).ToList();
            var options = words.Skip(1).Where(w => w.StartsWith("--") && w.Contains("="))
                .ToDictionary(w => w.Substring(2, w.IndexOf('=') - 2), w => w.Substring(w.IndexOf('=') + 1));
            var data = new JArray();
            lock (_lock)
            {
                switch (words[0])
                {
                    case "lookupPooledResources":
                        foreach (var loader in ids)
                        {
                            data.Add(LookUp(loader));
                        }
                        break;
                    case "reclaim-memory":
                        var count = _headers.Values.Sum(h => h.Count);
                        _headers.Clear();
                        return new JObject { ["reclaimedInstances"] = count }.ToString();
                    case "getPart10Files":
                        var instances = options.ContainsKey("instances") ? options["instances"].Split(',') : null;
                        foreach (var poolId in ids.Where(_heldPools.Contains))
                        {
                            var files = Headers(poolId).Where(h => instances == null || instances.Contains(Value(h, "00080018"))).ToList();
                            if (files.Count > 0)
                            {
                                data.Add(new JObject { ["studyInstanceUid"] = Value(files[0], "0020000D"), ["seriesInstanceUid"] = Value(files[0], "0020000E"), ["seriesPath"] = _poolFolders[poolId] });
                            }
                        }
                        break;
                    case "queryMetadata":
                        var fields = options.ContainsKey("fields") ? options["fields"].ToUpperInvariant().Split(',') : null;
                        var filter = options.ContainsKey("filter") ? JObject.Parse(options["filter"]) : new JObject();
                        foreach (var header in ids.Where(_heldPools.Contains).SelectMany(Headers))
                        {
                            if (filter.Properties().All(p => Value(header, p.Name.ToUpperInvariant()) == (string)p.Value))
                            {
                                data.Add(new JObject(header.Where(e => fields == null || fields.Contains(e.Key)).Select(e => new JProperty(e.Key, e.Value))));
                            }
                        }
                        break;
                    case "releaseResources":
                        foreach (var poolId in ids.Where(_heldPools.Remove))
                        {
                            _headers.Remove(poolId);
                            data.Add(new JObject { ["poolId"] = poolId, ["status"] = "released" });
                        }
                        break;
                    default:
                        return new JObject { ["error"] = new JObject { ["message"] = "Unknown command " + words[0] } }.ToString();
                }
            }
            return new JObject { ["data"] = data }.ToString();
        }

        private JObject LookUp(string loader)
        {
            string poolId;
            if (!_loaderPools.TryGetValue(loader, out poolId))
            {
                return new JObject { ["error"] = new JObject { ["message"] = "No pool for loader " + loader }, ["status"] = "notFound" };
            }
            _heldPools.Add(poolId);
            var first = Headers(poolId).FirstOrDefault() ?? new Dictionary<string, string>();
            return new JObject
            {
                ["itemUidString"] = Value(first, "0020000E"),
                ["poolId"] = poolId,
                ["poolPipe"] = @"\\.\pipe\" + POOL_PIPE,
                ["studyInstanceUid"] = Value(first, "0020000D"),
                ["seriesInstanceUid"] = Value(first, "0020000E"),
                ["status"] = "loaded"
            };
        }

        private List<Dictionary<string, string>> Headers(string poolId)
        {
            List<Dictionary<string, string>> headers;
            if (!_headers.TryGetValue(poolId, out headers))
            {
                headers = Directory.GetFiles(_poolFolders[poolId]).OrderBy(f => f).Select(DicomHeader.Read).Where(h => h != null).ToList();
                _headers[poolId] = headers;
            }
            return headers;
        }

        private static string Value(Dictionary<string, string> header, string tag)
        {
            string value;
            return header.TryGetValue(tag, out value) ? value : null;
        }
    }
}
