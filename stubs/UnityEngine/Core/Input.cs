// Stand-in for Unity's Input: the host feeds keys and the pointer; a key is "down" for the one frame
// after the host pressed it. No touches (the host taps UI objects directly).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static int _pressFrame = -1;

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount
        {
            get { return 0; }
        }

        // Called by the host: the key goes down on the next frame and up on the one after.
        internal static void Press(KeyCode key)
        {
            _down.Add(key);
            _held.Add(key);
            _pressFrame = Time.frameCount + 1;
        }

        internal static void EndFrame()
        {
            if (Time.frameCount < _pressFrame)
            {
                return;
            }
            _up.Clear();
            if (_down.Count > 0)
            {
                _up.UnionWith(_held);
                _held.Clear();
                _down.Clear();
            }
        }

        internal static void Clear()
        {
            _down.Clear();
            _held.Clear();
            _up.Clear();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }
    }
}
