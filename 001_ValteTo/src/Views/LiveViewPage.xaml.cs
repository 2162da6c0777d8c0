using System;
using System.Net;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using System.Timers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CarouselView.FormsPlugin.Abstractions;

using ValteTo.Interfaces;
using ValteTo.Models;
using ValteTo.Services;
using ValteTo.CustomControl;
using ValteTo.Constants;
using ValteTo.Constants.Arguments;
using ValteTo.Views;

using LibVLCSharp.Forms.Shared;
using LibVLCSharp.Shared;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using SplitMode = ValteTo.Constants.UIConstant.SplitMode;
using DeviceOrientation = ValteTo.Constants.UIConstant.DeviceOrientation;
using PTZDomeAction = ValteTo.Constants.UIConstant.PTZDomeAction;
using CustomViewType = ValteTo.Constants.UIConstant.CustomViewType;

namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveViewPage : ContentPage, INotifyPropertyChanged, IPageOperationCallback, IDDNSLookupCallback
    {
        public int notificationidx = 0;

        /// <summary>
        /// Obtained from DependencyService in InitLiveViewParams and bound to this page. Address
        /// lookup, per-slot channel lookup, PTZ commands and snapshots all go through it, so it
        /// must be set before any of those run.
        /// </summary>
        public IChannelCollectionController PageController = null;

        private const string LandscapeContentPageID = "LandscapeContentPage";
        public RelativeLayout relativeLayout;
        public ObservableCollection<ChannelViewTemplateItem> CarouselItemList;
        public LibVLC _libvlc;
        public ObservableCollection<LibVLCSharp.Shared.MediaPlayer> Multiple_VLCMediaPlayerList;
        public ObservableCollection<LibVLCSharp.Shared.MediaPlayer> Single_VLCMediaPlayerList;
        public List<ChannelInfo> LiveViewInitChannelList;
        private RelativeLayout LandScapeSVContentRelativeLayout;
        public LandscapeContentPage LSVPage;
        private CarouselViewControl CarouselPages;
        private CarouselViewControl LSVCarousel;
        private StackLayout PTZDomePanel;
        private StackLayout PTZFuncPanel;
        private int ScreenWidth;
        private int ScreenHeight;
        private int PreviousPage;
        private RelativeLayout LSVLeft;
        private RelativeLayout LSVRight;
        private double TitleHeight = 0;
        private double NavigationBarHeight = 0;
        private Image ArcBackImage = null;
        private Image ChangeStreamImage = null;
        private Image changeAudioBtn = null;
        private ImageWithLongPressGesture Up = null;
        private ImageWithLongPressGesture Down = null;
        private ImageWithLongPressGesture Left = null;
        private ImageWithLongPressGesture Right = null;
        private ImageWithLongPressGesture ZoomIn = null;
        private ImageWithLongPressGesture ZoomOut = null;
        private ImageWithLongPressGesture AutoFocus = null;
        private System.Timers.Timer myRotateTimer = null;
        public bool recursiveWaiting = false;
        /// <summary>
        /// Set the first time initLiveViewPage_SizeChanged sees a landscape orientation, so the
        /// switch to the landscape multi layout and the hidden tab bar happen only once.
        /// </summary>
        private bool InitCheckLandscape = false;

        /// <summary>
        /// ConnectAllChannel writes these counters through an IPageOperationCallback. Because
        /// InitLiveViewParams makes this page the callback, by default they are the page's own
        /// values.
        /// </summary>
        int IPageOperationCallback.ExistCount { get; set; }
        int IPageOperationCallback.AvailableViewCount { get; set; }
        int IPageOperationCallback.TotalPageCount { get; set; }
        int IPageOperationCallback.PageIndexWhenSelectAll { get; set; }

        /// <summary>
        /// Updated by DeviceRotated and by initLiveViewPage_SizeChanged. The layout switches, the
        /// PTZ panel placement and the back-arc position all branch on it.
        /// </summary>
        public DeviceOrientation AppOrientation { get; set; }
        public DeviceOrientation AppLaunchOrientation { get; set; }

        /// <summary>
        /// Starting with an empty handler keeps the Invoke in OnSizeAllocated from hitting null;
        /// InitLiveViewParams adds DeviceRotated once.
        /// </summary>
        public event EventHandler<PageOrientationEventArgs> OnOrientationChanged = (e, a) => { };

        /// <summary>
        /// Called from the constructor. For each bookmark whose PNSSupport is true it asks the
        /// device manager to log that device in; bookmarks without the flag are skipped.
        /// </summary>
        public void checkPNSRegiterStatus()
        {
            foreach (var item in ((App)App.Current).GetDatabase().BookmarkList)
            {
                var tocheck = item.PNSSupport;
                if (tocheck == true)
                {
                    ((App)App.Current).DeviceManagerInstanse.PNSLoginDevice(item);
                }
            }
        }

        /// <summary>
        /// Checks every bookmarked site in turn and collects their cameras into
        /// LiveViewInitChannelList. initTotalBookSite is set to the bookmark count and
        /// bookSiteReadyCount to zero, and the request and failure paths call
        /// checkInitBookSiteReadyOrNot when they finish a site. When the count reaches the total,
        /// the collected list is compared with the saved channels. With no bookmarks,
        /// initTotalBookSite is 0 and no comparison runs. LiveViewInitChannelList is created in the
        /// constructor, so this can run only after construction.
        /// </summary>
        public async void checkAllChannelInfo()
        {
            LiveViewInitChannelList.Clear();
            initTotalBookSite = ((App)App.Current).GetDatabase().BookmarkList.Count;
            bookSiteReadyCount = 0;
            foreach (var item in ((App)App.Current).GetDatabase().BookmarkList)
            {
                try
                {
                    // InitLiveHttp, StartLiveRequest and OnSuccessFindIP all read
                    // currCheckBookSite, so it must point at this bookmark before the lookup
                    // starts.
                    currCheckBookSite = item;
                    // Port 443 skips the lookup and goes straight to the login over HTTPS, using
                    // the address getaddressfromdomain returns. Any other port first goes through
                    // a DDNSLookUpRequest that gets this page as its IDDNSLookupCallback.
                    if (item.Port == "443")
                    {
                        OnSuccessFindIP(PageController.getaddressfromdomain(item.Address), "443", true);
                    }
                    else
                    {
                        DDNSLookUpRequest ddns_request = new DDNSLookUpRequest();
                        ddns_request.InitVariable(this, PageController.getaddressfromdomain(item.Address), item.Port);
                        await ddns_request.Run();
                        await Task.Delay(500);
                    }
                    // OnSuccessFindIP stores the started login and camera-list task in
                    // liveRequestTask. Awaiting it keeps the loop on this site until that work
                    // ends, since the next iteration overwrites currCheckBookSite and the request
                    // fields.
                    await liveRequestTask;
                }
                catch (System.Exception e)
                {
                    // Exceptions are mapped to error codes before OnFailedFindIP counts the site
                    // as done. A TaskCanceledException gives Error_T, a message containing
                    // NameResolution gives Error_N, and ConnectFailure or anything else gives
                    // Error_I.
                    if (e is System.Threading.Tasks.TaskCanceledException)
                    {
                        OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_T);
                    }
                    else
                    {
                        if (e.Message.Contains("NameResolution"))
                        {
                            OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_N);
                        }
                        else if (e.Message.Contains("ConnectFailure"))
                        {
                            OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);
                        }
                        else
                            OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);
                    }
                }
            }
        }

        /// <summary>
        /// Re-reads the camera list of one bookmark and updates its saved channels through
        /// startRefreshConfig. When LiveViewInfoMap is empty it returns right after clearing
        /// LiveViewInitChannelList. It leaves initTotalBookSite unchanged, so the ready-count
        /// callbacks do nothing here unless a checkAllChannelInfo run is still counting.
        /// </summary>
        public async void refreshConfigByBookSite(BookmarkData newBmk)
        {
            LiveViewInitChannelList.Clear();
            var _Map = ((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap;
            if (_Map.Count() == 0) return;
            try
            {
                currCheckBookSite = newBmk;
                if (newBmk.Port == "443")
                {
                    OnSuccessFindIP(PageController.getaddressfromdomain(newBmk.Address), "443", true);
                }
                else
                {
                    DDNSLookUpRequest ddns_request = new DDNSLookUpRequest();
                    ddns_request.InitVariable(this, PageController.getaddressfromdomain(newBmk.Address), newBmk.Port);
                    await ddns_request.Run();
                    await Task.Delay(500);
                }
                await liveRequestTask;
            }
            catch (System.Exception e)
            {
                if (e is System.Threading.Tasks.TaskCanceledException)
                {
                    OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_T);
                }
                else
                {
                    if (e.Message.Contains("NameResolution"))
                    {
                        OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_N);
                    }
                    else if (e.Message.Contains("ConnectFailure"))
                    {
                        OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);
                    }
                    else
                        OnFailedFindIP((int)XMSHttpCommand.ErrorCode.Error_I);
                }
            }
            // Runs after the catch as well. A failed lookup or login therefore leaves
            // LiveViewInitChannelList empty, and startRefreshConfig then marks every saved channel
            // of this bookmark invalid.
            startRefreshConfig(LiveViewInitChannelList, currCheckBookSite);
        }

        /// <summary>
        /// Marks a saved channel valid only if some entry in allInfo has the same SiteIP,
        /// Rtsp_Port, ChInSite, Account and Password, and saves every channel either way. For
        /// example, a saved channel 3 is marked invalid when allInfo holds only channels 1 and 2 of
        /// its site, or holds channel 3 with another password. An empty allInfo marks all saved
        /// channels invalid.
        /// </summary>
        public void startCompareCameraInfo(List<ChannelInfo> allInfo)
        {
            var tmpMap = ((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap;
            foreach (var userdata in tmpMap)
            {
                bool isMatchInfo = false;
                var item = userdata.Value;

                for (int i = 0; i < allInfo.Count(); i++)
                {
                    if (allInfo[i].SiteIP == item.SiteIP &&
                        allInfo[i].Rtsp_Port == item.Rtsp_Port &&
                        allInfo[i].ChInSite == item.ChInSite &&
                        allInfo[i].Account == item.Account &&
                        allInfo[i].Password == item.Password)
                    {
                        isMatchInfo = true;
                        break;
                    }
                    else
                        isMatchInfo = false;
                }
                if (!isMatchInfo)
                {
                    item.isConnectInValid = true;
                    ((App)App.Current).GetDatabase().SaveChannelInfo(item);
                }
                else
                {
                    item.isConnectInValid = false;
                    ((App)App.Current).GetDatabase().SaveChannelInfo(item);
                }
            }
        }

        /// <summary>
        /// For the saved channels of currBmk, copies the site address, RTSP port and credentials
        /// from the first entry of allInfo, and marks a channel valid if allInfo has its ChInSite.
        /// The first entry is enough because AssignListThread gives every entry of one site the
        /// same values for these fields. An empty allInfo leaves those fields as they were and
        /// marks the site's channels invalid. Channels of other bookmarks are untouched.
        /// </summary>
        public void startRefreshConfig(List<ChannelInfo> allInfo, BookmarkData currBmk)
        {
            var tmpMap = ((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap;
            foreach (var userdata in tmpMap)
            {
                var item = userdata.Value;
                if (item.BookmarkID == currBmk.ID)
                {
                    if (allInfo.Count() == 0)
                    {
                        item.isConnectInValid = true;
                    }
                    else
                    {
                        item.SiteIP = allInfo[0].SiteIP;
                        item.Rtsp_Port = allInfo[0].Rtsp_Port;
                        item.Account = allInfo[0].Account;
                        item.Password = allInfo[0].Password;

                        for (int i = 0; i < allInfo.Count(); i++)
                        {
                            if (item.ChInSite == allInfo[i].ChInSite)
                            {
                                item.isConnectInValid = false;
                                break;
                            }
                            else
                                item.isConnectInValid = true;
                        }
                    }
                    ((App)App.Current).GetDatabase().SaveChannelInfo(item);
                }
            }
        }
        /// <summary>
        /// Reads RequestAutoRedirect as it stands, so InitLiveHttp must run first: the login needs
        /// redirects off and the camera list needs them on. On Android the handler comes from
        /// IHTTPClientHandlerCreationService; elsewhere it is a plain HttpClientHandler. Both get
        /// the same credential, certificate and cookie settings. base_address must be an absolute
        /// URI, because new Uri throws otherwise.
        /// </summary>
        private HttpClient CreateHttpClient(CookieContainer cookies, string base_address)
        {
            HttpClient client;
            if (Device.RuntimePlatform.Equals("Android"))
            {
                var handler = DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler2();
                handler.UseDefaultCredentials = false;
                handler.AllowAutoRedirect = RequestAutoRedirect;
                handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                handler.CookieContainer = cookies;
                client = new HttpClient(handler);
            }
            else
            {
                HttpClientHandler handler = new HttpClientHandler();
                handler.UseDefaultCredentials = false;
                handler.AllowAutoRedirect = RequestAutoRedirect;
                handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                handler.CookieContainer = cookies;
                client = new HttpClient(handler);
            }

            client.BaseAddress = new Uri(base_address);
            return client;
        }

        /// <summary>
        /// Returns a container holding one cookie scoped to cookie_belong_uri. StartLiveRequest
        /// passes the session cookie name and the session value, which is empty for the login
        /// request.
        /// </summary>
        private CookieContainer CreateCookie(string cookie_belong_uri, string name, string value)
        {
            CookieContainer cookies = new CookieContainer();
            cookies.Add(new Uri(cookie_belong_uri), new Cookie(name, value));
            return cookies;
        }

        public void InitLiveHttp(string ip, string port, string cmd, string account, string password, int cmd_type, string session = "", string csrfToken = "")
        {
            string protocol = "";
            if (currCheckBookSite.HttpsSupport)
                protocol = "https://";
            else
                protocol = "http://";
            HttpCMD = cmd;
            RequestURI = protocol + PageController.getaddressfromdomain(ip) + ":" + port;
            string decryptedPassword = ((App)App.Current).GetDatabase().AesDecrypt(password, XMSHttpCommand.EncryptionKey);
            EncodedAccount = EasyEncryption.MD5.ComputeMD5Hash(account + ":" + decryptedPassword);
            CmdType = cmd_type;
            CookieName = XMSHttpCommand.SessionCookie;
            CookieValue = session;
            CsrfTokenValue = csrfToken;
            // The login is a form POST with redirects off, so the response that carries the
            // Set-Cookie header is the one read.
            if (cmd == XMSHttpCommand.LoginCMD)
            {
                Method = System.Net.Http.HttpMethod.Post;
                RequestAutoRedirect = false;
                HttpAppendData = new StringContent("account=" + EncodedAccount);
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            // The camera-list GET follows redirects and sends an empty form body. The session and
            // CSRF token passed in become CookieValue and CsrfTokenValue.
            if (cmd == XMSHttpCommand.GetCameraListInformation)
            {
                Method = System.Net.Http.HttpMethod.Get;
                RequestAutoRedirect = true;
                HttpAppendData = new StringContent("");
                HttpAppendData.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
        }

        /// <summary>
        /// Counts one finished site while a checkAllChannelInfo run is pending, that is, while
        /// initTotalBookSite is above 0. On the last site it compares the collected list with the
        /// saved channels and resets both counters to 0, so later calls do nothing until the next
        /// run. With three bookmarks, the third call triggers the comparison.
        /// </summary>
        public void checkInitBookSiteReadyOrNot()
        {
            if (initTotalBookSite != 0)
            {
                bookSiteReadyCount++;
                if (initTotalBookSite == bookSiteReadyCount)
                {
                    startCompareCameraInfo(LiveViewInitChannelList);
                    initTotalBookSite = 0;
                    bookSiteReadyCount = 0;
                }
            }
        }

        /// <summary>
        /// Carries one site's camera-list response and its bookmark, so that StartLiveRequest can
        /// parse it with Task.Run and await the result.
        /// </summary>
        public class MyCameraListThread
        {
            public string cameraListStr { get; set; }
            public BookmarkData myBmk { get; set; }

            /// <summary>
            /// Parses output.camera_list, appends one ChannelInfo per camera to the page's
            /// LiveViewInitChannelList, then reports the site as done. An empty string or a missing
            /// camera_list returns before either step. A missing output object throws a
            /// NullReferenceException; that and any other parse failure surface in the awaiting
            /// StartLiveRequest, whose catch reports the site as done.
            /// </summary>
            public void AssignListThread()
            {
                if (cameraListStr == "")
                    return;

                JObject tmpJO = JsonConvert.DeserializeObject<JObject>(cameraListStr);
                JToken tmpArray = tmpJO["output"]["camera_list"];
                if (tmpArray == null)
                    return;
                int cameraCount = tmpArray.Count();
                for (int j = 0; j < cameraCount; j++)
                {
                    // Camera fields come from the JSON entry, and display settings start at
                    // defaults: hardware decode on, audio off, original ratio off. Connection
                    // fields come from the bookmark, so every entry from one site shares SiteIP,
                    // Rtsp_Port, Account and Password.
                    ChannelInfo channel = new ChannelInfo();
                    channel.BookmarkID = myBmk.ID;
                    channel.ChInSite = tmpArray[j].Value<int>("ch");
                    channel.Http_Port = tmpArray[j].Value<int>("http_port");
                    channel.ChannelIP = tmpArray[j].Value<string>("ip");
                    channel.Mac = tmpArray[j].Value<string>("mac");
                    channel.Model = tmpArray[j].Value<string>("model");
                    channel.Protocol = tmpArray[j].Value<string>("protocol");
                    channel.Title = tmpArray[j].Value<string>("title");
                    channel.Type = tmpArray[j].Value<int>("type");

                    channel.DisplayIndex = 0;
                    channel.isOriginalRatio = false;
                    channel.isAudioEnabled = false;
                    channel.isHardwareDecode = true;
                    channel.Account = myBmk.User;
                    // Copied as stored on the bookmark; InitLiveHttp shows that this stored form
                    // has to go through AesDecrypt before use.
                    channel.Password = myBmk.Password;
                    // Real_Address is the resolved address that OnSuccessFindIP wrote into the
                    // bookmark before the login.
                    channel.SiteIP = ((App)App.Current).LiveViewInstanse.PageController.getaddressfromdomain(myBmk.Real_Address);
                    // Convert.ToInt32 throws on a non-numeric RTSP port, which ends the parse for
                    // this site through the caller's catch.
                    channel.Rtsp_Port = Convert.ToInt32(myBmk.RTSP_Port);
                    channel.CloudCookie = "";
                    channel.LabelColor = "#0032A0";
                    ((App)App.Current).LiveViewInstanse.LiveViewInitChannelList.Add(channel);
                }
                ((App)App.Current).LiveViewInstanse.checkInitBookSiteReadyOrNot();
            }
        }

        /// <summary>
        /// Sends the request that InitLiveHttp configured and handles the response. A successful
        /// login reads the session cookie and CSRF token, reconfigures for the camera list and
        /// calls itself once more. A successful camera-list response is parsed by
        /// MyCameraListThread on a background task. A non-OK status or any exception, including the
        /// 30-second timeout, disposes the client and counts the site as done. myBmk is only handed
        /// to the parser; the login branch uses currCheckBookSite for the follow-up request.
        /// </summary>
        public async Task StartLiveRequest(BookmarkData myBmk)
        {
            HttpClient client = null;
            client = CreateHttpClient(CreateCookie(RequestURI, CookieName, CookieValue), RequestURI);
            client.Timeout = new TimeSpan(0, 0, 30);

            HttpResponseMessage response = null;

            try
            {
                // Both headers are added on every request; for the login they carry the empty
                // token and session.
                client.DefaultRequestHeaders.TryAddWithoutValidation("X-CSRF-TOKEN", CsrfTokenValue);
                client.DefaultRequestHeaders.TryAddWithoutValidation("Cookie", "login-already=" + CookieValue);
                if (Method == System.Net.Http.HttpMethod.Get)
                {
                    response = await client.GetAsync(new Uri(RequestURI + HttpCMD));
                }

                if (Method == System.Net.Http.HttpMethod.Post)
                {
                    response = await client.PostAsync(new Uri(RequestURI + HttpCMD), HttpAppendData);
                }
                var status = response.StatusCode;
                if (status == HttpStatusCode.OK)
                {
                    if (CmdType == AHttpRequest.HTTP_DYNA_CMD_LOGIN)
                    {
                        string cameraInfo = await response.Content.ReadAsStringAsync();

                        // Parsing cookie
                        IEnumerable<string> cookies;
                        String _session="";
                        if (response.Headers.TryGetValues("Set-Cookie", out cookies))
                        {
                            // The session value is the text between the first '=' and the first
                            // ';' of the first Set-Cookie header: from "sid=abc; Path=/" it takes
                            // "abc". A header without ';' gives a negative length, so Substring
                            // throws and the catch counts the site as done.
                            _session = cookies.First().Substring(cookies.First().IndexOf("=") + 1, cookies.First().IndexOf(";") - cookies.First().IndexOf("=")-1);
                        }
                        // Parsing csrf token
                        string csrfToken = "";
                        // The token is read from output.csrf_token only when the body mentions
                        // csrf_token; otherwise the camera-list request sends an empty token.
                        if (cameraInfo.Contains("csrf_token"))
                        {
                            JObject tmpJO = JsonConvert.DeserializeObject<JObject>(cameraInfo);
                            csrfToken = tmpJO["output"]["csrf_token"].Value<string>();
                        }
                        // The login client is disposed before the follow-up request, which creates
                        // its own client with the new session cookie.
                        client.Dispose();
                        BookmarkData data_index = currCheckBookSite;

                        InitLiveHttp(data_index.Real_Address, data_index.Real_Port, XMSHttpCommand.GetCameraListInformation
                            , data_index.User, data_index.Password, AHttpRequest.HTTP_GRT_CAMERA_LIST_INFO, _session, csrfToken);

                        // Awaiting the nested call makes the task that OnSuccessFindIP stored in
                        // liveRequestTask cover both the login and the camera-list request.
                        await StartLiveRequest(data_index);
                    }
                    else
                    {
                        string tmpCameraListStr = await response.Content.ReadAsStringAsync();

                        MyCameraListThread myCLT = new MyCameraListThread();
                        myCLT.cameraListStr = tmpCameraListStr;
                        myCLT.myBmk = myBmk;
                        // The parse runs on a thread-pool thread and is awaited, so the site is
                        // counted only after its cameras have been added.
                        var UpdateCameraListThread = Task.Run(new Action(myCLT.AssignListThread));
                        client.Dispose();
                        await UpdateCameraListThread;
                    }
                }
                else
                {
                    client.Dispose();
                    checkInitBookSiteReadyOrNot();
                }
            }
            catch (System.Exception)
            {
                client.Dispose();
                checkInitBookSiteReadyOrNot();
            }
        }

        /// <summary>
        /// Records the resolved address, port and HTTPS flag on currCheckBookSite, configures the
        /// login and starts it. The task is assigned to liveRequestTask before the await, so a
        /// caller that awaits the field after this method returns waits for the whole request
        /// chain.
        /// </summary>
        public async void OnSuccessFindIP(string ip, string port, bool isHttpsSupport)
        {
            currCheckBookSite.Real_Address = ip;
            currCheckBookSite.Real_Port = port;
            currCheckBookSite.HttpsSupport = isHttpsSupport;
            InitLiveHttp(ip, port, XMSHttpCommand.LoginCMD
                        , currCheckBookSite.User, currCheckBookSite.Password, AHttpRequest.HTTP_DYNA_CMD_LOGIN);
            liveRequestTask = StartLiveRequest(currCheckBookSite);
            await liveRequestTask;
        }

        /// <summary>
        /// Counts the failed site as done, so one unreachable site does not hold back the
        /// comparison. The error code selects a case, and every case is empty.
        /// </summary>
        public void OnFailedFindIP(int error)
        {
            checkInitBookSiteReadyOrNot();
            switch (error)
            {
                case (int)XMSHttpCommand.ErrorCode.Error_U:
                    break;
                case (int)XMSHttpCommand.ErrorCode.Error_I:
                    break;
                case (int)XMSHttpCommand.ErrorCode.Error_T:
                    break;
                case (int)XMSHttpCommand.ErrorCode.Error_N:
                    break;
            }
        }

        /// <summary>
        /// Counts the site as done when the lookup reports an inner exception instead of a result.
        /// </summary>
        public void OnInnerExceptionFindIP()
        {
            checkInitBookSiteReadyOrNot();
        }

        /// <summary>
        /// Set to this page in InitLiveViewParams and replaced by the callback given to
        /// ConnectAllChannel.
        /// </summary>
        private IPageOperationCallback PageOperationCallback;
        private BookmarkData currCheckBookSite = null;
        // The login and camera list request of currCheckBookSite, which the check of each site waits for.
        private Task liveRequestTask = Task.CompletedTask;
        /// <summary>
        /// Counters for one checkAllChannelInfo run: the number of bookmarks to wait for, and how
        /// many have finished. A value of 0 in initTotalBookSite means no run is pending.
        /// </summary>
        public int initTotalBookSite = 0;
        public int bookSiteReadyCount = 0;
        private bool isRotate = false;
        /// <summary>
        /// Share of the page height given to the video container. InitInnerLayout puts the tool
        /// panel at 5/6 of the height with a height of 1/6, so the two fill the page.
        /// </summary>
        private double HeightRatio = 5d / 6d;
        private int maxChannelPerPage = 6;
        private CustomViewContainer myCustomView = null;

        /// <summary>
        /// Request state written by InitLiveHttp and read by CreateHttpClient and StartLiveRequest.
        /// One set serves every site, so only one request chain may be in progress at a time.
        /// </summary>
        private String HttpCMD = "/login";
        private String RequestURI = "";
        private String EncodedAccount = "";
        private String CookieName = "";
        private String CookieValue = "";
        private String CsrfTokenValue = "";
        private StringContent HttpAppendData = null;
        private bool RequestAutoRedirect = true;
        private HttpMethod Method = System.Net.Http.HttpMethod.Get;
        /// <summary>
        /// Android and iOS each get their own tab icon file; other platforms keep the default icon.
        /// </summary>
        private void InitTabIcon()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    this.Icon = new FileImageSource { File = "liveview_white_64.png" };
                    break;
                case Device.iOS:
                    this.Icon = new FileImageSource { File = "liveview_white_ios@2x.png" };
                    break;
            }
        }

        /// <summary>
        /// Creates a fresh video container; DoAfterSleep calls this after discarding the old one to
        /// rebuild the page.
        /// </summary>
        private void InitCarouselPages()
        {
            myCustomView = new CustomViewContainer(CustomViewType.LiveView);
        }
        private void PageList_Add()
        {
        }

        private void PageList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Returns 2 on Android in landscape, 3 on Android otherwise, 2 on iOS, and 0 on any other
        /// platform.
        /// </summary>
        public int PlatformInitPass()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    if (AppOrientation == DeviceOrientation.Landscape)
                        return 2;
                    else if (AppOrientation == DeviceOrientation.Portrait)
                        return 3;
                    return 3;
                case Device.iOS:
                    return 2;
            }
            return 0;
        }
        /// <summary>
        /// Does nothing while the video container is already a child. Otherwise it clears the whole
        /// layout and adds the container at the parent's origin, with full width and a height of
        /// the page Height times HeightRatio (500 for a 600-high page). It then rebuilds the tool
        /// panel that the clear removed and sets the layout as content.
        /// </summary>
        public void SetMainCarouselPagePosition()
        {
            if (relativeLayout.Children.Contains(myCustomView))
                return;
            relativeLayout.Children.Clear();
            relativeLayout.Children.Add(myCustomView,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return parent.X;
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return parent.Y;
                    }),
                    Constraint.RelativeToParent(parent =>
                    {
                        return parent.Width;
                    }),
                    Constraint.RelativeToParent(parent =>
                    {
                        return Height * HeightRatio;
                    })
                    );
            InitToolButtonPlace();
            this.Content = relativeLayout;
        }
        public async void ShowLandscapeSingleView()
        {

        }

        /// <summary>
        /// Handles OnOrientationChanged. On iOS the tab bar is hidden in landscape and shown in
        /// portrait. The container's flags are reset, then the layout is rebuilt for the new
        /// orientation: single view keeps the view that was pressed, and multi view switches to the
        /// multi layout of that orientation.
        /// </summary>
        private void DeviceRotated(object s, PageOrientationEventArgs e)
        {
            AppOrientation = e.Orientation;
            if (Device.RuntimePlatform == Device.iOS)
            {
                if (AppOrientation == DeviceOrientation.Portrait)
                {
                    App.ValteToTab.IsHidden = false;
                }
                else if (AppOrientation == DeviceOrientation.Landscape)
                {
                    App.ValteToTab.IsHidden = true;
                }
            }
                
            myCustomView.cleanFlages();
            if (AppOrientation == DeviceOrientation.Portrait)
            {
                if (CurSplitMode == SplitMode.Single)
                {
                    int pressIdx = myCustomView.GetPressViewIdx();
                    myCustomView.switchToPortraitSingleLayout(pressIdx, true);
                }
                else if (CurSplitMode == SplitMode.Multi)
                {
                    myCustomView.switchToPortraitMultiLayout(false);
                }
            }
            else if (AppOrientation == DeviceOrientation.Landscape)
            {
                if (CurSplitMode == SplitMode.Single)
                {
                    int pressIdx = myCustomView.GetPressViewIdx();
                    myCustomView.switchToLandscapeSingleLayout(pressIdx, true);
                }
                else if (CurSplitMode == SplitMode.Multi)
                {
                    myCustomView.switchToLandscapeMultiLayout(false);
                }
            }
        }
        protected void rotateTimerUp(object sender, ElapsedEventArgs e)
        {

        }
        public void CallChangeOrientationOnPages()
        {

        }
        public void GetCarouselDataTemplateBySplitAndOrientation()
        {
        }
        public void CalculateUsingDimension(ref int UsingWidth, ref int UsingHeight)
        {
        }
        public void SetCarouselPageEnabled(bool enable)
        {
        }
        /// <summary>
        /// Last size seen by OnSizeAllocated. The constructor seeds them from Width and Height,
        /// which Xamarin.Forms reports as -1 before the first layout.
        /// </summary>
        private double _width, _height;
        private int CmdType;
        /// <summary>
        /// Before appInitSuccess only the size is stored. Afterwards, an unchanged size, or the
        /// first real size (previous width -1), is stored and handling ends there. A change of
        /// width raises OnOrientationChanged, with Portrait when width is less than height, but
        /// only if the Live View tab is current or the page is in multi view. A change of height
        /// alone stores the size and raises nothing. For example, 400 by 800 followed by 800 by 400
        /// raises Landscape. Exceptions are swallowed, and the carousel is re-enabled at the end.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            if (!appInitSuccess)
            {
                _width = width;
                _height = height;
                return;
            }

            if (!Equals(_width, -1) && !Equals(width, _width))
                isRotate = true;

            try
            {
                SetCarouselPageEnabled(false);

                double tmp = _width;
                if (!Equals(_width, width))
                {
                    // base is called only when the width changed, so a height-only change does not
                    // pass through the base layout here.
                    base.OnSizeAllocated(width, height);
                }

                if (Equals(_width, width) && Equals(_height, height))
                {
                    SetCarouselPageEnabled(true);
                    isRotate = false;
                    return;
                }

                _width = width;
                _height = height;

                if (Equals(tmp,-1.0))
                {
                    SetCarouselPageEnabled(true);
                    isRotate = false;
                    return;
                }

                if (!Equals(width, tmp))
                {
                    if (((App)Application.Current).GetCurrentTab() == Tabs.LiveView || 
                        (((App)Application.Current).GetCurrentTab() != Tabs.LiveView && CurSplitMode == SplitMode.Multi))
                    {
                        OnOrientationChanged.Invoke(this, new PageOrientationEventArgs((width < height) ? DeviceOrientation.Portrait : DeviceOrientation.Landscape));
                    }
                }
            }
            catch (Exception)
            {
            }
            SetCarouselPageEnabled(true);
            isRotate = false;
        }

        /// <summary>
        /// Runs once, from the startup timer, after appInitSuccess is set. It reads the orientation
        /// and the saved page count. On the first landscape start it hides the tab bar (and, on
        /// Android, the navigation bar), switches to the landscape multi layout and, on Android,
        /// switches to the live page. It then records the launch orientation and refreshes the page
        /// label.
        /// </summary>
        private void initLiveViewPage_SizeChanged()
        {
            if (!appInitSuccess)
                return;

            double tmpHeight = 0;
            double tmpWidth = 0;
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    ScreenWidth = DependencyService.Get<IDisplayInformation>().GetScreenWidthPixels();
                    ScreenHeight = DependencyService.Get<IDisplayInformation>().GetScreenHeightPixels();
                    tmpHeight = this.Height * (((double)ScreenWidth) / this.Width);
                    tmpWidth = this.Width * (((double)ScreenWidth) / this.Width);
                    break;
                case Device.iOS:
                    tmpHeight = this.Height;
                    tmpWidth = this.Width;
                    break;
            }

            AppOrientation = DependencyService.Get<IDeviceOrientation>().GetOrientation();

            totalPageNum = ((App)App.Current).GetDatabase().GetTotalPageCount();

            if (!InitCheckLandscape)
            {
                if (AppOrientation == DeviceOrientation.Landscape)
                {
                    App.ValteToTab.IsHidden = true;
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        NavigationPage.SetHasNavigationBar(App.ValteToTab, false);
                    }
                    InitCheckLandscape = true;
                    myCustomView.switchToLandscapeMultiLayout(false);
                    if(Device.RuntimePlatform == Device.Android)
                        ((App)(App.Current)).switchToLivePage();
                }
            }

            UpdateChildrenLayout();
            UpdatePages();

            if (AppOrientation == DeviceOrientation.Portrait)
            {
                AppLaunchOrientation = DeviceOrientation.Portrait;
            }
            else if (AppOrientation == DeviceOrientation.Landscape)
            {
                AppLaunchOrientation = DeviceOrientation.Landscape;
            }

            if (AppOrientation == DeviceOrientation.Landscape)
            {
                if (Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet)
                {
                }
            }

            UpdatePages();
        }

        public async void PositionChanged(object sender, PositionSelectedEventArgs e)
        {

        }
        public async void LSVCarouselPositionChanged(object sender, PositionSelectedEventArgs e)
        {
        }

        /// <summary>
        /// Starts streaming for the current page and mode only while Live View is the selected tab,
        /// then refreshes the page label. updateCurrentPage and most of the channel handlers end up
        /// here.
        /// </summary>
        public void LivePageStreamBasedOnOrientationAndSplit()
        {
            if (!(((App)Application.Current).GetCurrentTab() == Tabs.LiveView))
                return;
            if (myCustomView != null)
                myCustomView.ViewPageStream();
            UpdatePages();
        }

        public void SetAndroidContext(object context)
        {
            PageController.SetAndroidContext(context);
        }

        public bool AndroidDefaultImageBeenSet()
        {
            return BitmapSet;
        }
        /// <summary>
        /// The default image is passed to the controller at most once; BitmapSet records that, and
        /// AndroidDefaultImageBeenSet reports it.
        /// </summary>
        public void SetAndroidDefaultImage(object image)
        {
            if (!BitmapSet)
            {
                PageController.SetDefaultImage(image);
                BitmapSet = true;
            }
        }

        /// <summary>
        /// True while the tool panel shows the expanded arc-menu buttons; ArcMentTapped sets it and
        /// ArcBackTapped clears it.
        /// </summary>
        private bool bArcMenuTapped = false;
        /// <summary>
        /// Rebuilds the tool panel in its current state: expanded shows the buttons for the current
        /// split mode, and collapsed shows the arc menu and the page label.
        /// </summary>
        public void InitToolButtonPlaceByArcMenuTapped()
        {
            if (bArcMenuTapped)
            {
                if (CurSplitMode == SplitMode.Multi)
                    SetMultiViewToolBtn();
                else
                    SetSingleViewToolBtn();
            }
            else
            {
                MultiViewTollBtnIsShowing = false;
                InitToolButtonPlace();
            }
        }
        /// <summary>
        /// Replaces the tool panel. Overlays added straight to relativeLayout (the PTZ panels, the
        /// page picker and the container's selection stack) are removed first, so the only
        /// remaining child besides the video container is the old panel, which is then removed as
        /// the last child. The new panel goes at 5/6 of the page height with a height of 1/6, which
        /// is 500 and 100 on a 600-high page. Other methods reach its inner RelativeLayout as
        /// relativeLayout.Children[1].Children[0], which relies on this order.
        /// </summary>
        public void InitInnerLayout()
        {
            StackLayout PanelAboveSelectionPanel = new StackLayout { Orientation = StackOrientation.Horizontal };
            PanelAboveSelectionPanel.Children.Add(new RelativeLayout());

            if (PTZDomePanel != null && relativeLayout.Children.Contains(PTZDomePanel))
                relativeLayout.Children.Remove(PTZDomePanel);

            if (PTZFuncPanel != null && relativeLayout.Children.Contains(PTZFuncPanel))
                relativeLayout.Children.Remove(PTZFuncPanel);

            if (PageSelectionStack != null && relativeLayout.Children.Contains(PageSelectionStack))
                relativeLayout.Children.Remove(PageSelectionStack);

            if (myCustomView.tapAndLongPressSelectionStack != null && relativeLayout.Children.Contains(myCustomView.tapAndLongPressSelectionStack))
            {
                relativeLayout.Children.Remove(myCustomView.tapAndLongPressSelectionStack);
            }

            if (relativeLayout.Children.Count > 1) //PanelAboveSelectionPanel is always there
            {
                relativeLayout.Children.RemoveAt(relativeLayout.Children.Count - 1);
            }

            relativeLayout.Children.Add(PanelAboveSelectionPanel,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return parent.X;
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((Height / 6) * 5);
                    }),
                    Constraint.RelativeToParent(parent =>
                    {
                        return parent.Width;
                    }),
                    Constraint.RelativeToParent(parent =>
                    {
                        return (Height / 6);
                    })
                    );
        }
        /// <summary>
        /// True once SetMultiViewToolBtn has shown the multi-view buttons; while it is set,
        /// UpdatePages does not re-add the page label to the panel.
        /// </summary>
        private bool MultiViewTollBtnIsShowing = false;
        /// <summary>
        /// Builds the collapsed panel: a 45 by 45 arc-menu image centred in the panel, whose tap
        /// opens the mode buttons, and the page label. The label is created once and re-added on
        /// each rebuild.
        /// </summary>
        public void InitToolButtonPlace()
        {
            InitInnerLayout();
            Image ArcMenuImage = new Image { Source = "arcmenu_base.png", HorizontalOptions = LayoutOptions.Center };
            ArcMenuImage.BackgroundColor = Color.Transparent;
            ArcMenuImage.WidthRequest = 45;
            ArcMenuImage.HeightRequest = 45;
            TapGestureRecognizer t1 = new TapGestureRecognizer();
            t1.Tapped += ArcMentTapped;
            ArcMenuImage.GestureRecognizers.Add(t1);
            RelativeLayout PanelAboveSelectionPanel = (((relativeLayout.Children[1]) as StackLayout).Children[0]) as RelativeLayout;
            PanelAboveSelectionPanel.Children.Add(ArcMenuImage,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((parent.Width / 2) - (ArcMenuImage.Width / 2));
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return (parent.Height / 2 - ArcMenuImage.Height / 2);
                    }));

            if (PageLabel == null)
                PageLabel = InitPickerSource();
            MeasurePagelabelDimension();
        }

        /// <summary>
        /// Anchor for the page picker, written by the page label's position constraints during
        /// layout and read by PageSelection. Both stay 0 until the label has been laid out.
        /// </summary>
        private double PageSelectionX = 0, PageSelectionY = 0;
        /// <summary>
        /// Centres the page label on x = 5/6 of the page width, and vertically in a panel of height
        /// Height/6. It also records PageSelectionX, 1.2 label widths left of that line, and
        /// PageSelectionY, the label's top. With a width of 360 and a 40-wide label, the label sits
        /// at x 280 and PageSelectionX is 252.
        /// </summary>
        public void MeasurePagelabelDimension()
        {
            RelativeLayout PanelAboveSelectionPanel = (((relativeLayout.Children[1]) as StackLayout).Children[0]) as RelativeLayout;
            PanelAboveSelectionPanel.Children.Add(PageLabel,
                    Constraint.RelativeToParent((parent) =>
                    {
                        PageSelectionX = ((Width / 6) * 5) - (PageLabel.Width * 1.2);
                        return ((Width / 6) * 5) - (PageLabel.Width / 2);
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        var upNavHeight = Height / 6;
                        PageSelectionY = (upNavHeight / 2) - (PageLabel.Height / 2);
                        return (upNavHeight / 2) - (PageLabel.Height / 2);
                    }));
        }

        /// <summary>
        /// Reassigning CurrentPageIndex to itself changes nothing, so the call comes down to
        /// refreshing the page label.
        /// </summary>
        public void ReMeasureLayout()
        {
            int tmpCurrentIdx = CurrentPageIndex;
            CurrentPageIndex = tmpCurrentIdx;
            UpdatePages();
        }

        private void InitLandScapeSingleViewSideToolButtons(RelativeLayout rlayout)
        {

        }

        /// <summary>
        /// Expands the arc menu: closes an open page picker, switches the tapped image to its
        /// pressed picture and builds the buttons for the current split mode.
        /// </summary>
        private void ArcMentTapped(object sender, EventArgs e)
        {
            bArcMenuTapped = true;
            if (PageSelectionStack != null && relativeLayout.Children.Contains(PageSelectionStack))
            {
                relativeLayout.Children.Remove(PageSelectionStack);
            }
            Image tmpImage = (Image)sender;
            tmpImage.Source = "arcmenu_base_d.png";

            switch (GetSplitMode())
            {
                case SplitMode.Multi:
                    SetMultiViewToolBtn();
                    break;
                case SplitMode.Single:
                    SetSingleViewToolBtn();
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the panel with four 40 by 40 buttons centred at 1/5, 2/5, 3/5 and 4/5 of the
        /// panel width: add page, remove page, remove the page's channels, and help, followed by
        /// the back arc at the right edge. UsingWidth and UsingHeight are read once here, and the
        /// constraints use those values rather than the parent's size at layout time.
        /// </summary>
        public void SetMultiViewToolBtn()
        {
            InitInnerLayout();
            RelativeLayout PanelAboveSelectionPanel = (((relativeLayout.Children[1]) as StackLayout).Children[0]) as RelativeLayout;
            PanelAboveSelectionPanel.Children.Clear();

            var UsingWidth = PanelAboveSelectionPanel.Width;
            var UsingHeight = PanelAboveSelectionPanel.Height;

            var btn = new Image
            {
                Source = "arcmenu_add.png",
                WidthRequest = 40,
                HeightRequest = 40,
            };

            PanelAboveSelectionPanel.Children.Add(btn,
                Constraint.RelativeToParent((parent) =>
                {
                    return ((UsingWidth / 5 * 1) - btn.Width / 2);
                }),
                Constraint.RelativeToParent((parent) =>
                {
                    return (UsingHeight / 2 - btn.Height / 2);
                }));

            TapGestureRecognizer t0 = new TapGestureRecognizer();
            t0.Tapped += TgrAddPageTapped;
            btn.GestureRecognizers.Add(t0);

            var btn2 = new Image
            {
                Source = "arcmenu_remove.png",
                WidthRequest = 40,
                HeightRequest = 40,
            };

            PanelAboveSelectionPanel.Children.Add(btn2,
                Constraint.RelativeToParent((parent) =>
                {
                    return ((UsingWidth / 5 * 2) - btn2.Width / 2);
                }),
                Constraint.RelativeToParent((parent) =>
                {
                    return (UsingHeight / 2 - btn2.Height / 2);
                }));
            TapGestureRecognizer t1 = new TapGestureRecognizer();
            t1.Tapped += TgrRemovePage_Tapped;
            btn2.GestureRecognizers.Add(t1);

            var btn3 = new Image
            {
                Source = "arcmenu_disconnect.png",
                WidthRequest = 40,
                HeightRequest = 40,
            };

            PanelAboveSelectionPanel.Children.Add(btn3,
                Constraint.RelativeToParent((parent) =>
                {
                    return ((UsingWidth / 5 * 3) - btn3.Width / 2);
                }),
                Constraint.RelativeToParent((parent) =>
                {
                    return (UsingHeight / 2 - btn3.Height / 2);
                }));
            TapGestureRecognizer t6 = new TapGestureRecognizer();
            t6.Tapped += TgrRemovePageVideo_Tapped;
            btn3.GestureRecognizers.Add(t6);

            var btn4 = new Image
            {
                Source = "arcmenu_help.png",
                WidthRequest = 40,
                HeightRequest = 40,
            };

            PanelAboveSelectionPanel.Children.Add(btn4,
                Constraint.RelativeToParent((parent) =>
                {
                    return ((UsingWidth / 5 * 4) - btn4.Width / 2);
                }),
                Constraint.RelativeToParent((parent) =>
                {
                    return (UsingHeight / 2 - btn4.Height / 2);
                }));
            TapGestureRecognizer t7 = new TapGestureRecognizer();
            t7.Tapped += TgrHelp_Tapped;
            btn4.GestureRecognizers.Add(t7);
            ShowArcBackBtn(PanelAboveSelectionPanel);
            MultiViewTollBtnIsShowing = true;
        }

        private bool BitmapSet = false;
        /// <summary>
        /// Rebuilds the panel for single view. Android gets four buttons whose left edges are at
        /// k/5 of the width minus 40: dome, stream switch, snapshot and audio. iOS gets three at
        /// k/4 minus 40, without snapshot. The stream and audio images are created without a
        /// picture; SetChangeStreamImageSource fills them in from the channel at CurrentPageIndex.
        /// </summary>
        private void SetSingleViewToolBtn()
        {
            InitInnerLayout();
            RelativeLayout PanelAboveSelectionPanel = (((relativeLayout.Children[1]) as StackLayout).Children[0]) as RelativeLayout;
            PanelAboveSelectionPanel.Children.Clear();

            var UsingWidth = PanelAboveSelectionPanel.Width;
            var UsingHeight = PanelAboveSelectionPanel.Height;

            if (Device.RuntimePlatform == Device.Android)
            {
                var btn = new Image
                {
                    Source = "arcmenu_dome.png",
                    WidthRequest = 40,
                    HeightRequest = 40,
                };

                PanelAboveSelectionPanel.Children.Add(btn,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((UsingWidth / 5 * 1) - 40);
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return (UsingHeight / 2 - btn.Height / 2);
                    }));
                TapGestureRecognizer t2 = new TapGestureRecognizer();
                t2.Tapped += PTZDomeTapped;
                btn.GestureRecognizers.Add(t2);

                ChangeStreamImage = new Image
                {
                    WidthRequest = 40,
                    HeightRequest = 40,
                };

                PanelAboveSelectionPanel.Children.Add(ChangeStreamImage,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((UsingWidth / 5 * 2) - 40);
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return (UsingHeight / 2 - ChangeStreamImage.Height / 2);
                    }));
                TapGestureRecognizer t3 = new TapGestureRecognizer();
                t3.Tapped += SwitchStreamTapped;
                ChangeStreamImage.GestureRecognizers.Add(t3);

                var btn3 = new Image
                {
                    Source = "arcmenu_snapshot.png",
                    WidthRequest = 40,
                    HeightRequest = 40,
                };

                PanelAboveSelectionPanel.Children.Add(btn3,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((UsingWidth / 5 * 3) - 40);
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return (UsingHeight / 2 - btn3.Height / 2);
                    }));
                TapGestureRecognizer t5 = new TapGestureRecognizer();
                t5.Tapped += SnapShotTapped;
                btn3.GestureRecognizers.Add(t5);

                changeAudioBtn = new Image
                {
                    WidthRequest = 40,
                    HeightRequest = 40,
                };

                PanelAboveSelectionPanel.Children.Add(changeAudioBtn,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((UsingWidth / 5 * 4) - 40);
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return (UsingHeight / 2 - changeAudioBtn.Height / 2);
                    }));
                TapGestureRecognizer t4 = new TapGestureRecognizer();
                t4.Tapped += ChangeAudioTapped;
                changeAudioBtn.GestureRecognizers.Add(t4);
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                var btn = new Image
                {
                    Source = "arcmenu_dome.png",
                    WidthRequest = 40,
                    HeightRequest = 40,
                };

                PanelAboveSelectionPanel.Children.Add(btn,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((UsingWidth / 4 * 1) - 40);
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return (UsingHeight / 2 - btn.Height / 2);
                    }));
                TapGestureRecognizer t4 = new TapGestureRecognizer();
                t4.Tapped += PTZDomeTapped;
                btn.GestureRecognizers.Add(t4);

                ChangeStreamImage = new Image
                {
                    WidthRequest = 40,
                    HeightRequest = 40,
                };

                PanelAboveSelectionPanel.Children.Add(ChangeStreamImage,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((UsingWidth / 4 * 2) - 40);
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return (UsingHeight / 2 - ChangeStreamImage.Height / 2);
                    }));
                TapGestureRecognizer t5 = new TapGestureRecognizer();
                t5.Tapped += SwitchStreamTapped;
                ChangeStreamImage.GestureRecognizers.Add(t5);

                changeAudioBtn = new Image
                {
                    WidthRequest = 40,
                    HeightRequest = 40,
                };

                PanelAboveSelectionPanel.Children.Add(changeAudioBtn,
                    Constraint.RelativeToParent((parent) =>
                    {
                        return ((UsingWidth / 4 * 3) - 40);
                    }),
                    Constraint.RelativeToParent((parent) =>
                    {
                        return (UsingHeight / 2 - changeAudioBtn.Height / 2);
                    }));
                TapGestureRecognizer t7 = new TapGestureRecognizer();
                t7.Tapped += ChangeAudioTapped;
                changeAudioBtn.GestureRecognizers.Add(t7);
            }

            SetChangeStreamImageSource(CurrentPageIndex);
            ShowArcBackBtn(PanelAboveSelectionPanel);
        }

        /// <summary>
        /// Shows the stream and audio state of the channel in slot index. StreamType 0 shows the
        /// main-to-sub picture and any other value the sub-to-main one, and the audio picture shows
        /// on or off. An empty slot shows sub-to-main and audio off. Does nothing until
        /// SetSingleViewToolBtn has created ChangeStreamImage; that method creates changeAudioBtn
        /// together with it.
        /// </summary>
        public void SetChangeStreamImageSource(int index)
        {
            if (ChangeStreamImage == null)
                return;

            if (((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap.ContainsKey(index))
            {
                var ch = ((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap[index];
                if (ch.StreamType == 0)
                    ChangeStreamImage.Source = "arcmenu_switch_m2s.png";
                else
                    ChangeStreamImage.Source = "arcmenu_switch_s2m.png";
                if (!ch.isAudioEnabled)
                    changeAudioBtn.Source = "audio_off.png";
                else
                    changeAudioBtn.Source = "audio_on.png";
            }
            else
            {
                ChangeStreamImage.Source = "arcmenu_switch_s2m.png";
                changeAudioBtn.Source = "audio_off.png";
            }
        }

        /// <summary>
        /// After confirmation and a 500 ms pause, removes the current page on the main thread. With
        /// one page, its channels are removed but the page stays, and the count is not saved. On
        /// the last page, the count and the index both drop by one, so 3 pages at index 2 become 2
        /// pages at index 1. On an earlier page the index stays and now shows the page that
        /// followed. The new count is saved and the label refreshed.
        /// </summary>
        private async void TgrRemovePage_Tapped(object sender, EventArgs e)
        {
            var accepted = await DisplayAlert("", AppStringResources.Live_Remove_Page, AppStringResources.OK, AppStringResources.Cancel);
            if (!accepted)
                return;
            await Task.Delay(500);
            Device.BeginInvokeOnMainThread(() =>
            {
                if (totalPageNum == 1)
                {
                    RemovePage(CurrentPageIndex);
                    updateCurrentPage();
                }
                else
                {
                    if (CurrentPageIndex == totalPageNum - 1)
                    {
                        RemovePage(CurrentPageIndex);
                        totalPageNum--;
                        CurrentPageIndex -= 1;
                        updateCurrentPage();
                    }
                    else
                    {
                        RemovePage(CurrentPageIndex);
                        totalPageNum--;
                        updateCurrentPage();
                    }
                    ((App)App.Current).GetDatabase().SavePageCount(totalPageNum);
                    UpdatePages();
                }
            });
        }

        /// <summary>
        /// Pushes the help page unless it is already on top, so repeated taps do not stack copies.
        /// MainPage must be a NavigationPage.
        /// </summary>
        private async void TgrHelp_Tapped(object sender, EventArgs e)
        {
            NavigationPage nav = (((App)App.Current).MainPage) as NavigationPage;
            if (nav.Navigation.NavigationStack.Count == 0 || nav.Navigation.NavigationStack.Last().GetType() != typeof(HelpPage))
            {
                await nav.PushAsync(new HelpPage());
            }
        }

        /// <summary>
        /// Unlike the remove-page button, RemovePageStream empties the current page's slots without
        /// shifting later pages, so the page count stays the same.
        /// </summary>
        private async void TgrRemovePageVideo_Tapped(object sender, EventArgs e)
        {
            var accepted = await DisplayAlert("", AppStringResources.Live_Remove_Channel, AppStringResources.OK, AppStringResources.Cancel);
            if (accepted)
            {
                RemovePageStream(CurrentPageIndex);
                updateCurrentPage();
            }
            else
                return;
        }

        /// <summary>
        /// Returns true as soon as any saved channel has audio enabled, and false for an empty map.
        /// </summary>
        public bool checkVLCAudioEnable()
        {
            bool check = false;
            var tmpMap = ((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap;
            foreach (var userdata in tmpMap)
            {
                if (userdata.Value.isAudioEnabled)
                {
                    check = true;
                    break;
                }
            }
            return check;
        }

        public void RemoveSingleStream(int index)
        {
            PageController.RemoveStream_IOS(index);
        }

        /// <summary>
        /// Collapses the arc menu back to the base panel.
        /// </summary>
        public void ArcBackTapped(object sender, EventArgs e)
        {
            bArcMenuTapped = false;
            InitToolButtonPlace();
        }

        /// <summary>
        /// The back-arc image and its tap handler are created once and reused in later panels;
        /// SetBackArcPositionByOrientation places the image on the panel.
        /// </summary>
        public void ShowArcBackBtn(RelativeLayout R)
        {
            if (ArcBackImage == null)
            {
                ArcBackImage = new Image { Source = "arcmenu_base.png", WidthRequest = 45, HeightRequest = 45 };
                TapGestureRecognizer t0 = new TapGestureRecognizer();
                t0.Tapped += ArcBackTapped;
                ArcBackImage.GestureRecognizers.Add(t0);
            }
            SetBackArcPositionByOrientation();
        }

        /// <summary>
        /// Cached back-arc positions per orientation; 0,0 means not yet computed.
        /// </summary>
        private double LandscapeBackArcPosX = 0;
        private double LandscapeBackArcPosY = 0;
        private double PortraitBackArcPosX = 0;
        private double PortraitBackArcPosY = 0;

        /// <summary>
        /// Places the back arc at the right edge of the panel, vertically centred; 45 is its size
        /// and 22.5 half of it. The first time for an orientation, the constraints compute the
        /// position and store it, and later calls reuse the stored values. For a panel 360 wide and
        /// 100 high, it sits at 315, 27.5.
        /// </summary>
        public void SetBackArcPositionByOrientation()
        {
            RelativeLayout PanelAboveSelectionPanel = (((relativeLayout.Children[1]) as StackLayout).Children[0]) as RelativeLayout;
            double UsingWidth = PanelAboveSelectionPanel.Width;
            double UsingHeight = PanelAboveSelectionPanel.Height;
            if (AppOrientation == DeviceOrientation.Portrait)
            {
                if (PortraitBackArcPosX == 0 && PortraitBackArcPosY == 0)
                {
                    PanelAboveSelectionPanel.Children.Add(ArcBackImage,
                        Constraint.RelativeToParent((parent) =>
                        {
                            PortraitBackArcPosX = UsingWidth - 45;
                            return (UsingWidth - 45);
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            PortraitBackArcPosY = (UsingHeight / 2 - 22.5);
                            return (UsingHeight / 2 - 22.5);
                        }));
                }
                else
                {
                    PanelAboveSelectionPanel.Children.Add(ArcBackImage,
                        Constraint.RelativeToParent((parent) =>
                        {
                            return PortraitBackArcPosX;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return PortraitBackArcPosY;
                        }));
                }
            }
            else if (AppOrientation == DeviceOrientation.Landscape)
            {
                if (LandscapeBackArcPosX == 0 && LandscapeBackArcPosY == 0)
                {
                    PanelAboveSelectionPanel.Children.Add(ArcBackImage,

                        Constraint.RelativeToParent((parent) =>
                        {
                            LandscapeBackArcPosX = UsingWidth - 45;
                            return (UsingWidth - 45);
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            LandscapeBackArcPosY = (UsingHeight / 2 - 22.5);
                            return (UsingHeight / 2 - 22.5);
                        }));
                }
                else
                {
                    PanelAboveSelectionPanel.Children.Add(ArcBackImage,
                        Constraint.RelativeToParent((parent) =>
                        {
                            return LandscapeBackArcPosX;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return LandscapeBackArcPosY;
                        }));
                }
            }
        }

        private int PTZDomeIconWidth = 40;
        private int PTZDomeIconHeight = 40;
        private int PTZFuncIconWidth = 50;
        private int PTZFuncIconHeight = 40;
        JoystickControl joystickControl;
        /// <summary>
        /// Maps each zoom and focus image to its PTZ action, so one tap handler serves all three.
        /// </summary>
        Dictionary<ImageWithLongPressGesture, PTZDomeAction> DomeActions;
        /// <summary>
        /// Opens the PTZ controls for the current channel. The panel is emptied, and a 150 by 150
        /// joystick panel is added to relativeLayout at x 10, with a y that depends on orientation
        /// and platform. The zoom and focus images share one tap recognizer and are registered in
        /// DomeActions; in portrait they stack as a zoom row over autofocus, and in landscape they
        /// sit in one row. Sizes are read from relativeLayout once, when the tap happens. Both
        /// panels sit on relativeLayout rather than on the tool panel, which is why InitInnerLayout
        /// removes them by name.
        /// </summary>
        public void PTZDomeTapped(object sender, EventArgs e)
        {
            if (DomeActions == null)
            {
                DomeActions = new Dictionary<ImageWithLongPressGesture, PTZDomeAction>();
            }
            DomeActions.Clear();

            RelativeLayout PanelAboveSelectionPanel = (((relativeLayout.Children[1]) as StackLayout).Children[0]) as RelativeLayout;
            PanelAboveSelectionPanel.Children.Clear();

            var w = relativeLayout.Width;
            var h = relativeLayout.Height;
            var y = relativeLayout.Y;

            int Radius = 65;

            joystickControl = new JoystickControl();
            PTZDomePanel = new StackLayout { Orientation = StackOrientation.Vertical };
            PTZDomePanel.Children.Add(joystickControl);

            if (AppOrientation == DeviceOrientation.Portrait)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    relativeLayout.Children.Add(PTZDomePanel,
                        Constraint.RelativeToParent((parent) =>
                        {
                            return 10;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            // In iOS portrait, the joystick top is y plus 5/6 of the height minus
                            // 75, centring its 150 height on the panel's top edge; with y 0 and a
                            // height of 600, that is 425.
                            return y + h * 5 / 6 - 75;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return 150;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return 150;
                        })
                        );
                }
                else
                {
                    relativeLayout.Children.Add(PTZDomePanel,
                        Constraint.RelativeToParent((parent) =>
                        {
                            return 10;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Height - 150 - 10;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return 150;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return 150;
                        })
                        );
                }
            }
            else
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    relativeLayout.Children.Add(PTZDomePanel,
                           Constraint.RelativeToParent((parent) =>
                           {
                               return 10;
                           }),
                           Constraint.RelativeToParent((parent) =>
                           {
                               return y + h - 115;
                           }),
                           Constraint.RelativeToParent((parent) =>
                           {
                               return 150;
                           }),
                           Constraint.RelativeToParent((parent) =>
                           {
                               return 150;
                           })
                           );
                }
                else
                {
                    relativeLayout.Children.Add(PTZDomePanel,
                           Constraint.RelativeToParent((parent) =>
                           {
                               return 10;
                           }),
                           Constraint.RelativeToParent((parent) =>
                           {
                               return y + h - 175;
                           }),
                           Constraint.RelativeToParent((parent) =>
                           {
                               return 150;
                           }),
                           Constraint.RelativeToParent((parent) =>
                           {
                               return 150;
                           })
                           );
                }
            }
            TapGestureRecognizer t0 = new TapGestureRecognizer();
            t0.Tapped += DomeAction_Tapped;

            ZoomIn = new ImageWithLongPressGesture
            {
                Source = "dome_zoomin_up.png",
                BackgroundColor = Color.Transparent,
                HeightRequest = PTZFuncIconHeight,
                WidthRequest = PTZFuncIconWidth,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            ZoomIn.GestureRecognizers.Add(t0);
            DomeActions.Add(ZoomIn, PTZDomeAction.ZOOM_IN);
            
            ZoomOut = new ImageWithLongPressGesture
            {
                Source = "dome_zoomout_up.png",
                BackgroundColor = Color.Transparent,
                HeightRequest = PTZFuncIconHeight,
                WidthRequest = PTZFuncIconWidth,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 0, 0)
            };
            ZoomOut.GestureRecognizers.Add(t0);
            DomeActions.Add(ZoomOut, PTZDomeAction.ZOOM_OUT);
            // The autofocus image gets a left margin of -20, half of PTZDomeIconWidth.
            AutoFocus = new ImageWithLongPressGesture
            {
                Source = "dome_autofocus.png",
                BackgroundColor = Color.Transparent,
                HeightRequest = PTZFuncIconHeight,
                WidthRequest = PTZFuncIconWidth,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(-1 * PTZDomeIconWidth / 2, 0, 0, 0)
            };
            AutoFocus.GestureRecognizers.Add(t0);
            DomeActions.Add(AutoFocus, PTZDomeAction.AUTO_FOCUS);

            if (AppOrientation == DeviceOrientation.Portrait)
            {
                PTZFuncPanel = new StackLayout { Orientation = StackOrientation.Vertical };
                PTZFuncPanel.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { ZoomIn, ZoomOut } });
                PTZFuncPanel.Children.Add(AutoFocus);

                if (Device.RuntimePlatform == Device.iOS)
                {
                    relativeLayout.Children.Add(PTZFuncPanel,
                        Constraint.RelativeToParent((parent) =>
                        {
                            return (w / 8) + (Radius * 2.2);
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            // The left edge is w/8 + 143 (Radius 65 times 2.2), and the top is
                            // 32.5, half a Radius, above the panel's top edge: 467.5 for a height
                            // of 600.
                            return y + h * 5 / 6 - (Radius * 0.5);
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Radius * 2;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Radius * 2;
                        })
                        );
                }
                else
                {
                    relativeLayout.Children.Add(PTZFuncPanel,
                        Constraint.RelativeToParent((parent) =>
                        {
                            return (w / 8) + (Radius * 2.2);
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Height - Radius * 1.5;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Radius * 2;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Radius * 2;
                        })
                        );
                }
            }
            else if (AppOrientation == DeviceOrientation.Landscape)
            {
                ZoomIn.HorizontalOptions = LayoutOptions.EndAndExpand;
                ZoomOut.HorizontalOptions = LayoutOptions.EndAndExpand;
                AutoFocus.HorizontalOptions = LayoutOptions.EndAndExpand;
                PTZFuncPanel = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { ZoomIn, ZoomOut, AutoFocus } };

                if (Device.RuntimePlatform == Device.iOS)
                {
                    relativeLayout.Children.Add(PTZFuncPanel,
                        Constraint.RelativeToParent((parent) =>
                        {
                            return (w / 8) + (Radius * 4.5);
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return y + h * 5 / 6;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Radius * 3;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Radius;
                        })
                        );
                }
                else
                {
                    relativeLayout.Children.Add(PTZFuncPanel,
                        Constraint.RelativeToParent((parent) =>
                        {
                            return (w / 8) + (Radius * 3.5);
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return y + h * 5 / 6;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Radius * 3;
                        }),
                        Constraint.RelativeToParent((parent) =>
                        {
                            return Radius;
                        })
                        );
                }
            }
            ShowArcBackBtn(relativeLayout);
        }
        /// <summary>
        /// Receives joystick positions. (0,0) stops the dome and clears DomeIsMoveing. Any other
        /// position sends a move command for the channel at CurrentPageIndex only when no move is
        /// in progress, so later positions of the same drag are not sent. A drag through (5,3),
        /// (8,4) and back to (0,0) gives one move with (5,3) and one stop. An empty slot sends
        /// nothing, but the flag is still set.
        /// </summary>
        public void updatePtzMovePos(int xPos, int yPos)
        {
            if (xPos == 0 && yPos == 0)
            {
                DomeActionStop();
                DomeIsMoveing = false;
            }
            else
            {
                if (DomeIsMoveing == false)
                {
                    int curPos = CurrentPageIndex;
                    ChannelInfo chInfo = PageController.GetChannelInfo(curPos);
                    if (chInfo != null)
                    {
                        ((App)App.Current).DeviceManagerInstanse.DomeMoveAction(chInfo.BookmarkID, chInfo.ChInSite, xPos, yPos);
                    }
                    DomeIsMoveing = true;
                }
            }
        }
        /// <summary>
        /// Looks up the tapped image in DomeActions; PTZDomeTapped registers all three images that
        /// use this handler.
        /// </summary>
        public void DomeAction_Tapped(object sender, EventArgs e)
        {
            ImageWithLongPressGesture tmp = sender as ImageWithLongPressGesture;
            PTZDomeAction curAction = DomeActions[tmp];
            PageController.DomeAction(curAction);
        }

        public bool DomeActionLongPressed = false;

        /// <summary>
        /// Set after a joystick move is sent, and cleared when the joystick returns to (0,0).
        /// </summary>
        public bool DomeIsMoveing = false;
        public void DomeActionStop()
        {
            PageController.DomeAction(PTZDomeAction.STOP);
        }

        /// <summary>
        /// Pops the top page and puts the video container back if it was removed.
        /// </summary>
        public async void LandSVBack()
        {
            NavigationPage nav = (((App)App.Current).MainPage) as NavigationPage;
            await nav.PopAsync();
            SetMainCarouselPagePosition();
        }
        public void OnPauseChangeSplit()
        {
        }

        public async void LandSVBackToMulti(object sender, EventArgs e)
        {
        }

        public void LandSVBackToMultiFromBackPressed()
        {
        }

        /// <summary>
        /// Toggles the stream of the channel at CurrentPageIndex between 1 and 0; any value other
        /// than 1 becomes 1. After 300 ms it writes the channel back into the map and the database
        /// and restarts streaming. It returns without change when the slot is empty.
        /// </summary>
        public async void SwitchStream()
        {
            int page = CurrentPageIndex;
            ChannelInfo chInfo = PageController.GetChannelInfo(page);
            if (chInfo == null)
                return;
            if (chInfo.StreamType == 1)
                chInfo.StreamType = 0;
            else
                chInfo.StreamType = 1;

            await Task.Delay(300);
            ((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap[page] = chInfo;
            ((App)App.Current).GetDatabase().SaveChannelInfo(chInfo);
            LivePageStreamBasedOnOrientationAndSplit();
        }

        public void SwitchStreamTapped(object sender, EventArgs e)
        {
            // SwitchStream runs synchronously up to its first await, so the toggle is already
            // applied to chInfo when the icon is refreshed; the save and restream follow after the
            // delay.
            SwitchStream();
            SetChangeStreamImageSource(CurrentPageIndex);
        }

        public void SnapShotTapped(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
                PageController.DoSnapShotAndroid();
            else
                PageController.DoSnapShotIOS();
        }

        /// <summary>
        /// Toggles audio for the channel at CurrentPageIndex and mutes or unmutes the container at
        /// once. After 350 ms the setting is written into the map and the database.
        /// </summary>
        public async void SwitchAudio()
        {
            int page = CurrentPageIndex;
            ChannelInfo chInfo = PageController.GetChannelInfo(page);
            if (chInfo == null)
                return;

            if (!chInfo.isAudioEnabled)
            {
                chInfo.isAudioEnabled = true;
                if (myCustomView != null)
                    myCustomView.switchAudioMute(false);
            }
            else
            {
                chInfo.isAudioEnabled = false;
                if (myCustomView != null)
                    myCustomView.switchAudioMute(true);
            }
            await Task.Delay(350);
            ((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap[page] = chInfo;
            ((App)App.Current).GetDatabase().SaveChannelInfo(chInfo);
        }


        public void ChangeAudioTapped(object sender, EventArgs e)
        {
            SwitchAudio();
            SetChangeStreamImageSource(CurrentPageIndex);
        }

        public async void showNotSupport()
        {
            await DisplayAlert("", "DRARETIA" + AppStringResources.Not_Support_Lib, AppStringResources.OK);
        }

        public void PermissionApprovedDoSnapshot()
        {
            PageController.DoSnapShotAfterCheckingPermission();
        }

        /// <summary>
        /// Adds a page at the end: the count grows by one, the label is refreshed and the new count
        /// is saved.
        /// </summary>
        public void TgrAddPageTapped(object sender, EventArgs e)
        {
            totalPageNum += 1;
            UpdatePages();
            ((App)App.Current).GetDatabase().SavePageCount(totalPageNum);
        }

        public bool AddPage()
        {
            return false;
        }
        public void SetPagePosition(int idx)
        {
        }
        public bool AddPage_GotoPage()
        {
            return true;
        }

        /// <summary>
        /// Builds the page label from the current PageText; tapping it opens the page picker.
        /// PageLabelTapGR keeps only the latest recognizer built here or in
        /// InitLandScapePickerSource.
        /// </summary>
        public Label InitPickerSource()
        {
            Label temp_page_label = new Label
            {
                Text = PageText,
                FontSize = 20,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 10, 0)
            };
            PageLabelTapGR = new TapGestureRecognizer();
            PageLabelTapGR.Tapped += PageSelection;
            temp_page_label.GestureRecognizers.Add(PageLabelTapGR);
            return temp_page_label;
        }

        public Label InitLandScapePickerSource()
        {
            Label temp_page_label = new Label
            {
                Text = PageText,
                FontSize = 20,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
            PageLabelTapGR = new TapGestureRecognizer();
            PageLabelTapGR.Tapped += PageSelection;
            temp_page_label.GestureRecognizers.Add(PageLabelTapGR);
            return temp_page_label;
        }

        /// <summary>
        /// In multi view this is a page index; in single view it is a view index from 0 to 6 ×
        /// totalPageNum − 1.
        /// </summary>
        public int CurrentPageIndex = 0;
        /// <summary>
        /// Number of pages in multi view, six slots each. It is saved with SavePageCount and read
        /// back from the database in initLiveViewPage_SizeChanged.
        /// </summary>
        public int totalPageNum = 1;
        public int GetTotalPageCount()
        {
            return totalPageNum;
        }
        Label PageLabel;
        Label LSVPageLabel;
        TapGestureRecognizer PageLabelTapGR;
        private string _page_text = "";
        /// <summary>
        /// Setting it raises LiveViewPropertyChanged rather than the page's PropertyChanged, so the
        /// methods that change it also write PageLabel.Text themselves.
        /// </summary>
        public string PageText
        {
            get { return _page_text; }
            set
            {
                _page_text = value;
                LiveViewOnPropertyChanged("PageText");
            }
        }

        bool isZooming = false;
        /// <summary>
        /// Writes "current / total" to the page label. In multi view the total is the page count;
        /// in single view it is the number of views, so 2 pages at view index 7 give "8 / 12". It
        /// also leaves zoom mode, and re-adds the label only in multi view with the buttons
        /// collapsed. Does nothing before the label exists.
        /// </summary>
        public void UpdatePages()
        {
            if (PageLabel == null)
                return;
            isZooming = false;
            if (CurSplitMode == SplitMode.Multi)
            {
                PageText = (CurrentPageIndex + 1).ToString() + " / " + totalPageNum.ToString();
            }
            else if (CurSplitMode == SplitMode.Single)
            {
                PageText = (CurrentPageIndex + 1).ToString() + " / " + (totalPageNum * 6).ToString();
            }
            PageLabel.Text = PageText;

            if (CurSplitMode != SplitMode.Single && (!MultiViewTollBtnIsShowing))
                MeasurePagelabelDimension();
        }

        /// <summary>
        /// A size of exactly 1 restores the page text. Any other size is shown as, for example, "X
        /// 1.50" and sets isZooming, which makes PageSelection ignore taps.
        /// </summary>
        public void UpdateZoomString(float size)
        {
            if (PageLabel == null)
                return;
            if (size == 1)
            {
                isZooming = false;
                if (CurSplitMode == SplitMode.Multi)
                {
                    PageText = (CurrentPageIndex + 1).ToString() + " / " + totalPageNum.ToString();
                }
                else if (CurSplitMode == SplitMode.Single)
                {
                    PageText = (CurrentPageIndex + 1).ToString() + " / " + (totalPageNum * 6).ToString();
                }
            }
            else
            {
                isZooming = true;
                PageText = "X " + size.ToString("0.00");
            }
            PageLabel.Text = PageText;
        }

        public StackLayout PageSelectionStack;
        private void LiveView_ToolbarItem_Clicked(object sender, EventArgs e)
        {

        }
        public int SelectedChannelIndex = -1;
        /// <summary>
        /// Toggles the page picker; a second tap closes it. It lists 1 to the page count in multi
        /// view, or 1 to six times that in single view, and is 200 high for more than five entries
        /// and 150 otherwise. Its bottom is placed at the label's top: on a 600-high layout with
        /// PageSelectionY 38 and a 150-high list, its top is at 388.
        /// </summary>
        private void PageSelection(object sender, EventArgs e)
        {
            if (isZooming)
                return;
            if (PageSelectionStack != null && relativeLayout.Children.Contains(PageSelectionStack))
            {
                relativeLayout.Children.Remove(PageSelectionStack);
                return;
            }

            if (myCustomView.tapAndLongPressSelectionStack != null && relativeLayout.Children.Contains(myCustomView.tapAndLongPressSelectionStack))
            {
                relativeLayout.Children.Remove(myCustomView.tapAndLongPressSelectionStack);
            }

            int totalPageCount = 1;
            if (CurSplitMode == SplitMode.Multi)
                totalPageCount = totalPageNum;
            else
                totalPageCount = totalPageNum * 6;

            PageSelectionStack = new StackLayout();
            PageSelectionStack.BackgroundColor = Color.Black;

            PageSelectionListView = new ListView();
            PageSelectionListView.WidthRequest = 100;
            PageSelectionListView.HeightRequest = totalPageCount > 5 ? 200 : 150;
            PageSelectionListView.BackgroundColor = Color.WhiteSmoke;
            PageSelectionListView.Margin = new Thickness(1);
            PageSelectionListView.ItemSelected += PageSelectionListView_ItemSelected;
            List<string> itemsSource = new List<string>();
            for (int i = 0; i < totalPageCount; i++)
                itemsSource.Add((i + 1).ToString());
            PageSelectionListView.ItemsSource = itemsSource;

            PageSelectionStack.WidthRequest = 100;
            PageSelectionStack.HeightRequest = PageSelectionListView.HeightRequest;

            PageSelectionStack.Children.Add(PageSelectionListView);

            relativeLayout.Children.Add(PageSelectionStack,
                Constraint.RelativeToParent((parent) =>
                {
                    return PageSelectionX;
                }),
                Constraint.RelativeToParent((parent) =>
                {
                    return (parent.Height * 5 / 6 + PageSelectionY - PageSelectionListView.HeightRequest);
                }),
                Constraint.RelativeToParent((parent) =>
                {
                    return PageSelectionListView.WidthRequest;
                }),
                Constraint.RelativeToParent((parent) =>
                {
                    return PageSelectionListView.HeightRequest;
                }));
        }
        public bool PageSelectedSkip = false;
        ListView PageSelectionListView;
        public bool isReAssignView = false;
        /// <summary>
        /// The selected text minus one becomes CurrentPageIndex, a page in multi view and a view in
        /// single view. After restreaming, the label's tap handler is detached for
        /// SwipeWaitingInterval, so a quick second tap cannot reopen the picker.
        /// </summary>
        private async void PageSelectionListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = (sender as ListView).SelectedItem;
            int idx = (Convert.ToInt16(item)) - 1;
            relativeLayout.Children.Remove(PageSelectionStack);
            CurrentPageIndex = idx;

            LivePageStreamBasedOnOrientationAndSplit();
            UpdatePages();
            PageLabelTapGR.Tapped -= PageSelection;
            await Task.Delay(SwipeWaitingInterval);
            PageLabelTapGR.Tapped += PageSelection;
        }
        /// <summary>
        /// Milliseconds during which the page label ignores taps after a page is picked.
        /// </summary>
        private const int SwipeWaitingInterval = 1200;
        public bool SwipingWaiting = false;
        public async void ChangeCarouselViewPosition(int destination)
        {

        }

        public bool BeingResume = false;
        public double AppLaunchDimensionRatio = 0;
        /// <summary>
        /// Multi shows a page of six slots and Single shows one view. The mode decides what
        /// CurrentPageIndex counts and which buttons the arc menu offers.
        /// </summary>
        public SplitMode CurSplitMode = SplitMode.Multi;

        /// <summary>
        /// Stops every stream, returns to the multi layout of the current orientation and resets to
        /// page 0. When the container is missing, it only clears zoom mode.
        /// </summary>
        public void BackToMultiAndStopPageStream()
        {
            isZooming = false;
            if (myCustomView == null)
                return;
            myCustomView.stopAllStream();
            myCustomView.cleanFlages();
            if (AppOrientation == DeviceOrientation.Landscape)
            {
                myCustomView.switchToLandscapeMultiLayout(false);
            }
            else
            {
                myCustomView.switchToPortraitMultiLayout(false);
            }
            CurrentPageIndex = 0;
            CurSplitMode = SplitMode.Multi;
        }

        public void StopCurrentPageStream()
        {

        }

        private void ClearCarouselPages()
        {

        }

        public async void SetViewMode()
        {
            SetCarouselPageEnabled(false);
            isReAssignView = true;
        }

        private bool OrientationChangedInited = false;
        private void CarouselItemList_SV_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Set by the constructor's five-second timer. Until then, OnSizeAllocated only stores
        /// sizes, and initLiveViewPage_SizeChanged and LiveCurrentPage do nothing.
        /// </summary>
        private bool appInitSuccess = false;
        /// <summary>
        /// Starts streaming once initialisation is done. On iOS it first waits one second and sets
        /// the container's first-stream flag.
        /// </summary>
        public async void LiveCurrentPage()
        {
            if (appInitSuccess)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    await Task.Delay(1000);
                    if (myCustomView != null)
                    {
                        myCustomView.setLiveStreamFirstTimeFlag(true);
                    }
                }
                LivePageStreamBasedOnOrientationAndSplit();
            }
        }

        public void ResumeCurrentPage()
        {
            if (((App)App.Current).GetDatabase().IsBeingResume())
                ((App)App.Current).GetDatabase().SaveResumeStatus(false);
        }

        public async void PageSelected()
        {
        }
        public void LSVCarouselPageSelected()
        {
        }

        /// <summary>
        /// Adds v to the main layout at fixed coordinates. The values are captured, so later size
        /// changes of the parent do not move it.
        /// </summary>
        public void AddViewToLiveLayout(View v, double x, double y, double w, double h)
        {
            relativeLayout.Children.Add(v, Constraint.RelativeToParent((parent) =>
                            {
                                return x;
                            }),
                            Constraint.RelativeToParent((parent) =>
                            {
                                return y;
                            }),
                            Constraint.RelativeToParent(parent =>
                            {
                                return w;
                            }),
                            Constraint.RelativeToParent(parent =>
                            {
                                return h;
                            })
                        );
        }
        public void DeleteViewFromLiveLayout(View v)
        {
            if (v == null)
                return;
            if (relativeLayout.Children.Contains(v))
                relativeLayout.Children.Remove(v);
        }
        public bool LiveContainsView(View v)
        {
            if (v == null)
                return false;
            return relativeLayout.Children.Contains(v);
        }
        public void SetPageConfiguration(DeviceOrientation config)
        {
            PageController.Orientation = config;
            PageController.LayoutConfigurationChange = true;
        }
        public void SetSelectedView(object selected_view)
        {
            PageController.SetSelectedView(selected_view);
        }

        /// <summary>
        /// Drops from SelectAllChannelInfoList every channel already placed in LiveViewInfoMap,
        /// matching on ChInSite, BookmarkID and ChannelIP. Matches are collected first and removed
        /// afterwards, since removing from a List while a foreach walks it throws
        /// InvalidOperationException.
        /// </summary>
        public void CheckPlayingChannel()
        {
            var instance = ((App)App.Current).DeviceManagerInstanse;
            if (instance.SelectAllChannelInfoList == null)
                return;

            var allFromSite = instance.SelectAllChannelInfoList;
            List<ChannelInfo> oldCh = new List<ChannelInfo>();
            foreach (var ch in allFromSite)
            {
                foreach (var addedCh in instance.LiveViewInfoMap)
                {
                    var tmp = addedCh.Value;
                    if (tmp.ChInSite == ch.ChInSite &&
                        tmp.BookmarkID == ch.BookmarkID &&
                        tmp.ChannelIP == ch.ChannelIP)
                    {
                        oldCh.Add(ch);
                    }
                }
            }
            
            foreach (var remove in oldCh)
            {
                instance.SelectAllChannelInfoList.Remove(remove);
            }
        }
        /// <summary>
        /// Slot tapped before the channel picker opened; OnChannelSelectionResult puts a single
        /// selected channel there.
        /// </summary>
        private int clickIdx;
        public void updatePopIndex(int idx)
        {
            clickIdx = idx;
        }

        /// <summary>
        /// Applies the result of the channel picker. A single channel goes into the slot stored by
        /// updatePopIndex; Dictionary.Add throws an ArgumentException if that slot is already in
        /// the map. Select-all first drops channels already showing, then fills free slots and
        /// saves the page count. Unselect-all removes the site's channels.
        /// </summary>
        public void OnChannelSelectionResult()
        {
            var deviceManager = ((App)App.Current).DeviceManagerInstanse;
            switch (deviceManager.GetAction())
            {
                case ChannelSelectionResult.SelectChannel:
                    ChannelInfo model = ((App)App.Current).DeviceManagerInstanse.ChannelToBeShowed;
                    model.DisplayIndex = clickIdx;
                    ((App)App.Current).DeviceManagerInstanse.LiveViewInfoMap.Add(clickIdx, model);

                    ((App)App.Current).GetDatabase().SaveChannelInfo(model);
                    updateCurrentPage();

                    deviceManager.SetChannelSelectionAction(ChannelSelectionResult.Non);
                    break;
                case ChannelSelectionResult.SelectAll:
                    CheckPlayingChannel();
                    ConnectAllChannel(PageOperationCallback);
                    ((App)App.Current).GetDatabase().SavePageCount(totalPageNum);
                    break;
                case ChannelSelectionResult.UnselectAll:
                    RemoveAllChannelInSite();

                    deviceManager.SetChannelSelectionAction(ChannelSelectionResult.Non);
                    break;
            }
        }

        /// <summary>
        /// Places every channel in SelectAllChannelInfoList into free slots, adding pages when
        /// needed. Used and free slots are counted over 6 × totalPageNum. If the new channels plus
        /// the used slots reach past the start of the current page, one page is added for each six
        /// channels beyond the free slots; 1 page with 2 used slots, 4 free slots and 9 new
        /// channels gets one more page. Free slots are then taken in index order from 0, not from
        /// the current page.
        /// </summary>
        public void ConnectAllChannel(IPageOperationCallback callback)
        {
            PageOperationCallback = callback;
            IPageOperationCallback tmpCB = PageOperationCallback;

            var deviceManager = ((App)App.Current).DeviceManagerInstanse;
            BookmarkData dataToBeShowed = deviceManager.SiteToBeShowed;
            List<ChannelInfo> tmpAll = deviceManager.SelectAllChannelInfoList;

            int pageIdxWhenSelectAll = 0;
            if (CurSplitMode == SplitMode.Multi)
            {
                pageIdxWhenSelectAll = CurrentPageIndex;
            }
            else
            {
                // In single view the current view index is turned into its page: view 8 is on page
                // 1.
                pageIdxWhenSelectAll = CurrentPageIndex / 6;
            }

            tmpCB.ExistCount = 0;
            tmpCB.AvailableViewCount = 0;
            int maxChannelSize = 6 * totalPageNum;
            for (int i = 0; i < maxChannelSize; i++)
            {
                if (PageController.GetChannelInfo(i) != null)
                {
                    tmpCB.ExistCount += 1;
                }
                else if (PageController.GetChannelInfo(i) == null)
                {
                    tmpCB.AvailableViewCount += 1;
                }
            }
            
            tmpCB.PageIndexWhenSelectAll = pageIdxWhenSelectAll;

            bool isPickCompleted = true;
            if((pageIdxWhenSelectAll * 6) < (tmpAll.Count + tmpCB.ExistCount))
            {
                if ((tmpAll.Count - tmpCB.AvailableViewCount) < 0)
                    isPickCompleted = true;
                // Pages needed for the channels that do not fit, plus the current count. With 9
                // channels and 4 free slots, that is ceil(5/6) + 1 = 2.
                tmpCB.TotalPageCount = (int)Math.Ceiling((double)(tmpAll.Count - tmpCB.AvailableViewCount) / 6d);
                tmpCB.TotalPageCount += GetTotalPageCount();

                // Adds a page for each started group of six overflow channels: an overflow of 5
                // adds one, and 7 adds two. A zero or negative overflow adds none. Each added page
                // brings six more free slots, so the free slots then number at least tmpAll.Count.
                for (int i = tmpAll.Count - tmpCB.AvailableViewCount; i > 0; i -= 6)
                {
                    totalPageNum++;
                }
            }
            
            if (isPickCompleted)
            {
                int getChCount = 6 * totalPageNum;
                // Collects the first tmpAll.Count free slot indices; channel i gets apply[i] as
                // its DisplayIndex and map key.
                List<int> apply = new List<int>();
                apply.Clear();
                for (int i = 0; i < getChCount; i++)
                {
                    if (PageController.GetChannelInfo(i) == null)
                    {
                        apply.Add(i);

                        if (apply.Count == tmpAll.Count)
                        {
                            break;
                        }
                    }
                }

                for (int i = 0; i < tmpAll.Count; i++)
                {
                    var tmp = tmpAll[i];
                    tmp.DisplayIndex = apply[i];
                    ((App)App.Current).GetDatabase().SaveChannelInfo(tmp);
                    deviceManager.LiveViewInfoMap.Add(apply[i], tmp);
                }
            }
            updateCurrentPage();
        }

        /// <summary>
        /// Deletes the saved rows of every channel that belongs to SiteToBeShowed, then rebuilds
        /// the map from the other channels, keyed by their DisplayIndex, and saves them again.
        /// Building a new dictionary instead of removing entries avoids changing the map while
        /// iterating it.
        /// </summary>
        public void RemoveAllChannelInSite()
        {
            var deviceManager = ((App)App.Current).DeviceManagerInstanse;
            BookmarkData dataToBeShowed = deviceManager.SiteToBeShowed;
            var tmpMap = deviceManager.LiveViewInfoMap;

            foreach (var entry in deviceManager.LiveViewInfoMap)
            {
                if (entry.Value.BookmarkID == dataToBeShowed.ID)
                    ((App)App.Current).GetDatabase().DeleteChannelInfo(entry.Value);
            }

            deviceManager.LiveViewInfoMap = new Dictionary<int, ChannelInfo>();
            foreach (var entry in tmpMap)
            {
                var item = entry.Value;
                if (item != null)
                {
                    if (item.BookmarkID != dataToBeShowed.ID)
                    {
                        deviceManager.LiveViewInfoMap.Add(item.DisplayIndex, item);
                    }

                }
            }
            foreach (var entry in deviceManager.LiveViewInfoMap)
            {
                ((App)App.Current).GetDatabase().SaveChannelInfo(entry.Value);
            }
            
            updateCurrentPage();
        }

        /// <summary>
        /// Removes one page of six slots. Keys below page_number × 6 stay, keys on the page are
        /// deleted from the database, and keys from the next page onward move down by six, with
        /// their DisplayIndex reduced and saved. For page 1, keys 6 to 11 are deleted and key 14
        /// becomes 8. The caller adjusts totalPageNum.
        /// </summary>
        public void RemovePage(int page_number)
        {
            var deviceManager = ((App)App.Current).DeviceManagerInstanse;
            int smallerThreshold = page_number * 6;
            int biggerthreshold = smallerThreshold + 6;

            var allFromDB = deviceManager.LiveViewInfoMap;
            deviceManager.LiveViewInfoMap = new Dictionary<int, ChannelInfo>();

            foreach (var userdata in allFromDB)
            {
                var item = userdata.Value;
                if (userdata.Key < smallerThreshold)
                {
                    deviceManager.LiveViewInfoMap.Add(userdata.Key, item);
                }
                else if (userdata.Key >= biggerthreshold)
                    // reset the display index for next page
                {
                    item.DisplayIndex -= 6;
                    deviceManager.SaveChannelInfo(item);
                    deviceManager.LiveViewInfoMap.Add(userdata.Key - 6, item);
                }
                else if(userdata.Key >= smallerThreshold && userdata.Key < biggerthreshold)
                {
                    deviceManager.DeleteFromDatabaseViewList(item);
                }
            }
        }

        /// <summary>
        /// Works like RemovePage, but later keys keep their positions, so the page is left with
        /// empty slots. Any exception is swallowed.
        /// </summary>
        public void RemovePageStream(int page_number)
        {
            try
            {
                var deviceManager = ((App)App.Current).DeviceManagerInstanse;
                int smallerThreshold = page_number * 6;
                int biggerthreshold = smallerThreshold + 6;

                var allFromDB = deviceManager.LiveViewInfoMap;
                deviceManager.LiveViewInfoMap = new Dictionary<int, ChannelInfo>();

                foreach (var userdata in allFromDB)
                {
                    var item = userdata.Value;
                    if (userdata.Key < smallerThreshold)
                    {
                        deviceManager.LiveViewInfoMap.Add(userdata.Key, item);
                    }
                    else if (userdata.Key >= biggerthreshold)
                    {
                        deviceManager.LiveViewInfoMap.Add(userdata.Key, item);
                    }
                    else if (userdata.Key >= smallerThreshold && userdata.Key < biggerthreshold)
                    {
                        deviceManager.DeleteFromDatabaseViewList(item);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        public void updateChannelRatio(int idx)
        {
            PageController.ChangeDisplayRatio(idx);
        }

        public SplitMode GetSplitMode()
        {
            return CurSplitMode;
        }

        public void SetSplit(SplitMode mode)
        {
            CurSplitMode = mode;
        }

        #region INotifyPropertyChanged stuff
        /// <summary>
        /// Raised by PageText; it is separate from the PropertyChanged event the page inherits.
        /// </summary>
        public event PropertyChangedEventHandler LiveViewPropertyChanged;
        private void LiveViewOnPropertyChanged(string propertyName)
        {
            var handler = LiveViewPropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion 

        public void DeleteBookmarkData(BookmarkData deleteData)
        {
        }

        public void UpdateCurrTwoWayRecerive(bool status)
        {
        }

        /// <summary>
        /// Restarts streaming for the current page and refreshes the label after the map has
        /// changed.
        /// </summary>
        public void updateCurrentPage()
        {
            LivePageStreamBasedOnOrientationAndSplit();
        }

        public void initialSuccess()
        {
            myCustomView.LiveInitialSuccess();
        }

        /// <summary>
        /// Saves a snapshot of the current view, in single view only. The file name is the current
        /// Unix time in whole seconds plus .jpg, placed in pathToNewFolder, or in a fixed default
        /// folder when that is empty; the folder is created if missing. TakeSnapshot with width and
        /// height 0 keeps the video's own size, and its result picks the success or failure
        /// message. Any exception shows the failure message.
        /// </summary>
        public async void DoSnapShotAfterCheckingPermission(string pathToNewFolder = "")
        {
            if (!(GetSplitMode() == SplitMode.Single))
                return;
            try
            {
                VideoView SnapshotView = myCustomView.GetCurrentView();
                if (SnapshotView != null)
                {
                    var dm = ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse;

                    DateTime Jan1st1970 = new DateTime(1970, 1, 1);
                    string time = ((Int32)(DateTime.UtcNow - Jan1st1970).TotalSeconds).ToString();

                    string fileName = time;
                    string res = AppStringResources.Text_Snapshot_Success;
                    if (pathToNewFolder == "")
                    {
                        pathToNewFolder = "/storage/emulated/0/Pictures/DRARETIA";
                    }

                    string imageFile = pathToNewFolder + "/" + fileName + ".jpg";
                    System.IO.Directory.CreateDirectory(pathToNewFolder);

                    bool isSuccess = SnapshotView.MediaPlayer.TakeSnapshot(0, imageFile,0,0);

                    if (!isSuccess)
                        res = AppStringResources.Text_Snapshot_Failed;
                    await Application.Current.MainPage.DisplayAlert("", res, null, "OK");

                }
            }
            catch (Exception)
            {
                await Application.Current.MainPage.DisplayAlert("", AppStringResources.Text_Snapshot_Failed, null, "OK");
            }
        }

        /// <summary>
        /// OnAppearing returns early on iOS, and this method covers that case: when hideapp is set,
        /// it clears the flag and restarts streaming without rebuilding the page.
        /// </summary>
        public void IOSOnAppearing()
        {
            if (((App)App.Current).hideapp)
            {
                ((App)App.Current).hideapp = false;
                LivePageStreamBasedOnOrientationAndSplit();
            }
        }

        public void IOSOnDisappering()
        {
        }

        /// <summary>
        /// When the app returns from hiding, clears hideapp and, except on iOS, rebuilds the page
        /// and reconnects through DoAfterSleep.
        /// </summary>
        protected override void OnAppearing()
        {
            if (((App)App.Current).hideapp)
            {
                ((App)App.Current).hideapp = false;
                if (Device.RuntimePlatform == Device.iOS)
                {
                    return;
                }
                DoAfterSleep(true);
                
            }
        }

        /// <summary>
        /// Clears hideapp and, except on iOS, stops streaming when the page goes away. Leaving
        /// single view for the bookmark page keeps the streams and only clears that flag. Otherwise
        /// single view is first collapsed to the multi layout of the current orientation.
        /// </summary>
        protected override void OnDisappearing()
        {
            ((App)App.Current).hideapp = false;
            if (Device.RuntimePlatform == Device.iOS)
            {
                return;
            }

            if (myCustomView != null)
            {
                if(myCustomView.singleViewEnterBookmarkPage == true)
                {
                    myCustomView.singleViewEnterBookmarkPage = false;
                }
                else
                {
                    if (CurSplitMode == SplitMode.Single)
                    {
                        if (AppOrientation == DeviceOrientation.Landscape)
                        {
                            myCustomView.switchToLandscapeMultiLayout(false);
                        }
                        else
                        {
                            myCustomView.switchToPortraitMultiLayout(false);
                        }
                        CurSplitMode = SplitMode.Multi;
                    }
                    myCustomView.stopAllStream();
                }
            }
        }

        /// <summary>
        /// After 500 ms, clears the layout, replaces the video container with a new one and re-adds
        /// it together with the tool panel. A new container is never in the cleared layout, so
        /// SetMainCarouselPagePosition does add it. Landscape gets the landscape multi layout, and
        /// streaming starts only when shouldConnect is true.
        /// </summary>
        public async void DoAfterSleep(bool shouldConnect)
        {
            await Task.Delay(500);
            relativeLayout.Children.Clear();

            myCustomView = null;
            InitCarouselPages();
            SetMainCarouselPagePosition();
            if (myCustomView != null)
                myCustomView.LiveInitialSuccess();
            if (AppOrientation == DeviceOrientation.Landscape)
            {
                if (myCustomView != null)
                    myCustomView.switchToLandscapeMultiLayout(true);
            }
            if (shouldConnect)
                LivePageStreamBasedOnOrientationAndSplit();
        }

        /// <summary>
        /// Sets up the controller first, since later calls go through PageController. It then makes
        /// this page the default page-operation callback, sets multi view as the starting mode and
        /// initialises the device manager. The flag makes repeated calls subscribe DeviceRotated
        /// only once.
        /// </summary>
        public void InitLiveViewParams()
        {
            DependencyService.Get<IChannelCollectionController>().InitChannelCollectionController();
            PageController = DependencyService.Get<IChannelCollectionController>().GetChannelCollectionControllerInstance(this);
            PageOperationCallback = this;
            CurSplitMode = SplitMode.Multi;
            ((App)Application.Current).DeviceManagerInstanse.InitDeviceManagerParams();
            
            if (!OrientationChangedInited)
            {
                OnOrientationChanged += DeviceRotated;
                OrientationChangedInited = true;
            }
            AppOrientation = DependencyService.Get<IDeviceOrientation>().GetOrientation();
        }

        /// <summary>
        /// Builds the page: the main layout with the video container and tool panel, the channel
        /// list and the push-notification logins. A five-second one-shot timer (it returns false)
        /// then marks initialisation done, runs the first size handling, starts streaming, rebuilds
        /// the tool panel and enables the tabs. Before that, size changes are only stored.
        /// </summary>
        public LiveViewPage(CarouselLayout.IndicatorStyleEnum indicatorStyle)
        {
            InitializeComponent();

            myRotateTimer = new System.Timers.Timer();
            myRotateTimer.Enabled = false;
            myRotateTimer.Elapsed += rotateTimerUp;

            _width = this.Width;
            _height = this.Height;
            InitTabIcon();
            InitLiveViewParams();

            relativeLayout = new RelativeLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
            };
            InitCarouselPages();
            SetMainCarouselPagePosition();
            this.Content = relativeLayout;
            BindingContext = this;

            InitToolButtonPlace();
            // Must exist before checkAllChannelInfo or refreshConfigByBookSite clears it.
            LiveViewInitChannelList = new List<ChannelInfo>();

            checkPNSRegiterStatus();

            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                if (AppOrientation == DeviceOrientation.Portrait)
                {
                    NavigationPage.SetHasNavigationBar(App.ValteToTab, true);
                    App.ValteToTab.IsHidden = false;
                }
                appInitSuccess = true;
                initLiveViewPage_SizeChanged();

                this.OnSizeAllocated(_width, _height);

                LiveCurrentPage();
                InitToolButtonPlace();
                App.ValteToTab.IsEnabled = true;
                return false;
            });
            UpdatePages();

            // Except on iOS, checks every 0.1 s for up to 100 ticks (10 seconds) whether the
            // container is taller than HeightRatio of the page plus 1, or the layout taller than
            // the page. On the first such tick it rebuilds the main layout and stops polling.
            if (Device.RuntimePlatform != Device.iOS)
            {
                int count = 0;
                Device.StartTimer(TimeSpan.FromSeconds(0.1), () =>
                {
                    count++;
                    if (myCustomView.Height > this.Height * HeightRatio + 1 || relativeLayout.Height > this.Height)
                    {
                        relativeLayout.Children.Clear();
                        SetMainCarouselPagePosition();
                        return false;
                    }
                    else if (count >= 100)
                        return false;
                    else
                        return true;
                });
            }

        }

        private int lastNewValue = -1;
        private int lastCurrIdx = -1;

        private int LSVLastNewValue = -1;
        private int LSVLastCurrIdx = -1;
    }
}
