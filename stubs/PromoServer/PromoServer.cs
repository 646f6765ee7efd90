// Stand-in for the promo-banner and settings web servers the game asks (settings, self banners,
// self ads): a small HTTP/1.1 responder on 127.0.0.1 meant to be used as the HTTP proxy
// (http_proxy=ProxyUrl). It accepts absolute-URI request lines ("GET http://host/path?q HTTP/1.1")
// as well as origin-form ones, answers every host, and serves:
//   *.png / *.jpg / *.jpeg            -> a blank valid PNG (640x100, a wide banner)
//   ...?game=<name>                   -> "settings*pkg*<image url>*bottom*pkg*<image url>*corner"
//   ...?idp=<id>... (banner_.php etc.) -> "pkg*<page name><id>" (the caller appends .png/.jpg)
//   anything else (settings_.php)     -> $PROMO_SETTINGS, or "true*true" (first-level ads*StartApp)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class PromoServer
{
    public const string PromoPackage = "com.example.promo";
    public const int ImageWidth = 640;
    public const int ImageHeight = 100;

    static readonly object gate = new object();
    static readonly List<string> requests = new List<string>();
    static TcpListener listener;
    static byte[] png;

    /// <summary>"http://127.0.0.1:port/" once started, else null.</summary>
    public static string ProxyUrl { get { return listener == null ? null : "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; } }

    /// <summary>Absolute URLs received so far.</summary>
    public static string[] Requests { get { lock (gate) return requests.ToArray(); } }

    /// <summary>Starts listening on a free port of 127.0.0.1 (once; later calls do nothing).</summary>
    public static void Start()
    {
        lock (gate)
        {
            if (listener != null) return;
            png = BlankPng(ImageWidth, ImageHeight);
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            listener = l;
            new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "PromoServer" }.Start();
        }
    }

    static void AcceptLoop(TcpListener l)
    {
        while (true)
        {
            TcpClient client;
            try { client = l.AcceptTcpClient(); }
            catch (SocketException) { return; }
            catch (ObjectDisposedException) { return; }
            catch (InvalidOperationException) { return; }
            Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                client.ReceiveTimeout = client.SendTimeout = 5000;
                NetworkStream stream = client.GetStream();
                byte[] reply = Answer(ReadHead(stream), stream);
                stream.Write(reply, 0, reply.Length);
                stream.Flush();
                client.Client.Shutdown(SocketShutdown.Send);
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }
    }

    static string ReadHead(NetworkStream stream)
    {
        var buf = new List<byte>();
        int b;
        while (buf.Count < 65536 && (b = stream.ReadByte()) >= 0)
        {
            buf.Add((byte)b);
            int n = buf.Count;
            if (n >= 4 && buf[n - 4] == '\r' && buf[n - 3] == '\n' && buf[n - 2] == '\r' && buf[n - 1] == '\n') break;
        }
        return Encoding.ASCII.GetString(buf.ToArray());
    }

    static byte[] Answer(string head, NetworkStream stream)
    {
        string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
        string[] parts = lines[0].Split(' ');
        if (parts.Length != 3 || !parts[2].StartsWith("HTTP/")) return Response(400, "text/plain", Encoding.ASCII.GetBytes("bad request"), true);
        string method = parts[0], target = parts[1], host = null;
        int contentLength = 0;
        for (int i = 1; i < lines.Length; i++)
        {
            int colon = lines[i].IndexOf(':');
            if (colon <= 0) continue;
            string name = lines[i].Substring(0, colon).Trim(), value = lines[i].Substring(colon + 1).Trim();
            if (name.Equals("Host", StringComparison.OrdinalIgnoreCase)) host = value;
            else if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) int.TryParse(value, out contentLength);
        }
        if (method == "CONNECT") return Response(405, "text/plain", Encoding.ASCII.GetBytes("tunnels are not served"), true);
        for (int left = Math.Min(contentLength, 1 << 20); left > 0 && stream.ReadByte() >= 0; left--) { }

        Uri uri;
        if (!Uri.TryCreate(target, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            if (!Uri.TryCreate("http://" + (host ?? "127.0.0.1") + target, UriKind.Absolute, out uri))
                return Response(400, "text/plain", Encoding.ASCII.GetBytes("bad request"), true);
        lock (gate) requests.Add(uri.AbsoluteUri);

        bool head_ = method == "HEAD";
        string path = uri.AbsolutePath;
        string ext = Path.GetExtension(path).ToLowerInvariant();
        if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") return Response(200, "image/png", png, head_);

        Dictionary<string, string> query = Query(uri.Query);
        string dir = uri.GetLeftPart(UriPartial.Authority) + path.Substring(0, path.LastIndexOf('/') + 1);
        string text;
        if (query.ContainsKey("game"))
            text = "settings*" + PromoPackage + "*" + dir + "images/bottom.png*bottom*"
                + PromoPackage + "*" + dir + "images/corner.png*corner";
        else if (query.TryGetValue("idp", out string idp))
            text = PromoPackage + "*" + Path.GetFileNameWithoutExtension(path) + idp;
        else
            text = Environment.GetEnvironmentVariable("PROMO_SETTINGS") ?? "true*true";
        return Response(200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text), head_);
    }

    static Dictionary<string, string> Query(string q)
    {
        var d = new Dictionary<string, string>();
        foreach (string pair in q.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string k = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
            d[k] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
        }
        return d;
    }

    static byte[] Response(int status, string type, byte[] body, bool headOnly)
    {
        string reason = status == 200 ? "OK" : status == 400 ? "Bad Request" : "Method Not Allowed";
        string headText = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + type
            + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
        var ms = new MemoryStream();
        byte[] h = Encoding.ASCII.GetBytes(headText);
        ms.Write(h, 0, h.Length);
        if (!headOnly) ms.Write(body, 0, body.Length);
        return ms.ToArray();
    }

    // ---- a blank white RGB PNG ----

    static byte[] BlankPng(int width, int height)
    {
        var raw = new byte[(width * 3 + 1) * height];
        for (int y = 0; y < height; y++)
        {
            int row = y * (width * 3 + 1);
            raw[row] = 0; // filter: none
            for (int i = 1; i <= width * 3; i++) raw[row + i] = 255;
        }
        var z = new MemoryStream();
        using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);

        var ihdr = new byte[13];
        WriteBE(ihdr, 0, (uint)width);
        WriteBE(ihdr, 4, (uint)height);
        ihdr[8] = 8;  // bit depth
        ihdr[9] = 2;  // colour type: RGB
        var png = new MemoryStream();
        png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
        Chunk(png, "IHDR", ihdr);
        Chunk(png, "IDAT", z.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var b = new byte[12 + data.Length];
        WriteBE(b, 0, (uint)data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
        Array.Copy(data, 0, b, 8, data.Length);
        WriteBE(b, 8 + data.Length, Crc32(b, 4, 4 + data.Length));
        s.Write(b, 0, b.Length);
    }

    static void WriteBE(byte[] b, int at, uint v)
    {
        b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
    }

    static uint Crc32(byte[] b, int start, int count)
    {
        uint crc = 0xFFFFFFFF;
        for (int i = start; i < start + count; i++)
        {
            crc ^= b[i];
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
        }
        return ~crc;
    }
}
