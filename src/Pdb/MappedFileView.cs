using System;
using System.IO;
using System.IO.MemoryMappedFiles;

/// <summary>
/// A symbol file mapped into memory for reading; disposing it unmaps the file.
/// </summary>
public sealed class MappedFileView : IDisposable
{
    private readonly MemoryMappedFile file;
    private readonly MemoryMappedViewStream view;

    public MappedFileView(string path)
    {
        file = MemoryMappedFile.CreateFromFile(path, FileMode.Open, null, 0, MemoryMappedFileAccess.Read);
        view = file.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
    }

    /// <summary>
    /// A copy of the whole file.
    /// </summary>
    public byte[] ReadAll()
    {
        byte[] bytes = new byte[view.Length];
        view.Position = 0;
        view.ReadExactly(bytes);
        return bytes;
    }

    public void Dispose()
    {
        view.Dispose();
        file.Dispose();
    }
}
