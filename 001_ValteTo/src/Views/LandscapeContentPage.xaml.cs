/*
 * Landscape page that reacts to size changes on iOS. When the width shrinks while the live view or
 * playback screen is in single split mode, it calls that screen's LandSVBack. The back button
 * calls the current tab's LandSVBackToMultiFromBackPressed before the default back handling runs.
 * Both paths reach those screens through the running App instance.
 */
using CarouselView.FormsPlugin.Abstractions;
using System;
using ValteTo.Constants;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandscapeContentPage : ContentPage
    {
        /// <summary>
        /// Last size seen on iOS, used to tell real size changes from repeated layout passes; both
        /// start at 0.
        /// </summary>
        double _width;
        double _height;
        public CarouselViewControl LSVCarousel;
        /// <summary>
        /// Defaults to false; the constructor sets it to true only on iOS.
        /// </summary>
        public static readonly BindableProperty EnableBackButtonOverrideProperty = BindableProperty.Create(propertyName: nameof(EnableBackButtonOverride), returnType: typeof(bool), declaringType: typeof(LandscapeContentPage), defaultValue: false);
        public bool EnableBackButtonOverride
        {
            get { return (bool)GetValue(EnableBackButtonOverrideProperty); }
            set { SetValue(EnableBackButtonOverrideProperty, value); }
        }
        public LandscapeContentPage()
        {
            InitializeComponent();
            LSVCarousel = new CarouselViewControl();
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                EnableBackButtonOverride = true;
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            try
            {
                base.OnSizeAllocated(width, height);
                if (Device.RuntimePlatform == Device.iOS)
                {
                    var prevWd = _width;
                    base.OnSizeAllocated(width, height);
                    // An unchanged size returns early, so repeated layout passes with the same
                    // size trigger nothing.
                    if (_width.Equals(width) && _height.Equals(height))
                        return;
                    _width = width;
                    _height = height;

                    // The new size is already stored before this check, so a skipped change still
                    // counts as the previous size next time.
                    if (prevWd.Equals(-1))
                        return;
                    if (!width.Equals(prevWd))
                    {
                        var lvInstance = (Application.Current as App).LiveViewInstanse;
                        var pbInstance = (Application.Current as App).PBInstanse;
                        // Only a shrinking width counts, e.g. 812 to 375 gives prevWd > width.
                        // Live view is checked first, so playback is handled only when live view
                        // is not in single mode.
                        if (lvInstance.GetSplitMode() == UIConstant.SplitMode.Single && prevWd > width)
                        {
                            lvInstance.LandSVBack();
                        }
                        else if (pbInstance.PbCurSplitMode == UIConstant.SplitMode.Single && prevWd > width)
                        {
                            pbInstance.LandSVBack();
                        }
                    }
                }
            }
            catch (Exception)
            {
                /* nothing to do */
            }
        }

        // 離開畫面
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        // 進入畫面
        protected override void OnAppearing()
        {
            base.OnAppearing();

        }

        // 按下android back button
        protected override bool OnBackButtonPressed()
        {
            // Only the LiveView and Playback tabs get extra handling; other tabs fall through to
            // the default.
            switch ((Application.Current as App).GetCurrentTab())
            {
                case Tabs.LiveView:
                    (Application.Current as App).LiveViewInstanse.LandSVBackToMultiFromBackPressed();
                    break;
                case Tabs.Playback:
                    (Application.Current as App).PBInstanse.LandSVBackToMultiFromBackPressed();
                    break;
            }
            return base.OnBackButtonPressed();
        }
    }
}
