// Stand-in for Android.Widget: called members only.
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        protected LinearLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        protected ImageView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
