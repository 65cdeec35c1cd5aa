// Stand-in for the ObvaLor account service (accounts, tokens, SMS codes, sensitive words, map files and chat), kept in memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    // Paths are <project>/<method>, with a JSON body. Replies are HTTP 200 with {code, message, data}; code 200 is success.
    public static class AccountService
    {
        sealed class Account
        {
            public string userId, account, password, phone, nickName, platformId;
        }

        sealed class MapFile
        {
            public string mapId, mapPath, mapName, userId, nickName;
            public uint updateTime;
            public byte[] bytes;
        }

        static readonly string[] SensitiveWords = { "去你大爷", "他妈的", "傻逼", "操你", "fuck", "shit" };

        static readonly object Gate = new object();
        static readonly List<Account> Accounts = new List<Account>();
        static readonly Dictionary<string, Account> Tokens = new Dictionary<string, Account>();
        static readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();
        static readonly List<MapFile> Maps = new List<MapFile>();
        static readonly List<object> ChatMessages = new List<object>();
        static readonly List<WebSocket> ChatClients = new List<WebSocket>();
        static readonly Random Random = new Random();

        public static bool TryHandle(HttpListenerContext context)
        {
            string[] segments = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            string method = segments[segments.Length - 1];
            string project = segments.Length > 1 ? segments[segments.Length - 2] : "";
            switch (method)
            {
                case "chat": _ = Chat(context); return true;
                case "forgotPassword": Server.Reply(context, 200, Envelope(200, "找回密码页面：请联系客服重置密码")); return true;
                case "uploadMapFileAndMsg": Upload(context); return true;
                case "downloadMapFile": Download(context); return true;
            }
            Func<JObject, object> handle = method switch
            {
                "playerLogin" => Login,
                "getUserInfoByToken" => UserInfo,
                "register" => form => Register(form, project),
                "userRegister" => form => PhoneRegister(form, project),
                "sendSms" => SendSms,
                "modifyUserInfo" => form => ModifyUserInfo(context, form),
                "ModifyUser" => form => ModifyUser(context, form),
                "checkSensitiveWords" => form => Sensitive(form, false),
                "replaceSensitiveWords" => form => Sensitive(form, true),
                "selMapMsgBySingle" => SearchMaps,
                _ => null,
            };
            if (handle == null) return false;
            JObject request = Server.ReadJson(context);
            object reply;
            lock (Gate) reply = handle(request);
            Server.Reply(context, 200, reply);
            return true;
        }

        static object Envelope(int code, string message, object data = null) => new { code, message, data };

        static object UserInfo(Account a) => new { userId = a.userId, nickName = a.nickName, platformId = a.platformId, birthday = (string)null };

        static Account ByToken(string token) => token != null && Tokens.TryGetValue(token, out var a) ? a : null;

        static string Text(JObject form, string name) => (string)form[name] ?? "";

        static object Login(JObject form)
        {
            string name = Text(form, "account");
            var account = Accounts.FirstOrDefault(a => a.account == name || (a.phone != "" && a.phone == name));
            if (account == null || account.password != Text(form, "password")) return Envelope(403, "账号或密码错误");
            string token = Guid.NewGuid().ToString("N");
            Tokens[token] = account;
            return Envelope(200, "登录成功", new { token, data = UserInfo(account) });
        }

        static object UserInfo(JObject form)
        {
            var account = ByToken(Text(form, "token"));
            if (account == null) return Envelope(401, "token已失效，请重新登录");
            return Envelope(200, "", new { data = UserInfo(account) });
        }

        // A code sent to the phone is used once.
        static bool UseSmsCode(string phone, string captcha)
        {
            if (!SmsCodes.TryGetValue(phone, out var code) || code != captcha) return false;
            SmsCodes.Remove(phone);
            return true;
        }

        static object Create(string name, string password, string phone, string nickName, string project)
        {
            var account = new Account
            {
                userId = (10001 + Accounts.Count).ToString(),
                account = name,
                password = password,
                phone = phone,
                nickName = nickName,
                platformId = project,
            };
            Accounts.Add(account);
            return Envelope(200, "注册成功", new { userId = account.userId });
        }

        static object Register(JObject form, string project)
        {
            string name = Text(form, "account"), password = Text(form, "password"), phone = Text(form, "phone");
            if (name == "" || password == "") return Envelope(400, "账号和密码不能为空");
            if (Accounts.Any(a => a.account == name || a.phone == name)) return Envelope(409, "账号已存在");
            if (phone != "")
            {
                if (Accounts.Any(a => a.phone == phone)) return Envelope(409, "手机号已注册");
                if (!UseSmsCode(phone, Text(form, "captcha"))) return Envelope(400, "验证码错误");
            }
            return Create(name, password, phone, Text(form, "nickName"), project);
        }

        static object PhoneRegister(JObject form, string project)
        {
            string phone = Text(form, "account"), password = Text(form, "password");
            if (password == "") return Envelope(400, "密码不能为空");
            if (Accounts.Any(a => a.phone == phone || a.account == phone)) return Envelope(409, "手机号已注册");
            if (!UseSmsCode(phone, Text(form, "captcha"))) return Envelope(400, "验证码错误");
            return Create(phone, password, phone, "", project);
        }

        // The code is printed here, where the phone would receive it.
        static object SendSms(JObject form)
        {
            string phone = Text(form, "phone");
            if (phone.Length != 11 || !phone.All(char.IsDigit)) return Envelope(400, "手机号格式错误");
            string code = Random.Next(0, 1000000).ToString("D6");
            SmsCodes[phone] = code;
            Console.WriteLine($"SMS to {phone}: 验证码 {code}");
            return Envelope(200, "验证码已发送");
        }

        static object ModifyUserInfo(HttpListenerContext context, JObject form)
        {
            var account = ByToken(context.Request.Headers["token"]);
            if (account == null) return Envelope(401, "请先登录");
            account.nickName = Text(form, "nickName");
            return Envelope(200, "修改成功");
        }

        static object ModifyUser(HttpListenerContext context, JObject form)
        {
            var account = ByToken(context.Request.Headers["token"]);
            if (account == null) return Envelope(401, "请先登录");
            string phone = Text(form, "phone");
            if (Accounts.Any(a => a != account && a.phone == phone)) return Envelope(409, "手机号已注册");
            if (!UseSmsCode(phone, Text(form, "captcha"))) return Envelope(400, "验证码错误");
            account.phone = phone;
            if (Text(form, "password") != "") account.password = Text(form, "password");
            return Envelope(200, "修改成功");
        }

        static object Sensitive(JObject form, bool replace)
        {
            string content = Text(form, "content");
            bool isDirty = SensitiveWords.Any(w => content.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
            if (!replace) return Envelope(200, "", new { isDirty });
            foreach (var word in SensitiveWords)
            {
                int at;
                while ((at = content.IndexOf(word, StringComparison.OrdinalIgnoreCase)) >= 0)
                    content = content.Substring(0, at) + new string('*', word.Length) + content.Substring(at + word.Length);
            }
            return Envelope(200, "", new { isDirty, content });
        }

        static object MapData(MapFile m) => new { mapId = m.mapId, mapPath = m.mapPath, mapName = m.mapName, updateTime = m.updateTime };

        // Every field given in the form must match; the name matches as a part.
        static object SearchMaps(JObject form)
        {
            string mapId = (string)form["mapId"], mapName = (string)form["mapName"], userId = (string)form["userId"], nickName = (string)form["nickName"];
            var found = Maps.Where(m => (string.IsNullOrEmpty(mapId) || m.mapId == mapId)
                                        && (string.IsNullOrEmpty(mapName) || m.mapName.Contains(mapName))
                                        && (string.IsNullOrEmpty(userId) || m.userId == userId)
                                        && (string.IsNullOrEmpty(nickName) || m.nickName == nickName));
            return Envelope(200, "", found.Select(MapData).ToList());
        }

        // multipart/form-data: a "json" part {mapName} and a "file" part with the map bytes.
        static void Upload(HttpListenerContext context)
        {
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            var parts = Multipart(body.ToArray(), context.Request.ContentType ?? "");
            object reply;
            lock (Gate)
            {
                var account = ByToken(context.Request.Headers["token"]);
                if (account == null) reply = Envelope(401, "请先登录");
                else if (!parts.ContainsKey("json") || !parts.ContainsKey("file")) reply = Envelope(400, "缺少json或file");
                else
                {
                    string mapName = (string)JObject.Parse(Encoding.UTF8.GetString(parts["json"]))["mapName"] ?? "";
                    var map = new MapFile
                    {
                        mapId = (Maps.Count + 1).ToString(),
                        mapName = mapName,
                        userId = account.userId,
                        nickName = account.nickName,
                        updateTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                        bytes = parts["file"],
                    };
                    map.mapPath = "map_" + map.mapId + ".bytes";
                    Maps.Add(map);
                    reply = Envelope(200, "上传成功", MapData(map));
                }
            }
            Server.Reply(context, 200, reply);
        }

        static Dictionary<string, byte[]> Multipart(byte[] body, string contentType)
        {
            var parts = new Dictionary<string, byte[]>();
            int b = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0) return parts;
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + contentType.Substring(b + 9).Split(';')[0].Trim().Trim('"'));
            int start = IndexOf(body, delimiter, 0);
            while (start >= 0)
            {
                int headerStart = start + delimiter.Length + 2;
                int next = IndexOf(body, delimiter, headerStart);
                if (next < 0) break;
                int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), headerStart);
                string headers = Encoding.UTF8.GetString(body, headerStart, headerEnd - headerStart);
                int n = headers.IndexOf("name=", StringComparison.OrdinalIgnoreCase);
                string name = headers.Substring(n + 5).Split(';', '\r', '\n')[0].Trim().Trim('"');
                int dataStart = headerEnd + 4, dataEnd = next - 2;
                parts[name] = body.Skip(dataStart).Take(dataEnd - dataStart).ToArray();
                start = next;
            }
            return parts;
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        // Answers with the raw bytes of the map file named in the query.
        static void Download(HttpListenerContext context)
        {
            Server.ReadBody(context);
            string fileName = context.Request.QueryString["fileName"];
            MapFile map;
            lock (Gate) map = Maps.FirstOrDefault(m => m.mapPath == fileName);
            if (map == null)
            {
                Server.Reply(context, 404, Envelope(404, "文件不存在"));
                return;
            }
            Server.Reply(context, 200, map.bytes, "application/octet-stream");
        }

        // WebSocket chat: the token header names the sender; on connect the kept messages are sent, then every text
        // received is kept and pushed to all connected clients as {code:200, data:[{sender, content}]}.
        static async Task Chat(HttpListenerContext context)
        {
            if (!context.Request.IsWebSocketRequest)
            {
                Server.Reply(context, 400, Envelope(400, "需要WebSocket连接"));
                return;
            }
            Account account;
            lock (Gate) account = ByToken(context.Request.Headers["token"]);
            WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
            try
            {
                if (account == null)
                {
                    Send(socket, Envelope(401, "token已失效，请重新登录"));
                    await socket.CloseOutputAsync(WebSocketCloseStatus.PolicyViolation, "token", CancellationToken.None);
                    return;
                }
                object[] history;
                lock (Gate)
                {
                    history = ChatMessages.ToArray();
                    ChatClients.Add(socket);
                }
                if (history.Length > 0) Send(socket, Envelope(200, "", history));

                var buffer = new byte[4096];
                var message = new MemoryStream();
                while (socket.State == WebSocketState.Open)
                {
                    var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close) break;
                    message.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage) continue;
                    string content = Encoding.UTF8.GetString(message.ToArray());
                    message.SetLength(0);
                    object item;
                    WebSocket[] clients;
                    lock (Gate)
                    {
                        item = new { sender = string.IsNullOrEmpty(account.nickName) ? account.userId : account.nickName, content };
                        ChatMessages.Add(item);
                        clients = ChatClients.ToArray();
                    }
                    foreach (var client in clients) Send(client, Envelope(200, "", new[] { item }));
                }
            }
            catch (Exception)
            {
                // A client that drops the connection ends its session.
            }
            finally
            {
                lock (Gate) ChatClients.Remove(socket);
                socket.Dispose();
            }
        }

        // One send at a time on a socket: pushes from several sessions can meet.
        static void Send(WebSocket socket, object body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            lock (socket)
            {
                try
                {
                    socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                    // The client has gone; its own session removes it.
                }
            }
        }
    }
}
