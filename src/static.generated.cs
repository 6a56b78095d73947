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
		if(registration.HasValue){
			ComInterop.Register(registration.Value);
		}
		registration=registrationId;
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
