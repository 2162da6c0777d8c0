/*
 * Adds long-press handling to ImageWithLongPressGesture. A LongClick records that a long press is
 * active and calls the element's HandleLongPress. A touch listener watches for the finger lifting
 * or the gesture being cancelled after that. It then clears the state and posts a stop of the dome
 * action to the live-view object on the main thread. All state is static, so every renderer
 * instance shares it.
 */
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

using ValteTo.Views;
using ValteTo.Droid.Android_Control.Renderer;


[assembly : ExportRenderer(typeof(ImageWithLongPressGesture), typeof(ValteTo.Droid.Android_Renderer.LongPressGestureRecognizerImageRenderer))]
namespace ValteTo.Droid.Android_Renderer
{
    public class LongPressGestureRecognizerImageRenderer : ImageRenderer
    {
        /// <summary>
        /// Static, so these hold the last element attached or long-pressed across all image
        /// renderers, not one per image.
        /// </summary>
        static ImageWithLongPressGesture view;
        static bool IsLongClicked = false;
        static bool IsLongClickedEnd = false;
        public LongPressGestureRecognizerImageRenderer()
        {
            // IsLongClickedEnd is only ever assigned false, so HandleLongPress always receives
            // false here.
            LongClick += (sender, args) => {
                view = (sender as ImageRenderer).Element as ImageWithLongPressGesture;
                IsLongClicked = true;
                view.HandleLongPress(view, IsLongClickedEnd);
            };
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);
            // Each element change installs a new listener; the listener keeps no state of its own.
            this.SetOnTouchListener(new touchListener());
            if (e.NewElement != null)
            {
                view = e.NewElement as ImageWithLongPressGesture;
            }
        }
        internal class touchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                // Only a release (or a cancelled gesture) that follows a long press stops the camera
                // move. The flags are cleared before the stop is posted, so a second Up does nothing.
                if((e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel) && IsLongClicked == true)
                {
                    IsLongClickedEnd = false;
                    IsLongClicked = false;
                    Device.BeginInvokeOnMainThread(() => {
                        ((App)Xamarin.Forms.Application.Current).LiveViewInstanse.DomeActionLongPressed = false;
                        ((App)Xamarin.Forms.Application.Current).LiveViewInstanse.DomeActionStop();
                    });
                }

                // Returning false leaves the event unconsumed, so the view's own touch handling
                // still runs; that handling is what raises LongClick.
                return false;
            }
        }
    }
}
