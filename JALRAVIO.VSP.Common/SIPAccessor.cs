using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JALRAVIO.VSP.Common
{
    /// <summary>
    /// Client for the shared image pool service over named pipes. Pools are looked up when the
    /// object is built and released on Dispose or finalization. Every command is a tab-separated
    /// line: the command name, then the pool ids in lookup order, then any options.
    /// </summary>
    public class SIPAccessor : IDisposable
    {
        /// <summary>
        /// Lookup and reclaim-memory go to this fixed pipe. Commands for specific pools go to the
        /// pipe named in the lookup response instead.
        /// </summary>
        const string PIPENAME = "Dalrilio.UniversalBridge";

        private string poolPipeName;

        private PoolDetails poolDetails;

        private JsonSerializerSettings jsonSerializerSettings;

        private List<string> poolIds = new List<string>();

        /// <summary>
        /// Reclaim System Memory using the C++ Cache and Memory Manager
        /// Communication is currently done through the Shared Image Pool Pipe
        /// </summary>
        /// <returns>The response from the pipe, or empty</returns>
        public static String ReclaimMemory()
        {
            string response;
            // GetResponseFromNamedPipe already turns its own failures into an empty string. This
            // catch covers anything beyond that, so callers always get a string back and never an
            // exception.
            try
            {
                response = GetResponseFromNamedPipe(PIPENAME, "reclaim-memory");
            }
            catch (Exception)
            {
                Globals.Logger.Warn("Unable to send reclaim-memory command to SharedImagePool service");
                response = String.Empty;
            }
            return (response);
        }

        /// <summary>
        /// Throws when no path is given, and again later when the pools found span more than one
        /// study. A null list fails on Count.
        /// </summary>
        public SIPAccessor(List<string> dalrilioLoaderPaths)
        {
            if(dalrilioLoaderPaths.Count == 0)
            {
                throw new Exception("Atleast one DalrilioLoader Path must be specified.");
            }

            // These settings are used only to read the lookup response. GetPoolResponse serializes
            // with the default settings.
            jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                NullValueHandling = NullValueHandling.Ignore
            };

            poolIds = new List<string>();
            poolDetails = new PoolDetails();
            // The lookup must come before the study check, because the check reads poolDetails and
            // may release the pools just acquired. If the lookup fails, poolDetails stays empty
            // and the check passes with no pools.
            LookUpPooledResources(dalrilioLoaderPaths);
            
            VerifyAllPoolsInSameStudy();
        }

        /// <summary>
        /// Sends releaseResources over the pipe, so finalization can block for up to the 5 second
        /// connect timeout.
        /// </summary>
        ~SIPAccessor()
        {
            ReleaseResources();
        }

        /// <summary>
        /// Release the pooled resources now instead of at finalization
        /// </summary>
        public void Dispose()
        {
            ReleaseResources();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Get the list of poolids that were returned from a successful call to LookUpPooledResources
        /// </summary>
        /// <returns>A list of PoolId's</returns>
        public  List<string> GetAllPoolIds()
        {
            // Returns the live list, so changes made by the caller alter the ids sent with later
            // commands.
            return poolIds;
        }


        /// <summary>
        /// Get the collection of poolinfo items that 
        /// are returned from a successful call to LookUpPooledResources
        /// </summary>
        /// <returns> A JSon string of PoolDetails</returns>
        public string GetPoolResponse()
        {
            return JsonConvert.SerializeObject(poolDetails);
        }


        /// <summary>
        /// Returns null when the pipe gives no reply or the reply has no "data" property. For
        /// example, ids A and B with instances X send getPart10Files\tA\tB\t--instances=X.
        /// </summary>
        public List<Part10FileData> GetPart10Files(string instances="")
        {
            string cmd = "getPart10Files";
            foreach (string id in poolIds)
            {
                cmd += "\t" + id;
            }

            if (!string.IsNullOrEmpty(instances))
            {
                cmd += "\t--instances=" + instances;
            }

            // If the lookup found no pools, poolPipeName is null, the pipe call fails inside its
            // own catch, and this method returns null.
            string response = GetResponseFromNamedPipe(poolPipeName, cmd);

            Globals.Logger.DebugFormat("Pipe: {0}, Command: {1}, Response: {2}", poolPipeName, cmd, response);

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            // A reply that is not JSON throws here. It is not caught in this method.
            JObject jResponse = JObject.Parse(response);
            if (jResponse["data"] != null)
            {
                return JsonConvert.DeserializeObject<List<Part10FileData>>(jResponse["data"].ToString());
            }
            return null;
        }

        // fields are required dicom tags used in search, filter is optional search result criteria
        // filter in JSON format 
        public String QueryMetadata(string fields, string filter="")
        {
            // Fields and filter are appended unescaped, so they must not contain tabs, which
            // separate the fields of a command.
            String cmd = "queryMetadata";
            foreach (String id in poolIds)
            {
                cmd += "\t" + id;
            }

            if (!String.IsNullOrEmpty(fields))
            {
                cmd += "\t--fields=" + fields;
            }

            if (!String.IsNullOrEmpty(filter))
            {
                cmd += "\t--filter=" + filter;
            }

            String response = GetResponseFromNamedPipe(poolPipeName, cmd);

            Globals.Logger.DebugFormat("Pipe: {0}, Command: {1}, Response: {2}", poolPipeName, cmd, response);

            return response;
        }


        /// <summary>
        /// Send command to the named pipe as a client and receive the response
        /// </summary>
        /// <param name="pipename">Named pipe name</param>
        /// <param name="command">command to send to the pipe</param>
        private static string GetResponseFromNamedPipe(string pipename, string command)
        {
            try
            {
                
                // Message read mode lets the loop below collect exactly one reply, 1024 bytes at a
                // time, until IsMessageComplete.
                using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", pipename, PipeDirection.InOut, PipeOptions.None))
                {
                    pipe.Connect(5000);
                    // ReadMode can only be set on a connected pipe, so this must come after
                    // Connect.
                    pipe.ReadMode = PipeTransmissionMode.Message;
                    byte[] cmd = Encoding.UTF8.GetBytes(command);
                    pipe.Write(cmd, 0, cmd.Length);
                    MemoryStream builder = new MemoryStream();
                    byte[] responseData = new byte[1024];
                    do
                    {
                        int readLen = pipe.Read(responseData, 0, responseData.Length);
                        builder.Write(responseData, 0, readLen);
                    } while (!pipe.IsMessageComplete);

                    // Decoding happens only after the whole message is collected, so a multi-byte
                    // UTF-8 character split across two reads stays intact.
                    return Encoding.UTF8.GetString(builder.ToArray());
                }
            }
            catch (Exception)
            {
                Globals.Logger.ErrorFormat("Unable to get response from Pipe: {0}, Command: {1}", pipename, command);
            }
            return string.Empty;
        }

        /// <summary>
        /// Send command lookupPooledResources to the pipe and keep the pool ids and pipename from the response
        /// </summary>
        /// <param name="dalrilioLoaderPaths">full paths of DalrilioLoader exe</param>
        private void LookUpPooledResources(List<string> dalrilioLoaderPaths)
        {
            // For example, paths P1 and P2 give lookupPooledResources\tP1\tP2.
            string command = "lookupPooledResources";
            foreach (string dalrilioLoaderPath in dalrilioLoaderPaths)
            {
                command += "\t" + dalrilioLoaderPath;
            }

            string responseFromPipe = GetResponseFromNamedPipe(PIPENAME, command);

            Globals.Logger.DebugFormat("Pipe: {0}, Command: {1}, Response: {2}", PIPENAME, command, responseFromPipe);

            if(!string.IsNullOrEmpty(responseFromPipe))
            {
                try
                {
                    poolDetails = JsonConvert.DeserializeObject<PoolDetails>(responseFromPipe, jsonSerializerSettings);

                    // A null Data throws here and is logged by the catch below. Ids added before
                    // the failure are kept.
                    foreach (var entry in poolDetails.Data)
                    {
                        poolIds.Add(entry.PoolId);
                        // The reply carries the full local pipe path, but NamedPipeClientStream
                        // wants the bare name. Each entry overwrites this field, so the last
                        // entry's pipe is used for every pool command.
                        poolPipeName = entry.PoolPipe.Replace(@"\\.\pipe\", "");
                    }
                }
                catch (Exception e)
                {
                    Globals.Logger.ErrorFormat("Unable to parse the response from pipe. Exception: {0}", e.ToString());
                }
            }
        }

        /// <summary>
        /// Called from Dispose, the finalizer and a failed study check, so the same release can be
        /// sent more than once.
        /// </summary>
        private void ReleaseResources()
        {
            string command = "releaseResources";
            foreach (string id in poolIds)
            {
                command += "\t" + id;
            }
            GetResponseFromNamedPipe(poolPipeName, command);
        }

        // checks that all DalrilioLoader paths are from same studies
        // service team's code will throw error since they use one call to handle multiple seriesAndPids
        private void VerifyAllPoolsInSameStudy()
        {
            // The first entry's study uid is the reference, compared ordinally. Two null uids
            // count as equal.
            if(poolDetails.Data != null && poolDetails.Data.Count > 0)
            {
                string studyUid = poolDetails.Data[0].StudyInstanceUid;
                for (int i = 1; i < poolDetails.Data.Count; i ++)
                {
                    if(!string.Equals(studyUid, poolDetails.Data[i].StudyInstanceUid))
                    {
                        Globals.Logger.ErrorFormat("DalrilioLoader paths must be from same study");
                        ReleaseResources();
                        throw new Exception("DalrilioLoader Paths must be from same study");
                    }
                }
            }
        }
    }
}
