// Stand-in host for the game's web services: one HTTP listener on 127.0.0.1 handing each request to the service whose TryHandle takes it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Servers
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly MethodInfo[] _services;

        public string Address { get; }

        public Server(int port)
        {
            Address = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Address);
            _services = typeof(Server).Assembly.GetTypes()
                .Select(t => t.GetMethod("TryHandle", BindingFlags.Public | BindingFlags.Static, new[] { typeof(HttpListenerContext) }))
                .Where(m => m != null && m.ReturnType == typeof(bool))
                .ToArray();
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
                bool handled = _services.Any(m => (bool)m.Invoke(null, new object[] { context }));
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

        public static void Reply(HttpListenerContext context, int status, object body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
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
