using System;
using HandyControl.Tools.Interop;

internal sealed class NativeResourceHolder : DisposableEventSource
{
    private readonly BitmapHandle bitmap;
    internal InteropValues.BlendFunction interopValues;
    private readonly IntPtr primaryHandle;
    private readonly IntPtr secondaryHandle;
    private readonly IntPtr tertiaryHandle;

    /// <summary>
    /// Each step returns early if the handle it just obtained is zero. When that happens, later
    /// handles stay zero and the bitmap stays null, and IsReady reports the holder as not usable.
    /// </summary>
    internal NativeResourceHolder(int width, int height)
    {
        // GetDC with a zero window handle returns the device context of the whole screen.
        primaryHandle = NativeMethods.GetDC(IntPtr.Zero);
        if (GetPrimaryHandle() == IntPtr.Zero)
        {
            return;
        }

        secondaryHandle = NativeMethods.CreateCompatibleDC(GetPrimaryHandle());
        if (GetSecondaryHandle() == IntPtr.Zero)
        {
            return;
        }

        tertiaryHandle = NativeMethods.CreateCompatibleDC(GetPrimaryHandle());
        if (GetTertiaryHandle() == IntPtr.Zero)
        {
            return;
        }

        // Win32 BLENDFUNCTION values: AC_SRC_OVER with AC_SRC_ALPHA and constant alpha 255 mean
        // per-pixel source alpha at full overall opacity.
        interopValues.BlendOp = 0;
        interopValues.BlendFlags = 0;
        interopValues.SourceConstantAlpha = 255;
        interopValues.AlphaFormat = 1;
        bitmap = new BitmapHandle(GetPrimaryHandle(), width, height);
        // Only the secondary context gets the bitmap selected into it; the tertiary context has no
        // object selected here.
        NativeMethods.SelectObject(GetSecondaryHandle(), bitmap.GetDibHandle());
    }

    internal bool IsReady()
    {
        if (GetPrimaryHandle() == IntPtr.Zero)
        {
            return false;
        }

        if (GetSecondaryHandle() == IntPtr.Zero)
        {
            return false;
        }

        if (GetTertiaryHandle() == IntPtr.Zero)
        {
            return false;
        }

        return bitmap != null;
    }

    internal IntPtr GetPrimaryHandle()
    {
        return primaryHandle;
    }

    internal IntPtr GetSecondaryHandle()
    {
        return secondaryHandle;
    }

    internal IntPtr GetTertiaryHandle()
    {
        return tertiaryHandle;
    }

    /// <summary>
    /// Reads from the bitmap, which exists only when IsReady returns true.
    /// </summary>
    internal int GetWidth()
    {
        return bitmap.GetWidth();
    }

    internal int GetHeight()
    {
        return bitmap.GetHeight();
    }

    protected override void OnDisposing()
    {
        bitmap.Dispose();
    }

    /// <summary>
    /// The screen context came from GetDC, so it is released with ReleaseDC. The two memory
    /// contexts came from CreateCompatibleDC and are deleted with DeleteDC.
    /// </summary>
    protected override void OnDisposed()
    {
        if (GetPrimaryHandle() != IntPtr.Zero)
        {
            NativeMethods.ReleaseDC(IntPtr.Zero, GetPrimaryHandle());
        }

        if (GetSecondaryHandle() != IntPtr.Zero)
        {
            NativeMethods.DeleteDC(GetSecondaryHandle());
        }

        if (GetTertiaryHandle() != IntPtr.Zero)
        {
            NativeMethods.DeleteDC(GetTertiaryHandle());
        }
    }
}
