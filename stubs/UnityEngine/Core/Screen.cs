// Stand-in for Unity's Screen and the on-screen keyboard: a portrait phone screen of fixed size;
// the keyboard holds what the host types into it.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static float dpi
        {
            get { return 420f; }
        }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class TouchScreenKeyboard
    {
        public enum Status
        {
            Visible,
            Done,
            Canceled,
            LostFocus
        }

        // The keyboard on screen, if one is open; the host's `type` writes into it.
        public static TouchScreenKeyboard Current { get; private set; }

        public string text { get; set; }
        public Status status { get; private set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default)
        {
            Current = new TouchScreenKeyboard { text = text ?? "", status = Status.Visible };
            return Current;
        }

        // The person types the text and presses Done.
        public void Submit(string typed)
        {
            text = typed;
            status = Status.Done;
            if (Current == this)
            {
                Current = null;
            }
        }

        internal static void Close()
        {
            Current = null;
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default
    }
}
