using LibVLCSharp.Forms.Shared;
using Xamarin.Forms;
using static ValteTo.Constants.UIConstant;

namespace ValteTo.CustomControl
{
    // The grid of live tiles that LiveViewPage shows.
    public class CustomViewContainer : ContentView
    {
        private readonly CustomViewType viewType;
        private int pressViewIdx;
        private bool liveStreamFirstTime;

        public StackLayout tapAndLongPressSelectionStack;
        public bool singleViewEnterBookmarkPage { get; set; }

        public CustomViewContainer(CustomViewType type)
        {
            viewType = type;
        }

        public void cleanFlages()
        {
            pressViewIdx = 0;
        }

        public int GetPressViewIdx()
        {
            return pressViewIdx;
        }

        public void switchToPortraitSingleLayout(int idx, bool connect)
        {
        }

        public void switchToLandscapeSingleLayout(int idx, bool connect)
        {
        }

        public void switchToPortraitMultiLayout(bool connect)
        {
        }

        public void switchToLandscapeMultiLayout(bool connect)
        {
        }

        public void ViewPageStream()
        {
        }

        public void switchAudioMute(bool mute)
        {
        }

        public void stopAllStream()
        {
        }

        public void setLiveStreamFirstTimeFlag(bool flag)
        {
            liveStreamFirstTime = flag;
        }

        public void LiveInitialSuccess()
        {
        }

        public VideoView GetCurrentView()
        {
            return null;
        }
    }
}
