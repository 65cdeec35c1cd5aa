// Stand-in for the licence authority the copyright protection asks: it always refuses.
using System.Net;

namespace Servers
{
    public static class LicenceAuthority
    {
        public static bool TryHandle(HttpListenerContext context)
        {
            if (!context.Request.Url.AbsolutePath.EndsWith("/getTaskTimingIsValid")) return false;
            Server.ReadBody(context);
            Server.Reply(context, 200, new { code = 200, message = "refused", data = false });
            return true;
        }
    }
}
