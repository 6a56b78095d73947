/*
 * Resolves type names and parsed type signatures into Mono.Cecil type references, searching the
 * types held in MetadataCaches. InitializeKnownTypes fills the well-known type fields and the
 * alias table through FindTypeDefinition, which checks a case-insensitive result cache before
 * running the multi-step name search in ResolveUncached. Generic names are split into argument
 * strings, and ResolveSignature walks a signature tree, building generic instances through
 * MakeGenericInstance and finding generic parameters across a chain of providers. GetTypeSize adds
 * up the field sizes of value types from a fixed size table, and ClearCaches resets the shared
 * static caches so that later lookups search again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil.Rocks;

public static partial class TypeResolver
{
    /// <summary>
    /// These well-known type fields stay null until InitializeKnownTypes runs, and any of them
    /// stays null if its name does not resolve.
    /// </summary>
    internal static Mono.Cecil.TypeDefinition ObjectType;

    internal static Mono.Cecil.TypeDefinition StringType;

    internal static Mono.Cecil.TypeDefinition Int32Type;

    internal static Mono.Cecil.TypeDefinition BooleanType;

    internal static Mono.Cecil.TypeDefinition ByteType;

    internal static Mono.Cecil.TypeDefinition CharType;

    internal static Mono.Cecil.TypeDefinition DoubleType;

    internal static Mono.Cecil.TypeDefinition SingleType;

    internal static Mono.Cecil.TypeDefinition Int64Type;

    internal static Mono.Cecil.TypeDefinition DecimalType;

    internal static Mono.Cecil.TypeDefinition EnumType;

    internal static Mono.Cecil.TypeDefinition DelegateType;

    private static System.Collections.Generic.List<ulong> sizes;

    private static readonly object syncRoot = new object();

    private static System.Collections.Generic.Dictionary<string, Mono.Cecil.TypeDefinition> aliasTypes = new System.Collections.Generic.Dictionary<string, Mono.Cecil.TypeDefinition>();

    private static readonly System.Collections.Generic.Dictionary<string, System.Tuple<Mono.Cecil.TypeDefinition, string[]>> resolveCache = new System.Collections.Generic.Dictionary<string, System.Tuple<Mono.Cecil.TypeDefinition, string[]>>();

    /// <summary>
    /// The initializer runs once, when the class is first used, so the two pointer-width entries
    /// keep the 4 or 8 chosen from SymbolLoader.CurrentBinary at that moment even if a different
    /// binary is loaded later.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, ulong> typeSizes = new System.Collections.Generic.Dictionary<string, ulong>(14)
    {
        { ResourceStringTable.GetString(105089979), 1ul },
        { ResourceStringTable.GetString(105099966), 1ul },
        { ResourceStringTable.GetString(105075844), 1ul },
        { ResourceStringTable.GetString(105102383), 2ul },
        { ResourceStringTable.GetString(105097168), 2ul },
        { ResourceStringTable.GetString(105076089), 2ul },
        { ResourceStringTable.GetString(105102411), 4ul },
        { ResourceStringTable.GetString(105097181), 4ul },
        { ResourceStringTable.GetString(105075862), 4ul },
        { ResourceStringTable.GetString(105102439), 8ul },
        { ResourceStringTable.GetString(105097198), 8ul },
        { ResourceStringTable.GetString(105087182), 8ul },
        { ResourceStringTable.GetString(105075735), SymbolLoader.CurrentBinary.useSmallIntegers ? 4ul : 8ul },
        { ResourceStringTable.GetString(105075744), SymbolLoader.CurrentBinary.useSmallIntegers ? 4ul : 8ul }
    };

    private static readonly System.Text.RegularExpressions.Regex namePattern = new System.Text.RegularExpressions.Regex(ResourceStringTable.GetString(105075762), System.Text.RegularExpressions.RegexOptions.Compiled);

    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> nameCache = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Register2, string> registerNames = new System.Collections.Concurrent.ConcurrentDictionary<Register2, string>();

    /// <summary>
    /// After this call the alias table is empty, so alias names stop resolving until
    /// InitializeKnownTypes runs again; cached results, including cached failures, are dropped so
    /// the next lookup searches the type list again.
    /// </summary>
    internal static void ClearCaches()
    {
        aliasTypes.Clear();
        resolveCache.Clear();
        SymbolCache2.Entries.Clear();
    }

    /// <summary>
    /// The known types are looked up before the alias table is rebuilt, so these lookups go through
    /// the name search and not the aliases; each result also lands in resolveCache under its
    /// lowercased name.
    /// </summary>
    public static void InitializeKnownTypes()
    {
        ObjectType = FindTypeDefinition(ResourceStringTable.GetString(105075793));
        StringType = FindTypeDefinition(ResourceStringTable.GetString(105095631));
        Int32Type = FindTypeDefinition(ResourceStringTable.GetString(105075813));
        BooleanType = FindTypeDefinition(ResourceStringTable.GetString(105075832));
        ByteType = FindTypeDefinition(ResourceStringTable.GetString(105076620));
        CharType = FindTypeDefinition(ResourceStringTable.GetString(105076640));
        DoubleType = FindTypeDefinition(ResourceStringTable.GetString(105076663));
        SingleType = FindTypeDefinition(ResourceStringTable.GetString(105076683));
        Int64Type = FindTypeDefinition(ResourceStringTable.GetString(105076703));
        DecimalType = FindTypeDefinition(ResourceStringTable.GetString(105076720));
        EnumType = FindTypeDefinition(ResourceStringTable.GetString(105076487));
        DelegateType = FindTypeDefinition(ResourceStringTable.GetString(105077965));
        aliasTypes = new System.Collections.Generic.Dictionary<string, Mono.Cecil.TypeDefinition>
        {
            { ResourceStringTable.GetString(105076520), StringType },
            { ResourceStringTable.GetString(105076533), Int32Type },
            { ResourceStringTable.GetString(105076544), BooleanType },
            { ResourceStringTable.GetString(105076556), ByteType },
            { ResourceStringTable.GetString(105076569), CharType },
            { ResourceStringTable.GetString(105076583), Int64Type },
            { ResourceStringTable.GetString(105076594), DoubleType },
            { ResourceStringTable.GetString(105076601), SingleType }
        };
    }

    /// <summary>
    /// Matches on shape and name only: a generic signature matches when the type has the same
    /// number of generic parameters, and the argument signatures themselves are never compared.
    /// </summary>
    public static bool SignatureMatches(TypeSignature signature, Mono.Cecil.TypeReference type)
    {
        if (!signature.HasBaseType && !signature.IsModified && !signature.HasArgumentList)
        {
            return false;
        }

        if (signature.BaseType.Name != type.Name)
        {
            return false;
        }

        // A plain named signature is compared with the open definition of a generic instance, so
        // it can match a constructed type through its element type.
        if (signature.HasBaseType && !signature.HasArgumentList)
        {
            if (type.IsGenericInstance)
            {
                return SignatureMatches(signature, ((Mono.Cecil.GenericInstanceType)type).ElementType);
            }

            return signature.BaseType.GetFullName() == type.FullName;
        }

        // An array signature that is not also a named type with an argument list passes the first
        // check but always gets false here.
        if (!signature.HasBaseType || !signature.HasArgumentList)
        {
            return false;
        }

        if (!type.HasGenericParameters || type.GenericParameters.Count != signature.Arguments.Length)
        {
            return false;
        }

        return true;
    }

    public static Mono.Cecil.TypeDefinition FindTypeDefinition(string name)
    {
        return ResolveTypeWithArguments(name).Item1;
    }

    /// <summary>
    /// A null name gives a null type with no arguments and is not cached.
    /// </summary>
    public static System.Tuple<Mono.Cecil.TypeDefinition, string[]> ResolveTypeWithArguments(string name)
    {
        if (name == null)
        {
            return new System.Tuple<Mono.Cecil.TypeDefinition, string[]>(null, System.Array.Empty<string>());
        }

        // The key is lowercased with the invariant culture, so names that differ only in letter
        // case share one cache entry, and an unresolved name is cached as a null result as well.
        string key = name.ToLower(System.Globalization.CultureInfo.InvariantCulture);
        if (resolveCache.TryGetValue(key, out System.Tuple<Mono.Cecil.TypeDefinition, string[]> tuple))
        {
            return tuple;
        }

        System.Tuple<Mono.Cecil.TypeDefinition, string[]> item = ResolveUncached(name);
        resolveCache[key] = item;
        return item;
    }

    /// <summary>
    /// Tries each strategy in turn and returns on the first hit: exact alias, full name ignoring
    /// case, suffix stripping, generic argument parsing, a prefixed full name, a unique simple
    /// name, and finally a unique ending of the full name.
    /// </summary>
    private static System.Tuple<Mono.Cecil.TypeDefinition, string[]> ResolveUncached(string name)
    {
        // The alias check uses the dictionary's default comparer, so it is case-sensitive, unlike
        // the full-name search that follows.
        if (aliasTypes.ContainsKey(name))
        {
            return new System.Tuple<Mono.Cecil.TypeDefinition, string[]>(aliasTypes[name], System.Array.Empty<string>());
        }

        string qualifiedName = null;
        Mono.Cecil.TypeDefinition typeDefinition = MetadataCaches.TypeList.Find((Mono.Cecil.TypeDefinition type) => name.Equals((type != null) ? type.FullName : (null), StringComparison.OrdinalIgnoreCase));
        string[] array;
        // A name with this suffix is resolved without its last two characters; the recursive call
        // goes through the cache, so its result is also stored under the shorter key.
        if (name.EndsWith(ResourceStringTable.GetString(105043303)))
        {
            string text = name;
            return ResolveTypeWithArguments(text.Substring(0, text.Length - 2));
        }

        array = Array.Empty<string>();
        if (typeDefinition == null && name.Contains(ResourceStringTable.GetString(105095329)))
        {
            string text2 = name;
            // The argument text runs from just after the first marker up to, but not including,
            // the final character of the name.
            int num = name.IndexOf(ResourceStringTable.GetString(105095329), StringComparison.Ordinal) + 1;
            array = SplitArguments(text2.Substring(num, text2.Length - 1 - num));
            name = name.Substring(0, name.IndexOf(ResourceStringTable.GetString(105095329), StringComparison.Ordinal));
            // When the remaining name lacks the second marker, that marker and the argument count
            // are appended, so a name given with three arguments is searched with 3 at its end.
            if (!name.Contains(ResourceStringTable.GetString(105075097)))
            {
                name = name + ResourceStringTable.GetString(105075097) + array.Length;
            }

            // This second search compares full names with exact case, unlike the first one.
            typeDefinition = MetadataCaches.TypeList.Find(type => type.FullName == name);
        }

        if (typeDefinition != null)
        {
            return new System.Tuple<Mono.Cecil.TypeDefinition, string[]>(typeDefinition, array);
        }

        qualifiedName = ResourceStringTable.GetString(105075105) + name;
        typeDefinition = MetadataCaches.TypeList.Find(type => qualifiedName.Equals(type?.FullName!, StringComparison.OrdinalIgnoreCase));
        if (typeDefinition != null)
        {
            return new System.Tuple<Mono.Cecil.TypeDefinition, string[]>(typeDefinition, array);
        }

        // A simple-name match is accepted only when exactly one type has that name; two or more
        // matches leave the type null.
        System.Collections.Generic.List<Mono.Cecil.TypeDefinition> list = MetadataCaches.TypeList.Where(type => name.Equals(type?.Name!, StringComparison.OrdinalIgnoreCase)).ToList();
        if (list.Count == 1)
        {
            typeDefinition = list.First();
        }

        if (typeDefinition != null || !name.Contains(ResourceStringTable.GetString(105045964)))
        {
            return new System.Tuple<Mono.Cecil.TypeDefinition, string[]>(typeDefinition, array);
        }

        qualifiedName = name;
        // Nested types appear with '/' in Cecil full names, so '/' is turned into '.' before the
        // ending is compared; again only a single match is accepted.
        list = MetadataCaches.TypeList.Where(type => ((type != null) ? type.FullName : (null)).Replace('/', '.').EndsWith(qualifiedName)).ToList();
        if (list.Count == 1)
        {
            typeDefinition = list.First();
        }

        return new System.Tuple<Mono.Cecil.TypeDefinition, string[]>(typeDefinition, array);
    }

    /// <summary>
    /// Commas split arguments only at nesting depth zero, so "A&lt;B,C&gt;,D" gives "A&lt;B,C&gt;"
    /// and "D"; text without '&lt;' is simply split on every comma.
    /// </summary>
    private static string[] SplitArguments(string arguments)
    {
        if (!arguments.Contains('<'))
        {
            return arguments.Split(',');
        }

        int num = 0;
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        string text = arguments;
        foreach (char c in text)
        {
            if (c == '<')
            {
                num++;
            }

            if (c == '>')
            {
                num--;
            }

            if (num == 0 && c == ',')
            {
                list.Add(stringBuilder.ToString());
                stringBuilder.Clear();
            }
            else
            {
                stringBuilder.Append(c);
            }
        }

        list.Add(stringBuilder.ToString());
        return list.ToArray();
    }

    /// <summary>
    /// Only type-level generic parameters are counted, and the count must equal the number of
    /// arguments, otherwise an ArgumentException lists both sides.
    /// </summary>
    private static Mono.Cecil.TypeReference MakeGenericInstance(this Mono.Cecil.TypeReference type, Mono.Cecil.TypeReference[] arguments)
    {
        Mono.Cecil.GenericInstanceType genericInstanceType;
        System.Collections.Generic.List<Mono.Cecil.GenericParameter> list;
        list = type.GenericParameters.Where(parameter => parameter.Type == Mono.Cecil.GenericParameterType.Type).ToList();
        if (list.Count != arguments.Length)
        {
            throw new ArgumentException($"{ResourceStringTable.GetString(105075123)}{type}{ResourceStringTable.GetString(105075168)}{list.Count}{ResourceStringTable.GetString(105075195)}{Formatter.Join(list)}{ResourceStringTable.GetString(105074965)}{arguments.Length}{ResourceStringTable.GetString(105074988)}{Formatter.Join(arguments)}{ResourceStringTable.GetString(105045980)}");
        }

        genericInstanceType = new Mono.Cecil.GenericInstanceType(type);
        Mono.Cecil.TypeReference[] array = arguments;
        foreach (Mono.Cecil.TypeReference typeReference in array)
        {
            genericInstanceType.GenericArguments.Add(typeReference);
        }

        return genericInstanceType;
    }

    /// <summary>
    /// The copy targets the declaring type built as a generic instance from the given arguments, so
    /// the argument count must match that type's type parameters or MakeGenericInstance throws.
    /// </summary>
    public static Mono.Cecil.MethodReference CloneMethodReference(this Mono.Cecil.MethodReference method, Mono.Cecil.TypeReference[] arguments)
    {
        Mono.Cecil.ParameterDefinition parameterDefinition;
        Mono.Cecil.MethodReference methodReference = new Mono.Cecil.MethodReference(method.Name, method.ReturnType)
        {
            DeclaringType = method.DeclaringType.MakeGenericInstance(arguments),
            HasThis = method.HasThis,
            ExplicitThis = method.ExplicitThis,
            CallingConvention = method.CallingConvention
        };
        foreach (Mono.Cecil.ParameterDefinition parameter in method.Parameters)
        {
            parameterDefinition = parameter;
            // Only each parameter's type is carried over; names and attributes of the original
            // parameters are not copied.
            methodReference.Parameters.Add(new Mono.Cecil.ParameterDefinition(parameterDefinition.ParameterType));
        }

        foreach (Mono.Cecil.GenericParameter genericParameter in method.GenericParameters)
        {
            // Method generic parameters are recreated by name with the new reference as their
            // owner, so they belong to the copy and not to the original method.
            methodReference.GenericParameters.Add(new Mono.Cecil.GenericParameter(genericParameter.Name, methodReference));
        }

        return methodReference;
    }

    public static ulong GetTypeSize(Mono.Cecil.TypeReference type)
    {
        // A non-primitive value type that resolves is sized as the sum of its instance field
        // sizes, with no padding added; a struct with fields of sizes 4 and 8 gives 12.
        if (type.IsValueType && !type.IsPrimitive)
        {
            Mono.Cecil.TypeDefinition typeDefinition = type.Resolve();
            if (typeDefinition != null)
            {
                return (ulong)typeDefinition.Fields.Where((Mono.Cecil.FieldDefinition field) => !field.IsStatic).Select((Mono.Cecil.FieldDefinition field) => field.FieldType).Select((Mono.Cecil.TypeReference fieldType) =>
                {
                    // A field whose type is the struct itself would recurse forever, so that case
                    // throws instead.
                    if (fieldType != type)
                    {
                        return GetTypeSize(fieldType);
                    }

                    throw new Exception($"{ResourceStringTable.GetString(105075904)}{type}{ResourceStringTable.GetString(105075961)}{fieldType}");
                }).Sum(size => (long) size);
            }
        }

        // Names missing from the table, such as reference types, fall back to the pointer-width
        // entry, which is 4 on a 32-bit binary and 8 otherwise.
        if (!typeSizes.TryGetValue(type.Name, out var value))
        {
            return typeSizes[ResourceStringTable.GetString(105075735)];
        }

        return value;
    }

    /// <summary>
    /// Nested array types are unwrapped all the way down, so int[][] gives int.
    /// </summary>
    public static Mono.Cecil.TypeReference GetArrayElementType(this Mono.Cecil.ArrayType arrayType)
    {
        Mono.Cecil.TypeReference typeReference;
        Mono.Cecil.TypeReference elementType = arrayType.ElementType;
        Mono.Cecil.ArrayType innerArrayType = elementType as Mono.Cecil.ArrayType;

        if (innerArrayType != null)
        {
            typeReference = GetArrayElementType(innerArrayType);
        }
        else if (elementType != null)
        {
            typeReference = elementType;
        }
        else
        {
            // A missing element type is reported through ErrorReporter.Report and the method returns
            // null.
            ErrorReporter.Report(arrayType.FullName, null);
            typeReference = null;
        }

        return typeReference;
    }

    /// <summary>
    /// The provider is searched first for generic parameter names, then the providers array in
    /// order; nested generic arguments and array elements are resolved with the same provider and
    /// chain, so a name means the enclosing method's or type's parameter.
    /// </summary>
    public static Mono.Cecil.TypeReference ResolveSignature(TypeSignature signature, Mono.Cecil.IGenericParameterProvider provider,
        Mono.Cecil.IGenericParameterProvider[] providers)
    {
        if (signature == null)
        {
            return null;
        }

        Mono.Cecil.TypeReference typeReference;
        if (!signature.IsModified && signature.HasBaseType && !signature.HasArgumentList)
        {
            // A plain named type is looked up in MetadataCaches.BlpToType by its base type.
            typeReference = MetadataCaches.BlpToType[signature.BaseType];
        }
        else if (signature.HasArgumentList)
        {
            Mono.Cecil.TypeDefinition ownerType = MetadataCaches.BlpToType[signature.BaseType];
            typeReference = ownerType.MakeGenericInstance(signature.Arguments.Select((TypeSignature argument) =>
            {
                Mono.Cecil.TypeReference typeReference2 = ResolveSignature(argument, provider, providers);
                return typeReference2;
            }).ToArray());
        }
        else if (signature.IsModified)
        {
            // The element is resolved with the same provider chain, and ModifierKind sets how many
            // array levels wrap it, so 2 gives T[][].
            typeReference = ResolveSignature(signature.InnerType, provider, providers);
            for (int i = 0; i < signature.ModifierKind; i++)
            {
                typeReference = typeReference.MakeArrayType();
            }
        }
        else
        {
            // Reaching this branch means the signature is treated as a generic parameter name,
            // which needs a provider to own it.
            if (provider == null)
            {
                throw new ArgumentException($"{ResourceStringTable.GetString(105075009)}{signature}{ResourceStringTable.GetString(105075054)}", ResourceStringTable.GetString(105074852));
            }

            Mono.Cecil.GenericParameter genericParameter;
            genericParameter = provider.GenericParameters.FirstOrDefault((Mono.Cecil.GenericParameter parameter) => parameter.Name == signature.SimpleName);
            if (genericParameter != null)
            {
                return genericParameter;
            }

            foreach (Mono.Cecil.IGenericParameterProvider current in providers)
            {
                if (current != null)
                {
                    genericParameter = current.GenericParameters.FirstOrDefault((Mono.Cecil.GenericParameter parameter) => parameter.Name == signature.SimpleName);
                    if (genericParameter != null)
                    {
                        return genericParameter;
                    }
                }
            }

            // When no provider declares the name, a new generic parameter owned by the provider is
            // created; it is not added to that provider's GenericParameters list.
            typeReference = new Mono.Cecil.GenericParameter(signature.SimpleName, provider);
        }

        return typeReference;
    }

    /// <summary>
    /// Subtracts the code of '0' (48), so '7' gives 7; characters other than the digits 0 to 9 give
    /// values outside that range, such as 'a' giving 49.
    /// </summary>
    public static int ToDigitValue(this char character)
    {
        return character - 48;
    }
}
