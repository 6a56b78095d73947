/*
 * The shared maps between IL2CPP metadata rows and the Mono.Cecil definitions built from them,
 * filled by AssemblyConverter and CecilTypePatcher and read by TypeResolver and MemberLookup.
 */
using System.Collections.Generic;
using Mono.Cecil;

internal static class MetadataCaches
{
	/// <summary>Each built assembly and the image it was built from.</summary>
	public static readonly Dictionary<AssemblyDefinition, PageWindow> AssemblyMap = new Dictionary<AssemblyDefinition, PageWindow>();

	/// <summary>Type definitions by metadata type index.</summary>
	public static readonly Dictionary<long, TypeDefinition> TypesByKey = new Dictionary<long, TypeDefinition>();

	/// <summary>Every built type definition, in creation order.</summary>
	public static readonly List<TypeDefinition> TypeList = new List<TypeDefinition>();

	public static readonly Dictionary<MemberNode, TypeDefinition> BlpToType = new Dictionary<MemberNode, TypeDefinition>();

	public static readonly Dictionary<TypeDefinition, MemberNode> TypeToBlp = new Dictionary<TypeDefinition, MemberNode>();

	public static readonly Dictionary<FieldRecord, FieldDefinition> FieldsByKey = new Dictionary<FieldRecord, FieldDefinition>();

	public static readonly Dictionary<FieldDefinition, FieldRecord> FieldKeys = new Dictionary<FieldDefinition, FieldRecord>();

	public static readonly Dictionary<MethodDefinition2, MethodDefinition> MethodsByTypeKey = new Dictionary<MethodDefinition2, MethodDefinition>();

	public static readonly Dictionary<MethodDefinition, MethodDefinition2> MethodKeys = new Dictionary<MethodDefinition, MethodDefinition2>();

	/// <summary>Methods by their index in the metadata method table.</summary>
	public static readonly Dictionary<long, MethodDefinition> MethodsByLongKey = new Dictionary<long, MethodDefinition>();

	/// <summary>Methods by native code address.</summary>
	public static readonly Dictionary<ulong, MethodDefinition> MethodsByHash = new Dictionary<ulong, MethodDefinition>();

	/// <summary>Virtual methods by their table slot.</summary>
	public static readonly Dictionary<ushort, MethodDefinition> MethodsByIndex = new Dictionary<ushort, MethodDefinition>();

	public static readonly Dictionary<PropertyRecord, PropertyDefinition> PropertiesByKey = new Dictionary<PropertyRecord, PropertyDefinition>();

	public static readonly Dictionary<PropertyDefinition, PropertyRecord> PropertyKeys = new Dictionary<PropertyDefinition, PropertyRecord>();

	/// <summary>Each type's field descriptors, sorted by offset.</summary>
	public static readonly Dictionary<TypeDefinition, List<FieldDescriptor>> TypeMembers = new Dictionary<TypeDefinition, List<FieldDescriptor>>();
}
