// Stand-in for Xamarin.Essentials (its netstandard build throws): the device's name and model,
// which the Android host sets as the device would.
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Model { get; set; } = "";
        public static string Name { get; set; } = "";
    }
}
