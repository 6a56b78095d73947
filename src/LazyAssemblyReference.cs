/*
 * Holds an id, path and label for a file, and reads its bytes into a PeImageReader only when
 * Image.Value is first used, so any file error surfaces there.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

[SuppressMessage("ReSharper", "LocalizableElement")]
internal sealed class LazyAssemblyReference
{
    internal LazyAssemblyReference(long id, string path, string label)
    {
        this.Id = id;
        this.Path = path;
        this.Label = label;
        this.Image = new Lazy<PeImageReader>(() => new PeImageReader(File.ReadAllBytes(path), true));
    }

    internal readonly long Id;
    internal readonly string Path;
    internal readonly string Label;
    internal readonly Lazy<PeImageReader> Image;
}
