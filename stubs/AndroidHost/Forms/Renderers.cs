// Stand-in for Xamarin.Forms.Platform.Android's renderer classes: called members only. The host
// platform creates them for the elements it shows and hands them the element (OnElementChanged).
using System;
using System.ComponentModel;
using Android.Content;
using Android.Widget;
using AndroidHost;
using Google.Android.Material.Tabs;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    internal interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        internal ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use VisualElementRenderer(Context) instead.")]
        protected VisualElementRenderer() : base(Forms.Context)
        {
        }

        public TElement Element { get; private set; }

        public global::Android.Views.ViewGroup ViewGroup => this;

        VisualElement IVisualElementRenderer.Element => Element;

        AView IVisualElementRenderer.View => this;

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (Element != null)
                Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use PageRenderer(Context) instead.")]
        public PageRenderer()
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ViewRenderer(Context) instead.")]
        protected ViewRenderer()
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null)
                RemoveView(Control);
            Control = control;
            AddView(control);
        }
    }

    public class ImageRenderer : ViewRenderer<Image, ImageView>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ImageRenderer(Context) instead.")]
        public ImageRenderer()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
                SetNativeControl(new ImageView(Context));
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    /// <summary>
    /// Children as the real one: [0] the pager holding the pages, [1] the tab bar, one tab per page.
    /// </summary>
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        readonly FrameLayout _pager;
        readonly TabLayout _tabLayout;

        [Obsolete("This constructor is obsolete as of version 2.5. Please use TabbedPageRenderer(Context) instead.")]
        public TabbedPageRenderer()
        {
            // The pager is an empty FrameLayout, and no page view is ever added to it, unlike the
            // real renderer, which hosts the pages in a view pager.
            _pager = new FrameLayout(Context);
            _tabLayout = new TabLayout(Context);
            AddView(_pager);
            AddView(_tabLayout);
        }

        internal TabLayout TabLayout => _tabLayout;

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                e.OldElement.CurrentPageChanged -= OnCurrentPageChanged;
                e.OldElement.PagesChanged -= OnPagesChanged;
            }
            if (e.NewElement != null)
            {
                e.NewElement.CurrentPageChanged += OnCurrentPageChanged;
                e.NewElement.PagesChanged += OnPagesChanged;
                SetupTabs();
            }
        }

        void OnPagesChanged(object sender, EventArgs e) => SetupTabs();

        void OnCurrentPageChanged(object sender, EventArgs e) => _tabLayout.SelectedPosition = Element.Children.IndexOf(Element.CurrentPage);

        void OnPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Page.TitleProperty.PropertyName || e.PropertyName == Page.IconImageSourceProperty.PropertyName)
                SetupTabs();
        }

        void SetupTabs()
        {
            _tabLayout.RemoveAllTabs();
            foreach (var page in Element.Children)
            {
                page.PropertyChanged -= OnPagePropertyChanged;
                page.PropertyChanged += OnPagePropertyChanged;
                var tab = _tabLayout.AddTab(page.Title);
                if (page.IconImageSource is FileImageSource icon)
                    tab.SetIcon(icon.File);
            }
            _tabLayout.SelectedPosition = Element.Children.IndexOf(Element.CurrentPage);
        }

        /// <summary>A tap on a tab selects its page, as the tab bar's listener does.</summary>
        internal void TabTapped(int position)
        {
            if (position >= 0 && position < Element.Children.Count)
                Element.CurrentPage = Element.Children[position];
        }
    }
}
