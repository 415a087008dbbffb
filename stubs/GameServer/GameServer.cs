// Stand-in for the game's server (gift codes and mail): a loopback HTTP server answering from the tab-separated files
// beside it, read when it starts: GiftCodes.txt (code, reward; each accepted once while it runs, every other code refused)
// and Mails.txt (the mails, one a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace GameServer
{
    public static class CdkServer
    {
        static HttpListener listener;
        static readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        static string mails;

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
            string folder = Path.Combine(AppContext.BaseDirectory, "GameServer");
            foreach (string line in File.ReadLines(Path.Combine(folder, "GiftCodes.txt")).Skip(1))
            {
                string[] f = line.Split('\t');
                codes[f[0]] = f[1];
            }
            mails = string.Join("\n", File.ReadLines(Path.Combine(folder, "Mails.txt")).Skip(1));
            listener.BeginGetContext(serve, null);
            return true;
        }

        static void serve(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = listener.EndGetContext(ar); listener.BeginGetContext(serve, null); }
            catch (Exception) { return; }
            string key = ctx.Request.QueryString["key"] ?? "", answer = null;
            if (ctx.Request.Url.AbsolutePath == "/mail") answer = mails;
            else if (ctx.Request.Url.AbsolutePath == "/cdk") lock (codes) { if (codes.TryGetValue(key, out answer)) codes.Remove(key); }
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "兑换码无效或已使用");
            ctx.Response.StatusCode = answer != null ? 200 : 404;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }
}
