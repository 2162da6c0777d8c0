using Xamarin.Forms;

namespace ValteTo.Views
{
    public class InfoPage : ContentPage
    {
        public InfoPage()
        {
            Title = AppStringResources.Info;
            Content = new StackLayout
            {
                Children =
                {
                    new Label { Text = AppStringResources.Version + " " + typeof(App).Assembly.GetName().Version },
                    new Label { Text = AppStringResources.Thrid_SW_License },
                }
            };
        }
    }
}
