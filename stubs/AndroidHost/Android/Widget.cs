// Stand-in for Android.Widget: called members only.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        protected FrameLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// The attrs, defStyleAttr and defStyleRes arguments are ignored in this stub, unlike
        /// Android, which styles the layout from them.
        /// </summary>
        public LinearLayout(Context context, IAttributeSet attrs) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context)
        {
        }

        protected LinearLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class TextView : View
    {
        /// <summary>
        /// The constructor is internal in this stub, where Android's TextView(Context) is public.
        /// </summary>
        internal TextView(Context context) : base(context)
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

    public class PopupMenu : Java.Lang.Object
    {
        PopupMenu()
        {
        }

        public class MenuItemClickEventArgs : EventArgs
        {
        }

        public interface IOnDismissListener : IJavaObject
        {
            void OnDismiss(PopupMenu menu);
        }
    }
}
