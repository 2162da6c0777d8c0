// Stand-in for LibVLCSharp.Platforms.Android.VideoView: it holds its MediaPlayer and gives it a
// real render target through libvlc's video callbacks, so frames can be counted.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Android.Content;
using Android.Views;

namespace LibVLCSharp.Platforms.Android
{
    public class VideoView : SurfaceView
    {
        internal const int TargetWidth = 320, TargetHeight = 180;
        static readonly ConditionalWeakTable<Shared.MediaPlayer, RenderTarget> Targets = new ConditionalWeakTable<Shared.MediaPlayer, RenderTarget>();
        Shared.MediaPlayer _mediaPlayer;

        public VideoView(Context context) : base(context)
        {
        }

        public Shared.MediaPlayer MediaPlayer
        {
            get => _mediaPlayer;
            set
            {
                _mediaPlayer = value;
                // Each player gets one RenderTarget for as long as it lives, so the format and
                // callbacks are set only on its first assignment. The real view instead attaches
                // the player to its own surface.
                if (value != null)
                    Targets.GetValue(value, mp => new RenderTarget(mp));
            }
        }

        /// <summary>When the app's process ends its players stop with it.</summary>
        internal static void StopAll()
        {
            foreach (var pair in Targets)
            {
                if (pair.Key.NativeReference != IntPtr.Zero)
                    pair.Key.Stop();
            }
        }

        /// <summary>Frames the player has drawn into this view's target.</summary>
        internal long Frames => _mediaPlayer != null && Targets.TryGetValue(_mediaPlayer, out var t) ? Interlocked.Read(ref t.Frames) : 0;

        sealed class RenderTarget
        {
            readonly IntPtr _buffer = Marshal.AllocHGlobal(TargetWidth * TargetHeight * 4);
            readonly Shared.MediaPlayer.LibVLCVideoLockCb _lock;
            readonly Shared.MediaPlayer.LibVLCVideoDisplayCb _display;
            internal long Frames;

            internal RenderTarget(Shared.MediaPlayer mediaPlayer)
            {
                _lock = (opaque, planes) =>
                {
                    Marshal.WriteIntPtr(planes, _buffer);
                    return IntPtr.Zero;
                };
                _display = (opaque, picture) => Interlocked.Increment(ref Frames);
                mediaPlayer.SetVideoFormat("RV32", TargetWidth, TargetHeight, TargetWidth * 4);
                mediaPlayer.SetVideoCallbacks(_lock, null, _display);
            }

            ~RenderTarget()
            {
                Marshal.FreeHGlobal(_buffer);
            }
        }
    }
}
