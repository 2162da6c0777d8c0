/*
 * Builds the Xamarin.Forms application root: a four-tab page inside a navigation page, plus
 * references to each tab's page, and it coordinates streaming between those tabs. The constructor
 * builds the tabs, then runs a cloud timeout check on a background task. Only when that task ends
 * are the default tab chosen, any cookie refresh failure shown and Initialized set. Tab changes
 * pass through ValteToTab_CurrentPageChanged, which stops the streams of the tabs being left and
 * prepares the new one; switchToLivePage and switchToBookSitePage attach or detach that handler.
 * On iOS, sleep and resume events are funnelled through a 1.5 second timer that calls the current
 * page's appearing or disappearing hook on the main thread.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Essentials;

using ValteTo.Views;
using ValteTo.Services;
using ValteTo.Interfaces;
using System.Timers;
using ValteTo.Constants;
using static ValteTo.Constants.UIConstant;

namespace ValteTo
{
    public partial class App : Application
    {
        /// <summary>
        /// Static, so other code can reach the tab page as App.ValteToTab. Its children keep the
        /// fixed order added in SetMainPage, and every index switch below relies on that order.
        /// </summary>
        public static HideableTabbedPage ValteToTab;
        private ValteToDatabase database;

        public DeviceManager DeviceManagerInstanse;
        public LiveViewPage LiveViewInstanse;
        public PlaybackPage PBInstanse;
        public EventPlaybackPage EventPBInstanse;
        public BookmarkPage EventPBTab;
        public BookmarkPage BookmarkInstanse;

        public DeviceOrientation myAppOrientation;
        /// <summary>
        /// Page the iOS branch of the tab handler restores when the tab page is disabled. Each
        /// method sets it before changing CurrentPage, so that restore lands on the page just
        /// chosen.
        /// </summary>
        private Page _lastKnownPage;
        public Boolean BeingResume = false;
        public Boolean GrantingPermission = false;
        /// <summary>
        /// Stays false until the constructor's continuation has finished SetDefaultTabSelection, so
        /// the first tab selection runs while it is still false.
        /// </summary>
        public Boolean Initialized = false;
        /// <summary>
        /// Used as a one-shot delay: it starts disabled, OnSleep and OnResume start it, and
        /// SleepOrResumeTimerUp stops it again.
        /// </summary>
        private Timer mySleepOrResumeTimer = null;
        /// <summary>
        /// Chooses what the timer does when it fires: true runs the current tab's disappearing
        /// hook, false runs the live view's appearing hook.
        /// </summary>
        private Boolean isSleep = false;

        /// <summary>
        /// Set true in OnSleep and reset only in OnStart; OnResume leaves it unchanged.
        /// </summary>
        public Boolean hideapp = false;

        public App()
        {
            database = new ValteToDatabase();

            DeviceManagerInstanse = new DeviceManager();

            //prepare all tabs
            SetMainPage();


            // The indices follow the Add order in SetMainPage. The fourth child is the playback
            // BookmarkPage, so EventPBTab receives that page, while EventPBInstanse is built
            // separately and never added to the tabs.
            LiveViewInstanse = ValteToTab.Children[1] as LiveViewPage; //may need to careful of the sequnce
            PBInstanse = ValteToTab.Children[2] as PlaybackPage;
            BookmarkInstanse = ValteToTab.Children[0] as BookmarkPage;
            EventPBTab = ValteToTab.Children[3] as BookmarkPage;

            mySleepOrResumeTimer = new Timer();
            mySleepOrResumeTimer.Enabled = false;
            mySleepOrResumeTimer.Elapsed += new ElapsedEventHandler(SleepOrResumeTimerUp);

            //for some reason, if there is refresh timeout, need to stop device loading and may need inform user to use cookie after launch later
            Task t = Task.Run(() =>
            {
                // Runs off the UI thread, passing the cloud bookmark list read from the local
                // database.
                DeviceManagerInstanse.checkCloudTimeOutMechanism(database.GetCloudBookmarkList());
            });
            // The continuation runs once the task has finished, whether or not the check threw,
            // because OnCompleted does not observe the task's exception. Setting Initialized last
            // keeps it false during SetDefaultTabSelection.
            t.GetAwaiter().OnCompleted(() =>
            {
                SetDefaultTabSelection();
                LaunchAppInOrientation();
                showErrorMessage();
                Initialized = true;
            });


        }

        protected override void OnStart()
        {
            hideapp = false;
        }
        //These two functions only works for iOS
        protected override void OnSleep()
        {
            hideapp = true;
            if (Device.RuntimePlatform == Device.iOS)
            {
                // A sleep or resume arriving while the timer is already running is dropped.
                // Example: sleep at 0 s and resume at 0.5 s gives one firing at 1.5 s with isSleep
                // still true, so the disappearing hook runs.
                if (!mySleepOrResumeTimer.Enabled)
                {
                    isSleep = true;
                    mySleepOrResumeTimer.Interval = 1500;
                    mySleepOrResumeTimer.Enabled = true;
                    mySleepOrResumeTimer.Start();
                }

            }
        }
        protected override void OnResume()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {

                if (!mySleepOrResumeTimer.Enabled)
                {
                    // A resume only restores the live view. On any other tab the resume is treated
                    // like a sleep, so that tab's disappearing hook runs instead.
                    if (GetCurrentTab() == Tabs.LiveView)
                        isSleep = false;
                    else
                        isSleep = true;
                    mySleepOrResumeTimer.Interval = 1500;
                    mySleepOrResumeTimer.Enabled = true;
                    mySleepOrResumeTimer.Start();
                }
            }
        }
        protected void SleepOrResumeTimerUp(object sender, ElapsedEventArgs e)
        {
            // Elapsed is raised on a thread-pool thread, so the page calls are marshalled to the
            // UI thread. Stopping and disabling the timer re-arms the Enabled checks in OnSleep
            // and OnResume.
            Device.BeginInvokeOnMainThread(() =>
            {
                mySleepOrResumeTimer.Stop();
                mySleepOrResumeTimer.Enabled = false;
                if (isSleep)
                {
                    // The tab is read when the timer fires, not when the sleep or resume event
                    // arrived.
                    if (GetCurrentTab() == Tabs.LiveView)
                    {
                        if (LiveViewInstanse != null)
                            LiveViewInstanse.IOSOnDisappering();
                    }
                    else if (GetCurrentTab() == Tabs.Playback)
                    {
                        if (PBInstanse != null)
                            PBInstanse.IOSOnDisappering();
                    }
                    else if (GetCurrentTab() == Tabs.EventPB)
                    {
                        if (EventPBInstanse != null)
                            EventPBInstanse.IOSOnDisappering();
                    }
                }
                else
                {
                    if (LiveViewInstanse != null)
                    {
                        LiveViewInstanse.IOSOnAppearing();
                    }
                }

            });

        }

        /// <summary>
        /// Called from the constructor's continuation, so refreshCookieSuccess is read only after
        /// the cloud check has finished.
        /// </summary>
        public async void showErrorMessage()
        {
            if (!DeviceManagerInstanse.refreshCookieSuccess)
            {
                await App.Current.MainPage.DisplayAlert("", AppStringResources.Cookie_Refresh_Failed, AppStringResources.OK);
            }
        }

        public void LaunchAppInOrientation()
        {
        }
        internal void LandSVBackToMultiFromBackPressed()
        {
        }

        public void SetMainPage()
        {
            // The Add order below sets the indices used by the constructor, GetCurrentTab and
            // every switch in this class: 0 live bookmark, 1 live view, 2 playback, 3 playback
            // bookmark.
            BookmarkPage liveBookmark = new BookmarkPage(true); //live bookmark
            LiveViewPage l = new LiveViewPage(CarouselLayout.IndicatorStyleEnum.None); // live view page
            PlaybackPage pb = new PlaybackPage();  //playback page
            // Built here but not added to ValteToTab, so it is reachable only through
            // EventPBInstanse.
            EventPBInstanse = new EventPlaybackPage();
            BookmarkPage bookms = new BookmarkPage(false); // playback bookmark

            ValteToTab = new HideableTabbedPage { Title = Tabs.Bookmark.ToString() };

            ValteToTab.Children.Add(liveBookmark);
            ValteToTab.Children.Add(l);
            ValteToTab.Children.Add(pb);
            ValteToTab.Children.Add(bookms);

            NavigationPage navigationPage = new NavigationPage(ValteToTab);
            navigationPage.BarBackgroundColor = Color.FromRgb(0, 50, 160);

            ValteToTab.BarBackgroundColor = Color.FromRgb(0, 50, 160);
            navigationPage.BarTextColor = Color.White;
            MainPage = navigationPage;
        }
        //default application tab is live
        //depends on device oritention to launch custom app for playback
        public void SetDefaultTabSelection()
        {
            // The orientation comes from the platform implementation of IDeviceOrientation.
            myAppOrientation = DependencyService.Get<IDeviceOrientation>().GetOrientation();
            if (Device.RuntimePlatform == Device.Android)
            {
                if (myAppOrientation == UIConstant.DeviceOrientation.Portrait)
                {
                    // Subscribing before CurrentPage changes lets the handler run its index 1
                    // live-view setup for this selection.
                    ValteToTab.CurrentPageChanged += ValteToTab_CurrentPageChanged;

                    _lastKnownPage = ValteToTab.Children[1];
                    ValteToTab.CurrentPage = _lastKnownPage;
                    // Swiping is disabled and the tab page is disabled, so tabs change through
                    // switchToLivePage and switchToBookSitePage. On iOS, the handler puts other
                    // selections back to _lastKnownPage.
                    Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetIsSwipePagingEnabled(ValteToTab.On<Xamarin.Forms.PlatformConfiguration.Android>(), false);
                    ValteToTab.IsEnabled = false;
                    BookmarkInstanse.setInitialStatus(true);
                }
                else if (myAppOrientation == UIConstant.DeviceOrientation.Landscape)
                {
                    // Android landscape opens on the bookmark tab without subscribing the handler,
                    // so tab changes run no stream cleanup until switchToLivePage attaches it. Any
                    // other orientation value on Android selects no tab here.
                    _lastKnownPage = ValteToTab.Children[0];
                    ValteToTab.CurrentPage = _lastKnownPage;
                    ValteToTab.IsEnabled = false;
                    BookmarkInstanse.setInitialStatus(false);

                }

            }
            else
            {
                ValteToTab.CurrentPageChanged += ValteToTab_CurrentPageChanged;
                _lastKnownPage = ValteToTab.Children[1];
                ValteToTab.CurrentPage = _lastKnownPage;
                Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetIsSwipePagingEnabled(ValteToTab.On<Xamarin.Forms.PlatformConfiguration.Android>(), false);
                ValteToTab.IsEnabled = false;
                BookmarkInstanse.setInitialStatus(true);

            }
            // These run after every branch above, whatever the platform or orientation.
            LiveViewInstanse.initialSuccess();
            PBInstanse.initialSuccess();
            EventPBInstanse.initialSuccess();
            EventPBTab.setInitialStatus(true);
        }

        /// <summary>
        /// If the tab page is already disabled, the iOS branch of the handler restores this same
        /// page and returns early, so the live-view setup for index 1 runs on Android only.
        /// </summary>
        public void switchToLivePage()
        {
            ValteToTab.CurrentPageChanged += ValteToTab_CurrentPageChanged;
            _lastKnownPage = ValteToTab.Children[1];
            ValteToTab.CurrentPage = _lastKnownPage;
            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetIsSwipePagingEnabled(ValteToTab.On<Xamarin.Forms.PlatformConfiguration.Android>(), false);
            ValteToTab.IsEnabled = false;
            ValteToTab.Title = AppStringResources.LiveView;
            BookmarkInstanse.setInitialStatus(true);
        }

        public void switchToBookSitePage()
        {
            // Unsubscribing first keeps the index 0 cleanup from running for this selection, and
            // later tab changes are ignored until switchToLivePage subscribes again.
            ValteToTab.CurrentPageChanged -= ValteToTab_CurrentPageChanged;
            _lastKnownPage = ValteToTab.Children[0];
            ValteToTab.CurrentPage = _lastKnownPage;
            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetIsSwipePagingEnabled(ValteToTab.On<Xamarin.Forms.PlatformConfiguration.Android>(), false);
            ValteToTab.IsEnabled = false;
            ValteToTab.Title = AppStringResources.Bookmark;
            BookmarkInstanse.setInitialStatus(false);
        }

        void ValteToTab_CurrentPageChanged(object sender, EventArgs e)
        {
            HideableTabbedPage fancy = sender as HideableTabbedPage;

            // please make sure the order is Bookmark, live, playback, EventPB
            //      0,             1,      2,         3
            if (Device.RuntimePlatform == Device.iOS)
            {
                // A tab change made while the tab page is disabled is undone and skips all stream
                // handling below.
                if (ValteToTab.IsEnabled)
                {
                    _lastKnownPage = fancy.CurrentPage;
                }
                else
                {
                    fancy.CurrentPage = _lastKnownPage;
                    return;
                }
            }


            // Each case stops the streams of the tabs not being shown, then prepares the selected
            // one and sets the title.
            int idx = fancy.Children.IndexOf(fancy.CurrentPage);
            switch (idx)
            {
                case 0:
                    fancy.Title = AppStringResources.Bookmark;
                    LiveViewInstanse.BackToMultiAndStopPageStream();
                    PBInstanse.StopCurrentPageStream();
                    PBInstanse.StopConsistentConnection();
                    PBInstanse.ClearPlaybackUI();
                    //PB stop current page stream
                    PBInstanse.DisableNotUseBtn();
                    break;
                case 1:
                    fancy.Title = AppStringResources.LiveView;
                    PBInstanse.StopCurrentPageStream();
                    PBInstanse.StopConsistentConnection();
                    PBInstanse.ClearPlaybackUI();
                    PBInstanse.DisableNotUseBtn();
                    EventPBInstanse.StopCurrentPageStream();
                    EventPBInstanse.StopConsistentConnection();
                    EventPBInstanse.ClearPlaybackUI();
                    BookmarkInstanse.CancelAllSelection();
                    // At launch this is still false, so ReMeasureLayout runs only for later
                    // switches to the live tab.
                    if (Initialized)
                    {
                        //Using for adjust the size of the image in responding to the landscape of the current device
                        LiveViewInstanse.ReMeasureLayout();
                    }
                    LiveViewInstanse.InitToolButtonPlace();

                    LiveViewInstanse.LiveCurrentPage();
                    break;
                case 2:
                    fancy.Title = AppStringResources.Playback;
                    //StopLivePageStream
                    LiveViewInstanse.BackToMultiAndStopPageStream();
                    BookmarkInstanse.CancelAllSelection();
                    PBInstanse.ShowOptionSelection();
                    PBInstanse.checkPBSiteRefresh();
                    break;
                case 3:
                    fancy.Title = AppStringResources.EventPlayback;
                    LiveViewInstanse.BackToMultiAndStopPageStream();
                    PBInstanse.StopCurrentPageStream();
                    PBInstanse.StopConsistentConnection();
                    PBInstanse.ClearPlaybackUI();
                    //PB stop current page stream
                    PBInstanse.DisableNotUseBtn();
                    BookmarkInstanse.CancelAllSelection();
                    break;
            }
        }

        /// <summary>
        /// The cast assumes the Tabs numeric values follow the child order built in SetMainPage. It
        /// is used by the iOS sleep and resume paths to pick which page to notify.
        /// </summary>
        public Tabs GetCurrentTab()
        {
            int idx = ValteToTab.Children.IndexOf(ValteToTab.CurrentPage);
            return (Tabs)idx;
        }

        /// <summary>
        /// Builds a page with the given icon and a centred 40-point label showing the tab name.
        /// </summary>
        public ContentPage CreateTab(string TabName, string IconName)
        {

            var contentPage = new ContentPage { Icon = IconName };

            contentPage.Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children ={

                                new Label {
                                    HorizontalTextAlignment = TextAlignment.Center,
                                        Text = TabName,
                                        FontSize = 40
                                }

                        }

            };


            return contentPage;


        }

        public ValteToDatabase GetDatabase()
        {
            return database;
        }

        /// <summary>
        /// There are no awaits, so the method runs synchronously. Only the stream-carrying tabs are
        /// stopped; the bookmark tab at index 0 needs no action.
        /// </summary>
        public async void ValteToOnPause()
        {
            int idx = ValteToTab.Children.IndexOf(ValteToTab.CurrentPage);
            switch (idx)
            {
                case 1:
                    LiveViewInstanse.StopCurrentPageStream();
                    break;
                case 2:
                    PBInstanse.StopCurrentPageStream();
                    PBInstanse.StopConsistentConnection();
                    PBInstanse.ClearPlaybackUI();
                    //PB stop current page stream
                    break;
                case 3:
                    EventPBInstanse.StopCurrentPageStream();
                    EventPBInstanse.StopConsistentConnection();
                    EventPBInstanse.ClearPlaybackUI();
                    break;
            }
            return;
        }

        /// <summary>
        /// Only the live tab resumes its own stream. Every other tab calls
        /// LiveViewInstanse.DoAfterSleep(false), and the playback tabs also reset their UI.
        /// </summary>
        public void ValteToOnResume()
        {
            int idx = ValteToTab.Children.IndexOf(ValteToTab.CurrentPage);
            switch (idx)
            {
                case 1:
                    LiveViewInstanse.ResumeCurrentPage();
                    break;
                case 2:
                    PBInstanse.ClearPlaybackUI();
                    PBInstanse.ShowOptionSelection();
                    LiveViewInstanse.DoAfterSleep(false);
                    break;
                case 3:
                    EventPBInstanse.ClearPlaybackUI();
                    LiveViewInstanse.DoAfterSleep(false);
                    break;
                case 0:
                    LiveViewInstanse.DoAfterSleep(false);
                    break;
            }
            return;
        }
    }
}
