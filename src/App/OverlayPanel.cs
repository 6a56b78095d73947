/*
 * OverlayPanel stacks every child over the same full area.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App
{
	public sealed class OverlayPanel : Panel
	{
		/// <summary>
		/// The desired size is the largest width and largest height over all children. Children of
		/// 100x20 and 40x60 give 100x60.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			Size result = default(Size);
			foreach (UIElement item in InternalChildren)
			{
				UIElement uIElement = item;
				if (uIElement == null)
				{
					continue;
				}
				uIElement.Measure(availableSize);
				result.Width = Math.Max(result.Width, uIElement.DesiredSize.Width);
				result.Height = Math.Max(result.Height, uIElement.DesiredSize.Height);
			}
			return result;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (UIElement item in InternalChildren)
			{
				UIElement uIElement = item;
				if (uIElement == null)
				{
					continue;
				}
				// Every child gets the whole final rectangle, so children overlap, and later
				// children in the collection draw over earlier ones.
				Rect finalRect = new Rect(finalSize);
				uIElement.Arrange(finalRect);
			}
			return finalSize;
		}
	}
}
