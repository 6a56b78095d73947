/*
 * Base of the firmware table readers: holds the raw bytes of one table, read on first use through
 * GetSystemFirmwareTable (provider and table id) or handed over ready, and marshals packed structs
 * out of them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

public abstract class ContentBlock
{
    private readonly FirmwareNativeMethods.FirmwareTableProvider provider;

    private readonly uint tableId;

    private byte[] data;

    protected ContentBlock(FirmwareNativeMethods.FirmwareTableProvider provider, uint tableId)
    {
        this.provider = provider;
        this.tableId = tableId;
    }

    protected ContentBlock(byte[] data)
    {
        this.data = data;
    }

    /// <summary>
    /// The table's bytes; the first call reads them from the firmware when none were given.
    /// </summary>
    protected byte[] GetData()
    {
        if (data == null)
        {
            data = ReadFirmwareTable(provider, tableId);
        }
        return data;
    }

    /// <summary>
    /// Marshals a packed struct from bytes at offset; bytes missing at the end of the data read as
    /// zero.
    /// </summary>
    protected static T ReadStructure<T>(byte[] bytes, int offset) where T : struct
    {
        int size = Marshal.SizeOf<T>();
        byte[] padded = new byte[size];
        Array.Copy(bytes, offset, padded, 0, Math.Max(0, Math.Min(size, bytes.Length - offset)));
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try
        {
            Marshal.Copy(padded, 0, buffer, size);
            return Marshal.PtrToStructure<T>(buffer);
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }

    private static byte[] ReadFirmwareTable(FirmwareNativeMethods.FirmwareTableProvider provider, uint tableId)
    {
        // The first call with no buffer returns the size the table needs.
        uint size = FirmwareNativeMethods.GetSystemFirmwareTable(provider, tableId, IntPtr.Zero, 0u);
        if (size == 0)
        {
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }
        IntPtr buffer = Marshal.AllocHGlobal((int)size);
        try
        {
            uint read = FirmwareNativeMethods.GetSystemFirmwareTable(provider, tableId, buffer, size);
            if (read == 0 || read > size)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            byte[] result = new byte[read];
            Marshal.Copy(buffer, result, 0, (int)read);
            return result;
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }
}
