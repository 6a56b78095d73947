/// <summary>
/// ReadFrom creates the node and sets its layout info, index and owner. It then skips one byte and
/// reads strings until it meets a null or empty one, which ends the list and is not stored.
/// GetLines returns that list. productCodes holds the single opcode OpCode.ProductCodes.
/// </summary>
public sealed class ScriptResult : SequenceNode
{
    private System.Collections.Generic.IReadOnlyList<string> _Strings;


    public System.Collections.Generic.IReadOnlyList<string> GetLines()
    {
        return _Strings;
    }

    private void SetStrings(System.Collections.Generic.IReadOnlyList<string> value)
    {
        _Strings = value;
    }

    #region Factory
    public static ScriptResult ReadFrom(
        IBinaryStream stream,
        ResourceIndex layoutInfo, int index, OpCode owner)
    {
        ScriptResult converter = new ScriptResult();
        converter.SetLayoutInfo(layoutInfo);
        converter.SetIndex(index);
        converter.SetOwner(owner);

        ScriptResult instance = converter;

        stream.ReadByte();

        System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
        string value = stream.ReadNativeText().GetText();
        while (!string.IsNullOrEmpty(value))
        {
            values.Add(value);
            value = stream.ReadNativeText().GetText();
        }
        instance.SetStrings(values);

        return instance;
    }
    #endregion


    #region static
    public static readonly OpCode[] productCodes = new OpCode[]
    {
        OpCode.ProductCodes,
    };
    #endregion
}
