// Stand-in for UnityEngine.Debug (Unity engine).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Logging. Messages go to standard error (never standard output) and to the log callbacks
    /// registered on Application. This is a release build: isDebugBuild is false.
    /// </summary>
    public sealed class Debug
    {
        private static readonly object s_Lock = new object();

        public static bool isDebugBuild { get { return false; } }

        private static string Text(object message)
        {
            if (message == null) return "Null";
            return message.ToString();
        }

        private static string Format(string format, object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        internal static void Write(LogType type, string message, string stackTrace)
        {
            string prefix;
            switch (type)
            {
                case LogType.Warning: prefix = "Warning: "; break;
                case LogType.Error: prefix = "Error: "; break;
                case LogType.Assert: prefix = "Assertion: "; break;
                case LogType.Exception: prefix = "Exception: "; break;
                default: prefix = ""; break;
            }
            lock (s_Lock)
            {
                Console.Error.WriteLine(prefix + message);
                if (type == LogType.Exception && stackTrace.Length > 0) Console.Error.WriteLine(stackTrace);
            }
            Application.DispatchLog(message, stackTrace, type);
        }

        private static string Trace(LogType type)
        {
            if (type == LogType.Log || type == LogType.Warning) return "";
            return Environment.StackTrace;
        }

        public static void Log(object message)
        {
            Write(LogType.Log, Text(message), "");
        }

        /// <summary>
        /// The context argument is dropped here; Unity uses it to point at that object when the
        /// message is selected in the Editor console.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(Format(format, args));
        }

        public static void LogFormat(Object context, string format, params object[] args)
        {
            Log(Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, Text(message), "");
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarning(Format(format, args));
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, Text(message), Trace(LogType.Error));
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(Format(format, args));
        }

        public static void LogErrorFormat(Object context, string format, params object[] args)
        {
            LogError(Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            if (exception == null)
            {
                LogError("LogException called with a null exception");
                return;
            }
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        /// <summary>
        /// This stub writes a failed assertion even though isDebugBuild is false, unlike Unity,
        /// which compiles Debug.Assert calls out of non-development player builds.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition) Write(LogType.Assert, "Assertion failed", Trace(LogType.Assert));
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) Write(LogType.Assert, Text(message), Trace(LogType.Assert));
        }

        public static void Assert(bool condition, string message)
        {
            if (!condition) Write(LogType.Assert, message ?? "Null", Trace(LogType.Assert));
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }
    }
}
