// Stand-in for the social network's web server, which is not here: it listens on 127.0.0.1 with
// HttpListener, reads each request's form and session, and answers through the route table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();

        public Store Store { get; } = new Store();
        public string Address { get; private set; }

        /// <summary>How many of the next requests to answer 503, as a busy server does, before it serves again.</summary>
        public int Unavailable { get; set; }
        public string Data => new JObject { ["url"] = Address, ["server_key"] = "stand-in", ["is_extended"] = false }.ToString(Newtonsoft.Json.Formatting.None);

        public static Server Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            var server = new Server { Address = "http://127.0.0.1:" + port };
            server.listener.Prefixes.Add(server.Address + "/");
            server.listener.Start();
            Task.Run(server.Serve);
            return server;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                JObject answer;
                try
                {
                    if (Unavailable > 0)
                    {
                        Unavailable--;
                        context.Request.InputStream.CopyTo(Stream.Null);
                        context.Response.StatusCode = 503;
                        answer = Routes.Error(503, "Service unavailable");
                    }
                    else
                        answer = Answer(context.Request);
                }
                catch (Exception e)
                {
                    answer = Routes.Error(500, e.Message);
                }

                var body = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(HttpListenerRequest request)
        {
            var form = new Dictionary<string, string>();
            var files = new List<(string Name, string FileName, long Size)>();
            if (request.ContentType?.StartsWith("multipart/form-data") == true)
                ReadMultipart(request, form, files);
            else
            {
                using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
                var parsed = HttpUtility.ParseQueryString(request.ContentType?.StartsWith("application/x-www-form-urlencoded") == true ? reader.ReadToEnd() : "");
                foreach (var key in parsed.AllKeys.Where(k => k != null))
                    form[key] = parsed.GetValues(key).Last(); // a field sent twice counts once
            }

            var query = request.QueryString;
            var token = new[] { query["access_token"], query["hash"], query["user"], form.GetValueOrDefault("access_token") }.FirstOrDefault(t => !string.IsNullOrEmpty(t));
            var call = new Call(Store, form, token) { Files = files };
            var path = request.Url.AbsolutePath;
            // where one path serves several methods, the "type" (of the form, else of the query) or the form's "tab"
            // tells them apart; such a path answers a type that none of them serves as unknown
            var type = call.Field("type") ?? query["type"];
            var typed = (type ?? call.Field("tab")) != null && Routes.Table.Keys.Any(k => k.StartsWith(path + "|"));
            if (!Routes.Table.TryGetValue(path + "|" + type, out var route) && !Routes.Table.TryGetValue(path + "|" + call.Field("tab"), out route) && (typed || !Routes.Table.TryGetValue(path, out route)))
                return Routes.Error(404, "Unknown path " + path + (typed ? " or type " + (type ?? call.Field("tab")) : ""));

            if (call.UserId == null && !route.Open)
                return Routes.Error(400, "Invalid or expired session");

            return route.Handle(call);
        }

        private static void ReadMultipart(HttpListenerRequest request, Dictionary<string, string> form, List<(string Name, string FileName, long Size)> files)
        {
            var boundary = HeaderUtilities.RemoveQuotes(MediaTypeHeaderValue.Parse(request.ContentType).Boundary).Value;
            var reader = new MultipartReader(boundary, request.InputStream);
            while (reader.ReadNextSectionAsync().GetAwaiter().GetResult() is { } section)
            {
                var disposition = ContentDispositionHeaderValue.Parse(section.ContentDisposition);
                var name = HeaderUtilities.RemoveQuotes(disposition.Name).Value;
                using var body = new MemoryStream();
                section.Body.CopyTo(body);
                if (disposition.FileName.HasValue || disposition.FileNameStar.HasValue)
                    files.Add((name, HeaderUtilities.RemoveQuotes(disposition.FileName.HasValue ? disposition.FileName : disposition.FileNameStar).Value, body.Length));
                else // a repeated field (poll_options[]) keeps each value, one a line
                    form[name] = (form.TryGetValue(name, out var before) ? before + "\n" : "") + Encoding.UTF8.GetString(body.ToArray());
            }
        }
    }

    /// <summary>One request as a route sees it: the store, the form fields, the session and its user.</summary>
    public class Call
    {
        public Call(Store store, Dictionary<string, string> form, string token)
        {
            Store = store;
            Form = form;
            Token = token;
            UserId = store.UserOf(token);
        }

        public Store Store { get; }
        public Dictionary<string, string> Form { get; }
        public string Token { get; }
        public string UserId { get; }
        public List<(string Name, string FileName, long Size)> Files { get; init; } = new List<(string Name, string FileName, long Size)>();

        public string Field(string name) => Form.TryGetValue(name, out var value) ? value : null;
    }
}
