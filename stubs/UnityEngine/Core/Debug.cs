// Stand-in for Unity's Debug: log lines go to standard error (the host's output stays the screen),
// each with its level, as the player's log would hold them.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        // Every line logged; the host and the tests read it.
        public static event Action<LogType, string> LogWritten;

        public static bool Quiet { get; set; }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            LogWritten?.Invoke(type, text);
            if (!Quiet)
            {
                Console.Error.WriteLine("[" + type + "] " + text);
            }
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception);
        }
    }

    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }
}
