/*
 * Supplies pieces of a metadata reader. An encoder writes an operand and two registers, an
 * extension indexes a static opcode table with a range check, and a table view reads its strings,
 * code section, blobs and resources from header offsets and counts on demand. The rest is a WPF
 * command that forwards to delegates, a store that writes a cache entry and then hands the cache
 * to COM, and an IOException that carries a loader.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

internal sealed class ResourceEmitter : Encoder{
	private readonly Operand operand;
	public ResourceEmitter(Operand operand){
		this.operand=operand;
	}
	public override void WriteTo(Instruction instruction,ref CodeWriter2 writer){
		writer.aeez(operand);
		// The second register is the instruction's mqz.mta added to a fixed base and cast to
		// Register2, with no range check here.
		writer.aejr((Register2)(217u+instruction.mqz.mta));
		writer.aeju(Register2.ST0);
	}
}
public static class TableLookup{
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static OpCodeInfo GetEntry(this Operand operand){
		var table=OpCodeTable.wci;
		// The cast to uint turns a negative operand into a very large value, so this one
		// comparison rejects both negatives and indexes past the end of the table.
		if((uint)operand>=(uint)table.Length){
			ThrowHelpers.ThrowOutOfRange12();
		}
		return table[(int)operand];
	}
}
public sealed class TableView{
	private Func<TableView,string[]> stringsFactory;
	private Func<TableView,CodeBlock2> entriesFactory;
	private Func<TableView,ResourceIndex> blobsFactory;
	private Func<TableView,SectionIndex> resourcesFactory;
	/// <summary>
	/// Each Get accessor returns the Value of one of these four fields, and the Loaders methods
	/// forward to the matching private Read method.
	/// </summary>
	private LazyValue<string[],TableView> strings;
	private LazyValue<CodeBlock2,TableView> entries;
	private LazyValue<ResourceIndex,TableView> blobs;
	private LazyValue<SectionIndex,TableView> resources;
	private readonly EntryCollection stream;
	private int offset;
	private readonly InstructionRecord header;
	public NativeTextValue Primary;
	public NativeTextValue Secondary;
	public EntryCollection GetStream(){
		return stream;
	}
	public int GetOffset(){
		return offset;
	}
	internal void SetOffset(int value){
		offset=value;
	}
	public InstructionRecord Header{
		get{
			return header;
		}
	}
	public string[] GetStrings(){
		return strings.Value;
	}
	public CodeBlock2 GetEntries(){
		return entries.Value;
	}
	public ResourceIndex GetBlobs(){
		return blobs.Value;
	}
	public SectionIndex GetResources(){
		return resources.Value;
	}
	public ushort GetFlags(){
		return Header.GetSizeBits();
	}
	public uint GetSize(){
		return Header.GetOffsetA();
	}
	public uint GetAlignment(){
		return Header.GetOffsetB();
	}
	public uint GetLength(){
		return Header.GetOffsetC();
	}
	public uint GetCount(){
		return Header.GetLengthA();
	}
	public uint GetIndex(){
		return Header.GetIndexB();
	}
	public uint GetTotal(){
		return Header.GetIndexC();
	}
	private string[] ReadStrings(){
		string[] arr=new string[GetCount()];
		for(int i=0;i<arr.Length;i++){
			// Each string index is shifted by the current offset, so with offset 10 and count 3
			// the array holds strings 10, 11 and 12. A SetOffset made before the first read
			// therefore changes which strings are read.
			arr[i]=GetStream().GetString(i+GetOffset());
		}
		return arr;
	}
	private CodeBlock2 ReadEntries(){
		return GetStream().Reader().tuo().GetProvider().GetSection(GetFlags());
	}
	private ResourceIndex ReadBlobs(){
		// If the entries or their context is null, there are no blobs and the method returns null.
		var reader=GetEntries()?.GetContext()?.Duplicate();
		if(reader==null){
			return null;
		}
		reader.Position=0;
		// The first Int32 of the section must be 4. Any other value throws before a ResourceIndex
		// is built.
		if(reader.ReadInt32()!=4){
			throw new Exception(ResourceStringTable.GetString(104907751));
		}
		return new ResourceIndex(reader,GetSize());
	}
	private SectionIndex ReadResources(){
		var reader=GetEntries().GetContext().Duplicate();
		// The resource data starts after size plus alignment, and the next GetLength bytes form
		// it. For example, size 0x100 and alignment 0x20 give a start of 0x120.
		reader.Position=GetSize()+GetAlignment();
		return new SectionIndex(ReaderExtensions.jbr<IBinaryStream>(reader,GetLength()),-1L);
	}
	[Serializable]
	private sealed class Loaders{
		public static Func<TableView,string[]> StringsFactory;
		public static Func<TableView,CodeBlock2> EntryFactory;
		public static Func<TableView,ResourceIndex> BlobFactory;
		public static Func<TableView,SectionIndex> ResourceFactory;
		public static readonly Loaders Instance=new Loaders();
		internal string[] LoadStrings(TableView table){
			return table.ReadStrings();
		}
		internal CodeBlock2 LoadEntries(TableView table){
			return table.ReadEntries();
		}
		internal ResourceIndex LoadBlobs(TableView table){
			return table.ReadBlobs();
		}
		internal SectionIndex LoadResources(TableView table){
			return table.ReadResources();
		}
	}
}
internal sealed class KeyedStore{
	private readonly Guid id;
	private Guid? registration;
	private DataCache cache;
	public KeyedStore(Guid id){
		this.id=id;
		cache=DataCache.algh();
	}
	[IndexerName("alks")]
	public KeyAction this[ReferenceKey key]{
		get{
			return cache[key];
		}
		set{
			// The setter blocks until SetAsync finishes and never clears the cache first.
			SetAsync(key,value,false).Wait();
		}
	}
	public Task OpenAsync(Guid registrationId){
		ResultCode result=ComInterop.Unregister(registrationId);
		return Task.CompletedTask;
	}
	/// <summary>
	/// The order is: optionally clear the cache, store the entry, create a COM object from the
	/// cache, then pass the returned Guid to OpenAsync.
	/// </summary>
	public async Task SetAsync(ReferenceKey key,KeyAction value,bool releaseFirst){
		if(releaseFirst){
			cache.algi();
		}
		cache[key]=value;
		Guid created=await ComInterop.CreateAsync<DataCache>(8,cache).ConfigureAwait(false);
		await OpenAsync(created).ConfigureAwait(false);
	}
	public void Reset(){
		cache.algi();
		// The stored registration is passed to Register once and then cleared, so a second Reset
		// only clears the cache.
		if(registration.HasValue){
			ComInterop.Register(registration.Value);
			registration=null;
		}
	}
}
