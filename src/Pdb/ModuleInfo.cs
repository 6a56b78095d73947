using System.IO;

/// <summary>
/// A module loaded in the target process: its file and where it is loaded.
/// </summary>
public sealed class ModuleInfo
{
    private readonly long baseAddress;

    public ModuleInfo(string filePath, long baseAddress)
    {
        FilePath = filePath;
        this.baseAddress = baseAddress;
    }

    public string FilePath { get; }

    /// <summary>
    /// The file name without its extension.
    /// </summary>
    public string GetName()
    {
        return Path.GetFileNameWithoutExtension(FilePath);
    }

    public long GetBaseAddress()
    {
        return baseAddress;
    }
}
