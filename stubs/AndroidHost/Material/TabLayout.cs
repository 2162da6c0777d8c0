// Stand-in for Google.Android.Material.Tabs.TabLayout: called members only.
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Google.Android.Material.Tabs
{
    public class TabLayout : ViewGroup
    {
        readonly List<Tab> _tabs = new List<Tab>();

        internal TabLayout(Context context) : base(context)
        {
        }

        public int TabCount => _tabs.Count;

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        internal Tab AddTab(string text)
        {
            var tab = new Tab(this, text);
            _tabs.Add(tab);
            return tab;
        }

        internal void RemoveAllTabs() => _tabs.Clear();

        internal int SelectedPosition { get; set; } = -1;

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;

            internal Tab(TabLayout parent, string text)
            {
                _parent = parent;
                Text = text;
            }

            internal string Text { get; set; }
            internal string Icon { get; private set; }

            public int Position => _parent._tabs.IndexOf(this);

            public bool IsSelected => _parent.SelectedPosition == Position;

            public Tab SetIcon(int resId)
            {
                // Only the resource's entry name is kept as Icon, where the real Tab loads and
                // shows the drawable.
                Icon = _parent.Context.Resources.GetResourceEntryName(resId);
                return this;
            }

            internal void SetIcon(string fileName) => Icon = fileName;
        }
    }
}
