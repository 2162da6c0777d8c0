// Stand-in for the cloud sign-in service: login by e-mail and password hash, the account's
// recorder list, connect to a recorder by MAC, then the recorder's /api/* commands relayed to
// that recorder (the cloud logs in to it with the account in CloudNvr). RTSP requests to the
// cloud's port are relayed to the RTSP port of the recorder most recently connected. Sessions
// are "xms.cloud.sid" cookies. All answers come from the CloudData given at start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ValteTo.Stubs.Devices
{
    public sealed class Cloud
    {
        private sealed class Session
        {
            public CloudAccount Account;
            public CloudNvr Nvr;
            public DateTime LastUse = DateTime.UtcNow;
        }

        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = false });
        private readonly object _lock = new object();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        // The cloud's own login (cookie, CSRF token) at each recorder.
        private readonly Dictionary<CloudNvr, string[]> _nvrLogins = new Dictionary<CloudNvr, string[]>();
        private readonly HttpStub _http;
        private TcpListener _listener;
        private CloudNvr _lastConnected;

        public Cloud(CloudData data, int port = 0)
        {
            Data = data;
            Port = port;
            _http = new HttpStub(Handle);
        }

        public CloudData Data { get; }
        public int Port { get; private set; }

        public void Start()
        {
            _listener = HttpStub.Listen(Port, Route);
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            _listener?.Stop();
        }

        // An RTSP request names an rtsp:// URL in its first line; anything else is the cloud's HTTP.
        private async Task Route(TcpClient client)
        {
            var head = new byte[64];
            int n = await client.Client.ReceiveAsync(head, SocketFlags.Peek);
            await (Encoding.ASCII.GetString(head, 0, n).Contains(" rtsp://", StringComparison.OrdinalIgnoreCase) ? Pipe(client) : _http.Serve(client));
        }

        private async Task<HttpResponse> Handle(HttpRequest req)
        {
            Session session;
            lock (_lock)
            {
                if (req.Path == "/cloud/login")
                {
                    string id = HttpRequest.ParseForm(req.Body).GetValueOrDefault("id", "").ToLowerInvariant();
                    CloudAccount account = Data.Accounts.FirstOrDefault(a => Recorder.Md5(a.Email + "%" + a.Password) == id);
                    if (req.Method != "POST" || account == null)
                    {
                        return Recorder.Code(401);
                    }
                    string sid = Recorder.NewId();
                    _sessions[sid] = new Session { Account = account };
                    return new HttpResponse(200, "{\"code\":0}") { SetCookie = "xms.cloud.sid=" + sid };
                }
                session = Recorder.FindSession(_sessions, req, Data.SessionSeconds, s => s.LastUse);
                if (session == null)
                {
                    return Recorder.Code(401);
                }
                session.LastUse = DateTime.UtcNow;
                if (req.Path == "/cloud/nvr/connect")
                {
                    string mac = HttpRequest.ParseForm(req.Body).GetValueOrDefault("mac", "");
                    CloudNvr nvr = session.Account.Nvrs.FirstOrDefault(n => string.Equals(n.Mac, mac, StringComparison.OrdinalIgnoreCase));
                    if (nvr == null)
                    {
                        return Recorder.Code(404);
                    }
                    session.Nvr = _lastConnected = nvr;
                    return Recorder.Json(new { code = 0 });
                }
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
            if (req.Path.StartsWith("/api/", StringComparison.Ordinal) && session.Nvr != null)
            {
                return await Relay(req, session.Nvr);
            }
            return Recorder.Code(404);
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
            string url = "http://" + nvr.Host + ":" + nvr.Port;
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
                    using HttpResponseMessage answer = await Client.PostAsync(url + "/api/login", form);
                    string text = await answer.Content.ReadAsStringAsync();
                    if (answer.StatusCode != HttpStatusCode.OK)
                    {
                        return new HttpResponse((int)answer.StatusCode, text);
                    }
                    login = new[] { answer.Headers.GetValues("Set-Cookie").First().Split(';')[0], JsonDocument.Parse(text).RootElement.GetProperty("output").GetProperty("csrf_token").GetString() };
                    lock (_lock)
                    {
                        _nvrLogins[nvr] = login;
                    }
                }
                var message = new HttpRequestMessage(new HttpMethod(req.Method), url + req.PathAndQuery);
                message.Headers.Add("Cookie", login[0]);
                message.Headers.Add("X-CSRF-TOKEN", login[1]);
                if (req.Method == "POST")
                {
                    message.Content = new StringContent(req.Body);
                    message.Content.Headers.Remove("Content-Type");
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", req.Headers.GetValueOrDefault("Content-Type", "text/plain"));
                }
                using HttpResponseMessage response = await Client.SendAsync(message);
                string body = await response.Content.ReadAsStringAsync();
                if (!body.Contains("<html>") || attempt == 1)
                {
                    return new HttpResponse((int)response.StatusCode, body) { ContentType = response.Content.Headers.ContentType?.MediaType ?? "text/plain" };
                }
                // The cloud's session at the recorder ended: log in again and send once more.
                lock (_lock)
                {
                    _nvrLogins.Remove(nvr);
                }
            }
            return null;
        }

        private async Task Pipe(TcpClient client)
        {
            CloudNvr nvr = _lastConnected;
            using (client)
            using (var upstream = new TcpClient())
            {
                try
                {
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
