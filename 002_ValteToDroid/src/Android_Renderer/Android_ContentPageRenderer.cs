/*
 * Renders LiveViewPage on Android. When a page element is attached, it gives the app's live-view
 * object the renderer's Android context and, if that object reports no default image yet, a scaled
 * placeholder bitmap. It then turns off the navigation bar and sets IsHidden on App.ValteToTab.
 * OnConfigurationChanged reads the orientation from the IDeviceOrientation service and stores it
 * on the live-view object. It hides the navigation bar and tabs in landscape and shows them in
 * portrait. App.ValteToTab is static and shared with the other page renderers.
 */
using Android.Graphics;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Provider;
using Android.Content.Res;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

using ValteTo.Droid.Android_Control.Renderer;
using ValteTo.Views;
using ValteTo.Interfaces;
using Page = Xamarin.Forms.Page;
using Java.Lang.Reflect;
using Xamarin.Forms.Internals;

[assembly: ExportRenderer(typeof(LiveViewPage), typeof(ValteTo.Droid.Android_Renderer.Android_ContentPageRenderer))]
namespace ValteTo.Droid.Android_Renderer
{
    class Android_ContentPageRenderer: PageRenderer
    {
        /// <summary>
        /// Applied to both sides of the placeholder. For example, a 200x100 resource becomes
        /// 130x65, and the int casts drop any fraction.
        /// </summary>
        const float NoImageScale = 0.65f;

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
            // 從 App 取得 Context
            ((App)Xamarin.Forms.Application.Current).LiveViewInstanse.SetAndroidContext(Context);
            // The guard makes the placeholder decode and scale happen only until the live-view
            // object reports one as set. Later attaches reuse it, while the context is still
            // replaced on every attach.
            if(!((App)Xamarin.Forms.Application.Current).LiveViewInstanse.AndroidDefaultImageBeenSet())
                ((App)Xamarin.Forms.Application.Current).LiveViewInstanse.SetAndroidDefaultImage(GetDefaultImage());

            // 取消Navigation bar
            NavigationPage.SetHasNavigationBar(App.ValteToTab, false);
            App.ValteToTab.IsHidden = true;
        }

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
            var live_instance = ((App)Xamarin.Forms.Application.Current).LiveViewInstanse;
            // If the live-view object does not exist yet, the bars are left as OnElementChanged
            // set them.
            if (live_instance == null)
                return;

            // The orientation is stored on the shared live-view object, so other code reading
            // AppOrientation sees the latest value.
            live_instance.AppOrientation = DependencyService.Get<IDeviceOrientation>().GetOrientation();

            // 隱藏Navigation bar & 隱藏tab
            if (live_instance.AppOrientation == Constants.UIConstant.DeviceOrientation.Landscape)    // Landscape
            {
                NavigationPage.SetHasNavigationBar(App.ValteToTab, false);
                App.ValteToTab.IsHidden = true;
            }
            else    // Portrait
            {
                // 顯示Navigation bar & 顯示tab
                NavigationPage.SetHasNavigationBar(App.ValteToTab, true);
                App.ValteToTab.IsHidden = false;
            }        
        }
        
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }
        
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {           
            base.OnLayout(changed, l, t, r, b);
        }
        
        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            base.OnDraw(canvas);
        }
    }
}
