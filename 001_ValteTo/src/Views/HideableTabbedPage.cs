/*
 * Extends TabbedPage with a bindable IsHidden flag that defaults to false; the class only stores
 * the value and leaves any hiding to code that reads it.
 */
using Xamarin.Forms;
namespace ValteTo.Views
{
    public class HideableTabbedPage : TabbedPage
    {
        public static readonly BindableProperty IsHiddenProperty =
            BindableProperty.Create("IsHidden", typeof(bool), typeof(HideableTabbedPage), false, BindingMode.OneWay);
        public bool IsHidden
        {
            get { return (bool)GetValue(IsHiddenProperty); }
            set { SetValue(IsHiddenProperty, value); }
        }
    }
}
