// Stand-in for the game's server: answers each API path with a JSON file of its data folder, on 127.0.0.1 only.
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

static class Program
{
    const string NotFoundBody = "{\"app_status_code\": 1004}";

    static int Main(string[] args)
    {
        int port = 18080;
        string data = Path.Combine(ProjectFolder(), "data");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--data") data = Path.GetFullPath(args[++i]);
        }

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Error.WriteLine("data folder: " + data);
        Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
        Console.Out.Flush();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client, data));
        }
    }

    // One request a connection (HTTP/1.1 with Connection: close).
    static void Serve(TcpClient client, string data)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            try
            {
                stream.ReadTimeout = 10000;
                string[] head = ReadHead(stream);
                if (head.Length == 0) return;
                string[] requestLine = head[0].Split(' ');
                long length = head.Skip(1).Where(h => h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    .Select(h => long.Parse(h.Substring("Content-Length:".Length).Trim())).FirstOrDefault();
                var form = new MemoryStream();
                for (long left = length; left > 0;)
                {
                    var buffer = new byte[Math.Min(left, 8192)];
                    int n = stream.Read(buffer);
                    if (n <= 0) break;
                    form.Write(buffer, 0, n);
                    left -= n;
                }
                string target = requestLine.Length > 1 ? requestLine[1] : "/";
                // a POST's form fields pick an answer as query parameters do
                string fields = Encoding.ASCII.GetString(form.ToArray()).Replace('+', ' ');
                var (status, type, body, note) = Answer(fields.Length == 0 ? target : target + (target.Contains('?') ? "&" : "?") + fields, data);
                Console.Error.WriteLine(requestLine[0] + " " + target + " -> " + status + " " + note);
                string reason = status == 200 ? "OK" : "Not Found";
                byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: " + type
                    + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(header);
                stream.Write(body);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("error: " + e.Message);
            }
        }
    }

    static string[] ReadHead(Stream stream)
    {
        var bytes = new List<byte>();
        int b;
        while ((b = stream.ReadByte()) >= 0)
        {
            bytes.Add((byte)b);
            int c = bytes.Count;
            if (c >= 4 && bytes[c - 4] == '\r' && bytes[c - 3] == '\n' && bytes[c - 2] == '\r' && bytes[c - 1] == '\n') break;
        }
        return Encoding.ASCII.GetString(bytes.ToArray()).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
    }

    static (int, string, byte[], string) Answer(string target, string data)
    {
        string path = Uri.UnescapeDataString(target.Split('?')[0]).Trim('/');
        if (path == "assetbundles" || path.StartsWith("assetbundles/"))
        {
            string asset = Path.Combine(data, path);
            bool found = IsInside(asset, data) && File.Exists(asset);
            return (200, "application/octet-stream", found ? File.ReadAllBytes(asset) : Array.Empty<byte>(), found ? path : "(empty)");
        }
        if (path.EndsWith(".mpac")) path = path.Substring(0, path.Length - ".mpac".Length);
        string anyId = string.Join("/", path.Split('/').Select(s => s.Length > 0 && s.All(char.IsAsciiDigit) ? "_" : s));
        // a query parameter may pick a more specific answer: "<path>/<name>=<value>.json", the first that exists
        string[] query = target.Contains('?') ? target.Split('?', 2)[1].Split('&').Select(Uri.UnescapeDataString).ToArray() : new string[0];
        foreach (string candidate in new[] { path, anyId }.SelectMany(c => query.Select(q => c + "/" + q).Append(c)))
        {
            string file = Path.Combine(data, candidate + ".json");
            if (IsInside(file, data) && File.Exists(file))
                return (200, "application/json; charset=utf-8", File.ReadAllBytes(file), candidate + ".json");
        }
        return (404, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(NotFoundBody), "");
    }

    static bool IsInside(string file, string folder)
    {
        return Path.GetFullPath(file).StartsWith(Path.GetFullPath(folder) + Path.DirectorySeparatorChar);
    }

    // The project folder (where the data folder is): the one the sources were built from, else one above the program.
    static string ProjectFolder([CallerFilePath] string source = "")
    {
        string dir = Path.GetDirectoryName(source);
        if (!string.IsNullOrEmpty(dir) && File.Exists(Path.Combine(dir, "GameServer.csproj")))
            return dir;
        for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            if (File.Exists(Path.Combine(d.FullName, "GameServer.csproj")))
                return d.FullName;
        }
        return Directory.GetCurrentDirectory();
    }
}
