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
            public DateTime LastUse;
        }

        private sealed class PbState
        {
            public double Position;
            public int Dir;
            public double Speed = 1;
            public DateTime SetAt = DateTime.UtcNow;
        }

        private readonly object _lock = new object();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, PbState> _pbKeys = new Dictionary<string, PbState>();
        private readonly List<PtzCommand> _ptz = new List<PtzCommand>();
        private readonly List<PbSpeedCommand> _pbSpeeds = new List<PbSpeedCommand>();
        private readonly HttpStub _http;
        private readonly RtspServer _rtsp;
        private readonly int _wantedPort;
        private readonly int _wantedRtspPort;

        public Recorder(RecorderData data, int port = 0, int rtspPort = 0)
        {
            Data = data;
            _wantedPort = port;
            _wantedRtspPort = rtspPort;
            _http = new HttpStub(Handle);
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
            Port = _http.Start(_wantedPort);
            RtspPort = _rtsp.Start(_wantedRtspPort);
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

        // The recording time a playback key stands at now (Unix seconds), or null for an unknown key.
        internal double? PlaybackClock(string key)
        {
            lock (_lock)
            {
                if (key == null || !_pbKeys.TryGetValue(key, out PbState s))
                {
                    return null;
                }
                double sign = s.Dir == 0 ? 1 : -1;
                return s.Position + sign * s.Speed * (DateTime.UtcNow - s.SetAt).TotalSeconds;
            }
        }

        internal bool HasRecordingAfter(int ch, double time)
        {
            return Data.Recordings.Any(r => r.Ch == ch && r.End > time);
        }

        internal static string Md5(string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }

        internal static string NewId()
        {
            return Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(16));
        }

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        internal static HttpResponse Json(object value)
        {
            return new HttpResponse(200, JsonSerializer.Serialize(value, JsonOptions));
        }

        private Task<HttpResponse> Handle(HttpRequest req)
        {
            return Task.FromResult(Answer(req));
        }

        private HttpResponse Answer(HttpRequest req)
        {
            // The DDNS probe: any answer 200 to GET / gives the app the address and port it reached.
            if (req.Path == "/")
            {
                return new HttpResponse(200, "recorder") { ContentType = "text/plain" };
            }
            if (req.Path == "/api/login")
            {
                return Login(req);
            }
            Session session;
            lock (_lock)
            {
                session = CurrentSession(req);
            }
            if (session == null)
            {
                // What the recorder's web server gives without a valid session: its login page.
                return new HttpResponse(200, "<html><body>login</body></html>") { ContentType = "text/html" };
            }
            if (req.Method == "POST" && (!req.Headers.TryGetValue("X-CSRF-TOKEN", out string csrf) || csrf != session.Csrf))
            {
                return new HttpResponse(403, "{\"code\":403}");
            }
            lock (_lock)
            {
                switch (req.Path)
                {
                    case "/api/camera/list":
                        return Json(new { code = 0, output = new { camera_list = Data.Cameras.Select(c => new { ch = c.Ch, title = c.Title, model = c.Model, ip = c.Ip, mac = c.Mac, http_port = c.HttpPort, protocol = c.Protocol, type = c.Type }) } });
                    case "/api/user/info":
                        return Json(new { code = 0, output = new { user = session.Account.User, pb_authority = session.Account.Playback ? 1 : 0 } });
                    case "/api/system/timezone":
                        int tz = Data.TimeZoneMinutes;
                        string name = "UTC" + (tz < 0 ? "-" : "+") + TimeSpan.FromMinutes(Math.Abs(tz)).ToString(@"hh\:mm");
                        return Json(new { code = 0, output = new { timezone = name, offset = tz } });
                    case "/api/playback/time":
                        return PbTime(req);
                    case "/api/playback/key":
                        return PbKey(req, session);
                    case "/api/playback/speed":
                        return PbSpeed(req);
                    case "/api/event/list":
                        return EventList(req);
                    case "/api/event/read":
                        return EventRead(req);
                    case "/api/pns/register":
                        return PnsRegister(req);
                    case "/api/ptz/autofocus":
                    case "/api/ptz/move":
                    case "/api/ptz/zoom":
                        return Ptz(req);
                }
            }
            return new HttpResponse(404, "{\"code\":404}");
        }

        private HttpResponse Login(HttpRequest req)
        {
            string hash = HttpRequest.ParseForm(req.Body).GetValueOrDefault("account", "");
            Account account = Data.Accounts.FirstOrDefault(a => string.Equals(Md5(a.User + ":" + a.Password), hash, StringComparison.OrdinalIgnoreCase));
            if (req.Method != "POST" || account == null)
            {
                return new HttpResponse(401, "{\"code\":401}");
            }
            string sid = NewId();
            var session = new Session { Account = account, Csrf = NewId(), LastUse = DateTime.UtcNow };
            lock (_lock)
            {
                _sessions[sid] = session;
            }
            HttpResponse res = Json(new { code = 0, output = new { csrf_token = session.Csrf } });
            res.Headers.Add(new KeyValuePair<string, string>("Set-Cookie", "xms.sid=" + sid + "; Path=/; HttpOnly"));
            return res;
        }

        private Session CurrentSession(HttpRequest req)
        {
            foreach (string value in req.CookieValues())
            {
                if (_sessions.TryGetValue(value, out Session s))
                {
                    if (Data.SessionSeconds > 0 && (DateTime.UtcNow - s.LastUse).TotalSeconds > Data.SessionSeconds)
                    {
                        _sessions.Remove(value);
                        continue;
                    }
                    s.LastUse = DateTime.UtcNow;
                    return s;
                }
            }
            return null;
        }

        private HttpResponse PbTime(HttpRequest req)
        {
            if (!long.TryParse(req.Query.GetValueOrDefault("start"), out long start) || !long.TryParse(req.Query.GetValueOrDefault("end"), out long end))
            {
                return new HttpResponse(400, "{\"code\":400}");
            }
            var list = Data.Recordings.Where(r => r.End > start && r.Start < end).OrderBy(r => r.Ch).ThenBy(r => r.Start)
                .Select(r => new { ch = r.Ch, start = Math.Max(r.Start, start), end = Math.Min(r.End, end) });
            return Json(new { code = 0, output = new { start, end, interval = req.Query.GetValueOrDefault("interval"), record_list = list } });
        }

        private HttpResponse PbKey(HttpRequest req, Session session)
        {
            if (!long.TryParse(req.Query.GetValueOrDefault("time"), out long time))
            {
                return new HttpResponse(400, "{\"code\":400}");
            }
            if (!session.Account.Playback)
            {
                return Json(new { code = 1 });
            }
            string key = NewId();
            _pbKeys[key] = new PbState { Position = time };
            return Json(new { code = 0, output = new { pbkey = key, time } });
        }

        private HttpResponse PbSpeed(HttpRequest req)
        {
            JsonElement body = JsonDocument.Parse(req.Body).RootElement;
            string key = body.GetProperty("pbkey").GetString();
            string startTime = body.GetProperty("start_time").GetString();
            int dir = body.GetProperty("dir").GetInt32();
            double speed = body.GetProperty("speed").GetDouble();
            _pbSpeeds.Add(new PbSpeedCommand(key, startTime, dir, speed));
            Log?.Invoke("PBSPEED key=" + key + " start=" + startTime + " dir=" + dir + " speed=" + speed.ToString(CultureInfo.InvariantCulture));
            if (key == null || !_pbKeys.TryGetValue(key, out PbState state) || !double.TryParse(startTime, NumberStyles.Float, CultureInfo.InvariantCulture, out double position))
            {
                return Json(new { code = 1 });
            }
            state.Position = position;
            state.Dir = dir;
            state.Speed = speed;
            state.SetAt = DateTime.UtcNow;
            return Json(new { code = 0 });
        }

        private HttpResponse EventList(HttpRequest req)
        {
            if (!TryParseLocal(req.Query.GetValueOrDefault("start"), out long start) || !TryParseLocal(req.Query.GetValueOrDefault("end"), out long end))
            {
                return new HttpResponse(400, "{\"code\":400}");
            }
            var list = Data.Events.Where(e => e.Time >= start && e.Time <= end).OrderBy(e => e.Time).Select(e => new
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

        // The app sends DateTime.ToString() of its own culture; the recorder reads it as its local time.
        private bool TryParseLocal(string text, out long unix)
        {
            unix = 0;
            if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t)
                && !DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out t))
            {
                return false;
            }
            unix = new DateTimeOffset(DateTime.SpecifyKind(t, DateTimeKind.Unspecified), TimeSpan.FromMinutes(Data.TimeZoneMinutes)).ToUnixTimeSeconds();
            return true;
        }

        private HttpResponse EventRead(HttpRequest req)
        {
            var form = HttpRequest.ParseForm(req.Body);
            int.TryParse(form.GetValueOrDefault("id"), out int id);
            int.TryParse(form.GetValueOrDefault("hdd_idx"), out int hdd);
            RecorderEvent ev = Data.Events.FirstOrDefault(e => e.Id == id && e.HddIdx == hdd);
            if (ev == null)
            {
                return Json(new { code = 1 });
            }
            ev.Read = true;
            return Json(new { code = 0 });
        }

        private HttpResponse PnsRegister(HttpRequest req)
        {
            var form = HttpRequest.ParseForm(req.Body);
            string id = form.GetValueOrDefault("id", "");
            string token = form.GetValueOrDefault("token", "");
            Log?.Invoke("PNS id=" + id + " token=" + token + " enable=" + form.GetValueOrDefault("enable"));
            // A registration names the phone and its push token.
            return Json(new { code = id != "" && token != "" ? 0 : 1 });
        }

        private HttpResponse Ptz(HttpRequest req)
        {
            JsonElement body = JsonDocument.Parse(req.Body).RootElement;
            int ch = body.GetProperty("ch").GetInt32();
            int x = body.TryGetProperty("x_speed", out JsonElement xs) ? xs.GetInt32() : 0;
            int y = body.TryGetProperty("y_speed", out JsonElement ys) ? ys.GetInt32() : 0;
            int z = body.TryGetProperty("z_speed", out JsonElement zs) ? zs.GetInt32() : 0;
            string kind = req.Path.Substring("/api/ptz/".Length);
            if (!HasCamera(ch))
            {
                return Json(new { code = 1 });
            }
            _ptz.Add(new PtzCommand(kind, ch, x, y, z));
            Log?.Invoke("PTZ " + kind + " ch=" + ch + " x=" + x + " y=" + y + " z=" + z);
            return Json(new { code = 0 });
        }
    }
}
