/*
 * Reads quoted key/value text (the game's identifier files) one key at a time and recurses into
 * brace blocks to build a NameTree. Moved out of ComponentModel.cs, whose other classes wait for
 * other areas.
 */
using System;

internal static class PairParser
{
    /// <summary>
    /// Takes the next quoted key, then chooses a string or a block by whichever of the next quote
    /// or brace comes first. For `"a" "1" "b" { "c" "2" }` the result holds value a=1 and child b,
    /// and b holds c=2. An unterminated key, value or block stops the loop, and whatever was parsed
    /// so far is returned.
    /// </summary>
    public static NameTree ParseObject(ReadOnlySpan<char> text)
    {
        NameTree tree = new NameTree();
        while (true)
        {
            int keyStart = text.IndexOf('"');
            if (keyStart == -1)
            {
                break;
            }
            text = text.Slice(keyStart + 1);
            int keyEnd = text.IndexOf('"');
            if (keyEnd == -1)
            {
                break;
            }
            string key = text.Slice(0, keyEnd).ToString();
            text = text.Slice(keyEnd + 1);
            int quote = text.IndexOf('"');
            int brace = text.IndexOf('{');
            // A plain string value is taken when there is no brace at all, or when the next quote
            // comes before the next brace.
            if (brace == -1 || quote < brace)
            {
                text = text.Slice(quote + 1);
                int valueEnd = text.IndexOf('"');
                if (valueEnd == -1)
                {
                    break;
                }
                string value = text.Slice(0, valueEnd).ToString();
                // Repeated keys go through TryAdd rather than an indexer.
                tree.GetValues().TryAdd(key, value);
                text = text.Slice(valueEnd + 1);
            }
            else
            {
                // The search starts just after the opening brace, so nested blocks are matched by
                // counting.
                int close = FindClosing(text, '{', '}', brace + 1);
                if (close == -1)
                {
                    break;
                }
                // The child is parsed only from the text strictly between the braces, and the
                // outer scan resumes after the closing brace.
                NameTree child = ParseObject(text.Slice(brace + 1, close - brace - 1));
                tree.GetChildren().TryAdd(key, child);
                text = text.Slice(close + 1);
            }
        }
        return tree;
    }

    /// <summary>
    /// Returns the first close character that outnumbers the opens seen since start. For `{ "c" {
    /// "d" "1" } }` with start 1, the inner brace makes opened 1, the first `}` makes closed 1, and
    /// the second `}` makes closed 2, so its index is returned. Brace characters inside quoted
    /// strings are counted as well.
    /// </summary>
    private static int FindClosing(this ReadOnlySpan<char> text, char open, char close, int start)
    {
        // With identical delimiters every character would count as both open and close, so
        // matching is refused.
        if (open == close)
        {
            return -1;
        }
        int opened = 0;
        int closed = 0;
        for (int i = start; i < text.Length; i++)
        {
            if (text[i] == open)
            {
                opened++;
            }
            if (text[i] == close)
            {
                closed++;
                if (closed > opened)
                {
                    return i;
                }
            }
        }
        return -1;
    }
}
