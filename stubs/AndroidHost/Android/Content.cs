// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res: called members only.
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using AndroidHost;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public Permission CheckSelfPermission(string permission)
        {
            return HostDevice.Current.IsGranted(permission) ? Permission.Granted : Permission.Denied;
        }

        public Java.IO.File GetExternalFilesDir(string type)
        {
            // The app's own folder on shared storage; Android creates it on first ask.
            var dir = Path.Combine(HostDevice.Current.ExternalStorage, "Android", "data", HostDevice.Current.PackageName, "files", type ?? "");
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }

        public ContentResolver ContentResolver => HostDevice.Current.ContentResolver;

        public Resources Resources => HostDevice.Current.Resources;
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver()
        {
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2,
    }

    public class Configuration : Java.Lang.Object
    {
        internal Configuration()
        {
        }

        public Orientation Orientation { get; internal set; }
    }

    /// <summary>
    /// The app's resources: ids are the constants of the app's Resource class, files lie in the
    /// Resources folder beside the app (drawable*/name.*, values/colors.xml).
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        readonly Type _resourceClass;
        readonly string _root;

        internal Resources(Type resourceClass, string root)
        {
            _resourceClass = resourceClass;
            _root = root;
        }

        public Configuration Configuration => HostDevice.Current.Configuration;

        internal string GetResourceEntryName(int resid)
        {
            return FindName(resid, out _) ?? throw new NotFoundException("Resource ID #0x" + resid.ToString("x"));
        }

        string FindName(int resid, out string kind)
        {
            kind = null;
            if (_resourceClass == null)
                return null;
            foreach (var nested in _resourceClass.GetNestedTypes())
            {
                foreach (var field in nested.GetFields())
                {
                    if (field.IsLiteral && field.FieldType == typeof(int) && (int)field.GetRawConstantValue() == resid)
                    {
                        kind = nested.Name.ToLowerInvariant();
                        return field.Name;
                    }
                }
            }
            return null;
        }

        internal string GetDrawablePath(int resid)
        {
            var name = FindName(resid, out var kind);
            if (name == null || kind != "drawable" || !Directory.Exists(_root))
                throw new NotFoundException("Resource ID #0x" + resid.ToString("x"));
            // The first matching file in any drawable* folder is used, in directory listing order.
            // Android instead picks the folder whose qualifiers, such as screen density, best
            // match the device.
            foreach (var dir in Directory.GetDirectories(_root, "drawable*"))
            {
                foreach (var file in Directory.GetFiles(dir, name + ".*"))
                    return file;
            }
            throw new NotFoundException("File for drawable " + name + " not found");
        }

        internal int GetColor(int resid)
        {
            var name = FindName(resid, out var kind);
            // Only values/colors.xml is read, while Android resolves colours from any values file
            // and from qualified folders such as values-night.
            var file = Path.Combine(_root, "values", "colors.xml");
            if (name == null || kind != "color" || !System.IO.File.Exists(file))
                throw new NotFoundException("Resource ID #0x" + resid.ToString("x"));
            var doc = System.Xml.Linq.XDocument.Load(file);
            foreach (var color in doc.Root.Elements("color"))
            {
                if ((string)color.Attribute("name") == name)
                    return ParseColor(color.Value.Trim());
            }
            throw new NotFoundException("Color " + name + " not found");
        }

        static int ParseColor(string text)
        {
            // #RGB, #ARGB, #RRGGBB or #AARRGGBB as in Android's values files.
            var hex = text.TrimStart('#');
            if (hex.Length <= 4)
            {
                var wide = "";
                foreach (var c in hex)
                    wide += new string(c, 2);
                hex = wide;
            }
            if (hex.Length == 6)
                hex = "FF" + hex;
            return unchecked((int)Convert.ToUInt32(hex, 16));
        }

        internal class NotFoundException : Exception
        {
            internal NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
