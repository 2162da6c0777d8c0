// Stand-in for Android.Content: called members only.
using System;
using Android.Runtime;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
