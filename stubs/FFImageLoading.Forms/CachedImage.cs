// Stand-in for FFImageLoading.Forms' CachedImage: an image view with its source.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// Only stores Source: unlike FFImageLoading's CachedImage, it loads, caches and downsamples
    /// nothing, and DownsampleToViewSize is never read.
    /// </summary>
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public bool DownsampleToViewSize { get; set; }
    }
}
