using ValteTo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(ValteTo.Droid.Android_Services.Android_DisplayInformation))]
namespace ValteTo.Droid.Android_Services
{
    /// <summary>
    /// The screen's size in pixels in its current orientation.
    /// </summary>
    public class Android_DisplayInformation : IDisplayInformation
    {
        public int GetScreenWidthPixels()
        {
            return (int)Device.Info.PixelScreenSize.Width;
        }

        public int GetScreenHeightPixels()
        {
            return (int)Device.Info.PixelScreenSize.Height;
        }
    }
}
