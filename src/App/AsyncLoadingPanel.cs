/*
 * Adds an ExpandableView for the given index to the named host panel, polling every 100
 * milliseconds from construction until that panel and its Children collection exist.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace App
{
  public sealed partial class AsyncLoadingPanel : Border
  {
    public AsyncLoadingPanel(int index)
    {
      this.InitializeComponent();
      this.LoadChild(index);
    }

    private async void LoadChild(int index)
    {
      while (this.hostPanel == null || this.hostPanel.Children == null)
        await Task.Delay(100);
      this.hostPanel.Children.Add((UIElement) new ExpandableView(index, true));
    }
  }
}
