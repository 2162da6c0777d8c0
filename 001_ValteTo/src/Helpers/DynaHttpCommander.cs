/*
 * Logs in to a device bookmark and sends its HTTP commands, then routes each response to the
 * registered callback. StartLogin or GetSession find the real address: port "443" skips the DDNS
 * lookup, and any other port runs a DDNSLookUpRequest that reports back through OnSuccessFindIP or
 * OnFailedFindIP. OnSuccessFindIP stores the address on the bookmark, creates empty session and
 * CSRF entries in DeviceManager, and sends the login. The other command methods read those
 * entries, build a SyncHttpRequest through CreateSyncHttpRequest with this object as its callback,
 * and start it. OnCmdSuccess and OnCmdFailed then dispatch on the command type. The bookmark field
 * is shared by every request, so SetCallback, SetPTZData or GetSession must set it before any
 * request is built.
 */
using System;
using System.Net;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using ValteTo.Services;
using ValteTo.Models;
using ValteTo.Constants;
using Xamarin.Forms;
using ValteTo.Interfaces;
using static ValteTo.Services.DeviceManager;
using System.Net.Http.Headers;

namespace ValteTo.Helpers
{
    /// <summary>
    /// Http Command 處理器。
    /// 
    /// * 處理因 ~DDNS connection~ 需使用的 ~IP~ 與 ~Port~ 設定。
    /// * 適配各 ~Http Command~ 與對應有的 ~Callback~ , 如 ~Login~ 時對應有 ~StartLogin~ 與 ~OnCmdSuccess~ 。
    /// * 處理 ~Cookie~ 設定。
    /// 
    /// 包含有下列兩種作業類型 :
    /// 
    ///     - ~Http Request~ 封裝實作 :
    ///            - ~StartLogin~
    ///            - ~PostCmdCallback~ 與各種對應 ~Callback~ 方法
    ///            - ~Cookie~ 設定
    ///            
    ///     - ~DDNS Request~ 封裝實作 :
    ///            - ~OnSuccessFindIP~ 與 ~OnFailedFindIP~ 對應 ~DDNS Request~ 的回覆
    /// </summary>
    public class DynaHttpCommander : AHttpRequest, IHttpRequestCallback, IDDNSLookupCallback
    {
        /// <summary>
        /// Speeds for single-direction dome moves. DomeAction sets only one axis per direction, for
        /// example LEFT gives x = -15 and y = 0.
        /// </summary>
        private const int DOME_ACTION_SPEED_POSITIVE = 15;
        private const int DOME_ACTION_SPEED_MINUS = -15;
        /// <summary>
        /// Receives command results. It is set by SetCallback or CreateCloudSyncHttp. OnCmdSuccess
        /// returns early when it is null, but OnCmdFailed and OnFailedFindIP call it without a null
        /// check.
        /// </summary>
        private IDynaHttpCommandCallback CmderCallback;
        /// <summary>
        /// Fetched in the constructor. It turns bookmark addresses into hosts and replays dome
        /// actions after a re-login.
        /// </summary>
        private IChannelCollectionController PageController = null;

        /// <summary>
        /// One-shot hook. The next successful login calls OnGetSession on it and then clears it, so
        /// later logins take the normal path.
        /// </summary>
        private IGetSessionCallback GetSessionCallback;
        /// <summary>
        /// Target info structure.
        /// </summary>
        private BookmarkData bookmark;

        /// <summary>
        /// PTZ Callback
        /// </summary>
        private UIConstant.PTZDomeAction PTZaction;
        /// <summary>
        /// Channel stored by SetPTZData and handed to OnGetSession after login.
        /// </summary>
        private int PTZCh;
        /// <summary>
        /// Speeds used only by the MOVE_X_Y action and set through SetPTZMovePos.
        /// </summary>
        private int PTZMoveXPos = 0, PTZMoveYPos = 0;
        /// <summary>
        /// When true, the next successful login replays ReLoginActionType instead of reporting
        /// onLoginSuccess, and the flag is then reset to false.
        /// </summary>
        public bool isCookieTimeout = false;
        /// <summary>
        /// Channel of the last DomeAction, reused by DomeStopAction so the stop reaches the same
        /// camera.
        /// </summary>
        private int Activated_CH = 0;
        /// <summary>
        /// Command type recorded by LoginAndAction. It picks which action OnCmdSuccess replays
        /// after a cookie-timeout login.
        /// </summary>
        private int ReLoginActionType = 0;

        public DynaHttpCommander()
        {
            // Initialises the controller service first; the next line then takes its instance
            // bound to the app's live view.
            DependencyService.Get<IChannelCollectionController>().InitChannelCollectionController();
            PageController = DependencyService.Get<IChannelCollectionController>().GetChannelCollectionControllerInstance(((App)App.Current).LiveViewInstanse);
        }
        /// <summary>
        /// Deliver data to inner suit mechanism.
        /// </summary>
        /// <param name="bmk"></param>
        /// <param name="callback"></param>
        public void SetCallback(BookmarkData bmk, IDynaHttpCommandCallback callback)
        {
            // Sets the shared target and receiver that every later request and response uses.
            bookmark = bmk;
            CmderCallback = callback;
        }

        /// <summary>
        /// InitVariables and the cookie-name choice use the bookmark field, not the site a caller
        /// passes in, so that field must be set. Cloud bookmarks send the session under
        /// "xms.cloud.sid", others under XMSHttpCommand.SessionCookie. The login passes empty
        /// session and token values.
        /// </summary>
        public SyncHttpRequest CreateSyncHttpRequest(string ip, string port, string cmd, string acc, string pass, int cmd_type, string session = "", string csrfToken = "")
        {
            SyncHttpRequest syncHttpRequest = new SyncHttpRequest();
            syncHttpRequest.InitVariables(bookmark, ip, port, cmd, acc, pass, cmd_type);
            if (bookmark.IsCloud)
            {
                syncHttpRequest.InitCookieValue("xms.cloud.sid", session);
            }
            else
            {
                syncHttpRequest.InitCookieValue(XMSHttpCommand.SessionCookie, session);
            }
            syncHttpRequest.InitCsrfTokenValue(csrfToken);
            syncHttpRequest.InitPostCmdCallback(this);
            return syncHttpRequest;
        }

        public SyncHttpRequest CreateCloudSyncHttp(IDynaHttpCommandCallback callback)
        {
            // Replaces the receiver for all later responses. The returned request has only its
            // callback set, so the caller must set its variables and content before starting it.
            CmderCallback = callback;
            SyncHttpRequest CloudSyncHttpRequest = new SyncHttpRequest();
            CloudSyncHttpRequest.InitPostCmdCallback(this);
            return CloudSyncHttpRequest;
        }

        public void SetGetSessionCallback(IGetSessionCallback callback)
        {
            GetSessionCallback = callback;
        }

        /// <summary>
        /// Stores the action, site and channel so that OnGetSession, or a replay after re-login,
        /// can repeat the dome action once a session exists.
        /// </summary>
        public void SetPTZData(UIConstant.PTZDomeAction action, BookmarkData site, int ch_in_site)
        {
            PTZaction = action;
            bookmark = site;
            PTZCh = ch_in_site;
        }

        /// <summary>
        /// Values are used unchanged as the x and y speeds of a MOVE_X_Y action.
        /// </summary>
        public void SetPTZMovePos(int xPos, int yPos)
        {
            PTZMoveXPos = xPos;
            PTZMoveYPos = yPos;
        }

        /// <summary>
        /// Start login to target
        /// </summary>
        public async void StartLogin()
        {
            // The method is async void, so its caller cannot catch failures; this handler turns
            // them into OnFailedFindIP codes. Exceptions raised inside the async void
            // OnSuccessFindIP do not reach this handler.
            try
            {
                // Exact string match only: port "443" skips the DDNS lookup and logs in with HTTPS
                // directly, while "0443" or "8443" still goes through the lookup.
                if (bookmark.Port == "443")
                {
                    OnSuccessFindIP(PageController.getaddressfromdomain(bookmark.Address), "443", true);
                }
                else
                {
                    DDNSLookUpRequest ddns_request = new DDNSLookUpRequest();

                    ddns_request.InitVariable(this, PageController.getaddressfromdomain(bookmark.Address), bookmark.Port);
                    // The lookup result arrives through OnSuccessFindIP or OnFailedFindIP, because
                    // this object is passed as the lookup callback.
                    await ddns_request.Run();
                }
            }
            catch (Exception e)
            {
                // Mapping: a cancelled task gives Error_T, a message containing "NameResolution"
                // gives Error_N, and every other failure, ConnectFailure included, gives Error_I.
                if (e is TaskCanceledException)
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

        /// <summary>
        /// Same flow as StartLogin, except that it first makes the site the shared bookmark.
        /// LoginAndAction uses it to get a fresh session for a command that needs one.
        /// </summary>
        public async void GetSession(BookmarkData site)
        {
            try
            {
                bookmark = site;

                if (bookmark.Port == "443")
                {
                    OnSuccessFindIP(PageController.getaddressfromdomain(site.Address), "443", true);
                }
                else
                {
                    DDNSLookUpRequest ddns_request = new DDNSLookUpRequest();

                    ddns_request.InitVariable(this, PageController.getaddressfromdomain(site.Address), site.Port);
                    await ddns_request.Run();
                }
            }
            catch (Exception e)
            {
                // Same error mapping as StartLogin: cancellation gives Error_T, a name-resolution
                // message gives Error_N, and anything else gives Error_I.
                if (e is TaskCanceledException)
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

        /// <summary>
        /// The site's session and CSRF entries are created by OnSuccessFindIP, so the site must
        /// have logged in first. The response comes back as onGetEventUserInfoSuccess with the
        /// shared bookmark.
        /// </summary>
        public async void GetEventPBUserInfo(BookmarkData site)
        {
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            SyncHttpRequest sync_request = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, XMSHttpCommand.GetUserInfo, site.User, site.Password,
                (int)XMSHttpCommand.CmdType.GetUserInfo, session, csrfToken);
            sync_request.InitHttpContent(XMSHttpCommand.GetUserInfo);
            await sync_request.StartRequest();
        }

        public async void GetPbTime(BookmarkData site, String cmd, bool isNormalPB)
        {
            // The flag only changes the command type, which decides routing: a normal result goes
            // to the generic OnCmdSuccess, a backup result to onGetPBTimeSuccess. The body is
            // always built from GetPbTime.
            int cmdType;
            if (isNormalPB) cmdType = (int)XMSHttpCommand.CmdType.GetPbTime;
            else cmdType = (int)XMSHttpCommand.CmdType.GetPbTimeForBackup;
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            SyncHttpRequest sync_request = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, cmd, site.User, site.Password,
                cmdType, session, csrfToken);
            sync_request.InitHttpContent(XMSHttpCommand.GetPbTime);
            await sync_request.StartRequest();
        }

        public async void GetEventListInfo(BookmarkData site, String cmd)
        {
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            // The caller supplies the command string. The result is delivered through
            // onGetEventListSuccess.
            SyncHttpRequest sync_request = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, cmd, site.User, site.Password,
                (int)XMSHttpCommand.CmdType.GetEventListInfo, session, csrfToken);
            sync_request.InitHttpContent(XMSHttpCommand.GetEventListInfo);
            await sync_request.StartRequest();
        }

        public async void SetEventListReadFlag(BookmarkData site, Int32 eventID, Int32 hdd_idx)
        {
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            SyncHttpRequest sync_request = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, XMSHttpCommand.SetEventListReadFlag, site.User, site.Password,
                (int)XMSHttpCommand.CmdType.SetEventListReadFlag, session, csrfToken);
            // The event id and disk index go into the request body.
            sync_request.InitHttpContent(XMSHttpCommand.SetEventListReadFlag, eventID, hdd_idx);
            await sync_request.StartRequest();
        }

        public async void SetPNSRegister(BookmarkData site)
        {
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            SyncHttpRequest sync_request = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, XMSHttpCommand.SetPNSRegister, site.User, site.Password,
                (int)XMSHttpCommand.CmdType.SetPNSRegister, session, csrfToken);
            // The body is built from the whole site. Success is reported as onPNSRegiterSuccess.
            sync_request.InitHttpContent(XMSHttpCommand.SetPNSRegister, site);
            await sync_request.StartRequest();
        }

        public async void GetPbKey(BookmarkData site, String cmd, bool isNormalPB)
        {
            int cmdType;
            // As in GetPbTime, the flag picks only the type. Both types go to the generic
            // OnCmdSuccess and can be replayed after re-login.
            if (isNormalPB) cmdType = (int)XMSHttpCommand.CmdType.GetPbKey;
            else cmdType = (int)XMSHttpCommand.CmdType.GetPbKeyForBackup;
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            SyncHttpRequest sync_request = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, cmd, site.User, site.Password,
                cmdType, session, csrfToken);
            sync_request.InitHttpContent(XMSHttpCommand.GetPBKey);
            await sync_request.StartRequest();
        }

        public async void GetPbTimeZone(BookmarkData site, String cmd)
        {
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            // Tagged GetTimeZone, so the result goes to the generic OnCmdSuccess and not to
            // onGetTimeZoneSuccess, which is kept for GetTimeZone_LiveView.
            SyncHttpRequest sync_request = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, cmd, site.User, site.Password,
                (int)XMSHttpCommand.CmdType.GetTimeZone, session, csrfToken);
            sync_request.InitHttpContent(XMSHttpCommand.GetTimeZone);
            await sync_request.StartRequest();
        }

        public async void SetPbSpeed(BookmarkData site, String key, String time_stamp, Int32 dirIdx, double speedValue, bool isNormalPB)
        {
            int cmdType;
            if (isNormalPB) cmdType = (int)XMSHttpCommand.CmdType.SetPbSpeed;
            else cmdType = (int)XMSHttpCommand.CmdType.SetPbSpeedForBackup;
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            // The URL command is always XMSHttpCommand.SetPbSpeed. The key, time stamp, direction
            // index and speed go into the body, and isNormalPB picks only the response type.
            SyncHttpRequest sync_request = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, XMSHttpCommand.SetPbSpeed, site.User, site.Password,
                cmdType, session, csrfToken);
            sync_request.InitHttpContent(XMSHttpCommand.SetPbSpeed, key, time_stamp, dirIdx, speedValue);
            await sync_request.StartRequest();
        }

        public async void DomeAction(UIConstant.PTZDomeAction action, Int32 site_id, Int32 ch_in_site)
        {

            // Sites are looked up by ID in the database. An unknown ID returns silently and sends
            // nothing.
            BookmarkData site = ((App)App.Current).GetDatabase().BookmarkList.FirstOrDefault(b => b.ID == site_id);
            if (site == null)
                return;
            // The channel and site are recorded so that DomeStopAction and re-login replays reach
            // the same camera.
            Activated_CH = ch_in_site;
            bookmark = site;
            String CmdString = "";
            int CmdType = -1;
            int x_speed = 0;
            int y_speed = 0;
            int z_speed = 0;
            // Maps the action to a command and speeds. For example, ZOOM_OUT gives PTZ_Zoom with z
            // = -100, and UP gives PTZ_Move with y = 15.
            switch (action)
            {
                case UIConstant.PTZDomeAction.AUTO_FOCUS:
                    CmdString = XMSHttpCommand.PTZ_AutoFocus;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_AutoFocus;
                    break;
                case UIConstant.PTZDomeAction.DOWN:
                    CmdString = XMSHttpCommand.PTZ_Move;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_Move;
                    y_speed = DOME_ACTION_SPEED_MINUS;
                    break;
                case UIConstant.PTZDomeAction.UP:
                    CmdString = XMSHttpCommand.PTZ_Move;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_Move;
                    y_speed = DOME_ACTION_SPEED_POSITIVE;
                    break;
                case UIConstant.PTZDomeAction.LEFT:
                    CmdString = XMSHttpCommand.PTZ_Move;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_Move;
                    x_speed = DOME_ACTION_SPEED_MINUS;
                    break;
                case UIConstant.PTZDomeAction.RIGHT:
                    CmdString = XMSHttpCommand.PTZ_Move;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_Move;
                    x_speed = DOME_ACTION_SPEED_POSITIVE;
                    break;
                case UIConstant.PTZDomeAction.ZOOM_IN:
                    CmdString = XMSHttpCommand.PTZ_Zoom;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_Zoom;
                    z_speed = 100;
                    break;
                case UIConstant.PTZDomeAction.ZOOM_OUT:
                    CmdString = XMSHttpCommand.PTZ_Zoom;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_Zoom;
                    z_speed = -100;
                    break;
                // The stop reuses the PTZ_Move command with all speeds at zero but is tagged
                // PTZ_Stop, so OnCmdSuccess ignores its reply. It waits 200 ms before the request
                // is built.
                case UIConstant.PTZDomeAction.STOP:
                    CmdString = XMSHttpCommand.PTZ_Move;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_Stop;
                    x_speed = 0;
                    y_speed = 0;
                    z_speed = 0;
                    await Task.Delay(200);
                    break;
                // Uses the speeds last set through SetPTZMovePos; they stay 0 if that was never
                // called.
                case UIConstant.PTZDomeAction.MOVE_X_Y:
                    CmdString = XMSHttpCommand.PTZ_Move;
                    CmdType = (int)XMSHttpCommand.CmdType.PTZ_Move;
                    x_speed = PTZMoveXPos;
                    y_speed = PTZMoveYPos;
                    break;
            }
            // Session and CSRF token for this site, both created during login by OnSuccessFindIP.
            String session = ((App)App.Current).DeviceManagerInstanse.sessions[site];
            String csrfToken = ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[site];
            SyncHttpRequest DomeActionRequest = CreateSyncHttpRequest(site.Real_Address, site.Real_Port, CmdString, site.User, site.Password,
                CmdType, session, csrfToken);
            // The channel and the three speeds are handed to the request before its body is built
            // from the command string.
            DomeActionRequest.InitDomeActionVariables(ch_in_site, x_speed, y_speed, z_speed);
            DomeActionRequest.InitHttpContent(CmdString);
            await DomeActionRequest.StartRequest();
        }

        /// <summary>
        /// Stops the dome on the last DomeAction target and channel. PTZ_Move and PTZ_Zoom pick the
        /// matching command string; any other type leaves it empty.
        /// </summary>
        public async void DomeStopAction(int type)
        {
            String CmdString = "";
            if (type == (int)XMSHttpCommand.CmdType.PTZ_Move) CmdString = XMSHttpCommand.PTZ_Move;
            else if (type == (int)XMSHttpCommand.CmdType.PTZ_Zoom) CmdString = XMSHttpCommand.PTZ_Zoom;
            SyncHttpRequest StopAction = CreateSyncHttpRequest(bookmark.Real_Address, bookmark.Real_Port, CmdString, bookmark.User, bookmark.Password,
                (int)XMSHttpCommand.CmdType.PTZ_Stop,
                ((App)App.Current).DeviceManagerInstanse.sessions[bookmark],
                ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions[bookmark]);
            StopAction.InitDomeActionVariables(Activated_CH, 0, 0, 0);
            StopAction.InitHttpContent(CmdString);
            // Waits 200 ms before sending the zero-speed request.
            await Task.Delay(200);
            await StopAction.StartRequest();
        }

        /// <summary>
        /// Forwards these five codes as a login failure whatever command failed; other codes are
        /// dropped.
        /// </summary>
        public void OnCmdFailed(int type, int resultCode)
        {
            switch (resultCode)
            {
                case (int)XMSHttpCommand.ErrorCode.Error_D:
                case (int)XMSHttpCommand.ErrorCode.Error_U:
                case (int)XMSHttpCommand.ErrorCode.Error_I:
                case (int)XMSHttpCommand.ErrorCode.Error_T:
                case (int)XMSHttpCommand.ErrorCode.Error_N:
                    CmderCallback.onLoginFailed(resultCode);
                    break;
            }
        }

        public void OnCmdSuccess(int type, string result)
        {
            // With no receiver, every response is dropped, including the cookie-timeout replay and
            // the GetSessionCallback hand-off.
            if (CmderCallback == null) return;

            switch (type)
            {
                case (int)XMSHttpCommand.CmdType.Login:
                case (int)XMSHttpCommand.CmdType.CloudLogin:
                    // A pending session request takes priority: it gets the stored PTZ action,
                    // bookmark ID and channel, and is cleared so it fires once.
                    if (GetSessionCallback != null)
                    {
                        GetSessionCallback.OnGetSession(PTZaction, bookmark.ID, PTZCh);
                        GetSessionCallback = null;
                    }
                    else
                    {
                        // After a cookie timeout, re-login repeats the recorded command. PTZ types
                        // go back through the page controller with the stored action, and playback
                        // key or speed types go to DeviceManager. The caller is not told about the
                        // login.
                        if (isCookieTimeout)
                        {
                            switch (ReLoginActionType)
                            {
                                case (int)XMSHttpCommand.CmdType.PTZ_AutoFocus:
                                case (int)XMSHttpCommand.CmdType.PTZ_Move:
                                case (int)XMSHttpCommand.CmdType.PTZ_Zoom:
                                    PageController.DomeAction(PTZaction);
                                    break;
                                case (int)XMSHttpCommand.CmdType.GetPbKey:
                                case (int)XMSHttpCommand.CmdType.SetPbSpeed:
                                case (int)XMSHttpCommand.CmdType.GetPbKeyForBackup:
                                    ((App)App.Current).DeviceManagerInstanse.LoginCmdAction(ReLoginActionType);
                                    break;
                                default:
                                    break;
                            }
                            isCookieTimeout = false;
                        }
                        else
                        {
                            // A normal login is reported with the shared bookmark.
                            CmderCallback.onLoginSuccess(bookmark);
                        }
                    }
                    break;
                // Cloud and local camera-info replies are handled the same way.
                case (int)XMSHttpCommand.CmdType.GetCameraInfo:
                case (int)XMSHttpCommand.CmdType.CloudGetCameraInfo:
                    CmderCallback.onGetCameraInfo(bookmark, result);
                    break;
                case (int)XMSHttpCommand.CmdType.GetChannelAndAudioState:
                    CmderCallback.OnCmdSuccess(type, result);
                    break;
                case (int)XMSHttpCommand.CmdType.GetUserInfo:
                    CmderCallback.onGetEventUserInfoSuccess(bookmark, result);
                    break;
                case (int)XMSHttpCommand.CmdType.GetTimeZone:
                    CmderCallback.OnCmdSuccess(type, result);
                    break;
                // Only the live-view time zone type gets its own callback; GetTimeZone goes to the
                // generic handler.
                case (int)XMSHttpCommand.CmdType.GetTimeZone_LiveView:
                    CmderCallback.onGetTimeZoneSuccess(bookmark, result);
                    break;
                case (int)XMSHttpCommand.CmdType.GetEventListInfo:
                    CmderCallback.onGetEventListSuccess(bookmark, result);
                    break;
                case (int)XMSHttpCommand.CmdType.GetPbKey:
                case (int)XMSHttpCommand.CmdType.GetPbKeyForBackup:
                    CmderCallback.OnCmdSuccess(type, result);
                    break;
                case (int)XMSHttpCommand.CmdType.GetPbTime:
                    CmderCallback.OnCmdSuccess(type, result);
                    break;
                case (int)XMSHttpCommand.CmdType.GetPbTimeForBackup:
                    CmderCallback.onGetPBTimeSuccess(bookmark, result);
                    break;
                case (int)XMSHttpCommand.CmdType.SetPbSpeed:
                case (int)XMSHttpCommand.CmdType.SetPbSpeedForBackup:
                    CmderCallback.OnCmdSuccess(type, result);
                    break;
                case (int)XMSHttpCommand.CmdType.PTZ_Move:
                    // The reply's "code" field is read. A value of 0 while the button is not held
                    // clears the live view's moving flag.
                    var RespJson_Move = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(result);
                    int code_Move = RespJson_Move["code"].Value<int>();
                    if (code_Move == 0 && !((App)App.Current).LiveViewInstanse.DomeActionLongPressed)
                    {
                        ((App)App.Current).LiveViewInstanse.DomeIsMoveing = false;
                    }
                    break;
                case (int)XMSHttpCommand.CmdType.PTZ_Zoom:
                    // A zoom accepted with code 0 while the button is not held is followed at once
                    // by a zoom stop on the same channel.
                    var RespJson_Zoom = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(result);
                    int code_Zoom = RespJson_Zoom["code"].Value<int>();
                    if (code_Zoom == 0 && !((App)App.Current).LiveViewInstanse.DomeActionLongPressed)
                    {
                        DomeStopAction((int)XMSHttpCommand.CmdType.PTZ_Zoom);
                    }
                    break;
                // Replies to auto-focus and stop requests need no action.
                case (int)XMSHttpCommand.CmdType.PTZ_AutoFocus:
                case (int)XMSHttpCommand.CmdType.PTZ_Stop:
                    break;
                case (int)XMSHttpCommand.CmdType.CloudGetP2pAddr:
                    CmderCallback.OnCmdSuccess(type, result);
                    break;
                case (int)XMSHttpCommand.CmdType.SetPNSRegister:
                    CmderCallback.onPNSRegiterSuccess(bookmark, result);
                    break;
            }
        }

        /// <summary>
        /// Hands on the bookmark given with the reply, not the shared one.
        /// </summary>
        public void OnCmdFefreshCookieSuccess(int type, BookmarkData bmk, string result)
        {
            if (CmderCallback == null) return;
            CmderCallback.onRefreshCookie(bmk, result);
        }
        /// <summary>
        /// Only records the failure on DeviceManager; the receiver is not called.
        /// </summary>
        public void OnCmdFefreshCookieFailed()
        {
            ((App)App.Current).DeviceManagerInstanse.refreshCookieSuccess = false;
        }
        /// <summary>
        /// Callback by ddns look up.
        /// </summary>
        public async void OnSuccessFindIP(string ip, string port, bool isHttpsSupport)
        {
            // Writes the resolved host, port and HTTPS flag onto the shared bookmark. Later
            // commands read Real_Address and Real_Port from it.
            bookmark.HttpsSupport = isHttpsSupport;
            bookmark.Real_Address = ip;
            bookmark.Real_Port = port;
            // Empty entries are added only when missing, so the later lookups by bookmark find a
            // key and existing values are kept.
            if (!((App)App.Current).DeviceManagerInstanse.sessions.ContainsKey(bookmark))
                ((App)App.Current).DeviceManagerInstanse.sessions.Add(bookmark, "");
            if (!((App)App.Current).DeviceManagerInstanse.csrfTokenSessions.ContainsKey(bookmark))
                ((App)App.Current).DeviceManagerInstanse.csrfTokenSessions.Add(bookmark, "");
            // The login request goes to the resolved host and port with empty session and CSRF
            // values.
            SyncHttpRequest sync_request = CreateSyncHttpRequest(ip, port, XMSHttpCommand.LoginCMD, bookmark.User, bookmark.Password,
                (int)XMSHttpCommand.CmdType.Login, "", "");
            sync_request.InitHttpContent(XMSHttpCommand.LoginCMD);
            await sync_request.StartRequest();
        }

        /// <summary>
        /// Callback by ddns look up.
        /// </summary>
        public void OnFailedFindIP(int error)
        {
            // Error_U is not listed here, unlike in OnCmdFailed, so a lookup reporting it is
            // dropped.
            switch (error)
            {
                case (int)XMSHttpCommand.ErrorCode.Error_D:
                case (int)XMSHttpCommand.ErrorCode.Error_I:
                case (int)XMSHttpCommand.ErrorCode.Error_T:
                case (int)XMSHttpCommand.ErrorCode.Error_N:
                    CmderCallback.onLoginFailed(error);
                    break;
            }
        }

        public void OnInnerExceptionFindIP()
        {
            // Only a bookmark that is still in the database is changed. There, push-notification
            // support is switched off and the bookmark is saved if it was on.
            BookmarkData tempSite = ((App)App.Current).GetDatabase().GetBookmarkdata(bookmark.ID);
            if (tempSite != null)
            {
                if (bookmark.PNSSupport)
                {
                    bookmark.PNSSupport = false;
                    ((App)App.Current).GetDatabase().SaveBookmarkData(bookmark);
                }
            }
        }

        /// <summary>
        /// The type is recorded even when it matches no case. The recorded command is repeated only
        /// if isCookieTimeout is true when the login succeeds.
        /// </summary>
        public void LoginAndAction(int type, BookmarkData bmk)
        {
            if (CmderCallback == null) return;
            ReLoginActionType = type;
            switch (type)
            {
                // The PTZ types and the playback key or speed types both start the same session
                // request. They differ only in how OnCmdSuccess replays them.
                case (int)XMSHttpCommand.CmdType.PTZ_AutoFocus:
                case (int)XMSHttpCommand.CmdType.PTZ_Move:
                case (int)XMSHttpCommand.CmdType.PTZ_Zoom:
                    GetSession(bmk);
                    break;
                case (int)XMSHttpCommand.CmdType.GetPbKey:
                case (int)XMSHttpCommand.CmdType.SetPbSpeed:
                case (int)XMSHttpCommand.CmdType.GetPbKeyForBackup:
                    GetSession(bmk);
                    break;
            }
        }
    }
}
