// Stand-in for the SmartFox client library's logging (library not available here): levels and a logger writing to standard error.
using System;

namespace Sfs2X.Logging
{
    public enum LogLevel
    {
        DEBUG = 100,
        INFO = 200,
        WARN = 300,
        ERROR = 400
    }

    public class Logger
    {
        public Logger()
        {
            LoggingLevel = LogLevel.INFO;
            EnableConsoleTrace = true;
        }

        public LogLevel LoggingLevel { get; set; }

        public bool EnableConsoleTrace { get; set; }

        public void Debug(string message) { Log(LogLevel.DEBUG, message); }
        public void Info(string message) { Log(LogLevel.INFO, message); }
        public void Warn(string message) { Log(LogLevel.WARN, message); }
        public void Error(string message) { Log(LogLevel.ERROR, message); }

        /// <summary>
        /// Unlike the library's logger, this one only writes to standard error and dispatches no
        /// log events to listeners.
        /// </summary>
        private void Log(LogLevel level, string message)
        {
            if (EnableConsoleTrace && level >= LoggingLevel)
            {
                Console.Error.WriteLine("[SFS - " + level + "] " + message);
            }
        }
    }
}
