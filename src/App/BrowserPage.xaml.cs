/*
 * Hosts a WebView2 above mode and filter controls, routing events to the TrainersView that
 * markup creates as data context. The constructor hands that model the page; selection handlers
 * run a search command only when it can execute, and unloading reloads the view before detaching
 * filters.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App;

public sealed partial class BrowserPage : Page
{
  public BrowserPage()
  {
    InitializeComponent();
    ((TrainersView) DataContext).libraryView = this;
  }
  private void OnSelectionChanged(object sender, ValueEventArgs<string> e) { if (((TrainersView) DataContext).StartSearchCommand.CanExecute(null)) ((TrainersView) DataContext).StartSearchCommand.Execute(null); }
  private void OnDataGridQueueSelectionChanged(object sender, ValueEventArgs<string> e) { if (((TrainersView) DataContext).StartTrainerQueueSearchCommand.CanExecute(null)) ((TrainersView) DataContext).StartTrainerQueueSearchCommand.Execute(null); }
  private async void OnFilterByTrainerTypeChanged(object sender, RoutedEventArgs arguments)
  {
    await ConverterLoaders.TryGetGuidValueAsync(ClassIdentifiers.GuidSecond, "TrainerModeNotice", DialogChoice.Ok, null);
  }

  private async void Reload()
  {
    // Any exception, such as CoreWebView2 still being null before initialization, is discarded so
    // OnUnloaded still reaches DetachFilters.
    try
    {
      Chat.CoreWebView2.Reload();
    }
    catch (Exception) { }
  }

  private void OnUnloaded(object sender, RoutedEventArgs e)
  {
    Reload();
    ((TrainersView) DataContext).DetachFilters();
  }
  private void OnWebViewInitialized(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
  {
    if (!e.IsSuccess)
      return;
    Chat.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
    Chat.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
  }
}
