/*
 * Builds and caches view elements for the types in a DwarfReader session, plus row, column and
 * entry lists taken from its tables. CreateElement picks an element class from the kind of content
 * the session's ranges hold for a type. On the way it unwraps operand wrappers recursively and may
 * swap some ControlBlocks for a matching block. BuildVisibleItems takes cached elements for the
 * wanted record kinds. Disposing the cache disposes the shared session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public sealed class ElementCache : IDisposable {
	private LazyCache<PrimitiveType, ModuleExport> _elementCache;
	private Lazy2<IReadOnlyList<ModuleExport>> _visibleItems;
	private Lazy2<EntryView[]> _rows;
	private Lazy2<ColumnView[]> _columns;
	private Lazy2<List<ArchiveEntry2>> _entries;
	private readonly DwarfReader _session;

	/// <summary>
	/// Opens the PDB at path; every list is built on first use.
	/// </summary>
	public ElementCache(string path) {
		_session = new DwarfReader(path);
		_elementCache = new LazyCache<PrimitiveType, ModuleExport>(CreateElement);
		_visibleItems = new Lazy2<IReadOnlyList<ModuleExport>>(BuildVisibleItems);
		_rows = new Lazy2<EntryView[]>(BuildRows);
		_columns = new Lazy2<ColumnView[]>(BuildColumns);
		_entries = new Lazy2<List<ArchiveEntry2>>(BuildEntries);
	}

	public DwarfReader GetSession() {
		return _session;
	}

	public IReadOnlyList<ModuleExport> GetVisibleItems() {
		return _visibleItems.Value;
	}

	public EntryView[] GetRows() {
		return _rows.Value;
	}

	public ColumnView[] GetColumns() {
		return _columns.Value;
	}

	public IReadOnlyList<ArchiveEntry2> GetEntries() {
		return _entries.Value;
	}

	internal ModuleExport this[PrimitiveType type] {
		get {
			return _elementCache[type];
		}
	}

	/// <summary>
	/// The null-conditional call makes Dispose do nothing when no session is set.
	/// </summary>
	public void Dispose() {
		GetSession()?.Dispose();
	}

	private ModuleExport CreateElement(PrimitiveType type) {
		return CreateElement(type, ElementFlags.None, type);
	}

	/// <summary>
	/// Owner is the type first requested and passes unchanged through OperandInstruction
	/// unwrapping, so the element reports that type while wrapping the innermost content. Flags are
	/// replaced by each wrapper's memory ref rather than combined. Returns null when the content
	/// matches none of the handled kinds.
	/// </summary>
	private ModuleExport CreateElement(PrimitiveType type, ElementFlags flags, PrimitiveType owner) {
		var matcher = new NodeMatcher();
		matcher.Owner = this;
		// Primitive types never touch the session ranges: a nonzero pointer mode yields a
		// ScalarElement, zero a BuiltinTypeSize.
		if (type.IsPrimitive()) {
			if (type.GetPointerMode() != 0) {
				return new ScalarElement(this, type, flags);
			}
			return new BuiltinTypeSize(this, type, flags);
		}
		ContentOwner content = GetSession().GetRanges()[type];
		OperandInstruction operand = content as OperandInstruction;
		if (operand != null) {
			return CreateElement(operand.GetPrimaryOperand(), operand.GetMemoryRef(), owner);
		}
		matcher.Block = content as ControlBlock;
		// A block with HasBit128 set is replaced when a match is found. With a bucket array it
		// looks up the Primary name hash, then the Secondary one if HasBit512 is set. Otherwise it
		// takes the last block in the content's list that lacks HasBit128 and shares the Secondary
		// name. With no match the original block stays.
		if (matcher.Block != null && matcher.Block.HasBit128()) {
			ControlBlock match;
			if (GetSession().GetRanges().BucketArray() != null) {
				match = matcher.FindNode(BloomFilter.HashString(matcher.Block.Primary.GetText()));
				if (match == null && matcher.Block.HasBit512()) {
					match = matcher.FindNode(BloomFilter.HashString(matcher.Block.Secondary.GetText()));
				}
			} else {
				match = ((IEnumerable)GetSession().GetRanges()[content.GetContent()]).OfType<ControlBlock>().LastOrDefault(matcher.MatchesName);
			}
			if (match != null) {
				content = match;
			}
		}
		ItemRange range = content as ItemRange;
		if (range != null) {
			return new NamedInstruction(this, owner, range, flags);
		}
		CachedValue cachedValue = content as CachedValue;
		if (cachedValue != null) {
			return new ClassElement(this, owner, cachedValue, flags);
		}
		ValueBinding binding = content as ValueBinding;
		if (binding != null) {
			return new CommandGroup(this, owner, binding, flags);
		}
		FieldNode field = content as FieldNode;
		if (field != null) {
			return new InventorySlot(this, owner, field, flags);
		}
		PacketHeader header = content as PacketHeader;
		if (header != null) {
			return new ScanEntryModel(this, owner, header, flags);
		}
		EncodedInstruction2 encoded = content as EncodedInstruction2;
		if (encoded != null) {
			return new Node(this, owner, encoded, flags);
		}
		ParameterNode parameter = content as ParameterNode;
		if (parameter != null) {
			return new ParameterElement(this, owner, parameter, flags);
		}
		return null;
	}

	private IReadOnlyList<ModuleExport> BuildVisibleItems() {
		var result = new List<ModuleExport>();
		IReadOnlyList<DebugInfoReader.EntryRecord> records = GetSession().GetRanges().Entries();
		RecordKind2[] kinds = ItemRange.RangeFlags.Concat(CachedValue.SupportedCodes).Concat(ValueBinding.DefaultCodes).ToArray();
		// Each record's position i becomes the PrimitiveType given to both the ranges indexer and
		// the element cache.
		for (int i = 0; i < records.Count; i++) {
			if (kinds.Contains(records[i].Kind)) {
				PrimitiveType type = PrimitiveType.FromIndex(i);
				ContentOwner content = GetSession().GetRanges()[type];
				ModuleExport element = _elementCache[type];
				ControlBlock block = content as ControlBlock;
				// A ControlBlock is listed only when its element's root model is that same block,
				// so blocks whose element was built around a different block are left out.
				if (block == null || ReferenceEquals(((NodeTreeView)element).GetRootModel(), block)) {
					result.Add(element);
				}
			}
		}
		return result;
	}

	private EntryView[] BuildRows() {
		IReadOnlyList<LinkedEntry> links = GetSession().GetLineTable().GetDataSymbols();
		var rows = new EntryView[links.Count];
		for (int i = 0; i < links.Count; i++) {
			rows[i] = new EntryView(this, links[i]);
		}
		return rows;
	}

	private ColumnView[] BuildColumns() {
		var columns = new ColumnView[GetSession().GetHeaderTable().GetPublicSymbols().Count];
		for (int i = 0; i < columns.Length; i++) {
			columns[i] = new ColumnView(this, GetSession().GetHeaderTable().GetPublicSymbols()[i]);
		}
		return columns;
	}

	private List<ArchiveEntry2> BuildEntries() {
		var entries = new List<ArchiveEntry2>();
		IReadOnlyList<VersionedEntry> units = GetSession().GetTypeUnits()?.GetEntries();
		BinaryCursor directory = GetSession().GetDirectory();
		EntryCollection collection = directory != null ? directory.GetModules() : null;
		// Without both type units and a directory collection the list stays empty. Per-module hash
		// sets are created on first use and record second values already resolved, so repeated
		// references to one procedure add a single entry.
		if (units != null && collection != null) {
			var seen = new HashSet<uint>[collection.Count];
			for (int i = 0; i < units.Count; i++) {
				MemoryRegion3 region = null;
				// Procedure records are taken as they are; other payload kinds add nothing.
				switch (units[i].Payload) {
				case OpCode.LocalProcedure32:
				case OpCode.GlobalProcedure32:
				case OpCode.LocalProcedure32Id:
				case OpCode.GlobalProcedure32Id:
				case OpCode.LocalProcedure32Dpc:
				case OpCode.LocalProcedure32DpcId:
					region = (MemoryRegion3)GetSession().GetTypeUnits()[i];
					break;
				case OpCode.ProcedureReference:
				case OpCode.LocalProcedureReference:
					var reference = (ModuleRecord)GetSession().GetTypeUnits()[i];
					// Flag values are one-based: 1 selects module 0, while 0 gives -1 and, like
					// values past Count, is skipped.
					int moduleIndex = reference.GetFlagValue() - 1;
					if (moduleIndex >= 0 && moduleIndex < collection.Count) {
						TableView table = collection[moduleIndex];
						if (seen[moduleIndex] == null) {
							seen[moduleIndex] = new HashSet<uint>();
						}
						SequenceNode node;
						if (!seen[moduleIndex].Contains(reference.GetSecondValue()) && table.GetBlobs().TryGetItemByOffset(reference.GetSecondValue(), out node)) {
							region = (MemoryRegion3)node;
							seen[moduleIndex].Add(reference.GetSecondValue());
						}
					}
					break;
				}
				if (region != null) {
					entries.Add(new ArchiveEntry2(this, region));
				}
			}
		}
		return entries;
	}

	private sealed class NodeMatcher {
		public ElementCache Owner;
		public ControlBlock Block;

		internal ControlBlock FindNode(uint hash) {
			TreeNode2[] buckets = Owner.GetSession().GetRanges().BucketArray();
			HashHeader header = Owner.GetSession().GetRanges().Header;
			// The bucket is the hash's remainder, e.g. hash 1000 with zzm 64 starts at bucket 40.
			// The chain is followed through GetParent until a ControlBlock with the same Primary
			// name turns up.
			TreeNode2 first = buckets[(int)(hash % header.GetBucketCount())];
			for (TreeNode2 node = first; node != null; node = node.GetParent()) {
				ControlBlock candidate = Owner.GetSession().GetRanges()[node.GetOwner()] as ControlBlock;
				if (candidate == null || !(Block.Primary.GetText() == candidate.Primary.GetText())) {
					continue;
				}
				return candidate;
			}
			return null;
		}

		/// <summary>
		/// Blocks with HasBit128 are never accepted, so the list scan only resolves to blocks
		/// without that bit.
		/// </summary>
		internal bool MatchesName(ControlBlock candidate) {
			if (candidate.HasBit128()) {
				return false;
			}
			return candidate.Secondary.GetText() == Block.Secondary.GetText();
		}
	}
}
