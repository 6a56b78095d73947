/*
 * Moves keyboard focus to the contained combo box once the border has loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace App
{
  public sealed partial class ComboFocusBorder : Border
  {
    public ComboFocusBorder() => this.InitializeComponent();

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      this.comboBox.Focus();
    }
  }
}
