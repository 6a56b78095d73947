/*
 * Where ItemCollection5's table comes from, and ParseTables: the raw SMBIOS data that
 * GetSystemFirmwareTable returns for 'RSMB' is an 8-byte version header followed by the structure
 * table. Each structure is a formatted area (its header's Length bytes) and then a string set of
 * zero-terminated strings closed by one more zero (two zeros when it has no strings). Structures of
 * a type with an entry in Parsers become records; the end-of-table structure (type 127) stops the
 * walk.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using App;

public sealed partial class ItemCollection5
{
    /// <summary>
    /// Reads the raw SMBIOS table from the firmware on first use.
    /// </summary>
    public ItemCollection5() : base(FirmwareNativeMethods.FirmwareTableProvider.Rsmb, 0u)
    {
    }

    public ItemCollection5(byte[] rawTable) : base(rawTable)
    {
    }

    private void ParseTables()
    {
        byte[] data = GetData();
        SmbiosTables.SmbiosVersionInfo version = ReadStructure<SmbiosTables.SmbiosVersionInfo>(data, 0);
        int offset = Marshal.SizeOf<SmbiosTables.SmbiosVersionInfo>();
        int end = (int)Math.Min((long)data.Length, offset + (long)version.Length);
        List<FrameReader> records = new List<FrameReader>();
        while (offset + 4 <= end)
        {
            SmbiosTables.TableType type = (SmbiosTables.TableType)data[offset];
            int length = data[offset + 1];
            if (length < 4 || offset + length > end)
            {
                break;
            }
            byte[] formatted = new byte[length];
            Array.Copy(data, offset, formatted, 0, length);
            int position = offset + length;
            List<string> strings = new List<string>();
            while (position < end && data[position] != 0)
            {
                int start = position;
                while (position < end && data[position] != 0)
                {
                    position++;
                }
                strings.Add(Encoding.UTF8.GetString(data, start, position - start));
                position++;
            }
            position += strings.Count == 0 ? 2 : 1;
            if (type == SmbiosTables.TableType.EndOfTable)
            {
                break;
            }
            if (Parsers.TryGetValue(type, out FrameReader.ParserActivator activator))
            {
                records.Add(activator.Create(formatted, strings.ToArray()));
            }
            offset = position;
        }
        header = version;
        items = records;
    }
}
