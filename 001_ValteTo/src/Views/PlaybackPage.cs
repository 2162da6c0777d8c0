/*
 * Plays back a bookmarked recorder's recordings in a tile grid or a single tile. Choosing a site
 * logs in, and the replies chain through PbCmdSuccess: user info must grant playback, then come
 * the record list and the time zone, after which the pickers hold the recorded range and Play is
 * enabled. Play asks for a PB key, and that reply builds the tiles through the channel collection
 * controller and starts a one-second clock timer. The control buttons change direction and speed
 * from the controller's clock, and clockGeneration ends stale timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValteTo.Interfaces;
using ValteTo.Models;
using ValteTo.Services;
using Xamarin.Forms;
using static ValteTo.Constants.UIConstant;

namespace ValteTo.Views
{
    // The playback tab: pick a site, a date and time within its recordings, then play its
    // channels from that time at a chosen speed and direction. Times are picked and shown in the
    // recorder's time zone.
    public class PlaybackPage : ContentPage, DeviceManager.IDeviceLoginCallback, DeviceManager.IPBCmdCallback, IPbActionCallback
    {
        /// <summary>
        /// Caps the tiles, so only the six lowest channel numbers in the record list get one.
        /// </summary>
        private const int Tiles = 6;
        /// <summary>
        /// Multi plays every tile, while Single plays only selectedView in tile 0. It is reset to
        /// Multi by initialSuccess, ClearPlaybackUI and BackToMulti.
        /// </summary>
        public SplitMode PbCurSplitMode = SplitMode.Multi;
        /// <summary>
        /// Stored as given and handed to the controller in each StartPlay, so it must be set before
        /// Play.
        /// </summary>
        private object androidContext;
        private object androidDefaultImage;
        private DeviceOrientation appPbOrientation;

        private readonly Button siteButton, playButton;
        private readonly Label rangeLabel, timeLabel;
        private readonly DatePicker datePicker;
        private readonly TimePicker timePicker;
        private readonly StackLayout playLayout, controlLayout;
        private readonly ContentView tileHolder;
        private PbChannelCollectionsView collectionsView;
        private LandscapeContentPage landscapePage;
        /// <summary>
        /// A channel's index in this list is its tile index in PlayTiles, TileChannel and
        /// OnPbViewSelected.
        /// </summary>
        private List<ChannelInfo> tileChannels = new List<ChannelInfo>();
        /// <summary>
        /// Null until a PB key reply arrives; PlayTiles and SetSpeed do nothing without it.
        /// </summary>
        private string pbKey;
        /// <summary>
        /// pbStartTime is the picked time in Unix seconds. recordStart and recordEnd are the
        /// earliest start and the latest end over all records.
        /// </summary>
        private long pbStartTime, recordStart, recordEnd;
        /// <summary>
        /// The recorder's offset from UTC in minutes, used in both directions between picked times
        /// and Unix seconds. It stays 0 if the time zone reply fails.
        /// </summary>
        private int timeZoneMinutes;
        /// <summary>
        /// 0 is forward; the "&lt;" button sends 1.
        /// </summary>
        private int pbDir;
        private double pbSpeed = 1;
        private int selectedView;
        /// <summary>
        /// Bumped by StartClock and StopConsistentConnection. A timer stops once this differs from
        /// the value it captured, and 0 means no clock has started yet.
        /// </summary>
        private int clockGeneration;

        public DeviceOrientation AppPbOrientation
        {
            get { return appPbOrientation; }
            set
            {
                appPbOrientation = value;
                // Only a single view whose tiles are built moves to a landscape page, and only if
                // it isn't already there. Turning back to portrait returns it to this page.
                if (value == DeviceOrientation.Landscape && PbCurSplitMode == SplitMode.Single && landscapePage == null && collectionsView != null)
                    ShowLandscapeSingleView();
                else if (value == DeviceOrientation.Portrait && landscapePage != null)
                    LandSVBack();
            }
        }

        /// <summary>
        /// Set only by SelectSite and cleared when its bookmark is deleted; while it is null,
        /// pending replies are ignored.
        /// </summary>
        public BookmarkData PbSelectedSite { get; private set; }

        private DeviceManager DM
        {
            get { return ((App)Application.Current).DeviceManagerInstanse; }
        }

        /// <summary>
        /// Resolved through DependencyService on each access.
        /// </summary>
        private IPbChannelCollectionController PCC
        {
            get { return DependencyService.Get<IPbChannelCollectionController>(); }
        }

        public PlaybackPage()
        {
            Title = AppStringResources.Playback;
            siteButton = new Button { Text = AppStringResources.Choose_Pb_Site };
            siteButton.Clicked += (s, e) => SelectSite();
            rangeLabel = new Label();
            datePicker = new DatePicker { Format = "yyyy-MM-dd" };
            timePicker = new TimePicker { Format = "HH:mm" };
            playButton = new Button { Text = AppStringResources.Play, IsEnabled = false };
            playButton.Clicked += (s, e) => RequestPbKey();
            timeLabel = new Label();
            tileHolder = new ContentView();
            controlLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            // Direction and speed buttons; the stop button ends the streams.
            AddControl("<", () => SetSpeed(1, pbSpeed));
            AddControl(">", () => SetSpeed(0, pbSpeed));
            // Each loop pass gets its own speed variable, so each button keeps its own value.
            // Speed buttons keep the current direction, and the direction buttons keep the current
            // speed.
            foreach (double speed in new[] { 1.0, 2.0, 4.0, 8.0 })
                AddControl(speed + "x", () => SetSpeed(pbDir, speed));
            // Stops the streams and the clock and disables these buttons, but pbKey is kept.
            AddControl("Stop", () => { StopCurrentPageStream(); StopConsistentConnection(); });
            playLayout = new StackLayout { IsVisible = false, Children = { tileHolder, timeLabel, controlLayout } };
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        new Label { Text = AppStringResources.Select_Pb_Site }, siteButton, rangeLabel,
                        new Label { Text = AppStringResources.Choose_Pb_Date },
                        new Label { Text = AppStringResources.Date }, datePicker,
                        new Label { Text = AppStringResources.Time }, timePicker,
                        playButton, playLayout,
                    }
                }
            };
        }

        private void AddControl(string text, Action action)
        {
            var button = new Button { Text = text };
            button.Clicked += (s, e) => action();
            controlLayout.Children.Add(button);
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
            PbCurSplitMode = SplitMode.Multi;
            DisableNotUseBtn();
        }

        public void IOSOnDisappering()
        {
            StopCurrentPageStream();
        }

        public void ShowOptionSelection()
        {
            siteButton.Text = PbSelectedSite == null ? AppStringResources.Choose_Pb_Site : PbSelectedSite.SiteName;
        }

        /// <summary>
        /// A site deleted from the bookmarks is no longer the playback site.
        /// </summary>
        public void checkPBSiteRefresh()
        {
            if (PbSelectedSite != null && !((App)Application.Current).GetDatabase().BookmarkList.Any(b => b.ID == PbSelectedSite.ID))
            {
                PbSelectedSite = null;
                rangeLabel.Text = "";
                playButton.IsEnabled = false;
                ShowOptionSelection();
            }
        }

        private async void SelectSite()
        {
            var sites = ((App)Application.Current).GetDatabase().BookmarkList.ToList();
            // The choice is mapped back by name, so with duplicate names the first bookmark wins.
            // A result matching no name changes nothing.
            string name = await DisplayActionSheet(AppStringResources.Choose_Pb_Site, AppStringResources.Cancel, null, sites.Select(b => b.SiteName).ToArray());
            BookmarkData site = sites.FirstOrDefault(b => b.SiteName == name);
            if (site == null)
                return;
            // Any playback of the previous site is stopped and cleared before the new site
            // replaces it.
            StopCurrentPageStream();
            StopConsistentConnection();
            ClearPlaybackUI();
            PbSelectedSite = site;
            playButton.IsEnabled = false;
            rangeLabel.Text = AppStringResources.Text_Connecting;
            ShowOptionSelection();
            // The chain goes on in onLoginSuccess or onLoginFail, with this page as the callback.
            DM.LoginDevice(site, this, false);
        }

        private void RequestPbKey()
        {
            if (PbSelectedSite == null)
                return;
            DateTime local = datePicker.Date.Date + timePicker.Time;
            // The pickers hold the recorder's wall time, and the Unspecified kind lets
            // DateTimeOffset take any offset. Example: 08:00 picked with timeZoneMinutes 120 gives
            // 06:00 UTC of that day.
            pbStartTime = new DateTimeOffset(DateTime.SpecifyKind(local, DateTimeKind.Unspecified), TimeSpan.FromMinutes(timeZoneMinutes)).ToUnixTimeSeconds();
            // The reply is handled in PbCmdSuccess under HTTP_GET_PB_KEY, which starts playback.
            DM.GetPbKey(PbSelectedSite, pbStartTime.ToString(), true, this);
        }

        private async void Alert(string message)
        {
            await DisplayAlert("", message, AppStringResources.OK);
        }

        /// <summary>
        /// Reads replies of the form {"code": n, "output": ...}. Null or empty text counts as {},
        /// giving code -1 and a null output, while text that isn't a JSON object throws from
        /// DeserializeObject.
        /// </summary>
        internal static JToken Output(string result, out int code)
        {
            JObject json = JsonConvert.DeserializeObject<JObject>(string.IsNullOrEmpty(result) ? "{}" : result);
            code = json["code"]?.Value<int>() ?? -1;
            return json["output"];
        }

        // A Unix time as the recorder's clock shows it.
        private DateTime RecorderTime(long unixTime)
        {
            return RecorderTime(unixTime, timeZoneMinutes);
        }

        internal static DateTime RecorderTime(long unixTime, int timeZoneMinutes)
        {
            // The DateTime of the shifted offset is the recorder's wall clock. Example: unixTime
            // 3600 with 60 minutes gives 02:00.
            return DateTimeOffset.FromUnixTimeSeconds(unixTime).ToOffset(TimeSpan.FromMinutes(timeZoneMinutes)).DateTime;
        }

        public void onPbCmdSuccess(int cmdType, string result)
        {
            // BeginInvokeOnMainThread runs the handling on the UI thread, where the views it
            // updates must be touched.
            Device.BeginInvokeOnMainThread(() => PbCmdSuccess(cmdType, result));
        }

        private void PbCmdSuccess(int cmdType, string result)
        {
            // Captured once, so a reply arriving after the site was cleared is ignored.
            BookmarkData site = PbSelectedSite;
            if (site == null)
                return;
            JToken output = Output(result, out int code);
            switch (cmdType)
            {
                case AHttpRequest.HTTP_GET_USER_INFO: // user info
                    // Playback goes on only if pb_authority is 1. Otherwise the chain stops with
                    // an alert and Play stays disabled.
                    if (code != 0 || output?["pb_authority"]?.Value<int>() != 1)
                    {
                        rangeLabel.Text = "";
                        Alert(AppStringResources.PB_NO_AUTHORITY);
                        return;
                    }
                    DM.GetPbTime(site, this);
                    break;
                case AHttpRequest.HTTP_GET_PB_TIME: // recorded time
                    JArray records = output?["record_list"] as JArray;
                    if (code != 0 || records == null || records.Count == 0)
                    {
                        rangeLabel.Text = "";
                        Alert(AppStringResources.PB_Time_Failed);
                        return;
                    }
                    // Example: records for channels 3, 1, 3, 2 give tiles CH1, CH2, CH3 in that
                    // order. With more than six channels, only the six lowest play.
                    tileChannels = records.Select(r => r.Value<int>("ch")).Distinct().OrderBy(ch => ch).Take(Tiles).Select(ch => new ChannelInfo { ChInSite = ch, Title = "CH" + ch }).ToList();
                    // The range covers all channels together, from the earliest start to the
                    // latest end, with any gaps included.
                    recordStart = records.Min(r => r.Value<long>("start"));
                    recordEnd = records.Max(r => r.Value<long>("end"));
                    // The HTTP_XMS_TIMEZONE case below ends the chain by showing the range and
                    // enabling Play.
                    DM.GetPbTimeZone(site, true);
                    break;
                case AHttpRequest.HTTP_XMS_TIMEZONE: // time zone
                    // A failed reply or a missing offset gives 0, and times are then picked and
                    // shown as UTC.
                    timeZoneMinutes = code == 0 ? output?["offset"]?.Value<int>() ?? 0 : 0;
                    ShowRecordedRange();
                    break;
                case AHttpRequest.HTTP_GET_PB_KEY: // PB key
                    pbKey = output?["pbkey"]?.Value<string>();
                    if (code != 0 || string.IsNullOrEmpty(pbKey))
                    {
                        Alert(AppStringResources.Get_PBKey_Failed);
                        return;
                    }
                    StartPlay();
                    break;
            }
        }

        // The pickers are set to the start of the recordings and kept within them.
        private void ShowRecordedRange()
        {
            // Both ends are shown in the recorder's time zone. The seconds of the start are
            // dropped when it goes into the time picker.
            DateTime start = RecorderTime(recordStart), end = RecorderTime(recordEnd);
            // Only the date is bounded; any time of day can be picked within those days.
            datePicker.MinimumDate = start.Date;
            datePicker.MaximumDate = end.Date;
            datePicker.Date = start.Date;
            timePicker.Time = new TimeSpan(start.Hour, start.Minute, 0);
            rangeLabel.Text = start.ToString("yyyy-MM-dd HH:mm") + " - " + end.ToString("yyyy-MM-dd HH:mm");
            playButton.IsEnabled = true;
        }

        // Builds the tiles and plays every channel from the PB key's time.
        private void StartPlay()
        {
            // Earlier streams and tiles are stopped and reset before the controller is initialised
            // again.
            StopCurrentPageStream();
            ClearPlaybackUI();
            PCC.InitPbChannelCollectionController(this, this);
            PCC.SetAndroidContext(androidContext);
            PCC.SetDefaultImage(androidDefaultImage);
            IDisplayInformation display = DependencyService.Get<IDisplayInformation>();
            // The tiles get the full screen width and half its height, in pixels.
            PCC.SetDimension(display.GetScreenWidthPixels(), display.GetScreenHeightPixels() / 2);
            collectionsView = new PbChannelCollectionsView();
            tileHolder.Content = collectionsView;
            // Every start plays forward at 1x from the picked time. The controller's clock is
            // seeded to match, so the label reads stream time.
            pbDir = 0;
            pbSpeed = 1;
            PCC.SetPbClock(pbStartTime, pbDir, pbSpeed, timeZoneMinutes);
            playLayout.IsVisible = true;
            foreach (var button in controlLayout.Children)
                button.IsEnabled = true;
            PlayTiles();
            StartClock();
        }

        private void PlayTiles()
        {
            if (collectionsView == null || pbKey == null)
                return;
            // Page 0 is the only page used here. Its streams stop before the tiles reopen in the
            // current mode.
            PCC.StopPageStream(0);
            if (PbCurSplitMode == SplitMode.Single)
            {
                PCC.SingleViewChannelViewInit(0);
                PCC.updateViewPlayer(TileChannel(selectedView), 0, pbKey);
            }
            else
            {
                PCC.MultiViewChannelCollectionInit(0);
                for (int i = 0; i < tileChannels.Count; i++)
                    PCC.updateViewPlayer(TileChannel(i), i, pbKey);
            }
        }

        /// <summary>
        /// Takes a ChannelInfo from the controller and puts this tile's channel number and title on
        /// it. idx must be below tileChannels.Count.
        /// </summary>
        private ChannelInfo TileChannel(int idx)
        {
            ChannelInfo chInfo = PCC.PbGetChannelInfo();
            chInfo.ChInSite = tileChannels[idx].ChInSite;
            chInfo.Title = tileChannels[idx].Title;
            return chInfo;
        }

        // The time label follows the playing clock each second until the streams stop.
        private void StartClock()
        {
            // Example: the first play sets generation 1, and Stop bumps it to 2, so the timer
            // holding 1 ends at its next tick. The next play starts a timer holding 3.
            int generation = ++clockGeneration;
            timeLabel.Text = ClockText();
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (generation != clockGeneration)
                    return false;
                timeLabel.Text = ClockText();
                return true;
            });
        }

        private string ClockText()
        {
            // Example: the controller's time string followed by "> 2x" for forward at double
            // speed, or "< 1x" backwards.
            return PCC.getMultiViewTimeString() + "  " + (pbDir == 0 ? ">" : "<") + " " + pbSpeed + "x";
        }

        // Tells the recorder to go on from the time shown, in this direction (0 forward) and speed.
        private void SetSpeed(int dir, double speed)
        {
            // Nothing is sent before a site, a key and a first clock exist.
            if (PbSelectedSite == null || pbKey == null || clockGeneration == 0)
                return;
            // The recorder resumes at the controller's current clock, floored to whole Unix
            // seconds.
            long now = (long)Math.Floor(PCC.GetPbClock());
            pbDir = dir;
            pbSpeed = speed;
            // The recorder and the local clock get the same time, direction and speed, so the
            // label keeps in step with the streams.
            DM.SetPbSpeed(PbSelectedSite, pbKey, now.ToString(), dir, speed, true, this);
            PCC.SetPbClock(now, dir, speed, timeZoneMinutes);
            timeLabel.Text = ClockText();
        }

        public void onPbCmdFail(int cmdType)
        {
        }

        // After a new login for an ended session, the command it interrupted is sent again.
        public void onPbLoginCmdAction(int cmdType)
        {
            // Only a PB key request or a speed change is repeated. RequestPbKey reads the pickers
            // again, and SetSpeed resends the stored direction and speed.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (cmdType == AHttpRequest.HTTP_GET_PB_KEY)
                    RequestPbKey();
                else if (cmdType == AHttpRequest.HTTP_SET_PB_SPEED)
                    SetSpeed(pbDir, pbSpeed);
            });
        }

        // A tapped tile fills the view alone (on its own page in landscape); tapped again, the grid returns.
        public void OnPbViewSelected(int viewID)
        {
            if (PbCurSplitMode == SplitMode.Multi)
            {
                // A tap on a tile without a channel does nothing.
                if (viewID >= tileChannels.Count)
                    return;
                selectedView = viewID;
                PbCurSplitMode = SplitMode.Single;
                PlayTiles();
                if (AppPbOrientation == DeviceOrientation.Landscape)
                    ShowLandscapeSingleView();
            }
            else
            {
                // In single mode any tap returns to the grid, leaving the landscape page first.
                if (landscapePage != null)
                    LandSVBack();
                BackToMulti();
            }
        }

        private void BackToMulti()
        {
            PbCurSplitMode = SplitMode.Multi;
            PlayTiles();
        }

        private async void ShowLandscapeSingleView()
        {
            // The tiles leave this page before the landscape page takes them, so the view is on
            // one page at a time.
            tileHolder.Content = null;
            landscapePage = new LandscapeContentPage { Content = collectionsView };
            await Navigation.PushAsync(landscapePage);
        }

        // The single view leaves the landscape page and comes back to this page.
        private void TakeBackFromLandscape()
        {
            if (landscapePage == null)
                return;
            landscapePage.Content = null;
            landscapePage = null;
            tileHolder.Content = collectionsView;
        }

        public void StopCurrentPageStream()
        {
            if (collectionsView != null)
                PCC.StopPageStream(0);
        }

        public void StopConsistentConnection()
        {
            // Ends the clock timer at its next tick; the streams themselves are stopped by
            // StopCurrentPageStream.
            clockGeneration++;
            DisableNotUseBtn();
        }

        public void ClearPlaybackUI()
        {
            // The landscape page gives back the tiles first. The controller is reset only if tiles
            // were built.
            if (landscapePage != null)
                LandSVBack();
            if (collectionsView != null)
                PCC.ResetAllVars();
            collectionsView = null;
            tileHolder.Content = null;
            playLayout.IsVisible = false;
            timeLabel.Text = "";
            PbCurSplitMode = SplitMode.Multi;
        }

        // The speed buttons work only while the clock runs.
        public void DisableNotUseBtn()
        {
            foreach (var button in controlLayout.Children)
                button.IsEnabled = false;
        }

        public async void LandSVBack()
        {
            TakeBackFromLandscape();
            NavigationPage nav = ((App)Application.Current).MainPage as NavigationPage;
            // Pops only when the landscape page is on top, so a page already popped by the back
            // button isn't popped again.
            if (nav.CurrentPage is LandscapeContentPage)
                await nav.PopAsync();
        }

        // The back button leaves the landscape single view (the navigation pops it) for the grid.
        public void LandSVBackToMultiFromBackPressed()
        {
            TakeBackFromLandscape();
            BackToMulti();
        }

        public void onLoginSuccess(BookmarkData site)
        {
            // A site saved in the site list logs in too (push registration) while this page is
            // still the login callback; only the playback site's login goes on here.
            if (site != PbSelectedSite)
                return;
            // The chain goes on with user info, whose reply arrives in PbCmdSuccess.
            Device.BeginInvokeOnMainThread(() => DM.GetUserInfo(site, this));
        }

        public void onLoginFail(int errCode)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                rangeLabel.Text = "";
                Alert(AppStringResources.Login_Failed);
            });
        }

        public void onLoginAccountSuccess(BookmarkData site) { }
        public void onLoginAccountFailed(BookmarkData site) { }
        public void onGetCameraInfo(BookmarkData bmk, string result) { }
        public void onGetStreamInfo(string result) { }
        public void onGetAccountAuthorityInfo(string result, BookmarkData data) { }
        public void onCmdFail() { }
        public void onCmdFail(int errorCode) { }
        public void onRefreshCookie(BookmarkData bmk, string result) { }
        public void onGetTimeZoneSuccess(BookmarkData bmk, string result) { }
        public void onGetPBTimeSuccess(BookmarkData bmk, string result) { }
        public void onGetEventListSuccess(BookmarkData bmk, string result) { }
        public void onPNSRegiterSuccess(BookmarkData bmk, string result) { }
        public void onGetEventUserInfoSuccess(BookmarkData bmk, string result) { }
    }
}
