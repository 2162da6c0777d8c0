// Stand-in for the LibVLCSharp.Forms package: the Forms video view holding its MediaPlayer.
using LibVLCSharp.Shared;
using Xamarin.Forms;

namespace LibVLCSharp.Forms.Shared
{
    public class VideoView : View
    {
        public MediaPlayer MediaPlayer { get; set; }
    }
}
