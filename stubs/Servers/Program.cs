// Stand-in host for the game's web services: one HTTP listener on 127.0.0.1 handing each request to the service whose TryHandle takes it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed class Server : IDisposable
    {
        static readonly Func<HttpListenerContext, bool>[] Services =
        {
            AccountService.TryHandle, AntiAddictionService.TryHandle, LicenceAuthority.TryHandle,
        };

        readonly HttpListener _listener = new HttpListener();

        public string Address { get; }

        public Server(int port)
        {
            Address = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Address);
        }

        public Server Start()
        {
            _listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
            return this;
        }

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            try
            {
                bool handled = Services.Any(service => service(context));
                if (!handled) Reply(context, 404, new { code = 404, message = "not found" });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { Reply(context, 500, new { code = 500, message = e.GetBaseException().Message }); }
                catch (Exception) { }
            }
        }

        public static string ReadBody(HttpListenerContext context)
        {
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) return reader.ReadToEnd();
        }

        // A JSON object body; an empty body is an empty object.
        public static JObject ReadJson(HttpListenerContext context)
        {
            string body = ReadBody(context);
            return string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
        }

        public static void Reply(HttpListenerContext context, int status, object body)
            => Reply(context, status, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body)), "application/json");

        public static void Reply(HttpListenerContext context, int status, byte[] bytes, string contentType)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose() => _listener.Close();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            using (var server = new Server(port).Start())
            {
                Console.WriteLine($"Serving on {server.Address}; press Ctrl+C to stop.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
