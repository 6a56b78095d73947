/*
 * Pins a byte array for the life of the instance, so its fixed address can be passed to Marshal
 * routines that read native structures and null-terminated strings at byte offsets. The address is
 * taken once in the constructor, and every reader adds its offset to it, so all reads must happen
 * before Dispose frees the pin. ReadStructWithRemainder copies a slice into a fresh zero-padded
 * array at least as long as the structure and pins that copy. It then reads the structure from the
 * copy's start and returns any bytes past the structure as the remainder. The static helpers pin a
 * caller's array only for a single string read. StructToBytes goes the other way, through
 * temporary unmanaged memory.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;

/// <summary>
/// Represents a managed byte array with marshaling.
/// </summary>
/// <remarks>A <see cref="PinnedBytes"/> contains a managed byte array that stays pinned
/// until the instance is disposed.</remarks>
[DefaultProperty("Length")] internal sealed class PinnedBytes : IDisposable {
    /// <summary>
    /// pinHandle keeps buffer from moving in memory; address points at its first byte and is only
    /// meaningful while the handle is allocated.
    /// </summary>
    GCHandle pinHandle; IntPtr address;
    /// <summary>
    /// The array is held by reference rather than copied, so changes the caller makes to it show up
    /// in later reads.
    /// </summary>
    readonly byte[] buffer;

    /// <summary>
    /// Initializes a new instance of the <see cref="PinnedBytes"/> class and pins
    /// <paramref name="data"/>.
    /// </summary>
    /// <remarks>
    /// This instance holds a reference to the provided <paramref name="data"/>
    /// array. Please keep that array unmodified during the lifetime of this
    /// <see cref="PinnedBytes"/> instance.
    /// </remarks>
    /// <param name="data">The byte array to pin.</param>
    [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
    public PinnedBytes(byte[] data) { buffer = data; pinHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned); address = pinHandle.AddrOfPinnedObject(); }
    byte[] GetData() { return buffer; }
    /// <summary>Gets the address of the pinned array.</summary>
    IntPtr GetAddress() { return address; }
    /// <summary>Gets the byte at the specified index.</summary>
    public byte this[uint index] => GetData()[index];
    /// <summary>Gets the length of the pinned array.</summary>
    public int GetLength() { return GetData().Length; }
    /// <summary>
    /// Converts data for use with unmanged code.
    /// </summary>
    /// <typeparam name="T">
    /// the <see cref="Type"/> of object to be cast.
    /// Usually a structure that has been marshaled from unmanaged code.
    /// </typeparam>
    /// <param name="offset">the inital position to fetch.</param>
    /// <param name="size">the actual size of the struct.</param>
    /// <returns>the reference of the struct.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when <paramref name="offset"/> plus the struct size is greater than the length
    /// of the buffer to read from.</exception>
    [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
    public T ReadStruct<T>(long offset, out int size) where T: struct { size = Marshal.SizeOf(typeof(T));
        // The check uses the marshaled size, so a structure starting at offset must end within the
        // buffer. For example, a 10-byte buffer and an 8-byte structure accept offsets 0 to 2.
        if (offset + size > GetData().Length) throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105009515));
        // ReadStructAt adds offset to the pinned address and lets Marshal.PtrToStructure build the
        // value from that memory.
        return (T)ReadStructAt(offset, typeof(T)); }
    /// <summary>
    /// Converts data from the current instance and creates a brand new one from unmanged code.
    /// </summary>
    /// <param name="byteChain">the type of the object to be parsed.</param>
    /// <param name="offset">the inital position to fetch.</param>
    /// <param name="size">the actual size of the struct.</param>
    /// <param name="remainder">the remaining size of the struct while reading the buffer.</param>
    /// <returns>the reference of the struct.</returns>
    public object ReadStructWithRemainder(Type byteChain, long offset, uint size, out byte[] remainder) { uint sx = (uint) Marshal.SizeOf(byteChain),
            sz = sx > size ? sx : size; byte[] to = new byte[sz]; Array.Copy(GetData(), offset, to, 0, size);
        using PinnedBytes sg = new(to); remainder = sx < size ? sg.ReadBytes(sx, size - sx) : null; return sg.ReadStructAt(0, byteChain); }
    /// <summary>
    /// Converts data from the current instance and creates a brand new one from unmanged code.
    /// </summary>
    /// <param name="offset">the inital position to fetch.</param>
    /// <param name="layoutType">the type of the object to be parsed.</param>
    /// <returns>the reference of the struct.</returns>
    [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
    object ReadStructAt(long offset, Type layoutType) { return Marshal.PtrToStructure(offset == 0 ? GetAddress() : new IntPtr(GetAddress().ToInt64() + offset), layoutType); }
    /// <inheritdoc cref="ReadUnicodeString(Int64, out Int32)" />
    public string ReadUnicodeString(long offset) { return ReadUnicodeString(offset, out _); }
    /// <inheritdoc cref="ReadUnicodeString(Int64, out Int32)" />
    public string ReadUnicodeString(ref long offset) { string str = ReadUnicodeString(offset, out int strSize); offset += strSize; return str; }
    /// <summary>
    /// Converts the Unmanaged string refenrece into a System.String object.
    /// </summary>
    /// <param name="offset">the inital position to fetch.</param>
    /// <remarks>
    /// Uses the UTF-16 encoding representation. Make sure to provide <paramref name="offset"/> of an actual string reference.
    /// </remarks>
    /// <returns>A System.String that holds a copy of the native Unicode string.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when <paramref name="offset"/> is greater than the length
    /// of the buffer to read from.</exception>
    public string ReadUnicodeString(long offset, out int bytesize) { if (offset > GetData().Length) throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105009526));
        // Characters are read from the offset up to a UTF-16 null terminator.
        string str = Marshal.PtrToStringUni(offset == 0 ? GetAddress() : new IntPtr(GetAddress().ToInt64() + offset));
        // bytesize is the character count plus one for the terminator, multiplied by the char
        // size. For example, "ab" with a char size of 2 gives (2 + 1) * 2 = 6, which the ref
        // overload adds to offset to step to the next field.
        bytesize = (str.Length + 1) * Marshal.SystemDefaultCharSize; return str; }
    /// <inheritdoc cref="ReadAnsiString(Int64, out Int32)" />
    public string ReadAnsiString(long offset) { return ReadAnsiString(offset, out _); }
    /// <inheritdoc cref="ReadAnsiString(Int64, out Int32)" />
    public string ReadAnsiString(ref long offset) { string str = ReadAnsiString(offset, out int strSize); offset += strSize; return str; }
    /// <summary>
    /// Converts the Unmanaged string refenrece into a System.String object.
    /// </summary>
    /// <param name="offset">the inital position to fetch.</param>
    /// <param name="bytesize">the number of bytes the string occupies, including its terminator.</param>
    /// <remarks>Uses the ANSI encoding representation. Make sure to provide
    /// <paramref name="offset"/> of an actual string reference.</remarks>
    /// <returns>A System.String that holds a copy of the native ANSI string.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when <paramref name="offset"/> is greater than the length
    /// of the buffer to read from.</exception>
    public string ReadAnsiString(long offset, out int bytesize) { if (offset > GetData().Length) throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105009533));
        // Marshal.PtrToStringAnsi reads single-byte characters up to a zero byte.
        string str = Marshal.PtrToStringAnsi(offset == 0 ? GetAddress() : new IntPtr(GetAddress().ToInt64() + offset));
        // bytesize is the byte count up to and including the zero terminator in the buffer, so
        // "abc" gives 4, which the ref overload adds to offset.
        int end = Array.IndexOf(GetData(), (byte)0, (int)offset);
        bytesize = end >= 0 ? end - (int)offset + 1 : str.Length + 1; return str; }
    /// <inheritdoc cref="Array.CopyTo(Array, Int64)" />
    /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="offset" /> plus <paramref name="size" /> is greater
    /// than the length of the buffer to read from.</exception>
    public byte[] ReadBytes(long offset, uint size) { if (offset + (uint) size > GetData().Length) throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105009288));
        // The bounds check runs before offset is cast to int, and the slice is then copied from
        // the managed array itself. For example, a 10-byte buffer with offset 4 and size 3 returns
        // bytes 4, 5 and 6.
        byte[] copy = new byte[size]; Span<byte> arr = new(GetData()), cpy = copy; arr.Slice((int) offset, copy.Length).CopyTo(cpy); return copy; }
    /// <inheritdoc cref="PinnedBytes(Byte[])"/>
    public static string ReadUnicodeString(byte[] byteCode, long offset, out int bytesize) { using PinnedBytes pinned = new(byteCode);
        // The caller's array is pinned only for this one read; the returned string is a managed
        // copy, so it stays valid after the using block unpins the array.
        return pinned.ReadUnicodeString(offset, out bytesize); }
    /// <inheritdoc cref="PinnedBytes(Byte[])"/>
    public static string ReadAnsiString(byte[] byteCode, long offset, out int bytesize) { using PinnedBytes pinned = new(byteCode);
        // Works like the Unicode helper above, but reads ANSI text.
        return pinned.ReadAnsiString(offset, out bytesize); }
    /// <summary>
    /// Converts a value-type to a managed byte[].
    /// </summary>
    public static byte[] StructToBytes<T>(T arg) where T : struct { int size = Marshal.SizeOf<T>(arg);
        // Marshal.SizeOf gives the unmanaged size, which sizes both the result and a temporary
        // unmanaged block. StructureToPtr is told not to free old contents because the block is
        // freshly allocated.
        byte[] buffer = new byte[size]; IntPtr fn = Marshal.AllocHGlobal(size); try { Marshal.StructureToPtr(arg, fn, false);
        // The finally block frees the unmanaged memory even if marshaling throws.
        Marshal.Copy(fn, buffer, 0, size); } finally { Marshal.FreeHGlobal(fn); } return buffer; }
    /// <summary>
    /// Frees the resources used by the current session.
    /// </summary>
    public void Dispose() { ReleaseHandle(true); GC.SuppressFinalize(this); }
    /// <summary>
    /// Frees the resources used by the current session.
    /// </summary>
    /// <param name="isDisposing">
    /// Specifies whether the pinned array is released (<see langword="true"/>).
    /// </param>
    protected void ReleaseHandle(bool isDisposing) { if (isDisposing && pinHandle.IsAllocated) pinHandle.Free(); }
}
