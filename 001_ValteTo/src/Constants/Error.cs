/*
 * Gives the login-failure codes fixed names by casting XMSHttpCommand.ErrorCode members to int.
 */
namespace ValteTo.Constants
{
    // The error codes that reach onLoginFailed: the same values as XMSHttpCommand.ErrorCode.
    public static class Error
    {
        /// <summary>
        /// The values are 2, 11, 13, 16 and 17, and renumbering the enum changes them too.
        /// </summary>
        public const int ERR_CODE_AUTH_FAIL = (int)XMSHttpCommand.ErrorCode.Error_U;
        public const int ERR_CODE_HTTP_CONNECT_FAIL = (int)XMSHttpCommand.ErrorCode.Error_I;
        public const int ERR_CODE_SERVER_RESP_FAIL = (int)XMSHttpCommand.ErrorCode.Error_D;
        public const int ERR_CODE_SOCKET_CONNECT_TIMEOUR = (int)XMSHttpCommand.ErrorCode.Error_T;
        public const int ERR_CODE_UNKNOWN_HOST = (int)XMSHttpCommand.ErrorCode.Error_N;
    }
}
