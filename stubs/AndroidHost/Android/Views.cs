// Stand-in for Android.Views: called members only. Views keep their children, layout params, id,
// visibility and listeners; touches go through the touch listener first, then click/long click.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using AndroidHost;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Gone = 8,
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerUp = 6,
        Pointer2Down = 261,
        Pointer2Up = 262,
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3,
    }

    public class View : Java.Lang.Object
    {
        IOnTouchListener _touchListener;
        bool _longPressed;
        int _pressCount;

        public View(Context context)
        {
            Context = context;
        }

        protected View(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public Context Context { get; }
        public Resources Resources => Context?.Resources;
        public int Id { get; set; } = -1;
        public ViewStates Visibility { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public int Width => Right - Left;
        public int Height => Bottom - Top;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;

        internal ViewGroup Parent { get; set; }
        internal ViewGroup.LayoutParams LayoutParameters { get; set; }
        internal Drawable Background { get; private set; }
        internal int Left, Top, Right, Bottom, MeasuredWidth, MeasuredHeight;
        internal float X, Y;

        public void SetBackground(Drawable background)
        {
            Background = background;
        }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetOnTouchListener(IOnTouchListener l)
        {
            _touchListener = l;
        }

        public void SetX(float x)
        {
            X = x;
        }

        public void SetY(float y)
        {
            Y = y;
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The spec's size is taken whatever its mode, whereas Android's default falls back to
            // the suggested minimum size when the mode is UNSPECIFIED.
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        protected virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        internal void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        internal virtual void Layout(int left, int top, int right, int bottom)
        {
            bool changed = left != Left || top != Top || right != Right || bottom != Bottom;
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            OnLayout(changed, left, top, right, bottom);
        }

        internal void Draw(Canvas canvas) => OnDraw(canvas);

        internal virtual void DispatchConfigurationChanged(Configuration newConfig) => OnConfigurationChanged(newConfig);

        internal virtual bool HasTouchHandling => _touchListener != null || Click != null || LongClick != null;

        /// <summary>
        /// The touch listener sees the event first; if it does not consume it, Down arms the long
        /// press (500 ms on the main loop) and an Up before it fires is a click.
        /// </summary>
        internal virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Visibility != ViewStates.Visible)
                return false;
            if (_touchListener != null && _touchListener.OnTouch(this, e))
                return true;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _longPressed = false;
                    int press = ++_pressCount;
                    Looper.Main.PostDelayed(() =>
                    {
                        if (press == _pressCount && !_longPressed)
                        {
                            // Handled is never read back, so after any long press the Up gives no
                            // click, even when a handler set Handled to false. Android still
                            // clicks after a long press that was not handled.
                            _longPressed = true;
                            LongClick?.Invoke(this, new LongClickEventArgs(true));
                        }
                    }, 500);
                    return Click != null || LongClick != null;
                // Here an Up anywhere counts as a click, and Move is ignored. Android clicks only
                // when the finger lifts inside the view, and moving out of the view cancels both
                // the press and the long press.
                case MotionEventActions.Up:
                    _pressCount++;
                    if (!_longPressed)
                        Click?.Invoke(this, EventArgs.Empty);
                    return Click != null || LongClick != null;
                case MotionEventActions.Cancel:
                    _pressCount++;
                    return false;
            }
            return false;
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;

            internal static int MakeExactly(int size) => (size & 0x3FFFFFFF) | (1 << 30);
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public void AddView(View child, LayoutParams @params)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            child.Parent = this;
            _children.Add(child);
            LayoutChild(child);
        }

        internal void AddView(View child)
        {
            AddView(child, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
        }

        internal void RemoveView(View child)
        {
            if (_children.Remove(child))
                child.Parent = null;
        }

        internal override void Layout(int left, int top, int right, int bottom)
        {
            base.Layout(left, top, right, bottom);
            foreach (var child in _children)
                LayoutChild(child);
        }

        void LayoutChild(View child)
        {
            // Sizes from the layout params (match parent fills), placed at the margins.
            var lp = child.LayoutParameters;
            int l = 0, t = 0;
            if (lp is MarginLayoutParams m)
            {
                l = m.LeftMargin;
                t = m.TopMargin;
            }
            // Any negative size, including WRAP_CONTENT (-2) as well as MatchParent, fills the
            // rest of the parent, and right and bottom margins are ignored. Android measures
            // wrap-content children and subtracts both margins.
            int w = lp == null || lp.Width < 0 ? Width - l : lp.Width;
            int h = lp == null || lp.Height < 0 ? Height - t : lp.Height;
            child.Layout(l, t, l + w, t + h);
        }

        View _touchTarget;

        /// <summary>
        /// A touch goes to the topmost child under the finger first; the child that takes the
        /// Down gets the rest of the gesture. Otherwise this view handles it.
        /// </summary>
        internal override bool DispatchTouchEvent(MotionEvent e)
        {
            if (Visibility != ViewStates.Visible)
                return false;
            if (e.Action == MotionEventActions.Down)
            {
                _touchTarget = null;
                for (int i = _children.Count - 1; i >= 0; i--)
                {
                    var child = _children[i];
                    // Hit testing and Offset use only Left, Top, Right and Bottom; the X, Y,
                    // ScaleX and ScaleY set on a child play no part. Android's hit test follows a
                    // child's translation and scale.
                    if (child.Visibility == ViewStates.Visible && e.GetX(0) >= child.Left && e.GetX(0) < child.Right && e.GetY(0) >= child.Top && e.GetY(0) < child.Bottom
                        && child.DispatchTouchEvent(e.Offset(-child.Left, -child.Top)))
                    {
                        _touchTarget = child;
                        return true;
                    }
                }
            }
            else if (_touchTarget != null)
            {
                var target = _touchTarget;
                if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel)
                    _touchTarget = null;
                return target.DispatchTouchEvent(e.Offset(-target.Left, -target.Top));
            }
            return base.DispatchTouchEvent(e);
        }

        internal override bool HasTouchHandling => base.HasTouchHandling || _children.Exists(c => c.HasTouchHandling);

        internal override void DispatchConfigurationChanged(Configuration newConfig)
        {
            base.DispatchConfigurationChanged(newConfig);
            foreach (var child in _children.ToArray())
                child.DispatchConfigurationChanged(newConfig);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context)
        {
        }

        protected SurfaceView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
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
            // Android's MotionEvent has no such public constructor, because events come from
            // MotionEvent.obtain. Built this way, Action stays at 0, which is Down.
            this.x = x;
            this.y = y;
        }

        internal MotionEvent(MotionEventActions action, float[] x, float[] y) : this(x, y)
        {
            Action = action;
        }

        readonly float[] x;
        readonly float[] y;

        public MotionEventActions Action { get; }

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

        internal MotionEvent Offset(float dx, float dy) => new MotionEvent(Action, Array.ConvertAll(x, v => v + dx), Array.ConvertAll(y, v => v + dy));
    }
}
