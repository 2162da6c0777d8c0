// The phone's own parts, answered by this host: screen and rotation, permissions the user granted,
// storage, settings, name and model.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace AndroidHost
{
    internal sealed class HostDevice
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 pixels, with a density of 3 and a 24 dp status bar,
        /// where a real device reports its own values.
        /// </summary>
        internal const int NaturalWidth = 1080, NaturalHeight = 1920, StatusBarDp = 24;
        internal const double Density = 3.0;
        readonly HashSet<string> _granted = new HashSet<string>();
        readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        internal static HostDevice Current { get; private set; }

        internal HostDevice(string dataDir, Assembly app)
        {
            DataDir = Path.GetFullPath(dataDir);
            PackageName = app.GetName().Name.ToLowerInvariant();
            ExternalStorage = Path.Combine(DataDir, "storage");
            FilesDir = Path.Combine(DataDir, "data", PackageName, "files");
            Directory.CreateDirectory(ExternalStorage);
            Directory.CreateDirectory(FilesDir);
            Type resourceClass = null;
            foreach (var type in app.GetTypes())
            {
                if (type.Name == "Resource" && !type.IsNested)
                    resourceClass = type;
            }
            Resources = new Resources(resourceClass, Path.Combine(Path.GetDirectoryName(app.Location), "Resources"));
            ContentResolver = new ContentResolver();
            ApplicationContext = new Android.App.Application();
            // The Android id is fixed for a device; here it follows from the data folder.
            _settings[Android.Provider.Settings.Secure.AndroidId] = ((uint)DataDir.GetHashCode()).ToString("x8") + "a1d2c3e4";
            Current = this;
        }

        internal string DataDir { get; }
        internal string PackageName { get; }
        internal string ExternalStorage { get; }
        /// <summary>The app's private files folder, where .NET's Personal folder points on Android.</summary>
        internal string FilesDir { get; }
        internal Resources Resources { get; }
        internal ContentResolver ContentResolver { get; }
        internal Context ApplicationContext { get; }
        /// <summary>
        /// Model, name and SDK level are fixed here, where a real device reports its own.
        /// </summary>
        internal string Model => "Host Phone";
        internal string Name => "Host's phone";
        internal BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        internal SurfaceOrientation Rotation { get; set; }

        internal bool IsLandscape => Rotation == SurfaceOrientation.Rotation90 || Rotation == SurfaceOrientation.Rotation270;
        internal int PixelWidth => IsLandscape ? NaturalHeight : NaturalWidth;
        internal int PixelHeight => IsLandscape ? NaturalWidth : NaturalHeight;

        internal Configuration Configuration => new Configuration
        {
            Orientation = IsLandscape ? Android.Content.Res.Orientation.Landscape : Android.Content.Res.Orientation.Portrait,
        };

        internal string GetSetting(string name) => _settings.TryGetValue(name, out var value) ? value : null;

        internal bool IsGranted(string permission) => _granted.Contains(permission);

        /// <summary>
        /// Asks the user about each permission not yet granted, then gives the results, as
        /// Android's permission prompt does.
        /// </summary>
        internal void AskPermissions(string[] permissions, Action<Android.Content.PM.Permission[]> answer)
        {
            var pending = new Queue<string>();
            foreach (var p in permissions)
            {
                if (!_granted.Contains(p))
                    pending.Enqueue(p);
            }
            void Answer()
            {
                var results = Array.ConvertAll(permissions, p => _granted.Contains(p) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied);
                Looper.Main.Post(() => answer(results));
            }
            void AskNext()
            {
                if (pending.Count == 0)
                {
                    Answer();
                    return;
                }
                var permission = pending.Dequeue();
                var dialog = new Dialog("Allow " + PackageName + " to " + Describe(permission) + "?", null);
                dialog.Add("Allow", () =>
                {
                    _granted.Add(permission);
                    AskNext();
                });
                dialog.Add("Deny", AskNext);
                dialog.OnBack = AskNext;
                HostPlatform.Current.Show(dialog);
            }
            Looper.Main.Post(AskNext);
        }

        static string Describe(string permission)
        {
            // The prompt text comes from the last dotted part of the permission name, where
            // Android shows its own description of the permission. For example,
            // "android.permission.CAMERA" gives "use camera".
            var name = permission.Substring(permission.LastIndexOf('.') + 1);
            return "use " + name.Replace('_', ' ').ToLowerInvariant();
        }
    }
}
