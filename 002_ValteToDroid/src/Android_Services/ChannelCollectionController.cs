/*
 * Builds and drives the Android video tiles of the live view as a dependency-service
 * implementation of IChannelCollectionController. Each grid page holds six LibVLC VideoViews and
 * each single-view page holds one, and every view has a matching loading spinner in a parallel
 * list. A page is wrapped into a Xamarin.Forms StackLayout and handed to the live page as
 * PageView, which the data templates below bind to. Taps open a button menu, and menu actions
 * start or stop streams through updateViewPlayer. That method turns a ChannelInfo into an RTSP URL
 * and plays it. Channels are looked up in the device manager's LiveViewInfoMap, keyed by tile Id.
 */
using ValteTo.Droid.Android_Control;
using ValteTo.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;
using Android.Views;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using ValteTo.Views;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Drawables;
using System.Threading;
using System.Threading.Tasks;
using System;
using LibVLCSharp.Platforms.Android;
using LibVLCSharp.Shared;
using AndroidX.Core.Content;
using Com.Wang.Avi;
using Android.Graphics;
using Android;
using ValteTo.Interfaces;
using ValteTo.Services;
using ValteTo.Models;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using VideoView = LibVLCSharp.Platforms.Android.VideoView;

[assembly: Dependency(typeof(ValteTo.Droid.Android_Services.ChannelCollectionController))]

namespace ValteTo.Droid.Android_Services
{
    /// <summary>
    /// Xamarin.Forms resolves this class through the Dependency attribute. MyTouchListener fetches
    /// it with GlobalInstance, so the touch code and the live page share one instance and its
    /// state.
    /// </summary>
    public class ChannelCollectionController : IChannelCollectionController
    {
        /// <summary>
        /// Grid tiles in the order the grid pages were built. updateViewPlayer indexes this list by
        /// tile Id, so pages must be built in order from page 0 after the list is cleared for Id
        /// and position to match.
        /// </summary>
        private List<VideoView> VLCViewList;
        /// <summary>
        /// Single-view tiles, one per single-view page, and each tile's Id equals its page number.
        /// </summary>
        private List<VideoView> SV_VLCViewList;
        /// <summary>
        /// Spinners kept in step with VLCViewList, so the same index finds a tile and its spinner.
        /// </summary>
        private List<AVLoadingIndicatorView> LoadingViewList;
        private List<AVLoadingIndicatorView> SV_LoadingViewList;
        /// <summary>
        /// Stored by SetDefaultImage, but the tiles here show a drawable resource rather than this
        /// bitmap.
        /// </summary>
        private Bitmap DefaultImage;
        private Android.Content.Context AndroidContext;
        private IPageOperationCallback PageOperationCallback;
        private LiveViewPage Live;
        private StackLayout PopupStackLayout;
        private DeviceManager DM;
        /// <summary>
        /// OriginWidth and OriginHeight hold the size last passed to SetDimension, and CVWidth and
        /// CVHeight hold one grid tile's size for the current orientation. LSWidth and LSHeight
        /// come from SetLandscapeDimension.
        /// </summary>
        private int OriginWidth, OriginHeight, CVWidth, CVHeight, LSWidth, LSHeight;
        private double PortraitWidth, PortraitHeight, LandscapeWidth, LandscapeHeight;

        /// <summary>
        /// Set through SetSelectedView, for example by LiveLSVPageStream. DomeMoveActionByXY reads
        /// its Id, so it must be set before that call.
        /// </summary>
        private VideoView SelectedView { get; set; }
        public UIConstant.DeviceOrientation Orientation { get; set; }
        public bool LayoutConfigurationChange { get; set; }
        /// <summary>
        /// Lets only one disconnect alert show at a time. The stream start methods clear it again.
        /// </summary>
        private bool disconnectMSGShow;

        /// <summary>
        /// Wraps a string in square brackets when it holds a colon and does not already start with
        /// one, so a bare IPv6 address such as a:b becomes [a:b] and can be joined to ":port" in a
        /// URL.
        /// </summary>
        public string fixedforipv6(string inip)
        {
            if (inip.IndexOf(":") >= 0 && inip.IndexOf("[") != 0)
            {
                return "[" + inip + "]";
            }
            return inip;
        }
        public bool JudgeIPv4Format(string strJudgeString)
        {
            bool flag = true;
            Regex regex = new Regex(@"^[0-9]{1,3}.[0-9]{1,3}.[0-9]{1,3}.[0-9]{1,3}$");
            bool format = regex.IsMatch(strJudgeString);
            if (format)
            {
                // Four parts means three dots. A string whose separators are not dots splits into
                // fewer parts and is rejected.
                string[] arr = strJudgeString.Split('.');
                var _count = arr.Length - 1;
                if (_count == 3)
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (Convert.ToInt32(arr[i]) > 255)
                        {
                            flag = false;
                        }
                    }
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// Resolves a camera site name to the host placed in the RTSP URL. A redirect-service name
        /// is resolved by reading its HTTP redirect. A bracketed name goes through DNS. A dotted
        /// IPv4 address, optionally with a port, is returned as is. Any other name is looked up for
        /// IPv4 addresses. When nothing is found, the input comes back unchanged.
        /// </summary>
        public string getaddressfromdomain(string domain)
        {
            HttpWebResponse resp;
            if (domain.IndexOf("dyn.redirect-service.example") > 0)
            {
                var httpWebRequest = WebRequest.Create("http://" + domain) as HttpWebRequest;
                // Redirects are not followed, so the target host can be read from the Location
                // header instead of being fetched.
                httpWebRequest.AllowAutoRedirect = false;
                try
                {
                    resp = httpWebRequest.GetResponse() as HttpWebResponse;
                }
                catch (WebException)
                {
                    // An unknown name or an error status of the service.
                    return domain;
                }
                // Only 302 and 301 carry a target. Any other status leaves the name as it was.
                if (resp.StatusCode == HttpStatusCode.Redirect || resp.StatusCode == HttpStatusCode.MovedPermanently)
                {
                    var url = resp.Headers["Location"]
                        .Replace("http://", "")
                        .Replace("https://", "");
                    resp.Close();
                    string location = "";
                    // The host is cut at the first of these that applies. A closing bracket keeps
                    // a bracketed IPv6 host whole with its brackets. A colon drops the port. A
                    // slash drops the path. For example, "host:554/path" gives "host".
                    if (url.IndexOf("]") >= 0)
                    {
                        location = url.Substring(0, url.IndexOf("]") + 1);
                    }
                    else if (url.IndexOf(":") >= 0)
                    {
                        location = url.Substring(0, url.IndexOf(":"));
                    }
                    else if (url.IndexOf("/") >= 0)
                    {
                        location = url.Substring(0, url.IndexOf("/"));
                    }
                    else
                    {
                        location = url;
                    }

                    return location;
                }
                else
                {
                    resp.Close();
                    return domain;
                }
            }
            IPAddress[] ipAddress = null;
            try
            {
                if (domain.IndexOf("[") == 0 && domain.IndexOf("]") >= 0)
                {
                    // A bracketed address is handed to DNS as it stands.
                    ipAddress = Dns.GetHostAddresses(domain);
                }
                else if (JudgeIPv4Format(domain.Split(':')[0])) // an IPv4 address, with a port for the cloud setting
                {
                    return domain;
                }
                else
                {
                    // Only IPv4 results are kept from the host entry, so a name that has only IPv6
                    // addresses yields an empty array and the name is returned unchanged.
                    ipAddress = Array.FindAll(Dns.GetHostEntry(domain).AddressList, a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                }
            }
            catch (Exception ex)
            {
                // A failed lookup is tried once more with GetHostAddresses. An exception from this
                // second call is not caught here and reaches the caller.
                ipAddress = Dns.GetHostAddresses(domain);
            }

            if (ipAddress != null && ipAddress.Length > 0 && ipAddress[0] != null)
            {
                // The first address wins. An IPv6 result is bracketed so that updateViewPlayer can
                // append ":port".
                return fixedforipv6(ipAddress[0].ToString());
            }
            else
            {
                return domain;
            }
        }

        /// <summary>
        /// Binds the controller to the live page and its device manager. Almost every other method
        /// dereferences Live or DM, so this must run first. It returns the same instance, so
        /// callers can chain.
        /// </summary>
        public IChannelCollectionController GetChannelCollectionControllerInstance(LiveViewPage live)
        {
            this.Live = live;
            DM = ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse;
            return this;
        }

        /// <summary>
        /// Six tiles per grid page. Portrait uses two columns, giving three rows, and landscape
        /// uses three columns, giving two rows.
        /// </summary>
        public const int Split_Mode = 6;
        public const int Split_Portrait_Column = 2;
        private int Actual_Column = Split_Portrait_Column;
        private int Actual_Column_Landscape = 3;

        public ChannelCollectionController()
        {
        }

        /// <summary>
        /// Creates the four view lists only if they are missing, so calling it again keeps any
        /// views already built.
        /// </summary>
        public void InitChannelCollectionController()
        {
            if (this.VLCViewList == null)
            {
                this.VLCViewList = new List<VideoView>();
            }
            if (this.SV_VLCViewList == null)
            {
                this.SV_VLCViewList = new List<VideoView>();
            }
            if (this.LoadingViewList == null)
            {
                this.LoadingViewList = new List<AVLoadingIndicatorView>();
            }
            if (this.SV_LoadingViewList == null)
            {
                this.SV_LoadingViewList = new List<AVLoadingIndicatorView>();
            }
        }

        /// <summary>
        /// Only the first context is kept, and later calls are ignored. A value that is not an
        /// Android Context leaves the field null, and MultiViewChannelCollectionInit then does
        /// nothing.
        /// </summary>
        public void SetAndroidContext(object context)
        {
            if (this.AndroidContext == null)
            {
                this.AndroidContext = context as Android.Content.Context;
            }
        }

        public void InitPages()
        {
        }

        /// <summary>
        /// Splits the area into 2 columns and 6 / 2 = 3 rows. The division is integer division,
        /// done before the result is stored as a double. For example, 1080 x 1500 gives tiles of
        /// 540 x 500.
        /// </summary>
        private void CalculatePortraitSize(int width, int height)
        {
            int padding = 0;
            this.PortraitWidth = (width) / Split_Portrait_Column;
            this.PortraitHeight = (height) / (Split_Mode / Split_Portrait_Column + padding);
        }

        /// <summary>
        /// Splits the area into 3 columns and 6 / 3 = 2 rows. For example, 1920 x 900 gives tiles
        /// of 640 x 450.
        /// </summary>
        private void CalculateLandscapeSize(int width, int height)
        {
            this.LandscapeWidth = (width) / Actual_Column_Landscape;
            this.LandscapeHeight = (height) / (Split_Mode / Actual_Column_Landscape);
        }

        public void AddPage(int page_number)
        {
            if (Live == null)
                return;
        }

        /// <summary>
        /// Builds grid page page_number. It creates six players with hardware decoding on, plus
        /// their views and spinners, and places them absolutely in a FrameLayout using CVWidth and
        /// CVHeight. SetDimension must therefore have run for the current orientation. Tile i gets
        /// Id i + page_number * 6, and its player goes into the same slot of the live page's player
        /// list. Page 1, for example, holds Ids 6 to 11.
        /// </summary>
        public void MultiViewChannelCollectionInit(int page_number)
        {
            if (this.AndroidContext == null)
            {
                return;
            }
            ChannelViewTemplateItem PageItem;
            PageItem = this.Live.CarouselItemList[page_number];
            var _contentView = new FrameLayout(this.AndroidContext);
            var TmpView = new Android.Widget.RelativeLayout(this.AndroidContext);
            // The black color is painted behind the tiles, so the one-pixel gaps between them show
            // as grid lines.
            Android.Graphics.Color color = new Android.Graphics.Color(ContextCompat.GetColor(this.AndroidContext, Resource.Color.MobbBlack));
            for (int i = 0; i < Split_Mode; i++)
            {
                MediaPlayer _mediaPlayer = null;
                _mediaPlayer = new MediaPlayer(this.Live._libvlc);
                _mediaPlayer.EnableHardwareDecoding = true;
                var _videoView = new VideoView(this.AndroidContext)
                {
                    MediaPlayer = _mediaPlayer
                };
                // The list must already have a slot at this index, because the indexer does not
                // grow it.
                this.Live.Multiple_VLCMediaPlayerList[i + page_number * Split_Mode] = _mediaPlayer;
                _videoView.Id = i + page_number * Split_Mode;
                _videoView.SetBackground(ContextCompat.GetDrawable(this.AndroidContext, Resource.Drawable.draretia_logo_black));
                this.VLCViewList.Add(_videoView);
                AVLoadingIndicatorView LoadingView = new AVLoadingIndicatorView(this.AndroidContext);
                LoadingView.SetIndicator("BallSpinFadeLoaderIndicator");
                LoadingView.Hide();
                LoadingViewList.Add(LoadingView);
                // A tap and a long press both select the tile, but only the tap opens the menu
                // (see ChWT_Click).
                _videoView.Click += ChWT_Click;
                _videoView.LongClick += ChWT_LongClick;
                // The width is one pixel short and the margins add one pixel, which leaves a thin
                // divider between neighbouring tiles.
                var param = new FrameLayout.LayoutParams(CVWidth - 1, CVHeight);
                var param_loading = new FrameLayout.LayoutParams(150, 150);
                if (Live.AppOrientation == UIConstant.DeviceOrientation.Portrait)
                {
                    // Column is i % 2 and row is i / 2. For example, with 540 x 500 tiles, i = 3
                    // sits at left 541 and top 501. Its 150-pixel spinner is centred at 541 + (540
                    // - 150) / 2 = 736 and 501 + (500 - 150) / 2 = 676.
                    param.SetMargins((i % Actual_Column) * CVWidth + 1, CVHeight * (i / Actual_Column) + 1, 1, 1);
                    param_loading.SetMargins((i % Actual_Column) * CVWidth + 1 + ((CVWidth - 150) / 2), CVHeight * (i / Actual_Column) + 1 + ((CVHeight - 150) / 2), 1, 1);
                }
                else
                {
                    // The same placement with three columns, so i = 4 is column 1, row 1.
                    param.SetMargins((i % Actual_Column_Landscape) * CVWidth + 1, CVHeight * (i / Actual_Column_Landscape) + 1, 1, 1);
                    param_loading.SetMargins((i % Actual_Column_Landscape) * CVWidth + 1 + ((CVWidth - 150) / 2), CVHeight * (i / Actual_Column_Landscape) + 1 + ((CVHeight - 150) / 2), 1, 1);
                }
                _contentView.AddView(_videoView, param);
                _contentView.AddView(LoadingView, param_loading);
            }
            _contentView.SetBackgroundColor(color);
            var stack_layout = new StackLayout();
            stack_layout.Children.Add(_contentView);
            PageItem.PageView = stack_layout;
            AddMultiPageRTSPClients(page_number);
        }
        /// <summary>
        /// Builds single-view page page_number, which holds one player and view whose Id is the
        /// page number. Unlike the grid tiles, this view gets a MyTouchListener for pinch zoom,
        /// pan, tap and hold instead of Click handlers. Its size uses OriginWidth and OriginHeight
        /// from SetDimension.
        /// </summary>
        public void SingleViewChannelViewInit(int page_number)
        {
            if (this.SV_VLCViewList == null)
            {
                this.SV_VLCViewList = new List<VideoView>();
            }
            ChannelViewTemplateItem PageItem;
            PageItem = this.Live.CarouselItemList[page_number];
            var contentView = new FrameLayout(this.AndroidContext);
            var TmpView = new Android.Widget.RelativeLayout(this.AndroidContext);
            MediaPlayer _mediaPlayer = null;
            _mediaPlayer = new MediaPlayer(this.Live._libvlc);
            var _videoView = new VideoView(this.AndroidContext)
            {
                MediaPlayer = _mediaPlayer
            };
            // The player is stored under the page number in the live page's single-view player
            // list, so that slot must exist.
            this.Live.Single_VLCMediaPlayerList[page_number] = _mediaPlayer;
            _videoView.Id = page_number;
            _videoView.SetBackground(ContextCompat.GetDrawable(this.AndroidContext, Resource.Drawable.draretia_logo_black));
            this.SV_VLCViewList.Add(_videoView);
            AVLoadingIndicatorView LoadingView = new AVLoadingIndicatorView(this.AndroidContext);
            LoadingView.SetIndicator("BallSpinFadeLoaderIndicator");
            LoadingView.Hide();
            SV_LoadingViewList.Add(LoadingView);
            // Each view gets its own listener, so zoom and pan state is kept per view.
            _videoView.SetOnTouchListener(new MyTouchListener());
            FrameLayout.LayoutParams param;
            var param_loading = new FrameLayout.LayoutParams(150, 150);
            if (Live.AppOrientation == UIConstant.DeviceOrientation.Portrait)
            {
                // In portrait the video takes three fifths of the height. For example, 1080 x 1500
                // gives a 1079 x 900 view, with the spinner at top (900 - 150) / 2 = 375.
                // updateViewPlayer uses the same numbers for the aspect ratio.
                param = new FrameLayout.LayoutParams(OriginWidth - 1, OriginHeight * 3 / 5);
                param.SetMargins(1, 1, 1, 1);
                param_loading.SetMargins((OriginWidth - 150) / 2, (OriginHeight * 3 / 5 - 150) / 2, 1, 1);
            }
            else
            {
                // In landscape the video fills the whole area passed to SetDimension.
                param = new FrameLayout.LayoutParams(OriginWidth, OriginHeight);
                param_loading.SetMargins((OriginWidth - 150) / 2, (OriginHeight - 150) / 2, 1, 1);
            }

            contentView.AddView(_videoView, param);
            contentView.AddView(LoadingView, param_loading);
            contentView.SetBackgroundColor(Android.Graphics.Color.Transparent);

            var OriginOrientation = Live.AppOrientation;
            var stack_layout = new StackLayout()
            {
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            stack_layout.Children.Add(contentView);
            PageItem.PageView = stack_layout;

            AddSVRTSPClients(page_number);
        }
        private void AddMultiPageRTSPClients(int page_number)
        {
            //unused
        }
        private void AddSVRTSPClients(int page_number)
        {
            //unused
        }

        public void InitLandscapeSVPage()
        {
        }
        /// <summary>
        /// Keeps three quarters of the width and the full height as the landscape single-view size.
        /// </summary>
        public void SetLandscapeDimension(int width, int height)
        {
            this.LSWidth = width * 3 / 4;
            this.LSHeight = height;
        }

        /// <summary>
        /// Records the area for the page builders and derives the tile size from the live page's
        /// orientation at the time of the call. It must be called again after a rotation, before
        /// pages are rebuilt, or the tiles keep the old grid.
        /// </summary>
        public void SetDimension(int width, int height)
        {
            OriginWidth = width;
            OriginHeight = height;
            if (this.Live.AppOrientation == UIConstant.DeviceOrientation.Portrait)
            {
                this.CalculatePortraitSize(width, height);
                this.CVWidth = (int)this.PortraitWidth;
                this.CVHeight = (int)this.PortraitHeight;
            }
            else
            {
                this.CalculateLandscapeSize(width, height);
                this.CVWidth = (int)this.LandscapeWidth;
                this.CVHeight = (int)this.LandscapeHeight;
            }
        }

        public void SetDefaultImage(object image)
        {
            var defaultImage = image as Bitmap;
            this.DefaultImage = defaultImage;
        }

        public void SetSelectedView(object selected_view)
        {
            this.SelectedView = selected_view as VideoView;
        }

        /// <summary>
        /// Only records the new orientation and raises the flag. The flag is read through
        /// bIsLayoutConfigurationChanged, and nothing here clears it.
        /// </summary>
        public void ConfigurationChanged(UIConstant.DeviceOrientation config)
        {
            this.LayoutConfigurationChange = true;
            this.Orientation = config;
        }

        public UIConstant.DeviceOrientation GetOrientation()
        {
            return this.Orientation;
        }

        public bool bIsLayoutConfigurationChanged()
        {
            return this.LayoutConfigurationChange;
        }

        public void PageChangeOrientation()
        {
        }

        /// <summary>
        /// The tile menu: Add for an empty tile; the other view mode, the display ratio and Remove
        /// for a tile that holds a channel.
        /// </summary>
        public void Show_CHWT_Popup()
        {
            DeletePopup();
            // The live page gets the same index, so the page it opens from Add knows which tile to
            // fill.
            Live.updatePopIndex(clickIdx);
            int idx = clickIdx;
            bool single = Live.CurSplitMode == UIConstant.SplitMode.Single_View;
            PopupStackLayout = new StackLayout { BackgroundColor = Xamarin.Forms.Color.White };
            if (GetChannelInfo(idx) == null)
            {
                AddPopupItem(AppStringResources.Add, () => DM.CallBookmarkListSelectionPage());
            }
            else
            {
                // Switching modes stops the current page's streams first. The page index is then
                // converted: a single-view page is a channel index, and its grid page is idx / 6.
                // For example, channel 8 goes to grid page 1. Going the other way, the tile index
                // becomes the single-view page.
                AddPopupItem(single ? AppStringResources.Multi_View : AppStringResources.Single_View, () =>
                {
                    StopPageStream(Live.CurrentPageIndex, true);
                    Live.SetSplit(single ? UIConstant.SplitMode.Multi_View : UIConstant.SplitMode.Single_View);
                    Live.CurrentPageIndex = single ? idx / Split_Mode : idx;
                    Live.updateCurrentPage();
                    Live.InitToolButtonPlaceByArcMenuTapped();
                });
                AddPopupItem(AppStringResources.Change_Ratio, () => ChangeDisplayRatio(idx));
                if (single)
                {
                    // The decode switch applies only to the single-view player. The grid players
                    // are built with hardware decoding always on.
                    AddPopupItem(GetChannelInfo(idx).isHardwareDecode ? AppStringResources.Change_Hard_Decode : AppStringResources.Change_Soft_Decode,
                        () => ChangeSingleViewDecodeType(idx));
                }
                AddPopupItem(AppStringResources.Remove, () =>
                {
                    // In single view the tile index is also the position in SV_VLCViewList, while
                    // grid tiles are found by Id.
                    VideoView view = single ? SV_VLCViewList[idx] : Get_VLCWT_ByIndex(idx);
                    // The handler is detached before Stop, so this player no longer reports end of
                    // stream to MediaEndReached.
                    view.MediaPlayer.EndReached -= MediaEndReached;
                    view.MediaPlayer.Stop();
                    view.SetBackground(ContextCompat.GetDrawable(this.AndroidContext, Resource.Drawable.draretia_logo_black));
                    RemoveStream(idx);
                });
            }
            AddPopupItem(AppStringResources.Cancel, () => { });
            // The menu is added at the top-left corner of the live layout and is 200 wide.
            Live.AddViewToLiveLayout(PopupStackLayout, 0, 0, 200, 50 * PopupStackLayout.Children.Count);
            // The container that shows the tiles holds the open menu, so the live page removes it with its tools.
            ((ValteTo.CustomControl.CustomViewContainer)((Xamarin.Forms.View)Live.CarouselItemList[Live.CurrentPageIndex].PageView).Parent).tapAndLongPressSelectionStack = PopupStackLayout;
        }

        /// <summary>
        /// Each button closes the menu before running its action, so an action that rebuilds the
        /// page or opens another menu starts with no menu on screen.
        /// </summary>
        private void AddPopupItem(string text, Action action)
        {
            var item = new Xamarin.Forms.Button { Text = text };
            item.Clicked += (s, e) =>
            {
                DeletePopup();
                action();
            };
            PopupStackLayout.Children.Add(item);
        }

        public void Show_CHWT_LongClick_Popup()
        {
        }

        private void Menu_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Switches the tile between the video's own ratio and the tile's, and replays it.
        /// </summary>
        public void ChangeDisplayRatio(int idx)
        {
            ChannelInfo chInfo = GetChannelInfo(idx);
            if (chInfo == null)
                return;
            // The choice is saved before replaying, so the new ratio survives a restart.
            // updateViewPlayer reads the flag to choose between no forced ratio and the view's own
            // size.
            chInfo.isOriginalRatio = !chInfo.isOriginalRatio;
            DM.SaveChannelInfo(chInfo);
            updateViewPlayer(chInfo, idx);
        }

        /// <summary>
        /// In single view the channel index equals the page index, so StopSVStream(idx) stops this
        /// channel's player. updateViewPlayer sets EnableHardwareDecoding from the new flag before
        /// Play, and the stream restarts with the other decoder.
        /// </summary>
        public async void ChangeSingleViewDecodeType(int idx)
        {
            ChannelInfo chInfo = GetChannelInfo(idx);
            if (chInfo == null)
                return;
            chInfo.isHardwareDecode = !chInfo.isHardwareDecode;
            DM.SaveChannelInfo(chInfo);
            StopSVStream(idx, true);
            updateViewPlayer(chInfo, idx);
        }

        public void BackToMultiFromLandscapeSV()
        {
        }

        private void AdjustRTSPCLientsAndTask(int page_number)
        {
            //Unused In Android
        }

        public void RemovePage(int page_number)
        {
        }

        public void RemovePageStream(int page_number)
        {
        }
        public void Remove_CHTW_OnPage(int page_number)
        {
        }

        /// <summary>
        /// Clears the field, so a later menu starts fresh and the next DeletePopup passes null to
        /// the live page.
        /// </summary>
        private void DeletePopup()
        {
            Live.DeleteViewFromLiveLayout(PopupStackLayout);
            PopupStackLayout = null;
        }

        /// <summary>
        /// A tap does everything a long press does and then opens the menu.
        /// </summary>
        private void ChWT_Click(object sender, EventArgs e)
        {
            ChWT_LongClick(sender, e);
            updatePopMenu();
        }

        /// <summary>
        /// Records the tile Id as the menu index and marks the view as selected on the live page.
        /// </summary>
        private void ChWT_LongClick(object sender, EventArgs e)
        {
            VideoView chwt = (VideoView)sender;
            updatePopIndex(chwt.Id);
            Live.SetSelectedView(chwt);
        }

        /// <summary>
        /// Time of the last Down on a single view. It is static, so all touch listeners share it.
        /// </summary>
        private static DateTime longClickTimer;

        /// <summary>
        /// Handles touch on a single-view video: tap, hold, pinch zoom between 1x and 6x, and pan
        /// while zoomed. Pressedmode is 0 when idle, 1 for one finger and 2 for a pinch. myTmpSize
        /// is the scale shown during a pinch, and it is copied into zoomScale when a finger lifts.
        /// shiftPosX and shiftPosY are the furthest the scaled view may move from centre.
        /// </summary>
        public class MyTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
        {
            private int Pressedmode;
            private float startDistance;
            private float myDistance;
            private float tmpInScale;

            private float shiftPosX;
            private float shiftPosY;
            private float originalPosX;
            private float originalPosY;
            private float scaleSize;
            private float myTmpSize;

            IChannelCollectionController PageController;
            /// <summary>
            /// Returns true for the actions it handles, so Android keeps sending the rest of the
            /// gesture to this view. Any other action returns false.
            /// </summary>
            public bool OnTouch(Android.Views.View v, MotionEvent e)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        // The hold timer starts here. A Move more than 500 ms later with one
                        // finger counts as a long press.
                        longClickTimer = DateTime.Now;
                        Pressedmode = 1;
                        startPoint.Set(e.GetX(0), e.GetY(0));
                        break;
                    case MotionEventActions.Pointer2Down:
                        // A second finger turns the gesture into a pinch measured from this
                        // starting distance.
                        Pressedmode = 2;
                        // Until a move changes it, the pinch keeps the current scale.
                        myTmpSize = zoomScale;
                        //計算兩隻手指的距離
                        startDistance = calDistance(e.GetX(0), e.GetY(0), e.GetX(1), e.GetY(1));
                        break;
                    case MotionEventActions.Up:
                        // Lifting the last finger either keeps the pinch's scale or, after a
                        // one-finger touch at 1x, counts as a tap and opens the menu, just as a
                        // grid tile's Click does.
                        if (Pressedmode == 2)
                        {
                            zoomScale = myTmpSize;
                            this.tmpInScale = 0;
                        }
                        else if (Pressedmode == 1)
                        {
                            if (zoomScale == 1)
                            {
                                // The shared controller is fetched here, because this listener is
                                // created without a reference to it.
                                PageController = DependencyService.Get<IChannelCollectionController>(DependencyFetchTarget.GlobalInstance).GetChannelCollectionControllerInstance((Xamarin.Forms.Application.Current as App).LiveViewInstanse);
                                VideoView chwt = (VideoView)v;
                                PageController.updatePopIndex(chwt.Id);
                                (Xamarin.Forms.Application.Current as App).LiveViewInstanse.SetSelectedView(chwt);
                                PageController.updatePopMenu();
                            }
                        }
                        Pressedmode = 0;
                        break;
                    // Whichever finger lifts first ends the pinch. Pressedmode returns to 0, so
                    // the remaining finger does not pan until a new Down.
                    case MotionEventActions.PointerUp:
                        if (Pressedmode == 2)
                        {
                            zoomScale = myTmpSize;
                            this.tmpInScale = 0;
                        }
                        Pressedmode = 0;
                        break;
                    case MotionEventActions.Pointer2Up:
                        if (Pressedmode == 2)
                        {
                            zoomScale = myTmpSize;
                            this.tmpInScale = 0;
                        }
                        Pressedmode = 0;
                        break;
                    case MotionEventActions.Move:
                        if (Pressedmode == 1)
                        {
                            if (zoomScale == 1)
                            {
                                if (((DateTime.Now) - longClickTimer).TotalMilliseconds > 500)
                                {//Long Click Action
                                    // Pressedmode is reset below, so one hold opens the menu once.
                                    // A later Move cannot open it again until a new Down.
                                    isLongClickAction = true;
                                    PageController = DependencyService.Get<IChannelCollectionController>(DependencyFetchTarget.GlobalInstance).GetChannelCollectionControllerInstance((Xamarin.Forms.Application.Current as App).LiveViewInstanse);
                                    VideoView chwt = (VideoView)v;
                                    PageController.updatePopIndex(chwt.Id);
                                    (Xamarin.Forms.Application.Current as App).LiveViewInstanse.SetSelectedView(chwt);
                                    PageController.updatePopMenu();
                                    Pressedmode = 0;
                                }
                            }
                            else if (zoomScale > 1)
                            {
                                // The event's points are the view's own, and the view moves with
                                // each pan, so the offset from the Down point is the move since the
                                // last event.
                                var movex = e.GetX(0) - startPoint.X;
                                var movey = e.GetY(0) - startPoint.Y;

                                // A move is applied only while the new offset stays within plus or
                                // minus shiftPos. For example, at 2x on a 1080-wide view,
                                // shiftPosX = (2 - 1) * 1080 / 2 = 540. A step that would cross
                                // that limit is dropped rather than clamped.
                                if (movex > 0)
                                {//往右移
                                    if ((originalPosX + movex) <= shiftPosX)
                                    {
                                        //shift
                                        this.originalPosX += movex;
                                        v.SetX(this.originalPosX);
                                        System.Diagnostics.Debug.WriteLine("測試設置X到最大" + originalPosX);
                                    }
                                }
                                else
                                {//往左移
                                    if ((originalPosX + movex) >= (-1 * shiftPosX))
                                    {
                                        //shift
                                        this.originalPosX += movex;
                                        v.SetX(this.originalPosX);
                                        System.Diagnostics.Debug.WriteLine("測試設置X到最小" + originalPosX);
                                    }
                                }

                                if (movey > 0)
                                {
                                    if ((originalPosY + movey) <= shiftPosY)
                                    {
                                        //shift
                                        this.originalPosY += movey;
                                        v.SetY(this.originalPosY);
                                        System.Diagnostics.Debug.WriteLine("測試設置Y到最大" + originalPosY);
                                    }
                                }
                                else
                                {
                                    if ((originalPosY + movey) >= (-1 * shiftPosY))
                                    {
                                        //shift
                                        this.originalPosY += movey;
                                        v.SetY(this.originalPosY);
                                        System.Diagnostics.Debug.WriteLine("測試設置Y到最小" + originalPosY);
                                    }
                                }
                            }
                        }
                        else if (Pressedmode == 2)
                        {
                            //计算两个手指间的距离
                            myDistance = calDistance(e.GetX(0), e.GetY(0), e.GetX(1), e.GetY(1));
                            //放大
                            if (myDistance > startDistance && myDistance > tmpInScale)
                            {
                                tmpInScale = myDistance;
                                scaleSize = (myDistance - startDistance) / startDistance;

                                //模拟超出屏幕的话没有效果
                                if ((zoomScale + scaleSize <= maxScale)
                                  && ((zoomScale + scaleSize) > 1))
                                {
                                    myTmpSize = zoomScale + scaleSize;
                                    v.ScaleX = myTmpSize;
                                    v.ScaleY = myTmpSize;

                                    //設定可平移的範圍X, Y
                                    shiftPosX = (myTmpSize - 1) * v.Width / 2;
                                    shiftPosY = (myTmpSize - 1) * v.Height / 2;

                                    (Xamarin.Forms.Application.Current as App).LiveViewInstanse.UpdateZoomString(myTmpSize);
                                    (Xamarin.Forms.Application.Current as App).LiveViewInstanse.SetCarouselPageEnabled(false);
                                }
                            }
                            //缩小
                            else if (myDistance < startDistance)
                            {
                                // Shrinking uses the same ratio. For example, a start of 200, now
                                // 150, gives 0.25 taken off zoomScale.
                                scaleSize = (startDistance - myDistance) / startDistance;
                                //smaller then original size
                                if ((zoomScale - scaleSize > 1) && ((zoomScale - scaleSize) <= maxScale))
                                {
                                    myTmpSize = zoomScale - scaleSize;

                                    v.ScaleX = myTmpSize;
                                    v.ScaleY = myTmpSize;

                                    //設定可平移的範圍X, Y
                                    shiftPosX = (myTmpSize - 1) * v.Width / 2;
                                    shiftPosY = (myTmpSize - 1) * v.Height / 2;
                                    //縮小也要調整目前的位置
                                    if (shiftPosX < originalPosX)
                                    {
                                        v.SetX(shiftPosX / 2);
                                    }
                                    else if ((-1 * shiftPosX) > originalPosX)
                                    {
                                        v.SetX(-1 * shiftPosX / 2);
                                    }

                                    if (shiftPosY < originalPosY)
                                    {
                                        v.SetY(shiftPosY / 2);
                                    }
                                    else if ((-1 * shiftPosY) > originalPosY)
                                    {
                                        v.SetY(-1 * shiftPosY / 2);
                                    }
                                    (Xamarin.Forms.Application.Current as App).LiveViewInstanse.UpdateZoomString(myTmpSize);
                                    (Xamarin.Forms.Application.Current as App).LiveViewInstanse.SetCarouselPageEnabled(false);
                                }
                                else
                                {
                                    // A pinch that would reach 1x or less resets everything to the
                                    // unzoomed state and lets the carousel page again.
                                    v.ScaleX = 1f;
                                    v.ScaleY = 1f;
                                    v.SetX(0);
                                    v.SetY(0);
                                    //還原
                                    originalPosX = 0;
                                    originalPosY = 0;
                                    shiftPosX = 0;
                                    shiftPosY = 0;
                                    zoomScale = 1;
                                    myTmpSize = 1;
                                    (Xamarin.Forms.Application.Current as App).LiveViewInstanse.UpdateZoomString(1f);
                                    (Xamarin.Forms.Application.Current as App).LiveViewInstanse.SetCarouselPageEnabled(true);

                                }
                            }

                        }
                        break;
                    default:
                        return false;
                }
                return true;
            }

            /**
             * 计算两点之间的距离
             */
            public float calDistance(float startX, float startY, float moveX, float moveY)
            {
                return (float)Math.Sqrt(Math.Pow((moveX - startX), 2) + Math.Pow((moveY - startY), 2));
            }

            private Android.Graphics.PointF startPoint = new Android.Graphics.PointF();
            private int maxScale = 6;
            private float zoomScale = 1;
        }
        internal class MenuDismissListener : Java.Lang.Object, PopupMenu.IOnDismissListener
        {
            public void OnDismiss(PopupMenu menu)
            {
            }
        }

        /// <summary>
        /// Sets the tile index that Show_CHWT_Popup and ConnectStreaming act on.
        /// </summary>
        public void updatePopIndex(int idx)
        {
            this.clickIdx = idx;
        }
        public void updatePopMenu()
        {
            Show_CHWT_Popup();
        }

        private int clickIdx;
        private static bool isLongClickAction = false;

        public PopupMenu ChannelViewMenu;

        /// <summary>
        /// Does nothing in this class.
        /// </summary>
        public void OnActivityResult(ChannelSelectionResult result, bool IsLive, IPageOperationCallback callback)
        {
        }

        public void ReconnectStream(int page_number, int chIdx)
        {
        }

        public void ReconnectSVStream(int chIdx)
        {
        }

        public bool ConnectStreamByChannel(ChannelInfo chInfo, bool InLiveView, bool select_all)
        {
            return true;
        }

        /// <summary>
        /// Replays the view whose Id is obj after a one-second pause, using whatever channel is
        /// mapped to it then. obj must be a boxed int. The call blocks the thread it runs on for
        /// that second.
        /// </summary>
        public void ThreadProc(Object obj)
        {
            Thread.Sleep(1000);
            int selected_view_id = (int)obj;
            ChannelInfo chInfo = this.GetChannelInfo(selected_view_id);
            updateViewPlayer(chInfo, selected_view_id);
        }

        /// <summary>
        /// A stream that ends or cannot be reached shows a single alert on the UI thread. Further
        /// ends are ignored until LivePageStream or LiveLSVPageStream clears the flag.
        /// </summary>
        public void MediaEndReached(object sender, EventArgs e)
        {
            if (!disconnectMSGShow)
            {
                disconnectMSGShow = true;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    showDisconnectMSG();
                });
            }
        }

        public async void showDisconnectMSG()
        {
            //need show dialog
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", AppStringResources.Stream_cannot_connect, AppStringResources.OK);
        }

        /// <summary>
        /// The player is detached from the view before disposal, and the Dispose runs on a
        /// thread-pool task, not on the calling thread.
        /// </summary>
        private void workaroundDisposePlayer(VideoView myView)
        {
            var toDispose = myView.MediaPlayer;
            myView.MediaPlayer = null;
            Task.Run(() =>
            {
                toDispose?.Dispose();
            });
        }

        /// <summary>
        /// Starts channel chInfo in the view with Id viewID. The mode is chosen by the live page's
        /// current split mode: a grid tile is looked up in VLCViewList, and a single view in
        /// SV_VLCViewList. The method is async void, so callers cannot await it. Its steps and
        /// delays run on after the caller returns, and an exception inside the try is caught and
        /// dropped here.
        /// </summary>
        public async void updateViewPlayer(ChannelInfo chInfo, int viewID)
        {
            string StreamTypeStr;
            // StreamType 0 asks for the "M" stream, and any other value asks for "D".
            if (chInfo.StreamType == 0)
            {
                StreamTypeStr = "M";
            }
            else
            {
                StreamTypeStr = "D";
            }

            var ip = "";
            ip = getaddressfromdomain(chInfo.SiteIP);
            string VIDEO_URL = @"rtsp://" + ip +
                    ":" + chInfo.Rtsp_Port + "/live?ch=" + chInfo.ChInSite + "&stype=" + StreamTypeStr;
            // Credentials go to LibVLC as media options rather than in the URL. The stored
            // password is decrypted just for this.
            string USER_STR = @":rtsp-user=" + chInfo.Account;
            string Decrypted_Password = ((App)Xamarin.Forms.Application.Current).GetDatabase().AesDecrypt(chInfo.Password, XMSHttpCommand.EncryptionKey);
            string PASSWORD_STR = @"" + ":rtsp-pwd=" + Decrypted_Password;

            Media _media = null;

            try
            {
                if (this.Live.CurSplitMode == UIConstant.SplitMode.Multi_View)
                {
                    // Removing the logo background lets the video surface show.
                    this.VLCViewList[viewID].SetBackground(null);
                    this.LoadingViewList[viewID].Show();
                    this.VLCViewList[viewID].MediaPlayer.Mute = true;

                    if (chInfo.isOriginalRatio)
                    {
                        // A null ratio lets the video keep its own shape. Otherwise the ratio is
                        // forced to the tile's pixel size, for example "540:500", so the picture
                        // fills the tile.
                        this.VLCViewList[viewID].MediaPlayer.AspectRatio = null;
                    }
                    else
                    {
                        this.VLCViewList[viewID].MediaPlayer.AspectRatio =
                        this.VLCViewList[viewID].Width + ":" + this.VLCViewList[viewID].Height;
                    }
                    // 1500 ms of network buffering for the RTSP stream.
                    this.VLCViewList[viewID].MediaPlayer.NetworkCaching = 1500;

                    _media = new Media(this.Live._libvlc, VIDEO_URL, FromType.FromLocation);
                    _media.AddOption(USER_STR);
                    _media.AddOption(PASSWORD_STR);
                    _media.AddOption(":no-audio");
                    // Removing before adding keeps exactly one subscription however often the tile
                    // is replayed.
                    this.VLCViewList[viewID].MediaPlayer.EndReached -= MediaEndReached;
                    this.VLCViewList[viewID].MediaPlayer.EndReached += MediaEndReached;

                    this.VLCViewList[viewID].MediaPlayer.SetAudioTrack(-1);
                    // A channel flagged isConnectInValid keeps its spinner for the usual 800 ms
                    // but is never played.
                    if (!chInfo.isConnectInValid)
                    {
                        this.VLCViewList[viewID].MediaPlayer.Play(_media);
                        // After Play the player is given time to start before its settings are
                        // applied: 1300 ms for the "M" stream and 500 ms for others. Scale 0 fits
                        // the video to the view, and the marquee shows the channel title.
                        if(chInfo.StreamType == 0)
                            await Task.Delay(1300);
                        else
                            await Task.Delay(500);
                        this.VLCViewList[viewID].MediaPlayer.Mute = true;
                        this.VLCViewList[viewID].MediaPlayer.Scale = 0;
                        this.VLCViewList[viewID].MediaPlayer.SetMarqueeInt(VideoMarqueeOption.Enable, 1);
                        this.VLCViewList[viewID].MediaPlayer.SetMarqueeString(VideoMarqueeOption.Text, chInfo.Title);
                    }
                    // The spinner stays up 800 ms more. A tile that plays type 0, for example,
                    // shows it for about 2100 ms in total.
                    await Task.Delay(800);
                    //Hide Loading
                    this.LoadingViewList[viewID].Hide();
                }
                else
                {
                    //Clear IMage
                    this.SV_VLCViewList[viewID].SetBackground(null);
                    await Task.Delay(500);

                    this.SV_LoadingViewList[viewID].Show();


                    // Decoding follows the channel's saved choice, which
                    // ChangeSingleViewDecodeType toggles.
                    if (chInfo.isHardwareDecode)
                    {
                        this.SV_VLCViewList[viewID].MediaPlayer.EnableHardwareDecoding = true;
                    }
                    else
                    {
                        this.SV_VLCViewList[viewID].MediaPlayer.EnableHardwareDecoding = false;
                    }
                    if (chInfo.isOriginalRatio)
                    {
                        this.SV_VLCViewList[viewID].MediaPlayer.AspectRatio = null;
                    }
                    else
                    {
                        // The forced ratio matches the view size set in SingleViewChannelViewInit.
                        // For example, 1080 x 1500 in portrait gives "1079:900".
                        if (Live.AppOrientation == UIConstant.DeviceOrientation.Portrait)
                        {
                            this.SV_VLCViewList[viewID].MediaPlayer.AspectRatio = (OriginWidth - 1) + ":" + (OriginHeight * 3 / 5);
                        }
                        else
                        {
                            this.SV_VLCViewList[viewID].MediaPlayer.AspectRatio = OriginWidth + ":" + OriginHeight;
                        }
                    }
                    this.SV_VLCViewList[viewID].MediaPlayer.NetworkCaching = 1500;

                    _media = new Media(this.Live._libvlc, VIDEO_URL, FromType.FromLocation);
                    _media.AddOption(USER_STR);
                    _media.AddOption(PASSWORD_STR);
                    // The clock-synchro option is passed only for the single view. The grid tiles
                    // are given :no-audio instead.
                    _media.AddOption(":clock-synchro=0");
                    this.SV_VLCViewList[viewID].MediaPlayer.EndReached -= MediaEndReached;
                    this.SV_VLCViewList[viewID].MediaPlayer.EndReached += MediaEndReached;
                    if (!chInfo.isConnectInValid)
                    {
                        this.SV_VLCViewList[viewID].MediaPlayer.Play(_media);

                        if (chInfo.StreamType == 0)
                            await Task.Delay(1000);
                        else
                            await Task.Delay(500);
                        // Only the single view can play sound, and it follows the channel's audio
                        // setting.
                        if (!chInfo.isAudioEnabled)
                        {
                            this.SV_VLCViewList[viewID].MediaPlayer.Mute = true;
                        }
                        else
                        {
                            this.SV_VLCViewList[viewID].MediaPlayer.Mute = false;
                        }
                        this.SV_VLCViewList[viewID].MediaPlayer.Scale = 0;
                        this.SV_VLCViewList[viewID].MediaPlayer.SetMarqueeInt(VideoMarqueeOption.Enable, 1);
                        this.SV_VLCViewList[viewID].MediaPlayer.SetMarqueeString(VideoMarqueeOption.Text, chInfo.Title);
                    }
                    await Task.Delay(800);

                    //Hide Loading
                    this.SV_LoadingViewList[viewID].Hide();
                }
            }
            catch(Exception e)
            {
            }
            // The player keeps its own hold on the media it plays.
            _media?.Dispose();
        }

        /// <summary>
        /// Maps the channel to the tile in clickIdx and, in the live view, saves it. Dictionary.Add
        /// throws if that tile already holds a channel, so the tile is expected to be empty, which
        /// is the only case where the menu offers Add.
        /// </summary>
        public void ConnectStreaming(ChannelInfo chInfo, bool InLiveView, bool select_all)
        {
            chInfo.DisplayIndex = clickIdx;
            if (InLiveView)
            {
                ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.LiveViewInfoMap.Add(clickIdx, chInfo);
                ((App)Xamarin.Forms.Application.Current).GetDatabase().SaveChannelInfo(chInfo);
            }
            Live.updateCurrentPage();
        }

        /// <summary>
        /// An index with no channel is ignored. Otherwise the entry leaves both the map and the
        /// stored view list.
        /// </summary>
        public void RemoveStream(int idx)
        {
            if (DM.LiveViewInfoMap.ContainsKey(idx))
            {
                ChannelInfo chInfo = DM.LiveViewInfoMap[idx];
                DM.LiveViewInfoMap.Remove(idx);
                DM.DeleteFromDatabaseViewList(chInfo);
            }
        }

        /// <summary>
        /// Returns the channel mapped to a tile index, or null when the map is empty or the index
        /// is free. An entry that is not a cloud channel has its cloud cookie emptied before it is
        /// returned.
        /// </summary>
        public ChannelInfo GetChannelInfo(int chIdx)
        {
            Dictionary<int, ChannelInfo> tmpMap = ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.LiveViewInfoMap;
            //視圖中沒有任何項目
            if (tmpMap.Count == 0)
            {
                return null;
            }
            if (tmpMap.ContainsKey(chIdx))
            {
                //cloud logout
                if (!tmpMap[chIdx].isCloud)
                {
                    tmpMap[chIdx].isCloud = false;
                    tmpMap[chIdx].CloudCookie = "";
                }
            }
            else
            {
                return null;
            }

            return tmpMap[chIdx];
        }

        /// <summary>
        /// Finds a grid tile by Id rather than by list position, and returns null when no tile has
        /// that Id.
        /// </summary>
        public VideoView Get_VLCWT_ByIndex(int idx)
        {
            return VLCViewList.FirstOrDefault(chwt => chwt.Id == idx);
        }
        /// <summary>
        /// Starts every tile on the current page that has a channel and is not already playing, so
        /// calling it again does not restart running streams. In grid mode, page 1 with 12 views
        /// covers positions 6 to 11. The upper bound is capped by the list size, so a short list
        /// gives a shorter range.
        /// </summary>
        public async void LivePageStream()
        {
            DeviceManager DM = ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse;
            int factor = this.Live.CurSplitMode == UIConstant.SplitMode.Single_View ? 1 : Split_Mode;
            int max = Math.Min((this.Live.CurrentPageIndex + 1) * factor, this.VLCViewList.Count);

            // Clears the alert guard, so a failure on this page can show its own disconnect
            // message.
            disconnectMSGShow = false;
            await Task.Delay(200);

            List<VideoView> ProcessList = this.VLCViewList;
            try
            {
                for (var i = this.Live.CurrentPageIndex * factor; i < max; i++)
                {
                    var p = ProcessList[i];
                    var chInfo = GetChannelInfo(p.Id);
                    if (p.MediaPlayer.IsPlaying)
                        continue;
                    if (chInfo != null)
                    {
                            // updateViewPlayer is not awaited, so the starts overlap, 50 ms apart.
                            updateViewPlayer(chInfo, p.Id);
                    }
                    await Task.Delay(50);
                }
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Starts the single view of the current page, if that page exists. It also selects the
        /// view, which DomeMoveActionByXY needs.
        /// </summary>
        public async void LiveLSVPageStream()
        {
            if (this.Live.CurrentPageIndex >= this.SV_VLCViewList.Count)
                return;
            disconnectMSGShow = false;
            var p = this.SV_VLCViewList[this.Live.CurrentPageIndex];
            SetSelectedView(p);
            var chInfo = GetChannelInfo(p.Id);
            if (chInfo != null)
            {
                updateViewPlayer(chInfo, p.Id);
                await Task.Delay(150);
            }
        }
        /// <summary>
        /// Stops the given page in whichever mode the live page is in now, so it must be called
        /// before the mode is switched.
        /// </summary>
        public void StopPageStream(int page_index, bool IsLIve)
        {
            if (this.Live.CurSplitMode == UIConstant.SplitMode.Single_View)
                StopSVStream(page_index, true);
            else
                StopMultiPageStream(page_index, true);
        }
        /// <summary>
        /// An index past the end, or a player that is not playing, is left alone. Otherwise the end
        /// handler is removed, the player stopped and the logo shown again.
        /// </summary>
        public void StopSVStream(int page_index, bool IsLive)
        {
            if (page_index >= this.SV_VLCViewList.Count)
                return;
            var p = this.SV_VLCViewList[page_index];
            if (p != null && p.MediaPlayer.IsPlaying)
            {
                p.MediaPlayer.EndReached -= MediaEndReached;
                p.MediaPlayer.Stop();
                p.SetBackground(ContextCompat.GetDrawable(this.AndroidContext, Resource.Drawable.draretia_logo_black));
            }
        }
        public void StopMultiPageStream(int page_index, bool IsLive)
        {
            // A grid page holds Split_Mode tiles, whichever mode the live view has switched to.
            int factor;
            factor = Split_Mode;
            // For example, page 2 covers tiles 12 to 17, cut to the list size.
            int max = Math.Min((page_index + 1) * factor, this.VLCViewList.Count);

            for (var i = page_index * factor; i < max; i++)
                StopTileStream(i);
        }
        /// <summary>
        /// Stops a grid tile's stream and shows the logo in it.
        /// </summary>
        public void StopTileStream(int idx)
        {
            var p = Get_VLCWT_ByIndex(idx);
            if (p != null && p.MediaPlayer.IsPlaying)
            {
                p.MediaPlayer.EndReached -= MediaEndReached;
                p.MediaPlayer.Stop();
                p.SetBackground(ContextCompat.GetDrawable(this.AndroidContext, Resource.Drawable.draretia_logo_black));
            }
        }
        public async void SwitchStream()
        {

        }

        public async void SwitchAudio()
        {

        }

        public async void ConnectAllChannel(IPageOperationCallback callback)
        {

        }

        public void DisconnectAllChannelInSite()
        {

        }

        public void RemoveAllChannelInSite()
        {
        }

        /// <summary>
        /// Sends a move at xPos, yPos to the camera of the selected view's channel. It does nothing
        /// if no channel is mapped to that view.
        /// </summary>
        public void DomeMoveActionByXY(int xPos, int yPos)
        {
            ChannelInfo chInfo = GetChannelInfo(this.SelectedView.Id);
            if (chInfo != null)
            {
                ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.DomeMoveAction(chInfo.BookmarkID, chInfo.ChInSite, xPos, yPos);
            }
        }
        /// <summary>
        /// Uses the current page index as the channel index, which matches the tile Ids in single
        /// view.
        /// </summary>
        public void DomeAction(UIConstant.PTZDomeAction action)
        {
            ChannelInfo chInfo = GetChannelInfo(Live.CurrentPageIndex);
            if (chInfo != null)
            {
                ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.DomeAction(action, chInfo.BookmarkID, chInfo.ChInSite);
            }
        }

        /// <summary>
        /// When write-external-storage is already granted, it picks a Pictures folder and lets the
        /// live page take the snapshot. Above API 28 this is the app's own Pictures directory, and
        /// otherwise a fixed subfolder of the public Pictures directory. When it is not granted, it
        /// raises the app's GrantingPermission flag and asks with request code 0, and no snapshot
        /// is taken on that path.
        /// </summary>
        public async System.Threading.Tasks.Task GetPermissionAsync(UIConstant.AndroidPermission permission)
        {
            // Check for existing permission
            if (this.AndroidContext.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted)
            {
                string Snapshot_Folder_Path;
                if ((int)Android.OS.Build.VERSION.SdkInt > 28)
                {
                    Snapshot_Folder_Path = this.AndroidContext.GetExternalFilesDir(Android.OS.Environment.DirectoryPictures).AbsolutePath;
                }
                else {
                    Snapshot_Folder_Path = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath + "/DRARETIA";
                }
                Live.DoSnapShotAfterCheckingPermission(Snapshot_Folder_Path);
                return;
            }

            // Prompts the user for permission.
            ((App)Xamarin.Forms.Application.Current).GrantingPermission = true;
            string[] PermissionsStorage =
            {
                Android.Manifest.Permission.WriteExternalStorage
            };

            var requestStoragePermissions = 0;
            ((Android.App.Activity)Xamarin.Forms.Forms.Context).RequestPermissions(PermissionsStorage, requestStoragePermissions);

        }

        /// <summary>
        /// Refuses with an alert when the current channel uses hardware decoding. Otherwise, from
        /// API 23 up the runtime permission check decides the folder. Below that, the live page
        /// gets an empty path.
        /// </summary>
        public async void DoSnapShotAndroid()//ChannelCollectionController
        {
            ChannelInfo chInfo = GetChannelInfo(Live.CurrentPageIndex);
            if (chInfo != null)
            {
                if (chInfo.isHardwareDecode)//Open HW Acceleration
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", AppStringResources.Snapshot_Encode_Error, AppStringResources.OK);
                    return;
                }
            }
            //Android 6.0 (Version code 23) or above, we need to ask for this permission on run-time
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
            {
                await GetPermissionAsync(UIConstant.AndroidPermission.EXTERNAL_STORAGE);
            }
            else
            {
                Live.DoSnapShotAfterCheckingPermission("");
            }
        }

        /// <summary>
        /// Once the storage permission is granted, the check passes and LiveViewPage takes the
        /// snapshot.
        /// </summary>
        public async void DoSnapShotAfterCheckingPermission()
        {
            await GetPermissionAsync(UIConstant.AndroidPermission.EXTERNAL_STORAGE);
        }

        /// <summary>
        /// Each carousel item becomes a stack control whose content is bound to the item's
        /// PageView, which the page builders set.
        /// </summary>
        public DataTemplate GetChannelCollectionDataTemplate()
        {
            return new DataTemplate(() =>
            {
                Droid.Android_Control.ChannelViewCollectionStackLayout chWTCarousel = new Droid.Android_Control.ChannelViewCollectionStackLayout();
                chWTCarousel.SetBinding(Android_Control.ChannelViewCollectionStackLayout.CollectionViewProperty, "PageView");
                return chWTCarousel;
            });
        }
        public void ClearLiveViewLayout()//ChannelCollectionController
        {
            throw new NotSupportedException();
        }

        public void InitFirstPage(ChannelViewTemplateItem item)//ChannelCollectionController
        {
        }

        /// <summary>
        /// Releases every single-view player and view and its spinners, then empties the lists, so
        /// SingleViewChannelViewInit can start again from page 0.
        /// </summary>
        public void ClearSVList()
        {
            if (this.SV_VLCViewList != null)
            {
                for (int i = 0; i < this.SV_VLCViewList.Count; i++)
                {
                    // The player is detached and disposed off-thread first, and only then is the
                    // view itself disposed.
                    workaroundDisposePlayer(this.SV_VLCViewList[i]);
                    this.SV_VLCViewList[i].Dispose();
                }
                this.SV_VLCViewList.Clear();
            }
            if (this.SV_LoadingViewList != null)
            {
                for (int i = 0; i < this.SV_LoadingViewList.Count; i++)
                {
                    this.SV_LoadingViewList[i].Dispose();
                }
                this.SV_LoadingViewList.Clear();
            }
        }

        /// <summary>
        /// Does the same for the grid, and VLCViewList positions restart at 0 for the next
        /// MultiViewChannelCollectionInit.
        /// </summary>
        public void clearVLCViewList()
        {
            if (this.VLCViewList != null)
            {
                for (int i = 0; i < VLCViewList.Count; i++)
                {
                    workaroundDisposePlayer(VLCViewList[i]);
                    VLCViewList[i].Dispose();
                }
                VLCViewList.Clear();
            }
            if (LoadingViewList != null)
            {
                for (int i = 0; i < this.LoadingViewList.Count; i++)
                {
                    this.LoadingViewList[i].Dispose();
                }
                this.LoadingViewList.Clear();
            }
        }

        /// <summary>
        /// Same binding as GetChannelCollectionDataTemplate, but each item uses the grid control.
        /// </summary>
        public DataTemplate GetChannelCollectionDataTemplate_Grid()
        {
            return new DataTemplate(() =>
            {
                ChannelViewCollectionGrid chWTCarousel = new ChannelViewCollectionGrid();
                chWTCarousel.SetBinding(ChannelViewCollectionGrid.CollectionViewProperty, "PageView");
                return chWTCarousel;
            });
        }

        public void UpdateTwoWayAudio(bool status, string address, string account, string password)
        {
            string Decrypted_Password = ((App)Xamarin.Forms.Application.Current).GetDatabase().AesDecrypt(password, XMSHttpCommand.EncryptionKey);
        }

        
        public void RemoveStream_IOS(int chIndex)//ChannelCollectionController
        {
            throw new NotSupportedException();
        }

        public void Clear_MenuLayerList()//ChannelCollectionController
        {
            throw new NotSupportedException();
        }

        public double GetHeight_iOS()//ChannelCollectionController
        {
            throw new NotSupportedException();
        }

        public void DoSnapShotIOS()
        {
            throw new NotSupportedException();
        }

        public async void DoAfterSleep()
        {

        }

        /// <summary>
        /// Returns the Android ID from the secure settings, not a network hardware address.
        /// </summary>
        public string GetDeviceMAC()//ChannelCollectionController
        {
            return Android.Provider.Settings.Secure.GetString(Xamarin.Forms.Forms.Context.ContentResolver,Android.Provider.Settings.Secure.AndroidId);
        }
    }
}
