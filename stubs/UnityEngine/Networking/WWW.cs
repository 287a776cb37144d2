// Stand-in for Unity's WWW: a download. file:// URLs and plain paths read the file at once (as a
// local read finishes at once on the device); http(s) URLs fail with a "no network" error on the
// next frame, since this machine has no internet (the app's own server is the GameSparks stand-in).
// A coroutine that yields it waits until it is done.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string _url;
        private readonly string _path;
        private readonly int _frame;
        private readonly bool _remote;
        private byte[] _bytes = Array.Empty<byte>();
        private string _error;
        private bool _disposed;

        public WWW(string url)
        {
            _url = url ?? "";
            _frame = Time.frameCount;
            _remote = _url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || _url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            if (_remote)
            {
                _error = "Cannot resolve destination host: no network";
                return;
            }
            _path = _url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(_url.Substring("file://".Length)) : _url;
            if (File.Exists(_path))
            {
                _bytes = File.ReadAllBytes(_path);
            }
            else
            {
                _error = "Couldn't open file " + _path;
            }
        }

        public bool isDone
        {
            get { return !_remote || Time.frameCount > _frame; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return isDone ? _error : null; }
        }

        public byte[] bytes
        {
            get
            {
                CheckDisposed();
                return isDone ? _bytes : Array.Empty<byte>();
            }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        // A new texture of the downloaded image (Unity's 8x8 error texture if it is none).
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                tex.name = Path.GetFileNameWithoutExtension(_path ?? _url);
                return tex;
            }
        }

        public AudioClip GetAudioClip()
        {
            return GetAudioClip(true, false, AudioType.UNKNOWN);
        }

        public AudioClip GetAudioClip(bool threeD)
        {
            return GetAudioClip(threeD, false, AudioType.UNKNOWN);
        }

        // The clip of the downloaded sound file (a blank clip when the download failed).
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            CheckDisposed();
            string name = Path.GetFileNameWithoutExtension(_path ?? _url);
            bool ok = isDone && _error == null;
            return AudioClip.FromFile(ok ? _path : null, name);
        }

        private void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ArgumentException("WWW class has already been disposed.");
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _bytes = Array.Empty<byte>();
        }
    }
}
