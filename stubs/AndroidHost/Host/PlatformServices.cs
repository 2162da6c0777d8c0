// Xamarin.Forms' platform services for this host: RuntimePlatform "Android", the main-thread
// loop, timers, a ticker for animations, sizes of the device's screen.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    internal sealed class HostPlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();

        public bool IsInvokeRequired => !Looper.Main.IsCurrent;

        /// <summary>
        /// The theme is fixed at Light here, whereas Xamarin.Forms on Android reads it from the
        /// device's night-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Looper.Main.Post(action);

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 18;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);

        /// <summary>
        /// This stub throws, whereas Xamarin.Forms on Android returns a store backed by the app's
        /// isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// The URI is only recorded on the current host platform and never opened, whereas
        /// Xamarin.Forms on Android starts an activity to view it.
        /// </summary>
        public void OpenUriAction(Uri uri) => HostPlatform.Current?.OpenedUris.Add(uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // The timer belongs to the app that started it and ends with its main thread.
            var looper = Looper.Main;
            void Tick()
            {
                if (callback())
                    looper.PostDelayed(Tick, (int)interval.TotalMilliseconds);
            }
            looper.PostDelayed(Tick, (int)interval.TotalMilliseconds);
        }

        public void QuitApplication() => HostPlatform.Current?.Activity.Finish();

        /// <summary>What a native control would ask for: text at ~8 dp a letter, 20 dp a line.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            double w, h;
            // Sizes are guessed from the view's type and text, whereas Xamarin.Forms on Android
            // measures the view's native renderer.
            switch (view)
            {
                case Label l:
                    w = Math.Min((l.Text?.Length ?? 0) * 8, widthConstraint);
                    h = 20 * Math.Max(1, Math.Ceiling((l.Text?.Length ?? 0) * 8 / Math.Max(widthConstraint, 1)));
                    break;
                case Button b:
                    w = (b.Text?.Length ?? 0) * 8 + 32;
                    h = 48;
                    break;
                case Entry _:
                case SearchBar _:
                case Picker _:
                    w = 200;
                    h = 48;
                    break;
                case Switch _:
                    w = 52;
                    h = 32;
                    break;
                case ListView lv:
                    w = widthConstraint;
                    h = Math.Min(heightConstraint, 48 * 10);
                    break;
                case Xamarin.Forms.Platform.Android.NativeViewWrapper wrapper:
                    // A native view asks for the room its children take, in pixels.
                    var native = wrapper.NativeView;
                    int right = native.Width, bottom = native.Height;
                    if (native is Android.Views.ViewGroup group)
                    {
                        for (int i = 0; i < group.ChildCount; i++)
                        {
                            right = Math.Max(right, group.GetChildAt(i).Right);
                            bottom = Math.Max(bottom, group.GetChildAt(i).Bottom);
                        }
                    }
                    w = right / HostDevice.Density;
                    h = bottom / HostDevice.Density;
                    break;
                default:
                    w = 40;
                    h = 40;
                    break;
            }
            if (double.IsInfinity(w))
                w = 200;
            return new SizeRequest(new Size(w, h));
        }

        sealed class HostTicker : Ticker
        {
            Timer _timer;

            protected override void EnableTimer()
            {
                _timer = new Timer(_ => Looper.Main.Post(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }
    }

    internal sealed class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(HostDevice.Current.PixelWidth, HostDevice.Current.PixelHeight);

        public override Size ScaledScreenSize => new Size(HostDevice.Current.PixelWidth / ScalingFactor, HostDevice.Current.PixelHeight / ScalingFactor);

        public override double ScalingFactor => HostDevice.Density;

        internal void Rotated()
        {
            CurrentOrientation = HostDevice.Current.IsLandscape ? DeviceOrientation.Landscape : DeviceOrientation.Portrait;
            OnPropertyChanged(nameof(PixelScreenSize));
            OnPropertyChanged(nameof(ScaledScreenSize));
        }
    }

    internal sealed class HostSystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// This stub returns an empty dictionary, whereas Xamarin.Forms on Android fills it with
        /// the device text styles, such as body and title.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
