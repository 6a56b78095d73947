/*
 * Backs the "submit a game" window: lists the running processes (ProcessScanner: largest memory
 * first) and, when one is picked, puts its executable name into the submission form (Search),
 * whose name check and submit command take it from there.
 */
using System;
using System.IO;
using System.Windows;

namespace App.Controls;

public sealed class ScanViewModel : ViewModelBase, IDisposable
{
    public ScanViewModel()
    {
        ProcessScanner.RefreshProcessesAsync(Processes);
    }

    /// <summary>The window that shows this list; set by the window after it is built.</summary>
    public Window OwnerWindow { get; set; }

    public ItemCollection4<ProcessInfo> Processes { get; } = new();

    public GameSearchViewModel Search { get; } = new();

    public RelayCommand RefreshCommand => new(_ => ProcessScanner.RefreshProcessesAsync(Processes), null);

    /// <summary>Puts the executable name of the process given (the one clicked) into the form.</summary>
    public RelayCommand SelectProcessCommand => new(process => Search.GameName = ExecutableName((ProcessInfo)process), process => process is ProcessInfo);

    /// <summary>The file name of the process's executable; its process name plus ".exe" when the path could not be read.</summary>
    private static string ExecutableName(ProcessInfo process)
    {
        return string.IsNullOrEmpty(process.Path) ? process.Name + ".exe" : Path.GetFileName(process.Path);
    }

    public void Dispose()
    {
        Processes.Clear();
        OwnerWindow = null;
    }
}
