/*
 * Shows content under a triangle pointer that slides to sit under a chosen column, above a content
 * area whose height animates open or closed. Template parts are found in OnApplyTemplate; a column
 * move requested before that is stored in the pending fields and replayed there. Opening targets
 * ManualHeight when it is positive and ContentHeight otherwise, and closing targets zero. While a
 * height animation runs, the content-visible flag stays false until the Completed handler restores
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace App
{
  [TemplatePart(Name = "PART_Triangle", Type = typeof (FrameworkElement))]
  [TemplatePart(Name = "PART_Content", Type = typeof (FrameworkElement))]
  internal sealed class CollapsiblePanel : ContentControl
  {
    private FrameworkElement triangle;
    private FrameworkElement content;
    /// <summary>
    /// Set when a column move arrived before the template parts existed; OnApplyTemplate clears it
    /// after replaying.
    /// </summary>
    private bool expanded;
    private bool contentVisible = true;
    private int pendingIndex;
    private int pendingCount;
    private double pendingItemWidth;
    private bool isOpen;
    internal static readonly DependencyProperty ManualHeightProperty = DependencyProperty.Register(ResourceStringTable.GetString(105073414), typeof (double), typeof (CollapsiblePanel), new PropertyMetadata(DefaultValues.DoubleDefault), new ValidateValueCallback(ValueValidators.IsValidLength));
    public static readonly DependencyProperty ContentHeightProperty = DependencyProperty.Register(ResourceStringTable.GetString(105073429), typeof (double), typeof (CollapsiblePanel), new PropertyMetadata(DefaultValues.DoubleDefault), new ValidateValueCallback(ValueValidators.IsValidLength));

    public CollapsiblePanel()
    {
    }

    internal bool GetExpanded() => this.expanded;

    internal void SetExpanded(bool value) => this.expanded = value;

    internal bool GetContentVisible() => this.contentVisible;

    internal void SetContentVisible(bool value) => this.contentVisible = value;

    internal bool GetIsOpen() => this.isOpen;

    internal void SetIsOpen(bool value)
    {
      // Repeating the current value does nothing, so no animation restarts.
      if (this.isOpen == value)
        return;
      this.isOpen = value;
      this.AnimateContent(value);
    }

    internal double ManualHeight
    {
      get => ((double?) this.GetValue(CollapsiblePanel.ManualHeightProperty)).GetValueOrDefault();
      set => this.SetValue(CollapsiblePanel.ManualHeightProperty, (object) value);
    }

    public double ContentHeight
    {
      get => ((double?) this.GetValue(CollapsiblePanel.ContentHeightProperty)).GetValueOrDefault();
      set => this.SetValue(CollapsiblePanel.ContentHeightProperty, (object) value);
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      this.triangle = this.GetTemplateChild(ResourceStringTable.GetString(105073449)) as FrameworkElement;
      this.content = this.GetTemplateChild(ResourceStringTable.GetString(105073469)) as FrameworkElement;
      // Replays the deferred column move and the current open state, since AnimateContent returned
      // early while content was null.
      if (!this.GetExpanded())
      {
        if (this.isOpen)
          this.AnimateContent(true);
        return;
      }
      this.triangle.BeginAnimation(FrameworkElement.MarginProperty, (AnimationTimeline) AnimationHelper.CreateThicknessAnimation(new Thickness(((double) this.pendingIndex % (double) this.pendingCount + 0.5) * this.pendingItemWidth - this.triangle.Width / 2.0, 0.0, 0.0, 0.0), 200.0));
      this.AnimateContent(this.isOpen);
      this.SetExpanded(false);
    }

    internal void AnimateToColumn(int index, int count, double itemWidth)
    {
      if (this.triangle == null)
      {
        this.pendingIndex = index;
        this.pendingCount = count;
        this.pendingItemWidth = itemWidth;
        this.SetExpanded(true);
      }
      else
      {
        // The left margin centres the triangle on column index modulo count: index 5, count 4,
        // width 80 and triangle 20 give (1 + 0.5) * 80 - 10 = 110.
        this.triangle.BeginAnimation(FrameworkElement.MarginProperty, (AnimationTimeline) AnimationHelper.CreateThicknessAnimation(new Thickness(((double) index % (double) count + 0.5) * itemWidth - this.triangle.Width / 2.0, 0.0, 0.0, 0.0), 200.0));
        if (!this.GetIsOpen())
          return;
        // While open, a positive ManualHeight that differs from ContentHeight wins; otherwise the
        // content resizes to ContentHeight.
        if (this.ManualHeight > 0.0 && !DoubleMath.IsApproxEqual(this.ManualHeight, this.ContentHeight))
          this.content.BeginAnimation(FrameworkElement.HeightProperty, (AnimationTimeline) AnimationHelper.CreateDoubleAnimation(this.ManualHeight, 200.0));
        else
          this.content.BeginAnimation(FrameworkElement.HeightProperty, (AnimationTimeline) AnimationHelper.CreateDoubleAnimation(this.ContentHeight, 200.0));
      }
    }

    private void AnimateContent(bool open)
    {
      // Before the template is applied there is nothing to animate, but SetIsOpen has already
      // recorded the open state.
      if (this.content == null)
        return;
      DoubleAnimation animation = AnimationHelper.CreateDoubleAnimation(open ? (this.ManualHeight > 0.0 ? this.ManualHeight : this.ContentHeight) : 0.0, 200.0);
      VisualHelper.SetVisible((UIElement) this.triangle, false);
      VisualHelper.SetVisible((UIElement) this, true);
      ((Timeline) animation).Completed += new EventHandler(this.OnContentAnimationCompleted);
      // Cleared for the whole animation and set again only in the Completed handler.
      this.SetContentVisible(false);
      this.content.BeginAnimation(FrameworkElement.HeightProperty, (AnimationTimeline) animation);
    }

    private void OnContentAnimationCompleted(object sender, EventArgs e)
    {
      this.SetContentVisible(true);
      // Reads the open state at completion, so a toggle during the animation decides the outcome;
      // the triangle is shown again only when open.
      VisualHelper.SetVisible((UIElement) this, this.GetIsOpen());
      if (!this.GetIsOpen())
        return;
      VisualHelper.SetVisible((UIElement) this.triangle, true);
    }
  }
}
