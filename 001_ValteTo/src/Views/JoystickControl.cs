/*
 * Holds the joystick's position, distance and angle as bindable properties, and passes position
 * changes to the app's live view on the main thread. Setting Xposition and then Yposition raises
 * OnPropertyChanged twice, but the pending flag queues only one update, and that update reads both
 * values when it runs.
 */
using Xamarin.Forms;

namespace ValteTo.Views
{
    // The joystick of the dome panel; the platform renderer sets the position it is moved to,
    // and the live view steers the dome by it.
    public class JoystickControl : View
    {
        /// <summary>
        /// True from the moment an update is queued until it runs, so position changes made in
        /// between fold into that single update.
        /// </summary>
        private bool _positionPending;

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The renderer sets x, then y: the live view hears the position once, after both.
            if ((propertyName == nameof(Xposition) || propertyName == nameof(Yposition)) && !_positionPending)
            {
                _positionPending = true;
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Cleared before forwarding, so a change made during or after this call queues
                    // a fresh update.
                    _positionPending = false;
                    ((App)Application.Current).LiveViewInstanse.updatePtzMovePos(Xposition, Yposition);
                });
            }
        }

        public static readonly BindableProperty XpositionProperty =
            BindableProperty.Create(nameof(Xposition), typeof(int), typeof(JoystickControl), 0);
        public static readonly BindableProperty YpositionProperty =
            BindableProperty.Create(nameof(Yposition), typeof(int), typeof(JoystickControl), 0);
        /// <summary>
        /// Changes to Distance and Angle never reach the live view, because only the two position
        /// properties trigger it.
        /// </summary>
        public static readonly BindableProperty DistanceProperty =
            BindableProperty.Create(nameof(Distance), typeof(double), typeof(JoystickControl), 0.0);
        public static readonly BindableProperty AngleProperty =
            BindableProperty.Create(nameof(Angle), typeof(double), typeof(JoystickControl), 0.0);

        public int Xposition
        {
            get { return (int)GetValue(XpositionProperty); }
            set { SetValue(XpositionProperty, value); }
        }

        public int Yposition
        {
            get { return (int)GetValue(YpositionProperty); }
            set { SetValue(YpositionProperty, value); }
        }

        public double Distance
        {
            get { return (double)GetValue(DistanceProperty); }
            set { SetValue(DistanceProperty, value); }
        }

        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }
    }
}
