/*
 * Registers with DependencyService an IDeviceOrientation that tells shared code whether the
 * Android screen is currently landscape, mapped onto the app's two-valued DeviceOrientation.
 */
using Android.Runtime;
using Xamarin.Forms.Internals;
using ValteTo.Droid.Android_Services;
using ValteTo.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(ValteTo.Droid.Android_Services.Android_DeviceOrientation))]
namespace ValteTo.Droid.Android_Services
{
    public class Android_DeviceOrientation : IDeviceOrientation
    {
        public Android_DeviceOrientation()
        {
        }

        /// <summary>
        /// Reads the configuration on each call, so the result follows rotation without caching.
        /// </summary>
        public ValteTo.Constants.UIConstant.DeviceOrientation GetOrientation()
        {
            // The configuration says how the screen stands, whatever the display's natural orientation.
            var device_orientation = Android.App.Application.Context.Resources.Configuration.Orientation;
            // Only Landscape becomes Horizontal; Portrait, Square and Undefined all fall to
            // Vertical.
            return ((device_orientation == Android.Content.Res.Orientation.Landscape) ?
                    Constants.UIConstant.DeviceOrientation.Horizontal : Constants.UIConstant.DeviceOrientation.Vertical);
        }
    }
}
