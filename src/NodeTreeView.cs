/*
 * Exposes one code node, held as a root ControlBlock, through flag queries and four lazily filled
 * lists: references, members, bindings and attributes. Each Build method walks the same chain of
 * content records, which EnumerateChain starts at the root's record and follows through the
 * owner's session. It keeps one kind of record and wraps it in a view object. The flag
 * queries test bits of the root's attribute set, and the name comes from the root's Secondary
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class NodeTreeView : ModuleExport {
    private Func<NodeTreeView, List<SlotReference>> nodesFactory;
    private Func<NodeTreeView, List<MemberView>> elementsFactory;
    private Func<NodeTreeView, List<BindingView>> bindingsFactory;
    private Func<NodeTreeView, List<AttributeView>> attributesFactory;
    /// <summary>
    /// Each lazy value is paired with the factory of the same kind above, and reading Value runs
    /// the build once per view.
    /// </summary>
    private LazyValue<List<SlotReference>, NodeTreeView> nodes;
    private LazyValue<List<MemberView>, NodeTreeView> elements;
    private LazyValue<List<BindingView>, NodeTreeView> bindings;
    private LazyValue<List<AttributeView>, NodeTreeView> attributes;
    private readonly ControlBlock rootModel;

    /// <summary>
    /// The view is named after the root's Primary text; its size is given by the caller.
    /// </summary>
    internal NodeTreeView(ElementCache owner, PrimitiveType type, ControlBlock rootModel, ElementFlags flags, ulong size)
        : base(owner, type, flags, size, rootModel.Primary.GetText()) {
        this.rootModel = rootModel;
        nodesFactory = view => view.BuildNodes();
        elementsFactory = view => view.BuildElements();
        bindingsFactory = view => view.BuildBindings();
        attributesFactory = view => view.BuildAttributes();
        nodes = new LazyValue<List<SlotReference>, NodeTreeView>(this, nodesFactory);
        elements = new LazyValue<List<MemberView>, NodeTreeView>(this, elementsFactory);
        bindings = new LazyValue<List<BindingView>, NodeTreeView>(this, bindingsFactory);
        attributes = new LazyValue<List<AttributeView>, NodeTreeView>(this, attributesFactory);
    }

    public ControlBlock GetRootModel() {
        return rootModel;
    }

    public string GetName() {
        return GetRootModel().Secondary.GetText();
    }

    public IReadOnlyList<SlotReference> GetNodes() {
        return nodes.Value;
    }

    public IReadOnlyList<MemberView> GetElements() {
        return elements.Value;
    }

    public IReadOnlyList<BindingView> GetBindings() {
        return bindings.Value;
    }

    public IReadOnlyList<AttributeView> GetAttributes() {
        return attributes.Value;
    }

    public bool IsReady() {
        return GetRootModel().HasBit8();
    }

    /// <summary>
    /// A flag counts only when all of its bits are set, so a flag with two bits fails when just one
    /// of them is present.
    /// </summary>
    public bool IsPublic() {
        return (GetRootModel().GetAttributes() & AttributeFlags.Public) == AttributeFlags.Public;
    }

    public bool IsVisible() {
        return (GetRootModel().GetAttributes() & AttributeFlags.Visible) == AttributeFlags.Visible;
    }

    public bool IsReadOnly() {
        return (GetRootModel().GetAttributes() & AttributeFlags.ReadOnly) == AttributeFlags.ReadOnly;
    }

    public bool IsStatic() {
        return (GetRootModel().GetAttributes() & AttributeFlags.Static) == AttributeFlags.Static;
    }

    public bool IsAbstract() {
        return (GetRootModel().GetAttributes() & AttributeFlags.Abstract) == AttributeFlags.Abstract;
    }

    public bool IsSealed() {
        return (GetRootModel().GetAttributes() & AttributeFlags.Sealed) == AttributeFlags.Sealed;
    }

    /// <summary>
    /// Every builder goes through this wrapper, so all four lists see records in the same chain
    /// order.
    /// </summary>
    protected IEnumerable<ContentOwner> EnumerateChain() {
        return EnumerateChain(GetOwner().GetSession(), GetRootModel().GetRecord());
    }

    /// <summary>
    /// Keeps only TraceRecord entries, and the list keeps chain order.
    /// </summary>
    private List<SlotReference> BuildNodes() {
        List<SlotReference> result = new List<SlotReference>();
        foreach (ContentOwner content in EnumerateChain()) {
            if (!(content is TraceRecord record)) {
                continue;
            }
            PrimitiveType location = record.GetLocation();
            // A record is given an OperandDescriptor only when its location is not primitive and
            // the owner's range at that location is a ChannelInfo; every other record becomes a
            // plain SlotReference.
            if (!location.IsPrimitive() && GetOwner().GetSession().GetRanges()[location] is ChannelInfo channel) {
                result.Add(new OperandDescriptor(this, record, channel));
                continue;
            }
            result.Add(new SlotReference(this, record));
        }
        return result;
    }

    private List<MemberView> BuildElements() {
        List<MemberView> result = new List<MemberView>();
        foreach (ContentOwner content in EnumerateChain()) {
            if (!(content is SecondaryInstructionNode node)) {
                continue;
            }
            // The lookup key joins the view's Name, a separator from the string table and the
            // node's NameValue, and entries must match this text exactly.
            string targetName = Name + ResourceStringTable.GetString(104998020) + node.NameValue.ToString();
            MetadataReader2 reader = GetOwner().GetSession().GetLineTable();
            ArrayItemReader field = null;
            EncodedInstruction method = null;
            LinkedEntry alias = null;
            if (reader.GetSections() != null) {
                // Picks the hash bucket by taking the string hash modulo the bucket count; for
                // example, a hash of 21 with 8 buckets selects bucket 5.
                LookupEntry bucket = reader.GetSections()[(int)(BloomFilter.HashString(targetName) % (uint)reader.GetSections().Length)];
                // Scans the entry range [Start, End) of that bucket and stops at the first entry of
                // any of the three kinds whose name matches, so at most one result is set.
                for (int index = bucket.Start; index < bucket.End; index++) {
                    SequenceNode entry = reader.GetEntries()[index];
                    if (entry is ArrayItemReader candidateField && candidateField.Name.GetText() == targetName) {
                        field = candidateField;
                        break;
                    }
                    if (entry is EncodedInstruction candidateMethod && candidateMethod.Metadata.GetText() == targetName) {
                        method = candidateMethod;
                        break;
                    }
                    if (entry is LinkedEntry candidateAlias && candidateAlias.Metadata.GetText() == targetName) {
                        alias = candidateAlias;
                        break;
                    }
                }
            } else {
                // With no bucket table the search is linear and runs in a fixed order, with later
                // searches made only when earlier ones found nothing.
                alias = reader.GetFields().FirstOrDefault(item => item.Metadata.GetText() == targetName);
                if (alias == null) {
                    field = reader.GetMethods().FirstOrDefault(item => item.Name.GetText() == targetName);
                    if (field == null) {
                        method = reader.GetTypes().FirstOrDefault(item => item.Metadata.GetText() == targetName);
                    }
                }
            }
            // When several lookups matched, field wins over method and method over alias; a node
            // with no match still gets a plain MemberView.
            if (field != null) {
                result.Add(new ElementBinding(this, node, field));
            } else if (method != null) {
                result.Add(new DecodedItem(this, node, method));
            } else if (alias != null) {
                result.Add(new OwnedEntry(this, node, alias));
            } else {
                result.Add(new MemberView(this, node));
            }
        }
        return result;
    }

    private List<BindingView> BuildBindings() {
        List<BindingView> result = new List<BindingView>();
        foreach (ContentOwner content in EnumerateChain()) {
            if (!(content is ValueInstructionNode node)) {
                continue;
            }
            // Target is resolved through the owner's indexer using the node's right operand, while
            // Access and Offset come from the node itself.
            result.Add(new BindingView() { Access = node.GetLeftOperand().GetAccess(), Offset = node.GetImmediate(), Target = GetOwner()[node.GetRightOperand()] });
        }
        return result;
    }

    private List<AttributeView> BuildAttributes() {
        List<AttributeView> result = new List<AttributeView>();
        foreach (ContentOwner content in EnumerateChain()) {
            if (!(content is ChainLinkD link)) {
                continue;
            }
            // IsIndirect is true only when the link's content kind is Inline.
            result.Add(new AttributeView() { Access = link.GetHeader().GetAccess(), BaseType = GetOwner()[link.GetFirstType()], PointerType = GetOwner()[link.GetSecondType()], IsIndirect = link.GetContent() == RecordKind2.Inline, PointerOffset = link.GetFirstValue(), TableIndex = link.GetSecondValue() });
        }
        return result;
    }

    /// <summary>
    /// Each step yields the children of the OperandSequence found at the current position. A
    /// TypedPayload child is not yielded: its payload becomes the next position, and when there are
    /// several the last one wins. The walk ends when no payload was seen or the position holds no
    /// OperandSequence, because next then stays Untyped.
    /// </summary>
    private static IEnumerable<ContentOwner> EnumerateChain(DwarfReader reader, PrimitiveType start) {
        PrimitiveType current = start;
        while (current != PrimitiveType.Untyped) {
            PrimitiveType next = PrimitiveType.Untyped;
            if (reader.GetRanges()[current] is OperandSequence sequence) {
                foreach (ContentOwner child in sequence.Children()) {
                    if (child is TypedPayload payload) {
                        next = payload.GetPayload();
                        continue;
                    }
                    yield return child;
                }
            }
            current = next;
        }
    }
}
