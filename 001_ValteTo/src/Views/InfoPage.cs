/*
 * Builds an info page listing the name, version and release date of the assembly containing App,
 * plus a license line; every label is fixed once, at construction.
 */
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace ValteTo.Views
{
    public class InfoPage : ContentPage
    {
        public InfoPage()
        {
            Assembly app = typeof(App).Assembly;
            // This is null when no ReleaseDate metadata exists, and the label then ends after the
            // colon.
            string released = app.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == "ReleaseDate")?.Value;
            Title = AppStringResources.Info;
            Content = new StackLayout
            {
                Margin = new Thickness(20),
                Children =
                {
                    new Label { Text = AppStringResources.Software + ": " + app.GetName().Name },
                    new Label { Text = AppStringResources.Version + ": " + app.GetName().Version },
                    new Label { Text = AppStringResources.Release_Date + ": " + released },
                    new Label { Text = AppStringResources.License + ": " + AppStringResources.Thrid_SW_License },
                }
            };
        }
    }
}
