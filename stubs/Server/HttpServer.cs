// Stand-in for the game servers' web hosts: a small HTTP/1.1 server on 127.0.0.1. Requests come
// either as a proxy's absolute URL (GET http://host/path) or as a plain path with a Host header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace StandInServer
{
    public class HttpRequest
    {
        public string Method;
        public Uri Url;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        public string Header(string name)
        {
            string value;
            return Headers.TryGetValue(name, out value) ? value : null;
        }
    }

    public class HttpResponse
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Body = new byte[0];

        public static HttpResponse Text(int status, string text)
        {
            return new HttpResponse { Status = status, Body = Encoding.UTF8.GetBytes(text) };
        }
    }

    public class HttpServer : LoopbackServer
    {
        private readonly Func<HttpRequest, HttpResponse> handler;

        public HttpServer(int port, Sites sites) : base(port)
        {
            handler = sites.Handle;
            Start("http");
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    HttpRequest request = Read(stream);
                    if (request == null)
                        return;
                    HttpResponse response;
                    try { response = handler(request); }
                    catch (Exception e) { response = HttpResponse.Text(500, e.Message); }
                    Console.WriteLine("{0} {1} -> {2}{3}", request.Method, request.Url, response.Status,
                        response.Status == 200 ? "" : " " + Encoding.UTF8.GetString(response.Body));
                    // Each connection carries one request and is then closed, with Connection:
                    // close sent, whereas HTTP/1.1 hosts by default keep a connection open for
                    // further requests.
                    Write(stream, request, response);
                }
                catch (Exception e)
                {
                    Console.WriteLine("connection error: " + e.Message);
                }
            }
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                    return line.ToString().TrimEnd('\r');
                line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }

        private static HttpRequest Read(NetworkStream stream)
        {
            string first = ReadLine(stream);
            if (string.IsNullOrEmpty(first))
                return null;
            string[] parts = first.Split(' ');
            if (parts.Length < 2)
                return null;
            HttpRequest request = new HttpRequest { Method = parts[0].ToUpperInvariant() };
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                    request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            string target = parts[1];
            if (!target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                target = "http://" + (request.Header("Host") ?? "localhost") + target;
            request.Url = new Uri(target);

            if ((request.Header("Expect") ?? "").ToLowerInvariant() == "100-continue")
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
            }
            MemoryStream body = new MemoryStream();
            if ((request.Header("Transfer-Encoding") ?? "").ToLowerInvariant().Contains("chunked"))
            {
                int size;
                while ((size = Convert.ToInt32((ReadLine(stream) ?? "0").Split(';')[0].Trim(), 16)) > 0)
                {
                    Copy(stream, body, size);
                    ReadLine(stream);
                }
                while (!string.IsNullOrEmpty(ReadLine(stream))) { }
            }
            else if (request.Header("Content-Length") != null)
            {
                Copy(stream, body, long.Parse(request.Header("Content-Length")));
            }
            request.Body = body.ToArray();
            return request;
        }

        private static void Copy(Stream from, Stream to, long count)
        {
            byte[] buffer = new byte[8192];
            while (count > 0)
            {
                int read = from.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (read <= 0)
                    throw new IOException("request body cut short");
                to.Write(buffer, 0, read);
                count -= read;
            }
        }

        private static void Write(Stream stream, HttpRequest request, HttpResponse response)
        {
            // Every status other than 200, 404 and 409, such as 400 or 500, gets the reason phrase
            // Error, whereas HTTP gives these their own phrases, such as Bad Request and Internal
            // Server Error.
            string reason = response.Status == 200 ? "OK" : response.Status == 404 ? "Not Found" : response.Status == 409 ? "Conflict" : "Error";
            string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n",
                response.Status, reason, response.ContentType, response.Body.Length);
            byte[] bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            if (request.Method != "HEAD")
                stream.Write(response.Body, 0, response.Body.Length);
            stream.Flush();
        }
    }
}
