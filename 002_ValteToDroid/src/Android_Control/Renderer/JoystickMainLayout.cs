using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ValteTo.Droid.Android_Control.Renderer
{
    /// <summary>
    /// The joystick pad: a touch at (x, y) is reported as its offset from the pad's centre in
    /// percent of the pad's radius (x to the right, y upwards, -100..100, held within the radius),
    /// the distance as a percentage of the radius and the angle in degrees counter-clockwise from
    /// the right. Lifting the finger reports the centre again.
    /// </summary>
    public class JoystickMainLayout : LinearLayout, View.IOnTouchListener
    {
        private Action<int, int, double, double> _touchListener;

        public JoystickMainLayout(Context context) : base(context)
        {
            SetOnTouchListener(this);
        }

        public void AddTouchListener(Action<int, int, double, double> listener)
        {
            _touchListener = listener;
        }

        public void RemoveTouchListener()
        {
            _touchListener = null;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                _touchListener?.Invoke(0, 0, 0, 0);
                return true;
            }
            if (e.Action != MotionEventActions.Down && e.Action != MotionEventActions.Move)
                return false;

            double radius = Math.Min(Width, Height) / 2.0;
            if (radius <= 0)
                return true;
            double dx = e.GetX(0) - Width / 2.0;
            double dy = Height / 2.0 - e.GetY(0);
            double distance = Math.Sqrt(dx * dx + dy * dy);
            if (distance > radius)
            {
                dx = dx * radius / distance;
                dy = dy * radius / distance;
                distance = radius;
            }
            double angle = Math.Atan2(dy, dx) * 180 / Math.PI;
            if (angle < 0)
                angle += 360;
            _touchListener?.Invoke((int)Math.Round(dx * 100 / radius), (int)Math.Round(dy * 100 / radius), distance * 100 / radius, angle);
            return true;
        }
    }
}
