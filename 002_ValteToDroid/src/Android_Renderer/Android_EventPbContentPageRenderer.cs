/*
 * Renders EventPlaybackPage on Android. Every time an element is attached, it passes the Android
 * context and a freshly scaled placeholder bitmap to the app's event-playback object, with no
 * check for an existing image. On a configuration change it stores the device orientation as
 * AppPbOrientation. It toggles the navigation bar only when the tab's navigation stack holds more
 * than one page, and it leaves the tab bar alone.
 */
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Provider;
using Android.OS;
using Android.App;
using Android.Content.Res;
using Xamarin.Forms.Internals;

using ValteTo.Droid.Android_Control.Renderer;
using ValteTo.Views;
using ValteTo.Interfaces;
using Page = Xamarin.Forms.Page;
using ValteTo.Models;
using ValteTo.Constants;
using ValteTo.Droid.Android_Services;

[assembly: ExportRenderer(typeof(EventPlaybackPage), typeof(ValteTo.Droid.Android_Renderer.Android_EventPbContentPageRenderer))]
namespace ValteTo.Droid.Android_Renderer
{
    class Android_EventPbContentPageRenderer : PageRenderer
    {
        const float NoImageScale = 0.65f;

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            // 從 App 取得 Context
            ((App)Xamarin.Forms.Application.Current).EventPBInstanse.SetAndroidContext(Context);
            ((App)Xamarin.Forms.Application.Current).EventPBInstanse.SetAndroidDefaultImage(GetDefaultImage());
        }

        /// <summary>
        /// Decodes the noimage drawable as ARGB_8888 and returns a filtered copy scaled by
        /// NoImageScale. For example, 101 px wide becomes 65, because the int cast truncates 65.65.
        /// </summary>
        public Bitmap GetDefaultImage()
        {
            BitmapFactory.Options resizer = new BitmapFactory.Options();
            resizer.InPreferredConfig = Bitmap.Config.Argb8888;
            Bitmap temp = BitmapFactory.DecodeResource(Resources, Resource.Drawable.noimage, resizer);
            return Bitmap.CreateScaledBitmap(temp, (int)(temp.Width * NoImageScale), (int)(temp.Height * NoImageScale), true);
        }

        protected override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            var EventPB_instance = ((App)Xamarin.Forms.Application.Current).EventPBInstanse;
            // Before the event-playback object exists, the change is ignored and no orientation is
            // recorded.
            if (EventPB_instance == null)
                return;

            EventPB_instance.AppPbOrientation = DependencyService.Get<IDeviceOrientation>().GetOrientation();

            // Landscape hides the navigation bar and portrait shows it. With only the root page on
            // the stack (Count 1), neither branch changes the bar.
            if (EventPB_instance.AppPbOrientation == Constants.UIConstant.DeviceOrientation.Landscape)  // Horizontal
            {
                // NavigationBar
                if (App.ValteToTab.Navigation.NavigationStack.Count > 1)
                    NavigationPage.SetHasNavigationBar(App.ValteToTab, false);
            }
            else    // Portrait
            {
                if (App.ValteToTab.Navigation.NavigationStack.Count > 1)
                    NavigationPage.SetHasNavigationBar(App.ValteToTab, true);
            }
        }
    }
}
