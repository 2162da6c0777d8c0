/*
 * Renders PlaybackPage on Android with the same pattern as the event-playback renderer, but
 * targets the app's playback object. Each attach passes the context and a newly scaled placeholder
 * bitmap. Each configuration change records AppPbOrientation and, only when more than one page is
 * stacked, hides the navigation bar in landscape or shows it in portrait.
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

[assembly: ExportRenderer(typeof(PlaybackPage), typeof(ValteTo.Droid.Android_Renderer.Android_PbContentPageRenderer))]
namespace ValteTo.Droid.Android_Renderer
{
    class Android_PbContentPageRenderer : PageRenderer
    {
        const float NoImageScale = 0.65f;

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {   
            base.OnElementChanged(e);
            // 從 App 取得 Context
            ((App)Xamarin.Forms.Application.Current).PBInstanse.SetAndroidContext(Context);            
            ((App)Xamarin.Forms.Application.Current).PBInstanse.SetAndroidDefaultImage(GetDefaultImage());
        }

        /// <summary>
        /// Returns the noimage drawable decoded as ARGB_8888 and scaled by 0.65 per side with
        /// filtering. For example, a 300x300 resource yields a 195x195 bitmap.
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
            var PB_instance = ((App)Xamarin.Forms.Application.Current).PBInstanse;
            // A missing playback object ends the handler before any orientation is stored.
            if (PB_instance == null)
                return;

            PB_instance.AppPbOrientation = DependencyService.Get<IDeviceOrientation>().GetOrientation();

            // The stack-depth test applies in both branches. While the tab is alone on its stack,
            // rotation leaves the bar unchanged.
            if (PB_instance.AppPbOrientation == Constants.UIConstant.DeviceOrientation.Landscape)  // Horizontal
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
