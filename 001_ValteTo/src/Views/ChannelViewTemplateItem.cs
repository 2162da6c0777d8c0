/*
 * Holds one object of any type as PageView and raises PropertyChanged named "PageView" on each
 * assignment, so bindings can refresh when the view changes.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace ValteTo.Views
{
    public class ChannelViewTemplateItem : INotifyPropertyChanged
    {
        object _page_view = null;
        public object PageView
        {
            get
            {
                return _page_view;
            }
            set
            {
                this._page_view = value;
                // Fires on every set, even when the same object is assigned again.
                OnPropertyChanged("PageView");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
