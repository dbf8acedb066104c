// Stand-in for the game's scores web API (the real server is not rebuilt): POST /sendScore keeps each
// player's last sent times by id, GET /getScores?type=T lists {name, score} for T in D, H, L, GR. In memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ScoresApi
{
    public class ScoresServer
    {
        static readonly string[] Types = { "D", "H", "L", "GR" };
        readonly Dictionary<string, JsonElement> players = new Dictionary<string, JsonElement>();
        HttpListener listener;

        /// <summary>The address to which the routes are appended, e.g. http://127.0.0.1:PORT</summary>
        public string BaseUrl { get; private set; }

        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port;
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Task.Run(Serve);
            return BaseUrl;
        }

        public void Stop() => listener?.Close();

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var (status, body) = Answer(context.Request);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        }

        (int, string) Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path == "/sendScore")
            {
                string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                JsonElement entry;
                try { entry = JsonDocument.Parse(text).RootElement.Clone(); }
                catch (JsonException) { return (400, "{\"error\":\"invalid JSON\"}"); }
                if (entry.ValueKind != JsonValueKind.Object || !entry.TryGetProperty("id", out JsonElement id)
                    || id.ValueKind != JsonValueKind.String || id.GetString() == "")
                    return (400, "{\"error\":\"missing id\"}");
                lock (players) players[id.GetString()] = entry;
                return (200, "{\"ok\":true}");
            }
            if (request.HttpMethod == "GET" && path == "/getScores")
            {
                string type = request.QueryString["type"];
                if (!Types.Contains(type)) return (400, "{\"error\":\"unknown type\"}");
                lock (players)
                    return (200, JsonSerializer.Serialize(players.Values.Select(p => new
                    {
                        name = p.TryGetProperty("name", out JsonElement n) ? n.GetString() : "",
                        score = p.TryGetProperty(type, out JsonElement s) && s.ValueKind == JsonValueKind.Number ? s.GetDouble() : 9999
                    })));
            }
            return (404, "{\"error\":\"not found\"}");
        }
    }
}
