// Stand-in for Android.Views: called members only.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        protected View(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public Context Context { get; }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class TextureView : View
    {
        public TextureView(Context context) : base(context)
        {
        }

        protected TextureView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public interface ISurfaceTextureListener : IJavaObject
        {
            void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height);
            bool OnSurfaceTextureDestroyed(SurfaceTexture surface);
            void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height);
            void OnSurfaceTextureUpdated(SurfaceTexture surface);
        }
    }

    public class Surface : Java.Lang.Object
    {
        protected Surface(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class MotionEvent : Java.Lang.Object
    {
        protected MotionEvent(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        // A touch with one point per finger.
        public MotionEvent(float[] x, float[] y)
        {
            this.x = x;
            this.y = y;
        }

        readonly float[] x;
        readonly float[] y;

        public int PointerCount
        {
            get { return x.Length; }
        }

        public float GetX(int pointerIndex)
        {
            return x[pointerIndex];
        }

        public float GetY(int pointerIndex)
        {
            return y[pointerIndex];
        }
    }
}
