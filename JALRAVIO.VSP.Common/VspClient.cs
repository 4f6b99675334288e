/*
 * Base for REST clients that share one HttpClient per instance. The three constructors choose the
 * authentication: default Windows credentials, a cookie from a consumed ticket, or Basic
 * credentials. The protected helpers send to the url they are given and log the status and reason
 * at debug level. On any non-success code they throw HttpRequestException through
 * EnsureSuccessStatusCode. BaseUrl is only stored, for subclasses.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using JALRAVIO.Logging;

namespace JALRAVIO.VSP.Common
{
    public class VspClient
    {
        protected ILog Log { get; private set; }

        protected string BaseUrl { get; private set; }

        protected HttpClient HttpClient { get; private set; }

        #region ctor

        public VspClient(string baseUrl, ILog log)
        {
            Log = log;
            BaseUrl = baseUrl;

            var handler = new HttpClientHandler();
            handler.UseDefaultCredentials = true;
            // Redirects are not followed, so a 303 and its Location header reach the Post helpers.
            handler.AllowAutoRedirect = false;
            HttpClient = new HttpClient(handler);
        }

        public VspClient(string baseUrl, string ticketUrl, ILog log)
        {
            Log = log;
            BaseUrl = baseUrl;

            Log.DebugFormat("Getting cookies for baseurl:{0}", baseUrl);
            // VspServerClientBridge caches tickets per URL, so clients built with the same
            // ticketUrl reuse one cookie.
            var ticket = VspServerClientBridge.ConsumeTicket(ticketUrl);

            var handler = new HttpClientHandler();
            handler.AllowAutoRedirect = false;
            // Cookie handling is off so the handler doesn't replace the Cookie header set by hand
            // below.
            handler.UseCookies = false;
            HttpClient = new HttpClient(handler);
            HttpClient.DefaultRequestHeaders.Add("Cookie", ticket.Cookie);
        }

        public VspClient(string baseUrl, string username, string password, ILog log)
        {
            Log = log;
            BaseUrl = baseUrl;

            // Joins user and password with a colon; "u" and "p" give "u:p" and the header "Basic
            // dTpw". Encoding.Default is the ANSI code page on .NET Framework and UTF-8 on .NET
            // Core.
            var authKeyValues = $"Basic {Convert.ToBase64String(Encoding.Default.GetBytes(username + ":" + password))}";

            // A plain HttpClient follows redirects, so with these credentials a 303 from Post may
            // be followed instead of returned.
            HttpClient = new HttpClient();
            HttpClient.DefaultRequestHeaders.Add("Authorization", authKeyValues);
        }

        #endregion ctor

        #region REST API

        protected async Task<String> Get(string url)
        {
            var response = await this.HttpClient.GetAsync(url);

            Log.DebugFormat("Response Status: {0} Description: {1} from url: {2}",
                (int)response.StatusCode, response.ReasonPhrase, url);

            response.EnsureSuccessStatusCode();

            return await response.Content.ReadAsStringAsync();
        }

        protected async Task<T> Get<T>(string url)
        {
            var response = await this.HttpClient.GetAsync(url);

            Log.DebugFormat("Response Status: {0} Description: {1} from url: {2}",
                (int)response.StatusCode, response.ReasonPhrase, url);

            response.EnsureSuccessStatusCode();

            // ReadAsAsync picks a formatter from the response content type to deserialize the body
            // into T.
            return await response.Content.ReadAsAsync<T>();
        }

        protected async Task<Uri> Post(String url, String content, String contentType)
        {
            var stringContent = new StringContent(content, Encoding.UTF8, contentType);
            var response = await this.HttpClient.PostAsync(url, stringContent);

            Log.DebugFormat("Response Status: {0} Description: {1} from url: {2}",
                (int)response.StatusCode, response.ReasonPhrase, url);

            // 201 and 303 return the Location header, which is null if the server sent none; other
            // success codes return null.
            if (response.StatusCode == HttpStatusCode.Created ||
                response.StatusCode == HttpStatusCode.SeeOther)
            {
                return response.Headers.Location;
            }

            response.EnsureSuccessStatusCode();

            return null;
        }

        protected async Task<Uri> Post<T>(String url, T obj)
        {
            // A string is sent as raw JSON text, since PostAsJsonAsync would serialize it as a
            // quoted JSON string; a null string throws at ToString.
            if (typeof(T) == typeof(String))
            {
                return await this.Post(url, obj.ToString(), "application/json");
            }
            else
            {
                var response = await this.HttpClient.PostAsJsonAsync(url, obj);

                Log.DebugFormat("Response Status: {0} Description: {1} from url: {2}",
                    (int)response.StatusCode, response.ReasonPhrase, url);

                if (response.StatusCode == HttpStatusCode.Created ||
                    response.StatusCode == HttpStatusCode.SeeOther)
                {
                    return response.Headers.Location;
                }

                response.EnsureSuccessStatusCode();

                return null;
            }
        }

        protected async Task<Boolean> Put<T>(String url, T obj)
        {
            var response = await this.HttpClient.PutAsJsonAsync(url, obj);

            Log.DebugFormat("Response Status: {0} Description: {1} from url: {2}",
                (int)response.StatusCode, response.ReasonPhrase, url);

            // Returns true or throws; it never returns false.
            response.EnsureSuccessStatusCode();

            return true;
        }

        protected async Task<HttpStatusCode> Delete(String url)
        {
            var response = await this.HttpClient.DeleteAsync(url);

            Log.DebugFormat("Response Status: {0} Description: {1} from url: {2}",
                (int)response.StatusCode, response.ReasonPhrase, url);

            response.EnsureSuccessStatusCode();
            return response.StatusCode;
        }

        #endregion REST API
    }
}
