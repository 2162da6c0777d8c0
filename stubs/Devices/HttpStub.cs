// A small HTTP/1.1 server on 127.0.0.1 (one request per connection), shared by the recorder and
// cloud stand-ins in place of their web servers, with the listening and header reading that the
// RTSP server shares.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ValteTo.Stubs.Devices
{
    public sealed class HttpRequest
    {
        public string Method;
        public string Path;
        public string PathAndQuery;
        public Dictionary<string, string> Query;
        public Dictionary<string, string> Headers;
        public string Body = "";

        // Every cookie value the client sent, whatever its name.
        public List<string> CookieValues()
        {
            var list = new List<string>();
            foreach (string part in Headers.GetValueOrDefault("Cookie", "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                {
                    list.Add(part.Substring(eq + 1).Trim());
                }
            }
            return list;
        }

        public static Dictionary<string, string> ParseForm(string text)
        {
            var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (text ?? "").Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    form[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            return form;
        }
    }

    public sealed class HttpResponse
    {
        public int Status;
        public string Body;
        public string ContentType = "application/json";
        public string SetCookie;

        public HttpResponse(int status, string body)
        {
            Status = status;
            Body = body;
        }
    }

    public sealed class HttpStub
    {
        private readonly Func<HttpRequest, Task<HttpResponse>> _handler;
        private TcpListener _listener;

        public HttpStub(Func<HttpRequest, Task<HttpResponse>> handler)
        {
            _handler = handler;
        }

        public int Start(int port)
        {
            _listener = Listen(port, Serve);
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            _listener?.Stop();
        }

        // Listens on 127.0.0.1 and serves each connection with serve until the listener stops.
        internal static TcpListener Listen(int port, Func<TcpClient, Task> serve)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    try
                    {
                        _ = serve(await listener.AcceptTcpClientAsync());
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            });
            return listener;
        }

        // The first line and the headers of one request, or null at the end of the stream.
        internal static async Task<Dictionary<string, string>> ReadHead(TextReader reader)
        {
            string line = await reader.ReadLineAsync();
            if (line == null)
            {
                return null;
            }
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { [""] = line };
            while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync()))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    string name = line.Substring(0, colon).Trim();
                    string value = line.Substring(colon + 1).Trim();
                    // Repeated headers are joined with "; ", so several Cookie lines read as one,
                    // whereas HTTP joins other repeated fields with ", ".
                    headers[name] = headers.TryGetValue(name, out string old) ? old + "; " + value : value;
                }
            }
            return headers;
        }

        internal async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    Dictionary<string, string> headers = await ReadHead(reader);
                    string[] first = headers[""].Split(' ');
                    var req = new HttpRequest { Method = first[0], PathAndQuery = first[1], Headers = headers };
                    int q = req.PathAndQuery.IndexOf('?');
                    req.Path = q < 0 ? req.PathAndQuery : req.PathAndQuery.Substring(0, q);
                    req.Query = HttpRequest.ParseForm(q < 0 ? "" : req.PathAndQuery.Substring(q + 1));
                    var body = new StringBuilder();
                    // Only a Content-Length body is read. A chunked request body, which an
                    // HTTP/1.1 server must accept, is taken as empty here.
                    int length = int.Parse(headers.GetValueOrDefault("Content-Length", "0"));
                    for (int c, bytes = 0; bytes < length && (c = reader.Read()) >= 0; bytes += Encoding.UTF8.GetByteCount(new[] { (char)c }))
                    {
                        body.Append((char)c);
                    }
                    req.Body = body.ToString();
                    HttpResponse res;
                    try
                    {
                        res = await _handler(req);
                    }
                    catch (Exception e)
                    {
                        res = new HttpResponse(500, "{\"code\":500,\"error\":\"" + e.GetType().Name + "\"}");
                    }
                    byte[] data = Encoding.UTF8.GetBytes(res.Body);
                    string head = "HTTP/1.1 " + res.Status + " " + (HttpStatusCode)res.Status + "\r\nContent-Type: " + res.ContentType
                        + "; charset=utf-8\r\nContent-Length: " + data.Length + "\r\n"
                        + (res.SetCookie == null ? "" : "Set-Cookie: " + res.SetCookie + "; Path=/; HttpOnly\r\n") + "Connection: close\r\n\r\n";
                    await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
                    await stream.WriteAsync(data);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
