/*
 * Shows the bookmarked sites from the app database in one of two modes fixed at construction. In
 * live mode, tapping a bookmark opens an edit page. In the other mode, tapping a bookmark records
 * the site and opens a channel selection page, and playback is stopped when the page reappears.
 * The edit button toggles each bookmark's Visible flag to show delete icons and blocks row
 * selection while they show. Tapping an icon asks for confirmation, then removes the bookmark from
 * the database and the live view. The list is loaded in OnAppearing only after
 * setInitialStatus(true) has been called.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using FFImageLoading.Forms;

using ValteTo.Models;
using ValteTo.Services;
using System.Runtime.CompilerServices;

namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookmarkPage : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Setting this raises the custom BMKPropertyChanged event with the property name, not the
        /// page's own PropertyChanged.
        /// </summary>
        public bool DeleteVisible
        {
            get
            {
                return _deleteVisible;
            }
            set
            {
                _deleteVisible = value;
                BMKOnPropertyChanged("DeleteVisible");
            }
        }
        public event PropertyChangedEventHandler BMKPropertyChanged;
        private void BMKOnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            BMKPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gates BookmarkListView_ItemSelected and is false while delete icons are shown, so
        /// tapping a row in delete mode does not navigate.
        /// </summary>
        private bool ItemselectedEnabled = true;
        /// <summary>
        /// Set only in non-live mode when a site is chosen; a non-null value tells OnAppearing the
        /// page is returning from channel selection.
        /// </summary>
        private BookmarkData selectSite = null;

        private bool isLiveState = true;
        private bool _deleteVisible = false;
        /// <summary>
        /// Stays false until setInitialStatus(true), and OnAppearing skips loading the list until
        /// then.
        /// </summary>
        private bool isInitSuccess = false;

        public BookmarkPage(bool isLive)
        {
            isLiveState = isLive;
            InitializeComponent();
            DeleteVisible = false;
            InitTabIcon();
            this.BindingContext = this;
        }

        /// <summary>
        /// Android only gets an icon; iOS also sets the list row height.
        /// </summary>
        private void InitTabIcon()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    if (isLiveState)
                    {
                        this.Icon = new FileImageSource { File = "bookmark_white_64_disable.png" };
                    }
                    else
                    {
                        this.Icon = new FileImageSource { File = "alarm_white_64_disable.png" };
                    }
                    break;
                case Device.iOS:
                    if (isLiveState)
                    {
                        this.Icon = new FileImageSource { File = "bookmark_white_ios@2x.png" };
                    }
                    else
                    {
                        this.Icon = new FileImageSource { File = "alarm_white_iso@2x.png" };
                    }
                    if (Device.Idiom == TargetIdiom.Phone)
                    {
                        string deviceModel = DeviceInfo.Model;
                        string[] modelArray = deviceModel.Split(',');
                        int modelNumber;
                        // The model is split on the comma and the leading "iPhone" removed, so
                        // "iPhone10,3" gives 10, which is 9 or more, so rows are 65; "iPhone8,1"
                        // gives 8, so rows are 85; a model that does not parse also gets 65.
                        if (!int.TryParse(modelArray[0].Replace("iPhone", ""), out modelNumber) || modelNumber >= 9)
                        {
                            BookmarkListView.RowHeight = 65;
                        }
                        else
                        {
                            BookmarkListView.RowHeight = 85;
                        }
                    }
                    else
                    {
                        // iOS devices that are not phones always use 65.
                        BookmarkListView.RowHeight = 65;
                    }
                    break;
                default:
                    break;
            }
        }

        public void setInitialStatus(bool isSuccess)
        {
            isInitSuccess = isSuccess;
        }

        protected override void OnAppearing()
        {

            base.OnAppearing();
            if (!isInitSuccess) return;
            // The ItemsSource is reassigned on every appearance, so it always points at the
            // database's current BookmarkList.
            BookmarkListView.ItemsSource = ((App)Application.Current).GetDatabase().BookmarkList;
            ClearListViewSelection();
            if (((App)Application.Current).hideapp)
            {
                ((App)Application.Current).hideapp = false;
            }
            // The block runs once per return from channel selection because selectSite is reset
            // afterwards; in non-live mode it stops the stream and connection and clears the
            // playback UI.
            if (selectSite != null)
            {
                if (!isLiveState)
                {
                    ((App)Application.Current).EventPBInstanse.StopCurrentPageStream();
                    ((App)Application.Current).EventPBInstanse.StopConsistentConnection();
                    ((App)Application.Current).EventPBInstanse.ClearPlaybackUI();
                }
                selectSite = null;
            }
        }

        protected override void OnDisappearing()
        {
            ((App)Application.Current).hideapp = false;
        }

        private async void Bookmark_Add_Clicked(object sender, EventArgs e)
        {
            // Leaves delete mode and clears the selection before navigating away, then re-enables
            // selection.
            CancelDeleteImage();
            BookmarkListView.SelectedItem = null;
            await Navigation.PushAsync(new AddSelectPage());
            ItemselectedEnabled = true;
        }

        private async void BookmarkListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!ItemselectedEnabled)
                return;

            if (isLiveState == true)
            {
                // In live mode, IsCloud picks between the local and cloud edit pages for the
                // selected bookmark.
                BookmarkData bmk = (sender as ListView).SelectedItem as BookmarkData;
                if (bmk.IsCloud == false)
                    await Navigation.PushAsync(new EditBookmark(bmk, true));
                else
                    await Navigation.PushAsync(new CloudEditBookmark(bmk));
            }
            else
            {
                // Pushes on the application's main NavigationPage rather than this page's own
                // Navigation.
                NavigationPage nav = ((App)Application.Current).MainPage as NavigationPage;
                BookmarkData site = BookmarkListView.SelectedItem as BookmarkData;
                selectSite = site;
                await nav.PushAsync(new ChannelListSelectionPage(site, false));
                // Clearing after the push returns lets the same row be selected again later.
                ClearListViewSelection();
            }
        }

        private void CancelDeleteImage()
        {
            foreach (BookmarkData b in ((App)Application.Current).GetDatabase().BookmarkList)
            {
                b.Visible = false;
            }
        }

        private void ShowDeleteImage()
        {
            foreach (BookmarkData b in ((App)Application.Current).GetDatabase().BookmarkList)
            {
                b.Visible = true;
            }
        }

        private void BookmarkEdit_Clicked(object sender, EventArgs e)
        {
            ClearListViewSelection();
            foreach (BookmarkData b in ((App)Application.Current).GetDatabase().BookmarkList)
            {
                // The flag takes each item's Visible value before the flip. If the icons were
                // showing, selection is re-enabled as they hide; if they were hidden, selection is
                // disabled as they show. With an empty list, nothing changes.
                ItemselectedEnabled = b.Visible;
                b.Visible = !b.Visible;
            }
        }

        private async void APPInfo_Clicked(object sender, EventArgs e)
        {
            CancelDeleteImage();
            BookmarkListView.SelectedItem = null;
            await Navigation.PushAsync(new InfoPage());
            ItemselectedEnabled = true;
        }

        public void ClearListViewSelection()
        {
            // The handler is unhooked while SelectedItem is set to null, so the reset does not run
            // BookmarkListView_ItemSelected with no item.
            BookmarkListView.ItemSelected -= BookmarkListView_ItemSelected;
            BookmarkListView.SelectedItem = null;
            BookmarkListView.ItemSelected += BookmarkListView_ItemSelected;
        }

        public void SetListViewSelection(int index)
        {
        }

        private async void OnEditTapped(object sender, EventArgs e)
        {
            bool accepted = await DisplayAlert("", AppStringResources.Delete_Site_Info, AppStringResources.OK, AppStringResources.Cancel);

            if (accepted)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The sender is the tapped delete image, and its BindingContext is the
                    // bookmark of that row.
                    var bookmark = ((CachedImage)sender).BindingContext as BookmarkData;
                    // When PNSSupport is set, it is cleared and the bookmark is passed to
                    // PNSLoginDevice before the bookmark is deleted.
                    if (bookmark.PNSSupport)
                    {
                        bookmark.PNSSupport = false;
                        ((App)Application.Current).DeviceManagerInstanse.PNSLoginDevice(bookmark);
                    }
                    ((App)Application.Current).GetDatabase().DeleteBookmarkData(bookmark);
                    ((App)Application.Current).LiveViewInstanse.DeleteBookmarkData(bookmark);
                    // The deleted bookmark becomes SiteToBeShowed with all channels unselected,
                    // and the live view is then told to apply that result.
                    DeviceManager deviceMgr = ((App)Application.Current).DeviceManagerInstanse;
                    deviceMgr.SiteToBeShowed = bookmark;
                    deviceMgr.SetChannelSelectionAction(ChannelSelectionResult.UnselectAll);
                    ((App)Application.Current).LiveViewInstanse.OnChannelSelectionResult();
                    // The net effect is that every remaining bookmark ends with Visible true, so
                    // delete mode stays on after a deletion.
                    CancelDeleteImage();
                    ShowDeleteImage();
                });
            }
        }
        /// <summary>
        /// Returns the page to normal mode: no selection, no delete icons, and row taps enabled.
        /// </summary>
        public void CancelAllSelection()
        {
            ClearListViewSelection();
            CancelDeleteImage();
            ItemselectedEnabled = true;
        }
    }
}
