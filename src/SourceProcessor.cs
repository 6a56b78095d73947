/*
 * Prepares script lines for assembly, mostly by rewriting a caller's list in place.
 * StripLineComments removes comment text, and ConsumeDirectives and ExpandDirectives blank or
 * rewrite lines. ReplaceToken, built on the NextToken tokenizer, substitutes names for
 * ExpandDirectives and ResizeFields. Errors surface as StatusCodeException carrying a line index,
 * or -1 when no single line applies.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class SourceProcessor
{
	public static void StripLineComments(List<string> rawANPL)
	{
		bool comment;
		// needEnd outlives each line, so a brace comment left open empties the following lines
		// until one starts with a closing brace; the quote flag, by contrast, resets on every
		// line.
		bool lua = false, luaStart = false, needEnd = false;

		for (int j = 0; j < rawANPL.Count; j++)
		{
			comment = false;
			int commentStart = -1;
			ReadOnlySpan<char> buffer = rawANPL[j].AsSpan().Trim();

			for (int i = 0; i < buffer.Length; i++)
			{
				char c = buffer[i];
				if (!char.IsWhiteSpace(c))
				{
					switch (c)
					{
					case '\'':
						comment = !comment;
						continue;

					// A brace followed by $ marks a directive and leaves the line whole; a third
					// character 'l' also sets luaStart.
					case '{':
						if (i < buffer.Length - 1 && buffer[i + 1] == '$')
						{
							if (i + 1 < buffer.Length - 1 && buffer[i + 2] == 'l')
							{
								luaStart = true;
							}
							lua = true;
							break;
						}
						if (comment)
						{
							continue;
						}
						commentStart = i;
						needEnd = true;
						if (i == buffer.Length - 1)
						{
							buffer = ReadOnlySpan<char>.Empty;
							break;
						}
						continue;
					case '}':
						if (comment)
						{
							continue;
						}
						commentStart = i;
						needEnd = false;
						if (i == buffer.Length - 1)
						{
							buffer = ReadOnlySpan<char>.Empty;
							break;
						}
						continue;
					}
					if (lua)
					{
						lua = false;
						break;
					}
					if (needEnd)
					{
						// A comment opened on this line cuts the line at the brace, so "mov eax,1
						// {x}" keeps "mov eax,1 "; the resource-table marker in the cut text stops
						// the comment from carrying over to later lines.
						if (commentStart != -1)
						{
							if (buffer.Slice(commentStart).Contains(ResourceStringTable.GetString(105051688).AsSpan(), StringComparison.Ordinal))
							{
								needEnd = false;
							}
							buffer = buffer.Slice(0, commentStart);
						}
						else
						{
							buffer = buffer.Slice(0, i);
						}
						break;
					}
					if (!comment && c == '/' && i < buffer.Length - 1 && buffer[i + 1] == '/')
					{
						buffer = buffer.Slice(0, i);
						break;
					}
				}
			}
			rawANPL[j] = buffer.ToString();

			// After a luaStart line, the lines up to and including the first one containing the
			// resource-table marker are left exactly as written, because j jumps to that line and
			// the loop's increment passes it; with no such line, processing simply continues.
			if (luaStart)
			{
				for (int k = j + 1; k < rawANPL.Count; k++)
				{
					if (rawANPL[k].Contains(ResourceStringTable.GetString(104993439)))
					{
						j = k;
						break;
					}
				}
				luaStart = false;
			}
		}
	}

	private struct Token
	{
		public string Text;
		public int Start;
	}

	/// <summary>
	/// Splits on every character outside letters, digits and . _ # @ " ' &lt; &gt;, so "mov
	/// [eax+4],ebx" yields mov at 0, eax at 5, 4 at 9 and ebx at 12.
	/// </summary>
	private static void NextToken(ReadOnlySpan<char> str, out List<Token> tokens)
	{
		tokens = new();

		int start = -1;

		for (int i = 0; i < str.Length; i++)
		{
			char c = str[i];
			if (char.IsLetterOrDigit(c) || c == '.' || c == '_' || c == '#' || c == '@' || c == '"' || c == '\'' || c == '<' || c == '>')
			{
				if (start == -1)
				{
					start = i;
				}
				continue;
			}
			else if (start != -1)
			{
				tokens.Add(new Token { Text = str.Slice(start, i - start).ToString(), Start = start });
			}
			start = -1;
		}

		if (start != -1)
		{
			tokens.Add(new Token { Text = str.Slice(start, str.Length - start).ToString(), Start = start });
		}
	}

	public static bool ContainsToken(string line, string token)
	{
		NextToken(line.AsSpan(), out var tokens);

		for (int i = 0; i < tokens.Count; i++)
		{
			if (tokens[i].Text.Equals(token, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}

		return false;
	}

	public static string ReplaceToken(ReadOnlySpan<char> line, string token, string replacement)
	{
		if (line.StartsWith(ResourceStringTable.GetString(105113652).AsSpan()) || line.StartsWith(ResourceStringTable.GetString(105113667).AsSpan()))
		{
			return line.ToString();
		}

		NextToken(line, out var tokens);
		string before = line.ToString();

		for (int i = 0; i < tokens.Count; i++)
		{
			// Exact case-insensitive matches are spliced in, e.g. ReplaceToken("jmp lbl", "lbl",
			// "10") gives "jmp 10".
			if (token.StartsWith(tokens[i].Text, StringComparison.OrdinalIgnoreCase))
			{
				int start = tokens[i].Start, pos = start;
				int len = tokens[i].Text.Length;

				// A line token that is only a prefix of token needs the following tokens to
				// continue the match, else it is skipped, so lbl stays unchanged when token is
				// lbl2.
				if (!token.Equals(tokens[i].Text, StringComparison.OrdinalIgnoreCase))
				{
					int next = i;
					ReadOnlySpan<char> span = token.AsSpan();

					while (next + 1 < tokens.Count && span.Slice(len).StartsWith(tokens[next + 1].Text, StringComparison.OrdinalIgnoreCase))
					{
						len = tokens[next + 1].Text.Length;
						pos = tokens[next + 1].Start;
						span = span.Slice(pos);
						next++;
					}

					if (next == i)
					{
						continue;
					}
					i = next;
				}

				before = string.Concat(before.AsSpan(0, start), replacement, before.AsSpan(pos + len));
			}
		}

		return before;
	}

	/// <summary>
	/// Splits the text between the first '(' and the last ')' on commas without trimming: "f(a, b)"
	/// gives "a" and " b", and "f()" gives one empty string.
	/// </summary>
	public static string[] ParseArguments(int index, ReadOnlySpan<char> line, bool req)
	{
		int start = line.IndexOf('('), end = line.LastIndexOf(')');
		if (start == -1 || end == -1 || end < start)
		{
			if (req)
			{
				throw new StatusCodeException(index, StringResources.GetText301());
			}
			return Array.Empty<string>();
		}

		start++;
		string[] @static = line.Slice(start, end - start).ToString().Split(',');

		return @static;
	}

	public static bool ConsumeDirectives(ref List<string> rawANPL, bool @if)
	{
		bool ifs = false, hadElse = false;

		for (int i = 0; i < rawANPL.Count; i++)
		{
			if (rawANPL[i].StartsWith(ResourceStringTable.GetString(105053303), StringComparison.OrdinalIgnoreCase))
			{
				if (ifs)
				{
					throw new StatusCodeException(i, string.Format(StringResources.GetText323(), ResourceStringTable.GetString(105053303)));
				}
				ifs = true;
				rawANPL[i] = string.Empty;
			}
			else if (rawANPL[i].StartsWith(ResourceStringTable.GetString(105052608), StringComparison.OrdinalIgnoreCase))
			{
				if (hadElse)
				{
					throw new StatusCodeException(i, string.Format(StringResources.GetText323(), ResourceStringTable.GetString(105052608)));
				}
				hadElse = true;
				rawANPL[i] = string.Empty;
			}
			else if (ifs && !@if && !hadElse)
			{
				rawANPL[i] = string.Empty;
			}
			else if (hadElse && @if)
			{
				rawANPL[i] = string.Empty;
			}
		}
		if (hadElse && !ifs)
		{
			throw new StatusCodeException(-1, string.Format(StringResources.GetText300(), ResourceStringTable.GetString(105052608), ResourceStringTable.GetString(105053303)));
		}
		if (!hadElse && !@if)
		{
			return false;
		}
		return true;
	}

	public static void ExpandDirectives(List<string> line)
	{
		for (int i = 0; i < line.Count; i++)
		{
			string current = line[i];
			if (current.Length > 0)
			{
				if (current.StartsWith(ResourceStringTable.GetString(105053870)))
				{
					string name = ResourceStringTable.GetString(105113678) + TextUtils.RandomPrefix(5);
					line[i] = name + ResourceStringTable.GetString(105039753);

					// Inserting at index 0 shifts the current line down by one, so i++ avoids
					// visiting it again; several occurrences insert their lines in reverse order.
					line.Insert(0, ResourceStringTable.GetString(105054104) + name + ResourceStringTable.GetString(105045980));
					i++;
				}
			}
		}

		ReadOnlySpan<char> optEnd = ResourceStringTable.GetString(105113692).AsSpan(), optStart = ResourceStringTable.GetString(105113701).AsSpan();

		for (int i = 0; i < line.Count; i++)
		{
			ReadOnlySpan<char> current = @line[i].AsSpan();
			if (current.Length == 0)
			{
				continue;
			}

			// optEnd takes the next line ending with ':', minus the colon, and optStart takes the
			// nearest such line at or above; for x:, a line, y:, they give y and x.
			if (current.Contains(optEnd, StringComparison.OrdinalIgnoreCase))
			{
				int start = -1;
				for (int j = i + 1; j < line.Count; j++)
				{
					ReadOnlySpan<char> check = line[j].AsSpan();
					if (check.Length > 0 && check[check.Length - 1] == ':')
					{
						start = j;
						break;
					}
				}
				if (start == -1)
				{
					throw new StatusCodeException(-1, StringResources.GetText305());
				}
				line[i] = ReplaceToken(current, optEnd.ToString(), line[start].AsSpan(0, line[start].Length - 1).ToString());
			}
			else if (current.Contains(optStart, StringComparison.OrdinalIgnoreCase))
			{
				int start = -1;

				for (int j = i; j >= 0; j--)
				{
					ReadOnlySpan<char> check = line[j].AsSpan();
					if (check.Length > 0 && check[check.Length - 1] == ':')
					{
						start = j;
						break;
					}
				}

				if (start == -1)
				{
					throw new StatusCodeException(-1, StringResources.GetText296());
				}
				line[i] = ReplaceToken(current, optStart.ToString(), line[start].AsSpan(0, line[start].Length - 1).ToString());
			}
		}
	}

	public static void ResizeFields(this SearchState item, List<Chunk> funcs, List<BinaryDescriptor> scriptOver)
	{
		for (int i = 0; i < item.Matches.Count; i++)
		{
			Chunk func = funcs[item.Matches[i]];

			int len = func.args.Length;
			string str = ReplaceToken(scriptOver[item.Candidates[i]].Name.AsSpan(), item.Label, item.Offset.ToString(ResourceStringTable.GetString(105000144)));

			func.args = OperandBytes.GetOperandBytes(str, func.address, false, AssemblerOptions2.None);

			int c = func.args.Length;
			// Under 12 bytes, a shorter result is retried with ShortEncoding and kept only when it
			// is exactly the original length.
			if (c < len)
			{
				if (len < 12)
				{
					byte[] b = OperandBytes.GetOperandBytes(str, func.address, false, AssemblerOptions2.ShortEncoding);
					if (b.Length == len)
					{
						func.args = b;
						c = func.args.Length;
					}
				}
			}

			// Any remaining gap is filled by assembling a resource-table string plus len - c at
			// the same address, e.g. 7 original and 5 new bytes pass 2.
			if (len != c)
			{
				List<byte> ar = new List<byte>(func.args);
				ar.AddRange(OperandBytes.GetOperandBytes(ResourceStringTable.GetString(105052579) + (len - c).ToString(ResourceStringTable.GetString(105049985)), func.address, false, AssemblerOptions2.None));
				func.args = ar.ToArray();
			}
		}
	}

	public static string ToHexString(byte[] a)
	{
		if (a == null || a.Length == 0)
		{
			return string.Empty;
		}

		var builder = new StringBuilder(ResourceStringTable.GetString(105000193));

		// n bytes give n separator strings after the seed text.
		for (int i = 0; i < a.Length; i++)
		{
			builder.Append(ResourceStringTable.GetString(105041300));
			builder.Append(a[i].ToString(ResourceStringTable.GetString(105011173)));
		}

		return builder.ToString();
	}
}
