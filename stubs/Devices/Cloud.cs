// Stand-in for the cloud sign-in service: login by e-mail and password hash, the account's
// recorder list, connect to a recorder by MAC, and then the recorder's /api/* commands relayed
// to that recorder (the cloud logs in to it with the account in CloudNvr). RTSP connections to
// the cloud's RTSP port are relayed to the recorder most recently connected. Sessions are
// "xms.cloud.sid" cookies. All answers come from the CloudData given at start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ValteTo.Stubs.Devices
{
    public sealed class Cloud
    {
        private sealed class Session
        {
            public CloudAccount Account;
            public CloudNvr Nvr;
            public DateTime LastUse;
        }

        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = false });
        private readonly object _lock = new object();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly Dictionary<CloudNvr, string[]> _nvrLogins = new Dictionary<CloudNvr, string[]>();
        private readonly HttpStub _http;
        private readonly int _wantedPort;
        private readonly int _wantedRtspPort;
        private TcpListener _rtsp;
        private CloudNvr _lastConnected;

        public Cloud(CloudData data, int port = 0, int rtspPort = 0)
        {
            Data = data;
            _wantedPort = port;
            _wantedRtspPort = rtspPort;
            _http = new HttpStub(Handle);
        }

        public CloudData Data { get; }
        public int Port { get; private set; }
        public int RtspPort { get; private set; }

        public void Start()
        {
            Port = _http.Start(_wantedPort);
            _rtsp = new TcpListener(IPAddress.Loopback, _wantedRtspPort);
            _rtsp.Start();
            RtspPort = ((IPEndPoint)_rtsp.LocalEndpoint).Port;
            _ = RelayRtsp(_rtsp);
        }

        public void Stop()
        {
            _http.Stop();
            _rtsp?.Stop();
        }

        private async Task<HttpResponse> Handle(HttpRequest req)
        {
            if (req.Path == "/cloud/login")
            {
                string id = HttpRequest.ParseForm(req.Body).GetValueOrDefault("id", "");
                CloudAccount account = Data.Accounts.FirstOrDefault(a => string.Equals(Recorder.Md5(a.Email + "%" + a.Password), id, StringComparison.OrdinalIgnoreCase));
                if (req.Method != "POST" || account == null)
                {
                    return new HttpResponse(401, "{\"code\":401}");
                }
                string sid = Recorder.NewId();
                lock (_lock)
                {
                    _sessions[sid] = new Session { Account = account, LastUse = DateTime.UtcNow };
                }
                var res = new HttpResponse(200, "{\"code\":0}");
                res.Headers.Add(new KeyValuePair<string, string>("Set-Cookie", "xms.cloud.sid=" + sid + "; Path=/; HttpOnly"));
                return res;
            }
            Session session = Find(req);
            if (session == null)
            {
                return new HttpResponse(401, "{\"code\":401}");
            }
            if (req.Path == "/cloud/nvr/list")
            {
                var list = new List<object>();
                foreach (CloudNvr nvr in session.Account.Nvrs)
                {
                    list.Add(new { nvr_name = nvr.Name, mac = nvr.Mac, connected = await Reachable(nvr) });
                }
                return Recorder.Json(new { code = 0, nvr_list = list });
            }
            if (req.Path == "/cloud/nvr/connect")
            {
                string mac = HttpRequest.ParseForm(req.Body).GetValueOrDefault("mac", "");
                CloudNvr nvr = session.Account.Nvrs.FirstOrDefault(n => string.Equals(n.Mac, mac, StringComparison.OrdinalIgnoreCase));
                if (nvr == null)
                {
                    return new HttpResponse(404, "{\"code\":404}");
                }
                lock (_lock)
                {
                    session.Nvr = nvr;
                    _lastConnected = nvr;
                }
                return new HttpResponse(200, "{\"code\":0}");
            }
            if (req.Path.StartsWith("/api/", StringComparison.Ordinal) && session.Nvr != null)
            {
                return await Relay(req, session.Nvr);
            }
            return new HttpResponse(404, "{\"code\":404}");
        }

        private Session Find(HttpRequest req)
        {
            lock (_lock)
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
            }
            return null;
        }

        private static async Task<bool> Reachable(CloudNvr nvr)
        {
            try
            {
                using var tcp = new TcpClient();
                await tcp.ConnectAsync(nvr.Host, nvr.Port).WaitAsync(TimeSpan.FromSeconds(1));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private async Task<HttpResponse> Relay(HttpRequest req, CloudNvr nvr)
        {
            string baseUrl = "http://" + nvr.Host + ":" + nvr.Port;
            for (int attempt = 0; attempt < 2; attempt++)
            {
                string[] login;
                lock (_lock)
                {
                    _nvrLogins.TryGetValue(nvr, out login);
                }
                if (login == null)
                {
                    var form = new StringContent("account=" + Recorder.Md5(nvr.User + ":" + nvr.Password), Encoding.UTF8, "application/x-www-form-urlencoded");
                    using HttpResponseMessage answer = await Client.PostAsync(baseUrl + "/api/login", form);
                    if (answer.StatusCode != HttpStatusCode.OK || !answer.Headers.TryGetValues("Set-Cookie", out var cookies))
                    {
                        return new HttpResponse((int)answer.StatusCode, await answer.Content.ReadAsStringAsync());
                    }
                    string cookie = cookies.First().Split(';')[0];
                    string csrf = System.Text.Json.JsonDocument.Parse(await answer.Content.ReadAsStringAsync()).RootElement.GetProperty("output").GetProperty("csrf_token").GetString();
                    login = new[] { cookie, csrf };
                    lock (_lock)
                    {
                        _nvrLogins[nvr] = login;
                    }
                }
                var message = new HttpRequestMessage(new HttpMethod(req.Method), baseUrl + req.PathAndQuery);
                message.Headers.TryAddWithoutValidation("Cookie", login[0]);
                message.Headers.TryAddWithoutValidation("X-CSRF-TOKEN", login[1]);
                if (req.Method == "POST")
                {
                    message.Content = new StringContent(req.Body);
                    message.Content.Headers.Remove("Content-Type");
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", req.Headers.GetValueOrDefault("Content-Type", "text/plain"));
                }
                using HttpResponseMessage response = await Client.SendAsync(message);
                string body = await response.Content.ReadAsStringAsync();
                if (body.Contains("<html>") && attempt == 0)
                {
                    // The recorder's session ended: log in again and send once more.
                    lock (_lock)
                    {
                        _nvrLogins.Remove(nvr);
                    }
                    continue;
                }
                return new HttpResponse((int)response.StatusCode, body) { ContentType = response.Content.Headers.ContentType?.MediaType ?? "text/plain" };
            }
            return new HttpResponse(502, "{\"code\":502}");
        }

        private async Task RelayRtsp(TcpListener listener)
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
                _ = Pipe(client);
            }
        }

        private async Task Pipe(TcpClient client)
        {
            CloudNvr nvr;
            lock (_lock)
            {
                nvr = _lastConnected;
            }
            using (client)
            using (var upstream = new TcpClient())
            {
                try
                {
                    if (nvr == null)
                    {
                        return;
                    }
                    await upstream.ConnectAsync(nvr.Host, nvr.RtspPort);
                    await Task.WhenAny(client.GetStream().CopyToAsync(upstream.GetStream()), upstream.GetStream().CopyToAsync(client.GetStream()));
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
