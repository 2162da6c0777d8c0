/*
 * Platform-side controller behind the playback tiles. EventPlaybackPage initializes it with its
 * tap callback and passes in the context, default image and size. It then builds page 0 with
 * SingleViewChannelViewInit, sets the clock with SetPbClock, and starts a channel with
 * updateViewPlayer and a PB key. The page polls getMultiViewTimeString every second and stops
 * playback with StopPageStream and ResetAllVars.
 */
using ValteTo.Models;
using ValteTo.Views;

namespace ValteTo.Interfaces
{
    public interface IPbChannelCollectionController
    {
        void AddPbChannelCollectionsView(PbChannelCollectionsView pccv);
        void InitPbChannelCollectionController(IPbActionCallback callback, PlaybackPage PB);
        void SetAndroidContext(object context);
        void SetDefaultImage(object image);
        void SetDimension(int width, int height);
        void MultiViewChannelCollectionInit(int page_number);
        void SingleViewChannelViewInit(int page_number);
        ChannelInfo PbGetChannelInfo();
        void updateViewPlayer(ChannelInfo chInfo, int viewID, string pb_key);
        void StopPageStream(int page_index);
        void ResetAllVars();
        // The playing position (Unix seconds) from now on: it moves by speed, backward when dir is not 0.
        void SetPbClock(double unixTime, int dir, double speed, int timeZoneMinutes);
        double GetPbClock();
        string getMultiViewTimeString();
    }
}
