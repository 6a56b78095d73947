/*
 * Two attached boolean behaviours. AutoTooltip, set on a TextBlock, checks the text's width now
 * and after every resize, and shows the full text as a tooltip when it looks cut off, clearing it
 * otherwise. SelectTextOnFocus, set on a ValidatedTextBox, selects all text when keyboard focus
 * arrives. It also focuses an unfocused box on a left mouse press and swallows that press. Turning
 * a behaviour on subscribes its handlers and turning it off removes them. The handler delegates
 * are created once and shared by every element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App;

public sealed class TextBlockBehaviors
{
	/// <summary>
	/// Delegates created on first use and reused for every add and remove, so unsubscribing passes
	/// the same instance that was subscribed.
	/// </summary>
	private static class Handlers
	{
		public static SizeChangedEventHandler TooltipSizeChangedHandler;

		public static KeyboardFocusChangedEventHandler KeyboardFocusChangedHandler;

		public static MouseButtonEventHandler PreviewMouseDownHandler;
	}

	public static readonly DependencyProperty AutoTooltipProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105082576), typeof(bool), typeof(TextBlockBehaviors), new PropertyMetadata(DefaultValues.BoxedFalse, OnAutoTooltipChanged));

	public static readonly DependencyProperty SelectTextOnFocusProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105082598), typeof(bool), typeof(TextBlockBehaviors), new PropertyMetadata(DefaultValues.BoxedFalse, OnSelectTextOnFocusChanged));

	private static void OnAutoTooltipChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
	{
		TextBlock textBlock = element as TextBlock;
		// Any other element type is ignored silently, so setting the property on it has no effect.
		if (textBlock == null)
		{
			return;
		}
		if ((bool)e.NewValue)
		{
			// Sets the tooltip straight away instead of waiting for the next size change.
			UpdateTooltip(textBlock);
			textBlock.SizeChanged += Handlers.TooltipSizeChangedHandler ?? (Handlers.TooltipSizeChangedHandler = OnTextBlockSizeChanged);
		}
		else
		{
			textBlock.SizeChanged -= Handlers.TooltipSizeChangedHandler ?? (Handlers.TooltipSizeChangedHandler = OnTextBlockSizeChanged);
		}
	}

	public static void SetAutoTooltip(DependencyObject element, bool value)
	{
		element.SetValue(AutoTooltipProperty, DefaultValues.Box(value));
	}

	public static bool GetAutoTooltip(DependencyObject element)
	{
		return (bool)element.GetValue(AutoTooltipProperty);
	}

	private static void OnTextBlockSizeChanged(object sender, SizeChangedEventArgs e)
	{
		TextBlock textBlock = sender as TextBlock;
		if (textBlock != null)
		{
			UpdateTooltip(textBlock);
		}
	}

	private static void UpdateTooltip(TextBlock textBlock)
	{
		// Measuring with unlimited space makes DesiredSize the width the text needs without
		// clipping, plus margins, which are subtracted next.
		textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
		Thickness margin = textBlock.Margin;
		double availableWidth = textBlock.DesiredSize.Width - margin.Left - margin.Right;
		// The text counts as cut off if the rendered width is above the needed width, the actual
		// width is below it, or the formatted text width differs from it by more than 1. For
		// example, needed 120 and actual 90 gives a tooltip.
		if (textBlock.RenderSize.Width > availableWidth || textBlock.ActualWidth < availableWidth || Math.Abs(MeasureTextWidth(textBlock) - availableWidth) > 1.0)
		{
			ToolTipService.SetToolTip(textBlock, textBlock.Text);
			return;
		}
		ToolTipService.SetToolTip(textBlock, null);
	}

	private static double MeasureTextWidth(TextBlock textBlock)
	{
		// Trailing whitespace is included, so trailing spaces count toward the width compared
		// above.
		return FormattedTextFactory.CreateFormattedText(textBlock.Text, textBlock.FlowDirection, new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch), textBlock.FontSize).WidthIncludingTrailingWhitespace;
	}

	private static void OnSelectTextOnFocusChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
	{
		ValidatedTextBox textBox = element as ValidatedTextBox;
		if (textBox == null)
		{
			return;
		}
		// Reading the value as bool? means a null or non-bool value counts as off instead of
		// throwing.
		bool? isEnabled = e.NewValue as bool?;
		if (isEnabled.GetValueOrDefault(false))
		{
			textBox.GotKeyboardFocus += Handlers.KeyboardFocusChangedHandler ?? (Handlers.KeyboardFocusChangedHandler = OnGotKeyboardFocus);
			textBox.PreviewMouseLeftButtonDown += Handlers.PreviewMouseDownHandler ?? (Handlers.PreviewMouseDownHandler = OnPreviewMouseLeftButtonDown);
		}
		else
		{
			textBox.GotKeyboardFocus -= Handlers.KeyboardFocusChangedHandler ?? (Handlers.KeyboardFocusChangedHandler = OnGotKeyboardFocus);
			textBox.PreviewMouseLeftButtonDown -= Handlers.PreviewMouseDownHandler ?? (Handlers.PreviewMouseDownHandler = OnPreviewMouseLeftButtonDown);
		}
	}

	private static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		// The press can land on an inner part of the box's template, so the visual tree is walked
		// up to the owning ValidatedTextBox.
		DependencyObject dependencyObject = FindTextBox(e.OriginalSource);
		if (dependencyObject == null)
		{
			return;
		}
		ValidatedTextBox textBox = (ValidatedTextBox)dependencyObject;
		// Only an unfocused box is focused and the press marked handled, so the click cannot move
		// the caret and undo the selection made on focus. Presses in a box that already has focus
		// pass through unchanged.
		if (!textBox.IsKeyboardFocusWithin)
		{
			textBox.Focus();
			e.Handled = true;
		}
	}

	private static DependencyObject FindTextBox(object source)
	{
		DependencyObject dependencyObject = source as UIElement;
		// Stops at the first ValidatedTextBox ancestor, or yields null at the root. A source that
		// is not a UIElement yields null at once.
		while (dependencyObject != null && !(dependencyObject is ValidatedTextBox))
		{
			dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
		}
		return dependencyObject;
	}

	private static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
	{
		// Checking OriginalSource means focus that reaches the box only by bubbling up from a
		// child element does not select the text.
		ValidatedTextBox textBox = e.OriginalSource as ValidatedTextBox;
		if (textBox != null)
		{
			textBox.SelectAll();
		}
	}

	[AttachedPropertyBrowsableForChildren(IncludeDescendants = false)]
	[AttachedPropertyBrowsableForType(typeof(ValidatedTextBox))]
	public static bool GetSelectTextOnFocus(DependencyObject element)
	{
		return (bool)element.GetValue(SelectTextOnFocusProperty);
	}

	public static void SetSelectTextOnFocus(DependencyObject element, bool value)
	{
		element.SetValue(SelectTextOnFocusProperty, value);
	}
}
