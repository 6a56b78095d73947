/*
 * Looks up the metadata row behind a built method and the built method behind a row, and imports
 * generic instance types into a module.
 */
using Mono.Cecil;

internal static class MemberLookup
{
	public static MethodDefinition2 GetMethodInfo(MethodDefinition method)
	{
		return MetadataCaches.MethodKeys.TryGetValue(method, out MethodDefinition2 info) ? info : null;
	}

	public static MethodDefinition GetMethodDefinition(MethodDefinition2 info)
	{
		return MetadataCaches.MethodsByTypeKey.TryGetValue(info, out MethodDefinition method) ? method : null;
	}

	/// <summary>
	/// Imports the instance's element type and each argument, then rebuilds the instance from the
	/// imported parts; generic parameters are kept as they are.
	/// </summary>
	public static TypeReference ImportGenericType(ModuleDefinition module, TypeReference type, IGenericParameterProvider context)
	{
		if (type is GenericParameter)
		{
			return type;
		}
		if (type is GenericInstanceType instance)
		{
			GenericInstanceType result = new GenericInstanceType(module.ImportReference(instance.ElementType, context));
			foreach (TypeReference argument in instance.GenericArguments)
			{
				result.GenericArguments.Add(ImportGenericType(module, argument, context));
			}
			return result;
		}
		return module.ImportReference(type, context);
	}
}
