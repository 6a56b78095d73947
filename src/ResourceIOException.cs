/*
 * An IOException that carries the loader whose open failed (see LoadExceptionFactory).
 */
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// The failing loader travels with the error and is read back through Context().
/// </summary>
internal sealed class ResourceIOException:IOException,IEnrichedError{
	private TrackedLoader context;
	public ResourceIOException(TrackedLoader context,string message):base(message){
		SetContext(context);
	}
	public ResourceIOException(TrackedLoader context,string message,int hresult):base(message,hresult){
		SetContext(context);
	}
	[SpecialName]
	public TrackedLoader Context(){
		return context;
	}
	private void SetContext(TrackedLoader value){
		context=value;
	}
}
