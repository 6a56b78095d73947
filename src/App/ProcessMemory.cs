/*
 * Reads and writes single values in the attached process for the value editors. A value is text
 * in the form its ValueKind shows: decimal or hex digits, a float, binary digits for Bits, hex bytes
 * for ByteArray, plain text for the string kinds. An address may be followed through a chain of
 * pointer offsets first. Nothing is read or written while no process is attached.
 */
using System;
using System.Globalization;
using System.Text;

namespace App
{
    internal static class ProcessMemory
    {
        /// <summary>How a write treats the page it lands on.</summary>
        public enum OperationMode
        {
            /// <summary>Write as the page allows; a write to a read-only page fails.</summary>
            None,
            /// <summary>Make the page writable for the write when it is not, then restore it.</summary>
            Default,
        }

        /// <summary>
        /// The value at address as text. length is the byte count for ByteArray and the string
        /// kinds (a string ends at its first NUL). Unreadable memory gives the "??" text of an
        /// unknown byte.
        /// </summary>
        public static string ReadValue(ValueKind kind, long address, int length)
        {
            byte[] bytes = Read(address, GetSize(kind, length));
            if (bytes == null)
                return ResourceStringTable.GetString(105022124);
            switch (kind)
            {
                case ValueKind.Bits:
                    return Convert.ToString(BitConverter.ToInt32(bytes, 0), 2);
                case ValueKind.String:
                    return CutAtNul(Encoding.UTF8.GetString(bytes));
                case ValueKind.UnicodeString:
                    return CutAtNul(Encoding.Unicode.GetString(bytes));
                default:
                    return Convert.ToString(BytePatternUtilities.ReadValue(bytes, kind, 0), CultureInfo.CurrentCulture) ?? string.Empty;
            }
        }

        /// <summary>
        /// Writes text as a value of kind at address, after following offsets (hex pointer offsets
        /// separated by spaces or commas; empty for none). False when the text is no such value,
        /// no process is attached or the write fails.
        /// </summary>
        public static bool WriteValue(ValueKind kind, long address, string offsets, string value, OperationMode mode)
        {
            byte[] bytes = ToBytes(kind, value);
            if (bytes == null || bytes.Length == 0)
                return false;
            address = FollowOffsets(address, offsets);
            if (address == 0)
                return false;
            return Write(address, bytes, mode);
        }

        private static int GetSize(ValueKind kind, int length)
        {
            switch (kind)
            {
                case ValueKind.Byte:
                case ValueKind.ByteHex:
                case ValueKind.SByte:
                    return 1;
                case ValueKind.Int16:
                case ValueKind.Int16Hex:
                case ValueKind.UInt16:
                    return 2;
                case ValueKind.Int32:
                case ValueKind.Int32Hex:
                case ValueKind.UInt32:
                case ValueKind.Float:
                case ValueKind.Bits:
                    return 4;
                case ValueKind.Pointer:
                    return PointerSize();
                case ValueKind.ByteArray:
                case ValueKind.String:
                case ValueKind.UnicodeString:
                    return length;
                default:
                    return 8;
            }
        }

        private static int PointerSize()
        {
            return ProcessAnalyzer.Instance.TargetProcess?.Is32Bit == true ? 4 : 8;
        }

        private static string CutAtNul(string text)
        {
            int end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        /// <summary>The text as the bytes of a value of kind, or null when it is none.</summary>
        private static byte[] ToBytes(ValueKind kind, string text)
        {
            if (text == null)
                return null;
            string error = null;
            string hex = text.Trim();
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                hex = hex.Substring(2);
            try
            {
                switch (kind)
                {
                    case ValueKind.Byte:
                        return new[] { NumberParser.ParseByte(text, 0, 255, out error) }.OnlyIf(error);
                    case ValueKind.ByteHex:
                        return new[] { byte.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture) };
                    case ValueKind.SByte:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseSByte(text, -128, 127, out error)).OnlyIf(error);
                    case ValueKind.Int16:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseInt16(text, short.MinValue, short.MaxValue, out error)).OnlyIf(error);
                    case ValueKind.Int16Hex:
                        return BytePatternUtilities.GetBytes(short.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    case ValueKind.UInt16:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseUInt16(text, 0, ushort.MaxValue, out error)).OnlyIf(error);
                    case ValueKind.Int32:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseInt32(text, int.MinValue, int.MaxValue, out error)).OnlyIf(error);
                    case ValueKind.Int32Hex:
                        return BytePatternUtilities.GetBytes(int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    case ValueKind.UInt32:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseUInt32(text, 0u, uint.MaxValue, out error)).OnlyIf(error);
                    case ValueKind.Int64:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseInt64(text, long.MinValue, long.MaxValue, out error)).OnlyIf(error);
                    case ValueKind.Int64Hex:
                        return BytePatternUtilities.GetBytes(long.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    case ValueKind.UInt64:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseUInt64(text, 0ul, ulong.MaxValue, out error)).OnlyIf(error);
                    case ValueKind.Float:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseFloat(text, out error)).OnlyIf(error);
                    case ValueKind.Double:
                        return BytePatternUtilities.GetBytes(NumberParser.ParseDouble(text, out error)).OnlyIf(error);
                    case ValueKind.Bits:
                        return BytePatternUtilities.GetBytes(BitsParser.Parse(text).Value);
                    case ValueKind.ByteArray:
                        return BytePatternUtilities.ParseHexBytes(text);
                    case ValueKind.String:
                        return Encoding.UTF8.GetBytes(text);
                    case ValueKind.UnicodeString:
                        return Encoding.Unicode.GetBytes(text);
                    case ValueKind.Pointer:
                        long pointer = long.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                        return PointerSize() == 4 ? BytePatternUtilities.GetBytes((int)pointer) : BytePatternUtilities.GetBytes(pointer);
                }
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            return null;
        }

        private static byte[] OnlyIf(this byte[] bytes, string error)
        {
            return error == null ? bytes : null;
        }

        /// <summary>
        /// Reads the pointer at address and adds the first offset, and so on for each offset;
        /// 0 when a pointer cannot be read.
        /// </summary>
        private static long FollowOffsets(long address, string offsets)
        {
            if (string.IsNullOrWhiteSpace(offsets))
                return address;
            foreach (string part in offsets.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                byte[] pointer = Read(address, PointerSize());
                if (pointer == null)
                    return 0;
                long target = pointer.Length == 4 ? (uint)BitConverter.ToInt32(pointer, 0) : BitConverter.ToInt64(pointer, 0);
                address = target + ProcessAnalyzer.ParseHexAddress(part.TrimStart('+'));
            }
            return address;
        }

        private static unsafe byte[] Read(long address, int size)
        {
            if (size <= 0 || !ProcessAnalyzer.Instance.Attached)
                return null;
            var buffer = new byte[size];
            fixed (byte* data = buffer)
            {
                if (!NativeMethods2.ReadProcessMemory(ProcessAnalyzer.Instance.TargetProcess.NativeProcess.Handle, (nint)address, data, size, out nint read) || read != size)
                    return null;
            }
            return buffer;
        }

        private static unsafe bool Write(long address, byte[] bytes, OperationMode mode)
        {
            if (!ProcessAnalyzer.Instance.Attached)
                return false;
            nint process = ProcessAnalyzer.Instance.TargetProcess.NativeProcess.Handle;
            fixed (byte* data = bytes)
            {
                if (NativeMethods2.WriteProcessMemory(process, (nint)address, data, bytes.Length, out nint written) && written == bytes.Length)
                    return true;
                if (mode != OperationMode.Default)
                    return false;
                if (!NativeMethods2.VirtualProtectEx(process, (nint)address, bytes.Length, NativeMethods2.PageExecuteReadWrite, out uint oldProtect))
                    return false;
                bool done = NativeMethods2.WriteProcessMemory(process, (nint)address, data, bytes.Length, out written) && written == bytes.Length;
                NativeMethods2.VirtualProtectEx(process, (nint)address, bytes.Length, oldProtect, out _);
                return done;
            }
        }
    }
}
