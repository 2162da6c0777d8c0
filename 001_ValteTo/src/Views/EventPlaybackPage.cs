using Xamarin.Forms;
using static ValteTo.Constants.UIConstant;

namespace ValteTo.Views
{
    public class EventPlaybackPage : ContentPage
    {
        private object androidContext;
        private object androidDefaultImage;

        public DeviceOrientation AppPbOrientation { get; set; }

        public EventPlaybackPage()
        {
            Title = AppStringResources.EventPlayback;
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

        public void StopCurrentPageStream()
        {
        }

        public void StopConsistentConnection()
        {
        }

        public void ClearPlaybackUI()
        {
        }
    }
}
