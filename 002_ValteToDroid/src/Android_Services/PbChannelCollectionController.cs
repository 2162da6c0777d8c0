/*
 * Implements the playback channel controller for Android and is registered with DependencyService.
 * InitPbChannelCollectionController stores the callback and page and creates the tile lists.
 * SetAndroidContext and SetDimension must come before a collections view is added.
 * AddPbChannelCollectionsView disposes old players and builds the multi-view grid of LibVLC tiles,
 * and SingleViewChannelViewInit builds one full-size tile. updateViewPlayer resolves the host,
 * builds an RTSP playback URL and plays it into a tile of whichever view is shown, StopPageStream
 * stops all tiles, and tile clicks report the tile Id through the callback. A separate playback
 * clock is extrapolated from the last SetPbClock call for time display.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ValteTo.Interfaces;
using ValteTo.Views;
using ValteTo.Models;
using LibVLCSharp.Platforms.Android;
using LibVLCSharp.Shared;
using ValteTo.Droid.Android_Control;
using Android.Views;
using Com.Wang.Avi;
using Android.Graphics;
using ValteTo.Constants;
using ValteTo.Services;
using Android.Widget;
using ValteTo.Droid.Android_Handler;
using Xamarin.Essentials;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Plugin.Permissions;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Android.App;
using Android.Util;
using Android.Content;
using Android.Runtime;
using AndroidX.Core.Content;
using Xamarin.Forms.Platform.Android;
using VideoView = LibVLCSharp.Platforms.Android.VideoView;

[assembly: Dependency(typeof(ValteTo.Droid.Android_Services.PbChannelCollectionController))]

namespace ValteTo.Droid.Android_Services
{
    // PB related functions

    public class PbChannelCollectionController : IPbChannelCollectionController
    {
        IPbActionCallback PbActionCallback;
        /// <summary>
        /// Multi-view and single-view tiles. AddTile appends a tile and its loading spinner
        /// together, so each index here matches the same index in the spinner lists.
        /// </summary>
        List<VideoView> VLCViewList, SV_VLCViewList;
        List<TextView> SV_PBTimeLabelList;
        List<AVLoadingIndicatorView> LoadingViewList, SV_LoadingViewList;
        Bitmap DefaultImage;
        Context AndroidContext;
        PlaybackPage PB;
        DeviceManager DM;
        /// <summary>
        /// OriginWidth and OriginHeight are the full area from SetDimension and size the single
        /// tile. CVWidth and CVHeight are one grid cell, fixed when the grid is built.
        /// </summary>
        int OriginWidth, OriginHeight;
        int CVWidth, CVHeight;
        int LSWidth, LSHeight;
        private double PortraitWidth, PortraitHeight, LandscapeWidth, LandscapeHeight;
        /// <summary>
        /// Columns in the multi-view grid. With Split_Mode 6 and 2 columns, the tiles form 3 rows.
        /// </summary>
        private int Actual_Column = Split_Portrait_Column;
        private int Actual_Column_Landscape = 3;
        public const int Split_Mode = 6;
        public const int Split_Portrait_Column = 2;
        // C#17 CP
        // 即時回播時，重新進入，將控制權交給CP
        private bool isPBcp = false;
        public PopupMenu ChannelViewMenu;
        /// <summary>
        /// Created by the first AddTile and shared by every tile's MediaPlayer and by each Media
        /// built in updateViewPlayer.
        /// </summary>
        LibVLC _libvlc;
        PbChannelCollectionsView CollectionsView;
        StackLayout MultiViewLayout, SingleViewLayout;
        /// <summary>
        /// Chooses which tile and spinner lists updateViewPlayer indexes.
        /// </summary>
        bool isSingleView;
        // The playing clock: PbClockTime (Unix seconds) at PbClockSetAt, moving by PbClockSpeed.
        double PbClockTime, PbClockSpeed = 1;
        /// <summary>
        /// A PbClockDir of 0 runs the clock forward and any other value runs it backward.
        /// PbTimeZoneMinutes is added only when formatting the time.
        /// </summary>
        int PbClockDir, PbTimeZoneMinutes;
        /// <summary>
        /// Until SetPbClock is called, the clock counts from construction starting at time 0.
        /// </summary>
        DateTime PbClockSetAt = DateTime.UtcNow;

        private VideoView SelectedView { get; set; }
        public UIConstant.DeviceOrientation Orientation { get; set; }
        public bool LayoutConfigurationChange { get; set; }

        internal class PB_MenuDismissListener : Java.Lang.Object, PopupMenu.IOnDismissListener
        {
            public void OnDismiss(PopupMenu menu)
            {
            }
        }
        public string fixedforipv6(string inip)
        {
            if (inip.IndexOf(":") >= 0 && inip.IndexOf("[") != 0) //IPv6 && has not [ ]
            {
                return "[" + inip + "]";
            }
            return inip;
        }

        public bool JudgeIPv4Format(String strJudgeString)
        {
            bool blIsIPFormat = true;

            // The dots in the pattern are unescaped and match any character, so the split on '.'
            // below is what requires three real dots. For example, 1x2x3x4 passes the regex but
            // splits into one part and is rejected.
            Regex oRegexPattern = new Regex(@"^[0-9]{1,3}.[0-9]{1,3}.[0-9]{1,3}.[0-9]{1,3}$");
            if (oRegexPattern.IsMatch(strJudgeString))
            {
                //分解為數值判斷-開始
                String[] arrStrIPLongNumber = strJudgeString.Split('.');
                int intIPPointCount = arrStrIPLongNumber.Length - 1;

                if (3 == intIPPointCount)
                {
                    for (int i = 0; i < arrStrIPLongNumber.Length; i++)
                    {
                        if (Convert.ToInt32(arrStrIPLongNumber[i]) > 255)
                        {
                            blIsIPFormat = false;
                        }

                    }
                }
                else
                {
                    blIsIPFormat = false;
                }
                //分解為數值判斷-結束
            }
            else
            {
                blIsIPFormat = false;
            }

            return blIsIPFormat;
        }

        /// <summary>
        /// For names containing the DDNS suffix after position 0, it makes one HTTP request without
        /// following redirects. It then takes the host from the Location header of a 301 or 302
        /// response. Other names go through DNS, and when nothing usable comes back the input is
        /// returned unchanged.
        /// </summary>
        public String getaddressfromdomain(String domain)
        {
            if (domain.IndexOf("ddns.camddns.example") > 0)
            {
                var httpWebRequest = WebRequest.Create("http://" + domain) as HttpWebRequest;
                httpWebRequest.AllowAutoRedirect = false; // WE ONLY NEED THE FIRST RESPONSE
                using (var response = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.Redirect ||
                        response.StatusCode == HttpStatusCode.Moved)
                    {
                        var rd_addr = response.Headers["Location"];
                        rd_addr = rd_addr.Replace("http://", "").Replace("https://", "");
                        var rd_ip = "";
                        if (rd_addr.IndexOf("]") >= 0)  //ipv6
                        {
                            rd_ip = rd_addr.Substring(0, rd_addr.IndexOf("]") + 1);
                        }
                        else if (rd_addr.IndexOf(":") >= 0) //remove port
                        {
                            rd_ip = rd_addr.Substring(0, rd_addr.IndexOf(":"));
                        }
                        else if (rd_addr.IndexOf("/") >= 0) //remove path
                        {
                            rd_ip = rd_addr.Substring(0, rd_addr.IndexOf("/"));
                        }
                        else
                            rd_ip = rd_addr;
                        return rd_ip;
                    }
                }

                return domain;
            }
            //IPv6
            //Try to add [] to resolve IPv6 address
            IPAddress[] anIpAdd = null;
            try
            {
                // A bracketed name goes straight to GetHostAddresses and a dotted IPv4 string is
                // returned as is. Any other name is resolved and filtered to IPv4 addresses. If
                // that throws, GetHostAddresses is tried again without the filter, outside any
                // catch.
                if (domain.IndexOf("[") == 0 && domain.IndexOf("]") >= 0)  //already has [  ]
                    anIpAdd = Dns.GetHostAddresses(domain);
                else
                {
                    if (JudgeIPv4Format(domain)) //IPv4 address
                        return domain;

                    anIpAdd = Array.FindAll(Dns.GetHostEntry(domain).AddressList, a => a.AddressFamily == AddressFamily.InterNetwork);

                }
            }
            catch (Exception)
            {
                anIpAdd = Dns.GetHostAddresses(domain);
            }

            // The first address wins and an IPv6 result gets brackets. An empty result, such as a
            // host with only IPv6 addresses after the IPv4 filter, returns the name itself.
            if (anIpAdd != null && anIpAdd.Length > 0 && anIpAdd[0] != null)
                return fixedforipv6(anIpAdd[0].ToString());

            return domain;
        }
        /// <summary>
        /// Each new collections view takes over the tiles: the old ones are disposed and the
        /// multi-view tiles are built in it.
        /// </summary>
        public void AddPbChannelCollectionsView(PbChannelCollectionsView pccv)
        {
            // The reset must come first: it nulls MultiViewLayout, which makes the init below
            // build new tiles instead of reshowing old ones.
            ResetAllVars();
            CollectionsView = pccv;
            MultiViewChannelCollectionInit(0);
        }

        public void AddChannelViewToPage(PbChannelCollectionsView pccv)
        {

        }

        public void AddPage(int page_number)
        {

        }

        /// <summary>
        /// Builds the Split_Mode tiles once and shows them in the collections view.
        /// </summary>
        public void MultiViewChannelCollectionInit(int page_number)
        {
            // Without a context or a collections view, nothing is built and nothing is reported.
            if (AndroidContext == null || CollectionsView == null)
                return;
            if (MultiViewLayout == null)
            {
                var _contentView = new FrameLayout(AndroidContext);
                for (int i = 0; i < Split_Mode; i++)
                {
                    // A trace with CVWidth 540, CVHeight 400 and 2 columns: tile 3 sits in column
                    // 1 and row 1, with margins 541 and 401 and a size of 539x400. The 1-pixel
                    // offsets leave black gaps between tiles. On page 0 the tile Ids 0 to 5 equal
                    // their list indices.
                    var param = new FrameLayout.LayoutParams(CVWidth - 1, CVHeight);
                    param.SetMargins((i % Actual_Column) * CVWidth + 1, CVHeight * (i / Actual_Column) + 1, 1, 1);
                    AddTile(_contentView, i + page_number * Split_Mode, param, VLCViewList, LoadingViewList);
                }
                _contentView.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(AndroidContext, Resource.Color.MobbBlack)));
                MultiViewLayout = new StackLayout();
                MultiViewLayout.Children.Add(_contentView);
            }
            // Once built, the grid is only reshown, and page_number no longer has any effect.
            isSingleView = false;
            CollectionsView.Content = MultiViewLayout;
        }

        /// <summary>
        /// Builds the one single-view tile once (Id page_number) and shows it.
        /// </summary>
        public void SingleViewChannelViewInit(int page_number)
        {
            if (AndroidContext == null || CollectionsView == null)
                return;
            if (SingleViewLayout == null)
            {
                var contentView = new FrameLayout(AndroidContext);
                // The single tile gets Id page_number but sits at index 0 of the single-view
                // lists. updateViewPlayer therefore needs viewID 0 for it.
                AddTile(contentView, page_number, new FrameLayout.LayoutParams(OriginWidth - 1, OriginHeight), SV_VLCViewList, SV_LoadingViewList);
                SingleViewLayout = new StackLayout();
                SingleViewLayout.Children.Add(contentView);
            }
            isSingleView = true;
            CollectionsView.Content = SingleViewLayout;
        }

        /// <summary>
        /// Each tile owns its own MediaPlayer and shows the logo until playback starts. The 150x150
        /// spinner is added hidden and has no margins, so it sits at the frame's top-left corner.
        /// </summary>
        private void AddTile(FrameLayout layout, int id, FrameLayout.LayoutParams param, List<VideoView> views, List<AVLoadingIndicatorView> loadings)
        {
            if (_libvlc == null)
                _libvlc = new LibVLC();
            var _videoView = new VideoView(AndroidContext) { MediaPlayer = new MediaPlayer(_libvlc) };
            _videoView.Id = id;
            _videoView.SetBackground(ContextCompat.GetDrawable(AndroidContext, Resource.Drawable.draretia_logo_black));
            _videoView.Click += ChWT_Click;
            views.Add(_videoView);
            AVLoadingIndicatorView LoadingView = new AVLoadingIndicatorView(AndroidContext);
            LoadingView.SetIndicator("BallSpinFadeLoaderIndicator");
            LoadingView.Hide();
            loadings.Add(LoadingView);
            layout.AddView(_videoView, param);
            layout.AddView(LoadingView, new FrameLayout.LayoutParams(150, 150));
        }

        private void AddPageRTSPClients(int page_number)
        {
        }

        private void AddSVRTSPClients(int page_number)
        {
        }

        public void ConfigurationChanged(UIConstant.DeviceOrientation config)
        {
            
        }

        public IPbChannelCollectionController GetPbChannelCollectionControllerInstance()
        {
            return this;
        }

        public void InitPbChannelCollectionController(IPbActionCallback callback, PlaybackPage PB)
        {
            DM = ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse;
            this.PB = PB;
            PbActionCallback = callback;
            // The lists are created only on the first call. Later calls replace DM, the page and
            // the callback but keep the existing tiles.
            if (VLCViewList == null)
            {
                VLCViewList = new List<VideoView>();
                SV_VLCViewList = new List<VideoView>();
                LoadingViewList = new List<AVLoadingIndicatorView>();
                SV_LoadingViewList = new List<AVLoadingIndicatorView>();
            }
        }

        public void InitPages()
        {
            
        }

        public void StopStream(int viewIdx)
        {
            
        }

        /// <summary>
        /// Stops every tile, multi and single view alike, and puts the logo back.
        /// </summary>
        public void StopPageStream(int page_index)
        {
            // C#17 CP
            isPBcp = false;
            StopMultiPageStream(page_index);
            StopSVStream(page_index);
        }

        private void StopMultiPageStream(int page_index)
        {
            VLCViewList?.ForEach(StopStream);
        }

        private void StopSVStream(int page_index)
        {
            SV_VLCViewList?.ForEach(StopStream);
        }

        private void StopStream(VideoView p)
        {
            // Only players that have media are stopped and get the logo back; a tile that never
            // played already shows it.
            if (p.MediaPlayer != null && p.MediaPlayer.Media != null)
            {
                p.MediaPlayer.Stop();
                p.SetBackground(ContextCompat.GetDrawable(AndroidContext, Resource.Drawable.draretia_logo_black));
            }
        }
        
        public void NotExitPB()
        {
           // 即時回播時，重新進入，將控制權交給CP
            isPBcp = true;
        }

        public async void LivePageStream()
        {
           
        }

        public async void LiveSVPageStream()
        {
         
        }

        public void UpdatePBSpeedStatus(bool val)
        {

        }

        public void ThreadProc(Object obj)
        {

        }

        public void MediaEndReached(object sender, EventArgs e)
        {
            
        }

        private void workaroundDisposePlayer(VideoView myView)
        {
            // The player is detached from the view before disposal, and the Dispose call runs on a
            // thread-pool task rather than on the caller's thread.
            var toDispose = myView.MediaPlayer;
            myView.MediaPlayer = null;
            System.Threading.Tasks.Task.Run(() => toDispose?.Dispose());
        }

        /// <summary>
        /// Plays the channel's recording from the PB key's position in the tile viewID of the view
        /// shown (multi or single).
        /// </summary>
        public async void updateViewPlayer(ChannelInfo chInfo, int viewID, string pb_key)
        {
            List<VideoView> views = isSingleView ? SV_VLCViewList : VLCViewList;
            List<AVLoadingIndicatorView> loadings = isSingleView ? SV_LoadingViewList : LoadingViewList;
            // An out-of-range viewID is ignored. For example, while the single view is shown only
            // viewID 0 is accepted.
            if (viewID < 0 || viewID >= views.Count)
                return;
            string StreamTypeStr = chInfo.StreamType == 0 ? "M" : "D";
            string VIDEO_URL = @"rtsp://" + getaddressfromdomain(chInfo.SiteIP) + ":" + chInfo.Rtsp_Port +
                "/playback?ch=" + chInfo.ChInSite + "&stype=" + StreamTypeStr + "&pbkey=" + pb_key;
            // The stored password is decrypted with the shared key and, like the account, is
            // passed as an RTSP option rather than in the URL.
            string Decrypted_Password = ((App)Xamarin.Forms.Application.Current).GetDatabase().AesDecrypt(chInfo.Password, XMSHttpCommand.EncryptionKey);
            try
            {
                VideoView view = views[viewID];
                view.SetBackground(null);
                // The spinner shows for a fixed 800 ms whether or not the stream starts. Any
                // exception in this block is discarded, leaving the tile as it was at that point.
                loadings[viewID].Show();
                var _media = new Media(_libvlc, VIDEO_URL, FromType.FromLocation);
                _media.AddOption(":rtsp-user=" + chInfo.Account);
                _media.AddOption(":rtsp-pwd=" + Decrypted_Password);
                _media.AddOption(":no-audio");
                view.MediaPlayer.Mute = true;
                view.MediaPlayer.NetworkCaching = 1500;
                view.MediaPlayer.Play(_media);
                await System.Threading.Tasks.Task.Delay(800);
                loadings[viewID].Hide();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Adds the seconds to the UTC epoch, keeping fractions. For example, 86400 becomes
        /// 1970-01-02 00:00:00 with Kind Utc.
        /// </summary>
        public DateTime TimeStampToDateTime(double unixTimeStamp)
        {
            // Unix timestamp is seconds past epoch
            System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            dtDateTime = dtDateTime.AddSeconds(unixTimeStamp);
            return dtDateTime;
        }

        private void refreshPBTimeLable(int viewID)
        {
           
        }
       
        /// <summary>
        /// Records the anchor that GetPbClock extrapolates from; any later change of speed or
        /// direction must call this again.
        /// </summary>
        public void SetPbClock(double unixTime, int dir, double speed, int timeZoneMinutes)
        {
            PbClockTime = unixTime;
            PbClockDir = dir;
            PbClockSpeed = speed;
            PbTimeZoneMinutes = timeZoneMinutes;
            PbClockSetAt = DateTime.UtcNow;
        }

        public double GetPbClock()
        {
            // For example, set at 1000 with speed 2, three seconds later this returns 1006 with
            // dir 0 and 994 with any other dir.
            double elapsed = (DateTime.UtcNow - PbClockSetAt).TotalSeconds * PbClockSpeed;
            return PbClockTime + (PbClockDir == 0 ? elapsed : -elapsed);
        }

        /// <summary>
        /// The playing time in the recorder's time zone, e.g. "2026-12-14 05:00:07".
        /// </summary>
        public string getMultiViewTimeString()
        {
            // The clock is floored before the zone offset is added. For example, 1000.7 with zone
            // 480 gives 29800, which formats as 1970-01-01 08:16:40.
            return TimeStampToDateTime(Math.Floor(GetPbClock()) + PbTimeZoneMinutes * 60).ToString("yyyy-MM-dd HH:mm:ss");
        }

        public ChannelInfo PbGetChannelInfo()
        {
            // For a non-cloud bookmark this clears CloudCookie on the page's selected bookmark
            // itself, not only on the ChannelInfo built below.
            if (!PB.PbSelectedSite.IsCloud)
            {
                PB.PbSelectedSite.IsCloud = false;
                PB.PbSelectedSite.CloudCookie = "";
            }

            BookmarkData item = PB.PbSelectedSite;

            ChannelInfo chInfo = new ChannelInfo();
            chInfo.BookmarkID = item.ID;
            chInfo.Account = item.User;
            chInfo.Password = item.Password;
            chInfo.Rtsp_Port = Convert.ToInt32(item.RTSP_Port);
            chInfo.Http_Port = Convert.ToInt32(item.Port);
            chInfo.isCloud = item.IsCloud;
            chInfo.isOriginalRatio = false;
            chInfo.isAudioEnabled = false;

            // Cloud sites connect to the cloud service's host with the bookmark's cookie, and the
            // bookmark's Address is ignored. Other sites use Address with an empty cookie.
            if (item.IsCloud)
            {
                // Keeps only the text before the first ':' of the cloud address; the port comes
                // from CloudServerPort instead.
                chInfo.SiteIP = XMSHttpCommand.CloudServerAddress.Split(':')[0];
                chInfo.Rtsp_Port = XMSHttpCommand.CloudServerPort;
                chInfo.CloudCookie = item.CloudCookie;
            }
            else
            {
                chInfo.SiteIP = item.Address;
                chInfo.CloudCookie = "";
            }
            return chInfo;
        }
      
        public async void SwitchAudio()
        {
           
        }

        public void ResetSingleViewList()
        {
        
        }

        public void ResetMultiViewList()
        {
            
        }

        /// <summary>
        /// Disposes every tile and its player; the next collections view builds new ones.
        /// </summary>
        public void ResetAllVars() {
            // Lists that were never created before InitPbChannelCollectionController are skipped
            // by the null checks. Nulling both layouts makes the next init calls build fresh
            // tiles, and the view switches back to multi view.
            foreach (var list in new[] { VLCViewList, SV_VLCViewList })
            {
                list?.ForEach(workaroundDisposePlayer);
                list?.Clear();
            }
            LoadingViewList?.Clear();
            SV_LoadingViewList?.Clear();
            MultiViewLayout = null;
            SingleViewLayout = null;
            isSingleView = false;
        }

        public void OverloadListChangedEvent()
        {
            
        }

        public void PageChangeOrientation()
        {
            
        }

        public void RemovePage(int page_number)
        {
        }

        public void SetAndroidContext(object context)
        {
            // A value that is not a Context stores null, which makes both view-init methods return
            // early.
            AndroidContext = context as Context;
        }

        public void SetDefaultImage(object image)
        {
            Bitmap img = image as Bitmap;
            DefaultImage = img;
        }

        public void SetLandscapeDimension(int width,int height)
        {
        }

        /// <summary>
        /// For example, 1080x1200 gives grid cells of 540x400. This must run before the grid is
        /// built, because cell sizes are fixed into the tiles at build time.
        /// </summary>
        public void SetDimension(int width, int height)
        {
            OriginWidth = width;
            OriginHeight = height;
            CalculatePortraitSize(width, height);
            CVWidth = (int)PortraitWidth;
            CVHeight = (int)PortraitHeight;
        }

        private void CalculatePortraitSize(int width, int height)
        {
            // The integer division happens before the value is stored as a double, so a width of
            // 1081 gives 540. The height is divided by 3, the row count.
            PortraitWidth = width / Split_Portrait_Column;
            PortraitHeight = height / (Split_Mode / Split_Portrait_Column);
        }
        
        private void CalculateLandscapeSize(int width, int height)
        {
        }

        public void SetSelectedView(object selected_view)
        {
            
        }

        private void ChWT_Click(object sender, EventArgs e)
        {
            // Reports the tile's Id: the grid index on page 0, or the page_number given to
            // SingleViewChannelViewInit for the single tile.
            PbActionCallback?.OnPbViewSelected(((VideoView)sender).Id);
        }

        public void updatePopMenu()
        {
          
        }

        // Menu 開啟
        public void Show_PB_CHWT_Popup()
        {
            
        }

        // 點選 Menu Item
        private void Menu_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
         
        }

        // 改變螢幕比例
        public void ChangeDisplayRatio(int idx)
        {
            
        }

        public Xamarin.Forms.DataTemplate GetChannelCollectionDataTemplate()
        {
            // Each item gets a new stack layout bound one-way to the item's PageView property; the
            // grid version below does the same with a grid.
            return new Xamarin.Forms.DataTemplate(() =>
            {
                ChannelViewCollectionStackLayout CVC = new ChannelViewCollectionStackLayout();
                CVC.SetBinding(ChannelViewCollectionStackLayout.CollectionViewProperty, path: "PageView", mode: BindingMode.OneWay);
                return CVC;
            });
        }

        public Xamarin.Forms.DataTemplate GetChannelCollectionDataTemplate_Grid()
        {
            return new Xamarin.Forms.DataTemplate(() =>
            {
                ChannelViewCollectionGrid CVC = new ChannelViewCollectionGrid();
                CVC.SetBinding(ChannelViewCollectionGrid.CollectionViewProperty, path: "PageView", mode: BindingMode.OneWay);
                return CVC;
            });
        }

        public void SetChannelViewIndex(int page_number)
        {
        }

        public void EstablishConsistentConnection()
        {
           
        }

        public void StopConsistentConnection()
        {
           
        }

        public void UnLoadChWT_Clicked()
        {
           
        }

        public void LoadChWT_Clicked()
        {
           
        }

        public void BackToMultiFromLandscapeSV()
        {
            
        }
    }

    /// <summary>
    /// A LinearLayout registered under a fixed Java class name, which measures itself as a square.
    /// The constructors forward every standard Android view constructor, including the JNI handle
    /// form.
    /// </summary>
    [Register("com.esamsherif.formsjoystick.FormsJoystick.Droid.JoystickAndroidCustomControl.SquareLinearLayout")]
    class SquareLinearLayout : LinearLayout
    {
        public SquareLinearLayout(Context context) : base(context) { }
        public SquareLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SquareLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public SquareLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        public SquareLinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Uses the sizes in the measure specs whatever their mode, not the measured size. For
            // example, specs of 800 and 600 give 600x600.
            var width = Android.Views.View.MeasureSpec.GetSize(widthMeasureSpec);
            var height = Android.Views.View.MeasureSpec.GetSize(heightMeasureSpec);
            // get the smallest length
            var newLength = width > height ? height : width;
            SetMeasuredDimension(newLength, newLength);
        }
    }

}
