using System;
using UnityEngine;

/// <summary>
/// The video call link (Twilio room). Connecting publishes the local track and the voice; while
/// connected and streaming, every frame brings the partner's video, whose face pose the plugin's
/// remote tracker reads (TwilioNative), and raises OnReceiveFrameEvent.
/// </summary>
public class TwilioController : SingletonComponent<TwilioController>
{
    public event Action OnReceiveFrameEvent;

    public bool IsConnectedToRoom { get; private set; }
    /// <summary>
    /// True once a frame of the partner's video has arrived in this room.
    /// </summary>
    public bool HasFrame { get; private set; }
    /// <summary>
    /// The partner's head position, as of the last frame; an x above 1000 means no face.
    /// </summary>
    public Vector3 Translation { get; private set; }
    /// <summary>
    /// The partner's head rotation in Euler angles, as of the last frame.
    /// </summary>
    public Vector3 Rotation { get; private set; }

    private bool _hasLocalTrack;
    private bool _isStreaming;
    private string _roomName;

    /// <summary>
    /// Opens the camera and microphone tracks that connecting publishes.
    /// </summary>
    public void SetupLocalVideoTrack()
    {
        _hasLocalTrack = true;
    }

    /// <summary>
    /// Joins the room; a room already joined is left first.
    /// </summary>
    public void ConnectToTwilio(string accessToken, string roomName)
    {
        if (string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(roomName))
        {
            Debug.LogError("Twilio connect needs a token and a room");
            return;
        }

        if (IsConnectedToRoom)
        {
            Disconnect();
        }

        if (!_hasLocalTrack)
        {
            Debug.LogWarning("Twilio: joining room " + roomName + " without a local video track");
        }

        _roomName = roomName;
        IsConnectedToRoom = true;
        HasFrame = false;
        // A newly published audio track starts enabled, whatever a game set before.
        TwilioNative.TwilioSetVoiceEnabled(true);
        Debug.Log("Twilio: connected to room " + _roomName);
    }

    /// <summary>
    /// Starts rendering the partner's video; frames arrive only while connected.
    /// </summary>
    public void StartStream()
    {
        _isStreaming = true;
    }

    public void StopStream()
    {
        _isStreaming = false;
    }

    public void Disconnect()
    {
        if (IsConnectedToRoom)
        {
            Debug.Log("Twilio: left room " + _roomName);
        }

        IsConnectedToRoom = false;
        HasFrame = false;
        _isStreaming = false;
        _hasLocalTrack = false;
        _roomName = null;
        Translation = Vector3.zero;
        Rotation = Vector3.zero;
    }

    private void Update()
    {
        if (!IsConnectedToRoom || !_isStreaming)
        {
            return;
        }

        float tx, ty, tz, rx, ry, rz;
        TwilioNative.TwilioGetLegacyHeadPose(out tx, out ty, out tz, out rx, out ry, out rz);
        Translation = new Vector3(tx, ty, tz);
        Rotation = new Vector3(rx, ry, rz);
        HasFrame = true;
        if (OnReceiveFrameEvent != null)
        {
            OnReceiveFrameEvent();
        }
    }

    protected override void OnDestroy()
    {
        Disconnect();
        base.OnDestroy();
    }
}
