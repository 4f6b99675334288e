using System;
using System.IO;
using System.Net;

namespace JALRAVIO.Common
{
    /// <summary>
    /// Sends requests to a service; subclasses add headers and credentials in ConstructWebRequest.
    /// </summary>
    public class WebClient
    {
        private readonly string _baseServiceUrl;

        public WebClient(string baseServiceUrl)
        {
            _baseServiceUrl = baseServiceUrl;
        }

        protected virtual WebRequest ConstructWebRequest(string requestUrl)
        {
            return WebRequest.Create(requestUrl);
        }

        /// <summary>
        /// Sends the request and returns the response body. A relative url is taken from the base service url.
        /// </summary>
        public string Request(string url, RequestMethod method)
        {
            string requestUrl = Uri.IsWellFormedUriString(url, UriKind.Absolute) || string.IsNullOrEmpty(_baseServiceUrl)
                ? url
                : _baseServiceUrl.TrimEnd('/') + "/" + url.TrimStart('/');
            WebRequest request = ConstructWebRequest(requestUrl);
            request.Method = method.ToString();
            using (WebResponse response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
