// The device stand-ins as a command-line program, on 127.0.0.1 only:
//   dotnet run --project stubs/Devices -- recorder --port 8081 --rtsp-port 8554 --account admin:1234
//       [--account guest:pw:nopb] [--cameras 4] [--recording ch,start,end]... [--event id,ch,type,time[,hdd_idx]]...
//       [--tz-offset minutes] [--session-seconds N] [--config recorder.json] [--qr picture.pgm]
//   dotnet run --project stubs/Devices -- cloud --port 8090 --account user@example.com:pw
//       [--nvr name,mac,host:port,user:password[,rtsp_port]]... [--session-seconds N] [--config cloud.json]
// Port 0 (the default) takes a free port. Times are Unix seconds or ISO 8601 (2026-12-14T05:00:00Z).
// ":nopb" marks a recorder account without playback authority; --cameras N adds cameras 1..N; each
// --nvr belongs to the cloud --account before it. A --config file holds RecorderData or CloudData
// (Data.cs) as JSON, property names in any case; the flags add to it. The program prints its
// ports, then a line per PTZ, playback speed and push registration command, until stopped.
// --qr writes the QR code the recorder shows for its first account (a picture for VALTETO_CAMERA_IMAGE);
//   dotnet run --project stubs/Devices -- qr TEXT picture.pgm   writes a QR code of any text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;

namespace ValteTo.Stubs.Devices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var o = Enumerable.Range(0, (args.Length - 1) / 2).Select(i => (Key: args[2 * i + 1], Value: args[2 * i + 2])).ToList();
            string Get(string key, string fallback) => o.Where(x => x.Key == key).Select(x => x.Value).LastOrDefault() ?? fallback;
            int port = int.Parse(Get("--port", "0")), rtspPort = int.Parse(Get("--rtsp-port", "0"));
            string config = Get("--config", null);
            config = config == null ? "{}" : File.ReadAllText(config);
            var json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            if (args.Length > 0 && args[0] == "recorder")
            {
                RecorderData data = JsonSerializer.Deserialize<RecorderData>(config, json);
                data.TimeZoneMinutes = int.Parse(Get("--tz-offset", data.TimeZoneMinutes.ToString()));
                data.SessionSeconds = int.Parse(Get("--session-seconds", data.SessionSeconds.ToString()));
                foreach (var (key, value) in o)
                {
                    string[] f = value.Split(',');
                    if (key == "--account")
                    {
                        string[] a = value.Split(':');
                        bool nopb = a.Length > 2 && a[^1] == "nopb";
                        data.Accounts.Add(new Account { User = a[0], Password = string.Join(":", a[1..(nopb ? ^1 : ^0)]), Playback = !nopb });
                    }
                    for (int ch = 1; key == "--cameras" && ch <= int.Parse(value); ch++)
                    {
                        data.Cameras.Add(new Camera { Ch = ch, Title = "Camera " + ch, Model = "IPCAM", Ip = "127.0.0.1", Mac = "00:00:00:00:00:" + ch.ToString("X2"), Protocol = "rtsp" });
                    }
                    if (key == "--recording")
                    {
                        data.Recordings.Add(new Recording { Ch = int.Parse(f[0]), Start = Time(f[1]), End = Time(f[2]) });
                    }
                    if (key == "--event")
                    {
                        data.Events.Add(new RecorderEvent { Id = int.Parse(f[0]), Ch = int.Parse(f[1]), Type = f[2], Time = Time(f[3]), HddIdx = f.Length > 4 ? int.Parse(f[4]) : 0 });
                    }
                }
                var recorder = new Recorder(data, port, rtspPort) { Log = Console.WriteLine };
                recorder.Start();
                Console.WriteLine("recorder http 127.0.0.1:" + recorder.Port + " rtsp 127.0.0.1:" + recorder.RtspPort);
                string qr = Get("--qr", null);
                if (qr != null)
                {
                    // The QR code the recorder shows, for its first account.
                    Account first = data.Accounts[0];
                    QrCode.WritePicture(qr, QrCode.Payload("127.0.0.1", recorder.Port, first.User, first.Password, recorder.RtspPort));
                }
            }
            else if (args.Length == 3 && args[0] == "qr")
            {
                QrCode.WritePicture(args[2], args[1]);
                return;
            }
            else if (args.Length > 0 && args[0] == "cloud")
            {
                CloudData data = JsonSerializer.Deserialize<CloudData>(config, json);
                data.SessionSeconds = int.Parse(Get("--session-seconds", data.SessionSeconds.ToString()));
                foreach (var (key, value) in o)
                {
                    string[] f = value.Split(',');
                    int at = value.IndexOf(':');
                    if (key == "--account")
                    {
                        data.Accounts.Add(new CloudAccount { Email = value.Substring(0, at), Password = value.Substring(at + 1) });
                    }
                    if (key == "--nvr")
                    {
                        string[] host = f[2].Split(':'), login = f[3].Split(':', 2);
                        data.Accounts[^1].Nvrs.Add(new CloudNvr { Name = f[0], Mac = f[1], Host = host[0], Port = int.Parse(host[1]), User = login[0], Password = login[1], RtspPort = f.Length > 4 ? int.Parse(f[4]) : 0 });
                    }
                }
                var cloud = new Cloud(data, port);
                cloud.Start();
                Console.WriteLine("cloud http and rtsp 127.0.0.1:" + cloud.Port);
            }
            else
            {
                Console.Error.WriteLine("usage: recorder|cloud [options], as the comment at the top of Program.cs says");
                return;
            }
            Thread.Sleep(Timeout.Infinite);
        }

        private static long Time(string text)
        {
            return long.TryParse(text, out long unix) ? unix : DateTimeOffset.Parse(text, CultureInfo.InvariantCulture).ToUnixTimeSeconds();
        }
    }
}
