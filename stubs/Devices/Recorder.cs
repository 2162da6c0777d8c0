// Stand-in for the network video recorder (NVR): its HTTP API, as the app's SyncHttpRequest,
// DDNSLookUpRequest, DynaHttpCommander, DeviceManager and LiveViewPage call it, and its RTSP
// streams (RtspServer). All answers come from the RecorderData given at start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace ValteTo.Stubs.Devices
{
    public sealed class Recorder
    {
        private sealed class Session
        {
            public Account Account;
            public string Csrf;
            public DateTime LastUse = DateTime.UtcNow;
        }

        // Where a playback key stands: Position (Unix seconds) at SetAt, moving by Speed, backward when Dir is not 0.
        private sealed class PbState
        {
            public double Position;
            public int Dir;
            public double Speed = 1;
            public DateTime SetAt = DateTime.UtcNow;
        }

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private readonly object _lock = new object();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, PbState> _pbKeys = new Dictionary<string, PbState>();
        private readonly List<PtzCommand> _ptz = new List<PtzCommand>();
        private readonly List<PbSpeedCommand> _pbSpeeds = new List<PbSpeedCommand>();
        private readonly HttpStub _http;
        private readonly RtspServer _rtsp;

        public Recorder(RecorderData data, int port = 0, int rtspPort = 0)
        {
            Data = data;
            Port = port;
            RtspPort = rtspPort;
            _http = new HttpStub(req => Task.FromResult(Answer(req)));
            _rtsp = new RtspServer(this);
        }

        public RecorderData Data { get; }
        public int Port { get; private set; }
        public int RtspPort { get; private set; }
        // Called with a line for each PTZ, playback speed and push registration command.
        public Action<string> Log { get; set; }

        public IReadOnlyList<PtzCommand> PtzCommands
        {
            get { lock (_lock) return _ptz.ToArray(); }
        }

        public IReadOnlyList<PbSpeedCommand> PbSpeedCommands
        {
            get { lock (_lock) return _pbSpeeds.ToArray(); }
        }

        public void Start()
        {
            Port = _http.Start(Port);
            RtspPort = _rtsp.Start(RtspPort);
            // The main streams' clips are made ahead, one after another, so that many cameras
            // asked for at once do not wait on as many ffmpeg runs.
            Task.Run(async () =>
            {
                foreach (var camera in Data.Cameras.ToList())
                    await Clip.Get(camera.Ch, true);
            });
        }

        public void Stop()
        {
            _http.Stop();
            _rtsp.Stop();
        }

        internal bool HasCamera(int ch)
        {
            return Data.Cameras.Any(c => c.Ch == ch);
        }

        internal bool HasRecordingAfter(int ch, double time)
        {
            return Data.Recordings.Any(r => r.Ch == ch && r.End > time);
        }

        // The recording time a playback key stands at now (Unix seconds), or null for an unknown key.
        internal double? PlaybackClock(string key)
        {
            lock (_lock)
            {
                if (key == null || !_pbKeys.TryGetValue(key, out PbState s))
                {
                    return null;
                }
                return s.Position + (s.Dir == 0 ? 1 : -1) * s.Speed * (DateTime.UtcNow - s.SetAt).TotalSeconds;
            }
        }

        internal static string Md5(string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }

        internal static string NewId()
        {
            return Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(16));
        }

        internal static HttpResponse Json(object value)
        {
            return new HttpResponse(200, JsonSerializer.Serialize(value, JsonOptions));
        }

        internal static HttpResponse Code(int status)
        {
            return new HttpResponse(status, "{\"code\":" + status + "}");
        }

        // The session whose id is any cookie value of the request, dropping ended ones.
        internal static T FindSession<T>(Dictionary<string, T> sessions, HttpRequest req, int seconds, Func<T, DateTime> lastUse)
        {
            foreach (string id in req.CookieValues())
            {
                if (sessions.TryGetValue(id, out T s))
                {
                    if (seconds <= 0 || (DateTime.UtcNow - lastUse(s)).TotalSeconds <= seconds)
                    {
                        return s;
                    }
                    sessions.Remove(id);
                }
            }
            return default;
        }

        private HttpResponse Answer(HttpRequest req)
        {
            // The DDNS probe: a 200 to GET / gives the app the address and port it reached.
            if (req.Path == "/")
            {
                return new HttpResponse(200, "recorder") { ContentType = "text/plain" };
            }
            lock (_lock)
            {
                if (req.Path == "/api/login")
                {
                    string hash = HttpRequest.ParseForm(req.Body).GetValueOrDefault("account", "");
                    Account account = Data.Accounts.FirstOrDefault(a => Md5(a.User + ":" + a.Password) == hash.ToLowerInvariant());
                    if (req.Method != "POST" || account == null)
                    {
                        return Code(401);
                    }
                    string sid = NewId();
                    _sessions[sid] = new Session { Account = account, Csrf = NewId() };
                    HttpResponse login = Json(new { code = 0, output = new { csrf_token = _sessions[sid].Csrf } });
                    login.SetCookie = "xms.sid=" + sid;
                    return login;
                }
                Session session = FindSession(_sessions, req, Data.SessionSeconds, s => s.LastUse);
                if (session == null)
                {
                    // What the recorder's web server gives without a valid session: its login page.
                    return new HttpResponse(200, "<html><body>login</body></html>") { ContentType = "text/html" };
                }
                session.LastUse = DateTime.UtcNow;
                if (req.Method == "POST" && req.Headers.GetValueOrDefault("X-CSRF-TOKEN") != session.Csrf)
                {
                    return Code(403);
                }
                switch (req.Path)
                {
                    case "/api/camera/list":
                        return Json(new { code = 0, output = new { camera_list = Data.Cameras.Select(c => new { ch = c.Ch, title = c.Title, model = c.Model, ip = c.Ip, mac = c.Mac, http_port = c.HttpPort, protocol = c.Protocol, type = c.Type }) } });
                    case "/api/user/info":
                        return Json(new { code = 0, output = new { user = session.Account.User, pb_authority = session.Account.Playback ? 1 : 0 } });
                    case "/api/system/timezone":
                        int tz = Data.TimeZoneMinutes;
                        return Json(new { code = 0, output = new { timezone = "UTC" + (tz < 0 ? "-" : "+") + TimeSpan.FromMinutes(Math.Abs(tz)).ToString(@"hh\:mm"), offset = tz } });
                    case "/api/playback/time":
                        return PbTime(req);
                    case "/api/playback/key":
                        if (!long.TryParse(req.Query.GetValueOrDefault("time"), out long time))
                        {
                            return Code(400);
                        }
                        if (!session.Account.Playback)
                        {
                            return Json(new { code = 1 });
                        }
                        string key = NewId();
                        _pbKeys[key] = new PbState { Position = time };
                        return Json(new { code = 0, output = new { pbkey = key, time } });
                    case "/api/playback/speed":
                        return PbSpeed(req);
                    case "/api/event/list":
                        return EventList(req);
                    case "/api/event/read":
                        var read = HttpRequest.ParseForm(req.Body);
                        RecorderEvent ev = Data.Events.FirstOrDefault(e => e.Id.ToString() == read.GetValueOrDefault("id") && e.HddIdx.ToString() == read.GetValueOrDefault("hdd_idx"));
                        if (ev != null)
                        {
                            ev.Read = true;
                        }
                        return Json(new { code = ev != null ? 0 : 1 });
                    case "/api/pns/register":
                        // A registration names the phone and its push token.
                        var pns = HttpRequest.ParseForm(req.Body);
                        string id = pns.GetValueOrDefault("id", ""), token = pns.GetValueOrDefault("token", "");
                        Log?.Invoke("PNS id=" + id + " token=" + token + " enable=" + pns.GetValueOrDefault("enable"));
                        return Json(new { code = id != "" && token != "" ? 0 : 1 });
                    case "/api/ptz/autofocus":
                    case "/api/ptz/move":
                    case "/api/ptz/zoom":
                        return Ptz(req);
                }
            }
            return Code(404);
        }

        private HttpResponse PbTime(HttpRequest req)
        {
            if (!long.TryParse(req.Query.GetValueOrDefault("start"), out long start) || !long.TryParse(req.Query.GetValueOrDefault("end"), out long end))
            {
                return Code(400);
            }
            var list = Data.Recordings.Where(r => r.End > start && r.Start < end).OrderBy(r => r.Ch).ThenBy(r => r.Start)
                .Select(r => new { ch = r.Ch, start = Math.Max(r.Start, start), end = Math.Min(r.End, end) });
            return Json(new { code = 0, output = new { start, end, interval = req.Query.GetValueOrDefault("interval"), record_list = list } });
        }

        private HttpResponse PbSpeed(HttpRequest req)
        {
            JsonElement body = JsonDocument.Parse(req.Body).RootElement;
            string key = body.GetProperty("pbkey").GetString();
            string start = body.GetProperty("start_time").GetString();
            var command = new PbSpeedCommand(key, start, body.GetProperty("dir").GetInt32(), body.GetProperty("speed").GetDouble());
            _pbSpeeds.Add(command);
            Log?.Invoke("PBSPEED key=" + key + " start=" + start + " dir=" + command.Dir + " speed=" + command.Speed.ToString(CultureInfo.InvariantCulture));
            if (key == null || !_pbKeys.TryGetValue(key, out PbState state) || !double.TryParse(start, NumberStyles.Float, CultureInfo.InvariantCulture, out double position))
            {
                return Json(new { code = 1 });
            }
            _pbKeys[key] = new PbState { Position = position, Dir = command.Dir, Speed = command.Speed };
            return Json(new { code = 0 });
        }

        private HttpResponse EventList(HttpRequest req)
        {
            // The app sends DateTime.ToString() of its culture; the recorder reads it as its local time.
            var range = new List<long>();
            foreach (string text in new[] { req.Query.GetValueOrDefault("start"), req.Query.GetValueOrDefault("end") })
            {
                if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t) && !DateTime.TryParse(text, out t))
                {
                    return Code(400);
                }
                range.Add(new DateTimeOffset(DateTime.SpecifyKind(t, DateTimeKind.Unspecified), TimeSpan.FromMinutes(Data.TimeZoneMinutes)).ToUnixTimeSeconds());
            }
            var list = Data.Events.Where(e => e.Time >= range[0] && e.Time <= range[1]).OrderBy(e => e.Time).Select(e => new
            {
                id = e.Id,
                hdd_idx = e.HddIdx,
                ch = e.Ch,
                type = e.Type,
                time = e.Time,
                utc_time = DateTimeOffset.FromUnixTimeSeconds(e.Time).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                read = e.Read ? 1 : 0,
            });
            return Json(new { code = 0, output = new { event_list = list } });
        }

        private HttpResponse Ptz(HttpRequest req)
        {
            JsonElement body = JsonDocument.Parse(req.Body).RootElement;
            int Speed(string name) => body.TryGetProperty(name, out JsonElement v) ? v.GetInt32() : 0;
            var command = new PtzCommand(req.Path.Substring(9), Speed("ch"), Speed("x_speed"), Speed("y_speed"), Speed("z_speed"));
            if (!HasCamera(command.Ch))
            {
                return Json(new { code = 1 });
            }
            _ptz.Add(command);
            Log?.Invoke("PTZ " + command.Kind + " ch=" + command.Ch + " x=" + command.XSpeed + " y=" + command.YSpeed + " z=" + command.ZSpeed);
            return Json(new { code = 0 });
        }
    }
}
