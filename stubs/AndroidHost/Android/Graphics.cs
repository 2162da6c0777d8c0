// Stand-in for Android.Graphics: called members only.
using System;
using Android.Runtime;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        protected Bitmap(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class SurfaceTexture : Java.Lang.Object
    {
        protected SurfaceTexture(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class PointF : Java.Lang.Object
    {
        public PointF()
        {
        }

        protected PointF(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public float X { get; set; }
        public float Y { get; set; }

        public void Set(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}
