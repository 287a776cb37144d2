// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (the project only names the
// namespace): a GET request with WWW's rule: file:// URLs and plain paths read the file,
// http(s) URLs fail with a "no network" error on the next frame (this machine has no internet).
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private readonly string _url;
        private bool _sent;
        private string _error;
        private long _responseCode;
        private UnityWebRequestAsyncOperation _operation;

        public UnityWebRequest(string url)
        {
            _url = url ?? "";
            downloadHandler = new DownloadHandlerBuffer();
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public string url
        {
            get { return _url; }
        }

        public DownloadHandler downloadHandler { get; set; }

        public bool isDone
        {
            get { return _operation != null && _operation.isDone; }
        }

        public string error
        {
            get { return isDone ? _error : null; }
        }

        public bool isNetworkError
        {
            get { return isDone && _error != null && _responseCode == 0; }
        }

        public bool isHttpError
        {
            get { return isDone && _responseCode >= 400; }
        }

        public long responseCode
        {
            get { return isDone ? _responseCode : 0; }
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (_sent)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be changed");
            }
            _sent = true;
            bool remote = _url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || _url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            if (remote)
            {
                _error = "Cannot resolve destination host: no network";
                int frame = Time.frameCount;
                _operation = new UnityWebRequestAsyncOperation(this, () => Time.frameCount > frame);
                return _operation;
            }
            string path = _url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(_url.Substring("file://".Length)) : _url;
            if (File.Exists(path))
            {
                _responseCode = 200;
                downloadHandler?.Receive(File.ReadAllBytes(path));
            }
            else
            {
                _responseCode = 404;
                _error = "HTTP/1.1 404 Not Found";
            }
            _operation = new UnityWebRequestAsyncOperation(this, () => true);
            return _operation;
        }

        public void Dispose()
        {
            downloadHandler = null;
        }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request, Func<bool> poll) : base(poll)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; }
    }

    public abstract class DownloadHandler
    {
        private byte[] _data = Array.Empty<byte>();

        internal void Receive(byte[] data)
        {
            _data = data ?? Array.Empty<byte>();
        }

        public byte[] data
        {
            get { return _data; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(_data); }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
