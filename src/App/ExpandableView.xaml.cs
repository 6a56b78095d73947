/*
 * Creates the entry's view model from type before loading the XAML, then applies the starting
 * expanded state.
 */
using System.Windows.Controls;

namespace App;

public sealed partial class ExpandableView : UserControl
{
    public ExpandableView(int type, bool isExpanded = false)
    {
        DataContext = new SteamGameViewModel(type);
        this.InitializeComponent();
        ((SteamGameViewModel)DataContext).IsExpanded = isExpanded;
    }
}
