/*
 * ShowSite starts a chain of DeviceManager requests, each one started by the previous request's
 * callback: authority, recorded times, time zone, then the event list for the recorded range. The
 * authority and recorded-time steps alert and end the chain on failure, while a failed time zone
 * falls back to an offset of 0. Picking an event sets its read flag, stops the current tile and
 * asks for a PB key. The key's callback builds one playback tile and starts a clock label that
 * updates every second. clockGeneration ties each timer to the Play call that started it.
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
    // A site's events (from the event playback tab, after its login): the list of the recorded
    // range, filtered by the site's EventFilterType (0 all, 1 read, 2 unread); a picked event is
    // marked read and its recording plays from the event's time. Times show on the recorder's clock.
    public class EventPlaybackPage : ContentPage, DeviceManager.IDeviceLoginCallback, DeviceManager.IPBCmdCallback, IPbActionCallback
    {
        /// <summary>
        /// Kept until Play, which hands both to the controller each time it builds a tile.
        /// </summary>
        private object androidContext;
        private object androidDefaultImage;
        private readonly Button filterButton;
        private readonly ListView eventListView;
        private readonly ContentView tileHolder;
        private readonly Label timeLabel;
        private readonly StackLayout playLayout;
        private BookmarkData site;
        /// <summary>
        /// The current site's events, newest first. Each ChannelInfo holds its time as a
        /// Unix-seconds string and its read flag as "1" or "0".
        /// </summary>
        private List<ChannelInfo> events = new List<ChannelInfo>();
        private ChannelInfo playingEvent;
        /// <summary>
        /// The recorder's offset in minutes, or 0 when its request fails; both RecorderTime and the
        /// playback clock use it.
        /// </summary>
        private int timeZoneMinutes;
        /// <summary>
        /// eventTime is the picked event's Unix time; rangeStart and rangeEnd bound the recorded
        /// times.
        /// </summary>
        private long eventTime, rangeStart, rangeEnd;
        /// <summary>
        /// Each Play call takes the next number, and a timer whose number is no longer current
        /// stops.
        /// </summary>
        private int clockGeneration;

        public DeviceOrientation AppPbOrientation { get; set; }

        private DeviceManager DM
        {
            get { return ((App)Application.Current).DeviceManagerInstanse; }
        }

        /// <summary>
        /// DependencyService.Get returns its shared global instance by default, so every use
        /// reaches the same controller.
        /// </summary>
        private IPbChannelCollectionController PCC
        {
            get { return DependencyService.Get<IPbChannelCollectionController>(); }
        }

        public EventPlaybackPage()
        {
            Title = AppStringResources.EventPlayback;
            filterButton = new Button();
            filterButton.Clicked += (s, e) => ChooseFilter();
            eventListView = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };
            eventListView.ItemTemplate.SetBinding(TextCell.TextProperty, "Title");
            eventListView.ItemSelected += EventListView_ItemSelected;
            tileHolder = new ContentView();
            timeLabel = new Label();
            var stopButton = new Button { Text = "Stop" };
            // Stops the tile's stream and ends the clock timer; the tile itself stays on screen.
            stopButton.Clicked += (s, e) => { StopCurrentPageStream(); StopConsistentConnection(); };
            playLayout = new StackLayout { IsVisible = false, Children = { tileHolder, timeLabel, stopButton } };
            Content = new StackLayout
            {
                Children = { playLayout, new Label { Text = AppStringResources.Event_List }, filterButton, eventListView }
            };
        }

        public void SetAndroidContext(object context)
        {
            androidContext = context;
        }

        public void SetAndroidDefaultImage(object image)
        {
            androidDefaultImage = image;
        }

        /// <summary>
        /// Redraws the list using the current site's filter.
        /// </summary>
        public void initialSuccess()
        {
            ShowEvents();
        }

        public void IOSOnDisappering()
        {
            StopCurrentPageStream();
        }

        /// <summary>
        /// Shows the site's events: its authority, then its recorded range, its time zone and the
        /// events of that range are asked for in turn.
        /// </summary>
        public void ShowSite(BookmarkData bmk)
        {
            site = bmk;
            Title = bmk.SiteName;
            // The previous site's events are dropped and the empty list is shown before the new
            // requests go out.
            events = new List<ChannelInfo>();
            ShowEvents();
            DM.GetEventPbUserInfo(bmk, this);
        }

        private async void Alert(string message)
        {
            await DisplayAlert("", message, AppStringResources.OK);
        }

        private static JToken Output(string result, out int code)
        {
            return PlaybackPage.Output(result, out code);
        }

        // A Unix time on the recorder's clock.
        private DateTime RecorderTime(long unixTime)
        {
            return PlaybackPage.RecorderTime(unixTime, timeZoneMinutes);
        }

        public void onGetEventUserInfoSuccess(BookmarkData bmk, string result)
        {
            JToken output = Output(result, out int code);
            Device.BeginInvokeOnMainThread(() =>
            {
                // A failed request, or a pb_authority that is missing or other than 1, ends the
                // chain with an alert.
                if (code != 0 || output?["pb_authority"]?.Value<int>() != 1)
                    Alert(AppStringResources.PB_NO_AUTHORITY);
                else
                    DM.GetEventPbTime(bmk, this);
            });
        }

        public void onGetPBTimeSuccess(BookmarkData bmk, string result)
        {
            // Null unless record_list is a JSON array.
            JArray records = Output(result, out int code)?["record_list"] as JArray;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (code != 0 || records == null || records.Count == 0)
                {
                    Alert(AppStringResources.PB_Time_Failed);
                    return;
                }
                // The range runs from the earliest start to the latest end; for example, records
                // 100-200 and 50-150 give 50 to 200.
                rangeStart = records.Min(r => r.Value<long>("start"));
                rangeEnd = records.Max(r => r.Value<long>("end"));
                DM.GetPbTimeZone(bmk, false);
            });
        }

        // The event list is asked for the recorded range, on the recorder's clock.
        public void onGetTimeZoneSuccess(BookmarkData bmk, string result)
        {
            JToken output = Output(result, out int code);
            Device.BeginInvokeOnMainThread(() =>
            {
                // A failed time zone request leaves the offset at 0, and the event list is still
                // asked for.
                timeZoneMinutes = code == 0 ? output?["offset"]?.Value<int>() ?? 0 : 0;
                DM.GetEventListInfo(bmk, this, RecorderTime(rangeStart), RecorderTime(rangeEnd));
            });
        }

        // Each event becomes a channel of the site with its event fields, newest first.
        public void onGetEventListSuccess(BookmarkData bmk, string result)
        {
            JArray list = Output(result, out int code)?["event_list"] as JArray;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (code != 0 || list == null)
                {
                    Alert(AppStringResources.Get_Event_List_Info);
                    return;
                }
                // Times are stored as strings and parsed back for sorting and display; a missing
                // time reads as 0. For example, times 300, 100 and 200 sort to 300, 200, 100.
                events = list.Select(e => new ChannelInfo
                {
                    BookmarkID = bmk.ID,
                    Account = bmk.User,
                    Password = bmk.Password,
                    SiteIP = bmk.IsCloud ? Constants.XMSHttpCommand.CloudServerAddress.Split(':')[0] : bmk.Address,
                    Rtsp_Port = bmk.IsCloud ? Constants.XMSHttpCommand.CloudServerPort : int.TryParse(bmk.RTSP_Port, out int rtspPort) ? rtspPort : 0,
                    isCloud = bmk.IsCloud,
                    CloudCookie = bmk.IsCloud ? bmk.CloudCookie : "",
                    ChInSite = e.Value<int>("ch"),
                    eventListChannel = e.Value<int>("ch"),
                    eventListID = e.Value<int>("id"),
                    eventHDDIdx = e.Value<int>("hdd_idx"),
                    eventType = e.Value<string>("type"),
                    eventListUTCTime = e.Value<long>("time").ToString(),
                    eventListReadFlag = e.Value<int>("read") == 1 ? "1" : "0",
                }).OrderByDescending(e => long.Parse(e.eventListUTCTime)).ToList();
                ShowEvents();
            });
        }

        private string FilterName(int filter)
        {
            return filter == 1 ? AppStringResources.Read : filter == 2 ? AppStringResources.UnRead : AppStringResources.All;
        }

        private void ShowEvents()
        {
            // With no site yet, the filter is 0, which shows all events.
            int filter = site?.EventFilterType ?? 0;
            foreach (ChannelInfo e in events)
            {
                // Titles are rebuilt on every call, so a changed read flag or time zone shows at
                // once.
                e.Title = RecorderTime(long.Parse(e.eventListUTCTime)).ToString("yyyy-MM-dd HH:mm:ss") + "  CH" + e.eventListChannel + "  " + e.eventType + "  " +
                    (e.eventListReadFlag == "1" ? AppStringResources.Read : AppStringResources.UnRead);
            }
            filterButton.Text = AppStringResources.Filter + ": " + FilterName(filter);
            // Filter 1 keeps read events; any other non-zero filter keeps the events whose flag is
            // not "1".
            eventListView.ItemsSource = events.Where(e => filter == 0 || (e.eventListReadFlag == "1") == (filter == 1)).ToList();
        }

        private async void ChooseFilter()
        {
            if (site == null)
                return;
            string[] names = { FilterName(0), FilterName(1), FilterName(2) };
            // Cancel or a dismissal returns text outside names, or null, so IndexOf returns -1 and
            // nothing changes.
            int filter = Array.IndexOf(names, await DisplayActionSheet(AppStringResources.Filter, AppStringResources.Cancel, null, names));
            if (filter < 0)
                return;
            // The choice is saved on the bookmark, so the site keeps its filter.
            site.EventFilterType = filter;
            ((App)Application.Current).GetDatabase().SaveBookmarkData(site);
            ShowEvents();
        }

        // The picked event is marked read (on the recorder and here) and its recording is asked for.
        private void EventListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ChannelInfo picked = e.SelectedItem as ChannelInfo;
            if (picked == null || site == null)
                return;
            // Clearing the selection lets the same row be picked again; the null selection this
            // raises returns at the check above.
            eventListView.SelectedItem = null;
            // The local flag is set at once, without waiting for the recorder's answer.
            DM.SetEventListReadFlag(site, picked, this);
            picked.eventListReadFlag = "1";
            ShowEvents();
            // Any event already playing stops before the new key is asked for.
            StopCurrentPageStream();
            playingEvent = picked;
            eventTime = long.Parse(picked.eventListUTCTime);
            DM.GetPbKey(site, eventTime.ToString(), false, this);
        }

        public void onPbCmdSuccess(int cmdType, string result)
        {
            // Results of other command types are ignored.
            if (cmdType != AHttpRequest.HTTP_EVENT_GET_PB_KEY)
                return;
            string key = Output(result, out int code)?["pbkey"]?.Value<string>();
            Device.BeginInvokeOnMainThread(() =>
            {
                if (code != 0 || string.IsNullOrEmpty(key))
                    Alert(AppStringResources.Get_PBKey_Failed);
                else
                    Play(key);
            });
        }

        // The event's channel plays alone in a playback tile, from the event's time.
        private void Play(string key)
        {
            // A tile left from an earlier event is reset and removed before the new tile is built.
            ClearPlaybackUI();
            // This page receives tile taps, and no playback page is given.
            PCC.InitPbChannelCollectionController(this, null);
            PCC.SetAndroidContext(androidContext);
            PCC.SetDefaultImage(androidDefaultImage);
            IDisplayInformation display = DependencyService.Get<IDisplayInformation>();
            // The tile takes the screen width and a third of the screen height; for example, a
            // height of 1920 gives 640.
            PCC.SetDimension(display.GetScreenWidthPixels(), display.GetScreenHeightPixels() / 3);
            var collectionsView = new PbChannelCollectionsView();
            tileHolder.Content = collectionsView;
            PCC.SingleViewChannelViewInit(0);
            // The clock starts at the event's time and runs forward (dir 0) at speed 1 on the
            // recorder's offset.
            PCC.SetPbClock(eventTime, 0, 1, timeZoneMinutes);
            PCC.updateViewPlayer(playingEvent, 0, key);
            playLayout.IsVisible = true;
            // Taking a new number ends the timer of any earlier Play call at its next tick.
            int generation = ++clockGeneration;
            timeLabel.Text = PCC.getMultiViewTimeString();
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // Returning false ends the timer.
                if (generation != clockGeneration)
                    return false;
                timeLabel.Text = PCC.getMultiViewTimeString();
                return true;
            });
        }

        /// <summary>
        /// Taps on the tile have no effect on this page.
        /// </summary>
        public void OnPbViewSelected(int viewID)
        {
        }

        public void StopCurrentPageStream()
        {
            // Page 0 is the only page Play builds; with no tile there, there is nothing to stop.
            if (tileHolder.Content != null)
                PCC.StopPageStream(0);
        }

        public void StopConsistentConnection()
        {
            // Only ends the clock timer; the stream is stopped separately.
            clockGeneration++;
        }

        public void ClearPlaybackUI()
        {
            // The controller is reset only when a tile was built. Because the holder is emptied
            // here, a second call leaves the controller alone.
            if (tileHolder.Content != null)
                PCC.ResetAllVars();
            tileHolder.Content = null;
            playLayout.IsVisible = false;
            timeLabel.Text = "";
        }

        public void onPbCmdFail(int cmdType) { }
        // After a new login for an ended session, the PB key is asked for again.
        public void onPbLoginCmdAction(int cmdType)
        {
            // Asks again for the key of the last picked event; other command types are ignored.
            if (cmdType == AHttpRequest.HTTP_EVENT_GET_PB_KEY && site != null)
                Device.BeginInvokeOnMainThread(() => DM.GetPbKey(site, eventTime.ToString(), false, this));
        }

        /// <summary>
        /// The remaining callback members do nothing on this page.
        /// </summary>
        public void onLoginSuccess(BookmarkData site) { }
        public void onLoginFail(int errCode) { }
        public void onLoginAccountSuccess(BookmarkData site) { }
        public void onLoginAccountFailed(BookmarkData site) { }
        public void onGetCameraInfo(BookmarkData bmk, string result) { }
        public void onGetStreamInfo(string result) { }
        public void onGetAccountAuthorityInfo(string result, BookmarkData data) { }
        public void onCmdFail() { }
        public void onCmdFail(int errorCode) { }
        public void onRefreshCookie(BookmarkData bmk, string result) { }
        public void onPNSRegiterSuccess(BookmarkData bmk, string result) { }
    }
}
