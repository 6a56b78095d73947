/*
 * The store identifiers of a started game's executable, read once when ProcessMonitor2 sees a
 * launcher start it. The six identifiers stand in the order of the store ids of a catalogue title
 * (GameTitle: steamID, gogID, ubisoftid, gamepassID, eaplayid, epicid). Only the store package
 * name can be read from what the program holds: GetPackageFullName on the process handle. For the
 * others nothing in the program says where in or beside the executable they are kept, so their
 * Has* answers false.
 */
using System;
using System.Text;

internal sealed class ResponseHeaders
{
    public ResponseHeaders(nint handle, string exePath)
    {
        // A process that is not a packaged store app answers APPMODEL_ERROR_NO_PACKAGE and keeps
        // the name empty.
        if (WindowsInterop.TryQueryString(handle, out StringBuilder packageFullName))
        {
            Text = packageFullName.ToString();
        }
    }

    /// <summary>The Steam app id: not read (nothing tells where the executable keeps it).</summary>
    public int Version { get; }

    /// <summary>The GOG id: not read (nothing tells where the executable keeps it).</summary>
    public string Subtype { get; }

    /// <summary>The Ubisoft id: not read (nothing tells where the executable keeps it).</summary>
    public string Token { get; }

    /// <summary>The store package full name of the process.</summary>
    public string Text { get; }

    /// <summary>The EA id: not read (nothing tells where the executable keeps it).</summary>
    public string Payload { get; }

    /// <summary>The Epic id: not read (nothing tells where the executable keeps it).</summary>
    public string Label { get; }

    public bool HasVersion() => false;

    public bool HasSubtype() => false;

    public bool HasToken() => false;

    public bool HasText() => !string.IsNullOrEmpty(Text);

    public bool HasPayload() => false;

    public bool HasLabel() => false;
}
