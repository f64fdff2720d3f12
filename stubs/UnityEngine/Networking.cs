// Stand-in for Unity's web requests (UnityEngine.Networking.UnityWebRequest, WWW, WWWForm): real HTTP through HttpClient in the background.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_Data;
        internal DownloadHandler() { }
        public byte[] data { get { return m_Data; } }
        // The body as UTF-8 text (a byte-order mark is dropped).
        public string text
        {
            get
            {
                if (m_Data == null) return "";
                int skip = m_Data.Length >= 3 && m_Data[0] == 0xEF && m_Data[1] == 0xBB && m_Data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Data, skip, m_Data.Length - skip);
            }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        HttpContent m_Body;
        Task m_Task;
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        string m_Error;
        long m_ResponseCode;
        bool m_NetworkError;
        UnityWebRequestAsyncOperation m_Op;

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        /// <summary>
        /// This constructor always attaches a DownloadHandler, which Get and Post rely on; Unity's
        /// two-argument constructor attaches none, so there downloadHandler stays null until one is
        /// set.
        /// </summary>
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; downloadHandler = new DownloadHandler(); }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, "POST");
            r.m_Body = (formData ?? new WWWForm()).ToContent();
            return r;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Op != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its state cannot be changed");
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            m_Task = Run();
            return m_Op;
        }

        async Task Run()
        {
            try
            {
                using (HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(method), url) { Content = m_Body })
                using (HttpResponseMessage resp = await s_Client.SendAsync(msg, m_Cancel.Token).ConfigureAwait(false))
                {
                    m_ResponseCode = (long)resp.StatusCode;
                    downloadHandler.m_Data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (m_ResponseCode >= 400) m_Error = "HTTP/1.1 " + m_ResponseCode + " " + resp.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) { m_NetworkError = true; m_Error = "Request aborted"; }
            catch (Exception e) { m_NetworkError = true; m_Error = "Cannot connect to destination host (" + (e.InnerException ?? e).Message + ")"; }
            m_Op.m_Progress = 1f;
            m_Op.m_IsDone = true;
            m_Done = true;
        }

        // While a request is pending, each frame that asks waits up to one frame's worth of real time for it,
        // so game-time timeouts around a request match real time even though frames do not wait.
        public bool isDone
        {
            get
            {
                if (!m_Done && m_Task != null)
                {
                    // The wait is clamped to 1–100 ms: at 60 frames per second unscaledDeltaTime
                    // is about 0.0167, so each read of isDone blocks for up to 16 ms. Unity's
                    // isDone never blocks the caller.
                    int ms = (int)Math.Max(1f, Math.Min(100f, Time.unscaledDeltaTime * 1000f));
                    try { m_Task.Wait(ms); } catch (AggregateException) { }
                }
                return m_Done;
            }
        }
        public string error { get { return m_Done ? m_Error : null; } }
        public bool isHttpError { get { return m_Done && !m_NetworkError && m_ResponseCode >= 400; } }

        public void Dispose() { if (!m_Done) m_Cancel.Cancel(); }
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> m_Names = new List<string>();
        readonly List<byte[]> m_Values = new List<byte[]>();
        readonly List<string> m_FileNames = new List<string>();
        readonly List<string> m_Types = new List<string>();
        bool m_ContainsFiles;

        public void AddField(string fieldName, string value) { Add(fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, "text/plain; charset=\"utf-8\""); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_ContainsFiles = true;
            Add(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
        }
        void Add(string name, byte[] value, string fileName, string type) { m_Names.Add(name); m_Values.Add(value); m_FileNames.Add(fileName); m_Types.Add(type); }

        // URL-encoded unless binary data was added, then multipart/form-data, as Unity sends it.
        internal HttpContent ToContent()
        {
            if (!m_ContainsFiles)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < m_Names.Count; i++)
                {
                    if (i > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(m_Names[i])).Append('=').Append(Uri.EscapeDataString(Encoding.UTF8.GetString(m_Values[i])));
                }
                return new StringContent(sb.ToString(), Encoding.UTF8, "application/x-www-form-urlencoded");
            }
            MultipartFormDataContent multi = new MultipartFormDataContent();
            for (int i = 0; i < m_Names.Count; i++)
            {
                ByteArrayContent part = new ByteArrayContent(m_Values[i]);
                part.Headers.ContentType = MediaTypeHeaderValue.Parse(m_Types[i]);
                if (m_FileNames[i] != null) multi.Add(part, m_Names[i], m_FileNames[i]);
                else multi.Add(part, m_Names[i]);
            }
            return multi;
        }
    }

    // The legacy WWW: starts its request at construction; a coroutine that yields it waits until it is done.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;
        Texture2D m_Texture;

        public WWW(string url)
        {
            m_Request = UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }
        public WWW(string url, WWWForm form)
        {
            m_Request = form == null ? UnityWebRequest.Get(url) : UnityWebRequest.Post(url, form);
            m_Request.SendWebRequest();
        }

        public string url { get { return m_Request.url; } }
        public bool isDone { get { return m_Request.isDone; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error
        {
            get
            {
                if (!m_Request.isDone) return null;
                if (m_Request.isHttpError) return m_Request.error.Substring("HTTP/1.1 ".Length);
                return m_Request.error;
            }
        }
        public byte[] bytes { get { return m_Request.isDone ? (m_Request.downloadHandler.data ?? new byte[0]) : new byte[0]; } }
        public string text { get { return m_Request.isDone ? m_Request.downloadHandler.text : ""; } }
        // The downloaded image (PNG or JPEG); data that is not an image gives Unity's 8x8 "?" texture.
        public Texture2D texture
        {
            get
            {
                if (!m_Request.isDone) return null;
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(8, 8);
                    m_Texture.LoadEncoded(m_Request.downloadHandler.data);
                }
                return m_Texture;
            }
        }
        public void Dispose() { m_Request.Dispose(); }
    }
}
