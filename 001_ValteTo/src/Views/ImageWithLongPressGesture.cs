/*
 * An Image whose long-press start and end are passed on to the dome actions of the app's live
 * view.
 */
using System;
using Xamarin.Forms;

namespace ValteTo.Views
{
    public class ImageWithLongPressGesture : Image
    {
        public EventHandler LongPressActivated;
        public void HandleLongPress(object sender, bool end)
        {
            // On start, the flag is set first so it is already true when the tap handler runs; on
            // release, it is cleared and the dome action stops. Application.Current must be an
            // App, or the cast throws.
            if (!end)
            {
                ((App)Xamarin.Forms.Application.Current).LiveViewInstanse.DomeActionLongPressed = true;
                ((App)Xamarin.Forms.Application.Current).LiveViewInstanse.DomeAction_Tapped(sender, null);
            }
            else
            {
                ((App)Xamarin.Forms.Application.Current).LiveViewInstanse.DomeActionLongPressed = false;
                ((App)Xamarin.Forms.Application.Current).LiveViewInstanse.DomeActionStop();
            }
        }
    }
}
