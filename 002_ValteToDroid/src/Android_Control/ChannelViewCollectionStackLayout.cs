using Xamarin.Forms;

namespace ValteTo.Droid.Android_Control
{
    public class ChannelViewCollectionStackLayout: StackLayout
    {
        /// <summary>
        /// On every value change the new value is cast to StackLayout and appended to Children (null
        /// adds nothing); earlier values stay, so repeated bindings accumulate children.
        /// </summary>
        public static readonly BindableProperty CollectionViewProperty =
         BindableProperty.Create("CollectionViewProperty", typeof(StackLayout), typeof(ChannelViewCollectionStackLayout),null, 
             BindingMode.OneWay, null, (bind, o, new_obj) =>
             {
                 if (new_obj != null)
                     (bind as ChannelViewCollectionStackLayout).Children.Add((StackLayout)new_obj);
             });
        public ChannelViewCollectionStackLayout():base()
        {
            // Makes bindings on this control resolve against itself.
            this.BindingContext = this;
        }
    }
}
