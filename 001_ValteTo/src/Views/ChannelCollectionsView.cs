/*
 * An empty Xamarin.Forms content view; its constructor adds no content.
 */
using Xamarin.Forms;

namespace ValteTo.Views
{
    public class ChannelCollectionsView : ContentView
    {
        public ChannelCollectionsView()
        {
        }
    }
}
