// The QR code a recorder shows for the phone to scan: its address, account and RTSP port, the
// password AES-encrypted with the key the app shares with it. Written as a netpbm (P5) picture,
// as the phone's camera sees it.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ZXing;
using ZXing.QrCode;

namespace ValteTo.Stubs.Devices
{
    public static class QrCode
    {
        public static string Payload(string host, int port, string user, string password, int rtspPort)
        {
            return "http://" + host + ":" + port + "?user=" + user + "&password=" + Encrypt(password) + "&rtsp_port=" + rtspPort;
        }

        // AES-128-ECB; the text is padded with zeros to whole blocks, then one more block whose
        // first byte is 16 + the number of zeros added.
        public static string Encrypt(string password)
        {
            byte[] text = Encoding.UTF8.GetBytes(password);
            int add = (16 - text.Length % 16) % 16;
            byte[] plain = new byte[text.Length + add + 16];
            text.CopyTo(plain, 0);
            plain[text.Length + add] = (byte)(16 + add);
            using Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes("YOUR_QR_CODE_KEY");
            return Convert.ToBase64String(aes.EncryptEcb(plain, PaddingMode.None));
        }

        public static void WritePicture(string path, string text)
        {
            var matrix = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, 300, 300);
            var pixels = new byte[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    pixels[y * matrix.Width + x] = matrix[x, y] ? (byte)0 : (byte)255;
                }
            }
            using var file = File.Create(path);
            file.Write(Encoding.ASCII.GetBytes("P5\n" + matrix.Width + " " + matrix.Height + "\n255\n"));
            file.Write(pixels);
        }
    }
}
