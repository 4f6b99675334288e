/*
 * Downloads a string through a WebClient, turning an HTTP 404 response into an empty string and
 * rethrowing every other web failure.
 */
using System;
using System.Net;

namespace JALRAVIO.MediaManager.MediaManager
{
    internal static class WebClientExtensions
    {
        public static string SafeDownloadString(this WebClient webClient, Uri uri)
        {
            try
            {
                return webClient.DownloadString(uri);
            }
            catch (WebException webEx)
            {
                HttpWebResponse response = webEx.Response as HttpWebResponse;
                // With no HTTP response, for example after a connection failure, there is no
                // status to check, so that exception is rethrown too.
                if (response == null || response.StatusCode != HttpStatusCode.NotFound)
                {
                    throw;
                }

                // Return empty string as a result if 404 not found
                return (string.Empty);
            }
        }
    }
}
