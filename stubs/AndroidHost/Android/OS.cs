// Stand-in for Android.OS and Android.Provider: called members only.
using System.IO;
using Android.Content;
using AndroidHost;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Q = 29,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => HostDevice.Current.SdkInt;
        }
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(Path.Combine(HostDevice.Current.ExternalStorage, type));
        }
    }

    public sealed class Bundle : Java.Lang.Object
    {
        internal Bundle()
        {
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name)
            {
                // The resolver is ignored and the value comes straight from the host device,
                // whereas Android reads the setting through the given resolver.
                return HostDevice.Current.GetSetting(name);
            }
        }
    }
}
