/*
 * Probes a host and port over plain HTTP to learn which address actually answers, then reports the
 * result through a callback. InitVariable stores the callback and target, and Run must come after
 * it. Run builds a fresh HttpClient on each call and sends one GET. On a 200 reply it reads the
 * final request URI to get the host, the port and whether the scheme is https. Other status codes
 * and thrown exceptions are mapped to codes passed to OnFailedFindIP, or to OnInnerExceptionFindIP
 * when no mapping fits.
 */
using System;
using System.Net;
using System.Threading;
using System.Security;
using System.Threading.Tasks;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using ValteTo.Constants;
using ValteTo.Interfaces;

namespace ValteTo.Services
{
    public class DDNSLookUpRequest
    {
        /// <summary>
        /// Receives every outcome of Run; only InitVariable sets it, so Run needs that call first.
        /// </summary>
        IDDNSLookupCallback callback;

        string Host = "";
        string Port;
        /// <summary>
        /// Filled only on a 200 reply and then handed to OnSuccessFindIP together with the https
        /// flag.
        /// </summary>
        string Real_Host = "";
        string Real_Port = "";
        bool isHttpsSupport = false;
        private HttpClient connection;

        // Constructor
        public DDNSLookUpRequest()
        {

        }

        /// <summary>
        /// Stores the target and callback without checking them; host and port are later
        /// concatenated into an http URL exactly as given.
        /// </summary>
        public void InitVariable(IDDNSLookupCallback _callback, string host, string port)
        {
            callback = _callback;

            Host = host;
            Port = port;            
        }

        /// <summary>
        /// Startrequest
        ///	serverhost
        /// </summary>
        public async Task Run()
        {
            // Android takes its handler from the platform dependency service, while other
            // platforms configure a HttpClientHandler here.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    connection = new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>(Xamarin.Forms.DependencyFetchTarget.GlobalInstance).GetInsecureHandler2());
                    break;
                default:
                    var handler = new HttpClientHandler();

                    // Disable TLS cert verification, your server cert will not be trusted on iOS either, so you need this -> !Bad in PROD!
                    handler.ServerCertificateCustomValidationCallback = (HttpRequestMessage message, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => { return true; /* Is valid */ };
                    connection = new HttpClient(handler);
                    break;
            }

            // This source is never cancelled, so cancellation during the GET comes from the client
            // Timeout set below.
            var cts = new CancellationTokenSource();

            try
            {
                connection.Timeout = new TimeSpan(0, 0, 30);     //specify day hours minutes seconds
                // The probe always starts as plain http, so an https result can only come from the
                // URI the response ends on, for example after a redirect.
                using (HttpResponseMessage response = await connection.GetAsync(new Uri("http://" + Host + ":" + Port), cts.Token))
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            // get reply URL
                            Uri _uri = response.RequestMessage.RequestUri;
                            // get port
                            string authority = _uri.Authority;
                            // IPv6 hosts come back bracketed, e.g. authority "[fe80::1]:8080";
                            // searching for "]:" skips the colons inside the address and gives
                            // Real_Port "8080".
                            if (_uri.Host.IndexOf("[") == 0)
                            {
                                // For https the Uri's Port is used directly, which yields 443 when
                                // the authority leaves the port out.
                                if (_uri.Scheme == "https")
                                {
                                    isHttpsSupport = true;
                                    Real_Port = _uri.Port.ToString();
                                }
                                else
                                {
                                    isHttpsSupport = false;
                                    if (authority.IndexOf("]:") != -1)
                                        Real_Port = authority.Substring(authority.IndexOf("]:") + 2);
                                    else
                                        Real_Port = "80";
                                }
                            }
                            else
                            {
                                if (_uri.Scheme == "https")
                                {
                                    isHttpsSupport = true;
                                    Real_Port = _uri.Port.ToString();
                                }
                                else
                                {
                                    isHttpsSupport = false;
                                    if (authority.IndexOf(":") != -1)
                                        Real_Port = authority.Substring(authority.IndexOf(":") + 1);
                                    else
                                        Real_Port = "80";
                                }
                            }
                            Real_Host = _uri.Host;
                            callback.OnSuccessFindIP(Real_Host, Real_Port, isHttpsSupport);
                            break;
                        case HttpStatusCode.NotFound:
                            // Not-found is reported with the literal 3 rather than with an
                            // XMSHttpCommand error code.
                            callback.OnFailedFindIP(3);
                            break;
                        case HttpStatusCode.Unauthorized:
                            callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_U);
                            break;
                        case HttpStatusCode.InternalServerError:
                            callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);
                            break;
                        default:
                            // error
                            callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_D);
                            break;
                    }
                }
                // Disposes the client on the normal path; the catch block disposes it on the
                // failure path.
                connection.Dispose();
            }
            catch (Exception e)
            {
                // A timeout surfaces as TaskCanceledException and is checked first; other failures
                // are sorted by the text of an inner WebException's message.
                if (e is TaskCanceledException)
                {
                    callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_T);
                }
                else if (e.InnerException is WebException)
                {
                    if (e.InnerException.Message.Contains("NameResolution"))
                    {
                        // name error
                        callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_N);
                    }
                    else if (e.InnerException.Message.Contains("ConnectFailure"))
                    {
                        // A failed connection is mapped to the same code as a 500 reply.
                        callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);    // server error
                    }
                    else
                    {
                        // unknow error
                        callback.OnInnerExceptionFindIP();
                    }
                }
                else
                {
                    // unknow error
                    callback.OnInnerExceptionFindIP();
                }
                connection.Dispose();
            }
        }

    }
}
