using ValteTo.Models;
using Xamarin.Forms;

namespace ValteTo.Views
{
    public class ChannelListSelectionPage : ContentPage
    {
        private readonly BookmarkData site;
        private readonly bool isLive;

        public ChannelListSelectionPage(BookmarkData site, bool isLive)
        {
            this.site = site;
            this.isLive = isLive;
            Title = site.SiteName;
        }
    }
}
