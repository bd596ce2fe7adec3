// Stand-in for UnityEngine's Debug (engine not available here): log lines go to standard error and to
// Application.logMessageReceived(Threaded) listeners.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// The context object is dropped here; in Unity it only links the console entry to that
        /// object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception, exception?.StackTrace);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Error.WriteLine(prefix + text);
            Application.Logged(text, stackTrace ?? "", type);
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}
