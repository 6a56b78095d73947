#region

using System.Windows;
using System.Windows.Controls;

#endregion

// ReSharper disable RedundantNameQualifier

namespace App;

public sealed partial class AboutWindow:Page{private bool hasLoaded;public AboutWindow(GameTrainerViewModel viewModel){DataContext=viewModel;InitializeComponent();}private void OnLoaded(object _,RoutedEventArgs __){if(hasLoaded)return;hasLoaded=true;((GameTrainerViewModel)DataContext).ChooseDistribution();}}
