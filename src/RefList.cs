/*
 * Keeps CodeWriter2 entries in an array where the first length slots are live and the rest are
 * spare capacity, and doubles the array when it fills. All changes go through a few core methods
 * (Append, AddRef, InsertAt, RemoveAtIndex, InsertRange, RemoveRange). These move elements with
 * Array.Copy and then adjust length. The explicit interface members only check or convert their
 * arguments and forward to those methods. AddRef returns a reference into the array, so a caller
 * can fill a new slot in place without copying a value. Enumeration uses a struct enumerator that
 * reads the same array and length.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
/// <inheritdoc cref="System.Collections.Generic.List{T}" />
[DebuggerTypeProxy(typeof(CollectionDebugView))]
public sealed partial class RefList : IList<CodeWriter2>, IReadOnlyList<CodeWriter2>, IList {
    /// <summary>
    /// items holds the storage and length counts the live entries; slots from length up to
    /// items.Length are spare capacity, and every method keeps length no greater than items.Length.
    /// </summary>
    private CodeWriter2[] items; private int length;
    /// <summary>
    /// Initializes a new instance of the <see cref="RefList" /> class
    /// </summary>
    public RefList() { items = System.Array.Empty<CodeWriter2>(); }
    /// <summary>
    /// Initializes a new instance of the <see cref="RefList" /> class
    /// </summary>
    /// <param name="capacity">Initial size of internal array</param>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when the capacity is negative.</exception>
    /// <inheritdoc cref="List{T}(Int32)" />
    public RefList(int capacity) {
        // A negative capacity is rejected; zero shares the empty array, so nothing is allocated
        // until the first add.
        if (capacity < 0) ThrowHelpers.ThrowOutOfRange7();
        items = capacity == 0 ? System.Array.Empty<CodeWriter2>() : new CodeWriter2[capacity]; }
    /// <summary>
    /// Initializes a new instance of the <see cref="RefList"/> class.
    /// </summary>
    /// <param name="list">The list to copy.</param>
    /// <inheritdoc cref="List{T}(IEnumerable{T})" />
    public RefList(RefList list) { if (list == null) ThrowHelpers.ThrowArgumentNull6(); int l = list.length; if (l == 0) { items = System.Array.Empty<CodeWriter2>(); return; } CodeWriter2[] ar = new CodeWriter2[l]; items = ar; length = l; System.Array.Copy(list.items, 0, ar, 0, l); }
    /// <summary>
    /// Initializes a new instance of the <see cref="RefList"/> class.
    /// </summary>
    /// <param name="collection">The collection.</param>
    /// <exception cref="ArgumentNullException">Thrown when the paramater is null.</exception>
    /// <inheritdoc cref="List{T}(IEnumerable{T})" />
    public RefList(IEnumerable<CodeWriter2> collection) { if (collection == null) ThrowHelpers.ThrowArgumentNull7();
        // Collections that know their count are copied with a single CopyTo into an array of
        // exactly that size; an empty one keeps the shared empty array and length stays 0.
        if (collection is ICollection<CodeWriter2> c) { int count = c.Count; if (count == 0) { items = System.Array.Empty<CodeWriter2>(); return; } CodeWriter2[] ar = new CodeWriter2[count]; items = ar; c.CopyTo(ar, 0); length = count; return; }
        // Other sequences start empty and grow through Append, so their capacity follows the
        // doubling pattern (4, 8, 16, ...) instead of matching the exact count.
        items = System.Array.Empty<CodeWriter2>();
        foreach (CodeWriter2 a in collection) Append(in a); }
    /// <summary>
    /// Number of live entries; this can be smaller than Capacity().
    /// </summary>
    public int ItemCount() { return length; }
    int ICollection<CodeWriter2>.Count { get { return length; } }
    int ICollection.Count { get { return length; } }
    int IReadOnlyCollection<CodeWriter2>.Count { get { return length; } }
    /// <summary>
    /// Length of the backing array, which is how many entries fit before the next growth.
    /// </summary>
    public int Capacity() { return items.Length; }
    bool ICollection<CodeWriter2>.IsReadOnly { get { return false; } }
    bool IList.IsReadOnly { get { return false; } }
    bool IList.IsFixedSize { get { return false; } }
    bool ICollection.IsSynchronized { get { return false; } }
    /// <summary>
    /// SyncRoot is the list itself, and the list does no locking of its own.
    /// </summary>
    object ICollection.SyncRoot { get { return this; } }
    CodeWriter2 IList<CodeWriter2>.this[int index] { get { return items[index]; } set { items[index] = value; } }
    CodeWriter2 IReadOnlyList<CodeWriter2>.this[int index] { get { return items[index]; } }
    /// <summary>
    /// The non-generic setter rejects null, and any value that is not a CodeWriter2, before it
    /// stores anything.
    /// </summary>
    object IList.this[int index] { get { return (CodeWriter2)items[index]; } set { if (value == null) ThrowHelpers.ThrowArgumentNull5(); if (value is CodeWriter2) items[index] = (CodeWriter2)value; else ThrowHelpers.ThrowArgumentException(); } }
    /// <summary>
    /// Grows the internal array so that it can hold at least the specified number of items.
    /// </summary>
    private void EnsureCapacity(int capacity) {
        // No growth happens when the array can already hold the requested count.
        CodeWriter2[] arr = items; uint currentCapacity = (uint) arr.Length; if (capacity <= currentCapacity) return;
        // The new size is twice the old size, at least 4, at least the requested count, and
        // clamped to an upper bound. For example, a full 4-slot array asking for 5 gets 8, an
        // empty array asking for 1 gets 4, and a 4-slot array asking for 20 gets 20.
        uint size = currentCapacity * 2; if (size < 4) size = 4; if (size < (uint) capacity) size = (uint) capacity; if (size > 2146435071) size = 2146435071;
        // Only the first length entries are copied, since the rest are spare. The old array is
        // dropped, so a reference returned earlier by AddRef no longer points into the list.
        CodeWriter2[] ar = new CodeWriter2[size]; System.Array.Copy(arr, 0, ar, 0, length); items = ar; }
    /// <summary>
    /// Returns a reference to the next item on this <see cref="RefList"/>.
    /// </summary>
    /// <remarks>
    /// If the <see cref="ItemCount"/> is the same as the <see cref="Capacity"/>,
    /// the <see cref="RefList"/> automatically adjust the internal capacity then returns the reference.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] public ref CodeWriter2 AddRef() { int s = length; CodeWriter2[] it = items; if (s == it.Length) { EnsureCapacity(s + 1); it = items; } length = s + 1; return ref it[s]; }
    /// <summary>
    /// Shifts array elements starting at the specified <paramref name="index"/> up by the specified amount.
    /// </summary>
    /// <param name="index">The index of the source region.</param>
    /// <param name="shift">The number of slots to shift the source region by.</param>
    private void MakeRoom(int index, int shift) { EnsureCapacity(length + shift);
        // MakeRoom grows the array but leaves length unchanged, and callers add shift to length
        // afterwards. For example, length 3 with index 1 and shift 2 moves entries 1..2 to 3..4,
        // leaving slots 1 and 2 free for the new items.
        int count = length - index;
        // Nothing moves when inserting at the end; Array.Copy handles the overlapping source and
        // destination ranges correctly.
        if (count != 0) { CodeWriter2[] arr = items; System.Array.Copy(arr, index, arr, index + shift, count); } }
    /// <summary>
    /// Inserts the item at the specified index in this instance.
    /// </summary>
    /// <param name="index">The index where the item will be stored.</param>
    /// <param name="item">The item to store.</param>
    public void InsertAt(int index, in CodeWriter2 item) { int s = length;
        // The unsigned compare rejects negative indexes and any index past length; index equal to
        // length is allowed and acts as an append.
        if ((uint) index > (uint) s) ThrowHelpers.ThrowOutOfRange2();
        // s is read before MakeRoom and length is set only afterwards, so the shift is based on
        // the old count.
        MakeRoom(index, 1); items[index] = item; length = s + 1; }
    /// <summary>
    /// Inserts the item with the specified index in this instance.
    /// </summary>
    /// <param name="index">The zero-based index at which item should be inserted.</param>
    /// <param name="item">The item to insert.</param>
    void IList<CodeWriter2>.Insert(int index, CodeWriter2 item) { InsertAt(index, in item); }
    /// <summary>
    /// Inserts the item with the specified index in this instance.
    /// </summary>
    /// <param name="index">The index where the item will be stored.</param>
    /// <param name="item">The item to store.</param>
    /// <inheritdoc cref="List{T}.Insert(Int32, T)" />
    void IList.Insert(int index, object item) {
        // Null values and values that are not CodeWriter2 are rejected before the cast, and the
        // call is then forwarded to InsertAt.
        CodeWriter2 value = default; if (item == null) ThrowHelpers.ThrowArgumentNull5();
        if (item is not CodeWriter2) ThrowHelpers.ThrowArgumentException(); int ix = index; CodeWriter2 itm = (CodeWriter2)item; value = itm;
        InsertAt(ix, in value); }
    /// <summary>
    /// Removes the item at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the item to remove.</param>
    public void RemoveAtIndex(int index) { int s = length; if ((uint) index >= (uint) s) ThrowHelpers.ThrowOutOfRange2();
        // length drops first, so count is the number of entries after the removed one. For
        // example, length 4 with index 1 gives s = 3 and count = 2, and entries 2..3 move down to
        // 1..2.
        --s; length = s; int count = s - index;
        // Removing the last entry leaves count at zero, so nothing is moved.
        if (count != 0) { CodeWriter2[] arr = items; System.Array.Copy(arr, index + 1, arr, index, count); } }
    /// <summary>
    /// Removes the item at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the item to remove.</param>
    void IList<CodeWriter2>.RemoveAt(int index) { RemoveAtIndex(index); }
    /// <summary>
    /// Removes the item at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the item to remove.</param>
    void IList.RemoveAt(int index) { RemoveAtIndex(index); }
    /// <summary>
    /// Adds the elements of the specified collection to the end of the
    /// <see cref="RefList" />.
    /// </summary>
    /// <param name="collection">The objects to add.</param>
    /// <exception cref="ArgumentNullException">Thrown when the collection is null.</exception>
    /// <inheritdoc cref="List{T}.AddRange(IEnumerable{T})" />
    public void AddRange(IEnumerable<CodeWriter2> collection) { InsertRange(length, collection); }
    /// <summary>
    /// Inserts the elements of the specified collection in the given index
    /// of the <see cref="RefList" />.
    /// </summary>
    /// <param name="index">The zero-based index at which the new elements should be inserted.</param>
    /// <param name="collection">The objects to insert.</param>
    /// <exception cref="ArgumentNullException">Thrown when the collection is null.</exception>
    /// <inheritdoc cref="List{T}.InsertRange(Int32, IEnumerable{T})" />
    public void InsertRange(int index, IEnumerable<CodeWriter2> collection) { if ((uint) index > (uint) length) ThrowHelpers.ThrowOutOfRange2(); if (collection == null) ThrowHelpers.ThrowArgumentNull7();
        // A RefList source is block-copied straight from its array after room is made. length is
        // raised before the copy, and an empty source changes nothing.
        if (collection is RefList other) { int count = other.length; if (count == 0) return; MakeRoom(index, count); length += count; System.Array.Copy(other.items, 0, items, index, count); return; }
        // IList sources report their count up front, so room is made once and the entries are then
        // written by index.
        if (collection is IList<CodeWriter2> c) { int count = c.Count; if (count == 0) return; MakeRoom(index, count); length += count; CodeWriter2[] ar = items; for (int i = 0; i < count; i++) ar[index + i] = c[i]; return; }
        // IReadOnlyList sources follow the same single-growth path as IList sources.
        if (collection is IReadOnlyList<CodeWriter2> r) { int count = r.Count; if (count == 0) return; MakeRoom(index, count); length += count; CodeWriter2[] ar = items; for (int i = 0; i < count; i++) ar[index + i] = r[i]; return; }
        // Any other sequence is inserted one entry at a time, and post-incrementing index keeps
        // the entries in their original order.
        foreach (CodeWriter2 item in collection) InsertAt(index++, item); }
    /// <summary>
    /// Removes a range of elements from the <see cref="RefList"/>.
    /// </summary>
    /// <param name="index">The zero-based index of the first element to remove.</param>
    /// <param name="count">The number of elements to remove.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when <paramref name="index"/> or <paramref name="count" /> is negative, or when <paramref name="index"/> plus <paramref name="count" /> is greater than the number of elements.</exception>
    public void RemoveRange(int index, int count) { if (index < 0) ThrowHelpers.ThrowOutOfRange2(); if (count < 0) ThrowHelpers.ThrowOutOfRange3();
        // Negative index and count are rejected first, so index + count here is the end of the
        // range and must not pass length.
        if ((uint) (index + count) > (uint) length) ThrowHelpers.ThrowOutOfRange3();
        // For example, length 5 with RemoveRange(1, 2) gives a new length of 3 and rem = 2, so
        // entries 3..4 move down to 1..2.
        int s = length; s -= count; length = s; int rem = s - index;
        // rem is zero when the range ends at length, so nothing needs to move.
        if (rem != 0) { CodeWriter2[] ar = items; System.Array.Copy(ar, index + count, ar, index, rem); } }
    /// <summary>
    /// Adds the item to the end of this instance.
    /// </summary>
    /// <param name="value">The item to store in this array.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)] public void Append(in CodeWriter2 value) {
        // Uses the same growth path as AddRef: the array grows only when full, and items is
        // re-read afterwards because EnsureCapacity replaces the array.
        int s = length; CodeWriter2[] arr = items; if (s == arr.Length) { EnsureCapacity(s + 1); arr = items; } arr[s] = value; length = s + 1; }
    /// <summary>
    /// Adds the item to the end of this instance.
    /// </summary>
    void ICollection<CodeWriter2>.Add(CodeWriter2 value) { Append(in value); }
    /// <summary>
    /// Adds the item to the end of this instance and returns its index.
    /// </summary>
    int IList.Add(object value) { if (value == null) ThrowHelpers.ThrowArgumentNull5(); if (value is not CodeWriter2) ThrowHelpers.ThrowArgumentException();
        // After Append the new item sits at length - 1, and that is the index IList.Add must
        // return.
        CodeWriter2 av = (CodeWriter2)value; Append(in av); int r = length - 1;
        return r; }
    /// <summary>
    /// Removes all elements from the <see cref="RefList"/>.
    /// </summary>
    public void ClearAll() { length = 0; }
    /// <summary>
    /// Clearing only resets length; the backing array and its capacity are kept for later adds.
    /// </summary>
    void ICollection<CodeWriter2>.Clear() { ClearAll(); }
    void IList.Clear() { ClearAll(); }
    /// <summary>
    /// Determines whether an element is in the <see cref="RefList"/>.
    /// </summary>
    /// <param name="value">
    /// The item to locate in the <see cref="RefList" />.
    /// </param>
    /// <returns>
    /// <see langword="true" /> if <paramref name="value" /> is found in the <see cref="RefList" />;
    /// otherwise, <see langword="false" />.
    /// </returns>
    /// <inheritdoc cref="List{T}.Contains(T)" />
    public bool ContainsItem(in CodeWriter2 value) { return IndexOfItem(in value) >= 0; }
    bool ICollection<CodeWriter2>.Contains(CodeWriter2 value) { return ContainsItem(in value); }
    /// <summary>
    /// A value of another type can never be in the list, so the non-generic Contains and IndexOf
    /// answer false or -1 without throwing.
    /// </summary>
    bool IList.Contains(object value) { if (value is CodeWriter2 av) return ContainsItem(in av); return false; }
    int IList<CodeWriter2>.IndexOf(CodeWriter2 value) { return IndexOfItem(in value); }
    int IList.IndexOf(object value) { if (value is CodeWriter2 av) return IndexOfItem(in av); return -1; }
    /// <summary>
    /// Removes the first occurrence of a specific item from the <see cref="RefList"/>.
    /// </summary>
    /// <inheritdoc cref="List{T}.Remove(T)" />
    public bool RemoveItem(in CodeWriter2 item) { int id = IndexOfItem(item); if (id >= 0) RemoveAtIndex(id); return id >= 0; }
    /// <summary>
    /// RemoveItem removes the entry at the index returned by IndexOfItem, if there is one, and
    /// reports whether it removed anything.
    /// </summary>
    bool ICollection<CodeWriter2>.Remove(CodeWriter2 item) { return RemoveItem(in item); }
    /// <summary>
    /// The non-generic Remove silently ignores values that are not CodeWriter2.
    /// </summary>
    void IList.Remove(object item) { if (item is CodeWriter2 av) RemoveItem(av); }
    /// <summary>
    /// Copies the entire <see cref="RefList"/> to a compatible one-dimensional <see cref="System.Array"/>, starting at the beginning of the target <see cref="System.Array"/>.
    /// </summary>
    /// <inheritdoc cref="List{T}.CopyTo(T[])" />
    public void CopyToArray(CodeWriter2[] array) { CopyToArray(array, 0); }
    /// <summary>
    /// Copies the entire <see cref="RefList"/> to a compatible one-dimensional <see cref="System.Array"/>, starting at the specified index of the target <see cref="System.Array"/>.
    /// </summary>
    /// <param name="array">The destination array.</param>
    /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
    public void CopyToArray(CodeWriter2[] array, int arrayIndex) { System.Array.Copy(items, 0, array, arrayIndex, length); }
    void ICollection<CodeWriter2>.CopyTo(CodeWriter2[] array, int arrayIndex) { CopyToArray(array, arrayIndex); }
    /// <summary>
    /// Only a CodeWriter2[] destination is accepted; any other array type throws ArgumentException.
    /// </summary>
    void ICollection.CopyTo(System.Array array, int arrayIndex) { if (array == null) { ThrowHelpers.ThrowArgumentNull8(); return; } if (array is CodeWriter2[] ar) CopyToArray(ar, arrayIndex); else ThrowHelpers.ThrowArgumentException(); }
    /// <summary>
    /// Copies a range of elements from the <see cref="RefList"/> to a compatible one-dimensional <see cref="System.Array"/>, starting at the specified index of the target <see cref="System.Array"/>.
    /// </summary>
    /// <param name="index">The zero-based index at which to start copying. e.g. 0</param>
    /// <param name="array">The destination array.</param>
    /// <param name="arrayIndex">The zero-based index at which to start copying within the <paramref name="array"/>. e.g. 0</param>
    /// <param name="count">The length of the range to copy. e.g. 1</param>
    /// <inheritdoc cref="List{T}.CopyTo(Int32, T[], Int32, Int32)" />
    public void CopyToArray(int index, CodeWriter2[] array, int arrayIndex, int count) { System.Array.Copy(items, index, array, arrayIndex, count); }
    /// <summary>
    /// Creates a shallow copy of a range of elements in the source <see cref="RefList"/>.
    /// </summary>
    /// <inheritdoc cref="List{T}.GetRange(Int32, Int32)" />
    public RefList GetRange(int index, int count) { if (index < 0) ThrowHelpers.ThrowOutOfRange2(); if (count < 0) ThrowHelpers.ThrowOutOfRange3(); if ((uint) (index + count) > (uint) length) ThrowHelpers.ThrowOutOfRange3();
        // new(count) sizes the result exactly; a zero count copies nothing and keeps the shared
        // empty array.
        RefList lst = new(count); System.Array.Copy(items, index, lst.items, 0, count); lst.length = count; return lst; }
    /// <summary>
    /// Returns an enumerator that iterates through the <see cref="RefList" />.
    /// </summary>
    public RefListEnumerator GetStructEnumerator() { return new(this); }
    /// <inheritdoc cref="IEnumerable{T}.GetEnumerator" />
    IEnumerator<CodeWriter2> IEnumerable<CodeWriter2>.GetEnumerator() { return new RefListEnumerator(this); }
    /// <inheritdoc cref="IEnumerable.GetEnumerator" />
    IEnumerator IEnumerable.GetEnumerator() { return new RefListEnumerator(this); }
    /// <summary>
    /// Returns a read-only wrapper for the current collection.
    /// </summary>
    /// <returns>The read-only wrapper.</returns>
    public ReadOnlyCollection<CodeWriter2> AsReadOnly() { return new(this); }
    /// <summary>
    /// Copies the elements of the <see cref="RefList"/> to a new array.
    /// </summary>
    /// <returns>An array containing copies of the elements of the <see cref="RefList"/>.</returns>
    /// <inheritdoc cref="List{T}.ToArray" />
    public CodeWriter2[] ToArray() { int s = length; if (s == 0) return System.Array.Empty<CodeWriter2>(); CodeWriter2[] q = new CodeWriter2[s]; System.Array.Copy(items, 0, q, 0, q.Length); return q; }
    /// <inheritdoc cref="Object.ToString" />
    public override string ToString() { if (length == 0) return string.Empty; StringBuilder ec = new();
        // Each entry goes on its own line with a trailing line break, and an empty list returns an
        // empty string earlier.
        for (int i = 0; i < length; i++) ec.AppendLine(items[i].ToString());
        return ec.ToString(); }
    /// <inheritdoc cref="List{T}.Enumerator"/>
    public struct RefListEnumerator : IEnumerator<CodeWriter2>, IEnumerator {
        /// <summary>
        /// The enumerator reads the list's array and length fresh on each step, so it sees changes
        /// made to the list during iteration.
        /// </summary>
        private readonly RefList list; private int index;
        /// <summary>
        /// index starts one before the first entry, so the first MoveNext moves it to 0.
        /// </summary>
        internal RefListEnumerator(RefList gs) { list = gs; index = -1; }
        /// <summary>
        /// Current is meaningful only after MoveNext has returned true.
        /// </summary>
        CodeWriter2 IEnumerator<CodeWriter2>.Current { get { return list.items[index]; } }
        object IEnumerator.Current { get { return list.items[index]; } }
        /// <summary>
        /// Advances the enumerator to the next element of the <see cref="RefList" />.
        /// </summary>
        /// <inheritdoc cref="List{T}.Enumerator"/>
        public bool MoveNext() { index++; return index < list.length; }
        /// <summary>
        /// Reset is not supported; create a new enumerator to iterate again.
        /// </summary>
        void IEnumerator.Reset() { throw new System.NotSupportedException(); }
        /// <summary>
        /// Releases the enumerator.
        /// </summary>
        public void Dispose() { }
    }
}
