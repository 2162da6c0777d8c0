/*
 * Drives a site's login and camera listing through the shared DeviceManager, with this page as the
 * login callback. The constructor starts the login. A live login then asks for the camera list,
 * going through the cloud service for a cloud site, while a playback login hands the site to the
 * event playback page. A tap on a camera, or Select All or Unselect All, stores the site, the
 * listed channels and the choice on DeviceManager. The page then returns to the root and tells the
 * live view.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValteTo.Models;
using ValteTo.Services;
using Xamarin.Forms;

namespace ValteTo.Views
{
    // Logs in to a site, lists its cameras and hands the user's choice to DeviceManager, then
    // returns to the live view, which shows it.
    public class ChannelListSelectionPage : ContentPage, DeviceManager.IDeviceLoginCallback
    {
        private readonly BookmarkData site;
        private readonly bool isLive;
        private readonly DeviceManager deviceManager;
        private readonly ListView channelListView;
        /// <summary>
        /// Stays empty until the camera list arrives, so a Select All before then hands over no
        /// channels.
        /// </summary>
        private List<ChannelInfo> channels = new List<ChannelInfo>();

        public ChannelListSelectionPage(BookmarkData site, bool isLive)
        {
            this.site = site;
            this.isLive = isLive;
            deviceManager = ((App)Application.Current).DeviceManagerInstanse;
            Title = site.SiteName;

            channelListView = new ListView
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new TextCell();
                    // Each row shows a channel's Title with its Model beneath it.
                    cell.SetBinding(TextCell.TextProperty, "Title");
                    cell.SetBinding(TextCell.DetailProperty, "Model");
                    return cell;
                })
            };
            channelListView.ItemSelected += ChannelListView_ItemSelected;
            Content = new StackLayout { Children = { new Label { Text = AppStringResources.Text_Connecting }, channelListView } };

            // Select All and Unselect All are offered only for live view.
            if (isLive)
            {
                ToolbarItems.Add(new ToolbarItem(AppStringResources.Select_All, null, () => ReturnSelection(ChannelSelectionResult.SelectAll)));
                ToolbarItems.Add(new ToolbarItem(AppStringResources.Unselect_All, null, () => ReturnSelection(ChannelSelectionResult.UnselectAll)));
            }
            // The login starts last, after the list view and toolbar exist, because its callbacks
            // fill them; the callbacks move their UI work onto the main thread.
            deviceManager.LoginDevice(site, this, isLive);
        }

        private void ChannelListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared.
            if (e.SelectedItem == null)
                return;
            deviceManager.ChannelToBeShowed = (ChannelInfo)e.SelectedItem;
            ReturnSelection(ChannelSelectionResult.SelectChannel);
        }

        private async void ReturnSelection(ChannelSelectionResult result)
        {
            deviceManager.SiteToBeShowed = site;
            // Hands over a copy of the list rather than the page's own list object.
            deviceManager.SelectAllChannelInfoList = channels.ToList();
            deviceManager.SetChannelSelectionAction(result);
            // The live view is told only after the pop to the root finishes, by which time the
            // manager's fields are already set.
            await Navigation.PopToRootAsync();
            ((App)Application.Current).LiveViewInstanse.OnChannelSelectionResult();
        }

        public void onLoginSuccess(BookmarkData bmk)
        {
            if (!isLive)
            {
                Device.BeginInvokeOnMainThread(() => ShowEventPlayback(bmk));
                return;
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                // A cloud site passes this page as the callback to GetCloudNVRCameraInfo; any
                // other site calls GetCameraInfo with the site alone.
                if (bmk.IsCloud)
                    deviceManager.GetCloudNVRCameraInfo(bmk, this);
                else
                    deviceManager.GetCameraInfo(bmk);
            });
        }

        // Event playback: the site's event page takes this page's place.
        private async void ShowEventPlayback(BookmarkData bmk)
        {
            EventPlaybackPage eventPage = ((App)Application.Current).EventPBInstanse;
            eventPage.ShowSite(bmk);
            // The event page is inserted below this one and then this page pops, so going back
            // skips the channel list.
            Navigation.InsertPageBefore(eventPage, this);
            await Navigation.PopAsync();
        }

        public void onLoginFail(int errCode)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("", AppStringResources.Login_Failed, AppStringResources.OK);
                // Once the alert is dismissed the page leaves, since there is nothing to list.
                await Navigation.PopAsync();
            });
        }

        // The camera list as the recorder sends it: output.camera_list[].
        public void onGetCameraInfo(BookmarkData bmk, string result)
        {
            // A missing output or camera_list leaves the list as it was.
            JToken cameraList = JsonConvert.DeserializeObject<JObject>(result)["output"]?["camera_list"];
            if (cameraList == null)
                return;
            channels = cameraList.Select(camera => new ChannelInfo
            {
                BookmarkID = bmk.ID,
                ChInSite = camera.Value<int>("ch"),
                Http_Port = camera.Value<int>("http_port"),
                ChannelIP = camera.Value<string>("ip"),
                Mac = camera.Value<string>("mac"),
                Model = camera.Value<string>("model"),
                Protocol = camera.Value<string>("protocol"),
                Title = camera.Value<string>("title"),
                Type = camera.Value<int>("type"),
                isHardwareDecode = true,
                Account = bmk.User,
                Password = bmk.Password,
                // A cloud site's streams come through the cloud service, on its own port.
                SiteIP = bmk.IsCloud ? Constants.XMSHttpCommand.CloudServerAddress.Split(':')[0] : bmk.Real_Address,
                Rtsp_Port = bmk.IsCloud ? Constants.XMSHttpCommand.CloudServerPort : int.TryParse(bmk.RTSP_Port, out int rtspPort) ? rtspPort : 0,
                isCloud = bmk.IsCloud,
                CloudCookie = bmk.IsCloud ? bmk.CloudCookie : "",
                LabelColor = "#0032A0",
            }).ToList();
            // Parsing runs on the callback's thread; only setting the list's source is moved to
            // the main thread.
            Device.BeginInvokeOnMainThread(() => channelListView.ItemsSource = channels);
        }

        /// <summary>
        /// The remaining callback members do nothing on this page.
        /// </summary>
        public void onLoginAccountSuccess(BookmarkData site) { }
        public void onLoginAccountFailed(BookmarkData site) { }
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
