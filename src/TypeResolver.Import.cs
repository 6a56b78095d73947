/*
 * Imports a type record of the loaded binary into the module of a type or method: the record
 * becomes a TypeSignature, the signature a Cecil type through ResolveSignature (generic
 * parameters are looked up on the context and, for a method, on its declaring type), a pointer
 * record is wrapped as a pointer type, and the result is imported with the context as generic
 * context.
 */
using System;
using Mono.Cecil;

public static partial class TypeResolver
{
    public static TypeReference ImportType(IGenericParameterProvider context, PackedRecord record)
    {
        TypeSignature signature = TypeSizeCalculator.ResolveSignature(record);
        IGenericParameterProvider[] providers = context is MethodReference method ? new IGenericParameterProvider[] { method.DeclaringType } : Array.Empty<IGenericParameterProvider>();
        TypeReference type = ResolveSignature(signature, context, providers);
        // A pointer record resolves to its element with HasSuffix set.
        if (type != null && signature.HasSuffix)
        {
            type = new PointerType(type);
        }
        if (type == null || type is GenericParameter)
        {
            return type;
        }

        ModuleDefinition module = context is MemberReference member ? member.Module : null;
        return module == null ? type : module.ImportReference(type, context);
    }
}
