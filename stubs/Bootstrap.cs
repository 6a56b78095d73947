/*
 * Stand-in for the vendor keyboard lighting SDK (its runtime and device cannot be had here). It
 * reports the SDK as not installed and finds no device: Start fails with "device not connected",
 * nothing is ever loaded, and there is no keyboard session to light.
 */
using System;
using System.Collections.Generic;

internal static class Bootstrap
{
    private static BootstrapSession session;

    /// <summary>Whether the SDK's runtime is installed on this machine; never here.</summary>
    public static bool CheckInstalled() => false;

    /// <summary>Starts the link to the SDK; with no device it fails.</summary>
    public static void Start()
    {
        throw new BridgeException(ResultCode.ERROR_DEVICE_NOT_CONNECTED);
    }

    public static bool IsLoaded() => session != null;

    /// <summary>The lit keyboard while the link is loaded, else null.</summary>
    public static BootstrapSession GetSession() => session;

    /// <summary>Closes the link.</summary>
    public static void Reset()
    {
        session = null;
    }
}

/// <summary>
/// A keyboard of the SDK: the colour of each key, sent to the device by Update.
/// </summary>
internal sealed class BootstrapSession
{
    private readonly Dictionary<ReferenceKey, KeyAction> keys = new Dictionary<ReferenceKey, KeyAction>();

    public KeyAction this[ReferenceKey key]
    {
        get => keys.TryGetValue(key, out var value) ? value : default;
        set => keys[key] = value;
    }

    /// <summary>Sends the key colours; there is no device to send them to.</summary>
    public void Update()
    {
    }
}

/// <summary>
/// A failed SDK call, with the SDK's result code.
/// </summary>
internal sealed class BridgeException : Exception
{
    private readonly ResultCode inner;

    public BridgeException(ResultCode inner)
        : base(inner.ToString())
    {
        this.inner = inner;
    }

    public ResultCode GetInner() => inner;
}
