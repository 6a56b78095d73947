#nullable enable
using System.Text;

public sealed class TypeSignature
{
    public MemberNode? BaseType;
    public TypeSignature[] Arguments;
    public bool HasBaseType;
    public bool HasArgumentList;
    public bool IsModified;
    public TypeSignature? InnerType;
    public byte ModifierKind;
    public string SimpleName;
    public bool HasSuffix;

    private string GetSuffix()
    {
        if (!HasSuffix)
        {
            return string.Empty;
        }
        return ResourceStringTable.GetString(105043295);
    }

    public override string ToString()
    {
        if (IsModified)
        {
            return InnerType?.ToString() + Formatter.Format(ResourceStringTable.GetString(105043303), ModifierKind) + GetSuffix();
        }
        if (!HasBaseType)
        {
            return SimpleName + GetSuffix();
        }
        if (!HasArgumentList)
        {
            return BaseType!.GetDisplayName() + GetSuffix();
        }
        StringBuilder builder = new StringBuilder(BaseType!.GetDisplayName() + ResourceStringTable.GetString(105095329));
        foreach (TypeSignature argument in Arguments)
        {
            builder.Append(argument).Append(ResourceStringTable.GetString(105045959));
        }
        builder.Remove(builder.Length - 2, 2);
        builder.Append('>');
        return builder.ToString() + GetSuffix();
    }
}
