/*
 * Platform-side controller behind the live view's tiles. CustomViewContainer sets its tile area
 * with SetDimension, then builds each page once in page order: grid pages with
 * MultiViewChannelCollectionInit and single pages with SingleViewChannelViewInit. It starts a
 * page's streams with LivePageStream or LiveLSVPageStream. It stops them per page with
 * StopMultiPageStream or StopSVStream, or stops one grid tile with StopTileStream after checking
 * that tile's GetChannelInfo.
 */
using ValteTo.Constants;
using ValteTo.Models;
using ValteTo.Views;

namespace ValteTo.Interfaces
{
    public interface IChannelCollectionController
    {
        UIConstant.DeviceOrientation Orientation { get; set; }
        bool LayoutConfigurationChange { get; set; }
        void InitChannelCollectionController();
        IChannelCollectionController GetChannelCollectionControllerInstance(LiveViewPage live);
        string getaddressfromdomain(string domain);
        string GetDeviceMAC();
        void DomeAction(UIConstant.PTZDomeAction action);
        void SetAndroidContext(object context);
        void SetDefaultImage(object image);
        void SetSelectedView(object selected_view);
        void RemoveStream_IOS(int chIndex);
        ChannelInfo GetChannelInfo(int chIdx);
        void DoSnapShotAndroid();
        void DoSnapShotIOS();
        void DoSnapShotAfterCheckingPermission();
        void ChangeDisplayRatio(int idx);
        void updatePopIndex(int idx);
        void updatePopMenu();
        void SetDimension(int width, int height);
        void MultiViewChannelCollectionInit(int page_number);
        void SingleViewChannelViewInit(int page_number);
        void LivePageStream();
        void LiveLSVPageStream();
        void StopSVStream(int page_index, bool IsLive);
        void StopMultiPageStream(int page_index, bool IsLive);
        void StopTileStream(int idx);
    }
}
