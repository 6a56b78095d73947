/*
 * One line of the program's log: its level, the time it was written (already formatted as text)
 * and the message. Logger builds these and keeps them in its Entries list.
 */
namespace App
{
    public enum LogLevel
    {
        Verbose,
        Info,
        Warning,
        Error
    }

    public sealed class LogEntry
    {
        public LogLevel Level { get; private set; }

        public string DateTime { get; set; }

        public string Message { get; set; }

        public void SetLevel(LogLevel level)
        {
            Level = level;
        }
    }
}
