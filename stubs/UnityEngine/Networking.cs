// Stand-in for UnityEngine.Networking and UnityEngine.SceneManagement.
// UnityWebRequest does real HTTP on a worker thread; the operation is done when the answer is in.
// Setting UNITY_HOST_MAP ("host=127.0.0.1:port,host2=...") sends a host's requests to another
// address (the studio-server stand-in on this machine); such a request is answered before Send
// returns, so the game sees the answer on its next frame whatever the machine's speed.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
        // The downloaded image, loaded into a texture.
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(data); return t; } }
        public static Texture2D GetContent(UnityWebRequest www) => www.error == null ? ((DownloadHandlerTexture)www.downloadHandler).texture : null;
    }

    public interface IMultipartFormSection { }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Requests time out after 10 seconds and then count as network errors, while Unity's
        /// UnityWebRequest has no timeout unless its timeout property is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        HttpContent content;
        UnityWebRequestAsyncOperation op;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public ulong downloadedBytes => (ulong)(downloadHandler?.data?.Length ?? 0);

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET");
        public static UnityWebRequest Post(string uri, Dictionary<string, string> form) => new UnityWebRequest(uri, "POST") { content = new FormUrlEncodedContent(form) };
        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation Send() => SendWebRequest();
        /// <summary>
        /// Calling this again starts a new request on the same object, whereas Unity throws because
        /// a request can be sent only once.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            var target = MapHost(url);
            var sending = Task.Run(async () =>
            {
                try
                {
                    var msg = new HttpRequestMessage(new HttpMethod(method), target);
                    if (content != null) msg.Content = content;
                    foreach (var h in headers)
                        if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null)
                        { msg.Content.Headers.Remove(h.Key); msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
                    var resp = await client.SendAsync(msg);
                    responseCode = (long)resp.StatusCode;
                    downloadHandler.data = await resp.Content.ReadAsByteArrayAsync();
                    if (responseCode >= 400) error = "HTTP/1.1 " + responseCode;
                }
                catch (Exception e) { isNetworkError = true; error = "Cannot connect to destination host (" + e.Message + ")"; }
                downloadHandler.isDone = true;
                op.isDone = true;
            });
            // A host mapped to this machine answers within the frame, so runs repeat.
            if (target != url) sending.Wait();
            return op;
        }

        static string MapHost(string url)
        {
            var map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
            if (string.IsNullOrEmpty(map) || !Uri.TryCreate(url, UriKind.Absolute, out var u)) return url;
            foreach (var pair in map.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split('=', 2);
                if (kv.Length == 2 && string.Equals(kv[0].Trim(), u.Host, StringComparison.OrdinalIgnoreCase))
                    return "http://" + kv[1].Trim() + u.PathAndQuery;
            }
            return url;
        }

        /// <summary>
        /// Does nothing here, while Unity's Dispose frees the request's native resources along with
        /// its download handler.
        /// </summary>
        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() };
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => "scMain";
    }
    public static class SceneManager
    {
        // The game has one scene, scMain.
        public static Scene GetActiveScene() => new Scene();
    }
}
