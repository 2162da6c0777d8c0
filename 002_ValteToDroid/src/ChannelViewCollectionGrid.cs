using Android.Widget;
using Xamarin.Forms;

namespace ValteTo.Droid
{
    public class ChannelViewCollectionGrid : Grid
    {
        /// <summary>
        /// Each distinct view set is added to Children, and earlier views stay in the grid; null
        /// adds nothing. Setting the same view again raises no change, so it is not added twice.
        /// </summary>
        public static readonly BindableProperty CollectionViewProperty = BindableProperty.Create(propertyName: "CollectionViewProperty", returnType: typeof(View), declaringType: typeof(ChannelViewCollectionGrid), defaultValue: null,
                                                                                                 defaultBindingMode: BindingMode.OneWay, propertyChanged: (bind,o,new_obj) =>
                                                                                                 {
                                                                                                     if (new_obj != null)
                                                                                                         (bind as ChannelViewCollectionGrid).Children.Add((View)new_obj);
                                                                                                 });
        public View Items
        {
            get => (View)GetValue(CollectionViewProperty);
            set => SetValue(CollectionViewProperty, value);
        }
        public ChannelViewCollectionGrid()
        {
            // Bindings declared without a source resolve against this grid itself.
            BindingContext = this;
        }

    }
}
