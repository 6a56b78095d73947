/*
 * The log's text pane: a StringBuilder that tells bindings when its text changes.
 */
using System.ComponentModel;
using System.Text;

namespace App
{
    public sealed class TextBuffer : INotifyPropertyChanged
    {
        private readonly StringBuilder builder = new StringBuilder();

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text => builder.ToString();

        public int Count => builder.Length;

        public void AppendLine(string line)
        {
            builder.AppendLine(line);
            Changed();
        }

        public void Clear()
        {
            builder.Clear();
            Changed();
        }

        private void Changed()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
        }
    }
}
