/*
 * One running process as the process list shows it: the process, its id, main window title,
 * name, executable path and icon.
 */
using System.Diagnostics;
using System.Drawing;

public sealed class ProcessInfo
{
    public ProcessInfo(Process process, int id, string title, string name, string path, Bitmap icon)
    {
        Process = process;
        Id = id;
        Title = title;
        Name = name;
        Path = path;
        Icon = icon;
    }

    public Process Process { get; }

    public int Id { get; }

    public string Title { get; }

    public string Name { get; }

    public string Path { get; }

    public Bitmap Icon { get; }
}
