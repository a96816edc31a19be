// Stand-in for the studio's web servers (more-games list and images, cross promotion, door reward):
// one small HTTP server on 127.0.0.1 serving the files of a folder. GET (and HEAD) of a path
// answers the file at that path under the folder, POST to a path answers the same file (the
// request body and the query are read and ignored); a missing file is 404. The host and the tests
// start it when they need it and point the game's host names at it with the engine stand-in's
// setting UNITY_HOST_MAP ("reward.studio.example=127.0.0.1:<Port>,...").
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class StudioServer
{
    static readonly object gate = new object();
    static TcpListener listener;

    public static int Port { get; private set; }
    public static string BaseUrl { get; private set; }
    public static bool IsRunning { get { lock (gate) return listener != null; } }

    // Serves `folder` on 127.0.0.1:port (0: a free port); returns the base URL
    // ("http://127.0.0.1:<Port>/"). A running server is stopped first.
    public static string Start(string folder, int port = 0)
    {
        lock (gate)
        {
            Stop();
            var root = Path.GetFullPath(folder);
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            listener = l;
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            BaseUrl = "http://127.0.0.1:" + Port + "/";
            Task.Run(() => AcceptLoop(l, root));
            return BaseUrl;
        }
    }

    public static void Stop()
    {
        lock (gate)
        {
            listener?.Stop();
            listener = null;
        }
    }

    static async Task AcceptLoop(TcpListener l, string root)
    {
        while (true)
        {
            TcpClient client;
            try { client = await l.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(client, root));
        }
    }

    static async Task Serve(TcpClient client, string root)
    {
        using (client)
        {
            try
            {
                var stream = client.GetStream();
                var head = new MemoryStream();
                var buf = new byte[8192];
                int end;
                while ((end = HeaderEnd(head)) < 0)
                {
                    int n = await stream.ReadAsync(buf, 0, buf.Length);
                    if (n <= 0 || head.Length > 65536) return;
                    head.Write(buf, 0, n);
                }
                var lines = Encoding.ASCII.GetString(head.GetBuffer(), 0, end).Split("\r\n");
                var request = lines[0].Split(' ');
                if (request.Length < 2) { await Answer(stream, 400, "Bad Request", null, null, false); return; }
                long length = 0;
                foreach (var line in lines)
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) long.TryParse(line.Substring(15).Trim(), out length);
                for (long left = length - (head.Length - end - 4); left > 0;)
                {
                    int n = await stream.ReadAsync(buf, 0, (int)Math.Min(buf.Length, left));
                    if (n <= 0) break;
                    left -= n;
                }

                string method = request[0].ToUpperInvariant();
                if (method != "GET" && method != "HEAD" && method != "POST") { await Answer(stream, 405, "Method Not Allowed", null, null, false); return; }
                var file = Locate(root, request[1]);
                if (file == null) await Answer(stream, 404, "Not Found", Encoding.UTF8.GetBytes("Not Found"), "text/plain", method == "HEAD");
                else await Answer(stream, 200, "OK", File.ReadAllBytes(file), ContentType(file), method == "HEAD");
            }
            catch (Exception) { }
        }
    }

    static int HeaderEnd(MemoryStream head)
    {
        var b = head.GetBuffer();
        for (int i = 0; i + 3 < head.Length; i++)
            if (b[i] == '\r' && b[i + 1] == '\n' && b[i + 2] == '\r' && b[i + 3] == '\n') return i;
        return -1;
    }

    // The file under root for a request target ("/dir/file.ext?query"), or null.
    static string Locate(string root, string target)
    {
        int q = target.IndexOfAny(new[] { '?', '#' });
        if (q >= 0) target = target.Substring(0, q);
        if (Uri.TryCreate(target, UriKind.Absolute, out var abs) && abs.Scheme.StartsWith("http")) target = abs.AbsolutePath;
        var rel = Uri.UnescapeDataString(target).TrimStart('/');
        if (rel.Length == 0) return null;
        var path = Path.GetFullPath(Path.Combine(root, rel));
        if (!path.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal)) return null;
        return File.Exists(path) ? path : null;
    }

    static string ContentType(string file)
    {
        switch (Path.GetExtension(file).ToLowerInvariant())
        {
            case ".json": return "application/json";
            case ".png": return "image/png";
            case ".jpg": case ".jpeg": return "image/jpeg";
            case ".html": case ".htm": return "text/html; charset=utf-8";
            case ".txt": case ".aspx": return "text/plain; charset=utf-8";
            default: return "application/octet-stream";
        }
    }

    static async Task Answer(NetworkStream stream, int code, string reason, byte[] body, string type, bool headOnly)
    {
        body ??= new byte[0];
        var header = "HTTP/1.1 " + code + " " + reason + "\r\nContent-Length: " + body.Length + "\r\n"
            + (type != null ? "Content-Type: " + type + "\r\n" : "") + "Connection: close\r\n\r\n";
        await stream.WriteAsync(Encoding.ASCII.GetBytes(header));
        if (!headOnly) await stream.WriteAsync(body);
        await stream.FlushAsync();
    }
}
