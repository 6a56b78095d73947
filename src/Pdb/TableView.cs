using System;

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
	/// <summary>
	/// Reads one module record of the DBI module list (DBI ModInfo) from input: the fixed header,
	/// then the module name and the object file name, then pads to 4 bytes.
	/// </summary>
	public TableView(IBinaryStream input,EntryCollection stream){
		this.stream=stream;
		stringsFactory=Loaders.StringsFactory??(Loaders.StringsFactory=Loaders.Instance.LoadStrings);
		entriesFactory=Loaders.EntryFactory??(Loaders.EntryFactory=Loaders.Instance.LoadEntries);
		blobsFactory=Loaders.BlobFactory??(Loaders.BlobFactory=Loaders.Instance.LoadBlobs);
		resourcesFactory=Loaders.ResourceFactory??(Loaders.ResourceFactory=Loaders.Instance.LoadResources);
		strings=new LazyValue<string[],TableView>(this,stringsFactory);
		entries=new LazyValue<CodeBlock2,TableView>(this,entriesFactory);
		blobs=new LazyValue<ResourceIndex,TableView>(this,blobsFactory);
		resources=new LazyValue<SectionIndex,TableView>(this,resourcesFactory);
		header=InstructionRecord.Create(input);
		Primary=input.ReadNativeText();
		Secondary=input.ReadNativeText();
		ReaderExtensions.AlignTo(input,4L);
	}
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
		return GetStream().Reader().GetSession().GetProvider().GetSection(GetFlags());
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
		return new SectionIndex(ReaderExtensions.Slice(reader,GetLength()),-1L);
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
