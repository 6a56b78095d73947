/*
 * Extends a content control with Description and Logo values of any type plus an attached
 * ShowEmpty flag, all kept in the dependency property store so they can be bound or styled.
 */
using System.Windows;
using System.Windows.Controls;

namespace App;

public sealed class InfoPanel : ContentControl
{
  public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(object), typeof(InfoPanel), new PropertyMetadata(null));
  public static readonly DependencyProperty LogoProperty = DependencyProperty.Register("Logo", typeof(object), typeof(InfoPanel), new PropertyMetadata(null));
  /// <summary>
  /// With Inherits set, ShowEmpty given on an ancestor reaches every descendant that sets none
  /// itself; the default is false.
  /// </summary>
  public static readonly DependencyProperty ShowEmptyProperty = DependencyProperty.RegisterAttached("ShowEmpty", typeof(bool), typeof(InfoPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

  public object Description
  {
    get { return GetValue(DescriptionProperty); }
    set { SetValue(DescriptionProperty, value); }
  }

  public object Logo
  {
    get { return GetValue(LogoProperty); }
    set { SetValue(LogoProperty, value); }
  }

  public static void SetShowEmpty(DependencyObject element, bool value) { element.SetValue(ShowEmptyProperty, value); }

  public static bool GetShowEmpty(DependencyObject element) { return (bool) element.GetValue(ShowEmptyProperty); }
}
