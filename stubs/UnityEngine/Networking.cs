// Stand-in for Unity's web requests (UnityEngine.Networking): a real HTTP GET through HttpClient, answered before the next frame.
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler { public string text { get; internal set; } = ""; }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : System.IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
        public string url;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string url) => new UnityWebRequest { url = url };
        public static string EscapeURL(string s) => System.Uri.EscapeDataString(s);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            client.GetAsync(url).ContinueWith(t =>
            {
                if (t.IsFaulted || t.IsCanceled) { isNetworkError = true; error = t.Exception?.GetBaseException().Message ?? "timeout"; }
                else
                {
                    responseCode = (long)t.Result.StatusCode;
                    downloadHandler.text = t.Result.Content.ReadAsStringAsync().Result;
                    if (isHttpError) error = "HTTP/1.1 " + responseCode;
                }
                op.progress = 1;
                op.isDone = true;
            }).Wait(); // frames run faster than real time, so the answer is waited for
            return op;
        }
        public void Dispose() { }
    }
}
