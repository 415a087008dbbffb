// Stand-in for Unity's web requests (UnityEngine.Networking): a real HTTP GET through HttpClient, answered before the next frame.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler { public string text { get; internal set; } = ""; }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        long responseCode;
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string url) => new UnityWebRequest { url = url };
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        /// <summary>Nothing is held between requests: the answer is read whole in SendWebRequest.</summary>
        public void Dispose() { }

        /// <summary>Frames run faster than real time, so the answer is waited for.</summary>
        public AsyncOperation SendWebRequest()
        {
            try
            {
                HttpResponseMessage answer = client.GetAsync(url).Result;
                responseCode = (long)answer.StatusCode;
                downloadHandler.text = answer.Content.ReadAsStringAsync().Result;
            }
            catch (AggregateException) { isNetworkError = true; }
            return new AsyncOperation { progress = 1, isDone = true };
        }
    }
}
