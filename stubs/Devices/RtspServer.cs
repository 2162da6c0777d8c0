// Stand-in for the recorder's RTSP server, in the form Debian's libvlc speaks it (its SAT>IP
// access module: SETUP <url> with client_port, PLAY <base>/stream=<id>, OPTIONS keep-alive,
// TEARDOWN; no DESCRIBE, no authentication), sending MPEG-TS over RTP/UDP. URLs, in any letter
// case (libvlc lowers them):
//   rtsp://host:port/live?ch=<ch>&stype=<m|d>
//   rtsp://host:port/playback?ch=<ch>&stype=<m|d>&pbkey=<key from /api/playback/key>
// RTP timestamps (90 kHz) carry the clock: wall-clock time for live, and for playback the
// recording time the key stands at (set by SetPbSpeed), which PLAY also gives as Range: clock=.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace ValteTo.Stubs.Devices
{
    internal sealed class RtspServer
    {
        private sealed class Stream
        {
            public string Session = Recorder.NewId().Substring(0, 16);
            public int Id = Interlocked.Increment(ref _nextId);
            public int Ch;
            public bool Main;
            public string PbKey;
            public IPEndPoint Client;
            public CancellationTokenSource Cts = new CancellationTokenSource();
        }

        private static int _nextId;
        private readonly Recorder _recorder;
        private TcpListener _listener;

        public RtspServer(Recorder recorder)
        {
            _recorder = recorder;
        }

        public int Start(int port)
        {
            _listener = HttpStub.Listen(port, Serve);
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            _listener?.Stop();
        }

        private async Task Serve(TcpClient client)
        {
            var streams = new List<Stream>();
            try
            {
                using (client)
                {
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                    IPAddress peer = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
                    Dictionary<string, string> head;
                    while ((head = await HttpStub.ReadHead(reader)) != null)
                    {
                        await writer.WriteAsync(await Answer(head, streams, peer));
                    }
                }
            }
            catch (Exception)
            {
                // A broken connection, or a clip ffmpeg could not make: the client sees the connection close.
            }
            finally
            {
                streams.ForEach(s => s.Cts.Cancel());
            }
        }

        private async Task<string> Answer(Dictionary<string, string> head, List<Stream> streams, IPAddress peer)
        {
            string[] first = head[""].Split(' ');
            string reply = "CSeq: " + head.GetValueOrDefault("CSeq", "0") + "\r\n";
            Stream stream = streams.Find(s => s.Session == head.GetValueOrDefault("Session", "").Split(';')[0]);
            switch (first[0])
            {
                case "OPTIONS":
                    return "RTSP/1.0 200 OK\r\n" + reply + "Public: OPTIONS, SETUP, PLAY, TEARDOWN\r\n\r\n";
                case "SETUP":
                    string transport = head.GetValueOrDefault("Transport", "");
                    int at = transport.IndexOf("client_port=", StringComparison.Ordinal);
                    Stream wanted = Parse(first[1]);
                    if (wanted == null || at < 0)
                    {
                        return "RTSP/1.0 " + (wanted == null ? "404 Not Found" : "461 Unsupported Transport") + "\r\n" + reply + "\r\n";
                    }
                    string ports = transport.Substring(at + 12).Split(';')[0];
                    wanted.Client = new IPEndPoint(peer, int.Parse(ports.Split('-')[0]));
                    streams.Add(wanted);
                    // Make the clip now, so PLAY starts sending at once.
                    await Clip.Get(wanted.Ch, wanted.Main);
                    return "RTSP/1.0 200 OK\r\n" + reply + "Session: " + wanted.Session + ";timeout=60\r\nTransport: RTP/AVP;unicast;client_port=" + ports
                        + "\r\ncom.ses.streamID: " + wanted.Id + "\r\n\r\n";
                case "PLAY":
                    if (stream == null)
                    {
                        return "RTSP/1.0 454 Session Not Found\r\n" + reply + "\r\n";
                    }
                    string range = "npt=0.000-";
                    if (stream.PbKey != null)
                    {
                        long ms = (long)((_recorder.PlaybackClock(stream.PbKey) ?? 0) * 1000);
                        range = "clock=" + DateTimeOffset.FromUnixTimeMilliseconds(ms).ToString("yyyyMMdd'T'HHmmss'Z'") + "-";
                    }
                    _ = Send(stream);
                    return "RTSP/1.0 200 OK\r\n" + reply + "Session: " + stream.Session + "\r\nRange: " + range + "\r\n\r\n";
                case "TEARDOWN":
                    // A TEARDOWN with no known session still gets 200 here, where RTSP (RFC 2326)
                    // answers 454 Session Not Found.
                    stream?.Cts.Cancel();
                    streams.Remove(stream);
                    return "RTSP/1.0 200 OK\r\n" + reply + "\r\n";
                default:
                    return "RTSP/1.0 405 Method Not Allowed\r\n" + reply + "\r\n";
            }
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
            var s = new Stream { Ch = ch, Main = stype == "m", PbKey = query.GetValueOrDefault("pbkey") };
            if (!_recorder.HasCamera(ch) || (stype != "m" && stype != "d"))
            {
                return null;
            }
            double? clock = _recorder.PlaybackClock(s.PbKey);
            if (path == "/playback")
            {
                return clock != null && _recorder.HasRecordingAfter(ch, clock.Value) ? s : null;
            }
            s.PbKey = null;
            return path == "/live" ? s : null;
        }

        // Sends the clip in RTP packets of 7 TS packets, each at its PCR time, looping.
        private async Task Send(Stream s)
        {
            Clip clip = await Clip.Get(s.Ch, s.Main);
            using var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            var counters = new byte[8192];
            var packet = new byte[12 + 7 * 188];
            uint ssrc = (uint)Random.Shared.Next();
            var watch = Stopwatch.StartNew();
            int count = clip.Data.Length / 188;
            for (int loop = 0, i = 0, seq = 1; !s.Cts.IsCancellationRequested; seq++)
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
                packet[0] = 0x80;
                packet[1] = 33;
                BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)seq);
                BinaryPrimitives.WriteUInt32BigEndian(packet.AsSpan(4), (uint)(long)(clock * 90000));
                BinaryPrimitives.WriteUInt32BigEndian(packet.AsSpan(8), ssrc);
                int n = Math.Min(7, count - i);
                Buffer.BlockCopy(clip.Data, i * 188, packet, 12, n * 188);
                for (int k = 0; k < n; k++)
                {
                    Clip.Shift(packet, 12 + k * 188, loop * clip.Seconds * 90000L, counters);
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
