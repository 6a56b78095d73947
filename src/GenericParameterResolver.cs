/*
 * Resolves a generic parameter of a generic type against a type that derives from or implements an
 * instance of it: the parameter's position in its owner gives the argument of that instance.
 */
using System.Linq;
using Mono.Cecil;

internal static class GenericParameterResolver
{
	/// <summary>
	/// Walks type, its interfaces and its base types for an instance of the parameter's owner and
	/// returns the argument at the parameter's position (matched by name). A method generic
	/// parameter resolves against method when it is a generic instance. Without a match the
	/// parameter itself is returned.
	/// </summary>
	public static TypeReference ResolveGenericType(GenericParameter parameter, TypeDefinition type, MethodReference method)
	{
		if (parameter.Type == GenericParameterType.Method)
		{
			if (method is GenericInstanceMethod instanceMethod)
			{
				int methodPosition = IndexOfParameter(instanceMethod.ElementMethod.GenericParameters, parameter.Name);
				if (methodPosition >= 0 && methodPosition < instanceMethod.GenericArguments.Count)
				{
					return instanceMethod.GenericArguments[methodPosition];
				}
			}
			return parameter;
		}

		if (!(parameter.Owner is TypeReference owner))
		{
			return parameter;
		}
		int position = IndexOfParameter(owner.GenericParameters, parameter.Name);
		if (position < 0)
		{
			return parameter;
		}

		TypeDefinition current = type;
		while (current != null)
		{
			foreach (TypeReference candidate in current.Interfaces.Select(implementation => implementation.InterfaceType).Append(current.BaseType))
			{
				if (candidate is GenericInstanceType instance && instance.ElementType.FullName == owner.FullName && position < instance.GenericArguments.Count)
				{
					return instance.GenericArguments[position];
				}
			}
			current = current.BaseType?.Resolve();
		}
		return parameter;
	}

	private static int IndexOfParameter(Mono.Collections.Generic.Collection<GenericParameter> parameters, string name)
	{
		for (int i = 0; i < parameters.Count; i++)
		{
			if (parameters[i].Name == name)
			{
				return i;
			}
		}
		return -1;
	}
}
