// Stand-in for UnityEngine.Networking (UnityWebRequest, DownloadHandler, DownloadHandlerScript) and WWWForm:
// Post sends a real form-urlencoded HTTP POST with HttpClient in the background; isDone turns true when it ends.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class DownloadHandler
    {
        internal byte[] m_data;
        public virtual byte[] data => m_data;
        public virtual string text => m_data == null ? null : Encoding.UTF8.GetString(m_data);
        internal virtual void Receive(byte[] bytes) => m_data = bytes;
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerScript : DownloadHandler
    {
        public DownloadHandlerScript() { }
        /// <summary>
        /// The preallocated buffer is ignored in this stub.
        /// </summary>
        public DownloadHandlerScript(byte[] preallocatedBuffer) { }
        /// <summary>
        /// Unity stops the download when ReceiveData returns false and may call it many times as
        /// chunks arrive. Here it is called once with the whole body, and its return value is
        /// ignored.
        /// </summary>
        protected virtual bool ReceiveData(byte[] data, int dataLength) => true;
        protected virtual void CompleteContent() { }
        internal override void Receive(byte[] bytes)
        {
            m_data = bytes;
            ReceiveData(bytes, bytes.Length);
            CompleteContent();
        }
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// A fixed 30-second timeout applies to every request, while Unity's default timeout of 0
        /// means no limit.
        /// </summary>
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly UnityWebRequestAsyncOperation m_op = new UnityWebRequestAsyncOperation();
        string m_url;
        WWWForm m_form;

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
        public bool isDone => m_op.isDone;
        public bool isHttpError { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest { m_url = uri, m_form = formData };

        public static string EscapeURL(string s) => HttpUtility.UrlEncode(s, Encoding.UTF8);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Task.Run(async () =>
            {
                try
                {
                    using var content = new FormUrlEncodedContent(m_form?.m_fields ?? new List<KeyValuePair<string, string>>());
                    using var res = await s_client.PostAsync(m_url, content);
                    downloadHandler?.Receive(await res.Content.ReadAsByteArrayAsync());
                    if (!res.IsSuccessStatusCode) { isHttpError = true; error = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase; }
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
                // Set from a thread-pool thread as soon as the request ends, not during a later
                // frame on the main thread as in Unity.
                m_op.m_isDone = true;
            });
            return m_op;
        }

        public void Dispose() { }
    }
}
