// Stand-in for AndroidX.Core.Content.ContextCompat and the AndroidX.AppCompat.Widget namespace
// (imported by 002, nothing used).
using Android.Content;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id)
        {
            return context.Resources.GetColor(id);
        }

        public static Drawable GetDrawable(Context context, int id)
        {
            return new Drawable(System.IO.Path.GetFileName(context.Resources.GetDrawablePath(id)));
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    // Keeps the namespace present for `using AndroidX.AppCompat.Widget;`.
    internal static class NamespaceAnchor
    {
    }
}
