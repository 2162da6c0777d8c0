/*
 * Hosts a native JoystickMainLayout for the shared JoystickControl. It creates the layout once per
 * renderer and removes its touch listener when the old element goes away. For a new element it
 * installs a callback that copies the x and y position, distance and angle onto the current
 * element on each report.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using ValteTo.Droid.Android_Control.Renderer;
using Android.Content.Res;
using ValteTo.Views;
using ValteTo.Droid.Android_Services;
using Android.OS;

[assembly: ExportRenderer(typeof(JoystickControl), typeof(ValteTo.Droid.Android_Renderer.JoystickRenderer))]
namespace ValteTo.Droid.Android_Renderer
{
    class JoystickRenderer : ViewRenderer<JoystickControl, JoystickMainLayout>
    {
        private JoystickMainLayout _JoystickMainLayout;

        protected override void OnElementChanged(ElementChangedEventArgs<JoystickControl> e)
        {
            base.OnElementChanged(e);

            // The native layout is built only the first time, and later element changes reuse it.
            if (Control == null)
            {
                _JoystickMainLayout = new JoystickMainLayout(Context);
                SetNativeControl(_JoystickMainLayout);
            }
            if (e.OldElement != null)
            {
                //Unsubscribe
                _JoystickMainLayout.RemoveTouchListener();
            }
            if (e.NewElement != null)
            {
                //Subscribe
                _JoystickMainLayout.AddTouchListener((xposition, yposition, distance, angle) =>
                {
                    Element.Xposition =  xposition;
                    Element.Yposition = yposition;
                    Element.Distance = distance;
                    Element.Angle = angle;               
                });
            }

        }
    }
}
