/*
 * Callbacks for a site's HTTP commands. They report the login's outcome, then each command's
 * result text, mostly together with the BookmarkData of the site the command was sent for.
 */
using ValteTo.Models;

namespace ValteTo.Interfaces
{
    public interface IDynaHttpCommandCallback
    {
        void onLoginSuccess(BookmarkData bmk);
        void onLoginFailed(int errorCode);
        void onGetCameraInfo(BookmarkData bmk, string result);
        void OnCmdSuccess(int type, string result);
        void onGetEventUserInfoSuccess(BookmarkData bmk, string result);
        void onGetTimeZoneSuccess(BookmarkData bmk, string result);
        void onGetEventListSuccess(BookmarkData bmk, string result);
        void onGetPBTimeSuccess(BookmarkData bmk, string result);
        void onPNSRegiterSuccess(BookmarkData bmk, string result);
        void onRefreshCookie(BookmarkData bmk, string result);
    }
}
