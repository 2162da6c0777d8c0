/*
 * Receives a request's outcome by command type as result text or a code, plus PTZ dome actions for
 * a site's channel.
 */
using ValteTo.Constants;

namespace ValteTo.Interfaces
{
    public interface IHttpRequestCallback
    {
        void OnCmdSuccess(int type, string result);
        void OnCmdFailed(int type, int resultCode);
        void DomeAction(UIConstant.PTZDomeAction action, int site_id, int ch_in_site);
    }
}
