// Stand-in for the GameSparks real-time SDK (GameSparks.RT): a session that connects at once and
// plays an opponent who mirrors the player. Every packet the player sends comes back on a later
// frame from the opponent's peer. A packet addressed to peer 0 goes to the session's server
// script, which relays it to the other player under the matching receive code: an odd op code N
// arrives as N + 1 (send 1 ready -> receive 2 start, send 11 replay -> receive 12).
using System;
using System.Collections.Generic;
using GameSparks.RT;
using UnityEngine;

namespace GameSparks.RT
{
    public static class GameSparksRT
    {
        public enum DeliveryIntent
        {
            RELIABLE,
            UNRELIABLE_SEQUENCED
        }
    }

    public class RTData
    {
        readonly Dictionary<uint, object> _values = new Dictionary<uint, object>();

        public RTData SetInt(uint index, int value)
        {
            _values[index] = value;
            return this;
        }

        public RTData SetString(uint index, string value)
        {
            _values[index] = value;
            return this;
        }

        public RTData SetVector3(uint index, UnityEngine.Vector3 value)
        {
            _values[index] = value;
            return this;
        }

        public int? GetInt(uint index)
        {
            object value;
            return _values.TryGetValue(index, out value) && value is int i ? (int?)i : null;
        }

        public string GetString(uint index)
        {
            object value;
            return _values.TryGetValue(index, out value) ? value as string : null;
        }

        internal RTData Copy()
        {
            var copy = new RTData();
            foreach (KeyValuePair<uint, object> pair in _values)
            {
                copy._values[pair.Key] = pair.Value;
            }
            return copy;
        }
    }

    public class RTPacket
    {
        public RTPacket(int opCode, int sender, RTData data)
        {
            OpCode = opCode;
            Sender = sender;
            Data = data;
        }

        public int OpCode { get; private set; }

        public int Sender { get; private set; }

        public RTData Data { get; private set; }
    }
}

public class GameSparksRTUnity : MonoBehaviour
{
    const int ServerPeer = 0;
    const int PlayerPeer = 1;
    const int OpponentPeer = 2;

    static GameSparksRTUnity _instance;

    class Pending
    {
        public int Frame;
        public int Session;
        public Action Action;
    }

    readonly List<Pending> _pending = new List<Pending>();
    Action<int> _onPlayerConnect;
    Action<bool> _onReady;
    Action<RTPacket> _onPacket;
    string _address;
    int _session;

    public static GameSparksRTUnity Instance
    {
        get
        {
            if (_instance == null)
            {
                var host = new GameObject("GameSparksRTUnity");
                DontDestroyOnLoad(host);
                _instance = host.AddComponent<GameSparksRTUnity>();
            }
            return _instance;
        }
    }

    // The next Instance is a new session object (after GSServerStandIn.Reset).
    internal static void Forget()
    {
        if (!ReferenceEquals(_instance, null))
        {
            _instance._pending.Clear();
            _instance = null;
        }
    }

    /// <summary>
    /// The player's peer id while connected, else null.
    /// </summary>
    public int? PeerId { get; private set; }

    public List<int> ActivePeers { get; private set; } = new List<int>();

    /// <summary>
    /// The opponent never leaves on its own, so onPlayerDisconnect is not called.
    /// </summary>
    public void Configure(string host, int port, string accessToken, Action<int> onPlayerConnect,
        Action<int> onPlayerDisconnect, Action<bool> onReady, Action<RTPacket> onPacket)
    {
        _address = host + ":" + port;
        _onPlayerConnect = onPlayerConnect;
        _onReady = onReady;
        _onPacket = onPacket;
    }

    public void Connect()
    {
        _session++;
        Debug.Log("GameSparks RT: connecting to " + _address);
        Later(() =>
        {
            PeerId = PlayerPeer;
            ActivePeers = new List<int> { PlayerPeer, OpponentPeer };
            if (_onReady != null)
            {
                _onReady(true);
            }
            if (_onPlayerConnect != null)
            {
                _onPlayerConnect(OpponentPeer);
            }
        });
    }

    public void Disconnect()
    {
        // Packets still on their way belong to the old session and are dropped.
        _session++;
        PeerId = null;
        ActivePeers = new List<int>();
        Debug.Log("GameSparks RT: disconnected");
    }

    public void SendData(int opCode, GameSparksRT.DeliveryIntent intent, RTData data, params int[] targetPlayers)
    {
        if (PeerId == null)
        {
            Debug.LogWarning("GameSparks RT: not connected, packet " + opCode + " dropped");
            return;
        }
        var targets = new List<int>(targetPlayers ?? new int[0]);
        int received;
        if (targets.Contains(ServerPeer))
        {
            received = opCode % 2 == 1 ? opCode + 1 : opCode;
        }
        else if (targets.Count == 0 || targets.Contains(OpponentPeer))
        {
            received = opCode;
        }
        else
        {
            return;
        }
        Debug.Log("GameSparks RT: sent " + opCode + ", the opponent sends it back as " + received);
        RTData copy = data != null ? data.Copy() : new RTData();
        Later(() =>
        {
            if (_onPacket != null)
            {
                _onPacket(new RTPacket(received, OpponentPeer, copy));
            }
        });
    }

    void Later(Action action)
    {
        _pending.Add(new Pending { Frame = Time.frameCount, Session = _session, Action = action });
    }

    void Update()
    {
        var due = _pending.FindAll(p => p.Frame < Time.frameCount);
        foreach (Pending pending in due)
        {
            _pending.Remove(pending);
            if (pending.Session != _session)
            {
                continue;
            }
            try
            {
                pending.Action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
