/*
 * Handles logins, sessions, PTZ dome commands and playback queries for recorder sites stored as
 * bookmarks, and sends each reply on to the page that registered a callback. Each request builds a
 * fresh DynaHttpCommander and hands it this object as its callback. DynaHttpCmder serves login,
 * PTZ and push registration, and PbHttpCmder serves playback and event commands. Replies come back
 * through the IDynaHttpCommandCallback, IHttpRequestCallback and IGetSessionCallback methods and
 * go on to LoginCallback, PbCmdCallback or CloudLoginCallback, whichever the starting request
 * stored, so only the latest caller of each kind hears them. InitDeviceManagerParams must fill
 * ConnectDeviceMap, SiteList and LiveViewInfoMap from the database before onLoginSuccess or the
 * lookup methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteTo.Constants;
using ValteTo.Helpers;
using ValteTo.Interfaces;
using ValteTo.Models;
using static ValteTo.Constants.UIConstant;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Concurrent;

namespace ValteTo.Services
{
    /// <summary>
    /// Implements its own IGetSessionCallback, so a session fetched for a PTZ command comes back to
    /// OnGetSession here, which then sends the command.
    /// </summary>
    public class DeviceManager : IDynaHttpCommandCallback, IHttpRequestCallback, DeviceManager.IGetSessionCallback
    {
        /// <summary>
        /// Session strings per bookmark. CheckSession treats the presence of a key as a live
        /// session, and the lookup uses the Dictionary's default equality for BookmarkData.
        /// </summary>
        public Dictionary<BookmarkData, string> sessions;
        /// <summary>
        /// CSRF tokens stored per bookmark beside sessions. The user-info, timezone and camera
        /// requests read both with the indexer, which throws KeyNotFoundException when the bookmark
        /// has no entry.
        /// </summary>
        public Dictionary<BookmarkData, string> csrfTokenSessions;
        private DeviceManager _instance;
        /// <summary>
        /// Database reference taken once in the constructor. onLoginSuccess writes through it,
        /// while most other methods ask the App for the database again.
        /// </summary>
        private ValteToDatabase database;
        /// <summary>
        /// Receives login, camera, timezone, event and push-registration results. Each login or
        /// event request overwrites it, so only the most recent caller is notified.
        /// </summary>
        public DeviceManager.IDeviceLoginCallback LoginCallback;
        public DeviceManager.ICloudLoginCallback CloudLoginCallback;
        /// <summary>
        /// Receives playback command results from OnCmdSuccess and LoginCmdAction. Each playback
        /// request replaces it.
        /// </summary>
        public DeviceManager.IPBCmdCallback PbCmdCallback;
        public string PbKey { get; set; }
        /// <summary>
        /// The first read while _instance is unset builds the DeviceManager and keeps it.
        /// </summary>
        public DeviceManager Instance
        {
            get
            {
                return _instance ?? (_instance = new DeviceManager());
            }
            set => _instance = value;
        }
        /// <summary>
        /// Half-width in days of the playback search window: GetTimeStamp is called with -10 and
        /// +10, so with this value the query spans twenty days around today.
        /// </summary>
        public int PbSearchDay = 10;
        /// <summary>
        /// Passed unchanged as the third argument of the GetPbTime command format.
        /// </summary>
        public int PbSearchInterval = 240;
        public bool refreshCookieSuccess = true;
        public ChannelInfo ChannelToBeShowed = null;
        public BookmarkData SiteToBeShowed = null;
        public BookmarkData PNSCheckSite = null;

        //use for multiple selection
        private ChannelSelectionResult channelSelection;
        public List<ChannelInfo> SelectAllChannelInfoList;


        public DynaHttpCommander DynaHttpCmder;
        public DynaHttpCommander PbHttpCmder;
        /// <summary>
        /// Unix seconds of the window edges last computed by GetPbTime or GetEventPbTime. They stay
        /// set after the request is sent.
        /// </summary>
        public int PreTimestamp = 0;
        public int PostTimestamp = 0;


        /// <summary>
        /// Null until InitDeviceManagerParams runs. Entries loaded from the database are keyed by
        /// ConnectDeviceConfig.Identifier, and entries added by onLoginSuccess are keyed by the
        /// bookmark's address.
        /// </summary>
        public Dictionary<string, ConnectDeviceConfig> ConnectDeviceMap = null;
        /// <summary>
        /// Maps a channel's DisplayIndex to its ChannelInfo. GetSiteName looks channels up here.
        /// </summary>
        public Dictionary<int, ChannelInfo> LiveViewInfoMap = null;
        /// <summary>
        /// Site IDs that have a stored connection config. IsSiteConnected answers by membership,
        /// and the list can hold a SiteId twice when two configs share it.
        /// </summary>
        public List<int> SiteList = null;



        public Dictionary<int, List<Object>> LiveRTSPClients = new Dictionary<int, List<Object>>();
        public Dictionary<int, List<TaskElement>> LiveRTSPTasks = new Dictionary<int, List<TaskElement>>();

        public List<Object> LiveSV_RTSPClients = new List<Object>();
        public List<TaskElement> LiveSV_RTSPTasks = new List<TaskElement>();
        public Dictionary<int, List<Object>> PB_RTSPClients = new Dictionary<int, List<Object>>();
        public Dictionary<int, List<TaskElement>> PB_RTSPTasks = new Dictionary<int, List<TaskElement>>();

        public List<Object> PB_SV_RTSPClients = new List<Object>();
        public List<TaskElement> PB_SV_RTSPTasks = new List<TaskElement>();
        public int MAX_RTSP_CONNECTIONS = 6;




        //for bookmark edit page & selection page
        public bool isLiveLogin = true;
        /// <summary>
        /// Set to true only by PNSLoginDevice. When true, onLoginSuccess registers for push
        /// messages whatever PNSSupport says, and onLoginFailed shows an alert instead of calling
        /// LoginCallback.
        /// </summary>
        public bool isEditRegister = false;


        //for dome keep moving
        int PTZMoveXPos = 0;
        /// <summary>
        /// Last dome move position, kept across calls. DomeAction and OnGetSession pass these
        /// values to every new commander, not only for MOVE_X_Y.
        /// </summary>
        int PTZMoveYPos = 0;

        public DeviceManager() {
            // Reads the database from the running App, so a DeviceManager can only be built once
            // Application.Current is the App.
            database = ((App)Application.Current).GetDatabase();

            sessions = new Dictionary<BookmarkData, string>();
            csrfTokenSessions = new Dictionary<BookmarkData, string>();

            // Starts with no multiple-selection action. SetChannelSelectionAction changes it, and
            // IsSelectAllAction and GetAction read it.
            channelSelection = ChannelSelectionResult.Non;

            // Replaces the collections built by the field initializers with new empty ones.
            LiveRTSPClients = new Dictionary<int, List<Object>>();
            LiveRTSPTasks = new Dictionary<int, List<TaskElement>>();

            LiveSV_RTSPClients = new List<Object>();
            LiveSV_RTSPTasks = new List<TaskElement>();


            PB_RTSPClients = new Dictionary<int, List<Object>>();
            PB_RTSPTasks = new Dictionary<int, List<TaskElement>>();


            PB_SV_RTSPClients = new List<Object>();
            PB_SV_RTSPTasks = new List<TaskElement>();
        }

        /// <summary>
        /// Must run before onLoginSuccess, IsSiteConnected or GetSiteName, which use the maps it
        /// creates. Calling it again throws the maps away and rebuilds them from the database.
        /// Dictionary.Add throws ArgumentException when two stored configs share an Identifier or
        /// two channels share a DisplayIndex.
        /// </summary>
        public void InitDeviceManagerParams()
        {
            SiteList = new List<int>();
            ConnectDeviceMap = new Dictionary<string, ConnectDeviceConfig>();

            var db_register_list = ((App)Application.Current).GetDatabase().ConnectDeviceConfigList;
            foreach (ConnectDeviceConfig cdc in db_register_list) {
                ConnectDeviceMap.Add(cdc.Identifier, cdc );
                SiteList.Add(cdc.SiteId);                
            }

            LiveViewInfoMap = new Dictionary<int, ChannelInfo>();
            
            var db_viewlist = ((App)Application.Current).GetDatabase().ViewInfoList;
            foreach (ChannelInfo cin in db_viewlist) {
                LiveViewInfoMap.Add(cin.DisplayIndex, cin);
            }
        }

        public void SaveChannelInfo(ChannelInfo chInfo) {
            ((App)Application.Current).GetDatabase().SaveChannelInfo(chInfo);
        }

        public void DeleteFromDatabaseViewList(ChannelInfo c) {
            ((App)Application.Current).GetDatabase().DeleteChannelInfo(c);
        }

        public bool IsSelectAllAction()
        {
            return (channelSelection == ChannelSelectionResult.SelectAll);
        }

        public ChannelSelectionResult GetAction()
        {
            return channelSelection;
        }

        public void SetChannelSelectionAction(ChannelSelectionResult action) {
            channelSelection = action;
        }

        /// <summary>
        /// Returns an empty string when no channel sits at that display index. Otherwise it finds
        /// the bookmark whose ID matches the channel's BookmarkID and returns its SiteName.
        /// </summary>
        public string GetSiteName(int chwt_index)
        {
            if(!LiveViewInfoMap.ContainsKey(chwt_index))
                return "";
            else
            {
                var bookmarkListCollection = ((App)Application.Current).GetDatabase().BookmarkList;
                return bookmarkListCollection.FirstOrDefault(x => x.ID == LiveViewInfoMap[chwt_index].BookmarkID).SiteName;
            }
        }
        /// <summary>
        /// Pushes the bookmark selection page unless that page is already on top of the stack, so
        /// repeated calls don't stack several copies. MainPage must be a NavigationPage.
        /// </summary>
        public async void CallBookmarkListSelectionPage() {
            var nav = Application.Current.MainPage as NavigationPage;
            if (nav.Navigation.NavigationStack.Count == 0 || nav.Navigation.NavigationStack.Last().GetType() != typeof(ValteTo.Views.BookmarkSelectionPage))
            {
                await nav.PushAsync(new ValteTo.Views.BookmarkSelectionPage()); 
            }
        }

        /// <summary>
        /// Stores the target position first so that both paths below, and a later OnGetSession,
        /// send the same coordinates. With no session for the site, GetSession fetches one and
        /// OnGetSession sends the command. With a session, a new commander sends MOVE_X_Y at once.
        /// </summary>
        public void DomeMoveAction(int site_id, int ch_in_site, int xPos, int yPos) {
            PTZMoveXPos = xPos;
            PTZMoveYPos = yPos;

            var site = ((App)Application.Current).GetDatabase().BookmarkList.FirstOrDefault(b => b.ID == site_id);
            if (!CheckSession(site))
            {
                GetSession(PTZDomeAction.MOVE_X_Y, site, ch_in_site);
            }
            else
            {
                DynaHttpCmder = new DynaHttpCommander();
                DynaHttpCmder.SetCallback(site, this);
                DynaHttpCmder.SetPTZMovePos(PTZMoveXPos, PTZMoveYPos);
                DynaHttpCmder.SetPTZData(PTZDomeAction.MOVE_X_Y, site, ch_in_site);
                DynaHttpCmder.DomeAction(PTZDomeAction.MOVE_X_Y, site_id, ch_in_site);
            }
        }

        /// <summary>
        /// Same two paths as DomeMoveAction, for any action, reusing the last stored move position.
        /// </summary>
        public void DomeAction(PTZDomeAction action, int site_id, int ch_in_site)
        {
            var site = ((App)Application.Current).GetDatabase().BookmarkList.FirstOrDefault(b => b.ID == site_id);
            if (!CheckSession(site))
            {
                GetSession(action, site, ch_in_site);
            }
            else
            {
                DynaHttpCmder = new DynaHttpCommander();
                DynaHttpCmder.SetCallback( site, this );
                DynaHttpCmder.SetPTZMovePos(PTZMoveXPos, PTZMoveYPos);
                DynaHttpCmder.SetPTZData(action, site, ch_in_site);
                DynaHttpCmder.DomeAction( action, site_id, ch_in_site );
            }
        }

        /// <summary>
        /// The action, site, channel and position are set on the commander before the session
        /// request. When the session arrives, OnGetSession receives the action, site ID and channel
        /// and sends the command.
        /// </summary>
        public void GetSession(PTZDomeAction action, BookmarkData site, int ch_in_site)
        {
            DynaHttpCmder = new DynaHttpCommander();
            DynaHttpCmder.SetCallback(site, this);
            DynaHttpCmder.SetGetSessionCallback( this );
            DynaHttpCmder.SetPTZMovePos(PTZMoveXPos, PTZMoveYPos);
            DynaHttpCmder.SetPTZData(action, site, ch_in_site);
            DynaHttpCmder.GetSession( site );
        }

        public void LoginDevice(BookmarkData site, IDeviceLoginCallback callback, bool isLive)
        {
            // Returns without any callback for a null site or an empty or null address, so the
            // caller hears nothing.
            if(site == null || site.Address == "" || site.Address == null ) return;

            LoginCallback = callback;
            isLiveLogin = isLive;
            // An ordinary login is no registering login: a live login registers for push messages
            // only when the site's PNSSupport flag says so, and a failure reaches LoginCallback.
            isEditRegister = false;

            DynaHttpCmder = new DynaHttpCommander();
            DynaHttpCmder.SetCallback(site, this);

            // Local recorders log in through the commander. Cloud sites go through a cloud
            // SyncHttpRequest that reports back to this object.
            if (!site.IsCloud)
            {
                DynaHttpCmder.StartLogin();
            }
            else
            {
                SyncHttpRequest sync_http_request = DynaHttpCmder.CreateCloudSyncHttp(this);
                sync_http_request.StartCloudLogin(site);
            }
        }

        /// <summary>
        /// Logs in only to register for push messages: isEditRegister sends success to
        /// setPNSRegister and failure to an alert. PNSCheckSite lets onLoginFailed clear the site's
        /// PNSSupport flag. Unlike LoginDevice, it makes no address check and leaves LoginCallback
        /// as it was, so the final success goes to the previous caller.
        /// </summary>
        public void PNSLoginDevice(BookmarkData site)
        {
            isLiveLogin = true;
            isEditRegister = true;
            PNSCheckSite = site;
            
            DynaHttpCmder = new DynaHttpCommander();
            DynaHttpCmder.SetCallback(site, this);

            DynaHttpCmder.StartLogin();
        }

        /// <summary>
        /// The result arrives in OnCmdSuccess as HTTP_GET_PB_KEY or HTTP_EVENT_GET_PB_KEY and goes
        /// to the callback. LoginCmdAction can also report these types.
        /// </summary>
        public void GetPbKey(BookmarkData site, string timestamp, bool isNormalPB, IPBCmdCallback callback)
        {
            PbCmdCallback = callback;

            PbHttpCmder = new DynaHttpCommander();
            PbHttpCmder.SetCallback(site, this);

            // The timestamp fills the placeholder of the GetPBKey command format.
            string command = string.Format(XMSHttpCommand.GetPBKey, timestamp);
            PbHttpCmder.GetPbKey(site, command, isNormalPB);
        }

        /// <summary>
        /// Needs a stored session and CSRF token for bmk. The reply comes back through OnCmdSuccess
        /// as HTTP_GET_USER_INFO.
        /// </summary>
        public async void GetUserInfo(BookmarkData bmk, IPBCmdCallback callback) {
            PbCmdCallback = callback;
            PbHttpCmder = new DynaHttpCommander();
            PbHttpCmder.SetCallback(bmk, this);

            // Read through the app's DeviceManagerInstanse rather than this.sessions. The indexer
            // throws when bmk has no entry.
            string session = ((App)Application.Current).DeviceManagerInstanse.sessions[bmk];
            string csrfToken = ((App)Application.Current).DeviceManagerInstanse.csrfTokenSessions[bmk];

            SyncHttpRequest sync_request = PbHttpCmder.CreateSyncHttpRequest(bmk.Real_Address, bmk.Real_Port, XMSHttpCommand.GetUserInfo,
                bmk.User, bmk.Password, AHttpRequest.HTTP_GET_USER_INFO, session, csrfToken);

            sync_request.InitHttpContent(XMSHttpCommand.GetUserInfo);
            await sync_request.StartRequest();
        }

        /// <summary>
        /// Queries recording times for normal playback over the window around today. The result
        /// reaches PbCmdCallback through OnCmdSuccess.
        /// </summary>
        public void GetPbTime(BookmarkData site, IPBCmdCallback callback) {
            PbCmdCallback = callback;            
            PbHttpCmder = new DynaHttpCommander();
            PbHttpCmder.SetCallback(site, this);

            // Example: with PbSearchDay at 10, PreTimestamp marks ten days before today's midnight
            // and PostTimestamp marks ten days after it.
            PreTimestamp = GetTimeStamp(PbSearchDay * -1);
            PostTimestamp = GetTimeStamp(PbSearchDay);

            // The format receives the start, the end, the interval and a trailing 0.
            string command = string.Format(XMSHttpCommand.GetPbTime, PreTimestamp.ToString(), PostTimestamp.ToString(),
                                            PbSearchInterval.ToString(), 0);
            PbHttpCmder.GetPbTime(site, command, true);
        }

        /// <summary>
        /// Event playback variant. Its reply reaches LoginCallback through
        /// onGetEventUserInfoSuccess, not PbCmdCallback.
        /// </summary>
        public void GetEventPbUserInfo(BookmarkData site, DeviceManager.IDeviceLoginCallback callback) {
            LoginCallback = callback;
            PbHttpCmder = new DynaHttpCommander();
            PbHttpCmder.SetCallback(site, this);

            PbHttpCmder.GetEventPBUserInfo(site);
        }

        /// <summary>
        /// Same window and command as GetPbTime, but the false flag marks event playback, and
        /// onGetPBTimeSuccess forwards the reply to LoginCallback.
        /// </summary>
        public void GetEventPbTime(BookmarkData site, DeviceManager.IDeviceLoginCallback callback) {
            LoginCallback = callback;
            PbHttpCmder = new DynaHttpCommander();
            PbHttpCmder.SetCallback(site, this);

            PreTimestamp = GetTimeStamp(PbSearchDay * -1);
            PostTimestamp = GetTimeStamp(PbSearchDay);

            string command = string.Format(XMSHttpCommand.GetPbTime, PreTimestamp.ToString(), PostTimestamp.ToString(), 
                                            PbSearchInterval.ToString(), 0);
            PbHttpCmder.GetPbTime(site, command, false);
        }

        public void GetEventListInfo(BookmarkData site, DeviceManager.IDeviceLoginCallback callback, DateTime startTime, DateTime endTime) {
            LoginCallback = callback;
            PbHttpCmder = new DynaHttpCommander();
            PbHttpCmder.SetCallback(site, this);

            // DateTime.ToString() with no format uses the current culture, so the text sent
            // depends on the device's regional settings.
            string command = string.Format(XMSHttpCommand.GetEventListInfo, startTime.ToString(), endTime.ToString());
            PbHttpCmder.GetEventListInfo(site, command);
        }

        public void SetPbSpeed(BookmarkData site, string key, string time_stamp, int dirIdx, double speedValue, bool isNormalPB, IPBCmdCallback callback) {
            PbCmdCallback = callback;
            PbHttpCmder = new DynaHttpCommander();
            PbHttpCmder.SetCallback(site, this);
            PbHttpCmder.SetPbSpeed(site, key, time_stamp, dirIdx, speedValue, isNormalPB);
        }

        public void SetEventListReadFlag(BookmarkData site , ChannelInfo info, IPBCmdCallback callback) {
            PbCmdCallback = callback;
            PbHttpCmder = new DynaHttpCommander();
            PbHttpCmder.SetCallback(site, this);
            // Uses the event list ID and HDD index stored on the ChannelInfo.
            PbHttpCmder.SetEventListReadFlag(site, info.eventListID , info.eventHDDIdx);
        }

        /// <summary>
        /// The result comes back through onPNSRegiterSuccess, which then reports the login as
        /// successful.
        /// </summary>
        public void setPNSRegister(BookmarkData site) {
            DynaHttpCmder = new DynaHttpCommander();
            DynaHttpCmder.SetCallback(site, this);

            DynaHttpCmder.SetPNSRegister(site);
        }

        /// <summary>
        /// Converts today's local midnight to UTC, shifts it by the given days and counts seconds
        /// from 1970-01-01. Example: at UTC+8, today's midnight is 16:00 UTC the day before, and
        /// days = -10 moves that ten days further back.
        /// </summary>
        int GetTimeStamp(int days) {
            DateTime current = DateTime.Today;
            current = current.ToUniversalTime();
            current = current.AddDays(days);
            return (int)current.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// Uses the existing DynaHttpCmder, so a login or dome command must have created it first.
        /// The type tag marks normal or event playback. Of the two, OnCmdSuccess forwards only
        /// HTTP_XMS_TIMEZONE to PbCmdCallback.
        /// </summary>
        public async void GetPbTimeZone(BookmarkData bmk, bool isNormalPB) {
            int cmdType;
            if (isNormalPB) cmdType = AHttpRequest.HTTP_XMS_TIMEZONE;
            else cmdType = AHttpRequest.HTTP_EVENT_TIMEZONE;

            string session = ((App)Application.Current).DeviceManagerInstanse.sessions[bmk];
            string csrfToken = ((App)Application.Current).DeviceManagerInstanse.csrfTokenSessions[bmk];

            SyncHttpRequest sync_request = DynaHttpCmder.CreateSyncHttpRequest(bmk.Real_Address, bmk.Real_Port, 
                XMSHttpCommand.GetTimeZone, bmk.User, bmk.Password, cmdType, session, csrfToken);
            sync_request.InitHttpContent(XMSHttpCommand.GetTimeZone);
            await sync_request.StartRequest();
        }

        /// <summary>
        /// Also relies on the current DynaHttpCmder and on the stored session and token. The
        /// request is tagged HTTP_GRT_CAMERA_LIST_INFO.
        /// </summary>
        public async void GetCameraInfo(BookmarkData bmk) {
            string session = ((App)Application.Current).DeviceManagerInstanse.sessions[bmk];
            string csrfToken = ((App)Application.Current).DeviceManagerInstanse.csrfTokenSessions[bmk];
                        
            SyncHttpRequest sync_request = DynaHttpCmder.CreateSyncHttpRequest(bmk.Real_Address, bmk.Real_Port, 
                XMSHttpCommand.GetCameraListInformation, bmk.User, bmk.Password, AHttpRequest.HTTP_GRT_CAMERA_LIST_INFO,
                session, csrfToken);
            sync_request.InitHttpContent( XMSHttpCommand.GetCameraListInformation );
            await sync_request.StartRequest();
        }      

        /// <summary>
        /// Cloud account query. The NVR list reaches CloudLoginCallback through onGetCloudNVRList
        /// or OnCmdSuccess.
        /// </summary>
        public void GetCloudNVRList(BookmarkData site, string email, string password, ICloudLoginCallback callback) {
            this.CloudLoginCallback = callback;

            DynaHttpCmder = new DynaHttpCommander();
            SyncHttpRequest sync_http_request = DynaHttpCmder.CreateCloudSyncHttp(this);
            sync_http_request.GetCloudNVRList(site, email, password);
        }

        /// <summary>
        /// Sets LoginCallback and ties the commander to the site before the cloud camera list
        /// request.
        /// </summary>
        public void GetCloudNVRCameraInfo(BookmarkData site, IDeviceLoginCallback callback) {
            this.LoginCallback = callback;

            DynaHttpCmder = new DynaHttpCommander();
            DynaHttpCmder.SetCallback(site, this);            
            SyncHttpRequest sync_http_request = DynaHttpCmder.CreateCloudSyncHttp(this);
            sync_http_request.GetCloudNVRCameraList(site);
        }

        #region IDynaHttpCommandCallback
        /// <summary>
        /// A site seen for the first time gets a connection config keyed by its address, which is
        /// added to the map, the database list, the database and SiteList. A known address changes
        /// nothing. Then a registering login always registers for push messages, and a live login
        /// registers only when the site supports it (onPNSRegiterSuccess reports success later).
        /// Every other case reports success now, if LoginCallback is set.
        /// </summary>
        public void onLoginSuccess(BookmarkData data)
        {
            string address = data.Address;
            if (ConnectDeviceMap.ContainsKey(address)) {
            }
            else
            {
                ConnectDeviceConfig config = new ConnectDeviceConfig(address, data.ID, 0);
                ConnectDeviceMap.Add(address, config);
                database.ConnectDeviceConfigList.Add(config);
                database.SaveConnectDeviceConfig(config);
                SiteList.Add( config.SiteId );
            }

            if (isLiveLogin)
            {
                if (isEditRegister) {
                    //register after login ,register failed, still login success
                    setPNSRegister(data); 
                }
                else
                {
                    if (data.PNSSupport) setPNSRegister(data);
                    else
                    {
                        if (LoginCallback != null)
                        {
                            LoginCallback.onLoginSuccess(data);
                        }
                    }
                }
            }
            else
            {
                if (LoginCallback != null)
                {
                    LoginCallback.onLoginSuccess(data);
                }
            }
        }

        /// <summary>
        /// Parses the registration reply as JSON. Any code other than 0, including a missing code
        /// (taken as -1), clears PNSSupport and saves the bookmark. Success goes to LoginCallback
        /// either way, so a failed registration does not fail the login. Example: {"code":3} clears
        /// the flag.
        /// </summary>
        public void onPNSRegiterSuccess(BookmarkData bmk, string result)
        {
            if (bmk == null) return;
            JObject json = JsonConvert.DeserializeObject<JObject>(result);
            JToken jToken = json["code"];
            int code = -1;
            if (jToken == null) code = -1;
            else code = jToken.Value<int>();

            if(code != 0)
            {
                bmk.PNSSupport = false;
                ((App)Application.Current).GetDatabase().SaveBookmarkData(bmk);
            }
            if (LoginCallback != null) {
                LoginCallback.onLoginSuccess(bmk);
            }
        }

        public bool IsSiteConnected(int SiteId)
        {
            return SiteList.Contains(SiteId);
        }

        /// <summary>
        /// The presence of a key is the only check, so a stored session counts however old it is.
        /// </summary>
        public bool CheckSession(BookmarkData site) {
            if (sessions.ContainsKey(site)) return true;
            else return false;
        }

        /// <summary>
        /// Only the five listed codes are handled. Any other code returns without notifying anyone.
        /// For a registering login, the site's PNSSupport is switched off and saved, and the user
        /// sees an alert instead of a callback.
        /// </summary>
        public void onLoginFailed(int errCode)
        {
            switch (errCode)
            {
                case Error.ERR_CODE_AUTH_FAIL:
                case Error.ERR_CODE_HTTP_CONNECT_FAIL:
                case Error.ERR_CODE_SERVER_RESP_FAIL:
                case Error.ERR_CODE_SOCKET_CONNECT_TIMEOUR:
                case Error.ERR_CODE_UNKNOWN_HOST:
                    if (isLiveLogin)
                    {
                        if (isEditRegister)
                        {
                            if(PNSCheckSite != null && PNSCheckSite.PNSSupport)
                            {
                                PNSCheckSite.PNSSupport = false;
                                ((App)Application.Current).GetDatabase().SaveBookmarkData(PNSCheckSite);
                            }
                            PNSRegisterFailed(errCode); //maybe register failed, but still login
                        }
                        else 
                        {
                            LoginCallback.onLoginFail(errCode);
                        }
                    }
                    else {
                        LoginCallback.onLoginFail(errCode);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows one alert per known error code. Other codes show nothing. A failure that comes
        /// while the app is still being built (the live view's start check) waits for the main page.
        /// </summary>
        public async void PNSRegisterFailed(int errCode) {
            await System.Threading.Tasks.Task.Yield();
            switch (errCode)
            {
                case Error.ERR_CODE_AUTH_FAIL:
                    await Application.Current.MainPage.DisplayAlert("", AppStringResources.Account_Password_Error, AppStringResources.OK);
                    break;
                case Error.ERR_CODE_UNKNOWN_HOST:
                    await Application.Current.MainPage.DisplayAlert("", AppStringResources.Unknown_Host, AppStringResources.OK);
                    break;
                case Error.ERR_CODE_SOCKET_CONNECT_TIMEOUR:
                    await Application.Current.MainPage.DisplayAlert("", AppStringResources.Connection_Timeout, AppStringResources.OK);
                    break;
                case Error.ERR_CODE_HTTP_CONNECT_FAIL:
                    await Application.Current.MainPage.DisplayAlert("", AppStringResources.Network_Connect_Error, AppStringResources.OK);
                    break;
                case Error.ERR_CODE_SERVER_RESP_FAIL:
                    await Application.Current.MainPage.DisplayAlert("", AppStringResources.Request_Failed, AppStringResources.OK);
                    break;
            }
        }

        public void onLogoutSuccess(BookmarkData data)
        {
        }

        public void onLogoutFailed(int errCode)
        {
        }

        /// <summary>
        /// Each of these forwarders passes the reply to LoginCallback as it is, so the request that
        /// started it must have set LoginCallback.
        /// </summary>
        public void onGetCameraInfo(BookmarkData data, string result)
        {
            LoginCallback.onGetCameraInfo(data, result);
        }

        public void onGetTimeZoneSuccess(BookmarkData data, string result) {
            LoginCallback.onGetTimeZoneSuccess(data, result);
        }

        public void onGetPBTimeSuccess(BookmarkData data, string result) {
            LoginCallback.onGetPBTimeSuccess(data, result);
        }
        public void onGetEventListSuccess(BookmarkData bmk, string result) {
            LoginCallback.onGetEventListSuccess(bmk, result);
        }

        public void onGetEventUserInfoSuccess(BookmarkData bmk, string result) {
            LoginCallback.onGetEventUserInfoSuccess(bmk, result);
        }


        /// <summary>
        /// One cloud request object serves every bookmark. The commander's callback is pointed at
        /// each bookmark just before its cookie refresh is sent, and replies arrive in
        /// onRefreshCookie.
        /// </summary>
        public void checkCloudTimeOutMechanism(List<BookmarkData> list) {
            DynaHttpCmder = new DynaHttpCommander();
            SyncHttpRequest sync_http_request = DynaHttpCmder.CreateCloudSyncHttp(this);
            for (int i = 0; i < list.Count; i++) {
                DynaHttpCmder.SetCallback(list.ElementAt(i), this);
                sync_http_request.refreshCloudCookie(list.ElementAt(i));
            }            
        }

        /// <summary>
        /// Stores the new cookie on the bookmark and rewrites the cloud bookmark and camera records
        /// with it.
        /// </summary>
        public void onRefreshCookie(BookmarkData bmk, string result) {
            bmk.CloudCookie = result;
            ((App)Application.Current).GetDatabase().refreshCloudBookmarkInfo(bmk);
            ((App)Application.Current).GetDatabase().refreshCloudCameraInfo(bmk);
        }

        #endregion

        #region IHttpRequestCallback
        /// <summary>
        /// Empty handlers: these replies stop here.
        /// </summary>
        public void onGetStreamInfo(string result)
        {
        }

        public void onGetAccountAuthorityInfo(BookmarkData data, string result)
        {
        }

        public void onOperationFailed()
        {
        }

        public void onOperationFailed(int error)
        {
        }

        /// <summary>
        /// Sends playback command replies to PbCmdCallback by type, and sends the cloud NVR list to
        /// CloudLoginCallback. Any other type, HTTP_EVENT_TIMEZONE included, is ignored.
        /// </summary>
        public void OnCmdSuccess(int type, string result)
        {
            switch (type)
            {
                case AHttpRequest.HTTP_GET_USER_INFO:
                    PbCmdCallback.onPbCmdSuccess(AHttpRequest.HTTP_GET_USER_INFO, result);
                    break;
                case AHttpRequest.HTTP_GET_PB_TIME:
                    PbCmdCallback.onPbCmdSuccess(AHttpRequest.HTTP_GET_PB_TIME, result);
                    break;
                case AHttpRequest.HTTP_GET_PB_KEY:
                    PbCmdCallback.onPbCmdSuccess(AHttpRequest.HTTP_GET_PB_KEY, result);
                    break;
                case AHttpRequest.HTTP_EVENT_GET_PB_KEY:
                    PbCmdCallback.onPbCmdSuccess(AHttpRequest.HTTP_EVENT_GET_PB_KEY, result);
                    break;
                case AHttpRequest.HTTP_SET_PB_SPEED:
                    PbCmdCallback.onPbCmdSuccess(AHttpRequest.HTTP_SET_PB_SPEED, result);
                    break;
                case AHttpRequest.HTTP_EVENT_SET_PB_SPEED:
                    PbCmdCallback.onPbCmdSuccess(AHttpRequest.HTTP_EVENT_SET_PB_SPEED, result);
                    break;
                case AHttpRequest.HTTP_XMS_TIMEZONE:
                    PbCmdCallback.onPbCmdSuccess(AHttpRequest.HTTP_XMS_TIMEZONE, result);
                    break;
                case AHttpRequest.HTTP_CLOUD_NVR_LIST_INFO:
                    CloudLoginCallback.onGetCloudNVRList(result);
                    break;
            }
        }

        /// <summary>
        /// Only the two key requests and the normal speed request go on to onPbLoginCmdAction.
        /// HTTP_EVENT_SET_PB_SPEED and all other types are ignored.
        /// </summary>
        public void LoginCmdAction(int type) {
            switch (type) {
                case AHttpRequest.HTTP_GET_PB_KEY:
                case AHttpRequest.HTTP_SET_PB_SPEED:
                case AHttpRequest.HTTP_EVENT_GET_PB_KEY:
                    PbCmdCallback.onPbLoginCmdAction(type);
                    break;
                default:
                    break;
            }
        }

        public void OnCmdFailed(int type, int resultCode)
        {
        }

        /// <summary>
        /// Called once a session has been fetched. Looks the site up again by ID and sends the
        /// pending action, with the stored move position, through a new commander.
        /// </summary>
        public void OnGetSession(PTZDomeAction action, int site_id, int ch_in_site)
        {
            var site = ((App)Application.Current).GetDatabase().BookmarkList.FirstOrDefault(b => b.ID == site_id);
            DynaHttpCmder = new DynaHttpCommander();
            DynaHttpCmder.SetCallback(site, this);
            DynaHttpCmder.SetPTZMovePos(PTZMoveXPos, PTZMoveYPos);
            DynaHttpCmder.SetPTZData(action, site, ch_in_site);
            DynaHttpCmder.DomeAction(action, site_id, ch_in_site);
        }


        public void onGetCloudNVRList(string result)
        {
            CloudLoginCallback.onGetCloudNVRList(result);
        }

        #endregion

        /// <summary>
        /// Implemented by the page that started a cloud account query.
        /// </summary>
        public interface ICloudLoginCallback
        {
            void onGetCloudNVRList(string result);
        }

        /// <summary>
        /// Implemented by pages that log in or query events. From here, DeviceManager calls
        /// onLoginSuccess, onLoginFail, onGetCameraInfo, onGetTimeZoneSuccess, onGetPBTimeSuccess,
        /// onGetEventListSuccess and onGetEventUserInfoSuccess on it.
        /// </summary>
        public interface IDeviceLoginCallback
        {
            void onLoginSuccess(BookmarkData site);
            void onLoginFail(int errCode);
            void onLoginAccountSuccess(BookmarkData site);
            void onLoginAccountFailed(BookmarkData site);
            void onGetCameraInfo(BookmarkData bmk , string result);
            void onGetStreamInfo(string result);
            void onGetAccountAuthorityInfo(string result, BookmarkData data);
            void onCmdFail();           
            void onCmdFail(int errorCode);
            void onRefreshCookie(BookmarkData bmk, string result);
            void onGetTimeZoneSuccess(BookmarkData bmk, string result);
            void onGetPBTimeSuccess(BookmarkData bmk, string result);
            void onGetEventListSuccess(BookmarkData bmk, string result);
            void onPNSRegiterSuccess(BookmarkData bmk, string result);
            void onGetEventUserInfoSuccess(BookmarkData bmk, string result);
        }

        /// <summary>
        /// Implemented by DeviceManager itself, so a session request can resume the pending PTZ
        /// command.
        /// </summary>
        public interface IGetSessionCallback
        {
            void OnGetSession(PTZDomeAction action, int site_id, int ch_in_site);
        }

        /// <summary>
        /// onPbCmdSuccess receives the request type constant with the raw reply, and
        /// onPbLoginCmdAction receives only the type. Nothing here calls onPbCmdFail.
        /// </summary>
        public interface IPBCmdCallback
        {
            void onPbCmdSuccess(int cmdType, String result);
            void onPbCmdFail(int cmdType);
            void onPbLoginCmdAction(int cmdType);
        }

    }
}
