using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValteTo.Models;
using System.Linq;



namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookmarkSelectionPage : ContentPage
    {

        public BookmarkSelectionPage()
        {
            InitializeComponent();
            // Rows come straight from the database's BookmarkList, so the page shows whatever that
            // collection holds.
            BookmarkSelection_ListView.ItemsSource = ((App)Application.Current).GetDatabase().BookmarkList;

        }

        private async void BookmarkSelection_ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var nav = ((App)Application.Current).MainPage as NavigationPage;
            var site = BookmarkSelection_ListView.SelectedItem as BookmarkData;
            await nav.PushAsync(new ChannelListSelectionPage(site, true));
            // Prevent url being selected on view being returned to
            ClearListViewSelection();
        }

        public void ClearListViewSelection()
        {
            // Detach first so clearing the selection does not raise ItemSelected again and push a
            // page for no site.
            BookmarkSelection_ListView.ItemSelected -= BookmarkSelection_ListView_ItemSelected;      
            BookmarkSelection_ListView.SelectedItem = null;            
            BookmarkSelection_ListView.ItemSelected += BookmarkSelection_ListView_ItemSelected;
        }

        private async void AddBookmarkImage_Tapped(object sender, System.EventArgs e)
        {
            var nav = ((App)Application.Current).MainPage as NavigationPage;

            // Adding a new bookmark will kick us to this page as well.
            // Verify what page we are currently on
            if (!(nav.Navigation.NavigationStack.Count == 0)
              && nav.Navigation.NavigationStack.Last().GetType() == typeof(EditBookmark))
            {
                // we dont want to push a new page
            }
            else
            {
                await this.Navigation.PushAsync(new EditBookmark(true));
            }
        }
    }

}
