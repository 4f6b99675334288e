// Stand-in for the VIMS web server and the staging service: the requests it answers, from the files of its folder.
//   GET  /vital/fileaccess/service.svc/FixedFiles?name=<base64 of a file name>   the file <folder>/<name> with an ETag
//        (SHA-256 as "AB-CD-..."); 304 when If-None-Match carries that checksum. A missing <folder>/DicomViewer.zip
//        is made as a placeholder holding DicomViewer/bin/japan.txt and DicomViewer/bin/view_images.bat.
//   GET  /vital/reportingclient/clientservice.asmx/RemoveSuperDropDownItem?id=draftsave:<uid>   deletes the draft
//        <folder>/drafts/<uid> and answers <boolean>true</boolean> if there was one, false otherwise.
//   GET  /vital/anonymization/profiles   <folder>/AnonymizationProfiles.xml (<Profiles><Profile .../>...</Profiles>).
//   GET  .../cleanup/<job>   deletes the staged job folder <folder>/stage/<job> (404 if there is none).
//   GET  .../getalljobs      the staged jobs (folder names under <folder>/stage) as a JSON array.
//   POST /vital/logging/trace   appends the posted trace records (text lines) to <folder>/trace.log.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace VimsStandIn
{
    internal class VimsRequestHandler
    {
        private const string VIEWER_ZIP = "DicomViewer.zip";
        private readonly object _logLock = new object();
        private readonly string _folder;

        public VimsRequestHandler(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
            string viewer = Path.Combine(folder, VIEWER_ZIP);
            if (!File.Exists(viewer))
            {
                using (ZipArchive zip = ZipFile.Open(viewer, ZipArchiveMode.Create))
                {
                    AddEntry(zip, "DicomViewer/bin/japan.txt", "language=ja");
                    AddEntry(zip, "DicomViewer/bin/view_images.bat", "start /wait OMDV.exe");
                }
            }
        }

        public void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            try
            {
                lock (_logLock)
                {
                    File.AppendAllText(Path.Combine(_folder, "requests.log"), request.HttpMethod + " " + request.RawUrl + "\n");
                }
                if (request.HttpMethod == "POST" && Is(path, "/vital/logging/trace"))
                {
                    string records = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    lock (_logLock)
                    {
                        File.AppendAllText(Path.Combine(_folder, "trace.log"), records.EndsWith("\n") ? records : records + "\n");
                    }
                    Respond(context, 200, "text/plain", "");
                }
                else if (request.HttpMethod != "GET")
                {
                    Respond(context, 405, "text/plain", "method not allowed");
                }
                else if (Is(path, "/vital/fileaccess/service.svc/FixedFiles"))
                {
                    FixedFile(context, Encoding.UTF8.GetString(Convert.FromBase64String(request.QueryString["name"] ?? "")));
                }
                else if (Is(path, "/vital/reportingclient/clientservice.asmx/RemoveSuperDropDownItem"))
                {
                    string id = request.QueryString["id"] ?? "";
                    string draft = Path.Combine(_folder, "drafts", Path.GetFileName(id.Substring(id.IndexOf(':') + 1)));
                    bool removed = File.Exists(draft);
                    File.Delete(draft);
                    Respond(context, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><boolean>" + (removed ? "true" : "false") + "</boolean>");
                }
                else if (Is(path, "/vital/anonymization/profiles"))
                {
                    SendFile(context, Path.Combine(_folder, "AnonymizationProfiles.xml"), "text/xml");
                }
                else if (path.EndsWith("/getalljobs", StringComparison.OrdinalIgnoreCase))
                {
                    string stage = Path.Combine(_folder, "stage");
                    string[] jobs = Directory.Exists(stage) ? Directory.GetDirectories(stage).Select(d => "\"" + Path.GetFileName(d) + "\"").ToArray() : new string[0];
                    Respond(context, 200, "application/json", "[" + string.Join(",", jobs) + "]");
                }
                else if (path.Contains("/cleanup/"))
                {
                    string job = Path.Combine(_folder, "stage", Path.GetFileName(path.TrimEnd('/')));
                    bool found = Directory.Exists(job);
                    if (found)
                    {
                        Directory.Delete(job, true);
                    }
                    Respond(context, found ? 200 : 404, "text/plain", found ? "cleaned up" : "no such job");
                }
                else
                {
                    Respond(context, 404, "text/plain", "not found");
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(request.RawUrl + ": " + ex);
                try
                {
                    Respond(context, 500, "text/plain", ex.Message);
                }
                catch (Exception)
                {
                    // the client has gone
                }
            }
        }

        private void FixedFile(HttpListenerContext context, string name)
        {
            string file = Path.Combine(_folder, Path.GetFileName(name));
            if (!File.Exists(file))
            {
                Respond(context, 404, "text/plain", "not found");
                return;
            }
            string checksum;
            using (SHA256 sha = SHA256.Create())
            using (FileStream stream = File.OpenRead(file))
            {
                checksum = BitConverter.ToString(sha.ComputeHash(stream));
            }
            context.Response.AddHeader("ETag", "\"" + checksum + "\"");
            if ((context.Request.Headers["If-None-Match"] ?? "").Trim('"') == checksum)
            {
                Respond(context, 304, null, "");
                return;
            }
            SendFile(context, file, "application/zip");
        }

        private static void SendFile(HttpListenerContext context, string file, string contentType)
        {
            if (File.Exists(file))
            {
                Respond(context, 200, contentType, File.ReadAllBytes(file));
            }
            else
            {
                Respond(context, 404, "text/plain", "not found");
            }
        }

        private static bool Is(string path, string expected)
        {
            return string.Equals(path, expected, StringComparison.OrdinalIgnoreCase);
        }

        private static void AddEntry(ZipArchive zip, string name, string text)
        {
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
            {
                writer.Write(text);
            }
        }

        private static void Respond(HttpListenerContext context, int status, string contentType, string body)
        {
            Respond(context, status, contentType, Encoding.UTF8.GetBytes(body));
        }

        private static void Respond(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            if (contentType != null)
            {
                response.ContentType = contentType;
            }
            if (body.Length > 0)
            {
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.Close();
        }
    }
}
