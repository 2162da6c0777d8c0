/*
 * Fetches the cloud NVR list for an account, shows a spinner until the reply arrives, and saves
 * the NVR the user picks as a cloud bookmark. Each constructor binds a bookmark (new or being
 * edited), keeps the typed name, email and password, and asks the shared DeviceManager for the
 * list with the page itself as callback. onGetCloudNVRList fills the list from the JSON reply, or
 * alerts and goes back when the reply is empty. Picking an item copies the account and NVR into
 * the bound bookmark, saves it and returns to the root page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValteTo.Constants;
using ValteTo.Models;
using ValteTo.Services;

namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloudListSelectPage : ContentPage, DeviceManager.ICloudLoginCallback
    {
        /// <summary>
        /// Created empty in each constructor, filled only in the callback, and set as ItemsSource
        /// once every entry is added.
        /// </summary>
        private ObservableCollection<ChannelInfo> ChannelList;
        private string myCloudName = "";
        private string myCloudEmail = "";
        /// <summary>
        /// Kept as passed in, so on the edit path it may already be the stored, encrypted form.
        /// </summary>
        private string myCloudPassword = "";
        private DeviceManager DeviceManagerInstanse;
        public CloudListSelectPage(string name, string email, string password)
        {
            InitializeComponent();
            BookmarkData item = new BookmarkData();
            BindingContext = item;

            myCloudName = name;
            myCloudEmail = email;
            myCloudPassword = password;

            ShowLoading(true);

            ChannelList = new ObservableCollection<ChannelInfo>();

            DeviceManagerInstanse = (((App)Application.Current).DeviceManagerInstanse);
            // This page is the login callback, so onGetCloudNVRList later fills the list for the
            // new bookmark bound here. The request decrypts the password, so the typed one goes
            // in its stored (encrypted) form.
            DeviceManagerInstanse.GetCloudNVRList(item, email, ((App)Application.Current).GetDatabase().AesEncrypt(password, XMSHttpCommand.EncryptionKey), this);
        }

        public CloudListSelectPage(BookmarkData bmk, string name, string email, string password)
        {
            InitializeComponent();
            BindingContext = bmk;

            myCloudName = name;
            myCloudEmail = email;
            myCloudPassword = password;

            ShowLoading(true);

            ChannelList = new ObservableCollection<ChannelInfo>();

            DeviceManagerInstanse = (((App)Application.Current).DeviceManagerInstanse);
            // Same flow as the other constructor, but editing an existing bookmark, whose ID
            // decides whether selection updates or inserts. An unchanged password is already in its
            // stored form.
            DeviceManagerInstanse.GetCloudNVRList(bmk, email, password == bmk.Password ? password : ((App)Application.Current).GetDatabase().AesEncrypt(password, XMSHttpCommand.EncryptionKey), this);
        }

        /// <summary>
        /// Exactly one of the list and the spinner is visible at a time.
        /// </summary>
        public void ShowLoading(bool isloading)
        {
            CloudListView.IsVisible = !isloading;
            LoadingImage.IsVisible = isloading;
            LoadingImage.IsRunning = isloading;
        }

        private async void CloudListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ValteToDatabase database = ((App)Application.Current).GetDatabase();

            BookmarkData bmk = BindingContext as BookmarkData;
            ChannelInfo chInfo = (sender as ListView).SelectedItem as ChannelInfo;

            bmk.IsCloud = true;
            bmk.SiteName = myCloudName;
            bmk.User = myCloudEmail;
            bmk.Password = myCloudPassword;
            bmk.Address = chInfo.Title;
            bmk.MAC = chInfo.SiteIP;
            bmk.RTSP_Port = "80";
            bmk.Port = "80";

            // A bookmark with no saved row for its ID takes the insert branch below.
            BookmarkData exsitingItem = database.GetBookmarkdata(bmk.ID);
            if (exsitingItem != null)
            {
                // Equal means the password was left unchanged on the edit path and is already
                // encrypted, so encrypting it again would store a doubly encrypted value.
                if (exsitingItem.Password != bmk.Password)  //Password is chnaged.
                {
                    string realPassword = bmk.Password;
                    string EncryptString = ((App)Application.Current).GetDatabase().AesEncrypt(realPassword, XMSHttpCommand.EncryptionKey);
                    bmk.Password = EncryptString;
                }

                database.SaveBookmarkData(bmk);
            }
            else
            {
                string realPassword = bmk.Password;
                string EncryptString = ((App)Application.Current).GetDatabase().AesEncrypt(realPassword, XMSHttpCommand.EncryptionKey);
                bmk.Password = EncryptString;

                // Only a positive result adds the bookmark to the in-memory list; otherwise it is
                // saved but not listed.
                int resID = database.SaveBookmarkData(bmk);
                if (resID > 0)
                {
                    database.AddNewBookmarkToList(bmk);
                }
            }           

            // Returns past the login page as well as this one.
            await Navigation.PopToRootAsync();
        }

        public async void onGetCloudNVRList(string result)
        {
            // An empty reply means the login or request failed.
            if (result != "")
            {
                var jobject = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(result);
                JToken NVRJSONList = jobject["nvr_list"];

                // Counts the child entries of the nvr_list array; each one becomes a row.
                int count = NVRJSONList.Count();
                
                for(int i=0; i<count; i++)
                {
                    ChannelInfo chInfo = new ChannelInfo();
                    chInfo.Title = NVRJSONList[i].Value<string>("nvr_name");
                    // The MAC is kept in SiteIP and becomes the bookmark's MAC on selection.
                    chInfo.SiteIP = NVRJSONList[i].Value<string>("mac");

                    // Connection state is carried in Model as a colour name, for example a
                    // connected NVR gets MediumSeaGreen and a disconnected one LightGray.
                    if(NVRJSONList[i].Value<bool>("connected") == true)
                        chInfo.Model = "MediumSeaGreen";
                    else
                        chInfo.Model = "LightGray";

                    ChannelList.Add(chInfo);
                }

                CloudListView.ItemsSource = ChannelList;

                ShowLoading(false);
            }
            else
            {
                ShowLoading(false);
                // The alert is awaited, so the page goes back only after it is dismissed.
                await DisplayAlert("", AppStringResources.Login_Failed, AppStringResources.OK);
                await Navigation.PopAsync();
            }
        }

    }
}
