// Stand-in for the Everyplay SDK (global class Everyplay): a screen recorder. It is ready at once;
// StopRecording writes a small placeholder video file (an MP4 header that carries no frames) under
// Application.temporaryCachePath, then RecordingStopped and FileReady(path) come on a later frame,
// as the SDK's callbacks do. Nothing is captured from the screen.
using System.IO;
using System.Text;
using StandIns;
using UnityEngine;

public static class Everyplay
{
    // The SDK's receiver object, through which its callbacks come.
    private const string CallbackReceiver = "Everyplay";

    public delegate void RecordingStartedDelegate();

    public delegate void RecordingStoppedDelegate();

    public delegate void ReadyForRecordingDelegate(bool enabled);

    public delegate void FileReadyDelegate(string filepath);

    private static bool _recording;
    private static bool _paused;
    private static float _startedAt;
    private static int _motionFactor = 1;
    private static int _sessions;
    private static string _lastFile;

    public static event RecordingStartedDelegate RecordingStarted;

    public static event RecordingStoppedDelegate RecordingStopped;

    // Readiness never changes here (always ready), so this is never raised.
    public static event ReadyForRecordingDelegate ReadyForRecording;

    public static event FileReadyDelegate FileReady;

    public static bool IsReadyForRecording()
    {
        return true;
    }

    public static bool IsRecording()
    {
        return _recording;
    }

    public static void StartRecording()
    {
        if (_recording)
        {
            return;
        }
        _recording = true;
        _paused = false;
        _startedAt = Time.unscaledTime;
        Debug.Log("Everyplay: recording started");
        CallbackPump.Post(CallbackReceiver, () =>
        {
            if (RecordingStarted != null)
            {
                RecordingStarted();
            }
        });
    }

    public static void StopRecording()
    {
        if (!_recording)
        {
            return;
        }
        _recording = false;
        _paused = false;
        float seconds = Time.unscaledTime - _startedAt;
        _sessions++;
        string folder = Path.Combine(Application.temporaryCachePath, "Everyplay");
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "recording_" + _sessions + ".mp4");
        File.WriteAllBytes(path, PlaceholderVideo(seconds));
        _lastFile = path;
        Debug.Log("Everyplay: recording stopped after " + seconds.ToString("0.0") + " s, file " + path);
        CallbackPump.Post(CallbackReceiver, () =>
        {
            if (RecordingStopped != null)
            {
                RecordingStopped();
            }
            if (FileReady != null)
            {
                FileReady(path);
            }
        });
    }

    public static void PauseRecording()
    {
        if (_recording)
        {
            _paused = true;
            Debug.Log("Everyplay: recording paused");
        }
    }

    public static void ResumeRecording()
    {
        if (_recording && _paused)
        {
            _paused = false;
            Debug.Log("Everyplay: recording resumed");
        }
    }

    /// <summary>The file of the last finished recording; null before one has finished.</summary>
    public static string GetFilepath()
    {
        return _lastFile;
    }

    public static void SetMetadata(string key, object val)
    {
        Debug.Log("Everyplay: metadata " + key + "=" + val);
    }

    public static void SetMotionFactor(int factor)
    {
        _motionFactor = factor;
        Debug.Log("Everyplay: motion factor " + factor);
    }

    // A fresh start of the player: not recording, no file (for the engine host's reset). The event
    // listeners stay, as the program's VideoLocalManager subscribes once per process.
    internal static void ResetState()
    {
        _recording = false;
        _paused = false;
        _lastFile = null;
        _motionFactor = 1;
    }

    // An MP4 'ftyp' box followed by a 'free' box that notes what was recorded.
    private static byte[] PlaceholderVideo(float seconds)
    {
        byte[] note = Encoding.ASCII.GetBytes("placeholder recording, " + seconds.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " s, motion factor " + _motionFactor);
        using (MemoryStream stream = new MemoryStream())
        {
            WriteBox(stream, "ftyp", Encoding.ASCII.GetBytes("isom\0\0\u0002\0isommp41"));
            WriteBox(stream, "free", note);
            return stream.ToArray();
        }
    }

    private static void WriteBox(MemoryStream stream, string type, byte[] payload)
    {
        int size = 8 + payload.Length;
        stream.WriteByte((byte)(size >> 24));
        stream.WriteByte((byte)(size >> 16));
        stream.WriteByte((byte)(size >> 8));
        stream.WriteByte((byte)size);
        byte[] name = Encoding.ASCII.GetBytes(type);
        stream.Write(name, 0, name.Length);
        stream.Write(payload, 0, payload.Length);
    }
}
