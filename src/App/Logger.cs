/*
 * Keeps one static list of timestamped entries and one text buffer, so every caller and command
 * shares the same data. Log, LogVerbose, LogWarning and LogInfo each build a LogEntry with a level
 * and a timestamp, formatted with a resource-table pattern, and add it to Entries. LogWarning also
 * forwards the message to SessionState and queues a switch to the debug page. PostLogMessage
 * appends to the buffer through the UI dispatcher. The Create methods return new RelayCommand
 * instances that are enabled only while the list or the buffer is non-empty.
 */
using System;
using System.Text;
using System.Windows;

namespace App
{
    public static class Logger
    {
        static readonly TextBuffer textBuffer = new TextBuffer();
        static readonly ObservableBlockingCollection<LogEntry> entries = new ObservableBlockingCollection<LogEntry>();
        /// <summary>
        /// This is a property getter, so each read builds a fresh command. It is enabled only while
        /// Entries holds at least one item.
        /// </summary>
        public static RelayCommand ClearLogCommand => new RelayCommand(_ => CollectionExtensions2.ClearAll(Entries), _ => Entries.Count > 0);
        public static RelayCommand CreateTextBoxResetCommand() => new RelayCommand(_ => { GetTextBox().Clear(); }, _ => GetTextBox().Count > 0);
        public static RelayCommand CreateCopyEntriesCommand() => new RelayCommand(_ =>
        {
            var builder = new StringBuilder();
            foreach (var entry in Entries)
            {
                // Writes one line per entry, in list order: the timestamp, a resource-table
                // string, then the message.
                builder.AppendLine($"{entry.DateTime}{ResourceStringTable.GetString(105036129)}{entry.Message}");
            }
            Clipboard.SetText(builder.ToString());
        }, _ => Entries.Count > 0);
        public static RelayCommand CreateCopyTextCommand() => new RelayCommand(_ => Clipboard.SetText(GetTextBox().Text), _ => GetTextBox().Count > 0);
        public static RelayCommand CreateNoOpCommand() => new RelayCommand(_ => { }, _ => Entries.Count > 0);
        public static RelayCommand CreateEmptyCommand() => new RelayCommand(_ => { }, _ => GetTextBox().Count > 0);
        public static void Log(string message, LogLevel level)
        {
            var entry = new LogEntry();
            entry.SetLevel(level);
            entry.DateTime = DateTime.Now.ToString(ResourceStringTable.GetString(105111137));
            entry.Message = message;
            CollectionExtensions2.AddItem(Entries, entry);
        }
        public static void LogVerbose(string message)
        {
            var entry = new LogEntry();
            entry.SetLevel(LogLevel.Verbose);
            entry.DateTime = DateTime.Now.ToString(ResourceStringTable.GetString(105111137));
            entry.Message = message;
            CollectionExtensions2.AddItem(Entries, entry);
        }
        public static void LogNone(string message)
        {
        }
        public static void LogWarning(string message)
        {
            var entry = new LogEntry();
            entry.SetLevel(LogLevel.Warning);
            entry.DateTime = DateTime.Now.ToString(ResourceStringTable.GetString(105111137));
            entry.Message = message;
            CollectionExtensions2.AddItem(Entries, entry);

            // Only warnings also reach the session log and the page switch below.
            SessionState.LogInfo(message);

            var dispatcher = Application.Current.Dispatcher;

            if (dispatcher != null)
            {
                // BeginInvoke queues the page switch on the UI thread and returns at once, so a
                // warning logged from a worker thread does not wait for it.
                dispatcher.BeginInvoke(new Action(SessionState.SelectDebugPage));
            }
        }

        public static void LogSkipped(string message)
        {
        }
        public static void LogInfo(string message)
        {
            var entry = new LogEntry();
            entry.SetLevel(LogLevel.Info);
            entry.DateTime = DateTime.Now.ToString(ResourceStringTable.GetString(105111137));
            entry.Message = message;
            CollectionExtensions2.AddItem(Entries, entry);
        }
        public static void PostLogMessage(string message)
        {
            // The ?. skips the append entirely when there is no dispatcher.
            Application.Current.Dispatcher?.BeginInvoke(new Action(() =>
            {
                // DateTime.Now is read when the dispatcher runs this delegate, not when
                // PostLogMessage is called, so a queued line carries the time it was appended.
                GetTextBox().AppendLine(DateTime.Now.ToString(ResourceStringTable.GetString(105111137)) + ResourceStringTable.GetString(105007176) + message);
            }));
        }
        public static void LogIgnored(string message)
        {
        }

        public static TextBuffer GetTextBox() => textBuffer;

        public static ObservableBlockingCollection<LogEntry> Entries => entries;
    }
}
