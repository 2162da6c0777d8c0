// The device stand-ins as a command-line program, on 127.0.0.1 only:
//
//   dotnet run --project stubs/Devices -- recorder --port 8081 --rtsp-port 8554 --account admin:1234
//       [--account guest:pw:nopb] [--cameras 4] [--recording ch,start,end]... [--event id,ch,type,time[,hdd_idx]]...
//       [--tz-offset minutes] [--session-seconds N] [--config recorder.json]
//   dotnet run --project stubs/Devices -- cloud --port 8090 [--rtsp-port 8555] --account user@example.com:pw
//       [--nvr name,mac,host:port,user:password[,rtsp_port]]... [--session-seconds N] [--config cloud.json]
//
// Port 0 (the default) takes a free port. Times are Unix seconds or ISO 8601 (2026-12-14T05:00:00Z).
// ":nopb" marks a recorder account without playback authority. --cameras N adds cameras 1..N.
// Each --nvr belongs to the cloud --account before it. A --config file holds RecorderData or
// CloudData (Data.cs) as JSON, property names in any case; the flags add to it. The program prints
// its ports, then a line per PTZ, playback speed and push registration command, until stopped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace ValteTo.Stubs.Devices
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || (args[0] != "recorder" && args[0] != "cloud"))
            {
                Console.Error.WriteLine("usage: recorder|cloud [options]; see the comment at the top of Program.cs");
                return 2;
            }
            var options = new List<KeyValuePair<string, string>>();
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                options.Add(new KeyValuePair<string, string>(args[i], args[i + 1]));
            }
            int port = 0, rtspPort = 0;
            string config = null;
            foreach (var o in options)
            {
                if (o.Key == "--port") port = int.Parse(o.Value);
                if (o.Key == "--rtsp-port") rtspPort = int.Parse(o.Value);
                if (o.Key == "--config") config = File.ReadAllText(o.Value);
            }
            var json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            if (args[0] == "recorder")
            {
                RecorderData data = config == null ? new RecorderData() : JsonSerializer.Deserialize<RecorderData>(config, json);
                foreach (var o in options)
                {
                    string[] f = o.Value.Split(',');
                    switch (o.Key)
                    {
                        case "--account":
                            string[] a = o.Value.Split(':');
                            bool nopb = a.Length > 2 && a[^1] == "nopb";
                            data.Accounts.Add(new Account { User = a[0], Password = string.Join(":", a[1..(nopb ? ^1 : ^0)]), Playback = !nopb });
                            break;
                        case "--cameras":
                            for (int ch = 1; ch <= int.Parse(o.Value); ch++)
                            {
                                data.Cameras.Add(new Camera { Ch = ch, Title = "Camera " + ch, Model = "IPCAM", Ip = "127.0.0.1", Mac = "00:00:00:00:00:" + ch.ToString("X2"), Protocol = "rtsp" });
                            }
                            break;
                        case "--recording":
                            data.Recordings.Add(new Recording { Ch = int.Parse(f[0]), Start = Time(f[1]), End = Time(f[2]) });
                            break;
                        case "--event":
                            data.Events.Add(new RecorderEvent { Id = int.Parse(f[0]), Ch = int.Parse(f[1]), Type = f[2], Time = Time(f[3]), HddIdx = f.Length > 4 ? int.Parse(f[4]) : 0 });
                            break;
                        case "--tz-offset":
                            data.TimeZoneMinutes = int.Parse(o.Value);
                            break;
                        case "--session-seconds":
                            data.SessionSeconds = int.Parse(o.Value);
                            break;
                    }
                }
                var recorder = new Recorder(data, port, rtspPort) { Log = Console.WriteLine };
                recorder.Start();
                Console.WriteLine("recorder http 127.0.0.1:" + recorder.Port + " rtsp 127.0.0.1:" + recorder.RtspPort);
            }
            else
            {
                CloudData data = config == null ? new CloudData() : JsonSerializer.Deserialize<CloudData>(config, json);
                foreach (var o in options)
                {
                    string[] f = o.Value.Split(',');
                    switch (o.Key)
                    {
                        case "--account":
                            int colon = o.Value.IndexOf(':');
                            data.Accounts.Add(new CloudAccount { Email = o.Value.Substring(0, colon), Password = o.Value.Substring(colon + 1) });
                            break;
                        case "--nvr":
                            string[] host = f[2].Split(':');
                            int at = f[3].IndexOf(':');
                            data.Accounts[^1].Nvrs.Add(new CloudNvr
                            {
                                Name = f[0],
                                Mac = f[1],
                                Host = host[0],
                                Port = int.Parse(host[1]),
                                User = f[3].Substring(0, at),
                                Password = f[3].Substring(at + 1),
                                RtspPort = f.Length > 4 ? int.Parse(f[4]) : 0,
                            });
                            break;
                        case "--session-seconds":
                            data.SessionSeconds = int.Parse(o.Value);
                            break;
                    }
                }
                var cloud = new Cloud(data, port, rtspPort);
                cloud.Start();
                Console.WriteLine("cloud http 127.0.0.1:" + cloud.Port + " rtsp 127.0.0.1:" + cloud.RtspPort);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static long Time(string text)
        {
            return long.TryParse(text, out long unix) ? unix : DateTimeOffset.Parse(text, CultureInfo.InvariantCulture).ToUnixTimeSeconds();
        }
    }
}
