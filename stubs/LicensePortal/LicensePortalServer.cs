// A stand-in for the licence portal, a licence server that cannot be had here. It serves on an
// HttpListener prefix what Portal calls under {ActivationUrl}/api/v2/Products, in the camel-case
// JSON that ActivationUtils reads, and it always refuses: no check succeeds and no licence is
// given. Each refusal names what the request sent, so a caller can tell which request was answered.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using PELDEBEX.ServerCluster.Personal;

namespace LicensePortal
{
    public sealed class LicensePortalServer : IDisposable
    {
        private const string ProductsPath = "/api/v2/Products/";

        private static readonly JsonSerializerSettings _serializerSettings = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
        };

        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// Starts serving on a prefix such as http://127.0.0.1:PORT/.
        /// </summary>
        public LicensePortalServer(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (new LicensePortalServer(args[0]))
            {
                Console.WriteLine("The licence portal stand-in is listening on " + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                Answer(context);
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            int products = path.IndexOf(ProductsPath, StringComparison.OrdinalIgnoreCase);
            string route = products < 0 ? null : path.Substring(products + ProductsPath.Length).ToLowerInvariant();
            var query = request.QueryString;
            object answer;
            switch (route)
            {
                case "verify" when request.HttpMethod == "GET":
                    answer = new VerifyResult
                    {
                        Message = $"The licence portal refuses the account {query["emailAddress"]}.",
                    };
                    break;
                case "verifyserialnumber" when request.HttpMethod == "GET":
                    answer = new VerifySerialNumberResult
                    {
                        Message = $"The licence portal refuses serial number {query["serialnum"]} with activation code {query["activationCode"]}.",
                    };
                    break;
                case "getproductlicense" when request.HttpMethod == "GET":
                    answer = new ProductLicenseResponse
                    {
                        Status = Status.Failed,
                        Message = $"The licence portal has no licence for serial number {query["serialNumber"]}.",
                    };
                    break;
                case "getlicense" when request.HttpMethod == "POST":
                    UserRequestInfo userRequestInfo;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        userRequestInfo = JsonConvert.DeserializeObject<UserRequestInfo>(reader.ReadToEnd(), _serializerSettings);
                    }

                    answer = new LicenseInfo
                    {
                        Status = Status.Failed,
                        Message = $"The licence portal refuses serial number {userRequestInfo.SerialNumber} with activation code {userRequestInfo.ActivationCode} and old activation code {userRequestInfo.ActivationCodeOld}.",
                    };
                    break;
                default:
                    context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                    context.Response.Close();
                    return;
            }

            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer, _serializerSettings));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
