// Stand-in for the recorder's RTSP server, in the form Debian's libvlc speaks it (its SAT>IP
// access module: SETUP <url> with client_port, PLAY <base>/stream=<id>, OPTIONS keep-alive,
// TEARDOWN), sending MPEG-TS over RTP/UDP. URLs (any letter case, libvlc lowers them):
//   rtsp://host:port/live?ch=<ch>&stype=<m|d>
//   rtsp://host:port/playback?ch=<ch>&stype=<m|d>&pbkey=<key from /api/playback/key>
// The video is a test clip per camera and stream type made by ffmpeg. RTP timestamps carry the
// clock (90 kHz): wall-clock time for live, the playback position set by SetPbSpeed for playback.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ValteTo.Stubs.Devices
{
    internal sealed class RtspServer
    {
        private sealed class Stream
        {
            public string Session;
            public int Id;
            public int Ch;
            public bool Main;
            public string PbKey;
            public IPEndPoint Client;
            public CancellationTokenSource Cts;
        }

        private static int _nextStreamId;
        private readonly Recorder _recorder;
        private TcpListener _listener;

        public RtspServer(Recorder recorder)
        {
            _recorder = recorder;
        }

        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            _ = AcceptLoop(_listener);
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            _listener?.Stop();
        }

        private async Task AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Serve(client);
            }
        }

        private async Task Serve(TcpClient client)
        {
            var streams = new List<Stream>();
            IPAddress peer = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
            try
            {
                using (client)
                {
                    NetworkStream net = client.GetStream();
                    var buffer = new MemoryStream();
                    var chunk = new byte[4096];
                    while (true)
                    {
                        int end;
                        while ((end = HttpStub.IndexOf(buffer.GetBuffer(), (int)buffer.Length, "\r\n\r\n")) < 0)
                        {
                            int n = await net.ReadAsync(chunk, 0, chunk.Length);
                            if (n <= 0)
                            {
                                return;
                            }
                            buffer.Write(chunk, 0, n);
                        }
                        byte[] data = buffer.ToArray();
                        string request = Encoding.UTF8.GetString(data, 0, end);
                        buffer = new MemoryStream();
                        buffer.Write(data, end + 4, data.Length - end - 4);
                        string reply = await Answer(request, streams, peer);
                        byte[] bytes = Encoding.UTF8.GetBytes(reply);
                        await net.WriteAsync(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                foreach (Stream s in streams)
                {
                    s.Cts.Cancel();
                }
            }
        }

        private async Task<string> Answer(string request, List<Stream> streams, IPAddress peer)
        {
            string[] lines = request.Split("\r\n");
            string[] first = lines[0].Split(' ');
            string method = first[0];
            string url = first.Length > 1 ? first[1] : "";
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0)
                {
                    headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
                }
            }
            string head = "CSeq: " + headers.GetValueOrDefault("CSeq", "0") + "\r\n";
            string sessionId = headers.GetValueOrDefault("Session", "").Split(';')[0];
            Stream stream = streams.Find(s => s.Session == sessionId);
            switch (method)
            {
                case "OPTIONS":
                    return Reply(200, head + "Public: OPTIONS, DESCRIBE, SETUP, PLAY, TEARDOWN\r\n");
                case "DESCRIBE":
                    if (Parse(url) == null)
                    {
                        return Reply(404, head);
                    }
                    string sdp = "v=0\r\no=- 0 0 IN IP4 127.0.0.1\r\ns=ValteTo recorder\r\nc=IN IP4 0.0.0.0\r\nt=0 0\r\n"
                        + "m=video 0 RTP/AVP 33\r\na=rtpmap:33 MP2T/90000\r\na=control:" + url + "\r\n";
                    return Reply(200, head + "Content-Base: " + url + "\r\nContent-Type: application/sdp\r\nContent-Length: " + sdp.Length + "\r\n", sdp);
                case "SETUP":
                    Stream wanted = Parse(url);
                    string transport = headers.GetValueOrDefault("Transport", "");
                    int portAt = transport.IndexOf("client_port=", StringComparison.Ordinal);
                    if (wanted == null)
                    {
                        return Reply(404, head);
                    }
                    if (portAt < 0)
                    {
                        return Reply(461, head);
                    }
                    string ports = transport.Substring(portAt + 12).Split(';')[0];
                    wanted.Client = new IPEndPoint(peer, int.Parse(ports.Split('-')[0]));
                    wanted.Session = Recorder.NewId().Substring(0, 16);
                    wanted.Id = Interlocked.Increment(ref _nextStreamId);
                    wanted.Cts = new CancellationTokenSource();
                    streams.Add(wanted);
                    // Make the clip now, so PLAY starts sending at once.
                    await Clip.Get(wanted.Ch, wanted.Main);
                    return Reply(200, head + "Session: " + wanted.Session + ";timeout=60\r\nTransport: RTP/AVP;unicast;client_port=" + ports
                        + "\r\ncom.ses.streamID: " + wanted.Id + "\r\n");
                case "PLAY":
                    if (stream == null)
                    {
                        return Reply(454, head);
                    }
                    string range = "npt=0.000-";
                    if (stream.PbKey != null)
                    {
                        double clock = _recorder.PlaybackClock(stream.PbKey) ?? 0;
                        range = "clock=" + DateTimeOffset.FromUnixTimeMilliseconds((long)(clock * 1000)).ToString("yyyyMMdd'T'HHmmss'Z'") + "-";
                    }
                    _ = Send(stream);
                    return Reply(200, head + "Session: " + stream.Session + "\r\nRange: " + range + "\r\n");
                case "TEARDOWN":
                    if (stream != null)
                    {
                        stream.Cts.Cancel();
                        streams.Remove(stream);
                    }
                    return Reply(200, head);
                default:
                    return Reply(405, head);
            }
        }

        private static string Reply(int status, string headers, string body = "")
        {
            string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : status == 454 ? "Session Not Found" : status == 461 ? "Unsupported Transport" : "Method Not Allowed";
            return "RTSP/1.0 " + status + " " + reason + "\r\n" + headers + "\r\n" + body;
        }

        // The stream a URL names, or null when the recorder has no such camera, stream or key.
        private Stream Parse(string url)
        {
            url = url.ToLowerInvariant();
            int slash = url.IndexOf('/', url.IndexOf("//", StringComparison.Ordinal) + 2);
            int q = url.IndexOf('?');
            if (slash < 0 || q < slash)
            {
                return null;
            }
            string path = url.Substring(slash, q - slash);
            Dictionary<string, string> query = HttpRequest.ParseForm(url.Substring(q + 1));
            int.TryParse(query.GetValueOrDefault("ch"), out int ch);
            string stype = query.GetValueOrDefault("stype", "m");
            var s = new Stream { Ch = ch, Main = stype == "m" };
            if (!_recorder.HasCamera(ch) || (stype != "m" && stype != "d"))
            {
                return null;
            }
            if (path == "/playback")
            {
                s.PbKey = query.GetValueOrDefault("pbkey");
                double? clock = _recorder.PlaybackClock(s.PbKey);
                return clock != null && _recorder.HasRecordingAfter(ch, clock.Value) ? s : null;
            }
            return path == "/live" ? s : null;
        }

        private async Task Send(Stream s)
        {
            Clip clip = await Clip.Get(s.Ch, s.Main);
            using var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            var counters = new byte[8192];
            var packet = new byte[12 + 7 * 188];
            uint ssrc = (uint)Random.Shared.Next();
            ushort seq = 0;
            var watch = Stopwatch.StartNew();
            int count = clip.Data.Length / 188;
            for (int loop = 0, i = 0; !s.Cts.IsCancellationRequested;)
            {
                if (i >= count)
                {
                    i = 0;
                    loop++;
                }
                double wait = loop * clip.Seconds + clip.Times[i] - watch.Elapsed.TotalSeconds;
                if (wait > 0.005)
                {
                    try
                    {
                        await Task.Delay(TimeSpan.FromSeconds(wait), s.Cts.Token);
                    }
                    catch (TaskCanceledException)
                    {
                        return;
                    }
                }
                double clock = s.PbKey == null ? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 : _recorder.PlaybackClock(s.PbKey) ?? 0;
                uint stamp = (uint)(long)(clock * 90000);
                packet[0] = 0x80;
                packet[1] = 33;
                packet[2] = (byte)(seq >> 8);
                packet[3] = (byte)seq;
                seq++;
                for (int b = 0; b < 4; b++)
                {
                    packet[4 + b] = (byte)(stamp >> (24 - 8 * b));
                    packet[8 + b] = (byte)(ssrc >> (24 - 8 * b));
                }
                int n = Math.Min(7, count - i);
                Buffer.BlockCopy(clip.Data, i * 188, packet, 12, n * 188);
                for (int k = 0; k < n; k++)
                {
                    Clip.Shift(packet, 12 + k * 188, (long)Math.Round(loop * clip.Seconds * 90000), counters);
                }
                try
                {
                    udp.Send(packet, 12 + n * 188, s.Client);
                }
                catch (SocketException)
                {
                }
                i += n;
            }
        }
    }
}
