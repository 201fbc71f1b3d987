// Stand-in for the Unity engine's web requests (UnityEngine.Networking: UnityWebRequest,
// UnityWebRequestTexture, DownloadHandler, DownloadHandlerTexture) and WWWForm: real HTTP through
// HttpClient. A sent request runs in the background; isDone turns true when it has finished.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Form fields, sent url-encoded.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> _Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            _Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] _Data;

        /// <summary>
        /// The body as UTF-8; empty before it arrived or when there was none.
        /// </summary>
        public string text { get { return _Data == null ? string.Empty : Encoding.UTF8.GetString(_Data); } }
    }

    /// <summary>
    /// Reads the image size from a PNG or JPEG body. There is no art here, so the pixels are not
    /// decoded.
    /// </summary>
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D _Texture;

        /// <summary>
        /// Null when the body is not a PNG or JPEG image.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (_Texture == null && _Data != null)
                {
                    int width;
                    int height;
                    if (ReadImageSize(_Data, out width, out height))
                    {
                        _Texture = new Texture2D(width, height);
                    }
                }
                return _Texture;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            DownloadHandlerTexture handler = www.downloadHandler as DownloadHandlerTexture;
            // A request whose handler is not a DownloadHandlerTexture gives null here, whereas
            // Unity's GetContent throws for a handler of the wrong type.
            return handler != null ? handler.texture : null;
        }

        private static bool ReadImageSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            // PNG: signature, then the IHDR chunk with big-endian width and height.
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            // JPEG: walk the segments to a start-of-frame marker.
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF)
                    {
                        return false;
                    }
                    byte marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + ((data[i + 2] << 8) | data[i + 3]);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Unity's UnityWebRequestAsyncOperation derives from AsyncOperation, so callers can yield on
    /// it and read isDone, progress and completed, and its webRequest is public. This one only
    /// holds the request behind an internal webRequest, so callers must poll the request's own
    /// isDone.
    /// </summary>
    public sealed class UnityWebRequestAsyncOperation
    {
        private readonly UnityWebRequest _Request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            _Request = request;
        }

        internal UnityWebRequest webRequest { get { return _Request; } }
    }

    public class UnityWebRequest
    {
        private static readonly HttpClient _Client = new HttpClient();

        private readonly string _Method;
        private readonly string _Url;
        private readonly HttpContent _Content;
        private readonly DownloadHandler _DownloadHandler;
        private readonly List<KeyValuePair<string, string>> _Headers = new List<KeyValuePair<string, string>>();
        private readonly CancellationTokenSource _Cancel = new CancellationTokenSource();

        private volatile bool _IsDone;
        private volatile bool _IsNetworkError;
        private long _ResponseCode;

        internal UnityWebRequest(string method, string url, HttpContent content, DownloadHandler downloadHandler)
        {
            _Method = method;
            _Url = url;
            _Content = content;
            _DownloadHandler = downloadHandler;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest("GET", uri, null, new DownloadHandler());
        }

        /// <summary>
        /// The data is url-escaped and sent as a url-encoded form body.
        /// </summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            HttpContent content = new StringContent(Uri.EscapeDataString(postData ?? string.Empty), Encoding.UTF8, "application/x-www-form-urlencoded");
            return new UnityWebRequest("POST", uri, content, new DownloadHandler());
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            return new UnityWebRequest("POST", uri, new FormUrlEncodedContent(formFields), new DownloadHandler());
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest("POST", uri, new FormUrlEncodedContent(formData._Fields), new DownloadHandler());
        }

        internal static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest("GET", uri, null, new DownloadHandlerTexture());
        }

        public DownloadHandler downloadHandler { get { return _DownloadHandler; } }

        public bool isDone { get { return _IsDone; } }

        /// <summary>
        /// Finished with a status of 400 or more.
        /// </summary>
        public bool isHttpError { get { return _IsDone && !_IsNetworkError && Interlocked.Read(ref _ResponseCode) >= 400; } }

        /// <summary>
        /// Finished without a response: no connection, a failure in transfer, or aborted.
        /// </summary>
        public bool isNetworkError { get { return _IsDone && _IsNetworkError; } }

        public void SetRequestHeader(string name, string value)
        {
            _Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Each call starts another background send, while Unity's SendWebRequest throws when
            // the same request is sent a second time.
            Task.Run(Send);
            return new UnityWebRequestAsyncOperation(this);
        }

        public void Abort()
        {
            _Cancel.Cancel();
        }

        private async Task Send()
        {
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(_Method), _Url))
                {
                    message.Content = _Content;
                    foreach (KeyValuePair<string, string> header in _Headers)
                    {
                        if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                        {
                            message.Content.Headers.Remove(header.Key);
                            message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage response = await _Client.SendAsync(message, _Cancel.Token))
                    {
                        _DownloadHandler._Data = await response.Content.ReadAsByteArrayAsync(_Cancel.Token);
                        Interlocked.Exchange(ref _ResponseCode, (long)response.StatusCode);
                    }
                }
            }
            catch (Exception)
            {
                _IsNetworkError = true;
            }
            _IsDone = true;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return UnityWebRequest.GetTexture(uri);
        }
    }
}
