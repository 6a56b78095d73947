/*
 * Builds one Mono.Cecil assembly per block of a parsed ModuleImage and fills its module with type
 * definitions made from the block's member nodes. LoadAssemblies runs BuildAssembly on each block.
 * BuildAssembly calls DefineType for each item and then records the block in AssemblyMap.
 * DefineType keys every type by GetTypeIndex() in shared MetadataCaches maps, so a type that already
 * exists, for instance as a nested entry, is reused instead of being created twice.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Mono.Cecil;

[SuppressMessage("ReSharper", "LocalizableElement")]
internal static class AssemblyConverter
{
    /// <summary>
    /// This is a non-public instance field of TypeReference, found once by a name held in
    /// ResourceStringTable; DefineType writes a byte code into it.
    /// </summary>
    private static readonly FieldInfo ElementTypeField = typeof(TypeReference).GetField(ResourceStringTable.GetString(105076070), BindingFlags.NonPublic | BindingFlags.Instance);

    internal static List<AssemblyDefinition> LoadAssemblies(ModuleImage image, ModuleParameters parameters)
    {
        AssemblyConverter.ModuleCreationContext context = new AssemblyConverter.ModuleCreationContext();
        context.Parameters = parameters;
        // Only AssemblyMap is cleared here, so the type caches keep whatever earlier calls stored.
        // ToList forces the lazy Select, so every block is built before the method returns.
        MetadataCaches.AssemblyMap.Clear();
        return Enumerable.ToList<AssemblyDefinition>(Enumerable.Select<PageWindow, AssemblyDefinition>(image.blocks, new Func<PageWindow, AssemblyDefinition>(context.CreateAssembly)));
    }

    private static AssemblyDefinition BuildAssembly(ModuleParameters parameters, PageWindow block)
    {
        AssemblyDefinition assembly = AssemblyDefinition.CreateAssembly(new AssemblyNameDefinition(block.Name.Replace(ResourceStringTable.GetString(105106164), string.Empty), new Version(0, 0, 0, 0)), block.Name, parameters);

        ModuleDefinition module = assembly.MainModule;
        module.Types.Clear();

        foreach (MemberNode item in block.PageItems)
        {
            DefineType(item, module);
        }

        MetadataCaches.AssemblyMap[assembly] = block;
        return assembly;
    }

    /// <summary>
    /// Returns a nonzero code when the name equals one of fifteen resource strings. Null or any
    /// other name gives 0, which DefineType treats as having no code.
    /// </summary>
    private static int GetElementTypeCode(string name)
    {
        if (name == null)
        {
            return 0;
        }
        if (name == ResourceStringTable.GetString(105076082)) return 1;
        if (name == ResourceStringTable.GetString(105075844)) return 2;
        if (name == ResourceStringTable.GetString(105076089)) return 3;
        if (name == ResourceStringTable.GetString(105099966)) return 4;
        if (name == ResourceStringTable.GetString(105089979)) return 5;
        if (name == ResourceStringTable.GetString(105102383)) return 6;
        if (name == ResourceStringTable.GetString(105097168)) return 7;
        if (name == ResourceStringTable.GetString(105102411)) return 8;
        if (name == ResourceStringTable.GetString(105097181)) return 9;
        if (name == ResourceStringTable.GetString(105102439)) return 10;
        if (name == ResourceStringTable.GetString(105097198)) return 11;
        if (name == ResourceStringTable.GetString(105075862)) return 12;
        if (name == ResourceStringTable.GetString(105087182)) return 13;
        if (name == ResourceStringTable.GetString(105096616)) return 14;
        if (name == ResourceStringTable.GetString(105091091)) return 28;
        return 0;
    }

    private static void DefineType(MemberNode node, ModuleDefinition module)
    {
        string ns = node.GetNamespace();
        string name = node.Name;
        TypeDefinition existing = null;
        // When DeclaringTypeIndex is not -1, the node is first looked up in TypesByKey, and a newly made type is
        // not added to module.Types.
        bool flag = node.DeclaringTypeIndex != -1L;
        if (flag)
        {
            MetadataCaches.TypesByKey.TryGetValue(node.GetTypeIndex(), out existing);
        }
        TypeDefinition type = existing;
        if (type == null)
        {
            type = new TypeDefinition(ns, name, (Mono.Cecil.TypeAttributes)node.Flags);
            if (ns == ResourceStringTable.GetString(105043187))
            {
                int elementType = GetElementTypeCode(name);
                if (elementType != 0)
                {
                    ElementTypeField.SetValue(type, (byte)elementType);
                }
            }
            bool flag2 = !flag;
            if (flag2)
            {
                module.Types.Add(type);
            }
            bool flag3 = !node.IsPackingSizeDefault();
            if (flag3)
            {
                type.PackingSize = (short)node.PackingSize;
            }
            bool flag4 = !node.IsClassSizeDefault();
            if (flag4)
            {
                // Sizes above 1073741824 (2^30) throw an exception that names the node and its
                // Size. A Size of -1 is stored as ClassSize 0, and a Size of 16 gives ClassSize
                // 16.
                bool flag5 = node.Size > 1073741824L;
                if (flag5)
                {
                    throw new Exception($"{ResourceStringTable.GetString(105075875)}{node}{ResourceStringTable.GetString(105036129)}{node.Size}");
                }
                bool flag6 = node.Size != -1L;
                if (flag6)
                {
                    type.ClassSize = (int)node.Size;
                }
                else
                {
                    type.ClassSize = 0;
                }
            }
            MetadataCaches.TypeList.Add(type);
            MetadataCaches.TypesByKey[node.GetTypeIndex()] = type;
            MetadataCaches.BlpToType[node] = type;
            MetadataCaches.TypeToBlp[type] = node;
        }
        MemberNode[] alpm = node.NestedTypes;
        for (int i = 0; i < alpm.Length; i++)
        {
            TypeDefinition typeDefinition;
            // A nested node that was already defined is reused. Otherwise a bare definition is
            // made here without packing, size or element code, and a later DefineType call for
            // that node with DeclaringTypeIndex not -1 picks it up from the cache.
            if (MetadataCaches.TypesByKey.TryGetValue(alpm[i].GetTypeIndex(), out typeDefinition))
            {
                type.NestedTypes.Add(typeDefinition);
            }
            else
            {
                typeDefinition = new TypeDefinition(alpm[i].GetNamespace(), alpm[i].Name, (Mono.Cecil.TypeAttributes)alpm[i].Flags);
                type.NestedTypes.Add(typeDefinition);
                MetadataCaches.TypeList.Add(typeDefinition);
                MetadataCaches.TypesByKey[alpm[i].GetTypeIndex()] = typeDefinition;
                MetadataCaches.BlpToType[alpm[i]] = typeDefinition;
                MetadataCaches.TypeToBlp[typeDefinition] = alpm[i];
            }
        }
    }

    /// <summary>
    /// Carries Parameters so that CreateAssembly can be passed to Select as a one-argument
    /// delegate.
    /// </summary>
    private sealed class ModuleCreationContext
    {
        public ModuleParameters Parameters;

        internal AssemblyDefinition CreateAssembly(PageWindow block)
        {
            return AssemblyConverter.BuildAssembly(this.Parameters, block);
        }
    }
}
