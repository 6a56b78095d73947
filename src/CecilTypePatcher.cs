/*
 * Fills in Cecil type definitions that come from MetadataCaches. Across all types it adds generic
 * parameters, base types and interfaces. Page by page it adds fields, methods, parameters,
 * properties and events, and records each record-to-definition mapping in both directions. Every
 * assembly gets four attribute types whose string fields carry formatted addresses, offsets and
 * slot numbers, and method bodies get stubs that return a default value. The calls must run in
 * order: ApplyBaseTypesAndInterfaces, then PatchTypes, then ProcessMethods, because override
 * matching walks the methods that PatchTypes added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

internal static partial class CecilTypePatcher
{
    /// <summary>
    /// Per-module cache of the constructor pair found by GetAttributeConstructors. Only the first
    /// lookup for a module scans its types, and later lookups reuse the pair until ClearCache runs.
    /// </summary>
    static readonly Dictionary<ModuleDefinition, (MethodDefinition get, MethodDefinition set)> existingDotNetBuffers = new Dictionary<ModuleDefinition, (MethodDefinition get, MethodDefinition set)>();

    /// <summary>
    /// Empties the constructor cache so that later modules have their types scanned again.
    /// </summary>
    internal static void ClearCache()
    {
        existingDotNetBuffers.Clear();
    }

    /// <summary>
    /// Runs once over every type in MetadataCaches.TypeList. Generic parameters are created before
    /// the base type and interfaces are imported, so they exist when those imports run for the same
    /// type.
    /// </summary>
    public static void ApplyBaseTypesAndInterfaces()
    {
        foreach (var ilTypeDef in MetadataCaches.TypeList)
        {
            var node = MetadataCaches.TypeToBlp[ilTypeDef];
            CreateGenericParameters(node, ilTypeDef);

            var baseTypeKind = node.GetBaseType();
            // A null base type leaves whatever BaseType the definition already has.
            if (baseTypeKind != null)
            {
                ilTypeDef.BaseType = TypeResolver.ImportType(ilTypeDef, baseTypeKind);
            }

            // Interface implementations are added in the order node.Interfaces yields them.
            foreach (var interfaceInfo in node.Interfaces)
                ilTypeDef.Interfaces.Add(new InterfaceImplementation(TypeResolver.ImportType(ilTypeDef, interfaceInfo)));
        }
    }

    /// <summary>
    /// Adds a public parameterless instance constructor, with its name and return type taken from
    /// resource strings. If the looked-up type has a constructor, the body calls the first one and
    /// then returns; otherwise the body is a lone ret. The key is the same one CreateAttributeTypes
    /// uses for the attribute base type, so the types built there chain to their base type.
    /// </summary>
    private static void AddDefaultConstructor(TypeDefinition typeDef)
    {
        var module = typeDef.Module;
        var constructor = new MethodDefinition(
            ResourceStringTable.GetString(105044251),
            MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName,
            module.ImportReference(TypeResolver.FindTypeDefinition(ResourceStringTable.GetString(105095565))));
        var il = constructor.Body.GetILProcessor();
        // FirstOrDefault yields null when the base type has no constructors, which leaves only the
        // ret instruction.
        var baseConstructor = TypeResolver.FindTypeDefinition(ResourceStringTable.GetString(105095587)).GetConstructors().FirstOrDefault();
        if (baseConstructor != null)
        {
            // Pushes the this argument that the base constructor call consumes.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, module.ImportReference(baseConstructor));
        }
        il.Emit(OpCodes.Ret);
        typeDef.Methods.Add(constructor);
    }

    /// <summary>
    /// Builds a type in a namespace taken from a resource string, with one public field of
    /// fieldType for each name, and derives it from baseType.
    /// </summary>
    private static void CreateAttributeType(string name, TypeReference fieldType, TypeReference baseType, AssemblyDefinition assembly, string[] fieldNames)
    {
        var attributeType = new TypeDefinition(ResourceStringTable.GetString(105095610), name, TypeAttributes.BeforeFieldInit, baseType);
        foreach (var fieldName in fieldNames)
        {
            attributeType.Fields.Add(new FieldDefinition(fieldName, FieldAttributes.Public, fieldType));
        }
        // The type must be added to the module before AddDefaultConstructor runs, because that
        // method imports references through typeDef.Module, which is null for a type not yet
        // added.
        assembly.MainModule.Types.Add(attributeType);
        AddDefaultConstructor(attributeType);
    }

    /// <summary>
    /// Creates four attribute types with string fields, all derived from one base type. The first
    /// type's name is what IsNamedFirstType matches, and its four field names are the named
    /// arguments AddMethods writes. AddFields writes only the field name that the second and fourth
    /// types also have.
    /// </summary>
    private static void CreateAttributeTypes(AssemblyDefinition assembly)
    {
        var stringType = assembly.MainModule.ImportReference(TypeResolver.FindTypeDefinition(ResourceStringTable.GetString(105095631)));
        var attributeBaseType = assembly.MainModule.ImportReference(TypeResolver.FindTypeDefinition(ResourceStringTable.GetString(105095587)));
        CreateAttributeType(ResourceStringTable.GetString(105096780), stringType, attributeBaseType, assembly, new[]
        {
            ResourceStringTable.GetString(105095651),
            ResourceStringTable.GetString(105101132),
            ResourceStringTable.GetString(105095657),
            ResourceStringTable.GetString(105095670)
        });
        CreateAttributeType(ResourceStringTable.GetString(105095677), stringType, attributeBaseType, assembly, new[]
        {
            ResourceStringTable.GetString(105101132)
        });
        CreateAttributeType(ResourceStringTable.GetString(105095448), stringType, attributeBaseType, assembly, new[]
        {
            ResourceStringTable.GetString(105037097),
            ResourceStringTable.GetString(105095651),
            ResourceStringTable.GetString(105101132)
        });
        CreateAttributeType(ResourceStringTable.GetString(105095473), stringType, attributeBaseType, assembly, new[]
        {
            ResourceStringTable.GetString(105101132)
        });
    }

    /// <summary>
    /// Creates the attribute types in the assembly of the type keyed by the page's SkipCount, then
    /// patches every type on the page in page order.
    /// </summary>
    public static void PatchTypes(PageWindow page, long imageBase)
    {
        CreateAttributeTypes(MetadataCaches.TypesByKey[(long)page.SkipCount].Module.Assembly);
        foreach (var node in page.PageItems)
        {
            var typeDef = MetadataCaches.BlpToType[node];
            try
            {
                PatchType(node, typeDef, imageBase);
            }
            catch (Exception ex)
            {
                // Rethrows with the type's full name, its module, its declaring type (left empty
                // for top-level types through ?.) and the page name, and keeps the original
                // exception as the inner one.
                throw new Exception(
                    $"{ResourceStringTable.GetString(105095507)}{typeDef.FullName}{ResourceStringTable.GetString(105095533)}{typeDef.Module.Name}{ResourceStringTable.GetString(105095549)}{typeDef.DeclaringType?.FullName}{ResourceStringTable.GetString(105095317)}{page.Name}",
                    ex);
            }
        }
    }

    /// <summary>
    /// Needs PatchTypes to have run on the same page first, because override resolution walks each
    /// type's existing Methods.
    /// </summary>
    public static void ProcessMethods(PageWindow page)
    {
        foreach (var node in page.PageItems)
        {
            AddMethodOverrides(MetadataCaches.BlpToType[node]);
        }
    }

    /// <summary>
    /// Treats each method name containing the separator as an interface name followed by a method
    /// name, split at the last separator. It resolves that interface and looks for a matching
    /// method there. A match is added to the method's Overrides; a name that cannot be resolved or
    /// matched is logged and skipped.
    /// </summary>
    private static void AddMethodOverrides(TypeDefinition typeDef)
    {
        var typeContext = new TypeContext { Definition = typeDef };
        foreach (var method in typeContext.Definition.Methods)
        {
            var methodContext = new MethodOverrideContext { Context = typeContext, Method = method };
            var target = new OverrideTarget { Source = methodContext };
            var methodInfo = MemberLookup.GetMethodInfo(target.Source.Method);

            var separator = ResourceStringTable.GetString(105045964);
            // Names without the separator get no override.
            if (!methodInfo.Name.Contains(separator))
                continue;
            // Names that begin with the separator or with a second resource-string prefix are
            // skipped as well.
            if (methodInfo.Name.StartsWith(separator) || methodInfo.Name.StartsWith(ResourceStringTable.GetString(105095329)))
                continue;

            var interfaceName = methodInfo.Name.Substring(0, methodInfo.Name.LastIndexOf(separator, StringComparison.Ordinal));
            var fullName = methodInfo.Name;
            // The +1 steps past a one-character separator: for a name IFoo, separator, Run, the
            // last separator is at index 4, so MethodName is the text from index 5 on, Run.
            var nameStart = fullName.LastIndexOf(separator, StringComparison.Ordinal) + 1;
            target.MethodName = fullName.Substring(nameStart, fullName.Length - nameStart);

            // Splits the interface name into a resolved type and the names of its generic
            // arguments. An unresolved type is logged and skipped.
            var (targetType, genericArguments) = TypeResolver.ResolveTypeWithArguments(interfaceName);
            target.TargetType = targetType;
            if (target.TargetType == null)
            {
                Logger.LogInfo(string.Concat(ResourceStringTable.GetString(105095337), interfaceName, ResourceStringTable.GetString(105095391), methodInfo.Name));
                continue;
            }

            // Parameter type full names in declaration order, which MatchesSignature compares
            // element by element.
            target.ParameterTypeNames = target.Source.Method.Parameters.Select(parameter => parameter.ParameterType.FullName).ToArray();

            MethodReference overriddenMethod;
            if (genericArguments.Length == 0)
            {
                // SingleOrDefault gives null when no method matches and throws
                // InvalidOperationException when more than one matches; that exception is not
                // caught here.
                overriddenMethod = target.TargetType.Methods.SingleOrDefault(target.MatchesSignature);
            }
            else
            {
                MethodDefinition genericMethod;
                try
                {
                    // For generic targets only the name and parameter count can be compared. Zero
                    // or several candidates throw, and the method is logged and skipped.
                    genericMethod = target.TargetType.Methods.Single(target.MatchesNameAndArity);
                }
                catch (InvalidOperationException)
                {
                    Logger.LogInfo(
                        $"{ResourceStringTable.GetString(105095420)}{target.TargetType.FullName}{ResourceStringTable.GetString(105095237)}{target.MethodName}{ResourceStringTable.GetString(105095260)}{target.Source.Method.Parameters.Count}{ResourceStringTable.GetString(105095290)}{target.Source.Method.FullName}");
                    continue;
                }

                // Every generic argument name goes through ResolveType. The clone is built only
                // when all of them resolve, after importing them, with generic parameters passed
                // through unchanged.
                var argumentTypes = genericArguments.Select(target.ResolveType).ToList();
                if (argumentTypes.All(Predicates.IsPresentTypeFilter ??= new Func<TypeReference, bool>(Predicates.Instance.IsPresentType)))
                {
                    argumentTypes = argumentTypes.Select(target.Source.ImportType).ToList();
                    overriddenMethod = TypeResolver.CloneMethodReference(genericMethod, argumentTypes.ToArray());
                }
                else
                {
                    // FindIndex finds the first unresolved argument so that its name can be
                    // logged.
                    var missingIndex = argumentTypes.FindIndex(Predicates.IsMissingTypePredicate ??= new Predicate<TypeReference>(Predicates.Instance.IsMissingType));
                    Logger.LogInfo(
                        $"{ResourceStringTable.GetString(105096103)}{genericArguments[missingIndex]}{ResourceStringTable.GetString(105096162)}{methodInfo.Name}{ResourceStringTable.GetString(105045964)}");
                    continue;
                }
            }

            if (overriddenMethod != null)
            {
                // The reference is imported with the implementing method as generic context before
                // it is recorded as an override.
                target.Source.Method.Overrides.Add(target.Source.Context.Definition.Module.ImportReference(overriddenMethod, target.Source.Method));
            }
            else
            {
                Logger.LogInfo(
                    $"{ResourceStringTable.GetString(105095936)}{target.Source.Context.Definition.FullName}{ResourceStringTable.GetString(105096005)}{interfaceName}{ResourceStringTable.GetString(105096023)}{target.MethodName}");
            }
        }
    }

    /// <summary>
    /// Fields go first, then methods. Properties and events come after methods because they look up
    /// their accessor definitions through MemberLookup.
    /// </summary>
    private static void PatchType(MemberNode node, TypeDefinition typeDef, long imageBase)
    {
        var (addressConstructor, fieldOffsetConstructor) = GetAttributeConstructors(typeDef);
        var stringType = typeDef.Module.ImportReference(TypeResolver.FindTypeDefinition(ResourceStringTable.GetString(105095631)));
        AddFields(node, typeDef, stringType, fieldOffsetConstructor);
        AddMethods(node, typeDef, addressConstructor, stringType, imageBase);
        AddProperties(node, typeDef, stringType);
        AddEvents(node, typeDef, stringType);
    }

    /// <summary>
    /// On the first call for a module, takes Methods[0] of the first type named like the first
    /// attribute type, and of the first type whose full name matches a second resource key. For
    /// types made by CreateAttributeType, the default constructor is the only method. First throws
    /// InvalidOperationException if no type matches.
    /// </summary>
    private static (MethodDefinition, MethodDefinition) GetAttributeConstructors(TypeDefinition typeDef)
    {
        MethodDefinition addressConstructor;
        MethodDefinition fieldOffsetConstructor;
        if (!existingDotNetBuffers.ContainsKey(typeDef.Module))
        {
            addressConstructor = typeDef.Module.Types
                .First(Predicates.IsFirstTypeFilter ??= new Func<TypeDefinition, bool>(Predicates.Instance.IsNamedFirstType))
                .Methods[0];
            fieldOffsetConstructor = typeDef.Module.Types
                .First(Predicates.IsSecondTypeFilter ??= new Func<TypeDefinition, bool>(Predicates.Instance.IsNamedSecondType))
                .Methods[0];
            existingDotNetBuffers[typeDef.Module] = (addressConstructor, fieldOffsetConstructor);
        }
        else
        {
            (addressConstructor, fieldOffsetConstructor) = existingDotNetBuffers[typeDef.Module];
        }
        return (addressConstructor, fieldOffsetConstructor);
    }

    /// <summary>
    /// For each field record, creates the field, records both mappings, applies a default constant
    /// and RVA data, and computes the field's offset in the binary. Instance fields get an offset
    /// attribute. The collected descriptors are sorted and stored per type.
    /// </summary>
    private static void AddFields(MemberNode node, TypeDefinition typeDef, TypeReference stringType, MethodDefinition fieldOffsetConstructor)
    {
        var fieldDescriptors = new List<FieldDescriptor>();
        // Starts at -1 so that the first increment gives 0, the field's position within
        // node.Fields, which is passed to GetFieldOffset next to the record's own field index.
        int fieldIndex = -1;
        foreach (var fieldRecord in node.Fields)
        {
            fieldIndex++;
            var fieldType = TypeResolver.ImportType(typeDef, fieldRecord.GetFieldType());
            // The ushort cast keeps the low 16 bits of the flags, so for example 0x00010016
            // becomes the attributes 0x0016.
            var fieldDef = new FieldDefinition(fieldRecord.Name, (FieldAttributes)(ushort)fieldRecord.GetFieldType().GetPageIndex(), fieldType);
            typeDef.Fields.Add(fieldDef);
            MetadataCaches.FieldsByKey[fieldRecord] = fieldDef;
            MetadataCaches.FieldKeys[fieldDef] = fieldRecord;
            // HasDefault is read from the attributes just set, so Constant is assigned only when
            // those flags include HasDefault; a null default value leaves it null.
            if (fieldDef.HasDefault)
            {
                fieldDef.Constant = fieldRecord.GetDefaultValue()?.Value;
            }
            // Tests the untruncated flags, but HasFieldRVA lies within the low 16 bits, so the
            // result matches the truncated attributes.
            if ((fieldRecord.GetFieldType().GetPageIndex() & (uint)FieldAttributes.HasFieldRVA) != 0u)
            {
                fieldDef.InitialValue = fieldRecord.InitialData;
            }

            // The offset comes from the loaded binary and depends on the type index, the local
            // position, the record's field index, whether the type is a value type, and whether
            // the field is static.
            int offset = SymbolLoader.CurrentBinary.GetFieldOffset(node.GetTypeIndex(), fieldIndex, fieldRecord.GetFieldIndex(), typeDef.IsValueType, fieldDef.IsStatic);
            fieldDescriptors.Add(CreateFieldDescriptor(fieldType, offset, fieldRecord.Name, fieldDef));
            // Static fields never get an offset attribute, and neither does any field when no
            // constructor was found.
            if (!fieldDef.IsStatic && fieldOffsetConstructor != null)
            {
                var attribute = new CustomAttribute(typeDef.Module.ImportReference(fieldOffsetConstructor));
                // Last() is the descriptor just added. Its Offset is the int offset cast to ulong,
                // so an offset of -1 would be written as 18446744073709551615 in the given format.
                var offsetText = ResourceStringTable.GetString(104997966) + fieldDescriptors.Last().Offset.ToString(ResourceStringTable.GetString(105049985));
                attribute.Fields.Add(new CustomAttributeNamedArgument(ResourceStringTable.GetString(105101132), new CustomAttributeArgument(stringType, offsetText)));
                fieldDef.CustomAttributes.Add(attribute);
            }
        }
        // List.Sort orders the descriptors by FieldDescriptor's own comparison. Each call replaces
        // the type's previous entry in TypeMembers.
        fieldDescriptors.Sort();
        MetadataCaches.TypeMembers[typeDef] = fieldDescriptors;
    }

    /// <summary>
    /// Creates each method, records both mappings, stubs its body and adds its parameters. Methods
    /// with an address or a slot get an attribute carrying them, generic parameters come from the
    /// member row, and the method is indexed by size, address and slot.
    /// </summary>
    private static void AddMethods(MemberNode node, TypeDefinition typeDef, MethodDefinition addressConstructor, TypeReference stringType, long imageBase)
    {
        foreach (var methodInfo in node.Methods)
        {
            var context = new MethodConstraintContext();
            var returnType = methodInfo.GetMethod();
            // The constructor requires a return type, so a placeholder from a resource string is
            // used. The real type is imported after the method has been added to typeDef, so the
            // import works with a method that already has a declaring type.
            context.Method = new MethodDefinition(
                methodInfo.Name,
                (MethodAttributes)methodInfo.AttributeFlags,
                typeDef.Module.ImportReference(TypeResolver.FindTypeDefinition(ResourceStringTable.GetString(105095565))));
            MetadataCaches.MethodsByTypeKey[methodInfo] = context.Method;
            MetadataCaches.MethodKeys[context.Method] = methodInfo;
            typeDef.Methods.Add(context.Method);
            context.Method.ReturnType = TypeResolver.ImportType(context.Method, returnType);
            // Cecil derives HasBody from the method's attributes, so abstract and
            // runtime-implemented methods get no stub.
            if (context.Method.HasBody)
            {
                // Methods of types whose base type full name equals a particular resource string
                // keep an empty body.
                if (typeDef.BaseType?.FullName != ResourceStringTable.GetString(105096038))
                {
                    EmitDefaultReturn(context.Method);
                }
            }
            // TryAdd keeps the first method stored under each key. Later methods with the same
            // size or address, including every method at address 0 after the first, are not
            // recorded.
            MetadataCaches.MethodsByLongKey.TryAdd((long)methodInfo.ComputeSize(), context.Method);
            MetadataCaches.MethodsByHash.TryAdd(methodInfo.GetAddress(), context.Method);
            AddParameters(methodInfo, context.Method);

            // A SemanticsFlags value of 65535 counts as absent, so the attribute is built only
            // when there is a nonzero address or a real slot value.
            var address = methodInfo.GetAddress();
            if (address > 0ul || methodInfo.SemanticsFlags != 65535)
            {
                if (addressConstructor != null)
                {
                    var attribute = new CustomAttribute(typeDef.Module.ImportReference(addressConstructor));
                    if (address > 0ul)
                    {
                        var hexFormat = ResourceStringTable.GetString(105049985);
                        ulong rva = SymbolLoader.CurrentBinary.ToRelative(address);
                        // The symbol key is the type's full name, a separator and the method name.
                        // Overloads share one key, and only the first one seen is stored. With
                        // imageBase 0x140000000 and rva 0x1234, the stored address is 0x140001234.
                        var symbolName = string.Concat(typeDef.FullName, ResourceStringTable.GetString(105039753), methodInfo.Name);
                        if (!ProcessAnalyzer.Instance.Mono.Il2cppSymbols.ContainsKey(symbolName))
                        {
                            ProcessAnalyzer.Instance.Mono.Il2cppSymbols.AddSymbol(symbolName, imageBase + (long)rva);
                        }

                        attribute.Fields.Add(new CustomAttributeNamedArgument(ResourceStringTable.GetString(105095651), new CustomAttributeArgument(stringType, rva.ToString(hexFormat))));
                        // The file offset argument is written only when the address maps to a file
                        // offset; otherwise the address and signature are logged and that argument
                        // is left out.
                        if (SymbolLoader.CurrentBinary.TryToFileOffset(address, out long _))
                        {
                            var fileOffset = SymbolLoader.CurrentBinary.ToFileOffset(address);
                            attribute.Fields.Add(new CustomAttributeNamedArgument(ResourceStringTable.GetString(105101132), new CustomAttributeArgument(stringType, fileOffset.ToString(hexFormat))));
                        }
                        else
                        {
                            Logger.LogInfo($"{ResourceStringTable.GetString(105095809)}{address.ToString(hexFormat)}{ResourceStringTable.GetString(105095866)}{methodInfo.GetSignatureText()}");
                        }
                        // The raw address is written whenever it is nonzero, next to the RVA.
                        attribute.Fields.Add(new CustomAttributeNamedArgument(ResourceStringTable.GetString(105095657), new CustomAttributeArgument(stringType, address.ToString(hexFormat))));
                    }
                    if (methodInfo.SemanticsFlags != 65535)
                    {
                        // The slot value is written in its default ToString form rather than with
                        // the address format.
                        attribute.Fields.Add(new CustomAttributeNamedArgument(ResourceStringTable.GetString(105095670), new CustomAttributeArgument(stringType, methodInfo.SemanticsFlags.ToString())));
                    }
                    context.Method.CustomAttributes.Add(attribute);
                }
            }

            var memberRow = methodInfo.GetMemberRow();
            if (memberRow != null)
            {
                // Each tile of the member row is passed in order to context.AddGenericParameter.
                memberRow.GetTiles().ToList().ForEach(context.AddGenericParameter);
            }
            // Only real slot values are indexed. A later method with the same slot overwrites the
            // earlier entry.
            if (methodInfo.SemanticsFlags < 65535)
            {
                MetadataCaches.MethodsByIndex[methodInfo.SemanticsFlags] = context.Method;
            }
        }
    }

    /// <summary>
    /// Creates each property, with accessor definitions looked up from the getter and setter
    /// records, and records both mappings.
    /// </summary>
    private static void AddProperties(MemberNode node, TypeDefinition typeDef, TypeReference stringType)
    {
        foreach (var propertyRecord in node.Properties)
        {
            var getterInfo = propertyRecord.GetGetter();
            var getter = getterInfo == null ? null : MemberLookup.GetMethodDefinition(getterInfo);
            var setterInfo = propertyRecord.GetSetter();
            var setter = setterInfo == null ? null : MemberLookup.GetMethodDefinition(setterInfo);
            // The getter's return type takes priority. Without a getter, the setter's first
            // parameter gives the type, so that setter must have at least one parameter or the
            // index throws.
            var propertyType = getter?.ReturnType ?? setter?.Parameters[0]?.ParameterType;
            // The attribute flags are cut to 16 bits, as they are for fields.
            var propertyDef = new PropertyDefinition(propertyRecord.Name, (PropertyAttributes)(ushort)propertyRecord.Attributes, typeDef.Module.ImportReference(propertyType))
            {
                GetMethod = getter,
                SetMethod = setter
            };
            typeDef.Properties.Add(propertyDef);
            MetadataCaches.PropertiesByKey[propertyRecord] = propertyDef;
            MetadataCaches.PropertyKeys[propertyDef] = propertyRecord;
        }
    }

    private static void AddEvents(MemberNode node, TypeDefinition typeDef, TypeReference stringType)
    {
        foreach (var eventRecord in node.Events)
        {
            // The event type is imported from the record's ResolveMethod result. Any of the add,
            // remove and raise accessors that are absent stay null.
            var eventDef = new EventDefinition(eventRecord.Name, (EventAttributes)(ushort)eventRecord.GetAttributes(), TypeResolver.ImportType(typeDef, eventRecord.ResolveMethod()));
            var addInfo = eventRecord.GetAddMethod();
            eventDef.AddMethod = addInfo == null ? null : MemberLookup.GetMethodDefinition(addInfo);
            var removeInfo = eventRecord.GetRemoveMethod();
            eventDef.RemoveMethod = removeInfo == null ? null : MemberLookup.GetMethodDefinition(removeInfo);
            var raiseInfo = eventRecord.GetRaiseMethod();
            eventDef.InvokeMethod = raiseInfo == null ? null : MemberLookup.GetMethodDefinition(raiseInfo);
            typeDef.Events.Add(eventDef);
        }
    }

    /// <summary>
    /// Builds the per-field entry that AddFields sorts. For fields declared on the type named by
    /// the string-type key whose type matches a second key, only the descriptor's type becomes a
    /// single-dimension array of it, and the field definition keeps its own type.
    /// </summary>
    private static FieldDescriptor CreateFieldDescriptor(TypeReference fieldType, int offset, string name, FieldDefinition fieldDef)
    {
        if (fieldDef.DeclaringType.FullName == ResourceStringTable.GetString(105095631) && fieldType.FullName == ResourceStringTable.GetString(105095881))
        {
            fieldType = fieldType.MakeArrayType();
        }
        return new FieldDescriptor
        {
            Name = name,
            FieldType = fieldType,
            Offset = (ulong)offset,
            IsStatic = fieldDef.IsStatic,
            Constant = fieldDef.Constant,
            DeclaringType = fieldDef.DeclaringType,
            Definition = fieldDef
        };
    }

    /// <summary>
    /// Stubs a fresh body according to the return type: a bare ret for the placeholder type, a
    /// zero-initialized local for value types, and null for all other types.
    /// </summary>
    private static void EmitDefaultReturn(MethodDefinition method)
    {
        var il = method.Body.GetILProcessor();
        if (method.ReturnType.FullName == ResourceStringTable.GetString(105095565))
        {
            il.Append(il.Create(OpCodes.Ret));
            return;
        }
        if (method.ReturnType.IsValueType)
        {
            // The body was just created and has no other locals, so this local is index 0 and
            // Ldloc_0 reads it back after initobj has zeroed it.
            var local = new VariableDefinition(method.ReturnType);
            method.Body.Variables.Add(local);
            il.Append(il.Create(OpCodes.Ldloca_S, local));
            il.Append(il.Create(OpCodes.Initobj, method.ReturnType));
            il.Append(il.Create(OpCodes.Ldloc_0));
            il.Append(il.Create(OpCodes.Ret));
            return;
        }
        il.Append(il.Create(OpCodes.Ldnull));
        il.Append(il.Create(OpCodes.Ret));
    }

    /// <summary>
    /// Adds parameters in record order. A type flag of 1 turns the parameter type into a
    /// by-reference type, the attributes are cut to 16 bits, and a default constant is set only
    /// when it is non-null.
    /// </summary>
    private static void AddParameters(MethodDefinition2 methodInfo, MethodDefinition method)
    {
        foreach (var parameterInfo in methodInfo.ParameterInfos)
        {
            var parameterType = TypeResolver.ImportType(method, parameterInfo.ParameterType);
            if (parameterInfo.ParameterType.GetFlag() == 1u)
            {
                parameterType = new ByReferenceType(parameterType);
            }
            var parameter = new ParameterDefinition(parameterInfo.Name, (ParameterAttributes)(ushort)parameterInfo.Attributes, parameterType);
            if (parameterInfo.DefaultValue != null)
            {
                parameter.Constant = parameterInfo.DefaultValue;
            }
            method.Parameters.Add(parameter);
        }
    }

    private sealed partial class MethodConstraintContext
    {
        /// <summary>
        /// The method whose generic context constraint types are imported in.
        /// </summary>
        public MethodDefinition Method;
        public Func<PackedRecord, GenericParameterConstraint> ConstraintConverter;

        /// <summary>
        /// Wraps the constraint type, imported against Method, in a Cecil constraint.
        /// </summary>
        internal GenericParameterConstraint CreateGenericConstraint(PackedRecord constraintType)
        {
            return new GenericParameterConstraint(TypeResolver.ImportType(Method, constraintType));
        }
    }

    private sealed class TypeConstraintContext
    {
        /// <summary>
        /// The type whose generic context constraint types are imported in.
        /// </summary>
        public TypeDefinition Type;
        public Func<PackedRecord, GenericParameterConstraint> ConstraintConverter;

        internal GenericParameterConstraint CreateGenericConstraint(PackedRecord constraintType)
        {
            // Same as the method variant, but it imports against the type.
            return new GenericParameterConstraint(TypeResolver.ImportType(Type, constraintType));
        }
    }

    private sealed class MethodOverrideContext
    {
        /// <summary>
        /// The implementing method, used as generic context for imports.
        /// </summary>
        public MethodDefinition Method;
        public TypeContext Context;

        /// <summary>
        /// Generic parameters are returned unchanged; every other type is imported into the
        /// declaring type's module with Method as context.
        /// </summary>
        internal TypeReference ImportType(TypeReference type)
        {
            if (type is GenericParameter)
                return type;
            return Context.Definition.Module.ImportReference(type, Method);
        }
    }

    private sealed class OverrideTarget
    {
        /// <summary>
        /// The method name taken after the last separator, filled in by AddMethodOverrides before
        /// the predicates run.
        /// </summary>
        public string MethodName;
        public string[] ParameterTypeNames;
        public TypeDefinition TargetType;
        public MethodOverrideContext Source;

        /// <summary>
        /// Matches on name, parameter count and return type full name, then compares each parameter
        /// type full name in order with ParameterTypeNames.
        /// </summary>
        internal bool MatchesSignature(MethodDefinition candidate)
        {
            if (candidate.Name == MethodName
                && candidate.Parameters.Count == Source.Method.Parameters.Count
                && candidate.ReturnType.FullName == Source.Method.ReturnType.FullName)
            {
                var selector = Predicates.ParameterFullNameSelector ??= new Func<ParameterDefinition, string>(Predicates.Instance.GetParameterTypeFullName);
                return candidate.Parameters.Select(selector).SequenceEqual(ParameterTypeNames);
            }
            return false;
        }

        /// <summary>
        /// Used for generic targets, whose method definitions may use generic parameters where the
        /// implementing method has concrete types, so parameter and return types are not compared.
        /// </summary>
        internal bool MatchesNameAndArity(MethodDefinition candidate)
        {
            if (candidate.Name != MethodName)
                return false;
            return candidate.Parameters.Count == Source.Method.Parameters.Count;
        }

        /// <summary>
        /// Resolves a type name for a generic argument. An unresolvable name becomes a generic
        /// parameter of TargetType, resolved against the source type. Generic names are resolved
        /// recursively, and the whole result is null if any nested argument is null.
        /// </summary>
        internal TypeReference ResolveType(string typeName)
        {
            var (resolvedType, genericArguments) = TypeResolver.ResolveTypeWithArguments(typeName);
            if (resolvedType == null)
            {
                return GenericParameterResolver.ResolveGenericType(new GenericParameter(typeName, TargetType), Source.Context.Definition, null);
            }
            if (genericArguments.Length != 0)
            {
                var argumentTypes = genericArguments.Select(ResolveType).ToArray();
                if (argumentTypes.Any(Predicates.IsMissingTypeFilter ??= new Func<TypeReference, bool>(Predicates.Instance.IsNullType)))
                {
                    return null;
                }
                return MemberLookup.ImportGenericType(Source.Context.Definition.Module, resolvedType.MakeGenericInstanceType(argumentTypes), null);
            }
            return resolvedType;
        }
    }

    /// <summary>
    /// Shared delegates are created lazily through ??= on first use and bound to the single
    /// Instance.
    /// </summary>
    private sealed class Predicates
    {
        public static Func<ParameterDefinition, string> ParameterNameSelector;
        public static Func<ParameterDefinition, string> ParameterFullNameSelector;
        public static Func<TypeReference, bool> IsMissingTypeFilter;
        public static Func<TypeReference, bool> IsPresentTypeFilter;
        public static Predicate<TypeReference> IsMissingTypePredicate;
        public static Func<TypeDefinition, bool> IsFirstTypeFilter;
        public static Func<TypeDefinition, bool> IsSecondTypeFilter;
        public static readonly Predicates Instance = new Predicates();

        internal string GetParameterTypeName(ParameterDefinition parameter)
        {
            return parameter.ParameterType.FullName;
        }

        internal string GetParameterTypeFullName(ParameterDefinition parameter)
        {
            return parameter.ParameterType.FullName;
        }

        internal bool IsNullType(TypeReference type)
        {
            return type == null;
        }

        internal bool IsPresentType(TypeReference type)
        {
            return type != null;
        }

        internal bool IsMissingType(TypeReference type)
        {
            return type == null;
        }

        /// <summary>
        /// Compares the short name with the first attribute type's name.
        /// </summary>
        internal bool IsNamedFirstType(TypeDefinition type)
        {
            return type.Name == ResourceStringTable.GetString(105096780);
        }

        /// <summary>
        /// Compares the full name, namespace included, with a different resource key.
        /// </summary>
        internal bool IsNamedSecondType(TypeDefinition type)
        {
            return type.FullName == ResourceStringTable.GetString(105096807);
        }
    }

    private sealed class TypeContext
    {
        /// <summary>
        /// The type whose methods are scanned; every MethodOverrideContext from one
        /// AddMethodOverrides call shares it.
        /// </summary>
        public TypeDefinition Definition;
    }
}
