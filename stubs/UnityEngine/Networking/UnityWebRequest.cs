// Stand-in for Unity's web requests: sent for real through HttpClient on a background task, finished from the frame loop on a later frame.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        sealed class Outcome
        {
            public long Code;
            public string Reason;
            public byte[] Body;
            public string NetworkError;
        }

        static readonly HttpClient s_Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        static readonly List<UnityWebRequest> s_Running = new List<UnityWebRequest>();

        readonly string m_Url;
        readonly string m_Method;
        readonly List<KeyValuePair<string, string>> m_Headers = new List<KeyValuePair<string, string>>();
        UnityWebRequestAsyncOperation m_Operation;
        Task<Outcome> m_Task;
        int m_SentFrame;
        long m_ResponseCode;

        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public CertificateHandler certificateHandler { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => m_ResponseCode >= 400;
        public string error { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            m_Url = url;
            m_Method = method;
        }

        public static UnityWebRequest Get(string uri)
            => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        // The string is sent url-encoded as a form body.
        public static UnityWebRequest Post(string uri, string postData)
        {
            var upload = new UploadHandlerRaw(Encoding.UTF8.GetBytes(WebUtility.UrlEncode(postData ?? "")))
            {
                contentType = "application/x-www-form-urlencoded"
            };
            return new UnityWebRequest(uri, "POST") { uploadHandler = upload, downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest PostWwwForm(string uri, string form) => Post(uri, form);

        public void SetRequestHeader(string name, string value)
        {
            m_Headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            m_Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public AsyncOperation Send() => SendWebRequest();

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; create a new one.");
            m_Operation = new UnityWebRequestAsyncOperation();
            m_SentFrame = Time.frameCount;
            m_Task = Run(BuildMessage(), timeout, certificateHandler);
            s_Running.Add(this);
            Engine.FrameUpdate -= Poll;
            Engine.FrameUpdate += Poll;
            return m_Operation;
        }

        HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message;
            try { message = new HttpRequestMessage(new HttpMethod(m_Method), m_Url); }
            catch (Exception e) when (e is UriFormatException || e is ArgumentException || e is InvalidOperationException) { return null; }
            string contentType = uploadHandler?.contentType;
            foreach (var h in m_Headers)
            {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                else message.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            byte[] body = uploadHandler?.m_Data;
            if (body != null)
            {
                message.Content = new ByteArrayContent(body);
                if (!string.IsNullOrEmpty(contentType)) message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            return message;
        }

        static Task<Outcome> Run(HttpRequestMessage message, int timeoutSeconds, CertificateHandler certificates)
        {
            if (message == null) return Task.FromResult(new Outcome { NetworkError = "Invalid URL" });
            return Task.Run(async () =>
            {
                HttpClient client = s_Client;
                if (certificates != null)
                {
                    var handler = new HttpClientHandler
                    {
                        ServerCertificateCustomValidationCallback = (m, cert, chain, errors) => cert != null && certificates.Validate(cert.GetRawCertData())
                    };
                    client = new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
                }
                using var cancel = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)) : new CancellationTokenSource();
                try
                {
                    using var response = await client.SendAsync(message, cancel.Token).ConfigureAwait(false);
                    byte[] body = await response.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
                    return new Outcome { Code = (long)response.StatusCode, Reason = response.ReasonPhrase, Body = body };
                }
                catch (OperationCanceledException)
                {
                    return new Outcome { NetworkError = "Request timeout" };
                }
                catch (HttpRequestException e)
                {
                    return new Outcome { NetworkError = e.InnerException?.Message ?? e.Message };
                }
                finally
                {
                    message.Dispose();
                    if (client != s_Client) client.Dispose();
                }
            });
        }

        static void Poll()
        {
            foreach (var request in s_Running.ToArray())
            {
                if (!request.m_Task.IsCompleted || Time.frameCount == request.m_SentFrame) continue;
                s_Running.Remove(request);
                request.Finish(request.m_Task.IsCompletedSuccessfully ? request.m_Task.Result : new Outcome { NetworkError = request.m_Task.Exception?.GetBaseException().Message });
            }
        }

        void Finish(Outcome outcome)
        {
            if (outcome.NetworkError != null)
            {
                isNetworkError = true;
                error = outcome.NetworkError;
            }
            else
            {
                m_ResponseCode = outcome.Code;
                if (downloadHandler != null) downloadHandler.m_Data = outcome.Body;
                if (isHttpError) error = $"HTTP/1.1 {outcome.Code} {outcome.Reason}";
            }
            isDone = true;
            m_Operation.Complete();
        }
    }

    public abstract class UploadHandler
    {
        internal byte[] m_Data;
        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        /// <summary>
        /// contentType starts as null here, so a raw upload is sent with no Content-Type header
        /// unless one is set. Unity defaults it to application/octet-stream.
        /// </summary>
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public abstract class DownloadHandler
    {
        internal byte[] m_Data;
        public string text => m_Data == null ? "" : Encoding.UTF8.GetString(m_Data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    // Decides whether a server's certificate is accepted; consulted by the request's HTTPS connection.
    public abstract class CertificateHandler
    {
        protected abstract bool ValidateCertificate(byte[] certificateData);
        internal bool Validate(byte[] certificateData) => ValidateCertificate(certificateData);
    }
}
