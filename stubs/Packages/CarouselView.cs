// Stand-in for the CarouselView.FormsPlugin package: a view that shows the first of its items
// through its template.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class CarouselViewControl : ContentView
    {
        IEnumerable _itemsSource;
        DataTemplate _itemTemplate;

        public IEnumerable ItemsSource
        {
            set { _itemsSource = value; Show(); }
        }

        public DataTemplate ItemTemplate
        {
            set { _itemTemplate = value; Show(); }
        }

        /// <summary>
        /// Builds a view for the first item only, where the plugin's carousel pages through every
        /// item.
        /// </summary>
        void Show()
        {
            var item = _itemsSource?.Cast<object>().FirstOrDefault();
            if (_itemTemplate == null || item == null)
            {
                return;
            }
            var view = (View)_itemTemplate.CreateContent();
            view.BindingContext = item;
            Content = view;
        }
    }

    public class PositionSelectedEventArgs : System.EventArgs
    {
    }
}
