// Stand-in for Java.IO.File and the Java.Lang.Reflect namespace (imported by 002, nothing used).
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        internal File(string pathname)
        {
            AbsolutePath = System.IO.Path.GetFullPath(pathname);
        }

        public string AbsolutePath { get; }
    }
}

namespace Java.Lang.Reflect
{
    // Keeps the namespace present for `using Java.Lang.Reflect;`.
    internal static class NamespaceAnchor
    {
    }
}
