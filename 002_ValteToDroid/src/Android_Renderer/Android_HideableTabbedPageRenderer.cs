/*
 * Renders HideableTabbedPage on Android. It drives the Material TabLayout from two page events. An
 * IsHidden property change makes the TabLayout Gone or Visible. Every other property change
 * ensures one CurrentPageChanged subscription, and that handler posts an icon update for each tab.
 * The icon update picks an active or idle drawable by tab position and selection.
 */
using System;
using Android.Content;
using Google.Android.Material.Tabs;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

using ValteTo.Droid.Android_Control.Renderer;
using ValteTo.Views;
using AndroidX.AppCompat.Widget;
using Xamarin.Forms.Internals;
using Android.Views;

[assembly: ExportRenderer(typeof(HideableTabbedPage), typeof(ValteTo.Droid.Android_Renderer.Android_HideableTabbedPageRenderer))]
namespace ValteTo.Droid.Android_Renderer
{
    [Obsolete]
    public class Android_HideableTabbedPageRenderer : TabbedPageRenderer
    {
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // A change to IsHidden only shows or hides the tab bar and returns. Any other property
            // change reaches the subscription below, which is made once.
            if (e.PropertyName == HideableTabbedPage.IsHiddenProperty.PropertyName)
            {
                OnTabBarHidden((Element as HideableTabbedPage).IsHidden);
                return;
            }         
            // Removing before adding keeps the handler attached once however many property changes
            // arrive. Removing a handler that was never added does nothing.
            Element.CurrentPageChanged -= HandleCurrentPageChanged;
            Element.CurrentPageChanged += HandleCurrentPageChanged;
        }

        /// <summary>
        /// Scans every direct child and keeps the last TabLayout found. With none, neither branch
        /// below changes anything.
        /// </summary>
        private void OnTabBarHidden(bool isHidden)
        {
            Google.Android.Material.Tabs.TabLayout tab = null;
            for (int i = 0; i < ViewGroup.ChildCount; i++)
            {
                Android.Views.View child = ViewGroup.GetChildAt(i);
                if (child is Google.Android.Material.Tabs.TabLayout)
                {
                    tab = (Google.Android.Material.Tabs.TabLayout)child;
                }
            }

            // Gone, unlike Invisible, also frees the bar's layout space.
            if (isHidden)
            {
                if (tab != null)
                    tab.Visibility = ViewStates.Gone;
            }
            else
            {
                if (tab != null)
                    tab.Visibility = ViewStates.Visible;
            }
        }

        private void HandleCurrentPageChanged(object sender, EventArgs e)
        {
            // This handler does not search; it takes child index 1 as the TabLayout. The cast
            // throws if that child is not a TabLayout.
            Google.Android.Material.Tabs.TabLayout tab = (TabLayout)ViewGroup.GetChildAt(1);

            for (int i = 0; i < tab.TabCount; i++)
            {
                TabLayout.Tab currentTab = tab.GetTabAt(i);
                // currentTab is declared inside the loop, so each posted action captures its own
                // tab. Position and IsSelected are read when the action runs on the main thread,
                // not when it is posted.
                Device.BeginInvokeOnMainThread(() => UpdateTab(currentTab.Position, currentTab, currentTab.IsSelected));
            }
        }

        /// <summary>
        /// Positions 0 to 3 map to four active/idle icon pairs, and any other position keeps its
        /// icon. For example, moving from tab 1 to tab 2 gives tab 2 the active playback icon and
        /// tab 1 the idle live-view icon.
        /// </summary>
        private void UpdateTab(int idx, Google.Android.Material.Tabs.TabLayout.Tab tab, bool isSelected)
        {
            if (isSelected)
            {
                switch (idx)
                {
                    case 0:
                        tab.SetIcon(Resource.Drawable.tab_live_bookmark_active);
                        break;
                    case 1:
                        tab.SetIcon(Resource.Drawable.tab_live_view_active);
                        break;
                    case 2:
                        tab.SetIcon(Resource.Drawable.tab_playback_active);
                        break;
                    case 3:
                        tab.SetIcon(Resource.Drawable.tab_playback_bookmark_active);
                        break;
                }
            }
            else
            {
                switch (idx)
                {
                    case 0:
                        tab.SetIcon(Resource.Drawable.tab_live_bookmark_idle);
                        break;
                    case 1:
                        tab.SetIcon(Resource.Drawable.tab_live_view_idle);
                        break;
                    case 2:
                        tab.SetIcon(Resource.Drawable.tab_playback_idle);
                        break;
                    case 3:
                        tab.SetIcon(Resource.Drawable.tab_playback_bookmark_idle);
                        break;
                }
            }
        }
    }
}
