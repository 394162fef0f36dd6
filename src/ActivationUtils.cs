/*
 * Synchronous JSON GET and POST helpers. Each call builds a new HttpClient that uses the system
 * default proxy and blocks on the task results. A non-success status throws. Bodies are written
 * and read with camel-case names and the Microsoft date format.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace PELDEBEX.ServerCluster.Personal
{
    internal static class ActivationUtils
    {
        public static T Get<T>(string url)
        {
            // This is a process-wide setting, so it also affects every other ServicePointManager
            // connection in the process.
            ServicePointManager.Expect100Continue = false;

            using (var handler = new HttpClientHandler { Proxy = WebRequest.DefaultWebProxy })
            using (var client = new HttpClient(handler))
            {
                // Blocking on Result means failures arrive wrapped in an AggregateException.
                var response = client.GetAsync(url).Result;
                // Any non-2xx status throws HttpRequestException before the body is read.
                response.EnsureSuccessStatusCode();

                JsonSerializerSettings serializerSettings = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                };

                var jsonFormatter = new JsonMediaTypeFormatter { SerializerSettings = serializerSettings };

                return response.Content.ReadAsAsync<T>(new[] { jsonFormatter }).Result;
            }
        }

        public static TResult Post<TParam, TResult>(string url, TParam obj)
        {
            ServicePointManager.Expect100Continue = false;

            using (var handler = new HttpClientHandler { Proxy = WebRequest.DefaultWebProxy })
            using (var client = new HttpClient(handler))
            {
                JsonSerializerSettings serializerSettings = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                };

                var jsonFormatter = new JsonMediaTypeFormatter { SerializerSettings = serializerSettings };

                // The request body is serialized with the same formatter, so it is sent
                // camel-cased as well.
                var response = client.PostAsync(url, obj, jsonFormatter).Result;
                response.EnsureSuccessStatusCode();

                return response.Content.ReadAsAsync<TResult>(new[] { jsonFormatter }).Result;
            }
        }
    }
}
