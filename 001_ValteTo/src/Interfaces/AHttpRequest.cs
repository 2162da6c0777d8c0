/*
 * Defines integer codes that name kinds of HTTP requests, kept as constants on one abstract type.
 * The codes run from 0 to 10 and then from 21 to 49, leaving 11 to 20 unassigned, and no two
 * constants share a value.
 */
namespace ValteTo.Interfaces
{
    /// <summary>
    /// The class is abstract and holds nothing but constants, so code reads them as
    /// AHttpRequest.NAME. Being const, each value is copied into the code that uses it at build
    /// time. Renumbering one therefore needs every user rebuilt, and giving two names the same
    /// number would make those two requests impossible to tell apart.
    /// </summary>
    public abstract class AHttpRequest
    {
        /// <summary>
        /// Zero is also the default of any int, so a field that was never set reads as this code.
        /// </summary>
        public const int HTTP_NO_NEED_TO_MARK = 0;
        public const int HTTP_DYNA_CMD_LOGIN = 1;
        public const int HTTP_DYNA_CMD_LOGOUT = 2;
        public const int HTTP_GET_CAMERA_INFO = 3;
        public const int HTTP_GET_STREAM_INFO = 4;
        public const int HTTP_GET_PB_TIME = 5;
        public const int HTTP_REGISTER_PB_AUTHORITY = 6;
        public const int HTTP_UNREGISTER_PB_AUTHORITY = 7;
        public const int HTTP_START_PLAYBACK = 8;
        public const int HTTP_STOP_PLAYBACK = 9;
        public const int HTTP_GET_EVENT_LIST = 10;
        public const int HTTP_GET_ONVIF_IPCAM_DATE = 21;
        public const int HTTP_GET_ONVIF_DEVICE_FIRMWARE = 22;
        public const int HTTP_GET_ONVIF_MEDIA_CAPABILITY = 23;
        public const int HTTP_GET_ONVIF_PTZ_CAPABILITY = 24;
        public const int HTTP_GET_ONVIF_PROFILES = 25;
        public const int HTTP_GET_ONVIF_STREAMURI = 26;
        public const int HTTP_GET_VMS_CAMERA_INFO = 27;
        public const int HTTP_GET_VMS_STREAM_INFO = 28;
        public const int HTTP_GET_ACCOUNT_AUTHORITY = 29;
        public const int HTTP_GRT_CAMERA_LIST_INFO = 30;
        public const int HTTP_GET_PB_KEY = 31;
        public const int HTTP_SET_PB_SPEED = 32;
        public const int HTTP_PTZ_AUTOFOCUS = 33;
        public const int HTTP_PTZ_MOVE = 34;
        public const int HTTP_PTZ_ZOOM = 35;
        public const int HTTP_PTZ_STOP = 36;
        public const int HTTP_XMS_TIMEZONE = 37;
        public const int HTTP_CLOUD_LOGIN = 38;
        public const int HTTP_CLOUD_NVR_LIST_INFO = 39;
        public const int HTTP_CLOUD_CAMERA_LIST_INFO = 40;
        public const int HTTP_CLOUD_REFRESH_COOKIE = 41;
        public const int HTTP_GET_USER_INFO = 42;
        public const int HTTP_EVENT_READ_FLAG = 43;
        public const int HTTP_PNS_REGISTER = 44;
        public const int HTTP_EVENT_TIMEZONE = 45;
        public const int HTTP_EVENT_GET_PB_TIME = 46;
        public const int HTTP_EVENT_GET_PB_KEY = 47;
        public const int HTTP_EVENT_SET_PB_SPEED = 48;
        public const int HTTP_EVENT_GET_USER_INFO = 49;
    }
}
