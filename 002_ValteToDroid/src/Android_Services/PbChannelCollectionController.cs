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
using VideoView = LibVLCSharp.Platforms.Android.VideoView;

[assembly: Dependency(typeof(ValteTo.Droid.Android_Services.PbChannelCollectionController))]

namespace ValteTo.Droid.Android_Services
{
    // PB related functions

    public class PbChannelCollectionController : IPbChannelCollectionController
    {
        /// <summary>
        /// The Android views, lists and sizes below are fields of this controller, and only
        /// InitPbChannelCollectionController and the two setters assign them here.
        /// </summary>
        IPbActionCallback PbActionCallback;
        List<VideoView> VLCViewList, SV_VLCViewList;
        List<TextView> SV_PBTimeLabelList;
        List<AVLoadingIndicatorView> LoadingViewList, SV_LoadingViewList;
        Bitmap DefaultImage;
        Context AndroidContext;
        PlaybackPage PB;
        DeviceManager DM;
        int OriginWidth, OriginHeight;
        int CVWidth, CVHeight;
        int LSWidth, LSHeight;
        private double PortraitWidth, PortraitHeight, LandscapeWidth, LandscapeHeight;
        private int Actual_Column = Split_Portrait_Column;
        private int Actual_Column_Landscape = 3;
        public const int Split_Mode = 6;
        public const int Split_Portrait_Column = 2;
        // C#17 CP
        // 即時回播時，重新進入，將控制權交給CP
        private bool isPBcp = false;
        public PopupMenu ChannelViewMenu;

        private VideoView SelectedView { get; set; }
        public UIConstant.DeviceOrientation Orientation { get; set; }
        public bool LayoutConfigurationChange { get; set; }

        internal class PB_MenuDismissListener : Java.Lang.Object, PopupMenu.IOnDismissListener
        {
            public void OnDismiss(PopupMenu menu)
            {
            }
        }
        /// <summary>
        /// Brackets a string that has a colon and does not already start with "[", so "a:b::c"
        /// becomes "[a:b::c]". Strings without a colon, or with a leading "[", come back unchanged.
        /// A null input throws.
        /// </summary>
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

            Regex oRegexPattern = new Regex(@"^[0-9]{1,3}.[0-9]{1,3}.[0-9]{1,3}.[0-9]{1,3}$");
            if (oRegexPattern.IsMatch(strJudgeString))
            {
                //分解為數值判斷-開始
                String[] arrStrIPLongNumber = strJudgeString.Split('.');
                int intIPPointCount = arrStrIPLongNumber.Length - 1;

                // Split gives four parts only when there are exactly three dots. Any other count
                // is rejected even if the pattern matched.
                if (3 == intIPPointCount)
                {
                    for (int i = 0; i < arrStrIPLongNumber.Length; i++)
                    {
                        // The loop does not stop at the first part over 255. A later part cannot
                        // reset the flag to true.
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
        /// Names that contain the DDNS host after at least one character send a plain HTTP request
        /// and read the target from a 301 or 302 Location header. Other names are resolved through
        /// DNS below.
        /// </summary>
        public String getaddressfromdomain(String domain)
        {
            if (domain.IndexOf("ddns.camddns.example") > 0)
            {
                var httpWebRequest = WebRequest.Create("http://" + domain) as HttpWebRequest;
                // With redirects off, GetResponse hands back the 301 or 302 itself, so the
                // Location header can be read.
                httpWebRequest.AllowAutoRedirect = false; // WE ONLY NEED THE FIRST RESPONSE
                // Exceptions thrown by GetResponse are not caught in this method and reach the
                // caller.
                using (var response = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.Redirect ||
                        response.StatusCode == HttpStatusCode.Moved)
                    {
                        var rd_addr = response.Headers["Location"];
                        rd_addr = rd_addr.Replace("http://", "").Replace("https://", "");
                        var rd_ip = "";
                        // The bracket check must come before the colon check, or the colons inside
                        // an IPv6 literal would cut it short. "[a:b::c]:8080/x" gives "[a:b::c]",
                        // "host:8080/x" gives "host" and "host/x" gives "host".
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

                // A DDNS reply that is not a redirect leaves the name unchanged.
                return domain;
            }
            //IPv6
            //Try to add [] to resolve IPv6 address
            IPAddress[] anIpAdd = null;
            try
            {
                // Bracketed names go straight to GetHostAddresses. IPv4 literals are returned as
                // they are, and other names keep only IPv4 results.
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
                // On any failure the lookup is retried without the IPv4 filter, so an IPv6 result
                // can come back here. An exception from this retry reaches the caller.
                anIpAdd = Dns.GetHostAddresses(domain);
            }

            // Only the first address is used, and an IPv6 result gets wrapped in brackets. If
            // there are no addresses, including when the IPv4 filter removed them all, the input
            // name is returned.
            if (anIpAdd != null && anIpAdd.Length > 0 && anIpAdd[0] != null)
                return fixedforipv6(anIpAdd[0].ToString());

            return domain;
        }
        public void AddPbChannelCollectionsView(PbChannelCollectionsView pccv)
        {

        }

        public void AddChannelViewToPage(PbChannelCollectionsView pccv)
        {

        }

        public void AddPage(int page_number)
        {

        }

        public void MultiViewChannelCollectionInit(int page_number)
        {

        }

        public void SingleViewChannelViewInit(int page_number)
        {
            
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

        /// <summary>
        /// Must run before PbGetChannelInfo, which reads the PlaybackPage stored here.
        /// </summary>
        public void InitPbChannelCollectionController(IPbActionCallback callback, PlaybackPage PB)
        {
            DM = ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse;
            this.PB = PB;
            PbActionCallback = callback;
        }

        public void InitPages()
        {
            
        }

        public void StopStream(int viewIdx)
        {
            
        }

        public void StopPageStream(int page_index)
        {
            // C#17 CP
            isPBcp = false;
        }

        private void StopMultiPageStream(int page_index)
        {
            
        }

        private void StopSVStream(int page_index)
        {
           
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
          
        }

        public async void updateViewPlayer(ChannelInfo chInfo, int viewID, string pb_key)
        {
           
        }
        /// <summary>
        /// Treats the value as seconds after the Unix epoch and returns a UTC DateTime, not local
        /// time. For example 86400 gives exactly one day past the epoch.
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
       
        public string getMultiViewTimeString()
        {            
            return "";
        }

        public ChannelInfo PbGetChannelInfo()
        {
            // For non-cloud sites the cookie is cleared on the selected bookmark itself, not only
            // on the returned ChannelInfo.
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
            // Every channel built here starts with the original ratio off and audio off.
            chInfo.isOriginalRatio = false;
            chInfo.isAudioEnabled = false;

            // Cloud sites connect to the cloud service's host with the bookmark's cookie, and the
            // bookmark's Address is ignored. Other sites use Address with an empty cookie.
            if (item.IsCloud)
            {
                chInfo.SiteIP = XMSHttpCommand.CloudServerAddress.Split(':')[0];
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

        public void ResetAllVars() {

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
            // A value that is not an Android Context leaves the field null.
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

        public void SetDimension(int width, int height)
        {
        }

        private void CalculatePortraitSize(int width, int height)
        {
        }
        
        private void CalculateLandscapeSize(int width, int height)
        {
        }

        public void SetSelectedView(object selected_view)
        {
            
        }

        private void ChWT_Click(object sender, EventArgs e)
        {
           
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
            // Each item gets its own layout, bound one way to the item's "PageView" property.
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
    /// The registered Java name must stay the same, because Android layouts refer to the view by
    /// that name.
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
            // The base measure runs first so the children are measured. The result is then forced
            // square on the smaller side, so 1080 x 720 becomes 720 x 720. Sizes are taken from
            // the specs whatever their mode.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            var width = Android.Views.View.MeasureSpec.GetSize(widthMeasureSpec);
            var height = Android.Views.View.MeasureSpec.GetSize(heightMeasureSpec);
            // get the smallest length
            var newLength = width > height ? height : width;
            SetMeasuredDimension(newLength, newLength);
        }
    }

}
