// Stand-in for Xamarin.Forms.Platform.Android's Forms, ExportRendererAttribute, LayoutExtensions
// and FormsAppCompatActivity: Forms.Init makes Xamarin.Forms run headless on this host.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using AndroidHost;
using AView = Android.Views.View;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.TabbedPage), typeof(Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer))]

namespace Xamarin.Forms
{
    public static class Forms
    {
        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        internal static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            // This stub throws unless a HostDevice exists and the call runs on the main looper,
            // which Xamarin.Forms itself does not require.
            if (HostDevice.Current == null || Looper.Main == null || !Looper.Main.IsCurrent)
                throw new InvalidOperationException("Forms.Init runs on the main thread of an AndroidHost.Phone.");
            Context = activity;
            if (IsInitialized)
            {
                ForgetServiceInstances();
                return;
            }
            Device.PlatformServices = new HostPlatformServices();
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<Internals.ISystemResourcesProvider, HostSystemResourcesProvider>();
            Internals.Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        // A new phone in the same host process starts as a new app process would: the services
        // DependencyService hands out are made anew for it.
        static void ForgetServiceInstances()
        {
            var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
            var implementations = (System.Collections.IDictionary)typeof(DependencyService).GetField("DependencyImplementations", flags).GetValue(null);
            foreach (var data in implementations.Values)
                data?.GetType().GetProperty("GlobalInstance", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.SetValue(data, null);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class LayoutExtensions
    {
        /// <summary>Adds a native view to a Forms layout, wrapped in a Forms view.</summary>
        public static void Add(this IList<View> children, AView view)
        {
            children.Add(new NativeViewWrapper(view));
        }
    }

    internal sealed class NativeViewWrapper : View
    {
        internal NativeViewWrapper(AView nativeView)
        {
            NativeView = nativeView;
        }

        internal AView NativeView { get; }
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        HostPlatform _platform;
        Application _application;
        bool _started;
        bool _stopped;

        protected void LoadApplication(Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            _application = application;
            Application.SetCurrentApplication(application);
            _platform = new HostPlatform(this, application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_application == null)
                return;
            if (!_started)
                _application.SendStart();
            else if (_stopped)
                _application.SendResume();
            _started = true;
            _stopped = false;
        }

        protected override void OnStop()
        {
            base.OnStop();
            if (_application == null)
                return;
            _stopped = true;
            _application.SendSleep();
        }

        public override void OnBackPressed()
        {
            if (_platform != null && _platform.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            _platform?.ConfigurationChanged(newConfig);
        }
    }
}
