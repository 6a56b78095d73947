/*
 * The sizes the binary records for one type definition: instance size, native size (-1 when the
 * type has no native layout), and the sizes of its static and thread-static fields.
 */
public sealed class TypeSizeRecord
{
	public uint InstanceSize;
	public int NativeSize;
	public uint StaticFieldsSize;
	public uint ThreadStaticFieldsSize;
}
