/*
 * Starts the Android app by initialising Xamarin.Forms and LibVLCSharp before loading App. It
 * forwards pause and resume to App and passes a granted storage permission on to the live view's
 * snapshot. The ConfigurationChanges flags keep the activity running through rotation and size
 * changes instead of recreating it.
 */
using System;
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace ValteTo.Droid
{
    [Activity(Label = "ValteTo", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Set on each pause. It tells a resume after a pause apart from the activity's first
        /// resume.
        /// </summary>
        private bool _paused;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            // Initialised before LoadApplication, so it is ready when App is created.
            LibVLCSharp.Shared.Core.Initialize();
            LoadApplication(new App());
        }

        protected override void OnPause()
        {
            base.OnPause();
            _paused = true;
            ((App)Xamarin.Forms.Application.Current).ValteToOnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The first resume is the start itself; only a return from a pause is forwarded.
            if (!_paused)
                return;
            _paused = false;
            ((App)Xamarin.Forms.Application.Current).ValteToOnResume();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            var app = (App)Xamarin.Forms.Application.Current;
            // Cleared on every permission result, granted or not.
            app.GrantingPermission = false;
            // Storage is asked for before a snapshot; once granted the snapshot goes on.
            int idx = Array.IndexOf(permissions, Manifest.Permission.WriteExternalStorage);
            // A permission missing from the list gives -1 and is skipped.
            if (idx >= 0 && grantResults[idx] == Permission.Granted)
            {
                app.LiveViewInstanse.PermissionApprovedDoSnapshot();
            }
        }
    }
}
