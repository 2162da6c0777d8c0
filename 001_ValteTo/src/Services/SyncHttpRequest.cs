/*
 * Builds and sends HTTP requests to a recorder, either directly at its IP and port or through a
 * cloud server, and reports every outcome through a DynaHttpCommander callback instead of return
 * values. A caller sets up one instance through the Init methods (address and credentials,
 * callback, cookie and CSRF token, PTZ speeds, then the body and method for a named command) and
 * then awaits StartRequest, which builds a fresh HttpClient from that shared state. When a login
 * succeeds, the session cookie and CSRF token are written into the app's DeviceManagerInstanse
 * dictionaries, keyed by bookmark. The cloud methods run their own login, connect and list
 * sequences with the cookie saved on the bookmark, and they overwrite the shared request body and
 * CmdType as they go.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Essentials;

//HttpClient State
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Text;
using Newtonsoft.Json.Linq;
using SQLite;
using EasyEncryption;

using System.Threading;
using System.Net.Http.Headers;
using ValteTo.Constants;
using ValteTo.Models;
using ValteTo.Interfaces;
using static ValteTo.Models.PTZAction;
using ValteTo.Helpers;
using static ValteTo.Models.PBAction;

namespace ValteTo.Services
{
    public class SyncHttpRequest
    {
        /// <summary>
        /// Receives every result of this class: OnCmdSuccess, OnCmdFailed, OnFailedFindIP and the
        /// cookie-refresh callbacks. Set it through InitPostCmdCallback before any request runs,
        /// because each path dereferences it.
        /// </summary>
        private DynaHttpCommander callback;

        //IChannelCollectionController;
        IChannelCollectionController PageController = null;

        //device's info
        private BookmarkData CurrentBookmark;


        //for HttpRequest
        private string HttpCMD = "/login";
        /// <summary>
        /// Base address of the request. InitVariables must set it before StartRequest, because the
        /// empty default cannot be parsed as a Uri for the cookie or the client base address.
        /// </summary>
        private string RequestURI = "";
        private string _account = "";
        private string _password = "";
        /// <summary>
        /// MD5 hash of the account and password, used as the form body of the login command. The
        /// separator depends on the path: ':' for a direct device, '&amp;' for the cloud in
        /// InitVariables, and '%' for the cloud login in GetCloudNVRList and refreshCloudCookie.
        /// </summary>
        private string EncodedAccount = "";
        private string CookieName = "";
        private string CookieValue = "";
        private string CsrfTokenValue = "";
        /// <summary>
        /// Body sent with POST requests. The Init methods and the cloud methods overwrite it, so a
        /// body prepared by InitHttpContent is lost if a cloud method runs on the same instance
        /// before StartRequest.
        /// </summary>
        private StringContent HttpAppendData = null;

        //Connection State
        private bool RequestAutoRedirect = true;
        /// <summary>
        /// Only Get and Post are ever assigned. StartRequest sends nothing for any other value, so
        /// the response stays null.
        /// </summary>
        private HttpMethod Method = HttpMethod.Get;

        /// <summary>
        /// Command identifier passed back in every callback. The cloud methods overwrite it with
        /// their own HTTP_CLOUD_* value.
        /// </summary>
        private int CmdType;

        /// <summary>
        /// PTZ channel and speeds. InitDomeActionVariables must run before InitHttpContent builds a
        /// PTZ body, because the JSON is built from these fields at that moment.
        /// </summary>
        private int DomeActionCH = 0;
        private int DomeActionXSpeed = 0;
        private int DomeActionYSpeed = 0;
        private int DomeActionZSpeed = 0;

        /// <summary>
        /// The channel collection controller is initialised and fetched for the current live view.
        /// Every URL built later resolves its host through PageController.getaddressfromdomain.
        /// </summary>
        public SyncHttpRequest()
        {
            DependencyService.Get<IChannelCollectionController>().InitChannelCollectionController();
            PageController = DependencyService.Get<IChannelCollectionController>().GetChannelCollectionControllerInstance(((App)App.Current).LiveViewInstanse);
        }


        /// <summary>
        /// Sets the target and credentials. A cloud bookmark sends the request to the cloud server
        /// with cmd as the full path and an empty HttpCMD. A direct bookmark uses ip:port as the
        /// base and cmd as the path that StartRequest appends.
        /// </summary>
        public void InitVariables(BookmarkData bmk, string ip, string port, string cmd, string account, string password, int cmd_type)
        {
            CurrentBookmark = bmk;
            _account = account;
            

            // The password arrives AES-encrypted as stored in the database and is decrypted before
            // it goes into the MD5 account hash.
            string DecryptPW = ((App)App.Current).GetDatabase().AesDecrypt(password, XMSHttpCommand.EncryptionKey);
            _password = DecryptPW;
            string protocol = ""; 

            // The scheme follows the bookmark's HttpsSupport flag, for both the device and the
            // cloud server address.
            if (bmk.HttpsSupport)
                protocol = "https://";
            else
                protocol = "http://";

            if (bmk.IsCloud)
            {
                HttpCMD = "";
                // The cloud case has no port, and the command path is already part of RequestURI,
                // so the empty HttpCMD adds nothing when StartRequest joins them.
                RequestURI = protocol + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + cmd;
                EncodedAccount = EasyEncryption.MD5.ComputeMD5Hash(_account + "&" + _password);
            }
            else
            {
                HttpCMD = cmd;
                RequestURI = protocol + PageController.getaddressfromdomain(ip) + ":" + port;
                // Example: account "admin" and password "1234" are hashed as MD5("admin:1234").
                // For the cloud case the input would be "admin&1234".
                EncodedAccount = EasyEncryption.MD5.ComputeMD5Hash(_account + ":" + _password);
            }
 
            CmdType = cmd_type;
        }

        public void InitPostCmdCallback(DynaHttpCommander _callback)
        {
            callback = _callback;
        }

        /// <summary>
        /// The pair is put into the cookie container by StartRequest. The value alone is also sent
        /// in a manual "login-already=" Cookie header.
        /// </summary>
        public void InitCookieValue(string name, string value)
        {
            CookieName = name;
            CookieValue = value;
        }

        public void InitCsrfTokenValue(string value)
        {
            CsrfTokenValue = value;
        }

        public void InitDomeActionVariables(int ch, int x_speed, int y_speed, int z_speed)
        {
            DomeActionCH = ch;
            DomeActionXSpeed = x_speed;
            DomeActionYSpeed = y_speed;
            DomeActionZSpeed = z_speed;
        }

        private HttpClient CreateHttpClient(CookieContainer cookies, string base_address)
        {
            HttpClient client;
            if (Device.RuntimePlatform == Device.Android)
            {
                //for android
                HttpClientHandler handler1 = DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler2();
                handler1.UseDefaultCredentials = false;
                handler1.AllowAutoRedirect = RequestAutoRedirect;
                handler1.ClientCertificateOptions = ClientCertificateOption.Manual;
                handler1.CookieContainer = cookies;

                client = new HttpClient(handler1);
            }
            else
            {
                //for iOS
                HttpClientHandler httpHandler = new HttpClientHandler();
                httpHandler.ServerCertificateCustomValidationCallback = (message, certificate, chain, sslPolicyErrors) =>
                {
                    return true;
                };
                httpHandler.UseDefaultCredentials = false;
                httpHandler.AllowAutoRedirect = RequestAutoRedirect;
                httpHandler.ClientCertificateOptions = ClientCertificateOption.Manual;
                httpHandler.CookieContainer = cookies;

                client = new HttpClient(httpHandler);
            }
            client.BaseAddress = new System.Uri(base_address);
            return client;
        }

        private CookieContainer CreateCookie(string cookie_belong_uri, string name, string value)
        {
            CookieContainer cookie = new CookieContainer();
            cookie.Add(new Uri(cookie_belong_uri), new Cookie(name, value));
            return cookie;
        }

        /// <summary>
        /// Sets a free-form body and the redirect behaviour but leaves Method unchanged. The
        /// content type is applied only when content_type is neither null nor empty.
        /// </summary>
        public void InitHttpContent(string http_data, string content_type, bool auto_redirect)
        {
            HttpAppendData = new StringContent(http_data);
            RequestAutoRedirect = auto_redirect;

            if (content_type != null && content_type != "")
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue(content_type);
        }

        /// <summary>
        /// Each recognised command sets Method, RequestAutoRedirect and the body. The checks are
        /// separate ifs with distinct constants, so at most one matches. An unrecognised command
        /// leaves all three as they were.
        /// </summary>
        public void InitHttpContent(string cmd_type)
        {
            // Login is posted with redirects off, so a 302 reply reaches StartRequest as
            // HttpStatusCode.Found and its Set-Cookie header can be read there.
            if (cmd_type == XMSHttpCommand.LoginCMD)
            {
                Method = HttpMethod.Post;
                RequestAutoRedirect = false;
                HttpAppendData = new StringContent(String.Format("account=" + EncodedAccount));
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            // The plain GET commands send an empty form-encoded body. GetAsync in StartRequest
            // does not send HttpAppendData anyway.
            if (cmd_type == XMSHttpCommand.GetCameraListInformation)
            {
                Method = HttpMethod.Get;
                RequestAutoRedirect = true;
                HttpAppendData = new StringContent("");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (cmd_type == XMSHttpCommand.GetPBKey)
            {
                Method = HttpMethod.Get;
                RequestAutoRedirect = true;
                HttpAppendData = new StringContent("");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (cmd_type == XMSHttpCommand.GetPbTime)
            {
                Method = HttpMethod.Get;
                RequestAutoRedirect = true;
                HttpAppendData = new StringContent("");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (cmd_type == XMSHttpCommand.GetEventListInfo)
            {
                Method = HttpMethod.Get;
                RequestAutoRedirect = true;
                HttpAppendData = new StringContent("");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (cmd_type == XMSHttpCommand.GetUserInfo)
            {
                Method = HttpMethod.Get;
                RequestAutoRedirect = true;
                HttpAppendData = new StringContent("");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }

            // The PTZ commands post indented JSON built from the DomeAction fields. The content
            // type is set again after construction, which replaces the UTF-8 charset that the
            // StringContent constructor attached.
            if (cmd_type == XMSHttpCommand.PTZ_AutoFocus)
            {
                Method = HttpMethod.Post;
                RequestAutoRedirect = true;
                AutoFocus celAction = new AutoFocus() { ch = DomeActionCH };
                string RequestString = JsonConvert.SerializeObject(celAction, Newtonsoft.Json.Formatting.Indented);
                HttpAppendData = new StringContent(RequestString, Encoding.UTF8, "application/json");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }
            if (cmd_type == XMSHttpCommand.PTZ_Move)
            {
                Method = HttpMethod.Post;
                RequestAutoRedirect = true;
                Move celAction = new Move() { ch = DomeActionCH, x_speed = DomeActionXSpeed, y_speed = DomeActionYSpeed };
                string RequestString = JsonConvert.SerializeObject(celAction, Newtonsoft.Json.Formatting.Indented);
                HttpAppendData = new StringContent(RequestString, Encoding.UTF8, "application/json");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }
            if (cmd_type == XMSHttpCommand.PTZ_Zoom)
            {
                Method = HttpMethod.Post;
                RequestAutoRedirect = true;
                Zoom celAction = new Zoom() { ch = DomeActionCH, z_speed = DomeActionZSpeed };
                string RequestString = JsonConvert.SerializeObject(celAction, Newtonsoft.Json.Formatting.Indented);
                HttpAppendData = new StringContent(RequestString, Encoding.UTF8, "application/json");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }
            if (cmd_type == XMSHttpCommand.GetTimeZone)
            {
                Method = HttpMethod.Get;
                RequestAutoRedirect = true;
                HttpAppendData = new StringContent("");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
        }

        /// <summary>
        /// Builds the playback speed request as JSON with a fixed group_id of 0. Other commands are
        /// ignored and leave the previous state unchanged.
        /// </summary>
        public void InitHttpContent(string cmd_type, string key, string time_stamp, int dirIdx, double speedValue)
        {
            if (cmd_type == XMSHttpCommand.SetPbSpeed)
            {
                Method = HttpMethod.Post;
                RequestAutoRedirect = true;
                SetPbSpeed actionSetup = new SetPbSpeed() { pbkey = key, start_time = time_stamp, dir = dirIdx, speed = speedValue, group_id = 0 };
                string RequestString = JsonConvert.SerializeObject(actionSetup, Newtonsoft.Json.Formatting.Indented);
                HttpAppendData = new StringContent(RequestString, Encoding.UTF8, "application/json");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }
        }


        //using int to clarify the type
        public void InitHttpContent(string cmd_type, int id, int hdd_idx)
        {
            if (cmd_type == XMSHttpCommand.SetEventListReadFlag)
            {
                Method = HttpMethod.Post;
                RequestAutoRedirect = true;
                HttpAppendData = new StringContent("group_id=0&id=" + id.ToString() + "&hdd_idx=" + hdd_idx.ToString());
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
        }

        /// <summary>
        /// Builds the push-notification registration form. enable is 1 when the site has PNSSupport
        /// and 0 otherwise.
        /// </summary>
        public void InitHttpContent(string cmd_type, BookmarkData site)
        {
            if (cmd_type == XMSHttpCommand.SetPNSRegister)
            {
                Method = HttpMethod.Post;
                RequestAutoRedirect = true;

                int enablePNS = 0;
                if (site.PNSSupport)
                    enablePNS = 1;
                else
                    enablePNS = 0;

                string detected_client = "";
                string detected_model = "";
                string detected_name = "";

                detected_client = "SampleCamClient";
                detected_model = DeviceInfo.Model;
                detected_name = DeviceInfo.Name;

                // Only the device model and name are URL-escaped. The MAC from PageController and
                // the stored PNS token are inserted as they are.
                HttpAppendData = new StringContent("id=" + PageController.GetDeviceMAC() +
                    "&token=" + ((App)Xamarin.Forms.Application.Current).GetDatabase().GetPNSTokenString() +
                    "&enable=" + enablePNS.ToString() +
                    "&client=" + detected_client +
                    "&model=" + Uri.EscapeDataString(detected_model) +
                    "&name=" + Uri.EscapeDataString(detected_name));
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
        }

        /// <summary>
        /// Sends the prepared request with a new client and cookie container. CreateCookie and
        /// CreateHttpClient run before the try, so an exception there reaches the caller instead of
        /// the callback.
        /// </summary>
        public async Task StartRequest()
        {
            HttpClient connection = CreateHttpClient(CreateCookie(RequestURI, CookieName, CookieValue), RequestURI);
            // A request that takes longer than 30 seconds is cancelled, and that surfaces below as
            // a TaskCanceledException, reported as Error_T.
            connection.Timeout = new TimeSpan(0, 0, 30);

            HttpResponseMessage response = null;

            try
            {
                // The CSRF token and the session cookie go out as raw headers in addition to the
                // cookie container.
                connection.DefaultRequestHeaders.TryAddWithoutValidation("X-CSRF-TOKEN", CsrfTokenValue);
                connection.DefaultRequestHeaders.TryAddWithoutValidation("Cookie", "login-already=" + CookieValue);

                if (Method == HttpMethod.Get)
                    response = await connection.GetAsync(new System.Uri(RequestURI + HttpCMD));

                if (Method == HttpMethod.Post)
                    response = await connection.PostAsync(new System.Uri(RequestURI + HttpCMD), HttpAppendData);

                // If Method was neither Get nor Post, response is null here and the
                // NullReferenceException is reported as failure code 8 in the catch.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // A direct login answered with 200 stores the session and CSRF token for
                        // this bookmark and reports success with an empty string.
                        if (CmdType == AHttpRequest.HTTP_DYNA_CMD_LOGIN)
                        {
                            string response_string = await response.Content.ReadAsStringAsync();

                            var headers = response.Headers;
                            string session = "";
                            IEnumerable<string> values;

                            if (headers.TryGetValues("Set-Cookie", out values))
                            {
                                // Takes the text between the first '=' and the first ';' of the
                                // first Set-Cookie value. Example: "sid=abc; path=/" gives start 4
                                // and length 7-3-1=3, so the result is "abc".
                                session = values.First().Substring(values.First().IndexOf("=") + 1, values.First().IndexOf(";") - values.First().IndexOf("=") - 1);
                            }

                            string csrfToken = "";
                            // The token is read from output.csrf_token only if the body mentions
                            // csrf_token. Otherwise an empty token is stored.
                            if (response_string.Contains("csrf_token"))
                            {
                                //get json, user first should login ctrl/bin/json/16/0/userinfo
                                JObject response_content = JsonConvert.DeserializeObject<JObject>(response_string);
                                csrfToken = response_content["output"]["csrf_token"].Value<string>();
                            }

                            ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.sessions[CurrentBookmark] = session;
                            ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.csrfTokenSessions[CurrentBookmark] = csrfToken;

                            connection.Dispose();
                            callback.OnCmdSuccess(CmdType, "");
                            return;
                        }
                        else
                        {
                            // For any other command, an HTML page in place of data means the
                            // session cookie has expired. The callback is flagged and asked to log
                            // in and repeat the command. Otherwise the body is passed on as the
                            // result.
                            string response_string = await response.Content.ReadAsStringAsync();

                            if (response_string.Contains("<html>"))
                            {
                                callback.isCookieTimeout = true;
                                callback.LoginAndAction(CmdType, CurrentBookmark);
                            }
                            else
                            {
                                OnGetHttpResult(response_string);
                            }
                        }
                            connection.Dispose();

                        return;

                    // A 401 is reported as Error_U.
                    case HttpStatusCode.Unauthorized:
                        callback.OnCmdFailed(CmdType, (int)XMSHttpCommand.ErrorCode.Error_U);
                        connection.Dispose();
                        return;

                    // Because login turns redirects off, a successful login can answer with 302.
                    // The cookie and token are stored here exactly as in the login branch of the
                    // 200 case, whatever the CmdType.
                    case HttpStatusCode.Found:
                        string new_response_string = await response.Content.ReadAsStringAsync();

                        var new_headers = response.Headers;
                        string cookieValue = "";
                        IEnumerable<string> new_values;

                        if (new_headers.TryGetValues("Set-Cookie", out new_values))
                        {
                            cookieValue = new_values.First().Substring(new_values.First().IndexOf("=") + 1, new_values.First().IndexOf(";") - new_values.First().IndexOf("=") - 1);
                        }

                        string new_csrfToken = "";
                        if (new_response_string.Contains("csrf_token"))
                        {
                            //get json, user first should login ctrl/bin/json/16/0/userinfo
                            JObject response_content = JsonConvert.DeserializeObject<JObject>(new_response_string);
                            new_csrfToken = response_content["output"]["csrf_token"].Value<string>();
                        }

                        ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.sessions[CurrentBookmark] = cookieValue;
                        ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.csrfTokenSessions[CurrentBookmark] = new_csrfToken;

                        callback.OnCmdSuccess(CmdType, "");
                        connection.Dispose();
                        return;

                    // A 500 is reported as Error_I.
                    case HttpStatusCode.InternalServerError:
                        callback.OnCmdFailed(CmdType, (int)XMSHttpCommand.ErrorCode.Error_I);
                        connection.Dispose();
                        return;
                }
            }
            catch (Exception e)
            {
                // Errors are classified in order: timeout as Error_T, then a WebException whose
                // message mentions NameResolution as Error_N, then any other WebException as
                // Error_I, all through OnFailedFindIP. Everything else goes to OnCmdFailed with
                // code 8.
                if (e is TaskCanceledException)
                {
                    callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_T);
                }
                else if (e.InnerException is WebException)
                {
                    if (e.InnerException.Message.Contains("NameResolution"))
                    {
                        callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_N);
                    }
                    else
                    {
                        callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);
                    }
                }
                else
                {
                    callback.OnCmdFailed(CmdType, 8);
                }
                connection.Dispose();
                return;
            }


            // Reached only for status codes that the switch does not handle, which are reported as
            // Error_D.
            callback.OnCmdFailed(CmdType, (int)XMSHttpCommand.ErrorCode.Error_D);
            connection.Dispose();

        }

        /// <summary>
        /// Reports success for the current CmdType. The cloud methods also use it with an empty
        /// string for failures, so their callers must treat "" as no data.
        /// </summary>
        public void OnGetHttpResult(string response_string = "")
        {
            callback.OnCmdSuccess(CmdType, response_string);
        }

        /// <summary>
        /// Reuses the cloud cookie already saved on the bookmark. It stores the cookie value as
        /// this bookmark's session with an empty CSRF token, then posts the bookmark's MAC to the
        /// cloud connect endpoint. As an async void method, its result is seen only through the
        /// callback.
        /// </summary>
        public async void StartCloudLogin(BookmarkData bmk)
        {
            CmdType = AHttpRequest.HTTP_CLOUD_LOGIN;
            var cookieText = bmk.CloudCookie;
            // Strips the cookie name so that only the value is kept. Example: "xms.cloud.sid=abc"
            // becomes "abc".
            string cookieValue = cookieText.Replace("xms.cloud.sid=", "");
            ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.sessions[bmk] = cookieValue; //save cookie naming convention
            ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.csrfTokenSessions[bmk] = "";

            // Cloud requests always use http here, whatever the bookmark's HttpsSupport says.
            string protocolHeader = "http://";

            string ConnectURL = protocolHeader + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + XMSHttpCommand.CloudNVRCameraConnect;

            // Colons in the MAC are percent-encoded for the form body. Example: "00:11:22" becomes
            // "00%3A11%3A22".
            string myMAC = bmk.MAC.Replace(":", "%3A");

            // The client's redirect behaviour comes from whatever RequestAutoRedirect was last set
            // to on this instance.
            HttpClient connectClient = CreateHttpClient(CreateCookie(ConnectURL, "xms.cloud.sid", cookieValue), ConnectURL);
            connectClient.Timeout = new TimeSpan(0, 0, 30);
            HttpAppendData = null;
            HttpAppendData = new StringContent(String.Format("mac=" + myMAC));
            HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            try
            {
                HttpResponseMessage cloudResponse = await connectClient.PostAsync(new System.Uri(ConnectURL), HttpAppendData);

                // Any 2xx reply counts as connected and is reported as success with an empty
                // result. Other statuses are reported as Error_D.
                if (cloudResponse.IsSuccessStatusCode)
                {
                    OnGetHttpResult("");
                }
                else
                {
                    callback.OnCmdFailed(CmdType, (int)XMSHttpCommand.ErrorCode.Error_D);
                }
            }
            catch (Exception e)
            {
                if (e is TaskCanceledException)
                {
                    callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_T);
                }
                else if (e.InnerException is WebException)
                {
                    if (e.InnerException.Message.Contains("NameResolution"))
                        callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_N);
                    else if (e.InnerException.Message.Contains("ConnectFailure"))
                        callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);
                    else
                        callback.OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);

                }
                else
                {
                    callback.OnCmdFailed(CmdType, (int)XMSHttpCommand.ErrorCode.Error_D);
                }
            }
            connectClient.Dispose();
        }
        /// <summary>
        /// Logs in to the cloud with an MD5 of email%password, saves the returned cookie on the
        /// bookmark, and then fetches the recorder list with it. Every failure, including
        /// exceptions, reports success with an empty string instead of calling OnCmdFailed.
        /// </summary>
        public async void GetCloudNVRList(BookmarkData bmk, string email, string password)
        {
            string cookieText = "";
            string content = "";
            EncodedAccount = "";

            HttpAppendData = null;

            CmdType = AHttpRequest.HTTP_CLOUD_NVR_LIST_INFO;
            string DecryptPW = ((App)Xamarin.Forms.Application.Current).GetDatabase().AesDecrypt(password, XMSHttpCommand.EncryptionKey);
            EncodedAccount = EasyEncryption.MD5.ComputeMD5Hash(email + "%" + DecryptPW);
            HttpAppendData = new StringContent(String.Format("id=" + EncodedAccount));
            HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

            // A plain HttpClient is used here, so the custom handler, the cookie container and the
            // 30-second timeout of CreateHttpClient do not apply to this sequence.
            HttpClient hTTPClient = new HttpClient();

            string protocolHeader = "http://";

            string RequestURL = protocolHeader + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + XMSHttpCommand.CloudLoginCMD;
            try
            {
                HttpResponseMessage response = await hTTPClient.PostAsync(new System.Uri(RequestURL), HttpAppendData);

                if (response.IsSuccessStatusCode)
                {
                    var headers = response.Headers;
                    IEnumerable<string> values;

                    if (headers.TryGetValues("Set-Cookie", out values))
                    {
                        // The start is the position of the cookie name and the length is the
                        // position of the first ';'. When the header begins with the cookie name,
                        // the start is 0 and, for "xms.cloud.sid=abc; path=/", the result is
                        // "xms.cloud.sid=abc".
                        cookieText = values.First().Substring(values.First().IndexOf("xms.cloud.sid"), values.First().IndexOf(";"));
                        //save cookie
                        bmk.CloudCookie = cookieText;

                        // The full name=value text is sent as a raw Cookie header so that the
                        // following list request is made in the logged-in session.
                        hTTPClient.DefaultRequestHeaders.TryAddWithoutValidation("Cookie", cookieText);

                        string NVRListURL = protocolHeader + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + XMSHttpCommand.CloudNVRList;

                        // The list request waits on .Result instead of being awaited, so the
                        // calling thread is held until it completes.
                        HttpResponseMessage NVRList = hTTPClient.GetAsync(new System.Uri(NVRListURL)).Result;

                        if (NVRList.IsSuccessStatusCode)
                        {
                            content = await NVRList.Content.ReadAsStringAsync();

                            OnGetHttpResult(content);
                        }
                        else
                            OnGetHttpResult("");
                    }
                    else
                        OnGetHttpResult("");
                }
                else
                    OnGetHttpResult("");
            }
            catch (Exception)
            {
                OnGetHttpResult("");
            }

            hTTPClient.Dispose();
        }

        /// <summary>
        /// Needs a saved cloud cookie. It first posts the MAC to the connect endpoint and then
        /// fetches the camera list from the cloud server. A bookmark with an empty cookie is
        /// answered at once with an empty success result.
        /// </summary>
        public async void GetCloudNVRCameraList(BookmarkData bmk)
        {
            string content = "";
            CmdType = AHttpRequest.HTTP_CLOUD_CAMERA_LIST_INFO;

            if (bmk.CloudCookie != "")
            {
                string protocolHeader = "http://";

                string ConnectURL = protocolHeader + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + XMSHttpCommand.CloudNVRCameraConnect;
                string cookieValue = bmk.CloudCookie.Replace("xms.cloud.sid=", "");

                HttpClient hTTPClient = CreateHttpClient(CreateCookie(ConnectURL, "xms.cloud.sid", cookieValue), ConnectURL);
                hTTPClient.Timeout = new TimeSpan(0, 0, 30);

                string myMAC = bmk.MAC.Replace(":", "%3A");

                HttpAppendData = null;
                HttpAppendData = new StringContent(String.Format("mac=" + myMAC));
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                try
                {
                    HttpResponseMessage cloudResponse = await hTTPClient.PostAsync(new System.Uri(ConnectURL), HttpAppendData);

                    if (cloudResponse.IsSuccessStatusCode)
                    {
                        // After the connect succeeds, the cookie is sent both through the
                        // container (value only) and as a raw header (full text) for the list
                        // request.
                        hTTPClient.DefaultRequestHeaders.TryAddWithoutValidation("Cookie", bmk.CloudCookie);

                        string CameraListURL = protocolHeader + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + XMSHttpCommand.GetCameraListInformation;

                        HttpResponseMessage CameraList = hTTPClient.GetAsync(new System.Uri(CameraListURL)).Result;

                        if (CameraList.IsSuccessStatusCode)
                        {
                            content = await CameraList.Content.ReadAsStringAsync();

                            OnGetHttpResult(content);
                        }
                        else
                            OnGetHttpResult("");
                    }
                    else
                        OnGetHttpResult("");
                }
                catch (Exception)
                {
                    OnGetHttpResult("");
                }
                hTTPClient.Dispose();
            }
            else
                OnGetHttpResult("");
        }

        /// <summary>
        /// Checks whether the saved cloud cookie still works by fetching the recorder list. Only
        /// when that fails does it log in again, reconnect with the MAC, and hand the new cookie
        /// text to OnCmdFefreshCookieSuccess.
        /// </summary>
        public async void refreshCloudCookie(BookmarkData bmk)
        {
            CmdType = AHttpRequest.HTTP_CLOUD_REFRESH_COOKIE;
            // An empty cookie skips everything, and no callback is made.
            if (bmk.CloudCookie != "")
            {
                string protocolHeader = "http://";

                string NVRListURL = protocolHeader + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + XMSHttpCommand.CloudNVRList;

                string lastCookie = bmk.CloudCookie.Replace("xms.cloud.sid=", "");
                HttpClient NVRListClient = CreateHttpClient(CreateCookie(NVRListURL, "xms.cloud.sid", lastCookie), NVRListURL);

                NVRListClient.Timeout = new TimeSpan(0, 0, 30);

                try
                {
                    HttpResponseMessage NVRList = NVRListClient.GetAsync(new System.Uri(NVRListURL)).Result;
                    // A successful list request means the cookie is still valid, and nothing is
                    // reported. A failed login, a missing Set-Cookie header, or a failed connect
                    // also end with no callback.
                    if (!NVRList.IsSuccessStatusCode)
                    {
                        //need to relogin, then try ot connect again

                        string cookieText = "";
                        EncodedAccount = "";

                        HttpAppendData = null;
                        // The stored password is decrypted, and the same email%password hash as in
                        // GetCloudNVRList is used as the login id.
                        EncodedAccount = EasyEncryption.MD5.ComputeMD5Hash(bmk.User + "%" + ((App)Xamarin.Forms.Application.Current).GetDatabase().AesDecrypt(bmk.Password, XMSHttpCommand.EncryptionKey));
                        HttpAppendData = new StringContent(String.Format("id=" + EncodedAccount));
                        HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                        HttpClient loginClient = new HttpClient();

                        string RequestURL = protocolHeader + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + XMSHttpCommand.CloudLoginCMD;

                        HttpResponseMessage response = await loginClient.PostAsync(new System.Uri(RequestURL), HttpAppendData);

                        if (response.IsSuccessStatusCode)
                        {
                            var headers = response.Headers;
                            IEnumerable<string> values;

                            if (headers.TryGetValues("Set-Cookie", out values))
                            {
                                // The same extraction as in GetCloudNVRList. The full "name=value"
                                // text is passed to the callback, and only the value goes into the
                                // cookie container.
                                cookieText = values.First().Substring(values.First().IndexOf("xms.cloud.sid"), values.First().IndexOf(";"));
                                string ConnectURL = protocolHeader + PageController.getaddressfromdomain(XMSHttpCommand.CloudServerAddress) + XMSHttpCommand.CloudNVRCameraConnect;

                                string cookieValue = cookieText.Replace("xms.cloud.sid=", "");
                                string myMAC = bmk.MAC.Replace(":", "%3A");

                                HttpClient connectClient = CreateHttpClient(CreateCookie(ConnectURL, "xms.cloud.sid", cookieValue), ConnectURL);
                                connectClient.Timeout = new TimeSpan(0, 0, 30);
                                HttpAppendData = null;
                                HttpAppendData = new StringContent(String.Format("mac=" + myMAC));
                                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                                HttpResponseMessage cloudResponse = await connectClient.PostAsync(new System.Uri(ConnectURL), HttpAppendData);

                                if (cloudResponse.IsSuccessStatusCode)
                                {
                                    callback.OnCmdFefreshCookieSuccess(CmdType, bmk, cookieText);
                                }
                                connectClient.Dispose();

                            }
                        }
                        loginClient.Dispose();
                    }
                }
                catch (Exception)
                {
                    // Any exception in the check, the login or the connect is reported as a
                    // refresh failure. The clients created inside the try are then not disposed by
                    // the later lines.
                    callback.OnCmdFefreshCookieFailed();
                }

                NVRListClient.Dispose();
            }
        }
    }
}
