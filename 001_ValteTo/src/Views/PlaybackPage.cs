using ValteTo.Models;
using Xamarin.Forms;
using static ValteTo.Constants.UIConstant;

namespace ValteTo.Views
{
    public class PlaybackPage : ContentPage
    {
        public SplitMode PbCurSplitMode = SplitMode.Multi;
        private object androidContext;
        private object androidDefaultImage;

        public DeviceOrientation AppPbOrientation { get; set; }
        public BookmarkData PbSelectedSite { get; private set; }

        public PlaybackPage()
        {
            Title = AppStringResources.Playback;
        }

        public void SetAndroidContext(object context)
        {
            androidContext = context;
        }

        public void SetAndroidDefaultImage(object image)
        {
            androidDefaultImage = image;
        }

        public void initialSuccess()
        {
        }

        public void IOSOnDisappering()
        {
            StopCurrentPageStream();
        }

        public void ShowOptionSelection()
        {
        }

        public void checkPBSiteRefresh()
        {
        }

        public void StopCurrentPageStream()
        {
        }

        public void StopConsistentConnection()
        {
        }

        public void ClearPlaybackUI()
        {
        }

        public void DisableNotUseBtn()
        {
        }

        public void LandSVBack()
        {
        }

        public void LandSVBackToMultiFromBackPressed()
        {
        }
    }
}
