// Stand-in for Android.Graphics and Android.Graphics.Drawables: called members only. A bitmap
// keeps its size and the file it was decoded from.
using System;
using System.IO;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        protected Bitmap(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        internal Bitmap(int width, int height, Config config, string source)
        {
            Width = width;
            Height = height;
            BitmapConfig = config;
            Source = source;
        }

        public int Width { get; }
        public int Height { get; }
        internal Config BitmapConfig { get; }
        internal string Source { get; }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            if (dstWidth <= 0 || dstHeight <= 0)
                throw new ArgumentException("width and height must be > 0");
            // Only the size changes: filter is ignored and no pixels are resampled, unlike
            // Android, which draws a new scaled bitmap.
            return new Bitmap(dstWidth, dstHeight, src.BitmapConfig, src.Source);
        }

        public sealed class Config : Java.Lang.Object
        {
            Config(string name)
            {
                Name = name;
            }

            internal string Name { get; }

            public static Config Argb8888 { get; } = new Config("ARGB_8888");
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id, Options opts)
        {
            var path = res.GetDrawablePath(id);
            var size = ReadPngSize(path);
            // A file that is not a PNG gives null here, whereas Android also decodes JPEG, WebP
            // and other formats. The size is also the file's own, without the density scaling
            // Android applies to drawables.
            if (size == null)
                return null;
            return new Bitmap(size.Value.Width, size.Value.Height, opts?.InPreferredConfig ?? Bitmap.Config.Argb8888, System.IO.Path.GetFileName(path));
        }

        static (int Width, int Height)? ReadPngSize(string path)
        {
            // PNG: 8-byte signature, then the IHDR chunk with big-endian width and height.
            var head = new byte[24];
            using (var stream = System.IO.File.OpenRead(path))
            {
                if (stream.Read(head, 0, head.Length) < head.Length || head[1] != 'P' || head[2] != 'N' || head[3] != 'G')
                    return null;
            }
            int width = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
            int height = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
            return (width, height);
        }

        public class Options : Java.Lang.Object
        {
            public Bitmap.Config InPreferredConfig { get; set; }
        }
    }

    public class Canvas : Java.Lang.Object
    {
        internal Canvas()
        {
        }
    }

    public struct Color
    {
        public Color(int argb)
        {
            ToArgb = argb;
        }

        internal int ToArgb { get; }

        public static Color Transparent => new Color(0);
    }

    public class SurfaceTexture : Java.Lang.Object
    {
        protected SurfaceTexture(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class PointF : Java.Lang.Object
    {
        public PointF()
        {
        }

        protected PointF(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public float X { get; set; }
        public float Y { get; set; }

        public void Set(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal Drawable(string source)
        {
            Source = source;
        }

        /// <summary>The file name a drawable came from, or its colour.</summary>
        internal string Source { get; }
    }

    internal class ColorDrawable : Drawable
    {
        internal ColorDrawable(Color color) : base("#" + color.ToArgb.ToString("X8"))
        {
        }
    }
}
