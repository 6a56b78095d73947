/*
 * Reads records and tables from a compiled binary's metadata and maps indices, tokens and symbol
 * names to addresses, field offsets and slot ranges. MetadataReader3 holds the loaded tables and
 * leaves address translation to subclasses through its abstract members. Its lookups branch on
 * SymbolLoader.Threshold to pick a table layout, and LocateRegistrations falls back to console
 * input when scanning finds nothing. Around it sit a link record read from a stream, a lazily
 * loaded view of one method's debug scopes and sequence points, a Freezable-based trigger action
 * that attaches to one object, and an extension that closes native handles. The TRACE define keeps
 * this file's Trace.TraceError call compiled in.
 */
#define TRACE
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection.Metadata;
using System.Security;
using System.Windows;
using System.Windows.Controls.Primitives;

/// <summary>
/// Keeps a binary's method, field, type and symbol tables; subclasses supply the address mapping
/// and raw data, and the lookups below index the tables directly, so they must be filled before
/// those lookups are called.
/// </summary>
public abstract class MetadataReader3 : ReflectiveBinaryReader
{
	public RuntimeKind Runtime;

	protected readonly long baseOffset;

	private CodeRegistrationData codeRegistration;

	private MetadataRegistrationData metadataRegistration;

	protected ulong[] methodPointers;

	private ulong[] genericMethodPointers;

	private ulong[] invokerPointers;

	protected long[] fieldOffsets;

	protected ulong[] typeAddresses;

	protected ulong[][] moduleMethodPointers;

	protected PackedRecord[] records;

	private UsageEntry[] usages;

	protected MethodSpecEntry[] methodSpecs;

	protected MemberReference2[] methodReferences;

	protected SymbolEntry[] symbols;

	protected SlotRange[][] slotRanges;

	protected SlotHandle[][] slots;

	/// <summary>
	/// Method index to address; checked first on layouts from 24.2 on, and used on older ones when
	/// the pointer index is negative.
	/// </summary>
	protected Dictionary<int, ulong> tokenPointers;

	public ulong[] Pointers;

	protected readonly Dictionary<ulong, PackedRecord> recordsByAddress = new Dictionary<ulong, PackedRecord>();

	/// <summary>
	/// Every generic instance registered by AddGenericMethod, grouped by its method definition;
	/// entries are appended without removing duplicates.
	/// </summary>
	public readonly Dictionary<MethodDefinition2, List<GenericMethodEntry>> GenericMethodsByDefinition = new Dictionary<MethodDefinition2, List<GenericMethodEntry>>();

	/// <summary>
	/// The same entries keyed by address, holding only those with a nonzero address; several
	/// instances can share one address.
	/// </summary>
	public readonly Dictionary<ulong, List<GenericMethodEntry>> GenericMethodsByAddress = new Dictionary<ulong, List<GenericMethodEntry>>();

	public abstract long Length();

	public abstract byte ReadByte2(ulong address);

	public abstract long ToFileOffset(ulong address);

	public abstract ulong ToAddress(uint value);

	public abstract ulong ToRelative(ulong address);

	public abstract byte[] GetData();

	public abstract ulong GetSymbolAddress(string name);

	public abstract byte[] GetRawBytes();

	public abstract ulong GetEntryOffset();

	protected MetadataReader3(MemoryStream stream, long offset)
		: base(stream)
	{
		this.baseOffset = offset;
	}

	public int GetRecordCount()
	{
		return this.records.Length;
	}

	/// <summary>
	/// Wraps the reference at methodIndex in a new entry and takes its address from
	/// genericMethodPointers only when pointerIndex is in range, otherwise leaving the address as
	/// constructed. It files the entry in both maps and returns the reference's TypeIndex; an
	/// out-of-range methodIndex throws before anything is recorded.
	/// </summary>
	private int AddGenericMethod(int methodIndex, int pointerIndex, out GenericMethodEntry entry)
	{
		MemberReference2 reference = this.GetMethodReference(methodIndex);
		int typeIndex = reference.TypeIndex;
		entry = new GenericMethodEntry(reference);
		if (pointerIndex >= 0 && pointerIndex < genericMethodPointers.Length)
		{
			entry.Address = genericMethodPointers[pointerIndex];
		}
		if (!GenericMethodsByDefinition.ContainsKey(entry.Method))
		{
			GenericMethodsByDefinition[entry.Method] = new List<GenericMethodEntry>();
		}
		GenericMethodsByDefinition[entry.Method].Add(entry);
		if (entry.Address > 0L)
		{
			if (!GenericMethodsByAddress.ContainsKey(entry.Address))
			{
				GenericMethodsByAddress[entry.Address] = new List<GenericMethodEntry>();
			}
			GenericMethodsByAddress[entry.Address].Add(entry);
		}
		return typeIndex;
	}

	/// <summary>
	/// Any exception from the subclass's ToAddress becomes false with address 0 instead of
	/// propagating.
	/// </summary>
	public bool TryToAddress(in uint value, out ulong address)
	{
		try
		{
			address = ToAddress(value);
			return true;
		}
		catch (Exception)
		{
			address = 0uL;
			return false;
		}
	}

	/// <summary>
	/// Same pattern for ToFileOffset: any failure yields false and offset 0.
	/// </summary>
	public bool TryToFileOffset(ulong address, out long offset)
	{
		try
		{
			offset = ToFileOffset(address);
			return true;
		}
		catch (Exception)
		{
			offset = 0L;
			return false;
		}
	}

	public MethodSpecEntry GetMethodSpec(int index)
	{
		return methodSpecs[index];
	}

	/// <summary>
	/// A negative index, or one at or past the table length, throws ArgumentException carrying the
	/// index; the second case also carries the length.
	/// </summary>
	public MemberReference2 GetMethodReference(int index)
	{
		if (index < methodReferences.Length)
		{
			if (index >= 0)
			{
				return methodReferences[index];
			}
			throw new ArgumentException($"{ResourceStringTable.GetString(104912097)}{index}{ResourceStringTable.GetString(104912125)}");
		}
		throw new ArgumentException($"{ResourceStringTable.GetString(104912097)}{index}{ResourceStringTable.GetString(104911880)}{methodReferences.Length}");
	}

	public PackedRecord GetRecord(int index)
	{
		return records[index];
	}

	public ulong GetTypeAddress(uint index)
	{
		return typeAddresses[index];
	}

	public ulong[] GetModuleMethodPointers(int moduleIndex)
	{
		return moduleMethodPointers[moduleIndex];
	}

	/// <summary>
	/// Linear search by exact, case-sensitive name that returns the first match, or the default
	/// when none matches, which IndexOfSymbolName treats as null.
	/// </summary>
	public SymbolEntry FindSymbol(string name)
	{
		return symbols.FirstOrDefault((SymbolEntry symbol) => symbol.Name == name);
	}

	/// <summary>
	/// Array.IndexOf compares with Equals and gives -1 when absent; GetSlotRanges and GetSlots use
	/// that as an array index, which then throws IndexOutOfRangeException.
	/// </summary>
	public int IndexOfSymbol(SymbolEntry symbol)
	{
		return Array.IndexOf(symbols, symbol);
	}

	public int IndexOfSymbolName(string name)
	{
		SymbolEntry symbol = FindSymbol(name);
		if (symbol == null)
		{
			return -1;
		}
		return IndexOfSymbol(symbol);
	}

	public SlotRange[] GetSlotRanges(SymbolEntry symbol)
	{
		return slotRanges[IndexOfSymbol(symbol)];
	}

	/// <summary>
	/// Copies the slice from Start for Length elements into a new array; Start 3 and Length 2 give
	/// elements 3 and 4, and a range past the end yields fewer or no elements.
	/// </summary>
	public SlotHandle[] GetSlots(SymbolEntry symbol, SlotRange range)
	{
		return ((IEnumerable<SlotHandle>)slots[IndexOfSymbol(symbol)]).Skip(range.Start).Take(range.Length).ToArray();
	}

	/// <summary>
	/// Uses the dictionary indexer, so an address missing from recordsByAddress throws
	/// KeyNotFoundException.
	/// </summary>
	public PackedRecord GetRecordByAddress(ulong address)
	{
		return recordsByAddress[address];
	}

	/// <summary>
	/// Any exception, such as a bad index or an address that cannot be mapped, returns -1, as does
	/// a zero per-type table address.
	/// </summary>
	public int GetFieldOffset(int typeIndex, int fieldIndexInType, int fieldIndex, bool isValueType, bool isStatic)
	{
		try
		{
			int result = -1;
			// Above 21, fieldOffsets[typeIndex] holds the address of a per-type table of 4-byte
			// offsets; otherwise fieldOffsets is a flat table indexed by fieldIndex.
			if (SymbolLoader.Threshold > 21f)
			{
				ulong pointer = (ulong)fieldOffsets[typeIndex];
				if (pointer > 0L)
				{
					// This moves the reader's Position. A table at file offset 0x1000 with
					// fieldIndexInType 3 reads the int32 at 0x100C.
					base.Position = ToFileOffset(pointer) + 4L * fieldIndexInType;
					result = ReadInt32();
				}
			}
			else
			{
				result = (int)fieldOffsets[fieldIndex];
			}
			// Positive offsets of instance fields in value types drop by 8 when useSmallIntegers
			// is set, else by 16, so 24 becomes 8 with the 16 adjustment; static fields and
			// results of zero or below pass through unchanged.
			if (result > 0 && isValueType && !isStatic)
			{
				result = (useSmallIntegers ? (result - 8) : (result - 16));
			}
			return result;
		}
		catch
		{
			return -1;
		}
	}

	public ulong GetMethodPointer(int pointerIndex, int methodIndex, int moduleIndex, uint token)
	{
		// A tokenPointers entry wins; otherwise the module table is indexed by the token's low 24
		// bits minus one, because that row number is 1-based, so token 0x06000003 selects element
		// 2.
		if (SymbolLoader.Threshold >= 24.2f)
		{
			if (tokenPointers.TryGetValue(methodIndex, out var value))
			{
				return value;
			}
			return moduleMethodPointers[moduleIndex][(token & 0xFFFFFF) - 1];
		}
		// Older layouts use methodPointers for a non-negative index and otherwise tokenPointers,
		// where an absent method index returns 0.
		if (pointerIndex >= 0)
		{
			return methodPointers[pointerIndex];
		}
		tokenPointers.TryGetValue(methodIndex, out var value2);
		return value2;
	}

	/// <summary>
	/// Returns an empty array rather than null when invoker pointers were never loaded.
	/// </summary>
	public ulong[] GetInvokerPointers()
	{
		return invokerPointers ?? Array.Empty<ulong>();
	}

	public (ulong rva, ulong contextVfTblMva) LocateRegistrations(int methodCount, int typeCount)
	{
		ulong rva = 0uL;
		App.Logger.LogVerbose(ResourceStringTable.GetString(104911902));
		ulong contextVfTblMva;
		SignatureScanner scanner = new SignatureScanner(this, methodCount, typeCount);
		App.Logger.LogVerbose(ResourceStringTable.GetString(104911984));
		// Picks the context-table search by layout: the older one below 24.5, the 24.5 one from
		// there on.
		contextVfTblMva = SymbolLoader.Threshold < 24.5f ? scanner.FindContextTable() : scanner.FindContextTableV245();
		App.Logger.LogVerbose(ResourceStringTable.GetString(104912804));
		if (rva == 0uL)
		{
			if (SymbolLoader.Threshold >= 24.2f)
			{
				App.Logger.LogVerbose(ResourceStringTable.GetString(104912852));
				rva = scanner.FindRvaV242();
			}
			else
			{
				rva = scanner.FindRva();
			}
		}
		// Each value still 0 after scanning is read from the console, but only in interactive
		// mode; otherwise 0 is returned.
		if (rva == 0uL && SymbolLoader.Options.Interactive)
		{
			App.Logger.LogVerbose(ResourceStringTable.GetString(104912701));
			// Expects plain hex digits without a 0x prefix, so 1A2B gives 0x1A2B; text that fails
			// to parse leaves 0, because TryParse sets its out value to 0 on failure.
			ulong.TryParse(Console.ReadLine(), NumberStyles.HexNumber, null, out rva);
		}
		if (contextVfTblMva == 0uL && SymbolLoader.Options.Interactive)
		{
			App.Logger.LogVerbose(ResourceStringTable.GetString(104912587));
			ulong.TryParse(Console.ReadLine(), NumberStyles.HexNumber, null, out contextVfTblMva);
		}
		return (rva, contextVfTblMva);
	}
}
/// <summary>
/// Exposes one method's debug information, local scopes and sequence points from the provider's
/// reader; each is computed on first access through Lazy2 and then reused.
/// </summary>
public sealed class MethodDebugSource : IItemSource
{
	private Lazy2<MethodDebugInformation> debugInformation;

	private Lazy2<ScopeBase[]> scopes;

	private Lazy2<SequenceEntry[]> sequencePoints;

	private readonly PdbMetadataProvider provider;

	private readonly int count;

	public PdbMetadataProvider GetProvider()
	{
		return this.provider;
	}

	public MethodDebugInformation GetDebugInformation()
	{
		return this.debugInformation.Value;
	}

	public int GetCount()
	{
		return this.count;
	}

	public IReadOnlyList<ScopeBase> GetEntries()
	{
		return this.scopes.Value;
	}

	public IReadOnlyList<SequenceEntry> GetAttributes()
	{
		return this.sequencePoints.Value;
	}

	private MethodDebugInformation LoadDebugInformation(MethodDebugInformationHandle handle)
	{
		return provider.GetReader().GetMethodDebugInformation(handle);
	}

	private ScopeBase[] LoadScopes(MethodDebugInformationHandle handle)
	{
		// Wraps each local scope handle in a ModuleContext owned by this source, in the reader's
		// order; sizing the array from Count means it is filled exactly.
		LocalScopeHandleCollection localScopes = provider.GetReader().GetLocalScopes(handle);
		ScopeBase[] array = new ScopeBase[localScopes.Count];
		int index = 0;
		foreach (LocalScopeHandle item in localScopes)
		{
			array[index++] = new ModuleContext(this, item, null);
		}
		return array;
	}

	private SequenceEntry[] LoadSequencePoints()
	{
		// Maps every sequence point to a SourceLocation and keeps only results that are
		// SequenceEntry instances, so the list can be shorter than the point count.
		return GetDebugInformation().GetSequencePoints().Select(CreateLocation).OfType<SequenceEntry>().ToArray();
	}

	private SourceLocation CreateLocation(SequencePoint point)
	{
		return new SourceLocation(this, point);
	}
}
/// <summary>
/// Attaches to at most one object, whose type must match the type given at construction, and runs
/// Invoke only while IsEnabled is true. Field access goes through Freezable's read and write
/// preambles, so the thread and frozen-state checks and change notification apply.
/// </summary>
[ServiceAttribute(typeof(UIElement), typeof(App.TriggerEvents), "MouseLeftButtonDown")]
[ServiceAttribute(typeof(ButtonBase), typeof(App.TriggerEvents), "Click")]
public abstract class TriggerActionBase : System.Windows.Media.Animation.Animatable, AttachedHost
{
	public static readonly System.Windows.DependencyProperty IsEnabledProperty;

	private readonly Type associatedType;

	private System.Windows.DependencyObject associatedObject;

	private bool isHosted;

	public bool IsEnabled
	{
		get
		{
			return (bool)GetValue(IsEnabledProperty);
		}
		set
		{
			SetValue(IsEnabledProperty, value);
		}
	}

	protected abstract void Invoke(object parameter);

	internal TriggerActionBase(Type type)
	{
		associatedType = type;
	}

	protected System.Windows.DependencyObject GetAssociatedObject()
	{
		base.ReadPreamble();
		return associatedObject;
	}

	protected virtual Type GetAssociatedObjectTypeConstraint()
	{
		base.ReadPreamble();
		return associatedType;
	}

	internal bool IsHosted()
	{
		base.ReadPreamble();
		return isHosted;
	}

	internal void SetHosted(bool value)
	{
		base.WritePreamble();
		isHosted = value;
		WritePostscript();
	}

	/// <summary>
	/// Re-attaching the current object does nothing. Attaching while another object is held throws,
	/// and so does a non-null target of the wrong type; null passes the type check. OnAttached runs
	/// after the field is set, so overrides can read the object.
	/// </summary>
	public void Attach(System.Windows.DependencyObject target)
	{
		if (object.Equals(target, GetAssociatedObject()))
		{
			return;
		}
		if (GetAssociatedObject() != null)
		{
			throw new InvalidOperationException(ResourceText2.Message03());
		}
		if (target != null && !GetAssociatedObjectTypeConstraint().IsInstanceOfType(target))
		{
			throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, ResourceText2.Message12(), GetType().Name, target.GetType().Name, GetAssociatedObjectTypeConstraint().Name));
		}
		base.WritePreamble();
		associatedObject = target;
		WritePostscript();
		OnAttached();
	}

	public void Detach()
	{
		// Runs before the field is cleared so overrides still see the object being released.
		OnDetaching();
		base.WritePreamble();
		associatedObject = null;
		WritePostscript();
	}

	System.Windows.DependencyObject AttachedHost.GetAssociatedObject()
	{
		return GetAssociatedObject();
	}

	internal void CallInvoke(object parameter)
	{
		if (IsEnabled)
		{
			Invoke(parameter);
		}
	}

	/// <summary>
	/// Freezable cloning needs a new instance of the concrete type, and Activator.CreateInstance
	/// throws unless that type has a public parameterless constructor.
	/// </summary>
	protected override System.Windows.Freezable CreateInstanceCore()
	{
		return (System.Windows.Freezable)Activator.CreateInstance(GetType());
	}

	protected virtual void OnAttached()
	{
	}

	protected virtual void OnDetaching()
	{
	}

	static TriggerActionBase()
	{
		IsEnabledProperty = System.Windows.DependencyProperty.Register(ResourceStringTable.GetString(105026210), typeof(bool), typeof(TriggerActionBase), new System.Windows.FrameworkPropertyMetadata(DefaultValues.IsEnabledDefault));
	}
}
internal sealed class ModeSpec : ExpressionBase
{
	public override void Write(CodeWriter writer, in CodeWriter2 context, int indent)
	{
		// Passes the context by reference rather than copying it, and the indent unchanged.
		writer.WriteModeSpec(in context, indent);
	}
}
