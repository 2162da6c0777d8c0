// A small HTTP/1.1 server on 127.0.0.1 (one request per connection), shared by the recorder and
// cloud stand-ins in place of their web servers.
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
        public Dictionary<string, string> Query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body = "";

        public string PathAndQuery;

        // Every cookie value the client sent, whatever its name.
        public List<string> CookieValues()
        {
            var list = new List<string>();
            if (Headers.TryGetValue("Cookie", out string header))
            {
                foreach (string part in header.Split(';', ','))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0)
                    {
                        list.Add(part.Substring(eq + 1).Trim());
                    }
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
        public int Status = 200;
        public string ContentType = "application/json";
        public string Body = "";
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();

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
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    HttpRequest request = await Read(stream);
                    if (request == null)
                    {
                        return;
                    }
                    HttpResponse response;
                    try
                    {
                        response = await _handler(request);
                    }
                    catch (Exception e)
                    {
                        response = new HttpResponse(500, "{\"code\":-1,\"message\":\"" + e.GetType().Name + "\"}");
                    }
                    byte[] body = Encoding.UTF8.GetBytes(response.Body);
                    var head = new StringBuilder();
                    head.Append("HTTP/1.1 ").Append(response.Status).Append(' ').Append(Reason(response.Status)).Append("\r\n");
                    head.Append("Content-Type: ").Append(response.ContentType).Append("; charset=utf-8\r\n");
                    head.Append("Content-Length: ").Append(body.Length).Append("\r\n");
                    foreach (var h in response.Headers)
                    {
                        head.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
                    }
                    head.Append("Connection: close\r\n\r\n");
                    byte[] headBytes = Encoding.ASCII.GetBytes(head.ToString());
                    await stream.WriteAsync(headBytes, 0, headBytes.Length);
                    await stream.WriteAsync(body, 0, body.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        private static async Task<HttpRequest> Read(Stream stream)
        {
            var buffer = new MemoryStream();
            var chunk = new byte[4096];
            int headerEnd = -1;
            while (headerEnd < 0)
            {
                int n = await stream.ReadAsync(chunk, 0, chunk.Length);
                if (n <= 0 || buffer.Length > 65536)
                {
                    return null;
                }
                buffer.Write(chunk, 0, n);
                headerEnd = IndexOf(buffer.GetBuffer(), (int)buffer.Length, "\r\n\r\n");
            }
            byte[] data = buffer.ToArray();
            string[] lines = Encoding.UTF8.GetString(data, 0, headerEnd).Split("\r\n");
            string[] first = lines[0].Split(' ');
            var request = new HttpRequest { Method = first[0], PathAndQuery = first.Length > 1 ? first[1] : "/" };
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                string name = lines[i].Substring(0, colon).Trim();
                string value = lines[i].Substring(colon + 1).Trim();
                request.Headers[name] = request.Headers.TryGetValue(name, out string old) ? old + "; " + value : value;
            }
            string target = request.PathAndQuery;
            int q = target.IndexOf('?');
            request.Path = q < 0 ? target : target.Substring(0, q);
            if (q >= 0)
            {
                request.Query = HttpRequest.ParseForm(target.Substring(q + 1));
            }
            int length = request.Headers.TryGetValue("Content-Length", out string len) ? int.Parse(len) : 0;
            var body = new MemoryStream();
            body.Write(data, headerEnd + 4, data.Length - headerEnd - 4);
            while (body.Length < length)
            {
                int n = await stream.ReadAsync(chunk, 0, chunk.Length);
                if (n <= 0)
                {
                    break;
                }
                body.Write(chunk, 0, n);
            }
            request.Body = Encoding.UTF8.GetString(body.ToArray());
            return request;
        }

        internal static int IndexOf(byte[] data, int length, string marker)
        {
            for (int i = 0; i + marker.Length <= length; i++)
            {
                int k = 0;
                while (k < marker.Length && data[i + k] == marker[k])
                {
                    k++;
                }
                if (k == marker.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        private static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 302: return "Found";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                case 502: return "Bad Gateway";
                default: return "Internal Server Error";
            }
        }
    }
}
