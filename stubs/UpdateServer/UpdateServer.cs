// Stand-in for the maker's update server, on 127.0.0.1. It remembers the client ids posted to
// /api/app/info and answers GET /api/app/updater with a JSON status: 500 for an unknown id, 404
// when it was given no version, else 200 with the version, download URL, changelog URL,
// mandatory value and mode (and the camera view size when given). It serves the update file under
// /download/ and prints each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UpdateServer
{
    public class UpdateServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _clients = new HashSet<string>();
        private readonly string _prefix;

        public string Version;
        public string File;
        public bool Mandatory;
        public int Mode;
        public int? Width;
        public int? Height;
        public Action<string> Log = Console.WriteLine;

        public UpdateServer(int port)
        {
            _prefix = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(_prefix);
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }

            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream))
            {
                body = reader.ReadToEnd();
            }
            Log(request.HttpMethod + " " + request.RawUrl + (body.Length > 0 ? " " + body : ""));

            byte[] reply;
            var path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path == "/api/app/info")
            {
                lock (_clients) _clients.Add((string)JObject.Parse(body)["id"]);
                reply = Json(new { status = 200 });
            }
            else if (path == "/api/app/updater")
            {
                reply = Json(Answer(HttpUtility.ParseQueryString(request.Url.Query)["id"]));
            }
            else if (File != null && path == "/download/" + Path.GetFileName(File))
            {
                reply = System.IO.File.ReadAllBytes(File);
                context.Response.ContentType = "application/octet-stream";
            }
            else
            {
                context.Response.StatusCode = 404;
                reply = new byte[0];
            }

            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        private object Answer(string id)
        {
            lock (_clients)
            {
                if (id == null || !_clients.Contains(id))
                {
                    return new { status = 500 };
                }
            }

            if (Version == null)
            {
                return new { status = 404 };
            }

            var answer = JObject.FromObject(new
            {
                status = 200,
                version = Version,
                url = _prefix + "download/" + Path.GetFileName(File ?? "update.zip"),
                changelog = _prefix + "changelog",
                mandatory = new { value = Mandatory, mode = Mode }
            });
            if (Width.HasValue && Height.HasValue)
            {
                answer["width"] = Width;
                answer["height"] = Height;
            }
            return answer;
        }

        private static byte[] Json(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
        }
    }
}
