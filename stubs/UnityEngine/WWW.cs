// Stand-in for Unity's WWW and WWWForm over HttpClient. Every request goes to GAME_SERVER_URL (default http://127.0.0.1:8080):
// the URL's scheme, host and port are replaced, path and query kept, so no run reaches a public host.
// The request starts on the thread pool in the constructor; a coroutine yielding the WWW waits until isDone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private volatile bool m_Done;
        private string m_Error;
        private byte[] m_Bytes = new byte[0];

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.HeaderDictionary()) { }
        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task task = Task.Run(() => Send(url, postData, headers));
            lock (s_Pending) s_Pending.Add(task);
        }

        // Frames run faster than real time: the engine lets the requests in flight come back before it steps the
        // coroutines, so the game sees each answer one frame after it asked (each waited for at most 30 s).
        private static readonly List<Task> s_Pending = new List<Task>();

        internal static void AwaitPending()
        {
            Task[] pending;
            lock (s_Pending) { pending = s_Pending.ToArray(); s_Pending.Clear(); }
            foreach (Task task in pending) task.Wait(TimeSpan.FromSeconds(30));
        }

        public string url { get; private set; }
        public bool isDone => m_Done;

        /// <summary>null on success, "404 Not Found" style on an HTTP error, the exception message when the server cannot be reached.</summary>
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => m_Done ? m_Bytes : new byte[0];
        public string text => m_Done ? Encoding.UTF8.GetString(m_Bytes) : "";

        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                LoadImageIntoTexture(tex);
                return tex;
            }
        }

        /// <summary>Sizes the texture after the downloaded PNG (8x8 for anything else, like Unity's "?" image).</summary>
        public void LoadImageIntoTexture(Texture2D tex)
        {
            byte[] b = bytes;
            bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
            if (png)
                tex.Resize((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
            else
                tex.Resize(8, 8);
        }

        public override bool keepWaiting => !isDone;

        public void Dispose() { m_Cancel.Cancel(); }

        /// <summary>The URL this request really goes to: GAME_SERVER_URL's scheme, host and port with the given path and query.</summary>
        internal static string Redirect(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(server)) server = "http://127.0.0.1:8080";
            Uri target = new Uri(server);
            Uri source = new Uri(url, UriKind.RelativeOrAbsolute);
            string pathAndQuery = source.IsAbsoluteUri ? source.PathAndQuery : (url.StartsWith("/") ? url : "/" + url);
            return target.GetLeftPart(UriPartial.Authority) + pathAndQuery;
        }

        private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, Redirect(url)))
                {
                    if (postData != null) request.Content = new ByteArrayContent(postData);
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            {
                                if (request.Content != null) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                            }
                            else
                            {
                                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token).ConfigureAwait(false))
                    {
                        m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            finally
            {
                m_Done = true;
            }
        }
    }

    public class WWWForm
    {
        private readonly StringBuilder m_Body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (m_Body.Length > 0) m_Body.Append('&');
            m_Body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data => Encoding.UTF8.GetBytes(m_Body.ToString());

        /// <summary>A fresh table of the form's headers (Unity 4 gives a Hashtable), to add to and pass on.</summary>
        public Hashtable headers
        {
            get
            {
                Hashtable h = new Hashtable();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }

        internal Dictionary<string, string> HeaderDictionary()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (DictionaryEntry e in headers) d[(string)e.Key] = (string)e.Value;
            return d;
        }
    }
}
