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

        public ValteTo.Constants.UIConstant.DeviceOrientation GetOrientation()
        {
            var device_orientation = Android.App.Application.Context.GetSystemService(Android.App.Application.WindowService).JavaCast<Android.Views.IWindowManager>().DefaultDisplay.Rotation;
            // Rotation is measured from the display's natural orientation. So 90 and 270 mean
            // horizontal only where that orientation is upright. 0 and 180 give vertical.
            return (((device_orientation == Android.Views.SurfaceOrientation.Rotation90) || (device_orientation == Android.Views.SurfaceOrientation.Rotation270)) ?
                    Constants.UIConstant.DeviceOrientation.Horizontal : Constants.UIConstant.DeviceOrientation.Vertical);
        }
    }
}
