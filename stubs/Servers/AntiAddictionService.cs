// Stand-in for the anti-addiction compliance service: project settings from its settings file, holidays from its calendar file, the real-name check of 18-digit ID numbers.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public static class AntiAddictionService
    {
        // Read on every request, so a test may point these at files of its own.
        public static string SettingsFile { get; set; } = Path.Combine(AppContext.BaseDirectory, "anti-settings.json");
        public static string CalendarFile { get; set; } = Path.Combine(AppContext.BaseDirectory, "anti-holidays.json");

        static readonly int[] s_Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };

        public static bool TryHandle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path.EndsWith("/anti/getAntiSetting")) Settings(context);
            else if (path.EndsWith("/anti/isHoliday")) Holiday(context);
            else if (path.EndsWith("/anti/checkRealId")) RealId(context);
            else return false;
            return true;
        }

        // POST {"projectName"} -> {code,message,data:{projectSettingData,generalSettingData}}; an unregistered project is refused.
        static void Settings(HttpListenerContext context)
        {
            string projectName = (string)Server.ReadJson(context)["projectName"] ?? "";
            var settings = JObject.Parse(File.ReadAllText(SettingsFile));
            var project = settings["projects"]?[projectName];
            if (project == null)
            {
                Server.Reply(context, 404, new { code = "404", message = "项目未注册: " + projectName });
                return;
            }
            var general = (JObject)settings["generalSettingData"];
            // Relative addresses are this service's own, resolved against the address the request came to.
            foreach (var p in general.Properties().Where(p => p.Name.EndsWith("Url") && p.Value.Type == JTokenType.String))
                p.Value = new Uri(context.Request.Url, (string)p.Value).ToString();
            Server.Reply(context, 200, new JObject
            {
                ["code"] = "200",
                ["message"] = "success",
                ["data"] = new JObject { ["projectSettingData"] = project, ["generalSettingData"] = general }
            });
        }

        // GET -> {"result":1} when today is in the calendar's holidays, else {"result":0}.
        static void Holiday(HttpListenerContext context)
        {
            var calendar = JObject.Parse(File.ReadAllText(CalendarFile));
            bool holiday = calendar["holidays"].Values<string>().Contains(DateTime.Now.ToString("yyyy-MM-dd"));
            Server.Reply(context, 200, new { result = holiday ? 1 : 0, msg = holiday ? "节假日" : "非节假日" });
        }

        // POST {"name","idNo"} -> code "200" when the name is given and the ID number is well formed.
        static void RealId(HttpListenerContext context)
        {
            var body = Server.ReadJson(context);
            string error = string.IsNullOrWhiteSpace((string)body["name"]) ? "请填写真实姓名" : CheckIdNo((string)body["idNo"]);
            if (error == null) Server.Reply(context, 200, new { code = "200", message = "认证成功" });
            else Server.Reply(context, 200, new { code = "400", message = error });
        }

        // 17 digits, a real birth date (yyyyMMdd from the 7th digit) not in the future, and the ISO 7064 MOD 11-2 check character.
        static string CheckIdNo(string idNo)
        {
            if (idNo == null || idNo.Length != 18 || !idNo.Take(17).All(c => c >= '0' && c <= '9'))
                return "身份证号码应为18位";
            if (!DateTime.TryParseExact(idNo.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthday)
                || birthday > DateTime.Today || birthday.Year < 1900)
                return "身份证号码中的出生日期无效";
            int sum = 0;
            for (int i = 0; i < 17; i++) sum += (idNo[i] - '0') * s_Weights[i];
            if (char.ToUpperInvariant(idNo[17]) != "10X98765432"[sum % 11])
                return "身份证号码校验位错误";
            return null;
        }
    }
}
