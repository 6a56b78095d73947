/*
 * Stand-in for HtmlRenderer.WPF's HtmlLabel (the package is not served here). It keeps only what
 * its users take, the Text property: ConfirmDialog's message, and the game page's Steam details
 * (ExpandableView: description, system requirements). It shows the text in its plainest form: the
 * markup's tags are dropped and its entities decoded, so it reads as plain text.
 */
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TheArtOfDev.HtmlRenderer.WPF
{
    public class HtmlLabel : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(HtmlLabel), new PropertyMetadata(null, OnTextChanged));

        private readonly TextBlock textBlock = new TextBlock { TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };

        public HtmlLabel()
        {
            AddVisualChild(textBlock);
            AddLogicalChild(textBlock);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>Markup in its plainest form: line breaks kept, tags dropped, entities decoded.</summary>
        public static string ToPlainText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            string text = Regex.Replace(html, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text);
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((HtmlLabel)d).textBlock.Text = ToPlainText((string)e.NewValue);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => textBlock;

        protected override Size MeasureOverride(Size constraint)
        {
            textBlock.Foreground = Foreground;
            textBlock.Measure(constraint);
            return textBlock.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            textBlock.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
