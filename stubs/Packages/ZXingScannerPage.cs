// Stand-in for the ZXing.Net.Mobile.Forms package: the scanner page. The camera is a device: the
// picture it sees is read from the netpbm file (P5 grey or P6 colour) that the setting
// VALTETO_CAMERA_IMAGE names, and decoded with ZXing.Net, once the camera permission is granted.
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(Result result);

    public class ZXingScannerPage : ContentPage
    {
        public bool IsScanning { get; set; }

        public event ScanResultDelegate OnScanResult;

        // The picture file is always in focus.
        public void AutoFocus()
        {
        }

        // As a camera does, frames come in while the page shows, off the main thread; each frame
        // with a code raises OnScanResult until IsScanning is turned off.
        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
            Task.Run(async () =>
            {
                while (IsScanning)
                {
                    await Task.Delay(200);
                    var path = Environment.GetEnvironmentVariable("VALTETO_CAMERA_IMAGE");
                    // Without the camera permission the camera gives no pictures.
                    bool camera = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera) == PermissionStatus.Granted;
                    var result = IsScanning && camera && File.Exists(path) ? Decode(File.ReadAllBytes(path)) : null;
                    if (result != null)
                    {
                        OnScanResult?.Invoke(result);
                    }
                }
            });
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }

        static Result Decode(byte[] data)
        {
            int pos = 0;
            string magic = Token(data, ref pos);
            int width = int.Parse(Token(data, ref pos));
            int height = int.Parse(Token(data, ref pos));
            Token(data, ref pos);
            pos++;
            int channels = magic == "P6" ? 3 : 1;
            var pixels = new byte[width * height * channels];
            Array.Copy(data, pos, pixels, 0, Math.Min(pixels.Length, data.Length - pos));
            var source = new RGBLuminanceSource(pixels, width, height,
                channels == 3 ? RGBLuminanceSource.BitmapFormat.RGB24 : RGBLuminanceSource.BitmapFormat.Gray8);
            var reader = new BarcodeReaderGeneric { Options = new DecodingOptions { TryHarder = true } };
            return reader.Decode(source);
        }

        static string Token(byte[] data, ref int pos)
        {
            while (pos < data.Length && (char.IsWhiteSpace((char)data[pos]) || data[pos] == '#'))
            {
                if (data[pos] == '#')
                {
                    while (pos < data.Length && data[pos] != '\n') pos++;
                }
                pos++;
            }
            var sb = new StringBuilder();
            while (pos < data.Length && !char.IsWhiteSpace((char)data[pos]))
            {
                sb.Append((char)data[pos++]);
            }
            return sb.ToString();
        }
    }
}
