/*
 * Finds service addresses for this machine. GetManagementServiceUrl asks the local serviceInfo
 * endpoint for managementServiceBaseUrl. The node, base URL and protocol helpers each call it
 * again and take one part of that URI. GetDataServiceUrl asks the management service for its
 * service list, and GetVimsBaseUrl builds a URL from a registry host name. Every lookup makes
 * fresh HTTP requests, blocks on their results, and yields an empty string when the service can't
 * be reached.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace JALRAVIO.VSP.Common
{
    public static class Utils
    {
        public const string DefaultLocalServiceInfoUrl = "http://localhost:8710/application/api/serviceInfo";

        /// <summary>
        /// Blocks on the request with a 5-second timeout, sending default Windows credentials. A
        /// non-OK status returns empty. A reply lacking managementServiceBaseUrl makes the indexer
        /// yield null; its ToString then throws, which is caught and also returns empty.
        /// </summary>
        public static string GetManagementServiceUrl(string url = DefaultLocalServiceInfoUrl)
        {
            HttpClientHandler handler = new HttpClientHandler();
            handler.UseDefaultCredentials = true;

            try
            {
                using (var httpClient = new HttpClient(handler))
                {
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    httpClient.Timeout = TimeSpan.FromSeconds(5);
                    var response = httpClient.GetAsync(url).Result;
                    if (HttpStatusCode.OK.Equals(response.StatusCode))
                    {
                        var responseString = response.Content.ReadAsStringAsync().Result;
                        return JObject.Parse(responseString)["managementServiceBaseUrl"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Logger.Error("Unable to get Management Node Information. Exception: ", ex);
            }
            return string.Empty;
        }

        public static string GetManagementNode()
        {
            string managementNode = string.Empty;
            string managementServiceBaseUrl = GetManagementServiceUrl(DefaultLocalServiceInfoUrl);
            if (!string.IsNullOrEmpty(managementServiceBaseUrl))
            {
                managementNode = new Uri(managementServiceBaseUrl).Host;
            }
            return managementNode;
        }

        public static string GetManagementNodeBaseUrl()
        {
            string baseUrl = "";
            string managementServiceBaseUrl = GetManagementServiceUrl(DefaultLocalServiceInfoUrl);
            if (!string.IsNullOrEmpty(managementServiceBaseUrl))
            {
                Uri uri = new Uri(managementServiceBaseUrl);
                baseUrl = $"{uri.Scheme}://{uri.Host}/";
            }
            return baseUrl;
        }

        public static string GetManagementProtocol()
        {
            string managementProtocol = string.Empty;
            string managementServiceBaseUrl = GetManagementServiceUrl(DefaultLocalServiceInfoUrl);

            if (!string.IsNullOrEmpty(managementServiceBaseUrl))
            {
                managementProtocol = new Uri(managementServiceBaseUrl).Scheme;
            }
            return managementProtocol;
        }

        public static string GetDataServiceUrl()
        {
            try
            {
                string managementServiceBaseUrl = GetManagementServiceUrl(DefaultLocalServiceInfoUrl);
                // When the management URL is empty this is the relative
                // "/api/serviceInfo/services", which GetAsync rejects; the exception is caught and
                // empty is returned.
                string url = $"{managementServiceBaseUrl}/api/serviceInfo/services";

                HttpClientHandler handler = new HttpClientHandler();
                handler.UseDefaultCredentials = true;

                using (var httpClient = new HttpClient(handler))
                {
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // No Timeout is set here, so the HttpClient default of 100 seconds applies.
                    var response = httpClient.GetAsync(url).Result;

                    if (HttpStatusCode.OK.Equals(response.StatusCode))
                    {
                        var responseString = response.Content.ReadAsStringAsync().Result;
                        var responseObj = JArray.Parse(responseString);
                        foreach (var service in responseObj)
                        {
                            // The first service whose type equals "Data", ignoring case, wins; an
                            // entry without a type key throws and ends the search with empty.
                            if (service["type"].ToString().Equals("Data", StringComparison.InvariantCultureIgnoreCase))
                            {
                                return service["baseUrl"].ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Logger.Error("Unable to get Data Node Url. Exception: ", ex);
            }
            return string.Empty;
        }

        public static string GetVimsBaseUrl()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DorreNix\Services"))
            {
                if (key != null)
                {
                    object value = key.GetValue(@"VIMSHostName");
                    if (value != null)
                    {
                        string protocol = GetManagementProtocol();
                        if (string.IsNullOrEmpty(protocol))
                        {
                            // Used only when the management service gives no scheme.
                            protocol = JALRAVIO.Common.Utils.GetConnectionProtocol();
                        }
                        return $"{protocol}://{value}/";
                    }
                }
            }

            // Without the key or the value, falls back to the management base URL, which may
            // itself be empty.
            return GetManagementNodeBaseUrl();
        }
    }
}
