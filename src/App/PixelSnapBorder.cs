/*
 * Measures as border thickness plus padding plus the child's desired size, and rounds the border
 * sides to the pixel grid when layout rounding is on.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App
{
  public sealed class PixelSnapBorder : Border
  {
    private bool skipMeasure;

    protected override Size MeasureOverride(Size constraint)
    {
      // A set flag makes one pass return the constraint unchanged and then clears itself.
      if (this.skipMeasure)
      {
        this.skipMeasure = false;
        return constraint;
      }
      UIElement child = this.Child;
      double num1;
      Thickness borderThickness = this.BorderThickness;
      Thickness padding = this.Padding;
      bool flag = this.UseLayoutRounding;
      if (flag)
      {
        double roundingScaleCoefficient = DpiScale.GetDpiX();
        num1 = DpiScale.GetDpiY();
        // Horizontal sides use the X coefficient and vertical sides the Y one; padding stays
        // unrounded.
        borderThickness = new Thickness(DpiScale.RoundToPixelGrid(borderThickness.Left, roundingScaleCoefficient), DpiScale.RoundToPixelGrid(borderThickness.Top, num1), DpiScale.RoundToPixelGrid(borderThickness.Right, roundingScaleCoefficient), DpiScale.RoundToPixelGrid(borderThickness.Bottom, num1));
      }
      Size margin1 = PixelSnapBorder.GetThicknessSize(borderThickness);
      Size margin2 = PixelSnapBorder.GetThicknessSize(padding);
      Size size;
      if (child != null)
      {
        Size needsClip = new Size(margin1.Width + margin2.Width, margin1.Height + margin2.Height);
        // Border 1 and padding 2 per side remove 6, so width 100 leaves 94 (never below zero) and
        // a desired 50 reports 56.
        Size availSize = new Size(Math.Max(0.0, constraint.Width - needsClip.Width), Math.Max(0.0, constraint.Height - needsClip.Height));
        child.Measure(availSize);
        size = new Size(child.DesiredSize.Width + needsClip.Width, child.DesiredSize.Height + needsClip.Height);
      }
      else
        size = new Size(margin1.Width + margin2.Width, margin1.Height + margin2.Height);
      return size;
    }

    private static Size GetThicknessSize(Thickness thickness) => new Size(thickness.Left + thickness.Right, thickness.Top + thickness.Bottom);
  }
}
