using System;

namespace ValteTo.Constants
{
    public static class XMSHttpCommand
    {
        // AES key of the stored passwords (32 UTF-8 bytes).
        public const string EncryptionKey = "ValteToBookmarkPasswordCipherKey";

        // IPv4 address[:port] of the cloud service, from the VALTETO_CLOUD_SERVER setting.
        public static string CloudServerAddress
        {
            get { return Environment.GetEnvironmentVariable("VALTETO_CLOUD_SERVER") ?? "127.0.0.1:8090"; }
        }

        // The cloud service's port, 80 when the setting names none; a cloud site's streams come through it too.
        public static int CloudServerPort
        {
            get { return new Uri("http://" + CloudServerAddress).Port; }
        }

        public const string SessionCookie = "xms.sid";

        // Recorder commands, after http(s)://host:port.
        public const string LoginCMD = "/api/login";
        public const string GetCameraListInformation = "/api/camera/list";
        public const string GetPBKey = "/api/playback/key?time={0}";
        public const string GetPbTime = "/api/playback/time?start={0}&end={1}&interval={2}&group_id={3}";
        public const string GetEventListInfo = "/api/event/list?start={0}&end={1}";
        public const string GetUserInfo = "/api/user/info";
        public const string GetTimeZone = "/api/system/timezone";
        public const string SetPbSpeed = "/api/playback/speed";
        public const string SetEventListReadFlag = "/api/event/read";
        public const string SetPNSRegister = "/api/pns/register";
        public const string PTZ_AutoFocus = "/api/ptz/autofocus";
        public const string PTZ_Move = "/api/ptz/move";
        public const string PTZ_Zoom = "/api/ptz/zoom";

        // Cloud commands, after http(s)://CloudServerAddress.
        public const string CloudLoginCMD = "/cloud/login";
        public const string CloudNVRList = "/cloud/nvr/list";
        public const string CloudNVRCameraConnect = "/cloud/nvr/connect";

        // The result codes SyncHttpRequest and DDNSLookUpRequest report.
        public enum ErrorCode
        {
            Error_D = 13,
            Error_U = 2,
            Error_I = 11,
            Error_T = 16,
            Error_N = 17,
        }

        // Request types; the numbers are those of AHttpRequest.
        public enum CmdType
        {
            Login = 1,
            GetPbTime = 5,
            GetEventListInfo = 10,
            GetCameraInfo = 30,
            GetPbKey = 31,
            SetPbSpeed = 32,
            PTZ_AutoFocus = 33,
            PTZ_Move = 34,
            PTZ_Zoom = 35,
            PTZ_Stop = 36,
            GetTimeZone = 37,
            CloudLogin = 38,
            CloudGetP2pAddr = 39,
            CloudGetCameraInfo = 40,
            GetChannelAndAudioState = 42,
            SetEventListReadFlag = 43,
            SetPNSRegister = 44,
            GetTimeZone_LiveView = 45,
            GetPbTimeForBackup = 46,
            GetPbKeyForBackup = 47,
            SetPbSpeedForBackup = 48,
            GetUserInfo = 49,
        }
    }
}
