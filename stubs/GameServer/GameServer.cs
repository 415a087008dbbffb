// Stand-in for the game's server (gift codes): a loopback HTTP server that accepts only the codes a test registers,
// each once, answering its reward; every other code is refused.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace GameServer
{
    public static class CdkServer
    {
        static HttpListener listener;
        static readonly Dictionary<string, string> codes = new Dictionary<string, string>();

        /// <summary>For tests only: a code the server will accept once, with its reward ("type,count;type,count").</summary>
        public static void registerCodeForTest(string code, string reward) { lock (codes) codes[code] = reward; }

        /// <summary>Listens on the given loopback address (e.g. http://127.0.0.1:8765/); false when it is taken.</summary>
        public static bool start(string prefix)
        {
            if (listener != null) return true;
            try
            {
                listener = new HttpListener();
                listener.Prefixes.Add(prefix.TrimEnd('/') + "/");
                listener.Start();
            }
            catch (Exception e) when (e is HttpListenerException || e is InvalidOperationException)
            {
                listener = null;
                return false;
            }
            listener.BeginGetContext(serve, null);
            return true;
        }

        static void serve(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = listener.EndGetContext(ar); listener.BeginGetContext(serve, null); }
            catch (Exception) { return; }
            string key = ctx.Request.QueryString["key"] ?? "", reward;
            lock (codes) { if (codes.TryGetValue(key, out reward)) codes.Remove(key); }
            byte[] body = Encoding.UTF8.GetBytes(reward ?? "兑换码无效或已使用");
            ctx.Response.StatusCode = reward != null && ctx.Request.Url.AbsolutePath == "/cdk" ? 200 : 404;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }
}
