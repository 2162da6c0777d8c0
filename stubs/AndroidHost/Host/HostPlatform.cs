// The headless Xamarin.Forms platform: it shows the app's pages, creates the renderer registered
// with ExportRenderer for each page and view and hands it the element, lays the pages out on the
// device's screen, and puts alerts and action sheets on the screen until the user answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Content.Res;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

namespace AndroidHost
{
    internal sealed class HostPlatform
    {
        internal const double ToolbarDp = 56, TabBarDp = 48;
        static readonly PropertyInfo IsPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> _renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        readonly List<IVisualElementRenderer> _attached = new List<IVisualElementRenderer>();
        readonly HashSet<NativeViewWrapper> _wrappers = new HashSet<NativeViewWrapper>();

        internal static HostPlatform Current { get; private set; }

        internal HostPlatform(FormsAppCompatActivity activity, Application application)
        {
            Activity = activity;
            Application = application;
            Current = this;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, args) =>
            {
                var dialog = new Dialog(args.Title, args.Message);
                dialog.Add(args.Accept, () => args.SetResult(true));
                dialog.Add(args.Cancel, () => args.SetResult(false));
                dialog.OnBack = () => args.SetResult(false);
                Show(dialog);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (sender, args) =>
            {
                var dialog = new Dialog(args.Title, null);
                dialog.Add(args.Destruction, () => args.SetResult(args.Destruction));
                foreach (var button in args.Buttons)
                    dialog.Add(button, () => args.SetResult(button));
                dialog.Add(args.Cancel, () => args.SetResult(args.Cancel));
                dialog.OnBack = () => args.SetResult(args.Cancel);
                Show(dialog);
            });
            // The app's pages are shown (and their renderers made) as it is loaded.
            Looper.Main.Idle = Sync;
            Sync();
        }

        internal Android.App.Activity Activity { get; }
        internal Application Application { get; }
        internal List<Dialog> Dialogs { get; } = new List<Dialog>();
        internal List<Uri> OpenedUris { get; } = new List<Uri>();

        internal void Show(Dialog dialog) => Dialogs.Add(dialog);

        internal void Answer(Dialog dialog, Action answer)
        {
            Dialogs.Remove(dialog);
            answer?.Invoke();
        }

        internal bool SendBackButtonPressed() => Application.MainPage?.SendBackButtonPressed() ?? false;

        internal IVisualElementRenderer GetRenderer(VisualElement element) => element != null && _renderers.TryGetValue(element, out var r) ? r : null;

        /// <summary>The pages on the screen, bottom first: the main page, then modal pages.</summary>
        internal IEnumerable<Page> Roots()
        {
            var main = Application.MainPage;
            if (main == null)
                yield break;
            yield return main;
            foreach (var modal in main.Navigation.ModalStack)
                yield return modal;
        }

        /// <summary>
        /// Runs whenever the main thread goes idle: every element shown gets the platform and its
        /// renderer, then the pages are laid out on the screen.
        /// </summary>
        internal void Sync()
        {
            _attached.Clear();
            _wrappers.Clear();
            foreach (var root in Roots())
                Attach(root);
            Layout();
            UpdateAppearing();
        }

        List<Page> _shown = new List<Page>();

        /// <summary>
        /// The pages the user sees now (the top root down to its current page) get Appearing,
        /// those no longer seen get Disappearing, as when the real platform shows or hides them.
        /// </summary>
        void UpdateAppearing()
        {
            var shown = new List<Page>();
            for (var page = Roots().LastOrDefault(); page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                shown.Add(page);
            var old = _shown;
            _shown = shown;
            for (int i = old.Count - 1; i >= 0; i--)
            {
                if (!shown.Contains(old[i]))
                    old[i].SendDisappearing();
            }
            foreach (var page in shown)
            {
                if (!old.Contains(page))
                    page.SendAppearing();
            }
        }

        void Attach(Element element)
        {
            if (element is NativeViewWrapper wrapper)
                _wrappers.Add(wrapper);
            if (element is VisualElement visual)
            {
                if (!visual.IsPlatformEnabled)
                    IsPlatformEnabled.SetValue(visual, true);
                if (!_renderers.TryGetValue(visual, out var renderer))
                {
                    renderer = CreateRenderer(visual);
                    _renderers.Add(visual, renderer);
                    renderer?.SetElement(visual);
                    if (visual is NavigationPage nav)
                        Animate((INavigationPageController)nav);
                }
                if (renderer != null)
                    _attached.Add(renderer);
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToArray())
                Attach(child);
            if (element is ListView list)
            {
                foreach (var cell in ((ITemplatedItemsView<Cell>)list).TemplatedItems.ToArray())
                {
                    if (cell is ViewCell viewCell && viewCell.View != null)
                        Attach(viewCell.View);
                }
            }
        }

        // As on a device, a push or pop finishes after the page change has been shown, not
        // within the call that asked for it.
        static void Animate(INavigationPageController nav)
        {
            EventHandler<NavigationRequestedEventArgs> later = (sender, args) => args.Task = NextTurn();
            nav.PushRequested += later;
            nav.PopRequested += later;
            nav.PopToRootRequested += later;
        }

        static async System.Threading.Tasks.Task<bool> NextTurn()
        {
            await System.Threading.Tasks.Task.Yield();
            return true;
        }

        static IVisualElementRenderer CreateRenderer(VisualElement element)
        {
            // The renderers here have the obsolete parameterless constructor, which takes
            // Forms.Context (the activity) as their Context.
            var type = Registrar.Registered.GetHandlerTypeForObject(element);
            if (type == null || !typeof(IVisualElementRenderer).IsAssignableFrom(type))
                return null;
            return (IVisualElementRenderer)Activator.CreateInstance(type, true);
        }

        void Layout()
        {
            var device = HostDevice.Current;
            var area = new Rectangle(0, 0, device.PixelWidth / HostDevice.Density, device.PixelHeight / HostDevice.Density - HostDevice.StatusBarDp);
            foreach (var root in Roots())
            {
                root.Layout(area);
                LayoutPage(root, area);
            }
            foreach (var renderer in _attached)
                LayoutView(renderer.View, renderer.Element);
            foreach (var wrapper in _wrappers)
                LayoutView(wrapper.NativeView, wrapper);
        }

        void LayoutPage(Page page, Rectangle area)
        {
            switch (page)
            {
                case NavigationPage nav when nav.CurrentPage != null:
                    var bar = NavigationPage.GetHasNavigationBar(nav.CurrentPage) ? ToolbarDp : 0;
                    var below = new Rectangle(0, bar, area.Width, Math.Max(0, area.Height - bar));
                    nav.CurrentPage.Layout(below);
                    LayoutPage(nav.CurrentPage, new Rectangle(0, 0, below.Width, below.Height));
                    break;
                case TabbedPage tabs:
                    var tabBar = TabsShown(tabs) ? TabBarDp : 0;
                    var content = new Rectangle(0, tabBar, area.Width, Math.Max(0, area.Height - tabBar));
                    foreach (var child in tabs.Children)
                    {
                        child.Layout(content);
                        LayoutPage(child, new Rectangle(0, 0, content.Width, content.Height));
                    }
                    break;
            }
        }

        internal bool TabsShown(TabbedPage tabs) => GetRenderer(tabs) is TabbedPageRenderer r && r.TabLayout.Visibility == ViewStates.Visible;

        /// <summary>A native view takes its element's place on the screen, in pixels.</summary>
        static void LayoutView(Android.Views.View view, VisualElement element)
        {
            if (element == null)
                return;
            var b = element.Bounds;
            int w = (int)(b.Width * HostDevice.Density), h = (int)(b.Height * HostDevice.Density);
            if (w <= 0 || h <= 0 || (view.Width == w && view.Height == h))
                return;
            view.Measure(Android.Views.View.MeasureSpec.MakeExactly(w), Android.Views.View.MeasureSpec.MakeExactly(h));
            int x = (int)(b.X * HostDevice.Density), y = (int)(b.Y * HostDevice.Density);
            view.Layout(x, y, x + w, y + h);
            view.Draw(new Android.Graphics.Canvas());
        }

        /// <summary>Rotation: every view on the screen hears of the new configuration, then the pages get the new size.</summary>
        internal void ConfigurationChanged(Configuration newConfig)
        {
            ((HostDeviceInfo)Device.Info).Rotated();
            foreach (var renderer in _attached.ToArray())
                renderer.View.DispatchConfigurationChanged(newConfig);
            Layout();
        }
    }
}
