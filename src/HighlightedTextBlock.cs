/*
 * Renders SourceText as runs in which every case-insensitive occurrence of any space-separated
 * word in QueriesText is highlighted. A change to either text calls UpdateInlines, which finds
 * each word's matches, merges them into sorted, non-touching spans, cuts the text into alternating
 * plain and matched segments, and turns each segment into a Run. Highlighted runs bind their
 * Background to HighlightBrush, so a brush change restyles them without a rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

public sealed class HighlightedTextBlock : TextBlock
{
	/// <summary>
	/// Both text properties share the rebuild path, so setting either one replaces all inlines.
	/// </summary>
	public static readonly DependencyProperty SourceTextProperty = DependencyProperty.Register(ResourceStringTable.GetString(105086362), typeof(string), typeof(HighlightedTextBlock), new PropertyMetadata(null, OnSourceTextChanged));

	public static readonly DependencyProperty QueriesTextProperty = DependencyProperty.Register(ResourceStringTable.GetString(105086379), typeof(string), typeof(HighlightedTextBlock), new PropertyMetadata(null, OnQueriesTextChanged));

	/// <summary>
	/// No change callback is needed, because highlighted runs bind to this property and follow it
	/// directly.
	/// </summary>
	public static readonly DependencyProperty HighlightBrushProperty = DependencyProperty.Register(ResourceStringTable.GetString(105086393), typeof(Brush), typeof(HighlightedTextBlock), new PropertyMetadata(Brushes.Yellow));

	private static void OnSourceTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
	{
		((HighlightedTextBlock)sender).UpdateInlines();
	}

	private static void OnQueriesTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
	{
		((HighlightedTextBlock)sender).UpdateInlines();
	}

	public string SourceText
	{
		get
		{
			return (string)GetValue(SourceTextProperty);
		}
		set
		{
			SetValue(SourceTextProperty, value);
		}
	}

	public string QueriesText
	{
		get
		{
			return (string)GetValue(QueriesTextProperty);
		}
		set
		{
			SetValue(QueriesTextProperty, value);
		}
	}

	public Brush HighlightBrush
	{
		get
		{
			return (Brush)GetValue(HighlightBrushProperty);
		}
		set
		{
			SetValue(HighlightBrushProperty, value);
		}
	}

	private void UpdateInlines()
	{
		string source;
		// Clearing first means an empty SourceText leaves the block blank rather than showing
		// stale runs.
		base.Inlines.Clear();
		if (string.IsNullOrEmpty(SourceText))
		{
			return;
		}
		if (string.IsNullOrEmpty(QueriesText))
		{
			base.Inlines.Add(SourceText);
			return;
		}
		source = SourceText;
		// Only the space character splits words; runs of spaces give no empty queries, and
		// Distinct keeps a repeated word from being searched twice.
		IEnumerable<string> queries = QueriesText.Split(new char[1]
		{
			' '
		}, StringSplitOptions.RemoveEmptyEntries).Distinct();
		Func<string, IEnumerable<MatchSpan>> findMatches = (string query) => FindMatches(source, query);
		Func<string, MatchSpan, MatchSpan> selectSpan = (string _, MatchSpan span) => span;
		// Example: source "banana" with queries "an na" gives [1,3),[3,5) and [2,4),[4,6), which
		// merge to [1,6), so "b" is plain and "anana" is highlighted.
		List<MatchSpan> spans = MergeSpans(queries.SelectMany(findMatches, selectSpan).ToList());
		IEnumerable<Segment> segments = SplitSegments(source, spans);
		base.Inlines.AddRange(CreateRuns(segments));
	}

	private IEnumerable CreateRuns(IEnumerable<Segment> segments)
	{
		return segments.Select(CreateRun);
	}

	private Run CreateHighlightedRun(string text)
	{
		Run run = new Run(text);
		// The path is looked up with the same resource id used to register HighlightBrushProperty,
		// and the OneWay binding to this control keeps the run's background in step with it.
		run.SetBinding(TextElement.BackgroundProperty, new Binding
		{
			Source = this,
			Path = new PropertyPath(ResourceStringTable.GetString(105086393)),
			Mode = BindingMode.OneWay
		});
		return run;
	}

	/// <summary>
	/// Relies on spans being sorted and non-touching, as MergeSpans returns them, so every
	/// substring length is positive and segments alternate plain and matched.
	/// </summary>
	private static IEnumerable<Segment> SplitSegments(string text, List<MatchSpan> spans)
	{
		if (string.IsNullOrEmpty(text))
		{
			yield break;
		}
		Segment segment;
		if (spans == null || spans.Count == 0)
		{
			segment = default(Segment);
			segment.Text = text;
			segment.SetMatch(false);
			yield return segment;
			yield break;
		}
		MatchSpan first = spans.First();
		int start = first.Start();
		int end = first.End();
		if (start > 0)
		{
			segment = default(Segment);
			segment.Text = text.Substring(0, start);
			segment.SetMatch(false);
			yield return segment;
		}
		segment = default(Segment);
		segment.Text = text.Substring(start, end - start);
		segment.SetMatch(true);
		yield return segment;
		int position = end;
		foreach (MatchSpan span in spans.Skip(1))
		{
			int spanStart = span.Start();
			int spanEnd = span.End();
			segment = default(Segment);
			// This gap is never empty, because spans that touch or overlap were already merged.
			segment.Text = text.Substring(position, spanStart - position);
			segment.SetMatch(false);
			yield return segment;
			segment = default(Segment);
			segment.Text = text.Substring(spanStart, spanEnd - spanStart);
			segment.SetMatch(true);
			yield return segment;
			position = spanEnd;
		}
		if (position < text.Length)
		{
			segment = default(Segment);
			segment.Text = text.Substring(position);
			segment.SetMatch(false);
			yield return segment;
		}
	}

	/// <summary>
	/// Sorts the caller's list in place by start and then end, then sweeps it once to join
	/// overlapping or touching ranges.
	/// </summary>
	private static List<MatchSpan> MergeSpans(List<MatchSpan> spans)
	{
		if (spans == null || spans.Count == 0)
		{
			return new List<MatchSpan>();
		}
		spans.Sort(delegate(MatchSpan left, MatchSpan right)
		{
			if (left.Start() == right.Start())
			{
				return left.End() - right.End();
			}
			return left.Start() - right.Start();
		});
		int end;
		int start;
		List<MatchSpan> merged;
		int spanEnd;
		int spanStart;
		MatchSpan item;
		MatchSpan first = spans[0];
		start = first.Start();
		end = first.End();
		merged = new List<MatchSpan>();
		foreach (MatchSpan span in spans.Skip(1))
		{
			spanStart = span.Start();
			spanEnd = span.End();
			// Using <= also joins touching spans: [0,2) and [2,4) become [0,4).
			if (spanStart <= end)
			{
				if (end < spanEnd)
				{
					end = spanEnd;
				}
			}
			else
			{
				item = default(MatchSpan);
				item.SetStart(start);
				item.SetEnd(end);
				merged.Add(item);
				start = spanStart;
				end = spanEnd;
			}
		}
		// The range still open after the loop is added here, so the result always has at least one
		// span.
		item = default(MatchSpan);
		item.SetStart(start);
		item.SetEnd(end);
		merged.Add(item);
		return merged;
	}

	/// <summary>
	/// Yields half-open [start,end) spans of each case-insensitive occurrence under the current
	/// culture.
	/// </summary>
	private static IEnumerable<MatchSpan> FindMatches(string source, string pattern)
	{
		if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(pattern))
		{
			yield break;
		}
		int position = 0;
		while (position < source.Length)
		{
			int index = source.IndexOf(pattern, position, StringComparison.CurrentCultureIgnoreCase);
			if (index == -1)
			{
				yield break;
			}
			// The search resumes after the whole match, so overlapping hits are skipped: "aa" in
			// "aaa" yields only [0,2).
			position = index + pattern.Length;
			MatchSpan span = default(MatchSpan);
			span.SetStart(index);
			span.SetEnd(position);
			yield return span;
		}
	}

	private Run CreateRun(Segment segment)
	{
		if (!segment.IsMatch())
		{
			return new Run(segment.Text);
		}
		return CreateHighlightedRun(segment.Text);
	}

	/// <summary>
	/// Start is inclusive and End exclusive.
	/// </summary>
	private struct MatchSpan
	{
		private int start;

		private int end;

		public readonly int Start()
		{
			return start;
		}

		public void SetStart(int value)
		{
			start = value;
		}

		public readonly int End()
		{
			return end;
		}

		public void SetEnd(int value)
		{
			end = value;
		}
	}

	private struct Segment
	{
		private string text;

		private bool isMatch;

		public string Text
		{
			readonly get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		public readonly bool IsMatch()
		{
			return isMatch;
		}

		public void SetMatch(bool value)
		{
			isMatch = value;
		}
	}
}
