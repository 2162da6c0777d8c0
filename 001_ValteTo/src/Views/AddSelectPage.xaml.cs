/*
 * Page whose two event handlers each push a new page onto the navigation stack: an EditBookmark
 * built with true, or a CloudEditBookmark.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddSelectPage : ContentPage
    {

        public AddSelectPage()
        {
            InitializeComponent();
        }

        private async void Select_Manual_Edit(object sender, EventArgs e)
        {
            // Each call builds a fresh page, so repeated taps push separate pages.
            await Navigation.PushAsync(new EditBookmark(true));
        }

        private async void Select_Cloud_Edit(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new CloudEditBookmark());
        }

    }
}
