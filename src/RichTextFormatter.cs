/*
 * Turns the forum's tagged text into HTML for the post preview: the text is HTML-encoded first,
 * then [b], [i], [u], [s], [url], [quote] and [answer] pairs become HTML elements and line breaks
 * become <br/>. An unpaired tag stays as typed.
 */
using System.Net;
using System.Text.RegularExpressions;

public static class RichTextFormatter
{
    private static readonly (Regex Pattern, string Replacement)[] Tags =
    {
        (new Regex(@"\[b\](.*?)\[/b\]", RegexOptions.IgnoreCase | RegexOptions.Singleline), "<b>$1</b>"),
        (new Regex(@"\[i\](.*?)\[/i\]", RegexOptions.IgnoreCase | RegexOptions.Singleline), "<i>$1</i>"),
        (new Regex(@"\[u\](.*?)\[/u\]", RegexOptions.IgnoreCase | RegexOptions.Singleline), "<u>$1</u>"),
        (new Regex(@"\[s\](.*?)\[/s\]", RegexOptions.IgnoreCase | RegexOptions.Singleline), "<s>$1</s>"),
        (new Regex(@"\[url\](https?://[^\s""<>]*?)\[/url\]", RegexOptions.IgnoreCase), "<a href=\"$1\">$1</a>"),
        (new Regex(@"\[quote\](.*?)\[/quote\]\n?", RegexOptions.IgnoreCase | RegexOptions.Singleline), "<blockquote>$1</blockquote>"),
        (new Regex(@"\[answer\](.*?)\[/answer\]", RegexOptions.IgnoreCase | RegexOptions.Singleline), "<p><i>$1</i></p>"),
    };

    public static string ToHtml(string text)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        string html = WebUtility.HtmlEncode(text.Replace("\r\n", "\n"));
        foreach (var (pattern, replacement) in Tags)
            html = pattern.Replace(html, replacement);
        return html.Replace("\n", "<br/>");
    }
}
