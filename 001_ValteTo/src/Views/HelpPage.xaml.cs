/*
 * Builds a help screen as a swipeable carousel of twelve images named "Help_0" through "Help_11".
 * HelpImage holds one image name and raises PropertyChanged when it changes, so the image bound to
 * it can refresh. The constructor fills the collection, gives it to the carousel as items with a
 * template that binds each CachedImage to its item, and then makes the carousel the page content.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CarouselView.FormsPlugin.Abstractions;

namespace ValteTo.Views
{
    /// <summary>
    /// Each instance is the binding context of one carousel item, and SourceString is the value its
    /// CachedImage shows.
    /// </summary>
    public class HelpImage : INotifyPropertyChanged
    {
        private string _source = "";
        public string SourceString
        {
            get { return _source; }
            set
            {
                _source = value;
                OnPropertyChanged("SourceString");
            }
        }
        public HelpImage(string source_str)
        {
            SourceString = source_str;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : ContentPage
    {
        public ObservableCollection<HelpImage> HelpImages;
        const int HelpImageCount = 12;
        CarouselViewControl HelpCarouselView;
        public HelpPage()
        {
            InitializeComponent();
            HelpCarouselView = new CarouselViewControl();
            if (HelpImages == null)
            {
                HelpImages = new ObservableCollection<HelpImage>();
                // With HelpImageCount at 12, i runs from 0 to 11, which gives "Help_0" up to
                // "Help_11".
                for(int i = 0; i < HelpImageCount; i++)
                {
                    HelpImages.Add(new HelpImage("Help_" + i.ToString()));
                }
            }
            HelpCarouselView.ItemsSource = HelpImages;
            HelpCarouselView.ItemTemplate = new DataTemplate(() =>
            {
                FFImageLoading.Forms.CachedImage cachedImage = new FFImageLoading.Forms.CachedImage();
                // With downsampling off, each image is decoded at full size rather than scaled to
                // the view's size.
                cachedImage.DownsampleToViewSize = false;
                // The path is resolved against the item's HelpImage, so a changed SourceString
                // updates the shown image.
                cachedImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "SourceString", BindingMode.TwoWay);
                return cachedImage;
            });
            Content = HelpCarouselView;
        }
    }
}
