/*
 * Registers each newly constructed view with a controller looked up through DependencyService; the
 * size-allocation override does nothing.
 */
using Xamarin.Forms;
using ValteTo.Interfaces;

namespace ValteTo.Views
{
    public class PbChannelCollectionsView : ContentView
    {
        public PbChannelCollectionsView()
        {
            // An IPbChannelCollectionController implementation must be registered with
            // DependencyService before any instance is constructed.
            DependencyService.Get<IPbChannelCollectionController>().AddPbChannelCollectionsView(this);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
        }
    }
}
