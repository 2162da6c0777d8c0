// Stand-in for Com.Wang.Avi.AVLoadingIndicatorView (the loading spinner): called members only.
using Android.Content;
using Android.Views;

namespace Com.Wang.Avi
{
    public class AVLoadingIndicatorView : View
    {
        public AVLoadingIndicatorView(Context context) : base(context)
        {
        }

        internal string Indicator { get; private set; }

        public void SetIndicator(string indicatorName)
        {
            // This stub only keeps the name, while the library builds the named indicator and
            // draws it.
            Indicator = indicatorName;
        }

        public void Show()
        {
            Visibility = ViewStates.Visible;
        }

        public void Hide()
        {
            Visibility = ViewStates.Gone;
        }
    }
}
